/*
 * Holds game settings in two layers. Static values and key arrays are filled once by the static
 * constructor from EmbeddedResourceLoader and SecondaryResourceLoader calls. A per-instance
 * dictionary is filled by Merge from JSON text. One shared instance is created lazily by rkb, and
 * the other static accessors forward to it. The public getters read a key through Raw, convert it
 * with a DefaultOptions helper, and often index the result through At, which clamps instead of
 * throwing. Until Merge has run, every key is absent and Raw yields null.
 */
namespace Core
{
	using System;
	using System.Collections.Generic;

	[Serializable]
	public sealed class GameConfig
	{
		[NonSerialized]
		public static float MoveSpeed;

		[NonSerialized]
		public static float FloatSetting1;

		[NonSerialized]
		public static float FloatSetting2;

		[NonSerialized]
		public static int MaxLives;

		[NonSerialized]
		public static int IntSetting1;

		[NonSerialized]
		public static float Gravity;

		[NonSerialized]
		public static float Friction;

		[NonSerialized]
		public static float Drag;

		[NonSerialized]
		public static int Difficulty;

		[NonSerialized]
		public static string[] SpriteNames;

		[NonSerialized]
		public static float FloatSetting3;

		[NonSerialized]
		public static int RetryCount;

		[NonSerialized]
		public static string[] AddKeys;

		[NonSerialized]
		public static string[] OutKeys;

		[NonSerialized]
		public static string[] CombinedKeys;

		[NonSerialized]
		public static string[] TableKeys;

		[NonSerialized]
		public static int Mode;

		/// <summary>
		/// The single object handed out by rkb; it stays null until the first call.
		/// </summary>
		[NonSerialized]
		private static GameConfig instance;

		private int[,] intGrid1;

		private int intValue1;

		private int intValue2;

		private int intValue3;

		private int intValue4;

		private int intValue5;

		private int[,] intGrid2;

		private int intValue6;

		private int intValue7;

		private int intValue8;

		private int intValue9;

		private int intValue10;

		private int intValue11;

		private float[,] floatGrid1;

		private int[,] intGrid3;

		private float[] floatArray1;

		private int[] intArray1;

		private int[] intArray2;

		private float floatValue1;

		private float floatValue2;

		private float[] floatArray2;

		private float[] floatArray3;

		private float[] floatArray4;

		private int intValue12;

		private int[] intArray3;

		private float[] floatArray5;

		private float[] floatArray6;

		private Dictionary<string, object> dataMap1;

		private Dictionary<string, object> dataMap2;

		private Dictionary<string, object> dataMap3;

		private int[] intArray4;

		private int intValue13;

		private int intValue14;

		private List<float[]> floatRows1;

		private List<float[]> floatRows2;

		private List<int[]> intRows1;

		private int[] intArray5;

		private int intValue15;

		private int[] intArray6;

		private int intValue16;

		private int intValue17;

		private int intValue18;

		private int intValue19;

		private int intValue20;

		private int intValue21;

		private bool flag1;

		private int intValue22;

		private int intValue23;

		private Dictionary<string, object>[] dataMaps1;

		private Dictionary<string, object>[] dataMaps2;

		private float floatValue3;

		private float[] floatArray7;

		private float floatValue4;

		private float[] floatArray8;

		private float floatValue5;

		private float[] floatArray9;

		private float floatValue6;

		private float floatValue7;

		private float[] floatArray10;

		private float floatValue8;

		private float floatValue9;

		private int intValue24;

		private float floatValue10;

		private int intValue25;

		private int intValue26;

		private float[] floatArray11;

		private float floatValue11;

		private float[] floatArray12;

		private float[] floatArray13;

		private float floatValue12;

		private Dictionary<string, int> intMap1;

		private int intValue27;

		private float floatValue13;

		private int intValue28;

		private float[] floatArray14;

		private float floatValue14;

		private int intValue29;

		private int intValue30;

		private int intValue31;

		private int intValue32;

		private int intValue33;

		private int intValue34;

		private int intValue35;

		private int intValue36;

		private int intValue37;

		private int intValue38;

		private float floatValue15;

		private float[,] floatGrid2;

		private Dictionary<string, object> dataMap4;

		private int intValue39;

		private int[] intArray7;

		private int[] intArray8;

		private Dictionary<string, float> floatMap1;

		private Dictionary<string, int> intMap2;

		private int intValue40;

		private int[] intArray9;

		private float[] floatArray15;

		private int[] intArray10;

		private int intValue41;

		private int intValue42;

		private int[] intArray11;

		private string[] textArray1;

		private string text1;

		private int[] intArray12;

		private int intValue43;

		private int[] intArray13;

		private int[] intArray14;

		private string text2;

		private string text3;

		private string text4;

		private float floatValue16;

		private Dictionary<string, object>[] dataMaps3;

		private bool flag2;

		private bool flag3;

		private bool flag4;

		private bool flag5;

		private bool flag6;

		private bool flag7;

		private bool flag8;

		private bool flag9;

		private bool flag10;

		private bool flag11;

		private bool flag12;

		private bool flag13;

		private bool flag14;

