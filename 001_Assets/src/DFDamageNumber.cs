/*
 * Draws an integer as a row of digit sprites with an optional label sprite and suffix sprite, and
 * animates the group by sampling keyframed alpha, scale and offset curves over time. OnInitialize
 * has to run first, because it finds the child sprites and builds the three curves that every
 * later call reads. ApplyValue does all of the layout and skips the work when value and style
 * match what it drew last; SetPosition, CountTo and OnTick all go through it. CountTo interpolates
 * toward a target on each OnTick, Play drives the curves, and forced updates stay on until neither
 * is active.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using Core;

[Serializable]
public class DFDamageNumber : JObject {
    /// <summary>
    /// Digit slots found by name in OnInitialize. ApplyValue fills them from slot 0 upward, putting
    /// the first remainder it extracts into slot 0, and then positions them with a slot index that
    /// counts down.
    /// </summary>
    private JSprite[] digitSprites;
    private JSprite labelSprite;
    private JSprite suffixSprite;
    /// <summary>
    /// Value last accepted by ApplyValue's guard. OnTick also writes it directly while playback
    /// runs, without redrawing, so it can differ from what is on screen until the next redraw.
    /// </summary>
    private int currentValue;
    /// <summary>
    /// Style key last drawn. Together with currentValue it decides whether ApplyValue returns
    /// early, and it selects the sprite prefix, the label and the digit colour.
    /// </summary>
    private string currentStyle;
    /// <summary>
    /// Scale given to every digit, the label and the suffix, and the basis of the digit spacing.
    /// SetPosition replaces it, and OnTick calls SetPosition on every playing frame, so during
    /// playback it holds playScale times the scale curve.
    /// </summary>
    private Vector3 baseScale;
    /// <summary>
    /// Colour used only for digits of the style keyed 7116. SetColor changes it, but nothing is
    /// redrawn until ApplyValue draws again.
    /// </summary>
    private Color digitColor;
    /// <summary>
    /// Suffix as the caller passed it, kept so that SetPosition, CountTo and OnTick can redraw with
    /// a suffix they are not given.
    /// </summary>
    private string currentSuffix;
    private AnimationCurve offsetCurve;
    private AnimationCurve scaleCurve;
    private AnimationCurve alphaCurve;
    private bool isPlaying;
    private float playTime;
    /// <summary>
    /// Scale captured when Play starts. The scale curve multiplies this copy rather than baseScale,
    /// which SetPosition overwrites on every frame of playback.
    /// </summary>
    private Vector3 playScale;
    /// <summary>
    /// Chooses which pair of fetched end times OnTick uses to clamp playTime and to detect the end
    /// of playback.
    /// </summary>
    private bool isShortPlay;
    /// <summary>
    /// When set, neither Play nor OnTick touches alpha, so the number keeps whatever alpha it
    /// already had.
    /// </summary>
    private bool isAlphaLocked;
    /// <summary>
    /// Called once at the end of playback and then set to null.
    /// </summary>
    private ICallable finishedCallback;
    private bool isCounting;
    /// <summary>
    /// Start and end of the running count; OnTick blends between them by countElapsed over
    /// countDuration.
    /// </summary>
    private int countFrom;
    private int countTarget;
    private float countElapsed;
    private float countDuration;

    public DFDamageNumber() {
        currentValue = EmbeddedResourceLoader.bxn(56925);
        baseScale = new Vector3(EmbeddedResourceLoader.bxn(56929), EmbeddedResourceLoader.bxn(56933), EmbeddedResourceLoader.bxn(56937));
        digitColor = new Color(EmbeddedResourceLoader.bxn(56941), EmbeddedResourceLoader.bxn(56945), EmbeddedResourceLoader.bxn(56949));
    }
    /// <summary>
    /// Finds the child sprites and builds the three animation curves. Every other member reads
    /// these fields, so this must run before ApplyValue, Play or OnTick.
    /// </summary>
    public override void OnInitialize() {
        digitSprites = new JSprite[EmbeddedResourceLoader.bxn(56165)];
        for (int index = EmbeddedResourceLoader.bxn(56169); index < digitSprites.Length; index += EmbeddedResourceLoader.bxn(56173)) {
            // Each child name is a fetched prefix with the slot index appended through Boo's
            // op_Addition. The explicit JSprite cast throws InvalidCastException if a child of
            // another type carries that name; a missing child leaves a null slot, which ApplyValue
            // dereferences without a check.
            digitSprites[index] = (JSprite)FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(96105), index));
        }
        labelSprite = (JSprite)FindChild(SecondaryResourceLoader.bxs(96118));
        suffixSprite = (JSprite)FindChild(SecondaryResourceLoader.bxs(96137));

        // Unity's four-argument Keyframe takes time, value, in-tangent and out-tangent, and the
        // tangents shape the curve between keys. OnTick samples this curve at playTime to get the
        // vertical offset.
        Keyframe[] offsetKeys = new Keyframe[EmbeddedResourceLoader.bxn(56177)];
        offsetKeys[EmbeddedResourceLoader.bxn(56181)] = new Keyframe(EmbeddedResourceLoader.bxn(56185), EmbeddedResourceLoader.ste(56189), EmbeddedResourceLoader.ste(56193), EmbeddedResourceLoader.ste(56197));
        offsetKeys[EmbeddedResourceLoader.bxn(56201)] = new Keyframe(EmbeddedResourceLoader.ste(56205), EmbeddedResourceLoader.ste(56209), EmbeddedResourceLoader.ste(56213), EmbeddedResourceLoader.ste(56217));
        offsetKeys[EmbeddedResourceLoader.bxn(56221)] = new Keyframe(EmbeddedResourceLoader.ste(56225), EmbeddedResourceLoader.ste(56229), EmbeddedResourceLoader.ste(56233), EmbeddedResourceLoader.ste(56237));
        offsetCurve = new AnimationCurve(offsetKeys);

        // Scale keys; OnTick multiplies playScale by this curve's value at playTime.
        Keyframe[] scaleKeys = new Keyframe[EmbeddedResourceLoader.bxn(56241)];
        scaleKeys[EmbeddedResourceLoader.bxn(56245)] = new Keyframe(EmbeddedResourceLoader.bxn(56249), EmbeddedResourceLoader.ste(56253), EmbeddedResourceLoader.bxn(56257), EmbeddedResourceLoader.bxn(56261));
        scaleKeys[EmbeddedResourceLoader.bxn(56265)] = new Keyframe(EmbeddedResourceLoader.ste(56269), EmbeddedResourceLoader.bxn(56273), EmbeddedResourceLoader.ste(56277), EmbeddedResourceLoader.ste(56281));
        scaleKeys[EmbeddedResourceLoader.bxn(56285)] = new Keyframe(EmbeddedResourceLoader.ste(56289), EmbeddedResourceLoader.ste(56293), EmbeddedResourceLoader.bxn(56297), EmbeddedResourceLoader.bxn(56301));
        scaleKeys[EmbeddedResourceLoader.bxn(56305)] = new Keyframe(EmbeddedResourceLoader.ste(56309), EmbeddedResourceLoader.ste(56313), EmbeddedResourceLoader.bxn(56317), EmbeddedResourceLoader.bxn(56321));
        scaleKeys[EmbeddedResourceLoader.bxn(56325)] = new Keyframe(EmbeddedResourceLoader.bxn(56329), EmbeddedResourceLoader.ste(56333), EmbeddedResourceLoader.ste(56337), EmbeddedResourceLoader.ste(56341));
        scaleCurve = new AnimationCurve(scaleKeys);

        // Alpha keys; OnTick samples them but applies the result only while isAlphaLocked is
        // false.
        Keyframe[] alphaKeys = new Keyframe[EmbeddedResourceLoader.bxn(56345)];
        alphaKeys[EmbeddedResourceLoader.bxn(56349)] = new Keyframe(EmbeddedResourceLoader.bxn(56353), EmbeddedResourceLoader.bxn(56357), EmbeddedResourceLoader.bxn(56361), EmbeddedResourceLoader.bxn(56365));
        alphaKeys[EmbeddedResourceLoader.bxn(56369)] = new Keyframe(EmbeddedResourceLoader.ste(56373), EmbeddedResourceLoader.bxn(56377), EmbeddedResourceLoader.bxn(56381), EmbeddedResourceLoader.bxn(56385));
        alphaKeys[EmbeddedResourceLoader.bxn(56389)] = new Keyframe(EmbeddedResourceLoader.ste(56393), EmbeddedResourceLoader.bxn(56397), EmbeddedResourceLoader.bxn(56401), EmbeddedResourceLoader.bxn(56405));
        alphaKeys[EmbeddedResourceLoader.bxn(56409)] = new Keyframe(EmbeddedResourceLoader.ste(56413), EmbeddedResourceLoader.bxn(56417), EmbeddedResourceLoader.bxn(56421), EmbeddedResourceLoader.bxn(56425));
        alphaKeys[EmbeddedResourceLoader.bxn(56429)] = new Keyframe(EmbeddedResourceLoader.bxn(56433), EmbeddedResourceLoader.bxn(56437), EmbeddedResourceLoader.bxn(56441), EmbeddedResourceLoader.bxn(56445));
        alphaCurve = new AnimationCurve(alphaKeys);
    }
    /// <summary>
    /// Rebuilds the whole layout: it picks a sprite prefix and label from the style, fills the
    /// digit slots from the value, scales every part, sums their widths and then positions digits,
    /// label and suffix from that sum. It returns at once when value and style both equal the last
    /// drawn pair, so a call that changes only suffixName stores it but draws nothing.
    /// </summary>
    public virtual void ApplyValue(int value, string style, string suffixName) {
        if (currentValue == value && currentStyle == style) { return; }
        currentValue = value;
        currentStyle = style;
        // Stored before the remapping below, so later redraws pass the suffix exactly as it was
        // given here.
        currentSuffix = suffixName;
        // Default prefix. The first four style branches replace it; the last four keep it and
        // instead force value to a fetched number, so those styles draw the same digits whatever
        // value was passed.
        string spritePrefix = SecondaryResourceLoader.bxs(96144);
        string label = null;
        if (style == SecondaryResourceLoader.bxs(11058)) {
            spritePrefix = SecondaryResourceLoader.bxs(96147);
            label = SecondaryResourceLoader.bxs(11058);
        } else if (style == SecondaryResourceLoader.bxs(14782)) {
            spritePrefix = SecondaryResourceLoader.bxs(96150);
            label = SecondaryResourceLoader.bxs(14782);
        } else if (style == SecondaryResourceLoader.bxs(11080)) {
            spritePrefix = SecondaryResourceLoader.bxs(96153);
            label = SecondaryResourceLoader.bxs(96156);
        } else if (style == SecondaryResourceLoader.bxs(96167)) {
            spritePrefix = SecondaryResourceLoader.bxs(96178);
            label = SecondaryResourceLoader.bxs(96178);
        } else if (style == SecondaryResourceLoader.bxs(96195)) {
            label = SecondaryResourceLoader.bxs(96212);
            value = EmbeddedResourceLoader.bxn(56449);
        } else if (style == SecondaryResourceLoader.bxs(96229)) {
            label = SecondaryResourceLoader.bxs(96244);
            value = EmbeddedResourceLoader.bxn(56453);
        } else if (style == SecondaryResourceLoader.bxs(96263)) {
            label = SecondaryResourceLoader.bxs(96272);
            value = EmbeddedResourceLoader.bxn(56457);
        } else if (style == SecondaryResourceLoader.bxs(96281)) {
            label = SecondaryResourceLoader.bxs(96294);
            value = EmbeddedResourceLoader.bxn(56461);
        }
        // Values above a fetched ceiling are replaced by a fetched substitute before any digit is
        // drawn.
        if (value > EmbeddedResourceLoader.bxn(56465)) { value = EmbeddedResourceLoader.bxn(56469); }
        // Two suffix names that equal style keys are remapped to other sprite names. Only the
        // local changes; currentSuffix keeps the original.
        if (suffixName == SecondaryResourceLoader.bxs(96263)) {
            suffixName = SecondaryResourceLoader.bxs(96307);
        } else if (suffixName == SecondaryResourceLoader.bxs(96281)) {
            suffixName = SecondaryResourceLoader.bxs(96318);
        }
        // suffixSprite may be missing, so each use is guarded; labelSprite below is used without a
        // guard, so that child has to exist.
        if (suffixName != null) {
            if (suffixSprite != null) {
                suffixSprite.SetSprite5(RuntimeServices.op_Addition(spritePrefix, suffixName));
                suffixSprite.SetVisible(EmbeddedResourceLoader.bxn(56473) != 0);
            }
        } else {
            if (suffixSprite != null) {
                suffixSprite.SetVisible(EmbeddedResourceLoader.bxn(56477) != 0);
            }
        }
        // Counts the slots that received a digit; it sets both the total width and how many slots
        // the positioning loop visits.
        int digitCount = EmbeddedResourceLoader.bxn(56481);
        for (int index = EmbeddedResourceLoader.bxn(56485); index < digitSprites.Length; index += EmbeddedResourceLoader.bxn(56545)) {
            // A negative value hides every slot and leaves digitCount unchanged, so the layout
            // below gets no digit width.
            if (value < EmbeddedResourceLoader.bxn(56489)) {
                digitSprites[index].SetVisible(EmbeddedResourceLoader.bxn(56493) != 0);
            } else if (value == 0 && index > EmbeddedResourceLoader.bxn(56497)) {
                digitSprites[index].SetVisible(EmbeddedResourceLoader.bxn(56501) != 0);
            } else {
                // The remainder picks the digit sprite by being appended to the prefix; value is
                // then divided by a fetched divisor so the next slot takes the next digit.
                int digit = value % EmbeddedResourceLoader.bxn(56505);
                digitSprites[index].SetSprite5(RuntimeServices.op_Addition(spritePrefix, digit));
                digitSprites[index].SetVisible(EmbeddedResourceLoader.bxn(56509) != 0);
                // Style 7116 uses the settable digitColor; style 7964 and every other style get
                // one of two fixed colours.
                if (style != SecondaryResourceLoader.bxs(7116)) {
                    if (style == SecondaryResourceLoader.bxs(7964)) {
                        digitSprites[index].SetColor(new Color(EmbeddedResourceLoader.bxn(56513), EmbeddedResourceLoader.bxn(56517), EmbeddedResourceLoader.bxn(56521)));
                    } else {
                        digitSprites[index].SetColor(new Color(EmbeddedResourceLoader.bxn(56525), EmbeddedResourceLoader.bxn(56529), EmbeddedResourceLoader.bxn(56533)));
                    }
                } else {
                    digitSprites[index].SetColor(digitColor);
                }
                digitSprites[index].SetScale(baseScale);
                digitCount += EmbeddedResourceLoader.bxn(56537);
                value /= EmbeddedResourceLoader.bxn(56541);
            }
        }
        // Digit width scales with baseScale.x, so the playback scale also widens or narrows the
        // spacing between digits.
        float digitWidth = EmbeddedResourceLoader.bxn(56549) * baseScale.x / EmbeddedResourceLoader.ste(56553);
        float totalWidth = digitWidth * digitCount;
        // Each label case chooses a sprite and a scale. The label's width joins totalWidth only
        // after SetSprite5 and SetScale have run, so GetDimensions measures the new sprite at its
        // new scale.
        if (label != null) {
            if (label == SecondaryResourceLoader.bxs(96178)) {
                labelSprite.SetSprite5(SecondaryResourceLoader.bxs(96178));
                labelSprite.SetScale(baseScale);
                labelSprite.SetVisible(EmbeddedResourceLoader.bxn(56557) != 0);
            } else if (label == SecondaryResourceLoader.bxs(96244)) {
                labelSprite.SetSprite5(SecondaryResourceLoader.bxs(96327));
                labelSprite.SetScale(baseScale * EmbeddedResourceLoader.ste(56561));
                labelSprite.SetVisible(EmbeddedResourceLoader.bxn(56565) != 0);
            } else if (label == SecondaryResourceLoader.bxs(96212)) {
                labelSprite.SetSprite5(SecondaryResourceLoader.bxs(96212));
                labelSprite.SetScale(baseScale);
                labelSprite.SetVisible(EmbeddedResourceLoader.bxn(56569) != 0);
            } else if (label == SecondaryResourceLoader.bxs(96272)) {
                labelSprite.SetSprite5(SecondaryResourceLoader.bxs(96368));
                labelSprite.SetScale(baseScale * EmbeddedResourceLoader.ste(56573));
                labelSprite.SetVisible(EmbeddedResourceLoader.bxn(56577) != 0);
            } else if (label == SecondaryResourceLoader.bxs(96294)) {
                labelSprite.SetSprite5(SecondaryResourceLoader.bxs(96405));
                labelSprite.SetScale(baseScale * EmbeddedResourceLoader.ste(56581));
                labelSprite.SetVisible(EmbeddedResourceLoader.bxn(56585) != 0);
            } else {
                // Labels without a dedicated case use a fetched prefix followed by the label text.
                labelSprite.SetSprite5(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(96446), label));
                labelSprite.SetScale(baseScale);
                labelSprite.SetVisible(EmbeddedResourceLoader.bxn(56589) != 0);
            }
            totalWidth += labelSprite.GetDimensions().x;
        } else {
            // Without a label, the label sprite is hidden and adds no width.
            labelSprite.SetVisible(EmbeddedResourceLoader.bxn(56593) != 0);
        }
        if (suffixName != null) {
            if (suffixSprite != null) {
                suffixSprite.SetScale(baseScale);
                totalWidth += suffixSprite.GetDimensions().x;
            }
        }
        // Left edge derived from the negated total width divided by a fetched amount; every
        // position below is an offset from it.
        float startX = -totalWidth / EmbeddedResourceLoader.ste(56597);
        for (int index = EmbeddedResourceLoader.bxn(56601); index < digitCount; index += EmbeddedResourceLoader.bxn(56621)) {
            // The slot index counts down as the loop counts up, reversing the fill order. Each
            // visited slot moves one digitWidth further along the third Vector4 component, which
            // is where all of these offsets go.
            digitSprites[digitCount - index - EmbeddedResourceLoader.bxn(56605)].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(56609), EmbeddedResourceLoader.bxn(56613), startX + index * digitWidth, EmbeddedResourceLoader.bxn(56617)));
        }
        // Four label keys get fixed positions, the default label is placed a fraction of a digit
        // width before startX, and the 96178 label goes after the digits, offset by its own
        // measured width divided by a fetched amount.
        if (label != null) {
            if (label == SecondaryResourceLoader.bxs(96178)) {
                labelSprite.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(56625), EmbeddedResourceLoader.bxn(56629), startX + (digitCount + EmbeddedResourceLoader.ste(56633)) * digitWidth + labelSprite.GetDimensions().x / EmbeddedResourceLoader.bxn(56637), EmbeddedResourceLoader.bxn(56641)));
            } else if (label == SecondaryResourceLoader.bxs(96212)) {
                labelSprite.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(56645), EmbeddedResourceLoader.bxn(56649), EmbeddedResourceLoader.bxn(56653), EmbeddedResourceLoader.bxn(56657)));
            } else if (label == SecondaryResourceLoader.bxs(96244)) {
                labelSprite.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(56661), EmbeddedResourceLoader.bxn(56665), EmbeddedResourceLoader.bxn(56669), EmbeddedResourceLoader.bxn(56673)));
            } else if (label == SecondaryResourceLoader.bxs(96272)) {
                labelSprite.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(56677), EmbeddedResourceLoader.bxn(56681), EmbeddedResourceLoader.bxn(56685), EmbeddedResourceLoader.bxn(56689)));
            } else if (label == SecondaryResourceLoader.bxs(96294)) {
                labelSprite.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(56693), EmbeddedResourceLoader.bxn(56697), EmbeddedResourceLoader.bxn(56701), EmbeddedResourceLoader.bxn(56705)));
            } else {
                labelSprite.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(56709), EmbeddedResourceLoader.bxn(56713), startX - digitWidth * EmbeddedResourceLoader.ste(56717), EmbeddedResourceLoader.bxn(56721)));
            }
        }
        if (suffixName != null) {
            // The suffix follows the digits, past their width plus a fetched fraction of a slot
            // and a share of its own measured width.
            if (suffixSprite != null) { suffixSprite.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(56725), EmbeddedResourceLoader.bxn(56729), startX + (digitCount + EmbeddedResourceLoader.ste(56733)) * digitWidth + suffixSprite.GetDimensions().x / EmbeddedResourceLoader.ste(56737), EmbeddedResourceLoader.bxn(56741))); }
        }
    }
    /// <summary>
    /// Stores the given vector as baseScale and redraws the current number at that scale; OnTick
    /// uses this every playing frame.
    /// </summary>
    public virtual void SetPosition(Vector3 scale) {
        baseScale = scale;
        int value = currentValue;
        // currentValue is offset by a fetched amount before the call, because ApplyValue returns
        // without drawing when value and style both match the stored pair.
        currentValue = value - EmbeddedResourceLoader.bxn(56745);
        ApplyValue(value, currentStyle, currentSuffix);
    }
    public virtual void SetColor(Color color) {
        digitColor = color;
    }
    /// <summary>
    /// Stops playback without calling finishedCallback and moves the group back to a fetched
    /// offset.
    /// </summary>
    public virtual void ResetPosition() {
        isPlaying = EmbeddedResourceLoader.bxn(56749) != 0;
        SetOffset(new Vector2(EmbeddedResourceLoader.bxn(56753), EmbeddedResourceLoader.bxn(56757)));
    }
    /// <summary>
    /// The short overloads fill the remaining Play arguments with fetched flags, the current
    /// baseScale and, unless one is given, no callback.
    /// </summary>
    public virtual void Play() {
        Play(EmbeddedResourceLoader.bxn(56761) != 0, baseScale, EmbeddedResourceLoader.bxn(56765) != 0, null);
    }
    public virtual void Play(bool shortPlay) {
        Play(shortPlay, baseScale, EmbeddedResourceLoader.bxn(56769) != 0, null);
    }
    public virtual void Play(ICallable onFinished) {
        Play(EmbeddedResourceLoader.bxn(56773) != 0, baseScale, EmbeddedResourceLoader.bxn(56777) != 0, onFinished);
    }
    /// <summary>
    /// Starts curve playback from a fetched start time. A finishedCallback left from an earlier
    /// Play is replaced without being called.
    /// </summary>
    public virtual void Play(bool shortPlay, Vector3 scale, bool keepAlpha, ICallable onFinished) {
        finishedCallback = onFinished;
        isShortPlay = shortPlay;
        isAlphaLocked = keepAlpha;
        isPlaying = EmbeddedResourceLoader.bxn(56781) != 0;
        playTime = EmbeddedResourceLoader.bxn(56785);
        playScale = scale;
        // Alpha is reset to a fetched start value unless locked, so a restart does not keep a
        // faded alpha from the previous run.
        if (!(isAlphaLocked)) { SetAlpha(EmbeddedResourceLoader.bxn(56789)); }
        // Turned off again only by OnTick, in the tick where neither counting nor playback is
        // active.
        SetForcedUpdate(EmbeddedResourceLoader.bxn(56793) != 0);
    }
    /// <summary>
    /// Stops counting and playback, resets the stored value and sets visibility from a fetched
    /// flag; finishedCallback is not called.
    /// </summary>
    public virtual void Clear() {
        currentValue = EmbeddedResourceLoader.bxn(56797);
        isCounting = EmbeddedResourceLoader.bxn(56801) != 0;
        isPlaying = EmbeddedResourceLoader.bxn(56805) != 0;
        SetVisible(EmbeddedResourceLoader.bxn(56809) != 0);
    }
    /// <summary>
    /// Starts an animated count from the current value to target over duration seconds. A null
    /// style takes a fetched default. Repeating a count that is already running with the same
    /// target and style, or asking for the value already stored while idle, changes nothing, so
    /// callers can call this every frame.
    /// </summary>
    public virtual void CountTo(int target, float duration, string style) {
        if (style == null) { style = SecondaryResourceLoader.bxs(96453); }
        if (isCounting) { if (countTarget == target) { if (style == currentStyle) { return; } } }
        if (!(isCounting) && currentValue == target && style == currentStyle) { return; }
        currentStyle = style;
        isCounting = EmbeddedResourceLoader.bxn(56813) != 0;
        countElapsed = EmbeddedResourceLoader.bxn(56817);
        countDuration = duration;
        // A stored value below a fetched floor is raised to it before it becomes countFrom.
        if (currentValue < EmbeddedResourceLoader.bxn(56821)) { currentValue = EmbeddedResourceLoader.bxn(56825); }
        // When hidden, the start value is drawn at a fetched scale, playback starts through
        // Play(bool) and visibility is set from a fetched flag, so the count appears together with
        // its entrance animation.
        if (!(IsActiveAndVisible())) {
            ApplyValue(currentValue, currentStyle, currentSuffix);
            baseScale = new Vector3(EmbeddedResourceLoader.bxn(56829), EmbeddedResourceLoader.bxn(56833), EmbeddedResourceLoader.bxn(56837));
            Play(EmbeddedResourceLoader.bxn(56841) != 0);
            SetVisible(EmbeddedResourceLoader.bxn(56845) != 0);
        }
        // countFrom is read after the clamp and the optional redraw above.
        countFrom = currentValue;
        countTarget = target;
        SetForcedUpdate(EmbeddedResourceLoader.bxn(56849) != 0);
    }
    public override void OnTick(float deltaTime) {
        if (isCounting) {
            countElapsed += deltaTime;
            // A zero duration makes this infinity, which the negated test below clamps; writing
            // the test as !(progress <= limit) also clamps NaN, since every comparison with NaN is
            // false.
            float progress = countElapsed / countDuration;
            if (!(progress <= EmbeddedResourceLoader.bxn(56853))) { progress = EmbeddedResourceLoader.bxn(56857); }
            // Linear blend of countFrom and countTarget weighted by progress; the int cast
            // truncates toward zero, so a blend of 41.9 draws 41.
            int value = (int)(countFrom * (EmbeddedResourceLoader.bxn(56861) - progress) + countTarget * progress);
            // While playback runs the value is only stored, not drawn, so the digits stay fixed
            // until counting draws again after playback has ended.
            if (!(isPlaying)) { ApplyValue(value, currentStyle, currentSuffix); } else { currentValue = value; }
            if (!(progress < EmbeddedResourceLoader.bxn(56865))) { isCounting = EmbeddedResourceLoader.bxn(56869) != 0; }
        }
        if (isPlaying) {
            // playTime is clamped to a fetched end for the short or long variant, so the curves
            // are sampled at their final keys on the last frame and the end test below fires.
            playTime += deltaTime;
            if (isShortPlay) {
                if (!(playTime < EmbeddedResourceLoader.ste(56873))) {
                    playTime = EmbeddedResourceLoader.ste(56877);
                }
            } else {
                if (!(playTime < EmbeddedResourceLoader.bxn(56881))) {
                    playTime = EmbeddedResourceLoader.bxn(56885);
                }
            }
            float alpha = alphaCurve.Evaluate(playTime);
            float scale = scaleCurve.Evaluate(playTime);
            float offset = offsetCurve.Evaluate(playTime);
            if (!(isAlphaLocked)) { SetAlpha(alpha); }
            // Resolves to this class's SetPosition(Vector3), which stores the product as baseScale
            // and redraws, so the scale animation works by relaying out the sprites.
            SetPosition(playScale * scale);
            // The first offset component stays at a fetched value; the second is the curve value
            // minus a fetched amount.
            SetOffset(new Vector2(EmbeddedResourceLoader.bxn(56889), offset - EmbeddedResourceLoader.bxn(56893)));
            if (isShortPlay) {
                if (!(playTime < EmbeddedResourceLoader.ste(56897))) {
                    // isPlaying is cleared before the callback runs; the callback receives an
                    // argument array whose length is fetched.
                    isPlaying = EmbeddedResourceLoader.bxn(56901) != 0;
                    if (finishedCallback != null) {
                        finishedCallback.Call(new object[EmbeddedResourceLoader.bxn(56905)]);
                        finishedCallback = null;
                    }
                }
            } else {
                if (!(playTime < EmbeddedResourceLoader.bxn(56909))) {
                    isPlaying = EmbeddedResourceLoader.bxn(56913) != 0;
                    if (finishedCallback != null) {
                        finishedCallback.Call(new object[EmbeddedResourceLoader.bxn(56917)]);
                        finishedCallback = null;
                    }
                }
            }
        }
        // Forced updates are dropped only in a tick where both counting and playback have stopped.
        if (!(isPlaying) && !(isCounting)) { SetForcedUpdate(EmbeddedResourceLoader.bxn(56921) != 0); }
    }
}
