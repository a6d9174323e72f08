using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using Core;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[ExecuteInEditMode]
public class JObject : MonoBehaviour
{
    private bool isInitialized;
    [NonSerialized]
    public bool is_awoken_;
    protected JApplication application;
    public System.Collections.Generic.List<JObject> children;
    public Transform cachedTransform;
    public Vector4 pos_;
    public Vector4 size_;
    public Vector2 offset3;
    protected Vector2 scaledSize;
    protected Vector2 screenPosition;
    protected Vector2 lastScreenPosition;
    protected bool positionDirty;
    protected Vector2 anchor;
    private ICallable frameCallback;
    private ICallable layoutCallback;
    private ICallable enterCallback;
    private ICallable moveCallback;
    private ICallable exitCallback;
    private System.Collections.Generic.List<TweenBase> effects;
    public float alpha_;
    protected float baseAlpha;
    public bool visible_;
    protected bool isActivated;
    protected bool visibilityDirty;
    protected bool wasVisible;
    public bool bounding_box_clickable_;
    public Vector4 bounding_box_origin_;
    [NonSerialized]
    public bool need_update_final_;
    private bool forceUpdate;
    private bool hasEffects;
    private int tickCounter;
    private int tickLimit;
    protected float localTimeScale;
    protected float parentTimeScale;
    public bool use_local_time_scaler_override_;
    [NonSerialized]
    public float time_scaler_;
    [NonSerialized]
    protected static float sharedTimeValue;
    public JObject()
    {
        pos_ = new Vector4(((float)(0)), ((float)(1)), ((float)(0)), ((float)(0)));
        size_ = new Vector4(((float)(1)), ((float)(1)), ((float)(0)), ((float)(0)));
        offset3 = new Vector2(((float)(0)), ((float)(0)));
        positionDirty = false;
        alpha_ = ((float)(1));
        baseAlpha = ((float)(1));
        visible_ = true;
        isActivated = true;
        visibilityDirty = true;
        bounding_box_origin_ = (Vector4)Vector2.zero;
        localTimeScale = ((float)(1));
        parentTimeScale = ((float)(1));
        time_scaler_ = ((float)(1));
    }
    static JObject()
    {
    }
    public virtual void Awake()
    {
        UnityEngine.GUI.enabled = true;
        enabled = true;
        if (!isInitialized)
        {
            DateTime startTime = DateTime.Now;
            application = Camera.main.GetComponent<JApplication>();
            application.OnLoadComplete();
            GameObject initNode = GameObject.Find("Init");
            JObject initObj = initNode.GetComponent<JObject>();
            InitializeTree(initObj);
            Debug.Log(RuntimeServices.op_Addition("loaded in ", ((object)((DateTime.Now - startTime).TotalMilliseconds))));
            initObj.SetAlpha(initObj.alpha_);
            initObj.SetVisible(initObj.visible_);
        }
        OnInitialize();
        OnPostAwake();
        is_awoken_ = true;
        RefreshUpdateRegistration();
    }

    public virtual void Start()
    {
        OnStarted();
    }

    public virtual void UpdateTick()
    {
        JObject self_ = this;
        self_.RefreshUpdateRegistration();
        float deltaTime = Time.deltaTime * time_scaler_;
        bool _expression_5 = visible_;
        if (_expression_5)
        {
            _expression_5 = isActivated;
        }
        if (!_expression_5)
        {
            return;
        }
        if (deltaTime == ((int)((0))))
        {
        }
        else
        {
            if (!(effects == null) && hasEffects)
            {
                for (int i = ((int)((0))); effects.Count > i; i += ((int)((1))))
                {
                    if (effects[i].__n36a9e7f1c95b82ffb99743e0())
                    {
                        continue;
                    }
                    effects[i].__n4bf5122f344554c53bde2ebb(deltaTime);
                }
            }
            OnTick(deltaTime);
        }
    }

    public virtual bool IsUpdatingActive()
    {
        bool _expression_2 = need_update_final_;
        if (_expression_2)
        {
            _expression_2 = (time_scaler_ > ((float)((0))));
        }
        return _expression_2;
    }

    public virtual void SetForcedUpdate(bool a)
    {
        JObject b = this;
        forceUpdate = a;
        b.RefreshUpdateRegistration();
    }

