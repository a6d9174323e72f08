/*
 * Keeps one lazily created instance whose constructor fills a title, an integer lookup table and
 * two key tables from the resource loaders. The public entry points look up an incoming number in
 * that table and pass its position to Report. Report builds a PlayerPrefs key from the category,
 * entry and value, and sends each combination to ScreenTracker at most once per stored
 * preferences.
 */
using System;
using System.Text;
using Boo.Lang.Runtime;
using UnityEngine;

namespace Core
{
	[Serializable]
	public sealed class DungeonConfig
	{
		[NonSerialized]
		private static DungeonConfig instance;
		private string title;
		private int[] values;
		private string[] categoryKeys;
		private string[] entryKeys;

		/// <summary>
		/// Each array's length and each slot index come from EmbeddedResourceLoader, so they must
		/// agree. An index at or past the loaded length throws IndexOutOfRangeException while the
		/// singleton is being built.
		/// </summary>
		public DungeonConfig()
		{
			this.title = SecondaryResourceLoader.GetString(133275);
			int[] array = new int[EmbeddedResourceLoader.GetInt(108345)];
			EmbeddedResourceLoader.InitializeArray(array, 108349);
			this.values = array;
			string[] categories = new string[EmbeddedResourceLoader.GetInt(108370)];
			categories[EmbeddedResourceLoader.GetInt(108374)] = SecondaryResourceLoader.GetString(133308);
			categories[EmbeddedResourceLoader.GetInt(108378)] = SecondaryResourceLoader.GetString(133341);
			categories[EmbeddedResourceLoader.GetInt(108382)] = SecondaryResourceLoader.GetString(133374);
			categories[EmbeddedResourceLoader.GetInt(108386)] = SecondaryResourceLoader.GetString(133407);
			categories[EmbeddedResourceLoader.GetInt(108390)] = SecondaryResourceLoader.GetString(133440);
			this.categoryKeys = categories;
			string[] entries = new string[EmbeddedResourceLoader.GetInt(108394)];
			entries[EmbeddedResourceLoader.GetInt(108398)] = SecondaryResourceLoader.GetString(133473);
			entries[EmbeddedResourceLoader.GetInt(108402)] = SecondaryResourceLoader.GetString(133506);
			entries[EmbeddedResourceLoader.GetInt(108406)] = SecondaryResourceLoader.GetString(133539);
			entries[EmbeddedResourceLoader.GetInt(108410)] = SecondaryResourceLoader.GetString(133572);
			entries[EmbeddedResourceLoader.GetInt(108414)] = SecondaryResourceLoader.GetString(133605);
			entries[EmbeddedResourceLoader.GetInt(108418)] = SecondaryResourceLoader.GetString(133638);
			entries[EmbeddedResourceLoader.GetInt(108422)] = SecondaryResourceLoader.GetString(133671);
			entries[EmbeddedResourceLoader.GetInt(108426)] = SecondaryResourceLoader.GetString(133704);
			entries[EmbeddedResourceLoader.GetInt(108430)] = SecondaryResourceLoader.GetString(133737);
			entries[EmbeddedResourceLoader.GetInt(108434)] = SecondaryResourceLoader.GetString(133770);
			entries[EmbeddedResourceLoader.GetInt(108438)] = SecondaryResourceLoader.GetString(133803);
			entries[EmbeddedResourceLoader.GetInt(108442)] = SecondaryResourceLoader.GetString(133836);
			entries[EmbeddedResourceLoader.GetInt(108446)] = SecondaryResourceLoader.GetString(133869);
			entries[EmbeddedResourceLoader.GetInt(108450)] = SecondaryResourceLoader.GetString(133902);
			this.entryKeys = entries;
		}

		/// <summary>
		/// Builds the instance on the first call and returns that same object afterwards, so the
		/// constructor's loader reads happen only once.
		/// </summary>
		public static DungeonConfig idn()
		{
			if (instance == null)
			{
				instance = new DungeonConfig();
			}
			return instance;
		}

		private void Report(int category, int entry, long value)
		{
			// Clamp pins an out-of-range index to the nearest end. For example, category -3
			// becomes key 0, and any index past the end becomes the last key, so different
			// out-of-range inputs share one key and one "seen" flag.
			string categoryKey = categoryKeys[Mathf.Clamp(category, 0, categoryKeys.Length - 1)];
			string entryKey = entryKeys[Mathf.Clamp(entry, 0, entryKeys.Length - 1)];
			// The key joins a loaded prefix, the category key, a separator, the entry key, another
			// separator and the value, so the same entry with a different value gets its own flag.
			string seen = SecondaryResourceLoader.GetString(133276) + categoryKey + SecondaryResourceLoader.GetString(133278) + entryKey + SecondaryResourceLoader.GetString(133279) + value;
			// A stored nonzero flag means this exact combination was already sent, so nothing is
			// repeated.
			if (PlayerPrefs.GetInt(seen, 0) != 0) return;
			// The flag is written and saved before SendEvent runs, so if sending fails, the
			// combination still counts as sent and is never tried again.
			PlayerPrefs.SetInt(seen, 1);
			PlayerPrefs.Save();
			ScreenTracker.GetInstance().SendEvent(title, categoryKey, entryKey, value);
		}

		public void __n01ba4719c80b6fe911b091a7(int stage)
		{
			// Array.IndexOf returns the first matching position or -1. If values held 10 at index
			// 3, stage 10 would report category 0, entry 3, value 10. A stage missing from the
			// table reports nothing, and a duplicated number always maps to its first position.
			int entry = Array.IndexOf(values, stage);
			if (entry >= 0) Report(0, entry, stage);
		}

		public void __n4bf5122f344554c53bde2ebb(int count)
		{
			// Same lookup as the stage method, but it reports under category 1, with the count as
			// the value.
			int entry = Array.IndexOf(values, count);
			if (entry >= 0) Report(1, entry, count);
		}

		/// <summary>
		/// The category, entry and value are all fixed, so after its first call this reports
		/// nothing more.
		/// </summary>
		public void __nc555eab45d08845ae9f10d45() { Report(2, 0, 1); }
	}
}
