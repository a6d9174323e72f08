/*
 * Holds small callback objects, each capturing the lobby owner and one piece of state, so that a
 * later button press, overlay choice or network reply can act on them. The sprite-gathering
 * methods may fade a board character or clear the preview panel. They then append animations from
 * the shared SpriteCache for an entry and for each member whose profile DataManager can resolve.
 * The coroutine starters launch owner routines, and the overlay actions show messages or confirm
 * popups and may open a binding's Footer address. Every response handler follows the same pattern:
 * a failed reply shows DFNetwork's resolved message with an owner panel method as callback, and a
 * successful reply stores data under a loaded key and refreshes the packages panel.
 */
using System;

using Boo.Lang;

using UnityEngine;

using Object = System.Object;
using Array = System.Array;
using Type = System.Type;
using String = System.String;


using System.Collections.Generic;

using Core;

public partial class DFLobbyMaster : JObject
{
	internal sealed partial class SpriteCollectionBuilder
	{
		/// <summary>
		/// Appends the target's own animation first and then one per resolvable member, so the list
		/// order is the target followed by its members in member-id order.
		/// </summary>
		public void AddSpriteEntries(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
		{
			// The board character index and the fade duration both come from the embedded loader;
			// the duration is an int cast to float, so it is always a whole number of units.
			Owner.BoardCharacters[EmbeddedResourceLoader.ReadInt(130468)].FadeOut((float)EmbeddedResourceLoader.ReadInt(130472));
			animations.Add(SpriteCache.GetInstance().GetAnimation(Source.Target.GetAnimationName()));
			// The start index and the stride are both read from the loader, and
			// GetMemberIds().Count is fetched again on every pass, so the bound follows the list
			// as it stands at each check.
			for (int i = EmbeddedResourceLoader.ReadInt(130476); i < Source.Target.GetMemberIds().Count; i += EmbeddedResourceLoader.ReadInt(130480))
			{
				PlayerProfile profile = DataManager.GetInstance().GetProfile(Source.Target.GetMemberIds()[i]);
				// Members without a resolvable profile are skipped, so the list can end up shorter
				// than the member count plus one.
				if (profile != null)
				{
					animations.Add(SpriteCache.GetInstance().GetAnimation(profile.GetAnimationName()));
				}
			}
		}
	}

	[Serializable]
	internal sealed class FadeOutAction
	{
		internal DFLobbyMaster Owner;
		internal DFLobbyMaster.LobbyStage Info;

		public FadeOutAction(DFLobbyMaster owner, DFLobbyMaster.LobbyStage info)
		{
			Owner = owner;
			Info = info;
		}

		/// <summary>
		/// Performs the same fade as AddSpriteEntries but adds only the stage value's animation,
		/// with no member loop.
		/// </summary>
		public void FadeOut(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
		{
			Owner.BoardCharacters[EmbeddedResourceLoader.ReadInt(130484)].FadeOut((float)EmbeddedResourceLoader.ReadInt(130488));
			animations.Add(SpriteCache.GetInstance().GetAnimation(Info.Value.GetAnimationName()));
		}
	}

	[Serializable]
	internal sealed class CoroutineStarter
	{
		internal DFLobbyMaster Owner;
		internal DFLobbyMaster.LobbyOption Request;

		public CoroutineStarter(DFLobbyMaster owner, DFLobbyMaster.LobbyOption request)
		{
			Owner = owner;
			Request = request;
		}

		/// <summary>
		/// Runs the owner's refresh routine on the request's Record and returns the Coroutine
		/// handle, so the caller can yield on it or stop it.
		/// </summary>
		public Coroutine StartRequest()
		{
			return Owner.StartCoroutine(Owner.RefreshLobbyRoutine(Request.Record));
		}
	}

	[Serializable]
	internal sealed class RequestSpriteBuilder
	{
		internal DFLobbyMaster Owner;
		internal DFLobbyMaster.LobbyOption Request;

