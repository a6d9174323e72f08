using System;
using UnityEngine;

// Helpers over the UI objects and the host that the screens share.
public static class ObjectUtil
{
	// an object that takes a tap now: there, switched on and shown
	public static bool __n7cb7c4547cf2653590d7a9ac(JObject obj)
	{
		return obj != null && obj.IsActiveAndVisible();
	}

	public static bool IsClickable(DFButton2 button) { return __n7cb7c4547cf2653590d7a9ac(button); }

	public static bool IsValid(DFButton2 button) { return __n7cb7c4547cf2653590d7a9ac(button); }

	public static bool IsVisible(DFButton2 button) { return button != null && button.IsVisible(); }

	public static bool IsOnline()
	{
		return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
	}

	// a slow device: animations are skipped
	public static bool __n68aa2e2ee5dff96e3355e6c7()
	{
		return SystemInfo.processorCount <= 1;
	}

	// keeps the screen on while the game runs
	public static void __n36a9e7f1c95b82ffb99743e0()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	// the size of the screen
	public static Vector2 __n01ba4719c80b6fe911b091a7()
	{
		return new Vector2(Screen.width, Screen.height);
	}

	private static JApplication Application()
	{
		return Camera.main == null ? null : Camera.main.GetComponent<JApplication>();
	}

	// fades the whole screen to black (or to a colour) over a time
	public static void FadeOut(float duration)
	{
		JApplication app = Application();
		if (app != null)
		{
			app.FadeTo(duration);
		}
	}

	public static void FadeOut(float duration, Color color)
	{
		JApplication app = Application();
		if (app != null)
		{
			app.StartFade(duration, color);
		}
	}
}
