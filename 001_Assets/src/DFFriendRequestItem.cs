/*
 * Drives one friend-request row: OnInitialize looks up child widgets by path under this object and
 * caches them in fields, and every later setter forwards text, colour, portrait IDs or button
 * callbacks to one of those cached children. OnInitialize must therefore run before any setter.
 */
using JsonFx.Json;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class DFFriendRequestItem : JObject
{
    
    private JDynamicText uname;
    
    private DFButton2 btnAllow;
    
    private DFButton2 btnDeny;
    
    private DFButton2 btnRequest;
    
    private DFHeroPortrait uidPort;
    
    private JDynamicText myName;
    
    private JObject UIMyInfo;
    
    public DFFriendRequestItem():
        base()
    {
    }
    
    public override void OnInitialize()
    {
        // Each lookup result is cast straight to the expected widget type, so a path that points
        // at a different widget type fails here.
        this.uname = ((JDynamicText)(object)((JObject)this).FindByPath("Name"));
        this.btnAllow = ((DFButton2)(object)((JObject)this).FindByPath("FrdReqAllow"));
        this.btnDeny = ((DFButton2)(object)((JObject)this).FindByPath("FrdReqDeny"));
        this.btnRequest = ((DFButton2)(object)((JObject)this).FindByPath("FrdLstAidReq"));
        this.uidPort = ((DFHeroPortrait)(object)((JObject)this).FindByPath("HeroPort"));
        this.myName = ((JDynamicText)(object)((JObject)this).FindByPath("Caring"));
        this.UIMyInfo = ((JObject)this).FindByPath("InfoFriendReq");
    }
    
    public virtual void SetPortrait(string heroID)
    {
        uidPort.SetPortrait(heroID);
    }
    
    public virtual void SetPortrait(int heroID)
    {
        uidPort.SetPortrait(heroID);
    }
    public virtual void setMyName(string str)
    {
        myName.SetText(str);
    }
    /// <summary>
    /// Forwards to setMyName unchanged.
    /// </summary>
    public virtual void __n55d89d08086a1c63eedb7894(string str) { setMyName(str); }
    public virtual void SetName(string str)
    {
        uname.SetText(str);
    }
    public virtual void setNameColor(UnityEngine.Vector4 color)
    {
        // The Vector4 components x, y, z, w become the colour's r, g, b, a.
        uname.SetBaseColor((UnityEngine.Color)color);
    }
    public virtual void SetSelected(bool visible)
    {
        // Selected puts the name at offset (-80, -25) and shows the info panel; deselected puts it
        // at (-75, -15) and hides the panel.
        if (visible)
        {
            ((JObject)myName).SetOffset(new UnityEngine.Vector2(-80f, -25f));
        }
        else
        {
            ((JObject)myName).SetOffset(new UnityEngine.Vector2(-75f, -15f));
        }
        
        UIMyInfo.SetVisible(visible);
    }
    public virtual void SetAcceptAction(Boo.Lang.ICallable cb)
    {
        btnAllow.setCallback(cb);
    }
    public virtual void SetDeclineAction(Boo.Lang.ICallable cb)
    {
        btnDeny.setCallback(cb);
    }
    public virtual void SetBlockAction(Boo.Lang.ICallable cb)
    {
        // The block callback goes to the button cached from "FrdLstAidReq".
        btnRequest.setCallback(cb);
    }
}