    private void RefreshUpdateRegistration()
    {
        bool _expression_2 = need_update_final_;
        {
            JObject _expression_3 = this;
            bool _expression_4 = forceUpdate;
            if (!_expression_4)
            {
                _expression_4 = hasEffects;
            }
            if (_expression_4)
            {
                _expression_4 = visible_;
                if (_expression_4)
                {
                    _expression_4 = isActivated;
                }
            }
            _expression_3.need_update_final_ = _expression_4;
        }
        if (_expression_2 != need_update_final_)
        {
            if (need_update_final_)
            {
                application.UnregisterObject(this);
            }
            else
            {
                application.RemoveUpdater(this);
            }
        }
    }

    public virtual void OnInitialize()
    {
    }

    public virtual void OnPostAwake()
    {
    }

    public virtual void OnStarted()
    {
    }

    public virtual void OnReset()
    {
    }

    public virtual void OnTick(float a)
    {
    }

    public virtual void OnShow()
    {
    }

    public virtual void OnLayoutChanged()
    {
    }

    public virtual void OnPositionChanged(Vector2 a)
    {
    }

    public virtual void OnAlphaChanged(float a)
    {
    }

    public virtual void OnVisibilityChanged(bool a)
    {
    }

    public virtual void OnTimeScaleChanged(float a)
    {
    }

    public virtual bool HitTest(Vector3 a)
    {
        return (bounding_box_clickable_ ? 1 : 0) != 0 && IsHit(a);
    }

    public virtual bool IsHit(Vector3 point)
    {
        Vector2 position = (Vector2)cachedTransform.position;
        Vector2 size = GetScaledSize();
        Vector2 local = (Vector2)(point - (Vector3)(position - size / 2f));
        if (bounding_box_origin_ != Vector4.zero)
        {
            local.x = local.x + (size.x * bounding_box_origin_.x + bounding_box_origin_.z);
            local.y = local.y + (size.y * bounding_box_origin_.y + bounding_box_origin_.w);
        }
        return !(local.x < 0f || local.x >= size.x || local.y < 0f || local.y >= size.y);
    }

    public virtual void OnPressed()
    {
    }

    public virtual void OnDispose()
    {
    }

    private void InitializeTree(JObject root)
    {
        JObject _expression_2 = this;
        root.isInitialized = true;
        if (root.cachedTransform == null)
        {
            root.cachedTransform = ((Component)(root)).gameObject.transform;
        }
        root.application = application;
        root.children = null;
        root.is_awoken_ = false;
        application.RegisterObject(root);
        {
            IEnumerator iterator0 = UnityRuntimeServices.GetEnumerator(root.cachedTransform);
            while (iterator0.MoveNext())
            {
                object item_2 = iterator0.Current;
                Transform trans = item_2 as Transform;
                UnityRuntimeServices.Update(iterator0, item_2);
                GameObject node = ((Component)(trans)).gameObject;
                JObject obj = node.GetComponent<JObject>();
                if (obj != null)
                {
                    root.AddChild(obj);
                    _expression_2.InitializeTree(obj);
                }
            }
        }
    }

    public virtual IEnumerator CreateStepSequence(int frameSkips, float timeSkips)
    {
        return new StepSequence(frameSkips, timeSkips, this).GetEnumerator();
    }

    public virtual int NextTickId()
    {
        return tickCounter++;
    }

    public virtual bool IsBeforeTickLimit(int a)
    {
        return a < tickLimit;
    }

    public virtual void CommitTicks()
    {
        tickLimit = tickCounter;
    }

    public virtual void CommitTicksRecursive()
    {
        CommitTicks();
        if (children != null)
        {
            {
                IEnumerator iterator1 = UnityRuntimeServices.GetEnumerator(children);
                while (iterator1.MoveNext())
                {
                    object item_4 = iterator1.Current;
                    if (!(item_4 is JObject))
                    {
                        item_4 = RuntimeServices.Coerce(item_4, typeof(JObject));
                    }
                    JObject obj = (JObject)item_4;
                    obj.CommitTicksRecursive();
                    UnityRuntimeServices.Update(iterator1, (object)obj);
                }
            }
        }
    }

