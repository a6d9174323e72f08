/*
 * A clickable boost badge. OnInitialize finds the title, value and icon children and routes clicks
 * to ShowEventDetails. ApplyBoostState records the tutorial step, then reads the current event key
 * and the step's boost value from DataManager, and stops early when either check fails. Otherwise
 * it picks a string code, icon sprite and text position from the step's boost type.
 * ShowEventDetails reads the same event key and shows the event's dates and member names in an
 * overlay, or a message when no key is set. OnInitialize must run before ApplyBoostState, because
 * that method uses the child fields.
 */
using Core;

[System.Serializable]
public class DFEventBoost : DFButton2
{
    private JDynamicText titleText;
    private JDynamicText valueText;
    private JSprite iconSprite;
    /// <summary>
    /// Set by ApplyBoostState. The bonus checks read this field, which by then holds the same step
    /// as the parameter.
    /// </summary>
    private TutorialStep currentStep;

    public DFEventBoost() {
    }

    public override void OnInitialize() {
        base.OnInitialize();
        // The casts are direct, so a child of another type throws InvalidCastException here and
        // leaves the later fields unset.
        titleText = (JDynamicText)FindChild(SecondaryResourceLoader.bxs(114313));
        valueText = (JDynamicText)FindChild(SecondaryResourceLoader.bxs(114324));
        iconSprite = (JSprite)FindChild(SecondaryResourceLoader.bxs(1938));
        // The handler takes no arguments, so ShowEventDetails reads the event state again from
        // DataManager at click time rather than using currentStep.
        SetClickHandler(new CompilerGenerated.VoidCallback(this.ShowEventDetails));
    }

    /// <summary>
    /// Keeps the step even when it returns early, so currentStep always holds the last step passed
    /// in.
    /// </summary>
    public virtual void ApplyBoostState(TutorialStep step, bool enabled) {
        currentStep = step;
        int eventId = step.GetEventId();
        string eventKey = DataManager.GetInstance().GetCurrentEventKey();
        // With no event key only the badge visibility changes, and the text and icon keep what an
        // earlier call set.
        if (eventKey == null) { SetVisible(EmbeddedResourceLoader.bxn(71102) != 0); return; }
        float boostValue = DataManager.GetInstance().GetBoostValue(eventId);
        // An exact float comparison against a loaded number; only a boost value equal to it takes
        // this early return.
        if (boostValue == EmbeddedResourceLoader.bxn(71106)) { SetVisible(EmbeddedResourceLoader.bxn(71110) != 0); return; }
        // The flag becomes 1 or 0 before the comparison. For example, enabled true gives 1, and
        // SetEnabled receives true only when the loaded number is 1.
        SetEnabled((enabled ? 1 : 0) == EmbeddedResourceLoader.bxn(71114));
        ((JObject)iconSprite).SetVisible(EmbeddedResourceLoader.bxn(71118) != 0);
        ((JObject)iconSprite).SetPosition(new UnityEngine.Vector4((float)EmbeddedResourceLoader.bxn(71122), (float)EmbeddedResourceLoader.bxn(71126), (float)EmbeddedResourceLoader.bxn(71130), (float)EmbeddedResourceLoader.bxn(71134)));
        ((JObject)titleText).SetVisible(EmbeddedResourceLoader.bxn(71138) != 0);
        // By this point the icon visibility, icon position and title visibility have been reset.
        // Branches that never touch the icon keep that reset state.
        string boostType = step.GetBoostType();
        SetVisible(EmbeddedResourceLoader.bxn(71142) != 0);
        // C# string == compares contents, so boost types match by value rather than by reference.
        if (boostType == SecondaryResourceLoader.bxs(11021))
        {
            string[] args = new string[EmbeddedResourceLoader.bxn(71146)];
            // The boost value is formatted with a loaded format string and passed as the single
            // filled argument of the string code.
            args[EmbeddedResourceLoader.bxn(71150)] = boostValue.ToString(SecondaryResourceLoader.bxs(2492));
            valueText.SetStringCode(SecondaryResourceLoader.bxs(114335), args);
            ((JObject)valueText).SetPosition(new UnityEngine.Vector4((float)EmbeddedResourceLoader.bxn(71154), (float)EmbeddedResourceLoader.bxn(71158), (float)EmbeddedResourceLoader.bxn(71162), (float)EmbeddedResourceLoader.bxn(71166)));
        }
        else if (boostType == SecondaryResourceLoader.bxs(97429))
        {
            // The primary bonus is checked first, so a step that has both bonuses gets the primary
            // string code. A step with neither falls back to the same code as the first branch.
            if (currentStep.GetBoostDetails().HasPrimaryBonus())
            {
                string[] args = new string[EmbeddedResourceLoader.bxn(71170)];
                args[EmbeddedResourceLoader.bxn(71174)] = boostValue.ToString(SecondaryResourceLoader.bxs(2492));
                valueText.SetStringCode(SecondaryResourceLoader.bxs(114366), args);
            }
            else if (currentStep.GetBoostDetails().HasSecondaryBonus())
            {
                string[] args = new string[EmbeddedResourceLoader.bxn(71178)];
                args[EmbeddedResourceLoader.bxn(71182)] = boostValue.ToString(SecondaryResourceLoader.bxs(2492));
                valueText.SetStringCode(SecondaryResourceLoader.bxs(114399), args);
            }
            else
            {
                string[] args = new string[EmbeddedResourceLoader.bxn(71186)];
                args[EmbeddedResourceLoader.bxn(71190)] = boostValue.ToString(SecondaryResourceLoader.bxs(2492));
                valueText.SetStringCode(SecondaryResourceLoader.bxs(114335), args);
            }
            ((JObject)valueText).SetPosition(new UnityEngine.Vector4((float)EmbeddedResourceLoader.bxn(71194), (float)EmbeddedResourceLoader.bxn(71198), (float)EmbeddedResourceLoader.bxn(71202), (float)EmbeddedResourceLoader.bxn(71206)));
        }
        else if (boostType == SecondaryResourceLoader.bxs(11058))
        {
            // This branch and the next two differ only in sprite name: they share one string code
            // and set the icon visible again after the earlier reset.
            iconSprite.SetSprite5(SecondaryResourceLoader.bxs(114430));
            ((JObject)iconSprite).SetVisible(EmbeddedResourceLoader.bxn(71210) != 0);
            string[] args = new string[EmbeddedResourceLoader.bxn(71214)];
            args[EmbeddedResourceLoader.bxn(71218)] = boostValue.ToString(SecondaryResourceLoader.bxs(2492));
            valueText.SetStringCode(SecondaryResourceLoader.bxs(114445), args);
            ((JObject)valueText).SetPosition(new UnityEngine.Vector4((float)EmbeddedResourceLoader.bxn(71222), (float)EmbeddedResourceLoader.bxn(71226), (float)EmbeddedResourceLoader.bxn(71230), (float)EmbeddedResourceLoader.bxn(71234)));
        }
        else if (boostType == SecondaryResourceLoader.bxs(14782))
        {
            iconSprite.SetSprite5(SecondaryResourceLoader.bxs(114488));
            ((JObject)iconSprite).SetVisible(EmbeddedResourceLoader.bxn(71238) != 0);
            string[] args = new string[EmbeddedResourceLoader.bxn(71242)];
            args[EmbeddedResourceLoader.bxn(71246)] = boostValue.ToString(SecondaryResourceLoader.bxs(2492));
            valueText.SetStringCode(SecondaryResourceLoader.bxs(114445), args);
            ((JObject)valueText).SetPosition(new UnityEngine.Vector4((float)EmbeddedResourceLoader.bxn(71250), (float)EmbeddedResourceLoader.bxn(71254), (float)EmbeddedResourceLoader.bxn(71258), (float)EmbeddedResourceLoader.bxn(71262)));
        }
        else if (boostType == SecondaryResourceLoader.bxs(11080))
        {
            iconSprite.SetSprite5(SecondaryResourceLoader.bxs(114505));
            ((JObject)iconSprite).SetVisible(EmbeddedResourceLoader.bxn(71266) != 0);
            string[] args = new string[EmbeddedResourceLoader.bxn(71270)];
            args[EmbeddedResourceLoader.bxn(71274)] = boostValue.ToString(SecondaryResourceLoader.bxs(2492));
            valueText.SetStringCode(SecondaryResourceLoader.bxs(114445), args);
            ((JObject)valueText).SetPosition(new UnityEngine.Vector4((float)EmbeddedResourceLoader.bxn(71278), (float)EmbeddedResourceLoader.bxn(71282), (float)EmbeddedResourceLoader.bxn(71286), (float)EmbeddedResourceLoader.bxn(71290)));
        }
        else SetVisible(EmbeddedResourceLoader.bxn(71294) != 0);
    }

