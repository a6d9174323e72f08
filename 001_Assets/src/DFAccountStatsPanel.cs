/*
 * Shows an account panel where the player plans how many points go into each buyable item and then
 * sends that plan to the server. Refresh zeroes the per-item planned counts in
 * gls_tempItemBuyCount. The plus and minus buttons wired in __DummyIconHandlerFunc change those
 * counts through dft_TempCountAdd, and every change re-runs upd_stats to redraw counts, bonuses,
 * free points and button states. Free points are the level's points plus bonus points, minus the
 * stored allocations and the planned counts. Confirmed submits and full resets go through
 * DFNetwork; their callbacks clear the planned counts, update PlayerProgress and redraw the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using Core;
using CompilerGenerated;

[Serializable]
public class DFAccountStatsPanel : JObject 	{
	/// <summary>
	/// Lobby that OnResetResponse asks to refresh. It is set only through SetLobby, so SetLobby
	/// must run before a reset reply arrives.
	/// </summary>
	private DFLobbyMaster om_master;
	
	private JObject ol_topPanel;
	private JObject ol_bottomPanel;
	/// <summary>
	/// The icon panels and the three text arrays below are parallel to GameConfig.BuyableItems:
	/// index j in each of them refers to the same item.
	/// </summary>
	private JObject[] ol_iconPanels;
	
	private JDynamicText[] ol_iconPanelsCount;
	private JDynamicText[] ol_iconPanelsLeft;
	private JDynamicText[] ol_iconPanelsCost;
	
	private JDynamicText ol_accumAP;
	private JDynamicText ol_totalAPSpent;
	
	private DFButton2 ol_resetButton;
	private DFButton2 ol_buyButton;
	
	/// <summary>
	/// Planned, not yet submitted, count for each buyable item, indexed like
	/// GameConfig.BuyableItems. It stays null until Refresh creates it. The plus and minus handlers
	/// and SubmitAllocations index it directly, so Refresh must run before they are used.
	/// </summary>
	private int[] gls_tempItemBuyCount;

	//-------------------------------------------------------------------------	
	public override void OnInitialize() {
		ol_topPanel		= FindChild("TopPanel");
		ol_bottomPanel	= FindChild("BottomPanel");
		ol_iconPanels = new JObject[GameConfig.BuyableItems.Length];
		ol_iconPanelsCount = new JDynamicText[GameConfig.BuyableItems.Length];
		ol_iconPanelsLeft = new JDynamicText[GameConfig.BuyableItems.Length];
		ol_iconPanelsCost = new JDynamicText[GameConfig.BuyableItems.Length];
				
		var startPos	= new Vector4 (-54, -74, -420, 88);
		var itemIconSizeY = new Vector4(0, 50, 0, 346);
		
		for (int j = 0; j < ol_iconPanels.Length; j++) {
			ol_iconPanels[j] = ol_bottomPanel.FindChild("ItemIcon" + GameConfig.BuyableItems[j]);
			// itemIconSizeY is divided component-wise by the item count and scaled by (count minus
			// a loaded value minus j), then shifted by startPos. Consecutive icons therefore
			// differ by itemIconSizeY / count; with four items that step is (0, 12.5, 0, 86.5).
			ol_iconPanels[j].SetPosition(((itemIconSizeY/ol_iconPanels.Length) * (ol_iconPanels.Length - EmbeddedResourceLoader.GetInt(4873) - j)) + startPos);
			ol_iconPanelsCount[j] = (ol_iconPanels[j].FindChild("Count") as JDynamicText);
			ol_iconPanelsLeft[j] = (ol_iconPanels[j].FindChild("Left") as JDynamicText);
			ol_iconPanelsCost[j] = (ol_iconPanels[j].FindChild("Cost") as JDynamicText);
			// The index is passed as a parameter, so each icon's pair of callbacks keeps its own
			// item index.
			__DummyIconHandlerFunc(ol_iconPanels[j], j);
		}
		
		ol_accumAP = (ol_bottomPanel.FindChild("AccumAPText") as JDynamicText);
		ol_totalAPSpent = (ol_bottomPanel.FindChild("Cost") as JDynamicText);
		
		ol_resetButton = (FindChild("ButtonReset") as DFButton2);
		ol_resetButton.Clicked(new VoidCallback(gli_ButtonResetFunc));
		ol_buyButton = (FindChild("ButtonBuy") as DFButton2);
		ol_buyButton.Clicked(new VoidCallback(gli_ButtonBuyFunc));
		
		ol_totalAPSpent = (ol_bottomPanel.FindChild("Cost") as JDynamicText);
		ol_accumAP = (ol_bottomPanel.FindChild("AccumAPText") as JDynamicText);
	}
	
	//-------------------------------------------------------------------------
	void gli_ButtonResetFunc () {
		// Asks for confirmation with no string arguments; only a yes runs SubmitAllocations, which
		// sends the planned counts.
		DFOverlay.GetInstance().ShowConfirmPopup(
			"rGui.ASP.SA.YNStringKey",
			new string[0],
			new VoidCallback(SubmitAllocations),
			null );
	}
	
	//-------------------------------------------------------------------------
	void gli_ButtonBuyFunc () {
		// The cost is checked against the balance before any popup. If the balance is too small,
		// only the OK dialog is shown and nothing is sent; otherwise the popup receives the cost
		// as its argument and a yes runs ResetAllocations.
		var apSpentTry = GameConfig.GetInstance().GetResetCost();
		if (apSpentTry > PlayerProgress.GetInstance().GetBalance()) {
			DFOverlay.GetInstance().DisplayOKDialog();
			return;
		}
		
		DFOverlay.GetInstance().ShowConfirmPopup(
			"rGui.ASP.SA.YBStringKey",
			new string[] {
				GameConfig.GetInstance().GetResetCost().ToString(),
			},
			new VoidCallback(ResetAllocations),
			null );
	}
	
	//-------------------------------------------------------------------------
	void __DummyIconHandlerFunc (JObject btn, int index) {
		// The closures below capture itemString and index from this call, so each icon's buttons
		// always act on their own item.
		var itemBuyPlusBtn	= (btn.FindChild("PlusButton") as DFButton2);
		var itemBuyMinusBtn	= (btn.FindChild("MinusButton") as DFButton2);
		var itemString		= GameConfig.BuyableItems[index];
		
		// "+" buttons callbacks
		itemBuyPlusBtn.Clicked(new VoidCallback(delegate() {
			// A plus click adds one planned count only when free points remain and the stored plus
			// planned count stays under the item's maximum. Example: max 5, stored 3, planned 1
			// gives 4 < 5, so planned becomes 2; the next click gives 5, which is not below 5, so
			// nothing changes.
			if (sts_getConfirmedAP() <= 0) { return; }
			var maxCount		= GameConfig.GetInstance().GetMaxCount(itemString);
			var ownedItems		= PlayerProgress.GetInstance().GetAccount().GetAllocations();
			var ownedItemCount	= 0;
			// An item with no stored entry counts as 0 owned.
			if (ownedItems.ContainsKey(itemString)) {
				ownedItemCount = ownedItems[itemString];
			}
			var plannedCount	= ownedItemCount + gls_tempItemBuyCount[index];
			if (plannedCount < maxCount) {
				dft_TempCountAdd(index, 1);
			}
		}));
		
		// "-" buttons callbacks
		itemBuyMinusBtn.Clicked(new VoidCallback(delegate() {
			// Minus only removes planned counts and never takes them below zero; stored
			// allocations can't be lowered here.
			var plannedCount = gls_tempItemBuyCount[index];
			if (plannedCount <= 0) { return; }
			dft_TempCountAdd(index, -1);
		}));
	}
	
	//-------------------------------------------------------------------------
	// 0 on a 4:3 screen, 1 on a 16:9 one (or taller), in between by the screen's aspect
	float GetScreenFactor()
	{
		Vector2 size = GetScreenSize();
		// Divides the long side by the short side, so portrait and landscape give the same factor.
		// Example: 16:10 gives 1.6, and (1.6 − 1.333) / (1.778 − 1.333) ≈ 0.6.
		float ratio = size.x > size.y ? size.x / size.y : size.y / size.x;
		return Mathf.Clamp01((ratio - 4f / 3f) / (16f / 9f - 4f / 3f));
	}

	public virtual void SetLobby(DFLobbyMaster tempMaster) { om_master = tempMaster; }
	//-------------------------------------------------------------------------
	public virtual void Show() {
		SetVisible(true);
	}
	
	//-------------------------------------------------------------------------
	public virtual void Refresh() {
		// Both panels' vertical offsets come from StringTable2.Interpolate, fed the screen factor
		// and two loaded values per panel; the horizontal offset is fixed at −51.
		ol_topPanel.SetOffset(
			new Vector2(
				-51,
				StringTable2.Interpolate(GetScreenFactor(), EmbeddedResourceLoader.GetInt(4901), EmbeddedResourceLoader.GetInt(4905))));
				
		ol_bottomPanel.SetOffset(
			new Vector2(
				-51,
				StringTable2.Interpolate(GetScreenFactor(), EmbeddedResourceLoader.GetInt(4913), EmbeddedResourceLoader.GetInt(4917))));

		var redButel = (ol_buyButton.FindByPath("Text") as JDynamicText);
		var resetCost = GameConfig.GetInstance().GetResetCost();
		// The buy button text shows the reset cost, in one loaded colour when the cost exceeds the
		// balance and in another when it doesn't.
		if (resetCost > PlayerProgress.GetInstance().GetBalance()) {
			redButel.SetBaseColor(new Color(EmbeddedResourceLoader.GetInt(4921), EmbeddedResourceLoader.GetInt(4925), EmbeddedResourceLoader.GetInt(4929)));
		} else{
			redButel.SetBaseColor(new Color(EmbeddedResourceLoader.GetInt(4933), EmbeddedResourceLoader.GetInt(4937), EmbeddedResourceLoader.GetInt(4941)));
		}
		redButel.SetText(resetCost.ToString());
		
		// A fresh, zeroed array drops any counts planned earlier, so each Refresh starts from the
		// stored allocations alone.
		gls_tempItemBuyCount = new int[GameConfig.BuyableItems.Length];
		for (int j = 0; j < gls_tempItemBuyCount.Length; j++) {
			gls_tempItemBuyCount[j] = 0;
		}
		upd_stats();
		SetVisible(true);
	}
	
	//-------------------------------------------------------------------------
	int sts_getConfirmedAP () {
		// Returns free points as level points plus bonus points, minus all stored allocations and
		// all planned counts. Example: 10 level points, 2 bonus, stored {A: 3, B: 1} and planned
		// [1, 0] give 12 − 4 − 1 = 7. A null planned array counts as zero.
		var level				= PlayerProgress.GetInstance().GetAccount().GetLevel();
		var apItems				= PlayerProgress.GetInstance().GetAccount().GetAllocations();
		var accumulatedAP		= GameConfig.GetInstance().GetPointsForLevel(level)
			+ PlayerProgress.GetInstance().GetAccount().GetBonusPoints();
		var sumSpentStoredPrices = 0;
		foreach (string storedItemKey in apItems.Keys) {
			sumSpentStoredPrices += apItems[storedItemKey];
		}
		var sumSpentTempPrices = 0;
		if (gls_tempItemBuyCount != null) {
			for (int j = 0; j < gls_tempItemBuyCount.Length; j++) {
				sumSpentTempPrices += gls_tempItemBuyCount[j];
			}
		}
		return accumulatedAP - sumSpentStoredPrices - sumSpentTempPrices;
	}
	
	//-------------------------------------------------------------------------
	void upd_stats () {
		// Recomputes the same totals as sts_getConfirmedAP and redraws every item text and summary
		// text. It runs after each planned-count change and after each server reply. Per-item
		// texts are redrawn only once gls_tempItemBuyCount exists.
		var level				= PlayerProgress.GetInstance().GetAccount().GetLevel();
		var apItems				= PlayerProgress.GetInstance().GetAccount().GetAllocations();
		var accumulatedAP		= GameConfig.GetInstance().GetPointsForLevel(level)
			+ PlayerProgress.GetInstance().GetAccount().GetBonusPoints();
		var sumSpentStoredPrices = 0;
		foreach (string storedItemKey in apItems.Keys) {
			sumSpentStoredPrices += apItems[storedItemKey];
		}
		var sumSpentTempPrices = 0;
		if (gls_tempItemBuyCount != null) {
			for (int j = 0; j < gls_tempItemBuyCount.Length; j++) {
				sumSpentTempPrices += gls_tempItemBuyCount[j];
				
				var curCount = 0;
				if (apItems.ContainsKey(GameConfig.BuyableItems[j])) {
					curCount = apItems[GameConfig.BuyableItems[j]];
				}
				
				// The shown count is stored plus planned, and the bonus is the item's value per
				// point times that count. For example, stored 2, planned 1 and a value of 0.5 give
				// a count of 3 and a bonus of 1.5.
				var newCount = curCount + gls_tempItemBuyCount[j];
				var maxCount = GameConfig.GetInstance().GetMaxCount(GameConfig.BuyableItems[j]);
				var bonusSum = GameConfig.GetInstance().GetValuePerPoint(GameConfig.BuyableItems[j]) * newCount;

				// Items with planned counts use one set of loaded strings for the new count over
				// the maximum, the planned cost and the bonus. Items without planned counts use
				// another set, plus the SCO string key for the cost.
				if (gls_tempItemBuyCount[j] > 0) {
					ol_iconPanelsLeft[j].SetText(
						SecondaryResourceLoader.GetString(2421) + newCount + SecondaryResourceLoader.GetString(2446) + maxCount);
					ol_iconPanelsCost[j].SetText(
						SecondaryResourceLoader.GetString(2421) + gls_tempItemBuyCount[j] + SecondaryResourceLoader.GetString(882));
					ol_iconPanelsCount[j].SetText(
						SecondaryResourceLoader.GetString(2465) + bonusSum.ToString(SecondaryResourceLoader.GetString(2492)) + SecondaryResourceLoader.GetString(2497));
				} else {
					ol_iconPanelsLeft[j].SetText(
						newCount + SecondaryResourceLoader.GetString(930) + maxCount);
					ol_iconPanelsCost[j].SetStringCode("rGui.ASP.SA.SCOStringKey");
					ol_iconPanelsCount[j].SetText(
						SecondaryResourceLoader.GetString(2516) + bonusSum.ToString(SecondaryResourceLoader.GetString(2492)) + SecondaryResourceLoader.GetString(2519));
				}
			}
		}

		// The reset button is enabled only while some count is planned; the buy button only while
		// some allocation is stored.
		if (sumSpentTempPrices > 0) {
			ol_resetButton.SetEnabled(true);
		} else {
			ol_resetButton.SetEnabled(false);
		}
		
		if (sumSpentStoredPrices > 0) {
			ol_buyButton.SetEnabled(true);
		} else {
			ol_buyButton.SetEnabled(false);
		}
		
		// The account text gets the level plus a loaded offset as its argument.
		ol_accumAP.SetStringCode(
			"rGui.ASP.SA.AAPStringKey",
			new string[] { (level + EmbeddedResourceLoader.GetInt(5033)).ToString() });
		
		var freeAP = accumulatedAP - sumSpentStoredPrices - sumSpentTempPrices;
		
		// When free points are zero or below, the TASO key replaces the free-point count.
		if (freeAP > 0) {
			ol_totalAPSpent.SetStringCode(
				"rGui.ASP.SA.FAPStringKey",
				new string[] { freeAP.ToString() });
		} else {
			ol_totalAPSpent.SetStringCode("rGui.ASP.SA.TASOStringKey");
		}
	}
	
	//-------------------------------------------------------------------------
	internal void SubmitAllocations () {
		DFOverlay.GetInstance().RemoveMessage();
		
		// Only items with a positive planned count go into the request; items left at zero are
		// omitted.
		var itemPrices = new Dictionary<string, int>();
	
		for (int j = 0; j < GameConfig.BuyableItems.Length; j++)
		{
			if (gls_tempItemBuyCount[j] > 0) 
			{	
				itemPrices[GameConfig.BuyableItems[j]] = gls_tempItemBuyCount[j];
			}
		}
		
		// The loading indicator stays up until HandleSubmitResult hides it.
		DFOverlay.GetInstance().ShowLoading();
		
		Coroutine netTransfer = DFNetwork.GetInstance().RequestCountsCoroutine(
			itemPrices,
			DFNetwork.EXCEPTION_YESNO_RESET,
			new ErrorCallback(HandleSubmitResult));
	}
	
	//-------------------------------------------------------------------------
	internal void ResetAllocations () {
		DFOverlay.GetInstance().RemoveMessage();
		
		DFOverlay.GetInstance().ShowLoading();
		
		// Requests a reset of all counts; OnResetResponse hides the loading indicator and handles
		// the reply.
		Coroutine netTransfer = DFNetwork.GetInstance().RequestCountsAllCoroutine(
			DFNetwork.EXCEPTION_YESNO_RESET,
			new ErrorCallback(OnResetResponse));
	}
	
	//-------------------------------------------------------------------------
	internal void OnResetResponse (
		object requestedData,
		int requestResultCode,
		Dictionary<string, object> requestResultData) {
		
		DFOverlay.GetInstance().HideLoading();
		
		// A truthy requestedData or any code other than 200 counts as failure: the resolved
		// message is shown and no local state changes.
		if (RuntimeServices.ToBool(requestedData) || requestResultCode != 200)
		{
			DFOverlay.GetInstance().ShowMessage(
				DFNetwork.GetInstance().ResolveMessage(
					requestedData,
					requestResultData),
				new string[0],
				null);
			return;
		}
		
		// On success, the dictionary from GetAllocations is emptied and the planned counts are
		// zeroed before ApplyUpdate takes the server's data; then the lobby, stats and status are
		// redrawn.
		var apItems = PlayerProgress.GetInstance().GetAccount().GetAllocations();
		apItems.Clear();
		
		for (int j = 0; j < GameConfig.BuyableItems.Length; j++) {
			gls_tempItemBuyCount[j] = 0;
		}
		
		PlayerProgress.GetInstance().ApplyUpdate(requestResultData);
		
		om_master.RefreshLobby();
		
		upd_stats();
		
		DFOverlay.GetInstance().RefreshStatus();
		DFOverlay.GetInstance().ShowMessage(
			SecondaryResourceLoader.GetString(2699),
			new string[0],
			null);
	}
	
	//-------------------------------------------------------------------------
	void HandleSubmitResult (
		object requestedData,
		int requestResultCode,
		Dictionary<string, object> requestResultData) {
		
		DFOverlay.GetInstance().HideLoading();
		
		if (RuntimeServices.ToBool(requestedData) || requestResultCode != 200)
		{
			DFOverlay.GetInstance().ShowMessage(
				DFNetwork.GetInstance().ResolveMessage(
					requestedData,
					requestResultData),
				new string[0],
				null);
			return;
		}

		// Planned counts are zeroed first. The stored allocations are replaced only when the reply
		// holds an ActionPoints dictionary; otherwise the old ones remain.
		for (int j = 0; j < GameConfig.BuyableItems.Length; j++) {					
			gls_tempItemBuyCount[j] = 0;
		}
			
		// update AP Items Map
		if (requestResultData.ContainsKey("ActionPoints"))
		{
			var actionPoints = requestResultData["ActionPoints"] as Dictionary<string, object>;
			if (actionPoints != null)
			{
				var refreshedApItems = new Dictionary<string, int>();
				foreach (string key in actionPoints.Keys)
				{
					// Each value is converted with DefaultOptions.ToInt into a new dictionary,
					// which then replaces the account's allocations as a whole.
					refreshedApItems[key] = DefaultOptions.ToInt(actionPoints[key]);
				}
				PlayerProgress.GetInstance().GetAccount().SetAllocations(refreshedApItems);
			}
		}
		
		upd_stats();
		
		DFOverlay.GetInstance().RefreshStatus();
		DFOverlay.GetInstance().ShowMessage(
			SecondaryResourceLoader.GetString(2766),
			new string[0],
			null);
	}

	
	//-------------------------------------------------------------------------
	void dft_TempCountAdd (int itemButtonIndex, int amount) {
		// Does no range check itself; the plus and minus handlers keep planned counts between zero
		// and the item's maximum minus its stored count.
		gls_tempItemBuyCount[itemButtonIndex] += amount;
		upd_stats();
	}
}
