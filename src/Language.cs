using UnityEngine;

/// <summary>
/// The language of the texts and of the piece letters, chosen in the settings (SaveData) or, on
/// a first start, taken from the device.
/// </summary>
public static class Language
{
	/// <summary>
	/// The order of the settings toggles; every text array is indexed by this value.
	/// </summary>
	public enum LANGUAGE
	{
		Japanese = 0,
		English = 1,
		Chinese = 2
	}

	public static LANGUAGE NowLanguage = LANGUAGE.Japanese;

	/// <summary>
	/// 0 shows the pieces in Japanese, 1 in their English letters.
	/// </summary>
	public static int KomaLanguage = 0;

	public static void SetLanguage()
	{
		int key = SaveData.LanguageKey;
		if (key < 0)
		{
			switch (Application.systemLanguage)
			{
				case SystemLanguage.Japanese:
					key = (int)LANGUAGE.Japanese;
					break;
				case SystemLanguage.Chinese:
				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.ChineseTraditional:
					key = (int)LANGUAGE.Chinese;
					break;
				default:
					key = (int)LANGUAGE.English;
					break;
			}
		}
		NowLanguage = (LANGUAGE)key;
	}

	public static void SetKomaLanguage()
	{
		KomaLanguage = SaveData.KomaLanguageKey;
	}
}
