/*
 * Shows localized text through a TextMesh and keeps optional outline and drop-shadow copies, held
 * as child TextMeshes, in step with it. OnInitialize finds the decoration children and applies the
 * locale font; after that SetText is the single path for content. SetText wraps or scales the
 * source text against the layout width, then copies a tag-free version to every decoration. The
 * applied* fields remember what was last pushed to the meshes, so OnShow can detect edits to the
 * public fields and reapply only what differs. Font, size, spacing, color and visibility setters
 * each fan out to the main mesh, the border copies and the shadow copy.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;

[Serializable]
[RequireComponent(typeof (TextMesh))]
public class JDynamicText : JObject
{
    /// <summary>
    /// One unit direction per border copy, ordered left, up-left, up and on clockwise. Each is
    /// multiplied by the border width and 0.01 to place its copy.
    /// </summary>
    [NonSerialized] private static Vector3[] decorationOffsets;

    private TextMesh textMesh;
    
    /// <summary>
    /// The unwrapped text last given to SetText. Rewraps start from this rather than from the mesh,
    /// which may hold inserted line breaks.
    /// </summary>
    private string sourceText;
    
    /// <summary>
    /// The text the mesh showed after the last SetText. OnShow compares it with the mesh to notice
    /// text that was set on the mesh directly.
    /// </summary>
    private string appliedText;
    
    /// <summary>
    /// Locale key. When it is non-empty, ApplyFont and OnShow replace the text with its localized
    /// string.
    /// </summary>
    public string string_code_;
    
    private string appliedStringCode;
    
    public string[] string_args_;
    
    public bool word_wrap_;
    
    public bool word_break_;
    
    public bool size_fit_to_text_;
    
    /// <summary>
    /// Mirrors the mesh font and size so CalcSize measures text in the same metrics; every font or
    /// size change must update it too.
    /// </summary>
    private GUIStyle measureStyle;
    
    public int border_width_;
    
    public Color border_color_;
    
    /// <summary>
    /// The width the border copies were last laid out for. Zero means they are not laid out, and
    /// only a move away from zero makes SetBorderWidth place them.
    /// </summary>
    private int appliedBorderWidth;
    
    private List<TextMesh> borderMeshes;
    
    private int appliedFontSize;
    
    public bool shadow_;
    
    public Vector2 shadow_distance_;
    
    public Color shadow_color_;
    
    private bool appliedShadow;
    
    private Vector2 appliedShadowDistance;
    
    private TextMesh shadowMesh;
    
    private Color baseColor;
    
    /// <summary>
    /// Multiplied into the base, border and shadow colors; SetColorTint forces its alpha to the
    /// text's current alpha.
    /// </summary>
    private Color colorTint;
    
    public bool bold_font_;
    
    public bool really_use_decorations_;
    
    public bool scale_to_fit_;
    
    public float scale_max_size_;
    
    /// <summary>
    /// Offset per font-size unit. ApplyFont chooses it per font and UpdateOffsetFromFontSize uses
    /// it.
    /// </summary>
    private Vector2 sizePerFontSize;
    
    public JDynamicText()
    {
        sourceText = string.Empty;
        appliedText = string.Empty;
        string_code_ = string.Empty;
        appliedStringCode = string.Empty;
        border_color_ = Color.black;
        shadow_distance_ = Vector2.zero;
        shadow_color_ = Color.black;
        appliedShadowDistance = Vector2.zero;
        colorTint = Color.white;
        sizePerFontSize = new Vector2((float) 12, (float) 15);
    }
    
    static JDynamicText()
    {
        Vector3[] offsets;
        offsets = new Vector3[8];
        offsets[0] = new Vector3((float) -1, (float) 0, (float) 0);
        offsets[1] = new Vector3((float) -1, (float) 1, (float) 0);
        offsets[2] = new Vector3((float) 0, (float) 1, (float) 0);
        offsets[3] = new Vector3((float) 1, (float) 1, (float) 0);
        offsets[4] = new Vector3((float) 1, (float) 0, (float) 0);
        offsets[5] = new Vector3((float) 1, (float) -1, (float) 0);
        offsets[6] = new Vector3((float) 0, (float) -1, (float) 0);
        offsets[7] = new Vector3((float) -1, (float) -1, (float) 0);
        decorationOffsets = offsets;
    }
    
    /// <summary>
    /// Order matters here. The list must exist before CollectDecorationChildren fills it.
    /// appliedBorderWidth must be zero so SetBorderWidth lays the borders out from scratch.
    /// ApplyFont runs last so the locale font and the string code reach the mesh and every
    /// decoration found above.
    /// </summary>
    public override void OnInitialize()
    {
        textMesh = GetComponent(typeof(TextMesh)) as TextMesh;
        textMesh.GetComponent<Renderer>().enabled = IsActiveAndVisible();
        float alpha;
        // The starting alpha is the product of baseAlpha and alpha_ from the base class.
        alpha = baseAlpha * alpha_;
        Color color;
        color = textMesh.color;
        color.a = alpha;
        textMesh.color = color;
        textMesh.characterSize = (float) 0.1;
        // The text the mesh was authored with becomes the source text until a string code replaces
        // it.
        sourceText = textMesh.text;
        baseColor = textMesh.color;
        measureStyle = new GUIStyle();
        measureStyle.font = textMesh.font;
        measureStyle.fontSize = textMesh.fontSize;
        borderMeshes = new List<TextMesh>();
        appliedFontSize = textMesh.fontSize;
        appliedBorderWidth = 0;
        CollectDecorationChildren();
        SetBorderWidth(border_width_);
        SetShadow(shadow_, shadow_distance_);
        ApplyFont(null);
    }
    
    public override void OnPressed()
    {
        // Re-running SetText rewraps the source text with the current width and settings.
        SetText(sourceText);
    }
    
    private void UpdateOffsetFromFontSize()
    {
        // For example, font size 10 with the default factors (12, 15) gives an offset of (120,
        // 150).
        SetOffset(new Vector2(textMesh.fontSize*sizePerFontSize.x, textMesh.fontSize*sizePerFontSize.y));
    }
    
    public override void OnShow()
    {
        // If the mesh text differs from appliedText, it is adopted as the new source text and the
        // method returns at once, so the remaining checks wait for the next call.
        if (textMesh != null)
            if (textMesh.text != appliedText)
            {
                SetText(textMesh.text);
                return;
            }
        if (border_width_ != appliedBorderWidth)
            SetBorderWidth(border_width_);
        if (textMesh.fontSize != appliedFontSize)
            SetFontSize(textMesh.fontSize);
        if (shadow_ != appliedShadow || shadow_distance_ != appliedShadowDistance)
            SetShadow(shadow_, shadow_distance_);
        if (string_code_ != appliedStringCode)
        {
            // The code is recorded before SetText so that a repeated call sees no change;
            // string_args_ are not used on this path.
            appliedStringCode = string_code_;
            SetText(LocaleSettings.GetInstance().GetString(string_code_));
        }
    }

    public virtual void SetWordWrap(bool enabled)
    {
        word_wrap_ = enabled;
        if (textMesh != null)
            SetText(sourceText);
    }
    
    public virtual Vector2 MeasureText()
    {
        return MeasureText(textMesh.text);
    }
    
    public virtual Vector2 MeasureText(string text)
    {
        // The size is in the GUI metrics of measureStyle, not the world-space size of the rendered
        // mesh, which GetBoundsSize returns.
        return measureStyle.CalcSize(new GUIContent(text));
    }
    
    public virtual Vector2 GetBoundsSize()
    {
        Bounds bounds;
        bounds = textMesh.GetComponent<Renderer>().bounds;
        return new Vector2(bounds.size.x, bounds.size.y);
    }
    
    /// <summary>
    /// Builds the result one character at a time. A '&amp;' forces a line break, and characters
    /// inside &lt;...&gt; tags are appended without being measured. Every other character is
    /// measured with tags stripped, and if it would push the line past maxWidth the line is broken
    /// first. A maxWidth of zero or less returns the text unchanged, as does English text holding
    /// the "[c]" marker.
    /// </summary>
    public virtual string WrapText(string text, float maxWidth, bool breakWords)
    {
        if (LocaleSettings.GetInstance() != null)
            if (LocaleSettings.GetInstance().GetLanguage() == "en" && text.Contains("[c]"))
                return text;
        Vector2 size;
        int tagDepth;
        tagDepth = 0;
        char tagOpen;
        tagOpen = "<"[0];
        char tagClose;
        tagClose = ">"[0];
        char lineBreak;
        lineBreak = "&"[0];
        if (maxWidth > 0)
        {
            string line;
            line = string.Empty;
            string wrapped;
            wrapped = string.Empty;
            int index;
            index = 0;
            while (index < text.Length)
            {
                char c;
                c = text[index];
                if (c == lineBreak)
                {
                    wrapped = wrapped + line + "\n";
                    line = string.Empty;
                }
                else
                {
                    if (c == tagOpen)
                        tagDepth += 1;
                    else if (c == tagClose)
                    {
                        tagDepth -= 1;
                        if (tagDepth < 0)
                            tagDepth = 0;
                    }

                    if (tagDepth > 0)
                        line = line + c;
                    else
                    {
                        // Tags are stripped before measuring so markup never adds width.
                        size = measureStyle.CalcSize(new GUIContent(StripTags(line + c)));
                        // Example: if "hello wor" fits but "hello worl" does not, the last space
                        // splits off "hello" plus a newline. "wor" stays as the line, and then 'l'
                        // is appended to it.
                        if (size.x > maxWidth)
                        {
                            int lastBreak;
                            lastBreak = line.LastIndexOf(" ");
                            bool breakAnywhere;
                            breakAnywhere = breakWords;
                            // When the caller did not ask for word breaks, the locale decides. A
                            // true answer is stored in breakWords so later overflows skip the
                            // query.
                            if (!breakAnywhere)
                            {
                                breakAnywhere = LocaleSettings.GetInstance().IsCharacterBreak();
                                breakWords = breakAnywhere;
                            }

                            if (!breakAnywhere)
                                if (lastBreak == -1)
                                {
                                    // There is no space to break at. The scan goes back from the
                                    // end for the longest prefix that fits, counting tag depth
                                    // backwards ('>' opens, '<' closes), so the cut never falls
                                    // inside a tag or just after its '<'.
                                    int cut;
                                    int depth;
                                    depth = 0;
                                    cut = line.Length;
                                    for (; cut >= 1; cut -= 1)
                                    {
                                        char ch;
                                        ch = line[cut - 1];
                                        if (ch == tagClose)
                                            depth += 1;
                                        else if (ch == tagOpen)
                                        {
                                            depth -= 1;
                                            if (depth < 0)
                                                depth = 0;
                                        }

                                        if (depth > 0)
                                            continue;
                                        if (ch == tagOpen)
                                        {
                                            continue;
                                        }

                                        if (measureStyle
                                            .CalcSize(new GUIContent(StripTags(line.Substring(0, cut) + "\n"))).x <=
                                            maxWidth)
                                        {
                                            wrapped = wrapped + line.Substring(0, cut) + "\n";
                                            line = line.Substring(cut);
                                            break;
                                        }
                                    }

                                    // If no prefix fits, a single character moves out without a
                                    // newline so the loop still makes progress.
                                    if (cut == 0)
                                    {
                                        wrapped = wrapped + line.Substring(0, 1);
                                        line = line.Substring(1);
                                    }
                                }
                                else
                                {
                                    // The space itself is dropped, and the text after it carries
                                    // over as the start of the next line.
                                    wrapped = wrapped + line.Substring(0, lastBreak) + "\n";
                                    line = line.Substring(lastBreak + 1);
                                }
                            else
                            {
                                // Character-break mode flushes the whole line as it is and starts
                                // the new line with the overflowing character.
                                wrapped = wrapped + line + "\n";
                                line = string.Empty;
                            }
                        }

                        line = line + c;
                    }
                }

                index += 1;
            }

            if (line.Length > 0)
                wrapped = wrapped + line;
            return wrapped;
        }
        return text;
    }

    public virtual string GetText()
    {
        return textMesh != null ? textMesh.text : null;
    }
    
    public virtual void SetText(string text)
    {
        // A null becomes an empty string, so sourceText and the mesh never hold null.
        if (text == null)
            text = string.Empty;
        sourceText = text;
        Vector2 areaSize;
        areaSize = GetSize();
        Vector2 textSize;
        bool changed;
        changed = true;
        // Wrapping needs word_wrap_, non-empty text, a positive layout width and scale_to_fit_
        // off. Otherwise the text is set as given.
        if (word_wrap_ && text != null && text.Length > 0 && areaSize.x > 0 && !scale_to_fit_)
        {
            string wrapped;
            wrapped = WrapText(text, areaSize.x, word_break_);
            if (textMesh.text != wrapped)
            {
                textMesh.text = wrapped;
                changed = true;
            }
        }
        else
        {
            if (textMesh.text != text)
            {
                textMesh.text = text;
                changed = true;
            }

            if (scale_to_fit_)
            {
                // The scale is layout width over measured width: a 200-unit text in a 100-unit
                // area gives 0.5, and an unknown width on either side leaves 1.
                textSize = measureStyle.CalcSize(new GUIContent(textMesh.text));
                float scale;
                scale = 1;
                if (areaSize.x > 0 && textSize.x > 0)
                    scale = areaSize.x/textSize.x;
                // With active decorations, the transform is scaled instead of the font, so the
                // border and shadow copies shrink along with the text. The scale is clamped to 1,
                // so the text can only shrink.
                if (really_use_decorations_ && (border_width_ > 0 || shadow_))
                {
                    if (scale > 1)
                        scale = 1;
                    SetScaleKeepingFlip(scale);
                }
                else
                {
                    float fontSize;
                    // The font path can also grow text. Example: font size 20 at scale 0.5 becomes
                    // 10, while at scale 3 it becomes 60, cut to scale_max_size_ when that is
                    // positive, and finally truncated to an int.
                    fontSize = textMesh.fontSize*scale;
                    if (scale_max_size_ > 0 && fontSize > scale_max_size_)
                        fontSize = scale_max_size_;
                    textMesh.fontSize = (int) fontSize;
                    measureStyle.fontSize = (int) fontSize;
                    // Recording the size keeps OnShow from treating it as an outside change.
                    appliedFontSize = (int) fontSize;
                }
            }
        }

        appliedText = textMesh.text;
        if (size_fit_to_text_)
        {
            Vector2 fitSize;
            // The element is resized to the measured text with its origin at zero.
            fitSize = measureStyle.CalcSize(new GUIContent(textMesh.text));
            SetSize(new Vector4((float) 0, (float) 0, fitSize.x, fitSize.y));
        }

        if (changed)
        {
            // Decoration copies get the text with tags removed, so only the main mesh renders
            // markup.
            for (int i = 0; i < borderMeshes.Count; i += 1)
                borderMeshes[i].text = StripTags(textMesh.text);
        }

        if (shadowMesh != null)
        {
            if (changed)
                shadowMesh.text = StripTags(textMesh.text);
        }
    }

    public virtual Vector3 GetScale()
    {
        return cachedTransform.localScale;
    }
    
    public override void SetScale(Vector3 scale)
    {
        cachedTransform.localScale = scale;
    }
    
    public virtual void SetAnchor(TextAnchor anchor)
    {
        if (textMesh != null)
            textMesh.anchor = anchor;
    }
    
    public virtual void SetBaseColor(Color color)
    {
        // The stored base keeps its own alpha, but the mesh keeps its current alpha; the displayed
        // color is base times tint.
        baseColor = color;
        color.a = textMesh.color.a;
        textMesh.color = color * colorTint;
    }
    
    public virtual Color GetBaseColor()
    {
        return baseColor;
    }
    
    public virtual void SetColorTint(Color tint)
    {
        colorTint = tint;
        colorTint.a = textMesh.color.a;
        textMesh.color = baseColor * colorTint;
        // Borders are recolored through SetBorderColor. The shadow is rebuilt by switching it off
        // and on, because SetShadow derives its color from shadow_color_ times the new tint.
        if (border_width_ > 0)
            SetBorderColor(border_color_);
        if (shadow_)
        {
            SetShadow(false, shadow_distance_);
            SetShadow(true, shadow_distance_);
        }
    }
    
    public virtual void SetBorderColor(Color color)
    {
        // The stored border color takes the text's alpha before the tint is applied to each copy.
        color.a = textMesh.color.a;
        border_color_ = color;
        for (int i = 0; i < borderMeshes.Count; i += 1)
            borderMeshes[i].color = color * colorTint;
    }

    public virtual int GetFontSize()
    {
        return textMesh.fontSize;
    }
    
    public virtual void SetFontSize(int size)
    {
        // Only a real change propagates. The measure style and the border and shadow copies
        // follow, and the offset is recomputed from the new size.
        if (textMesh.fontSize != size)
        {
            textMesh.fontSize = size;
            measureStyle.fontSize = size;
            for (int i = 0; i < borderMeshes.Count; i += 1)
                borderMeshes[i].fontSize = size;
            UpdateOffsetFromFontSize();
            if (shadowMesh != null)
                shadowMesh.fontSize = size;
        }
    }
    
    public virtual void SetLineSpacing(float spacing)
    {
        if (textMesh.lineSpacing != spacing)
        {
            textMesh.lineSpacing = spacing;
            for (int i = 0; i < borderMeshes.Count; i += 1)
                borderMeshes[i].lineSpacing = spacing;
            if (shadowMesh != null)
                shadowMesh.lineSpacing = spacing;
        }
    }
    
    public virtual float GetLineSpacing()
    {
        return textMesh.lineSpacing;
    }
    
    public virtual int GetBorderWidth()
    {
        return border_width_;
    }
    
    public virtual void SetBorderWidth(int width)
    {
        // Does nothing, not even store the width, when no border children were found. Copies are
        // laid out only on the move from zero to a nonzero width. Each of the first eight goes to
        // its decoration offset times width times 0.01 and copies the main mesh's text settings,
        // font and material. Each is colored border color times tint at the text's alpha. Width
        // zero hides the copies, and a change between two nonzero widths only records the width.
        if (borderMeshes.Count == 0)
            return;
        GameObject borderObject;
        TextMesh borderMesh;
        border_width_ = width;
        float distance;
        distance = border_width_;
        if (border_width_ != appliedBorderWidth)
        {
            if (appliedBorderWidth == 0)
            {
                HideBorderMeshes();
                for (int i = 0; i < 8; i += 1)
                {
                    borderObject = borderMeshes[i].gameObject;
                    borderObject.transform.parent = cachedTransform;
                    // For example, width 2 puts the up-left copy at (-0.02, 0.02, 0).
                    borderObject.transform.localPosition = decorationOffsets[i]*distance*0.01f;
                    borderMesh = borderObject.GetComponent<TextMesh>();
                    borderMesh.text = StripTags(textMesh.text);
                    borderMesh.offsetZ = textMesh.offsetZ + (float) -0.001;
                    borderMesh.characterSize = textMesh.characterSize;
                    borderMesh.lineSpacing = textMesh.lineSpacing;
                    borderMesh.anchor = textMesh.anchor;
                    borderMesh.alignment = textMesh.alignment;
                    borderMesh.tabSize = textMesh.tabSize;
                    borderMesh.fontSize = textMesh.fontSize;
                    borderMesh.fontStyle = textMesh.fontStyle;
                    borderMesh.richText = textMesh.richText;
                    borderMesh.font = textMesh.font;
                    borderMesh.color = border_color_*colorTint;
                    Color color;
                    color = borderMesh.color;
                    color.a = textMesh.color.a;
                    borderMesh.color = color;
                    borderObject.GetComponent<Renderer>().sharedMaterial = GetComponent<Renderer>().sharedMaterial;
                    borderObject.GetComponent<Renderer>().enabled = IsActiveAndVisible();
                    borderObject.SetActive(true);
                    borderMeshes[i] = borderMesh;
                }
            }
            else if (border_width_ == 0)
                HideBorderMeshes();
            appliedBorderWidth = border_width_;
        }
    }
    
    private void CollectDecorationChildren()
    {
        // Expects eight children, plus one for a shadow and four for a border, or none when
        // really_use_decorations_ is off. On a mismatch it logs an error and leaves both
        // decoration slots empty, which turns SetBorderWidth and SetShadow into no-ops.
        borderMeshes.Clear();
        shadowMesh = null;
        int expectedChildren;
        expectedChildren = 8;
        if (shadow_)
            expectedChildren += 1;
        if (border_width_ > 0)
            expectedChildren += 4;
        if (!really_use_decorations_)
            expectedChildren = 0;
        if (cachedTransform.childCount != expectedChildren)
            Debug.LogError("ローカライズ済み文字列に不正な子が存在します childCount: " + cachedTransform.childCount + " num: " +
                           expectedChildren);
        else
        {
            if (cachedTransform.childCount == 0)
                return;
            Transform child;
            // Children with a TextMesh and no JObject are sorted by name: '/word/' ones become
            // border copies and '/shadow/' the shadow. Scanning from the last child fills
            // borderMeshes in reverse child order, and that order decides each copy's offset
            // direction.
            for (int i = cachedTransform.childCount - 1; i >= 0; i -= 1)
            {
                child = cachedTransform.GetChild(i);
                if (child.GetComponent<TextMesh>() != null)
                    if (child.GetComponent<JObject>() == null)
                        if (child.name.Contains("/word/"))
                            borderMeshes.Add(child.GetComponent<TextMesh>());
                        else if (child.name.Contains("/shadow/"))
                            shadowMesh = child.GetComponent<TextMesh>();
            }

            // A final border count other than 8, or 12 with a border, is only logged; the list is
            // kept as found.
            int expectedBorders;
            expectedBorders = 8;
            if (border_width_ > 0)
                expectedBorders = 12;
            if (borderMeshes.Count != expectedBorders)
                Debug.LogError("ローカライズ済み文字列の不正な子が検出されました TextMesh.num: " + borderMeshes.Count);
        }
    }
    
    private void HideBorderMeshes()
    {
        for (int i = 0; i < borderMeshes.Count; i += 1)
            borderMeshes[i].gameObject.SetActive(false);
    }
    
    private void HideShadowMesh()
    {
        if (shadowMesh != null)
            shadowMesh.gameObject.SetActive(false);
    }
    
    public virtual void SetShadow(bool enabled, Vector2 distance)
    {
        // Returns early, leaving shadow_ and the distance untouched, when no shadow child exists.
        // Otherwise the shadow is hidden first and the new state is recorded as applied. If
        // enabled, the shadow is rebuilt to match the main mesh.
        if (shadowMesh == null)
            return;
        HideShadowMesh();
        shadow_distance_ = appliedShadowDistance = distance;
        shadow_ = appliedShadow = enabled;
        float unit;
        GameObject shadowObject;
        TextMesh mesh;
        Color color;
        if (enabled)
        {
            unit = 0.01f;
            shadowObject = shadowMesh.gameObject;
            shadowObject.transform.parent = cachedTransform;
            // Distance (3, -2) puts the shadow at (0.03, -0.02, 0.0001).
            shadowObject.transform.localPosition = new Vector3(distance.x, distance.y, (float) 0.01)*unit;
            mesh = shadowObject.GetComponent<TextMesh>();
            mesh.text = StripTags(textMesh.text);
            mesh.offsetZ = textMesh.offsetZ + (float) -0.1;
            mesh.characterSize = textMesh.characterSize;
            mesh.lineSpacing = textMesh.lineSpacing;
            mesh.anchor = textMesh.anchor;
            mesh.alignment = textMesh.alignment;
            mesh.tabSize = textMesh.tabSize;
            mesh.fontSize = textMesh.fontSize;
            mesh.fontStyle = textMesh.fontStyle;
            mesh.richText = textMesh.richText;
            mesh.font = textMesh.font;
            mesh.color = shadow_color_*colorTint;
            color = mesh.color;
            color.a = textMesh.color.a;
            mesh.color = color;
            shadowObject.GetComponent<Renderer>().sharedMaterial = GetComponent<Renderer>().sharedMaterial;
            shadowObject.GetComponent<Renderer>().enabled = IsActiveAndVisible();
            shadowObject.SetActive(true);
            shadowMesh = mesh;
        }
    }
    
    public override void OnAlphaChanged(float alpha)
    {
        // Only the alpha channel changes on each mesh, so base, tint and decoration colors keep
        // their hues.
        Color color;
        color = textMesh.color;
        color.a = alpha;
        textMesh.color = color;
        if (shadowMesh != null)
        {
            Color shadowColor;
            shadowColor = shadowMesh.color;
            shadowColor.a = alpha;
            shadowMesh.color = shadowColor;
        }

        if (alpha < 0)
            alpha *= 0.8f;
        for (int i = 0; i < borderMeshes.Count; i += 1)
        {
            Color borderColor;
            borderColor = borderMeshes[i].color;
            borderColor.a = alpha;
            borderMeshes[i].color = borderColor;
        }
    }
    
    public override void OnVisibilityChanged(bool visible)
    {
        // Only renderers are toggled, so decoration objects deactivated by HideBorderMeshes or
        // HideShadowMesh stay inactive.
        textMesh.GetComponent<Renderer>().enabled = visible;
        for (int i = 0; i < borderMeshes.Count; i += 1)
            borderMeshes[i].GetComponent<Renderer>().enabled = visible;
        if (shadowMesh != null)
            shadowMesh.GetComponent<Renderer>().enabled = visible;
    }
    
    public virtual void UpdateDecorationPositions()
    {
        // Recomputes positions from the current width and distance, which SetBorderWidth does not
        // do when the width changes between two nonzero values. Only as many copies as there are
        // offsets are moved, so with twelve border copies the last four stay where they are.
        float unit;
        unit = 0.01f;
        for (int i = 0; i < Mathf.Min(borderMeshes.Count, decorationOffsets.Length); i += 1)
            borderMeshes[i].transform.localPosition = decorationOffsets[i]*(float) border_width_*unit;
        if (shadowMesh != null)
            shadowMesh.transform.localPosition = new Vector3(shadow_distance_.x, shadow_distance_.y,
                (float) 0.01)*unit;
    }
    
    public override void OnLayoutChanged()
    {
        // Size-fitted text sets its own size, so layout changes leave it alone. Wrapping text is
        // rebuilt from sourceText against the new width.
        if (size_fit_to_text_)
            return;
        if (word_wrap_)
            if (GetSize().x > 0)
                SetText(sourceText);
    }
    
    public virtual void ApplyFont(string fontName)
    {
        // Picks the per-size offset factors by matching the locale font's name. It then installs
        // the regular or bold locale font, with its material, on the main mesh and every
        // decoration. The bold pair is used only when bold_font_ is set and the bold font differs
        // from the regular one.
        Font font;
        font = LocaleSettings.GetInstance().font;
        Material material;
        material = LocaleSettings.GetInstance().fontMaterial;
        Font boldFont;
        boldFont = LocaleSettings.GetInstance().boldFont;
        Material boldMaterial;
        boldMaterial = LocaleSettings.GetInstance().boldFontMaterial;
        if (font.name.IndexOf("FiroFont") >= 0)
            sizePerFontSize = new Vector2((float) 12, (float) 15);
        else if (font.name.IndexOf("DorFont") >= 0)
            sizePerFontSize = new Vector2((float) 8, (float) 12);
        else if (font.name.IndexOf("NotoFont") >= 0)
            sizePerFontSize = new Vector2((float) 9, (float) 14);
        else
            sizePerFontSize = new Vector2((float) 6.1, (float) 10.2);
        if (!bold_font_ || boldFont == font)
        {
            if (font != null)
                if (textMesh.font != font)
                {
                    textMesh.font = font;
                    textMesh.GetComponent<Renderer>().sharedMaterial = material;
                    for (int i = 0; i < borderMeshes.Count; i += 1)
                    {
                        borderMeshes[i].font = font;
                        borderMeshes[i].GetComponent<Renderer>().sharedMaterial = material;
                    }
                    if (shadowMesh != null)
                    {
                        shadowMesh.font = font;
                        shadowMesh.GetComponent<Renderer>().sharedMaterial = material;
                    }
                }
        }
        else if (boldFont != null && textMesh.font != boldFont)
        {
            textMesh.font = boldFont;
            textMesh.GetComponent<Renderer>().sharedMaterial = boldMaterial;
            for (int i = 0; i < borderMeshes.Count; i += 1)
            {
                borderMeshes[i].font = boldFont;
                borderMeshes[i].GetComponent<Renderer>().sharedMaterial = boldMaterial;
            }
            if (shadowMesh != null)
            {
                shadowMesh.font = boldFont;
                shadowMesh.GetComponent<Renderer>().sharedMaterial = boldMaterial;
            }
        }

        // The measure style is resynced so wrapping and fitting measure with the newly installed
        // font.
        measureStyle.font = textMesh.font;
        measureStyle.fontSize = textMesh.fontSize;
        UpdateOffsetFromFontSize();
        // If a string code is set, the localized text is re-set and formatted with string_args_
        // when there are any.
        if (string_code_ != string.Empty)
        {
            if (string_args_ != null)
                if (string_args_.Length > 0)
                {
                    SetText(string.Format(LocaleSettings.GetInstance().GetString(string_code_),
                        (object[]) string_args_));
                    return;
                }

            SetText(LocaleSettings.GetInstance().GetString(string_code_));
        }
    }
    
    public virtual string GetStringCode()
    {
        return string_code_;
    }
    
    public virtual string FormatWrapped(string code, string[] args, float maxWidth)
    {
        string text;
        // Returns the localized, formatted string wrapped to maxWidth without touching the mesh.
        // breakWords is true, so an overflow flushes the line instead of looking for a space.
        text = string.Format(LocaleSettings.GetInstance().GetString(code), (object[]) args);
        if (maxWidth > 0)
            text = WrapText(text, maxWidth, true);
        return text;
    }
    
    public virtual void SetStringCode(string code)
    {
        string_code_ = code;
        string text;
        // Uses the args already stored. A format failure, such as a placeholder with no matching
        // argument or a null args array, is logged and the literal "error" is shown instead.
        text = "error";
        try
        {
            text = string.Format(LocaleSettings.GetInstance().GetString(code), (object[]) string_args_);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        SetText(text);
    }
    
    public virtual void SetStringCode(string code, string[] args)
    {
        string_code_ = code;
        string_args_ = args;
        string text;
        // Stores both code and args before formatting, so a later ApplyFont re-formats with these
        // args.
        text = "error";
        try
        {
            text = string.Format(LocaleSettings.GetInstance().GetString(code), (object[]) string_args_);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        SetText(text);
    }
    
    public virtual void SetStringArgs(string[] args)
    {
        SetStringCode(string_code_, args);
    }
    
    public virtual string StripTags(string text)
    {
        // The lazy pattern removes each <...> run separately, so "<b>Hi</b>" becomes "Hi".
        text = System.Text.RegularExpressions.Regex.Replace(text, "<.+?>", string.Empty);
        return text;
    }
    
    public virtual string StripFormatting(string text)
    {
        text = System.Text.RegularExpressions.Regex.Replace(text, "<.+?>", string.Empty);
        // Newlines are removed as well, so "A", a newline and "<b>B</b>" together give "AB".
        text = text.Replace("\n", string.Empty);
        return text;
    }

    public virtual void SetAlignmentLeft()
    {
        textMesh.alignment = TextAlignment.Left;
    }
    
    public virtual void SetAlignmentRight()
    {
        textMesh.alignment = TextAlignment.Right;
    }

    /// <summary>
    /// Alias entry points that forward unchanged to the methods above.
    /// </summary>
    public virtual string __n452ba1ddef80246c48be7690() { return GetText(); }
    public virtual string getWrappedText() { return GetText(); }
    public virtual string __n465a2bc90d4b81f7bbea3071() { return GetStringCode(); }
    public virtual void __ne7cf46a078fed4fafd0b5e3a(TextAnchor anchor) { SetAnchor(anchor); }
    public virtual void __nf0d945d170deefb36bf8b325(string[] args) { SetStringArgs(args); }
    public virtual void SetTextArgs(string[] args) { SetStringArgs(args); }
    public virtual void SetParams(string[] args) { SetStringArgs(args); }
    public virtual Vector2 GetMaxSize() { return GetScaledSize(); }
}