		private bool flag15;

		private bool flag16;

		private bool flag17;

		private bool flag18;

		private bool flag19;

		private bool flag20;

		private bool flag21;

		private bool flag22;

		private int intValue44;

		private int[] intArray15;

		private int intValue45;

		/// <summary>
		/// Each flag becomes true when its loaded number is nonzero, and the two ints and two
		/// strings are stored as loaded. Fields not set here keep their default null, zero or
		/// false. The merged dictionary is not created here; Config creates it on first access.
		/// </summary>
		public GameConfig()
		{
			intValue36 = EmbeddedResourceLoader.bxn(198341);
			intValue37 = EmbeddedResourceLoader.bxn(198345);
			text2 = SecondaryResourceLoader.bxs(237360);
			text4 = SecondaryResourceLoader.bxs(237564);
			flag2 = (EmbeddedResourceLoader.bxn(198349) != 0);
			flag3 = (EmbeddedResourceLoader.bxn(198353) != 0);
			flag4 = (EmbeddedResourceLoader.bxn(198357) != 0);
			flag5 = (EmbeddedResourceLoader.bxn(198361) != 0);
			flag6 = (EmbeddedResourceLoader.bxn(198365) != 0);
			flag7 = (EmbeddedResourceLoader.bxn(198369) != 0);
			flag8 = (EmbeddedResourceLoader.bxn(198373) != 0);
			flag9 = (EmbeddedResourceLoader.bxn(198377) != 0);
			flag10 = (EmbeddedResourceLoader.bxn(198381) != 0);
			flag11 = (EmbeddedResourceLoader.bxn(198385) != 0);
			flag13 = (EmbeddedResourceLoader.bxn(198389) != 0);
			flag14 = (EmbeddedResourceLoader.bxn(198393) != 0);
			flag15 = (EmbeddedResourceLoader.bxn(198397) != 0);
			flag16 = (EmbeddedResourceLoader.bxn(198401) != 0);
			flag18 = (EmbeddedResourceLoader.bxn(198405) != 0);
			flag19 = (EmbeddedResourceLoader.bxn(198409) != 0);
			flag20 = (EmbeddedResourceLoader.bxn(198413) != 0);
		}

		/// <summary>
		/// Runs once before GameConfig is first used, after the static field initializers for
		/// partySize and BuyableItems. Every array length and every slot index below is itself a
		/// loaded number, so any slot whose index is never produced stays null.
		/// </summary>
		static GameConfig()
		{
			MoveSpeed = EmbeddedResourceLoader.bxn(198417);
			FloatSetting1 = EmbeddedResourceLoader.bxn(198421);
			MaxLives = EmbeddedResourceLoader.bxn(198425);
			IntSetting1 = EmbeddedResourceLoader.bxn(198429);
			Gravity = EmbeddedResourceLoader.ste(198433);
			Friction = EmbeddedResourceLoader.ste(198437);
			Drag = EmbeddedResourceLoader.ste(198441);
			Difficulty = EmbeddedResourceLoader.bxn(198445);

			// The first two assignments store the same loaded string. The array is built in a
			// local and published to SpriteNames only after every slot is set.
			string[] spriteNames = new string[EmbeddedResourceLoader.bxn(198449)];
			spriteNames[EmbeddedResourceLoader.bxn(198453)] = SecondaryResourceLoader.bxs(96147);
			spriteNames[EmbeddedResourceLoader.bxn(198457)] = SecondaryResourceLoader.bxs(96147);
			spriteNames[EmbeddedResourceLoader.bxn(198461)] = SecondaryResourceLoader.bxs(237633);
			spriteNames[EmbeddedResourceLoader.bxn(198465)] = SecondaryResourceLoader.bxs(237636);
			spriteNames[EmbeddedResourceLoader.bxn(198469)] = SecondaryResourceLoader.bxs(237639);
			spriteNames[EmbeddedResourceLoader.bxn(198473)] = SecondaryResourceLoader.bxs(197845);
			spriteNames[EmbeddedResourceLoader.bxn(198477)] = SecondaryResourceLoader.bxs(237642);
			spriteNames[EmbeddedResourceLoader.bxn(198481)] = SecondaryResourceLoader.bxs(237645);
			spriteNames[EmbeddedResourceLoader.bxn(198485)] = SecondaryResourceLoader.bxs(237650);
			SpriteNames = spriteNames;

			FloatSetting3 = EmbeddedResourceLoader.bxn(198489);
			RetryCount = EmbeddedResourceLoader.bxn(198493);

			string[] addKeys = new string[EmbeddedResourceLoader.bxn(198497)];
			addKeys[EmbeddedResourceLoader.bxn(198501)] = SecondaryResourceLoader.bxs(11021);
			addKeys[EmbeddedResourceLoader.bxn(198505)] = SecondaryResourceLoader.bxs(17788);
			addKeys[EmbeddedResourceLoader.bxn(198509)] = SecondaryResourceLoader.bxs(7964);
			addKeys[EmbeddedResourceLoader.bxn(198513)] = SecondaryResourceLoader.bxs(156081);
			addKeys[EmbeddedResourceLoader.bxn(198517)] = SecondaryResourceLoader.bxs(15049);
			AddKeys = addKeys;

			string[] outKeys = new string[EmbeddedResourceLoader.bxn(198521)];
			outKeys[EmbeddedResourceLoader.bxn(198525)] = SecondaryResourceLoader.bxs(11058);
			outKeys[EmbeddedResourceLoader.bxn(198529)] = SecondaryResourceLoader.bxs(14782);
			outKeys[EmbeddedResourceLoader.bxn(198533)] = SecondaryResourceLoader.bxs(11080);
			OutKeys = outKeys;

			// Filled from the same string ids as AddKeys except its third one, followed by all
			// three OutKeys ids.
			string[] combinedKeys = new string[EmbeddedResourceLoader.bxn(198537)];
			combinedKeys[EmbeddedResourceLoader.bxn(198541)] = SecondaryResourceLoader.bxs(11021);
			combinedKeys[EmbeddedResourceLoader.bxn(198545)] = SecondaryResourceLoader.bxs(17788);
			combinedKeys[EmbeddedResourceLoader.bxn(198549)] = SecondaryResourceLoader.bxs(156081);
			combinedKeys[EmbeddedResourceLoader.bxn(198553)] = SecondaryResourceLoader.bxs(15049);
			combinedKeys[EmbeddedResourceLoader.bxn(198557)] = SecondaryResourceLoader.bxs(11058);
			combinedKeys[EmbeddedResourceLoader.bxn(198561)] = SecondaryResourceLoader.bxs(14782);
			combinedKeys[EmbeddedResourceLoader.bxn(198565)] = SecondaryResourceLoader.bxs(11080);
			CombinedKeys = combinedKeys;

			string[] tableKeys = new string[EmbeddedResourceLoader.bxn(198569)];
			tableKeys[EmbeddedResourceLoader.bxn(198573)] = SecondaryResourceLoader.bxs(213445);
			tableKeys[EmbeddedResourceLoader.bxn(198577)] = SecondaryResourceLoader.bxs(213519);
			tableKeys[EmbeddedResourceLoader.bxn(198581)] = SecondaryResourceLoader.bxs(213597);
			tableKeys[EmbeddedResourceLoader.bxn(198585)] = SecondaryResourceLoader.bxs(213673);
			tableKeys[EmbeddedResourceLoader.bxn(198589)] = SecondaryResourceLoader.bxs(213749);
			TableKeys = tableKeys;

			Mode = EmbeddedResourceLoader.bxn(198593);
		}

