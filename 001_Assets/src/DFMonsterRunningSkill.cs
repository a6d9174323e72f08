/*
 * Plays a monster's running skill, one of three kinds chosen from a string in the monster's level
 * config. Begin parses the skill level from that string and matches substrings to pick a kind,
 * storing its routine in runRoutine. Run starts that routine as a nested coroutine and waits for
 * it. Every routine is a hand-written state machine: MoveNext jumps on _state, takes a tick id
 * from NextTickId at start, and on each resume ends early once IsBeforeTickLimit reports true for
 * that id. SetBoard and Begin must come before Run, and Release returns the particle effect to
 * SpriteCache and clears runRoutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Core;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DFMonsterRunningSkill : JObject
{
	/// <summary>
	/// Set only by SetBoard. ClearRoutine and WaveRoutine use it without a null check, so SetBoard
	/// must be called before Run for those kinds.
	/// </summary>
	private DFBoardMaster boardMaster;

	private DFMonster monster;

	private int skillLevel;

	/// <summary>
	/// Taken from SpriteCache only by the particle kind and handed back in ReleaseParticles. It
	/// stays null for the clear and wave kinds, and TargetsRoutine ends at once when it is null.
	/// </summary>
	private GameObject effectObject;

	/// <summary>
	/// This emitter and the two below are looked up among effectObject's children by name. Any of
	/// them can be null, so every use goes through SetEmitting's null checks.
	/// </summary>
	private ParticleEmitter coreEmitter;

	private ParticleEmitter trailEmitter;

	private ParticleEmitter elementEmitter;

	/// <summary>
	/// Holds the kind's routine from Begin. It stays null when the config string is null or matches
	/// no kind, and then RunRoutine finishes without doing anything.
	/// </summary>
	private CompilerGenerated.btk runRoutine;

	public DFMonsterRunningSkill()
	{
		skillLevel = EmbeddedResourceLoader.bxn(141580);
	}

	public virtual void SetBoard(DFBoardMaster _df)
	{
		boardMaster = _df;
	}

	/// <summary>
	/// Begin must run before Run and GetStateName, because both read monster.
	/// </summary>
	public virtual void Begin(DFMonster _df)
	{
		DFMonsterRunningSkill element = this;
		monster = _df;
		LevelConfig config = monster.GetMonsterData().__n50d169ca173b4bf8b8660e31();
		// A null string leaves runRoutine untouched. That is null on a fresh object, but it keeps
		// any earlier routine if Begin runs again without Release.
		if (config.__n77adfc95029e73b173f60e55() == null)
		{
			return;
		}
		string text = config.__n77adfc95029e73b173f60e55();
		// The level is the integer parsed from the characters after the last occurrence of a
		// delimiter character in the config string.
		skillLevel = UnityBuiltins.parseInt(text.Substring(text.LastIndexOf(SecondaryResourceLoader.bxs(1288)[EmbeddedResourceLoader.bxn(141540)]) + EmbeddedResourceLoader.bxn(141544)));
		// The markers are tested in order and the first match wins, so a string holding more than
		// one marker always gets the particle kind.
		if (text.IndexOf(SecondaryResourceLoader.bxs(171505)) >= EmbeddedResourceLoader.bxn(141548))
		{
			element.InitParticleSkill();
		}
		else if (text.IndexOf(SecondaryResourceLoader.bxs(171518)) >= EmbeddedResourceLoader.bxn(141552))
		{
			element.InitClearSkill();
		}
		else if (text.IndexOf(SecondaryResourceLoader.bxs(171543)) >= EmbeddedResourceLoader.bxn(141556))
		{
			element.InitWaveSkill();
		}
	}

	/// <summary>
	/// Picks one of four effect prefabs by comparing the config's second string against three
	/// names, with a fallback for anything else. It creates the prefab under cachedTransform and
	/// sorts its children into the three emitter fields.
	/// </summary>
	private void InitParticleSkill()
	{
		LevelConfig config = monster.GetMonsterData().__n50d169ca173b4bf8b8660e31();
		string text = config.__n77adfc95029e73b173f60e55();
		string text2 = config.__ne52d9c508c502347344d8c07();
		if (text2 == SecondaryResourceLoader.bxs(11058))
		{
			effectObject = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(171566), cachedTransform);
		}
		else if (text2 == SecondaryResourceLoader.bxs(14782))
		{
			effectObject = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(171599), cachedTransform);
		}
		else if (text2 == SecondaryResourceLoader.bxs(11080))
		{
			effectObject = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(171634), cachedTransform);
		}
		else
		{
			effectObject = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(171667), cachedTransform);
		}
		// One named child becomes coreEmitter and another becomes elementEmitter. Every other
		// child is assigned to trailEmitter, so when several children match neither name, the last
		// one enumerated wins. A child with no ParticleEmitter leaves its field null.
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(effectObject.transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				// The UnityScript runtime can yield values that are not yet Transforms, so each
				// value is coerced before the cast.
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform transform2 = (Transform)current;
			if (transform2.name == SecondaryResourceLoader.bxs(171690))
			{
				UnityEngine.Component component = transform2.gameObject.GetComponent(typeof(ParticleEmitter));
				coreEmitter = (ParticleEmitter)component;
				UnityRuntimeServices.Update(enumerator, transform2);
			}
			else if (transform2.name == SecondaryResourceLoader.bxs(11058))
			{
				UnityEngine.Component component2 = transform2.gameObject.GetComponent(typeof(ParticleEmitter));
				elementEmitter = (ParticleEmitter)component2;
				UnityRuntimeServices.Update(enumerator, transform2);
			}
			else
			{
				UnityEngine.Component component3 = transform2.gameObject.GetComponent(typeof(ParticleEmitter));
				trailEmitter = (ParticleEmitter)component3;
				UnityRuntimeServices.Update(enumerator, transform2);
			}
		}
		// The effect's initial active state comes from a config flag. TargetsRoutine sets the
		// state again before moving the effect.
		effectObject.SetActive(EmbeddedResourceLoader.bxn(141560) != 0);
		runRoutine = ParticleSkillRoutine;
	}

	/// <summary>
	/// attackType is not read here. attackModifier becomes the routine's Level, which TargetRoutine
	/// later multiplies into the applied amount.
	/// </summary>
	private IEnumerator ParticleSkillRoutine(DFBoardCharacter[] targets_list, TutorialTrack attackType, int attackModifier)
	{
		return new DFMonsterRunningSkill.TargetsRoutine(targets_list, attackModifier, this).GetEnumerator();
	}

	private IEnumerator TimedEffect(int level, float castTime)
	{
		return new DFMonsterRunningSkill.TimedRoutine(level, castTime, this).GetEnumerator();
	}

	private void SetEmitting(bool on)
	{
		if (coreEmitter != null)
		{
			coreEmitter.emit = on;
		}
		if (trailEmitter != null)
		{
			trailEmitter.emit = on;
		}
		if (elementEmitter != null)
		{
			elementEmitter.emit = on;
		}
	}

	/// <summary>
	/// The emitter references are cleared first, so SetEmitting is a no-op afterwards. The bool
	/// test uses Unity's destroyed-object check, so an object that has already been destroyed is
	/// not handed back to the cache.
	/// </summary>
	private void ReleaseParticles()
	{
		coreEmitter = null;
		trailEmitter = null;
		elementEmitter = null;
		if ((bool)effectObject)
		{
			SpriteCache.pub().__n843c31b0edd6b40adaecd13c(effectObject, cachedTransform);
		}
		effectObject = null;
	}

	private void InitClearSkill()
	{
		runRoutine = ClearSkillRoutine;
	}

	private IEnumerator ClearSkillRoutine(DFBoardCharacter[] targets_list, TutorialTrack attackType, int attackModifier)
	{
		return new DFMonsterRunningSkill.ClearRoutine(attackModifier, this).GetEnumerator();
	}

	private void ReleaseClearSkill()
	{
	}

	private void InitWaveSkill()
	{
		runRoutine = WaveSkillRoutine;
	}

	private IEnumerator WaveSkillRoutine(DFBoardCharacter[] targets_list, TutorialTrack attackType, int attackModifier)
	{
		return new DFMonsterRunningSkill.WaveRoutine(targets_list, attackModifier, this).GetEnumerator();
	}

	private IEnumerator TargetEffect(int level, float castTime, DFTarget attackTarget)
	{
		return new DFMonsterRunningSkill.TargetRoutine(level, castTime, attackTarget, this).GetEnumerator();
	}

	private void ReleaseWaveSkill()
	{
	}

	/// <summary>
	/// After Release, Run finishes immediately until Begin picks a kind again.
	/// </summary>
	public virtual void Release()
	{
		DFMonsterRunningSkill element = this;
		element.ReleaseParticles();
		element.ReleaseClearSkill();
		element.ReleaseWaveSkill();
		runRoutine = null;
	}

	/// <summary>
	/// Callers must start the returned enumerator as a coroutine. It runs whichever routine Begin
	/// picked and ends when that routine ends.
	/// </summary>
	public virtual IEnumerator Run(DFBoardCharacter[] targets_list, TutorialTrack attackType, int attackModifier)
	{
		return new DFMonsterRunningSkill.RunRoutine(targets_list, attackType, attackModifier, this).GetEnumerator();
	}

	/// <summary>
	/// Tests four markers in a fixed order: the particle marker, a marker Begin never checks, the
	/// wave marker, then the clear marker. It returns the label for the first match, or an empty
	/// string when none match. monster must already be set by Begin.
	/// </summary>
	public virtual string GetStateName()
	{
		LevelConfig config = monster.GetMonsterData().__n50d169ca173b4bf8b8660e31();
		string text = config.__n77adfc95029e73b173f60e55();
		return (text.IndexOf(SecondaryResourceLoader.bxs(171505)) < EmbeddedResourceLoader.bxn(141564)) ? ((text.IndexOf(SecondaryResourceLoader.bxs(171738)) < EmbeddedResourceLoader.bxn(141568)) ? ((text.IndexOf(SecondaryResourceLoader.bxs(171543)) < EmbeddedResourceLoader.bxn(141572)) ? ((text.IndexOf(SecondaryResourceLoader.bxs(171518)) < EmbeddedResourceLoader.bxn(141576)) ? string.Empty : SecondaryResourceLoader.bxs(171839)) : SecondaryResourceLoader.bxs(171790)) : SecondaryResourceLoader.bxs(171751)) : SecondaryResourceLoader.bxs(171699);
	}

	/// <summary>
	/// The generator only stores the arguments. Each GetEnumerator call builds a fresh enumerator,
	/// so every enumeration starts the flight from the beginning.
	/// </summary>
	[Serializable]
	internal sealed class TargetsRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal DFBoardCharacter[] Targets;

		internal int Level;

		internal DFMonsterRunningSkill Owner;

		public TargetsRoutine(DFBoardCharacter[] targets, int level, DFMonsterRunningSkill owner)
		{
			Targets = targets;
			Level = level;
			Owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new TargetsRoutineEnumerator(Targets, Level, Owner);
		}

		[Serializable]
		internal sealed class TargetsRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, IEnumerator
		{
			internal int Step;

			internal int Index;

			/// <summary>
			/// Start point of the current flight. It moves to each target once the effect reaches
			/// it, so the effect hops from target to target.
			/// </summary>
			internal Vector2 Origin;

			/// <summary>
			/// Points and Indices run in parallel: Points[k] is a screen position and Indices[k] is
			/// that target's slot in Targets, so hits land on the original characters even after
			/// skipped entries.
			/// </summary>
			internal List<Vector2> Points;

			internal List<int> Indices;

			internal int Count;

			internal Vector3 Position;

			internal float Elapsed;

			internal LevelConfig Info;

			internal string Name;

			internal float Speed;

			internal float Duration;

			internal DFBoardCharacter[] Targets;

			internal int Level;

			internal DFMonsterRunningSkill Owner;

			public TargetsRoutineEnumerator(DFBoardCharacter[] targets, int level, DFMonsterRunningSkill owner)
			{
				Targets = targets;
				Level = level;
				Owner = owner;
			}

			/// <summary>
			/// State 1 means finished, 2 means resume after a one-frame wait, and 3 means resume
			/// after the timed end effect. Yield stores the next state together with the value
			/// handed to Unity.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				Step = Owner.NextTickId();
				Info = Owner.monster.GetMonsterData().GetConfig();
				Name = Info.__ne52d9c508c502347344d8c07();
				Origin = ((JObject)Owner.monster).GetScreenPosition();
				Points = new List<Vector2>();
				Indices = new List<int>();
				// Null and inactive or hidden targets are skipped, so Count can be smaller than
				// Targets.Length.
				for (int i = EmbeddedResourceLoader.bxn(141584); Targets != null && i < Targets.Length; i += EmbeddedResourceLoader.bxn(141588))
				{
					if (Targets[i] == null || !((JObject)Targets[i]).IsActiveAndVisible())
					{
						continue;
					}
					Points.Add(((JObject)Targets[i]).GetScreenPosition());
					Indices.Add(i);
				}
				Count = Points.Count;
				// With no visible target, or no effect object, the routine finishes without ever
				// yielding.
				if (Count == EmbeddedResourceLoader.bxn(141592) || Owner.effectObject == null)
				{
					return YieldDefault(1);
				}
				Owner.effectObject.SetActive(EmbeddedResourceLoader.bxn(141628) != 0);
				Owner.SetEmitting(EmbeddedResourceLoader.bxn(141632) != 0);
				Speed = EmbeddedResourceLoader.ste(141596);
				Index = EmbeddedResourceLoader.bxn(141600);
			nextTarget:
				if (Index < Count)
				{
					// Flight time is distance divided by Speed, with a lower floor. For example,
					// 300 units at a speed of 600 gives 0.5 s unless the floor is larger.
					Duration = Mathf.Max(EmbeddedResourceLoader.ste(141604), (Points[Index] - Origin).magnitude / Speed);
					Elapsed = EmbeddedResourceLoader.ste(141608);
					goto move;
				}
				// After the last target, emission stops and TimedEffect runs, and this routine
				// waits for it before finishing.
				Owner.SetEmitting(EmbeddedResourceLoader.bxn(141636) != 0);
				return Yield(3, Owner.StartCoroutine(Owner.TimedEffect(Level, EmbeddedResourceLoader.ste(141612))));
			move:
				Position = Vector2.Lerp(Origin, Points[Index], Mathf.Min(EmbeddedResourceLoader.ste(141616), Elapsed / Duration));
				// The effect object keeps its own z, so only its screen x and y follow the flight
				// path.
				Owner.effectObject.transform.position = new Vector3(Position.x, Position.y, Owner.effectObject.transform.position.z);
				if (Elapsed < Duration)
				{
					return Yield(2, null);
				}
				// On arrival, the hit effect starts for the target's original slot and then runs
				// on its own while the effect flies on to the next target.
				Owner.StartCoroutine(Owner.TargetEffect(Level, EmbeddedResourceLoader.ste(141620), Targets[Indices[Index]]));
				Origin = Points[Index];
				Index += EmbeddedResourceLoader.bxn(141624);
				goto nextTarget;
			// When IsBeforeTickLimit reports true for Step, the flight stops where it is.
			// Otherwise the frame's time is added and the position is recomputed.
			resume2:
				if (Owner.IsBeforeTickLimit(Step))
				{
					return YieldDefault(1);
				}
				Elapsed += Time.deltaTime;
				goto move;
			resume3:
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class TimedRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal int Id;

		internal float Delay;

		internal DFMonsterRunningSkill Owner;

		public TimedRoutine(int id, float delay, DFMonsterRunningSkill owner)
		{
			Id = id;
			Delay = delay;
			Owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new TimedRoutineEnumerator(Id, Delay, Owner);
		}

		/// <summary>
		/// Id starts as the level passed in, but MoveNext replaces it with a fresh tick id before
		/// waiting.
		/// </summary>
		[Serializable]
		internal sealed class TimedRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, IEnumerator
		{
			internal int Id;

			internal float Delay;

			internal DFMonsterRunningSkill Owner;

			public TimedRoutineEnumerator(int id, float delay, DFMonsterRunningSkill owner)
			{
				Id = id;
				Delay = delay;
				Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Id = Owner.NextTickId();
				// Waits Delay seconds through CreateStepSequence, then turns emission off and
				// hides the effect, unless IsBeforeTickLimit reports true for the id.
				return Yield(2, Owner.StartCoroutine(Owner.CreateStepSequence(0, Delay)));
			resume2:
				if (!Owner.IsBeforeTickLimit(Id))
				{
					Owner.SetEmitting(false);
					if (Owner.effectObject != null)
					{
						Owner.effectObject.SetActive(false);
					}
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class ClearRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal int Level;

		internal DFMonsterRunningSkill Owner;

		public ClearRoutine(int level, DFMonsterRunningSkill owner)
		{
			Level = level;
			Owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new ClearRoutineEnumerator(Level, Owner);
		}

		[Serializable]
		internal sealed class ClearRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, IEnumerator
		{
			internal int Step;

			internal int Index;

			internal LevelConfig Info;

			internal string Name;

			internal float Speed;

			internal float Duration;

			internal int Level;

			internal DFMonsterRunningSkill Owner;

			public ClearRoutineEnumerator(int level, DFMonsterRunningSkill owner)
			{
				Level = level;
				Owner = owner;
			}

			/// <summary>
			/// Hits every alive character in turn, waiting Speed seconds between hits and Duration
			/// seconds after the last, then stops the hit effects. With four alive characters, that
			/// is 4 × 0.15 = 0.6 s of hits plus a 0.5 s wait.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				Step = Owner.NextTickId();
				Info = Owner.monster.GetMonsterData().GetConfig();
				Name = Info.__ne52d9c508c502347344d8c07();
				Speed = 0.15f;
				Duration = 0.5f;
				Owner.StartCoroutine(Owner.monster.FlashRoutine());
				Index = 0;
			// GetAliveCharacters is called again on every step, so characters that die or appear
			// during the sequence change how far the loop goes.
			next:
				if (Index < Owner.boardMaster.GetAliveCharacters().Length)
				{
					DFBoardCharacter character = Owner.boardMaster.GetAliveCharacters()[Index];
					character.PlayHitEffect(Name);
					character.StopRunningSkill();
					Index += 1;
					return Yield(2, Owner.StartCoroutine(Owner.CreateStepSequence(0, Speed)));
				}
				return Yield(3, Owner.StartCoroutine(Owner.CreateStepSequence(0, Duration)));
			// If IsBeforeTickLimit reports true for Step, the loop stops and the final
			// StopHitEffect pass is skipped.
			resume2:
				if (Owner.IsBeforeTickLimit(Step))
				{
					return YieldDefault(1);
				}
				goto next;
			resume3:
				DFBoardCharacter[] characters = Owner.boardMaster.GetAliveCharacters();
				for (int i = 0; i < characters.Length; i += 1)
				{
					characters[i].StopHitEffect();
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class WaveRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal DFBoardCharacter[] Targets;

		internal int Level;

		internal DFMonsterRunningSkill Owner;

		public WaveRoutine(DFBoardCharacter[] targets, int level, DFMonsterRunningSkill owner)
		{
			Targets = targets;
			Level = level;
			Owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new WaveRoutineEnumerator(Targets, Level, Owner);
		}

		[Serializable]
		internal sealed class WaveRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, IEnumerator
		{
			internal int Step;

			internal int Index;

			internal LevelConfig Info;

			internal string Name;

			internal Vector2 Start;

			internal Vector2 End;

			internal DFProjectileController Projectile;

			internal float Speed;

			internal float Angle;

			internal float Elapsed;

			internal float Duration;

			internal float Radius;

			internal DFBoardCharacter[] Targets;

			internal int Level;

			internal DFMonsterRunningSkill Owner;

			public WaveRoutineEnumerator(DFBoardCharacter[] targets, int level, DFMonsterRunningSkill owner)
			{
				Targets = targets;
				Level = level;
				Owner = owner;
			}

			/// <summary>
			/// Launches one projectile per non-null target and gives each a TargetEffect timed to
			/// its impact. The monster shakes until the last impact, then the routine waits 0.1 s.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				Step = Owner.NextTickId();
				Info = Owner.monster.GetMonsterData().GetConfig();
				Name = Info.__ne52d9c508c502347344d8c07();
				Projectile = Owner.boardMaster.GetProjectileController();
				Start = ((JObject)Owner.monster).GetScreenPosition();
				Speed = 400f;
				Radius = 8f;
				Duration = 0f;
				for (Index = 0; Targets != null && Index < Targets.Length; Index += 1)
				{
					if (Targets[Index] == null)
					{
						continue;
					}
					End = ((JObject)Targets[Index]).GetScreenPosition();
					float travel = Mathf.Max(0.1f, (End - Start).magnitude / Speed);
					// Delay is based on the slot index, and null slots still advance Index, so
					// their time slot is left empty. For example, a target in slot 2 that is 200
					// units away starts after 0.2 s, flies for 200 / 400 = 0.5 s, and is hit at
					// 0.7 s.
					float delay = Index * 0.1f;
					Projectile.LaunchProjectile(Start, Targets[Index], delay, Name, travel);
					Owner.StartCoroutine(Owner.TargetEffect(Level, delay + travel, Targets[Index]));
					// Duration ends up as the latest impact time across all targets. It stays 0
					// when there are no targets, and then the shake is skipped.
					Duration = Mathf.Max(Duration, delay + travel);
				}
				Elapsed = 0f;
			shake:
				if (Elapsed < Duration)
				{
					// The sideways offset is a sine of Elapsed × 40 with an amplitude of Radius
					// that shrinks linearly to zero at Duration. At half of Duration, the
					// amplitude is 4.
					Angle = Elapsed * 40f;
					((JObject)Owner.monster).SetOffset(new Vector2(Mathf.Sin(Angle) * Radius * (1f - Elapsed / Duration), 0f));
					return Yield(2, null);
				}
				((JObject)Owner.monster).SetOffset(Vector2.zero);
				return Yield(3, Owner.StartCoroutine(Owner.CreateStepSequence(0, 0.1f)));
			// An aborted shake still resets the offset to zero, so the monster is never left
			// displaced.
			resume2:
				if (Owner.IsBeforeTickLimit(Step))
				{
					((JObject)Owner.monster).SetOffset(Vector2.zero);
					return YieldDefault(1);
				}
				Elapsed += Time.deltaTime;
				goto shake;
			resume3:
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class TargetRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal int Id;

		internal float Delay;

		internal DFTarget Target;

		internal DFMonsterRunningSkill Owner;

		public TargetRoutine(int id, float delay, DFTarget target, DFMonsterRunningSkill owner)
		{
			Id = id;
			Delay = delay;
			Target = target;
			Owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new TargetRoutineEnumerator(Id, Delay, Target, Owner);
		}

		[Serializable]
		internal sealed class TargetRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, IEnumerator
		{
			internal LevelConfig Info;

			internal string Name;

			internal int[] Order;

			internal Dictionary<string, int> Counts;

			internal int Id;

			internal float Delay;

			internal DFTarget Target;

			internal DFMonsterRunningSkill Owner;

			public TargetRoutineEnumerator(int id, float delay, DFTarget target, DFMonsterRunningSkill owner)
			{
				Id = id;
				Delay = delay;
				Target = target;
				Owner = owner;
			}

			/// <summary>
			/// Waits Delay seconds, then applies an amount to the target. When Delay is not
			/// positive it skips the wait and goes straight to the check at resume2.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				if (Delay > 0f)
				{
					return Yield(2, Owner.StartCoroutine(Owner.CreateStepSequence(0, Delay)));
				}
			resume2:
				if (Target == null || Target.IsReady())
				{
					return YieldDefault(1);
				}
				Info = Owner.monster.GetMonsterData().GetConfig();
				Name = Info.__ne52d9c508c502347344d8c07();
				Order = new int[1];
				// The amount is GetFirstValue times the level, with both the level and the result
				// at least 1. For example, 2.5 × 3 gives 7, and a level of 0 counts as 1.
				Order[0] = Mathf.Max(1, (int)(Info.GetFirstValue() * Mathf.Max(1, Id)));
				Counts = null;
				// The per-name count is built only when the config has a name. Otherwise Apply
				// receives null for it.
				if (Name != null)
				{
					Counts = new Dictionary<string, int>();
					Counts[Name] = Order[0];
				}
				Target.Apply(Order, false, Name, Counts);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class RunRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal DFBoardCharacter[] Targets;

		internal TutorialTrack Context;

		internal int Level;

		internal DFMonsterRunningSkill Owner;

		public RunRoutine(DFBoardCharacter[] targets, TutorialTrack context, int level, DFMonsterRunningSkill owner)
		{
			Targets = targets;
			Context = context;
			Level = level;
			Owner = owner;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new RunRoutineEnumerator(Targets, Context, Level, Owner);
		}

		[Serializable]
		internal sealed class RunRoutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, IEnumerator
		{
			internal DFBoardCharacter[] Targets;

			internal TutorialTrack Context;

			internal int Level;

			internal DFMonsterRunningSkill Owner;

			public RunRoutineEnumerator(DFBoardCharacter[] targets, TutorialTrack context, int level, DFMonsterRunningSkill owner)
			{
				Targets = targets;
				Context = context;
				Level = level;
				Owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// With no kind chosen by Begin, the routine ends on its first MoveNext.
				if (Owner.runRoutine == null)
				{
					return YieldDefault(1);
				}
				return Yield(2, Owner.StartCoroutine(Owner.runRoutine(Targets, Context, Level)));
			resume2:
				return YieldDefault(1);
			}
		}
	}
}
