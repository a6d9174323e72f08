/*
 * Runs the on-screen parts of an event sequence: timed layout and scale animations, audio cues,
 * board prompts, and small state holders and step routines for spawn and attack sequences. OnTick
 * does the per-frame work. The intro, outro and scale generators only set start values and raise
 * isDirty or isFinished, then wait while OnTick advances hideDelay or elapsedTime and redraws
 * through LayoutButtonCorners and UpdateBarScales. The nested state classes are passed by
 * reference to the runner classes that take them in their constructors, so a value written by one
 * runner is seen by the others. Most constants and names are read from EmbeddedResourceLoader and
 * SecondaryResourceLoader on each call rather than stored.
 */
using UnityEngine;
using System;
using Core;
using System.Collections;
using System.Collections.Generic;

public partial class DFEventController : JObject {

	/// <summary>
	/// Places four corner objects by blending two rectangular layouts. Corner i takes entry i of
	/// both corner arrays, so the order of the four lookups must match the sign order (-,+), (+,+),
	/// (-,-), (+,-) used below.
	/// </summary>
	private void LayoutButtonCorners(float point) {

		GameObject label1 = this.GetActiveObject(EmbeddedResourceLoader.bxn(75222));
		GameObject label2 = this.GetActiveObject(EmbeddedResourceLoader.bxn(75226));
		GameObject label3 = this.GetActiveObject(EmbeddedResourceLoader.bxn(75230));
		GameObject label4 = this.GetActiveObject(EmbeddedResourceLoader.bxn(75234));

		// If even one object is missing the call does nothing, so the corners are never left
		// half-updated.
		if (label1 == null || label2 == null || label3 == null || label4 == null) return;

		float unknown1 = EmbeddedResourceLoader.bxn(75238);
		float unknown2 = EmbeddedResourceLoader.bxn(75242);
		float unknown3 = EmbeddedResourceLoader.ste(75246);
		float unknown4 = EmbeddedResourceLoader.bxn(75250);

		// The first layout uses unknown1 as the x extent and unknown1 times unknown3 as the y
		// extent, all at depth unknown4. The second array repeats the pattern with unknown2, so
		// both layouts share one aspect factor and one depth.
		Vector3[] unknownArray = { new Vector3(-unknown1, unknown1 * unknown3, unknown4), new Vector3(unknown1, unknown1 * unknown3, unknown4), new Vector3(-unknown1, -unknown1 * unknown3, unknown4), new Vector3(unknown1, -unknown1 * unknown3, unknown4) };
		Vector3[] unknownArray2 = { new Vector3(-unknown2, unknown2 * unknown3, unknown4), new Vector3(unknown2, unknown2 * unknown3, unknown4), new Vector3(-unknown2, -unknown2 * unknown3, unknown4), new Vector3(unknown2, -unknown2 * unknown3, unknown4) };

		// This offset is added to every corner. Its y is the current hoverHeight, read on every
		// call, so a change to hoverHeight shows on the next layout.
		Vector3 unknownDif = new Vector3((float)EmbeddedResourceLoader.bxn(75294), this.hoverHeight, (float)EmbeddedResourceLoader.bxn(75298));

		GameObject[] unknownArray3 = { label1, label2, label3, label4 };

		for (int index = 0; index < unknownArray3.Length; index++) {
			// The first layout is weighted by a loaded constant minus point, and the second by
			// point. With point 0 the second array drops out, and each corner sits at its
			// first-layout position times that constant, plus the offset.
			unknownArray3[index].transform.localPosition = unknownArray[index] * (EmbeddedResourceLoader.bxn(75326) - point) + unknownArray2[index] * point + unknownDif;
		}

	}

	/// <summary>
	/// Returns the enumerator of CounterCoroutine. Nothing happens until it is iterated, as a Unity
	/// coroutine, and it finishes only after OnTick clears isDirty.
	/// </summary>
	private IEnumerator IntroRoutine2() {
		return new CounterCoroutine(this).GetEnumerator();
	}

	/// <summary>
	/// Outro counterpart to IntroRoutine2. It runs the same OnTick-driven layout animation with
	/// durationSeconds and offsetValue exchanged while it runs.
	/// </summary>
	private IEnumerator OutroRoutine2() {
		return new IndexCoroutine(this).GetEnumerator();
	}

	/// <summary>
	/// Scale animation for the given duration and index; SpriteAnimationCoroutine sets and clears
	/// the flags OnTick reads.
	/// </summary>
	private IEnumerator ScaleRoutine(float duration, int index) {
		return new SpriteAnimationCoroutine(duration, index, this).GetEnumerator();
	}

	/// <summary>
	/// Sets the y scales of two bar objects from point. The bottom bar follows point and the top
	/// bar follows the complement of point, so the two trade size as point advances.
	/// </summary>
	private void UpdateBarScales(float point, int index) {
		GameObject topLabel = this.GetActiveObject(EmbeddedResourceLoader.bxn(75334));
		GameObject bottomLabel = this.GetActiveObject(EmbeddedResourceLoader.bxn(75338));

		float unknown1 = EmbeddedResourceLoader.ste(75342);
		float unknown2 = EmbeddedResourceLoader.ste(75346);

		// For an index below a loaded threshold, point is mirrored against a loaded constant, so
		// the same progress drives the bars in the opposite direction.
		if (index < EmbeddedResourceLoader.bxn(75350)) point = EmbeddedResourceLoader.bxn(75354) - point;

		// The x and z scales are fixed loaded values; only y depends on point.
		bottomLabel.transform.localScale = new Vector3((float)EmbeddedResourceLoader.bxn(75358), unknown1 + unknown2 * point, (float)EmbeddedResourceLoader.bxn(75362));
		// The negated y scale mirrors the top bar on its y axis. Its magnitude uses a loaded
		// constant minus point instead of point.
		topLabel.transform.localScale = new Vector3((float)EmbeddedResourceLoader.bxn(75366), -(unknown1 + unknown2 * (EmbeddedResourceLoader.bxn(75370) - point)), (float)EmbeddedResourceLoader.bxn(75374));
	}

