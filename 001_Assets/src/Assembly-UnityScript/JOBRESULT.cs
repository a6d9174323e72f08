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
	}
}
