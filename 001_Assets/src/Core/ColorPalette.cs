/*
 * Tween steps that move or fade a target by writing its offset or alpha on each update. Each class
 * captures a starting offset, either on attach or on its first update. It turns time into a
 * progress value through Progress and applies a change relative to that start. OnFinish, where
 * present, jumps straight to the end state. ColorPalette reads a three-character code to choose
 * between fading and sliding to or from a screen edge, and it also holds shared static tint and
 * opacity values.
 */
using UnityEngine;

namespace Core {
  [System.Serializable]
  public sealed class TextOffsetData : TweenBase {
    private JText text;
    private Vector3 origin;
    private float distance;
    public TextOffsetData(float distance) => this.distance = distance;

    protected override void OnAttach() {
      text = target as JText;
      // Only x and y of this captured offset are used later, and y rises from here by distance
      // times progress.
      origin = target.offset3;
    }

    public override void OnUpdate(float time, float dt) {
      float progress = Progress(time, GetLifetime());
      target.SetOffset(new Vector2(origin.x, origin.y + distance * progress));
      // The negated test is true only when GetLifetime() is not positive (zero, negative or NaN),
      // so only then does this update call Complete.
      if (!(GetLifetime() > 0)) Complete();
    }
  }

  [System.Serializable]
  public sealed class PositionPairData : TweenBase {
    private Vector3 startPosition;
    private Vector3 currentPosition;
    private Vector3 from;
    private Vector3 to;
    private float duration;
    private bool started;
    private JSprite sprite;
    public PositionPairData(Vector3 from, Vector3 to, float duration) {
      this.from = from;
      this.to = to;
      this.duration = duration;
    }

    protected override void OnAttach() {
      sprite = target as JSprite;
      started = false;
    }

    public override void OnUpdate(float time, float dt) {
      // The start is taken on the first update rather than in OnAttach, so an offset set between
      // attach and the first tick becomes the base.
      if (!started) {
        started = true;
        startPosition = target.offset3;
      }
      float progress = Progress(time, duration);
      // The lerp is added to the start, so from and to act as relative offsets. With from (0,0,0),
      // to (10,0,0) and progress 0.5, the target sits at start plus (5,0,0).
      currentPosition = startPosition + Vector3.Lerp(from, to, progress);
      target.SetOffset(currentPosition);
      if (!(progress < 1)) Complete();
    }

    protected override void OnFinish() {
      // When the tween finishes before any update, the current offset becomes the start, so the
      // end is still start plus to.
      if (!started) startPosition = target.offset3;
      currentPosition = startPosition + to;
      target.SetOffset(currentPosition);
    }
  }

  [System.Serializable]
  public sealed class TimingState : TweenBase {
    private float offset;
    private float duration;
    private float delay;
    private bool running;
    private float elapsed;
    private bool initialized;
    public TimingState(float duration, float delay) {
      if (! initialized) initialized = EmbeddedResourceLoader.bxn(6413) != 0;
      this.duration = duration;
      this.delay = delay;
      offset = EmbeddedResourceLoader.bxn(6417);
    }

    public TimingState(float offset, float duration, float delay) {
      if (! initialized) initialized = EmbeddedResourceLoader.bxn(6421) != 0;
      this.duration = duration;
      this.offset = offset;
      this.delay = delay;
    }

    public void SetProgress(float progress) {
      // Moves the timeline directly. With delay 0.2, duration 1 and progress 0.5, elapsed becomes
      // 0.7. Progress is clamped for elapsed, but running uses the raw value.
      elapsed = delay + Mathf.Clamp01(progress) * duration;
      running = progress > 0;
    }

    protected override void OnAttach() {
      // A positive SetProgress before attach has set running, so the chosen elapsed time survives
      // attach instead of restarting at zero.
      if (!running) elapsed = 0;
    }

    public override void OnUpdate(float time, float dt) {
      elapsed += dt;
      // While the delay lasts, the full offset is held, so the target starts displaced.
      if (elapsed < delay) {
        ApplyOffset(offset);
        return;
      }
      running = true;
      float progress = Progress(elapsed - delay, duration);
      // Quadratic ease to zero. With offset 20 and progress 0.5, y is 20 × (1 − 0.25) = 15. At
      // progress 1 it is 0.
      ApplyOffset(offset * (1 - progress * progress));
      if (!(progress < 1)) {
        running = false;
        Complete();
        if (!__n36a9e7f1c95b82ffb99743e0()) elapsed = 0;
      }
    }

