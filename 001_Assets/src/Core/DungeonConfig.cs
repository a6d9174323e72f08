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
	}
}
