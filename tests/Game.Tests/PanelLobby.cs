using Core;
using System.Collections.Generic;

// The lobby that owns the panels (its own scene is the lobby job's, the game it hands a run to the board job's):
// its refresh counted, its back stack kept (the panels push what the back key does), the run it starts kept.
public sealed class PanelLobby : DFLobbyMaster
{
    public int Refreshes;
    public readonly Stack<Boo.Lang.ICallable> Back = new Stack<Boo.Lang.ICallable>();
    public StepRecord Started;

    public override void OnInitialize()
    {
    }

    public override void RefreshLobby()
    {
        Refreshes++;
    }

    public override void StartGameAction(StepRecord step, string name)
    {
        Started = step;
    }

    public override void PushCallback(Boo.Lang.ICallable onShow, Boo.Lang.ICallable onHide)
    {
        Back.Push(onShow);
    }

    public override Boo.Lang.ICallable PopCallback()
    {
        return Back.Count > 0 ? Back.Pop() : null;
    }
}
