/*
 * Drives a compact party and shop panel. It swaps between page-browsing modes and priced purchase
 * layouts, and stores the page a player picked in PlayerPrefs. OnInitialize must run first: it
 * looks up every child control once and caches it in fields, and every Show method uses those
 * fields. Each Show method clears leftover state, binds the buttons to the callbacks it was given,
 * loads the saved page for its own key through LoadSavedPage and SetPageIndex, and then positions
 * the panel. The paging buttons, RunPendingAction and the small invoker classes then call back
 * into the stored callbacks when the player clicks.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using Core;
using UnityEngine;

/// <summary>
/// Every control field below is null until OnInitialize has run, so a Show call made before it
/// throws NullReferenceException on the first field it touches.
/// </summary>
[Serializable]
public class DFMiniPartyPanel : JObject
{
	private JObject buttonGroup;
	
	/// <summary>
	/// Portrait slots in display order. SetPageIndex fills slot i from entry i of the current
	/// page's list and refreshes any slot past the end of that list.
	/// </summary>
	private DFHeroPortrait[] portraits;
	
	private DFButton2 previousButton;
	
	private DFButton2 nextButton;
	
	private JDynamicText pageLabel;
	
	private JObject rightEffect;
	
	private JObject leftEffect;
	
	private DFButton2 mainButton;
	
	private JSprite iconSprite;
	
	private JDynamicText titleText;
	
	private JDynamicText subtitleText;
	
	private DFButton2 secondaryButton;
	
	private JDynamicText secondaryButtonText;
	
	private DFButton2 firstOptionButton;
	
	private JDynamicText firstOptionCostText;
	
	private JDynamicText firstOptionLabel;
	
	private DFButton2 secondOptionButton;
	
	private JDynamicText secondOptionCostText;
	
	private DFButton2 thirdOptionButton;
	
	private JDynamicText thirdOptionCostText;
	
	private JDynamicText thirdOptionLabel;
	
	private JObject progressGroup;
	
	private JDynamicText progressText;
	
	/// <summary>
	/// Suffix of the PlayerPrefs key under which the current page is saved. LoadSavedPage sets it
	/// before SetPageIndex writes with it.
	/// </summary>
	private string partyKey;
	
	/// <summary>
	/// Page index that SetPageIndex has wrapped into the range 0 to GameConfig.Mode minus one. The
	/// paging buttons step it and then pass it back through SetPageIndex to wrap it again.
	/// </summary>
	private int currentIndex;
	
	/// <summary>
	/// Callback that RunPendingAction fires. The party and raid modes set it to their confirm
	/// handlers, and every entry mode clears it, so RunPendingAction plays its fallback shake
	/// instead.
	/// </summary>
	private ICallable pendingAction;
	
	/// <summary>
	/// Looks up each child control by its path or child name, and wires the paging buttons to
	/// OnPreviousPage and OnNextPage once, for the life of the panel.
	/// </summary>
	public override void OnInitialize()
	{
		this.portraits = new DFHeroPortrait[EmbeddedResourceLoader.bxn(137444)];
		// Each portrait path is a shared prefix with the slot number joined to its end by
		// RuntimeServices.op_Addition, so the scene's child names must follow that numbering.
		for (int i = EmbeddedResourceLoader.bxn(137448); i < this.portraits.Length; i += EmbeddedResourceLoader.bxn(137452))
		{
			this.portraits[i] = (DFHeroPortrait)this.FindByPath(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(169537), i));
		}
		this.buttonGroup = this.FindChild(SecondaryResourceLoader.bxs(2090));
		this.previousButton = (DFButton2)this.FindByPath(SecondaryResourceLoader.bxs(169602));
		// The same binding method is used throughout to attach a click callback to a DFButton2.
		// Here it attaches the page-stepping handlers.
		this.previousButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.OnPreviousPage));
		this.nextButton = (DFButton2)this.FindByPath(SecondaryResourceLoader.bxs(169643));
		this.nextButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.OnNextPage));
		this.pageLabel = (JDynamicText)this.FindByPath(SecondaryResourceLoader.bxs(169686));
		this.mainButton = (DFButton2)this.FindByPath(SecondaryResourceLoader.bxs(169735));
		this.iconSprite = (JSprite)this.FindByPath(SecondaryResourceLoader.bxs(169758));
		this.titleText = (JDynamicText)this.FindByPath(SecondaryResourceLoader.bxs(169787));
		this.subtitleText = (JDynamicText)this.FindByPath(SecondaryResourceLoader.bxs(169814));
		this.secondaryButton = (DFButton2)this.FindByPath(SecondaryResourceLoader.bxs(169849));
		this.secondaryButtonText = (JDynamicText)this.FindByPath(SecondaryResourceLoader.bxs(169882));
		this.firstOptionButton = (DFButton2)this.FindByPath(SecondaryResourceLoader.bxs(169957));
		// The label and cost texts are found by name inside their own option button. All three
		// cost texts share one child name, and the second option button has no label field.
		this.firstOptionLabel = (JDynamicText)this.firstOptionButton.FindChild(SecondaryResourceLoader.bxs(1927));
		this.firstOptionCostText = (JDynamicText)this.firstOptionButton.FindChild(SecondaryResourceLoader.bxs(169984));
		this.secondOptionButton = (DFButton2)this.FindByPath(SecondaryResourceLoader.bxs(169987));
		this.secondOptionCostText = (JDynamicText)this.secondOptionButton.FindChild(SecondaryResourceLoader.bxs(169984));
		this.thirdOptionButton = (DFButton2)this.FindByPath(SecondaryResourceLoader.bxs(170024));
		this.thirdOptionCostText = (JDynamicText)this.thirdOptionButton.FindChild(SecondaryResourceLoader.bxs(169984));
		this.thirdOptionLabel = (JDynamicText)this.thirdOptionButton.FindChild(SecondaryResourceLoader.bxs(1927));
		this.progressGroup = this.FindByPath(SecondaryResourceLoader.bxs(170067));
		this.progressText = (JDynamicText)this.progressGroup.FindChild(SecondaryResourceLoader.bxs(9791));
		this.rightEffect = this.FindByPath(SecondaryResourceLoader.bxs(170146));
		this.leftEffect = this.FindByPath(SecondaryResourceLoader.bxs(170163));
	}

	/// <summary>
	/// Returns the wrapped index last stored by SetPageIndex, not the raw value a paging step
	/// produced.
	/// </summary>
	public virtual int GetCurrentIndex()
	{
		return this.currentIndex;
	}

	/// <summary>
	/// Shows the panel in party mode and arms OnPartyConfirm as the action for RunPendingAction,
	/// then restores the page saved under this mode's key.
	/// </summary>
	public virtual void ShowPartyMode(string mode)
	{
		// Puts back the controls that ShowLevelUpPanel changes, so a level-up layout does not leak
		// into this mode.
		this.ResetOptionButtons();
		this.mainButton.SetVisible(EmbeddedResourceLoader.bxn(137456) != 0);
		// Passes null where the entry modes pass their onSelect callback.
		this.mainButton.__n1e41fa5a397c649fafed65ef(null);
		this.SetEffectVisible(EmbeddedResourceLoader.bxn(137460) != 0);
		// Effects are cleared before any new shake is added, so repeated Show calls do not stack
		// tweens.
		this.ClearEffects();
		// Only when mode equals this one loaded string does the panel also lay out the paging
		// buttons and play a shake on entry. Any other mode value only moves the panel and sets
		// its visibility.
		if (mode == SecondaryResourceLoader.bxs(110686))
		{
			this.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(137464), EmbeddedResourceLoader.bxn(137468), EmbeddedResourceLoader.bxn(137472), EmbeddedResourceLoader.bxn(137476)));
			this.LayoutPageButtons(new Vector4(EmbeddedResourceLoader.bxn(137480), EmbeddedResourceLoader.bxn(137484), EmbeddedResourceLoader.bxn(137488), EmbeddedResourceLoader.bxn(137492)), new Vector4(EmbeddedResourceLoader.bxn(137496), EmbeddedResourceLoader.bxn(137500), EmbeddedResourceLoader.bxn(137504), EmbeddedResourceLoader.bxn(137508)), EmbeddedResourceLoader.bxn(137512));
			this.SetVisible(EmbeddedResourceLoader.bxn(137516) != 0);
			this.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(137520), EmbeddedResourceLoader.bxn(137524), EmbeddedResourceLoader.bxn(137528), EmbeddedResourceLoader.bxn(137532)), EmbeddedResourceLoader.ste(137536)));
		}
		else
		{
			this.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(137540), EmbeddedResourceLoader.bxn(137544), EmbeddedResourceLoader.bxn(137548), EmbeddedResourceLoader.bxn(137552)));
			this.SetVisible(EmbeddedResourceLoader.bxn(137556) != 0);
		}
		// This delegate is later fired through ICallable.Call by RunPendingAction, which plays the
		// repeated party shake.
		this.pendingAction = new CompilerGenerated.VoidCallback(this.OnPartyConfirm);
		// LoadSavedPage runs last, so the portraits and page label reflect the saved page once the
		// panel is placed.
		this.LoadSavedPage(SecondaryResourceLoader.bxs(170218));
	}

	/// <summary>
	/// Same flow as ShowPartyMode with its own layout values, but it arms OnRaidConfirm and reads
	/// and writes the page under a separate key, so the two modes remember their pages
	/// independently.
	/// </summary>
	public virtual void ShowRaidMode(string mode)
	{
		this.ResetOptionButtons();
		this.mainButton.SetVisible(EmbeddedResourceLoader.bxn(137560) != 0);
		this.mainButton.__n1e41fa5a397c649fafed65ef(null);
		this.SetEffectVisible(EmbeddedResourceLoader.bxn(137564) != 0);
		this.ClearEffects();
		if (mode == SecondaryResourceLoader.bxs(110686))
		{
			this.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(137568), EmbeddedResourceLoader.bxn(137572), EmbeddedResourceLoader.bxn(137576), EmbeddedResourceLoader.bxn(137580)));
			this.LayoutPageButtons(new Vector4(EmbeddedResourceLoader.bxn(137584), EmbeddedResourceLoader.bxn(137588), EmbeddedResourceLoader.bxn(137592), EmbeddedResourceLoader.bxn(137596)), new Vector4(EmbeddedResourceLoader.bxn(137600), EmbeddedResourceLoader.bxn(137604), EmbeddedResourceLoader.bxn(137608), EmbeddedResourceLoader.bxn(137612)), EmbeddedResourceLoader.bxn(137616));
			this.SetVisible(EmbeddedResourceLoader.bxn(137620) != 0);
			this.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(137624), EmbeddedResourceLoader.bxn(137628), EmbeddedResourceLoader.bxn(137632), EmbeddedResourceLoader.bxn(137636)), EmbeddedResourceLoader.ste(137640)));
		}
		else
		{
			this.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(137644), EmbeddedResourceLoader.bxn(137648), EmbeddedResourceLoader.bxn(137652), EmbeddedResourceLoader.bxn(137656)));
			this.SetVisible(EmbeddedResourceLoader.bxn(137660) != 0);
		}
		this.pendingAction = new CompilerGenerated.VoidCallback(this.OnRaidConfirm);
		this.LoadSavedPage(SecondaryResourceLoader.bxs(107698));
	}

	/// <summary>
	/// Entry layout with one clickable main button. onSelect is bound directly to that button, and
	/// pendingAction is cleared, so RunPendingAction falls back to its shake.
	/// </summary>
	public virtual void ShowSelectableEntry(string mode, ICallable onSelect)
	{
		this.ResetOptionButtons();
		this.mainButton.SetVisible(EmbeddedResourceLoader.bxn(137664) != 0);
		this.mainButton.__n1e41fa5a397c649fafed65ef(onSelect);
		this.iconSprite.SetSprite5(SecondaryResourceLoader.bxs(141708));
		this.titleText.SetVisible(EmbeddedResourceLoader.bxn(137668) != 0);
		this.subtitleText.SetStringCode(SecondaryResourceLoader.bxs(170229));
		this.iconSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(137672), EmbeddedResourceLoader.bxn(137676), EmbeddedResourceLoader.bxn(137680)));
		this.iconSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(137684), EmbeddedResourceLoader.bxn(137688)));
		// Clearing pendingAction here is what sends a later RunPendingAction call to its fallback
		// shake instead of a confirm handler.
		this.pendingAction = null;
		this.ClearEffects();
		this.LayoutPageButtons(new Vector4(EmbeddedResourceLoader.bxn(137692), EmbeddedResourceLoader.bxn(137696), EmbeddedResourceLoader.bxn(137700), EmbeddedResourceLoader.bxn(137704)), new Vector4(EmbeddedResourceLoader.bxn(137708), EmbeddedResourceLoader.bxn(137712), EmbeddedResourceLoader.bxn(137716), EmbeddedResourceLoader.bxn(137720)), EmbeddedResourceLoader.bxn(137724));
		this.SetEffectVisible(EmbeddedResourceLoader.bxn(137728) != 0);
		// In the entry modes the saved page is loaded before the final position is set, unlike the
		// party and raid modes.
		this.LoadSavedPage(SecondaryResourceLoader.bxs(6495));
		if (mode == SecondaryResourceLoader.bxs(110686))
		{
			this.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(137732), EmbeddedResourceLoader.ste(137736), EmbeddedResourceLoader.bxn(137740), EmbeddedResourceLoader.bxn(137744)));
			this.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(137748), EmbeddedResourceLoader.ste(137752), EmbeddedResourceLoader.bxn(137756), EmbeddedResourceLoader.bxn(137760)), EmbeddedResourceLoader.ste(137764)));
			this.SetVisible(EmbeddedResourceLoader.bxn(137768) != 0);
		}
		else
		{
			this.SetVisible(EmbeddedResourceLoader.bxn(137772) != 0);
		}
	}

	/// <summary>
	/// Same sequence as ShowSelectableEntry, but with its own icon, subtitle code and saved-page
	/// key.
	/// </summary>
	public virtual void ShowAlternateEntry(string mode, ICallable onSelect)
	{
		this.ResetOptionButtons();
		this.mainButton.SetVisible(EmbeddedResourceLoader.bxn(137776) != 0);
		this.mainButton.__n1e41fa5a397c649fafed65ef(onSelect);
		this.iconSprite.SetSprite5(SecondaryResourceLoader.bxs(170262));
		this.titleText.SetVisible(EmbeddedResourceLoader.bxn(137780) != 0);
		this.subtitleText.SetStringCode(SecondaryResourceLoader.bxs(170289));
		this.iconSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(137784), EmbeddedResourceLoader.bxn(137788), EmbeddedResourceLoader.bxn(137792)));
		this.iconSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(137796), EmbeddedResourceLoader.bxn(137800)));
		this.pendingAction = null;
		this.ClearEffects();
		this.LayoutPageButtons(new Vector4(EmbeddedResourceLoader.bxn(137804), EmbeddedResourceLoader.bxn(137808), EmbeddedResourceLoader.bxn(137812), EmbeddedResourceLoader.bxn(137816)), new Vector4(EmbeddedResourceLoader.bxn(137820), EmbeddedResourceLoader.bxn(137824), EmbeddedResourceLoader.bxn(137828), EmbeddedResourceLoader.bxn(137832)), EmbeddedResourceLoader.bxn(137836));
		this.SetEffectVisible(EmbeddedResourceLoader.bxn(137840) != 0);
		this.LoadSavedPage(SecondaryResourceLoader.bxs(164438));
		if (mode == SecondaryResourceLoader.bxs(110686))
		{
			this.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(137844), EmbeddedResourceLoader.ste(137848), EmbeddedResourceLoader.bxn(137852), EmbeddedResourceLoader.bxn(137856)));
			this.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(137860), EmbeddedResourceLoader.ste(137864), EmbeddedResourceLoader.bxn(137868), EmbeddedResourceLoader.bxn(137872)), EmbeddedResourceLoader.ste(137876)));
			this.SetVisible(EmbeddedResourceLoader.bxn(137880) != 0);
		}
		else
		{
			this.SetVisible(EmbeddedResourceLoader.bxn(137884) != 0);
		}
	}

	/// <summary>
	/// Locked variant: fixed title text and subtitle code, with the main button still bound to
	/// onSelect and the page saved under its own key.
	/// </summary>
	public virtual void ShowLockedEntry(string mode, ICallable onSelect)
	{
		this.ResetOptionButtons();
		this.mainButton.SetVisible(EmbeddedResourceLoader.bxn(137888) != 0);
		this.mainButton.__n1e41fa5a397c649fafed65ef(onSelect);
		this.iconSprite.SetSprite5(SecondaryResourceLoader.bxs(170324));
		this.titleText.SetText(SecondaryResourceLoader.bxs(170353));
		this.iconSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(137892), EmbeddedResourceLoader.bxn(137896), EmbeddedResourceLoader.bxn(137900)));
		this.iconSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(137904), EmbeddedResourceLoader.bxn(137908)));
		this.titleText.SetVisible(EmbeddedResourceLoader.bxn(137912) != 0);
		this.subtitleText.SetStringCode(SecondaryResourceLoader.bxs(170358));
		this.pendingAction = null;
		this.LoadSavedPage(SecondaryResourceLoader.bxs(7090));
		this.ClearEffects();
		this.LayoutPageButtons(new Vector4(EmbeddedResourceLoader.bxn(137916), EmbeddedResourceLoader.bxn(137920), EmbeddedResourceLoader.bxn(137924), EmbeddedResourceLoader.bxn(137928)), new Vector4(EmbeddedResourceLoader.bxn(137932), EmbeddedResourceLoader.bxn(137936), EmbeddedResourceLoader.bxn(137940), EmbeddedResourceLoader.bxn(137944)), EmbeddedResourceLoader.bxn(137948));
		this.SetEffectVisible(EmbeddedResourceLoader.bxn(137952) != 0);
		if (mode == SecondaryResourceLoader.bxs(110686))
		{
			this.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(137956), EmbeddedResourceLoader.ste(137960), EmbeddedResourceLoader.bxn(137964), EmbeddedResourceLoader.bxn(137968)));
			this.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(137972), EmbeddedResourceLoader.ste(137976), EmbeddedResourceLoader.bxn(137980), EmbeddedResourceLoader.bxn(137984)), EmbeddedResourceLoader.ste(137988)));
			this.SetVisible(EmbeddedResourceLoader.bxn(137992) != 0);
		}
		else
		{
			this.SetVisible(EmbeddedResourceLoader.bxn(137996) != 0);
		}
	}

	/// <summary>
	/// Two-button layout for an item identified by itemKey. How much of the item the player holds
	/// decides which of the two buttons carries onSelect.
	/// </summary>
	public virtual void ShowCountedEntry(string mode, ICallable onSelect, string itemKey)
	{
		this.ResetOptionButtons();
		this.iconSprite.SetSprite5(SecondaryResourceLoader.bxs(170397));
		this.titleText.SetText(SecondaryResourceLoader.bxs(170353));
		this.iconSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(138000), EmbeddedResourceLoader.bxn(138004), EmbeddedResourceLoader.bxn(138008)));
		this.iconSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(138012), EmbeddedResourceLoader.bxn(138016)));
		// Both buttons are moved after ResetOptionButtons reset the main button's position, so
		// they sit side by side for this mode only.
		this.mainButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(138020), EmbeddedResourceLoader.bxn(138024), EmbeddedResourceLoader.bxn(138028), EmbeddedResourceLoader.bxn(138032)));
		this.secondaryButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(138036), EmbeddedResourceLoader.bxn(138040), EmbeddedResourceLoader.bxn(138044), EmbeddedResourceLoader.bxn(138048)));
		this.titleText.SetVisible(EmbeddedResourceLoader.bxn(138052) != 0);
		this.subtitleText.SetStringCode(SecondaryResourceLoader.bxs(170358));
		// The number on the secondary button comes from GameConfig for itemKey, converted with
		// ToString. It is the configured figure, not what the player holds.
		this.secondaryButtonText.SetText(GameConfig.rkb().__n5d9ae980408df9325fbc46da(itemKey).ToString());
		this.mainButton.SetVisible(EmbeddedResourceLoader.bxn(138056) != 0);
		this.secondaryButton.SetVisible(EmbeddedResourceLoader.bxn(138060) != 0);
		// When the player's held amount for itemKey is above the loaded threshold, onSelect goes
		// to the main button; otherwise it goes to the secondary button. Each branch also sets
		// both buttons' enabled flags.
		if (PlayerProgress.mbt().__ncf9727309c457cc9ea76b82f(itemKey) > EmbeddedResourceLoader.bxn(138064))
		{
			this.mainButton.SetEnabled(EmbeddedResourceLoader.bxn(138068) != 0);
			this.secondaryButton.SetEnabled(EmbeddedResourceLoader.bxn(138072) != 0);
			this.mainButton.__n1e41fa5a397c649fafed65ef(onSelect);
		}
		else
		{
			this.mainButton.SetEnabled(EmbeddedResourceLoader.bxn(138076) != 0);
			this.secondaryButton.SetEnabled(EmbeddedResourceLoader.bxn(138080) != 0);
			this.secondaryButton.__n1e41fa5a397c649fafed65ef(onSelect);
		}
		this.pendingAction = null;
		this.LoadSavedPage(SecondaryResourceLoader.bxs(170424));
		this.ClearEffects();
		this.LayoutPageButtons(new Vector4(EmbeddedResourceLoader.bxn(138084), EmbeddedResourceLoader.bxn(138088), EmbeddedResourceLoader.bxn(138092), EmbeddedResourceLoader.bxn(138096)), new Vector4(EmbeddedResourceLoader.bxn(138100), EmbeddedResourceLoader.bxn(138104), EmbeddedResourceLoader.bxn(138108), EmbeddedResourceLoader.bxn(138112)), EmbeddedResourceLoader.bxn(138116));
		this.SetEffectVisible(EmbeddedResourceLoader.bxn(138120) != 0);
		if (mode == SecondaryResourceLoader.bxs(110686))
		{
			this.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(138124), EmbeddedResourceLoader.ste(138128), EmbeddedResourceLoader.bxn(138132), EmbeddedResourceLoader.bxn(138136)));
			this.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(138140), EmbeddedResourceLoader.ste(138144), EmbeddedResourceLoader.bxn(138148), EmbeddedResourceLoader.bxn(138152)), EmbeddedResourceLoader.ste(138156)));
			this.SetVisible(EmbeddedResourceLoader.bxn(138160) != 0);
		}
		else
		{
			this.SetVisible(EmbeddedResourceLoader.bxn(138164) != 0);
		}
	}

	public virtual void ShowSimpleEntry(string mode, ICallable onSelect)
	{
		this.ResetOptionButtons();
		this.iconSprite.SetSprite5(SecondaryResourceLoader.bxs(170435));
		this.titleText.SetText(SecondaryResourceLoader.bxs(170353));
		this.iconSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(138168), EmbeddedResourceLoader.bxn(138172), EmbeddedResourceLoader.bxn(138176)));
		this.iconSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(138180), EmbeddedResourceLoader.bxn(138184)));
		this.titleText.SetVisible(EmbeddedResourceLoader.bxn(138188) != 0);
		this.subtitleText.SetStringCode(SecondaryResourceLoader.bxs(170358));
		this.mainButton.SetVisible(EmbeddedResourceLoader.bxn(138192) != 0);
		this.mainButton.__n1e41fa5a397c649fafed65ef(onSelect);
		this.pendingAction = null;
		this.LoadSavedPage(SecondaryResourceLoader.bxs(10274));
		this.ClearEffects();
		this.LayoutPageButtons(new Vector4(EmbeddedResourceLoader.bxn(138196), EmbeddedResourceLoader.bxn(138200), EmbeddedResourceLoader.bxn(138204), EmbeddedResourceLoader.bxn(138208)), new Vector4(EmbeddedResourceLoader.bxn(138212), EmbeddedResourceLoader.bxn(138216), EmbeddedResourceLoader.bxn(138220), EmbeddedResourceLoader.bxn(138224)), EmbeddedResourceLoader.bxn(138228));
		this.SetEffectVisible(EmbeddedResourceLoader.bxn(138232) != 0);
		if (mode == SecondaryResourceLoader.bxs(110686))
		{
			this.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(138236), EmbeddedResourceLoader.ste(138240), EmbeddedResourceLoader.bxn(138244), EmbeddedResourceLoader.bxn(138248)));
			this.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(138252), EmbeddedResourceLoader.ste(138256), EmbeddedResourceLoader.bxn(138260), EmbeddedResourceLoader.bxn(138264)), EmbeddedResourceLoader.ste(138268)));
			this.SetVisible(EmbeddedResourceLoader.bxn(138272) != 0);
		}
		else
		{
			this.SetVisible(EmbeddedResourceLoader.bxn(138276) != 0);
		}
	}

	/// <summary>
	/// Priced layout with three options, a progress line and an optional intro shake. onBuy is
	/// bound directly to the second option, while onUpgrade and onLevelUp are wrapped so that they
	/// receive the clamped level when clicked.
	/// </summary>
	public virtual void ShowLevelUpPanel(int price, int count, int level, string mode, ICallable onSelect, ICallable onUpgrade, ICallable onBuy, ICallable onLevelUp)
	{
		// One context object is shared by the upgrade and level-up invokers made in this call, so
		// both see the same clamped Level.
		DFMiniPartyPanel.UpgradeContext context = new DFMiniPartyPanel.UpgradeContext();
		context.Level = level;
		context.OnUpgrade = onUpgrade;
		context.OnLevelUp = onLevelUp;
		this.mainButton.SetVisible(EmbeddedResourceLoader.bxn(138280) != 0);
		this.mainButton.SetEnabled(EmbeddedResourceLoader.bxn(138284) != 0);
		this.secondaryButton.SetVisible(EmbeddedResourceLoader.bxn(138288) != 0);
		this.mainButton.__n1e41fa5a397c649fafed65ef(onSelect);
		this.SetEffectVisible(EmbeddedResourceLoader.bxn(138292) != 0);
		// A level below the loaded floor is replaced by one loaded value, and an exact zero that
		// passes that test is replaced by another. The clamped value is then used for the cost
		// multipliers, the labels and the callback argument.
		if (context.Level < EmbeddedResourceLoader.bxn(138296))
		{
			context.Level = EmbeddedResourceLoader.bxn(138300);
		}
		else if (context.Level == 0)
		{
			context.Level = EmbeddedResourceLoader.bxn(138304);
		}
		this.iconSprite.SetSprite5(SecondaryResourceLoader.bxs(111313));
		// The base cost is price times count minus the progress value from PlayerProgress. For
		// example, price 10, count 3 and a progress value of 5 give 25. Int arithmetic is
		// unchecked here, so very large inputs wrap around.
		this.titleText.SetText(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(95472), price * count - PlayerProgress.mbt().__n7b04aa5d13ef647e8dc57637()));
		this.iconSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(138308), EmbeddedResourceLoader.bxn(138312), EmbeddedResourceLoader.bxn(138316)));
		this.iconSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(138320), EmbeddedResourceLoader.bxn(138324)));
		this.titleText.SetVisible(EmbeddedResourceLoader.bxn(138328) != 0);
		this.subtitleText.SetStringCode(SecondaryResourceLoader.bxs(170466));
		this.mainButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(138332), EmbeddedResourceLoader.bxn(138336), EmbeddedResourceLoader.bxn(138340), EmbeddedResourceLoader.bxn(138344)));
		this.firstOptionButton.SetVisible(EmbeddedResourceLoader.bxn(138348) != 0);
		// The first option shows the base cost times Level. With the numbers above and Level 4,
		// that is 25 times 4, which is 100.
		this.firstOptionCostText.SetText(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(95472), (price * count - PlayerProgress.mbt().__n7b04aa5d13ef647e8dc57637()) * context.Level));
		// The invoker reads Context.Level only when clicked and passes it to onUpgrade as the call
		// argument.
		this.firstOptionButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.DelegateAdapter(new DFMiniPartyPanel.UpgradeInvoker(context).InvokeUpgrade));
		this.secondOptionButton.SetVisible(EmbeddedResourceLoader.bxn(138352) != 0);
		// The second option shows the bare unit price. The third option shows price times Level,
		// which is 40 for price 10 and Level 4.
		this.secondOptionCostText.SetText(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(95472), price));
		this.secondOptionButton.__n1e41fa5a397c649fafed65ef(onBuy);
		this.thirdOptionButton.SetVisible(EmbeddedResourceLoader.bxn(138356) != 0);
		this.thirdOptionCostText.SetText(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(95472), price * context.Level));
		this.thirdOptionButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.DelegateAdapter(new DFMiniPartyPanel.LevelUpInvoker(context).InvokeLevelUp));
		// At the one loaded level value, both labels show a fixed string code. Otherwise they show
		// a formatted code that takes the level as its single argument.
		if (context.Level == EmbeddedResourceLoader.bxn(138360))
		{
			this.firstOptionLabel.SetStringCode(SecondaryResourceLoader.bxs(170503));
			this.thirdOptionLabel.SetStringCode(SecondaryResourceLoader.bxs(170503));
		}
		else
		{
			string[] firstArgs = new string[EmbeddedResourceLoader.bxn(138364)];
			firstArgs[EmbeddedResourceLoader.bxn(138368)] = context.Level.ToString();
			this.firstOptionLabel.SetStringCode(SecondaryResourceLoader.bxs(170546), firstArgs);
			string[] thirdArgs = new string[EmbeddedResourceLoader.bxn(138372)];
			thirdArgs[EmbeddedResourceLoader.bxn(138376)] = context.Level.ToString();
			this.thirdOptionLabel.SetStringCode(SecondaryResourceLoader.bxs(170546), thirdArgs);
		}
		// This mode turns on the progress group and resizes leftEffect. ResetOptionButtons
		// reapplies fixed values to these same controls in the other modes.
		this.progressGroup.SetVisible(EmbeddedResourceLoader.bxn(138380) != 0);
		this.leftEffect.SetSize(new Vector4(EmbeddedResourceLoader.bxn(138384), EmbeddedResourceLoader.bxn(138388), EmbeddedResourceLoader.bxn(138392), EmbeddedResourceLoader.bxn(138396)));
		this.RefreshProgressText();
		this.pendingAction = null;
		this.LoadSavedPage(SecondaryResourceLoader.bxs(170587));
		this.ClearEffects();
		this.LayoutPageButtons(new Vector4(EmbeddedResourceLoader.bxn(138400), EmbeddedResourceLoader.bxn(138404), EmbeddedResourceLoader.bxn(138408), EmbeddedResourceLoader.bxn(138412)), new Vector4(EmbeddedResourceLoader.bxn(138416), EmbeddedResourceLoader.bxn(138420), EmbeddedResourceLoader.bxn(138424), EmbeddedResourceLoader.bxn(138428)), EmbeddedResourceLoader.bxn(138432));
		if (mode == SecondaryResourceLoader.bxs(110686))
		{
			// The vertical offset is derived from buttonGroup's y, negated and divided by a loaded
			// value. It is read only after LayoutPageButtons has updated buttonGroup in this call,
			// so that order must stay.
			this.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(138436), EmbeddedResourceLoader.ste(138440), EmbeddedResourceLoader.bxn(138444), -this.buttonGroup.__n7eddc22b5fb2e3edcb7fbd4f().y / EmbeddedResourceLoader.ste(138448)));
			this.SetEffectVisible(EmbeddedResourceLoader.bxn(138452) != 0);
			this.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(138456), EmbeddedResourceLoader.ste(138460), EmbeddedResourceLoader.bxn(138464), -this.buttonGroup.__n7eddc22b5fb2e3edcb7fbd4f().y / EmbeddedResourceLoader.ste(138468)), EmbeddedResourceLoader.ste(138472)));
			this.SetVisible(EmbeddedResourceLoader.bxn(138476) != 0);
		}
		else
		{
			this.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(138480), EmbeddedResourceLoader.ste(138484), EmbeddedResourceLoader.bxn(138488), -this.buttonGroup.__n7eddc22b5fb2e3edcb7fbd4f().y / EmbeddedResourceLoader.ste(138492)));
			this.SetVisible(EmbeddedResourceLoader.bxn(138496) != 0);
		}
	}

	/// <summary>
	/// Same pricing scheme as ShowLevelUpPanel, but driven by quantity through a BuyContext. The
	/// second option button is bound directly to onSecondOption, and onBuy and onBuyUpgrade receive
	/// the clamped quantity when clicked.
	/// </summary>
	public virtual void ShowBuyPanel(int price, int count, int quantity, string mode, ICallable onSelect, ICallable onBuy, ICallable onSecondOption, ICallable onBuyUpgrade)
	{
		DFMiniPartyPanel.BuyContext context = new DFMiniPartyPanel.BuyContext();
		context.Quantity = quantity;
		context.OnBuy = onBuy;
		context.OnBuyUpgrade = onBuyUpgrade;
		// Quantity is clamped exactly as ShowLevelUpPanel clamps level: values below a loaded
		// floor are replaced, and an exact zero that passes that test is replaced by a second
		// loaded value.
		if (context.Quantity < EmbeddedResourceLoader.bxn(138500))
		{
			context.Quantity = EmbeddedResourceLoader.bxn(138504);
		}
		else if (context.Quantity == 0)
		{
			context.Quantity = EmbeddedResourceLoader.bxn(138508);
		}
		this.iconSprite.SetSprite5(SecondaryResourceLoader.bxs(111313));
		this.titleText.SetText(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(95472), price * count - PlayerProgress.mbt().__n7b04aa5d13ef647e8dc57637()));
		this.iconSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(138512), EmbeddedResourceLoader.bxn(138516), EmbeddedResourceLoader.bxn(138520)));
		this.iconSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(138524), EmbeddedResourceLoader.bxn(138528)));
		this.titleText.SetVisible(EmbeddedResourceLoader.bxn(138532) != 0);
		this.subtitleText.SetStringCode(SecondaryResourceLoader.bxs(170466));
		this.mainButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(138536), EmbeddedResourceLoader.bxn(138540), EmbeddedResourceLoader.bxn(138544), EmbeddedResourceLoader.bxn(138548)));
		this.firstOptionButton.SetVisible(EmbeddedResourceLoader.bxn(138552) != 0);
		// The first option shows the base cost, price times count minus the progress value,
		// multiplied by Quantity. The third option shows price times Quantity.
		this.firstOptionCostText.SetText(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(95472), (price * count - PlayerProgress.mbt().__n7b04aa5d13ef647e8dc57637()) * context.Quantity));
		// BuyInvoker and BuyUpgradeInvoker share this context, so both pass the same clamped
		// Quantity.
		this.firstOptionButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.DelegateAdapter(new DFMiniPartyPanel.BuyInvoker(context).InvokeBuy));
		this.secondOptionButton.SetVisible(EmbeddedResourceLoader.bxn(138556) != 0);
		this.secondOptionCostText.SetText(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(95472), price));
		this.secondOptionButton.__n1e41fa5a397c649fafed65ef(onSecondOption);
		this.thirdOptionButton.SetVisible(EmbeddedResourceLoader.bxn(138560) != 0);
		this.thirdOptionCostText.SetText(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(95472), price * context.Quantity));
		this.thirdOptionButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.DelegateAdapter(new DFMiniPartyPanel.BuyUpgradeInvoker(context).InvokeBuyUpgrade));
		if (context.Quantity == EmbeddedResourceLoader.bxn(138564))
		{
			this.firstOptionLabel.SetStringCode(SecondaryResourceLoader.bxs(170503));
			this.thirdOptionLabel.SetStringCode(SecondaryResourceLoader.bxs(170503));
		}
		else
		{
			string[] firstArgs = new string[EmbeddedResourceLoader.bxn(138568)];
			firstArgs[EmbeddedResourceLoader.bxn(138572)] = context.Quantity.ToString();
			this.firstOptionLabel.SetStringCode(SecondaryResourceLoader.bxs(170546), firstArgs);
			string[] thirdArgs = new string[EmbeddedResourceLoader.bxn(138576)];
			thirdArgs[EmbeddedResourceLoader.bxn(138580)] = context.Quantity.ToString();
			this.thirdOptionLabel.SetStringCode(SecondaryResourceLoader.bxs(170546), thirdArgs);
		}
	}


	/// <summary>
	/// Kept as an entry point for callers. It only rebuilds the progress line.
	/// </summary>
	public virtual void RefreshParty() { RefreshProgressText(); }

	public virtual void RefreshProgressText()
	{
		// The progress line is the PlayerProgress value, a separator string and the GameConfig
		// value, joined by RuntimeServices.op_Addition. Both values are read fresh on each call.
		this.progressText.SetText(RuntimeServices.op_Addition(RuntimeServices.op_Addition(PlayerProgress.mbt().__n7c755af07bf07d49e6e2361b(), SecondaryResourceLoader.bxs(930)), GameConfig.rkb().__nc9fa0f374b0817113c811bd1()));
	}

	/// <summary>
	/// Dispatches on mode after clearing effects. One loaded mode value fires pendingAction, or,
	/// when no action is armed, plays a repeated shake; any other mode only sets the panel's
	/// visibility.
	/// </summary>
	public virtual void RunPendingAction(string mode)
	{
		this.ClearEffects();
		if (mode == SecondaryResourceLoader.bxs(18119))
		{
			if (this.pendingAction != null)
			{
				// The argument array has a loaded length. OnPartyConfirm and OnRaidConfirm take no
				// parameters, so they are the expected targets here.
				this.pendingAction.Call(new object[EmbeddedResourceLoader.bxn(138584)]);
			}
			else
			{
				// Fallback shake for the entry modes, which leave pendingAction null. Its offset
				// comes from buttonGroup's y, as in ShowLevelUpPanel.
				this.AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(138588), EmbeddedResourceLoader.ste(138592), EmbeddedResourceLoader.bxn(138596), -this.buttonGroup.__n7eddc22b5fb2e3edcb7fbd4f().y / EmbeddedResourceLoader.ste(138600)), EmbeddedResourceLoader.ste(138604)), EmbeddedResourceLoader.bxn(138608), EmbeddedResourceLoader.bxn(138612) != 0);
			}
		}
		else
		{
			this.SetVisible(EmbeddedResourceLoader.bxn(138616) != 0);
		}
	}

	/// <summary>
	/// Restores the page saved for key and shows it. partyKey must be set first, because
	/// SetPageIndex builds the PlayerPrefs key from it when it saves the page back.
	/// </summary>
	private void LoadSavedPage(string key)
	{
		this.partyKey = key;
		if (!string.IsNullOrEmpty(key))
		{
			// With a null or empty key, nothing is read and currentIndex keeps the value from the
			// previous mode.
			this.currentIndex = PlayerPrefs.GetInt(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(170608), key), EmbeddedResourceLoader.bxn(138620));
		}
		// When the PlayerProgress check for this loaded key fails, the saved page is ignored and a
		// fixed index is used, matching the gate that blocks the paging buttons.
		if (!PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(SecondaryResourceLoader.bxs(170633)))
		{
			this.currentIndex = EmbeddedResourceLoader.bxn(138624);
		}
		this.SetPageIndex(this.currentIndex);
	}

	/// <summary>
	/// Resets the option buttons, progress group, secondary button, leftEffect size and main button
	/// position and state that the priced layouts change. It runs first in most Show methods.
	/// </summary>
	private void ResetOptionButtons()
	{
		this.mainButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(138628), EmbeddedResourceLoader.bxn(138632), EmbeddedResourceLoader.bxn(138636), EmbeddedResourceLoader.bxn(138640)));
		this.secondOptionButton.SetVisible(EmbeddedResourceLoader.bxn(138644) != 0);
		this.firstOptionButton.SetVisible(EmbeddedResourceLoader.bxn(138648) != 0);
		this.thirdOptionButton.SetVisible(EmbeddedResourceLoader.bxn(138652) != 0);
		this.progressGroup.SetVisible(EmbeddedResourceLoader.bxn(138656) != 0);
		this.secondaryButton.SetVisible(EmbeddedResourceLoader.bxn(138660) != 0);
		this.leftEffect.SetSize(new Vector4(EmbeddedResourceLoader.bxn(138664), EmbeddedResourceLoader.bxn(138668), EmbeddedResourceLoader.bxn(138672), EmbeddedResourceLoader.bxn(138676)));
		this.mainButton.SetEnabled(EmbeddedResourceLoader.bxn(138680) != 0);
	}

	/// <summary>
	/// Reads the same prefix-plus-key PlayerPrefs entry that SetPageIndex writes, so it returns the
	/// page last saved for that key, or the loaded default when none exists.
	/// </summary>
	public virtual int GetSavedValue(string key)
	{
		return PlayerPrefs.GetInt(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(170608), key), EmbeddedResourceLoader.bxn(138684));
	}

	/// <summary>
	/// Builds the page text from the localized format string for the same code that SetPageIndex
	/// uses. The index is offset by a loaded value and fills placeholder {0}. No control is
	/// changed.
	/// </summary>
	public virtual string FormatPageLabel(int index)
	{
		string text = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(170660));
		object[] array = new object[EmbeddedResourceLoader.bxn(138688)];
		array[EmbeddedResourceLoader.bxn(138692)] = (index + EmbeddedResourceLoader.bxn(138696)).ToString();
		return string.Format(text, array);
	}

	/// <summary>
	/// Wraps the index, updates the page label, saves the page and refills the portraits. Every
	/// page change goes through here.
	/// </summary>
	public virtual void SetPageIndex(int index)
	{
		this.currentIndex = index;
		// C# % keeps the sign of the dividend. With Mode 5, an index of 7 becomes 2, but -1 stays
		// -1, so the next branch adds Mode to give 4. If GameConfig.Mode is zero, this line throws
		// DivideByZeroException.
		this.currentIndex %= GameConfig.Mode;
		if (this.currentIndex < EmbeddedResourceLoader.bxn(138700))
		{
			this.currentIndex += GameConfig.Mode;
		}
		// Pages at or past Mode minus a loaded offset use a separate label code with no arguments.
		// Earlier pages show their number.
		if (this.currentIndex >= GameConfig.Mode - EmbeddedResourceLoader.bxn(138704))
		{
			this.pageLabel.SetStringCode(SecondaryResourceLoader.bxs(170695));
		}
		else
		{
			string[] args = new string[EmbeddedResourceLoader.bxn(138708)];
			args[EmbeddedResourceLoader.bxn(138712)] = (this.currentIndex + EmbeddedResourceLoader.bxn(138716)).ToString();
			this.pageLabel.SetStringCode(SecondaryResourceLoader.bxs(170660), args);
		}
		// The wrapped index is written and flushed with PlayerPrefs.Save on every change, so the
		// chosen page survives a restart.
		PlayerPrefs.SetInt(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(170608), this.partyKey), this.currentIndex);
		PlayerPrefs.Save();
		TutorialTrack track = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb();
		// The TutorialTrack returns a list of ids for this page. A null list, or one shorter than
		// the portrait array, leaves the remaining slots to RefreshVisuals.
		System.Collections.Generic.List<int> list = track.__n426e75c2b5c719ae46005abc(this.currentIndex);
		for (int i = EmbeddedResourceLoader.bxn(138720); i < this.portraits.Length; i += EmbeddedResourceLoader.bxn(138724))
		{
			// The null check comes first, so a null list never has its Count read.
			if (list != null && list.Count > i)
			{
				// Each id is resolved through the track into the value handed to the portrait.
				this.portraits[i].SetPortrait(track.__n9d1e0e2d9459d06523ad13e2(list[i]));
			}
			else
			{
				this.portraits[i].RefreshVisuals();
			}
		}
	}

	/// <summary>
	/// When the PlayerProgress check fails, it shows an overlay message for the same key and leaves
	/// the page unchanged.
	/// </summary>
	private void OnPreviousPage()
	{
		if (!PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(SecondaryResourceLoader.bxs(170633)))
		{
			DFOverlay.GetInstance().ShowResourceMessage(SecondaryResourceLoader.bxs(170633));
			return;
		}
		// The step may leave the valid range, for example -1 on page 0. SetPageIndex wraps it
		// back.
		this.currentIndex -= EmbeddedResourceLoader.bxn(138728);
		this.SetPageIndex(this.currentIndex);
	}

	/// <summary>
	/// Mirror of OnPreviousPage, with the same gate and message and a forward step that
	/// SetPageIndex wraps at GameConfig.Mode.
	/// </summary>
	private void OnNextPage()
	{
		if (!PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(SecondaryResourceLoader.bxs(170633)))
		{
			DFOverlay.GetInstance().ShowResourceMessage(SecondaryResourceLoader.bxs(170633));
			return;
		}
		this.currentIndex += EmbeddedResourceLoader.bxn(138732);
		this.SetPageIndex(this.currentIndex);
	}

	/// <summary>
	/// Only rightEffect is toggled here. leftEffect is only ever resized, by ResetOptionButtons and
	/// ShowLevelUpPanel.
	/// </summary>
	private void SetEffectVisible(bool visible)
	{
		this.rightEffect.SetVisible(visible);
	}

	/// <summary>
	/// buttonWidth becomes the x offset of the previous button, the next button and the page label,
	/// and each y comes from its own loaded value. Group position and size are applied first.
	/// </summary>
	private void LayoutPageButtons(Vector4 position, Vector4 size, float buttonWidth)
	{
		this.buttonGroup.SetPosition(position);
		this.buttonGroup.SetSize(size);
		this.previousButton.SetOffset(new Vector2(buttonWidth, EmbeddedResourceLoader.bxn(138736)));
		this.nextButton.SetOffset(new Vector2(buttonWidth, EmbeddedResourceLoader.bxn(138740)));
		this.pageLabel.SetOffset(new Vector2(buttonWidth, EmbeddedResourceLoader.bxn(138744)));
	}

	/// <summary>
	/// Armed by ShowPartyMode and fired through RunPendingAction. It replaces all current effects
	/// with a repeating shake.
	/// </summary>
	internal void OnPartyConfirm()
	{
		this.ClearEffects();
		this.AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(138748), EmbeddedResourceLoader.bxn(138752), EmbeddedResourceLoader.bxn(138756), EmbeddedResourceLoader.bxn(138760)), EmbeddedResourceLoader.ste(138764)), EmbeddedResourceLoader.bxn(138768), EmbeddedResourceLoader.bxn(138772) != 0);
	}

	/// <summary>
	/// Raid counterpart of OnPartyConfirm, with its own shake values and repeat setting.
	/// </summary>
	internal void OnRaidConfirm()
	{
		this.ClearEffects();
		this.AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(138776), EmbeddedResourceLoader.bxn(138780), EmbeddedResourceLoader.bxn(138784), EmbeddedResourceLoader.bxn(138788)), EmbeddedResourceLoader.ste(138792)), EmbeddedResourceLoader.bxn(138796), EmbeddedResourceLoader.bxn(138800) != 0);
	}

	/// <summary>
	/// Holds the values one ShowLevelUpPanel call captures. Level is already clamped before either
	/// invoker reads it.
	/// </summary>
	[Serializable]
	internal sealed class UpgradeContext
	{
		internal int Level;
		
		internal ICallable OnUpgrade;
		
		internal ICallable OnLevelUp;
		
		public UpgradeContext()
		{
		}
	}

	/// <summary>
	/// Holds the values one ShowBuyPanel call captures for BuyInvoker and BuyUpgradeInvoker.
	/// Quantity is already clamped.
	/// </summary>
	[Serializable]
	internal sealed class BuyContext
	{
		internal int Quantity;
		
		internal ICallable OnBuy;
		
		internal ICallable OnBuyUpgrade;
		
		public BuyContext()
		{
		}
	}

	/// <summary>
	/// Adapts the stored upgrade callback to the parameterless form that DelegateAdapter needs,
	/// supplying Level at click time.
	/// </summary>
	[Serializable]
	internal sealed class UpgradeInvoker
	{
		internal DFMiniPartyPanel.UpgradeContext Context;
		
		public UpgradeInvoker(DFMiniPartyPanel.UpgradeContext context)
		{
			this.Context = context;
		}
		
		[DuckTypedAttribute]
		public object InvokeUpgrade()
		{
			// If no upgrade callback was passed in, callable is null and the click throws
			// NullReferenceException. Whatever Call returns is passed back unchanged.
			ICallable callable = this.Context.OnUpgrade;
			object[] args = new object[EmbeddedResourceLoader.bxn(138804)];
			args[EmbeddedResourceLoader.bxn(138808)] = this.Context.Level;
			return callable.Call(args);
		}
	}

	/// <summary>
	/// Same shape as UpgradeInvoker, but it forwards the shared Level to OnLevelUp, for the third
	/// option button.
	/// </summary>
	[Serializable]
	internal sealed class LevelUpInvoker
	{
		internal DFMiniPartyPanel.UpgradeContext Context;
		
		public LevelUpInvoker(DFMiniPartyPanel.UpgradeContext context)
		{
			this.Context = context;
		}
		
		[DuckTypedAttribute]
		public object InvokeLevelUp()
		{
			ICallable callable = this.Context.OnLevelUp;
			object[] args = new object[EmbeddedResourceLoader.bxn(138812)];
			args[EmbeddedResourceLoader.bxn(138816)] = this.Context.Level;
			return callable.Call(args);
		}
	}

	/// <summary>
	/// Forwards the clamped Quantity to OnBuy when the first option button is clicked.
	/// </summary>
	[Serializable]
	internal sealed class BuyInvoker
	{
		internal DFMiniPartyPanel.BuyContext Context;
		
		public BuyInvoker(DFMiniPartyPanel.BuyContext context)
		{
			this.Context = context;
		}
		
		[DuckTypedAttribute]
		public object InvokeBuy()
		{
			ICallable callable = this.Context.OnBuy;
			object[] args = new object[EmbeddedResourceLoader.bxn(138820)];
			args[EmbeddedResourceLoader.bxn(138824)] = this.Context.Quantity;
			return callable.Call(args);
		}
	}

	/// <summary>
	/// Forwards the clamped Quantity to OnBuyUpgrade when the third option button is clicked.
	/// </summary>
	[Serializable]
	internal sealed class BuyUpgradeInvoker
	{
		internal DFMiniPartyPanel.BuyContext Context;
		
		public BuyUpgradeInvoker(DFMiniPartyPanel.BuyContext context)
		{
			this.Context = context;
		}
		
		[DuckTypedAttribute]
		public object InvokeBuyUpgrade()
		{
			ICallable callable = this.Context.OnBuyUpgrade;
			object[] args = new object[EmbeddedResourceLoader.bxn(138828)];
			args[EmbeddedResourceLoader.bxn(138832)] = this.Context.Quantity;
			return callable.Call(args);
		}
	}
}
