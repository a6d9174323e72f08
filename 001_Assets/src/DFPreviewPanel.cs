/*
 * Drives a lobby preview panel for one TutorialStep item. ShowPreview fills the main frame and
 * side frame with the item's name, stats and portrait, and wires two action buttons.
 * RefreshCostumes builds a costume id list, feeds it to a DFObjectPool and marks the slot that
 * matches the item. UpdateCostumeButton then picks either an equip path (a single or bulk network
 * request) or a purchase path; each path is a small handler object that captures a shared context
 * and this panel. Network replies come back through ErrorCallback handlers that hide the loading
 * overlay and then either show the error or update data and redraw the button and badges.
 * OnInitialize and SetLobby must run first, because almost every path dereferences the cached
 * frames or the lobby master.
 */
using Boo.Lang.Runtime;
using Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ICallable = Boo.Lang.ICallable;

[Serializable]
public partial class DFPreviewPanel : JObject
{
    /// <summary>
    /// Lobby owner injected by SetLobby. RefreshCostumes, the button handlers and the costume-load
    /// enumerator all call through it, so it must be set before any of them run.
    /// </summary>
    private DFLobbyMaster _dfLobbyMaster;
    /// <summary>
    /// Main preview frame, cached once in OnInitialize. It holds the name, level, stat, portrait,
    /// boost and costume-pool children that the other methods look up by key.
    /// </summary>
    private JObject _frame;
    /// <summary>
    /// Side frame with the equip, costume and purchase buttons, the title text and the two stat
    /// blocks. Also cached in OnInitialize.
    /// </summary>
    private JObject _equipFrame;
    /// <summary>
    /// Set from the shown item's __ndbc1b4c900ffe48d575b5da5 value, and reset to the table constant
    /// bxn(177864) by OnInitialize and Clear. Several methods compare it against table constants to
    /// choose between single-item and bulk behaviour.
    /// </summary>
    private int _pid;
    /// <summary>
    /// Item currently shown; null after OnInitialize and Clear. The costume-load enumerator checks
    /// it for null before calling RefreshCostumes. SetCostumeTitleVisible and UpdateCostumeButton
    /// dereference it.
    /// </summary>
    private TutorialStep _data;
    /// <summary>
    /// Costume ids for the pool slots, in slot order. The array is built only by RefreshCostumes.
    /// SetupCostumeItem, HighlightCostume and CostumeEquipHandler read it by slot index, so its
    /// length must match the pool size.
    /// </summary>
    private int[] _costumeIdList;

    /// <summary>
    /// Caches the two frames and puts the item state into the same reset values that Clear uses. It
    /// must run before any other member, because they dereference _frame and _equipFrame without
    /// checks.
    /// </summary>
    public override void OnInitialize()
    {
        // Children are found by resource-loaded keys, so a key that matches no child leaves the
        // field null and later calls fail.
        this._frame = this.FindChild(SecondaryResourceLoader.bxs(160884));
        this._equipFrame = this.FindChild(SecondaryResourceLoader.bxs(199321));
        // Starts _pid at the same sentinel value that Clear restores, so the _pid comparisons
        // elsewhere treat a fresh panel and a cleared panel alike.
        this._pid = EmbeddedResourceLoader.bxn(177864);
        this._data = null;
    }

    /// <summary>
    /// Stores the lobby master that the handlers and the enumerator reach through
    /// Owner._dfLobbyMaster.
    /// </summary>
    public virtual void SetLobby(DFLobbyMaster self)
    {
        this._dfLobbyMaster = self;
    }

    /// <summary>
    /// Drops the current item and costume list and hides the whole panel. The cached frames stay,
    /// so the panel can be reused without OnInitialize.
    /// </summary>
    public virtual void Clear()
    {
        this._pid = EmbeddedResourceLoader.bxn(177864);
        this._data = null;
        this._costumeIdList = null;
        this.SetVisible(false);
    }

