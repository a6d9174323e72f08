/// <summary>
/// Drives a two-panel detail view for one StepTarget. The main panel shows its name and stats and
/// holds upgrade, delete and move buttons; the side panel previews the next step with an upgrade or
/// sell action. OnInitialize caches the widgets, SetLobby supplies the lobby, and Show or the
/// coroutines set the shared soul field that nearly every method reads. Each action runs a confirm
/// popup, a loading overlay and a DFNetwork request. Its callback applies the returned data to
/// PlayerProgress, refreshes the lobby and redraws the panels, and nested handler classes carry
/// per-request state into those callbacks.
/// </summary>
[System.Serializable]
public class DFSoulDetailPanel : JObject
{
	/// <summary>
	/// The StepTarget on display. It is assigned by SetSoul and replaced by the coroutines after a
	/// server update. Refresh, UpdateSidePanel and every confirm or request method dereference it,
	/// so Show must have run first.
	/// </summary>
	private Core.StepTarget soul;

	/// <summary>
	/// Supplied through SetLobby. OpenSidePanel, the request methods and the result handlers call
	/// into it without a null check, so it must be set before any of them runs.
	/// </summary>
	private DFLobbyMaster lobby;

	private JObject mainPanel;

	private JObject mainContent;

	private DFMonsterSoulStat mainStat;

	private JDynamicText mainNameText;

	private DFMonsterSoul mainSoulView;

	private DFButton2 upgradeButton;

	private JDynamicText upgradeButtonText;

	private DFButton2 deleteButton;

	private DFButton2 moveButton;

	private JObject sidePanel;

	private JObject sideContent;

	private DFMonsterSoul sideSoulView;

	private JDynamicText sideNameText;

	private DFMonsterSoulStat sideStat;

	private JDynamicText costText;

	private JDynamicText maxLevelText;

	private DFButton2 actionButton;

	private JDynamicText actionButtonText;

	private JDynamicText actionCostText;

	private bool sideActive;

	private JDynamicText statHeaderText;

	/// <summary>
	/// Taken from SpriteCache by CreateEffects and handed back by DestroyEffects. The coroutines
	/// pick primaryEffect when their flag is true and secondaryEffect otherwise.
	/// </summary>
	private UnityEngine.GameObject primaryEffect;

	private UnityEngine.GameObject secondaryEffect;

	private DFPartyHPMeter hpMeter;

	/// <summary>
	/// Read only by UpdateMainPanel to decide whether the three main buttons are enabled, so a
	/// change takes effect on the next UpdateMainPanel call.
	/// </summary>
	private bool locked;

