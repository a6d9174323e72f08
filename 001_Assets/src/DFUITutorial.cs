/*
 * Runs the game's guided tutorials as coroutine state machines that highlight lobby objects, show
 * speech balloons, fetch a page or file through DFNetwork, display the reply and record completion
 * in PlayerProgress. One instance registers itself in OnInitialize, and AttachGame must be called
 * first, because every lobby lookup and screen offset reads the attached game. RunPendingSequence
 * picks the first incomplete rule and returns its sequence. Each sequence sets the title with
 * BeginTutorial and clears overlay state with EndTutorial. Small state objects hold flags and
 * results; one-method helper classes capture them so overlay and network callbacks can write what
 * the enumerators poll each frame.
 */
using Boo.Lang.Runtime;
using Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-run state lives in title and complete, which change only in BeginTutorial and EndTutorial.
/// Everything else a run needs is held by the nested enumerators, so several enumerators can exist,
/// but they all share this one title.
/// </summary>
[Serializable]
public class DFUITutorial : JObject
{
    /// <summary>
    /// Static handle returned by GetInstance. It is written only in OnInitialize, so it is null
    /// until some instance initializes and afterwards points at the instance initialized most
    /// recently.
    /// </summary>
    [NonSerialized]
    private static DFUITutorial instance;

    /// <summary>
    /// Set only through AttachGame. When game is null, each sequence's lobby is null and FindTarget
    /// returns null for every path, so all highlight steps are skipped. That also means GetOffset,
    /// which dereferences game, is never reached without a game.
    /// </summary>
    private DFGame game;

    /// <summary>
    /// Key of the running tutorial, set by BeginTutorial to a resource string or an actor id.
    /// Besides naming the rule that EndTutorial completes, it serves as the request URL for page
    /// fetches and the text of confirm popups, and it prefixes every balloon text. It must
    /// therefore stay set until the sequence reaches EndTutorial.
    /// </summary>
    private string title;

    /// <summary>
    /// Starts false as a field default and stays false from BeginTutorial until EndTutorial sets
    /// it, so it reports whether the last run reached its finish.
    /// </summary>
    private bool complete;

    /// <summary>
    /// Creates nothing: callers get null until an instance has run OnInitialize, and must handle
    /// that.
    /// </summary>
    public static DFUITutorial GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Each initialization overwrites the static handle, so with several instances GetInstance
    /// returns whichever one initialized last.
    /// </summary>
    public override void OnInitialize()
    {
        DFUITutorial.instance = this;
    }

    /// <summary>
    /// Sequences read the lobby from game once, at their first MoveNext, while GetOffset reads game
    /// every time it is called. A game attached mid-run therefore changes offsets but not the lobby
    /// that run searches.
    /// </summary>
    public virtual void AttachGame(DFGame game)
    {
        this.game = game;
    }

    /// <summary>
    /// Returns the target's position relative to the attached game's transform in x and y, dropping
    /// z. Example: game at (10, 5, 2) and target at (13, 2, 7) give (3, -3). Sequences pass this as
    /// the balloon position and test y &lt; 0 to choose the top balloon, so this target would get a
    /// top balloon. game must be non-null.
    /// </summary>
    private Vector2 GetOffset(JObject target)
    {
        Vector3 position = game.cachedTransform.position;
        Vector3 position2 = target.cachedTransform.position;
        return new Vector2(position2.x - position.x, position2.y - position.y);
    }

    /// <summary>
    /// Installs a one-shot wrapper as the target's frame callback. When the target invokes it,
    /// action runs, the previous callback is put back, and then that previous callback is called,
    /// so the target's own behavior still happens after the tutorial reacts. IntroSequence uses
    /// this to set its started flag when the highlighted actor fires its callback.
    /// </summary>
    private void BindCallback(JObject target, Boo.Lang.ICallable action)
    {
        DFUITutorial.TutorialCallbackState state = new DFUITutorial.TutorialCallbackState();
        state.target = target;
        state.action = action;
        // The previous callback must be read before SetFrameCallback replaces it. It may be null,
        // which RunCallback checks before calling it.
        state.handler = state.target.GetFrameCallback();
        // The target holds a callable bound to the binder, which holds the shared state, so the
        // saved handler and action stay reachable for as long as the wrapper stays installed.
        state.target.SetFrameCallback((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new DFUITutorial.StepCallbackBinder(state).RunCallback));
    }

    /// <summary>
    /// A null lobby, or a null result from FindByPath, yields null. Every sequence treats null as a
    /// reason to skip that highlight step and move on to the next target.
    /// </summary>
    private JObject FindTarget(DFLobbyMaster lobby, string name)
    {
        return lobby == null ? null : lobby.FindByPath(name);
    }

    /// <summary>
    /// Starts a run under the given key. Callers pass one of RunPendingSequence's resource keys or
    /// an actor id. Nothing checks for a run already in progress, so a second BeginTutorial
    /// replaces the title and the earlier key is never completed by EndTutorial.
    /// </summary>
    private void BeginTutorial(string key)
    {
        title = key;
        complete = false;
    }

    /// <summary>
    /// Finishes a run: clears focus and hides both balloons whichever one was shown, records the
    /// rule for the current title, then clears the title. Every sequence reaches this at its finish
    /// label, including early exits taken when IsBeforeTickLimit(step) is true. A second call finds
    /// title null and records nothing more, but still clears the overlay.
    /// </summary>
    private void EndTutorial()
    {
        DFOverlay.GetInstance().ReleaseFocus();
        DFOverlay.GetInstance().HideTopBaloon();
        DFOverlay.GetInstance().HideBottomBaloon();
        // Completion is recorded before title is cleared; reversing these steps would pass null
        // and complete nothing. The null check covers EndTutorial running without a preceding
        // BeginTutorial or running twice.
        if (title != null)
            PlayerProgress.GetInstance().CompleteTutorialRule(title);
        title = null;
        complete = true;
    }

    public virtual string GetTitle()
    {
        return this.title;
    }

    public virtual bool IsComplete()
    {
        return this.complete;
    }

    /// <summary>
    /// The returned enumerator does nothing until started. Sequences pass it to StartCoroutine and
    /// yield the resulting Coroutine, so they resume only after the intro step has finished.
    /// </summary>
    private IEnumerator ShowIntroStep(JObject actor)
    {
        return new DFUITutorial.IntroSequence(actor, this).GetEnumerator();
    }

    /// <summary>
    /// flag selects the top balloon when true and the bottom one otherwise; callers compute it as
    /// the offset's y being below zero. The step completes when the last text page is confirmed or
    /// when IsBeforeTickLimit(step) ends the wait.
    /// </summary>
    private IEnumerator ShowLayout(string[] texts, List<string[]> rows, Vector2 position, bool flag)
    {
        return new DFUITutorial.LayoutSequence(texts, rows, position, flag, this).GetEnumerator();
    }

    /// <summary>
    /// Public variant of ShowLayout that also dims the screen while the balloon is up. The dim is
    /// pushed only after the texts are known to be non-empty, so every push is matched by the pop
    /// at the end of the wait.
    /// </summary>
    public virtual IEnumerator PlayLayoutSequence(string[] texts, List<string[]> rows, Vector2 position, bool flag)
    {
        return new DFUITutorial.PlayLayoutSequence2(texts, rows, position, flag, this).GetEnumerator();
    }

    /// <summary>
    /// Applies data to PlayerProgress before displaying it, so progress is updated even if the
    /// display is ended early by the tick check.
    /// </summary>
    private IEnumerator ShowData(Dictionary<string, object> data)
    {
        return new DFUITutorial.DataSequence(data, this).GetEnumerator();
    }

    /// <summary>
    /// Shows text in a message with an empty button array and finishes when its close callback
    /// fires or the tick check ends the wait. Unlike DataSequence it closes nothing afterwards.
    /// </summary>
    private IEnumerator ShowText(string text)
    {
        return new DFUITutorial.TextSequence(text, this).GetEnumerator();
    }

    /// <summary>
    /// Same shape as ShowText but through ShowAlert, with name passed as the alert text and a
    /// ShownState flag.
    /// </summary>
    private IEnumerator ShowNamed(string name)
    {
        return new DFUITutorial.NamedSequence(name, this).GetEnumerator();
    }

    /// <summary>
    /// Shows a quest reward for actor with the given data; the actor sequences call it with the
    /// reply to their follow-up file request.
    /// </summary>
    private IEnumerator ShowActorData(RewardRule actor, Dictionary<string, object> data)
    {
        return new DFUITutorial.ActorDataSequence(actor, data, this).GetEnumerator();
    }

    /// <summary>
    /// Waits until the overlay has no queued steps, then fetches the page named by the current
    /// title and lets the player confirm or close it. It never calls EndTutorial; the calling
    /// sequence does that after this step returns, which is why title must still be set while it
    /// runs.
    /// </summary>
    private IEnumerator ShowPendingPage()
    {
        return new DFUITutorial.PendingPageSequence(this).GetEnumerator();
    }

    /// <summary>
    /// Returns LobbySequence, which runs under the first key RunPendingSequence checks, so its
    /// EndTutorial completes that rule and the next call moves on.
    /// </summary>
    public virtual IEnumerator RunIntroSequence()
    {
        return new DFUITutorial.LobbySequence(this).GetEnumerator();
    }

    /// <summary>
    /// Returns PartySequence, which begins under the second key RunPendingSequence checks.
    /// </summary>
    public virtual IEnumerator RunLobbySequence()
    {
        return new DFUITutorial.PartySequence(this).GetEnumerator();
    }

    /// <summary>
    /// Returns MagiclabSequence, which begins under the third key.
    /// </summary>
    public virtual IEnumerator RunBoardSequence()
    {
        return new DFUITutorial.MagiclabSequence(this).GetEnumerator();
    }

    /// <summary>
    /// Returns FusionSequence, which begins under the fourth key; RunPendingSequence offers it only
    /// when its flag is present.
    /// </summary>
    public virtual IEnumerator RunPartySequence()
    {
        return new DFUITutorial.FusionSequence(this).GetEnumerator();
    }

    /// <summary>
    /// Private, so it is reached only through RunPendingSequence. DungeonSequence begins under the
    /// fifth key, which is also flag-gated.
    /// </summary>
    private IEnumerator RunDungeonSequence()
    {
        return new DFUITutorial.DungeonSequence(this).GetEnumerator();
    }

    /// <summary>
    /// Returns BoardSequence, which begins under the sixth key.
    /// </summary>
    public virtual IEnumerator RunFusionBoardSequence()
    {
        return new DFUITutorial.BoardSequence(this).GetEnumerator();
    }

    /// <summary>
    /// Returns PvpSequence, which begins under the seventh key.
    /// </summary>
    public virtual IEnumerator RunMagiclabSequence()
    {
        return new DFUITutorial.PvpSequence(this).GetEnumerator();
    }

    /// <summary>
    /// Returns BattleSequence, which begins under the eighth and last key.
    /// </summary>
    public virtual IEnumerator RunBattleSequence()
    {
        return new DFUITutorial.BattleSequence(this).GetEnumerator();
    }

    /// <summary>
    /// Walks eight rule keys in fixed order and returns the sequence for the first one not yet
    /// completed, or null when all are complete. The returned sequence calls BeginTutorial with
    /// that same key, so its EndTutorial completes it and calling this again advances through the
    /// list. Example: with the first three keys complete, the fourth is tested next.
    /// </summary>
    public virtual IEnumerator RunPendingSequence()
    {
        PlayerProgress progress = PlayerProgress.GetInstance();
        if (!progress.IsTutorialRuleComplete(SecondaryResourceLoader.GetString(117776))) return RunIntroSequence();
        if (!progress.IsTutorialRuleComplete(SecondaryResourceLoader.GetString(117784))) return RunLobbySequence();
        if (!progress.IsTutorialRuleComplete(SecondaryResourceLoader.GetString(117792))) return RunBoardSequence();
        // A missing flag returns null here instead of trying later rules. Example: rules one to
        // three complete, rule four open and the flag absent gives null even when rule six is
        // open, so callers must expect null while earlier rules remain.
        if (!progress.IsTutorialRuleComplete(SecondaryResourceLoader.GetString(117800))) return progress.HasFlag(SecondaryResourceLoader.GetString(8022)) ? RunPartySequence() : null;
        // Same gate for the fifth rule, checked against a different flag; a missing flag again
        // stops the walk rather than skipping ahead.
        if (!progress.IsTutorialRuleComplete(SecondaryResourceLoader.GetString(117808))) return progress.HasFlag(SecondaryResourceLoader.GetString(98921)) ? RunDungeonSequence() : null;
        if (!progress.IsTutorialRuleComplete(SecondaryResourceLoader.GetString(117816))) return RunFusionBoardSequence();
        if (!progress.IsTutorialRuleComplete(SecondaryResourceLoader.GetString(117824))) return RunMagiclabSequence();
        if (!progress.IsTutorialRuleComplete(SecondaryResourceLoader.GetString(117832))) return RunBattleSequence();
        return null;
    }

    /// <summary>
    /// The actor sequences key the run by actor.GetId() instead of a fixed rule, highlight one
    /// lobby target, then request the actor's file and show its reward. This one keeps its request
    /// results in a DungeonState.
    /// </summary>
    public virtual IEnumerator RunActorPartySequence(RewardRule actor)
    {
        return new DFUITutorial.ActorPartySequence(actor, this).GetEnumerator();
    }

