using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Core
{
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
            _mStepOn = -1;
            _mQuestSchemeID = schemeId;
            _mQuestSteps = new List<StepTrigger[]>();
            _mGameContext = new Dictionary<string, object>();
            _mQuestRewards = null;
            _mStepClearedWithSuccess = new List<bool>();
            _mStepsClearedInThisUpdateIndices = new List<int>();
            EmptyRecord.fem(_mGame, _mQuestSchemeID, _mKind, _mQuestSteps,
                _mStepClearedWithSuccess,
                _mStepsClearedInThisUpdateIndices, _mGameContext, data);
            _mIsPreparedForDisplay = false;
            _mCurrentStepCleared = (ObscuredBool) false;
        }
    }

    [Serializable]
    public sealed partial class SessionRecord
    {
        private string _mID;

        private DateTime _mRandomQuestPoolCreationTime;

        private StageGroup _mParentGame;

        private int _mQuestPoolSize;

        private List<ChoiceRecord> _mPrototypeEntries;

        private ObscuredInt _mTotalActivationProbability;

        private ObscuredInt _mCurrentPoolSize;

        private StepTrigger _mDefaultQuestStep;

        private ObscuredInt _mPoolExpirationTime;

        private int _mActiveQuestsOfThisPoolCount;

        private int _mTotalPrototypes;

        public SessionRecord(StageGroup parentGame, int poolSize, Dictionary<string, object>[] entries,
            int lifetimeSeconds)
        {
            _mParentGame = parentGame;
            _mQuestPoolSize = poolSize;
            __nc555eab45d08845ae9f10d45(entries);
            _mRandomQuestPoolCreationTime = DateTime.Now.AddSeconds(lifetimeSeconds);
        }
    }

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
    }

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
            _mTotalRewardedPlayerCount = EmbeddedResourceLoader.bxn(123859);
            _mInventoryDamageOwner = 0;
            _mInventoryDamageItemIndex = 0;
            _mQuestSteps = questSteps;
            _mSubQuestFetcherStepOns = new List<int>[EmbeddedResourceLoader.bxn(123871)];
            _mStepIndexOfSubQuestTargets = new Dictionary<string, int>();
            _mStepsCleared = new List<int>();
        }
    }

    [Serializable]
    public class StepBase
    {
        public StepBase()
        {
        }
    }

    [Serializable]
    public sealed partial class TutorialStep : StepBase
    {
        private PlayerProfile _mTarget;

        private int _mProgressCount;

        private int _mQuestSchemeInternalID;

        private ObscuredInt _mStepOn;

        private ObscuredInt _mQuestSchemeNativeID;

        private List<StepTarget> _mBonusTargetProgresses;

        private ObscuredInt _mRequiredCount;

        private ObscuredInt _mRequiredSIValue;

        private ObscuredInt _mBountyTargetActorUID;

        private ObscuredFloat _mInventoryDamageMultiplier;

        private bool _mInventoryOwnershipMatters;

        private bool _mCompleted;

        private string _mKind;

        private WaveData _mActorOwningTarget;

        private int _mLoadingHandleInternal;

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
            if (!_hasLoad)
            {
                _mFileVersion = EmbeddedResourceLoader.bxn(124215);
                _hasLoad = EmbeddedResourceLoader.bxn(124219) != 0;
            }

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

            Setup(ownerCount, questId, requiredCount, progressCount, extraCount, 0);
            float value = 0;
            if (data.ContainsKey("fv"))
            {
                value = DefaultOptions.stj(data["fv"]);
            }

            __ne7cf46a078fed4fafd0b5e3a(value);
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
                        __n080b7f877def42fe90731289(new StepTarget(
                            DataManager.fej().__n9d1e0e2d9459d06523ad13e2(itemId), targetCount,
                            null));
                        index++;
                    }
                }
            }

            if (data.ContainsKey("tc"))
            {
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
    }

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
            _mIsAllocated = (ObscuredInt) level.__n9652595f37edd08c51dfa265(
                (int) _mStepID, parentKind);
            _mModifcationTimestamp = _mIsAllocated;
            _mParentKind = (ObscuredInt) parentKind;
        }
    }

    [Serializable]
    public sealed class StepTarget
    {
        private ItemStats _mTargetEntity;

        private ObscuredInt _mProgressCount;

        private int _mEntityIndex;

        private Dictionary<string, int> _mPossessionDuplicates;

        private bool _hasLoad;

        public StepTarget(ItemStats item, int count, Dictionary<string, int> duplicates)
        {
            if (!_hasLoad)
            {
                _mEntityIndex = 0;
                _hasLoad = true;
            }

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

            if (entityIndex < 0 || itemId < 0 || count < 0)
            {
                Debug.LogError("Quest Target Mismatch!");
                _mTargetEntity = null;
                _mProgressCount = (ObscuredInt) 0;
                _mEntityIndex = 0;
                return;
            }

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
    }

    [Serializable]
    public sealed partial class StepWeights
    {
        private ObscuredFloat _mTotalCompletionProgress;

        private ObscuredFloat _mTotalStepProgress;

        private ObscuredFloat _mTotalStepsInQuest;

        private ObscuredFloat _mTotalClearedStepsInQuest;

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

            if (RuntimeServices.op_Equality(steps, null))
            {
                return;
            }

            List<string> names = new List<string>();
            List<float> values = new List<float>();
            List<int> owners = new List<int>();
            for (int stepIndex = 0; stepIndex < steps.Length; stepIndex++)
            {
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

            Build(names, values, null, EmbeddedResourceLoader.bxn(124635), null);
        }
    }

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
            _mMasterSummary =
                new StepWeights(steps, null, 1);
        }
    }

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
    }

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
    }
}
