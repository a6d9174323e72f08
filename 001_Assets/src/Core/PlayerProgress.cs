using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

namespace Core
{
	[Serializable]
	public sealed partial class PlayerProgress
	{

		[NonSerialized] private static PlayerProgress instance;

		private DFGame game;

		private DFLobbyMaster myLobbyMaster;

		private string lastWorldMapKey;

		private TutorialTrack DataDFWorldMap;

		private bool isFirstEnterWorldMap;

		private StepSchedule lastSelectedMap;

		private List<StepSchedule> DataDFWorldMapList;

		private List<StepEvent> events;

		private string lastWMItemId;

		private DateTime time1;

		private DateTime time2;

		private bool flag1;

		private List<StepTarget> DataDFAbyssIndex;

		private int[] array1;

		private string text1;

		private string text2;

		private int counter1;

		private int counter2;

		private int counter3;

		private int counter4;

		private int counter5;

		private DateTime time3;

		private int counter6;

		private Dictionary<string, int> countsByKey1;

		private int counter7;

		private int counter8;

		private DateTime time4;

		private int counter9;

		private DateTime time5;

		private Dictionary<string, int> countsByKey2;

		private int counter10;

		private int counter11;

		private int counter12;

		private int counter13;

		private int counter14;

		private string text3;

		private int counter15;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat protectedValue;

		private Dictionary<string, int> countsByKey3;

		private int counter16;

		private DateTime time6;

		private Dictionary<string, int> countsByKey4;

		private Dictionary<int, int> countsById1;

		private DateTime time7;

		private Dictionary<int, int> countsById2;

		private DateTime time8;

		private Dictionary<int, int> countsById3;

		private int counter17;

		private DateTime time9;

		private DateTime time10;

		private DateTime time11;

		private DateTime time12;

		private DateTime time13;

		private int counter18;

		private DateTime time14;

		private bool flag2;

		private DateTime time15;

		private List<Dictionary<string, object>> records;

		private Dictionary<string, int> countsByKey5;

		private List<string> keys1;

		private List<string> keys2;

		private List<string> keys3;

		private List<string> keys4;

		private List<int> ids1;

		private List<int> ids2;

		private Dictionary<string, int> countsByKey6;

		private Dictionary<string, int> countsByKey7;

		private int[] array2;

		private Dictionary<string, int> countsByKey8;

		private Dictionary<string, int> countsByKey9;

		private Dictionary<string, int> countsByKey10;

		private Dictionary<string, object> values;

		private int counter19;

		private DateTime time16;

		private Dictionary<int, int> countsById4;

		private Dictionary<int, int[]> idGroups;

		private bool flag3;

		private TutorialTrack lastTrack;

		private int counter20;

		private int counter21;

		private TutorialStep currentStep;

		private string text4;

		private StepRecord currentRecord;

		private string text5;

		private string text6;

		private string text7;

		private float rate;

		private int counter22;

		private bool flag4;

		private DateTime time17;

		private bool flag5;

		private int counter23;

		private int counter24;

		private string text8;

		private string text9;

		private bool flag6;

		private bool flag7;

		private int[] array3;

		private int[] array4;

		public PlayerProgress()
		{
			time1 = DateTime.MinValue;
			time2 = DateTime.MinValue;
			text1 = SecondaryResourceLoader.GetString(97543);
			text2 = SecondaryResourceLoader.GetString(97543);
			counter1 = EmbeddedResourceLoader.GetInt(144236);
			counter2 = EmbeddedResourceLoader.GetInt(144240);
			time3 = DateTime.Now;
			counter6 = EmbeddedResourceLoader.GetInt(144244);
			counter7 = EmbeddedResourceLoader.GetInt(144248);
			time4 = DateTime.Now;
			time5 = DateTime.Now;
			counter12 = EmbeddedResourceLoader.GetInt(144252);
			time6 = DateTime.MinValue;
			time7 = DateTime.MaxValue;
			time8 = DateTime.MaxValue;
			time13 = DateTime.MaxValue;
			time14 = DateTime.MinValue;
			counter20 = EmbeddedResourceLoader.GetInt(144256);
			counter21 = EmbeddedResourceLoader.GetInt(144260);
			text6 = string.Empty;
			text7 = string.Empty;
			rate = EmbeddedResourceLoader.GetInt(144264);
			counter22 = EmbeddedResourceLoader.GetInt(144268);
			counter23 = EmbeddedResourceLoader.GetInt(144272);
		}

		[Serializable]
		internal sealed class SessionTag
		{

			internal string tag;
		}

		[Serializable]
		internal sealed class NetworkSession
		{

			internal DFNetwork network;

			internal List<string> hosts;

			internal List<int> ports;

			internal int attempts;

			internal bool connected;

			internal string endpoint;

			internal string label;
		}

		[Serializable]
		internal sealed class CallbackHolder
		{

			internal DFNetwork network;

			internal ICallable callback;
		}

		[Serializable]
		internal sealed class RetryCounter
		{

			internal int count;
		}

		[Serializable]
		internal sealed class SaveBinding
		{

			internal PlayerProgress owner;

			internal SessionTag info;

			public SaveBinding(PlayerProgress owner, SessionTag info)
			{
				this.owner = owner;
				this.info = info;
			}
		}

		[Serializable]
		internal sealed class SessionBinding
		{

			internal NetworkSession session;

			internal RetryCounter counter;

			public SessionBinding(NetworkSession a, RetryCounter b)
			{
				session = a;
				counter = b;
			}
		}

		[Serializable]
		internal sealed class SessionRef
		{

			internal NetworkSession session;

			public SessionRef(NetworkSession a)
			{
				session = a;
			}
		}

		[Serializable]
		internal sealed class PositionTask
		{

			internal Vector3 position;

			internal PlayerProgress owner;

			internal CallbackHolder handler;

			internal int index;

			public PositionTask(Vector3 a, PlayerProgress b, CallbackHolder d, int g)
			{
				position = a;
				owner = b;
				handler = d;
				index = g;
			}
		}

		[Serializable]
		internal sealed partial class KeyValueGenerator : GenericGenerator<object>
		{

			internal string firstKey;

			internal string secondKey;

			public KeyValueGenerator(string a, string b)
			{
				firstKey = a;
				secondKey = b;
			}

			public override IEnumerator<object> GetEnumerator()
            {
                return new KeyValueEnumerator(firstKey, secondKey);
            }

            [Serializable]
			internal sealed partial class KeyValueEnumerator : GenericGeneratorEnumerator<object>
			{
				
				internal Dictionary<string, string> cache;

				internal int step;

				internal string current;

				internal NetworkSession session;

				internal string sourceKey;

				internal string targetKey;

				public KeyValueEnumerator(string a, string b)
				{
					sourceKey = a;
					targetKey = b;
				}
			}
		}
	}
}
