/*
 * Holds the board, marker and motion state behind the attack sequences. Each Run method wraps a
 * new routine and returns its enumerator for the caller to start as a coroutine. SetBoard must
 * come before Setup, because Setup reads the board's overlay for the damage text; Setup also
 * acquires the marker and hit effect objects that ReleaseMarkers later returns. SetReady sets the
 * flag the routines read as IsPerfect. OnTick animates the spin sprite and the jumping characters
 * from the trajectories the rounds set, and clears each trajectory when it finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core;
using UnityEngine;

[Serializable]
public partial class DFPerfectController : JObject
{
	/// <summary>
	/// Pairs a character index with a difference value; CompareCharDiff orders these pairs.
	/// </summary>
	[Serializable]
	private sealed class CharDiff
	{
		public int index_;

		public float diff_;

		public float duration_;

		public CharDiff(int index, float diff)
		{
			index_ = index;
			diff_ = diff;
		}
	}

	private DFBoardMaster boardMaster;

	/// <summary>
	/// Marker objects from SpriteCache: Setup fills this array and ReleaseMarkers returns them and
	/// nulls it. ShowMarker and HideMarker need it to be non-null.
	/// </summary>
	private UnityEngine.GameObject[] markers;

	private UnityEngine.GameObject[] hitEffects;

	private bool isActive;

	private bool jumpFinished;

	private float spinElapsed;

	private float spinDuration;

	private float jumpDuration;

	private DFBoardCharacter[] jumpingCharacters;

	private DFTarget currentTarget;

	private JAnimatedSprite spinSprite;

	private TrajectoryCalculator spinTrajectory;

	private TrajectoryCalculator jumpTrajectory;

	/// <summary>
	/// Perfect flag: set by SetReady, read by each round routine at its start, and cleared by Setup
	/// and RunCleanup.
	/// </summary>
	private bool isReady;

	private bool rotationStarted;

	private JObject damageText;

	private JDynamicText damageLabel;

	public override void OnInitialize()
	{
	}

	public virtual void SetBoard(DFBoardMaster board)
	{
		boardMaster = board;
	}

	public virtual void SetReady(bool ready)
	{
		isReady = ready;
	}

	/// <summary>
	/// The cache lookups run only while the arrays are null, so repeated calls keep the same
	/// objects; after ReleaseMarkers, the next call acquires new ones.
	/// </summary>
	public virtual void Setup()
	{
		if (markers == null)
		{
			markers = new UnityEngine.GameObject[1];
			for (int i = 0; i < markers.Length; i++)
			{
				markers[i] = SpriteCache.GetInstance().Acquire("none", cachedTransform);
				markers[i].SetActive(value: false);
			}
		}

		if (hitEffects == null)
		{
			hitEffects = new UnityEngine.GameObject[1];
			for (int j = 0; j < hitEffects.Length; j++)
			{
				hitEffects[j] = SpriteCache.GetInstance().Acquire("root_Top_Middle", cachedTransform);
				hitEffects[j].SetActive(value: false);
			}
		}

		// Leftover trajectories are dropped here, so OnTick moves nothing until a round sets a
		// trajectory again.
		SetForcedUpdate(false);
		jumpTrajectory = null;
		spinTrajectory = null;
		spinSprite = null;
		currentTarget = null;
		damageText = boardMaster.GetOverlay().FindChild("textParticleDamage");
		damageLabel = (JDynamicText)(object)damageText.FindChild("labelParticleDamage");
		damageText.ClearEffects();
		damageText.SetVisible(false);
		isReady = false;
	}

	public virtual IEnumerator RunPerfectRound(DFTarget target)
	{
		return new PerfectRoundRoutine(target, this).GetEnumerator();
	}

	private IEnumerator MoveCharacter(DFBoardCharacter character, DFTarget target, float duration, UnityEngine.Vector2 destination)
	{
		return new MoveCharacterRoutine(character, target, duration, destination, this).GetEnumerator();
	}

	public virtual IEnumerator RunDefaultRound(DFTarget target)
	{
		return new DefaultRoundRoutine(target, this).GetEnumerator();
	}

	/// <summary>
	/// The rotationStarted check stops a second request from starting another rotation while one
	/// runs. The boxed argument must hold a float, which becomes the speed in degrees per second.
	/// </summary>
	private void RequestRotation(object delay)
	{
		if (rotationStarted)
		{
			return;
		}
		rotationStarted = true;
		StartCoroutine_Auto(Rotate(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(delay)));
	}

	private IEnumerator Rotate(float speed)
	{
		return new RotateRoutine2(speed, this).GetEnumerator();
	}

	public virtual IEnumerator RunTargets(DFTarget[] targets)
	{
		return new TargetsRoutine(targets, this).GetEnumerator();
	}

	public virtual IEnumerator RunSingleTarget(DFTarget target)
	{
		return new SingleTargetRoutine(target, this).GetEnumerator();
	}

	private IEnumerator RunSkillRound(DFTarget target, int power, bool isPerfect, int amount, bool isFinal, Dictionary<string, int> counters)
	{
		return new SkillRoundRoutine(target, power, isPerfect, amount, isFinal, counters, this).GetEnumerator();
	}

	public virtual IEnumerator RunAllTargets(DFTarget[] targets)
	{
		return new AllTargetsRoutine(targets, this).GetEnumerator();
	}

	private IEnumerator RunIndexedRound(int slot, bool isPerfect, DFTarget[] targets, int amount, List<bool> flags, Dictionary<string, int> counters)
	{
		return new IndexedRoundRoutine(slot, isPerfect, targets, amount, flags, counters, this).GetEnumerator();
	}

	public virtual IEnumerator RunHit(DFTarget target)
	{
		return new HitRoutine(target, this).GetEnumerator();
	}

	private IEnumerator Highlight(int slot, DFTarget target)
	{
		return new HighlightRoutine(slot, target, this).GetEnumerator();
	}

	public virtual IEnumerator RunCleanup(DFTarget[] targets)
	{
		return new CleanupRoutine(targets, this).GetEnumerator();
	}

	public override void OnTick(float deltaTime)
	{
		if (spinTrajectory != null)
		{
			// Four turns per spin duration: with spinDuration 1, 0.25 seconds gives 360 degrees.
			// The angle uses spinElapsed from before this frame's increment.
			float num = 360f * (spinElapsed / (spinDuration / 2f)) * 2f;
			spinSprite.cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis(num, new UnityEngine.Vector3(0f, 0f, 1f));
			spinTrajectory.Advance(deltaTime);
			spinSprite.SetOffset(new UnityEngine.Vector2(0f, spinTrajectory.GetValue()));
			if (spinTrajectory.IsFinished())
			{
				spinTrajectory = null;
				spinSprite.SetOffset(new UnityEngine.Vector2(0f, 0f));
				spinSprite.cachedTransform.localRotation = UnityEngine.Quaternion.identity;
			}
			spinElapsed += deltaTime;
		}
		if (jumpTrajectory != null)
		{
			jumpTrajectory.Advance(deltaTime);
			DFBoardCharacter[] array = jumpingCharacters;
			for (int i = 0; i < array.Length; i++)
			{
				// Characters sit 10 units above the trajectory value while the jump runs.
				array[i].SetBodyOffsetY(jumpTrajectory.GetValue() + 10f);
			}
			// Finishing the jump sets jumpFinished, which ends the perfect round's wait.
			if (jumpTrajectory.IsFinished())
			{
				jumpTrajectory = null;
				jumpFinished = true;
			}
		}
		if (spinTrajectory == null && jumpTrajectory == null)
		{
			SetForcedUpdate(true);
		}
	}

	public virtual void ReleaseMarkers()
	{
		if (markers != null)
		{
			for (int i = 0; i < markers.Length; i++)
			{
				SpriteCache.GetInstance().Release(markers[i], cachedTransform);
			}
			markers = null;
		}
		if (hitEffects != null)
		{
			for (int j = 0; j < hitEffects.Length; j++)
			{
				SpriteCache.GetInstance().Release(hitEffects[j], cachedTransform);
			}
			hitEffects = null;
		}
	}

	internal void ShowMarker()
	{
		markers[0].SetActive(value: true);
	}

	internal void HideMarker()
	{
		markers[0].SetActive(value: false);
	}

	/// <summary>
	/// Orders larger diff_ first: 0.5 against 0.2 returns -1, the reverse returns 1, and equal or
	/// NaN values return 0.
	/// </summary>
	private int CompareCharDiff(CharDiff left, CharDiff right)
	{
		if (!(left.diff_ < right.diff_))
		{
			if (!(left.diff_ > right.diff_))
			{
				return 0;
			}
			return -1;
		}
		return 1;
	}
}