		public RequestSpriteBuilder(DFLobbyMaster owner, DFLobbyMaster.LobbyOption request)
		{
			Owner = owner;
			Request = request;
		}

		public void AppendSprites(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
		{
			// Clears the preview panel instead of fading a board character; no animation is added
			// for the Record itself, only for its members.
			Owner.previewPanel.Clear();
			// Uses the same loader-driven start and stride as the other member loops, with the
			// count re-read on every check.
			for (int i = EmbeddedResourceLoader.ReadInt(130492); i < Request.Record.GetMemberIds().Count; i += EmbeddedResourceLoader.ReadInt(130496))
			{
				PlayerProfile profile = DataManager.GetInstance().GetProfile(Request.Record.GetMemberIds()[i]);
				if (profile != null)
				{
					animations.Add(SpriteCache.GetInstance().GetAnimation(profile.GetAnimationName()));
				}
			}
		}
	}

	[Serializable]
	internal sealed class ResetAction
	{
		internal DFLobbyMaster.EntryHolder Target;
		internal DFLobbyMaster Owner;

		public ResetAction(DFLobbyMaster.EntryHolder target, DFLobbyMaster owner)
		{
			Target = target;
			Owner = owner;
		}

		public void ResetAndSwitch()
		{
			// The fade is requested before the sync routine starts, so both begin from the same
			// call.
			Owner.BoardCharacters[EmbeddedResourceLoader.ReadInt(130500)].FadeOut((float)EmbeddedResourceLoader.ReadInt(130504));
			Owner.StartSyncRoutine(Target.Entry);
		}
	}

	[Serializable]
	internal sealed class SpriteAnimationCollector
	{
		internal DFLobbyMaster.EntryHolder Info;
		internal DFLobbyMaster Owner;

		public SpriteAnimationCollector(DFLobbyMaster.EntryHolder info, DFLobbyMaster owner)
		{
			Info = info;
			Owner = owner;
		}

		public void AddSpriteAnimations(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
		{
			// Follows the same sequence as AddSpriteEntries, driven by the holder's Entry: fade,
			// then the entry's animation, then the member animations.
			Owner.BoardCharacters[EmbeddedResourceLoader.ReadInt(130508)].FadeOut((float)EmbeddedResourceLoader.ReadInt(130512));
			animations.Add(SpriteCache.GetInstance().GetAnimation(Info.Entry.GetAnimationName()));
			for (int i = EmbeddedResourceLoader.ReadInt(130516); i < Info.Entry.GetMemberIds().Count; i += EmbeddedResourceLoader.ReadInt(130520))
			{
				PlayerProfile profile = DataManager.GetInstance().GetProfile(Info.Entry.GetMemberIds()[i]);
				if (profile != null)
				{
					animations.Add(SpriteCache.GetInstance().GetAnimation(profile.GetAnimationName()));
				}
			}
		}
	}

	[Serializable]
	internal sealed class ReconnectStarter
	{
		internal DFLobbyMaster Owner;
		internal DFLobbyMaster.ConnectionInfo Request;

		public ReconnectStarter(DFLobbyMaster owner, DFLobbyMaster.ConnectionInfo request)
		{
			Owner = owner;
			Request = request;
		}

		public Coroutine RunReconnect()
		{
			// Starts the owner's message routine on the Reward carried by the connection info and
			// returns its Coroutine handle.
			return Owner.StartCoroutine(Owner.HandleMessageRoutine(Request.Reward));
		}
	}

	[Serializable]
	internal sealed class ReconnectSpriteBuilder
	{
		internal DFLobbyMaster Owner;
		internal DFLobbyMaster.ConnectionInfo Request;

		public ReconnectSpriteBuilder(DFLobbyMaster owner, DFLobbyMaster.ConnectionInfo request)
		{
			Owner = owner;
			Request = request;
		}