		/// <summary>
		/// Creates the shared instance on the first call and returns that same object afterwards.
		/// GetInstance, Instance and gameInstance all forward here, so they never yield different
		/// objects.
		/// </summary>
		public static GameConfig rkb()
		{
			if (instance == null)
			{
				instance = new GameConfig();
			}
			return instance;
		}

		public static GameConfig GetInstance() { return rkb(); }

		public static GameConfig Instance() { return rkb(); }

		public static GameConfig gameInstance() { return rkb(); }

		/// <summary>
		/// Starts at 5 and is replaced whenever Merge finds the key it checks for this value.
		/// </summary>
		[NonSerialized]
		private static int partySize = 5;

		/// <summary>
		/// reg, SlotCount and PartySize are three names for this one static value, so writing any
		/// of them changes all three.
		/// </summary>
		public static int reg { get { return partySize; } set { partySize = value; } }

		public static int SlotCount { get { return partySize; } set { partySize = value; } }

		public static int PartySize { get { return partySize; } set { partySize = value; } }

		/// <summary>
		/// Starts with two loaded strings. Merge may replace the whole array, but never edits it in
		/// place.
		/// </summary>
		[NonSerialized]
		public static string[] BuyableItems = new string[] { SecondaryResourceLoader.bxs(205024), SecondaryResourceLoader.bxs(205032) };

		/// <summary>
		/// Creates the backing dictionary on first use, so Raw and Merge work before any JSON has
		/// arrived.
		/// </summary>
		private Dictionary<string, object> Config
		{
			get
			{
				if (dataMap1 == null)
				{
					dataMap1 = new Dictionary<string, object>();
				}
				return dataMap1;
			}
		}

		/// <summary>
		/// Copies every top-level entry of a JSON object into the merged dictionary, overwriting
		/// earlier values for the same key, so later merges win. Empty input returns at once. A
		/// parse error is logged with its message and skipped. A root that does not deserialize to
		/// a dictionary is dropped. Two keys also update static state: one replaces partySize, the
		/// other BuyableItems.
		/// </summary>
		private void Merge(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return;
			}
			Dictionary<string, object> table = null;
			try
			{
				table = JsonFx.Json.JsonReader.Deserialize(json) as Dictionary<string, object>;
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError(SecondaryResourceLoader.bxs(205040) + e.Message);
			}
			if (table == null)
			{
				return;
			}
			foreach (KeyValuePair<string, object> pair in table)
			{
				Config[pair.Key] = pair.Value;
			}
			if (table.ContainsKey(SecondaryResourceLoader.bxs(205048)))
			{
				partySize = DefaultOptions.cle(table[SecondaryResourceLoader.bxs(205048)]);
			}
			if (table.ContainsKey(SecondaryResourceLoader.bxs(205056)))
			{
				// A string array is taken as it is, and an object array is converted element by
				// element with Convert.ToString. Any other value leaves BuyableItems unchanged.
				object[] items = table[SecondaryResourceLoader.bxs(205056)] as object[];
				BuyableItems = table[SecondaryResourceLoader.bxs(205056)] as string[] != null ? (string[])table[SecondaryResourceLoader.bxs(205056)] : (items != null ? Array.ConvertAll<object, string>(items, Convert.ToString) : BuyableItems);
			}
		}