    /// <summary>
    /// The pvp variant also fetches the lobby's pvp panel and keeps its request results in an
    /// ArenaState.
    /// </summary>
    public virtual IEnumerator RunActorPvpSequence(RewardRule actor)
    {
        return new DFUITutorial.ActorPvpSequence(actor, this).GetEnumerator();
    }

    /// <summary>
    /// The arena variant highlights its own target and keeps its request results in a FusionState.
    /// </summary>
    public virtual IEnumerator RunActorArenaSequence(RewardRule actor)
    {
        return new DFUITutorial.ActorArenaSequence(actor, this).GetEnumerator();
    }

    /// <summary>
    /// The fusion variant highlights the same target path as the second-key fusion flows and keeps
    /// its results in a BattleState.
    /// </summary>
    public virtual IEnumerator RunActorFusionSequence(RewardRule actor)
    {
        return new DFUITutorial.ActorFusionSequence(actor, this).GetEnumerator();
    }

    /// <summary>
    /// The battle variant keeps its request results in a SpecialBattleState.
    /// </summary>
    public virtual IEnumerator RunActorBattleSequence(RewardRule actor)
    {
        return new DFUITutorial.ActorBattleSequence(actor, this).GetEnumerator();
    }

    /// <summary>
    /// Shared by BindCallback and StepCallbackBinder. handler is the target's callback from before
    /// binding, restored after action runs, and may be null.
    /// </summary>
    [Serializable]
    internal sealed class TutorialCallbackState
    {
        internal Boo.Lang.ICallable handler;

        internal JObject target;

        internal Boo.Lang.ICallable action;
    }

    /// <summary>
    /// Each flag state holds one bool written by a setter callback and polled by one enumerator
    /// every frame. A reference type is used so the callback and the enumerator see the same value.
    /// StartedState is polled by IntroSequence.
    /// </summary>
    [Serializable]
    internal sealed class StartedState
    {
        internal bool started;
    }

    /// <summary>
    /// Polled by LayoutSequence until the last balloon page is confirmed.
    /// </summary>
    [Serializable]
    internal sealed class ConfirmedState
    {
        internal bool confirmed;
    }

    /// <summary>
    /// Polled by PlayLayoutSequence2, which also holds a screen dim while it waits.
    /// </summary>
    [Serializable]
    internal sealed class CancelledState
    {
        internal bool cancelled;
    }

    /// <summary>
    /// Polled by DataSequence until the state-change display's callback fires.
    /// </summary>
    [Serializable]
    internal sealed class ClosedState
    {
        internal bool closed;
    }

    /// <summary>
    /// Polled by TextSequence until its message's callback fires.
    /// </summary>
    [Serializable]
    internal sealed class OpenedState
    {
        internal bool opened;
    }

    /// <summary>
    /// Polled by NamedSequence until its alert's callback fires.
    /// </summary>
    [Serializable]
    internal sealed class ShownState
    {
        internal bool shown;
    }

    /// <summary>
    /// Polled by ActorDataSequence until the reward display's callback fires.
    /// </summary>
    [Serializable]
    internal sealed class ReadyState
    {
        internal bool ready;
    }

    /// <summary>
    /// Request state for LobbySequence's page flow. pageLoaded and pageError come from the first
    /// request; pageData holds its reply and feeds the follow-up request; pageUrl is the tutorial
    /// title. pageReady and pageResult report the outcome of the confirm, close or error path, and
    /// pageResult stays null unless the follow-up request succeeds.
    /// </summary>
    [Serializable]
    internal sealed class LoadedPageState
    {
        internal bool pageLoaded;

        internal string pageError;

        internal Dictionary<string, object> pageData;

        internal string pageUrl;

        internal bool pageReady;

        internal Dictionary<string, object> pageResult;
    }

    /// <summary>
    /// Same layout and lifecycle as LoadedPageState, used by PendingPageSequence and written by the
    /// pending-page helper classes.
    /// </summary>
    [Serializable]
    internal sealed class PendingPageState
    {
        internal bool pendingLoaded;

        internal string pendingError;

        internal Dictionary<string, object> pendingData;

        internal string pendingUrl;

        internal bool pendingReady;

        internal Dictionary<string, object> pendingResult;
    }

    /// <summary>
    /// Used by LinkOpener: linkUrl is opened outside the game, and linkOpened is written when the
    /// follow-up message is dismissed.
    /// </summary>
    [Serializable]
    internal sealed class LinkState
    {
        internal string linkUrl;

        internal bool linkOpened;
    }

    /// <summary>
    /// Same layout and lifecycle as LoadedPageState, used by BattleSequence's inline panel fetch.
    /// </summary>
    [Serializable]
    internal sealed class PendingPanelState
    {
        internal bool panelLoaded;

        internal string panelError;

        internal Dictionary<string, object> panelData;

        internal string panelUrl;

        internal bool panelReady;

        internal Dictionary<string, object> panelResult;
    }

    /// <summary>
    /// Actor-keyed request state. The actor takes the place of the URL: its id names the file to
    /// fetch and the rule that closing completes. Used by ActorPartySequence; the four state
    /// classes below repeat this layout for the other actor sequences.
    /// </summary>
    [Serializable]
    internal sealed class DungeonState
    {
        internal bool dungeonLoaded;

        internal string dungeonError;

        internal Dictionary<string, object> dungeonData;

        internal RewardRule dungeonActor;

        internal bool dungeonReady;

        internal Dictionary<string, object> dungeonResult;
    }

    /// <summary>
    /// Same layout as DungeonState, used by ActorPvpSequence.
    /// </summary>
    [Serializable]
    internal sealed class ArenaState
    {
        internal bool arenaLoaded;

        internal string arenaError;

        internal Dictionary<string, object> arenaData;

        internal RewardRule arenaActor;

        internal bool arenaReady;

        internal Dictionary<string, object> arenaResult;
    }

    /// <summary>
    /// Same layout as DungeonState, used by ActorArenaSequence.
    /// </summary>
    [Serializable]
    internal sealed class FusionState
    {
        internal bool fusionLoaded;

        internal string fusionError;

        internal Dictionary<string, object> fusionData;

        internal RewardRule fusionActor;

        internal bool fusionReady;

        internal Dictionary<string, object> fusionResult;
    }

    /// <summary>
    /// Same layout as DungeonState, used by ActorFusionSequence.
    /// </summary>
    [Serializable]
    internal sealed class BattleState
    {
        internal bool battleLoaded;

        internal string battleError;

        internal Dictionary<string, object> battleData;

        internal RewardRule battleActor;

        internal bool battleReady;

        internal Dictionary<string, object> battleResult;
    }

    /// <summary>
    /// Same layout as DungeonState, used by ActorBattleSequence.
    /// </summary>
    [Serializable]
    internal sealed class SpecialBattleState
    {
        internal bool specialLoaded;

        internal string specialError;

        internal Dictionary<string, object> specialData;

        internal RewardRule specialActor;

        internal bool specialReady;

        internal Dictionary<string, object> specialResult;
    }

    /// <summary>
    /// Holds the shared callback state for the wrapper that BindCallback installs on a target.
    /// </summary>
    [Serializable]
    internal sealed class StepCallbackBinder
    {
        internal DFUITutorial.TutorialCallbackState state;

        public StepCallbackBinder(DFUITutorial.TutorialCallbackState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Calls action first, then restores the saved handler before invoking it, so the wrapper
        /// runs once and later callbacks go straight to the original handler. If action throws, the
        /// restore does not happen and the wrapper stays installed.
        /// </summary>
        public void RunCallback()
        {
            // The argument array is built with a length read from resources, and all its elements
            // are null.
            object obj = state.action.Call(new object[EmbeddedResourceLoader.GetInt(204729)]);
            state.target.SetFrameCallback(state.handler);
            // Boo's equality operator is used for the null test, so a missing handler is skipped
            // rather than called.
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(state.handler, null))
            {
                object obj2 = state.handler.Call(new object[EmbeddedResourceLoader.GetInt(204733)]);
            }
        }
    }

    /// <summary>
    /// Captures a StartedState so the bound callback can write the flag IntroSequence waits on.
    /// </summary>
    [Serializable]
    internal sealed class StartedFlagSetter
    {
        internal DFUITutorial.StartedState state;

        public StartedFlagSetter(DFUITutorial.StartedState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Tests a resource integer for nonzero, stores the result in started and also returns it,
        /// so the method can be wrapped as a callable that reports a bool. Every flag setter below
        /// follows this shape, each with its own resource integer and target field.
        /// </summary>
        public bool SetStarted()
        {
            int num = EmbeddedResourceLoader.GetInt(204737);
            bool result = num != 0;
            state.started = (num != 0);
            return result;
        }
    }

    /// <summary>
    /// Wrapped as the callback of the last balloon page in LayoutSequence; earlier pages get null
    /// callbacks.
    /// </summary>
    [Serializable]
    internal sealed class ConfirmedFlagSetter
    {
        internal DFUITutorial.ConfirmedState state;

        public ConfirmedFlagSetter(DFUITutorial.ConfirmedState state)
        {
            this.state = state;
        }

        public bool SetConfirmed()
        {
            int num = EmbeddedResourceLoader.GetInt(204741);
            bool result = num != 0;
            state.confirmed = (num != 0);
            return result;
        }
    }

    /// <summary>
    /// Wrapped as the callback of the last balloon page in PlayLayoutSequence2.
    /// </summary>
    [Serializable]
    internal sealed class CancelledFlagSetter
    {
        internal DFUITutorial.CancelledState state;

        public CancelledFlagSetter(DFUITutorial.CancelledState state)
        {
            this.state = state;
        }

        public bool SetCancelled()
        {
            int num = EmbeddedResourceLoader.GetInt(204745);
            bool result = num != 0;
            state.cancelled = (num != 0);
            return result;
        }
    }

    /// <summary>
    /// Passed to ShowStateChanges by DataSequence.
    /// </summary>
    [Serializable]
    internal sealed class ClosedFlagSetter
    {
        internal DFUITutorial.ClosedState state;

        public ClosedFlagSetter(DFUITutorial.ClosedState state)
        {
            this.state = state;
        }

        public bool SetClosed()
        {
            int num = EmbeddedResourceLoader.GetInt(204749);
            bool result = num != 0;
            state.closed = (num != 0);
            return result;
        }
    }

    /// <summary>
    /// Passed to ShowMessage by TextSequence as the message callback.
    /// </summary>
    [Serializable]
    internal sealed class OpenedFlagSetter
    {
        internal DFUITutorial.OpenedState state;

        public OpenedFlagSetter(DFUITutorial.OpenedState state)
        {
            this.state = state;
        }

        public bool SetOpened()
        {
            int num = EmbeddedResourceLoader.GetInt(204753);
            bool result = num != 0;
            state.opened = (num != 0);
            return result;
        }
    }

    /// <summary>
    /// Passed to ShowAlert by NamedSequence as the alert callback.
    /// </summary>
    [Serializable]
    internal sealed class ShownFlagSetter
    {
        internal DFUITutorial.ShownState state;

        public ShownFlagSetter(DFUITutorial.ShownState state)
        {
            this.state = state;
        }

        public bool SetShown()
        {
            int num = EmbeddedResourceLoader.GetInt(204757);
            bool result = num != 0;
            state.shown = (num != 0);
            return result;
        }
    }

    /// <summary>
    /// Passed to ShowQuestReward by ActorDataSequence.
    /// </summary>
    [Serializable]
    internal sealed class ReadyFlagSetter
    {
        internal DFUITutorial.ReadyState state;

        public ReadyFlagSetter(DFUITutorial.ReadyState state)
        {
            this.state = state;
        }

        public bool SetReady()
        {
            int num = EmbeddedResourceLoader.GetInt(204761);
            bool result = num != 0;
            state.ready = (num != 0);
            return result;
        }
    }

    [Serializable]
    internal sealed class PageLoadHandler
    {
        internal DFUITutorial.LoadedPageState state;

        public PageLoadHandler(DFUITutorial.LoadedPageState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Callback for the first page request. pageLoaded is written first, then an error message
        /// is resolved when error is truthy by Boo's rules, the status differs from an expected
        /// resource value, or data is null. data is stored even on failure; the enumerator shows
        /// the message when pageError is set and otherwise opens a confirm popup that relies on
        /// pageData.
        /// </summary>
        public void OnPageLoaded(object error, int status, Dictionary<string, object> data)
        {
            state.pageLoaded = (EmbeddedResourceLoader.GetInt(204765) != 0);
            if ((Boo.Lang.Runtime.RuntimeServices.ToBool(error) || (status != EmbeddedResourceLoader.GetInt(204769))) || (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(data, null)))
            {
                state.pageError = DFNetwork.GetInstance().ResolveMessage(error, data);
            }
            state.pageData = data;
        }
    }

    /// <summary>
    /// Dismiss callback for the error message in the page flow, also used after a failed follow-up
    /// request. Setting pageReady without a result lets LobbySequence pass its wait and skip the
    /// data display.
    /// </summary>
    [Serializable]
    internal sealed class PageReadyFlagSetter
    {
        internal DFUITutorial.LoadedPageState state;

        public PageReadyFlagSetter(DFUITutorial.LoadedPageState state)
        {
            this.state = state;
        }

        public bool SetPageReady()
        {
            int num = EmbeddedResourceLoader.GetInt(204773);
            bool result = num != 0;
            state.pageReady = (num != 0);
            return result;
        }
    }

    [Serializable]
    internal sealed class PageRetryHandler
    {
        internal DFUITutorial.LoadedPageState state;

