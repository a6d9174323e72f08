using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Core;
using UnityEngine;

public partial class DFLobbyMaster : JObject
{
	private void RefreshLobbyButtons()
	{
		DFLobbyMaster lobby = this;
		ButtonBinding binding = new ButtonBinding();
		try
		{
			List<string> eventKeys = DataManager.fej().__nd841846d6188b78e06fc16db();
			List<DateTime> startTimes = DataManager.fej().__n4d0ee73ed74e8041e76e8998();
			List<DateTime> endTimes = DataManager.fej().__n0b427acd4088d248408e38b3();
			List<float> rates = DataManager.fej().__n835870d4c625c7e60f9122c4();
			List<int> counts = DataManager.fej().__n356b8eaab7a7e25e347266a8();
			Dictionary<string, object> dictionary = DataManager.fej().__ne6fd3b06d787225ef75293ac();
			Dictionary<string, object> eventConfigs = dictionary[SecondaryResourceLoader.bxs(163180)] as Dictionary<string, object>;
			bool showEvents = (byte)EmbeddedResourceLoader.bxn(129992) != 0;
			if (RuntimeServices.EqualityOperator(eventKeys, null) || RuntimeServices.EqualityOperator(startTimes, null) || RuntimeServices.EqualityOperator(endTimes, null))
			{
				showEvents = (byte)EmbeddedResourceLoader.bxn(129996) != 0;
			}
			if (eventKeys != null && startTimes != null && endTimes != null && (eventKeys.Count != startTimes.Count || startTimes.Count != endTimes.Count))
			{
				showEvents = (byte)EmbeddedResourceLoader.bxn(130000) != 0;
			}
			int slot = EmbeddedResourceLoader.bxn(130004);
			int index = EmbeddedResourceLoader.bxn(130008);
			while (index < EmbeddedResourceLoader.bxn(130020))
			{
				buttonPool.FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(163203), index.ToString())).SetVisible(EmbeddedResourceLoader.bxn(130012) != 0);
				index += EmbeddedResourceLoader.bxn(130016);
			}
			if (showEvents)
			{
				for (index = EmbeddedResourceLoader.bxn(130024); index < eventKeys.Count; index += EmbeddedResourceLoader.bxn(130084))
				{
					if (!(DateTime.Now < startTimes[index]) && !(DateTime.Now > endTimes[index]))
					{
						string key = eventKeys[index];
						if (eventConfigs.ContainsKey(key))
						{
							Dictionary<string, object> eventConfig = eventConfigs[key] as Dictionary<string, object>;
							binding.Button = (DFButton2)buttonPool.FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(163203), slot.ToString()));
							binding.Title = eventConfig[SecondaryResourceLoader.bxs(163224)] as string;
							if (!string.IsNullOrEmpty(binding.Title))
							{
								List<string> list = new List<string>();
								list.Add(binding.Title);
								binding.Button.SetVisible(EmbeddedResourceLoader.bxn(130028) != 0);
								binding.Button.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(130032), EmbeddedResourceLoader.bxn(130036), EmbeddedResourceLoader.bxn(130040), EmbeddedResourceLoader.bxn(130044) + EmbeddedResourceLoader.bxn(130048) * slot));
								lobby.ApplyButtonImage(binding.Button, binding.Title);
								OnlineImageManager.GetInstance().LoadImages(list, new CompilerGenerated.VoidCallback(new ApplyRequestAction(this, binding).ApplyRequest));
							}
							string[] argKeys = null;
							binding.Options = null;
							binding.Subtitle = null;
							if (eventConfig.ContainsKey(SecondaryResourceLoader.bxs(163239)))
							{
								argKeys = eventConfig[SecondaryResourceLoader.bxs(163239)] as string[];
								if (argKeys.Length > EmbeddedResourceLoader.bxn(130052))
								{
									binding.Options = new string[argKeys.Length + EmbeddedResourceLoader.bxn(130056)];
									int argIndex = EmbeddedResourceLoader.bxn(130060);
									while (argIndex < argKeys.Length)
									{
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
			if (dictionary.ContainsKey(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(163285), Language.ServerName)))
			{
				Dictionary<string, object>[] banners = dictionary[RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(163285), Language.ServerName)] as Dictionary<string, object>[];
				index = EmbeddedResourceLoader.bxn(130088);
				while (index < banners.Length)
				{
					binding.Button = (DFButton2)buttonPool.FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(163203), slot.ToString()));
					Dictionary<string, object> banner = banners[index];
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
						slot += EmbeddedResourceLoader.bxn(130124);
					}
					index += EmbeddedResourceLoader.bxn(130128);
				}
			}
		}
		catch (Exception exception)
		{
			Debug.LogError(exception);
		}
	}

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

	private string GetLocalizedText(Dictionary<string, object> texts)
	{
		string text = LocaleSettings.ens().__nbeead77994cf573341ec17b5();
		return (!texts.ContainsKey(text)) ? (texts[SecondaryResourceLoader.bxs(1291)] as string) : (texts[text] as string);
	}

	private void ShowEventNotice(int noticeIndex)
	{
		List<string> list = DataManager.fej().__nd841846d6188b78e06fc16db();
		List<DateTime> list2 = DataManager.fej().__n4d0ee73ed74e8041e76e8998();
		List<DateTime> list3 = DataManager.fej().__n0b427acd4088d248408e38b3();
		List<float> list4 = DataManager.fej().__n835870d4c625c7e60f9122c4();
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
			if (num >= EmbeddedResourceLoader.bxn(130144))
			{
				break;
			}
			if (!(DateTime.Now < list2[i]) && !(DateTime.Now > list3[i]))
			{
				string text = null;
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

	private void EnterLobbyFlow()
	{
		DFLobbyMaster lobby = this;
		if (!PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(SecondaryResourceLoader.bxs(6495)))
		{
			DFOverlay.GetInstance().__n33c1ef6b6129222f73c678c8(SecondaryResourceLoader.bxs(6495));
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
			overlay.__nbfadf68eb6772162cf1b0bac(message, args, new CompilerGenerated.VoidCallback(ConnectServerSession), null);
			return;
		}
		DFOverlay.GetInstance().__n5eb9b5e2be2b1c1cc48830c4();
		Coroutine request = DFNetwork.GetInstance().RequestResetCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnLobbyDataReceived));
	}

	private void StartLobbyLoad(Dictionary<string, object> data)
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyLoadRoutine(data));
	}

	private IEnumerator LobbyLoadRoutine(Dictionary<string, object> data)
	{
		return new DictionaryLoadGenerator(data, this).GetEnumerator();
	}

	private void StartLobbyRefresh()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.LobbyRefreshRoutineStart());
	}

	private IEnumerator LobbyRefreshRoutineStart()
	{
		return new LobbyRefreshRoutine(this).GetEnumerator();
	}

	public virtual void __n6bd92ceb13f2f8646af0b964()
	{
		vipPanel.RefreshPanel(SecondaryResourceLoader.bxs(110686));
		__ncba92ea7a343d28b3b27c89c(new CompilerGenerated.VoidCallback(ShowVipPanel), new CompilerGenerated.AssetsLoadedCallable(RefreshVipPanel));
	}

	public virtual void __nbea0b72e71bfe7f15a88c253()
	{
		DFOverlay.GetInstance().__n5eb9b5e2be2b1c1cc48830c4();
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
		DFOverlay.GetInstance().__n5eb9b5e2be2b1c1cc48830c4();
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

	public virtual void __n31bf9e1978b6a90511a0b7c3()
	{
		if (!PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(SecondaryResourceLoader.bxs(19038)))
		{
			DFOverlay.GetInstance().__n33c1ef6b6129222f73c678c8(SecondaryResourceLoader.bxs(19038));
			return;
		}
		DFOverlay.GetInstance().__n5eb9b5e2be2b1c1cc48830c4();
		Coroutine request = DFNetwork.GetInstance().RequestUserStatusCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnPurchaseRequested));
	}

	private IEnumerator DictionaryRefreshRoutine(Dictionary<string, object> data)
	{
		return new DictionaryRefreshGenerator(data, this).GetEnumerator();
	}

	private void StartDungeonRefresh()
	{
		DFLobbyMaster lobby = this;
		Coroutine routine = StartCoroutine_Auto(lobby.DungeonRefreshRoutineStart());
	}

	private IEnumerator DungeonRefreshRoutineStart()
	{
		return new ChampionRefreshRoutine(this).GetEnumerator();
	}

	public virtual void __n0d95dedc99951bc847fe9999()
	{
		DFOverlay.GetInstance().__n5eb9b5e2be2b1c1cc48830c4();
		Coroutine request = DFNetwork.GetInstance().RequestLevelStatusCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnLobbyLoadResponse));
	}

	private IEnumerator DictionaryBatchRoutine(Dictionary<string, object> data)
	{
		return new DictionaryBatchGenerator(data, this).GetEnumerator();
	}

	public virtual void __n6e708a45221ae89ebdacccf4()
	{
		DFOverlay.GetInstance().__n5eb9b5e2be2b1c1cc48830c4();
		Coroutine request = DFNetwork.GetInstance().RequestLevelStatusCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnEventDataResponse));
	}

	private IEnumerator DictionaryProcessRoutine(Dictionary<string, object> data)
	{
		return new DictionaryProcessGenerator(data, this).GetEnumerator();
	}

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

	private void RequestTimedStatus()
	{
		DFOverlay.GetInstance().__n5eb9b5e2be2b1c1cc48830c4();
		Coroutine request = DFNetwork.GetInstance().RequestTimedStatusCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnRewardClaimed));
	}

	public virtual void __n69987d9dbeb0371cd9e95af4()
	{
		DFOverlay.GetInstance().__n5eb9b5e2be2b1c1cc48830c4();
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
		DFOverlay.GetInstance().__n5eb9b5e2be2b1c1cc48830c4();
		Coroutine request = DFNetwork.GetInstance().RequestSessionStatusCoroutine(DFNetwork.EXCEPTION_CB, new CompilerGenerated.ErrorCallback(OnRewardRequested));
	}

	private IEnumerator LobbyStepFourteenRoutine(Dictionary<string, object> data)
	{
		return new LobbyStepFourteenGenerator(data, this).GetEnumerator();
	}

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

	internal void ShowPromotion()
	{
		DungeonConfig.idn().__nc555eab45d08845ae9f10d45();
	}

	internal void ShowPromotionBanner()
	{
		HiveBinder.show_promotion(SecondaryResourceLoader.bxs(146842));
	}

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
		guildBattlePanel.__n91db6b7e7991c45589b9600d();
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

	internal void ShowGuildRoutineA()
	{
		guildPanel.__n429656d3ef216beed8389f42();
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
		DFOverlay.GetInstance().__n33c1ef6b6129222f73c678c8(SecondaryResourceLoader.bxs(162836));
	}

	internal void OpenSquad()
	{
		DFLobbyMaster lobby = this;
		lobby.StartSquadRoutine();
	}

	internal void ShowOverlayDetail()
	{
		DFOverlay.GetInstance().__n33c1ef6b6129222f73c678c8(SecondaryResourceLoader.bxs(13241));
	}

	internal void OpenIntro()
	{
		DFLobbyMaster lobby = this;
		lobby.ShowIntro();
	}

	internal void RefreshStatusPanel(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
	{
		statusPanel.__neda563dc67296b3286dea99a(collections, animations);
	}

	internal void OpenIntro2()
	{
		DFLobbyMaster lobby = this;
		lobby.ShowIntro();
	}
}
