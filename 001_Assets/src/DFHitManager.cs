/*
 * Shows combat hit feedback from fixed pools: hit, block and burst sprites, floating numbers, and
 * four pooled effect-object sets. OnInitialize finds the child sprites and number objects once.
 * SetupSprites must run before any hit is shown: it assigns the clips, binds each hit sprite's
 * completion handler, and builds the effect pools through CreatePools. ProcessHit is the main
 * entry point: it plays a sound, starts the flash, block and hit coroutines, and claims free
 * number slots whose start delay grows by numberDelay for each item. Each slot's active flag and
 * clock live in parallel arrays; OnTick advances them every frame, and the nested handlers and
 * enumerators free slots when their animation ends.
 */
using System.Collections.Generic;
using Boo.Lang;
using Core;
using UnityEngine;

[System.Serializable]
public partial class DFHitManager : JObject
{
/// <summary>
/// hitSpriteActive[i] marks hit sprite i as claimed by a running hit sequence. HitAnimationHandler
/// writes it again when that sprite's clip completes.
/// </summary>
private JAnimatedSprite[] hitSprites;
private bool[] hitSpriteActive;
/// <summary>
/// The block sprites use the same claim-and-release scheme. BlockSequenceEnumerator claims a slot
/// and BlockFlashHandler writes its flag when the grow-and-fade finishes.
/// </summary>
private JAnimatedSprite[] blockSprites;
private bool[] blockSpriteActive;
/// <summary>
/// The burst sprites are claimed by FlashSequenceEnumerator and released through BurstFlashHandler.
/// All three sprite arrays are sized from hitSprites.Length, so one index addresses a matching hit,
/// block and burst sprite.
/// </summary>
private JSprite[] burstSprites;
private bool[] burstSpriteActive;
/// <summary>
/// Every damageNumber* array has damageNumbers.Length entries, and an index means the same slot in
/// all of them. SpawnDamageNumber, SpawnLabel and SpawnComboNumber each claim the first slot whose
/// active flag is false.
/// </summary>
private DFDamageNumber[] damageNumbers;
private bool[] damageNumberActive;
/// <summary>
/// A moving number's position is computed from its origin plus its velocity times its clock.
/// </summary>
private Vector2[] damageNumberOrigins;
private Vector2[] damageNumberVelocities;
/// <summary>
/// Each slot's clock starts at minus its spawn delay, so the delay is counted off before the number
/// starts moving.
/// </summary>
private float[] damageNumberTimes;
/// <summary>
/// A null trajectory tells OnTick to leave the slot's position, scale and alpha alone. The
/// fixed-effect number types and combo numbers get no trajectory.
/// </summary>
private TrajectoryCalculator[] damageNumberTrajectories;
private float[] damageNumberScales;
/// <summary>
/// The hit effect pool is a ring buffer: hitEffectIndex is the next slot to overwrite, whether or
/// not that slot is still pending.
/// </summary>
private GameObject[] hitEffects;
private Transform[] hitEffectTransforms;
private int hitEffectIndex;
/// <summary>
/// hitEffectDelays holds each slot's countdown to deferred activation, which OnTick runs down.
/// hitEffectTimes and hitEffectCenters record when and where each slot last fired, and
/// SpawnHitEffect uses them to drop near-duplicate spawns.
/// </summary>
private float[] hitEffectDelays;
private System.DateTime[] hitEffectTimes;
private Vector2[] hitEffectCenters;
/// <summary>
/// The block effect pool uses the same ring, delay and throttle scheme as the hit effect pool, with
/// its own arrays and cursor.
/// </summary>
private GameObject[] blockEffects;
private Transform[] blockEffectTransforms;
private int blockEffectIndex;
private float[] blockEffectDelays;
private System.DateTime[] blockEffectTimes;
private Vector2[] blockEffectCenters;
/// <summary>
/// The extra effect pool also uses the same ring, delay and throttle scheme, with its own arrays
/// and cursor.
/// </summary>
private GameObject[] extraEffects;
private Transform[] extraEffectTransforms;
private int extraEffectIndex;
private float[] extraEffectDelays;
private System.DateTime[] extraEffectTimes;
private Vector2[] extraEffectCenters;
/// <summary>
/// Impact effects use only a ring cursor. They have no delay, time or center tracking, so every
/// request is shown at once.
/// </summary>
private GameObject[] impactEffects;
private int impactEffectIndex;
/// <summary>
/// While this is set, ProcessHit shows no combo number, and a hit sequence started with a null
/// label ends before showing a sprite.
/// </summary>
private bool hitsSuppressed;
/// <summary>
/// ProcessHit compares this value against bxn thresholds. At or above the first threshold it forces
/// a combo number even when few hits were counted, and past the second it is shown instead of the
/// counted hits.
/// </summary>
private int comboOverride;
/// <summary>
/// numberDelay is the shared stagger step. ProcessHit adds it after each spawned number and uses it
/// to scale its return value. It also sets the wait between the two hit sprites and the length of
/// the burst flash.
/// </summary>
[System.NonSerialized]
private static float numberDelay = EmbeddedResourceLoader.ste(121486);

/// <summary>
/// The constructor sets only comboOverride. The pools are not built until OnInitialize and
/// SetupSprites run.
/// </summary>
public DFHitManager()
{
    comboOverride = EmbeddedResourceLoader.bxn(121482);
}

/// <summary>
/// OnInitialize looks up the sprite children by a name prefix plus an index and starts every slot
/// hidden and unclaimed with bxn flags. A child that is missing or of another type makes the as
/// cast yield null.
/// </summary>
public override void OnInitialize()
{
    hitSprites = new JAnimatedSprite[EmbeddedResourceLoader.bxn(120338)];
    hitSpriteActive = new bool[hitSprites.Length];
    burstSprites = new JSprite[hitSprites.Length];
    burstSpriteActive = new bool[hitSprites.Length];
    blockSprites = new JAnimatedSprite[hitSprites.Length];
    blockSpriteActive = new bool[blockSprites.Length];
    for (int i = EmbeddedResourceLoader.bxn(120342); i < hitSprites.Length; i += EmbeddedResourceLoader.bxn(120382))
    {
        // The hit, block and burst child names add a bxn offset to the loop index. The damage
        // number names below use the index directly.
        hitSprites[i] = FindChild(SecondaryResourceLoader.bxs(155161) + (i + EmbeddedResourceLoader.bxn(120346))) as JAnimatedSprite;
        hitSprites[i].SetVisible(EmbeddedResourceLoader.bxn(120350) != 0);
        hitSpriteActive[i] = EmbeddedResourceLoader.bxn(120354) != 0;
        blockSprites[i] = FindChild(SecondaryResourceLoader.bxs(9455) + (i + EmbeddedResourceLoader.bxn(120358))) as JAnimatedSprite;
        blockSprites[i].SetVisible(EmbeddedResourceLoader.bxn(120362) != 0);
        blockSpriteActive[i] = EmbeddedResourceLoader.bxn(120366) != 0;
        burstSprites[i] = FindChild(SecondaryResourceLoader.bxs(155182) + (i + EmbeddedResourceLoader.bxn(120370))) as JSprite;
        burstSprites[i].SetVisible(EmbeddedResourceLoader.bxn(120374) != 0);
        burstSpriteActive[i] = EmbeddedResourceLoader.bxn(120378) != 0;
    }
    // The number slots are sized separately from the sprite slots. All seven parallel arrays take
    // damageNumbers.Length, so one index stays valid across them.
    damageNumbers = new DFDamageNumber[EmbeddedResourceLoader.bxn(120386)];
    damageNumberActive = new bool[damageNumbers.Length];
    damageNumberVelocities = new Vector2[damageNumbers.Length];
    damageNumberOrigins = new Vector2[damageNumbers.Length];
    damageNumberTimes = new float[damageNumbers.Length];
    damageNumberTrajectories = new TrajectoryCalculator[damageNumbers.Length];
    damageNumberScales = new float[damageNumbers.Length];
    for (int i = EmbeddedResourceLoader.bxn(120390); i < damageNumbers.Length; i += EmbeddedResourceLoader.bxn(120398))
    {
        // Here the cast is a direct cast, not as, so a child of another type throws
        // InvalidCastException instead of leaving null.
        damageNumbers[i] = (DFDamageNumber)FindChild(SecondaryResourceLoader.bxs(152834) + i);
        damageNumberActive[i] = EmbeddedResourceLoader.bxn(120394) != 0;
    }
    SetForcedUpdate(EmbeddedResourceLoader.bxn(120402) != 0);
}

/// <summary>
/// ResetState hides every sprite and number slot, writes its active flag, and resets comboOverride
/// and hitsSuppressed. It leaves the effect pools, their ring cursors and the number trajectories
/// untouched.
/// </summary>
public virtual void ResetState()
{
    for (int i = EmbeddedResourceLoader.bxn(120406); i < hitSprites.Length; i += EmbeddedResourceLoader.bxn(120434))
    {
        hitSprites[i].SetVisible(EmbeddedResourceLoader.bxn(120410) != 0);
        hitSpriteActive[i] = EmbeddedResourceLoader.bxn(120414) != 0;
        // Block sprites, burst sprites and damage numbers have their effects cleared before
        // hiding, so an unfinished effect cannot keep driving them. Hit sprites are only hidden.
        blockSprites[i].ClearEffects();
        blockSprites[i].SetVisible(EmbeddedResourceLoader.bxn(120418) != 0);
        blockSpriteActive[i] = EmbeddedResourceLoader.bxn(120422) != 0;
        burstSprites[i].ClearEffects();
        burstSprites[i].SetVisible(EmbeddedResourceLoader.bxn(120426) != 0);
        burstSpriteActive[i] = EmbeddedResourceLoader.bxn(120430) != 0;
    }
    for (int i = EmbeddedResourceLoader.bxn(120438); i < damageNumbers.Length; i += EmbeddedResourceLoader.bxn(120450))
    {
        damageNumbers[i].ClearEffects();
        damageNumbers[i].SetVisible(EmbeddedResourceLoader.bxn(120442) != 0);
        damageNumberActive[i] = EmbeddedResourceLoader.bxn(120446) != 0;
    }
    comboOverride = EmbeddedResourceLoader.bxn(120454);
    hitsSuppressed = EmbeddedResourceLoader.bxn(120458) != 0;
}

/// <summary>
/// SetupSprites relies on OnInitialize having filled the sprite arrays. It reads the animation and
/// the sprite collection from SpriteCache once and reuses them for every slot.
/// </summary>
public virtual void SetupSprites()
{
    tk2dSpriteAnimation animation = SpriteCache.pub().__n2f0fd1e89b8de1d57292742e();
    tk2dSpriteCollectionData collection = SpriteCache.pub().__ne7cf46a078fed4fafd0b5e3a();
    for (int i = EmbeddedResourceLoader.bxn(120462); i < hitSprites.Length; i += EmbeddedResourceLoader.bxn(120474))
    {
        hitSprites[i].PlayClip(SecondaryResourceLoader.bxs(8313), animation, EmbeddedResourceLoader.bxn(120466) != 0);
        // Each hit sprite gets its own completion handler, so the slot frees itself when its clip
        // finishes.
        BindHitAnimation(i);
        blockSprites[i].PlayClip(SecondaryResourceLoader.bxs(8313), animation, EmbeddedResourceLoader.bxn(120470) != 0);
        burstSprites[i].SetSprite4(collection, SecondaryResourceLoader.bxs(155205));
    }
    comboOverride = EmbeddedResourceLoader.bxn(120478);
    hitsSuppressed = EmbeddedResourceLoader.bxn(120482) != 0;
    // CreatePools returns early when the pools already exist, so calling SetupSprites again reuses
    // them. A rebuild happens only after ReleasePools has cleared them.
    CreatePools();
}

/// <summary>
/// CreatePools creates each pooled object through SpriteCache under cachedTransform and records its
/// transform for later placement. OnTick and the Spawn*Effect methods read these arrays, so they
/// depend on this having run.
/// </summary>
void CreatePools()
{
    // The hitEffects check stands for all four pools, because they are only ever built together
    // here and released together in ReleasePools.
    if (hitEffects != null) { return; }
    hitEffects = new GameObject[EmbeddedResourceLoader.bxn(120486)];
    hitEffectTransforms = new Transform[EmbeddedResourceLoader.bxn(120490)];
    hitEffectDelays = new float[EmbeddedResourceLoader.bxn(120494)];
    hitEffectTimes = new System.DateTime[EmbeddedResourceLoader.bxn(120498)];
    hitEffectCenters = new Vector2[EmbeddedResourceLoader.bxn(120502)];
    for (int i = EmbeddedResourceLoader.bxn(120506); i < hitEffects.Length; i += EmbeddedResourceLoader.bxn(120518))
    {
        hitEffects[i] = SpriteCache.pub().__na5b4ea356459799e7a686f0e(SecondaryResourceLoader.bxs(11058), cachedTransform);
        hitEffects[i].SetActive(EmbeddedResourceLoader.bxn(120510) != 0);
        hitEffectTransforms[i] = hitEffects[i].transform;
        hitEffectDelays[i] = EmbeddedResourceLoader.bxn(120514);
        // DateTime.MinValue makes an unused slot's elapsed time enormous, so it never passes the
        // throttle check in SpawnHitEffect. The default zero center alone therefore cannot block a
        // spawn.
        hitEffectTimes[i] = System.DateTime.MinValue;
    }
    hitEffectIndex = EmbeddedResourceLoader.bxn(120522);

    blockEffects = new GameObject[EmbeddedResourceLoader.bxn(120526)];
    blockEffectTransforms = new Transform[EmbeddedResourceLoader.bxn(120530)];
    blockEffectDelays = new float[EmbeddedResourceLoader.bxn(120534)];
    blockEffectTimes = new System.DateTime[EmbeddedResourceLoader.bxn(120538)];
    blockEffectCenters = new Vector2[EmbeddedResourceLoader.bxn(120542)];
    for (int i = EmbeddedResourceLoader.bxn(120546); i < blockEffects.Length; i += EmbeddedResourceLoader.bxn(120558))
    {
        blockEffects[i] = SpriteCache.pub().__na5b4ea356459799e7a686f0e(SecondaryResourceLoader.bxs(14782), cachedTransform);
        blockEffects[i].SetActive(EmbeddedResourceLoader.bxn(120550) != 0);
        blockEffectTransforms[i] = blockEffects[i].transform;
        blockEffectDelays[i] = EmbeddedResourceLoader.bxn(120554);
        blockEffectTimes[i] = System.DateTime.MinValue;
    }
    blockEffectIndex = EmbeddedResourceLoader.bxn(120562);

    extraEffects = new GameObject[EmbeddedResourceLoader.bxn(120566)];
    extraEffectTransforms = new Transform[EmbeddedResourceLoader.bxn(120570)];
    extraEffectDelays = new float[EmbeddedResourceLoader.bxn(120574)];
    extraEffectTimes = new System.DateTime[EmbeddedResourceLoader.bxn(120578)];
    extraEffectCenters = new Vector2[EmbeddedResourceLoader.bxn(120582)];
    for (int i = EmbeddedResourceLoader.bxn(120586); i < extraEffects.Length; i += EmbeddedResourceLoader.bxn(120598))
    {
        extraEffects[i] = SpriteCache.pub().__na5b4ea356459799e7a686f0e(SecondaryResourceLoader.bxs(11080), cachedTransform);
        extraEffects[i].SetActive(EmbeddedResourceLoader.bxn(120590) != 0);
        extraEffectTransforms[i] = extraEffects[i].transform;
        extraEffectDelays[i] = EmbeddedResourceLoader.bxn(120594);
        extraEffectTimes[i] = System.DateTime.MinValue;
    }
    extraEffectIndex = EmbeddedResourceLoader.bxn(120602);

    // Impact objects come from a different SpriteCache method than the other three pools, and only
    // their objects are kept.
    impactEffects = new GameObject[EmbeddedResourceLoader.bxn(120606)];
    for (int i = EmbeddedResourceLoader.bxn(120610); i < impactEffects.Length; i += EmbeddedResourceLoader.bxn(120618))
    {
        impactEffects[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(107048), cachedTransform);
        impactEffects[i].SetActive(EmbeddedResourceLoader.bxn(120614) != 0);
    }
    impactEffectIndex = EmbeddedResourceLoader.bxn(120622);
}

public virtual void SetHitsSuppressed(bool suppressed)
{
    hitsSuppressed = suppressed;
}

/// <summary>
/// The value is read by ProcessHit's combo step; it is reset by ResetState and SetupSprites.
/// </summary>
public virtual void SetComboOverride(int value)
{
    comboOverride = value;
}


/// <summary>
/// ReleasePools returns every pooled object to SpriteCache and nulls the object and transform
/// arrays, which lets the next SetupSprites rebuild them. The delay, time and center arrays keep
/// their contents. Of the ring cursors, only impactEffectIndex is reset.
/// </summary>
public virtual void ReleasePools()
{
    // hitEffects being non-null stands for the block and extra pools as well, since CreatePools
    // builds all three in one pass.
    if (hitEffects != null)
    {
        for (int i = EmbeddedResourceLoader.bxn(120626); i < hitEffects.Length; i += EmbeddedResourceLoader.bxn(120630))
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(hitEffects[i], cachedTransform);
        }
        for (int i = EmbeddedResourceLoader.bxn(120634); i < blockEffects.Length; i += EmbeddedResourceLoader.bxn(120638))
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(blockEffects[i], cachedTransform);
        }
        for (int i = EmbeddedResourceLoader.bxn(120642); i < extraEffects.Length; i += EmbeddedResourceLoader.bxn(120646))
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(extraEffects[i], cachedTransform);
        }
        hitEffects = null;
        hitEffectTransforms = null;
        blockEffects = null;
        blockEffectTransforms = null;
        extraEffects = null;
        extraEffectTransforms = null;
    }
    if (impactEffects != null)
    {
        for (int i = EmbeddedResourceLoader.bxn(120650); i < impactEffects.Length; i += EmbeddedResourceLoader.bxn(120654))
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(impactEffects[i], cachedTransform);
        }
        impactEffects = null;
        impactEffectIndex = EmbeddedResourceLoader.bxn(120658);
    }
}

