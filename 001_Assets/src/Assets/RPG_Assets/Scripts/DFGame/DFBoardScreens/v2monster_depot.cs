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
	}
}
