// DFNetwork's SendRequestRoutine failure mode EXCEPTION_FORCE_RESET, with the network and the overlay built by
// the player's PlayerScenes, the stand-in game server stopped.
using Boo.Lang;
using Core;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    // The callback of a request: what it got.
    sealed class Result : ICallable
    {
        public int Count;
        public object Error;
        public int Status;

        public object Call(object[] args)
        {
            Count++;
            Error = args[0];
            Status = (int)args[1];
            return null;
        }
    }

    static DFNetwork Network(StartHost host)
    {
        PlayerScenes.BuildNetworkScene();
        Assert.True(host.Run(() => DFOverlay.GetInstance() != null && DFOverlay.GetInstance().is_awoken_, 5));
        return DFNetwork.GetInstance();
    }

    [Fact]
    public void ExceptionForceResetShowsTheMessageAndGoesBackToTheTitle()
    {
        using (StartHost host = new StartHost(startServer: false))
        {
            Result result = new Result();
            Application.LevelLoadRequested += PlayerScenes.Load;
            Network(host).RequestDefaultCoroutine(DFNetwork.EXCEPTION_FORCE_RESET, result);
            JObject message = DFOverlay.GetInstance().FindChild(StartHost.S(190538));
            Assert.True(host.Run(() => StartHost.Shown(message), 10));
            Assert.Equal(0, result.Count);
            host.Tap(message.FindChild(StartHost.S(16525)));
            Assert.True(host.Run(() => Application.loadedLevelName == PlayerScenes.TitleScene, 5));
        }
    }
}
