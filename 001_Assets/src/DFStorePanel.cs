/*
 * Runs a shop screen: shop items from DataManager are sorted into one list per category, three tab
 * buttons choose which list an object pool shows, and tapping an item leads through a confirmation
 * popup to a network purchase. OnInitialize must run before Show, because Show, SelectTab and
 * BindItem all use the child references and lists it fills. Show rebuilds the lists, marks tabs
 * that hold new items and selects a tab. SelectTab stores currentTab, and BindItem later reads it
 * to know which list the pool rows come from. The nested classes carry an item, index or flag into
 * each callback, and every successful purchase refreshes the lobby, shows a result and re-runs
 * SelectTab on the current tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Core;
[System.Serializable]
public partial class DFStorePanel : JObject
{
    /// <summary>
    /// The position of each entry is its index into itemsByTab and its tab number: 0 to 2 match the
    /// three tab buttons, while 3 (SC) and 4 (OFFERWALL) can only be selected through Show(string).
    /// </summary>
    [NonSerialized]
    private static string[] Categories;
    private DFLobbyMaster lobbyMaster;
    private JObject mainPanel;
    private JObject scPanel;
    private JObject bfPanel;
    private DFObjectPool itemList;
    /// <summary>
    /// One list per entry of Categories, at the same index.
    /// </summary>
    private List<MissionData>[] itemsByTab;
    private DFButton2[] tabButtons;
    private JObject[] tabMarkers;
    private List<string> promoKeys;
    /// <summary>
    /// Row index of the last tapped item, written by SelectItemHandler before the confirmation
    /// popup opens.
    /// </summary>
    private int selectedItemIndex;
    /// <summary>
    /// Item of the latest service purchase, written by PurchaseServiceItem before its request
    /// starts.
    /// </summary>
    private MissionData pendingItem;
    private bool isPurchasing;
    private string pendingCategory;
    /// <summary>
    /// Last value passed to SelectTab, which can be 3 or 4 as well as a button index; BindItem and
    /// RefreshCurrentTab read it.
    /// </summary>
    private int currentTab;
    private JDynamicText creditPerValueText;
    private JDynamicText anniversaryPerValueText;
    private JDynamicText replenishSecondsText;
    private JDynamicText creditSaleValueText;
    private JDynamicText offlineText;
    private JDynamicText perDayValueText;
    private JDynamicText bfPerDayText;
    private JDynamicText claimableSecondsText;
    private JDynamicText bfOfflineText;
    private DFButton2 infoButton;
    private bool isReady;
    private int depth;
    private JObject promoInfoButton;

    public DFStorePanel()
    {
        depth = 11;
    }
    static DFStorePanel()
    {
        Categories = new string[5]
                                               {
                                                   "CREDIT",
                                                   "PROMO",
                                                   "BF",
                                                   "SC",
                                                   "OFFERWALL"
                                               };
    }
    public override void OnInitialize()
    {
        mainPanel = ((JObject)this).FindChild("MainPanel");
        promoInfoButton = ((JObject)this).FindChild("FOP");
        // The promo info button opens a support web page in the system browser.
        promoInfoButton.SetClickCallback((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OpenWebsite));
        infoButton = (DFButton2)mainPanel.FindChild("btnBarBack");
        itemList = (DFObjectPool)mainPanel.FindByPath("ItemList");
        scPanel = mainPanel.FindByPath("SCPanel");
        creditPerValueText = (JDynamicText)scPanel.FindChild("creditPerValue");
        anniversaryPerValueText = (JDynamicText)scPanel.FindChild("anniversaryPerValue");
        replenishSecondsText = (JDynamicText)scPanel.FindChild("sfbReplenishSeconds");
        creditSaleValueText = (JDynamicText)scPanel.FindChild("creditSaleValue");
        offlineText = (JDynamicText)scPanel.FindChild("sfbOfflineText");
        perDayValueText = (JDynamicText)scPanel.FindChild("sfbPerDayValue");
        claimableSecondsText = (JDynamicText)scPanel.FindChild("rlClaimableSeconds");
        bfPanel = mainPanel.FindByPath("BFPanel");
        bfOfflineText = (JDynamicText)bfPanel.FindChild("sfbOfflineText");
        bfPerDayText = (JDynamicText)bfPanel.FindChild("sfbPerDayValue");
        tabButtons = new DFButton2[3];
        tabMarkers = new JObject[3];
        // Lists are created for all five categories, so BuildCategories can clear and index any of
        // them without null checks.
        itemsByTab = new List<MissionData>[Categories.Length];
        for (int cat = 0; cat < itemsByTab.Length; cat += 1)
        {
            itemsByTab[cat] = new List<MissionData>();
        }
        Boo.Lang.ICallable tabCallback = new CompilerGenerated.Callback(OnTabClicked);
        for (int tab = 0; tab < 3; tab += 1)
        {
            tabButtons[tab] = (DFButton2)mainPanel.FindChild("SubMenu" + (tab + 1) + "_btn");
            tabMarkers[tab] = ((JObject)tabButtons[tab]).FindChild("Selected");
            itemsByTab[tab] = new List<MissionData>();
            tabButtons[tab].SetDisabledCallback((Boo.Lang.ICallable)new CompilerGenerated.ButtonCallback(ApplyDisabledColors));
            tabButtons[tab].SetEnabledCallback((Boo.Lang.ICallable)new CompilerGenerated.ButtonCallback(ApplyEnabledColors));
            Boo.Lang.ICallable callback = tabCallback;
            object[] args = new object[] {tab};
            // Calling OnTabClicked here only installs each button's click handler and does not
            // select a tab. Boxing the loop value into args gives each button its own index.
            object result = callback.Call(args);
        }
    }
    /// <summary>
    /// Clears and refills the same List objects on every call, so repeated Show calls do not
    /// duplicate rows. Handlers built earlier still point at these lists. promoKeys is replaced
    /// each time.
    /// </summary>
    private void BuildCategories()
    {
        for (int tab = 0; tab < itemsByTab.Length; tab += 1)
        {
            itemsByTab[tab].Clear();
        }
        MissionData[] items = DataManager.GetInstance().GetShopItems();
        promoKeys = new List<string>();
        // The country is lowercased before IsHiddenForCountry. A null or empty value is passed on
        // unchanged.
        string country = Language.Country;
        if (!string.IsNullOrEmpty(country))
        {
            country = country.ToLower();
        }
        foreach (MissionData item in items)
        {
            if (item.IsHiddenForCountry(country))
            {
                continue;
            }
            string category = item.GetCategory();
            // Lobby promos are listed on the CREDIT tab, but the item keeps its own category, so
            // ConfirmPurchase and PurchaseResultHandler still see "__PROMO_LOBBY".
            if (category == "__PROMO_LOBBY")
            {
                category = "CREDIT";
            }
            int index = Array.IndexOf<string>(Categories, category);
            // A category missing from Categories gives -1 (for example "GOLD"), and the item is
            // logged and dropped.
            if (index < 0)
            {
                Debug.LogError("VIP: " + item.GetCategory());
            }
            else
            {
                itemsByTab[index].Add(item);
                if (item.GetPromoKey() != null)
                {
                    promoKeys.Add(item.GetPromoKey());
                }
            }
        }
        // A pseudo-item for the offerwall goes at the end of the CREDIT list only when the
        // offerwall state is 0. BindItem recognises it by its key.
        if (HiveBinder.instance().GetOfferwallState() == 0L)
        {
            MissionData offerwall = new MissionData("__PROMO_OFFERWALL");
            int index = Array.IndexOf<string>(Categories, "CREDIT");
            itemsByTab[index].Add(offerwall);
            promoKeys.Add("__PROMO_OFFERWALL");
        }
    }
    public virtual void Show()
    {
        Show(null);
    }
    /// <summary>
    /// a names the category to open. Null or empty opens tab 0.
    /// </summary>
    public virtual void Show(string a)
    {
        DFStorePanel panel = this;
        panel.BuildCategories();
        if (LocaleSettings.GetInstance() != null && LocaleSettings.GetInstance().GetGroup() == "__VIP_GROUP_A")
        {
            promoInfoButton.SetVisible(true);
        }
        else
        {
            promoInfoButton.SetVisible(false);
        }
        // Only the three button categories are checked for new items, so new SC or OFFERWALL items
        // set no marker.
        for (int tab = 0; tab < tabButtons.Length; tab += 1)
        {
            bool hasNew = false;
            for (int i = 0; i < itemsByTab[tab].Count; i += 1)
            {
                if (itemsByTab[tab][i].IsNew())
                {
                    hasNew = true;
                    break;
                }
            }
            tabMarkers[tab].SetVisible(hasNew);
        }
        // Traces: Show("BF") gives 2. Show("SC") gives 3, so no button is disabled while the list
        // shows SC rows. Show("XYZ") gives -1, which becomes 0. Show("__PROMO_OFFERWALL") selects
        // tab 0 and may also open the offerwall.
        int tabIndex = 0;
        if (!String.IsNullOrEmpty(a))
        {
            if (a != "__PROMO_OFFERWALL")
            {
                tabIndex = Array.IndexOf<string>(Categories, a);
            }
        }
        if (tabIndex < 0)
        {
            tabIndex = 0;
        }
        if (a == "__PROMO_OFFERWALL")
        {
            if (HiveBinder.instance().GetOfferwallState() == 0L)
            {
                HiveBinder.show_promotion("OFFERWALL");
            }
        }
        panel.SelectTab(tabIndex);
        ((JObject)this).SetVisible(true);
        // The panel is reset before its entry effect is added. The screen push here is paired with
        // the pop in UpdateVisuals.
        mainPanel.SetPosition(ColorPalette.DefaultTint);
        mainPanel.SetVisible(true);
        mainPanel.AddEffect(new ColorPalette("MALL_MENU_SHOP_HOME"));
        ScreenTracker.GetInstance().PushScreen("SHOP_MAIN_VIEW");
    }
    /// <summary>
    /// Hides and tears down the panel. The screen is popped only while the panel is visible, so a
    /// second call does not pop another screen's entry.
    /// </summary>
    public virtual void UpdateVisuals()
    {
        if (visible_)
        {
            ScreenTracker.GetInstance().PopScreen();
        }
        ((JObject)this).ClearEffectsTree();
        ((JObject)this).CommitTicksRecursive();
        ((JObject)this).DisposeTree();
        ((JObject)this).SetVisible(false);
    }
    public virtual void SetLobbyMaster(DFLobbyMaster a)
    {
        lobbyMaster = a;
    }
    /// <summary>
    /// The enabled and disabled handlers swap the border and base colours. SelectTab disables the
    /// chosen button, so the disabled colours mark the current tab.
    /// </summary>
    private void ApplyEnabledColors(DFButton2 a)
    {
        DFStorePanel panel = this;
        panel.SetLabelColors(a, "BTN_TEXT_LABEL", new Color((float)0.30196, (float)0.30196, (float)0.30196, (float)1), new Color((float)0.83137, (float)0.83137, (float)0.83137, (float)1));
    }
    private void ApplyDisabledColors(DFButton2 a)
    {
        DFStorePanel panel = this;
        panel.SetLabelColors(a, "BTN_TEXT_LABEL", new Color((float)0.83137, (float)0.83137, (float)0.83137, (float)1), new Color((float)0.30196, (float)0.30196, (float)0.30196, (float)1));
    }
    /// <summary>
    /// The named child must be a JDynamicText. Otherwise the as-cast yields null and the next call
    /// throws.
    /// </summary>
    private void SetLabelColors(DFButton2 button, string labelName, Color borderColor, Color baseColor)
    {
        JDynamicText label = ((JObject)button).FindChild(labelName) as JDynamicText;
        label.SetBorderColor(borderColor);
        label.SetBaseColor(baseColor);
    }
    /// <summary>
    /// The chosen button is disabled so it cannot be clicked again, and it moves to a different
    /// offset from the other buttons. The info button stays hidden unless a branch below shows it.
    /// </summary>
    private void SelectTab(int a)
    {
        ((JObject)infoButton).SetVisible(false);
        for (int tab = 0; tab < tabButtons.Length; tab += 1)
        {
            if (a == tab)
            {
                tabButtons[tab].SetEnabled(false);
                ((JObject)tabButtons[tab]).SetOffset(new Vector2((float)141.5, (float)52));
            }
            else
            {
                tabButtons[tab].SetEnabled(true);
                ((JObject)tabButtons[tab]).SetOffset(new Vector2((float)155, (float)51.5));
            }
        }
        // Indices 0 to 3 show the list. Index 4 (OFFERWALL) hides the list and both side panels,
        // but currentTab is still stored.
        if (a < Categories.Length - 1)
        {
            currentTab = a;
            // currentTab is set before SetItemCount because BindItem reads it to fetch each row's
            // item.
            itemList.SetItemCount(itemsByTab[a].Count, (Boo.Lang.ICallable)new CompilerGenerated.RefreshCallback(BindItem));
            // SC narrows the list to make room for scPanel and points the info button at the
            // credits notice.
            if (Categories[a] == "SC")
            {
                scPanel.SetVisible(true);
                bfPanel.SetVisible(false);
                ((JObject)itemList).SetSize(new Vector4(0f, 0f, 499.5f, 85f));
                creditPerValueText.SetText(PlayerProgress.GetInstance().GetConfigValue("CreditPerValue").ToString());
                anniversaryPerValueText.SetText(PlayerProgress.GetInstance().GetConfigValue("AnniversaryPerValue").ToString());
                replenishSecondsText.SetText(PlayerProgress.GetInstance().GetConfigValue("Replenish").ToString());
                creditSaleValueText.SetText(PlayerProgress.GetInstance().GetConfigValue("CreditSaleValue").ToString());
                offlineText.SetText(PlayerProgress.GetInstance().GetConfigValue("Daily").ToString());
                perDayValueText.SetText(PlayerProgress.GetInstance().GetClaimableSeconds().ToString());
                claimableSecondsText.SetText(PlayerProgress.GetInstance().GetDailyAmount(1).ToString());
                ((JObject)infoButton).SetVisible(true);
                ((JObject)infoButton).SetPosition(new Vector4(531.5f, 222f, 55f, 55f));
                infoButton.SetClickCallback((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(ShowCreditsOverlay));
            }
            else if (Categories[a] == "BF" || Categories[a] == "PROMO")
            {
                // BF and PROMO share bfPanel and the terms notice.
                scPanel.SetVisible(false);
                bfPanel.SetVisible(true);
                ((JObject)itemList).SetSize(new Vector4(0f, 0f, 499.5f, 85f));
                bfOfflineText.SetText(PlayerProgress.GetInstance().GetOfflineAmount().ToString());
                bfPerDayText.SetText(PlayerProgress.GetInstance().GetClaimableSeconds().ToString());
                ((JObject)infoButton).SetVisible(true);
                ((JObject)infoButton).SetPosition(new Vector4(531.5f, 222f, 55f, 55f));
                infoButton.SetClickCallback((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(ShowTermsOverlay));
            }
            else
            {
                // CREDIT uses the full-size list with no side panel.
                scPanel.SetVisible(false);
                bfPanel.SetVisible(false);
                ((JObject)itemList).SetSize(new Vector4(0f, 0f, 898.5f, 303f));
            }
            // The scroll is reset so a new tab always starts at its first row.
            itemList.SetScroll(0f);
            ((JObject)itemList).SetVisible(true);
            return;
        }
        currentTab = a;
        scPanel.SetVisible(false);
        bfPanel.SetVisible(false);
        ((JObject)itemList).SetVisible(false);
        return;
    }
    /// <summary>
    /// a is the row index into the current tab's list. The offerwall pseudo-item opens the
    /// promotion instead of the purchase flow.
    /// </summary>
    private void BindItem(int a, DFShopItem b)
    {
        DFStorePanel panel = this;
        b.RefreshItem(itemsByTab[currentTab][a]);
        if (itemsByTab[currentTab][a].GetKey() == "__PROMO_OFFERWALL")
        {
            b.SetCallback((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(ShowPromotion));
            return;
        }
        // The handler keeps the index and the list object, not the item. A rebuild between binding
        // and tapping changes which item it reads.
        b.SetCallback((Boo.Lang.ICallable)panel.CreateSelectHandler(a, itemsByTab[currentTab]));
        return;
    }
    private CompilerGenerated.VoidCallback CreateSelectHandler(int a, List<MissionData> b)
    {
        SelectionState state = new SelectionState();
        state.Index = a;
        state.Items = b;
        return new CompilerGenerated.VoidCallback(new SelectItemHandler(state, this).Handle);
    }
    /// <summary>
    /// Builds the popup text from the category. For example, a CREDIT item with amount 500 formats
    /// MSG_BUY_CREDITS with "500". BF uses the MSG_BUY_SC key, SC uses the item description, and
    /// unknown categories look up the item key as a locale string.
    /// </summary>
    private void ConfirmPurchase(MissionData a)
    {
        string b;
        PlayerProfile d;
        ItemContext context = new ItemContext();
        context.Item = a;
        b = null;
        if (context.Item.GetCategory() == "CREDIT")
        {
            b = String.Format(LocaleSettings.GetInstance().GetString("MSG_BUY_CREDITS"), context.Item.GetAmount().ToString());
        }
        else if (context.Item.GetCategory() == "PROMO")
        {
            b = String.Format(LocaleSettings.GetInstance().GetString("MSG_BUY_PROMO"), context.Item.GetAmount().ToString());
        }
        else if (context.Item.GetCategory() == "BF")
        {
            b = String.Format(LocaleSettings.GetInstance().GetString("MSG_BUY_SC"), context.Item.GetAmount().ToString());
        }
        else
        {
            if (context.Item.GetCategory() == "__PROMO_LOBBY")
            {
                b = StringTable2.Format(context.Item.GetMessageTemplate());
            }
            else
            {
                if (context.Item.GetCategory() == "SC")
                {
                    d = DataManager.GetInstance().GetProfile(context.Item.GetAmount());
                    b = context.Item.GetDescription();
                }
                else
                {
                    if (context.Item.GetCategory() == "OFFERWALL")
                    {
                        b = context.Item.GetOfferText();
                    }
                    else
                    {
                        b = LocaleSettings.GetInstance().GetString(context.Item.GetKey());
                    }
                }
            }
        }
        // Routing: service items confirm through PurchaseOverlayHandler and then
        // PurchaseServiceItem. External items go straight to a redirect with no popup or purchase.
        // All others confirm through CancelHandler and then PurchaseItem. The service check comes
        // first, so an item that is both takes the service path.
        if (context.Item.IsServiceItem())
        {
            DFOverlay.GetInstance().ShowConfirmPopup("DF_POPUP_YESNO", new string[] {b}, (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new PurchaseOverlayHandler(this, context).Handle), null);
            return;
        }
        if (context.Item.IsExternal())
        {
            DFOverlay.GetInstance().ShowRedirect();
            return;
        }
        DFOverlay.GetInstance().ShowConfirmPopup("DF_POPUP_YESNO", new string[] {b}, (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new CancelHandler(context, this).Handle), null);
        return;
    }
    /// <summary>
    /// Hides the confirmation popup first. Without a network instance it returns with nothing
    /// shown. Otherwise the loading overlay stays until PurchaseResultHandler hides it.
    /// </summary>
    private void PurchaseItem(MissionData a)
    {
        PurchaseContext context = new PurchaseContext();
        context.Item = a;
        DFOverlay.GetInstance().HidePopup();
        if (DFNetwork.GetInstance() == null)
        {
            return;
        }
        DFOverlay.GetInstance().ShowLoading();
        Coroutine request = DFNetwork.GetInstance().RequestGroupCoroutine(context.Item.GetId(), DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.CoroutineCallback(new PurchaseResultHandler(this, context).Handle));
    }
    /// <summary>
    /// The popup was already hidden by PurchaseOverlayHandler. Without a network instance nothing
    /// happens, and no loading overlay is shown.
    /// </summary>
    private void PurchaseServiceItem(MissionData a)
    {
        ServicePurchaseContext context = new ServicePurchaseContext();
        context.Item = a;
        if (DFNetwork.GetInstance() == null)
        {
            return;
        }
        pendingItem = context.Item;
        DFOverlay.GetInstance().ShowLoading();
        ProgressTracker.GetInstance().RequestPurchase(context.Item.GetId(), (Boo.Lang.ICallable)new CompilerGenerated.CoroutineCallback(new ServiceResultHandler(context, this).Handle));
    }
    /// <summary>
    /// Rebinds rows and panel values by re-running SelectTab. It does not rebuild the lists from
    /// DataManager.
    /// </summary>
    private void RefreshCurrentTab()
    {
        DFStorePanel panel = this;
        panel.SelectTab(currentTab);
    }
    /// <summary>
    /// Wraps the reward and level-up sequence as an IEnumerator for StartCoroutine. b and d are the
    /// levels before and after the rewards.
    /// </summary>
    private IEnumerator ShowRewardRoutine(Dictionary<string, object> a, int b, int d, Boo.Lang.ICallable g)
    {
        return new PurchaseCoroutineGenerator(a, b, d, g, this).GetEnumerator();
    }
    internal void OpenWebsite()
    {
        Application.OpenURL("https://support.gamestudio.example/hc/en-us/articles/222686828-What-is-Promo-Chips-Currency-");
        return;
    }
    /// <summary>
    /// TabContext gives each handler its own copy of the index, so all buttons do not share one
    /// value.
    /// </summary>
    internal void OnTabClicked(int a)
    {
        TabContext context = new TabContext();
        context.TabIndex = a;
        tabButtons[context.TabIndex].SetClickCallback((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new TabClickHandler(this, context).Handle));
    }
    /// <summary>
    /// new string[1] passes one null argument to the notice.
    /// </summary>
    internal void ShowCreditsOverlay()
    {
        DFOverlay.GetInstance().ShowNotice("MSG_SFB_RELOAD_CHIPS", new string[1], null);
        return;
    }
    internal void ShowTermsOverlay()
    {
        DFOverlay.GetInstance().ShowNotice("MSG_FREEBIES_DAILY", new string[1], null);
        return;
    }
    internal void ShowPromotion()
    {
        HiveBinder.show_promotion("OFFERWALL");
        return;
    }
    /// <summary>
    /// This class and the small ones after it only carry values from the method that builds a
    /// callback to the handler that runs later.
    /// </summary>
    [Serializable]
    internal sealed class SelectionState
    {
        internal int Index;
        internal List<MissionData> Items;
    }

    [Serializable]
    internal sealed class ItemContext
    {
        internal MissionData Item;
    }

    [Serializable]
    internal sealed class PurchaseContext
    {
        internal MissionData Item;
    }

    [Serializable]
    internal sealed class ServicePurchaseContext
    {
        internal MissionData Item;
    }

    /// <summary>
    /// Shared between the reward coroutine and ReadyHandler: the handler sets Ready when a popup is
    /// dismissed, and the coroutine checks it on every step.
    /// </summary>
    [Serializable]
    internal sealed class ReadyFlagHolder
    {
        internal bool Ready;
    }

    [Serializable]
    internal sealed class TabContext
    {
        internal int TabIndex;
    }

    [Serializable]
    internal sealed class TabClickHandler
    {
        internal DFStorePanel Panel;
        internal TabContext Context;
        public TabClickHandler(DFStorePanel a, TabContext b)
        {
            Panel = a;
            Context = b;
        }

        /// <summary>
        /// With three buttons, the last one (index 2) opens the VIP panel instead of selecting its
        /// tab. The other buttons select their tab.
        /// </summary>
        public void Handle()
        {
            if (Context.TabIndex == Panel.tabButtons.Length - 1)
            {
                Panel.lobbyMaster.OpenVipPanel();
            }
            else
            {
                Panel.SelectTab(Context.TabIndex);
            }
        }

    }

    [Serializable]
    internal sealed class SelectItemHandler
    {
        internal SelectionState State;
        internal DFStorePanel Panel;
        public SelectItemHandler(SelectionState a, DFStorePanel b)
        {
            State = a;
            Panel = b;
        }

        public void Handle()
        {
            // The index is recorded before the popup, so it stays set even if the popup is
            // dismissed.
            Panel.selectedItemIndex = State.Index;
            Panel.ConfirmPurchase(State.Items[State.Index]);
        }

    }

    [Serializable]
    internal sealed class PurchaseOverlayHandler
    {
        internal DFStorePanel Panel;
        internal ItemContext Context;
        public PurchaseOverlayHandler(DFStorePanel a, ItemContext b)
        {
            Panel = a;
            Context = b;
        }

        public void Handle()
        {
            // The popup is hidden here because PurchaseServiceItem does not hide it.
            DFOverlay.GetInstance().HidePopup();
            Panel.PurchaseServiceItem(Context.Item);
        }

    }

    [Serializable]
    internal sealed class CancelHandler
    {
        internal ItemContext Context;
        internal DFStorePanel Panel;
        public CancelHandler(ItemContext a, DFStorePanel b)
        {
            Context = a;
            Panel = b;
        }

        /// <summary>
        /// Runs when the confirmation popup calls back, and starts the ordinary purchase.
        /// </summary>
        public void Handle()
        {
            Panel.PurchaseItem(Context.Item);
        }

    }

    [Serializable]
    internal sealed class PurchaseResultHandler
    {
        internal DFStorePanel Panel;
        internal PurchaseContext Context;
        public PurchaseResultHandler(DFStorePanel a, PurchaseContext b)
        {
            Panel = a;
            Context = b;
        }

        /// <summary>
        /// a is an error value, b is a status and d is the reply data. Only a false a with b equal
        /// to 200 counts as success. For example, a null with b 200 succeeds, and a null with b 500
        /// fails.
        /// </summary>
        public void Handle(object a, object b, Dictionary<string, object> d)
        {
            if (RuntimeServices.ToBool(a) || !RuntimeServices.EqualityOperator(b, (object)200))
            {
                DFOverlay.GetInstance().HideLoading();
                string g = DFNetwork.GetInstance().ResolveMessage(a, d);
                // One server message key is replaced by a local key before it is shown.
                if (g == "TITLE_SALE__ITEM_NOT_AVAILABLE")
                {
                    g = "MSG_SALE_ITEM_NOT_AVAILABLE";
                }
                DFOverlay.GetInstance().ShowMessage(g, new string[1], null);
            }
            else
            {
                ScreenTracker.GetInstance().SendEvent("SHOP_MAIN_VIEW", "PURCHASE_SFB_RELOAD_CHIPS", Context.Item.GetId().ToString(), 0L);
                PlayerProgress.GetInstance().MarkPurchased("PURCHASE_SFB_RELOAD_CHIPS");
                // Rewards from the reply are applied before the lobby refresh, so the lobby shows
                // the new totals.
                List<TutorialStep> steps = PlayerProgress.GetInstance().ApplyRewards(d);
                Panel.lobbyMaster.RefreshLobby();
                DFOverlay.GetInstance().HideLoading();
                // SC and lobby promo items format their message template, and all others format
                // their result template, both with the reply data.
                if (Context.Item.GetCategory() == "SC" || Context.Item.GetCategory() == "__PROMO_LOBBY")
                {
                    DFOverlay.GetInstance().ShowResult(StringTable2.Format(Context.Item.GetMessageTemplate(), d), "TITLE_THANK_YOU", null);
                }
                else
                {
                    DFOverlay.GetInstance().ShowResult(StringTable2.Format(Context.Item.GetResultTemplate(), d), "TITLE_THANK_YOU", null);
                }
                // The tab is rebound so rows reflect the purchase. Categories are not rebuilt.
                Panel.RefreshCurrentTab();
            }
            return;
        }

    }

    [Serializable]
    internal sealed class ServiceResultHandler
    {
        internal ServicePurchaseContext Context;
        internal DFStorePanel Panel;
        public ServiceResultHandler(ServicePurchaseContext a, DFStorePanel b)
        {
            Context = a;
            Panel = b;
        }

        public void Handle(object a, object b, Dictionary<string, object> d)
        {
            // Loading is hidden before the branch, so it closes on both failure and success.
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(a) || !RuntimeServices.EqualityOperator(b, (object)200))
            {
                string g = DFNetwork.GetInstance().ResolveMessage(a, d);
                DFOverlay.GetInstance().ShowMessage(g, new string[1], null);
            }
            else
            {
                ScreenTracker.GetInstance().SendEvent("SHOP_MAIN_VIEW", "FREEBIES_DAILY", string.Empty, (long)Context.Item.GetAmount());
                PlayerProgress.GetInstance().Refresh("MEMBERSHIP_CONFIG");
                // The level is read before and after ApplyRewards so the coroutine can tell
                // whether it rose. For example, 4 then 5 makes it show a level-up popup.
                int levelBefore = PlayerProgress.GetInstance().GetLevel();
                List<TutorialStep> steps = PlayerProgress.GetInstance().ApplyRewards(d);
                int levelAfter = PlayerProgress.GetInstance().GetLevel();
                Panel.lobbyMaster.RefreshLobby();
                // The coroutine runs on this panel, so it depends on the panel's GameObject
                // staying active.
                Coroutine routine = Panel.StartCoroutine(Panel.ShowRewardRoutine(StringTable2.Format(Context.Item.GetResultTemplate(), d), levelBefore, levelAfter, null));
            }
            return;
        }

    }

    [Serializable]
    internal sealed class ReadyHandler
    {
        internal ReadyFlagHolder State;
        public ReadyHandler(ReadyFlagHolder a)
        {
            State = a;
        }

        public void Handle()
        {
            DFOverlay.GetInstance().HideOverlay();
            State.Ready = true;
        }

    }

    /// <summary>
    /// Hand-written generator whose enumerator steps the reward, level-up and VIP sequence, one
    /// frame at a time while it waits.
    /// </summary>
    [Serializable]
    internal sealed class PurchaseCoroutineGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal Dictionary<string, object> Args;
        internal int FirstIndex;
        internal int SecondIndex;
        internal Boo.Lang.ICallable Callback;
        internal DFStorePanel Panel;
        public PurchaseCoroutineGenerator(Dictionary<string, object> a, int b, int d, Boo.Lang.ICallable g, DFStorePanel i)
        {
            Args = a;
            FirstIndex = b;
            SecondIndex = d;
            Callback = g;
            Panel = i;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new PurchaseCoroutineEnumerator(Args, FirstIndex, SecondIndex, Callback, Panel);
        }

        [Serializable]
        internal sealed partial class PurchaseCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            /// <summary>
            /// Level to compare: it ends as SecondIndex if the level rose, otherwise FirstIndex.
            /// Later steps act only when it exceeds FirstIndex.
            /// </summary>
            internal int State;
            internal DFVipPanel VipPanel;
            internal ReadyFlagHolder ReadyFlag;
            internal Dictionary<string, object> Args;
            internal int FirstIndex;
            internal int SecondIndex;
            internal Boo.Lang.ICallable Callback;
            internal DFStorePanel Panel;
            public PurchaseCoroutineEnumerator(Dictionary<string, object> a, int b, int d, Boo.Lang.ICallable g, DFStorePanel i)
            {
                Args = a;
                FirstIndex = b;
                SecondIndex = d;
                Callback = g;
                Panel = i;
            }

            /// <summary>
            /// Each _state value picks a wait point to resume: 2 waits for the reward popup, 3 for
            /// the level-up popup, 4 for the VIP panel. State 1 means finished, and the next call
            /// returns false.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 1: return false;
                }
                // First step: show the reward. ReadyHandler hides the overlay and sets the flag
                // when it is dismissed.
                ReadyFlag = new ReadyFlagHolder();
                DFOverlay.GetInstance().ShowReward(Args, "TITLE_THANK_YOU", (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new ReadyHandler(ReadyFlag).Handle));
            resume2:
                if (!ReadyFlag.Ready)
                {
                    return YieldDefault(2);
                }
                State = FirstIndex;
                // Example: FirstIndex 4 and SecondIndex 5 clear the flag and show the level-up for
                // 5. If the levels are equal, the flag stays true and the next wait passes at
                // once.
                if (SecondIndex > FirstIndex)
                {
                    State = SecondIndex;
                    ReadyFlag.Ready = false;
                    DFOverlay.GetInstance().ShowLevelUp(State, (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new ReadyHandler(ReadyFlag).Handle));
                }
            resume3:
                if (!ReadyFlag.Ready)
                {
                    return YieldDefault(3);
                }
                // The VIP panel opens only after a level rise and only if the lobby has one.
                VipPanel = Panel.lobbyMaster.GetVipPanel();
                if (State > FirstIndex && VipPanel != null)
                {
                    Panel.lobbyMaster.OpenVipPanel();
                }
            resume4:
                if (State > FirstIndex && VipPanel != null && VipPanel.visible_)
                {
                    return YieldDefault(4);
                }
                // Refreshes the tab and runs the optional callback, then gives one last yield; the
                // following MoveNext returns false.
                Panel.RefreshCurrentTab();
                if (Callback != null)
                {
                    Callback.Call(new object[0]);
                }
                return YieldDefault(1);
            }

        }

    }

}
