/*
 * Plays a movie through the attached MediaPlayerCtrl, one step per MoveNext call, and lets a tap
 * stop it. The enumerator from PlayRoutine moves the object to the given origin, shows and tints
 * the player's renderer, hides a target object, starts playback and then yields once per frame.
 * Update clears isMoved on a short tap, which ends that loop. On exit the enumerator stops and
 * unloads the movie, hides the renderer, restores the position and shows the target again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public partial class DFMovieTextureAndroid : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so GetInstance returns the most recently awakened component.
    /// </summary>
    [NonSerialized]
    private static DFMovieTextureAndroid instance;

    public MediaPlayerCtrl media_player_;

    [NonSerialized]
    private static int canceledDistance = 10;

    private bool _clicking;

    private Vector2 lastMousePos;

    /// <summary>
    /// Set true when playback starts and cleared by a tap; the playback loop runs only while it is
    /// true.
    /// </summary>
    private bool isMoved;

    public static DFMovieTextureAndroid GetInstance()
    {
        return instance;
    }

    public virtual void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// While the button is held the position is refreshed every frame, so on release the distance
    /// is measured from the last held frame, not from the press.
    /// </summary>
    public virtual void Update()
    {
        if (Input.GetMouseButton(0))
        {
            _clicking = true;
            lastMousePos = Input.mousePosition;
            return;
        }

        if (_clicking)
        {
            Vector2 end = global::UnityEngine.Input.mousePosition;
            // A squared distance under 10, about 3.16 pixels, counts as a tap and stops any
            // playback in progress.
            if ((this.lastMousePos - end).sqrMagnitude < canceledDistance) this.isMoved = false;
            this._clicking = false;
        }
    }

    /// <summary>
    /// Returns a fresh enumerator holding copies of the arguments; each MoveNext call advances
    /// playback by one frame.
    /// </summary>
    public virtual IEnumerator PlayRoutine(
        string path, Vector2 origin, float duration, JApplication app, Color tint, bool loop, JObject target)
    {
        return new global::DFMovieTextureAndroid.PlaybackGenerator(path, origin, duration, app,
            tint, loop, target, this).GetEnumerator();
    }

    [Serializable]
    internal sealed partial class PlaybackGenerator : GenericGenerator<object>
    {
        internal string path;

        internal Vector2 origin;

        internal float duration;

        internal JApplication app;

        internal Color tint;

        internal bool loop;

        internal JObject target;

        internal DFMovieTextureAndroid owner;

        public PlaybackGenerator(string path, Vector2 origin, float duration, JApplication app, Color tint,
            bool loop, JObject target, DFMovieTextureAndroid owner)
        {
            this.path = path;
            this.origin = origin;
            this.duration = duration;
            this.app = app;
            this.tint = tint;
            this.loop = loop;
            this.target = target;
            this.owner = owner;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new PlaybackEnumerator(path, origin, duration, app, tint, loop, target, owner);
        }

        [Serializable]
        internal sealed partial class PlaybackEnumerator : GenericGeneratorEnumerator<object>
        {
            internal float elapsed;

            internal Renderer renderer;

            internal int frame;

            internal float time;

            internal int index;

            /// <summary>
            /// Local position before playback, restored on exit.
            /// </summary>
            internal Vector3 savedPosition;

            internal int step;

            internal Vector3 targetPosition;

            internal string path;

            internal Vector2 origin;

            internal float duration;

            internal JApplication app;

            internal Color tint;

            internal bool loop;

            internal JObject target;

            internal DFMovieTextureAndroid owner;

            public PlaybackEnumerator(string path, Vector2 origin, float duration, JApplication app, Color tint,
                bool loop, JObject target, DFMovieTextureAndroid owner)
            {
                this.path = path;
                this.origin = origin;
                this.duration = duration;
                this.app = app;
                this.tint = tint;
                this.loop = loop;
                this.target = target;
                this.owner = owner;
            }

            /// <summary>
            /// _state 2 resumes inside the per-frame check and _state 1 means finished. The first
            /// call runs setup and falls straight into the first frame check, so elapsed already
            /// includes one frame's deltaTime.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                renderer = owner.media_player_.GetComponent<Renderer>();
                savedPosition = owner.transform.localPosition;
                // Only x and y move; z is kept from the saved position.
                targetPosition = new Vector3(origin.x, origin.y, savedPosition.z);
                owner.transform.localPosition = targetPosition;
                if (renderer != null)
                {
                    renderer.enabled = true;
                    renderer.material.color = tint;
                }
                if (target != null)
                {
                    target.SetVisible(false);
                }
                // Set before Play, so a tap that arrives later can end the loop.
                owner.isMoved = true;
                owner.media_player_.m_bLoop = loop;
                owner.media_player_.Load(path);
                owner.media_player_.Play();
                elapsed = 0;
                frame = 0;
            resume2:
                elapsed += Time.deltaTime;
                frame += 1;
                // Continues while no tap has cleared isMoved and either loop is set or duration
                // has not yet elapsed. A duration of 3 at a steady 60 frames per second runs about
                // 180 frames; with loop set only a tap ends it, and without loop a duration of 0
                // or less ends on the first call.
                if (owner.isMoved && (loop || elapsed < duration))
                {
                    return YieldDefault(2);
                }
                owner.media_player_.Stop();
                owner.media_player_.UnLoad();
                if (renderer != null)
                {
                    renderer.enabled = false;
                }
                owner.transform.localPosition = savedPosition;
                if (target != null)
                {
                    target.SetVisible(true);
                }
                // Teardown reverses setup in the same call, and YieldDefault(1) makes any later
                // MoveNext return false.
                return YieldDefault(1);
            }
        }
    }
}
