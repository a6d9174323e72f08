/*
 * Board setup and turn flow for a grid puzzle in which each character draws a path. PrepareBoard
 * loads the party from PlayerProgress into PlayerCharacters and the characters array, then resets
 * NPCs, bosses, allies, balloons, effects and per-turn fields. The Count and Is/Can predicates
 * read the three visibility flag arrays that ResetFlags fills, and TryMoveCharacter and
 * SetDragging gate input on those flags and on IsWaiting, IsCleared and OriginEvent. Drag and zoom
 * methods clamp a camera offset and queue tweens. The character routines change the tile map,
 * start hit reactions and refresh dungeonMaster's bottom bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;

public partial class DFBoardMaster : JObject
{
	/// <summary>
	/// Set back to zero by PrepareBoard along with the other per-stage counters.
	/// </summary>
	private int StageIndex;
	
	/// <summary>
	/// Rebuilds the whole board: the grids are cleared and the party is reloaded before any flag is
	/// reset. PlayerCharacters must hold at least as many entries as the track has steps, plus one
	/// more when a focus step exists, because slots are filled in that order with no bounds check.
	/// </summary>
	public virtual void PrepareBoard()
	{
		// The four grids are cleared first so nothing later reads tile, boost, blocked or
		// occupancy data left from the previous board.
		ClearTiles(TileIds);
		ClearTiles(BoostItemGrid);
		ClearTiles(BlockedGrid);
		ClearTiles(OccupancyGrid);
		// track supplies the party steps and focusStep an optional extra character. Both are read
		// before OnDispose runs.
		TutorialTrack track = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb();
		TutorialStep focusStep = PlayerProgress.mbt().__n2b4c342f5433ebe591a1da77();
		OnDispose();
		PerfectController.Setup();
		TutorialStep[] steps = track.__n3dae53a9e8006ebb10e79532();
		// characters holds only the track's steps. The focus character takes a PlayerCharacters
		// slot but is not added to this array.
		characters = new DFBoardCharacter[steps.Length];
		int n = 0;
		DFBoardCharacter common;
		// n counts the slots used. Slot n gets step n's sprite, marker, alpha and skill sources
		// and is linked back to this board.
		for (int num = 0; num < steps.Length; num++)
		{
			PlayerCharacters[n].LoadCharacterSprite(steps[num].__n36a9e7f1c95b82ffb99743e0(), EmbeddedResourceLoader.bxn(15609) != 0, EmbeddedResourceLoader.bxn(15613) != 0);
			PlayerCharacters[n].CreateMarker();
			PlayerCharacters[n].SetAlpha(EmbeddedResourceLoader.bxn(15617));
			PlayerCharacters[n].SetSkillSource(PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb(), n);
			characters[n] = PlayerCharacters[n];
			PlayerCharacters[n].AttachBoardMaster(this);
			PlayerCharacters[n].SetRunningSkillSource(PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb(), n);
			n++;
		}
		for (int r = 0; r < NpcCharacters.Length; r++)
		{
			NpcCharacters[r].ResetAllState();
			NpcCharacters[r].SetVisible(EmbeddedResourceLoader.bxn(15633) != 0);
			NpcCharacters[r].SetAlpha(EmbeddedResourceLoader.bxn(15637));
		}
		for (int r = 0; r < BossMonsters.Length; r++)
		{
			BossMonsters[r].SetVisible(EmbeddedResourceLoader.bxn(15649) != 0);
			BossMonsters[r].SetAlpha(EmbeddedResourceLoader.bxn(15653));
			BossMonsters[r].__n9ddee67f21f22b7d7795f6f6(EmbeddedResourceLoader.bxn(15657));
		}
		for (int r = 0; r < AllyCharacters.Length; r++)
		{
			AllyCharacters[r].ResetAllState();
			AllyCharacters[r].SetVisible(EmbeddedResourceLoader.bxn(15669) != 0);
		}
		// The focus character takes the slot right after the party. For example, with 3 steps it
		// uses PlayerCharacters[3], and n becomes 4.
		if (!RuntimeServices.EqualityOperator(focusStep, null))
		{
			PlayerCharacters[n].LoadCharacterSprite(focusStep.__n36a9e7f1c95b82ffb99743e0());
			FocusCharacter = PlayerCharacters[n];
			n++;
		}
		// Every slot from n onward is unused this stage and is reset so no state carries over.
		int num2 = n;
		while (num2 < PlayerCharacters.Length)
		{
			PlayerCharacters[num2].ResetAllState();
			num2++;
		}
		// All slots, used or not, get the same visibility and have hop, path, balloon and hit
		// effect cleared.
		for (int j = 0; j < PlayerCharacters.Length; j++)
		{
			common = PlayerCharacters[j];
			common.SetVisible(EmbeddedResourceLoader.bxn(15689) != 0);
			common.ResetHop();
			common.ClearPath();
			common.HideSpeechBalloon();
			common.StopHitEffect();
		}
		for (int k = 0; k < TextBaloons.Length; k++)
		{
			TextBaloons[k].SetVisible(false);
		}
		// Set back to zero after every balloon is hidden.
		BaloonCursor = 0;
		for (int l = 0; l < boostItems.Length; l++)
		{
			boostItems[l].SpawnMarker();
		}
		for (int m = 0; m < EffectObjects.Length; m++)
		{
			EffectObjects[m].SetVisible(false);
		}
		CharacterRoot.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(15733), EmbeddedResourceLoader.bxn(15737), EmbeddedResourceLoader.bxn(15741), EmbeddedResourceLoader.bxn(15745)));
		MapRoot.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(15749), EmbeddedResourceLoader.bxn(15753), EmbeddedResourceLoader.bxn(15757), EmbeddedResourceLoader.bxn(15761)));
		board.SetVisible(false);
		board.DisableCursor();
		HitManager.ResetState();
		HitManager.SetupSprites();
		ItemManager.ResetItems();
		Chest.ResetChest(EmbeddedResourceLoader.bxn(15769) != 0);
		for (int m = 0; m < Monsters.Length; m++)
		{
			Monsters[m].SetVisible(false);
		}
		// Slots 0 to 3 each get their own colour and every later slot shares one colour.
		// ExpandPath and the board painting index this table by tile id.
		for (int m = 0; m < tileColors.Length; m++)
		{
			if (m == 0)
			{
				tileColors[m] = new Color(EmbeddedResourceLoader.ste(15789), EmbeddedResourceLoader.ste(15793), EmbeddedResourceLoader.ste(15797));
			}
			else if (m == 1)
			{
				tileColors[m] = new Color(EmbeddedResourceLoader.ste(15805), EmbeddedResourceLoader.ste(15809), EmbeddedResourceLoader.ste(15813));
			}
			else if (m == 2)
			{
				tileColors[m] = new Color(EmbeddedResourceLoader.ste(15821), EmbeddedResourceLoader.ste(15825), EmbeddedResourceLoader.ste(15829));
			}
			else if (m == 3)
			{
				tileColors[m] = new Color(EmbeddedResourceLoader.ste(15837), EmbeddedResourceLoader.ste(15841), EmbeddedResourceLoader.ste(15845));
			}
			else
			{
				tileColors[m] = new Color(EmbeddedResourceLoader.ste(15849), EmbeddedResourceLoader.bxn(15853), EmbeddedResourceLoader.ste(15857));
			}
		}
		// Turn state returns to its idle values. TurnCallback, OrderedIndices and LastEventName
		// are cleared to null.
		IsPlayerTurn = false;
		IsEnemyTurn = false;
		RetryLimit = 0;
		Cooldown = 0;
		Duration = 0;
		TurnCallback = null;
		CurrentLevel = 0;
		StageIndex = 0;
		OrderedIndices = null;
		HasPendingAction = false;
		LastEventName = null;
		// SpawnedRoot is only created, and started inactive, when the party track reports this
		// flag.
		if (PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__ne1f45a611e007e297bc0ed3e())
		{
			SpawnedRoot = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(9829), CharacterRoot.cachedTransform);
			SpawnedRoot.SetActive(false);
		}
		ProjectileController.UpdateProjectiles();
	}
	
	/// <summary>
	/// All three counters start at 1 and add one for each true flag. A result of 1 therefore means
	/// no flag in the array is set, and the ready checks below test exactly that.
	/// </summary>
	public virtual int CountLocked()
	{
		int num = 1;
		for (int i = 0; i < PlayerVisible.Length; i++)
		{
			if (PlayerVisible[i])
			{
				num++;
			}
		}
		return num;
	}
	
	/// <summary>
	/// Same counting scheme as CountLocked, over NpcVisible.
	/// </summary>
	public virtual int CountRevealed()
	{
		int num = 1;
		for (int i = 0; i < NpcVisible.Length; i++)
		{
			if (NpcVisible[i])
			{
				num++;
			}
		}
		return num;
	}
	
	/// <summary>
	/// Same counting scheme as CountLocked, over EnemyVisible.
	/// </summary>
	public virtual int CountVisited()
	{
		int num = 1;
		for (int i = 0; i < EnemyVisible.Length; i++)
		{
			if (EnemyVisible[i])
			{
				num++;
			}
		}
		return num;
	}
	
	/// <summary>
	/// True only when no EnemyVisible or PlayerVisible flag is set, IsInitialized is false, and
	/// either AllTargetsCleared or CanContinue returns true. Each test runs only if the one before
	/// it passed.
	/// </summary>
	public virtual bool IsReadyToMove()
	{
		bool flag = CountVisited() == 1;
		if (flag)
		{
			flag = CountLocked() == 1;
		}
		if (flag)
		{
			flag = !IsInitialized;
		}
		if (flag)
		{
			flag = AllTargetsCleared();
			if (!flag)
			{
				flag = CanContinue();
			}
		}
		return flag;
	}
	
	/// <summary>
	/// Needs the same two empty flag arrays, plus a placeable tile, IsInitialized false, targets
	/// still left and IsSkipping set. Later tests are skipped once one fails.
	/// </summary>
	public virtual bool IsPlayerReady()
	{
		bool flag = CountVisited() == 1;
		if (flag)
		{
			flag = CountLocked() == 1;
		}
		if (flag)
		{
			flag = HasPlaceableTile();
		}
		if (flag)
		{
			flag = !IsInitialized;
		}
		if (flag)
		{
			flag = !AllTargetsCleared();
		}
		if (flag)
		{
			flag = IsSkipping;
		}
		return flag;
	}
	
	/// <summary>
	/// Besides the empty-flag checks, TurnLimit must be below a loaded limit, the tile map flag
	/// must match a loaded value once mapped to 0 or 1, and the HUD must be hidden.
	/// </summary>
	public virtual bool CanUseSpecial()
	{
		bool flag = CountVisited() == 1;
		if (flag)
		{
			flag = CountLocked() == 1;
		}
		if (flag)
		{
			flag = TurnLimit < EmbeddedResourceLoader.bxn(15989);
		}
		if (flag)
		{
			// The bool is turned into 0 or 1 so it can be compared with the loaded integer.
			flag = (GetTileMap().__n92de4f26e58b78f2326b1093() ? 1 : 0) == EmbeddedResourceLoader.bxn(15993);
		}
		if (flag)
		{
			flag = !ShowHud;
		}
		return flag;
	}
	
	/// <summary>
	/// Sets every flag in the three visibility arrays back to true. The loop uses PlayerVisible's
	/// length, so NpcVisible and EnemyVisible must be at least that long.
	/// </summary>
	public virtual void ResetFlags()
	{
		IsBoardReady = false;
		IsWaiting = false;
		IsInitialized = false;
		IsSkipping = false;
		int num = 0;
		while (num < PlayerVisible.Length)
		{
			PlayerVisible[num] = true;
			NpcVisible[num] = true;
			EnemyVisible[num] = true;
			num++;
		}
	}
	
	/// <summary>
	/// Uses a loaded constant for the idle flag.
	/// </summary>
	public virtual void ResetBoard()
	{
		ResetBoard(EmbeddedResourceLoader.bxn(16097) != 0);
	}
	
	/// <summary>
	/// Clears the finished, pause and turn counters. When idle is true, each character the tile map
	/// does not flag by index gets its idle animation.
	/// </summary>
	public virtual void ResetBoard(bool idle)
	{
		IsFinished = false;
		TurnLimit = 0;
		RoundCount = 0;
		IsPaused = false;
		if (idle)
		{
			for (int num = 0; num < characters.Length; num++)
			{
				if (GetTileMap().__n02f4d0509942c6181f37f081(num))
				{
					continue;
				}
				characters[num].SetIdleAnimation();
			}
		}
	}
	
	/// <summary>
	/// The running flag is stored straight into IsFinished.
	/// </summary>
	public virtual void SetRunning(bool running)
	{
		IsFinished = running;
	}
	
	/// <summary>
	/// Starts MoveRoutine for idx and returns true only when every guard passes. Valid indexes are
	/// party slots below characters.Length and the single extra index GameConfig.reg. The extra
	/// index also needs a focus entry in PlayerProgress and a PlayerProgress flag.
	/// </summary>
	public virtual bool TryMoveCharacter(int idx)
	{
		// Input is refused while waiting or while CanMove is set.
		if (IsWaiting || CanMove)
		{
			return false;
		}
		// Rejects indexes in the gap between the party size and GameConfig.reg. Indexes at or
		// above reg fall through to the next check.
		if (characters.Length <= idx && idx < GameConfig.reg)
		{
			return false;
		}
		if (idx == GameConfig.reg && RuntimeServices.EqualityOperator(PlayerProgress.mbt().__n36a9e7f1c95b82ffb99743e0(), null))
		{
			return false;
		}
		TutorialTrack track = GetTileMap();
		// A party slot must also pass the tile map's per-index check.
		if (idx < characters.Length && !track.__n79c2a5503350b435a0038d95(idx))
		{
			return false;
		}
		if (idx == GameConfig.reg && !PlayerProgress.mbt().__n67586e98fad27da0b9968bc0())
		{
			return false;
		}
		// Any monster target held by eventController is reset before the move starts.
		if (eventController.HasMonsterTarget())
		{
			eventController.ResetCharacters();
		}
		StartCoroutine_Auto(MoveRoutine(idx));
		return true;
	}
	
	/// <summary>
	/// MoveRoutine, TurnRoutine and the other IEnumerator methods below each wrap a helper routine
	/// object that is built with this board.
	/// </summary>
	private IEnumerator MoveRoutine(int direction)
	{
		return new MoveCharacterRoutine2(direction, this).GetEnumerator();
	}
	
	public virtual IEnumerator TurnRoutine()
	{
		return new TargetSelectRoutine(this).GetEnumerator();
	}
	
	/// <summary>
	/// IsCleared is forced to false before the check runs, so that call always sees the cleared
	/// state as off. Only then is the requested value stored.
	/// </summary>
	public virtual void SetDragging(bool flow)
	{
		IsCleared = false;
		bool flag = __nc3c2c3dcff3b4badbcd94162(false);
		IsCleared = flow;
		if (flow)
		{
			bool flag2 = !RuntimeServices.EqualityOperator(OriginParty, null);
			if (flag2)
			{
				flag2 = OriginParty.__n4bf5122f344554c53bde2ebb();
			}
			// suppressed starts from the origin party's flag. A FloorLayout or OriginEvent
			// replaces it with a loaded value, and OriginEvent wins because it is checked last.
			bool suppressed = flag2;
			if (FloorLayout != null)
			{
				suppressed = EmbeddedResourceLoader.bxn(16165) != 0;
			}
			if (OriginEvent != null)
			{
				suppressed = EmbeddedResourceLoader.bxn(16169) != 0;
			}
			if (!suppressed)
			{
				// A delay of zero or less skips the queue call.
				float num = PlayerProgress.mbt().__na21b15937d09462bef92a1f7();
				if (!(num <= 0f))
				{
					// Both branches use the same key string, so a change to the key must be made
					// in both places.
					DelayedTextQueue.byb().__nc555eab45d08845ae9f10d45(num, "MirrorQueCam", false);
				}
			}
		}
		else
		{
			DelayedTextQueue.byb().__n9652595f37edd08c51dfa265("MirrorQueCam");
		}
		// Occupancy is rebuilt and the two-second fade started only when the earlier check passed
		// and flow turned IsCleared on.
		if (flag && IsCleared)
		{
			UpdateOccupancy();
			StartCoroutine_Auto(FadeRoutine(2f));
		}
	}
	
	/// <summary>
	/// Clears every TileScores cell owned by an index that has neither acted nor has its
	/// PlayerVisible flag set. Those cells are set to -1, repainted unless they are that index's
	/// start or end position, and the index's path in PathSetsA is dropped.
	/// </summary>
	private void UpdateOccupancy()
	{
		board.ResetGroups(false);
		int num = 0;
		while (num < TileScores.GetLength(0))
		{
			for (int i = 0; i < TileScores.GetLength(1); i++)
			{
				int num2 = TileScores[num, i];
				// Negative scores mark free cells. Indexes that have acted, or whose flag is set,
				// keep their cells.
				if (num2 >= 0 && !ActedFlags[num2] && !PlayerVisible[num2])
				{
					TileScores[num, i] = -1;
					// Cells are built as (row, column), matching how startPositions and
					// endPositions are compared here.
					if (startPositions[num2] != new Vector2(num, i))
					{
						if (endPositions[num2] != new Vector2(num, i))
						{
							board.PaintCell(new Vector2(num, i), false);
						}
					}
					PathSetsA[num2] = null;
				}
			}
			num++;
		}
	}
	
	public virtual IEnumerator FadeRoutine(float triggerTime)
	{
		return new TimedMoveRoutine(triggerTime, this).GetEnumerator();
	}
	
	/// <summary>
	/// The first cell must hold a tile id that has not acted. The interior cells, meaning all but
	/// the first and last, may pass at most one other tile id. Any cell without a tile id must be
	/// unscored or scored to the id currently being traced. The last cell is never checked.
	/// </summary>
	private bool ValidatePath(Vector2[] path)
	{
		// num is the tile id currently being traced. num2 is -1 before any interior tile id is
		// met, 0 after meeting the start id again, and 1 after switching to a second id.
		int num = TileIds[(int)path[0].x, (int)path[0].y];
		int num2 = -1;
		if (num < 0)
		{
			Debug.LogError("ERROR: No start Index");
			return false;
		}
		if (ActedFlags[num])
		{
			return false;
		}
		int num4 = 1;
		while (num4 < path.Length - 1)
		{
			int num5 = TileIds[(int)path[num4].x, (int)path[num4].y];
			// Only ids from 0 up to TileKindLimit count as tiles here. Every other value falls
			// back to the score check.
			if (num5 >= 0 && num5 < TileKindLimit)
			{
				if (num5 != num)
				{
					// A third distinct id is an error. For example, starting at id 2, meeting id 3
					// is allowed, but meeting id 4 afterwards fails.
					if (num2 == 1)
					{
						Debug.LogError("ERROR: Player IDs don't match");
						return false;
					}
					num = num5;
					num2 = 1;
					if (ActedFlags[num])
					{
						Debug.LogError("ERROR: second Index Granted");
						return false;
					}
				}
				else
				{
					// Once switched to a second id, meeting that id again is also rejected.
					if (num2 == 1)
					{
						Debug.LogError("ERROR: Already have second path going");
						return false;
					}
					num2 = 0;
				}
			}
			else
			{
				// For a cell without a tile id, a score from a different id means the path crosses
				// another path.
				num5 = TileScores[(int)path[num4].x, (int)path[num4].y];
				if (num5 >= 0 && num5 != num)
				{
					return false;
				}
			}
			num4++;
		}
		return true;
	}
	
	/// <summary>
	/// Clears the turn counters and the waiting flag, resets every character's damage number and
	/// clears the bottom bar's chain. Null characters is tolerated.
	/// </summary>
	private void ResetTurnState()
	{
		TurnLimit = 0;
		RoundCount = 0;
		IsWaiting = false;
		if (characters != null)
		{
			for (int i = 0; i < characters.Length; i++)
			{
				characters[i].ResetDamageNumber();
			}
		}
		dungeonMaster.GetBottom().ClearChain();
	}
	
	/// <summary>
	/// True when cleared, or when an origin event has a pending action, provided the board is not
	/// initialized and targets remain.
	/// </summary>
	private bool CanSkipTurn()
	{
		bool flag = IsCleared;
		if (!flag)
		{
			flag = !RuntimeServices.EqualityOperator(OriginEvent, null);
			if (flag)
			{
				flag = HasPendingAction;
			}
		}
		if (flag)
		{
			flag = !IsInitialized;
		}
		if (flag)
		{
			flag = !AllTargetsCleared();
		}
		return flag;
	}
	
	private IEnumerator ProcessRoutine(int startOffset, Dictionary<string, object> bInfo, string[] newPlayers, Vector4[] terrainInfos, float delay, Vector2 newIndex, Vector2[] sequence, System.Collections.Generic.List<System.Collections.Generic.List<int>> groups, System.Collections.Generic.List<System.Collections.Generic.List<Vector2>> routes, System.Collections.Generic.List<int> order, System.Collections.Generic.List<System.Collections.Generic.List<int>> extraGroups)
	{
		return new PathRoutine(startOffset, bInfo, newPlayers, terrainInfos, delay, newIndex, sequence, this).GetEnumerator();
	}
	
	private IEnumerator PanRoutine(float delay, Vector2 target, bool towardsUser)
	{
		return new SlideRoutine(delay, target, towardsUser, this).GetEnumerator();
	}
	
	/// <summary>
	/// Pans with DefaultSpeed as the zoom level.
	/// </summary>
	public virtual void DragTo(Vector2 fingerPos, float moveTime, float timeScale)
	{
		DragToZoomed(fingerPos, DefaultSpeed, moveTime, timeScale);
	}
	
	/// <summary>
	/// Does nothing while Finished is set. Otherwise the offset from a fixed screen point to the
	/// finger is clamped per axis to plus or minus a limit that grows with zoom, and a scale tween
	/// and a position tween are queued. For example, if the helper returns (100, 50) and zoom is
	/// 0.3, the limit is (200, 100), so an offset of (250, -30) becomes (200, -30).
	/// </summary>
	public virtual void DragToZoomed(Vector2 fingerPos, float zoom, float moveTime, float timeScale)
	{
		if (Finished)
		{
			return;
		}
		TimeScale = zoom;
		// The limit scales linearly from zero at zoom 0.1. At zoom 0.1 every offset is clamped to
		// zero, so there is no pan.
		Vector2 vector = __n7eddc22b5fb2e3edcb7fbd4f() * (zoom - 0.1f) / 0.1f;
		Vector2 vector2 = GetScreenPositionFor(new Vector4(EmbeddedResourceLoader.bxn(16345), EmbeddedResourceLoader.bxn(16349), EmbeddedResourceLoader.bxn(16353), EmbeddedResourceLoader.bxn(16357)));
		Vector2 vector3 = vector2 - fingerPos;
		if (!(Mathf.Abs(vector3.x) <= vector.x))
		{
			if (!(vector3.x >= 0f))
			{
				vector3.x = 0f - vector.x;
			}
			else
			{
				vector3.x = vector.x;
			}
		}
		if (!(Mathf.Abs(vector3.y) <= vector.y))
		{
			if (!(vector3.y >= 0f))
			{
				vector3.y = 0f - vector.y;
			}
			else
			{
				vector3.y = vector.y;
			}
		}
		// A time scale of zero or less leaves the local time scale unchanged.
		if (!(timeScale <= 0f))
		{
			SetLocalTimeScale(timeScale);
		}
		ClearEffects();
		AddEffect(new FadeTween(GetScaleX(), zoom, moveTime, false));
		AddEffect(new ShakeTween(BoardBounds + new Vector4(0f, 1f, vector3.x, vector3.y), moveTime));
		// Blocks further drags until ZoomToSmooth clears the flag.
		Finished = true;
	}
	
	/// <summary>
	/// Uses the same clamp as DragToZoomed, but with the stored TimeScale. It ignores Finished and
	/// queues only the position tween.
	/// </summary>
	public virtual void DragMove(Vector2 fingerPos, float delayInterval)
	{
		Vector2 vector = __n7eddc22b5fb2e3edcb7fbd4f() * (TimeScale - 0.1f) / 0.1f;
		Vector2 vector2 = GetScreenPositionFor(new Vector4(EmbeddedResourceLoader.bxn(16397), EmbeddedResourceLoader.bxn(16401), EmbeddedResourceLoader.bxn(16405), EmbeddedResourceLoader.bxn(16409)));
		Vector2 vector3 = vector2 - fingerPos;
		if (!(Mathf.Abs(vector3.x) <= vector.x))
		{
			if (!(vector3.x >= 0f))
			{
				vector3.x = 0f - vector.x;
			}
			else
			{
				vector3.x = vector.x;
			}
		}
		if (!(Mathf.Abs(vector3.y) <= vector.y))
		{
			if (!(vector3.y >= 0f))
			{
				vector3.y = 0f - vector.y;
			}
			else
			{
				vector3.y = vector.y;
			}
		}
		ClearEffects();
		AddEffect(new ShakeTween(BoardBounds + new Vector4(0f, 1f, vector3.x, vector3.y), delayInterval));
	}
	
	public virtual void ZoomTo(float height)
	{
		ZoomToSmooth(height, 0f);
	}
	
	/// <summary>
	/// A positive height queues tweens back to BoardBounds, with ClearFinishedFlag as the
	/// completion callback. Zero or less snaps to BoardBounds at once and clears Finished directly.
	/// </summary>
	public virtual void ZoomToSmooth(float height, float moveTime)
	{
		ClearEffects();
		if (!(height <= 0f))
		{
			if (!(moveTime > EmbeddedResourceLoader.bxn(16437)))
			{
				ClearEffects();
			}
			AddEffectWithDuration(new ShakeTween(BoardBounds, height), moveTime);
			AddEffectWithDurationAndCallback(new FadeTween(GetScaleX(), 0f, height, true), moveTime, true, new CallableWrapper(ClearFinishedFlag));
		}
		else
		{
			SetPosition(BoardBounds);
			__n9ddee67f21f22b7d7795f6f6(EmbeddedResourceLoader.bxn(16453));
			Finished = false;
		}
	}
	
	private IEnumerator ZoomRoutine(float theDelay)
	{
		return new DelayRoutine(theDelay, this).GetEnumerator();
	}
	
	public virtual IEnumerator ShowDialogRoutine(int startOffset, string[] newPlayers, Vector2[] sequence, Vector2 newIndex, Dictionary<string, object> bInfo)
	{
		return new CharacterPlacementRoutine(startOffset, newPlayers, sequence, newIndex, bInfo, this).GetEnumerator();
	}
	
	/// <summary>
	/// The tile map, sound and hit reactions are all handled during this call. The returned
	/// enumerator is empty, so yielding on it adds no wait. The same holds for the next three
	/// routines.
	/// </summary>
	public virtual IEnumerator ResetAllCharactersRoutine(int trgTileNum)
	{
		NextTickId();
		DFAudioPlayer.GetInstance().PlaySfx("silence");
		GetTileMap().__n36137e914a7dc19b93434096(trgTileNum);
		for (int i = 0; i < characters.Length; i++)
		{
			if (!GetTileMap().__n02f4d0509942c6181f37f081(i))
			{
				characters[i].StartHitReaction(trgTileNum);
			}
		}
		dungeonMaster.AnimateBottom();
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual IEnumerator ScaleCharacterRoutine(float factor, int playerNum)
	{
		NextTickId();
		DFAudioPlayer.GetInstance().PlaySfx("silence");
		// The tile map value is scaled and truncated. For example, 101 with a factor of 0.5 gives
		// 50.
		int num = (int)(GetTileMap().__ne422890f83df8359158dde7b(playerNum) * factor);
		GetTileMap().__n36137e914a7dc19b93434096(num, playerNum);
		characters[playerNum].StartHitReaction(num);
		dungeonMaster.AnimateBottom();
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual IEnumerator MoveCharacterRoutine(int trgTileNum, int playerNum)
	{
		NextTickId();
		DFAudioPlayer.GetInstance().PlaySfx("silence");
		GetTileMap().__n36137e914a7dc19b93434096(trgTileNum, playerNum);
		characters[playerNum].StartHitReaction(trgTileNum);
		dungeonMaster.AnimateBottom();
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual IEnumerator RefreshCharactersRoutine()
	{
		NextTickId();
		DFAudioPlayer.GetInstance().PlaySfx("silence");
		GetTileMap().__n6f9c67eca1b461dd2b9d1d47();
		for (int i = 0; i < characters.Length; i++)
		{
			if (!GetTileMap().__n02f4d0509942c6181f37f081(i))
			{
				characters[i].StartHitReaction(GetTileMap().__ne422890f83df8359158dde7b(i));
			}
		}
		dungeonMaster.AnimateBottom();
		return UnityRuntimeServices.EmptyEnumerator;
	}
	
	/// <summary>
	/// Does nothing when the tile map has no stored array. Otherwise entry i drives character i, so
	/// the array must be at least characters.Length long.
	/// </summary>
	public virtual void ApplyStoredPositions()
	{
		NextTickId();
		int[] array = GetTileMap().__necf588d27e7d26b5a05e4eef();
		if (array != null)
		{
			DFAudioPlayer.GetInstance().PlaySfx("silence");
			for (int i = 0; i < characters.Length; i++)
			{
				if (!GetTileMap().__n02f4d0509942c6181f37f081(i))
				{
					characters[i].StartHitReaction(array[i]);
				}
			}
			dungeonMaster.AnimateBottom();
		}
	}
	
	public virtual void AnimateCharacters(float speedMod)
	{
		DFAudioPlayer.GetInstance().PlaySfx("silence", 0.3f);
		for (int i = 0; i < characters.Length; i++)
		{
			if (!GetTileMap().__n02f4d0509942c6181f37f081(i))
			{
				characters[i].StartHitReactionAt(speedMod);
			}
		}
		GetTileMap().__n13001c8b44cc1650b12027f4(speedMod);
		// When an origin event has a pending action, the bottom bar's buffs are left unchanged.
		if (!RuntimeServices.EqualityOperator(OriginEvent, null) && HasPendingAction)
		{
			return;
		}
		dungeonMaster.GetBottom().UpdateBuffs(EmbeddedResourceLoader.bxn(16497) != 0);
	}
	
	/// <summary>
	/// The tile map check is read before and after the update, so the drop sound and the "In"
	/// effect play only when that check goes from false to true.
	/// </summary>
	public virtual void SelectCharacter(int idx)
	{
		bool flag = GetTileMap().__n79c2a5503350b435a0038d95(idx);
		GetTileMap().__n1fe99f1f78a1d73ef3e7a6f9(idx, EmbeddedResourceLoader.bxn(16501));
		bool flag2 = GetTileMap().__n79c2a5503350b435a0038d95(idx);
		if (!flag && flag2)
		{
			DFAudioPlayer.GetInstance().PlaySfx("dropOrb");
			characters[idx].PlayActionEffect("In");
		}
		// When an event has a pending action, only the character's meter is updated, and only for
		// an index in range. Otherwise the drag state is recorded and the slot and leader are
		// refreshed.
		if (!RuntimeServices.EqualityOperator(OriginEvent, null) && HasPendingAction)
		{
			if (idx >= 0 && idx < characters.Length)
			{
				characters[idx].UpdateSecondMeter();
			}
		}
		else
		{
			PlayerProgress.mbt().__n9d1e0e2d9459d06523ad13e2(GameConfig.Drag);
			dungeonMaster.GetBottom().UpdateSlot(idx);
			dungeonMaster.GetBottom().UpdateLeader();
			dungeonMaster.GetBottom().ResetSlot(idx);
			dungeonMaster.GetBottom().ResetLeader();
		}
	}
	
	/// <summary>
	/// Works the same way as SelectCharacter with the loaded value for deselect. It has no effect
	/// animation and no leader refresh.
	/// </summary>
	public virtual void DeselectCharacter(int orbedPlayerNum)
	{
		bool flag = GetTileMap().__n79c2a5503350b435a0038d95(orbedPlayerNum);
		GetTileMap().__n1fe99f1f78a1d73ef3e7a6f9(orbedPlayerNum, EmbeddedResourceLoader.bxn(16509));
		bool flag2 = GetTileMap().__n79c2a5503350b435a0038d95(orbedPlayerNum);
		if (!flag && flag2)
		{
			DFAudioPlayer.GetInstance().PlaySfx("dropOrb");
		}
		if (!RuntimeServices.EqualityOperator(OriginEvent, null) && HasPendingAction)
		{
			if (orbedPlayerNum >= 0 && orbedPlayerNum < characters.Length)
			{
				characters[orbedPlayerNum].UpdateSecondMeter();
			}
		}
		else
		{
			dungeonMaster.GetBottom().UpdateSlot(orbedPlayerNum);
			dungeonMaster.GetBottom().ResetSlot(orbedPlayerNum);
		}
	}
	
	private IEnumerator EndTurnRoutine2()
	{
		return new ScoreRoutine(this).GetEnumerator();
	}
	
	private IEnumerator WaitRoutine(int index)
	{
		return new RouteRoutine(index, this).GetEnumerator();
	}
}
