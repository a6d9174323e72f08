/// <summary>
/// Lobby header bar that shows a tutorial track's level text, a progress meter, a hero portrait, a
/// rank badge and an action button with a notify mark. OnInitialize must run first; it resolves the
/// children and wires the button and portrait click handlers. RefreshPartyInfo and
/// RefreshAccountInfo fill the widgets from PlayerProgress. ApplyRecord fills them from a track
/// passed in. Each refresh sets showingOwnAccount, which OnActionClicked reads. The boost effect is
/// created on demand by CreateTimerEffect and switched on and off by OnTick and
/// OnVisibilityChanged. SetLobbyMaster must supply the target for the click handlers.
/// </summary>
[System.Serializable]
public class DFAccountBar : JObject
{
	private JDynamicText infoText;
	
	private DFHeroPortrait portrait;
	
	private JSprite rankBadge;
	
	private DFPartyHPMeter progressMeter;
	
	private DFButton2 actionButton;
	
	private JObject notifyMark;
	
	private DFLobbyMaster lobbyMaster;
	
	/// <summary>
	/// Created only by CreateTimerEffect; until then every method that uses it does nothing.
	/// </summary>
	private UnityEngine.GameObject boostEffect;
	
	/// <summary>
	/// Records the last SetActive state so UpdateTimerState only calls SetActive when the boost
	/// state changes.
	/// </summary>
	private bool boostEffectActive;
	
	/// <summary>
	/// Set by each refresh method; it decides whether OnActionClicked opens account details or the
	/// inventory.
	/// </summary>
	private bool showingOwnAccount;
	
	/// <summary>
	/// Resolves the children by name and attaches click callbacks. rankBadge is looked up under the
	/// portrait, not under this bar. Forced update is set so OnTick runs.
	/// </summary>
	public override void OnInitialize()
	{
		actionButton = (DFButton2)((JObject)this).FindChild(Core.SecondaryResourceLoader.GetString(1788));
		actionButton.SetClickHandler((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OnActionClicked));
		notifyMark = ((JObject)this).FindChild(Core.SecondaryResourceLoader.GetString(1813));
		portrait = (DFHeroPortrait)((JObject)this).FindChild(Core.SecondaryResourceLoader.GetString(1820));
		infoText = (JDynamicText)((JObject)this).FindChild(Core.SecondaryResourceLoader.GetString(1837));
		progressMeter = (DFPartyHPMeter)((JObject)this).FindChild(Core.SecondaryResourceLoader.GetString(1846));
		((DFButton2)portrait).SetClickHandler((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OnPortraitClicked));
		rankBadge = (JSprite)((JObject)portrait).FindChild(Core.SecondaryResourceLoader.GetString(1861));
		((JObject)this).SetForcedUpdate(Core.EmbeddedResourceLoader.GetInt(4405) != 0);
	}
	
	/// <summary>
	/// Does nothing until the boost effect exists. When the bar is shown, it syncs with the boost
	/// timer. When hidden, it sets the effect's active state and resets the flag, so the next sync
	/// can turn the effect on again if a boost is running.
	/// </summary>
	public override void OnVisibilityChanged(bool visible)
	{
		if ((bool)boostEffect) if (visible)
		{
			UpdateTimerState();
		}
		else
		{
			boostEffect.SetActive(Core.EmbeddedResourceLoader.GetInt(4409) != 0);
			boostEffectActive = Core.EmbeddedResourceLoader.GetInt(4413) != 0;
		}
	}
	
