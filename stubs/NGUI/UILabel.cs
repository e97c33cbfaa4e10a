// Stand-in for NGUI's UILabel (NGUI UI library): a text widget with a localization key.
using UnityEngine;

public class UILabel : UIWidget
{
	/// <summary>
	/// Holds the localization key the label reads its text from in Localize.
	/// </summary>
	[System.Serializable]
	public class LocalizeKey
	{
		public string key;
	}

	[SerializeField]
	string mText = string.Empty;

	public LocalizeKey localize = new LocalizeKey();

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}

	public void Localize()
	{
		text = Localization.Get(localize.key);
	}
}