    /// <summary>
    /// Applies one fixed layout to both frames. Each visibility flag is a table integer tested
    /// against zero, and each size or position is a Vector4 built from four table integers. No item
    /// data is read. ApplyAltPanelLayout touches the same children with other table entries and
    /// also toggles the boost child.
    /// </summary>
    public virtual void ApplyPanelLayout()
    {
        // Visibility here is bxn(...) != 0, so any nonzero table entry shows the child and zero
        // hides it.
        this._frame.FindChild(SecondaryResourceLoader.bxs(199376)).SetVisible(EmbeddedResourceLoader.bxn(177868) != 0);
        this._frame.FindChild(SecondaryResourceLoader.bxs(146753)).SetVisible(EmbeddedResourceLoader.bxn(177872) != 0);
        this._frame.FindByPath(SecondaryResourceLoader.bxs(164861)).SetVisible(EmbeddedResourceLoader.bxn(177876) != 0);
        this._frame.FindByPath(SecondaryResourceLoader.bxs(187734)).SetVisible(EmbeddedResourceLoader.bxn(177880) != 0);
        this._frame.FindByPath(SecondaryResourceLoader.bxs(199399)).SetVisible(EmbeddedResourceLoader.bxn(177884) != 0);
        // Same title child that SetCostumeTitleVisible later toggles and fills, so a costume
        // refresh can override what this layout sets.
        JDynamicText titleText = this._equipFrame.FindChild(SecondaryResourceLoader.bxs(199422)) as JDynamicText;
        ((JObject)titleText).SetVisible(EmbeddedResourceLoader.bxn(177888) != 0);
        // Looked up on the panel itself rather than on either frame, so it is shown or hidden
        // independently of SetMainPanelActive and SetSidePanelActive.
        this.FindChild(SecondaryResourceLoader.bxs(6502)).SetVisible(EmbeddedResourceLoader.bxn(177892) != 0);
        // Name text is only moved here. ShowPreview and RefreshCostumes set its content.
        JDynamicText nameText = (JDynamicText)this._frame.FindChild(SecondaryResourceLoader.bxs(16207));
        ((JObject)nameText).SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(177896), (float)EmbeddedResourceLoader.bxn(177900), (float)EmbeddedResourceLoader.bxn(177904), (float)EmbeddedResourceLoader.bxn(177908)));
        // The frame's size is set before its position, each from its own four table entries.
        this._frame.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(177912), (float)EmbeddedResourceLoader.bxn(177916), (float)EmbeddedResourceLoader.bxn(177920), (float)EmbeddedResourceLoader.bxn(177924)));
        this._frame.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(177928), (float)EmbeddedResourceLoader.bxn(177932), (float)EmbeddedResourceLoader.bxn(177936), (float)EmbeddedResourceLoader.bxn(177940)));
        // Same pivot child that SetCostumeTitleVisible resizes. Whichever call runs last decides
        // its size.
        JObject pivot = this._equipFrame.FindChild(SecondaryResourceLoader.bxs(14414));
        pivot.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(177944), (float)EmbeddedResourceLoader.bxn(177948), (float)EmbeddedResourceLoader.bxn(177952), (float)EmbeddedResourceLoader.bxn(177956)));
        pivot.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(177960), (float)EmbeddedResourceLoader.bxn(177964), (float)EmbeddedResourceLoader.bxn(177968), (float)EmbeddedResourceLoader.bxn(177972)));
        this._equipFrame.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(177976), (float)EmbeddedResourceLoader.bxn(177980), (float)EmbeddedResourceLoader.bxn(177984), (float)EmbeddedResourceLoader.bxn(177988)));
        // These five side-frame children are, in order, the costume button and equip button wired
        // by ShowPreview, the button UpdateCostumeButton drives, and the two DFPartyStat blocks
        // filled by ShowPreview and RefreshCostumes.
        this._equipFrame.FindChild(SecondaryResourceLoader.bxs(95331)).SetVisible(EmbeddedResourceLoader.bxn(177992) != 0);
        this._equipFrame.FindChild(SecondaryResourceLoader.bxs(199439)).SetVisible(EmbeddedResourceLoader.bxn(177996) != 0);
        this._equipFrame.FindChild(SecondaryResourceLoader.bxs(199474)).SetVisible(EmbeddedResourceLoader.bxn(178000) != 0);
        this._equipFrame.FindByPath(SecondaryResourceLoader.bxs(199499)).SetVisible(EmbeddedResourceLoader.bxn(178004) != 0);
        this._equipFrame.FindByPath(SecondaryResourceLoader.bxs(199526)).SetVisible(EmbeddedResourceLoader.bxn(178008) != 0);
    }

    /// <summary>
    /// Mirror of ApplyPanelLayout using a separate run of table entries. The only extra step is the
    /// visibility of child 13859, the DFEventBoost that ShowPreview fills.
    /// </summary>
    public virtual void ApplyAltPanelLayout()
    {
        this._frame.FindChild(SecondaryResourceLoader.bxs(199376)).SetVisible(EmbeddedResourceLoader.bxn(178012) != 0);
        this._frame.FindChild(SecondaryResourceLoader.bxs(146753)).SetVisible(EmbeddedResourceLoader.bxn(178016) != 0);
        // The one child this layout touches that ApplyPanelLayout leaves alone, so after
        // ApplyPanelLayout the boost keeps its previous visibility.
        this._frame.FindChild(SecondaryResourceLoader.bxs(13859)).SetVisible(EmbeddedResourceLoader.bxn(178020) != 0);
        this._frame.FindByPath(SecondaryResourceLoader.bxs(164861)).SetVisible(EmbeddedResourceLoader.bxn(178024) != 0);
        this._frame.FindByPath(SecondaryResourceLoader.bxs(187734)).SetVisible(EmbeddedResourceLoader.bxn(178028) != 0);
        this._frame.FindByPath(SecondaryResourceLoader.bxs(199399)).SetVisible(EmbeddedResourceLoader.bxn(178032) != 0);
        JDynamicText titleText = this._equipFrame.FindChild(SecondaryResourceLoader.bxs(199422)) as JDynamicText;
        ((JObject)titleText).SetVisible(EmbeddedResourceLoader.bxn(178036) != 0);
        this.FindChild(SecondaryResourceLoader.bxs(6502)).SetVisible(EmbeddedResourceLoader.bxn(178040) != 0);
        JDynamicText nameText = (JDynamicText)this._frame.FindChild(SecondaryResourceLoader.bxs(16207));
        ((JObject)nameText).SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(178044), (float)EmbeddedResourceLoader.bxn(178048), (float)EmbeddedResourceLoader.bxn(178052), (float)EmbeddedResourceLoader.bxn(178056)));
        this._frame.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(178060), (float)EmbeddedResourceLoader.bxn(178064), (float)EmbeddedResourceLoader.bxn(178068), (float)EmbeddedResourceLoader.bxn(178072)));
        this._frame.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(178076), (float)EmbeddedResourceLoader.bxn(178080), (float)EmbeddedResourceLoader.bxn(178084), (float)EmbeddedResourceLoader.bxn(178088)));
        JObject pivot = this._equipFrame.FindChild(SecondaryResourceLoader.bxs(14414));
        pivot.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(178092), (float)EmbeddedResourceLoader.bxn(178096), (float)EmbeddedResourceLoader.bxn(178100), (float)EmbeddedResourceLoader.bxn(178104)));
        pivot.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(178108), (float)EmbeddedResourceLoader.bxn(178112), (float)EmbeddedResourceLoader.bxn(178116), (float)EmbeddedResourceLoader.bxn(178120)));
        this._equipFrame.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(178124), (float)EmbeddedResourceLoader.bxn(178128), (float)EmbeddedResourceLoader.bxn(178132), (float)EmbeddedResourceLoader.bxn(178136)));
        this._equipFrame.FindChild(SecondaryResourceLoader.bxs(95331)).SetVisible(EmbeddedResourceLoader.bxn(178140) != 0);
        this._equipFrame.FindChild(SecondaryResourceLoader.bxs(199439)).SetVisible(EmbeddedResourceLoader.bxn(178144) != 0);
        this._equipFrame.FindChild(SecondaryResourceLoader.bxs(199474)).SetVisible(EmbeddedResourceLoader.bxn(178148) != 0);
        this._equipFrame.FindByPath(SecondaryResourceLoader.bxs(199499)).SetVisible(EmbeddedResourceLoader.bxn(178152) != 0);
        this._equipFrame.FindByPath(SecondaryResourceLoader.bxs(199526)).SetVisible(EmbeddedResourceLoader.bxn(178156) != 0);
    }

    /// <summary>
    /// Shows or hides only the main frame, leaving the side frame and the panel's own visibility
    /// untouched.
    /// </summary>
    public virtual void SetMainPanelActive(bool state)
    {
        this._frame.SetVisible(state);
    }

    /// <summary>
    /// Shows or hides only the side frame holding the action buttons.
    /// </summary>
    public virtual void SetSidePanelActive(bool state)
    {
        this._equipFrame.SetVisible(state);
    }

    /// <summary>
    /// Fills both frames from one item and wires the equip and costume buttons. The buttons only
    /// get handlers when the item passes the threshold checks; otherwise they are just hidden. This
    /// method does not build the costume list, which is RefreshCostumes' job.
    /// </summary>
    public virtual void ShowPreview(TutorialStep data)
    {
        // The item goes into a shared ItemContext, so the handlers created below still see this
        // item after ShowPreview returns.
        ItemContext context = new ItemContext();
        context.Item = data;
        // Replaces _pid and _data with this item, so later comparisons and SetCostumeTitleVisible
        // refer to it.
        this._pid = context.Item.__ndbc1b4c900ffe48d575b5da5();
        this._data = context.Item;
        JDynamicText nameText = (JDynamicText)this._frame.FindChild(SecondaryResourceLoader.bxs(16207));
        JDynamicText levelText = (JDynamicText)this._frame.FindChild(SecondaryResourceLoader.bxs(146753));
        DFPartyStat partyStat = (DFPartyStat)this._frame.FindByPath(SecondaryResourceLoader.bxs(164861));
        DFHeroPortrait heroPortrait = (DFHeroPortrait)this._frame.FindByPath(SecondaryResourceLoader.bxs(187734));
        DFEventBoost eventBoost = (DFEventBoost)this._frame.FindChild(SecondaryResourceLoader.bxs(13859));
        // The boost child is filled even though ApplyPanelLayout may have hidden it.
        eventBoost.ApplyBoostState(context.Item, EmbeddedResourceLoader.bxn(178160) != 0);
        nameText.SetText(context.Item.__nab897fbdedfa502b2d839b6a());
        // The level text is a string code built with Boo's RuntimeServices.op_Addition, which
        // joins the resource string and the item's __nbd4fc42a21f1f860a1030e6e value.
        levelText.SetStringCode(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(188106), context.Item.__nbd4fc42a21f1f860a1030e6e()));
        // The main-frame stat block and the side-frame stat block below both get the same item
        // through __n341d5a280d9c5b4ee1ddfed4.
        partyStat.__n341d5a280d9c5b4ee1ddfed4(context.Item);
        // The portrait's alternate flag is set from a table constant before the portrait is
        // assigned the item.
        heroPortrait.SetAlternate(EmbeddedResourceLoader.bxn(178164) != 0);
        heroPortrait.SetPortrait(context.Item);
        DFPartyStat equipStat = (DFPartyStat)this._equipFrame.FindByPath(SecondaryResourceLoader.bxs(199499));
        equipStat.__n341d5a280d9c5b4ee1ddfed4(context.Item);
        DFButton2 equipButton = (DFButton2)this._equipFrame.FindChild(SecondaryResourceLoader.bxs(199439));
        // The equip button needs two things: the item's __n4d7b3ef7300acf70c892d832 at or above a
        // table threshold, and a non-null __n517d82deaf1818ee8e1dc437. If either fails it is only
        // hidden, and any handler registered by an earlier call is not removed here.
        if (context.Item.__n4d7b3ef7300acf70c892d832() >= EmbeddedResourceLoader.bxn(178168) && context.Item.__n517d82deaf1818ee8e1dc437() != null)
        {
            // On click, LobbyEquipHandler runs the lobby's pending callbacks and then opens the
            // status panel for this item.
            equipButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new LobbyEquipHandler(this, context).ApplyEquip));
            ((JObject)equipButton).SetVisible(EmbeddedResourceLoader.bxn(178172) != 0);
        }
        else
        {
            ((JObject)equipButton).SetVisible(EmbeddedResourceLoader.bxn(178176) != 0);
        }
        // The costume button has its own threshold plus a non-empty __n90921365237b891815d1bba3
        // list. When it qualifies, its visibility comes from GameConfig rather than from the
        // table.
        DFButton2 costumeButton = (DFButton2)this._equipFrame.FindChild(SecondaryResourceLoader.bxs(95331));
        if (context.Item.__n4d7b3ef7300acf70c892d832() >= EmbeddedResourceLoader.bxn(178180) && context.Item.__n90921365237b891815d1bba3() != null && context.Item.__n90921365237b891815d1bba3().Count > EmbeddedResourceLoader.bxn(178184))
        {
            // On click, LobbyEquipFailHandler passes this item to two lobby-master calls,
            // __ne95c1453fdd9f6e5a90ab8c3 first.
            costumeButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new LobbyEquipFailHandler(context, this).RetryEquip));
            ((JObject)costumeButton).SetVisible(GameConfig.rkb().__n39cc92c170c478c2de707cba());
        }
        else
        {
            ((JObject)costumeButton).SetVisible(EmbeddedResourceLoader.bxn(178188) != 0);
        }
    }

    /// <summary>
    /// Rebuilds the costume pool for an item: it sets the name, power text and lead-character
    /// visibility, builds _costumeIdList, sizes the pool, then finds the slot that matches the
    /// item's current costume value. For that slot it selects the frame, updates the action button,
    /// sets badges and fills the stat block. The costume-load enumerator calls this again after a
    /// purchase.
    /// </summary>
    public virtual void RefreshCostumes(TutorialStep data)
    {
        this._pid = data.__ndbc1b4c900ffe48d575b5da5();
        this._data = data;
        JDynamicText nameText = (JDynamicText)this._frame.FindChild(SecondaryResourceLoader.bxs(16207));
        nameText.SetText(data.__nab897fbdedfa502b2d839b6a(EmbeddedResourceLoader.bxn(178192) != 0));
        // Needs SetLobby to have run, because _dfLobbyMaster is dereferenced without a check.
        this._dfLobbyMaster.SetLeadCharacterVisible(EmbeddedResourceLoader.bxn(178196) != 0);
        DFPartyStat dfpartyStat = (DFPartyStat)this._equipFrame.FindByPath(SecondaryResourceLoader.bxs(199526));
        // The power text lives inside the second side-frame stat block, which the matching-slot
        // branch below also fills.
        JDynamicText powerText = (JDynamicText)((JObject)dfpartyStat).FindChild(SecondaryResourceLoader.bxs(199559));
        powerText.SetText(data.__n4a64a107f0cb32536e5bce6c());
        // The list and pool are rebuilt only when __n90921365237b891815d1bba3 is non-null and
        // longer than a table threshold. Otherwise _costumeIdList keeps whatever value it had
        // before, and no slot is selected.
        if (data.__n90921365237b891815d1bba3() != null && data.__n90921365237b891815d1bba3().Count > EmbeddedResourceLoader.bxn(178200))
        {
            // Sized as the list count plus bxn(178204), which leaves room for one extra entry
            // beside the copied list.
            this._costumeIdList = new int[data.__n90921365237b891815d1bba3().Count + EmbeddedResourceLoader.bxn(178204)];
            // The extra entry, at slot bxn(178208), comes from StringTable2.rkl applied to the
            // item's __n77adfc95029e73b173f60e55 value, not from the list.
            this._costumeIdList[EmbeddedResourceLoader.bxn(178208)] = StringTable2.rkl(data.__n77adfc95029e73b173f60e55());
            // Copies list entry i into slot i + bxn(178216), so the list ids follow the extra
            // entry in the same order.
            for (int i = EmbeddedResourceLoader.bxn(178212); i < data.__n90921365237b891815d1bba3().Count; i += EmbeddedResourceLoader.bxn(178220))
            {
                this._costumeIdList[i + EmbeddedResourceLoader.bxn(178216)] = data.__n90921365237b891815d1bba3()[i];
            }
            // The pool is asked for exactly one item per array slot. SetupCostumeItem configures
            // each item by its index, which is why the array must be built first.
            DFObjectPool dfobjectPool = this._frame.FindByPath(SecondaryResourceLoader.bxs(199399)) as DFObjectPool;
            dfobjectPool.__neacf92248fb326c695e12781(this._costumeIdList.Length, new CompilerGenerated.PoolCreateCallback(this.SetupCostumeItem));
            // Every slot is checked, not just the first match, so duplicate ids in the array would
            // each run the block below. The match uses StringTable2.rkm, while slot bxn(178208)
            // was filled with rkl.
            for (int j = EmbeddedResourceLoader.bxn(178224); j < this._costumeIdList.Length; j += EmbeddedResourceLoader.bxn(178244))
            {
                if (StringTable2.rkm(this._data.__n77adfc95029e73b173f60e55()) == this._costumeIdList[j])
                {
                    // Order matters: SelectSlot resets every frame before marking one, and
                    // UpdateCostumeButton rewires the action button before HighlightSlot resets
                    // the badges.
                    this.SelectSlot(j);
                    this.UpdateCostumeButton(this._costumeIdList[j]);
                    this.HighlightSlot(j);
                    // Slot 0 (the literal 0 here) fills the stat block from the item itself. Any
                    // other slot looks up its costume profile and passes that profile's
                    // __n835870d4c625c7e60f9122c4 value along with the item.
                    if (j == 0)
                    {
                        ((JObject)dfpartyStat).FindChild(SecondaryResourceLoader.bxs(15561)).SetVisible(EmbeddedResourceLoader.bxn(178228) != 0);
                        ((JObject)dfpartyStat).FindChild(SecondaryResourceLoader.bxs(199584)).SetVisible(EmbeddedResourceLoader.bxn(178232) != 0);
                        dfpartyStat.__n341d5a280d9c5b4ee1ddfed4(data);
                    }
                    else
                    {
                        // The profile comes from DataManager.fej() by id. A missing id would leave
                        // costume null for the call below.
                        PlayerProfile costume = DataManager.fej().__n58f7b0780592032e4d8602a3(this._costumeIdList[j]);
                        ((JObject)dfpartyStat).FindChild(SecondaryResourceLoader.bxs(15561)).SetVisible(EmbeddedResourceLoader.bxn(178236) != 0);
                        ((JObject)dfpartyStat).FindChild(SecondaryResourceLoader.bxs(199584)).SetVisible(EmbeddedResourceLoader.bxn(178240) != 0);
                        dfpartyStat.__n9d63c9ae08ae7ee3ddee375d(data, costume.__n835870d4c625c7e60f9122c4());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pool callback run once per slot. It fills a DFCostumeItem from the profile for
    /// _costumeIdList[index], sets its dimmed state, and wires a click handler. A fresh
    /// CostumeContext per call means each item's handler keeps its own index.
    /// </summary>
    private void SetupCostumeItem(int index, DFCostumeItem unitCostumeItem)
    {
        CostumeContext context = new CostumeContext();
        context.Index = index;
        // Relies on _costumeIdList already matching the pool size, since index comes straight from
        // the pool.
        context.Costume = DataManager.fej().__n58f7b0780592032e4d8602a3(this._costumeIdList[context.Index]);
        unitCostumeItem.SetPortraitActive(EmbeddedResourceLoader.bxn(178248) != 0);
        unitCostumeItem.SetPortraitLocked(EmbeddedResourceLoader.bxn(178252) != 0);
        // The slot receives the raw costume id through SetLevel.
        unitCostumeItem.SetLevel(this._costumeIdList[context.Index]);
        // The dimmed flag starts as the profile's __nb78167cb0250ed250cfae441. Only when that is
        // true is it replaced by a comparison of the PlayerProgress check, as 1 or 0, against
        // table constant bxn(178256). A false start therefore always leaves the item undimmed.
        bool flag = context.Costume.__nb78167cb0250ed250cfae441();
        if (flag)
        {
            flag = (PlayerProgress.mbt().__n27c24fcb8474773e2af799d0(this._costumeIdList[context.Index]) ? 1 : 0) == EmbeddedResourceLoader.bxn(178256);
        }
        unitCostumeItem.SetPortraitDimmed(flag);
        ((DFButton2)unitCostumeItem).__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new CostumeEquipHandler(context, this).OnCostumeEquipped));
    }

    /// <summary>
    /// Rewires the side-frame action button for one costume id and takes one of two layouts. The
    /// first applies when PlayerProgress reports __n27c24fcb8474773e2af799d0 for the id or the
    /// profile's __n7c755af07bf07d49e6e2361b is false; it leads to an equip request or a bulk
    /// request. The second shows ProgressTracker text and leads to PurchaseCostume. Every branch
    /// registers its handler with a SlotContext shared by the whole chain that follows.
    /// </summary>
    private void UpdateCostumeButton(int id)
    {
        SlotContext context = new SlotContext();
        context.CostumeId = id;
        DFButton2 jbutton = this._equipFrame.FindChild(SecondaryResourceLoader.bxs(199474)) as DFButton2;
        JSlicedSprite jslicedSprite = ((JObject)jbutton).FindChild(SecondaryResourceLoader.bxs(162221)) as JSlicedSprite;
        JDynamicText jdynamicText = ((JObject)jbutton).FindChild(SecondaryResourceLoader.bxs(1927)) as JDynamicText;
        JDynamicText jdynamicText2 = (JDynamicText)((JObject)jbutton).FindByPath(SecondaryResourceLoader.bxs(2380));
        // The profile is stored on the context so every handler built below, and the network
        // response handlers they create, read the same costume.
        context.Costume = DataManager.fej().__n58f7b0780592032e4d8602a3(context.CostumeId);
        // Either condition sends the button into the equip layout; the purchase layout is reached
        // only when the PlayerProgress check is false and __n7c755af07bf07d49e6e2361b is true.
        if (PlayerProgress.mbt().__n27c24fcb8474773e2af799d0(context.CostumeId) || !context.Costume.__n7c755af07bf07d49e6e2361b())
        {
            this.SetCostumeTitleVisible(EmbeddedResourceLoader.bxn(178260) != 0);
            ((JObject)jbutton).SetPosition(new Vector4(EmbeddedResourceLoader.ste(178264), (float)EmbeddedResourceLoader.bxn(178268), (float)EmbeddedResourceLoader.bxn(178272), (float)EmbeddedResourceLoader.bxn(178276)));
            ((JObject)jbutton).SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(178280), (float)EmbeddedResourceLoader.bxn(178284), (float)EmbeddedResourceLoader.bxn(178288), (float)EmbeddedResourceLoader.bxn(178292)));
            ((JObject)jdynamicText).SetPosition(new Vector4(EmbeddedResourceLoader.ste(178296), EmbeddedResourceLoader.ste(178300), (float)EmbeddedResourceLoader.bxn(178304), (float)EmbeddedResourceLoader.bxn(178308)));
            // This string code can be replaced at the early return below, when the costume is
            // already the item's current one.
            jdynamicText.SetStringCode(SecondaryResourceLoader.bxs(199615));
            ((JObject)jdynamicText).SetPosition(new Vector4(EmbeddedResourceLoader.ste(178312), EmbeddedResourceLoader.ste(178316), (float)EmbeddedResourceLoader.bxn(178320), (float)EmbeddedResourceLoader.bxn(178324)));
            ((JObject)jdynamicText2).GetParentObject().SetVisible(EmbeddedResourceLoader.bxn(178328) != 0);
            // The equip and purchase layouts differ in sprite, text, position, size and the
            // visibility of the parent of jdynamicText2.
            jslicedSprite.SetSprite3(SecondaryResourceLoader.bxs(199654));
            // When _pid is not the sentinel and the item's rkm value already equals this id, the
            // button gets a different enabled state and text and returns without registering any
            // handler.
            if (this._pid != EmbeddedResourceLoader.bxn(178332) && StringTable2.rkm(this._data.__n77adfc95029e73b173f60e55()) == context.CostumeId)
            {
                jbutton.SetEnabled(EmbeddedResourceLoader.bxn(178336) != 0);
                jdynamicText.SetStringCode(SecondaryResourceLoader.bxs(199683));
                return;
            }
            // Reached either when _pid is the sentinel or when the costume differs from the item's
            // current one.
            jbutton.SetEnabled(EmbeddedResourceLoader.bxn(178340) != 0);
            // A non-sentinel _pid means one specific item, so a single request is sent. The
            // sentinel switches to a bulk path over every matching entry in the player's list.
            if (this._pid != EmbeddedResourceLoader.bxn(178344))
            {
                jbutton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new EquipRequestHandler(context, this).OnEquipRequested));
            }
            else
            {
                // The list comes from PlayerProgress, and every entry is compared by
                // StringTable2.rkl of its __n77adfc95029e73b173f60e55 value against rkl of the
                // costume id.
                List<TutorialStep> list = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__ne52d9c508c502347344d8c07();
                context.ItemIds = new List<int>();
                context.Items = new List<TutorialStep>();
                // Cursor lives on the context rather than in a local, and the sell and unequip
                // response handlers reuse the same field as their loop index. After this loop it
                // equals list.Count.
                for (context.Cursor = EmbeddedResourceLoader.bxn(178348); context.Cursor < list.Count; context.Cursor = context.Cursor + EmbeddedResourceLoader.bxn(178352))
                {
                    if (StringTable2.rkl(list[context.Cursor].__n77adfc95029e73b173f60e55()) == StringTable2.rkl(context.CostumeId))
                    {
                        // Ids and items are added in step, so ItemIds[k] always belongs to
                        // Items[k]. The bulk request sends ItemIds and the response loops over
                        // Items.
                        context.ItemIds.Add(list[context.Cursor].__ndbc1b4c900ffe48d575b5da5());
                        context.Items.Add(list[context.Cursor]);
                    }
                }
                // No matching entries means the button only shows an error message. Otherwise it
                // opens a confirmation that, when accepted, sends the bulk request.
                if (context.Items.Count == 0)
                {
                    jbutton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new PurchaseErrorHandler(context).ShowPurchaseError));
                }
                else
                {
                    jbutton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new BulkConfirmDialog(context, this).ShowBulkConfirm));
                }
            }
            return;
        }
        // Purchase layout: the title and enabled state come from this branch's table entries, and
        // the price-style text is filled from ProgressTracker.
        this.SetCostumeTitleVisible(EmbeddedResourceLoader.bxn(178356) != 0);
        jbutton.SetEnabled(EmbeddedResourceLoader.bxn(178360) != 0);
        ((JObject)jbutton).SetPosition(new Vector4(EmbeddedResourceLoader.ste(178364), (float)EmbeddedResourceLoader.bxn(178368), (float)EmbeddedResourceLoader.bxn(178372), (float)EmbeddedResourceLoader.bxn(178376)));
        ((JObject)jbutton).SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(178380), (float)EmbeddedResourceLoader.bxn(178384), (float)EmbeddedResourceLoader.bxn(178388), (float)EmbeddedResourceLoader.bxn(178392)));
        ((JObject)jdynamicText).SetPosition(new Vector4(EmbeddedResourceLoader.ste(178396), EmbeddedResourceLoader.ste(178400), (float)EmbeddedResourceLoader.bxn(178404), (float)EmbeddedResourceLoader.bxn(178408)));
        jdynamicText.SetStringCode(SecondaryResourceLoader.bxs(199726));
        ((JObject)jdynamicText).SetPosition(new Vector4(EmbeddedResourceLoader.ste(178412), EmbeddedResourceLoader.ste(178416), (float)EmbeddedResourceLoader.bxn(178420), (float)EmbeddedResourceLoader.bxn(178424)));
        ((JObject)jdynamicText2).GetParentObject().SetVisible(EmbeddedResourceLoader.bxn(178428) != 0);
        jslicedSprite.SetSprite3(SecondaryResourceLoader.bxs(199755));
        // The same ProgressTracker text is shown again by SellConfirmDialog.
        jdynamicText2.SetText(ProgressTracker.jpv().__n9652595f37edd08c51dfa265(context.Costume));
        // Two handlers are registered through __n1e41fa5a397c649fafed65ef, in this order.
        // CostumeDetailRefresher calls PurchaseCostume directly. SellConfirmDialog asks first and
        // calls PurchaseCostume only through DetailRefreshHandler when confirmed.
        jbutton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new CostumeDetailRefresher(context, this).RefreshCostumeDetail));
        jbutton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new SellConfirmDialog(context, this).ShowSellConfirm));
    }

    /// <summary>
    /// Shows or hides the side-frame title and switches the pivot and side frame between two
    /// table-defined sizes. When shown, the title is the resource string formatted with the current
    /// item's name, so _data must be non-null then.
    /// </summary>
    private void SetCostumeTitleVisible(bool state)
    {
        JObject pivot = this._equipFrame.FindChild(SecondaryResourceLoader.bxs(14414));
        JDynamicText titleText = this._equipFrame.FindChild(SecondaryResourceLoader.bxs(199422)) as JDynamicText;
        if (state)
        {
            ((JObject)titleText).SetVisible(EmbeddedResourceLoader.bxn(178432) != 0);
            string text = SecondaryResourceLoader.bxs(199786);
            // The format array's length and the slot holding the name both come from table
            // entries.
            string[] array = new string[EmbeddedResourceLoader.bxn(178436)];
            array[EmbeddedResourceLoader.bxn(178440)] = this._data.__nab897fbdedfa502b2d839b6a(EmbeddedResourceLoader.bxn(178444) != 0);
            titleText.SetStringCode(text, array);
            pivot.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(178448), (float)EmbeddedResourceLoader.bxn(178452), (float)EmbeddedResourceLoader.bxn(178456), (float)EmbeddedResourceLoader.bxn(178460)));
            this._equipFrame.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(178464), (float)EmbeddedResourceLoader.bxn(178468), (float)EmbeddedResourceLoader.bxn(178472), (float)EmbeddedResourceLoader.bxn(178476)));
        }
        else
        {
            ((JObject)titleText).SetVisible(EmbeddedResourceLoader.bxn(178480) != 0);
            pivot.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(178484), (float)EmbeddedResourceLoader.bxn(178488), (float)EmbeddedResourceLoader.bxn(178492), (float)EmbeddedResourceLoader.bxn(178496)));
            this._equipFrame.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(178500), (float)EmbeddedResourceLoader.bxn(178504), (float)EmbeddedResourceLoader.bxn(178508), (float)EmbeddedResourceLoader.bxn(178512)));
        }
    }

    /// <summary>
    /// Starts a purchase: it shows the loading overlay, then passes the profile's id and code to
    /// ProgressTracker. PurchaseResponseHandler receives the reply and hides the overlay on both
    /// the error and the success path.
    /// </summary>
    private void PurchaseCostume(PlayerProfile costume)
    {
        PurchaseContext context = new PurchaseContext();
        context.Info = costume;
        context.Id = context.Info.__nffe679bb831c95b67dc17819();
        context.Code = context.Info.__n356b8eaab7a7e25e347266a8();
        DFOverlay.GetInstance().ShowLoading();
        ProgressTracker.jpv().__ndbc1b4c900ffe48d575b5da5(context.Id, context.Code, new CompilerGenerated.ErrorCallback(new PurchaseResponseHandler(this, context).OnPurchaseResponse));
    }

    /// <summary>
    /// Wraps the range in a CostumeLoadGenerator. LoadCompleteHandler runs the result with
    /// StartCoroutine when the player's count grew after a purchase.
    /// </summary>
    private IEnumerator LoadCostumes(int firstIndex, int lastIndex)
    {
        return new CostumeLoadGenerator(firstIndex, lastIndex, this).GetEnumerator();
    }

    /// <summary>
    /// Every pooled item first gets SelectCostumeItem's frame state, then only slot iCount gets
    /// DeselectCostumeItem's, so exactly one slot differs from the rest.
    /// </summary>
    private void SelectSlot(int iCount)
    {
        DFObjectPool dfobjectPool = this._frame.FindByPath(SecondaryResourceLoader.bxs(199399)) as DFObjectPool;
        dfobjectPool.ForEachItem(new CompilerGenerated.ObjectPoolCallback(this.SelectCostumeItem));
        dfobjectPool.UpdateItem(iCount, new CompilerGenerated.ObjectPoolCallback(this.DeselectCostumeItem));
    }

    /// <summary>
    /// All badges get HighlightCostumeItem's state. Slot iCount is switched to the other state only
    /// when _pid is not the sentinel, so in bulk mode no slot is singled out.
    /// </summary>
    private void HighlightSlot(int iCount)
    {
        DFObjectPool dfobjectPool = this._frame.FindByPath(SecondaryResourceLoader.bxs(199399)) as DFObjectPool;
        dfobjectPool.ForEachItem(new CompilerGenerated.ObjectPoolCallback(this.HighlightCostumeItem));
        if (this._pid != EmbeddedResourceLoader.bxn(178516))
        {
            dfobjectPool.UpdateItem(iCount, new CompilerGenerated.ObjectPoolCallback(this.UnhighlightCostumeItem));
        }
    }

    /// <summary>
    /// Resets every badge, then marks every slot whose id equals costumeId, not just the first. In
    /// bulk mode, where _pid is the sentinel, all badges stay reset.
    /// </summary>
    private void HighlightCostume(int costumeId)
    {
        DFObjectPool dfobjectPool = this._frame.FindByPath(SecondaryResourceLoader.bxs(199399)) as DFObjectPool;
        dfobjectPool.ForEachItem(new CompilerGenerated.ObjectPoolCallback(this.ResetCostumeItem));
        if (this._pid != EmbeddedResourceLoader.bxn(178520))
        {
            for (int i = EmbeddedResourceLoader.bxn(178524); i < this._costumeIdList.Length; i += EmbeddedResourceLoader.bxn(178528))
            {
                if (this._costumeIdList[i] == costumeId)
                {
                    dfobjectPool.UpdateItem(i, new CompilerGenerated.ObjectPoolCallback(this.ClearCostumeItem));
                }
            }
        }
    }

    /// <summary>
    /// Pool callback used by SelectSlot for all items; it sets the frame flag from a table
    /// constant.
    /// </summary>
    internal void SelectCostumeItem(DFCostumeItem item)
    {
        item.SetFrameVisible(EmbeddedResourceLoader.bxn(178532) != 0);
    }

    /// <summary>
    /// Pool callback SelectSlot applies to the single chosen slot after the blanket pass.
    /// </summary>
    internal void DeselectCostumeItem(DFCostumeItem item)
    {
        item.SetFrameVisible(EmbeddedResourceLoader.bxn(178536) != 0);
    }

    /// <summary>
    /// Blanket badge state applied by HighlightSlot before one slot may be changed.
    /// </summary>
    internal void HighlightCostumeItem(DFCostumeItem item)
    {
        item.SetBadgeVisible(EmbeddedResourceLoader.bxn(178540) != 0);
    }

    /// <summary>
    /// Badge state HighlightSlot gives the single matching slot when _pid is not the sentinel.
    /// </summary>
    internal void UnhighlightCostumeItem(DFCostumeItem item)
    {
        item.SetBadgeVisible(EmbeddedResourceLoader.bxn(178544) != 0);
    }

    /// <summary>
    /// Blanket badge state HighlightCostume applies before marking matching slots.
    /// </summary>
    internal void ResetCostumeItem(DFCostumeItem item)
    {
        item.SetBadgeVisible(EmbeddedResourceLoader.bxn(178548) != 0);
    }

    /// <summary>
    /// Badge state HighlightCostume gives every slot whose id matches.
    /// </summary>
    internal void ClearCostumeItem(DFCostumeItem item)
    {
        item.SetBadgeVisible(EmbeddedResourceLoader.bxn(178552) != 0);
    }

    /// <summary>
    /// Holds the item shown by ShowPreview so both button handlers read the same reference.
    /// </summary>
    [Serializable]
    internal sealed class ItemContext
    {
        internal TutorialStep Item;
    }

    /// <summary>
    /// Per-slot state from SetupCostumeItem: the slot's index and its profile, captured by
    /// CostumeEquipHandler.
    /// </summary>
    [Serializable]
    internal sealed class CostumeContext
    {
        internal PlayerProfile Costume;
        internal int Index;
    }

    /// <summary>
    /// One instance is shared by UpdateCostumeButton and every handler it spawns down to the
    /// network response. Cursor is reused as a loop index by more than one of them, and ItemIds and
    /// Items stay null on the single-item path.
    /// </summary>
    [Serializable]
    internal sealed class SlotContext
    {
        internal PlayerProfile Costume;
        internal List<int> ItemIds;
        internal List<TutorialStep> Items;
        internal int Cursor;
        internal int CostumeId;
    }

    /// <summary>
    /// Profile, id and code captured by PurchaseCostume for the response handler.
    /// </summary>
    [Serializable]
    internal sealed class PurchaseContext
    {
        internal int Id;
        internal string Code;
        internal PlayerProfile Info;
    }

    /// <summary>
    /// Count is the player's count taken before a purchase is applied. Response is the full reply
    /// and Data is its sub-dictionary; LoadCompleteHandler compares Count against the count after
    /// the reply is applied.
    /// </summary>
    [Serializable]
    internal sealed class ResponseContext
    {
        internal int Count;
        internal Dictionary<string, object> Data;
        internal Dictionary<string, object> Response;
    }

    /// <summary>
    /// Click handler for ShowPreview's equip button.
    /// </summary>
    [Serializable]
    internal sealed class LobbyEquipHandler
    {
        internal DFPreviewPanel Owner;
        internal ItemContext Context;

        public LobbyEquipHandler(DFPreviewPanel owner, ItemContext context)
        {
            this.Owner = owner;
            this.Context = context;
        }

        /// <summary>
        /// Pending lobby callbacks are processed before the status panel opens for the captured
        /// item.
        /// </summary>
        public void ApplyEquip()
        {
            this.Owner._dfLobbyMaster.ProcessPendingCallbacks();
            this.Owner._dfLobbyMaster.OpenStatusPanel(this.Context.Item);
        }
    }

    /// <summary>
    /// Click handler for ShowPreview's costume button, bound to the same ItemContext as the equip
    /// handler.
    /// </summary>
    [Serializable]
    internal sealed class LobbyEquipFailHandler
    {
        internal ItemContext Context;
        internal DFPreviewPanel Owner;

        public LobbyEquipFailHandler(ItemContext context, DFPreviewPanel owner)
        {
            this.Context = context;
            this.Owner = owner;
        }

        public void RetryEquip()
        {
            this.Owner._dfLobbyMaster.__ne95c1453fdd9f6e5a90ab8c3();
            this.Owner._dfLobbyMaster.__nc00af464cb316e706c0f8f97(this.Context.Item);
        }
    }

    [Serializable]
    internal sealed class CostumeEquipHandler
    {
        internal CostumeContext Context;
        internal DFPreviewPanel Owner;

        public CostumeEquipHandler(CostumeContext context, DFPreviewPanel owner)
        {
            this.Context = context;
            this.Owner = owner;
        }

        /// <summary>
        /// Runs when a pooled costume item is clicked. It sets the lobby's lead character from the
        /// profile, rewires the action button for that slot's id, and selects the slot. It then
        /// builds a temporary TutorialStep only to fill the stat block and writes the profile's
        /// name text into the power text.
        /// </summary>
        public void OnCostumeEquipped()
        {
            this.Owner._dfLobbyMaster.SetLeadCharacter(this.Context.Costume.__n01ba4719c80b6fe911b091a7());
            this.Owner.UpdateCostumeButton(this.Owner._costumeIdList[this.Context.Index]);
            // Built from table constants, the profile's __nffe679bb831c95b67dc17819 and a
            // GameConfig value. It is never stored, so _data is unchanged by a costume click.
            TutorialStep costumeData = new TutorialStep(EmbeddedResourceLoader.bxn(178556), this.Context.Costume.__nffe679bb831c95b67dc17819(), EmbeddedResourceLoader.bxn(178560), GameConfig.rkb().__nffe679bb831c95b67dc17819(), EmbeddedResourceLoader.bxn(178564), EmbeddedResourceLoader.bxn(178568));
            this.Owner.SelectSlot(this.Context.Index);
            DFPartyStat dfpartyStat = (DFPartyStat)this.Owner._equipFrame.FindByPath(SecondaryResourceLoader.bxs(199526));
            // The temporary item's __n6f9c67eca1b461dd2b9d1d47 picks between the stat call that
            // also takes the profile's __n835870d4c625c7e60f9122c4 and the plain call.
            if (costumeData.__n6f9c67eca1b461dd2b9d1d47())
            {
                ((JObject)dfpartyStat).FindChild(SecondaryResourceLoader.bxs(15561)).SetVisible(EmbeddedResourceLoader.bxn(178572) != 0);
                ((JObject)dfpartyStat).FindChild(SecondaryResourceLoader.bxs(199584)).SetVisible(EmbeddedResourceLoader.bxn(178576) != 0);
                dfpartyStat.__n9d63c9ae08ae7ee3ddee375d(costumeData, this.Context.Costume.__n835870d4c625c7e60f9122c4());
            }
            else
            {
                ((JObject)dfpartyStat).FindChild(SecondaryResourceLoader.bxs(15561)).SetVisible(EmbeddedResourceLoader.bxn(178580) != 0);
                ((JObject)dfpartyStat).FindChild(SecondaryResourceLoader.bxs(199584)).SetVisible(EmbeddedResourceLoader.bxn(178584) != 0);
                dfpartyStat.__n341d5a280d9c5b4ee1ddfed4(costumeData);
            }
            JDynamicText jdynamicText = (JDynamicText)((JObject)dfpartyStat).FindChild(SecondaryResourceLoader.bxs(199559));
            jdynamicText.SetText(this.Context.Costume.__n5df7504bc193ee4c3deadede());
        }
    }

    /// <summary>
    /// Response handler for the single-item request sent when the profile's
    /// __n7c755af07bf07d49e6e2361b is false.
    /// </summary>
    [Serializable]
    internal sealed class CostumeEquipResponse
    {
        internal DFPreviewPanel Owner;
        internal SlotContext Context;

        public CostumeEquipResponse(DFPreviewPanel owner, SlotContext context)
        {
            this.Owner = owner;
            this.Context = context;
        }

        /// <summary>
        /// A truthy result or a status other than bxn(178588) counts as failure and shows the
        /// resolved network message. On success, _data's __n01ba4719c80b6fe911b091a7 is called,
        /// then the button and badges are redrawn for the costume.
        /// </summary>
        public void OnEquipResponse(object result, int i, Dictionary<string, object> object2)
        {
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(result) || i != EmbeddedResourceLoader.bxn(178588))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, object2), new string[EmbeddedResourceLoader.bxn(178592)], (ICallable)null);
            }
            else
            {
                // The item is changed before UpdateCostumeButton runs, so the redraw sees the
                // item's new state.
                this.Owner._data.__n01ba4719c80b6fe911b091a7();
                this.Owner.UpdateCostumeButton(this.Context.CostumeId);
                this.Owner.HighlightCostume(this.Context.Costume.__nffe679bb831c95b67dc17819());
            }
        }
    }

    /// <summary>
    /// Response handler for the single-item request that carries the costume id.
    /// </summary>
    [Serializable]
    internal sealed class CostumeEquipSuccess
    {
        internal SlotContext Context;
        internal DFPreviewPanel Owner;

        public CostumeEquipSuccess(SlotContext context, DFPreviewPanel owner)
        {
            this.Context = context;
            this.Owner = owner;
        }

        /// <summary>
        /// Same failure test as CostumeEquipResponse. On success, the costume id is passed to
        /// _data's __nffe679bb831c95b67dc17819 before redrawing.
        /// </summary>
        public void OnEquipSucceeded(object result, int i, Dictionary<string, object> object2)
        {
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(result) || i != EmbeddedResourceLoader.bxn(178596))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, object2), new string[EmbeddedResourceLoader.bxn(178600)], (ICallable)null);
            }
            else
            {
                this.Owner._data.__nffe679bb831c95b67dc17819(this.Context.CostumeId);
                this.Owner.UpdateCostumeButton(this.Context.CostumeId);
                this.Owner.HighlightCostume(this.Context.Costume.__nffe679bb831c95b67dc17819());
            }
        }
    }

    /// <summary>
    /// Click handler for the single-item path of UpdateCostumeButton.
    /// </summary>
    [Serializable]
    internal sealed class EquipRequestHandler
    {
        internal SlotContext Context;
        internal DFPreviewPanel Owner;

        public EquipRequestHandler(SlotContext context, DFPreviewPanel owner)
        {
            this.Context = context;
            this.Owner = owner;
        }

        /// <summary>
        /// Shows loading, then picks the request by the profile's __n7c755af07bf07d49e6e2361b. When
        /// false, only _pid is sent; when true, _pid and the costume id are sent. Both replies go
        /// to handlers that hide the loading overlay first.
        /// </summary>
        public void OnEquipRequested()
        {
            DFOverlay.GetInstance().ShowLoading();
            if (!this.Context.Costume.__n7c755af07bf07d49e6e2361b())
            {
                DFNetwork.GetInstance().RequestUserNullCoroutine(this.Owner._pid, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new CostumeEquipResponse(this.Owner, this.Context).OnEquipResponse));
            }
            else
            {
                DFNetwork.GetInstance().RequestUserCountCoroutine(this.Owner._pid, this.Context.CostumeId, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new CostumeEquipSuccess(this.Context, this.Owner).OnEquipSucceeded));
            }
        }
    }

    /// <summary>
    /// Click handler used when the bulk path found no matching items.
    /// </summary>
    [Serializable]
    internal sealed class PurchaseErrorHandler
    {
        internal SlotContext Context;

        public PurchaseErrorHandler(SlotContext context)
        {
            this.Context = context;
        }

        /// <summary>
        /// Shows a resource message formatted with the profile's __n471c3cec4a5849072570e14a text.
        /// Nothing is sent to the network.
        /// </summary>
        public void ShowPurchaseError()
        {
            DFOverlay dfoverlay = DFOverlay.GetInstance();
            string text = SecondaryResourceLoader.bxs(199833);
            string[] array = new string[EmbeddedResourceLoader.bxn(178604)];
            array[EmbeddedResourceLoader.bxn(178608)] = this.Context.Costume.__n471c3cec4a5849072570e14a(EmbeddedResourceLoader.bxn(178612) != 0);
            dfoverlay.ShowMessage(text, array, (ICallable)null);
        }
    }

    /// <summary>
    /// Response handler for the bulk request that sends only item ids.
    /// </summary>
    [Serializable]
    internal sealed class SellResponseHandler
    {
        internal SlotContext Context;
        internal DFPreviewPanel Owner;

        public SellResponseHandler(SlotContext context, DFPreviewPanel owner)
        {
            this.Context = context;
            this.Owner = owner;
        }

        /// <summary>
        /// Same failure test as the single-item handlers. On success, every collected item gets
        /// __n01ba4719c80b6fe911b091a7. The button and badges are then redrawn and a fixed
        /// completion message is shown.
        /// </summary>
        public void OnSellResponse(object result, int i, Dictionary<string, object> object2)
        {
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(result) || i != EmbeddedResourceLoader.bxn(178616))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, object2), new string[EmbeddedResourceLoader.bxn(178620)], (ICallable)null);
            }
            else
            {
                // Reuses SlotContext.Cursor, which the collection loop in UpdateCostumeButton left
                // at the list's count, so it has to be reset at the loop start.
                for (this.Context.Cursor = EmbeddedResourceLoader.bxn(178624); this.Context.Cursor < this.Context.Items.Count; this.Context.Cursor = this.Context.Cursor + EmbeddedResourceLoader.bxn(178628))
                {
                    this.Context.Items[this.Context.Cursor].__n01ba4719c80b6fe911b091a7();
                }
                this.Owner.UpdateCostumeButton(this.Context.CostumeId);
                this.Owner.HighlightCostume(this.Context.Costume.__nffe679bb831c95b67dc17819());
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(199876), new string[EmbeddedResourceLoader.bxn(178632)], (ICallable)null);
            }
        }
    }

    /// <summary>
    /// Response handler for the bulk request that carries the costume id.
    /// </summary>
    [Serializable]
    internal sealed class UnequipResponseHandler
    {
        internal DFPreviewPanel Owner;
        internal SlotContext Context;

        public UnequipResponseHandler(DFPreviewPanel owner, SlotContext context)
        {
            this.Owner = owner;
            this.Context = context;
        }

        /// <summary>
        /// On success, each collected item receives the costume id through
        /// __nffe679bb831c95b67dc17819, then the redraw and completion message are the same as in
        /// SellResponseHandler.
        /// </summary>
        public void OnUnequipResponse(object result, int i, Dictionary<string, object> object2)
        {
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(result) || i != EmbeddedResourceLoader.bxn(178636))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, object2), new string[EmbeddedResourceLoader.bxn(178640)], (ICallable)null);
            }
            else
            {
                for (this.Context.Cursor = EmbeddedResourceLoader.bxn(178644); this.Context.Cursor < this.Context.Items.Count; this.Context.Cursor = this.Context.Cursor + EmbeddedResourceLoader.bxn(178648))
                {
                    this.Context.Items[this.Context.Cursor].__nffe679bb831c95b67dc17819(this.Context.CostumeId);
                }
                this.Owner.UpdateCostumeButton(this.Context.CostumeId);
                this.Owner.HighlightCostume(this.Context.Costume.__nffe679bb831c95b67dc17819());
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(199876), new string[EmbeddedResourceLoader.bxn(178652)], (ICallable)null);
            }
        }
    }

    /// <summary>
    /// Confirm action of BulkConfirmDialog.
    /// </summary>
    [Serializable]
    internal sealed class BulkRequestHandler
    {
        internal SlotContext Context;
        internal DFPreviewPanel Owner;

        public BulkRequestHandler(SlotContext context, DFPreviewPanel owner)
        {
            this.Context = context;
            this.Owner = owner;
        }

        /// <summary>
        /// Closes the confirmation popup before showing loading, then sends all collected ids in
        /// one request. The profile's __n7c755af07bf07d49e6e2361b decides whether the costume id
        /// goes with them.
        /// </summary>
        public void OnBulkRequest()
        {
            DFOverlay.GetInstance().CloseConfirmPopup();
            DFOverlay.GetInstance().ShowLoading();
            if (!this.Context.Costume.__n7c755af07bf07d49e6e2361b())
            {
                // ItemIds.ToArray() sends the ids in collection order; the response loops over
                // Items in the same order.
                DFNetwork.GetInstance().RequestUserIdsNullCoroutine(this.Context.ItemIds.ToArray(), DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new SellResponseHandler(this.Context, this.Owner).OnSellResponse));
            }
            else
            {
                DFNetwork.GetInstance().RequestUserIdsCoroutine(this.Context.ItemIds.ToArray(), this.Context.CostumeId, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new UnequipResponseHandler(this.Owner, this.Context).OnUnequipResponse));
            }
        }
    }

    /// <summary>
    /// Click handler for the bulk path when matching items exist.
    /// </summary>
    [Serializable]
    internal sealed class BulkConfirmDialog
    {
        internal SlotContext Context;
        internal DFPreviewPanel Owner;

        public BulkConfirmDialog(SlotContext context, DFPreviewPanel owner)
        {
            this.Context = context;
            this.Owner = owner;
        }

        /// <summary>
        /// Shows a confirmation formatted with the profile's __n471c3cec4a5849072570e14a and
        /// __n5df7504bc193ee4c3deadede texts. Only acceptance runs BulkRequestHandler.
        /// </summary>
        public void ShowBulkConfirm()
        {
            DFOverlay dfoverlay = DFOverlay.GetInstance();
            string text = SecondaryResourceLoader.bxs(199933);
            string[] array = new string[EmbeddedResourceLoader.bxn(178656)];
            array[EmbeddedResourceLoader.bxn(178660)] = this.Context.Costume.__n471c3cec4a5849072570e14a(EmbeddedResourceLoader.bxn(178664) != 0);
            array[EmbeddedResourceLoader.bxn(178668)] = this.Context.Costume.__n5df7504bc193ee4c3deadede();
            dfoverlay.ShowConfirmPopup(text, array, new CompilerGenerated.VoidCallback(new BulkRequestHandler(this.Context, this.Owner).OnBulkRequest), (ICallable)null);
        }
    }

    /// <summary>
    /// Click handler registered first in the purchase layout.
    /// </summary>
    [Serializable]
    internal sealed class CostumeDetailRefresher
    {
        internal SlotContext Context;
        internal DFPreviewPanel Owner;

        public CostumeDetailRefresher(SlotContext context, DFPreviewPanel owner)
        {
            this.Context = context;
            this.Owner = owner;
        }

        /// <summary>
        /// Starts the purchase right away, without a confirmation.
        /// </summary>
        public void RefreshCostumeDetail()
        {
            this.Owner.PurchaseCostume(this.Context.Costume);
        }
    }

    /// <summary>
    /// Confirm action of SellConfirmDialog.
    /// </summary>
    [Serializable]
    internal sealed class DetailRefreshHandler
    {
        internal SlotContext Context;
        internal DFPreviewPanel Owner;

        public DetailRefreshHandler(SlotContext context, DFPreviewPanel owner)
        {
            this.Context = context;
            this.Owner = owner;
        }

        /// <summary>
        /// Closes the popup before PurchaseCostume shows the loading overlay.
        /// </summary>
        public void OnRefreshDetail()
        {
            DFOverlay.GetInstance().CloseConfirmPopup();
            this.Owner.PurchaseCostume(this.Context.Costume);
        }
    }

    /// <summary>
    /// Click handler registered second in the purchase layout.
    /// </summary>
    [Serializable]
    internal sealed class SellConfirmDialog
    {
        internal SlotContext Context;
        internal DFPreviewPanel Owner;

        public SellConfirmDialog(SlotContext context, DFPreviewPanel owner)
        {
            this.Context = context;
            this.Owner = owner;
        }

        /// <summary>
        /// Asks for confirmation with the ProgressTracker text and the profile's name text.
        /// Acceptance runs DetailRefreshHandler, which starts the purchase.
        /// </summary>
        public void ShowSellConfirm()
        {
            DFOverlay dfoverlay = DFOverlay.GetInstance();
            string text = SecondaryResourceLoader.bxs(199980);
            string[] array = new string[EmbeddedResourceLoader.bxn(178672)];
            array[EmbeddedResourceLoader.bxn(178676)] = ProgressTracker.jpv().__n9652595f37edd08c51dfa265(this.Context.Costume);
            array[EmbeddedResourceLoader.bxn(178680)] = this.Context.Costume.__n5df7504bc193ee4c3deadede();
            dfoverlay.ShowConfirmPopup(text, array, new CompilerGenerated.VoidCallback(new DetailRefreshHandler(this.Context, this.Owner).OnRefreshDetail), (ICallable)null);
        }
    }

    /// <summary>
    /// Final step after a purchase message and payload display.
    /// </summary>
    [Serializable]
    internal sealed class LoadCompleteHandler
    {
        internal DFPreviewPanel Owner;
        internal ResponseContext Response;

        public LoadCompleteHandler(DFPreviewPanel owner, ResponseContext response)
        {
            this.Owner = owner;
            this.Response = response;
        }

        /// <summary>
        /// Closes the message, applies the full reply to PlayerProgress, refreshes the lobby, and
        /// reads the player's count again. If the count grew past the snapshot taken before the
        /// purchase, a coroutine waits on the VIP panel and then rebuilds the costumes. For
        /// example, snapshot 5 and new count 7 start LoadCostumes(5, 7); a count still at 5 starts
        /// nothing.
        /// </summary>
        public void OnLoadComplete()
        {
            DFOverlay.GetInstance().CloseMessage();
            PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(this.Response.Response);
            this.Owner._dfLobbyMaster.RefreshLobby();
            int count = PlayerProgress.mbt().__n1b696403d8982756c236afbc();
            if (count > this.Response.Count)
            {
                this.Owner.StartCoroutine(this.Owner.LoadCostumes(this.Response.Count, count));
            }
        }
    }

    /// <summary>
    /// Shown-message callback set up by PurchaseResponseHandler.
    /// </summary>
    [Serializable]
    internal sealed class PayloadResultHandler
    {
        internal DFPreviewPanel Owner;
        internal ResponseContext Response;

        public PayloadResultHandler(DFPreviewPanel owner, ResponseContext response)
        {
            this.Owner = owner;
            this.Response = response;
        }

        /// <summary>
        /// Closes the message, then works on Data's sub-dictionary. At most one of six keys is
        /// removed, checked in a fixed order, so when two are present only the first is dropped.
        /// The trimmed payload goes to an overlay call whose callback is LoadCompleteHandler. If
        /// Data lacks the outer key, nothing further runs and the lobby is not refreshed.
        /// </summary>
        public void OnPayloadResult()
        {
            DFOverlay.GetInstance().CloseMessage();
            if (this.Response.Data.ContainsKey(SecondaryResourceLoader.bxs(17266)))
            {
                Dictionary<string, object> payload = this.Response.Data[SecondaryResourceLoader.bxs(17266)] as Dictionary<string, object>;
                // else-if chain: once one key is found and removed, the remaining keys are not
                // checked.
                if (payload.ContainsKey(SecondaryResourceLoader.bxs(200031)))
                {
                    payload.Remove(SecondaryResourceLoader.bxs(200031));
                }
                else if (payload.ContainsKey(SecondaryResourceLoader.bxs(200062)))
                {
                    payload.Remove(SecondaryResourceLoader.bxs(200062));
                }
                else if (payload.ContainsKey(SecondaryResourceLoader.bxs(200091)))
                {
                    payload.Remove(SecondaryResourceLoader.bxs(200091));
                }
                else if (payload.ContainsKey(SecondaryResourceLoader.bxs(200120)))
                {
                    payload.Remove(SecondaryResourceLoader.bxs(200120));
                }
                else if (payload.ContainsKey(SecondaryResourceLoader.bxs(200149)))
                {
                    payload.Remove(SecondaryResourceLoader.bxs(200149));
                }
                else if (payload.ContainsKey(SecondaryResourceLoader.bxs(200178)))
                {
                    payload.Remove(SecondaryResourceLoader.bxs(200178));
                }
                DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(payload, SecondaryResourceLoader.bxs(109138), new CompilerGenerated.VoidCallback(new LoadCompleteHandler(this.Owner, this.Response).OnLoadComplete));
            }
        }
    }

    /// <summary>
    /// Reply handler for ProgressTracker's purchase call.
    /// </summary>
    [Serializable]
    internal sealed class PurchaseResponseHandler
    {
        internal DFPreviewPanel Owner;
        internal PurchaseContext Context;

        public PurchaseResponseHandler(DFPreviewPanel owner, PurchaseContext context)
        {
            this.Owner = owner;
            this.Context = context;
        }

        /// <summary>
        /// A truthy result or an unexpected status hides loading and shows the resolved message. On
        /// success, the code sends an analytics event with the price, hides loading, takes the
        /// count snapshot, and calls two PlayerProgress methods. If the reply holds the expected
        /// sub-dictionary, it shows a message that chains into the payload and reload steps. In
        /// every success case it marks the id and redraws the button.
        /// </summary>
        public void OnPurchaseResponse(object result, int i, Dictionary<string, object> object2)
        {
            ResponseContext response = new ResponseContext();
            response.Response = object2;
            if (RuntimeServices.ToBool(result) || i != EmbeddedResourceLoader.bxn(178684))
            {
                DFOverlay.GetInstance().HideLoading();
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(result, response.Response), new string[EmbeddedResourceLoader.bxn(178688)], (ICallable)null);
            }
            else
            {
                double price = ProgressTracker.jpv().__n8f11b05da785e43e713d0377(this.Context.Code);
                // The price for the code is converted by DefaultOptions.cle, multiplied by table
                // factor bxn(178692) and truncated to long for the event value.
                ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(155399), SecondaryResourceLoader.bxs(193671), string.Empty, (long)(DefaultOptions.cle((object)price) * EmbeddedResourceLoader.bxn(178692)));
                DFOverlay.GetInstance().HideLoading();
                // The snapshot is taken before the reply is applied in LoadCompleteHandler, so a
                // later count above it signals new entries.
                response.Count = PlayerProgress.mbt().__n1b696403d8982756c236afbc();
                PlayerProgress.mbt().__nb9540e7f07b10cab6fdfd23c(SecondaryResourceLoader.bxs(200207));
                // Without this key there is no message, no payload step and no
                // LoadCompleteHandler, so the lobby is not refreshed and no costume reload runs.
                if (response.Response.ContainsKey(SecondaryResourceLoader.bxs(200230)))
                {
                    response.Data = response.Response[SecondaryResourceLoader.bxs(200230)] as Dictionary<string, object>;
                    DFOverlay dfoverlay = DFOverlay.GetInstance();
                    string text = SecondaryResourceLoader.bxs(200261);
                    string[] array = new string[EmbeddedResourceLoader.bxn(178696)];
                    array[EmbeddedResourceLoader.bxn(178700)] = this.Context.Info.__n5df7504bc193ee4c3deadede();
                    dfoverlay.ShowMessage(text, array, new CompilerGenerated.VoidCallback(new PayloadResultHandler(this.Owner, response).OnPayloadResult));
                }
                // Runs right away, without waiting for the user to dismiss the message above, so
                // the button is redrawn before the payload and reload steps.
                PlayerProgress.mbt().__ne0ec44159694d9370ff9a0b5(this.Context.Id);
                this.Owner.UpdateCostumeButton(this.Context.Id);
            }
        }
    }

    [Serializable]
    internal sealed partial class CostumeLoadGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        /// <summary>
        /// Range passed from LoadCompleteHandler: the count before the purchase and the count after
        /// it.
        /// </summary>
        internal int FirstIndex;
        internal int LastIndex;
        internal DFPreviewPanel Owner;

        public CostumeLoadGenerator(int firstIndex, int lastIndex, DFPreviewPanel owner)
        {
            this.FirstIndex = firstIndex;
            this.LastIndex = lastIndex;
            this.Owner = owner;
        }

        /// <summary>
        /// Each enumeration gets a new enumerator with its own state, so running the generator
        /// twice starts from the beginning both times.
        /// </summary>
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new CostumeLoadEnumerator(this.FirstIndex, this.LastIndex, this.Owner);
        }

        [Serializable]
        internal sealed partial class CostumeLoadEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            /// <summary>
            /// Wait marker: starts at the first index and is raised to the last index only when
            /// there is a range and a VIP panel, and that raise is what enables the wait below.
            /// </summary>
            internal int _index;
            internal DFVipPanel _vipPanel;
            internal int _firstIndex;
            internal int _lastIndex;
            internal DFPreviewPanel _owner;

            public CostumeLoadEnumerator(int firstIndex, int lastIndex, DFPreviewPanel owner)
            {
                this._firstIndex = firstIndex;
                this._lastIndex = lastIndex;
                this._owner = owner;
            }

            /// <summary>
            /// Resumable state machine. State 2 jumps back to the wait check and state 1 means
            /// finished. On the first call it fetches the VIP panel and, when the range is
            /// non-empty and the panel exists, opens the panel. It then yields once per step while
            /// the panel stays visible, and finally reruns RefreshCostumes on the current item if
            /// there is one.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                this._vipPanel = this._owner._dfLobbyMaster.GetVipPanel();
                this._index = this._firstIndex;
                // With firstIndex 5 and lastIndex 7 and a panel present, _index becomes 7 and the
                // panel opens. With equal indices, or no panel, _index stays at firstIndex and the
                // wait below is skipped.
                if (this._lastIndex > this._firstIndex && this._vipPanel != null)
                {
                    this._index = this._lastIndex;
                    this._owner._dfLobbyMaster.OpenVipPanel();
                }
            // Re-entered on every resumption. It yields with state 2 while _index is above
            // firstIndex and the panel's visible_ flag is set, so the refresh waits until the
            // panel is closed.
            resume2:
                if (this._index > this._firstIndex && this._vipPanel != null && this._vipPanel.visible_)
                {
                    return YieldDefault(2);
                }
                // _data can be null if Clear ran while the coroutine was waiting, so the refresh
                // is skipped in that case.
                if (this._owner._data != null)
                {
                    this._owner.RefreshCostumes(this._owner._data);
                }
                return YieldDefault(1);
            }
        }
    }
}