	/// <summary>
	/// Resolves every child widget once by name. In both panels the soul view and the stat widget
	/// sit under the same intermediate child. The action button's label and cost text are children
	/// of the button itself. The three main buttons are bound here to OpenSidePanel, ConfirmDelete
	/// and OpenMoveDialog; the side action button is bound later, case by case, in UpdateSidePanel.
	/// </summary>
	public override void OnInitialize()
	{
		mainPanel = FindChild(Core.SecondaryResourceLoader.bxs(224667));
		mainContent = mainPanel.FindChild(Core.SecondaryResourceLoader.bxs(224688));
		mainSoulView = (DFMonsterSoul)mainContent.FindChild(Core.SecondaryResourceLoader.bxs(183837)).FindChild(Core.SecondaryResourceLoader.bxs(134042));
		mainNameText = (JDynamicText)mainContent.FindChild(Core.SecondaryResourceLoader.bxs(1837));
		mainStat = (DFMonsterSoulStat)mainContent.FindChild(Core.SecondaryResourceLoader.bxs(183837)).FindChild(Core.SecondaryResourceLoader.bxs(183837));
		upgradeButton = (DFButton2)mainContent.FindChild(Core.SecondaryResourceLoader.bxs(224713));
		upgradeButtonText = (JDynamicText)((JObject)upgradeButton).FindChild(Core.SecondaryResourceLoader.bxs(9791));
		deleteButton = (DFButton2)mainContent.FindChild(Core.SecondaryResourceLoader.bxs(153596));
		moveButton = (DFButton2)mainContent.FindChild(Core.SecondaryResourceLoader.bxs(224742));
		upgradeButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OpenSidePanel));
		deleteButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(ConfirmDelete));
		moveButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OpenMoveDialog));
		sidePanel = FindChild(Core.SecondaryResourceLoader.bxs(136945));
		JObject content = sidePanel.FindChild(Core.SecondaryResourceLoader.bxs(224771));
		sideContent = content;
		sideSoulView = (DFMonsterSoul)content.FindChild(Core.SecondaryResourceLoader.bxs(183837)).FindChild(Core.SecondaryResourceLoader.bxs(134042));
		sideNameText = (JDynamicText)content.FindChild(Core.SecondaryResourceLoader.bxs(1837));
		sideStat = (DFMonsterSoulStat)content.FindChild(Core.SecondaryResourceLoader.bxs(183837)).FindChild(Core.SecondaryResourceLoader.bxs(183837));
		statHeaderText = (JDynamicText)content.FindByPath(Core.SecondaryResourceLoader.bxs(224796));
		hpMeter = (DFPartyHPMeter)content.FindChild(Core.SecondaryResourceLoader.bxs(224831));
		// Uses the same child name as upgradeButton and is told apart only by being looked up
		// under the side panel's content.
		actionButton = (DFButton2)content.FindChild(Core.SecondaryResourceLoader.bxs(224713));
		actionButtonText = (JDynamicText)((JObject)actionButton).FindChild(Core.SecondaryResourceLoader.bxs(9791));
		actionCostText = (JDynamicText)((JObject)actionButton).FindByPath(Core.SecondaryResourceLoader.bxs(133977));
		costText = (JDynamicText)content.FindChild(Core.SecondaryResourceLoader.bxs(224874));
		maxLevelText = (JDynamicText)content.FindChild(Core.SecondaryResourceLoader.bxs(146753));
	}

	/// <summary>
	/// Only stores the lock flag; nothing is redrawn until UpdateMainPanel next runs.
	/// </summary>
	public virtual void __nd391d4d24cb02ba2870bcead(bool value)
	{
		locked = value;
	}

	/// <summary>
	/// Resets sideActive, places the main panel at a fixed position and sets both panels'
	/// visibility from loader values. It then redraws the main panel, sets this panel's visibility
	/// and calls DefaultOptions.sti with null.
	/// </summary>
	public virtual void Show(Core.StepTarget target)
	{
		sideActive = Core.EmbeddedResourceLoader.bxn(192109) != 0;
		mainPanel.SetVisible(Core.EmbeddedResourceLoader.bxn(192113) != 0);
		mainPanel.SetPosition(new UnityEngine.Vector4((float)Core.EmbeddedResourceLoader.bxn(192117), (float)Core.EmbeddedResourceLoader.bxn(192121), (float)Core.EmbeddedResourceLoader.bxn(192125), (float)Core.EmbeddedResourceLoader.bxn(192129)));
		sidePanel.SetVisible(Core.EmbeddedResourceLoader.bxn(192133) != 0);
		// The target is first looked up by id among the owned and roster souls, so the panel shows
		// the instance PlayerProgress holds; ?? falls back to the passed object when no id
		// matches.
		UpdateMainPanel(FindSoul(target.__n9652595f37edd08c51dfa265()) ?? target);
		((JObject)this).SetVisible(Core.EmbeddedResourceLoader.bxn(192137) != 0);
		Core.DefaultOptions.sti((string)null);
	}

	/// <summary>
	/// Redraws the main panel for the given target and makes it the current soul.
	/// </summary>
	private void UpdateMainPanel(Core.StepTarget target)
	{
		SetSoul(target);
		System.Collections.Generic.List<Core.StepTarget> owned = Core.PlayerProgress.mbt().__nc6ec5f2115913eda9ab851d9();
		// Whether the target is in the player's owned list picks which visibility pair the move
		// and delete buttons get, so roster members and owned souls differ here.
		if (!owned.Contains(target))
		{
			((JObject)moveButton).SetVisible(Core.EmbeddedResourceLoader.bxn(192141) != 0);
			((JObject)deleteButton).SetVisible(Core.EmbeddedResourceLoader.bxn(192145) != 0);
		}
		else
		{
			((JObject)moveButton).SetVisible(Core.EmbeddedResourceLoader.bxn(192149) != 0);
			((JObject)deleteButton).SetVisible(Core.EmbeddedResourceLoader.bxn(192153) != 0);
		}
		((JObject)upgradeButton).SetVisible(Core.EmbeddedResourceLoader.bxn(192157) != 0);
		// Each button is enabled only when the locked flag, read as 0 or 1, equals that button's
		// configured value.
		deleteButton.SetEnabled((locked ? 1 : 0) == Core.EmbeddedResourceLoader.bxn(192161));
		upgradeButton.SetEnabled((locked ? 1 : 0) == Core.EmbeddedResourceLoader.bxn(192165));
		moveButton.SetEnabled((locked ? 1 : 0) == Core.EmbeddedResourceLoader.bxn(192169));
		// The delete button's cost label shows the target's __ndbc1b4c900ffe48d575b5da5 value, the
		// same figure ConfirmDelete puts in its popup.
		JDynamicText priceText = (JDynamicText)((JObject)deleteButton).FindChild(Core.SecondaryResourceLoader.bxs(133977));
		priceText.SetText(target.__ndbc1b4c900ffe48d575b5da5().ToString());
	}

	public virtual void Hide()
	{
		((JObject)this).SetVisible(Core.EmbeddedResourceLoader.bxn(192173) != 0);
	}

	/// <summary>
	/// The only assignment of soul outside the coroutines. The name and stat widgets are filled
	/// using the target's current level value.
	/// </summary>
	private void SetSoul(Core.StepTarget target)
	{
		soul = target;
		mainSoulView.ShowMonster(target);
		mainNameText.SetText(target.__n8f11b05da785e43e713d0377());
		mainStat.__n341d5a280d9c5b4ee1ddfed4(target, target.__n4d7b3ef7300acf70c892d832());
	}

	/// <summary>
	/// Builds a new list from the owned souls plus the members of every roster group, so AddRange
	/// never touches PlayerProgress's own list. It returns the first entry whose id matches uid, or
	/// null from List.Find when none does. Example: uid 5 held only by a roster member is found
	/// through the AddRange step.
	/// </summary>
	private Core.StepTarget FindSoul(int uid)
	{
		System.Collections.Generic.List<Core.StepTarget> souls = new System.Collections.Generic.List<Core.StepTarget>(Core.PlayerProgress.mbt().__nc6ec5f2115913eda9ab851d9());
		foreach (Core.TutorialStep hero in Core.PlayerProgress.mbt().GetRoster().__ne52d9c508c502347344d8c07()) souls.AddRange(hero.__nb78167cb0250ed250cfae441());
		return souls.Find(s => s.__n9652595f37edd08c51dfa265() == uid);
	}

	/// <summary>
	/// Pops the tracker screen only while visible, pairing with the PushScreen in Refresh. Both
	/// panels' effects are always cleared; then only the transition equal to the fixed key plays a
	/// timed tween.
	/// </summary>
	public virtual void HideWithTransition(string transition)
	{
		if (visible_) ScreenTracker.GetInstance().PopScreen();
		mainPanel.ClearEffects();
		sidePanel.ClearEffects();
		// The tween goes to whichever panel is active and visible, main first. Its callback sets
		// this whole panel's visibility, and any other transition string just leaves the effects
		// cleared.
		if (transition == Core.SecondaryResourceLoader.bxs(18119))
		{
			if (mainPanel.IsActiveAndVisible())
			{
				mainPanel.AddEffectWithDurationAndCallback((Core.TweenBase)new Core.ColorPalette(Core.SecondaryResourceLoader.bxs(5214)), (float)Core.EmbeddedResourceLoader.bxn(192177), Core.EmbeddedResourceLoader.bxn(192181) != 0, (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(ShowMainPanel));
			}
			else if (sidePanel.IsActiveAndVisible())
			{
				sidePanel.AddEffectWithDurationAndCallback((Core.TweenBase)new Core.ColorPalette(Core.SecondaryResourceLoader.bxs(5214)), (float)Core.EmbeddedResourceLoader.bxn(192185), Core.EmbeddedResourceLoader.bxn(192189) != 0, (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(ShowSidePanel));
			}
		}
	}

	/// <summary>
	/// Makes the same guarded screen pop as HideWithTransition, then resets sideActive and this
	/// panel's visibility from loader values.
	/// </summary>
	public virtual void __neda563dc67296b3286dea99a(System.Collections.Generic.List<tk2dSpriteCollectionData> collections, System.Collections.Generic.List<tk2dSpriteAnimation> animations)
	{
		if (visible_) ScreenTracker.GetInstance().PopScreen();
		sideActive = Core.EmbeddedResourceLoader.bxn(192193) != 0;
		((JObject)this).SetVisible(Core.EmbeddedResourceLoader.bxn(192197) != 0);
	}

	/// <summary>
	/// Puts the main panel back at the default position with a fresh tween and sets both panels'
	/// visibility. It then labels the upgrade button by comparing the soul's level with the maximum
	/// GameConfig gives for its __n2b4c342f5433ebe591a1da77 value, and ends with PushScreen, which
	/// HideWithTransition and __neda563dc67296b3286dea99a undo.
	/// </summary>
	public virtual void Refresh(string screen)
	{
		mainPanel.ClearEffects();
		mainPanel.SetPosition(Core.ColorPalette.DefaultTint);
		mainPanel.AddEffect((Core.TweenBase)new Core.ColorPalette(Core.SecondaryResourceLoader.bxs(111004)));
		mainPanel.SetVisible(Core.EmbeddedResourceLoader.bxn(192201) != 0);
		sidePanel.ClearEffects();
		sidePanel.SetVisible(Core.EmbeddedResourceLoader.bxn(192205) != 0);
		((JObject)this).SetVisible(Core.EmbeddedResourceLoader.bxn(192209) != 0);
		int maxLevel = Core.GameConfig.rkb().__n58f7b0780592032e4d8602a3(soul.__n2b4c342f5433ebe591a1da77());
		// Example: with a maximum of 10, a soul at level 10 takes the first label and a soul at
		// level 9 the second.
		if (soul.__n4d7b3ef7300acf70c892d832() == maxLevel)
		{
			upgradeButtonText.SetStringCode(Core.SecondaryResourceLoader.bxs(224885));
		}
		else
		{
			upgradeButtonText.SetStringCode(Core.SecondaryResourceLoader.bxs(224920));
		}
		ScreenTracker.GetInstance().PushScreen(Core.SecondaryResourceLoader.bxs(224959));
	}

	/// <summary>
	/// Clears both panels, starts a repeating tween on the main panel, moves the side panel to the
	/// default position with its own tween and fills it from the current soul.
	/// </summary>
	private void OpenSidePanel()
	{
		mainPanel.ClearEffects();
		sidePanel.ClearEffects();
		mainPanel.ClearEffects();
		mainPanel.AddEffectWithRepeat((Core.TweenBase)new Core.ColorPalette(Core.SecondaryResourceLoader.bxs(5231)), (float)Core.EmbeddedResourceLoader.bxn(192213), Core.EmbeddedResourceLoader.bxn(192217) != 0);
		mainPanel.SetVisible(Core.EmbeddedResourceLoader.bxn(192221) != 0);
		sidePanel.ClearEffects();
		sidePanel.SetPosition(Core.ColorPalette.DefaultTint);
		sidePanel.AddEffect((Core.TweenBase)new Core.ColorPalette(Core.SecondaryResourceLoader.bxs(111004)));
		sidePanel.SetVisible(Core.EmbeddedResourceLoader.bxn(192225) != 0);
		UpdateSidePanel();
		// Registers ShowSideDetails and ToggleFlag with the lobby; ReleaseLobby later pops this
		// entry.
		lobby.PushCallback((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(ShowSideDetails), (Boo.Lang.ICallable)new CompilerGenerated.CallableWrapper(ToggleFlag));
	}

	/// <summary>
	/// Fills the side panel in one of three cases, all chosen from the soul's level and its
	/// __n2b4c342f5433ebe591a1da77 value. Below the level cap, the data for the current level is
	/// shown and the action button is bound to ConfirmUpgrade. A capped soul gets the sell data and
	/// ConfirmSell, except in the case tested just below.
	/// </summary>
	private void UpdateSidePanel()
	{
		int maxLevel = Core.GameConfig.rkb().__n58f7b0780592032e4d8602a3(soul.__n2b4c342f5433ebe591a1da77());
		((JObject)hpMeter).SetVisible(Core.EmbeddedResourceLoader.bxn(192229) != 0);
		if (soul.__n4d7b3ef7300acf70c892d832() == maxLevel)
		{
			// This case applies only when the key equals the GameConfig limit minus a loader
			// offset. It shows a fixed cost text and the max-level label, and it does not rebind
			// the action button's click handler.
			if (soul.__n2b4c342f5433ebe591a1da77() == Core.GameConfig.rkb().__ne7cf46a078fed4fafd0b5e3a() - Core.EmbeddedResourceLoader.bxn(192233))
			{
				sideSoulView.ShowMonster(soul);
				sideSoulView.SetColor(new UnityEngine.Color((float)Core.EmbeddedResourceLoader.bxn(192237), (float)Core.EmbeddedResourceLoader.bxn(192241), (float)Core.EmbeddedResourceLoader.bxn(192245)));
				actionButton.SetEnabled(Core.EmbeddedResourceLoader.bxn(192249) != 0);
				actionCostText.SetText(Core.SecondaryResourceLoader.bxs(1526));
				((JObject)costText).SetVisible(Core.EmbeddedResourceLoader.bxn(192253) != 0);
				maxLevelText.SetStringCode(Core.SecondaryResourceLoader.bxs(224984));
				((JObject)maxLevelText).SetPosition(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.ste(192257), Core.EmbeddedResourceLoader.bxn(192261), Core.EmbeddedResourceLoader.ste(192265), (float)Core.EmbeddedResourceLoader.bxn(192269)));
				((JObject)maxLevelText).SetVisible(Core.EmbeddedResourceLoader.bxn(192273) != 0);
				actionButtonText.SetStringCode(Core.SecondaryResourceLoader.bxs(224920));
				sideStat.__n341d5a280d9c5b4ee1ddfed4(soul, soul.__n4d7b3ef7300acf70c892d832(), Core.EmbeddedResourceLoader.bxn(192277) != 0);
				((JObject)sideStat).SetVisible(Core.EmbeddedResourceLoader.bxn(192281) != 0);
				((JObject)statHeaderText).SetVisible(Core.EmbeddedResourceLoader.bxn(192285) != 0);
			}
			else
			{
				// The GameConfig factor for the key is scaled by a loader value and truncated to
				// int. Example: a product of 12.7 is shown as 12.
				int bonus = (int)(Core.GameConfig.rkb().__n02f4d0509942c6181f37f081(soul.__n2b4c342f5433ebe591a1da77()) * Core.EmbeddedResourceLoader.bxn(192289));
				int price = Core.GameConfig.rkb().__n471c3cec4a5849072570e14a(soul.__n2b4c342f5433ebe591a1da77());
				// The comparison is strictly greater, so a price equal to the player's
				// __n58f7b0780592032e4d8602a3 value takes the second colour.
				if (price > Core.PlayerProgress.mbt().__n58f7b0780592032e4d8602a3())
				{
					actionCostText.SetBaseColor(new UnityEngine.Color((float)Core.EmbeddedResourceLoader.bxn(192293), (float)Core.EmbeddedResourceLoader.bxn(192297), (float)Core.EmbeddedResourceLoader.bxn(192301)));
				}
				else
				{
					actionCostText.SetBaseColor(new UnityEngine.Color((float)Core.EmbeddedResourceLoader.bxn(192305), (float)Core.EmbeddedResourceLoader.bxn(192309), (float)Core.EmbeddedResourceLoader.bxn(192313)));
				}
				// Previews stats for the key shifted by a loader offset rather than for the soul
				// itself.
				sideSoulView.ShowMonsterStats(Core.EmbeddedResourceLoader.bxn(192317), soul.__n2b4c342f5433ebe591a1da77() + Core.EmbeddedResourceLoader.bxn(192321));
				actionButton.SetEnabled(Core.EmbeddedResourceLoader.bxn(192325) != 0);
				actionButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(ConfirmSell));
				actionCostText.SetText(price.ToString());
				((JObject)costText).SetVisible(Core.EmbeddedResourceLoader.bxn(192329) != 0);
				((JObject)costText).SetPosition(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.ste(192333), Core.EmbeddedResourceLoader.bxn(192337), Core.EmbeddedResourceLoader.ste(192341), (float)Core.EmbeddedResourceLoader.bxn(192345)));
				// The bonus is passed as a format argument to the cost string code. Both the array
				// length and the slot index come from loader values.
				string[] args = new string[Core.EmbeddedResourceLoader.bxn(192349)];
				args[Core.EmbeddedResourceLoader.bxn(192353)] = bonus.ToString();
				costText.SetStringCode(Core.SecondaryResourceLoader.bxs(225041), args);
				((JObject)maxLevelText).SetVisible(Core.EmbeddedResourceLoader.bxn(192357) != 0);
				actionButtonText.SetStringCode(Core.SecondaryResourceLoader.bxs(224885));
				((JObject)sideStat).SetVisible(Core.EmbeddedResourceLoader.bxn(192361) != 0);
				((JObject)statHeaderText).SetVisible(Core.EmbeddedResourceLoader.bxn(192365) != 0);
			}
		}
		else
		{
			// Both GameConfig tables are indexed by the current level, so each must have more
			// entries than any level below the cap. Example: at level 3 both the bonus and the
			// price come from element [3].
			int bonus = (int)(Core.GameConfig.rkb().__nf299791cddd3d6664f667084(soul.__n2b4c342f5433ebe591a1da77())[soul.__n4d7b3ef7300acf70c892d832()] * Core.EmbeddedResourceLoader.bxn(192369));
			int price = Core.GameConfig.rkb().__n83891d7fe85c33e52c8b4e58(soul.__n2b4c342f5433ebe591a1da77())[soul.__n4d7b3ef7300acf70c892d832()];
			if (price > Core.PlayerProgress.mbt().__n58f7b0780592032e4d8602a3())
			{
				actionCostText.SetBaseColor(new UnityEngine.Color((float)Core.EmbeddedResourceLoader.bxn(192373), (float)Core.EmbeddedResourceLoader.bxn(192377), (float)Core.EmbeddedResourceLoader.bxn(192381)));
			}
			else
			{
				actionCostText.SetBaseColor(new UnityEngine.Color((float)Core.EmbeddedResourceLoader.bxn(192385), (float)Core.EmbeddedResourceLoader.bxn(192389), (float)Core.EmbeddedResourceLoader.bxn(192393)));
			}
			// Shows the soul's details for its current level plus a loader offset, meaning the
			// level the upgrade would reach.
			sideSoulView.ShowMonsterDetails(soul, soul.__n4d7b3ef7300acf70c892d832() + Core.EmbeddedResourceLoader.bxn(192397));
			sideSoulView.SetColor(new UnityEngine.Color((float)Core.EmbeddedResourceLoader.bxn(192401), (float)Core.EmbeddedResourceLoader.bxn(192405), (float)Core.EmbeddedResourceLoader.bxn(192409)));
			actionButton.SetEnabled(Core.EmbeddedResourceLoader.bxn(192413) != 0);
			actionButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(ConfirmUpgrade));
			actionCostText.SetText(price.ToString());
			((JObject)costText).SetVisible(Core.EmbeddedResourceLoader.bxn(192417) != 0);
			((JObject)costText).SetPosition(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.ste(192421), Core.EmbeddedResourceLoader.bxn(192425), Core.EmbeddedResourceLoader.ste(192429), (float)Core.EmbeddedResourceLoader.bxn(192433)));
			string[] args = new string[Core.EmbeddedResourceLoader.bxn(192437)];
			args[Core.EmbeddedResourceLoader.bxn(192441)] = bonus.ToString();
			costText.SetStringCode(Core.SecondaryResourceLoader.bxs(225041), args);
			((JObject)maxLevelText).SetVisible(Core.EmbeddedResourceLoader.bxn(192445) != 0);
			actionButtonText.SetStringCode(Core.SecondaryResourceLoader.bxs(224920));
			sideStat.__n341d5a280d9c5b4ee1ddfed4(soul, soul.__n4d7b3ef7300acf70c892d832(), Core.EmbeddedResourceLoader.bxn(192449) != 0);
			((JObject)sideStat).SetVisible(Core.EmbeddedResourceLoader.bxn(192453) != 0);
			((JObject)statHeaderText).SetVisible(Core.EmbeddedResourceLoader.bxn(192457) != 0);
		}
		// Runs after all three cases, so the side name always matches the current soul.
		sideNameText.SetText(soul.__n8f11b05da785e43e713d0377());
	}

	public virtual void SetLobby(DFLobbyMaster master)
	{
		lobby = master;
	}

	/// <summary>
	/// Sends a delete request for the current soul, but only when soul is set and sits in the owned
	/// list; a roster member gets a message instead. The context records the souls sent, so
	/// SacrificeResultHandler can match the ids the server reports back.
	/// </summary>
	private void RequestDelete()
	{
		DFSoulDetailPanel.SacrificeContext context = new DFSoulDetailPanel.SacrificeContext();
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(soul, null))
		{
			return;
		}
		System.Collections.Generic.List<Core.StepTarget> owned = Core.PlayerProgress.mbt().__nc6ec5f2115913eda9ab851d9();
		if (!owned.Contains(soul))
		{
			DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.bxs(225110), new string[Core.EmbeddedResourceLoader.bxn(192461)], (Boo.Lang.ICallable)null);
			return;
		}
		int index = 0;
		context.souls = new System.Collections.Generic.List<Core.StepTarget>();
		context.souls.Add(soul);
		// When DFNetwork has no instance, nothing is sent and no loading overlay appears.
		if ((UnityEngine.Object)DFNetwork.GetInstance() != (UnityEngine.Object)null)
		{
			DFOverlay.GetInstance().ShowLoading();
			// Copies each soul's id into the request array. With the single soul added above, the
			// array holds one id.
			int[] ids = new int[context.souls.Count];
			index = Core.EmbeddedResourceLoader.bxn(192465);
			while (index < context.souls.Count)
			{
				ids[index] = context.souls[index].__n9652595f37edd08c51dfa265();
				index += Core.EmbeddedResourceLoader.bxn(192469);
			}
			// The handler object captures this panel and the context, since the callback itself
			// carries only error, status and data.
			DFNetwork.GetInstance().RequestItemIdsCoroutine(ids, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(new DFSoulDetailPanel.SacrificeResultHandler(this, context).OnSacrificeResult));
		}
	}

	/// <summary>
	/// Finds, by a linear scan stopping at the first match, the roster group whose member list
	/// contains the soul. With no such group, only a message is shown. Otherwise the soul popup
	/// opens with RefreshAfterMove, which receives a flag from the popup, plus TryMoveSoul and
	/// CloseOverlay.
	/// </summary>
	private void OpenMoveDialog()
	{
		Core.TutorialStep group = null;
		System.Collections.Generic.List<Core.TutorialStep> groups = Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__ne52d9c508c502347344d8c07();
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(groups);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			// An element that is not already a TutorialStep is converted with Coerce before the
			// cast.
			if (!(current is Core.TutorialStep))
			{
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Core.TutorialStep));
			}
			Core.TutorialStep candidate = (Core.TutorialStep)current;
			System.Collections.Generic.List<Core.StepTarget> members = candidate.__nb78167cb0250ed250cfae441();
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, candidate);
			if (members.Contains(soul))
			{
				group = candidate;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, candidate);
				break;
			}
		}
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(group, null))
		{
			DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.bxs(17793), new string[Core.EmbeddedResourceLoader.bxn(192473)], (Boo.Lang.ICallable)null);
			return;
		}
		DFOverlay.GetInstance().ShowSoulPopup(soul, (Boo.Lang.ICallable)new CompilerGenerated.buk(RefreshAfterMove), (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(TryMoveSoul), (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(CloseOverlay));
	}

	/// <summary>
	/// Repeats the group search from OpenMoveDialog and keeps the group's member list in the
	/// context, so MoveResultHandler can remove the soul from it. The tagged request carries the
	/// group's __ndbc1b4c900ffe48d575b5da5 value and the soul's id.
	/// </summary>
	private void RequestMove(bool isRelease, bool checkCost)
	{
		DFSoulDetailPanel.MoveContext context = new DFSoulDetailPanel.MoveContext();
		context.isRelease = isRelease;
		Core.TutorialStep group = null;
		System.Collections.Generic.List<Core.TutorialStep> groups = Core.PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__ne52d9c508c502347344d8c07();
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(groups);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Core.TutorialStep))
			{
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Core.TutorialStep));
			}
			Core.TutorialStep candidate = (Core.TutorialStep)current;
			System.Collections.Generic.List<Core.StepTarget> members = candidate.__nb78167cb0250ed250cfae441();
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, candidate);
			if (members.Contains(soul))
			{
				group = candidate;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, candidate);
				break;
			}
		}
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(group, null))
		{
			DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.bxs(17793), new string[Core.EmbeddedResourceLoader.bxn(192477)], (Boo.Lang.ICallable)null);
			return;
		}
		context.groupSouls = group.__nb78167cb0250ed250cfae441();
		// When checkCost is set, a player value below the GameConfig requirement for the soul's
		// key stops here with ShowNotEnoughMaterial, before any loading overlay or request.
		if (checkCost)
		{
			int required = Core.GameConfig.rkb().__n92de4f26e58b78f2326b1093(soul.__n2b4c342f5433ebe591a1da77());
			if (Core.PlayerProgress.mbt().__n2f0fd1e89b8de1d57292742e() < required)
			{
				DFOverlay.GetInstance().ShowNotEnoughMaterial();
				return;
			}
		}
		// Picks the request tag: the default key for a plain move, and for a release one of two
		// keys chosen by checkCost. Example: isRelease true with checkCost false sends the third
		// key.
		string text = Core.SecondaryResourceLoader.bxs(225157);
		if (context.isRelease)
		{
			if (checkCost)
			{
				text = Core.SecondaryResourceLoader.bxs(225174);
			}
			else
			{
				text = Core.SecondaryResourceLoader.bxs(225191);
			}
		}
		DFOverlay.GetInstance().ShowLoading();
		DFNetwork.GetInstance().RequestTaggedCoroutine(group.__ndbc1b4c900ffe48d575b5da5(), soul.__n9652595f37edd08c51dfa265(), text, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(new DFSoulDetailPanel.MoveResultHandler(this, context).OnMoveResult));
	}

	/// <summary>
	/// Compares the GameConfig upgrade cost for the soul's key and level with the player's
	/// __n58f7b0780592032e4d8602a3 value; when the cost is higher, only the overlay's
	/// __nf8ce599a86463edb33e4f6a2 runs. Otherwise a popup showing the soul's name and the cost
	/// leads through OnUpgradeDone to RequestUpgrade.
	/// </summary>
	private void ConfirmUpgrade()
	{
		int cost = Core.GameConfig.rkb().__n2f0fd1e89b8de1d57292742e(soul.__n2b4c342f5433ebe591a1da77(), soul.__n4d7b3ef7300acf70c892d832());
		if (cost > Core.PlayerProgress.mbt().__n58f7b0780592032e4d8602a3())
		{
			DFOverlay.GetInstance().__nf8ce599a86463edb33e4f6a2();
			return;
		}
		DFOverlay overlay = DFOverlay.GetInstance();
		string text = Core.SecondaryResourceLoader.bxs(225212);
		string[] args = new string[Core.EmbeddedResourceLoader.bxn(192481)];
		args[Core.EmbeddedResourceLoader.bxn(192485)] = soul.__n8f11b05da785e43e713d0377();
		args[Core.EmbeddedResourceLoader.bxn(192489)] = cost.ToString();
		overlay.ShowConfirmPopup(text, args, (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OnUpgradeDone), (Boo.Lang.ICallable)null);
	}

	/// <summary>
	/// Hides the lobby's secondary panels for the request. OnBatchResult shows them again on
	/// failure, and the status coroutine does so after its effect on success.
	/// </summary>
	private void RequestUpgrade()
	{
		lobby.HideSecondaryPanels();
		DFOverlay.GetInstance().ShowLoading();
		DFNetwork.GetInstance().RequestSingleCoroutine(soul.__n9652595f37edd08c51dfa265(), DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(OnBatchResult));
	}

	/// <summary>
	/// Follows the same steps as ConfirmUpgrade but prices with the single-value lookup used by the
	/// capped sell view, and leads through OnSellDone to RequestSell.
	/// </summary>
	private void ConfirmSell()
	{
		int price = Core.GameConfig.rkb().__n471c3cec4a5849072570e14a(soul.__n2b4c342f5433ebe591a1da77());
		if (price > Core.PlayerProgress.mbt().__n58f7b0780592032e4d8602a3())
		{
			DFOverlay.GetInstance().__nf8ce599a86463edb33e4f6a2();
			return;
		}
		DFOverlay overlay = DFOverlay.GetInstance();
		string text = Core.SecondaryResourceLoader.bxs(225267);
		string[] args = new string[Core.EmbeddedResourceLoader.bxn(192493)];
		args[Core.EmbeddedResourceLoader.bxn(192497)] = soul.__n8f11b05da785e43e713d0377();
		args[Core.EmbeddedResourceLoader.bxn(192501)] = price.ToString();
		overlay.ShowConfirmPopup(text, args, (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OnSellDone), (Boo.Lang.ICallable)null);
	}

	/// <summary>
	/// Makes the same request call as RequestUpgrade with the soul's id, but the result goes to
	/// OnSellResult.
	/// </summary>
	private void RequestSell()
	{
		lobby.HideSecondaryPanels();
		DFOverlay.GetInstance().ShowLoading();
		DFNetwork.GetInstance().RequestSingleCoroutine(soul.__n9652595f37edd08c51dfa265(), DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(OnSellResult));
	}

	/// <summary>
	/// Unity runs the coroutine up to its first yield immediately, so the effect restarts within
	/// this call.
	/// </summary>
	private void PlayStatusEffect(bool success)
	{
		StartCoroutine_Auto(StatusCoroutine(success));
	}

	/// <summary>
	/// Each call builds a new generator, so concurrent runs keep separate counters.
	/// </summary>
	private System.Collections.IEnumerator StatusCoroutine(bool success)
	{
		return new DFSoulDetailPanel.StatusCoroutineGenerator(success, this).GetEnumerator();
	}

	private System.Collections.IEnumerator ResultCoroutine(bool success, object argument)
	{
		return new DFSoulDetailPanel.ResultCoroutineGenerator(success, argument, this).GetEnumerator();
	}

	/// <summary>
	/// Both effect objects come from SpriteCache under this panel's cached transform, with their
	/// active state set from loader values. DestroyEffects returns them through the same cache.
	/// </summary>
	public virtual void CreateEffects()
	{
		primaryEffect = Core.SpriteCache.pub().__ne422890f83df8359158dde7b(Core.SecondaryResourceLoader.bxs(164076), cachedTransform);
		secondaryEffect = Core.SpriteCache.pub().__ne422890f83df8359158dde7b(Core.SecondaryResourceLoader.bxs(164031), cachedTransform);
		primaryEffect.SetActive(Core.EmbeddedResourceLoader.bxn(192505) != 0);
		secondaryEffect.SetActive(Core.EmbeddedResourceLoader.bxn(192509) != 0);
	}

	/// <summary>
	/// Unity's bool conversion is false for null or destroyed objects, so a second call returns
	/// nothing. The fields are cleared, so the coroutines then skip their effect.
	/// </summary>
	public virtual void DestroyEffects()
	{
		if ((bool)((UnityEngine.Object)primaryEffect))
		{
			Core.SpriteCache.pub().__n843c31b0edd6b40adaecd13c(primaryEffect, cachedTransform);
			primaryEffect = null;
		}
		if ((bool)((UnityEngine.Object)secondaryEffect))
		{
			Core.SpriteCache.pub().__n843c31b0edd6b40adaecd13c(secondaryEffect, cachedTransform);
			secondaryEffect = null;
		}
	}

	/// <summary>
	/// Asks for confirmation, showing the soul's name and its __ndbc1b4c900ffe48d575b5da5 value.
	/// Confirming closes the popup and calls RequestDelete.
	/// </summary>
	internal void ConfirmDelete()
	{
		DFOverlay overlay = DFOverlay.GetInstance();
		string text = Core.SecondaryResourceLoader.bxs(225318);
		string[] args = new string[Core.EmbeddedResourceLoader.bxn(192513)];
		args[Core.EmbeddedResourceLoader.bxn(192517)] = soul.__n8f11b05da785e43e713d0377();
		args[Core.EmbeddedResourceLoader.bxn(192521)] = soul.__ndbc1b4c900ffe48d575b5da5().ToString();
		overlay.ShowConfirmPopup(text, args, (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OnDeleteConfirmed), (Boo.Lang.ICallable)null);
	}

	internal void OnDeleteConfirmed()
	{
		DFOverlay.GetInstance().CloseConfirmPopup();
		RequestDelete();
	}

	/// <summary>
	/// This callback for the fade in HideWithTransition sets this whole panel's visibility, not
	/// only the main panel's; ShowSidePanel below does the same.
	/// </summary>
	internal void ShowMainPanel()
	{
		((JObject)this).SetVisible(Core.EmbeddedResourceLoader.bxn(192525) != 0);
	}

	internal void ShowSidePanel()
	{
		((JObject)this).SetVisible(Core.EmbeddedResourceLoader.bxn(192529) != 0);
	}

	/// <summary>
	/// The lobby receives this method from OpenSidePanel. It moves the main panel to the highlight
	/// position with a tween and slides the side panel to a fixed position with a repeating tween.
	/// It then redraws the main panel for the same soul.
	/// </summary>
	internal void ShowSideDetails()
	{
		sideActive = Core.EmbeddedResourceLoader.bxn(192533) != 0;
		mainPanel.ClearEffects();
		mainPanel.SetPosition(Core.ColorPalette.HighlightTint);
		mainPanel.SetVisible(Core.EmbeddedResourceLoader.bxn(192537) != 0);
		mainPanel.AddEffect((Core.TweenBase)new Core.ColorPalette(Core.SecondaryResourceLoader.bxs(5254)));
		sidePanel.ClearEffects();
		sidePanel.SetPosition(new UnityEngine.Vector4((float)Core.EmbeddedResourceLoader.bxn(192541), (float)Core.EmbeddedResourceLoader.bxn(192545), (float)Core.EmbeddedResourceLoader.bxn(192549), (float)Core.EmbeddedResourceLoader.bxn(192553)));
		sidePanel.AddEffectWithRepeat((Core.TweenBase)new Core.ColorPalette(Core.SecondaryResourceLoader.bxs(5214)), (float)Core.EmbeddedResourceLoader.bxn(192557), Core.EmbeddedResourceLoader.bxn(192561) != 0);
		UpdateMainPanel(soul);
	}

	/// <summary>
	/// Also registered with the lobby by OpenSidePanel. It sets sideActive from a loader value and
	/// returns that same boolean.
	/// </summary>
	internal bool ToggleFlag()
	{
		int value = Core.EmbeddedResourceLoader.bxn(192565);
		bool result = value != 0;
		sideActive = value != 0;
		return result;
	}

	/// <summary>
	/// Callback of the reward popup after a delete: it closes the message and lets the lobby run
	/// its queued callbacks.
	/// </summary>
	internal void OnSacrificeDone()
	{
		DFOverlay.GetInstance().CloseMessage();
		lobby.ProcessPendingCallbacks();
	}

	/// <summary>
	/// Receives checkCost from the soul popup and requests a move with the release flag taken from
	/// a loader value.
	/// </summary>
	internal void RefreshAfterMove(bool checkCost)
	{
		DFOverlay.GetInstance().CloseSoulPopup();
		RequestMove(Core.EmbeddedResourceLoader.bxn(192569) != 0, checkCost);
	}

	/// <summary>
	/// Closes the popup first. A soul whose key is at or above a loader threshold needs a
	/// confirmation before RequestMove; below it, the request goes out at once with loader flags.
	/// </summary>
	internal void TryMoveSoul()
	{
		DFOverlay.GetInstance().CloseSoulPopup();
		if (soul.__n2b4c342f5433ebe591a1da77() >= Core.EmbeddedResourceLoader.bxn(192573))
		{
			DFOverlay overlay = DFOverlay.GetInstance();
			string text = Core.SecondaryResourceLoader.bxs(225367);
			string[] args = new string[Core.EmbeddedResourceLoader.bxn(192577)];
			args[Core.EmbeddedResourceLoader.bxn(192581)] = soul.__n8f11b05da785e43e713d0377();
			overlay.ShowConfirmPopup(text, args, (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OnMoveConfirmed), (Boo.Lang.ICallable)null);
		}
		else
		{
			RequestMove(Core.EmbeddedResourceLoader.bxn(192585) != 0, Core.EmbeddedResourceLoader.bxn(192589) != 0);
		}
	}

	internal void OnMoveConfirmed()
	{
		DFOverlay.GetInstance().CloseConfirmPopup();
		RequestMove(Core.EmbeddedResourceLoader.bxn(192593) != 0, Core.EmbeddedResourceLoader.bxn(192597) != 0);
	}

	internal void CloseOverlay()
	{
		DFOverlay.GetInstance().CloseSoulPopup();
	}

	internal void OnUpgradeDone()
	{
		DFOverlay.GetInstance().CloseConfirmPopup();
		RequestUpgrade();
	}

	/// <summary>
	/// Handles the upgrade result. A truthy error or an unexpected status restores the lobby
	/// panels, hides loading and shows the resolved message, leaving the soul untouched.
	/// </summary>
	internal void OnBatchResult(object error, int status, System.Collections.Generic.Dictionary<string, object> data)
	{
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(error) || status != Core.EmbeddedResourceLoader.bxn(192601))
		{
			lobby.ShowSecondaryPanels();
			DFOverlay.GetInstance().HideLoading();
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[Core.EmbeddedResourceLoader.bxn(192605)], (Boo.Lang.ICallable)null);
			return;
		}
		// This key must be present in data, or the lookup throws. Its boolean picks the event name
		// and which effect PlayStatusEffect shows.
		bool success = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(data[Core.SecondaryResourceLoader.bxs(130790)]);
		if (success)
		{
			ScreenTracker.GetInstance().SendEvent(Core.SecondaryResourceLoader.bxs(225436), Core.SecondaryResourceLoader.bxs(225445), soul.__nffe679bb831c95b67dc17819().ToString(), (long)soul.__n2b4c342f5433ebe591a1da77());
		}
		else
		{
			ScreenTracker.GetInstance().SendEvent(Core.SecondaryResourceLoader.bxs(225436), Core.SecondaryResourceLoader.bxs(225476), soul.__nffe679bb831c95b67dc17819().ToString(), (long)soul.__n2b4c342f5433ebe591a1da77());
		}
		// Both PlayerProgress updates run before RefreshLobby, so the lobby redraws from the
		// applied data.
		Core.PlayerProgress.mbt().__necb43e37e6d9a1fe4ea61cb8(Core.SecondaryResourceLoader.bxs(225507));
		Core.PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(data);
		lobby.RefreshLobby();
		DFOverlay.GetInstance().HideLoading();
		PlayStatusEffect(success);
	}

	internal void OnSellDone()
	{
		DFOverlay.GetInstance().CloseConfirmPopup();
		RequestSell();
	}

	/// <summary>
	/// Handles the sell result with the same error branch as OnBatchResult. The amount starts at a
	/// loader default and is read from an optional result dictionary in data.
	/// </summary>
	internal void OnSellResult(object error, int status, System.Collections.Generic.Dictionary<string, object> data)
	{
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(error) || status != Core.EmbeddedResourceLoader.bxn(192609))
		{
			lobby.ShowSecondaryPanels();
			DFOverlay.GetInstance().HideLoading();
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[Core.EmbeddedResourceLoader.bxn(192613)], (Boo.Lang.ICallable)null);
			return;
		}
		System.Collections.Generic.Dictionary<string, object> result = null;
		int amount = Core.EmbeddedResourceLoader.bxn(192617);
		if (data.ContainsKey(Core.SecondaryResourceLoader.bxs(225532)))
		{
			result = data[Core.SecondaryResourceLoader.bxs(225532)] as System.Collections.Generic.Dictionary<string, object>;
		}
		bool success = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(data[Core.SecondaryResourceLoader.bxs(130790)]);
		// A missing result dictionary forces success to a loader value, whatever data's own flag
		// says.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(result, null))
		{
			success = Core.EmbeddedResourceLoader.bxn(192621) != 0;
		}
		if (result != null && result.ContainsKey(Core.SecondaryResourceLoader.bxs(98252)))
		{
			amount = Core.DefaultOptions.cle(result[Core.SecondaryResourceLoader.bxs(98252)]);
		}
		// An amount below a loader threshold also forces success. Example: with no result entry,
		// amount stays at its default and success is forced twice.
		if (amount < Core.EmbeddedResourceLoader.bxn(192625))
		{
			success = Core.EmbeddedResourceLoader.bxn(192629) != 0;
		}
		if (success)
		{
			ScreenTracker.GetInstance().SendEvent(Core.SecondaryResourceLoader.bxs(225436), Core.SecondaryResourceLoader.bxs(225445), soul.__nffe679bb831c95b67dc17819().ToString(), (long)soul.__n2b4c342f5433ebe591a1da77());
		}
		else
		{
			ScreenTracker.GetInstance().SendEvent(Core.SecondaryResourceLoader.bxs(225436), Core.SecondaryResourceLoader.bxs(225476), soul.__nffe679bb831c95b67dc17819().ToString(), (long)soul.__n2b4c342f5433ebe591a1da77());
		}
		Core.PlayerProgress.mbt().__necb43e37e6d9a1fe4ea61cb8(Core.SecondaryResourceLoader.bxs(225507));
		Core.PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(data);
		lobby.RefreshLobby();
		DFOverlay.GetInstance().HideLoading();
		// Started before the soul is changed below. Its first frame runs now, but its redraw 60
		// frames later sees the updated soul.
		StartCoroutine_Auto(ResultCoroutine(success, amount));
		if (success)
		{
			// Only on success is the amount written to the soul, a second field set from a loader
			// value and the soul passed to PlayerProgress.
			soul.__n4bf5122f344554c53bde2ebb(amount);
			soul.__n67586e98fad27da0b9968bc0(Core.EmbeddedResourceLoader.bxn(192633));
			Core.PlayerProgress.mbt().__ndbe99992560260fee220d8e5(soul);
		}
	}

	/// <summary>
	/// This method and PlayCancelSound both fade out an audio layer and differ only in the loader
	/// value passed.
	/// </summary>
	internal void PlayClickSound()
	{
		DFAudioPlayer.GetInstance().FadeOutLayer(Core.EmbeddedResourceLoader.ste(192637));
	}

	internal void PlayCancelSound()
	{
		DFAudioPlayer.GetInstance().FadeOutLayer(Core.EmbeddedResourceLoader.ste(192641));
	}

	/// <summary>
	/// Pops the lobby entry pushed in OpenSidePanel, then runs the pending callbacks and closes any
	/// message.
	/// </summary>
	internal void ReleaseLobby()
	{
		lobby.PopCallback();
		lobby.ProcessPendingCallbacks();
		DFOverlay.GetInstance().CloseMessage();
	}

	/// <summary>
	/// Holds the souls sent in one delete request; SacrificeResultHandler removes each one the
	/// server confirms.
	/// </summary>
	[System.Serializable]
	internal sealed class SacrificeContext
	{
		internal System.Collections.Generic.List<Core.StepTarget> souls;

		public SacrificeContext()
		{
		}
	}

	/// <summary>
	/// Per-request state for a move: the group's member list and whether the move is a release.
	/// </summary>
	[System.Serializable]
	internal sealed class MoveContext
	{
		internal System.Collections.Generic.List<Core.StepTarget> groupSouls;

		internal bool isRelease;

		public MoveContext()
		{
		}
	}

	/// <summary>
	/// Binds the panel and one delete request's context to the network callback.
	/// </summary>
	[System.Serializable]
	internal sealed class SacrificeResultHandler
	{
		internal DFSoulDetailPanel owner;

		internal DFSoulDetailPanel.SacrificeContext context;

		public SacrificeResultHandler(DFSoulDetailPanel owner, DFSoulDetailPanel.SacrificeContext context)
		{
			this.owner = owner;
			this.context = context;
		}

		/// <summary>
		/// Hides loading first, so both outcomes end with the overlay cleared. On success it
		/// applies data, refreshes the lobby and sends an event. It then removes every soul whose
		/// id the server lists and shows a reward popup that closes through OnSacrificeDone.
		/// </summary>
		public void OnSacrificeResult(object error, int status, System.Collections.Generic.Dictionary<string, object> data)
		{
			DFOverlay.GetInstance().HideLoading();
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(error) || status != Core.EmbeddedResourceLoader.bxn(192645))
			{
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[Core.EmbeddedResourceLoader.bxn(192649)], (Boo.Lang.ICallable)null);
				return;
			}
			Core.PlayerProgress.mbt().__nb9540e7f07b10cab6fdfd23c(Core.SecondaryResourceLoader.bxs(225557));
			Core.PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(data);
			owner.lobby.RefreshLobby();
			ScreenTracker.GetInstance().SendEvent(Core.SecondaryResourceLoader.bxs(225436), Core.SecondaryResourceLoader.bxs(225576), string.Empty, (long)Core.EmbeddedResourceLoader.bxn(192653));
			// A missing or non-coercible id list is only logged, so the reward popup still
			// appears. Example: ids [7, 9] against context souls with ids 9 and 4 removes the id-9
			// soul from PlayerProgress and the context; 7 matches nothing.
			try
			{
				object value = data[Core.SecondaryResourceLoader.bxs(225585)];
				if (!(value is int[]))
				{
					value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(int[]));
				}
				int[] removedIds = (int[])value;
				int i = Core.EmbeddedResourceLoader.bxn(192657);
				while (i < UnityScript.Lang.Extensions.get_length((System.Array)removedIds))
				{
					int j = Core.EmbeddedResourceLoader.bxn(192661);
					while (j < context.souls.Count)
					{
						if (removedIds[i] == context.souls[j].__n9652595f37edd08c51dfa265())
						{
							Core.PlayerProgress.mbt().__n7853e8856e95cdad7cea9b99(context.souls[j]);
							context.souls.RemoveAt(j);
							// Breaking after a match means each returned id removes at most one
							// soul, and the index shift from RemoveAt never skips an entry.
							break;
						}
						j += Core.EmbeddedResourceLoader.bxn(192665);
					}
					i += Core.EmbeddedResourceLoader.bxn(192669);
				}
			}
			catch (System.Exception ex)
			{
				UnityEngine.Debug.LogWarning(ex);
			}
			System.Collections.Generic.Dictionary<string, object> reward = new System.Collections.Generic.Dictionary<string, object>();
			// This key lookup sits outside the try, so data must carry this value.
			reward[Core.SecondaryResourceLoader.bxs(9248)] = Core.DefaultOptions.cle(data[Core.SecondaryResourceLoader.bxs(95367)]);
			DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(reward, Core.SecondaryResourceLoader.bxs(109138), (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(owner.OnSacrificeDone));
		}
	}

	/// <summary>
	/// Binds the panel and one move's context to the network callback.
	/// </summary>
	[System.Serializable]
	internal sealed class MoveResultHandler
	{
		internal DFSoulDetailPanel owner;

		internal DFSoulDetailPanel.MoveContext context;

		public MoveResultHandler(DFSoulDetailPanel owner, DFSoulDetailPanel.MoveContext context)
		{
			this.owner = owner;
			this.context = context;
		}

		/// <summary>
		/// On success it applies data, refreshes the lobby and removes the soul from the stored
		/// group list; a release also passes the soul to PlayerProgress's
		/// __n3258a6de702f3dbe157c162c. UpdateMainPanel then recomputes which buttons are visible,
		/// since the soul's ownership may have changed.
		/// </summary>
		public void OnMoveResult(object error, int status, System.Collections.Generic.Dictionary<string, object> data)
		{
			DFOverlay.GetInstance().HideLoading();
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(error) || status != Core.EmbeddedResourceLoader.bxn(192673))
			{
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[Core.EmbeddedResourceLoader.bxn(192677)], (Boo.Lang.ICallable)null);
			}
			else
			{
				Core.StepTarget target = owner.soul;
				Core.PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(data);
				owner.lobby.RefreshLobby();
				context.groupSouls.Remove(target);
				if (context.isRelease)
				{
					Core.PlayerProgress.mbt().__n3258a6de702f3dbe157c162c(target);
				}
				owner.UpdateMainPanel(owner.soul);
				owner.lobby.ProcessPendingCallbacks();
			}
		}
	}

	/// <summary>
	/// Generator behind StatusCoroutine; each GetEnumerator call creates a fresh enumerator with
	/// its own counter.
	/// </summary>
	[System.Serializable]
	internal sealed class StatusCoroutineGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal bool keepFlag;

		internal DFSoulDetailPanel owner;

		public StatusCoroutineGenerator(bool keepFlag, DFSoulDetailPanel owner)
		{
			this.keepFlag = keepFlag;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new DFSoulDetailPanel.StatusCoroutineGenerator.StatusCoroutineEnumerator(keepFlag, owner);
		}

		[System.Serializable]
		internal sealed class StatusCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal int state;

			internal bool flag;

			internal DFSoulDetailPanel owner;

			public StatusCoroutineEnumerator(bool flag, DFSoulDetailPanel owner)
			{
				this.flag = flag;
				this.owner = owner;
			}

			/// <summary>
			/// State machine: _state 1 means finished and returns false, 2 resumes inside the wait
			/// loop, and any other value is the first call. The chosen effect is switched off and
			/// on so it restarts even when already active. The counter then makes 60 yields of a
			/// null Coroutine, one frame each. Afterwards the effect is hidden, the lobby panels
			/// come back and both panels are redrawn.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				UnityEngine.GameObject effect = flag ? owner.primaryEffect : owner.secondaryEffect;
				if ((bool)((UnityEngine.Object)effect))
				{
					effect.SetActive(false);
					effect.SetActive(true);
				}
				state = 0;
			resume2:
				if (state < 60)
				{
					state += 1;
					return YieldDefault(2);
				}
				effect = flag ? owner.primaryEffect : owner.secondaryEffect;
				if ((bool)((UnityEngine.Object)effect))
				{
					effect.SetActive(false);
				}
				owner.lobby.ShowSecondaryPanels();
				// Re-resolves the soul by id because PlayerProgress has just applied server data;
				// ?? keeps the old object when the id is no longer found.
				owner.soul = owner.FindSoul(owner.soul.__n9652595f37edd08c51dfa265()) ?? owner.soul;
				owner.UpdateMainPanel(owner.soul);
				owner.UpdateSidePanel();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Generator behind ResultCoroutine; it keeps the argument alongside the flag for its
	/// enumerator.
	/// </summary>
	[System.Serializable]
	internal sealed class ResultCoroutineGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal bool flag;

		internal object argument;

		internal DFSoulDetailPanel owner;

		public ResultCoroutineGenerator(bool flag, object argument, DFSoulDetailPanel owner)
		{
			this.flag = flag;
			this.argument = argument;
			this.owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new DFSoulDetailPanel.ResultCoroutineGenerator.ResultCoroutineEnumerator(flag, argument, owner);
		}

		[System.Serializable]
		internal sealed class ResultCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal int state;

			internal System.Collections.Generic.Dictionary<string, object> resultData;

			internal bool flag;

			internal object argument;

			internal DFSoulDetailPanel owner;

			public ResultCoroutineEnumerator(bool flag, object argument, DFSoulDetailPanel owner)
			{
				this.flag = flag;
				this.argument = argument;
				this.owner = owner;
			}

			/// <summary>
			/// Runs the same sequence as StatusCoroutineEnumerator: restart the effect chosen by
			/// flag, wait 60 frames, hide it, restore the lobby panels and redraw from the
			/// re-resolved soul. Here the redraw comes after OnSellResult has changed the soul.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				UnityEngine.GameObject effect = flag ? owner.primaryEffect : owner.secondaryEffect;
				if ((bool)((UnityEngine.Object)effect))
				{
					effect.SetActive(false);
					effect.SetActive(true);
				}
				state = 0;
			resume2:
				if (state < 60)
				{
					state += 1;
					return YieldDefault(2);
				}
				effect = flag ? owner.primaryEffect : owner.secondaryEffect;
				if ((bool)((UnityEngine.Object)effect))
				{
					effect.SetActive(false);
				}
				owner.lobby.ShowSecondaryPanels();
				owner.soul = owner.FindSoul(owner.soul.__n9652595f37edd08c51dfa265()) ?? owner.soul;
				owner.UpdateMainPanel(owner.soul);
				owner.UpdateSidePanel();
				return YieldDefault(1);
			}
		}
	}
}
