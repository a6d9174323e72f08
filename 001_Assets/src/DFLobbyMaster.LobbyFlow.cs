/*
 * Drives the lobby screen: it fills pooled side buttons from time-windowed event data and
 * per-server banners, shows event notices, and routes lobby actions to overlays, DFNetwork
 * requests and panels. Network actions share one path: show the loading overlay, send a request,
 * and route the answer to a handler. OnQuestClaimed, for example, starts a generator coroutine
 * that applies the response to PlayerProgress, hides loading, waits a frame and calls
 * RefreshLobby. Panel openers register a back callback and an assets callback through PushCallback
 * before changing the panel, and StopGenerator drains callbackStack one entry per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Core;
using UnityEngine;

public partial class DFLobbyMaster : JObject
{
	/// <summary>
	/// Rebuilds the pooled lobby buttons in two passes that share one slot counter: first the
	/// currently active events from DataManager, then this server's banners. Each placed entry
	/// takes the button named by the pool prefix plus the slot number, gets its image, position,
	/// texts and callback, and advances the slot. Banners therefore continue right after the last
	/// event button. Any exception is logged and ends the pass, and buttons already set up keep
	/// their state.
	/// </summary>
	private void RefreshLobbyButtons()
	{
		DFLobbyMaster lobby = this;
		ButtonBinding binding = new ButtonBinding();
		try
		{
			// These five lists are parallel: index i of each describes the same event (key, start,
			// end, rate, count). The event loop reads rates[i] and counts[i] with the same i it
			// uses for eventKeys, so those lists are expected to be at least as long as eventKeys.
			List<string> eventKeys = DataManager.fej().__nd841846d6188b78e06fc16db();
			List<DateTime> startTimes = DataManager.fej().__n4d0ee73ed74e8041e76e8998();
			List<DateTime> endTimes = DataManager.fej().__n0b427acd4088d248408e38b3();
			List<float> rates = DataManager.fej().__n835870d4c625c7e60f9122c4();
			List<int> counts = DataManager.fej().__n356b8eaab7a7e25e347266a8();
			// One config dictionary feeds both passes: one entry holds the per-event configs keyed
			// by event key, and another entry, whose key is built per server, holds the banner
			// array.
			Dictionary<string, object> dictionary = DataManager.fej().__ne6fd3b06d787225ef75293ac();
			Dictionary<string, object> eventConfigs = dictionary[SecondaryResourceLoader.bxs(163180)] as Dictionary<string, object>;
			// showEvents gates the event pass. It starts from one loaded flag and is replaced by
			// another loaded flag when any of the three required lists is null, or when their
			// lengths differ, because the pass indexes all of them with the same i.
			bool showEvents = (byte)EmbeddedResourceLoader.bxn(129992) != 0;
			if (RuntimeServices.EqualityOperator(eventKeys, null) || RuntimeServices.EqualityOperator(startTimes, null) || RuntimeServices.EqualityOperator(endTimes, null))
			{
				showEvents = (byte)EmbeddedResourceLoader.bxn(129996) != 0;
			}
			if (eventKeys != null && startTimes != null && endTimes != null && (eventKeys.Count != startTimes.Count || startTimes.Count != endTimes.Count))
			{
				showEvents = (byte)EmbeddedResourceLoader.bxn(130000) != 0;
			}
			// slot counts the buttons actually placed. It only advances for entries that were
			// placed, so placed buttons follow one another in the pool.
			int slot = EmbeddedResourceLoader.bxn(130004);
			int index = EmbeddedResourceLoader.bxn(130008);
			// Resets the visibility of the pooled buttons, from a loaded first index up to a
			// loaded bound, before refilling. A button used on an earlier refresh then keeps no
			// stale state when fewer entries are active now. The names use the same
			// prefix-plus-number scheme as the lookups below.
			while (index < EmbeddedResourceLoader.bxn(130020))
			{
				buttonPool.FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(163203), index.ToString())).SetVisible(EmbeddedResourceLoader.bxn(130012) != 0);
				index += EmbeddedResourceLoader.bxn(130016);
			}
			if (showEvents)
			{
				// Walks the event lists from a loaded start index by a loaded step, using the same
				// index for all five lists.
				for (index = EmbeddedResourceLoader.bxn(130024); index < eventKeys.Count; index += EmbeddedResourceLoader.bxn(130084))
				{
					// An event is active when start <= now <= end, with both ends inclusive. For a
					// window from 10:00 to 12:00, now = 12:00 passes and 12:01 fails. Inactive
					// events take no slot.
					if (!(DateTime.Now < startTimes[index]) && !(DateTime.Now > endTimes[index]))
					{
						string key = eventKeys[index];
						// Events without a config entry are skipped and also take no slot.
						if (eventConfigs.ContainsKey(key))
						{
							Dictionary<string, object> eventConfig = eventConfigs[key] as Dictionary<string, object>;
							// A new binding per button is required: the callbacks built below hold
							// this object, so a shared instance would make every earlier button
							// act on the last entry's data.
							binding = new ButtonBinding();
							binding.Button = (DFButton2)buttonPool.FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(163203), slot.ToString()));
							binding.Title = eventConfig[SecondaryResourceLoader.bxs(163224)] as string;
							// With an empty title the button is not made visible, not positioned
							// and gets no image. Its subtitle and callback are still set, and slot
							// still advances below, so that pool slot stays taken.
							if (!string.IsNullOrEmpty(binding.Title))
							{
								List<string> list = new List<string>();
								list.Add(binding.Title);
								binding.Button.SetVisible(EmbeddedResourceLoader.bxn(130028) != 0);
								// The fourth component grows linearly with slot as base plus step
								// times slot, which stacks the buttons. For slot 2 it is base + 2
								// × step.
								binding.Button.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(130032), EmbeddedResourceLoader.bxn(130036), EmbeddedResourceLoader.bxn(130040), EmbeddedResourceLoader.bxn(130044) + EmbeddedResourceLoader.bxn(130048) * slot));
								// A sprite already cached under the title is applied at once.
								// LoadImages then requests the title and calls this binding's
								// ApplyRequest when it returns.
								lobby.ApplyButtonImage(binding.Button, binding.Title);
								OnlineImageManager.GetInstance().LoadImages(list, new CompilerGenerated.VoidCallback(new ApplyRequestAction(this, binding).ApplyRequest));
							}
							// Options and Subtitle are cleared first. argKeys stays null when the
							// config has no argument list, and that null selects the fixed-size
							// Options branch below.
							string[] argKeys = null;
							binding.Options = null;
							binding.Subtitle = null;
							if (eventConfig.ContainsKey(SecondaryResourceLoader.bxs(163239)))
							{
								argKeys = eventConfig[SecondaryResourceLoader.bxs(163239)] as string[];
								// Options holds one entry per argument key, plus room after them
								// for the start and end times.
								if (argKeys.Length > EmbeddedResourceLoader.bxn(130052))
								{
									binding.Options = new string[argKeys.Length + EmbeddedResourceLoader.bxn(130056)];
									int argIndex = EmbeddedResourceLoader.bxn(130060);
									while (argIndex < argKeys.Length)
									{
										// Each argument key is compared with two known keys. One
										// writes this event's rate, formatted with a loaded format
										// string; the other writes its count. An unmatched key
										// leaves its Options entry null.
										if (argKeys[argIndex] == SecondaryResourceLoader.bxs(100802))
										{
											binding.Options[argIndex] = rates[index].ToString(SecondaryResourceLoader.bxs(15490));
										}
										else if (argKeys[argIndex] == SecondaryResourceLoader.bxs(100811))
										{
											binding.Options[argIndex] = counts[index].ToString();
										}
										argIndex += EmbeddedResourceLoader.bxn(130064);
									}
								}
							}
							// The start and end times go right after the argument values. With
							// three argument keys, dateIndex is 3, so the start time lands in
							// Options[3] and the end time at 3 plus a loaded offset. Without
							// arguments, both go to loaded positions in a freshly sized array.
							int dateIndex = EmbeddedResourceLoader.bxn(130068);
							if (binding.Options == null)
							{
								binding.Options = new string[EmbeddedResourceLoader.bxn(130072)];
							}
							else
							{
								dateIndex = argKeys.Length;
							}
							binding.Options[dateIndex] = startTimes[index].ToString();
							binding.Options[dateIndex + EmbeddedResourceLoader.bxn(130076)] = endTimes[index].ToString();
							// A literal subtitle wins over a localized one. In the localized case,
							// Options is the argument array for string.Format. With three argument
							// keys, {0} to {2} are the values and {3} is the start time. An entry
							// with neither key gets no callback.
							if (eventConfig.ContainsKey(SecondaryResourceLoader.bxs(163262)))
							{
								binding.Subtitle = eventConfig[SecondaryResourceLoader.bxs(163262)] as string;
								binding.Button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new OverlayMessageAction(binding).ShowOverlayMessage));
							}
							else if (eventConfig.ContainsKey(SecondaryResourceLoader.bxs(146753)))
							{
								string format = lobby.GetLocalizedText((Dictionary<string, object>)eventConfig[SecondaryResourceLoader.bxs(146753)]);
								binding.Subtitle = string.Format(format, (object[])binding.Options);
								binding.Button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new OverlayEmptyMessageAction(binding).ShowEmptyOverlayMessage));
							}
							slot += EmbeddedResourceLoader.bxn(130080);
						}
					}
				}
			}
			// Banners are looked up under a prefix joined with Language.ServerName, so each server
			// reads its own banner array.
			if (dictionary.ContainsKey(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(163285), Language.ServerName)))
			{
				Dictionary<string, object>[] banners = dictionary[RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(163285), Language.ServerName)] as Dictionary<string, object>[];
				index = EmbeddedResourceLoader.bxn(130088);
				while (index < banners.Length)
				{
					// The button for the current slot is fetched before the date check, but it is
					// only changed when the banner is active.
					binding = new ButtonBinding();
					binding.Button = (DFButton2)buttonPool.FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(163203), slot.ToString()));
					Dictionary<string, object> banner = banners[index];
					// When a banner has no start or end, that bound defaults to now shifted by a
					// loaded number of days. Present values go through Convert.ToDateTime, which
					// throws on text it cannot parse and so ends the whole pass in the catch.
					DateTime dateTime = DateTime.Now.AddDays(EmbeddedResourceLoader.bxn(130092));
					DateTime dateTime2 = DateTime.Now.AddDays(EmbeddedResourceLoader.bxn(130096));
					if (banner.ContainsKey(SecondaryResourceLoader.bxs(7215)))
					{
						dateTime = Convert.ToDateTime(banner[SecondaryResourceLoader.bxs(7215)]);
					}
					if (banner.ContainsKey(SecondaryResourceLoader.bxs(7226)))
					{
						dateTime2 = Convert.ToDateTime(banner[SecondaryResourceLoader.bxs(7226)]);
					}
					// Same inclusive window rule as for events: a banner outside it takes no slot.
					if (!(DateTime.Now < dateTime) && !(DateTime.Now > dateTime2))
					{
						binding.Title = banner[SecondaryResourceLoader.bxs(163224)] as string;
						if (!string.IsNullOrEmpty(binding.Title))
						{
							List<string> list2 = new List<string>();
							list2.Add(binding.Title);
							binding.Button.SetVisible(EmbeddedResourceLoader.bxn(130100) != 0);
							binding.Button.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(130104), EmbeddedResourceLoader.bxn(130108), EmbeddedResourceLoader.bxn(130112), EmbeddedResourceLoader.bxn(130116) + EmbeddedResourceLoader.bxn(130120) * slot));
							lobby.ApplyButtonImage(binding.Button, binding.Title);
							OnlineImageManager.GetInstance().LoadImages(list2, new CompilerGenerated.VoidCallback(new ApplyRequestAlternate(binding, this).ApplyRequestDirect));
						}
						// Description and Footer are each localized through GetLocalizedText, and
						// which of them exist picks the callback. Both select
						// OverlayUrlAction.ShowUrlOverlay. Only Footer selects
						// OpenUrlDirectAction.OpenUrl. Only Description selects
						// OverlayOpenAction.ShowOverlay. Neither leaves the button without a new
						// callback.
						binding.Description = null;
						binding.Footer = null;
						if (banner.ContainsKey(SecondaryResourceLoader.bxs(146753)))
						{
							binding.Description = lobby.GetLocalizedText((Dictionary<string, object>)banner[SecondaryResourceLoader.bxs(146753)]);
						}
						if (banner.ContainsKey(SecondaryResourceLoader.bxs(163310)))
						{
							binding.Footer = lobby.GetLocalizedText((Dictionary<string, object>)banner[SecondaryResourceLoader.bxs(163310)]);
						}
						if (binding.Description != null && binding.Footer != null)
						{
							binding.Button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new OverlayUrlAction(binding).ShowUrlOverlay));
						}
						else if (binding.Footer != null)
						{
							binding.Button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new OpenUrlDirectAction(binding).OpenUrl));
						}
						else if (binding.Description != null)
						{
							binding.Button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new OverlayOpenAction(binding).ShowOverlay));
						}
						// As with events, slot only advances for banners inside their window, so
						// the next active banner takes the following button.
						slot += EmbeddedResourceLoader.bxn(130124);
					}
					// The banner index moves by a loaded step, independently of slot.
					index += EmbeddedResourceLoader.bxn(130128);
				}
			}
		}
		catch (Exception exception)
		{
			Debug.LogError(exception);
		}
	}

	/// <summary>
	/// Puts an already cached sprite for imageName onto the button's image child and makes that
	/// child's visibility follow a loaded flag. When OnlineImageManager has no sprite yet, the
	/// child is left as it was, which is why the caller also starts an async load.
	/// </summary>
	private void ApplyButtonImage(DFButton2 button, string imageName)
	{
		Sprite sprite = OnlineImageManager.GetInstance().GetSprite(imageName);
		JSimpleSprite jSimpleSprite = button.FindChild(SecondaryResourceLoader.bxs(1938)) as JSimpleSprite;
		if (sprite != null)
		{
			jSimpleSprite.SetVisible(EmbeddedResourceLoader.bxn(130132) != 0);
			jSimpleSprite.GetSpriteRenderer().sprite = sprite;
		}
	}

	/// <summary>
	/// Returns the string for the current locale from a dictionary keyed by locale, falling back to
	/// a fixed loaded key when the locale is absent. If the fallback key is also missing, the
	/// indexer throws KeyNotFoundException.
	/// </summary>
	private string GetLocalizedText(Dictionary<string, object> texts)
	{
		string text = LocaleSettings.ens().__nbeead77994cf573341ec17b5();
		return (!texts.ContainsKey(text)) ? (texts[SecondaryResourceLoader.bxs(1291)] as string) : (texts[text] as string);
	}

	/// <summary>
	/// Shows the overlay message for the event notice whose running count equals noticeIndex. Only
	/// active events whose key matches one of three known keys have notice text. num advances by a
	/// loaded step only for those events, so inactive or unmatched events never shift which notice
	/// an index selects.
	/// </summary>
	private void ShowEventNotice(int noticeIndex)
	{
		List<string> list = DataManager.fej().__nd841846d6188b78e06fc16db();
		List<DateTime> list2 = DataManager.fej().__n4d0ee73ed74e8041e76e8998();
		List<DateTime> list3 = DataManager.fej().__n0b427acd4088d248408e38b3();
		List<float> list4 = DataManager.fej().__n835870d4c625c7e60f9122c4();
		// Unlike RefreshLobbyButtons, null or mismatched lists simply end the call, since the loop
		// indexes all three lists with the same i.
		if (RuntimeServices.EqualityOperator(list, null) || RuntimeServices.EqualityOperator(list2, null) || RuntimeServices.EqualityOperator(list3, null))
		{
			return;
		}
		if (list.Count != list2.Count || list2.Count != list3.Count)
		{
			return;
		}
		int num = EmbeddedResourceLoader.bxn(130136);
		for (int i = EmbeddedResourceLoader.bxn(130140); i < list.Count; i += EmbeddedResourceLoader.bxn(130168))
		{
			// Scanning stops once num reaches a loaded limit, so a noticeIndex at or beyond that
			// limit shows nothing.
			if (num >= EmbeddedResourceLoader.bxn(130144))
			{
				break;
			}
			if (!(DateTime.Now < list2[i]) && !(DateTime.Now > list3[i]))
			{
				string text = null;
				// Each of the three known event keys maps to its own message key. Any other key
				// leaves text null, and that event is not counted.
				if (list[i] == SecondaryResourceLoader.bxs(163319))
				{
					text = SecondaryResourceLoader.bxs(163334);
				}
				else if (list[i] == SecondaryResourceLoader.bxs(163379))
				{
					text = SecondaryResourceLoader.bxs(163392);
				}
				else if (list[i] == SecondaryResourceLoader.bxs(163435))
				{
					text = SecondaryResourceLoader.bxs(163452);
				}
				if (!string.IsNullOrEmpty(text))
				{
					if (num == noticeIndex)
					{
						DFOverlay dFOverlay = DFOverlay.GetInstance();
						string text2 = text;
						// The message arguments are the event's rate, formatted with the same
						// loaded format as the buttons, plus its start and end times. They sit at
						// loaded positions in an array of loaded size.
						string[] array = new string[EmbeddedResourceLoader.bxn(130148)];
						string[] array2 = array;
						int num2 = EmbeddedResourceLoader.bxn(130152);
						float num3 = list4[i];
						array2[num2] = num3.ToString(SecondaryResourceLoader.bxs(15490));
						array[EmbeddedResourceLoader.bxn(130156)] = list2[i].ToString();
						array[EmbeddedResourceLoader.bxn(130160)] = list3[i].ToString();
						dFOverlay.ShowMessage(text2, array, null);
						break;
					}
					num += EmbeddedResourceLoader.bxn(130164);
				}
			}
		}
	}

	/// <summary>
	/// Entry to the lobby flow, checked in order. If the required resource is missing, its resource
	/// message is shown and nothing else happens. A non-empty tutorial title skips the network and
	/// loads with null data. An existing ServerConnection shows a confirmation with one of its
	/// values as the argument and ConnectServerSession as the callback. Otherwise loading is shown
	/// and a reset request is sent, with the answer going to OnLobbyDataReceived.
	/// </summary>
	private void EnterLobbyFlow()
	{
		DFLobbyMaster lobby = this;
		if (!PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(SecondaryResourceLoader.bxs(6495)))
		{
			DFOverlay.GetInstance().ShowResourceMessage(SecondaryResourceLoader.bxs(6495));
			return;
		}
		if (!string.IsNullOrEmpty(DFUITutorial.GetInstance().GetTitle()))
		{
			lobby.StartLobbyLoad(null);
			return;
		}
		if (ServerConnection != null)
		{
			DFOverlay overlay = DFOverlay.GetInstance();
			string message = SecondaryResourceLoader.bxs(163499);
			string[] args = new string[EmbeddedResourceLoader.bxn(130172)];
			args[EmbeddedResourceLoader.bxn(130176)] = ServerConnection.__n68aa2e2ee5dff96e3355e6c7();
			overlay.ShowConfirmPopup(message, args, new CompilerGenerated.VoidCallback(ConnectServerSession), null);
			return;
		}
		DFOverlay.GetInstance().ShowLoading();
		Coroutine request = DFNetwork.GetInstance().RequestResetCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnLobbyDataReceived));
	}

	/// <summary>
	/// Starts DictionaryLoadGenerator on this component. On the tutorial path the data is null, and
	/// it is passed on unchanged to pvpPanel.ApplyData.
	/// </summary>
	private void StartLobbyLoad(Dictionary<string, object> data)
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyLoadRoutine(data));
	}

	/// <summary>
	/// Each call builds a new generator and enumerator, so the routine always starts from its first
	/// step.
	/// </summary>
	private IEnumerator LobbyLoadRoutine(Dictionary<string, object> data)
	{
		return new DictionaryLoadGenerator(data, this).GetEnumerator();
	}

	/// <summary>
	/// The StartX methods below share one pattern: they wrap a generator's enumerator in
	/// StartCoroutine_Auto, so its steps run across frames on this component.
	/// </summary>
	private void StartLobbyRefresh()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyRefreshRoutineStart());
	}

	private IEnumerator LobbyRefreshRoutineStart()
	{
		return new LobbyRefreshRoutine(this).GetEnumerator();
	}

	/// <summary>
	/// Refreshes the VIP panel with a loaded argument first, then registers ShowVipPanel as the
	/// back callback and RefreshVipPanel as the assets callback.
	/// </summary>
	public virtual void __n6bd92ceb13f2f8646af0b964()
	{
		vipPanel.RefreshPanel(SecondaryResourceLoader.bxs(110686));
		PushCallback(new CompilerGenerated.VoidCallback(ShowVipPanel), new CompilerGenerated.AssetsLoadedCallable(RefreshVipPanel));
	}

	/// <summary>
	/// Network entry points like this one show the loading overlay before the request. Only the
	/// response path hides it again, so a handler that never runs leaves loading on screen.
	/// </summary>
	public virtual void __nbea0b72e71bfe7f15a88c253()
	{
		DFOverlay.GetInstance().ShowLoading();
		Coroutine request = DFNetwork.GetInstance().RequestUserAllCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnPvpBattleRequested));
	}

	private IEnumerator DictionarySaveRoutine(Dictionary<string, object> data)
	{
		return new DictionarySaveGenerator(data, this).GetEnumerator();
	}

	private void StartStop()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.StopRoutine());
	}

	private IEnumerator StopRoutine()
	{
		return new StopGenerator(this).GetEnumerator();
	}

	public virtual void __nd8f7d74ec3a8f99d48818dd8()
	{
		DFOverlay.GetInstance().ShowLoading();
		Coroutine request = DFNetwork.GetInstance().RequestUserAllCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnItemUseRequested));
	}

	private IEnumerator DictionaryUpdateRoutine(Dictionary<string, object> data)
	{
		return new DictionaryUpdateGenerator(data, this).GetEnumerator();
	}

	private void StartFriendsRefresh()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.FriendsRefreshRoutineStart());
	}

	private IEnumerator FriendsRefreshRoutineStart()
	{
		return new FriendsRefreshRoutine(this).GetEnumerator();
	}

	/// <summary>
	/// Uses the same resource gate as EnterLobbyFlow: a missing resource shows its message and no
	/// request is sent.
	/// </summary>
	public virtual void __n31bf9e1978b6a90511a0b7c3()
	{
		if (!PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(SecondaryResourceLoader.bxs(19038)))
		{
			DFOverlay.GetInstance().ShowResourceMessage(SecondaryResourceLoader.bxs(19038));
			return;
		}
		DFOverlay.GetInstance().ShowLoading();
		Coroutine request = DFNetwork.GetInstance().RequestUserStatusCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnPurchaseRequested));
	}

	private IEnumerator DictionaryRefreshRoutine(Dictionary<string, object> data)
	{
		return new DictionaryRefreshGenerator(data, this).GetEnumerator();
	}

	/// <summary>
	/// Method names and generator types don't line up here. StartDungeonRefresh runs
	/// ChampionRefreshRoutine, while LobbyStepOneRoutine below runs DungeonRefreshRoutine. Trace by
	/// the generator type, not the method name.
	/// </summary>
	private void StartDungeonRefresh()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.DungeonRefreshRoutineStart());
	}

	private IEnumerator DungeonRefreshRoutineStart()
	{
		return new ChampionRefreshRoutine(this).GetEnumerator();
	}

	/// <summary>
	/// This method and the next send the same RequestLevelStatusCoroutine but route the answer to
	/// different handlers, so the caller decides which flow the same request opens.
	/// </summary>
	public virtual void __n0d95dedc99951bc847fe9999()
	{
		DFOverlay.GetInstance().ShowLoading();
		Coroutine request = DFNetwork.GetInstance().RequestLevelStatusCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnLobbyLoadResponse));
	}

	private IEnumerator DictionaryBatchRoutine(Dictionary<string, object> data)
	{
		return new DictionaryBatchGenerator(data, this).GetEnumerator();
	}

	public virtual void __n6e708a45221ae89ebdacccf4()
	{
		DFOverlay.GetInstance().ShowLoading();
		Coroutine request = DFNetwork.GetInstance().RequestLevelStatusCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnEventDataResponse));
	}

	private IEnumerator DictionaryProcessRoutine(Dictionary<string, object> data)
	{
		return new DictionaryProcessGenerator(data, this).GetEnumerator();
	}

	/// <summary>
	/// Runs DungeonRefreshRoutine, which closes the guild panel and moves chat to the left before
	/// relaying out.
	/// </summary>
	private void StartLobbyStepOne()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyStepOneRoutine());
	}

	private IEnumerator LobbyStepOneRoutine()
	{
		return new DungeonRefreshRoutine(this).GetEnumerator();
	}

	private void StartLobbyStepTwo()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyStepTwoRoutine());
	}

	private IEnumerator LobbyStepTwoRoutine()
	{
		return new LobbyStepTwoGenerator(this).GetEnumerator();
	}

	private void StartLobbyStepThree()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyStepThreeRoutine());
	}

	private IEnumerator LobbyStepThreeRoutine()
	{
		return new LobbyStepThreeGenerator(this).GetEnumerator();
	}

	private void StartLobbyStepFour()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyStepFourRoutine());
	}

	private IEnumerator LobbyStepFourRoutine()
	{
		return new LobbyStepFourGenerator(this).GetEnumerator();
	}

	public virtual void __n8553b42f632bfb7fa1f436ce()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyStepFiveRoutine());
	}

	private IEnumerator LobbyStepFiveRoutine()
	{
		return new LobbyStepFiveGenerator(this).GetEnumerator();
	}

	private void StartLobbyStepSix()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyStepSixRoutine());
	}

	private IEnumerator LobbyStepSixRoutine()
	{
		return new LobbyStepSixGenerator(this).GetEnumerator();
	}

	/// <summary>
	/// Reached through ShowGuildReward and NpcTrustReward; the timed-status answer goes to
	/// OnRewardClaimed.
	/// </summary>
	private void RequestTimedStatus()
	{
		DFOverlay.GetInstance().ShowLoading();
		Coroutine request = DFNetwork.GetInstance().RequestTimedStatusCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnRewardClaimed));
	}

	/// <summary>
	/// This method and __n1fb3b094d8104b358a60785f send the same session-status request, but one
	/// routes the answer to OnBattleRequested and the other to OnRewardRequested.
	/// </summary>
	public virtual void __n69987d9dbeb0371cd9e95af4()
	{
		DFOverlay.GetInstance().ShowLoading();
		Coroutine request = DFNetwork.GetInstance().RequestSessionStatusCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnBattleRequested));
	}

	private IEnumerator LobbyStepSevenRoutine(Dictionary<string, object> data)
	{
		return new LobbyStepSevenGenerator(data, this).GetEnumerator();
	}

	private void StartTeamRefresh()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.TeamRefreshRoutine());
	}

	private IEnumerator TeamRefreshRoutine()
	{
		return new LobbyStepEightGenerator(this).GetEnumerator();
	}

	private void StartStatusRefresh()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.StatusRefreshRoutine());
	}

	private IEnumerator StatusRefreshRoutine()
	{
		return new LobbyStepNineGenerator(this).GetEnumerator();
	}

	public virtual void __n119ff5c74427f49a44cb3fac()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyStepTenRoutine());
	}

	private IEnumerator LobbyStepTenRoutine()
	{
		return new LobbyStepTenGenerator(this).GetEnumerator();
	}

	private void StartLobbyStepEleven()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyStepElevenRoutine());
	}

	private IEnumerator LobbyStepElevenRoutine()
	{
		return new LobbyStepElevenGenerator(this).GetEnumerator();
	}

	public virtual void __n2bc88c94aea0ca2beb655111()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyStepTwelveRoutine());
	}

	private IEnumerator LobbyStepTwelveRoutine()
	{
		return new LobbyStepTwelveGenerator(this).GetEnumerator();
	}

	private void StartLobbyStepThirteen()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyStepThirteenRoutine());
	}

	private IEnumerator LobbyStepThirteenRoutine()
	{
		return new LobbyStepThirteenGenerator(this).GetEnumerator();
	}

	public virtual void __n1fb3b094d8104b358a60785f()
	{
		DFOverlay.GetInstance().ShowLoading();
		Coroutine request = DFNetwork.GetInstance().RequestSessionStatusCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnRewardRequested));
	}

	private IEnumerator LobbyStepFourteenRoutine(Dictionary<string, object> data)
	{
		return new LobbyStepFourteenGenerator(data, this).GetEnumerator();
	}

	/// <summary>
	/// Forwards to the method that opens the world map with dungeon callbacks.
	/// </summary>
	internal void RefreshAll()
	{
		__n926b874b23287bf3dd1d8c10();
	}

	internal void OpenTeamHeroes()
	{
		DFLobbyMaster lobby = this;
		lobby.ShowTeamHeroes();
	}

	internal void OpenReconnect()
	{
		DFLobbyMaster lobby = this;
		lobby.StartReconnectRoutine();
	}

	/// <summary>
	/// When a ServerConnection exists, a fixed message is shown with an argument array of loaded
	/// length, all of whose entries are null. Otherwise the store opens on the tab named by a
	/// loaded key. The next two methods differ only in that tab key.
	/// </summary>
	internal void OpenFirstPanel()
	{
		if (ServerConnection != null)
		{
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(163536), new string[EmbeddedResourceLoader.bxn(130180)], null);
		}
		else
		{
			__n9b72cde5046c103643401df8(SecondaryResourceLoader.bxs(9248));
		}
	}

	internal void OpenSecondPanel()
	{
		if (ServerConnection != null)
		{
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(163536), new string[EmbeddedResourceLoader.bxn(130184)], null);
		}
		else
		{
			__n9b72cde5046c103643401df8(SecondaryResourceLoader.bxs(99716));
		}
	}

	internal void OpenThirdPanel()
	{
		if (ServerConnection != null)
		{
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(163536), new string[EmbeddedResourceLoader.bxn(130188)], null);
		}
		else
		{
			__n9b72cde5046c103643401df8(SecondaryResourceLoader.bxs(163603));
		}
	}

	/// <summary>
	/// Forwards to DungeonConfig without touching lobby state.
	/// </summary>
	internal void ShowPromotion()
	{
		DungeonConfig.idn().__nc555eab45d08845ae9f10d45();
	}

	internal void ShowPromotionBanner()
	{
		HiveBinder.show_promotion(SecondaryResourceLoader.bxs(146842));
	}

	/// <summary>
	/// ClearEffects runs before the repeating ScaleTween is added, so tweens never stack on
	/// BackgroundSprite. The three layout methods differ only in their loaded tween and repeat
	/// values.
	/// </summary>
	internal void ShowLayoutTopLeft()
	{
		BackgroundSprite.ClearEffects();
		BackgroundSprite.AddEffectWithRepeat(new ScaleTween(EmbeddedResourceLoader.bxn(130192), EmbeddedResourceLoader.bxn(130196), EmbeddedResourceLoader.ste(130200)), EmbeddedResourceLoader.bxn(130204), EmbeddedResourceLoader.bxn(130208) != 0);
	}

	internal void ShowLayoutTopRight()
	{
		BackgroundSprite.ClearEffects();
		BackgroundSprite.AddEffectWithRepeat(new ScaleTween(EmbeddedResourceLoader.bxn(130212), EmbeddedResourceLoader.bxn(130216), EmbeddedResourceLoader.ste(130220)), EmbeddedResourceLoader.bxn(130224), EmbeddedResourceLoader.bxn(130228) != 0);
	}

	internal void ShowLayoutBottom()
	{
		BackgroundSprite.ClearEffects();
		BackgroundSprite.AddEffectWithRepeat(new ScaleTween(EmbeddedResourceLoader.bxn(130232), EmbeddedResourceLoader.bxn(130236), EmbeddedResourceLoader.ste(130240)), EmbeddedResourceLoader.bxn(130244), EmbeddedResourceLoader.bxn(130248) != 0);
	}

	internal void RefreshLobbyFromStart()
	{
		DFLobbyMaster lobby = this;
		lobby.StartLobbyRefresh();
	}

	/// <summary>
	/// Assets-loaded handlers take the sprite collections and animations so they fit
	/// AssetsLoadedCallable. Most act on one panel without reading either list.
	/// </summary>
	internal void OnPvpAssetsLoaded(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		SessionToggle.SetVisible(EmbeddedResourceLoader.bxn(130252) != 0);
		pvpPanel.HidePanel();
	}

	internal void OpenHero()
	{
		DFLobbyMaster lobby = this;
		lobby.StartHeroRoutine();
	}

	internal void OnDungeonAssetsLoaded(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		dungeonPanel.ShowStatus(null);
	}

	internal void OpenMail()
	{
		DFLobbyMaster lobby = this;
		lobby.StartMailRoutine();
	}

	internal void OnMagiclabAssetsLoaded(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		magiclabPanel.OnOpen();
	}

	internal void OpenHeroSelect()
	{
		DFLobbyMaster lobby = this;
		lobby.StartHeroSelectRoutine();
	}

	internal void OnSpecialBattleAssetsLoaded(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		specialBattlePanel.Hide();
	}

	internal void OpenHeroSelect2()
	{
		DFLobbyMaster lobby = this;
		lobby.StartHeroSelectRoutine();
	}

	internal void OnSpecialBattleAssetsLoaded2(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		specialBattlePanel.Hide();
	}

	internal void OpenHeroSelect3()
	{
		DFLobbyMaster lobby = this;
		lobby.StartHeroSelectRoutine();
	}

	internal void OnSpecialBattleAssetsLoaded3(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		specialBattlePanel.Hide();
	}

	internal void CloseFriends()
	{
		DFLobbyMaster lobby = this;
		lobby.CloseFriendsPanel();
	}

	internal void OnFriendsAssetsLoaded(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		friendsPanel.__neda563dc67296b3286dea99a();
	}

	internal void OpenInventory()
	{
		DFLobbyMaster lobby = this;
		lobby.StartInventoryRoutine();
	}

	internal void OnStoreAssetsLoaded(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		storePanel.UpdateVisuals();
	}

	internal void CloseTeamHeroes()
	{
		DFLobbyMaster lobby = this;
		lobby.HideTeamHeroes();
	}

	internal void OnTeamHeroesAssetsLoaded(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		teamHeroesPanel.ApplyTabState(null);
	}

	internal void RefreshDungeon()
	{
		DFLobbyMaster lobby = this;
		lobby.StartDungeonRefresh();
	}

	internal void OnGuildAssetsLoaded(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		guildPanel.Close();
	}

	internal void OpenHeroSelect4()
	{
		DFLobbyMaster lobby = this;
		lobby.StartHeroSelectRoutine();
	}

	internal void OnSpecialBattleAssetsLoaded4(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		specialBattlePanel.Hide();
	}

	internal void OpenStepFour()
	{
		DFLobbyMaster lobby = this;
		lobby.StartLobbyStepFour();
	}

	/// <summary>
	/// With an empty body, using this as an assets callback makes that step do nothing.
	/// </summary>
	internal void OnAssetsLoadedEmpty(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
	}

	internal void OpenStepFour2()
	{
		DFLobbyMaster lobby = this;
		lobby.StartLobbyStepFour();
	}

	internal void OnAssetsLoadedEmpty2(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
	}

	internal void OpenStepFour3()
	{
		DFLobbyMaster lobby = this;
		lobby.StartLobbyStepFour();
	}

	internal void OnAssetsLoadedEmpty3(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
	}

	internal void OpenStepSix()
	{
		DFLobbyMaster lobby = this;
		lobby.StartLobbyStepSix();
	}

	internal void OnGuildBattleAssetsLoaded(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		guildBattlePanel.Open();
	}

	internal void OpenDungeonRoutine()
	{
		DFLobbyMaster lobby = this;
		lobby.StartDungeonRoutine();
	}

	internal void OnAssetsLoadedEmpty4(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
	}

	internal void OpenStatus()
	{
		DFLobbyMaster lobby = this;
		lobby.StartStatusRefresh();
	}

	internal void OnAssetsLoadedEmpty5(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
	}

	/// <summary>
	/// Show and hide pairs combine a panel call with chattingPanel visibility. Each method reads
	/// its own loaded flag for that visibility.
	/// </summary>
	internal void ShowGuildRoutineA()
	{
		guildPanel.OnShow();
		chattingPanel.SetVisible(EmbeddedResourceLoader.bxn(130256) != 0);
	}

	internal void HideGuildRoutineA()
	{
		guildPanel.OnHide();
		chattingPanel.SetVisible(EmbeddedResourceLoader.bxn(130260) != 0);
	}

	internal void ShowChampionRoutineA()
	{
		championRoadPanel.__n429656d3ef216beed8389f42();
		chattingPanel.SetVisible(EmbeddedResourceLoader.bxn(130264) != 0);
	}

	internal void HideChampionRoutineA()
	{
		championRoadPanel.__nf54b6bd467e5893e66a69e5e();
		chattingPanel.SetVisible(EmbeddedResourceLoader.bxn(130268) != 0);
	}

	internal void ShowOverlayNotice()
	{
		DFOverlay.GetInstance().ShowResourceMessage(SecondaryResourceLoader.bxs(162836));
	}

	internal void OpenSquad()
	{
		DFLobbyMaster lobby = this;
		lobby.StartSquadRoutine();
	}

	internal void ShowOverlayDetail()
	{
		DFOverlay.GetInstance().ShowResourceMessage(SecondaryResourceLoader.bxs(13241));
	}

	internal void OpenIntro()
	{
		DFLobbyMaster lobby = this;
		lobby.ShowIntro();
	}

	/// <summary>
	/// The only handler here that passes the loaded collections and animations on, in this case to
	/// statusPanel.
	/// </summary>
	internal void RefreshStatusPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		statusPanel.OnAssetsLoaded(collections, animations);
	}

	internal void OpenIntro2()
	{
		DFLobbyMaster lobby = this;
		lobby.ShowIntro();
	}

	/// <summary>
	/// These five entry points are interchangeable: each passes its back and assets callbacks to
	/// PushCallback unchanged.
	/// </summary>
	public virtual void PushPanel(Boo.Lang.ICallable onBack, Boo.Lang.ICallable onAssets) { PushCallback(onBack, onAssets); }
	public virtual void LoadPanelAssets(Boo.Lang.ICallable onBack, Boo.Lang.ICallable onAssets) { PushCallback(onBack, onAssets); }
	public virtual void LoadSprites(Boo.Lang.ICallable onBack, Boo.Lang.ICallable onAssets) { PushCallback(onBack, onAssets); }
	public virtual void LoadPartyAssets(Boo.Lang.ICallable onBack, Boo.Lang.ICallable onAssets) { PushCallback(onBack, onAssets); }
	public virtual void PushBackHandler(Boo.Lang.ICallable onBack, Boo.Lang.ICallable onAssets) { PushCallback(onBack, onAssets); }

	/// <summary>
	/// Short-named forwarders to the descriptive methods above; they add no logic of their own.
	/// </summary>
	internal void khf() { OpenTeamHeroes(); }
	internal void khg() { OpenReconnect(); }
	internal void khh() { OpenFirstPanel(); }
	internal void khi() { OpenSecondPanel(); }
	internal void khj() { OpenThirdPanel(); }
	internal void StartRewardRoutine2() { OpenSquad(); }
	internal void ShowGuildReward() { RequestTimedStatus(); }
	public virtual void OpenVipPanel() { __n6bd92ceb13f2f8646af0b964(); }

	/// <summary>
	/// Registers RefreshDungeonData as the back callback and ShowStorePanel as the assets callback,
	/// then opens the store on the given tab. The panel openers above and
	/// __n0a958ab6cf3ee6df451fd2db route here.
	/// </summary>
	public virtual void __n9b72cde5046c103643401df8(string tab)
	{
		PushCallback(new CompilerGenerated.VoidCallback(RefreshDungeonData), new CompilerGenerated.AssetsLoadedCallable(ShowStorePanel));
		storePanel.Show(tab);
	}

	/// <summary>
	/// Registers the dungeon panel callbacks, shows the world map, and passes the map
	/// ShowChapterDungeon together with a value read from the map itself.
	/// </summary>
	public virtual void __n926b874b23287bf3dd1d8c10()
	{
		PushCallback(new CompilerGenerated.VoidCallback(OpenDungeonPanel), new CompilerGenerated.AssetsLoadedCallable(RefreshDungeonPanel));
		game.GetWorldMap().SetVisible(true);
		game.GetWorldMap().__nc04b5bb1a5b2eb3e9cd48054(new CompilerGenerated.ChapterCallback(ShowChapterDungeon), game.GetWorldMap().__n3deb0e33e8e4040a4da06320());
	}

	internal void kgz()
	{
		__n69987d9dbeb0371cd9e95af4();
	}

	/// <summary>
	/// Sends a lookup for a loaded key, with HandleLeaderboardRequest receiving the answer. Loading
	/// stays shown until that handler hides it.
	/// </summary>
	public virtual void RequestRankings()
	{
		DFOverlay.GetInstance().ShowLoading();
		Coroutine request = DFNetwork.GetInstance().RequestLookupCoroutine(SecondaryResourceLoader.bxs(158947), DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(HandleLeaderboardRequest));
	}

	/// <summary>
	/// Each opener pushes its back and assets callbacks before changing the panel, so callbackStack
	/// already holds the way back by the time the panel appears.
	/// </summary>
	public virtual void OpenGuildRanking()
	{
		PushCallback(new CompilerGenerated.VoidCallback(OpenStepSix), new CompilerGenerated.AssetsLoadedCallable(OnGuildBattleAssetsLoaded));
		guildBattlePanel.Open();
	}

	public virtual void OpenFriendsPanel()
	{
		PushCallback(new CompilerGenerated.VoidCallback(LoadStoreUI), new CompilerGenerated.AssetsLoadedCallable(ShowFriendsPanel));
		friendsPanel.SetVisible(true);
		friendsPanel.OnPanelOpen();
	}

	/// <summary>
	/// Only hides the panel; it pushes and pops nothing on the callback stack.
	/// </summary>
	public virtual void CloseFriendsPanel()
	{
		friendsPanel.SetVisible(false);
	}

	public virtual void OpenSettingsPanel()
	{
		PushCallback(new CompilerGenerated.VoidCallback(LoadMagiclabData), new CompilerGenerated.AssetsLoadedCallable(ShowSettingsPanel));
		settingsPanel.SetVisible(true);
		settingsPanel.OnAssetsLoaded();
	}

	public virtual void CloseSettingsPanel()
	{
		settingsPanel.HidePanel();
	}

	public virtual void OpenMailPanel()
	{
		PushCallback(new CompilerGenerated.VoidCallback(LoadFriendsData), new CompilerGenerated.AssetsLoadedCallable(ShowMailPanel));
		mailPanel.RefreshAndRequest();
	}

	public virtual void CloseMailPanel()
	{
		mailPanel.HidePanel();
	}

	/// <summary>
	/// Uses the panel's own ApplyVisibility as the back callback and passes null as the assets
	/// callback.
	/// </summary>
	public virtual void OpenEquipView()
	{
		PushCallback(new CompilerGenerated.VoidCallback(costumeBannerPanel.ApplyVisibility), null);
		costumeBannerPanel.SetVisible(true);
		costumeBannerPanel.LoadBanners();
	}

	public virtual void ShowAccountDetails()
	{
		PushCallback(new CompilerGenerated.VoidCallback(LoadSpecialEventData), new CompilerGenerated.AssetsLoadedCallable(ShowAccountStatsPanel));
		accountStatsPanel.Refresh();
	}

	/// <summary>
	/// Refreshes the account stats panel before showing it, so it never appears with old values.
	/// </summary>
	public virtual void ShowInventory()
	{
		PushCallback(new CompilerGenerated.VoidCallback(LoadStoreView), new CompilerGenerated.AssetsLoadedCallable(RefreshAccountStatsPanel));
		accountStatsPanel.Refresh();
		accountStatsPanel.SetVisible(true);
	}

	public virtual void ShowHeroList() { OpenTeamHeroes(); }

	/// <summary>
	/// Hero entry points all reduce to OpenStatusPanel or OpenSoulPanel, and the close and reset
	/// variants below all call ShowIntro.
	/// </summary>
	public virtual void ShowHeroDetails(TutorialStep hero) { OpenStatusPanel(hero); }
	public virtual void ShowProgressHero(TutorialStep hero) { OpenStatusPanel(hero); }
	public virtual void ShowReserveHero(TutorialStep hero) { OpenSoulPanel(hero); }
	public virtual void ShowHeroInfo(TutorialStep hero) { OpenStatusPanel(hero); }
	internal void CloseStatusPanel() { ShowIntro(); }
	internal void CloseSoulPanel() { ShowIntro(); }
	internal void ShowStatusAndTeam() { ShowIntro(); }
	internal void ShowStatusReset() { ShowIntro(); }
	internal void ShowGuildBattleReset() { ShowIntro(); }

	/// <summary>
	/// Rebuilds the entry list and refreshes the lobby before opening the first step, so the status
	/// panel sees the updated entries. A null or empty array only rebuilds and refreshes.
	/// </summary>
	public virtual void ShowSteps(TutorialStep[] steps)
	{
		RebuildEntryList();
		RefreshLobby();
		if (steps != null && steps.Length > 0) OpenStatusPanel(steps[0]);
	}

	public virtual void __n39683ac8c67cfb38c4500bd2(TutorialStep[] steps) { ShowSteps(steps); }

	/// <summary>
	/// Closes the overlay message and hides the roulette, then rebuilds the entry list and
	/// refreshes the lobby.
	/// </summary>
	public virtual void __n39683ac8c67cfb38c4500bd2(int[] removedIndices)
	{
		DFOverlay.GetInstance().CloseMessage();
		roulette.SetVisible(false);
		RebuildEntryList();
		RefreshLobby();
	}

	/// <summary>
	/// Deletes the overlay before showing the roulette so the spin is not covered. friends,
	/// friendCount and result go straight to StartSpin.
	/// </summary>
	public virtual void ShowFriendRewards(Dictionary<string, object>[] friends, int friendCount, Dictionary<string, object> result)
	{
		DFOverlay.GetInstance().DeleteOverlay();
		roulette.SetVisible(true);
		roulette.StartSpin(friends, friendCount, result);
	}

	/// <summary>
	/// Wraps each chest id in its own one-entry dictionary under a loaded key, keeping the order.
	/// Ids {4, 7} give two dictionaries holding 4 and 7, shown as one reward list. A null array
	/// shows nothing; an empty one shows an empty list.
	/// </summary>
	public virtual void popupChest(int[] chestIds)
	{
		if (chestIds == null) return;
		Dictionary<string, object>[] rewards = new Dictionary<string, object>[chestIds.Length];
		for (int i = 0; i < chestIds.Length; i++)
		{
			rewards[i] = new Dictionary<string, object>();
			rewards[i][SecondaryResourceLoader.bxs(109139)] = chestIds[i];
		}
		DFOverlay.GetInstance().ShowRewardList(SecondaryResourceLoader.bxs(109138), rewards, null);
	}

	public virtual void NpcHeartReward() { __n1fb3b094d8104b358a60785f(); }
	public virtual void NpcTrustReward() { RequestTimedStatus(); }

	public virtual void SetLoading(bool loading)
	{
		if (loading) DFOverlay.GetInstance().ShowLoading();
		else DFOverlay.GetInstance().HideLoading();
	}

	/// <summary>
	/// Maps the flag onto the scroll area's swipe enable and disable calls.
	/// </summary>
	public virtual void SetInputEnabled(bool enabled)
	{
		if (enabled) scrollArea.EnableSwipe();
		else scrollArea.DisableSwipe();
	}

	public virtual void ShowMenuButton(bool visible) { buttonPool.SetVisible(visible); }

	/// <summary>
	/// The text is energy, then a loaded separator, then the maximum. The countdown is visible only
	/// while energy is below the maximum: 3 of 5 shows it, while 5 of 5, or energy above the
	/// maximum, hides it.
	/// </summary>
	public virtual void UpdateStaminaIcon()
	{
		int maxEnergy = PlayerProgress.GetInstance().GetMaxEnergy();
		int energy = PlayerProgress.GetInstance().GetEnergy();
		progressText.SetText(energy + SecondaryResourceLoader.GetString(930) + maxEnergy);
		countdownTimer.SetVisible(energy < maxEnergy);
	}

	/// <summary>
	/// Any non-null title counts as blocking, including an empty one, whereas EnterLobbyFlow only
	/// diverts on a non-empty title.
	/// </summary>
	public virtual bool IsTutorialBlocking() { return DFUITutorial.GetInstance().GetTitle() != null; }

	public virtual DFWorldMap GetMainScene() { return game.GetWorldMap(); }

	public virtual DFLobbyMaster GetQuestHost() { return this; }

	public virtual DFDungeonQuestPanel GetQuestPanel() { return game.GetDungeonQuestPanel(); }

	public virtual void startQuest(TutorialStep quest) { CheckPendingCallbacks(); }
	public virtual void openQuest(TutorialStep quest) { ShowQuestPanel(); }
	/// <summary>
	/// Refreshes the active quests before the lobby, so the lobby redraws with the new quest state.
	/// </summary>
	public virtual void startNextQuest(RewardRule quest)
	{
		questPanel.RefreshActiveQuests();
		RefreshLobby();
	}
	/// <summary>
	/// QuestClaimHandler keeps questId, so the reward dialog's callback can later call ClaimQuest
	/// with it.
	/// </summary>
	public virtual void getQuestFrom(string questId) { DFOverlay.GetInstance().ShowQuestReward(questId, new CompilerGenerated.VoidCallback(new QuestClaimHandler(questId, this).Claim)); }
	/// <summary>
	/// Closes the reward dialog, shows loading, and sends the quest id converted by
	/// DefaultOptions.ToInt. OnQuestClaimed receives the answer.
	/// </summary>
	private void ClaimQuest(string questId)
	{
		DFOverlay.GetInstance().CloseMessage();
		DFOverlay.GetInstance().ShowLoading();
		Coroutine request = DFNetwork.GetInstance().RequestPageSizeCoroutine(DefaultOptions.ToInt(questId), DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnQuestClaimed));
	}
	/// <summary>
	/// A truthy sender, per RuntimeServices.ToBool, or any status other than the loaded success
	/// code counts as failure: loading is hidden here and the resolved message is shown. On
	/// success, DictionaryBatchRoutine applies the response and hides loading itself, so loading
	/// stays up until that routine's first step.
	/// </summary>
	private void OnQuestClaimed(object sender, int status, Dictionary<string, object> response)
	{
		if (RuntimeServices.ToBool(sender) || status != EmbeddedResourceLoader.bxn(131260))
		{
			DFOverlay.GetInstance().HideLoading();
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(sender, response), new string[EmbeddedResourceLoader.bxn(131264)], null);
		}
		else StartCoroutine_Auto(DictionaryBatchRoutine(response));
	}
	/// <summary>
	/// Pushes only a back callback, with no assets callback, then opens the dungeon panel in the
	/// given mode.
	/// </summary>
	public virtual void openNavigationPane(string mode)
	{
		PushCallback(new CompilerGenerated.VoidCallback(OpenDungeonPanel), null);
		dungeonPanel.ShowStatus(mode);
	}

	/// <summary>
	/// Named aliases mapping onto the generic Dictionary and LobbyStep routines. Behavior lives in
	/// the target generator, so that is where changes belong.
	/// </summary>
	private IEnumerator PvpBattleRoutine(Dictionary<string, object> data) { return DictionarySaveRoutine(data); }
	private IEnumerator ItemUseRoutine(Dictionary<string, object> data) { return DictionaryUpdateRoutine(data); }
	private IEnumerator PurchaseRoutine(Dictionary<string, object> data) { return DictionaryRefreshRoutine(data); }
	private IEnumerator EventDataRoutine(Dictionary<string, object> data) { return DictionaryProcessRoutine(data); }
	private IEnumerator BattleRoutine(Dictionary<string, object> data) { return LobbyStepSevenRoutine(data); }
	private IEnumerator RewardRoutine(Dictionary<string, object> data) { return LobbyStepFourteenRoutine(data); }
	private void ApplyLobbyData(Dictionary<string, object> data) { StartLobbyLoad(data); }
	private IEnumerator StartupRoutine() { return BuildLobby(); }
	private void StartGuildRefresh() { StartLobbyStepTwo(); }
	private void StartPvpRefresh() { StartLobbyStepThirteen(); }
	private void StartMailRoutine() { StartLobbyStepFour(); }
	/// <summary>
	/// Closes the store synchronously: hides it, refreshes the lobby and relays out, with no
	/// coroutine or frame wait.
	/// </summary>
	private void StartInventoryRoutine()
	{
		storePanel.SetVisible(false);
		RefreshLobby();
		RefreshLayout(false);
	}
	private void StartTeamHeroesRoutine() { StartTeamRefresh(); }
	private void StartItemRoutine() { StartTeamRefresh(); }
	private void StartTimerRoutine() { StartStatusRefresh(); }
	private void StartBannerLoop() { StartLobbyStepEleven(); }
	private void StartCollectRoutine() { StartLobbyStepEleven(); }
	private void StartPackagesRefresh() { StartLobbyStepThirteen(); }
	private void StartEmptyPackagesRoutine() { StartLobbyStepThirteen(); }
	private void RefreshLeaderboard() { __n8553b42f632bfb7fa1f436ce(); }
	internal void RefreshPackagesPanel() { packagesPanel.SetPanelActive(); }

	/// <summary>
	/// Hides the soul detail panel before the refresh, so the lobby redraws without it.
	/// </summary>
	private void ReloadAll()
	{
		soulDetailPanel.Hide();
		RefreshLobby();
	}

	private IEnumerator RefreshLobbyRoutine(TutorialStep hero) { return HeroSelectCoroutine(hero); }
	private IEnumerator HandleMessageRoutine(TutorialStep hero) { return HeroMoveCoroutine(hero); }
	private void StartSyncRoutine(TutorialStep hero) { SelectHero(hero); }
	private void SelectPlayer(TutorialStep hero) { MoveHero(hero); }
	private void SelectStep(TutorialStep hero) { PlaceTokens(hero); }
	private void ExecuteNamedStep(string name, TutorialStep hero) { OpenStatusPanel(hero, name); }
	private void ProcessStep(TutorialStep hero) { OpenSoulPanel(hero); }

	/// <summary>
	/// Unity's implicit bool check skips null or destroyed objects, so either argument may be
	/// missing. The preview is shown in every case.
	/// </summary>
	private void OnSpawnedPanel(TutorialStep hero, GameObject panel, GameObject button)
	{
		if (panel) panel.SetActive(false);
		if (button) button.SetActive(false);
		ShowHeroPreview(hero);
	}

	/// <summary>
	/// Registers the preview close method as the back callback before showing the preview, so going
	/// back hides the preview and the lead character and relays out.
	/// </summary>
	public virtual void __n0bd232eeba591149df623af4(TutorialStep hero)
	{
		PushPanel(new CompilerGenerated.VoidCallback(__ne95c1453fdd9f6e5a90ab8c3), null);
		ShowHeroPreview(hero);
		previewPanel.ApplyPanelLayout();
		previewPanel.ShowPreview(hero);
	}
	public virtual void __nc00af464cb316e706c0f8f97(TutorialStep hero) { ShowHeroPreview(hero); }
	public virtual void __ne95c1453fdd9f6e5a90ab8c3()
	{
		previewPanel.SetVisible(false);
		SetLeadCharacterVisible(false);
		RefreshLayout(false);
	}
	public virtual void __nd7fc808ff16cc2c88d1d4116() { DFOverlay.GetInstance().CloseMessage(); roulette.SetVisible(false); RefreshLobby(); }
	/// <summary>
	/// The visibility of a named child of FilterButton follows hasUnread directly.
	/// </summary>
	public virtual void __n845865ec5b63c2631b312794(bool hasUnread) { FilterButton.FindChild(SecondaryResourceLoader.bxs(150203)).SetVisible(hasUnread); }
	public virtual void __n0a958ab6cf3ee6df451fd2db(string item, string key) { __n9b72cde5046c103643401df8(item); }
	public virtual IEnumerator __n6273ce2923ece709dc889c21(TutorialStep hero) { return PlaceTokensCoroutine(hero); }

	/// <summary>
	/// Pushes ReloadLobby as the back callback and ShowSoulDetailPanel as the assets callback
	/// before showing the soul.
	/// </summary>
	public virtual void __ne943419b8fb3d5804468fa99(StepTarget soul)
	{
		PushCallback(new CompilerGenerated.VoidCallback(ReloadLobby), new CompilerGenerated.AssetsLoadedCallable(ShowSoulDetailPanel));
		soulDetailPanel.Show(soul);
	}

	/// <summary>
	/// Returns a new enumerator over the given arguments, so the caller can start it as a coroutine
	/// or yield it from another routine.
	/// </summary>
	public virtual IEnumerator __nf18311a94c727d2335514851(TutorialStep first, TutorialStep second, bool party, bool instant, float duration)
	{
		return new FuseSequenceRoutine(first, second, party, instant, duration, this).GetEnumerator();
	}

	public virtual IEnumerator PlayRewardSequence(TutorialStep[] items, bool enabled, int sandboxId)
	{
		return new RewardSequenceRoutine(items, enabled, sandboxId, this).GetEnumerator();
	}

	/// <summary>
	/// Callback holder for the quest reward dialog. Its Claim method calls ClaimQuest on the
	/// captured lobby with the captured questId, so the dialog needs no argument of its own.
	/// </summary>
	[Serializable]
	internal sealed class QuestClaimHandler
	{
		internal string questId;
		internal DFLobbyMaster self_;

		public QuestClaimHandler(string questId, DFLobbyMaster self_)
		{
			this.questId = questId;
			this.self_ = self_;
		}

		public void Claim()
		{
			self_.ClaimQuest(questId);
		}
	}

	/// <summary>
	/// Coroutine started by StartLobbyLoad. The generator only stores its arguments, and each
	/// GetEnumerator creates a DictionaryLoadEnumerator with its own copy of them.
	/// </summary>
	[Serializable]
	internal sealed class DictionaryLoadGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Dictionary<string, object> data;
		internal DFLobbyMaster self_;

		public DictionaryLoadGenerator(Dictionary<string, object> data, DFLobbyMaster self_)
		{
			this.data = data;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new DictionaryLoadEnumerator(data, self_);
		}

		[Serializable]
		internal sealed class DictionaryLoadEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Dictionary<string, object> data;
			internal DFLobbyMaster self_;

			public DictionaryLoadEnumerator(Dictionary<string, object> data, DFLobbyMaster self_)
			{
				this.data = data;
				this.self_ = self_;
			}

			/// <summary>
			/// State machine shared by every generator in this file. _state 2 resumes after the
			/// first yield; 1 means finished, so MoveNext returns false; any other value starts
			/// from the top. Yield(2, null) pauses for one frame under Unity's coroutine runner,
			/// and YieldDefault(1) moves to the finished state.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Hides loading and pushes the PvP panel callbacks in the first frame. The data is
				// applied one frame later, after the pushed callbacks are in place.
				DFOverlay.GetInstance().HideLoading();
				self_.PushPanel(new CompilerGenerated.VoidCallback(self_.LoadEventMap), new CompilerGenerated.AssetsLoadedCallable(self_.ShowPvpPanel));
				return Yield(2, null);
			resume2:
				self_.pvpPanel.ApplyData(data);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Clears and hides the event map and hides the PvP panel, then refreshes the lobby on the next
	/// frame so the redraw happens after the panels are gone.
	/// </summary>
	[Serializable]
	internal sealed class LobbyRefreshRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LobbyRefreshRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyRefreshEnumerator(self_);
		}

		[Serializable]
		internal sealed class LobbyRefreshEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LobbyRefreshEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.eventMap.ClearPortrait();
				self_.eventMap.SetVisible(false);
				self_.pvpPanel.HidePanel();
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Run through PvpBattleRoutine. It hides loading and pushes LoadPvpData and ShowPackagesPanel,
	/// then shows packagesPanel with the data one frame later.
	/// </summary>
	[Serializable]
	internal sealed class DictionarySaveGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Dictionary<string, object> data;
		internal DFLobbyMaster self_;

		public DictionarySaveGenerator(Dictionary<string, object> data, DFLobbyMaster self_)
		{
			this.data = data;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new DictionarySaveEnumerator(data, self_);
		}

		[Serializable]
		internal sealed class DictionarySaveEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Dictionary<string, object> data;
			internal DFLobbyMaster self_;

			public DictionarySaveEnumerator(Dictionary<string, object> data, DFLobbyMaster self_)
			{
				this.data = data;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFOverlay.GetInstance().HideLoading();
				self_.PushPanel(new CompilerGenerated.VoidCallback(self_.LoadPvpData), new CompilerGenerated.AssetsLoadedCallable(self_.ShowPackagesPanel));
				return Yield(2, null);
			resume2:
				self_.packagesPanel.ShowPanel(data, false);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Drains the callback stack one entry per frame. While callbackStack is non-empty, each pass
	/// calls ProcessPendingCallbacks, waits a frame and resumes at the check. Once the stack is
	/// empty the layout is refreshed and the routine ends; with an empty stack this happens on the
	/// first call.
	/// </summary>
	[Serializable]
	internal sealed class StopGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public StopGenerator(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new StopEnumerator(self_);
		}

		[Serializable]
		internal sealed class StopEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public StopEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
			// The resume label sits before the check, which turns the body into a loop over
			// frames.
			resume2:
				if (self_.callbackStack.Count > 0)
				{
					self_.ProcessPendingCallbacks();
					return Yield(2, null);
				}
				self_.RefreshLayout(false);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Hides loading and refreshes the lobby and party info first, then shows the state changes a
	/// frame later, so the overlay appears over an already updated lobby.
	/// </summary>
	[Serializable]
	internal sealed class DictionaryUpdateGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Dictionary<string, object> data;
		internal DFLobbyMaster self_;

		public DictionaryUpdateGenerator(Dictionary<string, object> data, DFLobbyMaster self_)
		{
			this.data = data;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new DictionaryUpdateEnumerator(data, self_);
		}

		[Serializable]
		internal sealed class DictionaryUpdateEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Dictionary<string, object> data;
			internal DFLobbyMaster self_;

			public DictionaryUpdateEnumerator(Dictionary<string, object> data, DFLobbyMaster self_)
			{
				this.data = data;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFOverlay.GetInstance().HideLoading();
				self_.RefreshLobby();
				self_.accountBar.RefreshPartyInfo();
				return Yield(2, null);
			resume2:
				DFOverlay.GetInstance().ShowStateChanges(data, SecondaryResourceLoader.bxs(109138), null);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Hides the PvP panel and shows SessionToggle, then refreshes a frame later: the same steps as
	/// LobbyStepThreeGenerator.
	/// </summary>
	[Serializable]
	internal sealed class FriendsRefreshRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public FriendsRefreshRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new FriendsRefreshEnumerator(self_);
		}

		[Serializable]
		internal sealed class FriendsRefreshEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public FriendsRefreshEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.pvpPanel.HidePanel();
				self_.SessionToggle.SetVisible(true);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Pushes the guild callbacks and moves chat to the top first. The guild data is applied a
	/// frame later, and only then is loading hidden.
	/// </summary>
	[Serializable]
	internal sealed class DictionaryRefreshGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Dictionary<string, object> data;
		internal DFLobbyMaster self_;

		public DictionaryRefreshGenerator(Dictionary<string, object> data, DFLobbyMaster self_)
		{
			this.data = data;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new DictionaryRefreshEnumerator(data, self_);
		}

		[Serializable]
		internal sealed class DictionaryRefreshEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Dictionary<string, object> data;
			internal DFLobbyMaster self_;

			public DictionaryRefreshEnumerator(Dictionary<string, object> data, DFLobbyMaster self_)
			{
				this.data = data;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.PushPanel(new CompilerGenerated.VoidCallback(self_.LoadGuildPanel), new CompilerGenerated.AssetsLoadedCallable(self_.RefreshGuildPanel));
				self_.ArrangeChattingPanelTop();
				return Yield(2, null);
			resume2:
				self_.guildPanel.ApplyGuildData(data);
				DFOverlay.GetInstance().HideLoading();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Waits one frame before doing anything, then refreshes the lobby and party info.
	/// </summary>
	[Serializable]
	internal sealed class ChampionRefreshRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public ChampionRefreshRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new ChampionRefreshEnumerator(self_);
		}

		[Serializable]
		internal sealed class ChampionRefreshEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public ChampionRefreshEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				self_.accountBar.RefreshPartyInfo();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Applies a non-null response to PlayerProgress and hides loading, then refreshes a frame
	/// later so the lobby reads the applied state. A null response skips ApplyResponse but still
	/// hides loading and refreshes.
	/// </summary>
	[Serializable]
	internal sealed class DictionaryBatchGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Dictionary<string, object> data;
		internal DFLobbyMaster self_;

		public DictionaryBatchGenerator(Dictionary<string, object> data, DFLobbyMaster self_)
		{
			this.data = data;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new DictionaryBatchEnumerator(data, self_);
		}

		[Serializable]
		internal sealed class DictionaryBatchEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Dictionary<string, object> data;
			internal DFLobbyMaster self_;

			public DictionaryBatchEnumerator(Dictionary<string, object> data, DFLobbyMaster self_)
			{
				this.data = data;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				if (data != null) PlayerProgress.GetInstance().ApplyResponse(data);
				DFOverlay.GetInstance().HideLoading();
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Applies the data, hides loading, pushes the event map callbacks and rebuilds the map. The
	/// rebuilt map is shown a frame later.
	/// </summary>
	[Serializable]
	internal sealed class DictionaryProcessGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Dictionary<string, object> data;
		internal DFLobbyMaster self_;

		public DictionaryProcessGenerator(Dictionary<string, object> data, DFLobbyMaster self_)
		{
			this.data = data;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new DictionaryProcessEnumerator(data, self_);
		}

		[Serializable]
		internal sealed class DictionaryProcessEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Dictionary<string, object> data;
			internal DFLobbyMaster self_;

			public DictionaryProcessEnumerator(Dictionary<string, object> data, DFLobbyMaster self_)
			{
				this.data = data;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				if (data != null) PlayerProgress.GetInstance().ApplyResponse(data);
				DFOverlay.GetInstance().HideLoading();
				self_.PushPanel(new CompilerGenerated.VoidCallback(self_.LoadEventMap), new CompilerGenerated.AssetsLoadedCallable(self_.ShowEventMap));
				self_.eventMap.RebuildMap();
				return Yield(2, null);
			resume2:
				self_.eventMap.ShowMap();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Closes the guild panel and moves chat to the left, then relays out a frame later.
	/// </summary>
	[Serializable]
	internal sealed class DungeonRefreshRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public DungeonRefreshRoutine(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new DungeonRefreshEnumerator(self_);
		}

		[Serializable]
		internal sealed class DungeonRefreshEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public DungeonRefreshEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.guildPanel.Close();
				self_.ArrangeChattingPanelLeft();
				return Yield(2, null);
			resume2:
				self_.RefreshLayout(false);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Runs HideGuildRoutineA, which hides the guild and sets chat visibility, and then hides the
	/// guild panel, with the lobby refresh one frame later.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepTwoGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LobbyStepTwoGenerator(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepTwoEnumerator(self_);
		}

		[Serializable]
		internal sealed class LobbyStepTwoEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LobbyStepTwoEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.HideGuildRoutineA();
				self_.guildPanel.SetVisible(false);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Hides the PvP panel and shows SessionToggle, then refreshes a frame later.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepThreeGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LobbyStepThreeGenerator(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepThreeEnumerator(self_);
		}

		[Serializable]
		internal sealed class LobbyStepThreeEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LobbyStepThreeEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.pvpPanel.HidePanel();
				self_.SessionToggle.SetVisible(true);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Hides the magiclab and mail panels, then refreshes the lobby and layout a frame later.
	/// StartMailRoutine and all the OpenStepFour variants start this routine.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepFourGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LobbyStepFourGenerator(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepFourEnumerator(self_);
		}

		[Serializable]
		internal sealed class LobbyStepFourEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LobbyStepFourEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.magiclabPanel.SetVisible(false);
				self_.mailPanel.HidePanel();
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				self_.RefreshLayout(false);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Hides the leaderboard and refreshes a frame later. Started by __n8553b42f632bfb7fa1f436ce
	/// and by RefreshLeaderboard.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepFiveGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LobbyStepFiveGenerator(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepFiveEnumerator(self_);
		}

		[Serializable]
		internal sealed class LobbyStepFiveEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LobbyStepFiveEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.leaderboardPanel.SetVisible(false);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Closes the guild battle panel, then refreshes the lobby and layout a frame later.
	/// OpenGuildRanking pushes OpenStepSix as the back callback, which leads here.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepSixGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LobbyStepSixGenerator(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepSixEnumerator(self_);
		}

		[Serializable]
		internal sealed class LobbyStepSixEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LobbyStepSixEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.guildBattlePanel.Close();
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				self_.RefreshLayout(false);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Run through BattleRoutine. It hides loading, applies non-null data, pushes the champion road
	/// panel's own method as the back callback with no assets callback, and shows and fills that
	/// panel with the same data, which may be null. The lobby refresh follows a frame later.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepSevenGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Dictionary<string, object> data;
		internal DFLobbyMaster self_;

		public LobbyStepSevenGenerator(Dictionary<string, object> data, DFLobbyMaster self_)
		{
			this.data = data;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepSevenEnumerator(data, self_);
		}

		[Serializable]
		internal sealed class LobbyStepSevenEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Dictionary<string, object> data;
			internal DFLobbyMaster self_;

			public LobbyStepSevenEnumerator(Dictionary<string, object> data, DFLobbyMaster self_)
			{
				this.data = data;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFOverlay.GetInstance().HideLoading();
				if (data != null) PlayerProgress.GetInstance().ApplyResponse(data);
				self_.PushPanel(new CompilerGenerated.VoidCallback(self_.championRoadPanel.__naebd54197f941f2940dc67e5), null);
				self_.championRoadPanel.SetVisible(true);
				self_.championRoadPanel.__na81af496817fc09139a62d0a(data);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Hides the team heroes panel, then refreshes the lobby and layout a frame later. Started by
	/// StartTeamRefresh, StartTeamHeroesRoutine and StartItemRoutine.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepEightGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LobbyStepEightGenerator(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepEightEnumerator(self_);
		}

		[Serializable]
		internal sealed class LobbyStepEightEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LobbyStepEightEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.teamHeroesPanel.SetVisible(false);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				self_.RefreshLayout(false);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Hides the status panel, then refreshes the lobby and layout a frame later. Started by
	/// StartStatusRefresh, StartTimerRoutine and OpenStatus.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepNineGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LobbyStepNineGenerator(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepNineEnumerator(self_);
		}

		[Serializable]
		internal sealed class LobbyStepNineEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LobbyStepNineEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.statusPanel.SetVisible(false);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				self_.RefreshLayout(false);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Hides the quest panel, then refreshes the lobby a frame later. Started by
	/// __n119ff5c74427f49a44cb3fac.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepTenGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LobbyStepTenGenerator(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepTenEnumerator(self_);
		}

		[Serializable]
		internal sealed class LobbyStepTenEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LobbyStepTenEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.questPanel.SetVisible(false);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Hides the account stats panel, then refreshes a frame later. Started by StartBannerLoop and
	/// StartCollectRoutine.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepElevenGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LobbyStepElevenGenerator(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepElevenEnumerator(self_);
		}

		[Serializable]
		internal sealed class LobbyStepElevenEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LobbyStepElevenEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.accountStatsPanel.SetVisible(false);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Calls ProcessPendingCallbacks exactly once, unlike StopGenerator, which repeats it until the
	/// stack is empty. The refresh follows one frame later.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepTwelveGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LobbyStepTwelveGenerator(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepTwelveEnumerator(self_);
		}

		[Serializable]
		internal sealed class LobbyStepTwelveEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LobbyStepTwelveEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.ProcessPendingCallbacks();
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Hides the packages panel, then refreshes a frame later. Started by StartPvpRefresh,
	/// StartPackagesRefresh and StartEmptyPackagesRoutine.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepThirteenGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal DFLobbyMaster self_;

		public LobbyStepThirteenGenerator(DFLobbyMaster self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepThirteenEnumerator(self_);
		}

		[Serializable]
		internal sealed class LobbyStepThirteenEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal DFLobbyMaster self_;

			public LobbyStepThirteenEnumerator(DFLobbyMaster self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				self_.packagesPanel.SetVisible(false);
				return Yield(2, null);
			resume2:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Run through RewardRoutine. On the first call it hides loading, applies non-null data,
	/// refreshes the lobby and shows the state changes. It then waits while the overlay still has
	/// steps and refreshes once more when they are gone.
	/// </summary>
	[Serializable]
	internal sealed class LobbyStepFourteenGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Dictionary<string, object> data;
		internal DFLobbyMaster self_;

		public LobbyStepFourteenGenerator(Dictionary<string, object> data, DFLobbyMaster self_)
		{
			this.data = data;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new LobbyStepFourteenEnumerator(data, self_);
		}

		[Serializable]
		internal sealed class LobbyStepFourteenEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Dictionary<string, object> data;
			internal DFLobbyMaster self_;

			public LobbyStepFourteenEnumerator(Dictionary<string, object> data, DFLobbyMaster self_)
			{
				this.data = data;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFOverlay.GetInstance().HideLoading();
				if (data != null) PlayerProgress.GetInstance().ApplyResponse(data);
				self_.RefreshLobby();
				DFOverlay.GetInstance().ShowStateChanges(data, SecondaryResourceLoader.bxs(109138), null);
			// Polls DFOverlay.HasSteps once per frame. The first call falls straight into this
			// check, so with no pending steps the routine finishes in the same frame as its setup.
			resume2:
				if (DFOverlay.GetInstance().HasSteps()) return Yield(2, null);
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Fusion presentation. It sets the lead character from the first step, optionally pauses,
	/// plays fireworks, updates the status and fusion panels, and refreshes the lobby one frame
	/// later.
	/// </summary>
	[Serializable]
	internal sealed class FuseSequenceRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal TutorialStep first;
		internal TutorialStep second;
		internal bool party;
		internal bool instant;
		internal float duration;
		internal DFLobbyMaster self_;

		public FuseSequenceRoutine(TutorialStep first, TutorialStep second, bool party, bool instant, float duration, DFLobbyMaster self_)
		{
			this.first = first;
			this.second = second;
			this.party = party;
			this.instant = instant;
			this.duration = duration;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new FuseSequenceEnumerator(first, second, party, instant, duration, self_);
		}

		[Serializable]
		internal sealed class FuseSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal TutorialStep first;
			internal TutorialStep second;
			internal bool party;
			internal bool instant;
			internal float duration;
			internal DFLobbyMaster self_;

			public FuseSequenceEnumerator(TutorialStep first, TutorialStep second, bool party, bool instant, float duration, DFLobbyMaster self_)
			{
				this.first = first;
				this.second = second;
				this.party = party;
				this.instant = instant;
				this.duration = duration;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				DFOverlay.GetInstance().HideLoading();
				self_.SetLeadCharacter(first.GetSpriteName());
				// With instant set, the wait is skipped and execution falls through to resume2 in
				// the same call. Otherwise it pauses for duration seconds, so 1.5 gives a 1.5 s
				// pause before the fireworks.
				if (!instant) return Yield(2, new WaitForSeconds(duration));
			resume2:
				DFOverlay.GetInstance().PlayFireworks();
				self_.statusPanel.SetParty(first);
				self_.statusPanel.ShowPartyView(SecondaryResourceLoader.bxs(110686));
				// The party flag picks the Refresh overload: with a party the loaded argument is
				// passed, and without one the parameterless Refresh runs.
				if (party) self_.fusionPanel.Refresh(SecondaryResourceLoader.bxs(110686));
				else self_.fusionPanel.Refresh();
				return Yield(3, null);
			resume3:
				self_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Shows each rewarded step in turn as the lead character with fireworks, half a second apart.
	/// Afterwards it refreshes the lobby and opens one step's status panel.
	/// </summary>
	[Serializable]
	internal sealed class RewardSequenceRoutine : Boo.Lang.GenericGenerator<object>
	{
		internal TutorialStep[] items;
		internal bool enabled;
		internal int sandboxId;
		internal DFLobbyMaster self_;

		public RewardSequenceRoutine(TutorialStep[] items, bool enabled, int sandboxId, DFLobbyMaster self_)
		{
			this.items = items;
			this.enabled = enabled;
			this.sandboxId = sandboxId;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new RewardSequenceEnumerator(items, enabled, sandboxId, self_);
		}

		[Serializable]
		internal sealed class RewardSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal TutorialStep[] items;
			internal bool enabled;
			internal int sandboxId;
			internal DFLobbyMaster self_;
			/// <summary>
			/// Cursor into items that survives between MoveNext calls. It is reset to 0 on the
			/// first call.
			/// </summary>
			internal int index;

			public RewardSequenceEnumerator(TutorialStep[] items, bool enabled, int sandboxId, DFLobbyMaster self_)
			{
				this.items = items;
				this.enabled = enabled;
				this.sandboxId = sandboxId;
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFOverlay.GetInstance().HideLoading();
				index = 0;
			// Loops over frames: each item sets the lead character and its visibility, plays
			// fireworks and waits 0.5 s. With 4 items the sequence lasts 2 s. A null items array
			// skips straight to the refresh.
			resume2:
				if (items != null && index < items.Length)
				{
					self_.SetLeadCharacter(items[index].GetSpriteName());
					self_.SetLeadCharacterVisible(enabled);
					DFOverlay.GetInstance().PlayFireworks();
					index += 1;
					return Yield(2, new WaitForSeconds(0.5f));
				}
				self_.RefreshLobby();
				// A sandboxId within [0, items.Length) opens that item's status panel. Any other
				// value, such as -1 or 5 with 3 items, falls back to ShowSteps, which opens
				// items[0]. An empty array only refreshes.
				if (items != null && sandboxId >= 0 && sandboxId < items.Length) self_.OpenStatusPanel(items[sandboxId]);
				else if (items != null && items.Length > 0) self_.ShowSteps(items);
				return YieldDefault(1);
			}
		}
	}
}
