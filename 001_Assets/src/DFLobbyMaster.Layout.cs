/*
 * Keeps a stack of show/hide callback pairs, each level with a saved status title, and animates
 * the lobby panels in and out. PushCallback and PushCallbackWithText push onto three parallel
 * stacks (callbackStack, deferredCallbacks, navigationHistory) in step, and call ApplyLayout when
 * the new depth equals a configured count. PopCallback pops all three together and restores the
 * saved StatusText code. When the stack empties and isLocked is false, it calls RefreshLayout.
 * ApplyLayout, HideLobbyForChatting and RestoreLobbyAfterChatting move panels with ShakeTween
 * effects based on shared offsets, so each hide and its restore agree on the resting positions.
 */
#pragma warning disable 109 

using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using JsonFx.Json;
using Core;

public partial class DFLobbyMaster : JObject
{
	/// <summary>
	/// Returns the top onShow callback and throws away its paired onHide. On an empty stack it logs
	/// a warning and returns null, leaving all three stacks untouched.
	/// </summary>
	public virtual ICallable PopCallback()
	{
		ICallable result;
		if (callbackStack.Count == 0)
		{
			UnityEngine.Debug.LogWarning(SecondaryResourceLoader.bxs(162619));
			result = null;
		}
		else
		{
			ICallable callback = callbackStack.Pop();
			// Popped only to keep deferredCallbacks aligned with callbackStack. Its value is not
			// used here.
			deferredCallbacks.Pop();
			// Restores the StatusText code that the matching push saved before replacing it.
			string title = navigationHistory.Pop();
			StatusText.SetStringCode(title);
			// Re-lays out the lobby only when the last level has been popped and the layout is not
			// locked. Nested pops below the top level leave the layout as it is.
			if (callbackStack.Count == 0 && !isLocked)
				RefreshLayout(EmbeddedResourceLoader.bxn(128427) != 0);
			result = callback;
		}
		return result;
	}
	/// <summary>
	/// Saves the current status code, then shows a fixed one. ApplyLayout runs only when the new
	/// count exactly equals the configured value, so pushes that go deeper than that level do not
	/// replay the layout animation.
	/// </summary>
	public virtual void PushCallback(ICallable onShow, ICallable onHide)
	{
		callbackStack.Push(onShow);
		deferredCallbacks.Push(onHide);
		// Must be read before SetStringCode overwrites it. Otherwise PopCallback would restore the
		// wrong title.
		navigationHistory.Push(StatusText.__n465a2bc90d4b81f7bbea3071());
		StatusText.SetStringCode(SecondaryResourceLoader.bxs(162765));
		if (callbackStack.Count == EmbeddedResourceLoader.bxn(128431))
			ApplyLayout();
	}
	/// <summary>
	/// Same stack handling as PushCallback, but the caller supplies the status code shown at this
	/// level.
	/// </summary>
	public virtual void PushCallbackWithText(string title, ICallable onShow, ICallable onHide)
	{
		callbackStack.Push(onShow);
		deferredCallbacks.Push(onHide);
		navigationHistory.Push(StatusText.__n465a2bc90d4b81f7bbea3071());
		StatusText.SetStringCode(title);
		if (callbackStack.Count == EmbeddedResourceLoader.bxn(128435))
			ApplyLayout();
	}
	/// <summary>
	/// Picks one of two fixed chat-panel rest positions depending on IsTutorialBlocking.
	/// ApplyLayout, HideLobbyForChatting and RestoreLobbyAfterChatting all read it, so a change to
	/// the tutorial state moves the panel's base in all of them.
	/// </summary>
	private Vector4 ComputeChattingOffset()
	{
		return !IsTutorialBlocking() ? new Vector4(EmbeddedResourceLoader.bxn(128455), EmbeddedResourceLoader.bxn(128459), EmbeddedResourceLoader.bxn(128463), EmbeddedResourceLoader.bxn(128467)) : new Vector4(EmbeddedResourceLoader.bxn(128439), EmbeddedResourceLoader.bxn(128443), EmbeddedResourceLoader.bxn(128447), EmbeddedResourceLoader.bxn(128451));
	}
	/// <summary>
	/// The layout mode passed to UpdateLayout depends on the tutorial state. The panel's callbacks
	/// are wired to HideLobbyForChatting and RestoreLobbyAfterChatting, so the chat panel itself
	/// drives the lobby hide and restore.
	/// </summary>
	private void ArrangeChattingPanelLeft()
	{
		if (IsTutorialBlocking())
			chattingPanel.UpdateLayout(EmbeddedResourceLoader.bxn(128471));
		else
			chattingPanel.UpdateLayout(EmbeddedResourceLoader.bxn(128475));
		int depth = EmbeddedResourceLoader.bxn(128479);
		// Vector3 is a struct, so only the copy's z changes here. The write-back below is what
		// applies the depth, and it keeps the panel's x and y unchanged.
		Vector3 position = chattingPanel.cachedTransform.localPosition;
		position.z = depth;
		chattingPanel.cachedTransform.localPosition = position;
		chattingPanel.SetMessage(SecondaryResourceLoader.bxs(131553), (ICallable)new CompilerGenerated.VoidCallback(this.HideLobbyForChatting), (ICallable)new CompilerGenerated.VoidCallback(this.RestoreLobbyAfterChatting));
	}
	/// <summary>
	/// Puts the chat panel at a fixed position rather than a tutorial-dependent offset. Its
	/// callbacks are the guild show and hide routines.
	/// </summary>
	private void ArrangeChattingPanelTop()
	{
		((JObject)chattingPanel).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(128483), EmbeddedResourceLoader.bxn(128487), EmbeddedResourceLoader.bxn(128491), EmbeddedResourceLoader.bxn(128495)));
		chattingPanel.UpdateLayout(EmbeddedResourceLoader.bxn(128499));
		int depth = EmbeddedResourceLoader.bxn(128503);
		Vector3 position = chattingPanel.cachedTransform.localPosition;
		position.z = depth;
		chattingPanel.cachedTransform.localPosition = position;
		chattingPanel.SetMessage(SecondaryResourceLoader.bxs(19038), (ICallable)new CompilerGenerated.VoidCallback(ShowGuildRoutineA), (ICallable)new CompilerGenerated.VoidCallback(HideGuildRoutineA));
	}
	/// <summary>
	/// Bottom counterpart of ArrangeChattingPanelTop. It uses its own fixed position and layout
	/// values and wires the champion show and hide routines.
	/// </summary>
	private void ArrangeChattingPanelBottom()
	{
		((JObject)chattingPanel).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(128507), EmbeddedResourceLoader.bxn(128511), EmbeddedResourceLoader.bxn(128515), EmbeddedResourceLoader.bxn(128519)));
		chattingPanel.UpdateLayout(EmbeddedResourceLoader.bxn(128523));
		int depth = EmbeddedResourceLoader.bxn(128527);
		Vector3 position = chattingPanel.cachedTransform.localPosition;
		position.z = depth;
		chattingPanel.cachedTransform.localPosition = position;
		chattingPanel.SetMessage(SecondaryResourceLoader.bxs(11724), (ICallable)new CompilerGenerated.VoidCallback(ShowChampionRoutineA), (ICallable)new CompilerGenerated.VoidCallback(HideChampionRoutineA));
	}
	/// <summary>
	/// Rest position for buttonPool, chosen by tutorial state in the same way as
	/// ComputeChattingOffset.
	/// </summary>
	private Vector4 ComputeDialogOffset()
	{
		return !IsTutorialBlocking() ? new Vector4(EmbeddedResourceLoader.bxn(128547), EmbeddedResourceLoader.bxn(128551), EmbeddedResourceLoader.bxn(128555), EmbeddedResourceLoader.bxn(128559)) : new Vector4(EmbeddedResourceLoader.bxn(128531), EmbeddedResourceLoader.bxn(128535), EmbeddedResourceLoader.bxn(128539), EmbeddedResourceLoader.bxn(128543));
	}
	/// <summary>
	/// Sets each lobby button's enabled state, then tweens every panel that is currently shown from
	/// its rest offset by a fixed delta.
	/// </summary>
	public virtual void ApplyLayout()
	{
		battleButton.SetEnabled(EmbeddedResourceLoader.bxn(128563) != 0);
		teamButton.SetEnabled(EmbeddedResourceLoader.bxn(128567) != 0);
		fusionButton.SetEnabled(EmbeddedResourceLoader.bxn(128571) != 0);
		magiclabButton.SetEnabled(EmbeddedResourceLoader.bxn(128575) != 0);
		equipButton.SetEnabled(EmbeddedResourceLoader.bxn(128579) != 0);
		cancelButton.SetEnabled(EmbeddedResourceLoader.bxn(128583) != 0);
		FilterButton.SetEnabled(EmbeddedResourceLoader.bxn(128587) != 0);
		confirmButton.SetEnabled(EmbeddedResourceLoader.bxn(128591) != 0);
		closeButton.SetEnabled(EmbeddedResourceLoader.bxn(128595) != 0);
		// A hidden or inactive panel is skipped entirely. Effects are cleared first so the new
		// tween does not run on top of a previous one.
		if (headerPanel.IsActiveAndVisible())
		{
			headerPanel.ClearEffects();
			// The target is the rest offset plus a constant delta. The repeat count and the bool
			// flag also come from bxn values.
			headerPanel.AddEffectWithRepeat(new ShakeTween(headerOffset + new Vector4(EmbeddedResourceLoader.bxn(128599), EmbeddedResourceLoader.bxn(128603), EmbeddedResourceLoader.bxn(128607), EmbeddedResourceLoader.bxn(128611)), EmbeddedResourceLoader.ste(128615)), EmbeddedResourceLoader.bxn(128619), EmbeddedResourceLoader.bxn(128623) != 0);
		}
		if (((JObject)chattingPanel).IsActiveAndVisible())
		{
			((JObject)chattingPanel).ClearEffects();
			((JObject)chattingPanel).AddEffectWithRepeat(new ShakeTween(ComputeChattingOffset() + new Vector4(EmbeddedResourceLoader.bxn(128627), EmbeddedResourceLoader.bxn(128631), EmbeddedResourceLoader.bxn(128635), EmbeddedResourceLoader.bxn(128639)), EmbeddedResourceLoader.ste(128643)), EmbeddedResourceLoader.bxn(128647), EmbeddedResourceLoader.bxn(128651) != 0);
		}
		if (buttonPool.IsActiveAndVisible())
		{
			buttonPool.ClearEffects();
			buttonPool.AddEffectWithRepeat(new ShakeTween(ComputeDialogOffset() + new Vector4(EmbeddedResourceLoader.bxn(128655), EmbeddedResourceLoader.bxn(128659), EmbeddedResourceLoader.bxn(128663), EmbeddedResourceLoader.bxn(128667)), EmbeddedResourceLoader.ste(128671)), EmbeddedResourceLoader.bxn(128675), EmbeddedResourceLoader.bxn(128679) != 0);
		}
		if (((JObject)eventPanel).IsActiveAndVisible())
		{
			((JObject)eventPanel).ClearEffects();
			((JObject)eventPanel).AddEffectWithRepeat(new ShakeTween(eventPanelOffset + new Vector4(EmbeddedResourceLoader.bxn(128683), EmbeddedResourceLoader.bxn(128687), EmbeddedResourceLoader.bxn(128691), EmbeddedResourceLoader.bxn(128695)), EmbeddedResourceLoader.ste(128699)), EmbeddedResourceLoader.bxn(128703), EmbeddedResourceLoader.bxn(128707) != 0);
		}
		if (((JObject)accountBar).IsActiveAndVisible())
		{
			((JObject)accountBar).ClearEffects();
			((JObject)accountBar).AddEffectWithRepeat(new ShakeTween(accountBarBounds + new Vector4(EmbeddedResourceLoader.bxn(128711), EmbeddedResourceLoader.bxn(128715), EmbeddedResourceLoader.bxn(128719), EmbeddedResourceLoader.bxn(128723)), EmbeddedResourceLoader.ste(128727)), EmbeddedResourceLoader.bxn(128731), EmbeddedResourceLoader.bxn(128735) != 0);
		}
		// Swipe stays off until RestoreLobbyAfterChatting calls EnableSwipe.
		scrollArea.DisableSwipe();
		bottomBar.SetVisible(EmbeddedResourceLoader.bxn(128739) != 0);
		footerPanel.ClearEffects();
		// The footer target is an absolute vector, not an offset-based one, so it does not follow
		// any stored base.
		footerPanel.AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(128743), EmbeddedResourceLoader.bxn(128747), EmbeddedResourceLoader.bxn(128751), EmbeddedResourceLoader.bxn(128755)), EmbeddedResourceLoader.ste(128759)), EmbeddedResourceLoader.bxn(128763), EmbeddedResourceLoader.bxn(128767) != 0);
		// With no ServerConnection, the back button gets an alpha, a visibility and a ScaleTween.
		// With a connection it only gets an alpha and a visibility, with no animation.
		if (ServerConnection == null)
		{
			((JObject)BackButton).ClearEffects();
			((JObject)BackButton).SetAlpha(EmbeddedResourceLoader.bxn(128771));
			((JObject)BackButton).SetVisible(EmbeddedResourceLoader.bxn(128775) != 0);
			((JObject)BackButton).AddEffect(new ScaleTween(EmbeddedResourceLoader.bxn(128779), EmbeddedResourceLoader.bxn(128783), EmbeddedResourceLoader.ste(128787)));
		}
		else
		{
			((JObject)BackButton).ClearEffects();
			((JObject)BackButton).SetAlpha(EmbeddedResourceLoader.bxn(128791));
			((JObject)BackButton).SetVisible(EmbeddedResourceLoader.bxn(128795) != 0);
		}
	}
	/// <summary>
	/// Sets SessionToggle and BackButton visibility from their own configured flags.
	/// ShowSecondaryPanels does the same with a second pair of flags.
	/// </summary>
	public virtual void HideSecondaryPanels()
	{
		SessionToggle.SetVisible(EmbeddedResourceLoader.bxn(128799) != 0);
		((JObject)BackButton).SetVisible(EmbeddedResourceLoader.bxn(128803) != 0);
	}
	public virtual void ShowSecondaryPanels()
	{
		SessionToggle.SetVisible(EmbeddedResourceLoader.bxn(128807) != 0);
		((JObject)BackButton).SetVisible(EmbeddedResourceLoader.bxn(128811) != 0);
	}
	/// <summary>
	/// Same panel tweens as ApplyLayout, plus SessionToggle, but it leaves the buttons and
	/// BackButton alone. It ends by setting the chat panel's visibility flag.
	/// </summary>
	public virtual void HideLobbyForChatting()
	{
		if (headerPanel.IsActiveAndVisible())
		{
			headerPanel.ClearEffects();
			headerPanel.AddEffectWithRepeat(new ShakeTween(headerOffset + new Vector4(EmbeddedResourceLoader.bxn(128815), EmbeddedResourceLoader.bxn(128819), EmbeddedResourceLoader.bxn(128823), EmbeddedResourceLoader.bxn(128827)), EmbeddedResourceLoader.ste(128831)), EmbeddedResourceLoader.bxn(128835), EmbeddedResourceLoader.bxn(128839) != 0);
		}
		if (((JObject)eventPanel).IsActiveAndVisible())
		{
			((JObject)eventPanel).ClearEffects();
			((JObject)eventPanel).AddEffectWithRepeat(new ShakeTween(eventPanelOffset + new Vector4(EmbeddedResourceLoader.bxn(128843), EmbeddedResourceLoader.bxn(128847), EmbeddedResourceLoader.bxn(128851), EmbeddedResourceLoader.bxn(128855)), EmbeddedResourceLoader.ste(128859)), EmbeddedResourceLoader.bxn(128863), EmbeddedResourceLoader.bxn(128867) != 0);
		}
		if (((JObject)accountBar).IsActiveAndVisible())
		{
			((JObject)accountBar).ClearEffects();
			((JObject)accountBar).AddEffectWithRepeat(new ShakeTween(accountBarBounds + new Vector4(EmbeddedResourceLoader.bxn(128871), EmbeddedResourceLoader.bxn(128875), EmbeddedResourceLoader.bxn(128879), EmbeddedResourceLoader.bxn(128883)), EmbeddedResourceLoader.ste(128887)), EmbeddedResourceLoader.bxn(128891), EmbeddedResourceLoader.bxn(128895) != 0);
		}
		// SessionToggle moves relative to dialogBounds, the same base RestoreLobbyAfterChatting
		// tweens it back to.
		if (SessionToggle.IsActiveAndVisible())
		{
			SessionToggle.ClearEffects();
			SessionToggle.AddEffectWithRepeat(new ShakeTween(dialogBounds + new Vector4(EmbeddedResourceLoader.bxn(128899), EmbeddedResourceLoader.bxn(128903), EmbeddedResourceLoader.bxn(128907), EmbeddedResourceLoader.bxn(128911)), EmbeddedResourceLoader.ste(128915)), EmbeddedResourceLoader.bxn(128919), EmbeddedResourceLoader.bxn(128923) != 0);
		}
		if (buttonPool.IsActiveAndVisible())
		{
			buttonPool.ClearEffects();
			buttonPool.AddEffectWithRepeat(new ShakeTween(ComputeDialogOffset() + new Vector4(EmbeddedResourceLoader.bxn(128927), EmbeddedResourceLoader.bxn(128931), EmbeddedResourceLoader.bxn(128935), EmbeddedResourceLoader.bxn(128939)), EmbeddedResourceLoader.ste(128943)), EmbeddedResourceLoader.bxn(128947), EmbeddedResourceLoader.bxn(128951) != 0);
		}
		scrollArea.DisableSwipe();
		footerPanel.ClearEffects();
		footerPanel.AddEffectWithRepeat(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(128955), EmbeddedResourceLoader.bxn(128959), EmbeddedResourceLoader.bxn(128963), EmbeddedResourceLoader.bxn(128967)), EmbeddedResourceLoader.ste(128971)), EmbeddedResourceLoader.bxn(128975), EmbeddedResourceLoader.bxn(128979) != 0);
		((JObject)chattingPanel).SetVisible(EmbeddedResourceLoader.bxn(128983) != 0);
	}
	/// <summary>
	/// Each panel is cleared, made visible and tweened back to the exact base that
	/// HideLobbyForChatting offset it from. Changing one base without the other would leave a panel
	/// out of place after chatting.
	/// </summary>
	public virtual void RestoreLobbyAfterChatting()
	{
		headerPanel.ClearEffects();
		headerPanel.SetVisible(EmbeddedResourceLoader.bxn(128987) != 0);
		headerPanel.AddEffect(new ShakeTween(headerOffset, EmbeddedResourceLoader.ste(128991)));
		ShowMenuButton(EmbeddedResourceLoader.bxn(128995) != 0);
		((JObject)accountBar).ClearEffects();
		((JObject)accountBar).SetVisible(EmbeddedResourceLoader.bxn(128999) != 0);
		// Party info is refreshed only when there is no ServerConnection.
		if (ServerConnection == null)
			accountBar.RefreshPartyInfo();
		((JObject)accountBar).AddEffect(new ShakeTween(accountBarBounds, EmbeddedResourceLoader.ste(129003)));
		SessionToggle.ClearEffects();
		SessionToggle.SetVisible(EmbeddedResourceLoader.bxn(129007) != 0);
		SessionToggle.AddEffect(new ShakeTween(dialogBounds, EmbeddedResourceLoader.ste(129011)));
		// Undoes the DisableSwipe call made in ApplyLayout and HideLobbyForChatting.
		scrollArea.EnableSwipe();
		footerPanel.ClearEffects();
		footerPanel.SetVisible(EmbeddedResourceLoader.bxn(129015) != 0);
		// Same absolute style as the footer tween in the hide paths, here with its own target
		// values.
		footerPanel.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(129019), EmbeddedResourceLoader.bxn(129023), EmbeddedResourceLoader.bxn(129027), EmbeddedResourceLoader.bxn(129031)), EmbeddedResourceLoader.ste(129035)));
		((JObject)chattingPanel).ClearEffects();
		((JObject)chattingPanel).SetPosition(ComputeChattingOffset() + new Vector4(EmbeddedResourceLoader.bxn(129039), EmbeddedResourceLoader.bxn(129043), EmbeddedResourceLoader.bxn(129047), EmbeddedResourceLoader.bxn(129051)));
		((JObject)chattingPanel).SetVisible(EmbeddedResourceLoader.bxn(129055) != 0);
		((JObject)chattingPanel).AddEffect(new ShakeTween(ComputeChattingOffset(), EmbeddedResourceLoader.ste(129059)));
		buttonPool.ClearEffects();
		// The panel starts at its rest offset plus a delta and slides to the rest offset, so it
		// enters from a displaced position.
		buttonPool.SetPosition(ComputeDialogOffset() + new Vector4(EmbeddedResourceLoader.bxn(129063), EmbeddedResourceLoader.bxn(129067), EmbeddedResourceLoader.bxn(129071), EmbeddedResourceLoader.bxn(129075)));
		// The buttons are rebuilt while the pool is still at its start position, before it becomes
		// visible.
		RefreshLobbyButtons();
		buttonPool.SetVisible(EmbeddedResourceLoader.bxn(129079) != 0);
		buttonPool.AddEffect(new ShakeTween(ComputeDialogOffset(), EmbeddedResourceLoader.ste(129083)));
	}
}
