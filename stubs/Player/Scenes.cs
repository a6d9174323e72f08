// The host's stand-in (the part of Unity that loads scenes): builds the root objects of the scenes that the
// start path loads, as the scenes hold them, with the project's real classes. The names of the children
// that the code looks up come from the project's constant pool through its own loader
// (SecondaryResourceLoader.bxs), so that the scene and the code always agree.
using System;
using Core;
using UnityEngine;

public static class PlayerScenes
{
    public const string TitleScene = "SceneTitle";
    public const string GameScene = "SceneGame";

    // The scripts of the scene last loaded.
    public static DFTitleScreen Title;
    public static DFGame Game;

    static string S(int offset)
    {
        return SecondaryResourceLoader.bxs(offset);
    }

    // The host starts: it loads the title scene, and every scene that the code asks for
    // (Application.LoadLevel / LoadLevelAsync).
    public static void Start()
    {
        Application.LevelLoadRequested += Load;
        Load(TitleScene);
    }

    public static void Load(string level)
    {
        PlayerLoop.BeginScene();
        try
        {
            if (level == TitleScene) BuildTitle();
            else if (level == GameScene) BuildGame();
            else Debug.LogWarning("Player: the scene " + level + " is not built by the player");
        }
        finally
        {
            PlayerLoop.EndScene();
        }
    }

    // A scene with the network and the global overlay only, as the tests of the network's failure modes use.
    public static void BuildNetworkScene()
    {
        PlayerLoop.BeginScene();
        try
        {
            GameObject jmap = BuildRoots();
            new GameObject("DFNetwork").AddComponent<DFNetwork>();
            BuildOverlay(jmap);
        }
        finally
        {
            PlayerLoop.EndScene();
        }
    }

    // ---- SceneTitle ----

    static void BuildTitle()
    {
        Game = null;
        GameObject jmap = BuildRoots();
        new GameObject("DFNetwork").AddComponent<DFNetwork>();
        new GameObject(S(240326)).AddComponent<AndroidPatcher>();
        GameObject ga = new GameObject("GAv3");
        GoogleAnalyticsV3 analytics = ga.AddComponent<GoogleAnalyticsV3>();
        GameObject trackerObject = new GameObject("ScreenTracker");
        trackerObject.AddComponent<ScreenTracker>().googleAnalytics = analytics;
        BuildAudio();
        BuildFonts();
        BuildOverlay(jmap);

        DFTitleScreen title = Add<DFTitleScreen>(jmap, "DFTitleScreen");
        GameObject t = title.gameObject;
        Add<JSprite>(t, S(102558));
        Add<JSprite>(t, S(203962));
        Add<JSprite>(t, S(240153));
        Meter(t, S(203967));
        Add<JSprite>(t, S(240162));
        Text(t, S(203990));
        Text(t, S(240173));
        Text(t, S(178973));
        Button(t, S(240192));
        Text(Button(t, S(240209)).gameObject, S(9791));
        Button(t, S(240238));
        JObject dialog = Add<JObject>(t, S(190538));
        Text(dialog.gameObject, S(190933));
        Front(Button(dialog.gameObject, S(16525)));
        Add<JObject>(t, S(240253));
        JRectangle localize = Add<JRectangle>(t, S(240274));
        Add<JSprite>(localize.gameObject, S(240153));
        Title = title;
    }

    // ---- SceneGame: DFGame and the masters that it finds first ----

    static void BuildGame()
    {
        Title = null;
        GameObject jmap = BuildRoots();
        BuildAudio();
        BuildOverlay(jmap);
        BuildChat(jmap);
        DFGame game = Add<DFGame>(jmap, "DFGame");
        GameObject g = game.gameObject;
        Add<DFDungeonMaster>(g, S(93928));
        Add<DFLobbyMaster>(g, S(131553));
        NewAssetMaster(g);
        Add<DFWorldMap>(g, S(131581));
        Add<DFDungeonQuestPanel>(g, S(131636));
        Add<DFUITutorial>(g, S(131675));
        Add<JObject>(g, S(131698));
        Add<JObject>(g, S(131723));
        Game = game;
    }

