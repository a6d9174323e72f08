/*
 * Holds one static dictionary: Store(data) replaces it with a shallow copy (or null), and
 * Store(level) adds a level entry, creating the dictionary first if needed.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

namespace Core
{
	[Serializable]
	public sealed class SaveCache
	{

		[NonSerialized] private static SaveCache formatCacheForDailogMessage;

		[NonSerialized] private static Dictionary<string, object> formatCache;

		public static void Store(Dictionary<string, object> data)
		{
			formatCache = data == null ? null : new Dictionary<string, object>(data);
		}

		public static void Store(int level)
		{
			if (formatCache == null) formatCache = new Dictionary<string, object>();
			formatCache[SecondaryResourceLoader.bxs(149944)] = level;
		}

	}
}
