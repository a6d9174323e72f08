// The host's stand-in (the part of Unity that loads scenes): the game scene (SceneGame) as it holds its objects.
// DFGame with every master it finds, each with every child that its code looks up, each panel with the children
// it looks up, and so on down; the global overlay, the chat panel and the notice ticker. The table below is read from
// each class's code (OnInitialize first, then the methods that look up children later): "Type path; ..." per
// class, a path's segments pool offsets (names through SecondaryResourceLoader.bxs, as the code's FindChild/
// FindByPath take them; "N+x" is bxs(N) + "x") or plain names; "{a-b}" in a segment stands for each index a..b, as
// the code's loops look them up, and "{x|y}" for each of the names given; "@x,y" places a node. Missing parents are
// plain JObjects.
using System;
using System.Collections.Generic;
using System.Reflection;
using Core;
using UnityEngine;

public static partial class PlayerScenes
{
    static readonly Dictionary<string, string> Children = new Dictionary<string, string>
    {
        // SceneGame's lobby: DFLobbyMaster and its panels
        { "DFLobbyMaster",
            "DFAccountBar 159848; JObject 159871/9300/159894; JUIScrollableArea 159871/9300/159921; " +
            "JSprite 159871/9300/159921/15582/14414; JSprite 159871/9300/159921/15582/159948/159961; " +
            "JSprite 159871/9300/159921/15582/159948/159968; JSprite 159871/9300/159921/15582/159948/159975; " +
            "JObject 159871/9300/159921/15582/159982; JAnimatedSprite 159871/9300/159921/15582/160015; " +
            "JAnimatedSprite 159871/9300/159921/15582/160032; DFBoardCharacter 159871/9300/159921/15582/3186+{0-3}; " +
            "NpcActor 159871/9300/159921/15582/117597; " +
            "NpcActor 159871/9300/159921/15582/160049; NpcActor 159871/9300/159921/15582/160056; " +
            "NpcActor 159871/9300/159921/15582/160075; DFEventNPC 159871/9300/159921/160092; " +
            "NpcActor 159871/9300/159921/160127; NpcActor 159871/9300/159921/160172; " +
            "NpcActor 159871/9300/159921/160211; DFButton2 160262/160285; DFDungeonPanel 109677; " +
            "DFSpecialBattlePanel 160314; DFButton2 160262/160355; DFTeamHeroesPanel 160388; " +
            "DFButton2 160262/160423; DFStorePanel 160448; DFButton2 160262/160471; DFMagiclabPanel 160502; " +
            "DFButton2 160262/160531; DFSoulDetailPanel 160572; DFButton2 160262/160607; " +
            "DFButton2 160262/160636; DFPvpPanel 160657; DFRewardTierPanel 160676; DFStatusPanel 160711; " +
            "DFFusionPanel 128727; DFPartyHPMeter 160736; JObject 160777; JSprite 160816; DFQuestPanel 160861; " +
            "DFPreviewPanel 160884; DFButton2 135928; JDynamicText 135928/1927; DFButton2 135911/160911; " +
            "JDynamicText 135911/160911/160934/160955; DFButton2 135911/160968; " +
            "JDynamicText 135911/160968/160991/160955; DFButton2 135911/161012; " +
            "JDynamicText 135911/161012/161037/160955; JTimer 135911/161012/161037/95407; " +
            "DFLeaderboardPanel 157710; DFButton2 161060; DFButton2 161192; JAnimatedSprite 161192/161297; " +
            "DFFriendsPanel 124202; DFButton2 161323; DFSettingsPanel 161370; DFButton2 161399; " +
            "DFMailPanel 161448; DFButton2 161469; DFButton2 161306/161520; DFButton2 161306/161543; " +
            "DFPackagesPanel 161574; DFButton2 161306/161603; DFGuildPanel 161628; DFGuildBattlePanel 161651; " +
            "DFAccountStatsPanel 161688; DFEventMap 161727; DFSkillTreePanel 161746; DFChampionRoadPanel 161779; " +
            "DFButton2 161818; DFButton2 161859; DFEventPanel 161908; JDynamicText 161908/146753; " +
            "JSprite 161908/95360; JDynamicText 161908/95463; DFQuickQuestBar 161929; DFRoulette 161972; " +
            "DFChattingMiniPanel 18182; DFButton2 161989/162012; JObject 162021; DFMiniPartyPanel 162052; " +
            "DFPartySelectionPanel 162085; DFVipPanel 162128; DFCostumeBannerPanel 162147; " +
            "JObject 161323/150203; JTimer 161306/161543/162286; JObject 161306/161543/95407; " +
            "JObject 161306/161543/161297; JObject 161306/161543/150203; JObject 161306/161603/150203; " +
            "DFGuildHuntPanel 160314/162188; JSlicedSprite 135928/162221; JObject 161469/150203; " +
            "JSprite 160262/160471/162796; JObject 160262/160471/9791; JObject 160262/160471/162815; " +
            "JDynamicText 160262/160471/7764/9791; JSprite 160262/160607/162907; JObject 160262/160607/9791; " +
            "JObject 160262/160607/162815; JSprite 160262/160636/162994; JObject 160262/160636/9791; " +
            "JObject 160262/160636/162815; JObject 161818/150203" },
        { "DFAccountBar",
            "DFButton2 1788; JObject 1813; DFHeroPortrait 1820@80,980; JDynamicText 1837; DFPartyHPMeter 1846; " +
            "JSprite 1820/1861; JDynamicText 1788/1927; JObject 1788/1938" },
        { "DFHeroPortrait",
            "JSprite 1820; JSprite 154717; JSprite 97042; JSprite 154728; JSprite 17506; JSprite 100997; " +
            "JText 154745; JSlicedSprite 154762; JSlicedSprite 154775; JSlicedSprite 154775/7860; " +
            "JSlicedSprite 154775/154806; JAnimatedSprite 150203" },
        { "DFPartyHPMeter",
            "JSlicedSprite gradationLabel; JSlicedSprite sockets; JDynamicText percent" },
        { "DFBoardCharacter",
            "JAnimatedSprite character_anim; JSprite anim; DFTextBaloon text_baloon; " +
            "JAnimatedSprite embassy_effect; JAnimatedSprite effect_anim; JAnimatedSprite damage_effect; " +
            "JAnimatedSprite status_effect; DFDamageNumber damage_number; DFPartyHPMeter party_hp_meter; " +
            "DFPartyHPMeter enemy_hp_meter; DFRunningSkill running_skill; JSprite targeting_arrow; " +
            "JSlicedSprite party_hp_meter/foreground" },
        { "DFDamageNumber",
            "JSprite 96118; JSprite 96137; JSprite 96105+{0-5}" },
        { "DFHitManager",
            "JAnimatedSprite 155161+{0-3}; JAnimatedSprite 9455+{0-3}; JSprite 155182+{0-3}; DFDamageNumber 152834+{0-7}" },
        { "NpcActor",
            "JTimer 122669/95407; JDynamicText 122669/122676; JSprite 122669/14419; JAnimatedSprite 13283; " +
            "JSprite 7751; DFTextBaloon 7764" },
        { "DFEventNPC",
            "JTimer ROOT/LABEL_DAY; JDynamicText ROOT/LABEL_TIME; JSprite ROOT/IMG_NPC; JSimpleSprite IMG_THUMB; " +
            "JSprite NO_PARTICIPATION_RESULT; JSprite IMG_BALOON_LIGHT; DFTextBaloon TEXT_BALLOON" },
        { "DFDungeonPanel",
            "DFButton2 panel_included_top/panel_cutter_bot/boton_amazonas; " +
            "DFButton2 panel_included_top/panel_cutter_bot/boton_normal; " +
            "DFButton2 panel_included_top/panel_cutter_bot/boton_dificil; " +
            "DFButton2 panel_included_top/panel_cutter_bot/boton_solomedio; " +
            "JDynamicText panel_included_top/panel_cutter_bot/text_name; " +
            "JDynamicText panel_included_top/panel_cutter_bot/text_level; " +
            "JSprite panel_included_top/panel_cutter_bot/img_boss; " +
            "JObject panel_included_top/panel_cutter_bot/btn_experto; " +
            "DFPartyHPMeter panel_included_top/panel_cutter_bot/party_hp; " +
            "DFObjectPool panel_included_top/panel_cutter_bot/panel_dungeon; " +
            "JDynamicText panel_included_top/panel_cutter_bot/panel_dungeon/text_empty; " +
            "DFObjectPool panel_partylist; DFSelectFriendItem panel_partylist/UIScrollView/Panel/Item_{0-2}; " +
            "JDynamicText text_error; DFButton2 panel_minipartylist/boton_close; " +
            "JSlicedSprite panel_included_top/panel_cutter_bot/boton_amazonas/onOff; " +
            "JDynamicText panel_included_top/panel_cutter_bot/boton_amazonas/text=GUI_NORMALMODE; " +
            "JSlicedSprite panel_included_top/panel_cutter_bot/boton_normal/onOff; " +
            "JDynamicText panel_included_top/panel_cutter_bot/boton_normal/text=GUI_HARDMODE; " +
            "JSlicedSprite panel_included_top/panel_cutter_bot/boton_dificil/onOff; " +
            "JDynamicText panel_included_top/panel_cutter_bot/boton_dificil/text=bs; " +
            "JSlicedSprite panel_included_top/panel_cutter_bot/boton_solomedio/onOff; " +
            "JDynamicText panel_included_top/panel_cutter_bot/boton_solomedio/text=sj; " +
            "JSprite panel_included_top/panel_cutter_bot/onfo_{0-5}; " +
            "DFButton2 panel_included_top/panel_cutter_bot/panel_dungeon/UIScrollView/Panel/Item_{0-3}; " +
            "DFButton2 panel_included_top/panel_cutter_bot/panel_dungeon/UIScrollView/Panel/Item_{0-3}/{boton_superpower|boton_megahit|boton_help}; " +
            "JDynamicText panel_included_top/panel_cutter_bot/panel_dungeon/UIScrollView/Panel/Item_{0-3}/txt_dungeon=DUNGEON_STAGE_TITLE; " +
            "JDynamicText panel_included_top/panel_cutter_bot/panel_dungeon/UIScrollView/Panel/Item_{0-3}/{number|txt_start}; " +
            "JDynamicText panel_included_top/panel_cutter_bot/panel_dungeon/UIScrollView/Panel/Item_{0-3}/{boton_superpower|boton_megahit|boton_help}/text; " +
            "JSprite panel_included_top/panel_cutter_bot/panel_dungeon/UIScrollView/Panel/Item_{0-3}/boton_megahit/icon_superpower; " +
            "JObject panel_included_top/panel_cutter_bot/panel_dungeon/UIScrollView/Panel/Item_{0-3}/{btn_start|txt_tutorial|text_level}; " +
            "JSprite panel_included_top/panel_cutter_bot/panel_dungeon/UIScrollView/Panel/Item_{0-3}/restriction_{1-3}; " +
            "DFRewardItem panel_included_top/panel_cutter_bot/panel_dungeon/UIScrollView/Panel/Item_{0-3}/anillo_{0-3}" },
        { "DFSelectFriendItem",
            "JDynamicText 872548; JSprite 872579; JDynamicText 872650; JDynamicText 872681; JDynamicText 872712; " +
            "DFButton2 111660; DFButton2 boton" },
        { "DFObjectPool",
            "JUIScrollableArea UIScrollView; JObject UIScrollView/Panel/Item" },
        { "DFSpecialBattlePanel",
            "JObject List; JObject Workshop; JUIScrollableArea Scroll/SpotInfoScroll; " +
            "DFButton2 Scroll/SpecialDungeonButton; DFButton2 Scroll/ScuderyButton; " +
            "DFButton2 Scroll/InvasionButton; DFButton2 Scroll/SuicideBombButton; DFButton2 Scroll/RaidButton; " +
            "DFButton2 Scroll/GuildButton; DFButton2 Scroll/NCStudyButton; " +
            "JSprite Scroll/{SpecialDungeonButton|ScuderyButton|InvasionButton|SuicideBombButton|RaidButton|GuildButton|NCStudyButton}/ServiceButton; " +
            "JDynamicText Scroll/{SpecialDungeonButton|ScuderyButton|InvasionButton|SuicideBombButton|RaidButton|GuildButton|NCStudyButton}/ServiceButton/{title|desc|TimeText}; " +
            "DFSpecialDungeonPanel DFSpecialDungeonPanel; DFTower DFTemporalTower; DFRaidPanel DFRaidPanel; " +
            "DFGuildHuntPanel DFGuildHuntPanel" },
        { "DFSpecialDungeonPanel",
            "DFButton2 2090/109731; DFButton2 2090/109766; DFButton2 2090/109807; JSprite 2090/227027; " +
            "DFRewardItem 2090/227058; JDynamicText 2090/227087; DFButton2 2090/227112; " +
            "JDynamicText 2090/227143; JDynamicText 2090/227156; JDynamicText 2090/227185; " +
            "JDynamicText 2090/227216; JDynamicText 2090/227245; JDynamicText 2090/227272; JTimer 2090/227307; " +
            "JSlicedSprite 2090/109731/14414; JDynamicText 2090/109731/9791; JSlicedSprite 2090/109766/14414; " +
            "JDynamicText 2090/109766/9791; JSlicedSprite 2090/109807/14414; JDynamicText 2090/109807/9791; " +
            "DFRewardItem 2090/227002+{0-6}@80,300,80" },
        { "DFRewardItem",
            "JSprite 127677; JSprite 127765; JDynamicText 212279; JText 212286; JAnimatedSprite 212297" },
        { "DFTower",
            "DFObjectPool Floor Carousel; JTimer Carousel Timer; JDynamicText Floor Text; " +
            "JObject Floor Template (For Reference); DFButton2 Challenge Button; JDynamicText Challenge Text; " +
            "JDynamicText Floor Label/Label; DFAccountBar Account Bar; " +
            "JDynamicText Floor Carousel/Notifications (For Reference)/Label; JSprite Floor Background {1-3}; " +
            "DFRewardItem Floor Reward {0-5}; JSprite Floor Carousel/Group {1-3}; " +
            "JSprite Floor Carousel/Group {1-3}/Shiso; DFButton2 Floor Carousel/UIScrollView/Panel/Item_{0-4}; " +
            "JDynamicText Floor Carousel/UIScrollView/Panel/Item_{0-4}/Text; DFRewardItem Floor Carousel/UIScrollView/Panel/Item_{0-4}/Pip; " +
            "JSprite Floor Carousel/UIScrollView/Panel/Item_{0-4}/{Background|Main_Reward|Reset}" },
        { "DFRaidPanel",
            "JUIScrollableArea PanelLighter/MapListWindow/ScrollableArea; " +
            "DFPartyHPMeter PanelLighter/PartyHPMeter; JSprite PanelLighter/SelectWindow; " +
            "JTimer PanelLighter/SelectTimer/DateTime; DFButton2 PanelLighter/Close; " +
            "DFButton2 PanelLighter/SelectWindow/HeroTearBonusButton; " +
            "JDynamicText PanelLighter/SelectWindow/Gage/area; " +
            "JDynamicText PanelLighter/MapListWindow/ScrollableArea/Contents/Separator/AreaNew=RAID_AREA_STATUS; " +
            "JDynamicText PanelLighter/MapListWindow/ScrollableArea/Contents/Separator/Possible; " +
            "JDynamicText PanelLighter/GageWindow/Name; " +
            "JObject PanelLighter/MapListWindow/ScrollableArea/Contents/MapListButton{0-4}@0,0,0,20,20; " +
            "DFButton2 PanelLighter/MapListWindow/ScrollableArea/Contents/MapListButton{0-4}/SelectButton; " +
            "JObject PanelLighter/MapListWindow/ScrollableArea/Contents/RankButton{0-2}; " +
            "JDynamicText PanelLighter/MapListWindow/ScrollableArea/Contents/MapListButton{0-4}/NameText=RAID_ENTRY_LEVEL; " +
            "JDynamicText PanelLighter/MapListWindow/ScrollableArea/Contents/MapListButton{0-4}/MenberText=RAID_ENTRY_LEADER; " +
            "JDynamicText PanelLighter/MapListWindow/ScrollableArea/Contents/MapListButton{0-4}/AchieveText; " +
            "JSprite PanelLighter/MapListWindow/ScrollableArea/Contents/MapListButton{0-4}/Bonus{1-5}IconSmall; " +
            "JSlicedSprite PanelLighter/MapListWindow/ScrollableArea/Contents/MapListButton{0-4}/LevelSprite; " +
            "JDynamicText PanelLighter/MapListWindow/ScrollableArea/Contents/MapListButton{0-4}/LevelSprite/LevelText; " +
            "JDynamicText PanelLighter/MapListWindow/ScrollableArea/Contents/RankButton{0-2}/AreaText; " +
            "DFRewardItem PanelLighter/MapListWindow/ScrollableArea/Contents/RankButton{0-2}/RewardItem{0-3}" },
        { "DFGuildHuntPanel",
            "JTimer 143637/143658; DFButton2 143637/135999; JDynamicText 143637/143689; " +
            "DFObjectPool 143637/143823; DFButton2 143637/143894; DFButton2 143637/143953; " +
            "JSprite 143637/144002; JSimpleSprite 143637/144041; DFObjectPool 144090/110171; " +
            "JDynamicText 144090/110171/144121; JTimer 144090/110171/144182; " +
            "DFGuildMemberItem 143637/143823/UIScrollView/Panel/Item_{0-2}; " +
            "DFHeroPortrait 144090/110171/UIScrollView/Panel/Item_{0-2}/{142548|142577|142606|142635|142664}; " +
            "JDynamicText 144090/110171/UIScrollView/Panel/Item_{0-2}/{111108|144670}; DFButton2 144090/110171/UIScrollView/Panel/Item_{0-2}/111216" },
        { "DFTeamHeroesPanel",
            "DFHeroPanel 2090/153415; DFPartyPanel 2090/136250; DFButton2 2090/239587; DFButton2 2090/137246" },
        { "DFHeroPanel",
            "DFButton2 TopBar/LeftControls/SortButton; JDynamicText TopBar/LeftControls/SortButton/Label; " +
            "JDynamicText TopBar/LeftControls/MultiEdit/Label; DFButton2 TopBar/LeftControls/MultiButton; " +
            "DFButton2 TopBar/LeftControls/MultiExitButton; DFObjectPool TopBar/LeftControls/Pool; " +
            "DFButton2 TopBar/LeftControls/SortMenu/Panel/ApplyButton; " +
            "JDynamicText TopBar/LeftControls/SortMenu/Panel/NumHeroesLabel; " +
            "JDynamicText TopBar/LeftControls/SortMenu/Panel/NumSelectedLabel; " +
            "DFButton2 TopBar/LeftControls/SortMenu/CloseBottom; JObject TopBar/LeftControls/DisabledOverlay; " +
            "JObject TopBar/LeftControls/TutHighlight; JObject TopBar/LeftControls/ArrowDownClip; " +
            "JDynamicText TopBar/InfoLabel; JDynamicText TopBar/Overlay/Label; " +
            "JObject TopBar/LeftControls/Pool/Row{1-7}; JDynamicText TopBar/LeftControls/Pool/Label{1-7}; " +
            "DFHeroPortrait TopBar/LeftControls/Pool/UIScrollView/Panel/Item_{0-3}" },
        { "DFPartyPanel",
            "DFButton2 mainContainer/193755/yesButton; DFButton2 mainContainer/193755/noButton; " +
            "JDynamicText mainContainer/193755/193778/textLabel; " +
            "DFButton2 mainContainer/193755/packsContainer/editPartyButton; " +
            "JDynamicText mainContainer/193755/packsContainer/editPartyButton/textLabel=PARTY_EDIT_TITLE; " +
            "JUIScrollableArea mainContainer/193755/packsContainer/dynamicTextScrollableArea; " +
            "DFPartyStat mainContainer/193755/packsContainer/chargenContainer/agilityContainer; " +
            "DFHeroPortrait mainContainer/193755/193973/premadePortrait@100,500; " +
            "DFHeroPortrait mainContainer/193755/193973/defaultPortrait@210,500; " +
            "DFHeroPortrait mainContainer/193755/193973/randomPortrait@320,500; " +
            "DFHeroPortrait mainContainer/193755/193973/limitPortrait@430,500; " +
            "DFHeroPortrait mainContainer/193755/193973/chargenPortrait@540,500; " +
            "DFObjectPool mainContainer/193755/193973/partyPool; " +
            "DFHeroPortrait mainContainer/193755/packsContainer/portrait{0-4}@100,700,110; " +
            "DFHeroPortrait mainContainer/193755/193973/partyPool/UIScrollView/Panel/Item_{0-4}; " +
            "DFButton2 mainContainer/193755/193973/castButton; " +
            "JDynamicText mainContainer/193755/193973/luckAndSkillsContainer/textLabel" },
        { "DFPartyStat",
            "JUIScrollableArea 15561; JDynamicText 15561/15582/195031; JDynamicText 15561/15582/195084; " +
            "JDynamicText 15561/15582/195125; JDynamicText 15561/15582/195176; JDynamicText 15561/15582/195215; " +
            "JDynamicText 15561/15582/195254; JDynamicText 15561/15582/195281; JDynamicText 15561/15582/195322; " +
            "JDynamicText 15561/15582/195351; JDynamicText 15561/15582/195394; JDynamicText 15561/15582/195425; " +
            "JDynamicText 15561/15582/195474; JDynamicText 15561/15582/195511; JDynamicText 15561/15582/195566; " +
            "JDynamicText 15561/15582/195609; JDynamicText 15561/15582/195664; JDynamicText 15561/15582/195707; " +
            "JDynamicText 15561/15582/195756; JDynamicText 15561/15582/195793; JDynamicText 15561/15582/195846; " +
            "JDynamicText 15561/15582/195887; JDynamicText 15561/15582/195934; JDynamicText 15561/15582/195969; " +
            "JDynamicText 15561/15582/196014; JDynamicText 15561/15582/196047; JDynamicText 15561/15582/196088; " +
            "JDynamicText 15561/15582/196117; JDynamicText 15561/15582/196170; JDynamicText 15561/15582/196211; " +
            "JSprite 15561/15582/11080; JDynamicText 15561/15582/196232; JSprite 15561/15582/11058; " +
            "JDynamicText 15561/15582/196253; JSprite 15561/15582/14782; JDynamicText 15561/15582/196276; " +
            "JDynamicText 15561/15582/196297; JObject 15561/15582/7890; JDynamicText 15561/15582/196341/146753; " +
            "JSprite 15561/15582/196341/14419" },
        { "DFStorePanel",
            "JObject FOP; DFButton2 MainPanel/btnBarBack; DFObjectPool MainPanel/ItemList; " +
            "JDynamicText MainPanel/SCPanel/creditPerValue; JDynamicText MainPanel/SCPanel/anniversaryPerValue; " +
            "JDynamicText MainPanel/SCPanel/sfbReplenishSeconds; JDynamicText MainPanel/SCPanel/creditSaleValue; " +
            "JDynamicText MainPanel/SCPanel/sfbOfflineText; JDynamicText MainPanel/SCPanel/sfbPerDayValue; " +
            "JDynamicText MainPanel/SCPanel/rlClaimableSeconds; JDynamicText MainPanel/BFPanel/sfbOfflineText; " +
            "JDynamicText MainPanel/BFPanel/sfbPerDayValue; JObject Selected; " +
            "DFButton2 MainPanel/SubMenu{1-3}_btn; JObject MainPanel/SubMenu{1-3}_btn/Selected; " +
            "JDynamicText MainPanel/SubMenu1_btn/BTN_TEXT_LABEL=STORE_TAB_GEMS; JDynamicText MainPanel/SubMenu2_btn/BTN_TEXT_LABEL=STORE_TAB_PROMO; " +
            "JDynamicText MainPanel/SubMenu3_btn/BTN_TEXT_LABEL=STORE_TAB_VIP; DFShopItem MainPanel/ItemList/UIScrollView/Panel/Item_{0-3}" },
        { "DFShopItem",
            "JObject 220460; JDynamicText 220489; JSprite 220524; JDynamicText 220543; JObject 220560; JDynamicText 220589; " +
            "JSprite 220624; JTimer 220661/9791" },
        { "DFMagiclabPanel",
            "DFButton2 160502/128769; DFButton2 160502/165135; JAnimatedSprite 160502/165135/161297; " +
            "JUIScrollableArea 160502/165108/15561; JObject 160502/165108/165188; JObject 160502/165108/94435; " +
            "JDynamicText 160502/165108/165247; JObject 160502/165108/94527; JDynamicText 160502/165108/165284; " +
            "JObject 160502/165108/165319; JDynamicText 160502/165108/165340; JObject 160502/165108/165367; " +
            "JDynamicText 160502/165108/165394; DFButton2 160502/165108/165427; " +
            "DFButton2 160502/165108/165478/166177; DFButton2 160502/165108/165478/166240; " +
            "DFButton2 160502/165108/165942/166303@560,0; DFButton2 160502/165108/165942/166362; " +
            "DFButton2 160502/165108/165541/166177; DFButton2 160502/165108/165541/166240; " +
            "DFButton2 160502/165108/165618/166177; DFButton2 160502/165108/165618/166240; " +
            "DFButton2 160502/165108/165867/166177; DFButton2 160502/165108/165867/166240; " +
            "DFButton2 160502/165108/165701/166177; DFButton2 160502/165108/165701/166240; " +
            "DFButton2 160502/165108/165786/166177; DFButton2 160502/165108/165786/166240; " +
            "DFButton2 160502/165108/166005/166177; DFButton2 160502/165108/166092/166177; " +
            "JSprite 160502/165108/165942/166452; JObject 160502/165108/165942/166542; " +
            "JSprite 160502/165108/165478/166452; JSimpleSprite 160502/165108/165478/166452/122685; " +
            "JObject 160502/165108/165478/166542; JSprite 160502/165108/165541/166452; " +
            "JSprite 160502/165108/165618/166452; JSprite 160502/165108/165867/166452; " +
            "JSprite 160502/165108/165701/166452; JSprite 160502/165108/165786/166452; " +
            "JDynamicText 160502/165108/165478/166753; JDynamicText 160502/165108/165478/166858; " +
            "JSprite 160502/165108/165478/167117; JSprite 160502/165108/165942/167117; " +
            "JDynamicText 160502/165108/165942/167164; JDynamicText 160502/165108/165541/166753; " +
            "JDynamicText 160502/165108/165541/166858; JSprite 160502/165108/165541/167117; " +
            "JSprite 160502/165108/165541/167265; JDynamicText 160502/165108/165618/166753; " +
            "JDynamicText 160502/165108/165618/166858; JSprite 160502/165108/165618/167117; " +
            "JSprite 160502/165108/165618/167265; JDynamicText 160502/165108/165867/166753; " +
            "JDynamicText 160502/165108/165867/166858; JSprite 160502/165108/165867/167117; " +
            "JSprite 160502/165108/165867/167265; JDynamicText 160502/165108/165786/166753; " +
            "JDynamicText 160502/165108/165786/166858; JSprite 160502/165108/165786/167117; " +
            "JSprite 160502/165108/165786/167265; JDynamicText 160502/165108/165701/166753; " +
            "JDynamicText 160502/165108/165701/166858; JSprite 160502/165108/165701/167117; " +
            "JSprite 160502/165108/165701/167265; JSprite 160502/165108/166005/166452; " +
            "JSprite 160502/165108/166092/166452; JDynamicText 160502/165108/166005/166753; " +
            "JSprite 160502/165108/166005/167117; JSprite 160502/165108/166005/167265; " +
            "JDynamicText 160502/165108/166092/166753; JSprite 160502/165108/166092/167117; " +
            "JSprite 160502/165108/166092/167265" },
        { "DFSoulDetailPanel",
            "DFMonsterSoul 224667/224688/183837/134042; JDynamicText 224667/224688/1837; " +
            "DFMonsterSoulStat 224667/224688/183837/183837; DFButton2 224667/224688/224713; " +
            "JDynamicText 224667/224688/224713/9791=SOUL_UPGRADE; DFButton2 224667/224688/153596; " +
            "DFButton2 224667/224688/224742; DFMonsterSoul 136945/224771/183837/134042; " +
            "JDynamicText 136945/224771/1837; DFMonsterSoulStat 136945/224771/183837/183837; " +
            "JDynamicText 136945/224771/224796; DFPartyHPMeter 136945/224771/224831; " +
            "DFButton2 136945/224771/224713; JDynamicText 136945/224771/224713/9791; " +
            "JDynamicText 136945/224771/224713/133977; JDynamicText 136945/224771/224874; " +
            "JDynamicText 136945/224771/146753; JDynamicText 224667/224688/153596/133977" },
        { "DFMonsterSoul",
            "JSprite 171897; JSprite 171906; JSprite 171911; JSprite 97543; JSprite 154717; JSprite 17506; " +
            "JDynamicText 9791" },
        { "DFMonsterSoulStat",
            "JDynamicText text_mernsoulstat{1-19}; JDynamicText text_mernsoulstat{1-19}_Text; " +
            "JSprite iconSoulStat{1-19}" },
        { "DFPvpPanel",
            "JObject 135911; JTimer 200540; JDynamicText 137663; JTimer 200579; JDynamicText 200622/200651; " +
            "JDynamicText 200622/200674; JDynamicText 200622/200727; JDynamicText 200622/200782; " +
            "JDynamicText 200622/200827; JDynamicText 200622/200884; DFButton2 200622/200909; " +
            "JDynamicText 136636/201046; DFButton2 136636/201092; DFButton2 201115; JObject 201140; " +
            "DFButton2 201145/16446; JDynamicText 201145/201166; DFHeroPortrait 200622/200940+{0-4}; " +
            "JObject 200975+{0-2}; JDynamicText 200975+{0-2}/201012; JDynamicText 200975+{0-2}/201027; " +
            "DFButton2 200975+{0-2}/16446; DFHeroPortrait 200975+{0-2}/193834+{0-4}; " +
            "DFRewardItem 136636/201069+{1-4}; DFButton2 201145/201193+{0-3}; JSprite 201145/201193+{0-3}/17489; " +
            "JSlicedSprite 201145/201193+{0-3}/14414; JDynamicText 201145/201193+{0-3}/201216; JSprite 201145/201193+{0-3}/201231; " +
            "JDynamicText 201145/201193+{0-3}/188653" },
        { "DFRewardTierPanel",
            "JObject info; DFObjectPool item_pool; JUIScrollableArea item_pool/scrollable_area; " +
            "JDynamicText item_pool/display_text; JObject item_pool/display_bg; DFButton2 buy_wnd; " +
            "DFButton2 claim_wnd; JDynamicText claim_wnd/cost; JDynamicText item_pool/tier_txt_{1-3}; " +
            "JTimer item_pool/UIScrollView/Panel/Item_{0-2}/cost; JObject item_pool/UIScrollView/Panel/Item_{0-2}/{cost_bg|timer_bg|claim_bg}; " +
            "DFRewardItem item_pool/UIScrollView/Panel/Item_{0-2}/reward_item_{0-3}" },
        { "DFStatusPanel",
            "JDynamicText party/party_main/Level=STATUS_LEVEL; JDynamicText party/party_main/Exp; " +
            "DFPartyHPMeter party/party_main/hp_meter; JDynamicText party/party_main/hp_meter/Text; " +
            "JSprite party/party_main/monster_main/Image; JSprite party/party_main/monster_main/Name; " +
            "JSprite party/party_main/monster_main/SoulLevel; JDynamicText party/party_main/summons; " +
            "DFButton2 party/party_main/monster_main/ShowStats; " +
            "JDynamicText party/party_main/monster_main/Personality; " +
            "DFButton2 party/party_main/monster_main/Skills; DFButton2 party/party_main/monster_main/Heal; " +
            "DFButton2 party/party_main/Dungeon; DFButton2 party/party_main/Storyline; " +
            "DFButton2 party/party_main/ShowHistory; DFPartyStat party/party_main/stat_meter/DFPartyStat; " +
            "DFMonsterSoul party/party_main/monster_main/monster_0; " +
            "DFMonsterSoul party/party_main/monster_main/monster_1; " +
            "DFMonsterSoul party/party_main/monster_main/monster_2; " +
            "DFMonsterSoul party/party_main/monster_main/monster_3; " +
            "DFMonsterSoul party/party_main/monster_main/monster_4; " +
            "DFMonsterSoul party/monster_expanded/monster_selection/monster_0; " +
            "DFMonsterSoul party/monster_expanded/monster_selection/monster_1; " +
            "DFMonsterSoul party/monster_expanded/monster_selection/monster_2; " +
            "DFMonsterSoul party/monster_expanded/monster_selection/monster_3; " +
            "DFMonsterSoul party/monster_expanded/monster_selection/monster_4; " +
            "JObject party/party_main/monster_main/monster_{0-4}/{monster_selected|monster_party|CommonCover|Active_Animation}; " +
            "JObject party/monster_expanded/monster_selection/monster_{0-4}/{monster_selected|monster_party|CommonCover|Active_Animation}; " +
            "JDynamicText party/party_main/{Dungeon|Storyline|ShowHistory}/Cost; JSprite party/party_main/{Dungeon|Storyline|ShowHistory}/vartouch; " +
            "JDynamicText party/party_main/monster_main/Heal/Text; JSprite party/party_main/monster_main/Heal/vartouch; " +
            "DFButton2 party/monster_expanded/ToggleAll; JDynamicText party/monster_expanded/Status/Text; " +
            "JDynamicText party/monster_expanded/Limit/Text; DFButton2 party/monster_expanded/btn_collapse; " +
            "DFButton2 party/monster_expanded/History; DFObjectPool party/monster_expanded/MonsterList; " +
            "DFMonsterSoul party/monster_expanded/MonsterList/UIScrollView/Panel/Item_{0-3}; " +
            "DFPartyStat party/monster_expanded/stat_meter/DFPartyStat; " +
            "JObject party/monster_expanded/stat_meter/baby_releasable; DFButton2 party/monster_expanded/Fuse; " +
            "DFButton2 party/monster_expanded/fuse_select/Cancel; " +
            "DFButton2 party/monster_expanded/fuse_select/Release; " +
            "JDynamicText party/monster_expanded/fuse_select/Detail/Text; " +
            "JDynamicText party/monster_expanded/fuse_select/Total/Text; " +
            "DFEventBoost party/party_main/boost_meter; JDynamicText party/party_main/Storyline/Cost; " +
            "JSprite party/party_main/Storyline/vartouch; JObject Cost; JObject vartouch; JObject Text; " +
            "JDynamicText party/party_main/{Dungeon|ShowHistory}/Cost; JSprite party/party_main/{Dungeon|ShowHistory}/vartouch; " +
            "JDynamicText party/party_main/monster_main/Heal/Text; JObject party/party_main/monster_main/Heal/vartouch; " +
            "JObject Active_Animation; JObject monster_selected; JObject monster_party; JObject CommonCover; " +
            "JDynamicText party/monster_expanded/btn_collapse/Text=ui_cancel; " +
            "DFButton2 party/monster_expanded/stat_meter/baby_releasable/Baby_{0-5}; " +
            "JObject party/monster_expanded/stat_meter/baby_releasable/Baby_{0-5}/Toggle" },
        { "DFEventBoost",
            "JDynamicText 114313; JDynamicText 114324; JSprite 1938" },
        { "DFFusionPanel",
            "JObject 128727/128769; DFButton2 128727/128752/121847; JDynamicText 128727/128752/16207; " +
            "DFObjectPool 128727/128752/128794; DFButton2 128727/128752/128817; " +
            "JDynamicText 128727/128752/128856; JObject 128727/128752/128879; JObject 128727/128752/128896; " +
            "DFHeroPortrait 128727/128752/128923; DFHeroPortrait 128727/128752/128974; " +
            "DFHeroPortrait 128727/128752/129025; DFRewardItem 128727/128752/129066; " +
            "DFButton2 128727/128752/129117@400,-800; JDynamicText 128727/128752/129117/1927; " +
            "JDynamicText 128727/128752/129117/2380; JDynamicText 128727/128752/129172; " +
            "JObject 128727/128752/129223; DFHeroPortrait 128727/128752/129252; " +
            "DFHeroPortrait 128727/128752/129305; DFHeroPortrait 128727/128752/129358; " +
            "DFPartyStat 128727/128752/129401; DFButton2 128727/128752/129456@-400,-800; " +
            "JDynamicText 128727/128752/129456/2380; JDynamicText 128727/128752/129515; " +
            "DFButton2 128727/128752/129570; JDynamicText 128727/128752/129570/2380; " +
            "DFHeroPortrait 128727/128752/128794/UIScrollView/Panel/Item_{0-3}" },
        { "DFQuestPanel",
            "DFButton2 160861/201979; DFButton2 160861/202004; DFObjectPool 160861/202043/202095; " +
            "DFObjectPool 160861/202062/202095; DFButton2 160861/202062/202116; " +
            "JDynamicText 160861/202062/202161; DFPartyHPMeter 160861/202043/112525; " +
            "DFRewardItem 160861/202043/112615; JTimer 160861/202043/202190; " +
            "DFQuestItem 160861/{202043|202062}/202095/UIScrollView/Panel/Item_{0-3}; JDynamicText 160861/{201979|202004}/9791" },
        { "DFQuestItem",
            "DFRewardItem reward_item; JDynamicText message_text; JDynamicText started_text; JDynamicText info_text; " +
            "DFPartyHPMeter progress_meter; DFButton2 btn_action" },
        { "DFPreviewPanel",
            "JObject 160884/199376; JDynamicText 199321/199422; JObject 6502; JDynamicText 160884/16207; " +
            "JObject 199321/14414; JDynamicText 160884/146753; DFPartyStat 160884/164861; " +
            "DFHeroPortrait 160884/187734; DFEventBoost 160884/13859; DFPartyStat 199321/199499; " +
            "DFButton2 199321/199439; DFButton2 199321/95331; DFPartyStat 199321/199526; " +
            "JDynamicText 199321/199526/199559; DFObjectPool 160884/199399; JObject 199321/199526/15561; " +
            "JObject 199321/199526/199584; DFButton2 199321/199474; JSlicedSprite 199321/199474/162221; " +
            "JDynamicText 199321/199474/1927; JDynamicText 199321/199474/2380; DFCostumeItem 160884/199399/UIScrollView/Panel/Item_{0-3}" },
        { "DFCostumeItem",
            "DFHeroPortrait Icon; JObject Focus; JObject HP; JDynamicText Content Text" },
        { "DFLeaderboardPanel",
            "JObject 157710; JSlicedSprite 157745; JDynamicText 157800; DFObjectPool 157855; DFButton2 157930; " +
            "JObject 158025; JDynamicText 158098; JDynamicText 158177/158248; JDynamicText 158177/158267; " +
            "DFObjectPool 158282; JDynamicText 158282/159057; " +
            "JDynamicText 157855/UIScrollView/Panel/Item_{0-2}/{158734|158795|158834}; " +
            "DFButton2 157855/UIScrollView/Panel/Item_{0-2}/111596; JObject 157855/UIScrollView/Panel/Item_{0-2}/134347; " +
            "DFHeroPortrait 157855/UIScrollView/Panel/Item_{0-2}/158877+{0-4}; DFGuildItem 158282/UIScrollView/Panel/Item_{0-2}" },
        { "DFFriendsPanel",
            "JObject _Areas; JObject _ScrollRect/_FriendList; JObject _ScrollRect/_RequestList; " +
            "JObject _ScrollRect/_SearchList; JObject _ScrollRect/_FamilyList; JDynamicText _FriendCountText; " +
            "DFButton2 _FriendButton; DFButton2 _RequestButton; DFButton2 _SearchButton; " +
            "DFButton2 _FamilyButton; JObject _SubHeader; DFObjectPool _FriendPool; DFObjectPool _RequestPool; " +
            "DFButton2 _SearchInfo2; DFFriendListItem _SearchResult; DFButton2 _SearchButton2; " +
            "DFIdInterfaceController _SearchField; JObject _CreateFamilyGroup/_RewardList; " +
            "DFButton2 _CreateFamilyButton; DFButton2 _JoinFamilyButton; JDynamicText _ButtonInstruction; " +
            "DFButton2 _ClaimButton; DFButton2 _ShareButton; JDynamicText _ShareText; DFObjectPool _RewardPool; " +
            "DFIdInterfaceController _PopUpGroup/_JoinInput; JDynamicText _CreateFamilyGroup/_CreateFamilyText; " +
            "JDynamicText _CreateFamilyGroup/_PersonalIDText; DFButton2 _PopUpGroup/_JoinButton; " +
            "DFButton2 _PopUpGroup/_JoinButton; " +
            "JDynamicText {_FriendButton|_RequestButton|_SearchButton|_FamilyButton}/_ButtonText; " +
            "DFFriendListItem _FriendPool/UIScrollView/Panel/Item_{0-2}; DFFriendRequestItem _RequestPool/UIScrollView/Panel/Item_{0-2}" },
        { "DFFriendListItem",
            "JDynamicText Name; DFButton2 FrdLstBattle; DFButton2 FrdLstAidReq; DFButton2 FrdLstAidOK; " +
            "DFButton2 MyBtlBtn; DFHeroPortrait HeroPort; JDynamicText Caring" },
        { "DFIdInterfaceController",
            "JDynamicText Label1; JDynamicText Label2; JDynamicText Label3" },
        { "DFSettingsPanel",
            "JObject 161370; JObject 217319; DFButton2 217413/217468; JDynamicText 217413/217556; " +
            "JDynamicText 217413/217581; DFButton2 217413/217610; JDynamicText 217413/217610/9791; " +
            "DFButton2 217413/217635; DFButton2 217413/217674; JDynamicText 217413/217715; " +
            "DFButton2 217413/217748; JDynamicText 217413/217773; DFButton2 217413/217806; " +
            "JDynamicText 217413/217831; DFButton2 217413/217864; JDynamicText 217413/217889; " +
            "DFButton2 217413/217922; DFButton2 217413/217951; DFButton2 217413/217980; DFButton2 217413/218009; " +
            "DFButton2 217413/218038; DFButton2 217413/218067; DFButton2 217499/218096; " +
            "JDynamicText 217358/217715; DFButton2 217358/218123; JDynamicText 217358/217773; " +
            "DFButton2 217358/217748; JDynamicText 217358/217831; DFButton2 217358/217806; " +
            "DFButton2 217358/113343; JDynamicText 218148; JObject 217413/217610/99716" },
        { "DFMailPanel",
            "JObject 161448; JObject 168982; DFButton2 169027; DFButton2 169102; DFObjectPool 169185; " +
            "DFMailItem 169185/UIScrollView/Panel/Item_{0-2}" },
        { "DFPackagesPanel",
            "JRectangle 14414; DFButton2 146442; JDynamicText 137663; JDynamicText 146483; JDynamicText 146516; " +
            "JDynamicText 135911/192316; DFObjectPool 95308; JSprite 192347; JAnimatedSprite 199; " +
            "JDynamicText 192420; JAnimatedSprite 192441; " +
            "JSimpleSprite 95308/UIScrollView/Panel/Item_{0-2}/192767/95360; JDynamicText 95308/UIScrollView/Panel/Item_{0-2}/192767/{95367|95378|95418|16207}; " +
            "JTimer 95308/UIScrollView/Panel/Item_{0-2}/192767/95407; DFButton2 95308/UIScrollView/Panel/Item_{0-2}/192767/{95435|192835}; " +
            "DFRewardItem 95308/UIScrollView/Panel/Item_{0-2}/192767/192862/9237+{0-4}; JSprite 95308/UIScrollView/Panel/Item_{0-2}/192767/192862/192888+{0-3}; " +
            "DFButton2 95308/UIScrollView/Panel/Item_{0-2}/192800/{192835|193041}; JDynamicText 95308/UIScrollView/Panel/Item_{0-2}/192800/{112508|192975}; " +
            "DFRewardItem 95308/UIScrollView/Panel/Item_{0-2}/192800/112606; JObject 95308/UIScrollView/Panel/Item_{0-2}/192800/193066; " +
            "JTimer 95308/UIScrollView/Panel/Item_{0-2}/192800/193083" },
        { "DFGuildPanel",
            "JObject 135911; DFButton2 146442; JDynamicText 137663; JDynamicText 146483; JDynamicText 146516; " +
            "JObject 6502; JObject 2090; JSprite 146549; DFButton2 146612/146653/146670; " +
            "DFButton2 146612/146653/146697; DFButton2 146612/146653/146728; JDynamicText 146612/146653/146753; " +
            "JDynamicText 146612/146762; JDynamicText 146612/146801; JDynamicText 146612/102571/146842; " +
            "DFButton2 146612/102571/146855; JDynamicText 146612/102571/146882; JTimer 146612/102571/146921; " +
            "DFButton2 146612/102571/146966; DFButton2 146612/102571/147027; DFButton2 146612/147086/147113; " +
            "DFButton2 146612/147086/147142; DFButton2 146612/147086/147165; " +
            "JDynamicText 146612/147086/147196/147251; DFButton2 146612/147086/147196/128817; " +
            "JDynamicText 146612/147086/147196/128856; DFObjectPool 146612/147086/147196/136764; " +
            "DFButton2 146612/147086/147196/136764/147282; DFButton2 146612/147086/147196/136764/147349; " +
            "DFPartyHPMeter 146612/147086/147422/112525; DFButton2 146612/147086/147422/147479; " +
            "DFButton2 146612/147086/147422/147514; JDynamicText 146612/147086/147422/146753; " +
            "JDynamicText 146612/147086/147547/147596; DFButton2 146612/147086/147547/147621; " +
            "DFButton2 146612/147086/147547/147658; DFButton2 146612/147086/147547/147691; " +
            "JDynamicText 147722/128856; DFButton2 147722/128817; DFButton2 147722/147767; " +
            "DFObjectPool 147722/147794; JDynamicText 147722/147794/147825; DFButton2 147882; DFButton2 147913; " +
            "DFButton2 147942; DFButton2 147975/148012; JDynamicText 147975/148012/18816; " +
            "DFButton2 147975/148047; JDynamicText 147975/148076; DFButton2 147975/148129; " +
            "DFButton2 147975/148202; DFButton2 148277/113343; DFButton2 148277/148312; DFButton2 148277/148343; " +
            "JDynamicText 148277/148415; DFButton2 148277/148368/148444; DFButton2 148467/5044; " +
            "DFButton2 148467/148506; DFButton2 148467/148533; DFButton2 148467/148588; DFButton2 148467/148653; " +
            "DFButton2 148467/148706; DFButton2 148761/148129; DFButton2 148761/148202; DFButton2 148761/148802; " +
            "DFButton2 148761/148871; DFButton2 148761/148936; DFButton2 148761/148047; " +
            "DFButton2 148999/149024/148012; JUIScrollableArea 148999/149024/148012/15561; " +
            "JDynamicText 148999/149024/148012/15561/149045; DFButton2 148999/149024/148047; " +
            "DFButton2 148999/149024/2173; JUIScrollableArea 148999/149082/149103; " +
            "JDynamicText 148999/149082/149103/149148; DFButton2 148999/149082/149187; DFButton2 149212/148012; " +
            "JDynamicText 149212/148012/18816; DFButton2 149212/149249; DFButton2 149212/148506; " +
            "JSlicedSprite 146612/147086/147196/136764/147282/14414; " +
            "JDynamicText 146612/147086/147196/136764/147282/9791; " +
            "JSlicedSprite 146612/147086/147196/136764/147349/14414; " +
            "JDynamicText 146612/147086/147196/136764/147349/9791; " +
            "JObject 146612/147086/147196/136764/147349/150203; JObject 148761/148129/1938; " +
            "JObject 148761/148202/1938; JObject 148761/148802/1938; JDynamicText 148761/148802/9791; " +
            "JObject 148761/148871/1938; JDynamicText 148761/148871/9791; JObject 148761/148936/1938; " +
            "JDynamicText 148761/148936/9791; JObject 147975/148129/1938; JObject 147975/148202/1938; " +
            "DFHeroPortrait 148277/148368/1820; JDynamicText 148277/148368/151359; " +
            "JDynamicText 148277/148368/151374; JDynamicText 148277/148368/9791; " +
            "JTimer 148277/148368/148444/95407; JObject 148277/148368/148444/9791; JObject 148467/148533/1938; " +
            "JObject 148467/148588/1938; JObject 148467/148653/1938; JObject 148467/148706/1938; " +
            "JDynamicText {147882|147913|147942}/9791; JDynamicText 146612/147086/{147113|147142|147165}/9791; " +
            "DFGuildMemberItem 146612/147086/147196/136764/UIScrollView/Panel/Item_{0-3}; " +
            "DFGuildItem 147722/147794/UIScrollView/Panel/Item_{0-2}" },
        { "DFGuildBattlePanel",
            "DFGuildBattleGuildItem GuildItemLeft; DFGuildBattleGuildItem GuildItemRight; " +
            "DFObjectPool MemberPool; DFObjectPool HistoryPool; DFButton2 Btn_SwitchTeam; " +
            "DFGuildBattleMemberItem MemberPool/UIScrollView/Panel/Item_{0-2}; DFGuildBattleHistoryItem HistoryPool/UIScrollView/Panel/Item_{0-2}" },
        { "DFGuildBattleGuildItem",
            "JDynamicText 123856; JDynamicText 124068; JDynamicText 134254; JSprite 134285; JDynamicText 134316; " +
            "JSlicedSprite 134347; JDynamicText 134376" },
        { "DFGuildMemberItem",
            "DFHeroPortrait 124039; JDynamicText 124068; JDynamicText 123856; JDynamicText 145255; DFButton2 145412; " +
            "DFButton2 145475; DFButton2 145514; DFButton2 123926; DFRewardItem {145553|145578|145603}" },
        { "DFGuildItem",
            "JDynamicText Text_Level; JDynamicText Text_Quest; JDynamicText Text_Update; JSprite Image_Icon; DFButton2 Plate" },
        { "DFFriendRequestItem",
            "JDynamicText Name; DFButton2 FrdReqAllow; DFButton2 FrdReqDeny; DFButton2 FrdLstAidReq; DFHeroPortrait HeroPort; " +
            "JDynamicText Caring; JObject InfoFriendReq; DFButton2 _OkButton; DFButton2 _CancelButton" },
        { "DFMailItem",
            "JObject 168550; JDynamicText 168583; JDynamicText 168624; JDynamicText 168675; JSprite 168736; JDynamicText 168783; " +
            "DFButton2 111596; DFRewardItem 168820" },
        { "DFGuildBattleMemberItem",
            "DFHeroPortrait Img_HeroFace; JDynamicText Txt_Lv; JDynamicText Txt_GuildName; JDynamicText Txt_BattleState; " +
            "JDynamicText Txt_CombatPower; JObject Img_BattleState; DFButton2 Btn_ViewMemberProfile; DFButton2 Btn_Unknown; " +
            "JDynamicText Txt_LadderPoints; JSprite Img_Star{1-3}" },
        { "DFGuildBattleHistoryItem",
            "DFHeroPortrait 134712; DFHeroPortrait 134759; JDynamicText 134812; JDynamicText 134851; JDynamicText 134896; " +
            "JDynamicText 134921; JSprite 134950; JObject 134973" },
        { "DFAccountStatsPanel",
            "JObject TopPanel; JDynamicText BottomPanel/AccumAPText; JDynamicText BottomPanel/Cost; " +
            "DFButton2 ButtonReset; DFButton2 ButtonBuy; JDynamicText ButtonBuy/Text; " +
            "JDynamicText BottomPanel/ItemIcon{gold|gems}/Count; JDynamicText BottomPanel/ItemIcon{gold|gems}/Left; " +
            "JDynamicText BottomPanel/ItemIcon{gold|gems}/Cost; DFButton2 BottomPanel/ItemIcon{gold|gems}/PlusButton; " +
            "DFButton2 BottomPanel/ItemIcon{gold|gems}/MinusButton" },
        { "DFEventMap",
            "DFCanvasPool 121753; JDynamicText 121772; JSprite 121795; JDynamicText 121818; DFButton2 121847; " +
            "JSprite 121753/121921/121988; JSimpleSprite 121753/121921/122011; " +
            "JDynamicText 121753/121921/122044; JObject 121753/122065; JObject 121753/121921/14414; " +
            "JObject 121753/121870+{0-5}; DFButton2 121753/mask/content/_item{0-2}/14414; " +
            "JSprite 121753/mask/content/_item{0-2}/{122332|122341|122362|122373}; JDynamicText 121753/mask/content/_item{0-2}/122044; " +
            "DFRewardItem 121753/mask/content/_item{0-2}/122317" },
        { "DFCanvasPool",
            "JUIScrollableArea mask; JObject mask/content/template" },
        { "DFSkillTreePanel",
            "DFCanvasPool 221416; DFHeroPortrait 221437; DFPartyHPMeter 221538; JDynamicText 221637; " +
            "JObject 221730; DFButton2 221813; DFButton2 222011/222078; JObject 6502; " +
            "JUIScrollableArea 222101/222128; JDynamicText 222101/222161; JObject 222101/222226; " +
            "JObject 222101/222295; JObject 222101/222358; JObject 222101/222421; JObject 222101/222484; " +
            "JObject 222101/222547; DFButton2 222101/222610; JDynamicText 222101/222635; " +
            "JUIScrollableArea 222702/222128; DFRewardItem 222702/222731; JDynamicText 222702/222161; " +
            "DFHeroPortrait 222101/223685/203432; DFHeroPortrait 222101/223685/203453; " +
            "JSprite 222101/223685/223774; JObject 221920+{0-3}; JDynamicText 222702/187527+{0-4}/188653; " +
            "DFButton2 222702/187527+{0-4}/223971; JDynamicText 222101/detail_nodes{0-4}/188653; DFButton2 222101/detail_nodes{0-4}/223603; " +
            "DFRewardItem 222101/detail_nodes{0-4}/112554; DFButton2 221416/mask/content/_item{0-3}/14414; " +
            "JSprite 221416/mask/content/_item{0-3}/{122332|122341|122362}; JDynamicText 221416/mask/content/_item{0-3}/{223132|223192}; " +
            "DFRewardItem 221416/mask/content/_item{0-3}/{122317|223338|223365|223392}" },
        { "DFChampionRoadPanel",
            "DFCanvasPool InfinityPool; JSprite InfinityPool/MountainPool/MountainTile; " +
            "JObject InfinityPool/17439; " +
            "JWrappingSprite InfinityPool/MountainPool/MountainWrapper; " +
            "JSprite InfinityPool/MountainPool/Player; JObject RoadUI; JDynamicText RoadNameText; " +
            "JObject RulesButton; JDynamicText DayText; JDynamicText RewardUI/DayText; " +
            "DFButton2 RewardUI/BaseButton; DFButton2 RewardUI/ProperButton; DFButton2 RewardUI/VictoryButton; " +
            "JObject RewardUI/CloseButton; JTimer RewardUI/LifeTimer; JDynamicText RewardUI/MonsterAppear=CHAMPION_ROAD_MONSTER_APPEAR; " +
            "DFButton2 UpButton; DFButton2 DownButton; JDynamicText RankUI/DayText; JDynamicText RankUI/16506; " +
            "DFButton2 RankUI/LoginButton; JSprite InfinityPool/MountainObstacle{0-3}; " +
            "JSprite RankUI/Ranking{1-4}; DFRewardItem RankUI/Reward{1-5}; " +
            "DFButton2 InfinityPool/mask/content/_item{0-4}/17476; JSprite InfinityPool/mask/content/_item{0-4}/17476/{14414|17523}; " +
            "JObject InfinityPool/mask/content/_item{0-4}/17476/{17489|17506}; JDynamicText InfinityPool/mask/content/_item{0-4}/17476/9791" },
        { "DFEventPanel",
            "JSprite IMG_BG; JSimpleSprite IMG_THUMB; JDynamicText LABEL_EVENT_NAME; JObject IMG_RED_DOT" },
        { "DFQuickQuestBar",
            "JDynamicText Description; JDynamicText Title; DFButton2 Button_1; DFButton2 Button_SkipQuest; " +
            "DFRewardItem RewardItem_{0-7}" },
        { "DFRoulette",
            "JSprite 161972; JSprite 216856; DFButton2 113343; DFRewardItem 161972/9237+{0-7}" },
        { "DFChattingMiniPanel",
            "DFButton2 18155/18182; JDynamicText 18155/18182/9791@0,0,0,600,40; DFButton2 18155/18207" },
        { "DFMiniPartyPanel",
            "JObject 2090; DFButton2 169602; DFButton2 169643; JDynamicText 169686; DFButton2 169735; " +
            "JSprite 169758; JDynamicText 169787; JDynamicText 169814; DFButton2 169849; JDynamicText 169882; " +
            "DFButton2 169957; JDynamicText 169957/1927; JDynamicText 169957/169984; DFButton2 169987; " +
            "JDynamicText 169987/169984; DFButton2 170024; JDynamicText 170024/169984; JDynamicText 170024/1927; " +
            "JDynamicText 170067/9791; JObject 170146; JObject 170163; DFHeroPortrait 169537+{0-4}@100,700,110" },
        { "DFPartySelectionPanel",
            "JDynamicText PartySelectionPanel/Title; DFButton2 PartySelectionPanel/ClearButton; " +
            "DFHeroPortrait PartySelectionPanel/HomeSlot@100,-1600; DFHeroPortrait PartySelectionPanel/HeroSlot@210,-1600; " +
            "DFHeroPortrait PartySelectionPanel/Companion1Slot@320,-1600; " +
            "DFHeroPortrait PartySelectionPanel/Companion2Slot@430,-1600; " +
            "DFHeroPortrait PartySelectionPanel/Companion3Slot@540,-1600; " +
            "DFObjectPool PartySelectionPanel/PortraitScrollView; DFButton2 PartySelectionPanel/ResetOverlay; " +
            "DFHeroPortrait PartySelectionPanel/PortraitScrollView/UIScrollView/Panel/Item_{0-44}; " +
            "JDynamicText PartySelectionPanel/IdBox/Text; JDynamicText PartySelectionPanel/ShopBox/Text; " +
            "DFButton2 PartySelectionPanel/ShopBox/PawnButton" },
        { "DFVipPanel",
            "DFRewardItem REWARDITEM; JDynamicText REWARD_PERCENT_TEXT; DFPartyHPMeter BAR; " +
            "JUIScrollableArea SCROLLAREA_NEEDDD_SCROLL; JDynamicText LEVELINFO_TEXT; " +
            "JDynamicText NEXTLEVEL_CONDITION_TEXT; DFButton2 LEFTARROW; DFButton2 RIGHTARROW; " +
            "JDynamicText NEXTLEVEL_ANYTIME=text_mastery_anytime; JTimer TIMER; DFRewardItem REWARDITEM{0-2}" },
        { "DFCostumeBannerPanel",
            "DFObjectPool Content List; DFButton2 Cancel Btn; DFButton2 Cancel Btn; " +
            "JObject Content List/UIScrollView/Panel/Item_{0-2}@0,0,0,1,1; " +
            "JSimpleSprite Content List/UIScrollView/Panel/Item_{0-2}/Sprite; DFButton2 Content List/UIScrollView/Panel/Item_{0-2}/Banner Btn; " +
            "JDynamicText Content List/UIScrollView/Panel/Item_{0-2}/{Profile|Title|Desc} Panel/Value Text; " +
            "JDynamicText Content List/UIScrollView/Panel/Item_{0-2}/Value Text; JDynamicText Content List/UIScrollView/Panel/Item_{0-2}/Detail Panel/Detail Text" },
        // SceneGame: DFGame and the masters it finds, the dungeon master's parts
        { "DFGame",
            "DFDungeonMaster 93928; DFLobbyMaster 131553; DFNewAssetMaster 131564; DFWorldMap 131581; " +
            "DFDungeonQuestPanel 131636; DFUITutorial 131675; JObject 131698; JObject 131723" },
        { "DFDungeonMaster",
            "DFBottom 102558; DFTop 102571; DFBoardMaster 9311; DFCutScenes 102578; DFHeader 102597; DFGameOver 13112; " +
            "DFDungeonResultPanel 102610; DFGuildHuntResultPanel 102651; JObject 6502; DFTimer 102698; DFProgressBar 102723; " +
            "DFStoryConversation 102748; DFBattleTooltip 102785; JSprite 102800" },
        { "DFBottom",
            "JSprite 13700; DFPartyHPMeter 13700/13789; DFPartyHPMeter 13700/13826; JSprite 13700/13755; JSprite 13700/13755/13766; " +
            "DFEventBoost 13700/13859; JDynamicText 13700/13903; " +
            "JSprite 13711; DFPartyHPMeter 13711/13789; DFPartyHPMeter 13711/13826; JSprite 13711/13755; JSprite 13711/13755/13766; " +
            "DFEventBoost 13711/13859; JDynamicText 13711/13903; " +
            "JSprite 13722; DFPartyHPMeter 13722/13789; DFPartyHPMeter 13722/13826; JSprite 13722/13755; JSprite 13722/13755/13766; " +
            "DFEventBoost 13722/13859; JDynamicText 13722/13903; " +
            "JSprite 13733; DFPartyHPMeter 13733/13789; DFPartyHPMeter 13733/13826; JSprite 13733/13755; JSprite 13733/13755/13766; " +
            "DFEventBoost 13733/13859; JDynamicText 13733/13903; " +
            "JSprite 13744; DFPartyHPMeter 13744/13789; DFPartyHPMeter 13744/13826; JSprite 13744/13755; JSprite 13744/13755/13766; " +
            "DFEventBoost 13744/13859; JDynamicText 13744/13903; " +
           "JSprite 13882; JSprite 13882/13755; JSprite 13882/13755/13766; DFPartyHPMeter 13882/13789; JObject 13914; " +
            "JSprite 13914/12194; JSprite 13914/13937; DFChainSign 13950; JSprite 13950/15790; JSprite 13950/7811; " +
            "DFBuffStack 13971; JObject 13971/7764; JDynamicText 13971/7764/9791" },
        { "DFTop",
            "JText 242220; JDynamicText 9248/113238; JDynamicText 99716/113257; JDynamicText 134042/242243; " +
            "JDynamicText 242262; JDynamicText 242283; DFButton2 242306; JSprite 242306/242329; DFButton2 121847; " +
            "DFChattingMiniPanel 18182" },
        { "DFBoardMaster",
            "JObject 9287; DFField 9287/9300; JWrappingSprite 9287/9300/123071; JObject 9287/9300/123092; " +
            "JObject 9287/9300/123109; JObject 9287/9300/7090; JSprite 9287/9300/7090/123129; " +
            "JSprite 9287/9300/7090/123152; JObject 9287/9300/7090/119801; JAnimatedSprite 9287/9300/7090/119801/13283; " +
            "DFBoard 9287/9311; JLine 9287/9311/6699; JObject 9287/9322; DFChest 9287/9322/9337; " +
            "JSprite 9287/9322/9337/9337; JRectangle 9287/9322/9337/7751; DFHitManager 9287/9322/9348; " +
            "DFBoardItemManager 9287/9371; DFFieldMapEffects 9287/9322/9396; JObject 9287/9444; JObject 9287/9266; " +
            "DFPartySkill 9287/9593; JRectangle 9287/9593/95913; DFPerfectController 9287/9616; " +
            "DFProjectileController 9287/9322/9653; DFEventController 9287/9322/9696; " +
            "JAnimatedSprite 9287/9322/9696/JAnimatedSprite_Circle; JAnimatedSprite 9287/9322/9696/JAnimatedSprite_CharPos; " +
            "DFEventControllerActions 9287/9322/9696/DFEventControllerActions; " +
            "JRectangle 9287/9322/9696/JRectangleForEventController; JObject 9287/9322/textParticleDamage; " +
            "JDynamicText 9287/9322/textParticleDamage/labelParticleDamage; JSprite 9287/9311/6671+{0-24}; " +
            "DFBoardCharacter 9287/9266/3186+{0-5}; DFBoardCharacter 9287/9322/9464+{0-5}; DFMonster 9287/9322/9429+{0-2}; " +
            "JAnimatedSprite 9287/9322/9696/akJAnimatedSprite{0-1}; JSprite 9287/9322/9696/akJSprite{0-8}; " +
            "JAnimatedSprite 9287/9322/9696/akJAnimatedSprite_Location{0-1}; DFMonsterSeal 9287/9371/m{0-2}; " +
            "JSprite 9287/9371/linl{0-5}; DFRewardItem 9287/9371/li{0-5}" },
        { "DFTextBaloon",
            "JDynamicText 13296" },
        { "DFMonster",
            "JAnimatedSprite 170742; JSprite 170782; JSprite 7751; JSprite 7917; JObject 7944; JObject 170797; " +
            "DFMonsterRunningSkill 170845; DFPartyHPMeter 7860; DFPartyHPMeter 170757; JSlicedSprite 170757/159407" },
        { "DFCutScenes",
            "JSprite FlashTan; JSprite FlashBai; JRectangle DimHei; JSprite FlashN{0-15}; CutInEffect CutIn{0-9}" },
        { "CutInEffect",
            "JObject 95652; JObject 95691; JRectangle 95724; JSprite 95749; JWrappingSprite 95623+{0-4}; JSprite 95770+{0-3}" },
        { "DFHeader",
            "JSprite 13283; JRectangle 6502; JDynamicText 9791" },
        { "DFGameOver",
            "JSprite 13112; DFButton2 133935; JDynamicText 133935/133960/133977; DFButton2 133994; JDynamicText 134023" },
        { "DFDungeonResultPanel",
            "JDynamicText 2077/9791; JDynamicText 109677/113159/1927; JObject 109677/113178; " +
            "JDynamicText 109677/101950/113221=RESULT_EXP; JDynamicText 109677/9248/113238; JDynamicText 109677/99716/113257; " +
            "JDynamicText 109677/113191/113274; JDynamicText 109677/113208/113301; JDynamicText 109677/97543/113324; " +
            "DFButton2 109677/113343; DFButton2 109677/113362; DFButton2 109677/113393; DFButton2 109677/113424; " +
            "DFRewardItem 109677/113159/9237+{0-4}; DFBoardCharacter 109677/113178/3186+{0-4}; " +
            "JDynamicText 109677/113178/101950+{0-4}=RESULT_HERO_EXP; JDynamicText 109677/113178/2143+{0-4}" },
        { "DFGuildHuntResultPanel",
            "DFButton2 Plate; JDynamicText Text_Hunter; JDynamicText Text_Quest; JSprite Image_Win" },
        { "DFTimer",
            "JSprite q{0-7}" },
        { "DFProgressBar",
            "DFPartyHPMeter 200302; JSprite 200302/200408; JObject 200329; JSprite 200329/200358; " +
            "JSprite 200329/200371; JSprite 200329/200382" },
        { "DFStoryConversation",
            "JSprite DFStoryConversation_Background; JSprite DFStoryConversation_SkipHintArrow; " +
            "DFTextBaloon DFStoryConversation_Label; JAnimatedSprite DFStoryConversation_LabelAlert" },
        { "DFBattleTooltip",
            "JObject Panel_TooltipTop; JObject Group_Content; JObject Group_Content/Panel_OptionWithIcon2; " +
            "JSprite Group_Content/Panel_OptionWithIcon2/Sprite_Green; JDynamicText Group_Content/Text_BattleTooltipText; " +
            "JDynamicText Group_Content/Text_BattleTooltipText2" },
        { "DFNewAssetMaster",
            "JSprite 187335; JSprite 187348; JSprite 187363; JObject 9300; JSprite 9300/14414; JSprite 2077; " +
            "JDynamicText 2077/9791; DFBoardCharacter 9300/3186+{0-2}; JSprite 9300/187696+{0-2}; JSprite 9300/187707+{0-2}; JObject 187378; JObject 187378/187409; DFPartyStat 187378/164861; " +
            "DFButton2 187378/163077; JDynamicText 187378/163077/9791; JDynamicText 187378/16207; " +
            "JDynamicText 187378/146753; JDynamicText 187378/164846; DFButton2 187378/187454; " +
            "JDynamicText 187378/187454/9791; DFHeroPortrait 187378/187734; JObject 187475; DFButton2 187475/187500; " +
            "DFButton2 187588; DFButton2 187623; JObject 187658; JObject 187658/187658; DFButton2 187658/187658/113343; " +
            "JSprite 187658/187658/187679" },
        { "DFWorldMap",
            "JUIScrollableArea 15561; JObject 15561/251325; JSprite 15561/251360; DFButton2 15561/251360/123447; " +
            "DFButton2 15561/251360/251416; DFBoardCharacter 15561/251360/3186; JObject 6502; DFButton2 251429; " +
            "JDynamicText 251429/1927; DFButton2 15561/251360/251403+{0-13}; JSprite 15561/251360/251403+{0-13}/251560; " +
            "JSprite 15561/251360/251403+{0-13}/7955+{0-2}; JDynamicText 15561/251360/251403+{0-13}/9791; " +
            "JObject 15561/251360/251403+{0-13}/14414; DFPartyHPMeter 15561/251360/251403+{0-13}/112525; " +
            "JSprite 15561/251360/123447/7955+{0-2}; JDynamicText 15561/251360/123447/9791; JObject 15561/251360/123447/14414; " +
            "DFPartyHPMeter 15561/251360/123447/112525; JSprite 15561/251360/{123447|251416}/13283; JSprite 15561/251360/251416/251638" },
        { "DFDungeonQuestPanel",
            "JObject ResultsBackground; DFButton2 ResultsBackground/CloseButton; JObject ResultsBackground/PaneContainer; " +
            "JUIScrollableArea Scroller; DFRewardItem ResultsBackground/PaneContainer/LevelItem; " +
            "DFPartyHPMeter ResultsBackground/PaneContainer/HPMeter; JSprite ResultsBackground/PaneContainer/Star{0-2}; " +
            "JObject ResultsBackground/PaneContainer/Pane{0-11}; JDynamicText ResultsBackground/PaneContainer/Pane{0-11}/Description; " +
            "DFPartyHPMeter ResultsBackground/PaneContainer/Pane{0-11}/HPMeter; " +
            "DFRewardItem ResultsBackground/PaneContainer/Pane{0-11}/Item" },
        // the global overlay (both scenes) and the chat panel
        { "DFOverlay",
            "JObject 6502; DFButton2 190462/190485; JDynamicText 190462/190485/9791=ui_ok; " +
            "JDynamicText 190462/190485/190492/133977; DFButton2 190462/16373; JDynamicText 190462/16373/9791=ui_cancel; JDynamicText 190462/190515/15582; " +
            "DFRewardItem 190462/190515/112606; JAnimatedSprite 190462/190515/13283; DFButton2 190538/16525; " +
            "JDynamicText 190538/190555; DFRewardItem 190538/190632; JAnimatedSprite 190538/190703; " +
            "JUIScrollableArea 190538/149103; JUIMask 190538/190778; JUIMask 190538/190847; JDynamicText 190910/190933; " +
            "JDynamicText 190910/190972/9791; JDynamicText 190910/191067/9791; JDynamicText 190910/191162/9791; " +
            "DFTextBaloon 7764; JAnimatedSprite 106662; DFTextBaloon 191286; JObject 199; " +
            "DFAttendanceRewardsPanel 191321; DFQuestRewardPanel 191370; JObject 191407; JDynamicText 191407/190933; " +
            "DFMonsterSoul 191407/191444+{0-2}; DFButton2 191407/190485; JDynamicText 191407/190485/9791; " +
            "JDynamicText 191407/190485/190492/133977; DFButton2 191407/133024; DFButton2 191407/16373; JObject 191483; " +
            "JDynamicText 191483/191510; DFRewardItem 191483/191531+{0-5}; DFButton2 191483/191590" },
        { "DFAttendanceRewardsPanel",
            "DFRewardItem Panel_RewardItem{0-4}; JDynamicText Text_Day_0{0-4}; JSprite Sprite_Check_0{0-4}; " +
            "DFButton2 Button_Ok; JDynamicText Button_Ok/OldLabel_Dynamic" },
        { "DFQuestRewardPanel",
            "DFRewardItem 191531+{0-3}; JDynamicText 202297; JDynamicText 202328; JSprite 202375; DFButton2 191590" },
        { "DFNoticePanel",
            "JObject UINoticePanel; JSlicedSprite UINoticePanel/Line; JDynamicText UINoticePanel/Line/UINoticeText; " +
            "JDynamicText UINoticePanel/NoticeText" },
        { "DFChattingPanel",
            "DFObjectPool 18386; JDynamicText 18386/18748; JObject 18386/19049; JObject 18386/19088; JObject 18357; " +
            "JObject 18357/18443; DFButton2 18357/18470; JDynamicText 18357/18515; DFButton2 18357/18566; " +
            "JDynamicText 18357/18611; DFButton2 18357/18662; JObject 18357/18662/17489; DFButton2 18357/18705; " +
            "JObject 18357/18705/17489; DFButton2 18357/18805; JDynamicText 18357/18805/18816; " +
            "DFButton2 18357/18805/18837; JDynamicText 18357/18805/18837/9791; JObject 18357/19133; " +
            "JDynamicText 18386/UIScrollView/Panel/Item_{0-2}" },
    };

