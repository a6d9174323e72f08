// The host's stand-in (the part of Unity that loads scenes): builds the root objects of the scenes that the
// start path loads, as the scenes hold them, with the project's real classes. The names of the children
// that the code looks up come from the project's constant pool through its own loader
// (SecondaryResourceLoader.bxs), so that the scene and the code always agree.
using System;
using Core;
using UnityEngine;

public static partial class PlayerScenes
{
    public const string TitleScene = "SceneTitle";
    public const string GameScene = "SceneGame";
    public const string AlignerScene = "SceneAligner";

    // The scripts of the scene last loaded.
    public static DFTitleScreen Title;
    public static DFGame Game;
    public static DFLobbyMaster Lobby;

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
            // A level other than these three only logs a warning here and builds nothing between
            // BeginScene and EndScene, whereas Unity logs an error when asked to load a scene that
            // is not in the build.
            if (level == TitleScene) BuildTitle();
            else if (level == GameScene) BuildGame();
            else if (level == AlignerScene) BuildAligner();
            else Debug.LogWarning("Player: the scene " + level + " is not built by the player");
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
        Node(t, "DFPartyHPMeter", S(203967));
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

    // ---- SceneAligner (the alignment tools, loaded on request: Player --scene SceneAligner) ----

    // DFAligner with its character, its buttons and its save label; DFAlignPortrait; DFAlignAccesory with its face,
    // accessory and tab texts. The art is not shipped: each character's animation resource gets blank clips (its idle
    // and an attack), each race's face atlas blank faces (two a texture), the accessory atlas its default.
    static void BuildAligner()
    {
        GameObject jmap = BuildRoots();
        GameObject aligner = Node(jmap, "DFAligner", "Aligner").gameObject;
        Node(aligner, "JText", S(5044));
        Node(aligner, "DFAlignerCharacter", S(3186));
        int[] characters = { 5161, 5174, 5193 };
        for (int i = 0; i < characters.Length; i++)
        {
            Node(aligner, "JText", S(3328) + i);
            tk2dSpriteAnimation clips = (tk2dSpriteAnimation)Resources.Load(S(2873) + S(characters[i]), typeof(tk2dSpriteAnimation));
            clips.clips = new[] { new tk2dSpriteAnimationClip { name = S(characters[i]) + S(5067) }, new tk2dSpriteAnimationClip { name = S(characters[i]) + "_attack" } };
        }
        for (int i = 0; i < EmbeddedResourceLoader.bxn(6061); i++) Node(aligner, "JText", S(3351) + i);
        GameObject portrait = Node(jmap, "DFAlignPortrait", "Portrait").gameObject;
        Node(portrait, "JSprite", S(4601));
        Node(portrait, "JSprite", S(1820));
        JObject tool = (JObject)Node(jmap, "DFAlignAccesory", "Accessory");
        tool.size_ = Vector4.zero; // a box of no size: its texts' sizes (DFAlignAccesory's SetSize) are their texts' own
        GameObject accessory = tool.gameObject;
        string[] textures = { "Texture1", "Texture2", "Texture3", "Texture4", "Texture5", "Texture6", "Full" };
        foreach (string race in new[] { "Race1", "Race2", "Race3" })
        {
            tk2dSpriteCollectionData atlas = (tk2dSpriteCollectionData)Resources.Load("Atlas/Atlas_" + race + "/atlas_" + race, typeof(tk2dSpriteCollectionData));
            atlas.spriteDefinitions = Array.ConvertAll(new string[textures.Length * 2], n => new tk2dSpriteDefinition());
            for (int i = 0; i < atlas.spriteDefinitions.Length; i++) atlas.spriteDefinitions[i].name = race + "_" + textures[i / 2] + "_" + (i % 2 + 1);
        }
        tk2dSpriteCollectionData face = new GameObject("face").AddComponent<tk2dSpriteCollectionData>();
        face.spriteDefinitions = new tk2dSpriteDefinition[0];
        ((JSprite)Node(accessory, "JSprite", "AvatarFace")).GetComponent<tk2dSprite>().Collection = face;
        Node(accessory, "DFAlignerCharacter", "AvatarAccesory");
        tk2dSpriteCollectionData acc = new GameObject("acc").AddComponent<tk2dSpriteCollectionData>();
        acc.spriteDefinitions = new[] { new tk2dSpriteDefinition { name = "Accessory_Default" } };
        ((JSprite)Node(accessory, "JSprite", "AvatarAccAlign")).GetComponent<tk2dSprite>().Collection = acc;
        for (int i = 0; i < 3; i++) // the race tabs side by side (their code sizes them, the scene places them)
            ((JObject)Node(accessory, "JText", "AccesoryTabAlignerText" + i)).pos_ = new Vector4(0f, 1f, 200f * i, -40f);
        for (int i = 0; i < 9; i++) Node(accessory, "JText", "AccesoryAlignerText" + i);
    }

    // The roots of every scene: the Main Camera with JApplication, and Init with JMap (and its BlackPanel).
    public static GameObject BuildRoots()
    {
        buttons = 0;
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
    public static void BuildAudio()
    {
        GameObject audio = new GameObject("DFAudioPlayer");
        Child(audio, "Sound_Music_Source").AddComponent<AudioSource>();
        Child(audio, "Sound_Effect_Source_0").AddComponent<AudioSource>();
        Child(audio, "Sound_Loop_Source_0").AddComponent<AudioSource>();
        Child(audio, "Sound_Loop_Source_0").AddComponent<AudioSource>(); // a second loop layer (the story dialogue sets two)
        audio.AddComponent<DFAudioPlayer>();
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

    // a dialog's button, layered in front of the screen under the dialog
    static DFButton2 Front(DFButton2 b)
    {
        b.z_modifier_ = -10f;
        return b;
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
}
