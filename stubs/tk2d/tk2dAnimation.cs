// Stand-in for 2D Toolkit's (tk2d) sprite animation: clip libraries, the animator that plays a clip frame by
// frame on game time (Time.deltaTime in Update, times the clip fps and a time scaler), shows each frame's
// sprite, and calls AnimationCompleted when a non-looping clip has run its frames; and the legacy
// tk2dAnimatedSprite, a sprite that plays through an animator on its GameObject.
using System;
using UnityEngine;

/// <summary>
/// Each frame here holds only a collection and a sprite id; tk2d's frame also carries trigger event
/// data, which this stub leaves out.
/// </summary>
public class tk2dSpriteAnimationFrame
{
    public tk2dSpriteCollectionData spriteCollection;

    public int spriteId;
}

public class tk2dSpriteAnimationClip
{
    /// <summary>
    /// Only Loop, Once and Single exist in this stub. tk2d's clip wrap mode also has LoopSection,
    /// PingPong, RandomFrame and RandomLoop, which code written against tk2d cannot select here.
    /// </summary>
    public enum WrapMode
    {
        Loop,
        Once,
        Single
    }

    public string name;

    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

    public float fps = 30f;

    public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        int id = GetClipIdByName(name);
        return id < 0 ? null : clips[id];
    }

    public int GetClipIdByName(string name)
    {
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i] != null && clips[i].name == name)
            {
                return i;
            }
        }
        return -1;
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library;

    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    private tk2dSpriteAnimationClip currentClip;

    private float clipTime;

    private float clipFps = -1f;

    private float timeScaler = 1f;

    private int currentFrame;

    private bool playing;

    public tk2dSpriteAnimationClip CurrentClip
    {
        get { return currentClip; }
    }

    public int CurrentFrame
    {
        get { return currentFrame; }
    }

    // The fps the current clip plays at (its own unless overridden; a new clip resets the override).
    public float ClipFps
    {
        get { return clipFps > 0f ? clipFps : (currentClip != null ? currentClip.fps : 0f); }
        set { clipFps = value; }
    }

    public tk2dBaseSprite Sprite
    {
        get { return GetComponent<tk2dBaseSprite>(); }
    }

    public void SetTimeScaler(float scaler)
    {
        timeScaler = scaler;
    }

    // Plays the current clip again, or the library's first clip when none has been played.
    public void Play()
    {
        tk2dSpriteAnimationClip clip = currentClip;
        if (clip == null && Library != null && Library.clips.Length > 0)
        {
            clip = Library.clips[0];
        }
        PlayFromFrame(clip, 0);
    }

    public void Play(string name)
    {
        PlayFromFrame(name, 0);
    }

    public void PlayFromFrame(int frame)
    {
        PlayFromFrame(currentClip, frame);
    }

    public void PlayFromFrame(string name, int frame)
    {
        PlayFromFrame(Library == null ? null : Library.GetClipByName(name), frame);
    }

    public void PlayFromFrame(tk2dSpriteAnimationClip clip, int frame)
    {
        if (clip == null)
        {
            return;
        }
        if (clip != currentClip)
        {
            clipFps = -1f;
        }
        currentClip = clip;
        int count = clip.frames.Length;
        currentFrame = count == 0 ? 0 : Math.Max(0, Math.Min(frame, count - 1));
        float fps = ClipFps;
        clipTime = fps > 0f ? currentFrame / fps : 0f;
        playing = true;
        ShowFrame();
        if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single)
        {
            playing = false;
        }
    }

    public void Stop()
    {
        playing = false;
    }

    /// <summary>
    /// This stub only advances frames and calls AnimationCompleted. tk2d also raises
    /// AnimationEventTriggered when a frame marked with a trigger is reached, and that event never
    /// fires here.
    /// </summary>
    public void Update()
    {
        if (!playing || currentClip == null)
        {
            return;
        }
        clipTime += Time.deltaTime * timeScaler;
        int count = currentClip.frames.Length;
        int frame = (int)(clipTime * ClipFps);
        if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
        {
            if (count > 0)
            {
                currentFrame = frame % count;
                ShowFrame();
            }
            return;
        }
        if (frame < count)
        {
            currentFrame = frame;
            ShowFrame();
            return;
        }
        currentFrame = Math.Max(0, count - 1);
        ShowFrame();
        playing = false;
        if (AnimationCompleted != null)
        {
            AnimationCompleted(this, currentClip);
        }
    }

    private void ShowFrame()
    {
        if (currentFrame >= currentClip.frames.Length)
        {
            return;
        }
        tk2dSpriteAnimationFrame f = currentClip.frames[currentFrame];
        tk2dBaseSprite sprite = Sprite;
        if (f != null && sprite != null && f.spriteCollection != null)
        {
            sprite.SetSprite(f.spriteCollection, f.spriteId);
        }
    }
}

[RequireComponent(typeof(tk2dSpriteAnimator))]
public class tk2dAnimatedSprite : tk2dSprite
{
    public tk2dSpriteAnimator Animator
    {
        get
        {
            tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
            if (animator == null)
            {
                animator = gameObject.AddComponent<tk2dSpriteAnimator>();
            }
            return animator;
        }
    }

    public tk2dSpriteAnimation Library
    {
        get { return Animator.Library; }
        set { Animator.Library = value; }
    }

    public float ClipFps
    {
        get { return Animator.ClipFps; }
        set { Animator.ClipFps = value; }
    }

    public int GetClipIdByName(string name)
    {
        return Library == null ? -1 : Library.GetClipIdByName(name);
    }

    public void SetTimeScaler(float scaler)
    {
        Animator.SetTimeScaler(scaler);
    }

    public void Play()
    {
        Animator.Play();
    }

    public void Play(string name)
    {
        Animator.Play(name);
    }

    public void PlayFromFrame(int frame)
    {
        Animator.PlayFromFrame(frame);
    }

    public void PlayFromFrame(string name, int frame)
    {
        Animator.PlayFromFrame(name, frame);
    }

    public void Stop()
    {
        Animator.Stop();
    }
}
