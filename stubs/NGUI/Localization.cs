// Stand-in for NGUI's Localization (NGUI UI library): texts by key from the CSV text asset
// Resources/Localization (first line "KEY,<language>,...", then "key,<text>,..." lines).
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Localization
{
	static Dictionary<string, string[]> mDictionary;
	static string[] mLanguages;
	static int mColumn;
	static string mLanguage;

	public static string[] knownLanguages
	{
		get
		{
			Load();
			return mLanguages;
		}
	}

	/// <summary>
	/// The language texts come in; a change is kept in PlayerPrefs "Language" and sent to every
	/// live object as OnLocalize.
	/// </summary>
	public static string language
	{
		get
		{
			Load();
			return mLanguage;
		}
		set
		{
			Load();
			int column = System.Array.IndexOf(mLanguages, value);
			if (column < 0) return;
			PlayerPrefs.SetString("Language", value);
			if (value == mLanguage) return;
			mLanguage = value;
			mColumn = column;
			Broadcast();
		}
	}

	/// <summary>
	/// The text for key in the current language, or the key itself when there is none.
	/// </summary>
	public static string Get(string key)
	{
		Load();
		string[] values;
		if (key != null && mDictionary.TryGetValue(key, out values) && mColumn < values.Length)
			return values[mColumn];
		return key;
	}

	static void Load()
	{
		if (mDictionary != null) return;
		mDictionary = new Dictionary<string, string[]>();
		mLanguages = new string[0];
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) return;

		List<string[]> rows = ParseCsv(asset.text);
		if (rows.Count == 0) return;
		string[] header = rows[0];
		mLanguages = new string[header.Length - 1];
		System.Array.Copy(header, 1, mLanguages, 0, mLanguages.Length);
		for (int i = 1; i < rows.Count; i++)
		{
			string[] row = rows[i];
			if (row.Length < 2 || string.IsNullOrEmpty(row[0])) continue;
			string[] values = new string[row.Length - 1];
			for (int j = 1; j < row.Length; j++)
				values[j - 1] = row[j].Replace("\\n", "\n");
			mDictionary[row[0]] = values;
		}

		string saved = PlayerPrefs.GetString("Language");
		mColumn = System.Math.Max(0, System.Array.IndexOf(mLanguages, saved));
		mLanguage = mLanguages.Length > 0 ? mLanguages[mColumn] : null;
	}

	/// <summary>
	/// Splits CSV text into rows of fields; a quoted field may hold commas, line breaks and "" for
	/// a quote.
	/// </summary>
	static List<string[]> ParseCsv(string text)
	{
		List<string[]> rows = new List<string[]>();
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		bool rowHasData = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c == '"')
				{
					if (i + 1 < text.Length && text[i + 1] == '"')
					{
						field.Append('"');
						i++;
					}
					else quoted = false;
				}
				else field.Append(c);
				continue;
			}
			if (c == '"')
			{
				quoted = true;
				rowHasData = true;
			}
			else if (c == ',')
			{
				fields.Add(field.ToString());
				field.Length = 0;
				rowHasData = true;
			}
			else if (c == '\n' || c == '\r')
			{
				if (rowHasData || field.Length > 0)
				{
					fields.Add(field.ToString());
					rows.Add(fields.ToArray());
				}
				fields.Clear();
				field.Length = 0;
				rowHasData = false;
			}
			else
			{
				field.Append(c);
				rowHasData = true;
			}
		}
		if (rowHasData || field.Length > 0)
		{
			fields.Add(field.ToString());
			rows.Add(fields.ToArray());
		}
		return rows;
	}

	static void Broadcast()
	{
		HashSet<GameObject> done = new HashSet<GameObject>();
		foreach (Object o in Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			GameObject go = ((MonoBehaviour)o).gameObject;
			if (done.Add(go)) go.SendMessage("OnLocalize", null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
