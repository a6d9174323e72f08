/*
 * Drives one boost item on screen: a container with an animated icon, a base sprite, a label
 * sprite and an optional pooled marker. OnInitialize binds the three child sprites and SpawnMarker
 * pulls the marker from SpriteCache. Initialize then picks clips and label sprites from the boost
 * type and level, and starts either a rising entrance or a stocked fade-in, depending on
 * isStocked. Activate, Deactivate, PlayExit and ResetState move the item between states through
 * its flags. OnTick turns isFloating and spinTime into the icon's rise and spin each frame, and
 * CanConsume spends stocked uses, resetting the item when they run out.
 */
using Core;

[System.Serializable]
public class DFBoostItem : JObject {
    private string boostName;
    private JAnimatedSprite iconSprite;
    private JSprite baseSprite;
    private JSprite labelSprite;
    /// <summary>
    /// Rewritten by Initialize, PlayExit, ResetState and OnDispose, and read back through
    /// GetIsActive.
    /// </summary>
    private bool isActive;
    private UnityEngine.Vector2 anchorPosition;
    /// <summary>
    /// Guards Activate and Deactivate so each one does its work only when the state actually
    /// changes; Initialize, PlayExit, ResetState and OnDispose also rewrite it.
    /// </summary>
    private bool isActivated;
    /// <summary>
    /// While true, OnTick raises and spins the icon each frame; Activate and Deactivate always
    /// rewrite it together with isActivated.
    /// </summary>
    private bool isFloating;
    /// <summary>
    /// Seconds gathered for the icon's spin; OnTick multiplies it by a rate to get the rotation
    /// angle and compares it with a rest value to decide whether spinning goes on.
    /// </summary>
    private float spinTime;
    /// <summary>
    /// Pooled object obtained through SpriteCache; null until SpawnMarker runs and again after
    /// DestroyMarker hands it back.
    /// </summary>
    private UnityEngine.GameObject marker;
    private int level;
    /// <summary>
    /// Selects the entrance or the stocked presentation in Initialize and turns Activate,
    /// Deactivate and PlayExit into no-ops; only ShowForState and HideForState assign it.
    /// </summary>
    private bool isStocked;
    /// <summary>
    /// Uses left while stocked; CanConsume decrements it, and two boost types in Initialize
    /// overwrite the value the constructor gave.
    /// </summary>
    private int remainingUses;
    /// <summary>
    /// Decides whether Activate animates the label and Deactivate and PlayExit tween it; some boost
    /// types switch it off in Initialize.
    /// </summary>
    private bool showsLabel;

    /// <summary>
    /// Gives remainingUses a starting value before Initialize runs, which may overwrite it for
    /// particular boost types.
    /// </summary>
    public DFBoostItem() => remainingUses = EmbeddedResourceLoader.GetInt(25349);

    /// <summary>
    /// Must run before any other member, since every method below uses iconSprite, labelSprite or
    /// baseSprite without a null check.
    /// </summary>
    public override void OnInitialize() {
        // Children are found by names from SecondaryResourceLoader; the explicit casts throw
        // InvalidCastException if a found child is of another type.
        iconSprite = (JAnimatedSprite)FindChild(SecondaryResourceLoader.GetString(13283));
        labelSprite = (JSprite)FindChild(SecondaryResourceLoader.GetString(13296));
        baseSprite = (JSprite)FindChild(SecondaryResourceLoader.GetString(7751));
    }

    public virtual void SpawnMarker() {
        // Spawns only once: a second call while a marker exists leaves it in place, so repeated
        // calls never take more than one object from the pool.
        if (marker == null) {
            // The marker is parented under this item's cachedTransform, so the local position set
            // next is relative to the item.
            marker = SpriteCache.GetInstance().Spawn(SecondaryResourceLoader.GetString(13305), cachedTransform);
            marker.transform.localPosition = new UnityEngine.Vector3((float)EmbeddedResourceLoader.GetInt(24637), (float)EmbeddedResourceLoader.GetInt(24641), EmbeddedResourceLoader.GetFloat(24645));
            marker.SetActive(EmbeddedResourceLoader.GetInt(24649) != 0);
        }
    }