/// <summary>
/// A fresh HitIndexContext per call pins this sprite's index for its handler, so each completion
/// frees only its own slot.
/// </summary>
void BindHitAnimation(int index)
{
    HitIndexContext context = new HitIndexContext();
    context.HitIndex = index;
    hitSprites[context.HitIndex].SetAnimationCompletedHandler(new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(new HitAnimationHandler(context, this).OnAnimationComplete));
}

/// <summary>
/// Each call wraps the arguments in a new generator and hands back its enumerator, ready to pass to
/// StartCoroutine_Auto. Each run has its own state.
/// </summary>
public virtual System.Collections.IEnumerator RunDamageSequence(Vector2 position, string label, float delay, bool hasMultipleHits, float spacing)
{
    return new HitSequenceGenerator(position, label, delay, hasMultipleHits, spacing, this).GetEnumerator();
}

/// <summary>
/// The block sequence claims a free block sprite and scales and fades it from startScale to
/// endScale over duration seconds.
/// </summary>
public virtual System.Collections.IEnumerator RunBlockSequence(Vector2 position, float startScale, float endScale, float duration)
{
    return new BlockSequenceGenerator(position, startScale, endScale, duration, this).GetEnumerator();
}

/// <summary>
/// The flash sequence claims a free burst sprite and animates it from startScale to endScale over
/// numberDelay seconds.
/// </summary>
public virtual System.Collections.IEnumerator RunFlashSequence(Vector2 position, float startScale, float endScale)
{
    return new FlashSequenceGenerator(position, startScale, endScale, this).GetEnumerator();
}

