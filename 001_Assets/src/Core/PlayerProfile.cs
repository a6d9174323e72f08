/*
 * Builds three data records from loaded dictionaries: PlayerProfile, LevelConfig and ItemStats.
 * Each constructor reads required entries through the dictionary indexer, which throws
 * KeyNotFoundException when a key is absent. Optional entries sit behind ContainsKey checks and
 * fall back to values from EmbeddedResourceLoader, and keys come from SecondaryResourceLoader by
 * number. Numbers are held as ObscuredInt and ObscuredFloat and turned back into plain values by
 * the getters. PlayerProfile and LevelConfig keep the source dictionary, so several of their
 * getters read raw entries on each call rather than stored fields.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityScript.Lang;

namespace Core
{
	[Serializable]
	public sealed partial class PlayerProfile
	{
		private int id;
		private int level;
		private string name;
		private int grade;
		private string displayName;
		/// <summary>
		/// Core stats are kept as ObscuredInt, and every getter for them returns a plain int.
		/// </summary>
		private ObscuredInt health;
		private ObscuredInt attack;
		private ObscuredInt defense;
		private ObscuredInt magic;
		private ObscuredInt resistance;
		private ObscuredInt speed;
		/// <summary>
		/// Both constructors set this from a loaded value; it is never copied from another profile.
		/// </summary>
		private float experience;
		private ObscuredInt accuracy;
		private ObscuredInt evasion;
		private ObscuredFloat attackDelay;
		private ObscuredFloat moveSpeed;
		private ObscuredFloat criticalRate;
		private ObscuredFloat criticalDamage;
		private ObscuredInt cost;
		/// <summary>
		/// Per-key growth, added once for each level above the first (see GetStat). Both
		/// constructors fill it for the GameConfig.OutKeys entries.
		/// </summary>
		private Dictionary<string, ObscuredInt> growthByKey;
		/// <summary>
		/// Per-key base values, the level-one part of GetStat. Keyed by GameConfig.OutKeys entries,
		/// like growthByKey.
		/// </summary>
		private Dictionary<string, ObscuredInt> baseByKey;
		private WaveData wave;
		private string element;
		private int rarity;
		private string prefabName;
		private string iconName;
		private string description;
		private float scale;
		private string soundName;
		private string effectName;
		private int sortOrder;
		private string unlockKey;
		/// <summary>
		/// Can be null after copying a profile whose list was null; GetRequirements returns it as
		/// it is.
		/// </summary>
		private List<int> skillIds;
		private ObscuredInt extraCount1;
		private ObscuredFloat extraRate1;
		private ObscuredInt extraCount2;
		private ObscuredFloat extraRate2;
		private ObscuredInt extraCount3;
		private ObscuredFloat extraRate3;
		private ObscuredInt extraCount4;
		private ObscuredFloat extraRate4;
		private ObscuredFloat extraRate5;
		private ObscuredFloat extraRate6;
		private ObscuredInt extraCount5;
		private ObscuredFloat extraRate7;
		private ObscuredFloat extraRate8;
		private ObscuredFloat extraRate9;
		private ObscuredFloat extraRate10;
		private ObscuredFloat extraRate11;
		private string extraName;
		/// <summary>
		/// Per-key extra counts, with the extra rates in the next field, keyed by
		/// GameConfig.OutKeys. ReadExtras fills them, and the copy constructor copies them.
		/// </summary>
		private Dictionary<string, ObscuredInt> extraCountByKey;
		private Dictionary<string, ObscuredFloat> extraRateByKey;
		private List<string> tags;
		private string extraNote;
		/// <summary>
		/// When true, IsAvailable returns false whatever unlockKey holds.
		/// </summary>
		private bool locked;
		private bool initialized;

		/// <summary>
		/// Builds an independent copy of another profile through its getters. Lists are copied into
		/// new lists and the four per-key dictionaries are rebuilt, so later changes to one
		/// profile's collections don't reach the other. The source dictionary, however, is shared
		/// by reference.
		/// </summary>
		public PlayerProfile(PlayerProfile original)
		{
			// No field initializer sets initialized, so it is still false here and the else branch
			// always runs. That branch seeds sortOrder and initialized from loaded values before
			// the real fields are read.
			if ((initialized))
			{
			}
			else
			{
				sortOrder = EmbeddedResourceLoader.GetInt(57273);
				initialized = EmbeddedResourceLoader.GetInt(57277) != 0;
			}
			level = original.GetLevel();
			grade = original.GetGrade();
			// The getters return plain ints; the explicit casts wrap them back into ObscuredInt.
			health = (ObscuredInt)original.GetHealth();
			defense = (ObscuredInt)original.GetDefense();
			resistance = (ObscuredInt)original.GetResistance();
			accuracy = (ObscuredInt)original.GetAccuracy();
			attack = (ObscuredInt)original.GetAttack();
			magic = (ObscuredInt)original.GetMagic();
			speed = (ObscuredInt)original.GetSpeed();
			evasion = (ObscuredInt)original.GetEvasion();
			cost = (ObscuredInt)original.GetCost();
			name = original.GetName();
			// displayName is reset to the copied name, not taken from the original's displayName.
			displayName = name;
			attackDelay = (ObscuredFloat)original.GetAttackDelay();
			criticalRate = (ObscuredFloat)original.GetCriticalRate();
			moveSpeed = (ObscuredFloat)original.GetMoveSpeed();
			criticalDamage = (ObscuredFloat)original.GetCriticalDamage();
			baseByKey = new Dictionary<string, ObscuredInt>();
			growthByKey = new Dictionary<string, ObscuredInt>();
			extraCountByKey = new Dictionary<string, ObscuredInt>();
			extraRateByKey = new Dictionary<string, ObscuredFloat>();
			// The start index and the step both come from EmbeddedResourceLoader. The loop ends
			// only when the index reaches GameConfig.OutKeys.Length, so the step must be positive.
			// Only the keys it visits are carried into the new dictionaries.
			int i = EmbeddedResourceLoader.GetInt(57281);
			for (; i < GameConfig.OutKeys.Length; )
			{
				// The original's per-key getters return 0 for keys it lacks, so the copy stores an
				// explicit 0 for those keys.
				baseByKey[GameConfig.OutKeys[i]] = (ObscuredInt)original.GetBase(GameConfig.OutKeys[i]);
				growthByKey[GameConfig.OutKeys[i]] = (ObscuredInt)original.GetGrowth(GameConfig.OutKeys[i]);
				extraCountByKey[GameConfig.OutKeys[i]] = (ObscuredInt)original.GetExtraCount(GameConfig.OutKeys[i]);
				extraRateByKey[GameConfig.OutKeys[i]] = (ObscuredFloat)original.GetExtraRate(GameConfig.OutKeys[i]);
				i += EmbeddedResourceLoader.GetInt(57285);
			}
			// experience is reset to a loaded value rather than copied from the original.
			experience = EmbeddedResourceLoader.GetInt(57289);
			prefabName = original.GetPrefabName();
			iconName = original.GetIconName();
			element = original.GetElement();
			rarity = original.GetRarity();
			description = original.GetDescription();
			scale = original.GetScale();
			soundName = original.GetSoundName();
			effectName = original.GetEffectName();
			sortOrder = original.GetSortOrder();
			unlockKey = original.GetUnlockKey();
			extraCount1 = (ObscuredInt)original.GetExtraCount1();
			extraRate1 = (ObscuredFloat)original.GetExtraRate1();
			extraCount2 = (ObscuredInt)original.GetExtraCount2();
			extraRate2 = (ObscuredFloat)original.GetExtraRate2();
			extraCount3 = (ObscuredInt)original.GetExtraCount3();
			extraRate3 = (ObscuredFloat)original.GetExtraRate3();
			extraCount4 = (ObscuredInt)original.GetExtraCount4();
			extraRate4 = (ObscuredFloat)original.GetExtraRate4();
			extraRate5 = (ObscuredFloat)original.GetExtraRate5();
			extraRate6 = (ObscuredFloat)original.GetExtraRate6();
			extraCount5 = (ObscuredInt)original.GetExtraCount5();
			extraRate7 = (ObscuredFloat)original.GetExtraRate7();
			extraRate8 = (ObscuredFloat)original.GetExtraRate8();
			extraRate9 = (ObscuredFloat)original.GetExtraRate9();
			extraRate10 = (ObscuredFloat)original.GetExtraRate10();
			extraRate11 = (ObscuredFloat)original.GetExtraRate11();
			extraName = original.GetExtraName();
			// GetTags never returns null, so a copy's tags is always a list, possibly empty.
			tags = new List<string>((IEnumerable<string>)original.GetTags());
			extraNote = original.GetExtraNote();
			locked = original.locked;
			// A null list stays null rather than becoming empty, which matches the original's
			// GetRequirements result.
			skillIds = original.skillIds != null ? new List<int>(original.skillIds) : null;
			// This is assigned by reference, so the Text-based getters of both profiles read the
			// same dictionary from then on.
			source = original.source;
		}
		
		/// <summary>
		/// Reads a profile from a parsed record. Required entries are read through the indexer and
		/// throw KeyNotFoundException when absent: level, grade, the core stats, name, prefab,
		/// icon, element, rarity, description and scale. The other entries fall back to loaded
		/// defaults. ReadExtras runs last and also stores the dictionary as source.
		/// </summary>
		public PlayerProfile(Dictionary<string, object> original)
		{
			if ((initialized))
			{
			}
			else
			{
				sortOrder = EmbeddedResourceLoader.GetInt(57293);
				initialized = EmbeddedResourceLoader.GetInt(57297) != 0;
			}
			level = DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97543)]);
			grade = DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(19281)]);
			health = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97552)]);
			defense = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97565)]);
			resistance = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97580)]);
			accuracy = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97597)]);
			attack = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97612)]);
			magic = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97627)]);
			speed = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97644)]);
			evasion = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97663)]);
			cost = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97680)]);
			// as string yields null instead of throwing when the entry is not a string.
			// displayName starts as a copy of name.
			name = original[SecondaryResourceLoader.GetString(96997)] as string;
			displayName = name;
			// The four rate fields below are optional. A present value is divided by a loaded
			// divisor, and an absent one takes a loaded whole number. attackDelay parses its raw
			// entry with ToFloat and the other three use ToInt; in every case the division by a
			// float keeps a fractional result.
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97021))))
			{
				attackDelay = (ObscuredFloat)(DefaultOptions.ToFloat(original[SecondaryResourceLoader.GetString(97021)]) / EmbeddedResourceLoader.GetFloat(57301));
			}
			else
			{
				attackDelay = (ObscuredFloat)(float)EmbeddedResourceLoader.GetInt(57305);
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97691))))
			{
				criticalRate = (ObscuredFloat)(DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97691)]) / EmbeddedResourceLoader.GetFloat(57309));
			}
			else
			{
				criticalRate = (ObscuredFloat)(float)EmbeddedResourceLoader.GetInt(57313);
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97704))))
			{
				moveSpeed = (ObscuredFloat)(DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97704)]) / EmbeddedResourceLoader.GetFloat(57317));
			}
			else
			{
				moveSpeed = (ObscuredFloat)(float)EmbeddedResourceLoader.GetInt(57321);
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(96195))))
			{
				criticalDamage = (ObscuredFloat)(DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(96195)]) / EmbeddedResourceLoader.GetFloat(57325));
			}
			else
			{
				criticalDamage = (ObscuredFloat)(float)EmbeddedResourceLoader.GetInt(57329);
			}
			baseByKey = new Dictionary<string, ObscuredInt>();
			growthByKey = new Dictionary<string, ObscuredInt>();
			// As in the copy constructor, the start and the step come from EmbeddedResourceLoader,
			// and the step must be positive for the loop to end.
			int i = EmbeddedResourceLoader.GetInt(57333);
			for (; i < GameConfig.OutKeys.Length; )
			{
				// Each OutKeys entry is looked up under two keys: a loaded base prefix plus the
				// key, and a loaded growth prefix plus the key. A missing one stores a loaded
				// default, so both dictionaries hold every visited key under its bare name.
				string baseKey = SecondaryResourceLoader.GetString(97725) + GameConfig.OutKeys[i];
				string growthKey = SecondaryResourceLoader.GetString(97734) + GameConfig.OutKeys[i];
				if ((original.ContainsKey(baseKey)))
				{
					baseByKey[GameConfig.OutKeys[i]] = (ObscuredInt)DefaultOptions.ToInt(original[baseKey]);
				}
				else
				{
					baseByKey[GameConfig.OutKeys[i]] = (ObscuredInt)EmbeddedResourceLoader.GetInt(57337);
				}
				if ((original.ContainsKey(growthKey)))
				{
					growthByKey[GameConfig.OutKeys[i]] = (ObscuredInt)DefaultOptions.ToInt(original[growthKey]);
				}
				else
				{
					growthByKey[GameConfig.OutKeys[i]] = (ObscuredInt)EmbeddedResourceLoader.GetInt(57341);
				}
				i += EmbeddedResourceLoader.GetInt(57345);
			}
			experience = EmbeddedResourceLoader.GetInt(57349);
			prefabName = original[SecondaryResourceLoader.GetString(97042)] as string;
			iconName = original[SecondaryResourceLoader.GetString(97065)] as string;
			element = original[SecondaryResourceLoader.GetString(97088)] as string;
			// ToLower throws NullReferenceException when the entry is not a string, because as
			// string gives null. After lowering, three loaded spellings are each replaced with a
			// loaded alias, and any other value is kept lowercased.
			element = element.ToLower();
			if ((element == SecondaryResourceLoader.GetString(97131)))
			{
				element = SecondaryResourceLoader.GetString(97154);
			}
			else
			{
				if ((element == SecondaryResourceLoader.GetString(97171)))
				{
					element = SecondaryResourceLoader.GetString(97186);
				}
				else
				{
					if ((element == SecondaryResourceLoader.GetString(13547)))
					{
						element = SecondaryResourceLoader.GetString(97211);
					}
				}
			}
			rarity = DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97230)]);
			description = original[SecondaryResourceLoader.GetString(97269)] as string;
			// scale is required, and it is stored as the raw value divided by a loaded divisor.
			scale = DefaultOptions.ToFloat(original[SecondaryResourceLoader.GetString(97306)]) / EmbeddedResourceLoader.GetFloat(57353);
			// soundName and effectName stay null when their keys are absent.
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97333))))
			{
				soundName = original[SecondaryResourceLoader.GetString(97333)] as string;
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97354))))
			{
				effectName = original[SecondaryResourceLoader.GetString(97354)] as string;
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97379))))
			{
				sortOrder = DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97379)]);
			}
			else
			{
				sortOrder = EmbeddedResourceLoader.GetInt(57357);
			}
			// A null unlockKey means IsAvailable skips the progress check.
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97410))))
			{
				unlockKey = original[SecondaryResourceLoader.GetString(97410)] as string;
			}
			else
			{
				unlockKey = null;
			}
			// ReadExtras sets source and the extra fields; it touches none of the fields assigned
			// above, so its position relative to them does not matter.
			ReadExtras(original);
		}

		/// <summary>
		/// The raw record this profile was built from. Getters that go through Text or
		/// DefaultOptions.Get read it on demand, and copies share it.
		/// </summary>
		private Dictionary<string, object> source;

		/// <summary>
		/// Reads one raw entry of source as a string through DefaultOptions.ToStr, on every call.
		/// </summary>
		private string Text(string key) { return DefaultOptions.ToStr(source, key); }

		/// <summary>
		/// Reads the extra counts, rates, names, lock flag, per-key extras, tags and requirement
		/// ids. It assigns source first because Text, used below for extraName and extraNote, reads
		/// source and not its argument. These reads go through DefaultOptions.Get instead of the
		/// indexer, so DefaultOptions decides how a missing key is handled.
		/// </summary>
		private void ReadExtras(Dictionary<string, object> original)
		{
			source = original;
			extraCount1 = (ObscuredInt)DefaultOptions.ToInt(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96950)));
			extraCount2 = (ObscuredInt)DefaultOptions.ToInt(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96951)));
			extraCount3 = (ObscuredInt)DefaultOptions.ToInt(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96952)));
			extraCount4 = (ObscuredInt)DefaultOptions.ToInt(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96954)));
			extraCount5 = (ObscuredInt)DefaultOptions.ToInt(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96955)));
			extraRate1 = (ObscuredFloat)DefaultOptions.ToFloat(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96956)));
			extraRate2 = (ObscuredFloat)DefaultOptions.ToFloat(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96958)));
			extraRate3 = (ObscuredFloat)DefaultOptions.ToFloat(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96959)));
			extraRate4 = (ObscuredFloat)DefaultOptions.ToFloat(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96960)));
			extraRate5 = (ObscuredFloat)DefaultOptions.ToFloat(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96962)));
			extraRate6 = (ObscuredFloat)DefaultOptions.ToFloat(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96963)));
			extraRate7 = (ObscuredFloat)DefaultOptions.ToFloat(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96964)));
			extraRate8 = (ObscuredFloat)DefaultOptions.ToFloat(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96966)));
			extraRate9 = (ObscuredFloat)DefaultOptions.ToFloat(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96968)));
			extraRate10 = (ObscuredFloat)DefaultOptions.ToFloat(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96970)));
			extraRate11 = (ObscuredFloat)DefaultOptions.ToFloat(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96971)));
			extraName = Text(SecondaryResourceLoader.GetString(96972));
			extraNote = Text(SecondaryResourceLoader.GetString(96974));
			locked = DefaultOptions.ToBool(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96975)));
			extraCountByKey = new Dictionary<string, ObscuredInt>();
			extraRateByKey = new Dictionary<string, ObscuredFloat>();
			// Unlike the constructor loops, this one visits every OutKeys entry. Each value is
			// looked up under the loaded count or rate prefix plus the key, and stored under the
			// bare key.
			for (int i = 0; i < GameConfig.OutKeys.Length; i++)
			{
				extraCountByKey[GameConfig.OutKeys[i]] = (ObscuredInt)DefaultOptions.ToInt(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96976) + GameConfig.OutKeys[i]));
				extraRateByKey[GameConfig.OutKeys[i]] = (ObscuredFloat)DefaultOptions.ToFloat(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96978) + GameConfig.OutKeys[i]));
			}
			tags = new List<string>();
			// Tags may arrive as string[] or object[], and object elements are converted with
			// Convert.ToString. Any other shape leaves tags empty rather than null.
			object rawTags = DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96979));
			if (rawTags is string[]) tags.AddRange((string[])rawTags);
			else if (rawTags is object[]) foreach (object tag in (object[])rawTags) tags.Add(Convert.ToString(tag));
			// The result of DefaultOptions.stm is wrapped in a new list, so later changes to
			// skillIds don't touch whatever that call returned.
			skillIds = new List<int>(DefaultOptions.stm(DefaultOptions.Get(original, SecondaryResourceLoader.GetString(96980))));
		}

		public int GetId() { return grade; }

		public int __nffe679bb831c95b67dc17819() { return grade; }

		public int GetLevel() { return level; }

		public int GetGrade() { return grade; }

		public int GetHealth() { return health; }

		public int GetDefense() { return defense; }

		public int GetResistance() { return resistance; }

		public int GetAccuracy() { return accuracy; }

		public int GetAttack() { return attack; }

		public int GetMagic() { return magic; }

		public int GetSpeed() { return speed; }

		public int GetEvasion() { return evasion; }

		public int GetCost() { return cost; }

		public string GetName() { return name; }

		public string GetDisplayName() { return displayName; }

		public string __n5df7504bc193ee4c3deadede() { return displayName; }

		/// <summary>
		/// Returns displayName when display is true, otherwise name; both constructors set the two
		/// to the same value.
		/// </summary>
		public string __n471c3cec4a5849072570e14a(bool display) { return display ? displayName : name; }

		public float GetAttackDelay() { return attackDelay; }

		public float GetCriticalRate() { return criticalRate; }

		public float GetMoveSpeed() { return moveSpeed; }

		public float GetCriticalDamage() { return criticalDamage; }

		/// <summary>
		/// Returns 0 when the dictionary is null or has no entry for key, so an unknown key looks
		/// the same as a stored 0. The three per-key getters below follow the same rule.
		/// </summary>
		public int GetBase(string key) { ObscuredInt v; return baseByKey != null && baseByKey.TryGetValue(key, out v) ? (int)v : 0; }

		public int GetGrowth(string key) { ObscuredInt v; return growthByKey != null && growthByKey.TryGetValue(key, out v) ? (int)v : 0; }

		public int GetExtraCount(string key) { ObscuredInt v; return extraCountByKey != null && extraCountByKey.TryGetValue(key, out v) ? (int)v : 0; }

		public float GetExtraRate(string key) { ObscuredFloat v; return extraRateByKey != null && extraRateByKey.TryGetValue(key, out v) ? (float)v : 0f; }

		/// <summary>
		/// Growth is linear: base plus growth times the levels above the first, with levels of 0 or
		/// below treated as level 1. For example, base 10, growth 3 and atLevel 5 give 10 + 3 × 4 =
		/// 22, and atLevel 0 gives 10.
		/// </summary>
		public int GetStat(string key, int atLevel) { return GetBase(key) + GetGrowth(key) * Math.Max(0, atLevel - 1); }

		public string GetPrefabName() { return prefabName; }

		/// <summary>
		/// Returns prefabName, the same value as GetPrefabName.
		/// </summary>
		public string GetAnimationName() { return prefabName; }

		public string GetIconName() { return iconName; }

		public string getImageFileName() { return iconName; }

		public string __n01ba4719c80b6fe911b091a7() { return iconName; }

		/// <summary>
		/// Prefers a raw text entry of source, reading it twice, and falls back to iconName when
		/// Text returns null.
		/// </summary>
		public string __n79c2a5503350b435a0038d95() { return Text(SecondaryResourceLoader.GetString(96982)) != null ? Text(SecondaryResourceLoader.GetString(96982)) : iconName; }

		public string GetElement() { return element; }

		public string __ndbc1b4c900ffe48d575b5da5() { return element; }

		public int GetRarity() { return rarity; }

		public int __n4bf5122f344554c53bde2ebb() { return rarity; }

		public string GetDescription() { return description; }

		public float GetScale() { return scale; }

		public string GetSoundName() { return soundName; }

		public string GetEffectName() { return effectName; }

		public int GetSortOrder() { return sortOrder; }

		public string GetUnlockKey() { return unlockKey; }

		public int GetExtraCount1() { return extraCount1; }

		public int GetExtraCount2() { return extraCount2; }

		public int GetExtraCount3() { return extraCount3; }

		public int GetExtraCount4() { return extraCount4; }

		public int GetExtraCount5() { return extraCount5; }

		public float GetExtraRate1() { return extraRate1; }

		public float GetExtraRate2() { return extraRate2; }

		public float GetExtraRate3() { return extraRate3; }

		public float GetExtraRate4() { return extraRate4; }

		public float GetExtraRate5() { return extraRate5; }

		public float GetExtraRate6() { return extraRate6; }

		public float GetExtraRate7() { return extraRate7; }

		public float GetExtraRate8() { return extraRate8; }

		public float GetExtraRate9() { return extraRate9; }

		public float GetExtraRate10() { return extraRate10; }

		public float GetExtraRate11() { return extraRate11; }

		public string GetExtraName() { return extraName; }

		/// <summary>
		/// Never returns null: a missing list yields a fresh empty one, and adding to that list
		/// does not change the profile. When tags exists, the stored list itself is returned, so
		/// changes to it do change the profile.
		/// </summary>
		public List<string> GetTags() { return tags != null ? tags : new List<string>(); }

		/// <summary>
		/// Copies the tags into a new array, so changes to the array don't reach the stored list.
		/// </summary>
		public string[] __n835870d4c625c7e60f9122c4() { return GetTags().ToArray(); }

		public string GetExtraNote() { return extraNote; }

		/// <summary>
		/// Read from source on each call, so it reflects the record's current contents rather than
		/// a value fixed at construction.
		/// </summary>
		public string GetKind() { return Text(SecondaryResourceLoader.GetString(96983)); }

		public string __n4d7b3ef7300acf70c892d832() { return GetKind(); }

		public string GetClassName() { return Text(SecondaryResourceLoader.GetString(96984)); }

		public string getClass() { return GetClassName(); }

		/// <summary>
		/// Reads a boolean straight from source through DefaultOptions.Get and ToBool on each call.
		/// </summary>
		public bool __n67586e98fad27da0b9968bc0() { return DefaultOptions.ToBool(DefaultOptions.Get(source, SecondaryResourceLoader.GetString(96986))); }

		/// <summary>
		/// Returns speed widened from int to float.
		/// </summary>
		public float __nf0d945d170deefb36bf8b325() { return speed; }

		public float __n07589b8f4ca8f3637634d614() { return attackDelay; }

		public float __na5b4ea356459799e7a686f0e() { return criticalRate; }

		public float __n2e79bce0ab075da3ea0aaa8a() { return moveSpeed; }

		public int __n54a4c5f72d2f5905651d1487() { return cost; }

		public int __naebd54197f941f2940dc67e5() { return accuracy; }

		public int __n7bbf3d30ce40a6175e078d7e() { return attack; }

		public int __n681952bf0a0f7ca811b5e07c() { return health; }

		public int __nc24025b9242182ff1ca35ba5() { return magic; }

		public float __n57919815ac602d27936064c4() { return criticalDamage; }

		public int __ne422890f83df8359158dde7b() { return defense; }

		public int __nc9fa0f374b0817113c811bd1() { return resistance; }

		public int __ncf9727309c457cc9ea76b82f() { return evasion; }

		public float __n843c31b0edd6b40adaecd13c() { return scale; }

		public float __n080b7f877def42fe90731289() { return extraRate1; }

		/// <summary>
		/// Forwards to GetBase, so an unknown key gives 0.
		/// </summary>
		public int __n4d0ee73ed74e8041e76e8998(string key) { return GetBase(key); }

		public int __n0b427acd4088d248408e38b3(string key) { return GetGrowth(key); }

		public string __ne7cf46a078fed4fafd0b5e3a() { return extraName; }

		public float __n77adfc95029e73b173f60e55() { return extraRate1; }

		/// <summary>
		/// Returns the stored list itself, not a copy. It can be null for a copy whose original had
		/// no list.
		/// </summary>
		public List<int> GetRequirements() { return skillIds; }

		public bool IsLocked() { return locked; }

		/// <summary>
		/// True only when the profile is not locked and either no unlock key is set or
		/// PlayerProgress reports that key as unlocked; locked always wins.
		/// </summary>
		public bool IsAvailable() { return !locked && (unlockKey == null || PlayerProgress.mbt().IsUnlocked(unlockKey)); }

		public string __n356b8eaab7a7e25e347266a8() { return Text(SecondaryResourceLoader.GetString(96987)); }

		/// <summary>
		/// True when the text read by the method above is neither null nor empty.
		/// </summary>
		public bool __nb78167cb0250ed250cfae441() { return !string.IsNullOrEmpty(__n356b8eaab7a7e25e347266a8()); }

		/// <summary>
		/// Parsed from source on every call; nothing is cached.
		/// </summary>
		public int GetPrice() { return DefaultOptions.ToInt(DefaultOptions.Get(source, SecondaryResourceLoader.GetString(96989))); }

		public bool __n7c755af07bf07d49e6e2361b() { return DefaultOptions.ToBool(DefaultOptions.Get(source, SecondaryResourceLoader.GetString(96988))); }

		/// <summary>
		/// Returns what DefaultOptions.stm gives for the raw entry, with a fresh call each time.
		/// </summary>
		public int[] __n90921365237b891815d1bba3() { return DefaultOptions.stm(DefaultOptions.Get(source, SecondaryResourceLoader.GetString(96991))); }
	}

	/// <summary>
	/// Level settings, read either from a record or built as a minimal placeholder from a name and
	/// a position. Defaults are seeded at the start of each constructor, and optional entries then
	/// override them. Several getters read source directly.
	/// </summary>
	[Serializable]
	public sealed class LevelConfig
	{
		private int number;
		private ObscuredInt stage;
		private ObscuredInt stars;
		private ObscuredInt difficulty;
		private string name;
		private string title;
		private float timeLimit;
		/// <summary>
		/// Grid position taken from the cell entry, or a loaded default; GetGridSize returns it.
		/// </summary>
		private Vector2 mapPosition;
		private float rewardRate;
		private int order;
		private string musicName;
		private int enemyLimit;
		private bool isBoss;
		/// <summary>
		/// Scale and inverse pairs parsed from split text entries in the constructor, exposed
		/// through the weight and value getters.
		/// </summary>
		private ObscuredFloat firstScale;
		private ObscuredFloat firstInverse;
		private ObscuredFloat secondScale;
		private ObscuredFloat secondInverse;
		private ObscuredFloat thirdScale;
		private ObscuredFloat thirdInverse;
		private ObscuredInt bonusCount;
		private ObscuredFloat bonusRate;
		private ObscuredFloat fourthScale;
		private ObscuredFloat fourthInverse;
		private ObscuredFloat dropRate;
		private ObscuredFloat goldRate;
		private ObscuredInt waveCount;
		/// <summary>
		/// Filled only when the raw text splits into exactly the loaded number of parts; otherwise
		/// it stays null.
		/// </summary>
		private int[] starThresholds;
		private int[] rewardIds;
		/// <summary>
		/// One string[] per row of the raw list; rows that are not string[] become null entries.
		/// </summary>
		private List<string[]> waves;
		/// <summary>
		/// Read only when waves was built, so delays without patterns are ignored.
		/// </summary>
		private List<float> waveDelays;
		private string effectName;
		private float offsetX;
		private float offsetY;
		private bool initialized;

		/// <summary>
		/// Stores source first, so the on-demand getters have it whatever happens later. The
		/// defaults block runs on every construction because initialized is still false, and the
		/// optional entries below then replace those defaults. Required entries read through the
		/// indexer throw KeyNotFoundException when absent.
		/// </summary>
		public LevelConfig(Dictionary<string, object> original)
		{
			source = original;
			if ((initialized))
			{
			}
			else
			{
				order = EmbeddedResourceLoader.GetInt(57369);
				enemyLimit = EmbeddedResourceLoader.GetInt(57373);
				bonusRate = (ObscuredFloat)EmbeddedResourceLoader.GetFloat(57377);
				waveCount = (ObscuredInt)EmbeddedResourceLoader.GetInt(57381);
				offsetX = EmbeddedResourceLoader.GetInt(57385);
				offsetY = EmbeddedResourceLoader.GetInt(57389);
				initialized = EmbeddedResourceLoader.GetInt(57393) != 0;
			}
			int i;
			number = DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97745)]);
			stage = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97756)]);
			stars = (ObscuredInt)EmbeddedResourceLoader.GetInt(57397);
			difficulty = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97761)]);
			name = original[SecondaryResourceLoader.GetString(97768)] as string;
			// title briefly mirrors name and is then replaced by the optional entry or set to
			// null. GetNameKey falls back to name when title is null.
			title = name;
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(96967))))
			{
				title = original[SecondaryResourceLoader.GetString(96967)] as string;
			}
			else
			{
				title = null;
			}
			int cell;
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97781))))
			{
				cell = DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97781)]);
				// Integer division and remainder by loaded values split one cell number into two
				// coordinates. Both operands are ints, so the quotient is already whole before
				// Mathf.Floor. If both values were 10, cell 37 would give (3, 7).
				mapPosition = new Vector2(Mathf.Floor((float)(cell / EmbeddedResourceLoader.GetInt(57401))), (float)(cell % EmbeddedResourceLoader.GetInt(57405)));
			}
			else
			{
				mapPosition = new Vector2((float)EmbeddedResourceLoader.GetInt(57409), (float)EmbeddedResourceLoader.GetInt(57413));
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97790))))
			{
				// When present, the raw value is read with ToInt and divided by a loaded float, so
				// the result can be fractional. When absent, a loaded whole number is used.
				rewardRate = DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97790)]) / EmbeddedResourceLoader.GetFloat(57417);
			}
			else
			{
				rewardRate = EmbeddedResourceLoader.GetInt(57421);
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97819))))
			{
				timeLimit = DefaultOptions.ToFloat(original[SecondaryResourceLoader.GetString(97819)]);
			}
			else
			{
				timeLimit = EmbeddedResourceLoader.GetInt(57425);
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97844))))
			{
				// Each of these four blocks splits one text entry on a character from a loaded
				// string and reads two parts at loaded indexes. The first part divided by a loaded
				// divisor gives the scale, and a loaded numerator divided by the second part gives
				// the inverse. Fewer parts than the indexes need make the lookup throw
				// IndexOutOfRangeException, and a missing key leaves both fields at their
				// defaults.
				string text = original[SecondaryResourceLoader.GetString(97844)] as string;
				char[] separator = new char[EmbeddedResourceLoader.GetInt(57429)];
				separator[EmbeddedResourceLoader.GetInt(57433)] = SecondaryResourceLoader.GetString(435)[EmbeddedResourceLoader.GetInt(57437)];
				string[] parts = text.Split(separator);
				firstScale = (ObscuredFloat)(DefaultOptions.ToFloat((object)parts[EmbeddedResourceLoader.GetInt(57441)]) / EmbeddedResourceLoader.GetFloat(57445));
				firstInverse = (ObscuredFloat)(EmbeddedResourceLoader.GetFloat(57449) / DefaultOptions.ToFloat((object)parts[EmbeddedResourceLoader.GetInt(57453)]));
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97863))))
			{
				string text = original[SecondaryResourceLoader.GetString(97863)] as string;
				char[] separator = new char[EmbeddedResourceLoader.GetInt(57457)];
				separator[EmbeddedResourceLoader.GetInt(57461)] = SecondaryResourceLoader.GetString(435)[EmbeddedResourceLoader.GetInt(57465)];
				string[] parts = text.Split(separator);
				secondScale = (ObscuredFloat)(DefaultOptions.ToFloat((object)parts[EmbeddedResourceLoader.GetInt(57469)]) / EmbeddedResourceLoader.GetFloat(57473));
				secondInverse = (ObscuredFloat)(EmbeddedResourceLoader.GetFloat(57477) / DefaultOptions.ToFloat((object)parts[EmbeddedResourceLoader.GetInt(57481)]));
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97886))))
			{
				string text = original[SecondaryResourceLoader.GetString(97886)] as string;
				char[] separator = new char[EmbeddedResourceLoader.GetInt(57485)];
				separator[EmbeddedResourceLoader.GetInt(57489)] = SecondaryResourceLoader.GetString(435)[EmbeddedResourceLoader.GetInt(57493)];
				string[] parts = text.Split(separator);
				thirdScale = (ObscuredFloat)(DefaultOptions.ToFloat((object)parts[EmbeddedResourceLoader.GetInt(57497)]) / EmbeddedResourceLoader.GetFloat(57501));
				thirdInverse = (ObscuredFloat)(EmbeddedResourceLoader.GetFloat(57505) / DefaultOptions.ToFloat((object)parts[EmbeddedResourceLoader.GetInt(57509)]));
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97899))))
			{
				string text = original[SecondaryResourceLoader.GetString(97899)] as string;
				char[] separator = new char[EmbeddedResourceLoader.GetInt(57513)];
				separator[EmbeddedResourceLoader.GetInt(57517)] = SecondaryResourceLoader.GetString(435)[EmbeddedResourceLoader.GetInt(57521)];
				string[] parts = text.Split(separator);
				fourthScale = (ObscuredFloat)(DefaultOptions.ToFloat((object)parts[EmbeddedResourceLoader.GetInt(57525)]) / EmbeddedResourceLoader.GetFloat(57529));
				fourthInverse = (ObscuredFloat)(EmbeddedResourceLoader.GetFloat(57533) / DefaultOptions.ToFloat((object)parts[EmbeddedResourceLoader.GetInt(57537)]));
			}
			// bonusCount, bonusRate, dropRate, goldRate, waveCount and enemyLimit are optional.
			// When absent, each keeps its field default or the value seeded in the defaults block.
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97914))))
			{
				bonusCount = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97914)]);
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97951))))
			{
				bonusRate = (ObscuredFloat)(DefaultOptions.ToFloat(original[SecondaryResourceLoader.GetString(97951)]) / EmbeddedResourceLoader.GetFloat(57541));
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98000))))
			{
				dropRate = (ObscuredFloat)(DefaultOptions.ToFloat(original[SecondaryResourceLoader.GetString(98000)]) / EmbeddedResourceLoader.GetFloat(57545));
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98029))))
			{
				goldRate = (ObscuredFloat)(DefaultOptions.ToFloat(original[SecondaryResourceLoader.GetString(98029)]) / EmbeddedResourceLoader.GetFloat(57549));
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98060))))
			{
				waveCount = (ObscuredInt)DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(98060)]);
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98091))))
			{
				enemyLimit = DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(98091)]);
			}
			// isBoss compares a required integer entry with a loaded value; this key has no
			// ContainsKey guard.
			isBoss = DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(98116)]) == EmbeddedResourceLoader.GetInt(57553);
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98129))))
			{
				musicName = original[SecondaryResourceLoader.GetString(98129)] as string;
			}
			int index;
			// Star thresholds are parsed only from a non-empty string with exactly the loaded part
			// count; any other input leaves starThresholds null. The loop's start, step and bound
			// are loaded values, and each part goes through ToInt.
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(11041))))
			{
				string thresholdText = original[SecondaryResourceLoader.GetString(11041)] as string;
				if (!(string.IsNullOrEmpty(thresholdText)))
				{
					char[] separator = new char[EmbeddedResourceLoader.GetInt(57557)];
					separator[EmbeddedResourceLoader.GetInt(57561)] = SecondaryResourceLoader.GetString(435)[EmbeddedResourceLoader.GetInt(57565)];
					string[] parts = thresholdText.Split(separator);
					if ((parts.Length == EmbeddedResourceLoader.GetInt(57569)))
					{
						starThresholds = new int[EmbeddedResourceLoader.GetInt(57573)];
						index = EmbeddedResourceLoader.GetInt(57577);
						for (; index < EmbeddedResourceLoader.GetInt(57585); )
						{
							starThresholds[index] = DefaultOptions.ToInt((object)parts[index]);
							index += EmbeddedResourceLoader.GetInt(57581);
						}
					}
				}
			}
			// Uses the same parsing rule as the thresholds above, filling rewardIds.
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(11067))))
			{
				string rewardText = original[SecondaryResourceLoader.GetString(11067)] as string;
				if (!(string.IsNullOrEmpty(rewardText)))
				{
					char[] separator = new char[EmbeddedResourceLoader.GetInt(57589)];
					separator[EmbeddedResourceLoader.GetInt(57593)] = SecondaryResourceLoader.GetString(435)[EmbeddedResourceLoader.GetInt(57597)];
					string[] parts = rewardText.Split(separator);
					if ((parts.Length == EmbeddedResourceLoader.GetInt(57601)))
					{
						rewardIds = new int[EmbeddedResourceLoader.GetInt(57605)];
						index = EmbeddedResourceLoader.GetInt(57609);
						for (; index < EmbeddedResourceLoader.GetInt(57617); )
						{
							rewardIds[index] = DefaultOptions.ToInt((object)parts[index]);
							index += EmbeddedResourceLoader.GetInt(57613);
						}
					}
				}
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98146))))
			{
				// A value that is not object[] is skipped and waves stays null, so HasPatterns
				// reports false.
				object[] rows = original[SecondaryResourceLoader.GetString(98146)] as object[];
				if ((rows != null))
				{
					waves = new List<string[]>();
					i = EmbeddedResourceLoader.GetInt(57621);
					for (; i < rows.Length; )
					{
						waves.Add(rows[i] as string[]);
						i += EmbeddedResourceLoader.GetInt(57625);
					}
				}
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98163))))
			{
				if ((waves != null))
				{
					// Converted through DefaultOptions.ToFloatList and copied into a new list.
					waveDelays = new List<float>((IEnumerable<float>)DefaultOptions.ToFloatList(original[SecondaryResourceLoader.GetString(98163)]));
				}
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97354))))
			{
				effectName = original[SecondaryResourceLoader.GetString(97354)] as string;
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98190))))
			{
				offsetX = DefaultOptions.ToFloat(original[SecondaryResourceLoader.GetString(98190)]);
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98219))))
			{
				offsetY = DefaultOptions.ToFloat(original[SecondaryResourceLoader.GetString(98219)]);
			}
		}

		/// <summary>
		/// Builds a placeholder level from a name and a grid position; every other value comes from
		/// loaded constants. source is never assigned here, so the getters that read source pass
		/// null to DefaultOptions.
		/// </summary>
		public LevelConfig(string levelName, Vector2 position)
		{
			if ((initialized))
			{
			}
			else
			{
				order = EmbeddedResourceLoader.GetInt(57629);
				enemyLimit = EmbeddedResourceLoader.GetInt(57633);
				bonusRate = (ObscuredFloat)EmbeddedResourceLoader.GetFloat(57637);
				waveCount = (ObscuredInt)EmbeddedResourceLoader.GetInt(57641);
				offsetX = EmbeddedResourceLoader.GetInt(57645);
				offsetY = EmbeddedResourceLoader.GetInt(57649);
				initialized = EmbeddedResourceLoader.GetInt(57653) != 0;
			}
			number = EmbeddedResourceLoader.GetInt(57657);
			stage = (ObscuredInt)EmbeddedResourceLoader.GetInt(57661);
			stars = (ObscuredInt)EmbeddedResourceLoader.GetInt(57665);
			difficulty = (ObscuredInt)EmbeddedResourceLoader.GetInt(57669);
			name = levelName;
			title = name;
			mapPosition = position;
			rewardRate = EmbeddedResourceLoader.GetInt(57673);
			timeLimit = EmbeddedResourceLoader.GetInt(57677);
			isBoss = EmbeddedResourceLoader.GetInt(57681) != 0;
		}

		private Dictionary<string, object> source;

		public string GetName() { return name; }

		/// <summary>
		/// Returns the optional title when it is set, otherwise name.
		/// </summary>
		public string GetNameKey() { return title != null ? title : name; }

		public string __ndbc1b4c900ffe48d575b5da5() { return name; }

		public string __n77adfc95029e73b173f60e55() { return musicName; }

		public string __ne52d9c508c502347344d8c07() { return effectName; }

		public string GetElement() { return DefaultOptions.ToStr(source, SecondaryResourceLoader.GetString(96992)); }

		public float GetResistance() { return DefaultOptions.ToFloat(DefaultOptions.Get(source, SecondaryResourceLoader.GetString(96994))); }

		/// <summary>
		/// Returns 1 when DefaultOptions.Get gives null for the entry; otherwise it converts the
		/// entry.
		/// </summary>
		public float GetScale() { object v = DefaultOptions.Get(source, SecondaryResourceLoader.GetString(96995)); return v == null ? 1f : DefaultOptions.ToFloat(v); }

		public bool IsBoss() { return isBoss; }

		public string GetSkillId() { return DefaultOptions.ToStr(source, SecondaryResourceLoader.GetString(96996)); }

		public int GetAttack() { return DefaultOptions.ToInt(DefaultOptions.Get(source, SecondaryResourceLoader.GetString(96998))); }

		public int __nab897fbdedfa502b2d839b6a() { return bonusCount; }

		public int __n4a64a107f0cb32536e5bce6c() { return waveCount; }

		public Vector2 GetGridSize() { return mapPosition; }

		/// <summary>
		/// Scales number by step and, when kind is positive, by difficulty: hp = number × (1 +
		/// rewardRate × max(0, step)), then × (1 + difficulty × 0.1 × kind). For example, number
		/// 100, rewardRate 0.5 and step 2 give 200; difficulty 3 with kind 2 then multiplies by 1.6
		/// to 320. Math.Round rounds halves to even, so 2.5 becomes 2, and the result is never
		/// below 1.
		/// </summary>
		public int __n9652595f37edd08c51dfa265(int step, int kind)
		{
			float hp = number * (1f + rewardRate * Math.Max(0, step));
			if (kind > 0) hp *= 1f + (int)difficulty * 0.1f * kind;
			return Math.Max(1, (int)Math.Round(hp));
		}

		public int GetActionCount() { return waveCount; }

		public int GetEffectTurns() { return bonusCount; }

		public float GetFirstWeight() { return firstScale; }

		public float GetSecondWeight() { return secondScale; }

		public float GetThirdWeight() { return thirdScale; }

		public float GetFourthWeight() { return fourthScale; }

		public float GetFirstValue() { return firstInverse; }

		public float GetSecondValue() { return secondInverse; }

		public float GetThirdValue() { return thirdInverse; }

		public float GetPrimaryChance() { return dropRate; }

		public float GetSecondaryChance() { return goldRate; }

		public int GetLimitValue() { return enemyLimit; }

		/// <summary>
		/// Truncates timeLimit toward zero, so 12.9 gives 12.
		/// </summary>
		public int GetTurnLimit() { return (int)timeLimit; }

		/// <summary>
		/// True only when waves was built and is non-empty.
		/// </summary>
		public bool HasPatterns() { return waves != null && waves.Count > 0; }

		/// <summary>
		/// Never returns null: a missing list yields a fresh empty one that is not stored.
		/// GetPatternWeights below follows the same rule.
		/// </summary>
		public List<string[]> GetPatterns() { return waves != null ? waves : new List<string[]>(); }

		public List<float> GetPatternWeights() { return waveDelays != null ? waveDelays : new List<float>(); }
	}

	/// <summary>
	/// Holds an item's id, name, type, level and a sparse map of stats; a stat that is absent reads
	/// as 0 through GetStat.
	/// </summary>
	[Serializable]
	public sealed class ItemStats
	{
		private int id;
		private int level;
		private string type;
		private Dictionary<string, ObscuredFloat> stats;
		private int count;
		private string name;

		/// <summary>
		/// id, name and type are required and read through the indexer; level and each stat are
		/// optional. type is lowercased only when it is non-empty, so a null or empty value stays
		/// as read.
		/// </summary>
		public ItemStats(Dictionary<string, object> original)
		{
			id = DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(98252)]);
			stats = new Dictionary<string, ObscuredFloat>();
			float value;
			value = EmbeddedResourceLoader.GetInt(57701);
			name = original[SecondaryResourceLoader.GetString(1837)] as string;
			type = original[SecondaryResourceLoader.GetString(19272)] as string;
			if ((!(string.IsNullOrEmpty(type))))
			{
				type = type.ToLower();
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97543))))
			{
				level = DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(97543)]);
			}
			else
			{
				level = EmbeddedResourceLoader.GetInt(57705);
			}
			// The first three stats are stored only when the value exceeds a loaded threshold;
			// otherwise the key is left out and GetStat returns 0 for it. value is reused for each
			// of these checks.
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97761))))
			{
				value = DefaultOptions.ToFloat(original[SecondaryResourceLoader.GetString(97761)]);
				if ((!(value <= EmbeddedResourceLoader.GetInt(57709))))
				{
					stats[SecondaryResourceLoader.GetString(11021)] = (ObscuredFloat)value;
				}
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98263))))
			{
				value = DefaultOptions.ToFloat(original[SecondaryResourceLoader.GetString(98263)]);
				if ((!(value <= EmbeddedResourceLoader.GetInt(57713))))
				{
					stats[SecondaryResourceLoader.GetString(7964)] = (ObscuredFloat)value;
				}
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(97756))))
			{
				value = DefaultOptions.ToFloat(original[SecondaryResourceLoader.GetString(97756)]);
				if ((!(value <= EmbeddedResourceLoader.GetInt(57717))))
				{
					stats[SecondaryResourceLoader.GetString(17788)] = (ObscuredFloat)value;
				}
			}
			// These three take an int from ToInt and convert it with UnityBuiltins.parseFloat,
			// with no threshold check.
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98272))))
			{
				stats[SecondaryResourceLoader.GetString(11058)] = (ObscuredFloat)UnityBuiltins.parseFloat(DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(98272)]));
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98281))))
			{
				stats[SecondaryResourceLoader.GetString(14782)] = (ObscuredFloat)UnityBuiltins.parseFloat(DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(98281)]));
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(98292))))
			{
				stats[SecondaryResourceLoader.GetString(11080)] = (ObscuredFloat)UnityBuiltins.parseFloat(DefaultOptions.ToInt(original[SecondaryResourceLoader.GetString(98292)]));
			}
			if ((original.ContainsKey(SecondaryResourceLoader.GetString(96212))))
			{
				// The last stat is the raw float divided by a loaded divisor.
				stats[SecondaryResourceLoader.GetString(15049)] = (ObscuredFloat)(DefaultOptions.ToFloat(original[SecondaryResourceLoader.GetString(96212)]) / EmbeddedResourceLoader.GetFloat(57721));
			}
		}

		public int GetId() { return id; }

		public string __n8f11b05da785e43e713d0377() { return name; }

		public string GetName() { return name; }

		public int __nc555eab45d08845ae9f10d45() { return level; }

		/// <summary>
		/// Returns 0 for any stat that was not stored, including ones dropped by the thresholds.
		/// </summary>
		public float GetStat(string key) { ObscuredFloat v; return stats != null && stats.TryGetValue(key, out v) ? (float)v : 0f; }
	}
}
