// Stand-in for MediaPlayerCtrl (the Easy Movie Texture plug-in that plays a video onto a material on
// Android). There is no video decoder here: Load() makes the player READY; Play() runs the movie as one
// of zero length, so on the next Update it reaches END and calls OnEnd (and starts again when m_bLoop).
using System;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE
    {
        NOT_READY,
        READY,
        END,
        PLAYING,
        PAUSED,
        STOPPED,
        ERROR
    }

    public delegate void VideoEvent();

    public string m_strFileName;

    public bool m_bLoop;

    public VideoEvent OnReady;

    public VideoEvent OnEnd;

    private MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;

    public void Load(string fileName)
    {
        m_strFileName = fileName;
        state = string.IsNullOrEmpty(fileName) ? MEDIAPLAYER_STATE.ERROR : MEDIAPLAYER_STATE.READY;
        if (state == MEDIAPLAYER_STATE.READY && OnReady != null)
        {
            OnReady();
        }
    }

    public void Play()
    {
        if (state != MEDIAPLAYER_STATE.NOT_READY && state != MEDIAPLAYER_STATE.ERROR)
        {
            state = MEDIAPLAYER_STATE.PLAYING;
        }
    }

    public void Stop()
    {
        if (state == MEDIAPLAYER_STATE.PLAYING || state == MEDIAPLAYER_STATE.PAUSED)
        {
            state = MEDIAPLAYER_STATE.STOPPED;
        }
    }

    public void UnLoad()
    {
        m_strFileName = null;
        state = MEDIAPLAYER_STATE.NOT_READY;
    }

    public void Update()
    {
        if (state != MEDIAPLAYER_STATE.PLAYING)
        {
            return;
        }
        state = m_bLoop ? MEDIAPLAYER_STATE.PLAYING : MEDIAPLAYER_STATE.END;
        if (OnEnd != null)
        {
            OnEnd();
        }
    }
}