/// <summary>
/// This forwards unchanged to ProcessHit.
/// </summary>
public virtual float __n169c79a1eaf2687c8fd9d080(Vector2 position, string hitType, bool showLabel, int[] damages, bool showBlock, bool showFlash, Dictionary<string, int> typedDamage) => ProcessHit(position, hitType, showLabel, damages, showBlock, showFlash, typedDamage);

/// <summary>
/// ProcessHit plays at most one sound chosen by hitType, starts the optional flash and block
/// coroutines, then spawns numbers in order: the optional label, one per damages entry, then the
/// three typed amounts. Each spawned number pushes the shared delay back by numberDelay, so the
/// numbers appear one after another. The return value tells the caller how long the staggered
/// numbers take.
/// </summary>
public virtual float ProcessHit(Vector2 position, string hitType, bool showLabel, int[] damages, bool showBlock, bool showFlash, Dictionary<string, int> typedDamage)
{
    int hitCount = EmbeddedResourceLoader.bxn(120662);
    bool hadTypedHit = EmbeddedResourceLoader.bxn(120666) != 0;
    string sequenceLabel = SecondaryResourceLoader.bxs(155212);
    Vector2 labelOffset = new Vector2(EmbeddedResourceLoader.bxn(120670), EmbeddedResourceLoader.bxn(120674));
    // Only the first matching hitType in this chain plays a sound. The bxs(8590), bxs(155231) and
    // bxs(104431) types play nothing, and every other unmatched type gets the default sound.
    if (hitType == SecondaryResourceLoader.bxs(11008)) { DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5817)); }
    else if (hitType == SecondaryResourceLoader.bxs(104217)) { DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5867)); }
    else if (hitType == SecondaryResourceLoader.bxs(116766)) { DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5817), EmbeddedResourceLoader.ste(120678)); }
    else if (hitType == SecondaryResourceLoader.bxs(106662)) { DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(106673)); }
    else if (hitType != SecondaryResourceLoader.bxs(8590))
    {
        if (hitType == SecondaryResourceLoader.bxs(102493))
        {
            DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(104442));
            // Clearing sequenceLabel stops the damages loop from starting any hit sprite sequence
            // for this hit type.
            sequenceLabel = null;
        }
        else if (hitType != SecondaryResourceLoader.bxs(155231) && hitType != SecondaryResourceLoader.bxs(104431))
        {
            DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5842));
        }
    }
    // The flash always ends at the bxn end scale; only its start scale varies. The test that picks
    // the start scale reads sequenceLabel, not hitType.
    if (showFlash)
    {
        float flashScale = EmbeddedResourceLoader.ste(120682);
        if (sequenceLabel == SecondaryResourceLoader.bxs(104431)) flashScale = EmbeddedResourceLoader.ste(120686);
        StartCoroutine_Auto(RunFlashSequence(position, flashScale, EmbeddedResourceLoader.bxn(120690)));
    }
    if (showBlock)
    {
        float blockStart = EmbeddedResourceLoader.bxn(120694);
        float blockEnd = EmbeddedResourceLoader.ste(120698);
        // The bxs(104431) hit type gets its own start and end scales for the block sprite.
        if (hitType == SecondaryResourceLoader.bxs(104431))
        {
            blockStart = EmbeddedResourceLoader.bxn(120702);
            blockEnd = EmbeddedResourceLoader.ste(120706);
        }
        StartCoroutine_Auto(RunBlockSequence(position, blockStart, blockEnd, EmbeddedResourceLoader.bxn(120710)));
    }
    // delay is the running start time for the next number. For example, with the label shown and
    // two damages entries at or above the threshold, the label starts at d, the numbers at d +
    // numberDelay and d + 2 × numberDelay, and any typed amounts after that.
    float delay = EmbeddedResourceLoader.bxn(120714);
    int offset = EmbeddedResourceLoader.bxn(120718);
    if (showLabel)
    {
        SpawnLabel(position, delay, offset);
        delay += numberDelay;
    }
    if (damages != null)
    {
        // hitCount counts every damages entry, including those below the number threshold that
        // spawn no number. A hit sprite sequence is started for every entry while sequenceLabel is
        // set.
        for (int k = EmbeddedResourceLoader.bxn(120722); k < damages.Length; k += EmbeddedResourceLoader.bxn(120750))
        {
            if (sequenceLabel != null)
            {
                // The sprite offset spreads the entries evenly by index and adds random jitter
                // from Random.value. For example, with 4 entries, entry k = 2 gets 2/4 of the ste
                // span plus the jitter. hasMultipleHits is true when the array is longer than the
                // bxn count.
                StartCoroutine_Auto(RunDamageSequence(position + labelOffset, sequenceLabel, delay, damages.Length > EmbeddedResourceLoader.bxn(120726), EmbeddedResourceLoader.ste(120730) / damages.Length * k + (UnityEngine.Random.value - EmbeddedResourceLoader.ste(120734)) * EmbeddedResourceLoader.bxn(120738)));
            }
            if (damages[k] >= EmbeddedResourceLoader.bxn(120742))
            {
                SpawnDamageNumber(position, damages[k], null, delay, offset, null);
                delay += numberDelay;
            }
            hitCount += EmbeddedResourceLoader.bxn(120746);
        }
    }
    // Each typed amount and its style flags keep their bxn defaults unless typedDamage holds the
    // matching key. A null typedDamage leaves every default in place.
    int hitAmount = EmbeddedResourceLoader.bxn(120754);
    int blockAmount = EmbeddedResourceLoader.bxn(120758);
    int extraAmount = EmbeddedResourceLoader.bxn(120762);
    bool hitPrimary = EmbeddedResourceLoader.bxn(120766) != 0;
    bool hitSecondary = EmbeddedResourceLoader.bxn(120770) != 0;
    bool blockPrimary = EmbeddedResourceLoader.bxn(120774) != 0;
    bool blockSecondary = EmbeddedResourceLoader.bxn(120778) != 0;
    bool extraPrimary = EmbeddedResourceLoader.bxn(120782) != 0;
    bool extraSecondary = EmbeddedResourceLoader.bxn(120786) != 0;
    if (typedDamage != null)
    {
        if (typedDamage.ContainsKey(SecondaryResourceLoader.bxs(11058))) hitAmount = typedDamage[SecondaryResourceLoader.bxs(11058)];
        if (typedDamage.ContainsKey(SecondaryResourceLoader.bxs(14782))) blockAmount = typedDamage[SecondaryResourceLoader.bxs(14782)];
        if (typedDamage.ContainsKey(SecondaryResourceLoader.bxs(11080))) extraAmount = typedDamage[SecondaryResourceLoader.bxs(11080)];
        // For each kind, the primary key is checked first and the secondary only in the else
        // branch. When both keys are present, only the primary flag changes.
        if (typedDamage.ContainsKey(SecondaryResourceLoader.bxs(155246))) hitPrimary = EmbeddedResourceLoader.bxn(120790) != 0;
        else if (typedDamage.ContainsKey(SecondaryResourceLoader.bxs(155265))) hitSecondary = EmbeddedResourceLoader.bxn(120794) != 0;
        if (typedDamage.ContainsKey(SecondaryResourceLoader.bxs(155288))) blockPrimary = EmbeddedResourceLoader.bxn(120798) != 0;
        else if (typedDamage.ContainsKey(SecondaryResourceLoader.bxs(155309))) blockSecondary = EmbeddedResourceLoader.bxn(120802) != 0;
        if (typedDamage.ContainsKey(SecondaryResourceLoader.bxs(155334))) extraPrimary = EmbeddedResourceLoader.bxn(120806) != 0;
        else if (typedDamage.ContainsKey(SecondaryResourceLoader.bxs(155353))) extraSecondary = EmbeddedResourceLoader.bxn(120810) != 0;
    }
    // style is reset before each typed kind so one kind's style cannot carry over to the next.
    string style = null;
    // A typed amount above its threshold spawns a number tagged with that kind's key string and
    // the matching pooled effect at the same delay. It then advances delay, counts toward hitCount
    // and sets hadTypedHit.
    if (hitAmount > EmbeddedResourceLoader.bxn(120814))
    {
        if (hitPrimary) style = SecondaryResourceLoader.bxs(96263); else if (hitSecondary) style = SecondaryResourceLoader.bxs(96281);
        SpawnDamageNumber(position, hitAmount, SecondaryResourceLoader.bxs(11058), delay, offset, style);
        SpawnHitEffect(position, hitAmount, delay);
        delay += numberDelay;
        hitCount += EmbeddedResourceLoader.bxn(120818);
        hadTypedHit = EmbeddedResourceLoader.bxn(120822) != 0;
    }
    style = null;
    if (blockAmount > EmbeddedResourceLoader.bxn(120826))
    {
        if (blockPrimary) style = SecondaryResourceLoader.bxs(96263); else if (blockSecondary) style = SecondaryResourceLoader.bxs(96281);
        SpawnDamageNumber(position, blockAmount, SecondaryResourceLoader.bxs(14782), delay, offset, style);
        SpawnBlockEffect(position, blockAmount, delay);
        delay += numberDelay;
        hitCount += EmbeddedResourceLoader.bxn(120830);
        hadTypedHit = EmbeddedResourceLoader.bxn(120834) != 0;
    }
    style = null;
    if (extraAmount > EmbeddedResourceLoader.bxn(120838))
    {
        if (extraPrimary) style = SecondaryResourceLoader.bxs(96263); else if (extraSecondary) style = SecondaryResourceLoader.bxs(96281);
        SpawnDamageNumber(position, extraAmount, SecondaryResourceLoader.bxs(11080), delay, offset, style);
        SpawnExtraEffect(position, extraAmount, delay);
        delay += numberDelay;
        hitCount += EmbeddedResourceLoader.bxn(120842);
        hadTypedHit = EmbeddedResourceLoader.bxn(120846) != 0;
    }
    // The combo number needs either enough counted hits or a high enough comboOverride, and
    // hitsSuppressed blocks it either way. Below the second threshold it shows hitCount; otherwise
    // it shows comboOverride, each with its own bxn offset.
    if ((hitCount > EmbeddedResourceLoader.bxn(120850) || comboOverride >= EmbeddedResourceLoader.bxn(120854)) && !hitsSuppressed)
    {
        // After typed amounts, the combo number waits an extra numberDelay × bxn so it does not
        // overlap the last typed number.
        if (hadTypedHit) delay += numberDelay * EmbeddedResourceLoader.bxn(120858);
        if (comboOverride < EmbeddedResourceLoader.bxn(120862)) SpawnComboNumber(position, hitCount, delay, EmbeddedResourceLoader.bxn(120866));
        else SpawnComboNumber(position, comboOverride, delay, EmbeddedResourceLoader.bxn(120870));
    }
    // The result is max(total − a, b) × numberDelay, where a and b are bxn values, and a typed hit
    // adds a bxn bump to total first. For example, a total of 5 yields (5 − a) × numberDelay when
    // that exceeds b.
    int total = hitCount;
    if (hadTypedHit) total += EmbeddedResourceLoader.bxn(120874);
    return Mathf.Max(total - EmbeddedResourceLoader.bxn(120878), EmbeddedResourceLoader.bxn(120882)) * numberDelay;
}

