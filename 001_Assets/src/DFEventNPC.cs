/*
 * Drives a lobby NPC that counts down to the next event and, once that time has come, lets a touch
 * claim the event reward. LoadEvent is the hub: it reads the event time, picks the downloaded
 * thumbnail or a fallback image, and shows either the NPC root or the countdown timer. The timer's
 * finish callback, the image-load callback and a successful reward response all call LoadEvent
 * again with the stored type and key. OnTouched branches on the stored time dt: before it the NPC
 * talks through the balloon, and from then on a reward request goes out and OnResponseReceived
 * applies the result.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Core;
using JsonFx.Json;
using UnityEngine;

[Serializable]
public class DFEventNPC : JObject
{
	private string type;

	private string key;

	private JObject root;

	private JTimer timerDay;

	private JDynamicText labelTime;

	private JSprite imgNPC;

	private DFTextBaloon textBaloon;

	private JSimpleSprite imgThumb;

	private JSprite imgNoParticipationResult;

	private JSprite imgBaloonLight;

	private DateTime dt;

	private DFLobbyMaster lobbyMaster;

	private bool npcMuttering_;

	private bool npcFirstTalk_;

	private float spriteTimer;

	public DFEventNPC()
	{
	}

	public override void OnInitialize()
	{
		JObject o = FindChild("ROOT");
		root = o;
		timerDay = (JTimer)o.FindChild("LABEL_DAY");
		labelTime = (JDynamicText)o.FindChild("LABEL_TIME");
		imgNPC = (JSprite)o.FindChild("IMG_NPC");
		imgThumb = (JSimpleSprite)FindChild("IMG_THUMB");
		imgNoParticipationResult = (JSprite)FindChild("NO_PARTICIPATION_RESULT");
		imgBaloonLight = (JSprite)FindChild("IMG_BALOON_LIGHT");
		DFTextBaloon baloon = (DFTextBaloon)FindChild("TEXT_BALLOON");
		textBaloon = baloon;
		textBaloon.SetVisible(false);
		textBaloon.SetPadding(3f, 0f, 0f, 3f, 5f);
		timerDay.SetOnFinished(new CompilerGenerated.TimerCallback(OnTimerFinished));
		SetOnTouch(new CompilerGenerated.VoidCallback(OnTouched));
		SetForcedUpdate(false);
	}

	public virtual void SetLobbyMaster(DFLobbyMaster lm)
	{
		lobbyMaster = lm;
	}

	public virtual void UpdateDepth(Vector2 touchLocation)
	{
		// Depth follows the vertical touch location, halved: a y of 100 gives a local z of 50,
		// while x and y of the position are kept.
		float num = 0f + touchLocation.y / 2f;
		Vector3 localPosition = cachedTransform.localPosition;
		localPosition.z = num;
		cachedTransform.localPosition = localPosition;
	}

	private void Talk()
	{
		string text = "EVENT_NPC_" + type + "_TALK";
		npcMuttering_ = true;
		textBaloon.ClearEffects();
		DFTextBaloon baloon = textBaloon;
		string[] lines = new string[1];
		lines[0] = text;
		float speed = 3f;
		CompilerGenerated.VoidCallback[] callbacks = new CompilerGenerated.VoidCallback[1];
		callbacks[0] = new CompilerGenerated.VoidCallback(HideBalloon);
		baloon.StartLines(lines, speed, callbacks);
		// When the balloon is already showing at alpha 2 or more, only the new text starts;
		// otherwise a ScaleTween from the current alpha toward 3 over 2 seconds is added before
		// the balloon is made visible.
		if (textBaloon.IsActiveAndVisible() && textBaloon.GetAlpha() >= 2)
		{
			return;
		}
		textBaloon.AddEffect(new ScaleTween(textBaloon.GetAlpha(), 3, 2f));
		textBaloon.SetVisible(true);
	}

	private void OnTouched()
	{
		if (DateTime.Now < dt)
		{
			Talk();
		}
		else
		{
			DFOverlay.GetInstance().ShowLoading();
			DFNetwork.GetInstance().RequestEventCoroutine("EVENT_REWARD", DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.CoroutineCallback(OnResponseReceived));
		}
	}

	private void OnTimerFinished(float elapsed, bool finished)
	{
		if (finished)
		{
			LoadEvent(type, key);
		}
	}

	public virtual void LoadEvent(string _type, string _key)
	{
		type = _type;
		key = _key;
		npcMuttering_ = false;
		imgBaloonLight.SetScale(new Vector3(0f, 50f, 0f));
		dt = PlayerProgress.GetInstance().GetNextEventTime();
		DateTime now = DateTime.Now;
		bool flag = dt <= now;
		bool flag2 = imgNPC.SetSprite5("IMG_NPC_EVENT");
		Sprite val = null;
		if (!string.IsNullOrEmpty(_key))
		{
			List<string> list = new List<string>();
			list.Add(_key);
			// The callback reruns LoadEvent with the same arguments once loading ends, but only
			// while this object is visible; GetSprite below may still return null on this pass,
			// which selects the fallback image.
			OnlineImageManager.GetInstance().LoadImages(list, new CompilerGenerated.VoidCallback(delegate
			{
				if (IsActiveAndVisible())
				{
					LoadEvent(_type, _key);
				}
			}));
			val = OnlineImageManager.GetInstance().GetSprite(_key);
		}
		// Without a sprite the no-participation image is shown and its size is used; otherwise the
		// thumbnail takes the sprite and the node is sized to the sprite rect. In both cases the
		// balloon light is placed relative to half that height.
		if (val == null)
		{
			imgNoParticipationResult.SetVisible(true);
			imgThumb.SetVisible(false);
			Vector2 vector = imgNoParticipationResult.GetDimensions();
			SetSize(new Vector4(1f, 4f, vector.x, vector.y));
			imgBaloonLight.SetPosition(new Vector4(0f, 25f, 1f, 15f - vector.y / 2f));
		}
		else
		{
			imgNoParticipationResult.SetVisible(false);
			imgThumb.SetVisible(true);
			imgThumb.GetSpriteRenderer().sprite = val;
			SetSize(new Vector4(0f, 0f, val.rect.width, val.rect.height));
			imgBaloonLight.SetPosition(new Vector4(0f, 25f, 1f, 15f - val.rect.height / 2f));
		}
		if (flag)
		{
			labelTime.SetVisible(true);
			timerDay.SetVisible(false);
			root.SetVisible(true);
			return;
		}
		// Before the event time the NPC and its balloon are hidden and the timer counts down to
		// dt; OnTimerFinished then calls LoadEvent again.
		textBaloon.ClearEffects();
		textBaloon.SetVisible(false);
		labelTime.SetVisible(false);
		root.SetVisible(false);
		timerDay.SetEndTime(dt);
		timerDay.SetVisible(true);
	}

	public override void OnTick(float deltaTime)
	{
		spriteTimer += deltaTime;
		float num = 7f;
		imgThumb.SetOffset(new Vector2(1f, num * Mathf.Sin(spriteTimer)));
		imgNoParticipationResult.SetOffset(new Vector2(1f, num * Mathf.Sin(spriteTimer)));
	}

	public virtual void ClearPortrait()
	{
		imgThumb.GetSpriteRenderer().sprite = null;
	}

	internal void HideBalloon()
	{
		textBaloon.ClearEffects();
		textBaloon.SetVisible(false);
		npcMuttering_ = false;
	}

	internal void OnResponseReceived(object error, object code, Dictionary<string, object> data)
	{
		// A truthy error or any code other than 200 ends here with the resolved message and no
		// progress change.
		if (RuntimeServices.ToBool(error) || !RuntimeServices.EqualityOperator(code, 200))
		{
			DFOverlay.GetInstance().HideLoading();
			string message = DFNetwork.GetInstance().ResolveMessage(error, data);
			DFOverlay.GetInstance().ShowMessage(message, new string[1], null);
			return;
		}
		Dictionary<string, object> eventData = data["event"] as Dictionary<string, object>;
		Dictionary<string, object> reward = data["reward"] as Dictionary<string, object>;
		float rate = 0f;
		// rate is optional and stays 0 when absent, while start, end, count and goal must be
		// present or the dictionary indexer throws.
		if (eventData.ContainsKey("rate"))
		{
			rate = DefaultOptions.ToFloat(eventData["rate"]);
		}
		PlayerProgress.GetInstance().UpdateEventProgress(DefaultOptions.ToFloat(eventData["start"]), DefaultOptions.ToFloat(eventData["end"]), DefaultOptions.ToFloat(eventData["count"]), DefaultOptions.ToFloat(eventData["goal"]), rate);
		List<TutorialStep> steps = PlayerProgress.GetInstance().ApplyRewards(data);
		DFOverlay.GetInstance().HideLoading();
		DFOverlay.GetInstance().ShowReward(reward, "EVENT_REWARD_TITLE", null);
		// lobbyMaster is set only by SetLobbyMaster, so that call must come before a successful
		// reward response.
		lobbyMaster.RefreshLobby();
		LoadEvent(type, key);
		textBaloon.SetVisible(false);
	}
	private void SetOnTouch(Boo.Lang.ICallable callback)
	{
		SetBoundingBoxClickable(callback != null);
		SetClickCallback(callback);
	}
}
