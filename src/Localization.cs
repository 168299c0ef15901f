using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by id in the current language, read from Resources/Localization: one text a line,
/// id, Japanese, English and Chinese separated by tabs, "\n" standing for a line break.
/// </summary>
public static class Localization
{
	private static Dictionary<string, string[]> table;

	public static string GetText(string id)
	{
		if (table == null)
		{
			table = new Dictionary<string, string[]>();
			TextAsset asset = Resources.Load<TextAsset>("Localization");
			if (asset != null)
			{
				foreach (string line in asset.text.Split('\n'))
				{
					string[] cells = line.TrimEnd('\r').Split('\t');
					if (cells.Length >= 4)
					{
						table[cells[0]] = new string[] { cells[1].Replace("\\n", "\n"), cells[2].Replace("\\n", "\n"), cells[3].Replace("\\n", "\n") };
					}
				}
			}
		}
		string[] texts;
		if (!table.TryGetValue(id, out texts))
		{
			return id;
		}
		return texts[(int)Language.NowLanguage];
	}
}
