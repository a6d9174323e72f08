/// <summary>
/// Drives the mail screen. RefreshAndRequest fetches the mail list, OnMailListResponse stores the
/// raw entries in mailEntries, ParseMessages turns them into list_of_messages_, and RebuildList
/// hands each message to SetupMailItem to fill a pooled DFMailItem. messageEntryIndices runs
/// parallel to list_of_messages_ and maps each list position back to its mailEntries index, which
/// the per-item action and the read callback use. An item's action requests that message's details,
/// and the bottom button claims everything. Both success paths rewrite flags in mailEntries,
/// reparse, rebuild and show an overlay whose closure hides the panel and passes the received items
/// to the lobby.
/// </summary>
[System.Serializable]
public class DFMailPanel : JObject {
    
    /// <summary>
    /// Not set by OnInitialize; SetLobby is the only assignment shown. UpdateLobbyIndicator,
    /// OnClaimResponse and both result closures dereference it, so it must be set first.
    /// </summary>
    public DFLobbyMaster j_lobby_;
    
    public JObject j_mail_panel_;
    
    public JObject j_mail_tab_;
    
    public DFButton2 j_mail_tab_button_;
    
    public DFButton2 j_mail_bottom_button_;
    
    public DFObjectPool j_mail_message_pool_;
    
    /// <summary>
    /// Kept the same length as messageEntryIndices by ParseMessages; GetMessages recreates it empty
    /// if it is null.
    /// </summary>
    public System.Collections.Generic.List<Core.StepMessage> list_of_messages_;
    
    /// <summary>
    /// Raw server entries, null until the first successful list response; after that, an empty
    /// response gives an empty array. The claim and read callbacks write flags straight into these
    /// dictionaries.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, object>[] mailEntries;
    
    /// <summary>
    /// Position i holds the mailEntries index of message i. The two differ once ParseMessages skips
    /// an entry that threw: every later message then sits earlier in the list than its entry.
    /// </summary>
    private System.Collections.Generic.List<int> messageEntryIndices = new System.Collections.Generic.List<int>();
    
    /// <summary>
    /// Recomputed from the entries' flags on every ParseMessages call, and overridden afterwards by
    /// OnClaimResponse when the reply lists no claimed ids.
    /// </summary>
    private bool nothingToClaim;
    
    public DFMailPanel() {
    }
    
