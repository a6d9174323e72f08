/*
 * Runs a Unity guild screen built from JObject widgets. It shows either the player's guild
 * (header, bonus, member and request lists, level, personal info) or a no-guild state, plus
 * search, create, donate, member detail, rank, settings and notice dialogs. Server data enters
 * through ApplyGuildData, which caches the dictionary in guildData, splits it into the members and
 * requests lists, and derives the role and permission flags that the Update methods read while
 * rendering. Each server action shows the loading overlay and calls a DFNetwork coroutine. Its
 * ErrorCallback then either shows the resolved error or patches guildData and the lists locally
 * and re-renders. OnInitialize must run first, and SetLobby before any dialog opens, because
 * widget fields and lobby are used without null checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;

[System.Serializable]
public partial class DFGuildPanel : JObject
{
    /// <summary>
    /// Sort criteria for the guild search list, filled once by the static constructor.
    /// ShowGuildList indexes it with guildSortIndex to build the sort label, then compares the
    /// chosen entry with key strings to pick CompareByIndex or CompareByLevel. Any other entry
    /// falls through to CompareByMemberCount.
    /// </summary>
    [NonSerialized]
    private static string[] guildSortKeys;
    /// <summary>
    /// Sort criteria for the member and request lists, filled by the static constructor and indexed
    /// by memberSortIndex. UpdateMemberList maps one entry to CompareByContribution and one to
    /// CompareByRank. Every other value, including the level key stored here, sorts with
    /// CompareByUserLevel.
    /// </summary>
    [NonSerialized]
    private static string[] memberSortKeys;

    /// <summary>
    /// Owning lobby, assigned only by SetLobby. Dialog openers call lobby.LoadSprites and most
    /// close handlers call lobby.ProcessPendingCallbacks without a null check, so SetLobby has to
    /// run before the player can press any of those buttons.
    /// </summary>
    private DFLobbyMaster lobby;
    /// <summary>
    /// Last dictionary passed to ApplyGuildData; null means the player has no guild, which
    /// ShowNotice and SetupGuildItem test directly. Network handlers patch this same dictionary in
    /// place (experience, level, rank, notice, settings, bonus), creating an empty one first when
    /// it is null. Later renders therefore see the patched values without a reload.
    /// </summary>
    private Dictionary<string, object> guildData;
    /// <summary>
    /// Current search results, kept so CycleGuildSort can re-sort them and SetupGuildItem can fetch
    /// a row by slot index. ShowGuildList sorts it in place, so pool slot order always matches list
    /// order.
    /// </summary>
    private List<Dictionary<string, object>> guildList;

    private JObject headerRoot;
    private DFButton2 closeButton;
    private JDynamicText staminaText;
    private JDynamicText cashText;
    private JDynamicText goldText;
    private DFButton2 tabButton1;
    private DFButton2 tabButton2;
    private DFButton2 tabButton3;
    private JObject mainRoot;
    private JObject sideRoot;
    private JObject guildInfoTab;
    private JDynamicText guildTitleText;
    private JDynamicText guildMasterText;
    private JObject statusBox;
    private DFButton2 createButton;
    private DFButton2 searchButton;
    private DFButton2 leaveButton;
    private JDynamicText statusText;
    private JObject bonusRoot;
    private JDynamicText bonusText;
    private JDynamicText noticeText;
    private DFButton2 noticeButton;
    private JTimer bonusTimer;
    private DFButton2 bonusInfoButton;
    private DFButton2 claimButton;
    private JObject memberArea;
    private DFButton2 membersTabButton;
    private DFButton2 levelTabButton;
    private DFButton2 myInfoTabButton;
    private JObject memberListPanel;
    private JDynamicText memberCountText;
    private DFButton2 memberSortButton;
    private JDynamicText memberSortText;
    private DFObjectPool memberPool;
    private DFButton2 membersListButton;
    private DFButton2 requestsListButton;
    /// <summary>
    /// Member entries copied by reference from the guild data in ApplyGuildData. UpdateMemberList
    /// sorts it in place on every render. The accept, kick, rank and donation handlers add, remove
    /// or edit entries directly, so it can differ from guildData's own array until the next
    /// ApplyGuildData rebuilds it.
    /// </summary>
    private List<Dictionary<string, object>> members;
    /// <summary>
    /// Pending join requests, built the same way as members. UpdateMemberList reads requests.Count
    /// without a null check, so ApplyGuildData must have run before any path reaches that method.
    /// </summary>
    private List<Dictionary<string, object>> requests;
    /// <summary>
    /// Selects which list the member pool shows. It holds either the members string (the same
    /// string under which members arrive in the data) or the requests-mode string set by
    /// NextSortKey. UpdateMemberList and SetupMemberItem test only for the members string, so any
    /// other value shows requests.
    /// </summary>
    private string memberListMode = SecondaryResourceLoader.GetString(19452);
    /// <summary>
    /// Position in memberSortKeys. CycleMemberSort advances it with wrap-around, and ApplyGuildData
    /// does not reset it, so the chosen sort survives reloads.
    /// </summary>
    private int memberSortIndex;
    private JObject levelPanel;
    private DFPartyHPMeter expMeter;
    private DFButton2 levelUpButton;
    private DFButton2 donateButton;
    private JDynamicText levelText;
    private JObject myInfoPanel;
    private JDynamicText myInfoText;
    private DFButton2 settingsButton;
    private DFButton2 comingSoonButton;
    private DFButton2 myLeaveButton;
    /// <summary>
    /// Main tab name last given to SwitchMainTab, which reads it to pick the panel to hide before
    /// overwriting it. ApplyGuildData resets it to the info-tab string.
    /// </summary>
    private string currentTab;
    /// <summary>
    /// Active sub-tab name. SwitchSubTab reads it to find the outgoing panel, AnimateLevelUp checks
    /// it before switching, and ShowGuildRoutine snapshots it so a reload can return the user to
    /// the same sub-tab.
    /// </summary>
    private string currentSubTab;
    private JObject searchPanel;
    private DFButton2 searchSortButton;
    private JDynamicText searchSortText;
    private DFButton2 findButton;
    private DFObjectPool guildPool;
    private JDynamicText searchResultText;
    /// <summary>
    /// Position in guildSortKeys. CycleGuildSort advances it and RequestRename resets it before
    /// showing keyword results. ShowGuildList replaces the sort label when it is 0 and a keyword is
    /// present.
    /// </summary>
    private int guildSortIndex;
    /// <summary>
    /// Keyword behind the list currently shown, kept so CycleGuildSort can re-render with the same
    /// header, margin and label.
    /// </summary>
    private string searchKeyword;
    private JObject createPanel;
    private DFButton2 createNameButton;
    private JDynamicText createNameText;
    private JDynamicText createCostText;
    private DFButton2 createSubmitButton;
    private DFButton2 createOpenToggle;
    private DFButton2 createApprovalToggle;
    /// <summary>
    /// Join type chosen on the create dialog. OpenCreatePanel resets it to the default string, both
    /// create toggles flip it between two strings, and SubmitCreateGuild sends it with the name.
    /// </summary>
    private string createJoinType;
    private JObject donatePanel;
    private DFButton2 donateAmountButton;
    private JDynamicText donateAmountText;
    private DFButton2 donateConfirmButton;
    private DFButton2 donateCloseButton;
    private JObject memberDetailPanel;
    private DFButton2 memberDetailCloseButton;
    private DFButton2 rankChangeButton;
    private DFButton2 kickButton;
    private DFButton2 cheerButton;
    private JObject memberProfileBox;
    private JDynamicText memberJoinedText;
    private JObject rankPanel;
    private DFButton2 rankConfirmButton;
    private DFButton2 rankCloseButton;
    private DFButton2 rankMasterButton;
    private DFButton2 rankOfficerButton;
    private DFButton2 rankEliteButton;
    private DFButton2 rankMemberButton;
    /// <summary>
    /// Rank picked in the rank dialog. The rank-change click seeds it from the member's current
    /// rank, and the four rank buttons overwrite it. ConfirmRankChange and SendRankChange's
    /// response callback both read it, so it must not change while a rank request is in flight.
    /// </summary>
    private string selectedRank;
    private JObject settingsPanel;
    private DFButton2 settingsOpenToggle;
    private DFButton2 settingsApprovalToggle;
    private DFButton2 approveToggle;
    private DFButton2 extraToggle;
    private DFButton2 kickToggle;
    private DFButton2 settingsSaveButton;
    private JObject noticeRoot;
    private JObject noticeEditPanel;
    private DFButton2 noticeEditButton;
    private JDynamicText noticeEditText;
    private JUIScrollableArea noticeEditScroll;
    private DFButton2 noticeSaveButton;
    private DFButton2 noticeClearButton;
    private JObject noticeViewPanel;
    private JDynamicText noticeViewText;
    private JUIScrollableArea noticeViewScroll;
    private DFButton2 noticeCloseButton;
    /// <summary>
    /// Working copy of the settings dialog. UpdateSettingsView loads these fields from guildData
    /// and the toggles flip them. SaveSettings sends them and copies them into guildData only after
    /// the server accepts.
    /// </summary>
    private string settingsJoinType;
    private bool settingsApprove;
    private bool settingsExtra;
    private bool settingsKick;
    private JSprite guildIcon;
    /// <summary>
    /// Caller's role. ApplyGuildData first sets both from loaded flags, then derives them from the
    /// rank field; SendRankChange re-derives them from its response. A rank equal to neither the
    /// master nor the officer string leaves both false.
    /// </summary>
    private bool isMaster;
    private bool isOfficer;
    /// <summary>
    /// Officer permissions read by ReadPermissions from the permissions dictionary. Kick gates
    /// canKick in ShowMemberDetail and approve gates canApprove in SetupMemberItem. Both are
    /// combined with isOfficer, while isMaster passes the check regardless.
    /// </summary>
    private bool officerKickPermission;
    private bool officerApprovePermission;
    private bool officerExtraPermission;
    /// <summary>
    /// Guard for the notice popup in ApplyGuildData. The popup opens while this is false, and the
    /// field then takes a loaded flag.
    /// </summary>
    private bool noticeShown;

    /// <summary>
    /// Builds both sort-key arrays. Array sizes and slot positions come from EmbeddedResourceLoader
    /// and the strings from SecondaryResourceLoader. The level-field string appears in both arrays,
    /// and the members string is one of the guild criteria. The string shown in the label is the
    /// same string the sort dispatch compares against.
    /// </summary>
    static DFGuildPanel()
    {
        string[] guildKeys = new string[EmbeddedResourceLoader.GetInt(116810)];
        guildKeys[EmbeddedResourceLoader.GetInt(116814)] = SecondaryResourceLoader.GetString(149609);
        guildKeys[EmbeddedResourceLoader.GetInt(116818)] = SecondaryResourceLoader.GetString(13903);
        guildKeys[EmbeddedResourceLoader.GetInt(116822)] = SecondaryResourceLoader.GetString(19452);
        guildSortKeys = guildKeys;
        string[] memberKeys = new string[EmbeddedResourceLoader.GetInt(116826)];
        memberKeys[EmbeddedResourceLoader.GetInt(116830)] = SecondaryResourceLoader.GetString(145628);
        memberKeys[EmbeddedResourceLoader.GetInt(116834)] = SecondaryResourceLoader.GetString(150271);
        memberKeys[EmbeddedResourceLoader.GetInt(116838)] = SecondaryResourceLoader.GetString(13903);
        memberSortKeys = memberKeys;
    }

    /// <summary>
    /// Resolves every widget by child name or path and wires the click and enabled/disabled
    /// callbacks. Every field used later is assigned here, so this must run before any other
    /// member. Widget lookups use direct casts, so a path that resolves to a different widget type
    /// throws InvalidCastException here rather than later.
    /// </summary>
    public override void OnInitialize()
    {
        headerRoot = FindChild(SecondaryResourceLoader.GetString(135911));
        closeButton = (DFButton2)FindByPath(SecondaryResourceLoader.GetString(146442));
        staminaText = (JDynamicText)FindByPath(SecondaryResourceLoader.GetString(137663));
        cashText = (JDynamicText)FindByPath(SecondaryResourceLoader.GetString(146483));
        goldText = (JDynamicText)FindByPath(SecondaryResourceLoader.GetString(146516));
        mainRoot = FindChild(SecondaryResourceLoader.GetString(6502));
        sideRoot = FindChild(SecondaryResourceLoader.GetString(2090));
        guildIcon = (JSprite)FindByPath(SecondaryResourceLoader.GetString(146549));
        guildInfoTab = FindByPath(SecondaryResourceLoader.GetString(146612));
        // statusBox holds the create, search and leave buttons, whose visibility ApplyGuildData
        // sets per state. leaveButton and myLeaveButton both lead to ConfirmLeave.
        statusBox = guildInfoTab.FindChild(SecondaryResourceLoader.GetString(146653));
        createButton = (DFButton2)statusBox.FindChild(SecondaryResourceLoader.GetString(146670));
        createButton.SetClickCallback(new VoidCallback(OpenCreatePanel));
        searchButton = (DFButton2)statusBox.FindChild(SecondaryResourceLoader.GetString(146697));
        searchButton.SetClickCallback(new VoidCallback(ShowSearchTab));
        leaveButton = (DFButton2)statusBox.FindChild(SecondaryResourceLoader.GetString(146728));
        leaveButton.SetClickCallback(new VoidCallback(ConfirmLeave));
        statusText = (JDynamicText)statusBox.FindChild(SecondaryResourceLoader.GetString(146753));
        guildTitleText = (JDynamicText)guildInfoTab.FindByPath(SecondaryResourceLoader.GetString(146762));
        guildMasterText = (JDynamicText)guildInfoTab.FindByPath(SecondaryResourceLoader.GetString(146801));
        bonusRoot = guildInfoTab.FindChild(SecondaryResourceLoader.GetString(102571));
        noticeText = (JDynamicText)bonusRoot.FindChild(SecondaryResourceLoader.GetString(146842));
        noticeButton = (DFButton2)bonusRoot.FindChild(SecondaryResourceLoader.GetString(146855));
        // This button opens the notice dialog through ToggleSortPanel, which passes a loaded
        // view-only flag to OpenNoticePanel.
        noticeButton.SetClickCallback(new VoidCallback(ToggleSortPanel));
        bonusText = (JDynamicText)bonusRoot.FindByPath(SecondaryResourceLoader.GetString(146882));
        bonusTimer = (JTimer)bonusRoot.FindByPath(SecondaryResourceLoader.GetString(146921));
        claimButton = (DFButton2)bonusRoot.FindByPath(SecondaryResourceLoader.GetString(146966));
        // claimButton and bonusInfoButton start the same bonus request; UpdateGuildInfo decides
        // which of them is visible.
        claimButton.SetClickCallback(new VoidCallback(RequestGuildBonus));
        bonusInfoButton = (DFButton2)bonusRoot.FindByPath(SecondaryResourceLoader.GetString(147027));
        bonusInfoButton.SetClickCallback(new VoidCallback(RequestGuildBonus));
        memberArea = guildInfoTab.FindChild(SecondaryResourceLoader.GetString(147086));
        membersTabButton = (DFButton2)memberArea.FindChild(SecondaryResourceLoader.GetString(147113));
        // Sub-tab buttons get OnButtonHover as their enabled callback and OnButtonUnhover as their
        // disabled one. Both restyle the label and shift the button, and SwitchSubTab sets all
        // three enabled states on every switch.
        membersTabButton.SetEnabledCallback(new ButtonCallback(OnButtonHover));
        membersTabButton.SetDisabledCallback(new ButtonCallback(OnButtonUnhover));
        membersTabButton.SetClickCallback(new VoidCallback(ShowMemberTab));
        myInfoTabButton = (DFButton2)memberArea.FindChild(SecondaryResourceLoader.GetString(147142));
        myInfoTabButton.SetEnabledCallback(new ButtonCallback(OnButtonHover));
        myInfoTabButton.SetDisabledCallback(new ButtonCallback(OnButtonUnhover));
        myInfoTabButton.SetClickCallback(new VoidCallback(ShowEventTab));
        levelTabButton = (DFButton2)memberArea.FindChild(SecondaryResourceLoader.GetString(147165));
        levelTabButton.SetEnabledCallback(new ButtonCallback(OnButtonHover));
        levelTabButton.SetDisabledCallback(new ButtonCallback(OnButtonUnhover));
        levelTabButton.SetClickCallback(new VoidCallback(ShowRecruitTab));
        memberListPanel = memberArea.FindByPath(SecondaryResourceLoader.GetString(147196));
        memberCountText = (JDynamicText)memberListPanel.FindByPath(SecondaryResourceLoader.GetString(147251));
        memberSortButton = (DFButton2)memberListPanel.FindByPath(SecondaryResourceLoader.GetString(128817));
        memberSortButton.SetClickCallback(new VoidCallback(CycleMemberSort));
        memberSortText = (JDynamicText)memberListPanel.FindByPath(SecondaryResourceLoader.GetString(128856));
        memberPool = (DFObjectPool)memberListPanel.FindByPath(SecondaryResourceLoader.GetString(136764));
        // The members/requests switch sits inside the member pool. PrevSortKey selects members
        // mode and NextSortKey selects requests mode; UpdateMemberList decides whether the pair is
        // shown.
        membersListButton = (DFButton2)memberPool.FindByPath(SecondaryResourceLoader.GetString(147282));
        membersListButton.SetClickCallback(new VoidCallback(PrevSortKey));
        requestsListButton = (DFButton2)memberPool.FindByPath(SecondaryResourceLoader.GetString(147349));
        requestsListButton.SetClickCallback(new VoidCallback(NextSortKey));
        levelPanel = memberArea.FindByPath(SecondaryResourceLoader.GetString(147422));
        expMeter = (DFPartyHPMeter)levelPanel.FindByPath(SecondaryResourceLoader.GetString(112525));
        levelUpButton = (DFButton2)levelPanel.FindByPath(SecondaryResourceLoader.GetString(147479));
        levelUpButton.SetClickCallback(new VoidCallback(ConfirmLevelUp));
        donateButton = (DFButton2)levelPanel.FindByPath(SecondaryResourceLoader.GetString(147514));
        donateButton.SetClickCallback(new VoidCallback(OpenDonatePanel));
        levelText = (JDynamicText)levelPanel.FindByPath(SecondaryResourceLoader.GetString(146753));
        myInfoPanel = memberArea.FindByPath(SecondaryResourceLoader.GetString(147547));
        myInfoText = (JDynamicText)myInfoPanel.FindByPath(SecondaryResourceLoader.GetString(147596));
        settingsButton = (DFButton2)myInfoPanel.FindByPath(SecondaryResourceLoader.GetString(147621));
        settingsButton.SetClickCallback(new VoidCallback(OpenSettingsPanel));
        comingSoonButton = (DFButton2)myInfoPanel.FindByPath(SecondaryResourceLoader.GetString(147658));
        comingSoonButton.SetClickCallback(new VoidCallback(ShowComingSoon));
        myLeaveButton = (DFButton2)myInfoPanel.FindByPath(SecondaryResourceLoader.GetString(147691));
        myLeaveButton.SetClickCallback(new VoidCallback(ConfirmLeave));
        searchPanel = FindByPath(SecondaryResourceLoader.GetString(147722));
        searchSortText = (JDynamicText)searchPanel.FindByPath(SecondaryResourceLoader.GetString(128856));
        searchSortButton = (DFButton2)searchPanel.FindByPath(SecondaryResourceLoader.GetString(128817));
        searchSortButton.SetClickCallback(new VoidCallback(CycleGuildSort));
        findButton = (DFButton2)searchPanel.FindChild(SecondaryResourceLoader.GetString(147767));
        findButton.SetClickCallback(new VoidCallback(PromptGuildSearch));
        guildPool = (DFObjectPool)searchPanel.FindByPath(SecondaryResourceLoader.GetString(147794));
        searchResultText = (JDynamicText)guildPool.FindByPath(SecondaryResourceLoader.GetString(147825));
        // The header close button lets the lobby process its pending callbacks. CheckCloseRequest
        // does the same, but only while this button is visible.
        closeButton.SetClickCallback(new VoidCallback(CloseInvitePanel));
        tabButton1 = (DFButton2)FindByPath(SecondaryResourceLoader.GetString(147882));
        tabButton1.SetEnabledCallback(new ButtonCallback(OnButtonHover));
        tabButton1.SetDisabledCallback(new ButtonCallback(OnButtonUnhover));
        tabButton2 = (DFButton2)FindByPath(SecondaryResourceLoader.GetString(147913));
        tabButton2.SetEnabledCallback(new ButtonCallback(OnButtonHover));
        tabButton2.SetDisabledCallback(new ButtonCallback(OnButtonUnhover));
        tabButton3 = (DFButton2)FindByPath(SecondaryResourceLoader.GetString(147942));
        tabButton3.SetEnabledCallback(new ButtonCallback(OnButtonHover));
        tabButton3.SetDisabledCallback(new ButtonCallback(OnButtonUnhover));
        tabButton1.SetEnabledCallback(new ButtonCallback(OnButtonHover));
        tabButton1.SetDisabledCallback(new ButtonCallback(OnButtonUnhover));
        tabButton2.SetEnabledCallback(new ButtonCallback(OnButtonHover));
        tabButton2.SetDisabledCallback(new ButtonCallback(OnButtonUnhover));
        tabButton3.SetEnabledCallback(new ButtonCallback(OnButtonHover));
        tabButton3.SetDisabledCallback(new ButtonCallback(OnButtonUnhover));
        // The first top tab shows the info tab. The second shows the search tab, like
        // searchButton. The third hands control to lobby.OpenGuildRanking.
        tabButton1.SetClickCallback(new VoidCallback(ShowDefaultTab));
        tabButton2.SetClickCallback(new VoidCallback(ShowCreateTabAlt));
        tabButton3.SetClickCallback(new VoidCallback(CloseLobbyDialog));
        createPanel = FindChild(SecondaryResourceLoader.GetString(147975));
        createNameButton = (DFButton2)createPanel.FindByPath(SecondaryResourceLoader.GetString(148012));
        createNameButton.SetClickCallback(new VoidCallback(EditGuildName));
        createNameText = (JDynamicText)createNameButton.FindChild(SecondaryResourceLoader.GetString(18816));
        createSubmitButton = (DFButton2)createPanel.FindChild(SecondaryResourceLoader.GetString(148047));
        createSubmitButton.SetClickCallback(new VoidCallback(SubmitCreateGuild));
        createCostText = (JDynamicText)createPanel.FindByPath(SecondaryResourceLoader.GetString(148076));
        // Both create toggles call handlers that flip createJoinType between the same two strings,
        // so pressing either one switches the choice.
        createOpenToggle = (DFButton2)createPanel.FindByPath(SecondaryResourceLoader.GetString(148129));
        createOpenToggle.SetClickCallback(new VoidCallback(ToggleRecruitOpen));
        createApprovalToggle = (DFButton2)createPanel.FindByPath(SecondaryResourceLoader.GetString(148202));
        createApprovalToggle.SetClickCallback(new VoidCallback(ToggleRecruitClosed));
        memberDetailPanel = FindChild(SecondaryResourceLoader.GetString(148277));
        memberDetailCloseButton = (DFButton2)memberDetailPanel.FindByPath(SecondaryResourceLoader.GetString(113343));
        // The detail close button goes to CloseGuildPanel. The kick, rank-change and cheer clicks
        // are wired in ShowMemberDetail instead, because they capture the member being shown.
        memberDetailCloseButton.SetClickCallback(new VoidCallback(CloseGuildPanel));
        rankChangeButton = (DFButton2)memberDetailPanel.FindByPath(SecondaryResourceLoader.GetString(148312));
        kickButton = (DFButton2)memberDetailPanel.FindByPath(SecondaryResourceLoader.GetString(148343));
        memberProfileBox = memberDetailPanel.FindByPath(SecondaryResourceLoader.GetString(148368));
        memberJoinedText = (JDynamicText)memberDetailPanel.FindByPath(SecondaryResourceLoader.GetString(148415));
        cheerButton = (DFButton2)memberProfileBox.FindChild(SecondaryResourceLoader.GetString(148444));
        rankPanel = FindChild(SecondaryResourceLoader.GetString(148467));
        // rankConfirmButton's click is set in OpenRankPanel, where it captures the member whose
        // rank is being edited.
        rankConfirmButton = (DFButton2)rankPanel.FindChild(SecondaryResourceLoader.GetString(5044));
        rankCloseButton = (DFButton2)rankPanel.FindChild(SecondaryResourceLoader.GetString(148506));
        rankCloseButton.SetClickCallback(new VoidCallback(CloseSettings));
        rankMasterButton = (DFButton2)rankPanel.FindByPath(SecondaryResourceLoader.GetString(148533));
        // The four rank buttons set selectedRank to the master, officer, third-rank or
        // default-rank string and refresh the check marks; nothing is sent until confirm.
        rankMasterButton.SetClickCallback(new VoidCallback(FilterOnlineMembers));
        rankOfficerButton = (DFButton2)rankPanel.FindByPath(SecondaryResourceLoader.GetString(148588));
        rankOfficerButton.SetClickCallback(new VoidCallback(FilterOfficerMembers));
        rankEliteButton = (DFButton2)rankPanel.FindByPath(SecondaryResourceLoader.GetString(148653));
        rankEliteButton.SetClickCallback(new VoidCallback(FilterRecruits));
        rankMemberButton = (DFButton2)rankPanel.FindByPath(SecondaryResourceLoader.GetString(148706));
        rankMemberButton.SetClickCallback(new VoidCallback(ClearFilter));
        settingsPanel = FindChild(SecondaryResourceLoader.GetString(148761));
        settingsOpenToggle = (DFButton2)settingsPanel.FindByPath(SecondaryResourceLoader.GetString(148129));
        // Settings toggles flip only the working copy in settingsJoinType and the three settings
        // flags; SaveSettings sends them.
        settingsOpenToggle.SetClickCallback(new VoidCallback(ToggleInviteKind));
        settingsApprovalToggle = (DFButton2)settingsPanel.FindByPath(SecondaryResourceLoader.GetString(148202));
        settingsApprovalToggle.SetClickCallback(new VoidCallback(ToggleInviteStatus));
        approveToggle = (DFButton2)settingsPanel.FindByPath(SecondaryResourceLoader.GetString(148802));
        approveToggle.SetClickCallback(new VoidCallback(ToggleOnlineFilter));
        extraToggle = (DFButton2)settingsPanel.FindByPath(SecondaryResourceLoader.GetString(148871));
        extraToggle.SetClickCallback(new VoidCallback(ToggleOfficerFilter));
        kickToggle = (DFButton2)settingsPanel.FindByPath(SecondaryResourceLoader.GetString(148936));
        kickToggle.SetClickCallback(new VoidCallback(ToggleRecruitFilter));
        settingsSaveButton = (DFButton2)settingsPanel.FindChild(SecondaryResourceLoader.GetString(148047));
        settingsSaveButton.SetClickCallback(new VoidCallback(SaveSettings));
        noticeRoot = FindChild(SecondaryResourceLoader.GetString(148999));
        noticeEditPanel = noticeRoot.FindChild(SecondaryResourceLoader.GetString(149024));
        noticeEditButton = (DFButton2)noticeEditPanel.FindByPath(SecondaryResourceLoader.GetString(148012));
        noticeEditButton.SetClickCallback(new VoidCallback(EditNotice));
        // The edit scroll area is a child of the edit button, and the edit text is inside it.
        // UpdateNoticeText and OnNoticeInput resize this area from the measured text height.
        noticeEditScroll = (JUIScrollableArea)noticeEditButton.FindChild(SecondaryResourceLoader.GetString(15561));
        noticeEditText = (JDynamicText)noticeEditScroll.FindByPath(SecondaryResourceLoader.GetString(149045));
        noticeSaveButton = (DFButton2)noticeEditPanel.FindChild(SecondaryResourceLoader.GetString(148047));
        noticeSaveButton.SetClickCallback(new VoidCallback(SaveNotice));
        noticeClearButton = (DFButton2)noticeEditPanel.FindChild(SecondaryResourceLoader.GetString(2173));
        noticeClearButton.SetClickCallback(new VoidCallback(ClearNotice));
        noticeViewPanel = noticeRoot.FindChild(SecondaryResourceLoader.GetString(149082));
        noticeViewScroll = (JUIScrollableArea)noticeViewPanel.FindByPath(SecondaryResourceLoader.GetString(149103));
        noticeViewText = (JDynamicText)noticeViewScroll.FindByPath(SecondaryResourceLoader.GetString(149148));
        noticeCloseButton = (DFButton2)noticeViewPanel.FindChild(SecondaryResourceLoader.GetString(149187));
        noticeCloseButton.SetClickCallback(new VoidCallback(CloseNoticeView));
        donatePanel = FindChild(SecondaryResourceLoader.GetString(149212));
        donateAmountButton = (DFButton2)donatePanel.FindByPath(SecondaryResourceLoader.GetString(148012));
        donateAmountButton.SetClickCallback(new VoidCallback(EditDonateAmount));
        donateAmountText = (JDynamicText)donateAmountButton.FindChild(SecondaryResourceLoader.GetString(18816));
        donateConfirmButton = (DFButton2)donatePanel.FindChild(SecondaryResourceLoader.GetString(149249));
        donateConfirmButton.SetClickCallback(new VoidCallback(SubmitDonation));
        donateCloseButton = (DFButton2)donatePanel.FindChild(SecondaryResourceLoader.GetString(148506));
        donateCloseButton.SetClickCallback(new VoidCallback(CloseDonateDialog));
        // SetForcedUpdate receives a loaded flag.
        SetForcedUpdate(EmbeddedResourceLoader.GetInt(114998) != 0);
    }

    /// <summary>
    /// Enabled callback for the tab buttons. It recolors the label and shifts the button by a
    /// loaded colour and offset.
    /// </summary>
    private void OnButtonHover(DFButton2 button)
    {
        ApplyButtonStyle(button, SecondaryResourceLoader.GetString(9791), new Color(EmbeddedResourceLoader.GetFloat(115002), EmbeddedResourceLoader.GetFloat(115006), EmbeddedResourceLoader.GetFloat(115010), EmbeddedResourceLoader.GetInt(115014)), new Vector4(EmbeddedResourceLoader.GetInt(115018), EmbeddedResourceLoader.GetInt(115022), EmbeddedResourceLoader.GetInt(115026), EmbeddedResourceLoader.GetInt(115030)));
    }

    /// <summary>
    /// Disabled callback for the tab buttons, with its own loaded colour and offset.
    /// </summary>
    private void OnButtonUnhover(DFButton2 button)
    {
        ApplyButtonStyle(button, SecondaryResourceLoader.GetString(9791), new Color(EmbeddedResourceLoader.GetFloat(115034), EmbeddedResourceLoader.GetFloat(115038), EmbeddedResourceLoader.GetFloat(115042), EmbeddedResourceLoader.GetInt(115046)), new Vector4(EmbeddedResourceLoader.GetInt(115050), EmbeddedResourceLoader.GetInt(115054), EmbeddedResourceLoader.GetInt(115058), EmbeddedResourceLoader.GetInt(115062)));
    }

    /// <summary>
    /// Colours the named child label and moves the button by offset. The move is relative to the
    /// current position, so each call adds to earlier shifts instead of setting a fixed place. The
    /// label is found with an as-cast, so a missing or non-text child makes SetBaseColor throw
    /// NullReferenceException.
    /// </summary>
    private void ApplyButtonStyle(DFButton2 button, string labelName, Color color, Vector4 offset)
    {
        JDynamicText label = button.FindChild(labelName) as JDynamicText;
        label.SetBaseColor(color);
        button.SetPosition(button.GetPosition() + offset);
    }

    public virtual void SetLobby(DFLobbyMaster value)
    {
        lobby = value;
    }

    /// <summary>
    /// Copies gold, cash and stamina from the PlayerProgress singleton into the header. Stamina is
    /// shown as current, a separator string, then maximum: 12 of 30 renders "12", separator, "30".
    /// It runs on every ApplyGuildData and after responses that change the wallet.
    /// </summary>
    public virtual void RefreshHeader()
    {
        PlayerProgress progress = PlayerProgress.Instance();
        goldText.SetText(progress.GetGold().ToString());
        cashText.SetText(progress.GetCash().ToString());
        int maxStamina = PlayerProgress.Instance().GetMaxStamina();
        int stamina = progress.GetStamina();
        staminaText.SetText(stamina + SecondaryResourceLoader.GetString(930) + maxStamina);
    }

    /// <summary>
    /// Renders the whole screen from one server dictionary, or from null when there is no guild. It
    /// caches the data and rebuilds the member and request lists. It derives role and permissions,
    /// resets every dialog and tab to loaded visibilities, and lays out one of three states. Last,
    /// it syncs PlayerProgress and the socket channel.
    /// </summary>
    public virtual void ApplyGuildData(Dictionary<string, object> data)
    {
        RefreshHeader();
        SetVisible(EmbeddedResourceLoader.GetInt(115066) != 0);
        // SaveCache.Store receives the raw dictionary, including null when the player has no
        // guild.
        SaveCache.Store(data);
        guildData = data;
        // The member array is read with an as-cast to Dictionary<string, object>[]. A missing key
        // or any other container type leaves the list empty rather than failing.
        Dictionary<string, object>[] memberArray = null;
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(19452)))
            memberArray = data[SecondaryResourceLoader.GetString(19452)] as Dictionary<string, object>[];
        members = new List<Dictionary<string, object>>();
        int i;
        if (memberArray != null)
        {
            // Loop start and step come from loaded ints. Entries are added by reference, so later
            // edits through members also change the dictionaries inside data.
            for (i = EmbeddedResourceLoader.GetInt(115070); i < memberArray.Length; i += EmbeddedResourceLoader.GetInt(115074))
                members.Add(memberArray[i]);
        }
        Dictionary<string, object>[] requestArray = null;
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(149276)))
            requestArray = data[SecondaryResourceLoader.GetString(149276)] as Dictionary<string, object>[];
        requests = new List<Dictionary<string, object>>();
        if (requestArray != null)
        {
            for (i = EmbeddedResourceLoader.GetInt(115078); i < requestArray.Length; i += EmbeddedResourceLoader.GetInt(115082))
                requests.Add(requestArray[i]);
        }
        // Every call returns the main tab to the info string; the sub-tab is reset only in the
        // ranked branch below.
        currentTab = SecondaryResourceLoader.GetString(19038);
        isMaster = EmbeddedResourceLoader.GetInt(115086) != 0;
        isOfficer = EmbeddedResourceLoader.GetInt(115090) != 0;
        // ReadPermissions runs between the loaded role defaults and the rank override, so
        // permission flags come from the new data even when the rank field is missing.
        ReadPermissions(data);
        if (guildData != null && guildData.ContainsKey(SecondaryResourceLoader.GetString(149301)))
        {
            isMaster = (guildData[SecondaryResourceLoader.GetString(149301)] as string) == SecondaryResourceLoader.GetString(140867);
            isOfficer = (guildData[SecondaryResourceLoader.GetString(149301)] as string) == SecondaryResourceLoader.GetString(145676);
        }
        // Side root, every popup dialog, and the main, info and search panels are set to loaded
        // visibilities, so a reload replaces whatever dialog state was showing.
        sideRoot.SetVisible(EmbeddedResourceLoader.GetInt(115094) != 0);
        donatePanel.SetVisible(EmbeddedResourceLoader.GetInt(115098) != 0);
        createPanel.SetVisible(EmbeddedResourceLoader.GetInt(115102) != 0);
        memberDetailPanel.SetVisible(EmbeddedResourceLoader.GetInt(115106) != 0);
        rankPanel.SetVisible(EmbeddedResourceLoader.GetInt(115110) != 0);
        settingsPanel.SetVisible(EmbeddedResourceLoader.GetInt(115114) != 0);
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(115118) != 0);
        guildInfoTab.SetVisible(EmbeddedResourceLoader.GetInt(115122) != 0);
        searchPanel.SetVisible(EmbeddedResourceLoader.GetInt(115126) != 0);
        tabButton1.SetEnabled(EmbeddedResourceLoader.GetInt(115130) != 0);
        tabButton2.SetEnabled(EmbeddedResourceLoader.GetInt(115134) != 0);
        tabButton3.SetEnabled(EmbeddedResourceLoader.GetInt(115138) != 0);
        // No-guild state. UpdateGuildInfo(null) sets the title placeholder, the status box shows a
        // fixed string code, and the member area, bonus block and icon follow loaded flags.
        if (data == null)
        {
            UpdateGuildInfo(data);
            statusBox.SetVisible(EmbeddedResourceLoader.GetInt(115142) != 0);
            searchButton.SetVisible(EmbeddedResourceLoader.GetInt(115146) != 0);
            createButton.SetVisible(EmbeddedResourceLoader.GetInt(115150) != 0);
            leaveButton.SetVisible(EmbeddedResourceLoader.GetInt(115154) != 0);
            statusText.SetStringCode(SecondaryResourceLoader.GetString(149324));
            memberArea.SetVisible(EmbeddedResourceLoader.GetInt(115158) != 0);
            bonusRoot.SetVisible(EmbeddedResourceLoader.GetInt(115162) != 0);
            guildIcon.SetSprite4(SpriteCache.Instance().GetCollection(SecondaryResourceLoader.GetString(6495)), SecondaryResourceLoader.GetString(149357));
            guildIcon.SetVisible(EmbeddedResourceLoader.GetInt(115166) != 0);
        }
        else
        {
            // The rank starts as a resource string and is replaced by the rank field when present.
            // Any other rank renders the full guild view. The default itself, which includes a
            // missing field, takes the last branch: the status text names the guild and the guild
            // sections follow their own flags.
            string rank = SecondaryResourceLoader.GetString(145845);
            if (data.ContainsKey(SecondaryResourceLoader.GetString(149301)))
                rank = data[SecondaryResourceLoader.GetString(149301)] as string;
            if (rank != SecondaryResourceLoader.GetString(145845))
            {
                // Full-member state. The list mode returns to members and currentSubTab to the
                // members sub-tab, matching the member list panel placed below. ShowGuildRoutine
                // relies on this reset to see that the user's previous sub-tab must be restored.
                memberListMode = SecondaryResourceLoader.GetString(19452);
                UpdateGuildInfo(data);
                UpdateMemberList(data);
                statusBox.SetVisible(EmbeddedResourceLoader.GetInt(115170) != 0);
                guildIcon.SetVisible(EmbeddedResourceLoader.GetInt(115174) != 0);
                memberArea.SetVisible(EmbeddedResourceLoader.GetInt(115178) != 0);
                bonusRoot.SetVisible(EmbeddedResourceLoader.GetInt(115182) != 0);
                membersTabButton.SetEnabled(EmbeddedResourceLoader.GetInt(115186) != 0);
                levelTabButton.SetEnabled(EmbeddedResourceLoader.GetInt(115190) != 0);
                myInfoTabButton.SetEnabled(EmbeddedResourceLoader.GetInt(115194) != 0);
                memberListPanel.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(115198), EmbeddedResourceLoader.GetInt(115202), EmbeddedResourceLoader.GetInt(115206), EmbeddedResourceLoader.GetInt(115210)));
                memberListPanel.SetVisible(EmbeddedResourceLoader.GetInt(115214) != 0);
                levelPanel.SetVisible(EmbeddedResourceLoader.GetInt(115218) != 0);
                myInfoPanel.SetVisible(EmbeddedResourceLoader.GetInt(115222) != 0);
                currentSubTab = SecondaryResourceLoader.GetString(19452);
            }
            else
            {
                string guildName = null;
                if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(1837)))
                    guildName = data[SecondaryResourceLoader.GetString(1837)] as string;
                statusBox.SetVisible(EmbeddedResourceLoader.GetInt(115226) != 0);
                searchButton.SetVisible(EmbeddedResourceLoader.GetInt(115230) != 0);
                createButton.SetVisible(EmbeddedResourceLoader.GetInt(115234) != 0);
                leaveButton.SetVisible(EmbeddedResourceLoader.GetInt(115238) != 0);
                string[] statusArgs = new string[EmbeddedResourceLoader.GetInt(115242)];
                statusArgs[EmbeddedResourceLoader.GetInt(115246)] = guildName;
                statusText.SetStringCode(SecondaryResourceLoader.GetString(149384), statusArgs);
                memberArea.SetVisible(EmbeddedResourceLoader.GetInt(115250) != 0);
                bonusRoot.SetVisible(EmbeddedResourceLoader.GetInt(115254) != 0);
                guildIcon.SetSprite4(SpriteCache.Instance().GetCollection(SecondaryResourceLoader.GetString(6495)), SecondaryResourceLoader.GetString(149357));
                guildIcon.SetVisible(EmbeddedResourceLoader.GetInt(115258) != 0);
            }
        }
        // Top tab states are applied again after the branches, so these flags win over the ones
        // set earlier in this method.
        tabButton1.SetEnabled(EmbeddedResourceLoader.GetInt(115262) != 0);
        tabButton2.SetEnabled(EmbeddedResourceLoader.GetInt(115266) != 0);
        tabButton3.SetEnabled(EmbeddedResourceLoader.GetInt(115270) != 0);
        if (data != null)
        {
            // PlayerProgress changes only for fields present in the data. When the guild id
            // changes to a non-null value, the socket joins PlayerProgress's guild channel. For
            // example, going from no id to a loaded id emits once, while a refresh with the same
            // id does not.
            string oldGuildId = PlayerProgress.Instance().GetGuildId();
            if (data.ContainsKey(SecondaryResourceLoader.GetString(134449)))
                PlayerProgress.Instance().SetGuildId(data[SecondaryResourceLoader.GetString(134449)] as string);
            if (data.ContainsKey(SecondaryResourceLoader.GetString(149301)))
                PlayerProgress.Instance().SetGuildRank(data[SecondaryResourceLoader.GetString(149301)] as string);
            string newGuildId = PlayerProgress.Instance().GetGuildId();
            if (oldGuildId != newGuildId && newGuildId != null)
            {
                Debug.Log(SecondaryResourceLoader.GetString(149441));
                DFNetwork.GetInstance().EmitSocketEventC(PlayerProgress.Instance().GetGuildChannel());
            }
            // The notice popup opens on a guild load when the id is neither null nor equal to the
            // default-rank string and noticeShown is false; noticeShown then takes a loaded flag.
            if (!noticeShown && newGuildId != SecondaryResourceLoader.GetString(145845) && newGuildId != null)
            {
                OpenNoticePanel(EmbeddedResourceLoader.GetInt(115274) != 0);
                noticeShown = EmbeddedResourceLoader.GetInt(115278) != 0;
            }
        }
        else
        {
            // With no data, the stored guild id and rank are cleared and the socket event is sent
            // with null.
            PlayerProgress.Instance().SetGuildId(null);
            PlayerProgress.Instance().SetGuildRank(null);
            DFNetwork.GetInstance().EmitSocketEventC(null);
        }
    }

    /// <summary>
    /// Re-renders the member list from cached guildData without a network call. It resets the guild
    /// icon sprite, sets this panel's visibility from a flag, then calls OnHide, which sets
    /// mainRoot's visibility.
    /// </summary>
    public virtual void Reload()
    {
        UpdateMemberList(guildData);
        SetVisible(EmbeddedResourceLoader.GetInt(115282) != 0);
        guildIcon.SetSprite4(SpriteCache.Instance().GetCollection(SecondaryResourceLoader.GetString(6495)), SecondaryResourceLoader.GetString(149357));
        OnHide();
    }

    /// <summary>
    /// Sets only this panel's visibility from a loaded flag; data and lists are kept for the next
    /// show.
    /// </summary>
    public virtual void Close()
    {
        SetVisible(EmbeddedResourceLoader.GetInt(115286) != 0);
    }

    /// <summary>
    /// Shows a guild result list. It stores the list and keyword for CycleGuildSort and writes the
    /// sort label as a prefix plus the current key. The header and pool margin differ between
    /// keyword results and the plain list. Last, it sorts the list in place and fills guildPool
    /// with one slot per entry.
    /// </summary>
    private void ShowGuildList(List<Dictionary<string, object>> list, string keyword)
    {
        guildList = list;
        searchKeyword = keyword;
        searchSortText.SetStringCode(SecondaryResourceLoader.GetString(149474) + guildSortKeys[guildSortIndex]);
        if (!string.IsNullOrEmpty(keyword))
        {
            // With a keyword present and sort index 0, the label is replaced by a fixed string
            // code instead of prefix plus key.
            if (guildSortIndex == 0)
                searchSortText.SetStringCode(SecondaryResourceLoader.GetString(149509));
            searchResultText.SetVisible(EmbeddedResourceLoader.GetInt(115290) != 0);
            string[] resultArgs = new string[EmbeddedResourceLoader.GetInt(115294)];
            resultArgs[EmbeddedResourceLoader.GetInt(115298)] = keyword;
            searchResultText.SetStringCode(SecondaryResourceLoader.GetString(149558), resultArgs);
            guildPool.margin_ = new Vector2(EmbeddedResourceLoader.GetInt(115302), EmbeddedResourceLoader.GetInt(115306));
        }
        else
        {
            searchResultText.SetVisible(EmbeddedResourceLoader.GetInt(115310) != 0);
            guildPool.margin_ = new Vector2(EmbeddedResourceLoader.GetInt(115314), EmbeddedResourceLoader.GetInt(115318));
        }
        if (guildList != null)
        {
            // Sorting mutates the caller's list, which is the same object as guildList, so
            // SetupGuildItem reads rows in the new order. CompareByIndex restores server order
            // through the index tag written when the list was built.
            if (guildSortKeys[guildSortIndex] == SecondaryResourceLoader.GetString(149609))
                guildList.Sort(CompareByIndex);
            else if (guildSortKeys[guildSortIndex] == SecondaryResourceLoader.GetString(13903))
                guildList.Sort(CompareByLevel);
            else
                guildList.Sort(CompareByMemberCount);
        }
        // A null list still fills the pool, using a loaded slot count.
        if (list != null)
            guildPool.Populate(list.Count, new SlotAction(SetupGuildItem));
        else
            guildPool.Populate(EmbeddedResourceLoader.GetInt(115322), new SlotAction(SetupGuildItem));
    }

    /// <summary>
    /// Slot callback for guildPool. It hands the row to DFGuildItem, plus whether the player has no
    /// guild (guildData == null) as the second argument of ApplyItemData.
    /// </summary>
    private void SetupGuildItem(int index, DFGuildItem item)
    {
        item.SetOwnerPanel(this);
        item.ApplyItemData(guildList[index], guildData == null);
    }

    /// <summary>
    /// Renders the header block: notice preview, bonus area, title with level and name, and master
    /// line. With null data it sets only the title placeholder and the master line's visibility.
    /// </summary>
    private void UpdateGuildInfo(Dictionary<string, object> data)
    {
        if (data == null)
        {
            guildTitleText.SetStringCode(SecondaryResourceLoader.GetString(149624));
            guildMasterText.SetVisible(EmbeddedResourceLoader.GetInt(115326) != 0);
        }
        else
        {
            string notice = null;
            if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(146842)))
                notice = data[SecondaryResourceLoader.GetString(146842)] as string;
            string[] noticeParts;
            // An empty notice, by DefaultOptions.IsEmpty, shows a string code whose argument is a
            // localized placeholder. Otherwise the notice is split on one character taken from a
            // resource string, and the segment at a loaded index is shown. If that index picks the
            // first segment, "Hello", separator, "rest" previews "Hello".
            if (DefaultOptions.IsEmpty(notice))
            {
                string[] emptyArgs = new string[EmbeddedResourceLoader.GetInt(115330)];
                emptyArgs[EmbeddedResourceLoader.GetInt(115334)] = LocaleSettings.Instance().Localize(SecondaryResourceLoader.GetString(149702));
                noticeText.SetStringCode(SecondaryResourceLoader.GetString(149665), emptyArgs);
            }
            else
            {
                char[] separators = new char[EmbeddedResourceLoader.GetInt(115338)];
                separators[EmbeddedResourceLoader.GetInt(115342)] = SecondaryResourceLoader.GetString(4)[EmbeddedResourceLoader.GetInt(115346)];
                noticeParts = notice.Split(separators);
                noticeText.SetText(noticeParts[EmbeddedResourceLoader.GetInt(115350)]);
            }
            // memberCount and bonusCount become the two arguments of the bonus string in the
            // countdown branch. A count of 7 with 20 members passes "7" and "20".
            int memberCount = EmbeddedResourceLoader.GetInt(115354);
            if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(134411)))
                memberCount = DefaultOptions.ToInt(data[SecondaryResourceLoader.GetString(134411)]);
            int bonusCount = EmbeddedResourceLoader.GetInt(115358);
            Dictionary<string, object> bonus = null;
            if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(149755)))
                bonus = data[SecondaryResourceLoader.GetString(149755)] as Dictionary<string, object>;
            if (bonus != null && bonus.ContainsKey(SecondaryResourceLoader.GetString(149786)))
                bonusCount = DefaultOptions.ToInt(bonus[SecondaryResourceLoader.GetString(149786)]);
            Dictionary<string, object> pendingBonus = null;
            if (bonus != null && bonus.ContainsKey(SecondaryResourceLoader.GetString(149839)))
                pendingBonus = bonus[SecondaryResourceLoader.GetString(149839)] as Dictionary<string, object>;
            // A pending bonus whose count is 0 is dropped, so the countdown branch runs instead.
            // HandleMemberResponse relies on this path after a claim, when it sets the pending
            // entry to null.
            if (pendingBonus != null && pendingBonus.ContainsKey(SecondaryResourceLoader.GetString(149786)) && DefaultOptions.ToInt(pendingBonus[SecondaryResourceLoader.GetString(149786)]) == 0)
                pendingBonus = null;
            bool claimed = EmbeddedResourceLoader.GetInt(115362) != 0;
            if (bonus != null && bonus.ContainsKey(SecondaryResourceLoader.GetString(149870)))
                claimed = DefaultOptions.ToBool(bonus[SecondaryResourceLoader.GetString(149870)]);
            float remainingSeconds;
            // With a pending bonus, the text takes a fixed string and its own position, and the
            // timer and both buttons follow loaded flags.
            if (pendingBonus != null)
            {
                bonusText.SetStringCode(SecondaryResourceLoader.GetString(149887));
                bonusText.SetPosition(new Vector4(EmbeddedResourceLoader.GetFloat(115366), EmbeddedResourceLoader.GetInt(115370), EmbeddedResourceLoader.GetInt(115374), EmbeddedResourceLoader.GetInt(115378)));
                bonusTimer.SetVisible(EmbeddedResourceLoader.GetInt(115382) != 0);
                bonusInfoButton.SetVisible(EmbeddedResourceLoader.GetInt(115386) != 0);
                claimButton.SetVisible(EmbeddedResourceLoader.GetInt(115390) != 0);
            }
            else
            {
                // Countdown branch. The timer ends at now plus the remaining seconds, so 5400 ends
                // 90 minutes from now; a loaded value stands in when the field is absent.
                // claimButton is enabled when the claimed flag's 0/1 form equals a loaded int.
                remainingSeconds = EmbeddedResourceLoader.GetInt(115394);
                if (bonus != null && bonus.ContainsKey(SecondaryResourceLoader.GetString(149954)))
                    remainingSeconds = DefaultOptions.ToFloat(bonus[SecondaryResourceLoader.GetString(149954)]);
                string[] bonusArgs = new string[EmbeddedResourceLoader.GetInt(115398)];
                bonusArgs[EmbeddedResourceLoader.GetInt(115402)] = bonusCount.ToString();
                bonusArgs[EmbeddedResourceLoader.GetInt(115406)] = memberCount.ToString();
                bonusText.SetStringCode(SecondaryResourceLoader.GetString(149991), bonusArgs);
                bonusText.SetPosition(new Vector4(EmbeddedResourceLoader.GetFloat(115410), EmbeddedResourceLoader.GetInt(115414), EmbeddedResourceLoader.GetInt(115418), EmbeddedResourceLoader.GetInt(115422)));
                bonusTimer.SetEndTime(DateTime.Now.AddSeconds(remainingSeconds));
                bonusTimer.SetVisible(EmbeddedResourceLoader.GetInt(115426) != 0);
                bonusInfoButton.SetVisible(EmbeddedResourceLoader.GetInt(115430) != 0);
                claimButton.SetVisible(EmbeddedResourceLoader.GetInt(115434) != 0);
                claimButton.SetEnabled((claimed ? 1 : 0) == EmbeddedResourceLoader.GetInt(115438));
            }
            string guildName = string.Empty;
            int level = EmbeddedResourceLoader.GetInt(115442);
            string masterName = string.Empty;
            if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(1837)))
                guildName = data[SecondaryResourceLoader.GetString(1837)] as string;
            if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(13903)))
                level = DefaultOptions.ToInt(data[SecondaryResourceLoader.GetString(13903)]);
            if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(134434)))
                masterName = data[SecondaryResourceLoader.GetString(134434)] as string;
            // The title receives the level plus a loaded offset, then the name; the master line
            // receives the master name, or an empty string when the field is absent.
            string[] titleArgs = new string[EmbeddedResourceLoader.GetInt(115446)];
            titleArgs[EmbeddedResourceLoader.GetInt(115450)] = (level + EmbeddedResourceLoader.GetInt(115454)).ToString();
            titleArgs[EmbeddedResourceLoader.GetInt(115458)] = guildName;
            guildTitleText.SetStringCode(SecondaryResourceLoader.GetString(134492), titleArgs);
            string[] masterArgs = new string[EmbeddedResourceLoader.GetInt(115462)];
            masterArgs[EmbeddedResourceLoader.GetInt(115466)] = masterName;
            guildMasterText.SetStringCode(SecondaryResourceLoader.GetString(150036), masterArgs);
            guildMasterText.SetVisible(EmbeddedResourceLoader.GetInt(115470) != 0);
        }
    }

    /// <summary>
    /// Renders the member-list sub-tab. It decides whether the members/requests switch is shown and
    /// highlights the active side. It sets the request badge and sorts both lists with the chosen
    /// comparer. It writes "count / max" and refills the pool from the active list.
    /// </summary>
    private void UpdateMemberList(Dictionary<string, object> data)
    {
        int level = EmbeddedResourceLoader.GetInt(115474);
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(13903)))
            level = DefaultOptions.ToInt(data[SecondaryResourceLoader.GetString(13903)]);
        // When the field is missing, the join type falls back to the same string OpenCreatePanel
        // uses as the create default. UpdateMyInfo and UpdateSettingsView fall back to the other
        // join-type string.
        string joinType = SecondaryResourceLoader.GetString(150073);
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(19272)))
            joinType = data[SecondaryResourceLoader.GetString(19272)] as string;
        // The switch and its margin use one set of flags when the join type equals the other
        // string or requests exceed a loaded threshold, and a second set otherwise.
        if (joinType == SecondaryResourceLoader.GetString(150086) || requests != null && requests.Count > EmbeddedResourceLoader.GetInt(115478))
        {
            membersListButton.SetVisible(EmbeddedResourceLoader.GetInt(115482) != 0);
            requestsListButton.SetVisible(EmbeddedResourceLoader.GetInt(115486) != 0);
            memberPool.margin_ = new Vector2(EmbeddedResourceLoader.GetInt(115490), EmbeddedResourceLoader.GetInt(115494));
        }
        else
        {
            membersListButton.SetVisible(EmbeddedResourceLoader.GetInt(115498) != 0);
            requestsListButton.SetVisible(EmbeddedResourceLoader.GetInt(115502) != 0);
            memberPool.margin_ = new Vector2(EmbeddedResourceLoader.GetInt(115506), EmbeddedResourceLoader.GetInt(115510));
        }
        // Under the default join type with no pending requests, the mode is forced back to
        // members, so an empty requests view is not left selected.
        if (joinType == SecondaryResourceLoader.GetString(150073) && (requests == null || requests.Count == 0))
            memberListMode = SecondaryResourceLoader.GetString(19452);
        // The active switch button gets one sprite and colour and the inactive one the other; the
        // two branches mirror each other.
        if (memberListMode == SecondaryResourceLoader.GetString(19452))
        {
            (membersListButton.FindChild(SecondaryResourceLoader.GetString(14414)) as JSlicedSprite).SetSprite3(SecondaryResourceLoader.GetString(150101));
            (membersListButton.FindChild(SecondaryResourceLoader.GetString(9791)) as JDynamicText).SetBaseColor(new Color(EmbeddedResourceLoader.GetFloat(115514), EmbeddedResourceLoader.GetFloat(115518), EmbeddedResourceLoader.GetFloat(115522)));
            (requestsListButton.FindChild(SecondaryResourceLoader.GetString(14414)) as JSlicedSprite).SetSprite3(SecondaryResourceLoader.GetString(150152));
            (requestsListButton.FindChild(SecondaryResourceLoader.GetString(9791)) as JDynamicText).SetBaseColor(new Color(EmbeddedResourceLoader.GetFloat(115526), EmbeddedResourceLoader.GetFloat(115530), EmbeddedResourceLoader.GetFloat(115534)));
        }
        else
        {
            (requestsListButton.FindChild(SecondaryResourceLoader.GetString(14414)) as JSlicedSprite).SetSprite3(SecondaryResourceLoader.GetString(150101));
            (requestsListButton.FindChild(SecondaryResourceLoader.GetString(9791)) as JDynamicText).SetBaseColor(new Color(EmbeddedResourceLoader.GetFloat(115538), EmbeddedResourceLoader.GetFloat(115542), EmbeddedResourceLoader.GetFloat(115546)));
            (membersListButton.FindChild(SecondaryResourceLoader.GetString(14414)) as JSlicedSprite).SetSprite3(SecondaryResourceLoader.GetString(150152));
            (membersListButton.FindChild(SecondaryResourceLoader.GetString(9791)) as JDynamicText).SetBaseColor(new Color(EmbeddedResourceLoader.GetFloat(115550), EmbeddedResourceLoader.GetFloat(115554), EmbeddedResourceLoader.GetFloat(115558)));
        }
        // The badge child on the requests button is visible exactly when the request count exceeds
        // a loaded threshold. requests is dereferenced here without a null check.
        requestsListButton.FindChild(SecondaryResourceLoader.GetString(150203)).SetVisible(requests.Count > EmbeddedResourceLoader.GetInt(115562));
        memberSortText.SetStringCode(SecondaryResourceLoader.GetString(150220) + memberSortKeys[memberSortIndex]);
        // Both lists are sorted with the same comparer, so the chosen order applies to whichever
        // list the pool shows. CompareByRequests is the first key inside all three comparers.
        if (memberSortKeys[memberSortIndex] == SecondaryResourceLoader.GetString(150271))
        {
            members.Sort(CompareByContribution);
            requests.Sort(CompareByContribution);
        }
        else if (memberSortKeys[memberSortIndex] == SecondaryResourceLoader.GetString(145628))
        {
            members.Sort(CompareByRank);
            requests.Sort(CompareByRank);
        }
        else
        {
            members.Sort(CompareByUserLevel);
            requests.Sort(CompareByUserLevel);
        }
        // The member cap comes from GameConfig for the guild level. The count is shown as count,
        // separator, cap, so 18 and 25 render "18", separator, "25". The count field is the one
        // the accept and kick handlers overwrite with members.Count.
        int maxMembers = GameConfig.Instance().GetMaxMembers(level);
        int memberCount = EmbeddedResourceLoader.GetInt(115566);
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(134411)))
            memberCount = DefaultOptions.ToInt(data[SecondaryResourceLoader.GetString(134411)]);
        memberCountText.SetText(memberCount + SecondaryResourceLoader.GetString(930) + maxMembers);
        // The pool gets the active list's count and SetupMemberItem, so slot i maps to members[i]
        // or requests[i] in sorted order.
        if (memberListMode == SecondaryResourceLoader.GetString(19452))
            memberPool.Populate(members.Count, new IndexedCallback(SetupMemberItem));
        else
            memberPool.Populate(requests.Count, new IndexedCallback(SetupMemberItem));
    }

    /// <summary>
    /// Slot callback for memberPool; it picks the entry by memberListMode. canManage is true for a
    /// master or an officer. canApprove is true for a master, or for an officer holding the approve
    /// permission. An officer without it gets manage true and approve false.
    /// </summary>
    private void SetupMemberItem(int index, DFGuildMemberItem item)
    {
        Dictionary<string, object> memberData = null;
        if (memberListMode == SecondaryResourceLoader.GetString(19452))
            memberData = members[index];
        else
            memberData = requests[index];
        item.SetGuildPanel(this);
        bool canManage = isMaster || isOfficer;
        bool canApprove = isMaster || (isOfficer && officerApprovePermission);
        item.ApplyMemberData(memberData, canManage, canApprove);
    }

    /// <summary>
    /// Renders the level sub-tab. Remaining experience is cost minus experience, floored at a
    /// loaded minimum, and the meter value is capped at the cost. With cost 500 and experience 620,
    /// remaining becomes -120 and is floored, the meter fills to 500 of 500, and the label shows
    /// the uncapped 620. The max-level test is equality with GameConfig.GetMaxLevel.
    /// </summary>
    private void UpdateLevelInfo(Dictionary<string, object> data)
    {
        int level = EmbeddedResourceLoader.GetInt(115570);
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(13903)))
            level = DefaultOptions.ToInt(data[SecondaryResourceLoader.GetString(13903)]);
        bool isMaxLevel = level == GameConfig.Instance().GetMaxLevel();
        int exp = EmbeddedResourceLoader.GetInt(115574);
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(150288)))
            exp = DefaultOptions.ToInt(data[SecondaryResourceLoader.GetString(150288)]);
        int totalExp = exp;
        int requiredExp = GameConfig.Instance().GetLevelUpCost(level);
        int remainingExp = requiredExp - exp;
        if (remainingExp < EmbeddedResourceLoader.GetInt(115578))
            remainingExp = EmbeddedResourceLoader.GetInt(115582);
        if (exp > requiredExp)
            exp = requiredExp;
        if (!isMaxLevel)
        {
            expMeter.SetMaxValue(requiredExp);
            expMeter.AnimateTo(exp, EmbeddedResourceLoader.GetInt(115586));
            string[] levelArgs = new string[EmbeddedResourceLoader.GetInt(115590)];
            levelArgs[EmbeddedResourceLoader.GetInt(115594)] = (level + EmbeddedResourceLoader.GetInt(115598)).ToString();
            levelArgs[EmbeddedResourceLoader.GetInt(115602)] = remainingExp.ToString();
            levelArgs[EmbeddedResourceLoader.GetInt(115606)] = totalExp.ToString();
            levelText.SetStringCode(SecondaryResourceLoader.GetString(150313), levelArgs);
        }
        else
        {
            // At max level the meter's maximum is the total experience itself, so the bar is drawn
            // full and the label shows only the total.
            expMeter.SetMaxValue(totalExp);
            expMeter.AnimateTo(totalExp, EmbeddedResourceLoader.GetInt(115610));
            string[] maxArgs = new string[EmbeddedResourceLoader.GetInt(115614)];
            maxArgs[EmbeddedResourceLoader.GetInt(115618)] = totalExp.ToString();
            levelText.SetStringCode(SecondaryResourceLoader.GetString(150366), maxArgs);
        }
        // Level-up is enabled when the max-level flag's 0/1 form equals a loaded int and the
        // caller is the master.
        bool canLevelUp = (isMaxLevel ? 1 : 0) == EmbeddedResourceLoader.GetInt(115622);
        if (canLevelUp)
            canLevelUp = isMaster;
        levelUpButton.SetEnabled(canLevelUp);
    }

    /// <summary>
    /// Renders the personal-info sub-tab. Its text gets the master name, the join type localized as
    /// a prefix string plus the join type, the member count, and the value under the field
    /// UpdateLevelInfo reads as guild experience.
    /// </summary>
    private void UpdateMyInfo(Dictionary<string, object> data)
    {
        int contribution = EmbeddedResourceLoader.GetInt(115630);
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(150288)))
            contribution = DefaultOptions.ToInt(data[SecondaryResourceLoader.GetString(150288)]);
        string masterName = string.Empty;
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(134434)))
            masterName = data[SecondaryResourceLoader.GetString(134434)] as string;
        string joinType = null;
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(19272)))
            joinType = data[SecondaryResourceLoader.GetString(19272)] as string;
        if (joinType == null)
            joinType = SecondaryResourceLoader.GetString(150086);
        int memberCount = EmbeddedResourceLoader.GetInt(115638);
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(134411)))
            memberCount = DefaultOptions.ToInt(data[SecondaryResourceLoader.GetString(134411)]);
        string[] infoArgs = new string[EmbeddedResourceLoader.GetInt(115642)];
        infoArgs[EmbeddedResourceLoader.GetInt(115646)] = masterName;
        infoArgs[EmbeddedResourceLoader.GetInt(115650)] = LocaleSettings.Instance().Localize(SecondaryResourceLoader.GetString(134564) + joinType);
        infoArgs[EmbeddedResourceLoader.GetInt(115654)] = memberCount.ToString();
        infoArgs[EmbeddedResourceLoader.GetInt(115658)] = contribution.ToString();
        myInfoText.SetStringCode(SecondaryResourceLoader.GetString(150409), infoArgs);
        // A master gets the settings button plus leave, each with a loaded offset; anyone else
        // gets a settings visibility flag and a different leave offset.
        if (isMaster)
        {
            settingsButton.SetVisible(EmbeddedResourceLoader.GetInt(115662) != 0);
            settingsButton.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(115666), EmbeddedResourceLoader.GetInt(115670)));
            myLeaveButton.SetVisible(EmbeddedResourceLoader.GetInt(115674) != 0);
            myLeaveButton.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(115678), EmbeddedResourceLoader.GetInt(115682)));
        }
        else
        {
            settingsButton.SetVisible(EmbeddedResourceLoader.GetInt(115686) != 0);
            myLeaveButton.SetVisible(EmbeddedResourceLoader.GetInt(115690) != 0);
            myLeaveButton.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(115694), EmbeddedResourceLoader.GetInt(115698)));
        }
    }

    /// <summary>
    /// Loads the settings working copy from guildData. The join type falls back to the other
    /// join-type string, and the check marks under both join toggles follow it. The three flags are
    /// reset to loaded defaults before reading, so values left from an earlier unsaved opening are
    /// replaced. Each toggle's label gets its fixed string code.
    /// </summary>
    private void UpdateSettingsView(Dictionary<string, object> data)
    {
        string joinType = null;
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(19272)))
            joinType = data[SecondaryResourceLoader.GetString(19272)] as string;
        if (joinType == null)
            joinType = SecondaryResourceLoader.GetString(150086);
        settingsJoinType = joinType;
        if (settingsJoinType == SecondaryResourceLoader.GetString(150073))
        {
            settingsOpenToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(115702) != 0);
            settingsApprovalToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(115706) != 0);
        }
        else
        {
            settingsOpenToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(115710) != 0);
            settingsApprovalToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(115714) != 0);
        }
        settingsApprove = EmbeddedResourceLoader.GetInt(115718) != 0;
        settingsExtra = EmbeddedResourceLoader.GetInt(115722) != 0;
        settingsKick = EmbeddedResourceLoader.GetInt(115726) != 0;
        Dictionary<string, object> permissions = null;
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(150466)))
            permissions = data[SecondaryResourceLoader.GetString(150466)] as Dictionary<string, object>;
        if (permissions != null && permissions.ContainsKey(SecondaryResourceLoader.GetString(150503)))
            settingsApprove = DefaultOptions.ToBool(permissions[SecondaryResourceLoader.GetString(150503)]);
        if (permissions != null && permissions.ContainsKey(SecondaryResourceLoader.GetString(150542)))
            settingsExtra = DefaultOptions.ToBool(permissions[SecondaryResourceLoader.GetString(150542)]);
        if (permissions != null && permissions.ContainsKey(SecondaryResourceLoader.GetString(150569)))
            settingsKick = DefaultOptions.ToBool(permissions[SecondaryResourceLoader.GetString(150569)]);
        approveToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(settingsApprove);
        (approveToggle.FindChild(SecondaryResourceLoader.GetString(9791)) as JDynamicText).SetStringCode(SecondaryResourceLoader.GetString(150596));
        extraToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(settingsExtra);
        (extraToggle.FindChild(SecondaryResourceLoader.GetString(9791)) as JDynamicText).SetStringCode(SecondaryResourceLoader.GetString(150659));
        kickToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(settingsKick);
        (kickToggle.FindChild(SecondaryResourceLoader.GetString(9791)) as JDynamicText).SetStringCode(SecondaryResourceLoader.GetString(150704));
    }

    /// <summary>
    /// Copies the notice into both the edit and view texts, or a placeholder code when it is empty.
    /// Both scroll areas are then resized to the measured text height plus loaded padding.
    /// OnLayoutChanged follows each resize so the area recalculates its bounds from the new content
    /// height.
    /// </summary>
    private void UpdateNoticeText(Dictionary<string, object> data)
    {
        string notice = null;
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(146842)))
            notice = data[SecondaryResourceLoader.GetString(146842)] as string;
        if (DefaultOptions.IsEmpty(notice))
        {
            noticeEditText.SetStringCode(SecondaryResourceLoader.GetString(149702));
            noticeViewText.SetStringCode(SecondaryResourceLoader.GetString(149702));
        }
        else
        {
            noticeEditText.SetText(notice);
            noticeViewText.SetText(notice);
        }
        noticeViewScroll.SetContentHeight(noticeViewText.MeasureText().y + EmbeddedResourceLoader.GetInt(115730));
        noticeViewScroll.OnLayoutChanged();
        noticeEditScroll.SetContentHeight(noticeEditText.MeasureText().y + EmbeddedResourceLoader.GetInt(115734));
        noticeEditScroll.OnLayoutChanged();
    }

    /// <summary>
    /// Switches between the info and search main tabs. The outgoing panel is picked from currentTab
    /// before currentTab is overwritten. The info tab swaps at once. The search tab fetches the
    /// guild list first and swaps panels only on success, so after a failure the info panel stays
    /// visible although currentTab already names search.
    /// </summary>
    private void SwitchMainTab(string tab)
    {
        JObject previous = null;
        if (currentTab == SecondaryResourceLoader.GetString(19038))
            previous = guildInfoTab;
        else if (currentTab == SecondaryResourceLoader.GetString(150739))
            previous = searchPanel;
        currentTab = tab;
        if (tab == SecondaryResourceLoader.GetString(19038))
        {
            tabButton1.SetEnabled(EmbeddedResourceLoader.GetInt(115738) != 0);
            tabButton2.SetEnabled(EmbeddedResourceLoader.GetInt(115742) != 0);
            tabButton3.SetEnabled(EmbeddedResourceLoader.GetInt(115746) != 0);
            previous.SetVisible(EmbeddedResourceLoader.GetInt(115750) != 0);
            guildInfoTab.SetVisible(EmbeddedResourceLoader.GetInt(115754) != 0);
        }
        else if (tab == SecondaryResourceLoader.GetString(150739))
        {
            tabButton1.SetEnabled(EmbeddedResourceLoader.GetInt(115758) != 0);
            tabButton2.SetEnabled(EmbeddedResourceLoader.GetInt(115762) != 0);
            tabButton3.SetEnabled(EmbeddedResourceLoader.GetInt(115766) != 0);
            DFOverlay.GetInstance().ShowLoading();
            // Error test shared by every request here: failure when result converts to true or
            // code differs from a loaded success code. DFNetwork.ResolveMessage turns the pair
            // into the text shown.
            DFNetwork.GetInstance().RequestOptionalNameCoroutine(null, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
            {
                DFOverlay.GetInstance().HideLoading();
                if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(116842))
                {
                    DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(116846)], null);
                }
                else
                {
                    Dictionary<string, object>[] guilds = null;
                    if (response.ContainsKey(SecondaryResourceLoader.GetString(151806)))
                        guilds = response[SecondaryResourceLoader.GetString(151806)] as Dictionary<string, object>[];
                    List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
                    if (guilds != null)
                    {
                        // Each guild dictionary gets its array position written under the index
                        // field, mutating the response objects. CompareByIndex sorts on this tag
                        // to restore the server order after another sort.
                        for (int index = EmbeddedResourceLoader.GetInt(116850); index < guilds.Length; index += EmbeddedResourceLoader.GetInt(116854))
                        {
                            guilds[index][SecondaryResourceLoader.GetString(151724)] = index;
                            list.Add(guilds[index]);
                        }
                    }
                    ShowGuildList(list, null);
                    previous.SetVisible(EmbeddedResourceLoader.GetInt(116858) != 0);
                    searchPanel.SetVisible(EmbeddedResourceLoader.GetInt(116862) != 0);
                }
            }));
        }
    }

    /// <summary>
    /// Switches between the member, level and personal-info sub-tabs with tweens. Any string that
    /// is neither the members nor the level string maps to myInfoPanel, for both the outgoing and
    /// incoming side. The incoming panel is placed at a loaded position with a shake tween; the
    /// outgoing one gets a repeating tween. The new tab's content is refreshed from guildData and
    /// the three tab buttons' enabled states are set.
    /// </summary>
    private void SwitchSubTab(string tab)
    {
        JObject previous = null;
        JObject next = null;
        if (currentSubTab == SecondaryResourceLoader.GetString(19452))
            previous = memberListPanel;
        else if (currentSubTab == SecondaryResourceLoader.GetString(150271))
            previous = levelPanel;
        else
            previous = myInfoPanel;
        if (tab == SecondaryResourceLoader.GetString(19452))
            next = memberListPanel;
        else if (tab == SecondaryResourceLoader.GetString(150271))
            next = levelPanel;
        else
            next = myInfoPanel;
        currentSubTab = tab;
        // ClearEffects runs before each AddEffect, so a quick second switch starts from a fresh
        // tween instead of stacking on the earlier one.
        next.ClearEffects();
        next.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(115770), EmbeddedResourceLoader.GetInt(115774), EmbeddedResourceLoader.GetInt(115778), EmbeddedResourceLoader.GetInt(115782)));
        next.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.GetInt(115786), EmbeddedResourceLoader.GetInt(115790), EmbeddedResourceLoader.GetInt(115794), EmbeddedResourceLoader.GetInt(115798)), EmbeddedResourceLoader.GetFloat(115802)));
        next.SetVisible(EmbeddedResourceLoader.GetInt(115806) != 0);
        previous.ClearEffects();
        previous.AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.GetInt(115810), EmbeddedResourceLoader.GetInt(115814), EmbeddedResourceLoader.GetInt(115818), EmbeddedResourceLoader.GetInt(115822)), EmbeddedResourceLoader.GetFloat(115826)), EmbeddedResourceLoader.GetInt(115830), EmbeddedResourceLoader.GetInt(115834) != 0);
        // The members sub-tab also resets memberListMode, so it always opens on members rather
        // than requests.
        if (tab == SecondaryResourceLoader.GetString(19452))
        {
            memberListMode = SecondaryResourceLoader.GetString(19452);
            UpdateMemberList(guildData);
            membersTabButton.SetEnabled(EmbeddedResourceLoader.GetInt(115838) != 0);
            levelTabButton.SetEnabled(EmbeddedResourceLoader.GetInt(115842) != 0);
            myInfoTabButton.SetEnabled(EmbeddedResourceLoader.GetInt(115846) != 0);
        }
        else if (tab == SecondaryResourceLoader.GetString(150271))
        {
            UpdateLevelInfo(guildData);
            membersTabButton.SetEnabled(EmbeddedResourceLoader.GetInt(115850) != 0);
            levelTabButton.SetEnabled(EmbeddedResourceLoader.GetInt(115854) != 0);
            myInfoTabButton.SetEnabled(EmbeddedResourceLoader.GetInt(115858) != 0);
        }
        else
        {
            UpdateMyInfo(guildData);
            membersTabButton.SetEnabled(EmbeddedResourceLoader.GetInt(115862) != 0);
            levelTabButton.SetEnabled(EmbeddedResourceLoader.GetInt(115866) != 0);
            myInfoTabButton.SetEnabled(EmbeddedResourceLoader.GetInt(115870) != 0);
        }
    }

    /// <summary>
    /// Join flow for a guild chosen elsewhere. A player already holding guildData gets a message
    /// only. Otherwise a confirm naming displayName leads to a join request keyed by guildName. On
    /// success the join status picks the message and the stored rank. The guild id becomes
    /// guildName either way, but the socket subscribes only for the matching status. Closing the
    /// message runs ResetGuildData, which reloads status.
    /// </summary>
    public virtual void ShowNotice(string guildName, string displayName)
    {
        if (guildData != null)
        {
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(150748), new string[EmbeddedResourceLoader.GetInt(115874)], null);
        }
        else
        {
            string[] joinArgs = new string[EmbeddedResourceLoader.GetInt(115878)];
            joinArgs[EmbeddedResourceLoader.GetInt(115882)] = displayName;
            DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(150787), joinArgs, new VoidCallback(() =>
            {
                DFOverlay.GetInstance().HidePopup();
                DFOverlay.GetInstance().ShowLoading();
                DFNetwork.GetInstance().RequestLocaleCoroutine(guildName, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
                {
                    DFOverlay.GetInstance().HideLoading();
                    if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(116866))
                    {
                        DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(116870)], null);
                    }
                    else
                    {
                        string joinStatus = null;
                        if (response != null && response.ContainsKey(SecondaryResourceLoader.GetString(151819)))
                            joinStatus = response[SecondaryResourceLoader.GetString(151819)] as string;
                        string messageKey = SecondaryResourceLoader.GetString(151832);
                        if (joinStatus == SecondaryResourceLoader.GetString(151883))
                            messageKey = SecondaryResourceLoader.GetString(151900);
                        DFOverlay.GetInstance().PlaySuccessEffect();
                        DFOverlay.GetInstance().ShowMessage(messageKey, new string[EmbeddedResourceLoader.GetInt(116874)], new VoidCallback(ResetGuildData));
                        PlayerProgress.Instance().SetGuildId(guildName);
                        PlayerProgress.Instance().SetGuildRank(!(joinStatus == SecondaryResourceLoader.GetString(151883)) ? SecondaryResourceLoader.GetString(145845) : SecondaryResourceLoader.GetString(151399));
                        if (joinStatus == SecondaryResourceLoader.GetString(151883))
                            DFNetwork.GetInstance().EmitSocketEventC(guildName);
                    }
                }));
            }), null);
        }
    }

    /// <summary>
    /// Claims the guild bonus; HandleMemberResponse hides the loading overlay and patches the bonus
    /// block.
    /// </summary>
    private void RequestGuildBonus()
    {
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestGuildBonusCoroutine(DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(HandleMemberResponse));
    }

    /// <summary>
    /// Asks for confirmation with the guild name as argument, null when unknown. Confirming runs
    /// RequestGuildRefresh, whose handler clears all guild state.
    /// </summary>
    private void ConfirmLeave()
    {
        string guildName = null;
        if (guildData != null && guildData.ContainsKey(SecondaryResourceLoader.GetString(1837)))
            guildName = guildData[SecondaryResourceLoader.GetString(1837)] as string;
        string[] leaveArgs = new string[EmbeddedResourceLoader.GetInt(115886)];
        leaveArgs[EmbeddedResourceLoader.GetInt(115890)] = guildName;
        DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(150838), leaveArgs, new VoidCallback(RequestGuildRefresh), null);
    }

    /// <summary>
    /// The guild id is converted with DefaultOptions.ToInt before sending. This request passes
    /// EXCEPTION_CB, unlike the other calls here. On success HandleLobbyResponse passes the guild
    /// parsed by DataManager to the lobby.
    /// </summary>
    public virtual void RequestGuildJoin(string guildId)
    {
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestTargetCoroutine(DefaultOptions.ToInt(guildId), DFNetwork.EXCEPTION_CB, new ErrorCallback(HandleLobbyResponse));
    }

    /// <summary>
    /// Validates and sends a donation; it is also reached from the keyboard's done event. An amount
    /// at or below a loaded minimum shows one message, and an amount above current gold another:
    /// with 1000 gold, typing 1500 gets the second. The amount is parsed with DefaultOptions.ToInt
    /// from the shown text. A valid amount goes through a confirm before the request.
    /// </summary>
    private void SubmitDonation()
    {
        DFOverlay.GetInstance().CloseKeyboard();
        donatePanel.SetVisible(EmbeddedResourceLoader.GetInt(115894) != 0);
        DFOverlay.GetInstance().SetDimAlpha(EmbeddedResourceLoader.GetInt(115898));
        int amount = DefaultOptions.ToInt(donateAmountText.GetText());
        if (amount <= EmbeddedResourceLoader.GetInt(115902))
        {
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(150889), new string[EmbeddedResourceLoader.GetInt(115906)], new VoidCallback(OnDonateFailed));
        }
        else if (amount > PlayerProgress.Instance().GetGold())
        {
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(150924), new string[EmbeddedResourceLoader.GetInt(115910)], new VoidCallback(OnDonateCancelled));
        }
        else
        {
            string[] donateArgs = new string[EmbeddedResourceLoader.GetInt(115914)];
            donateArgs[EmbeddedResourceLoader.GetInt(115918)] = amount.ToString();
            DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(150963), donateArgs, new VoidCallback(() =>
            {
                DFOverlay.GetInstance().HidePopup();
                DFOverlay.GetInstance().ShowLoading();
                DFNetwork.GetInstance().RequestDonateCoroutine(amount, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
                {
                    DFOverlay.GetInstance().HideLoading();
                    if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(116878))
                    {
                        DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(116882)], new VoidCallback(OnDonateClosed));
                    }
                    else
                    {
                        // The donation is added to the guild experience field locally, so 300
                        // stored plus 50 gives 350. Both branches store an int, which lets
                        // RuntimeServices.UnboxInt32 below succeed.
                        if (guildData == null)
                            guildData = new Dictionary<string, object>();
                        if (guildData.ContainsKey(SecondaryResourceLoader.GetString(150288)))
                            guildData[SecondaryResourceLoader.GetString(150288)] = DefaultOptions.ToInt(guildData[SecondaryResourceLoader.GetString(150288)]) + amount;
                        else
                            guildData[SecondaryResourceLoader.GetString(150288)] = amount;
                        // The caller's own entry is found by comparing names with the profile
                        // name, and its contribution is replaced by the server total. The loop
                        // stops at the first match.
                        if (response.ContainsKey(SecondaryResourceLoader.GetString(145645)))
                        {
                            for (int index = EmbeddedResourceLoader.GetInt(116886); index < members.Count; index += EmbeddedResourceLoader.GetInt(116890))
                            {
                                if (members[index] != null && members[index].ContainsKey(SecondaryResourceLoader.GetString(1837)) && (members[index][SecondaryResourceLoader.GetString(1837)] as string) == PlayerProgress.Instance().GetProfile().GetName())
                                {
                                    members[index][SecondaryResourceLoader.GetString(145645)] = DefaultOptions.ToInt(response[SecondaryResourceLoader.GetString(145645)]);
                                    break;
                                }
                            }
                        }
                        SaveCache.Store(RuntimeServices.UnboxInt32(guildData[SecondaryResourceLoader.GetString(150288)]));
                        PlayerProgress.Instance().ApplyResponse(response);
                        RefreshHeader();
                        DFOverlay.GetInstance().PlaySuccessEffect();
                        // The success message closes into OnLevelUpDone, which refreshes the level
                        // view through AnimateLevelUp.
                        DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(151951), new string[EmbeddedResourceLoader.GetInt(116894)], new VoidCallback(OnLevelUpDone));
                    }
                }));
            }), new VoidCallback(OnDonateAborted));
        }
    }

    /// <summary>
    /// Level-up flow. Experience below the GameConfig cost shows a message and stops, e.g.
    /// experience 400 against cost 500. Otherwise a confirm names the cost and the request follows.
    /// The response overwrites level and experience, and both views re-render. The popup's
    /// arguments come from the level captured before the request, shifted by loaded offsets, with
    /// member caps for the old and the next level.
    /// </summary>
    private void ConfirmLevelUp()
    {
        int level = EmbeddedResourceLoader.GetInt(115922);
        if (guildData != null && guildData.ContainsKey(SecondaryResourceLoader.GetString(13903)))
            level = DefaultOptions.ToInt(guildData[SecondaryResourceLoader.GetString(13903)]);
        int exp = EmbeddedResourceLoader.GetInt(115926);
        if (guildData != null && guildData.ContainsKey(SecondaryResourceLoader.GetString(150288)))
            exp = DefaultOptions.ToInt(guildData[SecondaryResourceLoader.GetString(150288)]);
        int cost = GameConfig.Instance().GetLevelUpCost(level);
        if (exp < cost)
        {
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(150924), new string[EmbeddedResourceLoader.GetInt(115930)], null);
        }
        else
        {
            string[] costArgs = new string[EmbeddedResourceLoader.GetInt(115934)];
            costArgs[EmbeddedResourceLoader.GetInt(115938)] = cost.ToString();
            DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(143474), costArgs, new VoidCallback(() =>
            {
                DFOverlay.GetInstance().HidePopup();
                DFOverlay.GetInstance().ShowLoading();
                DFNetwork.GetInstance().RequestUserRefreshCoroutine(DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
                {
                    DFOverlay.GetInstance().HideLoading();
                    if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(116898))
                    {
                        DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(116902)], null);
                    }
                    else
                    {
                        if (guildData == null)
                            guildData = new Dictionary<string, object>();
                        if (response.ContainsKey(SecondaryResourceLoader.GetString(13903)))
                            guildData[SecondaryResourceLoader.GetString(13903)] = DefaultOptions.ToInt(response[SecondaryResourceLoader.GetString(13903)]);
                        if (response.ContainsKey(SecondaryResourceLoader.GetString(150288)))
                            guildData[SecondaryResourceLoader.GetString(150288)] = DefaultOptions.ToInt(response[SecondaryResourceLoader.GetString(150288)]);
                        SaveCache.Store(RuntimeServices.UnboxInt32(guildData[SecondaryResourceLoader.GetString(150288)]));
                        UpdateLevelInfo(guildData);
                        UpdateGuildInfo(guildData);
                        DFOverlay.GetInstance().PlaySuccessEffect();
                        string[] levelUpArgs = new string[EmbeddedResourceLoader.GetInt(116906)];
                        levelUpArgs[EmbeddedResourceLoader.GetInt(116910)] = (level + EmbeddedResourceLoader.GetInt(116914)).ToString();
                        levelUpArgs[EmbeddedResourceLoader.GetInt(116918)] = (level + EmbeddedResourceLoader.GetInt(116922)).ToString();
                        levelUpArgs[EmbeddedResourceLoader.GetInt(116926)] = GameConfig.Instance().GetMaxMembers(level).ToString();
                        levelUpArgs[EmbeddedResourceLoader.GetInt(116930)] = GameConfig.Instance().GetMaxMembers(level + EmbeddedResourceLoader.GetInt(116934)).ToString();
                        DFOverlay.GetInstance().ShowLevelUpMessage(SecondaryResourceLoader.GetString(152008), levelUpArgs, null);
                    }
                }));
            }), null);
        }
    }

    /// <summary>
    /// Sends text to one member and shows the resulting rewards. The popup message is formatted
    /// before the request from a localized format, with a resource string and the member's name as
    /// arguments. The member id is read with an as-cast, so a non-string id is sent as null;
    /// ConfirmRankChange coerces ids instead.
    /// </summary>
    public virtual void SendMemberMessage(Dictionary<string, object> member, string text)
    {
        string memberId = null;
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(100558)))
            memberId = member[SecondaryResourceLoader.GetString(100558)] as string;
        string memberName = null;
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(1837)))
            memberName = member[SecondaryResourceLoader.GetString(1837)] as string;
        string format = LocaleSettings.Instance().Localize(SecondaryResourceLoader.GetString(151020));
        object[] formatArgs = new object[EmbeddedResourceLoader.GetInt(115942)];
        formatArgs[EmbeddedResourceLoader.GetInt(115946)] = SecondaryResourceLoader.GetString(127618);
        formatArgs[EmbeddedResourceLoader.GetInt(115950)] = memberName;
        string message = string.Format(format, formatArgs);
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestLocaleDetailCoroutine(memberId, text, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
        {
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(116938))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(116942)], null);
            }
            else
            {
                // On success the wallet is applied and the header refreshed. The response's update
                // list then rewrites the pending arrays on members, so CompareByRequests and the
                // badge flag see the new state.
                Dictionary<string, object> rewards = null;
                if (response != null && response.ContainsKey(SecondaryResourceLoader.GetString(98448)))
                    rewards = response[SecondaryResourceLoader.GetString(98448)] as Dictionary<string, object>;
                PlayerProgress.Instance().ApplyResponse(response);
                RefreshHeader();
                bool hasRequests = EmbeddedResourceLoader.GetInt(116946) != 0;
                Dictionary<string, object>[] updates = null;
                if (response != null && response.ContainsKey(SecondaryResourceLoader.GetString(152065)))
                {
                    updates = response[SecondaryResourceLoader.GetString(152065)] as Dictionary<string, object>[];
                    if (updates != null)
                    {
                        // For each update with a non-zero id, the member whose id matches is
                        // found. Both ids pass through DefaultOptions.ToInt, so "17" and 17 match.
                        // That member's pending array is replaced, null included. hasRequests
                        // switches to a loaded flag when any replaced array is non-empty. Only
                        // members are scanned, not requests.
                        int updateIndex = EmbeddedResourceLoader.GetInt(116950);
                        while (updateIndex < updates.Length)
                        {
                            int updateId = EmbeddedResourceLoader.GetInt(116954);
                            if (updates[updateIndex] != null && updates[updateIndex].ContainsKey(SecondaryResourceLoader.GetString(100558)))
                                updateId = DefaultOptions.ToInt(updates[updateIndex][SecondaryResourceLoader.GetString(100558)]);
                            if (updateId != 0)
                            {
                                string[] pending = null;
                                if (updates[updateIndex].ContainsKey(SecondaryResourceLoader.GetString(146068)))
                                    pending = updates[updateIndex][SecondaryResourceLoader.GetString(146068)] as string[];
                                int memberIndex = EmbeddedResourceLoader.GetInt(116958);
                                while (memberIndex < members.Count)
                                {
                                    Dictionary<string, object> entry = members[memberIndex];
                                    if (entry != null && entry.ContainsKey(SecondaryResourceLoader.GetString(100558)) && DefaultOptions.ToInt(entry[SecondaryResourceLoader.GetString(100558)]) == updateId)
                                    {
                                        entry[SecondaryResourceLoader.GetString(146068)] = pending;
                                        if (pending != null && pending.Length > EmbeddedResourceLoader.GetInt(116962))
                                            hasRequests = EmbeddedResourceLoader.GetInt(116966) != 0;
                                        break;
                                    }
                                    memberIndex += EmbeddedResourceLoader.GetInt(116970);
                                }
                            }
                            updateIndex += EmbeddedResourceLoader.GetInt(116974);
                        }
                    }
                }
                // The pending flag goes to PlayerProgress, and the list is re-rendered and
                // re-sorted before the rewards popup opens.
                PlayerProgress.Instance().SetHasRequests(hasRequests);
                UpdateMemberList(guildData);
                DFOverlay.GetInstance().ShowRewards(rewards, message, null);
            }
        }));
    }

    /// <summary>
    /// Opens a text input; the entered text goes to RequestRename, which runs the keyword guild
    /// lookup and shows its results.
    /// </summary>
    private void PromptGuildSearch()
    {
        DFOverlay.GetInstance().ShowTextInput(SecondaryResourceLoader.GetString(151069), new TextInputCallback(RequestRename));
    }

    /// <summary>
    /// Approves a join request after confirmation; an entry without an id only gets a message. On
    /// success the entry gets the default member rank string and moves from requests to members,
    /// and the count field becomes members.Count. Both views then re-render.
    /// </summary>
    public virtual void OnInviteRequest(Dictionary<string, object> request)
    {
        string memberName = null;
        string memberId = null;
        if (request != null && request.ContainsKey(SecondaryResourceLoader.GetString(1837)))
            memberName = request[SecondaryResourceLoader.GetString(1837)] as string;
        if (request != null && request.ContainsKey(SecondaryResourceLoader.GetString(100558)))
            memberId = request[SecondaryResourceLoader.GetString(100558)] as string;
        if (memberId == null)
        {
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(17793), new string[EmbeddedResourceLoader.GetInt(115954)], null);
        }
        else
        {
            string[] acceptArgs = new string[EmbeddedResourceLoader.GetInt(115958)];
            acceptArgs[EmbeddedResourceLoader.GetInt(115962)] = memberName;
            DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(151134), acceptArgs, new VoidCallback(() =>
            {
                DFOverlay.GetInstance().HidePopup();
                DFOverlay.GetInstance().ShowLoading();
                DFNetwork.GetInstance().RequestAcceptMemberCoroutine(memberId, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
                {
                    DFOverlay.GetInstance().HideLoading();
                    if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(116998))
                    {
                        DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(117002)], null);
                    }
                    else
                    {
                        if (guildData == null)
                            guildData = new Dictionary<string, object>();
                        request[SecondaryResourceLoader.GetString(145628)] = SecondaryResourceLoader.GetString(151399);
                        // List.Remove compares dictionaries by reference, so request must be the
                        // same object held in requests, as passed from a member slot.
                        requests.Remove(request);
                        members.Add(request);
                        guildData[SecondaryResourceLoader.GetString(134411)] = members.Count;
                        UpdateMemberList(guildData);
                        UpdateGuildInfo(guildData);
                        DFOverlay.GetInstance().PlaySuccessEffect();
                        string[] doneArgs = new string[EmbeddedResourceLoader.GetInt(117006)];
                        doneArgs[EmbeddedResourceLoader.GetInt(117010)] = memberName;
                        DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(152096), doneArgs, null);
                    }
                }));
            }), null);
        }
    }

    /// <summary>
    /// Rejects a join request after confirmation. On success the same dictionary object is removed
    /// from requests and the list re-renders; guildData and the member count are left as they are.
    /// </summary>
    public virtual void OnKickRequest(Dictionary<string, object> request)
    {
        string memberName = null;
        string memberId = null;
        if (request != null && request.ContainsKey(SecondaryResourceLoader.GetString(1837)))
            memberName = request[SecondaryResourceLoader.GetString(1837)] as string;
        if (request != null && request.ContainsKey(SecondaryResourceLoader.GetString(100558)))
            memberId = request[SecondaryResourceLoader.GetString(100558)] as string;
        if (memberId == null)
        {
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(17793), new string[EmbeddedResourceLoader.GetInt(115966)], null);
        }
        else
        {
            string[] rejectArgs = new string[EmbeddedResourceLoader.GetInt(115970)];
            rejectArgs[EmbeddedResourceLoader.GetInt(115974)] = memberName;
            DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(151211), rejectArgs, new VoidCallback(() =>
            {
                DFOverlay.GetInstance().HidePopup();
                DFOverlay.GetInstance().ShowLoading();
                DFNetwork.GetInstance().RequestRejectMemberCoroutine(memberId, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
                {
                    DFOverlay.GetInstance().HideLoading();
                    if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(117014))
                    {
                        DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(117018)], null);
                    }
                    else
                    {
                        requests.Remove(request);
                        UpdateMemberList(guildData);
                        string[] doneArgs = new string[EmbeddedResourceLoader.GetInt(117022)];
                        doneArgs[EmbeddedResourceLoader.GetInt(117026)] = memberName;
                        DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(152151), doneArgs, null);
                    }
                }));
            }), null);
        }
    }

    /// <summary>
    /// Rank-change confirmation. The id is coerced to a string so numeric ids work. The rank
    /// panel's visibility and the overlay dim are set first. The confirm shows the member name and
    /// the localized selectedRank; promoting to the master string asks a second time. The decline
    /// and error callbacks restore the rank panel through OnInviteFailed, OnKickFailed or
    /// OnMemberFetchFailed.
    /// </summary>
    private void ConfirmRankChange(Dictionary<string, object> member)
    {
        string memberId = null;
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(100558)))
        {
            object idValue = member[SecondaryResourceLoader.GetString(100558)];
            if (!(idValue is string))
                idValue = RuntimeServices.Coerce(idValue, typeof(string));
            memberId = (string)idValue;
        }
        string memberName = null;
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(1837)))
            memberName = member[SecondaryResourceLoader.GetString(1837)] as string;
        rankPanel.SetVisible(EmbeddedResourceLoader.GetInt(115978) != 0);
        DFOverlay.GetInstance().SetDimAlpha(EmbeddedResourceLoader.GetInt(115982));
        if (memberId == null)
        {
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(17793), new string[EmbeddedResourceLoader.GetInt(115986)], new VoidCallback(OnMemberFetchFailed));
        }
        else
        {
            string[] rankArgs = new string[EmbeddedResourceLoader.GetInt(115990)];
            rankArgs[EmbeddedResourceLoader.GetInt(115994)] = memberName;
            rankArgs[EmbeddedResourceLoader.GetInt(115998)] = LocaleSettings.Instance().Localize(SecondaryResourceLoader.GetString(145728) + selectedRank);
            DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(151288), rankArgs, new VoidCallback(() =>
            {
                DFOverlay.GetInstance().HidePopup();
                if (selectedRank == SecondaryResourceLoader.GetString(140867))
                {
                    DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(152206), new string[EmbeddedResourceLoader.GetInt(117030)], new VoidCallback(() =>
                    {
                        DFOverlay.GetInstance().HidePopup();
                        SendRankChange(member);
                    }), new VoidCallback(OnInviteFailed));
                }
                else
                {
                    SendRankChange(member);
                }
            }), new VoidCallback(OnKickFailed));
        }
    }

    /// <summary>
    /// Sends selectedRank for the member. The response may carry the caller's own new rank, for
    /// example after handing over the master role. In that case guildData's rank, isMaster,
    /// isOfficer and the caller's own entry (matched by profile name) are updated. ReadPermissions
    /// is not run again here.
    /// </summary>
    private void SendRankChange(Dictionary<string, object> member)
    {
        string memberId = null;
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(100558)))
        {
            object idValue = member[SecondaryResourceLoader.GetString(100558)];
            if (!(idValue is string))
                idValue = RuntimeServices.Coerce(idValue, typeof(string));
            memberId = (string)idValue;
        }
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestLocalePairCoroutine(memberId, selectedRank, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
        {
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(117034))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(117038)], new VoidCallback(OnRecruitFailed));
            }
            else
            {
                if (response.ContainsKey(SecondaryResourceLoader.GetString(149301)) && response[SecondaryResourceLoader.GetString(149301)] != null)
                {
                    if (guildData == null)
                        guildData = new Dictionary<string, object>();
                    string myRank = response[SecondaryResourceLoader.GetString(149301)] as string;
                    guildData[SecondaryResourceLoader.GetString(149301)] = myRank;
                    isMaster = myRank == SecondaryResourceLoader.GetString(140867);
                    isOfficer = myRank == SecondaryResourceLoader.GetString(145676);
                    for (int index = EmbeddedResourceLoader.GetInt(117042); index < members.Count; index += EmbeddedResourceLoader.GetInt(117046))
                    {
                        if (members[index].ContainsKey(SecondaryResourceLoader.GetString(1837)) && (members[index][SecondaryResourceLoader.GetString(1837)] as string) == PlayerProgress.Instance().GetProfile().GetName())
                            members[index][SecondaryResourceLoader.GetString(145628)] = myRank;
                    }
                }
                // The target entry gets selectedRank as read when the response arrives, then the
                // list re-renders. ResetAfterRecruit runs when the message closes.
                if (member != null)
                    member[SecondaryResourceLoader.GetString(145628)] = selectedRank;
                UpdateMemberList(guildData);
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(152291), new string[EmbeddedResourceLoader.GetInt(117050)], new VoidCallback(ResetAfterRecruit));
            }
        }));
    }

    /// <summary>
    /// Opens the create dialog. It resets createJoinType to the default, sets both check marks to
    /// match, and shows the cost from GameConfig. The dialog's final visibility is applied by
    /// OnLobbyReady once lobby.LoadSprites reports back.
    /// </summary>
    private void OpenCreatePanel()
    {
        createPanel.SetVisible(EmbeddedResourceLoader.GetInt(116002) != 0);
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(116006) != 0);
        createJoinType = SecondaryResourceLoader.GetString(150073);
        createOpenToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116010) != 0);
        createApprovalToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116014) != 0);
        createCostText.SetText(GameConfig.Instance().GetCreateCost().ToString());
        lobby.LoadSprites(new VoidCallback(OnLobbyReady), new AssetsLoadedCallable(OnSpritesReady));
    }

    /// <summary>
    /// Fills and opens the member detail dialog for one member: portrait, last login, level and
    /// name, rank, join date and contribution. Kick, rank-change and cheer buttons are enabled from
    /// the caller's role. Their click handlers are replaced on every call with closures over this
    /// member. Missing fields fall back to loaded defaults, the default rank string, or now for the
    /// join date.
    /// </summary>
    public virtual void ShowMemberDetail(Dictionary<string, object> member)
    {
        memberDetailPanel.SetVisible(EmbeddedResourceLoader.GetInt(116018) != 0);
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(116022) != 0);
        DFHeroPortrait portrait = (DFHeroPortrait)memberProfileBox.FindChild(SecondaryResourceLoader.GetString(1820));
        JDynamicText lastLoginText = (JDynamicText)memberProfileBox.FindByPath(SecondaryResourceLoader.GetString(151359));
        JDynamicText nameText = (JDynamicText)memberProfileBox.FindByPath(SecondaryResourceLoader.GetString(151374));
        JDynamicText rankText = (JDynamicText)memberProfileBox.FindChild(SecondaryResourceLoader.GetString(9791));
        int portraitId = EmbeddedResourceLoader.GetInt(116026);
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(135003)))
            portraitId = DefaultOptions.ToInt(member[SecondaryResourceLoader.GetString(135003)]);
        portrait.SetPortrait(portraitId);
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(145864)) && member[SecondaryResourceLoader.GetString(145864)] != null)
        {
            // The login timestamp is parsed with Convert.ToDateTime in the current culture. A
            // login 3 days 5 hours ago gives elapsed.Days 3. Above a loaded threshold the days are
            // formatted into a localized string; otherwise a second localized string is shown.
            TimeSpan elapsed = DateTime.Now - Convert.ToDateTime(member[SecondaryResourceLoader.GetString(145864)]);
            if (elapsed.Days > EmbeddedResourceLoader.GetInt(116030))
                lastLoginText.SetText(string.Format(LocaleSettings.Instance().Localize(SecondaryResourceLoader.GetString(145897)), elapsed.Days));
            else
                lastLoginText.SetText(LocaleSettings.Instance().Localize(SecondaryResourceLoader.GetString(145948)));
            lastLoginText.SetVisible(EmbeddedResourceLoader.GetInt(116034) != 0);
        }
        else
        {
            lastLoginText.SetVisible(EmbeddedResourceLoader.GetInt(116038) != 0);
        }
        int exp = EmbeddedResourceLoader.GetInt(116042);
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(100520)))
            exp = DefaultOptions.ToInt(member[SecondaryResourceLoader.GetString(100520)]);
        string memberName = null;
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(1837)))
            memberName = member[SecondaryResourceLoader.GetString(1837)] as string;
        string[] nameArgs = new string[EmbeddedResourceLoader.GetInt(116046)];
        // The level shown is GameConfig.GetLevelForExp of the member's experience plus a loaded
        // offset; the same experience field drives CompareByUserLevel.
        nameArgs[EmbeddedResourceLoader.GetInt(116050)] = (GameConfig.Instance().GetLevelForExp(exp) + EmbeddedResourceLoader.GetInt(116054)).ToString();
        nameArgs[EmbeddedResourceLoader.GetInt(116058)] = memberName;
        nameText.SetStringCode(SecondaryResourceLoader.GetString(135570), nameArgs);
        string memberRank = SecondaryResourceLoader.GetString(151399);
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(145628)))
            memberRank = member[SecondaryResourceLoader.GetString(145628)] as string;
        rankText.SetStringCode(SecondaryResourceLoader.GetString(145728) + memberRank);
        DateTime joined = DateTime.Now;
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(151412)))
            joined = Convert.ToDateTime(member[SecondaryResourceLoader.GetString(151412)]);
        int contribution = EmbeddedResourceLoader.GetInt(116062);
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(145645)))
            contribution = DefaultOptions.ToInt(member[SecondaryResourceLoader.GetString(145645)]);
        string[] joinedArgs = new string[EmbeddedResourceLoader.GetInt(116066)];
        joinedArgs[EmbeddedResourceLoader.GetInt(116070)] = joined.ToString(SecondaryResourceLoader.GetString(151496));
        joinedArgs[EmbeddedResourceLoader.GetInt(116074)] = contribution.ToString();
        memberJoinedText.SetStringCode(SecondaryResourceLoader.GetString(151443), joinedArgs);
        string memberId = null;
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(100558)))
            memberId = member[SecondaryResourceLoader.GetString(100558)] as string;
        // Kick needs master, or officer with the kick permission; rank change needs master.
        bool canKick = isMaster || (isOfficer && officerKickPermission);
        bool canChangeRank = isMaster;
        // A missing last-cheer time falls back to now shifted by a loaded number of days. Cheer is
        // allowed for a master when the seconds since the last cheer exceed a loaded threshold.
        DateTime lastCheer = DateTime.Now.AddDays(EmbeddedResourceLoader.GetInt(116078));
        if (member != null && member.ContainsKey(SecondaryResourceLoader.GetString(151517)))
            lastCheer = Convert.ToDateTime(member[SecondaryResourceLoader.GetString(151517)]);
        float elapsedSeconds = (float)(DateTime.Now - lastCheer).TotalSeconds;
        bool canCheer = isMaster && elapsedSeconds > EmbeddedResourceLoader.GetInt(116082);
        kickButton.SetEnabled(canKick);
        rankChangeButton.SetEnabled(canChangeRank);
        cheerButton.SetVisible(isMaster);
        cheerButton.SetEnabled(canCheer);
        JTimer cheerTimer = cheerButton.FindChild(SecondaryResourceLoader.GetString(95407)) as JTimer;
        // A master who cannot cheer yet gets a timer running to the last cheer plus a loaded
        // number of days, and OnCheerTimerTick resets the button when it finishes. In every other
        // case the timer is reset.
        if (!canCheer && isMaster)
        {
            cheerButton.FindChild(SecondaryResourceLoader.GetString(9791)).SetVisible(EmbeddedResourceLoader.GetInt(116086) != 0);
            cheerTimer.SetVisible(EmbeddedResourceLoader.GetInt(116090) != 0);
            cheerTimer.SetEndTime(lastCheer.AddDays(EmbeddedResourceLoader.GetInt(116094)));
            cheerTimer.SetTickCallback(new TimerCallback(OnCheerTimerTick));
        }
        else
        {
            cheerButton.FindChild(SecondaryResourceLoader.GetString(9791)).SetVisible(EmbeddedResourceLoader.GetInt(116098) != 0);
            cheerTimer.SetVisible(EmbeddedResourceLoader.GetInt(116102) != 0);
            cheerTimer.Reset();
        }
        kickButton.SetClickCallback(new VoidCallback(() =>
        {
            // Kick click handler. The detail dialog's visibility is set first; a missing id shows
            // a message that returns through ShowAfterLoad.
            memberDetailPanel.SetVisible(EmbeddedResourceLoader.GetInt(117066) != 0);
            if (memberId == null)
            {
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(17793), new string[EmbeddedResourceLoader.GetInt(117070)], new VoidCallback(ShowAfterLoad));
            }
            else
            {
                DFOverlay.GetInstance().SetDimAlpha(EmbeddedResourceLoader.GetInt(117074));
                string[] kickArgs = new string[EmbeddedResourceLoader.GetInt(117078)];
                kickArgs[EmbeddedResourceLoader.GetInt(117082)] = memberName;
                DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(152506), kickArgs, new VoidCallback(() =>
                {
                    DFOverlay.GetInstance().HidePopup();
                    DFOverlay.GetInstance().ShowLoading();
                    DFNetwork.GetInstance().RequestLocaleTitleCoroutine(memberId, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
                    {
                        DFOverlay.GetInstance().HideLoading();
                        if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(117054))
                        {
                            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(117058)], new VoidCallback(ShowEventPanel));
                        }
                        else
                        {
                            if (guildData == null)
                                guildData = new Dictionary<string, object>();
                            // The member is removed by reference and the count field becomes
                            // members.Count. The socket event is built as a prefix string, the
                            // member id and a suffix string.
                            members.Remove(member);
                            guildData[SecondaryResourceLoader.GetString(134411)] = members.Count;
                            UpdateGuildInfo(guildData);
                            UpdateMemberList(guildData);
                            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(152362), new string[EmbeddedResourceLoader.GetInt(117062)], new VoidCallback(RefreshEvents));
                            DFNetwork.GetInstance().EmitSocketEventE(SecondaryResourceLoader.GetString(152419) + memberId + SecondaryResourceLoader.GetString(108672));
                        }
                    }));
                }), new VoidCallback(OnEventLeaveFailed));
            }
        }));
        rankChangeButton.SetClickCallback(new VoidCallback(() =>
        {
            // selectedRank is seeded with the rank shown in this dialog, so the rank panel opens
            // with the member's current rank checked.
            selectedRank = memberRank;
            OpenRankPanel(member);
        }));
        cheerButton.SetClickCallback(new VoidCallback(() =>
        {
            if (memberId == null)
            {
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(17793), new string[EmbeddedResourceLoader.GetInt(117114)], new VoidCallback(CloseEventOverlay));
            }
            else
            {
                DFOverlay.GetInstance().SetDimAlpha(EmbeddedResourceLoader.GetInt(117118));
                string[] cheerArgs = new string[EmbeddedResourceLoader.GetInt(117122)];
                cheerArgs[EmbeddedResourceLoader.GetInt(117126)] = memberName;
                DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(152616), cheerArgs, new VoidCallback(() =>
                {
                    DFOverlay.GetInstance().HidePopup();
                    DFOverlay.GetInstance().ShowLoading();
                    DFNetwork.GetInstance().RequestLocaleCodeCoroutine(memberId, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
                    {
                        DFOverlay.GetInstance().HideLoading();
                        if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(117102))
                        {
                            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(117106)], new VoidCallback(ResetEventView));
                        }
                        else
                        {
                            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(152557), new string[EmbeddedResourceLoader.GetInt(117110)], new VoidCallback(() =>
                            {
                                DFOverlay.GetInstance().ClearDim();
                                DFOverlay.GetInstance().RestoreInput();
                                // The cheer time is stored as DateTime.Now.ToString(), which the
                                // next ShowMemberDetail parses back with Convert.ToDateTime. The
                                // timer restarts from now and the button's enabled state comes
                                // from a loaded flag.
                                member[SecondaryResourceLoader.GetString(151517)] = DateTime.Now.ToString();
                                cheerButton.FindChild(SecondaryResourceLoader.GetString(9791)).SetVisible(EmbeddedResourceLoader.GetInt(117086) != 0);
                                cheerTimer.SetVisible(EmbeddedResourceLoader.GetInt(117090) != 0);
                                cheerTimer.SetEndTime(DateTime.Now.AddDays(EmbeddedResourceLoader.GetInt(117094)));
                                cheerButton.SetEnabled(EmbeddedResourceLoader.GetInt(117098) != 0);
                            }));
                        }
                    }));
                }), new VoidCallback(OnFilterFailed));
            }
        }));
        // Sprite loading reports back to ShowEventReady, which applies the dialog's visibility,
        // and to OnSpritesReadyAlt, which restores input.
        lobby.LoadSprites(new VoidCallback(ShowEventReady), new AssetsLoadedCallable(OnSpritesReadyAlt));
    }

    /// <summary>
    /// Tick callback of the cheer timer. When the timer reports finished, it restores the label's
    /// visibility, hides and resets the timer, and sets the cheer button's enabled state from a
    /// loaded flag; other ticks do nothing.
    /// </summary>
    private void OnCheerTimerTick(float remaining, bool finished)
    {
        if (finished)
        {
            JTimer timer = cheerButton.FindChild(SecondaryResourceLoader.GetString(95407)) as JTimer;
            cheerButton.FindChild(SecondaryResourceLoader.GetString(9791)).SetVisible(EmbeddedResourceLoader.GetInt(116106) != 0);
            timer.SetVisible(EmbeddedResourceLoader.GetInt(116110) != 0);
            timer.Reset();
            cheerButton.SetEnabled(EmbeddedResourceLoader.GetInt(116114) != 0);
        }
    }

    /// <summary>
    /// RefreshRankToggles runs before the panel opens, so the check marks match the seeded
    /// selectedRank. The confirm handler is rebound each time to capture this member.
    /// </summary>
    private void OpenRankPanel(Dictionary<string, object> member)
    {
        RefreshRankToggles();
        memberDetailPanel.SetVisible(EmbeddedResourceLoader.GetInt(116118) != 0);
        rankPanel.SetVisible(EmbeddedResourceLoader.GetInt(116122) != 0);
        rankConfirmButton.SetClickCallback(new VoidCallback(() => ConfirmRankChange(member)));
        lobby.LoadSprites(new VoidCallback(ShowSettings), new AssetsLoadedCallable(OnSpritesNoop));
    }

    /// <summary>
    /// Shows the check mark of the rank matching selectedRank, using a separate flag per button in
    /// each branch. The final branch covers the default member rank and any unrecognized value.
    /// </summary>
    private void RefreshRankToggles()
    {
        if (selectedRank == SecondaryResourceLoader.GetString(140867))
        {
            rankMasterButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116126) != 0);
            rankOfficerButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116130) != 0);
            rankEliteButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116134) != 0);
            rankMemberButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116138) != 0);
        }
        else if (selectedRank == SecondaryResourceLoader.GetString(145676))
        {
            rankMasterButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116142) != 0);
            rankOfficerButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116146) != 0);
            rankEliteButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116150) != 0);
            rankMemberButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116154) != 0);
        }
        else if (selectedRank == SecondaryResourceLoader.GetString(151546))
        {
            rankMasterButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116158) != 0);
            rankOfficerButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116162) != 0);
            rankEliteButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116166) != 0);
            rankMemberButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116170) != 0);
        }
        else
        {
            rankMasterButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116174) != 0);
            rankOfficerButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116178) != 0);
            rankEliteButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116182) != 0);
            rankMemberButton.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116186) != 0);
        }
    }

    /// <summary>
    /// UpdateSettingsView runs before the dialog opens, so it always starts from the saved settings
    /// in guildData.
    /// </summary>
    private void OpenSettingsPanel()
    {
        UpdateSettingsView(guildData);
        settingsPanel.SetVisible(EmbeddedResourceLoader.GetInt(116190) != 0);
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(116194) != 0);
        lobby.LoadSprites(new VoidCallback(ShowRoster), new AssetsLoadedCallable(OnSpritesLoaded));
    }

    /// <summary>
    /// The editor panel is used only when viewOnly is false and the caller is master; every other
    /// case uses the read-only panel. UpdateNoticeText refreshes both texts first.
    /// </summary>
    private void OpenNoticePanel(bool viewOnly)
    {
        UpdateNoticeText(guildData);
        noticeRoot.SetVisible(EmbeddedResourceLoader.GetInt(116198) != 0);
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(116202) != 0);
        if (!viewOnly && isMaster)
        {
            noticeEditPanel.SetVisible(EmbeddedResourceLoader.GetInt(116206) != 0);
            noticeViewPanel.SetVisible(EmbeddedResourceLoader.GetInt(116210) != 0);
        }
        else
        {
            noticeEditPanel.SetVisible(EmbeddedResourceLoader.GetInt(116214) != 0);
            noticeViewPanel.SetVisible(EmbeddedResourceLoader.GetInt(116218) != 0);
        }
        lobby.LoadSprites(new VoidCallback(ShowHistory), new AssetsLoadedCallable(OnSpritesLoadedHistory));
    }

    /// <summary>
    /// The amount text is reset to a string code each time the donate dialog opens; SubmitDonation
    /// later parses whatever text is shown.
    /// </summary>
    private void OpenDonatePanel()
    {
        donatePanel.SetVisible(EmbeddedResourceLoader.GetInt(116222) != 0);
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(116226) != 0);
        donateAmountText.SetStringCode(SecondaryResourceLoader.GetString(151557));
        lobby.LoadSprites(new VoidCallback(ShowInvite), new AssetsLoadedCallable(OnSpritesInvite));
    }

    private void ShowComingSoon()
    {
        DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(151610), new string[EmbeddedResourceLoader.GetInt(116230)], null);
    }

    /// <summary>
    /// Clears the name field through FitInputText, then opens the name keyboard; OnGuildNameInput
    /// receives each edit and the done event.
    /// </summary>
    private void EditGuildName()
    {
        FitInputText(createNameText, EmbeddedResourceLoader.GetInt(116234), string.Empty);
        DFOverlay.GetInstance().OpenNameKeyboard(new VoidCallable(OnGuildNameInput));
    }

    /// <summary>
    /// Keyboard callback. On done it submits and reads the name back from createNameText, not from
    /// text; otherwise it redraws the typed text so long names stay visible.
    /// </summary>
    private void OnGuildNameInput(string text, bool done)
    {
        if (done)
            SubmitCreateGuild();
        else
            FitInputText(createNameText, EmbeddedResourceLoader.GetInt(116238), text);
    }

    /// <summary>
    /// Clears the amount field and opens the number keyboard, whose events go to
    /// OnDonateAmountInput.
    /// </summary>
    private void EditDonateAmount()
    {
        FitInputText(donateAmountText, EmbeddedResourceLoader.GetInt(116242), string.Empty);
        DFOverlay.GetInstance().OpenNumberKeyboard(new VoidCallable(OnDonateAmountInput));
    }

    /// <summary>
    /// On done it submits the donation, which parses donateAmountText; otherwise it redraws the
    /// typed amount.
    /// </summary>
    private void OnDonateAmountInput(string text, bool done)
    {
        if (done)
            SubmitDonation();
        else
            FitInputText(donateAmountText, EmbeddedResourceLoader.GetInt(116246), text);
    }

    /// <summary>
    /// Opens the text keyboard pre-filled with the current edit text, so editing continues from the
    /// saved or placeholder notice.
    /// </summary>
    private void EditNotice()
    {
        DFOverlay.GetInstance().OpenTextKeyboard(new VoidCallable(OnNoticeInput), noticeEditText.GetText());
    }

    /// <summary>
    /// Only intermediate edits update the text and the scroll height, scrolling to a loaded value.
    /// The done event changes nothing here; saving happens through the save button.
    /// </summary>
    private void OnNoticeInput(string text, bool done)
    {
        if (!done)
        {
            noticeEditText.SetText(text);
            noticeEditScroll.SetContentHeight(noticeEditText.MeasureText().y + EmbeddedResourceLoader.GetInt(116250));
            noticeEditScroll.OnLayoutChanged();
            noticeEditScroll.SetScrollValue(EmbeddedResourceLoader.GetInt(116254));
        }
    }

    /// <summary>
    /// Create-guild flow; it is also reached from the keyboard's done event. An empty name shows a
    /// message. Otherwise the create dialog's visibility is set, the overlay dimmed, and a confirm
    /// names the guild and the cost. A failure returns through ShowRequests, and a decline through
    /// ShowEventFlag.
    /// </summary>
    private void SubmitCreateGuild()
    {
        DFOverlay.GetInstance().CloseKeyboard();
        string guildName = createNameText.GetText();
        if (DefaultOptions.IsEmpty(guildName))
        {
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(150889), new string[EmbeddedResourceLoader.GetInt(116258)], null);
        }
        else
        {
            createPanel.SetVisible(EmbeddedResourceLoader.GetInt(116262) != 0);
            DFOverlay.GetInstance().SetDimAlpha(EmbeddedResourceLoader.GetInt(116266));
            string[] createArgs = new string[EmbeddedResourceLoader.GetInt(116270)];
            createArgs[EmbeddedResourceLoader.GetInt(116274)] = guildName;
            createArgs[EmbeddedResourceLoader.GetInt(116278)] = GameConfig.Instance().GetCreateCost().ToString();
            DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(151671), createArgs, new VoidCallback(() =>
            {
                DFOverlay.GetInstance().HidePopup();
                DFOverlay.GetInstance().ShowLoading();
                DFNetwork.GetInstance().RequestCreateGuildCoroutine(guildName, createJoinType, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
                {
                    DFOverlay.GetInstance().HideLoading();
                    if (code != EmbeddedResourceLoader.GetInt(117130) || RuntimeServices.ToBool(result))
                    {
                        DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(117134)], new VoidCallback(ShowRequests));
                        return;
                    }
                    // When the response has a guild id, it becomes PlayerProgress's guild, the
                    // caller's rank is set to the master string, and the socket joins that id. The
                    // success message then runs RequestBroadcast, which reloads the whole screen.
                    if (response.ContainsKey(SecondaryResourceLoader.GetString(134449)))
                    {
                        Debug.Log(SecondaryResourceLoader.GetString(152675) + (response[SecondaryResourceLoader.GetString(134449)] as string));
                        PlayerProgress.Instance().SetGuildId(response[SecondaryResourceLoader.GetString(134449)] as string);
                        PlayerProgress.Instance().SetGuildRank(SecondaryResourceLoader.GetString(140867));
                        DFNetwork.GetInstance().EmitSocketEventC(response[SecondaryResourceLoader.GetString(134449)] as string);
                    }
                    PlayerProgress.Instance().ApplyResponse(response);
                    DFOverlay.GetInstance().PlaySuccessEffect();
                    string[] doneArgs = new string[EmbeddedResourceLoader.GetInt(117138)];
                    doneArgs[EmbeddedResourceLoader.GetInt(117142)] = guildName;
                    DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(152704), doneArgs, new VoidCallback(RequestBroadcast));
                }));
            }), new VoidCallback(ShowEventFlag));
        }
    }

    /// <summary>
    /// Sends the settings working copy: the three permission flags in a new dictionary plus the
    /// join type. The settings dialog's visibility is set before the response arrives. On success
    /// the same dictionary object becomes guildData's permissions entry, and ReadPermissions
    /// refreshes the officer flags before the info views re-render.
    /// </summary>
    private void SaveSettings()
    {
        DFOverlay.GetInstance().CloseKeyboard();
        DFOverlay.GetInstance().SetDimAlpha(EmbeddedResourceLoader.GetInt(116282));
        DFOverlay.GetInstance().ShowLoading();
        Dictionary<string, object> settings = new Dictionary<string, object>();
        settings[SecondaryResourceLoader.GetString(150503)] = settingsApprove;
        settings[SecondaryResourceLoader.GetString(150569)] = settingsKick;
        settings[SecondaryResourceLoader.GetString(150542)] = settingsExtra;
        settingsPanel.SetVisible(EmbeddedResourceLoader.GetInt(116286) != 0);
        DFNetwork.GetInstance().RequestUserDataCoroutine(settingsJoinType, settings, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
        {
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(117146))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(117150)], new VoidCallback(ShowRosterPanel));
            }
            else
            {
                if (guildData == null)
                    guildData = new Dictionary<string, object>();
                guildData[SecondaryResourceLoader.GetString(19272)] = settingsJoinType;
                guildData[SecondaryResourceLoader.GetString(150466)] = settings;
                ReadPermissions(guildData);
                UpdateMyInfo(guildData);
                UpdateGuildInfo(guildData);
                DFOverlay.GetInstance().PlaySuccessEffect();
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(152757), new string[EmbeddedResourceLoader.GetInt(117154)], new VoidCallback(ShowNotice));
            }
        }));
    }

    /// <summary>
    /// Saves the edited notice. When it equals the stored notice, coerced to a string, no request
    /// is made and the lobby only processes its callbacks. Otherwise the request runs, and on
    /// success the stored notice and the header preview are updated.
    /// </summary>
    private void SaveNotice()
    {
        string notice = noticeEditText.GetText();
        object currentNotice = string.Empty;
        if (guildData != null && guildData.ContainsKey(SecondaryResourceLoader.GetString(146842)))
            currentNotice = guildData[SecondaryResourceLoader.GetString(146842)];
        if (!(currentNotice is string))
            currentNotice = RuntimeServices.Coerce(currentNotice, typeof(string));
        // string.Compare is culture-sensitive, so the equality test follows current-culture
        // comparison rules.
        if (string.Compare(notice, (string)currentNotice) == 0)
        {
            lobby.ProcessPendingCallbacks();
        }
        else
        {
            DFOverlay.GetInstance().CloseKeyboard();
            DFOverlay.GetInstance().SetDimAlpha(EmbeddedResourceLoader.GetInt(116290));
            DFOverlay.GetInstance().ShowLoading();
            noticeRoot.SetVisible(EmbeddedResourceLoader.GetInt(116294) != 0);
            DFNetwork.GetInstance().RequestUserKeyCoroutine(notice, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
            {
                DFOverlay.GetInstance().HideLoading();
                if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(117158))
                {
                    DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(117162)], new VoidCallback(ShowLevelUpPanel));
                }
                else
                {
                    if (guildData == null)
                        guildData = new Dictionary<string, object>();
                    guildData[SecondaryResourceLoader.GetString(146842)] = notice;
                    UpdateGuildInfo(guildData);
                    DFOverlay.GetInstance().PlaySuccessEffect();
                    DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(152757), new string[EmbeddedResourceLoader.GetInt(117166)], new VoidCallback(CloseAll));
                }
            }));
        }
    }

    /// <summary>
    /// Closes the keyboard and empties the edit text. The server is not told until SaveNotice runs,
    /// which then sends the empty string.
    /// </summary>
    private void ClearNotice()
    {
        DFOverlay.GetInstance().CloseKeyboard();
        noticeEditText.SetText(string.Empty);
    }

    /// <summary>
    /// Closing the view-only notice only lets the lobby process pending callbacks; the panel's own
    /// visibility is not set here.
    /// </summary>
    private void CloseNoticeView()
    {
        lobby.ProcessPendingCallbacks();
    }

    /// <summary>
    /// Sets the text and places it at a base position carrying the given depth. When the measured
    /// width plus loaded padding reaches the field's maximum width, the third position component is
    /// shifted by maximum minus measured width. A field 200 wide with text measuring 260 gets -60
    /// there; text that fits stays at the base position.
    /// </summary>
    private void FitInputText(JDynamicText text, float depth, string value)
    {
        float left = EmbeddedResourceLoader.GetFloat(116298);
        Vector4 basePosition = new Vector4(left, EmbeddedResourceLoader.GetInt(116302), EmbeddedResourceLoader.GetInt(116306), depth);
        text.SetText(value);
        Vector2 textSize = text.MeasureText() + new Vector2(EmbeddedResourceLoader.GetInt(116310), EmbeddedResourceLoader.GetInt(116314));
        Vector2 maxSize = text.GetMaxSize();
        if (!(textSize.x >= maxSize.x))
            text.SetPosition(basePosition);
        else
            text.SetPosition(basePosition + new Vector4(EmbeddedResourceLoader.GetInt(116318), EmbeddedResourceLoader.GetInt(116322), maxSize.x - textSize.x, EmbeddedResourceLoader.GetInt(116326)));
    }

    /// <summary>
    /// Advances the guild sort with wrap-around modulo the key count and re-renders the stored list
    /// and keyword; no new request is made.
    /// </summary>
    private void CycleGuildSort()
    {
        guildSortIndex = (guildSortIndex + EmbeddedResourceLoader.GetInt(116330)) % guildSortKeys.Length;
        ShowGuildList(guildList, searchKeyword);
    }

    /// <summary>
    /// Compares the server-order tag written when the search list was built. It returns one loaded
    /// value when a is smaller, another when a is larger, and a third when they are equal. Missing
    /// tags fall back to loaded defaults.
    /// </summary>
    private int CompareByIndex(Dictionary<string, object> a, Dictionary<string, object> b)
    {
        int valueA = EmbeddedResourceLoader.GetInt(116334);
        int valueB = EmbeddedResourceLoader.GetInt(116338);
        if (a != null && a.ContainsKey(SecondaryResourceLoader.GetString(151724)))
            valueA = DefaultOptions.ToInt(a[SecondaryResourceLoader.GetString(151724)]);
        if (b != null && b.ContainsKey(SecondaryResourceLoader.GetString(151724)))
            valueB = DefaultOptions.ToInt(b[SecondaryResourceLoader.GetString(151724)]);
        return valueA >= valueB ? (valueA <= valueB ? EmbeddedResourceLoader.GetInt(116350) : EmbeddedResourceLoader.GetInt(116346)) : EmbeddedResourceLoader.GetInt(116342);
    }

    /// <summary>
    /// Same three-way shape as CompareByIndex, on the member-count field.
    /// </summary>
    private int CompareByMemberCount(Dictionary<string, object> a, Dictionary<string, object> b)
    {
        int valueA = EmbeddedResourceLoader.GetInt(116354);
        int valueB = EmbeddedResourceLoader.GetInt(116358);
        if (a != null && a.ContainsKey(SecondaryResourceLoader.GetString(134411)))
            valueA = DefaultOptions.ToInt(a[SecondaryResourceLoader.GetString(134411)]);
        if (b != null && b.ContainsKey(SecondaryResourceLoader.GetString(134411)))
            valueB = DefaultOptions.ToInt(b[SecondaryResourceLoader.GetString(134411)]);
        return valueA >= valueB ? (valueA <= valueB ? EmbeddedResourceLoader.GetInt(116370) : EmbeddedResourceLoader.GetInt(116366)) : EmbeddedResourceLoader.GetInt(116362);
    }

    /// <summary>
    /// Same three-way shape, on the level field.
    /// </summary>
    private int CompareByLevel(Dictionary<string, object> a, Dictionary<string, object> b)
    {
        int valueA = EmbeddedResourceLoader.GetInt(116374);
        int valueB = EmbeddedResourceLoader.GetInt(116378);
        if (a != null && a.ContainsKey(SecondaryResourceLoader.GetString(13903)))
            valueA = DefaultOptions.ToInt(a[SecondaryResourceLoader.GetString(13903)]);
        if (b != null && b.ContainsKey(SecondaryResourceLoader.GetString(13903)))
            valueB = DefaultOptions.ToInt(b[SecondaryResourceLoader.GetString(13903)]);
        return valueA >= valueB ? (valueA <= valueB ? EmbeddedResourceLoader.GetInt(116390) : EmbeddedResourceLoader.GetInt(116386)) : EmbeddedResourceLoader.GetInt(116382);
    }

    /// <summary>
    /// Advances the member sort with wrap-around and re-renders; both lists are re-sorted with the
    /// new key.
    /// </summary>
    private void CycleMemberSort()
    {
        memberSortIndex = (memberSortIndex + EmbeddedResourceLoader.GetInt(116394)) % memberSortKeys.Length;
        UpdateMemberList(guildData);
    }

    /// <summary>
    /// Primary key is CompareByRequests. On a tie, each rank string maps to a loaded weight for
    /// master, officer or the third rank; other ranks keep the loaded default. Equal weights then
    /// fall back to contribution.
    /// </summary>
    private int CompareByRank(Dictionary<string, object> a, Dictionary<string, object> b)
    {
        int valueA = EmbeddedResourceLoader.GetInt(116398);
        int valueB = EmbeddedResourceLoader.GetInt(116402);
        int requestOrder = CompareByRequests(a, b);
        int order;
        if (requestOrder != 0)
        {
            order = requestOrder;
        }
        else
        {
            string rank = null;
            if (a != null && a.ContainsKey(SecondaryResourceLoader.GetString(145628)))
            {
                rank = a[SecondaryResourceLoader.GetString(145628)] as string;
                if (rank == SecondaryResourceLoader.GetString(140867)) valueA = EmbeddedResourceLoader.GetInt(116406);
                else if (rank == SecondaryResourceLoader.GetString(145676)) valueA = EmbeddedResourceLoader.GetInt(116410);
                else if (rank == SecondaryResourceLoader.GetString(151546)) valueA = EmbeddedResourceLoader.GetInt(116414);
            }
            if (b != null && b.ContainsKey(SecondaryResourceLoader.GetString(145628)))
            {
                rank = b[SecondaryResourceLoader.GetString(145628)] as string;
                if (rank == SecondaryResourceLoader.GetString(140867)) valueB = EmbeddedResourceLoader.GetInt(116418);
                else if (rank == SecondaryResourceLoader.GetString(145676)) valueB = EmbeddedResourceLoader.GetInt(116422);
                else if (rank == SecondaryResourceLoader.GetString(151546)) valueB = EmbeddedResourceLoader.GetInt(116426);
            }
            if (valueA < valueB)
            {
                order = EmbeddedResourceLoader.GetInt(116430);
            }
            else if (valueA > valueB)
            {
                order = EmbeddedResourceLoader.GetInt(116434);
            }
            else
            {
                // valueA and valueB are reused for contribution, so when a side lacks the field it
                // keeps its rank weight instead of a contribution default.
                if (a != null && a.ContainsKey(SecondaryResourceLoader.GetString(145645)))
                    valueA = DefaultOptions.ToInt(a[SecondaryResourceLoader.GetString(145645)]);
                if (b != null && b.ContainsKey(SecondaryResourceLoader.GetString(145645)))
                    valueB = DefaultOptions.ToInt(b[SecondaryResourceLoader.GetString(145645)]);
                order = valueA >= valueB ? (valueA <= valueB ? EmbeddedResourceLoader.GetInt(116446) : EmbeddedResourceLoader.GetInt(116442)) : EmbeddedResourceLoader.GetInt(116438);
            }
        }
        return order;
    }

    /// <summary>
    /// CompareByRequests first, then the contribution field with the usual three-way result from
    /// loaded values.
    /// </summary>
    private int CompareByContribution(Dictionary<string, object> a, Dictionary<string, object> b)
    {
        int valueA = EmbeddedResourceLoader.GetInt(116450);
        int valueB = EmbeddedResourceLoader.GetInt(116454);
        int requestOrder = CompareByRequests(a, b);
        int order;
        if (requestOrder != 0)
        {
            order = requestOrder;
        }
        else
        {
            if (a != null && a.ContainsKey(SecondaryResourceLoader.GetString(145645)))
                valueA = DefaultOptions.ToInt(a[SecondaryResourceLoader.GetString(145645)]);
            if (b != null && b.ContainsKey(SecondaryResourceLoader.GetString(145645)))
                valueB = DefaultOptions.ToInt(b[SecondaryResourceLoader.GetString(145645)]);
            order = valueA >= valueB ? (valueA <= valueB ? EmbeddedResourceLoader.GetInt(116466) : EmbeddedResourceLoader.GetInt(116462)) : EmbeddedResourceLoader.GetInt(116458);
        }
        return order;
    }

    /// <summary>
    /// CompareByRequests first, then the experience field that ShowMemberDetail turns into a level.
    /// </summary>
    private int CompareByUserLevel(Dictionary<string, object> a, Dictionary<string, object> b)
    {
        int valueA = EmbeddedResourceLoader.GetInt(116470);
        int valueB = EmbeddedResourceLoader.GetInt(116474);
        int requestOrder = CompareByRequests(a, b);
        int order;
        if (requestOrder != 0)
        {
            order = requestOrder;
        }
        else
        {
            if (a != null && a.ContainsKey(SecondaryResourceLoader.GetString(100520)))
                valueA = DefaultOptions.ToInt(a[SecondaryResourceLoader.GetString(100520)]);
            if (b != null && b.ContainsKey(SecondaryResourceLoader.GetString(100520)))
                valueB = DefaultOptions.ToInt(b[SecondaryResourceLoader.GetString(100520)]);
            order = valueA >= valueB ? (valueA <= valueB ? EmbeddedResourceLoader.GetInt(116486) : EmbeddedResourceLoader.GetInt(116482)) : EmbeddedResourceLoader.GetInt(116478);
        }
        return order;
    }

    /// <summary>
    /// Ranks entries by whether their pending array is non-empty: such entries get a loaded weight
    /// and the rest keep a loaded default. Used as the first key in all three member comparers, so
    /// entries with pending items form one group at the head or tail of the list.
    /// </summary>
    private int CompareByRequests(Dictionary<string, object> a, Dictionary<string, object> b)
    {
        int valueA = EmbeddedResourceLoader.GetInt(116490);
        int valueB = EmbeddedResourceLoader.GetInt(116494);
        string[] pending = null;
        if (a != null && a.ContainsKey(SecondaryResourceLoader.GetString(146068)))
        {
            pending = a[SecondaryResourceLoader.GetString(146068)] as string[];
            if (pending != null && pending.Length > EmbeddedResourceLoader.GetInt(116498))
                valueA = EmbeddedResourceLoader.GetInt(116502);
        }
        if (b != null && b.ContainsKey(SecondaryResourceLoader.GetString(146068)))
        {
            pending = b[SecondaryResourceLoader.GetString(146068)] as string[];
            if (pending != null && pending.Length > EmbeddedResourceLoader.GetInt(116506))
                valueB = EmbeddedResourceLoader.GetInt(116510);
        }
        return valueA >= valueB ? (valueA <= valueB ? EmbeddedResourceLoader.GetInt(116522) : EmbeddedResourceLoader.GetInt(116518)) : EmbeddedResourceLoader.GetInt(116514);
    }

    /// <summary>
    /// Resets all three officer permissions to loaded defaults before reading, so data without a
    /// permissions dictionary replaces the old values instead of keeping them. Called from
    /// ApplyGuildData and after a successful settings save.
    /// </summary>
    private void ReadPermissions(Dictionary<string, object> data)
    {
        Dictionary<string, object> permissions = null;
        if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(150466)))
            permissions = data[SecondaryResourceLoader.GetString(150466)] as Dictionary<string, object>;
        officerKickPermission = EmbeddedResourceLoader.GetInt(116526) != 0;
        officerApprovePermission = EmbeddedResourceLoader.GetInt(116530) != 0;
        officerExtraPermission = EmbeddedResourceLoader.GetInt(116534) != 0;
        if (permissions != null)
        {
            if (permissions.ContainsKey(SecondaryResourceLoader.GetString(150569)))
                officerKickPermission = DefaultOptions.ToBool(permissions[SecondaryResourceLoader.GetString(150569)]);
            if (permissions.ContainsKey(SecondaryResourceLoader.GetString(150503)))
                officerApprovePermission = DefaultOptions.ToBool(permissions[SecondaryResourceLoader.GetString(150503)]);
            if (permissions.ContainsKey(SecondaryResourceLoader.GetString(150542)))
                officerExtraPermission = DefaultOptions.ToBool(permissions[SecondaryResourceLoader.GetString(150542)]);
        }
    }

    /// <summary>
    /// Lets the lobby process pending callbacks only while the header close button is visible;
    /// otherwise it does nothing.
    /// </summary>
    public virtual void CheckCloseRequest()
    {
        if (ObjectUtil.IsVisible(closeButton))
            lobby.ProcessPendingCallbacks();
    }

    /// <summary>
    /// Sets mainRoot's visibility from a loaded flag whenever the panel is shown.
    /// </summary>
    public override void OnShow()
    {
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(116538) != 0);
    }

    /// <summary>
    /// Sets mainRoot's visibility from a loaded flag; Reload calls this too.
    /// </summary>
    public virtual void OnHide()
    {
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(116542) != 0);
    }

    internal void ShowSearchTab()
    {
        SwitchMainTab(SecondaryResourceLoader.GetString(150739));
    }

    /// <summary>
    /// Passes a loaded flag as viewOnly, so whether the button opens the editor is decided by that
    /// flag together with isMaster.
    /// </summary>
    internal void ToggleSortPanel()
    {
        OpenNoticePanel(EmbeddedResourceLoader.GetInt(116546) != 0);
    }

    internal void ShowMemberTab()
    {
        SwitchSubTab(SecondaryResourceLoader.GetString(19452));
    }

    /// <summary>
    /// Passes a string that is neither the members nor the level string, so SwitchSubTab shows the
    /// personal-info panel.
    /// </summary>
    internal void ShowEventTab()
    {
        SwitchSubTab(SecondaryResourceLoader.GetString(151735));
    }

    internal void ShowRecruitTab()
    {
        SwitchSubTab(SecondaryResourceLoader.GetString(150271));
    }

    /// <summary>
    /// Switches to members mode only when the requests mode is active, so repeated taps do not
    /// re-render.
    /// </summary>
    internal void PrevSortKey()
    {
        if (memberListMode == SecondaryResourceLoader.GetString(151744))
        {
            memberListMode = SecondaryResourceLoader.GetString(19452);
            UpdateMemberList(guildData);
        }
    }

    /// <summary>
    /// Switches to requests mode only from members mode, then re-renders so the pool shows
    /// requests.
    /// </summary>
    internal void NextSortKey()
    {
        if (memberListMode == SecondaryResourceLoader.GetString(19452))
        {
            memberListMode = SecondaryResourceLoader.GetString(151744);
            UpdateMemberList(guildData);
        }
    }

    internal void CloseInvitePanel()
    {
        lobby.ProcessPendingCallbacks();
    }

    internal void ShowDefaultTab()
    {
        SwitchMainTab(SecondaryResourceLoader.GetString(19038));
    }

    internal void ShowCreateTabAlt()
    {
        SwitchMainTab(SecondaryResourceLoader.GetString(150739));
    }

    /// <summary>
    /// Hands control to lobby.OpenGuildRanking.
    /// </summary>
    internal void CloseLobbyDialog()
    {
        lobby.OpenGuildRanking();
    }

    /// <summary>
    /// Flips createJoinType between the default and the other join type, and moves the two check
    /// marks to match.
    /// </summary>
    internal void ToggleRecruitOpen()
    {
        if (createJoinType == SecondaryResourceLoader.GetString(150073))
        {
            createJoinType = SecondaryResourceLoader.GetString(150086);
            createOpenToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116550) != 0);
            createApprovalToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116554) != 0);
        }
        else
        {
            createJoinType = SecondaryResourceLoader.GetString(150073);
            createOpenToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116558) != 0);
            createApprovalToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116562) != 0);
        }
    }

    /// <summary>
    /// Same flip as ToggleRecruitOpen, so both create toggles change the choice the same way.
    /// </summary>
    internal void ToggleRecruitClosed()
    {
        if (createJoinType == SecondaryResourceLoader.GetString(150073))
        {
            createJoinType = SecondaryResourceLoader.GetString(150086);
            createOpenToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116566) != 0);
            createApprovalToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116570) != 0);
        }
        else
        {
            createJoinType = SecondaryResourceLoader.GetString(150073);
            createOpenToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116574) != 0);
            createApprovalToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116578) != 0);
        }
    }

    internal void CloseGuildPanel()
    {
        lobby.ProcessPendingCallbacks();
    }

    internal void CloseSettings()
    {
        lobby.ProcessPendingCallbacks();
    }

    /// <summary>
    /// Sets selectedRank to the master string; the confirm step then asks twice.
    /// </summary>
    internal void FilterOnlineMembers()
    {
        selectedRank = SecondaryResourceLoader.GetString(140867);
        RefreshRankToggles();
    }

    /// <summary>
    /// Sets selectedRank to the officer string.
    /// </summary>
    internal void FilterOfficerMembers()
    {
        selectedRank = SecondaryResourceLoader.GetString(145676);
        RefreshRankToggles();
    }

    /// <summary>
    /// Sets selectedRank to the third rank string used by CompareByRank.
    /// </summary>
    internal void FilterRecruits()
    {
        selectedRank = SecondaryResourceLoader.GetString(151546);
        RefreshRankToggles();
    }

    /// <summary>
    /// Sets selectedRank to the default member rank, which RefreshRankToggles shows in its final
    /// branch.
    /// </summary>
    internal void ClearFilter()
    {
        selectedRank = SecondaryResourceLoader.GetString(151399);
        RefreshRankToggles();
    }

    /// <summary>
    /// Flips settingsJoinType and both check marks; it changes only the working copy.
    /// </summary>
    internal void ToggleInviteKind()
    {
        if (settingsJoinType == SecondaryResourceLoader.GetString(150073))
        {
            settingsJoinType = SecondaryResourceLoader.GetString(150086);
            settingsOpenToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116582) != 0);
            settingsApprovalToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116586) != 0);
        }
        else
        {
            settingsJoinType = SecondaryResourceLoader.GetString(150073);
            settingsOpenToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116590) != 0);
            settingsApprovalToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116594) != 0);
        }
    }

    /// <summary>
    /// Same flip as ToggleInviteKind, so both join-type toggles act alike.
    /// </summary>
    internal void ToggleInviteStatus()
    {
        if (settingsJoinType == SecondaryResourceLoader.GetString(150073))
        {
            settingsJoinType = SecondaryResourceLoader.GetString(150086);
            settingsOpenToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116598) != 0);
            settingsApprovalToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116602) != 0);
        }
        else
        {
            settingsJoinType = SecondaryResourceLoader.GetString(150073);
            settingsOpenToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116606) != 0);
            settingsApprovalToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(EmbeddedResourceLoader.GetInt(116610) != 0);
        }
    }

    /// <summary>
    /// The new value is whether the old flag's 0/1 form equals a loaded int, and the check mark
    /// follows the result. Saved only by SaveSettings.
    /// </summary>
    internal void ToggleOnlineFilter()
    {
        settingsApprove = (settingsApprove ? 1 : 0) == EmbeddedResourceLoader.GetInt(116614);
        approveToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(settingsApprove);
    }

    /// <summary>
    /// Same rule for settingsExtra and its check mark.
    /// </summary>
    internal void ToggleOfficerFilter()
    {
        settingsExtra = (settingsExtra ? 1 : 0) == EmbeddedResourceLoader.GetInt(116618);
        extraToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(settingsExtra);
    }

    /// <summary>
    /// Same rule for settingsKick and its check mark.
    /// </summary>
    internal void ToggleRecruitFilter()
    {
        settingsKick = (settingsKick ? 1 : 0) == EmbeddedResourceLoader.GetInt(116622);
        kickToggle.FindChild(SecondaryResourceLoader.GetString(1938)).SetVisible(settingsKick);
    }

    /// <summary>
    /// Closes the keyboard and lets the lobby process its pending callbacks.
    /// </summary>
    internal void CloseDonateDialog()
    {
        DFOverlay.GetInstance().CloseKeyboard();
        lobby.ProcessPendingCallbacks();
    }

    /// <summary>
    /// Clears the dim, shows loading and re-requests the user's status. HandleGuildResponse
    /// rebuilds the screen from the result.
    /// </summary>
    internal void ResetGuildData()
    {
        DFOverlay.GetInstance().ClearDim();
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestUserStatusCoroutine(DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(HandleGuildResponse));
    }

    /// <summary>
    /// On success the status response goes to ShowGuildRoutine, which hides loading after applying
    /// it. On failure loading is hidden here and the message returns to the lobby through
    /// ReturnToLobby.
    /// </summary>
    internal void HandleGuildResponse(object result, int code, Dictionary<string, object> response)
    {
        if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(116626))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(116630)], new VoidCallback(ReturnToLobby));
        }
        else
        {
            StartCoroutine(ShowGuildRoutine(response, EmbeddedResourceLoader.GetInt(116634) != 0));
        }
    }

    internal void ReturnToLobby()
    {
        lobby.ReloadLobby();
    }

    /// <summary>
    /// Handles the bonus claim. It applies the wallet from the response and coerces the rewards
    /// entry to a dictionary, treating an empty one as no rewards. It makes sure guildData has a
    /// bonus block, then sets the claimed flag and the count and clears the pending entry. The
    /// header re-renders before the rewards or success popup.
    /// </summary>
    internal void HandleMemberResponse(object result, int code, Dictionary<string, object> response)
    {
        DFOverlay.GetInstance().HideLoading();
        if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(116638))
        {
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(116642)], null);
        }
        else
        {
            PlayerProgress.Instance().ApplyResponse(response);
            Dictionary<string, object> rewards = null;
            if (response.ContainsKey(SecondaryResourceLoader.GetString(98448)))
            {
                object rewardValue = response[SecondaryResourceLoader.GetString(98448)];
                if (!(rewardValue is Dictionary<string, object>))
                    rewardValue = RuntimeServices.Coerce(rewardValue, typeof(Dictionary<string, object>));
                rewards = (Dictionary<string, object>)rewardValue;
            }
            List<string> rewardKeys;
            if (rewards != null)
            {
                rewardKeys = new List<string>(rewards.Keys);
                if (rewardKeys.Count == 0)
                    rewards = null;
            }
            if (guildData == null)
                guildData = new Dictionary<string, object>();
            Dictionary<string, object> bonus = null;
            if (guildData.ContainsKey(SecondaryResourceLoader.GetString(149755)))
                bonus = guildData[SecondaryResourceLoader.GetString(149755)] as Dictionary<string, object>;
            if (bonus == null)
            {
                bonus = new Dictionary<string, object>();
                guildData[SecondaryResourceLoader.GetString(149755)] = bonus;
            }
            bonus[SecondaryResourceLoader.GetString(149870)] = EmbeddedResourceLoader.GetInt(116646) != 0;
            if (response.ContainsKey(SecondaryResourceLoader.GetString(149786)))
                bonus[SecondaryResourceLoader.GetString(149786)] = DefaultOptions.ToInt(response[SecondaryResourceLoader.GetString(149786)]);
            // Setting the pending entry to null makes UpdateGuildInfo's as-cast yield null, so the
            // header shows the countdown branch again.
            bonus[SecondaryResourceLoader.GetString(149839)] = null;
            UpdateGuildInfo(guildData);
            if (rewards != null)
            {
                DFOverlay.GetInstance().ShowRewards(rewards, SecondaryResourceLoader.GetString(109138), new VoidCallback(OnMemberSaveDone));
            }
            else
            {
                DFOverlay.GetInstance().PlaySuccessEffect();
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(151765), new string[EmbeddedResourceLoader.GetInt(116650)], null);
            }
            // The bonus-available flag goes to PlayerProgress after the rewards or success popup
            // has been started.
            PlayerProgress.Instance().SetGuildBonusAvailable(EmbeddedResourceLoader.GetInt(116654) != 0);
        }
    }

    /// <summary>
    /// Closing the rewards popup clears the dim and shows the same success message as the
    /// no-rewards path.
    /// </summary>
    internal void OnMemberSaveDone()
    {
        DFOverlay.GetInstance().ClearDim();
        DFOverlay.GetInstance().PlaySuccessEffect();
        DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(151765), new string[EmbeddedResourceLoader.GetInt(116658)], null);
    }

    /// <summary>
    /// Confirm handler for leaving: hides the popup, shows loading and sends the leave request.
    /// </summary>
    internal void RequestGuildRefresh()
    {
        DFOverlay.GetInstance().HidePopup();
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestLocaleAllCoroutine(DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(HandleRefreshResponse));
    }

    /// <summary>
    /// On success the screen is rebuilt with null data and PlayerProgress's guild id and rank are
    /// cleared, with a null socket event. ShowGuildRoutine's first step only records the sub-tab
    /// and yields, so the clearing below finishes before ApplyGuildData(null) runs on a later
    /// frame.
    /// </summary>
    internal void HandleRefreshResponse(object result, int code, Dictionary<string, object> response)
    {
        if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(116662))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(116666)], null);
        }
        else
        {
            StartCoroutine(ShowGuildRoutine(null, EmbeddedResourceLoader.GetInt(116670) != 0));
            PlayerProgress.Instance().SetGuildId(null);
            PlayerProgress.Instance().SetGuildRank(null);
            DFNetwork.GetInstance().EmitSocketEventC(null);
        }
    }

    /// <summary>
    /// On success the lobby receives the guild parsed by DataManager together with the info-tab
    /// string. Loading is hidden here only on failure.
    /// </summary>
    internal void HandleLobbyResponse(object result, int code, Dictionary<string, object> response)
    {
        if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(116674))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(116678)], null);
        }
        else
        {
            lobby.HandleRequestFailure(DataManager.Instance().ParseGuild(response), SecondaryResourceLoader.GetString(19038));
        }
    }

    /// <summary>
    /// Donate error handlers set the donate dialog's visibility, restore input and clear the dim;
    /// the three variants differ only in their loaded flags.
    /// </summary>
    internal void OnDonateFailed()
    {
        donatePanel.SetVisible(EmbeddedResourceLoader.GetInt(116682) != 0);
        DFOverlay.GetInstance().RestoreInput();
        DFOverlay.GetInstance().ClearDim();
    }

    internal void OnDonateCancelled()
    {
        donatePanel.SetVisible(EmbeddedResourceLoader.GetInt(116686) != 0);
        DFOverlay.GetInstance().RestoreInput();
        DFOverlay.GetInstance().ClearDim();
    }

    internal void OnDonateClosed()
    {
        donatePanel.SetVisible(EmbeddedResourceLoader.GetInt(116690) != 0);
        DFOverlay.GetInstance().RestoreInput();
        DFOverlay.GetInstance().ClearDim();
    }

    /// <summary>
    /// After a donation, a guild at the max level gets the meter maximum set to its experience. It
    /// then processes lobby callbacks and clears the dim. AnimateLevelUp switches to the level
    /// sub-tab and refreshes after a delay.
    /// </summary>
    internal void OnLevelUpDone()
    {
        int level = EmbeddedResourceLoader.GetInt(116694);
        if (guildData != null && guildData.ContainsKey(SecondaryResourceLoader.GetString(13903)))
            level = DefaultOptions.ToInt(guildData[SecondaryResourceLoader.GetString(13903)]);
        if (level == GameConfig.Instance().GetMaxLevel())
        {
            int exp = EmbeddedResourceLoader.GetInt(116698);
            if (guildData != null && guildData.ContainsKey(SecondaryResourceLoader.GetString(150288)))
                exp = DefaultOptions.ToInt(guildData[SecondaryResourceLoader.GetString(150288)]);
            expMeter.SetMaxValue(exp);
        }
        lobby.ProcessPendingCallbacks();
        DFOverlay.GetInstance().ClearDim();
        StartCoroutine(AnimateLevelUp());
    }

    /// <summary>
    /// Donation confirm declined: sets the donate dialog's visibility, restores input and hides the
    /// popup.
    /// </summary>
    internal void OnDonateAborted()
    {
        donatePanel.SetVisible(EmbeddedResourceLoader.GetInt(116702) != 0);
        DFOverlay.GetInstance().RestoreInput();
        DFOverlay.GetInstance().HidePopup();
    }

    /// <summary>
    /// Runs the guild lookup with keyword and shows the results under a keyword header. Each result
    /// gets its array position as the index tag, as SwitchMainTab does. guildSortIndex is reset to
    /// a loaded value before rendering, so a new search does not keep the previous sort.
    /// </summary>
    internal void RequestRename(string keyword)
    {
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestOptionalNameCoroutine(keyword, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback((result, code, response) =>
        {
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(116978))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(116982)], null);
            }
            else
            {
                Dictionary<string, object>[] guilds = null;
                if (response.ContainsKey(SecondaryResourceLoader.GetString(151806)))
                    guilds = response[SecondaryResourceLoader.GetString(151806)] as Dictionary<string, object>[];
                List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
                if (guilds != null)
                {
                    for (int index = EmbeddedResourceLoader.GetInt(116986); index < guilds.Length; index += EmbeddedResourceLoader.GetInt(116990))
                    {
                        guilds[index][SecondaryResourceLoader.GetString(151724)] = index;
                        list.Add(guilds[index]);
                    }
                }
                guildSortIndex = EmbeddedResourceLoader.GetInt(116994);
                ShowGuildList(list, keyword);
            }
        }));
    }

    /// <summary>
    /// Rank dialog recovery after a missing member id: clears the dim, restores input and sets the
    /// rank panel's visibility.
    /// </summary>
    internal void OnMemberFetchFailed()
    {
        DFOverlay.GetInstance().ClearDim();
        DFOverlay.GetInstance().RestoreInput();
        rankPanel.SetVisible(EmbeddedResourceLoader.GetInt(116706) != 0);
    }

    /// <summary>
    /// Second master confirm declined: hides the popup, restores input and sets the rank panel's
    /// visibility.
    /// </summary>
    internal void OnInviteFailed()
    {
        DFOverlay.GetInstance().HidePopup();
        DFOverlay.GetInstance().RestoreInput();
        rankPanel.SetVisible(EmbeddedResourceLoader.GetInt(116710) != 0);
    }

    internal void OnKickFailed()
    {
        DFOverlay.GetInstance().HidePopup();
        DFOverlay.GetInstance().RestoreInput();
        rankPanel.SetVisible(EmbeddedResourceLoader.GetInt(116714) != 0);
    }

    /// <summary>
    /// Rank request failed: clears the dim, restores input and sets the rank panel's visibility.
    /// </summary>
    internal void OnRecruitFailed()
    {
        DFOverlay.GetInstance().ClearDim();
        DFOverlay.GetInstance().RestoreInput();
        rankPanel.SetVisible(EmbeddedResourceLoader.GetInt(116718) != 0);
    }

    /// <summary>
    /// After a successful rank change: clears the dim and asks the lobby to process pending
    /// callbacks twice in a row.
    /// </summary>
    internal void ResetAfterRecruit()
    {
        DFOverlay.GetInstance().ClearDim();
        lobby.ProcessPendingCallbacks();
        lobby.ProcessPendingCallbacks();
    }

    /// <summary>
    /// First LoadSprites callback from OpenCreatePanel: closes the keyboard and sets mainRoot and
    /// the create dialog's visibility.
    /// </summary>
    internal void OnLobbyReady()
    {
        DFOverlay.GetInstance().CloseKeyboard();
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(116722) != 0);
        createPanel.SetVisible(EmbeddedResourceLoader.GetInt(116726) != 0);
    }

    /// <summary>
    /// Asset-loaded callback from OpenCreatePanel; the loaded collections are ignored and only
    /// keyboard and input are reset.
    /// </summary>
    internal void OnSpritesReady(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
        DFOverlay.GetInstance().CloseKeyboard();
        DFOverlay.GetInstance().RestoreInput();
    }

    /// <summary>
    /// Return point after a kick attempt with no member id: clears the dim and sets the detail
    /// dialog's visibility.
    /// </summary>
    internal void ShowAfterLoad()
    {
        DFOverlay.GetInstance().ClearDim();
        memberDetailPanel.SetVisible(EmbeddedResourceLoader.GetInt(116730) != 0);
    }

    /// <summary>
    /// Kick request failed: clears the dim, sets the detail dialog's visibility and restores input.
    /// </summary>
    internal void ShowEventPanel()
    {
        DFOverlay.GetInstance().ClearDim();
        memberDetailPanel.SetVisible(EmbeddedResourceLoader.GetInt(116734) != 0);
        DFOverlay.GetInstance().RestoreInput();
    }

    /// <summary>
    /// After a successful kick: clears the dim and processes lobby callbacks.
    /// </summary>
    internal void RefreshEvents()
    {
        DFOverlay.GetInstance().ClearDim();
        lobby.ProcessPendingCallbacks();
    }

    /// <summary>
    /// Kick confirm declined: hides the popup, restores input and sets the detail dialog's
    /// visibility.
    /// </summary>
    internal void OnEventLeaveFailed()
    {
        DFOverlay.GetInstance().HidePopup();
        DFOverlay.GetInstance().RestoreInput();
        memberDetailPanel.SetVisible(EmbeddedResourceLoader.GetInt(116738) != 0);
    }

    internal void CloseEventOverlay()
    {
        DFOverlay.GetInstance().ClearDim();
    }

    internal void ResetEventView()
    {
        DFOverlay.GetInstance().ClearDim();
        DFOverlay.GetInstance().RestoreInput();
    }

    internal void OnFilterFailed()
    {
        DFOverlay.GetInstance().HidePopup();
        DFOverlay.GetInstance().RestoreInput();
    }

    /// <summary>
    /// First LoadSprites callback from ShowMemberDetail: sets mainRoot and the detail dialog's
    /// visibility.
    /// </summary>
    internal void ShowEventReady()
    {
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(116742) != 0);
        memberDetailPanel.SetVisible(EmbeddedResourceLoader.GetInt(116746) != 0);
    }

    internal void OnSpritesReadyAlt(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
        DFOverlay.GetInstance().RestoreInput();
    }

    /// <summary>
    /// First LoadSprites callback from OpenRankPanel: sets the rank and detail dialogs' visibility.
    /// </summary>
    internal void ShowSettings()
    {
        rankPanel.SetVisible(EmbeddedResourceLoader.GetInt(116750) != 0);
        memberDetailPanel.SetVisible(EmbeddedResourceLoader.GetInt(116754) != 0);
    }

    internal void OnSpritesNoop(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
    }

    /// <summary>
    /// First LoadSprites callback from OpenSettingsPanel: closes the keyboard and sets the settings
    /// dialog and mainRoot visibility.
    /// </summary>
    internal void ShowRoster()
    {
        DFOverlay.GetInstance().CloseKeyboard();
        settingsPanel.SetVisible(EmbeddedResourceLoader.GetInt(116758) != 0);
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(116762) != 0);
    }

    internal void OnSpritesLoaded(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
        DFOverlay.GetInstance().CloseKeyboard();
        DFOverlay.GetInstance().RestoreInput();
    }

    /// <summary>
    /// LoadSprites callback from OpenNoticePanel. It reloads the edit text from the stored notice,
    /// coerced to a string, so unsaved edits from an earlier opening are dropped, then sets the
    /// notice root and mainRoot visibility.
    /// </summary>
    internal void ShowHistory()
    {
        object notice = string.Empty;
        if (guildData != null && guildData.ContainsKey(SecondaryResourceLoader.GetString(146842)))
            notice = guildData[SecondaryResourceLoader.GetString(146842)];
        if (!(notice is string))
            notice = RuntimeServices.Coerce(notice, typeof(string));
        noticeEditText.SetText((string)notice);
        DFOverlay.GetInstance().CloseKeyboard();
        noticeRoot.SetVisible(EmbeddedResourceLoader.GetInt(116766) != 0);
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(116770) != 0);
    }

    /// <summary>
    /// Asset-loaded callback from OpenNoticePanel; it repeats the edit-text reload, then closes the
    /// keyboard and restores input.
    /// </summary>
    internal void OnSpritesLoadedHistory(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
        object notice = string.Empty;
        if (guildData != null && guildData.ContainsKey(SecondaryResourceLoader.GetString(146842)))
            notice = guildData[SecondaryResourceLoader.GetString(146842)];
        if (!(notice is string))
            notice = RuntimeServices.Coerce(notice, typeof(string));
        noticeEditText.SetText((string)notice);
        DFOverlay.GetInstance().CloseKeyboard();
        DFOverlay.GetInstance().RestoreInput();
    }

    /// <summary>
    /// First LoadSprites callback from OpenDonatePanel: closes the keyboard and sets the donate
    /// dialog and mainRoot visibility.
    /// </summary>
    internal void ShowInvite()
    {
        DFOverlay.GetInstance().CloseKeyboard();
        donatePanel.SetVisible(EmbeddedResourceLoader.GetInt(116774) != 0);
        mainRoot.SetVisible(EmbeddedResourceLoader.GetInt(116778) != 0);
    }

    internal void OnSpritesInvite(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
        DFOverlay.GetInstance().CloseKeyboard();
        DFOverlay.GetInstance().RestoreInput();
    }

    /// <summary>
    /// Create request failed: clears the dim, sets the create dialog's visibility and restores
    /// input, keeping the typed name.
    /// </summary>
    internal void ShowRequests()
    {
        DFOverlay.GetInstance().ClearDim();
        createPanel.SetVisible(EmbeddedResourceLoader.GetInt(116782) != 0);
        DFOverlay.GetInstance().RestoreInput();
    }

    /// <summary>
    /// After a successful create: processes lobby callbacks, clears the dim and re-requests status;
    /// HandleBroadcastResponse rebuilds the screen.
    /// </summary>
    internal void RequestBroadcast()
    {
        lobby.ProcessPendingCallbacks();
        DFOverlay.GetInstance().ClearDim();
        DFOverlay.GetInstance().ShowLoading();
        DFNetwork.GetInstance().RequestUserStatusCoroutine(DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(HandleBroadcastResponse));
    }

    /// <summary>
    /// Same success and failure split as HandleGuildResponse; the failure message returns through
    /// ReturnPanel, which reloads the lobby.
    /// </summary>
    internal void HandleBroadcastResponse(object result, int code, Dictionary<string, object> response)
    {
        if (RuntimeServices.ToBool(result) || code != EmbeddedResourceLoader.GetInt(116786))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response), new string[EmbeddedResourceLoader.GetInt(116790)], new VoidCallback(ReturnPanel));
        }
        else
        {
            StartCoroutine(ShowGuildRoutine(response, EmbeddedResourceLoader.GetInt(116794) != 0));
        }
    }

    internal void ReturnPanel()
    {
        lobby.ReloadLobby();
    }

    /// <summary>
    /// Create confirm declined: sets the create dialog's visibility, hides the popup and restores
    /// input.
    /// </summary>
    internal void ShowEventFlag()
    {
        createPanel.SetVisible(EmbeddedResourceLoader.GetInt(116798) != 0);
        DFOverlay.GetInstance().HidePopup();
        DFOverlay.GetInstance().RestoreInput();
    }

    /// <summary>
    /// Settings save failed: sets the settings dialog's visibility, restores input and clears the
    /// dim.
    /// </summary>
    internal void ShowRosterPanel()
    {
        settingsPanel.SetVisible(EmbeddedResourceLoader.GetInt(116802) != 0);
        DFOverlay.GetInstance().RestoreInput();
        DFOverlay.GetInstance().ClearDim();
    }

    /// <summary>
    /// Parameterless overload used after a successful settings save: clears the dim, restores input
    /// and processes lobby callbacks.
    /// </summary>
    internal void ShowNotice()
    {
        DFOverlay.GetInstance().ClearDim();
        DFOverlay.GetInstance().RestoreInput();
        lobby.ProcessPendingCallbacks();
    }

    /// <summary>
    /// Error callback of the notice save; it sets settingsPanel's visibility, restores input and
    /// clears the dim.
    /// </summary>
    internal void ShowLevelUpPanel()
    {
        settingsPanel.SetVisible(EmbeddedResourceLoader.GetInt(116806) != 0);
        DFOverlay.GetInstance().RestoreInput();
        DFOverlay.GetInstance().ClearDim();
    }

    /// <summary>
    /// Notice saved: clears the dim, restores input and processes lobby callbacks.
    /// </summary>
    internal void CloseAll()
    {
        DFOverlay.GetInstance().ClearDim();
        DFOverlay.GetInstance().RestoreInput();
        lobby.ProcessPendingCallbacks();
    }

    /// <summary>
    /// Forwards the member dictionary straight to ShowMemberDetail.
    /// </summary>
    public virtual void __nd1bcdeacc49f8a09eef56ce1(Dictionary<string, object> member) { ShowMemberDetail(member); }

    /// <summary>
    /// Builds the coroutine that applies a status response one frame later; keepSubTab asks it to
    /// return to the sub-tab active before the reload.
    /// </summary>
    private System.Collections.IEnumerator ShowGuildRoutine(Dictionary<string, object> response, bool keepSubTab)
    {
        return new ShowGuildGenerator(response, keepSubTab, this).GetEnumerator();
    }

    /// <summary>
    /// Builds the coroutine that shows the level sub-tab and refreshes it after a delay.
    /// </summary>
    private System.Collections.IEnumerator AnimateLevelUp()
    {
        return new AnimateLevelUpGenerator(this).GetEnumerator();
    }

    /// <summary>
    /// Generator holding the arguments for ShowGuildRoutine. Each GetEnumerator call builds a fresh
    /// enumerator over the same response and flag.
    /// </summary>
    [Serializable]
    internal sealed class ShowGuildGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal Dictionary<string, object> response;
        internal bool keepSubTab;
        internal DFGuildPanel self_;

        public ShowGuildGenerator(Dictionary<string, object> response, bool keepSubTab, DFGuildPanel self_)
        {
            this.response = response;
            this.keepSubTab = keepSubTab;
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new ShowGuildEnumerator(response, keepSubTab, self_);
        }

        [Serializable]
        internal sealed class ShowGuildEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal Dictionary<string, object> response;
            internal bool keepSubTab;
            internal DFGuildPanel self_;
            /// <summary>
            /// Sub-tab recorded on the first step, before ApplyGuildData can reset currentSubTab to
            /// the members string.
            /// </summary>
            internal string previousSubTab;

            public ShowGuildEnumerator(Dictionary<string, object> response, bool keepSubTab, DFGuildPanel self_)
            {
                this.response = response;
                this.keepSubTab = keepSubTab;
                this.self_ = self_;
            }

            /// <summary>
            /// State machine: state 2 resumes after the first yield, state 1 marks completion, and
            /// any other state starts from the top. The first step records the sub-tab and yields
            /// null, waiting one frame. The second applies the data and, when keepSubTab is set and
            /// the response is non-null, switches back if the sub-tab changed. It then hides
            /// loading and moves to state 1. A user on the level sub-tab is returned there after
            /// ApplyGuildData resets to members.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                previousSubTab = self_.currentSubTab;
                return Yield(2, null);
            resume2:
                self_.ApplyGuildData(response);
                if (keepSubTab && response != null && previousSubTab != null && previousSubTab != self_.currentSubTab)
                    self_.SwitchSubTab(previousSubTab);
                DFOverlay.GetInstance().HideLoading();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator for AnimateLevelUp; it only carries the panel reference.
    /// </summary>
    [Serializable]
    internal sealed class AnimateLevelUpGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal DFGuildPanel self_;

        public AnimateLevelUpGenerator(DFGuildPanel self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new AnimateLevelUpEnumerator(self_);
        }

        [Serializable]
        internal sealed class AnimateLevelUpEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal DFGuildPanel self_;

            public AnimateLevelUpEnumerator(DFGuildPanel self_)
            {
                this.self_ = self_;
            }

            /// <summary>
            /// First step switches to the level sub-tab if needed, then yields a WaitForSeconds
            /// using the same loaded duration as SwitchSubTab's incoming tween. The second step
            /// re-renders the level and header views from guildData and moves to the finished state
            /// 1.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                if (self_.currentSubTab != SecondaryResourceLoader.GetString(150271))
                    self_.SwitchSubTab(SecondaryResourceLoader.GetString(150271));
                return Yield(2, new WaitForSeconds(EmbeddedResourceLoader.GetFloat(115802)));
            resume2:
                self_.UpdateLevelInfo(self_.guildData);
                self_.UpdateGuildInfo(self_.guildData);
                return YieldDefault(1);
            }
        }
    }
}
