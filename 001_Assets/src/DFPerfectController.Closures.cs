/*
 * Nested state objects and callback classes drive a skill's hit animation. StartSpin fades and
 * shakes the characters around the shared Center, replaces jumpTrajectory with a new bouncing
 * trajectory, and registers FinishRound as its completion callback. FinishRound plays the hit
 * animation, applies State.Amount to State.Target, then clears that callback. The damage and swap
 * classes each apply a hit to their targets and offset boardMaster, while RotationClosure passes
 * the stored delay on to RequestRotation. Closures built from the same RoundState or DamageState
 * see the same object, so a value written through one is visible to the others.
 */
using System;
using System.Collections.Generic;
using Core;

public partial class DFPerfectController : JObject
{
	/// <summary>
	/// Holds the characters, target and amounts that SpinClosure passes on to RoundFinishClosure;
	/// FinishRound expects Characters and Target to be set.
	/// </summary>
	[Serializable]
	internal sealed class RoundState
	{
		internal UnityEngine.Vector2 Center;

		internal DFBoardCharacter[] Characters;

		internal bool IsEnabled;

		internal int Amount;

		internal Dictionary<string, int> Counters;

		internal DFTarget Target;

		public RoundState()
		{
		}
	}

	[Serializable]
	internal sealed class DelayState
	{
		internal float Delay;

		public DelayState()
		{
		}
	}

	[Serializable]
	internal sealed class DamageState
	{
		internal int BaseValue;

		internal Dictionary<string, int> Counts;

		internal Dictionary<string, int> AltCounts;

		internal int Damage;

		internal DFTarget Target;

		public DamageState()
		{
		}
	}

	/// <summary>
	/// Inputs for SwapCharacters: Flags is read by target index and must have at least as many
	/// entries as Targets, and Index must be valid for Characters.
	/// </summary>
	[Serializable]
	internal sealed class SwapState
	{
		internal DFBoardCharacter[] Characters;

		internal UnityEngine.GameObject Marker;

		internal int Index;

		internal bool IsHeavy;

		internal DFTarget[] Targets;

		internal int Power;

		internal List<bool> Flags;

		internal Dictionary<string, int> Counters;

		public SwapState()
		{
		}
	}

	[Serializable]
	internal sealed class TimeState
	{
		internal float Time;

		public TimeState()
		{
		}
	}

	[Serializable]
	internal sealed class RoundFinishClosure
	{
		internal TimeState Timing;

		internal RoundState State;

		internal DFPerfectController Controller;

		public RoundFinishClosure(TimeState timing, RoundState state, DFPerfectController controller)
		{
			Timing = timing;
			State = state;
			Controller = controller;
		}

		public void FinishRound(int index)
		{
			// Mirrors the spacing used in StartSpin: with three characters, i minus 1 gives x
			// offsets of +15, 0 and -15, and every y is lowered by 20.
			for (int i = 0; i < State.Characters.Length; i++)
			{
				State.Characters[i].SetAnimationSpeed((float)EmbeddedResourceLoader.GetInt(175772));
				State.Characters[i].PlayDirectionalAnimation("total_hit_hp");
				State.Characters[i].ClearEffects();
				// The shake lasts a quarter of the jump; a jump of 2 seconds gives 0.5 seconds.
				State.Characters[i].AddEffect(new ShakeTween(new UnityEngine.Vector4(0f, (float)EmbeddedResourceLoader.GetInt(175780), State.Center.x - 15f * (float)(i - 1), State.Center.y - 20f), Timing.Time / 4f));
			}
			State.Target.Apply(new int[1] { State.Amount }, State.IsEnabled, "skill_01", State.Counters, EmbeddedResourceLoader.GetInt(175812) != 0, SecondaryResourceLoader.GetString(8795));
			Controller.boardMaster.AddEffect(new OffsetTween(1, 1f));
			// Clears the callback that invoked this method, so the finished trajectory holds no
			// reference to this round.
			Controller.jumpTrajectory.SetOnComplete(null);
		}
	}

	[Serializable]
	internal sealed class SpinClosure
	{
		internal DFPerfectController Controller;

		internal RoundState State;

		public SpinClosure(DFPerfectController controller, RoundState state)
		{
			Controller = controller;
			State = state;
		}

		public void StartSpin(int index)
		{
			TimeState timing = new TimeState();
			for (int i = 0; i < State.Characters.Length; i++)
			{
				State.Characters[i].ClearEffects();
				State.Characters[i].SetAlpha(0f);
				// With three characters the x positions become Center.x minus 15, Center.x and
				// Center.x plus 15; each shake lasts half of jumpDuration.
				State.Characters[i].AddEffect(new ShakeTween(new UnityEngine.Vector4((float)EmbeddedResourceLoader.GetInt(175832), (float)EmbeddedResourceLoader.GetInt(175836), State.Center.x + 15f * (float)(i - 1), State.Center.y), Controller.jumpDuration / 2f));
			}
			// Clears the spin callback before the jump trajectory takes over.
			Controller.spinTrajectory.SetOnComplete(null);
			Controller.jumpTrajectory = new TrajectoryCalculator(Controller.jumpDuration, -1f);
			Controller.jumpTrajectory.SetBounceCount(4);
			Controller.jumpTrajectory.SetGravity(550f);
			Controller.jumpTrajectory.SetBounceHeight(15f);
			// The duration is read after the bounce settings are applied; FinishRound then uses it
			// to time its shakes.
			timing.Time = Controller.jumpTrajectory.GetDuration();
			Controller.jumpTrajectory.SetOnComplete(new CompilerGenerated.Callback(new RoundFinishClosure(timing, State, Controller).FinishRound));
		}
	}