	/// <summary>
	/// Per-tick driver for both animations; diff is added to the running timers. The two blocks are
	/// independent, so a layout animation and a scale animation can advance in the same tick.
	/// </summary>
	public override void OnTick(float diff) {

		DFEventController unknownPanel = this;

		if (isDirty) {

			unknownPanel.hideDelay += diff;
			// Progress is the fraction of startDelay that has passed. Example: hideDelay 0.15 and
			// startDelay 0.3 give 0.5.
			float unknownPoint = unknownPanel.hideDelay / unknownPanel.startDelay;
			// The negated less-than makes NaN count as done. With startDelay 0 and hideDelay 0 the
			// division gives NaN, every comparison with NaN is false, and so this branch clamps
			// instead of passing NaN on.
			if (!(unknownPoint < EmbeddedResourceLoader.bxn(75378))) {
				unknownPoint = EmbeddedResourceLoader.bxn(75382);
				// This assignment is what ends the animation: the intro and outro coroutines keep
				// waiting each frame until it leaves isDirty false.
				isDirty = EmbeddedResourceLoader.bxn(75386) != 0;
			}

			// Blends durationSeconds and offsetValue by progress. durationSeconds is weighted by a
			// loaded constant minus progress and offsetValue by progress, and the result is the
			// point passed to LayoutButtonCorners. The outro exchanges these two fields first, so
			// the same line runs the blend from the other end.
			unknownPanel.LayoutButtonCorners((unknownPanel.durationSeconds * (EmbeddedResourceLoader.bxn(75390) - unknownPoint)) + (unknownPanel.offsetValue * unknownPoint));
		}

		if (isFinished) {
			// elapsedTime is reset to 0 by SpriteAnimationCoroutine before isFinished is raised.
			elapsedTime += diff;
			// Example: scaleDuration 0.5 and elapsedTime 0.25 give a ratio of 0.5. Mathf.Min caps
			// the ratio at a loaded bound once time runs past scaleDuration.
			unknownPanel.UpdateBarScales(Mathf.Min(EmbeddedResourceLoader.ste(75394), elapsedTime / scaleDuration), repeatCount);
		}
	}

