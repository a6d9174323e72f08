/*
 * Builds and wires the lobby screen from an existing tree of child widgets, and lets other code
 * reach its panels and restyle its shared popup sprite. OnInitialize finds each child by name or
 * path and caches it in a field. It gives every panel and NPC a reference back to this object, and
 * passes each button a VoidCallback wrapping one of this class's methods. The getters and popup
 * methods read those cached fields, so they depend on OnInitialize having run first. The three
 * popup methods reset the shared BackgroundSprite and either chain a tween to a layout callback or
 * start the tween alone, while RefreshIfCooldownElapsed throttles the back button against real
 * time.
 */
using Core;
using CompilerGenerated;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public partial class DFLobbyMaster : JObject
{
    private DFGame game;

    private DFAccountBar accountBar;

    /// <summary>
    /// Position of the account bar, captured once during OnInitialize; nothing shown here writes it
    /// again.
    /// </summary>
    private Vector4 accountBarBounds;

    private JObject scrollContainer;

    private JUIScrollableArea scrollArea;

    private JSprite scrollBackground;

    private JObject scrollContent;

    private JSprite[] bannerSprites;

    private JObject scrollFrame;

    private JObject bottomBar;

    /// <summary>
    /// Set in the constructor from EmbeddedResourceLoader.bxn, so it holds a value before
    /// OnInitialize runs.
    /// </summary>
    private float layoutScale;

    /// <summary>
    /// Sized and filled in OnInitialize by a loop that looks each character up under a name built
    /// from the loop index.
    /// </summary>
    private DFBoardCharacter[] BoardCharacters;

    private List<TutorialStep> PlayerList;

    private List<string> pendingNames;

    private List<string> pendingMessages;

    private JObject SessionToggle;

    private Vector4 dialogBounds;

    private JDynamicText firstButtonLabel;

    private DFButton2 firstButton;

    private JDynamicText levelText;

    private DFButton2 secondButton;

    private JDynamicText progressText;

    private DFButton2 thirdButton;

    private JTimer countdownTimer;

    private JObject headerPanel;

    private Vector4 headerOffset;

    private DFFriendsPanel friendsPanel;

    private DFButton2 cancelButton;

    private DFSettingsPanel settingsPanel;

    private DFButton2 confirmButton;

    private DFMailPanel mailPanel;

    private DFButton2 FilterButton;

    private DFButton2 closeButton;

    private DFEventPanel eventPanel;

    private Vector4 eventPanelOffset;

    private JDynamicText eventTitleText;

    private JSprite eventBackground;

    private JDynamicText eventTimerText;

    private DFButton2 questButton;

    private JObject footerPanel;

    private DFButton2 battleButton;

    private DFDungeonPanel dungeonPanel;

    private DFButton2 teamButton;

    private DFTeamHeroesPanel teamHeroesPanel;

    private DFButton2 fusionButton;

    private DFStorePanel storePanel;

    private DFButton2 magiclabButton;

    private DFMagiclabPanel magiclabPanel;

    private DFSoulDetailPanel soulDetailPanel;

    private DFButton2 equipButton;

    private DFSpecialBattlePanel specialBattlePanel;

    private DFButton2 previewButton;

    private DFPvpPanel pvpPanel;

    private DFRewardTierPanel rewardTierPanel;

    private DFQuickQuestBar quickQuestBar;

    private DFChattingMiniPanel chattingPanel;

    private JObject buttonPool;

    private DFStatusPanel statusPanel;

    private DFFusionPanel fusionPanel;

    private DFPartyHPMeter partyHpMeter;

    private JObject RootObject;

    private JSprite BackgroundSprite;

    private bool isLoaded;

    private JObject footerRoot;

    private DFAccountStatsPanel accountStatsPanel;

    private DFVipPanel vipPanel;

    private DFEventMap eventMap;

    private DFSkillTreePanel skillTreePanel;

    private DFButton2 championButton;

    private DFChampionRoadPanel championRoadPanel;

    private List<tk2dSpriteAnimation> spriteAnimations;

    private List<GameObject> spawnedObjects;

    private DFButton2 BackButton;

    private JDynamicText StatusText;

    /// <summary>
    /// This stack, deferredCallbacks and navigationHistory are allocated in OnInitialize, so they
    /// are empty but not null once initialization has finished.
    /// </summary>
    private Stack<Boo.Lang.ICallable> callbackStack;

    private Stack<Boo.Lang.ICallable> deferredCallbacks;

    private Stack<string> navigationHistory;

    /// <summary>
    /// Real-time stamp of the last accepted back-button refresh; it starts at zero, so the first
    /// refresh is accepted once realtimeSinceStartup exceeds refreshCooldown.
    /// </summary>
    private float lastRefreshTime;

    private string activeMode;

    private string pendingLabel;

    private bool isLocked;

    private DFLeaderboardPanel leaderboardPanel;

    private DFButton2 leaderboardButton;

    private DFQuestPanel questPanel;

    private DFButton2 questButton2;

    private JAnimatedSprite questAnimation;

    private DFPreviewPanel previewPanel;

    private DFMiniPartyPanel miniPartyPanel;

    private DFPartySelectionPanel partySelectionPanel;

    private DFRoulette roulette;

    private NpcActor FirstNpc;

    private NpcActor SecondNpc;

    private NpcActor ThirdNpc;

    private NpcActor FourthNpc;

    private DFEventNPC EventNpc;

    private NpcActor FifthNpc;

    private NpcActor SixthNpc;

    private NpcActor SeventhNpc;

    private DFButton2 friendRequestButton;

    private DFButton2 claimButton;

    private DFPackagesPanel packagesPanel;

    private DFButton2 packagesButton;

    private DFGuildPanel guildPanel;

    private DFGuildBattlePanel guildBattlePanel;

    /// <summary>
    /// Assigned as a whole array in OnInitialize only after both of its entries have been looked
    /// up.
    /// </summary>
    private JAnimatedSprite[] animatedSprites;

    private string currentScene;

    private RewardRule lobbyState;

    private bool isInitialized;

    private bool isActive;

    /// <summary>
    /// Stamped with DateTime.Now when the object is constructed, independent of the
    /// realtimeSinceStartup clock used by lastRefreshTime.
    /// </summary>
    private DateTime lastRefreshTime2;

    private TutorialTrack ServerConnection;

    private string currentLobbyName;

    private bool awaitingResponse;

    private List<AudioClip> audioClips;

    private bool isFirstLoad;

    private float idleTime;

    private int[] slotIndices;

    private DFCostumeBannerPanel costumeBannerPanel;

    /// <summary>
    /// Sets only per-instance defaults; all widget references stay null until OnInitialize.
    /// </summary>
    public DFLobbyMaster()
    {
        layoutScale = EmbeddedResourceLoader.bxn(130424);
        lastRefreshTime2 = DateTime.Now;
    }

    /// <summary>
    /// These static values are read once, when the type is first used, and are shared by every
    /// lobby instance.
    /// </summary>
    [NonSerialized]
    private static float panelFadeDuration = EmbeddedResourceLoader.ste(130428);

    [NonSerialized]
    private static float MoveSpeed = EmbeddedResourceLoader.ste(130432);

    /// <summary>
    /// Minimum gap in realtimeSinceStartup seconds between two accepted calls to
    /// RefreshIfCooldownElapsed.
    /// </summary>
    [NonSerialized]
    private static float refreshCooldown = EmbeddedResourceLoader.ste(130436);

    /// <summary>
    /// Must run before any getter or popup method, because it is the only place that fills the
    /// widget fields those methods dereference.
    /// </summary>
    public override void OnInitialize()
    {
        // Refers to the same object as this; calls made through it behave exactly like calls on
        // this.
        DFLobbyMaster self = this;
        SetForcedUpdate(EmbeddedResourceLoader.bxn(126463) != 0);
        // A direct cast throws InvalidCastException if the child is of another type, while the
        // as-casts further down yield null instead and fail later with NullReferenceException on
        // first use.
        accountBar = (DFAccountBar)FindChild(SecondaryResourceLoader.bxs(159848));
        accountBarBounds = accountBar.GetPosition();
        accountBar.SetLobbyMaster(this);
        // The board is repositioned before its children are looked up; its Vector4 mixes values
        // from EmbeddedResourceLoader.ste and EmbeddedResourceLoader.bxn.
        JObject board = FindChild(SecondaryResourceLoader.bxs(159871));
        board.SetPosition(new Vector4(EmbeddedResourceLoader.ste(126467), EmbeddedResourceLoader.ste(126471), EmbeddedResourceLoader.bxn(126475), EmbeddedResourceLoader.bxn(126479)));
        // scrollContainer, bottomBar and scrollArea are all reached through the same first-level
        // child key, which is looked up again on each line instead of reusing scrollContainer.
        scrollContainer = board.FindChild(SecondaryResourceLoader.bxs(9300));
        bottomBar = board.FindChild(SecondaryResourceLoader.bxs(9300)).FindChild(SecondaryResourceLoader.bxs(159894));
        scrollArea = board.FindChild(SecondaryResourceLoader.bxs(9300)).FindChild(SecondaryResourceLoader.bxs(159921)) as JUIScrollableArea;
        scrollBackground = scrollArea.FindChild(SecondaryResourceLoader.bxs(15582)).FindChild(SecondaryResourceLoader.bxs(14414)) as JSprite;
        scrollContent = scrollArea.FindChild(SecondaryResourceLoader.bxs(15582)).FindChild(SecondaryResourceLoader.bxs(159948));
        // The array length and the three slot indices all come from EmbeddedResourceLoader.bxn, so
        // an index outside the length throws IndexOutOfRangeException here.
        bannerSprites = new JSprite[EmbeddedResourceLoader.bxn(126483)];
        bannerSprites[EmbeddedResourceLoader.bxn(126487)] = scrollContent.FindChild(SecondaryResourceLoader.bxs(159961)) as JSprite;
        bannerSprites[EmbeddedResourceLoader.bxn(126491)] = scrollContent.FindChild(SecondaryResourceLoader.bxs(159968)) as JSprite;
        bannerSprites[EmbeddedResourceLoader.bxn(126495)] = scrollContent.FindChild(SecondaryResourceLoader.bxs(159975)) as JSprite;
        scrollFrame = scrollArea.FindChild(SecondaryResourceLoader.bxs(15582)).FindChild(SecondaryResourceLoader.bxs(159982));
        BoardCharacters = new DFBoardCharacter[EmbeddedResourceLoader.bxn(126499)];
        // The start index and the step come from EmbeddedResourceLoader.bxn; the step must be
        // positive or the loop never reaches BoardCharacters.Length.
        int index = EmbeddedResourceLoader.bxn(126503);
        while (index < BoardCharacters.Length)
        {
            // The child name is the base string joined with the index through
            // RuntimeServices.op_Addition, so slot 0 looks for the base name followed by 0, slot 1
            // for the base name followed by 1, and so on.
            BoardCharacters[index] = (DFBoardCharacter)scrollArea.FindChild(SecondaryResourceLoader.bxs(15582)).FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(3186), index));
            BoardCharacters[index].SetHeightOffset(EmbeddedResourceLoader.bxn(126507));
            // Each slot is selected only after its character has been found and given its height
            // offset, so SelectSlot sees a filled entry for the current index.
            self.SelectSlot(index);
            index += EmbeddedResourceLoader.bxn(126511);
        }
        DFLobbyMaster owner = this;
        // The sprites are gathered in a local array and stored through owner, so the
        // animatedSprites field stays null until both lookups have finished.
        JAnimatedSprite[] sprites = new JAnimatedSprite[EmbeddedResourceLoader.bxn(126515)];
        sprites[EmbeddedResourceLoader.bxn(126519)] = scrollArea.FindChild(SecondaryResourceLoader.bxs(15582)).FindChild(SecondaryResourceLoader.bxs(160015)) as JAnimatedSprite;
        sprites[EmbeddedResourceLoader.bxn(126523)] = scrollArea.FindChild(SecondaryResourceLoader.bxs(15582)).FindChild(SecondaryResourceLoader.bxs(160032)) as JAnimatedSprite;
        owner.animatedSprites = sprites;
        // The first four NPCs are direct children of one container, while EventNpc and the later
        // NPCs are reached through FindByPath from scrollArea; each gets the lobby reference right
        // after it is found.
        FirstNpc = (NpcActor)scrollArea.FindChild(SecondaryResourceLoader.bxs(15582)).FindChild(SecondaryResourceLoader.bxs(117597));
        FirstNpc.SetLobby(this);
        SecondNpc = (NpcActor)scrollArea.FindChild(SecondaryResourceLoader.bxs(15582)).FindChild(SecondaryResourceLoader.bxs(160049));
        SecondNpc.SetLobby(this);
        ThirdNpc = (NpcActor)scrollArea.FindChild(SecondaryResourceLoader.bxs(15582)).FindChild(SecondaryResourceLoader.bxs(160056));
        ThirdNpc.SetLobby(this);
        FourthNpc = (NpcActor)scrollArea.FindChild(SecondaryResourceLoader.bxs(15582)).FindChild(SecondaryResourceLoader.bxs(160075));
        FourthNpc.SetLobby(this);
        EventNpc = (DFEventNPC)scrollArea.FindByPath(SecondaryResourceLoader.bxs(160092));
        EventNpc.SetLobbyMaster(this);
        FifthNpc = (NpcActor)scrollArea.FindByPath(SecondaryResourceLoader.bxs(160127));
        FifthNpc.SetLobby(this);
        SixthNpc = (NpcActor)scrollArea.FindByPath(SecondaryResourceLoader.bxs(160172));
        SixthNpc.SetLobby(this);
        SeventhNpc = (NpcActor)scrollArea.FindByPath(SecondaryResourceLoader.bxs(160211));
        SeventhNpc.SetLobby(this);
        footerPanel = FindChild(SecondaryResourceLoader.bxs(160262));
        battleButton = footerPanel.FindChild(SecondaryResourceLoader.bxs(160285)) as DFButton2;
        // The battle button is passed a callback to RefreshAll; teamButton and fusionButton are
        // passed khf and khg the same way.
        battleButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(RefreshAll));
        dungeonPanel = FindChild(SecondaryResourceLoader.bxs(109677)) as DFDungeonPanel;
        dungeonPanel.SetLobbyMaster(this);
        specialBattlePanel = FindChild(SecondaryResourceLoader.bxs(160314)) as DFSpecialBattlePanel;
        specialBattlePanel.SetLobbyMaster(this);
        teamButton = footerPanel.FindChild(SecondaryResourceLoader.bxs(160355)) as DFButton2;
        teamButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(khf));
        teamHeroesPanel = FindChild(SecondaryResourceLoader.bxs(160388)) as DFTeamHeroesPanel;
        teamHeroesPanel.SetLobby(this);
        fusionButton = footerPanel.FindChild(SecondaryResourceLoader.bxs(160423)) as DFButton2;
        fusionButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(khg));
        storePanel = FindChild(SecondaryResourceLoader.bxs(160448)) as DFStorePanel;
        storePanel.SetLobbyMaster(this);
        // magiclabButton, and equipButton below, are only stored; no callback is passed to either
        // of them here.
        magiclabButton = footerPanel.FindChild(SecondaryResourceLoader.bxs(160471)) as DFButton2;
        magiclabPanel = FindChild(SecondaryResourceLoader.bxs(160502)) as DFMagiclabPanel;
        magiclabPanel.SetLobby(this);
        questButton = (DFButton2)footerPanel.FindChild(SecondaryResourceLoader.bxs(160531));
        questButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(ShowGuildReward));
        soulDetailPanel = FindChild(SecondaryResourceLoader.bxs(160572)) as DFSoulDetailPanel;
        soulDetailPanel.SetLobby(this);
        equipButton = footerPanel.FindChild(SecondaryResourceLoader.bxs(160607)) as DFButton2;
        previewButton = footerPanel.FindChild(SecondaryResourceLoader.bxs(160636)) as DFButton2;
        previewButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(EnterLobbyFlow));
        pvpPanel = (DFPvpPanel)FindChild(SecondaryResourceLoader.bxs(160657));
        pvpPanel.SetLobby(this);
        rewardTierPanel = (DFRewardTierPanel)FindChild(SecondaryResourceLoader.bxs(160676));
        rewardTierPanel.SetLobby(this);
        statusPanel = FindChild(SecondaryResourceLoader.bxs(160711)) as DFStatusPanel;
        statusPanel.SetLobbyMaster(this);
        fusionPanel = (DFFusionPanel)FindChild(SecondaryResourceLoader.bxs(128727));
        fusionPanel.SetLobby(this);
        partyHpMeter = (DFPartyHPMeter)FindChild(SecondaryResourceLoader.bxs(160736));
        RootObject = FindChild(SecondaryResourceLoader.bxs(160777));
        BackgroundSprite = (JSprite)FindChild(SecondaryResourceLoader.bxs(160816));
        questPanel = (DFQuestPanel)FindChild(SecondaryResourceLoader.bxs(160861));
        questPanel.SetLobbyMaster(this);
        previewPanel = FindByPath(SecondaryResourceLoader.bxs(160884)) as DFPreviewPanel;
        previewPanel.SetLobby(this);
        // StatusText is the label child of BackButton; SetMessageStyle later finds the same child
        // again by the same key.
        BackButton = FindChild(SecondaryResourceLoader.bxs(135928)) as DFButton2;
        StatusText = BackButton.FindChild(SecondaryResourceLoader.bxs(1927)) as JDynamicText;
        callbackStack = new Stack<Boo.Lang.ICallable>();
        deferredCallbacks = new Stack<Boo.Lang.ICallable>();
        navigationHistory = new Stack<string>();
        // The back button calls RefreshIfCooldownElapsed rather than ProcessPendingCallbacks
        // directly, so rapid presses within refreshCooldown are ignored.
        BackButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(self.RefreshIfCooldownElapsed));
        SessionToggle = FindChild(SecondaryResourceLoader.bxs(135911));
        // Keeps the session toggle's starting position in dialogBounds, as headerOffset and
        // eventPanelOffset do for their panels.
        dialogBounds = SessionToggle.GetPosition();
        firstButton = (DFButton2)SessionToggle.FindChild(SecondaryResourceLoader.bxs(160911));
        firstButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(khh));
        // Each of the three session buttons has its label two levels down, under a button-specific
        // child and then a label key shared by all three.
        firstButtonLabel = firstButton.FindChild(SecondaryResourceLoader.bxs(160934)).FindChild(SecondaryResourceLoader.bxs(160955)) as JDynamicText;
        secondButton = (DFButton2)SessionToggle.FindChild(SecondaryResourceLoader.bxs(160968));
        secondButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(khi));
        levelText = secondButton.FindChild(SecondaryResourceLoader.bxs(160991)).FindChild(SecondaryResourceLoader.bxs(160955)) as JDynamicText;
        thirdButton = (DFButton2)SessionToggle.FindChild(SecondaryResourceLoader.bxs(161012));
        thirdButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(khj));
        progressText = thirdButton.FindChild(SecondaryResourceLoader.bxs(161037)).FindChild(SecondaryResourceLoader.bxs(160955)) as JDynamicText;
        // The timer sits beside progressText under the third button's child and reports to
        // OnTimerTick.
        countdownTimer = (JTimer)thirdButton.FindChild(SecondaryResourceLoader.bxs(161037)).FindChild(SecondaryResourceLoader.bxs(95407));
        countdownTimer.__n1d88e9361d2516fcec3294ae(new CompilerGenerated.TimerCallback(OnTimerTick));
        leaderboardPanel = FindChild(SecondaryResourceLoader.bxs(157710)) as DFLeaderboardPanel;
        leaderboardPanel.SetLobbyMaster(this);
        leaderboardButton = (DFButton2)FindByPath(SecondaryResourceLoader.bxs(161060));
        leaderboardButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(RequestRankings));
        questButton2 = (DFButton2)FindByPath(SecondaryResourceLoader.bxs(161192));
        questButton2.__n1e41fa5a397c649fafed65ef(new VoidCallback(CheckPendingCallbacks));
        questAnimation = (JAnimatedSprite)questButton2.FindChild(SecondaryResourceLoader.bxs(161297));
        headerPanel = FindChild(SecondaryResourceLoader.bxs(161306));
        headerOffset = headerPanel.GetPosition();
        friendsPanel = FindChild(SecondaryResourceLoader.bxs(124202)) as DFFriendsPanel;
        friendsPanel.SetLobbyMaster(this);
        cancelButton = FindByPath(SecondaryResourceLoader.bxs(161323)) as DFButton2;
        cancelButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(OpenFriendsPanel));
        settingsPanel = FindChild(SecondaryResourceLoader.bxs(161370)) as DFSettingsPanel;
        settingsPanel.SetLobbyMaster(this);
        confirmButton = (DFButton2)FindByPath(SecondaryResourceLoader.bxs(161399));
        confirmButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(OpenSettingsPanel));
        mailPanel = FindChild(SecondaryResourceLoader.bxs(161448)) as DFMailPanel;
        mailPanel.SetLobby(this);
        FilterButton = (DFButton2)FindByPath(SecondaryResourceLoader.bxs(161469));
        FilterButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(OpenMailPanel));
        friendRequestButton = (DFButton2)headerPanel.FindChild(SecondaryResourceLoader.bxs(161520));
        friendRequestButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(ShowPromotion));
        claimButton = (DFButton2)headerPanel.FindChild(SecondaryResourceLoader.bxs(161543));
        claimButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(self.__nbea0b72e71bfe7f15a88c253));
        packagesPanel = (DFPackagesPanel)FindChild(SecondaryResourceLoader.bxs(161574));
        packagesPanel.SetLobby(this);
        packagesButton = (DFButton2)headerPanel.FindChild(SecondaryResourceLoader.bxs(161603));
        packagesButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(self.__n31bf9e1978b6a90511a0b7c3));
        guildPanel = (DFGuildPanel)FindChild(SecondaryResourceLoader.bxs(161628));
        guildPanel.SetLobby(this);
        guildBattlePanel = (DFGuildBattlePanel)FindChild(SecondaryResourceLoader.bxs(161651));
        // guildBattlePanel, and championRoadPanel below, receive the lobby through
        // __n9c7ab60687139eb2964970da rather than SetLobby or SetLobbyMaster.
        guildBattlePanel.__n9c7ab60687139eb2964970da(this);
        accountStatsPanel = (DFAccountStatsPanel)FindChild(SecondaryResourceLoader.bxs(161688));
        accountStatsPanel.SetLobby(this);
        eventMap = (DFEventMap)FindChild(SecondaryResourceLoader.bxs(161727));
        eventMap.SetLobbyMaster(this);
        skillTreePanel = (DFSkillTreePanel)FindChild(SecondaryResourceLoader.bxs(161746));
        skillTreePanel.SetLobbyMaster(this);
        championRoadPanel = (DFChampionRoadPanel)FindChild(SecondaryResourceLoader.bxs(161779));
        championRoadPanel.__n9c7ab60687139eb2964970da(this);
        closeButton = (DFButton2)FindByPath(SecondaryResourceLoader.bxs(161818));
        closeButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(StartEquipRoutine));
        championButton = (DFButton2)FindByPath(SecondaryResourceLoader.bxs(161859));
        championButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(kgz));
        eventPanel = (DFEventPanel)FindChild(SecondaryResourceLoader.bxs(161908));
        eventPanelOffset = eventPanel.GetPosition();
        eventTimerText = (JDynamicText)eventPanel.FindChild(SecondaryResourceLoader.bxs(146753));
        eventBackground = (JSprite)eventPanel.FindChild(SecondaryResourceLoader.bxs(95360));
        eventTitleText = (JDynamicText)eventPanel.FindChild(SecondaryResourceLoader.bxs(95463));
        quickQuestBar = (DFQuickQuestBar)FindByPath(SecondaryResourceLoader.bxs(161929));
        quickQuestBar.SetLobbyMaster(this);
        roulette = (DFRoulette)FindChild(SecondaryResourceLoader.bxs(161972));
        roulette.SetLobby(this);
        chattingPanel = (DFChattingMiniPanel)FindChild(SecondaryResourceLoader.bxs(18182));
        // The mini chat panel is handed to the chatting panel only when
        // DFChattingPanel.GetInstance() tests true; otherwise that link is not made here.
        if (DFChattingPanel.GetInstance())
            DFChattingPanel.GetInstance().SetChattingMiniPanel(chattingPanel);
        buttonPool = FindChild(SecondaryResourceLoader.bxs(161989));
        // The banner button is kept only as a local; after this method only buttonPool remains
        // reachable from a field.
        DFButton2 bannerButton = (DFButton2)buttonPool.FindChild(SecondaryResourceLoader.bxs(162012));
        bannerButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(ShowPromotionBanner));
        footerRoot = FindChild(SecondaryResourceLoader.bxs(162021));
        // miniPartyPanel, and vipPanel below, are stored without being given a lobby reference.
        miniPartyPanel = (DFMiniPartyPanel)FindChild(SecondaryResourceLoader.bxs(162052));
        partySelectionPanel = (DFPartySelectionPanel)FindChild(SecondaryResourceLoader.bxs(162085));
        partySelectionPanel.SetLobby(this);
        vipPanel = (DFVipPanel)FindChild(SecondaryResourceLoader.bxs(162128));
        costumeBannerPanel = (DFCostumeBannerPanel)FindChild(SecondaryResourceLoader.bxs(162147));
        costumeBannerPanel.Attach(this);
        isFirstLoad = EmbeddedResourceLoader.bxn(126527) != 0;
        // Runs last, so whatever PlayerProgress.mbt() does with this lobby finds every widget
        // field already filled.
        PlayerProgress.mbt().__n9652595f37edd08c51dfa265(this);
    }

    public virtual DFGame GetGame()
    {
        // Null until SetGame is called; OnInitialize never sets it.
        return game;
    }

    public virtual DFMiniPartyPanel GetMiniPartyPanel()
    {
        return miniPartyPanel;
    }

    public virtual DFPartySelectionPanel GetPartySelectionPanel()
    {
        return partySelectionPanel;
    }

    public virtual DFRewardTierPanel GetRewardTierPanel()
    {
        return rewardTierPanel;
    }

    public virtual DFLeaderboardPanel GetLeaderboardPanel()
    {
        return leaderboardPanel;
    }

    public virtual DFPvpPanel GetPvpPanel()
    {
        return pvpPanel;
    }

    public virtual DFGuildHuntPanel GetGuildHuntPanel()
    {
        // Searches specialBattlePanel on every call instead of caching, and returns null when the
        // child is missing or is not a DFGuildHuntPanel.
        return specialBattlePanel.FindChild(SecondaryResourceLoader.bxs(162188)) as DFGuildHuntPanel;
    }

    public virtual DFGuildBattlePanel GetGuildBattlePanel()
    {
        return guildBattlePanel;
    }

    public virtual DFChampionRoadPanel GetChampionRoadPanel()
    {
        return championRoadPanel;
    }

    public virtual DFVipPanel GetVipPanel()
    {
        return vipPanel;
    }

    public virtual DFPackagesPanel GetPackagesPanel()
    {
        return packagesPanel;
    }

    /// <summary>
    /// The negated test accepts a call only when strictly more than refreshCooldown seconds have
    /// passed; if refreshCooldown were 0.5 and the last accepted call came at 10.0, a call at 10.5
    /// is ignored and one at 10.6 runs.
    /// </summary>
    public virtual void RefreshIfCooldownElapsed()
    {
        if (!(UnityEngine.Time.realtimeSinceStartup - lastRefreshTime <= refreshCooldown))
        {
            // The stamp is updated before ProcessPendingCallbacks runs, so any call back into this
            // method during that work falls inside the cooldown and is ignored.
            lastRefreshTime = UnityEngine.Time.realtimeSinceStartup;
            ProcessPendingCallbacks();
        }
    }

    public virtual void SetMessageBackground(string spriteName)
    {
        // The background is found again on every call; the result of SetSprite3 is stored in a
        // local and never read.
        JSlicedSprite background = (JSlicedSprite)BackButton.FindChild(SecondaryResourceLoader.bxs(162221));
        bool res = background.SetSprite3(spriteName);
    }

    public virtual void SetMessageStyle(string spriteName, Color baseColor, Color borderColor)
    {
        // The same background child as in SetMessageBackground, plus the label child that
        // OnInitialize cached as StatusText; the sprite is set before both label colors.
        JSlicedSprite background = (JSlicedSprite)BackButton.FindChild(SecondaryResourceLoader.bxs(162221));
        JDynamicText label = (JDynamicText)BackButton.FindChild(SecondaryResourceLoader.bxs(1927));
        background.SetSprite3(spriteName);
        label.SetBaseColor(baseColor);
        label.SetBorderColor(borderColor);
    }

    public virtual void SetGame(DFGame game)
    {
        // Nothing here checks for null, so passing null leaves GetGame returning null.
        this.game = game;
    }

    public virtual void ShowAwardPopup(bool hasAnimation)
    {
        // Clearing first removes any tween still running from an earlier popup call, so the new
        // tween does not run alongside it.
        BackgroundSprite.ClearEffects();
        bool res = BackgroundSprite.SetSprite5(SecondaryResourceLoader.bxs(162240));
        BackgroundSprite.SetAlpha(EmbeddedResourceLoader.bxn(126531));
        BackgroundSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(126535), EmbeddedResourceLoader.bxn(126539)));
        // Sprite, alpha, offset and visibility are all reset before the tween is added, so the
        // effect always starts from the same state whatever the previous popup left behind.
        BackgroundSprite.SetVisible(EmbeddedResourceLoader.bxn(126543) != 0);
        if (hasAnimation)
        {
            // With animation, the tween is added with a duration and ShowLayoutTopLeft as its
            // callback; without it, the same kind of tween is added and no layout callback is
            // attached by this method.
            BackgroundSprite.AddEffectWithDurationAndCallback(new TimedMoveTween(EmbeddedResourceLoader.bxn(126547), EmbeddedResourceLoader.ste(126551), EmbeddedResourceLoader.ste(126555), EmbeddedResourceLoader.bxn(126559), EmbeddedResourceLoader.bxn(126563) != 0), EmbeddedResourceLoader.bxn(126567), EmbeddedResourceLoader.bxn(126571) != 0, new VoidCallback(ShowLayoutTopLeft));
        }
        else
        {
            BackgroundSprite.AddEffect(new TimedMoveTween(EmbeddedResourceLoader.bxn(126575), EmbeddedResourceLoader.ste(126579), EmbeddedResourceLoader.ste(126583), EmbeddedResourceLoader.bxn(126587), EmbeddedResourceLoader.bxn(126591) != 0));
        }
    }

    public virtual void ShowEventPopup(bool hasAnimation)
    {
        BackgroundSprite.ClearEffects();
        // Uses the same sprite key as ShowNoticePopup but a PathTween instead of a TimedMoveTween,
        // and sets visibility before the offset, unlike the other two popups.
        BackgroundSprite.SetSprite5(SecondaryResourceLoader.bxs(162263));
        BackgroundSprite.SetAlpha(EmbeddedResourceLoader.bxn(126595));
        BackgroundSprite.SetVisible(EmbeddedResourceLoader.bxn(126599) != 0);
        BackgroundSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(126603), EmbeddedResourceLoader.bxn(126607)));
        if (hasAnimation)
        {
            // Only the animated branch hands ShowLayoutTopRight to the effect as its callback.
            BackgroundSprite.AddEffectWithDurationAndCallback(new PathTween(EmbeddedResourceLoader.bxn(126611), EmbeddedResourceLoader.bxn(126615), EmbeddedResourceLoader.bxn(126619)), EmbeddedResourceLoader.bxn(126623), EmbeddedResourceLoader.bxn(126627) != 0, new VoidCallback(ShowLayoutTopRight));
        }
        else
        {
            BackgroundSprite.AddEffect(new PathTween(EmbeddedResourceLoader.bxn(126631), EmbeddedResourceLoader.bxn(126635), EmbeddedResourceLoader.bxn(126639)));
        }
    }

    public virtual void ShowNoticePopup(bool hasAnimation)
    {
        BackgroundSprite.ClearEffects();
        // Shares its sprite key with ShowEventPopup; the two differ in tween type, reset values
        // and layout callback.
        BackgroundSprite.SetSprite5(SecondaryResourceLoader.bxs(162263));
        BackgroundSprite.SetAlpha(EmbeddedResourceLoader.bxn(126643));
        BackgroundSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(126647), EmbeddedResourceLoader.bxn(126651)));
        BackgroundSprite.SetVisible(EmbeddedResourceLoader.bxn(126655) != 0);
        if (hasAnimation)
        {
            // Only the animated branch attaches ShowLayoutBottom as the callback.
            BackgroundSprite.AddEffectWithDurationAndCallback(new TimedMoveTween(EmbeddedResourceLoader.bxn(126659), EmbeddedResourceLoader.ste(126663), EmbeddedResourceLoader.ste(126667), EmbeddedResourceLoader.bxn(126671), EmbeddedResourceLoader.bxn(126675) != 0), EmbeddedResourceLoader.bxn(126679), EmbeddedResourceLoader.bxn(126683) != 0, new VoidCallback(ShowLayoutBottom));
        }
        else
        {
            BackgroundSprite.AddEffect(new TimedMoveTween(EmbeddedResourceLoader.bxn(126687), EmbeddedResourceLoader.ste(126691), EmbeddedResourceLoader.ste(126695), EmbeddedResourceLoader.bxn(126699), EmbeddedResourceLoader.bxn(126703) != 0));
        }
    }
}
