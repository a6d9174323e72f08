/*
 * Plays the per-character skill presentation on a board. Activate picks a setup routine from the
 * character's skill-type string. Each setup spawns pooled effect objects from SpriteCache and
 * wires the onStart, onEffectStart, onEffectEnd and onDoDamageToTarget delegates. PlaySequence
 * builds a RunSequence coroutine that calls RunUpdate, waits on the chosen onEffectStart
 * coroutine, then calls RunLate. The nested sequence classes are state machines that schedule
 * damage and hit displays on the DFBoardMaster and update the effect through OnDoDamageToTarget.
 * Reset releases every spawned object and clears the delegates; SetBoard must come before any
 * handler runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DFRunningSkill : JObject
{
	/// <summary>
	/// Every handler and sequence reaches the board through this field, so it must be set through
	/// SetBoard before Activate's handlers run.
	/// </summary>
	private DFBoardMaster dfboardMaster;
	private TutorialTrack dfstrategy;
	/// <summary>
	/// Activate sets skillId and cid to the same index. skillId indexes getBoardCharacterArray and
	/// cid is passed to GetEnemyCharacter.
	/// </summary>
	private int skillId;
	private int cid;
	/// <summary>
	/// Parsed by every setup except the common one from the part of the skill-type string after a
	/// loaded offset. It picks particle sizes, prefab names and damage levels.
	/// </summary>
	private int skillIndex;
	/// <summary>
	/// Returned by GetCooldown. setDataForAttackUpDown overwrites it with a loaded value, which
	/// ChargeSequence then uses as the gap between each projectile's start and hit times.
	/// </summary>
	private float ySpacing;
	/// <summary>
	/// Returned by GetRange; Activate sets it from a loaded value.
	/// </summary>
	private float xSpacing;
	/// <summary>
	/// Returned by GetLabel. Activate clears it to null, and only setDataForAttackUpDown gives it a
	/// value.
	/// </summary>
	private string type;
	/// <summary>
	/// Shared by the true-form and combo setups; destroySkillTrueFormEffect_01 releases it for
	/// both.
	/// </summary>
	private GameObject skillTrueFormEffect_01;
	private ParticleEmitter particle01;
	private ParticleEmitter particle02;
	/// <summary>
	/// Set from loaded values in setDataForSkillTrueForm and setDataForCombo.
	/// </summary>
	private bool bIsMirror;
	/// <summary>
	/// Shared by the attack-up, attack-down and combo setups, which all spawn the same prefab into
	/// it.
	/// </summary>
	private GameObject attack_up_Effect;
	private ParticleEmitter particleAup01;
	private ParticleEmitter particleAup02;
	/// <summary>
	/// HP-recover and combo effect objects. arrayAnimator and arrayTransform11106 use the same
	/// indices, filled per effect.
	/// </summary>
	private GameObject[] skillEffects;
	private Animator[] arrayAnimator;
	private Transform[] arrayTransform11106;
	/// <summary>
	/// Chooses between the two layouts in showHPRecoverEffect. BodySequence sets it to true before
	/// its first show call and to false before its last.
	/// </summary>
	private bool bIntro;
	/// <summary>
	/// Despite its name, this field is filled only by setDataForAttackUpDown and setDataForCombo.
	/// </summary>
	private GameObject skillTakeItEasyEffect_01;
	private ParticleEmitter particleTakeItEasy01;
	private ParticleEmitter particleTakeItEasy02;
	/// <summary>
	/// onStart runs first through RunUpdate, onEffectStart builds the main coroutine, onEffectEnd
	/// runs through RunLate, and onDoDamageToTarget is the show/hide handler the sequences call.
	/// </summary>
	private CompilerGenerated.VoidCallback onStart;
	private CompilerGenerated.VoidCallback onEffectEnd;
	private CompilerGenerated.StartAction onEffectStart;
	private CompilerGenerated.TickAction onTick;
	private CompilerGenerated.HitAction onDoDamageToTarget;
	/// <summary>
	/// Updated by every show handler on each call, and set back to false at the start of each
	/// sequence, so the first show call always takes the "not shown" branch.
	/// </summary>
	private bool bEffectShown;

	/// <summary>
	/// The starting values come from the loader. Activate and Reset overwrite skillId, cid and
	/// ySpacing.
	/// </summary>
	public DFRunningSkill()
	{
		skillId = EmbeddedResourceLoader.GetInt(187329);
		cid = EmbeddedResourceLoader.GetInt(187333);
		skillIndex = EmbeddedResourceLoader.GetInt(187337);
		ySpacing = EmbeddedResourceLoader.GetInt(187341);
	}

	/// <summary>
	/// 演出時に使用するボードの参照を受け取る
	/// </summary>
	public virtual void SetBoard(DFBoardMaster boardMaster)
	{
		dfboardMaster = boardMaster;
	}

	/// <summary>
	/// The order matters: dfstrategy and skillId are stored before dispatch, because every setup
	/// reads getBoardCharacterArray()[skillId]. index must be within that array.
	/// </summary>
	public virtual void Activate(TutorialTrack track, int index)
	{
		DFRunningSkill msg = this;
		TutorialStep boardCharacterStructure = track.getBoardCharacterArray()[index];
		dfstrategy = track;
		skillId = index;
		cid = index;
		ySpacing = EmbeddedResourceLoader.GetInt(186461);
		xSpacing = EmbeddedResourceLoader.GetInt(186465);
		type = null;
		// Clears the show toggle, so handlers from a previous Activate cannot leave it set.
		bEffectShown = EmbeddedResourceLoader.GetInt(186469) != 0;
		string skillValidType = boardCharacterStructure.getSkillValidType();
		if (skillValidType != null)
		{
			// Each test compares where a marker string appears in the type against a loaded
			// threshold. The first test that passes wins, so a type string that matches several
			// markers takes the earliest branch in this order. A null type, or one with no match,
			// gets only the common onStart.
			if (skillValidType.IndexOf(SecondaryResourceLoader.GetString(171505)) >= EmbeddedResourceLoader.GetInt(186473))
			{
				msg.setDataForSkillTrueForm();
			}
			else if (skillValidType.IndexOf(SecondaryResourceLoader.GetString(197024)) >= EmbeddedResourceLoader.GetInt(186477))
			{
				msg.setDataForAttackUP();
			}
			else if (skillValidType.IndexOf(SecondaryResourceLoader.GetString(197084)) >= EmbeddedResourceLoader.GetInt(186481))
			{
				msg.setDataForAttackDown();
			}
			else if (skillValidType.IndexOf(SecondaryResourceLoader.GetString(171738)) >= EmbeddedResourceLoader.GetInt(186485))
			{
				msg.setDataForHPRecover();
			}
			else if (skillValidType.IndexOf(SecondaryResourceLoader.GetString(171543)) >= EmbeddedResourceLoader.GetInt(186489))
			{
				msg.setDataForAttackUpDown();
			}
			else if (skillValidType.IndexOf(SecondaryResourceLoader.GetString(171518)) >= EmbeddedResourceLoader.GetInt(186493))
			{
				msg.setDataForTakeItEasy();
			}
			else if (skillValidType.IndexOf(SecondaryResourceLoader.GetString(10991)) >= EmbeddedResourceLoader.GetInt(186497))
			{
				msg.setDataForCombo();
			}
			else
			{
				msg.setDataForCommonCharacter();
			}
		}
		else
		{
			msg.setDataForCommonCharacter();
		}
		// Per-frame updates are on only when an onTick delegate is set at this point.
		SetForcedUpdate(onTick != null);
	}

	private void setDataForCommonCharacter()
	{
		// Only onStart is wired. RunSequence therefore finds onEffectStart null, calls RunLate at
		// once (a no-op here) and ends after a single step.
		onStart = new CompilerGenerated.VoidCallback(onStartOfCommonCharacter);
	}

	/// <summary>
	/// Releases everything the setups spawned and clears all five delegates. Call it before reusing
	/// the object for another Activate, or earlier spawned objects stay held in the fields.
	/// </summary>
	public virtual void Reset()
	{
		DFRunningSkill self = this;
		self.destroySkillTrueFormEffect_01();
		self.destroyHPRecoverEffects();
		self.destroySkillTakeItEasyEffect_01();
		// destroyAttackUpEffect nulls attack_up_Effect, so the attack-down call that follows finds
		// it null and releases nothing a second time. The combo setup keeps its objects in the
		// shared fields, so these calls release them too.
		self.destroyAttackUpEffect();
		self.destroyAttackDownEffect();
		self.destroyTakeItEasyEffect();
		self.destroyComboEffect();
		skillId = EmbeddedResourceLoader.GetInt(186501);
		cid = EmbeddedResourceLoader.GetInt(186505);
		onEffectStart = null;
		onStart = null;
		onEffectEnd = null;
		onTick = null;
		onDoDamageToTarget = null;
	}

	public virtual void RunUpdate()
	{
		if (onStart != null)
		{
			// Boo callables are invoked with an empty argument array. A missing delegate is
			// skipped.
			onStart.Call(new object[0]);
		}
	}

	public virtual void RunLate()
	{
		if (onEffectEnd != null)
		{
			onEffectEnd.Call(new object[0]);
		}
	}

	/// <summary>
	/// __nbabbe814463230d8abf59ea5 forwards the character to OnDoDamageToTarget without change.
	/// </summary>
	public virtual void __nbabbe814463230d8abf59ea5(DFBoardCharacter character) => OnDoDamageToTarget(character);

	/// <summary>
	/// Every sequence uses this entry to toggle the skill effect, once at the start and usually
	/// once more at the end. With no handler wired, nothing happens.
	/// </summary>
	public virtual void OnDoDamageToTarget(DFBoardCharacter character)
	{
		if (onDoDamageToTarget != null)
		{
			onDoDamageToTarget(character);
		}
	}

	/// <summary>
	/// Returns the show toggle as it stands after the most recent handler call.
	/// </summary>
	public virtual bool IsSkillEffectHiding()
	{
		return bEffectShown;
	}

	/// <summary>
	/// Returns an enumerator for RunSequence's state machine, built from the current delegates.
	/// Activate must run first, or the sequence sees whatever delegates were last set.
	/// </summary>
	public virtual IEnumerator PlaySequence(Vector2[] points, string[] keys, float delay, float duration)
	{
		return new RunSequence(points, keys, delay, duration, this).GetEnumerator();
	}

	public override void OnTick(float deltaTime)
	{
		if (onTick != null)
		{
			onTick(deltaTime);
		}
	}

	public virtual float GetCooldown()
	{
		return ySpacing;
	}

	public virtual float GetRange()
	{
		return xSpacing;
	}

	public virtual string GetLabel()
	{
		return type;
	}

	private void setDataForSkillTrueForm()
	{
		// The type string is read again through skillId, so this relies on Activate having set
		// dfstrategy and skillId already.
		TutorialStep boardCharacterStructure = dfstrategy.getBoardCharacterArray()[skillId];
		string skillValidType = boardCharacterStructure.getSkillValidType();
		int parsedIndex = UnityBuiltins.parseInt(skillValidType.Substring(EmbeddedResourceLoader.GetInt(186509)));
		skillIndex = parsedIndex;
		bIsMirror = EmbeddedResourceLoader.GetInt(186513) != 0;
		// The prefab is chosen by class type. Any class not listed falls to the last prefab, which
		// also sets bIsMirror again from a loaded value.
		if (boardCharacterStructure.getClassType() == SecondaryResourceLoader.GetString(11058))
		{
			skillTrueFormEffect_01 = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211426), cachedTransform);
		}
		else if (boardCharacterStructure.getClassType() == SecondaryResourceLoader.GetString(14782))
		{
			skillTrueFormEffect_01 = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211461), cachedTransform);
		}
		else if (boardCharacterStructure.getClassType() == SecondaryResourceLoader.GetString(11080))
		{
			skillTrueFormEffect_01 = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211498), cachedTransform);
		}
		else
		{
			skillTrueFormEffect_01 = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211533), cachedTransform);
			bIsMirror = EmbeddedResourceLoader.GetInt(186517) != 0;
		}
		Transform child;
		// Scans the spawned prefab's children: the child with the loaded name fills particle01,
		// and every other child overwrites particle02, so with several others the last one wins.
		// Children that are not Transforms are coerced through Boo's RuntimeServices.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(skillTrueFormEffect_01.transform);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			Transform transform;
			if (!(obj is Transform))
			{
				transform = ((Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform)));
			}
			else
			{
				transform = ((Transform)obj);
			}
			child = transform;
			if (child.name == SecondaryResourceLoader.GetString(171690))
			{
				particle01 = child.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator, child);
			}
			else
			{
				particle02 = child.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
		skillTrueFormEffect_01.SetActive(EmbeddedResourceLoader.GetInt(186521) != 0);
		// Wires the four phases: BasicSequence as the main coroutine, the run-hop start, the fade
		// through RunLate, and the show toggle.
		onEffectStart = new CompilerGenerated.StartAction(animationPhaseOfTrueFormSkill);
		onStart = new CompilerGenerated.VoidCallback(onStartOfTrueFormSkill);
		onEffectEnd = new CompilerGenerated.VoidCallback(fadeOutOfTrueFormSkillEffect);
		onDoDamageToTarget = new CompilerGenerated.HitAction(showTrueFormSkillEffect);
	}

	private void destroySkillTrueFormEffect_01()
	{
		particle01 = null;
		particle02 = null;
		// UnityEngine.Object's bool test is false for null and for destroyed objects, so release
		// happens only for a live object. The field is cleared either way.
		if (skillTrueFormEffect_01)
		{
			SpriteCache.pub().Release(skillTrueFormEffect_01, cachedTransform);
		}
		skillTrueFormEffect_01 = null;
	}

	/// <summary>
	/// Runs through RunUpdate before the main coroutine starts, on the character found by cid.
	/// </summary>
	private void onStartOfTrueFormSkill()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		dFBoardCharacter.StartRunHop();
	}

	private void fadeOutOfTrueFormSkillEffect()
	{
		skillTrueFormEffect_01.SetActive(EmbeddedResourceLoader.GetInt(186525) != 0);
	}

	/// <summary>
	/// Particle sizes come from loaded bases times one of two loaded rates, picked by comparing
	/// skillIndex with a loaded limit. particle02 is optional here; particle01 must have been found
	/// by the child scan.
	/// </summary>
	private void showTrueFormSkillEffect(DFBoardCharacter character)
	{
		float sizeRate = EmbeddedResourceLoader.GetFloat(186529);
		float sizeRate2 = EmbeddedResourceLoader.GetFloat(186533);
		if (skillIndex < EmbeddedResourceLoader.GetInt(186537))
		{
			particle01.maxSize = EmbeddedResourceLoader.GetInt(186541) * sizeRate;
			particle01.minSize = EmbeddedResourceLoader.GetInt(186545) * sizeRate;
		}
		else
		{
			particle01.maxSize = EmbeddedResourceLoader.GetInt(186549) * sizeRate2;
			particle01.minSize = EmbeddedResourceLoader.GetInt(186553) * sizeRate2;
		}
		if (particle02)
		{
			if (skillIndex < EmbeddedResourceLoader.GetInt(186557))
			{
				particle02.maxSize = EmbeddedResourceLoader.GetInt(186561) * sizeRate;
				particle02.minSize = EmbeddedResourceLoader.GetInt(186565) * sizeRate;
			}
			else
			{
				particle02.maxSize = EmbeddedResourceLoader.GetInt(186569) * sizeRate2;
				particle02.minSize = EmbeddedResourceLoader.GetInt(186573) * sizeRate2;
			}
		}
		// On the show branch, setting minEnergy and maxEnergy to the same value gives every
		// particle the same lifetime, and the effect is moved to a loaded local position before it
		// is activated.
		if (!bEffectShown)
		{
			float energy = EmbeddedResourceLoader.GetInt(186577);
			skillTrueFormEffect_01.transform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(186581), EmbeddedResourceLoader.GetInt(186585), EmbeddedResourceLoader.GetFloat(186589));
			if (particle02)
			{
				particle02.minEnergy = energy;
				particle02.maxEnergy = energy;
			}
			particle01.minEnergy = energy;
			particle01.maxEnergy = energy;
			skillTrueFormEffect_01.SetActive(EmbeddedResourceLoader.GetInt(186593) != 0);
		}
		else
		{
			skillTrueFormEffect_01.SetActive(EmbeddedResourceLoader.GetInt(186597) != 0);
		}
		// The new flag is true exactly when the old flag, taken as 0 or 1, equals the loaded
		// integer.
		bEffectShown = (bEffectShown ? 1 : 0) == EmbeddedResourceLoader.GetInt(186601);
	}

	private IEnumerator animationPhaseOfTrueFormSkill(Vector2[] points, string[] keys, float delay, float duration)
	{
		return new BasicSequence(points, keys, delay, duration, this).GetEnumerator();
	}

	/// <summary>
	/// Looks up the target on the tile under position and queues one damage instance after delay.
	/// Nothing is queued when the position is off the grid, the owner index is below the loaded
	/// bound, or the target's IsReady() is true.
	/// </summary>
	private void effectAndDisplayForDamageValue_TrueForm(Vector2 position, string[] keys, float delay, int level, float rate, float scale)
	{
		int[,] tileOwners = dfboardMaster.GetTileOwners();
		// width and height come from two dimensions of the tile-owner grid. The position is tested
		// as a float first and then truncated to index the grid.
		int width = tileOwners.GetLength(EmbeddedResourceLoader.GetInt(186605));
		int height = tileOwners.GetLength(EmbeddedResourceLoader.GetInt(186609));
		TutorialStep boardCharacterStructure = dfstrategy.getBoardCharacterArray()[skillId];
		if (position.x < EmbeddedResourceLoader.GetInt(186613) || !(position.x < width))
		{
			return;
		}
		if (position.y < EmbeddedResourceLoader.GetInt(186617) || !(position.y < height))
		{
			return;
		}
		int targetIndex = tileOwners[(int)position.x, (int)position.y];
		if (targetIndex < EmbeddedResourceLoader.GetInt(186621))
		{
			return;
		}
		DFTarget dFTarget = dfboardMaster.GetTargets()[targetIndex];
		if (dFTarget.IsReady())
		{
			return;
		}
		bool physicalDamage = dfstrategy.getPhysicalDamage(skillId);
		int[] damageValueArray = dfstrategy.getDamageValueArray(skillId, keys, level);
		Dictionary<string, int> statusValuesDictionary = dfstrategy.getStatusValuesDictionary(skillId, keys, level);
		float absorbRateByPercent = dfstrategy.getAbsorbRateByPercent(skillId);
		int i;
		if (damageValueArray != null)
		{
			for (i = EmbeddedResourceLoader.GetInt(186625); i < damageValueArray.Length; i += EmbeddedResourceLoader.GetInt(186629))
			{
				// Each damage value is scaled by rate·scale and truncated to int. For example, 7
				// at rate 1 and scale 1.5 gives 10.5, stored as 10.
				damageValueArray[i] = (int)(damageValueArray[i] * (rate * scale));
			}
		}
		if (statusValuesDictionary != null)
		{
			// Only status keys listed in GameConfig.OutKeys are scaled. Other keys in the
			// dictionary pass through unchanged.
			for (i = EmbeddedResourceLoader.GetInt(186633); i < GameConfig.OutKeys.Length; i += EmbeddedResourceLoader.GetInt(186637))
			{
				if (statusValuesDictionary.ContainsKey(GameConfig.OutKeys[i]))
				{
					statusValuesDictionary[GameConfig.OutKeys[i]] = (int)(statusValuesDictionary[GameConfig.OutKeys[i]] * (rate * scale));
				}
			}
		}
		dfboardMaster.AddDamageInstance(SecondaryResourceLoader.GetString(217012), damageValueArray, statusValuesDictionary, physicalDamage, absorbRateByPercent, targetIndex, delay);
	}

	private void setDataForAttackUP()
	{
		// Spawns the same prefab into attack_up_Effect as the attack-down and combo setups use.
		attack_up_Effect = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211558), cachedTransform);
		TutorialStep boardCharacterStructure = dfstrategy.getBoardCharacterArray()[skillId];
		string skillValidType = boardCharacterStructure.getSkillValidType();
		int parsedIndex = UnityBuiltins.parseInt(skillValidType.Substring(EmbeddedResourceLoader.GetInt(186641)));
		skillIndex = parsedIndex;
		Transform child;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(attack_up_Effect.transform);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			Transform transform;
			if (!(obj is Transform))
			{
				transform = ((Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform)));
			}
			else
			{
				transform = ((Transform)obj);
			}
			child = transform;
			if (child.name == SecondaryResourceLoader.GetString(171690))
			{
				// The same child rule as the true-form scan applies: the named child fills
				// particleAup01 and any other child fills particleAup02.
				particleAup01 = child.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator, child);
			}
			else
			{
				particleAup02 = child.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
		attack_up_Effect.SetActive(EmbeddedResourceLoader.GetInt(186645) != 0);
		onEffectStart = new CompilerGenerated.StartAction(animationPhaseOfAttackUp);
		onStart = new CompilerGenerated.VoidCallback(onStartOfAttackUp);
		onEffectEnd = new CompilerGenerated.VoidCallback(fadeOutOfAttackUpEffect);
		onDoDamageToTarget = new CompilerGenerated.HitAction(showAttackUpEffect);
	}

	private void destroyAttackUpEffect()
	{
		particleAup01 = null;
		particleAup02 = null;
		if (attack_up_Effect)
		{
			SpriteCache.pub().Release(attack_up_Effect, cachedTransform);
		}
		attack_up_Effect = null;
	}

	/// <summary>
	/// Starts the hop and then checks the animation clip on the character at cid.
	/// </summary>
	private void onStartOfAttackUp()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		dFBoardCharacter.StartHopping();
		dFBoardCharacter.CheckAnimationClip();
	}

	/// <summary>
	/// The show branch assumes both particleAup fields were found. Showing also checks the
	/// character's animation clip, and hiding sets it back to idle.
	/// </summary>
	private void showAttackUpEffect(DFBoardCharacter character)
	{
		if (!bEffectShown)
		{
			float energy = EmbeddedResourceLoader.GetInt(186649);
			attack_up_Effect.transform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(186653), EmbeddedResourceLoader.GetInt(186657), EmbeddedResourceLoader.GetFloat(186661));
			particleAup02.minEnergy = energy;
			particleAup02.maxEnergy = energy;
			particleAup01.minEnergy = energy;
			particleAup01.maxEnergy = energy;
			attack_up_Effect.SetActive(EmbeddedResourceLoader.GetInt(186665) != 0);
			character.CheckAnimationClip();
		}
		else
		{
			attack_up_Effect.SetActive(EmbeddedResourceLoader.GetInt(186669) != 0);
			character.SetIdleAnimation();
		}
		bEffectShown = (bEffectShown ? 1 : 0) == EmbeddedResourceLoader.GetInt(186673);
	}

	private void fadeOutOfAttackUpEffect()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		attack_up_Effect.SetActive(EmbeddedResourceLoader.GetInt(186677) != 0);
		dFBoardCharacter.SetIdleAnimation();
	}

	private IEnumerator animationPhaseOfAttackUp(Vector2[] points, string[] keys, float delay, float duration)
	{
		// Unlike the other phases, duration is not passed on, because SecondarySequence does not
		// take one.
		return new SecondarySequence(points, keys, delay, this).GetEnumerator();
	}

	private void setDataForAttackDown()
	{
		// Sets up the same prefab, the same fields and the same handler layout as
		// setDataForAttackUP. Only the main coroutine (TertiarySequence) and the handler methods
		// differ.
		attack_up_Effect = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211558), cachedTransform);
		TutorialStep boardCharacterStructure = dfstrategy.getBoardCharacterArray()[skillId];
		string skillValidType = boardCharacterStructure.getSkillValidType();
		int parsedIndex = UnityBuiltins.parseInt(skillValidType.Substring(EmbeddedResourceLoader.GetInt(186681)));
		skillIndex = parsedIndex;
		Transform child;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(attack_up_Effect.transform);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			Transform transform;
			if (!(obj is Transform))
			{
				transform = ((Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform)));
			}
			else
			{
				transform = ((Transform)obj);
			}
			child = transform;
			if (child.name == SecondaryResourceLoader.GetString(171690))
			{
				particleAup01 = child.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator, child);
			}
			else
			{
				particleAup02 = child.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
		attack_up_Effect.SetActive(EmbeddedResourceLoader.GetInt(186685) != 0);
		onEffectStart = new CompilerGenerated.StartAction(animationPhaseOfAttackDown);
		onStart = new CompilerGenerated.VoidCallback(onStartOfAttackDown);
		onEffectEnd = new CompilerGenerated.VoidCallback(fadeOutOfAttackDownEffect);
		onDoDamageToTarget = new CompilerGenerated.HitAction(showAttackDownEffect);
	}

	/// <summary>
	/// Reset calls this after destroyAttackUpEffect has already nulled the shared field, so usually
	/// only the particle fields are cleared here.
	/// </summary>
	private void destroyAttackDownEffect()
	{
		particleAup01 = null;
		particleAup02 = null;
		if (attack_up_Effect)
		{
			SpriteCache.pub().Release(attack_up_Effect, cachedTransform);
		}
		attack_up_Effect = null;
	}

	private void onStartOfAttackDown()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		dFBoardCharacter.StartHopping();
		dFBoardCharacter.CheckAnimationClip();
	}

	private void fadeOutOfAttackDownEffect()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		attack_up_Effect.SetActive(EmbeddedResourceLoader.GetInt(186689) != 0);
		dFBoardCharacter.SetIdleAnimation();
	}

	private void showAttackDownEffect(DFBoardCharacter character)
	{
		if (!bEffectShown)
		{
			// Mirrors showAttackUpEffect with its own loaded energy, position and flag values.
			float energy = EmbeddedResourceLoader.GetInt(186693);
			attack_up_Effect.transform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(186697), EmbeddedResourceLoader.GetInt(186701), EmbeddedResourceLoader.GetFloat(186705));
			particleAup02.minEnergy = energy;
			particleAup02.maxEnergy = energy;
			particleAup01.minEnergy = energy;
			particleAup01.maxEnergy = energy;
			attack_up_Effect.SetActive(EmbeddedResourceLoader.GetInt(186709) != 0);
			character.CheckAnimationClip();
		}
		else
		{
			attack_up_Effect.SetActive(EmbeddedResourceLoader.GetInt(186713) != 0);
			character.SetIdleAnimation();
		}
		bEffectShown = (bEffectShown ? 1 : 0) == EmbeddedResourceLoader.GetInt(186717);
	}

	private IEnumerator animationPhaseOfAttackDown(Vector2[] points, string[] keys, float delay, float duration)
	{
		return new TertiarySequence(points, keys, delay, this).GetEnumerator();
	}

	private void setDataForAttackUpDown()
	{
		TutorialStep boardCharacterStructure = dfstrategy.getBoardCharacterArray()[skillId];
		string skillValidType = boardCharacterStructure.getSkillValidType();
		int parsedIndex = UnityBuiltins.parseInt(skillValidType.Substring(EmbeddedResourceLoader.GetInt(186721)));
		skillIndex = parsedIndex;
		// The loaded value stored here becomes GetCooldown's result, which ChargeSequence uses as
		// the gap between a shot's start and hit times. type gives GetLabel a value only for this
		// setup.
		ySpacing = EmbeddedResourceLoader.GetFloat(186725);
		type = SecondaryResourceLoader.GetString(8333);
		// The spawned object goes into skillTakeItEasyEffect_01 even though this is the attack
		// up/down setup.
		skillTakeItEasyEffect_01 = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211883), cachedTransform);
		Transform child;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(skillTakeItEasyEffect_01.transform);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			Transform transform;
			if (!(obj is Transform))
			{
				transform = ((Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform)));
			}
			else
			{
				transform = ((Transform)obj);
			}
			child = transform;
			if (child.name == SecondaryResourceLoader.GetString(171690))
			{
				particleTakeItEasy01 = child.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator, child);
			}
			else
			{
				particleTakeItEasy02 = child.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
		skillTakeItEasyEffect_01.SetActive(EmbeddedResourceLoader.GetInt(186729) != 0);
		onEffectStart = new CompilerGenerated.StartAction(animationPhaseOfAttackUpDown);
		onStart = new CompilerGenerated.VoidCallback(onStartOfAttackUpDown);
		onEffectEnd = new CompilerGenerated.VoidCallback(fadeOutOfAttackUpDownEffect);
		onDoDamageToTarget = new CompilerGenerated.HitAction(showAttackUpDownEffect);
	}

	private void destroySkillTakeItEasyEffect_01()
	{
		particleTakeItEasy01 = null;
		particleTakeItEasy02 = null;
		if (skillTakeItEasyEffect_01)
		{
			SpriteCache.pub().Release(skillTakeItEasyEffect_01, cachedTransform);
		}
		skillTakeItEasyEffect_01 = null;
	}

	private void onStartOfAttackUpDown()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		dFBoardCharacter.CheckAnimationClip();
		dFBoardCharacter.StartHopping();
	}

	/// <summary>
	/// Only the idle animation is reset here. The effect object is left in whatever state the last
	/// show call set.
	/// </summary>
	private void fadeOutOfAttackUpDownEffect()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		dFBoardCharacter.SetIdleAnimation();
	}

	private void showAttackUpDownEffect(DFBoardCharacter character)
	{
		if (!bEffectShown)
		{
			float energy = EmbeddedResourceLoader.GetInt(186733);
			skillTakeItEasyEffect_01.transform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(186737), EmbeddedResourceLoader.GetInt(186741), EmbeddedResourceLoader.GetFloat(186745));
			particleTakeItEasy02.minEnergy = energy;
			particleTakeItEasy02.maxEnergy = energy;
			particleTakeItEasy01.minEnergy = energy;
			particleTakeItEasy01.maxEnergy = energy;
			skillTakeItEasyEffect_01.SetActive(EmbeddedResourceLoader.GetInt(186749) != 0);
			character.CheckAnimationClip();
		}
		else
		{
			skillTakeItEasyEffect_01.SetActive(EmbeddedResourceLoader.GetInt(186753) != 0);
			character.SetIdleAnimation();
		}
		bEffectShown = (bEffectShown ? 1 : 0) == EmbeddedResourceLoader.GetInt(186757);
	}

	private IEnumerator animationPhaseOfAttackUpDown(Vector2[] points, string[] keys, float delay, float duration)
	{
		return new ChargeSequence(points, keys, delay, duration, this).GetEnumerator();
	}

	/// <summary>
	/// Fires one projectile from origin at the target on the tile at position and returns how long
	/// that hit takes. It returns a loaded fallback when the tile is off the grid, has no owner,
	/// holds a target whose IsReady() is true, or was already hit.
	/// </summary>
	private float fireAttackUpDownProjectile(Vector2 origin, Vector2 position, string[] keys, float startTime, float hitTime, int level, List<Vector2> hitPositions, float rate, float scale)
	{
		int[,] tileOwners = dfboardMaster.GetTileOwners();
		int width = tileOwners.GetLength(EmbeddedResourceLoader.GetInt(186761));
		int height = tileOwners.GetLength(EmbeddedResourceLoader.GetInt(186765));
		TutorialStep boardCharacterStructure = dfstrategy.getBoardCharacterArray()[skillId];
		float result;
		if (position.x < EmbeddedResourceLoader.GetInt(186769) || !(position.x < width))
		{
			result = EmbeddedResourceLoader.GetInt(186773);
		}
		else if (position.y < EmbeddedResourceLoader.GetInt(186777) || !(position.y < height))
		{
			result = EmbeddedResourceLoader.GetInt(186781);
		}
		else
		{
			int targetIndex = tileOwners[(int)position.x, (int)position.y];
			if (targetIndex < EmbeddedResourceLoader.GetInt(186785))
			{
				result = EmbeddedResourceLoader.GetInt(186789);
			}
			else
			{
				DFTarget dFTarget = dfboardMaster.GetTargets()[targetIndex];
				if (dFTarget.IsReady())
				{
					result = EmbeddedResourceLoader.GetInt(186793);
				}
				else
				{
					bool physicalDamage = dfstrategy.getPhysicalDamage(skillId);
					int[] damageValueArray = dfstrategy.getDamageValueArray(skillId, keys, level);
					Dictionary<string, int> statusValuesDictionary = dfstrategy.getStatusValuesDictionary(skillId, keys, level);
					float absorbRateByPercent = dfstrategy.getAbsorbRateByPercent(skillId);
					int i;
					if (damageValueArray != null)
					{
						for (i = EmbeddedResourceLoader.GetInt(186797); i < damageValueArray.Length; i += EmbeddedResourceLoader.GetInt(186801))
						{
							damageValueArray[i] = (int)(damageValueArray[i] * (rate * scale));
						}
					}
					if (statusValuesDictionary != null)
					{
						for (i = EmbeddedResourceLoader.GetInt(186805); i < GameConfig.OutKeys.Length; i += EmbeddedResourceLoader.GetInt(186809))
						{
							if (statusValuesDictionary.ContainsKey(GameConfig.OutKeys[i]))
							{
								statusValuesDictionary[GameConfig.OutKeys[i]] = (int)(statusValuesDictionary[GameConfig.OutKeys[i]] * (rate * scale));
							}
						}
					}
					string effectName = boardCharacterStructure.getEffectType();
					// When the effect type equals a loaded marker, it is replaced by the
					// class-type string if that class is one of the three listed. Otherwise the
					// marker is kept as the effect name.
					if (effectName == SecondaryResourceLoader.GetString(98895))
					{
						if (boardCharacterStructure.getClassType() == SecondaryResourceLoader.GetString(14782))
						{
							effectName = SecondaryResourceLoader.GetString(14782);
						}
						else if (boardCharacterStructure.getClassType() == SecondaryResourceLoader.GetString(11058))
						{
							effectName = SecondaryResourceLoader.GetString(11058);
						}
						else if (boardCharacterStructure.getClassType() == SecondaryResourceLoader.GetString(11080))
						{
							effectName = SecondaryResourceLoader.GetString(11080);
						}
					}
					float speed = EmbeddedResourceLoader.GetFloat(186813);
					// Tile coordinates are turned into board positions. The travel distance below
					// is measured from the origin to the target's screen position.
					Vector2 from = dfboardMaster.GetBoard().GetTilePosition(origin);
					Vector2 to = dfboardMaster.GetBoard().GetTilePosition(position);
					// hitPositions is shared across one ChargeSequence call, so each tile is
					// struck once. Its count after the add staggers the launch and damage times of
					// later hits by a loaded step each.
					if (!hitPositions.Contains(position))
					{
						// The target-side duration is hitTime − startTime, but never less than a
						// loaded minimum.
						dfboardMaster.GetProjectileController().LaunchAtTarget(dFTarget, startTime, Mathf.Max((float)EmbeddedResourceLoader.GetInt(186817), hitTime - startTime));
						hitPositions.Add(position);
						float distance = (from - ((JObject)dFTarget).GetScreenPosition()).magnitude;
						float travelTime = distance / speed;
						float launchTime = dfboardMaster.GetProjectileController().LaunchProjectile(from, dFTarget, hitTime + EmbeddedResourceLoader.GetFloat(186821) + (hitPositions.Count - EmbeddedResourceLoader.GetInt(186825)) * EmbeddedResourceLoader.GetFloat(186829), effectName, travelTime);
						// Damage is scheduled travelTime after the launch offset, so it lands when
						// the projectile arrives. The returned value repeats the same offset
						// without hitTime.
						dfboardMaster.AddDamageInstance(effectName, damageValueArray, statusValuesDictionary, physicalDamage, absorbRateByPercent, targetIndex, hitTime + EmbeddedResourceLoader.GetFloat(186833) + (hitPositions.Count - EmbeddedResourceLoader.GetInt(186837)) * EmbeddedResourceLoader.GetFloat(186841) + travelTime);
						result = EmbeddedResourceLoader.GetFloat(186845) + (hitPositions.Count - EmbeddedResourceLoader.GetInt(186849)) * EmbeddedResourceLoader.GetFloat(186853) + travelTime;
					}
					else
					{
						result = EmbeddedResourceLoader.GetInt(186857);
					}
				}
			}
		}
		return result;
	}

	private void setDataForHPRecover()
	{
		TutorialStep boardCharacterStructure = dfstrategy.getBoardCharacterArray()[skillId];
		string skillValidType = boardCharacterStructure.getSkillValidType();
		int parsedIndex = UnityBuiltins.parseInt(skillValidType.Substring(EmbeddedResourceLoader.GetInt(186861)));
		skillIndex = parsedIndex;
		// bIntro is true when a loaded slice of the type string equals a loaded marker.
		bIntro = skillValidType.Substring(EmbeddedResourceLoader.GetInt(186865), EmbeddedResourceLoader.GetInt(186869)) == SecondaryResourceLoader.GetString(196909);
		skillEffects = new GameObject[EmbeddedResourceLoader.GetInt(186873)];
		arrayAnimator = new Animator[EmbeddedResourceLoader.GetInt(186877)];
		arrayTransform11106 = new Transform[EmbeddedResourceLoader.GetInt(186881)];
		int index = EmbeddedResourceLoader.GetInt(186885);
		while (index < skillEffects.Length)
		{
			if (boardCharacterStructure.getClassType() == SecondaryResourceLoader.GetString(11058))
			{
				// Prefab names are a class-based prefix followed by skillIndex plus a loaded
				// offset, joined as a string; for example, a prefix followed by index 2 plus an
				// offset of 1 ends in "3". Every effect in the array uses the same name.
				skillEffects[index] = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211581) + (skillIndex + EmbeddedResourceLoader.GetInt(186889)), cachedTransform);
			}
			else if (boardCharacterStructure.getClassType() == SecondaryResourceLoader.GetString(11080))
			{
				skillEffects[index] = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211624) + (skillIndex + EmbeddedResourceLoader.GetInt(186893)), cachedTransform);
			}
			else if (boardCharacterStructure.getClassType() == SecondaryResourceLoader.GetString(14782))
			{
				skillEffects[index] = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211667) + (skillIndex + EmbeddedResourceLoader.GetInt(186897)), cachedTransform);
			}
			else
			{
				skillEffects[index] = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211712) + (skillIndex + EmbeddedResourceLoader.GetInt(186901)), cachedTransform);
			}
			skillEffects[index].SetActive(EmbeddedResourceLoader.GetInt(186905) != 0);
			arrayAnimator[index] = skillEffects[index].GetComponent<Animator>();
			Transform child;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(skillEffects[index].transform);
			while (enumerator.MoveNext())
			{
				object obj = enumerator.Current;
				Transform transform;
				if (!(obj is Transform))
				{
					transform = ((Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform)));
				}
				else
				{
					transform = ((Transform)obj);
				}
				child = transform;
				// Stores the first child with the loaded name and stops scanning, so
				// arrayTransform11106 holds that child. If no child matches, the slot stays null.
				if (child.name == SecondaryResourceLoader.GetString(217031))
				{
					arrayTransform11106[index] = child;
					UnityRuntimeServices.Update(enumerator, child);
					break;
				}
			}
			index += EmbeddedResourceLoader.GetInt(186909);
		}
		onEffectStart = new CompilerGenerated.StartAction(animationPhaseOfHPRecover);
		onStart = new CompilerGenerated.VoidCallback(onStartOfHPRecover);
		onEffectEnd = new CompilerGenerated.VoidCallback(fadeOutOfHPRecoverEffect);
		onDoDamageToTarget = new CompilerGenerated.HitAction(showHPRecoverEffect);
	}

	private void destroyHPRecoverEffects()
	{
		arrayAnimator = null;
		arrayTransform11106 = null;
		if (skillEffects != null)
		{
			for (int i = EmbeddedResourceLoader.GetInt(186913); i < skillEffects.Length; i += EmbeddedResourceLoader.GetInt(186917))
			{
				// Every pooled effect goes back to SpriteCache, and the array is dropped so a
				// second call does nothing.
				SpriteCache.pub().Release(skillEffects[i], cachedTransform);
			}
			skillEffects = null;
		}
	}

	private void onStartOfHPRecover()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		dFBoardCharacter.CheckAnimationClip();
		dFBoardCharacter.StartHopping();
	}

	private void fadeOutOfHPRecoverEffect()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		dFBoardCharacter.SetIdleAnimation();
	}

	private void showHPRecoverEffect(DFBoardCharacter character)
	{
		if (!bEffectShown)
		{
			float scaleX;
			Vector3 scale;
			// Both layouts set a position, a rotation, an active state and an x scale on two
			// effects, at loaded indices. Only the values and the first rotation differ between
			// the intro and normal layouts.
			if (bIntro)
			{
				skillEffects[EmbeddedResourceLoader.GetInt(186921)].transform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(186925), EmbeddedResourceLoader.GetInt(186929), EmbeddedResourceLoader.GetInt(186933));
				skillEffects[EmbeddedResourceLoader.GetInt(186937)].transform.localRotation = Quaternion.AngleAxis(EmbeddedResourceLoader.GetFloat(186941), new Vector3(EmbeddedResourceLoader.GetInt(186945), EmbeddedResourceLoader.GetInt(186949), EmbeddedResourceLoader.GetInt(186953)));
				skillEffects[EmbeddedResourceLoader.GetInt(186957)].SetActive(EmbeddedResourceLoader.GetInt(186961) != 0);
				skillEffects[EmbeddedResourceLoader.GetInt(186965)].SetActive(EmbeddedResourceLoader.GetInt(186969) != 0);
				scaleX = EmbeddedResourceLoader.GetFloat(186973);
				// localScale returns a Vector3 copy, so it is read, changed in x only, and
				// assigned back; y and z are kept.
				scale = arrayTransform11106[EmbeddedResourceLoader.GetInt(186977)].localScale;
				scale.x = scaleX;
				arrayTransform11106[EmbeddedResourceLoader.GetInt(186981)].localScale = scale;
				skillEffects[EmbeddedResourceLoader.GetInt(186985)].transform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(186989), EmbeddedResourceLoader.GetInt(186993), EmbeddedResourceLoader.GetInt(186997));
				skillEffects[EmbeddedResourceLoader.GetInt(187001)].transform.localRotation = Quaternion.AngleAxis(EmbeddedResourceLoader.GetFloat(187005), new Vector3(EmbeddedResourceLoader.GetInt(187009), EmbeddedResourceLoader.GetInt(187013), EmbeddedResourceLoader.GetInt(187017)));
				skillEffects[EmbeddedResourceLoader.GetInt(187021)].SetActive(EmbeddedResourceLoader.GetInt(187025) != 0);
				skillEffects[EmbeddedResourceLoader.GetInt(187029)].SetActive(EmbeddedResourceLoader.GetInt(187033) != 0);
				scaleX = EmbeddedResourceLoader.GetFloat(187037);
				scale = arrayTransform11106[EmbeddedResourceLoader.GetInt(187041)].localScale;
				scale.x = scaleX;
				arrayTransform11106[EmbeddedResourceLoader.GetInt(187045)].localScale = scale;
			}
			else
			{
				skillEffects[EmbeddedResourceLoader.GetInt(187049)].transform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(187053), EmbeddedResourceLoader.GetInt(187057), EmbeddedResourceLoader.GetInt(187061));
				skillEffects[EmbeddedResourceLoader.GetInt(187065)].transform.localRotation = Quaternion.identity;
				skillEffects[EmbeddedResourceLoader.GetInt(187069)].SetActive(EmbeddedResourceLoader.GetInt(187073) != 0);
				skillEffects[EmbeddedResourceLoader.GetInt(187077)].SetActive(EmbeddedResourceLoader.GetInt(187081) != 0);
				scaleX = EmbeddedResourceLoader.GetFloat(187085);
				scale = arrayTransform11106[EmbeddedResourceLoader.GetInt(187089)].localScale;
				scale.x = scaleX;
				arrayTransform11106[EmbeddedResourceLoader.GetInt(187093)].localScale = scale;
				skillEffects[EmbeddedResourceLoader.GetInt(187097)].transform.localPosition = new Vector3(EmbeddedResourceLoader.GetInt(187101), EmbeddedResourceLoader.GetInt(187105), EmbeddedResourceLoader.GetInt(187109));
				skillEffects[EmbeddedResourceLoader.GetInt(187113)].transform.localRotation = Quaternion.AngleAxis(EmbeddedResourceLoader.GetFloat(187117), new Vector3(EmbeddedResourceLoader.GetInt(187121), EmbeddedResourceLoader.GetInt(187125), EmbeddedResourceLoader.GetInt(187129)));
				skillEffects[EmbeddedResourceLoader.GetInt(187133)].SetActive(EmbeddedResourceLoader.GetInt(187137) != 0);
				skillEffects[EmbeddedResourceLoader.GetInt(187141)].SetActive(EmbeddedResourceLoader.GetInt(187145) != 0);
				scaleX = EmbeddedResourceLoader.GetFloat(187149);
				scale = arrayTransform11106[EmbeddedResourceLoader.GetInt(187153)].localScale;
				scale.x = scaleX;
				arrayTransform11106[EmbeddedResourceLoader.GetInt(187157)].localScale = scale;
			}
		}
		else
		{
			// The hide branch only sets the active state of two effects at loaded indices.
			// Positions and scales stay as the last show call left them.
			skillEffects[EmbeddedResourceLoader.GetInt(187161)].SetActive(EmbeddedResourceLoader.GetInt(187165) != 0);
			skillEffects[EmbeddedResourceLoader.GetInt(187169)].SetActive(EmbeddedResourceLoader.GetInt(187173) != 0);
		}
		bEffectShown = (bEffectShown ? 1 : 0) == EmbeddedResourceLoader.GetInt(187177);
	}

	private IEnumerator animationPhaseOfHPRecover(Vector2[] points, string[] keys, float delay, float duration)
	{
		return new BodySequence(points, keys, delay, duration, this).GetEnumerator();
	}

	/// <summary>
	/// Follows the same guards and scaling as the true-form version but queues damage under a
	/// different loaded effect name. BodySequence calls it with rate and scale both 1.
	/// </summary>
	private void effectAndDisplayForDamageValue_HPRecover(Vector2 position, string[] keys, float delay, int level, float rate, float scale)
	{
		int[,] tileOwners = dfboardMaster.GetTileOwners();
		int width = tileOwners.GetLength(EmbeddedResourceLoader.GetInt(187181));
		int height = tileOwners.GetLength(EmbeddedResourceLoader.GetInt(187185));
		TutorialStep boardCharacterStructure = dfstrategy.getBoardCharacterArray()[skillId];
		if (position.x < EmbeddedResourceLoader.GetInt(187189) || !(position.x < width))
		{
			return;
		}
		if (position.y < EmbeddedResourceLoader.GetInt(187193) || !(position.y < height))
		{
			return;
		}
		int targetIndex = tileOwners[(int)position.x, (int)position.y];
		if (targetIndex < EmbeddedResourceLoader.GetInt(187197))
		{
			return;
		}
		DFTarget dFTarget = dfboardMaster.GetTargets()[targetIndex];
		if (dFTarget.IsReady())
		{
			return;
		}
		bool physicalDamage = dfstrategy.getPhysicalDamage(skillId);
		int[] damageValueArray = dfstrategy.getDamageValueArray(skillId, keys, level);
		Dictionary<string, int> statusValuesDictionary = dfstrategy.getStatusValuesDictionary(skillId, keys, level);
		float absorbRateByPercent = dfstrategy.getAbsorbRateByPercent(skillId);
		int i;
		if (damageValueArray != null)
		{
			for (i = EmbeddedResourceLoader.GetInt(187201); i < damageValueArray.Length; i += EmbeddedResourceLoader.GetInt(187205))
			{
				damageValueArray[i] = (int)(damageValueArray[i] * (rate * scale));
			}
		}
		if (statusValuesDictionary != null)
		{
			for (i = EmbeddedResourceLoader.GetInt(187209); i < GameConfig.OutKeys.Length; i += EmbeddedResourceLoader.GetInt(187213))
			{
				if (statusValuesDictionary.ContainsKey(GameConfig.OutKeys[i]))
				{
					statusValuesDictionary[GameConfig.OutKeys[i]] = (int)(statusValuesDictionary[GameConfig.OutKeys[i]] * (rate * scale));
				}
			}
		}
		dfboardMaster.AddDamageInstance(SecondaryResourceLoader.GetString(94030), damageValueArray, statusValuesDictionary, physicalDamage, absorbRateByPercent, targetIndex, delay);
	}

	/// <summary>
	/// Parses skillIndex and wires handlers but spawns nothing, which is why
	/// destroyTakeItEasyEffect and fadeOutOfTakeItEasyEffect are empty.
	/// </summary>
	private void setDataForTakeItEasy()
	{
		TutorialStep boardCharacterStructure = dfstrategy.getBoardCharacterArray()[skillId];
		string skillValidType = boardCharacterStructure.getSkillValidType();
		int parsedIndex = UnityBuiltins.parseInt(skillValidType.Substring(EmbeddedResourceLoader.GetInt(187217)));
		skillIndex = parsedIndex;
		onEffectStart = new CompilerGenerated.StartAction(animationPhaseOfTakeItEasy);
		onStart = new CompilerGenerated.VoidCallback(onStartOfTakeItEasy);
		onEffectEnd = new CompilerGenerated.VoidCallback(fadeOutOfTakeItEasyEffect);
		onDoDamageToTarget = new CompilerGenerated.HitAction(showTakeItEasyEffect);
	}

	private void destroyTakeItEasyEffect()
	{
	}

	private void onStartOfTakeItEasy()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		dFBoardCharacter.StartRunHop();
	}

	private void fadeOutOfTakeItEasyEffect()
	{
	}

	private void showTakeItEasyEffect(DFBoardCharacter character)
	{
		if (!bEffectShown)
		{
			character.CheckAnimationClip();
		}
		else
		{
			character.SetIdleAnimation();
		}
		// This handler flips the flag directly, unlike the others, which compare against a loaded
		// value.
		bEffectShown = !bEffectShown;
	}

	private IEnumerator animationPhaseOfTakeItEasy(Vector2[] points, string[] keys, float delay, float duration)
	{
		return new PassiveSequence(points, keys, delay, duration, this).GetEnumerator();
	}

	/// <summary>
	/// Queues hitCount damage instances on the target under position, spaced a loaded interval
	/// apart after delay. The hit marker is shown now when delay is at or below a loaded bound;
	/// otherwise it is scheduled with a timed callback. PassiveSequence passes 1, 2, 3… for
	/// successive points, so three points queue 1 + 2 + 3 = 6 instances.
	/// </summary>
	private void effectAndDisplayForDamageValue_TakeItEasy(Vector2 position, string[] keys, float delay, int level, float rate, float scale, int hitCount)
	{
		// The holder captures the target, so the delayed HitCallback reads the target chosen here.
		HitTargetHolder holder = new HitTargetHolder();
		int[,] tileOwners = dfboardMaster.GetTileOwners();
		int width = tileOwners.GetLength(EmbeddedResourceLoader.GetInt(187221));
		int height = tileOwners.GetLength(EmbeddedResourceLoader.GetInt(187225));
		TutorialStep boardCharacterStructure = dfstrategy.getBoardCharacterArray()[skillId];
		if (position.x < EmbeddedResourceLoader.GetInt(187229) || !(position.x < width))
		{
			return;
		}
		if (position.y < EmbeddedResourceLoader.GetInt(187233) || !(position.y < height))
		{
			return;
		}
		int targetIndex = tileOwners[(int)position.x, (int)position.y];
		if (targetIndex < EmbeddedResourceLoader.GetInt(187237))
		{
			return;
		}
		holder.Target = dfboardMaster.GetTargets()[targetIndex];
		if (holder.Target.IsReady())
		{
			return;
		}
		bool physicalDamage = dfstrategy.getPhysicalDamage(skillId);
		int[] damageValueArray = dfstrategy.getDamageValueArray(skillId, keys, level);
		Dictionary<string, int> statusValuesDictionary = dfstrategy.getStatusValuesDictionary(skillId, keys, level);
		float absorbRateByPercent = dfstrategy.getAbsorbRateByPercent(skillId);
		int i;
		if (damageValueArray != null)
		{
			for (i = EmbeddedResourceLoader.GetInt(187241); i < damageValueArray.Length; i += EmbeddedResourceLoader.GetInt(187245))
			{
				damageValueArray[i] = (int)(damageValueArray[i] * (rate * scale));
			}
		}
		if (statusValuesDictionary != null)
		{
			for (i = EmbeddedResourceLoader.GetInt(187249); i < GameConfig.OutKeys.Length; i += EmbeddedResourceLoader.GetInt(187253))
			{
				if (statusValuesDictionary.ContainsKey(GameConfig.OutKeys[i]))
				{
					statusValuesDictionary[GameConfig.OutKeys[i]] = (int)(statusValuesDictionary[GameConfig.OutKeys[i]] * (rate * scale));
				}
			}
		}
		if (!(delay <= EmbeddedResourceLoader.GetInt(187257)))
		{
			StartCoroutine_Auto(CreateTimedCallbackRoutine(delay, (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new HitCallback(this, holder).Fire)));
		}
		else
		{
			dfboardMaster.GetHitManager().ShowHit(((JObject)holder.Target).GetScreenPosition());
		}
		// Instance i goes at delay + i·step. With hitCount at or below the loaded start, no damage
		// is queued.
		for (i = EmbeddedResourceLoader.GetInt(187261); i < hitCount; i += EmbeddedResourceLoader.GetInt(187269))
		{
			dfboardMaster.AddDamageInstance(SecondaryResourceLoader.GetString(217038), damageValueArray, statusValuesDictionary, physicalDamage, absorbRateByPercent, targetIndex, delay + i * EmbeddedResourceLoader.GetFloat(187265));
		}
	}

	private void setDataForCombo()
	{
		TutorialStep boardCharacterStructure = dfstrategy.getBoardCharacterArray()[skillId];
		string skillValidType = boardCharacterStructure.getSkillValidType();
		int parsedIndex = UnityBuiltins.parseInt(skillValidType.Substring(EmbeddedResourceLoader.GetInt(187273)));
		skillIndex = parsedIndex;
		bIsMirror = EmbeddedResourceLoader.GetInt(187277) != 0;
		// The combo setup fills every shared effect field: the true-form fallback prefab, the
		// HP-recover-style array with the last prefix, the take-it-easy object and the attack-up
		// object. Reset's other destroy methods release them all, so destroyComboEffect has
		// nothing of its own.
		skillTrueFormEffect_01 = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211533), cachedTransform);
		Transform child;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(skillTrueFormEffect_01.transform);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			Transform transform;
			if (!(obj is Transform))
			{
				transform = ((Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform)));
			}
			else
			{
				transform = ((Transform)obj);
			}
			child = transform;
			if (child.name == SecondaryResourceLoader.GetString(171690))
			{
				particle01 = child.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator, child);
			}
			else
			{
				particle02 = child.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
		skillTrueFormEffect_01.SetActive(EmbeddedResourceLoader.GetInt(187281) != 0);
		bIntro = EmbeddedResourceLoader.GetInt(187285) != 0;
		skillEffects = new GameObject[EmbeddedResourceLoader.GetInt(187289)];
		arrayAnimator = new Animator[EmbeddedResourceLoader.GetInt(187293)];
		arrayTransform11106 = new Transform[EmbeddedResourceLoader.GetInt(187297)];
		int index = EmbeddedResourceLoader.GetInt(187301);
		Transform effectChild;
		IEnumerator effectEnumerator;
		while (index < skillEffects.Length)
		{
			// Uses only the fallback prefix, whatever the class type.
			skillEffects[index] = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211712) + (skillIndex + EmbeddedResourceLoader.GetInt(187305)), cachedTransform);
			skillEffects[index].SetActive(EmbeddedResourceLoader.GetInt(187309) != 0);
			arrayAnimator[index] = skillEffects[index].GetComponent<Animator>();
			effectEnumerator = UnityRuntimeServices.GetEnumerator(skillEffects[index].transform);
			while (effectEnumerator.MoveNext())
			{
				object obj = effectEnumerator.Current;
				Transform transform;
				if (!(obj is Transform))
				{
					transform = ((Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform)));
				}
				else
				{
					transform = ((Transform)obj);
				}
				effectChild = transform;
				if (effectChild.name == SecondaryResourceLoader.GetString(217031))
				{
					arrayTransform11106[index] = effectChild;
					UnityRuntimeServices.Update(effectEnumerator, effectChild);
					break;
				}
			}
			index += EmbeddedResourceLoader.GetInt(187313);
		}
		skillTakeItEasyEffect_01 = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211883), cachedTransform);
		Transform child2;
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(skillTakeItEasyEffect_01.transform);
		while (enumerator2.MoveNext())
		{
			object obj2 = enumerator2.Current;
			Transform transform2;
			if (!(obj2 is Transform))
			{
				transform2 = ((Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(Transform)));
			}
			else
			{
				transform2 = ((Transform)obj2);
			}
			child2 = transform2;
			if (child2.name == SecondaryResourceLoader.GetString(171690))
			{
				particleTakeItEasy01 = child2.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator2, child2);
			}
			else
			{
				particleTakeItEasy02 = child2.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator2, child2);
			}
		}
		skillTakeItEasyEffect_01.SetActive(EmbeddedResourceLoader.GetInt(187317) != 0);
		attack_up_Effect = SpriteCache.pub().Spawn(SecondaryResourceLoader.GetString(211558), cachedTransform);
		Transform child3;
		IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(attack_up_Effect.transform);
		while (enumerator3.MoveNext())
		{
			object obj3 = enumerator3.Current;
			Transform transform3;
			if (!(obj3 is Transform))
			{
				transform3 = ((Transform)Boo.Lang.Runtime.RuntimeServices.Coerce(obj3, typeof(Transform)));
			}
			else
			{
				transform3 = ((Transform)obj3);
			}
			child3 = transform3;
			if (child3.name == SecondaryResourceLoader.GetString(171690))
			{
				particleAup01 = child3.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator3, child3);
			}
			else
			{
				particleAup02 = child3.gameObject.GetComponent<ParticleEmitter>();
				UnityRuntimeServices.Update(enumerator3, child3);
			}
		}
		attack_up_Effect.SetActive(EmbeddedResourceLoader.GetInt(187321) != 0);
		onEffectStart = new CompilerGenerated.StartAction(animationPhaseOfCombo);
		onStart = new CompilerGenerated.VoidCallback(onStartOfCombo);
		onEffectEnd = new CompilerGenerated.VoidCallback(fadeOutOfComboEffect);
		onDoDamageToTarget = new CompilerGenerated.HitAction(showComboEffect);
	}

	private void destroyComboEffect()
	{
	}

	private void onStartOfCombo()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		dFBoardCharacter.CheckAnimationClip();
		dFBoardCharacter.StartHopping();
	}

	private void fadeOutOfComboEffect()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		dFBoardCharacter.SetIdleAnimation();
	}

	private void showComboEffect(DFBoardCharacter character)
	{
		if (!bEffectShown)
		{
			character.CheckAnimationClip();
		}
		else
		{
			character.SetIdleAnimation();
		}
		// The shown objects are not touched here; only the character animation and the flag
		// change.
		bEffectShown = (bEffectShown ? 1 : 0) == EmbeddedResourceLoader.GetInt(187325);
	}

	private IEnumerator animationPhaseOfCombo(Vector2[] points, string[] keys, float delay, float duration)
	{
		return new ComboSequence(points, keys, delay, duration, this).GetEnumerator();
	}

	/// <summary>
	/// The only step the common setup performs, run through RunUpdate.
	/// </summary>
	private void onStartOfCommonCharacter()
	{
		DFBoardCharacter dFBoardCharacter = dfboardMaster.GetEnemyCharacter(cid);
		dFBoardCharacter.StartHopping();
	}

	[Serializable]
	internal sealed class HitTargetHolder
	{
		internal DFTarget Target;
	}

	[Serializable]
	internal sealed class HitCallback
	{
		internal DFRunningSkill Owner;
		internal DFRunningSkill.HitTargetHolder Holder;

		public HitCallback(DFRunningSkill owner, DFRunningSkill.HitTargetHolder holder)
		{
			Owner = owner;
			Holder = holder;
		}

		/// <summary>
		/// The target's screen position is read when the callback fires, not when it was scheduled.
		/// </summary>
		public void Fire()
		{
			Owner.dfboardMaster.GetHitManager().ShowHit(((JObject)Holder.Target).GetScreenPosition());
		}
	}

	[Serializable]
	internal sealed class RunSequence : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal Vector2[] Points;
		internal string[] Keys;
		internal float Delay;
		internal float Duration;
		internal DFRunningSkill Skill;

		public RunSequence(Vector2[] points, string[] keys, float delay, float duration, DFRunningSkill skill)
		{
			Points = points;
			Keys = keys;
			Delay = delay;
			Duration = duration;
			Skill = skill;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new RunSequenceState(Points, Keys, Delay, Duration, Skill);
		}

		[Serializable]
		internal sealed class RunSequenceState : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// State holds the id returned by NextTickId. The generator's own resume point lives in
			/// the base class's _state.
			/// </summary>
			internal int State;
			internal Vector2[] Points;
			internal string[] Keys;
			internal float Delay;
			internal float Duration;
			internal DFRunningSkill Skill;

			public RunSequenceState(Vector2[] points, string[] keys, float delay, float duration, DFRunningSkill skill)
			{
				Points = points;
				Keys = keys;
				Delay = delay;
				Duration = duration;
				Skill = skill;
			}

			public override bool MoveNext()
			{
				// _state 1 means finished and 2 means resume after the awaited coroutine. Any
				// other value, including the first call, starts from the top.
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				State = Skill.NextTickId();
				Skill.RunUpdate();
				// With no main coroutine, RunLate runs at once and the sequence ends.
				// YieldDefault(1) moves to the state the switch maps to false.
				if (Skill.onEffectStart == null)
				{
					Skill.RunLate();
					return YieldDefault(1);
				}
				// Yields the Coroutine from StartCoroutine, so a Unity caller waits until the
				// phase coroutine finishes before resuming here.
				return Yield(2, Skill.StartCoroutine(Skill.onEffectStart(Points, Keys, Delay, Duration)));
			resume2:
				if (!Skill.IsBeforeTickLimit(State))
				{
					// RunLate runs only when IsBeforeTickLimit reports false for the id saved at
					// the start.
					Skill.RunLate();
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class BasicSequence : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal Vector2[] Points;
		internal string[] Keys;
		internal float Delay;
		internal float Duration;
		internal DFRunningSkill Skill;

		public BasicSequence(Vector2[] points, string[] keys, float delay, float duration, DFRunningSkill skill)
		{
			Points = points;
			Keys = keys;
			Delay = delay;
			Duration = duration;
			Skill = skill;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new BasicSequenceState(Points, Keys, Delay, Duration, Skill);
		}

		[Serializable]
		internal sealed class BasicSequenceState : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;
			internal DFBoardCharacter Character;
			internal float Wait;
			internal int Index;
			internal int Limit;
			internal float Elapsed;
			internal Vector2 Origin;
			internal float Range;
			internal float Step;
			internal Vector2[] Points;
			internal string[] Keys;
			internal float Delay;
			internal float Duration;
			internal DFRunningSkill Skill;

			public BasicSequenceState(Vector2[] points, string[] keys, float delay, float duration, DFRunningSkill skill)
			{
				Points = points;
				Keys = keys;
				Delay = delay;
				Duration = duration;
				Skill = skill;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Shows the effect once (the flag was just reset), then queues a true-form hit for
				// every point, spaced Step apart after Delay.
				State = Skill.NextTickId();
				Character = Skill.dfboardMaster.GetEnemyCharacter(Skill.cid);
				Skill.bEffectShown = false;
				Skill.OnDoDamageToTarget(Character);
				Wait = Delay;
				Limit = Points != null ? Points.Length : 0;
				// With Duration 2 and four points, Step is 0.5, so the points fire at Delay,
				// Delay+0.5, Delay+1 and Delay+1.5. With no points, Step is 0 and nothing is
				// queued.
				Step = Limit > 0 ? Duration / Limit : 0f;
				// Range is at least 1. The per-point scale is 1 + distance from the first point /
				// (Range·10); for example, skillIndex 2 and a point 5 tiles away gives 1 + 5/20 =
				// 1.25.
				Range = Skill.skillIndex < 1 ? 1f : Skill.skillIndex;
				Origin = Limit > 0 ? Points[0] : Vector2.zero;
				for (Index = 0; Index < Limit; Index += 1)
				{
					Skill.effectAndDisplayForDamageValue_TrueForm(Points[Index], Keys, Wait + Step * Index, Skill.skillIndex, 1f, 1f + (Points[Index] - Origin).magnitude / (Range * 10f));
				}
				Elapsed = Wait + Duration;
				// Waits Delay + Duration through CreateStepSequence, then hides the effect only
				// when IsBeforeTickLimit reports false.
				return Yield(2, Skill.StartCoroutine(Skill.CreateStepSequence(0, Elapsed)));
			resume2:
				if (!Skill.IsBeforeTickLimit(State))
				{
					Skill.OnDoDamageToTarget(Character);
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class SecondarySequence : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal Vector2[] Points;
		internal string[] Keys;
		internal float Delay;
		internal DFRunningSkill Skill;

		public SecondarySequence(Vector2[] points, string[] keys, float delay, DFRunningSkill skill)
		{
			Points = points;
			Keys = keys;
			Delay = delay;
			Skill = skill;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new SecondarySequenceState(Points, Keys, Delay, Skill);
		}

		[Serializable]
		internal sealed class SecondarySequenceState : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;
			internal TutorialStep Entry;
			internal DFBoardCharacter Character;
			internal int Index;
			internal List<int> Hits;
			internal int Count;
			internal Vector2[] Points;
			internal string[] Keys;
			internal float Delay;
			internal DFRunningSkill Skill;

			public SecondarySequenceState(Vector2[] points, string[] keys, float delay, DFRunningSkill skill)
			{
				Points = points;
				Keys = keys;
				Delay = delay;
				Skill = skill;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				State = Skill.NextTickId();
				Entry = Skill.dfstrategy.getBoardCharacterArray()[Skill.skillId];
				Character = Skill.dfboardMaster.GetEnemyCharacter(Skill.cid);
				Skill.bEffectShown = false;
				Skill.OnDoDamageToTarget(Character);
				Hits = new List<int>();
				int[,] owners = Skill.dfboardMaster.GetTileOwners();
				// Collects each distinct owner index that is at least 0 on in-bounds tiles. Points
				// off the grid are skipped, and a target covering several tiles is listed once.
				for (int i = 0; Points != null && i < Points.Length; i += 1)
				{
					int x = (int)Points[i].x;
					int y = (int)Points[i].y;
					if (x < 0 || y < 0 || x >= owners.GetLength(0) || y >= owners.GetLength(1))
					{
						continue;
					}
					if (owners[x, y] >= 0 && !Hits.Contains(owners[x, y]))
					{
						Hits.Add(owners[x, y]);
					}
				}
				Count = 0;
				// After the first wait of Delay, an early exit through IsBeforeTickLimit ends the
				// sequence without the closing show call.
				return Yield(2, Skill.StartCoroutine(Skill.CreateStepSequence(0, Delay)));
			resume2:
				if (Skill.IsBeforeTickLimit(State))
				{
					return YieldDefault(1);
				}
				Index = 0;
			next:
				if (Index < Hits.Count)
				{
					// One hit marker per collected target, skipped when IsReady() is true, with a
					// 0.1 s wait before the next. After the last target, the effect is toggled
					// again and the sequence ends.
					DFTarget target = Skill.dfboardMaster.GetTargets()[Hits[Index]];
					if (!target.IsReady())
					{
						Skill.dfboardMaster.GetHitManager().ShowHit(((JObject)target).GetScreenPosition());
					}
					Index += 1;
					Count += 1;
					return Yield(3, Skill.StartCoroutine(Skill.CreateStepSequence(0, 0.1f)));
				}
				Skill.OnDoDamageToTarget(Character);
				return YieldDefault(1);
			resume3:
				if (Skill.IsBeforeTickLimit(State))
				{
					return YieldDefault(1);
				}
				// Jumps back to the loop test. Each resume re-checks the tick limit before the
				// next target.
				goto next;
			}
		}
	}

	[Serializable]
	internal sealed class TertiarySequence : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal Vector2[] Points;
		internal string[] Keys;
		internal float Delay;
		internal DFRunningSkill Skill;

		public TertiarySequence(Vector2[] points, string[] keys, float delay, DFRunningSkill skill)
		{
			Points = points;
			Keys = keys;
			Delay = delay;
			Skill = skill;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new TertiarySequenceState(Points, Keys, Delay, Skill);
		}

		[Serializable]
		internal sealed class TertiarySequenceState : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;
			internal TutorialStep Entry;
			internal DFBoardCharacter Character;
			internal int Index;
			internal List<int> Hits;
			internal float Time;
			internal Vector2[] Points;
			internal string[] Keys;
			internal float Delay;
			internal DFRunningSkill Skill;

			public TertiarySequenceState(Vector2[] points, string[] keys, float delay, DFRunningSkill skill)
			{
				Points = points;
				Keys = keys;
				Delay = delay;
				Skill = skill;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				// The same flow as SecondarySequence: show the effect, collect distinct targets,
				// wait Delay, then mark each target 0.1 s apart. Time only adds up those gaps.
				State = Skill.NextTickId();
				Entry = Skill.dfstrategy.getBoardCharacterArray()[Skill.skillId];
				Character = Skill.dfboardMaster.GetEnemyCharacter(Skill.cid);
				Skill.bEffectShown = false;
				Skill.OnDoDamageToTarget(Character);
				Hits = new List<int>();
				int[,] owners = Skill.dfboardMaster.GetTileOwners();
				for (int i = 0; Points != null && i < Points.Length; i += 1)
				{
					int x = (int)Points[i].x;
					int y = (int)Points[i].y;
					if (x < 0 || y < 0 || x >= owners.GetLength(0) || y >= owners.GetLength(1))
					{
						continue;
					}
					if (owners[x, y] >= 0 && !Hits.Contains(owners[x, y]))
					{
						Hits.Add(owners[x, y]);
					}
				}
				Time = 0f;
				return Yield(2, Skill.StartCoroutine(Skill.CreateStepSequence(0, Delay)));
			resume2:
				if (Skill.IsBeforeTickLimit(State))
				{
					return YieldDefault(1);
				}
				Index = 0;
			next:
				if (Index < Hits.Count)
				{
					DFTarget target = Skill.dfboardMaster.GetTargets()[Hits[Index]];
					if (!target.IsReady())
					{
						Skill.dfboardMaster.GetHitManager().ShowHit(((JObject)target).GetScreenPosition());
					}
					Index += 1;
					Time += 0.1f;
					return Yield(3, Skill.StartCoroutine(Skill.CreateStepSequence(0, 0.1f)));
				}
				Skill.OnDoDamageToTarget(Character);
				return YieldDefault(1);
			resume3:
				if (Skill.IsBeforeTickLimit(State))
				{
					return YieldDefault(1);
				}
				goto next;
			}
		}
	}

	[Serializable]
	internal sealed class ChargeSequence : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal Vector2[] Points;
		internal string[] Keys;
		internal float Delay;
		internal float Duration;
		internal DFRunningSkill Skill;

		public ChargeSequence(Vector2[] points, string[] keys, float delay, float duration, DFRunningSkill skill)
		{
			Points = points;
			Keys = keys;
			Delay = delay;
			Duration = duration;
			Skill = skill;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ChargeSequenceState(Points, Keys, Delay, Duration, Skill);
		}

		[Serializable]
		internal sealed class ChargeSequenceState : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;
			internal DFBoardCharacter Character;
			internal int Index;
			internal List<Vector2> Positions;
			internal float Time;
			internal float Elapsed;
			internal int Counter;
			internal Vector2 Position;
			internal int Count;
			internal Vector2 Target;
			internal float Range;
			internal Vector2[] Points;
			internal string[] Keys;
			internal float Delay;
			internal float Duration;
			internal DFRunningSkill Skill;

			public ChargeSequenceState(Vector2[] points, string[] keys, float delay, float duration, DFRunningSkill skill)
			{
				Points = points;
				Keys = keys;
				Delay = delay;
				Duration = duration;
				Skill = skill;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				State = Skill.NextTickId();
				Character = Skill.dfboardMaster.GetEnemyCharacter(Skill.cid);
				Skill.bEffectShown = false;
				Skill.OnDoDamageToTarget(Character);
				Positions = new List<Vector2>();
				// Points[0] is the origin and never a target itself. Each later point is fired
				// with start time Time and hit time Time + GetCooldown().
				Count = Points != null ? Points.Length : 0;
				Position = Count > 0 ? Points[0] : Vector2.zero;
				Range = Skill.GetCooldown();
				Time = Delay;
				Elapsed = 0f;
				Counter = 0;
				for (Index = 1; Index < Count; Index += 1)
				{
					Target = Points[Index];
					float hit = Skill.fireAttackUpDownProjectile(Position, Target, Keys, Time, Time + Range, Skill.skillIndex, Positions, 1f, 1f);
					// Only a positive return counts as a hit. Elapsed tracks the latest start time
					// plus hit length, so the wait below covers the slowest projectile.
					if (hit > 0f)
					{
						Counter += 1;
						Elapsed = Mathf.Max(Elapsed, Time + hit);
					}
					// Time advances Duration/max(1, Count) per point. With four points and
					// Duration 1.2, the three shots start at Delay, Delay+0.3 and Delay+0.6.
					Time += Duration / Mathf.Max(1, Count);
				}
				// Waits for whichever is later, the last hit or the last start time.
				return Yield(2, Skill.StartCoroutine(Skill.CreateStepSequence(0, Mathf.Max(Elapsed, Time))));
			resume2:
				if (!Skill.IsBeforeTickLimit(State))
				{
					Skill.OnDoDamageToTarget(Character);
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class BodySequence : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal Vector2[] Points;
		internal string[] Keys;
		internal float Delay;
		internal float Duration;
		internal DFRunningSkill Skill;

		public BodySequence(Vector2[] points, string[] keys, float delay, float duration, DFRunningSkill skill)
		{
			Points = points;
			Keys = keys;
			Delay = delay;
			Duration = duration;
			Skill = skill;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new BodySequenceState(Points, Keys, Delay, Duration, Skill);
		}

		[Serializable]
		internal sealed class BodySequenceState : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;
			internal DFBoardCharacter Character;
			internal TutorialStep Entry;
			internal float Elapsed;
			internal int Index;
			internal int Count;
			internal float Scale;
			internal int Phase;
			internal float Timer;
			internal Vector3 Offset;
			internal float OffsetTime;
			internal Vector3 Target;
			internal float TargetTime;
			internal Vector3 Peak;
			internal float PeakTime;
			internal Vector3 Rest;
			internal Vector2[] Points;
			internal string[] Keys;
			internal float Delay;
			internal float Duration;
			internal DFRunningSkill Skill;

			public BodySequenceState(Vector2[] points, string[] keys, float delay, float duration, DFRunningSkill skill)
			{
				Points = points;
				Keys = keys;
				Delay = delay;
				Duration = duration;
				Skill = skill;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				State = Skill.NextTickId();
				Character = Skill.dfboardMaster.GetEnemyCharacter(Skill.cid);
				Entry = Skill.dfstrategy.getBoardCharacterArray()[Skill.skillId];
				Skill.bEffectShown = false;
				// bIntro is forced on, so the first show call uses the intro layout. It is turned
				// off just before the closing call.
				Skill.bIntro = true;
				Skill.OnDoDamageToTarget(Character);
				Count = Points != null ? Points.Length : 0;
				Scale = 1f;
				for (Index = 0; Index < Count; Index += 1)
				{
					// Point i's heal or damage goes at Delay + Duration·i/max(1, Count), all with
					// scale 1.
					Skill.effectAndDisplayForDamageValue_HPRecover(Points[Index], Keys, Delay + Duration * Index / Mathf.Max(1, Count), Skill.skillIndex, 1f, Scale);
				}
				Rest = Character.cachedTransform.localPosition;
				Offset = Rest;
				OffsetTime = 0f;
				// The character hops 16 units up in local y: up to Peak by Duration/2, then back
				// to Rest by Duration. Each span's denominator is at least 0.01, so a zero
				// Duration does not divide by zero.
				Peak = Rest + new Vector3(0f, 16f, 0f);
				PeakTime = Duration * 0.5f;
				Target = Rest;
				TargetTime = Duration;
				Phase = 0;
				Timer = 0f;
				Elapsed = 0f;
			move:
				if (Timer < TargetTime)
				{
					if (Timer < PeakTime)
					{
						Phase = 0;
						// For example, with Duration 1 at Timer 0.25, the blend factor is 0.25/0.5
						// = 0.5, so the character sits 8 units above Rest.
						Character.cachedTransform.localPosition = Vector3.Lerp(Offset, Peak, (Timer - OffsetTime) / Mathf.Max(0.01f, PeakTime - OffsetTime));
					}
					else
					{
						Phase = 1;
						Character.cachedTransform.localPosition = Vector3.Lerp(Peak, Target, (Timer - PeakTime) / Mathf.Max(0.01f, TargetTime - PeakTime));
					}
					// Yielding null resumes on the next frame, where Timer grows by that frame's
					// deltaTime.
					return Yield(2, null);
				}
				// After the hop, the character is snapped back to Rest exactly, bIntro is cleared,
				// and the effect is toggled a final time.
				Character.cachedTransform.localPosition = Rest;
				Skill.bIntro = false;
				Skill.OnDoDamageToTarget(Character);
				return YieldDefault(1);
			resume2:
				if (Skill.IsBeforeTickLimit(State))
				{
					// On an early exit, the character is put back at Rest so it is not left in
					// mid-hop.
					Character.cachedTransform.localPosition = Rest;
					return YieldDefault(1);
				}
				Timer += UnityEngine.Time.deltaTime;
				Elapsed = Timer;
				goto move;
			}
		}
	}

	[Serializable]
	internal sealed class PassiveSequence : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal Vector2[] Points;
		internal string[] Keys;
		internal float Delay;
		internal float Duration;
		internal DFRunningSkill Skill;

		public PassiveSequence(Vector2[] points, string[] keys, float delay, float duration, DFRunningSkill skill)
		{
			Points = points;
			Keys = keys;
			Delay = delay;
			Duration = duration;
			Skill = skill;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new PassiveSequenceState(Points, Keys, Delay, Duration, Skill);
		}

		[Serializable]
		internal sealed class PassiveSequenceState : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;
			internal DFBoardCharacter Character;
			internal float Elapsed;
			internal int Index;
			internal int Hits;
			internal int Count;
			internal float Interval;
			internal Vector2 Position;
			internal Vector2[] Points;
			internal string[] Keys;
			internal float Wait;
			internal float Duration;
			internal DFRunningSkill Skill;

			public PassiveSequenceState(Vector2[] points, string[] keys, float wait, float duration, DFRunningSkill skill)
			{
				Points = points;
				Keys = keys;
				Wait = wait;
				Duration = duration;
				Skill = skill;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				State = Skill.NextTickId();
				Character = Skill.dfboardMaster.GetEnemyCharacter(Skill.cid);
				Skill.bEffectShown = false;
				Skill.OnDoDamageToTarget(Character);
				Count = Points != null ? Points.Length : 0;
				// Interval = Duration/Count; for example, four points over 2 seconds start 0.5 s
				// apart after Wait.
				Interval = Count > 0 ? Duration / Count : 0f;
				Hits = 0;
				for (Index = 0; Index < Count; Index += 1)
				{
					Position = Points[Index];
					// Hits grows with each point, so the k-th point queues k damage instances.
					Hits += 1;
					Skill.effectAndDisplayForDamageValue_TakeItEasy(Position, Keys, Wait + Interval * Index, Skill.skillIndex, 1f, 1f, Hits);
				}
				Elapsed = Wait + Duration;
				return Yield(2, Skill.StartCoroutine(Skill.CreateStepSequence(0, Elapsed)));
			resume2:
				if (!Skill.IsBeforeTickLimit(State))
				{
					Skill.OnDoDamageToTarget(Character);
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class ComboSequence : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal Vector2[] Points;
		internal string[] Keys;
		internal float Delay;
		internal float Duration;
		internal DFRunningSkill Skill;

		public ComboSequence(Vector2[] points, string[] keys, float delay, float duration, DFRunningSkill skill)
		{
			Points = points;
			Keys = keys;
			Delay = delay;
			Duration = duration;
			Skill = skill;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ComboSequenceState(Points, Keys, Delay, Duration, Skill);
		}

		[Serializable]
		internal sealed class ComboSequenceState : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal TutorialStep Entry;
			internal int Index;
			internal TutorialStep[] Entries;
			internal string Tag;
			internal int Count;
			internal Vector2[] Points;
			internal string[] Keys;
			internal float Delay;
			internal float Duration;
			internal DFRunningSkill Skill;

			public ComboSequenceState(Vector2[] points, string[] keys, float delay, float duration, DFRunningSkill skill)
			{
				Points = points;
				Keys = keys;
				Delay = delay;
				Duration = duration;
				Skill = skill;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Count is the number of board entries whose class type matches this skill's own
				// entry, itself included. Null entries are skipped.
				Entries = Skill.dfstrategy.getBoardCharacterArray();
				Entry = Entries[Skill.skillId];
				Tag = Entry.getClassType();
				Count = 0;
				for (Index = 0; Index < Entries.Length; Index += 1)
				{
					if (Entries[Index] != null && Entries[Index].getClassType() == Tag)
					{
						Count += 1;
					}
				}
				Skill.bEffectShown = false;
				Skill.OnDoDamageToTarget(Skill.dfboardMaster.GetEnemyCharacter(Skill.cid));
				for (Index = 0; Points != null && Index < Points.Length; Index += 1)
				{
					// Every point's damage is multiplied by max(1, Count); three matching entries
					// triple each value. Point i fires at Delay + Duration·i/Points.Length.
					Skill.effectAndDisplayForDamageValue_TrueForm(Points[Index], Keys, Delay + Duration * Index / Points.Length, Skill.skillIndex, 1f, Mathf.Max(1, Count));
				}
				// Unlike the other sequences, this one takes no tick id and always toggles the
				// effect again after waiting Delay + Duration.
				return Yield(2, Skill.StartCoroutine(Skill.CreateStepSequence(0, Delay + Duration)));
			resume2:
				Skill.OnDoDamageToTarget(Skill.dfboardMaster.GetEnemyCharacter(Skill.cid));
				return YieldDefault(1);
			}
		}
	}
}
