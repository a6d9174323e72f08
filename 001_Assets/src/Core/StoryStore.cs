/*
 * Turns named DialogueLog entries into line arrays on first request and caches each result, so
 * later calls for the same name return the same array instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
	[Serializable]
	public sealed class StoryStore
	{
		private Dictionary<string, DialogueLog> logs;

		private Dictionary<string, Dictionary<string, string>[]> entries;

		public StoryStore(Dictionary<string, DialogueLog> logs)
		{
			this.logs = logs;
			entries = new Dictionary<string, Dictionary<string, string>[]>();
		}

		public Dictionary<string, string>[] LoadStoryPart(string name)
		{
			Dictionary<string, string>[] lines;
			if (name != null && entries.TryGetValue(name, out lines)) return lines;
			DialogueLog log;
			lines = logs != null && name != null && logs.TryGetValue(name, out log) && log != null ? log.ToLines() : new Dictionary<string, string>[0];
			// Unknown names are cached as empty arrays too, while null names are never cached.
			if (name != null) entries[name] = lines;
			return lines;
		}
	}
}
