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
	private bool[] slotInUse;
	private DFTop top;
	private bool[] isMoving;
	private bool[] quickFade;
	private TrajectoryCalculator[] trajectories;
	private Vector2[] startPositions;
	private Vector2[] targetPositions;
	private Vector3[] rewardValues;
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
			rewardItems[j] = (DFRewardItem)FindChild("li" + j);
			rewardSprites[j] = (JSprite)FindChild("linl" + j);
		}
	}

	public virtual void SetTop(DFTop dfTop)
	{
		top = dfTop;
	}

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
						int k = u / 6;

						if (j == 0)
							k = u - k * (6 - 1);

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
					if (next_la_index >= num2eff.Count)
					{
						break;
					}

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
			int u_remaining_num = num2eff.Count - next_la_index;
			int n2 = u / u_remaining_num;

			for (int j = next_la_index; j < num2eff.Count; j = j + 1)
			{
				// 余りを足しておく 

				if (j == num2eff.Count - 1)
					n2 = u - n2 * (u_remaining_num - 1);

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
	}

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
				float distance = -trajectory.GetDistance();
				Vector2 direction = this.targetPositions[k] - this.startPositions[k];
				direction.Normalize();
				float progress = trajectory.GetProgress();

				if (!(progress <= 1))
					progress = 1;
				
				Vector2 sideOffset = new Vector2(direction.y, -direction.x) * Mathf.Sin(progress * 3.1412f);

				if (!(direction.x <= 0))
					sideOffset = sideOffset * 2;
				
				if (!quickFade[k])
				{
					if (!(progress <= 0.8f))
						rewardItems[k].SetAlpha(400 - (progress - 0.8f) / 0.2f * 400);
				}
				else if (!(progress <= 0.2f))
					rewardItems[k].SetAlpha(400 - (progress - 0.2f) * 1.25f);

				Vector2 vector = this.startPositions[k] + direction * distance + sideOffset * 10f;
				rewardItems[k].SetPosition(new Vector4(0, 0, vector.x, vector.y));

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
			SetForcedUpdate(true);
	}

	public virtual int TrySpawnItem(Vector2 vector)
	{
		int num = AcquireFreeSlot();

		if (num < 0)
			return -1;
		
		StartCoroutine_Auto(MoveItemRoutine(vector, new Vector2(0, -1), num));
		
		return num;
	}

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
}
