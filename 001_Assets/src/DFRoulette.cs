/*
 * Plays a prize-wheel animation whose outcome is fixed before the wheel is shown. OnInitialize
 * finds the wheel, the hand, the reward slots and the skip button. StartSpin pads the reward list
 * and runs SimulateSpin, which records every step of the spin in wheelAngles and handAngles. It
 * then swaps the won reward into the slot where the recorded spin stops, lays the slots out in a
 * circle and turns on forced updates. OnTick replays the recorded angles, blending between fixed
 * steps, then passes the prize to DFOverlay, which calls back into the lobby. OnSkipClicked
 * rewrites the same playback fields and the audio state.
 */
using Boo.Lang.Runtime;
using Core;

[System.Serializable]
public class DFRoulette : JObject
{
	/// <summary>
	/// Target of the callback that runs after the prize overlay closes, so SetLobby must be called
	/// before any spin reaches its end.
	/// </summary>
	private DFLobbyMaster lobby;
	private JSprite wheel;
	private JSprite hand;
	private DFRewardItem[] rewardItems;
	private System.Collections.Generic.Dictionary<string, object> wonReward;
	/// <summary>
	/// Length of one simulated step. SimulateSpin integrates with it and OnTick divides elapsed
	/// time by it, so changing it keeps recording and playback in step.
	/// </summary>
	private float timeStep = EmbeddedResourceLoader.ste(186453);
	/// <summary>
	/// Rebuilt on every SimulateSpin call with one entry per simulated step. OnTick reads the
	/// entries at index frame and frame+1.
	/// </summary>
	private System.Collections.Generic.List<float> handAngles;
	private System.Collections.Generic.List<float> wheelAngles;
	private bool spinning;
	private float elapsed;
	private bool fadeStarted;
	private DFButton2 skipButton;

