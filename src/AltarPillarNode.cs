using UnityEngine;

/// <summary>
/// A node of the crystal altar's pillar, dark past the energy limit.
/// </summary>
public class AltarPillarNode : MonoBehaviour
{
	[SerializeField]
	private UI2DSprite sprite;
	[SerializeField]
	private Sprite onSprite, offSprite;

	public void Set(bool off)
	{
		sprite.sprite2D = off ? offSprite : onSprite;
	}
}
