/*
 * Runs a game-over screen. OnInitialize caches child widgets and wires the retry and exit buttons.
 * ShowResult stores the retry token and prompt flags and creates a trajectory, which OnTick
 * advances to slide the banner and then lays out and fades in the buttons. Exit goes through
 * Leave, which scans the current stage's steps, may ask through an overlay popup, and ends in a
 * dungeon-master unit action. Retry either starts the quest sequence directly or goes through a
 * network continue request, buying a mission first when currency is short. While busy is set, all
 * three entry points return at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Boo.Lang;
using Boo.Lang.Runtime;
using JsonFx.Json;
using UnityEngine;

[Serializable]
public class DFGameOver : JObject
{
	private JSprite bannerSprite;

	private DFButton2 retryButton;

	private JDynamicText retryCostText;

	private DFButton2 exitButton;

	private JDynamicText messageText;

	private DFDungeonMaster dungeonMaster;

	private Vector4 bannerOrigin;

	private Core.TrajectoryCalculator trajectory;

	private bool buttonsSuppressed;

	private bool retryHidden;

	private bool skipPrompts;

	private bool busy;

	private int counter;

	private string retryToken;

	private bool freeRetry;

	public override void OnInitialize()
	{
		// The child lookups use fixed names and direct casts, so a renamed or retyped child throws
		// here. The cost text sits two levels below the retry button.
		this.bannerSprite = (JSprite)this.FindChild(Core.SecondaryResourceLoader.GetString(13112));
		this.retryButton = (DFButton2)this.FindChild(Core.SecondaryResourceLoader.GetString(133935));
		this.retryCostText = (JDynamicText)this.retryButton.FindChild(Core.SecondaryResourceLoader.GetString(133960)).FindChild(Core.SecondaryResourceLoader.GetString(133977));
		this.exitButton = (DFButton2)this.FindChild(Core.SecondaryResourceLoader.GetString(133994));
		this.messageText = (JDynamicText)this.FindChild(Core.SecondaryResourceLoader.GetString(134023));
		// Exit routes to Leave; retry routes through OnYesClicked, which chooses between the free
		// path and the paid path.
		this.exitButton.SetClickHandler((ICallable)new CompilerGenerated.VoidCallback(this.OnContinueClicked));
		this.retryButton.SetClickHandler((ICallable)new CompilerGenerated.VoidCallback(this.OnYesClicked));
		// ResetDisplay, OnTick and FadeSequence all place the banner relative to this captured
		// origin, so it must be read before any tween moves the banner.
		this.bannerOrigin = this.bannerSprite.GetPosition();
	}

	public virtual void SetDungeonMaster(DFDungeonMaster master)
	{
		this.dungeonMaster = master;
	}

	/// <summary>
	/// Dropping the token stops SendRetry from reusing one left over from an earlier result;
	/// ShowResult supplies a new one.
	/// </summary>
	public virtual void ResetState()
	{
		this.counter = Core.EmbeddedResourceLoader.GetInt(108454);
		this.retryToken = null;
		this.freeRetry = Core.EmbeddedResourceLoader.GetInt(108458) != 0;
		this.busy = Core.EmbeddedResourceLoader.GetInt(108462) != 0;
	}

	/// <summary>
	/// Changes freeRetry, which controls both the layout in UpdateButtons and which retry path
	/// OnYesClicked takes.
	/// </summary>
	public virtual bool EnableFreeRetry()
	{
		this.freeRetry = Core.EmbeddedResourceLoader.GetInt(108466) != 0;
		return Core.EmbeddedResourceLoader.GetInt(108470) != 0;
	}

	public virtual void Leave()
	{
		// While busy is set, a repeated exit tap is ignored.
		if (this.busy)
		{
			return;
		}
		Core.DelayedTextQueue.GetInstance().Clear();
		this.busy = Core.EmbeddedResourceLoader.GetInt(108474) != 0;
		// The binders below capture this selection object, so the popup callbacks receive the
		// targets chosen in this scan.
		DFGameOver.TargetSelection selection = new DFGameOver.TargetSelection();
		Core.TutorialStep[] steps = Core.PlayerProgress.GetInstance().GetCurrentStage().GetSteps();
		selection.primaryTarget = null;
		selection.secondaryTarget = null;
		selection.tertiaryTarget = null;
		int targetCount = Core.EmbeddedResourceLoader.GetInt(108478);
		int maxLevel = Core.EmbeddedResourceLoader.GetInt(108482);
		if (steps != null)
		{
			// The loop keeps the first step with state 0 as primary, the first pending step as
			// secondary, and the first step with a target as tertiary. It also counts
			// target-bearing steps and tracks the highest level. For example, with A (pending,
			// state 0) and B (has a target), primary and secondary are A and tertiary is B.
			int index = Core.EmbeddedResourceLoader.GetInt(108486);
			while (index < steps.Length)
			{
				if (steps[index].IsPending() && RuntimeServices.EqualityOperator(selection.secondaryTarget, null))
				{
					selection.secondaryTarget = steps[index];
				}
				Core.StepTarget target = steps[index].GetTarget();
				if (target != null)
				{
					targetCount += Core.EmbeddedResourceLoader.GetInt(108490);
					if (RuntimeServices.EqualityOperator(selection.tertiaryTarget, null))
					{
						selection.tertiaryTarget = steps[index];
					}
				}
				if (steps[index].GetState() == 0 && RuntimeServices.EqualityOperator(selection.primaryTarget, null))
				{
					selection.primaryTarget = steps[index];
				}
				if (steps[index].GetLevel() > maxLevel)
				{
					maxLevel = steps[index].GetLevel();
				}
				index += Core.EmbeddedResourceLoader.GetInt(108494);
			}
		}
		// Once the highest level reaches the loaded threshold, the primary prompt is never
		// offered.
		if (maxLevel >= Core.EmbeddedResourceLoader.GetInt(108498))
		{
			selection.primaryTarget = null;
		}
		// Without this flag, the secondary prompt is dropped and the target count is reset, which
		// changes the check after the popups.
		if (!Core.PlayerProgress.GetInstance().HasFlag(Core.SecondaryResourceLoader.GetString(134042)))
		{
			selection.secondaryTarget = null;
			targetCount = Core.EmbeddedResourceLoader.GetInt(108502);
		}
		// The primary prompt also needs the flag whose string ExitWithPrimary passes as its tag.
		if (!Core.PlayerProgress.GetInstance().HasFlag(Core.SecondaryResourceLoader.GetString(8022)))
		{
			selection.primaryTarget = null;
		}
		// Prompts are tried in order — primary, then secondary, then tertiary — and each one
		// returns, so at most one popup appears. skipPrompts bypasses all of them. Every popup's
		// cancel path still leaves, without a step.
		if (!RuntimeServices.EqualityOperator(selection.primaryTarget, null) && !this.skipPrompts)
		{
			DFOverlay.GetInstance().ShowChoicePopup(Core.SecondaryResourceLoader.GetString(134051), new string[Core.EmbeddedResourceLoader.GetInt(108506)], (ICallable)new CompilerGenerated.VoidCallback(new DFGameOver.ExitSelectionBinder(selection, this).ExitWithPrimary), (ICallable)new CompilerGenerated.VoidCallback(this.OnOverlayCancel));
			return;
		}
		if (!RuntimeServices.EqualityOperator(selection.secondaryTarget, null) && !this.skipPrompts)
		{
			DFOverlay.GetInstance().ShowChoicePopup(Core.SecondaryResourceLoader.GetString(134086), new string[Core.EmbeddedResourceLoader.GetInt(108510)], (ICallable)new CompilerGenerated.VoidCallback(new DFGameOver.SecondaryExitBinder(selection, this).ExitWithSecondary), (ICallable)new CompilerGenerated.VoidCallback(this.OnOverlayNoEntries));
			return;
		}
		// With no steps, or a count that does not exceed the step count, the player leaves at
		// once. For example, 4 steps with a count of 4 leave here, while a count of 5 goes on to
		// the tertiary prompt.
		if (steps == null || targetCount <= steps.Length)
		{
			this.SendLeave();
			return;
		}
		if (!RuntimeServices.EqualityOperator(selection.tertiaryTarget, null) && !this.skipPrompts)
		{
			DFOverlay.GetInstance().ShowChoicePopup(Core.SecondaryResourceLoader.GetString(134115), new string[Core.EmbeddedResourceLoader.GetInt(108514)], (ICallable)new CompilerGenerated.VoidCallback(new DFGameOver.TertiaryExitBinder(selection, this).ExitWithTertiary), (ICallable)new CompilerGenerated.VoidCallback(this.OnOverlayDismiss));
			return;
		}
		this.SendLeave();
	}

	private void SendLeave()
	{
		this.dungeonMaster.SendUnitAction(null, null, Core.EmbeddedResourceLoader.GetInt(108518) != 0);
	}

	/// <summary>
	/// Carries the chosen step and tag to the dungeon master; the overload above sends null for
	/// both.
	/// </summary>
	private void SendLeave(Core.TutorialStep step, string tag)
	{
		this.dungeonMaster.SendUnitAction(step, tag, Core.EmbeddedResourceLoader.GetInt(108522) != 0);
	}

	public virtual void RequestRetry()
	{
		if (this.busy)
		{
			return;
		}
		// Uses the same cost and currency comparison as UpdateButtons, so the red or normal cost
		// colour matches whether tapping leads to the purchase prompt.
		int cost = Core.GameConfig.GetInstance().GetRetryCost();
		if (cost > Core.PlayerProgress.GetInstance().GetCurrency())
		{
			DFGameOver.BattleResult result = new DFGameOver.BattleResult();
			result.battleId = Core.EmbeddedResourceLoader.GetInt(108526);
			result.battleRecord = Core.ProgressTracker.GetInstance().GetMission(result.battleId);
			string missionName = Core.ProgressTracker.GetInstance().GetMissionName(result.battleId);
			string price = result.battleRecord.GetPrice().ToString();
			string[] args = new string[Core.EmbeddedResourceLoader.GetInt(108530)];
			args[Core.EmbeddedResourceLoader.GetInt(108534)] = price;
			args[Core.EmbeddedResourceLoader.GetInt(108538)] = missionName;
			// Confirming starts this chain: BattleStartConfirmer, then PurchaseMission, then
			// BattleJoinHandler, then OnMessageDismissed, and finally SendRetry. The cancel
			// callback is null, so declining does nothing more.
			DFOverlay.GetInstance().ShowConfirmPopup(Core.SecondaryResourceLoader.GetString(134150), args, (ICallable)new CompilerGenerated.VoidCallback(new DFGameOver.BattleStartConfirmer(result, this).ConfirmBattleStart), null);
			return;
		}
		this.SendRetry();
	}

	private void SendRetry()
	{
		this.busy = Core.EmbeddedResourceLoader.GetInt(108542) != 0;
		DFOverlay.GetInstance().ShowLoading();
		// Sends the token stored by ShowResult; OnRetryResponse handles the reply, including
		// turning the loading overlay off on failure.
		DFNetwork.GetInstance().RequestContinue(this.retryToken, DFNetwork.EXCEPTION_YESNO_RESET, (ICallable)new CompilerGenerated.CoroutineCallback(this.OnRetryResponse));
	}

	public virtual void RetryFree()
	{
		if (this.busy)
		{
			return;
		}
		this.busy = Core.EmbeddedResourceLoader.GetInt(108546) != 0;
		// StartCoroutine runs the sequence only until its first yield before returning, so the
		// second write to busy happens while the quest sequence is still running.
		UnityEngine.Coroutine coroutine = this.StartCoroutine_Auto(this.dungeonMaster.RunQuestSequence());
		this.busy = Core.EmbeddedResourceLoader.GetInt(108550) != 0;
	}

	public virtual void ResetDisplay()
	{
		// The banner's start position is the origin plus a loaded offset; the slide that follows
		// is driven by OnTick.
		this.bannerSprite.SetPosition(this.bannerOrigin + new Vector4(Core.EmbeddedResourceLoader.GetInt(108554), Core.EmbeddedResourceLoader.GetFloat(108558), Core.EmbeddedResourceLoader.GetInt(108562), Core.EmbeddedResourceLoader.GetInt(108566)));
		this.bannerSprite.SetVisible(Core.EmbeddedResourceLoader.GetInt(108570) != 0);
		bool spriteSet = this.bannerSprite.SetSprite4(Core.SpriteCache.GetInstance().GetCollection(), Core.SecondaryResourceLoader.GetString(134185));
		this.messageText.SetVisible(Core.EmbeddedResourceLoader.GetInt(108574) != 0);
		this.retryButton.SetVisible(Core.EmbeddedResourceLoader.GetInt(108578) != 0);
		this.exitButton.SetVisible(Core.EmbeddedResourceLoader.GetInt(108582) != 0);
	}

	/// <summary>
	/// In the paid mode, this shows the cost and colours it by affordability, then places both
	/// buttons, or only the exit button when retry is hidden. In the free mode, it shows a fixed
	/// label and places only the retry button.
	/// </summary>
	private void UpdateButtons()
	{
		if (!this.freeRetry)
		{
			int cost = Core.GameConfig.GetInstance().GetRetryCost();
			this.retryCostText.SetText(cost.ToString());
			if (cost > Core.PlayerProgress.GetInstance().GetCurrency())
			{
				this.retryCostText.SetBaseColor(new Color(Core.EmbeddedResourceLoader.GetInt(108586), Core.EmbeddedResourceLoader.GetInt(108590), Core.EmbeddedResourceLoader.GetInt(108594)));
			}
			else
			{
				this.retryCostText.SetBaseColor(new Color(Core.EmbeddedResourceLoader.GetInt(108598), Core.EmbeddedResourceLoader.GetInt(108602), Core.EmbeddedResourceLoader.GetInt(108606)));
			}
			if (!this.retryHidden)
			{
				this.retryButton.SetPosition(new Vector4(Core.EmbeddedResourceLoader.GetFloat(108610), Core.EmbeddedResourceLoader.GetFloat(108614), Core.EmbeddedResourceLoader.GetInt(108618), Core.EmbeddedResourceLoader.GetInt(108622)));
				this.exitButton.SetPosition(new Vector4(Core.EmbeddedResourceLoader.GetFloat(108626), Core.EmbeddedResourceLoader.GetFloat(108630), Core.EmbeddedResourceLoader.GetInt(108634), Core.EmbeddedResourceLoader.GetInt(108638)));
			}
			else
			{
				this.exitButton.SetPosition(new Vector4(Core.EmbeddedResourceLoader.GetFloat(108642), Core.EmbeddedResourceLoader.GetFloat(108646), Core.EmbeddedResourceLoader.GetInt(108650), Core.EmbeddedResourceLoader.GetInt(108654)));
			}
		}
		else
		{
			this.retryCostText.SetText(Core.SecondaryResourceLoader.GetString(1526));
			this.retryCostText.SetBaseColor(new Color(Core.EmbeddedResourceLoader.GetInt(108658), Core.EmbeddedResourceLoader.GetInt(108662), Core.EmbeddedResourceLoader.GetInt(108666)));
			this.retryButton.SetPosition(new Vector4(Core.EmbeddedResourceLoader.GetFloat(108670), Core.EmbeddedResourceLoader.GetFloat(108674), Core.EmbeddedResourceLoader.GetInt(108678), Core.EmbeddedResourceLoader.GetInt(108682)));
		}
	}

	/// <summary>
	/// Only stores state and returns an empty enumerator, so yielding on it finishes at once; the
	/// motion happens in OnTick. The trajectory's third argument scales with screen height.
	/// </summary>
	public virtual IEnumerator ShowResult(string token, bool hideRetry, bool noPrompts)
	{
		Vector2 screenSize = this.GetScreenSize();
		this.trajectory = new Core.TrajectoryCalculator((float)Core.EmbeddedResourceLoader.GetInt(108686), (float)Core.EmbeddedResourceLoader.GetInt(108690), screenSize.y / (float)Core.EmbeddedResourceLoader.GetInt(108694));
		this.buttonsSuppressed = Core.EmbeddedResourceLoader.GetInt(108698) != 0;
		this.retryHidden = hideRetry;
		this.SetForcedUpdate(Core.EmbeddedResourceLoader.GetInt(108702) != 0);
		this.retryToken = token;
		this.skipPrompts = noPrompts;
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}

	/// <summary>
	/// The fade runs as the hand-written FadeSequence generator rather than as an iterator method.
	/// </summary>
	public virtual IEnumerator HideResult()
	{
		return new DFGameOver.FadeSequence(this).GetEnumerator();
	}

	/// <summary>
	/// Clearing the trajectory makes the next OnTick stop moving the banner; the token is dropped
	/// as well.
	/// </summary>
	public override void OnDispose()
	{
		this.trajectory = null;
		this.SetForcedUpdate(Core.EmbeddedResourceLoader.GetInt(108706) != 0);
		this.retryToken = null;
	}

	/// <summary>
	/// With no trajectory, this only writes the forced-update flag and returns. Otherwise the
	/// trajectory's current value goes into the fourth component of the banner offset.
	/// </summary>
	public override void OnTick(float deltaTime)
	{
		if (RuntimeServices.EqualityOperator(this.trajectory, null))
		{
			this.SetForcedUpdate(Core.EmbeddedResourceLoader.GetInt(108710) != 0);
			return;
		}
		this.trajectory.Advance(deltaTime);
		float offset = this.trajectory.GetValue();
		this.bannerSprite.SetPosition(this.bannerOrigin + new Vector4(Core.EmbeddedResourceLoader.GetInt(108714), Core.EmbeddedResourceLoader.GetInt(108718), Core.EmbeddedResourceLoader.GetInt(108722), offset));
		// The trajectory is cleared first, so this block runs once per ShowResult. The retry
		// button appears unless it is hidden, the exit button appears only outside free-retry
		// mode, and neither appears when the buttons are suppressed.
		if (this.trajectory.IsFinished())
		{
			this.trajectory = null;
			if (!this.buttonsSuppressed)
			{
				this.UpdateButtons();
				if (!this.retryHidden)
				{
					this.retryButton.SetAlpha((float)Core.EmbeddedResourceLoader.GetInt(108726));
					this.retryButton.SetVisible(Core.EmbeddedResourceLoader.GetInt(108730) != 0);
					this.retryButton.AddEffect(new Core.ScaleTween((float)Core.EmbeddedResourceLoader.GetInt(108734), (float)Core.EmbeddedResourceLoader.GetInt(108738), Core.EmbeddedResourceLoader.GetFloat(108742)));
				}
				if (!this.freeRetry)
				{
					this.exitButton.SetAlpha((float)Core.EmbeddedResourceLoader.GetInt(108746));
					this.exitButton.SetVisible(Core.EmbeddedResourceLoader.GetInt(108750) != 0);
					this.exitButton.AddEffect(new Core.ScaleTween((float)Core.EmbeddedResourceLoader.GetInt(108754), (float)Core.EmbeddedResourceLoader.GetInt(108758), Core.EmbeddedResourceLoader.GetFloat(108762)));
				}
			}
			this.SetForcedUpdate(Core.EmbeddedResourceLoader.GetInt(108766) != 0);
		}
	}

	internal void OnContinueClicked()
	{
		this.Leave();
	}

	internal void OnYesClicked()
	{
		if (this.freeRetry)
		{
			this.RetryFree();
		}
		else
		{
			this.RequestRetry();
		}
	}

	/// <summary>
	/// All three popup dismiss handlers send a plain leave, so declining any prompt still exits the
	/// screen.
	/// </summary>
	internal void OnOverlayCancel()
	{
		this.SendLeave();
	}

	internal void OnOverlayNoEntries()
	{
		this.SendLeave();
	}

	internal void OnOverlayDismiss()
	{
		this.SendLeave();
	}

	/// <summary>
	/// Closes the purchase result and then goes on to the paid continue request.
	/// </summary>
	internal void OnMessageDismissed()
	{
		DFOverlay.GetInstance().ClosePurchaseResult();
		this.SendRetry();
	}

	/// <summary>
	/// Response data is applied whenever it is present, even when an error is also reported. busy
	/// is then rewritten, and an error or an unexpected status shows the resolved message and
	/// stops.
	/// </summary>
	internal void OnRetryResponse(object error, object status, Dictionary<string, object> data)
	{
		if (!RuntimeServices.EqualityOperator(data, null))
		{
			Core.PlayerProgress.GetInstance().MarkRefreshed(Core.SecondaryResourceLoader.GetString(134210));
			System.Collections.Generic.List<Core.TutorialStep> list = Core.PlayerProgress.GetInstance().ApplyData(data);
		}
		this.busy = Core.EmbeddedResourceLoader.GetInt(108770) != 0;
		if (!RuntimeServices.EqualityOperator(error, null) || !RuntimeServices.EqualityOperator(status, Core.EmbeddedResourceLoader.GetInt(108774)))
		{
			DFOverlay.GetInstance().HideLoading();
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[Core.EmbeddedResourceLoader.GetInt(108778)], null);
			return;
		}
		// Only a clean response reaches this line and starts the quest sequence.
		this.StartCoroutine_Auto(this.dungeonMaster.RunQuestSequence());
	}

	/// <summary>
	/// Holds the three candidate steps found by Leave, for the popup callbacks to use.
	/// </summary>
	[Serializable]
	internal sealed class TargetSelection
	{
		internal Core.TutorialStep primaryTarget;

		internal Core.TutorialStep secondaryTarget;

		internal Core.TutorialStep tertiaryTarget;
	}

	/// <summary>
	/// Shares the mission id and its record between the confirm step and the purchase callback.
	/// </summary>
	[Serializable]
	internal sealed class BattleResult
	{
		internal int battleId;

		internal Core.MissionData battleRecord;
	}

	[Serializable]
	internal sealed class ExitSelectionBinder
	{
		internal DFGameOver.TargetSelection selection;

		internal DFGameOver owner;

		public ExitSelectionBinder(DFGameOver.TargetSelection selection, DFGameOver owner)
		{
			this.selection = selection;
			this.owner = owner;
		}

		/// <summary>
		/// Passes the same string used in Leave's flag check as the tag.
		/// </summary>
		public void ExitWithPrimary()
		{
			this.owner.SendLeave(this.selection.primaryTarget, Core.SecondaryResourceLoader.GetString(8022));
		}
	}

	[Serializable]
	internal sealed class SecondaryExitBinder
	{
		internal DFGameOver.TargetSelection selection;

		internal DFGameOver owner;

		public SecondaryExitBinder(DFGameOver.TargetSelection selection, DFGameOver owner)
		{
			this.selection = selection;
			this.owner = owner;
		}

		public void ExitWithSecondary()
		{
			this.owner.SendLeave(this.selection.secondaryTarget, null);
		}
	}

	[Serializable]
	internal sealed class TertiaryExitBinder
	{
		internal DFGameOver.TargetSelection selection;

		internal DFGameOver owner;

		public TertiaryExitBinder(DFGameOver.TargetSelection selection, DFGameOver owner)
		{
			this.selection = selection;
			this.owner = owner;
		}

		public void ExitWithTertiary()
		{
			this.owner.SendLeave(this.selection.tertiaryTarget, null);
		}
	}

	[Serializable]
	internal sealed class BattleJoinHandler
	{
		internal DFGameOver.BattleResult result;

		internal DFGameOver owner;

		public BattleJoinHandler(DFGameOver.BattleResult result, DFGameOver owner)
		{
			this.result = result;
			this.owner = owner;
		}

		/// <summary>
		/// ToBool treats any truthy error object as a failure. On failure, busy is rewritten and a
		/// message is shown. On success, the data is applied and a purchase result appears;
		/// dismissing it continues the retry.
		/// </summary>
		public void OnBattleJoined(object error, int status, Dictionary<string, object> data)
		{
			if (RuntimeServices.ToBool(error) || status != Core.EmbeddedResourceLoader.GetInt(108782))
			{
				this.owner.busy = Core.EmbeddedResourceLoader.GetInt(108786) != 0;
				DFOverlay.GetInstance().HideLoading();
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[Core.EmbeddedResourceLoader.GetInt(108790)], null);
				return;
			}
			Core.PlayerProgress.GetInstance().MarkUpdated(Core.SecondaryResourceLoader.GetString(134237));
			Core.PlayerProgress.GetInstance().ApplyData(data);
			DFOverlay.GetInstance().HideLoading();
			DFOverlay.GetInstance().ShowPurchaseResult(this.result.battleRecord.GetIcon(), Core.SecondaryResourceLoader.GetString(109138), (ICallable)new CompilerGenerated.VoidCallback(this.owner.OnMessageDismissed));
		}
	}

	[Serializable]
	internal sealed class BattleStartConfirmer
	{
		internal DFGameOver.BattleResult result;

		internal DFGameOver owner;

		public BattleStartConfirmer(DFGameOver.BattleResult result, DFGameOver owner)
		{
			this.result = result;
			this.owner = owner;
		}

		/// <summary>
		/// Swaps the confirmation popup for the loading overlay before the purchase request goes
		/// out.
		/// </summary>
		public void ConfirmBattleStart()
		{
			DFOverlay.GetInstance().HidePopup();
			DFOverlay.GetInstance().ShowLoading();
			Core.ProgressTracker.GetInstance().PurchaseMission(this.result.battleId, (ICallable)new CompilerGenerated.ErrorCallback(new DFGameOver.BattleJoinHandler(this.result, this.owner).OnBattleJoined));
		}
	}

	[Serializable]
	internal sealed class FadeSequence : GenericGenerator<object>
	{
		[Serializable]
		internal sealed class FadeSequenceEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal int state;

			internal Vector2 startPosition;

			internal DFGameOver owner;

			public FadeSequenceEnumerator(DFGameOver owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// _state 2 resumes after the wait, and 1 means finished. On the first pass, it takes a
			/// tick id, stops the trajectory, hides the buttons and text, and tweens the banner
			/// down one screen height and its alpha to 0 over 0.3 s.
			/// </summary>
			public override bool MoveNext()
			{
				switch (this._state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// The id taken here is checked after the wait, by IsBeforeTickLimit.
				this.state = this.owner.NextTickId();
				this.owner.trajectory = null;
				this.owner.retryButton.ClearEffects();
				this.owner.exitButton.ClearEffects();
				this.owner.retryButton.SetVisible(false);
				this.owner.exitButton.SetVisible(false);
				this.owner.messageText.SetVisible(false);
				this.startPosition = new Vector2(this.owner.bannerOrigin.z, this.owner.bannerOrigin.w);
				this.owner.bannerSprite.ClearEffects();
				this.owner.bannerSprite.AddEffect(new Core.ShakeTween(new Vector4(this.owner.bannerOrigin.x, this.owner.bannerOrigin.y, this.startPosition.x, this.startPosition.y + this.owner.GetScreenSize().y), 0.3f));
				this.owner.bannerSprite.AddEffect(new Core.ScaleTween(this.owner.bannerSprite.GetAlpha(), 0f, 0.3f));
				return this.Yield(2, new WaitForSeconds(0.3f));
			// When IsBeforeTickLimit holds for that id, the generator ends without resetting the
			// banner. Otherwise it restores the banner to its origin, stops forced updates and
			// hides the whole object.
			resume2:
				if (this.owner.IsBeforeTickLimit(this.state))
				{
					return this.YieldDefault(1);
				}
				this.owner.bannerSprite.ClearEffects();
				this.owner.bannerSprite.SetVisible(false);
				this.owner.bannerSprite.SetPosition(this.owner.bannerOrigin);
				this.owner.SetForcedUpdate(false);
				this.owner.SetVisible(false);
				return this.YieldDefault(1);
			}
		}

		internal DFGameOver owner;

		public FadeSequence(DFGameOver owner)
		{
			this.owner = owner;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new DFGameOver.FadeSequence.FadeSequenceEnumerator(this.owner);
		}
	}
}