		public void AppendSpriteCollections(List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations)
		{
			// Clears the preview panel first, then adds the Reward's animation ahead of its
			// members' animations.
			Owner.previewPanel.Clear();
			animations.Add(SpriteCache.GetInstance().GetAnimation(Request.Reward.GetAnimationName()));
			for (int i = EmbeddedResourceLoader.ReadInt(130524); i < Request.Reward.GetMemberIds().Count; i += EmbeddedResourceLoader.ReadInt(130528))
			{
				PlayerProfile profile = DataManager.GetInstance().GetProfile(Request.Reward.GetMemberIds()[i]);
				if (profile != null)
				{
					animations.Add(SpriteCache.GetInstance().GetAnimation(profile.GetAnimationName()));
				}
			}
		}
	}

	[Serializable]
	internal sealed class FlagOnAction
	{
		internal DFLobbyMaster.ConnectionSettings Settings;

		public FlagOnAction(DFLobbyMaster.ConnectionSettings settings)
		{
			Settings = settings;
		}

		public bool SetPrimaryFlag()
		{
			// Any nonzero loaded int yields true; the same value is written to IsActive and
			// returned, so a caller can branch on it directly.
			bool value = EmbeddedResourceLoader.ReadInt(130532) != 0;
			Settings.IsActive = value;
			return value;
		}
	}

	[Serializable]
	internal sealed class FlagOffAction
	{
		internal DFLobbyMaster.ConnectionSettings Settings;

		public FlagOffAction(DFLobbyMaster.ConnectionSettings settings)
		{
			Settings = settings;
		}

		public bool SetSecondaryFlag()
		{
			// Mirrors SetPrimaryFlag but writes IsLocked, using its own loader entry.
			bool value = EmbeddedResourceLoader.ReadInt(130536) != 0;
			Settings.IsLocked = value;
			return value;
		}
	}

	[Serializable]
	internal sealed class ConnectAction
	{
		internal DFLobbyMaster.ConnectionSettings Settings;
		internal DFLobbyMaster Owner;

		public ConnectAction(DFLobbyMaster.ConnectionSettings settings, DFLobbyMaster owner)
		{
			Settings = settings;
			Owner = owner;
		}

		public void ConnectWith()
		{
			// Hands the settings' Info, panel object and button object to the owner before the
			// button's click handler is replaced with null; if OnSpawnedPanel throws, the handler
			// is left as it was.
			Owner.OnSpawnedPanel(Settings.Info, Settings.PanelObject, Settings.ButtonObject);
			Settings.Button.SetClickHandler((ICallable)null);
		}
	}

	[Serializable]
	internal sealed class RewardClaimRoutine
	{
		internal DFLobbyMaster.CountHolder Info;
		internal DFLobbyMaster Owner;

		public RewardClaimRoutine(DFLobbyMaster.CountHolder info, DFLobbyMaster owner)
		{
			Info = info;
			Owner = owner;
		}

		public void ShowLoadingAndConnect()
		{
			// Any overlay is hidden before the loading indicator appears, so the two are not shown
			// together.
			DFOverlay.GetInstance().Hide();
			DFOverlay.GetInstance().ShowLoading();
			// The request name is Count's ToString text, so a Count of 42 sends "42"; exceptions
			// go to the shared EXCEPTION_CB and the reply goes to the owner's ShowResultMessage.
			DFNetwork.GetInstance().RequestByNameCoroutine(Info.Count.ToString(), DFNetwork.EXCEPTION_CB, (ICallable)new CompilerGenerated.ErrorCallback(Owner.ShowResultMessage));
		}
	}

	[Serializable]
	internal sealed class ApplyRequestAction
	{
		internal DFLobbyMaster Owner;
		internal DFLobbyMaster.ButtonBinding Info;

		public ApplyRequestAction(DFLobbyMaster owner, DFLobbyMaster.ButtonBinding info)
		{
			Owner = owner;
			Info = info;
		}

		public void ApplyRequest()
		{
			// Applies the binding's Title to its Button through the owner; ApplyRequestAlternate
			// makes the identical call and differs only in constructor argument order.
			Owner.ApplyButtonImage(Info.Button, Info.Title);
		}
	}