		/// <summary>
		/// Merges first and then second, so a key present in both ends up with the value from
		/// second. A null or empty argument is skipped.
		/// </summary>
		public void __nc555eab45d08845ae9f10d45(string first, string second)
		{
			Merge(first);
			Merge(second);
		}

		public void __n9652595f37edd08c51dfa265(string table) { Merge(table); }

		/// <summary>
		/// Returns null both for a missing key and for a key stored with a null value, so callers
		/// cannot tell the two apart.
		/// </summary>
		private object Raw(string key)
		{
			object value;
			return Config.TryGetValue(key, out value) ? value : null;
		}

		/// <summary>
		/// Each typed helper hands Raw's result, which may be null, to a DefaultOptions conversion;
		/// what a missing key turns into depends on that conversion.
		/// </summary>
		private int CInt(string key) { return DefaultOptions.cle(Raw(key)); }

		private float CFloat(string key) { return DefaultOptions.stj(Raw(key)); }

		private bool CBool(string key) { return DefaultOptions.stl(Raw(key)); }

		/// <summary>
		/// Unlike the converting helpers, a missing key stays null here, and the presence test
		/// further down relies on that.
		/// </summary>
		private string CStr(string key) { object v = Raw(key); return v == null ? null : v.ToString(); }

		private int[] CInts(string key) { return DefaultOptions.stm(Raw(key)); }

		private float[] CFloats(string key) { return DefaultOptions.stn(Raw(key)); }

		/// <summary>
		/// Yields null when the key is absent or its value is not a dictionary.
		/// </summary>
		private Dictionary<string, object> CMap(string key) { return Raw(key) as Dictionary<string, object>; }

		/// <summary>
		/// Accepts either a typed dictionary array or an object array converted element by element.
		/// Elements that are not dictionaries become null entries. A missing or other-typed value
		/// gives an empty array, never null.
		/// </summary>
		private Dictionary<string, object>[] CRecords(string key)
		{
			object raw = Raw(key);
			Dictionary<string, object>[] records = raw as Dictionary<string, object>[];
			if (records == null && raw is object[])
			{
				records = Array.ConvertAll<object, Dictionary<string, object>>((object[])raw, AsRecord);
			}
			return records != null ? records : new Dictionary<string, object>[0];
		}

		private static Dictionary<string, object> AsRecord(object o) { return o as Dictionary<string, object>; }

		/// <summary>
		/// Clamps the index into range instead of throwing. With {10, 20, 30}, index -1 gives 10,
		/// index 1 gives 20 and index 7 gives 30. A null or empty table gives 0.
		/// </summary>
		private static int At(int[] table, int index)
		{
			if (table == null || table.Length == 0) return 0;
			if (index < 0) index = 0;
			return table[Math.Min(index, table.Length - 1)];
		}

		/// <summary>
		/// Same clamping as the int overload, returning 0f for a null or empty table.
		/// </summary>
		private static float At(float[] table, int index)
		{
			if (table == null || table.Length == 0) return 0f;
			if (index < 0) index = 0;
			return table[Math.Min(index, table.Length - 1)];
		}

		/// <summary>
		/// Looks up a nested map entry by the key's ToString, so the int 3 and the string "3" find
		/// the same entry. A missing map, a null key or an absent entry gives 0.
		/// </summary>
		private int Keyed(string table, object key) { Dictionary<string, object> map = CMap(table); return map != null && key != null && map.ContainsKey(key.ToString()) ? DefaultOptions.cle(map[key.ToString()]) : 0; }

		/// <summary>
		/// Float version of Keyed, giving 0f in every missing case.
		/// </summary>
		private float KeyedFloat(string table, object key) { Dictionary<string, object> map = CMap(table); return map != null && key != null && map.ContainsKey(key.ToString()) ? DefaultOptions.stj(map[key.ToString()]) : 0f; }

		/// <summary>
		/// Reads the same key as GetId. __nc54843d96be93da72d880078 uses it as the cap on the level
		/// it returns.
		/// </summary>
		public int __nffe679bb831c95b67dc17819() { return CInt(SecondaryResourceLoader.bxs(205064)); }

		public int GetId() { return CInt(SecondaryResourceLoader.bxs(205064)); }

		/// <summary>
		/// The level is used directly as the index, so levels past the table repeat its last entry.
		/// </summary>
		public int GetCapacity(int level) { return At(CInts(SecondaryResourceLoader.bxs(205072)), level); }