/// <summary>
/// Amounts at or below the threshold show nothing and return the bxn value. Otherwise one number of
/// type bxs(7964) is spawned with bxn delay and offset, and the caller is told to wait one
/// numberDelay.
/// </summary>
public virtual float ShowDamageNumber(Vector2 position, int amount)
{
    float result;
    if (amount <= EmbeddedResourceLoader.bxn(120886))
    {
        result = EmbeddedResourceLoader.bxn(120890);
    }
    else
    {
        SpawnDamageNumber(position, amount, SecondaryResourceLoader.bxs(7964), EmbeddedResourceLoader.bxn(120894), EmbeddedResourceLoader.bxn(120898), null);
        result = numberDelay;
    }
    return result;
}

/// <summary>
/// A miss always spawns a bxs(96229) number with a bxn value and returns one numberDelay step.
/// </summary>
public virtual float ShowMiss(Vector2 position)
{
    SpawnDamageNumber(position, EmbeddedResourceLoader.bxn(120902), SecondaryResourceLoader.bxs(96229), EmbeddedResourceLoader.bxn(120906), EmbeddedResourceLoader.bxn(120910), null);
    return numberDelay;
}

/// <summary>
/// SpawnDamageNumber claims the first free slot by linear scan and returns after filling it. When
/// every slot is active, the number is dropped without error.
/// </summary>
void SpawnDamageNumber(Vector2 position, int amount, string type, float delay, float offset, string style)
{
    for (int i = EmbeddedResourceLoader.bxn(120914); i < damageNumbers.Length; i += EmbeddedResourceLoader.bxn(121042))
    {
        if (damageNumberActive[i]) continue;
        damageNumberActive[i] = EmbeddedResourceLoader.bxn(120918) != 0;
        // Only z is written through the transform here; x and y are placed below from the origin
        // through the JObject SetPosition overload.
        Vector3 local = damageNumbers[i].cachedTransform.localPosition;
        local.z = EmbeddedResourceLoader.bxn(120922);
        damageNumbers[i].cachedTransform.localPosition = local;
        damageNumbers[i].ApplyValue(amount, type, style);
        damageNumbers[i].ResetPosition();
        damageNumbers[i].SetAlpha(EmbeddedResourceLoader.bxn(120926));
        // The delay is compared with == against a bxn value, so only an exact match takes the
        // first visibility flag.
        if (delay == EmbeddedResourceLoader.bxn(120930)) damageNumbers[i].SetVisible(EmbeddedResourceLoader.bxn(120934) != 0);
        else damageNumbers[i].SetVisible(EmbeddedResourceLoader.bxn(120938) != 0);
        // The origin is the hit position plus a bxn offset, with the caller's offset added to y.
        damageNumberOrigins[i] = position + new Vector2(EmbeddedResourceLoader.bxn(120942), EmbeddedResourceLoader.bxn(120946) + offset);
        ((JObject)damageNumbers[i]).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(120950), EmbeddedResourceLoader.bxn(120954), damageNumberOrigins[i].x, damageNumberOrigins[i].y));
        // The two fixed types (the plain number from ShowDamageNumber and the miss) use an effect
        // with a completion callback instead of the OnTick trajectory. On this path the delay sets
        // only visibility; the slot's clock is not set.
        if (type == SecondaryResourceLoader.bxs(7964) || type == SecondaryResourceLoader.bxs(96229))
        {
            if (type == SecondaryResourceLoader.bxs(7964)) damageNumbers[i].SetColor(new Color(EmbeddedResourceLoader.bxn(120958), EmbeddedResourceLoader.bxn(120962), EmbeddedResourceLoader.bxn(120966)));
            else damageNumbers[i].SetColor(new Color(EmbeddedResourceLoader.bxn(120970), EmbeddedResourceLoader.bxn(120974), EmbeddedResourceLoader.bxn(120978)));
            // Nulling the trajectory makes OnTick skip this slot. The callback from
            // CreateDeactivateCallback is what writes its active flag at the end.
            damageNumberTrajectories[i] = null;
            damageNumbers[i].ClearEffects();
            float scale = EmbeddedResourceLoader.bxn(120982);
            damageNumbers[i].AddEffectWithDurationAndCallback(new ScoredPosition(EmbeddedResourceLoader.ste(120986), new Vector3(scale, scale, scale)), EmbeddedResourceLoader.bxn(120990), EmbeddedResourceLoader.bxn(120994) != 0, CreateDeactivateCallback(i));
            damageNumbers[i].SetPosition(new Vector3(scale, scale, scale));
        }
        else
        {
            // All other types move under OnTick. They get a fresh TrajectoryCalculator and a clock
            // set to minus the delay.
            damageNumbers[i].SetColor(new Color(EmbeddedResourceLoader.bxn(120998), EmbeddedResourceLoader.bxn(121002), EmbeddedResourceLoader.bxn(121006)));
            damageNumberVelocities[i] = new Vector2(EmbeddedResourceLoader.bxn(121010), EmbeddedResourceLoader.bxn(121014));
            damageNumberTrajectories[i] = new TrajectoryCalculator(EmbeddedResourceLoader.bxn(121018), EmbeddedResourceLoader.bxn(121022), EmbeddedResourceLoader.bxn(121026));
            damageNumberTrajectories[i].__n4bf5122f344554c53bde2ebb(EmbeddedResourceLoader.ste(121030));
            // For example, a delay of 0.3 starts the clock at −0.3, so it needs 0.3 seconds of
            // scaled OnTick time to climb back to zero.
            damageNumberTimes[i] = -delay;
            damageNumberScales[i] = EmbeddedResourceLoader.bxn(121034);
            // Numbers of the bxs(96167) type get the alternate bxn scale instead of the default
            // one.
            if (type == SecondaryResourceLoader.bxs(96167)) damageNumberScales[i] = EmbeddedResourceLoader.bxn(121038);
        }
        return;
    }
}

