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

	}
}