	[Serializable]
	internal sealed class OverlayMessageAction
	{
		internal DFLobbyMaster.ButtonBinding Info;

		public OverlayMessageAction(DFLobbyMaster.ButtonBinding info)
		{
			Info = info;
		}

		public void ShowOverlayMessage()
		{
			// Uses the binding's own Options as the message choices and passes no callback.
			DFOverlay.GetInstance().ShowMessage(Info.Subtitle, Info.Options, (ICallable)null);
		}
	}

	[Serializable]
	internal sealed class OverlayEmptyMessageAction
	{
		internal DFLobbyMaster.ButtonBinding Info;

		public OverlayEmptyMessageAction(DFLobbyMaster.ButtonBinding info)
		{
			Info = info;
		}

		public void ShowEmptyOverlayMessage()
		{
			// The choices array is newly allocated at a loaded length, so every entry is null; a
			// length of 2 gives two null entries.
			DFOverlay.GetInstance().ShowMessage(Info.Subtitle, new string[EmbeddedResourceLoader.ReadInt(130540)], (ICallable)null);
		}
	}

	[Serializable]
	internal sealed class ApplyRequestAlternate
	{
		internal DFLobbyMaster.ButtonBinding Info;
		internal DFLobbyMaster Owner;

		public ApplyRequestAlternate(DFLobbyMaster.ButtonBinding info, DFLobbyMaster owner)
		{
			Info = info;
			Owner = owner;
		}

		public void ApplyRequestDirect()
		{
			Owner.ApplyButtonImage(Info.Button, Info.Title);
		}
	}

	[Serializable]
	internal sealed class OpenUrlAction
	{
		internal DFLobbyMaster.ButtonBinding Info;

		public OpenUrlAction(DFLobbyMaster.ButtonBinding info)
		{
			Info = info;
		}

		public void OpenUrlAndHideOverlay()
		{
			// Hides the overlay first, then opens Footer; OpenUrlDirectAction opens the same
			// address without hiding anything.
			DFOverlay.GetInstance().Hide();
			Application.OpenURL(Info.Footer);
		}
	}

	[Serializable]
	internal sealed class OverlayUrlAction
	{
		internal DFLobbyMaster.ButtonBinding Info;

		public OverlayUrlAction(DFLobbyMaster.ButtonBinding info)
		{
			Info = info;
		}

		public void ShowUrlOverlay()
		{
			// Confirming runs a fresh OpenUrlAction over the same binding, which hides the overlay
			// and opens Footer; the second callback is passed as null.
			DFOverlay.GetInstance().ShowConfirmPopup(Info.Description, new string[EmbeddedResourceLoader.ReadInt(130544)], (ICallable)new CompilerGenerated.VoidCallback(new DFLobbyMaster.OpenUrlAction(Info).OpenUrlAndHideOverlay), (ICallable)null);
		}
	}

	[Serializable]
	internal sealed class OpenUrlDirectAction
	{
		internal DFLobbyMaster.ButtonBinding Info;

		public OpenUrlDirectAction(DFLobbyMaster.ButtonBinding info)
		{
			Info = info;
		}

		public void OpenUrl()
		{
			Application.OpenURL(Info.Footer);
		}
	}

	[Serializable]
	internal sealed class OverlayOpenAction
	{
		internal DFLobbyMaster.ButtonBinding Info;

		public OverlayOpenAction(DFLobbyMaster.ButtonBinding info)
		{
			Info = info;
		}

		public void ShowOverlay()
		{
			// Shows Description rather than Subtitle, with a newly allocated, all-null choices
			// array and no callback.
			DFOverlay.GetInstance().ShowMessage(Info.Description, new string[EmbeddedResourceLoader.ReadInt(130548)], (ICallable)null);
		}
	}

	[Serializable]
	internal sealed class LoginResponseHandler
	{
		internal DFLobbyMaster Owner;
		internal DFLobbyMaster.IndexBundle Result;