		public int GetMaxCount(object item) { return Keyed(SecondaryResourceLoader.bxs(205080), item); }

		public int GetValuePerPoint(object item) { return Keyed(SecondaryResourceLoader.bxs(205088), item); }

		/// <summary>
		/// The level object is converted with DefaultOptions.cle and then clamped by At.
		/// </summary>
		public int GetPointsForLevel(object level) { return At(CInts(SecondaryResourceLoader.bxs(205096)), DefaultOptions.cle(level)); }

		public int GetResetCost() { return CInt(SecondaryResourceLoader.bxs(205104)); }

		/// <summary>
		/// Counts below 1 are treated as 1. With a stored cost of 50, count 3 gives 150 and count 0
		/// gives 50.
		/// </summary>
		public int GetResetCost(int count) { return CInt(SecondaryResourceLoader.bxs(205104)) * Math.Max(1, count); }

		public bool IsInventoryLimitEnabled() { return CBool(SecondaryResourceLoader.bxs(205112)); }

		public bool IsRankBadgeEnabled() { return CBool(SecondaryResourceLoader.bxs(205120)); }

		public bool IsPartyActive() { return CBool(SecondaryResourceLoader.bxs(205128)); }

		public bool IsSandbox() { return CBool(SecondaryResourceLoader.bxs(205136)); }

		public bool UseHiveLogin() { return CBool(SecondaryResourceLoader.bxs(205144)); }

		public bool isCount() { return CBool(SecondaryResourceLoader.bxs(205152)); }

		public Dictionary<string, object> GetFeatureData() { return CMap(SecondaryResourceLoader.bxs(205160)); }

		public bool IsFeatureEnabled() { return CBool(SecondaryResourceLoader.bxs(205168)); }

		/// <summary>
		/// Reads any top-level key exactly as the caller passes it.
		/// </summary>
		public Dictionary<string, object> GetSection(string key) { return CMap(key); }

		public bool IsBonusSectionEnabled() { return CBool(SecondaryResourceLoader.bxs(205176)); }

		/// <summary>
		/// Never below 1, even when the stored value is 0 or negative, so a product with it never
		/// drops to zero because of this factor.
		/// </summary>
		public int GetSoloEnergyMultiplier() { return Math.Max(1, CInt(SecondaryResourceLoader.bxs(205184))); }

		public int __nf0d945d170deefb36bf8b325() { return GetSoloEnergyMultiplier(); }

		public int GetMaxRepeat() { return CInt(SecondaryResourceLoader.bxs(205192)); }

		public int GetSoloMaxRepeat() { return CInt(SecondaryResourceLoader.bxs(205200)); }

		public int GetDailySoloLimit() { return CInt(SecondaryResourceLoader.bxs(205208)); }

		/// <summary>
		/// A dungeon key absent from the map costs 0.
		/// </summary>
		public int GetEntryCost(string dungeonKey) { return Keyed(SecondaryResourceLoader.bxs(205216), dungeonKey); }

		public int GetRetryCost() { return CInt(SecondaryResourceLoader.bxs(205224)); }

		public int GetMaxSlotID(object heroId) { return Keyed(SecondaryResourceLoader.bxs(205232), heroId); }

		public int GetRaidCost() { return CInt(SecondaryResourceLoader.bxs(205240)); }

		public int GetRaidSize() { return CInt(SecondaryResourceLoader.bxs(205248)); }

		/// <summary>
		/// A rate of zero or below falls back to 1. For example, a stored 1.5 stays 1.5 and a
		/// stored 0 becomes 1.
		/// </summary>
		public float GetCriticalRate() { float rate = CFloat(SecondaryResourceLoader.bxs(205256)); return rate > 0f ? rate : 1f; }

		public void __n080b7f877def42fe90731289(bool value) { flag1 = value; }

		public bool __n1b696403d8982756c236afbc() { return CBool(SecondaryResourceLoader.bxs(205264)); }

		public bool __n3bcd568bf4e0fbd910b39710() { return CBool(SecondaryResourceLoader.bxs(205272)); }

		public bool __n8155675d252720b1ca30eca6() { return CBool(SecondaryResourceLoader.bxs(205280)); }

		public int __nc24025b9242182ff1ca35ba5() { return CInt(SecondaryResourceLoader.bxs(205288)); }

		public Dictionary<string, object>[] __n57919815ac602d27936064c4() { return CRecords(SecondaryResourceLoader.bxs(205296)); }

		public Dictionary<string, object>[] __ncf9727309c457cc9ea76b82f() { return CRecords(SecondaryResourceLoader.bxs(205304)); }

		public int __n5d9ae980408df9325fbc46da(string itemKey) { return Keyed(SecondaryResourceLoader.bxs(205312), itemKey); }

		public int __nc9fa0f374b0817113c811bd1() { return CInt(SecondaryResourceLoader.bxs(205320)); }

		/// <summary>
		/// A null key reads the map under a fixed loaded key. Any other key is turned into text and
		/// used directly as a top-level key.
		/// </summary>
		public Dictionary<string, object> __nef6cbd2161eaea7943ce8693(object key) { return key == null ? CMap(SecondaryResourceLoader.bxs(205328)) : CMap(key.ToString()); }

