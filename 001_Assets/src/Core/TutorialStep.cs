/*
 * Holds the serializable records behind a staged progression, built mostly from Dictionary<string,
 * object> data read through DefaultOptions helpers. StepRecord keeps one chapter entry with waves
 * of StepTrigger and a context dictionary. SessionRecord turns raw pool entries into ChoiceRecord
 * items with an expiry time. TutorialTrack orders TutorialStep members into slots and keeps their
 * per-member hp, sp and skill state, while TutorialStep derives its stats from a lazily fetched
 * PlayerProfile scaled by grade and level and carries capped StepTarget attachments. StepWeights
 * sums named values from steps and their targets, and the remaining small records wrap steps with
 * owners and times. Many public members are aliases that return the same field or call.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// One chapter entry: its kind, scheme id and oid, a list of waves where each wave is an array
    /// of StepTrigger, and a context dictionary that most getters read with fallbacks. _mStepOn is
    /// the wave cursor that NextWave advances.
    /// </summary>
    [Serializable]
    public sealed class StepRecord
    {
        private ChapterData _mGame;

        private string _mKind;

        private string _mOidString;

        private int _mQuestSchemeID;

        private int _mStepOn;

        private List<StepTrigger[]> _mQuestSteps;

        private List<bool> _mStepClearedWithSuccess;

        private List<int> _mStepsClearedInThisUpdateIndices;

        private List<PathSet> _mQuestRewards;

        private Dictionary<string, object> _mGameContext;

        private ObscuredBool _mCurrentStepCleared;

        private bool _mHasLoadedSteps;

        private int _mPrepareOwner;

        private int _mPrepareIsPreparing;

        private int _mPrepareFetching;

        private bool _mIsPreparedForDisplay;

        private bool _mHasLoaded;

        private TutorialTrack _mImplicitFetcher;

        private string _mRewardScriptSourceFilename;

        private float _mCopperReward;

        private int[] _mInventoryDamageOwner;

        private int _mInventoryDamageItemIndex;

        public StepRecord(ChapterData parentGame, string kind, int schemeId, string oid,
            Dictionary<string, object> data)
        {
            _mCopperReward = 0;
            _mInventoryDamageItemIndex = 0;
            _mOidString = oid;
            _mGame = parentGame;
            _mKind = kind;
            // Starting at -1 means no wave is current, so the current-wave getter returns an empty
            // array and the first NextWave lands on index 0.
            _mStepOn = -1;
            _mQuestSchemeID = schemeId;
            _mQuestSteps = new List<StepTrigger[]>();
            _mGameContext = new Dictionary<string, object>();
            _mQuestRewards = null;
            _mStepClearedWithSuccess = new List<bool>();
            _mStepsClearedInThisUpdateIndices = new List<int>();
            // The lists and the context dictionary are created just above and passed in, so
            // anything EmptyRecord.fem adds ends up in this record's own collections. The flags
            // below are set only after it returns.
            EmptyRecord.fem(_mGame, _mQuestSchemeID, _mKind, _mQuestSteps,
                _mStepClearedWithSuccess,
                _mStepsClearedInThisUpdateIndices, _mGameContext, data);
            _mIsPreparedForDisplay = false;
            _mCurrentStepCleared = (ObscuredBool) false;
        }

        /// <summary>
        /// Returns null when the key is missing or its value is null; otherwise it formats with the
        /// invariant culture, so a stored 1.5 reads back as "1.5" whatever the device locale.
        /// </summary>
        private string Ctx(string key) { object v; return _mGameContext != null && _mGameContext.TryGetValue(key, out v) && v != null ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : null; }

        /// <summary>
        /// A missing key gives 0 here and false in CtxBool; a present value is converted by
        /// DefaultOptions.
        /// </summary>
        private int CtxInt(string key) { object v; return _mGameContext != null && _mGameContext.TryGetValue(key, out v) ? DefaultOptions.ToInt(v) : 0; }

        private bool CtxBool(string key) { object v; return _mGameContext != null && _mGameContext.TryGetValue(key, out v) && DefaultOptions.ToBool(v); }

        public ChapterData __n36a9e7f1c95b82ffb99743e0() { return _mGame; }

        public string GetStepType() { return _mKind; }

        public string __nffe679bb831c95b67dc17819() { return _mKind; }

        /// <summary>
        /// When the context has a "mode" key, its text wins, and that text is null if the stored
        /// value is null; otherwise the record's kind is returned.
        /// </summary>
        public string __nef6cbd2161eaea7943ce8693() { return _mGameContext.ContainsKey("mode") ? Ctx("mode") : _mKind; }

        public string __n01ba4719c80b6fe911b091a7() { return Ctx("subKind"); }

        /// <summary>
        /// The comparison is ordinal and case-sensitive, so only the exact lowercase kind matches.
        /// </summary>
        public bool __n4bf5122f344554c53bde2ebb() { return _mKind == "tutorial"; }

        /// <summary>
        /// Writes into the same dictionary that __n7c755af07bf07d49e6e2361b hands out, so holders
        /// of that reference see the flag at once.
        /// </summary>
        public void SetSolo(bool solo) { _mGameContext["solo"] = solo; }

        public string __n2f0fd1e89b8de1d57292742e() { return _mOidString; }

        public int __n58f7b0780592032e4d8602a3() { return _mQuestSchemeID; }

        public int GetStepIndex() { return __n7cb7c4547cf2653590d7a9ac(); }

        public int __ne77b9a9ae9e30b0dbdb6f510() { return _mQuestSchemeID; }

        /// <summary>
        /// Resolution order: an explicit "stageId" in the context, then the chapter's lookup by
        /// scheme id and kind, then the bare scheme id when there is no chapter. A context stageId
        /// of 12 gives 12 even if a chapter is attached.
        /// </summary>
        public int __n7cb7c4547cf2653590d7a9ac()
        {
            if (_mGameContext != null && _mGameContext.ContainsKey("stageId")) return CtxInt("stageId");
            return _mGame == null ? _mQuestSchemeID : _mGame.GetStageId(_mQuestSchemeID, _mKind);
        }

        public string GetStepTarget() { return Ctx("target"); }

        public int GetStepPhase() { return CtxInt("phase"); }

        public int __nab897fbdedfa502b2d839b6a() { return CtxInt("state"); }

        public string GetActionName() { return Ctx("action"); }

        public string GetAnimationName() { return Ctx("animation"); }

        public string __n084fed08b978af4d7d196a74() { return Ctx("common"); }

        /// <summary>
        /// Falls back to the oid, which __n83891d7fe85c33e52c8b4e58 can overwrite with a time
        /// string.
        /// </summary>
        public string __n68aa2e2ee5dff96e3355e6c7() { return Ctx("name") != null ? Ctx("name") : _mOidString; }

        public string GetName() { return __n68aa2e2ee5dff96e3355e6c7(); }

        public string __n4d7b3ef7300acf70c892d832() { return Ctx("event"); }

        /// <summary>
        /// Tries the context "field", then the chapter code, then null. The layout getter below
        /// adds one more step in front of this chain.
        /// </summary>
        public string __nbd4fc42a21f1f860a1030e6e() { return Ctx("field") != null ? Ctx("field") : (_mGame == null ? null : _mGame.GetCode()); }

        public string __ndc0e9c3658a1a3ed1ec94274() { return Ctx("layout") != null ? Ctx("layout") : __nbd4fc42a21f1f860a1030e6e(); }

        public string __n57919815ac602d27936064c4() { return Ctx("label"); }

        /// <summary>
        /// A missing "labelScale" gives 1, so the label keeps its size.
        /// </summary>
        public float __ncf9727309c457cc9ea76b82f() { object v; return _mGameContext.TryGetValue("labelScale", out v) ? DefaultOptions.ToFloat(v) : 1f; }

        public int __nf0d945d170deefb36bf8b325() { return CtxInt("markers1"); }

        public int __n7bbf3d30ce40a6175e078d7e() { return CtxInt("markers2"); }

        public int __n9d1e0e2d9459d06523ad13e2() { return _mQuestSchemeID; }

        public int __n67586e98fad27da0b9968bc0() { return _mGame == null ? 0 : _mGame.GetStageCount(_mKind); }

        public int __n2e79bce0ab075da3ea0aaa8a() { return _mStepOn; }

        public int __n452ba1ddef80246c48be7690() { return _mQuestSteps.Count; }

        /// <summary>
        /// This is the one-based wave number: it reads 0 before the first NextWave and 3 while the
        /// third wave is current.
        /// </summary>
        public int __n4a64a107f0cb32536e5bce6c() { return _mStepOn + 1; }

        /// <summary>
        /// An out-of-range cursor gives a new empty array rather than null, so callers can loop
        /// over the result without a check.
        /// </summary>
        public StepTrigger[] __n1fe99f1f78a1d73ef3e7a6f9() { return _mStepOn >= 0 && _mStepOn < _mQuestSteps.Count ? _mQuestSteps[_mStepOn] : new StepTrigger[0]; }

        /// <summary>
        /// Advances only when another wave exists. At the end it returns null and leaves the cursor
        /// where it was: with 3 waves and the cursor at 2, it returns null and the cursor stays 2.
        /// </summary>
        public StepTrigger[] NextWave()
        {
            if (_mStepOn + 1 >= _mQuestSteps.Count) return null;
            _mStepOn++;
            return _mQuestSteps[_mStepOn];
        }

        public int __nc24025b9242182ff1ca35ba5() { int count = 0; for (int i = 0; i < _mQuestSteps.Count; i++) count += _mQuestSteps[i].Length; return count; }

        /// <summary>
        /// Collects each distinct config name once, in wave-then-slot order, keeping the first
        /// occurrence. Triggers without a config are skipped.
        /// </summary>
        public string[] __necb43e37e6d9a1fe4ea61cb8()
        {
            List<string> ids = new List<string>();
            for (int w = 0; w < _mQuestSteps.Count; w++)
                for (int m = 0; m < _mQuestSteps[w].Length; m++)
                {
                    LevelConfig config = _mQuestSteps[w][m].GetConfig();
                    if (config != null && !ids.Contains(config.GetName())) ids.Add(config.GetName());
                }
            return ids.ToArray();
        }

        public int __n681952bf0a0f7ca811b5e07c() { return CtxInt("results"); }

        public bool __ne52d9c508c502347344d8c07() { return CtxBool("hard"); }

        public bool __nf299791cddd3d6664f667084() { return CtxBool("seasonal"); }

        public bool __nbeead77994cf573341ec17b5() { return CtxBool("retry"); }

        public bool __ne422890f83df8359158dde7b() { return CtxBool("loot"); }

        public bool __n5df7504bc193ee4c3deadede() { return CtxBool("boss"); }

        /// <summary>
        /// True while PlayerProgress does not list the resolved stage id as cleared, so it follows
        /// the same stageId override as __n7cb7c4547cf2653590d7a9ac.
        /// </summary>
        public bool __n77adfc95029e73b173f60e55() { return !PlayerProgress.mbt().IsStageCleared(__n7cb7c4547cf2653590d7a9ac()); }

        public void __n2b4c342f5433ebe591a1da77(bool prepared) { _mIsPreparedForDisplay = prepared; }

        public Dictionary<string, object> __n7c755af07bf07d49e6e2361b() { return _mGameContext; }

        public object __n080b7f877def42fe90731289() { object v; return _mGameContext.TryGetValue("party", out v) ? v : null; }

        public Dictionary<string, object> __na5b4ea356459799e7a686f0e() { object v; return _mGameContext.TryGetValue("rewards", out v) ? v as Dictionary<string, object> : null; }

        /// <summary>
        /// Lazily builds the track from the context "party" entry. If that entry is missing or is
        /// not a dictionary, nothing is cached and the lookup runs again on every call.
        /// </summary>
        public TutorialTrack __n8f11b05da785e43e713d0377()
        {
            if (_mImplicitFetcher == null)
            {
                Dictionary<string, object> party = __n080b7f877def42fe90731289() as Dictionary<string, object>;
                if (party != null) _mImplicitFetcher = DataManager.fej().__n8f11b05da785e43e713d0377(party);
            }
            return _mImplicitFetcher;
        }

        public void __n07589b8f4ca8f3637634d614(int points) { _mGameContext["points"] = points; }

        /// <summary>
        /// Changes two things: the context "time" and the oid itself, so the oid getter and the
        /// name fallback return the new string afterwards.
        /// </summary>
        public void __n83891d7fe85c33e52c8b4e58(string time) { _mGameContext["time"] = time; _mOidString = time; }
    }

    [Serializable]
    public sealed partial class SessionRecord
    {
        private string _mID;

        /// <summary>
        /// Holds the moment the pool expires, which the constructor sets to the local clock plus
        /// the lifetime. IsExpired, GetEndTime and getRaidOpenTime all read this value.
        /// </summary>
        private DateTime _mRandomQuestPoolCreationTime;

        private StageGroup _mParentGame;

        private int _mQuestPoolSize;

        private List<ChoiceRecord> _mPrototypeEntries;

        /// <summary>
        /// The sum of every parsed entry's "btl_mpl" value, worked out once during parsing.
        /// </summary>
        private ObscuredInt _mTotalActivationProbability;

        private ObscuredInt _mCurrentPoolSize;

        private StepTrigger _mDefaultQuestStep;

        private ObscuredInt _mPoolExpirationTime;

        /// <summary>
        /// Grows by the length of each results array passed to ApplyResults and is never lowered in
        /// this class.
        /// </summary>
        private int _mActiveQuestsOfThisPoolCount;

        private int _mTotalPrototypes;

        public SessionRecord(StageGroup parentGame, int poolSize, Dictionary<string, object>[] entries,
            int lifetimeSeconds)
        {
            _mParentGame = parentGame;
            _mQuestPoolSize = poolSize;
            __nc555eab45d08845ae9f10d45(entries);
            // Runs after parsing and uses DateTime.Now, not UTC. A negative lifetime gives a pool
            // that is already expired.
            _mRandomQuestPoolCreationTime = DateTime.Now.AddSeconds(lifetimeSeconds);
        }

        private Dictionary<string, object>[] _mEntries;

        private Dictionary<string, object> _mData = new Dictionary<string, object>();

        /// <summary>
        /// A null entries array becomes empty and null entries are skipped. Each remaining entry
        /// becomes a ChoiceRecord: "endless" as the kind, the "btl" ints as string ids, "btl_mpl"
        /// as the activation value, "upgrade", "btl_lpl" as the level requirement, and the "lost"
        /// flag.
        /// </summary>
        private void __nc555eab45d08845ae9f10d45(Dictionary<string, object>[] entries)
        {
            _mEntries = entries != null ? entries : new Dictionary<string, object>[0];
            _mPrototypeEntries = new List<ChoiceRecord>();
            int total = 0;
            for (int i = 0; i < _mEntries.Length; i++)
            {
                Dictionary<string, object> entry = _mEntries[i];
                if (entry == null) continue;
                int[] battles = DefaultOptions.stm(DefaultOptions.Get(entry, "btl"));
                // Turns battle ids such as 101 and 102 into "101" and "102", the form ChoiceRecord
                // stores.
                string[] ids = Array.ConvertAll<int, string>(battles, Convert.ToString);
                int damage = DefaultOptions.ToInt(DefaultOptions.Get(entry, "btl_mpl"));
                _mPrototypeEntries.Add(new ChoiceRecord(DefaultOptions.ToStr(entry, "endless"), ids, damage, DefaultOptions.ToInt(DefaultOptions.Get(entry, "upgrade")),
                    DefaultOptions.ToInt(DefaultOptions.Get(entry, "btl_lpl")), DefaultOptions.ToBool(DefaultOptions.Get(entry, "lost"))));
                // Entries with btl_mpl of 300 and 200 give a total of 500.
                total += damage;
            }
            // Both counts include only the non-null entries that were parsed, not the raw array
            // length.
            _mTotalPrototypes = _mPrototypeEntries.Count;
            _mTotalActivationProbability = (ObscuredInt)total;
            _mCurrentPoolSize = (ObscuredInt)_mPrototypeEntries.Count;
        }

        /// <summary>
        /// Reads _mData, which holds only what ApplyResults has merged in, so unknown keys resolve
        /// through DefaultOptions.ToInt on a missing value.
        /// </summary>
        private int DataInt(string key) { return DefaultOptions.ToInt(DefaultOptions.Get(_mData, key)); }

        public List<ChoiceRecord> getDatas() { return _mPrototypeEntries; }

        public StageGroup getStageGroup() { return _mParentGame; }

        public string __nffe679bb831c95b67dc17819() { return _mParentGame == null ? null : _mParentGame.GetId(); }

        public string getLobby() { return __nffe679bb831c95b67dc17819(); }

        public string getIconKey() { return __nffe679bb831c95b67dc17819(); }

        public string __ndbc1b4c900ffe48d575b5da5() { return _mID != null ? _mID : __nffe679bb831c95b67dc17819(); }

        public string __n01ba4719c80b6fe911b091a7() { return DefaultOptions.ToStr(_mData, "animation") != null ? DefaultOptions.ToStr(_mData, "animation") : __nffe679bb831c95b67dc17819(); }

        public int __n9652595f37edd08c51dfa265() { return _mQuestPoolSize; }

        /// <summary>
        /// Makes one StepTrigger per entry whose leader name resolves to a LevelConfig. The step id
        /// is the entry index, so indices skip over entries that fail the lookup, and the entry's
        /// level requirement is passed as the expected steps.
        /// </summary>
        public StepTrigger[] __n4d7b3ef7300acf70c892d832()
        {
            List<StepTrigger> monsters = new List<StepTrigger>();
            for (int i = 0; i < _mPrototypeEntries.Count; i++)
            {
                LevelConfig level = DataManager.fej().GetLevel(_mPrototypeEntries[i].getLeaderName());
                if (level != null) monsters.Add(new StepTrigger(level, i, _mPrototypeEntries[i].getLv(), 0));
            }
            return monsters.ToArray();
        }

        /// <summary>
        /// The merged "damageDealt" is added here and subtracted again in getHP: with a total of
        /// 500 and damageDealt 120, this gives 620 and getHP gives 500.
        /// </summary>
        public int getMaxHP() { return (int)_mTotalActivationProbability + DataInt("damageDealt"); }

        public int getHP() { return Math.Max(0, getMaxHP() - DataInt("damageDealt")); }

        /// <summary>
        /// Reports at least one tier even when the pool size is 0 or negative.
        /// </summary>
        public int getTiers() { return Math.Max(1, _mQuestPoolSize); }

        /// <summary>
        /// The stored "board" is zero-based; this returns it one-based.
        /// </summary>
        public int getCurrentBoard() { return DataInt("board") + 1; }

        /// <summary>
        /// Boards left, never below 1: a pool size of 5 with board 7 gives 1.
        /// </summary>
        public int getBoardHP() { return Math.Max(1, _mQuestPoolSize - DataInt("board")); }

        /// <summary>
        /// Counts entries whose level requirement is at or below the given level.
        /// </summary>
        public int getBoardByLobby(int level) { int count = 0; for (int i = 0; i < _mPrototypeEntries.Count; i++) if (_mPrototypeEntries[i].getLv() <= level) count++; return count; }

        /// <summary>
        /// The int.MaxValue start acts as a marker for no entries, which is reported as 0.
        /// </summary>
        public int getRaidRequiredLv() { int lv = int.MaxValue; for (int i = 0; i < _mPrototypeEntries.Count; i++) lv = Math.Min(lv, _mPrototypeEntries[i].getLv()); return lv == int.MaxValue ? 0 : lv; }

        public DateTime getRaidOpenTime() { return _mRandomQuestPoolCreationTime; }

        public DateTime GetEndTime() { return _mRandomQuestPoolCreationTime; }

        /// <summary>
        /// Expired from the stored moment onward, by the local clock. canRaid and
        /// __nef6cbd2161eaea7943ce8693 return the negation.
        /// </summary>
        public bool IsExpired() { return DateTime.Now >= _mRandomQuestPoolCreationTime; }

        public bool canRaid() { return !IsExpired(); }

        /// <summary>
        /// Pool size minus results applied, never below 0: a pool of 3 after 4 results gives 0.
        /// </summary>
        public int getRemainingRaidsToday() { return Math.Max(0, _mQuestPoolSize - _mActiveQuestsOfThisPoolCount); }

        public bool isCurrentHeroDarkTeamAffiliated() { return DefaultOptions.ToBool(DefaultOptions.Get(_mData, "dark")); }

        /// <summary>
        /// Parses the first support id of the given slot as an int. A slot past the end, or an
        /// empty id list, gives 0.
        /// </summary>
        public int getRewardTierDeckId(int slot) { return slot < _mPrototypeEntries.Count ? DefaultOptions.ToInt(_mPrototypeEntries[slot].getSupportCellList().Length > 0 ? _mPrototypeEntries[slot].getSupportCellList()[0] : "0") : 0; }

        public ItemCell[] getDiaryDatas()
        {
            // Takes the group's first reward tier, or an empty array when there is no group or no
            // tiers.
            List<ItemCell[]> rewards = _mParentGame == null ? null : _mParentGame.GetRewards();
            return rewards != null && rewards.Count > 0 ? rewards[0] : new ItemCell[0];
        }

        public void setTearNum(string value) { _mData["tear"] = value; }

        public bool __nef6cbd2161eaea7943ce8693() { return !IsExpired(); }

        public string GetCode() { return _mID != null ? _mID : __nffe679bb831c95b67dc17819(); }

        public string GetImageId() { return __nffe679bb831c95b67dc17819(); }

        public int GetSlot() { return _mQuestPoolSize; }

        public int GetOption() { return DataInt("option"); }

        public int GetUsedCount() { return _mActiveQuestsOfThisPoolCount; }

        /// <summary>
        /// Takes the larger of the parsed entry count and the pool size, so a pool of 5 with 3
        /// entries reports 5.
        /// </summary>
        public int GetTotalCount() { return Math.Max(_mTotalPrototypes, _mQuestPoolSize); }

        public int GetMaxCount() { return GetTotalCount(); }

        public int GetBaseLevel() { return DataInt("baseLevel"); }

        public int GetValueAt(int level) { return level >= 0 && level < _mPrototypeEntries.Count ? _mPrototypeEntries[level].getLv() : 0; }

        /// <summary>
        /// Looks up the entry at base level plus used count: a base of 1 with 2 used reads entry
        /// 3's level requirement, and an index out of range gives 0.
        /// </summary>
        public int GetCurrentValue() { return GetValueAt(GetBaseLevel() + GetUsedCount()); }

        /// <summary>
        /// Every array element counts toward the used total, nulls included, but only non-null
        /// dictionaries are merged. Later keys overwrite earlier ones, so two results that both set
        /// "board" leave the last value.
        /// </summary>
        public void ApplyResults(Dictionary<string, object>[] results)
        {
            if (results == null) return;
            _mActiveQuestsOfThisPoolCount += results.Length;
            for (int i = 0; i < results.Length; i++)
            {
                if (results[i] == null) continue;
                foreach (KeyValuePair<string, object> pair in results[i]) _mData[pair.Key] = pair.Value;
            }
        }
    }

    /// <summary>
    /// One pool entry. The activation and upgrade values are stored in obscured wrappers and cast
    /// back when read.
    /// </summary>
    [Serializable]
    public sealed class ChoiceRecord
    {
        private string[] _mIDs;

        private string _mKind;

        private ObscuredInt _mActivationProbability;

        private ObscuredInt _mUpgradeProbability;

        private int _mPlayerLevelRequirement;

        private bool _mCanCloneAtRuntime;

        public ChoiceRecord(string kind, string[] ids, int activationProbability, int upgradeProbability,
            int levelRequirement, bool canClone)
        {
            _mActivationProbability = (ObscuredInt) activationProbability;
            _mUpgradeProbability = (ObscuredInt) upgradeProbability;
            _mKind = kind;
            _mIDs = ids;
            _mPlayerLevelRequirement = levelRequirement;
            _mCanCloneAtRuntime = canClone;
        }

        public string getLeaderName() { return _mKind; }

        public int getLv() { return _mPlayerLevelRequirement; }

        /// <summary>
        /// Formats the activation value, which is the btl_mpl figure from parsing, as a decimal
        /// string.
        /// </summary>
        public string getMaxDamage() { return ((int)_mActivationProbability).ToString(); }

        /// <summary>
        /// Never returns null, so indexing after a Length check is enough.
        /// </summary>
        public string[] getSupportCellList() { return _mIDs != null ? _mIDs : new string[0]; }

        /// <summary>
        /// Returns the flag passed to the constructor as canClone, which SessionRecord fills from
        /// the entry's "lost" value.
        /// </summary>
        public bool isLost() { return _mCanCloneAtRuntime; }
    }

    /// <summary>
    /// An ordered list of members with several views on it. It keeps a fixed number of slot orders
    /// (id lists), an edit order, per-member hp, sp and skill-used state held parallel to Members
    /// by index, bonus multipliers, buff timers and a context dictionary. _mStepOn selects the
    /// active slot and is the default damage target.
    /// </summary>
    [Serializable]
    public sealed class TutorialTrack
    {
        public string mFetcherType;

        private List<TutorialStep> _mQuestSteps;

        private List<int>[] _mSubQuestFetcherStepOns;

        private List<int> _mStepsCleared;

        private List<int> _mStepCompleted;

        private List<float> _mStepProgress;

        private List<float> _mStepMaximumProgress;

        private ObscuredInt[] _mStepProgressMultiplications;

        private ObscuredBool[] _mPendingRewardCounterStepIncludeds;

        private TutorialStep[] _mMultiStepQuests;

        private string[] _mSubFetcherIDs;

        private float[] _mSubFetcherProgresses;

        private StepWeights _mMasterSummary;

        private ObscuredFloat _mSimpleSummaryTotalProgress;

        private int _mStepOn;

        private int _mCumulatedActiveQuests;

        private Dictionary<string, int> _mStepIndexOfSubQuestTargets;

        private int _mFoundActiveActiveSubQuests;

        private int _mActiveStepCount;

        private bool _mHasCounterUpdated;

        private float _mCounterUpdateTimeElapsed;

        private int _mTotalBountyValue;

        private int _mBountyEntityActorIndex;

        private int _mBountyEntityActors;

        private int _mEntityCompletedID;

        private bool _mCompleted;

        private bool _mIsStepProgressAutoComplete;

        private string _mActiveSubFetchers;

        private ObscuredFloat _mSinceLastConstantPointsReward;

        private ObscuredFloat _mCounterStepRewardRatio;

        private ObscuredFloat _mCounterStepRewardDelta;

        private ObscuredFloat _mCounterStepRewardPeriod;

        private ObscuredInt _mCounterStepRewardPoints;

        private string _mSubFetcherLiveProgressesDisplay;

        private string _mManualUpdateStepProgressDisplay;

        private int _mTotalRewardedPlayerCount;

        private string _mMultiStepsClearedDisplay;

        private int _mInventoryDamageOwner;

        private int _mInventoryDamageItemIndex;

        private ObscuredInt _mLastStepConfirmed;

        private ObscuredFloat[] _mCounterStepRewardRatios;

        private StepSchedule _mPendingRewardSummary;

        public TutorialTrack(List<TutorialStep> questSteps)
        {
            _mActiveStepCount = 0;
            _mTotalBountyValue = 0;
            _mBountyEntityActorIndex = 0;
            // Gets its value from EmbeddedResourceLoader.bxn at construction; no other member of
            // this class writes the field.
            _mTotalRewardedPlayerCount = EmbeddedResourceLoader.bxn(123859);
            _mInventoryDamageOwner = 0;
            _mInventoryDamageItemIndex = 0;
            _mQuestSteps = questSteps;
            // The slot count is fixed here and never changes afterwards. The lists inside start
            // null and are created on first access through SlotOrders.
            _mSubQuestFetcherStepOns = new List<int>[EmbeddedResourceLoader.bxn(123871)];
            _mStepIndexOfSubQuestTargets = new Dictionary<string, int>();
            _mStepsCleared = new List<int>();
        }

        /// <summary>
        /// Created on demand. Entry i belongs to Members[i], and EnsureState pads the list when
        /// members are added.
        /// </summary>
        private List<float> Hp { get { if (_mStepProgress == null) _mStepProgress = new List<float>(); return _mStepProgress; } }

        private List<float> Sp { get { if (_mStepMaximumProgress == null) _mStepMaximumProgress = new List<float>(); return _mStepMaximumProgress; } }

        private Dictionary<string, float> _mBuffTimes = new Dictionary<string, float>();

        private Dictionary<string, float> _mBonuses = new Dictionary<string, float>();

        private Dictionary<string, object> _mContext = new Dictionary<string, object>();

        private bool[] _mSkillUsed;

        /// <summary>
        /// Multiplies every sp change made through AddSp. It defaults to 1 and is set by
        /// __n13001c8b44cc1650b12027f4.
        /// </summary>
        private float _mSpeed = 1f;

        /// <summary>
        /// Swaps a null list, including one handed to the constructor, for an empty one, so every
        /// member access below can skip null checks.
        /// </summary>
        private List<TutorialStep> Members { get { if (_mQuestSteps == null) _mQuestSteps = new List<TutorialStep>(); return _mQuestSteps; } }

        /// <summary>
        /// StepList copies the members, so changing the result does not change this track. The List
        /// getters below return the live list itself.
        /// </summary>
        public StepList GetSteps() { return new StepList(Members); }

        public List<TutorialStep> getHeroes() { return Members; }

        public List<TutorialStep> getAllQuests() { return Members; }

        public List<TutorialStep> GetDefaultSteps() { return Members; }

        public List<TutorialStep> __ne52d9c508c502347344d8c07() { return Members; }

        public TutorialStep[] __n3dae53a9e8006ebb10e79532() { return Members.ToArray(); }

        public TutorialStep[] getBoardCharacterArray() { return Members.ToArray(); }

        public TutorialStep[] GetEntries() { return Members.ToArray(); }

        public bool Contains(TutorialStep step) { return __n8411fbeb6f7a0d0cba9595af(step); }

        public int __nf9b5224f2092c2aa2529e675(TutorialStep step) { return Members.IndexOf(step); }

        /// <summary>
        /// A linear scan that returns the first non-null member whose getId matches. getId prefers
        /// the uid and falls back to the template id.
        /// </summary>
        public TutorialStep GetStepById(int id) { for (int i = 0; i < Members.Count; i++) if (Members[i] != null && Members[i].getId() == id) return Members[i]; return null; }

        public TutorialStep GetStep(int id) { return GetStepById(id); }

        public TutorialStep findHero(int id) { return GetStepById(id); }

        public TutorialStep getQuest(int id) { return GetStepById(id); }

        public TutorialStep __n9d1e0e2d9459d06523ad13e2(int id) { return GetStepById(id); }

        public List<int> ToIdList(List<TutorialStep> steps)
        {
            List<int> ids = new List<int>();
            if (steps != null) for (int i = 0; i < steps.Count; i++) if (steps[i] != null) ids.Add(steps[i].getId());
            return ids;
        }

        /// <summary>
        /// A count of 0 or less returns every id; 5 members with a count of 3 give the first three
        /// ids in member order.
        /// </summary>
        public List<int> GetStepIds(int count)
        {
            List<int> ids = ToIdList(Members);
            return count > 0 && ids.Count > count ? ids.GetRange(0, count) : ids;
        }

        /// <summary>
        /// Keeps members whose GetState equals the argument, then converts them to ids.
        /// </summary>
        public List<int> getAllQuestIds(int guild) { List<TutorialStep> found = new List<TutorialStep>(); for (int i = 0; i < Members.Count; i++) if (Members[i] != null && Members[i].GetState() == guild) found.Add(Members[i]); return ToIdList(found); }

        /// <summary>
        /// Removes the member and the Hp and Sp entries at the same index so the parallel lists
        /// stay aligned. It then drops the id from every slot order; List.Remove drops only the
        /// first match in each slot.
        /// </summary>
        public void __nef6cbd2161eaea7943ce8693(TutorialStep step)
        {
            int index = Members.IndexOf(step);
            if (index < 0) return;
            Members.RemoveAt(index);
            if (index < Hp.Count) Hp.RemoveAt(index);
            if (index < Sp.Count) Sp.RemoveAt(index);
            for (int s = 0; s < SlotOrders.Length; s++) SlotOrders[s].Remove(step.getId());
        }

        /// <summary>
        /// Membership is judged by the slot orders, not by Members, so a member placed in no slot
        /// returns false.
        /// </summary>
        public bool __n8411fbeb6f7a0d0cba9595af(TutorialStep step)
        {
            if (step == null) return false;
            for (int s = 0; s < SlotOrders.Length; s++) if (SlotOrders[s].Contains(step.getId())) return true;
            return false;
        }

        /// <summary>
        /// Fills any null slot on every read, so callers can index any slot in range without a null
        /// check.
        /// </summary>
        private List<int>[] SlotOrders
        {
            get
            {
                for (int s = 0; s < _mSubQuestFetcherStepOns.Length; s++) if (_mSubQuestFetcherStepOns[s] == null) _mSubQuestFetcherStepOns[s] = new List<int>();
                return _mSubQuestFetcherStepOns;
            }
        }

        /// <summary>
        /// A slot out of range gets a throwaway empty list, so anything added to it is lost.
        /// </summary>
        private List<int> Slot(int slot) { return slot >= 0 && slot < SlotOrders.Length ? SlotOrders[slot] : new List<int>(); }

        public List<int> GetSlotOrder(int slot) { return Slot(slot); }

        /// <summary>
        /// The only slot reader that copies; the other slot getters return the live list.
        /// </summary>
        public List<int> GetSavedOrder(int slot) { return new List<int>(Slot(slot)); }

        public List<int> __nf299791cddd3d6664f667084(int slot) { return Slot(slot); }

        public List<int> __n426e75c2b5c719ae46005abc(int slot) { return Slot(slot); }

        public int __nab897fbdedfa502b2d839b6a(int slot) { return Slot(slot).Count; }

        public bool __n25dfd29c09617dcc9852281c(int slot) { return Slot(slot).Count == 0; }

        /// <summary>
        /// Copies the ids, so later edits to the caller's array do not leak in. A null array gives
        /// an empty slot, and a slot out of range is ignored.
        /// </summary>
        public void SetSlotOrder(int slot, int[] ids)
        {
            if (slot < 0 || slot >= SlotOrders.Length) return;
            SlotOrders[slot] = new List<int>(ids != null ? ids : new int[0]);
        }

        public void SetSlotGroups(List<int>[] groups)
        {
            // Copies only as far as the shorter of the two arrays. Slots past groups.Length keep
            // their old order, and a null group clears its slot.
            for (int s = 0; s < SlotOrders.Length && groups != null && s < groups.Length; s++) SlotOrders[s] = groups[s] == null ? new List<int>() : new List<int>(groups[s]);
        }

        public void __neb276f7a3082b165e4ebb968(object[] slots)
        {
            // Each raw slot value is converted to ints by DefaultOptions.stm before it is copied
            // in.
            for (int s = 0; s < SlotOrders.Length && slots != null && s < slots.Length; s++) SlotOrders[s] = new List<int>(DefaultOptions.stm(slots[s]));
        }

        /// <summary>
        /// Makes a deep copy for backups. RestoreSlotOrders copies again on the way back, so the
        /// backup and the live orders never share lists.
        /// </summary>
        public List<int>[] GetSlotOrders()
        {
            List<int>[] copy = new List<int>[SlotOrders.Length];
            for (int s = 0; s < copy.Length; s++) copy[s] = new List<int>(SlotOrders[s]);
            return copy;
        }

        public void RestoreSlotOrders(List<int>[] backup) { SetSlotGroups(backup); }

        /// <summary>
        /// All four setters below write the same index, which GetActiveSteps uses as the active
        /// slot and the single-argument damage call uses as its target.
        /// </summary>
        public void SetCurrentSlot(int slot) { _mStepOn = slot; }

        public void SetStartIndex(int slot) { _mStepOn = slot; }

        public void __n9dcf97a184f32623d11a7312(int slot) { _mStepOn = slot; }

        public void __n27c24fcb8474773e2af799d0(int slot) { _mStepOn = slot; }

        public int __n21b307391d037faa2db9418c() { return _mStepOn; }

        public TutorialStep GetSlotStep(int i, int slot)
        {
            List<int> order = Slot(slot);
            return i >= 0 && i < order.Count ? GetStepById(order[i]) : null;
        }

        /// <summary>
        /// Returns the members listed in the active slot, in slot order, skipping ids that no
        /// longer resolve. An empty or out-of-range slot returns every member.
        /// </summary>
        public TutorialStep[] GetActiveSteps()
        {
            List<int> order = Slot(_mStepOn);
            if (order.Count == 0) return Members.ToArray();
            List<TutorialStep> active = new List<TutorialStep>();
            for (int i = 0; i < order.Count; i++) { TutorialStep m = GetStepById(order[i]); if (m != null) active.Add(m); }
            return active.ToArray();
        }

        /// <summary>
        /// _mStepsCleared holds the edit order as a list of ids, and every getter and setter copies
        /// it.
        /// </summary>
        public List<int> GetEditOrder() { return new List<int>(_mStepsCleared); }

        public void SetEditOrder(int[] ids) { _mStepsCleared = new List<int>(ids != null ? ids : new int[0]); }

        public void RestoreEditOrder(List<int> ids) { _mStepsCleared = ids == null ? new List<int>() : new List<int>(ids); }

        /// <summary>
        /// Rebuilds Members with the edit-order members first, then the rest in their current
        /// order. With members 1, 2, 3 and an edit order of 3, 1, the result is 3, 1, 2.
        /// </summary>
        public void ApplyEditOrder()
        {
            List<TutorialStep> ordered = new List<TutorialStep>();
            for (int i = 0; i < _mStepsCleared.Count; i++) { TutorialStep m = GetStepById(_mStepsCleared[i]); if (m != null) ordered.Add(m); }
            for (int i = 0; i < Members.Count; i++) if (!ordered.Contains(Members[i])) ordered.Add(Members[i]);
            _mQuestSteps = ordered;
        }

        public TutorialStep GetEditStep(int i) { return i >= 0 && i < _mStepsCleared.Count ? GetStepById(_mStepsCleared[i]) : null; }

        public void SortBy(string key)
        {
            // Any unknown key sorts by ascending id. List.Sort is not stable, and the grade and
            // name comparers have no id tie-break.
            if (key == "level") Members.Sort(ByLevel);
            else if (key == "grade") Members.Sort(ByGrade);
            else if (key == "name") Members.Sort(ByName);
            else if (key == "attack") Members.Sort(ByAttack);
            else if (key == "healRatio") Members.Sort(ByHealRatio);
            else if (key == "hpRatio") Members.Sort(ByHpRatio);
            else Members.Sort(ById);
        }

        // the stats as the status panel shows them under these keys (DFPartyStat.__n341d5a280d9c5b4ee1ddfed4(TutorialStep))
        private static int ByAttack(TutorialStep a, TutorialStep b) { return Higher(a.__necb43e37e6d9a1fe4ea61cb8(), b.__necb43e37e6d9a1fe4ea61cb8(), a, b); }

        private static int ByHealRatio(TutorialStep a, TutorialStep b) { return Higher(a.__nf0d945d170deefb36bf8b325(), b.__nf0d945d170deefb36bf8b325(), a, b); }

        private static int ByHpRatio(TutorialStep a, TutorialStep b) { return Higher(a.__n7bbf3d30ce40a6175e078d7e(), b.__n7bbf3d30ce40a6175e078d7e(), a, b); }

        // highest first; equals in the order obtained, whichever sort came before
        private static int Higher(int x, int y, TutorialStep a, TutorialStep b) { return x != y ? y.CompareTo(x) : ById(a, b); }

        /// <summary>
        /// Highest level first; equal levels fall back to ascending id through Higher.
        /// </summary>
        private static int ByLevel(TutorialStep a, TutorialStep b) { return Higher(a.GetLevel(), b.GetLevel(), a, b); }

        /// <summary>
        /// Compares grades the other way round, so the highest grade comes first.
        /// </summary>
        private static int ByGrade(TutorialStep a, TutorialStep b) { return b.__n4d7b3ef7300acf70c892d832().CompareTo(a.__n4d7b3ef7300acf70c892d832()); }

        /// <summary>
        /// The ordinal comparison is case-sensitive and puts all capitals before lowercase, so
        /// "Zed" sorts before "amy".
        /// </summary>
        private static int ByName(TutorialStep a, TutorialStep b) { return string.Compare(a.GetName(), b.GetName(), StringComparison.Ordinal); }

        private static int ById(TutorialStep a, TutorialStep b) { return a.getId().CompareTo(b.getId()); }

        /// <summary>
        /// The highest member level, or 0 when the track is empty.
        /// </summary>
        public int GetLevel() { int level = 0; for (int i = 0; i < Members.Count; i++) level = Mathf.Max(level, Members[i].GetLevel()); return level; }

        public int __n4a64a107f0cb32536e5bce6c() { return Members.Count; }

        /// <summary>
        /// Reads the first member's ratio as set by __ne7cf46a078fed4fafd0b5e3a, or 0 with no
        /// members.
        /// </summary>
        public float GetLevelProgress() { return Members.Count == 0 ? 0f : Members[0].__n2f0fd1e89b8de1d57292742e(); }

        /// <summary>
        /// A context "name" wins whenever the key exists; a non-string value there gives null.
        /// Without it, the first member's name is used, and an empty string when there are no
        /// members.
        /// </summary>
        public string GetName() { object name; return _mContext.TryGetValue("name", out name) ? name as string : (Members.Count > 0 ? Members[0].GetName() : string.Empty); }

        /// <summary>
        /// The highest rarity among members, through each member's profile.
        /// </summary>
        public int GetRankIndex() { int best = 0; for (int i = 0; i < Members.Count; i++) best = Mathf.Max(best, Members[i].GetRarity()); return best; }

        /// <summary>
        /// Sums over the active slot only, so members outside it add nothing to these totals.
        /// </summary>
        private float Sum(Func<TutorialStep, int> read) { float total = 0f; TutorialStep[] active = GetActiveSteps(); for (int i = 0; i < active.Length; i++) total += read(active[i]); return total; }

        public float GetPid() { return Sum(Pid); }

        private static int Pid(TutorialStep m) { return m.__n7bbf3d30ce40a6175e078d7e(); }

        public float GetSession() { return Sum(Session); }

        private static int Session(TutorialStep m) { return m.__n681952bf0a0f7ca811b5e07c(); }

        public float GetBook() { return Sum(Book); }

        private static int Book(TutorialStep m) { return m.__necb43e37e6d9a1fe4ea61cb8(); }

        public float GetTicket() { return Sum(Ticket); }

        private static int Ticket(TutorialStep m) { return m.__n07589b8f4ca8f3637634d614(); }

        public float GetGame() { return Sum(Game); }

        private static int Game(TutorialStep m) { return m.__nf0d945d170deefb36bf8b325(); }

        public float GetPack() { return Sum(Pack); }

        private static int Pack(TutorialStep m) { return m.__n2e79bce0ab075da3ea0aaa8a(); }

        /// <summary>
        /// Adds each active member's stat for the key, as scaled by grade in TutorialStep.
        /// </summary>
        public float GetValue(string key) { float total = 0f; TutorialStep[] active = GetActiveSteps(); for (int i = 0; i < active.Length; i++) total += active[i].__naebd54197f941f2940dc67e5(key); return total; }

        /// <summary>
        /// Returns 0 for an index out of range or a null member, which also seeds a padded Hp entry
        /// at 0.
        /// </summary>
        private int MaxHp(int i) { return i >= 0 && i < Members.Count && Members[i] != null ? Members[i].maxHealth() : 0; }

        /// <summary>
        /// Pads Hp with each new member's max health at the matching index and Sp with 0, and
        /// rebuilds the skill flags whenever their length differs from Members. Adding one member
        /// therefore clears every skill-used flag, while existing hp and sp values are kept.
        /// </summary>
        private void EnsureState()
        {
            while (Hp.Count < Members.Count) Hp.Add(MaxHp(Hp.Count));
            while (Sp.Count < Members.Count) Sp.Add(0f);
            if (_mSkillUsed == null || _mSkillUsed.Length != Members.Count) _mSkillUsed = new bool[Members.Count];
        }

        public int __ne422890f83df8359158dde7b(int i) { return MaxHp(i); }

        /// <summary>
        /// Health is stored as a float and truncated here, so 12.9 reads as 12.
        /// </summary>
        public int __n843c31b0edd6b40adaecd13c(int i) { EnsureState(); return i >= 0 && i < Hp.Count ? (int)Hp[i] : 0; }

        public int GetMemberState(int i) { return __n843c31b0edd6b40adaecd13c(i); }

        public int[] __necf588d27e7d26b5a05e4eef() { EnsureState(); int[] hp = new int[Hp.Count]; for (int i = 0; i < hp.Length; i++) hp[i] = (int)Hp[i]; return hp; }

        /// <summary>
        /// True once the gauge reaches 100, the ceiling that AddSp clamps to.
        /// </summary>
        public bool __n79c2a5503350b435a0038d95(int i) { return __nb9540e7f07b10cab6fdfd23c(i) >= 100f; }

        public bool IsMemberDead(int i) { return __n02f4d0509942c6181f37f081(i); }

        public bool IsSkipped(int i) { return __n02f4d0509942c6181f37f081(i); }

        /// <summary>
        /// False as soon as any member has health above 0. An empty track returns false rather than
        /// counting as all down.
        /// </summary>
        public bool __n92de4f26e58b78f2326b1093()
        {
            EnsureState();
            for (int i = 0; i < Hp.Count; i++) if (Hp[i] > 0f) return false;
            return Hp.Count > 0;
        }

        public float __nb9540e7f07b10cab6fdfd23c(int i) { EnsureState(); return i >= 0 && i < Sp.Count ? Sp[i] : 0f; }

        public float __n77adfc95029e73b173f60e55(int i) { return __n843c31b0edd6b40adaecd13c(i); }

        public bool __n02f4d0509942c6181f37f081(int i) { return __n843c31b0edd6b40adaecd13c(i) <= 0f; }

        public bool __n9ddee67f21f22b7d7795f6f6(int i) { EnsureState(); return i >= 0 && i < _mSkillUsed.Length && _mSkillUsed[i]; }

        /// <summary>
        /// Empties the gauge and marks the skill as used. The flag is cleared again only by the two
        /// reset methods below or by EnsureState rebuilding the array.
        /// </summary>
        public void UseSkill(int i) { EnsureState(); if (i >= 0 && i < Sp.Count) { Sp[i] = 0f; _mSkillUsed[i] = true; } }

        /// <summary>
        /// The amount is scaled by _mSpeed before clamping: at speed 1.5, a gauge of 90 plus 10
        /// gives 105, which clamps to 100. A negative amount drains the gauge.
        /// </summary>
        public void AddSp(int i, float amount) { EnsureState(); if (i >= 0 && i < Sp.Count) Sp[i] = Mathf.Clamp(Sp[i] + amount * _mSpeed, 0f, 100f); }

        /// <summary>
        /// Healing never goes past current max health.
        /// </summary>
        public void __n1fe99f1f78a1d73ef3e7a6f9(int i, int amount) { EnsureState(); if (i >= 0 && i < Hp.Count) Hp[i] = Mathf.Min(MaxHp(i), Hp[i] + amount); }

        public void __n36137e914a7dc19b93434096(int amount) { __n36137e914a7dc19b93434096(amount, _mStepOn); }

        /// <summary>
        /// The defense bonus cuts the damage taken: 100 damage with defense 0.25 removes 75. Health
        /// never drops below 0.
        /// </summary>
        public void __n36137e914a7dc19b93434096(int amount, int i) { EnsureState(); if (i >= 0 && i < Hp.Count) Hp[i] = Mathf.Max(0f, Hp[i] - amount * (1f - Bonus("defense"))); }

        /// <summary>
        /// The member's stat from __n7bbf3d30ce40a6175e078d7e is raised by the power bonus: 200
        /// with power 0.1 gives 220.
        /// </summary>
        public int __nb78167cb0250ed250cfae441(int i) { return i >= 0 && i < Members.Count ? (int)(Members[i].__n7bbf3d30ce40a6175e078d7e() * (1f + Bonus("power"))) : 0; }

        /// <summary>
        /// Adds up the hits and element values and applies the sum to member i, where defense
        /// reduces it. The member gains 10 sp, or 15 against a boss, before speed scaling. The raw
        /// sum is returned and, on a finishing blow, added to the bounty total.
        /// </summary>
        public int __nbe09b0ecdafb69ffca8464eb(int[] hits, Dictionary<string, int> elements, bool boss, int i, bool counts, bool finishing)
        {
            int total = 0;
            if (hits != null) for (int h = 0; h < hits.Length; h++) total += hits[h];
            if (elements != null) foreach (int value in elements.Values) total += value;
            __n36137e914a7dc19b93434096(total, i);
            AddSp(i, 10f + (boss ? 5f : 0f));
            if (finishing) _mTotalBountyValue += total;
            return total;
        }

        public int __n356b8eaab7a7e25e347266a8(int source, object names, int cells)
        {
            // Output power times the cell count, with at least one cell, raised by the heal bonus:
            // 220 × 2 cells × 1.2 gives 528.
            return (int)(__nb78167cb0250ed250cfae441(source) * Mathf.Max(1, cells) * (1f + Bonus("heal")));
        }

        public int __n080b7f877def42fe90731289(int source, object names, int cells)
        {
            return __nb78167cb0250ed250cfae441(source) * Mathf.Max(1, cells);
        }

        /// <summary>
        /// The drain goes through AddSp, so speed scales it. Returns true when the gauge is left
        /// empty.
        /// </summary>
        public bool __n87cf0485a965650b3ff1c6f5(float draining, int i)
        {
            AddSp(i, -draining);
            return __nb9540e7f07b10cab6fdfd23c(i) <= 0f;
        }

        public int __n1e1c23afd51f18678fc3ecfe() { return _mStepOn; }

        public string __n1f18d650d205d71d934c3646(int i) { return i >= 0 && i < Members.Count ? Members[i].__n36a9e7f1c95b82ffb99743e0() : null; }

        public void __n13001c8b44cc1650b12027f4(float speed) { _mSpeed = speed; }

        /// <summary>
        /// Rewrites the targets array in place. With findNext, each target moves forward past
        /// downed members, but not past i plus the member count. The result then wraps modulo the
        /// count or is clamped: with 4 members, a target of 5 becomes 1 when wrapping and 3 when
        /// clamped, and -1 wraps to 3.
        /// </summary>
        public void GetDistanceToPos(int[] targets, Dictionary<string, int> positions, bool nearest, int i, bool findNext, bool wrap)
        {
            if (targets == null || targets.Length == 0) return;
            int count = Members.Count;
            for (int t = 0; t < targets.Length; t++)
            {
                int target = targets[t];
                if (findNext) while (count > 0 && __n02f4d0509942c6181f37f081(((target % count) + count) % count) && target < i + count) target++;
                targets[t] = count > 0 ? (wrap ? ((target % count) + count) % count : Mathf.Clamp(target, 0, count - 1)) : target;
            }
        }

        /// <summary>
        /// Always clears the skill flags; health and gauge are reset only when their switches are
        /// set.
        /// </summary>
        public void __n8155675d252720b1ca30eca6(bool restoreHp, bool resetSp)
        {
            EnsureState();
            for (int i = 0; i < Members.Count; i++)
            {
                if (restoreHp) Hp[i] = MaxHp(i);
                if (resetSp) Sp[i] = 0f;
                _mSkillUsed[i] = false;
            }
        }

        public void __nc09dd51e98f807bbf4e1608c() { _mBuffTimes.Clear(); }

        public void __n90921365237b891815d1bba3()
        {
            EnsureState();
            for (int i = 0; i < Sp.Count; i++) Sp[i] = 0f;
            for (int i = 0; i < _mSkillUsed.Length; i++) _mSkillUsed[i] = false;
        }

        public void __n6f9c67eca1b461dd2b9d1d47() { EnsureState(); for (int i = 0; i < Hp.Count; i++) Hp[i] = MaxHp(i); }

        /// <summary>
        /// Lowers any health above the current maximum, for example after a bonus or level change
        /// reduced max health, and never raises it.
        /// </summary>
        public void __necb43e37e6d9a1fe4ea61cb8()
        {
            EnsureState();
            for (int i = 0; i < Hp.Count; i++) Hp[i] = Mathf.Min(Hp[i], MaxHp(i));
        }

        /// <summary>
        /// Stores the stage in the context, then clamps health as the overload above does.
        /// </summary>
        public void __necb43e37e6d9a1fe4ea61cb8(object stageData)
        {
            _mContext["stage"] = stageData;
            __necb43e37e6d9a1fe4ea61cb8();
        }

        public void __n0b4c14f59eb1ee3364b19cd8() { _mContext["mode"] = "normal"; }

        public void __n0da8535d16484edc2b956f76() { _mContext["mode"] = "special"; }

        public void __n0356de000a28a7798a3e9289() { _mContext.Remove("mode"); }

        public void __nb66a097e998ed718a95d7da0(int turn) { _mCumulatedActiveQuests = turn; }

        /// <summary>
        /// Overwrites all four bonuses together; Bonus reads them as fractions, so 0.2 means +20%.
        /// </summary>
        public void __n1b696403d8982756c236afbc(float heal, float power, float speed, float defense)
        {
            _mBonuses["heal"] = heal;
            _mBonuses["power"] = power;
            _mBonuses["speed"] = speed;
            _mBonuses["defense"] = defense;
        }

        /// <summary>
        /// A missing key gives 0, so every 1 + Bonus multiplier stays at 1 until the setter above
        /// has run.
        /// </summary>
        private float Bonus(string key) { float v; return _mBonuses.TryGetValue(key, out v) ? v : 0f; }

        public bool __nd8ffb41f9785cc166ba6d923() { return Bonus("power") > 0f; }

        public float __naebd54197f941f2940dc67e5() { return 1f + Bonus("power"); }

        public float __n7c755af07bf07d49e6e2361b() { return 1f + Bonus("power"); }

        public float __n7bbf3d30ce40a6175e078d7e(string key) { return 1f + Bonus(key); }

        public float __nc9fa0f374b0817113c811bd1() { return Bonus("critical"); }

        /// <summary>
        /// Each grade adds 10%: grade 3 gives 1.3.
        /// </summary>
        public float __nf28d714f2fcaedaf89eea0b3(int grade) { return 1f + 0.1f * grade; }

        /// <summary>
        /// A null key or an unknown key gives 0, which HasBonusBuffs treats as not active.
        /// </summary>
        public float GetStatusTime(string key) { float v; return key != null && _mBuffTimes.TryGetValue(key, out v) ? v : 0f; }

        public float GetFirstBuffTime() { return GetStatusTime("buff1"); }

        public float GetSecondBuffTime() { return GetStatusTime("buff2"); }

        public float GetThirdBuffTime() { return GetStatusTime("buff3"); }

        public float GetFourthBuffTime() { return GetStatusTime("buff4"); }

        public float GetFifthBuffTime() { return GetStatusTime("buff5"); }

        public float GetExtraTime() { return GetStatusTime("extra"); }

        public float GetFirstBonusTime() { return GetStatusTime("bonus1"); }

        public float GetSecondBonusTime() { return GetStatusTime("bonus2"); }

        public bool HasBonusBuffs() { return GetFirstBonusTime() > 0f || GetSecondBonusTime() > 0f; }

        /// <summary>
        /// Unlike StepRecord's Ctx, this uses the current culture's ToString, so a stored float may
        /// print with a comma on some locales.
        /// </summary>
        private string Ctx(string key) { object v; return _mContext.TryGetValue(key, out v) && v != null ? v.ToString() : null; }

        public void __nbeead77994cf573341ec17b5(string name) { _mContext["name"] = name; }

        public string __n68aa2e2ee5dff96e3355e6c7() { return GetName(); }

        public void __n5d9ae980408df9325fbc46da(string key, int level) { _mContext["key"] = key; _mContext["level"] = level; }

        public string __nb8c9e440ead3ddaccf7cc7e8() { return Ctx("key"); }

        public string __nc1ac839fb7714c91881047d6() { return Ctx("event"); }

        public string __n39cc92c170c478c2de707cba() { return Ctx("token"); }

        public string __n17564af7f02d007fde572f14() { return Ctx("collection"); }

        public void SetCollection(string name) { _mContext["collection"] = name; }

        /// <summary>
        /// The level is stored as an int, read back through its string form and converted by
        /// DefaultOptions.ToInt.
        /// </summary>
        public int __nad9ae260ecf269e84d4fa79c() { return DefaultOptions.ToInt(Ctx("level")); }

        public int __n4453bce9f539534b4ec33ab5() { return DefaultOptions.ToInt(Ctx("entry")); }

        public int __n7cb7c4547cf2653590d7a9ac() { return DefaultOptions.ToInt(Ctx("cost")); }

        public int __na4189a3ea2a3a65ff645917d() { return _mCumulatedActiveQuests; }

        public float __na21b15937d09462bef92a1f7() { return _mCounterUpdateTimeElapsed; }

        public bool __ne1f45a611e007e297bc0ed3e() { return Ctx("event") != null; }

        public int __n55fa5810fbb2760e86d57852() { return _mStepOn; }

        public int __n57919815ac602d27936064c4() { return Members.Count; }

        public int __n8f11b05da785e43e713d0377() { return Members.Count; }

        public void __n4d018a81b2c2cb4735b254bc(object transaction) { _mContext["transaction"] = transaction; }

        public void __ne77b9a9ae9e30b0dbdb6f510(int cost) { _mContext["cost"] = cost; }

        public void __n29fc79494a0048a5dce25209(string token) { _mContext["token"] = token; }

        public void __nc54843d96be93da72d880078(List<int> positions, List<float> left, List<float> right)
        {
            _mContext["positions"] = positions;
            _mContext["sliderLeft"] = left;
            _mContext["sliderRight"] = right;
        }

        /// <summary>
        /// Sets the step count and resets the same counter that GetProgress, SetProgress and
        /// __nb66a097e998ed718a95d7da0 share.
        /// </summary>
        public void Prepare(int steps) { _mActiveStepCount = steps; _mCumulatedActiveQuests = 0; }

        public int GetProgress() { return _mCumulatedActiveQuests; }

        public void SetProgress(int progress) { _mCumulatedActiveQuests = progress; }

        public void SetStatus(int status) { _mEntityCompletedID = status; }

        /// <summary>
        /// Gives the member's WaveData, which TutorialStep looks up and caches, or null for an
        /// index out of range.
        /// </summary>
        private WaveData Skill(int i) { return i >= 0 && i < Members.Count ? Members[i].__n02f4d0509942c6181f37f081() : null; }

        /// <summary>
        /// A member counts as physical when it has no skill type or its type equals the first
        /// OutKeys entry.
        /// </summary>
        public bool getPhysicalDamage(int i) { string type = i >= 0 && i < Members.Count ? Members[i].getSkillValidType() : null; return type == null || type == GameConfig.OutKeys[0]; }

        public int[] getDamageValueArray(int i, string[] keys, int level)
        {
            int[] values = new int[keys == null ? 0 : keys.Length];
            WaveData skill = Skill(i);
            int attack = __nb78167cb0250ed250cfae441(i);
            // Every key gets the same value: output power times the skill's first coefficient,
            // floored at 0.01. With power 220 and a coefficient of 1.5, each value is 330; without
            // a skill, it is the power itself.
            for (int k = 0; k < values.Length; k++) values[k] = (int)(attack * (skill == null ? 1f : Mathf.Max(0.01f, skill.__n9652595f37edd08c51dfa265(level, 0))));
            return values;
        }

        public Dictionary<string, int> getStatusValuesDictionary(int i, string[] keys, int level)
        {
            Dictionary<string, int> values = new Dictionary<string, int>();
            WaveData skill = Skill(i);
            // Each key's grade-scaled stat times the skill's second coefficient. Without a skill
            // every value is 0, and an invalid index or null keys give an empty dictionary.
            if (keys != null && i >= 0 && i < Members.Count) for (int k = 0; k < keys.Length; k++) values[keys[k]] = (int)(Members[i].__naebd54197f941f2940dc67e5(keys[k]) * (skill == null ? 0f : skill.__n9652595f37edd08c51dfa265(level, 1)));
            return values;
        }

        /// <summary>
        /// Turns a percentage into a fraction: 25 becomes 0.25.
        /// </summary>
        public float getAbsorbRateByPercent(int i) { WaveData skill = Skill(i); return skill == null ? 0f : skill.__n8f11b05da785e43e713d0377() / 100f; }
    }

    /// <summary>
    /// A list copy of steps that converts implicitly to an array, with null passed through as null.
    /// </summary>
    [Serializable]
    public sealed class StepList : List<TutorialStep>
    {
        public StepList(IEnumerable<TutorialStep> steps) : base(steps)
        {
        }

        public static implicit operator TutorialStep[](StepList list)
        {
            return list == null ? null : list.ToArray();
        }
    }

    /// <summary>
    /// Base for steps and triggers that only carries a board position; both getters return the same
    /// value.
    /// </summary>
    [Serializable]
    public class StepBase
    {
        public StepBase()
        {
        }

        private UnityEngine.Vector2 _boardPosition;

        public void SetBoardPosition(UnityEngine.Vector2 position) { _boardPosition = position; }

        public UnityEngine.Vector2 GetBoardPosition() { return _boardPosition; }

        public UnityEngine.Vector2 __nc555eab45d08845ae9f10d45() { return _boardPosition; }
    }

    [Serializable]
    public sealed partial class TutorialStep : StepBase
    {
        /// <summary>
        /// The profile cache, filled on first access by __n50d169ca173b4bf8b8660e31.
        /// </summary>
        private PlayerProfile _mTarget;

        private int _mProgressCount;

        private int _mQuestSchemeInternalID;

        /// <summary>
        /// Holds the level, as set by Setup and by __n1fe99f1f78a1d73ef3e7a6f9.
        /// </summary>
        private ObscuredInt _mStepOn;

        private ObscuredInt _mQuestSchemeNativeID;

        private List<StepTarget> _mBonusTargetProgresses;

        /// <summary>
        /// Holds the grade; the grade-up method raises it by one.
        /// </summary>
        private ObscuredInt _mRequiredCount;

        private ObscuredInt _mRequiredSIValue;

        /// <summary>
        /// The uid; GetId prefers it whenever it is non-zero.
        /// </summary>
        private ObscuredInt _mBountyTargetActorUID;

        private ObscuredFloat _mInventoryDamageMultiplier;

        private bool _mInventoryOwnershipMatters;

        private bool _mCompleted;

        private string _mKind;

        private WaveData _mActorOwningTarget;

        private int _mLoadingHandleInternal;

        /// <summary>
        /// An int-to-int map. RefreshThresholds keeps its entry count and value sum in the two
        /// fields below.
        /// </summary>
        private Dictionary<int, int> _mInternalQSchemeToTotalQuestCountThreshold;

        private int _mPointRewardsEarned;

        private int _mCumulatedPointRewardsEarned;

        private int _mTotalCelestialCrystalsForCounterStep;

        private float _mCounterUpdateTimeElapsed;

        private float _mQuestUpdateTimeElapsed;

        private int _mFilledInventorySlots;

        private int _mTotalQuestStepCountInSubscription;

        private int _mExternalPersistedQuestCountSinceLastRDQClone;

        private int _mTotalBountyValue;

        private int _mBountyEntityActorIndex;

        private List<string> _mInventoryKinds;

        private List<float> _mInventoryQuantities;

        private int _mFileVersion;

        private UnityEngine.Vector2 _mPosition;

        private bool _hasLoad;

        public TutorialStep(int ownerCount, int questId, int progressCount)
        {
            // _hasLoad is false on every new instance, so this block runs in each constructor
            // call.
            if (!_hasLoad)
            {
                _mFileVersion = EmbeddedResourceLoader.bxn(124215);
                _hasLoad = EmbeddedResourceLoader.bxn(124219) != 0;
            }

            // All values except the id, template and level come from EmbeddedResourceLoader.bxn.
            Setup(ownerCount, questId, EmbeddedResourceLoader.bxn(124223), progressCount,
                EmbeddedResourceLoader.bxn(124227), EmbeddedResourceLoader.bxn(124231));
        }

        public TutorialStep(int ownerCount, int questId, int requiredCount, int progressCount, int extraCount,
            int flags)
        {
            if (!_hasLoad)
            {
                _mFileVersion = EmbeddedResourceLoader.bxn(124235);
                _hasLoad = EmbeddedResourceLoader.bxn(124239) != 0;
            }

            Setup(ownerCount, questId, requiredCount, progressCount, extraCount, flags);
        }

        public TutorialStep(Dictionary<string, object> data)
        {
            _mSource = data;
            if (!_hasLoad)
            {
                _mFileVersion = EmbeddedResourceLoader.bxn(124243);
                _hasLoad = EmbeddedResourceLoader.bxn(124247) != 0;
            }

            int ownerCount = 0;
            if (data.ContainsKey("oc"))
            {
                ownerCount = DefaultOptions.cle(data["oc"]);
            }

            // The "qs" key is required here, since the indexer throws when it is missing; "qid"
            // replaces its value when present.
            int questId = DefaultOptions.cle(data["qs"]);
            if (data.ContainsKey("qid"))
            {
                questId = DefaultOptions.cle(data["qid"]);
            }

            int requiredCount = 0;
            if (data.ContainsKey("rc"))
            {
                requiredCount = DefaultOptions.cle(data["rc"]);
            }

            int extraCount = 0;
            if (data.ContainsKey("ec"))
            {
                extraCount = DefaultOptions.cle(data["ec"]);
            }

            int progressCount = 0;
            if (data.ContainsKey("pc"))
            {
                progressCount = DefaultOptions.cle(data["pc"]);
            }

            // Setup must run before the ratio and targets are applied, because it creates the
            // target list and threshold map that later steps fill in; calling it later would wipe
            // them.
            Setup(ownerCount, questId, requiredCount, progressCount, extraCount, 0);
            float value = 0;
            if (data.ContainsKey("fv"))
            {
                value = DefaultOptions.stj(data["fv"]);
            }

            __ne7cf46a078fed4fafd0b5e3a(value);
            // The value must be exactly a Dictionary<string, object>[]. Any other shape, such as a
            // List, fails the cast and the targets are skipped without a message.
            if (data.ContainsKey("bpt"))
            {
                Dictionary<string, object>[] targets =
                    data["bpt"] as Dictionary<string, object>[];
                if (targets != null)
                {
                    int index = 0;
                    while (index < targets.Length)
                    {
                        Dictionary<string, object> target = targets[index];
                        int itemId = DefaultOptions.cle(target["q"]);
                        int targetCount = DefaultOptions.cle(target["pc"]);
                        // Adding goes through the capacity check, so targets beyond min(config
                        // limit, grade + 1) are dropped.
                        __n080b7f877def42fe90731289(new StepTarget(target));
                        index++;
                    }
                }
            }

            if (data.ContainsKey("tc"))
            {
                // String keys are parsed to ints. This replaces the map that Setup created, and
                // RefreshThresholds then runs even when "tc" is not a dictionary.
                var thresholds = data["tc"] as Dictionary<string, object>;
                if (thresholds != null)
                {
                    List<string> keys =
                        new List<string>(thresholds.Keys);
                    _mInternalQSchemeToTotalQuestCountThreshold =
                        new Dictionary<int, int>();
                    for (int index = 0; index < keys.Count; index++)
                    {
                        _mInternalQSchemeToTotalQuestCountThreshold[
                            DefaultOptions.cle(keys[index])] =
                            DefaultOptions.cle(thresholds[keys[index]]);
                    }
                }

                RefreshThresholds();
            }
        }

        /// <summary>
        /// Only the dictionary constructor sets this, so Text and the other source reads see it
        /// only for steps built from data.
        /// </summary>
        private Dictionary<string, object> _mSource;

        private int _mCostumeId;

        /// <summary>
        /// -1 marks health as not yet read; __n5df7504bc193ee4c3deadede fills it from max health on
        /// first use.
        /// </summary>
        private float _mHp = -1f;

        /// <summary>
        /// Parameters map to fields: uid to the uid, templateId to the template, grade, level, exp
        /// to the progress count, and state to the internal id. It also creates fresh, empty
        /// collections.
        /// </summary>
        private void Setup(int uid, int templateId, int grade, int level, int exp, int state)
        {
            _mBountyTargetActorUID = (ObscuredInt)uid;
            _mQuestSchemeNativeID = (ObscuredInt)templateId;
            _mRequiredCount = (ObscuredInt)grade;
            _mStepOn = (ObscuredInt)level;
            _mProgressCount = exp;
            _mQuestSchemeInternalID = state;
            _mBonusTargetProgresses = new List<StepTarget>();
            _mInventoryKinds = new List<string>();
            _mInventoryQuantities = new List<float>();
            _mInternalQSchemeToTotalQuestCountThreshold = new Dictionary<int, int>();
        }

        private string Text(string key) { return DefaultOptions.ToStr(_mSource, key); }

        /// <summary>
        /// Caches only a non-null profile, so a template the DataManager cannot resolve is looked
        /// up again on every call.
        /// </summary>
        public PlayerProfile __n50d169ca173b4bf8b8660e31()
        {
            if (_mTarget == null)
            {
                _mTarget = DataManager.fej().__n58f7b0780592032e4d8602a3(_mQuestSchemeNativeID);
            }
            return _mTarget;
        }

        public PlayerProfile GetProfile() { return __n50d169ca173b4bf8b8660e31(); }

        /// <summary>
        /// A state of 0 gives an empty name, not "0".
        /// </summary>
        public StepStatus GetStatus() { return new StepStatus(_mQuestSchemeInternalID == 0 ? string.Empty : _mQuestSchemeInternalID.ToString()); }

        public PlayerProfile getHeroClass() { return __n50d169ca173b4bf8b8660e31(); }

        public int __ndbc1b4c900ffe48d575b5da5() { return _mBountyTargetActorUID; }

        public int getId() { return GetId(); }

        /// <summary>
        /// With uid 0 and template 5001, the id is 5001.
        /// </summary>
        public int GetId() { return _mBountyTargetActorUID != 0 ? (int)_mBountyTargetActorUID : (int)_mQuestSchemeNativeID; }

        public int GetHeroId() { return GetId(); }

        public int GetProfileId() { return _mQuestSchemeNativeID; }

        public int GetEventId() { return _mQuestSchemeNativeID; }

        public int GetIndex() { return _mQuestSchemeNativeID; }

        public int __n4d7b3ef7300acf70c892d832() { return _mRequiredCount; }

        public int __n83891d7fe85c33e52c8b4e58() { return _mStepOn; }

        public int GetLevel() { return _mStepOn; }

        public int __n1bcee686893caf3ffcff659a() { return _mRequiredCount; }

        public void __n1fe99f1f78a1d73ef3e7a6f9(int level) { _mStepOn = (ObscuredInt)level; }

        public int __ncf9727309c457cc9ea76b82f() { return _mProgressCount; }

        public float __n2f0fd1e89b8de1d57292742e() { return _mInventoryDamageMultiplier; }

        public void __ne7cf46a078fed4fafd0b5e3a(float ratio) { _mInventoryDamageMultiplier = (ObscuredFloat)ratio; }

        public int __nb9540e7f07b10cab6fdfd23c() { return __nb9540e7f07b10cab6fdfd23c((int)_mRequiredCount); }

        // the level cap at a grade (the fusion's preview of a hero at its top shows the next grade's)
        public int __nb9540e7f07b10cab6fdfd23c(int grade) { return Mathf.Max(1, GameConfig.rkb().__nffe679bb831c95b67dc17819() + grade * 10); }

        /// <summary>
        /// Adds the profile's stat at the given level for every OutKeys key; without a profile it
        /// returns 0.
        /// </summary>
        private int Power(int level)
        {
            PlayerProfile profile = __n50d169ca173b4bf8b8660e31();
            if (profile == null) return 0;
            int power = 0;
            for (int i = 0; i < GameConfig.OutKeys.Length; i++) power += profile.GetStat(GameConfig.OutKeys[i], level);
            return power;
        }

        /// <summary>
        /// Cumulative exp to finish a level: 100 for level 1, 300 for level 2 and 600 for level 3;
        /// level 0 needs 0.
        /// </summary>
        private static int ExpFor(int level) { return 100 * level * (level + 1) / 2; }

        /// <summary>
        /// Starts at the current level, at least 1, and climbs while under the cap and exp still
        /// covers the level. From level 1 with 350 exp and a cap of 10, it passes 100 and 300 and
        /// stops below 600, giving 3. It never returns less than the current level.
        /// </summary>
        public int __n12200e3db252eac7e87be072(int exp)
        {
            int level = Mathf.Max(1, (int)_mStepOn);
            while (level < __nb9540e7f07b10cab6fdfd23c() && exp >= ExpFor(level)) level++;
            return level;
        }

        /// <summary>
        /// Fraction through the reached level's band: at level 3 the band runs from 300 to 600, so
        /// 350 exp gives 50/300, about 0.17. An empty band reports 1.
        /// </summary>
        public float __n843c31b0edd6b40adaecd13c(int exp)
        {
            int level = __n12200e3db252eac7e87be072(exp);
            int from = ExpFor(level - 1);
            int to = ExpFor(level);
            return to > from ? Mathf.Clamp01((exp - from) / (float)(to - from)) : 1f;
        }

        /// <summary>
        /// A grade-up raises the grade by one and sends level and exp back to 1 and 0.
        /// </summary>
        public void __n452ba1ddef80246c48be7690()
        {
            _mRequiredCount = (ObscuredInt)((int)_mRequiredCount + 1);
            _mStepOn = (ObscuredInt)1;
            _mProgressCount = 0;
        }

        public string __ne52d9c508c502347344d8c07() { return Text("evolveTo"); }

        public int GetState() { return _mQuestSchemeInternalID; }

        public void __n9685b267886e548abf58b64a(int state) { _mQuestSchemeInternalID = state; }

        public bool IsPending() { return _mQuestSchemeInternalID == 1; }

        /// <summary>
        /// True only when the player's current track holds this step. GetSteps copies the members,
        /// so the track itself is not changed.
        /// </summary>
        public bool __nef6cbd2161eaea7943ce8693()
        {
            TutorialTrack party = PlayerProgress.mbt().GetCurrentTrack();
            return party != null && party.GetSteps().Contains(this);
        }

        public string __nab897fbdedfa502b2d839b6a() { string text = Text("name"); if (text != null) return text; PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetDisplayName(); }

        /// <summary>
        /// Adds the grade after the name: "Knight" at grade 2 becomes "Knight +2".
        /// </summary>
        public string __nab897fbdedfa502b2d839b6a(bool withGrade) { return withGrade ? __nab897fbdedfa502b2d839b6a() + " +" + (int)_mRequiredCount : __nab897fbdedfa502b2d839b6a(); }

        public string GetName() { return __nab897fbdedfa502b2d839b6a(); }

        public string GetDisplayName() { return __nab897fbdedfa502b2d839b6a(); }

        public string getNickname() { return __nab897fbdedfa502b2d839b6a(); }

        public string GetKind() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetKind(); }

        public string __nbd4fc42a21f1f860a1030e6e() { return GetKind(); }

        public string GetTypeCode() { return GetKind(); }

        public string getClassName() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetClassName(); }

        /// <summary>
        /// Falls back to the profile's element when the class name is null.
        /// </summary>
        public string getClassType() { string text = getClassName(); if (text != null) return text; PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetElement(); }

        /// <summary>
        /// A source "skillType" wins; otherwise the element is used.
        /// TutorialTrack.getPhysicalDamage compares this against the first OutKeys entry.
        /// </summary>
        public string getSkillValidType() { string text = Text("skillType"); if (text != null) return text; PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetElement(); }

        public string getEffectType() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetEffectName(); }

        public string __n36a9e7f1c95b82ffb99743e0() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetPrefabName(); }

        public string GetCharacterName() { return __n36a9e7f1c95b82ffb99743e0(); }

        public string GetSpriteName() { return __n36a9e7f1c95b82ffb99743e0(); }

        public string GetResourceName() { return __n36a9e7f1c95b82ffb99743e0(); }

        public string GetAnimationName() { return __n36a9e7f1c95b82ffb99743e0(); }

        public string __nca358758f6d27e6cf4527293() { return GetAnimationName(); }

        public string GetAvatarName() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetIconName(); }

        public string GetCollectionName() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetIconName(); }

        public string GetCostumeName() { return __n36a9e7f1c95b82ffb99743e0(); }

        public int GetCostumeVariant() { return _mCostumeId; }

        public string GetSoundName() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetSoundName(); }

        public string GetSoundId() { return GetSoundName(); }

        public string __n7c755af07bf07d49e6e2361b() { return GetSoundName(); }

        public string __n68aa2e2ee5dff96e3355e6c7() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetEffectName(); }

        public string __nbeead77994cf573341ec17b5() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetExtraName(); }

        public string __n084fed08b978af4d7d196a74() { string text = Text("action"); if (text != null) return text; PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? null : p.GetExtraNote(); }

        public string __n517d82deaf1818ee8e1dc437() { return Text("skillTree") != null ? Text("skillTree") : GetKind(); }

        public string getGear() { return Text("gear"); }

        public int getGearID() { return DefaultOptions.ToInt(DefaultOptions.Get(_mSource, "gearId")); }

        public string GetBoostType() { return DataManager.GetInstance().GetEventName(); }

        public float GetRank() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? 0f : p.GetRarity(); }

        public int GetRarity() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? 0 : p.GetRarity(); }

        public int GetOrder() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? 0 : p.GetSortOrder(); }

        public int GetValue() { return Power(_mStepOn); }

        public List<int> GetMemberIds() { return new List<int>(DefaultOptions.stm(DefaultOptions.Get(_mSource, "members"))); }

        public List<int> GetRequirementIds() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null || p.GetRequirements() == null ? new List<int>() : p.GetRequirements(); }

        /// <summary>
        /// Converts the source's int ids to strings, or gives an empty list when there are none.
        /// </summary>
        public List<string> getCitizens() { return new List<string>(DefaultOptions.stm(DefaultOptions.Get(_mSource, "citizens")).Length > 0 ? System.Array.ConvertAll<int, string>(DefaultOptions.stm(DefaultOptions.Get(_mSource, "citizens")), Convert.ToString) : new string[0]); }

        public int getCurrentQuesterCount() { return getCitizens().Count; }

        public int getMaxCitizenCount() { return DefaultOptions.ToInt(DefaultOptions.Get(_mSource, "maxCitizens")); }

        /// <summary>
        /// A costume id wins when set; otherwise the template id is the portrait.
        /// </summary>
        public int __n77adfc95029e73b173f60e55() { return _mCostumeId != 0 ? _mCostumeId : (int)_mQuestSchemeNativeID; }

        public int GetPortraitId() { return __n77adfc95029e73b173f60e55(); }

        /// <summary>
        /// The source's own list is used when present or when there is no profile; otherwise the
        /// profile's list is used.
        /// </summary>
        public List<int> __n90921365237b891815d1bba3() { object own = DefaultOptions.Get(_mSource, "costumes"); PlayerProfile kind = __n50d169ca173b4bf8b8660e31(); return new List<int>(own != null || kind == null ? DefaultOptions.stm(own) : kind.__n90921365237b891815d1bba3()); }

        public bool __n6f9c67eca1b461dd2b9d1d47() { return _mCostumeId != 0; }

        public void __n01ba4719c80b6fe911b091a7() { _mCostumeId = 0; }

        public void __nffe679bb831c95b67dc17819(int costumeId) { _mCostumeId = costumeId; }

        /// <summary>
        /// A grade adds 10% to the profile stat at the current level: a stat of 150 at grade 2
        /// gives 180.
        /// </summary>
        public int __naebd54197f941f2940dc67e5(string key)
        {
            PlayerProfile p = __n50d169ca173b4bf8b8660e31();
            if (p == null || key == null) return 0;
            return (int)(p.GetStat(key, _mStepOn) * (1f + 0.1f * (int)_mRequiredCount));
        }

        public int __naebd54197f941f2940dc67e5(string key, int level)
        {
            PlayerProfile p = __n50d169ca173b4bf8b8660e31();
            return p == null || key == null ? 0 : (int)(p.GetStat(key, level) * (1f + 0.1f * (int)_mRequiredCount));
        }

        private int Scaled(int value) { return Scaled(value, _mStepOn); }

        // a stat as it stands at a level (the fusion's and level-up's previews)
        private int Scaled(int value, int level)
        {
            // Value 100 at grade 2 and level 5 gives 100 × 1.2 × 1.2 = 144; level 1 or below adds
            // no level bonus.
            return (int)(value * (1f + 0.1f * (int)_mRequiredCount) * (1f + 0.05f * Mathf.Max(0, level - 1)));
        }

        public int __n7bbf3d30ce40a6175e078d7e() { return __n7bbf3d30ce40a6175e078d7e(_mStepOn); }

        public int __n7bbf3d30ce40a6175e078d7e(int level) { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return Scaled(p == null ? 0 : p.GetAttack(), level); }

        public int __necb43e37e6d9a1fe4ea61cb8() { return __necb43e37e6d9a1fe4ea61cb8(_mStepOn); }

        public int __necb43e37e6d9a1fe4ea61cb8(int level) { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return Scaled(p == null ? 0 : p.GetDefense(), level); }

        public int __nf0d945d170deefb36bf8b325() { return __nf0d945d170deefb36bf8b325(_mStepOn); }

        public int __nf0d945d170deefb36bf8b325(int level) { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return Scaled(p == null ? 0 : p.GetSpeed(), level); }

        public int __n681952bf0a0f7ca811b5e07c() { return __n681952bf0a0f7ca811b5e07c(_mStepOn); }

        public int __n681952bf0a0f7ca811b5e07c(int level) { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return Scaled(p == null ? 0 : p.GetHealth(), level); }

        /// <summary>
        /// Never below 1, so new health entries in TutorialTrack start with at least one point.
        /// </summary>
        public int maxHealth() { return Mathf.Max(1, __n681952bf0a0f7ca811b5e07c()); }

        public int __n465a2bc90d4b81f7bbea3071() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return Scaled(p == null ? 0 : p.GetMagic()); }

        public int __n2e79bce0ab075da3ea0aaa8a() { return __n2e79bce0ab075da3ea0aaa8a(_mStepOn); }

        public int __n2e79bce0ab075da3ea0aaa8a(int level) { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return Scaled(p == null ? 0 : p.GetEvasion(), level); }

        public int __n07589b8f4ca8f3637634d614() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return Scaled(p == null ? 0 : p.GetAccuracy()); }

        public int __n54a4c5f72d2f5905651d1487() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? 0 : p.GetCost(); }

        public float __na5b4ea356459799e7a686f0e() { PlayerProfile p = __n50d169ca173b4bf8b8660e31(); return p == null ? 0f : p.GetCriticalRate(); }

        public int __n471c3cec4a5849072570e14a() { return _mStepOn; }

        public string __n4a64a107f0cb32536e5bce6c() { return Power(_mStepOn).ToString(); }

        /// <summary>
        /// Takes max health on first read and keeps it, so later level or grade changes do not
        /// refresh it.
        /// </summary>
        public int __n5df7504bc193ee4c3deadede()
        {
            if (_mHp < 0f) _mHp = maxHealth();
            return (int)_mHp;
        }

        public int __n36137e914a7dc19b93434096() { return maxHealth(); }

        public float __n843c31b0edd6b40adaecd13c() { return __n843c31b0edd6b40adaecd13c(_mProgressCount); }

        /// <summary>
        /// The level counted from zero, so level 1 gives 0.
        /// </summary>
        public int __ne422890f83df8359158dde7b() { return GetLevel() - 1; }

        public bool __ne6fd3b06d787225ef75293ac(int skillId) { return _mInternalQSchemeToTotalQuestCountThreshold != null && _mInternalQSchemeToTotalQuestCountThreshold.ContainsKey(skillId); }

        public int __nbe09b0ecdafb69ffca8464eb(int skillId) { int level; return _mInternalQSchemeToTotalQuestCountThreshold != null && _mInternalQSchemeToTotalQuestCountThreshold.TryGetValue(skillId, out level) ? level : 0; }

        public void __nd0e0ac21f98f0adaa987fd20(Dictionary<int, int> updates)
        {
            if (updates == null) return;
            foreach (KeyValuePair<int, int> pair in updates) _mInternalQSchemeToTotalQuestCountThreshold[pair.Key] = pair.Value;
            RefreshThresholds();
        }

        /// <summary>
        /// Keeps the entry count and the value sum: {3: 2, 7: 5} gives a count of 2 and a sum of 7.
        /// </summary>
        private void RefreshThresholds()
        {
            _mTotalQuestStepCountInSubscription = _mInternalQSchemeToTotalQuestCountThreshold == null ? 0 : _mInternalQSchemeToTotalQuestCountThreshold.Count;
            _mCumulatedPointRewardsEarned = 0;
            if (_mInternalQSchemeToTotalQuestCountThreshold != null) foreach (int level in _mInternalQSchemeToTotalQuestCountThreshold.Values) _mCumulatedPointRewardsEarned += level;
        }

        /// <summary>
        /// The lookup key is the source "skill" when present, otherwise the kind; a null result is
        /// looked up again next time.
        /// </summary>
        public WaveData __n02f4d0509942c6181f37f081()
        {
            if (_mActorOwningTarget == null)
            {
                _mActorOwningTarget = DataManager.fej().GetTimer(Text("skill") != null ? Text("skill") : GetKind());
            }
            return _mActorOwningTarget;
        }

        public List<StepTarget> __nb78167cb0250ed250cfae441() { return _mBonusTargetProgresses; }

        public StepTarget GetTarget() { return _mBonusTargetProgresses.Count > 0 ? _mBonusTargetProgresses[0] : null; }

        public int __n4d0ee73ed74e8041e76e8998() { return _mBonusTargetProgresses.Count; }

        /// <summary>
        /// Capacity is the grade plus one, capped by the configured limit: grade 2 gives 3 unless
        /// the limit is lower.
        /// </summary>
        public int __n0b427acd4088d248408e38b3() { return Mathf.Min(GameConfig.rkb().__n4a64a107f0cb32536e5bce6c(), (int)_mRequiredCount + 1); }

        public int __n835870d4c625c7e60f9122c4() { return Mathf.Max(0, __n0b427acd4088d248408e38b3() - _mBonusTargetProgresses.Count); }

        /// <summary>
        /// Rejects null, a target already attached and a full list, and returns false for each.
        /// Capacity is at least 1 even when the limit works out to 0.
        /// </summary>
        public bool __n080b7f877def42fe90731289(StepTarget soul)
        {
            if (soul == null || _mBonusTargetProgresses.Contains(soul)) return false;
            if (_mBonusTargetProgresses.Count >= Mathf.Max(1, __n0b427acd4088d248408e38b3())) return false;
            _mBonusTargetProgresses.Add(soul);
            return true;
        }

        public bool __nd841846d6188b78e06fc16db(object soul) { return soul is StepTarget && _mBonusTargetProgresses.Contains((StepTarget)soul); }

        public void __n356b8eaab7a7e25e347266a8(int index)
        {
            if (index >= 0 && index < _mBonusTargetProgresses.Count) _mBonusTargetProgresses.RemoveAt(index);
        }

        public List<string> __n87cf0485a965650b3ff1c6f5()
        {
            List<string> names = new List<string>();
            for (int i = 0; i < _mBonusTargetProgresses.Count; i++) names.Add(_mBonusTargetProgresses[i].__n8f11b05da785e43e713d0377());
            return names;
        }

        public List<float> __n169c79a1eaf2687c8fd9d080()
        {
            List<float> values = new List<float>();
            for (int i = 0; i < _mBonusTargetProgresses.Count; i++) values.Add(_mBonusTargetProgresses[i].__n4d7b3ef7300acf70c892d832());
            return values;
        }

        /// <summary>
        /// Wraps the source "boost" entry; a missing entry or one of a different type gives null
        /// data.
        /// </summary>
        public BoostDetails GetBoostDetails() { return new BoostDetails(DefaultOptions.Get(_mSource, "boost") as Dictionary<string, object>); }

        [Serializable]
        public sealed class StepStatus
        {
            private string name;

            public StepStatus(string name) { this.name = name; }

            public string GetName() { return name; }
        }

        [Serializable]
        public sealed class BoostDetails
        {
            private Dictionary<string, object> data;

            public BoostDetails(Dictionary<string, object> data) { this.data = data; }

            public bool HasPrimaryBonus() { return DefaultOptions.ToFloat(DefaultOptions.Get(data, "primary")) > 0f; }

            public bool HasSecondaryBonus() { return DefaultOptions.ToFloat(DefaultOptions.Get(data, "secondary")) > 0f; }
        }
    }

    /// <summary>
    /// A board entry built from a LevelConfig, with a maximum value (_mIsAllocated), a current
    /// value (_mModifcationTimestamp) that is clamped between 0 and the maximum, and stun turns.
    /// </summary>
    [Serializable]
    public sealed class StepTrigger : StepBase
    {
        private LevelConfig _mParentEntity;

        private ObscuredInt _mIsAllocated;

        private ObscuredInt _mModifcationTimestamp;

        private ObscuredFloat _mModificationRatio;

        private ObscuredFloat _mSinceLastRewardScript;

        private ObscuredInt _mParentKind;

        private ObscuredInt _mStepID;

        private ObscuredInt _mStepsExpected;

        private UnityEngine.Vector2 _mPosition;

        private ObscuredBool _mIsProcessing;

        private bool _mIsProxy;

        private int _mClearingStep;

        private Dictionary<string, object> _mStoredData;

        private bool _mHasInitialiseBinary;

        private bool _mHasProcessScript;

        private string _mRewardScriptSourceFilename;

        private float _mQuestUpdateTimeElapsed;

        private int _mExternalPersistedQuestCountSinceLastRDQClone;

        public StepTrigger(LevelConfig level, int stepId, int stepsExpected, int parentKind)
        {
            // The ratio, timer and clearing step all come from EmbeddedResourceLoader lookups.
            _mModificationRatio =
                (ObscuredFloat) EmbeddedResourceLoader.ste(124391);
            _mSinceLastRewardScript =
                (ObscuredFloat) EmbeddedResourceLoader.ste(124395);
            _mParentKind = (ObscuredInt) 0;
            _mClearingStep = EmbeddedResourceLoader.bxn(124403);
            _mQuestUpdateTimeElapsed = 0;
            _mParentEntity = level;
            _mStepID = (ObscuredInt) stepId;
            _mStepsExpected = (ObscuredInt) stepsExpected;
            // The maximum comes from the level config for this step id and kind, so level must be
            // non-null here, even though the getters below allow null.
            _mIsAllocated = (ObscuredInt) level.__n9652595f37edd08c51dfa265(
                (int) _mStepID, parentKind);
            // Starts at full: the current value copies the maximum.
            _mModifcationTimestamp = _mIsAllocated;
            _mParentKind = (ObscuredInt) parentKind;
        }

        private UnityEngine.Vector2 _mDirection;

        private int _mStunTurns;

        public LevelConfig GetConfig() { return _mParentEntity; }

        public LevelConfig __n50d169ca173b4bf8b8660e31() { return _mParentEntity; }

        public string GetElement() { return _mParentEntity == null ? null : _mParentEntity.GetElement(); }

        public float GetResistance() { return _mParentEntity == null ? 0f : _mParentEntity.GetResistance(); }

        public float GetScale() { return _mParentEntity == null ? 1f : _mParentEntity.GetScale(); }

        public string GetSpriteName() { return _mParentEntity == null ? null : _mParentEntity.GetName(); }

        public bool IsElite() { return _mParentEntity != null && _mParentEntity.IsBoss(); }

        public UnityEngine.Vector2 GetGridSize() { return _mParentEntity == null ? UnityEngine.Vector2.one : _mParentEntity.GetGridSize(); }

        public UnityEngine.Vector2 __n8f11b05da785e43e713d0377() { return GetGridSize(); }

        public UnityEngine.Vector2 __nc555eab45d08845ae9f10d45() { return GetBoardPosition(); }

        public int __n8411fbeb6f7a0d0cba9595af() { return _mStepID; }

        public void SetDirection(UnityEngine.Vector2 direction) { _mDirection = direction; }

        public int GetMaxHp() { return _mIsAllocated; }

        public int GetMaxHealth() { return _mIsAllocated; }

        public int GetHp() { return _mModifcationTimestamp; }

        public int GetHealth() { return _mModifcationTimestamp; }

        public void SetCurrentHp(int hp) { _mModifcationTimestamp = (ObscuredInt)Mathf.Clamp(hp, 0, (int)_mIsAllocated); }

        public void SetHealth(float hp) { SetCurrentHp((int)hp); }

        /// <summary>
        /// Lowering the maximum pulls the current value down with it; raising it leaves the current
        /// value as it is.
        /// </summary>
        public void SetMaxHp(int hp)
        {
            _mIsAllocated = (ObscuredInt)hp;
            if (_mModifcationTimestamp > hp) _mModifcationTimestamp = (ObscuredInt)hp;
        }

        public void Restore() { _mModifcationTimestamp = _mIsAllocated; _mStunTurns = 0; }

        public bool IsDefeated() { return _mModifcationTimestamp <= 0; }

        /// <summary>
        /// Sums the hits and element damage and takes away no more than what remains: with 50 left
        /// and hits of 30 and 40, it deals 50 and leaves 0. Returns the amount actually taken.
        /// </summary>
        public int ApplyDamage(int[] damages, bool special, Dictionary<string, int> elementDamages)
        {
            int total = 0;
            if (damages != null) for (int i = 0; i < damages.Length; i++) total += damages[i];
            if (elementDamages != null) foreach (int value in elementDamages.Values) total += value;
            int dealt = Mathf.Min(total, (int)_mModifcationTimestamp);
            _mModifcationTimestamp = (ObscuredInt)((int)_mModifcationTimestamp - dealt);
            return dealt;
        }

        /// <summary>
        /// Rounds the amount up to whole turns; elites need at least 2. An amount of 1.2 gives 2
        /// turns, while 0.5 gives 1 and fails on an elite. An existing longer stun is kept.
        /// </summary>
        public bool TryStun(float amount)
        {
            int turns = Mathf.CeilToInt(amount);
            if (turns <= 0 || IsDefeated() || (IsElite() && turns < 2)) return false;
            _mStunTurns = Mathf.Max(_mStunTurns, turns);
            return true;
        }

        /// <summary>
        /// Created on first request and then shared, so callers write straight into this trigger's
        /// state.
        /// </summary>
        public Dictionary<string, object> GetStateData()
        {
            if (_mStoredData == null) _mStoredData = new Dictionary<string, object>();
            return _mStoredData;
        }
    }

    /// <summary>
    /// An item attached to a TutorialStep, with a count capped by the config limit for the item's
    /// level value.
    /// </summary>
    [Serializable]
    public sealed class StepTarget
    {
        private ItemStats _mTargetEntity;

        private ObscuredInt _mProgressCount;

        private int _mEntityIndex;

        private Dictionary<string, int> _mPossessionDuplicates;

        /// <summary>
        /// False on every new instance, so the index reset in each constructor always runs.
        /// </summary>
        private bool _hasLoad;

        public StepTarget(ItemStats item, int count, Dictionary<string, int> duplicates)
        {
            if (!_hasLoad)
            {
                _mEntityIndex = 0;
                _hasLoad = true;
            }

            // item must be non-null here, since its level value is read to look up the cap.
            if (count > GameConfig.rkb().__n58f7b0780592032e4d8602a3(
                item.__nc555eab45d08845ae9f10d45()))
            {
                count = GameConfig.rkb()
                    .__n58f7b0780592032e4d8602a3(
                        item.__nc555eab45d08845ae9f10d45());
            }

            _mTargetEntity = item;
            _mProgressCount = (ObscuredInt) count;
            if (duplicates == null)
            {
                duplicates = new Dictionary<string, int>();
            }

            _mPossessionDuplicates = duplicates;
        }

        public StepTarget(Dictionary<string, object> data)
        {
            if (!_hasLoad)
            {
                _mEntityIndex = 0;
                _hasLoad = true;
            }

            int entityIndex = 0;
            int itemId = 0;
            int count = 0;
            // The uppercase "PC" holds the entity index and the lowercase "pc" holds the count;
            // they are separate keys.
            if (data.ContainsKey("PC"))
            {
                entityIndex = DefaultOptions.cle(data["PC"]);
            }

            if (data.ContainsKey("q"))
            {
                itemId = DefaultOptions.cle(data["q"]);
            }

            if (data.ContainsKey("pc"))
            {
                count = DefaultOptions.cle(data["pc"]);
            }

            // Any negative value logs an error and leaves an empty target, whose getters then
            // report 0 or null.
            if (entityIndex < 0 || itemId < 0 || count < 0)
            {
                Debug.LogError("Quest Target Mismatch!");
                _mTargetEntity = null;
                _mProgressCount = (ObscuredInt) 0;
                _mEntityIndex = 0;
                return;
            }

            // An unknown item id throws, which also stops a TutorialStep that is being built from
            // the same data.
            _mTargetEntity =
                DataManager.fej().__n9d1e0e2d9459d06523ad13e2(itemId);
            if (_mTargetEntity == null)
            {
                throw new Exception("Invalid Quest Target ID!" + itemId);
            }

            _mProgressCount = (ObscuredInt) Mathf.Min(count,
                GameConfig.rkb().__n58f7b0780592032e4d8602a3(
                    _mTargetEntity.__nc555eab45d08845ae9f10d45()));
            _mEntityIndex = entityIndex;
            _mPossessionDuplicates = new Dictionary<string, int>();
        }

        public int GetId() { return _mTargetEntity == null ? 0 : _mTargetEntity.GetId(); }

        public int __nffe679bb831c95b67dc17819() { return GetId(); }

        public int __n9652595f37edd08c51dfa265() { return _mEntityIndex; }

        /// <summary>
        /// Sets the count, capped the same way as in the constructors.
        /// </summary>
        public void __n67586e98fad27da0b9968bc0(int level) { _mProgressCount = (ObscuredInt)Mathf.Min(level, GameConfig.rkb().__n58f7b0780592032e4d8602a3(__n2b4c342f5433ebe591a1da77())); }

        public int __n2b4c342f5433ebe591a1da77() { return _mTargetEntity == null ? 0 : _mTargetEntity.__nc555eab45d08845ae9f10d45(); }

        public string __n8f11b05da785e43e713d0377() { return _mTargetEntity == null ? null : _mTargetEntity.GetName(); }

        public string __n01ba4719c80b6fe911b091a7() { return __n8f11b05da785e43e713d0377(); }

        public int __n4d7b3ef7300acf70c892d832() { return _mProgressCount; }

        public void __n4bf5122f344554c53bde2ebb(int uid) { _mEntityIndex = uid; }

        /// <summary>
        /// The config value for the item's level times the count, with at least 1: a value of 40
        /// with a count of 3 gives 120.
        /// </summary>
        public int __ndbc1b4c900ffe48d575b5da5() { return GameConfig.rkb().__n471c3cec4a5849072570e14a(__n2b4c342f5433ebe591a1da77()) * Mathf.Max(1, (int)_mProgressCount); }

        /// <summary>
        /// The item's stat times the level, with at least 1; GetSlotPercentValue divides this by
        /// 100.
        /// </summary>
        public float __nca358758f6d27e6cf4527293(string key, int level) { return _mTargetEntity == null ? 0f : _mTargetEntity.GetStat(key) * Mathf.Max(1, level); }

        public float GetSlotOptionValue(string key, int level) { return __nca358758f6d27e6cf4527293(key, level); }

        public float GetSlotPercentValue(string key, int level) { return __nca358758f6d27e6cf4527293(key, level) / 100f; }

        /// <summary>
        /// The four getters read AddKeys 0 to 3 at the current count, so AddKeys needs at least
        /// four entries.
        /// </summary>
        public float __ne52d9c508c502347344d8c07() { return __nca358758f6d27e6cf4527293(GameConfig.AddKeys[0], _mProgressCount); }

        public float __nbeead77994cf573341ec17b5() { return __nca358758f6d27e6cf4527293(GameConfig.AddKeys[1], _mProgressCount); }

        public float __n68aa2e2ee5dff96e3355e6c7() { return __nca358758f6d27e6cf4527293(GameConfig.AddKeys[2], _mProgressCount); }

        public float __n7cb7c4547cf2653590d7a9ac() { return __nca358758f6d27e6cf4527293(GameConfig.AddKeys[3], _mProgressCount); }
    }

    [Serializable]
    public sealed partial class StepWeights
    {
        private ObscuredFloat _mTotalCompletionProgress;

        private ObscuredFloat _mTotalStepProgress;

        private ObscuredFloat _mTotalStepsInQuest;

        private ObscuredFloat _mTotalClearedStepsInQuest;

        /// <summary>
        /// Running totals per name, built once by Build.
        /// </summary>
        private Dictionary<string, ObscuredFloat> _mTotalProgressPerEntity;

        private ObscuredFloat _mTotalIDSteps;

        private ObscuredFloat _mTotalKillSteps;

        private ObscuredFloat _mTotalCollectSteps;

        private ObscuredFloat[] _mTotalStepClearedPerEntityType;

        private ObscuredFloat _mTotalNonEntityRelatedSteps;

        private ObscuredFloat[] _mTotalEntityRelatedSteps;

        private ObscuredFloat _mTotalKillQuestClearedStepsInQuest;

        private ObscuredFloat[] _mTotalCollectQuestClearedStepsInQuest;

        private bool _hasConstruct;

        public StepWeights(TutorialStep[] steps, Dictionary<string, int> counts, float scale)
        {
            if (!_hasConstruct)
            {
                _hasConstruct = true;
            }

            // A null array returns before Build, leaving the fields at their defaults. The getters
            // below cope by returning 0 or an empty array.
            if (RuntimeServices.op_Equality(steps, null))
            {
                return;
            }

            List<string> names = new List<string>();
            List<float> values = new List<float>();
            List<int> owners = new List<int>();
            for (int stepIndex = 0; stepIndex < steps.Length; stepIndex++)
            {
                // Steps without a profile are skipped and never added to owners, so they do not
                // count toward the step total.
                if (steps[stepIndex] == null || steps[stepIndex].__n50d169ca173b4bf8b8660e31() == null) continue;
                string name = steps[stepIndex].__n50d169ca173b4bf8b8660e31()
                    .__ne7cf46a078fed4fafd0b5e3a();
                float value = steps[stepIndex].__n50d169ca173b4bf8b8660e31()
                    .__n77adfc95029e73b173f60e55();
                List<string> extraNames =
                    steps[stepIndex].__n87cf0485a965650b3ff1c6f5();
                List<float> extraValues =
                    steps[stepIndex].__n169c79a1eaf2687c8fd9d080();
                if (extraNames != null && extraNames.Count > 0)
                {
                    for (int extraIndex = 0; extraIndex < extraNames.Count; extraIndex++)
                    {
                        if (extraNames[extraIndex] == name)
                        {
                            // A target whose name matches the profile's name folds into the main
                            // value, and the others become separate entries owned by the same
                            // step. A profile "atk" of 10 with targets atk 5 and def 3 gives atk
                            // 15 and def 3.
                            value += extraValues[extraIndex];
                        }
                    }
                }

                names.Add(name);
                values.Add(value);
                owners.Add(stepIndex);
                if (extraNames != null)
                {
                    if (extraNames.Count > 0)
                    {
                        for (int extraIndex = 0; extraIndex < extraNames.Count; extraIndex++)
                        {
                            if (extraNames[extraIndex] == name)
                            {
                                continue;
                            }

                            names.Add(extraNames[extraIndex]);
                            values.Add(extraValues[extraIndex]);
                            owners.Add(stepIndex);
                        }
                    }
                }
            }

            Build(names, values, counts, scale, owners);
        }

        public StepWeights(List<string> names, List<float> values)
        {
            if (!_hasConstruct)
            {
                _hasConstruct = true;
            }

            // The scale comes from EmbeddedResourceLoader.bxn, and there are no counts or owners,
            // so the step total is 0.
            Build(names, values, null, EmbeddedResourceLoader.bxn(124635), null);
        }

        /// <summary>
        /// Each value is multiplied by the scale and by its name's count (1 when absent), then
        /// added into that name's total. Values of atk 15 and def 3 with scale 2 and a def count of
        /// 4 give atk 30, def 24 and a grand total of 54. Null names are skipped, and the loop
        /// stops at the shorter list.
        /// </summary>
        private void Build(List<string> names, List<float> values, Dictionary<string, int> counts, float scale, List<int> owners)
        {
            _mTotalProgressPerEntity = new Dictionary<string, ObscuredFloat>();
            float total = 0f;
            for (int i = 0; names != null && values != null && i < names.Count && i < values.Count; i++)
            {
                if (names[i] == null) continue;
                int count;
                float value = values[i] * scale * (counts != null && counts.TryGetValue(names[i], out count) ? count : 1);
                ObscuredFloat before;
                float sum = (_mTotalProgressPerEntity.TryGetValue(names[i], out before) ? (float)before : 0f) + value;
                _mTotalProgressPerEntity[names[i]] = (ObscuredFloat)sum;
                total += value;
            }
            _mTotalCompletionProgress = (ObscuredFloat)total;
            _mTotalStepsInQuest = (ObscuredFloat)(owners == null ? 0 : owners.Count);
            _mTotalEntityRelatedSteps = new ObscuredFloat[GameConfig.OutKeys.Length];
            // Must come after the totals are filled, because each OutKeys entry reads its total
            // from the finished map.
            for (int k = 0; k < GameConfig.OutKeys.Length; k++) _mTotalEntityRelatedSteps[k] = (ObscuredFloat)__n2b4c342f5433ebe591a1da77(GameConfig.OutKeys[k]);
        }

        /// <summary>
        /// A missing key, or a map that was never built, gives 0.
        /// </summary>
        public float __n2b4c342f5433ebe591a1da77(string key)
        {
            ObscuredFloat value;
            return key != null && _mTotalProgressPerEntity != null && _mTotalProgressPerEntity.TryGetValue(key, out value) ? (float)value : 0f;
        }

        /// <summary>
        /// Guards against a null key list and an index out of range, giving 0 in both cases.
        /// </summary>
        private float At(string[] keys, int i) { return keys != null && i >= 0 && i < keys.Length ? __n2b4c342f5433ebe591a1da77(keys[i]) : 0f; }

        public float __nc555eab45d08845ae9f10d45() { return At(GameConfig.AddKeys, 0); }

        public float __n9652595f37edd08c51dfa265() { return At(GameConfig.AddKeys, 1); }

        public float __n8f11b05da785e43e713d0377() { return At(GameConfig.AddKeys, 2); }

        public float __n4bf5122f344554c53bde2ebb() { return At(GameConfig.AddKeys, 3); }

        public float __n36a9e7f1c95b82ffb99743e0() { return At(GameConfig.AddKeys, 4); }

        public float __nffe679bb831c95b67dc17819() { return At(GameConfig.OutKeys, 0); }

        public float __n01ba4719c80b6fe911b091a7() { return At(GameConfig.OutKeys, 1); }

        public float __ndbc1b4c900ffe48d575b5da5() { return At(GameConfig.OutKeys, 2); }

        public float __ne52d9c508c502347344d8c07(int i) { return At(GameConfig.CombinedKeys, i); }

        public float __n4d7b3ef7300acf70c892d832() { return _mTotalCompletionProgress; }

        public ObscuredFloat[] __nbeead77994cf573341ec17b5() { return _mTotalEntityRelatedSteps != null ? _mTotalEntityRelatedSteps : new ObscuredFloat[0]; }
    }

    /// <summary>
    /// Wraps a TutorialStep with an owner id, clear and reward times, a level and a required
    /// amount, and a StepWeights built from that single step.
    /// </summary>
    [Serializable]
    public sealed class StepSchedule
    {
        private TutorialStep _mQuestStep;

        private System.DateTime _mClearTime;

        private System.DateTime _mRewardedTime;

        private TimeSpan _mElapsed;

        private int _mQuestStepOn;

        private string _mOwnerID;

        private bool _mIsRewarded;

        private int _mProgressNecessary;

        private Dictionary<string, object> _mAdditionalData;

        private int _mSingleClearRewardedActor;

        private StepWeights _mMasterSummary;

        public StepSchedule(TutorialStep step, string ownerId, bool isRewarded, System.DateTime clearTime,
            System.DateTime rewardedTime, int stepOn, TimeSpan elapsed, int progressNecessary,
            int rewardedActor)
        {
            _mQuestStep = step;
            _mClearTime = clearTime;
            _mRewardedTime = rewardedTime;
            _mQuestStepOn = stepOn;
            _mOwnerID = ownerId;
            _mIsRewarded = isRewarded;
            _mElapsed = elapsed;
            _mProgressNecessary = progressNecessary;
            _mSingleClearRewardedActor = rewardedActor;
            TutorialStep[] steps = new TutorialStep[1];
            steps[0] = _mQuestStep;
            // A scale of 1 with no counts, so the weights are the step's raw profile and target
            // values.
            _mMasterSummary =
                new StepWeights(steps, null, 1);
        }

        public TutorialStep GetLeader() { return _mQuestStep; }

        public string __n8f11b05da785e43e713d0377() { return _mQuestStep == null ? null : _mQuestStep.GetAvatarName(); }

        public int GetLeaderId() { return _mQuestStep == null ? 0 : _mQuestStep.getId(); }

        public string __ne52d9c508c502347344d8c07() { return _mOwnerID; }

        /// <summary>
        /// Parses the owner id; non-numeric ids depend on DefaultOptions.ToInt.
        /// </summary>
        public int __nffe679bb831c95b67dc17819() { return DefaultOptions.ToInt(_mOwnerID); }

        /// <summary>
        /// Once additional data is set, its "name" is used even when that key is missing. Otherwise
        /// the step's name is used, and the owner id when there is no step.
        /// </summary>
        public string GetName() { return _mAdditionalData != null ? DefaultOptions.ToStr(_mAdditionalData, "name") : _mQuestStep == null ? _mOwnerID : _mQuestStep.GetName(); }

        public void SetAdditionalData(Dictionary<string, object> data) { _mAdditionalData = data; }

        public string __n01ba4719c80b6fe911b091a7() { return GetName(); }

        public int GetLevel() { return _mQuestStepOn; }

        public int __n2b4c342f5433ebe591a1da77() { return _mQuestStepOn; }

        public int __n68aa2e2ee5dff96e3355e6c7() { return __nffe679bb831c95b67dc17819(); }

        /// <summary>
        /// A null currency gives 0; any other currency gives the same required amount.
        /// </summary>
        public int __n7cb7c4547cf2653590d7a9ac(string currency) { return currency == null ? 0 : _mProgressNecessary; }

        public bool IsFriend() { return _mIsRewarded; }

        public bool __ndbc1b4c900ffe48d575b5da5() { return _mIsRewarded; }

        public TimeSpan __nbeead77994cf573341ec17b5() { return DateTime.Now - _mClearTime; }

        /// <summary>
        /// An unset clear time gives an empty string. Otherwise the largest whole unit is used: 50
        /// hours gives "2d", 90 minutes gives "1h", and 30 seconds rounds up to "1m".
        /// </summary>
        public string GetLastLogin()
        {
            TimeSpan since = __nbeead77994cf573341ec17b5();
            if (_mClearTime == DateTime.MinValue) return string.Empty;
            if (since.TotalDays >= 1) return ((int)since.TotalDays).ToString() + "d";
            if (since.TotalHours >= 1) return ((int)since.TotalHours).ToString() + "h";
            return Math.Max(1, (int)since.TotalMinutes).ToString() + "m";
        }

        /// <summary>
        /// True when the clear happened within the last hour by the local clock.
        /// </summary>
        public bool __nbd4fc42a21f1f860a1030e6e() { return __nbeead77994cf573341ec17b5().TotalHours < 1; }

        /// <summary>
        /// Available once 24 hours have passed since the reward time, or when no reward time was
        /// ever set. The three setters below all write that time.
        /// </summary>
        public bool IsAvailable() { return (DateTime.Now - _mRewardedTime).TotalHours >= 24 || _mRewardedTime == DateTime.MinValue; }

        public void SetLastUsed(DateTime time) { _mRewardedTime = time; }

        public void __n36a9e7f1c95b82ffb99743e0(DateTime time) { _mRewardedTime = time; }

        public void __n4d7b3ef7300acf70c892d832(DateTime time) { _mRewardedTime = time; }
    }

    /// <summary>
    /// Wraps a failed step with an owner id, a retry expiry, a progress figure and a persisted
    /// count.
    /// </summary>
    [Serializable]
    public sealed class StepEvent
    {
        private System.DateTime _mRetryExpirationTimestamp;

        private TutorialStep _mFailedStep;

        private int _mProgressPerformed;

        private string _mOwnerID;

        private int _mLastUpdateStepOn;

        private int _mExternalPersistedQuestCountSinceLastRDQClone;

        public StepEvent(TutorialStep failedStep, string ownerId, System.DateTime retryExpiration,
            int progressPerformed, int lastUpdateStepOn, int persistedQuestCount)
        {
            _mRetryExpirationTimestamp = retryExpiration;
            _mFailedStep = failedStep;
            _mProgressPerformed = progressPerformed;
            _mOwnerID = ownerId;
            _mLastUpdateStepOn = lastUpdateStepOn;
            _mExternalPersistedQuestCountSinceLastRDQClone = persistedQuestCount;
        }

        private bool _mSelected;

        public string __n8f11b05da785e43e713d0377() { return _mFailedStep == null ? null : _mFailedStep.GetAvatarName(); }

        public int __n4bf5122f344554c53bde2ebb() { return DefaultOptions.ToInt(_mOwnerID); }

        public int __ndbc1b4c900ffe48d575b5da5() { return DefaultOptions.ToInt(_mOwnerID); }

        public int __n01ba4719c80b6fe911b091a7() { return _mProgressPerformed; }

        /// <summary>
        /// Falls back to the owner id when there is no step.
        /// </summary>
        public string __n36a9e7f1c95b82ffb99743e0() { return _mFailedStep == null ? _mOwnerID : _mFailedStep.GetName(); }

        private string _mName;

        public void SetName(string name) { _mName = name; }

        /// <summary>
        /// A name set through SetName overrides the step or owner fallback.
        /// </summary>
        public string __nffe679bb831c95b67dc17819() { return _mName != null ? _mName : __n36a9e7f1c95b82ffb99743e0(); }

        /// <summary>
        /// Returns the selection flag, which is false on every new instance.
        /// </summary>
        public bool __n2b4c342f5433ebe591a1da77() { return _mSelected; }
    }

    /// <summary>
    /// A record of a kind, an entity id, a delay, a result id, old data and a condition dictionary,
    /// returned as stored.
    /// </summary>
    [Serializable]
    public sealed class StepMessage
    {
        private string _mKind;

        private bool _mIncludeManupulation;

        private string _mEntityID;

        private TimeSpan _mDelay;

        private Dictionary<string, object> _mOldData;

        private string _mResultID;

        private Dictionary<string, object>
            _mAdditionalEventRewardScriptConditionDictionary;

        public StepMessage(string kind, bool includeManipulation, string entityId, TimeSpan delay,
            string resultId, Dictionary<string, object> oldData, Dictionary<string, object> conditions)
        {
            _mIncludeManupulation = true;
            _mKind = kind;
            _mIncludeManupulation = includeManipulation;
            _mEntityID = entityId;
            _mDelay = delay;
            _mOldData = oldData;
            _mResultID = resultId;
            _mAdditionalEventRewardScriptConditionDictionary = conditions;
        }

        public int __n01ba4719c80b6fe911b091a7() { return DefaultOptions.ToInt(_mEntityID); }

        public bool __n9652595f37edd08c51dfa265() { return _mIncludeManupulation; }

        public string __nc555eab45d08845ae9f10d45() { return _mKind; }

        public string __n8f11b05da785e43e713d0377() { return _mResultID; }

        public TimeSpan __n4bf5122f344554c53bde2ebb() { return _mDelay; }

        /// <summary>
        /// The "text" entry of the old data, or an empty string when it is absent.
        /// </summary>
        public string __ndbc1b4c900ffe48d575b5da5() { return DefaultOptions.ToStr(_mOldData, "text") != null ? DefaultOptions.ToStr(_mOldData, "text") : string.Empty; }

        public Dictionary<string, object> __nffe679bb831c95b67dc17819() { return _mAdditionalEventRewardScriptConditionDictionary; }
    }
}
