/*
 * Drives a board event's presentation through its phases. Each public Routine method returns a Boo
 * generator that waits CreateStepSequence(0, GetEventDelay()) and then calls the matching OnEvent
 * handler, but only if eventData still references the step record captured before the wait. The
 * handlers set boardMaster flags (swap, skill, frozen, dragging), lay out or hide monsters that
 * are not ready, play music, and start network requests whose callbacks fill fields that were
 * cleared just before. The sprite helpers reuse pooled animatedSprites and effectSprites slots,
 * resetting clip, transform, alpha and effects on every spawn. OnEventResolve, OnEventChoice and
 * OnEventSelect branch on eventData.GetStepIndex() to drive tutorial text, board focus and mode
 * changes, with constants fetched by offset from Core.EmbeddedResourceLoader and
 * Core.SecondaryResourceLoader at the point of use.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

public partial class DFEventController : JObject
{
    /// <summary>
    /// Reuses pooled slot a of animatedSprites to play clip b with a random spin, placed relative
    /// to object d. Every visible property is reset here, so nothing from the slot's previous use
    /// carries over. Index a must lie within animatedSprites, and d must be non-null because its
    /// GetPosition is read.
    /// </summary>
    private void SpawnAnimatedSprite(int a, tk2dSpriteAnimation b, JObject d)
    {
        // Stopping first ends any clip still running on this slot before the new one starts from
        // the loaded frame.
        this.animatedSprites[a].Stop();
        // The clip name string is shared with SpawnAnimatedSpriteAt; the loop flag and the start
        // frame come from loaded ints.
        this.animatedSprites[a].PlayClipFromFrame(Core.SecondaryResourceLoader.ReadString(116061), b, Core.EmbeddedResourceLoader.ReadInt(72866) != 0, Core.EmbeddedResourceLoader.ReadInt(72870));
        // Random.value lies in [0, 1], so the angle runs from zero up to the loaded float and
        // differs on every spawn. The axis is a fixed vector built from three loaded ints.
        Quaternion quaternion = Quaternion.AngleAxis(UnityEngine.Random.value * Core.EmbeddedResourceLoader.ReadFloat(72874), new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(72878), (float)Core.EmbeddedResourceLoader.ReadInt(72882), (float)Core.EmbeddedResourceLoader.ReadInt(72886)));
        this.animatedSprites[a].cachedTransform.localRotation = quaternion;
        // The same rotation turns a fixed offset vector, so the sprite's displacement from d
        // follows its spin. Only the rotated x and y are used below.
        Vector3 vector = quaternion * new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(72890), (float)Core.EmbeddedResourceLoader.ReadInt(72894), (float)Core.EmbeddedResourceLoader.ReadInt(72898));
        // The rotated offset goes into the third and fourth components of the Vector4 added to d's
        // position. The first two components get fixed loaded values.
        this.animatedSprites[a].SetPosition(d.GetPosition() + new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(72902), (float)Core.EmbeddedResourceLoader.ReadInt(72906), vector.x, vector.y));
        Vector3 localPosition = this.animatedSprites[a].cachedTransform.localPosition;
        // Depth is overwritten after SetPosition, so this loaded z is the value left on the
        // transform, keeping the sprite on a fixed layer whatever d's position is.
        localPosition.z = (float)Core.EmbeddedResourceLoader.ReadInt(72910);
        this.animatedSprites[a].cachedTransform.localPosition = (localPosition);
        // Alpha and visibility are reset explicitly because an earlier use may have faded or
        // hidden this pooled slot.
        this.animatedSprites[a].SetAlpha((float)Core.EmbeddedResourceLoader.ReadInt(72914));
        this.animatedSprites[a].SetVisible(Core.EmbeddedResourceLoader.ReadInt(72918) != 0);
        // Clearing before adding stops effects from the slot's previous spawn from stacking with
        // the new scale tween.
        this.animatedSprites[a].ClearEffects();
        // The scale tween takes start and end scales plus a float duration from the loader. The
        // next float and flag go to AddEffectWithRepeat and control how it repeats.
        this.animatedSprites[a].AddEffectWithRepeat(new Core.ScaleTween((float)Core.EmbeddedResourceLoader.ReadInt(72922), (float)Core.EmbeddedResourceLoader.ReadInt(72926), Core.EmbeddedResourceLoader.ReadFloat(72930)), Core.EmbeddedResourceLoader.ReadFloat(72934), Core.EmbeddedResourceLoader.ReadInt(72938) != 0);
    }

    /// <summary>
    /// Same spawn as SpawnAnimatedSprite but anchored at a fixed point d instead of another object.
    /// It reads its own set of constants, so the two helpers can be tuned separately.
    /// </summary>
    private void SpawnAnimatedSpriteAt(int a, tk2dSpriteAnimation b, Vector2 d)
    {
        this.animatedSprites[a].Stop();
        this.animatedSprites[a].PlayClipFromFrame(Core.SecondaryResourceLoader.ReadString(116061), b, Core.EmbeddedResourceLoader.ReadInt(72942) != 0, Core.EmbeddedResourceLoader.ReadInt(72946));
        Quaternion quaternion = Quaternion.AngleAxis(UnityEngine.Random.value * Core.EmbeddedResourceLoader.ReadFloat(72950), new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(72954), (float)Core.EmbeddedResourceLoader.ReadInt(72958), (float)Core.EmbeddedResourceLoader.ReadInt(72962)));
        this.animatedSprites[a].cachedTransform.localRotation = quaternion;
        Vector3 vector = quaternion * new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(72966), (float)Core.EmbeddedResourceLoader.ReadInt(72970), (float)Core.EmbeddedResourceLoader.ReadInt(72974));
        // The anchor is a Vector4 with d.x and d.y in its third and fourth components, the same
        // components that carry the rotated offset in SpawnAnimatedSprite. The rotated offset is
        // then added component by component.
        this.animatedSprites[a].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(72978), (float)Core.EmbeddedResourceLoader.ReadInt(72982), d.x, d.y) + new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(72986), (float)Core.EmbeddedResourceLoader.ReadInt(72990), vector.x, vector.y));
        Vector3 localPosition = this.animatedSprites[a].cachedTransform.localPosition;
        // As in SpawnAnimatedSprite, depth is forced after positioning so it does not depend on d.
        localPosition.z = (float)Core.EmbeddedResourceLoader.ReadInt(72994);
        this.animatedSprites[a].cachedTransform.localPosition = (localPosition);
        this.animatedSprites[a].SetAlpha((float)Core.EmbeddedResourceLoader.ReadInt(72998));
        this.animatedSprites[a].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73002) != 0);
        // Existing effects are dropped first, so repeated spawns on one slot do not accumulate
        // tweens.
        this.animatedSprites[a].ClearEffects();
        this.animatedSprites[a].AddEffectWithRepeat(new Core.ScaleTween(Core.EmbeddedResourceLoader.ReadInt(73006), Core.EmbeddedResourceLoader.ReadInt(73010), Core.EmbeddedResourceLoader.ReadFloat(73014)), Core.EmbeddedResourceLoader.ReadFloat(73018), Core.EmbeddedResourceLoader.ReadInt(73022) != 0);
    }

    /// <summary>
    /// Builds the sprite layout for the current event: the action animation on one slot, then a run
    /// of effect-clip slots, each given clip, visibility, scale, position and depth in the same
    /// order. ResetSprites runs first so every slot starts cleared before this configuration is
    /// applied.
    /// </summary>
    private void SetupBoardSprites()
    {
        this.ResetSprites();
        // The music track is scheduled through a timed callback instead of being played at once.
        // It starts after the loaded delay while the rest of the setup carries on in this frame.
        this.StartCoroutine_Auto(this.CreateTimedCallbackRoutine(Core.EmbeddedResourceLoader.ReadFloat(73026), new CompilerGenerated.VoidCallback(this.PlayTrackThree)));
        string actionName = this.eventData.GetActionName();
        // The action name is stored in currentAnimationName so the offset lookup below uses
        // exactly the name the clip was started with.
        this.currentAnimationName = actionName;
        tk2dSpriteAnimation actionAnimation = Core.SpriteCache.GetInstance().GetAnimation(actionName);
        // The clip name is the action name joined with a suffix string. LookupSpriteOffset on the
        // next line builds the same joined name, so a change to the suffix in one place needs the
        // same change in the other.
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73030)].PlayClipFromFrame(RuntimeServices.op_Addition(actionName, Core.SecondaryResourceLoader.ReadString(116068)), actionAnimation, Core.EmbeddedResourceLoader.ReadInt(73034) != 0, Core.EmbeddedResourceLoader.ReadInt(73038));
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73042)].SetOffset(DFBoardCharacter.LookupSpriteOffset(RuntimeServices.op_Addition(this.currentAnimationName, Core.SecondaryResourceLoader.ReadString(116068)), (float)Core.EmbeddedResourceLoader.ReadInt(73046)));
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73050)].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73054) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73058)].SetScale(new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(73062), (float)Core.EmbeddedResourceLoader.ReadInt(73066), (float)Core.EmbeddedResourceLoader.ReadInt(73070)));
        // The action slot is given a fixed scale and position, none of which depend on the event
        // data; only its clip and offset follow the action name.
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73074)].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73078), (float)Core.EmbeddedResourceLoader.ReadInt(73082), (float)Core.EmbeddedResourceLoader.ReadInt(73086), (float)Core.EmbeddedResourceLoader.ReadInt(73090)));
        // Depth is set by reading a transform's local position, replacing only z with the loaded
        // float, and assigning the result back. The index read from and the index written to are
        // each fetched from the loader on their own.
        Vector3 localPosition = this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73098)].cachedTransform.localPosition;
        localPosition.z = Core.EmbeddedResourceLoader.ReadFloat(73094);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73102)].cachedTransform.localPosition = (localPosition);
        // effectSprites slots are positioned, scaled and shown alongside the animated slots, but
        // they get no clip here.
        this.effectSprites[Core.EmbeddedResourceLoader.ReadInt(73106)].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73110), (float)Core.EmbeddedResourceLoader.ReadInt(73114), (float)Core.EmbeddedResourceLoader.ReadInt(73118), (float)Core.EmbeddedResourceLoader.ReadInt(73122)));
        this.effectSprites[Core.EmbeddedResourceLoader.ReadInt(73126)].SetScale(new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(73130), (float)Core.EmbeddedResourceLoader.ReadInt(73134), (float)Core.EmbeddedResourceLoader.ReadInt(73138)));
        this.effectSprites[Core.EmbeddedResourceLoader.ReadInt(73142)].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73146) != 0);
        // The effect animation is fetched once and shared by every effect slot below; each slot
        // picks its own clip by name.
        tk2dSpriteAnimation effectAnimation = Core.SpriteCache.GetInstance().GetEffectAnimation();
        // Each block that follows repeats one pattern for a single slot: PlayClip with a named
        // clip from the shared effect animation, then visibility, scale and position, and finally
        // the z override written back through cachedTransform.
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73150)].PlayClip(Core.SecondaryResourceLoader.ReadString(115985), effectAnimation, Core.EmbeddedResourceLoader.ReadInt(73154) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73158)].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73162) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73166)].SetScale(new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(73170), (float)Core.EmbeddedResourceLoader.ReadInt(73174), (float)Core.EmbeddedResourceLoader.ReadInt(73178)));
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73182)].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73186), (float)Core.EmbeddedResourceLoader.ReadInt(73190), (float)Core.EmbeddedResourceLoader.ReadInt(73194), (float)Core.EmbeddedResourceLoader.ReadInt(73198)));
        localPosition = this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73206)].cachedTransform.localPosition; localPosition.z = Core.EmbeddedResourceLoader.ReadFloat(73202);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73210)].cachedTransform.localPosition = (localPosition);
        this.effectSprites[Core.EmbeddedResourceLoader.ReadInt(73214)].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73218), (float)Core.EmbeddedResourceLoader.ReadInt(73222), (float)Core.EmbeddedResourceLoader.ReadInt(73226), (float)Core.EmbeddedResourceLoader.ReadInt(73230)));
        this.effectSprites[Core.EmbeddedResourceLoader.ReadInt(73234)].SetScale(new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(73238), (float)Core.EmbeddedResourceLoader.ReadInt(73242), (float)Core.EmbeddedResourceLoader.ReadInt(73246)));
        this.effectSprites[Core.EmbeddedResourceLoader.ReadInt(73250)].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73254) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73258)].PlayClip(Core.SecondaryResourceLoader.ReadString(116014), effectAnimation, Core.EmbeddedResourceLoader.ReadInt(73262) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73266)].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73270) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73274)].SetScale(new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(73278), (float)Core.EmbeddedResourceLoader.ReadInt(73282), (float)Core.EmbeddedResourceLoader.ReadInt(73286)));
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73290)].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73294), (float)Core.EmbeddedResourceLoader.ReadInt(73298), (float)Core.EmbeddedResourceLoader.ReadInt(73302), (float)Core.EmbeddedResourceLoader.ReadInt(73306)));
        localPosition = this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73314)].cachedTransform.localPosition; localPosition.z = Core.EmbeddedResourceLoader.ReadFloat(73310);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73318)].cachedTransform.localPosition = (localPosition);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73322)].PlayClip(Core.SecondaryResourceLoader.ReadString(116027), effectAnimation, Core.EmbeddedResourceLoader.ReadInt(73326) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73330)].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73334) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73338)].SetScale(new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(73342), (float)Core.EmbeddedResourceLoader.ReadInt(73346), (float)Core.EmbeddedResourceLoader.ReadInt(73350)));
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73354)].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73358), (float)Core.EmbeddedResourceLoader.ReadInt(73362), (float)Core.EmbeddedResourceLoader.ReadInt(73366), (float)Core.EmbeddedResourceLoader.ReadInt(73370)));
        localPosition = this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73378)].cachedTransform.localPosition; localPosition.z = Core.EmbeddedResourceLoader.ReadFloat(73374);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73382)].cachedTransform.localPosition = (localPosition);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73386)].PlayClip(Core.SecondaryResourceLoader.ReadString(116036), effectAnimation, Core.EmbeddedResourceLoader.ReadInt(73390) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73394)].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73398) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73402)].SetScale(new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(73406), (float)Core.EmbeddedResourceLoader.ReadInt(73410), (float)Core.EmbeddedResourceLoader.ReadInt(73414)));
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73418)].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73422), (float)Core.EmbeddedResourceLoader.ReadInt(73426), (float)Core.EmbeddedResourceLoader.ReadInt(73430), (float)Core.EmbeddedResourceLoader.ReadInt(73434)));
        localPosition = this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73442)].cachedTransform.localPosition; localPosition.z = Core.EmbeddedResourceLoader.ReadFloat(73438);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73446)].cachedTransform.localPosition = (localPosition);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73450)].PlayClip(Core.SecondaryResourceLoader.ReadString(116043), effectAnimation, Core.EmbeddedResourceLoader.ReadInt(73454) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73458)].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73462) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73466)].SetScale(new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(73470), (float)Core.EmbeddedResourceLoader.ReadInt(73474), (float)Core.EmbeddedResourceLoader.ReadInt(73478)));
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73482)].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73486), (float)Core.EmbeddedResourceLoader.ReadInt(73490), (float)Core.EmbeddedResourceLoader.ReadInt(73494), (float)Core.EmbeddedResourceLoader.ReadInt(73498)));
        localPosition = this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73506)].cachedTransform.localPosition; localPosition.z = Core.EmbeddedResourceLoader.ReadFloat(73502);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73510)].cachedTransform.localPosition = (localPosition);
        // The same clip name string is played on this slot and on the next two, so those three
        // slots animate the same clip and differ only in placement and scale.
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73514)].PlayClip(Core.SecondaryResourceLoader.ReadString(116050), effectAnimation, Core.EmbeddedResourceLoader.ReadInt(73518) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73522)].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73526) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73530)].SetScale(new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(73534), (float)Core.EmbeddedResourceLoader.ReadInt(73538), (float)Core.EmbeddedResourceLoader.ReadInt(73542)));
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73546)].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73550), (float)Core.EmbeddedResourceLoader.ReadInt(73554), (float)Core.EmbeddedResourceLoader.ReadInt(73558), (float)Core.EmbeddedResourceLoader.ReadInt(73562)));
        localPosition = this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73570)].cachedTransform.localPosition; localPosition.z = Core.EmbeddedResourceLoader.ReadFloat(73566);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73574)].cachedTransform.localPosition = (localPosition);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73578)].PlayClip(Core.SecondaryResourceLoader.ReadString(116050), effectAnimation, Core.EmbeddedResourceLoader.ReadInt(73582) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73586)].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73590) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73594)].SetScale(new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(73598), (float)Core.EmbeddedResourceLoader.ReadInt(73602), (float)Core.EmbeddedResourceLoader.ReadInt(73606)));
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73610)].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73614), (float)Core.EmbeddedResourceLoader.ReadInt(73618), (float)Core.EmbeddedResourceLoader.ReadInt(73622), (float)Core.EmbeddedResourceLoader.ReadInt(73626)));
        localPosition = this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73634)].cachedTransform.localPosition; localPosition.z = Core.EmbeddedResourceLoader.ReadFloat(73630);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73638)].cachedTransform.localPosition = (localPosition);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73642)].PlayClip(Core.SecondaryResourceLoader.ReadString(116050), effectAnimation, Core.EmbeddedResourceLoader.ReadInt(73646) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73650)].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73654) != 0);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73658)].SetScale(new Vector3((float)Core.EmbeddedResourceLoader.ReadInt(73662), (float)Core.EmbeddedResourceLoader.ReadInt(73666), (float)Core.EmbeddedResourceLoader.ReadInt(73670)));
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73674)].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73678), (float)Core.EmbeddedResourceLoader.ReadInt(73682), (float)Core.EmbeddedResourceLoader.ReadInt(73686), (float)Core.EmbeddedResourceLoader.ReadInt(73690)));
        localPosition = this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73698)].cachedTransform.localPosition; localPosition.z = Core.EmbeddedResourceLoader.ReadFloat(73694);
        this.animatedSprites[Core.EmbeddedResourceLoader.ReadInt(73702)].cachedTransform.localPosition = (localPosition);
    }

    /// <summary>
    /// Each call builds a new generator, so two concurrent runs keep separate cursor state. The
    /// enumerator waits the event delay and processes the step only if eventData has not been
    /// replaced in the meantime.
    /// </summary>
    private IEnumerator BoardEventRoutine() => new BoardEventRoutineBody(this).GetEnumerator();

    /// <summary>
    /// Returns a fresh enumerator that checks eventRunning once per frame for up to five seconds
    /// and then starts the pending tutorial action.
    /// </summary>
    private IEnumerator ResultRoutine() => new ResultRoutineBody(this).GetEnumerator();

    /// <summary>
    /// Lays out the monsters when the event is entered. One monster at a fixed index gets a fixed
    /// position and visibility, and every monster whose IsReady() returns false is spread along the
    /// third position component. The track is scheduled first so its delay runs while the layout is
    /// applied.
    /// </summary>
    public virtual void OnEventEnter()
    {
        this.StartCoroutine_Auto(this.CreateTimedCallbackRoutine(Core.EmbeddedResourceLoader.ReadFloat(73706), new CompilerGenerated.VoidCallback(this.PlayTrackFour)));
        DFMonster[] array = this.boardMaster.GetMonsters();
        // The monster index comes from the loader, and the array must be long enough or this line
        // throws.
        DFMonster firstMonster = array[Core.EmbeddedResourceLoader.ReadInt(73710)];
        firstMonster.SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73714), (float)Core.EmbeddedResourceLoader.ReadInt(73718), (float)Core.EmbeddedResourceLoader.ReadInt(73722), (float)Core.EmbeddedResourceLoader.ReadInt(73726)));
        firstMonster.SetVisible(Core.EmbeddedResourceLoader.ReadInt(73730) != 0);
        // First pass: count starts at a loaded value and grows by a fixed step for each monster
        // whose IsReady() is false. Both passes skip ready monsters in the same way, so count
        // covers exactly the monsters the second pass places.
        int count = Core.EmbeddedResourceLoader.ReadInt(73734);
        int index = Core.EmbeddedResourceLoader.ReadInt(73738);
        // The start index and its increment both come from the loader, and the loop stops once
        // index reaches array.Length. With an empty array the loop body never runs and count keeps
        // its starting value.
        for (; index < array.Length; index += Core.EmbeddedResourceLoader.ReadInt(73746))
        {
            if (array[index].IsReady())
            {
                continue;
            }
            count += Core.EmbeddedResourceLoader.ReadInt(73742);
        }
        // slot numbers the placed monsters in order. It is reset here so the second pass numbers
        // them independently of the counting pass.
        int slot = Core.EmbeddedResourceLoader.ReadInt(73750);
        // spacing is read as an int and stored as a float, so the distance between neighbouring
        // slots is a whole number of units. The shift term below can still be fractional because
        // of its float divisor.
        float spacing = Core.EmbeddedResourceLoader.ReadInt(73754);
        index = Core.EmbeddedResourceLoader.ReadInt(73758);
        for (; index < array.Length; index += Core.EmbeddedResourceLoader.ReadInt(73790))
        {
            if (array[index].IsReady())
            {
                continue;
            }
            // The third component is slot * spacing minus (count − c) * spacing / f, where c and f
            // are loaded constants. The subtracted term is the same for every monster, so it
            // shifts the whole row, while the slot term spaces neighbours apart. Because the shift
            // grows with count, adding one more monster moves every existing position as well as
            // adding a new one.
            array[index].SetPosition(new Vector4((float)Core.EmbeddedResourceLoader.ReadInt(73762), (float)Core.EmbeddedResourceLoader.ReadInt(73766), (float)slot * spacing - (float)(count - Core.EmbeddedResourceLoader.ReadInt(73770)) * spacing / Core.EmbeddedResourceLoader.ReadFloat(73774), (float)Core.EmbeddedResourceLoader.ReadInt(73778)));
            array[index].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73782) != 0);
            // slot advances only for placed monsters, so ready monsters that are skipped leave no
            // gaps in the row.
            slot += Core.EmbeddedResourceLoader.ReadInt(73786);
        }
    }

    /// <summary>
    /// Returns a fresh enumerator per call. After the event delay it calls OnEventEnter, but only
    /// if eventData still holds the record captured before the wait.
    /// </summary>
    public virtual IEnumerator EnterRoutine() => new EnterRoutineBody(this).GetEnumerator();

    /// <summary>
    /// Starts the event music and sets whether tiles can be swapped. PlayRoutine calls it once its
    /// delay has passed.
    /// </summary>
    public virtual void OnEventPlay()
    {
        // OnEventBegin, OnEventConfirm and OnEventDismiss use the same music name string; the
        // track number, float and flag differ for each handler.
        DFAudioPlayer.GetInstance().PlayMusic(Core.SecondaryResourceLoader.ReadString(6357), Core.EmbeddedResourceLoader.ReadInt(73794), Core.EmbeddedResourceLoader.ReadFloat(73798), Core.EmbeddedResourceLoader.ReadInt(73802) != 0);
        this.boardMaster.SetCanSwap(Core.EmbeddedResourceLoader.ReadInt(73806) != 0);
    }

    /// <summary>
    /// Waits the event delay and then calls OnEventPlay if the step record has not changed.
    /// </summary>
    public virtual IEnumerator PlayRoutine() => new ApplyBoardEffectRoutine(this).GetEnumerator();

    /// <summary>
    /// Sets the monster at a loaded index looping, then sets visibility on every monster whose
    /// IsReady() is false.
    /// </summary>
    public virtual void OnEventHighlight()
    {
        DFMonster[] monsters = this.boardMaster.GetMonsters();
        // This monster is reached by index without the IsReady check that the loop applies, so it
        // is affected whatever its readiness.
        monsters[Core.EmbeddedResourceLoader.ReadInt(73810)].SetLooping();
        for (int i = Core.EmbeddedResourceLoader.ReadInt(73814); i < monsters.Length; i += Core.EmbeddedResourceLoader.ReadInt(73822))
        {
            if (monsters[i].IsReady())
            {
                continue;
            }
            // Ready monsters keep their current visibility; only monsters whose IsReady() is false
            // are changed.
            monsters[i].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73818) != 0);
        }
    }

    /// <summary>
    /// Waits the event delay and then calls OnEventHighlight if the step record has not changed.
    /// </summary>
    public virtual IEnumerator HighlightRoutine() => new HighlightRoutineBody(this).GetEnumerator();

    /// <summary>
    /// Puts the board into this phase's interaction state and requests data, whose result is
    /// delivered to SetPendingTarget.
    /// </summary>
    public virtual void OnEventBegin()
    {
        DFAudioPlayer.GetInstance().PlayMusic(Core.SecondaryResourceLoader.ReadString(6357), Core.EmbeddedResourceLoader.ReadInt(73826), Core.EmbeddedResourceLoader.ReadFloat(73830), Core.EmbeddedResourceLoader.ReadInt(73834) != 0);
        this.boardMaster.SetCanUseSkill(Core.EmbeddedResourceLoader.ReadInt(73838) != 0);
        // Dragging is set before the input handler is reset, so the handler starts clean under the
        // new dragging mode.
        this.boardMaster.GetController().SetDragging(Core.EmbeddedResourceLoader.ReadInt(73842) != 0);
        this.boardMaster.GetController().GetInputHandler().Reset();
        this.boardMaster.SetCanSwap(Core.EmbeddedResourceLoader.ReadInt(73846) != 0);
        // These four fields are cleared before the request is sent. A callback that arrives after
        // this point keeps its values; one that ran earlier would have them wiped.
        this.eventParameters = null;
        this.lastValue = null;
        this.parameterCount = Core.EmbeddedResourceLoader.ReadInt(73850);
        this.hasPendingTarget = (Core.EmbeddedResourceLoader.ReadInt(73854) != 0);
        // The request passes null, the shared DFNetwork.EXCEPTION_CB, and SetPendingTarget wrapped
        // as a CompilerGenerated.ErrorCallback. Its integer argument comes from the loader.
        DFNetwork.GetInstance().RequestUrlCoroutine(Core.SecondaryResourceLoader.ReadString(15790), Core.EmbeddedResourceLoader.ReadInt(73858), null, DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(this.SetPendingTarget));
    }

    /// <summary>
    /// Waits the event delay and then calls OnEventBegin if the step record has not changed. When
    /// the record was replaced, neither the state changes nor the network request happen.
    /// </summary>
    public virtual IEnumerator BeginRoutine() => new BeginRoutineBody(this).GetEnumerator();

    /// <summary>
    /// Sets visibility on every monster whose IsReady() is false, starting from a loaded index.
    /// Ready monsters are left as they are.
    /// </summary>
    public virtual void OnEventRefresh()
    {
        DFMonster[] monsters = this.boardMaster.GetMonsters();
        for (int j = Core.EmbeddedResourceLoader.ReadInt(73862); j < monsters.Length; j += Core.EmbeddedResourceLoader.ReadInt(73870))
        {
            if (monsters[j].IsReady())
            {
                continue;
            }
            monsters[j].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73866) != 0);
        }
    }

    /// <summary>
    /// Waits the event delay and then calls OnEventRefresh if the step record has not changed.
    /// </summary>
    public virtual IEnumerator RefreshRoutine() => new RefreshRoutineBody(this).GetEnumerator();

    /// <summary>
    /// Resumes the stored tutorial step when both the step record and its key exist; otherwise it
    /// clears the tutorial track and runs a named sequence. ResultRoutine calls it once the event
    /// stops running or five seconds have passed.
    /// </summary>
    private void StartPendingAction()
    {
        Core.StepRecord a = Core.PlayerProgress.GetInstance().GetPendingStep();
        string a2 = Core.PlayerProgress.GetInstance().GetPendingStepKey();
        // Both parts are required: a null record, or a null or empty key, falls through to the
        // restart branch.
        if (a != null && !string.IsNullOrEmpty(a2))
        {
            // The step runs as a coroutine started on this controller, so it shares the
            // controller's lifetime.
            this.StartCoroutine_Auto(this.boardMaster.GetController().GetTutorialRunner().RunStep(a, a2));
        }
        else
        {
            // The track is cleared before the sequence starts, so the sequence does not begin with
            // a track left over from the step that could not be resumed.
            Core.PlayerProgress.GetInstance().SetTutorialTrack(null);
            this.StartCoroutine_Auto(this.boardMaster.GetController().GetTutorialRunner().RunSequence(Core.SecondaryResourceLoader.ReadString(103514)));
        }
    }

    /// <summary>
    /// Waits the event delay and then calls OnEventConfirm if the step record has not changed.
    /// </summary>
    public virtual IEnumerator ConfirmRoutine() => new ConfirmRoutineBody(this).GetEnumerator();

    /// <summary>
    /// Sets the board up for confirmation. Music, skill use, swapping, freezing and dragging all
    /// come from loaded flags, and then the input handler is reset so no input begun under the old
    /// settings carries over.
    /// </summary>
    public virtual void OnEventConfirm()
    {
        DFAudioPlayer.GetInstance().PlayMusic(Core.SecondaryResourceLoader.ReadString(6357), Core.EmbeddedResourceLoader.ReadInt(73874), Core.EmbeddedResourceLoader.ReadFloat(73878), Core.EmbeddedResourceLoader.ReadInt(73882) != 0);
        this.boardMaster.SetCanUseSkill(Core.EmbeddedResourceLoader.ReadInt(73886) != 0);
        this.boardMaster.SetCanSwap(Core.EmbeddedResourceLoader.ReadInt(73890) != 0);
        this.boardMaster.SetIsFrozen(Core.EmbeddedResourceLoader.ReadInt(73894) != 0);
        this.boardMaster.GetController().SetDragging(Core.EmbeddedResourceLoader.ReadInt(73898) != 0);
        this.boardMaster.GetController().GetInputHandler().Reset();
    }

    /// <summary>
    /// Waits the event delay, calls OnEventFade if the step record has not changed, and calls
    /// ResetCharacters afterwards in either case.
    /// </summary>
    public virtual IEnumerator CancelRoutine() => new CancelRoutineBody(this).GetEnumerator();

    /// <summary>
    /// The same visibility pass as OnEventRefresh and OnEventClose, using its own loaded start
    /// index, step and flag.
    /// </summary>
    public virtual void OnEventFade()
    {
        DFMonster[] monsters = this.boardMaster.GetMonsters();
        for (int k = Core.EmbeddedResourceLoader.ReadInt(73902); k < monsters.Length; k += Core.EmbeddedResourceLoader.ReadInt(73910))
        {
            if (monsters[k].IsReady())
            {
                continue;
            }
            monsters[k].SetVisible(Core.EmbeddedResourceLoader.ReadInt(73906) != 0);
        }
    }

    /// <summary>
    /// Runs OnEventFade at once, fades the alive characters over 0.3 s, then hides them and
    /// restores full alpha. Unlike the other phase routines, it has no delay and no step-record
    /// check.
    /// </summary>
    public virtual IEnumerator FadeOutRoutine() => new FadeCharactersRoutine(this).GetEnumerator();

    /// <summary>
    /// Although it returns IEnumerator, this method does all its work during the call and returns
    /// either UnityRuntimeServices.EmptyEnumerator or null. A caller gets null only when a matched
    /// step finds IsBeforeTickLimit true for the tick id taken on entry. A step index that matches
    /// no branch returns the empty enumerator with no side effects.
    /// </summary>
    public virtual IEnumerator OnEventResolve()
    {
        // NextTickId is taken before any branch runs, so whichever branch is chosen tests the same
        // id in IsBeforeTickLimit.
        int tickId = this.NextTickId();
        int step = this.eventData.GetStepIndex();
        // The character and monster arrays are fetched once up front. The first two branches index
        // the characters array and the third walks the monsters array.
        DFBoardCharacter[] characters = this.boardMaster.GetAliveCharacters();
        DFMonster[] monsters = this.boardMaster.GetMonsters();
        IEnumerator result = UnityRuntimeServices.EmptyEnumerator;
        int i;
        // Step 0 and the two loaded step values each show one tutorial text line. The first two
        // also put one character into its idle animation and focus a board cell.
        if (step == 0)
        {
            characters[Core.EmbeddedResourceLoader.ReadInt(73914)].SetIdleAnimation();
            this.boardMaster.GetBoard().FocusCell(Core.EmbeddedResourceLoader.ReadInt(73918), new Vector2((float)Core.EmbeddedResourceLoader.ReadInt(73922), (float)Core.EmbeddedResourceLoader.ReadInt(73926)));
            // The array length comes from the loader and only the entry at the loaded index is
            // filled. Any other entries are still null when the array is passed to
            // PlayLayoutSequence.
            string[] lines = new string[Core.EmbeddedResourceLoader.ReadInt(73930)];
            lines[Core.EmbeddedResourceLoader.ReadInt(73934)] = Core.SecondaryResourceLoader.ReadString(116089);
            this.StartCoroutine_Auto(DFUITutorial.GetInstance().PlayLayoutSequence(lines, null, new Vector2((float)Core.EmbeddedResourceLoader.ReadInt(73938), (float)Core.EmbeddedResourceLoader.ReadInt(73942)), Core.EmbeddedResourceLoader.ReadInt(73946) != 0));
            // While the tick is before the limit the result becomes null; otherwise the empty
            // enumerator set above is returned.
            if (this.IsBeforeTickLimit(tickId))
            {
                result = null;
            }
        }
        else if (step == Core.EmbeddedResourceLoader.ReadInt(73950))
        {
            characters[Core.EmbeddedResourceLoader.ReadInt(73954)].SetIdleAnimation();
            this.boardMaster.GetBoard().FocusCell(Core.EmbeddedResourceLoader.ReadInt(73958), new Vector2((float)Core.EmbeddedResourceLoader.ReadInt(73962), (float)Core.EmbeddedResourceLoader.ReadInt(73966)));
            string[] lines = new string[Core.EmbeddedResourceLoader.ReadInt(73970)];
            lines[Core.EmbeddedResourceLoader.ReadInt(73974)] = Core.SecondaryResourceLoader.ReadString(116122);
            this.StartCoroutine_Auto(DFUITutorial.GetInstance().PlayLayoutSequence(lines, null, new Vector2((float)Core.EmbeddedResourceLoader.ReadInt(73978), (float)Core.EmbeddedResourceLoader.ReadInt(73982)), Core.EmbeddedResourceLoader.ReadInt(73986) != 0));
            if (this.IsBeforeTickLimit(tickId))
            {
                result = null;
            }
        }
        else if (step == Core.EmbeddedResourceLoader.ReadInt(73990))
        {
            // In this step, each monster whose IsReady() is false plays its alert; ready monsters
            // are skipped.
            for (i = Core.EmbeddedResourceLoader.ReadInt(73994); i < monsters.Length; i += Core.EmbeddedResourceLoader.ReadInt(73998))
            {
                if (monsters[i].IsReady())
                {
                    continue;
                }
                monsters[i].PlayAlert();
            }
            string[] lines = new string[Core.EmbeddedResourceLoader.ReadInt(74002)];
            lines[Core.EmbeddedResourceLoader.ReadInt(74006)] = Core.SecondaryResourceLoader.ReadString(116155);
            this.StartCoroutine_Auto(DFUITutorial.GetInstance().PlayLayoutSequence(lines, null, new Vector2((float)Core.EmbeddedResourceLoader.ReadInt(74010), (float)Core.EmbeddedResourceLoader.ReadInt(74014)), Core.EmbeddedResourceLoader.ReadInt(74018) != 0));
            // Here the tick check also changes what happens. Before the limit the method returns
            // null without focusing; after it, the method focuses a cell and schedules
            // ShowPendingPrompt after a loaded delay.
            if (this.IsBeforeTickLimit(tickId))
            {
                result = null;
            }
            else
            {
                this.boardMaster.GetBoard().FocusCell(Core.EmbeddedResourceLoader.ReadInt(74022), new Vector2((float)Core.EmbeddedResourceLoader.ReadInt(74026), (float)Core.EmbeddedResourceLoader.ReadInt(74030)));
                this.StartCoroutine_Auto(this.CreateTimedCallbackRoutine(Core.EmbeddedResourceLoader.ReadFloat(74034), new CompilerGenerated.VoidCallback(this.ShowPendingPrompt)));
            }
        }

        return result;
    }

    /// <summary>
    /// Handles the player's choice in the matching step by setting the board mode to one of two
    /// loaded values. When a equals the loaded option the first mode is used, and any other value
    /// gives the second. The overlay is hidden in every case, including every other step.
    /// </summary>
    public virtual void OnEventChoice(int a)
    {
        if (this.eventData.GetStepIndex() == Core.EmbeddedResourceLoader.ReadInt(74038))
        {
            if (a == Core.EmbeddedResourceLoader.ReadInt(74042))
            {
                this.boardMaster.GetBoard().SetMode(Core.EmbeddedResourceLoader.ReadInt(74046));
            }
            else
            {
                this.boardMaster.GetBoard().SetMode(Core.EmbeddedResourceLoader.ReadInt(74050));
            }

            DFOverlay.GetInstance().Hide();
        }
        else
        {
            DFOverlay.GetInstance().Hide();
        }
    }

    /// <summary>
    /// Counterpart of OnEventBegin for the dismiss phase. It sets the same state from its own
    /// flags, but clears the pendingLoad fields and hasChanged, and sends the result of a different
    /// request to SetSecondaryTarget.
    /// </summary>
    public virtual void OnEventDismiss()
    {
        DFAudioPlayer.GetInstance().PlayMusic(Core.SecondaryResourceLoader.ReadString(6357), Core.EmbeddedResourceLoader.ReadInt(74054), Core.EmbeddedResourceLoader.ReadFloat(74058), Core.EmbeddedResourceLoader.ReadInt(74062) != 0);
        this.boardMaster.SetCanUseSkill(Core.EmbeddedResourceLoader.ReadInt(74066) != 0);
        this.boardMaster.SetCanSwap(Core.EmbeddedResourceLoader.ReadInt(74070) != 0);
        this.boardMaster.SetIsFrozen(Core.EmbeddedResourceLoader.ReadInt(74074) != 0);
        this.boardMaster.GetController().SetDragging(Core.EmbeddedResourceLoader.ReadInt(74078) != 0);
        this.boardMaster.GetController().GetInputHandler().Reset();
        // These fields are cleared before the request is made, so a callback that lands after this
        // point keeps its values.
        this.pendingLoadArgs = null;
        this.pendingLoadResult = null;
        this.pendingLoadCount = Core.EmbeddedResourceLoader.ReadInt(74082);
        this.hasChanged = (Core.EmbeddedResourceLoader.ReadInt(74086) != 0);
        DFNetwork.GetInstance().RequestUrlCoroutine(Core.SecondaryResourceLoader.ReadString(11008), Core.EmbeddedResourceLoader.ReadInt(74090), null, DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(this.SetSecondaryTarget));
    }

    /// <summary>
    /// Starts the field fade at once, waits the event delay, and calls OnEventDismiss only if the
    /// step record has not changed. The fade is reset at the end in either case.
    /// </summary>
    public virtual IEnumerator DismissRoutine() => new DimBoardRoutine(this).GetEnumerator();

    /// <summary>
    /// The same visibility pass over monsters whose IsReady() is false, using its own loaded
    /// constants.
    /// </summary>
    public virtual void OnEventClose()
    {
        DFMonster[] monsters = this.boardMaster.GetMonsters();
        for (int l = Core.EmbeddedResourceLoader.ReadInt(74094); l < monsters.Length; l += Core.EmbeddedResourceLoader.ReadInt(74102))
        {
            if (monsters[l].IsReady())
            {
                continue;
            }
            monsters[l].SetVisible(Core.EmbeddedResourceLoader.ReadInt(74098) != 0);
        }
    }

    /// <summary>
    /// Waits the event delay and calls OnEventClose if the step record has not changed. It then
    /// always runs RunCleanupEvent to completion before finishing.
    /// </summary>
    public virtual IEnumerator CloseRoutine() => new CloseRoutineBody(this).GetEnumerator();

    /// <summary>
    /// Shrinks the ready seal from the item manager to zero over half a second and then hides it.
    /// If there is no ready seal, it finishes at once.
    /// </summary>
    public virtual IEnumerator ReleaseRoutine() => new AnimateSealRoutine(this).GetEnumerator();

    /// <summary>
    /// Resets controller state and monster visibility, waits 0.3 s, then resets the board and
    /// returns it to mode 0.
    /// </summary>
    private IEnumerator SpriteResetRoutine() => new RestoreBoardRoutine(this).GetEnumerator();

    /// <summary>
    /// Acts only in the step that matches the loaded index; every other step returns at once. A
    /// value of a that matches neither loaded option does nothing.
    /// </summary>
    public virtual void OnEventSelect(int a)
    {
        if (this.eventData.GetStepIndex() != Core.EmbeddedResourceLoader.ReadInt(74106))
        {
            return;
        }
        // The first option sets cooldown, board mode and HUD, then starts SpriteResetRoutine. That
        // routine resets the board after 0.3 s and puts it into mode 0, so the mode set here lasts
        // only until the reset runs.
        if (a == Core.EmbeddedResourceLoader.ReadInt(74110))
        {
            this.boardMaster.SetCooldown(Core.EmbeddedResourceLoader.ReadInt(74114));
            this.boardMaster.GetBoard().SetMode(Core.EmbeddedResourceLoader.ReadInt(74118));
            this.boardMaster.SetShowHud(Core.EmbeddedResourceLoader.ReadInt(74122) != 0);
            this.StartCoroutine_Auto(this.SpriteResetRoutine());
        }
        else if (a == Core.EmbeddedResourceLoader.ReadInt(74126))
        {
            // The second option writes a loaded health value into one monster's data, then sets
            // cooldown and HUD without changing the board mode.
            DFMonster[] array = this.boardMaster.GetMonsters();
            array[Core.EmbeddedResourceLoader.ReadInt(74130)].GetMonsterData().SetHealth((float)Core.EmbeddedResourceLoader.ReadInt(74134));
            this.boardMaster.SetCooldown(Core.EmbeddedResourceLoader.ReadInt(74138));
            this.boardMaster.SetShowHud(Core.EmbeddedResourceLoader.ReadInt(74142) != 0);
        }
    }
    /// <summary>
    /// Generator behind BoardEventRoutine. It holds only the controller, so each GetEnumerator call
    /// starts a fresh run.
    /// </summary>
    [System.Serializable]
    internal sealed class BoardEventRoutineBody : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public BoardEventRoutineBody(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            // Each call creates a new enumerator, so enumerating the generator again starts from
            // the top with a new cursor.
            return new BoardEventRoutineBodyEnumerator(C);
        }

        [System.Serializable]
        internal sealed class BoardEventRoutineBodyEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Captured before the first wait so later code can tell whether eventData was replaced
            /// while waiting. The comparison is by reference, not by content.
            /// </summary>
            internal Core.StepRecord cursor;
            internal DFEventController C;

            public BoardEventRoutineBodyEnumerator(DFEventController controller)
            {
                C = controller;
            }

            /// <summary>
            /// Runs as a resumable state machine. States 2 and 3 are the points after each wait,
            /// state 1 means finished and returns false, and any other state starts from the top.
            /// Yield stores the next state and hands Unity the started coroutine to wait on.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 1: return false;
                }
                cursor = C.eventData;
                // Waits for the delay coroutine to finish before continuing at resume2.
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, C.GetEventDelay())));
            resume2:
                if (cursor != C.eventData) return YieldDefault(1);
                C.ProcessEventStep();
                // The second wait lasts the event duration, keeping this routine alive until the
                // step has had its full time, so a caller waiting on it sees the whole step.
                return Yield(3, C.StartCoroutine_Auto(C.CreateStepSequence(0, C.GetEventDuration())));
            resume3:
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind ResultRoutine; each GetEnumerator call starts a new five-second wait.
    /// </summary>
    [System.Serializable]
    internal sealed class ResultRoutineBody : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public ResultRoutineBody(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new ResultRoutineBodyEnumerator(C);
        }

        [System.Serializable]
        internal sealed class ResultRoutineBodyEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            /// <summary>
            /// An absolute Time.time deadline. It is set only on the first pass, so resuming at
            /// state 2 does not push it back.
            /// </summary>
            internal float timeout;
            internal DFEventController C;

            public ResultRoutineBodyEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // The deadline is five seconds from now. A routine started at Time.time 12.0 stops
                // waiting at 17.0, even if eventRunning is still true.
                timeout = Time.time + 5f;
            resume2:
                if (C.eventRunning && Time.time < timeout) return YieldDefault(2);
                C.StartPendingAction();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind EnterRoutine, using the same delay-then-check pattern as the other phase
    /// routines.
    /// </summary>
    [System.Serializable]
    internal sealed class EnterRoutineBody : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public EnterRoutineBody(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new EnterRoutineBodyEnumerator(C);
        }

        [System.Serializable]
        internal sealed class EnterRoutineBodyEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal Core.StepRecord cursor;
            internal DFEventController C;

            public EnterRoutineBodyEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                cursor = C.eventData;
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, C.GetEventDelay())));
            resume2:
                if (cursor == C.eventData) C.OnEventEnter();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind PlayRoutine; it waits the event delay before OnEventPlay.
    /// </summary>
    [System.Serializable]
    internal sealed class ApplyBoardEffectRoutine : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public ApplyBoardEffectRoutine(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new ApplyBoardEffectRoutineEnumerator(C);
        }

        [System.Serializable]
        internal sealed class ApplyBoardEffectRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal Core.StepRecord cursor;
            internal DFEventController C;

            public ApplyBoardEffectRoutineEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                cursor = C.eventData;
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, C.GetEventDelay())));
            resume2:
                if (cursor == C.eventData) C.OnEventPlay();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind HighlightRoutine.
    /// </summary>
    [System.Serializable]
    internal sealed class HighlightRoutineBody : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public HighlightRoutineBody(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new HighlightRoutineBodyEnumerator(C);
        }

        [System.Serializable]
        internal sealed class HighlightRoutineBodyEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal Core.StepRecord cursor;
            internal DFEventController C;

            public HighlightRoutineBodyEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                cursor = C.eventData;
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, C.GetEventDelay())));
            resume2:
                if (cursor == C.eventData) C.OnEventHighlight();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind BeginRoutine.
    /// </summary>
    [System.Serializable]
    internal sealed class BeginRoutineBody : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public BeginRoutineBody(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new BeginRoutineBodyEnumerator(C);
        }

        [System.Serializable]
        internal sealed class BeginRoutineBodyEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal Core.StepRecord cursor;
            internal DFEventController C;

            public BeginRoutineBodyEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                cursor = C.eventData;
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, C.GetEventDelay())));
            resume2:
                if (cursor == C.eventData) C.OnEventBegin();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind RefreshRoutine.
    /// </summary>
    [System.Serializable]
    internal sealed class RefreshRoutineBody : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public RefreshRoutineBody(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new RefreshRoutineBodyEnumerator(C);
        }

        [System.Serializable]
        internal sealed class RefreshRoutineBodyEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal Core.StepRecord cursor;
            internal DFEventController C;

            public RefreshRoutineBodyEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                cursor = C.eventData;
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, C.GetEventDelay())));
            resume2:
                if (cursor == C.eventData) C.OnEventRefresh();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind ConfirmRoutine.
    /// </summary>
    [System.Serializable]
    internal sealed class ConfirmRoutineBody : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public ConfirmRoutineBody(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new ConfirmRoutineBodyEnumerator(C);
        }

        [System.Serializable]
        internal sealed class ConfirmRoutineBodyEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal Core.StepRecord cursor;
            internal DFEventController C;

            public ConfirmRoutineBodyEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                cursor = C.eventData;
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, C.GetEventDelay())));
            resume2:
                if (cursor == C.eventData) C.OnEventConfirm();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind CancelRoutine.
    /// </summary>
    [System.Serializable]
    internal sealed class CancelRoutineBody : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public CancelRoutineBody(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new CancelRoutineBodyEnumerator(C);
        }

        [System.Serializable]
        internal sealed class CancelRoutineBodyEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal Core.StepRecord cursor;
            internal DFEventController C;

            public CancelRoutineBodyEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                cursor = C.eventData;
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, C.GetEventDelay())));
            resume2:
                if (cursor == C.eventData) C.OnEventFade();
                // ResetCharacters runs whether or not the step changed, so characters are restored
                // even when OnEventFade was skipped.
                C.ResetCharacters();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind FadeOutRoutine.
    /// </summary>
    [System.Serializable]
    internal sealed class FadeCharactersRoutine : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public FadeCharactersRoutine(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new FadeCharactersRoutineEnumerator(C);
        }

        [System.Serializable]
        internal sealed class FadeCharactersRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Stored in a field so the characters faded before the wait are the same ones hidden
            /// after it, even if the set of alive characters changes in the meantime.
            /// </summary>
            internal DFBoardCharacter[] characters;
            internal DFEventController C;

            public FadeCharactersRoutineEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // OnEventFade runs before the characters are fetched, so its monster visibility
                // changes are already applied when the fade begins.
                C.OnEventFade();
                characters = C.boardMaster.GetAliveCharacters();
                // Each alive character starts a 0.3 s fade, and the wait below uses the same 0.3
                // s, so the characters are hidden as their fades end.
                for (int i = 0; i < characters.Length; i++) characters[i].FadeOut(0.3f);
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.3f)));
            resume2:
                for (int i = 0; i < characters.Length; i++)
                {
                    // Each character is hidden first and then has its alpha set back to 1, so the
                    // restored opacity never shows and a later SetVisible(true) brings it back
                    // fully opaque.
                    characters[i].SetVisible(false);
                    characters[i].SetAlpha(1f);
                }
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind DismissRoutine.
    /// </summary>
    [System.Serializable]
    internal sealed class DimBoardRoutine : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public DimBoardRoutine(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new DimBoardRoutineEnumerator(C);
        }

        [System.Serializable]
        internal sealed class DimBoardRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal Core.StepRecord cursor;
            internal DFEventController C;

            public DimBoardRoutineEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                cursor = C.eventData;
                // The fade starts before the delay, so the field is dimming while the routine
                // waits.
                C.boardMaster.GetField().BeginFade();
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, C.GetEventDelay())));
            resume2:
                if (cursor == C.eventData) C.OnEventDismiss();
                // ResetFade runs on both paths, so the field is never left mid-fade, even when
                // OnEventDismiss is skipped.
                C.boardMaster.GetField().ResetFade();
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind CloseRoutine.
    /// </summary>
    [System.Serializable]
    internal sealed class CloseRoutineBody : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public CloseRoutineBody(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new CloseRoutineBodyEnumerator(C);
        }

        [System.Serializable]
        internal sealed class CloseRoutineBodyEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal Core.StepRecord cursor;
            internal DFEventController C;

            public CloseRoutineBodyEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 1: return false;
                }
                cursor = C.eventData;
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, C.GetEventDelay())));
            resume2:
                if (cursor == C.eventData) C.OnEventClose();
                // Cleanup is started and awaited on both paths, so the routine finishes only after
                // RunCleanupEvent has completed.
                return Yield(3, C.StartCoroutine_Auto(C.RunCleanupEvent()));
            resume3:
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind ReleaseRoutine.
    /// </summary>
    [System.Serializable]
    internal sealed class AnimateSealRoutine : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public AnimateSealRoutine(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new AnimateSealRoutineEnumerator(C);
        }

        [System.Serializable]
        internal sealed class AnimateSealRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Kept in a field so the resumed step hides the same seal it animated.
            /// </summary>
            internal DFMonsterSeal seal;
            internal DFEventController C;

            public AnimateSealRoutineEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                seal = C.boardMaster.GetItemManager().FindReadySeal();
                // With no ready seal there is nothing to animate, and the routine ends without
                // waiting.
                if (seal == null) return YieldDefault(1);
                ((JObject)seal).SetVisible(true);
                ((JObject)seal).ClearEffects();
                ((JObject)seal).AddEffect(new Core.ScaleTween(1f, 0f, 0.5f));
                // The scale tween runs from 1 to 0 over 0.5 s and the wait is also 0.5 s, so the
                // seal is hidden just as it reaches zero scale. Its alpha is then set back to 1,
                // so the seal is opaque the next time it is shown.
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.5f)));
            resume2:
                ((JObject)seal).SetVisible(false);
                ((JObject)seal).SetAlpha(1f);
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Generator behind SpriteResetRoutine.
    /// </summary>
    [System.Serializable]
    internal sealed class RestoreBoardRoutine : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal DFEventController C;

        public RestoreBoardRoutine(DFEventController controller)
        {
            C = controller;
        }

        public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
        {
            return new RestoreBoardRoutineEnumerator(C);
        }

        [System.Serializable]
        internal sealed class RestoreBoardRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal DFEventController C;

            public RestoreBoardRoutineEnumerator(DFEventController controller)
            {
                C = controller;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // ResetState and UpdateMonsterVisibility run at once. The board reset waits 0.3 s,
                // so these changes are in place before it runs.
                C.ResetState();
                C.UpdateMonsterVisibility();
                return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.3f)));
            resume2:
                C.boardMaster.ResetBoard(true);
                // Mode 0 is set after ResetBoard, so the board always ends this routine in mode 0,
                // whatever mode OnEventSelect chose.
                C.boardMaster.GetBoard().SetMode(0);
                return YieldDefault(1);
            }
        }
    }
}
