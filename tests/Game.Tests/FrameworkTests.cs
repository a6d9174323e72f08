using System.Collections;
using Core;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    [Fact]
    public void TreeIsBuiltFromTheTransformsAndFoundByName()
    {
        JObject panel = null, button = null;
        TestScene.Build(map =>
        {
            panel = TestScene.Add<JObject>(map, "Panel");
            button = TestScene.Add<JObject>(panel.gameObject, "Button");
            new GameObject("NotAJObject").transform.parent = panel.transform;
        });
        Assert.Same(panel, TestScene.Map.FindChild("Panel"));
        Assert.Same(button, TestScene.Map.FindByPath("Panel/Button"));
        Assert.Null(TestScene.Map.FindByPath("Panel/Missing"));
        Assert.Single(panel.GetChildren());
        Assert.Same(panel, button.GetParentObject());
    }

    [Fact]
    public void AlphaAndVisibilityPassDownTheTree()
    {
        JObject panel = null, child = null;
        TestScene.Build(map =>
        {
            panel = TestScene.Add<JObject>(map, "Panel");
            child = TestScene.Add<JObject>(panel.gameObject, "Child");
        });
        panel.SetAlpha(0.5f);
        child.SetAlpha(0.5f);
        Assert.Equal(0.25f, child.GetEffectiveAlpha(), 4);
        panel.SetVisible(false);
        Assert.True(child.IsVisible());
        Assert.False(child.IsActiveAndVisible());
        Assert.False(child.enabled);
        panel.SetVisible(true);
        Assert.True(child.IsActiveAndVisible());
    }

    [Fact]
    public void LocalTimeScaleMultipliesDownTheTree()
    {
        JObject panel = null, child = null;
        TestScene.Build(map =>
        {
            panel = TestScene.Add<JObject>(map, "Panel");
            child = TestScene.Add<JObject>(panel.gameObject, "Child");
        });
        panel.SetLocalTimeScale(0.5f);
        child.SetLocalTimeScale(3f);
        Assert.Equal(1.5f, child.time_scaler_, 4);
        child.SetUseLocalTimeScalerOverride(true);
        Assert.Equal(3f, child.time_scaler_, 4);
    }

    [Fact]
    public void TweenRunsToItsEndAndCallsBack()
    {
        JObject panel = null;
        TestScene.Build(map => panel = TestScene.Add<JObject>(map, "Panel"));
        Calls done = new Calls();
        panel.AddEffectWithDurationAndCallback(new ScaleTween(1f, 0f, 0.5f), 0f, false, done);
        TestScene.Run(0.25f);
        Assert.InRange(panel.GetAlpha(), 0.1f, 0.9f);
        Assert.Equal(0, done.Count);
        TestScene.Run(0.5f);
        Assert.Equal(0f, panel.GetAlpha());
        Assert.Equal(1, done.Count);
        panel.AddEffect(new SpriteFadeTween(0f, 1f, 1f)); // a fade cleared halfway ends at its target
        TestScene.Run(0.25f);
        panel.ClearEffects();
        Assert.Equal(1f, panel.GetAlpha());
    }

    [Fact]
    public void ButtonPressReachesItsClickCallback()
    {
        DFButton2 button = null;
        TestScene.Build(map =>
        {
            button = TestScene.Add<DFButton2>(map, "Button");
            button.button_enabled_ = true;
        });
        button.SetPosition(new Vector4(0f, 0f, 100f, 100f));
        button.SetSize(new Vector4(0f, 0f, 80f, 40f));
        Calls clicked = new Calls();
        button.SetClickCallback(clicked);
        Input.SetMouse(new Vector3(400f, 400f, 0f), true);
        PlayerLoop.Tick(TestScene.Frame);
        Input.SetMouse(new Vector3(400f, 400f, 0f), false);
        PlayerLoop.Tick(TestScene.Frame);
        Assert.Equal(0, clicked.Count);
        Input.SetMouse(new Vector3(110f, 105f, 0f), true);
        PlayerLoop.Tick(TestScene.Frame);
        Input.SetMouse(new Vector3(110f, 105f, 0f), false);
        PlayerLoop.Tick(TestScene.Frame);
        Assert.Equal(1, clicked.Count);
    }

    [Fact]
    public void DelayedCallbackRunsAfterItsDelayUnlessTicksAreCommitted()
    {
        JObject panel = null;
        TestScene.Build(map => panel = TestScene.Add<JObject>(map, "Panel"));
        Calls kept = new Calls(), dropped = new Calls();
        panel.StartRoutine(panel.CreateTimedCallbackRoutine(0.5f, dropped));
        panel.CommitTicks();
        panel.RunDelayed(0.5f, kept);
        TestScene.Run(0.4f);
        Assert.Equal(0, kept.Count);
        TestScene.Run(0.3f);
        Assert.Equal(1, kept.Count);
        Assert.Equal(0, dropped.Count);
    }
}