    // the panels that the lobby opens on demand are hidden in the scene, a layer in front of the lobby
    static readonly string[] HiddenPanels = { "DFDungeonPanel", "DFSpecialBattlePanel", "DFTeamHeroesPanel", "DFStorePanel", "DFMagiclabPanel",
        "DFSoulDetailPanel", "DFPvpPanel", "DFRewardTierPanel", "DFStatusPanel", "DFFusionPanel", "DFQuestPanel", "DFPreviewPanel",
        "DFLeaderboardPanel", "DFFriendsPanel", "DFSettingsPanel", "DFMailPanel", "DFPackagesPanel", "DFGuildPanel", "DFGuildBattlePanel",
        "DFAccountStatsPanel", "DFEventMap", "DFSkillTreePanel", "DFChampionRoadPanel", "DFRoulette", "DFMiniPartyPanel",
        "DFPartySelectionPanel", "DFVipPanel", "DFCostumeBannerPanel" };

    // the buttons placed so far
    static int buttons;

    // the masters that wire their parts together in their OnInitialize awake after them
    static readonly string[] AwakeAfterParts = { "DFGame", "DFDungeonMaster" };

    // ---- SceneGame ----

    static void BuildGame()
    {
        Title = null;
        GameObject jmap = BuildRoots();
        BuildAudio();
        BuildOverlay(jmap);
        Node(jmap, "DFChattingPanel", "DFChattingPanel");
        Node(jmap, "DFFireWorks", "FireWorks");
        Node(jmap, "OnlineImageManager", "OnlineImageManager"); // the banners' and lists' downloaded images
        ((JObject)Node(jmap, "DFNoticePanel", "DFNoticePanel")).visible_ = false; // the ticker, hidden until a notice
        DFGame game = (DFGame)Node(jmap, "DFGame", "DFGame");
        Transform lobby = game.transform.Find(S(131553));
        foreach (Transform child in lobby)
        {
            JObject panel = child.GetComponent<JObject>();
            if (panel == null || Array.IndexOf(HiddenPanels, panel.GetType().Name) < 0) continue;
            panel.visible_ = false;
            // a layer in front of the lobby's own buttons; the status, which opens over the others (the team panel's
            // portraits, its hero list, the preview), a layer further: its backdrop (-21) before their buttons (-20 with their z_modifier_)
            child.localPosition = new Vector3(0f, 0f, panel is DFStatusPanel ? -26f : -10f);
            panel.pos_ = Vector4.zero; // docked on the screen, as its prefab holds it (not one screen up, JObject's default)
            // its prefab's backdrop: an open panel takes the taps on its area (the lobby's characters and NPCs behind
            // it), behind its own parts and the lobby's buttons (depth -5)
            JObject backdrop = Backdrop((JObject)Node(child.gameObject, "JObject", "backdrop"), 5f);
            // the party picker slides in and out (DFMiniPartyPanel.ShowPartyMode, OnPartyConfirm) and stays shown: its own area
            if (panel is DFMiniPartyPanel) backdrop.size_ = new Vector4(1f, 1f, 0f, 0f);
        }
        // and the panels inside them that open and slide on their own (the arena's item panel, the hub's modes): docked on theirs
        foreach (string inner in new[] { S(160657) + "/" + S(201145), S(160314) + "/DFSpecialDungeonPanel", S(160314) + "/DFTemporalTower",
            S(160314) + "/DFRaidPanel", S(160314) + "/DFGuildHuntPanel" }) lobby.Find(inner).GetComponent<JObject>().pos_ = Vector4.zero;
        // hidden as the scene holds them until the battle and the quest list show them
        foreach (string hidden in new[] { S(93928) + "/" + S(102785), S(93928) + "/" + S(102748), S(131636), S(131581) }) Hide(game, hidden);
        // the world map's overlay (DFWorldMap's uiOverlay, shown with the map, hidden by HideMap): its prefab's box over
        // the screen, in front of the lobby's board and NPCs, behind the map's buttons and the lobby's back (depth -5)
        Backdrop(game.transform.Find(S(131581) + "/" + S(6502)).GetComponent<JObject>(), -5f);
        game.transform.Find(S(93928) + "/" + S(102748)).localPosition = new Vector3(0f, 0f, -10f); // the story dialogue in front of the board it talks over
        // the panels that open over another panel's buttons (the soul detail, the fusion and the skill tree over the status
        // panel's buttons and souls, the guild's donate panel over its level tab's donate button, the VIP panel over the
        // store's tabs): a layer further in front (depth -38), their backdrop (-37) before the buttons they cover (the
        // status's -36), their own buttons (-48) behind the popups (-50), as far as the status panel lays its
        // souls (9.6 heights up, DFStatusPanel's partyMain) and the VIP panel lies from the store (300 lobby widths to
        // the left, DFVipPanel.RefreshPanel's shake); the lobby's back in front of those backdrops (-39 with its z_modifier_)
        foreach (Transform over in new[] { lobby.Find(S(160572)), lobby.Find(S(128727)), lobby.Find(S(161746)), lobby.Find(S(161628) + "/" + S(149212)), lobby.Find(S(162128)) })
        {
            over.localPosition = new Vector3(0f, 0f, -38f - over.parent.position.z);
            Backdrop((JObject)Node(over.gameObject, "JObject", "backdrop"), 1f).size_ = new Vector4(0f, 0f, 400000f, 400000f);
        }
        lobby.Find(S(135928)).localPosition = new Vector3(0f, 0f, -29f);
        Serialized();
        // the dungeon panel's list a view that fits its widest rows: DFDungeonPanel.RefreshStageList's Solo rows, 792 wide,
        // within the 8 a side that ApplySource gives a featured event (a 400 view holds none: no column, ObjectPool.SetItems)
        lobby.Find(S(109677) + "/panel_included_top/panel_cutter_bot/panel_dungeon").GetComponent<DFObjectPool>().size_ = new Vector4(0f, 0f, 808f, 400f);
        // the hero list scrolls its rows as its prefab's scroll area does: a swipe moves the list's panel, its content
        Transform heroList = lobby.Find(S(160388) + "/" + S(2090) + "/" + S(153415) + "/TopBar/LeftControls/Pool/UIScrollView");
        heroList.GetComponent<tk2dUIScrollableArea>().contentContainer = heroList.Find("Panel").gameObject;
        // and so does the party's edit page its hero list (DFPartyPanel's partyPool)
        Transform editList = lobby.Find(S(160388) + "/" + S(2090) + "/" + S(136250) + "/mainContainer/" + S(193755) + "/" + S(193973) + "/partyPool/UIScrollView");
        editList.GetComponent<tk2dUIScrollableArea>().contentContainer = editList.Find("Panel").gameObject;
        SegmentParts();
        Game = game;
        Lobby = (DFLobbyMaster)lobby.GetComponent<DFLobbyMaster>();
        // the labels that the code gives only their arguments hold their text code in the scene
        Transform settings = Lobby.transform.Find(S(161370) + "/" + S(217413));
        settings.Find(S(217556)).GetComponent<JDynamicText>().string_code_ = "SETTING_PLAYER_ID";
        settings.Find(S(217581)).GetComponent<JDynamicText>().string_code_ = "SETTING_PLAYER_NAME";
    }