		public LoginResponseHandler(DFLobbyMaster owner, DFLobbyMaster.IndexBundle result)
		{
			Owner = owner;
			Result = result;
		}

		public void HandleLoginResponse(object error, int code, Dictionary<string, object> response)
		{
			// A reply fails when Boo's truth conversion treats the error as true or when the code
			// differs from the loaded success code; either case shows the resolved message with
			// ReloadGuildPanel as its callback.
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.ReadInt(130552))
			{
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[EmbeddedResourceLoader.ReadInt(130556)], (ICallable)new CompilerGenerated.VoidCallback(Owner.ReloadGuildPanel));
			}
			else
			{
				// On success, Indices is stored under a string key read from the secondary loader;
				// all four handlers use that same key before refreshing the packages panel.
				Result.Parameters[SecondaryResourceLoader.ReadString(141850)] = Result.Indices;
				Owner.RefreshPackagesPanel();
			}
		}
	}

	[Serializable]
	internal sealed class ListResponseHandler
	{
		internal DFLobbyMaster Owner;
		internal DFLobbyMaster.IndexBundle Result;

		public ListResponseHandler(DFLobbyMaster owner, DFLobbyMaster.IndexBundle result)
		{
			Owner = owner;
			Result = result;
		}

		public void HandleListResponse(object error, int code, Dictionary<string, object> response)
		{
			// Follows the same test as HandleLoginResponse, but a failure hands ResetGuildPanel to
			// the message.
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.ReadInt(130560))
			{
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[EmbeddedResourceLoader.ReadInt(130564)], (ICallable)new CompilerGenerated.VoidCallback(Owner.ResetGuildPanel));
			}
			else
			{
				// On success, stores the result of IndexList.ToArray() rather than the list itself
				// under the shared key.
				Result.Parameters[SecondaryResourceLoader.ReadString(141850)] = Result.IndexList.ToArray();
				Owner.RefreshPackagesPanel();
			}
		}
	}

	[Serializable]
	internal sealed class SettingsResponseHandler
	{
		internal DFLobbyMaster.ListHolder Holder;
		internal DFLobbyMaster Owner;

		public SettingsResponseHandler(DFLobbyMaster.ListHolder holder, DFLobbyMaster owner)
		{
			Holder = holder;
			Owner = owner;
		}

		public void HandleSettingsResponse(object error, int code, Dictionary<string, object> response)
		{
			// A failure here hands RestartGuildPanel to the message; a success stores Slots in the
			// holder's Arguments.
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.ReadInt(130568))
			{
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[EmbeddedResourceLoader.ReadInt(130572)], (ICallable)new CompilerGenerated.VoidCallback(Owner.RestartGuildPanel));
			}
			else
			{
				Holder.Arguments[SecondaryResourceLoader.ReadString(141850)] = Holder.Slots;
				Owner.RefreshPackagesPanel();
			}
		}
	}

	[Serializable]
	internal sealed class SaveResponseHandler
	{
		internal DFLobbyMaster.ListHolder Holder;
		internal DFLobbyMaster Owner;

		public SaveResponseHandler(DFLobbyMaster.ListHolder holder, DFLobbyMaster owner)
		{
			Holder = holder;
			Owner = owner;
		}

		public void HandleSaveResponse(object error, int code, Dictionary<string, object> response)
		{
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.ReadInt(130576))
			{
				// A failure hands ReopenGuildPanel to the message.
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[EmbeddedResourceLoader.ReadInt(130580)], (ICallable)new CompilerGenerated.VoidCallback(Owner.ReopenGuildPanel));
			}
			else
			{
				// On success, stores SlotList.ToArray() under the shared key and then refreshes
				// the packages panel.
				Holder.Arguments[SecondaryResourceLoader.ReadString(141850)] = Holder.SlotList.ToArray();
				Owner.RefreshPackagesPanel();
			}
		}
	}
}
