using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Core;

public partial class DFBoardMaster : JObject
{
	internal sealed partial class BoardTurnAction
	{
		public void Execute()
		{
			Board.EffectObjects[Context.EffectIndex].ClearEffects();
			Board.EffectObjects[Context.EffectIndex].AddEffectWithRepeat(new ScaleTween(EmbeddedResourceLoader.bxn(19601), EmbeddedResourceLoader.bxn(19605), EmbeddedResourceLoader.ste(19609)), EmbeddedResourceLoader.bxn(19613), EmbeddedResourceLoader.bxn(19617) != 0);
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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

			public CharacterPlacementEnumerator(int startIndex, string[] names, Vector2[] pointList, Vector2 offset, System.Collections.Generic.Dictionary<string, object> options, DFBoardMaster board)
			{
				this.startIndex = startIndex;
				this.names = names;
				this.pointList = pointList;
				this.offset = offset;
				this.options = options;
				this.board = board;
			}
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}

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
		}
	}
}
