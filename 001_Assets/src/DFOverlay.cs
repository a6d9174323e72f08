/*
 * Runs one shared overlay for the lobby UI. It owns a dim layer, a loading cover, confirm,
 * message, input, soul and reward-list popups, two text balloons and a focus arrow, all found
 * under this object in OnInitialize and reached by other code through the static instance. Every
 * show method adds to openCount through ShowDim and every close method subtracts from it through
 * RefreshLayout, and the dim layer's alpha and depth follow solidLevel and fadeLevel until the
 * count reaches its floor. Text entry opens a TouchScreenKeyboard that OnTick polls, passing the
 * text and flags to keyboardHandler. Once ApplyStartState has loaded the disabled flag, most entry
 * points return at once when it is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Core;

/// <summary>
/// Derives from JObject, using its cachedTransform, child lookup and SetForcedUpdate, and overrides
/// OnInitialize and OnTick; other code reaches the current object through GetInstance.
/// </summary>
[System.Serializable]
public class DFOverlay:JObject
{
	/// <summary>
	/// Assigned in OnInitialize and returned by GetInstance, so GetInstance yields null before any
	/// overlay has initialized, and a later OnInitialize on another overlay replaces it.
	/// </summary>
	[NonSerialized]
	static DFOverlay instance;
	/// <summary>
	/// Loaded once in the constructor; ResetState and ResetDimAlpha copy it back into dimAlpha,
	/// which SetDimAlpha may change in between.
	/// </summary>
	float defaultDimAlpha;
	/// <summary>
	/// Local z given to the dim layer whenever fadeLevel equals openCount; dimDepth is used in
	/// every other case, in both ShowDim and RefreshLayout.
	/// </summary>
	float fadeDimDepth;
	float dimDepth;
	JObject dimLayer;
	JObject loadingCover;
	/// <summary>
	/// ShowLoading adds to it, and both HideLoading and every RefreshLayout subtract from it; the
	/// loading cover's visibility is reset only when HideLoading finds it at or below a loaded
	/// floor.
	/// </summary>
	int loadingCount;
	/// <summary>
	/// Count of open overlay layers. ShowDim adds a loaded step and RefreshLayout subtracts one, so
	/// every show must be matched by exactly one close, or the dim layer outlives its popups or
	/// goes away under a still-open one.
	/// </summary>
	int openCount;
	/// <summary>
	/// Compared with openCount after each change; on a match the dim layer gets a loaded fixed
	/// alpha instead of dimAlpha. PushSolidDim and PopSolidDim move it, and PopSolidDim clamps it
	/// at a loaded floor.
	/// </summary>
	int solidLevel;
	/// <summary>
	/// When equal to openCount, ShowDim tweens the dim alpha instead of setting it, and both
	/// ShowDim and RefreshLayout place the layer at fadeDimDepth. Moved by PushFadeDim and
	/// PopFadeDim.
	/// </summary>
	int fadeLevel;
	JObject confirmPopup;
	DFButton2 confirmOkButton;
	JDynamicText confirmOkLabel;
	JObject confirmCostGroup;
	JDynamicText confirmCostText;
	DFButton2 confirmCancelButton;
	JDynamicText confirmText;
	DFRewardItem confirmRewardItem;
	JAnimatedSprite confirmSprite;
	JObject messagePopup;
	DFButton2 messageCloseButton;
	JDynamicText messageText;
	DFRewardItem messageRewardItem;
	JAnimatedSprite messageSprite;
	JUIScrollableArea messageScroll;
	JUIMask messageBottomMask;
	JUIMask messageTopMask;
	JObject inputPopup;
	JDynamicText inputTitle;
	JObject[] inputFields;
	JDynamicText[] inputFieldTexts;
	/// <summary>
	/// The input methods set keyboard and keyboardHandler together, and every cleanup path clears
	/// them together. OnTick calls keyboardHandler without a null check whenever keyboard is
	/// non-null, so setting one without the other throws.
	/// </summary>
	TouchScreenKeyboard keyboard;
	/// <summary>
	/// Last keyboard text seen by OnTick; set to empty, or to the initial text, whenever a keyboard
	/// is opened.
	/// </summary>
	string keyboardText;
	Boo.Lang.ICallable keyboardHandler;
	DFAttendanceRewardsPanel attendancePanel;
	DFQuestRewardPanel questRewardPanel;
	JObject soulPopup;
	JDynamicText soulText;
	DFMonsterSoul[] soulSlots;
	DFButton2 soulUseButton;
	DFButton2 soulSecondButton;
	DFButton2 soulCloseButton;
	JDynamicText soulUseLabel;
	JObject soulCostGroup;
	JDynamicText soulCostText;
	JObject rewardListPopup;
	JDynamicText rewardListTitle;
	DFRewardItem[] rewardListItems;
	DFButton2 rewardListCloseButton;
	DFLobbyMaster lobby;
	DFTextBaloon topBaloon;
	DFTextBaloon bottomBaloon;
	/// <summary>
	/// The object moved by FocusObject; focusedObjectZ holds the world z it had before, which
	/// ReleaseFocus and ResetState write back.
	/// </summary>
	JObject focusedObject;
	float focusedObjectZ;
	JAnimatedSprite focusArrow;
	/// <summary>
	/// Alpha for ordinary dim layers and the end value of the fade tween in ShowDim.
	/// </summary>
	float dimAlpha;
	/// <summary>
	/// Set in ApplyStartState. Most show and close methods return immediately while it is set, but
	/// ShowDim, RefreshLayout, the focus, dim-level and balloon methods and CloseSoulPopup run
	/// regardless.
	/// </summary>
	bool disabled;

	/// <summary>
	/// Reads the default dim alpha and both depths from EmbeddedResourceLoader and starts dimAlpha
	/// at the default; only dimAlpha changes later.
	/// </summary>
	public DFOverlay()
	{
		defaultDimAlpha=EmbeddedResourceLoader.ste(152648);
		fadeDimDepth=EmbeddedResourceLoader.bxn(152652);
		dimDepth=EmbeddedResourceLoader.ste(152656);
		dimAlpha=defaultDimAlpha;
	}

	public static DFOverlay GetInstance()
	{
		return instance;
	}

	public virtual void SetLobby(DFLobbyMaster lobbyMaster)
	{
		lobby=lobbyMaster;
	}

	/// <summary>
	/// Reads the disabled flag and a depth, and writes the depth into this overlay's local z while
	/// keeping x and y. Show calls made before it see disabled at its default, false.
	/// </summary>
	public virtual void ApplyStartState()
	{
		disabled=EmbeddedResourceLoader.bxn(150384)!=0;
		int depth=EmbeddedResourceLoader.bxn(150388);
		Vector3 position=cachedTransform.localPosition;
		position.z=depth;
		cachedTransform.localPosition=position;
	}

	/// <summary>
	/// Each of these five confirm helpers passes a private lobby action as onOk and null as
	/// onCancel, so cancel falls back to CloseConfirmPopup. The lobby actions do not close the
	/// popup, so its layer stays counted until something else closes it.
	/// </summary>
	public virtual void ConfirmOpenScreenA()
	{
		ShowConfirmPopup(SecondaryResourceLoader.bxs(190048),new string[EmbeddedResourceLoader.bxn(150392)],(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OpenScreenA),(Boo.Lang.ICallable)null);
	}

	public virtual void ConfirmOpenScreenB()
	{
		ShowConfirmPopup(SecondaryResourceLoader.bxs(190107),new string[EmbeddedResourceLoader.bxn(150396)],(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OpenScreenB),(Boo.Lang.ICallable)null);
	}

	public virtual void ConfirmOpenScreenC()
	{
		ShowConfirmPopup(SecondaryResourceLoader.bxs(190164),new string[EmbeddedResourceLoader.bxn(150400)],(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OpenScreenC),(Boo.Lang.ICallable)null);
	}

	public virtual void ConfirmLobbyAction()
	{
		ShowConfirmPopup(SecondaryResourceLoader.bxs(107602),new string[EmbeddedResourceLoader.bxn(150404)],(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(RunLobbyAction),(Boo.Lang.ICallable)null);
	}

	public virtual void ConfirmProgressAction()
	{
		ShowConfirmPopup(SecondaryResourceLoader.bxs(107641),new string[EmbeddedResourceLoader.bxn(150408)],(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(RunProgressAction),(Boo.Lang.ICallable)null);
	}

	/// <summary>
	/// The message id is a loaded prefix with key appended, and its single argument is the value
	/// PlayerProgress returns for key. The array size and slot come from loaded values. With no
	/// close delegate, the close button falls back to CloseMessage.
	/// </summary>
	public virtual void ShowResourceMessage(string key)
	{
		string[] args=new string[EmbeddedResourceLoader.bxn(150412)];
		args[EmbeddedResourceLoader.bxn(150416)]=PlayerProgress.mbt().__n537587babf76979b6002f99f(key);
		ShowMessage(SecondaryResourceLoader.bxs(190225)+key,args,null);
	}

	/// <summary>
	/// Hands messagePopup and a loaded value to DFFireWorks.Play; the reward and level-up paths
	/// call it just before filling that popup.
	/// </summary>
	public virtual void PlayFireworks()
	{
		DFFireWorks.GetInstance().Play(messagePopup,EmbeddedResourceLoader.ste(150420));
	}

	/// <summary>
	/// Filters the changed values down to the keys that get a popup, then shows them one at a time
	/// through ShowStateChange. A key qualifies if StringTable2.textKeys contains it at or past a
	/// loaded index, or if it is longer than a loaded length and a loaded slice of it equals one of
	/// two loaded strings. With null values or no qualifying key, onDone is called at once. When
	/// disabled, onDone is never called. Popup order follows the dictionary's key order.
	/// </summary>
	public virtual void ShowStateChanges(Dictionary<string,object> values,string message,Boo.Lang.ICallable onDone)
	{
		if (disabled) return;
		if (values==null)
		{
			if (onDone!=null) onDone.Call(new object[EmbeddedResourceLoader.bxn(150424)]);
		}
		else
		{
			List<string> keys=new List<string>();
			foreach (string key in values.Keys)
			{
				// Array.IndexOf returns -1 for a key that is absent, and that result is compared
				// with a loaded bound.
				if (Array.IndexOf<string>(StringTable2.textKeys,key)>=EmbeddedResourceLoader.bxn(150428))
				{
					keys.Add(key);
				}
				else
				{
					// The length test runs first, and && keeps Substring from running on keys that
					// fail it.
					if (key.Length>EmbeddedResourceLoader.bxn(150432) && key.Substring(EmbeddedResourceLoader.bxn(150436),EmbeddedResourceLoader.bxn(150440))==SecondaryResourceLoader.bxs(113525))
					{
						keys.Add(key);
						continue;
					}
					if (key.Length>EmbeddedResourceLoader.bxn(150444) && key.Substring(EmbeddedResourceLoader.bxn(150448),EmbeddedResourceLoader.bxn(150452))==SecondaryResourceLoader.bxs(113544))
					{
						keys.Add(key);
					}
				}
			}
			if (keys.Count==0)
			{
				if (onDone!=null) onDone.Call(new object[EmbeddedResourceLoader.bxn(150456)]);
			}
			else ShowStateChange(EmbeddedResourceLoader.bxn(150460),message,keys,values,onDone);
		}
	}

	/// <summary>
	/// Shows the popup for keys[index], passing only that key's value as the reward entry. Its
	/// close delegate moves index by a loaded step, then either calls CloseMessage and recurses for
	/// the next key, or hands control to onDone. onDone is called while the last popup is still
	/// open, so it is responsible for closing it. Without onDone the last popup closes itself
	/// through CloseMessage.
	/// </summary>
	void ShowStateChange(int index,string message,List<string> keys,Dictionary<string,object> values,Boo.Lang.ICallable onDone)
	{
		if (disabled) return;
		Dictionary<string,object> entry=new Dictionary<string,object>();
		entry[keys[index]]=values[keys[index]];
		PlayFireworks();
		string[] args=new string[EmbeddedResourceLoader.bxn(150464)];
		// The default argument is StringTable2.rki applied to the single-entry dictionary; the
		// three special keys below replace the text and the args.
		args[EmbeddedResourceLoader.bxn(150468)]=StringTable2.rki(entry);
		string text=message;
		// For this key the text becomes a fixed loaded id, its argument is the value converted
		// through DefaultOptions.cle, and the same converted value is passed to
		// MAT.sendLevelUpEvent.
		if (keys[index]==SecondaryResourceLoader.bxs(112298))
		{
			text=SecondaryResourceLoader.bxs(190250);
			string[] levelArgs=new string[EmbeddedResourceLoader.bxn(150472)];
			levelArgs[EmbeddedResourceLoader.bxn(150476)]=DefaultOptions.cle(entry[SecondaryResourceLoader.bxs(112298)]).ToString();
			args=levelArgs;
			MAT.sendLevelUpEvent(DefaultOptions.cle(entry[SecondaryResourceLoader.bxs(112298)]));
		}
		else if (keys[index]==SecondaryResourceLoader.bxs(190313))
		{
			text=SecondaryResourceLoader.bxs(190348);
		}
		else if (keys[index]==SecondaryResourceLoader.bxs(109208))
		{
			if (values.ContainsKey(SecondaryResourceLoader.bxs(109169)))
			{
				text=SecondaryResourceLoader.bxs(190399);
				string[] rangeArgs=new string[EmbeddedResourceLoader.bxn(150480)];
				rangeArgs[EmbeddedResourceLoader.bxn(150484)]=DefaultOptions.cle(values[SecondaryResourceLoader.bxs(109208)]).ToString();
				rangeArgs[EmbeddedResourceLoader.bxn(150488)]=DefaultOptions.cle(values[SecondaryResourceLoader.bxs(109169)]).ToString();
				args=rangeArgs;
			}
		}
		// index is a captured parameter, so the value the callback assigns to it is the one the
		// recursive call receives.
		ShowEventMessage(text,args,entry,(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			index=index+EmbeddedResourceLoader.bxn(152660);
			if (index<keys.Count)
			{
				CloseMessage();
				ShowStateChange(index,message,keys,values,onDone);
			}
			else if (onDone!=null)
			{
				onDone.Call(new object[EmbeddedResourceLoader.bxn(152664)]);
			}
			else CloseMessage();
		}));
	}

	/// <summary>
	/// Returns the counters, dim alpha and listed widgets to their starting state, restoring a
	/// focused object's saved z first. The balloon widths go through the setters so their minimum
	/// check applies. Does nothing while disabled.
	/// </summary>
	public virtual void ResetState()
	{
		if (disabled) return;
		loadingCount=EmbeddedResourceLoader.bxn(150492);
		openCount=EmbeddedResourceLoader.bxn(150496);
		solidLevel=EmbeddedResourceLoader.bxn(150500);
		fadeLevel=EmbeddedResourceLoader.bxn(150504);
		// FocusObject moved this object in z; writing focusedObjectZ back before dropping the
		// reference is how the object regains its depth.
		if (focusedObject!=null)
		{
			Vector3 position=focusedObject.cachedTransform.position;
			position.z=focusedObjectZ;
			focusedObject.cachedTransform.position=position;
			focusedObject=null;
		}
		dimAlpha=defaultDimAlpha;
		dimLayer.ClearEffects();
		dimLayer.SetVisible(EmbeddedResourceLoader.bxn(150508)!=0);
		dimLayer.SetAlpha((float)EmbeddedResourceLoader.bxn(150512));
		loadingCover.SetVisible(EmbeddedResourceLoader.bxn(150516)!=0);
		confirmPopup.SetVisible(EmbeddedResourceLoader.bxn(150520)!=0);
		messagePopup.SetVisible(EmbeddedResourceLoader.bxn(150524)!=0);
		messageTopMask.SetVisible(EmbeddedResourceLoader.bxn(150528)!=0);
		messageBottomMask.SetVisible(EmbeddedResourceLoader.bxn(150532)!=0);
		topBaloon.SetVisible(EmbeddedResourceLoader.bxn(150536)!=0);
		bottomBaloon.SetVisible(EmbeddedResourceLoader.bxn(150540)!=0);
		focusArrow.SetVisible(EmbeddedResourceLoader.bxn(150544)!=0);
		rewardListPopup.SetVisible(EmbeddedResourceLoader.bxn(150548)!=0);
		attendancePanel.SetVisible(EmbeddedResourceLoader.bxn(150552)!=0);
		questRewardPanel.SetVisible(EmbeddedResourceLoader.bxn(150556)!=0);
		SetBottomBaloonWidth((float)EmbeddedResourceLoader.bxn(150560));
		SetTopBaloonWidth((float)EmbeddedResourceLoader.bxn(150564));
	}

	/// <summary>
	/// Publishes this object as the instance and resolves every child widget by loaded name or
	/// path, so it must run before any show method touches them. A child of the wrong type throws
	/// InvalidCastException at the direct casts. It also sets the starting visibilities and passes
	/// SkipBaloons to dimLayer.__n1e41fa5a397c649fafed65ef.
	/// </summary>
	public override void OnInitialize()
	{
		instance=this;
		dimLayer=FindChild(SecondaryResourceLoader.bxs(6502));
		dimLayer.SetVisible(EmbeddedResourceLoader.bxn(150568)!=0);
		dimLayer.SetAlpha((float)EmbeddedResourceLoader.bxn(150572));
		dimLayer.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(SkipBaloons));
		confirmPopup=FindChild(SecondaryResourceLoader.bxs(190462));
		confirmOkButton=(DFButton2)confirmPopup.FindChild(SecondaryResourceLoader.bxs(190485));
		confirmOkLabel=(JDynamicText)confirmOkButton.FindChild(SecondaryResourceLoader.bxs(9791));
		confirmCostGroup=confirmOkButton.FindChild(SecondaryResourceLoader.bxs(190492));
		confirmCostText=(JDynamicText)confirmCostGroup.FindChild(SecondaryResourceLoader.bxs(133977));
		confirmCancelButton=(DFButton2)confirmPopup.FindChild(SecondaryResourceLoader.bxs(16373));
		// The confirm text, reward item and sprite share one container child, which is looked up
		// again for each of them.
		confirmText=(JDynamicText)confirmPopup.FindChild(SecondaryResourceLoader.bxs(190515)).FindChild(SecondaryResourceLoader.bxs(15582));
		confirmRewardItem=(DFRewardItem)confirmPopup.FindChild(SecondaryResourceLoader.bxs(190515)).FindChild(SecondaryResourceLoader.bxs(112606));
		confirmSprite=(JAnimatedSprite)confirmPopup.FindChild(SecondaryResourceLoader.bxs(190515)).FindChild(SecondaryResourceLoader.bxs(13283));
		messagePopup=FindChild(SecondaryResourceLoader.bxs(190538));
		messageCloseButton=(DFButton2)messagePopup.FindChild(SecondaryResourceLoader.bxs(16525));
		messageText=(JDynamicText)messagePopup.FindByPath(SecondaryResourceLoader.bxs(190555));
		messageRewardItem=(DFRewardItem)messagePopup.FindByPath(SecondaryResourceLoader.bxs(190632));
		messageSprite=(JAnimatedSprite)messagePopup.FindByPath(SecondaryResourceLoader.bxs(190703));
		messageScroll=(JUIScrollableArea)messagePopup.FindByPath(SecondaryResourceLoader.bxs(149103));
		messageTopMask=(JUIMask)messagePopup.FindByPath(SecondaryResourceLoader.bxs(190778));
		messageBottomMask=(JUIMask)messagePopup.FindByPath(SecondaryResourceLoader.bxs(190847));
		inputPopup=FindChild(SecondaryResourceLoader.bxs(190910));
		inputTitle=(JDynamicText)inputPopup.FindByPath(SecondaryResourceLoader.bxs(190933));
		// The three input fields occupy fixed slots. ShowNumberInput writes all three, and the
		// other input methods set the visibility of single slots chosen by loaded indices.
		JObject[] fields=new JObject[EmbeddedResourceLoader.bxn(150576)];
		fields[EmbeddedResourceLoader.bxn(150580)]=inputPopup.FindByPath(SecondaryResourceLoader.bxs(190972));
		fields[EmbeddedResourceLoader.bxn(150584)]=inputPopup.FindByPath(SecondaryResourceLoader.bxs(191067));
		fields[EmbeddedResourceLoader.bxn(150588)]=inputPopup.FindByPath(SecondaryResourceLoader.bxs(191162));
		inputFields=fields;
		JDynamicText[] fieldTexts=new JDynamicText[EmbeddedResourceLoader.bxn(150592)];
		// These use as, so a field without a JDynamicText child gives a null entry instead of an
		// exception.
		fieldTexts[EmbeddedResourceLoader.bxn(150596)]=inputFields[EmbeddedResourceLoader.bxn(150600)].FindChild(SecondaryResourceLoader.bxs(9791)) as JDynamicText;
		fieldTexts[EmbeddedResourceLoader.bxn(150604)]=inputFields[EmbeddedResourceLoader.bxn(150608)].FindChild(SecondaryResourceLoader.bxs(9791)) as JDynamicText;
		fieldTexts[EmbeddedResourceLoader.bxn(150612)]=inputFields[EmbeddedResourceLoader.bxn(150616)].FindChild(SecondaryResourceLoader.bxs(9791)) as JDynamicText;
		inputFieldTexts=fieldTexts;
		// Scans only the direct children of inputPopup for the first with a loaded name. Unity's
		// bool test on the GameObject skips SetActive when none matches.
		GameObject marker=null;
		foreach (Transform child in inputPopup.cachedTransform)
		{
			if (child.name==SecondaryResourceLoader.bxs(191257))
			{
				marker=child.gameObject;
				break;
			}
		}
		if (marker) marker.SetActive(EmbeddedResourceLoader.bxn(150620)!=0);
		confirmPopup.SetVisible(EmbeddedResourceLoader.bxn(150624)!=0);
		messagePopup.SetVisible(EmbeddedResourceLoader.bxn(150628)!=0);
		inputPopup.SetVisible(EmbeddedResourceLoader.bxn(150632)!=0);
		topBaloon=(DFTextBaloon)FindChild(SecondaryResourceLoader.bxs(7764));
		topBaloon.SetVisible(EmbeddedResourceLoader.bxn(150636)!=0);
		topBaloon.SetPadding((float)EmbeddedResourceLoader.bxn(150640),(float)EmbeddedResourceLoader.bxn(150644),(float)EmbeddedResourceLoader.bxn(150648),(float)EmbeddedResourceLoader.bxn(150652),(float)EmbeddedResourceLoader.bxn(150656));
		focusArrow=(JAnimatedSprite)FindChild(SecondaryResourceLoader.bxs(106662));
		focusArrow.SetVisible(EmbeddedResourceLoader.bxn(150660)!=0);
		bottomBaloon=(DFTextBaloon)FindChild(SecondaryResourceLoader.bxs(191286));
		bottomBaloon.SetVisible(EmbeddedResourceLoader.bxn(150664)!=0);
		bottomBaloon.SetPadding((float)EmbeddedResourceLoader.bxn(150668),(float)EmbeddedResourceLoader.bxn(150672),(float)EmbeddedResourceLoader.bxn(150676),(float)EmbeddedResourceLoader.bxn(150680),(float)EmbeddedResourceLoader.bxn(150684));
		loadingCover=FindChild(SecondaryResourceLoader.bxs(199));
		loadingCover.SetVisible(EmbeddedResourceLoader.bxn(150688)!=0);
		attendancePanel=(DFAttendanceRewardsPanel)FindChild(SecondaryResourceLoader.bxs(191321));
		questRewardPanel=(DFQuestRewardPanel)FindChild(SecondaryResourceLoader.bxs(191370));
		soulPopup=FindChild(SecondaryResourceLoader.bxs(191407));
		soulText=(JDynamicText)soulPopup.FindByPath(SecondaryResourceLoader.bxs(190933));
		soulSlots=new DFMonsterSoul[EmbeddedResourceLoader.bxn(150692)];
		int index=EmbeddedResourceLoader.bxn(150696);
		// Slot paths are a loaded prefix followed by the slot index as decimal text; the start and
		// step of the index are loaded values.
		for (;index<soulSlots.Length; index+=EmbeddedResourceLoader.bxn(150700)) soulSlots[index]=(DFMonsterSoul)soulPopup.FindByPath(SecondaryResourceLoader.bxs(191444)+index);
		soulUseButton=(DFButton2)soulPopup.FindChild(SecondaryResourceLoader.bxs(190485));
		soulSecondButton=(DFButton2)soulPopup.FindChild(SecondaryResourceLoader.bxs(133024));
		soulCloseButton=(DFButton2)soulPopup.FindChild(SecondaryResourceLoader.bxs(16373));
		soulCostGroup=soulUseButton.FindChild(SecondaryResourceLoader.bxs(190492));
		soulUseLabel=(JDynamicText)soulUseButton.FindChild(SecondaryResourceLoader.bxs(9791));
		soulCostText=(JDynamicText)soulCostGroup.FindChild(SecondaryResourceLoader.bxs(133977));
		rewardListPopup=FindChild(SecondaryResourceLoader.bxs(191483));
		rewardListTitle=(JDynamicText)rewardListPopup.FindByPath(SecondaryResourceLoader.bxs(191510));
		rewardListItems=new DFRewardItem[EmbeddedResourceLoader.bxn(150704)];
		index=EmbeddedResourceLoader.bxn(150708);
		for (;index<rewardListItems.Length; index+=EmbeddedResourceLoader.bxn(150712)) rewardListItems[index]=(DFRewardItem)rewardListPopup.FindByPath(SecondaryResourceLoader.bxs(191531)+index);
		rewardListCloseButton=(DFButton2)rewardListPopup.FindByPath(SecondaryResourceLoader.bxs(191590));
	}

	/// <summary>
	/// Uses a loaded default title.
	/// </summary>
	public virtual void ShowTextInput(Boo.Lang.ICallable onDone)
	{
		ShowTextInput(SecondaryResourceLoader.bxs(191607),onDone);
	}

	/// <summary>
	/// Shows the input popup and opens a TouchScreenKeyboard; OnTick then feeds this handler the
	/// text, done and canceled flags every tick. The handler trims the text to a loaded length, may
	/// reject a finished entry that matches HiveBinder.emoji_id, and lets an empty finished entry
	/// replace the canceled flag. A rejected entry closes the input and shows a message whose close
	/// reopens the input with the same onDone.
	/// </summary>
	public virtual void ShowTextInput(string title,Boo.Lang.ICallable onDone)
	{
		if (disabled) return;
		ShowDim();
		inputTitle.SetStringCode(title);
		inputFields[EmbeddedResourceLoader.bxn(150716)].SetVisible(EmbeddedResourceLoader.bxn(150720)!=0);
		inputFields[EmbeddedResourceLoader.bxn(150724)].SetVisible(EmbeddedResourceLoader.bxn(150728)!=0);
		inputFields[EmbeddedResourceLoader.bxn(150732)].SetPosition(new Vector4(EmbeddedResourceLoader.ste(150736),(float)EmbeddedResourceLoader.bxn(150740),(float)EmbeddedResourceLoader.bxn(150744),(float)EmbeddedResourceLoader.bxn(150748)));
		inputFields[EmbeddedResourceLoader.bxn(150752)].SetSize(new Vector4(EmbeddedResourceLoader.ste(150756),(float)EmbeddedResourceLoader.bxn(150760),(float)EmbeddedResourceLoader.bxn(150764),(float)EmbeddedResourceLoader.bxn(150768)));
		inputFieldTexts[EmbeddedResourceLoader.bxn(150772)].SetText(string.Empty);
		inputPopup.SetVisible(EmbeddedResourceLoader.bxn(150776)!=0);
		keyboardHandler=new CompilerGenerated.bvt((string text,bool done,bool canceled) =>
		{
			if (text.Length>EmbeddedResourceLoader.bxn(152668)) text=text.Substring(EmbeddedResourceLoader.bxn(152672),EmbeddedResourceLoader.bxn(152676));
			string pattern=HiveBinder.emoji_id;
			Match match=Regex.Match(text,pattern);
			// invalid starts from a loaded flag and is overwritten from a second loaded flag only
			// for a finished entry that matches the pattern; a match while the user is still
			// typing changes nothing.
			bool invalid=(byte)EmbeddedResourceLoader.bxn(152680)!=0;
			if (match.Success)
			{
				if (done) invalid=(byte)EmbeddedResourceLoader.bxn(152684)!=0;
			}
			// For an empty finished entry, canceled is overwritten from a loaded flag, so whether
			// it takes the cleanup path depends on that value.
			if (done && text.Length==0) canceled=EmbeddedResourceLoader.bxn(152688)!=0;
			if (invalid || canceled)
			{
				// Clearing keyboard and handler together stops OnTick from calling, and
				// RefreshLayout balances the ShowDim made when the input opened.
				keyboard=null;
				keyboardHandler=null;
				keyboardText=string.Empty;
				inputPopup.SetVisible(EmbeddedResourceLoader.bxn(152692)!=0);
				RefreshLayout();
				if (invalid) GetInstance().ShowMessage(SecondaryResourceLoader.bxs(192055),new string[EmbeddedResourceLoader.bxn(152696)],(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
				{
					GetInstance().CloseMessage();
					// The retry goes through the one-argument overload, so it shows the default
					// title rather than the title first passed in.
					ShowTextInput(onDone);
				}));
			}
			else
			{
				inputFieldTexts[EmbeddedResourceLoader.bxn(152700)].SetText(text);
				// onDone runs before the cleanup below, so a keyboard or input popup opened from
				// inside onDone is cleared again by those lines.
				if (done && onDone!=null)
				{
					object[] args=new object[EmbeddedResourceLoader.bxn(152704)];
					args[EmbeddedResourceLoader.bxn(152708)]=text;
					onDone.Call(args);
				}
				if (done)
				{
					keyboard=null;
					keyboardHandler=null;
					keyboardText=string.Empty;
					inputPopup.SetVisible(EmbeddedResourceLoader.bxn(152712)!=0);
					RefreshLayout();
				}
			}
		});
		keyboardText=string.Empty;
		// keyboardText is emptied before the keyboard opens with empty text. SetForcedUpdate gets
		// a loaded flag here, and OnTick passes another once keyboard is null.
		keyboard=TouchScreenKeyboard.Open(string.Empty,(TouchScreenKeyboardType)EmbeddedResourceLoader.bxn(150780),EmbeddedResourceLoader.bxn(150784)!=0);
		SetForcedUpdate(EmbeddedResourceLoader.bxn(150788)!=0);
	}

	/// <summary>
	/// Same flow as ShowTextInput without the pattern check or trimming. An empty finished entry
	/// closes the input and shows a message that only closes itself through CloseInstanceMessage,
	/// so unlike the text and code inputs this prompt is not reopened.
	/// </summary>
	public virtual void ShowNameInput(Boo.Lang.ICallable onDone)
	{
		if (disabled) return;
		ShowDim();
		inputTitle.SetStringCode(SecondaryResourceLoader.bxs(191654));
		inputFields[EmbeddedResourceLoader.bxn(150792)].SetVisible(EmbeddedResourceLoader.bxn(150796)!=0);
		inputFields[EmbeddedResourceLoader.bxn(150800)].SetVisible(EmbeddedResourceLoader.bxn(150804)!=0);
		inputFields[EmbeddedResourceLoader.bxn(150808)].SetPosition(new Vector4(EmbeddedResourceLoader.ste(150812),(float)EmbeddedResourceLoader.bxn(150816),(float)EmbeddedResourceLoader.bxn(150820),(float)EmbeddedResourceLoader.bxn(150824)));
		inputFields[EmbeddedResourceLoader.bxn(150828)].SetSize(new Vector4(EmbeddedResourceLoader.ste(150832),(float)EmbeddedResourceLoader.bxn(150836),(float)EmbeddedResourceLoader.bxn(150840),(float)EmbeddedResourceLoader.bxn(150844)));
		inputFieldTexts[EmbeddedResourceLoader.bxn(150848)].SetText(string.Empty);
		inputPopup.SetVisible(EmbeddedResourceLoader.bxn(150852)!=0);
		keyboardHandler=new CompilerGenerated.bvt((string text,bool done,bool canceled) =>
		{
			bool empty=(byte)EmbeddedResourceLoader.bxn(152716)!=0;
			if (done && text.Length==0) empty=(byte)EmbeddedResourceLoader.bxn(152720)!=0;
			if (empty || canceled)
			{
				keyboard=null;
				keyboardHandler=null;
				keyboardText=string.Empty;
				inputPopup.SetVisible(EmbeddedResourceLoader.bxn(152724)!=0);
				RefreshLayout();
				if (empty) GetInstance().ShowMessage(SecondaryResourceLoader.bxs(192114),new string[EmbeddedResourceLoader.bxn(152728)],(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(CloseInstanceMessage));
			}
			else
			{
				inputFieldTexts[EmbeddedResourceLoader.bxn(152732)].SetText(text);
				if (done && onDone!=null)
				{
					object[] args=new object[EmbeddedResourceLoader.bxn(152736)];
					args[EmbeddedResourceLoader.bxn(152740)]=text;
					onDone.Call(args);
				}
				if (done)
				{
					keyboard=null;
					keyboardHandler=null;
					keyboardText=string.Empty;
					inputPopup.SetVisible(EmbeddedResourceLoader.bxn(152744)!=0);
					RefreshLayout();
				}
			}
		});
		keyboardText=string.Empty;
		keyboard=TouchScreenKeyboard.Open(string.Empty,(TouchScreenKeyboardType)EmbeddedResourceLoader.bxn(150856),EmbeddedResourceLoader.bxn(150860)!=0);
		SetForcedUpdate(EmbeddedResourceLoader.bxn(150864)!=0);
	}

	/// <summary>
	/// Shows the input popup with three fields and spreads the typed text across them on every
	/// tick. The value is checked only once the keyboard reports done: it is trimmed to a loaded
	/// length and must have exactly a loaded length and pass int.TryParse. On failure a message
	/// opens whose close reopens this input. onDone receives the string, not the parsed number.
	/// </summary>
	public virtual void ShowNumberInput(Boo.Lang.ICallable onDone)
	{
		if (disabled) return;
		ShowDim();
		inputTitle.SetStringCode(SecondaryResourceLoader.bxs(191711));
		inputFields[EmbeddedResourceLoader.bxn(150868)].SetVisible(EmbeddedResourceLoader.bxn(150872)!=0);
		inputFields[EmbeddedResourceLoader.bxn(150876)].SetVisible(EmbeddedResourceLoader.bxn(150880)!=0);
		inputFields[EmbeddedResourceLoader.bxn(150884)].SetPosition(new Vector4(EmbeddedResourceLoader.ste(150888),(float)EmbeddedResourceLoader.bxn(150892),(float)EmbeddedResourceLoader.bxn(150896),(float)EmbeddedResourceLoader.bxn(150900)));
		inputFields[EmbeddedResourceLoader.bxn(150904)].SetSize(new Vector4(EmbeddedResourceLoader.ste(150908),(float)EmbeddedResourceLoader.bxn(150912),(float)EmbeddedResourceLoader.bxn(150916),(float)EmbeddedResourceLoader.bxn(150920)));
		inputFieldTexts[EmbeddedResourceLoader.bxn(150924)].SetText(string.Empty);
		inputFieldTexts[EmbeddedResourceLoader.bxn(150928)].SetText(string.Empty);
		inputFieldTexts[EmbeddedResourceLoader.bxn(150932)].SetText(string.Empty);
		inputPopup.SetVisible(EmbeddedResourceLoader.bxn(150936)!=0);
		keyboardHandler=new CompilerGenerated.bvt((string text,bool done,bool canceled) =>
		{
			// Mathf.Min caps each slice at the text that remains. The later fields are written
			// only once the text is longer than their loaded thresholds, and are emptied
			// otherwise.
			inputFieldTexts[EmbeddedResourceLoader.bxn(152748)].SetText(text.Substring(EmbeddedResourceLoader.bxn(152752),Mathf.Min(EmbeddedResourceLoader.bxn(152756),text.Length)));
			if (text.Length>EmbeddedResourceLoader.bxn(152760)) inputFieldTexts[EmbeddedResourceLoader.bxn(152764)].SetText(text.Substring(EmbeddedResourceLoader.bxn(152768),Mathf.Min(EmbeddedResourceLoader.bxn(152772),text.Length-EmbeddedResourceLoader.bxn(152776))));
			else inputFieldTexts[EmbeddedResourceLoader.bxn(152780)].SetText(string.Empty);
			if (text.Length>EmbeddedResourceLoader.bxn(152784)) inputFieldTexts[EmbeddedResourceLoader.bxn(152788)].SetText(text.Substring(EmbeddedResourceLoader.bxn(152792),Mathf.Min(EmbeddedResourceLoader.bxn(152796),text.Length-EmbeddedResourceLoader.bxn(152800))));
			else inputFieldTexts[EmbeddedResourceLoader.bxn(152804)].SetText(string.Empty);
			if (canceled)
			{
				keyboard=null;
				keyboardHandler=null;
				keyboardText=string.Empty;
				inputPopup.SetVisible(EmbeddedResourceLoader.bxn(152808)!=0);
				RefreshLayout();
			}
			else if (done)
			{
				inputPopup.SetVisible(EmbeddedResourceLoader.bxn(152812)!=0);
				RefreshLayout();
				keyboard=null;
				keyboardHandler=null;
				keyboardText=string.Empty;
				if (text.Length>EmbeddedResourceLoader.bxn(152816)) text=text.Substring(EmbeddedResourceLoader.bxn(152820),EmbeddedResourceLoader.bxn(152824));
				int number;
				if (text.Length!=EmbeddedResourceLoader.bxn(152828) || !int.TryParse(text,out number))
				{
					GetInstance().ShowMessage(SecondaryResourceLoader.bxs(192183),new string[EmbeddedResourceLoader.bxn(152832)],(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
					{
						GetInstance().CloseMessage();
						ShowNumberInput(onDone);
					}));
					return;
				}
				if (done && onDone!=null)
				{
					object[] args=new object[EmbeddedResourceLoader.bxn(152836)];
					args[EmbeddedResourceLoader.bxn(152840)]=text;
					onDone.Call(args);
				}
			}
		});
		keyboard=TouchScreenKeyboard.Open(string.Empty,(TouchScreenKeyboardType)EmbeddedResourceLoader.bxn(150940));
		SetForcedUpdate(EmbeddedResourceLoader.bxn(150944)!=0);
	}

	/// <summary>
	/// Layout for longer body text. It saves the popup's size and position, sizes the popup from
	/// the measured text height, and shifts it by an offset derived from that height. The close
	/// delegate writes the saved size and position back before calling onClose or CloseMessage, so
	/// the popup returns to its earlier geometry.
	/// </summary>
	public virtual void ShowBodyMessage(string message,string[] args,Boo.Lang.ICallable onClose)
	{
		if (disabled) return;
		ShowDim();
		Vector4 savedSize=messagePopup.GetSize();
		Vector4 savedPosition=messagePopup.GetPosition();
		messagePopup.SetVisible(EmbeddedResourceLoader.bxn(150948)!=0);
		messageCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			messageCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
			messagePopup.SetSize(savedSize);
			messagePopup.SetPosition(savedPosition);
			if (onClose!=null) onClose.Call(new object[EmbeddedResourceLoader.bxn(152844)]);
			else CloseMessage();
		}));
		messageText.SetAlignmentLeft();
		messageText.__ne7cf46a078fed4fafd0b5e3a((TextAnchor)EmbeddedResourceLoader.bxn(150952));
		messageText.SetAlignmentLeft();
		messageText.SetStringCode(message,args);
		messageText.SetPosition(new Vector4(EmbeddedResourceLoader.ste(150956),EmbeddedResourceLoader.ste(150960),(float)EmbeddedResourceLoader.bxn(150964),(float)EmbeddedResourceLoader.bxn(150968)));
		messageScroll.SetContentMinLength((float)EmbeddedResourceLoader.bxn(150972));
		messageScroll.OnLayoutChanged();
		messageTopMask.SetVisible(EmbeddedResourceLoader.bxn(150976)!=0);
		messageBottomMask.SetVisible(EmbeddedResourceLoader.bxn(150980)!=0);
		// MeasureText runs after SetStringCode and SetPosition, so it measures this message; the
		// int cast drops any fractional height.
		int textHeight=(int)messageText.MeasureText().y;
		messagePopup.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(150984),(float)EmbeddedResourceLoader.bxn(150988),savedSize.z,(float)(textHeight+EmbeddedResourceLoader.bxn(150992))));
		// Integer division truncates toward zero before the offset is negated for the popup's last
		// component.
		int offset=(textHeight+EmbeddedResourceLoader.bxn(150996))/EmbeddedResourceLoader.bxn(151000);
		messagePopup.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(151004),EmbeddedResourceLoader.ste(151008),(float)EmbeddedResourceLoader.bxn(151012),(float)(-offset)));
		messageRewardItem.SetVisible(EmbeddedResourceLoader.bxn(151016)!=0);
	}

	/// <summary>
	/// Forwards with singleButton taken from a loaded flag.
	/// </summary>
	public virtual void ShowConfirmPopup(string message,string[] args,Boo.Lang.ICallable onOk,Boo.Lang.ICallable onCancel)
	{
		ShowConfirmPopup(message,args,EmbeddedResourceLoader.bxn(151020)!=0,onOk,onCancel);
	}

	/// <summary>
	/// Shows the confirm popup with OK and cancel delegates. Each delegate first passes null to
	/// __n1e41fa5a397c649fafed65ef on its own button, then calls the caller's delegate or, when
	/// that is null, CloseConfirmPopup. A supplied delegate therefore owns closing the popup and
	/// balancing its ShowDim. The cost group's visibility, the label offset and the text layout all
	/// come from loaded values.
	/// </summary>
	public virtual void ShowConfirmPopup(string message,string[] args,bool singleButton,Boo.Lang.ICallable onOk,Boo.Lang.ICallable onCancel)
	{
		if (disabled) return;
		ShowDim();
		confirmPopup.SetVisible(EmbeddedResourceLoader.bxn(151024)!=0);
		confirmOkButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			confirmOkButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
			if (onOk!=null) onOk.Call(new object[EmbeddedResourceLoader.bxn(152848)]);
			else CloseConfirmPopup();
		}));
		confirmCostGroup.SetVisible(EmbeddedResourceLoader.bxn(151028)!=0);
		confirmOkLabel.SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(151032),(float)EmbeddedResourceLoader.bxn(151036)));
		confirmCancelButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			confirmCancelButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
			if (onCancel!=null) onCancel.Call(new object[EmbeddedResourceLoader.bxn(152852)]);
			else CloseConfirmPopup();
		}));
		// The two layouts differ only in the positions given to the two buttons; both delegates
		// are wired in either case.
		if (singleButton)
		{
			confirmOkButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151040),(float)EmbeddedResourceLoader.bxn(151044),(float)EmbeddedResourceLoader.bxn(151048),(float)EmbeddedResourceLoader.bxn(151052)));
			confirmCancelButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151056),(float)EmbeddedResourceLoader.bxn(151060),(float)EmbeddedResourceLoader.bxn(151064),(float)EmbeddedResourceLoader.bxn(151068)));
		}
		else
		{
			confirmCancelButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151072),(float)EmbeddedResourceLoader.bxn(151076),(float)EmbeddedResourceLoader.bxn(151080),(float)EmbeddedResourceLoader.bxn(151084)));
			confirmOkButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151088),(float)EmbeddedResourceLoader.bxn(151092),(float)EmbeddedResourceLoader.bxn(151096),(float)EmbeddedResourceLoader.bxn(151100)));
		}
		confirmText.SetStringCode(message,args);
		confirmText.__ne7cf46a078fed4fafd0b5e3a((TextAnchor)EmbeddedResourceLoader.bxn(151104));
		confirmText.SetAlignmentRight();
		confirmText.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151108),EmbeddedResourceLoader.ste(151112),(float)EmbeddedResourceLoader.bxn(151116),(float)EmbeddedResourceLoader.bxn(151120)));
		confirmText.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151124),(float)EmbeddedResourceLoader.bxn(151128),(float)EmbeddedResourceLoader.bxn(151132),(float)EmbeddedResourceLoader.bxn(151136)));
		confirmRewardItem.SetVisible(EmbeddedResourceLoader.bxn(151140)!=0);
		confirmSprite.SetVisible(EmbeddedResourceLoader.bxn(151144)!=0);
	}

	/// <summary>
	/// Same wiring as ShowConfirmPopup with its own fixed button and text layout and no
	/// single-button choice; ShowGuestOptions, ExitSandboxTutorial and ShowChoicePopup use it.
	/// </summary>
	public virtual void ShowDualConfirmPopup(string message,string[] args,Boo.Lang.ICallable onOk,Boo.Lang.ICallable onCancel)
	{
		if (disabled) return;
		ShowDim();
		confirmPopup.SetVisible(EmbeddedResourceLoader.bxn(151148)!=0);
		confirmOkButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			confirmOkButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
			if (onOk!=null) onOk.Call(new object[EmbeddedResourceLoader.bxn(152856)]);
			else CloseConfirmPopup();
		}));
		confirmCostGroup.SetVisible(EmbeddedResourceLoader.bxn(151152)!=0);
		confirmOkLabel.SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(151156),(float)EmbeddedResourceLoader.bxn(151160)));
		confirmCancelButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			confirmCancelButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
			if (onCancel!=null) onCancel.Call(new object[EmbeddedResourceLoader.bxn(152860)]);
			else CloseConfirmPopup();
		}));
		confirmCancelButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151164),(float)EmbeddedResourceLoader.bxn(151168),(float)EmbeddedResourceLoader.bxn(151172),(float)EmbeddedResourceLoader.bxn(151176)));
		confirmOkButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151180),(float)EmbeddedResourceLoader.bxn(151184),(float)EmbeddedResourceLoader.bxn(151188),(float)EmbeddedResourceLoader.bxn(151192)));
		confirmText.SetStringCode(message,args);
		confirmText.__ne7cf46a078fed4fafd0b5e3a((TextAnchor)EmbeddedResourceLoader.bxn(151196));
		confirmText.SetAlignmentRight();
		confirmText.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(151200),EmbeddedResourceLoader.ste(151204),(float)EmbeddedResourceLoader.bxn(151208),(float)EmbeddedResourceLoader.bxn(151212)));
		confirmText.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151216),(float)EmbeddedResourceLoader.bxn(151220),(float)EmbeddedResourceLoader.bxn(151224),(float)EmbeddedResourceLoader.bxn(151228)));
		confirmRewardItem.SetVisible(EmbeddedResourceLoader.bxn(151232)!=0);
		confirmSprite.SetVisible(EmbeddedResourceLoader.bxn(151236)!=0);
	}

	/// <summary>
	/// Same wiring again; cost is written into the cost group as plain decimal text.
	/// </summary>
	public virtual void ShowCostConfirmPopup(string message,string[] args,int cost,Boo.Lang.ICallable onOk,Boo.Lang.ICallable onCancel)
	{
		if (disabled) return;
		ShowDim();
		confirmPopup.SetVisible(EmbeddedResourceLoader.bxn(151240)!=0);
		confirmOkButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			confirmOkButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
			if (onOk!=null) onOk.Call(new object[EmbeddedResourceLoader.bxn(152864)]);
			else CloseConfirmPopup();
		}));
		confirmCostGroup.SetVisible(EmbeddedResourceLoader.bxn(151244)!=0);
		confirmCostText.SetText(cost.ToString());
		confirmOkLabel.SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(151248),(float)EmbeddedResourceLoader.bxn(151252)));
		confirmCancelButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			confirmCancelButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
			if (onCancel!=null) onCancel.Call(new object[EmbeddedResourceLoader.bxn(152868)]);
			else CloseConfirmPopup();
		}));
		confirmCancelButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151256),(float)EmbeddedResourceLoader.bxn(151260),(float)EmbeddedResourceLoader.bxn(151264),(float)EmbeddedResourceLoader.bxn(151268)));
		confirmOkButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151272),(float)EmbeddedResourceLoader.bxn(151276),(float)EmbeddedResourceLoader.bxn(151280),(float)EmbeddedResourceLoader.bxn(151284)));
		confirmText.SetStringCode(message,args);
		confirmText.__ne7cf46a078fed4fafd0b5e3a((TextAnchor)EmbeddedResourceLoader.bxn(151288));
		confirmText.SetAlignmentRight();
		confirmText.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151292),EmbeddedResourceLoader.ste(151296),(float)EmbeddedResourceLoader.bxn(151300),(float)EmbeddedResourceLoader.bxn(151304)));
		confirmText.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151308),(float)EmbeddedResourceLoader.bxn(151312),(float)EmbeddedResourceLoader.bxn(151316),(float)EmbeddedResourceLoader.bxn(151320)));
		confirmRewardItem.SetVisible(EmbeddedResourceLoader.bxn(151324)!=0);
		confirmSprite.SetVisible(EmbeddedResourceLoader.bxn(151328)!=0);
	}

	/// <summary>
	/// Same wiring, with the text built from a loaded id and one argument taken from
	/// schedule.__n01ba4719c80b6fe911b091a7.
	/// </summary>
	public virtual void ShowScheduleConfirmPopup(StepSchedule schedule,Boo.Lang.ICallable onOk,Boo.Lang.ICallable onCancel)
	{
		if (disabled) return;
		ShowDim();
		confirmPopup.SetVisible(EmbeddedResourceLoader.bxn(151332)!=0);
		confirmOkButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			confirmOkButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
			if (onOk!=null) onOk.Call(new object[EmbeddedResourceLoader.bxn(152872)]);
			else CloseConfirmPopup();
		}));
		confirmCancelButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			confirmCancelButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
			if (onCancel!=null) onCancel.Call(new object[EmbeddedResourceLoader.bxn(152876)]);
			else CloseConfirmPopup();
		}));
		confirmCostGroup.SetVisible(EmbeddedResourceLoader.bxn(151336)!=0);
		confirmOkLabel.SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(151340),(float)EmbeddedResourceLoader.bxn(151344)));
		confirmCancelButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151348),(float)EmbeddedResourceLoader.bxn(151352),(float)EmbeddedResourceLoader.bxn(151356),(float)EmbeddedResourceLoader.bxn(151360)));
		confirmOkButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151364),(float)EmbeddedResourceLoader.bxn(151368),(float)EmbeddedResourceLoader.bxn(151372),(float)EmbeddedResourceLoader.bxn(151376)));
		string[] args=new string[EmbeddedResourceLoader.bxn(151380)];
		args[EmbeddedResourceLoader.bxn(151384)]=schedule.__n01ba4719c80b6fe911b091a7();
		confirmText.SetStringCode(SecondaryResourceLoader.bxs(163137),args);
		confirmText.__ne7cf46a078fed4fafd0b5e3a((TextAnchor)EmbeddedResourceLoader.bxn(151388));
		confirmText.SetAlignmentRight();
		confirmText.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151392),EmbeddedResourceLoader.ste(151396),(float)EmbeddedResourceLoader.bxn(151400),(float)EmbeddedResourceLoader.bxn(151404)));
		confirmText.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151408),(float)EmbeddedResourceLoader.bxn(151412),(float)EmbeddedResourceLoader.bxn(151416),(float)EmbeddedResourceLoader.bxn(151420)));
		confirmRewardItem.SetVisible(EmbeddedResourceLoader.bxn(151424)!=0);
		confirmSprite.SetVisible(EmbeddedResourceLoader.bxn(151428)!=0);
	}

	/// <summary>
	/// Sets the confirm popup's visibility and runs RefreshLayout even when the popup was not
	/// showing.
	/// </summary>
	public virtual void CloseConfirmPopup()
	{
		if (disabled) return;
		confirmPopup.SetVisible(EmbeddedResourceLoader.bxn(151432)!=0);
		RefreshLayout();
	}

	/// <summary>
	/// Returns before RefreshLayout when the confirm popup is not active and visible, so a second
	/// call cannot subtract from openCount again.
	/// </summary>
	public virtual void CloseConfirmPopupIfOpen()
	{
		if (disabled) return;
		if (!confirmPopup.IsActiveAndVisible()) return;
		confirmPopup.SetVisible(EmbeddedResourceLoader.bxn(151436)!=0);
		RefreshLayout();
	}

	/// <summary>
	/// Standard message layout: fixed popup size and position, text anchor and alignment, the
	/// scroll area reset to a loaded minimum length, and loaded visibility for the masks, reward
	/// item and sprite. A null onClose makes the close button call CloseMessage; a supplied one
	/// must close the popup itself.
	/// </summary>
	public virtual void ShowMessage(string message,string[] args,Boo.Lang.ICallable onClose)
	{
		if (disabled) return;
		ShowDim();
		messagePopup.SetVisible(EmbeddedResourceLoader.bxn(151440)!=0);
		messageCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			messageCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
			if (onClose!=null) onClose.Call(new object[EmbeddedResourceLoader.bxn(152880)]);
			else CloseMessage();
		}));
		messagePopup.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151444),(float)EmbeddedResourceLoader.bxn(151448),(float)EmbeddedResourceLoader.bxn(151452),(float)EmbeddedResourceLoader.bxn(151456)));
		messagePopup.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(151460),EmbeddedResourceLoader.ste(151464),(float)EmbeddedResourceLoader.bxn(151468),(float)EmbeddedResourceLoader.bxn(151472)));
		messageText.__ne7cf46a078fed4fafd0b5e3a((TextAnchor)EmbeddedResourceLoader.bxn(151476));
		messageText.SetAlignmentRight();
		messageText.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151480),EmbeddedResourceLoader.ste(151484),(float)EmbeddedResourceLoader.bxn(151488),(float)EmbeddedResourceLoader.bxn(151492)));
		messageText.SetAlignmentRight();
		messageText.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151496),(float)EmbeddedResourceLoader.bxn(151500),(float)EmbeddedResourceLoader.bxn(151504),(float)EmbeddedResourceLoader.bxn(151508)));
		messageText.SetStringCode(message,args);
		messageScroll.SetContentMinLength((float)EmbeddedResourceLoader.bxn(151512));
		messageScroll.OnLayoutChanged();
		messageTopMask.SetVisible(EmbeddedResourceLoader.bxn(151516)!=0);
		messageBottomMask.SetVisible(EmbeddedResourceLoader.bxn(151520)!=0);
		messageRewardItem.SetVisible(EmbeddedResourceLoader.bxn(151524)!=0);
		messageSprite.SetVisible(EmbeddedResourceLoader.bxn(151528)!=0);
	}

	/// <summary>
	/// Measures the text and picks a layout. Unless the height is at or below a loaded limit, it is
	/// replaced by a loaded height, and the text position and scroll content length come from the
	/// measured height, with the scroll value reset. Otherwise the popup is sized around the
	/// measured height and the scroll content is reset to a loaded length. In both cases the
	/// popup's last position component is derived from __n7eddc22b5fb2e3edcb7fbd4f.
	/// </summary>
	public virtual void ShowScrollMessage(string message,string[] args,Boo.Lang.ICallable onClose)
	{
		if (disabled) return;
		ShowDim();
		messagePopup.SetVisible(EmbeddedResourceLoader.bxn(151532)!=0);
		messageCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			messageCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
			if (onClose!=null) onClose.Call(new object[EmbeddedResourceLoader.bxn(152884)]);
			else CloseMessage();
		}));
		messageText.__ne7cf46a078fed4fafd0b5e3a((TextAnchor)EmbeddedResourceLoader.bxn(151536));
		messageText.SetAlignmentRight();
		messageText.SetAlignmentRight();
		messageText.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151540),(float)EmbeddedResourceLoader.bxn(151544),(float)EmbeddedResourceLoader.bxn(151548),(float)EmbeddedResourceLoader.bxn(151552)));
		messageText.SetStringCode(message,args);
		Vector2 textSize=messageText.MeasureText();
		float height=textSize.y;
		// Written as !(height <= limit), so a NaN height also takes the first branch.
		if (!(height<=EmbeddedResourceLoader.bxn(151556)))
		{
			height=EmbeddedResourceLoader.bxn(151560);
			messageText.word_wrap_=EmbeddedResourceLoader.bxn(151564)!=0;
			messagePopup.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151568),(float)EmbeddedResourceLoader.bxn(151572),(float)EmbeddedResourceLoader.bxn(151576),height+EmbeddedResourceLoader.bxn(151580)+EmbeddedResourceLoader.bxn(151584)));
			messagePopup.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(151588),EmbeddedResourceLoader.ste(151592),(float)EmbeddedResourceLoader.bxn(151596),-messagePopup.__n7eddc22b5fb2e3edcb7fbd4f().y/EmbeddedResourceLoader.ste(151600)));
			messageText.word_wrap_=EmbeddedResourceLoader.bxn(151604)!=0;
			// The text position and scroll content length use textSize.y, the unreplaced
			// measurement, so the content length follows the full text rather than the popup's
			// replaced height.
			messageText.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151608),EmbeddedResourceLoader.ste(151612),(float)EmbeddedResourceLoader.bxn(151616),-(textSize.y*EmbeddedResourceLoader.ste(151620)+EmbeddedResourceLoader.bxn(151624))/EmbeddedResourceLoader.ste(151628)));
			messageScroll.SetContentMinLength(textSize.y*EmbeddedResourceLoader.ste(151632)+EmbeddedResourceLoader.bxn(151636));
			messageScroll.OnLayoutChanged();
			messageScroll.SetScrollValue((float)EmbeddedResourceLoader.bxn(151640));
			messageTopMask.SetVisible(EmbeddedResourceLoader.bxn(151644)!=0);
			messageBottomMask.SetVisible(EmbeddedResourceLoader.bxn(151648)!=0);
		}
		else
		{
			messageText.SetPosition(new Vector4(EmbeddedResourceLoader.ste(151652),EmbeddedResourceLoader.ste(151656),(float)EmbeddedResourceLoader.bxn(151660),(float)EmbeddedResourceLoader.bxn(151664)));
			messageText.word_wrap_=EmbeddedResourceLoader.bxn(151668)!=0;
			messagePopup.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151672),(float)EmbeddedResourceLoader.bxn(151676),(float)EmbeddedResourceLoader.bxn(151680),height+EmbeddedResourceLoader.bxn(151684)+EmbeddedResourceLoader.bxn(151688)));
			messagePopup.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(151692),EmbeddedResourceLoader.ste(151696),(float)EmbeddedResourceLoader.bxn(151700),-messagePopup.__n7eddc22b5fb2e3edcb7fbd4f().y/EmbeddedResourceLoader.ste(151704)));
			messageText.word_wrap_=EmbeddedResourceLoader.bxn(151708)!=0;
			messageScroll.SetContentMinLength((float)EmbeddedResourceLoader.bxn(151712));
			messageScroll.OnLayoutChanged();
			messageTopMask.SetVisible(EmbeddedResourceLoader.bxn(151716)!=0);
			messageBottomMask.SetVisible(EmbeddedResourceLoader.bxn(151720)!=0);
		}
		messageRewardItem.SetVisible(EmbeddedResourceLoader.bxn(151724)!=0);
		messageSprite.SetVisible(EmbeddedResourceLoader.bxn(151728)!=0);
	}

	/// <summary>
	/// Plays fireworks, shows a level entry through ShowEventMessage, then calls DungeonConfig with
	/// PlayerProgress's value plus a loaded step. The fireworks and the DungeonConfig call run even
	/// while disabled, because only ShowEventMessage checks the flag.
	/// </summary>
	public virtual void ShowLevelUp(int level,Boo.Lang.ICallable onClose)
	{
		Dictionary<string,object> values=new Dictionary<string,object>();
		values[SecondaryResourceLoader.bxs(112298)]=level;
		DFFireWorks.GetInstance().Play(messagePopup,EmbeddedResourceLoader.ste(151732));
		string[] args=new string[EmbeddedResourceLoader.bxn(151736)];
		args[EmbeddedResourceLoader.bxn(151740)]=level.ToString();
		ShowEventMessage(SecondaryResourceLoader.bxs(190250),args,values,onClose);
		DungeonConfig.idn().__n4bf5122f344554c53bde2ebb(PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n8f11b05da785e43e713d0377()+EmbeddedResourceLoader.bxn(151744));
	}

	/// <summary>
	/// With null rewards this is exactly ShowMessage. Otherwise it uses a fixed event layout and
	/// fills the reward item from rewards.
	/// </summary>
	public virtual void ShowEventMessage(string message,string[] args,Dictionary<string,object> rewards,Boo.Lang.ICallable onClose)
	{
		if (disabled) return;
		if (rewards==null) ShowMessage(message,args,onClose);
		else
		{
			ShowDim();
			messagePopup.SetVisible(EmbeddedResourceLoader.bxn(151748)!=0);
			messageCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
			{
				messageCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
				if (onClose!=null) onClose.Call(new object[EmbeddedResourceLoader.bxn(152888)]);
				else CloseMessage();
			}));
			messageText.SetStringCode(message,args);
			messageText.__ne7cf46a078fed4fafd0b5e3a((TextAnchor)EmbeddedResourceLoader.bxn(151752));
			messageText.SetAlignmentRight();
			messageText.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(151756),EmbeddedResourceLoader.ste(151760),(float)EmbeddedResourceLoader.bxn(151764),(float)EmbeddedResourceLoader.bxn(151768)));
			messageText.SetAlignmentRight();
			messageText.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151772),(float)EmbeddedResourceLoader.bxn(151776),(float)EmbeddedResourceLoader.bxn(151780),(float)EmbeddedResourceLoader.bxn(151784)));
			messageScroll.SetContentMinLength((float)EmbeddedResourceLoader.bxn(151788));
			messageScroll.OnLayoutChanged();
			messageTopMask.SetVisible(EmbeddedResourceLoader.bxn(151792)!=0);
			messageBottomMask.SetVisible(EmbeddedResourceLoader.bxn(151796)!=0);
			messagePopup.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151800),(float)EmbeddedResourceLoader.bxn(151804),(float)EmbeddedResourceLoader.bxn(151808),(float)EmbeddedResourceLoader.bxn(151812)));
			messagePopup.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(151816),EmbeddedResourceLoader.ste(151820),(float)EmbeddedResourceLoader.bxn(151824),(float)EmbeddedResourceLoader.bxn(151828)));
			messageRewardItem.SetReward(rewards);
			messageRewardItem.SetVisible(EmbeddedResourceLoader.bxn(151832)!=0);
			messageSprite.SetVisible(EmbeddedResourceLoader.bxn(151836)!=0);
		}
	}

	/// <summary>
	/// Like ShowEventMessage, using a loaded message id with name as its single argument and
	/// filling the reward item from rewards together with step. With null rewards the same message
	/// goes through ShowMessage instead.
	/// </summary>
	public virtual void ShowStepReward(Dictionary<string,object> rewards,string name,TutorialStep step,Boo.Lang.ICallable onClose)
	{
		if (disabled) return;
		if (rewards==null)
		{
			string[] messageArgs=new string[EmbeddedResourceLoader.bxn(151840)];
			messageArgs[EmbeddedResourceLoader.bxn(151844)]=name;
			ShowMessage(SecondaryResourceLoader.bxs(191764),messageArgs,onClose);
		}
		else
		{
			ShowDim();
			messagePopup.SetVisible(EmbeddedResourceLoader.bxn(151848)!=0);
			messageCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
			{
				messageCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
				if (onClose!=null) onClose.Call(new object[EmbeddedResourceLoader.bxn(152892)]);
				else CloseMessage();
			}));
			string[] args=new string[EmbeddedResourceLoader.bxn(151852)];
			args[EmbeddedResourceLoader.bxn(151856)]=name;
			messageText.SetStringCode(SecondaryResourceLoader.bxs(191764),args);
			messageText.__ne7cf46a078fed4fafd0b5e3a((TextAnchor)EmbeddedResourceLoader.bxn(151860));
			messageText.SetAlignmentRight();
			messageText.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(151864),EmbeddedResourceLoader.ste(151868),(float)EmbeddedResourceLoader.bxn(151872),(float)EmbeddedResourceLoader.bxn(151876)));
			messageText.SetAlignmentRight();
			messageText.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151880),(float)EmbeddedResourceLoader.bxn(151884),(float)EmbeddedResourceLoader.bxn(151888),(float)EmbeddedResourceLoader.bxn(151892)));
			messageScroll.SetContentMinLength((float)EmbeddedResourceLoader.bxn(151896));
			messageScroll.OnLayoutChanged();
			messageTopMask.SetVisible(EmbeddedResourceLoader.bxn(151900)!=0);
			messageBottomMask.SetVisible(EmbeddedResourceLoader.bxn(151904)!=0);
			messagePopup.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151908),(float)EmbeddedResourceLoader.bxn(151912),(float)EmbeddedResourceLoader.bxn(151916),(float)EmbeddedResourceLoader.bxn(151920)));
			messagePopup.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(151924),EmbeddedResourceLoader.ste(151928),(float)EmbeddedResourceLoader.bxn(151932),(float)EmbeddedResourceLoader.bxn(151936)));
			messageRewardItem.SetReward(rewards,step);
			messageRewardItem.SetVisible(EmbeddedResourceLoader.bxn(151940)!=0);
			messageSprite.SetVisible(EmbeddedResourceLoader.bxn(151944)!=0);
		}
	}

	/// <summary>
	/// Same wiring as ShowMessage with its own fixed layout; ShowNotice, ShowInfoMessage and
	/// ShowShopMessage forward here.
	/// </summary>
	public virtual void ShowAlert(string message,string[] args,Boo.Lang.ICallable onClose)
	{
		if (disabled) return;
		ShowDim();
		messagePopup.SetVisible(EmbeddedResourceLoader.bxn(151948)!=0);
		messageCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
		{
			messageCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)null);
			if (onClose!=null) onClose.Call(new object[EmbeddedResourceLoader.bxn(152896)]);
			else CloseMessage();
		}));
		messageText.SetStringCode(message,args);
		messageText.__ne7cf46a078fed4fafd0b5e3a((TextAnchor)EmbeddedResourceLoader.bxn(151952));
		messageText.SetAlignmentRight();
		messageText.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(151956),EmbeddedResourceLoader.ste(151960),(float)EmbeddedResourceLoader.bxn(151964),(float)EmbeddedResourceLoader.bxn(151968)));
		messageText.SetAlignmentRight();
		messageText.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(151972),(float)EmbeddedResourceLoader.bxn(151976),(float)EmbeddedResourceLoader.bxn(151980),(float)EmbeddedResourceLoader.bxn(151984)));
		messageScroll.SetContentMinLength((float)EmbeddedResourceLoader.bxn(151988));
		messageScroll.OnLayoutChanged();
		messageTopMask.SetVisible(EmbeddedResourceLoader.bxn(151992)!=0);
		messageBottomMask.SetVisible(EmbeddedResourceLoader.bxn(151996)!=0);
		messagePopup.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(152000),(float)EmbeddedResourceLoader.bxn(152004),(float)EmbeddedResourceLoader.bxn(152008),(float)EmbeddedResourceLoader.bxn(152012)));
		messagePopup.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(152016),EmbeddedResourceLoader.ste(152020),(float)EmbeddedResourceLoader.bxn(152024),(float)EmbeddedResourceLoader.bxn(152028)));
		messageRewardItem.SetVisible(EmbeddedResourceLoader.bxn(152032)!=0);
		messageSprite.SetVisible(EmbeddedResourceLoader.bxn(152036)!=0);
	}

	/// <summary>
	/// Sets the visibility of the message popup and both masks, then runs RefreshLayout whether or
	/// not the popup was showing.
	/// </summary>
	public virtual void CloseMessage()
	{
		if (disabled) return;
		messagePopup.SetVisible(EmbeddedResourceLoader.bxn(152040)!=0);
		messageTopMask.SetVisible(EmbeddedResourceLoader.bxn(152044)!=0);
		messageBottomMask.SetVisible(EmbeddedResourceLoader.bxn(152048)!=0);
		RefreshLayout();
	}

	/// <summary>
	/// Fills the reward slots in order from rewards; entries whose index reaches
	/// rewardListItems.Length are skipped by the continue. When rewards is null, index keeps a
	/// loaded start. A supplied onClose is handed straight to the close button in place of
	/// CloseRewardList, so it must close the list itself.
	/// </summary>
	public virtual void ShowRewardList(string title,Dictionary<string,object>[] rewards,Boo.Lang.ICallable onClose)
	{
		if (disabled) return;
		if (onClose!=null) rewardListCloseButton.__n1e41fa5a397c649fafed65ef(onClose);
		else rewardListCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(CloseRewardList));
		rewardListPopup.SetVisible(EmbeddedResourceLoader.bxn(152052)!=0);
		rewardListTitle.SetText(title);
		int index=EmbeddedResourceLoader.bxn(152056);
		if (rewards!=null)
		{
			index=EmbeddedResourceLoader.bxn(152060);
			for (;index<rewards.Length; index+=EmbeddedResourceLoader.bxn(152068))
			{
				if (index>=rewardListItems.Length) continue;
				rewardListItems[index].SetReward(rewards[index]);
				rewardListItems[index].SetVisible(EmbeddedResourceLoader.bxn(152064)!=0);
			}
		}
		// Continues from where the filling loop stopped, so only unfilled slots get this
		// visibility; when rewards outnumber the slots, this loop does nothing.
		for (;index<rewardListItems.Length; index+=EmbeddedResourceLoader.bxn(152076)) rewardListItems[index].SetVisible(EmbeddedResourceLoader.bxn(152072)!=0);
		// ShowDim runs last here, after the list is filled, whereas the other show methods call it
		// first.
		ShowDim();
	}

	public virtual void CloseRewardList()
	{
		if (disabled) return;
		rewardListPopup.SetVisible(EmbeddedResourceLoader.bxn(152080)!=0);
		RefreshLayout();
	}

	/// <summary>
	/// Subtracts a loaded step from loadingCount, and once it is at or below a loaded floor, resets
	/// it and sets the cover's visibility. RefreshLayout then balances the ShowDim from ShowLoading
	/// and subtracts from loadingCount again.
	/// </summary>
	public virtual void HideLoading()
	{
		if (disabled) return;
		loadingCount-=EmbeddedResourceLoader.bxn(152084);
		if (loadingCount<=EmbeddedResourceLoader.bxn(152088))
		{
			loadingCount=EmbeddedResourceLoader.bxn(152092);
			loadingCover.SetVisible(EmbeddedResourceLoader.bxn(152096)!=0);
		}
		RefreshLayout();
	}

	/// <summary>
	/// Each call adds to both loadingCount and openCount, so nested loading calls need a matching
	/// HideLoading each.
	/// </summary>
	public virtual void ShowLoading()
	{
		if (disabled) return;
		loadingCount+=EmbeddedResourceLoader.bxn(152100);
		loadingCover.SetVisible(EmbeddedResourceLoader.bxn(152104)!=0);
		ShowDim();
	}

	/// <summary>
	/// Releases any earlier target first, which runs RefreshLayout. Then it records the target's
	/// world z, sets that z to the dim layer's z minus a loaded amount, and places focusArrow at
	/// the target's offset from this overlay plus offset. The ShowDim at the end opens a layer, so
	/// each FocusObject needs a ReleaseFocus.
	/// </summary>
	public virtual void FocusObject(JObject target,Vector2 offset)
	{
		if (focusedObject!=null) ReleaseFocus();
		focusedObject=target;
		// targetZ is read before the target moves, and only after any earlier target's z has been
		// written back.
		float targetZ=target.cachedTransform.position.z;
		float dimZ=dimLayer.cachedTransform.position.z;
		Vector3 delta=target.cachedTransform.position-cachedTransform.position;
		// delta.x, delta.y and offset go into the last two Vector4 components; the first two come
		// from loaded values.
		focusArrow.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(152108),(float)EmbeddedResourceLoader.bxn(152112),delta.x,delta.y)+new Vector4((float)EmbeddedResourceLoader.bxn(152116),(float)EmbeddedResourceLoader.bxn(152120),offset.x,offset.y));
		focusArrow.SetVisible(EmbeddedResourceLoader.bxn(152124)!=0);
		focusedObjectZ=targetZ;
		float raisedZ=dimZ-EmbeddedResourceLoader.bxn(152128);
		Vector3 position=target.cachedTransform.position;
		position.z=raisedZ;
		target.cachedTransform.position=position;
		ShowDim();
	}

	/// <summary>
	/// Writes the saved z back, drops the reference and sets the arrow's visibility. RefreshLayout
	/// always runs, even when nothing was focused, so a ReleaseFocus without a matching FocusObject
	/// still subtracts from openCount.
	/// </summary>
	public virtual void ReleaseFocus()
	{
		if (focusedObject!=null)
		{
			Vector3 position=focusedObject.cachedTransform.position;
			position.z=focusedObjectZ;
			focusedObject.cachedTransform.position=position;
		}
		focusedObject=null;
		focusArrow.SetVisible(EmbeddedResourceLoader.bxn(152132)!=0);
		RefreshLayout();
	}

	/// <summary>
	/// Adds a loaded step to solidLevel before opening a layer, so ShowDim compares the new
	/// solidLevel with the new openCount.
	/// </summary>
	public virtual void PushSolidDim()
	{
		solidLevel+=EmbeddedResourceLoader.bxn(152136);
		ShowDim();
	}

	/// <summary>
	/// Subtracts from solidLevel, clamps it at a loaded floor and closes one layer through
	/// RefreshLayout.
	/// </summary>
	public virtual void PopSolidDim()
	{
		solidLevel-=EmbeddedResourceLoader.bxn(152140);
		if (solidLevel<EmbeddedResourceLoader.bxn(152144)) solidLevel=EmbeddedResourceLoader.bxn(152148);
		RefreshLayout();
	}

	/// <summary>
	/// Same as PushSolidDim for fadeLevel, which selects the tween and fadeDimDepth.
	/// </summary>
	public virtual void PushFadeDim()
	{
		fadeLevel+=EmbeddedResourceLoader.bxn(152152);
		ShowDim();
	}

	/// <summary>
	/// Subtracts from fadeLevel with the same clamp. When openCount equals a loaded value, it
	/// subtracts from openCount directly and starts a repeating ScaleTween from the current alpha
	/// to a loaded target instead of calling RefreshLayout. On that path the dim layer's visibility
	/// is not set and loadingCount is left unchanged.
	/// </summary>
	public virtual void PopFadeDim()
	{
		fadeLevel-=EmbeddedResourceLoader.bxn(152156);
		if (fadeLevel<EmbeddedResourceLoader.bxn(152160)) fadeLevel=EmbeddedResourceLoader.bxn(152164);
		if (openCount==EmbeddedResourceLoader.bxn(152168))
		{
			openCount-=EmbeddedResourceLoader.bxn(152172);
			dimLayer.ClearEffects();
			dimLayer.AddEffectWithRepeat((TweenBase)new ScaleTween(dimLayer.GetAlpha(),(float)EmbeddedResourceLoader.bxn(152176),EmbeddedResourceLoader.ste(152180)),(float)EmbeddedResourceLoader.bxn(152184),EmbeddedResourceLoader.bxn(152188)!=0);
		}
		else RefreshLayout();
	}

	/// <summary>
	/// Puts position into the last two Vector4 components and passes lines, lineArgs, a loaded
	/// value and callbacks to StartLines. The balloon methods neither check disabled nor touch
	/// openCount.
	/// </summary>
	public virtual void ShowTopBaloon(string[] lines,List<string[]> lineArgs,Vector2 position,Boo.Lang.ICallable[] callbacks)
	{
		topBaloon.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(152192),(float)EmbeddedResourceLoader.bxn(152196),position.x,position.y));
		topBaloon.StartLines(lines,lineArgs,EmbeddedResourceLoader.ste(152200),callbacks);
		topBaloon.SetVisible(EmbeddedResourceLoader.bxn(152204)!=0);
	}

	/// <summary>
	/// The test is !(width &gt;= minimum), so widths below the loaded minimum, and NaN, are
	/// replaced by a loaded default before __necece95b25f5d21eb1aba047 receives them.
	/// </summary>
	public virtual void SetTopBaloonWidth(float width)
	{
		if (!(width>=EmbeddedResourceLoader.bxn(152208))) topBaloon.__necece95b25f5d21eb1aba047(EmbeddedResourceLoader.ste(152212));
		else topBaloon.__necece95b25f5d21eb1aba047(width);
	}

	public virtual void HideTopBaloon()
	{
		topBaloon.SetVisible(EmbeddedResourceLoader.bxn(152216)!=0);
	}

	/// <summary>
	/// Mirror of ShowTopBaloon for the bottom balloon.
	/// </summary>
	public virtual void ShowBottomBaloon(string[] lines,List<string[]> lineArgs,Vector2 position,Boo.Lang.ICallable[] callbacks)
	{
		bottomBaloon.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(152220),(float)EmbeddedResourceLoader.bxn(152224),position.x,position.y));
		bottomBaloon.StartLines(lines,lineArgs,EmbeddedResourceLoader.ste(152228),callbacks);
		bottomBaloon.SetVisible(EmbeddedResourceLoader.bxn(152232)!=0);
	}

	/// <summary>
	/// Same minimum test and fallback as SetTopBaloonWidth.
	/// </summary>
	public virtual void SetBottomBaloonWidth(float width)
	{
		if (!(width>=EmbeddedResourceLoader.bxn(152236))) bottomBaloon.__necece95b25f5d21eb1aba047(EmbeddedResourceLoader.ste(152240));
		else bottomBaloon.__necece95b25f5d21eb1aba047(width);
	}

	public virtual void HideBottomBaloon()
	{
		bottomBaloon.SetVisible(EmbeddedResourceLoader.bxn(152244)!=0);
	}

	/// <summary>
	/// Finds a child of bottomBaloon by a loaded name and sets its sprite to a loaded prefix
	/// followed by spriteName; the direct cast throws if that child is not a JSlicedSprite.
	/// </summary>
	public virtual void SetBottomBaloonSprite(string spriteName)
	{
		JSlicedSprite sprite=(JSlicedSprite)bottomBaloon.FindChild(SecondaryResourceLoader.bxs(7764));
		sprite.SetSprite3(SecondaryResourceLoader.bxs(191829)+spriteName);
	}

	/// <summary>
	/// Refreshes the panel before asking it for rewards up to day, then opens a layer;
	/// CloseAttendanceRewards is the balancing close.
	/// </summary>
	public virtual void ShowAttendanceRewards(int day)
	{
		if (disabled) return;
		attendancePanel.RefreshItems();
		attendancePanel.ShowRewardsUpTo(day);
		attendancePanel.SetVisible(EmbeddedResourceLoader.bxn(152248)!=0);
		ShowDim();
	}

	/// <summary>
	/// Same as ShowAttendanceRewards, but passes day to ShowRewardsAndClose.
	/// </summary>
	public virtual void ShowAttendanceRewardsAndClose(int day)
	{
		if (disabled) return;
		attendancePanel.RefreshItems();
		attendancePanel.ShowRewardsAndClose(day);
		attendancePanel.SetVisible(EmbeddedResourceLoader.bxn(152252)!=0);
		ShowDim();
	}

	public virtual void CloseAttendanceRewards()
	{
		if (disabled) return;
		attendancePanel.SetVisible(EmbeddedResourceLoader.bxn(152256)!=0);
		RefreshLayout();
	}

	/// <summary>
	/// Both overloads let questRewardPanel fill itself and keep onClose, then open a layer that
	/// CloseQuestReward balances.
	/// </summary>
	public virtual void ShowQuestReward(string questId,Boo.Lang.ICallable onClose)
	{
		if (disabled) return;
		questRewardPanel.ShowQuestRewards(questId,onClose);
		questRewardPanel.SetVisible(EmbeddedResourceLoader.bxn(152260)!=0);
		ShowDim();
	}

	public virtual void ShowQuestReward(RewardRule rule,Dictionary<string,object> rewards,Boo.Lang.ICallable onClose)
	{
		if (disabled) return;
		questRewardPanel.ShowItemRewards(rule,rewards,onClose);
		questRewardPanel.SetVisible(EmbeddedResourceLoader.bxn(152264)!=0);
		ShowDim();
	}

	public virtual void CloseQuestReward()
	{
		if (disabled) return;
		questRewardPanel.SetVisible(EmbeddedResourceLoader.bxn(152268)!=0);
		RefreshLayout();
	}

	/// <summary>
	/// Only stores the value; it takes effect at the next ShowDim or RefreshLayout, not on the dim
	/// currently shown.
	/// </summary>
	public virtual void SetDimAlpha(float alpha)
	{
		dimAlpha=alpha;
	}

	public virtual void ResetDimAlpha()
	{
		dimAlpha=defaultDimAlpha;
	}

	/// <summary>
	/// True while openCount is above a loaded floor; HandleBackKey acts only then.
	/// </summary>
	public virtual bool HasSteps()
	{
		return openCount>EmbeddedResourceLoader.bxn(152272);
	}

	/// <summary>
	/// Opens one layer: adds to openCount, sets the dim layer's visibility, clears its running
	/// effects, then picks the alpha. A match with solidLevel gives a loaded fixed alpha. Otherwise
	/// a match with fadeLevel tweens to dimAlpha, starting from a loaded alpha when openCount
	/// equals a loaded value and from the current alpha otherwise. Any other layer gets dimAlpha
	/// directly. The depth depends on fadeLevel alone.
	/// </summary>
	public virtual void ShowDim()
	{
		openCount+=EmbeddedResourceLoader.bxn(152276);
		dimLayer.SetVisible(EmbeddedResourceLoader.bxn(152280)!=0);
		dimLayer.ClearEffects();
		if (solidLevel==openCount) dimLayer.SetAlpha((float)EmbeddedResourceLoader.bxn(152284));
		else if (openCount==fadeLevel)
		{
			if (openCount==EmbeddedResourceLoader.bxn(152288))
			{
				dimLayer.SetAlpha((float)EmbeddedResourceLoader.bxn(152292));
				dimLayer.AddEffect((TweenBase)new ScaleTween((float)EmbeddedResourceLoader.bxn(152296),dimAlpha,EmbeddedResourceLoader.ste(152300)));
			}
			else dimLayer.AddEffect((TweenBase)new ScaleTween(dimLayer.GetAlpha(),dimAlpha,EmbeddedResourceLoader.ste(152304)));
		}
		else dimLayer.SetAlpha(dimAlpha);
		if (fadeLevel==openCount)
		{
			Vector3 position=dimLayer.cachedTransform.localPosition;
			position.z=fadeDimDepth;
			dimLayer.cachedTransform.localPosition=position;
		}
		else
		{
			Vector3 position=dimLayer.cachedTransform.localPosition;
			position.z=dimDepth;
			dimLayer.cachedTransform.localPosition=position;
		}
	}

	/// <summary>
	/// Closes one layer: subtracts from both openCount and loadingCount. When openCount reaches its
	/// loaded floor, both are reset and the dim layer's visibility is set. Otherwise the alpha and
	/// depth rules of ShowDim are reapplied for the new count, without a tween.
	/// </summary>
	public virtual void RefreshLayout()
	{
		loadingCount-=EmbeddedResourceLoader.bxn(152308);
		openCount-=EmbeddedResourceLoader.bxn(152312);
		if (openCount<=EmbeddedResourceLoader.bxn(152316))
		{
			loadingCount=EmbeddedResourceLoader.bxn(152320);
			openCount=EmbeddedResourceLoader.bxn(152324);
			dimLayer.SetVisible(EmbeddedResourceLoader.bxn(152328)!=0);
		}
		else
		{
			if (openCount==solidLevel) dimLayer.SetAlpha((float)EmbeddedResourceLoader.bxn(152332));
			else dimLayer.SetAlpha(dimAlpha);
			if (fadeLevel==openCount)
			{
				Vector3 position=dimLayer.cachedTransform.localPosition;
				position.z=fadeDimDepth;
				dimLayer.cachedTransform.localPosition=position;
			}
			else
			{
				Vector3 position=dimLayer.cachedTransform.localPosition;
				position.z=dimDepth;
				dimLayer.cachedTransform.localPosition=position;
			}
		}
	}

	/// <summary>
	/// Handles the back key for the first active and visible popup in a fixed order: confirm
	/// (through its cancel button), message, attendance panel, quest reward panel, reward list.
	/// Only one is handled per call, and none while HasSteps is false.
	/// </summary>
	public virtual void HandleBackKey()
	{
		if (HasSteps()) if (confirmPopup.IsActiveAndVisible())
		{
			confirmCancelButton.InvokeFrameCallback();
			return;
		}
		if (HasSteps()) if (messagePopup.IsActiveAndVisible())
		{
			messageCloseButton.InvokeFrameCallback();
			return;
		}
		if (HasSteps()) if (attendancePanel.IsActiveAndVisible())
		{
			attendancePanel.ActivateCloseButton();
			return;
		}
		if (HasSteps()) if (questRewardPanel.IsActiveAndVisible())
		{
			questRewardPanel.ResetCloseButton();
			return;
		}
		if (HasSteps()) if (rewardListPopup.IsActiveAndVisible()) rewardListCloseButton.InvokeFrameCallback();
	}

	/// <summary>
	/// While a keyboard is open, both branches copy its text into keyboardText and pass text, done
	/// and wasCanceled to keyboardHandler, so the handler runs every tick until it clears keyboard.
	/// With no keyboard, a loaded flag goes to SetForcedUpdate.
	/// </summary>
	public override void OnTick(float deltaTime)
	{
		if (keyboard!=null)
		{
			bool finished=keyboard.done;
			if (!finished)
			{
				finished=keyboard.wasCanceled;
			}
			if (keyboard.text!=keyboardText || !finished)
			{
				keyboardText=keyboard.text;
				object[] args=new object[EmbeddedResourceLoader.bxn(152336)];
				args[EmbeddedResourceLoader.bxn(152340)]=keyboardText;
				args[EmbeddedResourceLoader.bxn(152344)]=keyboard.done;
				args[EmbeddedResourceLoader.bxn(152348)]=keyboard.wasCanceled;
				keyboardHandler.Call(args);
			}
			else
			{
				keyboardText=keyboard.text;
				object[] args=new object[EmbeddedResourceLoader.bxn(152352)];
				args[EmbeddedResourceLoader.bxn(152356)]=keyboardText;
				args[EmbeddedResourceLoader.bxn(152360)]=keyboard.done;
				args[EmbeddedResourceLoader.bxn(152364)]=keyboard.wasCanceled;
				keyboardHandler.Call(args);
			}
		}
		else SetForcedUpdate(EmbeddedResourceLoader.bxn(152368)!=0);
	}

	/// <summary>
	/// Same flow as ShowTextInput, but checks the finished text against a loaded pattern instead of
	/// HiveBinder.emoji_id, shows its own error message, and its retry reopens the code input.
	/// </summary>
	public virtual void ShowCodeInput(Boo.Lang.ICallable onDone)
	{
		if (disabled) return;
		ShowDim();
		inputTitle.SetStringCode(SecondaryResourceLoader.bxs(191864));
		inputFields[EmbeddedResourceLoader.bxn(152372)].SetVisible(EmbeddedResourceLoader.bxn(152376)!=0);
		inputFields[EmbeddedResourceLoader.bxn(152380)].SetVisible(EmbeddedResourceLoader.bxn(152384)!=0);
		inputFields[EmbeddedResourceLoader.bxn(152388)].SetPosition(new Vector4(EmbeddedResourceLoader.ste(152392),(float)EmbeddedResourceLoader.bxn(152396),(float)EmbeddedResourceLoader.bxn(152400),(float)EmbeddedResourceLoader.bxn(152404)));
		inputFields[EmbeddedResourceLoader.bxn(152408)].SetSize(new Vector4(EmbeddedResourceLoader.ste(152412),(float)EmbeddedResourceLoader.bxn(152416),(float)EmbeddedResourceLoader.bxn(152420),(float)EmbeddedResourceLoader.bxn(152424)));
		inputFieldTexts[EmbeddedResourceLoader.bxn(152428)].SetText(string.Empty);
		inputPopup.SetVisible(EmbeddedResourceLoader.bxn(152432)!=0);
		keyboardHandler=new CompilerGenerated.bvt((string text,bool done,bool canceled) =>
		{
			if (text.Length>EmbeddedResourceLoader.bxn(152900)) text=text.Substring(EmbeddedResourceLoader.bxn(152904),EmbeddedResourceLoader.bxn(152908));
			string pattern=SecondaryResourceLoader.bxs(192248);
			Match match=Regex.Match(text,pattern);
			bool invalid=(byte)EmbeddedResourceLoader.bxn(152912)!=0;
			if (match.Success)
			{
				if (done) invalid=(byte)EmbeddedResourceLoader.bxn(152916)!=0;
			}
			if (done && text.Length==0) canceled=EmbeddedResourceLoader.bxn(152920)!=0;
			if (invalid || canceled)
			{
				keyboard=null;
				keyboardHandler=null;
				keyboardText=string.Empty;
				inputPopup.SetVisible(EmbeddedResourceLoader.bxn(152924)!=0);
				RefreshLayout();
				if (invalid) GetInstance().ShowMessage(SecondaryResourceLoader.bxs(192259),new string[EmbeddedResourceLoader.bxn(152928)],(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
				{
					GetInstance().CloseMessage();
					ShowCodeInput(onDone);
				}));
			}
			else
			{
				inputFieldTexts[EmbeddedResourceLoader.bxn(152932)].SetText(text);
				if (done && onDone!=null)
				{
					object[] args=new object[EmbeddedResourceLoader.bxn(152936)];
					args[EmbeddedResourceLoader.bxn(152940)]=text;
					onDone.Call(args);
				}
				if (done)
				{
					keyboard=null;
					keyboardHandler=null;
					keyboardText=string.Empty;
					inputPopup.SetVisible(EmbeddedResourceLoader.bxn(152944)!=0);
					RefreshLayout();
				}
			}
		});
		keyboardText=string.Empty;
		keyboard=TouchScreenKeyboard.Open(string.Empty,(TouchScreenKeyboardType)EmbeddedResourceLoader.bxn(152436),EmbeddedResourceLoader.bxn(152440)!=0);
		SetForcedUpdate(EmbeddedResourceLoader.bxn(152444)!=0);
	}

	/// <summary>
	/// Keyboard for callers that draw their own field. onChange is first called with empty text and
	/// a loaded flag, then with text and done on each tick. The canceled flag, as 0 or 1, is
	/// compared with a loaded value; on a match CloseKeyboard runs and onChange is skipped. Nothing
	/// here clears the keyboard on done, so onChange keeps receiving calls until that match or an
	/// outside CloseKeyboard.
	/// </summary>
	public virtual void OpenKeyboard(Boo.Lang.ICallable onChange)
	{
		if (disabled) return;
		object[] startArgs=new object[EmbeddedResourceLoader.bxn(152448)];
		startArgs[EmbeddedResourceLoader.bxn(152452)]=string.Empty;
		startArgs[EmbeddedResourceLoader.bxn(152456)]=EmbeddedResourceLoader.bxn(152460)!=0;
		onChange.Call(startArgs);
		keyboardHandler=new CompilerGenerated.bvt((string text,bool done,bool canceled) =>
		{
			if ((canceled?1:0)==EmbeddedResourceLoader.bxn(152948))
			{
				CloseKeyboard();
			}
			else
			{
				object[] args=new object[EmbeddedResourceLoader.bxn(152956)];
				args[EmbeddedResourceLoader.bxn(152960)]=text;
				args[EmbeddedResourceLoader.bxn(152964)]=done;
				onChange.Call(args);
			}
		});
		keyboardText=string.Empty;
		keyboard=TouchScreenKeyboard.Open(string.Empty,(TouchScreenKeyboardType)EmbeddedResourceLoader.bxn(152464),EmbeddedResourceLoader.bxn(152468)!=0);
		SetForcedUpdate(EmbeddedResourceLoader.bxn(152472)!=0);
	}

	/// <summary>
	/// Like OpenKeyboard, except that after a cancel match done is overwritten from a loaded flag,
	/// and once canceled or done is set, keyboard and handler are dropped so OnTick stops calling.
	/// </summary>
	public virtual void OpenKeyboardUntilDone(Boo.Lang.ICallable onChange)
	{
		if (disabled) return;
		object[] startArgs=new object[EmbeddedResourceLoader.bxn(152476)];
		startArgs[EmbeddedResourceLoader.bxn(152480)]=string.Empty;
		startArgs[EmbeddedResourceLoader.bxn(152484)]=EmbeddedResourceLoader.bxn(152488)!=0;
		onChange.Call(startArgs);
		keyboardHandler=new CompilerGenerated.bvt((string text,bool done,bool canceled) =>
		{
			if ((canceled?1:0)==EmbeddedResourceLoader.bxn(152968))
			{
				CloseKeyboard();
				done=EmbeddedResourceLoader.bxn(152972)!=0;
			}
			else
			{
				object[] args=new object[EmbeddedResourceLoader.bxn(152976)];
				args[EmbeddedResourceLoader.bxn(152980)]=text;
				args[EmbeddedResourceLoader.bxn(152984)]=done;
				onChange.Call(args);
			}
			if (canceled || done)
			{
				keyboard=null;
				keyboardHandler=null;
			}
		});
		keyboardText=string.Empty;
		keyboard=TouchScreenKeyboard.Open(string.Empty,(TouchScreenKeyboardType)EmbeddedResourceLoader.bxn(152492),EmbeddedResourceLoader.bxn(152496)!=0);
		SetForcedUpdate(EmbeddedResourceLoader.bxn(152500)!=0);
	}

	/// <summary>
	/// Variant of OpenKeyboardUntilDone that starts from initialText: onChange receives it first,
	/// keyboardText is set to it, and the keyboard opens with it and two loaded flags.
	/// </summary>
	public virtual void OpenKeyboardWithText(Boo.Lang.ICallable onChange,string initialText)
	{
		if (disabled) return;
		object[] startArgs=new object[EmbeddedResourceLoader.bxn(152504)];
		startArgs[EmbeddedResourceLoader.bxn(152508)]=initialText;
		startArgs[EmbeddedResourceLoader.bxn(152512)]=EmbeddedResourceLoader.bxn(152516)!=0;
		onChange.Call(startArgs);
		keyboardHandler=new CompilerGenerated.bvt((string text,bool done,bool canceled) =>
		{
			if ((canceled?1:0)==EmbeddedResourceLoader.bxn(152988))
			{
				CloseKeyboard();
				done=EmbeddedResourceLoader.bxn(152992)!=0;
			}
			else
			{
				object[] args=new object[EmbeddedResourceLoader.bxn(152996)];
				args[EmbeddedResourceLoader.bxn(153000)]=text;
				args[EmbeddedResourceLoader.bxn(153004)]=done;
				onChange.Call(args);
			}
			if (canceled || done)
			{
				keyboard=null;
				keyboardHandler=null;
			}
		});
		keyboardText=initialText;
		keyboard=TouchScreenKeyboard.Open(initialText,(TouchScreenKeyboardType)EmbeddedResourceLoader.bxn(152520),EmbeddedResourceLoader.bxn(152524)!=0,EmbeddedResourceLoader.bxn(152528)!=0);
		SetForcedUpdate(EmbeddedResourceLoader.bxn(152532)!=0);
	}

	/// <summary>
	/// Same handler as OpenKeyboardUntilDone; only the keyboard type and flag passed to Open come
	/// from different loaded values.
	/// </summary>
	public virtual void OpenKeyboardForResult(Boo.Lang.ICallable onChange)
	{
		if (disabled) return;
		object[] startArgs=new object[EmbeddedResourceLoader.bxn(152536)];
		startArgs[EmbeddedResourceLoader.bxn(152540)]=string.Empty;
		startArgs[EmbeddedResourceLoader.bxn(152544)]=EmbeddedResourceLoader.bxn(152548)!=0;
		onChange.Call(startArgs);
		keyboardHandler=new CompilerGenerated.bvt((string text,bool done,bool canceled) =>
		{
			if ((canceled?1:0)==EmbeddedResourceLoader.bxn(153008))
			{
				CloseKeyboard();
				done=EmbeddedResourceLoader.bxn(153012)!=0;
			}
			else
			{
				object[] args=new object[EmbeddedResourceLoader.bxn(153016)];
				args[EmbeddedResourceLoader.bxn(153020)]=text;
				args[EmbeddedResourceLoader.bxn(153024)]=done;
				onChange.Call(args);
			}
			if (canceled || done)
			{
				keyboard=null;
				keyboardHandler=null;
			}
		});
		keyboardText=string.Empty;
		keyboard=TouchScreenKeyboard.Open(string.Empty,(TouchScreenKeyboardType)EmbeddedResourceLoader.bxn(152552),EmbeddedResourceLoader.bxn(152556)!=0);
		SetForcedUpdate(EmbeddedResourceLoader.bxn(152560)!=0);
	}

	/// <summary>
	/// Gives every soul slot its tier count from PlayerProgress, then picks the text. ownedIndex
	/// starts from a loaded value and becomes soulIndex only when that soul's count exceeds a
	/// loaded threshold. One branch names the target and ownedIndex plus a loaded offset; the other
	/// shows GameConfig's value for soulIndex as both argument and cost. soulIndex must index
	/// soulCounts, and soulCounts must have at least as many entries as soulSlots.
	/// </summary>
	public virtual void ShowSoulPopup(StepTarget target,Boo.Lang.ICallable onUse,Boo.Lang.ICallable onSecond,Boo.Lang.ICallable onClose)
	{
		if (disabled) return;
		ShowDim();
		soulPopup.SetVisible(EmbeddedResourceLoader.bxn(152564)!=0);
		int soulIndex=target.__n2b4c342f5433ebe591a1da77();
		int[] soulCounts=PlayerProgress.mbt().__n1461062d09a9bc56513c0dcc();
		int ownedIndex=EmbeddedResourceLoader.bxn(152568);
		if (soulCounts[soulIndex]>EmbeddedResourceLoader.bxn(152572)) ownedIndex=soulIndex;
		int slot=EmbeddedResourceLoader.bxn(152576);
		for (;slot<soulSlots.Length; slot+=EmbeddedResourceLoader.bxn(152580)) soulSlots[slot].set_tier_count(slot,soulCounts[slot]);
		if (ownedIndex>=EmbeddedResourceLoader.bxn(152584))
		{
			string[] args=new string[EmbeddedResourceLoader.bxn(152588)];
			args[EmbeddedResourceLoader.bxn(152592)]=target.__n8f11b05da785e43e713d0377();
			args[EmbeddedResourceLoader.bxn(152596)]=(ownedIndex+EmbeddedResourceLoader.bxn(152600)).ToString();
			soulText.SetStringCode(SecondaryResourceLoader.bxs(191923),args);
			soulCostGroup.SetVisible(EmbeddedResourceLoader.bxn(152604)!=0);
			soulUseLabel.SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(152608),(float)EmbeddedResourceLoader.bxn(152612)));
		}
		else
		{
			string[] args=new string[EmbeddedResourceLoader.bxn(152616)];
			args[EmbeddedResourceLoader.bxn(152620)]=target.__n8f11b05da785e43e713d0377();
			args[EmbeddedResourceLoader.bxn(152624)]=GameConfig.rkb().__n92de4f26e58b78f2326b1093(soulIndex).ToString();
			soulText.SetStringCode(SecondaryResourceLoader.bxs(191992),args);
			soulCostGroup.SetVisible(EmbeddedResourceLoader.bxn(152628)!=0);
			soulCostText.SetText(GameConfig.rkb().__n92de4f26e58b78f2326b1093(soulIndex).ToString());
			soulUseLabel.SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(152632),(float)EmbeddedResourceLoader.bxn(152636)));
		}
		// onUse is wrapped so that it receives one bool, whether ownedIndex is below a loaded
		// bound, and its return value is passed back. A null onUse, onSecond or onClose leaves
		// that button calling CloseSoulPopup.
		if (onUse!=null) soulUseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.DelegateAdapter(() =>
		{
			object[] args=new object[EmbeddedResourceLoader.bxn(153028)];
			args[EmbeddedResourceLoader.bxn(153032)]=ownedIndex<EmbeddedResourceLoader.bxn(153036);
			return onUse.Call(args);
		}));
		else soulUseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(CloseSoulPopup));
		if (onSecond!=null) soulSecondButton.__n1e41fa5a397c649fafed65ef(onSecond);
		else soulSecondButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(CloseSoulPopup));
		if (onClose!=null) soulCloseButton.__n1e41fa5a397c649fafed65ef(onClose);
		else soulCloseButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(CloseSoulPopup));
	}

	/// <summary>
	/// Runs RefreshLayout before setting the popup's visibility and has no disabled check.
	/// </summary>
	public virtual void CloseSoulPopup()
	{
		RefreshLayout();
		soulPopup.SetVisible(EmbeddedResourceLoader.bxn(152640)!=0);
	}

	/// <summary>
	/// Sets active on the open keyboard if there is one, then clears keyboard, handler and
	/// keyboardText so OnTick stops forwarding. It leaves the input popup and openCount alone.
	/// </summary>
	public virtual void CloseKeyboard()
	{
		if (keyboard!=null)
			keyboard.active=EmbeddedResourceLoader.bxn(152644)!=0;
		keyboard=null;
		keyboardHandler=null;
		keyboardText=string.Empty;
	}

	public virtual void ShowRewards(Dictionary<string,object> rewards,string message,Boo.Lang.ICallable onClose)
	{
		ShowStateChanges(rewards,message,onClose);
	}

	/// <summary>
	/// Uses a loaded message id and no onDone, so the last popup closes itself through
	/// CloseMessage.
	/// </summary>
	public virtual void ShowReward(Dictionary<string,object> rewards)
	{
		ShowStateChanges(rewards,SecondaryResourceLoader.bxs(109138),null);
	}

	/// <summary>
	/// Plays fireworks, then shows a standard message with item as its only argument; the array
	/// size and slot come from loaded values.
	/// </summary>
	public virtual void ShowPurchaseResult(string item,string message,Boo.Lang.ICallable onClose)
	{
		string[] args=new string[EmbeddedResourceLoader.bxn(153040)];
		args[EmbeddedResourceLoader.bxn(153044)]=item;
		PlayFireworks();
		ShowMessage(message,args,onClose);
	}

	public virtual void ShowLevelUpMessage(string message,string[] args,Boo.Lang.ICallable onClose)
	{
		PlayFireworks();
		ShowMessage(message,args,onClose);
	}

	/// <summary>
	/// Does nothing when SetLobby has not supplied a lobby.
	/// </summary>
	public virtual void ShowPurchase(string productId)
	{
		if (lobby!=null) lobby.__n9b72cde5046c103643401df8(productId);
	}

	/// <summary>
	/// title is the message id and text its only argument.
	/// </summary>
	public virtual void ShowResult(string text,string title,Boo.Lang.ICallable onClose)
	{
		string[] args=new string[EmbeddedResourceLoader.bxn(153040)];
		args[EmbeddedResourceLoader.bxn(153044)]=text;
		ShowMessage(title,args,onClose);
	}

	/// <summary>
	/// The three shortage notices differ only in the loaded key they pass to ShowResourceMessage.
	/// </summary>
	public virtual void ShowNotEnoughCurrency()
	{
		ShowResourceMessage(SecondaryResourceLoader.bxs(14782));
	}

	public virtual void ShowNotEnoughMaterial()
	{
		ShowResourceMessage(SecondaryResourceLoader.bxs(192264));
	}

	public virtual void ShowNotEnoughEnergy()
	{
		ShowResourceMessage(SecondaryResourceLoader.bxs(192272));
	}

	/// <summary>
	/// These three pass an argument array of loaded size with no entries filled in, and no close
	/// delegate.
	/// </summary>
	public virtual void ShowInventoryFull()
	{
		ShowMessage(SecondaryResourceLoader.bxs(192280),new string[EmbeddedResourceLoader.bxn(153048)],null);
	}

	public virtual void ShowUpdateRequired()
	{
		ShowMessage(SecondaryResourceLoader.bxs(192288),new string[EmbeddedResourceLoader.bxn(153048)],null);
	}

	public virtual void ShowRedirect()
	{
		ShowMessage(SecondaryResourceLoader.bxs(192296),new string[EmbeddedResourceLoader.bxn(153048)],null);
	}

	/// <summary>
	/// OK runs OpenGuestSettings, which closes the popup before opening the lobby settings; cancel
	/// uses the default close.
	/// </summary>
	public virtual void ShowGuestOptions()
	{
		ShowDualConfirmPopup(SecondaryResourceLoader.bxs(192304),new string[EmbeddedResourceLoader.bxn(153048)],(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OpenGuestSettings),null);
	}

	/// <summary>
	/// OK runs RunLobbyAction, which calls lobby.ConnectLobby without closing the popup.
	/// </summary>
	public virtual void ExitSandboxTutorial()
	{
		ShowDualConfirmPopup(SecondaryResourceLoader.bxs(192312),new string[EmbeddedResourceLoader.bxn(153048)],(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(RunLobbyAction),null);
	}

	public virtual void RefreshResources()
	{
		if (lobby!=null) lobby.RefreshLobby();
	}

	/// <summary>
	/// Closing first balances the ShowDim from ShowDualConfirmPopup; the lobby call is skipped when
	/// no lobby is set.
	/// </summary>
	void OpenGuestSettings()
	{
		CloseConfirmPopup();
		if (lobby!=null) lobby.OpenSettingsPanel();
	}

	/// <summary>
	/// The members below are one-line aliases that forward to the methods above without extra
	/// checks.
	/// </summary>
	public virtual void CreateLoading() { ShowLoading(); }
	public virtual void ShowBusy() { ShowLoading(); }
	public virtual void showLoadingDarkMark() { ShowLoading(); }
	public virtual void DeleteOverlay() { HideLoading(); }
	public virtual void RestoreInput() { HideLoading(); }
	public virtual void hideLoadingDarkMark() { HideLoading(); }
	public virtual void ShowChoicePopup(string message,string[] args,Boo.Lang.ICallable onOk,Boo.Lang.ICallable onCancel) { ShowDualConfirmPopup(message,args,onOk,onCancel); }
	public virtual void CreateNetConfirm(string message,string[] args,int cost,Boo.Lang.ICallable onOk,Boo.Lang.ICallable onCancel) { ShowCostConfirmPopup(message,args,cost,onOk,onCancel); }
	public virtual void HidePopup() { CloseConfirmPopup(); }
	/// <summary>
	/// Closes the message only when no confirm popup is visible and a message is. In every other
	/// case it calls CloseConfirmPopup, which subtracts from openCount even when nothing is open.
	/// </summary>
	public virtual void ClosePopup() { if (!confirmPopup.IsActiveAndVisible() && messagePopup.IsActiveAndVisible()) CloseMessage(); else CloseConfirmPopup(); }
	public virtual void RemoveMessage() { CloseConfirmPopup(); }
	public virtual void Dismiss() { CloseMessage(); }
	public virtual void CloseConfirm() { CloseConfirmPopup(); }
	public virtual void ShowDetails(string message,string[] args,Boo.Lang.ICallable onClose) { ShowBodyMessage(message,args,onClose); }
	public virtual void ShowInfo(string message,string[] args,Boo.Lang.ICallable onClose) { ShowBodyMessage(message,args,onClose); }
	public virtual void ShowNotice(string message,string[] args,Boo.Lang.ICallable onClose) { ShowAlert(message,args,onClose); }
	public virtual void ShowInfoMessage(string message,string[] args,Boo.Lang.ICallable onClose) { ShowAlert(message,args,onClose); }
	public virtual void ShowShopMessage(string message,string[] args,Boo.Lang.ICallable onClose) { ShowAlert(message,args,onClose); }
	/// <summary>
	/// This overload shows attendance rewards, whereas the string overload of ShowNotice shows an
	/// alert.
	/// </summary>
	public virtual void ShowNotice(int day) { ShowAttendanceRewardsAndClose(day); }
	public virtual void ClearDim() { CloseMessage(); }
	public virtual void Hide() { CloseMessage(); }
	public virtual void HideOverlay() { CloseMessage(); }
	public virtual void HideMessage() { CloseMessage(); }
	public virtual void ClosePurchaseResult() { CloseMessage(); }
	public virtual void DisplayOKDialog() { ShowResourceMessage(SecondaryResourceLoader.bxs(192276)); }
	public virtual void ShowInsufficientFunds() { ShowNotEnoughCurrency(); }
	public virtual void __nf8ce599a86463edb33e4f6a2() { ShowResourceMessage(SecondaryResourceLoader.bxs(9248)); }
	public virtual void ShowLockedNotice(string key) { ShowResourceMessage(key); }
	public virtual void ShowLockedMessage(string key) { ShowResourceMessage(key); }
	public virtual void __nf8282433b55bcf876be0d770(Dictionary<string,object> values,string message,Boo.Lang.ICallable onDone) { ShowStateChanges(values,message,onDone); }
	public virtual void ShowReward(Dictionary<string,object> rewards,string message,Boo.Lang.ICallable onClose) { ShowStateChanges(rewards,message,onClose); }
	public virtual void __ne265f8cf3e730f27951a3696(string title,Dictionary<string,object>[] rewards,Boo.Lang.ICallable onClose) { ShowRewardList(title,rewards,onClose); }
	public virtual void __nc0f5813fb8b24dee6b05b2e0(Dictionary<string,object> rewards,string name,TutorialStep step,Boo.Lang.ICallable onClose) { ShowStepReward(rewards,name,step,onClose); }
	public virtual void PlaySuccessEffect() { PlayFireworks(); }
	public virtual void ShowInputPopup(Boo.Lang.ICallable onDone) { ShowTextInput(onDone); }
	public virtual void OpenNameKeyboard(Boo.Lang.ICallable onChange) { OpenKeyboardUntilDone(onChange); }
	public virtual void OpenNumberKeyboard(Boo.Lang.ICallable onChange) { OpenKeyboardForResult(onChange); }
	public virtual void OpenTextKeyboard(Boo.Lang.ICallable onChange,string initialText) { OpenKeyboardWithText(onChange,initialText); }
	public virtual void Close() { CloseQuestReward(); }
	/// <summary>
	/// Three aliases for ResetState.
	/// </summary>
	public virtual void __naebd54197f941f2940dc67e5() { ResetState(); }
	public virtual void ResetMessages() { ResetState(); }
	public virtual void CloseAllPopups() { ResetState(); }
	public virtual void ResetLayout() { RefreshLayout(); }
	public virtual void PushModal() { PushSolidDim(); }
	public virtual void RefreshStatus() { RefreshResources(); }
	public virtual void RefreshHeader() { RefreshResources(); }

	/// <summary>
	/// OpenScreenA, B and C each hand the lobby a loaded id and use lobby without a null check, so
	/// SetLobby must have run before the matching confirm is accepted.
	/// </summary>
	void OpenScreenA()
	{
		lobby.__n9b72cde5046c103643401df8(SecondaryResourceLoader.bxs(9248));
	}

	void OpenScreenB()
	{
		lobby.__n9b72cde5046c103643401df8(SecondaryResourceLoader.bxs(99716));
	}

	void OpenScreenC()
	{
		lobby.__n9b72cde5046c103643401df8(SecondaryResourceLoader.bxs(163603));
	}

	/// <summary>
	/// Also reached from ExitSandboxTutorial; needs lobby set, like the other private actions.
	/// </summary>
	void RunLobbyAction()
	{
		lobby.ConnectLobby();
	}

	/// <summary>
	/// Passes the PlayerProgress value from __nf36a1756634f1e6665ec124d to lobby.BeginLeave.
	/// </summary>
	void RunProgressAction()
	{
		lobby.BeginLeave(PlayerProgress.mbt().__nf36a1756634f1e6665ec124d());
	}

	/// <summary>
	/// Passed to the dim layer in OnInitialize; calls ComputeDuration only on balloons that are
	/// active and visible.
	/// </summary>
	void SkipBaloons()
	{
		if (topBaloon.IsActiveAndVisible()) topBaloon.ComputeDuration();
		if (bottomBaloon.IsActiveAndVisible()) bottomBaloon.ComputeDuration();
	}

	/// <summary>
	/// Goes through GetInstance rather than this, so it closes the message on whichever overlay is
	/// current.
	/// </summary>
	void CloseInstanceMessage()
	{
		GetInstance().CloseMessage();
	}
}
