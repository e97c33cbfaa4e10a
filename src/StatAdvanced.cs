using UnityEngine;

/// <summary>
/// A stat shown as its name and a value.
/// </summary>
public class StatAdvanced : GUIItem
{
	[SerializeField]
	private UILabel nameLabel; // localized from the key
	[SerializeField]
	private UILabel valueLabel;

	public void Set(string key, string value)
	{
		nameLabel.localize.key = key;
		nameLabel.Localize();
		valueLabel.text = value;
	}
}
