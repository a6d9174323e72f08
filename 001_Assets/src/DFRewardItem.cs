/*
 * DFRewardItem is a UI cell that shows one reward. It is built from a main sprite and a sub
 * sprite, plus optional count text, title text and an animated effect sprite, all found as
 * children in OnInitialize. Each display method (the presets, ShowPlayer, ShowPlaceholder,
 * SetReward, SetItem, SetSecondaryItem) first sets visibility and calls SetSizeScale with the
 * stored size_scale_ so the base layout follows the current scale, then overrides frames, scales
 * and depths for its own mode. SetReward reads a reward dictionary and picks the frame from the
 * first key it recognises, and several one-line aliases forward to it. SetClickable wires OnPress
 * and OnRelease, which darken colors by pressAlpha and then restore them. OnInitialize must run
 * before anything else, because the sprite fields stay null until it does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class DFRewardItem : JObject
{
    public float size_scale_;

    /// <summary>
    /// Used without a presence check almost everywhere, so the child found in OnInitialize must
    /// exist. The same holds for mainSprite.
    /// </summary>
    private JSprite subSprite;

    private JSprite mainSprite;

    /// <summary>
    /// Optional child. Every use is guarded by its implicit bool test, so a cell built without it
    /// still works. The same guard protects countText and effectSprite.
    /// </summary>
    private JDynamicText titleText;

    private JAnimatedSprite effectSprite;

    private JText countText;

    /// <summary>
    /// Amount subtracted from each color channel while pressed. It stays at its default until
    /// SetPressAlpha is called, and OnPress does nothing while it is at or below the loaded
    /// threshold.
    /// </summary>
    private float pressAlpha;

    /// <summary>
    /// Text colors captured by OnPress just before darkening, so that OnRelease can put the
    /// original colors back.
    /// </summary>
    private Color savedCountColor;

    private Color savedTitleColor;

    /// <summary>
    /// Set only by a press that actually darkened the cell. OnRelease restores the text colors only
    /// when this is set, then clears it, so a release without a matching press leaves the texts
    /// alone.
    /// </summary>
    private bool colorsSaved;

    public DFRewardItem()
    {
        // Default scale comes from the resource loader. SetSizeScale is not called here because
        // the children are not looked up until OnInitialize.
        size_scale_ = Core.EmbeddedResourceLoader.bxn(184997);
    }

    public override void OnInitialize()
    {
        // Children are looked up by name and cast directly. A child of the wrong type throws at
        // the cast, and a missing mainSprite throws a NullReferenceException at its transform on
        // the next line.
        subSprite = (JSprite)FindChild(Core.SecondaryResourceLoader.bxs(127677));
        mainSprite = (JSprite)FindChild(Core.SecondaryResourceLoader.bxs(127765));
        float depth = Core.EmbeddedResourceLoader.ste(183677);
        // Vector3 is a struct, so the position is copied, its z is changed and the copy is written
        // back; assigning z on the property directly would not compile. Every depth change in this
        // class follows the same pattern.
        Vector3 localPosition = mainSprite.cachedTransform.localPosition;
        localPosition.z = depth;
        mainSprite.cachedTransform.localPosition = localPosition;
        titleText = (JDynamicText)FindChild(Core.SecondaryResourceLoader.bxs(212279));
        countText = (JText)FindChild(Core.SecondaryResourceLoader.bxs(212286));
        effectSprite = (JAnimatedSprite)FindChild(Core.SecondaryResourceLoader.bxs(212297));
    }

    /// <summary>
    /// Stores the scale, then lays each child out from base values read from the loader. Scale
    /// vectors, and for the texts and effect the positions too, are multiplied by scale: with scale
    /// 2 every multiplied component doubles. Callers that need a different main or sub sprite scale
    /// must set it after this call, because this call overwrites it.
    /// </summary>
    public virtual void SetSizeScale(float scale)
    {
        size_scale_ = scale;
        // The sub and main sprite positions are not scaled; only their scale vectors are.
        subSprite.SetPosition(new Vector4(Core.EmbeddedResourceLoader.bxn(183681), Core.EmbeddedResourceLoader.bxn(183685), Core.EmbeddedResourceLoader.bxn(183689), Core.EmbeddedResourceLoader.bxn(183693)));
        subSprite.SetScale(new Vector3(Core.EmbeddedResourceLoader.bxn(183697), Core.EmbeddedResourceLoader.bxn(183701), Core.EmbeddedResourceLoader.bxn(183705)) * scale);
        mainSprite.SetPosition(new Vector4(Core.EmbeddedResourceLoader.bxn(183709), Core.EmbeddedResourceLoader.bxn(183713), Core.EmbeddedResourceLoader.bxn(183717), Core.EmbeddedResourceLoader.bxn(183721)));
        mainSprite.SetScale(new Vector3(Core.EmbeddedResourceLoader.bxn(183725), Core.EmbeddedResourceLoader.bxn(183729), Core.EmbeddedResourceLoader.bxn(183733)) * scale);
        if ((bool)countText)
        {
            countText.SetTextScale(new Vector3(Core.EmbeddedResourceLoader.ste(183737), Core.EmbeddedResourceLoader.ste(183741), Core.EmbeddedResourceLoader.bxn(183745)) * scale);
            countText.SetPosition(new Vector4(Core.EmbeddedResourceLoader.bxn(183749), Core.EmbeddedResourceLoader.bxn(183753), Core.EmbeddedResourceLoader.ste(183757) * scale, Core.EmbeddedResourceLoader.bxn(183761)) * scale);
            float depth = Core.EmbeddedResourceLoader.ste(183765);
            Vector3 localPosition = countText.cachedTransform.localPosition;
            localPosition.z = depth;
            countText.cachedTransform.localPosition = localPosition;
        }
        if ((bool)titleText)
        {
            // The font size is an int, so the scaled product is truncated toward zero: a base of
            // 25 at scale 0.5 gives 12.5, which becomes 12.
            titleText.SetFontSize((int)((float)Core.EmbeddedResourceLoader.bxn(183769) * scale));
            titleText.SetPosition(new Vector4(Core.EmbeddedResourceLoader.bxn(183773), Core.EmbeddedResourceLoader.bxn(183777), Core.EmbeddedResourceLoader.bxn(183781), Core.EmbeddedResourceLoader.bxn(183785)) * scale);
            float depth2 = Core.EmbeddedResourceLoader.ste(183789);
            Vector3 localPosition3 = titleText.cachedTransform.localPosition;
            localPosition3.z = depth2;
            titleText.cachedTransform.localPosition = localPosition3;
        }
        if ((bool)effectSprite)
        {
            effectSprite.SetScale(new Vector3(Core.EmbeddedResourceLoader.bxn(183793), Core.EmbeddedResourceLoader.bxn(183797), Core.EmbeddedResourceLoader.bxn(183801)) * scale);
            effectSprite.SetPosition(new Vector4(Core.EmbeddedResourceLoader.bxn(183805), Core.EmbeddedResourceLoader.bxn(183809), Core.EmbeddedResourceLoader.bxn(183813), Core.EmbeddedResourceLoader.bxn(183817)) * scale);
        }
    }

    /// <summary>
    /// Thumbnail scale is the same as the size scale.
    /// </summary>
    public virtual void SetThumbnailScale(float scale) { SetSizeScale(scale); }

    /// <summary>
    /// All four presets follow the same steps. Both sprites get the same frame from the pub()
    /// collection, mainSprite then gets a preset-specific name through SetSprite5, visibilities
    /// come from loader flags, and the layout is reapplied last. Preset A differs from B, C and D
    /// only in that name and its flag entries.
    /// </summary>
    public virtual void ShowPresetA()
    {
        mainSprite.SetSprite4(Core.SpriteCache.pub().__n8f11b05da785e43e713d0377(), Core.SecondaryResourceLoader.bxs(8313));
        subSprite.SetSprite4(Core.SpriteCache.pub().__n8f11b05da785e43e713d0377(), Core.SecondaryResourceLoader.bxs(8313));
        mainSprite.SetSprite5(Core.SecondaryResourceLoader.bxs(214515));
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184233) != 0);
        subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184237) != 0);
        if ((bool)countText)
        {
            countText.SetVisible(Core.EmbeddedResourceLoader.bxn(184241) != 0);
        }
        SetSizeScale(size_scale_);
    }

    /// <summary>
    /// Same steps as ShowPresetA, with its own SetSprite5 name and visibility flags.
    /// </summary>
    public virtual void ShowPresetB()
    {
        mainSprite.SetSprite4(Core.SpriteCache.pub().__n8f11b05da785e43e713d0377(), Core.SecondaryResourceLoader.bxs(8313));
        subSprite.SetSprite4(Core.SpriteCache.pub().__n8f11b05da785e43e713d0377(), Core.SecondaryResourceLoader.bxs(8313));
        mainSprite.SetSprite5(Core.SecondaryResourceLoader.bxs(214540));
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184245) != 0);
        subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184249) != 0);
        if ((bool)countText)
        {
            countText.SetVisible(Core.EmbeddedResourceLoader.bxn(184253) != 0);
        }
        SetSizeScale(size_scale_);
    }

    /// <summary>
    /// Resets visibility and layout, then calls ApplyPlayer. The order matters: ApplyPlayer sets
    /// its own scale, position and depth on mainSprite and subSprite, and calling SetSizeScale
    /// afterwards would overwrite them.
    /// </summary>
    public virtual void ShowPlayer(int id)
    {
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184305) != 0);
        subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184309) != 0);
        SetSizeScale(size_scale_);
        if ((bool)titleText)
        {
            titleText.SetVisible(Core.EmbeddedResourceLoader.bxn(184313) != 0);
        }
        if ((bool)countText)
        {
            countText.SetVisible(Core.EmbeddedResourceLoader.bxn(184317) != 0);
        }
        ApplyPlayer(id);
    }

    /// <summary>
    /// Only changes visibility; frame, scale and depth are left as they are.
    /// </summary>
    public virtual void ResetMainSprite()
    {
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184321) != 0);
    }

    /// <summary>
    /// Looks up the profile for id, then fills subSprite from a sprite collection and mainSprite
    /// from a frame name derived from the profile. Any exception on the way is logged and
    /// swallowed, so the cell can be left partly updated.
    /// </summary>
    private void ApplyPlayer(int id)
    {
        try
        {
            Core.PlayerProfile profile = Core.DataManager.fej().__n58f7b0780592032e4d8602a3(id);
            string spriteName = profile.__n79c2a5503350b435a0038d95();
            tk2dSpriteCollectionData collection = Core.SpriteCache.pub().__ne1f45a611e007e297bc0ed3e();
            if ((bool)collection)
            {
                // The collection exists but has no definition for this name, so subSprite falls
                // back to the frame that ShowPlaceholder also uses.
                if (RuntimeServices.EqualityOperator(collection.GetSpriteDefinition(spriteName), null))
                {
                    subSprite.SetSprite4(Core.SpriteCache.pub().__n8f11b05da785e43e713d0377(), Core.SecondaryResourceLoader.bxs(154902));
                }
                else
                {
                    subSprite.SetSprite4(collection, spriteName);
                }
            }
            else
            {
                // No collection is available, so a different fallback frame is used than in the
                // missing-definition case above.
                subSprite.SetSprite4(Core.SpriteCache.pub().__n8f11b05da785e43e713d0377(), Core.SecondaryResourceLoader.bxs(154819));
            }
            subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184325) != 0);
            float depth = Core.EmbeddedResourceLoader.ste(184329);
            Vector3 localPosition = subSprite.cachedTransform.localPosition;
            localPosition.z = depth;
            subSprite.cachedTransform.localPosition = localPosition;
            // The frame name is built by appending a profile value plus a loaded offset to a fixed
            // prefix through RuntimeServices.op_Addition.
            mainSprite.SetSprite4(Core.SpriteCache.pub().__n8f11b05da785e43e713d0377(), RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(154964), profile.__n4bf5122f344554c53bde2ebb() + Core.EmbeddedResourceLoader.bxn(184333)));
            mainSprite.SetScale(new Vector3(Core.EmbeddedResourceLoader.bxn(184337), Core.EmbeddedResourceLoader.bxn(184341), Core.EmbeddedResourceLoader.bxn(184345)) * size_scale_);
            mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184349) != 0);
            // Only the fourth position component scales with size_scale_; the other three are
            // fixed.
            mainSprite.SetPosition(new Vector4(Core.EmbeddedResourceLoader.bxn(184353), Core.EmbeddedResourceLoader.bxn(184357), Core.EmbeddedResourceLoader.bxn(184361), (float)Core.EmbeddedResourceLoader.bxn(184365) * size_scale_));
            float depth2 = Core.EmbeddedResourceLoader.ste(184369);
            Vector3 localPosition3 = mainSprite.cachedTransform.localPosition;
            localPosition3.z = depth2;
            mainSprite.cachedTransform.localPosition = localPosition3;
        }
        catch (Exception ex)
        {
            // The error is logged, not rethrown, so callers such as SetReward continue after a
            // failed player lookup.
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Same setup as ShowPlayer, but instead of a profile lookup subSprite shows the fallback frame
    /// ApplyPlayer uses when a sprite definition is missing.
    /// </summary>
    public virtual void ShowPlaceholder()
    {
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184373) != 0);
        subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184377) != 0);
        SetSizeScale(size_scale_);
        if ((bool)titleText)
        {
            titleText.SetVisible(Core.EmbeddedResourceLoader.bxn(184381) != 0);
        }
        if ((bool)countText)
        {
            countText.SetVisible(Core.EmbeddedResourceLoader.bxn(184385) != 0);
        }
        subSprite.SetSprite4(Core.SpriteCache.pub().__n8f11b05da785e43e713d0377(), Core.SecondaryResourceLoader.bxs(154902));
        subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184389) != 0);
    }

    /// <summary>
    /// Preset C: same steps as ShowPresetA with its own SetSprite5 name and flags.
    /// </summary>
    public virtual void ShowPresetC()
    {
        mainSprite.SetSprite4(Core.SpriteCache.pub().__n8f11b05da785e43e713d0377(), Core.SecondaryResourceLoader.bxs(8313));
        subSprite.SetSprite4(Core.SpriteCache.pub().__n8f11b05da785e43e713d0377(), Core.SecondaryResourceLoader.bxs(8313));
        mainSprite.SetSprite5(Core.SecondaryResourceLoader.bxs(214985));
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184393) != 0);
        subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184397) != 0);
        if ((bool)countText)
        {
            countText.SetVisible(Core.EmbeddedResourceLoader.bxn(184401) != 0);
        }
        SetSizeScale(size_scale_);
    }

    /// <summary>
    /// Preset D: same steps as ShowPresetA with its own SetSprite5 name and flags.
    /// </summary>
    public virtual void ShowPresetD()
    {
        mainSprite.SetSprite4(Core.SpriteCache.pub().__n8f11b05da785e43e713d0377(), Core.SecondaryResourceLoader.bxs(8313));
        subSprite.SetSprite4(Core.SpriteCache.pub().__n8f11b05da785e43e713d0377(), Core.SecondaryResourceLoader.bxs(8313));
        mainSprite.SetSprite5(Core.SecondaryResourceLoader.bxs(215012));
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184405) != 0);
        subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184409) != 0);
        if ((bool)countText)
        {
            countText.SetVisible(Core.EmbeddedResourceLoader.bxn(184413) != 0);
        }
        SetSizeScale(size_scale_);
    }

    /// <summary>
    /// Passes a null owner, so the overlay branch in the full overload, which depends on a tutorial
    /// step, never runs from here.
    /// </summary>
    public virtual void SetReward(Dictionary<string, object> information)
    {
        SetReward(information, null);
    }

    /// <summary>
    /// There are two paths. If the player-id key is present, the first id is shown as a player and
    /// the method returns. Otherwise it resets the layout, scans the keys for the first recognised
    /// reward type, sets the frame, and shows the count from that key's value.
    /// </summary>
    public virtual void SetReward(Dictionary<string, object> information, Core.TutorialStep owner)
    {
        if (information.ContainsKey(Core.SecondaryResourceLoader.bxs(94140)))
        {
            // An empty id array throws at ids[0], because the first id is read without a length
            // check.
            int[] ids = Core.DefaultOptions.ToIntArray(information[Core.SecondaryResourceLoader.bxs(94140)]);
            ShowPlayer(ids[0]);
            if ((bool)countText)
            {
                // The count text shows how many ids were given, not a quantity: three ids display
                // "3".
                countText.SetText(ids.Length.ToString());
            }
            return;
        }
        // Starts from a loaded default and is replaced by the dictionary's own flag when one is
        // present. It only decides whether a mark string is appended after the count.
        bool appendMark = Core.EmbeddedResourceLoader.bxn(184417) != 0;
        if (information.ContainsKey(Core.SecondaryResourceLoader.bxs(215053)))
        {
            appendMark = Core.DefaultOptions.stl(information[Core.SecondaryResourceLoader.bxs(215053)]);
        }
        string rewardSprite = null;
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184421) != 0);
        subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184425) != 0);
        // The main and sub scales set on the next two lines must come after SetSizeScale, which
        // would otherwise replace them with the generic layout.
        SetSizeScale(size_scale_);
        mainSprite.SetScale(new Vector3(Core.EmbeddedResourceLoader.bxn(184429), Core.EmbeddedResourceLoader.bxn(184433), Core.EmbeddedResourceLoader.bxn(184437)) * size_scale_);
        subSprite.SetScale(new Vector3(Core.EmbeddedResourceLoader.bxn(184441), Core.EmbeddedResourceLoader.bxn(184445), Core.EmbeddedResourceLoader.bxn(184449)) * size_scale_);
        if ((bool)countText)
        {
            countText.SetVisible(Core.EmbeddedResourceLoader.bxn(184453) != 0);
        }
        if ((bool)titleText)
        {
            titleText.SetVisible(Core.EmbeddedResourceLoader.bxn(184457) != 0);
        }
        // Keys are snapshotted into a list and scanned in the dictionary's enumeration order. The
        // first recognised key wins, so a dictionary holding two reward types shows only one of
        // them.
        List<string> keys = new List<string>(information.Keys);
        // The loaded default stays in place when no key matches, and in that case the count text
        // is shown only if this default is above the threshold checked below.
        int count = Core.EmbeddedResourceLoader.bxn(184461);
        string variant = null;
        string suffix = null;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(keys);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is string))
            {
                current = RuntimeServices.Coerce(current, typeof(string));
            }
            string key = (string)current;
            // Each fixed key only selects a frame name. The amount is read once, after the chain,
            // from whichever key matched.
            if (key == Core.SecondaryResourceLoader.bxs(17788))
            {
                rewardSprite = Core.SecondaryResourceLoader.bxs(215080);
            }
            else if (key == Core.SecondaryResourceLoader.bxs(11021))
            {
                rewardSprite = Core.SecondaryResourceLoader.bxs(215115);
            }
            else if (key == Core.SecondaryResourceLoader.bxs(7964))
            {
                rewardSprite = Core.SecondaryResourceLoader.bxs(215152);
            }
            else if (key == Core.SecondaryResourceLoader.bxs(156081))
            {
                rewardSprite = Core.SecondaryResourceLoader.bxs(215191);
            }
            else if (key == Core.SecondaryResourceLoader.bxs(96195))
            {
                rewardSprite = Core.SecondaryResourceLoader.bxs(215228);
            }
            else if (key == Core.SecondaryResourceLoader.bxs(97691))
            {
                rewardSprite = Core.SecondaryResourceLoader.bxs(215275);
            }
            else if (key == Core.SecondaryResourceLoader.bxs(11058))
            {
                rewardSprite = Core.SecondaryResourceLoader.bxs(215318);
            }
            else if (key == Core.SecondaryResourceLoader.bxs(14782))
            {
                rewardSprite = Core.SecondaryResourceLoader.bxs(215357);
            }
            else if (key == Core.SecondaryResourceLoader.bxs(11080))
            {
                rewardSprite = Core.SecondaryResourceLoader.bxs(215398);
            }
            else if (key == Core.SecondaryResourceLoader.bxs(7129))
            {
                rewardSprite = Core.SecondaryResourceLoader.bxs(215437);
            }
            else if (key.Length > Core.EmbeddedResourceLoader.bxn(184465) && key.Substring(Core.EmbeddedResourceLoader.bxn(184469), Core.EmbeddedResourceLoader.bxn(184473)) == Core.SecondaryResourceLoader.bxs(156088))
            {
                variant = key.Substring(Core.EmbeddedResourceLoader.bxn(184477));
                UnityRuntimeServices.Update(enumerator, key);
                // Lowercasing makes the variant match case-insensitive. The fixed keys above are
                // still compared exactly.
                variant = variant.ToLower();
                rewardSprite = Core.SecondaryResourceLoader.bxs(215478);
                if (variant == Core.SecondaryResourceLoader.bxs(215523))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(215542);
                }
                else if (variant == Core.SecondaryResourceLoader.bxs(215555))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(215574);
                }
                else if (variant == Core.SecondaryResourceLoader.bxs(157169))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(96118);
                }
                else if (variant == Core.SecondaryResourceLoader.bxs(156831))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(14782);
                }
                else if (variant == Core.SecondaryResourceLoader.bxs(156810))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(11058);
                }
                else if (variant == Core.SecondaryResourceLoader.bxs(156854))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(96156);
                }
                else if (variant == Core.SecondaryResourceLoader.bxs(156713))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(215589);
                }
                else if (variant == Core.SecondaryResourceLoader.bxs(157142))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(215604);
                }
                else if (variant == Core.SecondaryResourceLoader.bxs(156726))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(96195);
                }
                else if (variant.Substring(Core.EmbeddedResourceLoader.bxn(184481), Core.EmbeddedResourceLoader.bxn(184485)) == Core.SecondaryResourceLoader.bxs(215633))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(215656);
                }
                else if (variant == Core.SecondaryResourceLoader.bxs(156875))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(8776);
                }
                else if (variant == Core.SecondaryResourceLoader.bxs(215681))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(17788);
                }
                else if (variant == Core.SecondaryResourceLoader.bxs(156914))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(215722);
                }
                else if (variant == Core.SecondaryResourceLoader.bxs(215731))
                {
                    suffix = Core.SecondaryResourceLoader.bxs(17788);
                }
            }
            // Once any branch has chosen a frame, that key's value is converted into the count and
            // scanning stops. Keys that match nothing are skipped.
            if (rewardSprite != null)
            {
                count = Core.DefaultOptions.cle(information[key]);
                UnityRuntimeServices.Update(enumerator, key);
                break;
            }
        }
        // With no match, mainSprite keeps whatever frame it showed before.
        if (!string.IsNullOrEmpty(rewardSprite))
        {
            mainSprite.SetSprite4(Core.SpriteCache.pub().__n4bf5122f344554c53bde2ebb(), rewardSprite);
        }
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184489) != 0);
        // The overlay runs only when a tutorial step was passed and the frame is one of two kinds:
        // the bxs(7129) key's frame or the prefixed-variant frame. It reorders the depths of both
        // sprites and shows subSprite with a frame that ends in the common bxs(14150) tail.
        if (owner != null && (rewardSprite == Core.SecondaryResourceLoader.bxs(215437) || rewardSprite == Core.SecondaryResourceLoader.bxs(215478)))
        {
            float depth = Core.EmbeddedResourceLoader.ste(184493);
            Vector3 localPosition = mainSprite.cachedTransform.localPosition;
            localPosition.z = depth;
            mainSprite.cachedTransform.localPosition = localPosition;
            depth = Core.EmbeddedResourceLoader.ste(184497);
            Vector3 localPosition3 = subSprite.cachedTransform.localPosition;
            localPosition3.z = depth;
            subSprite.cachedTransform.localPosition = localPosition3;
            subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184501) != 0);
            if (rewardSprite == Core.SecondaryResourceLoader.bxs(215437))
            {
                // For that kind, the middle of the sub-sprite frame name comes from the owner's
                // wave data rather than from the suffix.
                Core.WaveData wave = owner.__n02f4d0509942c6181f37f081();
                subSprite.SetSprite5(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(14120), wave.__nc555eab45d08845ae9f10d45()), Core.SecondaryResourceLoader.bxs(14150)));
            }
            else
            {
                subSprite.SetSprite5(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(215748), suffix), Core.SecondaryResourceLoader.bxs(14150)));
            }
        }
        // The count text is shown only above a loaded threshold. Its text is a prefix, then the
        // count, then the mark when appendMark is set: a count of 5 with appendMark gives prefix,
        // "5", mark.
        if ((bool)countText && count > Core.EmbeddedResourceLoader.bxn(184505))
        {
            countText.SetText(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(2516), count.ToString()), appendMark ? Core.SecondaryResourceLoader.bxs(2519) : string.Empty));
            countText.SetVisible(Core.EmbeddedResourceLoader.bxn(184509) != 0);
        }
    }

    /// <summary>
    /// These aliases all drop the owner argument, so none of them can reach the tutorial overlay
    /// branch.
    /// </summary>
    public virtual void __nd41ab920863795a707bd1797(Dictionary<string, object> information) { SetReward(information); }
    public virtual void SetRewardData(Dictionary<string, object> information) { SetReward(information); }
    public virtual void SetRewards(Dictionary<string, object> information) { SetReward(information); }
    public virtual void setModel(Dictionary<string, object> information) { SetReward(information); }
    public virtual void setEntryStandalone(Dictionary<string, object> information) { SetReward(information); }
    /// <summary>
    /// Alias that shows a player directly by id.
    /// </summary>
    public virtual void SetRewardId(int id) { ShowPlayer(id); }

    /// <summary>
    /// Shows a named item: mainSprite gets the frame made of a fixed prefix plus item_str from the
    /// __n4bf5122f344554c53bde2ebb collection. When br is true, subSprite gets a fixed overlay
    /// frame at its own depth. The count is shown as a bare number, without SetReward's prefix or
    /// mark.
    /// </summary>
    public virtual void SetItem(string item_str, int count, bool br)
    {
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184513) != 0);
        subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184517) != 0);
        SetSizeScale(size_scale_);
        // Each sprite scale is base × size_scale_ × an extra loaded factor, so with size_scale_
        // 0.5 and a factor of 0.8 each base component is scaled by 0.4.
        mainSprite.SetScale(new Vector3(Core.EmbeddedResourceLoader.bxn(184521), Core.EmbeddedResourceLoader.bxn(184525), Core.EmbeddedResourceLoader.bxn(184529)) * size_scale_ * Core.EmbeddedResourceLoader.ste(184533));
        subSprite.SetScale(new Vector3(Core.EmbeddedResourceLoader.bxn(184537), Core.EmbeddedResourceLoader.bxn(184541), Core.EmbeddedResourceLoader.bxn(184545)) * size_scale_ * Core.EmbeddedResourceLoader.ste(184549));
        if ((bool)countText)
        {
            countText.SetVisible(Core.EmbeddedResourceLoader.bxn(184553) != 0);
        }
        if ((bool)titleText)
        {
            titleText.SetVisible(Core.EmbeddedResourceLoader.bxn(184557) != 0);
        }
        mainSprite.SetSprite4(Core.SpriteCache.pub().__n4bf5122f344554c53bde2ebb(), RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(96446), item_str));
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184561) != 0);
        float depth = Core.EmbeddedResourceLoader.ste(184565);
        Vector3 localPosition = mainSprite.cachedTransform.localPosition;
        localPosition.z = depth;
        mainSprite.cachedTransform.localPosition = localPosition;
        // When br is false, subSprite keeps the visibility set above and whatever frame it had
        // before.
        if (br)
        {
            subSprite.SetSprite4(Core.SpriteCache.pub().__n4bf5122f344554c53bde2ebb(), Core.SecondaryResourceLoader.bxs(215771));
            subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184569) != 0);
            depth = Core.EmbeddedResourceLoader.ste(184573);
            Vector3 localPosition3 = subSprite.cachedTransform.localPosition;
            localPosition3.z = depth;
            subSprite.cachedTransform.localPosition = localPosition3;
        }
        if ((bool)countText && count > Core.EmbeddedResourceLoader.bxn(184577))
        {
            countText.SetText(count.ToString());
            countText.SetVisible(Core.EmbeddedResourceLoader.bxn(184581) != 0);
        }
    }

    /// <summary>
    /// Same flow as SetItem with a different frame prefix. There is no extra scale factor and no
    /// overlay, and the subSprite scale is left as SetSizeScale set it.
    /// </summary>
    public virtual void SetSecondaryItem(string item_str, int count)
    {
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184585) != 0);
        subSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184589) != 0);
        SetSizeScale(size_scale_);
        mainSprite.SetScale(new Vector3(Core.EmbeddedResourceLoader.bxn(184593), Core.EmbeddedResourceLoader.bxn(184597), Core.EmbeddedResourceLoader.bxn(184601)) * size_scale_);
        if ((bool)countText)
        {
            countText.SetVisible(Core.EmbeddedResourceLoader.bxn(184605) != 0);
        }
        if ((bool)titleText)
        {
            titleText.SetVisible(Core.EmbeddedResourceLoader.bxn(184609) != 0);
        }
        mainSprite.SetSprite4(Core.SpriteCache.pub().__n4bf5122f344554c53bde2ebb(), RuntimeServices.op_Addition(Core.SecondaryResourceLoader.bxs(212316), item_str));
        mainSprite.SetVisible(Core.EmbeddedResourceLoader.bxn(184613) != 0);
        float depth = Core.EmbeddedResourceLoader.ste(184617);
        Vector3 localPosition = mainSprite.cachedTransform.localPosition;
        localPosition.z = depth;
        mainSprite.cachedTransform.localPosition = localPosition;
        if ((bool)countText && count > Core.EmbeddedResourceLoader.bxn(184621))
        {
            countText.SetText(count.ToString());
            countText.SetVisible(Core.EmbeddedResourceLoader.bxn(184625) != 0);
        }
    }

    /// <summary>
    /// Does nothing when the cell has no effect sprite.
    /// </summary>
    public virtual void ShowEffect(bool show)
    {
        if ((bool)effectSprite)
        {
            effectSprite.SetVisible(show);
        }
    }

    /// <summary>
    /// SetHighlighted and SetActive both just toggle the effect sprite.
    /// </summary>
    public virtual void SetHighlighted(bool show) { ShowEffect(show); }
    public virtual void SetActive(bool show) { ShowEffect(show); }

    public virtual void SetCountColor(Color color)
    {
        if ((bool)countText)
        {
            countText.SetColor(color);
        }
    }

    /// <summary>
    /// Applies the same tint to both sprites. Note that OnRelease always resets them to white, so a
    /// tint does not survive a press.
    /// </summary>
    public virtual void SetSpriteColor(Color color)
    {
        if ((bool)countText)
        {
            mainSprite.SetColor(color);
            subSprite.SetColor(color);
        }
    }

    /// <summary>
    /// Only stored here; OnPress reads it on the next press.
    /// </summary>
    public virtual void SetPressAlpha(float alpha)
    {
        pressAlpha = alpha;
    }

    /// <summary>
    /// Enabling sets the hit box and registers OnPress and OnRelease as the enter and exit
    /// callbacks. The box size uses size_scale_ as it is at this moment, so a later SetSizeScale
    /// does not resize it. Disabling clears the flag and both callbacks but leaves the box geometry
    /// unchanged.
    /// </summary>
    public virtual void SetClickable(bool sw)
    {
        if (sw)
        {
            bounding_box_clickable_ = Core.EmbeddedResourceLoader.bxn(184933) != 0;
            bounding_box_origin_ = new Vector4(Core.EmbeddedResourceLoader.ste(184937), Core.EmbeddedResourceLoader.ste(184941), Core.EmbeddedResourceLoader.bxn(184945), Core.EmbeddedResourceLoader.bxn(184949));
            SetSize(new Vector4(Core.EmbeddedResourceLoader.bxn(184953), Core.EmbeddedResourceLoader.bxn(184957), (float)Core.EmbeddedResourceLoader.bxn(184961) * size_scale_, (float)Core.EmbeddedResourceLoader.bxn(184965) * size_scale_));
            SetEnterCallback(new CompilerGenerated.VoidCallback(OnPress));
            SetExitCallback(new CompilerGenerated.VoidCallback(OnRelease));
        }
        else
        {
            bounding_box_clickable_ = Core.EmbeddedResourceLoader.bxn(184969) != 0;
            SetEnterCallback(null);
            SetExitCallback(null);
        }
    }

    private void OnPress()
    {
        if (!(pressAlpha <= Core.EmbeddedResourceLoader.bxn(184973)))
        {
            // Each color channel is a loaded base minus pressAlpha, so raising pressAlpha by 0.1
            // lowers every channel by 0.1. The three-argument Unity Color constructor sets alpha
            // to 1.
            Color color = new Color(Core.EmbeddedResourceLoader.bxn(184977) - pressAlpha, Core.EmbeddedResourceLoader.bxn(184981) - pressAlpha, Core.EmbeddedResourceLoader.bxn(184985) - pressAlpha);
            colorsSaved = true;
            mainSprite.SetColor(color);
            subSprite.SetColor(color);
            if ((bool)countText)
            {
                // The current color is saved before darkening. Multiplying a Color by a float
                // scales all four channels, alpha included.
                savedCountColor = countText.GetColor();
                countText.SetColor(savedCountColor * (float)(Core.EmbeddedResourceLoader.bxn(184989) - pressAlpha));
            }
            if ((bool)titleText)
            {
                savedTitleColor = titleText.GetBaseColor();
                titleText.SetBaseColor(savedTitleColor * (float)(Core.EmbeddedResourceLoader.bxn(184993) - pressAlpha));
            }
        }
    }

    /// <summary>
    /// Both sprites are always reset to white, whatever color they had before the press. The texts
    /// go back to their saved colors only after a press has set colorsSaved.
    /// </summary>
    private void OnRelease()
    {
        mainSprite.SetColor(Color.white);
        subSprite.SetColor(Color.white);
        if ((bool)countText && colorsSaved)
        {
            countText.SetColor(savedCountColor);
        }
        if ((bool)titleText && colorsSaved)
        {
            titleText.SetBaseColor(savedTitleColor);
        }
        colorsSaved = false;
    }
}