    // The chat panel (DFChattingPanel, found through its instance) with the children its OnInitialize looks up.
    static void BuildChat(GameObject jmap)
    {
        GameObject chat = Add<DFChattingPanel>(jmap, "DFChattingPanel").gameObject;
        DFObjectPool pool = Add<DFObjectPool>(chat, S(18386));
        GameObject view = Add<JUIScrollableArea>(pool.gameObject, "UIScrollView").gameObject;
        Add<JObject>(Add<JObject>(view, "Panel").gameObject, "Item");
        pool.item_prefix_ = "Item";
        GameObject p = pool.gameObject;
        Text(p, S(18748));
        Add<JObject>(p, S(19049));
        Add<JObject>(p, S(19088));
        GameObject root = Add<JObject>(chat, S(18357)).gameObject;
        Add<JObject>(root, S(18443));
        Button(root, S(18470));
        Text(root, S(18515));
        Button(root, S(18566));
        Text(root, S(18611));
        Add<JObject>(Button(root, S(18662)).gameObject, S(17489));
        Add<JObject>(Button(root, S(18705)).gameObject, S(17489));
        DFButton2 expand = Button(root, S(18805));
        Text(expand.gameObject, S(18816));
        Text(Button(expand.gameObject, S(18837)).gameObject, S(9791));
        Add<JObject>(root, S(19133));
    }

    // DFNewAssetMaster (the new player's registration and hero reveal) with the children its OnInitialize
    // looks up.
    static void NewAssetMaster(GameObject game)
    {
        GameObject m = Add<DFNewAssetMaster>(game, S(131564)).gameObject;
        foreach (int sprite in new[] { 187335, 187348, 187363 }) Add<JSprite>(m, S(sprite));
        Add<JSprite>(Add<JObject>(m, S(9300)).gameObject, S(14414));
        Text(Add<JSprite>(m, S(2077)).gameObject, S(9791));
        GameObject status = Add<JObject>(m, S(187378)).gameObject;
        Add<JObject>(Path(status, S(187409)), Leaf(S(187409)));
        Add<DFPartyStat>(Path(status, S(164861)), Leaf(S(164861)));
        Text(Button(status, S(163077)).gameObject, S(9791));
        Text(status, S(16207));
        Text(status, S(146753));
        Text(Path(status, S(164846)), Leaf(S(164846)));
        Text(Button(status, S(187454)).gameObject, S(9791));
        Add<DFHeroPortrait>(Path(status, S(187734)), Leaf(S(187734)));
        Button(Add<JObject>(m, S(187475)).gameObject, S(187500));
        Button(m, S(187588));
        Button(m, S(187623));
        GameObject detail = Add<JObject>(Add<JObject>(m, S(187658)).gameObject, S(187658)).gameObject;
        Button(detail, S(113343));
        Add<JSprite>(detail, S(187679));
    }

