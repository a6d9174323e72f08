/*
 * Keeps two fixed pools of child sprites, plain projectile sprites and animated sprites, each with
 * a parallel in-use flag array. LaunchAtTarget and LaunchProjectile capture their arguments in
 * small state objects and schedule a runner through a timed callback, so the shot only starts
 * after the delay. When it runs, the runner claims the first free slot in its pool, sets up
 * position, depth, clip and tweens, and hands the slot to a releaser that the final tween's
 * callback calls to clear the flag. If the pool is full, or if the target's IsReady returns true
 * when the delay ends, the shot is dropped without notice. UpdateProjectiles and ResetProjectiles
 * put the pools back into a known state.
 */
using Boo.Lang;
using Core;
using System;
using UnityEngine;

[Serializable]
public class DFProjectileController : JObject
{
	private DFBoardMaster boardMaster;

	/// <summary>
	/// Projectile sprite pool; projectileInUse holds one flag per entry at the same index.
	/// </summary>
	private JSprite[] projectiles;

	private bool[] projectileInUse;

	/// <summary>
	/// Animated sprite pool, indexed in parallel with animationInUse.
	/// </summary>
	private JAnimatedSprite[] animations;

	private bool[] animationInUse;

	public DFProjectileController()
	{
	}

	public override void OnInitialize()
	{
		// Both pool arrays and their flag arrays are sized from separately loaded counts, so the
		// two sizes of each pair must agree for the shared indexing to stay in range.
		this.projectiles = new JSprite[EmbeddedResourceLoader.bxn(179124)];
		this.projectileInUse = new bool[EmbeddedResourceLoader.bxn(179128)];
		int num = EmbeddedResourceLoader.bxn(179132);
		while (num < this.projectiles.Length)
		{
			// Children are found by a name prefix with the index appended, so the scene needs one
			// child per index.
			this.projectiles[num] = (JSprite)this.FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(200501), num));
			this.projectileInUse[num] = (EmbeddedResourceLoader.bxn(179136) != 0);
			num += EmbeddedResourceLoader.bxn(179140);
		}
		this.animations = new JAnimatedSprite[EmbeddedResourceLoader.bxn(179144)];
		this.animationInUse = new bool[EmbeddedResourceLoader.bxn(179148)];
		num = EmbeddedResourceLoader.bxn(179152);
		// This loop is bounded by the flag array's length, and it fills the sprite array at the
		// same indices.
		while (num < this.animationInUse.Length)
		{
			this.animations[num] = (JAnimatedSprite)this.FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(13283), num));
			this.animationInUse[num] = (EmbeddedResourceLoader.bxn(179156) != 0);
			num += EmbeddedResourceLoader.bxn(179160);
		}
	}

	/// <summary>
	/// Resets every pooled sprite: clears its effects and sets its visibility, image or clip, scale
	/// and in-use flag, whatever was still running on it.
	/// </summary>
	public virtual void UpdateProjectiles()
	{
		int num = EmbeddedResourceLoader.bxn(179164);
		while (num < this.projectiles.Length)
		{
			this.projectiles[num].ClearEffects();
			this.projectiles[num].SetVisible((EmbeddedResourceLoader.bxn(179168) != 0));
			this.projectiles[num].SetSprite5(SecondaryResourceLoader.bxs(200510));
			this.projectiles[num].SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(179172), (float)EmbeddedResourceLoader.bxn(179176), (float)EmbeddedResourceLoader.bxn(179180)));
			this.projectileInUse[num] = (EmbeddedResourceLoader.bxn(179184) != 0);
			num += EmbeddedResourceLoader.bxn(179188);
		}
		num = EmbeddedResourceLoader.bxn(179192);
		while (num < this.animations.Length)
		{
			this.animations[num].ClearEffects();
			this.animations[num].SetVisible((EmbeddedResourceLoader.bxn(179196) != 0));
			this.animations[num].PlayClip(SecondaryResourceLoader.bxs(8313), SpriteCache.pub().__n2f0fd1e89b8de1d57292742e(), (EmbeddedResourceLoader.bxn(179200) != 0));
			this.animationInUse[num] = (EmbeddedResourceLoader.bxn(179204) != 0);
			num += EmbeddedResourceLoader.bxn(179208);
		}
	}

	public virtual void SetBoardMaster(DFBoardMaster master_)
	{
		this.boardMaster = master_;
	}

	/// <summary>
	/// Only the projectile flags are rewritten here; the animation flags and all sprite state are
	/// left unchanged.
	/// </summary>
	public virtual void ResetProjectiles()
	{
		for (int i = EmbeddedResourceLoader.bxn(179212); i < this.projectiles.Length; i += EmbeddedResourceLoader.bxn(179220))
		{
			this.projectileInUse[i] = (EmbeddedResourceLoader.bxn(179216) != 0);
		}
	}

	/// <summary>
	/// The delay is handled by the timed callback routine, so target, duration and the slot search
	/// are all read when RunTargetedShot fires, not at call time.
	/// </summary>
	public virtual void LaunchAtTarget(DFTarget target, float delay, float duration)
	{
		float depth = 0f;
		Vector3 position = new Vector3();
		DFProjectileController.TargetLaunchState state = new DFProjectileController.TargetLaunchState();
		state.target = target;
		state.duration = duration;
		Coroutine coroutine = base.StartCoroutine_Auto(this.CreateTimedCallbackRoutine(delay, (ICallable)new CompilerGenerated.VoidCallback(new DFProjectileController.TargetedShotRunner(position, this, state, depth).RunTargetedShot)));
	}

	/// <summary>
	/// The return value is a fixed loaded number and does not depend on the arguments or on whether
	/// a slot is free.
	/// </summary>
	public virtual float LaunchProjectile(Vector2 origin, DFTarget target, float delay, string kind, float travelTime)
	{
		int height = 0;
		Vector3 position = new Vector3();
		DFProjectileController.ShotData shot = new DFProjectileController.ShotData();
		shot.origin = origin;
		shot.target = target;
		shot.kind = kind;
		shot.time = travelTime;
		base.StartCoroutine_Auto(this.CreateTimedCallbackRoutine(delay, (ICallable)new CompilerGenerated.VoidCallback(new DFProjectileController.AnimatedShotRunner(shot, height, this, position).RunAnimatedShot)));
		return (float)EmbeddedResourceLoader.bxn(179224);
	}

	[Serializable]
	internal sealed class TargetLaunchState
	{
		internal DFTarget target;

		internal float duration;

		public TargetLaunchState()
		{
		}
	}

	[Serializable]
	internal sealed class ShotData
	{
		internal Vector2 origin;

		internal DFTarget target;

		internal string kind;

		internal float time;

		public ShotData()
		{
		}
	}

	[Serializable]
	internal sealed class ProjectileSlot
	{
		internal JSprite sprite;

		internal int index;

		public ProjectileSlot()
		{
		}
	}

	[Serializable]
	internal sealed class AnimationSlot
	{
		internal int index;

		public AnimationSlot()
		{
		}
	}

	[Serializable]
	internal sealed class ProjectileSlotReleaser
	{
		internal DFProjectileController controller;

		internal DFProjectileController.ProjectileSlot slot;

		public ProjectileSlotReleaser(DFProjectileController controller, DFProjectileController.ProjectileSlot slot)
		{
			this.controller = controller;
			this.slot = slot;
		}

		/// <summary>
		/// Writes the loaded flag value into this slot's entry and returns the same value as the
		/// callback's result.
		/// </summary>
		public bool ReleaseSlot()
		{
			bool[] inUse = this.controller.projectileInUse;
			int num = EmbeddedResourceLoader.bxn(179228);
			bool flag = num != 0;
			inUse[this.slot.index] = num != 0;
			return flag;
		}
	}

	[Serializable]
	internal sealed class ProjectileArrivalHandler
	{
		internal DFProjectileController.TargetLaunchState targetState;

		internal DFProjectileController controller;

		internal DFProjectileController.ProjectileSlot slot;

		public ProjectileArrivalHandler(DFProjectileController.TargetLaunchState targetState, DFProjectileController controller, DFProjectileController.ProjectileSlot slot)
		{
			this.targetState = targetState;
			this.controller = controller;
			this.slot = slot;
		}

		/// <summary>
		/// Runs when the move tween finishes: a scale tween lasting the launch duration plays on
		/// the same sprite, and its callback frees the slot.
		/// </summary>
		public void HandleArrival()
		{
			this.slot.sprite.AddEffectWithDurationAndCallback(new ScaleTween(EmbeddedResourceLoader.bxn(179232), EmbeddedResourceLoader.bxn(179236), EmbeddedResourceLoader.ste(179240)), this.targetState.duration, (EmbeddedResourceLoader.bxn(179244) != 0), (ICallable)new CompilerGenerated.CallableWrapper(new DFProjectileController.ProjectileSlotReleaser(this.controller, this.slot).ReleaseSlot));
		}
	}

	[Serializable]
	internal sealed class TargetedShotRunner
	{
		internal Vector3 position;

		internal DFProjectileController controller;

		internal DFProjectileController.TargetLaunchState targetState;

		internal float depth;

		public TargetedShotRunner(Vector3 position, DFProjectileController controller, DFProjectileController.TargetLaunchState targetState, float depth)
		{
			this.position = position;
			this.controller = controller;
			this.targetState = targetState;
			this.depth = depth;
		}

		/// <summary>
		/// A target whose IsReady returns true makes the shot return before any slot is claimed, so
		/// no slot is held for it.
		/// </summary>
		public void RunTargetedShot()
		{
			int num;
			Vector2 screenPosition;
			DFProjectileController.ProjectileSlot slot = new DFProjectileController.ProjectileSlot();
			if (this.targetState.target.IsReady())
			{
				return;
			}
			slot.sprite = null;
			slot.index = EmbeddedResourceLoader.bxn(179248);
			// First-fit linear scan: the lowest free index is claimed and flagged at once, so a
			// later runner in the same frame cannot take it.
			for (num = EmbeddedResourceLoader.bxn(179252); num < this.controller.projectiles.Length; num += EmbeddedResourceLoader.bxn(179260))
			{
				if (this.controller.projectileInUse[num])
				{
					continue;
				}
				slot.sprite = this.controller.projectiles[num];
				slot.index = num;
				this.controller.projectileInUse[num] = (EmbeddedResourceLoader.bxn(179256) != 0);
				break;
			}
			// With every slot busy the shot is dropped; nothing is queued or retried.
			if (slot.sprite == null)
			{
				return;
			}
			screenPosition = this.targetState.target.GetScreenPosition();
			slot.sprite.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(179264), (float)EmbeddedResourceLoader.bxn(179268), screenPosition.x, screenPosition.y + (float)EmbeddedResourceLoader.bxn(179272)));
			// A pooled sprite may still have effects, alpha or rotation left from its last use, so
			// all of them are reset before the new tweens are added.
			slot.sprite.ClearEffects();
			slot.sprite.SetAlpha((float)EmbeddedResourceLoader.bxn(179276));
			slot.sprite.SetVisible((EmbeddedResourceLoader.bxn(179280) != 0));
			// Depth is taken from the target's local z less a fixed amount, so the sprite's
			// layering follows the target's current depth.
			this.depth = this.targetState.target.cachedTransform.localPosition.z - EmbeddedResourceLoader.ste(179284);
			this.position = slot.sprite.cachedTransform.localPosition;
			this.position.z = this.depth;
			slot.sprite.cachedTransform.localPosition = this.position;
			slot.sprite.cachedTransform.localRotation = Quaternion.identity;
			slot.sprite.AddEffect(new FrameTween(EmbeddedResourceLoader.bxn(179288), EmbeddedResourceLoader.bxn(179292)));
			// The move tween's completion callback starts the arrival handler, so the scale-out
			// and the release of the slot only happen after the move ends.
			slot.sprite.AddEffectWithDurationAndCallback(new TimedMoveTween(EmbeddedResourceLoader.ste(179296), EmbeddedResourceLoader.ste(179300), EmbeddedResourceLoader.ste(179304), (float)EmbeddedResourceLoader.bxn(179308), (EmbeddedResourceLoader.bxn(179312) != 0)), (float)EmbeddedResourceLoader.bxn(179316), (EmbeddedResourceLoader.bxn(179320) != 0), (ICallable)new CompilerGenerated.VoidCallback(new DFProjectileController.ProjectileArrivalHandler(this.targetState, this.controller, slot).HandleArrival));
		}
	}

	[Serializable]
	internal sealed class AnimationSlotReleaser
	{
		internal DFProjectileController.AnimationSlot slot;

		internal DFProjectileController controller;

		public AnimationSlotReleaser(DFProjectileController.AnimationSlot slot, DFProjectileController controller)
		{
			this.slot = slot;
			this.controller = controller;
		}

		public bool ReleaseAnimSlot()
		{
			bool[] inUse = this.controller.animationInUse;
			int num = EmbeddedResourceLoader.bxn(179324);
			bool flag = num != 0;
			inUse[this.slot.index] = num != 0;
			return flag;
		}
	}

	[Serializable]
	internal sealed class AnimatedShotRunner
	{
		internal DFProjectileController.ShotData shot;

		internal int height;

		internal DFProjectileController controller;

		internal Vector3 position;

		public AnimatedShotRunner(DFProjectileController.ShotData shot, int height, DFProjectileController controller, Vector3 position)
		{
			this.shot = shot;
			this.height = height;
			this.controller = controller;
			this.position = position;
		}

		/// <summary>
		/// Same claim-and-drop flow as the targeted shot, but on the animated pool, with a flight
		/// from an origin to the target.
		/// </summary>
		public void RunAnimatedShot()
		{
			JAnimatedSprite jAnimatedSprite;
			int num;
			Vector2 destination;
			Vector2 direction;
			DFProjectileController.AnimationSlot slot = new DFProjectileController.AnimationSlot();
			// A null kind falls back to one default kind, so the branch below always has a value
			// to compare.
			if (this.shot.kind == null)
			{
				this.shot.kind = SecondaryResourceLoader.bxs(98895);
			}
			if (this.shot.target.IsReady())
			{
				return;
			}
			jAnimatedSprite = null;
			slot.index = EmbeddedResourceLoader.bxn(179328);
			for (num = EmbeddedResourceLoader.bxn(179332); num < this.controller.animations.Length; num += EmbeddedResourceLoader.bxn(179340))
			{
				if (this.controller.animationInUse[num])
				{
					continue;
				}
				jAnimatedSprite = this.controller.animations[num];
				slot.index = num;
				this.controller.animationInUse[num] = (EmbeddedResourceLoader.bxn(179336) != 0);
				break;
			}
			if (jAnimatedSprite == null)
			{
				return;
			}
			// The destination is the target's screen point plus a fixed offset; direction is the
			// unit vector from origin to it, and Unity's Normalize leaves a zero vector if origin
			// and destination coincide.
			destination = this.shot.target.GetScreenPosition() + new Vector2((float)EmbeddedResourceLoader.bxn(179344), (float)EmbeddedResourceLoader.bxn(179348));
			direction = destination - this.shot.origin;
			float distance = direction.magnitude;
			direction.Normalize();
			// The sprite starts startOffset along the direction from the origin and its shake
			// tween aims endOffset short of the destination, so both ends are pulled inward along
			// the flight line.
			float startOffset = EmbeddedResourceLoader.ste(179352);
			float endOffset = EmbeddedResourceLoader.ste(179356);
			jAnimatedSprite.ClearEffects();
			jAnimatedSprite.SetAlpha((float)EmbeddedResourceLoader.bxn(179360));
			jAnimatedSprite.SetVisible((EmbeddedResourceLoader.bxn(179364) != 0));
			jAnimatedSprite.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(179368), (float)EmbeddedResourceLoader.bxn(179372), this.shot.origin.x + direction.x * startOffset, this.shot.origin.y + direction.y * startOffset));
			bool use_z_rotation_ = (EmbeddedResourceLoader.bxn(179376) != 0);
			float invert_angle_ = (float)EmbeddedResourceLoader.bxn(179380);
			float frameScale = (float)EmbeddedResourceLoader.bxn(179384);
			// String == compares by value; a kind that matches no branch plays no clip, keeps its
			// current scale and uses the default rotation flag, angle and frame scale.
			if (this.shot.kind == SecondaryResourceLoader.bxs(106662))
			{
				use_z_rotation_ = (EmbeddedResourceLoader.bxn(179388) != 0);
				jAnimatedSprite.PlayClip(SecondaryResourceLoader.bxs(106662));
				jAnimatedSprite.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(179392), (float)EmbeddedResourceLoader.bxn(179396), (float)EmbeddedResourceLoader.bxn(179400)));
				invert_angle_ = EmbeddedResourceLoader.ste(179404);
			}
			else if (this.shot.kind == SecondaryResourceLoader.bxs(98895))
			{
				jAnimatedSprite.PlayClip(SecondaryResourceLoader.bxs(98895));
				jAnimatedSprite.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(179408), (float)EmbeddedResourceLoader.bxn(179412), (float)EmbeddedResourceLoader.bxn(179416)));
				frameScale = (float)EmbeddedResourceLoader.bxn(179420);
			}
			else if (this.shot.kind == SecondaryResourceLoader.bxs(200531))
			{
				jAnimatedSprite.PlayClip(SecondaryResourceLoader.bxs(200531));
				jAnimatedSprite.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(179424), (float)EmbeddedResourceLoader.bxn(179428), (float)EmbeddedResourceLoader.bxn(179432)));
			}
			else if (this.shot.kind == SecondaryResourceLoader.bxs(106706))
			{
				jAnimatedSprite.PlayClip(SecondaryResourceLoader.bxs(106706));
				jAnimatedSprite.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(179436), (float)EmbeddedResourceLoader.bxn(179440), (float)EmbeddedResourceLoader.bxn(179444)));
			}
			else if (this.shot.kind == SecondaryResourceLoader.bxs(11058))
			{
				jAnimatedSprite.PlayClip(SecondaryResourceLoader.bxs(11058));
				jAnimatedSprite.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(179448), (float)EmbeddedResourceLoader.bxn(179452), (float)EmbeddedResourceLoader.bxn(179456)));
			}
			else if (this.shot.kind == SecondaryResourceLoader.bxs(14782))
			{
				jAnimatedSprite.PlayClip(SecondaryResourceLoader.bxs(14782));
				jAnimatedSprite.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(179460), (float)EmbeddedResourceLoader.bxn(179464), (float)EmbeddedResourceLoader.bxn(179468)));
			}
			else if (this.shot.kind == SecondaryResourceLoader.bxs(11080))
			{
				jAnimatedSprite.PlayClip(SecondaryResourceLoader.bxs(11080));
				jAnimatedSprite.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(179472), (float)EmbeddedResourceLoader.bxn(179476), (float)EmbeddedResourceLoader.bxn(179480)));
			}
			if (!use_z_rotation_)
			{
				jAnimatedSprite.cachedTransform.localRotation = Quaternion.identity;
				// Non-rotating kinds clear any rotation and play a frame tween whose count is a
				// base count times frameScale, truncated to an int.
				jAnimatedSprite.AddEffect(new FrameTween((int)((float)EmbeddedResourceLoader.bxn(179512) * frameScale), EmbeddedResourceLoader.bxn(179516)));
			}
			else
			{
				// Acos of the x component gives an unsigned angle: direction (0,1) and (0,-1) both
				// give π/2 before scaling, so the y test below is what separates the two halves.
				float angle = Mathf.Acos(direction.x) * EmbeddedResourceLoader.ste(179484) / EmbeddedResourceLoader.ste(179488);
				if (direction.y < (float)EmbeddedResourceLoader.bxn(179492))
				{
					angle *= (float)EmbeddedResourceLoader.bxn(179496);
				}
				// invert_angle_ is only changed from its default by the one kind that turns on z
				// rotation.
				angle -= invert_angle_;
				jAnimatedSprite.cachedTransform.localRotation = Quaternion.AngleAxis(angle, new Vector3((float)EmbeddedResourceLoader.bxn(179500), (float)EmbeddedResourceLoader.bxn(179504), (float)EmbeddedResourceLoader.bxn(179508)));
			}
			// Every animated shot gets the same fixed z, unlike the targeted shot, whose depth
			// follows its target.
			this.height = EmbeddedResourceLoader.bxn(179520);
			this.position = jAnimatedSprite.cachedTransform.localPosition;
			this.position.z = (float)this.height;
			jAnimatedSprite.cachedTransform.localPosition = this.position;
			jAnimatedSprite.AddEffect(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(179524), (float)EmbeddedResourceLoader.bxn(179528), destination.x, destination.y) - new Vector4((float)EmbeddedResourceLoader.bxn(179532), (float)EmbeddedResourceLoader.bxn(179536), direction.x, direction.y) * endOffset, this.shot.time));
			// The scale tween lasts the travel time plus a fixed extra, so the slot is freed only
			// after the flight and a short tail; its callback is the only place the animation flag
			// is cleared, apart from UpdateProjectiles.
			jAnimatedSprite.AddEffectWithDurationAndCallback(new ScaleTween(EmbeddedResourceLoader.bxn(179540), EmbeddedResourceLoader.bxn(179544), EmbeddedResourceLoader.ste(179548)), this.shot.time + (float)EmbeddedResourceLoader.bxn(179552), (EmbeddedResourceLoader.bxn(179556) != 0), (ICallable)new CompilerGenerated.CallableWrapper(new DFProjectileController.AnimationSlotReleaser(slot, this.controller).ReleaseAnimSlot));
		}
	}
}