/// <summary>
/// CreateDeactivateCallback builds a new context per call to pin the slot index, then wraps
/// DamageNumberActiveCheck.IsActive as an ICallable. When invoked, it writes that slot's active
/// flag.
/// </summary>
ICallable CreateDeactivateCallback(int index)
{
    DamageNumberIndexContext context = new DamageNumberIndexContext();
    context.DamageNumberIndex = index;
    return new CompilerGenerated.CallableWrapper(new DamageNumberActiveCheck(context, this).IsActive);
}

/// <summary>
/// SpawnLabel claims a slot the same way as SpawnDamageNumber but with a fixed bxn value and the
/// bxs(96195) type. It always takes the moving path under OnTick, and nothing is shown when every
/// slot is busy.
/// </summary>
void SpawnLabel(Vector2 position, float delay, float offset)
{
    for (int i = EmbeddedResourceLoader.bxn(121046); i < damageNumbers.Length; i += EmbeddedResourceLoader.bxn(121122))
    {
        if (damageNumberActive[i]) continue;
        damageNumberActive[i] = EmbeddedResourceLoader.bxn(121050) != 0;
        Vector3 local = damageNumbers[i].cachedTransform.localPosition;
        local.z = EmbeddedResourceLoader.bxn(121054);
        damageNumbers[i].cachedTransform.localPosition = local;
        damageNumbers[i].ApplyValue(EmbeddedResourceLoader.bxn(121058), SecondaryResourceLoader.bxs(96195), null);
        damageNumbers[i].ResetPosition();
        damageNumbers[i].SetAlpha(EmbeddedResourceLoader.bxn(121062));
        if (delay == EmbeddedResourceLoader.bxn(121066)) damageNumbers[i].SetVisible(EmbeddedResourceLoader.bxn(121070) != 0);
        else damageNumbers[i].SetVisible(EmbeddedResourceLoader.bxn(121074) != 0);
        damageNumberOrigins[i] = position + new Vector2(EmbeddedResourceLoader.bxn(121078), EmbeddedResourceLoader.bxn(121082) + offset);
        ((JObject)damageNumbers[i]).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(121086), EmbeddedResourceLoader.bxn(121090), damageNumberOrigins[i].x, damageNumberOrigins[i].y));
        damageNumberVelocities[i] = new Vector2(EmbeddedResourceLoader.bxn(121094), EmbeddedResourceLoader.bxn(121098));
        damageNumberTrajectories[i] = new TrajectoryCalculator(EmbeddedResourceLoader.bxn(121102), EmbeddedResourceLoader.bxn(121106), EmbeddedResourceLoader.bxn(121110));
        damageNumberTrajectories[i].__n4bf5122f344554c53bde2ebb(EmbeddedResourceLoader.ste(121114));
        damageNumberTimes[i] = -delay;
        damageNumberScales[i] = EmbeddedResourceLoader.bxn(121118);
        return;
    }
}

/// <summary>
/// SpawnComboNumber claims a slot and shows count with the bxs(96167) type through the number's own
/// Play, freeing the slot through the deactivate callback. It assigns no trajectory.
/// </summary>
void SpawnComboNumber(Vector2 position, int count, float delay, float offset)
{
    for (int i = EmbeddedResourceLoader.bxn(121126); i < damageNumbers.Length; i += EmbeddedResourceLoader.bxn(121170))
    {
        if (damageNumberActive[i]) continue;
        damageNumberActive[i] = EmbeddedResourceLoader.bxn(121130) != 0;
        damageNumberOrigins[i] = position + new Vector2(EmbeddedResourceLoader.bxn(121134), EmbeddedResourceLoader.bxn(121138) + offset);
        damageNumberTimes[i] = -delay;
        Vector3 local = damageNumbers[i].cachedTransform.localPosition;
        local.z = EmbeddedResourceLoader.bxn(121142);
        damageNumbers[i].cachedTransform.localPosition = local;
        damageNumbers[i].ApplyValue(count, SecondaryResourceLoader.bxs(96167), null);
        ((JObject)damageNumbers[i]).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(121146), EmbeddedResourceLoader.bxn(121150), damageNumberOrigins[i].x, damageNumberOrigins[i].y));
        damageNumbers[i].SetPosition(new Vector3(EmbeddedResourceLoader.bxn(121154), EmbeddedResourceLoader.bxn(121158), EmbeddedResourceLoader.bxn(121162)));
        // Play receives the same deactivate callback as the fixed-effect numbers, so the combo
        // slot is freed when Play completes.
        damageNumbers[i].Play(CreateDeactivateCallback(i));
        damageNumbers[i].SetVisible(EmbeddedResourceLoader.bxn(121166) != 0);
        break;
    }
}


/// <summary>
/// A spawn is dropped when any slot fired within the bxn radius of this position less than the ste
/// window before this trigger time. A trigger scheduled earlier in the queue but later in time
/// gives a negative elapsed value, which also falls under the window and drops the spawn. Otherwise
/// the slot at the ring cursor is reused.
/// </summary>
public virtual void SpawnHitEffect(Vector2 position, int amount, float delay)
{
    System.DateTime triggerTime = System.DateTime.Now;
    // Trigger times use the DateTime.Now wall clock, pushed forward by the delay, so the throttle
    // compares the moments the effects will appear rather than the moments they were requested.
    if (delay > EmbeddedResourceLoader.bxn(121174)) triggerTime = triggerTime.AddSeconds(delay);
    for (int i = EmbeddedResourceLoader.bxn(121178); i < hitEffectCenters.Length; i += EmbeddedResourceLoader.bxn(121190))
    {
        float distance = (hitEffectCenters[i] - position).magnitude;
        if (distance < EmbeddedResourceLoader.bxn(121182))
        {
            float elapsed = (float)(triggerTime - hitEffectTimes[i]).TotalSeconds;
            if (elapsed < EmbeddedResourceLoader.ste(121186)) return;
        }
    }
    // The slot at the cursor is taken even if it is still counting down, and its pending delay is
    // replaced.
    hitEffects[hitEffectIndex].SetActive(EmbeddedResourceLoader.bxn(121194) != 0);
    // A positive-path delay is stored so OnTick activates the object when the countdown ends.
    // Otherwise the bxn fallback is stored and the object is activated at once just below.
    if (delay > EmbeddedResourceLoader.bxn(121198)) hitEffectDelays[hitEffectIndex] = delay; else hitEffectDelays[hitEffectIndex] = EmbeddedResourceLoader.bxn(121202);
    hitEffectTransforms[hitEffectIndex].localPosition = new Vector3(position.x, position.y, EmbeddedResourceLoader.ste(121206));
    if (delay <= EmbeddedResourceLoader.bxn(121210)) hitEffects[hitEffectIndex].SetActive(EmbeddedResourceLoader.bxn(121214) != 0);
    hitEffectTimes[hitEffectIndex] = triggerTime;
    hitEffectCenters[hitEffectIndex] = position;
    // The cursor wraps by modulo. For example, with a step of 1 and a pool of 8, slot 7 is
    // followed by slot 0, so the oldest use is always the next one overwritten.
    hitEffectIndex = (hitEffectIndex + EmbeddedResourceLoader.bxn(121218)) % hitEffects.Length;
}

