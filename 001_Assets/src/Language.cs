/*
 * Answers which language, country, continent and game server the player uses, through static
 * properties that are recomputed on every read. The server is chosen from three sources in order:
 * a name pushed by the server, a name saved in PlayerPrefs, then the player's country if
 * server_info lists it. If the country is not listed, the first listed server is used. Country
 * comes from the device culture, with a fallback to US. A fixed table maps the country to a mobile
 * country code and a continent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The player's language, country and game server (the server choice is kept in the player's prefs).
public sealed class Language
{
	/// <summary>
	/// This is set only through ServerNameFromServer. It stays null until then, so ServerName falls
	/// back to PlayerPrefs.
	/// </summary>
	private static string serverNameFromServer;

	// the game servers named in the project's server_info resource ("host_<server>" entries)
	public static string[] AllServers
	{
		get
		{
			List<string> servers = new List<string>();
			// The resource is loaded and parsed on every read. A missing file, or JSON that is not
			// an object, leaves the list empty.
			TextAsset info = Resources.Load("server_info", typeof(TextAsset)) as TextAsset;
			Dictionary<string, object> data = info == null ? null : JsonFx.Json.JsonReader.Deserialize(info.text) as Dictionary<string, object>;
			if (data != null)
			{
				foreach (string key in data.Keys)
				{
					if (key.StartsWith("host_"))
					{
						// Strips the five-character prefix, so a key "host_kr" yields "kr".
						servers.Add(key.Substring(5));
					}
				}
			}
			if (servers.Count == 0)
			{
				// With no host_ entries the lowercased country becomes the only server. The array
				// is therefore never empty, and servers[0] in ServerName always exists.
				servers.Add(Country.ToLower());
			}
			return servers.ToArray();
		}
	}

	// the languages the game is translated into: the "languages" resource (one a line), the default language first
	public static string[] AllLangs
	{
		get
		{
			List<string> languages = new List<string>();
			languages.Add(DefaultLanguage);
			TextAsset list = Resources.Load("languages", typeof(TextAsset)) as TextAsset;
			if (list != null)
			{
				// Trim also drops a trailing carriage return. Blank lines and repeats, including
				// the default language already added, are skipped.
				string[] lines = list.text.Split('\n');
				for (int i = 0; i < lines.Length; i++)
				{
					string language = lines[i].Trim();
					if (language.Length > 0 && !languages.Contains(language))
					{
						languages.Add(language);
					}
				}
			}
			return languages.ToArray();
		}
	}

	// the language the game starts in (the one LocaleSettings falls back to)
	private static string DefaultLanguage
	{
		get { return Core.SecondaryResourceLoader.GetString(1291); }
	}

	// the server that the server told us to use, else the one saved, else the one of the player's country
	public static string ServerName
	{
		get
		{
			if (!string.IsNullOrEmpty(serverNameFromServer))
			{
				return serverNameFromServer;
			}
			string saved = PlayerPrefs.GetString("Language.ServerName", string.Empty);
			if (!string.IsNullOrEmpty(saved))
			{
				return saved;
			}
			string[] servers = AllServers;
			string country = Country.ToLower();
			// Example: country "JP" gives "jp", which is used only if server_info has a host_jp
			// key. Otherwise the first server collected is returned.
			return Array.IndexOf(servers, country) >= 0 ? country : servers[0];
		}
	}

	public static string ServerNameFromServer
	{
		get { return serverNameFromServer; }
		set
		{
			serverNameFromServer = value;
			// Null is saved as an empty string, which ServerName treats as unset. Clearing the
			// value therefore also clears the saved choice.
			PlayerPrefs.SetString("Language.ServerName", value != null ? value : string.Empty);
			PlayerPrefs.Save();
		}
	}

	// the language in use: the one chosen in the settings (kept in the prefs by LocaleSettings)
	public static string Current
	{
		get { return PlayerPrefs.GetString("language", DefaultLanguage); }
	}

	// the country of the device's region (two letters)
	public static string Country
	{
		get
		{
			try
			{
				// Example: "ko-KR" gives region "KR". The invariant culture has an empty name and
				// falls through to "US".
				string name = System.Globalization.CultureInfo.CurrentCulture.Name;
				if (!string.IsNullOrEmpty(name))
				{
					return new System.Globalization.RegionInfo(name).TwoLetterISORegionName;
				}
			}
			catch (ArgumentException)
			{
			}
			// A culture name that RegionInfo rejects with ArgumentException also ends here.
			return "US";
		}
	}

	/// <summary>
	/// Each row holds a mobile country code, a two-letter country and a continent. Lookups scan the
	/// rows in order and take the first match.
	/// </summary>
	private static readonly string[,] mobileCountries = new string[,]
	{
		{ "450", "KR", "Asia" }, { "440", "JP", "Asia" }, { "460", "CN", "Asia" }, { "466", "TW", "Asia" },
		{ "454", "HK", "Asia" }, { "525", "SG", "Asia" }, { "520", "TH", "Asia" }, { "452", "VN", "Asia" },
		{ "310", "US", "America" }, { "302", "CA", "America" }, { "334", "MX", "America" }, { "724", "BR", "America" },
		{ "234", "GB", "Europe" }, { "262", "DE", "Europe" }, { "208", "FR", "Europe" }, { "214", "ES", "Europe" },
		{ "222", "IT", "Europe" }, { "250", "RU", "Europe" }, { "505", "AU", "Oceania" }
	};

	// the mobile country code of the player's country (there is no SIM card to read it from)
	public static string MCC
	{
		get
		{
			string country = Country;
			// Example: Country "KR" matches the first row and returns "450". A country not in the
			// table returns an empty string.
			for (int i = 0; i < mobileCountries.GetLength(0); i++)
			{
				if (mobileCountries[i, 1] == country)
				{
					return mobileCountries[i, 0];
				}
			}
			return string.Empty;
		}
	}

	// the mobile network code: no carrier without a SIM card
	public static string MNC
	{
		get { return PlayerPrefs.GetString("Language.MNC", string.Empty); }
	}

	public static string GetCountryByMCC(object mcc)
	{
		// Convert.ToString lets callers pass a number or a string, so 450 and "450" both give
		// "KR". Null becomes an empty string and matches no row.
		string code = Convert.ToString(mcc);
		for (int i = 0; i < mobileCountries.GetLength(0); i++)
		{
			if (mobileCountries[i, 0] == code)
			{
				return mobileCountries[i, 1];
			}
		}
		return string.Empty;
	}

	public static string Continent
	{
		get
		{
			string country = Country;
			for (int i = 0; i < mobileCountries.GetLength(0); i++)
			{
				if (mobileCountries[i, 1] == country)
				{
					return mobileCountries[i, 2];
				}
			}
			// Countries outside the table get "Other" rather than an empty string.
			return "Other";
		}
	}
}
