/// <summary>
/// Fills one mail row: it looks up its child widgets once at initialization, and callers then push
/// text, an expiry countdown, details, rewards and a read state into them. OnInitialize must run
/// before any Set method, because every field stays null until CacheChildren fills it.
/// SetContentWithoutSender builds on SetContent and then overrides the visibility SetContent just
/// set. The action button's handler comes from outside through SetActionHandler.
/// </summary>
[System.Serializable]
public class DFMailItem : JObject {
    
    private JObject newMarker;
    
    private JDynamicText titleText;
    
    private JDynamicText senderText;
    
    private JDynamicText expiryText;
    
    private JSprite expiryIcon;
    
    private JDynamicText bodyText;
    
    private DFButton2 actionButton;
    
    private DFRewardItem rewardItem;
    
    public DFMailItem() {
    }
    
    /// <summary>
    /// Each explicit cast throws InvalidCastException if the child at that path has another type.
    /// The actionButton path is the same one DFMailPanel.SetupMailItem uses to reset this button's
    /// pressed state.
    /// </summary>
    private void CacheChildren() {
        newMarker = base.FindByPath(Core.SecondaryResourceLoader.bxs(168550));
        titleText = ((JDynamicText)base.FindByPath(Core.SecondaryResourceLoader.bxs(168583)));
        senderText = ((JDynamicText)base.FindByPath(Core.SecondaryResourceLoader.bxs(168624)));
        expiryText = ((JDynamicText)base.FindByPath(Core.SecondaryResourceLoader.bxs(168675)));
        expiryIcon = ((JSprite)base.FindByPath(Core.SecondaryResourceLoader.bxs(168736)));
        bodyText = ((JDynamicText)base.FindByPath(Core.SecondaryResourceLoader.bxs(168783)));
        actionButton = ((DFButton2)base.FindByPath(Core.SecondaryResourceLoader.bxs(111596)));
        rewardItem = ((DFRewardItem)base.FindByPath(Core.SecondaryResourceLoader.bxs(168820)));
    }
    
    public override void OnInitialize() {
        DFMailItem self = this;
        self.CacheChildren();
    }
    
    public virtual void SetContent(bool isNew, string title, string sender, System.TimeSpan age) {
        titleText.SetStringCode(title);
        senderText.SetStringCode(sender);
        // Picks one of two expiry styles from the age in days. At or past the loaded bound the
        // text turns red and shows an hour count; otherwise it turns yellow and shows a day count.
        if (!(age.TotalDays < Core.EmbeddedResourceLoader.bxn(137060))) {
            // age.Hours is only the hours component, from 0 to 23, not total hours: an age of 2
            // days 5 hours gives 5 here.
            int hoursLeft = Core.EmbeddedResourceLoader.bxn(137064) - age.Hours;
            // Past the second bound, the hour count is replaced outright by a loaded value and
            // age.Hours is ignored.
            if (!(age.TotalDays < Core.EmbeddedResourceLoader.bxn(137068))) {
                hoursLeft = Core.EmbeddedResourceLoader.bxn(137072);
            }
            expiryText.SetBaseColor(UnityEngine.Color.red);
            JDynamicText hoursText = expiryText;
            string hoursCode = Core.SecondaryResourceLoader.bxs(168851);
            string[] hoursArgs = new string[Core.EmbeddedResourceLoader.bxn(137076)];
            hoursArgs[Core.EmbeddedResourceLoader.bxn(137080)] = hoursLeft.ToString();
            hoursText.SetStringCode(hoursCode, hoursArgs);
        }
        else {
            // Math.Round rounds halves to even by default, so a difference of 2.5 days shows 2 and
            // 3.5 shows 4.
            int daysLeft = ((int)(System.Math.Round(Core.EmbeddedResourceLoader.bxn(137084) - age.TotalDays)));
            expiryText.SetBaseColor(UnityEngine.Color.yellow);
            JDynamicText daysText = expiryText;
            string daysCode = Core.SecondaryResourceLoader.bxs(168906);
            string[] daysArgs = new string[Core.EmbeddedResourceLoader.bxn(137088)];
            daysArgs[Core.EmbeddedResourceLoader.bxn(137092)] = daysLeft.ToString();
            daysText.SetStringCode(daysCode, daysArgs);
        }
        newMarker.SetVisible(isNew);
        // The title shows only when isNew, taken as 0 or 1, equals the loaded value. The other
        // three visibility flags do not depend on the arguments.
        titleText.SetVisible((isNew ? 1 : 0) == Core.EmbeddedResourceLoader.bxn(137096));
        senderText.SetVisible(Core.EmbeddedResourceLoader.bxn(137100) != 0);
        expiryText.SetVisible(Core.EmbeddedResourceLoader.bxn(137104) != 0);
        expiryIcon.SetVisible(Core.EmbeddedResourceLoader.bxn(137108) != 0);
    }
    
    public virtual void SetContentWithoutSender(bool isNew, string title, System.TimeSpan age) {
        SetContent(isNew, title, string.Empty, age);
        // Runs after SetContent so these flags replace the ones it just set; the empty sender
        // string has already been written to senderText.
        senderText.SetVisible(Core.EmbeddedResourceLoader.bxn(137112) != 0);
        expiryText.SetVisible(Core.EmbeddedResourceLoader.bxn(137116) != 0);
        expiryIcon.SetVisible(Core.EmbeddedResourceLoader.bxn(137120) != 0);
    }
    
    public virtual void SetDetails(string text, System.Collections.Generic.Dictionary<string, object> rewards, System.Collections.Generic.Dictionary<string, object> details) {
        string body = ((string)(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(145699), text), Core.SecondaryResourceLoader.bxs(145771))));
        body = ((string)(Boo.Lang.Runtime.RuntimeServices.op_Addition(body, Core.StringTable2.rki(details))));
        bodyText.SetText(body);
        // rewards is handed over before the null check below, so the reward item also receives
        // null when there are no rewards.
        rewardItem.__nd41ab920863795a707bd1797(rewards);
        if (rewards != null) {
            // This is the key DFMailPanel.SetupMailItem writes when it builds its own reward
            // dictionary.
            if (rewards.ContainsKey(Core.SecondaryResourceLoader.bxs(168959))) {
                rewardItem.ShowPresetA();
            }
        }
    }
    
    public virtual void SetReadState(bool unread) {
        // The button is visible only while unread, and the body area switches between two loaded
        // rectangles to match.
        actionButton.SetVisible(unread);
        if (unread) {
            bodyText.SetSize(new UnityEngine.Vector4(((float)(Core.EmbeddedResourceLoader.bxn(137124))), ((float)(Core.EmbeddedResourceLoader.bxn(137128))), ((float)(Core.EmbeddedResourceLoader.bxn(137132))), ((float)(Core.EmbeddedResourceLoader.bxn(137136)))));
        }
        else {
            bodyText.SetSize(new UnityEngine.Vector4(((float)(Core.EmbeddedResourceLoader.bxn(137140))), ((float)(Core.EmbeddedResourceLoader.bxn(137144))), ((float)(Core.EmbeddedResourceLoader.bxn(137148))), ((float)(Core.EmbeddedResourceLoader.bxn(137152)))));
        }
    }
    
    public virtual void SetActionHandler(Boo.Lang.ICallable handler) {
        actionButton.__n1e41fa5a397c649fafed65ef(handler);
    }
    
    public virtual void ShowActionButton() {
        actionButton.SetVisible(Core.EmbeddedResourceLoader.bxn(137156) != 0);
    }
}