    public virtual void RunDelayed(float delay, ICallable callback)
    {
        Coroutine expr0 = StartCoroutine(CreateDelayedCallbackRoutine(delay, callback));
    }

    public virtual IEnumerator CreateDelayedCallbackRoutine(float delay, ICallable callback)
    {
        return new DelayedCallbackGenerator(delay, callback, this).GetEnumerator();
    }

    public virtual void SetLocalTimeScale(float time_scaler)
    {
        localTimeScale = time_scaler;
        if (use_local_time_scaler_override_)
        {
            time_scaler_ = time_scaler;
        }
        else
        {
            time_scaler_ = parentTimeScale * time_scaler;
        }
        OnTimeScaleChanged(time_scaler_);
        if (!(children == null))
        {
            {
                IEnumerator iterator2 = UnityRuntimeServices.GetEnumerator(children);
                while (iterator2.MoveNext())
                {
                    object item_5 = iterator2.Current;
                    if (!(item_5 is JObject))
                    {
                        item_5 = RuntimeServices.Coerce(item_5, typeof(JObject));
                    }
                    JObject obj = (JObject)item_5;
                    obj.SetParentTimeScale(time_scaler_);
                    UnityRuntimeServices.Update(iterator2, (object)obj);
                }
            }
        }
    }

    public virtual void SetUseLocalTimeScalerOverride(bool value)
    {
        use_local_time_scaler_override_ = value;
        SetLocalTimeScale(localTimeScale);
    }

    private void SetParentTimeScale(float time_scaler)
    {
        parentTimeScale = time_scaler;
        SetLocalTimeScale(localTimeScale);
    }
    protected virtual Vector2 GetLocalMousePosition()
    {
        Vector3 local_1 = cachedTransform.position;
        Vector3 pointer = (Vector3)application.GetMousePosition();
        pointer.x = (pointer.x - local_1.x);
        pointer.y = (pointer.y - local_1.y);
        return new Vector2(pointer.x, pointer.y);
    }

    public virtual void SetBoundingBoxClickable(bool value)
    {
        bounding_box_clickable_ = value;
    }

    private void AddChild(JObject child)
    {
        if (children == null)
        {
            children = new System.Collections.Generic.List<JObject>();
        }
        children.Add(child);
    }

    public virtual JObject FindChild(string name)
    {
        JObject returnValue_ = null;
        if (children == null)
        {
            returnValue_ = null;
        }
        else
        {
            {
                IEnumerator iterator3 = UnityRuntimeServices.GetEnumerator(children);
                while (iterator3.MoveNext())
                {
                    object item_7 = iterator3.Current;
                    if (!(item_7 is JObject))
                    {
                        item_7 = RuntimeServices.Coerce(item_7, typeof(JObject));
                    }
                    JObject child = (JObject)item_7;
                    if (((child.gameObject)).name == name)
                    {
                        returnValue_ = child;
                        break;
                    }
                }
            }
        }
        return returnValue_;
    }

    public virtual JObject FindByPath(string name)
    {
        JObject self_ = this;
        JObject _expression_4;
        if (name == null || name == String.Empty)
        {
            _expression_4 = null;
        }
        else
        {
            string[] splits = null;
            string _expression_8 = name;
            char[] _expression_9 = new char[((int)((1)))];
            _expression_9[((int)((0)))] = "/"[((int)((0)))];
            splits = _expression_8.Split(_expression_9);
            for (int i = ((int)((0))); ((System.Array)splits).Length > i; i += ((int)((1))))
            {
                if (!System.String.IsNullOrEmpty(splits[i]))
                {
                    self_ = self_.FindChild(splits[i]);
                    if (self_ == null)
                    {
                        break;
                    }
                }
            }
            _expression_4 = self_;
        }
        return _expression_4;
    }

    public virtual JObject[] GetChildren()
    {
        JObject[] _expression_1;
        if (children == null)
        {
            _expression_1 = null;
        }
        else
        {
            JObject[] childrenList = (JObject[])(new JObject[children.Count]);
            int i = ((int)((0)));
            {
                IEnumerator iterator4 = UnityRuntimeServices.GetEnumerator(children);
                while (iterator4.MoveNext())
                {
                    object item_8 = iterator4.Current;
                    if (!(item_8 is JObject))
                    {
                        item_8 = RuntimeServices.Coerce(item_8, typeof(JObject));
                    }
                    JObject child = (JObject)item_8;
                    childrenList[i] = child;
                    UnityRuntimeServices.Update(iterator4, child);
                    i += ((int)((1)));
                }
            }
            _expression_1 = childrenList;
        }
        return _expression_1;
    }

