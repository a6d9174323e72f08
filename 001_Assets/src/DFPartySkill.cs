/*
 * Resolves party skills on the board and manages the pooled visual effects that go with them.
 * ExecuteSkill reads a type string from the step's WaveData and may swap in another track entry's
 * type. It then dispatches to a routine that hits the nearest target, every target that is not
 * IsReady, or weighted targets, using ComputeDamage, ComputeStat, ComputeHeal or ComputeRatio for
 * the amounts. Prepare calls fetch effect objects from SpriteCache, and DisposeEffects returns
 * them. OnTick advances either the attacker animations or the wave sway, with SetForcedUpdate
 * keeping ticks coming, and ResetState returns sprites, flags and pools to idle.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;

[Serializable]
public partial class DFPartySkill : JObject
{
    /// <summary>
    /// Pool of attacker animation children, with a parallel in-use array of the same length.
    /// AcquireAnimationIndex and ReleaseAnimationIndex hand out slots, TickAttackerAnimations moves
    /// only in-use entries, and ResetState frees every slot at once.
    /// </summary>
    private JAnimatedSprite[] attackerAnimations;
    private bool[] attackerAnimationInUse;

    /// <summary>
    /// Sprite pool paired with attackerSpriteInUse in the same way as the animation pool.
    /// AcquireSpriteIndex and ReleaseSpriteIndex manage it, and ResetState restores every sprite's
    /// frame and rotation before freeing it.
    /// </summary>
    private JSprite[] attackerSprites;
    private bool[] attackerSpriteInUse;

    private JRectangle background;

    /// <summary>
    /// Set through AttachBoardMaster or SetBoardMaster. Every Compute, Resolve and attack routine,
    /// and SetupBreakObject, calls it without a null check, so it must be attached first.
    /// </summary>
    private DFBoardMaster boardMaster;

    private JObject breakObject;
    private JDynamicText skillInformation;

    private GameObject slideEffect;
    private GameObject slideEffectBack;
    private GameObject pulseEffect;
    private GameObject[] pulseEffectParts;
    /// <summary>
    /// Together with waveRunning, this chooses what OnTick drives. When both are true only the
    /// attacker animations advance, and the wave waits until they finish.
    /// </summary>
    private bool attackerAnimationsRunning;
    private bool effectFlag;
    /// <summary>
    /// Seconds elapsed in the current attacker animation cycle; reset to 0 when a one-second cycle
    /// completes.
    /// </summary>
    private float effectTimer;
    private int effectStep;
    private TrajectoryCalculator[] trajectories;
    private int[] trajectoryTargets;
    private float[] trajectoryTimes;
    private Vector2[] trajectoryPositions;
    private GameObject volleyEffect;
    private GameObject groupPulseEffect;
    private GameObject[] groupPulseEffectParts;
    private GameObject[] shakeEffects;
    private GameObject flareEffect;
    private GameObject flareEffectBack;
    private GameObject ringEffect;
    private GameObject ringEffectBack;
    /// <summary>
    /// Combo override handed to the board's hit manager for each hit of AttackAllWithHitEffect.
    /// </summary>
    private int hitEffectIndex;
    private GameObject waveEffect;
    private Transform waveEffectTransform;
    private bool waveRunning;
    /// <summary>
    /// Seconds since the wave sway began. TickWave samples the sine before adding the frame's
    /// delta.
    /// </summary>
    private float waveTime;
    /// <summary>
    /// Object moved by TickWave on each tick; it must be non-null whenever waveRunning is true.
    /// </summary>
    private JObject waveTarget;
    private GameObject effect01;
    private GameObject effect02;
    private GameObject effect03;
    private GameObject effect08;
    private GameObject effect04;
    private GameObject effect05;
    private GameObject[] effectGroup01;
    private GameObject effect06;
    private GameObject effect07;
    private GameObject effect16;
    private GameObject effect11;
    private GameObject[] effectGroup02;
    private GameObject effect13;
    private GameObject[] effectGroup04;
    private GameObject effect12;
    private GameObject[] effectGroup03;
    private GameObject effect14;
    private GameObject effect15;
    private GameObject effect09;
    private GameObject effect10;
    private GameObject[] effectGroup05;
    private GameObject[] effectGroup06;
    private GameObject[] effectGroup08;
    private GameObject[] effectGroup07;
    /// <summary>
    /// Maps an index into boardMaster.GetTargets() to a weight that scales that target's amount in
    /// AttackWeightedTargets. Keys outside the target array would throw there, and a null map makes
    /// that routine apply nothing.
    /// </summary>
    private Dictionary<int, float> targetWeights;
    private GameObject effect17;
    private GameObject effect18;
    private GameObject effect19;
    private GameObject effect20;
    private GameObject effect21;
    private GameObject effect22;
    private GameObject effect23;
    /// <summary>
    /// Position handed to ApplyBoostAt by ApplyRandomBoost.
    /// </summary>
    private Vector2 boostPosition;
    private GameObject effect26;
    private GameObject effect25;
    private GameObject effect24;
    private GameObject[] effectGroup09;

    /// <summary>
    /// Fills both pools from child objects named by a SecondaryResourceLoader.bxs prefix plus the
    /// index. The pool sizes, the loop start and step, and the initial visible and in-use flags all
    /// come from EmbeddedResourceLoader.bxn. A flag is true when the value read is non-zero.
    /// </summary>
    public override void OnInitialize()
    {
        attackerAnimations = new JAnimatedSprite[EmbeddedResourceLoader.bxn(156956)];
        attackerAnimationInUse = new bool[attackerAnimations.Length];
        for (int i = EmbeddedResourceLoader.bxn(156960); i < attackerAnimations.Length; i += EmbeddedResourceLoader.bxn(156972))
        {
            // The index is appended to the prefix as decimal text. A child that is not a
            // JAnimatedSprite makes the cast throw InvalidCastException.
            attackerAnimations[i] = (JAnimatedSprite) FindChild(SecondaryResourceLoader.bxs(114665) + i);
            attackerAnimations[i].SetVisible(EmbeddedResourceLoader.bxn(156964) != 0);
            attackerAnimationInUse[i] = EmbeddedResourceLoader.bxn(156968) != 0;
        }

        attackerSprites = new JSprite[EmbeddedResourceLoader.bxn(156976)];
        attackerSpriteInUse = new bool[attackerSprites.Length];
        for (int i = EmbeddedResourceLoader.bxn(156980); i < attackerSprites.Length; i += EmbeddedResourceLoader.bxn(156992))
        {
            attackerSprites[i] = (JSprite) FindChild(SecondaryResourceLoader.bxs(13283) + i);
            attackerSprites[i].SetVisible(EmbeddedResourceLoader.bxn(156984) != 0);
            attackerSpriteInUse[i] = EmbeddedResourceLoader.bxn(156988) != 0;
        }

        // The background rectangle is toggled by ResetState along with the pools.
        background = (JRectangle) FindChild(SecondaryResourceLoader.bxs(95913));
        background.SetVisible(EmbeddedResourceLoader.bxn(156996) != 0);
    }

    public virtual void AttachBoardMaster(DFBoardMaster boardMaster)
    {
        this.boardMaster = boardMaster;
    }

    /// <summary>
    /// Forwards to AttachBoardMaster, so both entry points store the same reference.
    /// </summary>
    public virtual void SetBoardMaster(DFBoardMaster boardMaster) => AttachBoardMaster(boardMaster);

    /// <summary>
    /// Resolves the break object by name under boardMaster's dungeon master, along with its text
    /// child. It clears any effects running on the object and sets its visibility from a bxn flag;
    /// boardMaster must be attached.
    /// </summary>
    public virtual void SetupBreakObject()
    {
        breakObject = boardMaster.GetDungeonMaster().FindChild(SecondaryResourceLoader.bxs(194523));
        skillInformation = (JDynamicText) breakObject.FindChild(SecondaryResourceLoader.bxs(9791));
        breakObject.ClearEffects();
        breakObject.SetVisible(EmbeddedResourceLoader.bxn(157000) != 0);
    }

    public virtual void Reset() => ResetState();

    /// <summary>
    /// Returns the effect layer to idle. Each animation gets its bxn visibility, loses its effects,
    /// takes the configured alpha and offset and is freed. Each sprite gets its base frame, no
    /// effects and identity rotation and is freed. Finally both running flags and forced update are
    /// set from bxn values.
    /// </summary>
    public virtual void ResetState()
    {
        for (int i = EmbeddedResourceLoader.bxn(157004); i < attackerAnimations.Length; i += EmbeddedResourceLoader.bxn(157028))
        {
            attackerAnimations[i].SetVisible(EmbeddedResourceLoader.bxn(157008) != 0);
            attackerAnimations[i].ClearEffects();
            attackerAnimations[i].SetAlpha((float) EmbeddedResourceLoader.bxn(157012));
            attackerAnimations[i].SetOffset(new Vector2((float) EmbeddedResourceLoader.bxn(157016), (float) EmbeddedResourceLoader.bxn(157020)));
            attackerAnimationInUse[i] = EmbeddedResourceLoader.bxn(157024) != 0;
        }
        // The sprite collection is fetched once and reused for every sprite in the loop.
        tk2dSpriteCollectionData collection = SpriteCache.pub().__n8f11b05da785e43e713d0377();
        for (int i = EmbeddedResourceLoader.bxn(157032); i < attackerSprites.Length; i += EmbeddedResourceLoader.bxn(157044))
        {
            attackerSprites[i].SetVisible(EmbeddedResourceLoader.bxn(157036) != 0);
            attackerSprites[i].SetSprite4(collection, SecondaryResourceLoader.bxs(8313));
            attackerSprites[i].ClearEffects();
            attackerSprites[i].cachedTransform.localRotation = Quaternion.identity;
            attackerSpriteInUse[i] = EmbeddedResourceLoader.bxn(157040) != 0;
        }
        background.ClearEffects();
        background.SetVisible(EmbeddedResourceLoader.bxn(157048) != 0);
        attackerAnimationsRunning = EmbeddedResourceLoader.bxn(157052) != 0;
        waveRunning = EmbeddedResourceLoader.bxn(157056) != 0;
        SetForcedUpdate(EmbeddedResourceLoader.bxn(157060) != 0);
    }

    /// <summary>
    /// Returns the step's own wave unless three things hold. The track's index from
    /// __n21b307391d037faa2db9418c must be at least a bxn lower bound and below the length of the
    /// array from __n3dae53a9e8006ebb10e79532, and the wave's type string must equal bxs(156052).
    /// When all hold, the wave of the entry at that index is returned instead.
    /// </summary>
    private WaveData ResolveWave(TutorialStep step)
    {
        WaveData wave = step.__n02f4d0509942c6181f37f081();
        TutorialTrack track = boardMaster.GetTileMap();
        if (track.__n21b307391d037faa2db9418c() >= EmbeddedResourceLoader.bxn(157064)
            && track.__n21b307391d037faa2db9418c() < track.__n3dae53a9e8006ebb10e79532().Length
            && wave.__nc555eab45d08845ae9f10d45() == SecondaryResourceLoader.bxs(156052))
        {
            wave = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__n02f4d0509942c6181f37f081();
        }
        return wave;
    }

    /// <summary>
    /// Uses the same redirect test as ResolveWave but returns a level: the step's own level
    /// normally, or the indexed entry's level when redirected. Callers pair it with ResolveWave, so
    /// wave and level come from the same entry.
    /// </summary>
    private int ResolveLevel(TutorialStep step)
    {
        WaveData wave = step.__n02f4d0509942c6181f37f081();
        int level = step.__n471c3cec4a5849072570e14a();
        TutorialTrack track = boardMaster.GetTileMap();
        if (track.__n21b307391d037faa2db9418c() >= EmbeddedResourceLoader.bxn(157068)
            && track.__n21b307391d037faa2db9418c() < track.__n3dae53a9e8006ebb10e79532().Length
            && wave.__nc555eab45d08845ae9f10d45() == SecondaryResourceLoader.bxs(156052))
        {
            wave = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__n02f4d0509942c6181f37f081();
            level = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__n471c3cec4a5849072570e14a();
        }
        return level;
    }

    /// <summary>
    /// Shorthand that reads the stat at a default table column taken from bxn.
    /// </summary>
    private int ComputeStat(string key, TutorialStep step)
    {
        return ComputeStat(key, step, EmbeddedResourceLoader.bxn(157072));
    }

    /// <summary>
    /// Multiplies the step's base value for key by the wave table value at (level, column), the
    /// track's per-key factor and the track's general factor, then truncates to int. When
    /// redirected, the base becomes the indexed entry's value scaled by the original wave's value
    /// at (original level, a fixed bxn column), and wave and level switch to the indexed entry.
    /// Example: base 40, table 1.5, key factor 1 and track factor 2 give 120.
    /// </summary>
    private int ComputeStat(string key, TutorialStep step, int column)
    {
        int baseValue = step.__naebd54197f941f2940dc67e5(key);
        TutorialTrack track = boardMaster.GetTileMap();
        WaveData wave = step.__n02f4d0509942c6181f37f081();
        int level = step.__n471c3cec4a5849072570e14a();
        if (track.__n21b307391d037faa2db9418c() >= EmbeddedResourceLoader.bxn(157076)
            && track.__n21b307391d037faa2db9418c() < track.__n3dae53a9e8006ebb10e79532().Length
            && wave.__nc555eab45d08845ae9f10d45() == SecondaryResourceLoader.bxs(156052))
        {
            float scale = wave.__n9652595f37edd08c51dfa265(level, EmbeddedResourceLoader.bxn(157080));
            wave = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__n02f4d0509942c6181f37f081();
            level = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__n471c3cec4a5849072570e14a();
            baseValue = (int) (track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__naebd54197f941f2940dc67e5(key) * scale);
        }
        // Truncation happens here and again under the flag. For example, 119.7 becomes 119 first,
        // then 119 × 0.5 = 59.5 becomes 59.
        int value = (int) (baseValue * wave.__n9652595f37edd08c51dfa265(level, column) * track.__n7bbf3d30ce40a6175e078d7e(key) * track.__naebd54197f941f2940dc67e5());
        // The extra factor from __nf28d714f2fcaedaf89eea0b3 applies only when the track flag from
        // __nd8ffb41f9785cc166ba6d923 is true. It is looked up by the step's
        // __n4d7b3ef7300acf70c892d832 value.
        if (track.__nd8ffb41f9785cc166ba6d923())
        {
            value = (int) (value * track.__nf28d714f2fcaedaf89eea0b3(step.__n4d7b3ef7300acf70c892d832()));
        }
        return value;
    }

    private int ComputeDamage(TutorialStep step)
    {
        return ComputeDamage(step, EmbeddedResourceLoader.bxn(157084));
    }

    /// <summary>
    /// Same redirect and scaling shape as ComputeStat. It starts from the step's damage value and
    /// uses the track factor from __n7c755af07bf07d49e6e2361b in place of a per-key one, and the
    /// flagged branch also multiplies by a GameConfig factor. Example: base 30, table 2, that
    /// factor 1.5 and track factor 1 give 90.
    /// </summary>
    private int ComputeDamage(TutorialStep step, int column)
    {
        int baseDamage = step.__necb43e37e6d9a1fe4ea61cb8();
        TutorialTrack track = boardMaster.GetTileMap();
        WaveData wave = step.__n02f4d0509942c6181f37f081();
        int level = step.__n471c3cec4a5849072570e14a();
        if (track.__n21b307391d037faa2db9418c() >= EmbeddedResourceLoader.bxn(157088)
            && track.__n21b307391d037faa2db9418c() < track.__n3dae53a9e8006ebb10e79532().Length
            && wave.__nc555eab45d08845ae9f10d45() == SecondaryResourceLoader.bxs(156052))
        {
            float scale = wave.__n9652595f37edd08c51dfa265(level, EmbeddedResourceLoader.bxn(157092));
            wave = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__n02f4d0509942c6181f37f081();
            level = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__n471c3cec4a5849072570e14a();
            baseDamage = (int) (track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__necb43e37e6d9a1fe4ea61cb8() * scale);
        }
        int damage = (int) (baseDamage * wave.__n9652595f37edd08c51dfa265(level, column) * track.__n7c755af07bf07d49e6e2361b() * track.__naebd54197f941f2940dc67e5());
        if (track.__nd8ffb41f9785cc166ba6d923())
        {
            damage = (int) (damage * (track.__nf28d714f2fcaedaf89eea0b3(step.__n4d7b3ef7300acf70c892d832()) * GameConfig.rkb().__n5809addc9f6926fc5c4e20cf()));
        }
        return damage;
    }

    private int ComputeHeal(TutorialStep step)
    {
        return ComputeHeal(step, EmbeddedResourceLoader.bxn(157096));
    }

    /// <summary>
    /// The heal amount follows the same redirect. The unflagged result uses only the table value
    /// and the track's general factor, with no extra track factor. The flagged branch takes both of
    /// its extra factors from GameConfig rather than from the track.
    /// </summary>
    private int ComputeHeal(TutorialStep step, int column)
    {
        TutorialTrack track = boardMaster.GetTileMap();
        WaveData wave = step.__n02f4d0509942c6181f37f081();
        int level = step.__n471c3cec4a5849072570e14a();
        int amount = step.__nf0d945d170deefb36bf8b325();
        if (track.__n21b307391d037faa2db9418c() >= EmbeddedResourceLoader.bxn(157100)
            && track.__n21b307391d037faa2db9418c() < track.__n3dae53a9e8006ebb10e79532().Length
            && wave.__nc555eab45d08845ae9f10d45() == SecondaryResourceLoader.bxs(156052))
        {
            float scale = wave.__n9652595f37edd08c51dfa265(level, EmbeddedResourceLoader.bxn(157104));
            wave = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__n02f4d0509942c6181f37f081();
            level = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__n471c3cec4a5849072570e14a();
            amount = (int) (track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__nf0d945d170deefb36bf8b325() * scale);
        }
        amount = (int) (amount * (wave.__n9652595f37edd08c51dfa265(level, column) * track.__naebd54197f941f2940dc67e5()));
        if (track.__nd8ffb41f9785cc166ba6d923())
        {
            amount = (int) (amount * (GameConfig.rkb().__n0b427acd4088d248408e38b3(step.__n4d7b3ef7300acf70c892d832()) * GameConfig.rkb().__n5809addc9f6926fc5c4e20cf()));
        }
        return amount;
    }

    private float ComputeRatio(TutorialStep step)
    {
        return ComputeRatio(step, EmbeddedResourceLoader.bxn(157108));
    }

    /// <summary>
    /// Unlike the integer routines, the ratio is never truncated. multiplier starts from a bxn
    /// value and is scaled by two GameConfig factors only under the track flag. Example: ratio 0.2,
    /// table 1.5, track factor 2 and multiplier 1 give 0.6.
    /// </summary>
    private float ComputeRatio(TutorialStep step, int column)
    {
        TutorialTrack track = boardMaster.GetTileMap();
        float ratio = step.__na5b4ea356459799e7a686f0e();
        WaveData wave = step.__n02f4d0509942c6181f37f081();
        int level = step.__n471c3cec4a5849072570e14a();
        if (track.__n21b307391d037faa2db9418c() >= EmbeddedResourceLoader.bxn(157112)
            && track.__n21b307391d037faa2db9418c() < track.__n3dae53a9e8006ebb10e79532().Length
            && wave.__nc555eab45d08845ae9f10d45() == SecondaryResourceLoader.bxs(156052))
        {
            float scale = wave.__n9652595f37edd08c51dfa265(level, EmbeddedResourceLoader.bxn(157116));
            wave = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__n02f4d0509942c6181f37f081();
            level = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__n471c3cec4a5849072570e14a();
            ratio = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__na5b4ea356459799e7a686f0e() * scale;
        }
        float multiplier = EmbeddedResourceLoader.bxn(157120);
        if (track.__nd8ffb41f9785cc166ba6d923())
        {
            multiplier *= GameConfig.rkb().__n835870d4c625c7e60f9122c4() * GameConfig.rkb().__n5809addc9f6926fc5c4e20cf();
        }
        return ratio * wave.__n9652595f37edd08c51dfa265(level, column) * boardMaster.GetTileMap().__naebd54197f941f2940dc67e5() * multiplier;
    }

    /// <summary>
    /// Raw table value for the step's own wave and level at the given column, without the redirect
    /// applied by ResolveWave and ResolveLevel.
    /// </summary>
    private float GetStepValue(TutorialStep step, int column)
    {
        WaveData wave = step.__n02f4d0509942c6181f37f081();
        int level = step.__n471c3cec4a5849072570e14a();
        return wave.__n9652595f37edd08c51dfa265(level, column);
    }

    /// <summary>
    /// Random.value lies in [0, 1] and is compared with the step's chance plus the track's bonus.
    /// For example, 0.1 + 0.05 crits on about 15 percent of rolls. A sum above 1 always crits, and
    /// a sum at or below 0 never does.
    /// </summary>
    private bool RollCritical(TutorialStep step)
    {
        TutorialTrack track = boardMaster.GetTileMap();
        return UnityEngine.Random.value < step.__n681952bf0a0f7ca811b5e07c() + track.__nc9fa0f374b0817113c811bd1();
    }

    /// <summary>
    /// Linear scan that claims the first free slot. When every slot is taken it returns a bxn value
    /// rather than a found index, so callers must check for that value before indexing the pool.
    /// </summary>
    public virtual int AcquireAnimationIndex()
    {
        for (int i = EmbeddedResourceLoader.bxn(157124); i < attackerAnimationInUse.Length; i += EmbeddedResourceLoader.bxn(157132))
        {
            if (!attackerAnimationInUse[i])
            {
                attackerAnimationInUse[i] = EmbeddedResourceLoader.bxn(157128) != 0;
                return i;
            }
        }
        return EmbeddedResourceLoader.bxn(157136);
    }

    /// <summary>
    /// No range check: the index must be one returned by AcquireAnimationIndex, or the array access
    /// throws.
    /// </summary>
    public virtual void ReleaseAnimationIndex(int index)
    {
        attackerAnimationInUse[index] = EmbeddedResourceLoader.bxn(157140) != 0;
    }

    /// <summary>
    /// Same first-free scan over the sprite pool, with its own bxn fallback when every sprite is
    /// busy.
    /// </summary>
    public virtual int AcquireSpriteIndex()
    {
        for (int i = EmbeddedResourceLoader.bxn(157144); i < attackerSpriteInUse.Length; i += EmbeddedResourceLoader.bxn(157152))
        {
            if (!attackerSpriteInUse[i])
            {
                attackerSpriteInUse[i] = EmbeddedResourceLoader.bxn(157148) != 0;
                return i;
            }
        }
        return EmbeddedResourceLoader.bxn(157156);
    }

    public virtual void ReleaseSpriteIndex(int index)
    {
        attackerSpriteInUse[index] = EmbeddedResourceLoader.bxn(157160) != 0;
    }

    /// <summary>
    /// Returns every pooled effect object to SpriteCache. Each release routine skips fields that
    /// are already null, so a repeated call releases nothing more, and later Prepare calls fetch
    /// fresh objects.
    /// </summary>
    public virtual void DisposeEffects()
    {
        ReleaseSlideEffects();
        ReleasePulseEffects();
        ReleaseVolleyEffect();
        ReleaseGroupPulseEffects();
        ReleaseShakeEffects();
        ReleaseFlareEffects();
        ReleaseRingEffects();
        ReleaseTrajectoryEffects();
        ReleaseSpriteEffects();
        ReleaseWaveEffect();
        ReleaseExtraEffects();
        ReleaseEffect01();
        ReleaseEffect02();
        ReleaseEffect03();
        ReleaseEffect04();
        ReleaseEffect05();
        ReleaseEffectGroup01();
        ReleaseEffect06();
        ReleaseEffect07();
        ReleaseEffect08();
        ReleaseEffect09();
        ReleaseEffect10();
        ReleaseEffect11();
        ReleaseEffectGroup02();
        ReleaseEffect13();
        ReleaseEffectGroup04();
        ReleaseEffect12();
        ReleaseEffectGroup03();
        ReleaseEffect14();
        ReleaseEffect15();
        ReleaseEffect16();
        ReleaseEffectGroups05To09();
        ReleaseEffects17To20();
        ReleaseEffect21();
        ReleaseEffect22();
        ReleaseEffect23();
        ReleaseEffect24();
        ReleaseEffect25();
        ReleaseEffect26();
    }

    /// <summary>
    /// Advances only one routine per tick. When a routine reports it is done, its running flag and
    /// forced update are set from bxn values, handing over to the next routine or to idle.
    /// </summary>
    public override void OnTick(float deltaTime)
    {
        if (attackerAnimationsRunning)
        {
            if (!TickAttackerAnimations(deltaTime))
            {
                attackerAnimationsRunning = EmbeddedResourceLoader.bxn(157164) != 0;
                SetForcedUpdate(EmbeddedResourceLoader.bxn(157168) != 0);
            }
        }
        else if (waveRunning)
        {
            if (!TickWave(deltaTime))
            {
                waveRunning = EmbeddedResourceLoader.bxn(157172) != 0;
                SetForcedUpdate(EmbeddedResourceLoader.bxn(157176) != 0);
            }
        }
    }

    /// <summary>
    /// Resolves the skill type with the same redirect as ResolveWave and counts a miss on the
    /// dungeon master for every skill. It then dispatches on the type string and returns what the
    /// chosen routine reports.
    /// </summary>
    public virtual bool ExecuteSkill(TutorialStep step)
    {
        string type = step.__n02f4d0509942c6181f37f081().__nc555eab45d08845ae9f10d45();
        TutorialTrack track = boardMaster.GetTileMap();
        if (track.__n21b307391d037faa2db9418c() >= EmbeddedResourceLoader.bxn(157180)
            && track.__n21b307391d037faa2db9418c() < track.__n3dae53a9e8006ebb10e79532().Length
            && type == SecondaryResourceLoader.bxs(156052))
        {
            type = track.__n3dae53a9e8006ebb10e79532()[track.__n21b307391d037faa2db9418c()].__n02f4d0509942c6181f37f081().__nc555eab45d08845ae9f10d45();
        }
        DFDungeonMaster.fgf().IncrementMissCount();
        bool executed;
        // Each branch compares against strings from SecondaryResourceLoader.bxs. Several strings
        // can share one routine, and the first matching branch wins.
        if (type == SecondaryResourceLoader.bxs(4046) || type == SecondaryResourceLoader.bxs(103644))
        {
            executed = AttackNearest(step);
        }
        else if (type == SecondaryResourceLoader.bxs(11008) || type == SecondaryResourceLoader.bxs(97154))
        {
            executed = HealParty(step);
        }
        else if (type == SecondaryResourceLoader.bxs(103763))
        {
            executed = AttackAllAndHeal(step);
        }
        else if (type == SecondaryResourceLoader.bxs(103817) || type == SecondaryResourceLoader.bxs(103826))
        {
            executed = BoostPartyAnimation(step);
        }
        else if (type == SecondaryResourceLoader.bxs(103954))
        {
            executed = AttackAll(step);
        }
        else if (type == SecondaryResourceLoader.bxs(104049))
        {
            executed = AttackNearestAndSlow(step);
        }
        else if (type == SecondaryResourceLoader.bxs(106500))
        {
            executed = AttackNearestAndHeal(step);
        }
        else if (type == SecondaryResourceLoader.bxs(104193))
        {
            executed = AttackAllWithHitEffect(step);
        }
        else if (type == SecondaryResourceLoader.bxs(104206))
        {
            executed = AttackAllSecond(step);
        }
        else if (type == SecondaryResourceLoader.bxs(104236))
        {
            executed = AttackAllAndSetVolume(step);
        }
        else if (type == SecondaryResourceLoader.bxs(95564))
        {
            executed = AttackAllFourth(step);
        }
        else if (type == SecondaryResourceLoader.bxs(104342))
        {
            executed = AttackAllThird(step);
        }
        else if (type == SecondaryResourceLoader.bxs(102493))
        {
            executed = AttackAllWithStat(step);
        }
        else if (type == SecondaryResourceLoader.bxs(104536))
        {
            executed = AttackNearestSecond(step);
        }
        else if (type == SecondaryResourceLoader.bxs(97211) || type == SecondaryResourceLoader.bxs(106311))
        {
            executed = AttackAllFifth(step);
        }
        else if (type == SecondaryResourceLoader.bxs(102318))
        {
            executed = AttackNearestWithStat(step);
        }
        else if (type == SecondaryResourceLoader.bxs(104675) || type == SecondaryResourceLoader.bxs(102286) || type == SecondaryResourceLoader.bxs(106610))
        {
            executed = AttackAllWithStatSecond(step);
        }
        else if (type == SecondaryResourceLoader.bxs(104768))
        {
            executed = AttackNearestWithSecondStat(step);
        }
        else if (type == SecondaryResourceLoader.bxs(104871) || type == SecondaryResourceLoader.bxs(102303))
        {
            executed = AttackAllWithSecondStat(step);
        }
        else if (type == SecondaryResourceLoader.bxs(104970))
        {
            executed = AttackNearestWithThirdStat(step);
        }
        else if (type == SecondaryResourceLoader.bxs(105069) || type == SecondaryResourceLoader.bxs(106460))
        {
            executed = AttackAllWithThirdStat(step);
        }
        else if (type == SecondaryResourceLoader.bxs(105164))
        {
            executed = AttackNearestAndSetVolume(step);
        }
        else if (type == SecondaryResourceLoader.bxs(105212))
        {
            executed = AttackAllAndSetVolumeSecond(step);
        }
        else if (type == SecondaryResourceLoader.bxs(105283))
        {
            executed = MoveCharacter(step);
        }
        else if (type == SecondaryResourceLoader.bxs(97186) || type == SecondaryResourceLoader.bxs(105360) || type == SecondaryResourceLoader.bxs(105412) || type == SecondaryResourceLoader.bxs(105468) || type == SecondaryResourceLoader.bxs(106574))
        {
            // The type string itself is passed on so AttackWeightedTargets and AttackAllAndReward
            // can choose which amount to apply.
            executed = AttackWeightedTargets(type, step);
        }
        else if (type == SecondaryResourceLoader.bxs(105520) || type == SecondaryResourceLoader.bxs(105766) || type == SecondaryResourceLoader.bxs(105582) || type == SecondaryResourceLoader.bxs(105674))
        {
            executed = AttackAllAndReward(type, step);
        }
        else if (type == SecondaryResourceLoader.bxs(8810))
        {
            // Evade and miss types also increment the evade counter, in addition to the miss count
            // above.
            DFDungeonMaster.fgf().IncrementEvadeCount();
            executed = TryEvadeStrike(step);
        }
        else if (type == SecondaryResourceLoader.bxs(8833))
        {
            DFDungeonMaster.fgf().IncrementEvadeCount();
            executed = TryMissStrike(step);
        }
        else if (type == SecondaryResourceLoader.bxs(101912) || type == SecondaryResourceLoader.bxs(106127) || type == SecondaryResourceLoader.bxs(106065) || type == SecondaryResourceLoader.bxs(106011))
        {
            executed = AttackAllDefault(step);
        }
        else if (type == SecondaryResourceLoader.bxs(106245))
        {
            executed = AttackNearestThird(step);
        }
        else if (type == SecondaryResourceLoader.bxs(105938))
        {
            executed = ApplyRandomBoost(step);
        }
        else if (type == SecondaryResourceLoader.bxs(156052))
        {
            executed = AttackAllDefault(step);
        }
        else if (type == SecondaryResourceLoader.bxs(106396))
        {
            executed = AttackAllWithAllStats(step);
        }
        else
        {
            // Unknown types are logged with the type appended and still run AttackAllDefault, so
            // every step attacks something.
            Debug.LogError(SecondaryResourceLoader.bxs(194562) + type);
            executed = AttackAllDefault(step);
        }
        return executed;
    }

    /// <summary>
    /// The critical roll and damage are computed before the null check, so the random roll is used
    /// even when there is no target. With no target, the bxn initial flag is returned unchanged.
    /// </summary>
    public virtual bool AttackNearest(TutorialStep step)
    {
        bool executed = EmbeddedResourceLoader.bxn(157184) != 0;
        DFTarget target = boardMaster.FindNearestTarget();
        bool critical = RollCritical(step);
        int damage = ComputeDamage(step);
        if (target != null)
        {
            executed = EmbeddedResourceLoader.bxn(157188) != 0;
            // A fresh damages array is made for each hit, and its length and the slot written come
            // from bxn. The trailing bxs(8776) string is the same tag that every regular attack
            // passes.
            int[] damages = new int[EmbeddedResourceLoader.bxn(157192)];
            damages[EmbeddedResourceLoader.bxn(157196)] = damage;
            target.Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157200) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// The stats dictionary is built once and shared by every target's Apply. Targets whose IsReady
    /// is true are skipped, and each remaining target rolls its own critical.
    /// </summary>
    public virtual bool AttackAllWithStat(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157204) != 0;
        int value = ComputeStat(SecondaryResourceLoader.bxs(11058), step);
        Dictionary<string, int> stats = new Dictionary<string, int>();
        stats[SecondaryResourceLoader.bxs(11058)] = value;
        for (int i = EmbeddedResourceLoader.bxn(157208); i < targets.Length; i += EmbeddedResourceLoader.bxn(157220))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157212) != 0;
            bool critical = RollCritical(step);
            targets[i].Apply(null, critical, null, stats, EmbeddedResourceLoader.bxn(157216) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// Starts the board's ResetAllCharactersRoutine as a coroutine with the heal amount, then
    /// returns a bxn flag without waiting for it.
    /// </summary>
    public virtual bool HealParty(TutorialStep step)
    {
        int amount = ComputeHeal(step);
        StartCoroutine_Auto(boardMaster.ResetAllCharactersRoutine(amount));
        return EmbeddedResourceLoader.bxn(157224) != 0;
    }

    /// <summary>
    /// Damages every target that is not ready, then heals the party. It returns a fixed bxn flag
    /// whether or not any target was hit.
    /// </summary>
    public virtual bool AttackAllAndHeal(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        int damage = ComputeDamage(step);
        for (int i = EmbeddedResourceLoader.bxn(157228); i < targets.Length; i += EmbeddedResourceLoader.bxn(157244))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            bool critical = RollCritical(step);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157232)];
            damages[EmbeddedResourceLoader.bxn(157236)] = damage;
            targets[i].Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157240) != 0, SecondaryResourceLoader.bxs(8776));
        }
        int amount = ComputeHeal(step);
        StartCoroutine_Auto(boardMaster.ResetAllCharactersRoutine(amount));
        return EmbeddedResourceLoader.bxn(157248) != 0;
    }

    /// <summary>
    /// Passes the computed ratio straight to AnimateCharacters and returns a fixed bxn flag.
    /// </summary>
    public virtual bool BoostPartyAnimation(TutorialStep step)
    {
        float ratio = ComputeRatio(step);
        boardMaster.AnimateCharacters(ratio);
        return EmbeddedResourceLoader.bxn(157252) != 0;
    }

    /// <summary>
    /// Damage is computed once per cast, so every hit deals the same base amount; only the critical
    /// roll differs per target.
    /// </summary>
    public virtual bool AttackAll(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157256) != 0;
        int damage = ComputeDamage(step);
        for (int i = EmbeddedResourceLoader.bxn(157260); i < targets.Length; i += EmbeddedResourceLoader.bxn(157280))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157264) != 0;
            bool critical = RollCritical(step);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157268)];
            damages[EmbeddedResourceLoader.bxn(157272)] = damage;
            targets[i].Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157276) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// After the hit, the target's volume is set from a fixed bxn value rather than from the step's
    /// table.
    /// </summary>
    public virtual bool AttackNearestAndSlow(TutorialStep step)
    {
        bool executed = EmbeddedResourceLoader.bxn(157284) != 0;
        DFTarget target = boardMaster.FindNearestTarget();
        int damage = ComputeDamage(step);
        if (target != null)
        {
            executed = EmbeddedResourceLoader.bxn(157288) != 0;
            bool critical = RollCritical(step);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157292)];
            damages[EmbeddedResourceLoader.bxn(157296)] = damage;
            target.Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157300) != 0, SecondaryResourceLoader.bxs(8776));
            target.SetVolume((float) EmbeddedResourceLoader.bxn(157304));
        }
        return executed;
    }

    /// <summary>
    /// The heal runs even when no target was found, and the method returns a fixed bxn flag whether
    /// or not a target was hit.
    /// </summary>
    public virtual bool AttackNearestAndHeal(TutorialStep step)
    {
        bool executed = EmbeddedResourceLoader.bxn(157308) != 0;
        DFTarget target = boardMaster.FindNearestTarget();
        int damage = ComputeDamage(step);
        if (target != null)
        {
            executed = EmbeddedResourceLoader.bxn(157312) != 0;
            bool critical = RollCritical(step);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157316)];
            damages[EmbeddedResourceLoader.bxn(157320)] = damage;
            target.Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157324) != 0, SecondaryResourceLoader.bxs(8776));
        }
        int amount = ComputeHeal(step);
        StartCoroutine_Auto(boardMaster.ResetAllCharactersRoutine(amount));
        return EmbeddedResourceLoader.bxn(157328) != 0;
    }

    /// <summary>
    /// The override is set just before each Apply and restored to a bxn value just after, so hits
    /// from other routines never see hitEffectIndex.
    /// </summary>
    public virtual bool AttackAllWithHitEffect(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157332) != 0;
        int damage = ComputeDamage(step);
        for (int i = EmbeddedResourceLoader.bxn(157336); i < targets.Length; i += EmbeddedResourceLoader.bxn(157360))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157340) != 0;
            bool critical = RollCritical(step);
            boardMaster.GetHitManager().SetComboOverride(hitEffectIndex);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157344)];
            damages[EmbeddedResourceLoader.bxn(157348)] = damage;
            targets[i].Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157352) != 0, SecondaryResourceLoader.bxs(8776));
            boardMaster.GetHitManager().SetComboOverride(EmbeddedResourceLoader.bxn(157356));
        }
        return executed;
    }

    /// <summary>
    /// Body matches AttackAll; ExecuteSkill routes a different type string here.
    /// </summary>
    public virtual bool AttackAllSecond(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157364) != 0;
        int damage = ComputeDamage(step);
        for (int i = EmbeddedResourceLoader.bxn(157368); i < targets.Length; i += EmbeddedResourceLoader.bxn(157388))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157372) != 0;
            bool critical = RollCritical(step);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157376)];
            damages[EmbeddedResourceLoader.bxn(157380)] = damage;
            targets[i].Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157384) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// Each hit target's volume is the step's raw table value at a bxn column. It is read through
    /// GetStepValue, so the track redirect does not apply.
    /// </summary>
    public virtual bool AttackAllAndSetVolume(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157392) != 0;
        int damage = ComputeDamage(step);
        for (int i = EmbeddedResourceLoader.bxn(157396); i < targets.Length; i += EmbeddedResourceLoader.bxn(157420))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157400) != 0;
            bool critical = RollCritical(step);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157404)];
            damages[EmbeddedResourceLoader.bxn(157408)] = damage;
            targets[i].Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157412) != 0, SecondaryResourceLoader.bxs(8776));
            targets[i].SetVolume(GetStepValue(step, EmbeddedResourceLoader.bxn(157416)));
        }
        return executed;
    }

    /// <summary>
    /// Body matches AttackAll, reached from its own type string.
    /// </summary>
    public virtual bool AttackAllThird(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157424) != 0;
        int damage = ComputeDamage(step);
        for (int i = EmbeddedResourceLoader.bxn(157428); i < targets.Length; i += EmbeddedResourceLoader.bxn(157448))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157432) != 0;
            bool critical = RollCritical(step);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157436)];
            damages[EmbeddedResourceLoader.bxn(157440)] = damage;
            targets[i].Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157444) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// Body matches AttackAll, reached from its own type string.
    /// </summary>
    public virtual bool AttackAllFourth(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157452) != 0;
        int damage = ComputeDamage(step);
        for (int i = EmbeddedResourceLoader.bxn(157456); i < targets.Length; i += EmbeddedResourceLoader.bxn(157476))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157460) != 0;
            bool critical = RollCritical(step);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157464)];
            damages[EmbeddedResourceLoader.bxn(157468)] = damage;
            targets[i].Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157472) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// Body matches AttackNearest; the crit is rolled before the target lookup here too.
    /// </summary>
    public virtual bool AttackNearestSecond(TutorialStep step)
    {
        bool executed = EmbeddedResourceLoader.bxn(157480) != 0;
        DFTarget target = boardMaster.FindNearestTarget();
        bool critical = RollCritical(step);
        int damage = ComputeDamage(step);
        if (target != null)
        {
            executed = EmbeddedResourceLoader.bxn(157484) != 0;
            int[] damages = new int[EmbeddedResourceLoader.bxn(157488)];
            damages[EmbeddedResourceLoader.bxn(157492)] = damage;
            target.Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157496) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// Body matches AttackAll; two type strings lead here.
    /// </summary>
    public virtual bool AttackAllFifth(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157500) != 0;
        int damage = ComputeDamage(step);
        for (int i = EmbeddedResourceLoader.bxn(157504); i < targets.Length; i += EmbeddedResourceLoader.bxn(157524))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157508) != 0;
            bool critical = RollCritical(step);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157512)];
            damages[EmbeddedResourceLoader.bxn(157516)] = damage;
            targets[i].Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157520) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// As in AttackNearest, the stat and critical roll come before the target lookup. Apply
    /// receives no damages array, only a one-entry stats dictionary keyed by bxs(11058).
    /// </summary>
    public virtual bool AttackNearestWithStat(TutorialStep step)
    {
        bool executed = EmbeddedResourceLoader.bxn(157528) != 0;
        bool critical = RollCritical(step);
        int value = ComputeStat(SecondaryResourceLoader.bxs(11058), step);
        Dictionary<string, int> stats = new Dictionary<string, int>();
        stats[SecondaryResourceLoader.bxs(11058)] = value;
        DFTarget target = boardMaster.FindNearestTarget();
        if (target != null)
        {
            executed = EmbeddedResourceLoader.bxn(157532) != 0;
            target.Apply(null, critical, null, stats, EmbeddedResourceLoader.bxn(157536) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// Body matches AttackAllWithStat; ExecuteSkill routes three other type strings here.
    /// </summary>
    public virtual bool AttackAllWithStatSecond(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157540) != 0;
        int value = ComputeStat(SecondaryResourceLoader.bxs(11058), step);
        Dictionary<string, int> stats = new Dictionary<string, int>();
        stats[SecondaryResourceLoader.bxs(11058)] = value;
        for (int i = EmbeddedResourceLoader.bxn(157544); i < targets.Length; i += EmbeddedResourceLoader.bxn(157556))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157548) != 0;
            bool critical = RollCritical(step);
            targets[i].Apply(null, critical, null, stats, EmbeddedResourceLoader.bxn(157552) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// Same as AttackNearestWithStat, but the stats entry uses the key bxs(14782).
    /// </summary>
    public virtual bool AttackNearestWithSecondStat(TutorialStep step)
    {
        bool executed = EmbeddedResourceLoader.bxn(157560) != 0;
        bool critical = RollCritical(step);
        int value = ComputeStat(SecondaryResourceLoader.bxs(14782), step);
        Dictionary<string, int> stats = new Dictionary<string, int>();
        stats[SecondaryResourceLoader.bxs(14782)] = value;
        DFTarget target = boardMaster.FindNearestTarget();
        if (target != null)
        {
            executed = EmbeddedResourceLoader.bxn(157564) != 0;
            target.Apply(null, critical, null, stats, EmbeddedResourceLoader.bxn(157568) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// Same loop as AttackAllWithStat, with the shared dictionary keyed by bxs(14782).
    /// </summary>
    public virtual bool AttackAllWithSecondStat(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157572) != 0;
        int value = ComputeStat(SecondaryResourceLoader.bxs(14782), step);
        Dictionary<string, int> stats = new Dictionary<string, int>();
        stats[SecondaryResourceLoader.bxs(14782)] = value;
        for (int i = EmbeddedResourceLoader.bxn(157576); i < targets.Length; i += EmbeddedResourceLoader.bxn(157588))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157580) != 0;
            bool critical = RollCritical(step);
            targets[i].Apply(null, critical, null, stats, EmbeddedResourceLoader.bxn(157584) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// Same as AttackNearestWithStat, keyed by bxs(11080).
    /// </summary>
    public virtual bool AttackNearestWithThirdStat(TutorialStep step)
    {
        bool executed = EmbeddedResourceLoader.bxn(157592) != 0;
        bool critical = RollCritical(step);
        int value = ComputeStat(SecondaryResourceLoader.bxs(11080), step);
        Dictionary<string, int> stats = new Dictionary<string, int>();
        stats[SecondaryResourceLoader.bxs(11080)] = value;
        DFTarget target = boardMaster.FindNearestTarget();
        if (target != null)
        {
            executed = EmbeddedResourceLoader.bxn(157596) != 0;
            target.Apply(null, critical, null, stats, EmbeddedResourceLoader.bxn(157600) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// Same loop as AttackAllWithStat, keyed by bxs(11080).
    /// </summary>
    public virtual bool AttackAllWithThirdStat(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157604) != 0;
        int value = ComputeStat(SecondaryResourceLoader.bxs(11080), step);
        Dictionary<string, int> stats = new Dictionary<string, int>();
        stats[SecondaryResourceLoader.bxs(11080)] = value;
        for (int i = EmbeddedResourceLoader.bxn(157608); i < targets.Length; i += EmbeddedResourceLoader.bxn(157620))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157612) != 0;
            bool critical = RollCritical(step);
            targets[i].Apply(null, critical, null, stats, EmbeddedResourceLoader.bxn(157616) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// Computes all three stat keys once and applies the same three-entry dictionary to every
    /// target that is not ready.
    /// </summary>
    public virtual bool AttackAllWithAllStats(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157624) != 0;
        Dictionary<string, int> stats = new Dictionary<string, int>();
        stats[SecondaryResourceLoader.bxs(11058)] = ComputeStat(SecondaryResourceLoader.bxs(11058), step);
        stats[SecondaryResourceLoader.bxs(11080)] = ComputeStat(SecondaryResourceLoader.bxs(11080), step);
        stats[SecondaryResourceLoader.bxs(14782)] = ComputeStat(SecondaryResourceLoader.bxs(14782), step);
        for (int i = EmbeddedResourceLoader.bxn(157628); i < targets.Length; i += EmbeddedResourceLoader.bxn(157640))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157632) != 0;
            bool critical = RollCritical(step);
            targets[i].Apply(null, critical, null, stats, EmbeddedResourceLoader.bxn(157636) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// The count from the track is raised to a bxn minimum when it is lower. The heal amount and
    /// the count go to MoveCharacterRoutine, started as a coroutine, and the result flag is fixed.
    /// </summary>
    public virtual bool MoveCharacter(TutorialStep step)
    {
        TutorialTrack track = boardMaster.GetTileMap();
        int count = track.__n57919815ac602d27936064c4();
        if (count < EmbeddedResourceLoader.bxn(157644))
        {
            count = EmbeddedResourceLoader.bxn(157648);
        }
        int amount = ComputeHeal(step);
        StartCoroutine_Auto(boardMaster.MoveCharacterRoutine(amount, count));
        return EmbeddedResourceLoader.bxn(157652) != 0;
    }

    /// <summary>
    /// Nearest-target hit followed by a volume taken from the step's raw table at a bxn column.
    /// </summary>
    public virtual bool AttackNearestAndSetVolume(TutorialStep step)
    {
        bool executed = EmbeddedResourceLoader.bxn(157656) != 0;
        DFTarget target = boardMaster.FindNearestTarget();
        int damage = ComputeDamage(step);
        if (target != null)
        {
            executed = EmbeddedResourceLoader.bxn(157660) != 0;
            bool critical = RollCritical(step);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157664)];
            damages[EmbeddedResourceLoader.bxn(157668)] = damage;
            target.Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157672) != 0, SecondaryResourceLoader.bxs(8776));
            target.SetVolume(GetStepValue(step, EmbeddedResourceLoader.bxn(157676)));
        }
        return executed;
    }

    /// <summary>
    /// Same as AttackAllAndSetVolume under its own type string; each hit target gets the raw table
    /// value as its volume.
    /// </summary>
    public virtual bool AttackAllAndSetVolumeSecond(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157680) != 0;
        int damage = ComputeDamage(step);
        for (int i = EmbeddedResourceLoader.bxn(157684); i < targets.Length; i += EmbeddedResourceLoader.bxn(157708))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157688) != 0;
            bool critical = RollCritical(step);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157692)];
            damages[EmbeddedResourceLoader.bxn(157696)] = damage;
            targets[i].Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157700) != 0, SecondaryResourceLoader.bxs(8776));
            targets[i].SetVolume(GetStepValue(step, EmbeddedResourceLoader.bxn(157704)));
        }
        return executed;
    }

    /// <summary>
    /// Walks a copy of the weight map's keys so they can be read by index. Each key is a target
    /// index. Its amount, for the branch matching type, is the computed value at a bxn column times
    /// the weight, truncated, so damage 80 and weight 0.25 give 20. Targets are not filtered by
    /// IsReady, and the critical flag is a fixed bxn value rather than a roll.
    /// </summary>
    public virtual bool AttackWeightedTargets(string type, TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157712) != 0;
        if (targetWeights != null)
        {
            List<int> keys = new List<int>(targetWeights.Keys);
            for (int k = EmbeddedResourceLoader.bxn(157716); k < keys.Count; k += EmbeddedResourceLoader.bxn(157780))
            {
                Dictionary<string, int> stats;
                int index = keys[k];
                if (type == SecondaryResourceLoader.bxs(97186))
                {
                    // ComputeDamage is called again for each key, so the redirect and scaling run
                    // once per weighted target.
                    int damage = (int) (ComputeDamage(step, EmbeddedResourceLoader.bxn(157720)) * targetWeights[index]);
                    int[] damages = new int[EmbeddedResourceLoader.bxn(157724)];
                    damages[EmbeddedResourceLoader.bxn(157728)] = damage;
                    targets[index].Apply(damages, EmbeddedResourceLoader.bxn(157732) != 0, null, null, EmbeddedResourceLoader.bxn(157736) != 0, SecondaryResourceLoader.bxs(8776));
                }
                else if (type == SecondaryResourceLoader.bxs(105360))
                {
                    stats = new Dictionary<string, int>();
                    stats[SecondaryResourceLoader.bxs(11058)] = (int) (ComputeStat(SecondaryResourceLoader.bxs(11058), step, EmbeddedResourceLoader.bxn(157740)) * targetWeights[index]);
                    targets[index].Apply(null, EmbeddedResourceLoader.bxn(157744) != 0, null, stats, EmbeddedResourceLoader.bxn(157748) != 0, SecondaryResourceLoader.bxs(8776));
                }
                else if (type == SecondaryResourceLoader.bxs(105412) || type == SecondaryResourceLoader.bxs(106574))
                {
                    stats = new Dictionary<string, int>();
                    stats[SecondaryResourceLoader.bxs(14782)] = (int) (ComputeStat(SecondaryResourceLoader.bxs(14782), step, EmbeddedResourceLoader.bxn(157752)) * targetWeights[index]);
                    targets[index].Apply(null, EmbeddedResourceLoader.bxn(157756) != 0, null, stats, EmbeddedResourceLoader.bxn(157760) != 0, SecondaryResourceLoader.bxs(8776));
                }
                else if (type == SecondaryResourceLoader.bxs(105468))
                {
                    stats = new Dictionary<string, int>();
                    stats[SecondaryResourceLoader.bxs(11080)] = (int) (ComputeStat(SecondaryResourceLoader.bxs(11080), step, EmbeddedResourceLoader.bxn(157764)) * targetWeights[index]);
                    targets[index].Apply(null, EmbeddedResourceLoader.bxn(157768) != 0, null, stats, EmbeddedResourceLoader.bxn(157772) != 0, SecondaryResourceLoader.bxs(8776));
                }
                // Set once per key, so any non-empty map returns the bxn value given here.
                executed = EmbeddedResourceLoader.bxn(157776) != 0;
            }
        }
        return executed;
    }

    /// <summary>
    /// Every target that is not ready gets one hit chosen by type: damage or one of three stats,
    /// each read at its own bxn column. If any target was hit, the track maps the step to a reward
    /// slot. A slot at or above the bxn threshold pays reward × the resolved table value through
    /// boardMaster.
    /// </summary>
    public virtual bool AttackAllAndReward(string type, TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(157784) != 0;
        for (int i = EmbeddedResourceLoader.bxn(157788); i < targets.Length; i += EmbeddedResourceLoader.bxn(157840))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(157792) != 0;
            bool critical = RollCritical(step);
            Dictionary<string, int> stats = new Dictionary<string, int>();
            if (type == SecondaryResourceLoader.bxs(105520))
            {
                int[] damages = new int[EmbeddedResourceLoader.bxn(157796)];
                damages[EmbeddedResourceLoader.bxn(157800)] = ComputeDamage(step, EmbeddedResourceLoader.bxn(157804));
                targets[i].Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(157808) != 0, SecondaryResourceLoader.bxs(8776));
            }
            else if (type == SecondaryResourceLoader.bxs(105582))
            {
                stats = new Dictionary<string, int>();
                stats[SecondaryResourceLoader.bxs(11058)] = ComputeStat(SecondaryResourceLoader.bxs(11058), step, EmbeddedResourceLoader.bxn(157812));
                targets[i].Apply(null, critical, null, stats, EmbeddedResourceLoader.bxn(157816) != 0, SecondaryResourceLoader.bxs(8776));
            }
            else if (type == SecondaryResourceLoader.bxs(105766))
            {
                stats = new Dictionary<string, int>();
                stats[SecondaryResourceLoader.bxs(14782)] = ComputeStat(SecondaryResourceLoader.bxs(14782), step, EmbeddedResourceLoader.bxn(157820));
                targets[i].Apply(null, critical, null, stats, EmbeddedResourceLoader.bxn(157824) != 0, SecondaryResourceLoader.bxs(8776));
            }
            else if (type == SecondaryResourceLoader.bxs(105674))
            {
                stats = new Dictionary<string, int>();
                stats[SecondaryResourceLoader.bxs(11080)] = ComputeStat(SecondaryResourceLoader.bxs(11080), step, EmbeddedResourceLoader.bxn(157828));
                targets[i].Apply(null, critical, null, stats, EmbeddedResourceLoader.bxn(157832) != 0, SecondaryResourceLoader.bxs(8776));
            }
            executed = EmbeddedResourceLoader.bxn(157836) != 0;
        }
        if (executed)
        {
            TutorialTrack track = boardMaster.GetTileMap();
            int slot = track.__nf9b5224f2092c2aa2529e675(step);
            if (slot >= EmbeddedResourceLoader.bxn(157844))
            {
                int reward = track.__ne422890f83df8359158dde7b(slot);
                WaveData wave = ResolveWave(step);
                float scale = wave.__n9652595f37edd08c51dfa265(ResolveLevel(step), EmbeddedResourceLoader.bxn(157848));
                // Truncated to int, so reward 45 and table value 1.5 give 67.
                int amount = (int) (reward * scale);
                boardMaster.__n9efced3a20ffc46303cf4c82(amount, EmbeddedResourceLoader.bxn(157852), slot, null, EmbeddedResourceLoader.bxn(157856) != 0, EmbeddedResourceLoader.bxn(157860) != 0);
            }
        }
        return executed;
    }

    /// <summary>
    /// With no nearest target it returns a bxn flag at once. A roll below the resolved table chance
    /// hits an inactive target for a fixed bxn amount, or an active one for the step's value × the
    /// track damage factor × the track factor × a bxn multiplier; both hits are tagged bxs(8810). A
    /// roll at or above the chance applies a fixed amount through the Apply overload that takes no
    /// tag.
    /// </summary>
    public virtual bool TryEvadeStrike(TutorialStep step)
    {
        TutorialTrack track = boardMaster.GetTileMap();
        DFTarget target = boardMaster.FindNearestTarget();
        if (target == null)
        {
            return EmbeddedResourceLoader.bxn(157864) != 0;
        }
        WaveData wave = ResolveWave(step);
        int level = ResolveLevel(step);
        float chance = wave.__n9652595f37edd08c51dfa265(level, EmbeddedResourceLoader.bxn(157868));
        float roll = UnityEngine.Random.value;
        bool active = target.IsActive();
        if (roll < chance)
        {
            if (!active)
            {
                int[] damages = new int[EmbeddedResourceLoader.bxn(157872)];
                damages[EmbeddedResourceLoader.bxn(157876)] = EmbeddedResourceLoader.bxn(157880);
                target.Apply(damages, EmbeddedResourceLoader.bxn(157884) != 0, null, null, EmbeddedResourceLoader.bxn(157888) != 0, SecondaryResourceLoader.bxs(8810));
            }
            else
            {
                // Example: step value 20, damage factor 1.5 and track factor 1 give 30. Truncation
                // happens here, before the bxn multiplier below.
                int damage = (int) (step.__n465a2bc90d4b81f7bbea3071() * track.__n7c755af07bf07d49e6e2361b() * track.__naebd54197f941f2940dc67e5());
                int[] damages = new int[EmbeddedResourceLoader.bxn(157892)];
                damages[EmbeddedResourceLoader.bxn(157896)] = damage * EmbeddedResourceLoader.bxn(157900);
                target.Apply(damages, EmbeddedResourceLoader.bxn(157904) != 0, null, null, EmbeddedResourceLoader.bxn(157908) != 0, SecondaryResourceLoader.bxs(8810));
            }
        }
        else
        {
            int[] damages = new int[EmbeddedResourceLoader.bxn(157912)];
            damages[EmbeddedResourceLoader.bxn(157916)] = EmbeddedResourceLoader.bxn(157920);
            target.Apply(damages, EmbeddedResourceLoader.bxn(157924) != 0, null, null, EmbeddedResourceLoader.bxn(157928) != 0);
        }
        return EmbeddedResourceLoader.bxn(157932) != 0;
    }

    /// <summary>
    /// There is no random roll here. An active target takes the same damage formula as in
    /// TryEvadeStrike. An inactive one takes the resolved ratio times target.GetCount(), truncated,
    /// so ratio 2.5 and count 3 give 7. Both hits are tagged bxs(8833).
    /// </summary>
    public virtual bool TryMissStrike(TutorialStep step)
    {
        DFTarget target = boardMaster.FindNearestTarget();
        if (target == null)
        {
            return EmbeddedResourceLoader.bxn(157936) != 0;
        }
        TutorialTrack track = boardMaster.GetTileMap();
        WaveData wave = ResolveWave(step);
        int level = ResolveLevel(step);
        float ratio = wave.__n9652595f37edd08c51dfa265(level, EmbeddedResourceLoader.bxn(157944));
        if (target.IsActive())
        {
            int damage = (int) (step.__n465a2bc90d4b81f7bbea3071() * track.__n7c755af07bf07d49e6e2361b() * track.__naebd54197f941f2940dc67e5());
            int[] damages = new int[EmbeddedResourceLoader.bxn(157948)];
            damages[EmbeddedResourceLoader.bxn(157952)] = damage * EmbeddedResourceLoader.bxn(157956);
            target.Apply(damages, EmbeddedResourceLoader.bxn(157960) != 0, null, null, EmbeddedResourceLoader.bxn(157964) != 0, SecondaryResourceLoader.bxs(8833));
        }
        else
        {
            int count = target.GetCount();
            int damage = (int) (ratio * count);
            int[] damages = new int[EmbeddedResourceLoader.bxn(157968)];
            damages[EmbeddedResourceLoader.bxn(157972)] = damage;
            target.Apply(damages, EmbeddedResourceLoader.bxn(157976) != 0, null, null, EmbeddedResourceLoader.bxn(157980) != 0, SecondaryResourceLoader.bxs(8833));
        }
        return EmbeddedResourceLoader.bxn(157984) != 0;
    }

    /// <summary>
    /// Chooses one of two boost keys by comparing Random.value with a threshold from
    /// EmbeddedResourceLoader.ste. It then picks an index from weights in the game settings and
    /// passes the key, the index and boostPosition to ApplyBoostAt. Without the weights entry, the
    /// index stays at its bxn default.
    /// </summary>
    public virtual bool ApplyRandomBoost(TutorialStep step)
    {
        string boostKey = SecondaryResourceLoader.bxs(11021);
        if (UnityEngine.Random.value < EmbeddedResourceLoader.ste(157988))
        {
            boostKey = SecondaryResourceLoader.bxs(7964);
        }
        Dictionary<string, object> settings = GameConfig.rkb().__nef6cbd2161eaea7943ce8693(null);
        int[] weights = null;
        if (settings.ContainsKey(SecondaryResourceLoader.bxs(10482)))
        {
            // The stored setting is read into an int array of weights, one per candidate index.
            weights = DefaultOptions.stm(settings[SecondaryResourceLoader.bxs(10482)]);
        }
        WaveData wave = ResolveWave(step);
        int level = ResolveLevel(step);
        float ratio = wave.__n9652595f37edd08c51dfa265(level, EmbeddedResourceLoader.bxn(157992));
        int index = EmbeddedResourceLoader.bxn(157996);
        if (weights != null)
        {
            // Weights are copied into floats, so the scaled sum and the cumulative walk use float
            // arithmetic.
            List<float> values = new List<float>();
            for (int i = EmbeddedResourceLoader.bxn(158000); i < weights.Length; i += EmbeddedResourceLoader.bxn(158004))
            {
                values.Add(weights[i]);
            }
            float total = EmbeddedResourceLoader.bxn(158008);
            for (int i = EmbeddedResourceLoader.bxn(158012); i < values.Count; i += EmbeddedResourceLoader.bxn(158028))
            {
                total += values[i] * ratio;
            }
            // The roll is uniform over the total. The loop picks the first index whose running sum
            // of weights exceeds the roll. If none does, the index keeps its bxn start value,
            // which is then raised to the bxn minimum when lower.
            float roll = UnityEngine.Random.value * total;
            index = EmbeddedResourceLoader.bxn(158032);
            float cumulative = EmbeddedResourceLoader.bxn(158036);
            for (int i = EmbeddedResourceLoader.bxn(158040); i < values.Count; i += EmbeddedResourceLoader.bxn(158044))
            {
                cumulative += values[i];
                if (roll < cumulative)
                {
                    index = i;
                    break;
                }
            }
            if (index < EmbeddedResourceLoader.bxn(158048))
            {
                index = EmbeddedResourceLoader.bxn(158052);
            }
        }
        boardMaster.ApplyBoostAt(boostKey, index, boostPosition);
        return EmbeddedResourceLoader.bxn(158056) != 0;
    }

    public virtual bool AttackAllDefault(TutorialStep step)
    {
        DFTarget[] targets = boardMaster.GetTargets();
        bool executed = EmbeddedResourceLoader.bxn(158060) != 0;
        int damage = ComputeDamage(step);
        for (int i = EmbeddedResourceLoader.bxn(158064); i < targets.Length; i += EmbeddedResourceLoader.bxn(158084))
        {
            if (targets[i].IsReady())
            {
                continue;
            }
            executed = EmbeddedResourceLoader.bxn(158068) != 0;
            bool critical = RollCritical(step);
            int[] damages = new int[EmbeddedResourceLoader.bxn(158072)];
            damages[EmbeddedResourceLoader.bxn(158076)] = damage;
            targets[i].Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(158080) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    public virtual bool AttackNearestThird(TutorialStep step)
    {
        bool executed = EmbeddedResourceLoader.bxn(158088) != 0;
        DFTarget target = boardMaster.FindNearestTarget();
        bool critical = RollCritical(step);
        int damage = ComputeDamage(step);
        if (target != null)
        {
            executed = EmbeddedResourceLoader.bxn(158092) != 0;
            int[] damages = new int[EmbeddedResourceLoader.bxn(158096)];
            damages[EmbeddedResourceLoader.bxn(158100)] = damage;
            target.Apply(damages, critical, null, null, EmbeddedResourceLoader.bxn(158104) != 0, SecondaryResourceLoader.bxs(8776));
        }
        return executed;
    }

    /// <summary>
    /// Lazy fetch: nothing happens when slideEffect already exists, so slideEffect and
    /// slideEffectBack are always obtained and released as a pair. Both come from SpriteCache under
    /// this object's transform and start in the bxn active state.
    /// </summary>
    public virtual void PrepareSlideEffects()
    {
        if (slideEffect != null)
        {
            return;
        }
        slideEffect = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(103718), cachedTransform);
        slideEffectBack = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(103663), cachedTransform);
        slideEffect.SetActive(EmbeddedResourceLoader.bxn(158108) != 0);
        slideEffectBack.SetActive(EmbeddedResourceLoader.bxn(158112) != 0);
    }

    /// <summary>
    /// Hands each object back to SpriteCache with the same transform and nulls the field, so the
    /// next Prepare call fetches again.
    /// </summary>
    private void ReleaseSlideEffects()
    {
        if (slideEffect != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(slideEffect, cachedTransform);
            slideEffect = null;
        }
        if (slideEffectBack != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(slideEffectBack, cachedTransform);
            slideEffectBack = null;
        }
    }

    /// <summary>
    /// Fetches the main pulse object plus GameConfig.reg part objects, all from SpriteCache. The
    /// early return on pulseEffect also guards the parts array.
    /// </summary>
    public virtual void PreparePulseEffects()
    {
        if (pulseEffect != null)
        {
            return;
        }
        pulseEffect = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(103527), cachedTransform);
        pulseEffect.SetActive(EmbeddedResourceLoader.bxn(158116) != 0);
        pulseEffectParts = new GameObject[GameConfig.reg];
        for (int i = EmbeddedResourceLoader.bxn(158120); i < pulseEffectParts.Length; i += EmbeddedResourceLoader.bxn(158128))
        {
            pulseEffectParts[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(103564), cachedTransform);
            pulseEffectParts[i].SetActive(EmbeddedResourceLoader.bxn(158124) != 0);
        }
    }

    /// <summary>
    /// Parts are returned one by one and then the array is dropped, so a later Prepare builds a new
    /// array.
    /// </summary>
    private void ReleasePulseEffects()
    {
        if (pulseEffect != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(pulseEffect, cachedTransform);
            pulseEffect = null;
        }
        if (pulseEffectParts != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(158132); i < pulseEffectParts.Length; i += EmbeddedResourceLoader.bxn(158136))
            {
                SpriteCache.pub().__n843c31b0edd6b40adaecd13c(pulseEffectParts[i], cachedTransform);
            }
            pulseEffectParts = null;
        }
    }

    /// <summary>
    /// Single object with the same lazy pattern: it is fetched once, and its active state is set
    /// only on that first fetch.
    /// </summary>
    public virtual void PrepareVolleyEffect()
    {
        if (volleyEffect != null)
        {
            return;
        }
        volleyEffect = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(103778), cachedTransform);
        volleyEffect.SetActive(EmbeddedResourceLoader.bxn(158140) != 0);
    }

    private void ReleaseVolleyEffect()
    {
        if (volleyEffect != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(volleyEffect, cachedTransform);
            volleyEffect = null;
        }
    }

    /// <summary>
    /// Same structure as the pulse set: one main object and GameConfig.reg parts, guarded by the
    /// main object.
    /// </summary>
    public virtual void PrepareGroupPulseEffects()
    {
        if (groupPulseEffect != null)
        {
            return;
        }
        groupPulseEffect = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(103841), cachedTransform);
        groupPulseEffect.SetActive(EmbeddedResourceLoader.bxn(158144) != 0);
        groupPulseEffectParts = new GameObject[GameConfig.reg];
        for (int i = EmbeddedResourceLoader.bxn(158148); i < groupPulseEffectParts.Length; i += EmbeddedResourceLoader.bxn(158156))
        {
            groupPulseEffectParts[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(103874), cachedTransform);
            groupPulseEffectParts[i].SetActive(EmbeddedResourceLoader.bxn(158152) != 0);
        }
    }

    private void ReleaseGroupPulseEffects()
    {
        if (groupPulseEffect != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(groupPulseEffect, cachedTransform);
            groupPulseEffect = null;
        }
        if (groupPulseEffectParts != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(158160); i < groupPulseEffectParts.Length; i += EmbeddedResourceLoader.bxn(158164))
            {
                SpriteCache.pub().__n843c31b0edd6b40adaecd13c(groupPulseEffectParts[i], cachedTransform);
            }
            groupPulseEffectParts = null;
        }
    }

    /// <summary>
    /// Shake objects, with the count from bxn. The array itself is the guard, so an existing array
    /// is never rebuilt.
    /// </summary>
    public virtual void PrepareShakeEffects()
    {
        if (shakeEffects != null)
        {
            return;
        }
        shakeEffects = new GameObject[EmbeddedResourceLoader.bxn(158168)];
        for (int i = EmbeddedResourceLoader.bxn(158172); i < shakeEffects.Length; i += EmbeddedResourceLoader.bxn(158180))
        {
            shakeEffects[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(103969), cachedTransform);
            shakeEffects[i].SetActive(EmbeddedResourceLoader.bxn(158176) != 0);
        }
    }

    /// <summary>
    /// Same return-and-null pattern as the other releases; DisposeEffects calls it along with the
    /// rest.
    /// </summary>
    public virtual void ReleaseShakeEffects()
    {
        if (shakeEffects != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(158184); i < shakeEffects.Length; i += EmbeddedResourceLoader.bxn(158188))
            {
                SpriteCache.pub().__n843c31b0edd6b40adaecd13c(shakeEffects[i], cachedTransform);
            }
            shakeEffects = null;
        }
    }

    /// <summary>
    /// Unlike the other Prepare routines, each half is fetched only when missing, and the active
    /// state of both is applied again on every call. Calling it again therefore resets their
    /// visibility.
    /// </summary>
    public virtual void PrepareFlareEffects()
    {
        if (flareEffect == null)
        {
            flareEffect = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(104062), cachedTransform);
        }
        if (flareEffectBack == null)
        {
            flareEffectBack = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(104099), cachedTransform);
        }
        flareEffect.SetActive(EmbeddedResourceLoader.bxn(158192) != 0);
        flareEffectBack.SetActive(EmbeddedResourceLoader.bxn(158196) != 0);
    }

    public virtual void ReleaseFlareEffects()
    {
        if (flareEffect != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(flareEffect, cachedTransform);
            flareEffect = null;
        }
        if (flareEffectBack != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(flareEffectBack, cachedTransform);
            flareEffectBack = null;
        }
    }

    /// <summary>
    /// Same per-half pattern as the flare set. The back object is requested with the same resource
    /// string as flareEffectBack but is stored in its own field.
    /// </summary>
    public virtual void PrepareRingEffects()
    {
        if (ringEffect == null)
        {
            ringEffect = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(106525), cachedTransform);
        }
        if (ringEffectBack == null)
        {
            ringEffectBack = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(104099), cachedTransform);
        }
        ringEffect.SetActive(EmbeddedResourceLoader.bxn(158200) != 0);
        ringEffectBack.SetActive(EmbeddedResourceLoader.bxn(158204) != 0);
    }

    public virtual void ReleaseRingEffects()
    {
        if (ringEffect != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(ringEffect, cachedTransform);
            ringEffect = null;
        }
        if (ringEffectBack != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(ringEffectBack, cachedTransform);
            ringEffectBack = null;
        }
    }

    public virtual void PrepareBeamEffects()
    {
    }

    /// <summary>
    /// Shows every animation, clears its effects, plays the base clip from the library fetched once
    /// above, and sets its start offset and in-use flag. It then sets the running flag and forced
    /// update from bxn values, so OnTick starts calling TickAttackerAnimations.
    /// </summary>
    private void StartAttackerAnimations()
    {
        tk2dSpriteAnimation library = SpriteCache.pub().__n92de4f26e58b78f2326b1093(SecondaryResourceLoader.bxs(104431));
        for (int i = EmbeddedResourceLoader.bxn(158208); i < attackerAnimations.Length; i += EmbeddedResourceLoader.bxn(158232))
        {
            attackerAnimations[i].SetVisible(EmbeddedResourceLoader.bxn(158212) != 0);
            attackerAnimations[i].ClearEffects();
            attackerAnimations[i].PlayClip(SecondaryResourceLoader.bxs(8313), library, EmbeddedResourceLoader.bxn(158216) != 0);
            attackerAnimations[i].SetOffset(new Vector2((float) EmbeddedResourceLoader.bxn(158220), (float) EmbeddedResourceLoader.bxn(158224)));
            attackerAnimationInUse[i] = EmbeddedResourceLoader.bxn(158228) != 0;
        }
        attackerAnimationsRunning = EmbeddedResourceLoader.bxn(158236) != 0;
        SetForcedUpdate(EmbeddedResourceLoader.bxn(158240) != 0);
    }

    /// <summary>
    /// Bobs in-use animations vertically by sin(2πt) × 4, one full cycle per second, so the offset
    /// is 4 at t = 0.25 and -4 at 0.75. While t is under 1 it returns true. At 1 the timer resets,
    /// every in-use animation is hidden and freed, the characters fade in, and false ends the
    /// phase.
    /// </summary>
    private bool TickAttackerAnimations(float deltaTime)
    {
        effectTimer += deltaTime;
        for (int i = 0; i < attackerAnimations.Length; i += 1)
        {
            if (attackerAnimationInUse[i])
            {
                attackerAnimations[i].SetOffset(new Vector2(0f, Mathf.Sin(effectTimer * Mathf.PI * 2f) * 4f));
            }
        }
        if (effectTimer < 1f)
        {
            return true;
        }
        effectTimer = 0f;
        for (int i = 0; i < attackerAnimations.Length; i += 1)
        {
            if (attackerAnimationInUse[i])
            {
                attackerAnimations[i].ClearEffects();
                attackerAnimations[i].SetVisible(false);
                attackerAnimationInUse[i] = false;
            }
        }
        FadeInCharacters();
        return false;
    }

    /// <summary>
    /// Sets effectStep and clears attackerAnimationsRunning itself, so the phase is already off
    /// when OnTick applies its own bxn value. Each alive character and the dust root get an alpha,
    /// a visibility flag and a ScaleTween whose parameters come from bxn and ste.
    /// </summary>
    private void FadeInCharacters()
    {
        effectStep = EmbeddedResourceLoader.bxn(158244);
        attackerAnimationsRunning = EmbeddedResourceLoader.bxn(158248) != 0;
        DFBoardCharacter[] characters = boardMaster.GetAliveCharacters();
        JObject dustRoot = boardMaster.GetDustRoot();
        for (int i = EmbeddedResourceLoader.bxn(158252); i < characters.Length; i += EmbeddedResourceLoader.bxn(158276))
        {
            characters[i].SetAlpha((float) EmbeddedResourceLoader.bxn(158256));
            characters[i].SetVisible(EmbeddedResourceLoader.bxn(158260) != 0);
            characters[i].AddEffect(new ScaleTween(EmbeddedResourceLoader.bxn(158264), EmbeddedResourceLoader.bxn(158268), EmbeddedResourceLoader.ste(158272)));
        }
        dustRoot.SetAlpha((float) EmbeddedResourceLoader.bxn(158280));
        dustRoot.SetVisible(EmbeddedResourceLoader.bxn(158284) != 0);
        dustRoot.AddEffect(new ScaleTween(EmbeddedResourceLoader.bxn(158288), EmbeddedResourceLoader.bxn(158292), EmbeddedResourceLoader.ste(158296)));
    }

    public virtual void PrepareTrajectoryEffects()
    {
    }

    public virtual void ReleaseTrajectoryEffects()
    {
    }

    public virtual void PrepareSpriteEffects()
    {
    }

    public virtual void ReleaseSpriteEffects()
    {
    }

    /// <summary>
    /// Caches the transform so TickWave can write localPosition without looking it up each frame;
    /// only the first call fetches.
    /// </summary>
    public virtual void PrepareWaveEffect()
    {
        if (waveEffect == null)
        {
            waveEffect = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(104249), cachedTransform);
            waveEffect.SetActive(EmbeddedResourceLoader.bxn(158720) != 0);
            waveEffectTransform = waveEffect.transform;
        }
    }

    /// <summary>
    /// swing is the sine of waveTime times a ste factor, sampled before this frame's delta is
    /// added. scale is the x component from __n7eddc22b5fb2e3edcb7fbd4f divided by a bxn value.
    /// waveTarget and the effect's x position both follow scale × swing with their own ste factors,
    /// and the effect keeps its z. The bxn return value decides whether OnTick keeps running the
    /// wave.
    /// </summary>
    private bool TickWave(float deltaTime)
    {
        float swing = Mathf.Sin(waveTime * EmbeddedResourceLoader.ste(158724));
        float scale = __n7eddc22b5fb2e3edcb7fbd4f().x / EmbeddedResourceLoader.bxn(158728);
        waveTime += deltaTime;
        waveTarget.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(158732), EmbeddedResourceLoader.bxn(158736), scale * swing * EmbeddedResourceLoader.ste(158740), (float) EmbeddedResourceLoader.bxn(158744)));
        waveEffectTransform.localPosition = new Vector3(scale * swing * EmbeddedResourceLoader.ste(158748), EmbeddedResourceLoader.bxn(158752), waveEffectTransform.localPosition.z);
        return EmbeddedResourceLoader.bxn(158756) != 0;
    }

    /// <summary>
    /// Both fields are nulled even when nothing was fetched, so the cached transform never outlives
    /// its object.
    /// </summary>
    public virtual void ReleaseWaveEffect()
    {
        if (waveEffect != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(waveEffect, cachedTransform);
        }
        waveEffect = null;
        waveEffectTransform = null;
    }

    public virtual void PrepareExtraEffects()
    {
    }

    public virtual void ReleaseExtraEffects()
    {
    }

    /// <summary>
    /// Lazy single-object pattern shared by the numbered effects. Nothing happens while the field
    /// is set; otherwise the object is fetched from SpriteCache under this transform and given its
    /// bxn active state.
    /// </summary>
    public virtual void PrepareEffect01()
    {
        if (effect01 != null)
        {
            return;
        }
        effect01 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(104357), cachedTransform);
        effect01.SetActive(EmbeddedResourceLoader.bxn(158760) != 0);
    }

    /// <summary>
    /// Matching release: returns the object to SpriteCache and nulls the field, so PrepareEffect01
    /// can fetch again.
    /// </summary>
    private void ReleaseEffect01()
    {
        if (effect01 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect01, cachedTransform);
            effect01 = null;
        }
    }

    public virtual void PrepareEffect02()
    {
        if (effect02 != null)
        {
            return;
        }
        effect02 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(106165), cachedTransform);
        effect02.SetActive(EmbeddedResourceLoader.bxn(158764) != 0);
    }

    private void ReleaseEffect02()
    {
        if (effect02 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect02, cachedTransform);
            effect02 = null;
        }
    }

    public virtual void PrepareEffect03()
    {
        if (effect03 != null)
        {
            return;
        }
        effect03 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(106204), cachedTransform);
        effect03.SetActive(EmbeddedResourceLoader.bxn(158768) != 0);
    }

    private void ReleaseEffect03()
    {
        if (effect03 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect03, cachedTransform);
            effect03 = null;
        }
    }

    public virtual void PrepareEffect04()
    {
        if (effect04 != null)
        {
            return;
        }
        effect04 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105982), cachedTransform);
        effect04.SetActive(EmbeddedResourceLoader.bxn(158772) != 0);
    }

    private void ReleaseEffect04()
    {
        if (effect04 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect04, cachedTransform);
            effect04 = null;
        }
    }

    /// <summary>
    /// Group of objects that share one resource string, with the count from bxn. The array is the
    /// guard, so the group is built and released as a whole.
    /// </summary>
    public virtual void PrepareEffectGroup01()
    {
        if (effectGroup01 != null)
        {
            return;
        }
        effectGroup01 = new GameObject[EmbeddedResourceLoader.bxn(158776)];
        for (int i = EmbeddedResourceLoader.bxn(158780); i < effectGroup01.Length; i += EmbeddedResourceLoader.bxn(158788))
        {
            effectGroup01[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(106084), cachedTransform);
            effectGroup01[i].SetActive(EmbeddedResourceLoader.bxn(158784) != 0);
        }
    }

    /// <summary>
    /// Returns each entry and then drops the array; DisposeEffects calls it together with the
    /// single-object releases.
    /// </summary>
    private void ReleaseEffectGroup01()
    {
        if (effectGroup01 != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(158792); i < effectGroup01.Length; i += EmbeddedResourceLoader.bxn(158796))
            {
                SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effectGroup01[i], cachedTransform);
            }
            effectGroup01 = null;
        }
    }

    public virtual void PrepareEffect05()
    {
        if (effect05 != null)
        {
            return;
        }
        effect05 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(106144), cachedTransform);
        effect05.SetActive(EmbeddedResourceLoader.bxn(158800) != 0);
    }

    private void ReleaseEffect05()
    {
        if (effect05 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect05, cachedTransform);
            effect05 = null;
        }
    }

    public virtual void PrepareEffect06()
    {
        if (effect06 != null)
        {
            return;
        }
        effect06 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(106026), cachedTransform);
        effect06.SetActive(EmbeddedResourceLoader.bxn(158804) != 0);
    }

    private void ReleaseEffect06()
    {
        if (effect06 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect06, cachedTransform);
            effect06 = null;
        }
    }

    public virtual void PrepareEffect07()
    {
        if (effect07 != null)
        {
            return;
        }
        effect07 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(106623), cachedTransform);
        effect07.SetActive(EmbeddedResourceLoader.bxn(158808) != 0);
    }

    private void ReleaseEffect07()
    {
        if (effect07 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect07, cachedTransform);
            effect07 = null;
        }
    }

    public virtual void PrepareEffect08()
    {
        if (effect08 != null)
        {
            return;
        }
        effect08 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(106266), cachedTransform);
        effect08.SetActive(EmbeddedResourceLoader.bxn(158812) != 0);
    }

    private void ReleaseEffect08()
    {
        if (effect08 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect08, cachedTransform);
            effect08 = null;
        }
    }

    public virtual void PrepareEffect09()
    {
        if (effect09 != null)
        {
            return;
        }
        effect09 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(104555), cachedTransform);
        effect09.SetActive(EmbeddedResourceLoader.bxn(158816) != 0);
        // The local scale from three ste values is applied only on the first fetch. Later calls
        // leave the object's current scale alone.
        effect09.transform.localScale = new Vector3(EmbeddedResourceLoader.ste(158820), EmbeddedResourceLoader.ste(158824), EmbeddedResourceLoader.ste(158828));
    }

    private void ReleaseEffect09()
    {
        if (effect09 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect09, cachedTransform);
            effect09 = null;
        }
    }

    public virtual void PrepareEffect10()
    {
        if (effect10 != null)
        {
            return;
        }
        effect10 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(104574), cachedTransform);
        effect10.SetActive(EmbeddedResourceLoader.bxn(158832) != 0);
        // As with effect09, the scale from ste values is set only when the object is first
        // fetched.
        effect10.transform.localScale = new Vector3(EmbeddedResourceLoader.ste(158836), EmbeddedResourceLoader.ste(158840), EmbeddedResourceLoader.ste(158844));
    }

    private void ReleaseEffect10()
    {
        if (effect10 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect10, cachedTransform);
            effect10 = null;
        }
    }

    public virtual void PrepareEffect11()
    {
        if (effect11 != null)
        {
            return;
        }
        effect11 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(104632), cachedTransform);
        effect11.SetActive(EmbeddedResourceLoader.bxn(158848) != 0);
    }

    private void ReleaseEffect11()
    {
        if (effect11 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect11, cachedTransform);
            effect11 = null;
        }
    }

    public virtual void PrepareEffectGroup02()
    {
        if (effectGroup02 != null)
        {
            return;
        }
        effectGroup02 = new GameObject[EmbeddedResourceLoader.bxn(158852)];
        for (int i = EmbeddedResourceLoader.bxn(158856); i < effectGroup02.Length; i += EmbeddedResourceLoader.bxn(158864))
        {
            effectGroup02[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(104725), cachedTransform);
            effectGroup02[i].SetActive(EmbeddedResourceLoader.bxn(158860) != 0);
        }
    }

    /// <summary>
    /// Entries are nulled one by one before the array is dropped.
    /// </summary>
    private void ReleaseEffectGroup02()
    {
        if (effectGroup02 != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(158868); i < effectGroup02.Length; i += EmbeddedResourceLoader.bxn(158872))
            {
                SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effectGroup02[i], cachedTransform);
                effectGroup02[i] = null;
            }
            effectGroup02 = null;
        }
    }

    public virtual void PrepareEffect12()
    {
        if (effect12 != null)
        {
            return;
        }
        effect12 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(104826), cachedTransform);
        effect12.SetActive(EmbeddedResourceLoader.bxn(158876) != 0);
    }

    private void ReleaseEffect12()
    {
        if (effect12 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect12, cachedTransform);
            effect12 = null;
        }
    }

    public virtual void PrepareEffectGroup03()
    {
        if (effectGroup03 != null)
        {
            return;
        }
        effectGroup03 = new GameObject[EmbeddedResourceLoader.bxn(158880)];
        for (int i = EmbeddedResourceLoader.bxn(158884); i < effectGroup03.Length; i += EmbeddedResourceLoader.bxn(158892))
        {
            effectGroup03[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(104925), cachedTransform);
            effectGroup03[i].SetActive(EmbeddedResourceLoader.bxn(158888) != 0);
        }
    }

    private void ReleaseEffectGroup03()
    {
        if (effectGroup03 != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(158896); i < effectGroup03.Length; i += EmbeddedResourceLoader.bxn(158900))
            {
                SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effectGroup03[i], cachedTransform);
                effectGroup03[i] = null;
            }
            effectGroup03 = null;
        }
    }

    public virtual void PrepareEffect13()
    {
        if (effect13 != null)
        {
            return;
        }
        effect13 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105024), cachedTransform);
        effect13.SetActive(EmbeddedResourceLoader.bxn(158904) != 0);
    }

    private void ReleaseEffect13()
    {
        if (effect13 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect13, cachedTransform);
            effect13 = null;
        }
    }

    public virtual void PrepareEffectGroup04()
    {
        if (effectGroup04 != null)
        {
            return;
        }
        effectGroup04 = new GameObject[EmbeddedResourceLoader.bxn(158908)];
        for (int i = EmbeddedResourceLoader.bxn(158912); i < effectGroup04.Length; i += EmbeddedResourceLoader.bxn(158920))
        {
            effectGroup04[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105119), cachedTransform);
            effectGroup04[i].SetActive(EmbeddedResourceLoader.bxn(158916) != 0);
        }
    }

    private void ReleaseEffectGroup04()
    {
        if (effectGroup04 != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(158924); i < effectGroup04.Length; i += EmbeddedResourceLoader.bxn(158928))
            {
                SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effectGroup04[i], cachedTransform);
                effectGroup04[i] = null;
            }
            effectGroup04 = null;
        }
    }

    public virtual void PrepareEffect14()
    {
        if (effect14 != null)
        {
            return;
        }
        effect14 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105185), cachedTransform);
        effect14.SetActive(EmbeddedResourceLoader.bxn(158932) != 0);
    }

    private void ReleaseEffect14()
    {
        if (effect14 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect14, cachedTransform);
            effect14 = null;
        }
    }

    public virtual void PrepareEffect15()
    {
        if (effect15 != null)
        {
            return;
        }
        effect15 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105260), cachedTransform);
        effect15.SetActive(EmbeddedResourceLoader.bxn(158936) != 0);
    }

    private void ReleaseEffect15()
    {
        if (effect15 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect15, cachedTransform);
            effect15 = null;
        }
    }

    public virtual void PrepareEffect16()
    {
        if (effect16 != null)
        {
            return;
        }
        effect16 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105300), cachedTransform);
        effect16.SetActive(EmbeddedResourceLoader.bxn(158940) != 0);
    }

    private void ReleaseEffect16()
    {
        if (effect16 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect16, cachedTransform);
            effect16 = null;
        }
    }

    /// <summary>
    /// Same group pattern. Groups 05 to 09 are each built separately but released together by
    /// ReleaseEffectGroups05To09.
    /// </summary>
    public virtual void PrepareEffectGroup05()
    {
        if (effectGroup05 != null)
        {
            return;
        }
        effectGroup05 = new GameObject[EmbeddedResourceLoader.bxn(158944)];
        for (int i = EmbeddedResourceLoader.bxn(158948); i < effectGroup05.Length; i += EmbeddedResourceLoader.bxn(158956))
        {
            effectGroup05[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105319), cachedTransform);
            effectGroup05[i].SetActive(EmbeddedResourceLoader.bxn(158952) != 0);
        }
    }

    public virtual void PrepareEffectGroup06()
    {
        if (effectGroup06 != null)
        {
            return;
        }
        effectGroup06 = new GameObject[EmbeddedResourceLoader.bxn(158960)];
        for (int i = EmbeddedResourceLoader.bxn(158964); i < effectGroup06.Length; i += EmbeddedResourceLoader.bxn(158972))
        {
            effectGroup06[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105383), cachedTransform);
            effectGroup06[i].SetActive(EmbeddedResourceLoader.bxn(158968) != 0);
        }
    }

    public virtual void PrepareEffectGroup07()
    {
        if (effectGroup07 != null)
        {
            return;
        }
        effectGroup07 = new GameObject[EmbeddedResourceLoader.bxn(158976)];
        for (int i = EmbeddedResourceLoader.bxn(158980); i < effectGroup07.Length; i += EmbeddedResourceLoader.bxn(158988))
        {
            effectGroup07[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105491), cachedTransform);
            effectGroup07[i].SetActive(EmbeddedResourceLoader.bxn(158984) != 0);
        }
    }

    public virtual void PrepareEffectGroup08()
    {
        if (effectGroup08 != null)
        {
            return;
        }
        effectGroup08 = new GameObject[EmbeddedResourceLoader.bxn(158992)];
        for (int i = EmbeddedResourceLoader.bxn(158996); i < effectGroup08.Length; i += EmbeddedResourceLoader.bxn(159004))
        {
            effectGroup08[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105437), cachedTransform);
            effectGroup08[i].SetActive(EmbeddedResourceLoader.bxn(159000) != 0);
        }
    }

    public virtual void PrepareEffectGroup09()
    {
        if (effectGroup09 != null)
        {
            return;
        }
        effectGroup09 = new GameObject[EmbeddedResourceLoader.bxn(159008)];
        for (int i = EmbeddedResourceLoader.bxn(159012); i < effectGroup09.Length; i += EmbeddedResourceLoader.bxn(159020))
        {
            effectGroup09[i] = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(106587), cachedTransform);
            effectGroup09[i].SetActive(EmbeddedResourceLoader.bxn(159016) != 0);
        }
    }

    /// <summary>
    /// Releases groups 05 to 09 in one call. Each group is independent, so the order 05, 06, 08,
    /// 07, 09 does not change the result.
    /// </summary>
    private void ReleaseEffectGroups05To09()
    {
        if (effectGroup05 != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(159024); i < effectGroup05.Length; i += EmbeddedResourceLoader.bxn(159028))
            {
                SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effectGroup05[i], cachedTransform);
            }
            effectGroup05 = null;
        }
        if (effectGroup06 != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(159032); i < effectGroup06.Length; i += EmbeddedResourceLoader.bxn(159036))
            {
                SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effectGroup06[i], cachedTransform);
            }
            effectGroup06 = null;
        }
        if (effectGroup08 != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(159040); i < effectGroup08.Length; i += EmbeddedResourceLoader.bxn(159044))
            {
                SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effectGroup08[i], cachedTransform);
            }
            effectGroup08 = null;
        }
        if (effectGroup07 != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(159048); i < effectGroup07.Length; i += EmbeddedResourceLoader.bxn(159052))
            {
                SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effectGroup07[i], cachedTransform);
            }
            effectGroup07 = null;
        }
        if (effectGroup09 != null)
        {
            for (int i = EmbeddedResourceLoader.bxn(159056); i < effectGroup09.Length; i += EmbeddedResourceLoader.bxn(159060))
            {
                SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effectGroup09[i], cachedTransform);
            }
            effectGroup09 = null;
        }
    }

    public virtual void PrepareEffect17()
    {
        if (effect17 != null)
        {
            return;
        }
        effect17 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105551), cachedTransform);
        effect17.SetActive(EmbeddedResourceLoader.bxn(159064) != 0);
    }

    public virtual void PrepareEffect18()
    {
        if (effect18 != null)
        {
            return;
        }
        effect18 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105611), cachedTransform);
        effect18.SetActive(EmbeddedResourceLoader.bxn(159068) != 0);
    }

    public virtual void PrepareEffect19()
    {
        if (effect19 != null)
        {
            return;
        }
        effect19 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105797), cachedTransform);
        effect19.SetActive(EmbeddedResourceLoader.bxn(159072) != 0);
    }

    public virtual void PrepareEffect20()
    {
        if (effect20 != null)
        {
            return;
        }
        effect20 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105703), cachedTransform);
        effect20.SetActive(EmbeddedResourceLoader.bxn(159076) != 0);
    }

    /// <summary>
    /// Effects 17 to 20 are prepared one at a time and released together here.
    /// </summary>
    private void ReleaseEffects17To20()
    {
        if (effect17 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect17, cachedTransform);
            effect17 = null;
        }
        if (effect18 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect18, cachedTransform);
            effect18 = null;
        }
        if (effect19 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect19, cachedTransform);
            effect19 = null;
        }
        if (effect20 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect20, cachedTransform);
            effect20 = null;
        }
    }

    public virtual void PrepareEffect21()
    {
        if (effect21 != null)
        {
            return;
        }
        effect21 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105862), cachedTransform);
        effect21.SetActive(EmbeddedResourceLoader.bxn(159080) != 0);
    }

    /// <summary>
    /// Same return-and-null step as the other single-object releases.
    /// </summary>
    public virtual void ReleaseEffect21()
    {
        if (effect21 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect21, cachedTransform);
            effect21 = null;
        }
    }

    public virtual void PrepareEffect22()
    {
        if (effect22 != null)
        {
            return;
        }
        effect22 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105879), cachedTransform);
        effect22.SetActive(EmbeddedResourceLoader.bxn(159084) != 0);
    }

    public virtual void ReleaseEffect22()
    {
        if (effect22 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect22, cachedTransform);
            effect22 = null;
        }
    }

    public virtual void PrepareEffect23()
    {
        if (effect23 != null)
        {
            return;
        }
        effect23 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(105955), cachedTransform);
        effect23.SetActive(EmbeddedResourceLoader.bxn(159088) != 0);
    }

    public virtual void ReleaseEffect23()
    {
        if (effect23 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect23, cachedTransform);
            effect23 = null;
        }
    }

    public virtual void PrepareEffect24()
    {
        if (effect24 != null)
        {
            return;
        }
        effect24 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(106477), cachedTransform);
        effect24.SetActive(EmbeddedResourceLoader.bxn(159092) != 0);
    }

    private void ReleaseEffect24()
    {
        if (effect24 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect24, cachedTransform);
            effect24 = null;
        }
    }

    public virtual void PrepareEffect25()
    {
        if (effect25 != null)
        {
            return;
        }
        effect25 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(106425), cachedTransform);
        effect25.SetActive(EmbeddedResourceLoader.bxn(159096) != 0);
    }

    private void ReleaseEffect25()
    {
        if (effect25 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect25, cachedTransform);
            effect25 = null;
        }
    }

    public virtual void PrepareEffect26()
    {
        if (effect26 != null)
        {
            return;
        }
        effect26 = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(106367), cachedTransform);
        effect26.SetActive(EmbeddedResourceLoader.bxn(159100) != 0);
    }

    private void ReleaseEffect26()
    {
        if (effect26 != null)
        {
            SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effect26, cachedTransform);
            effect26 = null;
        }
    }

    /// <summary>
    /// Plays the bxs(5842) sound with a ste-derived second argument. PlayCueTwo plays the same
    /// sound with a different ste argument.
    /// </summary>
    internal void PlayCueOne()
    {
        DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5842), EmbeddedResourceLoader.ste(159104));
    }

    /// <summary>
    /// Acts only after PrepareFlareEffects has created the back object; otherwise it does nothing.
    /// </summary>
    internal void ShowEffectTwo()
    {
        if (flareEffectBack != null)
        {
            flareEffectBack.SetActive(EmbeddedResourceLoader.bxn(159108) != 0);
        }
    }

    /// <summary>
    /// Acts only after PrepareRingEffects has created ringEffectBack.
    /// </summary>
    internal void ShowEffectThree()
    {
        if (ringEffectBack != null)
        {
            ringEffectBack.SetActive(EmbeddedResourceLoader.bxn(159112) != 0);
        }
    }

    internal void PlayCueTwo()
    {
        DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5842), EmbeddedResourceLoader.ste(159116));
    }

    /// <summary>
    /// Goes through PlayLayer rather than PlaySfx, with no second argument.
    /// </summary>
    internal void PlayCueFour()
    {
        DFAudioPlayer.GetInstance().PlayLayer(SecondaryResourceLoader.bxs(104692));
    }

    internal void PlayCueFive()
    {
        DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(105233));
    }
}
