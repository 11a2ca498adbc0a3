/*
 * Finds display text by section and key in a fixed in-memory table, and reports the device
 * language as one of three codes. Get scans the table in order, returns the first match and does
 * not depend on the current language.
 */
using UnityEngine;

public class Language
{
	// Strings table: section, key, text.
	static string[,] strings = new string[,]
	{
		{ "Menu", "Message", "Message" },
		{ "Tip", "FreeWaitTip", "Your reward will arrive in a moment after the offer is completed." },
		{ "Tip", "GetFishTip", "You got {0} fish!" }
	};
	
	/// <summary>
	/// Korean and Japanese map to their own codes; every other system language falls back to EN.
	/// </summary>
	public static LanguageCode CurrentLanguage()
	{
		switch (Application.systemLanguage)
		{
		case SystemLanguage.Korean:
			return LanguageCode.KO;
		case SystemLanguage.Japanese:
			return LanguageCode.JA;
		default:
			return LanguageCode.EN;
		}
	}
	
	// Unknown keys give back the key itself.
	public static string Get(string key, string section)
	{
		for (int i = 0; i < strings.GetLength(0); i++)
		{
			if (strings[i, 0] == section && strings[i, 1] == key)
				return strings[i, 2];
		}
		return key;
	}
}
