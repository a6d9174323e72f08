/*
 * Lazily creates one shared DFGA and forwards screen and event calls to
 * ScreenTracker.GetInstance(). The tracker is looked up again on every call, so a tracker that
 * appears or disappears later takes effect at once.
 */
using System;
using UnityEngine;

// The game's analytics wrapper: screens and events go to the scene's ScreenTracker, which logs them
// to Google Analytics (GoogleAnalyticsV3). Without a tracker (no analytics object in the scene) they are
// written to the log only.
[Serializable]
public class DFGA
{
	[NonSerialized]
	private static DFGA instance;

	public static DFGA GetInstance()
	{
		if (instance == null)
		{
			instance = new DFGA();
		}
		return instance;
	}

	public virtual void PushScreen(string screen)
	{
		if (ScreenTracker.GetInstance() != null)
		{
			ScreenTracker.GetInstance().PushScreen(screen);
		}
		else
		{
			Debug.Log("DFGA: screen " + screen);
		}
	}

	/// <summary>
	/// Without a tracker, PopScreen does nothing at all, while PushScreen and SendEvent fall back
	/// to Debug.Log.
	/// </summary>
	public virtual void PopScreen()
	{
		if (ScreenTracker.GetInstance() != null)
		{
			ScreenTracker.GetInstance().PopScreen();
		}
	}

	public virtual void SendEvent(string category, string action, string label, long value)
	{
		if (ScreenTracker.GetInstance() != null)
		{
			ScreenTracker.GetInstance().SendEvent(category, action, label, value);
		}
		else
		{
			Debug.Log("DFGA: event " + category + "/" + action + "/" + label + "/" + value);
		}
	}
}