/// <summary>
/// SpawnBlockEffect uses the same throttle, deferred activation and ring scheme as SpawnHitEffect,
/// on the block pool with its own radius, time window and z.
/// </summary>
public virtual void SpawnBlockEffect(Vector2 position, int amount, float delay)
{
    System.DateTime triggerTime = System.DateTime.Now;
    if (delay > EmbeddedResourceLoader.bxn(121222)) triggerTime = triggerTime.AddSeconds(delay);
    for (int i = EmbeddedResourceLoader.bxn(121226); i < blockEffectCenters.Length; i += EmbeddedResourceLoader.bxn(121238))
    {
        float distance = (blockEffectCenters[i] - position).magnitude;
        if (distance < EmbeddedResourceLoader.bxn(121230))
        {
            float elapsed = (float)(triggerTime - blockEffectTimes[i]).TotalSeconds;
            if (elapsed < EmbeddedResourceLoader.ste(121234)) return;
        }
    }
    blockEffects[blockEffectIndex].SetActive(EmbeddedResourceLoader.bxn(121242) != 0);
    if (delay > EmbeddedResourceLoader.bxn(121246)) blockEffectDelays[blockEffectIndex] = delay; else blockEffectDelays[blockEffectIndex] = EmbeddedResourceLoader.bxn(121250);
    blockEffectTransforms[blockEffectIndex].localPosition = new Vector3(position.x, position.y, EmbeddedResourceLoader.ste(121254));
    if (delay <= EmbeddedResourceLoader.bxn(121258)) blockEffects[blockEffectIndex].SetActive(EmbeddedResourceLoader.bxn(121262) != 0);
    blockEffectTimes[blockEffectIndex] = triggerTime;
    blockEffectCenters[blockEffectIndex] = position;
    blockEffectIndex = (blockEffectIndex + EmbeddedResourceLoader.bxn(121266)) % blockEffects.Length;
}

/// <summary>
/// SpawnExtraEffect uses the same throttle, deferred activation and ring scheme on the extra pool,
/// with its own radius, time window and z.
/// </summary>
public virtual void SpawnExtraEffect(Vector2 position, int amount, float delay)
{
    System.DateTime triggerTime = System.DateTime.Now;
    if (delay > EmbeddedResourceLoader.bxn(121270)) triggerTime = triggerTime.AddSeconds(delay);
    for (int i = EmbeddedResourceLoader.bxn(121274); i < extraEffectCenters.Length; i += EmbeddedResourceLoader.bxn(121286))
    {
        float distance = (extraEffectCenters[i] - position).magnitude;
        if (distance < EmbeddedResourceLoader.bxn(121278))
        {
            float elapsed = (float)(triggerTime - extraEffectTimes[i]).TotalSeconds;
            if (elapsed < EmbeddedResourceLoader.ste(121282)) return;
        }
    }
    extraEffects[extraEffectIndex].SetActive(EmbeddedResourceLoader.bxn(121290) != 0);
    if (delay > EmbeddedResourceLoader.bxn(121294)) extraEffectDelays[extraEffectIndex] = delay; else extraEffectDelays[extraEffectIndex] = EmbeddedResourceLoader.bxn(121298);
    extraEffectTransforms[extraEffectIndex].localPosition = new Vector3(position.x, position.y, EmbeddedResourceLoader.ste(121302));
    if (delay <= EmbeddedResourceLoader.bxn(121306)) extraEffects[extraEffectIndex].SetActive(EmbeddedResourceLoader.bxn(121310) != 0);
    extraEffectTimes[extraEffectIndex] = triggerTime;
    extraEffectCenters[extraEffectIndex] = position;
    extraEffectIndex = (extraEffectIndex + EmbeddedResourceLoader.bxn(121314)) % extraEffects.Length;
}

/// <summary>
/// ShowHit forwards to SpawnImpactEffect.
/// </summary>
public virtual void ShowHit(Vector2 position) => SpawnImpactEffect(position);

/// <summary>
/// SpawnImpactEffect does no throttling and no delay. It reuses the slot at the cursor, sets its
/// active state twice in a row so it passes through the first state before ending in the second,
/// places it, and advances the cursor by modulo.
/// </summary>
public virtual void SpawnImpactEffect(Vector2 position)
{
    impactEffects[impactEffectIndex].SetActive(EmbeddedResourceLoader.bxn(121318) != 0);
    impactEffects[impactEffectIndex].SetActive(EmbeddedResourceLoader.bxn(121322) != 0);
    impactEffects[impactEffectIndex].transform.localPosition = new Vector3(position.x, position.y, EmbeddedResourceLoader.ste(121326));
    impactEffectIndex = (impactEffectIndex + EmbeddedResourceLoader.bxn(121330)) % impactEffects.Length;
}

/// <summary>
/// OnTick works in two phases. Number slots advance on deltaTime multiplied by a ste factor; effect
/// countdowns then use the unscaled value, which keeps them in step with the wall-clock trigger
/// times used by the throttle.
/// </summary>
public override void OnTick(float deltaTime)
{
    float rawDelta = deltaTime;
    deltaTime *= EmbeddedResourceLoader.ste(121334);
    for (int i = EmbeddedResourceLoader.bxn(121338); i < damageNumbers.Length; i += EmbeddedResourceLoader.bxn(121406))
    {
        if (damageNumberActive[i])
        {
            float lifetime = EmbeddedResourceLoader.ste(121342);
            if (damageNumberTrajectories[i] != null)
            {
                // A clock still below the bxn threshold means the slot is waiting out its delay.
                // The slot is shown on the tick that crosses the threshold and starts moving on
                // the next tick.
                if (damageNumberTimes[i] < EmbeddedResourceLoader.bxn(121346))
                {
                    damageNumberTimes[i] += deltaTime;
                    if (damageNumberTimes[i] >= EmbeddedResourceLoader.bxn(121350)) damageNumbers[i].SetVisible(EmbeddedResourceLoader.bxn(121354) != 0);
                    // continue skips the clock step at the end of the loop, so a waiting slot
                    // advances only once per tick.
                    continue;
                }
                // Position = origin + velocity × clock, plus the trajectory's vertical value after
                // it is advanced by the scaled delta.
                Vector2 current = damageNumberOrigins[i];
                current += damageNumberVelocities[i] * damageNumberTimes[i];
                damageNumberTrajectories[i].__n2b4c342f5433ebe591a1da77(deltaTime);
                current.y += damageNumberTrajectories[i].__nbeead77994cf573341ec17b5();
                ((JObject)damageNumbers[i]).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(121358), EmbeddedResourceLoader.bxn(121362), current.x, current.y));
                // The uniform vector shrinks as the trajectory value grows: each component is the
                // slot's scale times (bxn − value × ste).
                damageNumbers[i].SetPosition(new Vector3(damageNumberScales[i], damageNumberScales[i], damageNumberScales[i]) * (EmbeddedResourceLoader.bxn(121366) - damageNumberTrajectories[i].__ne52d9c508c502347344d8c07() * EmbeddedResourceLoader.ste(121370)));
                // Past the ste fade start, alpha falls linearly with the time beyond that start
                // and is clamped at the bxn floor so it never goes below it.
                if (damageNumberTimes[i] > EmbeddedResourceLoader.ste(121374))
                {
                    float alpha = EmbeddedResourceLoader.bxn(121378) - (damageNumberTimes[i] - EmbeddedResourceLoader.ste(121382)) * EmbeddedResourceLoader.bxn(121386);
                    if (alpha < EmbeddedResourceLoader.bxn(121390)) alpha = EmbeddedResourceLoader.bxn(121394);
                    damageNumbers[i].SetAlpha(alpha);
                }
                // When the clock reaches lifetime, the slot is freed, its trajectory is dropped
                // and it is hidden, so the next spawn can reuse it.
                if (damageNumberTimes[i] >= lifetime)
                {
                    damageNumberActive[i] = EmbeddedResourceLoader.bxn(121398) != 0;
                    damageNumberTrajectories[i] = null;
                    damageNumbers[i].SetVisible(EmbeddedResourceLoader.bxn(121402) != 0);
                }
            }
        }
        // Every slot that did not hit continue reaches this step: moving slots, slots without a
        // trajectory and inactive slots. The moving slots advance only here.
        damageNumberTimes[i] += deltaTime;
    }
    deltaTime = rawDelta;
    for (int i = EmbeddedResourceLoader.bxn(121410); i < hitEffectDelays.Length; i += EmbeddedResourceLoader.bxn(121430))
    {
        // Only slots at or above the bxn threshold are counting down. When one reaches the limit,
        // it is reset to the bxn value and activated, which shows a deferred effect exactly once.
        if (hitEffectDelays[i] >= EmbeddedResourceLoader.bxn(121414))
        {
            hitEffectDelays[i] -= deltaTime;
            if (hitEffectDelays[i] <= EmbeddedResourceLoader.bxn(121418))
            {
                hitEffectDelays[i] = EmbeddedResourceLoader.bxn(121422);
                hitEffects[i].SetActive(EmbeddedResourceLoader.bxn(121426) != 0);
            }
        }
    }
    for (int i = EmbeddedResourceLoader.bxn(121434); i < blockEffectDelays.Length; i += EmbeddedResourceLoader.bxn(121454))
    {
        if (blockEffectDelays[i] >= EmbeddedResourceLoader.bxn(121438))
        {
            blockEffectDelays[i] -= deltaTime;
            if (blockEffectDelays[i] <= EmbeddedResourceLoader.bxn(121442))
            {
                blockEffectDelays[i] = EmbeddedResourceLoader.bxn(121446);
                blockEffects[i].SetActive(EmbeddedResourceLoader.bxn(121450) != 0);
            }
        }
    }
    for (int i = EmbeddedResourceLoader.bxn(121458); i < extraEffectDelays.Length; i += EmbeddedResourceLoader.bxn(121478))
    {
        if (extraEffectDelays[i] >= EmbeddedResourceLoader.bxn(121462))
        {
            extraEffectDelays[i] -= deltaTime;
            if (extraEffectDelays[i] <= EmbeddedResourceLoader.bxn(121466))
            {
                extraEffectDelays[i] = EmbeddedResourceLoader.bxn(121470);
                extraEffects[i].SetActive(EmbeddedResourceLoader.bxn(121474) != 0);
            }
        }
    }
}

