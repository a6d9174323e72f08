/*
 * Draws a hero portrait button from a base frame_ sprite and optional overlays: circle, gender,
 * star cover, star lock, disable cover, a background panel, a sliced frame with top and bottom
 * bars, and an animated sprite. OnInitialize finds the children by name. Callers set the
 * frame_disable_, merged_ and no_cover_ flags first, then call a SetPortrait overload. Every
 * overload reapplies the scale layout and ends in SetContent, which picks sprites and visibility
 * from an outline and four numbers. RefreshVisuals restores the default look when there is no
 * data.
 */
using System;
using Core;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DFHeroPortrait : DFButton2
{
    public DFHeroPortrait()
    {
        // The starting scale comes from a bxn value; every SetPortraitScale call overwrites it.
        portrait_scale_ = EmbeddedResourceLoader.bxn(120334);
    }

    /// <summary>
    /// Base initialization runs first, then the children are found by bxs names. Any of them may be
    /// absent, which is why later code checks most of them for null.
    /// </summary>
    public override void OnInitialize()
    {
        base.OnInitialize();

        frame_ = (JSprite) FindChild(SecondaryResourceLoader.bxs(1820));
        circle_frame_ = (JSprite) FindChild(SecondaryResourceLoader.bxs(154717));
        gender_frame_ = (JSprite) FindChild(SecondaryResourceLoader.bxs(97042));
        star_cover_frame_ = (JSprite) FindChild(SecondaryResourceLoader.bxs(154728));
        star_lock_frame_ = (JSprite) FindChild(SecondaryResourceLoader.bxs(17506));
        disable_cover_frame_ = (JSprite) FindChild(SecondaryResourceLoader.bxs(100997));
        level_ = (JText) FindChild(SecondaryResourceLoader.bxs(154745));
        frame_bg_ = (JSlicedSprite) FindChild(SecondaryResourceLoader.bxs(154762));
        gorgeous_frame_ = (JSlicedSprite) FindChild(SecondaryResourceLoader.bxs(154775));

        // The two bar sprites are searched only under gorgeous_frame_, so they stay null when that
        // frame is missing.
        if (gorgeous_frame_ != null)
        {
            gorgeous_frame_bg_top_ = (JSlicedSprite) gorgeous_frame_.FindChild(SecondaryResourceLoader.bxs(7860));
            gorgeous_frame_bg_bottom_ = (JSlicedSprite) gorgeous_frame_.FindChild(SecondaryResourceLoader.bxs(154806));
        }

        anim_frame_sprite_ = (JAnimatedSprite) FindChild(SecondaryResourceLoader.bxs(150203));
    }

    /// <summary>
    /// Default look for a missing step or outline. It reapplies the current scale, sets frame_ to a
    /// fixed sprite from the SpriteCache source, and sets each overlay's visibility from a bxn
    /// value, where any nonzero value means visible.
    /// </summary>
    public virtual void RefreshVisuals()
    {
        SetPortraitScale(portrait_scale_);

        frame_.SetSprite4(SpriteCache.pub().__n8f11b05da785e43e713d0377(), SecondaryResourceLoader.bxs(154819));

        if (circle_frame_ != null)
            circle_frame_.SetVisible(EmbeddedResourceLoader.bxn(119802) != 0);
        if (level_ != null)
            level_.SetVisible(EmbeddedResourceLoader.bxn(119806) != 0);
        if (gender_frame_ != null)
            gender_frame_.SetVisible(EmbeddedResourceLoader.bxn(119822) != 0);
        if (star_cover_frame_ != null)
            star_cover_frame_.SetVisible(EmbeddedResourceLoader.bxn(119810) != 0);

        if (star_lock_frame_ != null)
            star_lock_frame_.SetVisible(EmbeddedResourceLoader.bxn(119814) != 0);
        if (disable_cover_frame_ != null)
            disable_cover_frame_.SetVisible(EmbeddedResourceLoader.bxn(119818) != 0);

        if (frame_bg_ != null)
            frame_bg_.SetVisible(EmbeddedResourceLoader.bxn(119830) != 0);

        if (gorgeous_frame_ != null)
            gorgeous_frame_.SetVisible(EmbeddedResourceLoader.bxn(119826) != 0);

        if (anim_frame_sprite_ != null) anim_frame_sprite_.SetVisible(EmbeddedResourceLoader.bxn(119834) != 0);
    }

    /// <summary>
    /// Marker that DFHeroPanel uses for multi-edit selection. The sprite is reset to a fixed name
    /// on every call, then its visibility follows the argument. It does nothing if star_lock_frame_
    /// is missing.
    /// </summary>
    public virtual void SetFrameEnabled(bool visible)
    {
        if (star_lock_frame_ != null)
        {
            star_lock_frame_.SetSprite5(SecondaryResourceLoader.bxs(154834));
            star_lock_frame_.SetVisible(visible);
        }
    }

    public virtual void SetPanelEnabled(bool visible)
    {
        if (frame_bg_ != null)
        {
            frame_bg_.SetVisible(visible);
        }
    }

    /// <summary>
    /// Sizes the two bars inside gorgeous_frame_ from two inputs. Each input is clamped to bxn
    /// bounds, and the bar children are used without null checks, so gorgeous_frame_ needs both of
    /// them. A bar is resized and shown only when its input is above a bxn threshold, with its
    /// length raised to a bxn minimum; otherwise it takes a different visibility flag.
    /// </summary>
    public virtual void SetStarLevelValue(float x, float y)
    {
        if (gorgeous_frame_ == null) return;

        gorgeous_frame_.SetVisible(EmbeddedResourceLoader.bxn(119838) != 0);

        var width = gorgeous_frame_.__n7eddc22b5fb2e3edcb7fbd4f().x;

        if (x > EmbeddedResourceLoader.bxn(119842)) x = EmbeddedResourceLoader.bxn(119846);
        if (y > EmbeddedResourceLoader.bxn(119850)) y = EmbeddedResourceLoader.bxn(119854);
        if (x < EmbeddedResourceLoader.bxn(119858)) x = EmbeddedResourceLoader.bxn(119862);
        if (y < EmbeddedResourceLoader.bxn(119866)) y = EmbeddedResourceLoader.bxn(119870);

        // Bar length is the frame width minus the bar's own z position times a bxn factor,
        // multiplied by the clamped input.
        float xx = (width - gorgeous_frame_bg_top_.GetPosition().z * EmbeddedResourceLoader.bxn(119874)) * x;
        float yy = (width - gorgeous_frame_bg_bottom_.GetPosition().z * EmbeddedResourceLoader.bxn(119878)) * y;

        float min_xx = EmbeddedResourceLoader.bxn(119882);
        float min_yy = EmbeddedResourceLoader.bxn(119886);

        if (x > EmbeddedResourceLoader.bxn(119890))
        {
            if (xx < min_xx) xx = min_xx;
            var top_size = gorgeous_frame_bg_top_.GetSize();
            // Only x and z of the size are rewritten; the bar keeps its other two size components.
            top_size.x = EmbeddedResourceLoader.bxn(119894);
            top_size.z = xx;
            gorgeous_frame_bg_top_.SetSize(top_size);
            gorgeous_frame_bg_top_.SetVisible(EmbeddedResourceLoader.bxn(119898) != 0);
        }
        else
        {
            gorgeous_frame_bg_top_.SetVisible(EmbeddedResourceLoader.bxn(119902) != 0);
        }

        if (y > EmbeddedResourceLoader.bxn(119906))
        {
            if (yy < min_yy) yy = min_yy;
            var bottom_size = gorgeous_frame_bg_bottom_.GetSize();
            bottom_size.x = EmbeddedResourceLoader.bxn(119910);
            bottom_size.z = yy;
            gorgeous_frame_bg_bottom_.SetSize(bottom_size);
            gorgeous_frame_bg_bottom_.SetVisible(EmbeddedResourceLoader.bxn(119914) != 0);
        }
        else
        {
            gorgeous_frame_bg_bottom_.SetVisible(EmbeddedResourceLoader.bxn(119918) != 0);
        }
    }

    /// <summary>
    /// Toggles only disable_cover_frame_. frame_bg_ is handled separately by SetPanelEnabled.
    /// </summary>
    public virtual void SetBackgroundEnabled(bool visible)
    {
        if (disable_cover_frame_ != null) disable_cover_frame_.SetVisible(visible);
    }

    /// <summary>
    /// Shows the placeholder outline that SetContent handles specially, with the given role level
    /// and bxn values for the other three numbers.
    /// </summary>
    public virtual void SetFaceIndex(int role_level)
    {
        SetPortraitScale(portrait_scale_);

        SetContent(SecondaryResourceLoader.bxs(116789), role_level, EmbeddedResourceLoader.bxn(119922),
            EmbeddedResourceLoader.bxn(119926), EmbeddedResourceLoader.bxn(119930));
    }

    /// <summary>
    /// Calls RefreshVisuals, so it overwrites the frame sprite and overlay visibility set by an
    /// earlier SetPortrait. True then swaps frame_ to a second fixed sprite.
    /// </summary>
    public virtual void SetHighlighted(bool isMaleAndViewPlayer)
    {
        RefreshVisuals();

        if (isMaleAndViewPlayer)
        {
            frame_.SetSprite4(SpriteCache.pub().__n8f11b05da785e43e713d0377(), SecondaryResourceLoader.bxs(154867));
        }
    }

    /// <summary>
    /// Every SetPortrait path ends here. For the frame: the placeholder outline gets a fixed
    /// fallback sprite. Any other outline without both a data entry and a sprite source gets the
    /// default sprite. Otherwise the entry's sprite is used, falling back to the fixed sprite if
    /// the source has no sprite by that name. The remaining children are then set from the four
    /// numbers against bxn thresholds.
    /// </summary>
    private void SetContent(string outline, int rolelevel, int exp, int killpoint,
        int upgrade_timestamp)
    {
        var iNpcData = DataManager.fej().__nab897fbdedfa502b2d839b6a(outline);
        var res = SpriteCache.pub().__ne1f45a611e007e297bc0ed3e();
        var hasData = res != null && iNpcData != null;
        if (!hasData && outline != SecondaryResourceLoader.bxs(116789))
        {
            frame_.SetSprite4(SpriteCache.pub().__n8f11b05da785e43e713d0377(), SecondaryResourceLoader.bxs(154819));
        }
        else if (outline == SecondaryResourceLoader.bxs(116789))
        {
            frame_.SetSprite4(SpriteCache.pub().__n8f11b05da785e43e713d0377(), SecondaryResourceLoader.bxs(154902));
        }
        else
        {
            frame_.SetSprite4(res, iNpcData.__n79c2a5503350b435a0038d95());
            if (!frame_.HasSpriteNamed(iNpcData.__n79c2a5503350b435a0038d95()))
            {
                frame_.SetSprite4(SpriteCache.pub().__n8f11b05da785e43e713d0377(), SecondaryResourceLoader.bxs(154902));
            }
        }

        if (gender_frame_ != null)
        {
            // Hidden when merged_ is set or there is no data. Otherwise the kind picks one of two
            // fixed sprites, or a bxs prefix joined with the kind.
            if (!merged_ && iNpcData != null)
            {
                var kind = iNpcData.__ndbc1b4c900ffe48d575b5da5();
                if (kind == SecondaryResourceLoader.bxs(11021))
                    gender_frame_.SetSprite5(SecondaryResourceLoader.bxs(154945));
                else if (kind == SecondaryResourceLoader.bxs(11080))
                    gender_frame_.SetSprite5(SecondaryResourceLoader.bxs(114505));
                else
                    gender_frame_.SetSprite5(SecondaryResourceLoader.bxs(96446) + kind);
                gender_frame_.SetVisible(EmbeddedResourceLoader.bxn(119934) != 0);
            }
            else
            {
                gender_frame_.SetVisible(EmbeddedResourceLoader.bxn(119938) != 0);
            }
        }

        // Hidden when rolelevel is below a bxn threshold or no_cover_ is set. Otherwise the sprite
        // name is built from the adjusted level. A second suffix and upgrade_timestamp are added
        // only when both the level and the timestamp pass further thresholds.
        if (circle_frame_ != null)
            if (rolelevel < EmbeddedResourceLoader.bxn(119942) || no_cover_)
            {
                circle_frame_.SetVisible(EmbeddedResourceLoader.bxn(119946) != 0);
            }
            else
            {
                if (rolelevel < EmbeddedResourceLoader.bxn(119950) || upgrade_timestamp <= EmbeddedResourceLoader.bxn(119954))
                    circle_frame_.SetSprite5(SecondaryResourceLoader.bxs(154964) + (rolelevel + EmbeddedResourceLoader.bxn(119958)));
                else
                    circle_frame_.SetSprite5(SecondaryResourceLoader.bxs(154964) + (rolelevel + EmbeddedResourceLoader.bxn(119962)) +
                                             SecondaryResourceLoader.bxs(155005) + upgrade_timestamp);
                circle_frame_.SetVisible(EmbeddedResourceLoader.bxn(119966) != 0);
                float frameWidth = frame_.GetDimensions().x;
                float circleWidth = circle_frame_.GetDimensions().x;
                // Shifts the circle horizontally by the difference between its width and the
                // frame's width, divided by a ste value, relative to frame_.
                circle_frame_.SetOffset(new Vector2((circleWidth - frameWidth) / EmbeddedResourceLoader.ste(119970),
                    EmbeddedResourceLoader.bxn(119974)));
            }

        if (level_ != null)
        {
            // Caps the level text's local z: any value above a ste limit is replaced by a second
            // ste value.
            if (level_.cachedTransform.localPosition.z > EmbeddedResourceLoader.ste(119978))
            {
                var position = level_.cachedTransform.localPosition;
                position.z = EmbeddedResourceLoader.ste(119982);
                level_.cachedTransform.localPosition = position;
            }

            // Hidden when exp is below a threshold or frame_disable_ is set. Otherwise the text is
            // a bxs prefix plus the adjusted exp.
            if (exp < EmbeddedResourceLoader.bxn(119986) || frame_disable_)
            {
                level_.SetVisible(EmbeddedResourceLoader.bxn(119990) != 0);
            }
            else
            {
                level_.SetVisible(EmbeddedResourceLoader.bxn(119994) != 0);
                level_.SetText(SecondaryResourceLoader.bxs(155010) + (exp + EmbeddedResourceLoader.bxn(119998)));
            }
        }

        if (star_cover_frame_ != null)
            if (killpoint <= EmbeddedResourceLoader.bxn(120002) || frame_disable_)
            {
                star_cover_frame_.SetVisible(EmbeddedResourceLoader.bxn(120006) != 0);
            }
            else
            {
                star_cover_frame_.SetVisible(EmbeddedResourceLoader.bxn(120010) != 0);
                star_cover_frame_.SetSprite5(SecondaryResourceLoader.bxs(155017) + killpoint);
            }

        // These two visibilities are reset on every content change, so SetStarLevelValue and
        // SetAnimationEnabled only take effect when called after SetPortrait.
        if (gorgeous_frame_ != null)
            gorgeous_frame_.SetVisible(EmbeddedResourceLoader.bxn(120014) != 0);

        if (anim_frame_sprite_ != null) anim_frame_sprite_.SetVisible(EmbeddedResourceLoader.bxn(120018) != 0);
    }

    /// <summary>
    /// Stores the flag and reapplies the scale at once, because gender_frame_'s position depends on
    /// frame_disable_. The next SetContent also reads the flag to hide the level and star cover.
    /// </summary>
    public virtual void SetAlternate(bool fd)
    {
        frame_disable_ = fd;
        SetPortraitScale(portrait_scale_);
    }

    /// <summary>
    /// Read only by SetContent, so it must be set before the SetPortrait call it should affect; the
    /// same applies to SetBarHidden.
    /// </summary>
    public virtual void SetLocked2(bool merge)
    {
        merged_ = merge;
    }

    public virtual void SetBarHidden(bool no_cover)
    {
        no_cover_ = no_cover;
    }

    /// <summary>
    /// An unknown class id logs an error and shows the placeholder through SetFaceIndex. Otherwise
    /// this forwards to the three-argument string overload with the template's icon, a bxn star
    /// value, and the value StringTable2.rkk returns for the id.
    /// </summary>
    public virtual void SetPortrait(int npc_template_class_id)
    {
        var npc_template_data = DataManager.fej().__n58f7b0780592032e4d8602a3(npc_template_class_id);
        if (npc_template_data == null)
        {
            Debug.LogError(SecondaryResourceLoader.bxs(155054) + npc_template_class_id);
            SetFaceIndex(EmbeddedResourceLoader.bxn(120022));
        }
        else
        {
            SetPortrait(npc_template_data.__n01ba4719c80b6fe911b091a7(), EmbeddedResourceLoader.bxn(120026),
                StringTable2.rkk(npc_template_class_id));
        }
    }

    /// <summary>
    /// A null outline shows the default look. An unknown outline still runs SetContent with a null
    /// outline and bxn numbers before logging. A known one is normalized by GetOutlineByKind.
    /// </summary>
    public virtual void SetPortrait(string outline)
    {
        if (outline == null)
        {
            RefreshVisuals();
            return;
        }

        SetPortraitScale(portrait_scale_);

        var npc_template_data = DataManager.fej().__nab897fbdedfa502b2d839b6a(outline);
        if (npc_template_data == null)
        {
            SetContent(null, EmbeddedResourceLoader.bxn(120030), EmbeddedResourceLoader.bxn(120034),
                EmbeddedResourceLoader.bxn(120038), EmbeddedResourceLoader.bxn(120042));
            Debug.LogError(SecondaryResourceLoader.bxs(155129) + outline);
            return;
        }

        SetContent(GetOutlineByKind(npc_template_data), npc_template_data.__n4bf5122f344554c53bde2ebb(),
            EmbeddedResourceLoader.bxn(120046), EmbeddedResourceLoader.bxn(120050), EmbeddedResourceLoader.bxn(120054));
    }

    /// <summary>
    /// Like the one-argument overload, but star and level from the caller become SetContent's
    /// killpoint and upgrade_timestamp.
    /// </summary>
    public virtual void SetPortrait(string outline, int star, int level)
    {
        if (outline == null)
        {
            RefreshVisuals();
            return;
        }

        SetPortraitScale(portrait_scale_);

        var npc_template_data = DataManager.fej().__nab897fbdedfa502b2d839b6a(outline);
        if (npc_template_data == null)
        {
            SetContent(null, EmbeddedResourceLoader.bxn(120058), EmbeddedResourceLoader.bxn(120062),
                EmbeddedResourceLoader.bxn(120066), EmbeddedResourceLoader.bxn(120070));
            Debug.LogError(SecondaryResourceLoader.bxs(155129) + outline);
            return;
        }

        SetContent(GetOutlineByKind(npc_template_data), npc_template_data.__n4bf5122f344554c53bde2ebb(),
            EmbeddedResourceLoader.bxn(120074), star, level);
    }

    /// <summary>
    /// Returns the icon unchanged when the kind matches a bxs name. Otherwise, if the icon is
    /// longer than a bxn length and ends in one of five bxs suffixes, it returns a bxn-bounded
    /// substring of it.
    /// </summary>
    private string GetOutlineByKind(PlayerProfile npc_template_data)
    {
        if (npc_template_data == null) return null;
        string icon = npc_template_data.__n01ba4719c80b6fe911b091a7(), kind = npc_template_data.__n4d7b3ef7300acf70c892d832();

        if (kind == SecondaryResourceLoader.bxs(95564)) return icon;

        if (icon.Length > EmbeddedResourceLoader.bxn(120078))
        {
            var last = icon.Substring(icon.Length - EmbeddedResourceLoader.bxn(120082));
            if (last == SecondaryResourceLoader.bxs(97444) || last == SecondaryResourceLoader.bxs(97449) ||
                last == SecondaryResourceLoader.bxs(97454) || last == SecondaryResourceLoader.bxs(97459) ||
                last == SecondaryResourceLoader.bxs(155156))
                return icon.Substring(EmbeddedResourceLoader.bxn(120086), icon.Length - EmbeddedResourceLoader.bxn(120090));
        }

        return icon;
    }

    /// <summary>
    /// Uses the step's profile, through GetOutlineByKind, plus four of the step's own values, in
    /// SetContent's parameter order.
    /// </summary>
    public virtual void SetPortrait(TutorialStep npcTemp)
    {
        SetPortraitScale(portrait_scale_);

        if (npcTemp == null)
        {
            RefreshVisuals();
        }
        else
        {
            SetContent(GetOutlineByKind(npcTemp.__n50d169ca173b4bf8b8660e31()),
                npcTemp.__n4d7b3ef7300acf70c892d832(), npcTemp.__ne422890f83df8359158dde7b(),
                npcTemp.__n83891d7fe85c33e52c8b4e58(), npcTemp.__n36137e914a7dc19b93434096());
        }
    }

    /// <summary>
    /// level takes SetContent's killpoint slot; the other values come from the step.
    /// </summary>
    public virtual void SetPortrait(TutorialStep npcTemp, int level)
    {
        SetPortraitScale(portrait_scale_);

        if (npcTemp == null)
        {
            RefreshVisuals();
            return;
        }

        SetContent(GetOutlineByKind(npcTemp.__n50d169ca173b4bf8b8660e31()),
            npcTemp.__n4d7b3ef7300acf70c892d832(), npcTemp.__ne422890f83df8359158dde7b(), level,
            npcTemp.__n36137e914a7dc19b93434096());
    }

    /// <summary>
    /// star and level fill SetContent's killpoint and upgrade_timestamp slots.
    /// </summary>
    public virtual void SetPortrait(TutorialStep npcTemp, int star, int level)
    {
        SetPortraitScale(portrait_scale_);

        if (npcTemp == null)
        {
            RefreshVisuals();
        }
        else
        {
            SetContent(GetOutlineByKind(npcTemp.__n50d169ca173b4bf8b8660e31()),
                npcTemp.__n4d7b3ef7300acf70c892d832(), npcTemp.__ne422890f83df8359158dde7b(),
                star, level);
        }
    }


    /// <summary>
    /// Stores the scale and lays out each child. Scale vectors are multiplied by it, as usually are
    /// the z and w of positions, while x and y stay fixed. star_lock_frame_ scales only w, and
    /// disable_cover_frame_ scales its whole position. gender_frame_ picks one of two positions by
    /// frame_disable_. The button itself is resized last.
    /// </summary>
    public virtual void SetPortraitScale(float scale)
    {
        portrait_scale_ = scale;
        frame_.SetScale(new Vector3(EmbeddedResourceLoader.bxn(120094), EmbeddedResourceLoader.bxn(120098),
            EmbeddedResourceLoader.bxn(120102)) * scale);
        frame_.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(120106), EmbeddedResourceLoader.bxn(120110),
            EmbeddedResourceLoader.bxn(120114), EmbeddedResourceLoader.bxn(120118)));

        if (circle_frame_ != null)
        {
            circle_frame_.SetScale(new Vector3(EmbeddedResourceLoader.bxn(120122), EmbeddedResourceLoader.bxn(120126),
                EmbeddedResourceLoader.bxn(120130)) * scale);
            circle_frame_.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(120134), EmbeddedResourceLoader.ste(120138),
                EmbeddedResourceLoader.bxn(120142) * scale, EmbeddedResourceLoader.bxn(120146) * scale));
        }

        if (level_ != null)
        {
            level_.SetPosition(new Vector4(EmbeddedResourceLoader.ste(120150), EmbeddedResourceLoader.ste(120154),
                EmbeddedResourceLoader.bxn(120158) * scale, EmbeddedResourceLoader.bxn(120162) * scale));
            level_.SetTextScale(new Vector3(EmbeddedResourceLoader.bxn(120166), EmbeddedResourceLoader.bxn(120170),
                EmbeddedResourceLoader.bxn(120174)) * scale);
        }

        if (star_cover_frame_ != null)
        {
            star_cover_frame_.SetScale(new Vector3(EmbeddedResourceLoader.bxn(120178), EmbeddedResourceLoader.bxn(120182),
                EmbeddedResourceLoader.bxn(120186)) * scale);
            star_cover_frame_.SetPosition(new Vector4(EmbeddedResourceLoader.ste(120190), EmbeddedResourceLoader.ste(120194),
                EmbeddedResourceLoader.bxn(120198) * scale, EmbeddedResourceLoader.bxn(120202) * scale));
        }

        if (star_lock_frame_ != null)
        {
            star_lock_frame_.SetScale(new Vector3(EmbeddedResourceLoader.bxn(120206), EmbeddedResourceLoader.bxn(120210),
                EmbeddedResourceLoader.bxn(120214)) * scale);
            star_lock_frame_.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(120218), EmbeddedResourceLoader.bxn(120222),
                EmbeddedResourceLoader.bxn(120226), EmbeddedResourceLoader.bxn(120230) * scale));
        }

        if (disable_cover_frame_ != null)
        {
            disable_cover_frame_.SetScale(new Vector3(EmbeddedResourceLoader.bxn(120234), EmbeddedResourceLoader.bxn(120238),
                EmbeddedResourceLoader.bxn(120242)) * scale);
            disable_cover_frame_.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(120246), EmbeddedResourceLoader.bxn(120250),
                EmbeddedResourceLoader.bxn(120254), EmbeddedResourceLoader.bxn(120258)) * scale);
        }

        if (gender_frame_ != null)
        {
            gender_frame_.SetScale(new Vector3(EmbeddedResourceLoader.bxn(120262), EmbeddedResourceLoader.bxn(120266),
                EmbeddedResourceLoader.bxn(120270)) * scale);
            if (frame_disable_)
                gender_frame_.SetPosition(new Vector4(EmbeddedResourceLoader.ste(120274), EmbeddedResourceLoader.ste(120278),
                    EmbeddedResourceLoader.bxn(120282) * scale, EmbeddedResourceLoader.bxn(120286) * scale));
            else
                gender_frame_.SetPosition(new Vector4(EmbeddedResourceLoader.ste(120290), EmbeddedResourceLoader.ste(120294),
                    EmbeddedResourceLoader.bxn(120298) * scale, EmbeddedResourceLoader.bxn(120302) * scale));
        }

        if (gorgeous_frame_ != null)
            gorgeous_frame_.SetPosition(new Vector4(EmbeddedResourceLoader.ste(120306), EmbeddedResourceLoader.ste(120310),
                EmbeddedResourceLoader.bxn(120314), -gorgeous_frame_.__n7eddc22b5fb2e3edcb7fbd4f().y));

        SetSize(new Vector4(EmbeddedResourceLoader.bxn(120318), EmbeddedResourceLoader.bxn(120322),
            EmbeddedResourceLoader.bxn(120326), EmbeddedResourceLoader.bxn(120330)) * scale);
    }

    /// <summary>
    /// Thin wrappers onto base-class members and SetStarLevelValue. Reset hides the selection
    /// marker before ResetState.
    /// </summary>
    public virtual void Reset() { SetFrameEnabled(false); ResetState(); }
    public virtual void ResetButton() { ResetPressedState(); }
    public virtual void SetHoverCallback(Boo.Lang.ICallable callback) { SetLayoutCallback(callback); }
    public virtual void setHeroHealthData(float health, float mana) { SetStarLevelValue(health, mana); }

    /// <summary>
    /// Has effect only after SetContent, which resets this visibility each time.
    /// </summary>
    public virtual void SetAnimationEnabled(bool visibled)
    {
        if (anim_frame_sprite_ != null) anim_frame_sprite_.SetVisible(visibled);
    }

    private JText level_;
    private JSprite frame_;
    private JSprite circle_frame_;
    private JSprite gender_frame_;
    private JSprite star_cover_frame_;
    private JSprite star_lock_frame_;
    private JSprite disable_cover_frame_;
    private JSlicedSprite frame_bg_;
    private JAnimatedSprite anim_frame_sprite_;
    /// <summary>
    /// Public and reapplied by every SetPortrait overload, so changing it takes effect on the next
    /// portrait update.
    /// </summary>
    public float portrait_scale_;
    /// <summary>
    /// Read by SetPortraitScale for gender_frame_ placement, and by SetContent to hide the level
    /// and star cover.
    /// </summary>
    private bool frame_disable_;
    private bool merged_;
    private bool no_cover_;
    private JSlicedSprite gorgeous_frame_;
    private JSlicedSprite gorgeous_frame_bg_top_;
    private JSlicedSprite gorgeous_frame_bg_bottom_;
}
