// The dungeon scene as the game scene holds it: DFGame with DFDungeonMaster (its monster master) and the children each
// of its parts looks up (the board master's board root and map root with the board, field, party skill, hit
// manager, heroes and monsters; the top and bottom bars; the result, game-over and story panels; ...), in
// BoardBattleScene's "Type path" specs (pool offsets or plain names). The master awakes after its parts.
using System.Collections.Generic;
using UnityEngine;
using static BoardBattleScene;

public static class DungeonScene
{
    public static DFDungeonMaster Master;
    public static DFGame Game;

    // "Type path" specs for n children "prefix+i" (offset+i) under path
    static IEnumerable<string> Many(string type, string path, int n)
    {
        for (int i = 0; i < n; i++) yield return type + " " + path + i;
    }

    static string[] Under(string path, params string[] specs)
    {
        string[] result = new string[specs.Length];
        for (int i = 0; i < specs.Length; i++)
        {
            string[] parts = specs[i].Split(' ');
            result[i] = parts[0] + " " + (parts[1] == "." ? path : path + "/" + parts[1]);
        }
        return result;
    }

    // an HP meter at path, with its bar, sockets and number
    static string[] Meter(string path)
    {
        return new[] { "DFPartyHPMeter " + path, "JSlicedSprite " + path + "/gradationLabel", "JSlicedSprite " + path + "/sockets", "JDynamicText " + path + "/percent" };
    }

    // a board character (hero, monster, NPC) at path, with its animation, sprite and text balloon
    public static string[] Character(string path)
    {
        return new[] { "DFBoardCharacter " + path, "JAnimatedSprite " + path + "/character_anim", "JSprite " + path + "/anim",
            "DFTextBaloon " + path + "/text_baloon", "JDynamicText " + path + "/text_baloon/13296" };
    }

    // a hero on the board: a board character with its effects, meters, running skill and arrow
    static string[] Hero(string path)
    {
        var specs = new List<string>(Character(path));
        specs.AddRange(Under(path, "JAnimatedSprite embassy_effect", "JAnimatedSprite effect_anim", "JAnimatedSprite damage_effect",
            "JAnimatedSprite status_effect", "DFDamageNumber damage_number", "DFRunningSkill running_skill", "JSprite targeting_arrow"));
        specs.AddRange(Meter(path + "/party_hp_meter"));
        specs.Add("JSlicedSprite " + path + "/party_hp_meter/foreground");
        specs.AddRange(Meter(path + "/enemy_hp_meter"));
        return specs.ToArray();
    }

    // a monster: its animation, HP meters, element icon, effect, marker and running skill
    static string[] Monster(string path)
    {
        var specs = new List<string> { "DFMonster " + path };
        specs.AddRange(Under(path, "JAnimatedSprite 170742", "JSprite 170782", "JSprite 7751", "JSprite 7917", "JObject 7944", "JObject 170797", "DFMonsterRunningSkill 170845"));
        specs.AddRange(Meter(path + "/7860"));
        specs.AddRange(Meter(path + "/170757"));
        specs.Add("JSlicedSprite " + path + "/170757/159407");
        return specs.ToArray();
    }

    // the party: five heroes (the bottom bar's five plates; index 5 is the party plate), as the game's config sets it;
    // Restore puts back the size the other tests run with
    static int partySize;

    public static void Restore()
    {
        Core.GameConfig.PartySize = partySize;
    }