	[Serializable]
	internal sealed class RotationClosure
	{
		internal DFPerfectController Controller;

		internal DelayState Delay;

		public RotationClosure(DFPerfectController controller, DelayState delay)
		{
			Controller = controller;
			Delay = delay;
		}

		/// <summary>
		/// Reads Delay when the callback runs, not when the closure is built, so later changes to
		/// the shared DelayState take effect.
		/// </summary>
		public void ResumeRotation()
		{
			Controller.RequestRotation(Delay.Delay);
		}
	}

	[Serializable]
	internal sealed class DamageNormalClosure
	{
		internal DamageState State;

		internal DFPerfectController Controller;

		public DamageNormalClosure(DamageState state, DFPerfectController controller)
		{
			State = state;
			Controller = controller;
		}

		public void ApplyNormalDamage()
		{
			// The result is truncated toward zero: a BaseValue of 25 gives 20, and the value is
			// stored back into the shared DamageState.
			State.Damage = (int)((float)State.BaseValue * 0.8f);
			State.Target.Play("skill_10", new int[1] { State.Damage }, State.Counts, EmbeddedResourceLoader.GetInt(175884) != 0, EmbeddedResourceLoader.GetInt(175888) != 0);
			Controller.boardMaster.AddEffect(new OffsetTween(1, 1f));
		}
	}

	[Serializable]
	internal sealed class DamageAltClosure
	{
		internal DamageState State;

		internal DFPerfectController Controller;

		public DamageAltClosure(DamageState state, DFPerfectController controller)
		{
			State = state;
			Controller = controller;
		}

		public void ApplyAltDamage()
		{
			// Truncated as well: a BaseValue of 25 gives 37, since 37.5 is cut to 37.
			State.Damage = (int)((float)State.BaseValue * 1.5f);
			State.Target.Play("skill_10", new int[1] { State.Damage }, State.AltCounts, EmbeddedResourceLoader.GetInt(175912) != 0, EmbeddedResourceLoader.GetInt(175916) != 0);
			Controller.boardMaster.AddEffect(new OffsetTween(1, 1f));
		}
	}

	[Serializable]
	internal sealed class SwapClosure
	{
		internal float Speed;

		internal SwapState State;

		internal DFPerfectController Controller;

		internal UnityEngine.Vector3 Offset;

		public SwapClosure(float speed, SwapState state, DFPerfectController controller, UnityEngine.Vector3 offset)
		{
			Speed = speed;
			State = state;
			Controller = controller;
			Offset = offset;
		}

		public void SwapCharacters()
		{
			Controller.boardMaster.ClearEffects();
			if (Controller.hitEffects != null)
			{
				// The modulo wraps Index over the hit effect pool: Index 5 with three effects
				// selects entry 2.
				State.Marker = Controller.hitEffects[State.Index % Controller.hitEffects.Length];
				State.Marker.transform.localPosition = State.Characters[State.Index].cachedTransform.localPosition;
				// Overwrites the speed given to the constructor; the marker keeps its x and y and
				// takes 300 as its depth.
				Speed = 300f;
				Offset = State.Marker.transform.localPosition;
				Offset.z = Speed;
				State.Marker.transform.localPosition = Offset;
				State.Marker.SetActive(value: true);
				State.Marker.SetActive(value: true);
			}
			DFAudioPlayer.GetInstance().ResetSfxCooldown("sfx_hit_1");
			DFAudioPlayer.GetInstance().PlaySfx("sfx_hit_1");
			for (int i = 0; i < State.Targets.Length; i++)
			{
				// Targets that report IsReady receive no hit.
				if (State.Targets[i].IsReady())
				{
					continue;
				}
				float num = 10f;
				if (State.Flags[i])
				{
					num *= GameConfig.GetInstance().GetCriticalRate();
				}
				// Critical hits scale the base of 10 by the configured rate: with Power 4 and a
				// rate of 1.5 this gives 60, and 40 without a critical hit.
				int num2 = (int)(num * (float)State.Power);
				if (State.IsHeavy)
				{
					JAnimatedSprite jAnimatedSprite = State.Targets[i].GetSprite();
					jAnimatedSprite.AddEffect(new FrameTween(2, 48f));
					jAnimatedSprite.AddEffect(new PathTween(0f, 0f, 1f));
					// A heavy hit passes the raw Power rather than the scaled value computed
					// above.
					State.Targets[i].Apply(new int[1] { State.Power }, State.Flags[i], "skill_10", State.Counters, true, SecondaryResourceLoader.GetString(8795));
				}
				else
				{
					State.Targets[i].Play("skill_10", new int[1] { num2 }, State.Counters, EmbeddedResourceLoader.GetInt(175988) != 0, EmbeddedResourceLoader.GetInt(175992) != 0);
				}
			}
			if (State.IsHeavy)
			{
				DelayedTextQueue.GetInstance().Enqueue(14f, "story_9_22", false);
			}
			// Only the character at Index is stopped and set back to normal time scale.
			State.Characters[State.Index].StopCycling();
			State.Characters[State.Index].SetTimeScale(1f);
			Controller.boardMaster.AddEffect(new OffsetTween(1, 1f));
		}
	}
}
