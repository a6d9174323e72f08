// Stand-in for 2D Toolkit's (tk2d) text mesh, camera and UI pieces (mask, scrollable area, item, layout):
// plain holders of what is set on them, with the few computations the game reads back.
using System;
using UnityEngine;

// Text is measured with a nominal font: a line is LineHeight units tall, a character half as wide
// (full width for CJK and other wide characters).
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class tk2dTextMesh : MonoBehaviour
{
    private const float LineHeight = 32f;

    public string text = string.Empty;

    public Color color = new Color(1f, 1f, 1f, 1f);

    public Vector3 scale = new Vector3(1f, 1f, 1f);

    /// <summary>
    /// Empty in this stub, so text, colour and scale set on the mesh are never built into it.
    /// tk2d's Commit rebuilds the mesh from them.
    /// </summary>
    public void Commit()
    {
    }

    // Width and height of the string's mesh at the current scale; the height is negative (lines go down).
    public Vector2 GetMeshDimensionsForString(string str)
    {
        float maxWidth = 0f;
        float width = 0f;
        int lines = 1;
        foreach (char c in str ?? string.Empty)
        {
            if (c == '\n')
            {
                lines++;
                width = 0f;
                continue;
            }
            width += c >= '\u1100' ? LineHeight : LineHeight * 0.5f;
            maxWidth = Math.Max(maxWidth, width);
        }
        return new Vector2(maxWidth * scale.x, -lines * LineHeight * scale.y);
    }
}

// The resolution the UI is laid out in: the screen's, updated by UpdateCameraMatrix().
public class tk2dCamera : MonoBehaviour
{
    private Vector2 scaledResolution;

    public Vector2 ScaledResolution
    {
        get { return scaledResolution; }
    }

    public void UpdateCameraMatrix()
    {
        scaledResolution = new Vector2(Screen.width, Screen.height);
    }
}

// A clipping mask: Build() makes its quad mesh (lower-left anchored, size wide, at z = depth).
[RequireComponent(typeof(MeshFilter))]
public class tk2dUIMask : MonoBehaviour
{
    public Vector2 size = new Vector2(100f, 100f);

    public float depth = 1f;

    public void Build()
    {
        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter == null)
        {
            filter = gameObject.AddComponent<MeshFilter>();
        }
        if (filter.mesh == null)
        {
            filter.mesh = new Mesh();
        }
        Mesh mesh = filter.mesh;
        mesh.Clear();
        mesh.vertices = new Vector3[]
        {
            new Vector3(0f, 0f, depth),
            new Vector3(size.x, 0f, depth),
            new Vector3(0f, size.y, depth),
            new Vector3(size.x, size.y, depth)
        };
        mesh.triangles = new int[] { 0, 2, 1, 2, 3, 1 };
    }
}

/// <summary>
/// Empty in this stub. tk2d's UI item raises press, release and click events such as OnClick, so
/// nothing here reacts to input through it.
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
}

public class tk2dUILayout : MonoBehaviour
{
}

// A scrolling window over contentContainer: Value (0..1) is how far along the content it is scrolled;
// setting it moves the container (left along x, up along y) and tells OnScroll.
public class tk2dUIScrollableArea : MonoBehaviour
{
    public enum Axes
    {
        XAxis,
        YAxis
    }

    public Axes scrollAxes = Axes.YAxis;

    public GameObject contentContainer;

    public bool allowSwipeScrolling = true;

    public event Action<tk2dUIScrollableArea> OnScroll;

    private float contentLength;

    private float visibleAreaLength = 1f;

    private float percent;

    public float ContentLength
    {
        get { return contentLength; }
        set
        {
            float was = Math.Max(0f, contentLength - visibleAreaLength) * percent;
            contentLength = value;
            PlaceContent();
            // the list laid out again where its content now is, when that moved it
            if (contentContainer != null && OnScroll != null && was != Math.Max(0f, contentLength - visibleAreaLength) * percent) OnScroll(this);
        }
    }

    public float VisibleAreaLength
    {
        get { return visibleAreaLength; }
        set
        {
            visibleAreaLength = value;
            PlaceContent();
        }
    }

    public float Value
    {
        get { return percent; }
        set
        {
            float v = Math.Max(0f, Math.Min(1f, value));
            if (v == percent)
            {
                return;
            }
            percent = v;
            PlaceContent();
            if (OnScroll != null)
            {
                OnScroll(this);
            }
        }
    }

    public void DisableSwipe()
    {
        allowSwipeScrolling = false;
    }

    private float swipeY = float.NaN;

    private bool held;

    // a swipe: the pointer pressed on the area's box and moved drags the content along with it, as far as it goes
    private void Update()
    {
        if (contentContainer == null) return;
        BoxCollider box = GetComponent<BoxCollider>();
        Vector3 at = Input.mousePosition - transform.position - box.center;
        bool down = Input.GetMouseButton(0), on = Math.Abs(at.x) * 2f <= box.size.x && Math.Abs(at.y) * 2f <= box.size.y;
        if (down && !held && on && allowSwipeScrolling) swipeY = at.y;
        else if (!down) swipeY = float.NaN;
        else if (!float.IsNaN(swipeY))
        {
            Value = percent + (at.y - swipeY) / Math.Max(1f, contentLength - visibleAreaLength);
            swipeY = at.y;
        }
        held = down;
    }

    private void PlaceContent()
    {
        if (contentContainer == null)
        {
            return;
        }
        float offset = Math.Max(0f, contentLength - visibleAreaLength) * percent;
        Vector3 p = contentContainer.transform.localPosition;
        if (scrollAxes == Axes.XAxis)
        {
            p.x = -offset;
        }
        else
        {
            p.y = offset;
        }
        contentContainer.transform.localPosition = p;
    }
}