/// <summary>
/// HitIndexContext holds the hit sprite index captured for one HitAnimationHandler.
/// </summary>
[System.Serializable]
internal sealed class HitIndexContext
{
    internal int HitIndex;
}

/// <summary>
/// BlockIndexContext holds the block sprite index that a block sequence passes to its
/// BlockFlashHandler.
/// </summary>
[System.Serializable]
internal sealed class BlockIndexContext
{
    internal int BlockIndex;
}

/// <summary>
/// BurstIndexContext holds the burst sprite index that a flash sequence passes to its
/// BurstFlashHandler.
/// </summary>
[System.Serializable]
internal sealed class BurstIndexContext
{
    internal int BurstIndex;
}

/// <summary>
/// DamageNumberIndexContext holds the number slot index captured for one DamageNumberActiveCheck
/// callback.
/// </summary>
[System.Serializable]
internal sealed class DamageNumberIndexContext
{
    internal int DamageNumberIndex;
}

/// <summary>
/// HitAnimationHandler is bound to one hit sprite's clip completion. It reaches the owner's private
/// arrays directly, which is allowed because it is nested inside DFHitManager.
/// </summary>
[System.Serializable]
internal sealed class HitAnimationHandler
{
    internal HitIndexContext Context;
    internal DFHitManager Owner;

    public HitAnimationHandler(HitIndexContext context, DFHitManager owner)
    {
        Context = context;
        Owner = owner;
    }

    /// <summary>
    /// The animator and clip arguments are ignored. Completion always hides the captured sprite and
    /// writes the bxn flag into its active slot.
    /// </summary>
    public void OnAnimationComplete(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        Owner.hitSprites[Context.HitIndex].SetVisible(EmbeddedResourceLoader.bxn(121490) != 0);
        Owner.hitSpriteActive[Context.HitIndex] = EmbeddedResourceLoader.bxn(121494) != 0;
    }
}

/// <summary>
/// BlockFlashHandler is run once by BlockSequenceEnumerator after the block sprite has faded out.
/// </summary>
[System.Serializable]
internal sealed class BlockFlashHandler
{
    internal DFHitManager Owner;
    internal BlockIndexContext BlockContext;

    public BlockFlashHandler(DFHitManager owner, BlockIndexContext blockContext)
    {
        Owner = owner;
        BlockContext = blockContext;
    }

    /// <summary>
    /// ClearBlockFlash calls ClearEffects on the owning manager itself, then writes the bxn flag
    /// into blockSpriteActive for the captured index.
    /// </summary>
    public void ClearBlockFlash()
    {
        Owner.ClearEffects();
        Owner.blockSpriteActive[BlockContext.BlockIndex] = EmbeddedResourceLoader.bxn(121498) != 0;
    }
}

/// <summary>
/// BurstFlashHandler is run once by FlashSequenceEnumerator after the burst sprite has faded out.
/// </summary>
[System.Serializable]
internal sealed class BurstFlashHandler
{
    internal BurstIndexContext BurstContext;
    internal DFHitManager Owner;

    public BurstFlashHandler(BurstIndexContext burstContext, DFHitManager owner)
    {
        BurstContext = burstContext;
        Owner = owner;
    }

    /// <summary>
    /// ClearBurstFlash clears the captured burst sprite's effects and writes the bxn flag into its
    /// active slot.
    /// </summary>
    public void ClearBurstFlash()
    {
        Owner.burstSprites[BurstContext.BurstIndex].ClearEffects();
        Owner.burstSpriteActive[BurstContext.BurstIndex] = EmbeddedResourceLoader.bxn(121502) != 0;
    }
}

/// <summary>
/// DamageNumberActiveCheck is wrapped as the completion callback for fixed-effect and combo
/// numbers.
/// </summary>
[System.Serializable]
internal sealed class DamageNumberActiveCheck
{
    internal DamageNumberIndexContext Context;
    internal DFHitManager Owner;

    public DamageNumberActiveCheck(DamageNumberIndexContext context, DFHitManager owner)
    {
        Context = context;
        Owner = owner;
    }

    /// <summary>
    /// IsActive writes the bxn value into the captured slot's active flag and returns that same
    /// value as a bool.
    /// </summary>
    public bool IsActive()
    {
        int value = EmbeddedResourceLoader.bxn(121506);
        Owner.damageNumberActive[Context.DamageNumberIndex] = value != 0;
        return value != 0;
    }
}

[System.Serializable]
internal sealed partial class HitSequenceGenerator : GenericGenerator<Coroutine>
{
    internal Vector2 Position;
    internal string Label;
    internal float Delay;
    internal bool HasMultipleHits;
    internal float Spacing;
    internal DFHitManager Owner;

    public HitSequenceGenerator(Vector2 position, string label, float delay, bool hasMultipleHits, float spacing, DFHitManager owner)
    {
        Position = position;
        Label = label;
        Delay = delay;
        HasMultipleHits = hasMultipleHits;
        Spacing = spacing;
        Owner = owner;
    }

    /// <summary>
    /// Each enumeration gets a new enumerator holding copies of the arguments, so runs do not share
    /// progress.
    /// </summary>
    public override IEnumerator<Coroutine> GetEnumerator()
    {
        return new HitSequenceEnumerator(Position, Label, Delay, HasMultipleHits, Spacing, Owner);
    }

    [System.Serializable]
    internal sealed partial class HitSequenceEnumerator : GenericGeneratorEnumerator<Coroutine>
    {
        /// <summary>
        /// State holds the tick id taken at the first MoveNext. Index is the free-sprite scan
        /// cursor, Count is how many sprites are still to show (2 or 1), and LocalOffset is the x
        /// offset for the next one.
        /// </summary>
        internal int State;
        internal int Index;
        internal int Count;
        internal Vector2 LocalPosition;
        internal float LocalOffset;
        internal float LocalDuration;
        internal Vector2 Position;
        internal string Label2;
        internal float Delay;
        internal bool HasMultipleHits;
        internal float Spacing;
        internal DFHitManager Owner;

        public HitSequenceEnumerator(Vector2 position, string label, float delay, bool hasMultipleHits, float spacing, DFHitManager owner)
        {
            Position = position;
            Label2 = label;
            Delay = delay;
            HasMultipleHits = hasMultipleHits;
            Spacing = spacing;
            Owner = owner;
        }

