/*
 * Manages a board's three monster seals and six reward slots whose items pop out of a position,
 * fly to a DFTop and credit it when they arrive. Each slot index addresses parallel arrays: item,
 * sprite, reserved flag, trajectory, start and target, and reward value. AcquireFreeSlot reserves
 * an index, and it is freed again on arrival in OnTick, by ApplyItemEffects, by ResetItems, or by
 * the cleanup at the end of SpawnWithCoroutines. A spawn coroutine waits a delay, shows the item,
 * shakes it to a scatter point, and then LaunchItem hands it to OnTick, which moves it along a
 * curved path every tick. OnInitialize must run before anything else, and SetTop must run before
 * any item arrives.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Core;
using JsonFx.Json;

[Serializable]
public partial class DFBoardItemManager : JObject
{
	private DFMonsterSeal[] seals;
	private bool[] sealUsed;
	private DFRewardItem[] rewardItems;
	private JSprite[] rewardSprites;
	/// <summary>
	/// Reserved flag per slot, set by AcquireFreeSlot.
	/// </summary>
	private bool[] slotInUse;
	private DFTop top;
	private bool[] isMoving;
	/// <summary>
	/// True for items spawned without itemData; OnTick then fades them after 20% progress instead
	/// of 80%.
	/// </summary>
	private bool[] quickFade;
	/// <summary>
	/// Non-null only while a slot is in flight; OnTick skips slots whose entry is null.
	/// </summary>
	private TrajectoryCalculator[] trajectories;
	private Vector2[] startPositions;
	private Vector2[] targetPositions;
	/// <summary>
	/// Per-slot (u, l, count) passed to top.AddProgress when that slot's flight ends.
	/// </summary>
	private Vector3[] rewardValues;
	/// <summary>
	/// Slot last shown by MoveItemRoutine; ApplyItemEffects acts on this slot.
	/// </summary>
	private int effectIndex;

	public DFBoardItemManager()
	{
	}

	public override void OnInitialize()
	{
		seals = new DFMonsterSeal[3];
		sealUsed = new bool[seals.Length];

		for (int i = 0; i < seals.Length; i = i + 1)
		{
			seals[i] = FindChild("m" + i) as DFMonsterSeal;
		}

		// Every per-slot array below is sized from rewardItems, so all of them share slot indexes
		// 0 to 5.
		rewardItems = new DFRewardItem[6];
		rewardSprites = new JSprite[rewardItems.Length];
		slotInUse = new bool[rewardItems.Length];
		isMoving = new bool[rewardItems.Length];
		quickFade = new bool[rewardItems.Length];
		trajectories = new TrajectoryCalculator[rewardItems.Length];
		startPositions = new Vector2[rewardItems.Length];
		targetPositions = new Vector2[rewardItems.Length];
		rewardValues = new Vector3[rewardItems.Length];

		for (int j = 0; j < rewardItems.Length; j = j + 1)
		{
			// Direct casts throw if a child with this name has another type.
			rewardItems[j] = (DFRewardItem)FindChild("li" + j);
			rewardSprites[j] = (JSprite)FindChild("linl" + j);
		}
	}

	public virtual void SetTop(DFTop dfTop)
	{
		top = dfTop;
	}

	/// <summary>
	/// Hides every seal and slot, and clears all reservations and flights. Depth goes to -10000,
	/// while spawned items use -10. Forced update is switched on so the next OnTick runs, finds
	/// nothing moving and switches it off again.
	/// </summary>
	public virtual void ResetItems()
	{
		for (int i = 0; i < seals.Length; i = i + 1)
		{
			seals[i].Refresh();
			seals[i].SetVisible(false);
			sealUsed[i] = false;
		}

		for (int j = 0; j < rewardItems.Length; j = j + 1)
		{
			rewardItems[j].ClearEffects();
			rewardSprites[j].ClearEffects();
			rewardItems[j].SetDepth((float)-10000);
			rewardSprites[j].SetDepth((float)-10000);
			rewardItems[j].SetVisible(false);
			rewardSprites[j].SetVisible(false);
			slotInUse[j] = false;
			isMoving[j] = false;
			quickFade[j] = false;
			trajectories[j] = null;
		}

		effectIndex = 0;
		SetForcedUpdate(true);
	}

	/// <summary>
	/// Only the first key of each dictionary is read, because of the break at the end. Each spawn
	/// is delayed 0.1 s more than the one before, and its pop point is scattered up to 0.2 either
	/// side on x.
	/// </summary>
	public virtual void SpawnFromDictionary(Vector2 posi, Dictionary<string, object> itemData)
	{
		Dictionary<string, object>[] itemDataArr = StringTable2.ToDictionaryArray(itemData);

		if (itemDataArr == null)
			return;

		float time_interval = 0.1f;
		float time_offset = 0;

		for (int i = 0; i < itemDataArr.Length; i = i + 1)
		{
			foreach (string key in itemDataArr[i].Keys)
			{
				if (key == "u")
				{
					int u = DefaultOptions.ToInt(itemDataArr[i]["u"]);

					for (int j = 0; j < 6; j = j + 1)
					{
						// Splits u into six pieces and gives the remainder to the first. For u =
						// 20, k = 3 and the first piece gets 20 - 3*5 = 5, so 5 + 3*5 = 20. Each
						// piece is sent with l fixed at 2.
						int k = u / 6;

						if (j == 0)
							k = u - k * (6 - 1);

						// SpawnItem drops a piece silently when all six slots are already
						// reserved.
						SpawnItem(posi,
							k,
							2,
							null,
							time_offset,
							new Vector2(posi.x + (UnityEngine.Random.value - 0.5f) * 0.4f, posi.y),
							0.3f);

						time_offset = time_offset + time_interval;
					}
				}
				else if (key == "l")
				{
					SpawnItem(posi,
						1,
						DefaultOptions.ToInt(itemDataArr[i]["l"]),
						null,
						time_offset,
						new Vector2(posi.x + (UnityEngine.Random.value - 0.5f) * 0.4f, posi.y),
						0.3f);

					time_offset = time_offset + time_interval;
				}
				else
				{
					SpawnItem(posi,
						0,
						0,
						itemDataArr[i],
						time_offset,
						new Vector2(posi.x + (UnityEngine.Random.value - 0.5f) * 0.4f, posi.y),
						0.3f);

					time_offset = time_offset + time_interval;
				}

				break;
			}
		}
	}

	/// <summary>
	/// Reserves every free slot up front and then fills them in order. First comes one item per key
	/// other than u and l, then a single coin item for l, then the u total split over the slots
	/// that remain. Values for u and l are not spawned as they are read; only the last value seen
	/// for each is kept.
	/// </summary>
	public virtual void SpawnWithCoroutines(Vector2 posi, Dictionary<string, object> itemData)
	{
		Dictionary<string, object>[] itemDataArr = StringTable2.ToDictionaryArray(itemData);

		if (itemDataArr == null)
		{
			return;
		}

		List<int> num2eff = new List<int>();
		int num2;

		for (;;)
		{
			num2 = AcquireFreeSlot();

			if (num2 < 0)
			{
				break;
			}

			num2eff.Add(num2);

			if (num2eff.Count > 7)
			{
				break;
			}
		}

		int u = 0;
		int l = 0;
		int next_la_index = 0;

		float rate = 1.5f;
		float rate_y = 2.0f;
		float time_interval = 0.2f;
		float time_offset = 0.6f;
		float rot_init = 0;

		for (int i = 0; i < itemDataArr.Length; i = i + 1)
		{
			foreach (string key in itemDataArr[i].Keys)
			{
				if (key == "u")
					u = DefaultOptions.ToInt(itemDataArr[i]["u"]);
				else if (key == "l")
					l = DefaultOptions.ToInt(itemDataArr[i]["l"]);
				else
				{
					// Out of reserved slots: this stops the current dictionary's keys, and every
					// later dictionary hits the same check.
					if (next_la_index >= num2eff.Count)
					{
						break;
					}

					// The delay grows by 0.2 s per slot used. The pop point lands up to 0.75
					// either side of posi and up to 2 below it, is reached over 0.6 s, and has no
					// rotation.
					StartCoroutine_Auto(SpawnItemRoutine(posi,
						0,
						0,
						itemDataArr[i], 
						num2eff[next_la_index],
						time_interval * next_la_index, 
						new Vector2(posi.x + (UnityEngine.Random.value - 0.5f) * rate, posi.y + UnityEngine.Random.value * -rate_y),
						time_offset, 
						rot_init));
					next_la_index++;
				}
			}
		}

		// コインの出現 

		if (l > 0)
			if (next_la_index < num2eff.Count)
			{
				StartCoroutine_Auto(SpawnItemRoutine(posi,
					1,
					l,
					null,
					num2eff[next_la_index],
					time_interval * next_la_index, 
					new Vector2(posi.x + (UnityEngine.Random.value - 0.5f) * rate, posi.y + UnityEngine.Random.value * -rate_y),
					time_offset, 
					rot_init));
				next_la_index++;
			}

		// 宝箱の出現

		if (u > 0 && next_la_index < num2eff.Count)
		{
			// Splits u over the remaining slots and puts the remainder on the last one. For u = 10
			// over 3 slots: 3, 3, then 10 - 3*2 = 4.
			int u_remaining_num = num2eff.Count - next_la_index;
			int n2 = u / u_remaining_num;

			for (int j = next_la_index; j < num2eff.Count; j = j + 1)
			{
				// 余りを足しておく 

				if (j == num2eff.Count - 1)
					n2 = u - n2 * (u_remaining_num - 1);

				// next_la_index advances together with j, so num2eff[next_la_index] is the j-th
				// reserved slot.
				StartCoroutine_Auto(SpawnItemRoutine(posi,
					n2,
					0,
					null,
					num2eff[next_la_index],
					time_interval * next_la_index,
					new Vector2(posi.x + (UnityEngine.Random.value - 0.5f) * rate, posi.y + UnityEngine.Random.value * -rate_y),
					time_offset, 
					rot_init));

				next_la_index++;
			}
		}

		// Releases reservations that no spawn used, so other callers can take them.
		for (int r = next_la_index; r < num2eff.Count; r = r + 1)
			slotInUse[num2eff[r]] = false;
	}

	/// <summary>
	/// Does nothing when there is nothing to show. Otherwise it reserves a slot and starts the
	/// routine with rotation 1, or drops the spawn when all slots are taken.
	/// </summary>
	private void SpawnItem(Vector2 posi, int u, int l, Dictionary<string, object> itemData, float intervalSec, Vector2 target_offset, float moveTime)
	{
		if (itemData == null && u <= 0 && l <= 0)
		{
			return;
		}

		int rewardIndex = AcquireFreeSlot();

		if (rewardIndex < 0)
			return;
		
		StartCoroutine_Auto(SpawnItemRoutine(posi, u, l, itemData, rewardIndex, intervalSec, target_offset, moveTime, 1));
	}

	/// <summary>
	/// Linear scan that returns the lowest free slot after marking it reserved, or -1 when all are
	/// in use. The caller owns that slot until something releases it.
	/// </summary>
	private int AcquireFreeSlot()
	{
		int i = 0;

		for (; i < slotInUse.Length; )
		{
			if (!slotInUse[i])
			{
				slotInUse[i] = true;
				return i;
			}

			i = i + 1;
		}

		return -1;
	}

	/// <summary>
	/// Deactivates the first active seal before returning it, so repeated calls hand out different
	/// seals. Returns null when no seal is active.
	/// </summary>
	public virtual DFMonsterSeal FindReadySeal()
	{
		int i = 0;

		for (; i < seals.Length; i = i + 1)
		{
			if (seals[i].IsActive())
			{
				seals[i].Deactivate();
				return seals[i];
			}
		}

		return null;
	}

	public override void OnTick(float dt)
	{
		for (int k = 0; k < isMoving.Length; k = k + 1)
		{
			TrajectoryCalculator trajectory = trajectories[k];

			if (trajectory != null)
			{
				// The negated GetDistance value is the travel along the straight line from start
				// toward target.
				float distance = -trajectory.GetDistance();
				Vector2 direction = this.targetPositions[k] - this.startPositions[k];
				direction.Normalize();
				float progress = trajectory.GetProgress();

				if (!(progress <= 1))
					progress = 1;
				
				// Offset perpendicular to the path, scaled by Mathf.Sin(progress * 3.1412f). It is
				// zero at launch and about 1 at progress 0.5, which gives an arc. It is doubled
				// when the item heads right.
				Vector2 sideOffset = new Vector2(direction.y, -direction.x) * Mathf.Sin(progress * 3.1412f);

				if (!(direction.x <= 0))
					sideOffset = sideOffset * 2;
				
				if (!quickFade[k])
				{
					// Normal items keep their alpha until 80% progress and then ramp from 400 to
					// 0. At progress 0.9: 400 - 0.5*400 = 200.
					if (!(progress <= 0.8f))
						rewardItems[k].SetAlpha(400 - (progress - 0.8f) / 0.2f * 400);
				}
				else if (!(progress <= 0.2f))
					rewardItems[k].SetAlpha(400 - (progress - 0.2f) * 1.25f);

				// Multiplying sideOffset by 10 makes the arc peak about 10 units off the line, or
				// 20 when heading right.
				Vector2 vector = this.startPositions[k] + direction * distance + sideOffset * 10f;
				rewardItems[k].SetPosition(new Vector4(0, 0, vector.x, vector.y));

				// Finish is checked before Advance, so the final position is drawn before the slot
				// is freed. Crediting the reward calls top, which must already be set.
				if (trajectory.IsFinished())
				{
					isMoving[k] = false;
					trajectories[k] = null;
					slotInUse[k] = false;
					top.AddProgress((int)rewardValues[k].x, (int)rewardValues[k].y, (int)rewardValues[k].z);
					rewardItems[k].SetVisible(false);
				}
				else
					trajectory.Advance(dt);
			}
		}

		// Switches forced update off once no slot is moving; LaunchItem and ResetItems switch it
		// back on.
		bool bol2 = false;

		for (int i = 0; i < isMoving.Length; i = i + 1)
		{
			if (isMoving[i])
			{
				bol2 = true;
				break;
			}
		}

		if (!bol2)
			SetForcedUpdate(false);
	}

	/// <summary>
	/// Reserves a slot and shows its sprite moving 20 units along (0, -1) from vector. Returns the
	/// slot, or -1 when all slots are full. The slot stays reserved until ApplyItemEffects releases
	/// it.
	/// </summary>
	public virtual int TrySpawnItem(Vector2 vector)
	{
		int num = AcquireFreeSlot();

		if (num < 0)
			return -1;
		
		StartCoroutine_Auto(MoveItemRoutine(vector, new Vector2(0, -1), num));
		
		return num;
	}

	/// <summary>
	/// Plays a fade and a repeating scale on the slot recorded in effectIndex, then frees that
	/// slot. Because the second guard finds the slot free, calling this again does nothing.
	/// </summary>
	public virtual void ApplyItemEffects()
	{
		if (effectIndex < 0)
			return;

		if (!slotInUse[effectIndex])
			return;

		rewardItems[effectIndex].ClearEffects();
		rewardSprites[effectIndex].ClearEffects();
		rewardItems[effectIndex].AddEffect(new FadeTween(1f, 1f, 0.2f));
		rewardSprites[effectIndex].AddEffect(new FadeTween(1f, 1f, 0.2f));
		rewardItems[effectIndex].AddEffectWithRepeat(new ScaleTween(1, 0, 0.5f), 1f, true);
		rewardSprites[effectIndex].AddEffectWithRepeat(new ScaleTween(1, 0, 0.5f), 1f, true);
		slotInUse[effectIndex] = false;
	}
	public virtual void SetSource(DFTop dfTop)
	{
		SetTop(dfTop);
	}

	/// <summary>
	/// Forwards directly to SpawnFromDictionary.
	/// </summary>
	public virtual void __n6d7b54f0ec7443b5090dc85a(Vector2 posi, Dictionary<string, object> itemData)
	{
		SpawnFromDictionary(posi, itemData);
	}

	private System.Collections.IEnumerator SpawnItemRoutine(Vector2 posi, int u, int l, Dictionary<string, object> itemData, int rewardIndex, float intervalSec, Vector2 target_offset, float moveTime, float rot)
	{
		// Wraps the generator so StartCoroutine_Auto can run its enumerator.
		return new SpawnItemGenerator(posi, u, l, itemData, rewardIndex, intervalSec, target_offset, moveTime, rot, this).GetEnumerator();
	}

	private System.Collections.IEnumerator MoveItemRoutine(Vector2 posi, Vector2 direction, int rewardIndex)
	{
		return new MoveItemGenerator(posi, direction, rewardIndex, this).GetEnumerator();
	}

	// Starts the flight of a shown reward from its slot to the top bar (OnTick moves it and credits it on arrival).
	private void LaunchItem(int index, Vector2 from, float duration)
	{
		startPositions[index] = from;
		// The target is top's screen position relative to this object's. Without top the item
		// flies 200 units up, but OnTick still calls top on arrival.
		targetPositions[index] = top != null ? ((JObject)top).GetScreenPosition() - GetScreenPosition() : from + new Vector2(0f, 200f);
		// The trajectory gets the flight duration and the straight-line length of the path.
		trajectories[index] = new TrajectoryCalculator(duration, Vector2.Distance(startPositions[index], targetPositions[index]));
		isMoving[index] = true;
		SetForcedUpdate(true);
	}

	[Serializable]
	internal sealed class SpawnItemGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal Vector2 posi;
		internal int u;
		internal int l;
		internal Dictionary<string, object> itemData;
		internal int rewardIndex;
		internal float intervalSec;
		internal Vector2 targetOffset;
		internal float moveTime;
		internal float rot;
		internal DFBoardItemManager owner;

		public SpawnItemGenerator(Vector2 posi, int u, int l, Dictionary<string, object> itemData, int rewardIndex, float intervalSec, Vector2 targetOffset, float moveTime, float rot, DFBoardItemManager owner)
		{
			this.posi = posi;
			this.u = u;
			this.l = l;
			this.itemData = itemData;
			this.rewardIndex = rewardIndex;
			this.intervalSec = intervalSec;
			this.targetOffset = targetOffset;
			this.moveTime = moveTime;
			this.rot = rot;
			this.owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new SpawnItemEnumerator(this);
		}

		[Serializable]
		internal sealed class SpawnItemEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal SpawnItemGenerator args;
			internal DFRewardItem item;
			internal int count;

			public SpawnItemEnumerator(SpawnItemGenerator args)
			{
				this.args = args;
			}

			public override bool MoveNext()
			{
				// _state drives three stages. First wait intervalSec, then show the item and shake
				// it to targetOffset, wait moveTime, and finally launch it. State 1 means
				// finished.
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				return Yield(2, args.owner.StartCoroutine_Auto(args.owner.CreateStepSequence(0, args.intervalSec)));
			resume2:
				item = args.owner.rewardItems[args.rewardIndex];
				count = 0;
				// The item shows the first pair of itemData, else l, else u. Only the itemData
				// case records a count.
				if (args.itemData != null)
				{
					foreach (KeyValuePair<string, object> pair in args.itemData)
					{
						count = DefaultOptions.ToInt(pair.Value);
						item.SetItem(pair.Key, count, false);
						break;
					}
				}
				else if (args.l > 0)
				{
					item.SetItem("l", args.l, false);
				}
				else
				{
					item.SetItem("u", args.u, false);
				}
				// Stored for OnTick to credit on arrival; count is 0 unless itemData was given.
				args.owner.rewardValues[args.rewardIndex] = new Vector3(args.u, args.l, args.itemData != null ? count : 0);
				// Items from u or l, which have no itemData, use the early fade in OnTick.
				args.owner.quickFade[args.rewardIndex] = args.itemData == null;
				item.ClearEffects();
				item.cachedTransform.localRotation = Quaternion.AngleAxis(args.rot, Vector3.forward);
				item.SetPosition(new Vector4(0f, 0f, args.posi.x, args.posi.y));
				item.SetAlpha(1f);
				item.SetDepth(-10f);
				item.SetVisible(true);
				item.AddEffect(new ShakeTween(new Vector4(0f, 0f, args.targetOffset.x, args.targetOffset.y), args.moveTime));
				return Yield(3, args.owner.StartCoroutine_Auto(args.owner.CreateStepSequence(0, args.moveTime)));
			resume3:
				item.ClearEffects();
				// The flight starts where the shake ended and lasts 0.6 s.
				args.owner.LaunchItem(args.rewardIndex, args.targetOffset, 0.6f);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed class MoveItemGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal Vector2 posi;
		internal Vector2 direction;
		internal int rewardIndex;
		internal DFBoardItemManager owner;

		public MoveItemGenerator(Vector2 posi, Vector2 direction, int rewardIndex, DFBoardItemManager owner)
		{
			this.posi = posi;
			this.direction = direction;
			this.rewardIndex = rewardIndex;
			this.owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new MoveItemEnumerator(this);
		}

		[Serializable]
		internal sealed class MoveItemEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal MoveItemGenerator args;
			internal Vector2 target;

			public MoveItemEnumerator(MoveItemGenerator args)
			{
				this.args = args;
			}

			/// <summary>
			/// Shows the slot's sprite at posi and shakes it 20 units along direction over 0.3 s.
			/// It records the slot in effectIndex for ApplyItemEffects, waits 0.3 s, then clears
			/// the effects. The sprite stays visible afterwards.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				target = args.posi + args.direction * 20f;
				args.owner.rewardSprites[args.rewardIndex].ClearEffects();
				args.owner.rewardSprites[args.rewardIndex].SetPosition(new Vector4(0f, 0f, args.posi.x, args.posi.y));
				args.owner.rewardSprites[args.rewardIndex].SetAlpha(1f);
				args.owner.rewardSprites[args.rewardIndex].SetVisible(true);
				args.owner.rewardSprites[args.rewardIndex].AddEffect(new ShakeTween(new Vector4(0f, 0f, target.x, target.y), 0.3f));
				args.owner.effectIndex = args.rewardIndex;
				return Yield(2, args.owner.StartCoroutine_Auto(args.owner.CreateStepSequence(0, 0.3f)));
			resume2:
				args.owner.rewardSprites[args.rewardIndex].ClearEffects();
				return YieldDefault(1);
			}
		}
	}
}