		/// <summary>
		/// Scales every entry by one rate. The rate is the configured bonus, at least 1, for
		/// special hits (otherwise 1), times (1 - resistance / 100). With a bonus of 1.5 and
		/// resistance 20 the rate is 1.2, so 100 becomes 120. The result is a new array, and null
		/// input returns null.
		/// </summary>
		public int[] AdjustDamage(int[] damages, bool special, object resistance)
		{
			if (damages == null) return null;
			float rate = (special ? Math.Max(1f, CFloat(SecondaryResourceLoader.bxs(205336))) : 1f) * (1f - DefaultOptions.stj(resistance) / 100f);
			int[] adjusted = new int[damages.Length];
			for (int i = 0; i < damages.Length; i++)
			{
				// Math.Round uses its default half-to-even rule, so 2.5 becomes 2. A resistance
				// above 100 makes the product negative, and Math.Max turns it into 0.
				adjusted[i] = Math.Max(0, (int)Math.Round(damages[i] * rate));
			}
			return adjusted;
		}

		/// <summary>
		/// Passes the int resistance boxed as object; AdjustDamage converts it with
		/// DefaultOptions.stj.
		/// </summary>
		public int[] __n4453bce9f539534b4ec33ab5(int[] damages, bool boss, int resistance) { return AdjustDamage(damages, boss, resistance); }

		/// <summary>
		/// Applies AdjustDamage's rate to every entry of a new dictionary. The entry whose key
		/// equals element is also multiplied by that element's configured factor when the factor is
		/// positive. Example: {fire: 100, ice: 100}, element fire, factor 2, not special,
		/// resistance 0 gives {fire: 200, ice: 100}.
		/// </summary>
		public Dictionary<string, int> AdjustElementDamage(Dictionary<string, int> damages, bool special, string element, object resistance)
		{
			if (damages == null) return null;
			Dictionary<string, int> adjusted = new Dictionary<string, int>();
			float weak = KeyedFloat(SecondaryResourceLoader.bxs(205344), element);
			foreach (KeyValuePair<string, int> pair in damages)
			{
				float rate = (special ? Math.Max(1f, CFloat(SecondaryResourceLoader.bxs(205336))) : 1f) * (1f - DefaultOptions.stj(resistance) / 100f);
				// A factor of zero, which is also what KeyedFloat gives when the element is
				// missing, leaves the rate unchanged instead of zeroing the damage.
				if (pair.Key == element && weak > 0f) rate *= weak;
				adjusted[pair.Key] = Math.Max(0, (int)Math.Round(pair.Value * rate));
			}
			return adjusted;
		}

		public Dictionary<string, int> __nad9ae260ecf269e84d4fa79c(Dictionary<string, int> damages, bool special, object element, int resistance)
		{
			// Non-string elements are turned into text with Convert.ToString so they can match the
			// dictionary's keys.
			return AdjustElementDamage(damages, special, element as string != null ? (string)element : Convert.ToString(element), resistance);
		}

		public float __n12200e3db252eac7e87be072(string key) { return KeyedFloat(SecondaryResourceLoader.bxs(205352), key); }

		public float __n0b427acd4088d248408e38b3(int grade) { return At(CFloats(SecondaryResourceLoader.bxs(205360)), grade); }

		public int __n5809addc9f6926fc5c4e20cf() { return Math.Max(1, CInt(SecondaryResourceLoader.bxs(205368))); }

		/// <summary>
		/// Values of zero or below fall back to 1.
		/// </summary>
		public float __n835870d4c625c7e60f9122c4() { float v = CFloat(SecondaryResourceLoader.bxs(205376)); return v > 0f ? v : 1f; }

		public float __n1e41fa5a397c649fafed65ef(int id) { return At(CFloats(SecondaryResourceLoader.bxs(205384)), id); }

		public float __n25dfd29c09617dcc9852281c(int id) { return At(CFloats(SecondaryResourceLoader.bxs(205392)), id); }

		public float __n38b8bc5c86db41a80615b2f4(int id) { return At(CFloats(SecondaryResourceLoader.bxs(205400)), id); }

		public float __nddab094fcd1ca5f66239f6c3(int id) { return At(CFloats(SecondaryResourceLoader.bxs(205408)), id); }

		public float __ne9619023f7ad0507ccc2f44d(int id) { return At(CFloats(SecondaryResourceLoader.bxs(205416)), id); }

		public int __nfb8da7eb5b1b399e7321179d(int id) { return At(CInts(SecondaryResourceLoader.bxs(205424)), id); }

		/// <summary>
		/// Counts the entries of the table that __n1e41fa5a397c649fafed65ef indexes. That is the
		/// number of ids before At starts repeating the last entry.
		/// </summary>
		public int __n7eddc22b5fb2e3edcb7fbd4f() { return CFloats(SecondaryResourceLoader.bxs(205384)).Length; }

		public int __n4bf5122f344554c53bde2ebb() { return CInt(SecondaryResourceLoader.bxs(205432)); }

		public bool __n17564af7f02d007fde572f14() { return CBool(SecondaryResourceLoader.bxs(205440)); }