        /// <summary>
        /// MoveNext resumes by _state: 2 continues after the start delay, 3 continues after the
        /// wait between sprites, and 1 means finished, so it returns false.
        /// </summary>
        public override bool MoveNext()
        {
            switch (_state)
            {
                case 3: goto resume3;
                case 2: goto resume2;
                case 1: return false;
            }
            // After each wait, IsBeforeTickLimit is checked against this id; a true result ends
            // the sequence without showing more sprites.
            State = Owner.NextTickId();
            Count = HasMultipleHits ? 2 : 1;
            LocalOffset = Spacing;
            LocalDuration = numberDelay;
            // A positive Delay waits on a CreateStepSequence coroutine first. Otherwise the first
            // sprite is shown in the same call.
            if (Delay > 0f)
            {
                return Yield(2, Owner.StartCoroutine(Owner.CreateStepSequence(0, Delay)));
            }
        resume2:
            if (Owner.IsBeforeTickLimit(State) || Owner.hitsSuppressed && Label2 == null)
            {
                return YieldDefault(1);
            }
            Index = 0;
        // This scans for the first unclaimed hit sprite. When all are claimed, the sequence ends
        // and that sprite is simply not shown.
        find:
            if (Index < Owner.hitSprites.Length && Owner.hitSpriteActive[Index])
            {
                Index += 1;
                goto find;
            }
            if (Index >= Owner.hitSprites.Length)
            {
                return YieldDefault(1);
            }
            Owner.hitSpriteActive[Index] = true;
            // The first sprite goes at +Spacing on x and the second at −Spacing. For example, with
            // Spacing 0.4 at x = 2, they land at 2.4 and then, one numberDelay later, at 1.6.
            LocalPosition = Position + new Vector2(LocalOffset, 0f);
            ((JObject)Owner.hitSprites[Index]).SetPosition(new Vector4(0f, 0f, LocalPosition.x, LocalPosition.y));
            Owner.hitSprites[Index].SetVisible(true);
            Owner.hitSprites[Index].PlayClip(Label2);
            Count -= 1;
            // Only a multi-hit sequence has a count left here. It flips the offset and waits
            // numberDelay before showing the second sprite.
            if (Count > 0)
            {
                LocalOffset = -Spacing;
                return Yield(3, Owner.StartCoroutine(Owner.CreateStepSequence(0, LocalDuration)));
            }
            return YieldDefault(1);
        resume3:
            if (Owner.IsBeforeTickLimit(State))
            {
                return YieldDefault(1);
            }
            // The scan restarts at zero, because the first sprite is still claimed until its clip
            // completes.
            Index = 0;
            goto find;
        }
    }
}

[System.Serializable]
internal sealed partial class BlockSequenceGenerator : GenericGenerator<Coroutine>
{
    internal Vector2 Position;
    internal float StartScale;
    internal float EndScale;
    internal float Duration;
    internal DFHitManager Owner;

    public BlockSequenceGenerator(Vector2 position, float startScale, float endScale, float duration, DFHitManager owner)
    {
        Position = position;
        StartScale = startScale;
        EndScale = endScale;
        Duration = duration;
        Owner = owner;
    }

    public override IEnumerator<Coroutine> GetEnumerator()
    {
        return new BlockSequenceEnumerator(Position, StartScale, EndScale, Duration, Owner);
    }

    [System.Serializable]
    internal sealed partial class BlockSequenceEnumerator : GenericGeneratorEnumerator<Coroutine>
    {
        internal float Elapsed;
        internal Vector2 LocalPosition;
        internal int Index;
        internal int Count;
        internal BlockIndexContext BlockContext;
        internal Vector2 StartPosition;
        internal float StartScale;
        internal float EndScale;
        internal float Duration;
        internal DFHitManager Owner;

        public BlockSequenceEnumerator(Vector2 position, float startScale, float endScale, float duration, DFHitManager owner)
        {
            StartPosition = position;
            StartScale = startScale;
            EndScale = endScale;
            Duration = duration;
            Owner = owner;
        }

        /// <summary>
        /// MoveNext claims the first free block sprite and ends at once when none is free. It then
        /// grows and fades the sprite one step per frame until Duration has passed, and frees it
        /// through BlockFlashHandler.
        /// </summary>
        public override bool MoveNext()
        {
            switch (_state)
            {
                case 2: goto resume2;
                case 1: return false;
            }
            Count = Owner.blockSprites.Length;
            for (Index = 0; Index < Count; Index += 1)
            {
                if (!Owner.blockSpriteActive[Index])
                {
                    break;
                }
            }
            if (Index >= Count)
            {
                return YieldDefault(1);
            }
            // The index is stored in its own context object so BlockFlashHandler releases the same
            // slot this run claimed.
            BlockContext = new BlockIndexContext();
            BlockContext.BlockIndex = Index;
            Owner.blockSpriteActive[Index] = true;
            LocalPosition = StartPosition;
            Owner.blockSprites[Index].ClearEffects();
            ((JObject)Owner.blockSprites[Index]).SetPosition(new Vector4(0f, 0f, LocalPosition.x, LocalPosition.y));
            Owner.blockSprites[Index].SetScale(StartScale);
            Owner.blockSprites[Index].SetAlpha(1f);
            Owner.blockSprites[Index].SetVisible(true);
            Owner.blockSprites[Index].PlayClip(SecondaryResourceLoader.bxs(9455));
            Elapsed = 0f;
        grow:
            if (Elapsed < Duration)
            {
                // For example, with Duration 0.5 and Elapsed 0.25, progress is 0.5: the scale is
                // halfway from StartScale to EndScale and alpha is 0.5.
                float progress = Elapsed / Duration;
                Owner.blockSprites[BlockContext.BlockIndex].SetScale(Mathf.Lerp(StartScale, EndScale, progress));
                Owner.blockSprites[BlockContext.BlockIndex].SetAlpha(1f - progress);
                return Yield(2, null);
            }
            // A Duration of zero or less skips the loop and comes straight here. The sprite is
            // left hidden at EndScale.
            Owner.blockSprites[BlockContext.BlockIndex].SetVisible(false);
            Owner.blockSprites[BlockContext.BlockIndex].SetScale(EndScale);
            new BlockFlashHandler(Owner, BlockContext).ClearBlockFlash();
            return YieldDefault(1);
        resume2:
            Elapsed += Time.deltaTime;
            goto grow;
        }
    }
}

[System.Serializable]
internal sealed partial class FlashSequenceGenerator : GenericGenerator<Coroutine>
{
    internal Vector2 Position;
    internal float StartScale;
    internal float EndScale;
    internal DFHitManager Owner;

    public FlashSequenceGenerator(Vector2 position, float startScale, float endScale, DFHitManager owner)
    {
        Position = position;
        StartScale = startScale;
        EndScale = endScale;
        Owner = owner;
    }

    public override IEnumerator<Coroutine> GetEnumerator()
    {
        return new FlashSequenceEnumerator(Position, StartScale, EndScale, Owner);
    }

    [System.Serializable]
    internal sealed partial class FlashSequenceEnumerator : GenericGeneratorEnumerator<Coroutine>
    {
        internal float Elapsed;
        internal Vector2 LocalPosition;
        internal int Index;
        internal int Count;
        internal BurstIndexContext BurstContext;
        internal Vector2 Position;
        internal float StartScale;
        internal float EndScale;
        internal DFHitManager Owner;

        public FlashSequenceEnumerator(Vector2 position, float startScale, float endScale, DFHitManager owner)
        {
            Position = position;
            StartScale = startScale;
            EndScale = endScale;
            Owner = owner;
        }

        /// <summary>
        /// MoveNext claims the first free burst sprite, or ends when none is free. It then scales
        /// and fades the sprite over numberDelay seconds, stepping once per frame, and frees it
        /// through BurstFlashHandler.
        /// </summary>
        public override bool MoveNext()
        {
            switch (_state)
            {
                case 2: goto resume2;
                case 1: return false;
            }
            Count = Owner.burstSprites.Length;
            for (Index = 0; Index < Count; Index += 1)
            {
                if (!Owner.burstSpriteActive[Index])
                {
                    break;
                }
            }
            if (Index >= Count)
            {
                return YieldDefault(1);
            }
            // The context object pins the claimed index so BurstFlashHandler frees exactly this
            // slot.
            BurstContext = new BurstIndexContext();
            BurstContext.BurstIndex = Index;
            Owner.burstSpriteActive[Index] = true;
            LocalPosition = Position;
            Owner.burstSprites[Index].ClearEffects();
            ((JObject)Owner.burstSprites[Index]).SetPosition(new Vector4(0f, 0f, LocalPosition.x, LocalPosition.y));
            Owner.burstSprites[Index].SetScale(StartScale);
            Owner.burstSprites[Index].SetAlpha(1f);
            Owner.burstSprites[Index].SetVisible(true);
            Elapsed = 0f;
        flash:
            if (Elapsed < numberDelay)
            {
                // progress runs from 0 toward 1 over numberDelay. For example, if numberDelay is
                // 0.2, a step taken at Elapsed 0.1 sets the midpoint scale and alpha 0.5.
                float progress = Elapsed / numberDelay;
                Owner.burstSprites[BurstContext.BurstIndex].SetScale(Mathf.Lerp(StartScale, EndScale, progress));
                Owner.burstSprites[BurstContext.BurstIndex].SetAlpha(1f - progress);
                return Yield(2, null);
            }
            // A numberDelay of zero or less skips the loop and hides the sprite on the first call.
            Owner.burstSprites[BurstContext.BurstIndex].SetVisible(false);
            new BurstFlashHandler(BurstContext, Owner).ClearBurstFlash();
            return YieldDefault(1);
        resume2:
            Elapsed += Time.deltaTime;
            goto flash;
        }
    }
}
}
