/*
 * Shows a pair of chain sprites that follow a level number. Every sprite name, flag, threshold and
 * position is read through Core.EmbeddedResourceLoader and Core.SecondaryResourceLoader.
 * ApplyLevel ignores repeated levels, hides the sprites below one loaded threshold and caps the
 * level above another. It then picks sprite names from a loaded prefix plus the level, fades the
 * sign and starts an offset tween. The tween's callback is a LevelCallback that holds the same
 * LevelHolder, so the follow-up tween reads the capped value. OnInitialize must run first, because
 * every method uses the two sprites it looks up.
 */
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class DFChainSign : JObject
{
    private JSprite primarySprite;
    private JSprite secondarySprite;
    private int currentLevel;

    public DFChainSign() => this.currentLevel = Core.EmbeddedResourceLoader.GetInt(28469);

    public override void OnInitialize()
    {
        this.primarySprite = (JSprite)FindChild(Core.SecondaryResourceLoader.GetString(15790));
        this.secondarySprite = (JSprite)FindChild(Core.SecondaryResourceLoader.GetString(7811));
        this.primarySprite.SetVisible(Core.EmbeddedResourceLoader.GetInt(28349) != 0);
        this.secondarySprite.SetVisible(Core.EmbeddedResourceLoader.GetInt(28353) != 0);
    }

    /// <summary>
    /// Re-reads both sprites from the shared SpriteCache collection, then sets visibility and
    /// currentLevel from loaded values, undoing whatever level ApplyLevel last showed.
    /// </summary>
    public virtual void RefreshSprites()
    {
        tk2dSpriteCollectionData a = Core.SpriteCache.Instance().GetCollection();
        bool r = this.primarySprite.SetSprite4(a, Core.SecondaryResourceLoader.GetString(15801));
        bool z = this.secondarySprite.SetSprite4(a, Core.SecondaryResourceLoader.GetString(15824));
        this.primarySprite.SetVisible(Core.EmbeddedResourceLoader.GetInt(28357) != 0);
        this.secondarySprite.SetVisible(Core.EmbeddedResourceLoader.GetInt(28361) != 0);
        this.currentLevel = Core.EmbeddedResourceLoader.GetInt(28365);
    }

    /// <summary>
    /// currentLevel takes the requested value before any cap, so a later call with the same request
    /// returns at once even when the shown level was capped. For example, with currentLevel already
    /// 4, ApplyLevel(4) changes nothing.
    /// </summary>
    public virtual void ApplyLevel(int a)
    {
        DFChainSign.LevelHolder b = new DFChainSign.LevelHolder();
        b.Value = a;
        if (this.currentLevel == b.Value) return;
        this.currentLevel = b.Value;
        if (b.Value < Core.EmbeddedResourceLoader.GetInt(28369)) HideSigns();
        else
        {
            if (b.Value > Core.EmbeddedResourceLoader.GetInt(28373)) b.Value = Core.EmbeddedResourceLoader.GetInt(28377);
            // The sprite name is built with Boo's op_Addition, which joins the loaded prefix
            // string with the level number.
            bool r = this.primarySprite.SetSprite5(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(15861), (object)b.Value));
            bool z = this.secondarySprite.SetSprite5(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(15882), (object)b.Value));
            this.primarySprite.SetPosition(new UnityEngine.Vector4((float)Core.EmbeddedResourceLoader.GetInt(28381), (float)Core.EmbeddedResourceLoader.GetInt(28385), (float)Core.EmbeddedResourceLoader.GetInt(28389), (float)Core.EmbeddedResourceLoader.GetInt(28393)));
            this.secondarySprite.SetPosition(new UnityEngine.Vector4((float)Core.EmbeddedResourceLoader.GetInt(28397), (float)Core.EmbeddedResourceLoader.GetInt(28401), (float)Core.EmbeddedResourceLoader.GetInt(28405), (float)Core.EmbeddedResourceLoader.GetInt(28409)));
            this.primarySprite.SetVisible(Core.EmbeddedResourceLoader.GetInt(28413) != 0);
            this.secondarySprite.SetVisible(Core.EmbeddedResourceLoader.GetInt(28417) != 0);
            this.ClearEffects();
            this.SetAlpha((float)Core.EmbeddedResourceLoader.GetInt(28421));
            // Effects are cleared just before, so only this call's offset tween and its callback
            // remain attached to the sign.
            this.AddEffectWithDurationAndCallback((Core.TweenBase)new Core.OffsetTween(Core.EmbeddedResourceLoader.GetInt(28425), Core.EmbeddedResourceLoader.GetValue(28429)), (float)Core.EmbeddedResourceLoader.GetInt(28433), Core.EmbeddedResourceLoader.GetInt(28437) != 0, (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new DFChainSign.LevelCallback(this, b).ApplyDelayedLevel));
        }
    }

    public virtual void ResetChain()
    {
        this.ClearEffects();
        this.AddEffect((Core.TweenBase)new Core.ScaleTween(this.GetAlpha(), Core.EmbeddedResourceLoader.GetInt(28441), Core.EmbeddedResourceLoader.GetValue(28445)));
        this.currentLevel = Core.EmbeddedResourceLoader.GetInt(28449);
    }

    /// <summary>
    /// Hides both sprites and clears effects, so a delayed LevelCallback that has not yet run is
    /// dropped with the tween that carried it.
    /// </summary>
    public virtual void HideSigns()
    {
        this.primarySprite.SetVisible(Core.EmbeddedResourceLoader.GetInt(28453) != 0);
        this.secondarySprite.SetVisible(Core.EmbeddedResourceLoader.GetInt(28457) != 0);
        this.SetForcedUpdate(Core.EmbeddedResourceLoader.GetInt(28461) != 0);
        this.currentLevel = Core.EmbeddedResourceLoader.GetInt(28465);
        this.ClearEffects();
    }

    /// <summary>
    /// LevelHolder puts the level in an object, so ApplyLevel and the LevelCallback it creates
    /// share one value instead of each keeping a copy.
    /// </summary>
    [System.Serializable]
    internal sealed class LevelHolder
    {
        internal int Value;
        public LevelHolder() {}
    }

    /// <summary>
    /// Captures the owning sign and the shared holder for the delayed step. ApplyDelayedLevel adds
    /// an OffsetTween whose first argument is a loaded base plus Holder.Value.
    /// </summary>
    [System.Serializable]
    internal sealed class LevelCallback
    {
        internal DFChainSign Owner;
        internal DFChainSign.LevelHolder Holder;

        public LevelCallback(DFChainSign a, DFChainSign.LevelHolder b)
        {
            this.Owner = a;
            this.Holder = b;
        }

        public void ApplyDelayedLevel() => this.Owner.AddEffect((Core.TweenBase)new Core.OffsetTween(Core.EmbeddedResourceLoader.GetInt(28473) + this.Holder.Value, Core.EmbeddedResourceLoader.GetInt(28477)));
    }
}