    // The roots of every scene: the Main Camera with JApplication, and Init with JMap (and its BlackPanel).
    static GameObject BuildRoots()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<tk2dCamera>();
        camera.AddComponent<JApplication>();
        GameObject init = new GameObject("Init");
        init.AddComponent<JObject>();
        JObject jmap = Add<JObject>(init, "JMap");
        JRectangle black = Add<JRectangle>(jmap.gameObject, "BlackPanel");
        Add<JObject>(black.gameObject, "low");
        return jmap.gameObject;
    }

    // The audio player of the scene, with the sources that its Awake looks up by name.
    static void BuildAudio()
    {
        GameObject audio = new GameObject("DFAudioPlayer");
        Child(audio, "Sound_Music_Source").AddComponent<AudioSource>();
        Child(audio, "Sound_Effect_Source_0").AddComponent<AudioSource>();
        Child(audio, "Sound_Loop_Source_0").AddComponent<AudioSource>();
        audio.AddComponent<DFAudioPlayer>();
    }

    // DFOverlay, the global popups, and the children that its OnInitialize looks up.
    static void BuildOverlay(GameObject jmap)
    {
        DFOverlay overlay = Add<DFOverlay>(jmap, "DFOverlay");
        GameObject o = overlay.gameObject;
        Add<JObject>(o, S(6502));
        GameObject confirm = Add<JObject>(o, S(190462)).gameObject;
        DFButton2 ok = Front(Button(confirm, S(190485)));
        Text(ok.gameObject, S(9791));
        Text(Add<JObject>(ok.gameObject, S(190492)).gameObject, S(133977));
        Front(Button(confirm, S(16373)));
        GameObject confirmText = Add<JObject>(confirm, S(190515)).gameObject;
        Text(confirmText, S(15582));
        RewardItem(confirmText, S(112606));
        Add<JAnimatedSprite>(confirmText, S(13283));
        GameObject message = Add<JObject>(o, S(190538)).gameObject;
        Front(Button(message, S(16525)));
        Text(Path(message, S(190555)), Leaf(S(190555)));
        RewardItem(Path(message, S(190632)), Leaf(S(190632)));
        Add<JAnimatedSprite>(Path(message, S(190703)), Leaf(S(190703)));
        Add<JUIScrollableArea>(Path(message, S(149103)), Leaf(S(149103)));
        Add<JUIMask>(Path(message, S(190778)), Leaf(S(190778)));
        Add<JUIMask>(Path(message, S(190847)), Leaf(S(190847)));
        GameObject input = Add<JObject>(o, S(190910)).gameObject;
        Text(Path(input, S(190933)), Leaf(S(190933)));
        foreach (int field in new[] { 190972, 191067, 191162 })
        {
            Text(Add<JObject>(Path(input, S(field)), Leaf(S(field))).gameObject, S(9791));
        }
        Add<DFTextBaloon>(o, S(7764));
        Add<JAnimatedSprite>(o, S(106662));
        Add<DFTextBaloon>(o, S(191286));
        Add<JObject>(o, S(199));
        // the popups that the overlay opens later are hidden in the scene
        GameObject attendance = Hidden(Add<DFAttendanceRewardsPanel>(o, S(191321))).gameObject;
        for (int i = 0; i < 5; i++)
        {
            RewardItem(attendance, "Panel_RewardItem" + i);
            Text(attendance, "Text_Day_0" + i);
            Add<JSprite>(attendance, "Sprite_Check_0" + i);
        }
        Text(Button(attendance, "Button_Ok").gameObject, "OldLabel_Dynamic");
        GameObject questReward = Hidden(Add<DFQuestRewardPanel>(o, S(191370))).gameObject;
        for (int i = 0; i < EmbeddedResourceLoader.GetInt(181276); i++)
        {
            RewardItem(Path(questReward, S(191531) + i), Leaf(S(191531) + i));
        }
        Text(Path(questReward, S(202297)), Leaf(S(202297)));
        Text(Path(questReward, S(202328)), Leaf(S(202328)));
        Add<JSprite>(Path(questReward, S(202375)), Leaf(S(202375)));
        Button(Path(questReward, S(191590)), Leaf(S(191590)));
        GameObject soul = Hidden(Add<JObject>(o, S(191407))).gameObject;
        Text(Path(soul, S(190933)), Leaf(S(190933)));
        for (int i = 0; i < EmbeddedResourceLoader.bxn(150692); i++)
        {
            Add<DFMonsterSoul>(Path(soul, S(191444) + i), Leaf(S(191444) + i));
        }
        DFButton2 use = Button(soul, S(190485));
        Text(use.gameObject, S(9791));
        Text(Add<JObject>(use.gameObject, S(190492)).gameObject, S(133977));
        Button(soul, S(133024));
        Button(soul, S(16373));
        GameObject rewards = Hidden(Add<JObject>(o, S(191483))).gameObject;
        Text(Path(rewards, S(191510)), Leaf(S(191510)));
        for (int i = 0; i < EmbeddedResourceLoader.bxn(150704); i++)
        {
            RewardItem(Path(rewards, S(191531) + i), Leaf(S(191531) + i));
        }
        Button(Path(rewards, S(191590)), Leaf(S(191590)));
    }

    // The Fonts object (found by LocaleSettings by its name) with the font assets that the scene assigns.
    static void BuildFonts()
    {
        Fonts fonts = new GameObject(S(95224)).AddComponent<Fonts>();
        foreach (System.Reflection.FieldInfo f in typeof(Fonts).GetFields())
        {
            if (f.FieldType == typeof(Font))
            {
                Font font = new Font();
                font.name = "NotoFont_" + f.Name.TrimEnd('_');
                f.SetValue(fonts, font);
            }
            else if (f.FieldType == typeof(Material))
            {
                Material material = new Material(Shader.Find("GUI/Text Shader"));
                material.name = f.Name.TrimEnd('_');
                f.SetValue(fonts, material);
            }
        }
        // the scene's Fonts object gives LocaleSettings its font (the language's regular font)
        LocaleSettings locale = LocaleSettings.GetInstance();
        if (locale.font == null)
        {
            locale.font = fonts.enUS_M_;
            locale.fontMaterial = fonts.enUS_M_mat_;
        }
    }

    // ---- building blocks ----

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    // A component on a new child, with the engine components that it draws with (as the scene's prefabs hold them).
    public static T Add<T>(GameObject parent, string name) where T : Component
    {
        GameObject g = Child(parent, name);
        Type t = typeof(T);
        if (typeof(JAnimatedSprite).IsAssignableFrom(t)) Drawn<tk2dAnimatedSprite>(g);
        else if (typeof(JSlicedSprite).IsAssignableFrom(t)) Drawn<tk2dSlicedSprite>(g);
        else if (typeof(JSprite).IsAssignableFrom(t) || typeof(JRectangle).IsAssignableFrom(t)) Drawn<tk2dSprite>(g);
        else if (typeof(JText).IsAssignableFrom(t)) Drawn<tk2dTextMesh>(g);
        else if (typeof(JUIScrollableArea).IsAssignableFrom(t))
        {
            g.AddComponent<tk2dUIItem>();
            g.AddComponent<tk2dUIScrollableArea>();
            g.AddComponent<BoxCollider>();
        }
        return g.AddComponent<T>();
    }

    static void Drawn<T>(GameObject g) where T : Component
    {
        g.AddComponent<MeshRenderer>();
        g.AddComponent<T>();
    }

    // The parent of a path's last part ("a/b/c" under p: p/a/b), creating the JObjects on the way.
    static GameObject Path(GameObject parent, string path)
    {
        string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < parts.Length - 1; i++)
        {
            Transform found = parent.transform.Find(parts[i]);
            parent = found != null ? found.gameObject : Add<JObject>(parent, parts[i]).gameObject;
        }
        return parent;
    }

    static string Leaf(string path)
    {
        string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        return parts.Length == 0 ? path : parts[parts.Length - 1];
    }

    // a dialog's button, layered in front of the screen under the dialog
    static DFButton2 Front(DFButton2 b)
    {
        b.z_modifier_ = -10f;
        return b;
    }

    static T Hidden<T>(T o) where T : JObject
    {
        o.visible_ = false;
        return o;
    }

    // A text: a TextMesh and its renderer under the JDynamicText.
    static JDynamicText Text(GameObject parent, string name)
    {
        GameObject g = Child(parent, name);
        g.AddComponent<MeshRenderer>();
        g.AddComponent<TextMesh>();
        return g.AddComponent<JDynamicText>();
    }

    // A button as the scene holds it: enabled, with a size that a tap can hit.
    static DFButton2 Button(GameObject parent, string name)
    {
        DFButton2 b = Add<DFButton2>(parent, name);
        b.button_enabled_ = true;
        b.size_ = new Vector4(0f, 0f, 200f, 80f);
        return b;
    }

    static DFPartyHPMeter Meter(GameObject parent, string name)
    {
        DFPartyHPMeter meter = Add<DFPartyHPMeter>(parent, name);
        Add<JSlicedSprite>(meter.gameObject, "gradationLabel");
        Add<JSlicedSprite>(meter.gameObject, "sockets");
        Text(meter.gameObject, "percent");
        return meter;
    }

    static DFRewardItem RewardItem(GameObject parent, string name)
    {
        DFRewardItem item = Add<DFRewardItem>(parent, name);
        GameObject r = item.gameObject;
        Add<JSprite>(r, S(127677));
        Add<JSprite>(r, S(127765));
        Text(r, S(212279));
        Add<JText>(r, S(212286));
        Add<JAnimatedSprite>(r, S(212297));
        return item;
    }
}