    // The board's path segments (DFBoard's segment pool, one prefab a layer: pool 7116, 7129, 7140, 7151, 7160) are
    // prefabs with a head (S(7171), the path's end, looked up by name) and a body (any other child): a blank
    // placeholder from Resources has neither, and the board's groups then have no head to place (DFBoard.PlaceGroup).
    static void SegmentParts()
    {
        foreach (int layer in new[] { 7116, 7129, 7140, 7151, 7160 })
        {
            GameObject segment = (GameObject)Resources.Load(S(layer), typeof(GameObject));
            if (segment == null || segment.transform.Find(S(7171)) != null) continue;
            new GameObject(S(7171)).transform.parent = segment.transform;
            new GameObject("body").transform.parent = segment.transform;
        }
    }

    // DFOverlay, the global popups; those that it opens on demand are hidden in the scene
    static void BuildOverlay(GameObject jmap)
    {
        Component overlay = Node(jmap, "DFOverlay", "DFOverlay");
        overlay.transform.localPosition = new Vector3(0f, 0f, -50f); // the popups in front of every scene object
        // its prefab's box over the screen, behind the popups: it takes the taps behind them (DFOverlay gives it its tap handler)
        Backdrop(overlay.transform.Find(S(6502)).GetComponent<JObject>(), 0f);
        foreach (int popup in new[] { 191321, 191370, 191407, 191483 }) Hide(overlay, S(popup));
    }

