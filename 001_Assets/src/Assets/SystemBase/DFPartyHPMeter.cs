using UnityEngine;

[System.Serializable]
public class DFPartyHPMeter : JMeter
{
	public bool use_percentage_ = false;
	public bool no_denominator_ = false;

	public float min_content_length_ = 194;
	public float max_margin_ = 60;

    JSlicedSprite gradationLabel;

    JSlicedSprite sockets;

    JDynamicText percent;
    public override void OnInitialize()
    {
        base.OnInitialize();

        this.gradationLabel = (JSlicedSprite)this.FindChild("gradationLabel");
        if(this.gradationLabel == null) this.gradationLabel = (JSlicedSprite)this.FindChild("gradation_label");

        this.sockets = (JSlicedSprite)this.FindChild("sockets");
        this.percent = (JDynamicText)this.FindChild("percent");

        if (this.FindChild("contentsContainer") != null)
        {
            this.segments = new JSprite[4];
            for (int i = 0; i < this.segments.Length; i += 1)
            {
                this.segments[i] = (JSprite)this.FindChild("contentsContainer/segment" + i);
            }
        }
    }

    public override void SetColor(UnityEngine.Color argColor)
    {
        if(this.gradationLabel)this.gradationLabel.SetColor(argColor);

        this.sockets.SetColor(argColor);

        if(this.percent)this.percent.SetBaseColor(argColor);

        if (this.segments != null)
        {
            for (int i = 0; i < this.segments.Length; i += 1)
            {
                segments[i].SetColor(argColor);
            }
        }
    }

    public override void Dispose()
    {
        if (this.fading_state != null)
        {
            this.fading_state.Release();
            this.fading_state = null;
        }
    }

	public override void ShowBars()
	{
		this.mIsMeterEnable = true;

        this.sockets.SetVisible(true);
        this.percent.SetVisible(true);
    }
    public override void ApplyAltLayout()
    {
        this.mIsMeterEnable = false;

        this.percent.SetVisible(false);
        this.sockets.SetVisible(false);
    }

    public override void SetFlag(bool argFlag)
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
    }
}
