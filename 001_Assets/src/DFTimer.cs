/*
 * Drives a countdown display built from eight child digit sprites and a decimal-point sprite.
 * OnInitialize looks the sprites up. StartTimer loads the starting seconds and a callback. OnTick
 * then keeps forced updates on, redraws the value through SetTime and subtracts elapsed time until
 * the value reaches zero; at that point it shows 0.00 and fires the callback once. Pause and
 * Resume only flip the flag that OnTick checks first, and both clear the stored timestamp so the
 * next tick measures from a fresh frame delta. ShowMilliseconds is a separate, variable-width
 * layout that splits a millisecond count into minutes, seconds and sub-second digits.
 */
using System;
using Core;
using UnityEngine;

/// <summary>
/// 倒计时器（显示秒 精确到百分位秒）.
/// </summary>
[Serializable]
public class DFTimer : JObject {
  /// <summary>
  /// Eight slots filled from children q0 to q7. The layout code positions only slots 4 to 7, while
  /// SetTime still recolors all eight.
  /// </summary>
  private JSprite[] numberSprite_; ///< 数字贴图.
  private JSprite pointSprite_; ///< 小数点贴图.
  private bool play_; ///< 计时器播放/暂停.
  /// <summary>
  /// When true, OnTick returns before doing anything, so both the counter and the display freeze.
  /// Pause sets it; Resume and StartTimer clear it.
  /// </summary>
  private bool isCountDown_;
  private float timeNow_; ///< 当前显示的时间.
  /// <summary>
  /// Called with an empty argument array on the first tick where timeNow_ is at or below zero.
  /// play_ is cleared in the same step, so it fires once per StartTimer.
  /// </summary>
  private Boo.Lang.ICallable callBack_;
  /// <summary>
  /// Unscaled time recorded at the end of the last counting tick, or -1 when there is none yet. A
  /// negative value makes OnTick fall back to Time.unscaledDeltaTime.
  /// </summary>
  private float nowTimes_;

  public DFTimer() {
    nowTimes_ = -1.0f;
  }
  
  public override void OnInitialize() {
    numberSprite_ = new JSprite[8];
    // 申请数字贴图.
    for (int i = 0; i < numberSprite_.Length; ++i) {
      numberSprite_[i] = (JSprite)FindChild("q" + i);
    }
    // 申请点贴图.
    pointSprite_ = (JSprite)FindChild("point");
  }

  /// <summary>
  /// Turns on forced updates so OnTick keeps running, and draws the first frame at once: yellow
  /// when sec is under 5, white otherwise. Resetting nowTimes_ makes the first decrement use the
  /// frame delta rather than a stale timestamp.
  /// </summary>
  public virtual void StartTimer(int sec, Boo.Lang.ICallable value) {
    timeNow_ = sec;
    play_ = true;
    isCountDown_ = false;
    SetForcedUpdate(true);
    UnityEngine.Color count = new UnityEngine.Color(1.0f, 1.0f, 1.0f);
    if (sec < 5) {
      count = new UnityEngine.Color(1.0f, 1.0f, 0.0f);
    }
    SetTime(sec, 0, count);
    callBack_ = value;
    nowTimes_ = -1.0f;
  }
  

  public virtual void Resume() {
    isCountDown_ = false;
    nowTimes_ = -1.0f;
  }
  /// <summary>
  /// Pausing keeps forced updates on; OnTick simply returns early until Resume clears the flag.
  /// </summary>
  public virtual void Pause() {
    isCountDown_ = true;
    nowTimes_ = -1.0f;
  }
  