    protected override void OnFinish() {
      running = false;
      ApplyOffset(0);
    }

    private void ApplyOffset(float y) {
      // Converting to Vector2 drops z, and only y is replaced, so x keeps its current value.
      Vector2 current = target.offset3;
      current.y = y;
      target.SetOffset(current);
    }
  }

  [System.Serializable]
  public sealed class ColorPalette : TweenBase {
    private string paletteName;
    public ColorPalette(string name) => paletteName = name;

    private Vector2 restOffset;
    private const float DefaultTransitionTime = 0.3f;

    protected override void OnAttach() {
      restOffset = target.offset3;
    }

    public override void OnUpdate(float time, float dt) {
      float lifetime = GetLifetime();
      // A non-positive lifetime falls back to the 0.3 second default, so the transition still
      // reaches the end.
      float progress = lifetime > 0 ? Progress(time, lifetime) : Progress(time, DefaultTransitionTime);
      Apply(progress);
      if (!(progress < 1)) Complete();
    }

    protected override void OnFinish() {
      Apply(1);
    }

    private void Apply(float progress) {
      // The name must be exactly three characters with '_' in the middle: the first picks the
      // effect and the last the side. Any other name leaves the target untouched.
      if (paletteName == null || paletteName.Length != 3 || paletteName[1] != '_') return;
      char kind = paletteName[0];
      char side = paletteName[2];
      if (kind == 'f') {
        // For a fade, side 'i' raises alpha with progress and any other side lowers it.
        target.SetAlpha(side == 'i' ? progress : 1 - progress);
        return;
      }
      if (kind != 's' && kind != 'o') return;
      Vector2 edge = Vector2.zero;
      // The edge is one full screen width or height away. An unknown side leaves it at zero, so
      // the slide then moves nothing.
      if (side == 'r') edge.x = Screen.width;
      else if (side == 'l') edge.x = -Screen.width;
      else if (side == 't') edge.y = Screen.height;
      else if (side == 'b') edge.y = -Screen.height;
      // Ease-out: at progress 0.5, eased is 0.75. An 's' slide then sits a quarter of the edge
      // distance from rest, and an 'o' slide sits three quarters of the way out.
      float eased = 1 - (1 - progress) * (1 - progress);
      float away = kind == 's' ? 1 - eased : eased;
      target.SetOffset(restOffset + edge * away);
    }
    [System.NonSerialized]
    private static Vector4 defaultTintValue = new Vector4((float) EmbeddedResourceLoader.bxn(6473), (float) EmbeddedResourceLoader.bxn(6477), (float) EmbeddedResourceLoader.bxn(6481), (float) EmbeddedResourceLoader.bxn(6485));
    [System.NonSerialized]
    private static Vector4 highlightTintValue = new Vector4((float) EmbeddedResourceLoader.bxn(6489), (float) EmbeddedResourceLoader.bxn(6493), (float) EmbeddedResourceLoader.bxn(6497), (float) EmbeddedResourceLoader.bxn(6501));
    [System.NonSerialized]
    public static float Opacity = EmbeddedResourceLoader.ste(6505);
    [System.NonSerialized]
    public static Vector4 DefaultTint = defaultTintValue;
    [System.NonSerialized]
    public static Vector4 HighlightTint = highlightTintValue;
  }

  [System.Serializable]
  public sealed class OffsetLabelData : TweenBase {
    private Vector3 startPosition;
    private Vector3 currentPosition;
    private Vector3 offset;
    private float duration;
    private bool started;
    private JText label;
    public OffsetLabelData(Vector3 offset, float duration) {
      this.offset = offset;
      this.duration = duration;
    }

    protected override void OnAttach() {
      label = target as JText;
      started = false;
    }

    public override void OnUpdate(float time, float dt) {
      if (!started) {
        started = true;
        startPosition = target.offset3;
      }
      float progress = Progress(time, duration);
      // Linear move by the full offset over duration, measured from the offset seen on the first
      // update.
      currentPosition = startPosition + offset * progress;
      target.SetOffset(currentPosition);
      if (!(progress < 1)) Complete();
    }

    protected override void OnFinish() {
      if (!started) startPosition = target.offset3;
      currentPosition = startPosition + offset;
      target.SetOffset(currentPosition);
    }
  }
}