    public virtual JObject GetParentObject()
    {
        Transform parent = transform.parent;
        if (parent != null)
        {
            return parent.GetComponent<JObject>();
        }
        return null;
    }

    public virtual void SetScale(float a)
    {
        cachedTransform.localScale = new Vector3(a, a, ((float)((1))));
    }

    public virtual void SetScale(Vector3 scale)
    {
        cachedTransform.localScale = scale;
    }

    public virtual void SetScaleKeepingFlip(float a)
    {
        float kx = cachedTransform.localScale.x <= ((int)((0))) ? ((int)((-1))) : ((int)((1)));
        float ky = cachedTransform.localScale.y <= ((int)((0))) ? ((int)((-1))) : ((int)((1)));
        cachedTransform.localScale = new Vector3((a * kx), (a * ky), ((float)((1))));
    }

    public virtual float GetScaleX()
    {
        return cachedTransform.localScale.x;
    }

    public virtual float GetRotation()
    {
        return cachedTransform.eulerAngles.z;
    }

    public virtual void SetRotation(float a)
    {
        Vector3 eulerAngles = cachedTransform.eulerAngles;
        eulerAngles.z = a;
        cachedTransform.eulerAngles = eulerAngles;
    }

    public virtual float GetLocalScaleX()
    {
        return cachedTransform.localScale.x;
    }

    public virtual float GetScaleY()
    {
        return cachedTransform.localScale.y;
    }

    public virtual void AddScaleX(float a)
    {
        float x_ = cachedTransform.localScale.x + a;
        Vector3 localScale = cachedTransform.localScale;
        localScale.x = x_;
        cachedTransform.localScale = localScale;
    }

    public virtual void AddScaleY(float a)
    {
        float y_ = cachedTransform.localScale.y + a;
        Vector3 localScale = cachedTransform.localScale;
        localScale.y = y_;
        cachedTransform.localScale = localScale;
    }

    public virtual void SetDepth(float a)
    {
        float z_ = a;
        Vector3 localPosition = cachedTransform.localPosition;
        localPosition.z = z_;
        cachedTransform.localPosition = localPosition;
    }

    public virtual void SetPosition(Vector4 dock)
    {
        pos_ = dock;
        UpdateScreenPosition(anchor);
    }

    public virtual Vector4 GetPosition()
    {
        return pos_;
    }

    public virtual void SetOffset(Vector2 a)
    {
        if ((a - offset3).sqrMagnitude == ((float)((0))))
        {
            return;
        }
        offset3 = a;
        UpdateScreenPosition(anchor);
    }

    public virtual void SetSize(Vector4 realsize)
    {
        size_ = realsize;
        UpdateScaledSize(anchor);
    }

    public virtual Vector4 GetSize()
    {
        return size_;
    }

    public virtual void UpdateScreenPosition(Vector2 realsize)
    {
        screenPosition = new Vector2(((realsize.x * pos_.x) + pos_.z + offset3.x), ((realsize.y * pos_.y) + pos_.w + offset3.y));
        if (isActivated && visible_)
        {
            if (positionDirty)
            {
                if (lastScreenPosition == screenPosition)
                {
                    return;
                }
            }
            int local_2 = ((int)((screenPosition.x)));
            int local_3 = ((int)((screenPosition.y)));
            int val = local_2;
            Vector3 localPosition0 = cachedTransform.localPosition;
            localPosition0.x = val;
            cachedTransform.localPosition = localPosition0;
            int val5 = local_3;
            Vector3 localPosition13 = cachedTransform.localPosition;
            localPosition13.y = val5;
            cachedTransform.localPosition = localPosition13;
            OnPositionChanged(screenPosition - offset3);
            lastScreenPosition = screenPosition;
            positionDirty = true;
        }
    }

    public virtual void RefreshScreenPosition()
    {
        SetScreenPosition(screenPosition);
    }

