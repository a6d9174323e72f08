/*
 * Fills an event banner button with the current event's start and end times, a red dot when
 * PlayerProgress reports a new event, and artwork. With an image key it shows the downloaded
 * thumbnail over the default background; without one it uses a background chosen by event type.
 * OnImageReady reruns RefreshPanel when loading finishes, but only while the panel is visible.
 */
using System;
using Core;
using JsonFx.Json;
using UnityEngine;

[System.Serializable]
public class DFEventPanel : DFButton2
{
	private JSprite imgBG;

	private JSimpleSprite imgThumb;

	private JDynamicText labelName;

	private JObject imgRedDot;

	public DFEventPanel()
	{
	}

	public override void OnInitialize()
	{
		base.OnInitialize();
		imgBG = (JSprite)FindChild("IMG_BG");
		imgThumb = (JSimpleSprite)FindChild("IMG_THUMB");
		labelName = (JDynamicText)FindChild("LABEL_EVENT_NAME");
		imgRedDot = FindChild("IMG_RED_DOT");
	}

	public virtual void RefreshPanel()
	{
		int num = DataManager.GetInstance().GetCurrentEventIndex();
		DateTime val = DataManager.GetInstance().GetEventStartTime(num);
		DateTime val2 = DataManager.GetInstance().GetEventEndTime(num);
		labelName.SetText(val.ToString("MM/dd HH:mm") + "-" + val2.ToString("MM/dd HH:mm"));
		imgRedDot.SetVisible(PlayerProgress.GetInstance().HasNewEvent());
		bool flag = imgBG.SetSprite5("IMG_EVENT_DEFAULT");
		imgBG.SetVisible(true);
		on_clicked_darken_ = 1f;
		string type = DataManager.GetInstance().GetEventImageKey(num);
		if (!string.IsNullOrEmpty(type))
		{
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
			list.Add(type);
			OnlineImageManager.GetInstance().LoadImages(list, new CompilerGenerated.VoidCallback(OnImageReady));
			Sprite val3 = OnlineImageManager.GetInstance().GetSprite(type);
			// Unity's object truth test treats a missing or destroyed sprite as false, so the
			// thumbnail stays hidden until OnImageReady refreshes with a loaded one.
			if ((bool)val3)
			{
				imgBG.SetVisible(true);
				imgThumb.SetVisible(true);
				imgThumb.GetSpriteRenderer().sprite = val3;
				on_clicked_darken_ = 1;
			}
			else
			{
				imgThumb.SetVisible(false);
			}
		}
		else
		{
			imgBG.SetSprite5("IMG_EVENT_" + DataManager.GetInstance().GetEventType(num));
			imgBG.SetVisible(true);
			imgThumb.SetVisible(false);
		}
	}

	public virtual void ClearPortrait()
	{
		imgThumb.GetSpriteRenderer().sprite = null;
	}

	internal void OnImageReady()
	{
		if (IsActiveAndVisible())
		{
			RefreshPanel();
		}
	}
}