    // a box over the screen that takes the taps on it, at a depth of its own before its parent
    static JObject Backdrop(JObject box, float z)
    {
        box.pos_ = Vector4.zero;
        box.size_ = new Vector4(0f, 0f, 20000f, 20000f);
        box.bounding_box_clickable_ = true;
        box.transform.localPosition = new Vector3(0f, 0f, z);
        return box;
    }

    static void Hide(Component parent, string path)
    {
        parent.transform.Find(path).GetComponent<JObject>().visible_ = false;
    }

    // What the scene's objects hold before any Awake (serialized references and values): each JAnimatedSprite's
    // tk2d sprite, each tk2d sprite's collection, each list's 400x400 view, the board's touches.
    static void Serialized()
    {
        // Unity fills a loaded scene's serialized fields before any Awake runs; here these values
        // are written only in this method, which BuildGame calls after every node has been made
        // and its component added.
        FieldInfo animated = typeof(JAnimatedSprite).GetField("animatedSprite", BindingFlags.NonPublic | BindingFlags.Instance);
        tk2dSpriteCollectionData sprites = new GameObject("SpriteCollection").AddComponent<tk2dSpriteCollectionData>();
        sprites.blankSize = new Vector2(80f, 80f); // the scene's art is not shipped either: blank placeholders
        foreach (GameObject g in PlayerLoop.Objects)
        {
            if (g.GetComponent<JAnimatedSprite>() != null) animated.SetValue(g.GetComponent<JAnimatedSprite>(), g.GetComponent<tk2dAnimatedSprite>());
            if (g.GetComponent<tk2dBaseSprite>() != null && g.GetComponent<tk2dBaseSprite>().Collection == null) g.GetComponent<tk2dBaseSprite>().Collection = sprites;
            if (g.GetComponent<DFObjectPool>() != null)
            {
                g.GetComponent<DFObjectPool>().size_ = new Vector4(0f, 0f, 400f, 400f);
                g.transform.Find("UIScrollView/Panel").GetComponent<JObject>().pos_ = Vector4.zero; // unscrolled: the list's first row in view
            }
            if (g.GetComponent<DFCanvasPool>() != null) g.transform.Find("mask/content").GetComponent<JObject>().pos_ = Vector4.zero; // unscrolled too
            // the board takes the touches on its cells (no code of the board sets it: its prefab did)
            // and its box over them: DFBoard.ResizeBoard lays the cells up and to the right of its position
            if (g.GetComponent<DFBoard>() != null)
            {
                g.GetComponent<DFBoard>().bounding_box_clickable_ = true;
                g.GetComponent<DFBoard>().bounding_box_origin_ = new Vector4(-0.5f, -0.5f, 0f, 0f);
            }
            // the party picker's rows sit in pixels (DFPartySelectionPanel.SetPartyData: the portrait list 960x380): no share of the screen
            if (g.GetComponent<DFPartySelectionPanel>() != null) g.transform.Find("PartySelectionPanel").GetComponent<JObject>().size_ = Vector4.zero;
            // and the bottom bar's plates their taps (DFBottom.BindSlot's handler)
            if (g.GetComponent<DFBottom>() != null)
                foreach (int plate in new[] { 13700, 13711, 13722, 13733, 13744 }) g.transform.Find(S(plate)).GetComponent<JObject>().bounding_box_clickable_ = true;
        }
    }

