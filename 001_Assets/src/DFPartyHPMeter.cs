/*
 * Drives a party HP meter. ApplyValue turns a value and the base meter's maximum into a fill
 * ratio, then scales the gradation bar, writes the text and shows one segment per quarter filled.
 * ShowBars and ApplyAltLayout toggle mIsMeterEnable, which gates the text. SetColor tints every
 * part at once. MeterTint is a tween attached to the meter: it pulses the meter's colour toward a
 * lighter shade and restores the base colour when it finishes.
 */
using UnityEngine;

[System.Serializable]
public class DFPartyHPMeter : JMeter
{
	/// <summary>
	/// use_percentage_ wins over no_denominator_ when both are set; with neither set, the text
	/// reads current/max.
	/// </summary>
	public bool use_percentage_ = false;
	public bool no_denominator_ = false;

	public float min_content_length_ = 194;
	public float max_margin_ = 60;

    JSlicedSprite gradationLabel;

    JSlicedSprite sockets;

    JDynamicText percentText;
    public override void OnInitialize()
    {
        base.OnInitialize();

        // Either child name is accepted for the bar. If both are missing it stays null, and the
        // null checks in ApplyValue and SetColor skip it.
        this.gradationLabel = (JSlicedSprite)this.FindChild("gradationLabel");
        if(this.gradationLabel == null) this.gradationLabel = (JSlicedSprite)this.FindChild("gradation_label");

        this.sockets = (JSlicedSprite)this.FindChild("sockets");
        this.percentText = (JDynamicText)this.FindChild("percent");

        // Segments exist only when a contentsContainer child is present; otherwise segments stays
        // null and both loops over it are skipped.
        if (this.FindChild("contentsContainer") != null)
        {
            this.segments = new JSprite[4];
            for (int i = 0; i < this.segments.Length; i += 1)
            {
                this.segments[i] = (JSprite)this.FindChild("contentsContainer/segment" + i);
            }
        }
    }

    public virtual void SetMaxValue(float value) => SetValue(value);

    public virtual Vector2 GetPivot() => GetScaledSize();

    public virtual void percent(float value) => AnimateTo(value, 0f);

    protected override void ApplyValue(float value)
    {
        this.currentHp = (int)value;
        this.maxHp = (int)this.GetMaxValue();
        // A maximum of zero or less gives ratio 0 instead of dividing by zero. Example: value 45
        // with max 60 gives 0.75, so the bar scales to 0.75 and the text reads 75%, 45 or 45/60.
        // The percent is truncated, so 0.999 shows 99%.
        float ratio = this.maxHp > 0 ? Mathf.Clamp01(value / this.maxHp) : 0f;
        if (this.gradationLabel) this.gradationLabel.cachedTransform.localScale = new Vector3(ratio, 1f, 1f);
        // The text is left untouched until ShowBars sets mIsMeterEnable, and it stays frozen after
        // ApplyAltLayout clears it.
        if (this.percentText && this.mIsMeterEnable)
        {
            if (this.use_percentage_) this.percentText.SetText((int)(ratio * 100f) + "%");
            else if (this.no_denominator_) this.percentText.SetText(this.currentHp.ToString());
            else this.percentText.SetText(this.currentHp + "/" + this.maxHp);
        }
        if (this.segments != null)
        {
            for (int i = 0; i < this.segments.Length; i += 1)
            {
                // Segment i shows only when ratio exceeds i/4. At 0.75, segments 0 to 2 show and
                // segment 3, whose threshold is 0.75, stays hidden; at ratio 0 none show.
                this.segments[i].SetVisible(ratio > (float)i / this.segments.Length);
            }
        }
    }

    public virtual void SetColor(UnityEngine.Color argColor)
    {
        if(this.gradationLabel)this.gradationLabel.SetColor(argColor);

        this.sockets.SetColor(argColor);

        if(this.percentText)this.percentText.SetBaseColor(argColor);

        if (this.segments != null)
        {
            for (int i = 0; i < this.segments.Length; i += 1)
            {
                segments[i].SetColor(argColor);
            }
        }
    }

    public virtual void Dispose()
    {
        if (this.fading_state != null)
        {
            this.fading_state.Release();
            this.fading_state = null;
        }
    }

	public virtual void ShowBars()
	{
		this.mIsMeterEnable = true;

        this.sockets.SetVisible(true);
        this.percentText.SetVisible(true);
    }
    public virtual void ApplyAltLayout()
    {
        this.mIsMeterEnable = false;

        this.percentText.SetVisible(false);
        this.sockets.SetVisible(false);
    }

    public virtual void SetFlag(bool argFlag)
    {
        this.mFlag = argFlag;
    }

    Core.MeterTint fading_state;

    bool mFlag = false;

	JSprite[] segments;

	private int currentHp = 0;
	
	private int maxHp = 0;

	bool mIsMeterEnable = false;
}

namespace Core
{
    [System.Serializable]
    public sealed class MeterTint : TweenBase
    {
        private bool isEnd = false;
        private JSlicedSprite contentsContainer;
        private bool effectComplete = false;
        private Color meterColor;
        private float wait;
        Color effectColor;

        public MeterTint(Color argColor)
        {
            this.isEnd = true;
            this.meterColor = argColor;
        }

        protected override void OnAttach()
        {
            this.contentsContainer = this.target.FindChild("contentsContainer") as JSlicedSprite;
            // The pulse colour is the base colour halfway to white with the base alpha kept, so
            // base (1, 0, 0, 0.8) gives (1, 0.5, 0.5, 0.8).
            this.effectColor = Color.Lerp(this.meterColor, Color.white, 0.5f);
            this.effectColor.a = this.meterColor.a;
            this.effectComplete = false;
            this.wait = 0;
        }

        public override void OnUpdate(float time, float dt)
        {
            this.wait += dt;
            // k runs 0, 1, 0 once per unit of accumulated dt. At wait 0 the base colour shows, at
            // 0.25 the halfway colour, and at 0.5 the pulse colour.
            float k = 0.5f - 0.5f * Mathf.Cos(this.wait * Mathf.PI * 2);
            this.ApplyTint(Color.Lerp(this.meterColor, this.effectColor, k));
        }

        protected override void OnFinish()
        {
            // The constructor always sets isEnd, so finishing restores the base colour.
            this.ApplyTint(this.isEnd ? this.meterColor : this.effectColor);
            this.effectComplete = true;
        }

        public void Release()
        {
            JObject owner = this.target;
            if (owner == null)
                return;
            this.__ne52d9c508c502347344d8c07();
            owner.RemoveEffect(this);
        }

        private void ApplyTint(Color color)
        {
            if (this.contentsContainer != null)
                this.contentsContainer.SetColor(color);
            else if (this.target is DFPartyHPMeter)
                ((DFPartyHPMeter)this.target).SetColor(color);
        }
    }
}
