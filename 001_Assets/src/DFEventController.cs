/*
 * Runs one board event step at a time. Each public entry reads the step record in eventData,
 * compares its step type against loaded strings, and then calls a handler, returns a fixed loaded
 * value or looks up the per-step entry in eventActions by step index. Longer sequences are handed
 * to Unity coroutines built from nested generator classes. These hold a reference back to this
 * controller and write its fields directly, usually clearing eventRunning when they finish.
 * eventRunning is the shared guard: several branches start action playback only while
 * IsEventActive reports false. Objects taken from SpriteCache are handed back to it through
 * ReleaseObjects.
 */
using Boo.Lang.Runtime;
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

public partial class DFEventController : JObject
{
	#region Declarations & Initialization.

	/// <summary>
	/// Hands the pending animation list to the caller and clears the field, so the caller owns it
	/// and a second call returns null until the list is filled again.
	/// </summary>
	virtual public List<tk2dSpriteAnimation> TakePendingAnimations()
	{
		List<tk2dSpriteAnimation> list = pendingAnimations;
		pendingAnimations = null;
		return list;
	}

	/// <summary>
	/// Same hand-over as TakePendingAnimations: the caller gets the clip list and the field is
	/// nulled, so no clip is handed out twice.
	/// </summary>
	virtual public List<AudioClip> TakePendingAudioClips()
	{
		List<AudioClip> list = audioClips;
		audioClips = null;
		return list;
	}

	#endregion
	#region Lifecycle Events.

	/// <summary>
	/// Returns every pooled object to SpriteCache against cachedTransform, nulling each slot and
	/// then the container. A repeated call finds the containers null and does nothing; the loops'
	/// start and step values come from the loader.
	/// </summary>
	virtual public void ReleaseObjects()
	{
		int i;

		if (effectObjects != null)
		{
			for (i = EmbeddedResourceLoader.GetInt(71662); i < effectObjects.Length; i += EmbeddedResourceLoader.GetInt(71666))
			{
				SpriteCache.GetInstance().ReleaseObject(effectObjects[i], cachedTransform);
				effectObjects[i] = null;
			}
			effectObjects = null;
		}

		// This check goes through the Unity object truth test, so a destroyed effectObject is
		// treated as absent and is not released.
		if ((bool)effectObject)
		{
			SpriteCache.GetInstance().ReleaseObject(effectObject, cachedTransform);
			effectObject = null;
		}

		if ((object)activeObjects != null)
		{
			for (i = EmbeddedResourceLoader.GetInt(71670); i < activeObjects.Count; i += EmbeddedResourceLoader.GetInt(71674)) if ((object)activeObjects != null)
			{
				SpriteCache.GetInstance().ReleaseObject(activeObjects[i], cachedTransform);
				activeObjects[i] = null;
			}
			activeObjects = null;
		}
	}

	/// <summary>
	/// Sets both side sprites' visibility from loaded flags, then hides the speech balloon of one
	/// alive character picked by a loaded index.
	/// </summary>
	virtual public void ResetCharacters()
	{
		leftSprite.SetVisible(EmbeddedResourceLoader.GetInt(71678) != 0);
		rightSprite.SetVisible(EmbeddedResourceLoader.GetInt(71682) != 0);

		DFBoardCharacter[] characters = boardMaster.GetAliveCharacters();
		characters[EmbeddedResourceLoader.GetInt(71686)].HideSpeechBalloon();
	}

	/// <summary>
	/// The holder carries the character into the click callback. A click on this object then runs
	/// ActivateCharacter for that exact character, even if the caller's variable changes later.
	/// </summary>
	private void BeginCharacterEvent(DFBoardCharacter character)
	{
		BoardCharacterHolder holder = new BoardCharacterHolder();
		holder.character = character;

		((JObject)this).SetBoundingBoxClickable(EmbeddedResourceLoader.GetInt(71690) != 0);
		((JObject)this).SetClickCallback((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new CharacterActionRunner(holder).ActivateCharacter));
	}

	/// <summary>
	/// Undoes BeginCharacterEvent: the callback is removed first, so no click can reach the old
	/// character while the clickable state is being changed.
	/// </summary>
	private void ClearPendingEvent()
	{
		((JObject)this).SetClickCallback((Boo.Lang.ICallable)null);
		((JObject)this).SetBoundingBoxClickable(EmbeddedResourceLoader.GetInt(71694) != 0);
	}

