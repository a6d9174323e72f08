/*
 * Drives the game's top-level flow between three child screens: the dungeon (monster_master_), the
 * lobby and the new-asset screen. OnInitialize connects them, the world map and the quest panel to
 * this object. OnPressed lays out two side objects and starts LoadRoutine, which syncs progress,
 * loads configuration through LoadGameData and then branches to local records, the starter batch
 * or the lobby. Every other transition is a Routine factory wrapping a small iterator that sets
 * which screen is visible, starts one child coroutine and waits on it. OnInitialize must run
 * before any routine, and each routine advances only once given to StartCoroutine_Auto.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Core;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class DFGame : JObject
{
	/// <summary>
	/// Read once, when the type initialises, through EmbeddedResourceLoader.ste. TimedIterator
	/// waits this long with WaitForSeconds before it starts polling. The field is public and
	/// writable, so a change affects every TimedRoutine started afterwards.
	/// </summary>
	[NonSerialized]
	public static float LOAD_BUFFER_DURATION = EmbeddedResourceLoader.ste(106453);
	
	/// <summary>
	/// The limit, in real seconds from the moment the URL is opened, up to which TimedIterator
	/// keeps polling. It is read once through EmbeddedResourceLoader.ste.
	/// </summary>
	[NonSerialized]
	private static float WEB_WAIT_MAX_DURATION = EmbeddedResourceLoader.ste(106457);
	
	/// <summary>
	/// The three serialized sprite fields are handed to SpriteCache at the start of OnInitialize,
	/// before any child is looked up.
	/// </summary>
	public tk2dSpriteCollectionData base_sprite_collection_;

	public tk2dSpriteCollectionData base_extra_sprite_collection_;

	public tk2dSpriteAnimation base_sprite_animation_;

	/// <summary>
	/// Set in OnInitialize from the named children. Every routine below dereferences these without
	/// null checks, so OnInitialize must have run first.
	/// </summary>
	private DFDungeonMaster monster_master_;

	private DFLobbyMaster lobby_master_;

	private DFNewAssetMaster new_asset_master_;

	private DFWorldMap world_map_;

	private DFDungeonQuestPanel dungeon_quest_panel_;

	private bool debug_started_;

	/// <summary>
	/// Built once when the type initialises. ResetIterator walks it to check that every non-null
	/// key resolves to a non-empty value.
	/// </summary>
	[NonSerialized]
	public static string[] JSON_KEYS = BuildJsonKeys();

	/// <summary>
	/// The array length comes from bxn(106461), and the slot for the n-th string id comes from
	/// bxn(106465 + n * 4). For example, the third id (n = 2) lands at the index read from 106473.
	/// Slots that no id maps to stay null, which is why ResetIterator skips null keys. An index at
	/// or beyond the length makes the type initialiser throw.
	/// </summary>
	private static string[] BuildJsonKeys()
	{
		int[] stringIds = new int[]
		{
			131906, 131825, 131800, 131785, 131850, 131871, 131935, 131952, 131969, 131986,
			132019, 132048, 132089, 132108, 132137, 132156, 132259, 132175, 132190, 132209,
			132238, 132276, 132309, 132361, 132336, 132376, 132405, 132430, 132480, 20234,
			1291, 20216, 132495, 132504, 20189, 20180, 132513, 20225, 95215, 420,
			95206, 20198, 20207, 132522, 132555, 132588, 132621, 132654, 132687, 132720,
			132753, 132786, 132819, 132852, 132885, 132918, 132951, 132984
		};
		string[] keys = new string[EmbeddedResourceLoader.bxn(106461)];
		for (int n = 0; n < stringIds.Length; n++)
		{
			keys[EmbeddedResourceLoader.bxn(106465 + n * 4)] = SecondaryResourceLoader.bxs(stringIds[n]);
		}
		return keys;
	}

	/// <summary>
	/// Registers the sprite collections, sets forced update from a resource flag, then finds each
	/// child and hands it this object so it can call back. A missing child gives null, and the
	/// following call throws NullReferenceException. A child of another type gives null from the as
	/// casts and InvalidCastException from the direct casts.
	/// </summary>
	public override void OnInitialize()
	{
		SpriteCache.pub().__n9652595f37edd08c51dfa265(base_sprite_collection_, base_extra_sprite_collection_, base_sprite_animation_);
		SetForcedUpdate(EmbeddedResourceLoader.bxn(106105) != 0);
		LocaleSettings localeSettings = LocaleSettings.ens();
		monster_master_ = (FindChild(SecondaryResourceLoader.bxs(93928)) as DFDungeonMaster);
		monster_master_.SetGame(this);
		lobby_master_ = (FindChild(SecondaryResourceLoader.bxs(131553)) as DFLobbyMaster);
		lobby_master_.SetGame(this);
		new_asset_master_ = (FindChild(SecondaryResourceLoader.bxs(131564)) as DFNewAssetMaster);
		new_asset_master_.SetGame(this);
		// The world map is found by path, unlike the others, which are direct children; it is
		// attached through __n4ff41ff56dd37f40c7b22378 rather than SetGame.
		world_map_ = (FindByPath(SecondaryResourceLoader.bxs(131581)) as DFWorldMap);
		world_map_.__n4ff41ff56dd37f40c7b22378(this);
		dungeon_quest_panel_ = (DFDungeonQuestPanel)FindChild(SecondaryResourceLoader.bxs(131636));
		dungeon_quest_panel_.SetGame(this);
		DFUITutorial dFUITutorial = (DFUITutorial)FindChild(SecondaryResourceLoader.bxs(131675));
		dFUITutorial.AttachGame(this);
		ObjectUtil.__n36a9e7f1c95b82ffb99743e0();
	}

	/// <summary>
	/// Lays out the two objects found by name according to the x of the Vector2 from ObjectUtil. It
	/// then gives the lobby to DFOverlay and starts LoadRoutine without waiting on it. Each call
	/// starts another load.
	/// </summary>
	public override void OnPressed()
	{
		JObject jObject;
		jObject = base.FindChild(SecondaryResourceLoader.bxs(131698));
		JObject jObject2;
		jObject2 = base.FindChild(SecondaryResourceLoader.bxs(131723));
		Vector2 vector = ObjectUtil.__n01ba4719c80b6fe911b091a7();
		// Above the threshold, the first object is sized to a computed width and placed at minus
		// that width, so its offset tracks its size. At or below it, only visibility and this
		// object's position change, and earlier sizes are kept.
		if (!(vector.x <= EmbeddedResourceLoader.bxn(106109)))
		{
			// The cast to int truncates toward zero, so a result of 12.9 gives a width of 12 and
			// -0.5 gives 0.
			int width = (int)((vector.x - EmbeddedResourceLoader.bxn(106113)) / EmbeddedResourceLoader.bxn(106117) + EmbeddedResourceLoader.bxn(106121));
			jObject.SetVisible(EmbeddedResourceLoader.bxn(106125) != 0);
			jObject2.SetVisible(EmbeddedResourceLoader.bxn(106129) != 0);
			jObject.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(106133), (float)EmbeddedResourceLoader.bxn(106137), (float)width, (float)EmbeddedResourceLoader.bxn(106141)));
			jObject.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(106145), (float)EmbeddedResourceLoader.bxn(106149), (float)(-width), (float)EmbeddedResourceLoader.bxn(106153)));
			jObject2.SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(106157), (float)EmbeddedResourceLoader.bxn(106161), (float)width, (float)EmbeddedResourceLoader.bxn(106165)));
			jObject2.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(106169), (float)EmbeddedResourceLoader.bxn(106173), (float)EmbeddedResourceLoader.bxn(106177), (float)EmbeddedResourceLoader.bxn(106181)));
			base.SetPosition(new Vector4(EmbeddedResourceLoader.ste(106185), (float)EmbeddedResourceLoader.bxn(106189), (float)EmbeddedResourceLoader.bxn(106193), (float)EmbeddedResourceLoader.bxn(106197)));
		}
		else
		{
			jObject.SetVisible(EmbeddedResourceLoader.bxn(106201) != 0);
			jObject2.SetVisible(EmbeddedResourceLoader.bxn(106205) != 0);
			base.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(106209), (float)EmbeddedResourceLoader.bxn(106213), (float)EmbeddedResourceLoader.bxn(106217), (float)EmbeddedResourceLoader.bxn(106221)));
		}
		DFOverlay.GetInstance().SetLobby(lobby_master_);
		StartCoroutine_Auto(this.LoadRoutine());
	}

	/// <summary>
	/// Each Routine method builds a new generator and returns a fresh enumerator, so the routine
	/// starts from its first step every time. Nothing runs until the enumerator is passed to
	/// StartCoroutine_Auto.
	/// </summary>
	public virtual IEnumerator LoadRoutine()
	{
		return new DFGame.LoadCoroutine(this).GetEnumerator();
	}

	public virtual DFWorldMap GetWorldMap()
	{
		return world_map_;
	}

	public virtual DFLobbyMaster GetLobbyMaster()
	{
		return lobby_master_;
	}

	public virtual DFDungeonQuestPanel GetDungeonQuestPanel()
	{
		return dungeon_quest_panel_;
	}

	/// <summary>
	/// Calls the same SpriteCache method for six fixed names. ResetIterator and
	/// SpriteUnloadIterator run it before they reload.
	/// </summary>
	private void ClearSpriteCaches()
	{
		SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(11360));
		SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(131750));
		SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(15522));
		SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(5997));
		SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(6026));
		SpriteCache.pub().__n080b7f877def42fe90731289(SecondaryResourceLoader.bxs(123825));
	}

	/// <summary>
	/// Starts StartupRoutine and returns at once. The Coroutine handle is not returned, so a caller
	/// cannot wait on it.
	/// </summary>
	public virtual void BeginStartup()
	{
		Coroutine startup = StartCoroutine_Auto(StartupRoutine());
	}

	private IEnumerator StartupRoutine()
	{
		return new DFGame.StartupCoroutine(this).GetEnumerator();
	}

	public virtual IEnumerator ResetRoutine()
	{
		return new DFGame.ResetCoroutine(this).GetEnumerator();
	}

	public virtual IEnumerator MenuRoutine()
	{
		return new DFGame.MenuCoroutine(this).GetEnumerator();
	}

	public virtual IEnumerator RefreshRoutine()
	{
		return new DFGame.RefreshCoroutine(this).GetEnumerator();
	}


	/// <summary>
	/// param_ becomes ConnectIterator.Path. KeyIterator passes its own Name here.
	/// </summary>
	public virtual IEnumerator ConnectRoutine(string param_)
	{
		return new DFGame.ConnectCoroutine(param_, this).GetEnumerator();
	}


	/// <summary>
	/// The step and the name are each used twice: once for the lobby Join and again for
	/// OpenStatusPanel after it.
	/// </summary>
	public virtual IEnumerator DownloadRoutine(TutorialStep step_, string name_)
	{
		return new DFGame.DownloadCoroutine(step_, name_, this).GetEnumerator();
	}

	public virtual IEnumerator IndexRoutine(int[] param_)
	{
		return new DFGame.IndexCoroutine(param_, this).GetEnumerator();
	}

	public virtual IEnumerator LoadSpriteRoutine(StepRecord record_, string name_)
	{
		return new DFGame.SpriteLoadCoroutine(record_, name_, this).GetEnumerator();
	}

	/// <summary>
	/// Clears the sprite caches and then enters the dungeon through LoadSpriteRoutine with the same
	/// record and name.
	/// </summary>
	public virtual IEnumerator UnloadSpriteRoutine(StepRecord record_, string name_)
	{
		return new DFGame.SpriteUnloadCoroutine(record_, name_, this).GetEnumerator();
	}

	public virtual IEnumerator LoadItemRoutine(SessionRecord session_)
	{
		return new DFGame.ItemCoroutine(session_, this).GetEnumerator();
	}

	public virtual IEnumerator ListRoutine(TutorialTrack track_, List<string> names_)
	{
		return new DFGame.ListCoroutine(track_, names_, this).GetEnumerator();
	}

	/// <summary>
	/// Same as ListRoutine with the same arguments.
	/// </summary>
	public virtual IEnumerator ReceiveListRoutine(TutorialTrack track_, List<string> names_)
	{
		return ListRoutine(track_, names_);
	}

	/// <summary>
	/// flag_ reaches SetStoryActive before EnterDungeon starts. LoadSpriteRoutine always passes
	/// false.
	/// </summary>
	public virtual IEnumerator LoadFlaggedRoutine(StepRecord record_, string name_, bool flag_)
	{
		return new DFGame.FlaggedCoroutine(record_, name_, flag_, this).GetEnumerator();
	}

	public virtual IEnumerator DualFlagRoutine(bool skip_move_, bool skip_event_)
	{
		return new DFGame.DualFlagCoroutine(skip_move_, skip_event_, this).GetEnumerator();
	}

	public virtual IEnumerator LoadModelRoutine(SessionRecord session_)
	{
		return new DFGame.ModelCoroutine(session_, this).GetEnumerator();
	}

	public virtual IEnumerator LoadNamesRoutine(TutorialTrack track_, List<string> names_)
	{
		return new DFGame.NameListCoroutine(track_, names_, this).GetEnumerator();
	}

	public virtual IEnumerator PrecacheRoutine()
	{
		return new DFGame.PrecacheCoroutine(this).GetEnumerator();
	}

	public virtual IEnumerator OptionsRoutine(string symbol_, bool put_, bool skip_, bool with_strat_)
	{
		return new DFGame.OptionsCoroutine(symbol_, put_, skip_, with_strat_, this).GetEnumerator();
	}

	public virtual IEnumerator LoadAssetNameRoutine(TutorialTrack track_, string name_)
	{
		return new DFGame.AssetNameCoroutine(track_, name_, this).GetEnumerator();
	}

	public virtual IEnumerator PackageRoutine(TutorialStep step_, string name_)
	{
		return new DFGame.PackageCoroutine(step_, name_, this).GetEnumerator();
	}

	public virtual IEnumerator EntityRoutine(SessionRecord session_)
	{
		return new DFGame.EntityCoroutine(session_, this).GetEnumerator();
	}

	public virtual IEnumerator ToggleRoutine(bool skip_move_, bool skip_event_)
	{
		return new DFGame.ToggleCoroutine(skip_move_, skip_event_, this).GetEnumerator();
	}

	/// <summary>
	/// The two skip flags go to DualFlagRoutine first. param_ and pos_ reach LoadRecords, and
	/// count_ is used only as the test count_ &gt; 1.
	/// </summary>
	public virtual IEnumerator BatchRoutine(int[] param_, int count_, bool skip_move_, bool skip_event_, string pos_)
	{
		return new DFGame.BatchCoroutine(param_, count_, skip_move_, skip_event_, pos_, this).GetEnumerator();
	}

	public virtual IEnumerator ArchiveRoutine(SessionRecord session_)
	{
		return new DFGame.ArchiveCoroutine(session_, this).GetEnumerator();
	}

	public virtual IEnumerator AssetArrayRoutine(TutorialStep[] steps_, int count_, bool skip_move_, string pos_)
	{
		return new DFGame.AssetArrayCoroutine(steps_, count_, skip_move_, pos_, this).GetEnumerator();
	}

	public virtual IEnumerator NamedAssetRoutine(TutorialTrack track_, string name_)
	{
		return new DFGame.NamedAssetCoroutine(track_, name_, this).GetEnumerator();
	}

	public virtual IEnumerator NameRoutine(string symbol_)
	{
		return new DFGame.NameCoroutine(symbol_, this).GetEnumerator();
	}

	public virtual IEnumerator TypedRoutine(SessionRecord session_)
	{
		return new DFGame.TypedCoroutine(session_, this).GetEnumerator();
	}

	public virtual IEnumerator ObjectRoutine(object order_)
	{
		return new DFGame.ObjectCoroutine(order_, this).GetEnumerator();
	}

	public virtual IEnumerator KeyRoutine(string param_)
	{
		return new DFGame.KeyCoroutine(param_, this).GetEnumerator();
	}

	public virtual IEnumerator ValueRoutine(SessionRecord session_)
	{
		return new DFGame.ValueCoroutine(session_, this).GetEnumerator();
	}

	public virtual IEnumerator ShutdownRoutine()
	{
		return new DFGame.ShutdownCoroutine(this).GetEnumerator();
	}

	public virtual IEnumerator ReleaseRoutine(StepRecord record_)
	{
		return new DFGame.ReleaseCoroutine(record_, this).GetEnumerator();
	}

	public virtual IEnumerator ClearRoutine()
	{
		return new DFGame.ClearCoroutine(this).GetEnumerator();
	}

	/// <summary>
	/// Resolves each configuration value through ResolvePath and pushes it into GameConfig and
	/// DataManager in a fixed order. The first two values go to GameConfig together, then
	/// values[15] goes to GameConfig, and the rest go to DataManager, mostly but not strictly by
	/// index (values[19] and values[20] come before values[18]). An exception from any call before
	/// the try block reaches the caller. Only the last two DataManager calls are caught and logged.
	/// </summary>
	private void LoadGameData()
	{
		// The callable wraps ResolvePath, so every CallForString below resolves its string through
		// CacheCleaner.
		Boo.Lang.ICallable clearCaches = new CompilerGenerated.ScriptHandler(ResolvePath);
		string firstValue = CallForString(clearCaches, 106225, 131785);
		string secondValue = CallForString(clearCaches, 106233, 131800);
		GameConfig.rkb().__nc555eab45d08845ae9f10d45(firstValue, secondValue);
		int[] stringIds = new int[]
		{
			131825, 131850, 131871, 131906, 131935, 131952, 131969, 131986, 132019, 132048,
			132089, 132108, 132137, 132156, 132175, 132190, 132209, 132238, 132259, 132276,
			132309, 132336, 132361, 132376, 132405, 132430
		};
		string[] values = new string[stringIds.Length];
		for (int n = 0; n < stringIds.Length; n++)
		{
			// Each value uses two resource slots four apart: sizeKey = 106241 + n * 8 for the
			// argument count, and sizeKey + 4 for the argument position. For n = 3 these are
			// 106265 and 106269.
			values[n] = CallForString(clearCaches, 106241 + n * 8, stringIds[n]);
		}
		// values[15] goes to GameConfig, not DataManager. values[16] and values[17] wait for the
		// guarded block at the end.
		GameConfig.rkb().__n9652595f37edd08c51dfa265(values[15]);
		DataManager.fej().__n9652595f37edd08c51dfa265(values[0], values[1], values[2], values[3], values[4], values[5], values[6]);
		DataManager.fej().__n4bf5122f344554c53bde2ebb(values[7], values[8], values[12]);
		DataManager.fej().__nffe679bb831c95b67dc17819(values[9]);
		DataManager.fej().__ndbc1b4c900ffe48d575b5da5(values[10], values[11]);
		DataManager.fej().__n4d7b3ef7300acf70c892d832(values[13]);
		DataManager.fej().__n36a9e7f1c95b82ffb99743e0(values[14]);
		DataManager.fej().__n68aa2e2ee5dff96e3355e6c7(values[19]);
		DataManager.fej().__ne77b9a9ae9e30b0dbdb6f510(values[20]);
		DataManager.fej().__nbeead77994cf573341ec17b5(values[18]);
		DataManager.fej().__n7cb7c4547cf2653590d7a9ac(values[21]);
		DataManager.fej().__nca358758f6d27e6cf4527293(values[22]);
		DataManager.fej().__nbd4fc42a21f1f860a1030e6e(values[23]);
		DataManager.fej().__n084fed08b978af4d7d196a74(values[24]);
		DataManager.fej().__n1f18d650d205d71d934c3646(values[25]);
		// Failures in these two calls are logged and swallowed. Everything loaded above stays in
		// place and the caller carries on.
		try
		{
			DataManager.fej().__n2b4c342f5433ebe591a1da77(values[16]);
			DataManager.fej().__ne52d9c508c502347344d8c07(values[17]);
		}
		catch (Exception exception)
		{
			Debug.LogError(exception);
		}
	}

	/// <summary>
	/// Builds an argument array whose length and target slot are both read from the resource, at
	/// sizeKey and sizeKey + 4. It puts the resolved string id in that slot and invokes the
	/// callable. A slot outside the array throws IndexOutOfRangeException. Any result that is not
	/// already a string goes through RuntimeServices.Coerce and is then cast to string.
	/// </summary>
	private static string CallForString(Boo.Lang.ICallable callable, int sizeKey, int stringId)
	{
		object[] args = new object[EmbeddedResourceLoader.bxn(sizeKey)];
		args[EmbeddedResourceLoader.bxn(sizeKey + 4)] = SecondaryResourceLoader.bxs(stringId);
		object result = callable.Call(args);
		if (!(result is string))
		{
			result = RuntimeServices.Coerce(result, typeof(string));
		}
		return (string)result;
	}

	public virtual IEnumerator SaveRoutine()
	{
		return new DFGame.SaveCoroutine(this).GetEnumerator();
	}

	public virtual IEnumerator ResetStateRoutine()
	{
		return new DFGame.ResetStateCoroutine(this).GetEnumerator();
	}

	public virtual IEnumerator RetryRoutine(int pos_)
	{
		return new DFGame.RetryCoroutine(pos_, this).GetEnumerator();
	}

	public virtual IEnumerator PauseRoutine()
	{
		return new DFGame.PauseCoroutine(this).GetEnumerator();
	}

	public virtual IEnumerator ResumeRoutine()
	{
		return new DFGame.ResumeCoroutine(this).GetEnumerator();
	}

	public virtual IEnumerator TimedRoutine(string url_)
	{
		return new DFGame.TimedCoroutine(url_, this).GetEnumerator();
	}

	/// <summary>
	/// Passed to SyncProgress as the completion callback in LoadIterator. A truthy error, or a
	/// response code other than the expected one, is logged. The message is the error itself if
	/// present, else the response's message entry, else a fixed fallback string. LoadGameData runs
	/// in every case, so configuration is loaded even when the sync fails. The response is applied
	/// to PlayerProgress only when there was no error and the code matched.
	/// </summary>
	internal void HandleLoadError(object error, int responseCode, Dictionary<string, object> response)
	{
		if (RuntimeServices.ToBool(error) || responseCode != EmbeddedResourceLoader.bxn(106449))
		{
			object message;
			if (RuntimeServices.ToBool(error))
			{
				message = error;
			}
			else if (!RuntimeServices.EqualityOperator(response, null) && response.ContainsKey(SecondaryResourceLoader.bxs(19781)))
			{
				message = response[SecondaryResourceLoader.bxs(19781)];
			}
			else
			{
				message = SecondaryResourceLoader.bxs(132449);
			}
			Debug.LogError(message);
		}
		LoadGameData();
		if (!RuntimeServices.ToBool(error) && responseCode == EmbeddedResourceLoader.bxn(106449))
		{
			PlayerProgress.mbt().ApplyResponse(response);
		}
	}

	internal void ReservedHook()
	{
	}

	/// <summary>
	/// Appends a fixed suffix from the resource to path and returns what CacheCleaner gives for it.
	/// ResetIterator treats a null or empty result as a missing key.
	/// </summary>
	internal string ResolvePath(string path)
	{
		return CacheCleaner.cka().__nc555eab45d08845ae9f10d45(path + SecondaryResourceLoader.bxs(95113));
	}

	/// <summary>
	/// Shared holder between a network callback and the iterator polling it. The callback writes
	/// Result and then HasResult, and the iterator reads Result only after HasResult is true.
	/// </summary>
	[Serializable]
	internal sealed class CallbackResult
	{
		internal object Result;

		internal bool HasResult;

		public CallbackResult()
		{
		}
	}

	/// <summary>
	/// Writes a value into a shared CallbackResult and sets HasResult from a resource flag. These
	/// are the same two steps that PackagesCallback takes before its extra handling.
	/// </summary>
	[Serializable]
	internal sealed class ResultSetter
	{
		internal DFGame.CallbackResult Holder;

		public ResultSetter(DFGame.CallbackResult holder)
		{
			this.Holder = holder;
		}

		public void SetResult(object value)
		{
			this.Holder.Result = value;
			this.Holder.HasResult = EmbeddedResourceLoader.bxn(106697) != 0;
		}
	}

	/// <summary>
	/// Callback for RequestSlotStatusCoroutine in MenuIterator. It records the outcome in the
	/// shared CallbackResult first, so the waiting iterator is released whatever happens after.
	/// </summary>
	[Serializable]
	internal sealed class PackagesCallback
	{
		internal DFGame Owner;

		internal DFGame.CallbackResult Result;

		public PackagesCallback(DFGame owner, DFGame.CallbackResult result)
		{
			this.Owner = owner;
			this.Result = result;
		}

		public void HandlePackages(object result, int response_code_, Dictionary<string, object> hashtable_)
		{
			Result.Result = result;
			Result.HasResult = EmbeddedResourceLoader.bxn(106701) != 0;
			// Only a null result with the expected response code counts as success. In that case
			// the response table goes to PlayerProgress, and also to the packages panel if the
			// lobby returns one. On failure nothing but the CallbackResult is touched.
			if (RuntimeServices.EqualityOperator(result, null) && response_code_ == EmbeddedResourceLoader.bxn(106705))
			{
				PlayerProgress.mbt().__n7bbf3d30ce40a6175e078d7e(hashtable_);
				DFPackagesPanel dFPackagesPanel = this.Owner.lobby_master_.GetPackagesPanel();
				// The bool conversion skips the update when GetPackagesPanel gives no panel.
				if ((bool)dFPackagesPanel)
				{
					dFPackagesPanel.UpdateData(hashtable_);
				}
			}
		}
	}

	/// <summary>
	/// The first flow after OnPressed. The generator keeps only Owner, and GetEnumerator hands it
	/// to a new LoadIterator, so every enumeration starts over. The coroutine classes below follow
	/// the same shape with their own captured arguments.
	/// </summary>
	[Serializable]
	internal sealed class LoadCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFGame Owner;

		public LoadCoroutine(DFGame owner)
		{
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new LoadIterator(Owner);
		}

		[Serializable]
		internal sealed class LoadIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal StepRecord Asset;

			internal DFGame Owner;

			public LoadIterator(DFGame owner)
			{
				this.Owner = owner;
			}

			/// <summary>
			/// _state 0 (the first call) falls through the switch to the start. States 2, 3 and 4
			/// resume after the matching Yield, and 1 means finished. Each Yield records the resume
			/// state and hands Unity a Coroutine, which Unity waits on before calling MoveNext
			/// again.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 4: goto resume4;
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				DFOverlay.GetInstance().ShowLoading();
				DFNetwork.GetInstance().LoadPlayerId();
				// With no stored player id, nothing is synced. Configuration is loaded locally and
				// only the new-asset screen is shown while LoadLocalRecords runs. State 4 then
				// goes straight to the end.
				if (string.IsNullOrEmpty(DFNetwork.GetInstance().GetPlayerId()))
				{
					Owner.LoadGameData();
					DFOverlay.GetInstance().HideLoading();
					Owner.lobby_master_.SetVisible(false);
					Owner.monster_master_.SetVisible(false);
					Owner.new_asset_master_.SetVisible(true);
					return Yield(4, Owner.StartCoroutine_Auto(Owner.new_asset_master_.LoadLocalRecords()));
				}
				// HandleLoadError runs when the sync completes and calls LoadGameData. By resume2,
				// configuration is therefore loaded whether the sync succeeded or failed.
				return Yield(2, DFNetwork.GetInstance().SyncProgress(new CompilerGenerated.ErrorCallback(Owner.HandleLoadError)));
			resume2:
				return Yield(3, Owner.StartCoroutine_Auto(Owner.MenuRoutine()));
			resume3:
				DFOverlay.GetInstance().HideLoading();
				// A null from PlayerProgress sends the player through BatchRoutine with every
				// starter id. The Count > 1 test there is true only with two or more starters. Any
				// other value builds the lobby through StartupRoutine.
				if (PlayerProgress.mbt().__nf36a1756634f1e6665ec124d() == null)
				{
					int[] starters = Owner.new_asset_master_.GetStarterIds();
					return Yield(4, Owner.StartCoroutine_Auto(Owner.BatchRoutine(starters, starters.Length, false, false, null)));
				}
				return Yield(4, Owner.StartCoroutine_Auto(Owner.StartupRoutine()));
			// The closing YieldDefault hands Unity one null, costing one frame, and sets state 1
			// so the next MoveNext returns false. Every iterator below ends the same way.
			resume4:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Switches to the lobby-only view, waits for BuildLobby, then refreshes the lobby and reports
	/// the screen. It is reached from LoadIterator, BeginStartup and ReleaseIterator.
	/// </summary>
	[Serializable]
	internal sealed class StartupCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFGame Owner;

		public StartupCoroutine(DFGame owner)
		{
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new StartupIterator(Owner);
		}

		[Serializable]
		internal sealed class StartupIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal StepRecord Asset;

			internal DFGame Owner;

			public StartupIterator(DFGame owner)
			{
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Owner.new_asset_master_.SetVisible(false);
				Owner.monster_master_.SetVisible(false);
				Owner.lobby_master_.SetVisible(true);
				// BuildLobby must finish before RefreshLobby and the screen push below run.
				return Yield(2, Owner.StartCoroutine_Auto(Owner.lobby_master_.BuildLobby()));
			resume2:
				Owner.lobby_master_.RefreshLobby();
				// DFGA forwards this to ScreenTracker, or only logs it when no tracker exists.
				DFGA.GetInstance().PushScreen(SecondaryResourceLoader.bxs(131528));
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Reloads configuration after clearing the sprite caches, and marks a missing key. The loading
	/// display stays up until MenuRoutine has finished.
	/// </summary>
	[Serializable]
	internal sealed class ResetCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFGame Owner;

		public ResetCoroutine(DFGame owner)
		{
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ResetIterator(Owner);
		}

		[Serializable]
		internal sealed class ResetIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal bool Flag;

			/// <summary>
			/// Keys and Index live on the iterator, but the whole scan completes inside one
			/// MoveNext without yielding.
			/// </summary>
			internal string[] Keys;

			internal int Index;

			internal DFGame Owner;

			public ResetIterator(DFGame owner)
			{
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFOverlay.GetInstance().ShowLoading();
				Owner.ClearSpriteCaches();
				Keys = DFGame.JSON_KEYS;
				Flag = true;
				// Every non-null key is checked even after a failure, so all missing keys are
				// logged, not just the first. Flag ends false if any key resolved to null or
				// empty.
				for (Index = 0; Index < Keys.Length; Index++)
				{
					if (Keys[Index] != null && string.IsNullOrEmpty(Owner.ResolvePath(Keys[Index])))
					{
						Debug.LogWarning(SecondaryResourceLoader.bxs(131536) + Keys[Index]);
						Flag = false;
					}
				}
				// Configuration is loaded even when keys are missing. Their only effect is the
				// DFTitleScreen flag set after MenuRoutine.
				Owner.LoadGameData();
				return Yield(2, Owner.StartCoroutine_Auto(Owner.MenuRoutine()));
			resume2:
				DFOverlay.GetInstance().HideLoading();
				if (!Flag)
				{
					// This routine only clears the flag. A reset with every key present leaves it
					// as it was.
					DFTitleScreen.json_data_downloaded_ = false;
				}
				Owner.lobby_master_.RefreshLobby();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Requests slot status and waits until PackagesCallback has filled the shared CallbackResult.
	/// Unlike the other routines it yields plain objects, so each wait lasts one frame.
	/// </summary>
	[Serializable]
	internal sealed class MenuCoroutine : Boo.Lang.GenericGenerator<object>
	{
		internal DFGame Owner;

		public MenuCoroutine(DFGame owner)
		{
			this.Owner = owner;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new MenuIterator(Owner);
		}

		[Serializable]
		internal sealed class MenuIterator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal int State;

			internal bool Flag;

			/// <summary>
			/// Created fresh on each run, so a callback from an earlier request writes to its own
			/// holder and cannot release this one.
			/// </summary>
			internal CallbackResult Result;

			internal DFGame Owner;

			public MenuIterator(DFGame owner)
			{
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Result = new DFGame.CallbackResult();
				// No yield follows the request. Control drops into resume2, so a callback that has
				// already run is seen without waiting a frame.
				DFNetwork.GetInstance().RequestSlotStatusCoroutine(DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFGame.PackagesCallback(Owner, Result).HandlePackages));
			resume2:
				if (!Result.HasResult)
				{
					// Polls once per frame. The wait ends only when HasResult reads true, so a
					// request that never calls back keeps this routine, and every routine waiting
					// on it, suspended.
					return YieldDefault(2);
				}
				// Flag tests only for a null result. It ignores the response code, which
				// PackagesCallback also checks.
				Flag = RuntimeServices.EqualityOperator(Result.Result, null);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Re-runs MenuRoutine, then refreshes the lobby only if it is active and visible. A refresh
	/// started while another screen is up leaves the lobby display alone.
	/// </summary>
	[Serializable]
	internal sealed class RefreshCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFGame Owner;

		public RefreshCoroutine(DFGame owner)
		{
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new RefreshIterator(Owner);
		}

		[Serializable]
		internal sealed class RefreshIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal DFGame Owner;

			public RefreshIterator(DFGame owner)
			{
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				return Yield(2, Owner.StartCoroutine_Auto(Owner.MenuRoutine()));
			resume2:
				if (Owner.lobby_master_.IsActiveAndVisible())
				{
					Owner.lobby_master_.RefreshLobby();
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Returns from the dungeon or the new-asset screen to the lobby and joins with Path.
	/// </summary>
	[Serializable]
	internal sealed class ConnectCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal string Path;

		internal DFGame Owner;

		public ConnectCoroutine(string path, DFGame owner)
		{
			this.Path = path;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ConnectIterator(Path, Owner);
		}

		[Serializable]
		internal sealed class ConnectIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal string Path;

			internal DFGame Owner;

			public ConnectIterator(string path, DFGame owner)
			{
				this.Path = path;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				Owner.new_asset_master_.SetVisible(false);
				// The exit sequence runs only when the dungeon is active and visible. Otherwise
				// control falls through to resume2 in the same frame.
				if (Owner.monster_master_.IsActiveAndVisible())
				{
					return Yield(2, Owner.StartCoroutine_Auto(Owner.monster_master_.RunExitSequence()));
				}
			resume2:
				Owner.monster_master_.SetVisible(false);
				DFOverlay.GetInstance().HideLoading();
				Owner.lobby_master_.SetVisible(true);
				// A null Path is passed through as is, with the second argument false. Any
				// non-null Path, even an empty one, makes it true.
				return Yield(3, Owner.StartCoroutine_Auto(Owner.lobby_master_.Join(Path, Path != null, null, null, false)));
			resume3:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Like ConnectRoutine, but it always waits for the dungeon exit sequence. It joins with the
	/// step and the last flag set, then opens the status panel for the same step and name once the
	/// join finishes.
	/// </summary>
	[Serializable]
	internal sealed class DownloadCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal TutorialStep Asset;

		internal string Name;

		internal DFGame Owner;

		public DownloadCoroutine(TutorialStep asset, string name, DFGame owner)
		{
			this.Asset = asset;
			this.Name = name;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new DownloadIterator(Asset, Name, Owner);
		}

		[Serializable]
		internal sealed class DownloadIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal TutorialStep Asset;

			internal string Name;

			internal DFGame Owner;

			public DownloadIterator(TutorialStep asset, string name, DFGame owner)
			{
				this.Asset = asset;
				this.Name = name;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				Owner.new_asset_master_.SetVisible(false);
				return Yield(2, Owner.StartCoroutine_Auto(Owner.monster_master_.RunExitSequence()));
			resume2:
				Owner.monster_master_.SetVisible(false);
				DFOverlay.GetInstance().HideLoading();
				Owner.lobby_master_.SetVisible(true);
				// The step goes to Join as its third argument and the last flag is true, whereas
				// ConnectIterator passes nulls and false.
				return Yield(3, Owner.StartCoroutine_Auto(Owner.lobby_master_.Join(Name, false, Asset, null, true)));
			resume3:
				Owner.lobby_master_.OpenStatusPanel(Asset, Name);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Captures the int array given to IndexRoutine and hands it to each new IndexIterator. The
	/// array reference is shared, not copied.
	/// </summary>
	[Serializable]
	internal sealed class IndexCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal int[] Indices;

		internal DFGame Owner;

		public IndexCoroutine(int[] indices, DFGame owner)
		{
			this.Indices = indices;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new IndexIterator(Indices, Owner);
		}

		[Serializable]
		internal sealed class IndexIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal int[] Indices;

			internal DFGame Owner;

			public IndexIterator(int[] indices, DFGame owner)
			{
				this.Indices = indices;
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Delegates to LoadFlaggedRoutine with the flag false, so EnterDungeon starts after
	/// SetStoryActive(false).
	/// </summary>
	[Serializable]
	internal sealed class SpriteLoadCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal StepRecord Asset;

		internal string Name;

		internal DFGame Owner;

		public SpriteLoadCoroutine(StepRecord asset, string name, DFGame owner)
		{
			this.Asset = asset;
			this.Name = name;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new SpriteLoadIterator(Asset, Name, Owner);
		}

		[Serializable]
		internal sealed class SpriteLoadIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal StepRecord Asset;

			internal string Name;

			internal DFGame Owner;

			public SpriteLoadIterator(StepRecord asset, string name, DFGame owner)
			{
				this.Asset = asset;
				this.Name = name;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				return Yield(2, Owner.StartCoroutine_Auto(Owner.LoadFlaggedRoutine(Asset, Name, false)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Hides the lobby panels and the lobby and clears the sprite caches, then chains to
	/// LoadSpriteRoutine. The full chain is UnloadSpriteRoutine, LoadSpriteRoutine,
	/// LoadFlaggedRoutine, EnterDungeon.
	/// </summary>
	[Serializable]
	internal sealed class SpriteUnloadCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal StepRecord Asset;

		internal string Name;

		internal DFGame Owner;

		public SpriteUnloadCoroutine(StepRecord asset, string name, DFGame owner)
		{
			this.Asset = asset;
			this.Name = name;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new SpriteUnloadIterator(Asset, Name, Owner);
		}

		[Serializable]
		internal sealed class SpriteUnloadIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal StepRecord Asset;

			internal string Name;

			internal DFGame Owner;

			public SpriteUnloadIterator(StepRecord asset, string name, DFGame owner)
			{
				this.Asset = asset;
				this.Name = name;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Secondary panels are hidden before the lobby itself, in this routine and in the
				// other dungeon entries that leave the lobby.
				Owner.lobby_master_.HideSecondaryPanels();
				Owner.ClearSpriteCaches();
				Owner.lobby_master_.SetVisible(false);
				return Yield(2, Owner.StartCoroutine_Auto(Owner.LoadSpriteRoutine(Asset, Name)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Swaps the lobby for the dungeon and waits for EnterFromSession with the session record.
	/// </summary>
	[Serializable]
	internal sealed class ItemCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal SessionRecord Asset;

		internal DFGame Owner;

		public ItemCoroutine(SessionRecord asset, DFGame owner)
		{
			this.Asset = asset;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ItemIterator(Asset, Owner);
		}

		[Serializable]
		internal sealed class ItemIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal SessionRecord Asset;

			internal DFGame Owner;

			public ItemIterator(SessionRecord asset, DFGame owner)
			{
				this.Asset = asset;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Owner.lobby_master_.HideSecondaryPanels();
				Owner.lobby_master_.SetVisible(false);
				Owner.monster_master_.SetVisible(true);
				return Yield(2, Owner.StartCoroutine_Auto(Owner.monster_master_.EnterFromSession(Asset)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Makes the same screen switch as ItemRoutine, but enters through EnterFromGuildHunt with the
	/// track and the caller's list, passed on as is.
	/// </summary>
	[Serializable]
	internal sealed class ListCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal TutorialTrack Asset;

		internal List<string> Names;

		internal DFGame Owner;

		public ListCoroutine(TutorialTrack asset, List<string> names, DFGame owner)
		{
			this.Asset = asset;
			this.Names = names;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ListIterator(Asset, Names, Owner);
		}

		[Serializable]
		internal sealed class ListIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal TutorialTrack Asset;

			internal List<string> Names;

			internal DFGame Owner;

			public ListIterator(TutorialTrack asset, List<string> names, DFGame owner)
			{
				this.Asset = asset;
				this.Names = names;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Owner.lobby_master_.HideSecondaryPanels();
				Owner.lobby_master_.SetVisible(false);
				Owner.monster_master_.SetVisible(true);
				return Yield(2, Owner.StartCoroutine_Auto(Owner.monster_master_.EnterFromGuildHunt(Asset, Names)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// The common dungeon entry. DFLoadingScreen's ShowNext is called only when an instance exists;
	/// the overlay's loading display is hidden regardless.
	/// </summary>
	[Serializable]
	internal sealed class FlaggedCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal StepRecord Asset;

		internal string Name;

		internal bool Flag;

		internal DFGame Owner;

		public FlaggedCoroutine(StepRecord asset, string name, bool flag, DFGame owner)
		{
			this.Asset = asset;
			this.Name = name;
			this.Flag = flag;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new FlaggedIterator(Asset, Name, Flag, Owner);
		}

		[Serializable]
		internal sealed class FlaggedIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal StepRecord Asset;

			internal string Name;

			internal bool Flag;

			internal DFGame Owner;

			public FlaggedIterator(StepRecord asset, string name, bool flag, DFGame owner)
			{
				this.Asset = asset;
				this.Name = name;
				this.Flag = flag;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				if (DFLoadingScreen.GetInstance() != null)
				{
					DFLoadingScreen.GetInstance().ShowNext();
				}
				DFOverlay.GetInstance().HideLoading();
				Owner.monster_master_.SetVisible(true);
				// SetStoryActive runs before EnterDungeon is started, not after it finishes.
				Owner.monster_master_.SetStoryActive(Flag);
				return Yield(2, Owner.StartCoroutine_Auto(Owner.monster_master_.EnterDungeon(Asset, Name)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Waits for RunBoardUpdateRoutine with both flags in the order given. BatchIterator runs it
	/// before switching screens.
	/// </summary>
	[Serializable]
	internal sealed class DualFlagCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal bool FirstFlag;

		internal bool SecondFlag;

		internal DFGame Owner;

		public DualFlagCoroutine(bool firstFlag, bool secondFlag, DFGame owner)
		{
			this.FirstFlag = firstFlag;
			this.SecondFlag = secondFlag;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new DualFlagIterator(FirstFlag, SecondFlag, Owner);
		}

		[Serializable]
		internal sealed class DualFlagIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal bool FirstFlag;

			internal bool SecondFlag;

			internal DFGame Owner;

			public DualFlagIterator(bool firstFlag, bool secondFlag, DFGame owner)
			{
				this.FirstFlag = firstFlag;
				this.SecondFlag = secondFlag;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				return Yield(2, Owner.StartCoroutine_Auto(Owner.monster_master_.RunBoardUpdateRoutine(FirstFlag, SecondFlag)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Captures the session record for ModelRoutine and hands it to each new ModelIterator.
	/// </summary>
	[Serializable]
	internal sealed class ModelCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal SessionRecord Asset;

		internal DFGame Owner;

		public ModelCoroutine(SessionRecord asset, DFGame owner)
		{
			this.Asset = asset;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ModelIterator(Asset, Owner);
		}

		[Serializable]
		internal sealed class ModelIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal SessionRecord Asset;

			internal DFGame Owner;

			public ModelIterator(SessionRecord asset, DFGame owner)
			{
				this.Asset = asset;
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Captures the track and the list from LoadNamesRoutine. The list reference is shared with the
	/// caller.
	/// </summary>
	[Serializable]
	internal sealed class NameListCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal TutorialTrack Asset;

		internal List<string> Names;

		internal DFGame Owner;

		public NameListCoroutine(TutorialTrack asset, List<string> names, DFGame owner)
		{
			this.Asset = asset;
			this.Names = names;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new NameListIterator(Asset, Names, Owner);
		}

		[Serializable]
		internal sealed class NameListIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal TutorialTrack Asset;

			internal List<string> Names;

			internal DFGame Owner;

			public NameListIterator(TutorialTrack asset, List<string> names, DFGame owner)
			{
				this.Asset = asset;
				this.Names = names;
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Keeps only Owner and hands it to each new PrecacheIterator.
	/// </summary>
	[Serializable]
	internal sealed class PrecacheCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFGame Owner;

		public PrecacheCoroutine(DFGame owner)
		{
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new PrecacheIterator(Owner);
		}

		[Serializable]
		internal sealed class PrecacheIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal DFGame Owner;

			public PrecacheIterator(DFGame owner)
			{
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Keeps the name and three flags from OptionsRoutine and copies them into each new
	/// OptionsIterator in the same order.
	/// </summary>
	[Serializable]
	internal sealed class OptionsCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal string Name;

		internal bool FlagA;

		internal bool FlagB;

		internal bool FlagC;

		internal DFGame Owner;

		public OptionsCoroutine(string name, bool flagA, bool flagB, bool flagC, DFGame owner)
		{
			this.Name = name;
			this.FlagA = flagA;
			this.FlagB = flagB;
			this.FlagC = flagC;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new OptionsIterator(Name, FlagA, FlagB, FlagC, Owner);
		}

		[Serializable]
		internal sealed class OptionsIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal string Name;

			internal bool FlagA;

			internal bool FlagB;

			internal bool FlagC;

			internal DFGame Owner;

			public OptionsIterator(string name, bool flagA, bool flagB, bool flagC, DFGame owner)
			{
				this.Name = name;
				this.FlagA = flagA;
				this.FlagB = flagB;
				this.FlagC = flagC;
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Captures the track and the name from LoadAssetNameRoutine for each new AssetNameIterator.
	/// </summary>
	[Serializable]
	internal sealed class AssetNameCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal TutorialTrack Asset;

		internal string Name;

		internal DFGame Owner;

		public AssetNameCoroutine(TutorialTrack asset, string name, DFGame owner)
		{
			this.Asset = asset;
			this.Name = name;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new AssetNameIterator(Asset, Name, Owner);
		}

		[Serializable]
		internal sealed class AssetNameIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal TutorialTrack Asset;

			internal string Name;

			internal DFGame Owner;

			public AssetNameIterator(TutorialTrack asset, string name, DFGame owner)
			{
				this.Asset = asset;
				this.Name = name;
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Captures the step and the name from PackageRoutine for each new PackageIterator.
	/// </summary>
	[Serializable]
	internal sealed class PackageCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal TutorialStep Asset;

		internal string Name;

		internal DFGame Owner;

		public PackageCoroutine(TutorialStep asset, string name, DFGame owner)
		{
			this.Asset = asset;
			this.Name = name;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new PackageIterator(Asset, Name, Owner);
		}

		[Serializable]
		internal sealed class PackageIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal TutorialStep Asset;

			internal string Name;

			internal DFGame Owner;

			public PackageIterator(TutorialStep asset, string name, DFGame owner)
			{
				this.Asset = asset;
				this.Name = name;
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Captures the session record from EntityRoutine for each new EntityIterator.
	/// </summary>
	[Serializable]
	internal sealed class EntityCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal SessionRecord Asset;

		internal DFGame Owner;

		public EntityCoroutine(SessionRecord asset, DFGame owner)
		{
			this.Asset = asset;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new EntityIterator(Asset, Owner);
		}

		[Serializable]
		internal sealed class EntityIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal SessionRecord Asset;

			internal DFGame Owner;

			public EntityIterator(SessionRecord asset, DFGame owner)
			{
				this.Asset = asset;
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Captures the two flags from ToggleRoutine in the order given.
	/// </summary>
	[Serializable]
	internal sealed class ToggleCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal bool FlagA;

		internal bool FlagB;

		internal DFGame Owner;

		public ToggleCoroutine(bool flagA, bool flagB, DFGame owner)
		{
			this.FlagA = flagA;
			this.FlagB = flagB;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ToggleIterator(FlagA, FlagB, Owner);
		}

		[Serializable]
		internal sealed class ToggleIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal bool FlagA;

			internal bool FlagB;

			internal DFGame Owner;

			public ToggleIterator(bool flagA, bool flagB, DFGame owner)
			{
				this.FlagA = flagA;
				this.FlagB = flagB;
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Shows the new-asset screen for a set of record ids after a board update. Count never trims
	/// Indices: the full array goes to LoadRecords, and Count only feeds the Count &gt; 1 test.
	/// From LoadIterator with three starter ids, both flags become true; with one, both are false.
	/// </summary>
	[Serializable]
	internal sealed class BatchCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal int[] Indices;

		internal int Count;

		internal bool FlagA;

		internal bool FlagB;

		internal string Name;

		internal DFGame Owner;

		public BatchCoroutine(int[] indices, int count, bool flagA, bool flagB, string name, DFGame owner)
		{
			this.Indices = indices;
			this.Count = count;
			this.FlagA = flagA;
			this.FlagB = flagB;
			this.Name = name;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new BatchIterator(Indices, Count, FlagA, FlagB, Name, Owner);
		}

		[Serializable]
		internal sealed class BatchIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal int[] Indices;

			internal int Count;

			internal bool FlagA;

			internal bool FlagB;

			internal string Name;

			internal DFGame Owner;

			public BatchIterator(int[] indices, int count, bool flagA, bool flagB, string name, DFGame owner)
			{
				this.Indices = indices;
				this.Count = count;
				this.FlagA = flagA;
				this.FlagB = flagB;
				this.Name = name;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				// The board update runs while the previous screens are still visible. They are
				// hidden only after it finishes.
				return Yield(2, Owner.StartCoroutine_Auto(Owner.DualFlagRoutine(FlagA, FlagB)));
			resume2:
				Owner.monster_master_.SetVisible(false);
				Owner.lobby_master_.SetVisible(false);
				// The reshow flag is set before the screen becomes visible and before LoadRecords
				// starts.
				Owner.new_asset_master_.SetReshowFlag(Count > 1);
				Owner.new_asset_master_.SetVisible(true);
				return Yield(3, Owner.StartCoroutine_Auto(Owner.new_asset_master_.LoadRecords(Indices, Count > 1, Name)));
			resume3:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Captures the session record from ArchiveRoutine for each new ArchiveIterator.
	/// </summary>
	[Serializable]
	internal sealed class ArchiveCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal SessionRecord Asset;

		internal DFGame Owner;

		public ArchiveCoroutine(SessionRecord asset, DFGame owner)
		{
			this.Asset = asset;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ArchiveIterator(Asset, Owner);
		}

		[Serializable]
		internal sealed class ArchiveIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal SessionRecord Asset;

			internal DFGame Owner;

			public ArchiveIterator(SessionRecord asset, DFGame owner)
			{
				this.Asset = asset;
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Captures the steps, an int, a flag and a name from AssetArrayRoutine and passes them to each
	/// new AssetArrayIterator.
	/// </summary>
	[Serializable]
	internal sealed class AssetArrayCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal TutorialStep[] Assets;

		internal int Index;

		internal bool Flag;

		internal string Name;

		internal DFGame Owner;

		public AssetArrayCoroutine(TutorialStep[] assets, int index, bool flag, string name, DFGame owner)
		{
			this.Assets = assets;
			this.Index = index;
			this.Flag = flag;
			this.Name = name;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new AssetArrayIterator(Assets, Index, Flag, Name, Owner);
		}

		[Serializable]
		internal sealed class AssetArrayIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal int[] Indices;

			internal int Index;

			internal TutorialStep[] Assets;

			internal int Count;

			internal bool Flag;

			internal string Name;

			internal DFGame Owner;

			public AssetArrayIterator(TutorialStep[] assets, int count, bool flag, string name, DFGame owner)
			{
				this.Assets = assets;
				this.Count = count;
				this.Flag = flag;
				this.Name = name;
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Like ListRoutine, but it hides the loading display first and passes a new empty list, so no
	/// names reach EnterFromGuildHunt.
	/// </summary>
	[Serializable]
	internal sealed class NamedAssetCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal TutorialTrack Asset;

		internal string Name;

		internal DFGame Owner;

		public NamedAssetCoroutine(TutorialTrack asset, string name, DFGame owner)
		{
			this.Asset = asset;
			this.Name = name;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new NamedAssetIterator(Asset, Name, Owner);
		}

		[Serializable]
		internal sealed class NamedAssetIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal TutorialTrack Asset;

			internal string Name;

			internal DFGame Owner;

			public NamedAssetIterator(TutorialTrack asset, string name, DFGame owner)
			{
				this.Asset = asset;
				this.Name = name;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFOverlay.GetInstance().HideLoading();
				Owner.lobby_master_.HideSecondaryPanels();
				Owner.lobby_master_.SetVisible(false);
				Owner.monster_master_.SetVisible(true);
				// A fresh list is made on every run, so EnterFromGuildHunt never shares this list
				// with a caller.
				return Yield(2, Owner.StartCoroutine_Auto(Owner.monster_master_.EnterFromGuildHunt(Asset, new List<string>())));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Shows the lobby and waits for its StartLoading with the given name. The other screens keep
	/// their current visibility.
	/// </summary>
	[Serializable]
	internal sealed class NameCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal string Name;

		internal DFGame Owner;

		public NameCoroutine(string name, DFGame owner)
		{
			this.Name = name;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new NameIterator(Name, Owner);
		}

		[Serializable]
		internal sealed class NameIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal string Name;

			internal DFGame Owner;

			public NameIterator(string name, DFGame owner)
			{
				this.Name = name;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Owner.lobby_master_.SetVisible(true);
				return Yield(2, Owner.StartCoroutine_Auto(Owner.lobby_master_.StartLoading(Name)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Captures the session record from TypedRoutine for each new TypedIterator.
	/// </summary>
	[Serializable]
	internal sealed class TypedCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal SessionRecord Asset;

		internal DFGame Owner;

		public TypedCoroutine(SessionRecord asset, DFGame owner)
		{
			this.Asset = asset;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new TypedIterator(Asset, Owner);
		}

		[Serializable]
		internal sealed class TypedIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal SessionRecord Asset;

			internal DFGame Owner;

			public TypedIterator(SessionRecord asset, DFGame owner)
			{
				this.Asset = asset;
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Captures the object given to ObjectRoutine as Value for each new ObjectIterator.
	/// </summary>
	[Serializable]
	internal sealed class ObjectCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal object Value;

		internal DFGame Owner;

		public ObjectCoroutine(object value, DFGame owner)
		{
			this.Value = value;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ObjectIterator(Value, Owner);
		}

		[Serializable]
		internal sealed class ObjectIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal object Value;

			internal DFGame Owner;

			public ObjectIterator(object value, DFGame owner)
			{
				this.Value = value;
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Disposes and hides the new-asset screen, then chains into ConnectRoutine with the same name.
	/// ConnectRoutine then hides the dungeon and joins from the lobby.
	/// </summary>
	[Serializable]
	internal sealed class KeyCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal string Name;

		internal DFGame Owner;

		public KeyCoroutine(string name, DFGame owner)
		{
			this.Name = name;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new KeyIterator(Name, Owner);
		}

		[Serializable]
		internal sealed class KeyIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal string Name;

			internal DFGame Owner;

			public KeyIterator(string name, DFGame owner)
			{
				this.Name = name;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// OnDispose runs before SetVisible(false), here and in the shutdown, release and
				// clear routines.
				Owner.new_asset_master_.OnDispose();
				Owner.new_asset_master_.SetVisible(false);
				return Yield(2, Owner.StartCoroutine_Auto(Owner.ConnectRoutine(Name)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Hides the loading display and waits on the new-asset screen's ShowRecordDetails. OnDispose
	/// is not called and no other screen is hidden.
	/// </summary>
	[Serializable]
	internal sealed class ValueCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal SessionRecord Asset;

		internal DFGame Owner;

		public ValueCoroutine(SessionRecord asset, DFGame owner)
		{
			this.Asset = asset;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ValueIterator(Asset, Owner);
		}

		[Serializable]
		internal sealed class ValueIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal SessionRecord Asset;

			internal DFGame Owner;

			public ValueIterator(SessionRecord asset, DFGame owner)
			{
				this.Asset = asset;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFOverlay.GetInstance().HideLoading();
				Owner.new_asset_master_.SetVisible(true);
				return Yield(2, Owner.StartCoroutine_Auto(Owner.new_asset_master_.ShowRecordDetails()));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Disposes the new-asset screen, leaves only the lobby visible and waits on RefreshRoutine.
	/// RefreshRoutine refreshes the lobby if IsActiveAndVisible reports true.
	/// </summary>
	[Serializable]
	internal sealed class ShutdownCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFGame Owner;

		public ShutdownCoroutine(DFGame owner)
		{
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ShutdownIterator(Owner);
		}

		[Serializable]
		internal sealed class ShutdownIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal DFGame Owner;

			public ShutdownIterator(DFGame owner)
			{
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Owner.new_asset_master_.OnDispose();
				Owner.new_asset_master_.SetVisible(false);
				Owner.monster_master_.SetVisible(false);
				Owner.lobby_master_.SetVisible(true);
				return Yield(2, Owner.StartCoroutine_Auto(Owner.RefreshRoutine()));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Disposes and hides the new-asset screen, then continues into StartupRoutine, which builds
	/// the lobby without running a progress sync.
	/// </summary>
	[Serializable]
	internal sealed class ReleaseCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal StepRecord Asset;

		internal DFGame Owner;

		public ReleaseCoroutine(StepRecord asset, DFGame owner)
		{
			this.Asset = asset;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ReleaseIterator(Asset, Owner);
		}

		[Serializable]
		internal sealed class ReleaseIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal StepRecord Asset;

			internal DFGame Owner;

			public ReleaseIterator(StepRecord asset, DFGame owner)
			{
				this.Asset = asset;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFOverlay.GetInstance().HideLoading();
				Owner.new_asset_master_.OnDispose();
				Owner.new_asset_master_.SetVisible(false);
				return Yield(2, Owner.StartCoroutine_Auto(Owner.StartupRoutine()));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Disposes the new-asset screen and restarts LoadRoutine from the top, so the player id is
	/// loaded again and the sync runs again.
	/// </summary>
	[Serializable]
	internal sealed class ClearCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFGame Owner;

		public ClearCoroutine(DFGame owner)
		{
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ClearIterator(Owner);
		}

		[Serializable]
		internal sealed class ClearIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal DFGame Owner;

			public ClearIterator(DFGame owner)
			{
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFOverlay.GetInstance().HideLoading();
				Owner.new_asset_master_.OnDispose();
				Owner.new_asset_master_.SetVisible(false);
				return Yield(2, Owner.StartCoroutine_Auto(Owner.LoadRoutine()));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Keeps only Owner and hands it to each new SaveIterator.
	/// </summary>
	[Serializable]
	internal sealed class SaveCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFGame Owner;

		public SaveCoroutine(DFGame owner)
		{
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new SaveIterator(Owner);
		}

		[Serializable]
		internal sealed class SaveIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal DFGame Owner;

			public SaveIterator(DFGame owner)
			{
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Keeps only Owner and hands it to each new ResetStateIterator.
	/// </summary>
	[Serializable]
	internal sealed class ResetStateCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFGame Owner;

		public ResetStateCoroutine(DFGame owner)
		{
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ResetStateIterator(Owner);
		}

		[Serializable]
		internal sealed class ResetStateIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal DFGame Owner;

			public ResetStateIterator(DFGame owner)
			{
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Calls RunRetryRoutine once per attempt, each call waiting for the previous one to finish.
	/// </summary>
	[Serializable]
	internal sealed class RetryCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal int Count;

		internal DFGame Owner;

		public RetryCoroutine(int count, DFGame owner)
		{
			this.Count = count;
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new RetryIterator(Count, Owner);
		}

		[Serializable]
		internal sealed class RetryIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal int Count;

			internal DFGame Owner;

			public RetryIterator(int count, DFGame owner)
			{
				this.Count = count;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// State serves here as the attempt counter, separate from the _state resume
				// marker. It is incremented before each call, so attempts are numbered from 1.
				// With Count 3 the calls get 1, 2 and 3, and the fourth MoveNext finishes. With
				// Count 0 or below the routine finishes at once.
				State = 0;
			resume2:
				if (State >= Count)
				{
					return YieldDefault(1);
				}
				State++;
				return Yield(2, Owner.StartCoroutine_Auto(Owner.monster_master_.RunRetryRoutine(false, State)));
			}
		}
	}

	/// <summary>
	/// Locks the dungeon before starting its hide sequence, so the lock is already set for the
	/// whole sequence.
	/// </summary>
	[Serializable]
	internal sealed class PauseCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFGame Owner;

		public PauseCoroutine(DFGame owner)
		{
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new PauseIterator(Owner);
		}

		[Serializable]
		internal sealed class PauseIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal DFGame Owner;

			public PauseIterator(DFGame owner)
			{
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Owner.monster_master_.SetLocked(true);
				return Yield(2, Owner.StartCoroutine_Auto(Owner.monster_master_.PlayHideSequence()));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Keeps only Owner and hands it to each new ResumeIterator.
	/// </summary>
	[Serializable]
	internal sealed class ResumeCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFGame Owner;

		public ResumeCoroutine(DFGame owner)
		{
			this.Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ResumeIterator(Owner);
		}

		[Serializable]
		internal sealed class ResumeIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;

			internal DFGame Owner;

			public ResumeIterator(DFGame owner)
			{
				this.Owner = owner;
			}
		}
	}

	/// <summary>
	/// Opens a URL, then waits in two phases. First it waits LOAD_BUFFER_DURATION through
	/// WaitForSeconds, which follows Time.timeScale. Then it polls every frame on
	/// Time.realtimeSinceStartup, which does not follow timeScale, until WEB_WAIT_MAX_DURATION has
	/// passed since the URL was opened.
	/// </summary>
	[Serializable]
	internal sealed class TimedCoroutine : Boo.Lang.GenericGenerator<object>
	{
		internal string Name;

		internal DFGame Owner;

		public TimedCoroutine(string name, DFGame owner)
		{
			this.Name = name;
			this.Owner = owner;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new TimedIterator(Name, Owner);
		}

		[Serializable]
		internal sealed class TimedIterator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			/// <summary>
			/// Taken from realtimeSinceStartup just before the URL is opened, so the limit counts
			/// from that moment.
			/// </summary>
			internal float StartTime;

			internal bool Flag;

			internal float Delay;

			internal string Name;

			internal DFGame Owner;

			public TimedIterator(string name, DFGame owner)
			{
				this.Name = name;
				this.Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Flag = false;
				StartTime = Time.realtimeSinceStartup;
				// Delay is captured at the start, so changing WEB_WAIT_MAX_DURATION later does not
				// affect a wait already running.
				Delay = DFGame.WEB_WAIT_MAX_DURATION;
				Application.OpenURL(Name);
				// With a buffer of 1 and a limit of 3 seconds at normal time scale, about 2
				// seconds of polling follow. If the buffer already covers the limit, the check
				// below passes on the first resume.
				return Yield(2, new WaitForSeconds(DFGame.LOAD_BUFFER_DURATION));
			resume2:
				if (Time.realtimeSinceStartup - StartTime < Delay)
				{
					return YieldDefault(2);
				}
				// Flag turns true only once the full limit has passed.
				Flag = true;
				return YieldDefault(1);
			}
		}
	}
}