    public virtual void SetScreenPosition(Vector2 aPosition)
    {
        screenPosition = aPosition;
        int local_4 = ((int)((screenPosition.x)));
        int local_5 = ((int)((screenPosition.y)));
        int val = local_4;
        Vector3 localPosition = cachedTransform.localPosition;
        localPosition.x = val;
        cachedTransform.localPosition = localPosition;
        int val6 = local_5;
        Vector3 localPosition1 = cachedTransform.localPosition;
        localPosition1.y = val6;
        cachedTransform.localPosition = localPosition1;
        OnPositionChanged(screenPosition - offset3);
        lastScreenPosition = screenPosition;
        positionDirty = true;
    }

    public virtual void UpdateScaledSize(Vector2 realsize)
    {
        scaledSize.x = ((realsize.x * size_.x) + size_.z);
        scaledSize.y = ((realsize.y * size_.y) + size_.w);
        anchor = realsize;
        if (!(children == null))
        {
            {
                IEnumerator iterator5 = UnityRuntimeServices.GetEnumerator(children);
                while (iterator5.MoveNext())
                {
                    object item_9 = iterator5.Current;
                    if (!(item_9 is JObject))
                    {
                        item_9 = RuntimeServices.Coerce(item_9, typeof(JObject));
                    }
                    JObject child = (JObject)item_9;
                    child.UpdateScreenPosition(scaledSize);
                    UnityRuntimeServices.Update(iterator5, child);
                    child.UpdateScaledSize(scaledSize);
                    UnityRuntimeServices.Update(iterator5, child);
                }
            }
        }
        if (is_awoken_)
        {
            OnLayoutChanged();
        }
    }

    public virtual Vector2 GetScaledSize()
    {
        return scaledSize;
    }

    public virtual Vector2 GetScaledSizeFor(Vector4 param)
    {
        return new Vector2(((anchor.x * param.x) + param.z), ((anchor.y * param.y) + param.w));
    }

    public virtual Vector2 GetScreenPosition()
    {
        return screenPosition;
    }

    public virtual Vector2 GetScreenPositionFor(Vector4 param)
    {
        return new Vector2(((anchor.x * param.x) + param.z), ((anchor.y * param.y) + param.w));
    }

    public virtual void SetFrameCallback(ICallable positionObserver_)
    {
        frameCallback = positionObserver_;
    }

    public virtual ICallable GetFrameCallback()
    {
        return frameCallback;
    }

    public virtual void InvokeFrameCallback()
    {
        if (frameCallback != null)
        {
            object expr0 = frameCallback.Call(new object[((int)((0)))]);
        }
    }

    public virtual void SetLayoutCallback(ICallable sizeObserver_)
    {
        layoutCallback = sizeObserver_;
    }

    public virtual bool InvokeLayoutCallback()
    {
        int _expression_0;
        if (layoutCallback != null)
        {
            object expr1 = layoutCallback.Call(new object[((int)((0)))]);
            _expression_0 = ((int)((1)));
        }
        else
        {
            _expression_0 = ((int)((0)));
        }
        return (_expression_0 != 0 ? 1 : 0) != 0;
    }

    public virtual void SetEnterCallback(ICallable alphaObserver_)
    {
        enterCallback = alphaObserver_;
    }

    public virtual void SetMoveCallback(ICallable pressObserver_)
    {
        moveCallback = pressObserver_;
    }

    public virtual void SetExitCallback(ICallable releaseedObserver_)
    {
        exitCallback = releaseedObserver_;
    }

    public virtual void InvokeEnterCallback()
    {
        if (object.ReferenceEquals(enterCallback, null) == false)
        {
            enterCallback.Call(new object[((int)((0)))]);
        }
    }

    public virtual void InvokeMoveCallback(Vector3 point)
    {
        if (object.ReferenceEquals(moveCallback, null) == false)
        {
            object expr2 = moveCallback.Call(new object[] {point});
        }
    }

    public virtual void InvokeExitCallback()
    {
        if (object.ReferenceEquals(exitCallback, null) == false)
        {
            exitCallback.Call(new object[((int)((0)))]);
        }
    }

    public virtual float GetDepth()
    {
        return cachedTransform.position.z;
    }