    public override void OnInitialize() {
        DFMailPanel self = this;
        j_mail_panel_ = base.FindByPath(Core.SecondaryResourceLoader.bxs(161448));
        j_mail_tab_ = base.FindByPath(Core.SecondaryResourceLoader.bxs(168982));
        j_mail_tab_button_ = ((DFButton2)base.FindByPath(Core.SecondaryResourceLoader.bxs(169027)));
        j_mail_tab_button_.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(self.OnTabPressed));
        // Both style callbacks add their offset to the button's current position, so each call
        // moves it relative to where it already is.
        j_mail_tab_button_.SetEnabledCallback(new CompilerGenerated.ButtonCallback(self.ApplyTabEnabledStyle));
        j_mail_tab_button_.SetDisabledCallback(new CompilerGenerated.ButtonCallback(self.ApplyTabDisabledStyle));
        j_mail_bottom_button_ = ((DFButton2)base.FindByPath(Core.SecondaryResourceLoader.bxs(169102)));
        j_mail_bottom_button_.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(self.OnBottomPressed));
        j_mail_message_pool_ = ((DFObjectPool)base.FindByPath(Core.SecondaryResourceLoader.bxs(169185)));
        // GetMessages only guarantees a non-null list here, before any response has arrived.
        list_of_messages_ = self.GetMessages();
    }
    
    public virtual void RefreshAndRequest() {
        DFOverlay.GetInstance().ShowLoading();
        // The loading overlay shown above is hidden at the start of OnMailListResponse, on both
        // its error path and its success path.
        UnityEngine.Coroutine request = DFNetwork.GetInstance().RequestListCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnMailListResponse));
    }
    
    public virtual void UpdateLobbyIndicator() {
        bool hasUnread = Core.EmbeddedResourceLoader.bxn(137160) != 0;
        if (mailEntries != null) {
            // Stops at the first entry whose flag reads true. While mailEntries is null, the
            // loaded initial value reaches the lobby unchanged.
            for (int index = Core.EmbeddedResourceLoader.bxn(137164); index < UnityScript.Lang.Extensions.get_length(mailEntries); index += Core.EmbeddedResourceLoader.bxn(137172)) {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(mailEntries[index][Core.SecondaryResourceLoader.bxs(169256)])) {
                    hasUnread = Core.EmbeddedResourceLoader.bxn(137168) != 0;
                    break;
                }
            }
        }
        j_lobby_.__n845865ec5b63c2631b312794(hasUnread);
    }
    
    public virtual void OnShowPanel() {
        // Pops the tracked screen only when visible_ is set; OnMailListResponse pushes it when the
        // panel is shown.
        if (visible_) {
            ScreenTracker.GetInstance().PopScreen();
        }
        UpdateLobbyIndicator();
        // When the tween ends, ResetTabLayout runs the same teardown as the end of HidePanel,
        // without the screen pop or the indicator update.
        j_mail_panel_.AddEffectWithDurationAndCallback(new Core.ShakeTween(new UnityEngine.Vector4(((float)(Core.EmbeddedResourceLoader.bxn(137176))), ((float)(Core.EmbeddedResourceLoader.bxn(137180))), ((float)(Core.EmbeddedResourceLoader.bxn(137184))), ((float)(Core.EmbeddedResourceLoader.bxn(137188)))), Core.EmbeddedResourceLoader.ste(137192)), ((float)(Core.EmbeddedResourceLoader.bxn(137196))), Core.EmbeddedResourceLoader.bxn(137200) != 0, new CompilerGenerated.VoidCallback(ResetTabLayout));
    }
    
    public virtual void HidePanel() {
        if (visible_) {
            ScreenTracker.GetInstance().PopScreen();
        }
        UpdateLobbyIndicator();
        // Effects are cleared before ticks are committed and the tree is disposed; ResetTabLayout
        // repeats this order.
        base.ClearEffectsTree();
        base.CommitTicksRecursive();
        base.DisposeTree();
        base.SetVisible(Core.EmbeddedResourceLoader.bxn(137204) != 0);
    }
    
    public virtual void SetLobby(DFLobbyMaster lobby) {
        j_lobby_ = lobby;
    }
    
    private void ApplyTabEnabledStyle(DFButton2 button) {
        DFMailPanel self = this;
        self.ApplyTabStyle(button, Core.SecondaryResourceLoader.bxs(9791), Core.EmbeddedResourceLoader.bxn(137208), Core.EmbeddedResourceLoader.bxn(137212), new UnityEngine.Color(Core.EmbeddedResourceLoader.ste(137216), Core.EmbeddedResourceLoader.ste(137220), Core.EmbeddedResourceLoader.ste(137224), ((float)(Core.EmbeddedResourceLoader.bxn(137228)))), new UnityEngine.Vector4(((float)(Core.EmbeddedResourceLoader.bxn(137232))), ((float)(Core.EmbeddedResourceLoader.bxn(137236))), ((float)(Core.EmbeddedResourceLoader.bxn(137240))), ((float)(Core.EmbeddedResourceLoader.bxn(137244)))));
    }
    
    private void ApplyTabDisabledStyle(DFButton2 button) {
        DFMailPanel self = this;
        self.ApplyTabStyle(button, Core.SecondaryResourceLoader.bxs(9791), Core.EmbeddedResourceLoader.bxn(137248), Core.EmbeddedResourceLoader.bxn(137252), new UnityEngine.Color(Core.EmbeddedResourceLoader.ste(137256), Core.EmbeddedResourceLoader.ste(137260), Core.EmbeddedResourceLoader.ste(137264), ((float)(Core.EmbeddedResourceLoader.bxn(137268)))), new UnityEngine.Vector4(((float)(Core.EmbeddedResourceLoader.bxn(137272))), ((float)(Core.EmbeddedResourceLoader.bxn(137276))), ((float)(Core.EmbeddedResourceLoader.bxn(137280))), ((float)(Core.EmbeddedResourceLoader.bxn(137284)))));
    }
    
    private void ApplyTabStyle(DFButton2 button, string labelPath, int fontSize, int borderWidth, UnityEngine.Color color, UnityEngine.Vector4 offset) {
        // A missing child, or one that is not a JDynamicText, gives null here, and the next line
        // then throws NullReferenceException.
        JDynamicText label = (button.FindChild(labelPath) as JDynamicText);
        label.SetFontSize(fontSize);
        label.SetBorderWidth(borderWidth);
        label.SetBaseColor(color);
        // The offset is added, not assigned, so repeated calls of the same style accumulate.
        button.SetPosition(button.GetPosition() + offset);
    }
    
    private void RebuildList() {
        DFMailPanel self = this;
        list_of_messages_ = self.GetMessages();
        // Passes the current message count, with SetupMailItem as the per-item callback.
        // ParseMessages must have run first, because SetupMailItem reads both parallel lists by
        // position.
        j_mail_message_pool_.__neacf92248fb326c695e12781(self.GetMessages().Count, new CompilerGenerated.bvo(SetupMailItem));
    }
    
    private void ParseMessages() {
        // Both lists are replaced rather than cleared, and nothingToClaim is reset, so each call
        // rebuilds everything from mailEntries.
        list_of_messages_ = new System.Collections.Generic.List<Core.StepMessage>();
        messageEntryIndices = new System.Collections.Generic.List<int>();
        nothingToClaim = Core.EmbeddedResourceLoader.bxn(137288) != 0;
        if (mailEntries != null) {
            int index = Core.EmbeddedResourceLoader.bxn(137292);
            while (index < UnityScript.Lang.Extensions.get_length(mailEntries)) {
                // Any exception for one entry is logged and that entry is skipped. Causes include
                // a missing required key (KeyNotFoundException), a date DateTime.Parse rejects, or
                // a failed coercion. A skipped entry goes into neither list, so the two stay
                // aligned.
                try {
                    if (Boo.Lang.Runtime.RuntimeServices.ToBool(mailEntries[index][Core.SecondaryResourceLoader.bxs(169256)])) {
                        nothingToClaim = Core.EmbeddedResourceLoader.bxn(137296) != 0;
                    }
                    // DateTime.Parse uses the current culture, and the age below is measured
                    // against local DateTime.Now.
                    System.DateTime sentAt = System.DateTime.Parse((mailEntries[index][Core.SecondaryResourceLoader.bxs(95463)] as string));
                    string dateLabel = string.Format(Core.SecondaryResourceLoader.bxs(169275), sentAt.Month, sentAt.Day);
                    // A message is new only when its age in hours is under the loaded bound and
                    // its flag also equals the loaded boolean. The date label keeps only month and
                    // day.
                    bool isNew = (System.DateTime.Now - sentAt).TotalHours < Core.EmbeddedResourceLoader.bxn(137300) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mailEntries[index][Core.SecondaryResourceLoader.bxs(169256)], Core.EmbeddedResourceLoader.bxn(137304) != 0);
                    string label = Core.SecondaryResourceLoader.bxs(169290);
                    System.TimeSpan age = System.DateTime.Now - sentAt;
                    // The body key is optional and falls back to an empty string. The rewards key
                    // below is read with the indexer and throws when it is absent.
                    string body = (mailEntries[index].ContainsKey(Core.SecondaryResourceLoader.bxs(169315)) ? (mailEntries[index][Core.SecondaryResourceLoader.bxs(169315)] as string) : string.Empty);
                    object rewardsValue = mailEntries[index][Core.SecondaryResourceLoader.bxs(98448)];
                    if (!((rewardsValue is System.Collections.Generic.Dictionary<string, object>))) {
                        rewardsValue = Boo.Lang.Runtime.RuntimeServices.Coerce(rewardsValue, typeof(System.Collections.Generic.Dictionary<string, object>));
                    }
                    System.Collections.Generic.Dictionary<string, object> rewards = ((System.Collections.Generic.Dictionary<string, object>)(rewardsValue));
                    System.Collections.Generic.Dictionary<string, object> extra = null;
                    // Because of the as cast, extra stays null when the key is absent or its value
                    // is not a string-keyed dictionary.
                    if (mailEntries[index].ContainsKey(Core.SecondaryResourceLoader.bxs(15582))) {
                        extra = (mailEntries[index][Core.SecondaryResourceLoader.bxs(15582)] as System.Collections.Generic.Dictionary<string, object>);
                    }
                    list_of_messages_.Add(new Core.StepMessage(dateLabel, isNew, label, age, body, rewards, extra));
                    messageEntryIndices.Add(index);
                }
                catch (System.Exception error) {
                    UnityEngine.Debug.LogError(error);
                }
                index += Core.EmbeddedResourceLoader.bxn(137308);
            }
        }
    }
    
    /// <summary>
    /// Never returns null: a null list is replaced by a new empty one, which is stored.
    /// </summary>
    private System.Collections.Generic.List<Core.StepMessage> GetMessages() {
        System.Collections.Generic.List<Core.StepMessage> messages;
        if (list_of_messages_ != null) {
            messages = list_of_messages_;
        }
        else {
            list_of_messages_ = new System.Collections.Generic.List<Core.StepMessage>();
            messages = list_of_messages_;
        }
        return messages;
    }
    
    /// <summary>
    /// index is a list position. holder captures the mapped mailEntries index, so the action
    /// closure later requests the right entry even when earlier entries were skipped.
    /// </summary>
    private void SetupMailItem(int index, DFMailItem item) {
        DFMailPanel self = this;
        Core.StepMessage message;
        System.Collections.Generic.Dictionary<string, object> details, rewards;
        DFMailPanel.MessageIndexHolder holder = new DFMailPanel.MessageIndexHolder();
        holder.Index = messageEntryIndices[index];
        message = self.GetMessages()[index];
        ((item.FindByPath(Core.SecondaryResourceLoader.bxs(111596)) as DFButton2)).ResetPressedState();
        // A null or empty string from this accessor selects the variant without a sender;
        // otherwise it is passed as the sender.
        if (!(string.IsNullOrEmpty(message.__n8f11b05da785e43e713d0377()))) {
            item.SetContent(message.__n9652595f37edd08c51dfa265(), message.__nc555eab45d08845ae9f10d45(), message.__n8f11b05da785e43e713d0377(), message.__n4bf5122f344554c53bde2ebb());
        }
        else {
            item.SetContentWithoutSender(message.__n9652595f37edd08c51dfa265(), message.__nc555eab45d08845ae9f10d45(), message.__n4bf5122f344554c53bde2ebb());
        }
        details = message.__nffe679bb831c95b67dc17819();
        rewards = null;
        // At or above the loaded bound, a fresh dictionary is built with a single-element int
        // array under one key. It also gets a boolean under the key DFMailItem.SetDetails checks
        // before ShowPresetA. Otherwise the details dictionary itself is passed as rewards as
        // well.
        if (message.__n01ba4719c80b6fe911b091a7() >= Core.EmbeddedResourceLoader.bxn(137312)) {
            rewards = new System.Collections.Generic.Dictionary<string, object>();
            System.Collections.Generic.Dictionary<string, object> target = rewards;
            string key = Core.SecondaryResourceLoader.bxs(9266);
            int[] ids = new int[Core.EmbeddedResourceLoader.bxn(137316)];
            ids[Core.EmbeddedResourceLoader.bxn(137320)] = message.__n01ba4719c80b6fe911b091a7();
            target[key] = ids;
            rewards[Core.SecondaryResourceLoader.bxs(168959)] = Core.EmbeddedResourceLoader.bxn(137324) != 0;
        }
        else {
            rewards = details;
        }
        item.SetDetails(message.__ndbc1b4c900ffe48d575b5da5(), rewards, details);
        // UnboxBoolean throws if the stored flag is not a boxed bool; the claim and read callbacks
        // store bools there.
        item.SetReadState(Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(mailEntries[holder.Index][Core.SecondaryResourceLoader.bxs(169256)]));
        item.SetActionHandler(new CompilerGenerated.VoidCallback(new DFMailPanel.RefreshClosure(this, holder).Run));
    }
    
    private void RequestMessage(int index) {
        DFMailPanel.MessageRequestHolder request = new DFMailPanel.MessageRequestHolder();
        request.MessageIndex = index;
        DFOverlay.GetInstance().ShowLoading();
        // The entry id is unboxed as Int32 and throws if it is stored as any other type. The
        // holder carries the mailEntries index on to MessageReadCallback.
        UnityEngine.Coroutine coroutine = DFNetwork.GetInstance().RequestDetailCoroutine(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(mailEntries[request.MessageIndex][Core.SecondaryResourceLoader.bxs(169324)]), DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFMailPanel.MessageReadCallback(request, this).Invoke));
    }
    
    private void ClaimAll() {
        // nothingToClaim comes from the last ParseMessages run or the OnClaimResponse override.
        // When it is set, only a message is shown and no request is sent.
        if (nothingToClaim) {
            DFOverlay.GetInstance().ShowMessage(Core.SecondaryResourceLoader.bxs(169331), new string[Core.EmbeddedResourceLoader.bxn(137328)], null);
        }
        else {
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().RequestDefaultDetailCoroutine(DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(OnClaimResponse));
        }
    }
    
    /// <summary>
    /// Linear search that returns the position of the first match, or the loaded fallback when
    /// nothing matches. OnClaimResponse treats results below its loaded bound as not found.
    /// </summary>
    public virtual int IndexOf(int[] values, int value) {
        int index = Core.EmbeddedResourceLoader.bxn(137332);
        while (index < values.Length) {
            if (values[index] == value) {
                return index;
            }
            index += Core.EmbeddedResourceLoader.bxn(137336);
        }
        return Core.EmbeddedResourceLoader.bxn(137340);
    }
    
    internal void OnTabPressed() {
        UnityEngine.Debug.Log(Core.SecondaryResourceLoader.bxs(169380));
    }
    
    internal void OnBottomPressed() {
        DFMailPanel self = this;
        self.ClaimAll();
    }
    
    internal void OnMailListResponse(object error, int status, System.Collections.Generic.Dictionary<string, object> response) {
        DFMailPanel self = this;
        DFOverlay.GetInstance().HideLoading();
        // A truthy error object or an unexpected status takes the error path, which leaves
        // mailEntries and both lists unchanged.
        if ((Boo.Lang.Runtime.RuntimeServices.ToBool(error) || status != Core.EmbeddedResourceLoader.bxn(137344))) {
            DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[Core.EmbeddedResourceLoader.bxn(137348)], null);
        }
        else {
            if ((UnityScript.Lang.Extensions.get_length((response[Core.SecondaryResourceLoader.bxs(169461)] as object[])) != 0)) {
                DFMailPanel target = this;
                object entries = response[Core.SecondaryResourceLoader.bxs(169461)];
                if (!(entries is System.Collections.Generic.Dictionary<string, object>[])) {
                    entries = Boo.Lang.Runtime.RuntimeServices.Coerce(entries, typeof(System.Collections.Generic.Dictionary<string, object>[]));
                }
                target.mailEntries = ((System.Collections.Generic.Dictionary<string, object>[])(entries));
            }
            else {
                // An empty array rather than null lets the loops in ParseMessages,
                // UpdateLobbyIndicator and OnClaimResponse run zero times.
                mailEntries = new System.Collections.Generic.Dictionary<string, object>[0];
            }
            // Parsing must come before RebuildList, which reads both parallel lists.
            self.ParseMessages();
            base.SetVisible(Core.EmbeddedResourceLoader.bxn(137352) != 0);
            j_mail_panel_.ClearEffects();
            j_mail_panel_.SetPosition(new UnityEngine.Vector4(((float)(Core.EmbeddedResourceLoader.bxn(137356))), ((float)(Core.EmbeddedResourceLoader.bxn(137360))), ((float)(Core.EmbeddedResourceLoader.bxn(137364))), ((float)(Core.EmbeddedResourceLoader.bxn(137368)))));
            j_mail_panel_.SetVisible(Core.EmbeddedResourceLoader.bxn(137372) != 0);
            j_mail_panel_.AddEffect(new Core.ShakeTween(new UnityEngine.Vector4(((float)(Core.EmbeddedResourceLoader.bxn(137376))), ((float)(Core.EmbeddedResourceLoader.bxn(137380))), ((float)(Core.EmbeddedResourceLoader.bxn(137384))), ((float)(Core.EmbeddedResourceLoader.bxn(137388)))), Core.EmbeddedResourceLoader.ste(137392)));
            j_mail_tab_button_.SetVisible(Core.EmbeddedResourceLoader.bxn(137396) != 0);
            self.RebuildList();
            // OnShowPanel and HidePanel pop this screen when visible_ is set.
            ScreenTracker.GetInstance().PushScreen(Core.SecondaryResourceLoader.bxs(169478));
        }
    }
    
    internal void ResetTabLayout() {
        base.ClearEffectsTree();
        base.CommitTicksRecursive();
        base.DisposeTree();
        base.SetVisible(Core.EmbeddedResourceLoader.bxn(137400) != 0);
    }
    
    internal void OnClaimResponse(object error, int status, System.Collections.Generic.Dictionary<string, object> response) {
        DFMailPanel self = this;
        string message;
        int[] claimedIds;
        int index;
        DFMailPanel.ClaimResultHolder result = new DFMailPanel.ClaimResultHolder();
        DFOverlay.GetInstance().HideLoading();
        if ((Boo.Lang.Runtime.RuntimeServices.ToBool(error) || status != Core.EmbeddedResourceLoader.bxn(137404))) {
            message = DFNetwork.GetInstance().ResolveMessage(error, response);
            DFOverlay.GetInstance().ShowMessage(message, new string[Core.EmbeddedResourceLoader.bxn(137408)], null);
        }
        else {
            Core.PlayerProgress.mbt().__nb9540e7f07b10cab6fdfd23c(Core.SecondaryResourceLoader.bxs(169489));
            result.Items = Core.PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(response);
            j_lobby_.RefreshLobby();
            claimedIds = null;
            if (response.ContainsKey(Core.SecondaryResourceLoader.bxs(169514))) {
                // Without this key claimedIds stays null, and the loop below then rewrites the
                // flag of every entry.
                claimedIds = Core.DefaultOptions.stm(response[Core.SecondaryResourceLoader.bxs(169514)]);
            }
            index = Core.EmbeddedResourceLoader.bxn(137412);
            while (index < UnityScript.Lang.Extensions.get_length(mailEntries)) {
                // An entry's flag is rewritten when the reply gave no id list, or when the entry's
                // id is not found in that list.
                if ((claimedIds == null || (IndexOf(claimedIds, Core.DefaultOptions.cle(mailEntries[index][Core.SecondaryResourceLoader.bxs(169324)])) < Core.EmbeddedResourceLoader.bxn(137416)))) {
                    mailEntries[index][Core.SecondaryResourceLoader.bxs(169256)] = Core.EmbeddedResourceLoader.bxn(137420) != 0;
                }
                index += Core.EmbeddedResourceLoader.bxn(137424);
            }
            // Reparsing resets nothingToClaim from the new flags, so the override below must come
            // after it.
            self.ParseMessages();
            self.RebuildList();
            if (claimedIds == null) {
                nothingToClaim = Core.EmbeddedResourceLoader.bxn(137428) != 0;
            }
            // result.Items is already filled at this point, so the closure sees the received items
            // when the overlay invokes it.
            DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(Core.StringTable2.rki(response, response), Core.SecondaryResourceLoader.bxs(109138), new CompilerGenerated.VoidCallback(new DFMailPanel.ClaimClosure(result, this).Run));
        }
    }
    
    /// <summary>
    /// Boxes an index in a reference object, so RefreshClosure reads the value stored when the item
    /// was set up.
    /// </summary>
    [System.Serializable]
    internal sealed class MessageIndexHolder {
        
        internal int Index;
        
        public MessageIndexHolder() {
        }
    }
    
    [System.Serializable]
    internal sealed class MessageRequestHolder {
        
        internal int MessageIndex;
        
        public MessageRequestHolder() {
        }
    }
    
    /// <summary>
    /// Shared between MessageReadCallback, which fills Items, and DeleteClosure, which reads them
    /// later.
    /// </summary>
    [System.Serializable]
    internal sealed class DeleteResultHolder {
        
        internal System.Collections.Generic.List<Core.TutorialStep> Items;
        
        public DeleteResultHolder() {
        }
    }
    
    /// <summary>
    /// Shared between OnClaimResponse, which fills Items, and ClaimClosure, which reads them after
    /// the overlay.
    /// </summary>
    [System.Serializable]
    internal sealed class ClaimResultHolder {
        
        internal System.Collections.Generic.List<Core.TutorialStep> Items;
        
        public ClaimResultHolder() {
        }
    }
    
    [System.Serializable]
    internal sealed class RefreshClosure {
        
        internal DFMailPanel Panel;
        
        internal DFMailPanel.MessageIndexHolder Holder;
        
        public RefreshClosure(DFMailPanel panel, DFMailPanel.MessageIndexHolder holder) {
            Panel = panel;
            Holder = holder;
        }

        /// <summary>
        /// Holder.Index is a mailEntries index, which RequestMessage uses directly as the entry to
        /// read.
        /// </summary>
        public void Run() {
            Panel.RequestMessage(Holder.Index);
        }
    }
    
    [System.Serializable]
    internal sealed class DeleteClosure {
        
        internal DFMailPanel.DeleteResultHolder Result;
        
        internal DFMailPanel Panel;
        
        public DeleteClosure(DFMailPanel.DeleteResultHolder result, DFMailPanel panel) {
            Result = result;
            Panel = panel;
        }

        /// <summary>
        /// Null or empty items only close the overlay message. Otherwise the panel is hidden before
        /// the items go to the lobby.
        /// </summary>
        public void Run() {
            if (Result.Items == null || Result.Items.Count == 0) {
                DFOverlay.GetInstance().CloseMessage();
                return;
            }
            Panel.HidePanel();
            Panel.j_lobby_.__n39683ac8c67cfb38c4500bd2(Result.Items.ToArray());
        }
    }
    
    [System.Serializable]
    internal sealed class MessageReadCallback {
        
        internal DFMailPanel.MessageRequestHolder Request;
        
        internal DFMailPanel Panel;
        
        public MessageReadCallback(DFMailPanel.MessageRequestHolder request, DFMailPanel panel) {
            Request = request;
            Panel = panel;
        }

        public void Invoke(object error, int status, System.Collections.Generic.Dictionary<string, object> response) {
            string message;
            DFMailPanel.DeleteResultHolder result = new DFMailPanel.DeleteResultHolder();
            DFOverlay.GetInstance().HideLoading();
            // Success needs no truthy error and the expected status; the failure path also logs
            // the resolved message.
            if (!(Boo.Lang.Runtime.RuntimeServices.ToBool(error)) && (status == Core.EmbeddedResourceLoader.bxn(137432))) {
                Core.PlayerProgress.mbt().__nb9540e7f07b10cab6fdfd23c(Core.SecondaryResourceLoader.bxs(169489));
                result.Items = Core.PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(response);
                Panel.j_lobby_.RefreshLobby();
                // Request.MessageIndex is a mailEntries index, so this marks the opened entry even
                // when earlier entries failed to parse.
                Panel.mailEntries[Request.MessageIndex][Core.SecondaryResourceLoader.bxs(169256)] = Core.EmbeddedResourceLoader.bxn(137440) != 0;
                Panel.ParseMessages();
                Panel.RebuildList();
                DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(Core.StringTable2.rki(response, response), Core.SecondaryResourceLoader.bxs(109138), new CompilerGenerated.VoidCallback(new DFMailPanel.DeleteClosure(result, Panel).Run));
            }
            else {
                message = DFNetwork.GetInstance().ResolveMessage(error, response);
                DFOverlay.GetInstance().ShowMessage(message, new string[Core.EmbeddedResourceLoader.bxn(137436)], null);
                UnityEngine.Debug.LogError(message);
            }
        }
    }
    
    [System.Serializable]
    internal sealed class ClaimClosure {
        
        internal DFMailPanel.ClaimResultHolder Result;
        
        internal DFMailPanel Panel;
        
        public ClaimClosure(DFMailPanel.ClaimResultHolder result, DFMailPanel panel) {
            Result = result;
            Panel = panel;
        }

        /// <summary>
        /// Same handling as DeleteClosure.Run: close the message on no items, otherwise hide the
        /// panel and pass the items to the lobby.
        /// </summary>
        public void Run() {
            if (Result.Items == null || Result.Items.Count == 0) {
                DFOverlay.GetInstance().CloseMessage();
                return;
            }
            Panel.HidePanel();
            Panel.j_lobby_.__n39683ac8c67cfb38c4500bd2(Result.Items.ToArray());
        }
    }
}