		public int __n01ba4719c80b6fe911b091a7() { return CInt(SecondaryResourceLoader.bxs(205448)); }

		public int __n4a64a107f0cb32536e5bce6c() { return CInt(SecondaryResourceLoader.bxs(205456)); }

		/// <summary>
		/// Reads the same key as the method above, so the two always return the same value.
		/// </summary>
		public int __nab897fbdedfa502b2d839b6a() { return CInt(SecondaryResourceLoader.bxs(205456)); }

		public int __n1f18d650d205d71d934c3646(int grade) { return At(CInts(SecondaryResourceLoader.bxs(205464)), grade); }

		/// <summary>
		/// Multiplies the per-grade value by the level, counting levels below 1 as 1; a value of 30
		/// at level 4 gives 120.
		/// </summary>
		public int __nbd4fc42a21f1f860a1030e6e(int grade, int level) { return At(CInts(SecondaryResourceLoader.bxs(205472)), grade) * Math.Max(1, level); }

		/// <summary>
		/// The index is the difference otherGrade - grade, so grade 2 against grade 5 reads entry
		/// 3. Any negative difference clamps to the first entry.
		/// </summary>
		public float __nca358758f6d27e6cf4527293(int grade, int otherGrade) { return At(CFloats(SecondaryResourceLoader.bxs(205480)), otherGrade - grade); }

		public int __ndc0e9c3658a1a3ed1ec94274(int grade) { return At(CInts(SecondaryResourceLoader.bxs(205488)), grade); }

		public int __necb43e37e6d9a1fe4ea61cb8() { return CInt(SecondaryResourceLoader.bxs(205496)); }

		public int __nb9540e7f07b10cab6fdfd23c() { return CInt(SecondaryResourceLoader.bxs(205504)); }

		public bool __n39cc92c170c478c2de707cba() { return CBool(SecondaryResourceLoader.bxs(205512)); }

		public int __n8f11b05da785e43e713d0377(int price) { return At(CInts(SecondaryResourceLoader.bxs(205520)), price); }

		public int __n7c755af07bf07d49e6e2361b() { return CInt(SecondaryResourceLoader.bxs(205528)); }

		/// <summary>
		/// Adds wins, floored at 0, to baseLevel. The sum is capped at the value from
		/// __nffe679bb831c95b67dc17819 when that value is positive, and left uncapped otherwise.
		/// With cap 10 and base 8, wins 5 gives 10 and wins -3 gives 8.
		/// </summary>
		public int __nc54843d96be93da72d880078(int baseLevel, int wins) { return Math.Min(__nffe679bb831c95b67dc17819() > 0 ? __nffe679bb831c95b67dc17819() : int.MaxValue, baseLevel + Math.Max(0, wins)); }

		/// <summary>
		/// Delegates to GetLevelForExp, which counts against a different threshold table from
		/// GetLevel.
		/// </summary>
		public int __n36a9e7f1c95b82ffb99743e0(int exp) { return GetLevelForExp(exp); }

		public int __n67586e98fad27da0b9968bc0() { return CInt(SecondaryResourceLoader.bxs(205536)); }

		public bool __n21b307391d037faa2db9418c() { return CBool(SecondaryResourceLoader.bxs(205544)); }

		public int __ne7cf46a078fed4fafd0b5e3a() { return CInt(SecondaryResourceLoader.bxs(205552)); }

		public float __n02f4d0509942c6181f37f081(int type) { return At(CFloats(SecondaryResourceLoader.bxs(205560)), type); }

		/// <summary>
		/// The table key is a loaded prefix with the type number appended, so each type has its own
		/// table. The two array getters below build their keys the same way.
		/// </summary>
		public int __n2f0fd1e89b8de1d57292742e(int type, int level) { return At(CInts(SecondaryResourceLoader.bxs(205568) + type), level); }

		public int __n471c3cec4a5849072570e14a(int type) { return At(CInts(SecondaryResourceLoader.bxs(205576)), type); }

		public int[] __n83891d7fe85c33e52c8b4e58(int type) { return CInts(SecondaryResourceLoader.bxs(205584) + type); }

		public float[] __nf299791cddd3d6664f667084(int type) { return CFloats(SecondaryResourceLoader.bxs(205592) + type); }

		public int __n92de4f26e58b78f2326b1093(int type) { return At(CInts(SecondaryResourceLoader.bxs(205600)), type); }

		public int __ndbe99992560260fee220d8e5() { return CInt(SecondaryResourceLoader.bxs(205608)); }

		/// <summary>
		/// True only when the key exists with a non-null value; the getter below returns that
		/// string itself.
		/// </summary>
		public bool __n2347f5a2b07e8617c56ff8a8() { return CStr(SecondaryResourceLoader.bxs(205616)) != null; }

		public string __neb276f7a3082b165e4ebb968() { return CStr(SecondaryResourceLoader.bxs(205616)); }

		public bool __n30fc442b746fbdd8910df9c3() { return CBool(SecondaryResourceLoader.bxs(205624)); }

		public int GetFirstPackPrice() { return CInt(SecondaryResourceLoader.bxs(205632)); }