        public PageRetryHandler(DFUITutorial.LoadedPageState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Callback for the follow-up request started from the confirm popup. Loading is hidden
        /// first on both paths. Failure shows a message whose dismissal sets pageReady; success
        /// stores data as pageResult and sets pageReady directly. Here error is only compared with
        /// null and data is not checked, so a successful reply with null data leaves pageResult
        /// null and the data display is skipped.
        /// </summary>
        public void OnPageRetry(object error, int status, Dictionary<string, object> data)
        {
            DFOverlay.GetInstance().HideLoading();
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(error, null) || status != EmbeddedResourceLoader.GetInt(204777))
            {
                // The button array for the message is created with a resource-defined length, and
                // its entries are null.
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.GetInt(204781)], (Boo.Lang.ICallable)new CompilerGenerated.CallableWrapper(new DFUITutorial.PageReadyFlagSetter(state).SetPageReady));
                return;
            }
            state.pageResult = data;
            state.pageReady = (EmbeddedResourceLoader.GetInt(204785) != 0);
        }
    }

    [Serializable]
    internal sealed class PageRequestStarter
    {
        internal DFUITutorial.LoadedPageState state;

        public PageRequestStarter(DFUITutorial.LoadedPageState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Confirm action of the page popup: closes the popup, shows loading and sends the
        /// follow-up request. pageData is non-null here, because the popup is opened only when the
        /// first reply passed the null-data check. A missing key makes the dictionary indexer
        /// throw, and a non-string value becomes null through the as cast.
        /// </summary>
        public void RequestPage()
        {
            DFOverlay.GetInstance().CloseConfirmPopup();
            DFOverlay.GetInstance().ShowLoading();
            // The returned Coroutine is not awaited here; completion reaches the enumerator only
            // through OnPageRetry writing to the shared state.
            Coroutine yieldInstruction = DFNetwork.GetInstance().RequestUrlCoroutine(state.pageUrl, EmbeddedResourceLoader.GetInt(204789), state.pageData[SecondaryResourceLoader.GetString(116646)] as string, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(new DFUITutorial.PageRetryHandler(state).OnPageRetry));
        }
    }

    [Serializable]
    internal sealed class PageCloseStarter
    {
        internal DFUITutorial.LoadedPageState state;

        public PageCloseStarter(DFUITutorial.LoadedPageState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Close action of the popup: marks the flow ready without a result, so LobbySequence skips
        /// the data display, and records the page URL as completed. Loading is shown here and
        /// hidden by the enumerator once it sees pageReady.
        /// </summary>
        public void ClosePage()
        {
            state.pageReady = (EmbeddedResourceLoader.GetInt(204793) != 0);
            PlayerProgress.GetInstance().CompleteTutorialPage(state.pageUrl);
            DFOverlay.GetInstance().CloseConfirmPopup();
            DFOverlay.GetInstance().ShowLoading();
        }
    }

    [Serializable]
    internal sealed class PendingPageLoadHandler
    {
        internal DFUITutorial.PendingPageState state;

        public PendingPageLoadHandler(DFUITutorial.PendingPageState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Same checks as OnPageLoaded, applied to PendingPageSequence's first request; pendingData
        /// is stored even when an error is recorded.
        /// </summary>
        public void OnPendingPageLoaded(object error, int status, Dictionary<string, object> data)
        {
            state.pendingLoaded = (EmbeddedResourceLoader.GetInt(204797) != 0);
            if ((Boo.Lang.Runtime.RuntimeServices.ToBool(error) || (status != EmbeddedResourceLoader.GetInt(204801))) || (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(data, null)))
            {
                state.pendingError = DFNetwork.GetInstance().ResolveMessage(error, data);
            }
            state.pendingData = data;
        }
    }

    [Serializable]
    internal sealed class PendingPageReadyFlagSetter
    {
        internal DFUITutorial.PendingPageState state;

        public PendingPageReadyFlagSetter(DFUITutorial.PendingPageState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Dismiss callback for pending-page error messages; pendingReady without a result makes
        /// PendingPageSequence skip its data display.
        /// </summary>
        public bool SetPendingPageReady()
        {
            int num = EmbeddedResourceLoader.GetInt(204805);
            bool result = num != 0;
            state.pendingReady = (num != 0);
            return result;
        }
    }

    [Serializable]
    internal sealed class PendingPageRetryHandler
    {
        internal DFUITutorial.PendingPageState state;

        public PendingPageRetryHandler(DFUITutorial.PendingPageState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Mirrors OnPageRetry for the pending page: loading is hidden, failure shows a message
        /// that later sets pendingReady, and success stores the reply and sets the flag at once.
        /// </summary>
        public void OnPendingPageRetry(object error, int status, Dictionary<string, object> data)
        {
            DFOverlay.GetInstance().HideLoading();
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(error, null) || status != EmbeddedResourceLoader.GetInt(204809))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.GetInt(204813)], (Boo.Lang.ICallable)new CompilerGenerated.CallableWrapper(new DFUITutorial.PendingPageReadyFlagSetter(state).SetPendingPageReady));
                return;
            }
            state.pendingResult = data;
            state.pendingReady = (EmbeddedResourceLoader.GetInt(204817) != 0);
        }
    }

    [Serializable]
    internal sealed class PendingPageRequestStarter
    {
        internal DFUITutorial.PendingPageState state;

        public PendingPageRequestStarter(DFUITutorial.PendingPageState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Confirm action of the pending-page popup. pendingData is non-null here for the same
        /// reason as in RequestPage, and the request's Coroutine is not awaited.
        /// </summary>
        public void RequestPendingPage()
        {
            DFOverlay.GetInstance().CloseConfirmPopup();
            DFOverlay.GetInstance().ShowLoading();
            Coroutine yieldInstruction = DFNetwork.GetInstance().RequestUrlCoroutine(state.pendingUrl, EmbeddedResourceLoader.GetInt(204821), state.pendingData[SecondaryResourceLoader.GetString(116646)] as string, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(new DFUITutorial.PendingPageRetryHandler(state).OnPendingPageRetry));
        }
    }

    [Serializable]
    internal sealed class PendingPageCloseStarter
    {
        internal DFUITutorial.PendingPageState state;

        public PendingPageCloseStarter(DFUITutorial.PendingPageState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Close action of the pending-page popup: readiness without a result, the URL recorded as
        /// a completed page, and loading left for the enumerator to hide.
        /// </summary>
        public void ClosePendingPage()
        {
            state.pendingReady = (EmbeddedResourceLoader.GetInt(204825) != 0);
            PlayerProgress.GetInstance().CompleteTutorialPage(state.pendingUrl);
            DFOverlay.GetInstance().CloseConfirmPopup();
            DFOverlay.GetInstance().ShowLoading();
        }
    }

    [Serializable]
    internal sealed class LinkOpenedFlagSetter
    {
        internal DFUITutorial.LinkState state;

        public LinkOpenedFlagSetter(DFUITutorial.LinkState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Stores the nonzero test of its resource integer into linkOpened; it runs when the
        /// message shown by OpenLink is dismissed.
        /// </summary>
        public bool SetLinkOpened()
        {
            int num = EmbeddedResourceLoader.GetInt(204829);
            bool result = num != 0;
            state.linkOpened = (num != 0);
            return result;
        }
    }

    [Serializable]
    internal sealed class LinkOpener
    {
        internal DFUITutorial.LinkState state;

        public LinkOpener(DFUITutorial.LinkState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Closes the current message, opens linkUrl with Application.OpenURL, then shows a
        /// follow-up message whose dismissal writes linkOpened. Closing first keeps the
        /// CloseMessage call from dismissing the message shown afterwards.
        /// </summary>
        public void OpenLink()
        {
            DFOverlay.GetInstance().CloseMessage();
            Application.OpenURL(state.linkUrl);
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(243493), new string[EmbeddedResourceLoader.GetInt(204833)], (Boo.Lang.ICallable)new CompilerGenerated.CallableWrapper(new DFUITutorial.LinkOpenedFlagSetter(state).SetLinkOpened));
        }
    }

    [Serializable]
    internal sealed class LinkOpenedFlagResetter
    {
        internal DFUITutorial.LinkState state;

        public LinkOpenedFlagResetter(DFUITutorial.LinkState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Writes linkOpened from its own resource integer, separate from the one
        /// LinkOpenedFlagSetter reads.
        /// </summary>
        public bool ResetLinkOpened()
        {
            int num = EmbeddedResourceLoader.GetInt(204837);
            bool result = num != 0;
            state.linkOpened = (num != 0);
            return result;
        }
    }

    [Serializable]
    internal sealed class PanelLoadHandler
    {
        internal DFUITutorial.PendingPanelState state;

        public PanelLoadHandler(DFUITutorial.PendingPanelState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Same checks as OnPageLoaded for BattleSequence's panel request; panelData is stored even
        /// when an error is recorded.
        /// </summary>
        public void OnPanelLoaded(object error, int status, Dictionary<string, object> data)
        {
            state.panelLoaded = (EmbeddedResourceLoader.GetInt(204841) != 0);
            if ((Boo.Lang.Runtime.RuntimeServices.ToBool(error) || (status != EmbeddedResourceLoader.GetInt(204845))) || (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(data, null)))
            {
                state.panelError = DFNetwork.GetInstance().ResolveMessage(error, data);
            }
            state.panelData = data;
        }
    }

    [Serializable]
    internal sealed class PanelReadyFlagSetter
    {
        internal DFUITutorial.PendingPanelState state;

        public PanelReadyFlagSetter(DFUITutorial.PendingPanelState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Dismiss callback for panel error messages; panelReady without a result makes
        /// BattleSequence skip the data display.
        /// </summary>
        public bool SetPanelReady()
        {
            int num = EmbeddedResourceLoader.GetInt(204849);
            bool result = num != 0;
            state.panelReady = (num != 0);
            return result;
        }
    }

    [Serializable]
    internal sealed class PanelRetryHandler
    {
        internal DFUITutorial.PendingPanelState state;

        public PanelRetryHandler(DFUITutorial.PendingPanelState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Mirrors OnPageRetry for the panel: failure shows a message that later sets panelReady,
        /// and success stores panelResult and sets the flag directly.
        /// </summary>
        public void OnPanelRetry(object error, int status, Dictionary<string, object> data)
        {
            DFOverlay.GetInstance().HideLoading();
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(error, null) || status != EmbeddedResourceLoader.GetInt(204853))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.GetInt(204857)], (Boo.Lang.ICallable)new CompilerGenerated.CallableWrapper(new DFUITutorial.PanelReadyFlagSetter(state).SetPanelReady));
                return;
            }
            state.panelResult = data;
            state.panelReady = (EmbeddedResourceLoader.GetInt(204861) != 0);
        }
    }

    [Serializable]
    internal sealed class PanelRequestStarter
    {
        internal DFUITutorial.PendingPanelState state;

        public PanelRequestStarter(DFUITutorial.PendingPanelState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Confirm action of the panel popup; panelData is non-null because the popup is opened
        /// only after a clean first reply, and completion comes back through OnPanelRetry.
        /// </summary>
        public void RequestPanel()
        {
            DFOverlay.GetInstance().CloseConfirmPopup();
            DFOverlay.GetInstance().ShowLoading();
            Coroutine yieldInstruction = DFNetwork.GetInstance().RequestUrlCoroutine(state.panelUrl, EmbeddedResourceLoader.GetInt(204865), state.panelData[SecondaryResourceLoader.GetString(116646)] as string, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(new DFUITutorial.PanelRetryHandler(state).OnPanelRetry));
        }
    }

    [Serializable]
    internal sealed class PanelCloseStarter
    {
        internal DFUITutorial.PendingPanelState state;

        public PanelCloseStarter(DFUITutorial.PendingPanelState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Close action of the panel popup: ready without a result, the panel URL recorded as a
        /// completed page, and loading shown for the enumerator to hide.
        /// </summary>
        public void ClosePanel()
        {
            state.panelReady = (EmbeddedResourceLoader.GetInt(204869) != 0);
            PlayerProgress.GetInstance().CompleteTutorialPage(state.panelUrl);
            DFOverlay.GetInstance().CloseConfirmPopup();
            DFOverlay.GetInstance().ShowLoading();
        }
    }

    [Serializable]
    internal sealed class DungeonLoadHandler
    {
        internal DFUITutorial.DungeonState state;

        public DungeonLoadHandler(DFUITutorial.DungeonState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Same checks as OnPageLoaded for ActorPartySequence's file request; dungeonData is stored
        /// even when an error is recorded.
        /// </summary>
        public void OnDungeonLoaded(object error, int status, Dictionary<string, object> data)
        {
            state.dungeonLoaded = (EmbeddedResourceLoader.GetInt(204873) != 0);
            if ((Boo.Lang.Runtime.RuntimeServices.ToBool(error) || (status != EmbeddedResourceLoader.GetInt(204877))) || (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(data, null)))
            {
                state.dungeonError = DFNetwork.GetInstance().ResolveMessage(error, data);
            }
            state.dungeonData = data;
        }
    }

    [Serializable]
    internal sealed class DungeonReadyFlagSetter
    {
        internal DFUITutorial.DungeonState state;

        public DungeonReadyFlagSetter(DFUITutorial.DungeonState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Dismiss callback for dungeon error messages; dungeonReady without a result makes
        /// ActorPartySequence skip the reward display.
        /// </summary>
        public bool SetDungeonReady()
        {
            int num = EmbeddedResourceLoader.GetInt(204881);
            bool result = num != 0;
            state.dungeonReady = (num != 0);
            return result;
        }
    }

