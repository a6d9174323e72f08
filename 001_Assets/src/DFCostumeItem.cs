/*
 * A selectable costume entry: OnInitialize finds the portrait, focus frame, badge and content text
 * among its children and hides all but the portrait. Each setter then forwards a level or a flag
 * to one of those children, so OnInitialize must run before any setter.
 */
using System;

[System.SerializableAttribute()]
public class DFCostumeItem : DFButton2 {
    private DFHeroPortrait portrait;

    private JObject focus;

    private JObject badge;

    private JDynamicText contentText;

    public DFCostumeItem() {
    }

    public override void OnInitialize() {
        this.portrait = ((DFHeroPortrait)(this.FindChild("Icon")));
        this.focus = this.FindChild("Focus");
        // The badge is the child named "HP". The content text is found by path, and it is the
        // text's parent that gets hidden.
        this.badge = this.FindChild("HP");
        this.contentText = ((JDynamicText)(this.FindByPath("Content Text")));
        // The expression ((int)0) != 0 is always false, so these three lines hide their objects.
        this.focus.SetVisible((((int)(0)) != 0));
        this.badge.SetVisible((((int)(0)) != 0));
        ((JObject)(this.contentText)).GetParentObject().SetVisible((((int)(0)) != 0));
    }

    public virtual void SetLevel(int level) {
        this.portrait.SetPortrait(level);
    }

    public virtual void SetFrameVisible(bool visible) {
        this.focus.SetVisible(visible);
    }

    public virtual void SetBadgeVisible(bool visible) {
        this.badge.SetVisible(visible);
    }

    public virtual void SetPortraitActive(bool active) {
        this.portrait.SetLocked2(active);
    }

    public virtual void SetPortraitLocked(bool locked) {
        this.portrait.SetBarHidden(locked);
    }

    public virtual void SetPortraitDimmed(bool dimmed) {
        this.portrait.SetAnimationEnabled(dimmed);
    }
}