	/// <summary>
	/// Each cue method makes one call on the DFAudioPlayer instance returned by GetInstance, with
	/// the clip name and arguments read from the loaders on every call. The cue methods keep no
	/// state, so they can be called in any order.
	/// </summary>
	internal void PlayCueOpen() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), (float)EmbeddedResourceLoader.bxn(75398), (float)EmbeddedResourceLoader.bxn(75402), EmbeddedResourceLoader.bxn(75406) != 0);
	}

	internal void PlayCueClose() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), (float)EmbeddedResourceLoader.bxn(75410), (float)EmbeddedResourceLoader.bxn(75414), EmbeddedResourceLoader.bxn(75418) != 0);
	}

	internal void PlayCueSlide() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), (float)EmbeddedResourceLoader.bxn(75422), EmbeddedResourceLoader.ste(75426), EmbeddedResourceLoader.bxn(75430) != 0);
	}

	/// <summary>
	/// Passes a loaded value to FadeOutMusic. The Low variants below follow this pattern with
	/// FadeOutMusic, and the Mid variants with FadeOutLayer, each with its own loaded value.
	/// </summary>
	internal void PlayTrackOne() {
		DFAudioPlayer.GetInstance().FadeOutMusic(EmbeddedResourceLoader.ste(75434));
	}

	internal void PlayCueFade() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), (float)EmbeddedResourceLoader.bxn(75438), EmbeddedResourceLoader.ste(75442), EmbeddedResourceLoader.bxn(75446) != 0);
	}

	internal void PlayTrackTwo() {
		DFAudioPlayer.GetInstance().FadeOutMusic(EmbeddedResourceLoader.ste(75450));
	}

	internal void PlayTrackThree() {
		DFAudioPlayer.GetInstance().FadeOutMusic(EmbeddedResourceLoader.ste(75454));
	}

	/// <summary>
	/// PlayCueRise and PlayCueBeep pass the name from bxs(6407), while the other cues sent to this
	/// method use bxs(6468).
	/// </summary>
	internal void PlayCueRise() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6407), (float)EmbeddedResourceLoader.bxn(75458), (float)EmbeddedResourceLoader.bxn(75462), EmbeddedResourceLoader.bxn(75466) != 0);
	}

	internal void PlayCueDrop() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), (float)EmbeddedResourceLoader.bxn(75470), (float)EmbeddedResourceLoader.bxn(75474), EmbeddedResourceLoader.bxn(75478) != 0);
	}

	internal void PlayTrackFour() {
		DFAudioPlayer.GetInstance().FadeOutMusic(EmbeddedResourceLoader.ste(75482));
	}

	internal void PlayCueSpin() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), EmbeddedResourceLoader.bxn(75486), EmbeddedResourceLoader.ste(75490), EmbeddedResourceLoader.bxn(75494) != 0);
	}

	/// <summary>
	/// Stores a target, a count and a parameter dictionary, then raises hasPendingTarget from a
	/// loaded flag. The dictionary is kept by reference, so later changes by the caller are visible
	/// through eventParameters.
	/// </summary>
	internal void SetPendingTarget(object target, int eyeRound, Dictionary<string, object> cutInFx) {
		this.eventParameters = cutInFx;
		this.lastValue = target;
		this.parameterCount = eyeRound;
		this.hasPendingTarget = EmbeddedResourceLoader.bxn(75498) != 0;
	}

	/// <summary>
	/// Selection, cancel and timeout all end in StartPendingAction, so the three outcomes are
	/// handled alike. To treat one differently, its method must be changed on its own.
	/// </summary>
	internal void ResetPendingSelection() {
		this.StartPendingAction();
	}

	internal void ResetPendingCancel() {
		this.StartPendingAction();
	}

	internal void ResetPendingTimeout() {
		this.StartPendingAction();
	}

	/// <summary>
	/// Acts only when eventData's __nab897fbdedfa502b2d839b6a result equals a loaded value and
	/// boardMaster's __nc3c2c3dcff3b4badbcd94162 returns true for a loaded flag. If either check
	/// fails it returns without touching the board; otherwise it focuses a loaded cell with a
	/// loaded vector.
	/// </summary>
	internal void ShowPendingPrompt() {
		if (this.eventData.__nab897fbdedfa502b2d839b6a() != EmbeddedResourceLoader.bxn(75502)) { return; }
		if (!this.boardMaster.__nc3c2c3dcff3b4badbcd94162(EmbeddedResourceLoader.bxn(75506) != 0)) { return; }
		this.boardMaster.GetBoard().FocusCell(EmbeddedResourceLoader.bxn(75510), new Vector2((float)EmbeddedResourceLoader.bxn(75514), (float)EmbeddedResourceLoader.bxn(75518)));
	}

	/// <summary>
	/// Mirror of SetPendingTarget for a second slot, with the same argument order. The values go to
	/// pendingLoadArgs, pendingLoadResult and pendingLoadCount, and hasChanged is raised from a
	/// loaded flag.
	/// </summary>
	internal void SetSecondaryTarget(object target, int eyeRound, Dictionary<string, object> cutInFx) {
		this.pendingLoadArgs = cutInFx;
		this.pendingLoadResult = target;
		this.pendingLoadCount = eyeRound;
		this.hasChanged = EmbeddedResourceLoader.bxn(75522) != 0;
	}

	/// <summary>
	/// All three secondary outcomes continue with ResolveNextEvent.
	/// </summary>
	internal void ResetSecondarySelection() {
		this.ResolveNextEvent();
	}

	internal void ResetSecondaryCancel() {
		this.ResolveNextEvent();
	}

	internal void ResetSecondaryTimeout() {
		this.ResolveNextEvent();
	}

	internal void PlayCueStart() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), EmbeddedResourceLoader.bxn(75526), EmbeddedResourceLoader.ste(75530), EmbeddedResourceLoader.bxn(75534) != 0);
	}

	internal void PlayCueStop() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), EmbeddedResourceLoader.bxn(75538), EmbeddedResourceLoader.ste(75542), EmbeddedResourceLoader.bxn(75546) != 0);
	}

	/// <summary>
	/// Same guard as the other prompts, except that the first check compares against the literal 0
	/// rather than a loaded value.
	/// </summary>
	internal void ShowPromptStart() {
		if (this.eventData.__nab897fbdedfa502b2d839b6a() != 0) { return; }
		if (!this.boardMaster.__nc3c2c3dcff3b4badbcd94162(EmbeddedResourceLoader.bxn(75550) != 0)) { return; }
		this.boardMaster.GetBoard().FocusCell(EmbeddedResourceLoader.bxn(75554), new Vector2((float)EmbeddedResourceLoader.bxn(75558), (float)EmbeddedResourceLoader.bxn(75562)));
	}

	/// <summary>
	/// Same shape as ShowPendingPrompt with its own loaded values; ShowPromptRetry and
	/// ShowPromptOnMatch repeat it.
	/// </summary>
	internal void ShowPromptEnd() {
		if (this.eventData.__nab897fbdedfa502b2d839b6a() != EmbeddedResourceLoader.bxn(75566)) { return; }
		if (!this.boardMaster.__nc3c2c3dcff3b4badbcd94162(EmbeddedResourceLoader.bxn(75570) != 0)) { return; }
		this.boardMaster.GetBoard().FocusCell(EmbeddedResourceLoader.bxn(75574), new Vector2((float)EmbeddedResourceLoader.bxn(75578), (float)EmbeddedResourceLoader.bxn(75582)));
	}

	internal void ShowPromptRetry() {
		if (this.eventData.__nab897fbdedfa502b2d839b6a() != EmbeddedResourceLoader.bxn(75586)) { return; }
		if (!this.boardMaster.__nc3c2c3dcff3b4badbcd94162(EmbeddedResourceLoader.bxn(75590) != 0)) { return; }
		this.boardMaster.GetBoard().FocusCell(EmbeddedResourceLoader.bxn(75594), new Vector2((float)EmbeddedResourceLoader.bxn(75598), (float)EmbeddedResourceLoader.bxn(75602)));
	}

	internal void ShowPromptOnMatch() {
		if (this.eventData.__nab897fbdedfa502b2d839b6a() != EmbeddedResourceLoader.bxn(75606)) { return; }
		if (!this.boardMaster.__nc3c2c3dcff3b4badbcd94162(EmbeddedResourceLoader.bxn(75610) != 0)) { return; }
		this.boardMaster.GetBoard().FocusCell(EmbeddedResourceLoader.bxn(75614), new Vector2((float)EmbeddedResourceLoader.bxn(75618), (float)EmbeddedResourceLoader.bxn(75622)));
	}

	internal void PlayTrackFive() {
		DFAudioPlayer.GetInstance().FadeOutLayer(EmbeddedResourceLoader.ste(75626));
	}

	internal void PlayCueBeep() {
		// Single-argument call with the bxs(6407) name and no further parameters.
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6407));
	}

	internal void PlayCueHum() {
		DFAudioPlayer.GetInstance().PlayLayer(SecondaryResourceLoader.bxs(5962));
	}

	/// <summary>
	/// Sets the board mode before focusing the cell, so the focus is applied in the new mode. The
	/// guard is the same as for the other prompts.
	/// </summary>
	internal void ShowCommandPrompt() {
		if (this.eventData.__nab897fbdedfa502b2d839b6a() != EmbeddedResourceLoader.bxn(75630)) { return; }
		if (!this.boardMaster.__nc3c2c3dcff3b4badbcd94162(EmbeddedResourceLoader.bxn(75634) != 0)) { return; }
		this.boardMaster.GetBoard().SetMode(EmbeddedResourceLoader.bxn(75638));
		this.boardMaster.GetBoard().FocusCell(EmbeddedResourceLoader.bxn(75642), new Vector2((float)EmbeddedResourceLoader.bxn(75646), (float)EmbeddedResourceLoader.bxn(75650)));
	}

	internal void ShowCommandPromptAlt() {
		if (this.eventData.__nab897fbdedfa502b2d839b6a() != EmbeddedResourceLoader.bxn(75654)) { return; }
		if (!this.boardMaster.__nc3c2c3dcff3b4badbcd94162(EmbeddedResourceLoader.bxn(75658) != 0)) { return; }
		this.boardMaster.GetBoard().SetMode(EmbeddedResourceLoader.bxn(75662));
		this.boardMaster.GetBoard().FocusCell(EmbeddedResourceLoader.bxn(75666), new Vector2((float)EmbeddedResourceLoader.bxn(75670), (float)EmbeddedResourceLoader.bxn(75674)));
	}

	internal void PlayChimeLow() {
		DFAudioPlayer.GetInstance().FadeOutMusic(EmbeddedResourceLoader.ste(75678));
	}

	internal void PlayChimeMid() {
		DFAudioPlayer.GetInstance().FadeOutLayer(EmbeddedResourceLoader.ste(75682));
	}

	internal void PlayChimeHigh() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), (float)EmbeddedResourceLoader.bxn(75686), (float)EmbeddedResourceLoader.bxn(75690), EmbeddedResourceLoader.bxn(75694) != 0);
	}

	internal void PlayDrumLow() {
		DFAudioPlayer.GetInstance().FadeOutMusic(EmbeddedResourceLoader.ste(75698));
	}

	internal void PlayDrumMid() {
		DFAudioPlayer.GetInstance().FadeOutLayer(EmbeddedResourceLoader.ste(75702));
	}

	internal void PlayDrumHigh() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), (float)EmbeddedResourceLoader.bxn(75706), (float)EmbeddedResourceLoader.bxn(75710), EmbeddedResourceLoader.bxn(75714) != 0);
	}

	internal void PlayBellLow() {
		DFAudioPlayer.GetInstance().FadeOutMusic(EmbeddedResourceLoader.ste(75718));
	}

	internal void PlayBellMid() {
		DFAudioPlayer.GetInstance().FadeOutLayer(EmbeddedResourceLoader.ste(75722));
	}

	internal void PlayBellHigh() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), (float)EmbeddedResourceLoader.bxn(75726), (float)EmbeddedResourceLoader.bxn(75730), EmbeddedResourceLoader.bxn(75734) != 0);
	}

	internal void PlayHornLow() {
		DFAudioPlayer.GetInstance().FadeOutMusic(EmbeddedResourceLoader.ste(75738));
	}

	internal void PlayHornMid() {
		DFAudioPlayer.GetInstance().FadeOutLayer(EmbeddedResourceLoader.ste(75742));
	}

	internal void PlayHornHigh() {
		DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), (float)EmbeddedResourceLoader.bxn(75746), (float)EmbeddedResourceLoader.bxn(75750), EmbeddedResourceLoader.bxn(75754) != 0);
	}

	internal void PlayGongLow() {
		DFAudioPlayer.GetInstance().FadeOutMusic(EmbeddedResourceLoader.ste(75758));
	}

	internal void PlayGongMid() {
		DFAudioPlayer.GetInstance().FadeOutLayer(EmbeddedResourceLoader.ste(75762));
	}

	internal void PlayAmbientLoop() {
		// Queues music by a loaded name with two loaded numbers, a loaded flag and a further
		// loaded number; nothing in this class decides whether it plays.
		DFAudioPlayer.GetInstance().QueueMusic(SecondaryResourceLoader.bxs(6453), EmbeddedResourceLoader.ste(75766), EmbeddedResourceLoader.bxn(75770), EmbeddedResourceLoader.bxn(75774) != 0, EmbeddedResourceLoader.ste(75778));
	}

	/// <summary>
	/// Plays the sound only for value 0; any other value returns without a call.
	/// </summary>
	internal void PlayIntroCue(int value) {
		if (value == 0) {
			DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5867));
		}
	}

	/// <summary>
	/// Same sound as PlayIntroCue, with no condition.
	/// </summary>
	internal void PlayOutroCue() {
		DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5867));
	}

	/// <summary>
	/// Holds one character, so a runner can read it through a shared reference that may be filled
	/// in after the runner is built.
	/// </summary>
	[Serializable] internal sealed class BoardCharacterHolder {
		internal DFBoardCharacter character;
		public BoardCharacterHolder() {}
	}

	/// <summary>
	/// State shared by CharacterPairToggle, CharacterPairSetup and CharacterTweenRunner.
	/// offsetVector and blendAmount feed the tween, and isActive is written by the toggle.
	/// </summary>
	[Serializable] internal sealed class CharacterPairState {
		internal DFBoardCharacter primaryCharacter;
		internal DFBoardCharacter secondaryCharacter;
		internal DFBoardCharacter tertiaryCharacter;
		internal bool isActive;
		internal Vector4 offsetVector;
		internal float blendAmount;
	}

	/// <summary>
	/// Read by MonsterAttackRunner to place the attacker relative to the monster.
	/// </summary>
	[Serializable] internal sealed class MonsterAttackState {
		internal DFMonster monster;
		internal DFBoardCharacter attacker;
	}

	[Serializable] internal sealed class ToggleState {
		internal bool isEnabled;
	}

	/// <summary>
	/// Timer and index state for SpawnSequenceStepper. nextSpawnTime holds the currentTime of the
	/// last spawn, spawnInterval shrinks with each spawn down to a floor, and listIndex walks
	/// messageList before falling back to fallbackMessage.
	/// </summary>
	[Serializable] internal sealed class SpawnSequenceState {
		internal DFMonster[] monsters;
		internal tk2dSpriteAnimation spriteAnimation;
		internal float nextSpawnTime;
		internal int spawnIndex;
		internal float spawnInterval;
		internal float currentTime;
		internal int spawnCount;
		internal int listIndex;
		internal List<Dictionary<string, object>> messageList;
		internal Dictionary<string, object> fallbackMessage;
	}

	/// <summary>
	/// Used by ReinforcementSequenceStepper, SequenceRoutine and PositionTweenRoutine. The stepper
	/// reads lastSpawnTime, cycleStep and messageIndex where SpawnSequenceStepper reads
	/// nextSpawnTime, spawnIndex and listIndex.
	/// </summary>
	[Serializable] internal sealed class ReinforcementSequenceState {
		internal int cycleIndex;
		internal float nextSpawnTime;
		internal DFMonster[] monsters;
		internal tk2dSpriteAnimation spriteAnimation;
		internal float lastSpawnTime;
		internal int cycleStep;
		internal float spawnInterval;
		internal float currentTime;
		internal int spawnCount;
		internal int messageIndex;
		internal List<Dictionary<string, object>> messageList;
		internal Dictionary<string, object> fallbackMessage;
	}

	[Serializable] internal sealed class MonsterMove {
		internal bool isVisible;
	}

	[Serializable] internal sealed class CharacterFade {
		internal string name;
		internal bool isActive;
		internal Dictionary<string, object> payload;
	}

	[Serializable] internal sealed class NamedEventState {
		internal string label;
		internal bool isLocked;
		internal Dictionary<string, object> payload;
	}

	[Serializable] internal sealed class DamageInfo {
		internal bool isFirst;
		internal bool isSecond;
	}

	[Serializable] internal sealed class CharacterGroupState {
		internal DFBoardCharacter[] characters;
		internal int count;
		internal bool isReady;
	}

	[Serializable] internal sealed class CharacterListState {
		internal DFBoardCharacter[] characterList;
		internal int index;
		internal bool isDone;
	}

	[Serializable] internal sealed class MonsterSealState {
		internal int sealIndex;
		internal DFBoardCharacter[] characters;
		internal DFMonster[] monsters;
		internal float delay;
		internal DFMonsterSeal seal;
	}

	[Serializable] internal sealed class MonsterHolder {
		internal DFMonster monster;
	}

	[Serializable] internal sealed class MonsterRef {
		internal DFMonster monster;
	}

	[Serializable] internal sealed class CharacterCountState {
		internal DFBoardCharacter character;
		internal int count;
	}

	[Serializable] internal sealed class CharacterArrayHolder {
		internal DFBoardCharacter[] characters;
	}

	[Serializable] internal sealed class MonsterTarget {
		internal DFMonster monster;
	}

	[Serializable] internal sealed class MonsterSource {
		internal DFMonster monster;
	}

	[Serializable] internal sealed class BoardState {
		internal DFMonster monster;
	}

	[Serializable] internal sealed class CharacterState {
		internal DFMonster monster;
	}

	[Serializable] internal sealed class MonsterCursor {
		internal DFMonster monster;
	}

	/// <summary>
	/// Same fields as SpawnSequenceState.
	/// </summary>
	[Serializable] internal sealed class MonsterWaveState {
		internal DFMonster[] monsters;
		internal tk2dSpriteAnimation spriteAnimation;
		internal float nextSpawnTime;
		internal int spawnIndex;
		internal float spawnInterval;
		internal float currentTime;
		internal int spawnCount;
		internal int listIndex;
		internal List<Dictionary<string, object>> messageList;
		internal Dictionary<string, object> fallbackMessage;
	}

	[Serializable] internal sealed class AnimationPlaybackState {
		internal bool isActive;
		internal int frameIndex;
		internal Vector2 offset;
		internal tk2dSpriteAnimation spriteAnimation;
		internal int startFrame;
		internal int endFrame;
	}

	/// <summary>
	/// ActivateCharacter reads characterHolder.character when it is called, so the holder must hold
	/// a character by then.
	/// </summary>
	[Serializable] internal sealed class CharacterActionRunner {
		internal BoardCharacterHolder characterHolder;
		public CharacterActionRunner(BoardCharacterHolder a) => this.characterHolder = a;
		public void ActivateCharacter() => characterHolder.character.DismissSpeechBalloon();
	}

	/// <summary>
	/// Writes a loaded flag into the shared pair's isActive and returns the same value.
	/// </summary>
	[Serializable] internal sealed class CharacterPairToggle {
		internal CharacterPairState pair;
		public CharacterPairToggle(CharacterPairState a) => this.pair = a;
		public bool ToggleActive() {
			bool value = EmbeddedResourceLoader.bxn(75802) != 0;
			pair.isActive = value;
			return value;
		}
	}

	[Serializable] internal sealed class CharacterPairSetup {
		internal CharacterPairState pair;
		public CharacterPairSetup(CharacterPairState a) => this.pair = a;
		/// <summary>
		/// Places both side characters at loaded start positions and sets their visibility before
		/// starting the animated moves, so each move begins from the placed point. Each move gets
		/// its own loaded target and number, and both use the same loaded string.
		/// </summary>
		public void SetupPair() {
			((JObject)pair.secondaryCharacter).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(75806), EmbeddedResourceLoader.ste(75810), (float)EmbeddedResourceLoader.bxn(75814), (float)EmbeddedResourceLoader.bxn(75818)));
			((JObject)pair.tertiaryCharacter).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(75822), EmbeddedResourceLoader.ste(75826), (float)EmbeddedResourceLoader.bxn(75830), (float)EmbeddedResourceLoader.bxn(75834)));
			((JObject)pair.secondaryCharacter).SetVisible(EmbeddedResourceLoader.bxn(75838) != 0);
			((JObject)pair.tertiaryCharacter).SetVisible(EmbeddedResourceLoader.bxn(75842) != 0);
			float secondaryMoveTime = pair.secondaryCharacter.MoveToPointAnimatedSpeed(new Vector4((float)EmbeddedResourceLoader.bxn(75846), (float)EmbeddedResourceLoader.bxn(75850), (float)EmbeddedResourceLoader.bxn(75854), (float)EmbeddedResourceLoader.bxn(75858)), EmbeddedResourceLoader.ste(75862), SecondaryResourceLoader.bxs(4507));
			float tertiaryMoveTime = pair.tertiaryCharacter.MoveToPointAnimatedSpeed(new Vector4((float)EmbeddedResourceLoader.bxn(75866), (float)EmbeddedResourceLoader.bxn(75870), (float)EmbeddedResourceLoader.bxn(75874), (float)EmbeddedResourceLoader.bxn(75878)), EmbeddedResourceLoader.ste(75882), SecondaryResourceLoader.bxs(4507));
		}
	}

	[Serializable] internal sealed class CharacterTweenRunner {
		internal CharacterPairState pair;
		public CharacterTweenRunner(CharacterPairState a) => this.pair = a;
		/// <summary>
		/// Clears every effect on the primary character before adding the shake, so the new tween
		/// replaces earlier effects instead of stacking. offsetVector and blendAmount are read from
		/// the shared pair when this runs.
		/// </summary>
		public void RunPairTween() {
			((JObject)pair.primaryCharacter).ClearEffects();
			((JObject)pair.primaryCharacter).AddEffect((TweenBase)new ShakeTween(pair.offsetVector, pair.blendAmount));
		}
	}

	[Serializable] internal sealed class MonsterAttackRunner {
		internal MonsterAttackState monsterState;
		public MonsterAttackRunner(MonsterAttackState a) => this.monsterState = a;
		/// <summary>
		/// Puts the attacker at the monster's current position plus a loaded offset, then sets an
		/// offset, a PathTween and a FrameTween on its body sprite and a ShakeTween on the attacker
		/// itself. Visibility is set last, after every effect is attached. The position is copied
		/// once, so later monster movement is not followed.
		/// </summary>
		public void RunMonsterAttack() {
			JAnimatedSprite container = monsterState.attacker.GetBodySprite();
			((JObject)monsterState.attacker).SetPosition(((JObject)monsterState.monster).GetPosition() + new Vector4((float)EmbeddedResourceLoader.bxn(75886), (float)EmbeddedResourceLoader.bxn(75890), (float)EmbeddedResourceLoader.bxn(75894), (float)EmbeddedResourceLoader.bxn(75898)));
			((JObject)container).SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(75902), (float)EmbeddedResourceLoader.bxn(75906)));
			((JObject)container).AddEffect((TweenBase)new PathTween((float)EmbeddedResourceLoader.bxn(75910), EmbeddedResourceLoader.ste(75914), (float)EmbeddedResourceLoader.bxn(75918), EmbeddedResourceLoader.bxn(75922)));
			((JObject)container).AddEffect((TweenBase)new FrameTween(EmbeddedResourceLoader.bxn(75926), EmbeddedResourceLoader.ste(75930)));
			((JObject)monsterState.attacker).AddEffect((TweenBase)new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(75934), (float)EmbeddedResourceLoader.bxn(75938), (float)EmbeddedResourceLoader.bxn(75942), (float)EmbeddedResourceLoader.bxn(75946)), EmbeddedResourceLoader.ste(75950)));
			((JObject)monsterState.attacker).SetVisible(EmbeddedResourceLoader.bxn(75954) != 0);
		}
	}

	/// <summary>
	/// Same pattern as CharacterPairToggle, for a ToggleState.
	/// </summary>
	[Serializable] internal sealed class FlagToggler {
		internal ToggleState flag;
		public FlagToggler(ToggleState a) => this.flag = a;
		public bool ToggleFlag() {
			bool value = EmbeddedResourceLoader.bxn(75958) != 0;
			flag.isEnabled = value;
			return value;
		}
	}

	/// <summary>
	/// One step of a spawn sequence. A call may spawn, and it always sends one message, renews the
	/// offset tween and reports a hit for the monster at a loaded index. The caller must advance
	/// state.currentTime between calls, as SequenceRoutine does for the reinforcement stepper.
	/// </summary>
	[Serializable] internal sealed class SpawnSequenceStepper {
		internal DFEventController owner;
		internal SpawnSequenceState state;

		public SpawnSequenceStepper(DFEventController a, SpawnSequenceState b) {
			this.owner = a;
			this.state = b;
		}

		public void StepSpawnSequence() {
			// Spawns when nextSpawnTime is below a loaded threshold or when more than
			// spawnInterval has passed since it. Example: currentTime 1.2, nextSpawnTime 0.9 and
			// spawnInterval 0.25 give a gap of 0.3, so the second test passes; a gap of exactly
			// 0.25 does not.
			if (state.nextSpawnTime < EmbeddedResourceLoader.bxn(75962) || !(state.currentTime - state.nextSpawnTime <= state.spawnInterval)) {
				state.spawnIndex = state.spawnIndex + EmbeddedResourceLoader.bxn(75966);
				// Wraps the index into animatedSprites: a sum of 3 with three sprites becomes 0.
				// animatedSprites must not be empty, because integer modulo by zero throws
				// DivideByZeroException.
				state.spawnIndex = state.spawnIndex % owner.animatedSprites.Length;
				owner.SpawnAnimatedSprite(state.spawnIndex, state.spriteAnimation, (JObject)state.monsters[EmbeddedResourceLoader.bxn(75970)]);
				// Records the spawn time so the next gap is measured from this step.
				state.nextSpawnTime = state.currentTime;
				// Each spawn shortens the interval by a loaded step. The next line resets it to a
				// loaded floor when it drops below a loaded minimum, so spawns speed up only to
				// that limit.
				state.spawnInterval -= EmbeddedResourceLoader.ste(75974);
				if (!(state.spawnInterval >= EmbeddedResourceLoader.ste(75978))) state.spawnInterval = EmbeddedResourceLoader.ste(75982);
				state.spawnCount += EmbeddedResourceLoader.bxn(75986);
			}

			// Runs on every call, not only on spawns. It sends messageList[listIndex] while
			// listIndex is in range and fallbackMessage after that, so once the list is used up
			// every further step repeats the fallback.
			if (state.listIndex < state.messageList.Count) owner.boardMaster.GetItemManager().__n6d7b54f0ec7443b5090dc85a(new Vector2((float)EmbeddedResourceLoader.bxn(75990), (float)EmbeddedResourceLoader.bxn(75994)), state.messageList[state.listIndex]);
			else owner.boardMaster.GetItemManager().__n6d7b54f0ec7443b5090dc85a(new Vector2((float)EmbeddedResourceLoader.bxn(75998), (float)EmbeddedResourceLoader.bxn(76002)), state.fallbackMessage);

			// listIndex grows on every call, and the new OffsetTween gets listIndex capped by
			// Mathf.Min at a loaded limit. ClearEffects runs first, so the monster carries only
			// the latest such tween.
			state.listIndex = state.listIndex + EmbeddedResourceLoader.bxn(76006);
			((JObject)state.monsters[EmbeddedResourceLoader.bxn(76010)]).ClearEffects();
			((JObject)state.monsters[EmbeddedResourceLoader.bxn(76014)]).AddEffect((TweenBase)new OffsetTween(Mathf.Min(state.listIndex, EmbeddedResourceLoader.bxn(76018)), EmbeddedResourceLoader.ste(76022)));
			// Reports a hit at the monster's current screen position through GetHitManager, with a
			// loaded name, loaded flags, and null for the array and dictionary arguments.
			float hitDelay = owner.boardMaster.GetHitManager().__n169c79a1eaf2687c8fd9d080(((JObject)state.monsters[EmbeddedResourceLoader.bxn(76026)]).GetScreenPosition(), SecondaryResourceLoader.bxs(116635), EmbeddedResourceLoader.bxn(76030) != 0, (int[])null, EmbeddedResourceLoader.bxn(76034) != 0, EmbeddedResourceLoader.bxn(76038) != 0, (Dictionary<string, int>)null);
		}
	}

	/// <summary>
	/// Same algorithm as SpawnSequenceStepper, applied to ReinforcementSequenceState;
	/// SequenceRoutine calls it once per frame.
	/// </summary>
	[Serializable] internal sealed class ReinforcementSequenceStepper {
		internal ReinforcementSequenceState state;
		internal DFEventController owner;

		public ReinforcementSequenceStepper(ReinforcementSequenceState a, DFEventController b) {
			this.state = a;
			this.owner = b;
		}

		public void StepReinforcement() {
			// Same spawn test, measured against lastSpawnTime.
			if (state.lastSpawnTime < EmbeddedResourceLoader.bxn(76042) || !(state.currentTime - state.lastSpawnTime <= state.spawnInterval)) {
				state.cycleStep = state.cycleStep + EmbeddedResourceLoader.bxn(76046);
				// Same wrap rule: animatedSprites must not be empty.
				state.cycleStep = state.cycleStep % owner.animatedSprites.Length;
				owner.SpawnAnimatedSprite(state.cycleStep, state.spriteAnimation, (JObject)state.monsters[EmbeddedResourceLoader.bxn(76050)]);
				state.lastSpawnTime = state.currentTime;
				state.spawnInterval -= EmbeddedResourceLoader.ste(76054);
				if (!(state.spawnInterval >= EmbeddedResourceLoader.ste(76058))) state.spawnInterval = EmbeddedResourceLoader.ste(76062);
				state.spawnCount += EmbeddedResourceLoader.bxn(76066);
			}

			// Sends the next message or, once messageIndex reaches Count, fallbackMessage on every
			// later step.
			if (state.messageIndex < state.messageList.Count) owner.boardMaster.GetItemManager().__n6d7b54f0ec7443b5090dc85a(new Vector2((float)EmbeddedResourceLoader.bxn(76070), (float)EmbeddedResourceLoader.bxn(76074)), state.messageList[state.messageIndex]);
			else owner.boardMaster.GetItemManager().__n6d7b54f0ec7443b5090dc85a(new Vector2((float)EmbeddedResourceLoader.bxn(76078), (float)EmbeddedResourceLoader.bxn(76082)), state.fallbackMessage);

			state.messageIndex = state.messageIndex + EmbeddedResourceLoader.bxn(76086);
			((JObject)state.monsters[EmbeddedResourceLoader.bxn(76090)]).ClearEffects();
			((JObject)state.monsters[EmbeddedResourceLoader.bxn(76094)]).AddEffect((TweenBase)new OffsetTween(Mathf.Min(state.messageIndex, EmbeddedResourceLoader.bxn(76098)), EmbeddedResourceLoader.ste(76102)));
			owner.boardMaster.GetHitManager().__n169c79a1eaf2687c8fd9d080(((JObject)state.monsters[EmbeddedResourceLoader.bxn(76106)]).GetScreenPosition(), SecondaryResourceLoader.bxs(116635), EmbeddedResourceLoader.bxn(76110) != 0, (int[])null, EmbeddedResourceLoader.bxn(76114) != 0, EmbeddedResourceLoader.bxn(76118) != 0, (Dictionary<string, int>)null);
		}
	}

	[Serializable] internal sealed class PositionTweenRoutine {
		internal float delay;
		internal DFEventController owner;
		internal ReinforcementSequenceState state;
		internal float duration;
		internal Vector3 startPosition;
		internal Vector3 endPosition;

		public PositionTweenRoutine(float a, DFEventController b, ReinforcementSequenceState d, float g, Vector3 i, Vector3 r) {
			this.delay = a;
			this.owner = b;
			this.state = d;
			this.duration = g;
			this.startPosition = i;
			this.endPosition = r;
		}

		public IEnumerator RunPositionTween() => new PositionTweenGenerator(this).GetEnumerator();

		[Serializable] internal sealed class PositionTweenGenerator : Boo.Lang.GenericGenerator<Coroutine> {
			internal PositionTweenRoutine owner;
			public PositionTweenGenerator(PositionTweenRoutine a) => this.owner = a;
			public override IEnumerator<Coroutine> GetEnumerator() => new PositionTweenIterator(owner);

			[Serializable] internal sealed partial class PositionTweenIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator {
				internal PositionTweenRoutine owner;
				public PositionTweenIterator(PositionTweenRoutine a) { this.owner = a; }

				/// <summary>
				/// Boo generator state machine: state 2 resumes after the first wait, 3 after the
				/// second, and 1 marks the end so the next MoveNext returns false. Each Yield hands
				/// Unity the Coroutine started from CreateStepSequence, so the iterator resumes
				/// only after that coroutine ends.
				/// </summary>
				public override bool MoveNext() {
					switch (_state) {
						case 2: goto resume2;
						case 3: goto resume3;
						case 1: return false;
					}
					// First call: waits on the coroutine CreateStepSequence builds from delay
					// before anything moves.
					return Yield(2, owner.owner.StartCoroutine_Auto(owner.owner.CreateStepSequence(0, owner.delay)));
				resume2:
					if (owner.state.monsters != null && owner.state.monsters.Length > 0) {
						// Only monsters[0] is moved. With a null or empty array the placement is
						// skipped, but the second wait still runs.
						JObject monster = (JObject)owner.state.monsters[0];
						// Only x and y of startPosition and endPosition are used, placed in the
						// last two Vector4 components; their z is ignored.
						monster.SetPosition(new Vector4(0f, 0f, owner.startPosition.x, owner.startPosition.y));
						monster.SetVisible(true);
						monster.AddEffect(new ShakeTween(new Vector4(0f, 0f, owner.endPosition.x, owner.endPosition.y), owner.duration));
					}
					// Waits on a CreateStepSequence coroutine built from duration, the same value
					// given to the tween, before finishing.
					return Yield(3, owner.owner.StartCoroutine_Auto(owner.owner.CreateStepSequence(0, owner.duration)));
				resume3:
					return YieldDefault(1);
				}
			}
		}
	}

	[Serializable] internal sealed class SequenceRoutine {
		internal ReinforcementSequenceState state;
		internal DFEventController owner;

		public SequenceRoutine(ReinforcementSequenceState a, DFEventController b) {
			this.state = a;
			this.owner = b;
		}

		public IEnumerator RunSequence() => new SequenceGenerator(this).GetEnumerator();

		[Serializable] internal sealed class SequenceGenerator : Boo.Lang.GenericGenerator<Coroutine> {
			internal SequenceRoutine owner;
			public SequenceGenerator(SequenceRoutine a) => this.owner = a;
			public override IEnumerator<Coroutine> GetEnumerator() => new SequenceIterator(owner);

			[Serializable] internal sealed partial class SequenceIterator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator {
				internal SequenceRoutine owner;
				public SequenceIterator(SequenceRoutine a) { this.owner = a; }

				/// <summary>
				/// State 2 jumps back to the loop test, so the body runs once per frame until the
				/// test fails.
				/// </summary>
				public override bool MoveNext() {
					switch (_state) {
						case 2: goto resume2;
						case 1: return false;
					}
					// Runs only on the first MoveNext, so the shared clock restarts at 0 for each
					// run of the sequence.
					owner.state.currentTime = 0f;
				// Continues while messageList is set and messageIndex is at most its Count. With
				// three messages a step still runs at index 3, and that step sends fallbackMessage
				// because 3 is not below Count.
				resume2:
					if (owner.state.messageList != null && owner.state.messageIndex <= owner.state.messageList.Count) {
						// The clock advances by the frame time before the step, and yielding null
						// resumes on the next frame.
						owner.state.currentTime += Time.deltaTime;
						new ReinforcementSequenceStepper(owner.state, owner.owner).StepReinforcement();
						return YieldDefault(2);
					}
					return YieldDefault(1);
				}
			}
		}
	}

	[Serializable] internal sealed class VisibilityToggler {
		internal MonsterMove state;
		public VisibilityToggler(MonsterMove a) => this.state = a;
		public bool ToggleVisibility() {
			bool value = EmbeddedResourceLoader.bxn(76354) != 0;
			state.isVisible = value;
			return value;
		}
	}

	[Serializable] internal sealed class NamedFlagToggler {
		internal CharacterFade state;
		public NamedFlagToggler(CharacterFade a) => this.state = a;
		public bool ToggleNamedFlag() {
			bool value = EmbeddedResourceLoader.bxn(76358) != 0;
			state.isActive = value;
			return value;
		}
	}

	[Serializable] internal sealed partial class NamedFlagHolder {
		/// <summary>
		/// Keeps the CharacterFade by reference, so it sees writes made through NamedFlagToggler on
		/// the same object.
		/// </summary>
		internal CharacterFade State;
		public NamedFlagHolder(CharacterFade a) => this.State = a;
	}

	/// <summary>
	/// Intro generator. The first MoveNext resets hideDelay, raises isDirty, calls
	/// SetForcedUpdate(true) and plays the open cue; after that it yields null each frame until
	/// OnTick clears isDirty.
	/// </summary>
	[System.Serializable]
	internal sealed class CounterCoroutine : Boo.Lang.GenericGenerator<Coroutine> {
		internal DFEventController C;

		public CounterCoroutine(DFEventController controller) {
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() {
			return new CounterCoroutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class CounterCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator {
			internal DFEventController C;

			public CounterCoroutineEnumerator(DFEventController controller) {
				C = controller;
			}

			/// <summary>
			/// State 2 is waiting on isDirty; state 1 is done.
			/// </summary>
			public override bool MoveNext() {
				switch (_state) {
					case 2: goto resume2;
					case 1: return false;
				}
				// Resetting hideDelay restarts OnTick's progress at 0, so a repeated intro
				// animates from the start.
				C.hideDelay = 0f;
				C.isDirty = true;
				C.SetForcedUpdate(true);
				C.PlayCueOpen();
			// Re-entry point: while isDirty stays set, yield null and wait another frame.
			resume2:
				if (C.isDirty) return YieldDefault(2);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Outro generator. It follows CounterCoroutine but exchanges durationSeconds and offsetValue
	/// before the animation and again after it, so OnTick blends from the other end. Example:
	/// durationSeconds 2 and offsetValue 6 become 6 and 2 during the outro and return to 2 and 6
	/// when it ends.
	/// </summary>
	[System.Serializable]
	internal sealed class IndexCoroutine : Boo.Lang.GenericGenerator<Coroutine> {
		internal DFEventController C;

		public IndexCoroutine(DFEventController controller) {
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() {
			return new IndexCoroutineEnumerator(C);
		}

		[System.Serializable]
		internal sealed class IndexCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator {
			/// <summary>
			/// Temporary used to exchange durationSeconds and offsetValue.
			/// </summary>
			internal float swap;
			internal DFEventController C;

			public IndexCoroutineEnumerator(DFEventController controller) {
				C = controller;
			}

			public override bool MoveNext() {
				switch (_state) {
					case 2: goto resume2;
					case 1: return false;
				}
				swap = C.durationSeconds;
				C.durationSeconds = C.offsetValue;
				C.offsetValue = swap;
				C.hideDelay = 0f;
				C.isDirty = true;
				C.SetForcedUpdate(true);
				C.PlayCueClose();
			resume2:
				if (C.isDirty) return YieldDefault(2);
				// Restores the original order. If the coroutine is stopped before isDirty clears,
				// this never runs and the two fields stay exchanged.
				swap = C.durationSeconds;
				C.durationSeconds = C.offsetValue;
				C.offsetValue = swap;
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Scale generator. It sets scaleDuration and repeatCount, zeroes elapsedTime, raises
	/// isFinished so OnTick starts calling UpdateBarScales, waits on a CreateStepSequence coroutine
	/// built from duration, then clears isFinished. isFinished is true while the scale animation
	/// runs, not after it.
	/// </summary>
	[System.Serializable]
	internal sealed class SpriteAnimationCoroutine : Boo.Lang.GenericGenerator<Coroutine> {
		internal float duration;
		internal int index;
		internal DFEventController C;

		public SpriteAnimationCoroutine(float duration, int index, DFEventController controller) {
			this.duration = duration;
			this.index = index;
			C = controller;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator() {
			return new SpriteAnimationCoroutineEnumerator(duration, index, C);
		}

		[System.Serializable]
		internal sealed class SpriteAnimationCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator {
			internal float duration;
			internal int index;
			internal DFEventController C;

			public SpriteAnimationCoroutineEnumerator(float duration, int index, DFEventController controller) {
				this.duration = duration;
				this.index = index;
				C = controller;
			}

			public override bool MoveNext() {
				switch (_state) {
					case 2: goto resume2;
					case 1: return false;
				}
				C.scaleDuration = duration;
				// repeatCount becomes the index that UpdateBarScales compares against its
				// threshold to choose the direction.
				C.repeatCount = index;
				C.elapsedTime = 0f;
				C.isFinished = true;
				C.SetForcedUpdate(true);
				return Yield(2, C.StartCoroutine_Auto(C.CreateStepSequence(0, duration)));
			// Clearing isFinished stops OnTick from updating the bars, so the last scale written
			// stays in place.
			resume2:
				C.isFinished = false;
				return YieldDefault(1);
			}
		}
	}
}