    [Serializable]
    internal sealed class DungeonRetryHandler
    {
        internal DFUITutorial.DungeonState state;

        public DungeonRetryHandler(DFUITutorial.DungeonState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Mirrors OnPageRetry for the dungeon file: failure shows a message that later sets
        /// dungeonReady, and success stores dungeonResult for the reward display.
        /// </summary>
        public void OnDungeonRetry(object error, int status, Dictionary<string, object> data)
        {
            DFOverlay.GetInstance().HideLoading();
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(error, null) || status != EmbeddedResourceLoader.GetInt(204885))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.GetInt(204889)], (Boo.Lang.ICallable)new CompilerGenerated.CallableWrapper(new DFUITutorial.DungeonReadyFlagSetter(state).SetDungeonReady));
                return;
            }
            state.dungeonResult = data;
            state.dungeonReady = (EmbeddedResourceLoader.GetInt(204893) != 0);
        }
    }

    [Serializable]
    internal sealed class DungeonRequestStarter
    {
        internal DFUITutorial.DungeonState state;

        public DungeonRequestStarter(DFUITutorial.DungeonState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Confirm action: closes the current message, shows loading and requests the actor's file
        /// again, passing the value read from dungeonData under the same key the page flows use.
        /// DungeonRetryHandler reports the outcome.
        /// </summary>
        public void RequestDungeon()
        {
            DFOverlay.GetInstance().CloseMessage();
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().RequestFileCoroutine(state.dungeonActor.GetId(), state.dungeonData[SecondaryResourceLoader.GetString(116646)] as string, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(new DFUITutorial.DungeonRetryHandler(state).OnDungeonRetry));
        }
    }

    [Serializable]
    internal sealed class DungeonCloseStarter
    {
        internal DFUITutorial.DungeonState state;

        public DungeonCloseStarter(DFUITutorial.DungeonState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Close action: marks ready with no result, so the reward display is skipped, and
        /// completes the rule named by the actor id. EndTutorial later completes the same id again,
        /// because BeginTutorial set the title to it.
        /// </summary>
        public void CloseDungeon()
        {
            state.dungeonReady = (EmbeddedResourceLoader.GetInt(204897) != 0);
            PlayerProgress.GetInstance().CompleteTutorialRule(state.dungeonActor.GetId());
            DFOverlay.GetInstance().CloseMessage();
            DFOverlay.GetInstance().ShowLoading();
        }
    }

    [Serializable]
    internal sealed class ArenaLoadHandler
    {
        internal DFUITutorial.ArenaState state;

        public ArenaLoadHandler(DFUITutorial.ArenaState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Same checks as OnPageLoaded for ActorPvpSequence's file request; arenaData is stored
        /// even when an error is recorded.
        /// </summary>
        public void OnArenaLoaded(object error, int status, Dictionary<string, object> data)
        {
            state.arenaLoaded = (EmbeddedResourceLoader.GetInt(204901) != 0);
            if ((Boo.Lang.Runtime.RuntimeServices.ToBool(error) || (status != EmbeddedResourceLoader.GetInt(204905))) || (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(data, null)))
            {
                state.arenaError = DFNetwork.GetInstance().ResolveMessage(error, data);
            }
            state.arenaData = data;
        }
    }

    [Serializable]
    internal sealed class ArenaReadyFlagSetter
    {
        internal DFUITutorial.ArenaState state;

        public ArenaReadyFlagSetter(DFUITutorial.ArenaState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Dismiss callback for arena error messages; arenaReady without a result skips the reward
        /// display.
        /// </summary>
        public bool SetArenaReady()
        {
            int num = EmbeddedResourceLoader.GetInt(204909);
            bool result = num != 0;
            state.arenaReady = (num != 0);
            return result;
        }
    }

    [Serializable]
    internal sealed class ArenaRetryHandler
    {
        internal DFUITutorial.ArenaState state;

        public ArenaRetryHandler(DFUITutorial.ArenaState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Mirrors OnDungeonRetry for the arena file: failure shows a message that later sets
        /// arenaReady, and success stores arenaResult.
        /// </summary>
        public void OnArenaRetry(object error, int status, Dictionary<string, object> data)
        {
            DFOverlay.GetInstance().HideLoading();
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(error, null) || status != EmbeddedResourceLoader.GetInt(204913))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.GetInt(204917)], (Boo.Lang.ICallable)new CompilerGenerated.CallableWrapper(new DFUITutorial.ArenaReadyFlagSetter(state).SetArenaReady));
                return;
            }
            state.arenaResult = data;
            state.arenaReady = (EmbeddedResourceLoader.GetInt(204921) != 0);
        }
    }

    [Serializable]
    internal sealed class ArenaRequestStarter
    {
        internal DFUITutorial.ArenaState state;

        public ArenaRequestStarter(DFUITutorial.ArenaState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Confirm action: closes the current message and re-requests the actor's file with the
        /// value from arenaData; the Coroutine is kept in a local and not awaited.
        /// </summary>
        public void RequestArena()
        {
            DFOverlay.GetInstance().CloseMessage();
            DFOverlay.GetInstance().ShowLoading();
            Coroutine yieldInstruction = DFNetwork.GetInstance().RequestFileCoroutine(state.arenaActor.GetId(), state.arenaData[SecondaryResourceLoader.GetString(116646)] as string, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(new DFUITutorial.ArenaRetryHandler(state).OnArenaRetry));
        }
    }

    [Serializable]
    internal sealed class ArenaCloseStarter
    {
        internal DFUITutorial.ArenaState state;

        public ArenaCloseStarter(DFUITutorial.ArenaState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Close action: ready without a result, and the actor id completed as a rule here as well
        /// as later by EndTutorial.
        /// </summary>
        public void CloseArena()
        {
            state.arenaReady = (EmbeddedResourceLoader.GetInt(204925) != 0);
            PlayerProgress.GetInstance().CompleteTutorialRule(state.arenaActor.GetId());
            DFOverlay.GetInstance().CloseMessage();
            DFOverlay.GetInstance().ShowLoading();
        }
    }

    [Serializable]
    internal sealed class FusionLoadHandler
    {
        internal DFUITutorial.FusionState state;

        public FusionLoadHandler(DFUITutorial.FusionState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Same checks as OnPageLoaded for ActorArenaSequence's file request; fusionData is stored
        /// even when an error is recorded.
        /// </summary>
        public void OnFusionLoaded(object error, int status, Dictionary<string, object> data)
        {
            state.fusionLoaded = (EmbeddedResourceLoader.GetInt(204929) != 0);
            if ((Boo.Lang.Runtime.RuntimeServices.ToBool(error) || (status != EmbeddedResourceLoader.GetInt(204933))) || (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(data, null)))
            {
                state.fusionError = DFNetwork.GetInstance().ResolveMessage(error, data);
            }
            state.fusionData = data;
        }
    }

    [Serializable]
    internal sealed class FusionReadyFlagSetter
    {
        internal DFUITutorial.FusionState state;

        public FusionReadyFlagSetter(DFUITutorial.FusionState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Dismiss callback for fusion error messages; fusionReady without a result skips the
        /// reward display.
        /// </summary>
        public bool SetFusionReady()
        {
            int num = EmbeddedResourceLoader.GetInt(204937);
            bool result = num != 0;
            state.fusionReady = (num != 0);
            return result;
        }
    }

    [Serializable]
    internal sealed class FusionRetryHandler
    {
        internal DFUITutorial.FusionState state;

        public FusionRetryHandler(DFUITutorial.FusionState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Mirrors OnDungeonRetry for the fusion file: failure shows a message that later sets
        /// fusionReady, and success stores fusionResult.
        /// </summary>
        public void OnFusionRetry(object error, int status, Dictionary<string, object> data)
        {
            DFOverlay.GetInstance().HideLoading();
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(error, null) || status != EmbeddedResourceLoader.GetInt(204941))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.GetInt(204945)], (Boo.Lang.ICallable)new CompilerGenerated.CallableWrapper(new DFUITutorial.FusionReadyFlagSetter(state).SetFusionReady));
                return;
            }
            state.fusionResult = data;
            state.fusionReady = (EmbeddedResourceLoader.GetInt(204949) != 0);
        }
    }

    [Serializable]
    internal sealed class FusionRequestStarter
    {
        internal DFUITutorial.FusionState state;

        public FusionRequestStarter(DFUITutorial.FusionState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Confirm action: closes the current message and re-requests the actor's file with the
        /// value from fusionData; FusionRetryHandler reports the outcome.
        /// </summary>
        public void RequestFusion()
        {
            DFOverlay.GetInstance().CloseMessage();
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().RequestFileCoroutine(state.fusionActor.GetId(), state.fusionData[SecondaryResourceLoader.GetString(116646)] as string, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(new DFUITutorial.FusionRetryHandler(state).OnFusionRetry));
        }
    }

    [Serializable]
    internal sealed class FusionCloseStarter
    {
        internal DFUITutorial.FusionState state;

        public FusionCloseStarter(DFUITutorial.FusionState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Close action: ready without a result, and the actor id completed as a rule, which
        /// EndTutorial repeats.
        /// </summary>
        public void CloseFusion()
        {
            state.fusionReady = (EmbeddedResourceLoader.GetInt(204953) != 0);
            PlayerProgress.GetInstance().CompleteTutorialRule(state.fusionActor.GetId());
            DFOverlay.GetInstance().CloseMessage();
            DFOverlay.GetInstance().ShowLoading();
        }
    }

    [Serializable]
    internal sealed class BattleLoadHandler
    {
        internal DFUITutorial.BattleState state;

        public BattleLoadHandler(DFUITutorial.BattleState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Same checks as OnPageLoaded for ActorFusionSequence's file request; battleData is stored
        /// even when an error is recorded.
        /// </summary>
        public void OnBattleLoaded(object error, int status, Dictionary<string, object> data)
        {
            state.battleLoaded = (EmbeddedResourceLoader.GetInt(204957) != 0);
            if ((Boo.Lang.Runtime.RuntimeServices.ToBool(error) || (status != EmbeddedResourceLoader.GetInt(204961))) || (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(data, null)))
            {
                state.battleError = DFNetwork.GetInstance().ResolveMessage(error, data);
            }
            state.battleData = data;
        }
    }

    [Serializable]
    internal sealed class BattleReadyFlagSetter
    {
        internal DFUITutorial.BattleState state;

        public BattleReadyFlagSetter(DFUITutorial.BattleState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Dismiss callback for battle error messages; battleReady without a result skips the
        /// reward display.
        /// </summary>
        public bool SetBattleReady()
        {
            int num = EmbeddedResourceLoader.GetInt(204965);
            bool result = num != 0;
            state.battleReady = (num != 0);
            return result;
        }
    }

    [Serializable]
    internal sealed class BattleRetryHandler
    {
        internal DFUITutorial.BattleState state;

        public BattleRetryHandler(DFUITutorial.BattleState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Mirrors OnDungeonRetry for the battle file: failure shows a message that later sets
        /// battleReady, and success stores battleResult.
        /// </summary>
        public void OnBattleRetry(object error, int status, Dictionary<string, object> data)
        {
            DFOverlay.GetInstance().HideLoading();
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(error, null) || status != EmbeddedResourceLoader.GetInt(204969))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.GetInt(204973)], (Boo.Lang.ICallable)new CompilerGenerated.CallableWrapper(new DFUITutorial.BattleReadyFlagSetter(state).SetBattleReady));
                return;
            }
            state.battleResult = data;
            state.battleReady = (EmbeddedResourceLoader.GetInt(204977) != 0);
        }
    }

    [Serializable]
    internal sealed class BattleRequestStarter
    {
        internal DFUITutorial.BattleState state;

        public BattleRequestStarter(DFUITutorial.BattleState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Confirm action: closes the current message and re-requests the actor's file with the
        /// value from battleData; BattleRetryHandler reports the outcome.
        /// </summary>
        public void RequestBattle()
        {
            DFOverlay.GetInstance().CloseMessage();
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().RequestFileCoroutine(state.battleActor.GetId(), state.battleData[SecondaryResourceLoader.GetString(116646)] as string, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(new DFUITutorial.BattleRetryHandler(state).OnBattleRetry));
        }
    }

    [Serializable]
    internal sealed class BattleCloseStarter
    {
        internal DFUITutorial.BattleState state;

        public BattleCloseStarter(DFUITutorial.BattleState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Close action: ready without a result, and the actor id completed as a rule, which
        /// EndTutorial repeats.
        /// </summary>
        public void CloseBattle()
        {
            state.battleReady = (EmbeddedResourceLoader.GetInt(204981) != 0);
            PlayerProgress.GetInstance().CompleteTutorialRule(state.battleActor.GetId());
            DFOverlay.GetInstance().CloseMessage();
            DFOverlay.GetInstance().ShowLoading();
        }
    }

    [Serializable]
    internal sealed class SpecialLoadHandler
    {
        internal DFUITutorial.SpecialBattleState state;

        public SpecialLoadHandler(DFUITutorial.SpecialBattleState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Same checks as OnPageLoaded for ActorBattleSequence's file request; specialData is
        /// stored even when an error is recorded.
        /// </summary>
        public void OnSpecialLoaded(object error, int status, Dictionary<string, object> data)
        {
            state.specialLoaded = (EmbeddedResourceLoader.GetInt(204985) != 0);
            if ((Boo.Lang.Runtime.RuntimeServices.ToBool(error) || (status != EmbeddedResourceLoader.GetInt(204989))) || (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(data, null)))
            {
                state.specialError = DFNetwork.GetInstance().ResolveMessage(error, data);
            }
            state.specialData = data;
        }
    }

