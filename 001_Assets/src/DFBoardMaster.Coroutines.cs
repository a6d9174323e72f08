/*
 * Holds the coroutine state machines that drive the board's battle flow: setup, player moves and
 * routes, attacks, the monster phase, timers, visual effects, and teardown. Each generator class
 * captures its arguments and the owning board, and returns a new enumerator from GetEnumerator.
 * That enumerator's MoveNext switches on _state: state 0 runs from the top, higher states resume
 * after a yield, and state 1 makes the next call return false. Values that must survive a yield
 * live in fields, not locals. Most routines take an id from NextTickId, yield a nested coroutine
 * started with StartCoroutine_Auto so Unity waits for it, and check IsBeforeTickLimit with that id
 * before going on. The routines coordinate only through the board's shared flags and arrays, such
 * as IsWaiting, IsPlayerTurn, IsEnemyTurn, IsFinished and ActedFlags.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Core;

public partial class DFBoardMaster : JObject
{
	internal sealed partial class BoardTurnAction
	{
		/// <summary>
		/// Clears every effect on the Board.EffectObjects entry at Context.EffectIndex before
		/// adding a repeating ScaleTween, so each call restarts the tween rather than stacking
		/// another one. The tween's arguments, the repeat value and the repeat flag all come from
		/// EmbeddedResourceLoader lookups; the last lookup becomes a bool through the comparison
		/// with zero.
		/// </summary>
		public void Execute()
		{
			Board.EffectObjects[Context.EffectIndex].ClearEffects();
			Board.EffectObjects[Context.EffectIndex].AddEffectWithRepeat(new ScaleTween(EmbeddedResourceLoader.bxn(19601), EmbeddedResourceLoader.bxn(19605), EmbeddedResourceLoader.ste(19609)), EmbeddedResourceLoader.bxn(19613), EmbeddedResourceLoader.bxn(19617) != 0);
		}
	}

	/// <summary>
	/// Wraps a skill move for one character slot. GetEnumerator builds a new
	/// MoveCharacterEnumerator on each call, so two runs never share progress.
	/// </summary>
	[Serializable]
	internal sealed class MoveCharacterRoutine2 : GenericGenerator<Coroutine>
	{
		internal int startIndex;

		internal DFBoardMaster board;

		public MoveCharacterRoutine2(int startIndex, DFBoardMaster board)
		{
			this.startIndex = startIndex;
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new MoveCharacterEnumerator(startIndex, board);
		}

		[Serializable]
		internal sealed class MoveCharacterEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal TutorialStep path;

			internal DFBoardCharacter character;

			internal Vector2 destination;

			internal bool isComplete;

			internal TutorialTrack cell;

			internal int row;

			internal int startIndex;

			internal DFBoardMaster board;

			public MoveCharacterEnumerator(int startIndex, DFBoardMaster board)
			{
				this.startIndex = startIndex;
				this.board = board;
			}

			/// <summary>
			/// States: 0 starts, 2 resumes after the step sequence that follows the skill, 3
			/// resumes after RunEndRoutine, and 1 returns false. YieldDefault(1) finishes the
			/// routine on the next call.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				// The id taken here, before any waiting, is checked again after the wait to decide
				// whether the end-of-battle check runs.
				step = board.NextTickId();
				// IsWaiting is held from here until either the skill fails or the wait ends; every
				// path through this method clears it again.
				board.IsWaiting = true;
				cell = board.GetTileMap();
				// An index inside characters uses that slot's entry from the tile map's
				// __n3dae53a9e8006ebb10e79532 list and that character. Any larger index uses the
				// step from PlayerProgress.mbt and FocusCharacter instead. With 3 characters, for
				// example, startIndex 3 takes the fallback.
				if (startIndex < board.characters.Length)
				{
					path = cell.__n3dae53a9e8006ebb10e79532()[startIndex];
					character = board.characters[startIndex];
				}
				else
				{
					path = PlayerProgress.mbt().__n2b4c342f5433ebe591a1da77();
					character = board.FocusCharacter;
				}
				// The character can be null, for example when FocusCharacter is unset. The
				// position read and the action effect are then skipped, and the skill still runs.
				if (character != null)
				{
					destination = character.GetScreenPosition();
					character.PlayActionEffect(SecondaryResourceLoader.bxs(102540));
				}
				// A null path counts as failure and ExecuteSkill is not called. On failure the
				// routine clears IsWaiting and ends, without the UseSkill call or the bottom
				// animation.
				isComplete = path != null && board.PartySkill.ExecuteSkill(path);
				if (!isComplete)
				{
					board.IsWaiting = false;
					return YieldDefault(1);
				}
				// Only real slot indices are passed to UseSkill; the fallback branch has no slot
				// in the tile map to update.
				if (startIndex < board.characters.Length) cell.UseSkill(startIndex);
				board.dungeonMaster.AnimateBottom();
				// Yielding the started coroutine suspends this routine until CreateStepSequence(0,
				// 1f) finishes; it then resumes at state 2.
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, 1f)));
			resume2:
				if (character != null)
				{
					// The action effect is stopped after the wait whatever the tick check below
					// decides, so it never keeps playing.
					character.StopActionEffect();
				}
				board.IsWaiting = false;
				// A true IsBeforeTickLimit ends the routine here. Otherwise a fully cleared board
				// waits for RunEndRoutine, and any other board ends without further work.
				if (board.IsBeforeTickLimit(step))
				{
					return YieldDefault(1);
				}
				if (board.AllTargetsCleared())
				{
					return Yield(3, board.StartCoroutine_Auto(board.RunEndRoutine()));
				}
				return YieldDefault(1);
			resume3:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Decides which not-yet-ready target stays visible and then hands the board to the player for
	/// the next turn.
	/// </summary>
	[Serializable]
	internal sealed class TargetSelectRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public TargetSelectRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new TargetSelectEnumerator(board);
		}

		[Serializable]
		internal sealed class TargetSelectEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal DFTarget target;

			internal int index;

			internal bool isFound;

			internal int count;

			internal System.Collections.Generic.List<int> candidates;

			internal int iterator;

			internal DFBoardMaster board;

			public TargetSelectEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// The tick id is only consulted after the final wait, where it decides whether
				// IsWaiting is cleared.
				step = board.NextTickId();
				candidates = new System.Collections.Generic.List<int>();
				// Candidates are targets whose IsReady is false. When there are none, the routine
				// ends at once and leaves the turn flags, cursor and cells untouched.
				for (index = 0; index < board.targets.Length; index++)
				{
					if (!board.targets[index].IsReady())
					{
						candidates.Add(index);
					}
				}
				count = candidates.Count;
				if (count == 0)
				{
					return YieldDefault(1);
				}
				// FindNearestTarget is called once and compared by reference. Every other
				// candidate is hidden: with candidates 0, 2 and 3 and the nearest at index 2,
				// targets 0 and 3 get Hide and target 2 gets Show. If the nearest is not among the
				// candidates, all candidates are hidden and nothing is shown.
				target = board.FindNearestTarget();
				isFound = false;
				for (iterator = 0; iterator < count; iterator++)
				{
					if (board.targets[candidates[iterator]] == target)
					{
						isFound = true;
					}
					else
					{
						board.targets[candidates[iterator]].Hide();
					}
				}
				if (isFound)
				{
					target.Show();
				}
				// The player turn is switched on and the enemy turn off before the board is reset,
				// the cursor enabled and the low cells marked.
				board.IsPlayerTurn = true;
				board.IsEnemyTurn = false;
				board.ResetBoard(true);
				board.board.EnableCursor();
				board.board.MarkLowCells();
				// After CreateStepSequence(0, 0.3f) completes, IsWaiting is cleared only when the
				// tick check is false for the saved id.
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, 0.3f)));
			resume2:
				if (!board.IsBeforeTickLimit(step))
				{
					board.IsWaiting = false;
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Repeatedly waits `duration` and, whenever the board is idle on the player's turn, plays one
	/// automatic move for the first character with a usable route. It keeps looping until no such
	/// character remains or the board stops or finishes.
	/// </summary>
	[Serializable]
	internal sealed class TimedMoveRoutine : GenericGenerator<Coroutine>
	{
		internal float duration;

		internal DFBoardMaster board;

		public TimedMoveRoutine(float duration, DFBoardMaster board)
		{
			this.duration = duration;
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new TimedMoveEnumerator(duration, board);
		}

		[Serializable]
		internal sealed class TimedMoveEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int stepIndex;

			internal int totalSteps;

			internal int currentStep;

			internal int pathLength;

			internal TutorialTrack cell;

			internal int x;

			internal int y;

			internal Vector2[] waypoints;

			internal System.Collections.Generic.List<int> waypointIndices;

			internal System.Collections.Generic.List<Vector2> waypointPositions;

			internal int segment;

			internal bool isMoving;

			internal int frame;

			internal Vector2[] positions;

			internal string label;

			internal bool isDone;

			internal int first;

			internal int second;

			internal int third;

			internal float startTime;

			internal float elapsed;

			internal int phase;

			internal float duration;

			internal DFBoardMaster board;

			public TimedMoveEnumerator(float duration, DFBoardMaster board)
			{
				this.duration = duration;
				this.board = board;
			}

			/// <summary>
			/// States: 2 re-evaluates after each wait, 3 confirms one waypoint per frame, and 1
			/// returns false. The routine cycles 2 → 3 → 2 until it ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				// startTime is taken once, at the first call, so elapsed measures from the start
				// of the whole routine, not from the current move.
				startTime = Time.time;
				phase = board.NextTickId();
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, duration)));
			// The routine stops for good when the tick check holds, IsCleared is false, or
			// IsFinished is true. These are checked before the busy test below, so a finished
			// board never waits again.
			resume2:
				if (board.IsBeforeTickLimit(phase) || !board.IsCleared || board.IsFinished)
				{
					return YieldDefault(1);
				}
				// While the board is waiting, CanMove is true, or it is not the player's turn, the
				// routine only waits another `duration` and tests again from state 2.
				if (board.IsWaiting || board.CanMove || !board.IsPlayerTurn)
				{
					return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, duration)));
				}
				isDone = true;
				// Characters are scanned in index order. A character is skipped when its
				// ActedFlags entry is set or when the tile map's __n02f4d0509942c6181f37f081 is
				// true for it. The first FindRoute result with two or more points stops the scan;
				// a null route or a single-point route does not count.
				for (stepIndex = 0; stepIndex < board.characters.Length; stepIndex++)
				{
					if (board.ActedFlags[stepIndex] || board.GetTileMap().__n02f4d0509942c6181f37f081(stepIndex))
					{
						continue;
					}
					waypointPositions = board.FindRoute(stepIndex);
					if (waypointPositions != null && waypointPositions.Count > 1)
					{
						isDone = false;
						break;
					}
				}
				// isDone still being true means no character had a usable route, so the routine
				// ends rather than waiting again.
				if (isDone)
				{
					return YieldDefault(1);
				}
				// At this point waypointPositions is the route found at the break, so it is
				// non-null and has at least two points. For example, a 3-point route gives
				// totalSteps 3: SelectTile on point 0, ConfirmSelection on points 1 and 2 on
				// successive frames, then AdvanceTurn on point 2.
				waypoints = waypointPositions.ToArray();
				totalSteps = waypoints.Length;
				currentStep = 0;
				elapsed = 0f;
				board.SelectTile(waypoints[0]);
			// currentStep is increased before the bound check, so point 0, which SelectTile
			// already handled, is never confirmed. Each confirm yields one frame through state 3.
			resume3:
				currentStep++;
				if (currentStep < totalSteps)
				{
					board.ConfirmSelection(waypoints[currentStep]);
					return YieldDefault(3);
				}
				// The last point goes to AdvanceTurn. The routine then waits again in state 2,
				// where it may pick the next character.
				board.AdvanceTurn(waypoints[totalSteps - 1]);
				elapsed = Time.time - startTime;
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, duration)));
			}
		}
	}

	/// <summary>
	/// Walks character startIndex along explicit points. It paints the given colours, and after the
	/// move it marks as acted every character slot whose tile the path crossed.
	/// </summary>
	[Serializable]
	internal sealed class PathRoutine : GenericGenerator<Coroutine>
	{
		internal int startIndex;

		internal System.Collections.Generic.Dictionary<string, object> options;

		internal string[] names;

		internal Vector4[] colors;

		internal float speed;

		internal Vector2 origin;

		internal Vector2[] points;

		internal DFBoardMaster board;

		public PathRoutine(int startIndex, System.Collections.Generic.Dictionary<string, object> options, string[] names, Vector4[] colors, float speed, Vector2 origin, Vector2[] points, DFBoardMaster board)
		{
			this.startIndex = startIndex;
			this.options = options;
			this.names = names;
			this.colors = colors;
			this.speed = speed;
			this.origin = origin;
			this.points = points;
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new PathEnumerator(startIndex, options, names, colors, speed, origin, points, board);
		}

		[Serializable]
		internal sealed class PathEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal TutorialTrack cell;

			internal TutorialStep character;

			internal int index;

			internal string label;

			internal Vector2 position;

			internal int[] pathIndices;

			internal System.Collections.Generic.Dictionary<string, int> lookup;

			internal float startTime;

			internal float endTime;

			internal int step;

			internal bool isFirst;

			internal bool isLast;

			internal bool isReady;

			internal System.Collections.Generic.List<int> visited;

			internal float distance;

			internal float cost;

			internal string tag;

			internal float weight;

			internal string key;

			internal int rowIndex;

			internal int columnIndex;

			internal int count;

			internal int total;

			internal string[] names;

			internal int offset;

			internal int startIndex;

			internal System.Collections.Generic.Dictionary<string, object> options;

			internal string[] labels;

			internal Vector4[] colors;

			internal float speed;

			internal Vector2 origin;

			internal Vector2[] points;

			internal DFBoardMaster board;

			public PathEnumerator(int startIndex, System.Collections.Generic.Dictionary<string, object> options, string[] labels, Vector4[] colors, float speed, Vector2 origin, Vector2[] points, DFBoardMaster board)
			{
				this.startIndex = startIndex;
				this.options = options;
				this.labels = labels;
				this.colors = colors;
				this.speed = speed;
				this.origin = origin;
				this.points = points;
				this.board = board;
			}

			/// <summary>
			/// States: 0 sets up and starts the move, 2 resumes when MoveAlongPath ends, and 1
			/// returns false.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				cell = board.GetTileMap();
				// Nothing happens when points is null or empty or startIndex is outside
				// characters: no painting, no movement, no flags.
				total = points != null ? points.Length : 0;
				if (total == 0 || startIndex < 0 || startIndex >= board.characters.Length)
				{
					return YieldDefault(1);
				}
				// names must pair one to one with points. A null labels array, or one of a
				// different length, is copied into a new array of length total and padded with
				// null. For example, 2 labels with 4 points gives {l0, l1, null, null}, and a
				// longer labels array is cut down to total.
				if (labels == null || labels.Length != total)
				{
					names = new string[total];
					for (index = 0; index < total; index++)
					{
						names[index] = labels != null && index < labels.Length ? labels[index] : null;
					}
				}
				else
				{
					names = labels;
				}
				visited = new System.Collections.Generic.List<int>();
				// Each point plus origin is truncated to int to find a grid cell. Cells outside
				// TileIds' bounds are skipped for both the visited list and the painting.
				for (index = 0; index < total; index++)
				{
					rowIndex = (int)(points[index].x + origin.x);
					columnIndex = (int)(points[index].y + origin.y);
					if (rowIndex < 0 || columnIndex < 0 || rowIndex >= board.TileIds.GetLength(0) || columnIndex >= board.TileIds.GetLength(1))
					{
						continue;
					}
					// A TileIds value is taken as a character slot unless it is negative or equal
					// to ClassCount. visited keeps each slot once, in the order it is first seen.
					offset = board.TileIds[rowIndex, columnIndex];
					if (offset >= 0 && offset != ClassCount && !visited.Contains(offset))
					{
						visited.Add(offset);
					}
					// A colour is painted only for a point that has a matching entry in colors;
					// the Vector4's x, y, z and w become r, g, b and a.
					if (colors != null && index < colors.Length)
					{
						board.board.PaintCellWithColor(new Vector2(rowIndex, columnIndex), new Color(colors[index].x, colors[index].y, colors[index].z, colors[index].w), false);
					}
				}
				// The line colour wraps around tileColors with a modulo, so for example startIndex
				// 5 with 4 colours uses tileColors[1].
				board.board.ShowPath(points, board.tileColors[startIndex % board.tileColors.Length], speed);
				startTime = Time.time;
				// MoveAlongPath gets the raw points, without origin added, and the padded names.
				// Yielding its coroutine resumes this routine at state 2 once the move ends.
				return Yield(2, board.StartCoroutine_Auto(board.characters[startIndex].MoveAlongPath(points, names, speed, 0f)));
			resume2:
				endTime = Time.time;
				board.board.ResetPathLine(startIndex);
				// Acted flags are set only after the move finishes. Slots at or beyond
				// ActedFlags.Length are skipped instead of throwing.
				for (count = 0; count < visited.Count; count++)
				{
					if (visited[count] < board.ActedFlags.Length)
					{
						board.ActedFlags[visited[count]] = true;
					}
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Pans or zooms the board over `duration`, then waits for it to complete.
	/// </summary>
	[Serializable]
	internal sealed class SlideRoutine : GenericGenerator<Coroutine>
	{
		internal float duration;

		internal Vector2 offset;

		internal bool isReverse;

		internal DFBoardMaster board;

		public SlideRoutine(float duration, Vector2 offset, bool isReverse, DFBoardMaster board)
		{
			this.duration = duration;
			this.offset = offset;
			this.isReverse = isReverse;
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new SlideEnumerator(duration, offset, isReverse, board);
		}

		[Serializable]
		internal sealed class SlideEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal float startX;

			internal float startY;

			internal float endX;

			internal float endY;

			internal bool isStarted;

			internal bool isPaused;

			internal bool isFinished;

			internal TutorialStep[] cells;

			internal System.Collections.Generic.List<TutorialStep> cellList;

			internal int index;

			internal float duration;

			internal Vector2 offset;

			internal bool isReverse;

			internal DFBoardMaster board;

			public SlideEnumerator(float duration, Vector2 offset, bool isReverse, DFBoardMaster board)
			{
				this.duration = duration;
				this.offset = offset;
				this.isReverse = isReverse;
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				// The z and w components of GetPosition are read as the board's x and y, matching
				// the Vector4(0, 0, x, y) layout this file passes to SetPosition.
				startX = board.GetPosition().z;
				startY = board.GetPosition().w;
				endX = startX + offset.x;
				endY = startY + offset.y;
				isStarted = true;
				// A reverse slide zooms back to 0 over duration. Otherwise DragTo moves the view
				// by offset over the same duration.
				if (isReverse)
				{
					board.ZoomToSmooth(0f, duration);
				}
				else
				{
					board.DragTo(offset, duration, 0f);
				}
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, duration)));
			resume2:
				isFinished = !board.IsBeforeTickLimit(step);
				if (isFinished && isReverse)
				{
					board.ClearFinishedFlag();
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Waits `delay` and then calls ZoomTo(0), unless the tick check holds for the saved id.
	/// </summary>
	[Serializable]
	internal sealed class DelayRoutine : GenericGenerator<Coroutine>
	{
		internal float delay;

		internal DFBoardMaster board;

		public DelayRoutine(float delay, DFBoardMaster board)
		{
			this.delay = delay;
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new DelayEnumerator(delay, board);
		}

		[Serializable]
		internal sealed class DelayEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal float delay;

			internal DFBoardMaster board;

			public DelayEnumerator(float delay, DFBoardMaster board)
			{
				this.delay = delay;
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, delay)));
			resume2:
				if (!board.IsBeforeTickLimit(step))
				{
					board.ZoomTo(0f);
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Places NPC characters one at a time with a pause between each, cycling through NpcCharacters
	/// from startIndex.
	/// </summary>
	[Serializable]
	internal sealed class CharacterPlacementRoutine : GenericGenerator<Coroutine>
	{
		internal int startIndex;

		internal string[] names;

		internal Vector2[] positions;

		internal Vector2 origin;

		internal System.Collections.Generic.Dictionary<string, object> options;

		internal DFBoardMaster board;

		public CharacterPlacementRoutine(int startIndex, string[] names, Vector2[] positions, Vector2 origin, System.Collections.Generic.Dictionary<string, object> options, DFBoardMaster board)
		{
			this.startIndex = startIndex;
			this.names = names;
			this.positions = positions;
			this.origin = origin;
			this.options = options;
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new CharacterPlacementEnumerator(startIndex, names, positions, origin, options, board);
		}

		[Serializable]
		internal sealed class CharacterPlacementEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal TutorialTrack cell;

			internal int step;

			internal int index;

			internal Vector4[] colors;

			internal int count;

			internal int total;

			internal Vector2 position;

			internal Vector2 target;

			internal float speed;

			internal Vector2[] points;

			internal string label;

			internal System.Collections.Generic.List<System.Collections.Generic.List<int>> rows;

			internal System.Collections.Generic.List<System.Collections.Generic.List<Vector2>> rowPoints;

			internal System.Collections.Generic.List<int> rowIndices;

			internal System.Collections.Generic.List<System.Collections.Generic.List<int>> groups;

			internal System.Collections.Generic.List<int> groupIndices;

			internal System.Collections.Generic.List<int> indices;

			internal System.Collections.Generic.List<int> sortedIndices;

			internal int x;

			internal int y;

			internal System.Collections.Generic.List<int> firstGroup;

			internal System.Collections.Generic.List<int> secondGroup;

			internal System.Collections.Generic.List<Vector2> groupPoints;

			internal int rowStart;

			internal int rowEnd;

			internal Vector2 direction;

			internal float delay;

			internal Vector2 anchor;

			internal int startIndex;

			internal string[] names;

			internal Vector2[] pointList;

			internal Vector2 offset;

			internal System.Collections.Generic.Dictionary<string, object> options;

			internal DFBoardMaster board;

			/// <summary>
			/// The generator's positions and origin arrive here as pointList and offset.
			/// </summary>
			public CharacterPlacementEnumerator(int startIndex, string[] names, Vector2[] pointList, Vector2 offset, System.Collections.Generic.Dictionary<string, object> options, DFBoardMaster board)
			{
				this.startIndex = startIndex;
				this.names = names;
				this.pointList = pointList;
				this.offset = offset;
				this.options = options;
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				cell = board.GetTileMap();
				count = names != null ? names.Length : 0;
				total = board.NpcCharacters.Length;
				// The pause defaults to 0.1. An options entry whose key comes from
				// SecondaryResourceLoader.bxs(102544) overrides it, and Convert.ToSingle throws if
				// that value cannot be converted.
				delay = 0.1f;
				if (options != null && options.ContainsKey(SecondaryResourceLoader.bxs(102544)))
				{
					delay = System.Convert.ToSingle(options[SecondaryResourceLoader.bxs(102544)]);
				}
				// index is set once, before the resume label, so each return to state 2 places the
				// next NPC instead of starting over.
				index = 0;
			// The tick check runs on every entry, including the first. When it holds, placement
			// stops and later NPCs stay unplaced.
			resume2:
				if (board.IsBeforeTickLimit(step))
				{
					return YieldDefault(1);
				}
				// At most min(names.Length, NpcCharacters.Length) NPCs are placed. The NPC slot
				// wraps: with 4 NPCs and startIndex 3, index 0 uses NPC 3 and index 1 uses NPC 0.
				// The position is pointList[index] plus offset, or offset alone when pointList is
				// null or too short.
				if (index < count && index < total)
				{
					DFBoardCharacter npc = board.NpcCharacters[(startIndex + index) % total];
					position = pointList != null && index < pointList.Length ? pointList[index] + offset : offset;
					target = board.board.ToLocalPoint(position);
					npc.LoadCharacterSprite(names[index]);
					npc.ClearEffects();
					// Effects are cleared before the local point is written into z and w; the NPC
					// is then shown at full alpha and put in its idle animation.
					npc.SetPosition(new Vector4(0f, 0f, target.x, target.y));
					npc.SetVisible(true);
					npc.SetAlpha(1f);
					npc.SetIdleAnimation();
					index++;
					// Waits `delay` and comes back to state 2 for the next NPC. With nothing left
					// to place, the routine ends.
					return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, delay)));
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Runs after a player action. It waits for pending instances, then ends the battle, returns
	/// control to the player, or runs the monsters' turn and starts the next round.
	/// </summary>
	[Serializable]
	internal sealed class ScoreRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public ScoreRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new ScoreEnumerator(board);
		}

		[Serializable]
		internal sealed class ScoreEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal float multiplier;

			internal System.Collections.Generic.Dictionary<string, object> options;

			internal System.Collections.Generic.Dictionary<string, object>[] optionSets;

			internal int index;

			internal int count;

			internal string key;

			internal int total;

			internal int round;

			internal int[] scores;

			internal int[] bonuses;

			internal int[] penalties;

			internal int current;

			internal int maximum;

			internal float ratio;

			internal Vector2 center;

			internal int minimum;

			internal int limit;

			internal float time;

			internal Vector2 location;

			internal DFBoardMaster board;

			public ScoreEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 4: goto resume4;
					case 5: goto resume5;
					case 1: return false;
				}
				// The routine only proceeds on the player's turn. Because IsPlayerTurn is cleared
				// just below, a run started after that point ends here.
				if (!board.IsPlayerTurn)
				{
					return YieldDefault(1);
				}
				step = board.NextTickId();
				board.IsWaiting = true;
				board.IsPlayerTurn = false;
				time = Time.time;
			// Polls once per frame while HasPendingInstances is true, for at most 5 seconds
			// measured from `time`; after that it goes on even with instances still pending.
			resume2:
				if (board.HasPendingInstances() && Time.time - time < 5f)
				{
					return YieldDefault(2);
				}
				// Outcomes are tested in order: a cleared board wins first, so the end routine
				// runs even when some heroes have not acted yet.
				if (board.AllTargetsCleared())
				{
					return Yield(3, board.StartCoroutine_Auto(board.RunEndRoutine()));
				}
				// If a hero has not acted yet, the turn and waiting flags are restored and the
				// routine ends, leaving the next move to the player.
				if (!board.AllHeroesActed())
				{
					board.IsPlayerTurn = true;
					board.IsWaiting = false;
					return YieldDefault(1);
				}
				// Otherwise the monster turn begins with the cursor disabled, and the routine
				// resumes at state 4 once RunMonsterRoutine ends.
				board.IsPlayerTurn = false;
				board.IsEnemyTurn = true;
				board.board.DisableCursor();
				return Yield(4, board.StartCoroutine_Auto(board.RunMonsterRoutine()));
			resume3:
				return YieldDefault(1);
			// When CanContinue is false, the routine waits on __n445e0909b6677030f4ba1cdb(false)
			// and then ends. Otherwise every ActedFlags entry is cleared and the board reset.
			// TurnRoutine is started without being yielded, so this routine ends while the new
			// turn runs on its own.
			resume4:
				board.IsEnemyTurn = false;
				if (!board.CanContinue())
				{
					return Yield(5, board.StartCoroutine_Auto(board.__n445e0909b6677030f4ba1cdb(false)));
				}
				round = board.RoundCount;
				for (index = 0; index < board.ActedFlags.Length; index++)
				{
					board.ActedFlags[index] = false;
				}
				board.ResetBoard(true);
				board.IsWaiting = false;
				board.StartCoroutine_Auto(board.TurnRoutine());
				return YieldDefault(1);
			resume5:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Carries out the path stored in PathSetsA[startIndex]. The first character slot on the path
	/// walks it and every slot it touches is marked as acted. Then either a perfect round runs or
	/// each slot attacks the nearest target.
	/// </summary>
	[Serializable]
	internal sealed class RouteRoutine : GenericGenerator<Coroutine>
	{
		internal int startIndex;

		internal DFBoardMaster board;

		public RouteRoutine(int startIndex, DFBoardMaster board)
		{
			this.startIndex = startIndex;
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new RouteEnumerator(startIndex, board);
		}

		[Serializable]
		internal sealed class RouteEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal Vector2[] points;

			internal System.Collections.Generic.List<Vector2[]> segments;

			internal System.Collections.Generic.List<int> segmentIndices;

			internal System.Collections.Generic.List<Vector2> segmentPoints;

			internal float startTime;

			internal float endTime;

			internal float progress;

			internal int index;

			internal System.Collections.Generic.List<Vector2> waypoints;

			internal int count;

			internal float speed;

			internal int first;

			internal int second;

			internal float distance;

			internal int row;

			internal System.Collections.Generic.List<string> labels;

			internal string label;

			internal System.Collections.Generic.Dictionary<string, object> options;

			internal int start;

			internal int startIndex;

			internal DFBoardMaster board;

			public RouteEnumerator(int startIndex, DFBoardMaster board)
			{
				this.startIndex = startIndex;
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				step = board.NextTickId();
				// A path needs at least two points and must pass ValidatePath; otherwise it is
				// cleared and the routine ends before IsWaiting is set.
				points = board.PathSetsA[startIndex];
				if (points == null || points.Length < 2 || !board.ValidatePath(points))
				{
					board.ClearPath(startIndex);
					return YieldDefault(1);
				}
				board.IsWaiting = true;
				segmentIndices = new System.Collections.Generic.List<int>();
				labels = new System.Collections.Generic.List<string>();
				// Collects the distinct slots in the order the path reaches them, skipping
				// negative values and ClassCount, with a label for each from the tile map, so
				// segmentIndices and labels stay parallel. Points index TileIds directly here, so
				// every point must lie inside the grid.
				for (index = 0; index < points.Length; index++)
				{
					row = board.TileIds[(int)points[index].x, (int)points[index].y];
					if (row >= 0 && row != ClassCount && !segmentIndices.Contains(row))
					{
						segmentIndices.Add(row);
						labels.Add(board.GetTileMap().__n3dae53a9e8006ebb10e79532()[row].__n36a9e7f1c95b82ffb99743e0());
					}
				}
				count = segmentIndices.Count;
				// A path that touches no character slot releases IsWaiting and ends.
				if (count == 0)
				{
					board.IsWaiting = false;
					return YieldDefault(1);
				}
				// first, the earliest slot on the path, is the one that moves. second, the last
				// slot, is passed to AddLinkGroup together with the whole list.
				first = segmentIndices[0];
				second = segmentIndices[count - 1];
				board.AddLinkGroup(segmentIndices, second);
				segmentPoints = new System.Collections.Generic.List<Vector2>();
				for (index = 0; index < points.Length; index++)
				{
					segmentPoints.Add(board.board.ToLocalPoint(points[index]));
				}
				// A MoveSpeed of zero or less falls back to 300. distance adds up straight segment
				// lengths between consecutive local points; for (0,0), (3,4), (3,10) it is 5 + 6 =
				// 11.
				speed = board.MoveSpeed > 0 ? board.MoveSpeed : 300f;
				distance = 0f;
				for (index = 1; index < segmentPoints.Count; index++)
				{
					distance += Vector2.Distance(segmentPoints[index - 1], segmentPoints[index]);
				}
				// The path line uses first's colour, wrapped by a modulo over tileColors. The
				// mover's old path is cleared before it walks the local points, and the routine
				// resumes at state 2 afterwards.
				board.board.ShowPath(points, board.tileColors[first % board.tileColors.Length], 0.5f);
				startTime = Time.time;
				board.characters[first].ClearPath();
				return Yield(2, board.StartCoroutine_Auto(board.characters[first].MoveAlongPath(segmentPoints.ToArray(), null, speed, 0f)));
			resume2:
				endTime = Time.time;
				progress = 0f;
				// A perfect round needs more than one slot on the path, exactly as many slots as
				// living characters, and a nearest target. All those slots are then flagged, the
				// path cleared, and the routine waits for RunPerfectRound before state 3.
				if (count > 1 && count == board.GetAliveCharacters().Length && board.FindNearestTarget() != null)
				{
					for (index = 0; index < count; index++) board.ActedFlags[segmentIndices[index]] = true;
					board.ClearPath(startIndex);
					return Yield(3, board.StartCoroutine_Auto(board.GetPerfectController().RunPerfectRound(board.FindNearestTarget())));
				}
				// Otherwise each slot acts in path order. It is flagged as acted even when no
				// target remains, and then attacks the nearest target if there is one.
				for (index = 0; index < count; index++)
				{
					start = segmentIndices[index];
					board.ActedFlags[start] = true;
					DFTarget target = board.FindNearestTarget();
					if (target == null)
					{
						continue;
					}
					// cells counts path points whose TileIds or TileScores value equals this slot;
					// at least 1 is passed to the damage lookup, so a zero count still gives a
					// value.
					int cells = 0;
					for (row = 0; row < points.Length; row++)
					{
						if (board.TileIds[(int)points[row].x, (int)points[row].y] == start || board.TileScores[(int)points[row].x, (int)points[row].y] == start)
						{
							cells++;
						}
					}
					int value = board.GetTileMap().__n080b7f877def42fe90731289(start, labels.ToArray(), Mathf.Max(1, cells));
					int[] damages = new int[] { value };
					int targetIndex = System.Array.IndexOf(board.targets, target);
					board.characters[start].PursueTarget(target, damages, null, 0.3f, null);
					// Hits are staggered by 0.1 per slot: with three slots the delays are 0.3, 0.4
					// and 0.5, progress ends at 0.5, and the wait below lasts 0.7.
					board.AddDamageInstance(labels[index], damages, null, false, 0f, targetIndex, 0.3f + 0.1f * index);
					progress = Mathf.Max(progress, 0.3f + 0.1f * index);
				}
				board.ClearPath(startIndex);
				board.dungeonMaster.AnimateBottom();
				// When no slot found a target, progress stays 0 and the wait is 0.2.
				return Yield(3, board.StartCoroutine_Auto(board.CreateStepSequence(0, progress + 0.2f)));
			// Both branches arrive here. IsWaiting is released and the board reset, and
			// EndTurnRoutine2 is started, not awaited, once all targets are cleared or every hero
			// has acted.
			resume3:
				board.IsWaiting = false;
				board.ResetBoard(true);
				if (board.AllTargetsCleared() || board.AllHeroesActed())
				{
					board.StartCoroutine_Auto(board.EndTurnRoutine2());
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Makes the character at startIndex attack the nearest target once.
	/// </summary>
	[Serializable]
	internal sealed class BattleRoutine : GenericGenerator<Coroutine>
	{
		internal int startIndex;

		internal string[] names;

		internal Vector2[] positions;

		internal Vector2 origin;

		internal System.Collections.Generic.Dictionary<string, object> options;

		internal DFBoardMaster board;

		public BattleRoutine(int startIndex, string[] names, Vector2[] positions, Vector2 origin, System.Collections.Generic.Dictionary<string, object> options, DFBoardMaster board)
		{
			this.startIndex = startIndex;
			this.names = names;
			this.positions = positions;
			this.origin = origin;
			this.options = options;
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new BattleEnumerator(startIndex, names, positions, origin, options, board);
		}

		[Serializable]
		internal sealed class BattleEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal TutorialTrack cell;

			internal int attackerIndex;

			internal int defenderIndex;

			internal bool isResolved;

			internal int startIndex;

			internal string[] names;

			internal Vector2[] positions;

			internal Vector2 origin;

			internal System.Collections.Generic.Dictionary<string, object> options;

			internal DFBoardMaster board;

			public BattleEnumerator(int startIndex, string[] names, Vector2[] positions, Vector2 origin, System.Collections.Generic.Dictionary<string, object> options, DFBoardMaster board)
			{
				this.startIndex = startIndex;
				this.names = names;
				this.positions = positions;
				this.origin = origin;
				this.options = options;
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				cell = board.GetTileMap();
				attackerIndex = startIndex;
				isResolved = false;
				// Ends at once for an index outside characters, when the tile map's
				// __n02f4d0509942c6181f37f081 is true for that slot, or when no target exists.
				if (attackerIndex < 0 || attackerIndex >= board.characters.Length || cell.__n02f4d0509942c6181f37f081(attackerIndex))
				{
					return YieldDefault(1);
				}
				DFTarget target = board.FindNearestTarget();
				if (target == null)
				{
					return YieldDefault(1);
				}
				defenderIndex = System.Array.IndexOf(board.targets, target);
				// The third lookup argument is positions.Length, or 1 when positions is null. The
				// first entry of names, or null, labels the damage instance.
				int value = cell.__n080b7f877def42fe90731289(attackerIndex, names, positions != null ? positions.Length : 1);
				int[] damages = new int[] { value };
				board.characters[attackerIndex].PursueTarget(target, damages, null, 0.3f, null);
				board.AddDamageInstance(names != null && names.Length > 0 ? names[0] : null, damages, null, false, 0f, defenderIndex, 0.3f);
				// The hit is scheduled at 0.3 and the routine waits on CreateStepSequence(0,
				// 0.5f); isResolved records the tick check, and the routine ends after it.
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, 0.5f)));
			resume2:
				isResolved = !board.IsBeforeTickLimit(step);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Flashes the start cell of every slot that has not acted, waits 0.3, and then marks low cells
	/// again.
	/// </summary>
	[Serializable]
	internal sealed class FlashRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public FlashRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new FlashEnumerator(board);
		}

		[Serializable]
		internal sealed class FlashEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal bool isOn;

			internal DFBoardMaster board;

			public FlashEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				isOn = true;
				// Slots at or beyond ActedFlags.Length are not flashed.
				for (int i = 0; i < board.startPositions.Length; i++)
				{
					if (i < board.ActedFlags.Length && !board.ActedFlags[i])
					{
						board.board.StartFlash(board.startPositions[i], true);
					}
				}
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, 0.3f)));
			resume2:
				isOn = false;
				// MarkLowCells runs after the wait in every case, because this routine makes no
				// tick check.
				board.board.MarkLowCells();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Repaints the whole grid from TileIds and TileScores, queues the remaining cells, and waits
	/// for as long as the queue needs.
	/// </summary>
	[Serializable]
	internal sealed class RefreshRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public RefreshRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new RefreshEnumerator(board);
		}

		[Serializable]
		internal sealed class RefreshEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal System.Collections.Generic.List<Vector2> points;

			internal int index;

			internal int count;

			internal bool isDirty;

			internal int x;

			internal int y;

			internal int width;

			internal int height;

			internal int total;

			internal bool isVisible;

			internal float alpha;

			internal DFBoardMaster board;

			public RefreshEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				points = new System.Collections.Generic.List<Vector2>();
				// Width and height come from the board view and index TileIds, TileScores and
				// BlockedGrid, so all three must be at least that large.
				width = (int)board.board.GetBoardSize().x;
				height = (int)board.board.GetBoardSize().y;
				total = 0;
				// Each cell takes the first match. Its TileIds colour wins if that index is within
				// tileColors, then its TileScores colour if in range; failing both, it is queued
				// when BlockedGrid is negative. For example, TileIds -1 and TileScores 2 with
				// three colours paints tileColors[2].
				for (x = 0; x < width; x++)
				{
					for (y = 0; y < height; y++)
					{
						index = board.TileIds[x, y];
						isVisible = board.BlockedGrid[x, y] < 0;
						if (index >= 0 && index < board.tileColors.Length)
						{
							board.board.PaintCellWithColor(new Vector2(x, y), board.tileColors[index], false);
						}
						else if (board.TileScores[x, y] >= 0 && board.TileScores[x, y] < board.tileColors.Length)
						{
							board.board.PaintCellWithColor(new Vector2(x, y), board.tileColors[board.TileScores[x, y]], false);
						}
						else if (isVisible)
						{
							points.Add(new Vector2(x, y));
						}
						total++;
					}
				}
				count = points.Count;
				isDirty = count > 0;
				// QueueCells returns the wait length; with no queued cells, QueueCells is not
				// called and the wait is 0.
				alpha = isDirty ? board.board.QueueCells(points.ToArray()) : 0f;
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, alpha)));
			resume2:
				isDirty = false;
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Schedules the start and end cells of every unblocked slot, waits for the time ScheduleCells
	/// returns, then marks those cells cold.
	/// </summary>
	[Serializable]
	internal sealed class TimerRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public TimerRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new TimerEnumerator(board);
		}

		[Serializable]
		internal sealed class TimerEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal System.Collections.Generic.List<Vector2> points;

			internal int index;

			internal int count;

			internal DFBoardMaster board;

			public TimerEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				points = new System.Collections.Generic.List<Vector2>();
				for (index = 0; index < board.startPositions.Length; index++)
				{
					// For each slot the start position is always added, and the end position only
					// when it exists and differs; TileBlocked must be at least as long as
					// startPositions.
					if (board.TileBlocked[index]) continue;
					points.Add(board.startPositions[index]);
					if (index < board.endPositions.Length && board.endPositions[index] != board.startPositions[index])
					{
						points.Add(board.endPositions[index]);
					}
				}
				count = points.Count;
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, board.board.ScheduleCells(points.ToArray(), true))));
			resume2:
				if (!board.IsBeforeTickLimit(step))
				{
					for (index = 0; index < count; index++)
					{
						board.board.MarkCellCold(points[index]);
					}
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Clears every drawn path and each character's path and damage number, resets the board, then
	/// waits for a new TurnRoutine. No tick id is taken, so nothing here is skipped by a tick
	/// check.
	/// </summary>
	[Serializable]
	internal sealed class CharacterEnumerator : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public CharacterEnumerator(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new ClearEnumerator(board);
		}

		[Serializable]
		internal sealed class ClearEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal DFBoardMaster board;

			public ClearEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				for (int i = 0; i < board.PathSetsA.Count; i++)
				{
					board.ClearPath(i);
				}
				for (int i = 0; i < board.characters.Length; i++)
				{
					board.characters[i].ClearPath();
					board.characters[i].ResetDamageNumber();
				}
				board.ResetBoard(true);
				return Yield(2, board.StartCoroutine_Auto(board.TurnRoutine()));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Scales the board view in or out over 0.3 and hides it after a fade-out.
	/// </summary>
	[Serializable]
	internal sealed class FadeRoutine2 : GenericGenerator<Coroutine>
	{
		internal bool isFadeIn;

		internal DFBoardMaster board;

		public FadeRoutine2(bool isFadeIn, DFBoardMaster board)
		{
			this.isFadeIn = isFadeIn;
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new FadeEnumerator(isFadeIn, board);
		}

		[Serializable]
		internal sealed class FadeEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal bool isFadeIn;

			internal DFBoardMaster board;

			public FadeEnumerator(bool isFadeIn, DFBoardMaster board)
			{
				this.isFadeIn = isFadeIn;
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// Effects are cleared and the view made visible even for a fade-out, so the shrink
				// can be seen. isFadeIn chooses a 0 → 1 scale; otherwise the scale goes 1 → 0.
				board.board.ClearEffects();
				board.board.SetVisible(true);
				board.board.AddEffect(new ScaleTween(isFadeIn ? 0f : 1f, isFadeIn ? 1f : 0f, 0.3f));
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, 0.3f)));
			resume2:
				if (!isFadeIn)
				{
					board.board.SetVisible(false);
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Turn countdown. Cooldown counts down while the player may act; at zero, every slot is marked
	/// as acted and EndTurnRoutine2 starts.
	/// </summary>
	[Serializable]
	internal sealed class TimerWaitRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public TimerWaitRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new TimerWaitEnumerator(board);
		}

		[Serializable]
		internal sealed class TimerWaitEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal int index;

			internal bool isWaiting;

			internal bool isExpired;

			internal bool isPaused;

			internal DFTimer timer;

			internal float remaining;

			internal DFBoardMaster board;

			public TimerWaitEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				timer = board.dungeonMaster.GetTimer();
				remaining = board.Cooldown;
				isExpired = false;
				// A Cooldown of zero or less means no timer, so the routine ends without showing
				// anything.
				isWaiting = remaining > 0f;
				if (!isWaiting)
				{
					return YieldDefault(1);
				}
				// The displayed value is the whole-second part of the remaining time; 3.7 shows 3.
				index = (int)remaining;
				board.dungeonMaster.ShowTimerColor(index);
			// Runs once per frame. A true tick check or IsFinished hides the timer and stops the
			// routine. The countdown pauses, without resetting, while IsWaiting is set or it is
			// not the player's turn.
			resume2:
				if (board.IsBeforeTickLimit(step) || board.IsFinished)
				{
					board.dungeonMaster.HideTimer();
					return YieldDefault(1);
				}
				isPaused = board.IsWaiting || !board.IsPlayerTurn;
				if (!isPaused)
				{
					remaining -= Time.deltaTime;
				}
				if (remaining > 0f)
				{
					// ShowTimerColor is called again only when the whole-second part changes, so
					// going from 3.01 to 2.99 triggers one update to 2.
					if ((int)remaining != index)
					{
						index = (int)remaining;
						board.dungeonMaster.ShowTimerColor(index);
					}
					return YieldDefault(2);
				}
				// Expiry forces the turn over: all ActedFlags are set before EndTurnRoutine2 is
				// started without being awaited.
				isExpired = true;
				isWaiting = false;
				board.dungeonMaster.HideTimer();
				for (index = 0; index < board.ActedFlags.Length; index++)
				{
					board.ActedFlags[index] = true;
				}
				board.StartCoroutine_Auto(board.EndTurnRoutine2());
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Plays the action effect on all living characters for 0.5 of Time.time, then stops it.
	/// </summary>
	[Serializable]
	internal sealed class HighlightRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public HighlightRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new HighlightEnumerator(board);
		}

		[Serializable]
		internal sealed class HighlightEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal DFBoardCharacter[] characters;

			internal float startTime;

			internal float endTime;

			internal int index;

			internal int count;

			internal DFBoardMaster board;

			public HighlightEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				characters = board.GetAliveCharacters();
				count = characters.Length;
				for (index = 0; index < count; index++)
				{
					characters[index].PlayActionEffect(SecondaryResourceLoader.bxs(102540));
				}
				startTime = Time.time;
				endTime = startTime + 0.5f;
			// Polls each frame until endTime passes, and leaves early when the tick check holds;
			// the effects are stopped either way.
			resume2:
				if (Time.time < endTime && !board.IsBeforeTickLimit(step))
				{
					return YieldDefault(2);
				}
				for (index = 0; index < count; index++)
				{
					characters[index].StopActionEffect();
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Waits x, plays the labelled hit effect on the living characters, waits y, then stops the
	/// effect.
	/// </summary>
	[Serializable]
	internal sealed class SpawnRoutine2 : GenericGenerator<Coroutine>
	{
		internal float x;

		internal float y;

		internal string label;

		internal DFBoardMaster board;

		public SpawnRoutine2(float x, float y, string label, DFBoardMaster board)
		{
			this.x = x;
			this.y = y;
			this.label = label;
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new SpawnEnumerator(x, y, label, board);
		}

		[Serializable]
		internal sealed class SpawnEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal DFBoardCharacter[] characters;

			internal float startX;

			internal float startY;

			internal int index;

			internal int count;

			internal float x;

			internal float y;

			internal string label;

			internal DFBoardMaster board;

			public SpawnEnumerator(float x, float y, string label, DFBoardMaster board)
			{
				this.x = x;
				this.y = y;
				this.label = label;
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				step = board.NextTickId();
				// The living-character array is captured before the first wait, and the same array
				// is used after both waits.
				characters = board.GetAliveCharacters();
				count = characters.Length;
				startX = Time.time;
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, x)));
			resume2:
				if (board.IsBeforeTickLimit(step))
				{
					return YieldDefault(1);
				}
				for (index = 0; index < count; index++)
				{
					characters[index].PlayHitEffect(label);
				}
				startY = Time.time;
				return Yield(3, board.StartCoroutine_Auto(board.CreateStepSequence(0, y)));
			resume3:
				for (index = 0; index < count; index++)
				{
					characters[index].StopHitEffect();
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Resets all cells and groups, waits 0.3, and then resets the turn state and board unless the
	/// tick check holds.
	/// </summary>
	[Serializable]
	internal sealed class ResetRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public ResetRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new ResetEnumerator(board);
		}

		[Serializable]
		internal sealed class ResetEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal DFBoardMaster board;

			public ResetEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				board.board.ResetAllCells();
				board.board.ResetGroups(false);
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, 0.3f)));
			resume2:
				if (!board.IsBeforeTickLimit(step))
				{
					board.ResetTurnState();
					board.ResetBoard(true);
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Moves every present character back to its start cell and waits for the slowest move.
	/// </summary>
	[Serializable]
	internal sealed class MoveAllRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public MoveAllRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new MoveAllEnumerator(board);
		}

		[Serializable]
		internal sealed class MoveAllEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal int index;

			internal DFBoardCharacter[] characters;

			internal float startTime;

			internal float endTime;

			internal int count;

			internal Vector4 startPosition;

			internal int phase;

			internal float progress;

			internal Vector4 targetPosition;

			internal TutorialTrack cell;

			internal DFTimer timer;

			internal float remaining;

			internal DFBoardMaster board;

			public MoveAllEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				cell = board.GetTileMap();
				characters = board.characters;
				count = characters.Length;
				startTime = Time.time;
				endTime = startTime;
				// Only indices present in both characters and startPositions are moved, and slots
				// for which __n02f4d0509942c6181f37f081 is true stay put. The target keeps the
				// current x and y of the Vector4 and puts the local start point in z and w.
				for (index = 0; index < count && index < board.startPositions.Length; index++)
				{
					if (cell.__n02f4d0509942c6181f37f081(index))
					{
						continue;
					}
					Vector2 local = board.board.ToLocalPoint(board.startPositions[index]);
					startPosition = characters[index].GetPosition();
					targetPosition = new Vector4(startPosition.x, startPosition.y, local.x, local.y);
					characters[index].ClearEffects();
					progress = characters[index].MoveToPointWithSpeed(targetPosition, 0.5f);
					// endTime becomes the latest finish. If MoveToPointWithSpeed returns 0.4 and
					// 0.7, the wait ends 0.7 after startTime; with no moves it equals startTime
					// and the wait ends at once.
					endTime = Mathf.Max(endTime, startTime + progress);
				}
				phase = 0;
			resume2:
				if (Time.time < endTime && !board.IsBeforeTickLimit(step))
				{
					return YieldDefault(2);
				}
				// Every character gets the idle animation, including those that were not moved.
				for (index = 0; index < count; index++)
				{
					characters[index].SetIdleAnimation();
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Waits 0.5 and then, unless the tick check holds, runs TurnRoutine to completion.
	/// </summary>
	[Serializable]
	internal sealed class PauseRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public PauseRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new PauseEnumerator(board);
		}

		[Serializable]
		internal sealed class PauseEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal DFBoardMaster board;

			public PauseEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				step = board.NextTickId();
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, 0.5f)));
			resume2:
				if (board.IsBeforeTickLimit(step))
				{
					return YieldDefault(1);
				}
				return Yield(3, board.StartCoroutine_Auto(board.TurnRoutine()));
			resume3:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Shakes the board sideways for 0.4 with a decaying, alternating offset and then puts it back
	/// at its start position.
	/// </summary>
	[Serializable]
	internal sealed class ShakeRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public ShakeRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new ShakeEnumerator(board);
		}

		[Serializable]
		internal sealed class ShakeEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal int index;

			internal DFBoardCharacter[] characters;

			internal float startTime;

			internal float endTime;

			internal int count;

			internal Vector4 startPosition;

			internal int phase;

			internal float progress;

			internal Vector4 targetPosition;

			internal float amplitude;

			internal DFBoardMaster board;

			public ShakeEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				startPosition = board.GetPosition();
				amplitude = 8f;
				startTime = Time.time;
				endTime = startTime + 0.4f;
				count = 0;
			resume2:
				if (Time.time < endTime && !board.IsBeforeTickLimit(step))
				{
					// progress runs from 0 to 1 over the window. The offset on z flips sign every
					// frame and shrinks linearly from 8: at progress 0.25 on an even frame it is
					// +6, and at 0.5 on an odd frame it is -4.
					progress = (Time.time - startTime) / (endTime - startTime);
					phase = count % 2 == 0 ? 1 : -1;
					targetPosition = startPosition + new Vector4(0f, 0f, phase * amplitude * (1f - progress), 0f);
					board.SetPosition(targetPosition);
					count++;
					return YieldDefault(2);
				}
				// The exact start position is restored even when the shake stops early on the tick
				// check.
				board.SetPosition(startPosition);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Waits up to 5 seconds for pending instances, then resets every damage number and animates
	/// the bottom.
	/// </summary>
	[Serializable]
	internal sealed class CheckRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public CheckRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new CheckEnumerator(board);
		}

		[Serializable]
		internal sealed class CheckEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal bool isValid;

			internal int index;

			internal DFBoardCharacter[] characters;

			internal DFBoardCharacter[] allies;

			internal DFBoardCharacter[] enemies;

			internal float timeout;

			internal DFBoardMaster board;

			public CheckEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				step = board.NextTickId();
				characters = board.characters;
				allies = board.ActiveCharacters;
				enemies = board.GetAliveCharacters();
				timeout = Time.time + 5f;
			resume2:
				isValid = !board.HasPendingInstances();
				if (!isValid && Time.time < timeout && !board.IsBeforeTickLimit(step))
				{
					return YieldDefault(2);
				}
				for (index = 0; index < characters.Length; index++)
				{
					characters[index].ResetDamageNumber();
				}
				board.dungeonMaster.AnimateBottom();
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Enemy phase. It can first swap sides so the other group attacks, then lets each monster act
	/// in order, and finally waits for RunCharacterRoutine.
	/// </summary>
	[Serializable]
	internal sealed class AnimateRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public AnimateRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new AnimateEnumerator(board);
		}

		[Serializable]
		internal sealed class AnimateEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal int index;

			internal bool isPlaying;

			internal TutorialTrack cell;

			internal bool isLooping;

			internal DFBoardCharacter[] characters;

			internal string animationName;

			internal float time;

			internal int frame;

			internal float speed;

			internal DFBoardMaster board;

			public AnimateEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				step = board.NextTickId();
				characters = board.GetAliveCharacters();
				// With an OriginEvent, HasPendingAction is set and the sides swap. The previous
				// characters go into the local characters field, ActiveCharacters becomes
				// board.characters, and the previous characters become targets.
				if (board.OriginEvent != null)
				{
					board.HasPendingAction = true;
					characters = board.characters;
					board.characters = board.ActiveCharacters;
					board.targets = characters;
				}
				cell = board.GetTileMap();
				// index starts at -1 and is increased at the label, so the first pass handles
				// index 0 and every return to state 2 moves on by one.
				index = -1;
				speed = 1f;
			resume2:
				index++;
				// Ends when the tick check holds or the captured character array is empty.
				if (board.IsBeforeTickLimit(step) || characters.Length == 0)
				{
					return YieldDefault(1);
				}
				// While swapped, each board.characters slot runs a BattleRoutine with a one-name
				// array from the tile map. Once the slots run out, the swap is undone; index is
				// not reset and carries on into the Monsters check.
				if (board.HasPendingAction && index < board.characters.Length)
				{
					return Yield(2, board.StartCoroutine_Auto(new BattleRoutine(index, new string[] { cell.__n3dae53a9e8006ebb10e79532()[index].__n36a9e7f1c95b82ffb99743e0() }, null, Vector2.zero, null, board).GetEnumerator()));
				}
				if (board.HasPendingAction)
				{
					board.HasPendingAction = false;
					board.targets = board.characters;
					board.characters = characters;
				}
				// A monster that is ready or not active is skipped with a one-frame yield; any
				// other monster runs TargetRoutine against board.characters before the next index.
				if (index < board.Monsters.Length)
				{
					if (board.Monsters[index].IsReady() || !board.Monsters[index].IsActive2())
					{
						return YieldDefault(2);
					}
					isPlaying = true;
					time = Time.time;
					return Yield(2, board.StartCoroutine_Auto(board.Monsters[index].TargetRoutine(board.characters, cell, 1)));
				}
				isPlaying = false;
				// After the last monster, the routine waits for RunCharacterRoutine and then ends.
				return Yield(3, board.StartCoroutine_Auto(board.RunCharacterRoutine()));
			resume3:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// End of battle. It records the result, shuts off input and turns, celebrates a win, and hands
	/// over to one of the dungeon master's routines.
	/// </summary>
	[Serializable]
	internal sealed class FinishRoutine : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public FinishRoutine(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new FinishEnumerator(board);
		}

		[Serializable]
		internal sealed class FinishEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal int index;

			internal bool isDone;

			internal Vector2 position;

			internal int count;

			internal float delay;

			internal int total;

			internal LevelConfig tileSet;

			internal int[] order;

			internal bool isWinner;

			internal int x;

			internal int y;

			internal int width;

			internal int height;

			internal int rank;

			internal int score;

			internal int[] ranks;

			internal DFBoardMaster board;

			public FinishEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				// isWinner is decided once, from AllTargetsCleared. With an OriginEvent,
				// CurrentLevel becomes MaxLevel on a win and 0 otherwise.
				isWinner = board.AllTargetsCleared();
				if (board.OriginEvent != null)
				{
					board.MaxLevel = board.OriginEvent.__nad9ae260ecf269e84d4fa79c();
					board.CurrentLevel = isWinner ? board.MaxLevel : 0;
				}
				// IsFinished is set before any wait; TimedMoveRoutine and TimerWaitRoutine stop
				// when they see it.
				board.IsFinished = true;
				board.IsPlayerTurn = false;
				board.IsEnemyTurn = false;
				board.board.DisableCursor();
				board.board.MarkAllCold();
				// count is the number of living characters at this moment, and is later passed to
				// RunRetryRoutine.
				count = board.GetAliveCharacters().Length;
				total = board.characters.Length;
				delay = 1f;
				// On a win, every character for which the tile map's __n02f4d0509942c6181f37f081
				// is false starts hopping.
				for (index = 0; index < total; index++)
				{
					if (isWinner && !board.GetTileMap().__n02f4d0509942c6181f37f081(index))
					{
						board.characters[index].StartHopping();
					}
				}
				if (isWinner)
				{
					board.PlayVictorySound();
				}
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(0, delay)));
			resume2:
				isDone = true;
				// The hand-off is picked in order: an OriginEvent runs RunRetryRoutine, otherwise
				// a FloorLayout runs SummaryRoutine, otherwise RunRetrySequence runs.
				if (board.OriginEvent != null)
				{
					return Yield(3, board.StartCoroutine_Auto(board.dungeonMaster.RunRetryRoutine(isWinner, count)));
				}
				if (board.FloorLayout != null)
				{
					return Yield(3, board.StartCoroutine_Auto(board.dungeonMaster.SummaryRoutine()));
				}
				return Yield(3, board.StartCoroutine_Auto(board.dungeonMaster.RunRetrySequence()));
			resume3:
				return YieldDefault(1);
			}
		}
	}
	/// <summary>
	/// Board start-up. It resets state, places characters, plays the intro steps and the cell
	/// timer, starts monster idles and event handling, then runs the first turn.
	/// </summary>
	[Serializable]
	internal sealed class SetupBoardGenerator : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public SetupBoardGenerator(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new SetupBoardEnumerator(board);
		}

		[Serializable]
		internal sealed class SetupBoardEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal int index;

			internal DFBoardMaster board;

			public SetupBoardEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 4: goto resume4;
					case 1: return false;
				}
				step = board.NextTickId();
				board.ResetFlags();
				board.ResetBoard(false);
				board.ResetTurnState();
				// __neb55bbe158f7e0930600c8bc(false) runs only when OriginParty exists, its
				// __n2e79bce0ab075da3ea0aaa8a is negative, and NextWave returns non-null.
				if (board.OriginParty != null && board.OriginParty.__n2e79bce0ab075da3ea0aaa8a() < 0 && board.OriginParty.NextWave() != null)
				{
					board.__neb55bbe158f7e0930600c8bc(false);
				}
				for (index = 0; index < board.ActedFlags.Length; index++)
				{
					board.ActedFlags[index] = false;
				}
				// Each character with a start position is placed there, with the local point in z
				// and w. It is shown unless __n02f4d0509942c6181f37f081 is true for its slot;
				// characters beyond startPositions are left as they are.
				for (index = 0; index < board.characters.Length && index < board.startPositions.Length; index++)
				{
					Vector2 local = board.board.ToLocalPoint(board.startPositions[index]);
					board.characters[index].ClearEffects();
					board.characters[index].SetPosition(new Vector4(0f, 0f, local.x, local.y));
					board.characters[index].SetVisible(!board.GetTileMap().__n02f4d0509942c6181f37f081(index));
					board.characters[index].SetAlpha(1f);
					board.characters[index].SetIdleAnimation();
				}
				// EnumerateSteps(true) and then TimerRoutine are each awaited in turn; the tick
				// check is made only after both.
				return Yield(2, board.StartCoroutine_Auto(board.EnumerateSteps(true)));
			resume2:
				return Yield(3, board.StartCoroutine_Auto(new TimerRoutine(board).GetEnumerator()));
			resume3:
				if (board.IsBeforeTickLimit(step))
				{
					return YieldDefault(1);
				}
				// Idle routines start only for monsters that are active and not ready, and they
				// are not awaited.
				for (index = 0; index < board.Monsters.Length; index++)
				{
					if (board.Monsters[index].IsActive2() && !board.Monsters[index].IsReady())
					{
						board.StartCoroutine_Auto(board.Monsters[index].IdleRoutine());
					}
				}
				// The board is marked ready and the cursor enabled before the event controller
				// starts RunEventAsync on its own object and TurnRoutine is awaited.
				board.IsBoardReady = true;
				board.board.EnableCursor();
				board.eventController.StartCoroutine_Auto(board.eventController.RunEventAsync());
				return Yield(4, board.StartCoroutine_Auto(board.TurnRoutine()));
			resume4:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Waits on CreateStepSequence(frames, 0) and then, unless the tick check holds, repaints
	/// through RefreshRoutine.
	/// </summary>
	[Serializable]
	internal sealed class BoardStepGenerator : GenericGenerator<Coroutine>
	{
		internal int frames;

		internal DFBoardMaster board;

		public BoardStepGenerator(int frames, DFBoardMaster board)
		{
			this.frames = frames;
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new BoardStepEnumerator(frames, board);
		}

		[Serializable]
		internal sealed class BoardStepEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal int frames;

			internal DFBoardMaster board;

			public BoardStepEnumerator(int frames, DFBoardMaster board)
			{
				this.frames = frames;
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				step = board.NextTickId();
				return Yield(2, board.StartCoroutine_Auto(board.CreateStepSequence(frames, 0f)));
			resume2:
				if (board.IsBeforeTickLimit(step))
				{
					return YieldDefault(1);
				}
				return Yield(3, board.StartCoroutine_Auto(new RefreshRoutine(board).GetEnumerator()));
			resume3:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Tears the board down. It commits ticks, stops both turns, clears paths, plays
	/// EnumerateSteps(false), and then hides characters and monsters.
	/// </summary>
	[Serializable]
	internal sealed class ClearBoardGenerator : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public ClearBoardGenerator(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new ClearBoardEnumerator(board);
		}

		[Serializable]
		internal sealed class ClearBoardEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int index;

			internal DFBoardMaster board;

			public ClearBoardEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// No tick id is taken, so the hiding after the wait always runs.
				board.CommitTicks();
				board.IsPlayerTurn = false;
				board.IsEnemyTurn = false;
				board.board.DisableCursor();
				for (index = 0; index < board.PathSetsA.Count; index++)
				{
					board.ClearPath(index);
				}
				board.SetEntitiesEnabled();
				return Yield(2, board.StartCoroutine_Auto(board.EnumerateSteps(false)));
			resume2:
				if (board.characters != null)
				{
					for (index = 0; index < board.characters.Length; index++)
					{
						board.characters[index].ClearPath();
						board.characters[index].SetVisible(false);
					}
				}
				for (index = 0; index < board.Monsters.Length; index++)
				{
					board.Monsters[index].SetVisible(false);
				}
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Restarts the battle. It clears the finished flag, paths and acted flags, restores alpha,
	/// runs __n08169d5ef6f0c5d1b63cceca, then enables the cursor and runs TurnRoutine.
	/// </summary>
	[Serializable]
	internal sealed class ShuffleBoardGenerator : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public ShuffleBoardGenerator(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new ShuffleBoardEnumerator(board);
		}

		[Serializable]
		internal sealed class ShuffleBoardEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal int step;

			internal int index;

			internal DFBoardMaster board;

			public ShuffleBoardEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				step = board.NextTickId();
				board.IsFinished = false;
				for (index = 0; index < board.PathSetsA.Count; index++)
				{
					board.ClearPath(index);
				}
				for (index = 0; index < board.ActedFlags.Length; index++)
				{
					board.ActedFlags[index] = false;
				}
				for (index = 0; index < board.characters.Length; index++)
				{
					board.characters[index].SetAlpha(1f);
				}
				board.ResetTurnState();
				board.AnimateCharacters(1f);
				// The cursor is enabled and the turn started only when the tick check is false
				// after __n08169d5ef6f0c5d1b63cceca finishes.
				return Yield(2, board.StartCoroutine_Auto(board.__n08169d5ef6f0c5d1b63cceca()));
			resume2:
				if (board.IsBeforeTickLimit(step))
				{
					return YieldDefault(1);
				}
				board.board.EnableCursor();
				return Yield(3, board.StartCoroutine_Auto(board.TurnRoutine()));
			resume3:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Waits up to 5 seconds for pending instances, applies item effects, plays the chest opening,
	/// and then either moves to the next wave or waits on __n445e0909b6677030f4ba1cdb(true).
	/// </summary>
	[Serializable]
	internal sealed class RevealBoardGenerator : GenericGenerator<Coroutine>
	{
		internal DFBoardMaster board;

		public RevealBoardGenerator(DFBoardMaster board)
		{
			this.board = board;
		}

		public override System.Collections.Generic.IEnumerator<Coroutine> GetEnumerator()
		{
			return new RevealBoardEnumerator(board);
		}

		[Serializable]
		internal sealed class RevealBoardEnumerator : GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
		{
			internal float timeout;

			internal DFBoardMaster board;

			public RevealBoardEnumerator(DFBoardMaster board)
			{
				this.board = board;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 4: goto resume4;
					case 1: return false;
				}
				// IsWaiting and the disabled cursor cover the whole sequence; IsWaiting is
				// released only in state 4, and the cursor is not re-enabled here.
				board.IsWaiting = true;
				board.board.DisableCursor();
				timeout = Time.time + 5f;
			resume2:
				if (board.HasPendingInstances() && Time.time < timeout)
				{
					return YieldDefault(2);
				}
				board.ItemManager.ApplyItemEffects();
				return Yield(3, board.StartCoroutine_Auto(board.Chest.OpenSequence(board)));
			// When OriginParty has a next wave, __neb55bbe158f7e0930600c8bc(false) runs before the
			// routine waits on __n89878109b6afc3b0948dea24; otherwise it waits on
			// __n445e0909b6677030f4ba1cdb(true).
			resume3:
				if (board.OriginParty != null && board.OriginParty.NextWave() != null)
				{
					board.__neb55bbe158f7e0930600c8bc(false);
					return Yield(4, board.StartCoroutine_Auto(board.__n89878109b6afc3b0948dea24()));
				}
				return Yield(4, board.StartCoroutine_Auto(board.__n445e0909b6677030f4ba1cdb(true)));
			resume4:
				board.IsWaiting = false;
				return YieldDefault(1);
			}
		}
	}
}
