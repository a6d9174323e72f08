/*
 * Keeps the active language and its string tables for the whole program. The shared instance from
 * ens loads a language list, the saved language choice, one or two JSON tables from Resources, and
 * fonts read by reflection from a Fonts component. GetString checks the current table, then the
 * fallback table, and finally returns the key itself. Interpret expands marked keys inside longer
 * text through GetString. Changing the language goes through PlayerPrefs and then reruns
 * LoadSettings, which replaces the tables and fonts.
 */
namespace Core
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	[Serializable]
	public sealed partial class LocaleSettings
	{
		[NonSerialized]
		private static LocaleSettings instance;
		public List<string> languages;
		public string currentLanguage;
		public string fallbackLanguage;
		public Dictionary<string, object> strings;
		public Dictionary<string, object> fallbackStrings;
		public Fonts fonts;
		public Font primaryFont;
		public Material primaryFontMaterial;
		public Font secondaryFont;
		public Material secondaryFontMaterial;
		public bool isLoaded;
		public bool useCustomFont;
		public bool useFallback;
		public bool isDirty;
		/// <summary>
		/// Both languages start with the same loaded name, so fallback stays off until PlayerPrefs
		/// supplies a different language. The Fonts object is found by name and kept across scene
		/// loads with DontDestroyOnLoad. When it is absent, a warning is logged and ApplyFonts does
		/// nothing.
		/// </summary>
		public LocaleSettings()
		{
			currentLanguage = SecondaryResourceLoader.GetString(1291);
			fallbackLanguage = SecondaryResourceLoader.GetString(1291);
			useCustomFont = EmbeddedResourceLoader.GetInt(49561) != 0 ? true : false;
			if (UnityEngine.GameObject.Find(SecondaryResourceLoader.GetString(95224)) != null)
				fonts = UnityEngine.GameObject.Find(SecondaryResourceLoader.GetString(95224)).GetComponent<Fonts>();
			if (fonts == null)
				UnityEngine.Debug.LogWarning(SecondaryResourceLoader.GetString(95235));
			else
				UnityEngine.Object.DontDestroyOnLoad(fonts.gameObject);
			LoadSettings();
		}
		static LocaleSettings()
		{
		}

		/// <summary>
		/// Creates the instance on the first call, which also runs LoadSettings through the
		/// constructor; the three static aliases below forward here.
		/// </summary>
		public static LocaleSettings ens()
		{
			if (instance == null)
			{
				instance = new LocaleSettings();
			}
			return instance;
		}

		public static LocaleSettings GetInstance() { return ens(); }

		public static LocaleSettings Instance() { return ens(); }

		public static LocaleSettings getInstance() { return ens(); }

		public List<string> ene { get { return languages; } set { languages = value; } }

		public string eng { get { return currentLanguage; } set { currentLanguage = value; } }

		public string language_ { get { return currentLanguage; } set { currentLanguage = value; } }

		public string getCurrentLanguage() { return currentLanguage; }

		public string GetLanguage() { return currentLanguage; }

		public string __nbeead77994cf573341ec17b5() { return currentLanguage; }

		public string __n7cb7c4547cf2653590d7a9ac() { return currentLanguage; }

		public string GetLanguageKey() { return currentLanguage; }

		public string GetLanguageSuffix() { return SecondaryResourceLoader.GetString(95236) + currentLanguage; }

		/// <summary>
		/// True when the current language equals one of five loaded names, compared exactly.
		/// </summary>
		public bool IsCharacterBreak()
		{
			return currentLanguage == SecondaryResourceLoader.GetString(95238) || currentLanguage == SecondaryResourceLoader.GetString(95239) || currentLanguage == SecondaryResourceLoader.GetString(95240) || currentLanguage == SecondaryResourceLoader.GetString(95242) || currentLanguage == SecondaryResourceLoader.GetString(95243);
		}

		public string GetGroup()
		{
			object group;
			return strings != null && strings.TryGetValue(SecondaryResourceLoader.GetString(95244), out group) ? group as string : null;
		}

		/// <summary>
		/// Builds the language list only on the first call, from the non-blank trimmed lines of a
		/// text resource, inserting the fallback language at the front if it is missing. Every call
		/// rereads the saved language, using the current one as the default, and reloads the
		/// tables.
		/// </summary>
		public void LoadSettings()
		{
			if (languages == null)
			{
				languages = new List<string>();
				TextAsset list = Resources.Load(SecondaryResourceLoader.GetString(95246), typeof(TextAsset)) as TextAsset;
				if (list != null)
				{
					string[] lines = list.text.Split('\n');
					for (int i = 0; i < lines.Length; i++)
					{
						if (lines[i].Trim().Length > 0) languages.Add(lines[i].Trim());
					}
				}
				if (!languages.Contains(fallbackLanguage)) languages.Insert(0, fallbackLanguage);
			}
			currentLanguage = PlayerPrefs.GetString(SecondaryResourceLoader.GetString(95247), currentLanguage);
			strings = LoadTable(currentLanguage);
			// When the two languages match, the fallback table is the same object, so the
			// reference comparison below turns fallback off. Different languages load two separate
			// dictionaries, and fallback is then on even if both are empty.
			fallbackStrings = currentLanguage == fallbackLanguage ? strings : LoadTable(fallbackLanguage);
			useFallback = fallbackStrings != strings;
			ApplyFonts();
			isLoaded = true;
			isDirty = false;
		}

		/// <summary>
		/// Never returns null: a missing asset, or JSON whose root is not an object, gives an empty
		/// dictionary.
		/// </summary>
		private static Dictionary<string, object> LoadTable(string language)
		{
			TextAsset asset = Resources.Load(SecondaryResourceLoader.GetString(95248) + language, typeof(TextAsset)) as TextAsset;
			Dictionary<string, object> table = asset == null ? null : JsonFx.Json.JsonReader.Deserialize(asset.text) as Dictionary<string, object>;
			return table != null ? table : new Dictionary<string, object>();
		}

		/// <summary>
		/// Reads four fields of the Fonts component, each named as a language prefix plus a fixed
		/// suffix. A field that does not exist leaves the previously chosen font or material in
		/// place.
		/// </summary>
		private void ApplyFonts()
		{
			if (fonts == null || !useCustomFont) return;
			string prefix = FontPrefix(currentLanguage);
			System.Type type = fonts.GetType();
			System.Reflection.FieldInfo regular = type.GetField(prefix + SecondaryResourceLoader.GetString(95250));
			System.Reflection.FieldInfo regularMat = type.GetField(prefix + SecondaryResourceLoader.GetString(95251));
			System.Reflection.FieldInfo bold = type.GetField(prefix + SecondaryResourceLoader.GetString(95252));
			System.Reflection.FieldInfo boldMat = type.GetField(prefix + SecondaryResourceLoader.GetString(95254));
			if (regular != null) primaryFont = regular.GetValue(fonts) as Font;
			if (regularMat != null) primaryFontMaterial = regularMat.GetValue(fonts) as Material;
			if (bold != null) secondaryFont = bold.GetValue(fonts) as Font;
			if (boldMat != null) secondaryFontMaterial = boldMat.GetValue(fonts) as Material;
		}

		/// <summary>
		/// Maps listed language names to a field prefix; two languages share one prefix, and every
		/// unlisted language gets the final default.
		/// </summary>
		private static string FontPrefix(string language)
		{
			if (language == SecondaryResourceLoader.GetString(95255)) return SecondaryResourceLoader.GetString(95256);
			if (language == SecondaryResourceLoader.GetString(95258) || language == SecondaryResourceLoader.GetString(95259)) return SecondaryResourceLoader.GetString(95260);
			if (language == SecondaryResourceLoader.GetString(95262)) return SecondaryResourceLoader.GetString(95263);
			if (language == SecondaryResourceLoader.GetString(95264)) return SecondaryResourceLoader.GetString(95266);
			if (language == SecondaryResourceLoader.GetString(95267)) return SecondaryResourceLoader.GetString(95268);
			if (language == SecondaryResourceLoader.GetString(95270)) return SecondaryResourceLoader.GetString(95271);
			if (language == SecondaryResourceLoader.GetString(95272)) return SecondaryResourceLoader.GetString(95274);
			return SecondaryResourceLoader.GetString(95275);
		}

		public Font font { get { return primaryFont; } set { primaryFont = value; } }

		public Material fontMaterial { get { return primaryFontMaterial; } set { primaryFontMaterial = value; } }

		/// <summary>
		/// The bold font and material fall back to the primary ones when no bold value was found.
		/// </summary>
		public Font boldFont { get { return secondaryFont != null ? secondaryFont : primaryFont; } set { secondaryFont = value; } }

		public Material boldFontMaterial { get { return secondaryFontMaterial != null ? secondaryFontMaterial : primaryFontMaterial; } set { secondaryFontMaterial = value; } }

		public void Reload() { LoadSettings(); }

		public void __n4d7b3ef7300acf70c892d832() { LoadSettings(); }

		/// <summary>
		/// Ignores null or empty input. Otherwise it stores the language in PlayerPrefs, saves
		/// PlayerPrefs, and reloads tables and fonts.
		/// </summary>
		public void __ne52d9c508c502347344d8c07(string language)
		{
			if (string.IsNullOrEmpty(language)) return;
			PlayerPrefs.SetString(SecondaryResourceLoader.GetString(95276), language);
			PlayerPrefs.Save();
			LoadSettings();
		}

		public void __n9652595f37edd08c51dfa265()
		{
			PlayerPrefs.SetString(SecondaryResourceLoader.GetString(95278), currentLanguage);
			PlayerPrefs.Save();
			isDirty = false;
		}

		/// <summary>
		/// A key starting with the loaded prefix loses its first two characters and any trailing
		/// ')' before lookup. A null key gives an empty string, a stored null counts as absent, and
		/// a key found in neither table is returned unchanged.
		/// </summary>
		public string GetString(string key)
		{
			if (key == null) return string.Empty;
			if (key.StartsWith(SecondaryResourceLoader.GetString(95279))) key = key.Substring(2).TrimEnd(')');
			if (!isLoaded) LoadSettings();
			object text;
			if (strings != null && strings.TryGetValue(key, out text) && text != null) return text.ToString();
			if (useFallback && fallbackStrings != null && fallbackStrings.TryGetValue(key, out text) && text != null) return text.ToString();
			return key;
		}

		public string __n2b4c342f5433ebe591a1da77(string key) { return GetString(key); }

		public string GetText(string key) { return GetString(key); }

		public string Localize(string key) { return GetString(key); }

		public string GetSentence(string key) { return GetString(key); }

		/// <summary>
		/// Non-string keys are converted with Convert.ToString before lookup.
		/// </summary>
		public string Translate(object key)
		{
			string text = (key as string) != null ? (key as string) : System.Convert.ToString(key);
			return GetString(text);
		}

		/// <summary>
		/// Copies text between markers unchanged. Each key, taken from two characters after a
		/// marker's start up to the next ')', is replaced with its GetString result, and scanning
		/// resumes after that ')'. A marker with no closing ')' ends the scan, and the rest of the
		/// text is copied as it is.
		/// </summary>
		public string Interpret(string text)
		{
			if (string.IsNullOrEmpty(text)) return text;
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			int i = 0;
			while (i < text.Length)
			{
				int start = text.IndexOf(SecondaryResourceLoader.GetString(95280), i);
				if (start < 0) break;
				int end = text.IndexOf(')', start + 2);
				if (end < 0) break;
				result.Append(text, i, start - i);
				result.Append(GetString(text.Substring(start + 2, end - start - 2)));
				i = end + 1;
			}
			result.Append(text.Substring(i));
			return result.ToString();
		}
	}
}
