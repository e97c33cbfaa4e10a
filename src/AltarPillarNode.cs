using UnityEngine;

/// <summary>
/// A node of the crystal altar's pillar, lit past the energy limit.
/// </summary>
public class AltarPillarNode : MonoBehaviour
{
	[SerializeField]
	private UI2DSprite sprite;
	[SerializeField]
	private Sprite onSprite, offSprite;

	public void Set(bool on)
	{
		sprite.sprite2D = on ? onSprite : offSprite;
	}
}
