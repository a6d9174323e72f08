// Builds the children that the lobby's panels and the overlay look up, as the scene holds them: each name
// comes from the constant pool through the project's own loader, each node gets the engine components its
// class reads (a TextMesh under JDynamicText, a tk2dAnimatedSprite under JAnimatedSprite). Taps go through
// the engine stand-in's Input, as a finger would.
using Core;
using UnityEngine;

public static class PanelScene
{
    public static string S(int offset)
    {
        return SecondaryResourceLoader.bxs(offset);
    }

    // the node at a '/'-separated path under parent, made (as a JObject) where missing; the last one a T
    public static T At<T>(GameObject parent, string path) where T : Component
    {
        string[] names = path.Split('/');
        Transform at = parent.transform;
        for (int i = 0; i < names.Length; i++)
        {
            Transform next = null;
            foreach (Transform child in at)
                if (child.name == names[i]) next = child;
            if (next == null)
            {
                GameObject g = new GameObject(names[i]);
                g.transform.parent = at;
                System.Type type = i == names.Length - 1 ? typeof(T) : typeof(JObject);
                if (type == typeof(JDynamicText) || type.IsSubclassOf(typeof(JDynamicText)))
                {
                    g.AddComponent<MeshRenderer>();
                    g.AddComponent<TextMesh>();
                }
                if (type == typeof(JAnimatedSprite)) g.AddComponent<tk2dAnimatedSprite>();
                Component added = g.AddComponent(type);
                if (added is DFButton2) ((DFButton2)added).button_enabled_ = true; // as the prefabs hold them
                next = g.transform;
            }
            at = next;
        }
        return at.GetComponent<T>();
    }

    public static T At<T>(Component parent, string path) where T : Component
    {
        return At<T>(parent.gameObject, path);
    }

    public static DFRewardItem RewardItem(Component parent, string path)
    {
        DFRewardItem item = At<DFRewardItem>(parent, path);
        At<JSprite>(item, S(127677));
        At<JSprite>(item, S(127765));
        At<JDynamicText>(item, S(212279));
        At<JText>(item, S(212286));
        At<JAnimatedSprite>(item, S(212297));
        return item;
    }

    public static DFButton2 Button(Component parent, string path)
    {
        DFButton2 button = At<DFButton2>(parent, path);
        At<JDynamicText>(button, S(9791));
        At<JDynamicText>(button, S(190492) + "/" + S(133977));
        return button;
    }

    // DFOverlay with every child its OnInitialize looks up
    public static DFOverlay Overlay(GameObject parent)
    {
        DFOverlay overlay = At<DFOverlay>(parent, "Overlay");
        At<JObject>(overlay, S(6502));
        Button(overlay, S(190462) + "/" + S(190485));
        Button(overlay, S(190462) + "/" + S(16373));
        At<JDynamicText>(overlay, S(190462) + "/" + S(190515) + "/" + S(15582));
        RewardItem(overlay, S(190462) + "/" + S(190515) + "/" + S(112606));
        At<JAnimatedSprite>(overlay, S(190462) + "/" + S(190515) + "/" + S(13283));
        JObject message = At<JObject>(overlay, S(190538));
        Button(message, S(16525));
        At<JDynamicText>(message, S(190555));
        RewardItem(message, S(190632));
        At<JAnimatedSprite>(message, S(190703));
        At<JUIScrollableArea>(message, S(149103));
        At<JUIMask>(message, S(190778));
        At<JUIMask>(message, S(190847));
        JObject input = At<JObject>(overlay, S(190910));
        At<JDynamicText>(input, S(190933));
        foreach (int field in new[] { 190972, 191067, 191162 }) At<JDynamicText>(input, S(field) + "/" + S(9791));
        foreach (int baloon in new[] { 7764, 191286 }) At<JDynamicText>(At<DFTextBaloon>(overlay, S(baloon)), S(13296));
        At<JAnimatedSprite>(overlay, S(106662));
        At<JObject>(overlay, S(199));
        DFAttendanceRewardsPanel attendance = At<DFAttendanceRewardsPanel>(overlay, S(191321));
        for (int i = 0; i < 5; i++)
        {
            RewardItem(attendance, "Panel_RewardItem" + i);
            At<JDynamicText>(attendance, "Text_Day_0" + i);
            At<JSprite>(attendance, "Sprite_Check_0" + i);
        }
        At<JDynamicText>(At<DFButton2>(attendance, "Button_Ok"), "OldLabel_Dynamic");
        DFQuestRewardPanel quest = At<DFQuestRewardPanel>(overlay, S(191370));
        for (int i = 0; i < EmbeddedResourceLoader.GetInt(181276); i++) RewardItem(quest, S(191531) + i);
        At<JDynamicText>(quest, S(202297));
        At<JDynamicText>(quest, S(202328));
        At<JSprite>(quest, S(202375));
        Button(quest, S(191590));
        JObject soul = At<JObject>(overlay, S(191407));
        At<JDynamicText>(soul, S(190933));
        Button(soul, S(190485));
        Button(soul, S(133024));
        Button(soul, S(16373));
        JObject rewards = At<JObject>(overlay, S(191483));
        At<JDynamicText>(rewards, S(191510));
        for (int i = 0; i < EmbeddedResourceLoader.bxn(150704); i++) RewardItem(rewards, S(191531) + i);
        Button(rewards, S(191590));
        // the pop-ups the overlay opens on demand are hidden in the scene
        foreach (JObject popup in new JObject[] { attendance, quest, soul, rewards }) popup.visible_ = false;
        return overlay;
    }

    // a finger on the button and off again; the button's size as the scene gives it
    public static void Tap(DFButton2 button)
    {
        if (button.GetScaledSize() == Vector2.zero) button.SetSize(new Vector4(0f, 0f, 80f, 40f));
        Vector2 at = button.GetScreenPosition();
        Input.SetMouse(new Vector3(at.x, at.y, 0f), true);
        PlayerLoop.Tick(TestScene.Frame);
        Input.SetMouse(new Vector3(at.x, at.y, 0f), false);
        PlayerLoop.Tick(TestScene.Frame);
    }
}
