/*
 * Drives a pool of ten firework particle objects as a timed show that stops by itself. Initialize
 * builds the pool once. Play starts a show, or lengthens one already running, and turns on forced
 * updates. On each OnTick the objects launch in a staggered order, each one relaunching at a
 * random spot inside the clone area whenever its countdown runs out. OnTick calls Finish once the
 * elapsed time passes the end time. OnInitialize stores the newest instance so GetInstance can
 * return it.
 */
using JsonFx.Json;
using Boo.Lang;
using Boo.Lang.Runtime;
using System.Collections.Generic;

[System.Serializable]
public class DFFireWorks : JObject
{
    
    /// <summary>
    /// Set by OnInitialize; GetInstance returns null until some instance has been initialized.
    /// </summary>
    [System.NonSerialized]
    private static DFFireWorks instance;
    
    [System.NonSerialized]
    private static int PS_CNT = 10;
    
    /// <summary>
    /// Countdown an object gets after each relaunch, so every object fires again about every 1.1 s
    /// of ticked time.
    /// </summary>
    [System.NonSerialized]
    private static float MIN_PS_ELAP_SEC = 1.10000001f;
    
    /// <summary>
    /// psList and psElapList run in parallel: entry i of psElapList is the countdown for object i
    /// of psList. Both stay null until Initialize, and Play and Deactivate return early while
    /// psList is null.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> psList;
    
    private System.Collections.Generic.List<float> psElapList;
    
    private bool isPlaying;
    
    /// <summary>
    /// elap counts seconds since the current show started; endElap is the elap value at which
    /// OnTick ends the show.
    /// </summary>
    private float elap;
    
    private float endElap;
    
    public DFFireWorks():
        base()
    {
    }
    
    public static DFFireWorks GetInstance()
    {
        return instance;
    }
    public override void OnInitialize()
    {
        DFFireWorks.instance = this;
    }
    public virtual void Initialize()
    {
        // A non-null pool means Initialize already ran, so later calls leave the existing objects
        // untouched.
        if (!RuntimeServices.EqualityOperator(psList, null))
        {
            return;
        }
        
        psList = new System.Collections.Generic.List<UnityEngine.GameObject>();
        psElapList = new System.Collections.Generic.List<float>();
        Core.SpriteCache.pub().preload("Effects/Particles/FireWorks");
        for (int i = 0; i < DFFireWorks.PS_CNT; i += 1)
        {
            UnityEngine.GameObject obj = Core.SpriteCache.pub().obtain("Effects/Particles/FireWorks", cachedTransform);
            UnityEngine.Vector3 pos = obj.transform.localPosition;
            // Every object keeps local z at -20, and OnTick writes the same z whenever it moves
            // one.
            pos.z = -20;
            obj.transform.localPosition = pos;
            // Objects start hidden; OnTick is what activates them.
            obj.SetActive(false);
            psList.Add(obj);
            psElapList.Add(0f);
        }
        
    }
    public virtual void Deactivate()
    {
        if (RuntimeServices.EqualityOperator(psList, null))
        {
            return;
        }
        
        for (int i = 0; i < psList.Count; i += 1)
        {
            psList[i].SetActive(false);
        }
        
        this.isPlaying = false;
        ((JObject)this).SetForcedUpdate(false);
    }
    /// <summary>
    /// Ends the show without hiding the particle objects, since hiding them is Deactivate's job. It
    /// also fades out the audio layer that Play started.
    /// </summary>
    public virtual void Finish()
    {
        isPlaying = false;
        ((JObject)this).SetForcedUpdate(false);
        DFAudioPlayer.GetInstance().FadeOutLayer(3.20000005f);
    }
    public virtual void Play(JObject parent, float playSec)
    {
        Play(parent, playSec, false);
    }
    public virtual void Play(JObject parent, float playSec, bool isSilence)
    {
        if (RuntimeServices.EqualityOperator(psList, null))
        {
            return;
        }
        
        // Calling Play during a show never shortens it, because the end time moves only when the
        // new duration is longer than what remains. Example: with elap 2, endElap 5 and playSec 4,
        // remainSec is 3, so endElap grows by 1 to 6 and the show ends 4 s from now.
        if (isPlaying)
        {
            float remainSec = 0f;
            // Clamps remainSec at 0 when elap has already passed endElap.
            if (endElap - elap > 0f)
            {
                remainSec = endElap - elap;
            }
            
            if (!(remainSec < playSec))
            {
                return;
            }
            
            endElap += playSec - remainSec;
        }
        else
        {
            DFAudioPlayer.GetInstance().PlayLayer("Se/gacha01");
            if (!isSilence)
            {
                DFAudioPlayer.GetInstance().PlaySfx("Bgm/008GachaDemo");
            }
            
            // Deactivate clears isPlaying and forced updates, so it has to run before both are set
            // again below.
            Deactivate();
            elap = 0f;
            isPlaying = true;
            int i = 0;
            // Staggers the first launches 0.1 s apart: with ten objects the countdowns start at 0,
            // 0.1, … 0.9, and the one at 0 fires on the first tick.
            for (; i < psElapList.Count; i += 1)
            {
                psElapList[i] = i * 0.100000001f;
            }
            
            // A playSec of 0 gives endElap 0, which OnTick never treats as an end, so that show
            // keeps running until Deactivate.
            endElap = playSec;
            ((JObject)this).SetForcedUpdate(true);
            // Moves the effect to one unit below the parent's world z and keeps its own x and y.
            float newZ = parent.cachedTransform.position.z - 1;
            UnityEngine.Vector3 now = cachedTransform.position;
            now.z = newZ;
            cachedTransform.position = now;
        }
        
    }
    public override void OnTick(float deltaSec)
    {
        // Each relaunch picks x and y uniformly within this size. Example: a 400 by 300 area with
        // random values 0.5 and 0.25 puts the object at (200, 75).
        UnityEngine.Vector2 rangeSize = ((JObject)this).getSizeForClone();
        elap += deltaSec;
        if (elap > endElap && endElap > 0f)
        {
            Finish();
            return;
        }
        
        int i = 0;
        while (i < psElapList.Count)
        {
            psElapList[i] -= deltaSec;
            // When a countdown drops below 0 it resets to MIN_PS_ELAP_SEC and its object is
            // relaunched. Turning the object off and then on re-enables it at the new spot.
            if (psElapList[i] < 0f)
            {
                psElapList[i] = MIN_PS_ELAP_SEC;
                UnityEngine.Vector2 offset;
                offset.x = rangeSize.x * UnityEngine.Random.value;
                offset.y = rangeSize.y * UnityEngine.Random.value;
                psList[i].transform.localPosition = new UnityEngine.Vector3(offset.x, offset.y, -20f);
                psList[i].SetActive(false);
                psList[i].SetActive(true);
            }
            
            i += 1;
        }
        
    }
}