    [Serializable]
    internal sealed class SpecialReadyFlagSetter
    {
        internal DFUITutorial.SpecialBattleState state;

        public SpecialReadyFlagSetter(DFUITutorial.SpecialBattleState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Dismiss callback for special-battle error messages; specialReady without a result skips
        /// the reward display.
        /// </summary>
        public bool SetSpecialReady()
        {
            int num = EmbeddedResourceLoader.GetInt(204993);
            bool result = num != 0;
            state.specialReady = (num != 0);
            return result;
        }
    }

    [Serializable]
    internal sealed class SpecialRetryHandler
    {
        internal DFUITutorial.SpecialBattleState state;

        public SpecialRetryHandler(DFUITutorial.SpecialBattleState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Mirrors OnDungeonRetry for the special-battle file: failure shows a message that later
        /// sets specialReady, and success stores specialResult.
        /// </summary>
        public void OnSpecialRetry(object error, int status, Dictionary<string, object> data)
        {
            DFOverlay.GetInstance().HideLoading();
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(error, null) || status != EmbeddedResourceLoader.GetInt(204997))
            {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.GetInt(205001)], (Boo.Lang.ICallable)new CompilerGenerated.CallableWrapper(new DFUITutorial.SpecialReadyFlagSetter(state).SetSpecialReady));
                return;
            }
            state.specialResult = data;
            state.specialReady = (EmbeddedResourceLoader.GetInt(205005) != 0);
        }
    }

    [Serializable]
    internal sealed class SpecialRequestStarter
    {
        internal DFUITutorial.SpecialBattleState state;

        public SpecialRequestStarter(DFUITutorial.SpecialBattleState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Confirm action: closes the current message and re-requests the actor's file with the
        /// value from specialData; the Coroutine is not awaited.
        /// </summary>
        public void RequestSpecialBattle()
        {
            DFOverlay.GetInstance().CloseMessage();
            DFOverlay.GetInstance().ShowLoading();
            Coroutine yieldInstruction = DFNetwork.GetInstance().RequestFileCoroutine(state.specialActor.GetId(), state.specialData[SecondaryResourceLoader.GetString(116646)] as string, DFNetwork.EXCEPTION_YESNO_RESET, (Boo.Lang.ICallable)new CompilerGenerated.ErrorCallback(new DFUITutorial.SpecialRetryHandler(state).OnSpecialRetry));
        }
    }

    [Serializable]
    internal sealed class SpecialCloseStarter
    {
        internal DFUITutorial.SpecialBattleState state;

        public SpecialCloseStarter(DFUITutorial.SpecialBattleState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Close action: ready without a result, and the actor id completed as a rule, which
        /// EndTutorial repeats.
        /// </summary>
        public void CloseSpecialBattle()
        {
            state.specialReady = (EmbeddedResourceLoader.GetInt(205009) != 0);
            PlayerProgress.GetInstance().CompleteTutorialRule(state.specialActor.GetId());
            DFOverlay.GetInstance().CloseMessage();
            DFOverlay.GetInstance().ShowLoading();
        }
    }

    /// <summary>
    /// Generator that focuses one object and waits for that object's frame callback.
    /// </summary>
    [Serializable]
    internal sealed class IntroSequence : Boo.Lang.GenericGenerator<object>
    {
        internal JObject actor;

        internal DFUITutorial tutorial;

        public IntroSequence(JObject actor, DFUITutorial tutorial)
        {
            this.actor = actor;
            this.tutorial = tutorial;
        }

        /// <summary>
        /// Each call builds a fresh enumerator with new state, so running the same sequence twice
        /// starts again from the beginning.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new DFUITutorial.IntroSequence.IntroSequenceEnumerator(actor, tutorial);
        }

        [Serializable]
        internal sealed class IntroSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            /// <summary>
            /// Tick id taken when the step starts and passed to IsBeforeTickLimit on every frame of
            /// the wait.
            /// </summary>
            internal int step;

            internal DFUITutorial.StartedState state;

            internal JObject actor;

            internal DFUITutorial tutorial;

            public IntroSequenceEnumerator(JObject actor, DFUITutorial tutorial)
            {
                this.actor = actor;
                this.tutorial = tutorial;
            }

            public override bool MoveNext()
            {
                // _state 0 on the first call falls through to the setup code, 2 resumes the wait,
                // and 1 means finished, so any call after the final yield returns false. Every
                // enumerator in this class uses the same scheme.
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // Taking a tick id lets the wait end through IsBeforeTickLimit(step) even if the
                // actor's callback never fires.
                step = tutorial.NextTickId();
                state = new DFUITutorial.StartedState();
                DFOverlay.GetInstance().FocusObject(actor, new Vector2(0f, 0f));
                // The wrapper stays on the actor until it fires once; if the wait ends through the
                // tick check instead, it remains installed after this step has finished.
                tutorial.BindCallback(actor, new CompilerGenerated.CallableWrapper(new DFUITutorial.StartedFlagSetter(state).SetStarted));
            // Loops one frame at a time: YieldDefault hands back null, which a Unity coroutine
            // runner treats as waiting a frame before calling MoveNext again. The wait ends when
            // started becomes true or IsBeforeTickLimit(step) returns true.
            resume2:
                if (!state.started && !tutorial.IsBeforeTickLimit(step))
                    return YieldDefault(2);
                // Focus is released on both exit paths, whether the callback fired or the tick
                // check ended the wait.
                DFOverlay.GetInstance().ReleaseFocus();
                // The final yield returns true one last time with state 1; the next MoveNext
                // returns false.
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class LayoutSequence : Boo.Lang.GenericGenerator<object>
    {
        internal string[] texts;

        internal List<string[]> rows;

        internal Vector2 position;

        internal bool flag;

        internal DFUITutorial tutorial;

        public LayoutSequence(string[] texts, List<string[]> rows, Vector2 position, bool flag, DFUITutorial tutorial)
        {
            this.texts = texts;
            this.rows = rows;
            this.position = position;
            this.flag = flag;
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new DFUITutorial.LayoutSequence.LayoutSequenceEnumerator(texts, rows, position, flag, tutorial);
        }

        [Serializable]
        internal sealed class LayoutSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal int step;

            internal Boo.Lang.ICallable[] callbacks;

            internal int index;

            internal DFUITutorial.ConfirmedState state;

            internal string[] texts;

            internal List<string[]> rows;

            internal Vector2 position;

            internal bool flag;

            internal DFUITutorial tutorial;

            public LayoutSequenceEnumerator(string[] texts, List<string[]> rows, Vector2 position, bool flag, DFUITutorial tutorial)
            {
                this.texts = texts;
                this.rows = rows;
                this.position = position;
                this.flag = flag;
                this.tutorial = tutorial;
            }

            /// <summary>
            /// Shows the texts as balloon pages at position, top or bottom by flag, waits for the
            /// last page to be confirmed or for the tick check, then hides the same balloon it
            /// showed.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                state = new DFUITutorial.ConfirmedState();
                // Null or empty texts end the step at once, without showing or hiding anything.
                if (texts == null || texts.Length == 0)
                    return YieldDefault(1);
                // One callback slot per page, and only the last slot gets the confirm setter.
                // Example: three texts give [null, null, setter], so confirming the first two
                // pages does not end the wait. The sequences in this class pass a single text,
                // giving just [setter].
                callbacks = new Boo.Lang.ICallable[texts.Length];
                for (index = 0; index < callbacks.Length - 1; index++)
                    callbacks[index] = null;
                callbacks[callbacks.Length - 1] = new CompilerGenerated.CallableWrapper(new DFUITutorial.ConfirmedFlagSetter(state).SetConfirmed);
                if (flag)
                    DFOverlay.GetInstance().ShowTopBaloon(texts, rows, position, callbacks);
                else
                    DFOverlay.GetInstance().ShowBottomBaloon(texts, rows, position, callbacks);
            // The wait ends when confirmed becomes true or IsBeforeTickLimit(step) returns true;
            // either way the balloon is hidden below.
            resume2:
                if (!state.confirmed && !tutorial.IsBeforeTickLimit(step))
                    return YieldDefault(2);
                if (flag)
                    DFOverlay.GetInstance().HideTopBaloon();
                else
                    DFOverlay.GetInstance().HideBottomBaloon();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class PlayLayoutSequence2 : Boo.Lang.GenericGenerator<object>
    {
        internal string[] texts;

        internal List<string[]> rows;

        internal Vector2 position;

        internal bool flag;

        internal DFUITutorial tutorial;

        public PlayLayoutSequence2(string[] texts, List<string[]> rows, Vector2 position, bool flag, DFUITutorial tutorial)
        {
            this.texts = texts;
            this.rows = rows;
            this.position = position;
            this.flag = flag;
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new DFUITutorial.PlayLayoutSequence2.PlayLayoutSequenceEnumerator(texts, rows, position, flag, tutorial);
        }

        [Serializable]
        internal sealed class PlayLayoutSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal int step;

            internal Boo.Lang.ICallable[] callbacks;

            internal int index;

            internal DFUITutorial.CancelledState state;

            internal string[] texts;

            internal List<string[]> rows;

            internal Vector2 position;

            internal bool flag;

            internal DFUITutorial tutorial;

            public PlayLayoutSequenceEnumerator(string[] texts, List<string[]> rows, Vector2 position, bool flag, DFUITutorial tutorial)
            {
                this.texts = texts;
                this.rows = rows;
                this.position = position;
                this.flag = flag;
                this.tutorial = tutorial;
            }

            /// <summary>
            /// Same flow as LayoutSequence, but it waits on a CancelledState flag and holds a fade
            /// dim from before the balloon is shown until after it is hidden.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                state = new DFUITutorial.CancelledState();
                // Returning here, before PushFadeDim, keeps the dim stack balanced for empty
                // input.
                if (texts == null || texts.Length == 0)
                    return YieldDefault(1);
                callbacks = new Boo.Lang.ICallable[texts.Length];
                for (index = 0; index < callbacks.Length - 1; index++)
                    callbacks[index] = null;
                callbacks[callbacks.Length - 1] = new CompilerGenerated.CallableWrapper(new DFUITutorial.CancelledFlagSetter(state).SetCancelled);
                DFOverlay.GetInstance().PushFadeDim();
                if (flag)
                    DFOverlay.GetInstance().ShowTopBaloon(texts, rows, position, callbacks);
                else
                    DFOverlay.GetInstance().ShowBottomBaloon(texts, rows, position, callbacks);
            resume2:
                if (!state.cancelled && !tutorial.IsBeforeTickLimit(step))
                    return YieldDefault(2);
                if (flag)
                    DFOverlay.GetInstance().HideTopBaloon();
                else
                    DFOverlay.GetInstance().HideBottomBaloon();
                // The dim is popped after the balloon is hidden, matching the single push made
                // during setup.
                DFOverlay.GetInstance().PopFadeDim();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class DataSequence : Boo.Lang.GenericGenerator<object>
    {
        internal Dictionary<string, object> data;

        internal DFUITutorial tutorial;

        public DataSequence(Dictionary<string, object> data, DFUITutorial tutorial)
        {
            this.data = data;
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new DFUITutorial.DataSequence.DataSequenceEnumerator(data, tutorial);
        }

        [Serializable]
        internal sealed class DataSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal int step;

            internal DFUITutorial.ClosedState state;

            internal Dictionary<string, object> data;

            internal DFUITutorial tutorial;

            public DataSequenceEnumerator(Dictionary<string, object> data, DFUITutorial tutorial)
            {
                this.data = data;
                this.tutorial = tutorial;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                state = new DFUITutorial.ClosedState();
                // Progress is updated before the display opens, so the change is kept even if the
                // wait ends through the tick check.
                PlayerProgress.GetInstance().ApplyResponse(data);
                DFOverlay.GetInstance().ShowStateChanges(data, SecondaryResourceLoader.GetString(109138), new CompilerGenerated.CallableWrapper(new DFUITutorial.ClosedFlagSetter(state).SetClosed));
            resume2:
                if (!state.closed && !tutorial.IsBeforeTickLimit(step))
                    return YieldDefault(2);
                // CloseMessage runs on both exit paths, dismissing the display if the tick check
                // ended the wait first.
                DFOverlay.GetInstance().CloseMessage();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class TextSequence : Boo.Lang.GenericGenerator<object>
    {
        internal string text;

        internal DFUITutorial tutorial;

        public TextSequence(string text, DFUITutorial tutorial)
        {
            this.text = text;
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new DFUITutorial.TextSequence.TextSequenceEnumerator(text, tutorial);
        }

        [Serializable]
        internal sealed class TextSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal int step;

            internal DFUITutorial.OpenedState state;

            internal string text;

            internal DFUITutorial tutorial;

            public TextSequenceEnumerator(string text, DFUITutorial tutorial)
            {
                this.text = text;
                this.tutorial = tutorial;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                state = new DFUITutorial.OpenedState();
                // Only the message callback writes opened; if the tick check ends the wait
                // instead, the message stays open, since nothing is closed afterwards.
                DFOverlay.GetInstance().ShowMessage(text, new string[0], new CompilerGenerated.CallableWrapper(new DFUITutorial.OpenedFlagSetter(state).SetOpened));
            resume2:
                if (!state.opened && !tutorial.IsBeforeTickLimit(step))
                    return YieldDefault(2);
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class NamedSequence : Boo.Lang.GenericGenerator<object>
    {
        internal string name;

        internal DFUITutorial tutorial;

        public NamedSequence(string name, DFUITutorial tutorial)
        {
            this.name = name;
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new DFUITutorial.NamedSequence.NamedSequenceEnumerator(name, tutorial);
        }

        [Serializable]
        internal sealed class NamedSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal int step;

            internal DFUITutorial.ShownState state;

            internal string name;

            internal DFUITutorial tutorial;

            public NamedSequenceEnumerator(string name, DFUITutorial tutorial)
            {
                this.name = name;
                this.tutorial = tutorial;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                state = new DFUITutorial.ShownState();
                // As in TextSequence, the alert is left open when the tick check ends the wait.
                DFOverlay.GetInstance().ShowAlert(name, new string[0], new CompilerGenerated.CallableWrapper(new DFUITutorial.ShownFlagSetter(state).SetShown));
            resume2:
                if (!state.shown && !tutorial.IsBeforeTickLimit(step))
                    return YieldDefault(2);
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class ActorDataSequence : Boo.Lang.GenericGenerator<object>
    {
        internal RewardRule actor;

        internal Dictionary<string, object> data;

        internal DFUITutorial tutorial;

        public ActorDataSequence(RewardRule actor, Dictionary<string, object> data, DFUITutorial tutorial)
        {
            this.actor = actor;
            this.data = data;
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new DFUITutorial.ActorDataSequence.ActorDataSequenceEnumerator(actor, data, tutorial);
        }

        [Serializable]
        internal sealed class ActorDataSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal int step;

            internal DFUITutorial.ReadyState state;

            internal RewardRule actor;

            internal Dictionary<string, object> data;

            internal DFUITutorial tutorial;

            public ActorDataSequenceEnumerator(RewardRule actor, Dictionary<string, object> data, DFUITutorial tutorial)
            {
                this.actor = actor;
                this.data = data;
                this.tutorial = tutorial;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                state = new DFUITutorial.ReadyState();
                // The reward display's callback writes ready; nothing is closed after the wait, so
                // an early exit leaves the display up.
                DFOverlay.GetInstance().ShowQuestReward(actor, data, new CompilerGenerated.CallableWrapper(new DFUITutorial.ReadyFlagSetter(state).SetReady));
            resume2:
                if (!state.ready && !tutorial.IsBeforeTickLimit(step))
                    return YieldDefault(2);
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// First-rule flow: up to three highlight balloons, then a page fetch with a confirm popup,
    /// then the returned data.
    /// </summary>
    [Serializable]
    internal sealed class LobbySequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFUITutorial tutorial;

        public LobbySequence(DFUITutorial tutorial)
        {
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.LobbySequence.LobbySequenceEnumerator(tutorial);
        }

        [Serializable]
        internal sealed class LobbySequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal List<string[]> rows;

            internal Vector2 position;

            internal JObject actor;

            internal JObject actor2;

            internal Vector2 position2;

            internal JObject actor3;

            internal DFButton2 button;

            internal DFPartyPanel partyPanel;

            internal DFBoardCharacter boardCharacter;

            internal List<TutorialStep> slots;

            internal TutorialStep slot;

            internal TutorialStep slot2;

            internal TutorialTrack slotGroup;

            internal JObject actor4;

            internal Vector2 position3;

            internal JObject actor5;

            internal Vector2 position4;

            internal JObject actor6;

            internal Vector2 position5;

            internal JObject actor7;

            internal Vector2 position6;

            internal JObject actor8;

            internal JObject actor9;

            internal float delay;

            internal Vector2 position7;

            internal DFDungeonPanel dungeonPanel;

            internal JObject actor10;

            internal Vector2 position8;

            internal float time;

            internal Vector3 worldPosition;

            internal float time2;

            internal Vector3 worldPosition2;

            internal DFUITutorial.LoadedPageState state;

            internal DFUITutorial tutorial;

            public LobbySequenceEnumerator(DFUITutorial tutorial)
            {
                this.tutorial = tutorial;
            }

            /// <summary>
            /// Runs three optional balloon steps, each skipped when its lobby target is missing,
            /// then fetches the page named by the title. After each balloon, a true
            /// IsBeforeTickLimit(step) jumps to finish, which still calls EndTutorial, so the rule
            /// is recorded even when later steps are skipped. Coroutines from StartCoroutine are
            /// yielded to wait for sub-steps, and null to poll flags once a frame.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 5: goto resume5;
                    case 6: goto resume6;
                    case 7: goto resume7;
                    case 8: goto resume8;
                    case 9: goto resume9;
                    case 10: goto resume10;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                // The lobby is read once here, and every target lookup in this run uses it.
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                // Must come before the balloon texts and the page URL are built, since both read
                // GetTitle().
                tutorial.BeginTutorial(SecondaryResourceLoader.GetString(117776));
                partyPanel = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117840)) as DFPartyPanel;
                dungeonPanel = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117848)) as DFDungeonPanel;
                // The path is built from three resource pieces; the next step shares the first two
                // and differs only in the last.
                actor = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(160262) + SecondaryResourceLoader.GetString(117856) + SecondaryResourceLoader.GetString(160355));
                if (actor == null) goto skip0;
                position = tutorial.GetOffset(actor);
                // position.y < 0 picks the top balloon. Example: an offset of (4, -2) shows the
                // top balloon and (4, 2) the bottom one. Yielding the started Coroutine suspends
                // this enumerator until the balloon step finishes.
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position, position.y < 0f)));
            // A true tick check here skips the remaining balloons and the page flow but still ends
            // the tutorial.
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip0:
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(160262) + SecondaryResourceLoader.GetString(117856) + SecondaryResourceLoader.GetString(160285));
                if (actor2 == null) goto skip1;
                position2 = tutorial.GetOffset(actor2);
                return Yield(4, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117872) }, null, position2, position2.y < 0f)));
            resume4:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            resume5:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip1:
                actor4 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(161192));
                if (actor4 == null) goto skip2;
                position3 = tutorial.GetOffset(actor4);
                return Yield(6, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117880) }, null, position3, position3.y < 0f)));
            resume6:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            resume7:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip2:
                state = new DFUITutorial.LoadedPageState();
                // The title doubles as the request URL, and later as the popup text.
                state.pageUrl = tutorial.GetTitle();
                DFOverlay.GetInstance().ShowLoading();
                // Yielding the request's Coroutine waits for it to finish; the loop below still
                // polls pageLoaded, because only the callback sets it.
                return Yield(8, DFNetwork.GetInstance().RequestUrlCoroutine(state.pageUrl, 0, null, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFUITutorial.PageLoadHandler(state).OnPageLoaded)));
            // Polls once a frame until the load callback runs. No tick check applies here, so the
            // sequence waits as long as the callback takes.
            resume8:
                if (!state.pageLoaded)
                    return YieldDefault(8);
                DFOverlay.GetInstance().HideLoading();
                // Error path: dismissing the message sets pageReady with no result. Otherwise the
                // popup offers the follow-up request or closing, and each of those paths
                // eventually sets pageReady.
                if (state.pageError != null)
                    DFOverlay.GetInstance().ShowMessage(state.pageError, new string[0], new CompilerGenerated.CallableWrapper(new DFUITutorial.PageReadyFlagSetter(state).SetPageReady));
                else
                    DFOverlay.GetInstance().ShowConfirmPopup(tutorial.GetTitle(), new string[0], new CompilerGenerated.VoidCallback(new DFUITutorial.PageRequestStarter(state).RequestPage), new CompilerGenerated.VoidCallback(new DFUITutorial.PageCloseStarter(state).ClosePage));
            // Resumes here each frame until pageReady. Loading is hidden again afterwards, because
            // both popup actions show it.
            resume9:
                if (!state.pageReady)
                    return YieldDefault(9);
                DFOverlay.GetInstance().HideLoading();
                // Only a successful follow-up request leaves a result; the error and close paths
                // go straight to finish.
                if (state.pageResult != null)
                    return Yield(10, tutorial.StartCoroutine(tutorial.ShowData(state.pageResult)));
            // After the data display, and on every early exit from the tick checks, execution
            // arrives here, so EndTutorial always runs before the enumerator finishes.
            resume10:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class PartySequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFUITutorial tutorial;

