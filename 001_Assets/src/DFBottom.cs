/*
 * Manages a party panel: per-slot backplates, each holding a circle, gauge, name text, HP and MP
 * meters and event boost, plus a leader sprite, a boost-change footer, a chain sign and a buff
 * stack. OnInitialize binds all children and per-slot callbacks; SetDungeonMaster and
 * SetBoardMaster must then supply the objects those callbacks use. RefreshParty reads
 * PlayerProgress to fill or blank each slot, picks a layout and stores objy, the vertical shift
 * that LayoutFooter, LayoutChainSign and ShowBoostChange add to their positions. UpdateBars,
 * UpdateSlot and UpdateLeader then animate meters and gauges, and ShowStatusOverlay uses the flag
 * fields to decide what a footer callback does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class DFBottom : JObject
{
    /// <summary>
    /// Slot roots, found by name in OnInitialize; circle_spr, hp_meter, mp_meter, eventboost_spr
    /// and name_txt are found inside them, so every per-slot array shares one index.
    /// </summary>
    private JSprite[] backplate_spr;
    private JSprite[] circle_spr;
    /// <summary>
    /// One gauge per circle, looked up inside circle_spr; shown or hidden by the progress checks in
    /// UpdateSlot, UpdateAllSlots, UpdateSlotMeters and RefreshParty.
    /// </summary>
    private JSprite[] circlegauges;
    private JDynamicText[] name_txt;
    private DFPartyHPMeter[] hp_meter;
    private DFPartyHPMeter[] mp_meter;
    private DFEventBoost[] eventboost_spr;
    /// <summary>
    /// Leader sprite; circle_bg_spr, circlegauge_bg_spr and total_hp_meter are found as its
    /// children.
    /// </summary>
    private JSprite party_sp;
    private JSprite circle_bg_spr;
    private JSprite circlegauge_bg_spr;
    private DFPartyHPMeter total_hp_meter;
    private DFDungeonMaster master;
    private DFBoardMaster board_master;
    /// <summary>
    /// False until RefreshParty assigns it; UpdateLeader and ResetLeader do nothing while it is
    /// false.
    /// </summary>
    private bool ispartyvalid = false;
    /// <summary>
    /// Footer object whose visibility LayoutChainSign reads; ShowFooterAnimated registers
    /// ShowStatusOverlay as its callback.
    /// </summary>
    private JObject boostchange_sp;
    private JSprite boostchange_up_sp;
    private JSprite boostchange_down_sp;
    private DFChainSign chainsign_;
    private DFBuffStack buffstack_;
    private List<int> reservenum;
    private List<int> reservened;
    /// <summary>
    /// Vertical shift chosen by RefreshParty's layout; added to the fourth position component of
    /// the footer, buff stack and chain sign.
    /// </summary>
    private float objy = 0f;
    /// <summary>
    /// Set by ShowFooterAnimated and HideFooterAnimated; while it is true, LayoutFooter moves only
    /// the buff stack.
    /// </summary>
    private bool flg_dic_p;
    /// <summary>
    /// flg_dic_m and flg_dic_sm are the first two checks in ShowStatusOverlay; if either is true,
    /// its message is shown instead of toggling the lock.
    /// </summary>
    private bool flg_dic_m;
    private bool flg_dic_sm;
    /// <summary>
    /// Sprite collection taken once from a backplate in RefreshParty and reused for the placeholder
    /// sprite on empty slots.
    /// </summary>
    private tk2dSpriteCollectionData sprite2;
    /// <summary>
    /// Checked last in ShowStatusOverlay, together with a GameConfig condition; SetFlags derives it
    /// from its argument.
    /// </summary>
    private bool fingerpprt;
    [NonSerialized]
    private static float totalhp_percent_interval = Core.EmbeddedResourceLoader.ste(26805);
    /// <summary>
    /// Fallback duration that UpdateBars uses when the time passed in is below its threshold.
    /// </summary>
    [NonSerialized]
    private static float resistance_percent_interval = Core.EmbeddedResourceLoader.ste(26809);

    /// <summary>
    /// Allocates the per-slot arrays with GameConfig.reg entries and fills them through name
    /// lookups; later methods index them without null checks. The fixed assignments below write
    /// five entries at indices from EmbeddedResourceLoader, so reg must cover those indices or the
    /// writes throw IndexOutOfRangeException.
    /// </summary>
    public override void OnInitialize()
    {
        int i;
        this.backplate_spr = new JSprite[Core.GameConfig.reg];
        this.circle_spr = new JSprite[Core.GameConfig.reg];
        this.circlegauges = new JSprite[Core.GameConfig.reg];
        this.hp_meter = new DFPartyHPMeter[Core.GameConfig.reg];
        this.mp_meter = new DFPartyHPMeter[Core.GameConfig.reg];
        this.eventboost_spr = new DFEventBoost[Core.GameConfig.reg];
        this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25353)] = (JSprite)this.FindChild(Core.SecondaryResourceLoader.bxs(13700));
        this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25357)] = (JSprite)this.FindChild(Core.SecondaryResourceLoader.bxs(13711));
        this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25361)] = (JSprite)this.FindChild(Core.SecondaryResourceLoader.bxs(13722));
        this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25365)] = (JSprite)this.FindChild(Core.SecondaryResourceLoader.bxs(13733));
        this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25369)] = (JSprite)this.FindChild(Core.SecondaryResourceLoader.bxs(13744));
        // Every circle uses the same child name but is looked up under its own backplate, so each
        // slot gets a distinct circle.
        this.circle_spr[Core.EmbeddedResourceLoader.bxn(25373)] = (JSprite)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25377)]).FindChild(Core.SecondaryResourceLoader.bxs(13755));
        this.circle_spr[Core.EmbeddedResourceLoader.bxn(25381)] = (JSprite)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25385)]).FindChild(Core.SecondaryResourceLoader.bxs(13755));
        this.circle_spr[Core.EmbeddedResourceLoader.bxn(25389)] = (JSprite)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25393)]).FindChild(Core.SecondaryResourceLoader.bxs(13755));
        this.circle_spr[Core.EmbeddedResourceLoader.bxn(25397)] = (JSprite)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25401)]).FindChild(Core.SecondaryResourceLoader.bxs(13755));
        this.circle_spr[Core.EmbeddedResourceLoader.bxn(25405)] = (JSprite)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25409)]).FindChild(Core.SecondaryResourceLoader.bxs(13755));
        // Gauges are searched under the circles, not the backplates.
        this.circlegauges[Core.EmbeddedResourceLoader.bxn(25413)] = (JSprite)((JObject)this.circle_spr[Core.EmbeddedResourceLoader.bxn(25417)]).FindChild(Core.SecondaryResourceLoader.bxs(13766));
        this.circlegauges[Core.EmbeddedResourceLoader.bxn(25421)] = (JSprite)((JObject)this.circle_spr[Core.EmbeddedResourceLoader.bxn(25425)]).FindChild(Core.SecondaryResourceLoader.bxs(13766));
        this.circlegauges[Core.EmbeddedResourceLoader.bxn(25429)] = (JSprite)((JObject)this.circle_spr[Core.EmbeddedResourceLoader.bxn(25433)]).FindChild(Core.SecondaryResourceLoader.bxs(13766));
        this.circlegauges[Core.EmbeddedResourceLoader.bxn(25437)] = (JSprite)((JObject)this.circle_spr[Core.EmbeddedResourceLoader.bxn(25441)]).FindChild(Core.SecondaryResourceLoader.bxs(13766));
        this.circlegauges[Core.EmbeddedResourceLoader.bxn(25445)] = (JSprite)((JObject)this.circle_spr[Core.EmbeddedResourceLoader.bxn(25449)]).FindChild(Core.SecondaryResourceLoader.bxs(13766));
        // HP meters, MP meters and event boosts are children of the backplate, each found by a
        // name shared across slots.
        this.hp_meter[Core.EmbeddedResourceLoader.bxn(25453)] = (DFPartyHPMeter)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25457)]).FindChild(Core.SecondaryResourceLoader.bxs(13789));
        this.hp_meter[Core.EmbeddedResourceLoader.bxn(25461)] = (DFPartyHPMeter)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25465)]).FindChild(Core.SecondaryResourceLoader.bxs(13789));
        this.hp_meter[Core.EmbeddedResourceLoader.bxn(25469)] = (DFPartyHPMeter)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25473)]).FindChild(Core.SecondaryResourceLoader.bxs(13789));
        this.hp_meter[Core.EmbeddedResourceLoader.bxn(25477)] = (DFPartyHPMeter)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25481)]).FindChild(Core.SecondaryResourceLoader.bxs(13789));
        this.hp_meter[Core.EmbeddedResourceLoader.bxn(25485)] = (DFPartyHPMeter)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25489)]).FindChild(Core.SecondaryResourceLoader.bxs(13789));
        this.mp_meter[Core.EmbeddedResourceLoader.bxn(25493)] = (DFPartyHPMeter)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25497)]).FindChild(Core.SecondaryResourceLoader.bxs(13826));
        this.mp_meter[Core.EmbeddedResourceLoader.bxn(25501)] = (DFPartyHPMeter)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25505)]).FindChild(Core.SecondaryResourceLoader.bxs(13826));
        this.mp_meter[Core.EmbeddedResourceLoader.bxn(25509)] = (DFPartyHPMeter)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25513)]).FindChild(Core.SecondaryResourceLoader.bxs(13826));
        this.mp_meter[Core.EmbeddedResourceLoader.bxn(25517)] = (DFPartyHPMeter)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25521)]).FindChild(Core.SecondaryResourceLoader.bxs(13826));
        this.mp_meter[Core.EmbeddedResourceLoader.bxn(25525)] = (DFPartyHPMeter)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25529)]).FindChild(Core.SecondaryResourceLoader.bxs(13826));
        this.eventboost_spr[Core.EmbeddedResourceLoader.bxn(25533)] = (DFEventBoost)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25537)]).FindChild(Core.SecondaryResourceLoader.bxs(13859));
        this.eventboost_spr[Core.EmbeddedResourceLoader.bxn(25541)] = (DFEventBoost)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25545)]).FindChild(Core.SecondaryResourceLoader.bxs(13859));
        this.eventboost_spr[Core.EmbeddedResourceLoader.bxn(25549)] = (DFEventBoost)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25553)]).FindChild(Core.SecondaryResourceLoader.bxs(13859));
        this.eventboost_spr[Core.EmbeddedResourceLoader.bxn(25557)] = (DFEventBoost)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25561)]).FindChild(Core.SecondaryResourceLoader.bxs(13859));
        this.eventboost_spr[Core.EmbeddedResourceLoader.bxn(25565)] = (DFEventBoost)((JObject)this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25569)]).FindChild(Core.SecondaryResourceLoader.bxs(13859));
        // With the as cast, a child of another type gives null rather than an
        // InvalidCastException; the next line then dereferences it.
        this.party_sp = (object)((JObject)this).FindChild(Core.SecondaryResourceLoader.bxs(13882)) as JSprite;
        ((JObject)this.party_sp).SetVisible(Core.EmbeddedResourceLoader.bxn(25589) != 0);
        this.circle_bg_spr = (JSprite)((JObject)this.party_sp).FindChild(Core.SecondaryResourceLoader.bxs(13755));
        this.circlegauge_bg_spr = (JSprite)((JObject)this.circle_bg_spr).FindChild(Core.SecondaryResourceLoader.bxs(13766));
        // name_txt is sized from backplate_spr, so it matches the other per-slot arrays.
        this.name_txt = new JDynamicText[((System.Array)this.backplate_spr).Length];
        i = Core.EmbeddedResourceLoader.bxn(25593);
        // BindSlot sits in the loop's iterator clause, so for each index it runs after the body
        // has found that slot's name text and before the index advances.
        for(; i < ((System.Array)this.backplate_spr).Length; this.BindSlot(i), i += Core.EmbeddedResourceLoader.bxn(25597)) this.name_txt[i] = (JDynamicText)((JObject)this.backplate_spr[i]).FindChild(Core.SecondaryResourceLoader.bxs(13903));
        // The next statement registers CheckBoard on party_sp through __n1e41fa5a397c649fafed65ef,
        // the same call BindSlot uses to register each backplate's callback.
        this.total_hp_meter = (DFPartyHPMeter)((JObject)this.party_sp).FindChild(Core.SecondaryResourceLoader.bxs(13789));
        ((JObject)this.party_sp).__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)(new CompilerGenerated.VoidCallback(this.CheckBoard)));
        this.boostchange_sp = this.FindChild(Core.SecondaryResourceLoader.bxs(13914));
        this.boostchange_up_sp = (JSprite)this.boostchange_sp.FindChild(Core.SecondaryResourceLoader.bxs(12194));
        this.boostchange_down_sp = (JSprite)this.boostchange_sp.FindChild(Core.SecondaryResourceLoader.bxs(13937));
        // chainsign_ and buffstack_ are looked up on this object itself, not inside a slot.
        this.chainsign_ = (DFChainSign)this.FindChild(Core.SecondaryResourceLoader.bxs(13950));
        this.buffstack_ = (DFBuffStack)this.FindChild(Core.SecondaryResourceLoader.bxs(13971));
    }

    /// <summary>
    /// master is used only in ShowStatusOverlay's last branch, so it must be set before a footer
    /// callback can reach that branch.
    /// </summary>
    public virtual void SetDungeonMaster(DFDungeonMaster dungeonmaster_)
    {
        this.master = dungeonmaster_;
    }

    /// <summary>
    /// board_master is used by CheckBoard and by every slot callback made in BindSlot, so it must
    /// be set before any of those fire.
    /// </summary>
    public virtual void SetBoardMaster(DFBoardMaster boardmaster_)
    {
        this.board_master = boardmaster_;
    }

    public virtual void Refresh()
    {
    }

    /// <summary>
    /// Returns a new array holding the same backplate objects. Callers may replace its entries
    /// without changing backplate_spr, though the objects themselves are shared.
    /// </summary>
    public virtual JObject[] GetSlots()
    {
        JObject[] backplate_array = new JObject[((System.Array)this.backplate_spr).Length];
        for(int i = Core.EmbeddedResourceLoader.bxn(25601); i < ((System.Array)backplate_array).Length; i += Core.EmbeddedResourceLoader.bxn(25605)) backplate_array[i] = this.backplate_spr[i];
        return backplate_array;
    }

    /// <summary>
    /// Rewrites the three fields read by ShowStatusOverlay; fingerpprt becomes true when bool_,
    /// taken as 1 or 0, equals a value from EmbeddedResourceLoader.
    /// </summary>
    public virtual void SetFlags(bool bool_)
    {
        this.flg_dic_m = Core.EmbeddedResourceLoader.bxn(25609) != 0;
        this.flg_dic_sm = Core.EmbeddedResourceLoader.bxn(25613) != 0;
        this.fingerpprt = (bool_?1:0) == Core.EmbeddedResourceLoader.bxn(25617);
    }

    /// <summary>
    /// ResetFlags, ClearFlags and DefaultFlags write the same three fields, each with its own
    /// EmbeddedResourceLoader values, and leave flg_dic_p alone.
    /// </summary>
    public virtual void ResetFlags()
    {
        this.flg_dic_m = Core.EmbeddedResourceLoader.bxn(25621) != 0;
        this.flg_dic_sm = Core.EmbeddedResourceLoader.bxn(25625) != 0;
        this.fingerpprt = Core.EmbeddedResourceLoader.bxn(25629) != 0;
    }

    public virtual void ClearFlags()
    {
        this.flg_dic_m = Core.EmbeddedResourceLoader.bxn(25633) != 0;
        this.flg_dic_sm = Core.EmbeddedResourceLoader.bxn(25637) != 0;
        this.fingerpprt = Core.EmbeddedResourceLoader.bxn(25641) != 0;
    }

    public virtual void DefaultFlags()
    {
        this.flg_dic_m = Core.EmbeddedResourceLoader.bxn(25645) != 0;
        this.flg_dic_sm = Core.EmbeddedResourceLoader.bxn(25649) != 0;
        this.fingerpprt = Core.EmbeddedResourceLoader.bxn(25653) != 0;
    }

    /// <summary>
    /// Order matters: RefreshParty assigns sprites, layout and objy before UpdateBars animates
    /// meters and tints slots; the chain sign and buff stack are refreshed after that.
    /// </summary>
    public virtual void RefreshAll()
    {
        this.RefreshParty();
        // If this value is below UpdateBars' threshold, resistance_percent_interval is used in its
        // place.
        this.UpdateBars((float)Core.EmbeddedResourceLoader.bxn(25657));
        this.chainsign_.RefreshSprites();
        this.buffstack_.ResetState();
    }

    /// <summary>
    /// Each call builds its own SlotIndexHolder and SlotClickHandler, so the callback on a
    /// backplate keeps that slot's index and passes it to TryMoveCharacter.
    /// </summary>
    public virtual void BindSlot(int i)
    {
        DFBottom.SlotIndexHolder holder = new DFBottom.SlotIndexHolder();
        holder.Index = i;
        ((JObject)this.backplate_spr[holder.Index]).__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)(new CompilerGenerated.VoidCallback(new DFBottom.SlotClickHandler(holder, this).ValidateBoardSlot)));
    }

    public virtual void UpdateBuffs(bool bool_)
    {
        // Refreshes the buff stack from stats.
        this.buffstack_.RefreshFromStats();
    }

    /// <summary>
    /// Animates one slot's HP meter to its progress value. When __n79c2a5503350b435a0038d95 holds
    /// for the slot, it fades in the gauge with a backplate offset tween, but only if the gauge was
    /// hidden, so a showing gauge is not restarted on every update. Otherwise the gauge is hidden.
    /// num must be a valid slot index.
    /// </summary>
    public virtual void UpdateSlot(int num)
    {
        Core.PlayerProgress progress = Core.PlayerProgress.mbt();
        Core.TutorialStep[] pdata = Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n3dae53a9e8006ebb10e79532();
        ((JMeter)this.hp_meter[num]).AnimateTo(progress.__n4bf5122f344554c53bde2ebb().__nb9540e7f07b10cab6fdfd23c(num), Core.EmbeddedResourceLoader.ste(25661));
        if(progress.__n4bf5122f344554c53bde2ebb().__n79c2a5503350b435a0038d95(num)) {
            if(!((JObject)this.circlegauges[num]).IsVisible()) {
                ((JObject)this.circlegauges[num]).ClearEffects();
                ((JObject)this.circlegauges[num]).SetAlpha((float)Core.EmbeddedResourceLoader.bxn(25665));
                ((JObject)this.circlegauges[num]).SetVisible(Core.EmbeddedResourceLoader.bxn(25669) != 0);
                ((JObject)this.circlegauges[num]).AddEffect((Core.TweenBase)(new Core.TimedMoveTween((float)Core.EmbeddedResourceLoader.bxn(25673), Core.EmbeddedResourceLoader.ste(25677), (float)Core.EmbeddedResourceLoader.bxn(25681), (float)Core.EmbeddedResourceLoader.bxn(25685), Core.EmbeddedResourceLoader.bxn(25689) != 0)));
                ((JObject)this.backplate_spr[num]).AddEffectWithDuration((Core.TweenBase)(new Core.OffsetTween(Core.EmbeddedResourceLoader.bxn(25693), Core.EmbeddedResourceLoader.ste(25697))), Core.EmbeddedResourceLoader.ste(25701));
            }
        } else ((JObject)this.circlegauges[num]).SetVisible(Core.EmbeddedResourceLoader.bxn(25705) != 0);
    }

    /// <summary>
    /// Applies UpdateSlot's logic to every progress entry and skips entries whose index has no
    /// circle, so more entries than slots do not throw.
    /// </summary>
    public virtual void UpdateAllSlots()
    {
        Core.PlayerProgress progress = Core.PlayerProgress.mbt();
        Core.TutorialStep[] pdata = Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n3dae53a9e8006ebb10e79532();
        // The loop is bounded by the progress array, not the slot arrays, which is why the index
        // check below is needed.
        for(int i = Core.EmbeddedResourceLoader.bxn(25709); i < ((System.Array)pdata).Length; i += Core.EmbeddedResourceLoader.bxn(25761)) {
            if(i >= ((System.Array)this.circle_spr).Length) {
                continue;
            }
            ((JMeter)this.hp_meter[i]).AnimateTo((float)progress.__n4bf5122f344554c53bde2ebb().__nb9540e7f07b10cab6fdfd23c(i), Core.EmbeddedResourceLoader.ste(25713));
            if(progress.__n4bf5122f344554c53bde2ebb().__n79c2a5503350b435a0038d95(i)) {
                if(!((JObject)this.circlegauges[i]).IsVisible()) {
                    ((JObject)this.circlegauges[i]).ClearEffects();
                    ((JObject)this.circlegauges[i]).SetAlpha((float)Core.EmbeddedResourceLoader.bxn(25717));
                    ((JObject)this.circlegauges[i]).SetVisible(Core.EmbeddedResourceLoader.bxn(25721) != 0);
                    ((JObject)this.circlegauges[i]).AddEffect((Core.TweenBase)(new Core.TimedMoveTween(Core.EmbeddedResourceLoader.bxn(25725), Core.EmbeddedResourceLoader.ste(25729), (float)Core.EmbeddedResourceLoader.bxn(25733), (float)Core.EmbeddedResourceLoader.bxn(25737), Core.EmbeddedResourceLoader.bxn(25741) != 0)));
                    ((JObject)this.backplate_spr[i]).AddEffectWithDuration((Core.TweenBase)(new Core.OffsetTween(Core.EmbeddedResourceLoader.bxn(25745), Core.EmbeddedResourceLoader.ste(25749))), Core.EmbeddedResourceLoader.ste(25753));
                }
            } else ((JObject)this.circlegauges[i]).SetVisible(Core.EmbeddedResourceLoader.bxn(25757) != 0);
        }
    }

    /// <summary>
    /// Same walk as UpdateAllSlots, but the gauge is shown at once with a set alpha and no tween,
    /// and the HP meter animates over a duration from EmbeddedResourceLoader.
    /// </summary>
    public virtual void UpdateSlotMeters()
    {
        Core.PlayerProgress progress = Core.PlayerProgress.mbt();
        Core.TutorialStep[] pdata = Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n3dae53a9e8006ebb10e79532();
        // The empty branch skips indices past circle_spr, as the continue does in UpdateAllSlots.
        for(int i = Core.EmbeddedResourceLoader.bxn(25765); i < ((System.Array)pdata).Length; i += Core.EmbeddedResourceLoader.bxn(25785)) if(i >= ((System.Array)this.circle_spr).Length) {
        } else {
            ((JMeter)this.hp_meter[i]).AnimateTo((float)progress.__n4bf5122f344554c53bde2ebb().__nb9540e7f07b10cab6fdfd23c(i), (float)Core.EmbeddedResourceLoader.bxn(25769));
            if(progress.__n4bf5122f344554c53bde2ebb().__n79c2a5503350b435a0038d95(i)) {
                ((JObject)this.circlegauges[i]).ClearEffects();
                ((JObject)this.circlegauges[i]).SetAlpha((float)Core.EmbeddedResourceLoader.bxn(25773));
                ((JObject)this.circlegauges[i]).SetVisible(Core.EmbeddedResourceLoader.bxn(25777) != 0);
            } else ((JObject)this.circlegauges[i]).SetVisible(Core.EmbeddedResourceLoader.bxn(25781) != 0);
        }
    }

    /// <summary>
    /// Clears the slot backplate's effects, then adds a single offset tween; num must be a valid
    /// slot index.
    /// </summary>
    public virtual void ResetSlot(int num)
    {
        ((JObject)this.backplate_spr[num]).ClearEffects();
        ((JObject)this.backplate_spr[num]).AddEffect((Core.TweenBase)(new Core.OffsetTween(Core.EmbeddedResourceLoader.bxn(25789), Core.EmbeddedResourceLoader.ste(25793))));
    }

    /// <summary>
    /// Leader counterpart of UpdateSlot: animates total_hp_meter and fades in circlegauge_bg_spr
    /// with a party sprite offset tween only if the gauge was hidden. Does nothing until
    /// RefreshParty has set ispartyvalid.
    /// </summary>
    public virtual void UpdateLeader()
    {
        if(!this.ispartyvalid) {
            return;
        }
        Core.PlayerProgress progress = Core.PlayerProgress.mbt();
        ((JMeter)this.total_hp_meter).AnimateTo(progress.__nab897fbdedfa502b2d839b6a(), Core.EmbeddedResourceLoader.ste(25797));
        if(progress.__n67586e98fad27da0b9968bc0()) {
            if(!((JObject)this.circlegauge_bg_spr).IsVisible()) {
                ((JObject)this.circlegauge_bg_spr).ClearEffects();
                ((JObject)this.circlegauge_bg_spr).SetAlpha((float)Core.EmbeddedResourceLoader.bxn(25801));
                ((JObject)this.circlegauge_bg_spr).SetVisible(Core.EmbeddedResourceLoader.bxn(25805) != 0);
                ((JObject)this.circlegauge_bg_spr).AddEffect((Core.TweenBase)(new Core.TimedMoveTween(Core.EmbeddedResourceLoader.bxn(25809), Core.EmbeddedResourceLoader.ste(25813), (float)Core.EmbeddedResourceLoader.bxn(25817), (float)Core.EmbeddedResourceLoader.bxn(25821), Core.EmbeddedResourceLoader.bxn(25825) != 0)));
                ((JObject)this.party_sp).AddEffectWithDuration((Core.TweenBase)(new Core.OffsetTween(Core.EmbeddedResourceLoader.bxn(25829), Core.EmbeddedResourceLoader.ste(25833))), Core.EmbeddedResourceLoader.ste(25837));
            }
        } else ((JObject)this.circlegauge_bg_spr).SetVisible(Core.EmbeddedResourceLoader.bxn(25841) != 0);
    }

    public virtual void ResetLeader()
    {
        if(!this.ispartyvalid) {
            return;
        }
        ((JObject)this.party_sp).ClearEffects();
        ((JObject)this.party_sp).AddEffect((Core.TweenBase)(new Core.OffsetTween(Core.EmbeddedResourceLoader.bxn(25845), Core.EmbeddedResourceLoader.ste(25849))));
    }

    /// <summary>
    /// Updates MP meters, names and tints for each progress entry, then refreshes the buff stack.
    /// Entries for which __n02f4d0509942c6181f37f081 holds and __n9ddee67f21f22b7d7795f6f6 does not
    /// are tinted gray and their gauge is hidden. All others get normal colours and go through
    /// UpdateSlot, so only those have their HP meter and gauge refreshed here.
    /// </summary>
    public virtual void UpdateBars(float time)
    {
        Core.TutorialTrack param_inf = Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb();
        Core.TutorialStep[] pdata = param_inf.__n3dae53a9e8006ebb10e79532();
        // A negated >= so that a NaN time also falls back to resistance_percent_interval.
        if(!(time >= Core.EmbeddedResourceLoader.bxn(25853))) time = DFBottom.resistance_percent_interval;
        int i = Core.EmbeddedResourceLoader.bxn(25857);
        while(i < ((System.Array)pdata).Length) {
            // More progress entries than backplates logs an error and returns before the buff
            // stack refresh at the end.
            if(i >= ((System.Array)this.backplate_spr).Length) {
                UnityEngine.Debug.LogError((object)Core.SecondaryResourceLoader.bxs(13992));
                return;
            }
            ((JMeter)this.mp_meter[i]).__n843c31b0edd6b40adaecd13c((float)param_inf.__ne422890f83df8359158dde7b(i));
            ((JMeter)this.mp_meter[i]).AnimateTo((float)param_inf.__n77adfc95029e73b173f60e55(i), time);
            ((JDynamicText)this.name_txt[i]).SetText(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(14073), (object)((pdata[i].__ne422890f83df8359158dde7b() + Core.EmbeddedResourceLoader.bxn(25861)).ToString())));
            if(param_inf.__n02f4d0509942c6181f37f081(i) && !param_inf.__n9ddee67f21f22b7d7795f6f6(i)) {
                // Equal red, green and blue give a neutral gray of brightness n, with alpha left
                // at Unity's default of 1, applied to every part of the slot.
                float n = Core.EmbeddedResourceLoader.ste(25865);
                ((JSprite)this.backplate_spr[i]).SetColor((new Color(n, n, n)));
                ((JSprite)this.circle_spr[i]).SetColor((new Color(n, n, n)));
                ((JObject)this.circlegauges[i]).SetVisible(Core.EmbeddedResourceLoader.bxn(25869) != 0);
                ((JDynamicText)this.name_txt[i]).SetBaseColor((new Color(n, n, n)));
                // The meters take the same gray through their own SetColor.
                this.mp_meter[i].SetColor((new Color(n, n, n)));
                this.hp_meter[i].SetColor((new Color(n, n, n)));
            } else {
                ((JSprite)this.backplate_spr[i]).SetColor((new Color((float)Core.EmbeddedResourceLoader.bxn(25873), (float)Core.EmbeddedResourceLoader.bxn(25877), (float)Core.EmbeddedResourceLoader.bxn(25881))));
                ((JSprite)this.circle_spr[i]).SetColor((new Color((float)Core.EmbeddedResourceLoader.bxn(25885), (float)Core.EmbeddedResourceLoader.bxn(25889), (float)Core.EmbeddedResourceLoader.bxn(25893))));
                ((JDynamicText)this.name_txt[i]).SetBaseColor((new Color((float)Core.EmbeddedResourceLoader.bxn(25897), (float)Core.EmbeddedResourceLoader.bxn(25901), (float)Core.EmbeddedResourceLoader.bxn(25905))));
                this.mp_meter[i].SetColor((new Color((float)Core.EmbeddedResourceLoader.bxn(25909), (float)Core.EmbeddedResourceLoader.bxn(25913), (float)Core.EmbeddedResourceLoader.bxn(25917))));
                this.hp_meter[i].SetColor((new Color((float)Core.EmbeddedResourceLoader.bxn(25921), (float)Core.EmbeddedResourceLoader.bxn(25925), (float)Core.EmbeddedResourceLoader.bxn(25929))));
                // UpdateSlot is reached only for slots that are not dimmed, after their colours
                // are restored.
                this.UpdateSlot(i);
            }
            i += Core.EmbeddedResourceLoader.bxn(25933);
        }
        this.buffstack_.RefreshFromStats();
    }

    /// <summary>
    /// Rebuilds the panel from PlayerProgress: leader sprite and meter, each filled slot, blank
    /// placeholders for the rest, the layout and objy, then footer and chain sign positions. When
    /// the progress array is null, nothing changes.
    /// </summary>
    public virtual void RefreshParty()
    {
        DFBottom self = this;
        // Comparing with a UnityEngine.Object null also catches a destroyed collection, so sprite2
        // is fetched again in that case.
        if(this.sprite2 == (UnityEngine.Object)null) this.sprite2 = this.backplate_spr[Core.EmbeddedResourceLoader.bxn(25937)].GetCollection();
        Core.PlayerProgress progress = Core.PlayerProgress.mbt();
        Core.TutorialTrack param_inf = progress.__n4bf5122f344554c53bde2ebb();
        Core.TutorialStep[] pdata = param_inf.__n3dae53a9e8006ebb10e79532();
        if(RuntimeServices.op_Equality((System.Array)pdata, (System.Array)null)) {
        } else {
            Core.TutorialStep leaderdata = Core.PlayerProgress.mbt().__n2b4c342f5433ebe591a1da77();
            // Without leader data, the party sprite gets a default sprite and the total meter
            // animates to a fixed value; ispartyvalid is set from EmbeddedResourceLoader in both
            // branches.
            if(RuntimeServices.EqualityOperator((object)leaderdata, (object)null)) {
                bool partybg_spr = this.party_sp.SetSprite5(Core.SecondaryResourceLoader.bxs(14080));
                this.ispartyvalid = Core.EmbeddedResourceLoader.bxn(25941) != 0;
                ((JMeter)this.total_hp_meter).AnimateTo((float)Core.EmbeddedResourceLoader.bxn(25945), (float)Core.EmbeddedResourceLoader.bxn(25949));
                this.total_hp_meter.ShowBars();
                ((JObject)this.circle_bg_spr).SetVisible(Core.EmbeddedResourceLoader.bxn(25953) != 0);
                ((JObject)this.circlegauge_bg_spr).SetVisible(Core.EmbeddedResourceLoader.bxn(25957) != 0);
            } else {
                // With leader data, the total meter, party sprite, circle and gauge are built from
                // it. The circle and gauge names share a prefix and value and differ only in their
                // final SecondaryResourceLoader string.
                this.total_hp_meter.ApplyAltLayout();
                ((JMeter)this.total_hp_meter).__n843c31b0edd6b40adaecd13c((float)leaderdata.__n5df7504bc193ee4c3deadede());
                Core.WaveData jobfig_lv = leaderdata.__n02f4d0509942c6181f37f081();
                // The leader's sprite collection is fetched through SpriteCache using a value from
                // the leader data.
                tk2dSpriteCollectionData partycollection = Core.SpriteCache.pub().__ne52d9c508c502347344d8c07(leaderdata.__n36a9e7f1c95b82ffb99743e0());
                bool partybg_spr = this.party_sp.SetSprite4(partycollection, RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(14105), (object)leaderdata.__n50d169ca173b4bf8b8660e31().__n79c2a5503350b435a0038d95()));
                bool circle_bg_spr = this.circle_bg_spr.SetSprite5(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(14120), (object)jobfig_lv.__nc555eab45d08845ae9f10d45()), Core.SecondaryResourceLoader.bxs(14133)));
                this.circle_bg_spr.SetVisible(Core.EmbeddedResourceLoader.bxn(25961) != 0);
                bool circlegauge_bg_spr = this.circlegauge_bg_spr.SetSprite5(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(14120), (object)jobfig_lv.__nc555eab45d08845ae9f10d45()), Core.SecondaryResourceLoader.bxs(14150)));
                // The leader gauge's visibility follows the same progress check UpdateLeader uses.
                if(progress.__n67586e98fad27da0b9968bc0()) ((JObject)this.circlegauge_bg_spr).SetVisible(Core.EmbeddedResourceLoader.bxn(25965) != 0); else ((JObject)this.circlegauge_bg_spr).SetVisible(Core.EmbeddedResourceLoader.bxn(25969) != 0);
                this.ispartyvalid = Core.EmbeddedResourceLoader.bxn(25973) != 0;
            }
            this.party_sp.SetVisible(Core.EmbeddedResourceLoader.bxn(25977) != 0);
            // slot is shared by both loops: the first fills slots from progress data, and the
            // second blanks every slot from where the first stopped.
            int slot = Core.EmbeddedResourceLoader.bxn(25981);
            while(slot < ((System.Array)pdata).Length) {
                // As in UpdateBars, more entries than backplates logs an error and returns, which
                // also skips the layout, the objy update and the footer placement below.
                if(slot >= ((System.Array)this.backplate_spr).Length) {
                    UnityEngine.Debug.LogError((object)Core.SecondaryResourceLoader.bxs(13992));
                    return;
                }
                // When this check holds, filling stops, and this slot and every later one are
                // blanked by the second loop.
                if(Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n9ddee67f21f22b7d7795f6f6(slot)) {
                    break;
                }
                tk2dSpriteCollectionData collection = Core.SpriteCache.pub().__ne52d9c508c502347344d8c07(pdata[slot].__n36a9e7f1c95b82ffb99743e0());
                String spriteName = pdata[slot].__n50d169ca173b4bf8b8660e31().__n79c2a5503350b435a0038d95();
                // Unity's bool test is false for a missing or destroyed collection, so the name
                // comparison runs only on a live one; a collection with that name gets a
                // substitute sprite name.
                if((bool)collection) if(collection.name == Core.SecondaryResourceLoader.bxs(14165)) spriteName = Core.SecondaryResourceLoader.bxs(8265);
                // Backplate sprite names are a SecondaryResourceLoader prefix followed by
                // spriteName.
                bool backplate_spr = this.backplate_spr[slot].SetSprite4(collection, RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(4786), (object)spriteName));
                ((JDynamicText)this.name_txt[slot]).SetText(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(14073), (object)(pdata[slot].__ne422890f83df8359158dde7b() + Core.EmbeddedResourceLoader.bxn(25985)).ToString()));
                ((JObject)this.name_txt[slot]).SetVisible(Core.EmbeddedResourceLoader.bxn(25989) != 0);
                Core.WaveData cir_lv = pdata[slot].__n02f4d0509942c6181f37f081();
                // Circle and gauge names follow the same pattern as the leader's, built from
                // cir_lv.
                bool circle_spr = this.circle_spr[slot].SetSprite5(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(14120), (object)cir_lv.__nc555eab45d08845ae9f10d45()), Core.SecondaryResourceLoader.bxs(14133)));
                ((JObject)this.circle_spr[slot]).SetVisible(Core.EmbeddedResourceLoader.bxn(25993) != 0);
                bool circlegauge_spr = this.circlegauges[slot].SetSprite5(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(14120), (object)cir_lv.__nc555eab45d08845ae9f10d45()), Core.SecondaryResourceLoader.bxs(14150)));
                ((JMeter)this.hp_meter[slot]).__n843c31b0edd6b40adaecd13c((float)pdata[slot].__n5df7504bc193ee4c3deadede());
                ((JMeter)this.hp_meter[slot]).AnimateTo((float)progress.__n4bf5122f344554c53bde2ebb().__nb9540e7f07b10cab6fdfd23c(slot), (float)Core.EmbeddedResourceLoader.bxn(25997));
                // ApplyAltLayout runs on each filled slot's meters after their values are set.
                this.hp_meter[slot].ApplyAltLayout();
                ((JMeter)this.mp_meter[slot]).__n843c31b0edd6b40adaecd13c((float)progress.__n4bf5122f344554c53bde2ebb().__ne422890f83df8359158dde7b(slot));
                ((JMeter)this.mp_meter[slot]).AnimateTo((float)progress.__n4bf5122f344554c53bde2ebb().__ne422890f83df8359158dde7b(slot), (float)Core.EmbeddedResourceLoader.bxn(26001));
                this.mp_meter[slot].ApplyAltLayout();
                this.eventboost_spr[slot].ApplyBoostState(pdata[slot], Core.EmbeddedResourceLoader.bxn(26005) != 0);
                if(progress.__n4bf5122f344554c53bde2ebb().__n79c2a5503350b435a0038d95(slot)) {
                    ((JObject)this.circlegauges[slot]).SetVisible(Core.EmbeddedResourceLoader.bxn(26009) != 0);
                    ((JObject)this.circlegauges[slot]).ClearEffects();
                    ((JObject)this.circlegauges[slot]).SetAlpha((float)Core.EmbeddedResourceLoader.bxn(26013));
                } else ((JObject)this.circlegauges[slot]).SetVisible(Core.EmbeddedResourceLoader.bxn(26017) != 0);
                slot += Core.EmbeddedResourceLoader.bxn(26021);
            }
            // Blank slots get the placeholder sprite from sprite2, a hidden name, circle, gauge
            // and event boost, and reset colours.
            while(slot < ((System.Array)this.backplate_spr).Length) {
                ((JObject)this.name_txt[slot]).SetVisible(Core.EmbeddedResourceLoader.bxn(26025) != 0);
                bool backplate = this.backplate_spr[slot].SetSprite4(this.sprite2, Core.SecondaryResourceLoader.bxs(14216));
                ((JObject)this.circle_spr[slot]).SetVisible(Core.EmbeddedResourceLoader.bxn(26029) != 0);
                ((JObject)this.circlegauges[slot]).SetVisible(Core.EmbeddedResourceLoader.bxn(26033) != 0);
                // ShowBars runs on a blank slot's HP meter, as it does on total_hp_meter when
                // there is no leader data.
                this.hp_meter[slot].ShowBars();
                ((JSprite)this.backplate_spr[slot]).SetColor((new Color((float)Core.EmbeddedResourceLoader.bxn(26037), (float)Core.EmbeddedResourceLoader.bxn(26041), (float)Core.EmbeddedResourceLoader.bxn(26045))));
                ((JSprite)this.circle_spr[slot]).SetColor((new Color((float)Core.EmbeddedResourceLoader.bxn(26049), (float)Core.EmbeddedResourceLoader.bxn(26053), (float)Core.EmbeddedResourceLoader.bxn(26057))));
                ((JDynamicText)this.name_txt[slot]).SetBaseColor((new Color((float)Core.EmbeddedResourceLoader.bxn(26061), (float)Core.EmbeddedResourceLoader.bxn(26065), (float)Core.EmbeddedResourceLoader.bxn(26069))));
                this.mp_meter[slot].SetColor((new Color((float)Core.EmbeddedResourceLoader.bxn(26073), (float)Core.EmbeddedResourceLoader.bxn(26077), (float)Core.EmbeddedResourceLoader.bxn(26081))));
                this.hp_meter[slot].SetColor((new Color((float)Core.EmbeddedResourceLoader.bxn(26085), (float)Core.EmbeddedResourceLoader.bxn(26089), (float)Core.EmbeddedResourceLoader.bxn(26093))));
                ((JObject)this.eventboost_spr[slot]).SetVisible(Core.EmbeddedResourceLoader.bxn(26097) != 0);
                slot += Core.EmbeddedResourceLoader.bxn(26101);
            }
            // True when the progress array's length equals a value from EmbeddedResourceLoader;
            // together with showMp it picks basePos and offsetY from four combinations.
            bool isSinglePartyLayout = ((System.Array)pdata).Length == Core.EmbeddedResourceLoader.bxn(26105);
            Vector4 basePos = new Vector4();
            float offsetY = Core.EmbeddedResourceLoader.bxn(26109);
            // showMp and boundsY come from EmbeddedResourceLoader, not from progress data.
            bool showMp = Core.EmbeddedResourceLoader.bxn(26113) != 0;
            float boundsY = Core.EmbeddedResourceLoader.bxn(26117);
            if(isSinglePartyLayout) {
                if(!showMp) {
                    basePos = new Vector4((float)Core.EmbeddedResourceLoader.bxn(26121), (float)Core.EmbeddedResourceLoader.bxn(26125), (float)Core.EmbeddedResourceLoader.bxn(26129), (float)Core.EmbeddedResourceLoader.bxn(26133));
                    offsetY = Core.EmbeddedResourceLoader.bxn(26137);
                } else {
                    basePos = new Vector4((float)Core.EmbeddedResourceLoader.bxn(26141), (float)Core.EmbeddedResourceLoader.bxn(26145), (float)Core.EmbeddedResourceLoader.bxn(26149), (float)Core.EmbeddedResourceLoader.bxn(26153));
                    offsetY = Core.EmbeddedResourceLoader.bxn(26157);
                }
                slot = Core.EmbeddedResourceLoader.bxn(26161);
                // Each backplate sits at basePos plus a step vector times its index: slot 0 at
                // basePos, slot 2 at basePos plus twice the step. In this layout every backplate
                // is shown, blank ones included.
                while(slot < ((System.Array)this.backplate_spr).Length) {
                    ((JObject)this.backplate_spr[slot]).SetVisible(Core.EmbeddedResourceLoader.bxn(26165) != 0);
                    ((JObject)this.backplate_spr[slot]).SetPosition(basePos + (new Vector4((float)Core.EmbeddedResourceLoader.bxn(26169), (float)Core.EmbeddedResourceLoader.bxn(26173), (float)Core.EmbeddedResourceLoader.bxn(26177), (float)Core.EmbeddedResourceLoader.bxn(26181))) * ((float)slot));
                    ((JSprite)this.backplate_spr[slot]).SetScale((new Vector3((float)Core.EmbeddedResourceLoader.bxn(26185), (float)Core.EmbeddedResourceLoader.bxn(26189), (float)Core.EmbeddedResourceLoader.bxn(26193))));
                    ((JObject)this.backplate_spr[slot]).SetSize((new Vector4(Core.EmbeddedResourceLoader.ste(26197), (float)Core.EmbeddedResourceLoader.bxn(26201), (float)Core.EmbeddedResourceLoader.bxn(26205), (float)Core.EmbeddedResourceLoader.bxn(26209))));
                    ((JSprite)this.backplate_spr[slot]).bounding_box_origin_ = (new Vector4(Core.EmbeddedResourceLoader.ste(26213), Core.EmbeddedResourceLoader.ste(26217), (float)Core.EmbeddedResourceLoader.bxn(26221), boundsY));
                    ((JObject)this.hp_meter[slot]).SetSize((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26225), (float)Core.EmbeddedResourceLoader.bxn(26229), (float)Core.EmbeddedResourceLoader.bxn(26233), (float)Core.EmbeddedResourceLoader.bxn(26237))));
                    ((JObject)this.mp_meter[slot]).SetSize((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26241), (float)Core.EmbeddedResourceLoader.bxn(26245), (float)Core.EmbeddedResourceLoader.bxn(26249), (float)Core.EmbeddedResourceLoader.bxn(26253))));
                    ((DFPartyHPMeter)this.mp_meter[slot]).no_denominator_ = Core.EmbeddedResourceLoader.bxn(26257) != 0;
                    ((JObject)this.circle_spr[slot]).SetPosition((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26261), Core.EmbeddedResourceLoader.ste(26265), (float)Core.EmbeddedResourceLoader.bxn(26269), (float)Core.EmbeddedResourceLoader.bxn(26273))));
                    ((JSprite)this.circle_spr[slot]).SetScale((new Vector3((float)Core.EmbeddedResourceLoader.bxn(26277), (float)Core.EmbeddedResourceLoader.bxn(26281), (float)Core.EmbeddedResourceLoader.bxn(26285))));
                    ((JSprite)this.circlegauges[slot]).SetScale((new Vector3((float)Core.EmbeddedResourceLoader.bxn(26289), (float)Core.EmbeddedResourceLoader.bxn(26293), (float)Core.EmbeddedResourceLoader.bxn(26297))));
                    ((JObject)this.name_txt[slot]).SetPosition((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26301), (float)Core.EmbeddedResourceLoader.bxn(26305), (float)Core.EmbeddedResourceLoader.bxn(26309), (float)Core.EmbeddedResourceLoader.bxn(26313))));
                    ((JDynamicText)this.name_txt[slot]).SetFontSize(Core.EmbeddedResourceLoader.bxn(26317));
                    ((JObject)this.eventboost_spr[slot]).__n9ddee67f21f22b7d7795f6f6(Core.EmbeddedResourceLoader.ste(26321));
                    ((JMeter)this.mp_meter[slot]).SetVisible(showMp);
                    // The HP meter's position depends on whether the MP meter is shown beside it.
                    if(showMp) ((JObject)this.hp_meter[slot]).SetPosition((new Vector4(Core.EmbeddedResourceLoader.ste(26325), Core.EmbeddedResourceLoader.ste(26329), Core.EmbeddedResourceLoader.bxn(26333), Core.EmbeddedResourceLoader.ste(26337)))); else ((JObject)this.hp_meter[slot]).SetPosition((new Vector4(Core.EmbeddedResourceLoader.ste(26341), Core.EmbeddedResourceLoader.ste(26345), Core.EmbeddedResourceLoader.bxn(26349), Core.EmbeddedResourceLoader.ste(26353))));
                    slot += Core.EmbeddedResourceLoader.bxn(26357);
                }
            } else {
                if(!showMp) {
                    basePos = new Vector4((float)Core.EmbeddedResourceLoader.bxn(26361), (float)Core.EmbeddedResourceLoader.bxn(26365), (float)Core.EmbeddedResourceLoader.bxn(26369), (float)Core.EmbeddedResourceLoader.bxn(26373));
                    offsetY = Core.EmbeddedResourceLoader.bxn(26377);
                } else {
                    basePos = new Vector4((float)Core.EmbeddedResourceLoader.bxn(26381), (float)Core.EmbeddedResourceLoader.bxn(26385), (float)Core.EmbeddedResourceLoader.bxn(26389), (float)Core.EmbeddedResourceLoader.bxn(26393));
                    offsetY = Core.EmbeddedResourceLoader.bxn(26397);
                }
                slot = Core.EmbeddedResourceLoader.bxn(26401);
                // In this layout, slots at or past an EmbeddedResourceLoader limit are hidden
                // instead of placed, so only the lower indices are laid out.
                for(; slot < ((System.Array)this.backplate_spr).Length; slot += Core.EmbeddedResourceLoader.bxn(26605)) if(slot >= Core.EmbeddedResourceLoader.bxn(26405)) ((JObject)this.backplate_spr[slot]).SetVisible(Core.EmbeddedResourceLoader.bxn(26409) != 0); else {
                    ((JObject)this.backplate_spr[slot]).SetVisible(Core.EmbeddedResourceLoader.bxn(26413) != 0);
                    ((JObject)this.backplate_spr[slot]).SetPosition(basePos + (new Vector4((float)Core.EmbeddedResourceLoader.bxn(26417), (float)Core.EmbeddedResourceLoader.bxn(26421), (float)Core.EmbeddedResourceLoader.bxn(26425), (float)Core.EmbeddedResourceLoader.bxn(26429))) * ((float)slot));
                    ((JSprite)this.backplate_spr[slot]).SetScale((new Vector3((float)Core.EmbeddedResourceLoader.bxn(26433), (float)Core.EmbeddedResourceLoader.bxn(26437), (float)Core.EmbeddedResourceLoader.bxn(26441))));
                    ((JObject)this.backplate_spr[slot]).SetSize((new Vector4(Core.EmbeddedResourceLoader.ste(26445), (float)Core.EmbeddedResourceLoader.bxn(26449), (float)Core.EmbeddedResourceLoader.bxn(26453), (float)Core.EmbeddedResourceLoader.bxn(26457))));
                    ((JSprite)this.backplate_spr[slot]).bounding_box_origin_ = (new Vector4(Core.EmbeddedResourceLoader.ste(26461), Core.EmbeddedResourceLoader.ste(26465), (float)Core.EmbeddedResourceLoader.bxn(26469), boundsY));
                    ((JObject)this.circle_spr[slot]).SetPosition((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26473), Core.EmbeddedResourceLoader.ste(26477), (float)Core.EmbeddedResourceLoader.bxn(26481), (float)Core.EmbeddedResourceLoader.bxn(26485))));
                    ((JSprite)this.circle_spr[slot]).SetScale((new Vector3((float)Core.EmbeddedResourceLoader.bxn(26489), (float)Core.EmbeddedResourceLoader.bxn(26493), (float)Core.EmbeddedResourceLoader.bxn(26497))));
                    ((JSprite)this.circlegauges[slot]).SetScale((new Vector3((float)Core.EmbeddedResourceLoader.bxn(26501), (float)Core.EmbeddedResourceLoader.bxn(26505), (float)Core.EmbeddedResourceLoader.bxn(26509))));
                    ((JObject)this.name_txt[slot]).SetPosition((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26513), (float)Core.EmbeddedResourceLoader.bxn(26517), (float)Core.EmbeddedResourceLoader.bxn(26521), (float)Core.EmbeddedResourceLoader.bxn(26525))));
                    ((JDynamicText)this.name_txt[slot]).SetFontSize(Core.EmbeddedResourceLoader.bxn(26529));
                    ((JObject)this.eventboost_spr[slot]).__n9ddee67f21f22b7d7795f6f6(Core.EmbeddedResourceLoader.ste(26533));
                    ((JObject)this.hp_meter[slot]).SetSize((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26537), (float)Core.EmbeddedResourceLoader.bxn(26541), (float)Core.EmbeddedResourceLoader.bxn(26545), (float)Core.EmbeddedResourceLoader.bxn(26549))));
                    ((JObject)this.mp_meter[slot]).SetSize((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26553), (float)Core.EmbeddedResourceLoader.bxn(26557), (float)Core.EmbeddedResourceLoader.bxn(26561), (float)Core.EmbeddedResourceLoader.bxn(26565))));
                    ((DFPartyHPMeter)this.mp_meter[slot]).no_denominator_ = Core.EmbeddedResourceLoader.bxn(26569) != 0;
                    ((JMeter)this.mp_meter[slot]).SetVisible(showMp);
                    if(showMp) ((JObject)this.hp_meter[slot]).SetPosition((new Vector4(Core.EmbeddedResourceLoader.ste(26573), Core.EmbeddedResourceLoader.ste(26577), (float)Core.EmbeddedResourceLoader.bxn(26581), Core.EmbeddedResourceLoader.ste(26585)))); else ((JObject)this.hp_meter[slot]).SetPosition((new Vector4(Core.EmbeddedResourceLoader.ste(26589), Core.EmbeddedResourceLoader.ste(26593), (float)Core.EmbeddedResourceLoader.bxn(26597), Core.EmbeddedResourceLoader.ste(26601))));
                }
            }
            // The party sprite's fourth position component adds offsetY, which is then stored in
            // objy so the footer helpers called next apply the same shift.
            this.party_sp.SetPosition((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26609), (float)Core.EmbeddedResourceLoader.bxn(26613), (float)Core.EmbeddedResourceLoader.bxn(26617), (float)Core.EmbeddedResourceLoader.bxn(26621)) + (new Vector4((float)Core.EmbeddedResourceLoader.bxn(26625), (float)Core.EmbeddedResourceLoader.bxn(26629), (float)Core.EmbeddedResourceLoader.bxn(26633), Core.EmbeddedResourceLoader.bxn(26637) + offsetY))));
            this.objy = offsetY;
            // LayoutFooter and LayoutChainSign read objy, so they run only after it is updated.
            self.LayoutFooter();
            self.LayoutChainSign();
        }
    }

    /// <summary>
    /// Places the footer against objy: with flg_dic_p set, only the buff stack moves and
    /// boostchange_sp stays where it was; otherwise both are placed.
    /// </summary>
    private void LayoutFooter()
    {
        if(this.flg_dic_p) ((JObject)this.buffstack_).SetPosition((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26641), (float)Core.EmbeddedResourceLoader.bxn(26645), (float)Core.EmbeddedResourceLoader.bxn(26649), Core.EmbeddedResourceLoader.bxn(26653) + this.objy))); else {
            this.boostchange_sp.SetPosition((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26657), (float)Core.EmbeddedResourceLoader.bxn(26661), (float)Core.EmbeddedResourceLoader.bxn(26665), Core.EmbeddedResourceLoader.bxn(26669) + this.objy)));
            ((JObject)this.buffstack_).SetPosition((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26673), (float)Core.EmbeddedResourceLoader.bxn(26677), (float)Core.EmbeddedResourceLoader.bxn(26681), Core.EmbeddedResourceLoader.bxn(26685) + this.objy)));
        }
    }

    /// <summary>
    /// Restarts the boost change display: clears effects, shows it with an alpha and places it,
    /// then adds a ShakeTween whose vector carries the same objy shift as the position.
    /// </summary>
    public virtual void ShowBoostChange()
    {
        this.boostchange_sp.ClearEffects();
        this.boostchange_sp.SetVisible(Core.EmbeddedResourceLoader.bxn(26689) != 0);
        this.boostchange_sp.SetAlpha((float)Core.EmbeddedResourceLoader.bxn(26693));
        this.boostchange_sp.SetPosition((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26697), (float)Core.EmbeddedResourceLoader.bxn(26701), (float)Core.EmbeddedResourceLoader.bxn(26705), Core.EmbeddedResourceLoader.bxn(26709) + this.objy)));
        this.boostchange_sp.AddEffect((Core.TweenBase)(new Core.ShakeTween((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26713), (float)Core.EmbeddedResourceLoader.bxn(26717), (float)Core.EmbeddedResourceLoader.bxn(26721), Core.EmbeddedResourceLoader.bxn(26725) + this.objy)), Core.EmbeddedResourceLoader.ste(26729), Core.EmbeddedResourceLoader.bxn(26733) != 0)));
    }

    /// <summary>
    /// Puts the chain sign in one of two spots depending on whether boostchange_sp is visible, so
    /// callers must set that visibility first.
    /// </summary>
    private void LayoutChainSign()
    {
        if(this.boostchange_sp.IsVisible()) ((JObject)this.chainsign_).SetPosition((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26737), (float)Core.EmbeddedResourceLoader.bxn(26741), (float)Core.EmbeddedResourceLoader.bxn(26745), Core.EmbeddedResourceLoader.bxn(26749) + this.objy))); else ((JObject)this.chainsign_).SetPosition((new Vector4((float)Core.EmbeddedResourceLoader.bxn(26753), (float)Core.EmbeddedResourceLoader.bxn(26757), (float)Core.EmbeddedResourceLoader.bxn(26761), Core.EmbeddedResourceLoader.bxn(26765) + this.objy)));
    }

    /// <summary>
    /// Switches boostchange_down_sp between two sprite names, depending on bool_.
    /// </summary>
    public virtual void PlayFooterAnimation(bool bool_)
    {
        if(bool_) {
            bool changed = this.boostchange_down_sp.SetSprite5(Core.SecondaryResourceLoader.bxs(14245));
        } else {
            bool changed = this.boostchange_down_sp.SetSprite5(Core.SecondaryResourceLoader.bxs(14266));
        }
    }

    public virtual void SetChainCount(int int_)
    {
        this.chainsign_.ApplyLevel(int_);
    }

    public virtual void ClearChain()
    {
        this.chainsign_.ResetChain();
    }

    /// <summary>
    /// Sets flg_dic_p, lays out the footer, shows boostchange_sp and registers ShowStatusOverlay as
    /// its callback. LayoutChainSign runs last because it depends on boostchange_sp's visibility.
    /// </summary>
    public virtual void ShowFooterAnimated()
    {
        DFBottom self = this;
        this.flg_dic_p = Core.EmbeddedResourceLoader.bxn(26769) != 0;
        self.LayoutFooter();
        this.boostchange_sp.SetVisible(Core.EmbeddedResourceLoader.bxn(26773) != 0);
        this.boostchange_sp.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)(new CompilerGenerated.VoidCallback(this.ShowStatusOverlay)));
        self.LayoutChainSign();
    }

    /// <summary>
    /// Passes null to the same registration call, removing the callback ShowFooterAnimated set;
    /// HideFooterAnimated does not remove it.
    /// </summary>
    public virtual void ClearFooterHandler()
    {
        this.boostchange_sp.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
    }

    public virtual void ShowFooterMessage()
    {
        this.boostchange_sp.AddEffect((Core.TweenBase)(new Core.OffsetTween(Core.EmbeddedResourceLoader.bxn(26777), Core.EmbeddedResourceLoader.ste(26781))));
    }

    /// <summary>
    /// Mirror of ShowFooterAnimated that leaves the callback as it is; the chain sign is again
    /// placed after the visibility change.
    /// </summary>
    public virtual void HideFooterAnimated()
    {
        DFBottom self = this;
        this.flg_dic_p = Core.EmbeddedResourceLoader.bxn(26785) != 0;
        self.LayoutFooter();
        this.boostchange_sp.SetVisible(Core.EmbeddedResourceLoader.bxn(26789) != 0);
        self.LayoutChainSign();
    }

    /// <summary>
    /// Callback of party_sp. It passes GameConfig.reg, the size of the slot arrays and one past the
    /// highest slot index, so the board master gets a value no slot callback sends.
    /// </summary>
    internal void CheckBoard()
    {
        bool boardreduction00 = this.board_master.TryMoveCharacter(Core.GameConfig.reg);
    }

    /// <summary>
    /// Picks one outcome in priority order: the flg_dic_m message, the flg_dic_sm message, a
    /// resource message when the PlayerProgress check on a SecondaryResourceLoader string fails, a
    /// third message when a GameConfig check and fingerpprt both hold, and otherwise
    /// master.ToggleLock. Each message gets a new string array of EmbeddedResourceLoader length
    /// whose entries are null.
    /// </summary>
    internal void ShowStatusOverlay()
    {
        if(this.flg_dic_m) DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.bxs(14289), new string[Core.EmbeddedResourceLoader.bxn(26793)], (Boo.Lang.ICallable)null); else if(this.flg_dic_sm) DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.bxs(14322), new string[Core.EmbeddedResourceLoader.bxn(26797)], (Boo.Lang.ICallable)null); else if(!Core.PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(Core.SecondaryResourceLoader.bxs(12194))) DFOverlay.GetInstance().ShowResourceMessage(Core.SecondaryResourceLoader.bxs(12194)); else if(Core.GameConfig.rkb().__n3bcd568bf4e0fbd910b39710() && this.fingerpprt) DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.bxs(14369), new string[Core.EmbeddedResourceLoader.bxn(26801)], (Boo.Lang.ICallable)null); else this.master.ToggleLock();
    }


    /// <summary>
    /// Holds a slot index so that each handler created in BindSlot keeps its own copy.
    /// </summary>
    [Serializable]
    sealed class SlotIndexHolder
    {
        internal int Index;
    }

    /// <summary>
    /// Pairs a slot index with its DFBottom so that ValidateBoardSlot can pass the index to
    /// board_master.
    /// </summary>
    [Serializable]
    sealed class SlotClickHandler
    {
        internal DFBottom.SlotIndexHolder State;
        internal DFBottom Owner;

        public SlotClickHandler(DFBottom.SlotIndexHolder a, DFBottom b) {
            this.State = a;
            this.Owner = b;
        }

        public void ValidateBoardSlot()
        {
            // board_master must be set through SetBoardMaster before a backplate callback reaches
            // this.
            bool boardreduction00 = this.Owner.board_master.TryMoveCharacter(this.State.Index);
        }

    }

}
