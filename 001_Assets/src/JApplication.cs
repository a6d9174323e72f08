/*
 * Runs a scene of JObjects once per frame: it finds the JMap root, sizes it to the screen
 * resolution, ticks the updater objects, sends mouse presses to the object under the cursor and
 * animates a full-screen fade panel. RegisterObject fills object_list, which is used for hit
 * testing and the startup check. UnregisterObject and RemoveUpdater only queue changes, and
 * alter_objects applies them at the start of each Update, so the tick loop never sees updater_list
 * change while it iterates. The fade-starting methods set shared fade state, and the end of Update
 * advances it frame by frame.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class JApplication : MonoBehaviour
{
    /// <summary>
    /// Never assigned here, so it stays 0 and Start places JMap at z = 0.
    /// </summary>
    private float map_z;
    private float camera_z;
    private float fade_panel_z;
    /// <summary>
    /// Every registered object, in registration order; hit testing and the one-time startup check
    /// both scan it.
    /// </summary>
    private List<JObject> object_list;
    /// <summary>
    /// Objects ticked each frame. It and the two queues are always created together, so they are
    /// either all null or all non-null.
    /// </summary>
    private List<JObject> updater_list;
    private List<JObject> adding_list;
    private List<JObject> removing_list;
    public bool is_debug_mode_;
        
    private bool is_awoken;
    private bool is_calc_center;
    private Vector2 resolution;
    private JObject jmap_;
    private JRectangle p_fade;
    private JObject low_block;
    private bool is_brightning;
    private bool is_darkening;
    private float fade_duration;
    private float fade_timer;
    /// <summary>
    /// Fade panel opacity, from 0 (clear) to 1 (opaque); Update drives it toward 0 when brightening
    /// and toward 1 when darkening.
    /// </summary>
    private float fade_val;
    private float start_fade_val;
    private Color fade_color;
    private Color start_color;
    private Color target_color;
    private Vector3 drag_start_pos;
    private float start_drag_time;
    private Vector3 last_cursor_pos;
    /// <summary>
    /// The object under the cursor when the current press began, or null when no press is active or
    /// nothing was hit.
    /// </summary>
    private JObject SELECTED;
    private TouchScreenKeyboard keyboard;
    private Boo.Lang.ICallable command;
    private bool is_resolution_ready;
    /// <summary>
    /// Timing and count totals gathered over 30 frames and then reset in Update.
    /// </summary>
    private float total_time;
    private float total_update_time;
    private float total_updater_time;
    private int total_frame_num;
    private int total_object_num;
    private int total_num;
    private System.DateTime init_date;

    /// <summary>
    /// A camera at z = -10 sits in front of JMap, which Start places at z = 0, and the fade panel's
    /// local z of -1 puts it in front of JMap's other children.
    /// </summary>
    public JApplication()
    {
        camera_z = -10;
        fade_panel_z = -1f;
        fade_duration = 0.5f;
        fade_color = new Color(0, 0, 0);
        start_color = new Color(0, 0, 0);
        target_color = new Color(0, 0, 0);
        total_frame_num = 0;
    }

    [System.NonSerialized]
    private static int DRAG_THLESH_SQ = 10;
    [System.NonSerialized]
    private static float LONG_PRESS_TIME = 0.25f;

    public virtual void Awake()
    {
        is_awoken = false;
        is_resolution_ready = false;
        // Caps rendering at 30 frames per second and keeps the device screen from sleeping.
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // thresh ∝ (画面の高さ) ^ 2
        DRAG_THLESH_SQ = (int)(10 * (Screen.height / 640f) * (Screen.height / 640f));
    }
        
    public virtual void Start()
    {
        GameObject map = GameObject.Find("JMap");
        JObject jmap = map.GetComponent<JObject>();
            
        // Without a JObject on JMap the rest of setup is skipped, leaving jmap_, the resolution
        // and the fade panel unset.
        if (jmap == null) {
            Debug.LogError("InitScript.cs Error >> Can not find JMap.");
            return;
        }
            
        Vector3 pos = map.transform.position;
        pos.z = map_z;
        map.transform.position = pos;
            
        jmap_ = jmap;
        // カメラのz軸を設定する
        Camera.main.transform.position = new Vector3(0, 0, camera_z);
            
        // 解像度を得る
        if (!is_resolution_ready) {
            // The resolution is taken only once; Update repeats this block only if Start did not
            // get this far.
            Vector2 resolution = get_window_resolution();
            jmap.UpdateScreenPosition(resolution);
            jmap.UpdateScaledSize(resolution);
            is_resolution_ready = true;
            SetResolution(resolution);
        }
            
        // 表示位置を調整。
        jmap.SetPosition(new Vector4(0, 0, 0, 0));
        jmap.SetSize(new Vector4(1, 1, 0, 0));
            
        // フェードインコンポーネントと、フェードさせるブロックを取得する
        p_fade = (JRectangle) jmap.FindChild("BlackPanel");
        low_block = p_fade != null ? p_fade.FindChild("low") : null;
        if (p_fade != null) {
            p_fade.SetSize(new Vector4(1, 1, 0, 0));
            p_fade.SetPosition(new Vector4(0, 0, 0, 0));
            // fade_val is 0 on the first Start, so the panel begins clear and hidden.
            p_fade.SetAlpha(fade_val);
            p_fade.SetVisible(fade_val > 0);
                
            // 手前に設置。
            Vector3 fade_pos = p_fade.gameObject.transform.localPosition;
            fade_pos.z = fade_panel_z;
            p_fade.gameObject.transform.localPosition = fade_pos;
        }
    }
        
    public virtual void OnLoadComplete()
    {}
        
    public virtual bool IsDebugMode()
    {
        return is_debug_mode_;
    }
    
    /// <summary>
    /// Duplicates are not checked, so an object registered twice is scanned twice.
    /// </summary>
    public virtual void RegisterObject(JObject jobc)
    {
        if (object_list == null)
            object_list = new List<JObject>();
        object_list.Add(jobc);
    }
        
    /// <summary>
    /// Queues jobc to be added to updater_list at the next alter_objects and cancels any pending
    /// removal of it; repeated calls leave a single queued entry.
    /// </summary>
    public virtual void UnregisterObject(JObject jobc)
    {
        if (updater_list == null) {
            updater_list = new List<JObject>();
            removing_list = new List<JObject>();
            adding_list = new List<JObject>();
        }
            
        if (removing_list.Contains(jobc)) {
            removing_list.Remove(jobc);
        }
            
        if (!adding_list.Contains(jobc)) {
            adding_list.Add(jobc);
        }
    }
        
    /// <summary>
    /// Queues jobc for removal from updater_list and cancels any pending addition, so an object is
    /// never in both queues at once.
    /// </summary>
    public virtual void RemoveUpdater(JObject jobc)
    {
        if (updater_list == null) {
            updater_list = new List<JObject>();
            removing_list = new List<JObject>();
            adding_list = new List<JObject>();
        }
            
        if (adding_list.Contains(jobc)) {
            adding_list.Remove(jobc);
        }
            
        if (!removing_list.Contains(jobc)) {
            removing_list.Add(jobc);
        }
    }

    // 追加・削除の予約をアップデータlistに反映する
    private void alter_objects()
    {
        // Removals are applied before additions. Additions skip objects already present, so
        // updater_list never holds duplicates.
        if (updater_list == null) {
            updater_list = new List<JObject>();
            removing_list = new List<JObject>();
            adding_list = new List<JObject>();
        }

        if (removing_list.Count > 0) {
            if (updater_list.Count > 0) {
                for (int i = 0; i < removing_list.Count; i++)
                    updater_list.Remove(removing_list[i]);
            }
            removing_list.Clear();
        }

        if (adding_list.Count > 0) {
            for (int i = 0; i < adding_list.Count; i++) {
                if (!updater_list.Contains(adding_list[i]))
                    updater_list.Add(adding_list[i]);
            }
            adding_list.Clear();
        }
    }
        
    /// <summary>
    /// Returns null when there is no main camera, or when it has no tk2dCamera component.
    /// </summary>
    private tk2dCamera get_tk2d_camera()
    {
        //メインカメラを取ってくる。
        Camera bc = Camera.main;
            
        if (bc == null) {
            return null;
        }
            
        //ベースカメラから、カメラの参照をつなげて取ってくる
        return bc.GetComponent<tk2dCamera>();
    }
        
    private Vector2 get_window_resolution()
    {
        JApplication tar = this;
        
        tk2dCamera cam = tar.get_tk2d_camera();
            
        // Falls back to a 640×1136 portrait resolution when no tk2dCamera exists.
        if (cam == null) {
            Debug.LogError("Can not find tk2dCamera.");
            return new Vector2(640, 1136);
        }
            
        // Refreshes the camera so ScaledResolution is current before it is read.
        cam.UpdateCameraMatrix();
            
        // 0をチェック
        Vector2 temp = (cam.ScaledResolution.x * cam.ScaledResolution.y != 0)
            ? cam.ScaledResolution
            : (new Vector2(Screen.width, Screen.height));
        // If either scaled dimension is zero, their product is zero and the raw screen pixel size
        // is used instead.
        return temp;
    }
        
    public virtual Vector2 GetResolution()
    {
        return resolution;
    }
        
    public virtual void SetResolution(Vector2 res)
    {
        resolution = res;
        is_calc_center = true;
    }
    
    /// <summary>
    /// Converts Input.mousePosition from screen pixels into resolution units; with Screen.width
    /// 1280 and resolution.x 640, a cursor at x = 1000 maps to 500.
    /// </summary>
    public virtual Vector2 GetMousePosition()
    {
        if (!is_calc_center) {
            Debug.LogError("check script order. JLayer.Start must be called before get_nomalized_cursor().");
        }
        
        // The error is only logged. While resolution is still zero, both coordinates scale to 0.
        Vector2 result = Input.mousePosition;
            
        // 調整
        if (Screen.width != resolution.x)
            result.x = result.x * (resolution.x / Screen.width);
        if (Screen.height != resolution.y)
            result.y = result.y * (resolution.y / Screen.height);
            
        return result;
    }
        
    // マウスポインタがあるオブジェクトを探す。
    private JObject get_hitobj(Vector3 pos)
    {
        // Returns the active, visible object passing HitTest with the smallest GetDepth. On equal
        // depths the strict comparison keeps the earlier registered object.
        float z = 0;
        JObject result = null;
            
        JObject temp = null;
        int to = object_list.Count;
        for (int i = 0; i < to; i++) {
            temp = object_list[i];
                
            if (!temp.IsActiveAndVisible()) {
                continue;
            }
                
            if (!temp.HitTest(pos)) {
                continue;
            }
                
            if (result == null) {
                z = temp.GetDepth();
                result = temp;
            } else {
                float depth = temp.GetDepth();
                if (depth < z) {
                    z = depth;
                    result = temp;
                }
            }
        }
        return result;
    }
        
    public virtual void ResetFade()
    {
        ResetFadeToColor(new Color(0, 0, 0));
    }
        
    /// <summary>
    /// Makes the panel fully opaque in the given color at once and stops any running fade.
    /// </summary>
    public virtual void ResetFadeToColor(Color color)
    {
        fade_val = 1f;
        is_brightning = false;
        is_darkening = false;
        if (low_block != null)
            low_block.ClearEffects();
            
        if (p_fade != null) {
            p_fade.SetAlpha(fade_val);
            p_fade.SetVisible(true);
            p_fade.SetColor(color);
        }
    }
        
    /// <summary>
    /// Starts fading the panel out. A duration of 0 clears it at once; otherwise Update removes
    /// start_fade_val / duration per second, so any starting opacity reaches 0 in the given number
    /// of seconds.
    /// </summary>
    public virtual void SetFadeTarget(float duration)
    {
        low_block.ClearEffects();
            
        if (duration == 0) {
            fade_val = 0;
                
            if (p_fade != null)
                p_fade.SetVisible(false);
            is_brightning = false;
            is_darkening = false;
        } else {
            // Keeps the current fade_val as the starting point, so a fade-out can begin from a
            // partly dark panel.
            start_fade_val = fade_val;
            is_brightning = true;
            fade_duration = duration;
            is_darkening = false;
                
            if (p_fade != null) {
                p_fade.SetAlpha(fade_val);
                p_fade.SetVisible(true);
            }
        }
    }

    public virtual void StartFade(float duration, Color color)
    {
        StartFadeAnimated(duration, color, false);
    }
        
    /// <summary>
    /// Starts darkening from the current fade_val toward 1 over duration seconds, blending the
    /// color from start_color to target_color. fade_timer is reset to 0, and the end of Update uses
    /// it for the blend.
    /// </summary>
    public virtual void StartFadeAnimated(float duration, Color color, bool doInstant)
    {
        start_fade_val = fade_val;
        is_brightning = false;
        fade_duration = duration;
        is_darkening = true;
        fade_timer = 0;
            
        // While the panel is fully clear, the old color is never seen, so the color jumps straight
        // to the target.
        if (fade_val == 0) {
            start_color = color;
            target_color = color;
            fade_color = color;
        } else {
            start_color = fade_color;
            target_color = color;
        }
            
        // The low block is used only for non-instant black fades; any other color, or doInstant,
        // hides it.
        if (color != new Color(0, 0, 0) || doInstant) {
            if (low_block != null)
                low_block.SetVisible(false);
        } else if (low_block != null) {
            // On an already opaque panel, the low block gets a ScaleTween from its alpha, or 0 if
            // it was hidden, to 1 over duration; otherwise it is reset hidden at alpha 0.
            if (fade_val == 1) {
                low_block.ClearEffects();
                if (!low_block.IsActiveAndVisible())
                    low_block.SetAlpha(0);
                low_block.AddEffect(new ScaleTween(low_block.GetAlpha(), 1, duration));
                low_block.SetVisible(true);
            } else {
                low_block.ClearEffects();
                low_block.SetAlpha(0);
                low_block.SetVisible(false);
            }
        }
            
        if (p_fade != null) {
            p_fade.SetAlpha(fade_val);
            p_fade.SetVisible(true);
        }
    }
        
    /// <summary>
    /// Clears low block effects first, then starts a non-instant black darkening.
    /// </summary>
    public virtual void FadeTo(float duration)
    {
        if (low_block != null)
            low_block.ClearEffects();
        StartFadeAnimated(duration, new Color(0, 0, 0), false);
    }

    /// <summary>
    /// A duration of 0 hides the low block at once; otherwise a ScaleTween toward 0 is added only
    /// while the block is active and visible.
    /// </summary>
    public virtual void FadeOutLowBlock(float duration)
    {
        if (low_block == null) {
            return;
        }

        if (duration == 0) {
            low_block.SetVisible(false);
        } else if (low_block.IsActiveAndVisible()) {
            low_block.AddEffectWithRepeat(new ScaleTween(low_block.GetAlpha(), 0, duration), 0, false);
        }
    }

    public virtual bool HasKeyboardSupport()
    {
        return true;
    }
        
    /// <summary>
    /// Opens a NamePhonePad keyboard with empty text and autocorrection off, and keeps
    /// called_method in command.
    /// </summary>
    public virtual void OpenKeyboard(Boo.Lang.ICallable called_method)
    {
        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.NamePhonePad, false);
        command = called_method;
    }
    
    // Update is called once per frame
    public virtual void Update()
    {
        JApplication tar = this;    
        
        // フレーム数計測
        if (total_frame_num < 30) init_date = System.DateTime.Now;
        total_frame_num += 1;

        // かかった時間を累積しておく。
        System.DateTime st = System.DateTime.Now;
            
        // 解像度を得る
        if (!is_resolution_ready) {
            // Gets the resolution on the first Update if Start returned before doing so.
            Vector2 res = tar.get_window_resolution();
            jmap_.UpdateScreenPosition(res);
            jmap_.UpdateScaledSize(res);
            is_resolution_ready = true;
            SetResolution(res);
        }
            
        int update_count = 0;
            
        // アップデータlist
        System.DateTime updater_st = System.DateTime.Now;
            
        // オブジェクトとしてのオペ
        tar.alter_objects();
            
        // alter_objects has just run, so updater_list is non-null and already includes this
        // frame's queued changes.
        JObject o = null;
        int node_num = object_list != null ? object_list.Count : 0;
        int u_num = updater_list.Count;
            
        if (object_list != null) {
            // u_num is read before ticking, and UpdateTick calls that queue changes only touch the
            // pending queues, so this pass sees a fixed list.
            for (int i = 0; i < u_num; i++) {
                o = updater_list[i];
                // A time scale of zero or less skips the tick, which pauses that object.
                if (o.time_scaler_ <= 0) continue;
                System.DateTime a = System.DateTime.Now;
                o.UpdateTick();
                total_updater_time = (float) (total_updater_time + (System.DateTime.Now - a).TotalMilliseconds);
                update_count += 1;
            }
        }
            
        total_object_num = total_object_num + node_num;
        total_num = total_num + update_count;
        total_update_time = (float) (total_update_time + (System.DateTime.Now - updater_st).TotalMilliseconds);
            
        // 初期化処理チェック
        if (object_list != null && !is_awoken) {
            // Runs once: after every registered object reports is_awoken_, it refreshes the camera
            // and calls OnPressed on each object. is_awoken then stays true, so objects registered
            // later never get this call.
            bool all_awoken = true;
            for (int i = 0; i < node_num; i++) {
                o = object_list[i];
                    
                if (!o.is_awoken_) {
                    all_awoken = false;
                    break;
                }
            }
            if (all_awoken) {
                is_awoken = true;
                tk2dCamera camera = tar.get_tk2d_camera();
                camera.UpdateCameraMatrix();
                for (int i = 0; i < node_num; i++) {
                    o = object_list[i];
                    o.OnPressed();
                }
            }
        }
            
        //PC用。現在のマウスの位置を取得。
        Vector3 cpos = GetMousePosition();
        // Cursor movement since the previous frame, in resolution units.
        Vector3 diff = cpos - last_cursor_pos;
        last_cursor_pos = cpos;
            
        if (Input.GetMouseButton(0)) {
            if (SELECTED != null) {
                // A move callback is sent only on frames where the cursor actually moved.
                if (diff.sqrMagnitude > 0) SELECTED.InvokeMoveCallback(diff);
                    
                // 一定時間動かさずに押し続けた場合は長押しと判定
                if ((Time.time - start_drag_time) > LONG_PRESS_TIME) {
                    // A long press needs the hold to last longer than LONG_PRESS_TIME without
                    // drifting past the threshold. If the layout callback returns true, the
                    // selection is dropped, so release sends no exit or click, and the next frame
                    // with the button down hit-tests again and starts a new press.
                    if (!((cpos - drag_start_pos).sqrMagnitude > DRAG_THLESH_SQ)) {
                        if (SELECTED.InvokeLayoutCallback()) {
                            SELECTED = null;
                            drag_start_pos = new Vector3(0, 0, 0);
                            start_drag_time = -10;
                        }
                    }
                }
            } else {
                // ドラッグ開始(クリック)処理を実行。
                JObject temp = tar.get_hitobj(cpos);
                // When nothing is hit, SELECTED stays null and this branch hit-tests again on
                // every held frame, so dragging onto an object later selects it.
                if (temp != null)
                    temp.InvokeEnterCallback();
                    
                SELECTED = temp;
                drag_start_pos = cpos;
                start_drag_time = Time.time;
            }
        } else {
            // ドラッグ終了(クリック終了)処理を実行。
                
            // マウスから離れた時点での判定を実施
            if (SELECTED != null) {
                // Release over the pressed object sends exit and then a click, but only if the
                // cursor stayed within the threshold. With a threshold of 10, a move of (3, 2) is
                // 13 squared and gives no click. Release elsewhere sends exit to the pressed
                // object only.
                JObject temp = tar.get_hitobj(cpos);
                if (SELECTED == temp) {
                    temp.InvokeExitCallback();
                        
                    // 移動しない場合のみクリック
                    if (!((cpos - drag_start_pos).sqrMagnitude > DRAG_THLESH_SQ)) {
                        temp.InvokeFrameCallback();
                    }
                } else {
                    SELECTED.InvokeExitCallback();
                }
            }
                
            SELECTED = null;
            // Resets the press state to fixed placeholder values until the next press.
            drag_start_pos = new Vector3(-60, -10, -40);
            start_drag_time = -5;
        }
            
        // 集計完了。
        total_time = (float) (total_time + (System.DateTime.Now - st).TotalMilliseconds);
            
        // ある程度集計したら、必要な情報だけ残す。
        if (total_frame_num >= 30) {
            // Totals restart every 30 frames.
            total_frame_num = 0;
            total_time = 0;
            total_update_time = 0;
            total_updater_time = 0;
            total_object_num = 0;
            total_num = 0;
            init_date = System.DateTime.Now;
        }
            
        if (p_fade == null) {
            return;
        }
            
        float v;
        // Once the panel is clear and not darkening there is nothing to animate, and the alpha
        // update is skipped.
        if (fade_val <= 0 && !is_darkening) {
            return;
        }
            
        if (is_brightning) {
            // Starting from 0.6 over 0.5 s, this subtracts 1.2 per second, about 0.04 per frame at
            // 30 fps.
            fade_val -= Time.deltaTime / fade_duration * start_fade_val;
            if (fade_val < 0) {
                fade_val = 0;
                is_brightning = false;
                p_fade.SetVisible(false);
            }
                
            p_fade.SetColor(fade_color);
        } else if (is_darkening) {
            fade_timer += Time.deltaTime;
            // v is the elapsed fraction, capped at 1.
            v = fade_timer / fade_duration;
            if (v > 1) v = 1;
                
            // Blends from start_fade_val to 1; from 0.2 over 0.5 s, after 0.25 s v = 0.5 gives
            // 0.6.
            fade_val = v * (1f - start_fade_val) + start_fade_val;
            fade_color = start_color * (1 - v) + target_color * v;
                
            if (v >= 1) {
                fade_val = 1;
                fade_color = target_color;
                is_darkening = false;
            }
                
            p_fade.SetColor(fade_color);
        }
            
        // The alpha is pushed to the panel only when it differs from fade_val.
        if (p_fade.GetAlpha() != fade_val) p_fade.SetAlpha(fade_val);
    }

    public virtual void OnCleanup()
    {}
}