    /// <summary>
    /// ShowForState and HideForState apply the same reset with different values: child visibility,
    /// cleared effects, own visibility, the OnDispose flag reset and a new isStocked. OnDispose
    /// does not touch isStocked, so their different call order gives the same result.
    /// </summary>
    public virtual void ShowForState() {
        iconSprite.SetVisible(EmbeddedResourceLoader.GetInt(24653) != 0);
        baseSprite.SetVisible(EmbeddedResourceLoader.GetInt(24657) != 0);
        labelSprite.SetVisible(EmbeddedResourceLoader.GetInt(24661) != 0);
        ClearEffects();
        SetVisible(EmbeddedResourceLoader.GetInt(24665) != 0);
        OnDispose();
        // isStocked is assigned last, and the next Initialize call takes the branch it selects.
        isStocked = EmbeddedResourceLoader.GetInt(24669) != 0;
    }

    public virtual void HideForState() {
        iconSprite.SetVisible(EmbeddedResourceLoader.GetInt(24673) != 0);
        baseSprite.SetVisible(EmbeddedResourceLoader.GetInt(24677) != 0);
        labelSprite.SetVisible(EmbeddedResourceLoader.GetInt(24681) != 0);
        ClearEffects();
        SetVisible(EmbeddedResourceLoader.GetInt(24685) != 0);
        isStocked = EmbeddedResourceLoader.GetInt(24689) != 0;
        OnDispose();
    }

    /// <summary>
    /// Unity's implicit bool test is false both for null and for a destroyed object, so Despawn
    /// only ever receives a live marker.
    /// </summary>
    public virtual void DestroyMarker() {
        if (marker) {
            SpriteCache.GetInstance().Despawn(marker, cachedTransform);
            // Clearing the field lets SpawnMarker create a fresh marker next time and makes
            // UpdateMarker skip its work.
            marker = null;
        }
    }

    public virtual string GetBoostName() => boostName;

    public virtual int GetLevel() => level;

    public virtual bool GetIsActive() => isActive;

    public virtual UnityEngine.Vector2 GetAnchorPosition() => anchorPosition;

