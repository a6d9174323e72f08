// Builds the lobby as the game scene holds it: DFLobbyMaster with every child it looks up, each panel with the
// children it looks up, and so on down. The table below is read from each class's code (OnInitialize first, then
// the methods that look up children later, e.g. RefreshLobby, RefreshLayout, DFAccountBar.RefreshPartyInfo):
// "Type path; ..." per class, a path's segments pool offsets (names through SecondaryResourceLoader.bxs, as the
// code's FindChild/FindByPath take them; "N+x" is bxs(N) + "x") or plain names; "{a-b}" in a segment stands for
// each index a..b, as the code's loops look them up. Missing parents are plain JObjects. The scene around it
// (fonts, audio, overlay, DFNetwork) is StorySocialScene's.
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;

public static class LobbyScene
{
    static readonly Dictionary<string, string> Children = new Dictionary<string, string>
    {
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
            "DFButton2 1788; JObject 1813; DFHeroPortrait 1820; JDynamicText 1837; DFPartyHPMeter 1846; " +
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
            "DFPartyHPMeter enemy_hp_meter; DFRunningSkill running_skill; JSprite targeting_arrow" },
        { "DFDamageNumber",
            "JSprite 96118; JSprite 96137; JSprite 96105+0; JSprite 96105+1; JSprite 96105+2; JSprite 96105+3; JSprite 96105+4; JSprite 96105+5" },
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
            "DFObjectPool panel_partylist; JDynamicText text_error; DFButton2 panel_minipartylist/boton_close; " +
            "JSlicedSprite panel_included_top/panel_cutter_bot/boton_amazonas/onOff; " +
            "JDynamicText panel_included_top/panel_cutter_bot/boton_amazonas/text; " +
            "JSlicedSprite panel_included_top/panel_cutter_bot/boton_normal/onOff; " +
            "JDynamicText panel_included_top/panel_cutter_bot/boton_normal/text; " +
            "JSlicedSprite panel_included_top/panel_cutter_bot/boton_dificil/onOff; " +
            "JDynamicText panel_included_top/panel_cutter_bot/boton_dificil/text; " +
            "JSlicedSprite panel_included_top/panel_cutter_bot/boton_solomedio/onOff; " +
            "JDynamicText panel_included_top/panel_cutter_bot/boton_solomedio/text; " +
            "JSprite panel_included_top/panel_cutter_bot/onfo_{0-5}" },
        { "DFObjectPool",
            "JUIScrollableArea UIScrollView; JObject UIScrollView/Panel/Item" },
        { "DFSpecialBattlePanel",
            "JObject List; JObject Workshop; JUIScrollableArea Scroll/SpotInfoScroll; " +
            "DFButton2 Scroll/SpecialDungeonButton; DFButton2 Scroll/ScuderyButton; " +
            "DFButton2 Scroll/InvasionButton; DFButton2 Scroll/SuicideBombButton; DFButton2 Scroll/RaidButton; " +
            "DFButton2 Scroll/GuildButton; DFButton2 Scroll/NCStudyButton; " +
            "DFSpecialDungeonPanel DFSpecialDungeonPanel; DFTower DFTemporalTower; DFRaidPanel DFRaidPanel; " +
            "DFGuildHuntPanel DFGuildHuntPanel" },
        { "DFSpecialDungeonPanel",
            "DFButton2 2090/109731; DFButton2 2090/109766; DFButton2 2090/109807; JSprite 2090/227027; " +
            "DFRewardItem 2090/227058; JDynamicText 2090/227087; DFButton2 2090/227112; " +
            "JDynamicText 2090/227143; JDynamicText 2090/227156; JDynamicText 2090/227185; " +
            "JDynamicText 2090/227216; JDynamicText 2090/227245; JDynamicText 2090/227272; JTimer 2090/227307; " +
            "JSlicedSprite 2090/109731/14414; JDynamicText 2090/109731/9791; JSlicedSprite 2090/109766/14414; " +
            "JDynamicText 2090/109766/9791; JSlicedSprite 2090/109807/14414; JDynamicText 2090/109807/9791; " +
            "DFRewardItem 2090/227002+{0-6}" },
        { "DFRewardItem",
            "JSprite 127677; JSprite 127765; JDynamicText 212279; JText 212286; JAnimatedSprite 212297" },
        { "DFTower",
            "DFObjectPool Floor Carousel; JTimer Carousel Timer; JDynamicText Floor Text; " +
            "JObject Floor Template (For Reference); DFButton2 Challenge Button; JDynamicText Challenge Text; " +
            "JDynamicText Floor Label/Label; DFAccountBar Account Bar; " +
            "JDynamicText Floor Carousel/Notifications (For Reference)/Label; JSprite Floor Background {1-3}; " +
            "DFRewardItem Floor Reward {0-5}; JSprite Floor Carousel/Group {1-3}; " +
            "JSprite Floor Carousel/Group {1-3}/Shiso" },
        { "DFRaidPanel",
            "JUIScrollableArea PanelLighter/MapListWindow/ScrollableArea; " +
            "DFPartyHPMeter PanelLighter/PartyHPMeter; JSprite PanelLighter/SelectWindow; " +
            "JTimer PanelLighter/SelectTimer/DateTime; DFButton2 PanelLighter/Close; " +
            "DFButton2 PanelLighter/SelectWindow/HeroTearBonusButton; " +
            "JDynamicText PanelLighter/SelectWindow/Gage/area; " +
            "JDynamicText PanelLighter/MapListWindow/ScrollableArea/Contents/Separator/AreaNew; " +
            "JDynamicText PanelLighter/MapListWindow/ScrollableArea/Contents/Separator/Possible; " +
            "JDynamicText PanelLighter/GageWindow/Name; " +
            "DFButton2 PanelLighter/MapListWindow/ScrollableArea/Contents/MapListButton{0-4}/SelectButton; " +
            "JObject PanelLighter/MapListWindow/ScrollableArea/Contents/RankButton{0-2}" },
        { "DFGuildHuntPanel",
            "JTimer 143637/143658; DFButton2 143637/135999; JDynamicText 143637/143689; " +
            "DFObjectPool 143637/143823; DFButton2 143637/143894; DFButton2 143637/143953; " +
            "JSprite 143637/144002; JSimpleSprite 143637/144041; DFObjectPool 144090/110171; " +
            "JDynamicText 144090/110171/144121; JTimer 144090/110171/144182" },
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
            "JObject TopBar/LeftControls/Pool/Row{1-7}; JDynamicText TopBar/LeftControls/Pool/Label{1-7}" },
        { "DFPartyPanel",
            "DFButton2 mainContainer/193755/yesButton; DFButton2 mainContainer/193755/noButton; " +
            "JDynamicText mainContainer/193755/193778/textLabel; " +
            "DFButton2 mainContainer/193755/packsContainer/editPartyButton; " +
            "JDynamicText mainContainer/193755/packsContainer/editPartyButton/textLabel; " +
            "JUIScrollableArea mainContainer/193755/packsContainer/dynamicTextScrollableArea; " +
            "DFPartyStat mainContainer/193755/packsContainer/chargenContainer/agilityContainer; " +
            "DFHeroPortrait mainContainer/193755/193973/premadePortrait; " +
            "DFHeroPortrait mainContainer/193755/193973/defaultPortrait; " +
            "DFHeroPortrait mainContainer/193755/193973/randomPortrait; " +
            "DFHeroPortrait mainContainer/193755/193973/limitPortrait; " +
            "DFHeroPortrait mainContainer/193755/193973/chargenPortrait; " +
            "DFObjectPool mainContainer/193755/193973/partyPool; " +
            "DFHeroPortrait mainContainer/193755/packsContainer/portrait{0-4}; " +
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
            "DFButton2 MainPanel/SubMenu{1-3}_btn; JObject MainPanel/SubMenu{1-3}_btn/Selected" },
        { "DFMagiclabPanel",
            "DFButton2 160502/128769; DFButton2 160502/165135; JAnimatedSprite 160502/165135/161297; " +
            "JUIScrollableArea 160502/165108/15561; JObject 160502/165108/165188; JObject 160502/165108/94435; " +
            "JDynamicText 160502/165108/165247; JObject 160502/165108/94527; JDynamicText 160502/165108/165284; " +
            "JObject 160502/165108/165319; JDynamicText 160502/165108/165340; JObject 160502/165108/165367; " +
            "JDynamicText 160502/165108/165394; DFButton2 160502/165108/165427; " +
            "JObject 160502/165108/165478/166177; JObject 160502/165108/165478/166240; " +
            "JObject 160502/165108/165942/166303; JObject 160502/165108/165942/166362; " +
            "JObject 160502/165108/165541/166177; JObject 160502/165108/165541/166240; " +
            "JObject 160502/165108/165618/166177; JObject 160502/165108/165618/166240; " +
            "JObject 160502/165108/165867/166177; JObject 160502/165108/165867/166240; " +
            "JObject 160502/165108/165701/166177; JObject 160502/165108/165701/166240; " +
            "JObject 160502/165108/165786/166177; JObject 160502/165108/165786/166240; " +
            "JObject 160502/165108/166005/166177; JObject 160502/165108/166092/166177; " +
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
            "JDynamicText 224667/224688/224713/9791; DFButton2 224667/224688/153596; " +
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
            "DFButton2 201145/16446; JDynamicText 201145/201166; DFHeroPortrait 200622/200940+{0-3}; " +
            "JObject 200975+{0-2}; JDynamicText 200975+{0-2}/201012; JDynamicText 200975+{0-2}/201027; " +
            "DFButton2 200975+{0-2}/16446; DFHeroPortrait 200975+{0-2}/193834+{0-3}; " +
            "DFRewardItem 136636/201069+{1-4}; DFButton2 201145/201193+{0-3}" },
        { "DFRewardTierPanel",
            "JObject info; DFObjectPool item_pool; JUIScrollableArea item_pool/scrollable_area; " +
            "JDynamicText item_pool/display_text; JObject item_pool/display_bg; DFButton2 buy_wnd; " +
            "DFButton2 claim_wnd; JDynamicText claim_wnd/cost; JDynamicText item_pool/tier_txt_{1-3}" },
        { "DFStatusPanel",
            "JDynamicText party/party_main/Level; JDynamicText party/party_main/Exp; " +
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
            "DFButton2 party/monster_expanded/ToggleAll; JDynamicText party/monster_expanded/Status/Text; " +
            "JDynamicText party/monster_expanded/Limit/Text; DFButton2 party/monster_expanded/btn_collapse; " +
            "DFButton2 party/monster_expanded/History; DFObjectPool party/monster_expanded/MonsterList; " +
            "DFPartyStat party/monster_expanded/stat_meter/DFPartyStat; " +
            "JObject party/monster_expanded/stat_meter/baby_releasable; DFButton2 party/monster_expanded/Fuse; " +
            "DFButton2 party/monster_expanded/fuse_select/Cancel; " +
            "DFButton2 party/monster_expanded/fuse_select/Release; " +
            "JDynamicText party/monster_expanded/fuse_select/Detail/Text; " +
            "JDynamicText party/monster_expanded/fuse_select/Total/Text; " +
            "DFEventBoost party/party_main/boost_meter; JDynamicText party/party_main/Storyline/Cost; " +
            "JSprite party/party_main/Storyline/vartouch; JObject Cost; JObject vartouch; JObject Text; " +
            "JObject Active_Animation; JObject monster_selected; JObject monster_party; JObject CommonCover; " +
            "JDynamicText party/monster_expanded/btn_collapse/Text; " +
            "DFButton2 party/monster_expanded/stat_meter/baby_releasable/Baby_{0-5}" },
        { "DFEventBoost",
            "JDynamicText 114313; JDynamicText 114324; JSprite 1938" },
        { "DFFusionPanel",
            "JObject 128727/128769; DFButton2 128727/128752/121847; JDynamicText 128727/128752/16207; " +
            "DFObjectPool 128727/128752/128794; DFButton2 128727/128752/128817; " +
            "JDynamicText 128727/128752/128856; JObject 128727/128752/128879; JObject 128727/128752/128896; " +
            "DFHeroPortrait 128727/128752/128923; DFHeroPortrait 128727/128752/128974; " +
            "DFHeroPortrait 128727/128752/129025; DFRewardItem 128727/128752/129066; " +
            "DFButton2 128727/128752/129117; JDynamicText 128727/128752/129117/1927; " +
            "JDynamicText 128727/128752/129117/2380; JDynamicText 128727/128752/129172; " +
            "JObject 128727/128752/129223; DFHeroPortrait 128727/128752/129252; " +
            "DFHeroPortrait 128727/128752/129305; DFHeroPortrait 128727/128752/129358; " +
            "DFPartyStat 128727/128752/129401; DFButton2 128727/128752/129456; " +
            "JDynamicText 128727/128752/129456/2380; JDynamicText 128727/128752/129515; " +
            "DFButton2 128727/128752/129570; JDynamicText 128727/128752/129570/2380" },
        { "DFQuestPanel",
            "DFButton2 160861/201979; DFButton2 160861/202004; DFObjectPool 160861/202043/202095; " +
            "DFObjectPool 160861/202062/202095; DFButton2 160861/202062/202116; " +
            "JDynamicText 160861/202062/202161; DFPartyHPMeter 160861/202043/112525; " +
            "DFRewardItem 160861/202043/112615; JTimer 160861/202043/202190" },
        { "DFPreviewPanel",
            "JObject 160884/199376; JDynamicText 199321/199422; JObject 6502; JDynamicText 160884/16207; " +
            "JObject 199321/14414; JDynamicText 160884/146753; DFPartyStat 160884/164861; " +
            "DFHeroPortrait 160884/187734; DFEventBoost 160884/13859; DFPartyStat 199321/199499; " +
            "DFButton2 199321/199439; DFButton2 199321/95331; DFPartyStat 199321/199526; " +
            "JDynamicText 199321/199526/199559; DFObjectPool 160884/199399; JObject 199321/199526/15561; " +
            "JObject 199321/199526/199584; DFButton2 199321/199474; JSlicedSprite 199321/199474/162221; " +
            "JDynamicText 199321/199474/1927; JDynamicText 199321/199474/2380" },
        { "DFLeaderboardPanel",
            "JObject 157710; JSlicedSprite 157745; JDynamicText 157800; DFObjectPool 157855; DFButton2 157930; " +
            "JObject 158025; JDynamicText 158098; JDynamicText 158177/158248; JDynamicText 158177/158267; " +
            "DFObjectPool 158282; JDynamicText 158282/159057" },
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
            "DFButton2 _PopUpGroup/_JoinButton" },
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
            "JObject 161448; JObject 168982; DFButton2 169027; DFButton2 169102; DFObjectPool 169185" },
        { "DFPackagesPanel",
            "JRectangle 14414; DFButton2 146442; JDynamicText 137663; JDynamicText 146483; JDynamicText 146516; " +
            "JDynamicText 135911/192316; DFObjectPool 95308; JSprite 192347; JAnimatedSprite 199; " +
            "JDynamicText 192420; JAnimatedSprite 192441" },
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
            "JObject 148467/148588/1938; JObject 148467/148653/1938; JObject 148467/148706/1938" },
        { "DFGuildBattlePanel",
            "DFGuildBattleGuildItem GuildItemLeft; DFGuildBattleGuildItem GuildItemRight; " +
            "DFObjectPool MemberPool; DFObjectPool HistoryPool; DFButton2 Btn_SwitchTeam" },
        { "DFGuildBattleGuildItem",
            "JDynamicText 123856; JDynamicText 124068; JDynamicText 134254; JSprite 134285; JDynamicText 134316; " +
            "JSlicedSprite 134347; JDynamicText 134376" },
        { "DFAccountStatsPanel",
            "JObject TopPanel; JDynamicText BottomPanel/AccumAPText; JDynamicText BottomPanel/Cost; " +
            "DFButton2 ButtonReset; DFButton2 ButtonBuy; JDynamicText ButtonBuy/Text; JDynamicText BottomPanel/ItemIcongold/Count; " +
            "JDynamicText BottomPanel/ItemIcongold/Left; JDynamicText BottomPanel/ItemIcongold/Cost; DFButton2 BottomPanel/ItemIcongold/PlusButton; " +
            "DFButton2 BottomPanel/ItemIcongold/MinusButton; JDynamicText BottomPanel/ItemIcongems/Count; JDynamicText BottomPanel/ItemIcongems/Left; " +
            "JDynamicText BottomPanel/ItemIcongems/Cost; DFButton2 BottomPanel/ItemIcongems/PlusButton; DFButton2 BottomPanel/ItemIcongems/MinusButton" },
        { "DFEventMap",
            "DFCanvasPool 121753; JDynamicText 121772; JSprite 121795; JDynamicText 121818; DFButton2 121847; " +
            "JSprite 121753/121921/121988; JSimpleSprite 121753/121921/122011; " +
            "JDynamicText 121753/121921/122044; JObject 121753/122065; JObject 121753/121921/14414; " +
            "JObject 121753/121870+{0-5}" },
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
            "JSprite 222101/223685/223774" },
        { "DFChampionRoadPanel",
            "DFCanvasPool InfinityPool; JSprite InfinityPool/MountainPool/MountainTile; " +
            "JWrappingSprite InfinityPool/MountainPool/MountainWrapper; " +
            "JSprite InfinityPool/MountainPool/Player; JObject RoadUI; JDynamicText RoadNameText; " +
            "JObject RulesButton; JDynamicText DayText; JDynamicText RewardUI/DayText; " +
            "DFButton2 RewardUI/BaseButton; DFButton2 RewardUI/ProperButton; DFButton2 RewardUI/VictoryButton; " +
            "JObject RewardUI/CloseButton; JTimer RewardUI/LifeTimer; JDynamicText RewardUI/MonsterAppear; " +
            "DFButton2 UpButton; DFButton2 DownButton; JDynamicText RankUI/DayText; JDynamicText RankUI/16506; " +
            "DFButton2 RankUI/LoginButton; JSprite InfinityPool/MountainObstacle{0-3}; " +
            "JSprite RankUI/Ranking{1-4}; DFRewardItem RankUI/Reward{1-5}" },
        { "DFEventPanel",
            "JSprite IMG_BG; JSimpleSprite IMG_THUMB; JDynamicText LABEL_EVENT_NAME; JObject IMG_RED_DOT" },
        { "DFQuickQuestBar",
            "JDynamicText Description; JDynamicText Title; DFButton2 Button_1; DFButton2 Button_SkipQuest; " +
            "DFRewardItem RewardItem_{0-7}" },
        { "DFRoulette",
            "JSprite 161972; JSprite 216856; DFButton2 113343; DFRewardItem 161972/9237+{0-7}" },
        { "DFChattingMiniPanel",
            "DFButton2 18155/18182; JDynamicText 18155/18182/9791; DFButton2 18155/18207" },
        { "DFMiniPartyPanel",
            "JObject 2090; DFButton2 169602; DFButton2 169643; JDynamicText 169686; DFButton2 169735; " +
            "JSprite 169758; JDynamicText 169787; JDynamicText 169814; DFButton2 169849; JDynamicText 169882; " +
            "DFButton2 169957; JDynamicText 169957/1927; JDynamicText 169957/169984; DFButton2 169987; " +
            "JDynamicText 169987/169984; DFButton2 170024; JDynamicText 170024/169984; JDynamicText 170024/1927; " +
            "JDynamicText 170067/9791; JObject 170146; JObject 170163; DFHeroPortrait 169537+{0-4}" },
        { "DFPartySelectionPanel",
            "JDynamicText PartySelectionPanel/Title; DFButton2 PartySelectionPanel/ClearButton; " +
            "DFHeroPortrait PartySelectionPanel/HomeSlot; DFHeroPortrait PartySelectionPanel/HeroSlot; " +
            "DFHeroPortrait PartySelectionPanel/Companion1Slot; " +
            "DFHeroPortrait PartySelectionPanel/Companion2Slot; " +
            "DFHeroPortrait PartySelectionPanel/Companion3Slot; " +
            "DFObjectPool PartySelectionPanel/PortraitScrollView; DFButton2 PartySelectionPanel/ResetOverlay; " +
            "JDynamicText PartySelectionPanel/IdBox/Text; JDynamicText PartySelectionPanel/ShopBox/Text; " +
            "DFButton2 PartySelectionPanel/ShopBox/PawnButton" },
        { "DFVipPanel",
            "DFRewardItem REWARDITEM; JDynamicText REWARD_PERCENT_TEXT; DFPartyHPMeter BAR; " +
            "JUIScrollableArea SCROLLAREA_NEEDDD_SCROLL; JDynamicText LEVELINFO_TEXT; " +
            "JDynamicText NEXTLEVEL_CONDITION_TEXT; DFButton2 LEFTARROW; DFButton2 RIGHTARROW; " +
            "JDynamicText NEXTLEVEL_ANYTIME; JTimer TIMER; DFRewardItem REWARDITEM{0-2}" },
        { "DFCostumeBannerPanel",
            "DFObjectPool Content List; DFButton2 Cancel Btn; DFButton2 Cancel Btn" },
    };

    static readonly string[] Hidden = { "DFDungeonPanel", "DFSpecialBattlePanel", "DFTeamHeroesPanel", "DFStorePanel", "DFMagiclabPanel",
        "DFSoulDetailPanel", "DFPvpPanel", "DFRewardTierPanel", "DFStatusPanel", "DFFusionPanel", "DFQuestPanel", "DFPreviewPanel",
        "DFLeaderboardPanel", "DFFriendsPanel", "DFSettingsPanel", "DFMailPanel", "DFPackagesPanel", "DFGuildPanel", "DFGuildBattlePanel",
        "DFAccountStatsPanel", "DFEventMap", "DFSkillTreePanel", "DFChampionRoadPanel", "DFRoulette", "DFMiniPartyPanel",
        "DFPartySelectionPanel", "DFVipPanel", "DFCostumeBannerPanel" };

    // the scene with the lobby and the UI tutorial beside it (named as DFGame finds them) and whatever else the test adds
    public static DFLobbyMaster Build(Action<GameObject> addChildren = null)
    {
        DFLobbyMaster lobby = null;
        StorySocialScene.Build(map =>
        {
            PanelScene.At<DFNetwork>(map, "DFNetwork");
            lobby = (DFLobbyMaster)Node(map, "DFLobbyMaster", SecondaryResourceLoader.bxs(131553));
            Node(map, "DFUITutorial", SecondaryResourceLoader.bxs(131675)); // the lobby asks it whether a tutorial runs
            // the panels that the lobby opens on demand are hidden in the scene
            foreach (Transform child in lobby.transform)
                if (child.GetComponent<JObject>() != null && Array.IndexOf(Hidden, child.GetComponent<JObject>().GetType().Name) >= 0) child.GetComponent<JObject>().visible_ = false;
            if (addChildren != null) addChildren(map);
        });
        return lobby;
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
            }
            if (added is DFObjectPool)
            {
                ((DFObjectPool)added).item_prefix_ = "Item";
                ((DFObjectPool)added).item_size_ = new Vector2(400f, 100f);
            }
            string specs;
            if (Children.TryGetValue(typeName, out specs))
                foreach (string spec in specs.Split(new[] { "; " }, StringSplitOptions.None))
                    foreach (string p in Expand(spec.Substring(spec.IndexOf(' ') + 1)))
                        Node(at, spec.Substring(0, spec.IndexOf(' ')), p);
        }
        return at.GetComponent(type);
    }

    // the names of a spec's path: offsets through the pool, "{a-b}" ranges unrolled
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
                string[] range = seg.Substring(open + 1, seg.IndexOf('}') - open - 1).Split('-');
                for (int i = int.Parse(range[0]); i <= int.Parse(range[1]); i++) names.Add(Name(seg.Substring(0, open) + i + seg.Substring(seg.IndexOf('}') + 1)));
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