	#endregion

	/// <summary>
	/// Four specific step types each map to their own fixed loaded delay. Any other step falls back
	/// to eventActions.GetDelay for its step index; for example, a step of an unlisted type at
	/// index 3 takes the delay stored for index 3.
	/// </summary>
	public virtual float GetEventDelay()
	{
		StepRecord act = eventData;

		return act.GetStepType() == SecondaryResourceLoader.GetString(102110) ? EmbeddedResourceLoader.GetFloat(71722) : act.GetStepType() == SecondaryResourceLoader.GetString(102197) ? EmbeddedResourceLoader.GetFloat(71726) : act.GetStepType() == SecondaryResourceLoader.GetString(102255) ? EmbeddedResourceLoader.GetFloat(71730) : act.GetStepType() == SecondaryResourceLoader.GetString(102335) ? EmbeddedResourceLoader.GetFloat(71734) : eventActions.GetDelay(eventData.GetStepIndex());
	}

	/// <summary>
	/// Duration is never special-cased by step type; it always comes from eventActions for the
	/// current step index.
	/// </summary>
	virtual public float GetEventDuration()
	{
		return eventActions.GetDuration(eventData.GetStepIndex());
	}

	public virtual string GetEventName()
	{
		return eventActions.GetLabel(eventData.GetStepIndex());
	}

