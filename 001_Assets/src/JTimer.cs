/*
 * Counts down to an end time. Each tick measures the time left against DateTime.Now and formats it
 * as hours:minutes:seconds or minutes:seconds. The result is shown through the string code when
 * one is set, or as plain text otherwise. The callback receives the seconds component each tick,
 * or 0 once time is up. SetEndTime turns forced updating on and Reset turns it off.
 */
using UnityEngine;
using System;
using Boo.Lang;
[System.Serializable]
public class JTimer : JDynamicText
{
	public bool use_hours_ = true ;

	ICallable timeup_callback_ ;
	DateTime date_time_ ;

	public virtual void SetEndTime(DateTime time)
	{
		date_time_ = time ;
		if (IsActiveAndVisible()) OnTick(0f) ;
		SetForcedUpdate(true) ;
	}

	public virtual void Reset()
	{
		SetForcedUpdate(false) ;
	}

	public virtual void SetTimeoutCallback(ICallable callback)
	{
		timeup_callback_ = callback ;
	}

	public override void OnTick(float delta)
	{
		TimeSpan time_span = date_time_ - DateTime.Now ;
		string text ;
		if (date_time_ < DateTime.Now)
		{
			// 시간초과
			time_span = DateTime.Now - DateTime.Now ;
			SetForcedUpdate(true) ;
			if (timeup_callback_ != null) timeup_callback_.Call(new object[] { 0, false }) ;
		}
		else if (timeup_callback_ != null) timeup_callback_.Call(new object[] { time_span.Seconds, false }) ;
		// Days fold into hours, so 1 day 2 h 3 min 4 s shows as 26:03:04.
		if (use_hours_) text = string.Format("{0:00}:{1:00}:{2:00}", time_span.Hours+time_span.Days*24, time_span.Minutes, time_span.Seconds) ;
		else text = string.Format("{0:00}:{1:00}", time_span.Minutes, time_span.Seconds) ;
		if (GetStringCode() != null && GetStringCode().Length > 0) SetStringCode(GetStringCode(), new string[] { text }) ;
		else SetText(text) ;
	}

	/// <summary>
	/// All five setters store the same single callback, so the last call wins.
	/// </summary>
	public override void SetCallback(ICallable callback) { SetTimeoutCallback(callback) ; }
	public virtual void SetOnFinished(ICallable callback) { SetTimeoutCallback(callback) ; }
	public virtual void SetTickCallback(ICallable callback) { SetTimeoutCallback(callback) ; }
	public virtual void setOnTimerFinish(ICallable callback) { SetTimeoutCallback(callback) ; }
	public virtual void __n1d88e9361d2516fcec3294ae(ICallable callback) { SetTimeoutCallback(callback) ; }
}
