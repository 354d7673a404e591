using System.Globalization;
using SmartLocalization;

/// <summary>
/// The game's access to its texts in the current language.
/// </summary>
public class LocalizationClass
{
	public static void changeLanguage(string code)
	{
		LanguageManager.Instance.ChangeLanguage(code);
	}

	public static string GetTextValue(string key)
	{
		return LanguageManager.Instance.GetTextValue(key);
	}

	// The font-size factor of the current language, from its "TextScale" entry; 1 when absent.
	public static float GetTextScaleFloat()
	{
		float scale;
		if (float.TryParse(GetTextValue("TextScale"), NumberStyles.Float, CultureInfo.InvariantCulture, out scale))
		{
			return scale;
		}
		return 1f;
	}
}
