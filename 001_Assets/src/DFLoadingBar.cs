/*
 * Shows a countdown between startDate_ and endDate_. While is_running_ matches a bxn flag, each
 * tick scales the front bar's x to the elapsed fraction and writes a time label. When DateTime.Now
 * reaches endDate_, it calls the stored callback and stops running. SetRange sets the window, and
 * all timing reads the local clock through DateTime.Now.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Core;

[Serializable]
public partial class DFLoadingBar : JObject
{
	private JSlicedSprite frontBar;

	private JSlicedSprite background;

	private JDynamicText timeText;

	public DateTime startDate_;

	public DateTime endDate_;

	public bool is_running_;

	private Boo.Lang.ICallable callback;

	/// <summary>
	/// With MinValue and MaxValue, DateTime.Now is always before endDate_, so an unconfigured bar
	/// never finishes and never fires its callback.
	/// </summary>
	public DFLoadingBar()
	{
		startDate_ = DateTime.MinValue;
		endDate_ = DateTime.MaxValue;
	}

	public override void OnInitialize()
	{
		frontBar = (JSlicedSprite)FindChild(SecondaryResourceLoader.bxs(159407));
		background = (JSlicedSprite)FindChild(SecondaryResourceLoader.bxs(14414));
		timeText = (JDynamicText)FindChild(SecondaryResourceLoader.bxs(9791));
		((JObject)this).SetForcedUpdate(EmbeddedResourceLoader.bxn(126155) != 0);
	}

	public override void OnTick(float deltaTime)
	{
		if ((is_running_ ? 1 : 0) == EmbeddedResourceLoader.bxn(126159))
		{
			UpdateBar();
			UpdateLabel();
			if ((__n4abbcf712518378241c37430() ? 1 : 0) == EmbeddedResourceLoader.bxn(126163))
			{
				if (callback != null)
				{
					// The callback gets an object array sized by bxn and its result is discarded.
					// StopRunning then follows, so the next tick skips the whole block and the
					// callback runs once per start.
					object obj = callback.Call(new object[EmbeddedResourceLoader.bxn(126167)]);
				}
				StopRunning();
			}
		}
	}

	public virtual bool __n4abbcf712518378241c37430()
	{
		// True once the current time is at or past endDate_; equality counts as finished.
		return !(DateTime.Now < endDate_);
	}

	public virtual void StartRunning()
	{
		is_running_ = (EmbeddedResourceLoader.bxn(126171) != 0);
	}

	public virtual void StopRunning()
	{
		is_running_ = (EmbeddedResourceLoader.bxn(126175) != 0);
	}

	public virtual void UpdateBar()
	{
		// If the window has zero length and the elapsed time is not negative, the first branch is
		// taken, so the division below is never reached with a zero divisor.
		double totalSeconds = (endDate_ - startDate_).TotalSeconds;
		double elapsedSeconds = (DateTime.Now - startDate_).TotalSeconds;
		Vector4 size = frontBar.GetSize();
		double num;
		if (!(elapsedSeconds < totalSeconds))
		{
			num = EmbeddedResourceLoader.bxn(126183);
		}
		else if (!(elapsedSeconds > EmbeddedResourceLoader.bxn(126187)))
		{
			num = EmbeddedResourceLoader.bxn(126191);
		}
		else
		{
			// Linear fraction of the window: 30 s into a 120 s window gives 0.25.
			num = elapsedSeconds / totalSeconds;
		}
		// localScale returns a struct copy, so the changed copy must be assigned back to the
		// transform for the new x to take effect.
		Vector3 scale = ((Component)frontBar).transform.localScale;
		scale.x = (float)num;
		((Component)frontBar).transform.localScale = scale;
	}

	public virtual void UpdateLabel()
	{
		TimeSpan timeSpan = endDate_ - startDate_;
		TimeSpan timeSpan2 = DateTime.Now - startDate_;
		TimeSpan timeSpan3 = endDate_ - DateTime.Now;
		string text = string.Empty;
		// The branches mirror UpdateBar: a finished label, the full window length before any time
		// has passed, and otherwise the remaining time.
		if (timeSpan2 >= timeSpan)
		{
			text = string.Format(SecondaryResourceLoader.bxs(159414), EmbeddedResourceLoader.bxn(126195), EmbeddedResourceLoader.bxn(126199), EmbeddedResourceLoader.bxn(126203));
		}
		else if (timeSpan2 <= new TimeSpan(EmbeddedResourceLoader.bxn(126207)))
		{
			// TimeSpan.Hours is only the hour component (0–23), so any whole days in the window
			// are left out of this label.
			text = string.Format(SecondaryResourceLoader.bxs(159414), timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		}
		else
		{
			string format = SecondaryResourceLoader.bxs(159455);
			object[] array = new object[EmbeddedResourceLoader.bxn(126211)];
			array[EmbeddedResourceLoader.bxn(126215)] = timeSpan3.Hours;
			array[EmbeddedResourceLoader.bxn(126219)] = timeSpan3.Minutes;
			array[EmbeddedResourceLoader.bxn(126223)] = timeSpan3.Seconds;
			// Days go in a separate slot because Hours drops them: 1 day 2 h 3 m 4 s remaining
			// gives Days 1 and Hours 2.
			int num = EmbeddedResourceLoader.bxn(126227);
			array[num] = ((timeSpan3.Days == 0) ? string.Empty : RuntimeServices.op_Addition((object)timeSpan3.Days, SecondaryResourceLoader.bxs(159508)));
			text = string.Format(format, array);
		}
		timeText.SetText(text);
	}

	public virtual void SetRange(DateTime start, DateTime end)
	{
		startDate_ = start;
		endDate_ = end;
	}

	public virtual void SetRange(DateTime start, int seconds)
	{
		if (RuntimeServices.EqualityOperator(start, null))
		{
			Debug.LogError(SecondaryResourceLoader.bxs(159511));
		}
		startDate_ = start;
		// Negative seconds give an end before the start, which makes the bar finish on the next
		// tick.
		endDate_ = start.AddSeconds((double)seconds);
	}

	public virtual void SetRange(int startYear, int startMonth, int startDay, int startHour, int startMinute, int startSecond, int endYear, int endMonth, int endDay, int endHour, int endMinute, int endSecond)
	{
		// The DateTime constructor throws ArgumentOutOfRangeException for invalid parts, such as
		// month 13.
		SetRange(new DateTime(startYear, startMonth, startDay, startHour, startMinute, startSecond), new DateTime(endYear, endMonth, endDay, endHour, endMinute, endSecond));
	}

	public override void SetCallback(Boo.Lang.ICallable onFinished)
	{
		callback = onFinished;
	}
}
