/*
 * Runs one dungeon visit on screen: it wires the child panels at start-up, queues the assets a
 * visit needs, plays reveal, result and exit sequences, sends start, turn and result requests, and
 * hands control back through the game's ConnectRoutine or DownloadRoutine. EnterDungeon,
 * EnterFromSession and EnterFromGuildHunt each set exactly one of currentStep, currentSession and
 * currentTrack, and later branches test which is set. Every sequence takes an id from NextTickId
 * and, after each wait, consults IsBeforeTickLimit with it before its follow-up work. Asset lists
 * are created on entry, filled, loaded by the reveal and dropped by cleanup.
 */
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public partial class DFDungeonMaster : JObject
{
    /// <summary>
    /// Child panels looked up by name in OnInitialize. The rest of the class uses them without null
    /// checks, so these children must exist.
    /// </summary>
    private DFBottom bottom;
    private DFTop top;
    private DFBoardMaster boardMaster;
    private DFGame game;
    private DFCutScenes cutScenes;
    private DFDungeonResultPanel resultPanel;
    private DFGuildHuntResultPanel guildHuntResultPanel;
    private JObject overlay;
    private DFHeader header;
    private DFGameOver gameOver;
    private DFTimer timer;
    private DFProgressBar progressBar;
    private DFStoryConversation storyConversation;
    private DFBattleTooltip battleTooltip;
    private JSprite effectSprite;
    /// <summary>
    /// Rest positions of the top and bottom panels, read once in OnInitialize before any effect
    /// moves them. ResetPanelPositions tweens back to them, NudgePanels offsets from them and
    /// SnapPanelPositions jumps to them.
    /// </summary>
    private Vector4 topPosition;
    private Vector4 bottomPosition;
    /// <summary>
    /// The visit's step when entered through EnterDungeon, null otherwise. ShowRequestError,
    /// ExitDungeon, the retry flow and several sequences branch on which of this, currentSession
    /// and currentTrack is set.
    /// </summary>
    private StepRecord currentStep;
    /// <summary>
    /// Set by ApplyStartData once a start response has been applied, cleared by
    /// PrepareCommonResources; RequestStart and StartLevel send a start request only while it is
    /// false.
    /// </summary>
    private bool isStarted = false;
    /// <summary>
    /// Start response as ApplyStartData received it.
    /// </summary>
    private Dictionary<string, object> startData;
    /// <summary>
    /// Growth of a PlayerProgress counter across ApplyStartData. Above a fetched threshold, callers
    /// run ShowLevelUp with it before continuing, and above zero ResultEnumerator calls
    /// RefreshBoardState.
    /// </summary>
    private int pendingCount = 0;
    private SessionRecord currentSession = null;
    private TutorialTrack currentTrack = null;
    /// <summary>
    /// Compared with fixed values in RefreshBoardState and ResumeDungeon. PrepareCommonResources
    /// sets it to null, and CleanupEnumerator clears it only if it still holds the value seen when
    /// cleanup began.
    /// </summary>
    private string dungeonType = null;
    /// <summary>
    /// Mirrors the last SetLocked call; PrepareCommonResources may set it before applying it, and
    /// ToggleLock derives the new value from it.
    /// </summary>
    private bool isLocked = false;
    /// <summary>
    /// Guards StartEnumerator so the start request or quest line runs once per visit. Entry methods
    /// reset it from a fetched flag, and PanelEnumerator sets it false on exit.
    /// </summary>
    private bool hasEntered = false;
    /// <summary>
    /// Set by the track retry prompts before they send their own result request; RunRetryRoutine
    /// sends nothing while it holds true.
    /// </summary>
    private bool requestSent = false;
    /// <summary>
    /// Assets gathered for the current visit. Entry methods replace them with new lists,
    /// PrepareCommonResources and LoadStepResources append to them, RevealEnumerator loads them,
    /// and CleanupEnumerator sets them to null, so appending outside a visit throws
    /// NullReferenceException.
    /// </summary>
    private List<tk2dSpriteCollectionData> spriteCollections;
    private List<tk2dSpriteAnimation> characterAnimations;
    private List<tk2dSpriteAnimation> animations;
    private List<AudioClip> audioClips;
    /// <summary>
    /// Values reported through the Record methods, kept per group until BuildStatsReport summarises
    /// and clears them; values that fail the board's second check go to unclassifiedValues instead.
    /// </summary>
    private List<int> primaryValues = new List<int>();
    private List<int> secondaryValues = new List<int>();
    private List<int> tertiaryValues = new List<int>();
    private List<int> quaternaryValues = new List<int>();
    private List<int> unclassifiedValues = new List<int>();
    /// <summary>
    /// Tallies from the Increment methods, reset to fetched values by BuildStatsReport.
    /// </summary>
    private int missCount = 0;
    private int guardCount = 0;
    private int evadeCount = 0;
    
    /// <summary>
    /// Set in OnInitialize; GetInstance and fgf return null before that and afterwards return the
    /// most recently initialised object.
    /// </summary>
    [System.NonSerialized]
    private static DFDungeonMaster instance;
    
    public static DFDungeonMaster GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Second accessor for the same static instance.
    /// </summary>
    public static DFDungeonMaster fgf() => GetInstance();
    
    /// <summary>
    /// Finds every child panel, records the rest positions, sets each panel's starting visibility
    /// from fetched flags and hands the children back-references to this object and to the board.
    /// It publishes the static instance first and turns on forced updates last.
    /// </summary>
    public override void OnInitialize()
    {
        // Published before the lookups, so GetInstance already returns this object while the
        // children are being wired.
        instance = this;
        // FindChild results cast with as become null on a type mismatch; those cast directly
        // further down throw InvalidCastException instead.
        bottom = this.FindChild(SecondaryResourceLoader.bxs(102558)) as DFBottom;
        top = this.FindChild(SecondaryResourceLoader.bxs(102571)) as DFTop;
        // Read straight after the lookups, before any tween can move the panels.
        topPosition = ((JObject)top).GetPosition();
        bottomPosition = ((JObject)bottom).GetPosition();
        boardMaster = this.FindChild(SecondaryResourceLoader.bxs(9311)) as DFBoardMaster;
        cutScenes = this.FindChild(SecondaryResourceLoader.bxs(102578)) as DFCutScenes;
        header = (DFHeader)(object)this.FindChild(SecondaryResourceLoader.bxs(102597));
        gameOver = (DFGameOver)(object)this.FindChild(SecondaryResourceLoader.bxs(13112));
        ((JObject)bottom).SetVisible(EmbeddedResourceLoader.bxn(66014) != 0);
        // bottom receives the board found just above and this object.
        bottom.SetBoardMaster(boardMaster);
        bottom.SetDungeonMaster(this);
        ((JObject)top).SetVisible(EmbeddedResourceLoader.bxn(66018) != 0);
        ((JObject)boardMaster).SetVisible(EmbeddedResourceLoader.bxn(66022) != 0);
        ((JObject)cutScenes).SetVisible(EmbeddedResourceLoader.bxn(66026) != 0);
        resultPanel = (DFDungeonResultPanel)(object)this.FindChild(SecondaryResourceLoader.bxs(102610));
        // Retry goes to OnNextLevel, quit to RetryFromTitle and next to OnReplayLevel; the two
        // level callbacks both end in StartLevel, differing only in a fetched flag.
        resultPanel.SetRetryCallback(new VoidCallback(OnNextLevel));
        resultPanel.SetQuitCallback(new VoidCallback(RetryFromTitle));
        resultPanel.SetNextCallback(new VoidCallback(OnReplayLevel));
        ((JObject)resultPanel).SetVisible(EmbeddedResourceLoader.bxn(66030) != 0);
        guildHuntResultPanel = (DFGuildHuntResultPanel)(object)this.FindChild(SecondaryResourceLoader.bxs(102651));
        ((JObject)guildHuntResultPanel).SetVisible(EmbeddedResourceLoader.bxn(66034) != 0);
        // Kept as a plain JObject; the sequences fade it with ScaleTween and SetAlpha and toggle
        // its visibility.
        overlay = this.FindChild(SecondaryResourceLoader.bxs(6502));
        overlay.SetVisible(EmbeddedResourceLoader.bxn(66038) != 0);
        // Back-references are handed out after every panel they can reach has been found.
        resultPanel.SetDungeonMaster(this);
        boardMaster.AttachDungeon(this);
        top.SetDungeonMaster(this);
        gameOver.SetDungeonMaster(this);
        timer = (DFTimer)(object)this.FindChild(SecondaryResourceLoader.bxs(102698));
        ((JObject)timer).ClearEffects();
        ((JObject)timer).SetVisible(EmbeddedResourceLoader.bxn(66042) != 0);
        progressBar = (DFProgressBar)(object)this.FindChild(SecondaryResourceLoader.bxs(102723));
        storyConversation = (DFStoryConversation)(object)this.FindChild(SecondaryResourceLoader.bxs(102748));
        battleTooltip = (DFBattleTooltip)(object)this.FindChild(SecondaryResourceLoader.bxs(102785));
        effectSprite = (JSprite)(object)this.FindChild(SecondaryResourceLoader.bxs(102800));
        this.SetForcedUpdate(EmbeddedResourceLoader.bxn(66046) != 0);
    }
    
    /// <summary>
    /// Must be called before any path that reaches game, such as ExitDungeon, the Leave methods or
    /// the quest sequences, which use it without a null check.
    /// </summary>
    public virtual void SetGame(DFGame value)
    {
        game = value;
    }
    
    /// <summary>
    /// Returns one fetched flag when a step is active and its __n4bf5122f344554c53bde2ebb returns
    /// true, and another fetched flag otherwise; ShowRequestError shows nothing in exactly the
    /// first case.
    /// </summary>
    public virtual bool CanRetryRequest()
    {
        int result;
        if (!RuntimeServices.EqualityOperator(currentStep, null) && currentStep.__n4bf5122f344554c53bde2ebb())
        {
            result = EmbeddedResourceLoader.bxn(66050);
        }
        else
        {
            result = EmbeddedResourceLoader.bxn(66054);
        }
        return result != 0;
    }
    
    /// <summary>
    /// Picks the confirm popup that follows a failed or interrupted request. A step for which
    /// __n4bf5122f344554c53bde2ebb is true gets none. Otherwise the session, track and step
    /// branches each show one popup whose first callback starts the matching follow-up request.
    /// </summary>
    public virtual void ShowRequestError()
    {
        if (!RuntimeServices.EqualityOperator(currentStep, null) && currentStep.__n4bf5122f344554c53bde2ebb())
        {
            return;
        }
        // Session visits: the first callback closes the popup and runs the summary sequence, the
        // second only closes the popup.
        if (false == RuntimeServices.EqualityOperator(currentSession, null))
        {
            DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.bxs(102817), new string[EmbeddedResourceLoader.bxn(66058)], new VoidCallback(OnRetryConfirmed), new VoidCallback(CloseOverlay));
        }
        else if (false == RuntimeServices.EqualityOperator(currentTrack, null))
        {
            // Track visits test the track's fields in a fixed order, the same order
            // RunRetryRoutine uses to choose its request, and the first field that is set decides
            // which retry handler the popup runs.
            if (currentTrack.__n7cb7c4547cf2653590d7a9ac() > EmbeddedResourceLoader.bxn(66062))
            {
                DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.bxs(102862), new string[EmbeddedResourceLoader.bxn(66066)], new VoidCallback(OnOverlayRetry), null);
            }
            else if (false == string.IsNullOrEmpty(currentTrack.__nb8c9e440ead3ddaccf7cc7e8()))
            {
                DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.bxs(102905), new string[EmbeddedResourceLoader.bxn(66070)], new VoidCallback(ShowSyncPrompt), null);
            }
            else if (false == string.IsNullOrEmpty(currentTrack.__nc1ac839fb7714c91881047d6()))
            {
                DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.bxs(102862), new string[EmbeddedResourceLoader.bxn(66074)], new VoidCallback(ShowServerErrorPrompt), null);
            }
            else
            {
                // A track with none of the three fields set only offers leaving through
                // ExitDungeon.
                DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.bxs(102966), new string[EmbeddedResourceLoader.bxn(66078)], new VoidCallback(OnStartRetry), null);
            }
        }
        else
        {
            if (null != currentStep)
            {
                // Steps are told apart by the string their __nffe679bb831c95b67dc17819 returns,
                // compared with fixed keys; an 11724 step confirms by resending its turn batch.
                if (SecondaryResourceLoader.bxs(11724) == currentStep.__nffe679bb831c95b67dc17819())
                {
                    int resultCount = currentStep.__n681952bf0a0f7ca811b5e07c();
                    string title = SecondaryResourceLoader.bxs(103027);
                    // Default title and a line array of fetched length; both are replaced when the
                    // step's count exceeds a fetched threshold.
                    string[] lines = new string[EmbeddedResourceLoader.bxn(66082)];
                    if (resultCount > EmbeddedResourceLoader.bxn(66086))
                    {
                        title = SecondaryResourceLoader.bxs(103090);
                        lines = new string[EmbeddedResourceLoader.bxn(66090)];
                        // The count is written at a fetched index of the new line array so the
                        // popup text can include it.
                        lines[EmbeddedResourceLoader.bxn(66094)] = resultCount.ToString();
                    }
                    DFOverlay.GetInstance().ShowConfirmPopup(title, lines, new VoidCallback(OnStartSequence), null);
                    return;
                }
            }
            // Every other step retries through OnRetryRequest, which sends a unit action and then
            // exits.
            DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.bxs(103163), new string[EmbeddedResourceLoader.bxn(66098)], new VoidCallback(OnRetryRequest), null);
        }
    }
    
    /// <summary>
    /// Restores the board after a result, for dungeonType 103214 only: alive characters are made
    /// visible, each party step's character sprite and animation are loaded again and appended to
    /// characterAnimations, and the result panel refreshes its characters, buttons and rewards. Any
    /// other value only logs an error with the value appended.
    /// </summary>
    public virtual void RefreshBoardState()
    {
        if (this.dungeonType == SecondaryResourceLoader.bxs(103214))
        {
            // Same SpriteCache switch that RevealEnumerator sets around its loads, here with a
            // fetched flag.
            SpriteCache.pub().__ne227583c5361db25dfb8999e(EmbeddedResourceLoader.bxn(66102) != 0);
            // Only characters the board reports as alive are made visible.
            DFBoardCharacter[] characters = this.boardMaster.GetAliveCharacters();
            for (int i = EmbeddedResourceLoader.bxn(66106); i < characters.Length; i += EmbeddedResourceLoader.bxn(66114))
            {
                ((JObject)characters[i]).SetVisible(EmbeddedResourceLoader.bxn(66110) != 0);
            }
            // CleanupEnumerator may have set the list to null, so it is recreated before
            // appending.
            if (RuntimeServices.EqualityOperator(this.characterAnimations, null))
            {
                this.characterAnimations = new List<tk2dSpriteAnimation>();
            }
            // Party steps come from the PlayerProgress track; each is loaded with the same first
            // pair of SpriteCache calls LoadStepResources uses.
            TutorialStep[] steps = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n3dae53a9e8006ebb10e79532();
            for (int index = EmbeddedResourceLoader.bxn(66118), count = steps.Length; index < count; index += EmbeddedResourceLoader.bxn(66122))
            {
                SpriteCache.pub().__n01ba4719c80b6fe911b091a7(steps[index].__n36a9e7f1c95b82ffb99743e0());
                this.characterAnimations.Add(SpriteCache.pub().__n4d7b3ef7300acf70c892d832(steps[index].__n36a9e7f1c95b82ffb99743e0()));
            }
            // The result panel refresh runs after the character animations have been queued.
            this.resultPanel.RefreshCharacters();
            this.resultPanel.ApplyButtonStates();
            this.resultPanel.RevealPendingRewards();
        }
        else
        {
            Debug.LogError(SecondaryResourceLoader.bxs(103253) + this.dungeonType);
        }
    }
    
    /// <summary>
    /// Does its work synchronously and returns an empty enumerator, so a caller that yields on it
    /// resumes at once while any started coroutine keeps running. dungeonType 103374 refreshes the
    /// board, 103214 does nothing, and any other value logs and reconnects to the 103514
    /// destination.
    /// </summary>
    public virtual System.Collections.IEnumerator ResumeDungeon()
    {
        this.NextTickId();
        if (this.dungeonType == SecondaryResourceLoader.bxs(103374))
        {
            // Two fetched flags choose which bottom updates the board update sequence performs.
            this.StartCoroutine_Auto(this.RunBoardUpdateRoutine(EmbeddedResourceLoader.bxn(66126) != 0, EmbeddedResourceLoader.bxn(66130) != 0));
        }
        else if (this.dungeonType != SecondaryResourceLoader.bxs(103214))
        {
            Debug.LogError(SecondaryResourceLoader.bxs(103401) + this.dungeonType);
            // ConnectRoutine is started, not awaited.
            this.StartCoroutine_Auto(this.game.ConnectRoutine(SecondaryResourceLoader.bxs(103514)));
        }

        return UnityRuntimeServices.EmptyEnumerator;
    }
    
    /// <summary>
    /// Each wrapper like this builds a new generator and returns a fresh enumerator, so every call
    /// runs its sequence from the beginning, and nothing happens until a coroutine steps it.
    /// </summary>
    public virtual System.Collections.IEnumerator PlayIntro(bool flag)
    {
        return new IntroGenerator(flag, this).GetEnumerator();
    }
    
    public virtual System.Collections.IEnumerator ApplyServerState(Dictionary<string, object> data)
    {
        return new ApplyStateGenerator(data, this).GetEnumerator();
    }
    
    /// <summary>
    /// Brings up the result layout: the result panel shakes toward a fixed position with a
    /// repeating tween, the overlay fades with a repeating ScaleTween, and top and bottom tween
    /// back to rest. ClearEffects first drops any tween still running on the same object.
    /// </summary>
    public virtual void ShowPanels()
    {
        ((JObject)resultPanel).ClearEffects();
        ((JObject)resultPanel).AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(66134), EmbeddedResourceLoader.bxn(66138), EmbeddedResourceLoader.bxn(66142), EmbeddedResourceLoader.bxn(66146)), EmbeddedResourceLoader.ste(66150)), EmbeddedResourceLoader.bxn(66154), EmbeddedResourceLoader.bxn(66158) != 0);
        // Same overlay fade as ShowStoryConversation uses, built from fetched values.
        overlay.ClearEffects();
        overlay.AddEffectWithRepeat(new ScaleTween(EmbeddedResourceLoader.ste(66162), EmbeddedResourceLoader.bxn(66166), EmbeddedResourceLoader.ste(66170)), EmbeddedResourceLoader.bxn(66174), EmbeddedResourceLoader.bxn(66178) != 0);
        this.ResetPanelPositions();
    }
    
    /// <summary>
    /// Shakes top and bottom toward their rest positions plus fixed offsets; ResetPanelPositions
    /// undoes this with a tween and SnapPanelPositions undoes it at once.
    /// </summary>
    public virtual void NudgePanels()
    {
        ((JObject)top).ClearEffects();
        ((JObject)top).AddEffect(new ShakeTween(this.topPosition + new Vector4(EmbeddedResourceLoader.bxn(66182), EmbeddedResourceLoader.bxn(66186), EmbeddedResourceLoader.bxn(66190), EmbeddedResourceLoader.bxn(66194)), EmbeddedResourceLoader.ste(66198)));
        ((JObject)bottom).ClearEffects();
        ((JObject)bottom).AddEffect(new ShakeTween(this.bottomPosition + new Vector4(EmbeddedResourceLoader.bxn(66202), EmbeddedResourceLoader.bxn(66206), EmbeddedResourceLoader.bxn(66210), EmbeddedResourceLoader.bxn(66214)), EmbeddedResourceLoader.ste(66218)));
    }
    
    /// <summary>
    /// Tweens, so the panels reach rest only when the tween ends; sequences that need the exact
    /// rest position afterwards call SnapPanelPositions after their wait.
    /// </summary>
    public virtual void ResetPanelPositions()
    {
        ((JObject)top).ClearEffects();
        ((JObject)top).AddEffect(new ShakeTween(this.topPosition, EmbeddedResourceLoader.ste(66222)));
        ((JObject)bottom).ClearEffects();
        ((JObject)bottom).AddEffect(new ShakeTween(this.bottomPosition, EmbeddedResourceLoader.ste(66226)));
    }
    
    /// <summary>
    /// Instant placement, used after waits; most sequences skip it when IsBeforeTickLimit reports
    /// true for their id, while PanelEnumerator always calls it.
    /// </summary>
    private void SnapPanelPositions()
    {
        ((JObject)top).SetPosition(this.topPosition);
        ((JObject)bottom).SetPosition(this.bottomPosition);
    }
    
    /// <summary>
    /// Reveal and hide are the pair StartEnumerator and ResultEnumerator wait on around each visit.
    /// </summary>
    public virtual System.Collections.IEnumerator PlayRevealSequence()
    {
        return new RevealGenerator(this).GetEnumerator();
    }
    
    public virtual System.Collections.IEnumerator PlayHideSequence()
    {
        return new HideGenerator(this).GetEnumerator();
    }
    
    /// <summary>
    /// Queues every asset a set of party steps needs, in four passes: each step's character sprite,
    /// animation, collection and voice clip; the effects and audio of its skill; an effect named by
    /// the step; and audio for three action names. Most assets are requested by one SpriteCache
    /// call and then fetched by a second call with the same name and appended to a visit list, so
    /// the lists must already exist.
    /// </summary>
    private void LoadStepResources(TutorialStep[] steps)
    {
        for (int index = EmbeddedResourceLoader.bxn(66230), count = steps.Length; index < count; index += EmbeddedResourceLoader.bxn(66234))
        {
            // First pair: the character sprite and its animation, both keyed by the same step
            // field.
            SpriteCache.pub().__n01ba4719c80b6fe911b091a7(steps[index].__n36a9e7f1c95b82ffb99743e0());
            characterAnimations.Add(SpriteCache.pub().__n4d7b3ef7300acf70c892d832(steps[index].__n36a9e7f1c95b82ffb99743e0()));
            // Second pair: the sprite collection keyed by that field.
            SpriteCache.pub().__n2b4c342f5433ebe591a1da77(steps[index].__n36a9e7f1c95b82ffb99743e0());
            spriteCollections.Add(SpriteCache.pub().__ne52d9c508c502347344d8c07(steps[index].__n36a9e7f1c95b82ffb99743e0()));
            // Voice clip names are a fixed prefix with another step field appended.
            SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(10688) + steps[index].__n7c755af07bf07d49e6e2361b());
            audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(10688) + steps[index].__n7c755af07bf07d49e6e2361b()));
        }

        // Skill pass. Each id matches at most one branch because every branch ends with continue;
        // a null id and an id no branch names queue nothing. Several branches queue the same clip
        // name, so audioClips can hold duplicates, which RevealEnumerator removes before loading.
        for (int index = EmbeddedResourceLoader.bxn(66238); index < steps.Length; index += EmbeddedResourceLoader.bxn(66242))
        {
            string skillId = steps[index].__n02f4d0509942c6181f37f081().__nc555eab45d08845ae9f10d45();
            if (skillId == null)
            {
                continue;
            }

            // Branches pair one or two SpriteCache loads with the matching Prepare call on the
            // party skill, reached through boardMaster, so the effect objects exist before the
            // skill is used.
            if (skillId == SecondaryResourceLoader.bxs(11008) || skillId == SecondaryResourceLoader.bxs(97154))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(103527));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(103564));
                this.boardMaster.GetPartySkill().PreparePulseEffects();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(103609));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(103609)));
                continue;
            }

            // Branches without a clip, like this one, queue only effect sprites.
            if (skillId == SecondaryResourceLoader.bxs(4046) || skillId == SecondaryResourceLoader.bxs(103644))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(103663));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(103718));
                this.boardMaster.GetPartySkill().PrepareSlideEffects();
                continue;
            }

            // Some branches queue the clip before the effect and others after; that only changes
            // list order, and RevealEnumerator keeps the order of first appearance.
            if (skillId == SecondaryResourceLoader.bxs(103763))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(6139));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(6139)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(103778));
                this.boardMaster.GetPartySkill().PrepareVolleyEffect();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(103817) || skillId == SecondaryResourceLoader.bxs(103826))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(103841));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(103874));
                this.boardMaster.GetPartySkill().PrepareGroupPulseEffects();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(103915));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(103915)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(103954))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(103969));
                this.boardMaster.GetPartySkill().PrepareShakeEffects();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104008));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104008)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(104049))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(104062));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(104099));
                this.boardMaster.GetPartySkill().PrepareFlareEffects();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104154));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104154)));
                continue;
            }

            // This skill only prepares its effects on the party skill and loads nothing through
            // SpriteCache.
            if (skillId == SecondaryResourceLoader.bxs(104193))
            {
                this.boardMaster.GetPartySkill().PrepareTrajectoryEffects();
                continue;
            }

            // This skill loads an animation rather than a sprite effect, and the result goes to
            // the animations list.
            if (skillId == SecondaryResourceLoader.bxs(104206))
            {
                SpriteCache.pub().__n77adfc95029e73b173f60e55(SecondaryResourceLoader.bxs(104217));
                this.animations.Add(SpriteCache.pub().__n92de4f26e58b78f2326b1093(SecondaryResourceLoader.bxs(104217)));
                this.boardMaster.GetPartySkill().PrepareSpriteEffects();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(104236))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(6162));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(6162)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(104249));
                this.boardMaster.GetPartySkill().PrepareWaveEffect();
                continue;
            }

            // Queues a clip and an animation together before preparing its effects.
            if (skillId == SecondaryResourceLoader.bxs(95564))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104286));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104286)));
                SpriteCache.pub().__n77adfc95029e73b173f60e55(SecondaryResourceLoader.bxs(104323));
                this.animations.Add(SpriteCache.pub().__n92de4f26e58b78f2326b1093(SecondaryResourceLoader.bxs(104323)));
                this.boardMaster.GetPartySkill().PrepareExtraEffects();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(104342))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(104357));
                this.boardMaster.GetPartySkill().PrepareEffect01();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104396));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104396)));
                continue;
            }

            // Loads an animation and a sprite collection under one name plus two clips; the first
            // clip name is also the one the 98895 action queues in the last pass.
            if (skillId == SecondaryResourceLoader.bxs(102493))
            {
                SpriteCache.pub().__n77adfc95029e73b173f60e55(SecondaryResourceLoader.bxs(104431));
                this.animations.Add(SpriteCache.pub().__n92de4f26e58b78f2326b1093(SecondaryResourceLoader.bxs(104431)));
                this.spriteCollections.Add(SpriteCache.pub().__n02f4d0509942c6181f37f081(SecondaryResourceLoader.bxs(104431)));
                this.boardMaster.GetPartySkill().PrepareBeamEffects();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104442));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104442)));
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104485));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104485)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(104536))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(104555));
                this.boardMaster.GetPartySkill().PrepareEffect09();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(97211))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(104574));
                this.boardMaster.GetPartySkill().PrepareEffect10();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(102318))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104595));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104595)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(104632));
                this.boardMaster.GetPartySkill().PrepareEffect11();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(104675))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104692));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104692)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(104725));
                this.boardMaster.GetPartySkill().PrepareEffectGroup02();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(104768))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104787));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104787)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(104826));
                this.boardMaster.GetPartySkill().PrepareEffect12();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(104871))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104890));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104890)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(104925));
                this.boardMaster.GetPartySkill().PrepareEffectGroup03();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(104970))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104987));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104987)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105024));
                this.boardMaster.GetPartySkill().PrepareEffect13();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(105069))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(105086));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(105086)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105119));
                this.boardMaster.GetPartySkill().PrepareEffectGroup04();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(105164))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105185));
                this.boardMaster.GetPartySkill().PrepareEffect14();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(105212))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(105233));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(105233)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105260));
                this.boardMaster.GetPartySkill().PrepareEffect15();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(105283))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105300));
                this.boardMaster.GetPartySkill().PrepareEffect16();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(97186))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105319));
                this.boardMaster.GetPartySkill().PrepareEffectGroup05();
                continue;
            }

            // Different skills reuse clip names (104595 here, as in the 102318 branch); each reuse
            // appends another copy.
            if (skillId == SecondaryResourceLoader.bxs(105360))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105383));
                this.boardMaster.GetPartySkill().PrepareEffectGroup06();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104595));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104595)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(105412))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105437));
                this.boardMaster.GetPartySkill().PrepareEffectGroup08();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104787));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104787)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(105468))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105491));
                this.boardMaster.GetPartySkill().PrepareEffectGroup07();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104987));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104987)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(105520))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105551));
                this.boardMaster.GetPartySkill().PrepareEffect17();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(105086));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(105086)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(105582))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105611));
                this.boardMaster.GetPartySkill().PrepareEffect18();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104692));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104692)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(105674))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105703));
                this.boardMaster.GetPartySkill().PrepareEffect20();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(105086));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(105086)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(105766))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105797));
                this.boardMaster.GetPartySkill().PrepareEffect19();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104890));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104890)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(8810))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105862));
                this.boardMaster.GetPartySkill().PrepareEffect21();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(8833))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105879));
                this.boardMaster.GetPartySkill().PrepareEffect22();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104692));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104692)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(105938))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105955));
                this.boardMaster.GetPartySkill().PrepareEffect23();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(101912))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104692));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104692)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(105982));
                this.boardMaster.GetPartySkill().PrepareEffect04();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(106011))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104692));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104692)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106026));
                this.boardMaster.GetPartySkill().PrepareEffect06();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(106065))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106084));
                this.boardMaster.GetPartySkill().PrepareEffectGroup01();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104008));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104008)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(106127))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(105086));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(105086)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106144));
                this.boardMaster.GetPartySkill().PrepareEffect05();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(102303))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104890));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104890)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106165));
                this.boardMaster.GetPartySkill().PrepareEffect02();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(102286))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104692));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104692)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106204));
                this.boardMaster.GetPartySkill().PrepareEffect03();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(106245))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106266));
                this.boardMaster.GetPartySkill().PrepareEffect08();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(106311))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(106342));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(106342)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106367));
                this.boardMaster.GetPartySkill().PrepareEffect26();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(106396))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104396));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104396)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106425));
                this.boardMaster.GetPartySkill().PrepareEffect25();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(106460))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(105086));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(105086)));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106477));
                this.boardMaster.GetPartySkill().PrepareEffect24();
                continue;
            }

            // Reuses the second effect and the clip of the 104049 branch with its own first
            // effect.
            if (skillId == SecondaryResourceLoader.bxs(106500))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106525));
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(104099));
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104154));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104154)));
                this.boardMaster.GetPartySkill().PrepareRingEffects();
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(106574))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106587));
                this.boardMaster.GetPartySkill().PrepareEffectGroup09();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104787));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104787)));
                continue;
            }

            if (skillId == SecondaryResourceLoader.bxs(106610))
            {
                SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106623));
                this.boardMaster.GetPartySkill().PrepareEffect07();
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104692));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104692)));
                continue;
            }
        }
        
        // Effect pass: steps whose name field is set have that effect loaded with a second step
        // field as its argument; nothing is appended to the visit lists here.
        int i2 = EmbeddedResourceLoader.bxn(66246);
        while (i2 < steps.Length)
        {
            string effectName = steps[i2].__n68aa2e2ee5dff96e3355e6c7();
            
            if (effectName != null)
            {
                SpriteCache.pub().__n0b427acd4088d248408e38b3(steps[i2].__n68aa2e2ee5dff96e3355e6c7(), steps[i2].__nbeead77994cf573341ec17b5());
            }
            
            i2 += EmbeddedResourceLoader.bxn(66250);
        }
        
        // Action pass: three action names each queue one clip, and any other name queues nothing.
        i2 = EmbeddedResourceLoader.bxn(66254);
        while (i2 < steps.Length)
        {
            string actionName = steps[i2].__n084fed08b978af4d7d196a74();
            
            if (actionName == SecondaryResourceLoader.bxs(98895))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(104442));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(104442)));
            }
            else if (actionName == SecondaryResourceLoader.bxs(106662))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(106673));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(106673)));
            }
            else if (actionName == SecondaryResourceLoader.bxs(106706))
            {
                SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(106717));
                this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(106717)));
            }
            
            i2 += EmbeddedResourceLoader.bxn(66258);
        }
    }
    
    /// <summary>
    /// Prepares the state shared by every entry path, after that path has created the visit lists:
    /// clears start data, preloads common audio and effects, loads the party's and an optional
    /// extra step's assets, resets every panel's visibility, alpha and position, prepares the board
    /// and applies the lock. Entry paths apply their own panel state after it, because it
    /// overwrites visibility, flags and lock.
    /// </summary>
    public virtual void PrepareCommonResources()
    {
        // The PlayerProgress party track is reset and refreshed before the start state is cleared.
        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__necb43e37e6d9a1fe4ea61cb8();
        PlayerProgress.mbt().__ndc0e9c3658a1a3ed1ec94274();
        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n8155675d252720b1ca30eca6(EmbeddedResourceLoader.bxn(66262) != 0, EmbeddedResourceLoader.bxn(66266) != 0);
        DelayedTextQueue.byb().__n8f11b05da785e43e713d0377();
        // Clearing the start state makes the next RequestStart or StartLevel send a fresh start
        // request.
        this.isStarted = EmbeddedResourceLoader.bxn(66270) != 0;
        this.startData = null;
        this.pendingCount = EmbeddedResourceLoader.bxn(66274);
        
        // Party steps are read now and passed to LoadStepResources after the common assets are
        // queued.
        TutorialStep[] steps = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n3dae53a9e8006ebb10e79532();
        
        // EnterFromGuildHunt calls the same GameConfig method with its own fetched flag right
        // after this method returns, replacing the value set here.
        GameConfig.rkb().__n080b7f877def42fe90731289(EmbeddedResourceLoader.bxn(66278) != 0);
        // The names loaded here are fetched again in the same order below and appended; the 13112
        // entry uses the other pair of SpriteCache calls in both places.
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(5842));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(5817));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(106740));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(5937));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(8037));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(106767));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(5794));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(10199));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(106798));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(106825));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(5962));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(106858));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(5867));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(10220));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(94203));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(6249));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(13677));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(6334));
        SpriteCache.pub().__ncf9727309c457cc9ea76b82f(SecondaryResourceLoader.bxs(13112));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(5842)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(5817)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(106740)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(5937)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(8037)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(106767)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(5794)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(10199)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(106798)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(106825)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(5962)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(106858)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(5867)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(10220)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(94203)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(6249)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(13677)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(6334)));
        this.audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(13112)));
        SpriteCache.pub().__ne227583c5361db25dfb8999e(EmbeddedResourceLoader.bxn(66282) != 0);
      
        this.LoadStepResources(steps);
        // An optional extra step goes through the same loader, wrapped in a new array whose length
        // and index are fetched.
        TutorialStep extraStep = PlayerProgress.mbt().__n2b4c342f5433ebe591a1da77();
        if (null != extraStep)
        {
            TutorialStep[] extraSteps = new TutorialStep[EmbeddedResourceLoader.bxn(66286)];
            extraSteps[EmbeddedResourceLoader.bxn(66290)] = extraStep;
            this.LoadStepResources(extraSteps);
        }
        // These SpriteCache calls return shared assets that are appended directly without a name.
        SpriteCache.pub().__n83891d7fe85c33e52c8b4e58();
        this.animations.Add(SpriteCache.pub().__n2f0fd1e89b8de1d57292742e());
        this.spriteCollections.Add(SpriteCache.pub().__ne7cf46a078fed4fafd0b5e3a());
        SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106895));
        SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106928));
        SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(13305));
        // One more clip and effect are queued only when the party track's
        // __ne1f45a611e007e297bc0ed3e is true; EnterFromGuildHunt makes the same check on its own
        // track.
        if (PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__ne1f45a611e007e297bc0ed3e())
        {
            SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(6199));
            this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(6199)));
            SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(9829));
        }
        SpriteCache.pub().__n1bcee686893caf3ffcff659a();
        SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106957));
        SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106976));
        SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(106995));
        SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(107014));
        SpriteCache.pub().__necb43e37e6d9a1fe4ea61cb8(SecondaryResourceLoader.bxs(6453));
        SpriteCache.pub().__necb43e37e6d9a1fe4ea61cb8(SecondaryResourceLoader.bxs(107033));
        SpriteCache.pub().__necb43e37e6d9a1fe4ea61cb8(SecondaryResourceLoader.bxs(7215));
        // The three style keys DFDamageNumber.ApplyValue switches on are passed to SpriteCache
        // here.
        SpriteCache.pub().__n7c755af07bf07d49e6e2361b(SecondaryResourceLoader.bxs(11058));
        SpriteCache.pub().__n7c755af07bf07d49e6e2361b(SecondaryResourceLoader.bxs(14782));
        SpriteCache.pub().__n7c755af07bf07d49e6e2361b(SecondaryResourceLoader.bxs(11080));
        SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(107048));
        SpriteCache.pub().__nf0d945d170deefb36bf8b325();
        SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(11089));
        SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(11116));
        // Cut scenes start and the header refreshes before the visibility pass below.
        this.cutScenes.Play();
        this.header.RefreshVisibility();
        this.header.SpawnBanners();
        ((JObject)header).SetVisible(EmbeddedResourceLoader.bxn(66294) != 0);
        ((JObject)battleTooltip).SetVisible(EmbeddedResourceLoader.bxn(66298) != 0);
        // The chatting panel may not exist; its instance is tested before ResetState is called.
        if (DFChattingPanel.GetInstance())
        {
            DFChattingPanel.GetInstance().ResetState();
        }
        // The party track is refreshed with three calls before bottom reads it to draw slots,
        // leader and buffs.
        TutorialTrack track = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb();
        track.__n90921365237b891815d1bba3();
        track.__n6f9c67eca1b461dd2b9d1d47();
        track.__nc09dd51e98f807bbf4e1608c();
        this.bottom.Refresh();
        this.bottom.RefreshAll();
        this.bottom.UpdateAllSlots();
        this.bottom.UpdateLeader();
        // Positions and alpha are set before the visibility flags below, so panels shown by those
        // flags appear at rest with the chosen alpha.
        this.bottom.UpdateBuffs(EmbeddedResourceLoader.bxn(66302) != 0);
        ((JObject)bottom).SetPosition(this.bottomPosition);
        ((JObject)top).SetAlpha(EmbeddedResourceLoader.bxn(66306));
        ((JObject)top).SetPosition(this.topPosition);
        ((JObject)bottom).SetAlpha(EmbeddedResourceLoader.bxn(66310));
        ((JObject)bottom).SetVisible(EmbeddedResourceLoader.bxn(66314) != 0);
        ((JObject)top).SetVisible(EmbeddedResourceLoader.bxn(66318) != 0);
        ((JObject)boardMaster).SetVisible(EmbeddedResourceLoader.bxn(66322) != 0);
        ((JObject)gameOver).SetVisible(EmbeddedResourceLoader.bxn(66326) != 0);
        // Game-over state is reset here, so an entry path that enables a free retry must do it
        // afterwards, as EnterDungeon does.
        gameOver.ResetState();
        ((JObject)resultPanel).SetVisible(EmbeddedResourceLoader.bxn(66330) != 0);
        ((JObject)guildHuntResultPanel).SetVisible(EmbeddedResourceLoader.bxn(66334) != 0);
        overlay.SetVisible(EmbeddedResourceLoader.bxn(66338) != 0);
        ((JObject)timer).SetVisible(EmbeddedResourceLoader.bxn(66342) != 0);
        ((JObject)progressBar).SetVisible(EmbeddedResourceLoader.bxn(66346) != 0);
        ((JObject)storyConversation).SetVisible(EmbeddedResourceLoader.bxn(66350) != 0);
        ((JObject)effectSprite).SetVisible(EmbeddedResourceLoader.bxn(66354) != 0);
        // The board is prepared and the party skill reset before SetLocked forwards the lock to
        // the board.
        boardMaster.PrepareBoard();
        boardMaster.GetPartySkill().ResetState();
        // isLocked is set from a fetched flag only when the PlayerProgress check for key 12194
        // fails; otherwise the value left from the previous visit is applied again.
        if (!PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(SecondaryResourceLoader.bxs(12194)))
        {
            this.isLocked = EmbeddedResourceLoader.bxn(66358) != 0;
        }
        this.SetLocked(this.isLocked);
        // dungeonType starts every visit as null.
        this.dungeonType = null;
    }
    
    /// <summary>
    /// Enters a visit for a step: resets entry flags, records the step, adjusts the party for the
    /// step's type string, creates fresh asset lists and queues level and board assets, runs
    /// PrepareCommonResources, then applies step-specific panel state and analytics and starts the
    /// start sequence with key. It finishes synchronously and returns an empty enumerator. step is
    /// used unguarded in several places, so it must not be null.
    /// </summary>
    public virtual System.Collections.IEnumerator EnterDungeon(StepRecord step, string key)
    {
        PlayerProgress.mbt().__nd8d49878aeab94df9b338b1d(step.__n8f11b05da785e43e713d0377());
        // The tick id advances here, as in the other entry paths and at the start of each
        // sequence.
        this.NextTickId();
        // hasEntered and requestSent are reset from fetched flags for the new visit.
        this.hasEntered = EmbeddedResourceLoader.bxn(66362) != 0;
        this.requestSent = EmbeddedResourceLoader.bxn(66366) != 0;
        // Setting currentStep while clearing the session and track marks this as a step visit for
        // every later branch.
        this.currentStep = step;
        this.currentSession = null;
        this.currentTrack = null;
        
        // Party adjustment: steps for which __n4bf5122f344554c53bde2ebb is true, 11724 steps and
        // all others each call a different method on the PlayerProgress track.
        if (step != null && step.__n4bf5122f344554c53bde2ebb())
        {
            PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n27c24fcb8474773e2af799d0(EmbeddedResourceLoader.bxn(66370));
        }
        else if (step != null && SecondaryResourceLoader.bxs(11724) == step.__nffe679bb831c95b67dc17819())
        {
            PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n0da8535d16484edc2b956f76();
        }
        else
        {
            PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n0b4c14f59eb1ee3364b19cd8();
        }
        // New lists per visit; PrepareCommonResources and LoadStepResources append to these.
        this.spriteCollections = new List<tk2dSpriteCollectionData>();
        this.animations = new List<tk2dSpriteAnimation>();
        this.characterAnimations = new List<tk2dSpriteAnimation>();
        this.audioClips = new List<AudioClip>();
        // Three clips are queued with the second kind of SpriteCache pair and appended first, so
        // they head audioClips.
        SpriteCache.pub().__ncf9727309c457cc9ea76b82f(SecondaryResourceLoader.bxs(6357));
        SpriteCache.pub().__ncf9727309c457cc9ea76b82f(SecondaryResourceLoader.bxs(6453));
        SpriteCache.pub().__ncf9727309c457cc9ea76b82f(SecondaryResourceLoader.bxs(6468));
        this.audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(6357)));
        this.audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(6453)));
        this.audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(6468)));
        string[] levelIds = step.__necb43e37e6d9a1fe4ea61cb8();
        // Each level id is resolved through DataManager. Its animation is queued and appended, and
        // its sound, when named, is registered with a path from the level without being added to
        // audioClips.
        for (int i = EmbeddedResourceLoader.bxn(66374), count = levelIds.Length; i < count; i += EmbeddedResourceLoader.bxn(66378))
        {
            LevelConfig level = DataManager.fej().__ndc0e9c3658a1a3ed1ec94274(levelIds[i]);
            string animationName = level.__ndbc1b4c900ffe48d575b5da5();
            SpriteCache.pub().__n452ba1ddef80246c48be7690(animationName);
            this.animations.Add(SpriteCache.pub().__nf299791cddd3d6664f667084(animationName));
            string soundName = level.__n77adfc95029e73b173f60e55();
            if (null != soundName)
            {
                string soundPath = level.__ne52d9c508c502347344d8c07();
                SpriteCache.pub().__n835870d4c625c7e60f9122c4(soundName, soundPath);
            }
        }
        
        // The step's own collection and animation are queued before PrepareCommonResources appends
        // the shared assets.
        SpriteCache.pub().__nbd4fc42a21f1f860a1030e6e(step.__nbd4fc42a21f1f860a1030e6e());
        this.spriteCollections.Add(SpriteCache.pub().__n084fed08b978af4d7d196a74(step.__nbd4fc42a21f1f860a1030e6e()));
        SpriteCache.pub().__n1f18d650d205d71d934c3646(step.__nbd4fc42a21f1f860a1030e6e());
        this.animations.Add(SpriteCache.pub().__ndc0e9c3658a1a3ed1ec94274(step.__nbd4fc42a21f1f860a1030e6e()));
        this.PrepareCommonResources();
        // Free retry is enabled after PrepareCommonResources has run gameOver.ResetState.
        if (step != null && step.__n4bf5122f344554c53bde2ebb()) this.gameOver.EnableFreeRetry();
        
        // 11724 steps and steps that carry a value in __n080b7f877def42fe90731289 update the party
        // track in different ways, and both refresh the slot meters afterwards.
        if (SecondaryResourceLoader.bxs(11724) == step.__nffe679bb831c95b67dc17819())
        {
            PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n0356de000a28a7798a3e9289();
            this.bottom.UpdateSlotMeters();
        }
        else if (step.__n080b7f877def42fe90731289() != null)
        {
            PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__necb43e37e6d9a1fe4ea61cb8(step.__n080b7f877def42fe90731289());
            this.bottom.UpdateSlotMeters();
        }
        
        // Progress bar, top panel and board receive the step before lock and flags are decided.
        this.progressBar.SetProgress(step.__n4a64a107f0cb32536e5bce6c());
        this.top.ApplyPlayerState(step);
        this.boardMaster.__n4ba2dda5de045ea17115565f(step);
        // A 10274 step whose __n01ba4719c80b6fe911b091a7 is 98895 locks the board and uses default
        // flags; any other step takes its flags from a PlayerProgress lookup by the step's id
        // field.
        if (step != null && SecondaryResourceLoader.bxs(10274) == step.__nffe679bb831c95b67dc17819() && SecondaryResourceLoader.bxs(98895) == step.__n01ba4719c80b6fe911b091a7())
        {
            this.SetLocked(EmbeddedResourceLoader.bxn(66382) != 0);
            this.bottom.DefaultFlags();
        }
        else if (step != null)
        {
            this.bottom.SetFlags(PlayerProgress.mbt().__n9685b267886e548abf58b64a(step.__n7cb7c4547cf2653590d7a9ac()));
        }
        
        // When the GameConfig switch is on and that same lookup fails, the board is locked again
        // whatever the branch above did.
        if (GameConfig.rkb().__n3bcd568bf4e0fbd910b39710() && step != null && false == PlayerProgress.mbt().__n9685b267886e548abf58b64a(step.__n7cb7c4547cf2653590d7a9ac()))
        {
            this.SetLocked(EmbeddedResourceLoader.bxn(66386) != 0);
        }
        // The event controller receives the step before the check below asks whether an event is
        // active.
        this.boardMaster.GetEventController().__n4ba2dda5de045ea17115565f(step);
        
        // One more clip is queued only when the step asks for it and the event controller reports
        // no active event.
        if (step.__n5df7504bc193ee4c3deadede()) if (false == this.boardMaster.GetEventController().IsEventActive())
        {
            SpriteCache.pub().__ncf9727309c457cc9ea76b82f(SecondaryResourceLoader.bxs(6374));
            this.audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(6374)));
        }
        // 7116 steps for which __n4bf5122f344554c53bde2ebb is false have their gauges prepared on
        // the quest panel.
        if (false == step.__n4bf5122f344554c53bde2ebb()) if (SecondaryResourceLoader.bxs(7116) == step.__nffe679bb831c95b67dc17819())
        {
            this.game.GetDungeonQuestPanel().PrepareGauges(step.__n36a9e7f1c95b82ffb99743e0());
        }
        
        // The footer is hidden for one step name and shown for every other.
        if (SecondaryResourceLoader.bxs(101939) == step.__n68aa2e2ee5dff96e3355e6c7())
        {
            this.bottom.HideFooterAnimated();
        }
        else
        {
            this.bottom.ShowFooterAnimated();
        }
        DefaultOptions.sti((string)null);
        DefaultOptions.cle();
        // Analytics: screen name and event category follow the step, and the label is the step's
        // name or a numeric field turned into text; a step matched by none of the branches sends
        // no event.
        if (step.__n4bf5122f344554c53bde2ebb())
        {
            ScreenTracker.GetInstance().__nffe679bb831c95b67dc17819(SecondaryResourceLoader.bxs(107089));
            ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(107089), SecondaryResourceLoader.bxs(107106), step.__n68aa2e2ee5dff96e3355e6c7(), EmbeddedResourceLoader.bxn(66390));
        }
        else if (SecondaryResourceLoader.bxs(7116) == step.__nffe679bb831c95b67dc17819())
        {
            ScreenTracker.GetInstance().__nffe679bb831c95b67dc17819(SecondaryResourceLoader.bxs(13204));
            ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(13204), SecondaryResourceLoader.bxs(107106), step.__n58f7b0780592032e4d8602a3().ToString(), EmbeddedResourceLoader.bxn(66394));
        }
        else if (SecondaryResourceLoader.bxs(13241) == step.__nffe679bb831c95b67dc17819())
        {
            ScreenTracker.GetInstance().__nffe679bb831c95b67dc17819(SecondaryResourceLoader.bxs(13256));
            ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(13256), SecondaryResourceLoader.bxs(107106), step.__n58f7b0780592032e4d8602a3().ToString(), EmbeddedResourceLoader.bxn(66398));
        }
        else if (SecondaryResourceLoader.bxs(10274) == step.__nffe679bb831c95b67dc17819())
        {
            ScreenTracker.GetInstance().__nffe679bb831c95b67dc17819(SecondaryResourceLoader.bxs(13230));
            ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(13230), SecondaryResourceLoader.bxs(107106), step.__n58f7b0780592032e4d8602a3().ToString(), EmbeddedResourceLoader.bxn(66402));
        }
        // The start sequence runs as its own coroutine; because this method returns an empty
        // enumerator, QuestEnumerator's wait on it ends at once.
        this.StartCoroutine_Auto(this.RunStartSequence(key));
        
        return UnityRuntimeServices.EmptyEnumerator;
    }
    
    public virtual System.Collections.IEnumerator RunRetrySequence()
    {
        return new ResultGenerator(this).GetEnumerator();
    }
    
    public virtual System.Collections.IEnumerator RunLoadSequence(string key)
    {
        return new LoadGenerator(key, this).GetEnumerator();
    }
    
    public virtual System.Collections.IEnumerator RunTurnSequence(string key, int turn, int step, Dictionary<int, ChoiceOption> options)
    {
        return new LoadTurnGenerator(key, turn, step, options, this).GetEnumerator();
    }
    
    /// <summary>
    /// Optionally tweens the panels back, fades the overlay with a repeating ScaleTween and starts
    /// the conversation's Sequence without waiting; the empty enumerator returned completes at
    /// once.
    /// </summary>
    public virtual System.Collections.IEnumerator ShowStoryConversation(bool resetPanels)
    {
        if (resetPanels)
        {
            this.ResetPanelPositions();
        }
        overlay.ClearEffects();
        overlay.AddEffectWithRepeat(new ScaleTween(EmbeddedResourceLoader.ste(66406), EmbeddedResourceLoader.bxn(66410), EmbeddedResourceLoader.ste(66414)), EmbeddedResourceLoader.bxn(66418), EmbeddedResourceLoader.bxn(66422) != 0);
        this.StartCoroutine_Auto(this.storyConversation.Sequence());
        
        return UnityRuntimeServices.EmptyEnumerator;
    }
    
    /// <summary>
    /// Ends a conversation: optionally snaps the panels to rest and sets overlay and conversation
    /// visibility from fetched flags. LoadEnumerator and LoadTurnEnumerator call it without
    /// snapping.
    /// </summary>
    public virtual void SetStoryActive(bool snapPanels)
    {
        if (snapPanels)
        {
            this.SnapPanelPositions();
        }
        overlay.SetVisible(EmbeddedResourceLoader.bxn(66426) != 0);
        ((JObject)storyConversation).SetVisible(EmbeddedResourceLoader.bxn(66430) != 0);
    }
    
    /// <summary>
    /// Enters a visit from a session record: clears step and track, resets the PlayerProgress track
    /// and schedule, creates fresh asset lists, queues two session animations, a fixed collection,
    /// clips and an effect, then runs PrepareCommonResources and applies the session to the top
    /// panel and board with reset flags, a fetched lock and the footer shown.
    /// </summary>
    public virtual System.Collections.IEnumerator EnterFromSession(SessionRecord session)
    {
        // Entry flags are reset the same way as in EnterDungeon.
        this.hasEntered = EmbeddedResourceLoader.bxn(66434) != 0;
        this.requestSent = EmbeddedResourceLoader.bxn(66438) != 0;
        PlayerProgress.mbt().__nd8d49878aeab94df9b338b1d((TutorialTrack)null);
        this.NextTickId();
        this.currentStep = null;
        this.currentSession = session;
        this.currentTrack = null;
        // The same track reset used for ordinary steps in EnterDungeon, followed by clearing the
        // PlayerProgress schedule.
        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n0b4c14f59eb1ee3364b19cd8();
        PlayerProgress.mbt().__ne52d9c508c502347344d8c07((StepSchedule)null);
        this.spriteCollections = new List<tk2dSpriteCollectionData>();
        this.animations = new List<tk2dSpriteAnimation>();
        this.characterAnimations = new List<tk2dSpriteAnimation>();
        this.audioClips = new List<AudioClip>();
        // Two session fields name animations; each is queued and appended.
        SpriteCache.pub().__n452ba1ddef80246c48be7690(session.__n01ba4719c80b6fe911b091a7());
        this.animations.Add(SpriteCache.pub().__nf299791cddd3d6664f667084(session.__n01ba4719c80b6fe911b091a7()));
        SpriteCache.pub().__n452ba1ddef80246c48be7690(session.__ndbc1b4c900ffe48d575b5da5());
        this.animations.Add(SpriteCache.pub().__nf299791cddd3d6664f667084(session.__ndbc1b4c900ffe48d575b5da5()));
        // A fixed collection takes the place of the step collection a step visit would load.
        SpriteCache.pub().__nbd4fc42a21f1f860a1030e6e(SecondaryResourceLoader.bxs(7090));
        this.spriteCollections.Add(SpriteCache.pub().__n084fed08b978af4d7d196a74(SecondaryResourceLoader.bxs(7090)));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(6274));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(6274)));
        SpriteCache.pub().__ncf9727309c457cc9ea76b82f(SecondaryResourceLoader.bxs(6396));
        this.audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(6396)));
        SpriteCache.pub().__ncf9727309c457cc9ea76b82f(SecondaryResourceLoader.bxs(6453));
        this.audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(6453)));
        SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(107117));
        this.PrepareCommonResources();
        this.top.ApplyResultState(session);
        this.boardMaster.__nae3da26252ff31478ab64ae9(session);
        this.bottom.ResetFlags();
        this.SetLocked(EmbeddedResourceLoader.bxn(66442) != 0);
        this.bottom.ShowFooterAnimated();
        DefaultOptions.sti((string)null);
        DefaultOptions.cle();
        ScreenTracker.GetInstance().__nffe679bb831c95b67dc17819(SecondaryResourceLoader.bxs(107150));
        // The addition inside the parentheses is numeric and done before concatenation; without
        // them the session value and the fetched offset would be appended as two separate pieces
        // of text.
        ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(107150), SecondaryResourceLoader.bxs(107106), SecondaryResourceLoader.bxs(107159) + (session.__n9652595f37edd08c51dfa265() + EmbeddedResourceLoader.bxn(66446)), EmbeddedResourceLoader.bxn(66450));
        // The start sequence gets no key, and with no current step StartEnumerator goes to the
        // quest line.
        this.StartCoroutine_Auto(this.RunStartSequence(null));
        
        return UnityRuntimeServices.EmptyEnumerator;
    }
    
    public virtual System.Collections.IEnumerator RunExitSequence()
    {
        return new PanelGenerator(this).GetEnumerator();
    }
    
    /// <summary>
    /// Enters a visit for a TutorialTrack. It resets state like EnterFromSession, loads the track's
    /// collection with a fixed fallback name, runs PrepareCommonResources, queues track audio,
    /// applies bonuses summed from skills, refreshes the track, loads its steps and hands it to the
    /// top panel and board with cleared flags and a fetched lock.
    /// </summary>
    public virtual System.Collections.IEnumerator EnterFromGuildHunt(TutorialTrack track, List<string> skills)
    {
        this.hasEntered = EmbeddedResourceLoader.bxn(66454) != 0;
        this.requestSent = EmbeddedResourceLoader.bxn(66458) != 0;
        
        PlayerProgress.mbt().__nd8d49878aeab94df9b338b1d((TutorialTrack)null);
        this.NextTickId();
        this.currentStep = null;
        this.currentSession = null;
        this.currentTrack = track;
        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n0b4c14f59eb1ee3364b19cd8();
        PlayerProgress.mbt().__ne52d9c508c502347344d8c07((StepSchedule)null);
        this.spriteCollections = new List<tk2dSpriteCollectionData>();
        this.animations = new List<tk2dSpriteAnimation>();
        this.characterAnimations = new List<tk2dSpriteAnimation>();
        this.audioClips = new List<AudioClip>();

        string collectionName = track.__n17564af7f02d007fde572f14();
        // A track without a collection name uses the fixed fallback; only a named collection also
        // has an animation queued.
        if (collectionName == null)
        {
            collectionName = SecondaryResourceLoader.bxs(6495);
        }
        
        SpriteCache.pub().__nbd4fc42a21f1f860a1030e6e(collectionName);
        this.spriteCollections.Add(SpriteCache.pub().__n084fed08b978af4d7d196a74(collectionName));
        if (collectionName != SecondaryResourceLoader.bxs(6495))
        {
            SpriteCache.pub().__n1f18d650d205d71d934c3646(collectionName);
            this.animations.Add(SpriteCache.pub().__ndc0e9c3658a1a3ed1ec94274(collectionName));
        }
        this.PrepareCommonResources();
        // Called after PrepareCommonResources so this flag replaces the one that method set.
        GameConfig.rkb().__n080b7f877def42fe90731289(EmbeddedResourceLoader.bxn(66462) != 0);
        SpriteCache.pub().__ncf9727309c457cc9ea76b82f(SecondaryResourceLoader.bxs(6495));
        SpriteCache.pub().__ncf9727309c457cc9ea76b82f(SecondaryResourceLoader.bxs(6453));
        SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(6297));
        this.audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(6495)));
        this.audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(6453)));
        this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(6297)));
        // The same optional clip and effect as in PrepareCommonResources, gated by this track's
        // own check.
        if (track.__ne1f45a611e007e297bc0ed3e())
        {
            SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(6199));
            this.audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db(SecondaryResourceLoader.bxs(6199)));
            SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(9829));
        }
        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n8155675d252720b1ca30eca6(EmbeddedResourceLoader.bxn(66466) != 0, EmbeddedResourceLoader.bxn(66470) != 0);
        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__nc09dd51e98f807bbf4e1608c();
        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n6f9c67eca1b461dd2b9d1d47();
        // Four bonuses start at fetched values, and each matching skill name adds the GameConfig
        // amount for that name, so two entries of the 107170 skill add its amount to healBonus
        // twice. Unknown names are logged and skipped; a null list keeps the starting values.
        float healBonus = EmbeddedResourceLoader.bxn(66474);
        float powerBonus = EmbeddedResourceLoader.bxn(66478);
        float speedBonus = EmbeddedResourceLoader.bxn(66482);
        float defenseBonus = EmbeddedResourceLoader.bxn(66486);
        if (null != skills)
        {
            for (int i = EmbeddedResourceLoader.bxn(66490); i < skills.Count; i += EmbeddedResourceLoader.bxn(66494))
            {
                if (skills[i] == SecondaryResourceLoader.bxs(107170))
                {
                    healBonus += GameConfig.rkb().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(107170));
                }
                else if (skills[i] == SecondaryResourceLoader.bxs(107189))
                {
                    powerBonus += GameConfig.rkb().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(107189));
                }
                else if (skills[i] == SecondaryResourceLoader.bxs(107210))
                {
                    speedBonus += GameConfig.rkb().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(107210));
                }
                else if (skills[i] == SecondaryResourceLoader.bxs(107231))
                {
                    defenseBonus += GameConfig.rkb().__n12200e3db252eac7e87be072(SecondaryResourceLoader.bxs(107231));
                }
                else
                {
                    Debug.LogError(SecondaryResourceLoader.bxs(107258) + skills[i]);
                }
            }
        }
        // Bonuses are applied to the party track before the visit track and its steps are
        // refreshed and loaded.
        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n1b696403d8982756c236afbc(healBonus, powerBonus, speedBonus, defenseBonus);
        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__necb43e37e6d9a1fe4ea61cb8();
        track.__n8155675d252720b1ca30eca6(EmbeddedResourceLoader.bxn(66498) != 0, EmbeddedResourceLoader.bxn(66502) != 0);
        track.__nc09dd51e98f807bbf4e1608c();
        track.__n6f9c67eca1b461dd2b9d1d47();
        track.__necb43e37e6d9a1fe4ea61cb8();
        // The track's steps are loaded in addition to the party steps PrepareCommonResources
        // already loaded.
        this.LoadStepResources(track.__n3dae53a9e8006ebb10e79532());
        this.top.ApplyChangeState(track);
        this.boardMaster.__nb3aeb77def2454027eb0d277(track);
        this.bottom.ClearFlags();
        this.bottom.UpdateBuffs(EmbeddedResourceLoader.bxn(66506) != 0);
        this.bottom.UpdateSlotMeters();
        this.SetLocked(EmbeddedResourceLoader.bxn(66510) != 0);
        this.bottom.ShowFooterAnimated();
        DefaultOptions.sti((string)null);
        DefaultOptions.cle();
        ScreenTracker.GetInstance().__nffe679bb831c95b67dc17819(SecondaryResourceLoader.bxs(107303));
        ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(107303), SecondaryResourceLoader.bxs(107106), string.Empty, EmbeddedResourceLoader.bxn(66514));
        // As on the session path, the start sequence gets no key and ends on the quest line.
        this.StartCoroutine_Auto(this.RunStartSequence(null));
        
        return UnityRuntimeServices.EmptyEnumerator;
    }
    
    public virtual System.Collections.IEnumerator RunTimerSequence()
    {
        return new ResetGenerator(this).GetEnumerator();
    }
    
    /// <summary>
    /// Shows one of two frames from a shared collection and slides it into place: the target is
    /// derived from the sprite's measured size, the sprite starts offset along the third component
    /// by a share of its width, and a ShakeTween carries it to the target over a fetched duration.
    /// </summary>
    public virtual void ShowSpriteLayout(bool useFirstSprite)
    {
        ((JObject)effectSprite).SetAlpha(EmbeddedResourceLoader.bxn(66518));
        ((JObject)effectSprite).ClearEffects();
        ((JObject)effectSprite).SetVisible(EmbeddedResourceLoader.bxn(66522) != 0);
        if (useFirstSprite)
        {
            effectSprite.SetSprite4(SpriteCache.pub().__ne7cf46a078fed4fafd0b5e3a(), SecondaryResourceLoader.bxs(107310));
        }
        else
        {
            effectSprite.SetSprite4(SpriteCache.pub().__ne7cf46a078fed4fafd0b5e3a(), SecondaryResourceLoader.bxs(107339));
        }
        
        // Read after SetSprite4 so the offsets use the chosen frame's size.
        Vector2 size = effectSprite.GetDimensions();
        // Target components subtract or add the measured width and height, each divided by a
        // fetched amount.
        Vector4 target = new Vector4(EmbeddedResourceLoader.bxn(66526), EmbeddedResourceLoader.bxn(66530), EmbeddedResourceLoader.bxn(66534) + size.x / EmbeddedResourceLoader.ste(66538), EmbeddedResourceLoader.bxn(66542) - size.y / EmbeddedResourceLoader.ste(66546));
        ((JObject)effectSprite).SetPosition(target + new Vector4(EmbeddedResourceLoader.bxn(66550), EmbeddedResourceLoader.bxn(66554), EmbeddedResourceLoader.bxn(66558) - size.x / EmbeddedResourceLoader.bxn(66562), EmbeddedResourceLoader.bxn(66566)));
        ((JObject)effectSprite).AddEffectWithDuration(new ShakeTween(target, EmbeddedResourceLoader.ste(66570), EmbeddedResourceLoader.bxn(66574) != 0), EmbeddedResourceLoader.bxn(66578));
    }
    
    /// <summary>
    /// Fades the sprite from its current alpha only while it is active and visible; a hidden sprite
    /// just has its effects cleared.
    /// </summary>
    public virtual void HideSpriteLayout()
    {
        ((JObject)effectSprite).ClearEffects();
        if (((JObject)effectSprite).IsActiveAndVisible())
            ((JObject)effectSprite).AddEffectWithRepeat(new ScaleTween(((JObject)effectSprite).GetAlpha(), EmbeddedResourceLoader.bxn(66582), EmbeddedResourceLoader.ste(66586)), EmbeddedResourceLoader.bxn(66590), EmbeddedResourceLoader.bxn(66594) != 0);
    }
    
    /// <summary>
    /// Applies a start response: marks the visit started, stores the data and resets pendingCount.
    /// With data it records seasonal progress, applies the data to PlayerProgress, measures how
    /// much a counter grew, and passes party names to the quest panel.
    /// </summary>
    private void ApplyStartData(Dictionary<string, object> data)
    {
        this.isStarted = EmbeddedResourceLoader.bxn(66598) != 0;
        this.startData = data;
        this.pendingCount = EmbeddedResourceLoader.bxn(66602);
        // A null response stops here, with isStarted already set and pendingCount at its reset
        // value.
        if (RuntimeServices.EqualityOperator(data, null))
        {
            return;
        }
        // currentStep is dereferenced here, so a non-null response is expected only on step
        // visits.
        if (currentStep.__nf299791cddd3d6664f667084())
        {
            PlayerProgress.mbt().__nff86c77e8ead00caf9bc3d3d(currentStep.__n7cb7c4547cf2653590d7a9ac());
            if (currentStep.__n77adfc95029e73b173f60e55())
            {
                DungeonConfig.idn().__n01ba4719c80b6fe911b091a7(currentStep.__ne77b9a9ae9e30b0dbdb6f510());
            }
        }
        // pendingCount is the growth of a PlayerProgress counter across applying the data: 12
        // before and 14 after gives 2. Steps for which __n4bf5122f344554c53bde2ebb is true keep
        // the reset value.
        int countBefore = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n8f11b05da785e43e713d0377();
        PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(data);
        PlayerProgress.mbt().__n2347f5a2b07e8617c56ff8a8(currentStep);
        // Party names are cleared first, so a response without the names key leaves none from an
        // earlier start.
        game.GetDungeonQuestPanel().SetPartyNames((List<string>)null);
        int countAfter = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n8f11b05da785e43e713d0377();
        if (null != currentStep && false == currentStep.__n4bf5122f344554c53bde2ebb())
        {
            pendingCount = countAfter - countBefore;
        }
        if (data.ContainsKey(SecondaryResourceLoader.bxs(107368)))
        {
            // Names must arrive as object[]; a value of another type is ignored, and entries that
            // are not strings become null through as.
            object[] names = data[SecondaryResourceLoader.bxs(107368)] as object[];
            if (null != names)
            {
                List<string> nameList = new List<string>();
                for (int i = EmbeddedResourceLoader.bxn(66606); i < names.Length; i += EmbeddedResourceLoader.bxn(66610))
                {
                    nameList.Add(names[i] as string);
                }
                game.GetDungeonQuestPanel().SetPartyNames(nameList);
            }
        }
    }
    
    /// <summary>
    /// Starts play after the reveal. If no start response has been applied, a step for which
    /// __n4bf5122f344554c53bde2ebb is false sends a start request; one for which it is true shows
    /// ShowLevelUp first when pendingCount exceeds a fetched threshold and then reconnects, or
    /// reconnects at once. An already started visit goes straight to the quest line.
    /// </summary>
    private void RequestStart(string key)
    {
        // The key travels in a context object so the handlers created below read the same value
        // when they run.
        TargetContext context = new TargetContext();
        context.key = key;
        PlayerProgress.mbt().__nd8d49878aeab94df9b338b1d((TutorialTrack)null);
        if (!this.isStarted)
        {
            bool seasonal = this.currentStep.__nf299791cddd3d6664f667084();
            if (!this.currentStep.__n4bf5122f344554c53bde2ebb())
            {
                DFOverlay.GetInstance().ShowLoading();
                // The response goes to LoginResponseHandler.OnResponse, which applies the start
                // data and continues to CheckScheduleAndLoad, or shows the error and continues to
                // the quest line.
                DFNetwork.GetInstance().RequestNamedFlaggedCoroutine(currentStep.__n2f0fd1e89b8de1d57292742e(),
                    currentStep.__n58f7b0780592032e4d8602a3(),
                    currentStep.__ne52d9c508c502347344d8c07(),
                    seasonal,
                    PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n55fa5810fbb2760e86d57852(),
                    DFNetwork.EXCEPTION_YESNO_RESET,
                    new ErrorCallback(new LoginResponseHandler(this, context).OnResponse));
            }
            else if (pendingCount > EmbeddedResourceLoader.bxn(66614))
            {
                DFOverlay.GetInstance().ShowLevelUp(pendingCount, new ChoiceOption(GetRetryRoutine));
            }
            else
            {
                // With nothing pending, control leaves through ConnectRoutine with a null
                // destination.
                this.StartCoroutine_Auto(game.ConnectRoutine((string)null));
            }
        }
        else
        {
            this.StartQuestLine(context.key);
        }
    }
    
    /// <summary>
    /// Before the quest line, a PlayerProgress schedule whose flag is false and whose count reaches
    /// a fetched threshold raises a popup: the first callback sends a request through
    /// FetchCharacterHandler, the second goes to the quest line through ShowCharacterHandler. Any
    /// other case goes straight to the quest line.
    /// </summary>
    private void CheckScheduleAndLoad(string key)
    {
        CharacterContext context = new CharacterContext();
        context.key = key;
        context.schedule = PlayerProgress.mbt().__n36a9e7f1c95b82ffb99743e0();
        if (!RuntimeServices.EqualityOperator(context.schedule, null))
        {
            if (!context.schedule.__ndbc1b4c900ffe48d575b5da5() && context.schedule.__nffe679bb831c95b67dc17819() >= EmbeddedResourceLoader.bxn(66618))
            {
                DFOverlay.GetInstance().HideLoading();
                DFOverlay.GetInstance().ShowScheduleConfirmPopup(context.schedule, new VoidCallback(new FetchCharacterHandler(this, context).Invoke), new VoidCallback(new ShowCharacterHandler(context, this).Invoke));
                return;
            }
        }
        this.StartQuestLine(context.key);
    }
    
    /// <summary>
    /// Reports the party's state and then leaves. With no current step it exits at once. 11724
    /// steps send their turn batch instead; any other step sends one of two requests chosen by
    /// flagged, and whatever the response, UnitActionHandler applies the data and calls ExitDungeon
    /// with the given step and exit key.
    /// </summary>
    public virtual void SendUnitAction(TutorialStep step, string exitKey, bool flagged)
    {
        Boo.Lang.ICallable callback;
        UnitContext context = new UnitContext();
        context.step = step;
        context.exitKey = exitKey;
        if (RuntimeServices.EqualityOperator(this.currentStep, null))
        {
            this.ExitDungeon(null, null);
        }
        else
        {
            callback = new ErrorCallback(new UnitActionHandler(this, context).OnResponse);
            // Any open confirm popup is closed before the request goes out.
            DFOverlay.GetInstance().CloseConfirmPopupIfOpen();
            if (SecondaryResourceLoader.bxs(11724) != currentStep.__nffe679bb831c95b67dc17819())
            {
                DFOverlay.GetInstance().ShowLoading();
                // The flagged request also sends the step's __ne52d9c508c502347344d8c07 value and
                // a fetched flag; the other sends only the key, id and party value.
                if (flagged)
                {
                    DFNetwork.GetInstance().RequestNamedFlaggedCoroutine(currentStep.__n2f0fd1e89b8de1d57292742e(),
                        currentStep.__n58f7b0780592032e4d8602a3(),
                        currentStep.__ne52d9c508c502347344d8c07(),
                        EmbeddedResourceLoader.bxn(66622) != 0,
                        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n55fa5810fbb2760e86d57852(),
                        DFNetwork.EXCEPTION_CB,
                        callback);
                }
                else
                {
                    DFNetwork.GetInstance().RequestNamedCountCoroutine(currentStep.__n2f0fd1e89b8de1d57292742e(),
                        currentStep.__n58f7b0780592032e4d8602a3(),
                        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n55fa5810fbb2760e86d57852(),
                        DFNetwork.EXCEPTION_CB,
                        callback);
                }
            }
            else
            {
                this.SendTurnActions();
            }
        }
    }
    
    /// <summary>
    /// Builds and sends the batch for an 11724 step: a state per party unit keyed by a step field,
    /// a state per monster slot, a pending flag and a cleared flag. With no active monster on the
    /// board it only shows a message. currentStep must be set.
    /// </summary>
    public virtual void SendTurnActions()
    {
        SyncContext context = new SyncContext();
        // Board key is the step's key field, the same one the other requests send.
        string boardKey = this.currentStep.__n2f0fd1e89b8de1d57292742e();
        Dictionary<int, object> unitStates = new Dictionary<int, object>();
        TutorialStep[] steps = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n3dae53a9e8006ebb10e79532();
        // allDefeated starts from a fetched flag and is changed by any unit above the threshold
        // below.
        bool allDefeated = EmbeddedResourceLoader.bxn(66626) != 0;
        for (int i = EmbeddedResourceLoader.bxn(66630); i < steps.Length; i += EmbeddedResourceLoader.bxn(66642))
        {
            Dictionary<string, object> unitState = new Dictionary<string, object>();

            // Ratio of two per-unit values read by index; a zero divisor gives infinity or NaN
            // through float division instead of throwing.
            float hpRatio = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n843c31b0edd6b40adaecd13c(i);
            hpRatio /= PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__ne422890f83df8359158dde7b(i);
            float sp = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__nb9540e7f07b10cab6fdfd23c(i);
            unitState[SecondaryResourceLoader.bxs(17788)] = hpRatio;
            unitState[SecondaryResourceLoader.bxs(17930)] = sp;
            // A unit whose ratio is above a fetched threshold, or NaN since comparisons with NaN
            // fail, sets allDefeated to a fetched flag.
            if (!(hpRatio <= EmbeddedResourceLoader.bxn(66634))) allDefeated = EmbeddedResourceLoader.bxn(66638) != 0;
            // Units are keyed by a step field; two steps with the same key keep only the later
            // state.
            unitStates[steps[i].__ndbc1b4c900ffe48d575b5da5()] = unitState;
        }
        context.hasPending = EmbeddedResourceLoader.bxn(66646) != 0;
        List<Dictionary<string, object>> monsterStates = new List<Dictionary<string, object>>();
        // One state per monster slot, each preset with a fetched value under the same key the unit
        // ratio uses.
        int monsterCount = this.currentStep.__nc24025b9242182ff1ca35ba5();
        for (int i = EmbeddedResourceLoader.bxn(66650); i < monsterCount; i += EmbeddedResourceLoader.bxn(66658))
        {
            Dictionary<string, object> monsterState = new Dictionary<string, object>();
            monsterState[SecondaryResourceLoader.bxs(17788)] = EmbeddedResourceLoader.bxn(66654);
            monsterStates.Add(monsterState);
        }

        bool hasActiveMonster = EmbeddedResourceLoader.bxn(66662) != 0;
        DFMonster[] monsters = boardMaster.__nec8931dc826cc87938782e84();
        for (int i = EmbeddedResourceLoader.bxn(66666); i < monsters.Length; i += EmbeddedResourceLoader.bxn(66682))
        {
            // Inactive monsters are skipped; any active one sets hasActiveMonster, even if it is
            // ready.
            if (!monsters[i].IsActive2()) continue;

            hasActiveMonster = EmbeddedResourceLoader.bxn(66670) != 0;
            if (!monsters[i].IsReady())
            {
                int monsterIndex = monsters[i].GetMonsterData().__n8411fbeb6f7a0d0cba9595af();
                // Only indexes within the preset slots update a state. With three slots, an
                // unready monster with index 1 and count 40 writes 40 into slot 1 and marks the
                // batch pending, while index 5 changes nothing.
                if (monsterIndex >= EmbeddedResourceLoader.bxn(66674))
                {
                    if (monsterIndex < monsterStates.Count)
                    {
                        Dictionary<string, object> monsterState = monsterStates[monsterIndex];
                        monsterState[SecondaryResourceLoader.bxs(17788)] = monsters[i].GetCount();
                        context.hasPending = EmbeddedResourceLoader.bxn(66678) != 0;
                    }
                }
            }
        }

        if (!hasActiveMonster)
        {
            // No request is sent and no loading shown when the board has no active monster.
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(107417), new string[EmbeddedResourceLoader.bxn(66686)], null);
        }
        else
        {
            // isCleared starts from comparing the pending flag, as 1 or 0, with a fetched value,
            // and is then replaced by fetched flags when the step's count field is zero or
            // allDefeated is false.
            bool isCleared = (context.hasPending ? 1 : 0) == EmbeddedResourceLoader.bxn(66690);
            if (isCleared)
            {
                if (currentStep.__n681952bf0a0f7ca811b5e07c() == 0)
                {
                    isCleared = EmbeddedResourceLoader.bxn(66694) != 0;
                }

                if (!allDefeated)
                {
                    isCleared = EmbeddedResourceLoader.bxn(66698) != 0;
                }
            }

            DFOverlay.GetInstance().ShowLoading();
            // SyncResponseHandler handles the result, using context.hasPending to choose between
            // the reward display and a status request.
            DFNetwork.GetInstance().RequestSessionBatchCoroutine(boardKey,
                context.hasPending,
                isCleared,
                unitStates,
                monsterStates.ToArray(),
                DFNetwork.EXCEPTION_YESNO_RESET,
                new ErrorCallback(new SyncResponseHandler(this, context).OnResponse));
        }
    }

    /// <summary>
    /// Leaves the dungeon. With a step, the game's DownloadRoutine is started for it and target.
    /// Without one, target chooses the destination; a null target maps the current step: a 10274
    /// step goes to one of two places depending on whether its __n01ba4719c80b6fe911b091a7 is
    /// 98895, 13241 and 11724 steps map to fixed places, and anything else, including no step, uses
    /// 103514.
    /// </summary>
    public virtual void ExitDungeon(TutorialStep step, string target)
    {
        if (step != null)
        {
            // DownloadRoutine is started, not awaited.
            this.StartCoroutine_Auto(game.DownloadRoutine(step, target));
        }
        else
        {
            string destination = SecondaryResourceLoader.bxs(103514);
            if (target == null)
            {
                if (currentStep != null && currentStep.__nffe679bb831c95b67dc17819() == SecondaryResourceLoader.bxs(10274))
                {
                    if (currentStep.__n01ba4719c80b6fe911b091a7() == SecondaryResourceLoader.bxs(98895))
                    {
                        destination = SecondaryResourceLoader.bxs(107496);
                    }
                    else
                    {
                        destination = SecondaryResourceLoader.bxs(10274);
                    }
                }
                else if (currentStep != null && currentStep.__nffe679bb831c95b67dc17819() == SecondaryResourceLoader.bxs(13241))
                {
                    destination = SecondaryResourceLoader.bxs(107519);
                }
                else if (currentStep != null && currentStep.__nffe679bb831c95b67dc17819() == SecondaryResourceLoader.bxs(11724))
                {
                    destination = SecondaryResourceLoader.bxs(11724);
                }
            }
            else
            {
                // An explicit target wins over the mapping from the current step.
                destination = target;
            }
            this.StartCoroutine_Auto(game.ConnectRoutine(destination));
        }
    }
    
    private void OnNextLevel()
    {
        // OnNextLevel and OnReplayLevel differ only in the fetched flag passed as isNext.
        this.StartLevel(EmbeddedResourceLoader.bxn(66702) != 0);
    }
  
    private void OnReplayLevel()
    {
        this.StartLevel(EmbeddedResourceLoader.bxn(66706) != 0);
    }
    
    /// <summary>
    /// Starts the same or the next level after a result. A step for which
    /// __n4bf5122f344554c53bde2ebb is true commits the board's ticks and reruns the quest intro
    /// with a fixed key. Any other step checks energy first, then sends a start request, or when
    /// already started runs ShowLevelUp for a pending count before RequestLevelStart.
    /// </summary>
    private void StartLevel(bool isNext)
    {
        // isNext is kept in a context object shared by the response and ShowLevelUp callbacks.
        RetryContext context = new RetryContext();
        context.isNext = isNext;
        int level = 0;
        int levelCost = 0;
        if (context.isNext)
        {
            // Level is the step's level field plus a fetched offset when moving on.
            level = currentStep.__n9d1e0e2d9459d06523ad13e2() + EmbeddedResourceLoader.bxn(66710);
            levelCost = currentStep.__n36a9e7f1c95b82ffb99743e0().__n084fed08b978af4d7d196a74(level - EmbeddedResourceLoader.bxn(66714), currentStep.__nef6cbd2161eaea7943ce8693());
        }
        else
        {
            level = currentStep.__n9d1e0e2d9459d06523ad13e2();
            levelCost = currentStep.__n36a9e7f1c95b82ffb99743e0().__n084fed08b978af4d7d196a74(level, currentStep.__nef6cbd2161eaea7943ce8693());
        }
        int nextCost = currentStep.__n36a9e7f1c95b82ffb99743e0().__n084fed08b978af4d7d196a74(level, currentStep.__nef6cbd2161eaea7943ce8693());
        // PlayerProgress's current track reference is cleared before either branch.
        PlayerProgress.mbt().__nd8d49878aeab94df9b338b1d((TutorialTrack)null);
        if (currentStep.__n4bf5122f344554c53bde2ebb())
        {
            ((JObject)this.boardMaster).CommitTicksRecursive();
            // A null step makes QuestEnumerator fall back to currentStep.
            this.StartCoroutine_Auto(this.RunQuestIntro(null, SecondaryResourceLoader.bxs(107550)));
        }
        else
        {
            ChapterData chapter = currentStep.__n36a9e7f1c95b82ffb99743e0();
            string mode = currentStep.__nef6cbd2161eaea7943ce8693();
            // Energy cost comes from the chapter for this level and mode and is multiplied by a
            // GameConfig factor when the step's __ne52d9c508c502347344d8c07 is true; a cost of 5
            // with a factor of 3 needs 15, and a PlayerProgress value of 12 then only shows the
            // 107559 message.
            int energyCost = chapter.__n4bf5122f344554c53bde2ebb(level, mode);
            if (currentStep.__ne52d9c508c502347344d8c07())
            {
                energyCost *= GameConfig.rkb().__nf0d945d170deefb36bf8b325();
            }
            if (PlayerProgress.mbt().__naebd54197f941f2940dc67e5() < energyCost)
            {
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(107559), new string[EmbeddedResourceLoader.bxn(66718)], null);
            }
            else if (!isStarted)
            {
                // A start request goes out only when the network instance exists;
                // ActionResponseHandler applies the data and then runs ShowLevelUp or
                // RequestLevelStart.
                if (DFNetwork.GetInstance() != null)
                {
                    DFOverlay.GetInstance().ShowLoading();
                    DFNetwork.GetInstance().RequestNamedFlaggedCoroutine(currentStep.__n2f0fd1e89b8de1d57292742e(), 
                    currentStep.__n58f7b0780592032e4d8602a3(), currentStep.__ne52d9c508c502347344d8c07(), EmbeddedResourceLoader.bxn(66722) != 0,
                    PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n55fa5810fbb2760e86d57852(), DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(new ActionResponseHandler(context, this).OnResponse));
                }
            }
            else
            {
                DFOverlay.GetInstance().ShowLoading();
                // Already started: a pending count above a fetched threshold is shown first, with
                // the loading indicator hidden again, and RetryAfterDelayHandler then calls
                // RequestLevelStart; otherwise the request goes out now.
                if (pendingCount > EmbeddedResourceLoader.bxn(66726))
                {
                    DFOverlay.GetInstance().HideLoading();
                    DFOverlay.GetInstance().ShowLevelUp(pendingCount, new VoidCallback(new RetryAfterDelayHandler(this, context).Invoke));
                }
                else
                {
                    this.RequestLevelStart(context.isNext);
                }
            }
        }
    }
    
    /// <summary>
    /// Sends the request that moves to the chosen level. Two PlayerProgress checks can stop it
    /// first, each showing a message whose button starts a routine: GetStartRoutine reconnects to a
    /// fixed destination, GetPlayRoutine downloads a PlayerProgress step. Otherwise level, chapter
    /// and schedule go into a context for MoveResponseHandler.
    /// </summary>
    private void RequestLevelStart(bool isNext)
    {
        MoveContext context = new MoveContext();

        if (PlayerProgress.mbt().__nc09dd51e98f807bbf4e1608c())
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(107602), new string[EmbeddedResourceLoader.bxn(66730)], new CoroutineCallbackAdapter(GetStartRoutine));
        }
        else
        {
            // The second check applies only while a GameConfig switch is on.
            if (GameConfig.rkb().__n1b696403d8982756c236afbc())
            {
                if (PlayerProgress.mbt().__n9ddee67f21f22b7d7795f6f6())
                {
                    DFOverlay.GetInstance().HideLoading();
                    DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(107641), new string[EmbeddedResourceLoader.bxn(66734)], new CoroutineCallbackAdapter(GetPlayRoutine));
                    return;
                }
            }
            // Level is computed the same way as in StartLevel.
            if (isNext)
            {
                context.level = currentStep.__n9d1e0e2d9459d06523ad13e2() + EmbeddedResourceLoader.bxn(66738);
            }
            else
            {
                context.level = currentStep.__n9d1e0e2d9459d06523ad13e2();
            }
            int levelCost = currentStep.__n36a9e7f1c95b82ffb99743e0().__n084fed08b978af4d7d196a74(context.level, currentStep.__nef6cbd2161eaea7943ce8693());
            context.chapter = currentStep.__n36a9e7f1c95b82ffb99743e0();
            context.schedule = PlayerProgress.mbt().__n36a9e7f1c95b82ffb99743e0();
            // Defaults sent when PlayerProgress has no schedule.
            int scheduleCount = EmbeddedResourceLoader.bxn(66742);
            bool scheduleFlag = EmbeddedResourceLoader.bxn(66746) != 0;
            if (!RuntimeServices.EqualityOperator(context.schedule, null))
            {
                scheduleCount = context.schedule.__nffe679bb831c95b67dc17819();
                scheduleFlag = context.schedule.__ndbc1b4c900ffe48d575b5da5();
            }

            // The cost, the schedule's count and flag, a fetched flag and the step's
            // __ne52d9c508c502347344d8c07 value are sent together.
            DFNetwork.GetInstance().RequestFlaggedCoroutine(levelCost, scheduleCount, scheduleFlag,
                EmbeddedResourceLoader.bxn(66750) != 0,
                currentStep.__ne52d9c508c502347344d8c07(), DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(new MoveResponseHandler(this, context).OnResponse));
        }
    }
    
    private System.Collections.IEnumerator RunQuestIntro(StepRecord step, string key)
    {
        return new QuestGenerator(step, key, this).GetEnumerator();
    }
    
    private System.Collections.IEnumerator RunStartSequence(string key)
    {
        return new StartGenerator(key, this).GetEnumerator();
    }
    
    /// <summary>
    /// Starts the quest line without waiting; it is where every start path continues.
    /// </summary>
    private void StartQuestLine(string key)
    {
        this.StartCoroutine_Auto(this.QuestLineRoutine(key));
    }
    
    private System.Collections.IEnumerator QuestLineRoutine(string key)
    {
        return new QuestLineGenerator(key, this).GetEnumerator();
    }
    
    /// <summary>
    /// Runs the summary sequence as its own coroutine.
    /// </summary>
    private void StartSummary()
    {
        this.StartCoroutine_Auto(this.SummaryRoutine());
    }
    
    public virtual System.Collections.IEnumerator SummaryRoutine()
    {
        return new SummaryGenerator(this).GetEnumerator();
    }
    
    /// <summary>
    /// Starts the game's refresh routine without waiting.
    /// </summary>
    public virtual void StartSyncRoutine()
    {
        this.StartCoroutine_Auto(this.game.RefreshRoutine());
    }
    
    public virtual System.Collections.IEnumerator RunSlideRoutine(bool flag)
    {
        return new SlideGenerator(flag, this).GetEnumerator();
    }
    
    public virtual System.Collections.IEnumerator RunFadeRoutine(bool flag)
    {
        return new FadeGenerator(flag, this).GetEnumerator();
    }
    
    public virtual System.Collections.IEnumerator RunBoardUpdateRoutine(bool first, bool second)
    {
        return new BoardUpdateGenerator(first, second, this).GetEnumerator();
    }
    
    /// <summary>
    /// Sends the result of a track visit, choosing the request by which track field is set, in the
    /// same order as ShowRequestError. requestSent is read but not set here, so after a retry
    /// prompt has sent its request nothing is sent. A track with none of the fields shows the final
    /// result locally and plays the intro. currentTrack must be set; the method returns an empty
    /// enumerator.
    /// </summary>
    public virtual System.Collections.IEnumerator RunRetryRoutine(bool isVictory, int count)
    {
        ResultContext context = new ResultContext();
        context.isVictory = isVictory;
        // The tick id advances here as in the entry paths.
        this.NextTickId();
        
        if (this.currentTrack.__n7cb7c4547cf2653590d7a9ac() > EmbeddedResourceLoader.bxn(66758))
        {
            if (!this.requestSent)
            {
                DFOverlay.GetInstance().ShowLoading();
                DFOverlay.GetInstance().CloseConfirmPopup();
                // The outcome key is one of two fixed names chosen by isVictory;
                // ResultResponseHandler shows the result panel on success.
                DFNetwork.GetInstance().RequestSecureCoroutine(this.currentTrack.__n39cc92c170c478c2de707cba(), 
                currentTrack.__n7cb7c4547cf2653590d7a9ac().ToString(), !context.isVictory ? SecondaryResourceLoader.bxs(107689) : SecondaryResourceLoader.bxs(107682), EmbeddedResourceLoader.bxn(66762), 
                DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(new ResultResponseHandler(this, context).OnResponse));
            }
        }
        else if (!string.IsNullOrEmpty(currentTrack.__nb8c9e440ead3ddaccf7cc7e8()))
        {
            if (!requestSent)
            {
                DFOverlay.GetInstance().ShowLoading();
                DFOverlay.GetInstance().CloseConfirmPopup();
                // Elapsed value and current level are stored in the context because
                // SaveResponseHandler writes them into the response data.
                context.elapsed = currentTrack.__na21b15937d09462bef92a1f7();
                context.currentLevel = boardMaster.GetCurrentLevel();
                int maxLevel = boardMaster.GetMaxLevel();
                DFNetwork.GetInstance().RequestTimedCoroutine(currentTrack.__nb8c9e440ead3ddaccf7cc7e8(), context.elapsed, 
                    currentTrack.__na4189a3ea2a3a65ff645917d(), context.currentLevel, maxLevel,
                    DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(new SaveResponseHandler(this, context).OnResponse));
            }
        }
        else if (!string.IsNullOrEmpty(currentTrack.__nc1ac839fb7714c91881047d6()))
        {
            if (!requestSent)
            {
                DFOverlay.GetInstance().ShowLoading();
                DFOverlay.GetInstance().CloseConfirmPopup();
                DFNetwork.GetInstance().RequestSecureNamedCoroutine(
                    this.currentTrack.__nc1ac839fb7714c91881047d6(), !context.isVictory ? SecondaryResourceLoader.bxs(107689) : SecondaryResourceLoader.bxs(107682), EmbeddedResourceLoader.bxn(66766),
                    DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(new ChallengeResponseHandler(context, this).OnResponse));
            }
        }
        else
        {
            // No server result: the panel gets null data, and continuing leaves through
            // ReloadAfterFailure.
            this.resultPanel.ShowFinalResult(context.isVictory, null);
            this.resultPanel.SetContinueCallback(new VoidCallback(ReloadAfterFailure));
            // PlayIntro receives a fetched flag that decides whether the panels are nudged.
            this.StartCoroutine_Auto(this.PlayIntro(EmbeddedResourceLoader.bxn(66770) != 0));
        }
        return UnityRuntimeServices.EmptyEnumerator;
    }
    
    /// <summary>
    /// The three Leave methods pass the data to the champion road panel, even when null, and then
    /// reconnect: to a fixed destination of their own when data is present, or with a null
    /// destination otherwise.
    /// </summary>
    private void LeaveWithWeeklyResult(Dictionary<string, object> data)
    {
        game.GetLobbyMaster().GetChampionRoadPanel().__n85bd07c841bd814f6ea4177e(data);
        if (null != data)
        {
            this.StartCoroutine_Auto(game.ConnectRoutine(SecondaryResourceLoader.bxs(6495)));
        }
        else
        {
            this.StartCoroutine_Auto(game.ConnectRoutine((string)null));
        }
    }
    
    private void LeaveWithEventResult(Dictionary<string, object> data)
    {
        game.GetLobbyMaster().GetChampionRoadPanel().__n85bd07c841bd814f6ea4177e(data);
        if (null != data)
        {
            this.StartCoroutine_Auto(game.ConnectRoutine(SecondaryResourceLoader.bxs(107698)));
        }
        else
        {
            this.StartCoroutine_Auto(game.ConnectRoutine((string)null));
        }
    }
    
    private void LeaveWithRaidResult(Dictionary<string, object> data)
    {
        game.GetLobbyMaster().GetChampionRoadPanel().__n85bd07c841bd814f6ea4177e(data);
        if (null != data)
        {
            this.StartCoroutine_Auto(game.ConnectRoutine(SecondaryResourceLoader.bxs(107719)));
        }
        else
        {
            this.StartCoroutine_Auto(game.ConnectRoutine((string)null));
        }
    }
    
    public virtual System.Collections.IEnumerator RunCleanupRoutine()
    {
        return new CleanupGenerator(this).GetEnumerator();
    }
    
    /// <summary>
    /// Tweens the panels to rest, sets the game-over panel's visibility, then starts the timer
    /// reset sequence and a board coroutine side by side and returns at once; neither is awaited.
    /// </summary>
    public virtual System.Collections.IEnumerator RunQuestSequence()
    {
        this.ResetPanelPositions();
        ((JObject)gameOver).SetVisible(EmbeddedResourceLoader.bxn(66774) != 0);
        this.StartCoroutine_Auto(this.RunTimerSequence());
        this.StartCoroutine_Auto(boardMaster.__nbe6554d953b60391e44550af());
        return UnityRuntimeServices.EmptyEnumerator;
    }
    
    /// <summary>
    /// Accessors return the children found in OnInitialize, or null before it runs.
    /// </summary>
    public virtual DFGame GetGame()
    {
        return game;
    }
    
    public virtual DFCutScenes GetCutScenes()
    {
        return cutScenes;
    }
    
    public virtual DFTop GetTop()
    {
        return top;
    }
    
    public virtual DFBottom GetBottom()
    {
        return bottom;
    }

    /// <summary>
    /// Returns the PlayerProgress instance rather than a field of this object.
    /// </summary>
    public virtual PlayerProgress __n873003201bf934ec46e1bb3e() => PlayerProgress.mbt();
    
    public virtual DFHeader GetHeader()
    {
        return header;
    }
    
    public virtual DFTimer GetTimer()
    {
        return timer;
    }
    
    public virtual DFProgressBar GetProgressBar()
    {
        return progressBar;
    }
    
    public virtual DFStoryConversation GetStoryConversation()
    {
        return storyConversation;
    }
    
    /// <summary>
    /// Positions the timer, starts it with the given seconds and callback, pauses it straight away,
    /// shows it and tweens it to a target whose last component is the negated result of
    /// StringTable2.rki. The timer stays stopped until another call resumes it.
    /// </summary>
    public virtual void ShowTimer(int seconds, Boo.Lang.ICallable onFinished)
    {
        ((JObject)timer).ClearEffects();
        ((JObject)timer).SetPosition(new Vector4(EmbeddedResourceLoader.ste(66778), EmbeddedResourceLoader.bxn(66782), EmbeddedResourceLoader.bxn(66786), EmbeddedResourceLoader.bxn(66790)));
        timer.StartTimer(seconds, onFinished);
        timer.Pause();
        ((JObject)timer).SetVisible(EmbeddedResourceLoader.bxn(66794) != 0);
        ((JObject)timer).AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ste(66798), EmbeddedResourceLoader.bxn(66802), EmbeddedResourceLoader.bxn(66806), -StringTable2.rki(this.__n7eddc22b5fb2e3edcb7fbd4f(), EmbeddedResourceLoader.bxn(66810), EmbeddedResourceLoader.bxn(66814))), EmbeddedResourceLoader.ste(66818), EmbeddedResourceLoader.bxn(66822) != 0));
    }
    
    /// <summary>
    /// Pauses the timer and tweens it to a fixed position with a repeat; most sequences call it
    /// first.
    /// </summary>
    public virtual void HideTimer()
    {
        ((JObject)timer).ClearEffects();
        timer.Pause();
        ((JObject)timer).AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.ste(66826), EmbeddedResourceLoader.bxn(66830), EmbeddedResourceLoader.bxn(66834), EmbeddedResourceLoader.bxn(66838)), EmbeddedResourceLoader.ste(66842)), EmbeddedResourceLoader.bxn(66846), EmbeddedResourceLoader.bxn(66850) != 0);
    }
    
    /// <summary>
    /// Like ShowTimer, but displays a fixed number through ShowMilliseconds in a fixed colour and
    /// takes no callback.
    /// </summary>
    public virtual void ShowTimerColor(int seconds)
    {
        ((JObject)timer).ClearEffects();
        ((JObject)timer).SetPosition(new Vector4(EmbeddedResourceLoader.ste(66854), EmbeddedResourceLoader.bxn(66858), EmbeddedResourceLoader.bxn(66862), EmbeddedResourceLoader.bxn(66866)));
        timer.ShowMilliseconds(seconds, new Color(EmbeddedResourceLoader.bxn(66870), EmbeddedResourceLoader.bxn(66874), EmbeddedResourceLoader.bxn(66878)));
        timer.Pause();
        ((JObject)timer).SetVisible(EmbeddedResourceLoader.bxn(66882) != 0);
        ((JObject)timer).AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ste(66886), EmbeddedResourceLoader.bxn(66890), EmbeddedResourceLoader.bxn(66894), EmbeddedResourceLoader.bxn(66898)), EmbeddedResourceLoader.ste(66902), EmbeddedResourceLoader.bxn(66906) != 0));
    }
    

    /// <summary>
    /// Compares the flag, as 1 or 0, with a fetched value and passes the result to SetLocked.
    /// </summary>
    public virtual void ToggleLock()
    {
        this.SetLocked((isLocked ? 1 : 0) == EmbeddedResourceLoader.bxn(66910));
    }
    
    /// <summary>
    /// The single place that keeps isLocked, the board's dragging state and the footer animation in
    /// step.
    /// </summary>
    public virtual void SetLocked(bool locked)
    {
        this.isLocked = locked;
        this.boardMaster.SetDragging(locked);
        this.bottom.PlayFooterAnimation(locked);
    }
    

    public virtual void AnimateBottom()
    {
        this.bottom.UpdateBars(EmbeddedResourceLoader.bxn(66914));
    }
    
    public virtual void RefreshTooltip()
    {
        this.battleTooltip.Refresh();
    }
    
    /// <summary>
    /// Handles one key, whose code is fetched, in priority order: close an open chat panel, press
    /// the top panel's main button, trigger the tooltip, press the result panel's continue button,
    /// pass the key to the overlay when it has steps, or advance the story conversation. The first
    /// case that applies takes the press.
    /// </summary>
    public override void OnTick(float deltaTime)
    {
        if (Input.GetKeyDown((KeyCode)EmbeddedResourceLoader.bxn(66918)))
        {
            if (DFChattingPanel.GetInstance())
            {
                // An open chat panel takes the key and nothing else reacts.
                if (DFChattingPanel.GetInstance().IsOpen())
                {
                    DFChattingPanel.GetInstance().Close();
                    return;
                }
            }
            if (((JObject)top).IsActiveAndVisible())
            {
                // Each target is triggered through InvokeFrameCallback only when it passes the
                // ObjectUtil check.
                if (ObjectUtil.__n7cb7c4547cf2653590d7a9ac((JObject)top.GetMainButton()))
                {
                    ((JObject)top.GetMainButton()).InvokeFrameCallback();
                    return;
                }
            }

            // When the tooltip takes the key, the else branch keeps every later handler from
            // running.
            if (ObjectUtil.__n7cb7c4547cf2653590d7a9ac((JObject)battleTooltip))
            {
                ((JObject)battleTooltip).InvokeFrameCallback();
            }
            else
            {
                if (((JObject)resultPanel).IsActiveAndVisible())
                {
                    if (ObjectUtil.__n7cb7c4547cf2653590d7a9ac((JObject)resultPanel.GetContinueButton()))
                    {
                        ((JObject)resultPanel.GetContinueButton()).InvokeFrameCallback();
                        return;
                    }
                }
                // Overlay steps take the key before the story conversation does.
                if (DFOverlay.GetInstance().HasSteps())
                {
                    DFOverlay.GetInstance().HandleBackKey();
                }
                else
                {
                    if (((JObject)storyConversation).IsActiveAndVisible())
                    {
                        if (ObjectUtil.__n7cb7c4547cf2653590d7a9ac((JObject)storyConversation))
                        {
                            ((JObject)storyConversation).InvokeFrameCallback();
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// While the board's __nfd43c46a32827174ded67c66 is false every value goes to its own list;
    /// while it is true, __n39d286a801db89a2f9790778 sends it to its own list or, failing that, to
    /// unclassifiedValues. The other three Record methods follow the same rule.
    /// </summary>
    public virtual void RecordPrimaryValue(int value)
    {
        if (!this.boardMaster.__nfd43c46a32827174ded67c66())
        {
            primaryValues.Add(value);
        }
        else
        {
            if (this.boardMaster.__n39d286a801db89a2f9790778())
            {
                primaryValues.Add(value);
            }
            else
            {
                unclassifiedValues.Add(value);
            }
        }
    }
    
    /// <summary>
    /// Skips the board checks and always records as unclassified.
    /// </summary>
    public virtual void RecordUnclassifiedValue(int value)
    {
        unclassifiedValues.Add(value);
    }
    
    public virtual void RecordSecondaryValue(int value)
    {
        if (!boardMaster.__nfd43c46a32827174ded67c66())
        {
            secondaryValues.Add(value);
        }
        else
        {
            if (this.boardMaster.__n39d286a801db89a2f9790778())
            {
                secondaryValues.Add(value);
            }
            else
            {
                unclassifiedValues.Add(value);
            }
        }
    }
    
    public virtual void RecordTertiaryValue(int value)
    {
        if (!this.boardMaster.__nfd43c46a32827174ded67c66())
        {
            tertiaryValues.Add(value);
        }
        else
        {
            if (this.boardMaster.__n39d286a801db89a2f9790778())
            {
                tertiaryValues.Add(value);
            }
            else
            {
                unclassifiedValues.Add(value);
            }
        }
    }
    
    public virtual void RecordQuaternaryValue(int value)
    {
        if (!this.boardMaster.__nfd43c46a32827174ded67c66())
        {
            quaternaryValues.Add(value);
        }
        else
        {
            if (this.boardMaster.__n39d286a801db89a2f9790778())
            {
                quaternaryValues.Add(value);
            }
            else
            {
                unclassifiedValues.Add(value);
            }
        }
    }
    
    /// <summary>
    /// Same gating as the Record methods, except that a count failing the second check is dropped
    /// rather than kept elsewhere.
    /// </summary>
    public virtual void IncrementMissCount()
    {
        if (!this.boardMaster.__nfd43c46a32827174ded67c66())
        {
            missCount += EmbeddedResourceLoader.bxn(66922);
        }
        else
        {
            if (this.boardMaster.__n39d286a801db89a2f9790778())
            {
                missCount += EmbeddedResourceLoader.bxn(66926);
            }
        }
    }
    
    public virtual void IncrementGuardCount()
    {
        if (!this.boardMaster.__nfd43c46a32827174ded67c66())
        {
            guardCount += EmbeddedResourceLoader.bxn(66930);
        }
        else
        {
            if (boardMaster.__n39d286a801db89a2f9790778())
            {
                guardCount += EmbeddedResourceLoader.bxn(66934);
            }
        }
    }
    
    public virtual void IncrementEvadeCount()
    {
        if (!this.boardMaster.__nfd43c46a32827174ded67c66())
        {
            evadeCount += EmbeddedResourceLoader.bxn(66938);
        }
        else
        {
            if (this.boardMaster.__n39d286a801db89a2f9790778())
            {
                evadeCount += EmbeddedResourceLoader.bxn(66942);
            }
        }
    }
    
    /// <summary>
    /// Summarises each value list as max, min, average and count, adds the three tallies and
    /// formats everything with a fetched format string. It clears all lists and tallies, so each
    /// report covers only what was recorded since the previous one.
    /// </summary>
    public virtual string BuildStatsReport()
    {
        int index;
        // Each group's max and min start from fetched seeds and are folded with Mathf.Max and
        // Mathf.Min over the list.
        int primaryMax = EmbeddedResourceLoader.bxn(66946);
        int primaryMin = EmbeddedResourceLoader.bxn(66950);
        // Sums are long so many large ints cannot overflow: three values of 1,500,000,000 total
        // 4,500,000,000, beyond the int range.
        long primarySum = EmbeddedResourceLoader.bxn(66954);
        int primaryCount = primaryValues.Count;
        index = EmbeddedResourceLoader.bxn(66958);
        for (; index < primaryCount; index += EmbeddedResourceLoader.bxn(66962))
        {
            primaryMax = Mathf.Max(primaryMax, primaryValues[index]);
            primaryMin = Mathf.Min(primaryMin, primaryValues[index]);
            primarySum += primaryValues[index];
        }
        int otherMax = EmbeddedResourceLoader.bxn(66966);
        int otherMin = EmbeddedResourceLoader.bxn(66970);
        long otherSum = EmbeddedResourceLoader.bxn(66974);
        int otherCount = unclassifiedValues.Count;
        index = EmbeddedResourceLoader.bxn(66978);
        for (; index < otherCount; index += EmbeddedResourceLoader.bxn(66982))
        {
            otherMax = Mathf.Max(otherMax, unclassifiedValues[index]);
            otherMin = Mathf.Min(otherMin, unclassifiedValues[index]);
            otherSum += unclassifiedValues[index];
        }
        int secondaryMax = EmbeddedResourceLoader.bxn(66986);
        int secondaryMin = EmbeddedResourceLoader.bxn(66990);
        long secondarySum = EmbeddedResourceLoader.bxn(66994);
        int secondaryCount = secondaryValues.Count;
        index = EmbeddedResourceLoader.bxn(66998);
        for (; index < secondaryCount; index += EmbeddedResourceLoader.bxn(67002))
        {
            secondaryMax = Mathf.Max(secondaryMax, secondaryValues[index]);
            secondaryMin = Mathf.Min(secondaryMin, secondaryValues[index]);
            secondarySum += secondaryValues[index];
        }
        int tertiaryMax = EmbeddedResourceLoader.bxn(67006);
        int tertiaryMin = EmbeddedResourceLoader.bxn(67010);
        long tertiarySum = EmbeddedResourceLoader.bxn(67014);
        int tertiaryCount = tertiaryValues.Count;
        index = EmbeddedResourceLoader.bxn(67018);
        for (; index < tertiaryCount; index += EmbeddedResourceLoader.bxn(67022))
        {
            tertiaryMax = Mathf.Max(tertiaryMax, tertiaryValues[index]);
            tertiaryMin = Mathf.Min(tertiaryMin, tertiaryValues[index]);
            tertiarySum += tertiaryValues[index];
        }
        int quaternaryMax = EmbeddedResourceLoader.bxn(67026);
        int quaternaryMin = EmbeddedResourceLoader.bxn(67030);
        long quaternarySum = EmbeddedResourceLoader.bxn(67034);
        int quaternaryCount = quaternaryValues.Count;
        index = EmbeddedResourceLoader.bxn(67038);
        for (; index < quaternaryCount; index += EmbeddedResourceLoader.bxn(67042))
        {
            quaternaryMax = Mathf.Max(quaternaryMax, quaternaryValues[index]);
            quaternaryMin = Mathf.Min(quaternaryMin, quaternaryValues[index]);
            quaternarySum += quaternaryValues[index];
        }
        int misses = missCount;
        int guards = guardCount;
        int evades = evadeCount;
        // Lists are cleared after their statistics are taken and before the output is built; the
        // counts and sums kept in locals are what the report uses.
        primaryValues.Clear();
        secondaryValues.Clear();
        tertiaryValues.Clear();
        quaternaryValues.Clear();
        unclassifiedValues.Clear();
        missCount = EmbeddedResourceLoader.bxn(67046);
        guardCount = EmbeddedResourceLoader.bxn(67050);
        evadeCount = EmbeddedResourceLoader.bxn(67054);
        // An empty list has its max, min and count replaced by fetched values before the averages
        // below, so its average divides the zero sum by that count instead of by zero.
        if (otherCount == 0)
        {
            otherMax = otherMin = EmbeddedResourceLoader.bxn(67058);
            otherCount = EmbeddedResourceLoader.bxn(67062);
        }
        if (primaryCount == 0)
        {
            primaryMax = primaryMin = EmbeddedResourceLoader.bxn(67066);
            primaryCount = EmbeddedResourceLoader.bxn(67070);
        }
        if (secondaryCount == 0)
        {
            secondaryMax = secondaryMin = EmbeddedResourceLoader.bxn(67074);
            secondaryCount = EmbeddedResourceLoader.bxn(67078);
        }
        if (tertiaryCount == 0)
        {
            tertiaryMax = tertiaryMin = EmbeddedResourceLoader.bxn(67082);
            tertiaryCount = EmbeddedResourceLoader.bxn(67086);
        }
        if (quaternaryCount == 0)
        {
            quaternaryMax = quaternaryMin = EmbeddedResourceLoader.bxn(67090);
            quaternaryCount = EmbeddedResourceLoader.bxn(67094);
        }
        string format = SecondaryResourceLoader.bxs(107744);
        // Arguments go in groups of max, min, average and count for the primary, secondary,
        // tertiary and quaternary lists, then misses, guards and evades, then the unclassified
        // group. Every slot index is fetched, so the format string's placeholders have to agree
        // with them.
        object[] args = new object[EmbeddedResourceLoader.bxn(67098)];
        args[EmbeddedResourceLoader.bxn(67102)] = primaryMax;
        args[EmbeddedResourceLoader.bxn(67106)] = primaryMin;
        // Averages are integer divisions of the long sum and truncate: a sum of 250 over 4 values
        // gives 62.
        args[EmbeddedResourceLoader.bxn(67110)] = primarySum / primaryCount;
        args[EmbeddedResourceLoader.bxn(67114)] = primaryCount;
        args[EmbeddedResourceLoader.bxn(67118)] = secondaryMax;
        args[EmbeddedResourceLoader.bxn(67122)] = secondaryMin;
        args[EmbeddedResourceLoader.bxn(67126)] = secondarySum / secondaryCount;
        args[EmbeddedResourceLoader.bxn(67130)] = secondaryCount;
        args[EmbeddedResourceLoader.bxn(67134)] = tertiaryMax;
        args[EmbeddedResourceLoader.bxn(67138)] = tertiaryMin;
        args[EmbeddedResourceLoader.bxn(67142)] = tertiarySum / tertiaryCount;
        args[EmbeddedResourceLoader.bxn(67146)] = tertiaryCount;
        args[EmbeddedResourceLoader.bxn(67150)] = quaternaryMax;
        args[EmbeddedResourceLoader.bxn(67154)] = quaternaryMin;
        args[EmbeddedResourceLoader.bxn(67158)] = quaternarySum / quaternaryCount;
        args[EmbeddedResourceLoader.bxn(67162)] = quaternaryCount;
        args[EmbeddedResourceLoader.bxn(67166)] = misses;
        args[EmbeddedResourceLoader.bxn(67170)] = guards;
        args[EmbeddedResourceLoader.bxn(67174)] = evades;
        args[EmbeddedResourceLoader.bxn(67178)] = otherMax;
        args[EmbeddedResourceLoader.bxn(67182)] = otherMin;
        args[EmbeddedResourceLoader.bxn(67186)] = otherSum / otherCount;
        args[EmbeddedResourceLoader.bxn(67190)] = otherCount;
        // string.Format throws FormatException if the format references an index at or beyond the
        // fetched array length.
        return string.Format(format, args);
    }
    
    /// <summary>
    /// Result-panel quit callback: requests a start with a fixed key.
    /// </summary>
    internal void RetryFromTitle()
    {
        this.RequestStart(SecondaryResourceLoader.bxs(108556));
    }
    
    /// <summary>
    /// First callback of the session popup: closes it, pauses the timer, fades the music over a
    /// fetched time and runs the summary sequence, which requests level status and leaves through
    /// OnErrorFallback.
    /// </summary>
    internal void OnRetryConfirmed()
    {
        DFOverlay.GetInstance().CloseConfirmPopup();
        this.timer.Pause();
        DFAudioPlayer.GetInstance().FadeOutMusic(EmbeddedResourceLoader.ste(67194));
        DelayedTextQueue.byb().__n8f11b05da785e43e713d0377();
        this.StartSummary();
    }
    
    internal void CloseOverlay()
    {
        DFOverlay.GetInstance().CloseConfirmPopup();
    }
    
    /// <summary>
    /// Retry for a track whose count field is high: marks requestSent, so a later RunRetryRoutine
    /// sends nothing, and sends the losing outcome key. OnLoadResponse applies the data only on the
    /// expected code and leaves with no data either way.
    /// </summary>
    internal void OnOverlayRetry()
    {
        DFOverlay.GetInstance().CloseConfirmPopup();
        DFOverlay.GetInstance().ShowLoading();
        DelayedTextQueue.byb().__n8f11b05da785e43e713d0377();
        requestSent = EmbeddedResourceLoader.bxn(67198) != 0;
        DFNetwork.GetInstance().RequestSecureCoroutine(currentTrack.__n39cc92c170c478c2de707cba(), 
        currentTrack.__n7cb7c4547cf2653590d7a9ac().ToString(), SecondaryResourceLoader.bxs(107689), EmbeddedResourceLoader.bxn(67202), DFNetwork.EXCEPTION_CB, new ErrorCallback(OnLoadResponse)
        );
    }
    
    internal void OnLoadResponse(object error, int code, Dictionary<string, object> data)
    {
        if (RuntimeServices.EqualityOperator(error, null))
        {
            if (code == EmbeddedResourceLoader.bxn(67206))
            {
                PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(data);
            }
        }
        this.LeaveWithWeeklyResult(null);
    }
    
    /// <summary>
    /// Retry for a track with its timed field set: marks requestSent and sends the elapsed value
    /// and board levels. OnSyncResponse then asks for locale defaults and OnSyncFallback leaves
    /// with the event result; any failure shows a message whose button leaves with no data.
    /// </summary>
    internal void ShowSyncPrompt()
    {
        DFOverlay.GetInstance().ShowLoading();
        DFOverlay.GetInstance().CloseConfirmPopup();
        requestSent = EmbeddedResourceLoader.bxn(67210) != 0;
        DelayedTextQueue.byb().__n8f11b05da785e43e713d0377();
        DFNetwork.GetInstance().RequestTimedCoroutine(currentTrack.__nb8c9e440ead3ddaccf7cc7e8(), 
        currentTrack.__na21b15937d09462bef92a1f7(), 
        currentTrack.__na4189a3ea2a3a65ff645917d(), 
        boardMaster.GetCurrentLevel(), 
        boardMaster.GetMaxLevel(), 
            DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(OnSyncResponse)
        );
    }
   
    /// <summary>
    /// An error object or an unexpected code shows the resolved message; the success path shows
    /// loading again for the follow-up request.
    /// </summary>
    internal void OnSyncResponse(object error, int code, Dictionary<string, object> data)
    {
        DFOverlay.GetInstance().HideLoading();
        if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67214))
        {
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.bxn(67218)], new VoidCallback(OnSyncRetry));
        }
        else
        {
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().RequestLocaleDefaultCoroutine(DFNetwork.EXCEPTION_CB, new ErrorCallback(OnSyncFallback));
        }
    }
    
    internal void OnSyncRetry()
    {
        this.LeaveWithWeeklyResult(null);
    }
    
    internal void OnSyncFallback(object error, int code, Dictionary<string, object> data)
    {
        if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67222))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.bxn(67226)], new VoidCallback(OnSyncRetryDismiss));
        }
        else
        {
            this.LeaveWithEventResult(data);
        }
    }
    
    internal void OnSyncRetryDismiss()
    {
        this.LeaveWithWeeklyResult(null);
    }
    
    /// <summary>
    /// Retry for a track with its named field set: marks requestSent and sends the losing outcome.
    /// On success OnErrorResponse emits a socket event built from a track field and requests level
    /// status, and OnErrorFallback leaves with the raid result; any failure leaves with no data.
    /// </summary>
    internal void ShowServerErrorPrompt()
    {
        DFOverlay.GetInstance().CloseConfirmPopup();
        DFOverlay.GetInstance().ShowLoading();
        DelayedTextQueue.byb().__n8f11b05da785e43e713d0377();
        requestSent = EmbeddedResourceLoader.bxn(67230) != 0;
        DFNetwork.GetInstance().RequestSecureNamedCoroutine(
            currentTrack.__nc1ac839fb7714c91881047d6(), SecondaryResourceLoader.bxs(107689), EmbeddedResourceLoader.bxn(67234),
            DFNetwork.EXCEPTION_CB, new ErrorCallback(OnErrorResponse));
    }
    
    internal void OnErrorResponse(object error, int code, Dictionary<string, object> data)
    {
        if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67238))
        {
            this.LeaveWithWeeklyResult(null);
        }
        else
        {
            // The socket event text is two fixed parts around a track field.
            DFNetwork.GetInstance().EmitSocketEventB(SecondaryResourceLoader.bxs(108573) + currentTrack.__n68aa2e2ee5dff96e3355e6c7() + SecondaryResourceLoader.bxs(108672));
            DFNetwork.GetInstance().RequestLevelStatusCoroutine(DFNetwork.EXCEPTION_CB, new ErrorCallback(OnErrorFallback));
        }
    }
    
    internal void OnErrorFallback(object error, int code, Dictionary<string, object> data)
    {
        // Success here is no error and the expected code, the inverse of the failure tests above.
        if (!RuntimeServices.ToBool(error) && code == EmbeddedResourceLoader.bxn(67242))
        {
            this.LeaveWithRaidResult(data);
        }
        else
        {
            this.LeaveWithWeeklyResult(null);
        }
    }
    
    /// <summary>
    /// First callback for a track with none of the result fields: closes the popup and leaves
    /// through ExitDungeon with no step or target.
    /// </summary>
    internal void OnStartRetry()
    {
        DFOverlay.GetInstance().CloseConfirmPopup();
        DelayedTextQueue.byb().__n8f11b05da785e43e713d0377();
        ExitDungeon(null, null);
    }
    
    /// <summary>
    /// First callback for an 11724 step: resends the turn batch.
    /// </summary>
    internal void OnStartSequence()
    {
        DFOverlay.GetInstance().CloseConfirmPopup();
        DelayedTextQueue.byb().__n8f11b05da785e43e713d0377();
        SendTurnActions();
    }
    
    /// <summary>
    /// First callback for any other step: sends a unit action with no step or exit key, so
    /// ExitDungeon then picks the destination from the current step.
    /// </summary>
    internal void OnRetryRequest()
    {
        DFOverlay.GetInstance().CloseConfirmPopup();
        DelayedTextQueue.byb().__n8f11b05da785e43e713d0377();
        SendUnitAction(null, null, EmbeddedResourceLoader.bxn(67246) != 0);
    }
    
    /// <summary>
    /// Returns ConnectRoutine without starting it; RequestStart hands it to ShowLevelUp wrapped in
    /// a ChoiceOption.
    /// </summary>
    internal System.Collections.IEnumerator GetRetryRoutine()
    {
        return game.ConnectRoutine((string)null);
    }
    
    /// <summary>
    /// Resends a session status request after the 108766 message; OnNetworkRetryResponse passes the
    /// data to the champion road panel and exits by step on success, or exits to 103514 on failure.
    /// </summary>
    internal void ShowNetworkRetry()
    {
        DFOverlay.GetInstance().CloseConfirmPopup();
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestSessionStatusCoroutine(DFNetwork.EXCEPTION_CB, new ErrorCallback(OnNetworkRetryResponse));
    }
    
    internal void OnNetworkRetryResponse(object error, int code, Dictionary<string, object> data)
    {
        if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67250))
        {
            ExitDungeon(null, SecondaryResourceLoader.bxs(103514));
        }
        else
        {
            game.GetLobbyMaster().GetChampionRoadPanel().__n85bd07c841bd814f6ea4177e(data);
            ExitDungeon(null, null);
        }
    }
    
    internal void ExitToDefault()
    {
        ExitDungeon(null, SecondaryResourceLoader.bxs(103514));
    }
    
    /// <summary>
    /// Starts the status request and returns its Coroutine handle; SyncResponseHandler hands this
    /// method to the reward display through CoroutineCallbackAdapter.
    /// </summary>
    internal Coroutine GetNetworkRoutine()
    {
        return DFNetwork.GetInstance().RequestSessionStatusCoroutine(DFNetwork.EXCEPTION_CB, new ErrorCallback(OnNetworkResponse));
    }
    
    /// <summary>
    /// The three status handlers share one rule: an error object or an unexpected code exits to
    /// 103514, and success passes the data to the champion road panel and exits by step.
    /// OnNetworkRetryResult writes the same test with the condition negated.
    /// </summary>
    internal void OnNetworkResponse(object error, int code, Dictionary<string, object> data)
    {
        if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67254))
        {
            ExitDungeon(null, SecondaryResourceLoader.bxs(103514));
        }
        else
        {
            game.GetLobbyMaster().GetChampionRoadPanel().__n85bd07c841bd814f6ea4177e(data);
            ExitDungeon(null, null);
        }
    }
    
    internal void OnNetworkRetryResult(object error, int code, Dictionary<string, object> data)
    {
        if (!RuntimeServices.ToBool(error) && code == EmbeddedResourceLoader.bxn(67258))
        {
            game.GetLobbyMaster().GetChampionRoadPanel().__n85bd07c841bd814f6ea4177e(data);
            ExitDungeon(null, null);
        }
        else
        {
            ExitDungeon(null, SecondaryResourceLoader.bxs(103514));
        }
    }
    
    /// <summary>
    /// Both close the current message, start a routine and return its handle: a reconnect to a
    /// fixed destination, or a download of a PlayerProgress step with a fixed target.
    /// </summary>
    internal Coroutine GetStartRoutine()
    {
        DFOverlay.GetInstance().CloseMessage();
        // StartCoroutine rather than StartCoroutine_Auto, so the handle can be returned.
        return this.StartCoroutine(game.ConnectRoutine(SecondaryResourceLoader.bxs(108677)));
    }
    
    internal Coroutine GetPlayRoutine()
    {
        DFOverlay.GetInstance().CloseMessage();
        return this.StartCoroutine(game.DownloadRoutine(PlayerProgress.mbt().__nf36a1756634f1e6665ec124d(), SecondaryResourceLoader.bxs(108686)));
    }
    
    /// <summary>
    /// Continues after an interruption: 11724 steps resend their turn batch and others request a
    /// start with no key. currentStep must be set.
    /// </summary>
    internal void ContinueOrRestart()
    {
        if (currentStep.__nffe679bb831c95b67dc17819() == SecondaryResourceLoader.bxs(11724))
        {
            this.SendTurnActions();
        }
        else
        {
            this.RequestStart(null);
        }
    }
    
    /// <summary>
    /// This callback and the similar ones below leave with no data through LeaveWithWeeklyResult;
    /// each is wired to a different prompt.
    /// </summary>
    internal void ReloadState()
    {
        this.LeaveWithWeeklyResult(null);
    }
    
    /// <summary>
    /// After the result display: requests a reset and, on success, leaves with that data; failure
    /// shows a message whose button leaves with none.
    /// </summary>
    internal void ShowFetchPrompt()
    {
        DFOverlay.GetInstance().CloseMessage();
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestResetCoroutine(DFNetwork.EXCEPTION_CB, new ErrorCallback(OnFetchResponse));
    }
    
    internal void OnFetchResponse(object error, int code, Dictionary<string, object> data)
    {
        if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67262))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.bxn(67266)], new VoidCallback(ReturnToMenu));
        }
        else
        {
            this.LeaveWithWeeklyResult(data);
        }
    }
    
    internal void ReturnToMenu()
    {
        this.LeaveWithWeeklyResult(null);
    }
    
    internal void ReturnToTitle()
    {
        this.LeaveWithWeeklyResult(null);
    }
    
    internal void ReturnToLobby()
    {
        this.LeaveWithWeeklyResult(null);
    }
    
    internal void ReturnToDungeon()
    {
        this.LeaveWithWeeklyResult(null);
    }
    
    /// <summary>
    /// After a challenge result: requests level status and leaves with the raid result on success,
    /// or shows a message whose button leaves with no data.
    /// </summary>
    internal void ShowPostPrompt()
    {
        DFOverlay.GetInstance().CloseMessage();
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestLevelStatusCoroutine(DFNetwork.EXCEPTION_CB, new ErrorCallback(OnPostResponse));
    }
    
    internal void OnPostResponse(object error, int code, Dictionary<string, object> data)
    {
        if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67270))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.bxn(67274)], new VoidCallback(ReloadAfterPost));
        }
        else
        {
            this.LeaveWithRaidResult(data);
        }
    }
    
    internal void ReloadAfterPost()
    {
        this.LeaveWithWeeklyResult(null);
    }
    
    internal void ReloadAfterFailure()
    {
        this.LeaveWithWeeklyResult(null);
    }
    
    /// <summary>
    /// Holds the key so handlers created at different points of the start flow read the same value.
    /// </summary>
    [System.Serializable]
    internal sealed class TargetContext {        
        internal string key;
    }
    
    /// <summary>
    /// Shared by both callbacks of the schedule popup and by AccountRecoveryHandler; schedule is
    /// read again when the first callback sends its request.
    /// </summary>
    [System.Serializable]
    internal sealed class CharacterContext {        
        internal StepSchedule schedule;
        internal string key;
    }
    
    /// <summary>
    /// Step and exit key that UnitActionHandler passes on to ExitDungeon.
    /// </summary>
    [System.Serializable]
    internal sealed class UnitContext {        
        internal TutorialStep step;
        internal string exitKey;
    }
    
    /// <summary>
    /// Filled by SendTurnActions before the request; SyncResponseHandler reads hasPending to choose
    /// its next step.
    /// </summary>
    [System.Serializable]
    internal sealed class SyncContext {        
        internal bool hasPending;
    }
    
    /// <summary>
    /// The next-or-same choice of StartLevel, carried through the start response and ShowLevelUp to
    /// RequestLevelStart.
    /// </summary>
    [System.Serializable]
    internal sealed class RetryContext {        
        internal bool isNext;
    }
    
    /// <summary>
    /// Level, chapter and schedule that MoveResponseHandler uses to stamp the schedule and build
    /// the next StepRecord.
    /// </summary>
    [System.Serializable]
    internal sealed class MoveContext {        
        internal int level;
        internal ChapterData chapter;
        internal StepSchedule schedule;
    }
    
    /// <summary>
    /// Outcome and values read by RunRetryRoutine's response handlers; elapsed and currentLevel are
    /// set only on the timed path.
    /// </summary>
    [System.Serializable]
    internal sealed class ResultContext {        
        internal float elapsed;
        internal int currentLevel;
        internal bool isVictory;
    }
    
    /// <summary>
    /// These holders wrap a response or a count so one object can be shared between a response
    /// handler and the callback it creates.
    /// </summary>
    [System.Serializable]
    internal sealed class ResponseHolder {        
        internal Dictionary<string, object> data;
    }
    
    [System.Serializable]
    internal sealed class CountHolder {        
        internal int count;
    }
    
    [System.Serializable]
    internal sealed class DataHolder {        
        internal Dictionary<string, object> data;
    }
    
    /// <summary>
    /// Failure path of the start response: continues to the quest line even though the start
    /// failed.
    /// </summary>
    [System.Serializable]
    internal sealed class ReconnectHandler {        
        internal DFDungeonMaster.TargetContext context;
        internal DFDungeonMaster owner;
        
        public ReconnectHandler(DFDungeonMaster.TargetContext context, DFDungeonMaster owner)
        {
            this.context = context;
            this.owner = owner;
        }
        
        public void Invoke()
        {
            owner.StartQuestLine(context.key);
        }
    }
    
    /// <summary>
    /// Closes the ShowLevelUp message and continues to the schedule check.
    /// </summary>
    [System.Serializable]
    internal sealed class DelayedRetryHandler {        
        internal DFDungeonMaster.TargetContext context;
        internal DFDungeonMaster owner;
        
        public DelayedRetryHandler(DFDungeonMaster.TargetContext context, DFDungeonMaster owner)
        {
            this.context = context;
            this.owner = owner;
        }
        
        public void Invoke()
        {
            DFOverlay.GetInstance().CloseMessage();
            owner.CheckScheduleAndLoad(context.key);
        }
    }
    
    [System.Serializable]
    internal sealed class LoginResponseHandler {        
        internal DFDungeonMaster owner;
        internal DFDungeonMaster.TargetContext context;
        
        public LoginResponseHandler(DFDungeonMaster owner, DFDungeonMaster.TargetContext context)
        {
            this.owner = owner;
            this.context = context;
        }
        
        /// <summary>
        /// Success applies the start data and, when the pending count exceeds a fetched threshold,
        /// runs ShowLevelUp before the schedule check, otherwise checks at once. Any failure shows
        /// the resolved message, and its button still continues to the quest line.
        /// </summary>
        public void OnResponse(object error, int code, Dictionary<string, object> data)
        {
            if (!RuntimeServices.ToBool(error) && code == EmbeddedResourceLoader.bxn(67278))
            {
                owner.ApplyStartData(data);
                if (owner.pendingCount > EmbeddedResourceLoader.bxn(67286))
                {
                    DFOverlay.GetInstance().ShowLevelUp(owner.pendingCount, new VoidCallback(new DelayedRetryHandler(context, owner).Invoke));
                }
                else
                {
                    owner.CheckScheduleAndLoad(context.key);
                }
                // Success returns here; only failures reach the message below.
                return;
            }
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.bxn(67282)], new VoidCallback(new ReconnectHandler(context, owner).Invoke));
        }
    }
    
    /// <summary>
    /// Both of these handlers continue to the quest line; AccountRecoveryHandler chooses between
    /// them by whether its request succeeded.
    /// </summary>
    [System.Serializable]
    internal sealed class ReloadHandler {        
        internal DFDungeonMaster.CharacterContext context;
        internal DFDungeonMaster owner;
        
        public ReloadHandler(DFDungeonMaster.CharacterContext context, DFDungeonMaster owner)
        {
            this.context = context;
            this.owner = owner;
        }
        
        public void Invoke()
        {
            owner.StartQuestLine(context.key);
        }
    }
    
    [System.Serializable]
    internal sealed class ReloadFailureHandler {        
        internal DFDungeonMaster.CharacterContext context;
        internal DFDungeonMaster owner;
        
        public ReloadFailureHandler(DFDungeonMaster.CharacterContext context, DFDungeonMaster owner)
        {
            this.context = context;
            this.owner = owner;
        }
        
        public void Invoke()
        {
            owner.StartQuestLine(context.key);
        }
    }
    
    [System.Serializable]
    internal sealed class AccountRecoveryHandler {        
        internal DFDungeonMaster.CharacterContext context;
        internal DFDungeonMaster owner;
        
        public AccountRecoveryHandler(DFDungeonMaster.CharacterContext context, DFDungeonMaster owner)
        {
            this.context = context;
            this.owner = owner;
        }
        
        /// <summary>
        /// Hides loading, then shows a fixed message on success or the resolved error otherwise;
        /// both buttons lead to the quest line.
        /// </summary>
        public void OnResponse(object error, int code, Dictionary<string, object> data)
        {
            DFOverlay.GetInstance().HideLoading();
            if (!RuntimeServices.ToBool(error) && code == EmbeddedResourceLoader.bxn(67290))
            {
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(108713), new string[EmbeddedResourceLoader.bxn(67298)], new VoidCallback(new ReloadFailureHandler(context, owner).Invoke));
                return;
            }
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.bxn(67294)], new VoidCallback(new ReloadHandler(context, owner).Invoke));
        }
    }
    
    [System.Serializable]
    internal sealed class FetchCharacterHandler {        
        internal DFDungeonMaster owner;
        internal DFDungeonMaster.CharacterContext context;
        
        public FetchCharacterHandler(DFDungeonMaster owner, DFDungeonMaster.CharacterContext context)
        {
            this.owner = owner;
            this.context = context;
        }
        
        /// <summary>
        /// First callback of the schedule popup: closes it and sends a request carrying the
        /// schedule's count.
        /// </summary>
        public void Invoke()
        {
            DFOverlay.GetInstance().CloseConfirmPopup();
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().RequestByIndexPairCoroutine(context.schedule.__nffe679bb831c95b67dc17819(), DFNetwork.EXCEPTION_CB, new ErrorCallback(new AccountRecoveryHandler(context, owner).OnResponse));
        }
    }
    
    [System.Serializable]
    internal sealed class ShowCharacterHandler {        
        internal DFDungeonMaster.CharacterContext context;
        internal DFDungeonMaster owner;
        
        public ShowCharacterHandler(DFDungeonMaster.CharacterContext context, DFDungeonMaster owner)
        {
            this.context = context;
            this.owner = owner;
        }
        
        /// <summary>
        /// Second callback of the schedule popup: goes to the quest line with no request.
        /// </summary>
        public void Invoke()
        {
            owner.StartQuestLine(context.key);
        }
    }
    
    [System.Serializable]
    internal sealed class UnitActionHandler {        
        internal DFDungeonMaster owner;
        internal DFDungeonMaster.UnitContext context;
        
        public UnitActionHandler(DFDungeonMaster owner, DFDungeonMaster.UnitContext context)
        {
            this.owner = owner;
            this.context = context;
        }
        
        /// <summary>
        /// Errors are only logged, with the message read from data under a fixed key when there is
        /// no error object, which throws KeyNotFoundException if the key is absent. The data is
        /// applied and the dungeon left in every case.
        /// </summary>
        public void OnResponse(object error, int code, Dictionary<string, object> data)
        {
            if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67302))
            {
                Debug.LogError(!RuntimeServices.ToBool(error) ? data[SecondaryResourceLoader.bxs(19781)] : error);
            }
            PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(data);
            owner.ExitDungeon(context.step, context.exitKey);
        }
    }
    
    [System.Serializable]
    internal sealed class SyncResponseHandler {        
        internal DFDungeonMaster owner;
        internal DFDungeonMaster.SyncContext context;
        
        public SyncResponseHandler(DFDungeonMaster owner, DFDungeonMaster.SyncContext context)
        {
            this.owner = owner;
            this.context = context;
        }
        
        /// <summary>
        /// On failure, the 108766 message gets a confirm popup that retries the status request, and
        /// any other message leads to the 103514 exit. On success the data is applied; a pending
        /// batch opens the reward display with the step's rewards and then the status routine,
        /// otherwise the status is requested at once.
        /// </summary>
        public void OnResponse(object error, int code, Dictionary<string, object> data)
        {
            if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67306))
            {
                DFOverlay.GetInstance().HideLoading();
                string message = DFNetwork.GetInstance().ResolveMessage(error, data);
                if (message == SecondaryResourceLoader.bxs(108766))
                    DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.bxs(108803), new string[EmbeddedResourceLoader.bxn(67310)], new VoidCallback(owner.ShowNetworkRetry), null);
                else
                    DFOverlay.GetInstance().ShowMessage(message, new string[EmbeddedResourceLoader.bxn(67314)], new VoidCallback(owner.ExitToDefault));
            }
            else
            {
                PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(data);
                if (context.hasPending)
                {
                    DFOverlay.GetInstance().CloseMessage();
                    // The reward display uses the step's reward data and a fixed effect name; its
                    // callback starts the status request through GetNetworkRoutine.
                    DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(owner.currentStep.__na5b4ea356459799e7a686f0e(), SecondaryResourceLoader.bxs(108880), new CoroutineCallbackAdapter(owner.GetNetworkRoutine));
                }
                else
                {
                    DFNetwork.GetInstance().RequestSessionStatusCoroutine(DFNetwork.EXCEPTION_CB, new ErrorCallback(owner.OnNetworkRetryResult));
                }
            }
        }
    }
    
    [System.Serializable]
    internal sealed class RetryDelayHandler {        
        internal DFDungeonMaster.RetryContext context;
        internal DFDungeonMaster owner;
        
        public RetryDelayHandler(DFDungeonMaster.RetryContext context, DFDungeonMaster owner)
        {
            this.context = context;
            this.owner = owner;
        }
        
        /// <summary>
        /// Closes the ShowLevelUp message and sends the level request.
        /// </summary>
        public void Invoke()
        {
            DFOverlay.GetInstance().CloseMessage();
            owner.RequestLevelStart(context.isNext);
        }
    }
    
    [System.Serializable]
    internal sealed class ActionResponseHandler {        
        internal DFDungeonMaster.RetryContext context;
        internal DFDungeonMaster owner;
        
        public ActionResponseHandler(DFDungeonMaster.RetryContext context, DFDungeonMaster owner)
        {
            this.context = context;
            this.owner = owner;
        }
        
        /// <summary>
        /// Response to StartLevel's start request: failure shows the message with no follow-up,
        /// success applies the start data and sends the level request, through ShowLevelUp first
        /// when the pending count exceeds a fetched threshold.
        /// </summary>
        public void OnResponse(object error, int code, Dictionary<string, object> data)
        {
            if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67318))
            {
                DFOverlay.GetInstance().HideLoading();
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.bxn(67322)], null);
            }
            else
            {
                owner.ApplyStartData(data);
                if (owner.pendingCount > EmbeddedResourceLoader.bxn(67326))
                {
                    DFOverlay.GetInstance().ShowLevelUp(owner.pendingCount, new VoidCallback(new RetryDelayHandler(context, owner).Invoke));
                }
                else
                {
                    owner.RequestLevelStart(context.isNext);
                }
            }
        }
    }
    
    /// <summary>
    /// Same behaviour as RetryDelayHandler, with the constructor arguments in the other order.
    /// </summary>
    [System.Serializable]
    internal sealed class RetryAfterDelayHandler {        
        internal DFDungeonMaster owner;
        internal DFDungeonMaster.RetryContext context;
        
        public RetryAfterDelayHandler(DFDungeonMaster owner, DFDungeonMaster.RetryContext context)
        {
            this.owner = owner;
            this.context = context;
        }
        
        public void Invoke()
        {
            DFOverlay.GetInstance().CloseMessage();
            owner.RequestLevelStart(context.isNext);
        }
    }
    
    [System.Serializable]
    internal sealed class MoveResponseHandler {        
        internal DFDungeonMaster owner;
        internal DFDungeonMaster.MoveContext context;
        
        public MoveResponseHandler(DFDungeonMaster owner, DFDungeonMaster.MoveContext context)
        {
            this.owner = owner;
            this.context = context;
        }
        
        /// <summary>
        /// Response to the level request. Two values go to PlayerProgress whenever both keys are
        /// present, and the schedule is stamped, before the error check. On failure only two known
        /// messages are shown; any other failure just hides loading. On success a new StepRecord is
        /// built from the stored chapter and level plus the response, and the quest intro runs with
        /// it.
        /// </summary>
        public void OnResponse(object error, int code, Dictionary<string, object> data)
        {
            if (!RuntimeServices.EqualityOperator(data, null))
            {
                if (data.ContainsKey(SecondaryResourceLoader.bxs(108941)))
                {
                    if (data.ContainsKey(SecondaryResourceLoader.bxs(108970)))
                    {
                        PlayerProgress.mbt().__ne227583c5361db25dfb8999e(DefaultOptions.cle(data[SecondaryResourceLoader.bxs(108941)]), DefaultOptions.stj(data[SecondaryResourceLoader.bxs(108970)]));
                    }
                }
            }
            // DateTime.Now is the device's local time; the stamp is written whatever the outcome.
            if (!RuntimeServices.EqualityOperator(context.schedule, null))
            {
                context.schedule.__n4d7b3ef7300acf70c892d832(System.DateTime.Now);
            }
            if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67330))
            {
                DFOverlay.GetInstance().HideLoading();
                string message = DFNetwork.GetInstance().ResolveMessage(error, data);
                if (message == SecondaryResourceLoader.bxs(107559))
                {
                    DFOverlay.GetInstance().ShowMessage(message, new string[EmbeddedResourceLoader.bxn(67334)], null);
                }
                else if (message == SecondaryResourceLoader.bxs(109013))
                {
                    DFOverlay.GetInstance().ShowMessage(message, new string[EmbeddedResourceLoader.bxn(67338)], null);
                }
            }
            else
            {
                DFOverlay.GetInstance().HideLoading();
                // A non-string key is converted with RuntimeServices.Coerce; a missing key throws
                // KeyNotFoundException.
                object keyValue = data[SecondaryResourceLoader.bxs(18136)];
                if (!(keyValue is string))
                {
                    keyValue = RuntimeServices.Coerce(keyValue, typeof(string));
                }
                string boardKey = (string)keyValue;
                // The new record reuses the current step's mode, and the flag below is copied over
                // when the current step's __ne52d9c508c502347344d8c07 is true.
                StepRecord step = new StepRecord(context.chapter, owner.currentStep.__nef6cbd2161eaea7943ce8693(), context.level, boardKey, data);
                if (owner.currentStep.__ne52d9c508c502347344d8c07())
                {
                    step.__n2b4c342f5433ebe591a1da77(EmbeddedResourceLoader.bxn(67342) != 0);
                }
                ((JObject)owner.boardMaster).CommitTicksRecursive();
                // Board ticks are committed before the intro starts, as StartLevel does.
                owner.StartCoroutine_Auto(owner.RunQuestIntro(step, boardKey));
            }
        }
    }
    
    [System.Serializable]
    internal sealed class ResultPanelHandler {        
        internal DFDungeonMaster.ResponseHolder response;
        internal DFDungeonMaster owner;
        internal DFDungeonMaster.ResultContext result;
        
        public ResultPanelHandler(DFDungeonMaster.ResponseHolder response, DFDungeonMaster owner, DFDungeonMaster.ResultContext result)
        {
            this.response = response;
            this.owner = owner;
            this.result = result;
        }
        
        /// <summary>
        /// Continue callback after a track result: shows the reward display with a clear count and,
        /// on victory, a second count above a fetched threshold, using one of two effect names by
        /// outcome, then goes on to ShowFetchPrompt.
        /// </summary>
        public void Invoke()
        {
            // The 109068 key must be present in the response; on defeat the 109169 key is never
            // read.
            int clearCount = DefaultOptions.cle(response.data[SecondaryResourceLoader.bxs(109068)]);
            string effectName = SecondaryResourceLoader.bxs(109101);
            int deathCount = EmbeddedResourceLoader.bxn(67346);
            // On defeat the effect name changes and the second count stays at its fetched default.
            if (!result.isVictory)
            {
                effectName = SecondaryResourceLoader.bxs(109138);
            }
            else if (response.data.ContainsKey(SecondaryResourceLoader.bxs(109169)))
            {
                deathCount = DefaultOptions.cle(response.data[SecondaryResourceLoader.bxs(109169)]);
            }
            Dictionary<string, object> rewards = new Dictionary<string, object>();
            rewards[SecondaryResourceLoader.bxs(109208)] = clearCount;
            if (deathCount > EmbeddedResourceLoader.bxn(67350))
            {
                rewards[SecondaryResourceLoader.bxs(109169)] = deathCount;
            }
            DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(rewards, effectName, new VoidCallback(owner.ShowFetchPrompt));
        }
    }
    
    [System.Serializable]
    internal sealed class ResultResponseHandler {        
        internal DFDungeonMaster owner;
        internal DFDungeonMaster.ResultContext result;
        
        public ResultResponseHandler(DFDungeonMaster owner, DFDungeonMaster.ResultContext result)
        {
            this.owner = owner;
            this.result = result;
        }
        
        /// <summary>
        /// Success applies the data, fills the result panel, logs an event, sets the continue
        /// callback and plays the intro, adding fireworks on victory. Failure shows the message,
        /// whose button reloads with no data.
        /// </summary>
        public void OnResponse(object error, int code, Dictionary<string, object> data)
        {
            // The response is wrapped so ResultPanelHandler reads the same data later.
            DFDungeonMaster.ResponseHolder response = new DFDungeonMaster.ResponseHolder();
            response.data = data;
            DFOverlay.GetInstance().HideLoading();
            if (!RuntimeServices.ToBool(error) && code == EmbeddedResourceLoader.bxn(67354))
            {
                PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(response.data);
                owner.resultPanel.ShowFinalResult(result.isVictory, response.data);
                ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(107303), SecondaryResourceLoader.bxs(109227), !result.isVictory ? SecondaryResourceLoader.bxs(109241) : SecondaryResourceLoader.bxs(109234), EmbeddedResourceLoader.bxn(67362));
                owner.resultPanel.SetContinueCallback(new VoidCallback(new ResultPanelHandler(response, owner, result).Invoke));
                if (result.isVictory)
                {
                    DFFireWorks.GetInstance().Play((JObject)DFOverlay.GetInstance(), EmbeddedResourceLoader.ste(67366), EmbeddedResourceLoader.bxn(67370) != 0);
                }
                owner.StartCoroutine(owner.PlayIntro(EmbeddedResourceLoader.bxn(67374) != 0));
                return;
            }
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response.data), new string[EmbeddedResourceLoader.bxn(67358)], new VoidCallback(owner.ReloadState));
        }
    }
    
    [System.Serializable]
    internal sealed class ReturnHandler {        
        internal DFDungeonMaster.DataHolder holder;
        internal DFDungeonMaster owner;
        
        public ReturnHandler(DFDungeonMaster.DataHolder holder, DFDungeonMaster owner)
        {
            this.holder = holder;
            this.owner = owner;
        }
        
        public void Invoke()
        {
            DFOverlay.GetInstance().CloseMessage();
            owner.LeaveWithEventResult(holder.data);
        }
    }
    
    [System.Serializable]
    internal sealed class FallbackResponseHandler {        
        internal DFDungeonMaster owner;
        internal DFDungeonMaster.CountHolder counter;
        
        public FallbackResponseHandler(DFDungeonMaster owner, DFDungeonMaster.CountHolder counter)
        {
            this.owner = owner;
            this.counter = counter;
        }
        
        /// <summary>
        /// Response to the locale request sent when the guild result panel finishes. A count above
        /// a fetched threshold first plays fireworks and shows the count in a message before
        /// leaving with the event result; a lower count leaves at once; failure shows the message
        /// and returns to the lobby.
        /// </summary>
        public void OnResponse(object error, int code, Dictionary<string, object> data)
        {
            DFDungeonMaster.DataHolder holder = new DFDungeonMaster.DataHolder();
            holder.data = data;
            if (!RuntimeServices.ToBool(error) && code == EmbeddedResourceLoader.bxn(67378))
            {
                // The count comes from SaveResponseHandler through the shared holder.
                if (counter.count > EmbeddedResourceLoader.bxn(67386))
                {
                    DFOverlay.GetInstance().HideLoading();
                    DFOverlay.GetInstance().PlayFireworks();
                    DFOverlay overlayInstance = DFOverlay.GetInstance();
                    string message = SecondaryResourceLoader.bxs(109250);
                    string[] lines = new string[EmbeddedResourceLoader.bxn(67390)];
                    lines[EmbeddedResourceLoader.bxn(67394)] = counter.count.ToString();
                    overlayInstance.ShowMessage(message, lines, new VoidCallback(new ReturnHandler(holder, owner).Invoke));
                }
                else
                {
                    owner.LeaveWithEventResult(holder.data);
                }
                return;
            }
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, holder.data), new string[EmbeddedResourceLoader.bxn(67382)], new VoidCallback(owner.ReturnToLobby));
        }
    }
    
    [System.Serializable]
    internal sealed class FallbackFinishHandler {        
        internal DFDungeonMaster owner;
        internal DFDungeonMaster.CountHolder counter;
        
        public FallbackFinishHandler(DFDungeonMaster owner, DFDungeonMaster.CountHolder counter)
        {
            this.owner = owner;
            this.counter = counter;
        }
        
        /// <summary>
        /// Delegate of the guild result panel: requests locale defaults and keeps the count for the
        /// response.
        /// </summary>
        public void Invoke()
        {
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().RequestLocaleDefaultCoroutine(DFNetwork.EXCEPTION_CB, new ErrorCallback(new FallbackResponseHandler(owner, counter).OnResponse));
        }
    }
    
    [System.Serializable]
    internal sealed class SaveResponseHandler {        
        internal DFDungeonMaster owner;
        internal DFDungeonMaster.ResultContext result;
        
        public SaveResponseHandler(DFDungeonMaster owner, DFDungeonMaster.ResultContext result)
        {
            this.owner = owner;
            this.result = result;
        }
        
        /// <summary>
        /// Failure shows the message and returns. Success writes the elapsed value and level into
        /// the response, reads the count from it (a fetched default when absent), sets the panel
        /// delegate, plays fireworks above a fetched count and runs ApplyServerState with the
        /// amended data.
        /// </summary>
        public void OnResponse(object error, int code, Dictionary<string, object> data)
        {
            DFDungeonMaster.CountHolder counter = new DFDungeonMaster.CountHolder();
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67398))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.bxn(67402)], new VoidCallback(owner.ReturnToTitle));
            }
            else
            {
                data[SecondaryResourceLoader.bxs(109307)] = result.elapsed;
                data[SecondaryResourceLoader.bxs(109342)] = result.currentLevel;
                counter.count = EmbeddedResourceLoader.bxn(67406);
                if (null != data)
                {
                    if (data.ContainsKey(SecondaryResourceLoader.bxs(109353)))
                    {
                        counter.count = DefaultOptions.cle(data[SecondaryResourceLoader.bxs(109353)]);
                    }
                }
                // The delegate shares the count holder with the later locale response.
                owner.guildHuntResultPanel.SetDelegate(new VoidCallback(new FallbackFinishHandler(owner, counter).Invoke));
                if (counter.count > EmbeddedResourceLoader.bxn(67410))
                {
                    DFFireWorks.GetInstance().Play((JObject)DFOverlay.GetInstance(), EmbeddedResourceLoader.ste(67414), EmbeddedResourceLoader.bxn(67418) != 0);
                }
                owner.StartCoroutine_Auto(owner.ApplyServerState(data));
            }
        }
    }
    
    [System.Serializable]
    internal sealed class ChallengeResponseHandler {        
        internal DFDungeonMaster.ResultContext result;
        internal DFDungeonMaster owner;
        
        public ChallengeResponseHandler(DFDungeonMaster.ResultContext result, DFDungeonMaster owner)
        {
            this.result = result;
            this.owner = owner;
        }
        
        /// <summary>
        /// Failure shows the message and goes back. Success emits a socket event built from the
        /// outcome and a track field, applies the data, and shows a single reward entry with a
        /// fetched amount on victory or a fixed message on defeat; both then continue to
        /// ShowPostPrompt.
        /// </summary>
        public void OnResponse(object error, int code, Dictionary<string, object> data)
        {
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.bxn(67422))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.bxn(67426)], new VoidCallback(owner.ReturnToDungeon));
            }
            else
            {
                // Outcome text joins a fixed prefix and one of the two outcome names the requests
                // use.
                string outcome = SecondaryResourceLoader.bxs(109380) + (!result.isVictory ? SecondaryResourceLoader.bxs(107689) : SecondaryResourceLoader.bxs(107682));
                DFNetwork.GetInstance().EmitSocketEventB(SecondaryResourceLoader.bxs(109415) + outcome + SecondaryResourceLoader.bxs(109434) + owner.currentTrack.__n68aa2e2ee5dff96e3355e6c7() + SecondaryResourceLoader.bxs(108672));
                PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(data);
                Boo.Lang.ICallable next = new VoidCallback(owner.ShowPostPrompt);
                if (result.isVictory)
                {
                    Dictionary<string, object> rewards = new Dictionary<string, object>();
                    rewards[SecondaryResourceLoader.bxs(109473)] = EmbeddedResourceLoader.bxn(67430);
                    DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(rewards, SecondaryResourceLoader.bxs(109492), next);
                }
                else
                {
                    DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(109533), new string[EmbeddedResourceLoader.bxn(67434)], next);
                }
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class IntroGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        /// <summary>
        /// Each generator stores its arguments and creates a new enumerator per GetEnumerator call,
        /// so every run has its own state.
        /// </summary>
        internal bool flag;
        internal DFDungeonMaster owner;
        
        public IntroGenerator(bool flag, DFDungeonMaster owner)
        {
            this.flag = flag;
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new IntroGenerator.IntroEnumerator(flag, owner);
        }
        
        [System.Serializable]
        internal sealed partial class IntroEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Id from NextTickId taken at the start of a run; it is separate from _state, the
            /// resume point Boo's Yield records.
            /// </summary>
            internal int state;
            internal bool flag;
            internal DFDungeonMaster owner;
            
            public IntroEnumerator(bool flag, DFDungeonMaster owner)
            {
                this.flag = flag;
                this.owner = owner;
            }

            /// <summary>
            /// Yield(n, value) records n as the resume point and yields value, and the switch jumps
            /// back to the matching label; after YieldDefault(1) the next MoveNext reaches case 1
            /// and returns false. This run hides the timer, locks, shows the overlay at alpha 0 and
            /// the result panel, starts their tweens, optionally nudges the panels and waits for
            /// the result panel's coroutine.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // This sequence never consults IsBeforeTickLimit, so nothing after its wait
                // depends on the id.
                state = owner.NextTickId();
                owner.HideTimer();
                owner.SetLocked(true);
                owner.overlay.ClearEffects();
                owner.overlay.SetAlpha(0f);
                owner.overlay.SetVisible(true);
                ((JObject)owner.resultPanel).SetVisible(true);
                owner.ShowPanels();
                if (flag)
                {
                    owner.NudgePanels();
                }
                return Yield(2, owner.StartCoroutine(owner.resultPanel.RunCoroutine()));
            resume2:
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class ApplyStateGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal Dictionary<string, object> data;
        internal DFDungeonMaster owner;
        
        public ApplyStateGenerator(Dictionary<string, object> data, DFDungeonMaster owner)
        {
            this.data = data;
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new ApplyStateGenerator.ApplyStateEnumerator(data, owner);
        }
        
        [System.Serializable]
        internal sealed partial class ApplyStateEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal Dictionary<string, object> data;
            internal DFDungeonMaster owner;
            
            public ApplyStateEnumerator(Dictionary<string, object> data, DFDungeonMaster owner)
            {
                this.data = data;
                this.owner = owner;
            }

            /// <summary>
            /// Feeds the guild result panel the data, fades it and the overlay in, waits on
            /// CreateStepSequence(0, 0.3f) and then, unless IsBeforeTickLimit reports true for the
            /// id, sets the panel to alpha 1.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                owner.HideTimer();
                owner.SetLocked(true);
                owner.guildHuntResultPanel.ApplyResultData(data);
                owner.overlay.ClearEffects();
                owner.overlay.SetAlpha(0f);
                owner.overlay.SetVisible(true);
                // ScaleTween gets start, end and duration; here from 0 to 1 over 0.3 seconds, the
                // same length as the wait below.
                owner.overlay.AddEffect(new ScaleTween(0f, 1f, 0.3f));
                ((JObject)owner.guildHuntResultPanel).ClearEffects();
                ((JObject)owner.guildHuntResultPanel).SetAlpha(0f);
                ((JObject)owner.guildHuntResultPanel).SetVisible(true);
                ((JObject)owner.guildHuntResultPanel).AddEffect(new ScaleTween(0f, 1f, 0.3f));
                return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.3f)));
            resume2:
                if (!owner.IsBeforeTickLimit(state))
                {
                    ((JObject)owner.guildHuntResultPanel).SetAlpha(1f);
                }
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class RevealGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFDungeonMaster owner;
        
        public RevealGenerator(DFDungeonMaster owner)
        {
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new RevealGenerator.RevealEnumerator(owner);
        }
        
        [System.Serializable]
        internal sealed partial class RevealEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal List<tk2dSpriteCollectionData> collections;
            internal List<tk2dSpriteAnimation> animations;
            internal int loadIndex;
            internal List<AudioClip> clips;
            internal List<AudioClip> pendingClips;
            internal List<AudioClip> loadedClips;
            internal List<tk2dSpriteCollectionData> pendingCollections;
            internal List<tk2dSpriteCollectionData> loadedCollections;
            internal List<tk2dSpriteCollectionData> extraCollections;
            internal List<tk2dSpriteAnimation> extraAnimations;
            internal DFDungeonMaster owner;
            
            public RevealEnumerator(DFDungeonMaster owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Loads the visit's assets and then shows the board: gathers collections, animations
            /// and clips, drops nulls and duplicates, loads collections with animations, then one
            /// extra collection and effect animation, then takes the clips one per frame, and
            /// finally fades top and bottom in. SpriteCache's switch is set true before the loads
            /// and false after, and the reveal is skipped when IsBeforeTickLimit reports true.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 5: goto resume5;
                    case 4: goto resume4;
                    case 3: goto resume3;
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                // collections and clips alias the owner's lists when those exist; animations is a
                // new list with the visit animations before the character animations.
                collections = owner.spriteCollections != null ? owner.spriteCollections : new List<tk2dSpriteCollectionData>();
                animations = new List<tk2dSpriteAnimation>();
                if (owner.animations != null)
                {
                    animations.AddRange(owner.animations);
                }
                if (owner.characterAnimations != null)
                {
                    animations.AddRange(owner.characterAnimations);
                }
                clips = owner.audioClips != null ? owner.audioClips : new List<AudioClip>();
                pendingCollections = new List<tk2dSpriteCollectionData>();
                loadedCollections = new List<tk2dSpriteCollectionData>();
                // Duplicates are removed with List.Contains, so an asset queued by several skills
                // is loaded once and the order of first appearance is kept.
                for (loadIndex = 0; loadIndex < collections.Count; loadIndex += 1)
                {
                    if (collections[loadIndex] != null && !pendingCollections.Contains(collections[loadIndex]))
                    {
                        pendingCollections.Add(collections[loadIndex]);
                    }
                }
                pendingClips = new List<AudioClip>();
                loadedClips = new List<AudioClip>();
                for (loadIndex = 0; loadIndex < clips.Count; loadIndex += 1)
                {
                    if (clips[loadIndex] != null && !pendingClips.Contains(clips[loadIndex]))
                    {
                        pendingClips.Add(clips[loadIndex]);
                    }
                }
                SpriteCache.pub().__ne227583c5361db25dfb8999e(true);
                // LoadSprites takes collections and animations together, so both are loaded in one
                // awaited coroutine.
                return Yield(2, owner.StartCoroutine(SpriteCache.pub().LoadSprites(pendingCollections, animations)));
            resume2:
                loadedCollections.AddRange(pendingCollections);
                extraCollections = new List<tk2dSpriteCollectionData>();
                // The extra collection and effect animation load in a second pass after the
                // visit's own assets.
                extraCollections.Add(SpriteCache.pub().GetExtraCollection());
                extraAnimations = new List<tk2dSpriteAnimation>();
                extraAnimations.Add(SpriteCache.pub().GetEffectAnimation());
                return Yield(3, owner.StartCoroutine(SpriteCache.pub().LoadSprites(extraCollections, extraAnimations)));
            resume3:
                loadedCollections.AddRange(extraCollections);
                loadIndex = 0;
            // Each pass moves one clip to loadedClips and yields null, so the clips take one frame
            // each; resume point 4 jumps back here.
            clipLoop:
                if (loadIndex < pendingClips.Count)
                {
                    loadedClips.Add(pendingClips[loadIndex]);
                    loadIndex += 1;
                    return Yield(4, null);
                }
                SpriteCache.pub().__ne227583c5361db25dfb8999e(false);
                // A stale run ends here with the panels still hidden; the SpriteCache switch has
                // already been reset.
                if (owner.IsBeforeTickLimit(state))
                {
                    return YieldDefault(1);
                }
                ((JObject)owner.boardMaster).SetVisible(true);
                ((JObject)owner.top).SetVisible(true);
                ((JObject)owner.bottom).SetVisible(true);
                ((JObject)owner.top).ClearEffects();
                ((JObject)owner.bottom).ClearEffects();
                ((JObject)owner.top).AddEffect(new ScaleTween(((JObject)owner.top).GetAlpha(), 1f, 0.3f));
                ((JObject)owner.bottom).AddEffect(new ScaleTween(((JObject)owner.bottom).GetAlpha(), 1f, 0.3f));
                // Panels fade from their current alpha to 1 and tween to rest; the run ends after
                // a 0.3-second wait.
                owner.ResetPanelPositions();
                return Yield(5, owner.StartCoroutine(owner.CreateStepSequence(0, 0.3f)));
            // Reached only from the switch: each clip frame resumes here and jumps back to the
            // loop.
            resume4:
                goto clipLoop;
            resume5:
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class HideGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFDungeonMaster owner;
        
        public HideGenerator(DFDungeonMaster owner)
        {
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new HideGenerator.HideEnumerator(owner);
        }
        
        [System.Serializable]
        internal sealed partial class HideEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal List<tk2dSpriteCollectionData> collections;
            internal List<tk2dSpriteAnimation> animations;
            internal DFDungeonMaster owner;
            
            public HideEnumerator(DFDungeonMaster owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Fades top and bottom out over 0.3 seconds while nudging them; after the wait, unless
            /// IsBeforeTickLimit reports true, it hides them, snaps them to rest and writes back
            /// the asset list references it captured at the start.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                // References are captured before the wait and written back after it, so lists
                // replaced on the owner meanwhile are swapped back for these.
                collections = owner.spriteCollections;
                animations = owner.animations;
                owner.HideTimer();
                ((JObject)owner.top).ClearEffects();
                ((JObject)owner.bottom).ClearEffects();
                ((JObject)owner.top).AddEffect(new ScaleTween(((JObject)owner.top).GetAlpha(), 0f, 0.3f));
                ((JObject)owner.bottom).AddEffect(new ScaleTween(((JObject)owner.bottom).GetAlpha(), 0f, 0.3f));
                owner.NudgePanels();
                return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.3f)));
            resume2:
                if (!owner.IsBeforeTickLimit(state))
                {
                    ((JObject)owner.top).SetVisible(false);
                    ((JObject)owner.bottom).SetVisible(false);
                    owner.SnapPanelPositions();
                    owner.spriteCollections = collections;
                    owner.animations = animations;
                }
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class ResultGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFDungeonMaster owner;
        
        public ResultGenerator(DFDungeonMaster owner)
        {
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new ResultGenerator.ResultEnumerator(owner);
        }
        
        [System.Serializable]
        internal sealed partial class ResultEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal DFDungeonMaster owner;
            
            public ResultEnumerator(DFDungeonMaster owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Shows the end of a visit. With no living characters the game-over panel plays its
            /// result and the run ends there. Otherwise the hide sequence runs, a step visit fills
            /// the result panel and wires continue to OnRetryRequest, the result layout is shown,
            /// and after the panel's coroutine a current run with a positive pending count
            /// refreshes the board.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 4: goto resume4;
                    case 3: goto resume3;
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                owner.HideTimer();
                owner.SetLocked(true);
                owner.overlay.ClearEffects();
                owner.overlay.SetAlpha(0f);
                owner.overlay.SetVisible(true);
                owner.overlay.AddEffect(new ScaleTween(0f, 1f, 0.3f));
                // No living characters: game over takes over and the result panel is not shown.
                if (owner.boardMaster.GetAliveCharacters().Length == 0)
                {
                    ((JObject)owner.gameOver).SetVisible(true);
                    owner.gameOver.ResetDisplay();
                    // Arguments are the step's key (null without a step), whether there is no
                    // step, and whether the step's __n4bf5122f344554c53bde2ebb is true.
                    return Yield(3, owner.StartCoroutine(owner.gameOver.ShowResult(owner.currentStep != null ? owner.currentStep.__n2f0fd1e89b8de1d57292742e() : null, owner.currentStep == null, owner.currentStep != null && owner.currentStep.__n4bf5122f344554c53bde2ebb())));
                }
                // The hide sequence finishes before the result panel is filled.
                return Yield(4, owner.StartCoroutine(owner.PlayHideSequence()));
            resume4:
                if (owner.currentStep != null)
                {
                    owner.resultPanel.ApplyResult(owner.currentStep);
                    owner.resultPanel.SetContinueCallback(new VoidCallback(owner.OnRetryRequest));
                }
                ((JObject)owner.resultPanel).SetVisible(true);
                owner.ShowPanels();
                return Yield(2, owner.StartCoroutine(owner.resultPanel.RunCoroutine()));
            resume2:
                if (!owner.IsBeforeTickLimit(state) && owner.pendingCount > 0)
                {
                    // Runs only after the panel's coroutine, and only when the start response
                    // raised the pending count.
                    owner.RefreshBoardState();
                }
                return YieldDefault(1);
            resume3:
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class LoadGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal string key;
        internal DFDungeonMaster owner;
        
        public LoadGenerator(string key, DFDungeonMaster owner)
        {
            this.key = key;
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new LoadGenerator.LoadEnumerator(key, owner);
        }
        
        [System.Serializable]
        internal sealed partial class LoadEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal string key;
            internal DFDungeonMaster owner;
            
            public LoadEnumerator(string key, DFDungeonMaster owner)
            {
                this.key = key;
                this.owner = owner;
            }

            /// <summary>
            /// Fades the overlay in, plays the conversation for key and waits for its Sequence,
            /// then ends the story without snapping the panels; the id is taken but never checked.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                owner.ResetPanelPositions();
                owner.overlay.ClearEffects();
                owner.overlay.SetAlpha(0f);
                owner.overlay.SetVisible(true);
                owner.overlay.AddEffect(new ScaleTween(0f, 1f, 0.3f));
                ((JObject)owner.storyConversation).SetVisible(true);
                owner.storyConversation.PlayConversation(key);
                return Yield(2, owner.StartCoroutine(owner.storyConversation.Sequence()));
            resume2:
                owner.SetStoryActive(false);
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class LoadTurnGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal string key;
        internal int turn;
        internal int step;
        internal Dictionary<int, ChoiceOption> options;
        internal DFDungeonMaster owner;
        
        public LoadTurnGenerator(string key, int turn, int step, Dictionary<int, ChoiceOption> options, DFDungeonMaster owner)
        {
            this.key = key;
            this.turn = turn;
            this.step = step;
            this.options = options;
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new LoadTurnGenerator.LoadTurnEnumerator(key, turn, step, options, owner);
        }
        
        [System.Serializable]
        internal sealed partial class LoadTurnEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal string key;
            internal int turn;
            internal int step;
            internal Dictionary<int, ChoiceOption> options;
            internal DFDungeonMaster owner;
            
            public LoadTurnEnumerator(string key, int turn, int step, Dictionary<int, ChoiceOption> options, DFDungeonMaster owner)
            {
                this.key = key;
                this.turn = turn;
                this.step = step;
                this.options = options;
                this.owner = owner;
            }

            /// <summary>
            /// Same as LoadEnumerator, except that it waits on ShowChoice with the turn, step and
            /// options instead of Sequence.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                owner.ResetPanelPositions();
                owner.overlay.ClearEffects();
                owner.overlay.SetAlpha(0f);
                owner.overlay.SetVisible(true);
                owner.overlay.AddEffect(new ScaleTween(0f, 1f, 0.3f));
                ((JObject)owner.storyConversation).SetVisible(true);
                owner.storyConversation.PlayConversation(key);
                return Yield(2, owner.StartCoroutine(owner.storyConversation.ShowChoice(key, turn, step, options)));
            resume2:
                owner.SetStoryActive(false);
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class PanelGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFDungeonMaster owner;
        
        public PanelGenerator(DFDungeonMaster owner)
        {
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new PanelGenerator.PanelEnumerator(owner);
        }
        
        [System.Serializable]
        internal sealed partial class PanelEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal DFDungeonMaster owner;
            
            public PanelEnumerator(DFDungeonMaster owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Exit sequence: commits board ticks and starts a board coroutine, takes a tick id,
            /// fades the music and the three main panels over 0.3 seconds, and after the wait hides
            /// every panel, restores alpha 1, snaps the panels, clears hasEntered and the 13204
            /// rescue entry, and starts cleanup.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                ((JObject)owner.boardMaster).CommitTicksRecursive();
                owner.StartCoroutine_Auto(owner.boardMaster.__nd81524a9a9ca609f9a40b4e5());
                // The id is taken after the board coroutine starts and is not checked after the
                // wait, so the teardown below always runs.
                state = owner.NextTickId();
                owner.HideTimer();
                // The music fade uses the same 0.3 seconds as the panel fade.
                DFAudioPlayer.GetInstance().FadeOutMusic(0.3f);
                ((JObject)owner.top).ClearEffects();
                ((JObject)owner.bottom).ClearEffects();
                ((JObject)owner.boardMaster).ClearEffects();
                ((JObject)owner.top).AddEffect(new ScaleTween(((JObject)owner.top).GetAlpha(), 0f, 0.3f));
                ((JObject)owner.bottom).AddEffect(new ScaleTween(((JObject)owner.bottom).GetAlpha(), 0f, 0.3f));
                ((JObject)owner.boardMaster).AddEffect(new ScaleTween(((JObject)owner.boardMaster).GetAlpha(), 0f, 0.3f));
                return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.3f)));
            resume2:
                ((JObject)owner.top).ClearEffects();
                ((JObject)owner.bottom).ClearEffects();
                ((JObject)owner.boardMaster).ClearEffects();
                ((JObject)owner.top).SetVisible(false);
                ((JObject)owner.bottom).SetVisible(false);
                ((JObject)owner.boardMaster).SetVisible(false);
                ((JObject)owner.top).SetAlpha(1f);
                ((JObject)owner.bottom).SetAlpha(1f);
                ((JObject)owner.boardMaster).SetAlpha(1f);
                ((JObject)owner.resultPanel).SetVisible(false);
                ((JObject)owner.guildHuntResultPanel).SetVisible(false);
                ((JObject)owner.gameOver).SetVisible(false);
                ((JObject)owner.timer).SetVisible(false);
                ((JObject)owner.progressBar).SetVisible(false);
                ((JObject)owner.storyConversation).SetVisible(false);
                ((JObject)owner.effectSprite).SetVisible(false);
                ((JObject)owner.header).SetVisible(false);
                ((JObject)owner.battleTooltip).SetVisible(false);
                owner.overlay.SetVisible(false);
                owner.SnapPanelPositions();
                owner.hasEntered = false;
                PlayerProgress.mbt().ClearRescue(SecondaryResourceLoader.bxs(13204));
                // Cleanup runs as its own coroutine; this sequence ends without waiting for it.
                owner.StartCoroutine_Auto(owner.RunCleanupRoutine());
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class ResetGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFDungeonMaster owner;
        
        public ResetGenerator(DFDungeonMaster owner)
        {
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new ResetGenerator.ResetEnumerator(owner);
        }
        
        [System.Serializable]
        internal sealed partial class ResetEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal DFDungeonMaster owner;
            
            public ResetEnumerator(DFDungeonMaster owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Returns from a result to play: hides the timer, game over and overlay, unlocks,
            /// resets the game-over panel, hides loading, refreshes the party and bottom slots and
            /// tweens the panels back; after 0.3 seconds a current run snaps them and animates the
            /// bottom bars.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                owner.HideTimer();
                ((JObject)owner.gameOver).SetVisible(false);
                owner.overlay.SetVisible(false);
                owner.SetLocked(false);
                owner.gameOver.ResetState();
                DFOverlay.GetInstance().HideLoading();
                // The party track is refreshed before the bottom panel reads it.
                PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n6f9c67eca1b461dd2b9d1d47();
                owner.bottom.UpdateAllSlots();
                owner.bottom.UpdateSlotMeters();
                owner.bottom.UpdateBuffs(false);
                owner.ResetPanelPositions();
                return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.3f)));
            resume2:
                if (!owner.IsBeforeTickLimit(state))
                {
                    owner.SnapPanelPositions();
                    owner.AnimateBottom();
                }
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class QuestGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal StepRecord step;
        internal string key;
        internal DFDungeonMaster owner;
        
        public QuestGenerator(StepRecord step, string key, DFDungeonMaster owner)
        {
            this.step = step;
            this.key = key;
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new QuestGenerator.QuestEnumerator(step, key, owner);
        }
        
        [System.Serializable]
        internal sealed partial class QuestEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal DFDungeonQuestPanel questPanel;
            internal float startTime;
            internal float duration;
            internal StepRecord step;
            internal string key;
            internal DFDungeonMaster owner;
            
            public QuestEnumerator(StepRecord step, string key, DFDungeonMaster owner)
            {
                this.step = step;
                this.key = key;
                this.owner = owner;
            }

            /// <summary>
            /// Moves from the result screen into a step visit: uses currentStep when no step is
            /// given and ends if there is none, fades the result panel and overlay out over 0.3
            /// seconds by polling Time.time once per frame, then hides them at alpha 1, hides the
            /// quest panel and enters the dungeon.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 3: goto resume3;
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                if (step == null)
                {
                    step = owner.currentStep;
                }
                if (step == null)
                {
                    return YieldDefault(1);
                }
                questPanel = owner.game.GetDungeonQuestPanel();
                ((JObject)owner.resultPanel).ClearEffects();
                ((JObject)owner.resultPanel).AddEffect(new ScaleTween(((JObject)owner.resultPanel).GetAlpha(), 0f, 0.3f));
                owner.overlay.ClearEffects();
                owner.overlay.AddEffect(new ScaleTween(owner.overlay.GetAlpha(), 0f, 0.3f));
                startTime = Time.time;
                duration = 0.3f;
            // Started at 10.0 with frames at 10.1 and 10.25, it keeps waiting; at 10.31 the
            // elapsed 0.31 is no longer below 0.3 and it moves on. Each waiting frame first passes
            // through resume point 2, which ends the run when IsBeforeTickLimit reports true.
            fade:
                if (Time.time - startTime < duration)
                {
                    return Yield(2, null);
                }
                ((JObject)owner.resultPanel).ClearEffects();
                ((JObject)owner.resultPanel).SetVisible(false);
                ((JObject)owner.resultPanel).SetAlpha(1f);
                owner.overlay.ClearEffects();
                owner.overlay.SetVisible(false);
                owner.overlay.SetAlpha(1f);
                ((JObject)questPanel).SetVisible(false);
                // EnterDungeon returns an empty enumerator, so this wait ends at once while the
                // start sequence it started keeps running.
                return Yield(3, owner.StartCoroutine(owner.EnterDungeon(step, key)));
            resume2:
                if (owner.IsBeforeTickLimit(state))
                {
                    // A stale run ends mid-fade, leaving the panels as their tweens left them.
                    return YieldDefault(1);
                }
                goto fade;
            resume3:
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class QuestLineGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal string key;
        internal DFDungeonMaster owner;
        
        public QuestLineGenerator(string key, DFDungeonMaster owner)
        {
            this.key = key;
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new QuestLineGenerator.QuestLineEnumerator(key, owner);
        }
        
        [System.Serializable]
        internal sealed partial class QuestLineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal DFDungeonQuestPanel questPanel;
            internal float startTime;
            internal float duration;
            internal string message;
            internal string key;
            internal DFDungeonMaster owner;
            internal RewardRule script;
            
            public QuestLineEnumerator(string key, DFDungeonMaster owner)
            {
                this.key = key;
                this.owner = owner;
            }

            /// <summary>
            /// Plays what comes before the board: for a step whose __n4bf5122f344554c53bde2ebb is
            /// false it shows the quest panel with key for 1.5 seconds, then looks up a cutscene
            /// script by the step's id field, shows its title when the 107660 option is set, runs
            /// its turn sequence when a script exists, and finally starts the board coroutine.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 1: return false;
                }
                state = owner.NextTickId();
                DFOverlay.GetInstance().HideLoading();
                questPanel = owner.game.GetDungeonQuestPanel();
                message = key;
                // With duration 0 the time test fails on the first pass, so no frame is spent
                // waiting.
                duration = 0f;
                if (owner.currentStep != null && !owner.currentStep.__n4bf5122f344554c53bde2ebb())
                {
                    questPanel.Show(owner.currentStep.__n36a9e7f1c95b82ffb99743e0(), message);
                    duration = 1.5f;
                }
                startTime = Time.time;
            show:
                if (Time.time - startTime < duration)
                {
                    return Yield(2, null);
                }
                ((JObject)questPanel).SetVisible(false);
                // Visits without a step have no script and go straight to the board.
                script = owner.currentStep == null ? null : DataManager.fej().GetCutscene(owner.currentStep.__n7cb7c4547cf2653590d7a9ac());
                // A missing script or a missing title option skips the title.
                if (script == null || script.GetOption(SecondaryResourceLoader.bxs(107660)) == null) goto story;
                return Yield(3, owner.StartCoroutine(owner.boardMaster.GetCutScenes().ShowTitle(script.GetOption(SecondaryResourceLoader.bxs(107660)) as string)));
            resume3:
            story:
                if (script == null) goto board;
                // The turn sequence gets a conversation key and two integers converted from
                // options through DefaultOptions.ToInt, and no choice options.
                return Yield(4, owner.StartCoroutine(owner.RunTurnSequence(script.GetOption(SecondaryResourceLoader.bxs(107664)) as string, DefaultOptions.ToInt(script.GetOption(SecondaryResourceLoader.bxs(107668))), DefaultOptions.ToInt(script.GetOption(SecondaryResourceLoader.bxs(107672))), null)));
            resume4:
            board:
                owner.StartCoroutine_Auto(owner.boardMaster.__n89878109b6afc3b0948dea24());
                // The board coroutine is started, not awaited; the sequence ends here.
                return YieldDefault(1);
            resume2:
                if (owner.IsBeforeTickLimit(state))
                {
                    return YieldDefault(1);
                }
                goto show;
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class StartGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal string key;
        internal DFDungeonMaster owner;
        
        public StartGenerator(string key, DFDungeonMaster owner)
        {
            this.key = key;
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new StartGenerator.StartEnumerator(key, owner);
        }
        
        [System.Serializable]
        internal sealed partial class StartEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal string key;
            internal DFDungeonMaster owner;
            
            public StartEnumerator(string key, DFDungeonMaster owner)
            {
                this.key = key;
                this.owner = owner;
            }

            /// <summary>
            /// Runs after every entry: plays the reveal, then, if the run is current and the visit
            /// has not begun, sets hasEntered and either sends the start request, for a step whose
            /// __n4bf5122f344554c53bde2ebb is false, or goes to the quest line.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                return Yield(2, owner.StartCoroutine(owner.PlayRevealSequence()));
            resume2:
                if (owner.IsBeforeTickLimit(state) || owner.hasEntered)
                {
                    // Stale runs and second entries stop here, so this sequence starts a visit at
                    // most once.
                    return YieldDefault(1);
                }
                owner.hasEntered = true;
                if (owner.currentStep != null && !owner.currentStep.__n4bf5122f344554c53bde2ebb())
                {
                    owner.RequestStart(key);
                }
                else
                {
                    owner.StartQuestLine(key);
                }
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class SummaryGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFDungeonMaster owner;
        
        public SummaryGenerator(DFDungeonMaster owner)
        {
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new SummaryGenerator.SummaryEnumerator(owner);
        }
        
        [System.Serializable]
        internal sealed partial class SummaryEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal SessionRecord session;
            internal int index;
            internal int count;
            internal DFDungeonMaster owner;
            
            public SummaryEnumerator(DFDungeonMaster owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Session wrap-up: records the session, totals missing health over active monsters,
            /// locks, waits 0.5 seconds and then, if the run is current and a session exists,
            /// requests level status, with OnErrorFallback deciding where to go.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                session = owner.currentSession;
                DFMonster[] monsters = owner.boardMaster.__nec8931dc826cc87938782e84();
                count = 0;
                for (index = 0; index < monsters.Length; index += 1)
                {
                    if (monsters[index] != null && monsters[index].IsActive2())
                    {
                        count += monsters[index].GetMaxHealth() - monsters[index].GetHealth();
                    }
                }
                owner.SetLocked(true);
                return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.5f)));
            resume2:
                if (owner.IsBeforeTickLimit(state) || session == null)
                {
                    return YieldDefault(1);
                }
                DFOverlay.GetInstance().ShowLoading();
                // OnErrorFallback leaves with the raid result on success and with no data
                // otherwise.
                DFNetwork.GetInstance().RequestLevelStatusCoroutine(DFNetwork.EXCEPTION_CB, new ErrorCallback(owner.OnErrorFallback));
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class SlideGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal bool flag;
        internal DFDungeonMaster owner;
        
        public SlideGenerator(bool flag, DFDungeonMaster owner)
        {
            this.flag = flag;
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new SlideGenerator.SlideEnumerator(flag, owner);
        }
        
        [System.Serializable]
        internal sealed partial class SlideEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal bool flag;
            internal DFDungeonMaster owner;
            
            public SlideEnumerator(bool flag, DFDungeonMaster owner)
            {
                this.flag = flag;
                this.owner = owner;
            }

            /// <summary>
            /// Nudges the panels when flag is set or tweens them back otherwise, waits 0.25
            /// seconds, and snaps them to rest only after a tween back in a current run.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                if (flag)
                {
                    owner.NudgePanels();
                }
                else
                {
                    owner.ResetPanelPositions();
                }
                return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.25f)));
            resume2:
                if (!owner.IsBeforeTickLimit(state) && !flag)
                {
                    owner.SnapPanelPositions();
                }
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class FadeGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal bool flag;
        internal DFDungeonMaster owner;
        
        public FadeGenerator(bool flag, DFDungeonMaster owner)
        {
            this.flag = flag;
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new FadeGenerator.FadeEnumerator(flag, owner);
        }
        
        [System.Serializable]
        internal sealed partial class FadeEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal bool flag;
            internal DFDungeonMaster owner;
            
            public FadeEnumerator(bool flag, DFDungeonMaster owner)
            {
                this.flag = flag;
                this.owner = owner;
            }

            /// <summary>
            /// Shows the overlay and fades it from its current alpha to 1 when flag is set or to 0
            /// otherwise, waits 0.3 seconds, and in a current run sets the exact alpha and makes
            /// visibility follow flag, so a faded-out overlay ends hidden.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                owner.overlay.ClearEffects();
                owner.overlay.SetVisible(true);
                owner.overlay.AddEffect(new ScaleTween(owner.overlay.GetAlpha(), flag ? 1f : 0f, 0.3f));
                return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.3f)));
            resume2:
                if (!owner.IsBeforeTickLimit(state))
                {
                    owner.overlay.ClearEffects();
                    owner.overlay.SetAlpha(flag ? 1f : 0f);
                    owner.overlay.SetVisible(flag);
                }
                return YieldDefault(1);
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class BoardUpdateGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal bool first;
        internal bool second;
        internal DFDungeonMaster owner;
        
        public BoardUpdateGenerator(bool first, bool second, DFDungeonMaster owner)
        {
            this.first = first;
            this.second = second;
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new BoardUpdateGenerator.BoardUpdateEnumerator(first, second, owner);
        }
        
        [System.Serializable]
        internal sealed partial class BoardUpdateEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int state;
            internal DFBoardCharacter[] characters;
            internal int index;
            internal int[] values;
            internal bool first;
            internal bool second;
            internal DFDungeonMaster owner;
            
            public BoardUpdateEnumerator(bool first, bool second, DFDungeonMaster owner)
            {
                this.first = first;
                this.second = second;
                this.owner = owner;
            }

            /// <summary>
            /// Refreshes living characters one per frame: each reads a party value by its board
            /// index, refreshes its HP meter and is shown only when that value is positive. After
            /// the last character, first refreshes slots and meters, second refreshes buffs and
            /// panel positions, and the bottom bars animate in either case.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                state = owner.NextTickId();
                characters = owner.boardMaster.GetAliveCharacters();
                values = new int[characters.Length];
                index = 0;
            next:
                if (index < characters.Length)
                {
                    // Board order is used as the party index, so the alive-character array and the
                    // party track must line up.
                    values[index] = (int)PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n843c31b0edd6b40adaecd13c(index);
                    characters[index].RefreshHpMeter();
                    ((JObject)characters[index]).SetVisible(values[index] > 0);
                    index += 1;
                    // One character per frame; resume point 2 checks IsBeforeTickLimit and jumps
                    // back to next.
                    return Yield(2, null);
                }
                if (first)
                {
                    owner.bottom.UpdateAllSlots();
                    owner.bottom.UpdateSlotMeters();
                }
                if (second)
                {
                    owner.bottom.UpdateBuffs(true);
                    owner.ResetPanelPositions();
                }
                owner.AnimateBottom();
                return YieldDefault(1);
            resume2:
                if (owner.IsBeforeTickLimit(state))
                {
                    return YieldDefault(1);
                }
                goto next;
            }
        }
    }
    
    [System.Serializable]
    internal sealed partial class CleanupGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFDungeonMaster owner;
        
        public CleanupGenerator(DFDungeonMaster owner)
        {
            this.owner = owner;
        }
        
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new CleanupGenerator.CleanupEnumerator(owner);
        }
        
        [System.Serializable]
        internal sealed partial class CleanupEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal string key;
            internal bool done;
            internal DFDungeonMaster owner;
            
            public CleanupEnumerator(DFDungeonMaster owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Tears down a visit: resets the party skill, hides the effect sprite, waits one frame
            /// if SpriteCache reports busy, then clears dungeonType only if it still holds the
            /// value seen at the start and drops all asset lists. It takes no tick id, so it always
            /// completes.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // Captured at the start so a value set by a new visit during the wait is left in
                // place.
                key = owner.dungeonType;
                done = false;
                owner.boardMaster.GetPartySkill().ResetState();
                ((JObject)owner.effectSprite).ClearEffects();
                ((JObject)owner.effectSprite).SetVisible(false);
                // Busy is checked once; after the single frame the release runs whether or not the
                // cache is still busy.
                done = !SpriteCache.pub().IsBusy();
                if (!done)
                {
                    return Yield(2, null);
                }
            release:
                if (owner.dungeonType == key)
                {
                    owner.dungeonType = null;
                }
                // With the lists null, RevealEnumerator substitutes empty ones, while
                // LoadStepResources and PrepareCommonResources need an entry method to create new
                // lists first.
                owner.spriteCollections = null;
                owner.animations = null;
                owner.characterAnimations = null;
                owner.audioClips = null;
                return YieldDefault(1);
            resume2:
                done = true;
                goto release;
            }
        }
    }
}