	/// <summary>
	/// Fills the bar from the player's current track, using the player's rank and the inventory
	/// unlock state.
	/// </summary>
	public virtual void RefreshPartyInfo()
	{
		showingOwnAccount = Core.EmbeddedResourceLoader.GetInt(4417) != 0;
		Core.TutorialTrack track = Core.PlayerProgress.GetInstance().GetCurrentTrack();
		// The portrait comes from the step at a fixed position in the list of step ids. A null or
		// too-short list falls back to a default face index.
		System.Collections.Generic.List<int> stepIds = track.GetStepIds(Core.EmbeddedResourceLoader.GetInt(4421));
		Core.TutorialStep step = null;
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(stepIds, null)) if (stepIds.Count > Core.EmbeddedResourceLoader.GetInt(4425)) step = track.GetStep(stepIds[Core.EmbeddedResourceLoader.GetInt(4429)]);
		if (step != null) portrait.SetPortrait(step.GetPortraitId()); else portrait.SetFaceIndex(Core.EmbeddedResourceLoader.GetInt(4433));
		((DFButton2)portrait).SetEnabled(Core.EmbeddedResourceLoader.GetInt(4437) != 0);
		string text = string.Empty;
		int level = track.GetLevel();
		// The level progress fraction is multiplied by a constant and truncated toward zero by the
		// int cast. The result is the meter's target.
		int progress = (int)(track.GetLevelProgress() * Core.EmbeddedResourceLoader.GetInt(4441));
		object[] args = new object[Core.EmbeddedResourceLoader.GetInt(4445)];
		// The level is offset by a constant, turned into a string and formatted into the localized
		// template. The text is then prefix + formatted template + suffix + track name.
		args[Core.EmbeddedResourceLoader.GetInt(4449)] = (level + Core.EmbeddedResourceLoader.GetInt(4453)).ToString();
		text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(1868), string.Format(Core.LocaleSettings.GetInstance().GetText(Core.SecondaryResourceLoader.GetString(1893)), args)), Core.SecondaryResourceLoader.GetString(1908)));
		text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, track.GetName());
		((JMeter)progressMeter).SetValue((float)Core.EmbeddedResourceLoader.GetInt(4457));
		((JMeter)progressMeter).AnimateTo((float)progress, (float)Core.EmbeddedResourceLoader.GetInt(4461));
		infoText.SetText(text);
		// The button's label and icon are looked up on every call rather than cached.
		JDynamicText buttonLabel = (JDynamicText)((JObject)actionButton).FindChild(Core.SecondaryResourceLoader.GetString(1927));
		JObject buttonIcon = ((JObject)actionButton).FindChild(Core.SecondaryResourceLoader.GetString(1938));
		buttonLabel.SetFontSize(Core.EmbeddedResourceLoader.GetInt(4465));
		((JObject)actionButton).SetVisible(Core.EmbeddedResourceLoader.GetInt(4469) != 0);
		int rankIndex = Core.PlayerProgress.GetInstance().GetRankIndex();
		// The badge sprite name is a loader prefix concatenated with rankIndex plus an offset.
		rankBadge.SetSprite5(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(1943), rankIndex + Core.EmbeddedResourceLoader.GetInt(4473)));
		((JObject)rankBadge).SetVisible(Core.EmbeddedResourceLoader.GetInt(4477) != 0);
		rankBadge.SetScale(new UnityEngine.Vector3(Core.EmbeddedResourceLoader.GetInt(4481), Core.EmbeddedResourceLoader.GetInt(4485), Core.EmbeddedResourceLoader.GetInt(4489)));
		// The feature unlock state picks the label layout and decides whether the notify mark can
		// depend on free space.
		if (Core.PlayerProgress.GetInstance().IsFeatureUnlocked(Core.SecondaryResourceLoader.GetString(1970)))
		{
			buttonIcon.SetVisible(Core.EmbeddedResourceLoader.GetInt(4493) != 0);
			((JObject)buttonLabel).SetPosition(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.GetInt(4497), Core.EmbeddedResourceLoader.GetInt(4501), Core.EmbeddedResourceLoader.GetInt(4505), Core.EmbeddedResourceLoader.GetInt(4509)));
			((JObject)buttonLabel).SetSize(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.GetInt(4513), Core.EmbeddedResourceLoader.GetInt(4517), Core.EmbeddedResourceLoader.GetInt(4521), Core.EmbeddedResourceLoader.GetInt(4525)));
			buttonLabel.SetStringCode(Core.SecondaryResourceLoader.GetString(1997));
			int inventoryLevel = Core.PlayerProgress.GetInstance().GetInventory().GetLevel();
			System.Collections.Generic.Dictionary<string, int> itemCounts = Core.PlayerProgress.GetInstance().GetInventory().GetItemCounts();
			// Capacity is the configured capacity for the inventory level plus bonus slots.
			int capacity = Core.GameConfig.GetInstance().GetCapacity(inventoryLevel) + Core.PlayerProgress.GetInstance().GetInventory().GetBonusSlots();
			int used = Core.EmbeddedResourceLoader.GetInt(4529);
			var keys = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(itemCounts.Keys);
			// Sums every item count. For example, counts {x: 2, y: 3} add 5 to the starting value
			// of used.
			while (keys.MoveNext())
			{
				object key = keys.Current;
				if (!(key is string)) key = Boo.Lang.Runtime.RuntimeServices.Coerce(key, typeof(string));
				var name = (string)key;
				used += itemCounts[name];
				UnityScript.Lang.UnityRuntimeServices.Update(keys, name);
			}
			// The mark is shown only when capacity is strictly greater than used; a full inventory
			// (capacity equal to used) hides it.
			notifyMark.SetVisible((capacity > used));
		}
		else
		{
			buttonIcon.SetVisible(Core.EmbeddedResourceLoader.GetInt(4533) != 0);
			((JObject)buttonLabel).SetPosition(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.GetInt(4537), Core.EmbeddedResourceLoader.GetInt(4541), Core.EmbeddedResourceLoader.GetInt(4545), Core.EmbeddedResourceLoader.GetInt(4549)));
			((JObject)buttonLabel).SetSize(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.GetInt(4553), Core.EmbeddedResourceLoader.GetInt(4557), Core.EmbeddedResourceLoader.GetInt(4561), Core.EmbeddedResourceLoader.GetInt(4565)));
			buttonLabel.SetStringCode(Core.SecondaryResourceLoader.GetString(1997));
			notifyMark.SetVisible(Core.EmbeddedResourceLoader.GetInt(4569) != 0);
		}
	}
	
	/// <summary>
	/// Fills the bar from the given track instead of PlayerProgress. The rank comes from the track,
	/// the badge's visibility from GameConfig, and the notify mark from a loader flag. The button
	/// label is left as it is.
	/// </summary>
	public virtual void ApplyRecord(Core.TutorialTrack track)
	{
		showingOwnAccount = Core.EmbeddedResourceLoader.GetInt(4573) != 0;
		((DFButton2)portrait).SetEnabled(Core.EmbeddedResourceLoader.GetInt(4577) != 0);
		((JObject)actionButton).SetVisible(Core.EmbeddedResourceLoader.GetInt(4581) != 0);
		System.Collections.Generic.List<int> stepIds = track.GetStepIds(Core.EmbeddedResourceLoader.GetInt(4585));
		Core.TutorialStep step = null;
		// The same portrait choice as the refresh methods: a fixed step position, or the default
		// face when the list is null or short.
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(stepIds, null)) if (stepIds.Count > Core.EmbeddedResourceLoader.GetInt(4589)) step = track.GetStep(stepIds[Core.EmbeddedResourceLoader.GetInt(4593)]);
		if (step != null) portrait.SetPortrait(step.GetPortraitId()); else portrait.SetFaceIndex(Core.EmbeddedResourceLoader.GetInt(4597));
		string text = string.Empty;
		int level = track.GetLevel();
		// Truncated progress target for the meter.
		int progress = (int)(track.GetLevelProgress() * Core.EmbeddedResourceLoader.GetInt(4601));
		object[] args = new object[Core.EmbeddedResourceLoader.GetInt(4605)];
		args[Core.EmbeddedResourceLoader.GetInt(4609)] = (level + Core.EmbeddedResourceLoader.GetInt(4613)).ToString();
		text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(1868), string.Format(Core.LocaleSettings.GetInstance().GetText(Core.SecondaryResourceLoader.GetString(1893)), args)), Core.SecondaryResourceLoader.GetString(1908)));
		text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, track.GetName());
		((JMeter)progressMeter).SetValue((float)Core.EmbeddedResourceLoader.GetInt(4617));
		((JMeter)progressMeter).AnimateTo((float)progress, (float)Core.EmbeddedResourceLoader.GetInt(4621));
		infoText.SetText(text);
		int rankIndex = track.GetRankIndex();
		rankBadge.SetSprite5(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(1943), rankIndex + Core.EmbeddedResourceLoader.GetInt(4625)));
		((JObject)rankBadge).SetVisible(Core.GameConfig.GetInstance().IsRankBadgeEnabled());
		rankBadge.SetScale(new UnityEngine.Vector3(Core.EmbeddedResourceLoader.GetInt(4629), Core.EmbeddedResourceLoader.GetInt(4633), Core.EmbeddedResourceLoader.GetInt(4637)));
		notifyMark.SetVisible(Core.EmbeddedResourceLoader.GetInt(4641) != 0);
	}
	
	/// <summary>
	/// Same sequence as RefreshPartyInfo, but every constant, including the showingOwnAccount flag,
	/// comes from different loader keys, so edits to the shared steps must be made in both.
	/// </summary>
	public virtual void RefreshAccountInfo()
	{
		showingOwnAccount = Core.EmbeddedResourceLoader.GetInt(4645) != 0;
		Core.TutorialTrack track = Core.PlayerProgress.GetInstance().GetCurrentTrack();
		System.Collections.Generic.List<int> stepIds = track.GetStepIds(Core.EmbeddedResourceLoader.GetInt(4649));
		Core.TutorialStep step = null;
		// Portrait from a fixed step, with the default face as fallback.
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(stepIds, null)) if (stepIds.Count > Core.EmbeddedResourceLoader.GetInt(4653)) step = track.GetStep(stepIds[Core.EmbeddedResourceLoader.GetInt(4657)]);
		if (step != null) portrait.SetPortrait(step.GetPortraitId()); else portrait.SetFaceIndex(Core.EmbeddedResourceLoader.GetInt(4661));
		((DFButton2)portrait).SetEnabled(Core.EmbeddedResourceLoader.GetInt(4665) != 0);
		string text = string.Empty;
		int level = track.GetLevel();
		// The fraction is scaled and truncated toward zero.
		int progress = (int)(track.GetLevelProgress() * Core.EmbeddedResourceLoader.GetInt(4669));
		object[] args = new object[Core.EmbeddedResourceLoader.GetInt(4673)];
		args[Core.EmbeddedResourceLoader.GetInt(4677)] = (level + Core.EmbeddedResourceLoader.GetInt(4681)).ToString();
		text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(1868), string.Format(Core.LocaleSettings.GetInstance().GetText(Core.SecondaryResourceLoader.GetString(1893)), args)), Core.SecondaryResourceLoader.GetString(1908)));
		text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, track.GetName());
		((JMeter)progressMeter).SetValue((float)Core.EmbeddedResourceLoader.GetInt(4685));
		((JMeter)progressMeter).AnimateTo((float)progress, (float)Core.EmbeddedResourceLoader.GetInt(4689));
		infoText.SetText(text);
		JDynamicText buttonLabel = (JDynamicText)((JObject)actionButton).FindChild(Core.SecondaryResourceLoader.GetString(1927));
		JObject buttonIcon = ((JObject)actionButton).FindChild(Core.SecondaryResourceLoader.GetString(1938));
		buttonLabel.SetFontSize(Core.EmbeddedResourceLoader.GetInt(4693));
		((JObject)actionButton).SetVisible(Core.EmbeddedResourceLoader.GetInt(4697) != 0);
		int rankIndex = Core.PlayerProgress.GetInstance().GetRankIndex();
		rankBadge.SetSprite5(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(1943), rankIndex + Core.EmbeddedResourceLoader.GetInt(4701)));
		((JObject)rankBadge).SetVisible(Core.EmbeddedResourceLoader.GetInt(4705) != 0);
		rankBadge.SetScale(new UnityEngine.Vector3(Core.EmbeddedResourceLoader.GetInt(4709), Core.EmbeddedResourceLoader.GetInt(4713), Core.EmbeddedResourceLoader.GetInt(4717)));
		// The inventory unlock decides the button layout and the notify logic.
		if (Core.PlayerProgress.GetInstance().IsFeatureUnlocked(Core.SecondaryResourceLoader.GetString(1970)))
		{
			buttonIcon.SetVisible(Core.EmbeddedResourceLoader.GetInt(4721) != 0);
			((JObject)buttonLabel).SetPosition(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.GetInt(4725), Core.EmbeddedResourceLoader.GetInt(4729), Core.EmbeddedResourceLoader.GetInt(4733), Core.EmbeddedResourceLoader.GetInt(4737)));
			((JObject)buttonLabel).SetSize(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.GetInt(4741), Core.EmbeddedResourceLoader.GetInt(4745), Core.EmbeddedResourceLoader.GetInt(4749), Core.EmbeddedResourceLoader.GetInt(4753)));
			buttonLabel.SetStringCode(Core.SecondaryResourceLoader.GetString(1997));
			int inventoryLevel = Core.PlayerProgress.GetInstance().GetInventory().GetLevel();
			System.Collections.Generic.Dictionary<string, int> itemCounts = Core.PlayerProgress.GetInstance().GetInventory().GetItemCounts();
			int capacity = Core.GameConfig.GetInstance().GetCapacity(inventoryLevel) + Core.PlayerProgress.GetInstance().GetInventory().GetBonusSlots();
			int used = Core.EmbeddedResourceLoader.GetInt(4757);
			var keys = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(itemCounts.Keys);
			// The total of all item counts is compared against capacity below.
			while (keys.MoveNext())
			{
				object key = keys.Current;
				if (!(key is string)) key = Boo.Lang.Runtime.RuntimeServices.Coerce(key, typeof(string));
				var name = (string)key;
				used += itemCounts[name];
				UnityScript.Lang.UnityRuntimeServices.Update(keys, name);
			}
			// Visible only while at least one slot is free.
			notifyMark.SetVisible((capacity > used));
		}
		else
		{
			buttonIcon.SetVisible(Core.EmbeddedResourceLoader.GetInt(4761) != 0);
			((JObject)buttonLabel).SetPosition(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.GetInt(4765), Core.EmbeddedResourceLoader.GetInt(4769), Core.EmbeddedResourceLoader.GetInt(4773), Core.EmbeddedResourceLoader.GetInt(4777)));
			((JObject)buttonLabel).SetSize(new UnityEngine.Vector4(Core.EmbeddedResourceLoader.GetInt(4781), Core.EmbeddedResourceLoader.GetInt(4785), Core.EmbeddedResourceLoader.GetInt(4789), Core.EmbeddedResourceLoader.GetInt(4793)));
			buttonLabel.SetStringCode(Core.SecondaryResourceLoader.GetString(1997));
			notifyMark.SetVisible(Core.EmbeddedResourceLoader.GetInt(4797) != 0);
		}
	}
	
	/// <summary>
	/// Forwards to RefreshAccountInfo.
	/// </summary>
	public virtual void __n168ecebe5a48f35a3e7490a6() { RefreshAccountInfo(); }

	/// <summary>
	/// Creates the boost effect once, as a child of the portrait's transform; later calls do
	/// nothing. The initial active state and the flag come from loader values.
	/// </summary>
	public virtual void CreateTimerEffect()
	{
		if ((bool)boostEffect)
		{
		}
		else
		{
			boostEffect = Core.SpriteCache.GetInstance().CreateObject(Core.SecondaryResourceLoader.GetString(2050), portrait.cachedTransform);
			boostEffect.SetActive(Core.EmbeddedResourceLoader.GetInt(4801) != 0);
			boostEffect.transform.localPosition = new UnityEngine.Vector3(Core.EmbeddedResourceLoader.GetInt(4805), Core.EmbeddedResourceLoader.GetInt(4809), Core.EmbeddedResourceLoader.GetFloat(4813));
			boostEffectActive = Core.EmbeddedResourceLoader.GetInt(4817) != 0;
		}
	}
	
	/// <summary>
	/// Compares the boost end time with DateTime.Now on each call and calls SetActive only when the
	/// running state differs from boostEffectActive.
	/// </summary>
	public virtual void UpdateTimerState()
	{
		if (boostEffect == null) return;
		bool running = Core.PlayerProgress.GetInstance().GetBoostEndTime() > System.DateTime.Now;
		if (running && !boostEffectActive)
		{
			boostEffectActive = Core.EmbeddedResourceLoader.GetInt(4821) != 0;
			boostEffect.SetActive(Core.EmbeddedResourceLoader.GetInt(4825) != 0);
		}
		else if (!running && boostEffectActive)
		{
			boostEffectActive = Core.EmbeddedResourceLoader.GetInt(4829) != 0;
			boostEffect.SetActive(Core.EmbeddedResourceLoader.GetInt(4833) != 0);
		}
	}
	
	/// <summary>
	/// Every frame, keeps the effect in step with the boost timer once it has been created.
	/// </summary>
	public override void OnTick(float deltaTime)
	{
		if (boostEffect == null)
		{
		}
		else
			UpdateTimerState();
	}
	
	public virtual void SetLobbyMaster(DFLobbyMaster master)
	{
		lobbyMaster = master;
	}
	
	/// <summary>
	/// If the feature is locked, shows a locked notice for the same feature key. Otherwise
	/// showingOwnAccount picks account details or the inventory; lobbyMaster must be set by then.
	/// </summary>
	internal void OnActionClicked()
	{
		if (Core.PlayerProgress.GetInstance().IsFeatureUnlocked(Core.SecondaryResourceLoader.GetString(1970))) if (showingOwnAccount) lobbyMaster.ShowAccountDetails(); else lobbyMaster.ShowInventory(); else DFOverlay.GetInstance().ShowLockedNotice(Core.SecondaryResourceLoader.GetString(1970));
	}
	
	/// <summary>
	/// Does nothing until SetLobbyMaster has supplied a master.
	/// </summary>
	internal void OnPortraitClicked()
	{
		if (lobbyMaster == null)
		{
		}
		else
			lobbyMaster.ShowHeroList();
	}
}