	public override void OnInitialize()
	{
		wheel = ((JSprite)((JObject)this).FindChild(SecondaryResourceLoader.bxs(161972)));
		hand = ((JSprite)((JObject)this).FindChild(SecondaryResourceLoader.bxs(216856)));
		rewardItems = new DFRewardItem[EmbeddedResourceLoader.bxn(186109)];
		for (int i = EmbeddedResourceLoader.bxn(186113); rewardItems.Length > i; i += EmbeddedResourceLoader.bxn(186117))
		{
			// Each slot child is looked up by a name prefix joined to its index through
			// RuntimeServices.op_Addition, so the wheel needs one child per index below
			// rewardItems.Length.
			rewardItems[i] = ((DFRewardItem)((JObject)wheel).FindChild(RuntimeServices.op_Addition(SecondaryResourceLoader.bxs(9237), (object)i)));
		}
		skipButton = ((DFButton2)((JObject)this).FindChild(SecondaryResourceLoader.bxs(113343)));
		// Hands OnSkipClicked to the button as a Boo callable through __n1e41fa5a397c649fafed65ef.
		skipButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OnSkipClicked));
	}

	public virtual void SetLobby(DFLobbyMaster value)
	{
		lobby = value;
	}

	public virtual void RefreshButton()
	{
		if (ObjectUtil.__n7cb7c4547cf2653590d7a9ac((JObject)skipButton))
		{
			((JObject)skipButton).InvokeFrameCallback();
		}
	}

	/// <summary>
	/// rewards must cover every slot after padding, and winnerIndex must index into rewards. The
	/// entries of rewards are reordered in place, and previous is passed to StringTable2.rki
	/// together with the won entry.
	/// </summary>
	public virtual void StartSpin(System.Collections.Generic.Dictionary<string, object>[] rewards, int winnerIndex, System.Collections.Generic.Dictionary<string, object> previous)
	{
		// A list shorter than the loaded minimum is copied into a new array of loaded size, so the
		// layout loop below can read rewards[i] for every slot.
		if (rewards.Length < EmbeddedResourceLoader.bxn(186121))
		{
			System.Collections.Generic.Dictionary<string, object>[] padded = new System.Collections.Generic.Dictionary<string, object>[EmbeddedResourceLoader.bxn(186125)];
			for (int i = EmbeddedResourceLoader.bxn(186129); i < padded.Length; i += EmbeddedResourceLoader.bxn(186137))
			{
				if (rewards.Length > i)
				{
					padded[i] = rewards[i];
				}
				else
				{
					System.Collections.Generic.Dictionary<string, object> filler = new System.Collections.Generic.Dictionary<string, object>();
					// Each filler holds a single key with a loaded value and takes the place of a
					// missing reward.
					filler[SecondaryResourceLoader.bxs(9248)] = (object)EmbeddedResourceLoader.bxn(186133);
					padded[i] = filler;
				}
			}
			rewards = padded;
		}
		bool wheelSpriteSet = wheel.SetSprite4(SpriteCache.pub().__nef6cbd2161eaea7943ce8693(SecondaryResourceLoader.bxs(163828)), SecondaryResourceLoader.bxs(216863));
		bool handSpriteSet = hand.SetSprite4(SpriteCache.pub().__nef6cbd2161eaea7943ce8693(SecondaryResourceLoader.bxs(163828)), SecondaryResourceLoader.bxs(216888));
		// The outcome is simulated first and the rewards are then rearranged to match it. For
		// example, with winnerIndex 2 and a landing slot of 5, rewards[2] takes the old rewards[5]
		// and rewards[5] takes the winner.
		wonReward = rewards[winnerIndex];
		int target = SimulateSpin();
		rewards[winnerIndex] = rewards[target];
		rewards[target] = wonReward;
		// wonReward is replaced by the result of StringTable2.rki. From here on, OnTick and the
		// overlay use this result and not the entry placed on the wheel.
		wonReward = StringTable2.rki(wonReward, previous);
		spinning = EmbeddedResourceLoader.bxn(186141) != 0;
		elapsed = EmbeddedResourceLoader.bxn(186145);
		((JObject)this).SetForcedUpdate(EmbeddedResourceLoader.bxn(186149) != 0);
		// Resets the wheel to an unrotated pose, so that the slots below are placed against zero
		// rotation before OnTick starts applying recorded angles.
		wheel.cachedTransform.localRotation = UnityEngine.Quaternion.identity;
		float radius = EmbeddedResourceLoader.ste(186153);
		for (int i = EmbeddedResourceLoader.bxn(186157); rewardItems.Length > i; i += EmbeddedResourceLoader.bxn(186201))
		{
			// The slots are spaced evenly: slot i sits at i times a loaded full-turn value divided
			// by the slot count. The second line rescales that angle for Mathf.Cos and Mathf.Sin.
			float degrees = EmbeddedResourceLoader.ste(186161) / rewardItems.Length * i;
			float radians = degrees / EmbeddedResourceLoader.ste(186165) * EmbeddedResourceLoader.ste(186169);
			rewardItems[i].SetSizeScale(EmbeddedResourceLoader.ste(186173));
			rewardItems[i].__nd41ab920863795a707bd1797(rewards[i]);
			((JObject)rewardItems[i]).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.bxn(186177), EmbeddedResourceLoader.bxn(186181), UnityEngine.Mathf.Cos(radians) * radius, UnityEngine.Mathf.Sin(radians) * radius));
			// Turns each item to its own slot angle minus a constant offset, about the loaded
			// axis.
			rewardItems[i].cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis(degrees - EmbeddedResourceLoader.ste(186185), new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(186189), EmbeddedResourceLoader.bxn(186193), EmbeddedResourceLoader.bxn(186197)));
		}
		skipButton.SetEnabled(EmbeddedResourceLoader.bxn(186205) != 0);
		((JObject)wheel).ClearEffects();
		((JObject)wheel).SetPosition(new UnityEngine.Vector4(EmbeddedResourceLoader.ste(186209), EmbeddedResourceLoader.ste(186213), EmbeddedResourceLoader.bxn(186217), EmbeddedResourceLoader.bxn(186221)));
		((JObject)wheel).AddEffectWithDuration(new ShakeTween(new UnityEngine.Vector4(EmbeddedResourceLoader.ste(186225), EmbeddedResourceLoader.ste(186229), EmbeddedResourceLoader.bxn(186233), EmbeddedResourceLoader.bxn(186237)), EmbeddedResourceLoader.ste(186241), EmbeddedResourceLoader.bxn(186245) != 0), EmbeddedResourceLoader.ste(186249));
	}

	/// <summary>
	/// Integrates the spin with explicit Euler steps of timeStep. Each step lowers the wheel speed
	/// by friction/frictionScale·timeStep, adds speed·timeStep to the angle, and advances the hand
	/// as a damped spring: acceleration = (−offset·stiffness − velocity·damping)/mass. Every step
	/// appends one angle to each list. It returns the index of the slot under the final angle.
	/// </summary>
	private int SimulateSpin()
	{
		// Random.value lies between 0 and 1, so each call draws a new start speed and a new
		// friction, and so a different landing slot and recording length.
		float initialSpeed = EmbeddedResourceLoader.bxn(186253) + EmbeddedResourceLoader.bxn(186257) * UnityEngine.Random.value;
		float frictionScale = EmbeddedResourceLoader.bxn(186261);
		float friction = EmbeddedResourceLoader.bxn(186265) + UnityEngine.Random.value * EmbeddedResourceLoader.bxn(186269);
		float speed = initialSpeed;
		float angle = EmbeddedResourceLoader.bxn(186273);
		float handVelocity = EmbeddedResourceLoader.bxn(186277);
		float handOffset = EmbeddedResourceLoader.bxn(186281);
		float handMass = EmbeddedResourceLoader.bxn(186289);
		float stiffness = EmbeddedResourceLoader.bxn(186293);
		float stopThreshold = EmbeddedResourceLoader.ste(186297);
		wheelAngles = new System.Collections.Generic.List<float>();
		handAngles = new System.Collections.Generic.List<float>();
		int steps = EmbeddedResourceLoader.bxn(186301);
		while (UnityEngine.Mathf.Abs(speed) > stopThreshold)
		{
			// Speed is clamped at a loaded floor after friction is applied, so the wheel never
			// turns backwards.
			speed = (speed - friction / frictionScale * timeStep);
			if (speed < EmbeddedResourceLoader.bxn(186309))
			{
				speed = EmbeddedResourceLoader.bxn(186313);
			}
			angle = (angle + speed * timeStep);
			float springForce = -handOffset * stiffness;
			float dampingForce = -handVelocity * EmbeddedResourceLoader.ste(186317);
			float handAcceleration = (springForce + dampingForce) / handMass;
			handVelocity = (handVelocity + handAcceleration * timeStep);
			handOffset = (handOffset + handVelocity * timeStep);
			wheelAngles.Add(angle);
			// The hand angle is recorded negated.
			handAngles.Add(-handOffset);
			steps += EmbeddedResourceLoader.bxn(186321);
			// If the step count passes a loaded cap, the step count, angle and speed are logged
			// and the loop breaks. The landing slot is then taken from the angle reached at that
			// point.
			if (steps > EmbeddedResourceLoader.bxn(186325))
			{
				UnityEngine.Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition((object)steps, SecondaryResourceLoader.bxs(435)), (object)angle), SecondaryResourceLoader.bxs(435)), (object)speed));
				UnityEngine.Debug.LogError(SecondaryResourceLoader.bxs(216921));
				break;
			}
		}
		float slotAngle = EmbeddedResourceLoader.ste(186329) / rewardItems.Length;
		// Half a slot is added so that floor() rounds to the nearest slot and not down. For
		// example, with slotAngle 10, six slots and offset −25, floor(−2.5) is −3; the loop below
		// adds 6 to give 3, and 3 % 6 returns slot 3.
		float offset = EmbeddedResourceLoader.bxn(186333) - angle + slotAngle / EmbeddedResourceLoader.ste(186337);
		int index = (((int)UnityEngine.Mathf.Floor(offset / slotAngle)));
		// Adds the slot count until the index is no longer below the loaded lower bound, so the
		// modulo below works on a value that is not negative.
		while (EmbeddedResourceLoader.bxn(186341) > index)
		{
			index += rewardItems.Length;
		}
		return (index % rewardItems.Length);
	}

	private void OnSkipClicked()
	{
		// Rewrites the playback flags and elapsed time with loaded values, switches the music and
		// an audio layer, and sets forced updates and the button state again.
		elapsed = EmbeddedResourceLoader.bxn(186345);
		spinning = EmbeddedResourceLoader.bxn(186349) != 0;
		fadeStarted = EmbeddedResourceLoader.bxn(186353) != 0;
		DFAudioPlayer.GetInstance().CrossfadeMusic(EmbeddedResourceLoader.bxn(186357), EmbeddedResourceLoader.ste(186361));
		DFAudioPlayer.GetInstance().PlayLayer(SecondaryResourceLoader.bxs(6226));
		((JObject)this).SetForcedUpdate(EmbeddedResourceLoader.bxn(186365) != 0);
		skipButton.SetEnabled(EmbeddedResourceLoader.bxn(186369) != 0);
	}

	/// <summary>
	/// Runs every frame while forced updates are on. When not spinning, it turns them off, so an
	/// idle roulette costs nothing per frame.
	/// </summary>
	public override void OnTick(float deltaTime)
	{
		if (!spinning)
		{
			((JObject)this).SetForcedUpdate(EmbeddedResourceLoader.bxn(186373) != 0);
		}
		else
		{
			elapsed = (elapsed + deltaTime);
			// The recording index is the whole number of steps elapsed. A large deltaTime or
			// elapsed value can jump straight past the end test below.
			int frame = (((int)(elapsed / timeStep)));
			int framesLeft = wheelAngles.Count - frame;
			// Fires once per spin, when the replay time left (framesLeft·timeStep) drops to the
			// loaded threshold. The layer then fades over exactly that time; for example, 100
			// steps left at 0.02 gives a 2-second fade.
			if ((framesLeft * timeStep <= EmbeddedResourceLoader.ste(186377)) && !fadeStarted)
			{
				fadeStarted = EmbeddedResourceLoader.bxn(186381) != 0;
				float fadeTime = framesLeft * timeStep;
				DFAudioPlayer.GetInstance().FadeOutLayer(fadeTime);
			}
			// This end test runs before the blend, which reads index frame+1, so that read happens
			// only while frame is at least the loaded margin short of the list end.
			if (frame >= wheelAngles.Count - EmbeddedResourceLoader.bxn(186385))
			{
				spinning = EmbeddedResourceLoader.bxn(186389) != 0;
				((JObject)this).SetForcedUpdate(EmbeddedResourceLoader.bxn(186393) != 0);
				DFAudioPlayer.GetInstance().ResumeMusicFade(EmbeddedResourceLoader.ste(186397));
				int[] deletedIndices = null;
				// Any deleted-indices entry is taken out of wonReward before the dictionary goes
				// to the overlay, and is parsed by DefaultOptions.stm.
				if (wonReward.ContainsKey(SecondaryResourceLoader.bxs(9266)))
				{
					object deleted = wonReward[SecondaryResourceLoader.bxs(9266)];
					deletedIndices = DefaultOptions.stm(deleted);
					wonReward.Remove(SecondaryResourceLoader.bxs(9266));
				}
				DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(wonReward, SecondaryResourceLoader.bxs(109138), (Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(() =>
				{
					if (deletedIndices != null)
					{
						// When the overlay callback runs, it calls __n39683ac8c67cfb38c4500bd2
						// with the deleted indices if there are more than a loaded count.
						// Otherwise it calls __nd7fc808ff16cc2c88d1d4116.
						if (deletedIndices.Length > EmbeddedResourceLoader.bxn(186457))
						{
							lobby.__n39683ac8c67cfb38c4500bd2(deletedIndices);
							return;
						}
					}
					lobby.__nd7fc808ff16cc2c88d1d4116();
				}));
				return;
			}
			float nextFrame = frame + EmbeddedResourceLoader.bxn(186401);
			// t is the fraction of the current step that has passed, clamped to loaded bounds. For
			// example, with a step of 0.02 and elapsed 0.05, frame is 2 and t is 0.5.
			float t = (elapsed - frame * timeStep) / timeStep;
			if (EmbeddedResourceLoader.bxn(186405) > t)
			{
				t = EmbeddedResourceLoader.bxn(186409);
			}
			if (EmbeddedResourceLoader.bxn(186413) < t)
			{
				t = EmbeddedResourceLoader.bxn(186417);
			}
			// Linear blend of the two recorded samples on each side of the current time.
			float wheelAngle = (wheelAngles[frame] * (EmbeddedResourceLoader.bxn(186421) - t) + wheelAngles[(int)nextFrame] * t);
			float handAngle = (handAngles[frame] * (EmbeddedResourceLoader.bxn(186425) - t) + handAngles[(int)nextFrame] * t);
			wheel.cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis(wheelAngle, new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(186429), EmbeddedResourceLoader.bxn(186433), EmbeddedResourceLoader.bxn(186437)));
			hand.cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis(handAngle, new UnityEngine.Vector3(EmbeddedResourceLoader.bxn(186441), EmbeddedResourceLoader.bxn(186445), EmbeddedResourceLoader.bxn(186449)));
		}
	}
}