    public virtual void AddEffect(TweenBase action)
    {
        JObject self_ = this;
        if (effects == null)
        {
            effects = new System.Collections.Generic.List<TweenBase>();
        }
        action.__n4d7b3ef7300acf70c892d832(this);
        effects.Add(action);
        hasEffects = true;
        self_.RefreshUpdateRegistration();
    }

    public virtual void AddEffectWithDuration(TweenBase action, float tag)
    {
        action.__n9652595f37edd08c51dfa265(tag);
        AddEffect(action);
    }

    public virtual void AddEffectWithRepeat(TweenBase action, float tag, bool enabled)
    {
        action.__n9652595f37edd08c51dfa265(tag);
        action.__n8f11b05da785e43e713d0377(enabled);
        AddEffect(action);
    }

    public virtual void AddEffectWithDurationAndCallback(TweenBase action, float tag, bool enabled, ICallable callback)
    {
        action.__n9652595f37edd08c51dfa265(tag);
        action.__nc555eab45d08845ae9f10d45(callback);
        action.__n8f11b05da785e43e713d0377(enabled);
        AddEffect(action);
    }

    public virtual void RemoveEffect(TweenBase action)
    {
        JObject self_ = this;
        if (effects == null)
        {
            hasEffects = false;
            self_.RefreshUpdateRegistration();
        }
        else
        {
            action.__nbeead77994cf573341ec17b5();
            bool _expression_1 = effects.Remove(action);
            if (effects.Count == ((int)((0))))
            {
                hasEffects = false;
                self_.RefreshUpdateRegistration();
            }
        }
    }

    public virtual void ClearEffects()
    {
        JObject self_ = this;
        if (effects == null)
        {
            return;
        }
        {
            IEnumerator iterator6 = UnityRuntimeServices.GetEnumerator(effects);
            while (iterator6.MoveNext())
            {
                object item_11 = iterator6.Current;
                if (!(item_11 is TweenBase))
                {
                    item_11 = RuntimeServices.Coerce(item_11, typeof(TweenBase));
                }
                TweenBase action = (TweenBase)item_11;
                action.__ne52d9c508c502347344d8c07();
                UnityRuntimeServices.Update(iterator6, (object)action);
                action.__nbeead77994cf573341ec17b5();
                UnityRuntimeServices.Update(iterator6, (object)action);
            }
        }
        effects.Clear();
        hasEffects = false;
        self_.RefreshUpdateRegistration();
    }

    public virtual void ClearEffectsTree()
    {
        ClearEffects();
        if (children != null)
        {
            {
                IEnumerator iterator7 = UnityRuntimeServices.GetEnumerator(children);
                while (iterator7.MoveNext())
                {
                    object item_12 = iterator7.Current;
                    if (!(item_12 is JObject))
                    {
                        item_12 = RuntimeServices.Coerce(item_12, typeof(JObject));
                    }
                    JObject child = (JObject)item_12;
                    child.ClearEffectsTree();
                    UnityRuntimeServices.Update(iterator7, (object)child);
                }
            }
        }
    }

    public virtual void DisposeSelf()
    {
        OnDispose();
    }

    public virtual void DisposeTree()
    {
        DisposeSelf();
        if (children != null)
        {
            {
                IEnumerator iterator8 = UnityRuntimeServices.GetEnumerator(children);
                while (iterator8.MoveNext())
                {
                    object item_13 = iterator8.Current;
                    if (!(item_13 is JObject))
                    {
                        item_13 = RuntimeServices.Coerce(item_13, typeof(JObject));
                    }
                    JObject child = (JObject)item_13;
                    child.DisposeTree();
                    UnityRuntimeServices.Update(iterator8, (object)child);
                }
            }
        }
    }

    public virtual float GetAlpha()
    {
        return alpha_;
    }

    public virtual float GetEffectiveAlpha()
    {
        return baseAlpha * alpha_;
    }

    public virtual void SetAlpha(float alpha)
    {
        alpha_ = alpha;
        float effective_alpha_ = baseAlpha * alpha;
        if (!(children == null))
        {
            {
                IEnumerator iterator9 = UnityRuntimeServices.GetEnumerator(children);
                while (iterator9.MoveNext())
                {
                    object item_14 = iterator9.Current;
                    if (!(item_14 is JObject))
                    {
                        item_14 = RuntimeServices.Coerce(item_14, typeof(JObject));
                    }
                    JObject child = (JObject)item_14;
                    child.SetParentAlpha(effective_alpha_);
                    UnityRuntimeServices.Update(iterator9, (object)child);
                }
            }
        }
        if (is_awoken_)
        {
            OnAlphaChanged(effective_alpha_);
        }
    }

