/*
 * Fills one row of a friend-selection list. OnInitialize looks up the title, avatar, three detail
 * texts and action button under this object by path and caches them, and each setter then writes
 * into one of those cached children. OnInitialize must run before any setter, because every setter
 * dereferences a field that only OnInitialize assigns.
 */
using Boo.Lang;
using Core;
using UnityEngine;
using UnityScript.Lang;

[global::System.Serializable]
public class DFSelectFriendItem : JObject
{
    
    private JDynamicText titleText;
    
    private JSprite avatarSprite;
    
    private JDynamicText detailText1;
    
    private JDynamicText detailText2;
    
    private JDynamicText detailText3;
    
    private DFButton2 actionButton;
    
    public DFSelectFriendItem()
    {
    }
    
    public  override void OnInitialize()
    {
        this.titleText = (JDynamicText)this.FindByPath(SecondaryResourceLoader.GetString(0xD5064));
        this.avatarSprite = (JSprite)this.FindByPath(SecondaryResourceLoader.GetString(0xD5083));
        // The avatar's position is set only here, so later SetAvatar calls change only its scale
        // and image.
        this.avatarSprite.SetPosition(new Vector4(EmbeddedResourceLoader.GetFloat(0x2DF05), EmbeddedResourceLoader.GetFloat(0x2DF09), ((float)(EmbeddedResourceLoader.GetInt(0x2DF0D))), ((float)(EmbeddedResourceLoader.GetInt(0x2DF11)))));
        this.detailText1 = (JDynamicText)this.FindByPath(SecondaryResourceLoader.GetString(0xD50CA));
        this.detailText2 = (JDynamicText)this.FindByPath(SecondaryResourceLoader.GetString(0xD50E9));
        this.detailText3 = (JDynamicText)this.FindByPath(SecondaryResourceLoader.GetString(0xD5108));
        this.actionButton = (DFButton2)this.FindByPath(SecondaryResourceLoader.GetString(0x1B42C));
    }
    
    public  virtual void SetTitle(string a)
    {
        this.titleText.SetStringCode(a);
    }
    
    public  virtual void SetInfo(string a)
    {
        string[] args = a.Split(',');
        // Expects at least two comma-separated parts, and fewer makes the negative index throw.
        // The last two parts become the arguments of lbl_hero_level_name, so for "Knight,12,30"
        // the arguments are "12" and "30".
        this.titleText.SetStringCode("lbl_hero_level_name", new string[] { args[args.Length - 2], args[args.Length - 1] });
        // GetText is read after SetStringCode, so the first part is prefixed to the freshly
        // resolved label; in the example the title becomes "Knight " plus that label.
        if (args.Length > 2) this.titleText.SetText(args[0] + " " + this.titleText.GetText());
    }
    
    /// <summary>
    /// Selectability is shown only through the avatar's tint; the action button is not touched.
    /// </summary>
    public  virtual void SetSelectable(bool a) { this.SetAvatarActive(a); }
    
    public  virtual void SetAvatar(string a)
    {
        // Scale is reset on every call before the sprite is swapped, so a row reused for another
        // friend keeps no earlier scale.
        this.avatarSprite.SetScale(new Vector3(((float)(EmbeddedResourceLoader.GetInt(0x2DF15))), ((float)(EmbeddedResourceLoader.GetInt(0x2DF19))), ((float)(EmbeddedResourceLoader.GetInt(0x2DF1D)))));
        this.avatarSprite.SetSprite4(SpriteCache.GetInstance().GetSpriteCollection(), a);
    }
    
    public  virtual void SetDetails(string a, string b, string d)
    {
        this.detailText1.SetStringCode(a);
        this.detailText2.SetStringCode(b);
        this.detailText3.SetStringCode(d);
    }
    
    public  virtual void SetClickHandler(global::Boo.Lang.ICallable a)
    {
        this.actionButton.SetOnClick(a);
    }
    
    public  virtual void SetButtonEnabled(bool a)
    {
        this.actionButton.SetVisible(a);
    }
    
    public  virtual void SetAvatarActive(bool a)
    {
        // The flag is turned into 0 or 1 and compared with a loaded integer. A match picks the
        // first colour and anything else picks the second.
        if ((a ? 1 : 0) == EmbeddedResourceLoader.GetInt(0x2DF21))
        {
            this.avatarSprite.SetColor(new Color(EmbeddedResourceLoader.GetFloat(0x2DF25), EmbeddedResourceLoader.GetFloat(0x2DF29), EmbeddedResourceLoader.GetFloat(0x2DF2D)));
        }
        else
        {
            this.avatarSprite.SetColor(new Color(((float)(EmbeddedResourceLoader.GetInt(0x2DF31))), ((float)(EmbeddedResourceLoader.GetInt(0x2DF35))), ((float)(EmbeddedResourceLoader.GetInt(0x2DF39)))));
        }
    }
}