		public int GetSecondPackPrice() { return CInt(SecondaryResourceLoader.bxs(205640)); }

		public int GetThirdPackPrice() { return CInt(SecondaryResourceLoader.bxs(205648)); }

		public int GetFirstExchangePrice() { return CInt(SecondaryResourceLoader.bxs(205656)); }

		public int GetSecondExchangePrice() { return CInt(SecondaryResourceLoader.bxs(205664)); }

		public int GetClaimUnitCost() { return CInt(SecondaryResourceLoader.bxs(205672)); }

		public int GetRequiredPoints() { return CInt(SecondaryResourceLoader.bxs(205680)); }

		public int GetCreateCost() { return CInt(SecondaryResourceLoader.bxs(205688)); }

		/// <summary>
		/// Counts how many ascending thresholds exp has reached. With {100, 300, 600}, exp 50 gives
		/// 0, exp 300 gives 2 and exp 1000 gives 3, which equals GetMaxLevel. The table must be
		/// sorted ascending, because the loop stops at the first threshold above exp.
		/// </summary>
		public int GetLevel(int exp)
		{
			int[] table = CInts(SecondaryResourceLoader.bxs(205696));
			int level = 0;
			while (level < table.Length && exp >= table[level]) level++;
			return level;
		}

		/// <summary>
		/// Same counting loop as GetLevel, run over a separate table.
		/// </summary>
		public int GetLevelForExp(int exp)
		{
			int[] table = CInts(SecondaryResourceLoader.bxs(205704));
			int level = 0;
			while (level < table.Length && exp >= table[level]) level++;
			return level;
		}

		/// <summary>
		/// Reads the table GetLevel counts against, with the level clamped at both ends.
		/// </summary>
		public int GetLevelUpCost(int level) { return At(CInts(SecondaryResourceLoader.bxs(205696)), level); }

		public int GetMaxLevel() { return CInts(SecondaryResourceLoader.bxs(205696)).Length; }

		public int GetMaxMembers(int level) { return At(CInts(SecondaryResourceLoader.bxs(205712)), level); }

		public int GetMemberLimit(int level) { return GetMaxMembers(level); }

		/// <summary>
		/// Adds one, so level 0 is shown as 1.
		/// </summary>
		public int GetDisplayLevel(int level) { return level + 1; }

		/// <summary>
		/// Accepts either a string array or an object array converted with Convert.ToString. Any
		/// other or missing value gives an empty array, so GetMaxMasteryLv then returns 0.
		/// </summary>
		public string[] GetMasteryLevels()
		{
			object raw = Raw(SecondaryResourceLoader.bxs(205720));
			return raw as string[] != null ? (string[])raw : (raw is object[] ? Array.ConvertAll<object, string>((object[])raw, Convert.ToString) : new string[0]);
		}

		public int GetMaxMasteryLv() { return GetMasteryLevels().Length; }

		/// <summary>
		/// Level 0 or below needs 0. Level n reads entry n-1, so level 1 reads the first entry and
		/// levels past the table reuse the last one.
		/// </summary>
		public int GetMasteryExpForLevel(int level) { return level <= 0 ? 0 : At(CInts(SecondaryResourceLoader.bxs(205728)), level - 1); }

		public Dictionary<string, object>[] GetRewardTable() { return CRecords(SecondaryResourceLoader.bxs(205736)); }

		public Dictionary<string, object>[] GetCashFilledRewards() { return CRecords(SecondaryResourceLoader.bxs(205744)); }

		/// <summary>
		/// Returns the stored value uncast, or null when the map, the key or the entry is missing.
		/// </summary>
		public object GetQuestRewards(string questKey) { Dictionary<string, object> map = CMap(SecondaryResourceLoader.bxs(205752)); return map != null && questKey != null && map.ContainsKey(questKey) ? map[questKey] : null; }

		/// <summary>
		/// Unlike GetQuestRewards, an entry that is not itself a dictionary also yields null.
		/// </summary>
		public Dictionary<string, object> getRewardsQuestBar(string mode) { Dictionary<string, object> map = CMap(SecondaryResourceLoader.bxs(205760)); return map != null && mode != null && map.ContainsKey(mode) ? map[mode] as Dictionary<string, object> : null; }

		/// <summary>
		/// A limit of zero or below, including the 0 that At returns for a missing table, becomes
		/// int.MaxValue.
		/// </summary>
		public int __n58f7b0780592032e4d8602a3(int itemType) { int max = At(CInts(SecondaryResourceLoader.bxs(205768)), itemType); return max > 0 ? max : int.MaxValue; }

		/// <summary>
		/// Serializable wrapper around one dictionary of values; SaveBufferHolder below only keeps
		/// a reference to one such buffer.
		/// </summary>
		[Serializable]
		internal sealed class SaveBuffer
		{
			internal Dictionary<string, object> values;
		}

		[Serializable]
		internal sealed class SaveBufferHolder
		{
			internal SaveBuffer buffer;

			public SaveBufferHolder(SaveBuffer buffer)
			{
				this.buffer = buffer;
			}
		}
	}
}
