/*
 * Animates a chest: it bounces into view, flashes burst sprites, sends reward icons and monster
 * souls outward, and fades out when closed. The public IEnumerator methods return generator
 * objects. Their enumerators drive each phase by setting the chest's private state (isBouncing,
 * isFading and the reward lists) and then yielding until OnTick clears that state. OnTick alone
 * advances the animations and switches forced updates off once nothing is running. OnInitialize
 * must run first, because it looks up every child object; ResetChest returns everything to rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public partial class DFChest : JObject
{
	private JSprite chestSprite;
	private JRectangle glowRect;
	private JSprite[] burstSprites;
	private JSprite[] rewardSprites;
	private DFMonsterSoul[] monsterSouls;
	/// <summary>
	/// The four reward lists are parallel, indexed by reward entry, and are built together by the
	/// data sequence and nulled together; a null rewardTypes means no reward animation is running.
	/// </summary>
	private List<Core.TrajectoryCalculator> rewardTrajectories;
	private List<float> rewardTimers;
	private List<float> rewardDurations;
	private List<string> rewardTypes;
	private bool isBouncing;
	/// <summary>
	/// bounceTime counts up during a bounce and is divided by bounceDuration to get progress; the
	/// open sequence sets the duration to 0.6.
	/// </summary>
	private float bounceTime;
	private bool isFading;
	private float fadeTime;
	private Core.TrajectoryCalculator bounceTrajectory;
	private float bounceDuration;
	public DFChest()
	{
	}
	public override void OnInitialize()
	{
		// The reward and soul arrays are created only when one particular child exists; otherwise
		// both stay null and no reward animation can start.
		chestSprite = (JSprite)(object)((JObject)this).FindChild(Core.SecondaryResourceLoader.GetString(9337));
		((JObject)chestSprite).SetVisible((Core.EmbeddedResourceLoader.GetInt(48469) != 0) ? true : false);
		glowRect = (JRectangle)(object)((JObject)this).FindChild(Core.SecondaryResourceLoader.GetString(7751));
		((JObject)glowRect).SetVisible((Core.EmbeddedResourceLoader.GetInt(48473) != 0) ? true : false);
		burstSprites = new JSprite[Core.EmbeddedResourceLoader.GetInt(48477)];
		int i = Core.EmbeddedResourceLoader.GetInt(48481);
		for (; i < ((System.Array)burstSprites).Length; i += Core.EmbeddedResourceLoader.GetInt(48489))
		{
			// Each burst sprite sits under a child of the chest sprite and is found by appending
			// its index to a loaded prefix, so child names and array slots line up.
			burstSprites[i] = (object)((JObject)chestSprite).FindChild(Core.SecondaryResourceLoader.GetString(94017)).FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(94030), (object)i)) as JSprite;
			((JObject)burstSprites[i]).SetVisible((Core.EmbeddedResourceLoader.GetInt(48485) != 0) ? true : false);
		}
		if ((UnityEngine.Object)((JObject)this).FindChild(Core.SecondaryResourceLoader.GetString(94041)))
		{
			rewardSprites = new JSprite[Core.EmbeddedResourceLoader.GetInt(48493)];
			i = Core.EmbeddedResourceLoader.GetInt(48497);
			// SetVisible sits in the loop's increment clause, so it runs on each slot right after
			// the body has assigned it.
			for (; i < ((System.Array)rewardSprites).Length; ((JObject)rewardSprites[i]).SetVisible((Core.EmbeddedResourceLoader.GetInt(48501) != 0) ? true : false), i += Core.EmbeddedResourceLoader.GetInt(48505))
				rewardSprites[i] = (JSprite)(object)((JObject)this).FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(94058), (object)i));
			monsterSouls = new DFMonsterSoul[Core.EmbeddedResourceLoader.GetInt(48509)];
			i = Core.EmbeddedResourceLoader.GetInt(48513);
			for (; i < ((System.Array)monsterSouls).Length; i += Core.EmbeddedResourceLoader.GetInt(48521))
			{
				monsterSouls[i] = (DFMonsterSoul)(object)((JObject)this).FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition(Core.SecondaryResourceLoader.GetString(94073), (object)i));
				((JObject)monsterSouls[i]).SetVisible((Core.EmbeddedResourceLoader.GetInt(48517) != 0) ? true : false);
			}
		}
	}
	public virtual void ResetChest(bool visible)
	{
		// Puts the chest sprite and the burst sprites back to their base frames and cancels the
		// reward animation. Nulling the reward lists makes OnTick skip rewards and lets a waiting
		// data sequence finish; isBouncing and isFading are set from loaded flags.
		tk2dSpriteCollectionData collection = Core.SpriteCache.GetInstance().GetCollection();
		chestSprite.SetSprite4(collection, Core.SecondaryResourceLoader.GetString(94084));
		((JObject)chestSprite).SetVisible(visible);
		((JObject)chestSprite).ClearEffects();
		int i = Core.EmbeddedResourceLoader.GetInt(48525);
		while (i < ((System.Array)burstSprites).Length)
		{
			burstSprites[i].SetSprite4(collection, Core.SecondaryResourceLoader.GetString(94109));
			((JObject)burstSprites[i]).ClearEffects();
			((JObject)burstSprites[i]).SetVisible((Core.EmbeddedResourceLoader.GetInt(48529) != 0) ? true : false);
			i += Core.EmbeddedResourceLoader.GetInt(48533);
		}
		if (visible)
		{
			chestSprite.SetScale(new UnityEngine.Vector3((float)Core.EmbeddedResourceLoader.GetInt(48537), (float)Core.EmbeddedResourceLoader.GetInt(48541), (float)Core.EmbeddedResourceLoader.GetInt(48545)));
			chestSprite.SetColor(new UnityEngine.Color(Core.EmbeddedResourceLoader.GetFloat(48549), Core.EmbeddedResourceLoader.GetFloat(48553), Core.EmbeddedResourceLoader.GetFloat(48557)));
			((JObject)glowRect).SetVisible((Core.EmbeddedResourceLoader.GetInt(48561) != 0) ? true : false);
			// The glow is sized and placed from the chest sprite's current dimensions scaled by
			// loaded factors, so it matches the sprite that was just set.
			UnityEngine.Vector2 size = chestSprite.GetDimensions();
			((JObject)glowRect).SetSize(new UnityEngine.Vector4((float)Core.EmbeddedResourceLoader.GetInt(48565), (float)Core.EmbeddedResourceLoader.GetInt(48569), size.x * Core.EmbeddedResourceLoader.GetFloat(48573), size.y * Core.EmbeddedResourceLoader.GetFloat(48577)));
			((JObject)glowRect).SetPosition(new UnityEngine.Vector4((float)Core.EmbeddedResourceLoader.GetInt(48581), (float)Core.EmbeddedResourceLoader.GetInt(48585), (0f - size.x) * Core.EmbeddedResourceLoader.GetFloat(48589) / (float)Core.EmbeddedResourceLoader.GetInt(48593), (0f - size.y) * Core.EmbeddedResourceLoader.GetFloat(48597) / (float)Core.EmbeddedResourceLoader.GetInt(48601) - (float)Core.EmbeddedResourceLoader.GetInt(48605)));
			((JObject)glowRect).SetAlpha(Core.EmbeddedResourceLoader.GetFloat(48609));
		}
		else
		{
			chestSprite.SetScale(new UnityEngine.Vector3((float)Core.EmbeddedResourceLoader.GetInt(48613), (float)Core.EmbeddedResourceLoader.GetInt(48617), (float)Core.EmbeddedResourceLoader.GetInt(48621)));
			chestSprite.SetColor(new UnityEngine.Color((float)Core.EmbeddedResourceLoader.GetInt(48625), (float)Core.EmbeddedResourceLoader.GetInt(48629), (float)Core.EmbeddedResourceLoader.GetInt(48633)));
		}
		((JObject)glowRect).SetVisible(visible);
		isBouncing = (((Core.EmbeddedResourceLoader.GetInt(48637) != 0) ? true : false) ? 1 : 0) != 0;
		isFading = (((Core.EmbeddedResourceLoader.GetInt(48641) != 0) ? true : false) ? 1 : 0) != 0;
		// Only rewardSprites is checked because OnInitialize creates monsterSouls in the same
		// branch, so both are set or both are null.
		if (rewardSprites != null)
		{
			i = Core.EmbeddedResourceLoader.GetInt(48645);
			for (; i < ((System.Array)rewardSprites).Length; i += Core.EmbeddedResourceLoader.GetInt(48653))
				((JObject)rewardSprites[i]).SetVisible((Core.EmbeddedResourceLoader.GetInt(48649) != 0) ? true : false);
			i = Core.EmbeddedResourceLoader.GetInt(48657);
			for (; i < ((System.Array)monsterSouls).Length; i += Core.EmbeddedResourceLoader.GetInt(48665))
				((JObject)monsterSouls[i]).SetVisible((Core.EmbeddedResourceLoader.GetInt(48661) != 0) ? true : false);
		}
		rewardTypes = null;
		rewardTimers = null;
		rewardDurations = null;
		rewardTrajectories = null;
	}
	public override void OnPositionChanged(UnityEngine.Vector2 position)
	{
		// Depth follows vertical position: z becomes y divided by a loaded divisor, while x and y
		// are kept.
		float depth = position.y / (float)Core.EmbeddedResourceLoader.GetInt(48669);
		UnityEngine.Vector3 local = cachedTransform.localPosition;
		local.z = depth;
		cachedTransform.localPosition = local;
	}
	public virtual IEnumerator OpenSequence(DFBoardMaster master)
	{
		// Each of these methods builds a fresh generator, so every call starts its phase from the
		// beginning.
		return new DFChest.OpenChestSequence(master, this).GetEnumerator();
	}
	public virtual IEnumerator CloseSequence()
	{
		return new DFChest.CloseChestSequence(this).GetEnumerator();
	}
	public virtual void HideSprite()
	{
		((JObject)chestSprite).ClearEffects();
	}
	public virtual void BeginFade()
	{
		// Restarts the fade clock and enables forced updates so OnTick drives the colour change;
		// CloseChestSequence waits until OnTick clears isFading.
		isFading = (Core.EmbeddedResourceLoader.GetInt(48673) != 0) ? true : false;
		fadeTime = Core.EmbeddedResourceLoader.GetInt(48677);
		((JObject)this).SetForcedUpdate((((Core.EmbeddedResourceLoader.GetInt(48681) != 0) ? true : false) ? 1 : 0) != 0);
	}
	public virtual IEnumerator RestoreSequence(Dictionary<string, object> data)
	{
		return new DFChest.ChestDataSequence(data, this).GetEnumerator();
	}
	public virtual IEnumerator WaitSequence()
	{
		return new DFChest.ChestWaitSequence(this).GetEnumerator();
	}
	public override void OnTick(float deltaTime)
	{
		if (isBouncing)
		{
			// deltaTime is scaled here, and during a bounce the scaled value is also used by the
			// fade and reward code further down in the same tick.
			deltaTime *= (float)Core.EmbeddedResourceLoader.GetInt(48685);
			if ((((!bounceTrajectory.IsFinished()) ? 1 : 0) != 0 ? true : false))
			{
				// The trajectory height becomes the sprite's vertical offset, and scale and alpha
				// grow with progress, which is bounceTime / bounceDuration capped at a loaded
				// maximum; for example, 0.3 / 0.6 gives 0.5 halfway through the open sequence's
				// bounce.
				float height = bounceTrajectory.GetHeight();
				((JObject)chestSprite).SetOffset(new UnityEngine.Vector2((float)Core.EmbeddedResourceLoader.GetInt(48717), height));
				float progress = bounceTime / bounceDuration;
				if (!(progress <= (float)Core.EmbeddedResourceLoader.GetInt(48725)))
				{
					progress = Core.EmbeddedResourceLoader.GetInt(48729);
				}
				float scale = Core.EmbeddedResourceLoader.GetFloat(48733);
				scale *= Core.EmbeddedResourceLoader.GetFloat(48737) + progress * Core.EmbeddedResourceLoader.GetFloat(48741);
				float alpha = progress * (float)Core.EmbeddedResourceLoader.GetInt(48745);
				if (!(alpha <= (float)Core.EmbeddedResourceLoader.GetInt(48749)))
				{
					alpha = Core.EmbeddedResourceLoader.GetInt(48753);
				}
				chestSprite.SetScale(new UnityEngine.Vector3(scale, scale, scale));
				((JObject)chestSprite).SetAlpha(alpha);
				// The glow is resized every tick because the scale set just above changes the
				// sprite's dimensions.
				UnityEngine.Vector2 size = chestSprite.GetDimensions();
				((JObject)glowRect).SetSize(new UnityEngine.Vector4((float)Core.EmbeddedResourceLoader.GetInt(48757), (float)Core.EmbeddedResourceLoader.GetInt(48761), size.x, size.y * Core.EmbeddedResourceLoader.GetFloat(48765)));
				((JObject)glowRect).SetPosition(new UnityEngine.Vector4((float)Core.EmbeddedResourceLoader.GetInt(48769), (float)Core.EmbeddedResourceLoader.GetInt(48773), (0f - size.x) / (float)Core.EmbeddedResourceLoader.GetInt(48777), (0f - size.y) / (float)Core.EmbeddedResourceLoader.GetInt(48781) - (float)Core.EmbeddedResourceLoader.GetInt(48785)));
				((JObject)glowRect).SetAlpha(alpha * Core.EmbeddedResourceLoader.GetFloat(48789));
				bounceTrajectory.Advance(deltaTime);
			}
			else
			{
				// Dropping bounceTrajectory means a new one must be created before isBouncing is
				// set again, since the branch above calls methods on it.
				isBouncing = (Core.EmbeddedResourceLoader.GetInt(48689) != 0) ? true : false;
				bounceTime = Core.EmbeddedResourceLoader.GetInt(48693);
				bounceTrajectory = null;
				((JObject)chestSprite).SetOffset(new UnityEngine.Vector2((float)Core.EmbeddedResourceLoader.GetInt(48697), (float)Core.EmbeddedResourceLoader.GetInt(48701)));
				chestSprite.SetScale(new UnityEngine.Vector3((float)Core.EmbeddedResourceLoader.GetInt(48705), (float)Core.EmbeddedResourceLoader.GetInt(48709), (float)Core.EmbeddedResourceLoader.GetInt(48713)));
			}
			// bounceTime advances after it is used, so the first bounce tick computes progress
			// from 0.
			bounceTime += deltaTime;
		}
		if (isFading)
		{
			fadeTime += deltaTime;
			// Fade progress is fadeTime over a loaded duration, capped, and brightness changes
			// linearly with it; isFading clears once progress reaches the loaded end value, which
			// CloseChestSequence is waiting for.
			float fadeProgress = fadeTime / Core.EmbeddedResourceLoader.GetFloat(48793);
			if (!(fadeProgress <= (float)Core.EmbeddedResourceLoader.GetInt(48797)))
			{
				fadeProgress = Core.EmbeddedResourceLoader.GetInt(48801);
			}
			float brightness = Core.EmbeddedResourceLoader.GetFloat(48805) + fadeProgress * Core.EmbeddedResourceLoader.GetFloat(48809);
			chestSprite.SetColor(new UnityEngine.Color(brightness, brightness, brightness));
			if (!(fadeProgress < (float)Core.EmbeddedResourceLoader.GetInt(48813)))
			{
				isFading = (Core.EmbeddedResourceLoader.GetInt(48817) != 0) ? true : false;
			}
		}
		if (!RuntimeServices.EqualityOperator(rewardTypes, null))
		{
			bool anyActive = (byte)Core.EmbeddedResourceLoader.GetInt(48821) != 0;
			int soulIndex = Core.EmbeddedResourceLoader.GetInt(48825);
			float spacing = Core.EmbeddedResourceLoader.GetInt(48829);
			float totalWidth = (float)rewardTypes.Count * spacing;
			// Entry i's x is (startX + i * spacing) scaled by its progress, with startX derived
			// from totalWidth (count times spacing), so items spread out from x = 0 as they
			// progress.
			float startX = (0f - totalWidth) / (float)Core.EmbeddedResourceLoader.GetInt(48833) + spacing / (float)Core.EmbeddedResourceLoader.GetInt(48837);
			for (int i = Core.EmbeddedResourceLoader.GetInt(48841); i < rewardTypes.Count; i += Core.EmbeddedResourceLoader.GetInt(48977))
			{
				// A null trajectory marks a finished entry; soul entries still advance soulIndex
				// so later souls keep the monsterSouls slots handed out in order by the data
				// sequence.
				if (RuntimeServices.EqualityOperator(rewardTrajectories[i], null))
				{
					if (rewardTypes[i] == Core.SecondaryResourceLoader.GetString(94140))
					{
						soulIndex += Core.EmbeddedResourceLoader.GetInt(48845);
					}
				}
				else
				{
					anyActive = (byte)Core.EmbeddedResourceLoader.GetInt(48849) != 0;
					// While an entry's timer is below the loaded start value, it only gathers
					// time, capped by a loaded value; the data sequence starts entry i at -0.15 *
					// i, so later entries wait longer before moving.
					if (!(rewardTimers[i] >= (float)Core.EmbeddedResourceLoader.GetInt(48853)))
					{
						rewardTimers[i] = rewardTimers[i] + deltaTime;
						if (!(rewardTimers[i] <= (float)Core.EmbeddedResourceLoader.GetInt(48857)))
						{
							rewardTimers[i] = Core.EmbeddedResourceLoader.GetInt(48861);
						}
					}
					else
					{
						rewardTimers[i] = rewardTimers[i] + deltaTime;
						rewardTrajectories[i].Advance(deltaTime);
						float progress = rewardTimers[i] / rewardDurations[i];
						// previousProgress is the value one tick earlier, so the sound plays only
						// on the tick where progress first reaches the loaded threshold.
						float previousProgress = (rewardTimers[i] - deltaTime) / rewardDurations[i];
						if (!(progress <= (float)Core.EmbeddedResourceLoader.GetInt(48865)))
						{
							progress = Core.EmbeddedResourceLoader.GetInt(48869);
						}
						if (!(previousProgress >= (float)Core.EmbeddedResourceLoader.GetInt(48873)) && !(progress < (float)Core.EmbeddedResourceLoader.GetInt(48877)))
						{
							DFAudioPlayer.GetInstance().PlaySfx(Core.SecondaryResourceLoader.GetString(94151), Core.EmbeddedResourceLoader.GetFloat(48881));
						}
						// A soul entry animates the next monsterSouls object with the same alpha,
						// scale, spin and path as its reward sprite slot, which stays hidden for
						// souls.
						if (rewardTypes[i] == Core.SecondaryResourceLoader.GetString(94140))
						{
							((JObject)monsterSouls[soulIndex]).SetAlpha(Mathf.Min((float)Core.EmbeddedResourceLoader.GetInt(48885), progress * Core.EmbeddedResourceLoader.GetFloat(48889)));
							((JObject)monsterSouls[soulIndex]).SetUniformScale(Mathf.Min((float)Core.EmbeddedResourceLoader.GetInt(48893), progress * Core.EmbeddedResourceLoader.GetFloat(48897)));
							monsterSouls[soulIndex].cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis((float)Core.EmbeddedResourceLoader.GetInt(48901) * progress, new UnityEngine.Vector3((float)Core.EmbeddedResourceLoader.GetInt(48905), (float)Core.EmbeddedResourceLoader.GetInt(48909), (float)Core.EmbeddedResourceLoader.GetInt(48913)));
							((JObject)monsterSouls[soulIndex]).SetPosition(new UnityEngine.Vector4((float)Core.EmbeddedResourceLoader.GetInt(48917), (float)Core.EmbeddedResourceLoader.GetInt(48921), (startX + (float)i * spacing) * progress, rewardTrajectories[i].GetHeight() - (float)Core.EmbeddedResourceLoader.GetInt(48925)));
							soulIndex += Core.EmbeddedResourceLoader.GetInt(48929);
						}
						((JObject)rewardSprites[i]).SetAlpha(Mathf.Min((float)Core.EmbeddedResourceLoader.GetInt(48933), progress * Core.EmbeddedResourceLoader.GetFloat(48937)));
						((JObject)rewardSprites[i]).SetUniformScale(Mathf.Min((float)Core.EmbeddedResourceLoader.GetInt(48941), progress * Core.EmbeddedResourceLoader.GetFloat(48945)));
						rewardSprites[i].cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis((float)Core.EmbeddedResourceLoader.GetInt(48949) * progress, new UnityEngine.Vector3((float)Core.EmbeddedResourceLoader.GetInt(48953), (float)Core.EmbeddedResourceLoader.GetInt(48957), (float)Core.EmbeddedResourceLoader.GetInt(48961)));
						((JObject)rewardSprites[i]).SetPosition(new UnityEngine.Vector4((float)Core.EmbeddedResourceLoader.GetInt(48965), (float)Core.EmbeddedResourceLoader.GetInt(48969), (startX + (float)i * spacing) * progress, rewardTrajectories[i].GetHeight() - (float)Core.EmbeddedResourceLoader.GetInt(48973)));
						if (rewardTrajectories[i].IsFinished())
						{
							// Once a pass finds no active entry, all four lists are dropped, which
							// ends the data sequence's wait.
							rewardTrajectories[i] = ((Core.TrajectoryCalculator)null);
						}
					}
				}
			}
			if (!anyActive)
			{
				rewardTypes = null;
				rewardTrajectories = null;
				rewardTimers = null;
				rewardDurations = null;
			}
		}
		// Forced updates are switched with a loaded flag only when bounce, fade and rewards are
		// all idle.
		if (!isBouncing && !isFading && (object)rewardTypes == null)
		{
			((JObject)this).SetForcedUpdate((Core.EmbeddedResourceLoader.GetInt(48981) != 0) ? true : false);
		}
	}
	public override void OnDispose()
	{
		// isBouncing, isFading and forced update are set from loaded flags; the reward lists are
		// left as they are.
		isBouncing = (Core.EmbeddedResourceLoader.GetInt(48985) != 0) ? true : false;
		isFading = (Core.EmbeddedResourceLoader.GetInt(48989) != 0) ? true : false;
		((JObject)this).SetForcedUpdate((((Core.EmbeddedResourceLoader.GetInt(48993) != 0) ? true : false) ? 1 : 0) != 0);
	}
	[Serializable]
	internal sealed class ChestContext
	{
		internal DFBoardCharacter[] characters;
		internal DFBoardMaster master;
		public ChestContext()
		{
		}
	}
	[Serializable]
	internal sealed class ChestStepHandler
	{
		internal DFChest.ChestContext context;
		public ChestStepHandler(DFChest.ChestContext context)
		{
			this.context = context;
		}
		public void OnStep(int step)
		{
			// Only step 0 has an effect: an OffsetTween is added to the master, every alive
			// character plays an animation and starts hopping, and a sound plays.
			if (step == 0)
			{
				((JObject)context.master).AddEffect((Core.TweenBase)new Core.OffsetTween(Core.EmbeddedResourceLoader.GetInt(48997), Core.EmbeddedResourceLoader.GetFloat(49001)));
				for (int i = Core.EmbeddedResourceLoader.GetInt(49005); i < ((System.Array)context.characters).Length; i += Core.EmbeddedResourceLoader.GetInt(49013))
				{
					context.characters[i].PlayAnimation(Core.SecondaryResourceLoader.GetString(4470), Core.EmbeddedResourceLoader.GetInt(49009) != 0);
					context.characters[i].StartHopping();
				}
				DFAudioPlayer.GetInstance().PlaySfx(Core.SecondaryResourceLoader.GetString(5867));
			}
		}
	}
	[Serializable]
	internal sealed partial class OpenChestSequence : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFBoardMaster master;
		internal DFChest chest;
		public OpenChestSequence(DFBoardMaster master, DFChest chest)
		{
			this.master = master;
			this.chest = chest;
		}
		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new DFChest.OpenChestSequence.OpenChestSequenceEnumerator(master, chest);
		}
		[Serializable]
		internal sealed partial class OpenChestSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int state;
			internal DFHitManager hitManager;
			internal int index;
			internal UnityEngine.Vector4 offset;
			internal int count;
			internal DFChest.ChestContext context;
			internal DFBoardMaster master;
			internal DFChest chest;
			public OpenChestSequenceEnumerator(DFBoardMaster master, DFChest chest)
			{
				this.master = master;
				this.chest = chest;
			}

			public override bool MoveNext()
			{
				// The switch resumes at the point saved in _state: 2 re-checks the bounce, 3
				// follows the step coroutine, and 1 means finished, so the call returns false.
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				hitManager = master.GetHitManager();
				context = new DFChest.ChestContext();
				context.master = master;
				context.characters = master.GetAliveCharacters();
				chest.ResetChest(true);
				chest.SetVisible(true);
				offset = ((JObject)chest).GetPosition();
				// On the first call, a 0.6-second bounce starts with a trajectory built from 0.6
				// and 40, and forced updates are turned on so OnTick animates it.
				chest.bounceDuration = 0.6f;
				chest.bounceTime = 0f;
				chest.bounceTrajectory = new Core.TrajectoryCalculator(chest.bounceDuration, 40f);
				chest.isBouncing = true;
				((JObject)chest).SetForcedUpdate(true);
				DFAudioPlayer.GetInstance().PlaySfx(Core.SecondaryResourceLoader.GetString(94160));
				state = 0;
			resume2:
				if (chest.isBouncing)
				{
					// Yields a null value each time the bounce is still running; as a Unity
					// coroutine, this waits one frame per check.
					return YieldDefault(2);
				}
				// state is still 0 here, so the handler always runs its step-0 hop.
				new DFChest.ChestStepHandler(context).OnStep(state);
				count = chest.burstSprites.Length;
				for (index = 0; index < count; index++)
				{
					((JObject)chest.burstSprites[index]).SetVisible(true);
					((JObject)chest.burstSprites[index]).SetAlpha(1f);
				}
				// Yielding the Coroutine started from CreateStepSequence(0, 1f) makes a Unity
				// coroutine wait until it completes before the bursts are hidden.
				return Yield(3, chest.StartCoroutine(chest.CreateStepSequence(0, 1f)));
			resume3:
				for (index = 0; index < count; index++)
				{
					((JObject)chest.burstSprites[index]).SetVisible(false);
				}
				// Moving to state 1 makes the next MoveNext return false.
				state++;
				return YieldDefault(1);
			}
		}
	}
	[Serializable]
	internal sealed partial class CloseChestSequence : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFChest chest;
		public CloseChestSequence(DFChest chest)
		{
			this.chest = chest;
		}
		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new DFChest.CloseChestSequence.CloseChestSequenceEnumerator(chest);
		}
		[Serializable]
		internal sealed partial class CloseChestSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int state;
			internal DFChest chest;
			public CloseChestSequenceEnumerator(DFChest chest)
			{
				this.chest = chest;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Starts the fade and yields once per check while isFading stays set; then it
				// clears the sprite's effects, resets the chest to hidden and hides the object.
				chest.BeginFade();
				state = 0;
			resume2:
				if (chest.isFading)
				{
					state++;
					return YieldDefault(2);
				}
				chest.HideSprite();
				chest.ResetChest(false);
				chest.SetVisible(false);
				return YieldDefault(1);
			}
		}
	}
	[Serializable]
	internal sealed partial class ChestDataSequence : Boo.Lang.GenericGenerator<object>
	{
		internal Dictionary<string, object> data;
		internal DFChest chest;
		public ChestDataSequence(Dictionary<string, object> data, DFChest chest)
		{
			this.data = data;
			this.chest = chest;
		}
		public override IEnumerator<object> GetEnumerator()
		{
			return new DFChest.ChestDataSequence.ChestDataSequenceEnumerator(data, chest);
		}
		[Serializable]
		internal sealed partial class ChestDataSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal int index;
			internal int count;
			internal int step;
			internal string key;
			internal Core.StepTarget[] items;
			internal int itemIndex;
			internal IEnumerator inner;
			internal Dictionary<string, object> data;
			internal DFChest chest;
			public ChestDataSequenceEnumerator(Dictionary<string, object> data, DFChest chest)
			{
				this.data = data;
				this.chest = chest;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Ends at once without data or reward sprites; otherwise it fills the parallel
				// reward lists and waits until OnTick drops rewardTypes.
				if (data == null || chest.rewardSprites == null)
				{
					return YieldDefault(1);
				}
				chest.rewardTypes = new List<string>();
				chest.rewardTrajectories = new List<Core.TrajectoryCalculator>();
				chest.rewardTimers = new List<float>();
				chest.rewardDurations = new List<float>();
				// No more entries than reward sprites are used: 5 data pairs and 3 sprites give
				// count 3, taken in dictionary enumeration order.
				count = Mathf.Min(data.Count, chest.rewardSprites.Length);
				index = 0;
				itemIndex = 0;
				tk2dSpriteCollectionData collection = Core.SpriteCache.GetInstance().GetCollection();
				foreach (KeyValuePair<string, object> pair in data)
				{
					if (index >= count)
					{
						break;
					}
					key = pair.Key;
					// A soul entry with no free monsterSouls slot is skipped without using a
					// reward slot, so the next entry takes the same index.
					if (key == Core.SecondaryResourceLoader.GetString(94140) && (chest.monsterSouls == null || itemIndex >= chest.monsterSouls.Length))
					{
						continue;
					}
					if (key == Core.SecondaryResourceLoader.GetString(94140))
					{
						((JObject)chest.monsterSouls[itemIndex]).SetVisible(true);
						((JObject)chest.monsterSouls[itemIndex]).SetAlpha(0f);
						itemIndex++;
					}
					else
					{
						chest.rewardSprites[index].SetSprite4(collection, key);
					}
					((JObject)chest.rewardSprites[index]).SetVisible(key != Core.SecondaryResourceLoader.GetString(94140));
					((JObject)chest.rewardSprites[index]).SetAlpha(0f);
					chest.rewardTypes.Add(key);
					chest.rewardTrajectories.Add(new Core.TrajectoryCalculator(0.6f, 40f));
					// Each entry gets its own 0.6-second trajectory with 40 as the second
					// argument, and timers start at 0, -0.15, -0.3 for entries 0, 1, 2, which
					// staggers when each one starts moving.
					chest.rewardTimers.Add(-0.15f * index);
					chest.rewardDurations.Add(0.6f);
					index++;
				}
				((JObject)chest).SetForcedUpdate(true);
				step = 0;
			resume2:
				if (chest.rewardTypes != null)
				{
					step++;
					return YieldDefault(2);
				}
				return YieldDefault(1);
			}
		}
	}
	[Serializable]
	internal sealed partial class ChestWaitSequence : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFChest chest;
		public ChestWaitSequence(DFChest chest)
		{
			this.chest = chest;
		}
		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new DFChest.ChestWaitSequence.ChestWaitSequenceEnumerator(chest);
		}
		[Serializable]
		internal sealed partial class ChestWaitSequenceEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int state;
			internal float timer;
			internal DFChest chest;
			public ChestWaitSequenceEnumerator(DFChest chest)
			{
				this.chest = chest;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				timer = 0f;
				state = 0;
			resume2:
				if ((chest.isBouncing || chest.isFading || chest.rewardTypes != null) && timer < 5f)
				{
					timer += Time.deltaTime;
					state++;
					return YieldDefault(2);
				}
				return YieldDefault(1);
			}
		}
	}
}