  public virtual void ShowMilliseconds(int second, UnityEngine.Color color) {
    play_ = true;
    // The input is a count of milliseconds, capped at 3600000. Example: 75432 gives minute 1,
    // msecond 15, digit 43 and msdigit 2.
    if (second > 3600000) {
      second = 3600000;
    }
    // 分，秒，毫秒
		
    int minute = second / (0x000003e8 * 0x0000003c);
    // msecond is whole seconds within the minute (0 to 59) and digit is hundredths (0 to 99), so
    // both can produce sprite names with two digits after the q.
    int msecond = (second % (0x000003e8 * 0x0000003c)) / 0x000003e8;
    int digit = (second % 0x000003e8) / 0x0000000a;
    int msdigit = second % 0x0000000a;
    bool msdigit_en  = numberSprite_[6].SetSprite5("q" + msdigit);
    bool digit_en    = numberSprite_[7].SetSprite5("q" + digit);
    bool msecond_en  = numberSprite_[4].SetSprite5("q" + msecond);
    numberSprite_[5].SetSprite5("q" + minute);
    pointSprite_.SetSprite5("point");

    // Each cell is 15 wide and the spacing is zero. sp is the width of the whole row, and each
    // cell goes at -sp/2 plus a running total that starts at half a cell, so the offsets are cell
    // centers.
    UnityEngine.Vector2 size = new UnityEngine.Vector2(15, 22);
    float space = 0.0f;
    float sp;
    float total = ((float)size.x / 2.0f);
    // The row shrinks as leading fields become zero: four number cells with minutes, then three,
    // two, or only slot 6, and unused slots are hidden. Example with a point width w and minutes
    // present: sp = 120 + w, and slot 6 sits at 7.5 - (60 + w/2).
    if (minute > 0) {
      sp = size.x * 8.0f + pointSprite_.GetDimensions().x + space * 7.0f;
      numberSprite_[6].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total, 1));
      numberSprite_[6].SetVisible(true);
      numberSprite_[6].SetColor(color);
      total += size.x + space;
      numberSprite_[7].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total, 1));
      numberSprite_[7].SetVisible(true);
      numberSprite_[7].SetColor(color);
      total += size.x + space;
      numberSprite_[4].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total, 1));
      numberSprite_[4].SetVisible(true);
      numberSprite_[4].SetColor(color);
      total += size.x + space;
      numberSprite_[5].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total, 1));
      numberSprite_[5].SetVisible(true);
      numberSprite_[5].SetColor(color);
      total += size.x + space;
      // The point is placed after the last visible cell, pulled back by 23 and centered on its own
      // width.
      pointSprite_.SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total - 23 + pointSprite_.GetDimensions().x / 2.0f, 1));
      pointSprite_.SetColor(color);
      pointSprite_.SetVisible(true);
    }
    else if (msecond > 0) {
      sp = size.x * 7.0f + pointSprite_.GetDimensions().x + space * 6.0f;
      numberSprite_[6].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total, 1));
      numberSprite_[6].SetVisible(true);
      numberSprite_[6].SetColor(color);
      total += size.x + space;
      numberSprite_[7].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total, 1));
      numberSprite_[7].SetVisible(true);
      numberSprite_[7].SetColor(color);
      total += size.x + space;
      numberSprite_[4].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total, 1));
      numberSprite_[4].SetVisible(true);
      numberSprite_[4].SetColor(color);
      total += size.x + space;
      numberSprite_[5].SetVisible(false);
      pointSprite_.SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total - 23 + pointSprite_.GetDimensions().x / 2.0f, 1));
      pointSprite_.SetColor(color);
      pointSprite_.SetVisible(true);
    }
    else if (digit > 0) {
      sp = size.x * 6.0f + pointSprite_.GetDimensions().x + space * 5.0f;
      numberSprite_[6].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total, 1));
      numberSprite_[6].SetVisible(true);
      numberSprite_[6].SetColor(color);
      total += size.x + space;
      numberSprite_[7].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total, 1));
      numberSprite_[7].SetVisible(true);
      numberSprite_[7].SetColor(color);
      total += size.x + space;
      numberSprite_[4].SetVisible(false);
      numberSprite_[5].SetVisible(false);
      pointSprite_.SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total - 23 + pointSprite_.GetDimensions().x / 2.0f, 1));
      pointSprite_.SetColor(color);
      pointSprite_.SetVisible(true);
    }
    else {
      sp = size.x * 5.0f + pointSprite_.GetDimensions().x + space * 4.0f;
      numberSprite_[6].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total, 1));
      numberSprite_[6].SetVisible(true);
      numberSprite_[6].SetColor(color);
      total += size.x + space;
      numberSprite_[7].SetVisible(false);
      numberSprite_[4].SetVisible(false);
      numberSprite_[5].SetVisible(false);
      pointSprite_.SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2.0f + total - 23 + pointSprite_.GetDimensions().x / 2.0f, 1));
      pointSprite_.SetColor(color);
      pointSprite_.SetVisible(true);
    }
  }

  // 设置时间显示（秒.百分秒）.
  public virtual void SetTime(int sec, int msec, UnityEngine.Color color) {
    // Both values are clamped to 0..3600000 and then split into tens and units with /10 and %10.
    // Example: sec 12 and msec 34 lay out as q1 q2 . q3 q4.
    if (sec > 3600000) {
      sec = 3600000;
    }
    if (msec > 3600000) {
      msec = 3600000;
    }
    if (sec < 0) {
      sec = 0;
    }
    if (msec < 0) {
      msec = 0;
    }

    int msecond_1x = sec /10;
    int msecond_1  = sec % 10;
    int minute_2x   = msec /10;
    int minute_2   = msec % 10;
    bool msecond_1x_en  = numberSprite_[6].SetSprite5("q" + msecond_1x);
    bool msecond_1_en  = numberSprite_[7].SetSprite5("q" + msecond_1);
    bool minute_2x_en    = numberSprite_[4].SetSprite5("q" + minute_2x);
    bool minute_2_en    = numberSprite_[5].SetSprite5("q" + minute_2);
    pointSprite_.SetSprite5("point");
    numberSprite_[6].SetVisible(true);
    numberSprite_[7].SetVisible(true);
    numberSprite_[4].SetVisible(true);
    numberSprite_[5].SetVisible(true);
    pointSprite_.SetVisible(true);

    UnityEngine.Vector2 size = new UnityEngine.Vector2(15, 22);
    float space = 0.0f;
    // sp covers five 15-wide cells (75), with the point taking a full cell here. The offsets come
    // out as -30, -15, 0 for the point, then 15 and 30.
    float sp = size.x * 5.0f + space * 4.0f;
    float total = ((float)size.x / 2);
    numberSprite_[6].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2 + total, 1));
    total += size.x + space;
    numberSprite_[7].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2 + total, 1));
    total += size.x + space;
    pointSprite_.SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2 + total, 1));
    total += size.x + space;
    numberSprite_[4].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2 + total, 1));
    total += size.x + space;
    numberSprite_[5].SetPosition(new UnityEngine.Vector4(0, 0, -sp / 2 + total, 1));
    total += size.x + space;

    // Colors all eight slots, including 0 to 3, which no layout here positions.
    for (int i = 0; i < numberSprite_.Length; ++i) {
      numberSprite_[i].SetColor(color);
    }
    pointSprite_.SetColor(color);
  }

  /// @copydoc JObject::OnTick
  public override void OnTick(float delta) {
    if (isCountDown_) {
      return;
    }

    // Once play_ is false, every tick switches forced updates off again.
    if (play_) {
      // 倒计时.
      if (timeNow_ <= 0.0f) {
        // 显示0.0.
        SetTime(0, 0, new UnityEngine.Color(1.0f, 1.0f, 1.0f));
        play_ = false;
        if (callBack_ != null) {
          callBack_.Call(new object[0]);
        }
      } else {
        // Example: timeNow_ 3.456 shows sec 3 and msec (int)345.6 % 100 = 45, in yellow because
        // the value is at most 5. The value is drawn before the subtraction, so the display trails
        // the counter by one tick.
        int sec = (int)timeNow_;
        int msec = (int)(timeNow_ * 100.0f);
        msec = msec % 100;
        if (timeNow_ <= 5.0f) {
          SetTime(sec, msec, new UnityEngine.Color(1.0f, 1.0f, 0.0f));
        } else {
          SetTime(sec, msec, new UnityEngine.Color(1.0f, 1.0f, 1.0f));
        }

        // By default, elapsed time comes from the unscaled clock. It is the gap since nowTimes_
        // when a timestamp exists, otherwise this frame's unscaled delta.
        float dt = UnityEngine.Time.unscaledDeltaTime; 
        if (nowTimes_ >= 0.0f)
        {
          dt = UnityEngine.Time.unscaledTime - nowTimes_;
        }
        
        // When the game config's isCount() is true, the delta passed to OnTick is used instead of
        // the unscaled measurement.
        if (GameConfig.gameInstance().isCount())
        {
          timeNow_ -= delta;
        }
        else
          timeNow_ -= dt;

        nowTimes_ = UnityEngine.Time.unscaledTime;
      }
    }
    else
      SetForcedUpdate(false);
  }
}