    private void SetParentAlpha(float effectiveAlpha)
    {
        baseAlpha = effectiveAlpha;
        SetAlpha(alpha_);
    }

    public virtual void SetVisible(bool visible)
    {
        JObject self_ = this;
        visible_ = visible;
        bool _expression_6 = isActivated;
        if (_expression_6)
        {
            _expression_6 = visible_;
        }
        bool effis = _expression_6;
        bool _expression_9 = ((wasVisible == effis ? 1 : 0) == 0);
        if (!_expression_9)
        {
            _expression_9 = visibilityDirty;
        }
        bool changed = _expression_9;
        wasVisible = effis;
        if (visible_ && isActivated)
        {
            if (lastScreenPosition != screenPosition || positionDirty)
            {
                SetScreenPosition(screenPosition);
            }
        }
        if (changed)
        {
            enabled = effis;
        }
        if (!(children == null))
        {
            if (changed)
            {
                {
                    IEnumerator iterator10 = UnityRuntimeServices.GetEnumerator(children);
                    while (iterator10.MoveNext())
                    {
                        object item_15 = iterator10.Current;
                        if (!(item_15 is JObject))
                        {
                            item_15 = RuntimeServices.Coerce(item_15, typeof(JObject));
                        }
                        JObject child = (JObject)item_15;
                        child.SetParentVisible(effis);
                        UnityRuntimeServices.Update(iterator10, (object)child);
                    }
                }
            }
        }
        self_.RefreshUpdateRegistration();
        if (is_awoken_)
        {
            if (changed)
            {
                OnVisibilityChanged(effis);
                visibilityDirty = false;
            }
        }
    }

    public virtual bool IsActiveAndVisible()
    {
        bool _expression_1 = isActivated;
        if (_expression_1)
        {
            _expression_1 = visible_;
        }
        return _expression_1;
    }

    public virtual bool IsVisible()
    {
        return visible_;
    }

    private void SetParentVisible(bool visible)
    {
        isActivated = visible;
        SetVisible(visible_);
    }

    public virtual IEnumerator CreateTimedCallbackRoutine(float delay, ICallable callback)
    {
        return new TimedCallbackGenerator(delay, callback, this).GetEnumerator();
    }

    public virtual Coroutine StartRoutine(IEnumerator enumerator)
    {
        return StartCoroutine(enumerator);
    }

    public virtual void OnFinalize()
    {
    }

    public virtual void SetClickCallback(ICallable callback)
    {
        SetFrameCallback(callback);
    }

    public virtual void __n1e41fa5a397c649fafed65ef(ICallable callback) { SetClickCallback(callback); }
    public virtual void __nddab094fcd1ca5f66239f6c3(ICallable callback) { SetOnLongPress(callback); } // the second callback beside the click (settings: device info on a held button)
    public virtual void SetOnClick(ICallable callback) { SetClickCallback(callback); }
    public virtual void setOnClick(ICallable callback) { SetClickCallback(callback); }
    public virtual void SetCallback(ICallable callback) { SetClickCallback(callback); }
    public virtual void setCallback(ICallable callback) { SetClickCallback(callback); }
    public virtual void AddCallback(ICallable callback) { SetClickCallback(callback); }
    public virtual void AddClickHandler(ICallable callback) { SetClickCallback(callback); }
    public virtual void AddEventHandler(ICallable callback) { SetClickCallback(callback); }
    public virtual void AddRelease(ICallable callback) { SetBoundingBoxClickable(callback != null); SetClickCallback(callback); } // a touch-up handler: the object takes touches
    public virtual void SetTouchUpEvent(ICallable callback) { SetClickCallback(callback); }
    public virtual void Clicked(ICallable callback) { SetClickCallback(callback); }
    public virtual void Connect(ICallable callback) { SetClickCallback(callback); }
    public virtual void SetOnLongPress(ICallable callback) { SetLayoutCallback(callback); }

