/*
 * Builds the lobby's list of costume banners. LoadBanners reads the banner data, sorts it by
 * number and requests each banner's localized image. When that request finishes, ImageLoader asks
 * for the default image of any banner that still has neither sprite, and then the pool is filled.
 * The pool calls SetupEntry once per index; it picks a sprite and lays out text and a clickable
 * button from the banner's layout dictionary, with ReadLayoutRect turning each layout entry into a
 * rectangle measured from the sprite's centre. Attach must run before the cancel or banner buttons
 * fire, because both report through the stored lobby, and ready turns true only once the pool has
 * been filled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

[System.SerializableAttribute()]
public class DFCostumeBannerPanel : JObject {
    
    /// <summary>
    /// Set in Attach and read by NotifyLobby and by every EntrySubmitter, so a button press before
    /// Attach has no lobby to reach.
    /// </summary>
    private DFLobbyMaster lobby;

    /// <summary>
    /// Found under "Content List" in OnInitialize; filled with one item per banner by RebuildPool
    /// or by ImageLoader when no images are missing.
    /// </summary>
    private DFObjectPool pool;

    /// <summary>
    /// Kept sorted ascending by GetNumber; SetupEntry receives a pool index and reads this array at
    /// that same position, so item order follows this order.
    /// </summary>
    private DFCostumeBannerData[] banners;

    private DFButton2 cancelButton;

    /// <summary>
    /// Cleared by Attach and set after the pool is filled, so IsReady reports false for the whole
    /// time images are still loading.
    /// </summary>
    private bool ready;

    public DFCostumeBannerPanel() {
    }

    /// <summary>
    /// The pool lookup must happen here, before LoadBanners, because both fill paths use the pool.
    /// The panel also starts hidden.
    /// </summary>
    public override void OnInitialize() {
        this.pool = ((DFObjectPool)(this.FindChild("Content List")));
        this.SetVisible((((int)(0)) != 0));
    }

    /// <summary>
    /// Also clears ready, so attaching again makes IsReady false until the next load completes.
    /// </summary>
    public virtual void Attach(DFLobbyMaster lobbyMaster) {
        this.lobby = lobbyMaster;
        this.cancelButton = ((DFButton2)(this.FindChild("Cancel Btn")));
        this.cancelButton.__n1e41fa5a397c649fafed65ef(((Boo.Lang.ICallable)(new CompilerGenerated.VoidCallback(this.NotifyLobby))));
        this.ready = (((int)(0)) != 0);
    }

    /// <summary>
    /// Loads in two stages. This pass requests every localized image, and its callback runs
    /// ImageLoader.LoadMissingImages, which shares this IndexHolder and resets Index to 0 before
    /// its own loop.
    /// </summary>
    public virtual void LoadBanners() {
        DFCostumeBannerPanel.IndexHolder state = new DFCostumeBannerPanel.IndexHolder();
        this.banners = Core.DataManager.fej().__nf299791cddd3d6664f667084();
        // For example, banners numbered 7, 3, 5 end up as 3, 5, 7. Array.Sort is not stable, so
        // banners with equal numbers have no fixed order.
        System.Array.Sort<DFCostumeBannerData>(this.banners, new System.Comparison<DFCostumeBannerData>(this.CompareByRank));

        System.Collections.Generic.List<string> imageNames = new System.Collections.Generic.List<string>();

        state.Index = ((int)(0));

        while (state.Index < this.banners.Length) {
            imageNames.Add(this.banners[state.Index].GetLocalizedName());
            state.Index = (state.Index + ((int)(1)));
        }

        // LoadMissingImages runs only after this request reports back, so the check for missing
        // sprites sees what this pass fetched.
        OnlineImageManager.GetInstance().LoadImages(imageNames, ((Boo.Lang.ICallable)(new CompilerGenerated.VoidCallback(new DFCostumeBannerPanel.ImageLoader(this, state).LoadMissingImages))));
    }

    /// <summary>
    /// The pool calls this once per item with its index into banners. The localized sprite is
    /// preferred and the default sprite is the fallback; if neither is loaded, the method returns
    /// before touching the item.
    /// </summary>
    private void SetupEntry(int index, JObject item) {
        UnityEngine.Sprite sprite = OnlineImageManager.GetInstance().GetSprite(banners[index].GetLocalizedName());

        if (sprite == null) {
            sprite = OnlineImageManager.GetInstance().GetSprite(banners[index].GetDefaultName());
        }

        if (sprite == null) {
            return;
        }

        JSimpleSprite spriteObject = ((JSimpleSprite)(((JObject)(item.FindChild("Sprite"))) as JSimpleSprite));

        ((JObject)(spriteObject)).SetVisible((((int)(1)) != 0));

        spriteObject.GetSpriteRenderer().sprite = sprite;

        // A new holder is made per entry, so each item's button submits its own banner's step and
        // not the last one built.
        DFCostumeBannerPanel.EntryHolder holder = new DFCostumeBannerPanel.EntryHolder();

        holder.Entry = new Core.TutorialStep(((int)(155)), banners[index].GetCostumeId(), ((int)(0)), Core.GameConfig.rkb().__nffe679bb831c95b67dc17819(), ((int)(0)), ((int)(0)));

        System.Collections.Generic.Dictionary<string, object> layout = banners[index].GetVariantData();
        string iconName = banners[index].GetIconName();
        float displayScale = banners[index].GetDisplayScale();

        // With no layout dictionary, only the sprite is set and none of the text or button
        // children are changed.
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(layout, null)) {
            JDynamicText profileText = ((JDynamicText)(((JObject)(item.FindByPath("Profile Panel/Value Text"))) as JDynamicText));
            JDynamicText titleText = ((JDynamicText)(((JObject)(item.FindByPath("Title Panel/Value Text"))) as JDynamicText));
            JDynamicText descText = ((JDynamicText)(((JObject)(item.FindByPath("Desc Panel/Value Text"))) as JDynamicText));
            JDynamicText valueText = ((JDynamicText)(((JObject)(item.FindChild("Value Text"))) as JDynamicText));
            JDynamicText detailText = ((JDynamicText)(((JObject)(item.FindByPath("Detail Panel/Detail Text"))) as JDynamicText));
            DFButton2 bannerButton = ((DFButton2)(((JObject)(item.FindChild("Banner Btn"))) as DFButton2));

            UnityEngine.Vector4 infoRect = new UnityEngine.Vector4();

            if (layout.ContainsKey("Info")) {
                object infoValue = layout["Info"];

                if (!(infoValue is System.Collections.Generic.Dictionary<string, object>)) {
                    infoValue = Boo.Lang.Runtime.RuntimeServices.Coerce(infoValue, typeof(System.Collections.Generic.Dictionary<string, object>));
                }

                // The Info rectangle sets the button's area and gives the width that the profile
                // and title sizes are taken from.
                infoRect = this.ReadLayoutRect(((System.Collections.Generic.Dictionary<string, object>)(infoValue)), sprite);

                float anchorX = 81;
                float anchorY = 594;
                float rectX = infoRect.x;
                float rectWidth = infoRect.z;
                float divisor = 1;

                // Because the divisor is 1, the last two components are the right and bottom edges
                // of the Info rectangle; for example, x of -100 and width 300 give 200. This is
                // only the fallback position used when there is no profile layout.
                UnityEngine.Vector4 profilePosition = new UnityEngine.Vector4(anchorX, anchorY, (rectX + (rectWidth / divisor)), (infoRect.y + (infoRect.w / 1)));

                if (layout.ContainsKey("Profile Panel/Value Text")) {
                    object profileValue = layout["Profile Panel/Value Text"];

                    if (!(profileValue is System.Collections.Generic.Dictionary<string, object>)) {
                        profileValue = Boo.Lang.Runtime.RuntimeServices.Coerce(profileValue, typeof(System.Collections.Generic.Dictionary<string, object>));
                    }

                    UnityEngine.Vector4 rect = this.ReadLayoutRect(((System.Collections.Generic.Dictionary<string, object>)(profileValue)), sprite);
                    // The layout width doubles as the font size and is clamped to at least 1; for
                    // example, W of 0 gives 1 and W of 48 gives 48.
                    profileText.SetFontSize(((int)((rect.z <= ((int)(0)) ? ((int)(1)) : rect.z))));
                    // When a profile layout exists, its x and y take the place of the Info-derived
                    // edges as the last two position components.
                    profilePosition = new UnityEngine.Vector4(((int)(125)), ((int)(129)), rect.x, rect.y);
                } else {
                    profileText.SetFontSize(((int)(150)));
                }

                profileText.scale_to_fit_ = (((int)(1)) != 0);
                // The font size just chosen becomes the limit for scale-to-fit.
                profileText.scale_max_size_ = profileText.GetFontSize();
                ((JObject)(profileText)).__n9ddee67f21f22b7d7795f6f6(((float)(4)));
                ((JObject)(profileText)).SetSize(new UnityEngine.Vector4(((int)(324)), ((int)(65)), (infoRect.z - ((int)(638))), ((int)(56))));
                // With no icon name, the text comes from a lookup chain keyed by the banner's
                // costume id; with one, GetFontName maps the icon name and falls back to a fixed
                // font path.
                profileText.SetText((iconName != null ? this.GetFontName(iconName) : Core.ProgressTracker.jpv().__n9652595f37edd08c51dfa265(Core.DataManager.fej().__n58f7b0780592032e4d8602a3(banners[index].GetCostumeId()))));
                ((JObject)(profileText)).SetPosition((profilePosition - new UnityEngine.Vector4(((int)(313)), ((int)(0)), ((int)(30)), (profileText.GetFontSize() * 1))));
                ((JObject)(profileText)).SetVisible((((int)(1)) != 0));

                if (layout.ContainsKey("Title Panel/Value Text")) {
                    object titleValue = layout["Title Panel/Value Text"];

                    if (!(titleValue is System.Collections.Generic.Dictionary<string, object>)) {
                        titleValue = Boo.Lang.Runtime.RuntimeServices.Coerce(titleValue, typeof(System.Collections.Generic.Dictionary<string, object>));
                    }

                    UnityEngine.Vector4 rect = this.ReadLayoutRect(((System.Collections.Generic.Dictionary<string, object>)(titleValue)), sprite);
                    titleText.SetFontSize(((int)((rect.z <= ((int)(0)) ? ((int)(1)) : rect.z))));
                    titleText.scale_to_fit_ = (((int)(1)) != 0);
                    titleText.scale_max_size_ = titleText.GetFontSize();
                    ((JObject)(titleText)).SetSize(new UnityEngine.Vector4(((int)(266)), ((int)(44)), (infoRect.z - ((int)(435))), ((int)(80))));
                    // The text depends on GetScaledFontName, so the number inside it shrinks when
                    // the tracked size is larger than the banner's display scale.
                    titleText.SetText(this.GetScaledFontName(iconName, displayScale));
                    ((JObject)(titleText)).SetPosition(new UnityEngine.Vector4(((int)(760)), ((int)(17)), rect.x, (rect.y - (titleText.GetFontSize() * 0.8f))));
                    ((JObject)(titleText)).SetAlpha(((float)(1)));
                    ((JObject)(titleText)).SetVisible((((int)(1)) != 0));
                } else {
                    ((JObject)(titleText)).SetVisible((((int)(0)) != 0));
                }

                ((JObject)(bannerButton)).SetPosition(new UnityEngine.Vector4(((int)(0)), ((int)(7)), infoRect.x, infoRect.y));
                ((JObject)(bannerButton)).SetSize(new UnityEngine.Vector4(((int)(15)), ((int)(15)), infoRect.z, infoRect.w));
                bannerButton.SetHighlightAlpha(((float)(1)));
                ((JObject)(bannerButton)).SetVisible((((int)(1)) != 0));

                // Only banners with an Info layout get a working button; without one, the button
                // stays hidden and has no callback added here.
                bannerButton.__n1e41fa5a397c649fafed65ef(((Boo.Lang.ICallable)(new CompilerGenerated.VoidCallback(new DFCostumeBannerPanel.EntrySubmitter(holder, this).SubmitEntry))));
            } else {
                ((JObject)(bannerButton)).SetVisible((((int)(0)) != 0));
                ((JObject)(profileText)).SetVisible((((int)(0)) != 0));
                ((JObject)(titleText)).SetVisible((((int)(0)) != 0));
            }

            // The date is shown only when the layout has a Date entry and the banner has date
            // text; otherwise descText is hidden.
            if (layout.ContainsKey("Date") && (banners[index].GetDateRangeText() != null)) {
                object dateValue = layout["Date"];

                if (!(dateValue is System.Collections.Generic.Dictionary<string, object>)) {
                    dateValue = Boo.Lang.Runtime.RuntimeServices.Coerce(dateValue, typeof(System.Collections.Generic.Dictionary<string, object>));
                }

                UnityEngine.Vector4 rect = this.ReadLayoutRect(((System.Collections.Generic.Dictionary<string, object>)(dateValue)), sprite);

                descText.scale_to_fit_ = (((int)(1)) != 0);
                // The cap comes from titleText's font size, so the date's scale-to-fit limit
                // follows whatever size the title was last given.
                descText.scale_max_size_ = titleText.GetFontSize();
                ((JObject)(descText)).SetSize(new UnityEngine.Vector4(((int)(255)), ((int)(50)), rect.z, rect.w));
                descText.SetText(banners[index].GetDateRangeText());
                ((JObject)(descText)).SetPosition(new UnityEngine.Vector4(((int)(35)), ((int)(15)), rect.x, (rect.y - (titleText.GetFontSize() * 0.8f))));
                ((JObject)(descText)).SetAlpha(((float)(1)));
                ((JObject)(descText)).SetVisible((((int)(1)) != 0));
            } else {
                ((JObject)(descText)).SetVisible((((int)(0)) != 0));
            }

            if (layout.ContainsKey("Value Text")) {
                object valueLayout = layout["Value Text"];

                if (!(valueLayout is System.Collections.Generic.Dictionary<string, object>)) {
                    valueLayout = Boo.Lang.Runtime.RuntimeServices.Coerce(valueLayout, typeof(System.Collections.Generic.Dictionary<string, object>));
                }

                UnityEngine.Vector4 rect = this.ReadLayoutRect(((System.Collections.Generic.Dictionary<string, object>)(valueLayout)), sprite);
                valueText.scale_to_fit_ = (((int)(1)) != 0);
                valueText.scale_max_size_ = valueText.GetFontSize();
                ((JObject)(valueText)).SetSize(new UnityEngine.Vector4(((int)(252)), ((int)(50)), rect.z, rect.w));
                // Shows the banner's profile key; the Detail branch below writes the same key into
                // detailText.
                valueText.SetText(banners[index].GetProfileKey());
                ((JObject)(valueText)).SetPosition(new UnityEngine.Vector4(((int)(36)), ((int)(17)), rect.x, (rect.y - (titleText.GetFontSize() * 0.8f))));
                ((JObject)(valueText)).SetAlpha(((float)(1)));
                ((JObject)(valueText)).SetVisible((((int)(1)) != 0));
            } else {
                ((JObject)(valueText)).SetVisible((((int)(0)) != 0));
            }

            if (layout.ContainsKey("Detail Panel/Detail Text")) {
                object detailValue = layout["Detail Panel/Detail Text"];

                if (!(detailValue is System.Collections.Generic.Dictionary<string, object>)) {
                    detailValue = Boo.Lang.Runtime.RuntimeServices.Coerce(detailValue, typeof(System.Collections.Generic.Dictionary<string, object>));
                }

                UnityEngine.Vector4 rect = this.ReadLayoutRect(((System.Collections.Generic.Dictionary<string, object>)(detailValue)), sprite);
                detailText.SetFontSize(((int)((rect.z <= ((int)(0)) ? ((int)(1)) : rect.z))));
                detailText.scale_to_fit_ = (((int)(1)) != 0);
                detailText.scale_max_size_ = titleText.GetFontSize();
                ((JObject)(detailText)).SetSize(new UnityEngine.Vector4(((int)(250)), ((int)(50)), rect.z, rect.w));
                detailText.SetText(banners[index].GetProfileKey());
                ((JObject)(detailText)).SetPosition(new UnityEngine.Vector4(((int)(20)), ((int)(15)), rect.x, (rect.y - (titleText.GetFontSize() * 0.8f))));
                ((JObject)(detailText)).SetAlpha(((float)(1)));
                ((JObject)(detailText)).SetVisible((((int)(1)) != 0));
            } else {
                ((JObject)(detailText)).SetVisible((((int)(0)) != 0));
            }
        }
    }

    /// <summary>
    /// Maps X, Y, W and H onto x, y, z and w. A missing key leaves 0, and "Width" is read after
    /// "W", so it wins when both are present. When a sprite is given, half its size is then
    /// subtracted so that the coordinates are measured from its centre; for example, a 400×200
    /// sprite with X 250 and Y 120 gives x 50 and y 20.
    /// </summary>
    private UnityEngine.Vector4 ReadLayoutRect(System.Collections.Generic.Dictionary<string, object> values, UnityEngine.Sprite sprite) {
        UnityEngine.Vector4 result = new UnityEngine.Vector4(((int)(0)), ((int)(0)), ((int)(0)), ((int)(0)));

        if (values.ContainsKey("X")) {
            result.x = Core.DefaultOptions.stj(values["X"]);
        }

        if (values.ContainsKey("Y")) {
            result.y = Core.DefaultOptions.stj(values["Y"]);
        }

        if (values.ContainsKey("W")) {
            result.z = Core.DefaultOptions.stj(values["W"]);
        }

        if (values.ContainsKey("H")) {
            result.w = Core.DefaultOptions.stj(values["H"]);
        }

        if (values.ContainsKey("Width")) {
            result.z = Core.DefaultOptions.stj(values["Width"]);
        }

        if (sprite != null) {
            result.y = (result.y - (sprite.rect.height / 2f));
            result.x = (result.x - (sprite.rect.width / 2f));
        }

        return result;
    }

    /// <summary>
    /// Returns a fixed font path whenever the tracker lookup gives null, so callers never get null
    /// here.
    /// </summary>
    private string GetFontName(string key) {
        string fontName = Core.ProgressTracker.jpv().__n9652595f37edd08c51dfa265(key);

        return (fontName != null ? fontName : "Fonts/Nanum/NanumR");
    }

    /// <summary>
    /// Rewrites the first decimal number in a font name. The ratio is the tracked size divided by
    /// scale, and only a ratio above 1 shrinks the number; for example, size 300 and scale 100 give
    /// ratio 3, so 12.5 becomes 4.1667 and is written as "4". A zero scale with a positive size
    /// gives an infinite ratio and a size of 0.
    /// </summary>
    private string GetScaledFontName(string key, float scale) {
        float size = Core.ProgressTracker.jpv().__n8f11b05da785e43e713d0377(key);
        float ratio = (size / scale);
        string fontName = this.GetFontName(key);
        // For names that contain any of these style words, "Mega" is removed first and then "Bold"
        // becomes "Mega", so a name never ends up with "Mega" twice.
        if ((fontName.IndexOf("Regular") >= ((int)(0))) || ((fontName.IndexOf("Heavy") >= ((int)(0))) || ((fontName.IndexOf("Bold") >= ((int)(0))) || ((fontName.IndexOf("Black") >= ((int)(0))) || (fontName.IndexOf("Thin") >= ((int)(0)))))))
        { fontName = fontName.Replace("Mega", string.Empty).Replace("Bold", "Mega"); }
        float baseSize = ((float)(1000));
        // Group 1 needs a dot and digits, so whole numbers like "12" never match while "12.5" or
        // ".5" do. With no match, the name is returned with only the style change.
        string pattern = ".?(\\d*(\\.\\d+))";
        System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(fontName, pattern);
        if ((matches != null)) {
            if ((matches.Count > ((int)(0))))
                baseSize = float.Parse(matches[((int)(0))].Groups[((int)(1))].Value, System.Globalization.CultureInfo.InvariantCulture);
        }
        float scaledSize = baseSize;

        if (!(ratio <= ((int)(1)))) {
            scaledSize = (scaledSize / ratio);
        }

        if ((matches != null)) {
            if ((matches.Count > ((int)(0)))) {
                string source = fontName;
                string sizeText = matches[((int)(0))].Groups[((int)(1))].Value;
                // Mathf.Round sends halves to the even number, so a ratio of 1 or less turns 12.5
                // into "12".
                float rounded = Mathf.Round(scaledSize);

                // Replace swaps every occurrence of the matched text, not only the first match.
                return source.Replace(sizeText, rounded.ToString("F0"));
            }
        }

        return fontName;
    }

    public virtual void ApplyVisibility() {
        this.SetVisible((((int)(0)) != 0));
    }

    public virtual bool IsReady() {
        return this.ready;
    }

    /// <summary>
    /// Bound to the cancel button in Attach; it needs lobby to have been set.
    /// </summary>
    internal void NotifyLobby() {
        this.lobby.__n2bc88c94aea0ca2beb655111();
    }

    /// <summary>
    /// Returns the difference of the two numbers: a negative result puts first before second, and
    /// equal numbers give 0.
    /// </summary>
    internal int CompareByRank(DFCostumeBannerData first, DFCostumeBannerData second) {
        return (first.GetNumber() != second.GetNumber() ? (first.GetNumber() - second.GetNumber()) : ((int)(0)));
    }

    /// <summary>
    /// The callback for the second image request. It fills the pool with one item per banner and
    /// then marks the panel ready.
    /// </summary>
    internal void RebuildPool() {
        this.pool.__neacf92248fb326c695e12781(this.banners.Length, ((Boo.Lang.ICallable)(new CompilerGenerated.ItemCallback(this.SetupEntry))));
        this.ready = (((int)(1)) != 0);
    }

    [System.SerializableAttribute()]
    internal sealed class IndexHolder {
        /// <summary>
        /// A counter shared between LoadBanners and ImageLoader; each loop resets it to 0 before
        /// use.
        /// </summary>
        internal int Index;
    }

    [System.SerializableAttribute()]
    internal sealed class EntryHolder {
        internal Core.TutorialStep Entry;
    }

    [System.SerializableAttribute()]
    internal sealed class ImageLoader {
        internal DFCostumeBannerPanel panel;

        internal DFCostumeBannerPanel.IndexHolder state;

        public ImageLoader(DFCostumeBannerPanel owner, DFCostumeBannerPanel.IndexHolder holder) {
            panel = owner;
            state = holder;
        }

        /// <summary>
        /// Collects every banner that has neither its localized nor its default sprite, and
        /// requests the default names only. It fills the pool at once when nothing is missing, or
        /// through RebuildPool after that request returns.
        /// </summary>
        public void LoadMissingImages() {
            System.Collections.Generic.List<string> missing = new System.Collections.Generic.List<string>();

            state.Index = ((int)(0));

            while (state.Index < panel.banners.Length) {
                if ((OnlineImageManager.GetInstance().GetSprite(panel.banners[state.Index].GetLocalizedName()) == null) && (OnlineImageManager.GetInstance().GetSprite(panel.banners[state.Index].GetDefaultName()) == null)) {
                    // Only the default name is requested again, so a banner whose localized image
                    // failed is shown with its default image if that loads.
                    missing.Add(panel.banners[state.Index].GetDefaultName());
                }
                state.Index = (state.Index + ((int)(1)));
            }

            if (missing.Count > ((int)(0))) {
                OnlineImageManager.GetInstance().LoadImages(missing, ((Boo.Lang.ICallable)(new CompilerGenerated.VoidCallback(panel.RebuildPool))));
            } else {
                // Does the same as RebuildPool, for when no second request is needed.
                panel.pool.__neacf92248fb326c695e12781(panel.banners.Length, ((Boo.Lang.ICallable)(new CompilerGenerated.ItemCallback(panel.SetupEntry))));
                panel.ready = (((int)(1)) != 0);
            }
        }
    }

    [System.SerializableAttribute()]
    internal sealed class EntrySubmitter {
        internal DFCostumeBannerPanel.EntryHolder holder;

        internal DFCostumeBannerPanel owner;

        public EntrySubmitter(DFCostumeBannerPanel.EntryHolder entryHolder, DFCostumeBannerPanel panel) {
            holder = entryHolder;
            owner = panel;
        }

        public void SubmitEntry() {
            // Sends the step built in SetupEntry for this button's banner to the lobby.
            owner.lobby.__n0bd232eeba591149df623af4(holder.Entry);
        }
    }
}
