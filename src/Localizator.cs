/// <summary>
/// Loads NGUI Localization's table when first used and translates keys with it.
/// </summary>
public static class Localizator {
	static string[] languages;

	/// <summary>
	/// True once the table has loaded with at least one language.
	/// </summary>
	public static bool isInited {
		get {
			ForceInit();
			return languages.Length > 0;
		}
	}

	public static void ForceInit() {
		if (languages == null) {
			languages = Localization.knownLanguages;
		}
	}

	public static string Localize(string key) {
		ForceInit();
		return Localization.Get(key);
	}
}
