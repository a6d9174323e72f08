using UnityEngine;

namespace Core {
  [System.Serializable]
  public sealed class TextOffsetData : TweenBase {
    private JText text;
    private Vector3 origin;
    private float distance;
    public TextOffsetData(float distance) => this.distance = distance;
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
  }

  [System.Serializable]
  public sealed class ColorPalette : TweenBase {
    private string paletteName;
    public ColorPalette(string name) => paletteName = name;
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
  }
}
