/*
 * Runs the friends screen: four tab pages (friends, requests, search and family) inside one scroll
 * rect, each filled with pooled rows. OnPanelOpen asks the server for data; OnFriendsLoaded stores
 * the reply through PlayerProgress, rebuilds the friend and request pools and lays out every page.
 * Tab buttons call SetActiveTab, which slides pages in a direction set by tab index. Row callbacks
 * are small handler objects that share a context object, so each later network reply still refers
 * to that row's own friend, request or search id. Every reply callback first checks for a truthy
 * error object or a code other than Constants._REPLY_OK and shows a resolved message in that case.
 * SNS sharing chains HiveBinder events, and each handler unsubscribes itself on entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Core;
using UnityEngine;

[Serializable]
public class DFFriendsPanel : JObject
{
    /// <summary>
    /// Tab indices: firstTab keeps its default 0, secondTab is 1, fourthTab 2 and thirdTab 3. They
    /// index tabPages and decide the slide direction, so they must stay distinct and within 0 to 3.
    /// </summary>
    private int firstTab;
    private int fourthTab;
    private int secondTab;
    private int thirdTab;
    /// <summary>
    /// Index of the page now shown. It starts at firstTab, so selecting that tab first does
    /// nothing.
    /// </summary>
    private int currentTab;
    private JObject scrollRect;
    private JObject areas;
    private JObject friendList;
    private JObject requestList;
    private JObject searchList;
    private JObject familyList;
    private DFButton2 requestButton;
    private DFButton2 friendButton;
    private DFButton2 searchButton;
    private DFButton2 familyButton;
    /// <summary>
    /// canClaim and hasShare change only when a server reply includes them. hasShare starts true,
    /// so share mode is on until a reply turns it off.
    /// </summary>
    private bool canClaim;
    private bool hasShare = true;
    private JDynamicText friendCountText;
    private JObject subHeader;
    /// <summary>
    /// Page objects indexed by tab number, filled in OnInitialize.
    /// </summary>
    private JObject[] tabPages;
    private DFLobbyMaster lobbyMaster;
    private DFObjectPool friendPool;
    /// <summary>
    /// Rows as last rebuilt. The pool setup callbacks index into this list, so it must be assigned
    /// before the pool is resized; the same holds for requests.
    /// </summary>
    private List<StepSchedule> friends;
    private DFObjectPool requestPool;
    private List<StepEvent> requests;
    private DFButton2 searchInfoButton;
    private DFFriendListItem searchResultItem;
    private DFButton2 searchButton2;
    private DFIdInterfaceController searchField;
    /// <summary>
    /// Last search hit. OnPanelOpen clears it, and SelectTabByName shows the result row again only
    /// while it is set.
    /// </summary>
    private StepSchedule searchResult;
    private JObject createFamilyGroup;
    private JObject popUpGroup;
    private DFButton2 createFamilyButton;
    private DFButton2 joinFamilyButton;
    private DFButton2 claimButton;
    private DFButton2 shareButton;
    private JObject rewardList;
    private DFButton2 joinButton;
    private JDynamicText buttonInstruction;
    private JDynamicText shareText;
    /// <summary>
    /// These lists and the two sprite maps below are created on the first open and reused after
    /// that.
    /// </summary>
    private List<object> snsUsers;
    private List<object> snsFriends;
    private Dictionary<string, Sprite> userSprites;
    private Dictionary<string, Sprite> friendSprites;
    private DFObjectPool rewardPool;
    /// <summary>
    /// Invite count and reward rows from the most recent UpdateFamilyRewards call.
    /// </summary>
    private int familyInvites;
    private Dictionary<string, object>[] familyRewards;

    /// <summary>
    /// Only the non-zero tab indices are set here; firstTab keeps its default 0.
    /// </summary>
    public DFFriendsPanel()
    {
        fourthTab = 2;
        secondTab = 1;
        thirdTab = 3;
    }

    /// <summary>
    /// Resolves every child the panel uses and connects buttons to their handlers. It must run
    /// before any other method, because none of them check these fields for null.
    /// </summary>
    public override void OnInitialize()
    {
        scrollRect = FindChild("_ScrollRect");
        areas = FindChild("_Areas");
        friendList = scrollRect.FindChild("_FriendList");
        requestList = scrollRect.FindChild("_RequestList");
        searchList = scrollRect.FindChild("_SearchList");
        familyList = scrollRect.FindChild("_FamilyList");
        friendCountText = (JDynamicText)FindByPath("_FriendCountText");
        friendButton = (DFButton2)FindByPath("_FriendButton");
        friendButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.SelectFirstTab));
        requestButton = (DFButton2)FindByPath("_RequestButton");
        requestButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.SelectSecondTab));
        searchButton = (DFButton2)FindByPath("_SearchButton");
        searchButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.SelectThirdTab));
        familyButton = (DFButton2)FindByPath("_FamilyButton");
        familyButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.SelectFourthTab));
        subHeader = FindByPath("_SubHeader");
        // The search tab has its own pair of styles with yellow text; the other three tabs share
        // the black-text pair.
        friendButton.SetEnabledCallback(new CompilerGenerated.ButtonCallback(this.ApplyTabEnabledStyle));
        requestButton.SetEnabledCallback(new CompilerGenerated.ButtonCallback(this.ApplyTabEnabledStyle));
        searchButton.SetEnabledCallback(new CompilerGenerated.ButtonCallback(this.ApplySearchTabEnabledStyle));
        familyButton.SetEnabledCallback(new CompilerGenerated.ButtonCallback(this.ApplyTabEnabledStyle));
        friendButton.SetDisabledCallback(new CompilerGenerated.ButtonCallback(this.ApplyTabDisabledStyle));
        requestButton.SetDisabledCallback(new CompilerGenerated.ButtonCallback(this.ApplyTabDisabledStyle));
        searchButton.SetDisabledCallback(new CompilerGenerated.ButtonCallback(this.ApplySearchTabDisabledStyle));
        familyButton.SetDisabledCallback(new CompilerGenerated.ButtonCallback(this.ApplyTabDisabledStyle));
        currentTab = firstTab;
        tabPages = new JObject[4];
        tabPages[firstTab] = friendList;
        tabPages[thirdTab] = searchList;
        tabPages[secondTab] = requestList;
        tabPages[fourthTab] = familyList;
        friendPool = (DFObjectPool)FindByPath("_FriendPool");
        requestPool = (DFObjectPool)FindByPath("_RequestPool");
        searchInfoButton = (DFButton2)FindByPath("_SearchInfo2");
        searchInfoButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.RequestRecommendations));
        searchResultItem = (DFFriendListItem)FindByPath("_SearchResult");
        searchButton2 = (DFButton2)FindByPath("_SearchButton2");
        searchButton2.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.SearchFriend));
        // The search field gets the same SearchFriend callback as the second search button.
        searchField = (DFIdInterfaceController)FindByPath("_SearchField");
        searchField.__n8a7581186cce91bfcb258c81(new CompilerGenerated.VoidCallback(this.SearchFriend));
        createFamilyGroup = FindByPath("_CreateFamilyGroup");
        rewardList = createFamilyGroup.FindByPath("_RewardList");
        popUpGroup = FindByPath("_PopUpGroup");
        createFamilyButton = (DFButton2)FindByPath("_CreateFamilyButton");
        createFamilyButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.ShareOnFacebook));
        joinFamilyButton = (DFButton2)FindByPath("_JoinFamilyButton");
        joinFamilyButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.OpenMessenger));
        buttonInstruction = (JDynamicText)FindByPath("_ButtonInstruction");
        JObject a = popUpGroup.FindChild("_JoinButton");
        a.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.JoinFamily));
        joinButton = (DFButton2)a;
        claimButton = (DFButton2)FindByPath("_ClaimButton");
        claimButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.OnSnsUserButtonClicked));
        shareButton = (DFButton2)FindByPath("_ShareButton");
        shareButton.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(this.OnSnsFriendButtonClicked));
        shareText = (JDynamicText)FindByPath("_ShareText");
        rewardPool = (DFObjectPool)FindByPath("_RewardPool");
    }

    public virtual void OnPanelOpen()
    {
        // Created only when missing, so later openings keep the same lists and maps.
        if (ReferenceEquals(snsUsers, null))
        {
            snsUsers = new List<object>();
            snsFriends = new List<object>();
        }
        if (ReferenceEquals(userSprites, null))
        {
            userSprites = new Dictionary<string, Sprite>();
            friendSprites = new Dictionary<string, Sprite>();
        }
        shareButton.SetVisible(false);
        searchResult = null;
        // The two family share buttons are hidden when this locale setting equals Handheld and
        // shown for any other value.
        if (LocaleSettings.ens().__nbeead77994cf573341ec17b5() == "Handheld")
        {
            createFamilyButton.SetVisible(false);
            joinFamilyButton.SetVisible(false);
        }
        else
        {
            createFamilyButton.SetVisible(true);
            joinFamilyButton.SetVisible(true);
        }
        // The loading overlay stays up until OnFriendsLoaded hides it when the reply arrives.
        DFOverlay.GetInstance().ShowLoading();
        Coroutine x = DFNetwork.GetInstance().RequestByIndexCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(this.OnFriendsLoaded));
        // Pushed here and popped by OnPanelShowing or __neda563dc67296b3286dea99a while the panel
        // is visible.
        ScreenTracker.GetInstance().PushScreen("view_friends");
    }

    /// <summary>
    /// Rebuilds the panel with every page reset and both lists refreshed, then opens the page
    /// chosen by a button name. Example: "_FamilyButton" moves familyList to the origin and enables
    /// only familyButton. "_RequestButton" moves friendList to the origin, enables requestButton
    /// and shows the last search hit again. Any other name enables friendButton.
    /// </summary>
    public virtual void SelectTabByName(string a)
    {
        // Every tab button starts disabled, so only the one picked below ends up enabled.
        friendButton.SetEnabled(false);
        familyButton.SetEnabled(false);
        requestButton.SetEnabled(false);
        searchButton.SetEnabled(false);
        subHeader.SetVisible(false);
        SetVisible(false);
        requestList.ClearEffects();
        requestList.SetPosition(new Vector4(0, 597, 0, 0));
        requestList.SetVisible(true);
        familyList.ClearEffects();
        familyList.SetPosition(new Vector4(0, 597, 0, 0));
        familyList.SetVisible(true);
        friendList.ClearEffects();
        friendList.SetPosition(new Vector4(0, 597, 0, 0));
        friendList.SetVisible(true);
        searchResultItem.SetVisible(false);
        searchList.ClearEffects();
        searchList.SetPosition(new Vector4(0, 600, 0, 0));
        searchList.SetVisible(true);
        // Both pools are rebuilt from PlayerProgress before a page is chosen.
        RefreshFriendList();
        RefreshRequestList();
        if (a == "_RequestButton")
        {
            friendList.SetVisible(true);
            friendList.SetPosition(new Vector4(0, 0, 0, 0));
            requestButton.SetEnabled(true);
            if (searchResult != null)
            {
                searchResultItem.SetPortrait(searchResult.__n8f11b05da785e43e713d0377());
                searchResultItem.SetVisible(true);
            }
        }
        else if (a == "_FamilyButton")
        {
            familyList.SetVisible(true);
            familyList.SetPosition(new Vector4(0, 0, 0, 0));
            familyButton.SetEnabled(true);
        }
        else
        {
            requestList.SetVisible(true);
            requestList.SetPosition(new Vector4(0, 597, 0, 0));
            friendButton.SetEnabled(true);
        }
        scrollRect.SetPosition(new Vector4(232, -3, 0, 0));
        scrollRect.SetVisible(true);
        scrollRect.ClearEffects();
        scrollRect.AddEffect(new ShakeTween(new Vector4(0f, 0f, 0f, 0f), 0.75f));
        // The search tab button is shown only while this GameConfig flag is false.
        if (!GameConfig.rkb().__n21b307391d037faa2db9418c())
            searchButton.SetVisible(true);
    }

    /// <summary>
    /// Slides the scroll rect and calls ReloadPanel through the effect's completion callback.
    /// </summary>
    public virtual void OnPanelShowing()
    {
        if (visible_)
            ScreenTracker.GetInstance().PopScreen();
        scrollRect.AddEffectWithDurationAndCallback(new ShakeTween(new Vector4(242, -3, 0, 0), 0.75f), 0, true, new CompilerGenerated.VoidCallback(this.ReloadPanel));
    }

    /// <summary>
    /// Same teardown as ReloadPanel, but it first pops the screen that OnPanelOpen pushed, if the
    /// panel is visible.
    /// </summary>
    public virtual void __neda563dc67296b3286dea99a()
    {
        if (visible_)
            ScreenTracker.GetInstance().PopScreen();
        // Effects are cleared and pending ticks committed before DisposeTree runs, and only then
        // is the panel shown again. ReloadPanel uses the same order.
        ClearEffectsTree();
        CommitTicksRecursive();
        DisposeTree();
        SetVisible(true);
    }

    /// <summary>
    /// Keeps only the friends that pass the first StepSchedule check, updates the count line and
    /// resizes friendPool, which calls SetupFriendItem for each index. Example: if 7 of 9 entries
    /// pass, the text reads My Friends 7/N, with N from GameConfig, and seven rows are set up.
    /// </summary>
    private void RefreshFriendList()
    {
        List<StepSchedule> a = PlayerProgress.mbt().__nbeead77994cf573341ec17b5();
        List<StepSchedule> b = new List<StepSchedule>();
        for (int i = 0; i < a.Count; i++)
            if (a[i].__ndbc1b4c900ffe48d575b5da5()) b.Add(a[i]);
        // Must be assigned before the pool call below, because SetupFriendItem reads
        // friends[index].
        friends = b;
        friendCountText.SetStringCode("My Friends {0}/{1}", new string[] { friends.Count.ToString(), GameConfig.rkb().__n67586e98fad27da0b9968bc0().ToString() });

        friendPool.__neacf92248fb326c695e12781(friends.Count, new CompilerGenerated.bvb(this.SetupFriendItem));

        // The search-info button is enabled only if at least one friend passes the same check that
        // gives a row its third action. An empty list leaves it disabled.
        bool enableRequest = false;
        for (int i = 0; i < friends.Count; i++)
        {
            if (friends[i].__nbd4fc42a21f1f860a1030e6e())
            {
                enableRequest = true;
                break;
            }
        }
        searchInfoButton.SetEnabled(enableRequest);
    }

    /// <summary>
    /// Same pattern for requests: the list is stored first, then requestPool calls SetupRequestItem
    /// for each index.
    /// </summary>
    private void RefreshRequestList()
    {
        requests = PlayerProgress.mbt().__nca358758f6d27e6cf4527293();
        requestPool.__neacf92248fb326c695e12781(requests.Count, new CompilerGenerated.bvc(this.SetupRequestItem));
    }

    public virtual void SetLobbyMaster(DFLobbyMaster a)
    {
        lobbyMaster = a;
    }

    /// <summary>
    /// The enabled and disabled styles add opposite offsets to the button position, so a button
    /// enabled and then disabled ends where it started: (0,0,6,-6) plus (0,0,-6,6) is zero.
    /// </summary>
    private void ApplyTabEnabledStyle(DFButton2 a)
    {
        ApplyTabStyle(a, "_ButtonText", new Color(0, 0, 0, 1), new Vector4(0, 0, 6, -6));
    }

    private void ApplyTabDisabledStyle(DFButton2 a)
    {
        ApplyTabStyle(a, "_ButtonText", new Color(0, 0, 0, 1), new Vector4(0, 0, -6, 6));
    }

    private void ApplySearchTabEnabledStyle(DFButton2 a)
    {
        ApplyTabStyle(a, "_ButtonText", Color.yellow, new Vector4(0, 0, 6, -6));
    }

    private void ApplySearchTabDisabledStyle(DFButton2 a)
    {
        ApplyTabStyle(a, "_ButtonText", Color.yellow, new Vector4(0, 0, -6, 6));
    }

    /// <summary>
    /// Recolors the child text named b and shifts the button by g. The child must exist and be a
    /// JDynamicText, or the color call throws.
    /// </summary>
    private void ApplyTabStyle(DFButton2 a, string b, Color d, Vector4 g)
    {
        JDynamicText i = a.FindChild(b) as JDynamicText;
        i.SetBaseColor(d);
        a.SetPosition(a.GetPosition() + g);
    }

    /// <summary>
    /// Does nothing if the tab is already active. Otherwise the old page slides out, the new one
    /// slides in, and every tab button except the active one is enabled.
    /// </summary>
    public virtual void SetActiveTab(int a)
    {
        if (currentTab == a)
            return;

        int b = currentTab;
        currentTab = a;

        JObject d = tabPages[b];
        JObject g = tabPages[currentTab];
        // The slide direction follows index order. Example: going from firstTab 0 to thirdTab 3
        // passes false, and going from 3 back to secondTab 1 passes true.
        if (b < currentTab)
            SlidePanels(d, g, false);
        else
            SlidePanels(d, g, true);

        requestButton.SetEnabled(a != secondTab);
        friendButton.SetEnabled(a != firstTab);
        searchButton.SetEnabled(a != thirdTab);
        familyButton.SetEnabled(a != fourthTab);
    }

    /// <summary>
    /// Tweens the outgoing page a toward a target chosen by d and hides it when that tween
    /// completes. The incoming page b is placed at a start point chosen by d and tweened to zero.
    /// Example: d false sends a toward (0, 0, 5040, 0) and starts b at (5040, 0, 5040, 0); d true
    /// uses (642, 0, 4320, 0) and (-320, 0, 4320, 0).
    /// </summary>
    private void SlidePanels(JObject a, JObject b, bool d)
    {
        // The context object carries the outgoing page to the completion handler.
        DFFriendsPanel.PanelFadeContext g = new DFFriendsPanel.PanelFadeContext();

        g.Panel = a;
        g.Panel.ClearEffects();
        g.Panel.AddEffect(new ShakeTween(new Vector4((!d) ? 0 : 642, 0, (!d) ? 5040 : 4320, 0), 0.75f, new CompilerGenerated.VoidCallback(new DFFriendsPanel.PanelFadeHandler(g).EnablePanel)));

        b.ClearEffects();
        b.SetPosition(new Vector4(!d ? 5040 : -320, 0, (!d) ? 5040 : 4320, 0));
        b.AddEffect(new ShakeTween(new Vector4(0, 0, 0, 0), 0.75f));

        // The incoming page is visible right away; only the outgoing page waits for its tween to
        // finish.
        b.SetVisible(true);
    }

    /// <summary>
    /// Fills pooled row b from friends[a]. Each row gets its own FriendContext, so its handlers
    /// keep this row's StepSchedule even after a later refresh replaces friends.
    /// </summary>
    private void SetupFriendItem(int a, DFFriendListItem b)
    {
        DFFriendsPanel.FriendContext c = new DFFriendsPanel.FriendContext();
        c.Friend = friends[a];
        System.TimeSpan g = c.Friend.__nbeead77994cf573341ec17b5();
        string i = null;
        // A span of 26 hours has Days 1 and uses the [SINCE_ROOKIES] text with 1; anything under a
        // full day uses [SINCE_TODAY].
        if (g.Days > 0)
            i = string.Format(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77("[SINCE_ROOKIES]"), g.Days);
        else
            i = string.Format(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77("[SINCE_TODAY]"), new object[1]);

        b.SetPortrait(c.Friend.__n8f11b05da785e43e713d0377());
        // The status text is a prefix from SecondaryResourceLoader, the stored number plus one, a
        // dot and another friend value; a stored 4 shows as 5.
        b.__n55d89d08086a1c63eedb7894(SecondaryResourceLoader.bxs(111682) + (c.Friend.__n2b4c342f5433ebe591a1da77() + 1) + "." + c.Friend.__n01ba4719c80b6fe911b091a7());
        b.SetName(i);
        b.SetFirstAction(new CompilerGenerated.VoidCallback(new DFFriendsPanel.RemoveConfirmHandler(this, c).ConfirmRemoveFriend));
        b.SetSecondAction(new CompilerGenerated.VoidCallback(new DFFriendsPanel.AcceptFriendHandler(c, this).CheckAcceptFriend));
        // Only friends that pass this check get a third action; passing null disables that button
        // on the row.
        if (c.Friend.__nbd4fc42a21f1f860a1030e6e())
            b.SetThirdAction(new CompilerGenerated.VoidCallback(new DFFriendsPanel.FriendInfoRequestHandler(c, this).RequestFriendInfo));
        else
            b.SetThirdAction(null);
    }

    /// <summary>
    /// Fills pooled row b from requests[a]. Each row gets its own RequestContext, so all three of
    /// its handlers keep this request.
    /// </summary>
    private void SetupRequestItem(int a, DFFriendRequestItem b)
    {
        DFFriendsPanel.RequestContext c = new DFFriendsPanel.RequestContext();
        c.Request = requests[a];
        (b.FindByPath("_OkButton") as DFButton2).ResetPressedState();
        (b.FindByPath("_CancelButton") as DFButton2).ResetPressedState();
        b.SetPortrait(c.Request.__n8f11b05da785e43e713d0377());
        b.__n55d89d08086a1c63eedb7894(SecondaryResourceLoader.bxs(111682) + (c.Request.__n01ba4719c80b6fe911b091a7() + 1) + "." + c.Request.__nffe679bb831c95b67dc17819());
        b.SetName(c.Request.__n36a9e7f1c95b82ffb99743e0());
        b.SetAcceptAction(new CompilerGenerated.VoidCallback(new DFFriendsPanel.AcceptRequestHandler(c, this).AcceptFriendRequest));
        b.SetDeclineAction(new CompilerGenerated.VoidCallback(new DFFriendsPanel.DeclineRequestHandler(c, this).DeclineFriendRequest));
        b.SetBlockAction(new CompilerGenerated.VoidCallback(new DFFriendsPanel.RequestSearchHandler(this, c).SearchRequestTarget));
        // The request's own flag picks the row's selected layout.
        b.SetSelected(c.Request.__n2b4c342f5433ebe591a1da77());
    }

    /// <summary>
    /// Starts a lookup for the id typed in the search field, and InviteResultHandler fills the
    /// search row when the reply arrives. The id is kept in an InviteContext, so the later invite
    /// confirmation sends the same text even if the field has changed since.
    /// </summary>
    private void SearchFriend()
    {
        DFFriendsPanel.InviteContext a = new DFFriendsPanel.InviteContext();
        a.InviteId = searchField.__n5e24b50a31417174455a31c1();
        DFOverlay.GetInstance().ShowLoading();
        Coroutine r = DFNetwork.GetInstance().RequestNameCoroutine(a.InviteId, DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(new DFFriendsPanel.InviteResultHandler(a, this).OnFriendRowLoaded));
    }

    /// <summary>
    /// Builds a Facebook feed dialog address and opens it. The share text carries the player id as
    /// three groups of four characters, and the picture parameter points to a profile page with the
    /// id as referrer.
    /// </summary>
    private void ShareOnFacebook()
    {
        string a = PlayerProgress.mbt().__ndbc1b4c900ffe48d575b5da5();
        string b = WWW.EscapeURL("http://www.studio-portal.example/digfarm/profile.htm?referrer=" + a);
        string d = "YOUR_FACEBOOK_APP_ID";
        int g;

        // Left-pads the id with zeros to 12 characters. Example: 12345 becomes 000000012345, and
        // the text gets 0000&0001&2345. An id longer than 12 keeps only its first 12 characters
        // here, and the referrer address above was built before padding, so it holds the unpadded
        // id.
        for (g = a.Length; g < 12; g++)
            a = "0" + a;

        string i = a.Substring(0, 4) + "&" + a.Substring(4, 4) + "&" + a.Substring(8, 4);
        string r = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77("[FRIENDS_SHARE_TEXT]");

        r = string.Format(r, i);
        // The formatted text is escaped as well, because it goes into the query string.
        r = WWW.EscapeURL(r);

        string w = WWW.EscapeURL("http://www.studio-portal.example/digfarm/profile.htm");
        string x = "https://www.facebook.com/dialog/feed?app_id=" + d + "&display=page&caption=" + r + "&picture=" + b + "&link=" + w;

        Application.OpenURL(x);
    }

    /// <summary>
    /// Opens a Messenger link whose ref value is the escaped profile page address carrying the
    /// player id.
    /// </summary>
    private void OpenMessenger()
    {
        string a = PlayerProgress.mbt().__ndbc1b4c900ffe48d575b5da5();
        string b = WWW.EscapeURL("http://www.studio-portal.example/digfarm/profile.htm?referrer=" + a);
        string d = "https://m.me/YOUR_PAGE_ID?ref=" + b;

        Application.OpenURL(d);
    }

    /// <summary>
    /// Sends a join request only when the typed text parses as an integer, and the raw text, not
    /// the parsed number, is what gets sent. Example: 00123 passes and is sent as 00123, while abc
    /// only writes a log line. OnInviteResponse handles the reply.
    /// </summary>
    private void JoinFamily()
    {
        DFIdInterfaceController a = (DFIdInterfaceController)popUpGroup.FindChild("_JoinInput");
        string b = a.__n5e24b50a31417174455a31c1();
        int d;

        if (int.TryParse(b, out d))
        {
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().__n452ba1ddef80246c48be7690(a.__n5e24b50a31417174455a31c1(), DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(this.OnInviteResponse));
            Debug.Log(string.Format("Join Family Request id={0}", a.__n5e24b50a31417174455a31c1()));
        }
        else
            Debug.Log("Please enter correct ID");
    }

    /// <summary>
    /// Draws the family rewards for a invites and reward rows b. Each row is a dictionary holding
    /// an integer locked value and a reward dictionary. rewardList must contain children _Reward1
    /// to _RewardN, where N is b.Length.
    /// </summary>
    private void UpdateFamilyRewards(int a, Dictionary<string, object>[] b)
    {
        familyInvites = a;
        familyRewards = b;
        int d = GetRewardSpacing();
        string g = PlayerProgress.mbt().__ndbc1b4c900ffe48d575b5da5();
        JDynamicText i = (JDynamicText)createFamilyGroup.FindByPath("_CreateFamilyText");
        JDynamicText r = (JDynamicText)createFamilyGroup.FindByPath("_PersonalIDText");

        // Same 12-character zero padding as in ShareOnFacebook.
        for (int k = g.Length; k < 12; k++)
            g = "0" + g;

        i.SetText(string.Format("[CREATE_FAMILY_GROUP]", g.Substring(0, 4), g.Substring(4, 4), g.Substring(8, 4)));
        r.SetStringCode("I have {0} Family Invites!", new string[] { string.Format("{0}/15", a) });

        // Highlight tint (1, 75/255, 75/255), applied to rows whose button is enabled.
        float w = 255/255f;
        float x = 75/255f;
        float z = 75/255f;
        Color c = new Color(w, x, z);
        for (int y = 0; y < b.Length; y++)
        {
            int iCount = RuntimeServices.UnboxInt32(b[y]["locked"]);
            JObject as_ = rewardList.FindChild("_Reward" + (y + 1));
            DFRewardItem by = (DFRewardItem)as_.FindChild("_Reward");
            by.__nd41ab920863795a707bd1797((Dictionary<string, object>)b[y]["reward"]);
            // Only the last reward row gets its sprite, scale and bar position adjusted.
            if (y == b.Length - 1)
            {
                bool spriteSet = (by.FindChild("_PetText") as JSprite).SetSprite4(SpriteCache.pub().__n8f11b05da785e43e713d0377(),
                                                                                     SecondaryResourceLoader.bxs(127702));
                (by.FindChild("_PetText") as JSprite).SetScale(new Vector3(0, 4, 4));
                (by.FindChild("_ShortBarBG") as JSprite).SetPosition(
                    (by.FindChild("_ShortBarBG") as JSprite).GetPosition() + new Vector4(-5, 0, -5, 0)
                    );
            }
            DFButton2 cb = (DFButton2)as_.FindChild("_Button");
            JDynamicText @do = (JDynamicText)cb.FindChild("_ButtonText");
            @do.SetText(string.Format("{0}/15", iCount));
            Vector4 @if = as_.GetPosition();
            // Rows are spaced by GetRewardSpacing in the third position component. Example: row
            // index 2 gets 2 * 347 = 694.
            as_.SetPosition(new Vector4(@if.x, @if.y, y * d, @if.w));

            // A row is enabled and highlighted while a is below its locked value. Example: with 7
            // invites, a row locked at 10 is enabled and tinted, while a row locked at 5 is
            // disabled and keeps default colors.
            if (a < iCount)
            {
                cb.SetEnabled(true);
                by.SetSpriteColor(c);
                by.SetCountColor(new Color(1, 1, 0) * 2);
            }
            else
            {
                cb.SetEnabled(false);
                by.SetSpriteColor(new Color(255, 255, 255));
                by.SetCountColor(new Color(1, 1, 1));
            }
        }

        // The join button and its instruction show only when canClaim is set and this progress
        // value is below 5; in every other case both are hidden.
        int ii = 5;
        if (canClaim)
        {
            if (PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n8f11b05da785e43e713d0377() < ii)
            {
                joinButton.SetEnabled(true);
                buttonInstruction.SetVisible(true);
                JDynamicText tas = buttonInstruction;
                string tat = "Collect 15 or more family invites \nto be able to join in new family group.\n I have {0}/5 Family Invites!";
                string[] tau = { (ii + 0).ToString() };
                tas.SetStringCode(tat, tau);
            }
            else
            {
                joinButton.SetEnabled(false);
                buttonInstruction.SetVisible(false);
            }
        }
        else
        {
            joinButton.SetEnabled(false);
            buttonInstruction.SetVisible(false);
        }
    }

    /// <summary>
    /// Fixed row spacing that UpdateFamilyRewards multiplies by the row index.
    /// </summary>
    private int GetRewardSpacing()
    {
        return 347;
    }

    /// <summary>
    /// Subscribes OnSnsUser before the request is made. OnSnsUser removes itself on entry, so
    /// repeated requests never pile up handlers.
    /// </summary>
    private void RequestSnsUser(string a)
    {
        DFOverlay.GetInstance().ShowLoading();
        HiveBinder.sns_user_cb += new HiveBinder.HiveSnsUserCallBack(this.OnSnsUser);
        HiveBinder.sns_user(a);
    }

    /// <summary>
    /// Routes the SNS user reply. A user_id different from the stored one is checked with the
    /// server and SnsAuthHandler continues the chain; the same id goes straight to the friends
    /// request. Both paths leave the loading overlay up for the next step. A null reply, or one
    /// without user_id, hides the overlay and shows the error message.
    /// </summary>
    private void OnSnsUser(Dictionary<string, object> a)
    {
        DFFriendsPanel.SnsUserContext b = new DFFriendsPanel.SnsUserContext();
        b.SnsUserData = a;
        HiveBinder.sns_user_cb -= new HiveBinder.HiveSnsUserCallBack(this.OnSnsUser);
        if (!ReferenceEquals(b.SnsUserData, null))
        {
            if (b.SnsUserData.ContainsKey("user_id"))
            {
                b.SnsUserId = b.SnsUserData["user_id"] as string;
                if (b.SnsUserId != PlayerProgress.mbt().__nf1260ec16554becc64eb1176())
                    DFNetwork.GetInstance().RequestLabelCoroutine(b.SnsUserId, DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(new DFFriendsPanel.SnsAuthHandler(b, this).OnSnsAuthorized));
                else
                {
                    HiveBinder.sns_friends_cb += new HiveBinder.HiveSnsFriendsCallBack(this.OnSnsFriends);
                    // The friends_ids key must be present, or the indexer throws; a value that is
                    // not a string is passed on as null.
                    HiveBinder.sns_friends(b.SnsUserData["friends_ids"] as string);
                }
                return;
            }
        }
        DFOverlay.GetInstance().HideLoading();
        DFOverlay.GetInstance().ShowMessage("Facebook Error", new string[0], null);
    }

    /// <summary>
    /// Handles the friends reply. When share mode is on and at least one friend account came back,
    /// the first account's user_id is sent to the server and OnSnsMessageResponse continues the
    /// chain. Otherwise an invite message goes out through HiveBinder. Any missing key or failed
    /// cast ends up in the catch and shows the error message.
    /// </summary>
    private void OnSnsFriends(Dictionary<string, object> a)
    {
        HiveBinder.sns_friends_cb -= new HiveBinder.HiveSnsFriendsCallBack(this.OnSnsFriends);
        DFOverlay.GetInstance().HideLoading();
        try
        {
            if (!ReferenceEquals(a, null))
            {
                if (a.ContainsKey("friends_accounts"))
                {
                    List<object> b = a["friends_accounts"] as List<object>;
                    if (hasShare)
                        if (b.Count > 0)
                        {
                            Dictionary<string, object> d = b[0] as Dictionary<string, object>;
                            string g;

                            // Writes every key of the first account entry as an error-level log
                            // line.
                            for (IEnumerator i = d.Keys.GetEnumerator(); i.MoveNext();)
                            {
                                g = (string)i.Current;
                                Debug.LogError(g);
                            }

                            Dictionary<string, object> r = d["account"] as Dictionary<string, object>;
                            string w = r["user_id"] as string;

                            DFOverlay.GetInstance().ShowLoading();
                            // The loading overlay is shown again here because it was hidden on
                            // entry.
                            Coroutine let = DFNetwork.GetInstance().RequestKeyValueCoroutine("[INVITED_YOU_TO_JOIN_HIS_FAMILY_GROUP]", w, DFNetwork.EXCEPTION_CB,
                                new CompilerGenerated.ErrorCallback(this.OnSnsMessageResponse));
                            return;
                        }
                    HiveBinder.sns_message_cb += new HiveBinder.HiveSnsMessageCallBack(this.OnSnsMessage);
                    HiveBinder.sns_message("[FRIENDS_INVITE_TEXT]");
                    return;
                }
            }

            DFOverlay.GetInstance().ShowMessage("Facebook Error", new string[0], null);
        }
        catch (Exception)
        {
            DFOverlay.GetInstance().ShowMessage("Facebook Error", new string[0], null);
        }
    }

    /// <summary>
    /// Last step of the SNS chain: unsubscribes itself, then reports failure for a null reply and
    /// success otherwise.
    /// </summary>
    private void OnSnsMessage(Dictionary<string, object> a)
    {
        HiveBinder.sns_message_cb -= new HiveBinder.HiveSnsMessageCallBack(this.OnSnsMessage);
        if (ReferenceEquals(a, null))
            DFOverlay.GetInstance().ShowMessage("Facebook Error", new string[0], null);
        else
            DFOverlay.GetInstance().ShowMessage("[DF_SUCCESS]", new string[0], null);
    }

    /// <summary>
    /// Asks the server only when the list that RefreshFriendList filters is non-empty; otherwise
    /// the tap does nothing.
    /// </summary>
    private void RequestRecommendations()
    {
        if (PlayerProgress.mbt().__nbeead77994cf573341ec17b5().Count > 0)
        {
            DFOverlay.GetInstance().ShowLoading();

            Coroutine r = DFNetwork.GetInstance().RequestStatusCoroutine(
                DFNetwork.EXCEPTION_CB,
                new CompilerGenerated.ErrorCallback(this.OnRecommendResponse));
        }
    }

    internal void SelectFirstTab()
    {
        SetActiveTab(firstTab);
    }

    internal void SelectSecondTab()
    {
        SetActiveTab(secondTab);
    }

    internal void SelectThirdTab()
    {
        SetActiveTab(thirdTab);
    }

    internal void SelectFourthTab()
    {
        SetActiveTab(fourthTab);
    }

    /// <summary>
    /// Both SNS buttons run the same user-then-friends chain; they differ only in the message key
    /// passed to sns_user.
    /// </summary>
    internal void OnSnsUserButtonClicked()
    {
        RequestSnsUser("[INVITED_YOU_TO_JOIN_HIS_FAMILY_GROUP]");
    }

    internal void OnSnsFriendButtonClicked()
    {
        RequestSnsUser("[DF_SHARE_REWARD]");
    }

    /// <summary>
    /// Main data load. On an error reply it logs the error object, or d["error"] when that object
    /// is falsy, so d must hold that key in that case. On success the claim and share flags change
    /// only when their keys are present, PlayerProgress takes in the reply, and every page is laid
    /// out again.
    /// </summary>
    internal void OnFriendsLoaded(object a, int b, Dictionary<string, object> d)
    {
        DFOverlay.GetInstance().HideLoading();
        if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
        {
            Debug.LogError(RuntimeServices.ToBool(a) ? a : d["error"]);
            return;
        }

        if (d.ContainsKey("claimable"))
            canClaim = RuntimeServices.UnboxBoolean(d["claimable"]);
        if (d.ContainsKey("hasshare"))
            hasShare = RuntimeServices.UnboxBoolean(d["hasshare"]);

        bool g = PlayerProgress.mbt().__n1f18d650d205d71d934c3646(d);
        bool i = PlayerProgress.mbt().__n68aa2e2ee5dff96e3355e6c7(d, true);

        // Whatever tab was active before, this sequence ends on tab 0 with only the friend button
        // disabled, since at most the first call can be skipped.
        SetActiveTab(1);
        SetActiveTab(2);
        SetActiveTab(3);
        SetActiveTab(0);

        SetVisible(true);
        scrollRect.SetPosition(new Vector4(-235, 0, 0, 0));
        scrollRect.SetVisible(true);
        scrollRect.AddEffect(new ShakeTween(new Vector4(320, 0, 0f, 0f), 0.75f));

        subHeader.SetVisible(true);
        // The pages are then placed directly: friends at the origin, requests and family at second
        // component 597, and search at 600.
        requestList.SetPosition(new Vector4(0, 597, 0, 0));
        requestList.SetVisible(true);
        familyList.SetPosition(new Vector4(0, 597, 0, 0));
        familyList.SetVisible(true);
        friendList.SetPosition(new Vector4(0, 0, 0, 0));
        friendList.SetVisible(true);
        searchList.SetPosition(new Vector4(0, 600, 0, 0));
        searchList.SetVisible(true);

        RefreshFriendList();
        RefreshRequestList();

        lobbyMaster.RefreshLobby();
        searchResultItem.SetVisible(false);

        // Rewards are drawn only when both keys are present, and rewards must be a dictionary
        // array or the cast throws.
        if (d.ContainsKey("rewards"))
            if (d.ContainsKey("locked"))
                UpdateFamilyRewards(RuntimeServices.UnboxInt32(d["locked"]), (Dictionary<string, object>[])d["rewards"]);

        if (!GameConfig.rkb().__n21b307391d037faa2db9418c())
            searchButton.SetVisible(true);
    }

    /// <summary>
    /// Tears down the panel and shows it again once the slide started by OnPanelShowing finishes.
    /// </summary>
    internal void ReloadPanel()
    {
        ClearEffectsTree();
        CommitTicksRecursive();
        DisposeTree();
        SetVisible(true);
    }

    /// <summary>
    /// Reply to RemoveFriendHandler's request. The friend list is rebuilt only when the
    /// PlayerProgress call on the reply returns true.
    /// </summary>
    internal void OnRequestsLoaded(object a, int b, Dictionary<string, object> d)
    {
        DFOverlay.GetInstance().HideLoading();
        if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
        {
            string g = DFNetwork.GetInstance().ResolveMessage(a, d);
            DFOverlay.GetInstance().ShowMessage(g, new string[0], null);
            Debug.LogError(a);
            return;
        }
        else
        {
            DFOverlay.GetInstance().ShowMessage("[DF_SUCCESS]", new string[0], null);
            if (PlayerProgress.mbt().__n68aa2e2ee5dff96e3355e6c7(d, true))
                RefreshFriendList();
        }
    }

    /// <summary>
    /// Reply to AcceptFriendHandler's request. On success the overlay stays up and
    /// lobbyMaster.HandleRequestFailure receives the DataManager result along with _SearchResult;
    /// only the error path hides the overlay here.
    /// </summary>
    internal void OnRemoveFriendResult(object a, int b, Dictionary<string, object> d)
    {
        if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(a, d), new string[0], null);
            return;
        }
        lobbyMaster.HandleRequestFailure(DataManager.fej().__n8f11b05da785e43e713d0377(d), "_SearchResult");
    }

    /// <summary>
    /// Reply to AcceptRequestHandler. On success both PlayerProgress updates run first, then the
    /// lobby refreshes, and each list is rebuilt only if its own update returned true.
    /// </summary>
    internal void OnRequestsRefreshed(object a, int b, Dictionary<string, object> d)
    {
        DFOverlay.GetInstance().HideLoading();
        if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
        {
            string g = DFNetwork.GetInstance().ResolveMessage(a, d);
            DFOverlay.GetInstance().ShowMessage(g, new string[0], null);
            return;
        }
        else
        {
            DFOverlay.GetInstance().ShowMessage("[DF_SUCCESS]", new string[0], null);

            bool i = PlayerProgress.mbt().__n1f18d650d205d71d934c3646(d);
            bool r = PlayerProgress.mbt().__n68aa2e2ee5dff96e3355e6c7(d, true);

            lobbyMaster.RefreshLobby();

            if (i)
            {
                requests = PlayerProgress.mbt().__nca358758f6d27e6cf4527293();
                requestPool.__neacf92248fb326c695e12781(requests.Count, new CompilerGenerated.bvc(this.SetupRequestItem));
            }

            if (r)
                RefreshFriendList();
        }
    }

    /// <summary>
    /// Reply to DeclineRequestHandler; works like OnRequestsRefreshed but rebuilds only the request
    /// list.
    /// </summary>
    internal void OnFriendsRefreshed(object a, int b, Dictionary<string, object> d)
    {
        DFOverlay.GetInstance().HideLoading();
        if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
        {
            string g = DFNetwork.GetInstance().ResolveMessage(a, d);
            DFOverlay.GetInstance().ShowMessage(g, new string[0], null);
            Debug.LogError(a);
            return;
        }
        else
        {
            DFOverlay.GetInstance().ShowMessage("[DF_SUCCESS]", new string[0], null);

            if (PlayerProgress.mbt().__n1f18d650d205d71d934c3646(d))
            {
                requests = PlayerProgress.mbt().__nca358758f6d27e6cf4527293();
                requestPool.__neacf92248fb326c695e12781(requests.Count, new CompilerGenerated.bvc(this.SetupRequestItem));
            }

            lobbyMaster.RefreshLobby();
        }
    }

    /// <summary>
    /// Reply to RequestSearchHandler; same shape as OnRemoveFriendResult but passes _FamilyButton.
    /// </summary>
    internal void OnRewardClaimed(object a, int b, Dictionary<string, object> d)
    {
        if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(a, d), new string[0], null);
            return;
        }
        lobbyMaster.HandleRequestFailure(DataManager.fej().__n8f11b05da785e43e713d0377(d), "_FamilyButton");
    }

    /// <summary>
    /// Reply to RewardDetailHandler; it only shows the outcome.
    /// </summary>
    internal void OnChatResponse(object a, int b, Dictionary<string, object> d)
    {
        DFOverlay.GetInstance().HideLoading();
        if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
        {
            string g = DFNetwork.GetInstance().ResolveMessage(a, d);
            DFOverlay.GetInstance().ShowMessage(g, new string[0], null);
            return;
        }
        else
            DFOverlay.GetInstance().ShowMessage(
                    "[DF_SUCCESS]",
                    new string[0],
                    null
            );
    }

    /// <summary>
    /// Reply to InviteDetailHandler; on success it passes _RequestButton to lobbyMaster.
    /// </summary>
    internal void OnAcceptResponse(object a, int b, Dictionary<string, object> d)
    {
        if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(a, d), new string[0], null);
            return;
        }
        lobbyMaster.HandleRequestFailure(DataManager.fej().__n8f11b05da785e43e713d0377(d), "_RequestButton");
    }

    /// <summary>
    /// Reply to JoinFamily. Success disables the join button, and it stays off until
    /// UpdateFamilyRewards enables it again.
    /// </summary>
    internal void OnInviteResponse(object a, int b, Dictionary<string, object> d)
    {
        DFOverlay.GetInstance().HideLoading();
        if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
        {
            string g = DFNetwork.GetInstance().ResolveMessage(a, d);
            DFOverlay.GetInstance().ShowMessage(g, new string[0], null);
            return;
        }
        DFOverlay.GetInstance().ShowMessage("[DF_SUCCESS]", new string[0], null);
        (popUpGroup.FindChild("_JoinButton") as DFButton2).SetEnabled(false);
    }

    /// <summary>
    /// Reply to the share request from OnSnsFriends. On success it updates hasShare if the key is
    /// present, then sends the invite message with OnSnsMessage as the next step.
    /// </summary>
    internal void OnSnsMessageResponse(object a, int b, Dictionary<string, object> d)
    {
        if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
        {
            DFOverlay.GetInstance().HideLoading();
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(a, d), new string[0], null);
            return;
        }
        if (d.ContainsKey("hasshare"))
            hasShare = RuntimeServices.UnboxBoolean(d["hasshare"]);

        HiveBinder.sns_message_cb += new HiveBinder.HiveSnsMessageCallBack(this.OnSnsMessage);
        HiveBinder.sns_message("[FRIENDS_INVITE_TEXT]");
    }

    /// <summary>
    /// Reply to RequestRecommendations. After refreshing the lobby and friend list, it calls
    /// PlayFireworks and shows an event message built from the group number and _WID. The group
    /// number defaults to 1 and _WID to 0 when the reply lacks them or holds null.
    /// </summary>
    internal void OnRecommendResponse(object a, int b, Dictionary<string, object> d)
    {
        DFOverlay.GetInstance().HideLoading();
        if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
        {
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(a, d), new string[0], null);
            return;
        }
        List<TutorialStep> z = PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(d);
        bool by = PlayerProgress.mbt().__n68aa2e2ee5dff96e3355e6c7(d, true);

        lobbyMaster.RefreshLobby();
        RefreshFriendList();

        int g = 1;
        if (d.ContainsKey("currentfamilygroupid"))
            if (!ReferenceEquals(d["currentfamilygroupid"], null))
                g = DefaultOptions.cle(d["currentfamilygroupid"]);

        Dictionary<string, object> i = new Dictionary<string, object>();
        i["_WID"] = 0;

        if (d.ContainsKey("_WID"))
            if (!ReferenceEquals(d["_WID"], null))
                i["_WID"] = DefaultOptions.cle(d["_WID"]);

        DFOverlay.GetInstance().PlayFireworks();
        DFOverlay.GetInstance().ShowEventMessage(
                "[FAMILY_SHOW_SUPERLIKE]",
                new string[] { StringTable2.rki(i), g.ToString() },
                i,
                null
        );
    }

    /// <summary>
    /// The context classes are plain holders shared between the panel and its handler objects; each
    /// handler keeps the exact instance that the setup code filled in.
    /// </summary>
    [Serializable]
    internal sealed class PanelFadeContext
    {
        internal JObject Panel;
    }

    [Serializable]
    internal sealed class FriendContext
    {
        internal StepSchedule Friend;
    }

    [Serializable]
    internal sealed class RequestContext
    {
        internal StepEvent Request;
    }

    /// <summary>
    /// Shared by InviteResultHandler and InviteDetailHandler, so the confirm step uses the id from
    /// the original search.
    /// </summary>
    [Serializable]
    internal sealed class InviteContext
    {
        internal string InviteId;
    }

    [Serializable]
    internal sealed class SnsUserContext
    {
        internal string SnsUserId;
        internal Dictionary<string, object> SnsUserData;
    }

    /// <summary>
    /// Holds the search reply data that RewardDetailHandler reads later.
    /// </summary>
    [Serializable]
    internal sealed class SnsFriendsContext
    {
        internal Dictionary<string, object> Data;
    }

    /// <summary>
    /// Completion callback for SlidePanels: EnablePanel hides the page it holds.
    /// </summary>
    [Serializable]
    internal sealed class PanelFadeHandler
    {
        internal DFFriendsPanel.PanelFadeContext Context;

        public PanelFadeHandler(DFFriendsPanel.PanelFadeContext a)
        {
            Context = a;
        }

        public void EnablePanel()
        {
            Context.Panel.SetVisible(false);
        }
    }

    /// <summary>
    /// Confirm step of friend removal: closes the popup, shows the loading overlay and sends the
    /// friend's value, with OnRequestsLoaded handling the reply.
    /// </summary>
    [Serializable]
    internal sealed class RemoveFriendHandler
    {
        internal DFFriendsPanel Owner;
        internal DFFriendsPanel.FriendContext Context;

        public RemoveFriendHandler(DFFriendsPanel a, DFFriendsPanel.FriendContext b)
        {
            Owner = a;
            Context = b;
        }

        public void RemoveFriendRequest()
        {
            DFOverlay.GetInstance().CloseConfirmPopup();
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().RequestByIdPairCoroutine(Context.Friend.__nffe679bb831c95b67dc17819(), DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(Owner.OnRequestsLoaded));
        }
    }

    /// <summary>
    /// Bound to a row's first button. It shows a confirm popup naming the friend, and confirming
    /// runs RemoveFriendHandler with the same owner and context. Nothing happens while the player's
    /// list is empty.
    /// </summary>
    [Serializable]
    internal sealed class RemoveConfirmHandler
    {
        internal DFFriendsPanel Owner;
        internal DFFriendsPanel.FriendContext Context;

        public RemoveConfirmHandler(DFFriendsPanel a, DFFriendsPanel.FriendContext b)
        {
            Owner = a;
            Context = b;
        }

        public void ConfirmRemoveFriend()
        {
            if (PlayerProgress.mbt().__nbeead77994cf573341ec17b5().Count > 0)
            {
                DFOverlay g = DFOverlay.GetInstance();
                string i = SecondaryResourceLoader.bxs(128524);
                string[] r = new string[] { Context.Friend.__n01ba4719c80b6fe911b091a7() };
                g.ShowConfirmPopup(i, r, new CompilerGenerated.VoidCallback(new DFFriendsPanel.RemoveFriendHandler(Owner, Context).RemoveFriendRequest), null);
            }
        }
    }

    /// <summary>
    /// Bound to a row's second button. A friend value below 1 only shows a message; otherwise the
    /// value is sent and OnRemoveFriendResult handles the reply. Example: 0 shows the message,
    /// while 42 is sent.
    /// </summary>
    [Serializable]
    internal sealed class AcceptFriendHandler
    {
        internal DFFriendsPanel.FriendContext Context;
        internal DFFriendsPanel Owner;

        public AcceptFriendHandler(DFFriendsPanel.FriendContext a, DFFriendsPanel b)
        {
            Context = a;
            Owner = b;
        }

        public void CheckAcceptFriend()
        {
            int a = Context.Friend.__n68aa2e2ee5dff96e3355e6c7();
            if (a < 1)
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(17793), new string[0], null);
            else
            {
                DFOverlay.GetInstance().ShowLoading();
                Coroutine i = DFNetwork.GetInstance().RequestTargetCoroutine(a, DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(Owner.OnRemoveFriendResult));
            }
        }
    }

    /// <summary>
    /// Reply to FriendInfoRequestHandler. On success it passes DateTime.Now to the friend,
    /// refreshes the lobby and friend list, calls PlayFireworks and shows an event message. It
    /// reaches the panel's private fields through Owner.
    /// </summary>
    [Serializable]
    internal sealed class FriendInfoHandler
    {
        internal DFFriendsPanel Owner;
        internal DFFriendsPanel.FriendContext Context;

        public FriendInfoHandler(DFFriendsPanel a, DFFriendsPanel.FriendContext b)
        {
            Owner = a;
            Context = b;
        }

        public void OnFriendInfoLoaded(object a, int b, Dictionary<string, object> d)
        {
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(a, d), new string[0], null);
            else
            {
                Context.Friend.__n36a9e7f1c95b82ffb99743e0(DateTime.Now);
                PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(d);
                Owner.lobbyMaster.RefreshLobby();
                Owner.RefreshFriendList();
                Dictionary<string, object> g = new Dictionary<string, object>();
                g["_WID"] = 0;
                DFOverlay.GetInstance().PlayFireworks();
                DFOverlay.GetInstance().ShowEventMessage(
                    SecondaryResourceLoader.bxs(128577),
                    new string[] { StringTable2.rki(g), Context.Friend.__n01ba4719c80b6fe911b091a7() },
                    g,
                    null);
            }
        }
    }

    /// <summary>
    /// Bound to a row's third button; does nothing while the player's list is empty.
    /// </summary>
    [Serializable]
    internal sealed class FriendInfoRequestHandler
    {
        internal DFFriendsPanel.FriendContext Context;
        internal DFFriendsPanel Owner;

        public FriendInfoRequestHandler(DFFriendsPanel.FriendContext a, DFFriendsPanel b)
        {
            Context = a;
            Owner = b;
        }

        public void RequestFriendInfo()
        {
            if (PlayerProgress.mbt().__nbeead77994cf573341ec17b5().Count > 0)
            {
                DFOverlay.GetInstance().ShowLoading();
                DFNetwork.GetInstance().RequestLevelCoroutine(Context.Friend.__nffe679bb831c95b67dc17819(), DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(new DFFriendsPanel.FriendInfoHandler(Owner, Context).OnFriendInfoLoaded));
            }
        }
    }

    /// <summary>
    /// Checks the request list in PlayerProgress, not this row, so it does nothing once that list
    /// is empty.
    /// </summary>
    [Serializable]
    internal sealed class AcceptRequestHandler
    {
        internal DFFriendsPanel.RequestContext Context;
        internal DFFriendsPanel Owner;

        public AcceptRequestHandler(DFFriendsPanel.RequestContext a, DFFriendsPanel b)
        {
            Context = a;
            Owner = b;
        }

        public void AcceptFriendRequest()
        {
            if (PlayerProgress.mbt().__nca358758f6d27e6cf4527293().Count > 0)
            {
                DFOverlay.GetInstance().ShowLoading();
                Coroutine i = DFNetwork.GetInstance().RequestRankCoroutine(Context.Request.__n4bf5122f344554c53bde2ebb(), DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(Owner.OnRequestsRefreshed));
            }
        }
    }

    /// <summary>
    /// Same guard as AcceptRequestHandler, but the reply goes to OnFriendsRefreshed.
    /// </summary>
    [Serializable]
    internal sealed class DeclineRequestHandler
    {
        internal DFFriendsPanel.RequestContext Context;
        internal DFFriendsPanel Owner;

        public DeclineRequestHandler(DFFriendsPanel.RequestContext a, DFFriendsPanel b)
        {
            Context = a;
            Owner = b;
        }

        public void DeclineFriendRequest()
        {
            if (PlayerProgress.mbt().__nca358758f6d27e6cf4527293().Count > 0)
            {
                DFOverlay.GetInstance().ShowLoading();
                Coroutine i = DFNetwork.GetInstance().RequestScoreCoroutine(Context.Request.__n4bf5122f344554c53bde2ebb(), DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(Owner.OnFriendsRefreshed));
            }
        }
    }

    /// <summary>
    /// Bound to a request row's third button. A value below 1 only shows a message; otherwise
    /// OnRewardClaimed handles the reply.
    /// </summary>
    [Serializable]
    internal sealed class RequestSearchHandler
    {
        internal DFFriendsPanel Owner;
        internal DFFriendsPanel.RequestContext Context;

        public RequestSearchHandler(DFFriendsPanel a, DFFriendsPanel.RequestContext b)
        {
            Owner = a;
            Context = b;
        }

        public void SearchRequestTarget()
        {
            int a = Context.Request.__ndbc1b4c900ffe48d575b5da5();
            if (a < 1)
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(17793), new string[0], null);
            else
            {
                DFOverlay.GetInstance().ShowLoading();
                Coroutine w = DFNetwork.GetInstance().RequestTargetCoroutine(a, DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(Owner.OnRewardClaimed));
            }
        }
    }

    /// <summary>
    /// Bound to the search row's battle button. It reads its key from the stored reply data and
    /// throws if that key is absent.
    /// </summary>
    [Serializable]
    internal sealed class RewardDetailHandler
    {
        internal DFFriendsPanel Owner;
        internal DFFriendsPanel.SnsFriendsContext Context;

        public RewardDetailHandler(DFFriendsPanel a, DFFriendsPanel.SnsFriendsContext b)
        {
            Owner = a;
            Context = b;
        }

        public void OpenRewardDetail()
        {
            DFOverlay.GetInstance().ShowLoading();
            Coroutine r = DFNetwork.GetInstance().RequestByNameCoroutine(Context.Data[SecondaryResourceLoader.bxs(100558)].ToString(), DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(Owner.OnChatResponse));
        }
    }

    /// <summary>
    /// Bound to the search row's second button. DefaultOptions.cle converts the id text, and values
    /// below 1 only show a message.
    /// </summary>
    [Serializable]
    internal sealed class InviteDetailHandler
    {
        internal DFFriendsPanel.InviteContext Context;
        internal DFFriendsPanel Owner;

        public InviteDetailHandler(DFFriendsPanel.InviteContext a, DFFriendsPanel b)
        {
            Context = a;
            Owner = b;
        }

        public void ConfirmInvite()
        {
            int a = DefaultOptions.cle(Context.InviteId);
            if (a < 1)
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(17793), new string[0], null);
            else
            {
                DFOverlay.GetInstance().ShowLoading();
                Coroutine r = DFNetwork.GetInstance().RequestTargetCoroutine(a, DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(Owner.OnAcceptResponse));
            }
        }
    }

    /// <summary>
    /// Fills the search result row from the lookup reply.
    /// </summary>
    [Serializable]
    internal sealed class InviteResultHandler
    {
        internal DFFriendsPanel.InviteContext Context;
        internal DFFriendsPanel Owner;

        public InviteResultHandler(DFFriendsPanel.InviteContext a, DFFriendsPanel b)
        {
            Context = a;
            Owner = b;
        }

        public void OnFriendRowLoaded(object a, int b, Dictionary<string, object> d)
        {
            DFFriendsPanel.SnsFriendsContext ii = new DFFriendsPanel.SnsFriendsContext();
            DFOverlay.GetInstance().HideLoading();
            if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
            {
                string g = DFNetwork.GetInstance().ResolveMessage(a, d);
                DFOverlay.GetInstance().ShowMessage(g, new string[0], null);
                return;
            }

            // The reply must contain this key; if it is missing, this line throws, and nothing
            // here catches it.
            ii.Data = (Dictionary<string, object>)d[SecondaryResourceLoader.bxs(128624)];
            // The portrait number is the first integer of the first array entry, and it stays 0
            // when the key, the array or the integers are missing.
            int i = 0;
            if (ii.Data.ContainsKey(SecondaryResourceLoader.bxs(128637)))
            {
                object[] r = ii.Data[SecondaryResourceLoader.bxs(128637)] as object[];
                if (r != null && r.Length > 0)
                {
                    int[] w = DefaultOptions.stm(r[0]);
                    if (w != null && w.Length > 0)
                        i = w[0];
                }
            }

            TutorialStep x = new TutorialStep(0, i, 0);
            string y = x.__n36a9e7f1c95b82ffb99743e0();
            int z = 0;
            if (ii.Data.ContainsKey(SecondaryResourceLoader.bxs(100520)))
                z = DefaultOptions.cle(ii.Data[SecondaryResourceLoader.bxs(100520)]);
            // The level label is the GameConfig result plus one, as in the friend rows.
            string level = (GameConfig.rkb().__n36a9e7f1c95b82ffb99743e0(z) + 1).ToString();
            // Example: 90000 seconds is one day and one hour, so Days is 1 and the since text uses
            // the day count.
            System.TimeSpan since = System.TimeSpan.FromSeconds((double)DefaultOptions.stj(ii.Data[SecondaryResourceLoader.bxs(128660)]));
            string title = string.Format(SecondaryResourceLoader.bxs(128689), level, ii.Data[SecondaryResourceLoader.bxs(128710)]);
            string sinceText = null;
            if (since.Days > 0)
                sinceText = string.Format(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77("[SINCE_ROOKIES]"), since.Days);
            else
                sinceText = string.Format(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77("[SINCE_TODAY]"), new object[1]);

            StepSchedule found = new StepSchedule(x, ii.Data[SecondaryResourceLoader.bxs(128710)] as string, false, DateTime.MinValue, DateTime.MinValue, 0, since, 0, z);
            // Stored on the panel so SelectTabByName can show the row again later.
            Owner.searchResult = found;
            if (found != null)
            {
                Owner.searchResultItem.__n55d89d08086a1c63eedb7894(title);
                Owner.searchResultItem.SetName(sinceText);
                Owner.searchResultItem.SetPortrait(found.__n8f11b05da785e43e713d0377());
                // Both new handlers use this reply's context objects: the battle button reads ii,
                // and the second button reuses the search id.
                Owner.searchResultItem.setBtnMyBattleCB(new CompilerGenerated.VoidCallback(new DFFriendsPanel.RewardDetailHandler(Owner, ii).OpenRewardDetail));
                Owner.searchResultItem.SetVisible(true);
                Owner.searchResultItem.SetSecondAction(new CompilerGenerated.VoidCallback(new DFFriendsPanel.InviteDetailHandler(Context, Owner).ConfirmInvite));
            }
            else
                Owner.searchResultItem.SetVisible(false);
        }
    }

    /// <summary>
    /// Continues the SNS chain once the server accepts a new user id: stores the id through
    /// PlayerProgress, then requests friends with OnSnsFriends as the next step. On error it hides
    /// the overlay and the chain stops.
    /// </summary>
    [Serializable]
    internal sealed class SnsAuthHandler
    {
        internal DFFriendsPanel.SnsUserContext Context;
        internal DFFriendsPanel Owner;

        public SnsAuthHandler(DFFriendsPanel.SnsUserContext a, DFFriendsPanel b)
        {
            Context = a;
            Owner = b;
        }

        public void OnSnsAuthorized(object a, int b, Dictionary<string, object> d)
        {
            if (RuntimeServices.ToBool(a) || b != Constants._REPLY_OK)
            {
                DFOverlay.GetInstance().HideLoading();
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(a, d), new string[0], null);
            }
            else
            {
                PlayerProgress.mbt().__n5809addc9f6926fc5c4e20cf(Context.SnsUserId);
                HiveBinder.sns_friends_cb += new HiveBinder.HiveSnsFriendsCallBack(Owner.OnSnsFriends);
                HiveBinder.sns_friends(Context.SnsUserData["friends_ids"] as string);
            }
        }
    }
}
