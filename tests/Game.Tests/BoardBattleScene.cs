// Builds the children that the board and battle panels look up, as their scene holds them (the overlay comes
// from PanelScene). A spec is "Type path": the path's segments are pool offsets (the names come through
// SecondaryResourceLoader.bxs, as the code's FindChild/FindByPath calls take them; "N+i" is bxs(N) + i) or
// plain names; missing parents are plain JObjects.
using System;
using System.Reflection;
using Core;
using UnityEngine;

public static class BoardBattleScene
{
    public static GameObject Tree(GameObject parent, params string[] specs)
    {
        foreach (string spec in specs)
        {
            string[] parts = spec.Split(' ');
            Type type = typeof(JObject).Assembly.GetType(parts[0]) ?? typeof(Transform).Assembly.GetType("UnityEngine." + parts[0]);
            string[] path = Name(parts[1]).Split('/');
            GameObject at = parent;
            for (int i = 0; i < path.Length; i++)
            {
                Transform child = at.transform.Find(path[i]);
                if (child == null)
                {
                    GameObject g = new GameObject(path[i]);
                    g.transform.parent = at.transform;
                    if (i < path.Length - 1) g.AddComponent<JObject>();
                    child = g.transform;
                }
                at = child.gameObject;
            }
            // the renderer, text mesh and tk2d sprite that the scene's text and sprite objects carry
            if (type == typeof(JSimpleSprite) && at.GetComponent<Renderer>() == null) at.AddComponent<SpriteRenderer>();
            if (at.GetComponent<Renderer>() == null) at.AddComponent<MeshRenderer>();
            if (type == typeof(JDynamicText) && at.GetComponent<TextMesh>() == null) at.AddComponent<TextMesh>();
            if (type == typeof(JText) && at.GetComponent<tk2dTextMesh>() == null) at.AddComponent<tk2dTextMesh>();
            if (type == typeof(JAnimatedSprite) && at.GetComponent<tk2dAnimatedSprite>() == null) at.AddComponent<tk2dAnimatedSprite>();
            if (at.GetComponent(type) == null) at.AddComponent(type);
        }
        return parent;
    }

    public static GameObject Panel<T>(GameObject parent, string name, params string[] specs) where T : Component
    {
        return Tree(TestScene.Add<T>(parent, name).gameObject, specs);
    }

    // "161972/216856" -> bxs(161972) + "/" + bxs(216856); "9237+3" -> bxs(9237) + "3"
    static string Name(string path)
    {
        string[] segs = path.Split('/');
        for (int i = 0; i < segs.Length; i++)
        {
            string[] plus = segs[i].Split('+');
            int offset;
            if (int.TryParse(plus[0], out offset)) segs[i] = SecondaryResourceLoader.bxs(offset) + (plus.Length > 1 ? plus[1] : "");
        }
        return string.Join("/", segs);
    }

    // A DFRewardItem at path, with the sprites and texts its OnInitialize looks up.
    public static string[] Reward(string path)
    {
        return new[] { "DFRewardItem " + path, "JSprite " + path + "/127677", "JSprite " + path + "/127765",
            "JDynamicText " + path + "/212279", "JText " + path + "/212286", "JAnimatedSprite " + path + "/212297" };
    }

    // TestScene.Build plus what the scene holds before any Awake: the fonts that LocaleSettings takes from
    // the scene's Fonts object, each JAnimatedSprite's tk2d sprite and each tk2d sprite's collection (serialized
    // references), buttons enabled (as the prefabs hold them), the audio player, the fireworks, the analytics; and the overlay.
    public static DFOverlay Build(Action<GameObject> addChildren)
    {
        DFOverlay overlay = null;
        if (LocaleSettings.GetInstance().font == null) LocaleSettings.GetInstance().font = new Font { name = "NotoFont" };
        TestScene.Build(map =>
        {
            GameObject audio = new GameObject("Audio");
            foreach (string s in new[] { "Sound_Music_Source", "Sound_Effect_Source_0", "Sound_Loop_Source_0" })
            {
                GameObject source = new GameObject(s);
                source.transform.parent = audio.transform;
                source.AddComponent<AudioSource>();
            }
            audio.AddComponent<DFAudioPlayer>();
            overlay = PanelScene.Overlay(map);
            TestScene.Add<DFFireWorks>(map, "FireWorks");
            GameObject analytics = new GameObject("ScreenTracker");
            analytics.AddComponent<ScreenTracker>().googleAnalytics = analytics.AddComponent<GoogleAnalyticsV3>();
            addChildren(map);
            FieldInfo field = typeof(JAnimatedSprite).GetField("animatedSprite", BindingFlags.NonPublic | BindingFlags.Instance);
            tk2dSpriteCollectionData sprites = new GameObject("SpriteCollection").AddComponent<tk2dSpriteCollectionData>();
            foreach (GameObject g in PlayerLoop.Objects)
            {
                if (g.GetComponent<JAnimatedSprite>() != null) field.SetValue(g.GetComponent<JAnimatedSprite>(), g.GetComponent<tk2dAnimatedSprite>());
                if (g.GetComponent<tk2dBaseSprite>() != null && g.GetComponent<tk2dBaseSprite>().Collection == null) g.GetComponent<tk2dBaseSprite>().Collection = sprites;
                if (g.GetComponent<DFButton2>() != null) g.GetComponent<DFButton2>().button_enabled_ = true;
            }
        });
        return overlay;
    }
}
