// DFNetwork's SendRequestRoutine failure modes (EXCEPTION_CB, EXCEPTION_YESNO_RESET, EXCEPTION_FORCE_RESET)
// and a request's hmac, with the network and the overlay built by the player's PlayerScenes, against the
// stand-in game server on a free 127.0.0.1 port (stopped where the test needs a failure).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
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
    public void ExceptionCbHandsTheFailureToTheCallback()
    {
        using (StartHost host = new StartHost(startServer: false))
        {
            Result result = new Result();
            Network(host).RequestDefaultCoroutine(DFNetwork.EXCEPTION_CB, result);
            Assert.True(host.Run(() => result.Count == 1, 10));
            Assert.NotNull(result.Error);
            Assert.Equal(-1, result.Status);
            Assert.False(StartHost.Shown(DFOverlay.GetInstance().FindChild(StartHost.S(190462))));
        }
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

    // hmac = base64(SHA1(body + bxs(179058) + the player's key)); the server accepts it.
    [Fact]
    public void RequestHmacSignsTheBodyWithTheUserkey()
    {
        using (StartHost host = new StartHost())
        {
            DFNetwork network = Network(host);
            network.SetPlayerId("a1b2c3d4e5f60718293a4b5c");
            Dictionary<string, object> payload = new Dictionary<string, object>();
            payload["action"] = "get_session";
            payload["userkey"] = "a1b2c3d4e5f60718293a4b5c";
            HTTP.Request request = network.BuildSignedRequest(payload);
            byte[] key = Encoding.UTF8.GetBytes(SecondaryResourceLoader.bxs(179058) + "a1b2c3d4e5f60718293a4b5c");
            byte[] all = new byte[request.bytes.Length + key.Length];
            request.bytes.CopyTo(all, 0);
            key.CopyTo(all, request.bytes.Length);
            Assert.Equal(Convert.ToBase64String(SHA1.HashData(all)), request.headers.Get("hmac"));
            using (HttpClient http = new HttpClient())
            {
                Assert.Equal(200, Post(http, request.uri, request.bytes, request.headers.Get("hmac")));
            }
        }
    }

    static int Post(HttpClient http, Uri uri, byte[] body, string hmac)
    {
        HttpRequestMessage m = new HttpRequestMessage(HttpMethod.Post, uri);
        m.Content = new ByteArrayContent(body);
        m.Headers.Add("hmac", hmac);
        return (int)http.Send(m).StatusCode;
    }
}
