/// <summary>
/// The three codes that CurrentLanguage can return, with EN as its fallback.
/// </summary>
[System.Serializable]
public enum LanguageCode
{
	EN,
	KO,
	JA
}
