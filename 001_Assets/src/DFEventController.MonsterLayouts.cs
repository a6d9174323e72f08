/*
 * Holds the controller's scripted animations. Public methods either act at once on the board
 * master's monsters, characters and overlay sprites, or return the enumerator of a nested
 * generator that does nothing until the caller iterates it, usually through StartCoroutine. Layout
 * values, flags, indices and delays come from EmbeddedResourceLoader, and strings from
 * SecondaryResourceLoader, each read by fixed offset at the moment it is used. Each generator
 * enumerator is a resumable state machine: its fields keep values alive across yields, states 2
 * and 3 jump back to resume labels, and state 1 makes the next MoveNext return false. Most monster
 * loops skip any monster whose IsReady() is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using CompilerGenerated;
using Core;

public partial class DFEventController : JObject
{
	/// <summary>
	/// The pending step runs only when there is both a step and a non-empty script. Otherwise the
	/// track is cleared and a fixed script read from the resource strings runs instead, so a step
	/// that has no script falls through to that default.
	/// </summary>
	private void ResolveNextEvent()
	{
		StepRecord step = PlayerProgress.GetInstance().GetPendingStep();
		string script = PlayerProgress.GetInstance().GetPendingScript();
		if (step != null)
		if (!string.IsNullOrEmpty(script))
		{
			// Returning right after starting the step keeps the default script below from also
			// starting.
			StartCoroutine_Auto(boardMaster.GetGameController().GetTutorialRunner().RunStep(step, script));
			return;
		}
		// The cast to TutorialTrack selects the SetTrack overload that takes that type for the
		// null argument.
		PlayerProgress.GetInstance().SetTrack((TutorialTrack)null);
		StartCoroutine_Auto(boardMaster.GetGameController().GetTutorialRunner().RunScript(SecondaryResourceLoader.ReadString(103514)));
	}
	/// <summary>
	/// Each ReadInt result becomes a bool by comparing it with zero, so any non-zero stored value
	/// means true. The touch handler is cleared last, after dragging has been set.
	/// </summary>
	public virtual void ApplyOptions()
	{
		DFAudioPlayer.GetInstance().PlayMusic(SecondaryResourceLoader.ReadString(6357), EmbeddedResourceLoader.ReadInt(74146), EmbeddedResourceLoader.ReadFloat(74150), EmbeddedResourceLoader.ReadInt(74154) != 0);
		boardMaster.SetCanUseSkill(EmbeddedResourceLoader.ReadInt(74158) != 0);
		boardMaster.SetCanSwap(EmbeddedResourceLoader.ReadInt(74162) != 0);
		boardMaster.SetIsFrozen(EmbeddedResourceLoader.ReadInt(74166) != 0);
		boardMaster.GetGameController().SetDragging(EmbeddedResourceLoader.ReadInt(74170) != 0);
		boardMaster.GetGameController().GetTouchHandler().Clear();
	}
	/// <summary>
	/// Like every public IEnumerator method below, this only builds a generator and returns a new
	/// enumerator from it. HighlightCharacterRoutine runs only when that enumerator is iterated,
	/// and each call gives a separate run with its own progress.
	/// </summary>
	public virtual System.Collections.IEnumerator IntroRoutine()
	{
		return new DFEventController.HighlightCharacterRoutine(this).GetEnumerator();
	}
	public virtual System.Collections.IEnumerator OutroRoutine()
	{
		return new DFEventController.SwapMonstersRoutine(this).GetEnumerator();
	}
	/// <summary>
	/// The start index, the stride and the visibility flag all come from resource reads, and the
	/// stride is read again on every pass. Ready monsters are skipped, so only non-ready ones
	/// receive the flag.
	/// </summary>
	public virtual void UpdateMonsterVisibility()
	{
		DFMonster[] monsters = boardMaster.GetMonsters();
		for (int index = EmbeddedResourceLoader.ReadInt(74174); index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(74182))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			monsters[index].SetVisible(EmbeddedResourceLoader.ReadInt(74178) != 0);
		}
	}
	public virtual System.Collections.IEnumerator WaitForSpawnRoutine()
	{
		return new DFEventController.PlaySoundRoutine(this).GetEnumerator();
	}
	public virtual System.Collections.IEnumerator CharacterRoutine(int characterIndex)
	{
		return new DFEventController.DelayedActionRoutine(characterIndex, this).GetEnumerator();
	}
	/// <summary>
	/// ResetSprites runs first, so the layout is applied over a cleared state. Each non-ready
	/// monster gets an alpha, a ScaleTween and a visibility from resource values. The overlay
	/// sprites then receive clips, visibility, positions, depths and shake effects. Every overlay
	/// index comes from a resource read and must fall within the two-element overlaySprites array
	/// filled in OnInitialize.
	/// </summary>
	public virtual void ShowSpriteLayout()
	{
		ResetSprites();
		DFMonster[] monsters = boardMaster.GetMonsters();
		int index = EmbeddedResourceLoader.ReadInt(74186);
		for (; index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(74210))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			monsters[index].SetAlpha(EmbeddedResourceLoader.ReadInt(74190));
			// The ScaleTween's two int endpoints and float duration are all resource values, and
			// the tween is added after the alpha is set.
			monsters[index].AddEffect(new ScaleTween(EmbeddedResourceLoader.ReadInt(74194), EmbeddedResourceLoader.ReadInt(74198), EmbeddedResourceLoader.ReadFloat(74202)));
			monsters[index].SetVisible(EmbeddedResourceLoader.ReadInt(74206) != 0);
		}
		overlaySprites[EmbeddedResourceLoader.ReadInt(74214)].PlayClip(SecondaryResourceLoader.ReadString(116188));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74218)].PlayClip(SecondaryResourceLoader.ReadString(116217));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74222)].PlayClip(SecondaryResourceLoader.ReadString(116256));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74226)].SetVisible(EmbeddedResourceLoader.ReadInt(74230) != 0);
		overlaySprites[EmbeddedResourceLoader.ReadInt(74234)].SetVisible(EmbeddedResourceLoader.ReadInt(74238) != 0);
		overlaySprites[EmbeddedResourceLoader.ReadInt(74242)].SetVisible(EmbeddedResourceLoader.ReadInt(74246) != 0);
		overlaySprites[EmbeddedResourceLoader.ReadInt(74250)].SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74254), EmbeddedResourceLoader.ReadFloat(74258), EmbeddedResourceLoader.ReadInt(74262), EmbeddedResourceLoader.ReadInt(74266)));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74270)].SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74274), EmbeddedResourceLoader.ReadFloat(74278), EmbeddedResourceLoader.ReadInt(74282), EmbeddedResourceLoader.ReadInt(74286)));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74290)].SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74294), EmbeddedResourceLoader.ReadFloat(74298), EmbeddedResourceLoader.ReadInt(74302), EmbeddedResourceLoader.ReadInt(74306)));
		// Vector3 is a value type, so changing z takes effect only because the modified copy is
		// assigned back to localPosition. x and y keep their current values.
		int firstDepth = EmbeddedResourceLoader.ReadInt(74310);
		Vector3 firstPosition = overlaySprites[EmbeddedResourceLoader.ReadInt(74314)].cachedTransform.localPosition;
		firstPosition.z = firstDepth;
		overlaySprites[EmbeddedResourceLoader.ReadInt(74318)].cachedTransform.localPosition = firstPosition;
		float secondDepth = EmbeddedResourceLoader.ReadFloat(74322);
		Vector3 secondPosition = overlaySprites[EmbeddedResourceLoader.ReadInt(74326)].cachedTransform.localPosition;
		secondPosition.z = secondDepth;
		overlaySprites[EmbeddedResourceLoader.ReadInt(74330)].cachedTransform.localPosition = secondPosition;
		float thirdDepth = EmbeddedResourceLoader.ReadFloat(74334);
		Vector3 thirdPosition = overlaySprites[EmbeddedResourceLoader.ReadInt(74338)].cachedTransform.localPosition;
		thirdPosition.z = thirdDepth;
		overlaySprites[EmbeddedResourceLoader.ReadInt(74342)].cachedTransform.localPosition = thirdPosition;
		// AddEffectWithDuration receives a ShakeTween built from a resource vector and value, plus
		// a separate resource duration.
		overlaySprites[EmbeddedResourceLoader.ReadInt(74346)].AddEffectWithDuration(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(74350), EmbeddedResourceLoader.ReadFloat(74354), EmbeddedResourceLoader.ReadInt(74358), EmbeddedResourceLoader.ReadInt(74362)), EmbeddedResourceLoader.ReadFloat(74366)), EmbeddedResourceLoader.ReadFloat(74370));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74374)].AddEffectWithDuration(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(74378), EmbeddedResourceLoader.ReadFloat(74382), EmbeddedResourceLoader.ReadInt(74386), EmbeddedResourceLoader.ReadInt(74390)), EmbeddedResourceLoader.ReadFloat(74394)), EmbeddedResourceLoader.ReadFloat(74398));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74402)].AddEffectWithDuration(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(74406), EmbeddedResourceLoader.ReadFloat(74410), EmbeddedResourceLoader.ReadInt(74414), EmbeddedResourceLoader.ReadInt(74418)), EmbeddedResourceLoader.ReadFloat(74422)), EmbeddedResourceLoader.ReadFloat(74426));
	}
	public virtual System.Collections.IEnumerator PlayBattleRoutine()
	{
		return new DFEventController.WaitAndShakeRoutine(this).GetEnumerator();
	}
	public virtual System.Collections.IEnumerator ScoreRoutine()
	{
		return new DFEventController.MoveMonsterRoutine2(this).GetEnumerator();
	}
	/// <summary>
	/// Runs the same sequence as ShowSpriteLayout with different offsets. Two of the three clip
	/// names differ, and the third reads the same string offset that ShowSpriteLayout uses.
	/// </summary>
	public virtual void ShowAltLayout()
	{
		ResetSprites();
		DFMonster[] monsters = boardMaster.GetMonsters();
		int index = EmbeddedResourceLoader.ReadInt(74430);
		for (; index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(74454))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			monsters[index].SetAlpha(EmbeddedResourceLoader.ReadInt(74434));
			monsters[index].AddEffect(new ScaleTween(EmbeddedResourceLoader.ReadInt(74438), EmbeddedResourceLoader.ReadInt(74442), EmbeddedResourceLoader.ReadFloat(74446)));
			monsters[index].SetVisible(EmbeddedResourceLoader.ReadInt(74450) != 0);
		}
		overlaySprites[EmbeddedResourceLoader.ReadInt(74458)].PlayClip(SecondaryResourceLoader.ReadString(116265));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74462)].PlayClip(SecondaryResourceLoader.ReadString(116292));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74466)].PlayClip(SecondaryResourceLoader.ReadString(116256));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74470)].SetVisible(EmbeddedResourceLoader.ReadInt(74474) != 0);
		overlaySprites[EmbeddedResourceLoader.ReadInt(74478)].SetVisible(EmbeddedResourceLoader.ReadInt(74482) != 0);
		overlaySprites[EmbeddedResourceLoader.ReadInt(74486)].SetVisible(EmbeddedResourceLoader.ReadInt(74490) != 0);
		overlaySprites[EmbeddedResourceLoader.ReadInt(74494)].SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74498), EmbeddedResourceLoader.ReadFloat(74502), EmbeddedResourceLoader.ReadInt(74506), EmbeddedResourceLoader.ReadInt(74510)));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74514)].SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74518), EmbeddedResourceLoader.ReadFloat(74522), EmbeddedResourceLoader.ReadInt(74526), EmbeddedResourceLoader.ReadInt(74530)));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74534)].SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74538), EmbeddedResourceLoader.ReadFloat(74542), EmbeddedResourceLoader.ReadInt(74546), EmbeddedResourceLoader.ReadInt(74550)));
		int firstDepth = EmbeddedResourceLoader.ReadInt(74554);
		Vector3 firstPosition = overlaySprites[EmbeddedResourceLoader.ReadInt(74558)].cachedTransform.localPosition;
		firstPosition.z = firstDepth;
		overlaySprites[EmbeddedResourceLoader.ReadInt(74562)].cachedTransform.localPosition = firstPosition;
		float secondDepth = EmbeddedResourceLoader.ReadFloat(74566);
		Vector3 secondPosition = overlaySprites[EmbeddedResourceLoader.ReadInt(74570)].cachedTransform.localPosition;
		secondPosition.z = secondDepth;
		overlaySprites[EmbeddedResourceLoader.ReadInt(74574)].cachedTransform.localPosition = secondPosition;
		float thirdDepth = EmbeddedResourceLoader.ReadFloat(74578);
		Vector3 thirdPosition = overlaySprites[EmbeddedResourceLoader.ReadInt(74582)].cachedTransform.localPosition;
		thirdPosition.z = thirdDepth;
		overlaySprites[EmbeddedResourceLoader.ReadInt(74586)].cachedTransform.localPosition = thirdPosition;
		overlaySprites[EmbeddedResourceLoader.ReadInt(74590)].AddEffectWithDuration(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(74594), EmbeddedResourceLoader.ReadFloat(74598), EmbeddedResourceLoader.ReadInt(74602), EmbeddedResourceLoader.ReadInt(74606)), EmbeddedResourceLoader.ReadFloat(74610)), EmbeddedResourceLoader.ReadFloat(74614));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74618)].AddEffectWithDuration(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(74622), EmbeddedResourceLoader.ReadFloat(74626), EmbeddedResourceLoader.ReadInt(74630), EmbeddedResourceLoader.ReadInt(74634)), EmbeddedResourceLoader.ReadFloat(74638)), EmbeddedResourceLoader.ReadFloat(74642));
		overlaySprites[EmbeddedResourceLoader.ReadInt(74646)].AddEffectWithDuration(new ShakeTween(new Vector4(EmbeddedResourceLoader.ReadInt(74650), EmbeddedResourceLoader.ReadFloat(74654), EmbeddedResourceLoader.ReadInt(74658), EmbeddedResourceLoader.ReadInt(74662)), EmbeddedResourceLoader.ReadFloat(74666)), EmbeddedResourceLoader.ReadFloat(74670));
	}
	public virtual System.Collections.IEnumerator FlashRoutine()
	{
		return new DFEventController.SlowTimeRoutine(this).GetEnumerator();
	}
	public virtual System.Collections.IEnumerator ExitRoutine()
	{
		return new DFEventController.SpinCharacterRoutine(this).GetEnumerator();
	}
	/// <summary>
	/// A null eventData selects the first resource value. Otherwise the step's name is compared
	/// with a resource string and one of two values is chosen. The chosen int counts as true when
	/// it is non-zero. The null test goes through the Boo runtime equality operator.
	/// </summary>
	public virtual bool IsStateActive()
	{
		return (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(eventData, null) ? (eventData.GetName() == SecondaryResourceLoader.ReadString(101939) ? EmbeddedResourceLoader.ReadInt(74678) : EmbeddedResourceLoader.ReadInt(74682)) : EmbeddedResourceLoader.ReadInt(74674)) != 0;
	}
	public virtual System.Collections.IEnumerator TimerRoutine()
	{
		return new DFEventController.BuildMonsterSealRoutine(this).GetEnumerator();
	}
	/// <summary>
	/// Starts no enumerator of its own. It wraps the monster in a MonsterHolder, binds
	/// ColorPulse.Pulse to that holder, and starts CreateTimedCallbackRoutine with the delay. The
	/// holder lets the callback reach the monster after this method has returned.
	/// </summary>
	private void MoveMonsterRoutine(float delay, DFMonster monster)
	{
		DFEventController.MonsterHolder holder = new DFEventController.MonsterHolder();
		holder.monster = monster;
		StartCoroutine_Auto(CreateTimedCallbackRoutine(delay, new VoidCallback(new DFEventController.ColorPulse(holder, this).Pulse)));
	}
	/// <summary>
	/// Schedules in the same way as MoveMonsterRoutine, using a MonsterRef and ColorFlash.Flash as
	/// the delayed callback.
	/// </summary>
	private void HighlightMonster(float delay, DFMonster monster)
	{
		DFEventController.MonsterRef reference = new DFEventController.MonsterRef();
		reference.monster = monster;
		StartCoroutine_Auto(CreateTimedCallbackRoutine(delay, new VoidCallback(new DFEventController.ColorFlash(this, reference).Flash)));
	}
	/// <summary>
	/// Character and count go into one state object, so the delayed StatsUpdater.Update sees the
	/// values passed here.
	/// </summary>
	private void MoveCharacterRoutine(float delay, DFBoardCharacter character, int count)
	{
		DFEventController.CharacterCountState state = new DFEventController.CharacterCountState();
		state.character = character;
		state.count = count;
		StartCoroutine_Auto(CreateTimedCallbackRoutine(delay, new VoidCallback(new DFEventController.StatsUpdater(this, state).Update)));
	}
	/// <summary>
	/// Has no parameter, so every call writes the same stored flag into isLocked.
	/// </summary>
	public virtual void SetLocked()
	{
		isLocked = EmbeddedResourceLoader.ReadInt(74686) != 0;
	}
	public virtual System.Collections.IEnumerator CleanupRoutine()
	{
		return new DFEventController.ShowDialogueRoutine(this).GetEnumerator();
	}
	/// <summary>
	/// characterIndex must be valid for the alive-character array, and eventData must be set,
	/// because both are used before any check. The nested ifs return only when the step index
	/// differs from both stored values, so a hint appears when it equals either one. Character 0
	/// gets one hint value and every other index gets the second.
	/// </summary>
	public virtual void OnCharacterSelected(int characterIndex)
	{
		DFBoardCharacter[] characters = boardMaster.GetAliveCharacters();
		characters[characterIndex].HideSpeechBalloon();
		if (eventData.GetStepIndex() != EmbeddedResourceLoader.ReadInt(74690))
		if (eventData.GetStepIndex() != EmbeddedResourceLoader.ReadInt(74694))
		{
			return;
		}
		if (characterIndex == 0)
		boardMaster.GetBoard().ShowHint(EmbeddedResourceLoader.ReadInt(74698));
		else
		boardMaster.GetBoard().ShowHint(EmbeddedResourceLoader.ReadInt(74702));
	}
	/// <summary>
	/// Schedules PlayChimeLow after a stored delay, then places and shows a leader at a stored
	/// index. It counts the non-ready monsters on top of a stored base, then lays them out in slot
	/// order. The third position component is slot * spacing - (count - k) * spacing / d, with k
	/// and d read from resources. For example, with spacing 10, count 3, k 1 and d 2, slots 0, 1
	/// and 2 land at -10, 0 and 10.
	/// </summary>
	public virtual void ArrangeMonsters()
	{
		// The sound is only scheduled here, so it plays after the layout below has already been
		// applied.
		StartCoroutine_Auto(CreateTimedCallbackRoutine(EmbeddedResourceLoader.ReadFloat(74706), new VoidCallback(PlayChimeLow)));
		DFMonster[] monsters = boardMaster.GetMonsters();
		DFMonster leader = monsters[EmbeddedResourceLoader.ReadInt(74710)];
		leader.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74714), EmbeddedResourceLoader.ReadInt(74718), EmbeddedResourceLoader.ReadInt(74722), EmbeddedResourceLoader.ReadInt(74726)));
		leader.SetVisible(EmbeddedResourceLoader.ReadInt(74730) != 0);
		// The count must be final before the second loop starts, because every position depends on
		// the total.
		int count = EmbeddedResourceLoader.ReadInt(74734);
		int index = EmbeddedResourceLoader.ReadInt(74738);
		for (; index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(74746))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			count += EmbeddedResourceLoader.ReadInt(74742);
		}
		int slot = EmbeddedResourceLoader.ReadInt(74750);
		// spacing is read as an int and stored as a float, and the divisor below is read as a
		// float, so the position formula uses float division.
		float spacing = EmbeddedResourceLoader.ReadInt(74754);
		index = EmbeddedResourceLoader.ReadInt(74758);
		for (; index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(74790))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			// The leader's index is not excluded, so a non-ready leader that falls in the loop
			// range is moved again here.
			monsters[index].SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74762), EmbeddedResourceLoader.ReadInt(74766), slot * spacing - (count - EmbeddedResourceLoader.ReadInt(74770)) * spacing / EmbeddedResourceLoader.ReadFloat(74774), EmbeddedResourceLoader.ReadInt(74778)));
			monsters[index].SetVisible(EmbeddedResourceLoader.ReadInt(74782) != 0);
			// slot advances only for monsters that were placed, so skipped ready monsters leave no
			// gap in the row.
			slot += EmbeddedResourceLoader.ReadInt(74786);
		}
	}
	public virtual System.Collections.IEnumerator AttackRoutine()
	{
		return new DFEventController.CollectItemsRoutine(this).GetEnumerator();
	}
	public virtual System.Collections.IEnumerator DefendRoutine()
	{
		return new DFEventController.TintMonstersRoutine(this).GetEnumerator();
	}
	/// <summary>
	/// Follows the same layout steps as ArrangeMonsters with other offsets, adding SetSpecial on
	/// the leader and PlayDrumLow as the delayed sound.
	/// </summary>
	public virtual void ArrangeMonsterLine()
	{
		StartCoroutine_Auto(CreateTimedCallbackRoutine(EmbeddedResourceLoader.ReadFloat(74794), new VoidCallback(PlayDrumLow)));
		DFMonster[] monsters = boardMaster.GetMonsters();
		DFMonster leader = monsters[EmbeddedResourceLoader.ReadInt(74798)];
		leader.SetSpecial();
		leader.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74802), EmbeddedResourceLoader.ReadInt(74806), EmbeddedResourceLoader.ReadInt(74810), EmbeddedResourceLoader.ReadInt(74814)));
		leader.SetVisible(EmbeddedResourceLoader.ReadInt(74818) != 0);
		int count = EmbeddedResourceLoader.ReadInt(74822);
		int index = EmbeddedResourceLoader.ReadInt(74826);
		for (; index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(74834))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			count += EmbeddedResourceLoader.ReadInt(74830);
		}
		int slot = EmbeddedResourceLoader.ReadInt(74838);
		float spacing = EmbeddedResourceLoader.ReadInt(74842);
		index = EmbeddedResourceLoader.ReadInt(74846);
		for (; index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(74878))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			monsters[index].SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74850), EmbeddedResourceLoader.ReadInt(74854), slot * spacing - (count - EmbeddedResourceLoader.ReadInt(74858)) * spacing / EmbeddedResourceLoader.ReadFloat(74862), EmbeddedResourceLoader.ReadInt(74866)));
			monsters[index].SetVisible(EmbeddedResourceLoader.ReadInt(74870) != 0);
			slot += EmbeddedResourceLoader.ReadInt(74874);
		}
	}
	public virtual System.Collections.IEnumerator HealRoutine()
	{
		return new DFEventController.ScaleMonstersRoutine(this).GetEnumerator();
	}
	public virtual System.Collections.IEnumerator ReviveRoutine()
	{
		return new DFEventController.FlashBoardRoutine(this).GetEnumerator();
	}
	/// <summary>
	/// Same layout again with its own offsets, scheduling PlayBellLow.
	/// </summary>
	public virtual void SetupMonsterBlock()
	{
		StartCoroutine_Auto(CreateTimedCallbackRoutine(EmbeddedResourceLoader.ReadFloat(74882), new VoidCallback(PlayBellLow)));
		DFMonster[] monsters = boardMaster.GetMonsters();
		DFMonster leader = monsters[EmbeddedResourceLoader.ReadInt(74886)];
		leader.SetSpecial();
		leader.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74890), EmbeddedResourceLoader.ReadInt(74894), EmbeddedResourceLoader.ReadInt(74898), EmbeddedResourceLoader.ReadInt(74902)));
		leader.SetVisible(EmbeddedResourceLoader.ReadInt(74906) != 0);
		int count = EmbeddedResourceLoader.ReadInt(74910);
		int index = EmbeddedResourceLoader.ReadInt(74914);
		for (; index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(74922))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			count += EmbeddedResourceLoader.ReadInt(74918);
		}
		int slot = EmbeddedResourceLoader.ReadInt(74926);
		float spacing = EmbeddedResourceLoader.ReadInt(74930);
		index = EmbeddedResourceLoader.ReadInt(74934);
		for (; index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(74966))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			monsters[index].SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74938), EmbeddedResourceLoader.ReadInt(74942), slot * spacing - (count - EmbeddedResourceLoader.ReadInt(74946)) * spacing / EmbeddedResourceLoader.ReadFloat(74950), EmbeddedResourceLoader.ReadInt(74954)));
			monsters[index].SetVisible(EmbeddedResourceLoader.ReadInt(74958) != 0);
			slot += EmbeddedResourceLoader.ReadInt(74962);
		}
	}
	public virtual System.Collections.IEnumerator ExpelRoutine()
	{
		return new DFEventController.PulseCharactersRoutine(this).GetEnumerator();
	}
	public virtual System.Collections.IEnumerator StunRoutine()
	{
		return new DFEventController.BoardSweepCoroutine(this).GetEnumerator();
	}
	/// <summary>
	/// Same layout again with its own offsets, scheduling PlayHornLow.
	/// </summary>
	public virtual void ChargeMonsterLine()
	{
		StartCoroutine_Auto(CreateTimedCallbackRoutine(EmbeddedResourceLoader.ReadFloat(74970), new VoidCallback(PlayHornLow)));
		DFMonster[] monsters = boardMaster.GetMonsters();
		DFMonster leader = monsters[EmbeddedResourceLoader.ReadInt(74974)];
		leader.SetSpecial();
		leader.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(74978), EmbeddedResourceLoader.ReadInt(74982), EmbeddedResourceLoader.ReadInt(74986), EmbeddedResourceLoader.ReadInt(74990)));
		leader.SetVisible(EmbeddedResourceLoader.ReadInt(74994) != 0);
		int count = EmbeddedResourceLoader.ReadInt(74998);
		int index = EmbeddedResourceLoader.ReadInt(75002);
		for (; index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(75010))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			count += EmbeddedResourceLoader.ReadInt(75006);
		}
		int slot = EmbeddedResourceLoader.ReadInt(75014);
		float spacing = EmbeddedResourceLoader.ReadInt(75018);
		index = EmbeddedResourceLoader.ReadInt(75022);
		for (; index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(75054))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			monsters[index].SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(75026), EmbeddedResourceLoader.ReadInt(75030), slot * spacing - (count - EmbeddedResourceLoader.ReadInt(75034)) * spacing / EmbeddedResourceLoader.ReadFloat(75038), EmbeddedResourceLoader.ReadInt(75042)));
			monsters[index].SetVisible(EmbeddedResourceLoader.ReadInt(75046) != 0);
			slot += EmbeddedResourceLoader.ReadInt(75050);
		}
	}
	public virtual System.Collections.IEnumerator CurseRoutine()
	{
		return new DFEventController.MonsterSweepCoroutine(this).GetEnumerator();
	}
	public virtual System.Collections.IEnumerator ShieldRoutine()
	{
		return new DFEventController.CharacterSweepCoroutine(this).GetEnumerator();
	}
	/// <summary>
	/// Same layout again with its own offsets, scheduling PlayGongLow.
	/// </summary>
	public virtual void EvadeMonsterLine()
	{
		StartCoroutine_Auto(CreateTimedCallbackRoutine(EmbeddedResourceLoader.ReadFloat(75058), new VoidCallback(PlayGongLow)));
		DFMonster[] monsters = boardMaster.GetMonsters();
		DFMonster leader = monsters[EmbeddedResourceLoader.ReadInt(75062)];
		leader.SetSpecial();
		leader.SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(75066), EmbeddedResourceLoader.ReadInt(75070), EmbeddedResourceLoader.ReadInt(75074), EmbeddedResourceLoader.ReadInt(75078)));
		leader.SetVisible(EmbeddedResourceLoader.ReadInt(75082) != 0);
		int count = EmbeddedResourceLoader.ReadInt(75086);
		int index = EmbeddedResourceLoader.ReadInt(75090);
		for (; index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(75098))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			count += EmbeddedResourceLoader.ReadInt(75094);
		}
		int slot = EmbeddedResourceLoader.ReadInt(75102);
		float spacing = EmbeddedResourceLoader.ReadInt(75106);
		index = EmbeddedResourceLoader.ReadInt(75110);
		for (; index < monsters.Length; index += EmbeddedResourceLoader.ReadInt(75142))
		{
			if (monsters[index].IsReady())
			{
				continue;
			}
			monsters[index].SetPosition(new Vector4(EmbeddedResourceLoader.ReadInt(75114), EmbeddedResourceLoader.ReadInt(75118), slot * spacing - (count - EmbeddedResourceLoader.ReadInt(75122)) * spacing / EmbeddedResourceLoader.ReadFloat(75126), EmbeddedResourceLoader.ReadInt(75130)));
			monsters[index].SetVisible(EmbeddedResourceLoader.ReadInt(75134) != 0);
			slot += EmbeddedResourceLoader.ReadInt(75138);
		}
	}
	public virtual System.Collections.IEnumerator BlessRoutine()
	{
		return new DFEventController.MonsterTargetCoroutine(this).GetEnumerator();
	}
	/// <summary>
	/// The array reference is captured, not copied, so changes made to its elements before
	/// iteration are seen by CollectAssets.
	/// </summary>
	public virtual System.Collections.IEnumerator LoadAssetsRoutine(string[] assetNames)
	{
		return new DFEventController.StringListCoroutine(assetNames, this).GetEnumerator();
	}
	/// <summary>
	/// Compares the name at a stored index with three resource strings and fills the caller's lists
	/// for the first match only. No match adds nothing, and an array too short for the stored index
	/// throws when indexed. Each asset is loaded through SpriteCache.GetInstance() and then fetched
	/// with the same string offset.
	/// </summary>
	public virtual void CollectAssets(string[] assetNames, List<tk2dSpriteCollectionData> collections, List<tk2dSpriteAnimation> animations, List<AudioClip> sounds)
	{
		if (assetNames[EmbeddedResourceLoader.ReadInt(75146)] == SecondaryResourceLoader.ReadString(116329))
		{
			SpriteCache.GetInstance().LoadSound(SecondaryResourceLoader.ReadString(114950));
			sounds.Add(SpriteCache.GetInstance().GetSound(SecondaryResourceLoader.ReadString(114950)));
			SpriteCache.GetInstance().LoadEffectAnimation();
			animations.Add(SpriteCache.GetInstance().GetEffectAnimation());
		}
		else if (assetNames[EmbeddedResourceLoader.ReadInt(75150)] == SecondaryResourceLoader.ReadString(116370))
		{
			SpriteCache.GetInstance().LoadEffectAnimation();
			animations.Add(SpriteCache.GetInstance().GetEffectAnimation());
			SpriteCache.GetInstance().LoadCollection(SecondaryResourceLoader.ReadString(116427));
			collections.Add(SpriteCache.GetInstance().GetCollection(SecondaryResourceLoader.ReadString(116427)));
			SpriteCache.GetInstance().LoadAnimation(SecondaryResourceLoader.ReadString(7020));
			animations.Add(SpriteCache.GetInstance().GetAnimation(SecondaryResourceLoader.ReadString(7020)));
			SpriteCache.GetInstance().LoadSound(SecondaryResourceLoader.ReadString(116450));
			sounds.Add(SpriteCache.GetInstance().GetSound(SecondaryResourceLoader.ReadString(116450)));
			SpriteCache.GetInstance().LoadSound(SecondaryResourceLoader.ReadString(116485));
			sounds.Add(SpriteCache.GetInstance().GetSound(SecondaryResourceLoader.ReadString(116485)));
			SpriteCache.GetInstance().LoadSound(SecondaryResourceLoader.ReadString(116518));
			sounds.Add(SpriteCache.GetInstance().GetSound(SecondaryResourceLoader.ReadString(116518)));
			SpriteCache.GetInstance().LoadSound(SecondaryResourceLoader.ReadString(114923));
			sounds.Add(SpriteCache.GetInstance().GetSound(SecondaryResourceLoader.ReadString(114923)));
		}
		else if (assetNames[EmbeddedResourceLoader.ReadInt(75154)] == SecondaryResourceLoader.ReadString(116553))
		{
			SpriteCache.GetInstance().LoadSound(SecondaryResourceLoader.ReadString(115378));
			sounds.Add(SpriteCache.GetInstance().GetSound(SecondaryResourceLoader.ReadString(115378)));
		}
	}
	/// <summary>
	/// The private methods from here follow the same generator pattern as the public ones, except
	/// OpenChestRoutine and ScheduleEffect, which do all their work during the call.
	/// </summary>
	private IEnumerator WaitRoutine()
	{
		return new DFEventController.MonsterListCoroutine(this).GetEnumerator();
	}
	private IEnumerator SpawnRoutine(int index, int row, int column)
	{
		return new DFEventController.SealedMonsterCoroutine(index, row, column, this).GetEnumerator();
	}
	private IEnumerator PauseRoutine()
	{
		return new DFEventController.ChestOpenCoroutine(this).GetEnumerator();
	}
	private IEnumerator DelayRoutine(float delay)
	{
		return new DFEventController.MoveCoroutine(delay, this).GetEnumerator();
	}
	/// <summary>
	/// Everything happens while the method runs, and the returned enumerator is empty. The chest
	/// lookup casts through object, so an object of another type throws InvalidCastException,
	/// whereas ChestOpenCoroutine uses as and stops on null. The value NextTickId returns is not
	/// kept.
	/// </summary>
	private IEnumerator OpenChestRoutine(float duration)
	{
		NextTickId();
		DFChest chest = (DFChest)(object)boardMaster.FindByPath(SecondaryResourceLoader.ReadString(116594));
		boardMaster.GetField().PlayEffect(SecondaryResourceLoader.ReadString(7020), EmbeddedResourceLoader.ReadInt(75158), EmbeddedResourceLoader.ReadInt(75162) != 0, EmbeddedResourceLoader.ReadInt(75166));
		chest.SetVisible(EmbeddedResourceLoader.ReadInt(75170) != 0);
		boardMaster.GetField().PlaceSprite(SecondaryResourceLoader.ReadString(116427), new Vector2(EmbeddedResourceLoader.ReadInt(75174), EmbeddedResourceLoader.ReadInt(75178)));
		boardMaster.GetField().SetDuration(duration);
		// The background gets a repeating ScaleTween whose repeat count and flag are stored
		// values, and is then shown.
		background.AddEffectWithRepeat(new ScaleTween(EmbeddedResourceLoader.ReadInt(75182), EmbeddedResourceLoader.ReadInt(75186), EmbeddedResourceLoader.ReadFloat(75190)), EmbeddedResourceLoader.ReadInt(75194), EmbeddedResourceLoader.ReadInt(75198) != 0);
		background.SetVisible(EmbeddedResourceLoader.ReadInt(75202) != 0);
		return UnityRuntimeServices.EmptyEnumerator;
	}
	private IEnumerator FadeRoutine(float duration)
	{
		return new DFEventController.TimedVectorCoroutine(duration, this).GetEnumerator();
	}
	private IEnumerator EmptyRoutine()
	{
		return UnityRuntimeServices.EmptyEnumerator;
	}
	/// <summary>
	/// Also runs immediately. When delay equals a stored value, isDirty is set and the corners are
	/// laid out now using offset. Otherwise isDirty takes a second stored flag, hideDelay is reset,
	/// and the four arguments are saved into the effect fields for later. The float comparison is
	/// exact, so a delay that differs only by rounding takes the deferred branch.
	/// </summary>
	private IEnumerator ScheduleEffect(float height, float delay, float duration, float offset)
	{
		if (delay == EmbeddedResourceLoader.ReadInt(75206))
		{
			isDirty = EmbeddedResourceLoader.ReadInt(75210) != 0;
			LayoutButtonCorners(offset);
		}
		else
		{
			isDirty = EmbeddedResourceLoader.ReadInt(75214) != 0;
			hideDelay = EmbeddedResourceLoader.ReadInt(75218);
			startDelay = delay;
			durationSeconds = duration;
			offsetValue = offset;
			hoverHeight = height;
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}
	/// <summary>
	/// The generator holds only the controller reference C, and GetEnumerator makes a new
	/// enumerator each time, so two iterations never share progress; the generator classes below
	/// follow the same pattern.
	/// </summary>
	[System.Serializable]
	internal sealed class HighlightCharacterRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public HighlightCharacterRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new HighlightCharacterRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class HighlightCharacterRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFBoardCharacter[] characters;
			internal int index;
			internal DFEventController C;

			public HighlightCharacterRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// The first call shows leftSprite with a ScaleTween from 0 to 1 over 0.3. Each later
			/// pass makes one alive character play its action effect and hop, then waits on
			/// CreateStepSequence(0, 0.1). With three characters that is three waits, and the
			/// routine ends once index reaches 3. characters and index are fields so their values
			/// survive between calls.
			/// </summary>
			public override bool MoveNext()
			{
				// State 2 jumps back to the loop test and state 1 means finished; any other value,
				// including the starting one, runs from the top.
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				characters = C.boardMaster.GetAliveCharacters();
				((JObject)C.leftSprite).ClearEffects();
				((JObject)C.leftSprite).SetVisible(true);
				((JObject)C.leftSprite).AddEffect(new ScaleTween(0f, 1f, 0.3f));
				index = 0;
			resume2:
				if (index < characters.Length)
				{
					characters[index].PlayActionEffect(SecondaryResourceLoader.ReadString(116595));
					characters[index].StartHop();
					index++;
					// Yielding the started Coroutine makes Unity resume this enumerator only after
					// that coroutine completes, and state 2 brings the next call back to resume2.
					return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.1f)));
				}
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class SwapMonstersRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public SwapMonstersRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new SwapMonstersRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class SwapMonstersRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFMonster[] monsters;
			internal int index;
			internal DFEventController C;

			public SwapMonstersRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Every non-ready monster gets a ScaleTween from its current GetAlpha() value to 0
			/// over 0.3. After the wait those monsters are hidden and reset to alpha 1, so the next
			/// show starts opaque. Readiness is checked again after the wait, so a monster that
			/// became ready in between is left as it was.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				monsters = C.boardMaster.GetMonsters();
				for (index = 0; index < monsters.Length; index++)
				{
					if (monsters[index].IsReady()) continue;
					monsters[index].ClearEffects();
					monsters[index].AddEffect(new ScaleTween(monsters[index].GetAlpha(), 0f, 0.3f));
				}
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.3f)));
			resume2:
				for (index = 0; index < monsters.Length; index++)
				{
					if (monsters[index].IsReady()) continue;
					monsters[index].SetVisible(false);
					monsters[index].SetAlpha(1f);
				}
				// Runs after the hide, so any monster it visits takes its stored visibility flag
				// instead of staying hidden.
				C.UpdateMonsterVisibility();
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class PlaySoundRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public PlaySoundRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new PlaySoundRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class PlaySoundRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal float timeout;
			internal DFEventController C;

			public PlaySoundRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Plays the sound once, then YieldDefault(2) keeps re-checking on each call while
			/// eventRunning is true and Time.time is below the limit. Started at Time.time 12.0, it
			/// stops waiting at 15.0 even if the event is still running. If eventRunning is already
			/// false, the routine finishes straight away.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5867));
				timeout = Time.time + 3f;
			resume2:
				if (C.eventRunning && Time.time < timeout)
				{
					return YieldDefault(2);
				}
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class DelayedActionRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal int characterIndex;
		internal DFEventController C;

		public DelayedActionRoutine(int characterIndex, DFEventController controller)
		{
			this.characterIndex = characterIndex;
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new DelayedActionRoutineEnumerator(characterIndex, C);
		}

		[System.Serializable]
		internal sealed class DelayedActionRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int characterIndex;
			internal DFBoardCharacter character;
			internal DFEventController C;

			public DelayedActionRoutineEnumerator(int characterIndex, DFEventController controller)
			{
				this.characterIndex = characterIndex;
				C = controller;
			}

			/// <summary>
			/// Waits 0.3 before touching any character, then re-reads the alive list, so the index
			/// applies to the list as it is after the wait. An index outside that list ends the
			/// routine quietly. The chosen character hops with an action effect, and 0.5 later the
			/// effect is stopped and the character set idle. character is a field because it is
			/// needed after the second yield.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.3f)));
			resume2:
				DFBoardCharacter[] characters = C.boardMaster.GetAliveCharacters();
				if (characterIndex < 0 || characterIndex >= characters.Length) return YieldDefault(1);
				character = characters[characterIndex];
				character.PlayActionEffect(SecondaryResourceLoader.ReadString(116596));
				character.StartHopping();
				return Yield(3, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.5f)));
			resume3:
				character.StopActionEffect();
				character.SetIdleAnimation();
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class WaitAndShakeRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public WaitAndShakeRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new WaitAndShakeRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class WaitAndShakeRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;
			internal DFEventController C;

			public WaitAndShakeRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Takes a tick id, then waits 0.3. If IsBeforeTickLimit(step) is true afterwards, the
			/// routine ends without shaking. Otherwise the board master gets an OffsetTween(8, 0.3)
			/// and the routine waits another 0.3.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				step = C.NextTickId();
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.3f)));
			resume2:
				if (C.IsBeforeTickLimit(step)) return YieldDefault(1);
				((JObject)C.boardMaster).AddEffect(new OffsetTween(8f, 0.3f));
				return Yield(3, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.3f)));
			resume3:
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class MoveMonsterRoutine2 : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public MoveMonsterRoutine2(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new MoveMonsterRoutine2Enumerator(C);
		}

		[System.Serializable]
		internal sealed class MoveMonsterRoutine2Enumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFMonster[] monsters;
			internal int index;
			internal float delay;
			internal DFEventController C;

			public MoveMonsterRoutine2Enumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Schedules one MoveMonsterRoutine per non-ready monster, with delays stepping by 0.1,
			/// then waits delay + 0.3. With four such monsters the delays are 0, 0.1, 0.2 and 0.3,
			/// delay ends near 0.4, and the wait is about 0.7, so every scheduled callback starts
			/// before the routine ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				monsters = C.boardMaster.GetMonsters();
				delay = 0f;
				for (index = 0; index < monsters.Length; index++)
				{
					if (monsters[index].IsReady()) continue;
					C.MoveMonsterRoutine(delay, monsters[index]);
					delay += 0.1f;
				}
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, delay + 0.3f)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class SlowTimeRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public SlowTimeRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new SlowTimeRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class SlowTimeRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal float scale;
			internal DFEventController C;

			public SlowTimeRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Drops the board master's local time scale to 0.3, and after the 0.5 wait sets it
			/// back to 1.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				scale = 0.3f;
				((JObject)C.boardMaster).SetLocalTimeScale(scale);
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.5f)));
			resume2:
				((JObject)C.boardMaster).SetLocalTimeScale(1f);
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class SpinCharacterRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public SpinCharacterRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new SpinCharacterRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class SpinCharacterRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFBoardCharacter[] characters;
			internal int frame;
			internal DFEventController C;

			public SpinCharacterRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Rotates every alive character by frame * 18 for frames 0 to 19, one step per call,
			/// so the last angle set is 342. On the call after frame 19, rotations return to 0 and
			/// the characters are hidden. The array is read once, so characters that appear later
			/// are not rotated.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				characters = C.boardMaster.GetAliveCharacters();
				frame = 0;
			resume2:
				if (frame < 20)
				{
					for (int i = 0; i < characters.Length; i++) characters[i].SetRotation(frame * 18f);
					frame++;
					return YieldDefault(2);
				}
				for (int i = 0; i < characters.Length; i++)
				{
					characters[i].SetRotation(0f);
					characters[i].SetVisible(false);
				}
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class BuildMonsterSealRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public BuildMonsterSealRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new BuildMonsterSealRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class BuildMonsterSealRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFMonsterSeal seal;
			internal DFEventController C;

			public BuildMonsterSealRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Ends straight away when FindReadySeal returns null. Otherwise the seal is shown with
			/// a ScaleTween from 0 to 1 over 0.3, and the routine waits 0.5 before finishing.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				seal = C.boardMaster.GetItemManager().FindReadySeal();
				if (seal == null) return YieldDefault(1);
				((JObject)seal).SetVisible(true);
				((JObject)seal).AddEffect(new ScaleTween(0f, 1f, 0.3f));
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.5f)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class ShowDialogueRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public ShowDialogueRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new ShowDialogueRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class ShowDialogueRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFBoardCharacter speaker;
			internal float duration;
			internal DFEventController C;

			public ShowDialogueRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Ends straight away when there are no alive characters or no eventData. Otherwise the
			/// first alive character shows the event name for Mathf.Max(1, GetEventDuration()), so
			/// a duration of 0.4 becomes 1 while 2.5 stays 2.5. The balloon is hidden after a wait
			/// of that same length.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFBoardCharacter[] characters = C.boardMaster.GetAliveCharacters();
				if (characters.Length == 0 || C.eventData == null) return YieldDefault(1);
				speaker = characters[0];
				duration = Mathf.Max(1f, C.GetEventDuration());
				speaker.ShowSpeechBalloon(C.GetEventName(), duration);
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, duration)));
			resume2:
				speaker.HideSpeechBalloon();
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class CollectItemsRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public CollectItemsRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new CollectItemsRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class CollectItemsRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFEventController C;

			public CollectItemsRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Item effects are applied first and the dungeon is refreshed only after the 0.5 wait,
			/// so the refresh runs on the board as it stands after the effects.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				C.boardMaster.GetItemManager().ApplyItemEffects();
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.5f)));
			resume2:
				C.boardMaster.RefreshDungeon();
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class TintMonstersRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public TintMonstersRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new TintMonstersRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class TintMonstersRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFMonster[] monsters;
			internal DFEventController C;

			public TintMonstersRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Tints non-ready monsters grey at 0.5 and restores white after 0.3, using the same
			/// array. Readiness is tested again on restore, so a monster that became ready during
			/// the wait stays grey.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				monsters = C.boardMaster.GetMonsters();
				for (int i = 0; i < monsters.Length; i++) if (!monsters[i].IsReady()) monsters[i].SetColor(new Color(0.5f, 0.5f, 0.5f));
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.3f)));
			resume2:
				for (int i = 0; i < monsters.Length; i++) if (!monsters[i].IsReady()) monsters[i].SetColor(new Color(1f, 1f, 1f));
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class ScaleMonstersRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public ScaleMonstersRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new ScaleMonstersRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class ScaleMonstersRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFMonster[] monsters;
			internal DFEventController C;

			public ScaleMonstersRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Works like the tint routine: non-ready monsters are scaled to 1.2 for 0.2, then back
			/// to 1 for those still not ready.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				monsters = C.boardMaster.GetMonsters();
				for (int i = 0; i < monsters.Length; i++) if (!monsters[i].IsReady()) monsters[i].SetScale(1.2f);
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.2f)));
			resume2:
				for (int i = 0; i < monsters.Length; i++) if (!monsters[i].IsReady()) monsters[i].SetScale(1f);
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class FlashBoardRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public FlashBoardRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new FlashBoardRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class FlashBoardRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFEventController C;

			public FlashBoardRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Starts the field's RunFlashRoutine as its own coroutine, waits for it to finish,
			/// then ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				return Yield(2, C.StartCoroutine_Auto(C.boardMaster.GetField().RunFlashRoutine()));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class PulseCharactersRoutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public PulseCharactersRoutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new PulseCharactersRoutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class PulseCharactersRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFBoardCharacter[] characters;
			internal DFEventController C;

			public PulseCharactersRoutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Tints every alive character (1, 0.5, 0.5) for 0.3, then back to white. Unlike the
			/// monster routines, it applies no readiness filter.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				characters = C.boardMaster.GetAliveCharacters();
				for (int i = 0; i < characters.Length; i++) characters[i].SetTint(new Color(1f, 0.5f, 0.5f));
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.3f)));
			resume2:
				for (int i = 0; i < characters.Length; i++) characters[i].SetTint(new Color(1f, 1f, 1f));
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class BoardSweepCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public BoardSweepCoroutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new BoardSweepCoroutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class BoardSweepCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFEventController C;

			public BoardSweepCoroutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// MarkLowCells and ClearMarks surround a 0.3 wait, so the marks last only for that
			/// wait.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				C.boardMaster.GetBoard().MarkLowCells();
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.3f)));
			resume2:
				C.boardMaster.GetBoard().ClearMarks();
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class MonsterSweepCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public MonsterSweepCoroutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new MonsterSweepCoroutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class MonsterSweepCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFMonster[] monsters;
			internal float delay;
			internal DFEventController C;

			public MonsterSweepCoroutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Staggers HighlightMonster by 0.1 per non-ready monster and waits delay + 0.3, the
			/// same timing as MoveMonsterRoutine2.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				monsters = C.boardMaster.GetMonsters();
				delay = 0f;
				for (int i = 0; i < monsters.Length; i++)
				{
					if (monsters[i].IsReady()) continue;
					C.HighlightMonster(delay, monsters[i]);
					delay += 0.1f;
				}
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, delay + 0.3f)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class CharacterSweepCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public CharacterSweepCoroutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new CharacterSweepCoroutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class CharacterSweepCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFBoardCharacter[] characters;
			internal float delay;
			internal DFEventController C;

			public CharacterSweepCoroutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Staggers MoveCharacterRoutine across all alive characters and passes each position i
			/// as the count, so the third character gets count 2 and delay 0.2.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				characters = C.boardMaster.GetAliveCharacters();
				delay = 0f;
				for (int i = 0; i < characters.Length; i++)
				{
					C.MoveCharacterRoutine(delay, characters[i], i);
					delay += 0.1f;
				}
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, delay + 0.3f)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class MonsterTargetCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public MonsterTargetCoroutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new MonsterTargetCoroutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class MonsterTargetCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFMonster[] monsters;
			internal DFEventController C;

			public MonsterTargetCoroutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Calls ShowEffect on non-ready monsters, waits 0.5, then calls HideEffect on those
			/// still not ready.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				monsters = C.boardMaster.GetMonsters();
				for (int i = 0; i < monsters.Length; i++) if (!monsters[i].IsReady()) monsters[i].ShowEffect();
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.5f)));
			resume2:
				for (int i = 0; i < monsters.Length; i++) if (!monsters[i].IsReady()) monsters[i].HideEffect();
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class StringListCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal string[] assetNames;
		internal DFEventController C;

		public StringListCoroutine(string[] assetNames, DFEventController controller)
		{
			this.assetNames = assetNames;
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new StringListCoroutineEnumerator(assetNames, C);
		}

		[System.Serializable]
		internal sealed class StringListCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal string[] assetNames;
			internal List<tk2dSpriteCollectionData> collections;
			internal List<tk2dSpriteAnimation> animations;
			internal List<AudioClip> sounds;
			internal DFEventController C;

			public StringListCoroutineEnumerator(string[] assetNames, DFEventController controller)
			{
				this.assetNames = assetNames;
				C = controller;
			}

			/// <summary>
			/// Fresh lists are filled by CollectAssets, then the routine waits while SpriteCache
			/// loads the collections and animations.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				collections = new List<tk2dSpriteCollectionData>();
				animations = new List<tk2dSpriteAnimation>();
				sounds = new List<AudioClip>();
				C.CollectAssets(assetNames, collections, animations, sounds);
				// The sounds are not part of this load step; they are only appended to the
				// controller's list after it completes.
				return Yield(2, C.StartCoroutine_Auto(SpriteCache.GetInstance().LoadSprites(collections, animations)));
			resume2:
				if (C.audioClips != null) C.audioClips.AddRange(sounds);
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class MonsterListCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public MonsterListCoroutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new MonsterListCoroutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class MonsterListCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFMonster[] monsters;
			internal float timeout;
			internal DFEventController C;

			public MonsterListCoroutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Re-checks on every call until nothing is busy or 5 seconds of Time.time have passed.
			/// Busy means eventRunning is true, or some non-ready monster reports IsActive2() but
			/// is not visible. The array is read once at the start.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				monsters = C.boardMaster.GetMonsters();
				timeout = Time.time + 5f;
			resume2:
				bool busy = C.eventRunning;
				// The loop stops at the first busy monster, because the condition includes !busy.
				for (int i = 0; i < monsters.Length && !busy; i++) busy = !monsters[i].IsReady() && monsters[i].IsActive2() && !monsters[i].IsVisible();
				if (busy && Time.time < timeout) return YieldDefault(2);
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class SealedMonsterCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal int index;
		internal int row;
		internal int column;
		internal DFEventController C;

		public SealedMonsterCoroutine(int index, int row, int column, DFEventController controller)
		{
			this.index = index;
			this.row = row;
			this.column = column;
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new SealedMonsterCoroutineEnumerator(index, row, column, C);
		}

		[System.Serializable]
		internal sealed class SealedMonsterCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int index;
			internal int row;
			internal int column;
			internal DFMonster monster;
			internal DFEventController C;

			public SealedMonsterCoroutineEnumerator(int index, int row, int column, DFEventController controller)
			{
				this.index = index;
				this.row = row;
				this.column = column;
				C = controller;
			}

			/// <summary>
			/// An index outside the monster array ends the routine. The (row, column) pair goes
			/// through the board's ToLocalPoint, and the result fills the last two position
			/// components. The monster is then shown at alpha 0 with a ScaleTween from 0 to 1 and
			/// its effect.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				DFMonster[] monsters = C.boardMaster.GetMonsters();
				if (index < 0 || index >= monsters.Length) return YieldDefault(1);
				monster = monsters[index];
				Vector2 local = C.boardMaster.GetBoard().ToLocalPoint(new Vector2(row, column));
				monster.SetPosition(new Vector4(0f, 0f, local.x, local.y));
				monster.SetAlpha(0f);
				monster.SetVisible(true);
				monster.AddEffect(new ScaleTween(0f, 1f, 0.3f));
				monster.ShowEffect();
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, 0.3f)));
			resume2:
				monster.SetAlpha(1f);
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class ChestOpenCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFEventController C;

		public ChestOpenCoroutine(DFEventController controller)
		{
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new ChestOpenCoroutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class ChestOpenCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFChest chest;
			internal DFEventController C;

			public ChestOpenCoroutineEnumerator(DFEventController controller)
			{
				C = controller;
			}

			/// <summary>
			/// Looks the chest up with as, so if FindByPath yields nothing of type DFChest the
			/// routine ends. Otherwise OpenSequence and WaitSequence run one after the other, each
			/// awaited as its own coroutine.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				chest = C.boardMaster.FindByPath(SecondaryResourceLoader.ReadString(116594)) as DFChest;
				if (chest == null) return YieldDefault(1);
				return Yield(2, C.StartCoroutine_Auto(chest.OpenSequence(C.boardMaster)));
			resume2:
				return Yield(3, C.StartCoroutine_Auto(chest.WaitSequence()));
			resume3:
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class MoveCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal float delay;
		internal DFEventController C;

		public MoveCoroutine(float delay, DFEventController controller)
		{
			this.delay = delay;
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new MoveCoroutineEnumerator(delay, C);
		}

		[System.Serializable]
		internal sealed class MoveCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal float delay;
			internal int step;
			internal DFEventController C;

			public MoveCoroutineEnumerator(float delay, DFEventController controller)
			{
				this.delay = delay;
				C = controller;
			}

			/// <summary>
			/// Takes a tick id first, then waits for CreateStepSequence(0, delay) to finish.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = C.NextTickId();
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, delay)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	[System.Serializable]
	internal sealed class TimedVectorCoroutine : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal float duration;
		internal DFEventController C;

		public TimedVectorCoroutine(float duration, DFEventController controller)
		{
			this.duration = duration;
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new TimedVectorCoroutineEnumerator(duration, C);
		}

		[System.Serializable]
		internal sealed class TimedVectorCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal float duration;
			internal DFEventController C;

			public TimedVectorCoroutineEnumerator(float duration, DFEventController controller)
			{
				this.duration = duration;
				C = controller;
			}

			/// <summary>
			/// Clears the background's effects so no earlier tween competes, shows it, and tweens
			/// from its current alpha to 1 over duration. After the wait, alpha is set to 1
			/// explicitly so the end value does not depend on the tween.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				((JObject)C.background).ClearEffects();
				((JObject)C.background).SetVisible(true);
				((JObject)C.background).AddEffect(new ScaleTween(((JObject)C.background).GetAlpha(), 1f, duration));
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, duration)));
			resume2:
				((JObject)C.background).SetAlpha(1f);
				return YieldDefault(1);
			}
		}
	}
}