    public static DFOverlay Build()
    {
        partySize = Core.GameConfig.PartySize;
        Core.GameConfig.rkb().__n9652595f37edd08c51dfa265("{\"partySize\":5}");
        DFOverlay overlay = BoardBattleScene.Build(map =>
        {
            GameObject g = new GameObject("DFGame");
            g.transform.parent = map.transform;
            GameObject d = new GameObject(Core.SecondaryResourceLoader.bxs(93928));
            d.transform.parent = g.transform;
            var specs = new List<string>();
            // the bottom bar: five hero plates (circle gauge, HP and MP meters, event boost, name), the party plate, boost signs
            specs.Add("DFBottom 102558");
            foreach (string plate in new[] { "13700", "13711", "13722", "13733", "13744" })
            {
                specs.AddRange(Under("102558/" + plate, "JSprite ."));
                specs.AddRange(Meter("102558/" + plate + "/13789"));
                specs.AddRange(Meter("102558/" + plate + "/13826"));
                specs.AddRange(Under("102558/" + plate, "JSprite 13755", "JSprite 13755/13766", "DFEventBoost 13859", "JDynamicText 13859/114313", "JDynamicText 13859/114324", "JSprite 13859/1938", "JDynamicText 13903"));
            }
            specs.AddRange(Under("102558", "JSprite 13882", "JSprite 13882/13755", "JSprite 13882/13755/13766",
                "JObject 13914", "JSprite 13914/12194", "JSprite 13914/13937", "DFChainSign 13950", "JSprite 13950/15790", "JSprite 13950/7811",
                "DFBuffStack 13971", "JObject 13971/7764", "JDynamicText 13971/7764/9791"));
            specs.AddRange(Meter("102558/13882/13789"));
            // the top bar
            specs.AddRange(Under("102571", "DFTop .", "JText 242220", "JDynamicText 9248/113238", "JDynamicText 99716/113257",
                "JDynamicText 134042/242243", "JDynamicText 242262", "JDynamicText 242283", "DFButton2 242306", "JSprite 242306/242329",
                "DFButton2 121847", "DFChattingMiniPanel 18182", "DFButton2 18182/18155/18182", "JDynamicText 18182/18155/18182/9791", "DFButton2 18182/18155/18207"));
            // the board master: board root (field, board, item manager, dusts, heroes, party skill, perfect controller) and map root
            specs.AddRange(Under("9311", "DFBoardMaster .", "JObject 9287", "DFField 9287/9300", "JWrappingSprite 9287/9300/123071",
                "JObject 9287/9300/123092", "JObject 9287/9300/123109", "JObject 9287/9300/7090", "JSprite 9287/9300/7090/123129",
                "JSprite 9287/9300/7090/123152", "JObject 9287/9300/7090/119801", "JAnimatedSprite 9287/9300/7090/119801/13283",
                "DFBoard 9287/9311", "JLine 9287/9311/6699", "JObject 9287/9322", "DFChest 9287/9322/9337", "JSprite 9287/9322/9337/9337",
                "JRectangle 9287/9322/9337/7751", "DFHitManager 9287/9322/9348", "DFBoardItemManager 9287/9371", "DFFieldMapEffects 9287/9322/9396",
                "JObject 9287/9444", "JObject 9287/9266", "DFPartySkill 9287/9593", "JRectangle 9287/9593/95913",
                "DFPerfectController 9287/9616", "DFProjectileController 9287/9322/9653", "DFEventController 9287/9322/9696",
                "JAnimatedSprite 9287/9322/9696/JAnimatedSprite_Circle", "JAnimatedSprite 9287/9322/9696/JAnimatedSprite_CharPos",
                "DFEventControllerActions 9287/9322/9696/DFEventControllerActions", "JRectangle 9287/9322/9696/JRectangleForEventController",
                "JObject 9287/9322/textParticleDamage", "JDynamicText 9287/9322/textParticleDamage/labelParticleDamage"));
            // the board's cells, the party's heroes (five and the focus hero) and the stage's monster
            specs.AddRange(Many("JSprite", "9311/9287/9311/6671+", 25));
            for (int i = 0; i < 6; i++) specs.AddRange(Hero("9311/9287/9266/3186+" + i));
            specs.AddRange(Monster("9311/9287/9322/9429+0"));
            specs.AddRange(Many("JAnimatedSprite", "9311/9287/9322/9696/akJAnimatedSprite", 2));
            specs.AddRange(Many("JSprite", "9311/9287/9322/9696/akJSprite", 9));
            specs.AddRange(Many("JAnimatedSprite", "9311/9287/9322/9696/akJAnimatedSprite_Location", 2));
            specs.AddRange(Many("DFMonsterSeal", "9311/9287/9371/m", 3));
            specs.AddRange(Many("JSprite", "9311/9287/9371/linl", 6));
            for (int i = 0; i < 6; i++) specs.AddRange(Reward("9311/9287/9371/li" + i));
            // the panels and effects the dungeon master holds
            specs.AddRange(new[] { "DFCutScenes 102578", "JSprite 102578/FlashTan", "JSprite 102578/FlashBai", "JRectangle 102578/DimHei" });
            specs.AddRange(Many("JSprite", "102578/FlashN", 16));
            for (int i = 0; i < 10; i++) specs.AddRange(Under("102578/CutIn" + i, "CutInEffect .", "JObject 95652", "JObject 95691", "JRectangle 95724", "JSprite 95749",
                "JWrappingSprite 95623+0", "JWrappingSprite 95623+1", "JWrappingSprite 95623+2", "JWrappingSprite 95623+3", "JWrappingSprite 95623+4",
                "JSprite 95770+0", "JSprite 95770+1", "JSprite 95770+2", "JSprite 95770+3"));
            specs.AddRange(new[] { "DFHeader 102597", "JSprite 102597/13283", "JRectangle 102597/6502", "JDynamicText 102597/9791",
                "DFGameOver 13112", "JSprite 13112/13112", "DFButton2 13112/133935", "JDynamicText 13112/133935/133960/133977",
                "DFButton2 13112/133994", "JDynamicText 13112/134023",
                "DFDungeonResultPanel 102610", "JDynamicText 102610/2077/9791", "JDynamicText 102610/109677/113159/1927", "JObject 102610/109677/113178",
                "JDynamicText 102610/109677/101950/113221", "JDynamicText 102610/109677/9248/113238", "JDynamicText 102610/109677/99716/113257",
                "JDynamicText 102610/109677/113191/113274", "JDynamicText 102610/109677/113208/113301", "JDynamicText 102610/109677/97543/113324",
                "DFButton2 102610/109677/113343", "DFButton2 102610/109677/113362", "DFButton2 102610/109677/113393", "DFButton2 102610/109677/113424",
                "DFGuildHuntResultPanel 102651", "DFButton2 102651/Plate", "JDynamicText 102651/Text_Hunter", "JDynamicText 102651/Text_Quest", "JSprite 102651/Image_Win",
                "JObject 6502", "DFTimer 102698" });
            specs.AddRange(Many("JSprite", "102698/q", 8));
            specs.Add("DFProgressBar 102723");
            specs.AddRange(Meter("102723/200302"));
            specs.AddRange(new[] { "JSprite 102723/200302/200408", "JObject 102723/200329",
                "JSprite 102723/200329/200358", "JSprite 102723/200329/200371", "JSprite 102723/200329/200382",
                "DFStoryConversation 102748", "JSprite 102748/DFStoryConversation_Background", "JSprite 102748/DFStoryConversation_SkipHintArrow",
                "DFTextBaloon 102748/DFStoryConversation_Label", "JDynamicText 102748/DFStoryConversation_Label/13296", "JAnimatedSprite 102748/DFStoryConversation_LabelAlert",
                "DFBattleTooltip 102785", "JObject 102785/Panel_TooltipTop", "JObject 102785/Group_Content", "JObject 102785/Group_Content/Panel_OptionWithIcon2",
                "JSprite 102785/Group_Content/Panel_OptionWithIcon2/Sprite_Green", "JDynamicText 102785/Group_Content/Text_BattleTooltipText",
                "JDynamicText 102785/Group_Content/Text_BattleTooltipText2", "JSprite 102800" });
            Tree(d, specs.ToArray());
            Master = d.AddComponent<DFDungeonMaster>(); // awakes after the parts it wires together
            // DFGame and the other masters it finds: the lobby (its own scene is the lobby job's), the new-asset master,
            // the world map, the quest panel, the UI tutorial
            TestScene.Add<CountingLobby>(g, Core.SecondaryResourceLoader.bxs(131553));
            specs.Clear();
            specs.AddRange(Under("131564", "DFNewAssetMaster .", "JSprite 187335", "JSprite 187348", "JSprite 187363", "JObject 9300", "JSprite 9300/14414",
                "JSprite 2077", "JDynamicText 2077/9791", "JObject 187378", "JObject 187378/187409", "DFPartyStat 187378/164861",
                "DFButton2 187378/163077", "JDynamicText 187378/163077/9791", "JDynamicText 187378/16207", "JDynamicText 187378/146753",
                "JDynamicText 187378/164846", "DFButton2 187378/187454", "JDynamicText 187378/187454/9791", "JObject 187475", "DFButton2 187475/187500",
                "DFButton2 187588", "DFButton2 187623", "JObject 187658", "JObject 187658/187658", "DFButton2 187658/187658/113343", "JSprite 187658/187658/187679"));
            specs.AddRange(StorySocialScene.Portrait("131564/187378/187734"));
            specs.AddRange(Under("131581", "DFWorldMap .", "JUIScrollableArea 15561", "JObject 15561/251325", "JSprite 15561/251360",
                "DFButton2 15561/251360/123447", "DFButton2 15561/251360/251416", "JObject 6502", "DFButton2 251429", "JDynamicText 251429/1927"));
            specs.AddRange(Character("131581/15561/251360/3186"));
            specs.AddRange(Under("131636", "DFDungeonQuestPanel .", "JObject ResultsBackground", "DFButton2 ResultsBackground/CloseButton",
                "JObject ResultsBackground/PaneContainer", "JUIScrollableArea Scroller"));
            specs.AddRange(Reward("131636/ResultsBackground/PaneContainer/LevelItem"));
            specs.AddRange(Meter("131636/ResultsBackground/PaneContainer/HPMeter"));
            specs.AddRange(Many("JSprite", "131636/ResultsBackground/PaneContainer/Star", 3));
            for (int i = 0; i < 12; i++)
            {
                string pane = "131636/ResultsBackground/PaneContainer/Pane" + i;
                specs.AddRange(Under(pane, "JObject .", "JDynamicText Description"));
                specs.AddRange(Meter(pane + "/HPMeter"));
                specs.AddRange(Reward(pane + "/Item"));
            }
            specs.AddRange(new[] { "DFUITutorial 131675", "JObject 131698", "JObject 131723" });
            Tree(g, specs.ToArray());
            foreach (JUIScrollableArea area in g.GetComponentsInChildren<JUIScrollableArea>())
            {
                area.gameObject.AddComponent<tk2dUIItem>();
                area.gameObject.AddComponent<tk2dUIScrollableArea>();
                area.gameObject.AddComponent<BoxCollider>();
            }
            Game = g.AddComponent<StartedGame>();
        });
        // hidden as the scene holds them until the battle shows them
        foreach (int hidden in new[] { 102785, 102748 }) Master.FindChild(Core.SecondaryResourceLoader.bxs(hidden)).SetVisible(false);
        Game.GetDungeonQuestPanel().SetVisible(false);
        return overlay;
    }
}

// DFGame as it is once the game has started (its press loads the tables and opens the lobby: the start jobs')
public sealed class StartedGame : DFGame
{
    public override void OnPressed()
    {
    }
}
