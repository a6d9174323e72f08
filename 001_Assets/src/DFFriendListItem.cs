/*
 * Wraps one row of the friend list. OnInitialize looks up, by path, the row's name and status
 * texts, four buttons and a hero portrait, and the setters pass text, portrait ids and callbacks
 * on to them. OnInitialize must run before any setter, because every setter dereferences those
 * fields.
 */
using JsonFx.Json;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class DFFriendListItem : JObject
{
    
    protected JDynamicText nameText;
    
    protected DFButton2 firstButton;
    
    protected DFButton2 secondButton;
    
    protected DFButton2 thirdButton;
    
    protected DFButton2 fourthButton;
    
    protected DFHeroPortrait portrait;
    
    protected JDynamicText statusText;
    
    public DFFriendListItem():
        base()
    {
    }
    
    public override void OnInitialize()
    {
        // Each cast throws if the object found at that path has a different type.
        this.nameText = ((JDynamicText)(object)((JObject)this).FindByPath("Name"));
        this.firstButton = ((DFButton2)(object)((JObject)this).FindByPath("FrdLstBattle"));
        this.secondButton = ((DFButton2)(object)((JObject)this).FindByPath("FrdLstAidReq"));
        this.thirdButton = ((DFButton2)(object)((JObject)this).FindByPath("FrdLstAidOK"));
        this.fourthButton = ((DFButton2)(object)((JObject)this).FindByPath("MyBtlBtn"));
        this.portrait = ((DFHeroPortrait)(object)((JObject)this).FindByPath("HeroPort"));
        this.statusText = ((JDynamicText)(object)((JObject)this).FindByPath("Caring"));
    }
    
    public virtual void SetPortrait(string heroID)
    {
        portrait.SetPortrait(heroID);
    }
    
    public virtual void SetPortrait(int heroID)
    {
        portrait.SetPortrait(heroID);
    }
    public virtual void setCaring(string str)
    {
        statusText.SetText(str);
    }
    /// <summary>
    /// Same effect as setCaring; DFFriendsPanel calls this one to fill a row's status text.
    /// </summary>
    public virtual void __n55d89d08086a1c63eedb7894(string str) { setCaring(str); }
    public virtual void SetName(string str)
    {
        nameText.SetText(str);
    }
    public virtual void SetFirstAction(Boo.Lang.ICallable cb)
    {
        firstButton.setCallback(cb);
    }
    public virtual void SetSecondAction(Boo.Lang.ICallable cb)
    {
        secondButton.setCallback(cb);
    }
    /// <summary>
    /// A null callback also disables the button, so a row with no third action shows it as
    /// unusable. Any non-null callback turns it back on, which matters when the same row is set up
    /// again.
    /// </summary>
    public virtual void SetThirdAction(Boo.Lang.ICallable cb)
    {
        if (!(cb is null))
        {
            thirdButton.setCallback(cb);
            thirdButton.SetEnabled(true);
        }
        else
        {
            thirdButton.setCallback(null);
            thirdButton.SetEnabled(false);
        }
        
    }
    /// <summary>
    /// Drives the MyBtlBtn button; DFFriendsPanel uses it on its search result row.
    /// </summary>
    public virtual void setBtnMyBattleCB(Boo.Lang.ICallable cb)
    {
        fourthButton.setCallback(cb);
    }
}
