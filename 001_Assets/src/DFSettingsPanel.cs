/*
 * Drives the lobby settings panel. OnInitialize caches the main, content, guest and push panels
 * with their buttons and texts, and hands each button its handler. RegisterHiveCallbacks, run from
 * OnAssetsLoaded, subscribes to HiveBinder's login, logout, login-select and transfer events and
 * fills every row from PlayerPrefs, locale and account state; HidePanel, DisposePanel and
 * ReturnToTitle remove those subscriptions again. The toggles write PlayerPrefs and audio or push
 * settings, and account actions go through HiveBinder and DFNetwork callbacks. The nested
 * generator classes fetch per-server pages for two ids, store the results in vid2uuid_ for
 * HandleTransfer, and ServerFinalizeHandler completes the server switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Boo.Lang.Runtime;
using Core;
using JsonFx.Json;
using UnityEngine;
using UnityScript.Lang;
using ICallable = Boo.Lang.ICallable;


[Serializable]
public partial class DFSettingsPanel : JObject
{
	/// <summary>
	/// Assigned through SetLobbyMaster. ShowLoginPanel, ShowGuestPanel and OnLoginResponse
	/// dereference it, so it must be set before any of them runs.
	/// </summary>
	private DFLobbyMaster lobbyMaster;

	private JObject mainPanel;

	private JObject contentPanel;

	private JObject guestPanel;

	private JObject pushPanel;

	private DFButton2 prevLanguageButton;

	private DFButton2 nextLanguageButton;

	private DFButton2 pushSettingsButton;

	private DFButton2 soundButton;

	private DFButton2 musicButton;

	private DFButton2 accountButton;

	private DFButton2 snsLoginButton;

	private DFButton2 shareButton;

	private DFButton2 communityButton;

	private DFButton2 promotionButton;

	private DFButton2 guideButton;

	private DFButton2 socialButton;

	private DFButton2 snsPageButton;

	private DFButton2 spareButton1;

	private DFButton2 spareButton2;

	private JDynamicText languageText;

	private JDynamicText pushSettingsText;

	private JDynamicText soundText;

	private JDynamicText musicText;

	private JDynamicText playerNameText;

	private JDynamicText playerIdText;

	private JDynamicText accountButtonText;

	private DFButton2 supportButton;

	private DFButton2 eventPushButton;

	private DFButton2 noticePushButton;

	private DFButton2 pushOptionButton;

	private DFButton2 lobbyRefreshButton;

	private JDynamicText eventPushText;

	private JDynamicText noticePushText;

	private JDynamicText pushOptionText;

	private object pendingResult;

	/// <summary>
	/// Cached copy of the stored push master preference. TogglePreference recomputes it and mirrors
	/// it to HiveBinder.push_option.
	/// </summary>
	private bool pushEnabled;

	/// <summary>
	/// Starts from a loaded integer in the constructor and is overwritten from PlayerPrefs in
	/// OnInitialize. OnSoundToggle recomputes it before applying it.
	/// </summary>
	private bool soundEnabled;

	private bool musicEnabled;

	/// <summary>
	/// HandleLogout reads this to choose between logging in again and disposing the panel.
	/// RegisterHiveCallbacks resets it on each showing, and OnSnsLogoutConfirmed sets it again
	/// before an SNS logout.
	/// </summary>
	private bool reloginAfterLogout;

	/// <summary>
	/// Holds the language that was active when the panel was shown. HidePanel compares it with the
	/// current language to decide whether to send a user name request.
	/// </summary>
	private string initialLanguage;

	private JDynamicText bannerText;

	/// <summary>
	/// Built by LoginEnumeratorState with one summary per id passed to HandleLoginSelect, keyed by
	/// those ids. HandleTransfer reads the entry for the transferred vid and then sets the map to
	/// null.
	/// </summary>
	public Dictionary<string, Dictionary<string, object>> vid2uuid_;

	public DFSettingsPanel()
	{
		// These defaults last only until OnInitialize replaces both flags with the stored
		// PlayerPrefs values.
		soundEnabled = EmbeddedResourceLoader.bxn(189285) != 0;
		musicEnabled = EmbeddedResourceLoader.bxn(189289) != 0;
	}

	public override void OnInitialize()
	{
		// Panels are looked up once and cached here. No later method checks them for null, so each
		// lookup must succeed.
		mainPanel = FindChild(SecondaryResourceLoader.bxs(161370));
		guestPanel = FindChild(SecondaryResourceLoader.bxs(217319));
		pushPanel = FindChild(SecondaryResourceLoader.bxs(217358));
		JObject content = FindByPath(SecondaryResourceLoader.bxs(217413));
		contentPanel = content;
		supportButton = (DFButton2)contentPanel.FindChild(SecondaryResourceLoader.bxs(217468));
		// Each button receives its handler through __n1e41fa5a397c649fafed65ef, and the handler
		// runs on this panel instance.
		supportButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(OpenSupportPage));
		// The SNS login button is found in a separate group reached from the panel root, not under
		// the content panel.
		JObject loginGroup = FindByPath(SecondaryResourceLoader.bxs(217499));
		playerIdText = (JDynamicText)content.FindByPath(SecondaryResourceLoader.bxs(217556));
		playerNameText = (JDynamicText)content.FindByPath(SecondaryResourceLoader.bxs(217581));
		accountButton = (DFButton2)content.FindByPath(SecondaryResourceLoader.bxs(217610));
		// The label is a direct child of the account button, so its text can be swapped when the
		// account state changes.
		accountButtonText = (JDynamicText)((JObject)accountButton).FindChild(SecondaryResourceLoader.bxs(9791));
		prevLanguageButton = (DFButton2)content.FindByPath(SecondaryResourceLoader.bxs(217635));
		prevLanguageButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(SelectPreviousLanguage));
		nextLanguageButton = (DFButton2)content.FindByPath(SecondaryResourceLoader.bxs(217674));
		nextLanguageButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(SelectNextLanguage));
		languageText = (JDynamicText)content.FindByPath(SecondaryResourceLoader.bxs(217715));
		pushSettingsButton = (DFButton2)content.FindByPath(SecondaryResourceLoader.bxs(217748));
		// The push row on the content panel does not toggle a value itself; it opens the push
		// sub-panel through ShowLoginPanel.
		pushSettingsButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(ShowLoginPanel));
		pushSettingsText = (JDynamicText)content.FindByPath(SecondaryResourceLoader.bxs(217773));
		soundButton = (DFButton2)content.FindByPath(SecondaryResourceLoader.bxs(217806));
		soundButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(OnSoundToggle));
		soundText = (JDynamicText)content.FindByPath(SecondaryResourceLoader.bxs(217831));
		musicButton = (DFButton2)content.FindByPath(SecondaryResourceLoader.bxs(217864));
		musicButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(OnMusicToggle));
		musicText = (JDynamicText)content.FindByPath(SecondaryResourceLoader.bxs(217889));
		shareButton = (DFButton2)content.FindByPath(SecondaryResourceLoader.bxs(217922));
		shareButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(ShareOnSns));
		communityButton = (DFButton2)content.FindByPath(SecondaryResourceLoader.bxs(217951));
		communityButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(OpenCommunityLink));
		promotionButton = (DFButton2)content.FindByPath(SecondaryResourceLoader.bxs(217980));
		promotionButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(ShowPromotion));
		socialButton = (DFButton2)content.FindByPath(SecondaryResourceLoader.bxs(218009));
		socialButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(ShowSocial));
		snsPageButton = (DFButton2)content.FindByPath(SecondaryResourceLoader.bxs(218038));
		snsPageButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(ShowSnsPage));
		guideButton = (DFButton2)content.FindByPath(SecondaryResourceLoader.bxs(218067));
		guideButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(OpenGuideLink));
		snsLoginButton = (DFButton2)loginGroup.FindByPath(SecondaryResourceLoader.bxs(218096));
		snsLoginButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(SnsLogin));
		// Each flag is true only when the stored value, or the loaded default when the key is
		// absent, equals a second loaded integer.
		soundEnabled = PlayerPrefs.GetInt(SecondaryResourceLoader.bxs(5744), EmbeddedResourceLoader.bxn(188221)) == EmbeddedResourceLoader.bxn(188225);
		musicEnabled = PlayerPrefs.GetInt(SecondaryResourceLoader.bxs(5769), EmbeddedResourceLoader.bxn(188229)) == EmbeddedResourceLoader.bxn(188233);
		// These lookups reuse the path keys of the content panel's language, push, sound and
		// push-settings rows. Because they resolve under pushPanel, they find that panel's own
		// rows.
		pushOptionText = (JDynamicText)pushPanel.FindByPath(SecondaryResourceLoader.bxs(217715));
		pushOptionButton = (DFButton2)pushPanel.FindByPath(SecondaryResourceLoader.bxs(218123));
		pushOptionButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(TogglePushOption));
		eventPushText = (JDynamicText)pushPanel.FindByPath(SecondaryResourceLoader.bxs(217773));
		eventPushButton = (DFButton2)pushPanel.FindByPath(SecondaryResourceLoader.bxs(217748));
		eventPushButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(ToggleEventPush));
		noticePushText = (JDynamicText)pushPanel.FindByPath(SecondaryResourceLoader.bxs(217831));
		noticePushButton = (DFButton2)pushPanel.FindByPath(SecondaryResourceLoader.bxs(217806));
		noticePushButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(ToggleNoticePush));
		// This button gets no handler here. ShowLoginPanel passes it
		// lobbyMaster.RefreshIfCooldownElapsed each time the push panel opens.
		lobbyRefreshButton = (DFButton2)pushPanel.FindChild(SecondaryResourceLoader.bxs(113343));
		// The banner text is itself clickable and opens OpenBannerLink. The three buttons after it
		// also receive a second callback through __nddab094fcd1ca5f66239f6c3.
		bannerText = (JDynamicText)FindChild(SecondaryResourceLoader.bxs(218148));
		((JObject)bannerText).__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(OpenBannerLink));
		((JObject)snsPageButton).__nddab094fcd1ca5f66239f6c3((ICallable)new CompilerGenerated.VoidCallback(ShowDeviceInfo));
		((JObject)promotionButton).__nddab094fcd1ca5f66239f6c3((ICallable)new CompilerGenerated.VoidCallback(ConfirmSnsLink));
		((JObject)guideButton).__nddab094fcd1ca5f66239f6c3((ICallable)new CompilerGenerated.VoidCallback(ShowNoticeDialog));
	}

	public virtual void RegisterHiveCallbacks()
	{
		// Each subscription is paired with a removal in HidePanel, DisposePanel and ReturnToTitle.
		// Removal works because delegates built from the same instance method compare equal.
		// Calling this twice without one of those in between would subscribe twice and run each
		// handler twice.
		HiveBinder.login_cb += new HiveBinder.HiveLoginCallBack(HandleLogin);
		HiveBinder.logout_cb += new HiveBinder.HiveLogoutCallBack(HandleLogout);
		HiveBinder.login_select_cb += new HiveBinder.HiveLoginSelectCallBack(HandleLoginSelect);
		HiveBinder.transfer_cb += new HiveBinder.HiveTransferCallBack(HandleTransfer);
		// Besides subscribing, this method resets the panel for a fresh showing: its visibility,
		// slide-in tween, player labels, toggles, account button and sub-panels.
		SetVisible(EmbeddedResourceLoader.bxn(188237) != 0);
		mainPanel.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(188241), (float)EmbeddedResourceLoader.bxn(188245), (float)EmbeddedResourceLoader.bxn(188249), (float)EmbeddedResourceLoader.bxn(188253)));
		mainPanel.SetVisible(EmbeddedResourceLoader.bxn(188257) != 0);
		mainPanel.AddEffect(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(188261), (float)EmbeddedResourceLoader.bxn(188265), (float)EmbeddedResourceLoader.bxn(188269), (float)EmbeddedResourceLoader.bxn(188273)), EmbeddedResourceLoader.ste(188277)));
		// Argument arrays are sized by a loaded count and filled at a loaded index, then passed to
		// __nf0d945d170deefb36bf8b325 on each label.
		string[] playerIdArgs = new string[EmbeddedResourceLoader.bxn(188281)];
		playerIdArgs[EmbeddedResourceLoader.bxn(188285)] = HiveBinder.instance().hive_vid;
		playerIdText.__nf0d945d170deefb36bf8b325(playerIdArgs);
		string[] playerNameArgs = new string[EmbeddedResourceLoader.bxn(188289)];
		playerNameArgs[EmbeddedResourceLoader.bxn(188293)] = PlayerProgress.mbt().__n8f11b05da785e43e713d0377();
		playerNameText.__nf0d945d170deefb36bf8b325(playerNameArgs);
		// The language label's string code is a fixed key with the current language code appended,
		// so each language needs a matching localized entry.
		languageText.SetStringCode(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(218163), LocaleSettings.ens().eng));
		// pushEnabled is restored from PlayerPrefs here, so the visuals match what
		// TogglePreference last stored.
		pushEnabled = PlayerPrefs.GetInt(SecondaryResourceLoader.bxs(177154), EmbeddedResourceLoader.bxn(188297)) == EmbeddedResourceLoader.bxn(188301);
		SetPushOptionVisuals(pushEnabled);
		// The event and notice rows are read straight from their own keys. Nonzero shows one label
		// and colour and zero shows the other, the same pairs TogglePreference writes.
		if (PlayerPrefs.GetInt(SecondaryResourceLoader.bxs(175968), EmbeddedResourceLoader.bxn(188305)) != 0)
		{
			eventPushText.SetStringCode(SecondaryResourceLoader.bxs(218184));
			eventPushText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188309), (float)EmbeddedResourceLoader.bxn(188313), (float)EmbeddedResourceLoader.bxn(188317), (float)EmbeddedResourceLoader.bxn(188321)));
		}
		else
		{
			eventPushText.SetStringCode(SecondaryResourceLoader.bxs(218219));
			eventPushText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188325), (float)EmbeddedResourceLoader.bxn(188329), (float)EmbeddedResourceLoader.bxn(188333), (float)EmbeddedResourceLoader.bxn(188337)));
		}
		if (PlayerPrefs.GetInt(SecondaryResourceLoader.bxs(172894), EmbeddedResourceLoader.bxn(188341)) != 0)
		{
			noticePushText.SetStringCode(SecondaryResourceLoader.bxs(218184));
			noticePushText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188345), (float)EmbeddedResourceLoader.bxn(188349), (float)EmbeddedResourceLoader.bxn(188353), (float)EmbeddedResourceLoader.bxn(188357)));
		}
		else
		{
			noticePushText.SetStringCode(SecondaryResourceLoader.bxs(218219));
			noticePushText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188361), (float)EmbeddedResourceLoader.bxn(188365), (float)EmbeddedResourceLoader.bxn(188369), (float)EmbeddedResourceLoader.bxn(188373)));
		}
		// The account button's child visibility, label and handler depend on authentication: an
		// authenticated user gets ShowSnsLoginOptions and a guest gets ShowGuestPanel.
		// OnLoginResponse later switches an open panel to the authenticated form.
		if (HiveBinder.instance().is_authenticated())
		{
			((JObject)accountButton).FindChild(SecondaryResourceLoader.bxs(99716)).SetVisible(EmbeddedResourceLoader.bxn(188377) != 0);
			accountButtonText.SetStringCode(SecondaryResourceLoader.bxs(218256));
			accountButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(ShowSnsLoginOptions));
		}
		else
		{
			((JObject)accountButton).FindChild(SecondaryResourceLoader.bxs(99716)).SetVisible(EmbeddedResourceLoader.bxn(188381) != 0);
			accountButtonText.SetStringCode(SecondaryResourceLoader.bxs(218309));
			accountButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(ShowGuestPanel));
		}
		// Applying the flags also writes them back to PlayerPrefs and sets the audio player's mute
		// state.
		SetSoundEnabled(soundEnabled);
		SetMusicEnabled(musicEnabled);
		guestPanel.SetVisible(EmbeddedResourceLoader.bxn(188385) != 0);
		pushPanel.SetVisible(EmbeddedResourceLoader.bxn(188389) != 0);
		// Saved so HidePanel can tell whether the language changed while the panel was open.
		initialLanguage = LocaleSettings.ens().eng;
		UpdateLayoutForLanguage(initialLanguage);
		reloginAfterLogout = EmbeddedResourceLoader.bxn(188393) != 0;
		// HidePanel pops this screen again, but only if the panel is still visible at that point.
		ScreenTracker.GetInstance().PushScreen(SecondaryResourceLoader.bxs(218360));
		// How the banner is shown depends on whether the locale code equals one loaded string.
		// ChangeLanguage applies the same test when the language changes.
		if (LocaleSettings.ens().__nbeead77994cf573341ec17b5() == SecondaryResourceLoader.bxs(420))
		{
			((JObject)bannerText).ClearEffects();
			((JObject)bannerText).SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(188397), (float)EmbeddedResourceLoader.bxn(188401), (float)EmbeddedResourceLoader.bxn(188405), (float)EmbeddedResourceLoader.bxn(188409)));
			((JObject)bannerText).AddEffect(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(188413), (float)EmbeddedResourceLoader.bxn(188417), (float)EmbeddedResourceLoader.bxn(188421), (float)EmbeddedResourceLoader.bxn(188425)), EmbeddedResourceLoader.ste(188429)));
			((JObject)bannerText).SetVisible(EmbeddedResourceLoader.bxn(188433) != 0);
		}
		else
		{
			((JObject)bannerText).SetVisible(EmbeddedResourceLoader.bxn(188437) != 0);
		}
	}

	private void UpdateLayoutForLanguage(string language)
	{
		// A language that matches neither of the two codes gets one guide-button visibility, and
		// either code gets the other. The social button depends on a single code.
		if (language != SecondaryResourceLoader.bxs(20207) && language != SecondaryResourceLoader.bxs(20198))
		{
			((JObject)guideButton).SetVisible(EmbeddedResourceLoader.bxn(188441) != 0);
		}
		else
		{
			((JObject)guideButton).SetVisible(EmbeddedResourceLoader.bxn(188445) != 0);
		}
		if (language == SecondaryResourceLoader.bxs(20180))
		{
			((JObject)socialButton).SetVisible(EmbeddedResourceLoader.bxn(188449) != 0);
		}
		else
		{
			((JObject)socialButton).SetVisible(EmbeddedResourceLoader.bxn(188453) != 0);
		}
		// This check must come after the two SetVisible calls, because it reads the visibility
		// they just set. The content panel then takes one of two size and position sets.
		if (((JObject)guideButton).IsActiveAndVisible() || ((JObject)socialButton).IsActiveAndVisible())
		{
			contentPanel.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(188457), (float)EmbeddedResourceLoader.bxn(188461), (float)EmbeddedResourceLoader.bxn(188465), (float)EmbeddedResourceLoader.bxn(188469)));
			contentPanel.SetPosition(new Vector4(EmbeddedResourceLoader.ste(188473), EmbeddedResourceLoader.ste(188477), (float)EmbeddedResourceLoader.bxn(188481), (float)EmbeddedResourceLoader.bxn(188485)));
		}
		else
		{
			contentPanel.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(188489), (float)EmbeddedResourceLoader.bxn(188493), (float)EmbeddedResourceLoader.bxn(188497), (float)EmbeddedResourceLoader.bxn(188501)));
			contentPanel.SetPosition(new Vector4(EmbeddedResourceLoader.ste(188505), EmbeddedResourceLoader.ste(188509), (float)EmbeddedResourceLoader.bxn(188513), (float)EmbeddedResourceLoader.bxn(188517)));
		}
	}

	public virtual void OnAssetsLoaded()
	{
		// All per-showing setup, including the HiveBinder subscriptions, happens in
		// RegisterHiveCallbacks once assets are loaded.
		RegisterHiveCallbacks();
	}

	public virtual void HidePanel()
	{
		// Popping only while visible balances the push made in RegisterHiveCallbacks and avoids a
		// second pop.
		if (visible_)
		{
			ScreenTracker.GetInstance().PopScreen();
		}
		((JObject)bannerText).ClearEffects();
		((JObject)bannerText).AddEffectWithRepeat(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(188521), (float)EmbeddedResourceLoader.bxn(188525), (float)EmbeddedResourceLoader.bxn(188529), (float)EmbeddedResourceLoader.bxn(188533)), EmbeddedResourceLoader.ste(188537)), (float)EmbeddedResourceLoader.bxn(188541), EmbeddedResourceLoader.bxn(188545) != 0);
		// A language change made while the panel was open is sent through
		// RequestUserNameCoroutine. Its callback, OnServerCallback, ignores the outcome.
		if (initialLanguage != LocaleSettings.ens().eng)
		{
			string language = LocaleSettings.ens().eng;
			DFNetwork.GetInstance().RequestUserNameCoroutine(language, DFNetwork.EXCEPTION_CB, (ICallable)new CompilerGenerated.ErrorCallback(OnServerCallback));
		}
		// When the slide-out tween finishes it calls ResetAfterLogout, which disposes the panel
		// tree. The unsubscribes below run immediately, not after the tween.
		mainPanel.AddEffectWithDurationAndCallback(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(188549), (float)EmbeddedResourceLoader.bxn(188553), (float)EmbeddedResourceLoader.bxn(188557), (float)EmbeddedResourceLoader.bxn(188561)), EmbeddedResourceLoader.ste(188565)), (float)EmbeddedResourceLoader.bxn(188569), EmbeddedResourceLoader.bxn(188573) != 0, (ICallable)new CompilerGenerated.VoidCallback(ResetAfterLogout));
		HiveBinder.login_cb -= new HiveBinder.HiveLoginCallBack(HandleLogin);
		HiveBinder.logout_cb -= new HiveBinder.HiveLogoutCallBack(HandleLogout);
		HiveBinder.login_select_cb -= new HiveBinder.HiveLoginSelectCallBack(HandleLoginSelect);
		HiveBinder.transfer_cb -= new HiveBinder.HiveTransferCallBack(HandleTransfer);
	}

	public virtual void DisposePanel()
	{
		// Tears down at once, without the slide-out animation that HidePanel uses, and removes the
		// same four subscriptions.
		ClearEffectsTree();
		CommitTicksRecursive();
		DisposeTree();
		SetVisible(EmbeddedResourceLoader.bxn(188577) != 0);
		HiveBinder.login_cb -= new HiveBinder.HiveLoginCallBack(HandleLogin);
		HiveBinder.logout_cb -= new HiveBinder.HiveLogoutCallBack(HandleLogout);
		HiveBinder.login_select_cb -= new HiveBinder.HiveLoginSelectCallBack(HandleLoginSelect);
		HiveBinder.transfer_cb -= new HiveBinder.HiveTransferCallBack(HandleTransfer);
	}

	public virtual void SetLobbyMaster(DFLobbyMaster master)
	{
		lobbyMaster = master;
	}

	public virtual void SelectPreviousLanguage()
	{
		ChangeLanguage(EmbeddedResourceLoader.bxn(188581));
	}

	public virtual void SelectNextLanguage()
	{
		ChangeLanguage(EmbeddedResourceLoader.bxn(188585));
	}

	/// <summary>
	/// Moves through LocaleSettings.ens().ene by step and wraps past either end to loaded indexes.
	/// If the current language is not in the list, IndexOf returns -1 and the step is applied from
	/// -1.
	/// </summary>
	public virtual void ChangeLanguage(int step)
	{
		List<string> languages = LocaleSettings.ens().ene;
		string language = LocaleSettings.ens().eng;
		int index = languages.IndexOf(language);
		index += step;
		if (index >= languages.Count)
		{
			index = EmbeddedResourceLoader.bxn(188589);
		}
		else if (index < EmbeddedResourceLoader.bxn(188593))
		{
			index = languages.Count - EmbeddedResourceLoader.bxn(188597);
		}
		language = languages[index];
		// The new language is applied to LocaleSettings before the label, layout and banner are
		// refreshed, so those reflect the new choice.
		LocaleSettings.ens().__ne52d9c508c502347344d8c07(languages[index]);
		languageText.SetStringCode(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(218163), language));
		UpdateLayoutForLanguage(language);
		if (language == SecondaryResourceLoader.bxs(420))
		{
			((JObject)bannerText).SetVisible(EmbeddedResourceLoader.bxn(188601) != 0);
		}
		else
		{
			((JObject)bannerText).SetVisible(EmbeddedResourceLoader.bxn(188605) != 0);
		}
	}

	/// <summary>
	/// Updates both the push sub-panel's option label and the content panel's push row, so the two
	/// always show the same state.
	/// </summary>
	public virtual void SetPushOptionVisuals(bool enabled)
	{
		if (!enabled)
		{
			pushOptionText.SetStringCode(SecondaryResourceLoader.bxs(218219));
			pushOptionText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188609), (float)EmbeddedResourceLoader.bxn(188613), (float)EmbeddedResourceLoader.bxn(188617), (float)EmbeddedResourceLoader.bxn(188621)));
			pushSettingsText.SetStringCode(SecondaryResourceLoader.bxs(218219));
			pushSettingsText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188625), (float)EmbeddedResourceLoader.bxn(188629), (float)EmbeddedResourceLoader.bxn(188633), (float)EmbeddedResourceLoader.bxn(188637)));
		}
		else
		{
			pushOptionText.SetStringCode(SecondaryResourceLoader.bxs(218184));
			pushOptionText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188641), (float)EmbeddedResourceLoader.bxn(188645), (float)EmbeddedResourceLoader.bxn(188649), (float)EmbeddedResourceLoader.bxn(188653)));
			pushSettingsText.SetStringCode(SecondaryResourceLoader.bxs(218184));
			pushSettingsText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188657), (float)EmbeddedResourceLoader.bxn(188661), (float)EmbeddedResourceLoader.bxn(188665), (float)EmbeddedResourceLoader.bxn(188669)));
		}
	}

	/// <summary>
	/// Slides the main panel out, hiding it in SetLoginVisible once its tween ends, and slides the
	/// push sub-panel in from a fixed start position. ShowAccountPanel, registered with
	/// lobbyMaster.PushCallback, runs the reverse transition.
	/// </summary>
	public virtual void ShowLoginPanel()
	{
		mainPanel.ClearEffects();
		mainPanel.AddEffect(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(188673), (float)EmbeddedResourceLoader.bxn(188677), (float)EmbeddedResourceLoader.bxn(188681), (float)EmbeddedResourceLoader.bxn(188685)), EmbeddedResourceLoader.ste(188689), (ICallable)new CompilerGenerated.VoidCallback(SetLoginVisible)));
		pushPanel.ClearEffects();
		pushPanel.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(188693), EmbeddedResourceLoader.ste(188697), (float)EmbeddedResourceLoader.bxn(188701), (float)EmbeddedResourceLoader.bxn(188705)));
		pushPanel.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.ste(188709), EmbeddedResourceLoader.ste(188713), (float)EmbeddedResourceLoader.bxn(188717), (float)EmbeddedResourceLoader.bxn(188721)), EmbeddedResourceLoader.ste(188725)));
		pushPanel.SetVisible(EmbeddedResourceLoader.bxn(188729) != 0);
		lobbyMaster.PushCallback((ICallable)new CompilerGenerated.VoidCallback(ShowAccountPanel), (ICallable)null);
		// The refresh handler is bound here because it needs lobbyMaster, which must already be
		// set or this line throws.
		lobbyRefreshButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(lobbyMaster.RefreshIfCooldownElapsed));
	}

	public virtual void ShowAccountPanel()
	{
		pushPanel.ClearEffects();
		// pushPanel is hidden in SetAccountVisible only after its tween ends, while mainPanel is
		// shown at once so it can tween back in.
		pushPanel.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.bxn(188733), EmbeddedResourceLoader.ste(188737), (float)EmbeddedResourceLoader.bxn(188741), (float)EmbeddedResourceLoader.bxn(188745)), EmbeddedResourceLoader.ste(188749), (ICallable)new CompilerGenerated.VoidCallback(SetAccountVisible)));
		mainPanel.ClearEffects();
		mainPanel.SetVisible(EmbeddedResourceLoader.bxn(188753) != 0);
		mainPanel.AddEffect(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(188757), (float)EmbeddedResourceLoader.bxn(188761), (float)EmbeddedResourceLoader.bxn(188765), (float)EmbeddedResourceLoader.bxn(188769)), EmbeddedResourceLoader.ste(188773)));
	}

	public virtual void TogglePreference(string key)
	{
		// Reads the stored value with a loaded default and writes one of two loaded values: the
		// compared value maps to one result and anything else to the other. The key then decides
		// which push settings follow.
		int current = PlayerPrefs.GetInt(key, EmbeddedResourceLoader.bxn(188777));
		int value = current != EmbeddedResourceLoader.bxn(188781) ? EmbeddedResourceLoader.bxn(188789) : EmbeddedResourceLoader.bxn(188785);
		PlayerPrefs.SetInt(key, value);
		// For the notice key, a nonzero result calls __ne3e334b9572c1ffaa6f92aee on PlayerProgress
		// and shows the on label. A zero result calls HiveBinder.unregister_push once and shows
		// the off label.
		if (key == SecondaryResourceLoader.bxs(172894))
		{
			if (value != 0)
			{
				PlayerProgress.mbt().__ne3e334b9572c1ffaa6f92aee(SecondaryResourceLoader.bxs(175968));
				noticePushText.SetStringCode(SecondaryResourceLoader.bxs(218184));
				noticePushText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188793), (float)EmbeddedResourceLoader.bxn(188797), (float)EmbeddedResourceLoader.bxn(188801), (float)EmbeddedResourceLoader.bxn(188805)));
			}
			else
			{
				HiveBinder.unregister_push(EmbeddedResourceLoader.bxn(188809));
				noticePushText.SetStringCode(SecondaryResourceLoader.bxs(218219));
				noticePushText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188813), (float)EmbeddedResourceLoader.bxn(188817), (float)EmbeddedResourceLoader.bxn(188821), (float)EmbeddedResourceLoader.bxn(188825)));
			}
		}
		else if (key == SecondaryResourceLoader.bxs(175968))
		{
			// For the event key the same pattern holds, except that turning it off calls
			// unregister_push four times with different loaded ids.
			if (value != 0)
			{
				PlayerProgress.mbt().__ne3e334b9572c1ffaa6f92aee(SecondaryResourceLoader.bxs(175968));
				eventPushText.SetStringCode(SecondaryResourceLoader.bxs(218184));
				eventPushText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188829), (float)EmbeddedResourceLoader.bxn(188833), (float)EmbeddedResourceLoader.bxn(188837), (float)EmbeddedResourceLoader.bxn(188841)));
			}
			else
			{
				HiveBinder.unregister_push(EmbeddedResourceLoader.bxn(188845));
				HiveBinder.unregister_push(EmbeddedResourceLoader.bxn(188849));
				HiveBinder.unregister_push(EmbeddedResourceLoader.bxn(188853));
				HiveBinder.unregister_push(EmbeddedResourceLoader.bxn(188857));
				eventPushText.SetStringCode(SecondaryResourceLoader.bxs(218219));
				eventPushText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188861), (float)EmbeddedResourceLoader.bxn(188865), (float)EmbeddedResourceLoader.bxn(188869), (float)EmbeddedResourceLoader.bxn(188873)));
			}
		}
		else if (key == SecondaryResourceLoader.bxs(177154))
		{
			// Turning the master key off also forces the event and notice keys to zero and
			// unregisters five ids, so neither sub-setting stays stored as on under a disabled
			// master.
			if (value == 0)
			{
				PlayerPrefs.SetInt(SecondaryResourceLoader.bxs(175968), value);
				PlayerPrefs.SetInt(SecondaryResourceLoader.bxs(172894), value);
				HiveBinder.unregister_push(EmbeddedResourceLoader.bxn(188877));
				HiveBinder.unregister_push(EmbeddedResourceLoader.bxn(188881));
				HiveBinder.unregister_push(EmbeddedResourceLoader.bxn(188885));
				HiveBinder.unregister_push(EmbeddedResourceLoader.bxn(188889));
				HiveBinder.unregister_push(EmbeddedResourceLoader.bxn(188893));
				eventPushText.SetStringCode(SecondaryResourceLoader.bxs(218219));
				eventPushText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188897), (float)EmbeddedResourceLoader.bxn(188901), (float)EmbeddedResourceLoader.bxn(188905), (float)EmbeddedResourceLoader.bxn(188909)));
				noticePushText.SetStringCode(SecondaryResourceLoader.bxs(218219));
				noticePushText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188913), (float)EmbeddedResourceLoader.bxn(188917), (float)EmbeddedResourceLoader.bxn(188921), (float)EmbeddedResourceLoader.bxn(188925)));
			}
			// pushEnabled is recomputed from its own 0/1 value against a loaded integer, then
			// pushed to the visuals and to HiveBinder.push_option so all three stay in step.
			pushEnabled = (pushEnabled ? 1 : 0) == EmbeddedResourceLoader.bxn(188929);
			SetPushOptionVisuals(pushEnabled);
			HiveBinder.push_option = pushEnabled;
		}
		// When a sub-key reaches the loaded value while the master is not enabled, the master key
		// is written with that same value and pushEnabled is recomputed. This way a sub-toggle can
		// also move the master key and its visuals.
		if (value == EmbeddedResourceLoader.bxn(188933) && key != SecondaryResourceLoader.bxs(177154) && !pushEnabled)
		{
			PlayerPrefs.SetInt(SecondaryResourceLoader.bxs(177154), value);
			pushEnabled = (pushEnabled ? 1 : 0) == EmbeddedResourceLoader.bxn(188937);
			SetPushOptionVisuals(pushEnabled);
			HiveBinder.push_option = pushEnabled;
		}
	}

	/// <summary>
	/// Writes the label, colour and stored preference, and sets DFAudioPlayer's SetMusicMuted
	/// state. Only the enabled path also calls __nbeead77994cf573341ec17b5 on the audio player with
	/// a fixed id.
	/// </summary>
	public virtual void SetSoundEnabled(bool enabled)
	{
		if (!enabled)
		{
			soundText.SetStringCode(SecondaryResourceLoader.bxs(218219));
			soundText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188941), (float)EmbeddedResourceLoader.bxn(188945), (float)EmbeddedResourceLoader.bxn(188949), (float)EmbeddedResourceLoader.bxn(188953)));
			PlayerPrefs.SetInt(SecondaryResourceLoader.bxs(5744), EmbeddedResourceLoader.bxn(188957));
			DFAudioPlayer.GetInstance().SetMusicMuted(EmbeddedResourceLoader.bxn(188961) != 0);
			return;
		}
		soundText.SetStringCode(SecondaryResourceLoader.bxs(218184));
		soundText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(188965), (float)EmbeddedResourceLoader.bxn(188969), (float)EmbeddedResourceLoader.bxn(188973), (float)EmbeddedResourceLoader.bxn(188977)));
		PlayerPrefs.SetInt(SecondaryResourceLoader.bxs(5744), EmbeddedResourceLoader.bxn(188981));
		DFAudioPlayer.GetInstance().SetMusicMuted(EmbeddedResourceLoader.bxn(188985) != 0);
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(103514), EmbeddedResourceLoader.bxn(188989), EmbeddedResourceLoader.ste(188993), EmbeddedResourceLoader.bxn(188997) != 0);
	}

	/// <summary>
	/// Same shape as SetSoundEnabled, but it writes the other preference key, drives SetSfxMuted
	/// and plays nothing.
	/// </summary>
	public virtual void SetMusicEnabled(bool enabled)
	{
		if (!enabled)
		{
			musicText.SetStringCode(SecondaryResourceLoader.bxs(218219));
			musicText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(189001), (float)EmbeddedResourceLoader.bxn(189005), (float)EmbeddedResourceLoader.bxn(189009), (float)EmbeddedResourceLoader.bxn(189013)));
			PlayerPrefs.SetInt(SecondaryResourceLoader.bxs(5769), EmbeddedResourceLoader.bxn(189017));
			DFAudioPlayer.GetInstance().SetSfxMuted(EmbeddedResourceLoader.bxn(189021) != 0);
		}
		else
		{
			musicText.SetStringCode(SecondaryResourceLoader.bxs(218184));
			musicText.SetBaseColor(new Color((float)EmbeddedResourceLoader.bxn(189025), (float)EmbeddedResourceLoader.bxn(189029), (float)EmbeddedResourceLoader.bxn(189033), (float)EmbeddedResourceLoader.bxn(189037)));
			PlayerPrefs.SetInt(SecondaryResourceLoader.bxs(5769), EmbeddedResourceLoader.bxn(189041));
			DFAudioPlayer.GetInstance().SetSfxMuted(EmbeddedResourceLoader.bxn(189045) != 0);
		}
	}

	public virtual void OnSoundToggle()
	{
		// Recomputes the flag from its 0/1 value against a loaded integer and applies it. It then
		// shows the loading overlay and calls SyncProgress, and OnDeviceInfoResponse hides the
		// overlay when the reply arrives.
		soundEnabled = (soundEnabled ? 1 : 0) == EmbeddedResourceLoader.bxn(189049);
		SetSoundEnabled(soundEnabled);
		DFOverlay.GetInstance().ShowLoading();
		DFNetwork.GetInstance().SyncProgress((ICallable)new CompilerGenerated.ErrorCallback(OnDeviceInfoResponse));
	}

	public virtual void OnMusicToggle()
	{
		musicEnabled = (musicEnabled ? 1 : 0) == EmbeddedResourceLoader.bxn(189053);
		SetMusicEnabled(musicEnabled);
	}

	/// <summary>
	/// Mirrors ShowLoginPanel for the guest sub-panel. The main panel slides out and is hidden in
	/// SetGuestVisible, the guest panel slides in, and ShowGuestState is registered with
	/// lobbyMaster to reverse the transition.
	/// </summary>
	public virtual void ShowGuestPanel()
	{
		mainPanel.ClearEffects();
		mainPanel.AddEffect(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(189057), (float)EmbeddedResourceLoader.bxn(189061), (float)EmbeddedResourceLoader.bxn(189065), (float)EmbeddedResourceLoader.bxn(189069)), EmbeddedResourceLoader.ste(189073), (ICallable)new CompilerGenerated.VoidCallback(SetGuestVisible)));
		guestPanel.ClearEffects();
		guestPanel.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(189077), (float)EmbeddedResourceLoader.bxn(189081), (float)EmbeddedResourceLoader.bxn(189085), (float)EmbeddedResourceLoader.bxn(189089)));
		guestPanel.AddEffect(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(189093), (float)EmbeddedResourceLoader.bxn(189097), (float)EmbeddedResourceLoader.bxn(189101), (float)EmbeddedResourceLoader.bxn(189105)), EmbeddedResourceLoader.ste(189109)));
		guestPanel.SetVisible(EmbeddedResourceLoader.bxn(189113) != 0);
		lobbyMaster.PushCallback((ICallable)new CompilerGenerated.VoidCallback(ShowGuestState), (ICallable)null);
	}

	public virtual void SnsLogin()
	{
		// Hides any loading overlay before starting the SNS login with a null argument.
		DFOverlay.GetInstance().HideLoading();
		HiveBinder.sns_login((string)null);
	}

	public virtual void ShowSnsLoginOptions()
	{
		// Confirming calls SnsLogoutAndRefresh, which logs out through HiveBinder; HandleLogout
		// then receives the result.
		DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.bxs(218377), new string[EmbeddedResourceLoader.bxn(189117)], (ICallable)new CompilerGenerated.VoidCallback(SnsLogoutAndRefresh), (ICallable)null);
	}

	public virtual void ShareOnSns()
	{
		HiveBinder.sns_show(SecondaryResourceLoader.bxs(218442));
	}

	/// <summary>
	/// Picks a URL by the locale code from __nbeead77994cf573341ec17b5, checking four codes in turn
	/// and falling back to a default URL.
	/// </summary>
	public virtual void OpenCommunityLink()
	{
		string language = LocaleSettings.ens().__nbeead77994cf573341ec17b5();
		if (language == SecondaryResourceLoader.bxs(20180))
		{
			Application.OpenURL(SecondaryResourceLoader.bxs(218451));
			return;
		}
		if (language == SecondaryResourceLoader.bxs(20189))
		{
			Application.OpenURL(SecondaryResourceLoader.bxs(218532));
			return;
		}
		if (language == SecondaryResourceLoader.bxs(20207))
		{
			Application.OpenURL(SecondaryResourceLoader.bxs(218597));
			return;
		}
		if (language == SecondaryResourceLoader.bxs(20198))
		{
			Application.OpenURL(SecondaryResourceLoader.bxs(218674));
			return;
		}
		Application.OpenURL(SecondaryResourceLoader.bxs(218739));
	}

	public virtual void ShowPromotion()
	{
		HiveBinder.show_promotion(SecondaryResourceLoader.bxs(146842));
	}

	public virtual void OpenGuideLink()
	{
		// Only two codes have their own URL here; every other language uses the fallback.
		string language = LocaleSettings.ens().__nbeead77994cf573341ec17b5();
		if (language == SecondaryResourceLoader.bxs(20180))
		{
			Application.OpenURL(SecondaryResourceLoader.bxs(218869));
		}
		else if (language == SecondaryResourceLoader.bxs(20189))
		{
			Application.OpenURL(SecondaryResourceLoader.bxs(218964));
		}
		else
		{
			Application.OpenURL(SecondaryResourceLoader.bxs(219059));
		}
	}

	public virtual void ShowSocial()
	{
		HiveBinder.social_show();
	}

	public virtual void ShowSnsPage()
	{
		HiveBinder.sns_show(SecondaryResourceLoader.bxs(219154));
	}

	public virtual void ConfirmSnsLink()
	{
		// The confirm dialog appears only when the GameConfig check passes; otherwise the press
		// does nothing.
		if (GameConfig.rkb().__n30fc442b746fbdd8910df9c3())
		{
			DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.bxs(219169), new string[EmbeddedResourceLoader.bxn(189121)], (ICallable)new CompilerGenerated.VoidCallback(ConfirmSnsLogout), (ICallable)null);
		}
	}

	public virtual void HandleLogout()
	{
		DFOverlay.GetInstance().HideLoading();
		// Before anything else, the id stored under one key is copied to a key suffixed with the
		// server name and to a second key that OpenSupportPage later reads. The original key is
		// then cleared and saved.
		PlayerPrefs.SetString(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(177253), Language.ServerName), PlayerPrefs.GetString(SecondaryResourceLoader.bxs(177272), string.Empty));
		PlayerPrefs.SetString(SecondaryResourceLoader.bxs(177281), PlayerPrefs.GetString(SecondaryResourceLoader.bxs(177272), string.Empty));
		PlayerPrefs.SetString(SecondaryResourceLoader.bxs(177272), string.Empty);
		PlayerPrefs.Save();
		// reloginAfterLogout picks the path. It either logs in again and opens one overlay, or
		// sets sync_flag from a loaded value, disposes the panel and opens another overlay.
		if (reloginAfterLogout)
		{
			HiveBinder.sns_login(SecondaryResourceLoader.bxs(219226));
			DFNetwork.GetInstance().OpenOverlay(SecondaryResourceLoader.bxs(219237));
		}
		else
		{
			HiveBinder.instance().sync_flag = EmbeddedResourceLoader.bxn(189125) != 0;
			DisposePanel();
			DFNetwork.GetInstance().OpenOverlay(SecondaryResourceLoader.bxs(219294));
		}
	}

	public virtual void HandleLogin(string vid, string token)
	{
		// The server-detail request uses EXCEPTION_FORCE_RESET, and OnLoginResponse handles both
		// success and failure.
		Coroutine loginRoutine = DFNetwork.GetInstance().RequestServerDetailCoroutine(Language.ServerName, vid, token, DFNetwork.EXCEPTION_FORCE_RESET, (ICallable)new CompilerGenerated.ErrorCallback(OnLoginResponse));
	}

	public virtual void HandleTransfer(string vid, string token)
	{
		// This ServerContext is shared with the ServerFinalizeHandler below, so the chosen server
		// name is still known when the reply comes back.
		ServerContext context = new ServerContext();
		Dictionary<string, object> serverInfo = null;
		// vid2uuid_ is filled by LoginEnumeratorState. When it has an entry for this vid, the
		// server name stored in that entry replaces the current one.
		if (vid2uuid_ != null && vid != null)
		{
			vid2uuid_.TryGetValue(vid, out serverInfo);
		}
		context.ServerName = Language.ServerName;
		if (serverInfo != null)
		{
			context.ServerName = serverInfo[SecondaryResourceLoader.bxs(188585)] as string;
		}
		// Cleared after use so a later transfer cannot pick up summaries from an earlier
		// selection.
		vid2uuid_ = null;
		Coroutine transferRoutine = DFNetwork.GetInstance().RequestServerCoroutine(context.ServerName, vid, token, DFNetwork.EXCEPTION_FORCE_RESET, (ICallable)new CompilerGenerated.ErrorCallback(new ServerFinalizeHandler(context, this).OnServerLoaded));
	}

	public virtual IEnumerator DownloadPagesRoutine(string name, ICallable callback)
	{
		// Returns a fresh enumerator on each call; the fetches only proceed while the caller runs
		// it as a coroutine.
		return new PageEnumerator(name, callback).GetEnumerator();
	}

	public virtual IEnumerator LoginRoutine(string name, string token)
	{
		return new LoginEnumerable(name, token, this).GetEnumerator();
	}

	public virtual void HandleLoginSelect(string name, string token)
	{
		// Starts the two-step fetch in LoginEnumeratorState, which ends by calling
		// HiveBinder.sns_login_select.
		StartRoutine(LoginRoutine(name, token));
	}

	private void OpenSupportPage()
	{
		// Starts from the GameConfig URL. When the GameConfig check passes, that URL is replaced
		// by a per-server URL chosen by Language.ServerName, with a fallback.
		string url = GameConfig.rkb().__neb276f7a3082b165e4ebb968();
		if (GameConfig.rkb().__n2347f5a2b07e8617c56ff8a8())
		{
			string serverName = Language.ServerName;
			if (serverName == SecondaryResourceLoader.bxs(188648))
			{
				url = SecondaryResourceLoader.bxs(219361);
			}
			else if (serverName == SecondaryResourceLoader.bxs(188643))
			{
				url = SecondaryResourceLoader.bxs(219420);
			}
			else if (serverName == SecondaryResourceLoader.bxs(188633))
			{
				url = SecondaryResourceLoader.bxs(219479);
			}
			else if (serverName == SecondaryResourceLoader.bxs(188638))
			{
				url = SecondaryResourceLoader.bxs(219538);
			}
			else if (serverName == SecondaryResourceLoader.bxs(188628))
			{
				url = SecondaryResourceLoader.bxs(219639);
			}
			else
			{
				url = SecondaryResourceLoader.bxs(219698);
			}
		}
		else
		{
			// Otherwise one of two loaded separators is appended, depending on whether the first
			// already appears in the URL. The server name, a stored preference and a
			// PlayerProgress value are then added as labelled parts.
			if (url.IndexOf(SecondaryResourceLoader.bxs(1770)) < EmbeddedResourceLoader.bxn(189129))
			{
				url = RuntimeServices.op_Addition(url, SecondaryResourceLoader.bxs(1770));
			}
			else
			{
				url = RuntimeServices.op_Addition(url, SecondaryResourceLoader.bxs(1773));
			}
			url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(219757), Language.ServerName), SecondaryResourceLoader.bxs(219782)), PlayerPrefs.GetString(SecondaryResourceLoader.bxs(95096), string.Empty)), SecondaryResourceLoader.bxs(219803)), PlayerProgress.mbt().__ndbc1b4c900ffe48d575b5da5()));
			byte[] guidBytes = new Guid(DFNetwork.GetInstance().GetPlayerId()).ToByteArray();
			// The player id, with a loaded substring removed, is cut into fixed-width pieces that
			// byte.Parse turns into bytes using a loaded NumberStyles. Their Base64 form is then
			// appended.
			string hex = DFNetwork.GetInstance().GetPlayerId().Replace(SecondaryResourceLoader.bxs(438), string.Empty);
			byte[] bytes = new byte[hex.Length / EmbeddedResourceLoader.bxn(189133)];
			for (int i = EmbeddedResourceLoader.bxn(189137); i < bytes.Length; i += EmbeddedResourceLoader.bxn(189153))
			{
				string part = hex.Substring(i * EmbeddedResourceLoader.bxn(189141), EmbeddedResourceLoader.bxn(189145));
				bytes[i] = byte.Parse(part, (NumberStyles)EmbeddedResourceLoader.bxn(189149));
			}
			url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(219830), Convert.ToBase64String(bytes)));
			// The same encoding is applied to the id that HandleLogout and OnSnsLogoutConfirmed
			// saved under the second key, but only when one is stored.
			if (!string.IsNullOrEmpty(PlayerPrefs.GetString(SecondaryResourceLoader.bxs(177281), string.Empty)))
			{
				hex = PlayerPrefs.GetString(SecondaryResourceLoader.bxs(177281), string.Empty).Replace(SecondaryResourceLoader.bxs(438), string.Empty);
				bytes = new byte[hex.Length / EmbeddedResourceLoader.bxn(189157)];
				for (int i = EmbeddedResourceLoader.bxn(189161); i < bytes.Length; i += EmbeddedResourceLoader.bxn(189177))
				{
					string part = hex.Substring(i * EmbeddedResourceLoader.bxn(189165), EmbeddedResourceLoader.bxn(189169));
					bytes[i] = byte.Parse(part, (NumberStyles)EmbeddedResourceLoader.bxn(189173));
				}
				url = RuntimeServices.op_Addition(url, RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(219841), Convert.ToBase64String(bytes)));
			}
		}
		Application.OpenURL(url);
	}

	private void ShowDeviceInfo()
	{
		// Runs only when the GameConfig check passes. It builds labelled lines of version, locale,
		// carrier, server, host and CDN values joined by a loaded separator, and shows them in a
		// message.
		if (GameConfig.rkb().__n30fc442b746fbdd8910df9c3())
		{
			string info = SecondaryResourceLoader.bxs(219854) + SecondaryResourceLoader.bxs(219859) + GameVersion.Name + SecondaryResourceLoader.bxs(99938)
				+ SecondaryResourceLoader.bxs(219878) + Language.Current + SecondaryResourceLoader.bxs(99938)
				+ SecondaryResourceLoader.bxs(219901) + Language.MCC + SecondaryResourceLoader.bxs(99938)
				+ SecondaryResourceLoader.bxs(219916) + Language.MNC + SecondaryResourceLoader.bxs(99938)
				+ SecondaryResourceLoader.bxs(219931) + Language.GetCountryByMCC(Language.MCC) + SecondaryResourceLoader.bxs(99938)
				+ SecondaryResourceLoader.bxs(219970) + Language.Country + SecondaryResourceLoader.bxs(99938)
				+ SecondaryResourceLoader.bxs(219993) + Language.Continent + SecondaryResourceLoader.bxs(99938)
				+ SecondaryResourceLoader.bxs(220020) + Language.ServerName + SecondaryResourceLoader.bxs(99938)
				+ SecondaryResourceLoader.bxs(220049) + DFNetwork.GetInstance().GetBaseHost() + SecondaryResourceLoader.bxs(99938)
				+ SecondaryResourceLoader.bxs(220066) + DFNetwork.GetInstance().GetServerHost() + SecondaryResourceLoader.bxs(99938)
				+ SecondaryResourceLoader.bxs(220087) + AndroidPatcher.cdnAddr + SecondaryResourceLoader.bxs(99938)
				+ SecondaryResourceLoader.bxs(220098) + LocaleSettings.ens().__n7cb7c4547cf2653590d7a9ac() + SecondaryResourceLoader.bxs(4);
			DFOverlay.GetInstance().ShowMessage(info, new string[EmbeddedResourceLoader.bxn(189181)], (ICallable)null);
		}
	}

	internal void TogglePushOption()
	{
		// Each of the three toggles routes to TogglePreference with its own key, and that key
		// decides which branch runs there.
		TogglePreference(SecondaryResourceLoader.bxs(177154));
	}

	internal void ToggleEventPush()
	{
		TogglePreference(SecondaryResourceLoader.bxs(175968));
	}

	internal void ToggleNoticePush()
	{
		TogglePreference(SecondaryResourceLoader.bxs(172894));
	}

	internal void OpenBannerLink()
	{
		Application.OpenURL(SecondaryResourceLoader.bxs(220127));
	}

	internal void ShowNoticeDialog()
	{
		// Calls __n9652595f37edd08c51dfa265 on LocaleSettings before showing a fixed message.
		LocaleSettings.ens().__n9652595f37edd08c51dfa265();
		DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(220196), new string[EmbeddedResourceLoader.bxn(189185)], (ICallable)null);
	}

	/// <summary>
	/// Receives the RequestUserNameCoroutine result from HidePanel and ignores it.
	/// </summary>
	internal void OnServerCallback(object error, int status, Dictionary<string, object> data)
	{
	}

	internal void ResetAfterLogout()
	{
		// Runs when HidePanel's slide-out tween ends. It clears effects, commits ticks and
		// disposes the tree before setting visibility.
		ClearEffectsTree();
		CommitTicksRecursive();
		DisposeTree();
		SetVisible(EmbeddedResourceLoader.bxn(189189) != 0);
	}

	internal void SetLoginVisible()
	{
		mainPanel.SetVisible(EmbeddedResourceLoader.bxn(189193) != 0);
	}

	internal void SetAccountVisible()
	{
		pushPanel.SetVisible(EmbeddedResourceLoader.bxn(189197) != 0);
	}

	internal void OnDeviceInfoResponse(object error, int status, Dictionary<string, object> data)
	{
		// Handles the SyncProgress reply from OnSoundToggle. It hides the overlay first, then on
		// success looks for a JSON string under one key and parses it.
		DFOverlay.GetInstance().HideLoading();
		if (!RuntimeServices.ToBool(error) && status == EmbeddedResourceLoader.bxn(189201))
		{
			// Each level is checked: a missing key, an empty string or a non-dictionary result
			// ends the method with no change.
			if (data.ContainsKey(SecondaryResourceLoader.bxs(180756)))
			{
				string json = data[SecondaryResourceLoader.bxs(180756)] as string;
				Dictionary<string, object> parsed = null;
				if (!string.IsNullOrEmpty(json))
				{
					parsed = JsonReader.Deserialize(json) as Dictionary<string, object>;
				}
				if (parsed != null)
				{
					string volumeKey = SecondaryResourceLoader.bxs(179238);
					if (parsed.ContainsKey(volumeKey))
					{
						Dictionary<string, object> volumeData = parsed[SecondaryResourceLoader.bxs(179238)] as Dictionary<string, object>;
						if (volumeData != null)
						{
							Dictionary<string, float> volumes = new Dictionary<string, float>();
							string volumeName;
							// Each key is coerced to string when needed and its value converted
							// with DefaultOptions.stj. The whole map replaces the audio player's
							// overrides in one call.
							IEnumerator keys = UnityRuntimeServices.GetEnumerator(volumeData.Keys);
							while (keys.MoveNext())
							{
								object current = keys.Current;
								if (!(current is string))
								{
									current = RuntimeServices.Coerce(current, typeof(string));
								}
								volumeName = (string)current;
								volumes[volumeName] = DefaultOptions.stj(volumeData[volumeName]);
								UnityRuntimeServices.Update(keys, volumeName);
							}
							DFAudioPlayer.GetInstance().SetVolumeOverrides(volumes);
							Debug.Log((object)RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(186265), volumeKey));
						}
					}
				}
			}
		}
		else
		{
			// Any error or other status shows the message that DFNetwork resolves from the error
			// and data.
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.bxn(189205)], (ICallable)null);
		}
	}

	internal void SetGuestVisible()
	{
		mainPanel.SetVisible(EmbeddedResourceLoader.bxn(189209) != 0);
	}

	internal void ShowGuestState()
	{
		// Reverse of ShowGuestPanel. The guest panel slides out and is hidden in
		// SetGuestStateVisible, while the main panel is shown and slides back in.
		guestPanel.ClearEffects();
		guestPanel.AddEffect(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(189213), (float)EmbeddedResourceLoader.bxn(189217), (float)EmbeddedResourceLoader.bxn(189221), (float)EmbeddedResourceLoader.bxn(189225)), EmbeddedResourceLoader.ste(189229), (ICallable)new CompilerGenerated.VoidCallback(SetGuestStateVisible)));
		mainPanel.ClearEffects();
		mainPanel.SetVisible(EmbeddedResourceLoader.bxn(189233) != 0);
		mainPanel.AddEffect(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(189237), (float)EmbeddedResourceLoader.bxn(189241), (float)EmbeddedResourceLoader.bxn(189245), (float)EmbeddedResourceLoader.bxn(189249)), EmbeddedResourceLoader.ste(189253)));
	}

	internal void SetGuestStateVisible()
	{
		guestPanel.SetVisible(EmbeddedResourceLoader.bxn(189257) != 0);
	}

	internal void SnsLogoutAndRefresh()
	{
		// Closes the confirm popup and shows loading; HandleLogout hides the loading once
		// HiveBinder reports the logout.
		DFOverlay.GetInstance().CloseConfirmPopup();
		DFOverlay.GetInstance().ShowLoading();
		HiveBinder.sns_logout();
	}

	internal void ConfirmSnsLogout()
	{
		DFOverlay.GetInstance().CloseConfirmPopup();
		// Replaces the first confirm popup with a second one, so only confirming both reaches
		// OnSnsLogoutConfirmed.
		DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.bxs(220229), new string[EmbeddedResourceLoader.bxn(189261)], (ICallable)new CompilerGenerated.VoidCallback(OnSnsLogoutConfirmed), (ICallable)null);
	}

	internal void OnSnsLogoutConfirmed()
	{
		DFOverlay.GetInstance().CloseConfirmPopup();
		// With no hive_uid, the stored id is moved locally the same way HandleLogout does it and
		// an overlay opens. Otherwise reloginAfterLogout is set and the logout goes through
		// HiveBinder, so HandleLogout runs with that flag.
		if (string.IsNullOrEmpty(HiveBinder.instance().hive_uid))
		{
			PlayerPrefs.SetString(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(177253), Language.ServerName), PlayerPrefs.GetString(SecondaryResourceLoader.bxs(177272), string.Empty));
			PlayerPrefs.SetString(SecondaryResourceLoader.bxs(177281), PlayerPrefs.GetString(SecondaryResourceLoader.bxs(177272), string.Empty));
			PlayerPrefs.SetString(SecondaryResourceLoader.bxs(177272), string.Empty);
			PlayerPrefs.Save();
			DFNetwork.GetInstance().OpenOverlay(SecondaryResourceLoader.bxs(219237));
		}
		else
		{
			reloginAfterLogout = EmbeddedResourceLoader.bxn(189265) != 0;
			DFOverlay.GetInstance().ShowLoading();
			HiveBinder.sns_logout();
		}
	}

	internal void OnLoginResponse(object error, int status, Dictionary<string, object> data)
	{
		DFOverlay.GetInstance().HideLoading();
		// Any error or unexpected status resets sync_flag, logs out of SNS and shows the resolved
		// message, leaving the account button unchanged.
		if (RuntimeServices.ToBool(error) || status != EmbeddedResourceLoader.bxn(189269))
		{
			HiveBinder.instance().sync_flag = EmbeddedResourceLoader.bxn(189273) != 0;
			HiveBinder.sns_logout();
			DFNetwork.GetInstance().OpenOverlay(DFNetwork.GetInstance().ResolveMessage(error, data));
			return;
		}
		// A truthy flag in the reply shows an extra message before the account button is switched.
		if (data.ContainsKey(SecondaryResourceLoader.bxs(220290)) && RuntimeServices.ToBool(data[SecondaryResourceLoader.bxs(220290)]))
		{
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(220307), new string[EmbeddedResourceLoader.bxn(189277)], (ICallable)null);
		}
		((JObject)accountButton).FindChild(SecondaryResourceLoader.bxs(99716)).SetVisible(EmbeddedResourceLoader.bxn(189281) != 0);
		// These steps match the authenticated branch of RegisterHiveCallbacks, so the open panel
		// reflects the login.
		accountButtonText.SetStringCode(SecondaryResourceLoader.bxs(218256));
		accountButton.__n1e41fa5a397c649fafed65ef((ICallable)new CompilerGenerated.VoidCallback(ShowSnsLoginOptions));
		lobbyMaster.RefreshIfCooldownElapsed();
	}

	internal void ReturnToTitle()
	{
		// Unsubscribes before loading the level so HiveBinder's static events no longer reach this
		// panel.
		HiveBinder.login_cb -= new HiveBinder.HiveLoginCallBack(HandleLogin);
		HiveBinder.logout_cb -= new HiveBinder.HiveLogoutCallBack(HandleLogout);
		HiveBinder.login_select_cb -= new HiveBinder.HiveLoginSelectCallBack(HandleLoginSelect);
		HiveBinder.transfer_cb -= new HiveBinder.HiveTransferCallBack(HandleTransfer);
		Application.LoadLevel(SecondaryResourceLoader.bxs(178353));
	}

	/// <summary>
	/// Holds the target server name shared between HandleTransfer and its ServerFinalizeHandler.
	/// </summary>
	[Serializable]
	internal sealed class ServerContext
	{
		internal string ServerName;

		public ServerContext()
		{
		}
	}

	/// <summary>
	/// Shared by PageEnumeratorState and all its fetch handlers. pages has one slot per server in
	/// the order of servers, and remaining counts down as replies arrive.
	/// </summary>
	[Serializable]
	internal sealed class PageDownloadState
	{
		internal DFNetwork network;

		internal List<string> servers;

		internal List<Dictionary<string, object>> pages;

		internal int remaining;

		internal string uid;

		public PageDownloadState()
		{
		}
	}

	/// <summary>
	/// Collects the key and page that each DownloadPagesRoutine callback reports, first for the
	/// name and then for the token.
	/// </summary>
	[Serializable]
	internal sealed class AccountInfoHolder
	{
		internal string firstKey;

		internal Dictionary<string, object> firstValues;

		internal string secondKey;

		internal Dictionary<string, object> secondValues;

		public AccountInfoHolder()
		{
		}
	}

	/// <summary>
	/// Each fetch gets its own index object, so its handler writes to its own slot.
	/// </summary>
	[Serializable]
	internal sealed class PageIndexHolder
	{
		internal int index;

		public PageIndexHolder()
		{
		}
	}

	[Serializable]
	internal sealed class ServerFinalizeHandler
	{
		internal ServerContext context;

		internal DFSettingsPanel panel;

		public ServerFinalizeHandler(ServerContext context, DFSettingsPanel panel)
		{
			this.context = context;
			this.panel = panel;
		}

		public void OnServerLoaded(object error, int status, Dictionary<string, object> data)
		{
			DFOverlay.GetInstance().HideLoading();
			// Handles the RequestServerCoroutine reply from HandleTransfer. On failure it resets
			// sync_flag, logs out and opens an overlay.
			if (RuntimeServices.ToBool(error) || status != EmbeddedResourceLoader.bxn(189293))
			{
				HiveBinder.instance().sync_flag = EmbeddedResourceLoader.bxn(189297) != 0;
				HiveBinder.sns_logout();
				DFNetwork.GetInstance().OpenOverlay(SecondaryResourceLoader.bxs(189232));
				return;
			}
			HiveBinder.instance().sync_flag = EmbeddedResourceLoader.bxn(189301) != 0;
			// Only a change of server sets DFTitleScreen.json_data_downloaded_.
			if (Language.ServerName != context.ServerName)
			{
				DFTitleScreen.json_data_downloaded_ = EmbeddedResourceLoader.bxn(189305) != 0;
			}
			// The reply must contain the id key, or the indexer throws. The id and the chosen
			// server are saved before the settings reload.
			string uuid = data[SecondaryResourceLoader.bxs(177272)] as string;
			PlayerPrefs.SetString(SecondaryResourceLoader.bxs(177272), uuid);
			PlayerPrefs.SetString(SecondaryResourceLoader.bxs(177329), context.ServerName);
			PlayerPrefs.Save();
			Debug.Log((object)RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(189281), uuid.Substring(EmbeddedResourceLoader.bxn(189309), EmbeddedResourceLoader.bxn(189313))), SecondaryResourceLoader.bxs(189201)), context.ServerName));
			LocaleSettings.ens().__n4d7b3ef7300acf70c892d832();
			DFNetwork.GetInstance().LoadSettings();
			DFOverlay.GetInstance().__naebd54197f941f2940dc67e5();
			// The message's callback is ReturnToTitle, which unsubscribes and loads the title
			// level.
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(220370), new string[EmbeddedResourceLoader.bxn(189317)], (ICallable)new CompilerGenerated.VoidCallback(panel.ReturnToTitle));
			DFOverlay.GetInstance().ApplyStartState();
		}
	}

	[Serializable]
	internal sealed class PageFetchHandler
	{
		internal PageDownloadState state;

		internal PageIndexHolder pageIndex;

		public PageFetchHandler(PageDownloadState state, PageIndexHolder pageIndex)
		{
			this.state = state;
			this.pageIndex = pageIndex;
		}

		public void OnPageFetched(object error, int status, Dictionary<string, object> data)
		{
			Debug.Log((object)string.Format(SecondaryResourceLoader.bxs(176852), (object)pageIndex.index, (object)state.servers[pageIndex.index], (object)status));
			// Every reply decrements remaining. A successful one stores its page in the slot for
			// its index and sets remaining to a loaded value, which ends the wait in
			// PageEnumeratorState whenever that value is not positive.
			state.remaining = state.remaining - EmbeddedResourceLoader.bxn(189321);
			if (!RuntimeServices.ToBool(error) && status == EmbeddedResourceLoader.bxn(189325))
			{
				state.pages[pageIndex.index] = data;
				state.remaining = EmbeddedResourceLoader.bxn(189329);
			}
		}
	}

	[Serializable]
	internal sealed class PageFetcher
	{
		internal PageDownloadState state;

		public PageFetcher(PageDownloadState state)
		{
			this.state = state;
		}

		public Coroutine StartFetch(int index)
		{
			// A new holder per call keeps each request's index separate. The request goes to
			// state.servers[index] for state.uid.
			PageIndexHolder holder = new PageIndexHolder();
			holder.index = index;
			return state.network.RequestTimedPairCoroutine(state.servers[holder.index], state.uid, DFNetwork.EXCEPTION_CB, (ICallable)new CompilerGenerated.ErrorCallback(new PageFetchHandler(state, holder).OnPageFetched));
		}
	}

	[Serializable]
	internal sealed class UidCapture
	{
		internal AccountInfoHolder holder;

		public UidCapture(AccountInfoHolder holder)
		{
			this.holder = holder;
		}

		public void SetFirst(string key, Dictionary<string, object> values)
		{
			// Stores the key and page from the first download into the shared holder.
			holder.firstKey = key;
			holder.firstValues = values;
		}
	}

	[Serializable]
	internal sealed class VidCapture
	{
		internal AccountInfoHolder holder;

		public VidCapture(AccountInfoHolder holder)
		{
			this.holder = holder;
		}

		public void SetSecond(string key, Dictionary<string, object> values)
		{
			// Stores the key and page from the second download into the same holder.
			holder.secondKey = key;
			holder.secondValues = values;
		}
	}

	[Serializable]
	internal sealed partial class PageEnumerator : Boo.Lang.GenericGenerator<object>
	{
		internal string name;

		internal ICallable callback;

		public PageEnumerator(string name, ICallable callback)
		{
			this.name = name;
			this.callback = callback;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new PageEnumeratorState(name, callback);
		}

		[Serializable]
		internal sealed partial class PageEnumeratorState : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Dictionary<string, string> headers;

			internal int step;

			internal string key;

			internal Dictionary<string, object> response;

			internal PageDownloadState state;

			internal string name;

			internal ICallable callback;

			public PageEnumeratorState(string name, ICallable callback)
			{
				this.name = name;
				this.callback = callback;
			}

			public override bool MoveNext()
			{
				// _state 2 resumes the wait and 1 means finished; any other value starts the
				// download from scratch.
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// pages gets one null slot per server before any fetch starts, so handlers can
				// index into it. remaining starts at the server count.
				state = new PageDownloadState();
				state.network = DFNetwork.GetInstance();
				state.servers = new List<string>(Language.AllServers);
				state.pages = new List<Dictionary<string, object>>();
				state.uid = name;
				state.remaining = state.servers.Count;
				for (step = 0; step < state.servers.Count; step++)
				{
					state.pages.Add(null);
				}
				// All requests start at once without waiting, and their coroutines are not kept.
				for (step = 0; step < state.servers.Count; step++)
				{
					new PageFetcher(state).StartFetch(step);
				}
			resume2:
				if (state.remaining > 0)
				{
					// Yields each frame while remaining is positive; a successful handler may
					// reset it before all replies arrive.
					return YieldDefault(2);
				}
				// The first non-null page in server order wins, and the callback gets that server
				// and page; with none, it gets the current server and null. For servers A, B and C
				// where only B has replied successfully, B is reported.
				for (step = 0; step < state.servers.Count; step++)
				{
					response = state.pages[step];
					if (response != null)
					{
						key = state.servers[step];
						callback.Call(new object[] { key, response });
						return YieldDefault(1);
					}
				}
				callback.Call(new object[] { Language.ServerName, null });
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class LoginEnumerable : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal string name;

		internal string token;

		internal DFSettingsPanel panel;

		public LoginEnumerable(string name, string token, DFSettingsPanel panel)
		{
			this.name = name;
			this.token = token;
			this.panel = panel;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new LoginEnumeratorState(name, token, panel);
		}

		[Serializable]
		internal sealed partial class LoginEnumeratorState : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal Dictionary<string, object> payload;

			internal Dictionary<string, object> response;

			internal AccountInfoHolder holder;

			internal string name;

			internal string token;

			internal DFSettingsPanel panel;

			public LoginEnumeratorState(string name, string token, DFSettingsPanel panel)
			{
				this.name = name;
				this.token = token;
				this.panel = panel;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				holder = new AccountInfoHolder();
				DFOverlay.GetInstance().ShowLoading();
				// First waits for the page download for name, captured into holder through
				// UidCapture.SetFirst.
				return Yield(2, panel.StartCoroutine_Auto(panel.DownloadPagesRoutine(name, new DFTitleScreen.StoreCallable(new UidCapture(holder).SetFirst))));
			resume2:
				return Yield(3, panel.StartCoroutine_Auto(panel.DownloadPagesRoutine(token, new DFTitleScreen.StoreCallable(new VidCapture(holder).SetSecond))));
			resume3:
				DFOverlay.GetInstance().HideLoading();
				// Summaries are built from each id and whatever was captured, including a null
				// page when no server answered.
				payload = DFTitleScreen.AccountSummary(name, holder.firstKey, holder.firstValues);
				response = DFTitleScreen.AccountSummary(token, holder.secondKey, holder.secondValues);
				// vid2uuid_ is replaced with a new map keyed by name and token; if the two are
				// equal, the second entry overwrites the first. HandleTransfer reads this map
				// later.
				panel.vid2uuid_ = new Dictionary<string, Dictionary<string, object>>();
				panel.vid2uuid_[name] = payload;
				panel.vid2uuid_[token] = response;
				HiveBinder.sns_login_select(payload, response);
				return YieldDefault(1);
			}
		}
	}
}
