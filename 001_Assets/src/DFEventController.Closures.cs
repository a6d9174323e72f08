/*
 * Holds the deferred callbacks and resumable coroutine steps that DFEventController hands to the
 * network layer, the overlay popups, the hit manager and its own coroutine scheduler. Each small
 * class keeps the controller and/or a shared state object passed in by the caller and exposes one
 * method that runs later. Any change it makes to the shared state is seen by every other closure
 * built over the same object. Network flows follow one path: a sender closes the confirm popup,
 * shows loading and starts a request, and the reply handler hides loading and then either shows a
 * message with a retry-style callback or stores the reply data and sets a flag. The enumerator
 * classes advance through numbered states on each MoveNext, wait on coroutines started on the
 * controller, and usually finish by clearing eventRunning or bailing out when eventData changed
 * while they waited.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Object = System.Object;
using System.Collections;
using System.Collections.Generic;
using Core;

public partial class DFEventController : JObject
{
	internal sealed partial class NamedFlagHolder
	{
		/// <summary>
		/// Reply handler for the request started by RequestSender.Send. Loading is hidden before
		/// the branch, so the overlay leaves its loading state whether the call failed or
		/// succeeded.
		/// </summary>
		public void OnResult(object error, int status, System.Collections.Generic.Dictionary<string, object> data)
		{
			DFOverlay.GetInstance().HideLoading();
			// Error and unexpected status are treated alike: a non-null error or any status other
			// than the expected value takes the message path.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(error, null) || status != EmbeddedResourceLoader.bxn(76362))
			{
				// The dialog's callback is a NamedFlagToggler built over the same State object, so
				// whatever that callback changes lands on the state this request belonged to. The
				// button-label array only has its length set here and holds null entries.
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new System.String[EmbeddedResourceLoader.bxn(76366)], new CompilerGenerated.CallableWrapper(new DFEventController.NamedFlagToggler(State).ToggleNamedFlag));
			}
			else
			{
				// The reply dictionary is stored before the flag is written, so the payload is
				// already in place once isActive changes.
				State.payload = data;
				State.isActive = EmbeddedResourceLoader.bxn(76370) != 0;
			}
		}
	}

	/// <summary>
	/// Captures the controller and a CharacterFade state so a confirm action can send the request
	/// later. Both fields are set once in the constructor and never replaced.
	/// </summary>
	[Serializable]
	internal sealed class RequestSender
	{
		internal DFEventController Controller;

		internal DFEventController.CharacterFade State;

		public RequestSender(DFEventController controller, DFEventController.CharacterFade state)
		{
			Controller = controller;
			State = state;
		}

		public void Send()
		{
			// Closes the confirm popup and shows loading before the request starts.
			// NamedFlagHolder.OnResult hides the loading overlay again when the reply arrives.
			DFOverlay.GetInstance().CloseConfirmPopup();
			DFOverlay.GetInstance().ShowLoading();
			// The URL comes from State.name and the extra argument from eventParameters under a
			// fixed key. "as string" yields null instead of throwing when the stored value has
			// another type. A new NamedFlagHolder is built per request but shares State, so the
			// reply writes into the same state the sender read from.
			DFNetwork.GetInstance().RequestUrlCoroutine(State.name, EmbeddedResourceLoader.bxn(76374), Controller.eventParameters[SecondaryResourceLoader.bxs(116646)] as string, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFEventController.NamedFlagHolder(State).OnResult));
		}
	}

	[Serializable]
	internal sealed class SessionCompletion
	{
		internal DFEventController.CharacterFade State;

		public SessionCompletion(DFEventController.CharacterFade state)
		{
			State = state;
		}

		/// <summary>
		/// Sets isActive, records State.name through PlayerProgress, then closes the confirm popup
		/// and shows loading. Nothing here hides that loading overlay again.
		/// </summary>
		public void Complete()
		{
			State.isActive = EmbeddedResourceLoader.bxn(76378) != 0;
			PlayerProgress.mbt().__nc04b5bb1a5b2eb3e9cd48054(State.name);
			DFOverlay.GetInstance().CloseConfirmPopup();
			DFOverlay.GetInstance().ShowLoading();
		}
	}

	[Serializable]
	internal sealed class FlagGetter
	{
		internal DFEventController.NamedEventState State;

		public FlagGetter(DFEventController.NamedEventState state)
		{
			State = state;
		}

		/// <summary>
		/// The assignment inside the return both writes isLocked on the shared state and returns
		/// the written value. Calling Get is therefore a setter whose result is also the new flag,
		/// which is how ConfirmCallback uses it as a dialog callback.
		/// </summary>
		public bool Get()
		{
			DFEventController.NamedEventState state = State;
			return state.isLocked = EmbeddedResourceLoader.bxn(76382) != 0;
		}
	}

	[Serializable]
	internal sealed class ConfirmCallback
	{
		internal DFEventController.NamedEventState State;

		public ConfirmCallback(DFEventController.NamedEventState state)
		{
			State = state;
		}

		/// <summary>
		/// Same shape as NamedFlagHolder.OnResult, but for a NamedEventState. It hides loading,
		/// then either reports the failure or stores the payload and sets isLocked.
		/// </summary>
		public void OnConfirm(object error, int status, System.Collections.Generic.Dictionary<string, object> data)
		{
			DFOverlay.GetInstance().HideLoading();
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(error, null) || status != EmbeddedResourceLoader.bxn(76386))
			{
				// On failure, the dialog's callback is FlagGetter.Get over the same State, so
				// dismissing the message writes isLocked.
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new System.String[EmbeddedResourceLoader.bxn(76390)], new CompilerGenerated.CallableWrapper(new DFEventController.FlagGetter(State).Get));
			}
			else
			{
				// On success, the payload is stored first and isLocked is written after it.
				State.payload = data;
				State.isLocked = EmbeddedResourceLoader.bxn(76394) != 0;
			}
		}
	}

	[Serializable]
	internal sealed class ConfirmRequestSender
	{
		internal DFEventController Controller;

		internal DFEventController.NamedEventState State;

		public ConfirmRequestSender(DFEventController controller, DFEventController.NamedEventState state)
		{
			Controller = controller;
			State = state;
		}

		/// <summary>
		/// Mirrors RequestSender.Send for a NamedEventState. The URL comes from State.label and the
		/// argument from pendingLoadArgs instead of eventParameters, using the same key. The reply
		/// goes to a fresh ConfirmCallback sharing State.
		/// </summary>
		public void Send()
		{
			DFOverlay.GetInstance().CloseConfirmPopup();
			DFOverlay.GetInstance().ShowLoading();
			UnityEngine.Coroutine w = DFNetwork.GetInstance().RequestUrlCoroutine(State.label, EmbeddedResourceLoader.bxn(76398), Controller.pendingLoadArgs[SecondaryResourceLoader.bxs(116646)] as string, DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new DFEventController.ConfirmCallback(State).OnConfirm));
		}
	}

	[Serializable]
	internal sealed class ConfirmCompletion
	{
		internal DFEventController.NamedEventState State;

		public ConfirmCompletion(DFEventController.NamedEventState state)
		{
			State = state;
		}

		/// <summary>
		/// The NamedEventState counterpart of SessionCompletion.Complete. It writes isLocked,
		/// records State.label through PlayerProgress, closes the confirm popup and leaves loading
		/// shown.
		/// </summary>
		public void Complete()
		{
			State.isLocked = EmbeddedResourceLoader.bxn(76402) != 0;
			PlayerProgress.mbt().__nc04b5bb1a5b2eb3e9cd48054(State.label);
			DFOverlay.GetInstance().CloseConfirmPopup();
			DFOverlay.GetInstance().ShowLoading();
		}
	}

	[Serializable]
	internal sealed class StateFlagGetter
	{
		internal DFEventController.DamageInfo State;

		public StateFlagGetter(DFEventController.DamageInfo state)
		{
			State = state;
		}

		/// <summary>
		/// Writes isFirst on the shared DamageInfo and returns the written value, in the same way
		/// FlagGetter.Get does.
		/// </summary>
		public bool Get()
		{
			DFEventController.DamageInfo state = State;
			return state.isFirst = EmbeddedResourceLoader.bxn(76406) != 0;
		}
	}

	[Serializable]
	internal sealed class PauseFlagGetter
	{
		internal DFEventController.DamageInfo State;

		public PauseFlagGetter(DFEventController.DamageInfo state)
		{
			State = state;
		}

		public bool Get()
		{
			DFEventController.DamageInfo state = State;
			// Writes isSecond on the shared DamageInfo and returns it. This pairs with
			// StateFlagGetter, which writes isFirst on the same kind of state.
			return state.isSecond = EmbeddedResourceLoader.bxn(76410) != 0;
		}
	}

	[Serializable]
	internal sealed class ArrayRunner
	{
		internal DFEventController.CharacterGroupState State;

		public ArrayRunner(DFEventController.CharacterGroupState state)
		{
			State = state;
		}

		/// <summary>
		/// Only choice 0 does anything; any other choice returns without a sound or a state change.
		/// With an empty characters array the sound still plays but no character hops.
		/// </summary>
		public void Run(int choice)
		{
			if (choice == 0)
			{
				DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5867));
				State.count = EmbeddedResourceLoader.bxn(76414);
				// The loop counter is State.count on the shared object, not a local variable.
				// After the loop it holds the first index at or past characters.Length, and every
				// closure sharing State sees that value.
				for (; State.count < State.characters.Length; State.count = State.count + EmbeddedResourceLoader.bxn(76418))
				{
					State.characters[State.count].StartHopping();
				}
			}
		}
	}

	[Serializable]
	internal sealed class ArrayFlagGetter
	{
		internal DFEventController.CharacterGroupState State;

		public ArrayFlagGetter(DFEventController.CharacterGroupState state)
		{
			State = state;
		}

		/// <summary>
		/// Writes isReady on the shared CharacterGroupState and returns the written value.
		/// </summary>
		public bool Get()
		{
			DFEventController.CharacterGroupState state = State;
			return state.isReady = EmbeddedResourceLoader.bxn(76422) != 0;
		}
	}

	[Serializable]
	internal sealed class SecondArrayRunner
	{
		internal DFEventController.CharacterListState State;

		public SecondArrayRunner(DFEventController.CharacterListState state)
		{
			State = state;
		}

		/// <summary>
		/// Same logic as ArrayRunner.Run, but it walks characterList and keeps its counter in
		/// State.index.
		/// </summary>
		public void Run(int choice)
		{
			if (choice == 0)
			{
				DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5867));
				State.index = EmbeddedResourceLoader.bxn(76426);
				for (; State.index < State.characterList.Length; State.index = State.index + EmbeddedResourceLoader.bxn(76430))
				{
					State.characterList[State.index].StartHopping();
				}
			}
		}
	}

	[Serializable]
	internal sealed class SecondArrayFlagGetter
	{
		internal DFEventController.CharacterListState State;

		public SecondArrayFlagGetter(DFEventController.CharacterListState state)
		{
			State = state;
		}

		/// <summary>
		/// Writes isDone on the shared CharacterListState and returns the written value.
		/// </summary>
		public bool Get()
		{
			DFEventController.CharacterListState state = State;
			return state.isDone = EmbeddedResourceLoader.bxn(76434) != 0;
		}
	}

	[Serializable]
	internal sealed class EffectTrigger
	{
		internal DFEventController Controller;

		internal DFEventController.MonsterSealState State;

		public EffectTrigger(DFEventController controller, DFEventController.MonsterSealState state)
		{
			Controller = controller;
			State = state;
		}

		public void Trigger()
		{
			// By De Morgan, !(a != x || !b) means a == x && b. The balloon is shown only when
			// eventData's value equals the expected number and the board master's check also
			// returns true.
			if (!(Controller.eventData.__nab897fbdedfa502b2d839b6a() != EmbeddedResourceLoader.bxn(76438) || !Controller.boardMaster.__nc3c2c3dcff3b4badbcd94162(EmbeddedResourceLoader.bxn(76442) != 0)))
			{
				State.characters[EmbeddedResourceLoader.bxn(76446)].ShowSpeechBalloon(SecondaryResourceLoader.bxs(116659), EmbeddedResourceLoader.ste(76450), (float)EmbeddedResourceLoader.bxn(76454));
				if (((JObject)Controller).IsBeforeTickLimit(State.sealIndex))
				{
				}
			}
		}
	}

	[Serializable]
	internal sealed class PositionLayout
	{
		internal DFEventController Controller;

		internal DFEventController.MonsterSealState State;

		public PositionLayout(DFEventController controller, DFEventController.MonsterSealState state)
		{
			Controller = controller;
			State = state;
		}

		public void Layout()
		{
			// The base vector is added to (constant, State.delay, constant), so State.delay moves
			// the effect object only along its local y axis. A delay larger by 1 sits exactly 1
			// unit higher.
			Controller.effectObjects[EmbeddedResourceLoader.bxn(76458)].transform.localPosition = new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(76462), EmbeddedResourceLoader.bxn(76466), EmbeddedResourceLoader.bxn(76470)) + new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(76474), State.delay, EmbeddedResourceLoader.bxn(76478));
			// After the move, two effect-object slots are switched on or off. Each slot gets its
			// own flag value from the resource loader.
			Controller.effectObjects[EmbeddedResourceLoader.bxn(76482)].SetActive(EmbeddedResourceLoader.bxn(76486) != 0);
			Controller.effectObjects[EmbeddedResourceLoader.bxn(76490)].SetActive(EmbeddedResourceLoader.bxn(76494) != 0);
		}
	}

	[Serializable]
	internal sealed class PositionLayoutDiagonal
	{
		internal DFEventController Controller;

		internal DFEventController.MonsterSealState State;

		public PositionLayoutDiagonal(DFEventController controller, DFEventController.MonsterSealState state)
		{
			Controller = controller;
			State = state;
		}

		public void Layout()
		{
			// The offset's x part is delay times a square root divided by a constant, and its y
			// part is minus delay divided by another constant. Both parts scale linearly with
			// State.delay, so doubling the delay doubles the offset along the same slanted line,
			// while the z part stays fixed.
			Controller.effectObjects[EmbeddedResourceLoader.bxn(76498)].transform.localPosition = new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(76502), EmbeddedResourceLoader.bxn(76506), EmbeddedResourceLoader.bxn(76510)) + new UnityEngine.Vector3(State.delay * UnityEngine.Mathf.Sqrt(EmbeddedResourceLoader.bxn(76514)) / EmbeddedResourceLoader.ste(76518), -State.delay / EmbeddedResourceLoader.ste(76522), EmbeddedResourceLoader.bxn(76526));
			// The effect-object toggles follow the same pattern as in PositionLayout.Layout. Their
			// slots and flags are looked up separately here.
			Controller.effectObjects[EmbeddedResourceLoader.bxn(76530)].SetActive(EmbeddedResourceLoader.bxn(76534) != 0);
			Controller.effectObjects[EmbeddedResourceLoader.bxn(76538)].SetActive(EmbeddedResourceLoader.bxn(76542) != 0);
		}
	}

	[Serializable]
	internal sealed class PositionLayoutMirrored
	{
		internal DFEventController Controller;

		internal DFEventController.MonsterSealState State;

		public PositionLayoutMirrored(DFEventController controller, DFEventController.MonsterSealState state)
		{
			Controller = controller;
			State = state;
		}

		public void Layout()
		{
			// This is the same formula as PositionLayoutDiagonal, except the x part is negated.
			// With equal constants, the object moves to the mirror image across the y axis, while
			// the downward y part is unchanged.
			Controller.effectObjects[EmbeddedResourceLoader.bxn(76546)].transform.localPosition = new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(76550), EmbeddedResourceLoader.bxn(76554), EmbeddedResourceLoader.bxn(76558)) + new UnityEngine.Vector3(-State.delay * UnityEngine.Mathf.Sqrt(EmbeddedResourceLoader.bxn(76562)) / EmbeddedResourceLoader.ste(76566), -State.delay / EmbeddedResourceLoader.ste(76570), EmbeddedResourceLoader.bxn(76574));
			Controller.effectObjects[EmbeddedResourceLoader.bxn(76578)].SetActive(EmbeddedResourceLoader.bxn(76582) != 0);
			Controller.effectObjects[EmbeddedResourceLoader.bxn(76586)].SetActive(EmbeddedResourceLoader.bxn(76590) != 0);
		}
	}

	[Serializable]
	internal sealed class EffectShower
	{
		internal DFEventController.MonsterSealState State;

		public EffectShower(DFEventController.MonsterSealState state)
		{
			State = state;
		}

		public void Show()
		{
			// The seal is refreshed before it is made visible, so it shows its updated content as
			// soon as it appears.
			State.seal.Refresh();
			((JObject)State.seal).SetVisible(EmbeddedResourceLoader.bxn(76594) != 0);
		}
	}

	[Serializable]
	internal sealed class ParticleSpawner
	{
		internal DFEventController.MonsterSealState State;

		internal DFEventController Controller;

		public ParticleSpawner(DFEventController.MonsterSealState state, DFEventController controller)
		{
			State = state;
			Controller = controller;
		}

		public void Spawn()
		{
			// UnityEngine.Random.value lies in [0, 1]. Subtracting a constant from each axis and
			// scaling the pair jitters the hit effect around the first monster's screen position,
			// with x and y drawn independently. A second effect, an OffsetTween, is then added to
			// the board master itself.
			Controller.boardMaster.GetHitManager().SpawnHitEffect(((JObject)State.monsters[EmbeddedResourceLoader.bxn(76598)]).GetScreenPosition() + new UnityEngine.Vector2(UnityEngine.Random.value - EmbeddedResourceLoader.ste(76602), UnityEngine.Random.value - EmbeddedResourceLoader.ste(76606)) * (float)EmbeddedResourceLoader.bxn(76610), EmbeddedResourceLoader.bxn(76614), (float)EmbeddedResourceLoader.bxn(76618));
			((JObject)Controller.boardMaster).AddEffect(new OffsetTween(EmbeddedResourceLoader.bxn(76622), EmbeddedResourceLoader.bxn(76626)));
		}
	}

	[Serializable]
	internal sealed class ColorPulse
	{
		internal DFEventController.MonsterHolder State;

		internal DFEventController Controller;

		public ColorPulse(DFEventController.MonsterHolder state, DFEventController controller)
		{
			State = state;
			Controller = controller;
		}

		/// <summary>
		/// Tints the monster, starts its flinch, and clears the monster's existing effects before
		/// adding the scale and move tweens, so earlier tweens do not keep running alongside the
		/// new ones. The monster is then made visible or hidden according to its flag.
		/// </summary>
		public void Pulse()
		{
			State.monster.SetColor(new UnityEngine.Color(EmbeddedResourceLoader.bxn(76630), EmbeddedResourceLoader.bxn(76634), EmbeddedResourceLoader.bxn(76638)));
			float num = State.monster.BeginFlinch();
			((JObject)State.monster).ClearEffects();
			((JObject)State.monster).AddEffectWithDuration(new ScaleTween(EmbeddedResourceLoader.bxn(76642), EmbeddedResourceLoader.bxn(76646), EmbeddedResourceLoader.ste(76650)), EmbeddedResourceLoader.ste(76654));
			((JObject)State.monster).AddEffectWithDuration(new TimedMoveTween(EmbeddedResourceLoader.ste(76658), EmbeddedResourceLoader.ste(76662), EmbeddedResourceLoader.ste(76666), (float)EmbeddedResourceLoader.bxn(76670)), EmbeddedResourceLoader.ste(76674));
			((JObject)State.monster).SetVisible(EmbeddedResourceLoader.bxn(76678) != 0);
			// effectObjects is used as a ring of reusable objects. effectIndex % Length picks the
			// slot, so with 3 objects and effectIndex 4 the slot is 1. An empty array makes this
			// integer modulo throw DivideByZeroException.
			Controller.effectObjects[Controller.effectIndex % Controller.effectObjects.Length].SetActive(EmbeddedResourceLoader.bxn(76682) != 0);
			// The slot is placed at the monster's local position plus a fixed offset. Its active
			// state is set before and after the move, each time with its own flag.
			Controller.effectObjects[Controller.effectIndex % Controller.effectObjects.Length].transform.localPosition = State.monster.cachedTransform.localPosition + new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(76686), EmbeddedResourceLoader.bxn(76690), EmbeddedResourceLoader.ste(76694));
			Controller.effectObjects[Controller.effectIndex % Controller.effectObjects.Length].SetActive(EmbeddedResourceLoader.bxn(76698) != 0);
			// effectIndex only ever grows and is never wrapped back. The modulo at each use keeps
			// it in range, so the next call reuses the following slot.
			Controller.effectIndex = Controller.effectIndex + EmbeddedResourceLoader.bxn(76702);
		}
	}

	[Serializable]
	internal sealed class ColorFlash
	{
		internal DFEventController Controller;

		internal DFEventController.MonsterRef State;

		public ColorFlash(DFEventController controller, DFEventController.MonsterRef state)
		{
			Controller = controller;
			State = state;
		}

		/// <summary>
		/// Same visual as ColorPulse.Pulse, but the tweens are added without a duration. It also
		/// uses the single Controller.effectObject instead of cycling through effectObjects, so
		/// repeated flashes move that one object.
		/// </summary>
		public void Flash()
		{
			State.monster.SetColor(new UnityEngine.Color(EmbeddedResourceLoader.bxn(76706), EmbeddedResourceLoader.bxn(76710), EmbeddedResourceLoader.bxn(76714)));
			State.monster.BeginFlinch();
			((JObject)State.monster).ClearEffects();
			((JObject)State.monster).AddEffect(new ScaleTween(EmbeddedResourceLoader.bxn(76718), EmbeddedResourceLoader.bxn(76722), EmbeddedResourceLoader.ste(76726)));
			((JObject)State.monster).AddEffect(new TimedMoveTween(EmbeddedResourceLoader.ste(76730), EmbeddedResourceLoader.ste(76734), EmbeddedResourceLoader.ste(76738), (float)EmbeddedResourceLoader.bxn(76742)));
			((JObject)State.monster).SetVisible(EmbeddedResourceLoader.bxn(76746) != 0);
			// The shared effectObject is set active, moved to the monster plus an offset, and then
			// set again. Flashing another monster pulls the same object away from the first one.
			Controller.effectObject.SetActive(EmbeddedResourceLoader.bxn(76750) != 0);
			Controller.effectObject.transform.localPosition = State.monster.cachedTransform.localPosition + new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(76754), EmbeddedResourceLoader.bxn(76758), EmbeddedResourceLoader.ste(76762));
			Controller.effectObject.SetActive(EmbeddedResourceLoader.bxn(76766) != 0);
		}
	}

	[Serializable]
	internal sealed class StatsUpdater
	{
		internal DFEventController Controller;

		internal DFEventController.CharacterCountState State;

		public StatsUpdater(DFEventController controller, DFEventController.CharacterCountState state)
		{
			Controller = controller;
			State = state;
		}

		/// <summary>
		/// Marks the character to skip its finish, then builds one dictionary holding a single
		/// entry. That same dictionary goes both to the PlayerProgress call, together with
		/// State.count, and to StartAttack, so both see identical entries before the bottom
		/// animation runs.
		/// </summary>
		public void Update()
		{
			State.character.SetSkipFinish();
			System.Collections.Generic.Dictionary<string, int> dictionary = new System.Collections.Generic.Dictionary<string, int>();
			dictionary[SecondaryResourceLoader.bxs(11058)] = EmbeddedResourceLoader.bxn(76770);
			int num = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__nbe09b0ecdafb69ffca8464eb((int[])null, dictionary, EmbeddedResourceLoader.bxn(76774) != 0, State.count, EmbeddedResourceLoader.bxn(76778) != 0, EmbeddedResourceLoader.bxn(76782) != 0);
			State.character.StartAttack((int[])null, EmbeddedResourceLoader.bxn(76786) != 0, (string)null, dictionary, EmbeddedResourceLoader.bxn(76790) != 0);
			Controller.boardMaster.GetDungeonMaster().AnimateBottom();
		}
	}

	[Serializable]
	internal sealed class SoundPlayer
	{
		internal DFEventController.CharacterArrayHolder State;

		public SoundPlayer(DFEventController.CharacterArrayHolder state)
		{
			State = state;
		}

		/// <summary>
		/// Shows a timed speech balloon over one character of State.characters; no audio call is
		/// made here.
		/// </summary>
		public void Play()
		{
			State.characters[EmbeddedResourceLoader.bxn(76794)].ShowSpeechBalloon(SecondaryResourceLoader.bxs(116686), EmbeddedResourceLoader.ste(76798));
		}
	}

	[Serializable]
	internal sealed class DamageTextSpawner
	{
		internal DFEventController.MonsterTarget State;

		internal DFEventController Controller;

		public DamageTextSpawner(DFEventController.MonsterTarget state, DFEventController controller)
		{
			State = state;
			Controller = controller;
		}

		public void Spawn()
		{
			// Spawns a hit effect near the target monster using the same jitter scheme as
			// ParticleSpawner: Random.value minus a constant on each axis, scaled, then added to
			// the screen position. The effect kind and its scale come from per-class constants.
			Controller.boardMaster.GetHitManager().SpawnHitEffect(((JObject)State.monster).GetScreenPosition() + new UnityEngine.Vector2(UnityEngine.Random.value - EmbeddedResourceLoader.ste(76802), UnityEngine.Random.value - EmbeddedResourceLoader.ste(76806)) * (float)EmbeddedResourceLoader.bxn(76810), EmbeddedResourceLoader.bxn(76814), (float)EmbeddedResourceLoader.bxn(76818));
		}
	}

	[Serializable]
	internal sealed class HealTextSpawner
	{
		internal DFEventController.MonsterSource State;

		internal DFEventController Controller;

		public HealTextSpawner(DFEventController.MonsterSource state, DFEventController controller)
		{
			State = state;
			Controller = controller;
		}

		public void Spawn()
		{
			// Same jittered spawn as DamageTextSpawner, but around State.monster of a
			// MonsterSource and with its own constants.
			Controller.boardMaster.GetHitManager().SpawnHitEffect(((JObject)State.monster).GetScreenPosition() + new UnityEngine.Vector2(UnityEngine.Random.value - EmbeddedResourceLoader.ste(76822), UnityEngine.Random.value - EmbeddedResourceLoader.ste(76826)) * (float)EmbeddedResourceLoader.bxn(76830), EmbeddedResourceLoader.bxn(76834), (float)EmbeddedResourceLoader.bxn(76838));
		}
	}

	[Serializable]
	internal sealed class ScoreTextSpawner
	{
		internal DFEventController Controller;

		internal DFEventController.BoardState State;

		public ScoreTextSpawner(DFEventController controller, DFEventController.BoardState state)
		{
			Controller = controller;
			State = state;
		}

		public void Spawn()
		{
			// Same jittered spawn, centred on the BoardState's monster.
			Controller.boardMaster.GetHitManager().SpawnHitEffect(((JObject)State.monster).GetScreenPosition() + new UnityEngine.Vector2(UnityEngine.Random.value - EmbeddedResourceLoader.ste(76842), UnityEngine.Random.value - EmbeddedResourceLoader.ste(76846)) * (float)EmbeddedResourceLoader.bxn(76850), EmbeddedResourceLoader.bxn(76854), (float)EmbeddedResourceLoader.bxn(76858));
		}
	}

	[Serializable]
	internal sealed class StatusTextSpawner
	{
		internal DFEventController Controller;

		internal DFEventController.CharacterState State;

		public StatusTextSpawner(DFEventController controller, DFEventController.CharacterState state)
		{
			Controller = controller;
			State = state;
		}

		public void Spawn()
		{
			// Same jittered spawn, centred on the CharacterState's monster.
			Controller.boardMaster.GetHitManager().SpawnHitEffect(((JObject)State.monster).GetScreenPosition() + new UnityEngine.Vector2(UnityEngine.Random.value - EmbeddedResourceLoader.ste(76862), UnityEngine.Random.value - EmbeddedResourceLoader.ste(76866)) * (float)EmbeddedResourceLoader.bxn(76870), EmbeddedResourceLoader.bxn(76874), (float)EmbeddedResourceLoader.bxn(76878));
		}
	}

	[Serializable]
	internal sealed class ExpTextSpawner
	{
		internal DFEventController Controller;

		internal DFEventController.MonsterCursor State;

		public ExpTextSpawner(DFEventController controller, DFEventController.MonsterCursor state)
		{
			Controller = controller;
			State = state;
		}

		public void Spawn()
		{
			// Same jittered spawn, centred on the MonsterCursor's monster.
			Controller.boardMaster.GetHitManager().SpawnHitEffect(((JObject)State.monster).GetScreenPosition() + new UnityEngine.Vector2(UnityEngine.Random.value - EmbeddedResourceLoader.ste(76882), UnityEngine.Random.value - EmbeddedResourceLoader.ste(76886)) * (float)EmbeddedResourceLoader.bxn(76890), EmbeddedResourceLoader.bxn(76894), (float)EmbeddedResourceLoader.bxn(76898));
		}
	}

	[Serializable]
	internal sealed class SequenceRunner
	{
		internal DFEventController Controller;

		internal DFEventController.MonsterWaveState State;

		public SequenceRunner(DFEventController controller, DFEventController.MonsterWaveState state)
		{
			Controller = controller;
			State = state;
		}

		public void Run()
		{
			// A sprite spawns when nextSpawnTime is below the threshold, or when the time since it
			// exceeds spawnInterval. Because the second test is written as !(x <= y), it is also
			// true if either value is NaN. For example, with currentTime 5, nextSpawnTime 4 and
			// spawnInterval 0.5, the elapsed 1 exceeds 0.5, so a sprite spawns and nextSpawnTime
			// becomes 5.
			if (State.nextSpawnTime < EmbeddedResourceLoader.bxn(76902) || !(State.currentTime - State.nextSpawnTime <= State.spawnInterval))
			{
				State.spawnIndex = State.spawnIndex + EmbeddedResourceLoader.bxn(76906);
				// The index is advanced and then taken modulo the pool size, so it cycles through
				// animatedSprites. With 4 sprites, a sum of 4 wraps to slot 0.
				State.spawnIndex = State.spawnIndex % Controller.animatedSprites.Length;
				Controller.animatedSprites[State.spawnIndex].__n4d7b3ef7300acf70c892d832(new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(76910), EmbeddedResourceLoader.bxn(76914), EmbeddedResourceLoader.bxn(76918)));
				Controller.SpawnAnimatedSprite(State.spawnIndex, State.spriteAnimation, (JObject)State.monsters[EmbeddedResourceLoader.bxn(76922)]);
				State.nextSpawnTime = State.currentTime;
				// Each spawn shortens the interval, so spawns come faster over time. Once the
				// interval drops below the lower bound it is reset to a fixed value and stops
				// shrinking.
				State.spawnInterval = State.spawnInterval - EmbeddedResourceLoader.ste(76926);
				if (!(State.spawnInterval >= EmbeddedResourceLoader.ste(76930)))
				{
					State.spawnInterval = EmbeddedResourceLoader.ste(76934);
				}

				State.spawnCount = State.spawnCount + EmbeddedResourceLoader.bxn(76938);
			}

			// Entries of messageList are used in order while listIndex is in range. Every call
			// after the list runs out repeats fallbackMessage, and an empty list always uses the
			// fallback.
			if (State.listIndex < State.messageList.Count)
			{
				Controller.boardMaster.GetItemManager().__n6d7b54f0ec7443b5090dc85a(new UnityEngine.Vector2(EmbeddedResourceLoader.bxn(76942), EmbeddedResourceLoader.bxn(76946)), State.messageList[State.listIndex]);
			}
			else
			{
				Controller.boardMaster.GetItemManager().__n6d7b54f0ec7443b5090dc85a(new UnityEngine.Vector2(EmbeddedResourceLoader.bxn(76950), EmbeddedResourceLoader.bxn(76954)), State.fallbackMessage);
			}

			// listIndex keeps counting past the list's end. The OffsetTween on the first monster
			// uses Min(listIndex, cap), so its strength grows with each call until it reaches the
			// cap.
			State.listIndex = State.listIndex + EmbeddedResourceLoader.bxn(76958);
			((JObject)State.monsters[EmbeddedResourceLoader.bxn(76962)]).ClearEffects();
			((JObject)State.monsters[EmbeddedResourceLoader.bxn(76966)]).AddEffect(new OffsetTween(UnityEngine.Mathf.Min(State.listIndex, EmbeddedResourceLoader.bxn(76970)), EmbeddedResourceLoader.ste(76974)));
			// A hit-manager call is made at the first monster's screen position on every Run,
			// whether or not a sprite spawned this time.
			Controller.boardMaster.GetHitManager().__n169c79a1eaf2687c8fd9d080(((JObject)State.monsters[EmbeddedResourceLoader.bxn(76978)]).GetScreenPosition(), SecondaryResourceLoader.bxs(116635), EmbeddedResourceLoader.bxn(76982) != 0, (int[])null, EmbeddedResourceLoader.bxn(76986) != 0, EmbeddedResourceLoader.bxn(76990) != 0, (System.Collections.Generic.Dictionary<string, int>)null);
		}
	}

	[Serializable]
	internal sealed class SequenceFlagGetter
	{
		internal DFEventController.AnimationPlaybackState State;

		public SequenceFlagGetter(DFEventController.AnimationPlaybackState state)
		{
			State = state;
		}

		public bool Get()
		{
			DFEventController.AnimationPlaybackState state = State;
			// Writes isActive on the shared AnimationPlaybackState and returns the written value.
			return state.isActive = EmbeddedResourceLoader.bxn(76994) != 0;
		}
	}

	[Serializable]
	internal sealed class MoveAnimator
	{
		internal DFEventController Controller;

		internal DFEventController.AnimationPlaybackState State;

		public MoveAnimator(DFEventController controller, DFEventController.AnimationPlaybackState state)
		{
			Controller = controller;
			State = state;
		}

		/// <summary>
		/// Clears the board master's effects first so only one offset tween is active. The tween's
		/// first argument is a constant times State.frameIndex, so later frames produce
		/// proportionally larger offsets.
		/// </summary>
		public void Animate()
		{
			((JObject)Controller.boardMaster).ClearEffects();
			((JObject)Controller.boardMaster).AddEffect(new OffsetTween(EmbeddedResourceLoader.bxn(76998) * State.frameIndex, EmbeddedResourceLoader.bxn(77002)));
		}
	}

	[Serializable]
	internal sealed class PeriodicSpawner
	{
		internal DFEventController Controller;

		internal DFEventController.AnimationPlaybackState State;

		public PeriodicSpawner(DFEventController controller, DFEventController.AnimationPlaybackState state)
		{
			Controller = controller;
			State = state;
		}

		public void Spawn()
		{
			// endFrame serves as a call counter. A sprite spawns only on calls where it is a
			// multiple of the divisor; with divisor 3, the calls at 0, 3 and 6 spawn and the
			// others do not.
			if (State.endFrame % EmbeddedResourceLoader.bxn(77006) == 0)
			{
				State.startFrame = State.startFrame + EmbeddedResourceLoader.bxn(77010);
				// startFrame advances and wraps modulo animatedSprites.Length, in the same way
				// SequenceRunner cycles spawnIndex.
				State.startFrame = State.startFrame % Controller.animatedSprites.Length;
				Controller.animatedSprites[State.startFrame].__n4d7b3ef7300acf70c892d832(new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(77014), EmbeddedResourceLoader.bxn(77018), EmbeddedResourceLoader.bxn(77022)));
				Controller.SpawnAnimatedSpriteAt(State.startFrame, State.spriteAnimation, State.offset);
			}

			// The counter and the hit-manager call at State.offset run on every call, including
			// those that spawned no sprite.
			State.endFrame = State.endFrame + EmbeddedResourceLoader.bxn(77026);
			float w = Controller.boardMaster.GetHitManager().__n169c79a1eaf2687c8fd9d080(State.offset, SecondaryResourceLoader.bxs(104217), EmbeddedResourceLoader.bxn(77030) != 0, (int[])null, EmbeddedResourceLoader.bxn(77034) != 0, EmbeddedResourceLoader.bxn(77038) != 0, (System.Collections.Generic.Dictionary<string, int>)null);
		}
	}

	/// <summary>
	/// A restartable coroutine source: every GetEnumerator call returns a new WaitEnumerator, so
	/// each enumeration starts again from the beginning.
	/// </summary>
	[Serializable]
	internal sealed class ScriptedEventSequence : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal DFEventController Controller;

		public ScriptedEventSequence(DFEventController controller)
		{
			Controller = controller;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new DFEventController.ScriptedEventSequence.WaitEnumerator(Controller);
		}

		[Serializable]
		internal sealed partial class WaitEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal StepRecord Cursor;

			internal DFEventController Controller;

			public WaitEnumerator(DFEventController controller)
			{
				Controller = controller;
			}

			public override bool MoveNext()
			{
				// _state 1 means finished, and 2 or 3 resume after the matching wait. Any other
				// value is the first call and falls through to the start.
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				// The current eventData is captured so the step after the wait can tell whether a
				// different event replaced it in the meantime. A null event ends the sequence at
				// once.
				Cursor = Controller.eventData;
				if (Cursor == null)
				{
					return YieldDefault(1);
				}
				// Starts the controller's step sequence with the event delay and yields that
				// coroutine. State 2 is recorded so the next MoveNext resumes just after it.
				return Yield(2, Controller.StartCoroutine_Auto(Controller.CreateStepSequence(0, Controller.GetEventDelay())));
			// If eventData changed during the delay, the sequence ends without running RunEvent,
			// so a stale sequence never starts work for a newer event.
			resume2:
				if (Cursor != Controller.eventData)
				{
					return YieldDefault(1);
				}
				// Yields the RunEvent coroutine. The next MoveNext then ends the sequence without
				// doing anything more.
				return Yield(3, Controller.StartCoroutine_Auto(Controller.RunEvent()));
			resume3:
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class BattleEventSequence : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal DFEventController Controller;

		public BattleEventSequence(DFEventController controller)
		{
			Controller = controller;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new DFEventController.BattleEventSequence.DelayEnumerator(Controller);
		}

		[Serializable]
		internal sealed partial class DelayEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal StepRecord Cursor;

			internal DFEventController Controller;

			public DelayEnumerator(DFEventController controller)
			{
				Controller = controller;
			}

			/// <summary>
			/// Uses the same capture-and-delay pattern as WaitEnumerator. After the delay, however,
			/// it calls ProcessEventStep directly instead of waiting on a coroutine, and it
			/// finishes on the same call.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Cursor = Controller.eventData;
				if (Cursor == null)
				{
					return YieldDefault(1);
				}
				return Yield(2, Controller.StartCoroutine_Auto(Controller.CreateStepSequence(0, Controller.GetEventDelay())));
			resume2:
				if (Cursor == Controller.eventData)
				{
					Controller.ProcessEventStep();
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class RepeatCoroutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal DFEventController Controller;

		public RepeatCoroutine(DFEventController controller)
		{
			Controller = controller;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new DFEventController.RepeatCoroutine.RepeatEnumerator(Controller);
		}

		[Serializable]
		internal sealed partial class RepeatEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal StepRecord Cursor;

			internal int Index;

			internal DFEventController Controller;

			public RepeatEnumerator(DFEventController controller)
			{
				Controller = controller;
			}

			/// <summary>
			/// Calls ProcessReturnEvent once, then polls on every MoveNext.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Cursor = Controller.eventData;
				if (Cursor == null)
				{
					return YieldDefault(1);
				}
				// Index counts the polls. If eventRunning clears before the fourth poll, the
				// sequence ends with Index 3.
				Controller.ProcessReturnEvent();
				Index = 0;
			// Each poll stays in state 2 while the event is running and is still the captured one.
			// Clearing eventRunning or replacing eventData ends the loop.
			resume2:
				if (Controller.eventRunning && Cursor == Controller.eventData)
				{
					Index++;
					return YieldDefault(2);
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class FadeCoroutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal DFEventController Controller;

		public FadeCoroutine(DFEventController controller)
		{
			Controller = controller;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new DFEventController.FadeCoroutine.FadeEnumerator(Controller);
		}

		[Serializable]
		internal sealed partial class FadeEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal StepRecord Cursor;

			internal DFEventController Controller;

			public FadeEnumerator(DFEventController controller)
			{
				Controller = controller;
			}

			/// <summary>
			/// Fades leftSprite in. Its effects are cleared, it is made visible, and a ScaleTween
			/// is added from its current alpha to 1 over 0.3. The enumerator then waits 0.3 through
			/// CreateStepSequence.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Cursor = Controller.eventData;
				((JObject)Controller.leftSprite).ClearEffects();
				((JObject)Controller.leftSprite).SetVisible(true);
				((JObject)Controller.leftSprite).AddEffect(new ScaleTween(((JObject)Controller.leftSprite).GetAlpha(), 1f, 0.3f));
				// The wait matches the tween's 0.3, so the code after the wait runs once the tween
				// should have finished.
				return Yield(2, Controller.StartCoroutine_Auto(Controller.CreateStepSequence(0, 0.3f)));
			// Alpha is set to exactly 1 after the wait, whatever value the tween reached.
			resume2:
				((JObject)Controller.leftSprite).SetAlpha(1f);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class CleanupEventSequence : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal DFEventController Controller;

		public CleanupEventSequence(DFEventController controller)
		{
			Controller = controller;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new DFEventController.CleanupEventSequence.MoveEnumerator(Controller);
		}

		[Serializable]
		internal sealed partial class MoveEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal StepRecord Cursor;

			internal DFEventController Controller;

			public MoveEnumerator(DFEventController controller)
			{
				Controller = controller;
			}

			/// <summary>
			/// Polls every MoveNext while eventRunning is set. Once it clears, the controller's
			/// state and then its characters are reset exactly once before the sequence ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Cursor = Controller.eventData;
			// The resume point sits before the check, so each resumed call re-tests eventRunning
			// and yields again if it is still set.
			resume2:
				if (Controller.eventRunning)
				{
					return YieldDefault(2);
				}
				Controller.ResetState();
				Controller.ResetCharacters();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class BoardCoroutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal DFBoardCharacter Character;

		internal DFMonster Monster;

		internal DFEventController Controller;

		public BoardCoroutine(DFBoardCharacter character, DFMonster monster, DFEventController controller)
		{
			Character = character;
			Monster = monster;
			Controller = controller;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new DFEventController.BoardCoroutine.BoardEnumerator(Character, Monster, Controller);
		}

		[Serializable]
		internal sealed partial class BoardEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal int Index;

			internal DFBoardCharacter Character;

			internal DFMonster Monster;

			internal DFEventController Controller;

			public BoardEnumerator(DFBoardCharacter character, DFMonster monster, DFEventController controller)
			{
				Character = character;
				Monster = monster;
				Controller = controller;
			}

			/// <summary>
			/// Runs a short scene in order: the character walks to the monster, attacks while the
			/// monster flashes, then both are hidden and eventRunning is cleared.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				Index = 0;
				// MoveToPointWithSpeed returns a time, and that time is used as the wait length,
				// so the next step starts when the move should be complete.
				float time = Character.MoveToPointWithSpeed(((JObject)Monster).GetPosition(), 60f);
				return Yield(2, Controller.StartCoroutine_Auto(Controller.CreateStepSequence(0, time)));
			resume2:
				Character.PlayAnimation(SecondaryResourceLoader.bxs(4470), false);
				// FlashRoutine is started without yielding it, so it runs alongside the flinch
				// wait rather than before it.
				Controller.StartCoroutine_Auto(Monster.FlashRoutine());
				// The wait lasts for the duration returned by BeginFlinch, so the hide step
				// follows the end of the flinch.
				return Yield(3, Controller.StartCoroutine_Auto(Controller.CreateStepSequence(0, Monster.BeginFlinch())));
			resume3:
				((JObject)Monster).SetVisible(false);
				Character.SetIdleAnimation();
				((JObject)Character).SetVisible(false);
				// Clearing eventRunning is the signal that polling sequences such as
				// RepeatEnumerator and MoveEnumerator watch for.
				Controller.eventRunning = false;
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class EndingEventSequence : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal DFEventController Controller;

		public EndingEventSequence(DFEventController controller)
		{
			Controller = controller;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new DFEventController.EndingEventSequence.SpreadEnumerator(Controller);
		}

		[Serializable]
		internal sealed partial class SpreadEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal int Index;

			internal DFBoardCharacter[] Characters;

			internal DFBoardCharacter Character;

			internal DFMonster Monster;

			internal int Step;

			internal UnityEngine.Vector4 Start;

			internal UnityEngine.Vector4 Target;

			internal float Duration;

			internal float Progress;

			internal UnityEngine.Vector4 Position;

			internal float Speed;

			internal DFEventController.CharacterPairState State;

			internal DFEventController Controller;

			public SpreadEnumerator(DFEventController controller)
			{
				Controller = controller;
			}

			/// <summary>
			/// Spreads the alive characters out along z over about Duration seconds, then sets them
			/// all hopping and clears eventRunning.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Characters = Controller.boardMaster.GetAliveCharacters();
				// GetMonsters()[0] throws when the board has no monsters.
				Monster = Controller.boardMaster.GetMonsters()[0];
				Duration = 0.5f;
				// Speed is the inverse of Duration, so Progress, which advances by deltaTime *
				// Speed each frame, reaches 1 after about Duration seconds.
				Speed = 1f / Duration;
				Progress = 0f;
				Step = 0;
				for (Index = 0; Index < Characters.Length; Index++)
				{
					Character = Characters[Index];
					Start = ((JObject)Character).GetPosition();
					// The characters are centred on their current line. With 3 characters the z
					// offsets are -24, 0 and +24; with 4 they are -36, -12, +12 and +36.
					Target = Start + new UnityEngine.Vector4(0f, 0f, (Index - (Characters.Length - 1) * 0.5f) * 24f, 0f);
					// The speed is distance * Speed + 1. The +1 keeps it positive for a character
					// whose distance is 0, such as the middle one of an odd count.
					Character.MoveToPointWithSpeed(Target, (Target - Start).magnitude * Speed + 1f);
				}
			// The resume label comes after the setup loop, so later calls only advance Progress
			// and Step without restarting the moves.
			resume2:
				Progress += Time.deltaTime * Speed;
				Step++;
				if (Progress < 1f)
				{
					return YieldDefault(2);
				}
				// Once Progress reaches 1, every character starts hopping in the same frame.
				for (Index = 0; Index < Characters.Length; Index++)
				{
					Characters[Index].StartHopping();
				}
				Controller.eventRunning = false;
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class MonsterCoroutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal DFEventController Controller;

		public MonsterCoroutine(DFEventController controller)
		{
			Controller = controller;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new DFEventController.MonsterCoroutine.MonsterEnumerator(Controller);
		}

		[Serializable]
		internal sealed partial class MonsterEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal int Index;

			internal DFMonster[] Monsters;

			internal DFMonster Monster;

			internal DFBoardCharacter[] Characters;

			internal int Step;

			internal DFEventController Controller;

			public MonsterEnumerator(DFEventController controller)
			{
				Controller = controller;
			}

			/// <summary>
			/// Goes through the monsters in order and makes each one retreat. A monster that is
			/// ready or not visible is skipped without any wait.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Monsters = Controller.boardMaster.GetMonsters();
				Characters = Controller.boardMaster.GetAliveCharacters();
				Index = 0;
				Step = 0;
			resume2:
				while (Index < Monsters.Length)
				{
					Monster = Monsters[Index];
					// Index is advanced before the yield, so the resumed call continues with the
					// next monster rather than repeating this one.
					Index++;
					if (Monster.IsReady() || !((JObject)Monster).IsVisible())
					{
						continue;
					}
					Monster.Retreat(0.3f);
					Step++;
					// Retreats start 0.15 apart, while each is given 0.3, so consecutive retreats
					// overlap.
					return Yield(2, Controller.StartCoroutine_Auto(Controller.CreateStepSequence(0, 0.15f)));
				}
				// Reached once every monster has been checked; with no monsters at all this
				// happens on the first call.
				Controller.eventRunning = false;
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class CharacterCoroutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal DFEventController Controller;

		public CharacterCoroutine(DFEventController controller)
		{
			Controller = controller;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new DFEventController.CharacterCoroutine.CharacterEnumerator(Controller);
		}

		[Serializable]
		internal sealed partial class CharacterEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal int Index;

			internal DFBoardCharacter[] Characters;

			internal DFBoardCharacter Character;

			internal int Step;

			internal UnityEngine.Vector4 Offset;

			internal DFEventController.ToggleState State;

			internal DFEventController Controller;

			public CharacterEnumerator(DFEventController controller)
			{
				Controller = controller;
			}

			/// <summary>
			/// Starts an action effect and a hop on one character per step, 0.1 apart. After the
			/// last character, it stops every character's action effect together in one frame.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Characters = Controller.boardMaster.GetAliveCharacters();
				Offset = new UnityEngine.Vector4(0f, 0f, 0f, 16f);
				Index = 0;
				Step = 0;
			resume2:
				if (Index < Characters.Length)
				{
					Character = Characters[Index];
					Character.PlayActionEffect(SecondaryResourceLoader.bxs(116687));
					Character.StartHop();
					// Index is advanced before the wait so that the resumed call moves on to the
					// next character.
					Index++;
					Step++;
					return Yield(2, Controller.StartCoroutine_Auto(Controller.CreateStepSequence(0, 0.1f)));
				}
				// The stop loop reuses Index from 0, which the step above has already finished
				// with.
				for (Index = 0; Index < Characters.Length; Index++)
				{
					Characters[Index].StopActionEffect();
				}
				return YieldDefault(1);
			}
		}
	}
}
