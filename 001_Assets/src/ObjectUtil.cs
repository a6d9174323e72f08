/*
 * Answers small UI and device questions for the screens and forwards a few actions to the host:
 * whether a button takes a tap given the overlay's open popup, whether the guided tutorial runs,
 * whether a network interface is up, and the screen size. It also keeps the display awake and
 * passes fades to the JApplication component on the main camera, which it looks up again on every
 * call.
 */
using System;
using UnityEngine;

// Helpers over the UI objects and the host that the screens share.
public static class ObjectUtil
{
	// an object that takes a tap now: there, switched on and shown, and not under a popup that the overlay holds open
	// (the overlay's dim layer lies over the screen and takes the taps; the overlay's own objects stay tappable)
	public static bool __n7cb7c4547cf2653590d7a9ac(JObject obj)
	{
		DFOverlay overlay = DFOverlay.GetInstance();
		return obj != null && obj.IsActiveAndVisible() && (overlay == null || !overlay.HasSteps() || obj.transform.IsChildOf(overlay.transform));
	}

	/// <summary>
	/// IsClickable and IsValid run the same test, so a button always passes or fails both together.
	/// </summary>
	public static bool IsClickable(DFButton2 button) { return __n7cb7c4547cf2653590d7a9ac(button); }

	public static bool IsValid(DFButton2 button) { return __n7cb7c4547cf2653590d7a9ac(button); }

	/// <summary>
	/// Checks only the button's own visibility, so a button under the overlay's dim layer still
	/// counts as visible here.
	/// </summary>
	public static bool IsVisible(DFButton2 button) { return button != null && button.IsVisible(); }

	public static bool IsOnline()
	{
		// True when any network interface is up, which says nothing about whether a server
		// answers.
		return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
	}

	// the guided UI tutorial is running: the screens skip their reveals and link animations (the result panel shows its
	// rewards at once, the skill tree its nodes still) so that the tutorial's focus lands on settled items
	public static bool __n68aa2e2ee5dff96e3355e6c7()
	{
		return DFUITutorial.GetInstance() != null && !string.IsNullOrEmpty(DFUITutorial.GetInstance().GetTitle());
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
		// With no main camera, or none carrying JApplication, this returns null and both FadeOut
		// overloads do nothing.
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
