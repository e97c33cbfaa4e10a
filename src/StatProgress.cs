using UnityEngine;

/// <summary>
/// A stat with its icon, name and two bars over the same maximum: the value and the next value.
/// </summary>
public class StatProgress : GUIItem
{
	[SerializeField]
	private UI2DSprite icon;
	[SerializeField]
	private UILabel nameLabel; // localized from the key
	[SerializeField]
	private UILabel valueLabel; // the format with the value and the second number
	[SerializeField]
	private UIProgressBar valueBar;
	[SerializeField]
	private UIProgressBar nextBar; // behind valueBar, shown with showNext

	/// <summary>
	/// With showNext the format's {1} is the gain next - val and the next bar shows next; without,
	/// {1} is next itself (as in "12 / 40").
	/// </summary>
	public void Set(Sprite sprite, string key, int val, int next, int max, string format, bool showNext)
	{
		icon.sprite2D = sprite;
		nameLabel.localize.key = key;
		nameLabel.Localize();
		valueLabel.text = string.Format(format, val, showNext ? next - val : next);
		valueBar.value = Mathf.Clamp01((float)val / max);
		NGUITools.SetActive(nextBar.gameObject, showNext);
		nextBar.value = Mathf.Clamp01((float)next / max);
	}
}