    // a node of the type under parent (found or made), with what the scene gives it and its own children
    public static Component Node(GameObject parent, string typeName, string path)
    {
        Type type = typeof(JObject).Assembly.GetType(typeName) ?? typeof(Transform).Assembly.GetType("UnityEngine." + typeName);
        GameObject at = parent;
        foreach (string name in path.Split('/'))
        {
            Transform child = at.transform.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.parent = at.transform;
                child.gameObject.AddComponent<JObject>();
            }
            at = child.gameObject;
        }
        if (at.GetComponent(type) == null)
        {
            // Unity's scene load creates every object and sets its serialized fields before any
            // Awake. Here each node is built on its own. The types in AwakeAfterParts get their
            // table children before their component is added, and every other type gets its
            // children after.
            bool partsFirst = Array.IndexOf(AwakeAfterParts, typeName) >= 0;
            if (partsFirst) Parts(at, typeName);
            // A node first made as a plain parent on another path carries a placeholder JObject.
            // When the table later asks for it with another type, that JObject is destroyed and
            // the requested type added. A loaded scene holds each object's own components from the
            // start.
            if (at.GetComponent<JObject>() != null && type != typeof(JObject)) UnityEngine.Object.DestroyImmediate(at.GetComponent<JObject>());
            if (at.GetComponent<Renderer>() == null) at.AddComponent(type == typeof(JSimpleSprite) ? typeof(SpriteRenderer) : typeof(MeshRenderer));
            if (type == typeof(JDynamicText)) at.AddComponent<TextMesh>();
            if (type == typeof(JText)) at.AddComponent<tk2dTextMesh>();
            if (type == typeof(JAnimatedSprite)) at.AddComponent<tk2dAnimatedSprite>();
            if (type == typeof(JSlicedSprite)) at.AddComponent<tk2dSlicedSprite>();
            if (type == typeof(JSprite) || type == typeof(JRectangle)) at.AddComponent<tk2dSprite>();
            if (type == typeof(JUIScrollableArea))
            {
                at.AddComponent<tk2dUIItem>();
                at.AddComponent<tk2dUIScrollableArea>();
                at.AddComponent<BoxCollider>();
            }
            Component added = at.AddComponent(type);
            if (added is DFButton2)
            {
                ((DFButton2)added).button_enabled_ = true;
                ((DFButton2)added).z_modifier_ = -10f; // in front of the panel it sits on
                // a size that a tap can hit, at a place of its own in its parent (the scene's layout isn't
                // reproduced: where the code lays a button out, its own SetPosition moves it)
                ((DFButton2)added).size_ = new Vector4(0f, 0f, 40f, 40f);
                ((DFButton2)added).pos_ = new Vector4(0f, 0f, 40f * (buttons % 16), -40f * (buttons / 16));
                buttons++;
            }
            if (added is NpcActor || added is DFEventNPC) ((JObject)added).size_ = new Vector4(0f, 0f, 160f, 200f); // a character's box, not its parent's
            if (added is DFObjectPool)
            {
                ((DFObjectPool)added).item_prefix_ = "Item";
                ((DFObjectPool)added).item_size_ = new Vector2(400f, 100f);
            }
            if (!partsFirst) Parts(at, typeName);
        }
        return at.GetComponent(type);
    }

    // the children that the table gives a node of the type; "path@x,y,dx,w,h": where the scene places them (the
    // i-th of a range dx further right) and their size, so that a tap finds the one it aims at; "path=CODE": a
    // label's text code
    static void Parts(GameObject at, string typeName)
    {
        string specs;
        if (Children.TryGetValue(typeName, out specs))
            foreach (string spec in specs.Split(new[] { "; " }, StringSplitOptions.None))
            {
                string[] code = spec.Substring(spec.IndexOf(' ') + 1).Split('=');
                string[] path = code[0].Split('@');
                int i = 0;
                foreach (string p in Expand(path[0]))
                {
                    Component c = Node(at, spec.Substring(0, spec.IndexOf(' ')), p);
                    if (code.Length > 1) ((JDynamicText)c).string_code_ = code[1];
                    float[] xy = path.Length < 2 ? null : Array.ConvertAll((path[1] + ",0,0,0").Split(','), float.Parse);
                    if (xy != null) ((JObject)c).pos_ = new Vector4(0f, 0f, xy[0] + xy[2] * i++, xy[1]);
                    if (xy != null && xy[3] > 0f) ((JObject)c).size_ = new Vector4(0f, 0f, xy[3], xy[4]);
                }
            }
    }

    // the names of a spec's path: offsets through the pool, "{a-b}" ranges and "{x|y}" lists unrolled
    static IEnumerable<string> Expand(string path)
    {
        List<string> paths = new List<string> { "" };
        foreach (string seg in path.Split('/'))
        {
            List<string> names = new List<string>();
            int open = seg.IndexOf('{');
            if (open < 0) names.Add(Name(seg));
            else
            {
                string inner = seg.Substring(open + 1, seg.IndexOf('}') - open - 1);
                List<string> each = new List<string>(inner.Split('|'));
                string[] range = inner.Split('-');
                if (each.Count == 1)
                {
                    each.Clear();
                    for (int i = int.Parse(range[0]); i <= int.Parse(range[1]); i++) each.Add(i.ToString());
                }
                foreach (string one in each) names.Add(Name(seg.Substring(0, open) + one + seg.Substring(seg.IndexOf('}') + 1)));
            }
            List<string> next = new List<string>();
            foreach (string p in paths)
                foreach (string n in names) next.Add(p.Length == 0 ? n : p + "/" + n);
            paths = next;
        }
        return paths;
    }

    static string Name(string seg)
    {
        int plus = seg.IndexOf('+');
        string head = plus < 0 ? seg : seg.Substring(0, plus);
        int offset;
        if (!int.TryParse(head, out offset)) return seg;
        return SecondaryResourceLoader.bxs(offset) + (plus < 0 ? "" : seg.Substring(plus + 1));
    }
}
