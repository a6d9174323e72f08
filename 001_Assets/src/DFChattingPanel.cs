/*
 * Runs the lobby chat panel. HandlePacket turns incoming chat packets into localized lines, and
 * AddMessage appends them to five parallel lists. Those lists feed a pooled scroll list whose
 * recycled items are bound by RenderMessage. OnInitialize must run first: it finds every child
 * widget, wires the buttons, creates the lists and restores two toggle flags and a filter word
 * from PlayerPrefs. Open and Close slide the panel in and out, with isExpanded tracking the state.
 * SetStatusText and CloseBasic drive the draft input line that is sent to the server, and every
 * registered mini panel gets each new message as well.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Core;
using CompilerGenerated;

public partial class DFChattingPanel : JObject {
	
	// 풀 항목별로 현재 표시 중인 메시지 인덱스.
	private Dictionary<JDynamicText, int> boundItemIndex = new Dictionary<JDynamicText, int>();
	
	// 인스턴스를 리턴한다.
	public static DFChattingPanel GetInstance() {
		// Returns the panel recorded by the first OnInitialize call; later panels never replace
		// it.
		return instance_;
	}
    
	// 초기화 한다.
	public override void OnInitialize() {
		// Only the first initialized panel becomes the shared instance.
		if(instance_ == null)
			instance_ = this;
		
		// SetChattingMiniPanel can run before OnInitialize and create this list itself, so an
		// existing list is kept and earlier registrations survive.
		if(miniPanels == null)
			miniPanels = new List<DFChattingMiniPanel>();

		// 채팅창을 얻는다.
		chatRoot = FindChild(SecondaryResourceLoader.GetString(18357));

		// 오브젝트 풀을 얻는다.
		entryPool = (DFObjectPool)FindByPath(SecondaryResourceLoader.GetString(18386));
		
		inputBar = chatRoot.FindChild(SecondaryResourceLoader.GetString(18443));
		channelButton2 = (DFButton2)chatRoot.FindByPath(SecondaryResourceLoader.GetString(18470));
		channelLabel2 = (JDynamicText)chatRoot.FindByPath(SecondaryResourceLoader.GetString(18515));
		// This button opens the numeric input popup, whose value goes to RequestChannel; the
		// button wired on the next lines closes the panel instead.
		channelButton2.AddEventHandler(new VoidCallback(OpenChannelPicker));
		
		channelButton = (DFButton2)chatRoot.FindByPath(SecondaryResourceLoader.GetString(18566));
		channelLabel = (JDynamicText)chatRoot.FindByPath(SecondaryResourceLoader.GetString(18611));
		channelButton.AddEventHandler(new VoidCallback(Close));
		
		// The two handlers call each other, so both variables are declared before either lambda is
		// built; each lambda captures the variable, so it sees the other's later assignment.
		VoidCallback actionOnSetting1 = null;
		VoidCallback actionOnSetting2 = null;
		// Flips and saves the first flag. If both flags end up off, the second handler runs to
		// turn its flag back on, so at least one stays on. For example, if first is true and
		// second is false, a press makes first false, and then second becomes true. The second
		// handler's own check then passes, so the calls don't loop.
		actionOnSetting1 = new VoidCallback(() => {
			firstToggleOn = !firstToggleOn; // 토글.
			firstToggleButton.FindChild(SecondaryResourceLoader.GetString(17489)).SetVisible(firstToggleOn);
			PlayerPrefs.SetInt(SecondaryResourceLoader.GetString(18864), firstToggleOn ? EmbeddedResourceLoader.GetInt(48429) : EmbeddedResourceLoader.GetInt(48433));
			
			if(!firstToggleOn && !isFiltering) {
				actionOnSetting2.Call(new object[0]);
			}	
		});
		// Same toggle-and-save for the second flag, with the same rule that both may not end up
		// off.
		actionOnSetting2 = new VoidCallback(() => {
			isFiltering = !isFiltering; // 토글.
			closeButton.FindChild(SecondaryResourceLoader.GetString(17489)).SetVisible(isFiltering);
			PlayerPrefs.SetInt(SecondaryResourceLoader.GetString(18923), isFiltering ? EmbeddedResourceLoader.GetInt(48445) : EmbeddedResourceLoader.GetInt(48449));
			if(!firstToggleOn && !isFiltering) {
				actionOnSetting1.Call(new object[0]);
			}
		});
		
		firstToggleButton = (DFButton2)chatRoot.FindByPath(SecondaryResourceLoader.GetString(18662));
		// Initial check marks come from resource constants, not the saved flags; Open resyncs them
		// to firstToggleOn and isFiltering.
		firstToggleButton.FindChild(SecondaryResourceLoader.GetString(17489)).SetVisible(EmbeddedResourceLoader.GetInt(30157) != 0);
		firstToggleButton.AddEventHandler(actionOnSetting1);
		
		closeButton = (DFButton2)chatRoot.FindByPath(SecondaryResourceLoader.GetString(18705));
		closeButton.FindChild(SecondaryResourceLoader.GetString(17489)).SetVisible(EmbeddedResourceLoader.GetInt(30161) != 0);
		closeButton.AddEventHandler(actionOnSetting2);
		
		// 풀 설정.
		measureText = (JDynamicText)entryPool.FindByPath(SecondaryResourceLoader.GetString(18748));
		
		expandButton = (DFButton2)chatRoot.FindChild(SecondaryResourceLoader.GetString(18805));
		expandLabel = (JDynamicText)expandButton.FindChild(SecondaryResourceLoader.GetString(18816));
		// The expand button starts keyboard entry; the clear button nested inside it switches
		// filterWord.
		expandButton.AddEventHandler(new VoidCallback(ResetAndShowOverlay));
		
		clearButton = (DFButton2)expandButton.FindChild(SecondaryResourceLoader.GetString(18837));
		counterText = (JDynamicText)clearButton.FindChild(SecondaryResourceLoader.GetString(9791));
		clearButton.AddEventHandler(new VoidCallback(ToggleLanguage));
		
		entryPool.SetDistanceBetweenObjects(EmbeddedResourceLoader.GetInt(30165));
		entryPool.SetSelectable(EmbeddedResourceLoader.GetInt(30169) != 0);		
		
		// 모든 리스트를 초기화 한다.
		messageTexts = new List<string>();
		// The lists are parallel: index i in each describes the same message. AddMessage appends
		// to all of them together, and RenderMessage and its click handler read them with one
		// index, so they must grow in step.
		rawMessages = new List<string>();
		messageHeights = new List<int>();
		senderNames = new List<string>();
		messageKinds = new List<int>();

		// A flag is true only when the stored int equals the compared constant; a missing key
		// yields the given default, which is compared the same way.
		firstToggleOn = PlayerPrefs.GetInt(SecondaryResourceLoader.GetString(18864), EmbeddedResourceLoader.GetInt(30173)) == EmbeddedResourceLoader.GetInt(30177);
		isFiltering = PlayerPrefs.GetInt(SecondaryResourceLoader.GetString(18923), EmbeddedResourceLoader.GetInt(30181)) == EmbeddedResourceLoader.GetInt(30185);
		
		// filterWord is kept to one of two allowed values; any other stored string falls back to
		// the first one.
		filterWord = PlayerPrefs.GetString(SecondaryResourceLoader.GetString(18978), SecondaryResourceLoader.GetString(19023));
		if(filterWord != SecondaryResourceLoader.GetString(19023))
			if(filterWord != SecondaryResourceLoader.GetString(19038))
				filterWord = SecondaryResourceLoader.GetString(19023);
		
		// Layout offsets run last and inside a try, so a missing child is only logged, and the
		// lists and handlers set up above remain in place.
		try {
			// 컨텐츠 항목 위치 보정을 한다.
			entryPool.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(30189), EmbeddedResourceLoader.GetFloat(30193), EmbeddedResourceLoader.GetInt(30197), EmbeddedResourceLoader.GetInt(30201)));
			entryPool.FindByPath(SecondaryResourceLoader.GetString(19049)).SetPosition(new Vector4(EmbeddedResourceLoader.GetFloat(30205), EmbeddedResourceLoader.GetFloat(30209), EmbeddedResourceLoader.GetInt(30213), EmbeddedResourceLoader.GetInt(30217)));
			entryPool.FindByPath(SecondaryResourceLoader.GetString(19088)).SetPosition(new Vector4(EmbeddedResourceLoader.GetFloat(30221), EmbeddedResourceLoader.GetInt(30225), EmbeddedResourceLoader.GetInt(30229), EmbeddedResourceLoader.GetInt(30233)));
			chatRoot.FindChild(SecondaryResourceLoader.GetString(19133)).SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(30237), EmbeddedResourceLoader.GetFloat(30241), EmbeddedResourceLoader.GetInt(30245), EmbeddedResourceLoader.GetInt(30249)));
			chatRoot.FindChild(SecondaryResourceLoader.GetString(18805)).SetPosition(new Vector4(EmbeddedResourceLoader.GetFloat(30253), EmbeddedResourceLoader.GetInt(30257), EmbeddedResourceLoader.GetInt(30261), EmbeddedResourceLoader.GetInt(30265)));
		} catch(System.Exception e) {
			Debug.LogError(e);
		}
	}
	
	// 로비 마스터를 설정한다.
	public virtual void SetLobbyMaster(DFLobbyMaster reference) {
		// HandleServerReply calls into this reference, so it must be set before a target request's
		// reply arrives.
		lobbyMaster 		= reference;
	}

	// 채팅 개체를 바인딩 한다.
	public virtual void RenderMessage(int index, JDynamicText jText) {
		// 텍스트 값들을 복제한다.
		jText.SetText(messageTexts[index]);

		// 재사용된 항목은 인덱스만 갱신한다.
		bool alreadyBound = boundItemIndex.ContainsKey(jText);
		// The pool reuses text items, so this map records which message each item shows now. The
		// handler is added only the first time an item is seen; rebinding only updates the index,
		// so handlers don't pile up on recycled items.
		boundItemIndex[jText] = index;

		if(!alreadyBound) {
			jText.AddEventHandler(new VoidCallback(() => {
				// The index is read at click time, so a recycled item acts on the message it
				// currently shows, not the one it was first bound to.
				int current = boundItemIndex[jText];
				// 옵션이 0이면 넘어간다.
				if (messageKinds[current] == 0 || messageKinds[current] == EmbeddedResourceLoader.GetInt(30269))
					return;
				// On this one channel a plain message is shown. Elsewhere a confirm popup names
				// the sender; confirming shows loading, closes the popup and sends a request with
				// the message's option value, and the answer goes to HandleServerReply.
				if(currentChannel == SecondaryResourceLoader.GetString(93928)) {
					DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(93943), new string[EmbeddedResourceLoader.GetInt(48457)], null);
				} else {
					DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(93988),
					                                         new string[] { senderNames[current] },
					                                         new VoidCallback(() => {
						DFOverlay.GetInstance().ShowLoading();
						DFOverlay.GetInstance().ClosePopup();
						DFNetwork.GetInstance().RequestTargetCoroutine(messageKinds[current], DFNetwork.EXCEPTION_CB, new ErrorCallback(HandleServerReply));
					}),
					                                         new VoidCallback(CloseOverlay));
				}
			}));
		}
	}

	private void ResetAndShowOverlay() {
		// Clears the draft, then opens the keyboard with SetStatusText as its callback, so each
		// edit updates draftText and the label.
		SetStatusText(string.Empty);
		DFOverlay.GetInstance().OpenKeyboard(new VoidCallable(SetStatusText));
	}

	private void OpenChannelPicker() {
		// The popup's text reaches RequestChannel, which needs it to parse as an int.
		DFOverlay.GetInstance().ShowInputPopup(new StringCoroutineCallable(RequestChannel));
	}

	// 채팅 로그를 출력한다.
	private void AddMessage(string token, string userId, int option) {
		// 모든 채팅 미니 패널에 포함한다.
		for(int ii=0; ii<miniPanels.Count; ii++) {
			// Mini panels receive the unwrapped text together with sender and option.
			miniPanels[ii].Show(token, userId, option);
		}
		
		// The scroll position is saved here and restored after SetItemList, so a new message
		// doesn't move the view.
		float saved_position = entryPool.GetScrollPosition();
		
		// rawMessages keeps the unwrapped text that SetChattingMiniPanel replays; messageTexts
		// holds the wrapped form that rows display.
		rawMessages.Add(token); // 텍스트.
		
		// 실제 채팅 텍스트를 대입한다.
		token = measureText.WrapText(token, EmbeddedResourceLoader.GetInt(30281), EmbeddedResourceLoader.GetInt(30285) != 0);
		messageTexts.Add(token);
		
		// 채팅 텍스트의 줄수를 센다.
		messageHeights.Add((int)((entryPool.item_size_.y + measureText.GetLineSpacing()) * CountLines(token)));
		senderNames.Add(userId);
		messageKinds.Add(option);
		
		// The whole item list is reset on every message, with the count taken from messageTexts
		// and per-index heights from messageHeights.
		entryPool.SetItemList(messageTexts.Count, new IndexedRenderCallable(RenderMessage), messageHeights);
		entryPool.SetScrollPosition(saved_position);
	}

	// 채팅미니 패널을 대입한다.
	public virtual void SetChattingMiniPanel(DFChattingMiniPanel miniPanel) {
		if(miniPanels == null)
			miniPanels = new List<DFChattingMiniPanel>();

		// 중복이 있다면 취소한다.
		if(miniPanels.Contains(miniPanel))
			return;

		miniPanels.Add(miniPanel);
		
		// A newly registered panel at once shows the latest message, but only when all three lists
		// hold at least one entry; with no history it shows nothing.
		if(rawMessages != null) {
			if(rawMessages.Count>0 &&
			   senderNames != null &&
			   senderNames.Count>0 &&
			   messageKinds != null &&
			   messageKinds.Count>0) {
				miniPanel.Show(rawMessages[rawMessages.Count-1], 
				               senderNames[senderNames.Count-1],
				               messageKinds[messageKinds.Count-1]);
			}
		}
	}

	// 채팅에서 수신한 내용을 확인한다.
	public virtual void HandlePacket(string ntype, string sender, string param1, string param2) {
		string resultParam = null;
		// The option parsed from param1 travels with every message added below and later decides
		// whether a row reacts to clicks.
		int option = DefaultOptions.ToInt(param1);
		
		string resultParam2 = null;
		Dictionary<string, object> resultParam3 = null;
		string resultParam4 = null;
		int resultParam5 = 0;
		PlayerProfile resultParam6 = null;

		// The first two packet kinds share this branch and differ only in which flag lets them
		// show and in the sentence-key suffix.
		if(ntype == SecondaryResourceLoader.GetString(19164) || ntype == SecondaryResourceLoader.GetString(19173)) {
			// When the local player's own packet carries the stored target, its body is swapped
			// for pendingBody, and both are cleared so the swap happens once.
			if(sender == PlayerProgress.GetInstance().GetNickname() &&
			   param2 == lastWhisperTarget) {
				param2 = pendingBody;
				lastWhisperTarget = string.Empty;
				pendingBody = string.Empty;
			}
			
			// The first kind needs firstToggleOn and the second needs isFiltering; otherwise the
			// packet is dropped without output.
			if((firstToggleOn &&
			    ntype == SecondaryResourceLoader.GetString(19164)) ||
			   (isFiltering &&
			    ntype == SecondaryResourceLoader.GetString(19173))) {
				resultParam2 = SecondaryResourceLoader.GetString(19194) + (ntype != SecondaryResourceLoader.GetString(19164) ? SecondaryResourceLoader.GetString(19235) : string.Empty);
				resultParam = string.Format(LocaleSettings.GetInstance().GetSentence(resultParam2),
				                            sender,
				                            param2);
				
				// 메시지를 출력한다.
				AddMessage(resultParam, sender, option);
			}
		} else if(ntype == SecondaryResourceLoader.GetString(19248)) {
			// The JSON payload must hold both looked-up keys, because the indexer throws when a
			// key is missing.
			resultParam3 = JsonReader.Deserialize(param2) as Dictionary<string, object>;
			resultParam4 = SecondaryResourceLoader.GetString(19261) + (resultParam3[SecondaryResourceLoader.GetString(19272)] as string);
			resultParam5 = DefaultOptions.ToInt(resultParam3[SecondaryResourceLoader.GetString(19281)]);
			resultParam6 = DataManager.GetInstance().GetProfile(resultParam5);
			
			// With no profile for the id, an error is logged and nothing is shown.
			if(resultParam6 != null) {
				// 이전 메시지와 내용이 다른가? 아니라면 중복해서 출력할 필요가 없다.
				if(lastWhisperTarget2 != sender || inputBuffer != param2) {
					// In this branch ntype is always the first compared value, so only
					// firstToggleOn decides.
					if((firstToggleOn &&
					    ntype == SecondaryResourceLoader.GetString(19248)) ||
					   (isFiltering &&
					    ntype == SecondaryResourceLoader.GetString(19292))) {
						resultParam2 = SecondaryResourceLoader.GetString(19317) + (ntype != SecondaryResourceLoader.GetString(19248) ? SecondaryResourceLoader.GetString(19235) : string.Empty);
						resultParam = string.Format(LocaleSettings.GetInstance().GetSentence(resultParam2),
						                            sender,
						                            LocaleSettings.GetInstance().GetSentence(resultParam4),
						                            resultParam6.GetName());
						AddMessage(resultParam, sender, option);
						
						lastWhisperTarget2 = sender;
						inputBuffer = param2;
					}
				} else {
					lastWhisperTarget2 = string.Empty;
					inputBuffer = string.Empty;
				}
			} else {
				Debug.LogError(SecondaryResourceLoader.GetString(19356) + resultParam5);
			}
		} else if(ntype == SecondaryResourceLoader.GetString(19292)) {
			resultParam3 = JsonReader.Deserialize(param2) as Dictionary<string, object>;
			resultParam4 = resultParam3[SecondaryResourceLoader.GetString(19272)] as string;
			
			if(resultParam4 == SecondaryResourceLoader.GetString(19397)) {
				// Rate limit: fadeTime holds the last accepted time, and such packets arriving
				// within the looked-up interval of realtimeSinceStartup seconds are dropped.
				if(Time.realtimeSinceStartup - fadeTime > EmbeddedResourceLoader.GetInt(30325)) {
					fadeTime = Time.realtimeSinceStartup;
					
					// 부가정보로 JSON 배열이 날아온다. 배열로 만들고 문자열로 출력해줘야 한다.
					object[] paramData = resultParam3[SecondaryResourceLoader.GetString(19452)] as object[];
					
					resultParam = string.Empty;
					// Joins the array items with a separator between them but not after the last
					// one; for ["a","b","c"] the result is a, sep, b, sep, c. Non-string items add
					// nothing.
					for(int ii=0; ii<paramData.Length; ii++) {
						resultParam += ((paramData[ii] as string) + 
							// 마지막 항목 뒤에는 구분자를 넣지 않는다.
							(ii < paramData.Length -1 ? SecondaryResourceLoader.GetString(19467) : string.Empty ));
					}
					
					// 문자열을 변환한다.
					resultParam = string.Format(LocaleSettings.GetInstance().GetSentence(SecondaryResourceLoader.GetString(19514)),
					                            resultParam);
					
					AddMessage(resultParam, sender, option);
				}
			} else if(resultParam4 == SecondaryResourceLoader.GetString(19565) || resultParam4 == SecondaryResourceLoader.GetString(19606)) {
				// 추가 매개변수가 있다. 입수 한다.
				string addParam = resultParam3[SecondaryResourceLoader.GetString(19649)] as string;

				// 문자열을 변환한다.
				resultParam = string.Format(LocaleSettings.GetInstance().GetSentence(resultParam4),
				                            sender,
				                            addParam);
				
				// These two types format their own key with sender and the extra parameter, with
				// no flag check and no duplicate check.
				AddMessage(resultParam, sender, option);
			} else {
				// Any other type reuses the profile path above with a prefixed key; here ntype is
				// always the second compared value, so only isFiltering decides.
				resultParam4 = SecondaryResourceLoader.GetString(19261) + resultParam4;
				resultParam5 = DefaultOptions.ToInt(resultParam3[SecondaryResourceLoader.GetString(19281)]);
				resultParam6 = DataManager.GetInstance().GetProfile(resultParam5);
				
				// 에러 체크를 한다.
				if(resultParam6 != null) {
					// 이전 메시지와 내용이 다른가? 아니라면 중복해서 출력할 필요가 없다.
					if(lastWhisperTarget2 != sender || inputBuffer != param2) {
						if((firstToggleOn &&
						    ntype == SecondaryResourceLoader.GetString(19248)) ||
						   (isFiltering &&
						    ntype == SecondaryResourceLoader.GetString(19292))) {
							resultParam2 = SecondaryResourceLoader.GetString(19317) + (ntype != SecondaryResourceLoader.GetString(19248) ? SecondaryResourceLoader.GetString(19235) : string.Empty);
							resultParam = string.Format(LocaleSettings.GetInstance().GetSentence(resultParam2),
							                            sender,
							                            LocaleSettings.GetInstance().GetSentence(resultParam4),
							                            resultParam6.GetName());
							AddMessage(resultParam, sender, option);
							
							lastWhisperTarget2 = sender;
							inputBuffer = param2;
						}
					} else {
						lastWhisperTarget2 = string.Empty;
						inputBuffer = string.Empty;
					}
				} else {
					Debug.LogError(SecondaryResourceLoader.GetString(19356) + resultParam5);
				}
			}
		} else if(ntype == SecondaryResourceLoader.GetString(19676)) {
			// Accepted only when the first value comes from the local player or the second value
			// comes from someone else.
			if((param2 == SecondaryResourceLoader.GetString(19023) && sender == PlayerProgress.GetInstance().GetNickname()) ||
			   (param2 == SecondaryResourceLoader.GetString(19038) && sender != PlayerProgress.GetInstance().GetNickname())) {
				// Duplicate check uses the sender alone: a repeat from the same sender is skipped
				// once, and channelName is cleared.
				if(channelName != sender) {
					if((firstToggleOn &&
					    param2 == SecondaryResourceLoader.GetString(19023)) ||
					   (isFiltering &&
					    param2 == SecondaryResourceLoader.GetString(19038))) {
						resultParam2 = SecondaryResourceLoader.GetString(19685) + (param2 != SecondaryResourceLoader.GetString(19023) ? SecondaryResourceLoader.GetString(19235) : string.Empty);
						resultParam = string.Format(LocaleSettings.GetInstance().GetSentence(resultParam2),
						                            sender);
						AddMessage(resultParam, sender, option);
						
						channelName = sender;
					}
				} else {
					channelName = string.Empty;
				}
			}
		} else if(ntype == SecondaryResourceLoader.GetString(19023)) {
			// Writes the sender into the second channel label and adds no message.
			channelLabel2.SetStringCode(SecondaryResourceLoader.GetString(19724), new string[] { sender });
		} else if(ntype == SecondaryResourceLoader.GetString(19781)) {
			// This type logs the sender and adds a system line with a fixed sender and option.
			Debug.LogError(SecondaryResourceLoader.GetString(19792) + sender);
			AddMessage(SecondaryResourceLoader.GetString(19825) + LocaleSettings.GetInstance().GetSentence(SecondaryResourceLoader.GetString(19848)) + SecondaryResourceLoader.GetString(882),
			           SecondaryResourceLoader.GetString(19903),
			           EmbeddedResourceLoader.GetInt(30357));
		}
	}

	/// <summary>
	/// Counts occurrences of one looked-up string. It starts from a base value and adds a fixed
	/// step for each match, resuming the search after the previous hit.
	/// </summary>
	private int CountLines(string s) {
		int count = EmbeddedResourceLoader.GetInt(30361);
		int pos = s.IndexOf(SecondaryResourceLoader.GetString(4));
		
		while (pos > EmbeddedResourceLoader.GetInt(30373)) {
			count += EmbeddedResourceLoader.GetInt(30365);
			pos = s.IndexOf(SecondaryResourceLoader.GetString(4), pos + EmbeddedResourceLoader.GetInt(30369));
		}
		
		return count;
	}

	/// <summary>
	/// force_close sends and closes the draft through CloseBasic; otherwise it only updates the
	/// draft.
	/// </summary>
	public virtual void SetStatusText(string text_, bool force_close) {
		if(force_close == true) {
			// 간단하게 바로 닫는다.
			CloseBasic();
		} else {
			SetStatusText(text_);
		}
	}

	// 입력을 끝낸다: 입력한 글을 채팅 서버로 보내고 입력창을 닫는다.
	private void CloseBasic() {
		// The draft is copied before SetStatusText(string.Empty) clears draftText; reading it
		// afterwards would send nothing.
		string text = draftText;
		DFOverlay.GetInstance().CloseKeyboard();
		SetStatusText(string.Empty);
		// Blank or whitespace-only drafts close the input but are neither stored nor sent.
		if(string.IsNullOrEmpty(text) || text.Trim().Length == 0)
			return;
		if(history == null)
			history = new List<string>();
		history.Add(text);
		DFNetwork.GetInstance().EmitSocketEventE(text);
	}

	public virtual void SetStatusText(string text_) {
		// draftText is the value CloseBasic later sends.
		draftText = text_;
		float left = EmbeddedResourceLoader.GetFloat(30377);
		Vector4 basePosition = new Vector4(left, EmbeddedResourceLoader.GetInt(30381), EmbeddedResourceLoader.GetInt(30385), EmbeddedResourceLoader.GetInt(30389));
		
		// An empty draft shows the placeholder string code at the base position.
		if(string.IsNullOrEmpty(text_)) {
			expandLabel.SetStringCode(SecondaryResourceLoader.GetString(19966));
			expandLabel.SetPosition(basePosition);
		} else {
			expandLabel.SetText(text_);
			// The measured text is padded and compared with the label box. If it overflows,
			// boxSize.x - textSize.x is added to the third component; for example, a box of 200
			// and text of 260 adds -60.
			Vector2 textSize = expandLabel.MeasureText() + new Vector2(EmbeddedResourceLoader.GetInt(30393), EmbeddedResourceLoader.GetInt(30397));
			Vector2 boxSize = expandLabel.GetSize();
			if(textSize.x < boxSize.x)
				expandLabel.SetPosition(basePosition);
			else
				expandLabel.SetPosition(basePosition + new Vector4(EmbeddedResourceLoader.GetInt(30401), EmbeddedResourceLoader.GetInt(30405), boxSize.x - textSize.x, EmbeddedResourceLoader.GetInt(30409)));
		}
	}
	
	// 채팅 창을 연다.
	public virtual void Open(string name_, Boo.Lang.ICallable openHandler, Boo.Lang.ICallable closeHandler) {
		// The channel and close handler are stored even when the panel is already open, so a
		// repeat Open replaces them without animating again.
		currentChannel = name_;
		closeCallback = closeHandler;

		if(isExpanded)
			return;

		if(openHandler != null)
			openHandler.Call(new object[0]);

		// 버튼 이미지 변경.
		firstToggleButton.FindChild(SecondaryResourceLoader.GetString(17489)).SetVisible(firstToggleOn);
		closeButton.FindChild(SecondaryResourceLoader.GetString(17489)).SetVisible(isFiltering);
		
		// With no group name, filterWord is forced to the first value before the label is built.
		if(PlayerProgress.GetInstance().GetGroupName() == null)
			filterWord = SecondaryResourceLoader.GetString(19023);
		counterText.SetStringCode(SecondaryResourceLoader.GetString(20023),
		                          new string[] { LocaleSettings.GetInstance().GetSentence(filterWord != SecondaryResourceLoader.GetString(19023) ? SecondaryResourceLoader.GetString(20105) : SecondaryResourceLoader.GetString(20066)) });

		inputBar.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(30425), EmbeddedResourceLoader.GetInt(30429), EmbeddedResourceLoader.GetInt(30433), EmbeddedResourceLoader.GetInt(30437)));
		isExpanded = EmbeddedResourceLoader.GetInt(30441) != 0;
		chatRoot.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(30445), EmbeddedResourceLoader.GetFloat(30449), EmbeddedResourceLoader.GetInt(30453), EmbeddedResourceLoader.GetInt(30457)));
		chatRoot.SetVisible(EmbeddedResourceLoader.GetInt(30461) != 0);
		chatRoot.ClearEffects();
		// Effects are cleared first so a new slide tween doesn't stack on a running one.
		chatRoot.AddEffect(new ShakeTween(new Vector4(EmbeddedResourceLoader.GetInt(30465), EmbeddedResourceLoader.GetInt(30469), EmbeddedResourceLoader.GetInt(30473), EmbeddedResourceLoader.GetInt(30477)), EmbeddedResourceLoader.GetFloat(30481)));
		entryPool.SetScrollPosition(EmbeddedResourceLoader.GetInt(30485));
		// Opening also clears the draft and opens the keyboard.
		ResetAndShowOverlay();
		SetVisible(EmbeddedResourceLoader.GetInt(30489) != 0);
	}

	// 채팅 창을 닫는다.
	public virtual void Close() {
		// Does nothing unless open; closeCallback runs before the slide-out starts.
		if(!isExpanded)
			return;

		// 닫힘 핸들러가 있다면 처리한다.
		if(closeCallback != null)
			closeCallback.Call(new object[0]);

		isExpanded = EmbeddedResourceLoader.GetInt(30497) != 0;
		chatRoot.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(30501), EmbeddedResourceLoader.GetInt(30505), EmbeddedResourceLoader.GetInt(30509), EmbeddedResourceLoader.GetInt(30513)));
		chatRoot.ClearEffects();
		// OnCloseFinished hides the panel only after the tween ends, so it stays visible while
		// sliding.
		chatRoot.AddEffectWithDurationAndCallback(new ShakeTween(new Vector4(EmbeddedResourceLoader.GetInt(30517), EmbeddedResourceLoader.GetFloat(30521), EmbeddedResourceLoader.GetInt(30525), EmbeddedResourceLoader.GetInt(30529)), EmbeddedResourceLoader.GetFloat(30533)),
		                                          EmbeddedResourceLoader.GetInt(30537),
		                                          EmbeddedResourceLoader.GetInt(30541) != 0,
		                                          new VoidCallback(OnCloseFinished));
		// Unlike CloseBasic, this drops the draft without sending it.
		DFOverlay.GetInstance().CloseKeyboard();
		SetStatusText(string.Empty);
	}

	public virtual void ResetState() {
		// Sets visibility and isExpanded directly, with no animation or callbacks.
		SetVisible(EmbeddedResourceLoader.GetInt(30545) != 0);
		isExpanded = EmbeddedResourceLoader.GetInt(30549) != 0;
	}
	
	/// <summary>
	/// Only replaces the draft text; nothing is sent.
	/// </summary>
	public virtual void ShowChatting(string text_) {
		SetStatusText(text_);
	}
	
	public virtual bool IsOpen() {
		return isExpanded;
	}

	/// <summary>
	/// Switches between the two allowed values, forces the first when there is no group, saves
	/// under the key OnInitialize reads, and refreshes the label.
	/// </summary>
	internal void ToggleLanguage() {
		if(filterWord == SecondaryResourceLoader.GetString(19023))
			filterWord = SecondaryResourceLoader.GetString(19038);
		else
			filterWord = SecondaryResourceLoader.GetString(19023);
		
		if(PlayerProgress.GetInstance().GetGroupName() == null)
			filterWord = SecondaryResourceLoader.GetString(19023);
		
		PlayerPrefs.SetString(SecondaryResourceLoader.GetString(18978), filterWord);
		counterText.SetStringCode(SecondaryResourceLoader.GetString(20023),
		                          new string[] { LocaleSettings.GetInstance().GetSentence(filterWord != SecondaryResourceLoader.GetString(19023) ? SecondaryResourceLoader.GetString(20105) : SecondaryResourceLoader.GetString(20066)) });
	}

	internal void HandleServerReply(object error, int code, Dictionary<string, object> data) {
		// error counts as failure when the Boo runtime converts it to true; that, or an unexpected
		// code, hides loading and shows the resolved message.
		if(Boo.Lang.Runtime.RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.GetInt(30705)) {
			DFOverlay.GetInstance().HideLoading();
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.GetInt(30709)], null);
		} else {
			// Otherwise it sets isExpanded and passes the parsed result to lobbyMaster, adding the
			// second value only when the current channel equals it.
			isExpanded = EmbeddedResourceLoader.GetInt(30713) != 0;
			lobbyMaster.HandleRequestFailure(DataManager.GetInstance().ParseResult(data),
			                                 currentChannel == SecondaryResourceLoader.GetString(19038) ? SecondaryResourceLoader.GetString(19038) : null);
		}
	}

	internal void CloseOverlay() {
		DFOverlay.GetInstance().ClosePopup();
	}

	internal Coroutine RequestChannel(string value) {
		// int.Parse throws a FormatException for text that isn't a whole number.
		return DFNetwork.GetInstance().StartRetryCoroutine(int.Parse(value));
	}

	internal void OnCloseFinished() {
		// Runs at the end of the close tween to set the panel's final visibility.
		SetVisible(EmbeddedResourceLoader.GetInt(30717) != 0);
	}
}
