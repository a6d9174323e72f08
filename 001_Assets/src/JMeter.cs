/*
 * Holds two JObject components. JLine turns a list of points into a flat ribbon mesh of constant
 * width that faces the camera, with mitred joints and per-vertex colour, drawn with one material
 * shared by every instance. JMeter keeps a value between 0 and maxValue and moves it linearly
 * toward a target over a given time. JLine must be initialized before any other call, because
 * every method uses the mesh and renderer fetched there. In JMeter, AnimateTo or ShiftTarget start
 * a step, OnTick advances it and clamps the value, and every shown value leaves through
 * ApplyValue.
 */
using UnityEngine;


[System.Serializable]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class JLine : JObject
{
    /// <summary>
    /// Static, so the first JLine to initialize creates the vertex-colour material and every later
    /// instance reuses it.
    /// </summary>
    [System.NonSerialized] private static Material _lineMaterial;
    private Mesh _lineMesh;
    private MeshFilter _lineMeshFilter;
    private MeshRenderer _meshRenderer;
    
    
    public override void OnInitialize()
    {
        if (!_lineMaterial)
            _lineMaterial = new Material(Shader.Find("VertexColor"));

        _lineMesh = new Mesh();

        _lineMeshFilter = gameObject.GetComponent<MeshFilter>();
        _lineMeshFilter.mesh = _lineMesh;
        _meshRenderer = gameObject.GetComponent<MeshRenderer>();
    }
    
    public override void OnStarted() { }

    public virtual void ClearMesh()
    {
        _lineMesh.Clear();
    }

    public override void OnVisibilityChanged(bool isVisible)
    {
        _meshRenderer.enabled = isVisible;
    }

    public virtual void setOpacity(float opacity)
    {
        if (!_lineMesh) return;
        // Mesh.colors hands back a copy, so the edited alphas only take effect when the array is
        // assigned back below.
        Color[] colors = _lineMesh.colors; 
        if (colors == null) return;
        for (var i = 0; i < colors.Length; i++)
            colors[i].a = opacity; 
        _lineMesh.colors = colors;
    }

    /// <summary>
    /// Each point gets two vertices, one on each side and half the thickness away. For 3 points
    /// that is 6 vertices and (3 - 1) * 6 = 12 triangle indices. With fewer than two points the
    /// mesh is left as it was.
    /// </summary>
    public virtual void BuildLine(Vector3[] locs, float thickness, Color color)
    {
        if (locs.Length < 2)
            return;
        var verts = new Vector3[locs.Length * 2];
        var uvs = new Vector2[locs.Length * 2];
        var colors = new Color[locs.Length * 2];

        Vector3 tangent1 = default;
        var camForward = Camera.main.transform.forward;

        var i = 0;
        for (; i < locs.Length - 1; i++)
        {
            var tangent = locs[i + 1] - locs[i];

            // The side direction is perpendicular to both the segment and the camera's view axis,
            // so the ribbon widens across the screen rather than into it.
            var side = Vector3.Cross(tangent, camForward);
            side.Normalize();

            Vector3 offsetDirection = default;
            var miterMultiplier = 1f;
            if (i == 0)
            {
                offsetDirection = side;
            }
            else
            {
                // An inner point is offset along the normalized sum of this segment's side and the
                // previous one, lengthened by 1 / cos of half the turn so both edges keep the full
                // width. For a 90 degree turn the dot product is about 0.707, which gives a
                // multiplier of about 1.414.
                offsetDirection = side + tangent1;
                offsetDirection.Normalize();
                miterMultiplier = 1 / Vector3.Dot(offsetDirection, side);
            }

            // Carries this segment's side into the next pass, and after the loop it carries the
            // final side to the last point.
            tangent1 = side;


            verts[2 * i] = locs[i] + offsetDirection * (thickness * miterMultiplier / 2);
            verts[2 * i + 1] = locs[i] - offsetDirection * (thickness * miterMultiplier / 2);

            uvs[2 * i] = new Vector2(0, 0);
            uvs[2 * i + 1] = new Vector2(1, 0);
        }

        // The last point has no following segment, so it is offset along the final side with no
        // mitre.
        verts[2 * i] = locs[i] + tangent1 * (thickness / 2);
        verts[2 * i + 1] = locs[i] - tangent1 * (thickness / 2);

        var tris = new int[(locs.Length - 1) * 6];
        i = 0;
        // Segment i becomes a quad of vertices 2i to 2i+3, split into triangles (2i, 2i+2, 2i+1)
        // and (2i+1, 2i+2, 2i+3). The sixth index is written in the increment clause, before i
        // advances.
        for (; i < locs.Length - 1; tris[i * 6 + 5] = (i * 2) + 3, i += 1)
        {
            tris[i * 6] = i * 2;
            tris[i * 6 + 1] = i * 2 + 2;
            tris[i * 6 + 2] = i * 2 + 1;
            tris[i * 6 + 3] = i * 2 + 1;
            tris[i * 6 + 4] = (i * 2) + 2;
        }

        for (i = 0; i < verts.Length; i++)
        {
            colors[i] = color;
        }

        var renderMaterial = _lineMaterial;
        _meshRenderer.sharedMaterial = renderMaterial;
        // Clearing first lets the vertex array shrink without the old triangle indices pointing
        // past its end during the assignments below.
        _lineMesh.Clear();
        _lineMesh.vertices = verts;
        _lineMesh.triangles = tris;
        _lineMesh.uv = uvs;
        _lineMesh.colors = colors;
        _lineMesh.MarkDynamic();
        _lineMesh.Optimize();
    }
}