    public virtual Vector2 __n7eddc22b5fb2e3edcb7fbd4f() { return GetScaledSize(); }
    public virtual Vector2 GetWidget() { return GetScaledSize(); }
    public virtual Vector2 GetViewSize() { return GetScaledSize(); }
    public virtual Vector2 getSizeForClone() { return GetScaledSize(); }
    public virtual Vector2 GetSizeFor(Vector4 param) { return GetScaledSizeFor(param); }

    public virtual Vector2 GetScreenSize()
    {
        return application.GetResolution();
    }

    public virtual void __n9ddee67f21f22b7d7795f6f6(float a) { SetScale(a); }
    public virtual void SetUniformScale(float a) { SetScale(a); }
    public virtual float __n7853e8856e95cdad7cea9b99() { return GetRotation(); }
    public virtual void __ndbe99992560260fee220d8e5(float a) { SetRotation(a); }

    [Serializable]
    internal sealed class StepSequence : GenericGenerator<object>
    {
        internal int startValue;
        internal float delay;
        internal JObject owner;
        public StepSequence(int frameSkips, float timeSkips, JObject self_)
        {
            startValue = frameSkips;
            delay = timeSkips;
            owner = self_;
        }
        public override IEnumerator<object> GetEnumerator()
        {
            return new StepSequenceEnumerator(startValue, delay, owner);
        }
        [Serializable]
        internal sealed class StepSequenceEnumerator : GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal float unusedTime;
            internal int index;
            internal float interval;
            internal JObject owner;
            public StepSequenceEnumerator(int frameSkips, float timeSkips, JObject self_) : base()
            {
                index = frameSkips;
                interval = timeSkips;
                owner = self_;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 1: return false;
                }
                unusedTime = ((float)((0)));
            resume2:
                if (index > ((int)((0))))
                {
                    index -= ((int)((1)));
                    return Yield(2, null);
                }
                if (unusedTime < interval)
                {
                    return Yield(3, null);
                }
                return YieldDefault(1);
            resume3:
                unusedTime += (Time.deltaTime * owner.time_scaler_);
                if (unusedTime < interval)
                {
                    return Yield(3, null);
                }
                return YieldDefault(1);
            }
        }
    }
    [Serializable]
    internal sealed class DelayedCallbackGenerator : GenericGenerator<Coroutine>
    {
        internal float delay;
        internal ICallable callback;
        internal JObject owner;
        public DelayedCallbackGenerator(float delay, ICallable callback, JObject self_)
        {
            this.delay = delay;
            this.callback = callback;
            owner = self_;
        }
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new DelayedCallbackEnumerator(delay, callback, owner);
        }
        [Serializable]
        internal sealed class DelayedCallbackEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int step;
            internal float delay;
            internal ICallable callback;
            internal JObject owner;
            public DelayedCallbackEnumerator(float delay, ICallable callback, JObject self_) : base()
            {
                this.delay = delay;
                this.callback = callback;
                owner = self_;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                step = owner.NextTickId();
                return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(((int)((0))), delay)));
            resume2:
                if (!owner.IsBeforeTickLimit(step) && callback != null)
                {
                    object expr0 = callback.Call(new object[((int)((0)))]);
                }
                return YieldDefault(1);
            }
        }
    }
    [Serializable]
    internal sealed class TimedCallbackGenerator : GenericGenerator<Coroutine>
    {
        internal float delay;
        internal ICallable callback;
        internal JObject owner;
        public TimedCallbackGenerator(float delay, ICallable callback, JObject self_)
        {
            this.delay = delay;
            this.callback = callback;
            owner = self_;
        }
        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new TimedCallbackEnumerator(delay, callback, owner);
        }
        [Serializable]
        internal sealed class TimedCallbackEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal int step;
            internal float delay;
            internal ICallable callback;
            internal JObject owner;
            public TimedCallbackEnumerator(float delay, ICallable callback, JObject self_) : base()
            {
                this.delay = delay;
                this.callback = callback;
                owner = self_;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                step = owner.NextTickId();
                return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(((int)((0))), delay)));
            resume2:
                if (!owner.IsBeforeTickLimit(step) && callback != null)
                {
                    object expr0 = callback.Call(new object[((int)((0)))]);
                }
                return YieldDefault(1);
            }
        }
    }
}
