/*
 * Routes lobby events for DFLobbyMaster through three kinds of members: small entry points that
 * start refresh routines, callbacks run once panel assets are loaded that hand control to one
 * panel, and network reply handlers. Every reply handler has the same shape. A sender that Boo
 * treats as true, or a status other than an expected value read from EmbeddedResourceLoader,
 * counts as failure and shows DFNetwork's resolved message in DFOverlay. On success the handler
 * applies the response to the shared PlayerProgress singleton, then refreshes the lobby or starts
 * a coroutine. The nested sealed classes bundle the owning lobby with a shared holder object, so a
 * callback built now can act on the lobby later.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class DFLobbyMaster : JObject
{
    /// <summary>
    /// Passes the freshly loaded sprite collections and animations on to statusPanel.
    /// ShowStatusPanel, UpdateStatusPanel and RefreshStatusDetails do the same, so any of them can
    /// serve as the status panel's assets-loaded callback.
    /// </summary>
    internal void RefreshStatusPanel2(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => statusPanel.OnAssetsLoaded(collections, animations);

    internal void LoadLobbyData()
    {
        StartRefresh();
    }

    /// <summary>
    /// Has the two-list shape of an assets-loaded callback, the shape RefreshLeaderboardPanel is
    /// given to LoadPanelAssets with below. The fusion panel's own refresh takes no arguments.
    /// </summary>
    internal void ShowFusionPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => fusionPanel.Refresh();

    /// <summary>
    /// Runs in order: refresh the fusion panel, set the visibility of the root and background
    /// objects, then finish the shared firework effect.
    /// </summary>
    internal void ShowLobbyEffects(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
        fusionPanel.Refresh();
        // The stored integer becomes a bool by a test against zero: any nonzero value shows the
        // object and zero hides it. The same test drives the background on the next line.
        RootObject.SetVisible(Core.EmbeddedResourceLoader.GetInt(130272) != 0);
        BackgroundSprite.SetVisible(Core.EmbeddedResourceLoader.GetInt(130276) != 0);
        DFFireWorks.GetInstance().Finish();
    }

    /// <summary>
    /// ShowSkillTreePanel and RefreshSkillTreePanel are the same callback: both only hide the skill
    /// tree's detail content.
    /// </summary>
    internal void ShowSkillTreePanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => skillTreePanel.HideDetailContent();

    internal void LoadEventData()
    {
        StartRefreshRoutine();
    }

    /// <summary>
    /// Passes null as the dungeon status here and in RefreshDungeonPanel, whereas OpenDungeonPanel
    /// passes a string from SecondaryResourceLoader.
    /// </summary>
    internal void ShowDungeonPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => dungeonPanel.ShowStatus(null);

    internal void HandleLeaderboardReply(object sender, int status, Dictionary<string, object> response)
    {
        // The loading indicator is hidden first on both paths. Several later handlers hide it only
        // on failure.
        DFOverlay.GetInstance().HideLoading();

        // RuntimeServices.ToBool applies Boo truthiness to sender, so a sender it treats as true
        // is taken as an error even when the status matches.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(sender) || status != Core.EmbeddedResourceLoader.GetInt(130280))
        {
            // The button array is created with a length read from the loader, so all of its
            // entries are null. The callback argument is null too.
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, response), new string[Core.EmbeddedResourceLoader.GetInt(130284)], null);
            return;
        }

        // Steps are written to PlayerProgress before RefreshLobby so that the refresh reads them.
        // The parameterless ShowQuestPanel overload runs last; it is not the two-list callback
        // further down.
        Core.PlayerProgress.GetInstance().UpdateSteps(response);
        RefreshLobby();
        ShowQuestPanel();
    }

    internal void LoadStoreData()
    {
        ResetQuestPanel();
    }

    internal void ShowQuestPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => questPanel.HandleCommand(null);

    internal void LoadQuestData()
    {
        StartHeroRoutine();
    }

    internal void RefreshDungeonPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => dungeonPanel.ShowStatus(null);

    /// <summary>
    /// Each step fetches the main scene again through GetMainScene. The touch handler's enabled
    /// state comes from a stored flag, and its current touches are cleared after that flag is
    /// applied.
    /// </summary>
    internal void OpenDungeonPanel()
    {
        dungeonPanel.ShowStatus(Core.SecondaryResourceLoader.GetString(18119));
        GetMainScene().HideMap();
        GetMainScene().GetTouchHandler().SetEnabled(Core.EmbeddedResourceLoader.GetInt(130288) != 0);
        GetMainScene().GetTouchHandler().ResetTouches();
    }

    internal void LoadSpecialBattleData()
    {
        StartHeroSelectRoutine();
    }

    /// <summary>
    /// ShowSpecialBattlePanel and RefreshSpecialBattlePanel both just hide the special battle
    /// panel.
    /// </summary>
    internal void ShowSpecialBattlePanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => specialBattlePanel.Hide();

    internal void ReloadSpecialBattle()
    {
        StartHeroSelectRoutine();
    }

    internal void RefreshSpecialBattlePanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => specialBattlePanel.Hide();

    internal void LoadStatusData()
    {
        HideTeamHeroes();
    }

    /// <summary>
    /// Five two-list callbacks here call ApplyTabState with null: this one, RefreshTeamHeroesPanel,
    /// ResetTeamHeroesPanel, ShowTeamHeroesSummary and ShowTeamHeroesLineup.
    /// </summary>
    internal void ShowTeamHeroesPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => teamHeroesPanel.ApplyTabState(null);

    internal void LoadLobbyEffects()
    {
        StartBoardRoutine();
    }

    internal void RefreshTeamHeroesPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => teamHeroesPanel.ApplyTabState(null);

    internal void LoadSkillTreeData()
    {
        StartRewardRoutine();
    }

    internal void ResetTeamHeroesPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => teamHeroesPanel.ApplyTabState(null);

    internal void RefreshDungeonData()
    {
        StartInventoryRoutine();
    }

    internal void ShowStorePanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => storePanel.UpdateVisuals();

    /// <summary>
    /// Sets the depth offset of one board character, chosen by an index from the loader, before
    /// StartTutorial begins. TargetHandler.ResetAndSelect makes the same adjustment before
    /// SelectStep.
    /// </summary>
    internal void AnimateBoardThenShowQuest()
    {
        BoardCharacters[Core.EmbeddedResourceLoader.GetInt(130292)].SetDepthOffset(Core.EmbeddedResourceLoader.GetInt(130296));
        StartTutorial();
    }

    /// <summary>
    /// Returning the Unity Coroutine lets a caller yield on it and wait for StartupRoutine to
    /// finish, rather than only starting it.
    /// </summary>
    internal Coroutine StartLobbyCoroutine()
    {
        return StartCoroutine(StartupRoutine());
    }

    internal void RefreshSkillTreePanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => skillTreePanel.HideDetailContent();

    internal void RefreshSpecialBattleData()
    {
        StartMailRoutine();
    }

    internal void ShowMagiclabPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => magiclabPanel.OnOpen();

    /// <summary>
    /// Unlike HandleLeaderboardReply, the failure path shows a fixed string from
    /// SecondaryResourceLoader instead of the server's resolved message.
    /// </summary>
    internal void HandleLeaderboardRequest(object sender, int status, Dictionary<string, object> response)
    {
        DFOverlay.GetInstance().HideLoading();

        if (Boo.Lang.Runtime.RuntimeServices.ToBool(sender) || status != Core.EmbeddedResourceLoader.GetInt(130300))
            DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.GetString(163614), new string[Core.EmbeddedResourceLoader.GetInt(130304)], null);
        else
        {
            // Starts the panel asset load with two callbacks. LoadTeamHeroesData takes no
            // arguments and calls RefreshLeaderboard; RefreshLeaderboardPanel takes the
            // collections and animations. The response itself goes to leaderboardPanel on the next
            // line, right after the load is started.
            LoadPanelAssets(new CompilerGenerated.VoidCallback(LoadTeamHeroesData), new CompilerGenerated.AssetsLoadedCallable(RefreshLeaderboardPanel));
            leaderboardPanel.__n4194a5dedabc2c8d12aefadf(response);
        }
    }

    internal void LoadTeamHeroesData()
    {
        RefreshLeaderboard();
    }

    /// <summary>
    /// ShowFriendsPanel calls the same method name, but on friendsPanel.
    /// </summary>
    internal void RefreshLeaderboardPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => leaderboardPanel.__neda563dc67296b3286dea99a();

    internal void LoadStoreUI()
    {
        CloseFriendsPanel();
    }

    internal void ShowFriendsPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => friendsPanel.__neda563dc67296b3286dea99a();

    internal void LoadMagiclabData()
    {
        CloseSettingsPanel();
    }

    internal void ShowSettingsPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => settingsPanel.OnAssetsLoaded();

    internal void LoadFriendsData()
    {
        CloseMailPanel();
    }

    internal void ShowMailPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => mailPanel.OnShowPanel();

    internal void ReloadLobby() => ReloadAll();

    internal void ShowSoulDetailPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => soulDetailPanel.Hide();

    internal void LoadSettingsData()
    {
        ShowStatusAndTeam();
    }

    internal void ShowStatusPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => statusPanel.OnAssetsLoaded(collections, animations);

    internal void LoadMailData()
    {
        ShowStatusReset();
    }

    internal void UpdateStatusPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => statusPanel.OnAssetsLoaded(collections, animations);

    internal void LoadSoulDetailData()
    {
        ShowGuildBattleReset();
    }

    internal void RefreshStatusDetails(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => statusPanel.OnAssetsLoaded(collections, animations);

    internal void QuitGame() => Application.Quit();

    internal void HideOverlay() => DFOverlay.GetInstance().Hide();

    /// <summary>
    /// Identical to RefreshDungeonData: both start the inventory routine.
    /// </summary>
    internal void RefreshDungeonState()
    {
        StartInventoryRoutine();
    }

    internal void RefreshStorePanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => storePanel.UpdateVisuals();

    /// <summary>
    /// Identical to LoadStatusData: both call HideTeamHeroes.
    /// </summary>
    internal void ReloadStatus()
    {
        HideTeamHeroes();
    }

    internal void ShowTeamHeroesSummary(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => teamHeroesPanel.ApplyTabState(null);

    /// <summary>
    /// Failures here only reach the Unity error log. The overlay is neither cleared nor given a
    /// message, so no dialog appears.
    /// </summary>
    internal void OnToggleFilter(object sender, int status, Dictionary<string, object> response)
    {
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(sender) || status != Core.EmbeddedResourceLoader.GetInt(130308))
            UnityEngine.Debug.LogError(DFNetwork.GetInstance().ResolveMessage(sender, response));
        else
        {
            // This key is optional. When it is present, its boxed value is unboxed as a bool and
            // sets the visibility of a named child of FilterButton. When it is absent, that child
            // keeps its current visibility.
            if (response.ContainsKey(Core.SecondaryResourceLoader.GetString(163653)))
                ((JObject)FilterButton).FindChild(Core.SecondaryResourceLoader.GetString(150203)).SetVisible(Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(response[Core.SecondaryResourceLoader.GetString(163653)]));

            // This second key is also optional. Its value passes through
            // DefaultOptions.ConvertValue before UpdateQuestProgress. RefreshLobby then runs on
            // every success, whether or not either key was present.
            if (response.ContainsKey(Core.SecondaryResourceLoader.GetString(163700)))
                Core.PlayerProgress.GetInstance().UpdateQuestProgress(Core.DefaultOptions.ConvertValue(response[Core.SecondaryResourceLoader.GetString(163700)]));

            RefreshLobby();
        }
    }

    /// <summary>
    /// Both outcomes end in a dialog: failure shows the resolved network message and success shows
    /// a fixed string from SecondaryResourceLoader. PlayerProgress is not changed here.
    /// </summary>
    internal void ShowResultMessage(object sender, int status, Dictionary<string, object> response)
    {
        DFOverlay.GetInstance().HideLoading();

        if (Boo.Lang.Runtime.RuntimeServices.ToBool(sender) || status != Core.EmbeddedResourceLoader.GetInt(130312))
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, response), new string[Core.EmbeddedResourceLoader.GetInt(130316)], null);
        else
            DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.GetString(108713), new string[Core.EmbeddedResourceLoader.GetInt(130320)], null);
    }

    internal void LoadSpecialEventData()
    {
        StartBannerLoop();
    }

    internal void ShowAccountStatsPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => accountStatsPanel.Show();

    internal void LoadStoreView()
    {
        StartCollectRoutine();
    }

    internal void RefreshAccountStatsPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => accountStatsPanel.Show();

    internal void LoadTeamHeroesSummary()
    {
        StartTimerRoutine();
    }

    internal void ShowEventMap(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => eventMap.ShowMap();

    /// <summary>
    /// Updates the session state on PlayerProgress, then ServerConnection's progress and status.
    /// Only after that does ReceiveRequestWithList get ServerConnection with a null list, so the
    /// call sees the connection already updated.
    /// </summary>
    internal void ConnectServerSession()
    {
        Core.PlayerProgress.GetInstance().GetSession().SetState(Core.EmbeddedResourceLoader.GetInt(130324));
        ServerConnection.SetProgress(ServerConnection.GetProgress());
        ServerConnection.SetStatus(Core.EmbeddedResourceLoader.GetInt(130328));
        ReceiveRequestWithList(ServerConnection, null);
    }

    /// <summary>
    /// On success, ApplyLobbyData receives the response and the loading indicator is left alone.
    /// Only the failure path hides it before showing the message.
    /// </summary>
    internal void OnLobbyDataReceived(object sender, int status, Dictionary<string, object> response)
    {
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(sender) || status != Core.EmbeddedResourceLoader.GetInt(130332))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, response), new string[Core.EmbeddedResourceLoader.GetInt(130336)], null);
        }
        else
            ApplyLobbyData(response);
    }

    internal void LoadEventMap()
    {
        StartLobbyRefresh();
    }

    /// <summary>
    /// ShowPvpPanel and RefreshPvpPanel run the same two steps: the session toggle's visibility is
    /// set from a stored flag, then the pvp panel is hidden.
    /// </summary>
    internal void ShowPvpPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
        SessionToggle.SetVisible(Core.EmbeddedResourceLoader.GetInt(130340) != 0);
        pvpPanel.HidePanel();
    }

    internal void ReloadEventMap()
    {
        StartLobbyRefresh();
    }

    internal void RefreshPvpPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
        SessionToggle.SetVisible(Core.EmbeddedResourceLoader.GetInt(130344) != 0);
        pvpPanel.HidePanel();
    }

    internal void ShowVipPanel() => vipPanel.HandleAction(null);

    internal void RefreshVipPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => vipPanel.HandleAction(null);

    /// <summary>
    /// On success, the response is applied to PlayerProgress before PvpBattleRoutine starts, so the
    /// routine runs against progress that already includes it. The loading indicator stays up on
    /// that path.
    /// </summary>
    internal void OnPvpBattleRequested(object sender, int status, Dictionary<string, object> response)
    {
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(sender) || status != Core.EmbeddedResourceLoader.GetInt(130348))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, response), new string[Core.EmbeddedResourceLoader.GetInt(130352)], null);
        }
        else
        {
            Core.PlayerProgress.GetInstance().ApplyResponse(response);
            StartCoroutine_Auto(PvpBattleRoutine(response));
        }
    }

    internal void LoadPvpData()
    {
        StartPvpRefresh();
    }

    internal void ShowPackagesPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => packagesPanel.SetPanelActive();

    /// <summary>
    /// Same order as OnPvpBattleRequested: ApplyResponse first, then ItemUseRoutine with the same
    /// response.
    /// </summary>
    internal void OnItemUseRequested(object sender, int status, Dictionary<string, object> response)
    {
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(sender) || status != Core.EmbeddedResourceLoader.GetInt(130356))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, response), new string[Core.EmbeddedResourceLoader.GetInt(130360)], null);
        }
        else
        {
            Core.PlayerProgress.GetInstance().ApplyResponse(response);
            StartCoroutine_Auto(ItemUseRoutine(response));
        }
    }

    internal void ReloadPvpData()
    {
        StartFriendsRefresh();
    }

    internal void RefreshPackagesPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => packagesPanel.SetPanelActive();

    /// <summary>
    /// PurchaseRoutine runs on success and also on one kind of failure. If the resolved message
    /// equals a specific string from SecondaryResourceLoader, execution falls through to the
    /// routine. Any other failure hides the loading indicator, shows the message and returns
    /// without starting the routine.
    /// </summary>
    internal void OnPurchaseRequested(object sender, int status, Dictionary<string, object> response)
    {
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(sender) || status != Core.EmbeddedResourceLoader.GetInt(130364))
        {
            string str = DFNetwork.GetInstance().ResolveMessage(sender, response);

            if (str != Core.SecondaryResourceLoader.GetString(163747))
            {
                DFOverlay.GetInstance().HideLoading();

                DFOverlay.GetInstance().ShowMessage(str, new string[Core.EmbeddedResourceLoader.GetInt(130368)], null);
                return;
            }

            // Example: a failing reply whose message matches that string reaches
            // PurchaseRoutine(null), so the routine is given a null response on that path.
            response = null;
        }

        StartCoroutine(PurchaseRoutine(response));
    }

    internal void ResetVipPanel()
    {
        StartDungeonRefresh();
        DFOverlay.GetInstance().ResetLayout();
    }

    /// <summary>
    /// Closes the guild panel before resetting the overlay layout and moving the chat panel to the
    /// left. BackButton's alpha is then set from an integer read from the loader.
    /// </summary>
    internal void RefreshGuildPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
        guildPanel.Close();
        DFOverlay.GetInstance().ResetLayout();
        ArrangeChattingPanelLeft();
        BackButton.SetAlpha(Core.EmbeddedResourceLoader.GetInt(130372));
    }

    /// <summary>
    /// Success hands the response straight to LobbyLoadRoutine without applying it to
    /// PlayerProgress here, unlike the pvp and item handlers.
    /// </summary>
    internal void OnLobbyLoadResponse(object sender, int status, Dictionary<string, object> response)
    {
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(sender) || status != Core.EmbeddedResourceLoader.GetInt(130376))
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, response), new string[Core.EmbeddedResourceLoader.GetInt(130380)], null);
        }
        else
        {
            StartCoroutine_Auto(LobbyLoadRoutine(response));
        }
    }

    /// <summary>
    /// Starts the guild refresh without the loading indicator. ReloadGuildPanel, ResetGuildPanel,
    /// RestartGuildPanel and ReopenGuildPanel all show the indicator first, then start the same
    /// refresh.
    /// </summary>
    internal void LoadGuildPanel()
    {
        StartGuildRefresh();
    }

    /// <summary>
    /// Does nothing with the loaded lists. It fits wherever a two-list callback is required and no
    /// panel update should follow, as do the other empty NoOp callbacks.
    /// </summary>
    internal void NoOpPanelRefresh(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
    }

    internal void ReloadGuildPanel()
    {
        DFOverlay.GetInstance().ShowLoading();
        StartGuildRefresh();
    }

    internal void ResetGuildPanel()
    {
        DFOverlay.GetInstance().ShowLoading();
        StartGuildRefresh();
    }

    /// <summary>
    /// Tests the success condition rather than the failure one. The split is the same as in the
    /// other handlers, with the branches swapped; OnBattleRequested has the same form.
    /// </summary>
    internal void OnEventDataResponse(object sender, int status, Dictionary<string, object> response)
    {
        if (!Boo.Lang.Runtime.RuntimeServices.ToBool(sender) && status == Core.EmbeddedResourceLoader.GetInt(130384))
        {
            StartCoroutine_Auto(EventDataRoutine(response));
        }
        else
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, response), new string[Core.EmbeddedResourceLoader.GetInt(130388)], null);
        }
    }

    internal void LoadPackagesPanel()
    {
        StartPackagesRefresh();
    }

    internal void NoOpPackagesRefresh(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
    }

    internal void RestartGuildPanel()
    {
        DFOverlay.GetInstance().ShowLoading();
        StartGuildRefresh();
    }

    internal void ReopenGuildPanel()
    {
        DFOverlay.GetInstance().ShowLoading();
        StartGuildRefresh();
    }

    internal void PrepareEmptyPackages()
    {
        StartEmptyPackagesRoutine();
    }

    internal void RefreshGuildBattlePanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => guildBattlePanel.Open();

    internal void OnRewardClaimed(object sender, int status, Dictionary<string, object> response)
    {
        DFOverlay.GetInstance().HideLoading();

        if (Boo.Lang.Runtime.RuntimeServices.ToBool(sender) || status != Core.EmbeddedResourceLoader.GetInt(130392))
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, response), new string[Core.EmbeddedResourceLoader.GetInt(130396)], null);
        else
        {
            // Success applies changes in a fixed order: set the location, apply the rewards,
            // update the steps, then refresh the lobby from that state before any pending result
            // is taken.
            Core.PlayerProgress.GetInstance().SetLocation(Core.SecondaryResourceLoader.GetString(163772));

            Core.PlayerProgress.GetInstance().ApplyRewards(response);
            Core.PlayerProgress.GetInstance().UpdateSteps(response);

            RefreshLobby();

            // TakePendingResult yields a stored result or null. With a result, the pending reward
            // is shown and ProcessResponse runs on it; with null, a numeric notice is shown
            // instead.
            Dictionary<string, object> pending = Core.PlayerProgress.GetInstance().TakePendingResult();

            // Example of the notice value: if the response holds the count key with value 2,
            // ShowNotice gets ToInt(2) plus an offset read from the loader. If the key is missing,
            // a separate stored value is used instead.
            if (pending != null)
            {
                DFOverlay.GetInstance().ShowReward(Core.PlayerProgress.GetInstance().GetPendingReward());
                StartCoroutine_Auto(ProcessResponse(pending));
            }
            else
                DFOverlay.GetInstance().ShowNotice(!response.ContainsKey(Core.SecondaryResourceLoader.GetString(163793))
                    ? Core.EmbeddedResourceLoader.GetInt(130404)
                    : Core.DefaultOptions.ToInt(response[Core.SecondaryResourceLoader.GetString(163793)]) + Core.EmbeddedResourceLoader.GetInt(130400));
        }
    }

    internal void OnBattleRequested(object sender, int status, Dictionary<string, object> response)
    {
        if (!Boo.Lang.Runtime.RuntimeServices.ToBool(sender) && status == Core.EmbeddedResourceLoader.GetInt(130408))
        {
            StartCoroutine_Auto(BattleRoutine(response));
        }
        else
        {
            DFOverlay.GetInstance().HideLoading();

            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, response), new string[Core.EmbeddedResourceLoader.GetInt(130412)], null);
        }
    }

    internal void LoadBoardNoOp()
    {
        StartTeamRefresh();
    }

    internal void NoOpBoardRefresh(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
    }

    internal void LoadTeamHeroesPanel()
    {
        StartTeamHeroesRoutine();
    }

    internal void NoOpTeamRefresh(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
    }

    internal void ProcessItemRefresh()
    {
        StartItemRoutine();
    }

    internal void ShowTeamHeroesLineup(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations) => teamHeroesPanel.ApplyTabState(null);

    /// <summary>
    /// Unlike OnRewardClaimed, nothing is applied to PlayerProgress here. RewardRoutine gets the
    /// raw response.
    /// </summary>
    internal void OnRewardRequested(object sender, int status, Dictionary<string, object> response)
    {
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(sender) || status != Core.EmbeddedResourceLoader.GetInt(130416))
        {
            DFOverlay.GetInstance().HideLoading();

            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, response), new string[Core.EmbeddedResourceLoader.GetInt(130420)], null);
        }
        else
        {
            StartCoroutine_Auto(RewardRoutine(response));
        }
    }

    internal void ReloadTeamRefresh()
    {
        StartStatusRefresh();
    }

    internal void NoOpItemRefresh(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
    {
    }

    /// <summary>
    /// Mutable boolean box shared by reference: when ToggleHandler writes IsEnabled, every other
    /// holder of the same instance sees the new value.
    /// </summary>
    [Serializable]
    internal sealed class ResponseData
    {
        internal bool IsEnabled;
    }

    /// <summary>
    /// Holds the timer that TimerCallback works on. The callback reaches the timer through this
    /// holder at tick time, so replacing Timer changes which timer it touches.
    /// </summary>
    [Serializable]
    internal sealed class RefreshState
    {
        internal JTimer Timer;
    }

    /// <summary>
    /// Position into the owner's PlayerList and BoardCharacters. ItemClickHandler shares this
    /// instance with the ItemSoundHandler it creates.
    /// </summary>
    [Serializable]
    internal sealed class ItemIndex
    {
        internal int Index;
    }

    /// <summary>
    /// Keeps a name and a step together; RequestHandler passes both to ExecuteNamedStep.
    /// </summary>
    [Serializable]
    internal sealed class NamedRequest
    {
        internal string Name;
        internal Core.TutorialStep Payload;
    }

    /// <summary>
    /// DataHolder, LobbyBadge, LobbyStage, LobbyOption, EntryHolder and ConnectionInfo each box one
    /// TutorialStep, so a handler can keep the step by reference.
    /// </summary>
    [Serializable]
    internal sealed class DataHolder
    {
        internal Core.TutorialStep Data;
    }

    [Serializable]
    internal sealed class LobbyBadge
    {
        internal Core.TutorialStep Target;
    }

    [Serializable]
    internal sealed class LobbyStage
    {
        internal Core.TutorialStep Value;
    }

    [Serializable]
    internal sealed class LobbyOption
    {
        internal Core.TutorialStep Record;
    }

    [Serializable]
    internal sealed class EntryHolder
    {
        internal Core.TutorialStep Entry;
    }

    [Serializable]
    internal sealed class ConnectionInfo
    {
        internal Core.TutorialStep Reward;
    }

    [Serializable]
    internal sealed class ConnectionSettings
    {
        internal GameObject PanelObject;
        internal GameObject ButtonObject;
        internal bool IsLocked;
        internal bool IsActive;
        internal DFButton2 Button;
        internal Core.TutorialStep Info;
    }

    [Serializable]
    internal sealed class CountHolder
    {
        internal int Count;
    }

    [Serializable]
    internal sealed class ButtonBinding
    {
        internal DFButton2 Button;
        internal string Title;
        internal string[] Options;
        internal string Subtitle;
        internal string Description;
        internal string Footer;
    }

    /// <summary>
    /// IndexBundle and ListHolder have the same shape: an int array, a list of ints and a
    /// dictionary of parameters keyed by string.
    /// </summary>
    [Serializable]
    internal sealed class IndexBundle
    {
        internal int[] Indices;
        internal System.Collections.Generic.List<int> IndexList;
        internal System.Collections.Generic.Dictionary<string, object> Parameters;
    }

    [Serializable]
    internal sealed class ListHolder
    {
        internal int[] Slots;
        internal System.Collections.Generic.List<int> SlotList;
        internal System.Collections.Generic.Dictionary<string, object> Arguments;
    }

    [Serializable]
    internal sealed class ToggleHandler
    {
        internal DFLobbyMaster.ResponseData Toggle;
        internal DFLobbyMaster Owner;

        public ToggleHandler(DFLobbyMaster.ResponseData toggle, DFLobbyMaster owner)
        {
            Toggle = toggle;
            Owner = owner;
        }

        /// <summary>
        /// Dismisses the overlay first. It then writes a stored flag into the shared ResponseData
        /// and sets the owner's input state from a second stored flag.
        /// </summary>
        public void ApplyToggle()
        {
            DFOverlay.GetInstance().Dismiss();

            Toggle.IsEnabled = Core.EmbeddedResourceLoader.GetInt(130440) != 0;
            Owner.SetInputEnabled(Core.EmbeddedResourceLoader.GetInt(130444) != 0);
        }
    }

    [Serializable]
    internal sealed class TimerCallback
    {
        internal DFLobbyMaster.RefreshState TimerRef;
        internal DFLobbyMaster Owner;

        public TimerCallback(DFLobbyMaster.RefreshState timerRef, DFLobbyMaster owner)
        {
            TimerRef = timerRef;
            Owner = owner;
        }

        /// <summary>
        /// Ticks before the end are ignored. On the finishing tick, the timer's callback is cleared
        /// and a named child of claimButton has its visibility set from a stored flag. The timer is
        /// then reset and its text code replaced.
        /// </summary>
        public void OnTimerTick(float elapsed, bool finished)
        {
            if (finished)
            {
                TimerRef.Timer.SetCallback(null);
                Owner.claimButton.FindChild(Core.SecondaryResourceLoader.GetString(161297)).SetVisible(Core.EmbeddedResourceLoader.GetInt(130448) != 0);

                // The cast on the line after the reset requires Timer to be a JDynamicText at
                // runtime; any other JTimer makes it throw InvalidCastException.
                TimerRef.Timer.Reset();
                ((JDynamicText)TimerRef.Timer).SetStringCode(Core.SecondaryResourceLoader.GetString(162309));
            }
        }
    }

    [Serializable]
    internal sealed class ItemSoundHandler
    {
        internal DFLobbyMaster Owner;
        internal DFLobbyMaster.ItemIndex Item;

        public ItemSoundHandler(DFLobbyMaster owner, DFLobbyMaster.ItemIndex item)
        {
            Owner = owner;
            Item = item;
        }

        /// <summary>
        /// The sound name joins a SecondaryResourceLoader prefix to the selected player's sound
        /// name through Boo's op_Addition, and plays at a float value read from the loader.
        /// Item.Index must still fall within PlayerList when this runs.
        /// </summary>
        public void PlayItemSound() => DFAudioPlayer.GetInstance().PlaySfx(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(10688), Owner.PlayerList[Item.Index].GetSoundName()), Core.EmbeddedResourceLoader.GetFloat(130452));
    }

    [Serializable]
    internal sealed class ItemClickHandler
    {
        internal DFLobbyMaster.ItemIndex Item;
        internal DFLobbyMaster Owner;

        public ItemClickHandler(DFLobbyMaster.ItemIndex item, DFLobbyMaster owner)
        {
            Item = item;
            Owner = owner;
        }

        /// <summary>
        /// Returns early when PlayerList is null or too short. For example, with 3 players, index 3
        /// gives Count 3 &lt;= 3 and nothing happens.
        /// </summary>
        public void OnItemClicked()
        {
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Owner.PlayerList, null) || Owner.PlayerList.Count <= Item.Index)
                return;

            // The else branch runs when activeMode equals either of the first two strings. A third
            // mode only notifies the board character, and only while previewPanel is active and
            // visible. Any other mode does nothing.
            if (Owner.activeMode != Core.SecondaryResourceLoader.GetString(103514) && Owner.activeMode != Core.SecondaryResourceLoader.GetString(7039))
            {
                if (Owner.activeMode == Core.SecondaryResourceLoader.GetString(163828))
                {
                    if (((JObject)Owner.previewPanel).IsActiveAndVisible())
                        Owner.BoardCharacters[Item.Index].NotifyRunningSkill();
                }
            }
            else
            {
                // The player is selected at once. The sound is scheduled after a delay read from
                // the loader, through the owner's CreateTimedCallbackRoutine.
                Owner.SelectPlayer(Owner.PlayerList[Item.Index]);

                // The new ItemSoundHandler shares this same ItemIndex instance, so it reads
                // Item.Index when the delay ends.
                Owner.StartCoroutine(((JObject)Owner).CreateTimedCallbackRoutine(Core.EmbeddedResourceLoader.GetFloat(130456), new CompilerGenerated.VoidCallback(new DFLobbyMaster.ItemSoundHandler(Owner, Item).PlayItemSound)));
            }
        }
    }

    [Serializable]
    internal sealed class RequestHandler
    {
        internal DFLobbyMaster Owner;
        internal DFLobbyMaster.NamedRequest Request;

        public RequestHandler(DFLobbyMaster owner, DFLobbyMaster.NamedRequest request)
        {
            Owner = owner;
            Request = request;
        }

        /// <summary>
        /// Reads Name and Payload from the shared NamedRequest when it is called, not when the
        /// handler is built.
        /// </summary>
        public void ExecuteRequest() => Owner.ExecuteNamedStep(Request.Name, Request.Payload);
    }

    [Serializable]
    internal sealed class DataHandler
    {
        internal DFLobbyMaster Owner;
        internal DFLobbyMaster.DataHolder Data;

        public DataHandler(DFLobbyMaster owner, DFLobbyMaster.DataHolder data)
        {
            Owner = owner;
            Data = data;
        }

        /// <summary>
        /// Reads the step from the shared DataHolder at call time and passes it to ProcessStep.
        /// </summary>
        public void ProcessData() => Owner.ProcessStep(Data.Data);
    }

    [Serializable]
    internal sealed class TargetHandler
    {
        internal DFLobbyMaster Owner;
        internal DFLobbyMaster.LobbyBadge Target;

        public TargetHandler(DFLobbyMaster owner, DFLobbyMaster.LobbyBadge target)
        {
            Owner = owner;
            Target = target;
        }

        /// <summary>
        /// Sets the depth offset of one board character before SelectStep, the same adjustment
        /// AnimateBoardThenShowQuest makes before StartTutorial.
        /// </summary>
        public void ResetAndSelect()
        {
            Owner.BoardCharacters[Core.EmbeddedResourceLoader.GetInt(130460)].SetDepthOffset(Core.EmbeddedResourceLoader.GetInt(130464));
            Owner.SelectStep(Target.Target);
        }
    }

    [Serializable]
    internal sealed partial class SpriteCollectionBuilder
    {
        /// <summary>
        /// Keeps the owning lobby and a shared LobbyBadge, the same pairing TargetHandler uses.
        /// </summary>
        internal DFLobbyMaster Owner;
        internal DFLobbyMaster.LobbyBadge Source;

        public SpriteCollectionBuilder(DFLobbyMaster owner, DFLobbyMaster.LobbyBadge source)
        {
            Owner = owner;
            Source = source;
        }
    }
}
