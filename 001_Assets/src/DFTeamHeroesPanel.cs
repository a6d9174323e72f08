/*
 * Switches a container's content between a party panel and a hero panel, together with two
 * buttons, and moves them with ShakeTween effects. OnInitialize must run before the Show, Select,
 * Collapse and Apply methods, because it finds the children they all use and wires the button
 * handlers. The lobby can be given before or after that, since SetLobby and OnInitialize each
 * forward it once both the lobby and the children exist. Going to the hero panel hands control to
 * the lobby, whose pushed RefreshLayout or RefreshPanel leads back to ShowPartyPanel.
 * panelPosition is the resting place both panels tween to.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Core;

[global::System.Serializable()]
public class DFTeamHeroesPanel : global::JObject
{
	/// <summary>
	/// Found under this object by name. Both panels and both buttons are looked up inside it, and
	/// the tab methods move it as a whole with SetPosition and ShakeTween effects.
	/// </summary>
	private global::JObject container;
	private global::DFPartyPanel partyPanel;
	private global::DFHeroPanel heroPanel;
	/// <summary>
	/// Its handler is replaced by the tab methods: null in ShowTab, ShowDefaultTab and
	/// ShowPartyPanel, and the lobby's ProcessPendingCallbacks in ShowSecondaryTab and
	/// ShowHeroPanel.
	/// </summary>
	private global::DFButton2 primaryButton;
	/// <summary>
	/// Given ShowHeroPanel once in OnInitialize; no other method here changes its handler.
	/// </summary>
	private global::DFButton2 secondaryButton;
	/// <summary>
	/// Null until SetLobby. ShowSecondaryTab and ShowHeroPanel build delegates on it without a null
	/// check, so it must be set before either runs, including when the secondary button's handler
	/// runs.
	/// </summary>
	private global::DFLobbyMaster lobbyMaster;
	/// <summary>
	/// Set from a bxn flag at the end of OnInitialize. SetLobby forwards the lobby to the child
	/// panels only while this is true, because before OnInitialize those references are still null.
	/// </summary>
	private bool initialized;
	/// <summary>
	/// Resting position for both sub-panels, set in the constructor. ShowPartyPanel and
	/// ShowHeroPanel place the incoming panel at this value plus an offset and tween it back here.
	/// </summary>
	private global::UnityEngine.Vector4 panelPosition;

	/// <summary>
	/// The container must be found first, because every other lookup searches inside it. The casts
	/// are direct, so a child of a different type throws InvalidCastException here rather than
	/// later.
	/// </summary>
	public override void OnInitialize()
	{
		this.container = ((global::JObject)this).FindChild(global::Core.SecondaryResourceLoader.bxs(2090));
		this.heroPanel = (global::DFHeroPanel)this.container.FindChild(global::Core.SecondaryResourceLoader.bxs(153415));
		this.partyPanel = (global::DFPartyPanel)this.container.FindChild(global::Core.SecondaryResourceLoader.bxs(136250));
		this.secondaryButton = (global::DFButton2)this.container.FindChild(global::Core.SecondaryResourceLoader.bxs(239587));
		this.primaryButton = (global::DFButton2)this.container.FindChild(global::Core.SecondaryResourceLoader.bxs(137246));
		// Covers SetLobby having run before initialisation, when it could only store the lobby;
		// the lobby is forwarded now that the panels exist.
		if ((bool)this.lobbyMaster)
		{
			this.partyPanel.SetLobby(this.lobbyMaster);
			this.heroPanel.SetLobbyMaster(this.lobbyMaster);
		}

		// Both buttons share one pair of handlers. Each call receives the button it concerns and
		// restyles only that button through StyleButton.
		this.secondaryButton.SetEnabledCallback(new global::CompilerGenerated.ButtonCallback(this.OnButtonEnabled));
		this.secondaryButton.SetDisabledCallback(new global::CompilerGenerated.ButtonCallback(this.OnButtonDisabled));
		this.primaryButton.SetEnabledCallback(new global::CompilerGenerated.ButtonCallback(this.OnButtonEnabled));
		this.primaryButton.SetDisabledCallback(new global::CompilerGenerated.ButtonCallback(this.OnButtonDisabled));
		// Only the secondary button gets a fixed handler here; the primary button's handler is set
		// separately by each tab method.
		this.secondaryButton.__n1e41fa5a397c649fafed65ef(new global::CompilerGenerated.VoidCallback(this.ShowHeroPanel));
		// Assigned last, so SetLobby cannot reach the child panels before they and the button
		// handlers are in place.
		this.initialized = global::Core.EmbeddedResourceLoader.bxn(199637) != 0;
	}

	/// <summary>
	/// Always stores the lobby. If the panels have not been found yet, forwarding waits for
	/// OnInitialize.
	/// </summary>
	public virtual void SetLobby(global::DFLobbyMaster lobby)
	{
		this.lobbyMaster = lobby;
		if (this.initialized)
		{
			this.partyPanel.SetLobby(lobby);
			this.heroPanel.SetLobbyMaster(lobby);
		}
	}

	/// <summary>
	/// Passes the track to both sub-panels, party panel first; nothing is kept here.
	/// </summary>
	public virtual void __nae1a37cd03b1a14adcd21616(global::Core.TutorialTrack track)
	{
		this.partyPanel.__nae1a37cd03b1a14adcd21616(track);
		this.heroPanel.__nae1a37cd03b1a14adcd21616(track);
	}

	/// <summary>
	/// Forwards only to the party panel's SetBusy; the hero panel is not told.
	/// </summary>
	public virtual void SetActiveState(bool active) => this.partyPanel.SetBusy(active);

	public virtual void ResetPanel() => this.partyPanel.OnSuspend();

	/// <summary>
	/// Brings the party panel to its resting place. Each of the two recognised tab strings clears
	/// the container's effects, places it at a start position and adds a ShakeTween toward a
	/// target. Any other value, null included, only sets a position and skips ClearEffects, so an
	/// effect already running on the container stays. Everything after the branches runs for every
	/// tab.
	/// </summary>
	public virtual void ShowTab(string tab)
	{
		// String == compares ordinally and case-sensitively, so a tab must match exactly to get an
		// animated branch.
		if (tab == global::Core.SecondaryResourceLoader.bxs(110686))
		{
			this.container.ClearEffects();
			this.container.SetPosition(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199641), (float)global::Core.EmbeddedResourceLoader.bxn(199645), (float)global::Core.EmbeddedResourceLoader.bxn(199649), (float)global::Core.EmbeddedResourceLoader.bxn(199653)));
			this.container.AddEffect(new global::Core.ShakeTween(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199657), (float)global::Core.EmbeddedResourceLoader.bxn(199661), (float)global::Core.EmbeddedResourceLoader.bxn(199665), (float)global::Core.EmbeddedResourceLoader.bxn(199669)), global::Core.EmbeddedResourceLoader.ste(199673)));
		}
		else if (tab == global::Core.SecondaryResourceLoader.bxs(18119))
		{
			this.container.ClearEffects();
			this.container.SetPosition(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199677), (float)global::Core.EmbeddedResourceLoader.bxn(199681), (float)global::Core.EmbeddedResourceLoader.bxn(199685), (float)global::Core.EmbeddedResourceLoader.bxn(199689)));
			this.container.AddEffect(new global::Core.ShakeTween(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199693), (float)global::Core.EmbeddedResourceLoader.bxn(199697), (float)global::Core.EmbeddedResourceLoader.bxn(199701), (float)global::Core.EmbeddedResourceLoader.bxn(199705)), global::Core.EmbeddedResourceLoader.ste(199709)));
		}
		else
			this.container.SetPosition(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199713), (float)global::Core.EmbeddedResourceLoader.bxn(199717), (float)global::Core.EmbeddedResourceLoader.bxn(199721), (float)global::Core.EmbeddedResourceLoader.bxn(199725)));

		((global::JObject)this.partyPanel).ClearEffects();
		((global::JObject)this.partyPanel).SetPosition(this.panelPosition);
		((global::JObject)this.partyPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199729) != 0);
		// OnOpen runs here, after the party panel is placed at panelPosition; ShowDefaultTab calls
		// OnResume at the same point instead.
		this.partyPanel.OnOpen();
		((global::JObject)this.heroPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199733) != 0);
		((global::JObject)this.primaryButton).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199737) != 0);
		this.primaryButton.SetEnabled(global::Core.EmbeddedResourceLoader.bxn(199741) != 0);
		((global::JObject)this.secondaryButton).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199745) != 0);
		this.secondaryButton.SetEnabled(global::Core.EmbeddedResourceLoader.bxn(199749) != 0);
		// Gives the primary button null through __n1e41fa5a397c649fafed65ef, dropping any lobby
		// delegate left on it by ShowSecondaryTab or ShowHeroPanel.
		this.primaryButton.__n1e41fa5a397c649fafed65ef(null);
		((global::JObject)this).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199753) != 0);
	}

	/// <summary>
	/// Brings the hero panel to its resting place, with the same three-way container handling as
	/// ShowTab. It also calls the party panel's OnOpen, then routes the primary button and the
	/// lobby so that the lobby can later return to the party view through RefreshLayout.
	/// </summary>
	public virtual void ShowSecondaryTab(string tab)
	{
		if (tab == global::Core.SecondaryResourceLoader.bxs(110686))
		{
			this.container.ClearEffects();
			this.container.SetPosition(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199757), (float)global::Core.EmbeddedResourceLoader.bxn(199761), (float)global::Core.EmbeddedResourceLoader.bxn(199765), (float)global::Core.EmbeddedResourceLoader.bxn(199769)));
			this.container.AddEffect(new global::Core.ShakeTween(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199773), (float)global::Core.EmbeddedResourceLoader.bxn(199777), (float)global::Core.EmbeddedResourceLoader.bxn(199781), (float)global::Core.EmbeddedResourceLoader.bxn(199785)), global::Core.EmbeddedResourceLoader.ste(199789)));
		}
		else if (tab == global::Core.SecondaryResourceLoader.bxs(18119))
		{
			this.container.ClearEffects();
			this.container.SetPosition(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199793), (float)global::Core.EmbeddedResourceLoader.bxn(199797), (float)global::Core.EmbeddedResourceLoader.bxn(199801), (float)global::Core.EmbeddedResourceLoader.bxn(199805)));
			this.container.AddEffect(new global::Core.ShakeTween(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199809), (float)global::Core.EmbeddedResourceLoader.bxn(199813), (float)global::Core.EmbeddedResourceLoader.bxn(199817), (float)global::Core.EmbeddedResourceLoader.bxn(199821)), global::Core.EmbeddedResourceLoader.ste(199825)));
		}
		else
			this.container.SetPosition(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199829), (float)global::Core.EmbeddedResourceLoader.bxn(199833), (float)global::Core.EmbeddedResourceLoader.bxn(199837), (float)global::Core.EmbeddedResourceLoader.bxn(199841)));

		((global::JObject)this.heroPanel).ClearEffects();
		((global::JObject)this.heroPanel).SetPosition(this.panelPosition);
		((global::JObject)this.heroPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199845) != 0);
		// Refresh runs after the hero panel is placed at panelPosition; SelectTab calls the
		// overload that takes a flag instead.
		this.heroPanel.Refresh();
		this.partyPanel.OnOpen();
		((global::JObject)this.partyPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199849) != 0);
		((global::JObject)this.secondaryButton).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199853) != 0);
		this.secondaryButton.SetEnabled(global::Core.EmbeddedResourceLoader.bxn(199857) != 0);
		((global::JObject)this.primaryButton).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199861) != 0);
		this.primaryButton.SetEnabled(global::Core.EmbeddedResourceLoader.bxn(199865) != 0);
		// The delegate is bound to the lobby object held at this moment, so a later SetLobby does
		// not affect it until this runs again. Creating it throws if lobbyMaster is null.
		this.primaryButton.__n1e41fa5a397c649fafed65ef(new global::CompilerGenerated.VoidCallback(this.lobbyMaster.ProcessPendingCallbacks));
		// RefreshLayout only calls ShowPartyPanel, and OnSpritesLoaded has an empty body. Whatever
		// the lobby does with this pair can switch the view back, but it does nothing here with
		// loaded assets.
		this.lobbyMaster.PushCallback(new global::CompilerGenerated.VoidCallback(this.RefreshLayout), new global::CompilerGenerated.AssetsLoadedCallable(this.OnSpritesLoaded));
		((global::JObject)this).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199869) != 0);
	}

	/// <summary>
	/// Works like the animated branches of ShowTab but needs no tab: it always clears and tweens
	/// the container, and it calls the party panel's OnResume instead of OnOpen.
	/// </summary>
	public virtual void ShowDefaultTab()
	{
		this.container.ClearEffects();
		this.container.SetPosition(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199873), (float)global::Core.EmbeddedResourceLoader.bxn(199877), (float)global::Core.EmbeddedResourceLoader.bxn(199881), (float)global::Core.EmbeddedResourceLoader.bxn(199885)));
		this.container.AddEffect(new global::Core.ShakeTween(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199889), (float)global::Core.EmbeddedResourceLoader.bxn(199893), (float)global::Core.EmbeddedResourceLoader.bxn(199897), (float)global::Core.EmbeddedResourceLoader.bxn(199901)), global::Core.EmbeddedResourceLoader.ste(199905)));
		((global::JObject)this.partyPanel).ClearEffects();
		((global::JObject)this.partyPanel).SetPosition(this.panelPosition);
		((global::JObject)this.partyPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199909) != 0);
		this.partyPanel.OnResume();
		((global::JObject)this.heroPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199913) != 0);
		((global::JObject)this.primaryButton).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199917) != 0);
		this.primaryButton.SetEnabled(global::Core.EmbeddedResourceLoader.bxn(199921) != 0);
		((global::JObject)this.secondaryButton).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199925) != 0);
		this.secondaryButton.SetEnabled(global::Core.EmbeddedResourceLoader.bxn(199929) != 0);
		// As in ShowTab, the primary button's handler is set to null.
		this.primaryButton.__n1e41fa5a397c649fafed65ef(null);
		((global::JObject)this).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199933) != 0);
	}

	/// <summary>
	/// Only forwards to the party panel's OnStatsChanged; no visibility changes here.
	/// </summary>
	public virtual void HideContent() => this.partyPanel.OnStatsChanged();

	/// <summary>
	/// For the two recognised tabs, visibility is not changed directly. The container's effect is
	/// added with a duration, a flag and ShowHint or HideHint as the callback, and those two only
	/// call SetVisible on this panel. Any other tab clears effects and sets visibility at once.
	/// </summary>
	public virtual void ApplyTabState(string tab)
	{
		// Unlike ShowTab, neither animated branch sets a start position, so the tween begins
		// wherever the container is now.
		if (tab == global::Core.SecondaryResourceLoader.bxs(18119))
		{
			this.container.ClearEffects();
			this.container.AddEffectWithDurationAndCallback(new global::Core.ShakeTween(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199937), (float)global::Core.EmbeddedResourceLoader.bxn(199941), (float)global::Core.EmbeddedResourceLoader.bxn(199945), (float)global::Core.EmbeddedResourceLoader.bxn(199949)), global::Core.EmbeddedResourceLoader.ste(199953)), (float)global::Core.EmbeddedResourceLoader.bxn(199957), global::Core.EmbeddedResourceLoader.bxn(199961) != 0, new global::CompilerGenerated.VoidCallback(this.ShowHint));
		}
		else if (tab == global::Core.SecondaryResourceLoader.bxs(110686))
		{
			this.container.ClearEffects();
			this.container.AddEffectWithDurationAndCallback(new global::Core.ShakeTween(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(199965), (float)global::Core.EmbeddedResourceLoader.bxn(199969), (float)global::Core.EmbeddedResourceLoader.bxn(199973), (float)global::Core.EmbeddedResourceLoader.bxn(199977)), global::Core.EmbeddedResourceLoader.ste(199981)), (float)global::Core.EmbeddedResourceLoader.bxn(199985), global::Core.EmbeddedResourceLoader.bxn(199989) != 0, new global::CompilerGenerated.VoidCallback(this.HideHint));
		}
		else
		{
			this.container.ClearEffects();
			((global::JObject)this).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199993) != 0);
		}
	}

	/// <summary>
	/// Sets the visibility of both panels and of this object from fixed flags, and puts the hero
	/// panel into ShowLoadingState. It snaps the container to a position with no tween. The
	/// buttons' enabled state and handlers are left unchanged; only their visibility is set.
	/// </summary>
	public virtual void CollapsePanels()
	{
		((global::JObject)this.partyPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(199997) != 0);
		((global::JObject)this.heroPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200001) != 0);
		this.heroPanel.ShowLoadingState();
		((global::JObject)this).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200005) != 0);
		this.container.ClearEffects();
		this.container.SetPosition(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200009), (float)global::Core.EmbeddedResourceLoader.bxn(200013), (float)global::Core.EmbeddedResourceLoader.bxn(200017), (float)global::Core.EmbeddedResourceLoader.bxn(200021)));
		((global::JObject)this.primaryButton).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200025) != 0);
		((global::JObject)this.secondaryButton).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200029) != 0);
	}

	/// <summary>
	/// Same steps as CollapsePanels, except that the hero panel gets its own
	/// __n7b8cedd02dc269dabcb39249 call in place of ShowLoadingState.
	/// </summary>
	public virtual void __n7b8cedd02dc269dabcb39249()
	{
		((global::JObject)this.partyPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200033) != 0);
		((global::JObject)this.heroPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200037) != 0);
		this.heroPanel.__n7b8cedd02dc269dabcb39249();
		((global::JObject)this).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200041) != 0);
		this.container.ClearEffects();
		this.container.SetPosition(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200045), (float)global::Core.EmbeddedResourceLoader.bxn(200049), (float)global::Core.EmbeddedResourceLoader.bxn(200053), (float)global::Core.EmbeddedResourceLoader.bxn(200057)));
		((global::JObject)this.primaryButton).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200061) != 0);
		((global::JObject)this.secondaryButton).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200065) != 0);
	}

	/// <summary>
	/// Shows the hero view like the animated branch of ShowSecondaryTab, always tweening the
	/// container and calling Refresh with a flag. It leaves the primary button's handler and the
	/// lobby untouched.
	/// </summary>
	public virtual void SelectTab(string tab)
	{
		this.container.ClearEffects();
		this.container.SetPosition(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200069), (float)global::Core.EmbeddedResourceLoader.bxn(200073), (float)global::Core.EmbeddedResourceLoader.bxn(200077), (float)global::Core.EmbeddedResourceLoader.bxn(200081)));
		this.container.AddEffect(new global::Core.ShakeTween(new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200085), (float)global::Core.EmbeddedResourceLoader.bxn(200089), (float)global::Core.EmbeddedResourceLoader.bxn(200093), (float)global::Core.EmbeddedResourceLoader.bxn(200097)), global::Core.EmbeddedResourceLoader.ste(200101)));
		((global::JObject)this.heroPanel).ClearEffects();
		((global::JObject)this.heroPanel).SetPosition(this.panelPosition);
		((global::JObject)this.heroPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200105) != 0);
		this.heroPanel.Refresh(global::Core.EmbeddedResourceLoader.bxn(200109) != 0);
		((global::JObject)this.partyPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200113) != 0);
		((global::JObject)this.primaryButton).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200117) != 0);
		this.primaryButton.SetEnabled(global::Core.EmbeddedResourceLoader.bxn(200121) != 0);
		((global::JObject)this.secondaryButton).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200125) != 0);
		this.secondaryButton.SetEnabled(global::Core.EmbeddedResourceLoader.bxn(200129) != 0);
		((global::JObject)this).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200133) != 0);
	}

	/// <summary>
	/// Runs before OnInitialize, so panelPosition is ready before any tab method reads it.
	/// </summary>
	public DFTeamHeroesPanel() => this.panelPosition = new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200329), (float)global::Core.EmbeddedResourceLoader.bxn(200333), (float)global::Core.EmbeddedResourceLoader.bxn(200337), (float)global::Core.EmbeddedResourceLoader.bxn(200341));
	
	/// <summary>
	/// Both handlers restyle the same label child name, each with its own colour and offset. The
	/// offset is added to the button's current position, so every call moves the button relative to
	/// where it is now, not to a fixed spot.
	/// </summary>
	private void OnButtonEnabled(global::DFButton2 button) => this.StyleButton(button, global::Core.SecondaryResourceLoader.bxs(9791), new global::UnityEngine.Color(global::Core.EmbeddedResourceLoader.ste(200137), global::Core.EmbeddedResourceLoader.ste(200141), global::Core.EmbeddedResourceLoader.ste(200145), (float)global::Core.EmbeddedResourceLoader.bxn(200149)), new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200153), (float)global::Core.EmbeddedResourceLoader.bxn(200157), (float)global::Core.EmbeddedResourceLoader.bxn(200161), (float)global::Core.EmbeddedResourceLoader.bxn(200165)));

	private void OnButtonDisabled(global::DFButton2 button) => this.StyleButton(button, global::Core.SecondaryResourceLoader.bxs(9791), new global::UnityEngine.Color(global::Core.EmbeddedResourceLoader.ste(200169), global::Core.EmbeddedResourceLoader.ste(200173), global::Core.EmbeddedResourceLoader.ste(200177), (float)global::Core.EmbeddedResourceLoader.bxn(200181)), new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200185), (float)global::Core.EmbeddedResourceLoader.bxn(200189), (float)global::Core.EmbeddedResourceLoader.bxn(200193), (float)global::Core.EmbeddedResourceLoader.bxn(200197)));

	/// <summary>
	/// Finds the label by name under the button. The as cast yields null when that child is not a
	/// JDynamicText, and SetBaseColor then throws NullReferenceException.
	/// </summary>
	private void StyleButton(global::DFButton2 button, string labelName, global::UnityEngine.Color color, global::UnityEngine.Vector4 offset)
	{
		global::JDynamicText label = ((global::JObject)button).FindChild(labelName) as global::JDynamicText;
		label.SetBaseColor(color);
		((global::JObject)button).SetPosition(((global::JObject)button).GetPosition() + offset);
	}

	/// <summary>
	/// Swaps to the party view. The hero panel gets an effect through AddEffectWithRepeat toward
	/// panelPosition plus an offset. The party panel is placed at panelPosition plus another
	/// offset, resumed, and tweened back to panelPosition.
	/// </summary>
	private void ShowPartyPanel()
	{
		((global::JObject)this.heroPanel).ClearEffects();
		((global::JObject)this.heroPanel).AddEffectWithRepeat(new global::Core.ShakeTween(this.panelPosition + new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200201), (float)global::Core.EmbeddedResourceLoader.bxn(200205), (float)global::Core.EmbeddedResourceLoader.bxn(200209), (float)global::Core.EmbeddedResourceLoader.bxn(200213)), global::Core.EmbeddedResourceLoader.ste(200217)), (float)global::Core.EmbeddedResourceLoader.bxn(200221), global::Core.EmbeddedResourceLoader.bxn(200225) != 0);
		((global::JObject)this.partyPanel).ClearEffects();
		((global::JObject)this.partyPanel).SetPosition(this.panelPosition + new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200229), (float)global::Core.EmbeddedResourceLoader.bxn(200233), (float)global::Core.EmbeddedResourceLoader.bxn(200237), (float)global::Core.EmbeddedResourceLoader.bxn(200241)));
		// OnResume runs after the party panel's start position is set and before its tween is
		// added.
		this.partyPanel.OnResume();
		((global::JObject)this.partyPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200245) != 0);
		((global::JObject)this.partyPanel).AddEffect(new global::Core.ShakeTween(this.panelPosition, global::Core.EmbeddedResourceLoader.ste(200249)));
		// Button states come from fixed flags and the primary handler is cleared, matching ShowTab
		// and ShowDefaultTab.
		this.primaryButton.SetEnabled(global::Core.EmbeddedResourceLoader.bxn(200253) != 0);
		this.secondaryButton.SetEnabled(global::Core.EmbeddedResourceLoader.bxn(200257) != 0);
		this.primaryButton.__n1e41fa5a397c649fafed65ef(null);
	}

	/// <summary>
	/// Mirror of ShowPartyPanel with the two panels' roles swapped; it is the secondary button's
	/// handler. Afterwards it routes the primary button to the lobby's ProcessPendingCallbacks and
	/// pushes RefreshPanel, whose only step is ShowPartyPanel, so the way back to the party view
	/// goes through the lobby.
	/// </summary>
	private void ShowHeroPanel()
	{
		((global::JObject)this.partyPanel).ClearEffects();
		((global::JObject)this.partyPanel).AddEffectWithRepeat(new global::Core.ShakeTween(this.panelPosition + new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200261), (float)global::Core.EmbeddedResourceLoader.bxn(200265), (float)global::Core.EmbeddedResourceLoader.bxn(200269), (float)global::Core.EmbeddedResourceLoader.bxn(200273)), global::Core.EmbeddedResourceLoader.ste(200277)), (float)global::Core.EmbeddedResourceLoader.bxn(200281), global::Core.EmbeddedResourceLoader.bxn(200285) != 0);
		((global::JObject)this.heroPanel).ClearEffects();
		((global::JObject)this.heroPanel).SetPosition(this.panelPosition + new global::UnityEngine.Vector4((float)global::Core.EmbeddedResourceLoader.bxn(200289), (float)global::Core.EmbeddedResourceLoader.bxn(200293), (float)global::Core.EmbeddedResourceLoader.bxn(200297), (float)global::Core.EmbeddedResourceLoader.bxn(200301)));
		this.heroPanel.Refresh();
		((global::JObject)this.heroPanel).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200305) != 0);
		((global::JObject)this.heroPanel).AddEffect(new global::Core.ShakeTween(this.panelPosition, global::Core.EmbeddedResourceLoader.ste(200309)));
		this.primaryButton.SetEnabled(global::Core.EmbeddedResourceLoader.bxn(200313) != 0);
		this.secondaryButton.SetEnabled(global::Core.EmbeddedResourceLoader.bxn(200317) != 0);
		// Same binding rule as in ShowSecondaryTab: the current lobbyMaster is captured, and a
		// null one throws here.
		this.primaryButton.__n1e41fa5a397c649fafed65ef(new global::CompilerGenerated.VoidCallback(this.lobbyMaster.ProcessPendingCallbacks));
		this.lobbyMaster.PushCallback(new global::CompilerGenerated.VoidCallback(this.RefreshPanel), new global::CompilerGenerated.AssetsLoadedCallable(this.OnAnimationsLoaded));
	}

	/// <summary>
	/// Same body as RefreshPanel. This one is the delegate pushed from ShowSecondaryTab.
	/// </summary>
	internal void RefreshLayout() => this.ShowPartyPanel();

	/// <summary>
	/// Empty, so whatever invokes it through the AssetsLoadedCallable passed in ShowSecondaryTab
	/// gets no work done here.
	/// </summary>
	internal void OnSpritesLoaded(global::System.Collections.Generic.List<tk2dSpriteCollectionData> collections, global::System.Collections.Generic.List<tk2dSpriteAnimation> animations)
	{
	}

	/// <summary>
	/// Callback for the first branch of ApplyTabState; it only sets this panel's visibility from a
	/// fixed flag.
	/// </summary>
	internal void ShowHint() => ((global::JObject)this).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200321) != 0);

	/// <summary>
	/// Callback for the second branch of ApplyTabState; like ShowHint, it only sets this panel's
	/// visibility.
	/// </summary>
	internal void HideHint() => ((global::JObject)this).SetVisible(global::Core.EmbeddedResourceLoader.bxn(200325) != 0);

	internal void RefreshPanel() => this.ShowPartyPanel();

	/// <summary>
	/// Empty, like OnSpritesLoaded; it is paired with RefreshPanel in ShowHeroPanel.
	/// </summary>
	internal void OnAnimationsLoaded(global::System.Collections.Generic.List<tk2dSpriteCollectionData> collections, global::System.Collections.Generic.List<tk2dSpriteAnimation> animations)
	{
	}

}