    private void ShowEventDetails()
    {
        // Reads the key again rather than relying on ApplyBoostState, so the popup reflects the
        // event current at click time.
        string eventKey = DataManager.GetInstance().GetCurrentEventKey();
        if (eventKey != null)
        {
            System.DateTime startDate = DataManager.GetInstance().GetEventStart(eventKey);
            System.DateTime endDate = DataManager.GetInstance().GetEventEnd(eventKey);
            System.Collections.Generic.List<int> memberIds = DataManager.GetInstance().GetEventMemberIds(eventKey);
            string names = string.Empty;
            // The first flag keeps a separator from being written before the first name that is
            // added.
            bool first = (byte)EmbeddedResourceLoader.bxn(71298) != 0;
            for (int index = EmbeddedResourceLoader.bxn(71302); index < memberIds.Count; index += EmbeddedResourceLoader.bxn(71310))
            {
                PlayerProfile profile = DataManager.GetInstance().GetProfile(memberIds[index]);
                // Ids with no profile are skipped without clearing the first flag. If ids 3, 5 and
                // 7 are listed and 5 has no profile, the names become name3, separator, name7.
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(profile, null))
                {
                    continue;
                }
                if (first) { first = (byte)EmbeddedResourceLoader.bxn(71306) != 0; }
                else { names = Boo.Lang.Runtime.RuntimeServices.op_Addition(names, SecondaryResourceLoader.bxs(4)); }
                names = Boo.Lang.Runtime.RuntimeServices.op_Addition(names, profile.GetDisplayName());
            }
            string[] args = new string[EmbeddedResourceLoader.bxn(71314)];
            // Start and end dates share one format string, so they always appear in the same
            // layout.
            args[EmbeddedResourceLoader.bxn(71318)] = startDate.ToString(SecondaryResourceLoader.bxs(114585));
            args[EmbeddedResourceLoader.bxn(71322)] = endDate.ToString(SecondaryResourceLoader.bxs(114585));
            args[EmbeddedResourceLoader.bxn(71326)] = names;
            // The null callback means nothing in this class runs when the overlay closes.
            DFOverlay.GetInstance().ShowDetails(SecondaryResourceLoader.bxs(114522), args, (Boo.Lang.ICallable)null);
        }
        else DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(114608), new string[EmbeddedResourceLoader.bxn(71330)], (Boo.Lang.ICallable)null);
    }
}