    /// <summary>
    /// Configures the item for one boost: resets flags, stores type, level and anchor, picks the
    /// icon clip and label sprite for the type, then lays out either the entrance or the stocked
    /// look. When isStocked is false, SpawnMarker must have run first, because that branch uses
    /// marker without a null check.
    /// </summary>
    public virtual void Initialize(string type, int itemLevel, UnityEngine.Vector2 anchor, UnityEngine.Vector2 size) {
        SetForcedUpdate(EmbeddedResourceLoader.GetInt(24693) != 0);
        isActive = EmbeddedResourceLoader.GetInt(24697) != 0;
        anchorPosition = anchor;
        isActivated = EmbeddedResourceLoader.GetInt(24701) != 0;
        isFloating = EmbeddedResourceLoader.GetInt(24705) != 0;
        spinTime = EmbeddedResourceLoader.GetInt(24709);
        boostName = type;
        level = itemLevel;
        showsLabel = EmbeddedResourceLoader.GetInt(24713) != 0;
        // Both suffixes stay string.Empty unless itemLevel exceeds a threshold. Then clip names
        // get the shifted level as a number, and label sprite names get a SecondaryResourceLoader
        // string followed by a shifted level.
        string clipSuffix = string.Empty;
        string spriteSuffix = string.Empty;
        if (itemLevel > EmbeddedResourceLoader.GetInt(24717)) {
            clipSuffix = (itemLevel + EmbeddedResourceLoader.GetInt(24721)).ToString();
            spriteSuffix = SecondaryResourceLoader.GetString(1288) + (itemLevel + EmbeddedResourceLoader.GetInt(24725));
        }
        // Comparisons use string ==, which compares contents. A type matching no branch leaves the
        // clip and label already on the sprites and the showsLabel value set above.
        if (type == SecondaryResourceLoader.GetString(11021)) {
            // For level-dependent types, clipSuffix is appended to the clip name and spriteSuffix
            // to the label sprite name; the third PlayClip argument is a flag from
            // EmbeddedResourceLoader.
            iconSprite.PlayClip(SecondaryResourceLoader.GetString(13332) + clipSuffix, SpriteCache.GetInstance().GetAnimationLibrary(), EmbeddedResourceLoader.GetInt(24729) != 0);
            labelSprite.SetSprite4(SpriteCache.GetInstance().GetSpriteCollection(), SecondaryResourceLoader.GetString(13353) + spriteSuffix);
        } else if (type == SecondaryResourceLoader.GetString(10598)) {
            // This type and the one in the next branch set no label sprite and overwrite
            // showsLabel, which changes how Activate, Deactivate and PlayExit treat the label.
            iconSprite.PlayClip(SecondaryResourceLoader.GetString(13404), SpriteCache.GetInstance().GetAnimationLibrary(), EmbeddedResourceLoader.GetInt(24733) != 0);
            showsLabel = EmbeddedResourceLoader.GetInt(24737) != 0;
        } else if (type == SecondaryResourceLoader.GetString(7964)) {
            iconSprite.PlayClip(SecondaryResourceLoader.GetString(13429) + clipSuffix, SpriteCache.GetInstance().GetAnimationLibrary(), EmbeddedResourceLoader.GetInt(24741) != 0);
            labelSprite.SetSprite4(SpriteCache.GetInstance().GetSpriteCollection(), SecondaryResourceLoader.GetString(13450) + spriteSuffix);
        } else if (type == SecondaryResourceLoader.GetString(10568)) {
            iconSprite.PlayClip(SecondaryResourceLoader.GetString(13497), SpriteCache.GetInstance().GetAnimationLibrary(), EmbeddedResourceLoader.GetInt(24745) != 0);
            showsLabel = EmbeddedResourceLoader.GetInt(24749) != 0;
        } else if (type == SecondaryResourceLoader.GetString(7824)) {
            // The last four types share one label sprite name and ignore both level suffixes.
            iconSprite.PlayClip(SecondaryResourceLoader.GetString(13524), SpriteCache.GetInstance().GetAnimationLibrary(), EmbeddedResourceLoader.GetInt(24753) != 0);
            labelSprite.SetSprite4(SpriteCache.GetInstance().GetSpriteCollection(), SecondaryResourceLoader.GetString(8313));
        } else if (type == SecondaryResourceLoader.GetString(13547)) {
            iconSprite.PlayClip(SecondaryResourceLoader.GetString(13576), SpriteCache.GetInstance().GetAnimationLibrary(), EmbeddedResourceLoader.GetInt(24757) != 0);
            labelSprite.SetSprite4(SpriteCache.GetInstance().GetSpriteCollection(), SecondaryResourceLoader.GetString(8313));
        } else if (type == SecondaryResourceLoader.GetString(11041)) {
            iconSprite.PlayClip(SecondaryResourceLoader.GetString(13615), SpriteCache.GetInstance().GetAnimationLibrary(), EmbeddedResourceLoader.GetInt(24761) != 0);
            labelSprite.SetSprite4(SpriteCache.GetInstance().GetSpriteCollection(), SecondaryResourceLoader.GetString(8313));
            // Only these two types reset remainingUses here; the others keep the constructor value
            // or whatever earlier CanConsume calls left.
            remainingUses = EmbeddedResourceLoader.GetInt(24765);
        } else if (type == SecondaryResourceLoader.GetString(11067)) {
            iconSprite.PlayClip(SecondaryResourceLoader.GetString(13644), SpriteCache.GetInstance().GetAnimationLibrary(), EmbeddedResourceLoader.GetInt(24769) != 0);
            labelSprite.SetSprite4(SpriteCache.GetInstance().GetSpriteCollection(), SecondaryResourceLoader.GetString(8313));
            remainingUses = EmbeddedResourceLoader.GetInt(24773);
        }
        ClearEffects();
        SetAlpha((float)EmbeddedResourceLoader.GetInt(24777));
        AddEffect(new ScaleTween(EmbeddedResourceLoader.GetInt(24781), EmbeddedResourceLoader.GetInt(24785), EmbeddedResourceLoader.GetFloat(24789)));
        SetVisible(EmbeddedResourceLoader.GetInt(24793) != 0);
        // Only the last two components of the item's position come from size; the first two are
        // fixed values.
        SetPosition(new UnityEngine.Vector4((float)EmbeddedResourceLoader.GetInt(24797), (float)EmbeddedResourceLoader.GetInt(24801), size.x, size.y));
        // Not stocked: the icon gets a rising entrance with path, fade and frame tweens, the base
        // sprite is placed and the marker is moved, with a sound. Stocked: the icon is placed
        // directly and only faded in.
        if (!isStocked) {
            // startOffsetY is used both as the icon's first offset and as the PathTween's third
            // argument, so the two share the same y value.
            float startOffsetY = EmbeddedResourceLoader.GetInt(24805);
            iconSprite.SetPosition(new UnityEngine.Vector4((float)EmbeddedResourceLoader.GetInt(24809), (float)EmbeddedResourceLoader.GetInt(24813), (float)EmbeddedResourceLoader.GetInt(24817), (float)EmbeddedResourceLoader.GetInt(24821)));
            iconSprite.SetScale(new UnityEngine.Vector3((float)EmbeddedResourceLoader.GetInt(24825), (float)EmbeddedResourceLoader.GetInt(24829), (float)EmbeddedResourceLoader.GetInt(24833)));
            UnityEngine.Vector3 iconPosition = iconSprite.cachedTransform.localPosition;
            iconPosition.z = EmbeddedResourceLoader.GetInt(24837);
            iconSprite.cachedTransform.localPosition = iconPosition;
            iconSprite.SetVisible(EmbeddedResourceLoader.GetInt(24841) != 0);
            iconSprite.SetOffset(new UnityEngine.Vector2((float)EmbeddedResourceLoader.GetInt(24845), startOffsetY));
            // Rotation is reset because OnTick may have left the icon turned from an earlier float
            // or spin.
            iconSprite.cachedTransform.localRotation = UnityEngine.Quaternion.identity;
            iconPosition = iconSprite.cachedTransform.localPosition;
            // Depth is written again after the offset and rotation are set, so this value is the
            // one the icon keeps.
            iconPosition.z = EmbeddedResourceLoader.GetInt(24849);
            iconSprite.cachedTransform.localPosition = iconPosition;
            // Icon and label depths are set fresh on every entrance.
            iconSprite.SetDepth((float)EmbeddedResourceLoader.GetInt(24853));
            labelSprite.SetDepth((float)EmbeddedResourceLoader.GetInt(24857));
            baseSprite.SetPosition(new UnityEngine.Vector4((float)EmbeddedResourceLoader.GetInt(24861), (float)EmbeddedResourceLoader.GetInt(24865), (float)EmbeddedResourceLoader.GetInt(24869), (float)EmbeddedResourceLoader.GetInt(24873)));
            baseSprite.SetScale(new UnityEngine.Vector3((float)EmbeddedResourceLoader.GetInt(24877), (float)EmbeddedResourceLoader.GetInt(24881), (float)EmbeddedResourceLoader.GetInt(24885)));
            UnityEngine.Vector3 basePosition = baseSprite.cachedTransform.localPosition;
            basePosition.z = EmbeddedResourceLoader.GetFloat(24889);
            baseSprite.cachedTransform.localPosition = basePosition;
            baseSprite.SetVisible(EmbeddedResourceLoader.GetInt(24893) != 0);
            iconSprite.ClearEffects();
            // The path tween gets an explicit duration, while the fade and frame tweens carry
            // their own timing arguments.
            iconSprite.AddEffectWithDuration(new PathTween((float)EmbeddedResourceLoader.GetInt(24897), (float)EmbeddedResourceLoader.GetInt(24901), startOffsetY), EmbeddedResourceLoader.GetFloat(24905));
            iconSprite.AddEffect(new FadeTween(EmbeddedResourceLoader.GetFloat(24909), EmbeddedResourceLoader.GetFloat(24913), EmbeddedResourceLoader.GetFloat(24917)));
            iconSprite.AddEffect(new FrameTween(EmbeddedResourceLoader.GetInt(24921), EmbeddedResourceLoader.GetFloat(24925)));
            // marker is used unchecked here, so SpawnMarker must have run and DestroyMarker must
            // not have run since.
            marker.transform.localPosition = new UnityEngine.Vector3(EmbeddedResourceLoader.GetInt(24929), EmbeddedResourceLoader.GetInt(24933), EmbeddedResourceLoader.GetFloat(24937));
            // The second SetActive call sets the marker's final state.
            marker.SetActive(EmbeddedResourceLoader.GetInt(24941) != 0);
            marker.SetActive(EmbeddedResourceLoader.GetInt(24945) != 0);
            DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.GetString(13677));
        } else {
            // Stocked items skip the path: base effects are cleared, the icon is placed at fixed
            // offsets and only a fade tween runs.
            baseSprite.ClearEffects();
            baseSprite.SetVisible(EmbeddedResourceLoader.GetInt(24949) != 0);
            iconSprite.ClearEffects();
            iconSprite.SetPosition(new UnityEngine.Vector4((float)EmbeddedResourceLoader.GetInt(24953), (float)EmbeddedResourceLoader.GetInt(24957), (float)EmbeddedResourceLoader.GetInt(24961), (float)EmbeddedResourceLoader.GetInt(24965)));
            iconSprite.SetOffset(new UnityEngine.Vector2((float)EmbeddedResourceLoader.GetInt(24969), (float)EmbeddedResourceLoader.GetInt(24973)));
            UnityEngine.Vector3 iconPosition = iconSprite.cachedTransform.localPosition;
            iconPosition.z = EmbeddedResourceLoader.GetInt(24977);
            iconSprite.cachedTransform.localPosition = iconPosition;
            // This FadeTween call passes an extra flag from EmbeddedResourceLoader that the
            // entrance fade does not pass.
            iconSprite.AddEffect(new FadeTween(EmbeddedResourceLoader.GetFloat(24981), EmbeddedResourceLoader.GetFloat(24985), EmbeddedResourceLoader.GetFloat(24989), EmbeddedResourceLoader.GetInt(24993) != 0));
            iconSprite.SetVisible(EmbeddedResourceLoader.GetInt(24997) != 0);
        }
        // The label is always reset at the end, so nothing Activate or Deactivate left on it
        // carries into the new boost.
        labelSprite.ClearEffects();
        labelSprite.SetVisible(EmbeddedResourceLoader.GetInt(25001) != 0);
    }

    /// <summary>
    /// Starts the float: sets icon depth, turns on isActivated and isFloating, plays the sound and
    /// animates the label. A call while already activated, or any call on a stocked item, does
    /// nothing.
    /// </summary>
    public virtual void Activate() {
        if (!isActivated) {
            if (isStocked) return;
            iconSprite.ClearEffects();
            UnityEngine.Vector3 iconPosition = iconSprite.cachedTransform.localPosition;
            iconPosition.z = EmbeddedResourceLoader.GetInt(25005);
            iconSprite.cachedTransform.localPosition = iconPosition;
            // Once isFloating is set, the next OnTick call starts raising and spinning the icon.
            isActivated = EmbeddedResourceLoader.GetInt(25009) != 0;
            isFloating = EmbeddedResourceLoader.GetInt(25013) != 0;
            DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.GetString(13677));
            // Only types that left showsLabel on in Initialize get the label animation.
            if (showsLabel) {
                labelSprite.ClearEffects();
                labelSprite.SetPosition(new UnityEngine.Vector4((float)EmbeddedResourceLoader.GetInt(25017), (float)EmbeddedResourceLoader.GetInt(25021), (float)EmbeddedResourceLoader.GetInt(25025), (float)EmbeddedResourceLoader.GetInt(25029)));
                labelSprite.SetScale(new UnityEngine.Vector3((float)EmbeddedResourceLoader.GetInt(25033), (float)EmbeddedResourceLoader.GetInt(25037), (float)EmbeddedResourceLoader.GetInt(25041)));
                labelSprite.SetAlpha((float)EmbeddedResourceLoader.GetInt(25045));
                labelSprite.AddEffect(new TimedMoveTween(EmbeddedResourceLoader.GetInt(25049), EmbeddedResourceLoader.GetFloat(25053), EmbeddedResourceLoader.GetFloat(25057), (float)EmbeddedResourceLoader.GetInt(25061), EmbeddedResourceLoader.GetInt(25065) != 0));
                labelSprite.SetVisible(EmbeddedResourceLoader.GetInt(25069) != 0);
            }
            // Marker placement goes through UpdateMarker so it shares that method's null guard.
            UpdateMarker();
        }
    }

    /// <summary>
    /// Moves and toggles the marker only when one exists; before SpawnMarker or after DestroyMarker
    /// it does nothing.
    /// </summary>
    public virtual void UpdateMarker() {
        if (marker != null) {
            marker.transform.localPosition = new UnityEngine.Vector3(EmbeddedResourceLoader.GetInt(25073), EmbeddedResourceLoader.GetInt(25077), EmbeddedResourceLoader.GetFloat(25081));
            marker.SetActive(EmbeddedResourceLoader.GetInt(25085) != 0);
            marker.SetActive(EmbeddedResourceLoader.GetInt(25089) != 0);
        }
    }

    /// <summary>
    /// Ends the float: the flags are rewritten so OnTick stops raising the icon, and a reversed
    /// PathTween carries it back. spinTime is left alone, so OnTick's else branch keeps the icon
    /// turning until its angle falls inside the rest tolerance.
    /// </summary>
    public virtual void Deactivate() {
        if (isActivated) {
            if (isStocked) return;
            isActivated = EmbeddedResourceLoader.GetInt(25093) != 0;
            isFloating = EmbeddedResourceLoader.GetInt(25097) != 0;
            iconSprite.ClearEffects();
            PathTween returnTween;
            UnityEngine.Vector3 iconPosition = iconSprite.cachedTransform.localPosition;
            iconPosition.z = EmbeddedResourceLoader.GetInt(25101);
            iconSprite.cachedTransform.localPosition = iconPosition;
            // offset3.y is read after ClearEffects, so the reversed path is built from the height
            // OnTick last set rather than a fixed one.
            returnTween = new PathTween((float)EmbeddedResourceLoader.GetInt(25105), (float)EmbeddedResourceLoader.GetInt(25109), iconSprite.offset3.y);
            returnTween.Reverse();
            iconSprite.AddEffect(returnTween);
            if (showsLabel) {
                labelSprite.ClearEffects();
                // The first argument is the label's current alpha, so this repeating tween begins
                // from the label's present value rather than a fixed one.
                labelSprite.AddEffectWithRepeat(new ScaleTween(labelSprite.GetAlpha(), (float)EmbeddedResourceLoader.GetInt(25113), EmbeddedResourceLoader.GetFloat(25117)), (float)EmbeddedResourceLoader.GetInt(25121), EmbeddedResourceLoader.GetInt(25125) != 0);
            }
        }
    }

    /// <summary>
    /// Plays the leaving animation for a non-stocked item: a repeating scale tween on the item,
    /// fades on icon and label, the marker moved and flags rewritten. Stocked items are left
    /// untouched, and marker must exist because it is not null-checked.
    /// </summary>
    public virtual void PlayExit() {
        if (!isStocked) {
            AddEffectWithRepeat(new ScaleTween(EmbeddedResourceLoader.GetInt(25129), EmbeddedResourceLoader.GetInt(25133), EmbeddedResourceLoader.GetFloat(25137)), (float)EmbeddedResourceLoader.GetInt(25141), EmbeddedResourceLoader.GetInt(25145) != 0);
            iconSprite.ClearEffects();
            iconSprite.AddEffect(new FadeTween(EmbeddedResourceLoader.GetInt(25149), EmbeddedResourceLoader.GetFloat(25153), EmbeddedResourceLoader.GetFloat(25157)));
            if (showsLabel) labelSprite.AddEffect(new FadeTween(EmbeddedResourceLoader.GetInt(25161), EmbeddedResourceLoader.GetFloat(25165), EmbeddedResourceLoader.GetFloat(25169)));
            marker.transform.localPosition = new UnityEngine.Vector3(EmbeddedResourceLoader.GetInt(25173), EmbeddedResourceLoader.GetInt(25177), EmbeddedResourceLoader.GetFloat(25181));
            marker.SetActive(EmbeddedResourceLoader.GetInt(25185) != 0);
            marker.SetActive(EmbeddedResourceLoader.GetInt(25189) != 0);
            isActivated = EmbeddedResourceLoader.GetInt(25193) != 0;
            isActive = EmbeddedResourceLoader.GetInt(25197) != 0;
        }
    }

    /// <summary>
    /// Unlike OnDispose, this adds a scale tween and leaves forced updates alone; CanConsume calls
    /// it when the last use is spent.
    /// </summary>
    public virtual void ResetState() {
        AddEffect(new ScaleTween(EmbeddedResourceLoader.GetInt(25201), EmbeddedResourceLoader.GetInt(25205), EmbeddedResourceLoader.GetFloat(25209)));
        isActivated = EmbeddedResourceLoader.GetInt(25213) != 0;
        isFloating = EmbeddedResourceLoader.GetInt(25217) != 0;
        spinTime = EmbeddedResourceLoader.GetInt(25221);
        isActive = EmbeddedResourceLoader.GetInt(25225) != 0;
    }

    /// <summary>
    /// Spends one stocked use and reports the outcome as a bool. Non-stocked items, and items
    /// already at or below the floor, return fixed results without touching remainingUses.
    /// Otherwise remainingUses drops by a step first. If that reaches the floor, ResetState runs
    /// before returning, so the call that spends the last use also resets the item. Each call has
    /// that side effect, so call it once per intended use.
    /// </summary>
    public virtual bool CanConsume() {
        int result;
        if (!isStocked) result = EmbeddedResourceLoader.GetInt(25229); else if (remainingUses <= EmbeddedResourceLoader.GetInt(25233)) result = EmbeddedResourceLoader.GetInt(25237); else {
            remainingUses -= EmbeddedResourceLoader.GetInt(25241);
            if (remainingUses <= EmbeddedResourceLoader.GetInt(25245)) {
                ResetState();
                result = EmbeddedResourceLoader.GetInt(25249);
            } else result = EmbeddedResourceLoader.GetInt(25253);
        }
        return result != 0;
    }

    /// <summary>
    /// Resets forced updates and the activity and motion flags; ShowForState and HideForState call
    /// it as part of their reset.
    /// </summary>
    public override void OnDispose() {
        SetForcedUpdate(EmbeddedResourceLoader.GetInt(25257) != 0);
        isActive = EmbeddedResourceLoader.GetInt(25261) != 0;
        isActivated = EmbeddedResourceLoader.GetInt(25265) != 0;
        isFloating = EmbeddedResourceLoader.GetInt(25269) != 0;
        spinTime = EmbeddedResourceLoader.GetInt(25273);
    }

    /// <summary>
    /// Maps the vertical offset to depth: z becomes offset.y divided by a value from
    /// EmbeddedResourceLoader, so z changes in proportion to offset.y. offset.y is a float, so the
    /// division is floating point, and a zero divisor yields infinity or NaN instead of throwing.
    /// </summary>
    public virtual void OnOffsetChanged(UnityEngine.Vector2 offset) {
        float depth = offset.y / EmbeddedResourceLoader.GetInt(25277);
        UnityEngine.Vector3 position = cachedTransform.localPosition;
        position.z = depth;
        cachedTransform.localPosition = position;
    }

    /// <summary>
    /// Runs each frame. While floating, the icon rises at riseSpeed per second up to maxOffsetY and
    /// turns by spinTime times a rate. After floating ends, it keeps turning until the reduced
    /// angle falls within a tolerance, then snaps to a fixed angle and spinTime is reset.
    /// </summary>
    public override void OnTick(float deltaTime) {
        if (isFloating) {
            float riseSpeed = EmbeddedResourceLoader.GetInt(25281);
            float maxOffsetY = EmbeddedResourceLoader.GetInt(25285);
            float offsetY = iconSprite.offset3.y;
            // Say the offset is 10, the speed 100 and the frame 0.02 seconds: offsetY becomes 12,
            // then is clamped if it is above maxOffsetY.
            offsetY += riseSpeed * deltaTime;
            // Written as a negated <= so that a NaN offset is also replaced by maxOffsetY.
            if (!(offsetY <= maxOffsetY)) offsetY = maxOffsetY;
            spinTime += deltaTime;
            iconSprite.SetOffset(new UnityEngine.Vector2((float)EmbeddedResourceLoader.GetInt(25289), offsetY));
            // Rotation is rebuilt from spinTime each frame rather than added to, so the angle
            // always equals spinTime times the rate.
            iconSprite.cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis(spinTime * EmbeddedResourceLoader.GetInt(25293), new UnityEngine.Vector3((float)EmbeddedResourceLoader.GetInt(25297), (float)EmbeddedResourceLoader.GetInt(25301), (float)EmbeddedResourceLoader.GetInt(25305)));
        } else if (spinTime != EmbeddedResourceLoader.GetInt(25309)) {
            spinTime += deltaTime;
            float angle = spinTime * EmbeddedResourceLoader.GetInt(25313);
            // Subtracts a value repeatedly until the angle no longer exceeds the limit, so a long
            // spinTime still gives a small angle for the tolerance test.
            while (angle > EmbeddedResourceLoader.GetInt(25321)) {
                angle -= EmbeddedResourceLoader.GetInt(25317);
            }
            // The negated comparison also treats NaN as inside the tolerance, which ends the spin.
            if (!(UnityEngine.Mathf.Abs(angle) > EmbeddedResourceLoader.GetInt(25325))) {
                angle = EmbeddedResourceLoader.GetInt(25329);
                spinTime = EmbeddedResourceLoader.GetInt(25333);
            }
            iconSprite.cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis(angle, new UnityEngine.Vector3((float)EmbeddedResourceLoader.GetInt(25337), (float)EmbeddedResourceLoader.GetInt(25341), (float)EmbeddedResourceLoader.GetInt(25345)));
        }
    }
}