	/// <summary>
	/// The method has no yield, so every branch runs when it is called, not when the returned
	/// enumerator is iterated. The empty enumerator only lets callers treat it like the
	/// coroutine-based variants. When no type matches, actions for the step run as their own
	/// coroutine, and only if the step has such actions and no event is active.
	/// </summary>
	public virtual System.Collections.IEnumerator RunEvent()
	{
		DFEventController self = this;
		StepRecord act = eventData;

		if (act.GetStepType() == SecondaryResourceLoader.GetString(12269)) OnEventPlay();
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102110)) OnEventBegin();
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102197)) OnEventConfirm();
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102255)) OnEventDismiss();
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102335)) ApplyOptions();
		else if (eventActions.HasAction(act.GetStepIndex(), SecondaryResourceLoader.GetString(115877), SecondaryResourceLoader.GetString(115888)))
			if (!self.IsEventActive()) StartCoroutine_Auto(eventActions.PlayActions(act.GetStepIndex(), SecondaryResourceLoader.GetString(115877), SecondaryResourceLoader.GetString(115888), EmbeddedResourceLoader.GetInt(71738) != 0));

		return UnityRuntimeServices.EmptyEnumerator;
	}

	public virtual System.Collections.IEnumerator RunEventAsync()
	{
		return new ScriptedEventSequence(this).GetEnumerator();
	}

	/// <summary>
	/// The five listed step types each have a fixed loaded answer. Other steps depend on two
	/// IsEventBlocked checks, either of which selects the blocked result. The int is turned into a
	/// bool by comparing it with zero.
	/// </summary>
	public virtual bool IsEventBlocking()
	{
		DFEventController self = this;
		StepRecord act = eventData;

		int result;

		if (act.GetStepType() == SecondaryResourceLoader.GetString(12269)) result = EmbeddedResourceLoader.GetInt(71842);
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102110)) result = EmbeddedResourceLoader.GetInt(71846);
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102197)) result = EmbeddedResourceLoader.GetInt(71850);
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102255)) result = EmbeddedResourceLoader.GetInt(71854);
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102335)) result = EmbeddedResourceLoader.GetInt(71858);
		else if (self.IsEventBlocked(EmbeddedResourceLoader.GetInt(71862)) || self.IsEventBlocked(EmbeddedResourceLoader.GetInt(71866)))
			result = EmbeddedResourceLoader.GetInt(71870);
		else result = EmbeddedResourceLoader.GetInt(71874);

		return result != 0;
	}

	/// <summary>
	/// Follows the same pattern as IsEventBlocking but lists only four step types. A step of the
	/// type checked second in IsEventBlocking therefore falls through to the IsEventBlocked checks
	/// here.
	/// </summary>
	public virtual bool IsEventSkippable()
	{
		DFEventController self = this;
		StepRecord act = eventData;

		int result;

		if (act.GetStepType() == SecondaryResourceLoader.GetString(12269)) result = EmbeddedResourceLoader.GetInt(71878);
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102197)) result = EmbeddedResourceLoader.GetInt(71882);
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102255)) result = EmbeddedResourceLoader.GetInt(71886);
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102335)) result = EmbeddedResourceLoader.GetInt(71890);
		else if (self.IsEventBlocked(EmbeddedResourceLoader.GetInt(71894)) || self.IsEventBlocked(EmbeddedResourceLoader.GetInt(71898))) result = EmbeddedResourceLoader.GetInt(71902);
		else result = EmbeddedResourceLoader.GetInt(71906);

		return result != 0;
	}

	/// <summary>
	/// The order of checks matters, because each early return stops every later branch. The first
	/// guard only fires when type, phase and target all match and no event is active. The fixed
	/// step types then win over animation steps, and animation steps win over the layout and
	/// monster branches below.
	/// </summary>
	virtual public void ProcessEventStep()
	{
		DFEventController self = this;
		StepRecord act = eventData;

		if (act.GetStepType() == SecondaryResourceLoader.GetString(6708)) if (act.GetStepPhase() == EmbeddedResourceLoader.GetInt(71910)) if (!self.IsEventActive()) if (act.GetStepTarget() == SecondaryResourceLoader.GetString(7116))
		{
			StartMonsterAttack();
			return;
		}

		if (act.GetStepType() == SecondaryResourceLoader.GetString(12269)) OnEventHighlight();
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102110)) OnEventRefresh();
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102197)) OnEventAccept();
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102255)) OnEventClose();
		else if (act.GetStepType() == SecondaryResourceLoader.GetString(102335)) OnEventOptions();
		else if (self.IsAnimationStep()) PlayAnimationEvent();
		else
		{
			if (act.GetStepType() == SecondaryResourceLoader.GetString(6849)) if (act.GetStepPhase() == EmbeddedResourceLoader.GetInt(71914)) if (!self.IsEventActive()) if (act.GetStepTarget() == SecondaryResourceLoader.GetString(7116))
			{
				self.SetupBoardSprites();
				return;
			}

			// When either blocked check holds, a layout is shown and none of the monster
			// arrangement branches below are reached for this step.
			if (self.IsEventBlocked(EmbeddedResourceLoader.GetInt(71918))) ShowSpriteLayout();
			else if (self.IsEventBlocked(EmbeddedResourceLoader.GetInt(71922))) ShowAltLayout();
			else
			{
				if (act.GetStepType() == SecondaryResourceLoader.GetString(6870)) if (act.GetStepPhase() == EmbeddedResourceLoader.GetInt(71926)) if (!self.IsEventActive()) if (act.GetStepTarget() == SecondaryResourceLoader.GetString(7116))
				{
					ArrangeMonsters();
					return;
				}

				if (act.GetStepType() == SecondaryResourceLoader.GetString(6893)) if (act.GetStepPhase() == EmbeddedResourceLoader.GetInt(71930)) if (!self.IsEventActive()) if (act.GetStepTarget() == SecondaryResourceLoader.GetString(7116))
				{
					ArrangeMonsterLine();
					return;
				}

				if (act.GetStepType() == SecondaryResourceLoader.GetString(6941)) if (act.GetStepPhase() == EmbeddedResourceLoader.GetInt(71934)) if (!self.IsEventActive()) if (act.GetStepTarget() == SecondaryResourceLoader.GetString(7116))
				{
					SetupMonsterBlock();
					return;
				}

				if (act.GetStepType() == SecondaryResourceLoader.GetString(6918)) if (act.GetStepPhase() == EmbeddedResourceLoader.GetInt(71938)) if (!self.IsEventActive()) if (act.GetStepTarget() == SecondaryResourceLoader.GetString(7116))
				{
					ChargeMonsterLine();
					return;
				}

				// Unlike the other guarded branches, this one does not test IsEventActive, so
				// EvadeMonsterLine also runs while an event is already running.
				if (act.GetStepType() == SecondaryResourceLoader.GetString(7020)) if (act.GetStepPhase() == EmbeddedResourceLoader.GetInt(71942)) if (act.GetStepTarget() == SecondaryResourceLoader.GetString(7116))
				{
					EvadeMonsterLine();
					return;
				}

				// This is the last resort: matching actions for the step are played only when
				// nothing is active, and the started coroutine is not kept.
				if (eventActions.HasAction(act.GetStepIndex(), SecondaryResourceLoader.GetString(115899), SecondaryResourceLoader.GetString(115922)))
					if (!self.IsEventActive()) StartCoroutine_Auto(eventActions.PlayActions(act.GetStepIndex(), SecondaryResourceLoader.GetString(115899), SecondaryResourceLoader.GetString(115922), EmbeddedResourceLoader.GetInt(71946) != 0));
			}
		}
	}

	public virtual System.Collections.IEnumerator RunBattleEvent()
	{
		return new BattleEventSequence(this).GetEnumerator();
	}

	virtual public void OnEventStart()
	{
	}

	virtual public System.Collections.IEnumerator RunReturnEvent()
	{
		return new RepeatCoroutine(this).GetEnumerator();
	}

	/// <summary>
	/// The same guard shape as ProcessEventStep's first branch, but here it starts the approach
	/// instead of the attack. Any other step may play its actions, again only while no event is
	/// active.
	/// </summary>
	public virtual void ProcessReturnEvent()
	{
		DFEventController self = this;
		StepRecord act = eventData;

		if (act.GetStepType() == SecondaryResourceLoader.GetString(6708)) if (act.GetStepPhase() == EmbeddedResourceLoader.GetInt(71950) && !self.IsEventActive()) if (act.GetStepTarget() == SecondaryResourceLoader.GetString(7116))
		{
			StartMonsterApproach();
			return;
		}

		if (eventActions.HasAction(act.GetStepIndex(), SecondaryResourceLoader.GetString(115949), SecondaryResourceLoader.GetString(115888)))
			if (!self.IsEventActive())
		{
			UnityEngine.Coroutine on = StartCoroutine_Auto(eventActions.PlayActions(act.GetStepIndex(), SecondaryResourceLoader.GetString(115949), SecondaryResourceLoader.GetString(115888), EmbeddedResourceLoader.GetInt(71954) != 0));
		}
	}

	public virtual System.Collections.IEnumerator RunMonsterEvent()
	{
		return new FadeCoroutine(this).GetEnumerator();
	}

	public virtual System.Collections.IEnumerator RunCleanupEvent()
	{
		return new CleanupEventSequence(this).GetEnumerator();
	}

	/// <summary>
	/// A null eventData yields a fixed loaded answer instead of throwing. Otherwise three step
	/// types each have their own value and every other type shares a default.
	/// </summary>
	public virtual bool HasEventTarget()
	{
		int result;

		if (RuntimeServices.EqualityOperator(eventData, null)) result = EmbeddedResourceLoader.GetInt(71974);
		else
		{
			StepRecord a = eventData;

			if (a.GetStepType() == SecondaryResourceLoader.GetString(101939)) result = EmbeddedResourceLoader.GetInt(71978);
			else if (a.GetStepType() == SecondaryResourceLoader.GetString(102197)) result = EmbeddedResourceLoader.GetInt(71982);
			else result = a.GetStepType() == SecondaryResourceLoader.GetString(102255) ? EmbeddedResourceLoader.GetInt(71986) : EmbeddedResourceLoader.GetInt(71990);
		}

		return result != 0;
	}

	/// <summary>
	/// Passes the index to the handler matching the step type. Steps of any other type are ignored
	/// without error.
	/// </summary>
	public virtual void PlayEventStep(int _index)
	{
		StepRecord a = eventData;

		if (a.GetStepType() == SecondaryResourceLoader.GetString(101939)) OnCharacterSelected(_index);
		else if (a.GetStepType() == SecondaryResourceLoader.GetString(102197)) OnEventChoice(_index);
		else if (a.GetStepType() == SecondaryResourceLoader.GetString(102255)) OnEventSelect(_index);
	}

	/// <summary>
	/// Mirrors HasEventTarget, but only two step types are distinguished before the shared default.
	/// </summary>
	public virtual bool HasMonsterTarget()
	{
		int result;

		if (RuntimeServices.EqualityOperator(eventData, null)) result = EmbeddedResourceLoader.GetInt(71994);
		else
		{
			StepRecord a = eventData;

			if (a.GetStepType() == SecondaryResourceLoader.GetString(101939))
				result = EmbeddedResourceLoader.GetInt(71998);
			else
				result = a.GetStepType() == SecondaryResourceLoader.GetString(102255)
				? EmbeddedResourceLoader.GetInt(72002) : EmbeddedResourceLoader.GetInt(72006);
		}

		return result != 0;
	}

	#region Event Functions.

	/// <summary>
	/// Prepares both actors before anything moves. The NPC gets its sprite, position, animation and
	/// visibility; the monster is set up with a direction built from a data entry. eventRunning is
	/// set before the coroutine starts, so the guards elsewhere see an active event from its first
	/// frame.
	/// </summary>
	public virtual void StartMonsterApproach()
	{
		DFEventController self = this;

		LogEventTrigger();

		DFBoardCharacter pirate = boardMaster.GetNpcCharacter(EmbeddedResourceLoader.GetInt(72010));
		DFMonster monster = boardMaster.GetMonsters()[EmbeddedResourceLoader.GetInt(72014)];

		pirate.LoadCharacterSprite(SecondaryResourceLoader.GetString(11008));
		((JObject)pirate).SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(72018), EmbeddedResourceLoader.GetInt(72022), EmbeddedResourceLoader.GetInt(72026), EmbeddedResourceLoader.GetInt(72030)));
		pirate.PlayAnimation(SecondaryResourceLoader.GetString(8573), EmbeddedResourceLoader.GetInt(72034) != 0);
		((JObject)pirate).SetVisible(EmbeddedResourceLoader.GetInt(72038) != 0);

		StepTrigger direction = new StepTrigger(DataManager.GetInstance().GetEntry(SecondaryResourceLoader.GetString(102177)), EmbeddedResourceLoader.GetInt(72042), EmbeddedResourceLoader.GetInt(72046), EmbeddedResourceLoader.GetInt(72050));
		direction.SetDirection(new Vector2(EmbeddedResourceLoader.GetInt(72054), EmbeddedResourceLoader.GetInt(72058)));
		monster.Setup(direction, EmbeddedResourceLoader.GetInt(72062) != 0);
		((JObject)monster).SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(72066), EmbeddedResourceLoader.GetInt(72070), EmbeddedResourceLoader.GetInt(72074), EmbeddedResourceLoader.GetInt(72078)));
		((JObject)monster).SetVisible(EmbeddedResourceLoader.GetInt(72082) != 0);

		eventRunning = EmbeddedResourceLoader.GetInt(72086) != 0;

		StartCoroutine_Auto(self.RunMonsterApproach(pirate, monster));
	}

	private System.Collections.IEnumerator RunMonsterApproach(DFBoardCharacter pirate, DFMonster monster)
	{
		return new BoardCoroutine(pirate, monster, this).GetEnumerator();
	}

	public virtual System.Collections.IEnumerator RunEndingEvent()
	{
		return new EndingEventSequence(this).GetEnumerator();
	}

	/// <summary>
	/// state is shared with the MonsterAttackRunner callback, so the monster and attacker stored in
	/// it here are the ones the attack later works on. The timed PlayTrackOne callback is scheduled
	/// before any positioning.
	/// </summary>
	public virtual void StartMonsterAttack()
	{
		DFMonster[] monsters;
		int i, x, j;

		float y;

		MonsterAttackState state = new MonsterAttackState();

		UnityEngine.Coroutine timerRoutine = StartCoroutine_Auto(((JObject)this).CreateTimedCallbackRoutine(EmbeddedResourceLoader.GetFloat(72090), (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(PlayTrackOne)));

		monsters = boardMaster.GetMonsters();
		state.monster = monsters[EmbeddedResourceLoader.GetInt(72094)];
		((JObject)state.monster).SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(72098), EmbeddedResourceLoader.GetInt(72102), EmbeddedResourceLoader.GetInt(72106), EmbeddedResourceLoader.GetInt(72110)));
		((JObject)state.monster).SetVisible(EmbeddedResourceLoader.GetInt(72114) != 0);

		i = EmbeddedResourceLoader.GetInt(72118);

		state.attacker = boardMaster.GetNpcCharacter(EmbeddedResourceLoader.GetInt(72122));
		state.attacker.LoadCharacterSprite(SecondaryResourceLoader.GetString(11008));
		state.attacker.SetScale(EmbeddedResourceLoader.GetInt(72126));
		state.attacker.PlayAnimation(SecondaryResourceLoader.GetString(4470), EmbeddedResourceLoader.GetInt(72130) != 0);
		((JObject)state.attacker).SetVisible(EmbeddedResourceLoader.GetInt(72134) != 0);

		// The first pass only counts the monsters that are not ready, adding to i's loaded start
		// value; the total is needed before any of them is placed.
		x = EmbeddedResourceLoader.GetInt(72138);
		while (x < monsters.Length)
		{
			if (!monsters[x].IsReady())
				i += EmbeddedResourceLoader.GetInt(72142);
			x += EmbeddedResourceLoader.GetInt(72146);
		}

		j = EmbeddedResourceLoader.GetInt(72150);
		y = EmbeddedResourceLoader.GetInt(72154);

		// The second pass places the same not-ready monsters in array order. The k-th one placed
		// gets j_k·y minus a shift that depends only on the count i, so the whole group moves
		// together with the count. Consecutive monsters end up apart by j's step times y.
		x = EmbeddedResourceLoader.GetInt(72158);
		while (x < monsters.Length)
		{
			if (!monsters[x].IsReady())
			{
				((JObject)monsters[x]).SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(72162), EmbeddedResourceLoader.GetInt(72166), j * y - (i - EmbeddedResourceLoader.GetInt(72170)) * y / EmbeddedResourceLoader.GetFloat(72174), EmbeddedResourceLoader.GetInt(72178)));
				((JObject)monsters[x]).SetVisible(EmbeddedResourceLoader.GetInt(72182) != 0);
				j += EmbeddedResourceLoader.GetInt(72186);
			}
			x += EmbeddedResourceLoader.GetInt(72190);
		}

		// The attack proper starts only once the monster's animation swap calls back; this method
		// just stages the scene.
		state.monster.SwapAnimations((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new MonsterAttackRunner(state).RunMonsterAttack));
	}

	public virtual System.Collections.IEnumerator RunMoveMonsters()
	{
		return new MonsterCoroutine(this).GetEnumerator();
	}

	public virtual System.Collections.IEnumerator RunSpriteAnimation()
	{
		return new CharacterCoroutine(this).GetEnumerator();
	}

	/// <summary>
	/// Logs and records the trigger, schedules PlayTrackTwo, and stores the step's animation name
	/// before loading it. The first sprite plays that clip from a loaded frame; every later sprite
	/// plays a named clip from the default animation.
	/// </summary>
	public virtual void PlayAnimationEvent()
	{
		LogEventTrigger();

		UnityEngine.Coroutine timerRoutine = 
			StartCoroutine_Auto(((JObject)this).CreateTimedCallbackRoutine(EmbeddedResourceLoader.GetFloat(72194),
			(Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(PlayTrackTwo)));

		string str = eventData.GetAnimationName();
		currentAnimationName = str;
		tk2dSpriteAnimation clip = SpriteCache.GetInstance().LoadAnimation(str);

		animatedSprites[EmbeddedResourceLoader.GetInt(72198)].PlayClipFromFrame(str + SecondaryResourceLoader.GetString(115966), clip, EmbeddedResourceLoader.GetInt(72202) != 0, EmbeddedResourceLoader.GetInt(72206));
		PlaceAnimatedSprite(72210);
		ShowEffectSprite(72266);

		tk2dSpriteAnimation clip2 = SpriteCache.GetInstance().GetDefaultAnimation();

		// Each helper reads consecutive loader keys four apart from its base key.
		// ShowAnimatedSprite uses 16 keys (64), ShowEffectSprite 11 keys (44), PlaceAnimatedSprite
		// 14 keys (56). So 72310 plus 64 gives the next base, 72374, and 72374 plus 44 gives
		// 72418; changing a base means moving every base after it.
		ShowAnimatedSprite(72310, 115985, clip2);
		ShowEffectSprite(72374);
		ShowAnimatedSprite(72418, 116014, clip2);
		ShowAnimatedSprite(72482, 116027, clip2);
		ShowAnimatedSprite(72546, 116036, clip2);
		ShowAnimatedSprite(72610, 116043, clip2);
		ShowAnimatedSprite(72674, 116050, clip2);
		ShowAnimatedSprite(72738, 116050, clip2);
		ShowAnimatedSprite(72802, 116050, clip2);
	}

	/// <summary>
	/// Uses key for the sprite index and key+4 for the clip's flag, then hands key+8 onward to
	/// PlaceAnimatedSprite.
	/// </summary>
	private void ShowAnimatedSprite(int key, int clipNameKey, tk2dSpriteAnimation clip)
	{
		animatedSprites[EmbeddedResourceLoader.GetInt(key)].PlayClip(SecondaryResourceLoader.GetString(clipNameKey), clip, EmbeddedResourceLoader.GetInt(key + 4) != 0);
		PlaceAnimatedSprite(key + 8);
	}

	/// <summary>
	/// Reads visibility, scale, position and depth from keys at offsets 0 through 52. Each step
	/// reads its own sprite index key, so the calls can address different sprites.
	/// </summary>
	private void PlaceAnimatedSprite(int key)
	{
		((JObject)animatedSprites[EmbeddedResourceLoader.GetInt(key)]).SetVisible(EmbeddedResourceLoader.GetInt(key + 4) != 0);
		animatedSprites[EmbeddedResourceLoader.GetInt(key + 8)].SetScale(new Vector3(EmbeddedResourceLoader.GetInt(key + 12), EmbeddedResourceLoader.GetInt(key + 16), EmbeddedResourceLoader.GetInt(key + 20)));
		((JObject)animatedSprites[EmbeddedResourceLoader.GetInt(key + 24)]).SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(key + 28), EmbeddedResourceLoader.GetInt(key + 32), EmbeddedResourceLoader.GetInt(key + 36), EmbeddedResourceLoader.GetInt(key + 40)));

		float depth = EmbeddedResourceLoader.GetFloat(key + 44);
		// localPosition returns a copy of the Vector3, so z is changed on the copy and the whole
		// vector must be written back for the depth to take effect.
		Vector3 position = animatedSprites[EmbeddedResourceLoader.GetInt(key + 48)].cachedTransform.localPosition;
		position.z = depth;
		animatedSprites[EmbeddedResourceLoader.GetInt(key + 52)].cachedTransform.localPosition = position;
	}

	/// <summary>
	/// Position from offsets 0 to 16, scale from 20 to 32, visibility from 36 and 40, each with its
	/// own sprite index key.
	/// </summary>
	private void ShowEffectSprite(int key)
	{
		((JObject)effectSprites[EmbeddedResourceLoader.GetInt(key)]).SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(key + 4), EmbeddedResourceLoader.GetInt(key + 8), EmbeddedResourceLoader.GetInt(key + 12), EmbeddedResourceLoader.GetInt(key + 16)));
		effectSprites[EmbeddedResourceLoader.GetInt(key + 20)].SetScale(new Vector3(EmbeddedResourceLoader.GetInt(key + 24), EmbeddedResourceLoader.GetInt(key + 28), EmbeddedResourceLoader.GetInt(key + 32)));
		((JObject)effectSprites[EmbeddedResourceLoader.GetInt(key + 36)]).SetVisible(EmbeddedResourceLoader.GetInt(key + 40) != 0);
	}

	public virtual System.Collections.IEnumerator RunActivateBoard()
	{
		return new ActivateBoardRoutine(this).GetEnumerator();
	}

	public virtual System.Collections.IEnumerator RunResetEvent()
	{
		return new ClearEncounterRoutine(this).GetEnumerator();
	}

	#endregion
	#region Members the partials call.

	/// <summary>
	/// Only forwards the step record to BeginEvent.
	/// </summary>
	public virtual void __n4ba2dda5de045ea17115565f(StepRecord step)
	{
		BeginEvent(step);
	}

	public virtual bool IsEventActive()
	{
		return eventRunning;
	}


	/// <summary>
	/// True only when a step record exists and its animation name is non-empty. ProcessEventStep
	/// uses it to choose PlayAnimationEvent.
	/// </summary>
	public virtual bool IsAnimationStep()
	{
		return eventData != null && !string.IsNullOrEmpty(eventData.GetAnimationName());
	}

	/// <summary>
	/// True only when a step record exists and the string from __n084fed08b978af4d7d196a74 is
	/// non-empty.
	/// </summary>
	private bool fyf()
	{
		return eventData != null && !string.IsNullOrEmpty(eventData.__n084fed08b978af4d7d196a74());
	}


	public virtual void CreateMapWithName(string name, int index)
	{
		LoadActiveObject(name, index);
	}

	public virtual DFBoardMaster getScene()
	{
		return boardMaster;
	}

	/// <summary>
	/// Each overlay's effects are cleared before it is hidden, so no running effect can show it
	/// again.
	/// </summary>
	private void ResetSprites()
	{
		for (int i = 0; i < overlaySprites.Length; ++i)
		{
			overlaySprites[i].ClearEffects();
			overlaySprites[i].SetVisible(false);
		}
	}

	/// <summary>
	/// Does nothing when there is no step record. Otherwise it logs the step name and index, then
	/// passes the name to PlayerProgress.
	/// </summary>
	private void LogEventTrigger()
	{
		if (eventData != null)
		{
			Debug.Log(SecondaryResourceLoader.GetString(102111) + eventData.GetName() + SecondaryResourceLoader.GetString(102112) + eventData.GetStepIndex());
			PlayerProgress.mbt().__nc04b5bb1a5b2eb3e9cd48054(eventData.GetName());
		}
	}

	/// <summary>
	/// Monsters that report ready are skipped; only the others are made visible after the
	/// characters are reset.
	/// </summary>
	public virtual void OnEventAccept()
	{
		ResetCharacters();
		DFMonster[] monsters = boardMaster.GetMonsters();
		for (int i = 0; i < monsters.Length; i++)
		{
			if (monsters[i].IsReady()) continue;
			monsters[i].SetVisible(true);
		}
	}

	/// <summary>
	/// Updates monster visibility before the board mode changes.
	/// </summary>
	public virtual void OnEventOptions()
	{
		UpdateMonsterVisibility();
		boardMaster.GetBoard().SetMode(0);
	}

	#endregion
	/// <summary>
	/// Generator for the coroutine that waits out the current step's delay and then hands control
	/// of the board back.
	/// </summary>
	[System.Serializable]
	internal sealed class ActivateBoardRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		/// <summary>
		/// The controller whose fields this routine reads and writes.
		/// </summary>
		internal DFEventController C;

		public ActivateBoardRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new ActivateBoardRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class ActivateBoardRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal StepRecord cursor;
			internal DFEventController C;

			public ActivateBoardRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// _state 2 resumes after the wait, and 1 means finished. Any other value is a fresh
			/// start, which records the step, starts a step sequence using GetEventDelay and yields
			/// that coroutine.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				cursor = C.eventData;
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, C.GetEventDelay())));
			// After the wait the board is shown, its cursor enabled, unfrozen and swappable again.
			// eventRunning is cleared last, so the guards stay closed until the board is fully
			// usable.
			resume2:
				C.boardMaster.GetBoard().SetVisible(true);
				C.boardMaster.GetBoard().EnableCursor();
				C.boardMaster.SetIsFrozen(false);
				C.boardMaster.SetCanSwap(true);
				C.eventRunning = false;
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Generator for the coroutine that fades out the remaining monsters and then resets the
	/// encounter.
	/// </summary>
	[System.Serializable]
	internal sealed class ClearEncounterRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public ClearEncounterRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new ClearEncounterRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class ClearEncounterRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Kept as a field so the array survives between MoveNext calls.
			/// </summary>
			internal DFMonster[] monsters;
			internal DFEventController C;

			public ClearEncounterRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Ready monsters are skipped. Each other monster has its effects cleared and gets
				// a tween from its current alpha to 0 over 0.3 seconds, so an earlier tween cannot
				// fight the fade.
				monsters = C.boardMaster.GetMonsters();
				for (int i = 0; i < monsters.Length; i++)
				{
					if (monsters[i].IsReady()) continue;
					monsters[i].ClearEffects();
					monsters[i].AddEffect(new ScaleTween(monsters[i].GetAlpha(), 0f, 0.3f));
				}
				// The wait is 0.3 seconds, the same as the fade, so the reset below follows once
				// the monsters have had time to disappear.
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.3f)));
			// State and characters are reset before eventRunning is cleared, so a new event cannot
			// start on a half-reset board.
			resume2:
				C.ResetState();
				C.ResetCharacters();
				C.eventRunning = false;
				return YieldDefault(1);
			}
		}
	}
}