        public PartySequence(DFUITutorial tutorial)
        {
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.PartySequence.PartySequenceEnumerator(tutorial);
        }

        [Serializable]
        internal sealed class PartySequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal JObject actor;

            internal JObject actor2;

            internal Vector2 position;

            internal JObject actor3;

            internal DFMagiclabPanel magiclabPanel;

            internal JObject actor4;

            internal Vector2 position2;

            internal DFUITutorial tutorial;

            public PartySequenceEnumerator(DFUITutorial tutorial)
            {
                this.tutorial = tutorial;
            }

            /// <summary>
            /// Two steps, each showing a balloon and then focusing the same target through
            /// ShowIntroStep, with a tick check after each; then the pending page flow runs before
            /// EndTutorial.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 5: goto resume5;
                    case 6: goto resume6;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                // The title must be set before the balloon texts are built and stays set through
                // the pending page flow, which reads it as its URL.
                tutorial.BeginTutorial(SecondaryResourceLoader.GetString(117784));
                magiclabPanel = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117888)) as DFMagiclabPanel;
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117896));
                if (actor2 == null) goto skip0;
                position = tutorial.GetOffset(actor2);
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position, position.y < 0f)));
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                // The intro step reuses the target just described by the balloon and waits for its
                // frame callback or the tick check.
                return Yield(3, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor2)));
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip0:
                actor4 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117904));
                if (actor4 == null) goto skip1;
                position2 = tutorial.GetOffset(actor4);
                return Yield(4, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117872) }, null, position2, position2.y < 0f)));
            resume4:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(5, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor4)));
            resume5:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            // Reached whether or not the targets existed. The page flow reads the title, which
            // EndTutorial clears only after this step returns.
            skip1:
                return Yield(6, tutorial.StartCoroutine(tutorial.ShowPendingPage()));
            resume6:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class MagiclabSequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFUITutorial tutorial;

        public MagiclabSequence(DFUITutorial tutorial)
        {
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.MagiclabSequence.MagiclabSequenceEnumerator(tutorial);
        }

        [Serializable]
        internal sealed class MagiclabSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal JObject actor;

            internal JObject actor2;

            internal Vector2 position;

            internal DFUITutorial tutorial;

            public MagiclabSequenceEnumerator(DFUITutorial tutorial)
            {
                this.tutorial = tutorial;
            }

            /// <summary>
            /// One balloon-plus-intro step on the same target path as PartySequence's first step,
            /// then the pending page flow, all under the third key.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                tutorial.BeginTutorial(SecondaryResourceLoader.GetString(117792));
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117896));
                if (actor2 == null) goto skip0;
                position = tutorial.GetOffset(actor2);
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position, position.y < 0f)));
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(3, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor2)));
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            // Always runs, even when the target was missing, so the page for this key is requested
            // in every completed run.
            skip0:
                return Yield(4, tutorial.StartCoroutine(tutorial.ShowPendingPage()));
            resume4:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class FusionSequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFUITutorial tutorial;

        public FusionSequence(DFUITutorial tutorial)
        {
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.FusionSequence.FusionSequenceEnumerator(tutorial);
        }

        [Serializable]
        internal sealed class FusionSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal List<TutorialStep> slots;

            internal TutorialStep slot;

            internal int index;

            internal JObject actor;

            internal JObject actor2;

            internal Vector2 position;

            internal DFBoardCharacter boardCharacter;

            internal JObject actor3;

            internal Vector2 position2;

            internal TutorialStep slot2;

            internal DFFusionPanel fusionPanel;

            internal JUIScrollableArea scrollArea;

            internal JObject actor4;

            internal Vector2 position3;

            internal JObject actor5;

            internal Vector2 position4;

            internal JObject actor6;

            internal Vector2 position5;

            internal DFUITutorial.PendingPageState state;

            internal DFUITutorial tutorial;

            public FusionSequenceEnumerator(DFUITutorial tutorial)
            {
                this.tutorial = tutorial;
            }

            /// <summary>
            /// Three balloon-plus-intro steps on separate targets, then the pending page flow.
            /// BoardSequence runs the same targets and balloon texts under the sixth key.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 5: goto resume5;
                    case 6: goto resume6;
                    case 7: goto resume7;
                    case 8: goto resume8;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                tutorial.BeginTutorial(SecondaryResourceLoader.GetString(117800));
                // The panel is looked up with an as cast, so a missing path or an object of
                // another type both leave it null.
                fusionPanel = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117912)) as DFFusionPanel;
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117920));
                if (actor2 == null) goto skip0;
                position = tutorial.GetOffset(actor2);
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position, position.y < 0f)));
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(3, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor2)));
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip0:
                actor3 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117928));
                if (actor3 == null) goto skip1;
                position2 = tutorial.GetOffset(actor3);
                return Yield(4, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117872) }, null, position2, position2.y < 0f)));
            resume4:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(5, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor3)));
            resume5:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip1:
                actor4 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117936));
                if (actor4 == null) goto skip2;
                position3 = tutorial.GetOffset(actor4);
                return Yield(6, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117880) }, null, position3, position3.y < 0f)));
            resume6:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(7, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor4)));
            resume7:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            // The pending page flow runs last, after all three highlight steps or as soon as their
            // targets are missing.
            skip2:
                return Yield(8, tutorial.StartCoroutine(tutorial.ShowPendingPage()));
            resume8:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class DungeonSequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFUITutorial tutorial;

        public DungeonSequence(DFUITutorial tutorial)
        {
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.DungeonSequence.DungeonSequenceEnumerator(tutorial);
        }

        [Serializable]
        internal sealed class DungeonSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal JObject actor;

            internal JObject actor2;

            internal Vector2 position;

            internal DFBoardCharacter boardCharacter;

            internal DFStatusPanel statusPanel;

            internal JObject actor3;

            internal Vector2 position2;

            internal JObject actor4;

            internal Vector2 position3;

            internal JObject actor5;

            internal Vector2 position4;

            internal JObject actor6;

            internal Vector2 position5;

            internal JObject actor7;

            internal Vector2 position6;

            internal DFUITutorial tutorial;

            public DungeonSequenceEnumerator(DFUITutorial tutorial)
            {
                this.tutorial = tutorial;
            }

            /// <summary>
            /// Same three-step shape as FusionSequence with its own targets, under the fifth key,
            /// followed by the pending page flow.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 5: goto resume5;
                    case 6: goto resume6;
                    case 7: goto resume7;
                    case 8: goto resume8;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                tutorial.BeginTutorial(SecondaryResourceLoader.GetString(117808));
                statusPanel = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117944)) as DFStatusPanel;
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117952));
                if (actor2 == null) goto skip0;
                position = tutorial.GetOffset(actor2);
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position, position.y < 0f)));
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(3, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor2)));
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip0:
                actor3 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117960));
                if (actor3 == null) goto skip1;
                position2 = tutorial.GetOffset(actor3);
                return Yield(4, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117872) }, null, position2, position2.y < 0f)));
            resume4:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(5, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor3)));
            resume5:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip1:
                actor4 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117968));
                if (actor4 == null) goto skip2;
                position3 = tutorial.GetOffset(actor4);
                return Yield(6, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117880) }, null, position3, position3.y < 0f)));
            resume6:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(7, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor4)));
            resume7:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            // Reached after the third step or when its target is missing; a true tick check
            // earlier jumps past it to finish.
            skip2:
                return Yield(8, tutorial.StartCoroutine(tutorial.ShowPendingPage()));
            resume8:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class PendingPageSequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFUITutorial tutorial;

        public PendingPageSequence(DFUITutorial tutorial)
        {
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.PendingPageSequence.PendingPageSequenceEnumerator(tutorial);
        }

        [Serializable]
        internal sealed class PendingPageSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal DFUITutorial.PendingPageState state;

            internal DFUITutorial tutorial;

            public PendingPageSequenceEnumerator(DFUITutorial tutorial)
            {
                this.tutorial = tutorial;
            }

            /// <summary>
            /// _state 0 falls into the resume7 label, so the first call goes straight to waiting on
            /// the overlay queue. No tick id is taken, so none of these waits can be cut short by
            /// the tick check.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 7: goto resume7;
                    case 8: goto resume8;
                    case 9: goto resume9;
                    case 10: goto resume10;
                    case 1: return false;
                }
            // Waits a frame at a time while the overlay still reports queued steps, so the request
            // starts only after those have drained.
            resume7:
                if (DFOverlay.GetInstance().HasSteps())
                    return YieldDefault(7);
                // A fresh state per run, with the current title as its URL, so the caller must not
                // have ended the tutorial yet.
                state = new DFUITutorial.PendingPageState();
                state.pendingUrl = tutorial.GetTitle();
                DFOverlay.GetInstance().ShowLoading();
                return Yield(8, DFNetwork.GetInstance().RequestUrlCoroutine(state.pendingUrl, 0, null, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFUITutorial.PendingPageLoadHandler(state).OnPendingPageLoaded)));
            resume8:
                if (!state.pendingLoaded)
                    return YieldDefault(8);
                DFOverlay.GetInstance().HideLoading();
                if (state.pendingError != null)
                    DFOverlay.GetInstance().ShowMessage(state.pendingError, new string[0], new CompilerGenerated.CallableWrapper(new DFUITutorial.PendingPageReadyFlagSetter(state).SetPendingPageReady));
                else
                    DFOverlay.GetInstance().ShowConfirmPopup(tutorial.GetTitle(), new string[0], new CompilerGenerated.VoidCallback(new DFUITutorial.PendingPageRequestStarter(state).RequestPendingPage), new CompilerGenerated.VoidCallback(new DFUITutorial.PendingPageCloseStarter(state).ClosePendingPage));
            // Resumes here each frame until one of the popup or message paths sets pendingReady.
            resume9:
                if (!state.pendingReady)
                    return YieldDefault(9);
                DFOverlay.GetInstance().HideLoading();
                if (state.pendingResult != null)
                    return Yield(10, tutorial.StartCoroutine(tutorial.ShowData(state.pendingResult)));
            // Unlike the other sequences, this one never calls EndTutorial; the calling sequence
            // does, once this step returns.
            resume10:
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class BoardSequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFUITutorial tutorial;

        public BoardSequence(DFUITutorial tutorial)
        {
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.BoardSequence.BoardSequenceEnumerator(tutorial);
        }

        [Serializable]
        internal sealed class BoardSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal JObject actor;

            internal JObject actor2;

            internal Vector2 position;

            internal DFBoardCharacter boardCharacter;

            internal List<TutorialStep> slots;

            internal TutorialStep slot;

            internal int index;

            internal int count;

            internal TutorialStep slot2;

            internal DFFusionPanel fusionPanel;

            internal JObject actor3;

            internal Vector2 position2;

            internal JObject actor4;

            internal Vector2 position3;

            internal JUIScrollableArea scrollArea;

            internal JObject actor5;

            internal Vector2 position4;

            internal DFUITutorial tutorial;

            public BoardSequenceEnumerator(DFUITutorial tutorial)
            {
                this.tutorial = tutorial;
            }

            /// <summary>
            /// Same steps, targets and balloon texts as FusionSequence, keyed to the sixth rule,
            /// which RunPendingSequence offers without any flag gate.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 5: goto resume5;
                    case 6: goto resume6;
                    case 7: goto resume7;
                    case 8: goto resume8;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                tutorial.BeginTutorial(SecondaryResourceLoader.GetString(117816));
                fusionPanel = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117912)) as DFFusionPanel;
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117920));
                if (actor2 == null) goto skip0;
                position = tutorial.GetOffset(actor2);
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position, position.y < 0f)));
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(3, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor2)));
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip0:
                actor3 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117928));
                if (actor3 == null) goto skip1;
                position2 = tutorial.GetOffset(actor3);
                return Yield(4, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117872) }, null, position2, position2.y < 0f)));
            resume4:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(5, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor3)));
            resume5:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip1:
                actor5 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117936));
                if (actor5 == null) goto skip2;
                position4 = tutorial.GetOffset(actor5);
                return Yield(6, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117880) }, null, position4, position4.y < 0f)));
            resume6:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(7, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor5)));
            resume7:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            // Reached after the third step or when its target is missing, then the run ends
            // through EndTutorial.
            skip2:
                return Yield(8, tutorial.StartCoroutine(tutorial.ShowPendingPage()));
            resume8:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class PvpSequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFUITutorial tutorial;

        public PvpSequence(DFUITutorial tutorial)
        {
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.PvpSequence.PvpSequenceEnumerator(tutorial);
        }

        [Serializable]
        internal sealed class PvpSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal JObject actor;

            internal JObject actor2;

            internal Vector2 position;

            internal DFUITutorial.LinkState state;

            internal DFUITutorial tutorial;

            public PvpSequenceEnumerator(DFUITutorial tutorial)
            {
                this.tutorial = tutorial;
            }

            /// <summary>
            /// One balloon-plus-intro step, then the pending page flow, under the seventh key;
            /// ActorPvpSequence highlights the same target path.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                tutorial.BeginTutorial(SecondaryResourceLoader.GetString(117824));
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117976));
                if (actor2 == null) goto skip0;
                position = tutorial.GetOffset(actor2);
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position, position.y < 0f)));
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(3, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor2)));
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip0:
                return Yield(4, tutorial.StartCoroutine(tutorial.ShowPendingPage()));
            resume4:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class BattleSequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFUITutorial tutorial;

        public BattleSequence(DFUITutorial tutorial)
        {
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.BattleSequence.BattleSequenceEnumerator(tutorial);
        }

        [Serializable]
        internal sealed class BattleSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal Vector2 position;

            internal JObject actor;

            internal JObject actor2;

            internal Vector2 position2;

            internal JObject actor3;

            internal DFSpecialBattlePanel specialPanel;

            internal JObject actor4;

            internal Vector2 position3;

            internal JObject actor5;

            internal Vector2 position4;

            internal JObject actor6;

            internal Vector2 position5;

            internal DFUITutorial.PendingPanelState state;

            internal DFUITutorial tutorial;

            public BattleSequenceEnumerator(DFUITutorial tutorial)
            {
                this.tutorial = tutorial;
            }

            /// <summary>
            /// Two balloon-plus-intro steps, then the panel fetch inline rather than through
            /// ShowPendingPage. Unlike PendingPageSequence, it does not wait for the overlay queue
            /// to drain before sending the request.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 5: goto resume5;
                    case 6: goto resume6;
                    case 7: goto resume7;
                    case 8: goto resume8;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                tutorial.BeginTutorial(SecondaryResourceLoader.GetString(117832));
                specialPanel = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117984)) as DFSpecialBattlePanel;
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117992));
                if (actor2 == null) goto skip0;
                position2 = tutorial.GetOffset(actor2);
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position2, position2.y < 0f)));
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(3, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor2)));
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip0:
                actor4 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(118000));
                if (actor4 == null) goto skip1;
                position3 = tutorial.GetOffset(actor4);
                return Yield(4, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117872) }, null, position3, position3.y < 0f)));
            resume4:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(5, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor4)));
            resume5:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip1:
                state = new DFUITutorial.PendingPanelState();
                state.panelUrl = tutorial.GetTitle();
                DFOverlay.GetInstance().ShowLoading();
                return Yield(6, DFNetwork.GetInstance().RequestUrlCoroutine(state.panelUrl, 0, null, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFUITutorial.PanelLoadHandler(state).OnPanelLoaded)));
            // Polls once a frame until the panel load callback runs, with no tick check.
            resume6:
                if (!state.panelLoaded)
                    return YieldDefault(6);
                DFOverlay.GetInstance().HideLoading();
                if (state.panelError != null)
                    DFOverlay.GetInstance().ShowMessage(state.panelError, new string[0], new CompilerGenerated.CallableWrapper(new DFUITutorial.PanelReadyFlagSetter(state).SetPanelReady));
                else
                    DFOverlay.GetInstance().ShowConfirmPopup(tutorial.GetTitle(), new string[0], new CompilerGenerated.VoidCallback(new DFUITutorial.PanelRequestStarter(state).RequestPanel), new CompilerGenerated.VoidCallback(new DFUITutorial.PanelCloseStarter(state).ClosePanel));
            resume7:
                if (!state.panelReady)
                    return YieldDefault(7);
                DFOverlay.GetInstance().HideLoading();
                // Only a successful follow-up request leaves a result to display; the error and
                // close paths go straight to finish.
                if (state.panelResult != null)
                    return Yield(8, tutorial.StartCoroutine(tutorial.ShowData(state.panelResult)));
            resume8:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class ActorPartySequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal RewardRule actor;

        internal DFUITutorial tutorial;

        public ActorPartySequence(RewardRule actor, DFUITutorial tutorial)
        {
            this.actor = actor;
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.ActorPartySequence.ActorPartySequenceEnumerator(actor, tutorial);
        }

        [Serializable]
        internal sealed class ActorPartySequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal Vector2 position;

            internal JObject actor2;

            internal JObject actor3;

            internal Vector2 position2;

            internal JObject actor4;

            internal DFSpecialBattlePanel specialPanel;

            internal JObject actor5;

            internal Vector2 position3;

            internal JObject actor6;

            internal Vector2 position4;

            internal DFUITutorial.DungeonState state;

            internal RewardRule actor;

            internal DFUITutorial tutorial;

            public ActorPartySequenceEnumerator(RewardRule actor, DFUITutorial tutorial)
            {
                this.actor = actor;
                this.tutorial = tutorial;
            }

            /// <summary>
            /// One balloon-plus-intro step, then a file request for the actor with the same load,
            /// confirm-or-close and show flow as LobbySequence's page, ending with the actor's
            /// reward display instead of ShowData.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 5: goto resume5;
                    case 6: goto resume6;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                // The actor id becomes the title, so EndTutorial completes a rule under that id. A
                // null actor would throw here, before any overlay state changes.
                tutorial.BeginTutorial(actor.GetId());
                specialPanel = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117984)) as DFSpecialBattlePanel;
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(118008));
                if (actor2 == null) goto skip0;
                position = tutorial.GetOffset(actor2);
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position, position.y < 0f)));
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(3, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor2)));
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip0:
                state = new DFUITutorial.DungeonState();
                // The actor is kept in the state because the confirm and close actions need its id
                // after this method has yielded.
                state.dungeonActor = actor;
                DFOverlay.GetInstance().ShowLoading();
                // The first request passes null where the follow-up request passes the value read
                // from dungeonData.
                return Yield(4, DFNetwork.GetInstance().RequestFileCoroutine(actor.GetId(), null, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFUITutorial.DungeonLoadHandler(state).OnDungeonLoaded)));
            resume4:
                if (!state.dungeonLoaded)
                    return YieldDefault(4);
                DFOverlay.GetInstance().HideLoading();
                // Error path: dismissing the message sets dungeonReady with no result. Otherwise
                // the popup's confirm re-requests the file and its close completes the actor's
                // rule.
                if (state.dungeonError != null)
                    DFOverlay.GetInstance().ShowMessage(state.dungeonError, new string[0], new CompilerGenerated.CallableWrapper(new DFUITutorial.DungeonReadyFlagSetter(state).SetDungeonReady));
                else
                    DFOverlay.GetInstance().ShowConfirmPopup(tutorial.GetTitle(), new string[0], new CompilerGenerated.VoidCallback(new DFUITutorial.DungeonRequestStarter(state).RequestDungeon), new CompilerGenerated.VoidCallback(new DFUITutorial.DungeonCloseStarter(state).CloseDungeon));
            resume5:
                if (!state.dungeonReady)
                    return YieldDefault(5);
                DFOverlay.GetInstance().HideLoading();
                // ShowActorData receives the actor and the follow-up reply; with no reply, the run
                // ends without a reward display.
                if (state.dungeonResult != null)
                    return Yield(6, tutorial.StartCoroutine(tutorial.ShowActorData(actor, state.dungeonResult)));
            resume6:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class ActorPvpSequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal RewardRule actor;

        internal DFUITutorial tutorial;

        public ActorPvpSequence(RewardRule actor, DFUITutorial tutorial)
        {
            this.actor = actor;
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.ActorPvpSequence.ActorPvpSequenceEnumerator(actor, tutorial);
        }

        [Serializable]
        internal sealed class ActorPvpSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal Dictionary<string, object> data;

            internal Dictionary<string, object>[] dataArray;

            internal DFPvpPanel pvpPanel;

            internal Vector2 position;

            internal JObject actor2;

            internal JObject actor3;

            internal Vector2 position2;

            internal JObject actor4;

            internal JObject actor5;

            internal Vector2 position3;

            internal JObject actor6;

            internal Vector2 position4;

            internal DFUITutorial.ArenaState state;

            internal RewardRule actor;

            internal DFUITutorial tutorial;

            public ActorPvpSequenceEnumerator(RewardRule actor, DFUITutorial tutorial)
            {
                this.actor = actor;
                this.tutorial = tutorial;
            }

            /// <summary>
            /// Same flow as ActorPartySequence, using ArenaState helpers and the same highlight
            /// target path as PvpSequence.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 5: goto resume5;
                    case 6: goto resume6;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                tutorial.BeginTutorial(actor.GetId());
                // Guarded like the lobby itself, so a null game leaves the panel null instead of
                // throwing.
                pvpPanel = lobby == null ? null : lobby.GetPvpPanel();
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117976));
                if (actor2 == null) goto skip0;
                position = tutorial.GetOffset(actor2);
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position, position.y < 0f)));
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(3, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor2)));
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip0:
                state = new DFUITutorial.ArenaState();
                state.arenaActor = actor;
                DFOverlay.GetInstance().ShowLoading();
                // The first file request passes null for the value the confirm action later reads
                // from arenaData.
                return Yield(4, DFNetwork.GetInstance().RequestFileCoroutine(actor.GetId(), null, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFUITutorial.ArenaLoadHandler(state).OnArenaLoaded)));
            resume4:
                if (!state.arenaLoaded)
                    return YieldDefault(4);
                DFOverlay.GetInstance().HideLoading();
                if (state.arenaError != null)
                    DFOverlay.GetInstance().ShowMessage(state.arenaError, new string[0], new CompilerGenerated.CallableWrapper(new DFUITutorial.ArenaReadyFlagSetter(state).SetArenaReady));
                else
                    DFOverlay.GetInstance().ShowConfirmPopup(tutorial.GetTitle(), new string[0], new CompilerGenerated.VoidCallback(new DFUITutorial.ArenaRequestStarter(state).RequestArena), new CompilerGenerated.VoidCallback(new DFUITutorial.ArenaCloseStarter(state).CloseArena));
            resume5:
                if (!state.arenaReady)
                    return YieldDefault(5);
                DFOverlay.GetInstance().HideLoading();
                // The reward display runs only when the follow-up request succeeded.
                if (state.arenaResult != null)
                    return Yield(6, tutorial.StartCoroutine(tutorial.ShowActorData(actor, state.arenaResult)));
            resume6:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class ActorArenaSequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal RewardRule actor;

        internal DFUITutorial tutorial;

        public ActorArenaSequence(RewardRule actor, DFUITutorial tutorial)
        {
            this.actor = actor;
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.ActorArenaSequence.ActorArenaSequenceEnumerator(actor, tutorial);
        }

        [Serializable]
        internal sealed class ActorArenaSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal List<string[]> rows;

            internal Vector2 position;

            internal JObject actor2;

            internal JObject actor3;

            internal Vector2 position2;

            internal DFBoardCharacter boardCharacter;

            internal DFUITutorial.FusionState state;

            internal RewardRule actor;

            internal DFUITutorial tutorial;

            public ActorArenaSequenceEnumerator(RewardRule actor, DFUITutorial tutorial)
            {
                this.actor = actor;
                this.tutorial = tutorial;
            }

            /// <summary>
            /// Same flow as ActorPartySequence with its own highlight target, using FusionState
            /// helpers for the file request.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 5: goto resume5;
                    case 6: goto resume6;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                tutorial.BeginTutorial(actor.GetId());
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(118016));
                if (actor2 == null) goto skip0;
                position = tutorial.GetOffset(actor2);
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position, position.y < 0f)));
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(3, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor2)));
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip0:
                state = new DFUITutorial.FusionState();
                state.fusionActor = actor;
                DFOverlay.GetInstance().ShowLoading();
                // The first file request passes null for the value the confirm action later reads
                // from fusionData.
                return Yield(4, DFNetwork.GetInstance().RequestFileCoroutine(actor.GetId(), null, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFUITutorial.FusionLoadHandler(state).OnFusionLoaded)));
            resume4:
                if (!state.fusionLoaded)
                    return YieldDefault(4);
                DFOverlay.GetInstance().HideLoading();
                if (state.fusionError != null)
                    DFOverlay.GetInstance().ShowMessage(state.fusionError, new string[0], new CompilerGenerated.CallableWrapper(new DFUITutorial.FusionReadyFlagSetter(state).SetFusionReady));
                else
                    DFOverlay.GetInstance().ShowConfirmPopup(tutorial.GetTitle(), new string[0], new CompilerGenerated.VoidCallback(new DFUITutorial.FusionRequestStarter(state).RequestFusion), new CompilerGenerated.VoidCallback(new DFUITutorial.FusionCloseStarter(state).CloseFusion));
            resume5:
                if (!state.fusionReady)
                    return YieldDefault(5);
                DFOverlay.GetInstance().HideLoading();
                // The reward display runs only when the follow-up request succeeded.
                if (state.fusionResult != null)
                    return Yield(6, tutorial.StartCoroutine(tutorial.ShowActorData(actor, state.fusionResult)));
            resume6:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class ActorFusionSequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal RewardRule actor;

        internal DFUITutorial tutorial;

        public ActorFusionSequence(RewardRule actor, DFUITutorial tutorial)
        {
            this.actor = actor;
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.ActorFusionSequence.ActorFusionSequenceEnumerator(actor, tutorial);
        }

        [Serializable]
        internal sealed class ActorFusionSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal List<string[]> rows;

            internal Vector2 position;

            internal JObject actor2;

            internal JObject actor3;

            internal Vector2 position2;

            internal DFUITutorial.BattleState state;

            internal RewardRule actor;

            internal DFUITutorial tutorial;

            public ActorFusionSequenceEnumerator(RewardRule actor, DFUITutorial tutorial)
            {
                this.actor = actor;
                this.tutorial = tutorial;
            }

            /// <summary>
            /// Same flow as ActorPartySequence, highlighting the same target path as the first step
            /// of FusionSequence and BoardSequence, with BattleState helpers.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 5: goto resume5;
                    case 6: goto resume6;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                tutorial.BeginTutorial(actor.GetId());
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(117920));
                if (actor2 == null) goto skip0;
                position = tutorial.GetOffset(actor2);
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position, position.y < 0f)));
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(3, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor2)));
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip0:
                state = new DFUITutorial.BattleState();
                state.battleActor = actor;
                DFOverlay.GetInstance().ShowLoading();
                // The first file request passes null for the value the confirm action later reads
                // from battleData.
                return Yield(4, DFNetwork.GetInstance().RequestFileCoroutine(actor.GetId(), null, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFUITutorial.BattleLoadHandler(state).OnBattleLoaded)));
            resume4:
                if (!state.battleLoaded)
                    return YieldDefault(4);
                DFOverlay.GetInstance().HideLoading();
                if (state.battleError != null)
                    DFOverlay.GetInstance().ShowMessage(state.battleError, new string[0], new CompilerGenerated.CallableWrapper(new DFUITutorial.BattleReadyFlagSetter(state).SetBattleReady));
                else
                    DFOverlay.GetInstance().ShowConfirmPopup(tutorial.GetTitle(), new string[0], new CompilerGenerated.VoidCallback(new DFUITutorial.BattleRequestStarter(state).RequestBattle), new CompilerGenerated.VoidCallback(new DFUITutorial.BattleCloseStarter(state).CloseBattle));
            resume5:
                if (!state.battleReady)
                    return YieldDefault(5);
                DFOverlay.GetInstance().HideLoading();
                // The reward display runs only when the follow-up request succeeded.
                if (state.battleResult != null)
                    return Yield(6, tutorial.StartCoroutine(tutorial.ShowActorData(actor, state.battleResult)));
            resume6:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed class ActorBattleSequence : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal RewardRule actor;

        internal DFUITutorial tutorial;

        public ActorBattleSequence(RewardRule actor, DFUITutorial tutorial)
        {
            this.actor = actor;
            this.tutorial = tutorial;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DFUITutorial.ActorBattleSequence.ActorBattleSequenceEnumerator(actor, tutorial);
        }

        [Serializable]
        internal sealed class ActorBattleSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            internal int step;

            internal DFLobbyMaster lobby;

            internal List<string[]> rows;

            internal Vector2 position;

            internal JObject actor2;

            internal JObject actor3;

            internal Vector2 position2;

            internal DFUITutorial.SpecialBattleState state;

            internal RewardRule actor;

            internal DFUITutorial tutorial;

            public ActorBattleSequenceEnumerator(RewardRule actor, DFUITutorial tutorial)
            {
                this.actor = actor;
                this.tutorial = tutorial;
            }

            /// <summary>
            /// Same flow as ActorPartySequence with its own highlight target, using
            /// SpecialBattleState helpers for the file request.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 5: goto resume5;
                    case 6: goto resume6;
                    case 1: return false;
                }
                step = tutorial.NextTickId();
                lobby = tutorial.game == null ? null : tutorial.game.GetLobbyMaster();
                tutorial.BeginTutorial(actor.GetId());
                actor2 = tutorial.FindTarget(lobby, SecondaryResourceLoader.GetString(118024));
                if (actor2 == null) goto skip0;
                position = tutorial.GetOffset(actor2);
                return Yield(2, tutorial.StartCoroutine(tutorial.ShowLayout(new string[] { tutorial.GetTitle() + SecondaryResourceLoader.GetString(117864) }, null, position, position.y < 0f)));
            resume2:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
                return Yield(3, tutorial.StartCoroutine(tutorial.ShowIntroStep(actor2)));
            resume3:
                if (tutorial.IsBeforeTickLimit(step)) goto finish;
            skip0:
                state = new DFUITutorial.SpecialBattleState();
                state.specialActor = actor;
                DFOverlay.GetInstance().ShowLoading();
                // The first file request passes null for the value the confirm action later reads
                // from specialData.
                return Yield(4, DFNetwork.GetInstance().RequestFileCoroutine(actor.GetId(), null, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFUITutorial.SpecialLoadHandler(state).OnSpecialLoaded)));
            resume4:
                if (!state.specialLoaded)
                    return YieldDefault(4);
                DFOverlay.GetInstance().HideLoading();
                if (state.specialError != null)
                    DFOverlay.GetInstance().ShowMessage(state.specialError, new string[0], new CompilerGenerated.CallableWrapper(new DFUITutorial.SpecialReadyFlagSetter(state).SetSpecialReady));
                else
                    DFOverlay.GetInstance().ShowConfirmPopup(tutorial.GetTitle(), new string[0], new CompilerGenerated.VoidCallback(new DFUITutorial.SpecialRequestStarter(state).RequestSpecialBattle), new CompilerGenerated.VoidCallback(new DFUITutorial.SpecialCloseStarter(state).CloseSpecialBattle));
            resume5:
                if (!state.specialReady)
                    return YieldDefault(5);
                DFOverlay.GetInstance().HideLoading();
                // The reward display runs only when the follow-up request succeeded; every path
                // then reaches EndTutorial, which completes the actor's id.
                if (state.specialResult != null)
                    return Yield(6, tutorial.StartCoroutine(tutorial.ShowActorData(actor, state.specialResult)));
            resume6:
            finish:
                tutorial.EndTutorial();
                return YieldDefault(1);
            }
        }
    }
}