#region Actor Containers

[System.Serializable]
public class JMeter : JObject {

    /// <summary>
    /// While _stepMode is true, currentValue stays the step's start, _stepNew is the target and
    /// _stepOld is the last value shown. _stepProgress counts seconds toward _stepTotalTime.
    /// </summary>
    private bool _stepMode;
    private float _stepOld;
    private float _stepProgress;
    private float _stepNew;
    private float _stepTotalTime;
    private float _stepRate;
    private double _stepTimeLinear;
    private float _lastRaw;
    protected float maxValue;
    protected float currentValue;

    /// <summary>
    /// A new meter has a maximum of 1000, and OnInitialize starts it at 250.
    /// </summary>
    public JMeter() => maxValue = 1000;
    
    public override void OnInitialize() {
        currentValue = 250;
        _stepTimeLinear = 5;
        _stepMode = false;
        _stepOld = 0f;
        _stepProgress = 0.0f;
        _stepNew = 0f;
        SetForcedUpdate(true);
    }

    /// <summary>
    /// Outside a step, this shows the current value once and turns forced updating off. During a
    /// step it leaves the animation running.
    /// </summary>
    public override void OnPressed()
    {
        if (_stepMode) return;
        ApplyValue(currentValue);
        SetForcedUpdate(false);
    }

    public virtual float GetMaxValue() => maxValue;
    public virtual float GetCurrentValue() => currentValue;
    public virtual void __n843c31b0edd6b40adaecd13c(float value) => SetValue(value);
    /// <summary>
    /// Sets maxValue, not the value itself. It then reapplies the last interpolated value during a
    /// step, or currentValue otherwise, without clamping; clamping happens only in OnTick.
    /// </summary>
    public virtual void SetValue(float value)
    {
        maxValue = value;
        if (_stepMode) ApplyValue(_stepOld);
        else ApplyValue(currentValue);
    }

    /// <summary>
    /// While stepping, the shift is relative to the pending target. ShiftTarget(100, 1) during a
    /// step from 250 to 500 aims at 600, not 350.
    /// </summary>
    public virtual void ShiftTarget(float value, float time)
    {
        if (_stepMode)
            AnimateTo(_stepNew + value, time);
        else
            AnimateTo(currentValue + value, time);
    }

    public virtual void AnimateTo(float value, float time)
    {
        
        // A zero time jumps straight to the value and cancels any running step.
        if (time == 0)
        { 
            currentValue = value;
            _stepOld = currentValue;
            _stepMode = false;
            _stepProgress = 0f;
            _stepNew = 0f;
            ApplyValue(currentValue);
            return;
        }
        
        // Asking again for the target already in effect does nothing, so repeated calls don't
        // restart the step.
        if (_stepMode) {
            if (_stepNew == value) return;
        }
        else {
            if (currentValue == value) return;
        }
        
        // Restarting mid-step begins from the value last shown rather than the old start, so the
        // meter doesn't jump back.
        if (_stepMode) {
            currentValue = _stepOld;
        }
        _stepMode = true;
        _stepProgress = 0f;
        _stepNew = value;
        _stepTotalTime = time;
        SetForcedUpdate(true);
    }

    public override void OnTick(float deltaTime)
    {
        if (GetScaledSize().y == 2)
            return;

        var stepVal = currentValue;
        if (_stepMode)
        {
            // The ratio is taken before this tick's delta is added. For example, with currentValue
            // 250, _stepNew 500, and 1 of 2 seconds passed, it is 0.5 and the meter shows 375. On
            // the first tick after the elapsed time passes the total, the step ends with
            // currentValue set to the target.
            double rateProgress = _stepProgress / _stepTotalTime;
            if (rateProgress > 1) {
                rateProgress = 1f;
                currentValue = (float)((currentValue * (1 - rateProgress)) + (_stepNew * rateProgress));
                _stepMode = false;
                _stepProgress = 0f;
                SetForcedUpdate(false);
            }
            else _stepProgress += deltaTime;

            // Seconds left in the step.
            _stepRate = (float)((1.00f - rateProgress) * _stepTotalTime);

            stepVal = (float)((currentValue * (1 - rateProgress)) + (_stepNew * rateProgress));
            _stepOld = stepVal;
        }

        // Only the value passed to ApplyValue is clamped to 0..maxValue; currentValue and the
        // target may lie outside that range.
        if (stepVal > maxValue)
            stepVal = maxValue;
        if (stepVal < 0)
            stepVal = 0;

        ApplyValue(stepVal);
    }

    /// <summary>
    /// Does nothing here; subclasses override it to display the value they receive.
    /// </summary>
    protected virtual void ApplyValue(float value)
    {
        
    }
}

#endregion
