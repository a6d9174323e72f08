/*
 * Shows a one-line notice over a panel. It sizes a line sprite to its text and sets the message.
 * If the message fits the panel, only the panel is tweened; if not, the text is slid across in a
 * chain of timed effects. Each effect's completion callback starts the next step
 * (StartMessageSlide, then FinishSlide, then HideNotice), so these steps run only after ShowNotice
 * picks the long-message branch. OnInitialize must run first: it caches every child the other
 * methods use and fills the shared instance_.
 */
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;
using System;
using UnityEngine;

[Serializable]
public class DFNoticePanel : JObject
{
	[System.NonSerialized]
	public static DFNoticePanel instance_ = null;


	DFLobbyMaster lobbyMaster_;
	JObject panel_;
	JSlicedSprite line_;
	JDynamicText lineText_;
	JDynamicText noticeText_;
	bool noticeFlag_;

	public DFNoticePanel()
	{
	}


	static DFNoticePanel()
	{
	}


	public static DFNoticePanel GetInstance()
	{
		return instance_;
	}


	public override void OnInitialize()
	{
		if (instance_ == null)
			instance_ = this;
		panel_ = (JObject)FindChild("UINoticePanel");
		line_ = (JSlicedSprite)panel_.FindByPath("Line");
		lineText_ = (JDynamicText)line_.FindChild("UINoticeText");
		noticeText_ = (JDynamicText)panel_.FindByPath("NoticeText");
		noticeFlag_ = EmbeddedResourceLoader.GetInt(149856) != 0;
	}


	public virtual void ShowNotice(string message)
	{
		// The line's width comes from lineText_'s current text plus a padding read from the
		// loader; only the z component of the size vector is replaced.
		Vector2 textSize = lineText_.MeasureText();
		Vector4 lineSize = line_.GetSize();
		lineSize.z = textSize.x + EmbeddedResourceLoader.GetInt(149860);
		line_.SetSize(lineSize);
		// Only a panel that is not already active and visible gets its alpha and visibility reset,
		// so a notice arriving while another shows keeps the current state.
		if (!IsActiveAndVisible())
		{
			panel_.SetAlpha((float)EmbeddedResourceLoader.GetInt(149864));
			SetVisible(EmbeddedResourceLoader.GetInt(149868) != 0);
		}

		noticeText_.SetText(message);
		textSize = noticeText_.MeasureText();
		Vector2 panelSize = panel_.GetViewSize();
		// The text is put back at its start position on every call, before either branch below
		// adds effects to it.
		noticeText_.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(149872), EmbeddedResourceLoader.GetFloat(149876), (float)EmbeddedResourceLoader.GetInt(149880), (float)EmbeddedResourceLoader.GetInt(149884)));
		noticeText_.ClearEffects();
		panel_.ClearEffects();
		// If the text is no wider than the panel view (e.g. 300 against 400), only the panel tween
		// ending in OnHideComplete runs. Wider text (e.g. 600) slides over a distance scaled by
		// its width, for a duration of its width divided by a loader constant, so longer messages
		// take longer, and then continues in StartMessageSlide.
		if (textSize.x <= panelSize.x)
			panel_.AddEffectWithDurationAndCallback(new ScaleTween(panel_.GetAlpha(), EmbeddedResourceLoader.GetInt(149916), EmbeddedResourceLoader.GetFloat(149920)), EmbeddedResourceLoader.GetFloat(149924), EmbeddedResourceLoader.GetInt(149928) != 0, new VoidCallback(OnHideComplete));
		else
			noticeText_.AddEffectWithDurationAndCallback(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.GetInt(149888), EmbeddedResourceLoader.GetFloat(149892), EmbeddedResourceLoader.GetInt(149896) * textSize.x, (float)EmbeddedResourceLoader.GetInt(149900)), textSize.x / EmbeddedResourceLoader.GetFloat(149904)), EmbeddedResourceLoader.GetFloat(149908), EmbeddedResourceLoader.GetInt(149912) != 0, new VoidCallback(StartMessageSlide));
		// Added in both branches, alongside whichever effect was chosen above.
		panel_.AddEffect(new ScaleTween(panel_.GetAlpha(), EmbeddedResourceLoader.GetInt(149932), EmbeddedResourceLoader.GetFloat(149936)));
	}




	public virtual void Dismiss()
	{
		SetVisible(EmbeddedResourceLoader.GetInt(149940) != 0);
	}


	internal void StartMessageSlide()
	{
		// Runs when the first slide ends. It moves the text to a new start position and slides it
		// again over a distance and time both proportional to its measured width, then calls
		// FinishSlide.
		noticeText_.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(149960), EmbeddedResourceLoader.GetFloat(149964), (float)EmbeddedResourceLoader.GetInt(149968), (float)EmbeddedResourceLoader.GetInt(149972)));
		noticeText_.AddEffectWithDurationAndCallback(new ShakeTween(new Vector4(EmbeddedResourceLoader.GetInt(149976), EmbeddedResourceLoader.GetFloat(149980), EmbeddedResourceLoader.GetInt(149984) * noticeText_.MeasureText().x, (float)EmbeddedResourceLoader.GetInt(149988)), EmbeddedResourceLoader.GetInt(149992) * noticeText_.MeasureText().x / EmbeddedResourceLoader.GetFloat(149996)), EmbeddedResourceLoader.GetFloat(150000), EmbeddedResourceLoader.GetInt(150004) != 0, new VoidCallback(FinishSlide));
	}


	internal void FinishSlide()
	{
		// The panel tween's completion calls HideNotice, which ends the long-message chain.
		panel_.AddEffectWithDurationAndCallback(new ScaleTween(panel_.GetAlpha(), (float)EmbeddedResourceLoader.GetInt(150008), EmbeddedResourceLoader.GetFloat(150012)), (float)EmbeddedResourceLoader.GetInt(150016), EmbeddedResourceLoader.GetInt(150020) != 0, new VoidCallback(HideNotice));
	}


	internal void HideNotice()
	{
		SetVisible(EmbeddedResourceLoader.GetInt(150024) != 0);
	}


	internal void OnHideComplete()
	{
		SetVisible(EmbeddedResourceLoader.GetInt(150028) != 0);
	}


	internal void OnCloseComplete()
	{
		SetVisible(EmbeddedResourceLoader.GetInt(150032) != 0);
	}
}
