/*
 * Keeps the player's state in one lazily created shared instance, which mbt and its aliases
 * return. Server replies go through ApplyResponse. It copies most keys straight into a loose
 * string-keyed dictionary and turns a few into typed lists: the hero roster and its TutorialTrack,
 * friend schedules, request events and StepTarget entries. The getters read that dictionary
 * through Raw and its typed helpers, which turn a missing key into 0, null, false or a fresh empty
 * collection. Name lists are rewritten as whole arrays on every change, and the nested PartySet
 * and AccountInfo views read and write the same dictionary through their owner.
 */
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

		/// <summary>
		/// Created on the first mbt call and reused afterwards; marked NonSerialized so serializing
		/// a progress object does not carry the shared reference along.
		/// </summary>
		[NonSerialized] private static PlayerProgress _instance;

		private DFGame game;

		private DFLobbyMaster myLobbyMaster;

		private string lastWorldMapKey;

		/// <summary>
		/// Track set explicitly through SetTrack and its aliases; when not null it wins over
		/// runParty and the roster in __n4bf5122f344554c53bde2ebb.
		/// </summary>
		private TutorialTrack DataDFWorldMap;

		/// <summary>
		/// Party built by PartySet.SetActiveParty from one slot order; null when no party is
		/// running, and cleared by ClearRescue and by the reset method.
		/// </summary>
		private TutorialTrack runParty;

		private bool isFirstEnterWorldMap;

		private StepSchedule lastSelectedMap;

		/// <summary>
		/// Friend schedules, rebuilt wholesale each time ParseFriends runs; null until the first
		/// parse, which AreFriendsStale reports as stale.
		/// </summary>
		private List<StepSchedule> DataDFWorldMapList;

		/// <summary>
		/// Request events rebuilt wholesale by ParseRequests; __nca358758f6d27e6cf4527293 creates
		/// an empty list when it is still null.
		/// </summary>
		private List<StepEvent> events;

		private string lastWMItemId;

		/// <summary>
		/// Time of the last ParseFriends call; AreFriendsStale compares it with the clock, so the
		/// constructor's DateTime.MinValue reads as stale from the start.
		/// </summary>
		private DateTime time1;

		private DateTime time2;

		private bool flag1;

		/// <summary>
		/// StepTarget entries filled by ParseSouls and edited through __n3258a6de702f3dbe157c162c
		/// and the remove methods; those reach it through __nc6ec5f2115913eda9ab851d9, which
		/// creates it when null.
		/// </summary>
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

		/// <summary>
		/// Backing store of the State property; the reset method sets it to null so the next State
		/// access starts from an empty dictionary.
		/// </summary>
		private Dictionary<string, object> values;

		private int counter19;

		private DateTime time16;

		private Dictionary<int, int> countsById4;

		private Dictionary<int, int[]> idGroups;

		private bool flag3;

		/// <summary>
		/// TutorialTrack over the roster; ParseHeroes rebuilds it and first copies its slot orders
		/// so they survive the rebuild.
		/// </summary>
		private TutorialTrack lastTrack;

		private int counter20;

		private int counter21;

		/// <summary>
		/// Returned by __n2b4c342f5433ebe591a1da77 and cleared together with rate by
		/// __ndc0e9c3658a1a3ed1ec94274.
		/// </summary>
		private TutorialStep currentStep;

		private string text4;

		/// <summary>
		/// Step record set by QueueStep or __n2347f5a2b07e8617c56ff8a8; __n67586e98fad27da0b9968bc0
		/// reports whether one is waiting.
		/// </summary>
		private StepRecord currentRecord;

		private string text5;

		private string text6;

		private string text7;

		/// <summary>
		/// Seeded from a resource integer, overwritten by UpdateEventProgress and
		/// __n9d1e0e2d9459d06523ad13e2, and zeroed by __ndc0e9c3658a1a3ed1ec94274.
		/// </summary>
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

		/// <summary>
		/// Seeds fields from numbered entries in the two resource loaders and sets sentinel times:
		/// some at DateTime.MinValue, some at DateTime.MaxValue and a few at the current time. The
		/// key-value store is not created here; State builds it on first use.
		/// </summary>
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
			// The resource value is an int, widened to float on assignment.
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

			/// <summary>
			/// Hands out a fresh enumerator on every call, so the same generator can be iterated
			/// again from the start, with its own cache.
			/// </summary>
			public override IEnumerator<object> GetEnumerator()
            {
                return new KeyValueEnumerator(firstKey, secondKey);
            }

            [Serializable]
			internal sealed partial class KeyValueEnumerator : GenericGeneratorEnumerator<object>
			{
				
				/// <summary>
				/// Values looked up so far, keyed by the key that produced them; rebuilt at the
				/// start of each run.
				/// </summary>
				internal Dictionary<string, string> cache;

				/// <summary>
				/// Which key is being handled: 0 for sourceKey, 1 for targetKey, 2 once both are
				/// done. It is a field so it survives between MoveNext calls.
				/// </summary>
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

				/// <summary>
				/// Hand-written state machine: _state 2 resumes right after the last yield, _state
				/// 1 means finished and every later call returns false, and any other value starts
				/// from the top. For keys ("a", null) it yields the stored string for "a", then
				/// skips the null key and ends; for (null, null) it ends on the first call without
				/// yielding anything.
				/// </summary>
				public override bool MoveNext()
				{
					switch (_state)
					{
						case 2: goto resume2;
						case 1: return false;
					}
					cache = new Dictionary<string, string>();
					step = 0;
				loop:
					if (step >= 2)
					{
						// YieldDefault(1) sets the finished state, so the next call returns false
						// at the switch.
						return YieldDefault(1);
					}
					current = step == 0 ? sourceKey : targetKey;
					if (current == null)
					{
						step++;
						goto loop;
					}
					// Reads through the shared instance's Str, so a key with nothing stored yields
					// null and the cache stores that null.
					cache[current] = PlayerProgress.mbt().Str(current);
					// Yielding with state 2 makes the next MoveNext jump to resume2, which
					// advances step before looping.
					return Yield(2, cache[current]);
				resume2:
					step++;
					goto loop;
				}
			}
		}
	}

	public sealed partial class PlayerProgress
	{
		/// <summary>
		/// Hero list owned by this object; ParseHeroes either replaces it or merges into it by id,
		/// and GetTeam creates it empty when null.
		/// </summary>
		private List<TutorialStep> roster;

		/// <summary>
		/// The getter and setter aliases for the selected friend all read and write this one field.
		/// </summary>
		private StepSchedule selectedFriend;

		/// <summary>
		/// Last sort key passed to SortTrack; while it is null, GetSortName falls back to the first
		/// entry of StringTable.Names.
		/// </summary>
		private string selectedName;

		/// <summary>
		/// Handed out once by TakePendingResult, which clears it.
		/// </summary>
		private Dictionary<string, object> pendingResult;

		/// <summary>
		/// Lazily created views that keep a reference back to this object; the reset method drops
		/// them, so they are rebuilt on next use.
		/// </summary>
		private PartySet parties;

		private AccountInfo account;

		private DFLobbyMaster lobbyMasterRef;

		/// <summary>
		/// Creates the instance on the first call and returns the same object afterwards; every
		/// alias below goes through here, so all callers share one state.
		/// </summary>
		public static PlayerProgress mbt()
		{
			if (_instance == null)
			{
				_instance = new PlayerProgress();
			}
			return _instance;
		}

		public static PlayerProgress GetInstance() { return mbt(); }

		public static PlayerProgress Instance() { return mbt(); }

		public static PlayerProgress instance() { return mbt(); }

		/// <summary>
		/// Creates the dictionary on first access, so code running after a reset never meets a null
		/// store.
		/// </summary>
		private Dictionary<string, object> State
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
				}
				return values;
			}
		}

		/// <summary>
		/// A missing key gives null; every typed reader below builds its default from that null.
		/// </summary>
		private object Raw(string key)
		{
			object value;
			return State.TryGetValue(key, out value) ? value : null;
		}

		/// <summary>
		/// A missing key gives 0; any other value goes through DefaultOptions.cle.
		/// </summary>
		private int Int(string key)
		{
			object value = Raw(key);
			return value == null ? 0 : DefaultOptions.cle(value);
		}

		private float Float(string key)
		{
			object value = Raw(key);
			return value == null ? 0f : DefaultOptions.stj(value);
		}

		/// <summary>
		/// A missing key gives null; other values use ToString, so a stored number 5 comes back as
		/// "5".
		/// </summary>
		private string Str(string key)
		{
			object value = Raw(key);
			return value == null ? null : value.ToString();
		}

		/// <summary>
		/// A missing key gives false without calling DefaultOptions.stl.
		/// </summary>
		private bool Bool(string key)
		{
			object value = Raw(key);
			return value != null && DefaultOptions.stl(value);
		}

		/// <summary>
		/// Unlike the other readers, this passes a missing key on as null to DefaultOptions.ToTime,
		/// which decides the result.
		/// </summary>
		private DateTime Time(string key)
		{
			return DefaultOptions.ToTime(Raw(key));
		}

		/// <summary>
		/// Builds a new Dictionary&lt;string,int&gt; on every call, so changes to the result are
		/// not written back into State. A missing key, or a value that is not a
		/// Dictionary&lt;string,object&gt;, gives an empty dictionary; otherwise each value is
		/// converted through DefaultOptions.cle.
		/// </summary>
		private Dictionary<string, int> Counts(string key)
		{
			Dictionary<string, int> result = new Dictionary<string, int>();
			Dictionary<string, object> raw = Raw(key) as Dictionary<string, object>;
			if (raw != null)
			{
				foreach (KeyValuePair<string, object> pair in raw)
				{
					result[pair.Key] = DefaultOptions.cle(pair.Value);
				}
			}
			return result;
		}

		/// <summary>
		/// Returns a new list built from any stored sequence, whether string[], object[] or a list,
		/// converting items with ToString and skipping null items; a missing key gives an empty
		/// list.
		/// </summary>
		private List<string> Names(string key)
		{
			List<string> result = new List<string>();
			IEnumerable raw = Raw(key) as IEnumerable;
			// A string is itself enumerable over its characters, so it is excluded: a single
			// stored string gives an empty list rather than one entry per character.
			if (raw != null && !(raw is string))
			{
				foreach (object item in raw)
				{
					if (item != null)
					{
						result.Add(item.ToString());
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Adds a name only once. With ["1","2"] stored, adding "2" leaves the list unchanged and
		/// adding "3" gives ["1","2","3"]. A null name adds nothing, but the entry is still
		/// rewritten.
		/// </summary>
		private void AddName(string key, string name)
		{
			List<string> names = Names(key);
			if (name != null && !names.Contains(name))
			{
				names.Add(name);
			}
			// Always writes back a string[], so whatever sequence type the server sent is replaced
			// by an array after the first change.
			State[key] = names.ToArray();
		}

		/// <summary>
		/// List.Remove drops only the first match; an absent name leaves the contents as they were,
		/// but the entry is still rewritten as an array.
		/// </summary>
		private void RemoveName(string key, string name)
		{
			List<string> names = Names(key);
			names.Remove(name);
			State[key] = names.ToArray();
		}

		/// <summary>
		/// Read-modify-write on the stored value: a missing key counts as 0, so the first
		/// AddInt(key, 1) stores and returns 1.
		/// </summary>
		private int AddInt(string key, int delta)
		{
			int value = Int(key) + delta;
			State[key] = value;
			return value;
		}

		/// <summary>
		/// Walks one reply dictionary and returns the heroes that ParseHeroes reports as added.
		/// Three wrapper keys that hold a dictionary are applied recursively into the same state,
		/// so nested replies flatten into one store; if such a key holds anything else it goes
		/// through the same checks as any other key. A null reply returns an empty list and changes
		/// nothing.
		/// </summary>
		public List<TutorialStep> ApplyResponse(Dictionary<string, object> data)
		{
			List<TutorialStep> added = new List<TutorialStep>();
			if (data == null)
			{
				return added;
			}
			foreach (KeyValuePair<string, object> pair in data)
			{
				Dictionary<string, object> inner = pair.Value as Dictionary<string, object>;
				// Only a Dictionary<string,object> value is unwrapped; inner is null for any other
				// type.
				if ((pair.Key == SecondaryResourceLoader.GetString(142668) || pair.Key == SecondaryResourceLoader.GetString(142672) || pair.Key == SecondaryResourceLoader.GetString(142676)) && inner != null)
				{
					added.AddRange(ApplyResponse(inner));
					continue;
				}
				if (pair.Key == SecondaryResourceLoader.GetString(142684) || pair.Key == SecondaryResourceLoader.GetString(142688))
				{
					// These two keys replace the roster outright and are not copied into State.
					added.AddRange(ParseHeroes(pair.Value, true));
				}
				else if (pair.Key == SecondaryResourceLoader.GetString(142692) || pair.Key == SecondaryResourceLoader.GetString(142696))
				{
					// These two keys merge into the roster by id, and the raw value is also kept
					// in State.
					added.AddRange(ParseHeroes(pair.Value, false));
					State[pair.Key] = pair.Value;
				}
				else if (pair.Key == SecondaryResourceLoader.GetString(142700))
				{
					// Friends, requests and StepTarget records become typed lists and are not
					// copied into State.
					ParseFriends(pair.Value);
				}
				else if (pair.Key == SecondaryResourceLoader.GetString(142704))
				{
					ParseRequests(pair.Value);
				}
				else if (pair.Key == SecondaryResourceLoader.GetString(142708))
				{
					ParseSouls(pair.Value);
				}
				else if (pair.Key == SecondaryResourceLoader.GetString(142712))
				{
					State[pair.Key] = pair.Value;
					// The second key is the cache that AccountInfo.GetAllocations builds from this
					// key's data. Dropping it makes the next GetAllocations call rebuild from the
					// fresh value instead of returning the old map.
					State.Remove(SecondaryResourceLoader.GetString(142716));
				}
				else
				{
					// Every other key overwrites State as it is, with no type check; the typed
					// readers convert on read.
					State[pair.Key] = pair.Value;
				}
			}
			// Runs after the loop, so the roster it reaches through GetRoster already holds any
			// heroes parsed from this same reply; a value that is not object[] is passed on as
			// null.
			if (data.ContainsKey(SecondaryResourceLoader.GetString(142720))) GetRoster().__neb276f7a3082b165e4ebb968(data[SecondaryResourceLoader.GetString(142720)] as object[]);
			return added;
		}

		/// <summary>
		/// These aliases all run ApplyResponse; the void ones drop its list of added heroes.
		/// </summary>
		public List<TutorialStep> ApplyData(Dictionary<string, object> data) { return ApplyResponse(data); }

		public List<TutorialStep> ApplyRewards(Dictionary<string, object> data) { return ApplyResponse(data); }

		public List<TutorialStep> ApplyUpdate(Dictionary<string, object> data) { return ApplyResponse(data); }

		public List<TutorialStep> __na5b4ea356459799e7a686f0e(Dictionary<string, object> data) { return ApplyResponse(data); }

		public void applyResponse(Dictionary<string, object> data) { ApplyResponse(data); }

		public void ParseSteps(Dictionary<string, object> data) { ApplyResponse(data); }

		public void UpdateSteps(Dictionary<string, object> data) { ApplyResponse(data); }

		/// <summary>
		/// Stores the payload and sets the companion boolean key to false. HasNewPackages then
		/// reports true until true is stored under that key or the payload is removed.
		/// </summary>
		public void __n7bbf3d30ce40a6175e078d7e(Dictionary<string, object> data)
		{
			State[SecondaryResourceLoader.GetString(142724)] = data;
			State[SecondaryResourceLoader.GetString(142728)] = false;
		}

		/// <summary>
		/// Turns raw hero records into TutorialStep objects and folds them into the roster. With
		/// replace set, the roster becomes exactly the parsed list and the result keeps only ids
		/// the old roster lacked: old ids {1,2} and reply ids {2,3} give roster {2,3} and return
		/// [3]. Without replace, each parsed hero replaces any entry with the same id and is
		/// appended, so roster {1,2} plus reply {2,5} gives {1,2,5} with the new 2, and all parsed
		/// heroes are returned.
		/// </summary>
		private List<TutorialStep> ParseHeroes(object raw, bool replace)
		{
			List<TutorialStep> parsed = new List<TutorialStep>();
			// Accepts a typed array or an object[]. Elements of an object[] that are not
			// dictionaries become null through AsRecord and are skipped below; any other type
			// yields an empty result and leaves the roster untouched.
			Dictionary<string, object>[] items = raw as Dictionary<string, object>[];
			if (items == null)
			{
				object[] objects = raw as object[];
				if (objects != null)
				{
					items = Array.ConvertAll(objects, new Converter<object, Dictionary<string, object>>(AsRecord));
				}
			}
			if (items == null)
			{
				return parsed;
			}
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i] == null)
				{
					continue;
				}
				// A record that the TutorialStep constructor rejects is logged and dropped, so one
				// bad entry does not stop the rest.
				try
				{
					parsed.Add(new TutorialStep(items[i]));
				}
				catch (Exception e)
				{
					Debug.LogError(SecondaryResourceLoader.GetString(142732) + e.Message);
				}
			}
			// A null roster is always replaced, so the first load takes this branch even without
			// replace; old is then null and every parsed hero counts as added.
			if (roster == null || replace)
			{
				List<TutorialStep> old = roster;
				roster = new List<TutorialStep>(parsed);
				if (old != null)
				{
					// The roster is a copy of parsed, so this trims only the returned list and
					// leaves the roster complete.
					RemoveById(parsed, old);
				}
			}
			else
			{
				for (int i = 0; i < parsed.Count; i++)
				{
					// GetRange(i, 1) wraps the single hero so that RemoveById drops any roster
					// entry with its id before the new object is appended.
					RemoveById(roster, parsed.GetRange(i, 1));
					roster.Add(parsed[i]);
				}
			}
			// Slot orders are read from the old track before it is replaced and are applied to the
			// new one, so party layouts outlive the rebuild; on the first build presets is null.
			List<int>[] presets = lastTrack == null ? null : lastTrack.GetSlotOrders();
			lastTrack = new TutorialTrack(roster);
			lastTrack.SetSlotGroups(presets);
			// Any running-party hero whose id is in the new track is swapped for the new object,
			// written into the list that getHeroes returns; with no running party, the empty list
			// makes the loop a no-op.
			List<TutorialStep> running = runParty == null ? new List<TutorialStep>() : runParty.getHeroes();
			for (int i = 0; i < running.Count; i++)
			{
				TutorialStep parsedHero = lastTrack.GetStepById(running[i].getId());
				if (parsedHero != null)
				{
					running[i] = parsedHero;
				}
			}
			return parsed;
		}

		/// <summary>
		/// Same normalization as in ParseHeroes, but it never returns null: an unrecognized or null
		/// value gives an empty array, so callers can loop without a check.
		/// </summary>
		private static Dictionary<string, object>[] Records(object raw)
		{
			Dictionary<string, object>[] items = raw as Dictionary<string, object>[];
			if (items == null && raw is object[])
			{
				items = Array.ConvertAll((object[])raw, new Converter<object, Dictionary<string, object>>(AsRecord));
			}
			return items != null ? items : new Dictionary<string, object>[0];
		}

		private static Dictionary<string, object> AsRecord(object o)
		{
			return o as Dictionary<string, object>;
		}

		/// <summary>
		/// Removes from list every entry whose getId matches an entry in others. Walking list
		/// backwards keeps the indexes still to visit valid after RemoveAt, and the break stops
		/// comparing once the entry is gone.
		/// </summary>
		private static void RemoveById(List<TutorialStep> list, List<TutorialStep> others)
		{
			for (int i = list.Count - 1; i >= 0; i--)
			{
				for (int j = 0; j < others.Count; j++)
				{
					if (others[j].getId() == list[i].getId())
					{
						list.RemoveAt(i);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Replaces the friend list with one StepSchedule per record; a null or unreadable value
		/// leaves an empty list. When a record has a nested hero dictionary it becomes a
		/// TutorialStep; otherwise null is passed.
		/// </summary>
		private void ParseFriends(object raw)
		{
			DataDFWorldMapList = new List<StepSchedule>();
			Dictionary<string, object>[] items = Records(raw);
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i] == null)
				{
					continue;
				}
				Dictionary<string, object> hero = items[i].ContainsKey(SecondaryResourceLoader.GetString(142736)) ? items[i][SecondaryResourceLoader.GetString(142736)] as Dictionary<string, object> : null;
				// The integer read from the key that GetLevel also uses is stored one lower, so a
				// received 5 becomes 4; TimeSpan.Zero and a trailing 0 are passed as fixed values.
				DataDFWorldMapList.Add(new StepSchedule(hero != null ? new TutorialStep(hero) : null,
					DefaultOptions.ToStr(items[i], SecondaryResourceLoader.GetString(142740)), DefaultOptions.ToBool(DefaultOptions.Get(items[i], SecondaryResourceLoader.GetString(142744))),
					DefaultOptions.ToTime(DefaultOptions.Get(items[i], SecondaryResourceLoader.GetString(142748))), DefaultOptions.ToTime(DefaultOptions.Get(items[i], SecondaryResourceLoader.GetString(142752))),
					DefaultOptions.ToInt(DefaultOptions.Get(items[i], SecondaryResourceLoader.GetString(142756))) - 1, TimeSpan.Zero,
					DefaultOptions.ToInt(DefaultOptions.Get(items[i], SecondaryResourceLoader.GetString(142760))), 0));
				// Also keeps the whole raw record on the entry just added.
				DataDFWorldMapList[DataDFWorldMapList.Count - 1].SetAdditionalData(items[i]);
			}
			// Stamped after every parse, an empty one included, so AreFriendsStale measures from
			// this moment.
			time1 = DateTime.Now;
		}

		/// <summary>
		/// Same record layout as ParseFriends, but builds StepEvent entries, again storing the
		/// integer one lower, and sets each entry's name from a separate field. It does not touch
		/// the friend parse time.
		/// </summary>
		private void ParseRequests(object raw)
		{
			events = new List<StepEvent>();
			Dictionary<string, object>[] items = Records(raw);
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i] == null)
				{
					continue;
				}
				Dictionary<string, object> hero = items[i].ContainsKey(SecondaryResourceLoader.GetString(142736)) ? items[i][SecondaryResourceLoader.GetString(142736)] as Dictionary<string, object> : null;
				events.Add(new StepEvent(hero != null ? new TutorialStep(hero) : null, DefaultOptions.ToStr(items[i], SecondaryResourceLoader.GetString(142740)),
					DefaultOptions.ToTime(DefaultOptions.Get(items[i], SecondaryResourceLoader.GetString(142764))), DefaultOptions.ToInt(DefaultOptions.Get(items[i], SecondaryResourceLoader.GetString(142756))) - 1, 0, 0));
				events[events.Count - 1].SetName(DefaultOptions.ToStr(items[i], SecondaryResourceLoader.GetString(142768)));
			}
		}

		/// <summary>
		/// Every non-null record becomes a StepTarget; the previous list is discarded.
		/// </summary>
		private void ParseSouls(object raw)
		{
			DataDFAbyssIndex = new List<StepTarget>();
			Dictionary<string, object>[] items = Records(raw);
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i] != null)
				{
					DataDFAbyssIndex.Add(new StepTarget(items[i]));
				}
			}
		}

		/// <summary>
		/// Friends are re-parsed when their key is present or when replace is set. In the second
		/// case a missing key means ParseFriends(null), which leaves an empty list and restamps the
		/// parse time. Requests are re-parsed only when their key is present.
		/// </summary>
		public void ApplyFriends(Dictionary<string, object> data, bool replace)
		{
			if (data == null)
			{
				return;
			}
			object raw = data.ContainsKey(SecondaryResourceLoader.GetString(142700)) ? data[SecondaryResourceLoader.GetString(142700)] : null;
			if (raw != null || replace)
			{
				ParseFriends(raw);
			}
			if (data.ContainsKey(SecondaryResourceLoader.GetString(142704)))
			{
				ParseRequests(data[SecondaryResourceLoader.GetString(142704)]);
			}
		}

		/// <summary>
		/// Returns true only when the requests key was present and parsed.
		/// </summary>
		public bool __n1f18d650d205d71d934c3646(Dictionary<string, object> data)
		{
			if (data == null || !data.ContainsKey(SecondaryResourceLoader.GetString(142704)))
			{
				return false;
			}
			ParseRequests(data[SecondaryResourceLoader.GetString(142704)]);
			return true;
		}

		/// <summary>
		/// Unlike ApplyFriends, a missing key with replace set empties the list without restamping
		/// the parse time, so AreFriendsStale keeps measuring from the earlier parse.
		/// </summary>
		public bool __n68aa2e2ee5dff96e3355e6c7(Dictionary<string, object> data, bool replace)
		{
			if (data == null || !data.ContainsKey(SecondaryResourceLoader.GetString(142700)))
			{
				if (replace)
				{
					DataDFWorldMapList = new List<StepSchedule>();
				}
				return false;
			}
			ParseFriends(data[SecondaryResourceLoader.GetString(142700)]);
			return true;
		}

		/// <summary>
		/// Stale when nothing was ever parsed or the last parse was more than 300 seconds ago: a
		/// parse 301 seconds back is stale, one 299 seconds back is not.
		/// </summary>
		public bool AreFriendsStale()
		{
			return DataDFWorldMapList == null || (DateTime.Now - time1).TotalSeconds > 300;
		}

		public List<StepSchedule> GetFriends() { return DataDFWorldMapList; }

		public List<StepSchedule> __nbeead77994cf573341ec17b5()
		{
			if (DataDFWorldMapList == null)
			{
				DataDFWorldMapList = new List<StepSchedule>();
			}
			return DataDFWorldMapList;
		}

		public List<StepEvent> __nca358758f6d27e6cf4527293()
		{
			if (events == null)
			{
				events = new List<StepEvent>();
			}
			return events;
		}

		public StepSchedule GetSelectedFriend() { return selectedFriend; }

		public StepSchedule __n36a9e7f1c95b82ffb99743e0() { return selectedFriend; }

		public void SetSelectedFriend(StepSchedule friend) { selectedFriend = friend; }

		public void SetSchedule(StepSchedule friend) { selectedFriend = friend; }

		public void __ne52d9c508c502347344d8c07(StepSchedule friend) { selectedFriend = friend; }

		public void __n5809addc9f6926fc5c4e20cf(string snsUserId) { AddName(SecondaryResourceLoader.GetString(142772), snsUserId); }

		public string __nf1260ec16554becc64eb1176() { return Str(SecondaryResourceLoader.GetString(142776)); }

		public List<StepTarget> __nc6ec5f2115913eda9ab851d9()
		{
			if (DataDFAbyssIndex == null)
			{
				DataDFAbyssIndex = new List<StepTarget>();
			}
			return DataDFAbyssIndex;
		}

		/// <summary>
		/// Ignores null and entries already in the list; the accessor call in the condition makes
		/// sure the list exists before Add.
		/// </summary>
		public void __n3258a6de702f3dbe157c162c(StepTarget soul)
		{
			if (soul != null && !__nc6ec5f2115913eda9ab851d9().Contains(soul))
			{
				DataDFAbyssIndex.Add(soul);
			}
		}

		public void __n7853e8856e95cdad7cea9b99(StepTarget soul) { __nc6ec5f2115913eda9ab851d9().Remove(soul); }

		public void __ndbe99992560260fee220d8e5(StepTarget soul) { __nc6ec5f2115913eda9ab851d9().Remove(soul); }

		/// <summary>
		/// Returns the stored limit as text; a missing key gives "0".
		/// </summary>
		public string __n6f9c67eca1b461dd2b9d1d47() { return Int(SecondaryResourceLoader.GetString(142780)).ToString(); }

		/// <summary>
		/// Compares the current count with a stored limit; with no limit stored the limit is 0, so
		/// the check is true even for an empty list.
		/// </summary>
		public bool __n9ddee67f21f22b7d7795f6f6() { return __nc6ec5f2115913eda9ab851d9().Count >= Int(SecondaryResourceLoader.GetString(142780)); }

		/// <summary>
		/// Counts entries per type index into an array of GameConfig.SlotCount slots, which always
		/// has at least one slot even when SlotCount is 0 or negative. Types outside the array are
		/// ignored: with SlotCount 3 and types [0,2,2,5] the result is [1,0,2].
		/// </summary>
		public int[] __n1461062d09a9bc56513c0dcc()
		{
			int[] counts = new int[Math.Max(1, GameConfig.SlotCount)];
			List<StepTarget> souls = __nc6ec5f2115913eda9ab851d9();
			for (int i = 0; i < souls.Count; i++)
			{
				int type = souls[i].__n2b4c342f5433ebe591a1da77();
				if (type >= 0 && type < counts.Length)
				{
					counts[type]++;
				}
			}
			return counts;
		}

		public List<TutorialStep> GetTeam()
		{
			if (roster == null)
			{
				roster = new List<TutorialStep>();
			}
			return roster;
		}

		/// <summary>
		/// Builds the track over GetTeam on first use; ParseHeroes replaces it whenever heroes
		/// arrive.
		/// </summary>
		public TutorialTrack GetRoster()
		{
			if (lastTrack == null)
			{
				lastTrack = new TutorialTrack(GetTeam());
			}
			return lastTrack;
		}

		/// <summary>
		/// Picks a track in a fixed order: the explicitly set track, else the running party, else
		/// the roster. GetRoster always builds one, so the result is never null.
		/// </summary>
		public TutorialTrack __n4bf5122f344554c53bde2ebb() { return DataDFWorldMap != null ? DataDFWorldMap : (runParty != null ? runParty : GetRoster()); }

		public TutorialTrack GetTrack() { return __n4bf5122f344554c53bde2ebb(); }

		public TutorialTrack GetCurrentTrack() { return __n4bf5122f344554c53bde2ebb(); }

		public TutorialTrack GetTutorialTrack() { return __n4bf5122f344554c53bde2ebb(); }

		public TutorialTrack GetParty() { return __n4bf5122f344554c53bde2ebb(); }

		public TutorialTrack GetCurrentStage() { return __n4bf5122f344554c53bde2ebb(); }

		public TutorialTrack getQuestTrack() { return GetRoster(); }

		public void SetTrack(TutorialTrack track) { DataDFWorldMap = track; }

		public void SetTutorialTrack(object track) { DataDFWorldMap = track as TutorialTrack; }

		public void __nd8d49878aeab94df9b338b1d(object track) { DataDFWorldMap = track as TutorialTrack; }

		/// <summary>
		/// The key is remembered even when track is null, so GetSortName reports it either way.
		/// </summary>
		public void SortTrack(string key, TutorialTrack track)
		{
			selectedName = key;
			if (track != null)
			{
				track.SortBy(key);
			}
		}

		public string GetSortName() { return selectedName != null ? selectedName : StringTable.Names[0]; }

		public TutorialStep __n2b4c342f5433ebe591a1da77() { return currentStep; }

		public TutorialStep __nf36a1756634f1e6665ec124d()
		{
			List<TutorialStep> team = GetTeam();
			return team.Count > 0 ? team[0] : null;
		}

		public int __n1b696403d8982756c236afbc() { return GetTeamLevel(); }

		public int GetHeroLimit() { return Int(SecondaryResourceLoader.GetString(142784)); }

		/// <summary>
		/// True unless the id, as text, is in the stored list; with nothing stored every id can
		/// join.
		/// </summary>
		public bool CanJoinDungeon(object heroId)
		{
			return !Names(SecondaryResourceLoader.GetString(142788)).Contains(Convert.ToString(heroId));
		}

		/// <summary>
		/// Records heroId as text in the list that HasSeen checks; AddName ignores repeats.
		/// </summary>
		public void GetStepCount(int heroId) { AddName(SecondaryResourceLoader.GetString(142792), heroId.ToString()); }

		public bool HasSeen(object key) { return Names(SecondaryResourceLoader.GetString(142792)).Contains(Convert.ToString(key)); }

		public PartySet GetParties()
		{
			if (parties == null)
			{
				parties = new PartySet(this);
			}
			return parties;
		}

		public PartySet GetPartyLocks() { return GetParties(); }

		public PartySet getTeams() { return GetParties(); }

		public AccountInfo GetAccount()
		{
			if (account == null)
			{
				account = new AccountInfo(this);
			}
			return account;
		}

		public AccountInfo GetInventory() { return GetAccount(); }

		public AccountInfo GetProfile() { return GetAccount(); }

		public AccountInfo GetSession() { return GetAccount(); }

		public int GetCurrency() { return Int(SecondaryResourceLoader.GetString(142796)); }

		public int GetGems() { return Int(SecondaryResourceLoader.GetString(142796)); }

		public int GetBalance() { return Int(SecondaryResourceLoader.GetString(142800)); }

		public int GetCash() { return Int(SecondaryResourceLoader.GetString(142804)); }

		public int GetGold() { return Int(SecondaryResourceLoader.GetString(142808)); }

		public int __n58f7b0780592032e4d8602a3() { return Int(SecondaryResourceLoader.GetString(142808)); }

		public int GetPoints() { return Int(SecondaryResourceLoader.GetString(142760)); }

		public int GetFirstTokens() { return Int(SecondaryResourceLoader.GetString(142808)); }

		public int GetSecondTokens() { return Int(SecondaryResourceLoader.GetString(142796)); }

		public int GetThirdTokens() { return Int(SecondaryResourceLoader.GetString(142812)); }

		public int __n2f0fd1e89b8de1d57292742e() { return Int(SecondaryResourceLoader.GetString(142816)); }

		public int GetEnergy() { return Int(SecondaryResourceLoader.GetString(142820)); }

		public int GetMaxEnergy() { return Int(SecondaryResourceLoader.GetString(142824)); }

		public int __naebd54197f941f2940dc67e5() { return Int(SecondaryResourceLoader.GetString(142820)); }

		public int __nb66a097e998ed718a95d7da0() { return Int(SecondaryResourceLoader.GetString(142824)); }

		public int GetStamina() { return Int(SecondaryResourceLoader.GetString(142828)); }

		public int GetMaxStamina() { return Int(SecondaryResourceLoader.GetString(142832)); }

		public int GetTicketCount() { return Int(SecondaryResourceLoader.GetString(142836)); }

		public int GetBonusTickets() { return Int(SecondaryResourceLoader.GetString(142840)); }

		public int __n7b04aa5d13ef647e8dc57637() { return Int(SecondaryResourceLoader.GetString(142840)); }

		public int GetLevel() { return Int(SecondaryResourceLoader.GetString(142756)); }

		public int GetTeamLevel() { return Int(SecondaryResourceLoader.GetString(142756)); }

		public int GetMasteryExp() { return Int(SecondaryResourceLoader.GetString(142844)); }

		public int GetRankIndex() { return Int(SecondaryResourceLoader.GetString(142848)); }

		public int GetCompletionGold() { return Int(SecondaryResourceLoader.GetString(142852)); }

		public int GetDeclineGold() { return Int(SecondaryResourceLoader.GetString(142856)); }

		public int GetClaimableSeconds() { return Int(SecondaryResourceLoader.GetString(142860)); }

		public int GetDailyAmount(int day) { return Int(SecondaryResourceLoader.GetString(142864) + day); }

		public int GetOfflineAmount() { return Int(SecondaryResourceLoader.GetString(142868)); }

		/// <summary>
		/// A missing key gives a boxed int 0 rather than null.
		/// </summary>
		public object GetConfigValue(string key) { return Raw(key) != null ? Raw(key) : 0; }

		public object LookupValue(string key) { return Raw(key) != null ? Raw(key) : 0; }

		/// <summary>
		/// Looks up the key plus a fixed suffix and falls back to the key itself when nothing is
		/// stored there.
		/// </summary>
		public object LookupTitle(string key) { return Raw(key + SecondaryResourceLoader.GetString(142872)) != null ? Raw(key + SecondaryResourceLoader.GetString(142872)) : key; }

		public int GetRewardIndex() { return Int(SecondaryResourceLoader.GetString(142876)); }

		public int GetRewardAllowance() { return Int(SecondaryResourceLoader.GetString(142880)); }

		public int GetRewardLevel() { return Int(SecondaryResourceLoader.GetString(142884)); }

		public int GetFreeResetCount() { return Int(SecondaryResourceLoader.GetString(142888)); }

		public int GetResetLevel() { return Int(SecondaryResourceLoader.GetString(142892)); }

		public int GetResetCount(int stageId) { int v; return Counts(SecondaryResourceLoader.GetString(142896)).TryGetValue(stageId.ToString(), out v) ? v : 0; }

		/// <summary>
		/// The stored allowance minus the clears counted for this dungeon id: allowance 3 with 1
		/// used gives 2. The result goes below zero when the count exceeds the allowance, and a
		/// missing allowance counts as 0.
		/// </summary>
		public int GetRemainingClears(int dungeonId)
		{
			int used;
			return Int(SecondaryResourceLoader.GetString(142900)) - (Counts(SecondaryResourceLoader.GetString(142904)).TryGetValue(dungeonId.ToString(), out used) ? used : 0);
		}

		/// <summary>
		/// A null key is replaced by the empty string because Dictionary.TryGetValue throws on a
		/// null key.
		/// </summary>
		public int __nfe5cf5195cdb009f63dc7c78(string key) { int v; return Counts(SecondaryResourceLoader.GetString(142908)).TryGetValue(key != null ? key : string.Empty, out v) ? v : 0; }

		public int __ncf9727309c457cc9ea76b82f(string key) { return __nfe5cf5195cdb009f63dc7c78(key); }

		public int __n13001c8b44cc1650b12027f4(string key) { return __nfe5cf5195cdb009f63dc7c78(key); }

		public int __n23262ad17bb267f2cdb7101d(int eventIndex) { return __nfe5cf5195cdb009f63dc7c78(SecondaryResourceLoader.GetString(142912) + eventIndex); }

		public int __nc1d7ee327f42fac60c033cf6(int skillId) { return __nfe5cf5195cdb009f63dc7c78(SecondaryResourceLoader.GetString(142916) + skillId); }

		/// <summary>
		/// Entries are stored as eventIndex, a separator and nodeId joined into one string; the
		/// chapter and mode counters below use the same separator.
		/// </summary>
		public bool __n2943c8f670f74549e133ab0a(int eventIndex, int nodeId) { return Names(SecondaryResourceLoader.GetString(142920)).Contains(eventIndex + SecondaryResourceLoader.GetString(142924) + nodeId); }

		public int __n080b7f877def42fe90731289() { return Int(SecondaryResourceLoader.GetString(142928)); }

		public int __n12200e3db252eac7e87be072() { return Int(SecondaryResourceLoader.GetString(142932)); }

		public int __n6e61200f6320e9f257233a7b() { return Int(SecondaryResourceLoader.GetString(142936)); }

		public int __n5d9ae980408df9325fbc46da() { return Int(SecondaryResourceLoader.GetString(142940)); }

		public int __n843c31b0edd6b40adaecd13c() { return Int(SecondaryResourceLoader.GetString(142944)); }

		public float __na21b15937d09462bef92a1f7() { return rate; }

		public void __n9d1e0e2d9459d06523ad13e2(float value) { rate = value; }

		public float __nab897fbdedfa502b2d839b6a() { return Float(SecondaryResourceLoader.GetString(142948)); }

		/// <summary>
		/// Stage and progress go under two keys; __nc9fa0f374b0817113c811bd1 and
		/// __n7c755af07bf07d49e6e2361b read the stage back as an int.
		/// </summary>
		public void __ne227583c5361db25dfb8999e(int stage, float progress)
		{
			State[SecondaryResourceLoader.GetString(142952)] = stage;
			State[SecondaryResourceLoader.GetString(142956)] = progress;
		}

		public object __n7c755af07bf07d49e6e2361b() { return Int(SecondaryResourceLoader.GetString(142952)); }

		public int __nc9fa0f374b0817113c811bd1() { return Int(SecondaryResourceLoader.GetString(142952)); }

		public int __nf28d714f2fcaedaf89eea0b3() { return Int(SecondaryResourceLoader.GetString(142960)); }

		public object GetUserUUID() { return Raw(SecondaryResourceLoader.GetString(142964)); }

		public object GetSessionUUID() { return Raw(SecondaryResourceLoader.GetString(142968)); }

		public string __ndbc1b4c900ffe48d575b5da5() { return Str(SecondaryResourceLoader.GetString(142964)); }

		public string GetNickname() { return Str(SecondaryResourceLoader.GetString(142972)); }

		public object GetName() { return Str(SecondaryResourceLoader.GetString(142972)); }

		/// <summary>
		/// Falls back to the empty string, so callers always get text.
		/// </summary>
		public object getUserName() { return Str(SecondaryResourceLoader.GetString(142972)) != null ? Str(SecondaryResourceLoader.GetString(142972)) : string.Empty; }

		public string __n8f11b05da785e43e713d0377() { return Str(SecondaryResourceLoader.GetString(142972)); }

		public string __nfb8da7eb5b1b399e7321179d() { return getCurrentSaveGame(); }

		public bool IsGuest() { return Bool(SecondaryResourceLoader.GetString(142976)); }

		public bool IsUpdateRequired() { return Bool(SecondaryResourceLoader.GetString(142980)); }

		public void __n51b05cecae8a29507731d305(string session) { State[SecondaryResourceLoader.GetString(142968)] = session; }

		public void __nde02a9e3b3e97b411fae5869(string userkey) { State[SecondaryResourceLoader.GetString(142964)] = userkey; }

		public void __n75a11da44c802486bc6f6564(string key) { State[SecondaryResourceLoader.GetString(142964)] = key; }

		public void SetPendingKey(object key) { State[SecondaryResourceLoader.GetString(142984)] = key; }

		public string __n537587babf76979b6002f99f(string key) { return Str(key) != null ? Str(key) : key; }

		/// <summary>
		/// Drops the stored dictionary and every cached list, track, selection and view, leaving
		/// the same instance in place for mbt to return. Fields not listed here keep their values,
		/// such as rate, the friend parse time, the sort key and the lobby references.
		/// </summary>
		public void __n01ba4719c80b6fe911b091a7()
		{
			values = null;
			roster = null;
			lastTrack = null;
			DataDFWorldMap = null;
			runParty = null;
			DataDFWorldMapList = null;
			events = null;
			DataDFAbyssIndex = null;
			selectedFriend = null;
			currentStep = null;
			currentRecord = null;
			pendingResult = null;
			parties = null;
			account = null;
		}

		public string GetGuildId() { return Str(SecondaryResourceLoader.GetString(142988)); }

		public void SetGuildId(string id) { State[SecondaryResourceLoader.GetString(142988)] = id; }

		public void SetGuildRank(string rank) { State[SecondaryResourceLoader.GetString(142992)] = rank; }

		/// <summary>
		/// Null when no guild id is stored; otherwise a fixed prefix followed by the id.
		/// </summary>
		public string GetGuildChannel() { return Str(SecondaryResourceLoader.GetString(142988)) == null ? null : SecondaryResourceLoader.GetString(142996) + Str(SecondaryResourceLoader.GetString(142988)); }

		public object GetGroupName() { return Raw(SecondaryResourceLoader.GetString(143000)); }

		public string __n323b730f87b4e7cc0948351a() { return Str(SecondaryResourceLoader.GetString(143004)); }

		public void SetGuildBonusAvailable(bool value) { State[SecondaryResourceLoader.GetString(143008)] = value; }

		public int numberActiveGuildQuestsFromGuild(object guild) { int v; return Counts(SecondaryResourceLoader.GetString(143012)).TryGetValue(Convert.ToString(guild), out v) ? v : 0; }

		public bool HasFlag(string key) { return IsUnlocked(key); }

		public bool __n168ecebe5a48f35a3e7490a6(string key) { return HasFlag(key); }

		public bool __n9c7ab60687139eb2964970da(string key) { return HasFlag(key); }

		public void __necb43e37e6d9a1fe4ea61cb8(string key) { AddName(SecondaryResourceLoader.GetString(143016), key); }

		public void __ne3e334b9572c1ffaa6f92aee(string key) { AddName(SecondaryResourceLoader.GetString(143016), key); }

		public void __n38b8bc5c86db41a80615b2f4(string key) { AddName(SecondaryResourceLoader.GetString(143016), key); }

		public void __n067ed4c6df693296a14bf61f(string key) { State[SecondaryResourceLoader.GetString(143020)] = key; }

		/// <summary>
		/// Sorts the current track by key. When a callback is given, it then moves the heroes the
		/// callback accepts to the front, keeping the sorted order inside both groups: sorted
		/// [A,B,C,D] with the callback true for B and D becomes [B,D,A,C]. The reorder works on the
		/// list the track returns from __ne52d9c508c502347344d8c07, and the local roster hides the
		/// field of the same name.
		/// </summary>
		public void __nddab094fcd1ca5f66239f6c3(string key, ICallable callback)
		{
			TutorialTrack roster = __n4bf5122f344554c53bde2ebb();
			SortTrack(key, roster);
			if (callback == null || roster == null) return;
			List<TutorialStep> heroes = roster.__ne52d9c508c502347344d8c07();
			List<TutorialStep> pickable = new List<TutorialStep>();
			for (int i = 0; i < heroes.Count; i++)
			{
				// The callback's result goes through RuntimeServices.ToBool, so any value that
				// converts to true selects the hero.
				if (RuntimeServices.ToBool(callback.Call(new object[] { heroes[i] })))
				{
					pickable.Add(heroes[i]);
				}
			}
			// Removal runs backwards so that each RemoveAt leaves the remaining indexes valid.
			for (int i = heroes.Count - 1; i >= 0; i--)
			{
				if (pickable.Contains(heroes[i]))
				{
					heroes.RemoveAt(i);
				}
			}
			// Inserting the picked heroes at index 0 brings the list back to its full count.
			heroes.InsertRange(0, pickable);
		}

		public void __ne16f1596201850fd4a63680b(int value) { State[SecondaryResourceLoader.GetString(143024)] = value; }

		public bool IsUnlocked(string key) { return Names(SecondaryResourceLoader.GetString(143016)).Contains(key); }

		public bool IsFeatureUnlocked(string key) { return IsUnlocked(key); }

		public bool HasUnlocked(string key) { return IsUnlocked(key); }

		public void CompleteTutorialPage(string url) { AddName(SecondaryResourceLoader.GetString(143028), url); }

		public void CompleteTutorialRule(string key) { AddName(SecondaryResourceLoader.GetString(143028), key); }

		public bool IsTutorialRuleComplete(string key) { return Names(SecondaryResourceLoader.GetString(143028)).Contains(key); }

		/// <summary>
		/// Stays true until one specific entry appears in the completed tutorial list.
		/// </summary>
		public bool IsInSandboxTutorial() { return !Names(SecondaryResourceLoader.GetString(143028)).Contains(SecondaryResourceLoader.GetString(143032)); }

		public bool HasBoughtItem(string key) { return Names(SecondaryResourceLoader.GetString(143036)).Contains(key); }

		public bool HasPurchased(string key) { return HasBoughtItem(key); }

		public void MarkPurchased(string key) { AddName(SecondaryResourceLoader.GetString(143036), key); }

		public bool __n27c24fcb8474773e2af799d0(int costumeId) { return Names(SecondaryResourceLoader.GetString(143040)).Contains(costumeId.ToString()); }

		public void __ne0ec44159694d9370ff9a0b5(int costumeId) { AddName(SecondaryResourceLoader.GetString(143040), costumeId.ToString()); }

		public bool __necf588d27e7d26b5a05e4eef(string key, string kind) { return Names(kind != null ? kind : SecondaryResourceLoader.GetString(143044)).Contains(key); }

		/// <summary>
		/// Invalidate, MarkChanged and MarkDirty add to one list, and MarkRefreshed, MarkUpdated
		/// and Refresh remove from that same list.
		/// </summary>
		public void Invalidate(string key) { AddName(SecondaryResourceLoader.GetString(143048), key); }

		public void MarkChanged(string key) { AddName(SecondaryResourceLoader.GetString(143048), key); }

		public void MarkDirty(string key) { AddName(SecondaryResourceLoader.GetString(143048), key); }

		public void MarkRefreshed(string key) { RemoveName(SecondaryResourceLoader.GetString(143048), key); }

		public void MarkUpdated(string key) { RemoveName(SecondaryResourceLoader.GetString(143048), key); }

		public void Refresh(string key) { RemoveName(SecondaryResourceLoader.GetString(143048), key); }

		/// <summary>
		/// Counts each action under its own key, a prefix plus the action name; the first call
		/// stores 1.
		/// </summary>
		public void LogAction(string action) { AddInt(SecondaryResourceLoader.GetString(143052) + action, 1); }

		public void __nb9540e7f07b10cab6fdfd23c(string action) { LogAction(action); }

		public void __nc04b5bb1a5b2eb3e9cd48054(string key) { AddName(SecondaryResourceLoader.GetString(143056), key); }

		public void SetLocation(string location) { State[SecondaryResourceLoader.GetString(143060)] = location; }

		public bool HasCleared(string chapter, string mode) { return __necf588d27e7d26b5a05e4eef(chapter, mode); }

		public bool IsModeCleared(string chapter, string mode) { return HasCleared(chapter, mode); }

		public int GetClearCount(string chapter, string mode) { int v; return Counts(SecondaryResourceLoader.GetString(142904)).TryGetValue(chapter + SecondaryResourceLoader.GetString(142924) + mode, out v) ? v : 0; }

		/// <summary>
		/// Unlike the counters above, a missing entry gives -1.
		/// </summary>
		public int GetClearedIndex(string chapter, string mode) { int v; return Counts(SecondaryResourceLoader.GetString(143068)).TryGetValue(chapter + SecondaryResourceLoader.GetString(142924) + mode, out v) ? v : -1; }

		public bool IsStageCleared(int stageId) { return Names(SecondaryResourceLoader.GetString(143072)).Contains(stageId.ToString()); }

		public bool __n9685b267886e548abf58b64a(int stageId) { return IsStageCleared(stageId); }

		public void __nff86c77e8ead00caf9bc3d3d(int stageId) { AddName(SecondaryResourceLoader.GetString(143072), stageId.ToString()); }

		public void __n8411fbeb6f7a0d0cba9595af(int stageId) { AddName(SecondaryResourceLoader.GetString(143076), stageId.ToString()); }

		/// <summary>
		/// With take set, the value is removed after reading, so a second call returns null;
		/// without it the value stays.
		/// </summary>
		public object __n5ec139605eb9fcef51721f0f(bool take)
		{
			object tutorial = Raw(SecondaryResourceLoader.GetString(143080));
			if (take)
			{
				State.Remove(SecondaryResourceLoader.GetString(143080));
			}
			return tutorial;
		}

		public RewardRule __n35ca2478f67de0b2fee087ba() { return Raw(SecondaryResourceLoader.GetString(143084)) as RewardRule; }

		public void __n2347f5a2b07e8617c56ff8a8(StepRecord record) { currentRecord = record; }

		public StepRecord GetPendingStep() { return currentRecord; }

		public string GetPendingStepKey() { return Str(SecondaryResourceLoader.GetString(143088)); }

		public string GetPendingScript() { return Str(SecondaryResourceLoader.GetString(143092)); }

		public bool __n67586e98fad27da0b9968bc0() { return currentRecord != null; }

		public bool __n7cb7c4547cf2653590d7a9ac() { return Raw(SecondaryResourceLoader.GetString(143004)) != null; }

		public bool __nc09dd51e98f807bbf4e1608c() { return Bool(SecondaryResourceLoader.GetString(143096)); }

		public void __ndc0e9c3658a1a3ed1ec94274()
		{
			currentStep = null;
			rate = 0f;
		}

		public void __n9652595f37edd08c51dfa265(DFLobbyMaster lobby) { lobbyMasterRef = lobby; myLobbyMaster = lobby; }

		/// <summary>
		/// Hands the result out once: the field is cleared, so the next call returns null.
		/// </summary>
		public Dictionary<string, object> TakePendingResult()
		{
			Dictionary<string, object> result = pendingResult;
			pendingResult = null;
			return result;
		}

		public Dictionary<string, object> GetPendingReward() { return Raw(SecondaryResourceLoader.GetString(143100)) as Dictionary<string, object>; }

		public bool HasPendingRequest() { return Int(SecondaryResourceLoader.GetString(143104)) > 0; }

		public int GetPendingCount() { return Int(SecondaryResourceLoader.GetString(143104)); }

		public int GetUnreadCount() { return Int(SecondaryResourceLoader.GetString(143108)); }

		/// <summary>
		/// True when either count is positive, for example 0 pending and 2 unread.
		/// </summary>
		public bool HasNotification() { return GetPendingCount() + GetUnreadCount() > 0; }

		public Dictionary<string, int> GetUniqueQuestProgress() { return Counts(SecondaryResourceLoader.GetString(143112)); }

		public Dictionary<string, int> GetExtraProgress() { return Counts(SecondaryResourceLoader.GetString(143116)); }

		public Dictionary<string, int> __nd0e0ac21f98f0adaa987fd20() { return Counts(SecondaryResourceLoader.GetString(143116)); }

		public Dictionary<string, int> GetMasteryLevelAchivementList() { return Counts(SecondaryResourceLoader.GetString(143120)); }

		public object GetQuestStatus() { return Raw(SecondaryResourceLoader.GetString(143124)); }

		public object GetQuestName(string questId) { return LocaleSettings.GetInstance().GetString(SecondaryResourceLoader.GetString(143128) + questId); }

		public int[] GetCompletedQuestTypes() { return DefaultOptions.stm(Raw(SecondaryResourceLoader.GetString(143132))); }

		public int[] __n36137e914a7dc19b93434096() { return DefaultOptions.stm(Raw(SecondaryResourceLoader.GetString(143136))); }

		public string getCurrentQuestId(string mode) { return Str(SecondaryResourceLoader.GetString(143140) + mode); }

		public void UpdateQuestProgress(object progress)
		{
			Dictionary<string, object> data = progress as Dictionary<string, object>;
			if (data != null)
			{
				State[SecondaryResourceLoader.GetString(143116)] = data;
			}
		}

		public DateTime GetFirstNpcTime() { return Time(SecondaryResourceLoader.GetString(143144)); }

		public DateTime GetSecondNpcTime() { return Time(SecondaryResourceLoader.GetString(143148)); }

		public DateTime GetThirdNpcTime() { return Time(SecondaryResourceLoader.GetString(143152)); }

		public DateTime GetFourthNpcTime() { return Time(SecondaryResourceLoader.GetString(143156)); }

		public DateTime GetItemNpcDate() { return Time(SecondaryResourceLoader.GetString(143160)); }

		public DateTime GetTicketNpcDate() { return Time(SecondaryResourceLoader.GetString(143164)); }

		public DateTime GetGiftNpcDate() { return Time(SecondaryResourceLoader.GetString(143168)); }

		public DateTime GetFriendNpcDate() { return Time(SecondaryResourceLoader.GetString(143172)); }

		public DateTime GetNextEventTime() { return Time(SecondaryResourceLoader.GetString(143176)); }

		public DateTime GetNextRefillTime() { return Time(SecondaryResourceLoader.GetString(143180)); }

		public DateTime GetNextClaimTime() { return Time(SecondaryResourceLoader.GetString(143184)); }

		public DateTime GetBoostEndTime() { return Time(SecondaryResourceLoader.GetString(143188)); }

		public DateTime GetLimitTime() { return Time(SecondaryResourceLoader.GetString(143192)); }

		public DateTime __n87cf0485a965650b3ff1c6f5() { return Time(SecondaryResourceLoader.GetString(143196)); }

		public DateTime __ne422890f83df8359158dde7b() { return Time(SecondaryResourceLoader.GetString(143200)); }

		public DateTime __n57919815ac602d27936064c4() { return Time(SecondaryResourceLoader.GetString(143180)); }

		public bool HasDailyReward() { return Raw(SecondaryResourceLoader.GetString(143184)) != null; }

		/// <summary>
		/// Needs both that the event time has passed and that the marker key is present.
		/// </summary>
		public bool HasNewEvent() { return GetNextEventTime() <= DateTime.Now && Raw(SecondaryResourceLoader.GetString(143204)) != null; }

		/// <summary>
		/// Pairs with __n7bbf3d30ce40a6175e078d7e: true while its payload is present and the
		/// companion flag is not true.
		/// </summary>
		public bool HasNewPackages() { return Raw(SecondaryResourceLoader.GetString(142724)) != null && !Bool(SecondaryResourceLoader.GetString(142728)); }

		public bool HasPackageOffer() { return Raw(SecondaryResourceLoader.GetString(143208)) != null; }

		/// <summary>
		/// Sums all item counts and compares the total with the capacity for the account level plus
		/// the bonus slots: counts 3 and 5 against capacity 10 and 2 bonus slots give 8 &lt; 12, so
		/// the inventory is not full.
		/// </summary>
		public bool IsInventoryFull()
		{
			int total = 0;
			foreach (int count in GetAccount().GetItemCounts().Values)
			{
				total += count;
			}
			return total >= GameConfig.GetInstance().GetCapacity(GetAccount().GetLevel()) + GetAccount().GetBonusSlots();
		}

		/// <summary>
		/// The first four values are cast to int, which drops the fraction (12.9 stores 12); bonus
		/// is stored as a float.
		/// </summary>
		public void UpdateResources(float gold, float gems, float energy, float tickets, float bonus)
		{
			State[SecondaryResourceLoader.GetString(142808)] = (int)gold;
			State[SecondaryResourceLoader.GetString(142796)] = (int)gems;
			State[SecondaryResourceLoader.GetString(142820)] = (int)energy;
			State[SecondaryResourceLoader.GetString(142836)] = (int)tickets;
			State[SecondaryResourceLoader.GetString(143212)] = bonus;
		}

		public void UpdateEventProgress(float start, float end, float count, float goal, float eventRate)
		{
			State[SecondaryResourceLoader.GetString(143216)] = start;
			State[SecondaryResourceLoader.GetString(143220)] = end;
			State[SecondaryResourceLoader.GetString(143224)] = count;
			State[SecondaryResourceLoader.GetString(143228)] = goal;
			// The event bounds and counts are stored as floats; the rate goes into the field
			// rather than into State.
			rate = eventRate;
		}

		public void ApplyRescueData(Dictionary<string, object> rescue) { State[SecondaryResourceLoader.GetString(143232)] = rescue; }

		/// <summary>
		/// Clears the rescue data, the busy-party list that PartySet.IsPartyBusy reads and the
		/// running party, then records key in a separate list.
		/// </summary>
		public void ClearRescue(string key)
		{
			State.Remove(SecondaryResourceLoader.GetString(143232));
			State.Remove(SecondaryResourceLoader.GetString(143236));
			runParty = null;
			AddName(SecondaryResourceLoader.GetString(143240), key);
		}

		public void QueueStep(StepRecord record, string key)
		{
			currentRecord = record;
			State[SecondaryResourceLoader.GetString(143088)] = key;
		}


		/// <summary>
		/// true keeps an existing positive count and raises 0 to 1, so a stored 4 stays 4; false
		/// stores 0.
		/// </summary>
		public void SetHasRequests(bool value) { State[SecondaryResourceLoader.GetString(143104)] = value ? Math.Max(1, Int(SecondaryResourceLoader.GetString(143104))) : 0; }

		public void SetRewardCooldown(int count, DateTime until)
		{
			State[SecondaryResourceLoader.GetString(142876)] = count;
			State[SecondaryResourceLoader.GetString(143244)] = until;
		}

		/// <summary>
		/// Stores the class name and sorts the roster by it, so GetSortName and this setting agree.
		/// </summary>
		public void setCurrentSaveGame(string className) { State[SecondaryResourceLoader.GetString(143248)] = className; SortTrack(className, GetRoster()); }

		/// <summary>
		/// Falls back to the first entry of StringTable.Names, the same default GetSortName uses.
		/// </summary>
		public string getCurrentSaveGame() { return Str(SecondaryResourceLoader.GetString(143248)) != null ? Str(SecondaryResourceLoader.GetString(143248)) : StringTable.Names[0]; }

		public TutorialTrack getDataSource() { return GetRoster(); }

		/// <summary>
		/// True when any roster hero has exactly this class name (ordinal comparison) and a
		/// positive value from __n5df7504bc193ee4c3deadede.
		/// </summary>
		public bool hasHP(string className)
		{
			List<TutorialStep> team = GetTeam();
			for (int i = 0; i < team.Count; i++)
			{
				if (team[i].getClassName() == className && team[i].__n5df7504bc193ee4c3deadede() > 0f) return true;
			}
			return false;
		}

		/// <summary>
		/// View over the owner's busy-party list and running party; apart from the last active
		/// index it keeps no state of its own.
		/// </summary>
		[Serializable]
		public sealed class PartySet
		{
			private PlayerProgress owner;

			private int activeIndex;

			public PartySet(PlayerProgress owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// A party counts as busy once its index, as text, is in the list; ClearRescue removes
			/// the whole list.
			/// </summary>
			public bool IsPartyBusy(int index) { return owner.Names(SecondaryResourceLoader.GetString(143236)).Contains(index.ToString()); }

			public bool IsLocked(int index) { return IsPartyBusy(index); }

			public bool isInTeam(int index) { return IsPartyBusy(index); }

			/// <summary>
			/// Marks the index busy, builds the running party from the roster's slot order for that
			/// index, then tells the new party which slot it came from. The index is marked busy
			/// even when no hero is found; runParty then ends up null and no slot is set.
			/// </summary>
			public void SetActiveParty(int index)
			{
				activeIndex = index;
				owner.AddName(SecondaryResourceLoader.GetString(143236), index.ToString());
				SetActiveParty(owner.GetRoster().GetSlotOrder(index));
				if (owner.runParty != null) owner.runParty.SetCurrentSlot(index);
			}

			/// <summary>
			/// Looks each id up in the roster, skipping unknown ids and keeping the order of ids.
			/// An empty result sets runParty to null, so track selection falls back to the roster.
			/// </summary>
			public void SetActiveParty(List<int> ids)
			{
				TutorialTrack roster = owner.GetRoster();
				List<TutorialStep> heroes = new List<TutorialStep>();
				foreach (int id in ids) if (roster.GetStepById(id) != null) heroes.Add(roster.GetStepById(id));
				owner.runParty = heroes.Count == 0 ? null : new TutorialTrack(heroes);
			}

			public void Lock(int index) { SetActiveParty(index); }

			public void setUsingIndex(int index) { SetActiveParty(index); }

			/// <summary>
			/// Sums __n83891d7fe85c33e52c8b4e58 over the whole roster from GetTeam, not only over
			/// the running party: values 3, 7 and 10 give 20.
			/// </summary>
			public int GetTotalLevel()
			{
				int total = 0;
				List<TutorialStep> team = owner.GetTeam();
				for (int i = 0; i < team.Count; i++)
				{
					total += team[i].__n83891d7fe85c33e52c8b4e58();
				}
				return total;
			}

			/// <summary>
			/// Counts roster heroes whose value reaches minLevel, inclusive: values 3, 7 and 10
			/// with minLevel 7 give 2.
			/// </summary>
			public int GetMemberCount(int minLevel)
			{
				int count = 0;
				List<TutorialStep> team = owner.GetTeam();
				for (int i = 0; i < team.Count; i++)
				{
					if (team[i].__n83891d7fe85c33e52c8b4e58() >= minLevel)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// View that maps account questions onto the owner's stored keys; level and name use the
		/// same keys as the owner's own getters.
		/// </summary>
		[Serializable]
		public sealed class AccountInfo
		{
			private PlayerProgress owner;

			public AccountInfo(PlayerProgress owner)
			{
				this.owner = owner;
			}

			public int GetLevel() { return owner.Int(SecondaryResourceLoader.GetString(142756)); }

			public string GetName() { return owner.Str(SecondaryResourceLoader.GetString(142972)); }

			public int GetBonusPoints() { return owner.Int(SecondaryResourceLoader.GetString(143252)); }

			public int GetBonusSlots() { return owner.Int(SecondaryResourceLoader.GetString(143256)); }

			/// <summary>
			/// Returns a fresh copy from Counts, so edits to it are not saved.
			/// </summary>
			public Dictionary<string, int> GetItemCounts() { return owner.Counts(SecondaryResourceLoader.GetString(142908)); }

			/// <summary>
			/// Unlike GetItemCounts, this caches its converted map in State under a second key, so
			/// edits to the returned dictionary persist until ApplyResponse receives the source key
			/// again and drops the cache. A value under the cache key that is not a
			/// Dictionary&lt;string,int&gt; is ignored and rebuilt.
			/// </summary>
			public Dictionary<string, int> GetAllocations()
			{
				Dictionary<string, int> allocations = owner.Raw(SecondaryResourceLoader.GetString(142716)) as Dictionary<string, int>;
				if (allocations == null)
				{
					allocations = owner.Counts(SecondaryResourceLoader.GetString(142712));
					owner.State[SecondaryResourceLoader.GetString(142716)] = allocations;
				}
				return allocations;
			}

			public void SetAllocations(Dictionary<string, int> allocations) { owner.State[SecondaryResourceLoader.GetString(142716)] = allocations; }

			public void SetState(int state) { owner.State[SecondaryResourceLoader.GetString(143260)] = state; }
		}
	}
}
