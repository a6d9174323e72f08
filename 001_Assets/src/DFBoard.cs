/*
 * Drives a grid board of cell sprites together with pooled path segments, group markers, a cursor,
 * a highlight and badges. All per-cell state lives in parallel arrays indexed x * gridMax + y.
 * OnTick advances each cell's color fade, pulse, dimming, pop-in, pop-out, flash and shake, as
 * well as the path-line glow, queued path playback, and the flights of segments and group markers
 * toward target positions. OnInitialize must run first to allocate the arrays and find child
 * sprites; SetupBoard then lays out cells, picks a palette and builds the object pools once
 * through BuildGroups. The public methods mostly set state that OnTick turns into motion, and
 * pointer events are turned into clamped cells and passed to the Boo callables given to
 * SetCallbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;

[System.Serializable]
public class DFBoard : JObject {
	[System.NonSerialized]
	private static int gridMax = GameConfig.MaxLives;
	[System.NonSerialized]
	private static float baseScale = EmbeddedResourceLoader.ste(11105);
	[System.NonSerialized]
	private static Vector2 cellSize = new Vector2(EmbeddedResourceLoader.bxn(11109), EmbeddedResourceLoader.bxn(11113));
	[System.NonSerialized]
	private static Vector2 cellGap = new Vector2(EmbeddedResourceLoader.bxn(11117), EmbeddedResourceLoader.bxn(11121));
	[System.NonSerialized]
	private static float markerScale = EmbeddedResourceLoader.ste(11125);
	[System.NonSerialized]
	private static float colorFadeTime = EmbeddedResourceLoader.ste(11129);
	[System.NonSerialized]
	private static float popInTime = EmbeddedResourceLoader.ste(11133);
	[System.NonSerialized]
	private static float cellDelay = EmbeddedResourceLoader.ste(11137);
	[System.NonSerialized]
	private static float popOutTime = EmbeddedResourceLoader.ste(11141);
	[System.NonSerialized]
	private static float flashScale = EmbeddedResourceLoader.ste(11145);
	[System.NonSerialized]
	private static float filledAlpha = EmbeddedResourceLoader.ste(11149);
	[System.NonSerialized]
	private static float emptyAlpha = EmbeddedResourceLoader.ste(11153);
	[System.NonSerialized]
	private static int layerCount = EmbeddedResourceLoader.bxn(11157);
	[System.NonSerialized]
	private static float markerDepth = EmbeddedResourceLoader.ste(11161);
	[System.NonSerialized]
	private static float shakeRange = EmbeddedResourceLoader.bxn(11165);

	/// <summary>
	/// Owning board master. SetupBoard subtracts its screen position to make target positions
	/// local, and a finished flight reports its target through its SelectCharacter.
	/// </summary>
	private DFBoardMaster master;
	/// <summary>
	/// Color fade per cell: start and target colors, plus a duration that also serves as the active
	/// flag and an elapsed time.
	/// </summary>
	private Color[] targetColors;
	private Color[] startColors;
	private float[] colorDurations;
	private float[] colorTimes;
	/// <summary>
	/// Dim direction per cell. OnTick moves brightness until it reaches a bound, then resets the
	/// state.
	/// </summary>
	private int[] dimStates;
	private float[] brightness;
	/// <summary>
	/// Scale flash per cell: start and target scale, a bounce flag, a duration that also serves as
	/// the active flag, and elapsed time.
	/// </summary>
	private float[] flashTargetScales;
	private float[] flashStartScales;
	private bool[] flashBounces;
	private float[] flashDurations;
	private float[] flashTimes;
	/// <summary>
	/// Pop-out state. The start values are captured when the delay expires rather than when the
	/// pop-out is queued, so the animation begins from whatever the cell looks like at that moment.
	/// </summary>
	private float[] hideStartAlphas;
	private float[] hideStartScales;
	private Color[] hideStartColors;
	private float[] hideDurations;
	private bool[] hiddenCells;
	private float[] hideDelays;
	private float[] hideTimes;
	private bool[] hidePending;
	/// <summary>
	/// Pop-in state: duration (which also serves as the active flag), delay, clock, and a pending
	/// flag consumed on the first frame after the delay.
	/// </summary>
	private float[] showDurations;
	private float[] showDelays;
	private float[] showTimes;
	private bool[] showPending;
	/// <summary>
	/// shakingCells makes OnTick jitter a cell. The pulse arrays hold the pulse clock, the base
	/// color to return to, and the color being pulsed toward.
	/// </summary>
	private bool[] shakingCells;
	private bool[] pulsingCells;
	private bool[] restorePending;
	private float[] pulseTimes;
	private Color[] pulseBaseColors;
	private Color[] pulseColors;
	/// <summary>
	/// Callables invoked with a one-element array holding the pointer's cell; set through
	/// SetCallbacks.
	/// </summary>
	private Boo.Lang.ICallable enterCallback;
	private Boo.Lang.ICallable moveCallback;
	private Boo.Lang.ICallable exitCallback;
	private Boo.Lang.ICallable releaseCallback;
	private Color[] palette;
	private Vector2 boardSize;
	private JSprite[] cells;
	private JSprite[] markers;
	/// <summary>
	/// Maps a cell index to its marker slot. A value below the threshold means the cell has no
	/// marker; otherwise OnTick keeps that marker's alpha, scale and depth in step with the cell.
	/// </summary>
	private int[] markerIndices;
	/// <summary>
	/// Current scale, undimmed color and row depth per cell. The sprite is given cellColors
	/// multiplied by brightness, so dimming never alters the stored color.
	/// </summary>
	private float[] cellScales;
	private Color[] cellColors;
	private float[] cellDepths;
	/// <summary>
	/// Half-extent-style offset computed from boardSize. The container is placed at minus this
	/// offset, and ToLocalPoint subtracts it.
	/// </summary>
	private Vector2 boardOffset;
	private JLine pathLine;
	private bool pathLineActive;
	private float pathLineTime;
	/// <summary>
	/// Display layer per group. Only that layer's copy of each of the group's objects is active.
	/// </summary>
	private int[] groupLayers;
	/// <summary>
	/// Segment pool with one list per layer. The same slot index in every layer, and in the head
	/// and body lists, refers to the same segment.
	/// </summary>
	private List<GameObject>[] segmentObjects;
	private List<bool>[] segmentStates;
	private List<Transform>[] segmentTransforms;
	private List<GameObject>[] segmentHeads;
	private List<Transform>[] segmentHeadTransforms;
	private List<GameObject>[] segmentBodies;
	private List<Transform>[] segmentBodyTransforms;
	/// <summary>
	/// Owning group of each pooled segment slot; a value below the threshold marks the slot as
	/// free.
	/// </summary>
	private List<int> segmentGroups;
	/// <summary>
	/// Maps an edge (from.x, from.y, to.x, to.y) to its segment slot. The key is directional, so
	/// (0,0)-&gt;(1,0) and (1,0)-&gt;(0,0) are different entries.
	/// </summary>
	private Dictionary<Vector4, int> segmentLookup;
	/// <summary>
	/// Group objects indexed [layer, group], with their saved active flags, root transforms and
	/// head transforms.
	/// </summary>
	private GameObject[,] groupObjects;
	private bool[,] groupStates;
	private Transform[,] groupTransforms;
	private Transform[,] groupHeadTransforms;
	private GameObject cursorObject;
	private Transform cursorTransform;
	private bool cursorVisible;
	private bool cursorFrozen;
	private GameObject highlightObject;
	private Transform highlightTransform;
	/// <summary>
	/// Path playback per group: the queue of segment slots, the current step, and the time into
	/// that step. A null queue means the group is idle.
	/// </summary>
	private List<int>[] pathQueues;
	private int[] pathSteps;
	private float[] pathTimes;
	/// <summary>
	/// Flight state per motion slot. Slots below the segment pool size belong to segments, and slot
	/// segmentCount + group belongs to that group's own marker.
	/// </summary>
	private TrajectoryCalculator[] verticalMotions;
	private TrajectoryCalculator[] horizontalMotions;
	private Vector3[] motionStarts;
	private Vector3[] motionOffsets;
	private int[] motionLayers;
	private int[] motionTargets;
	private bool[] pathReversed;
	private Vector2[] targetPositions;
	/// <summary>
	/// World y below which a flying object is hidden and its flight ends.
	/// </summary>
	private float floorY;
	private GameObject[] badges;
	private Transform[] badgeTransforms;
	private List<GameObject> prefabs;

	/// <summary>
	/// Allocates every per-cell array at gridMax * gridMax, resets animation state, and binds cells
	/// and markers to children named by a prefix plus an index. These arrays are reused for any
	/// board size up to gridMax.
	/// </summary>
	public override void OnInitialize() {
		targetColors = new Color[gridMax * gridMax];
		startColors = new Color[gridMax * gridMax];
		colorDurations = new float[gridMax * gridMax];
		colorTimes = new float[gridMax * gridMax];
		flashTargetScales = new float[gridMax * gridMax];
		flashStartScales = new float[gridMax * gridMax];
		flashBounces = new bool[gridMax * gridMax];
		flashDurations = new float[gridMax * gridMax];
		flashTimes = new float[gridMax * gridMax];
		hideStartAlphas = new float[gridMax * gridMax];
		hideStartScales = new float[gridMax * gridMax];
		hideStartColors = new Color[gridMax * gridMax];
		hideDurations = new float[gridMax * gridMax];
		hideDelays = new float[gridMax * gridMax];
		hideTimes = new float[gridMax * gridMax];
		hidePending = new bool[gridMax * gridMax];
		hiddenCells = new bool[gridMax * gridMax];
		showDurations = new float[gridMax * gridMax];
		showDelays = new float[gridMax * gridMax];
		showTimes = new float[gridMax * gridMax];
		showPending = new bool[gridMax * gridMax];
		pulsingCells = new bool[gridMax * gridMax];
		restorePending = new bool[gridMax * gridMax];
		pulseTimes = new float[gridMax * gridMax];
		pulseBaseColors = new Color[gridMax * gridMax];
		pulseColors = new Color[gridMax * gridMax];
		dimStates = new int[gridMax * gridMax];
		brightness = new float[gridMax * gridMax];
		shakingCells = new bool[gridMax * gridMax];
		cellScales = new float[gridMax * gridMax];
		cellColors = new Color[gridMax * gridMax];
		cellDepths = new float[gridMax * gridMax];
		for (int i = EmbeddedResourceLoader.bxn(7437); i < colorDurations.Length; i += EmbeddedResourceLoader.bxn(7485)) {
			colorDurations[i] = EmbeddedResourceLoader.bxn(7441);
			flashDurations[i] = EmbeddedResourceLoader.bxn(7445);
			flashBounces[i] = EmbeddedResourceLoader.bxn(7449) != 0;
			hideDurations[i] = EmbeddedResourceLoader.bxn(7453);
			hiddenCells[i] = EmbeddedResourceLoader.bxn(7457) != 0;
			showDurations[i] = EmbeddedResourceLoader.bxn(7461);
			shakingCells[i] = EmbeddedResourceLoader.bxn(7465) != 0;
			dimStates[i] = EmbeddedResourceLoader.bxn(7469);
			brightness[i] = EmbeddedResourceLoader.bxn(7473);
			pulsingCells[i] = EmbeddedResourceLoader.bxn(7477) != 0;
			restorePending[i] = EmbeddedResourceLoader.bxn(7481) != 0;
		}
		cells = new JSprite[gridMax * gridMax];
		// Cells are found by name prefix plus flat index, so child i has to be the cell at x = i /
		// gridMax, y = i % gridMax.
		for (int i = EmbeddedResourceLoader.bxn(7489); i < cells.Length; i += EmbeddedResourceLoader.bxn(7493)) cells[i] = FindChild(SecondaryResourceLoader.bxs(6671) + i) as JSprite;
		markers = new JSprite[EmbeddedResourceLoader.bxn(7497)];
		for (int i = EmbeddedResourceLoader.bxn(7501); i < markers.Length; i += EmbeddedResourceLoader.bxn(7505)) markers[i] = FindChild(SecondaryResourceLoader.bxs(6684) + i) as JSprite;
		markerIndices = new int[gridMax * gridMax];
		for (int i = EmbeddedResourceLoader.bxn(7509); i < markerIndices.Length; i += EmbeddedResourceLoader.bxn(7517)) markerIndices[i] = EmbeddedResourceLoader.bxn(7513);
		pathLine = FindChild(SecondaryResourceLoader.bxs(6699)) as JLine;
		pathLine.SetVisible(EmbeddedResourceLoader.bxn(7521) != 0);
		// One target position per group, matching the GameConfig.reg size of the group pools.
		targetPositions = new Vector2[GameConfig.reg];
	}

	public virtual void SetMaster(DFBoardMaster boardMaster) {
		master = boardMaster;
	}

	public override void OnStarted() {
		// Routes the container's pointer events to the private handlers. Those handlers call the
		// stored callables, so SetCallbacks must have run before the first event arrives.
		SetEnterCallback(new CompilerGenerated.VoidCallback(HandleEnter));
		SetMoveCallback(new CompilerGenerated.VoidCallback(HandleMove));
		SetExitCallback(new CompilerGenerated.VoidCallback(HandleExit));
		__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(HandleRelease));
	}

	/// <summary>
	/// Does nothing until BuildGroups has created the pools. Hiding deactivates every pooled
	/// object. Showing restores segments and groups from segmentStates and groupStates, while
	/// badges, the highlight and the cursor stay hidden until they are used again.
	/// </summary>
	public override void OnVisibilityChanged(bool visible) {
		if (segmentObjects == null) return;
		if (!visible) {
			for (int layer = EmbeddedResourceLoader.bxn(7525); layer < layerCount; layer += EmbeddedResourceLoader.bxn(7557)) {
				for (int i = EmbeddedResourceLoader.bxn(7529); i < segmentObjects[layer].Count; i += EmbeddedResourceLoader.bxn(7537)) segmentObjects[layer][i].SetActive(EmbeddedResourceLoader.bxn(7533) != 0);
				for (int i = EmbeddedResourceLoader.bxn(7541); i < groupObjects.GetLength(EmbeddedResourceLoader.bxn(7553)); i += EmbeddedResourceLoader.bxn(7549)) groupObjects[layer, i].SetActive(EmbeddedResourceLoader.bxn(7545) != 0);
			}
			for (int i = EmbeddedResourceLoader.bxn(7561); i < badges.Length; i += EmbeddedResourceLoader.bxn(7569)) badges[i].SetActive(EmbeddedResourceLoader.bxn(7565) != 0);
			highlightObject.SetActive(EmbeddedResourceLoader.bxn(7573) != 0);
			cursorObject.SetActive(EmbeddedResourceLoader.bxn(7577) != 0);
		} else {
			for (int layer = EmbeddedResourceLoader.bxn(7581); layer < layerCount; layer += EmbeddedResourceLoader.bxn(7605)) {
				for (int i = EmbeddedResourceLoader.bxn(7585); i < segmentObjects[layer].Count; i += EmbeddedResourceLoader.bxn(7589)) segmentObjects[layer][i].SetActive(segmentStates[layer][i]);
				for (int i = EmbeddedResourceLoader.bxn(7593); i < groupObjects.GetLength(EmbeddedResourceLoader.bxn(7601)); i += EmbeddedResourceLoader.bxn(7597)) groupObjects[layer, i].SetActive(groupStates[layer, i]);
			}
		}
	}

	/// <summary>
	/// Depth grows linearly with the row, so each row gets its own z.
	/// </summary>
	private float RowDepth(float row) {
		return EmbeddedResourceLoader.ste(7609) * row;
	}

	/// <summary>
	/// Converts each path cell to a point relative to the board's screen position and rebuilds the
	/// line. pathLineTime is then advanced by OnTick, and the glow starts only once it reaches the
	/// threshold, so the time passed in acts as a start offset.
	/// </summary>
	public virtual void ShowPath(Vector2[] path, Color color, float time) {
		Vector3[] points = new Vector3[path.Length];
		for (int i = EmbeddedResourceLoader.bxn(7613); i < points.Length; i += EmbeddedResourceLoader.bxn(7625)) {
			Vector2 point = ToLocalPoint(path[i]) - GetScreenPosition();
			points[i] = new Vector3(point.x, point.y - EmbeddedResourceLoader.bxn(7617), EmbeddedResourceLoader.bxn(7621));
		}
		pathLine.ClearEffects();
		pathLine.BuildLine(points, EmbeddedResourceLoader.bxn(7629), color);
		pathLine.SetVisible(EmbeddedResourceLoader.bxn(7633) != 0);
		pathLine.SetAlpha(EmbeddedResourceLoader.bxn(7637));
		pathLineTime = time;
		pathLineActive = EmbeddedResourceLoader.bxn(7641) != 0;
	}

	public virtual void ResetPathLine(int unused) {
		pathLineActive = EmbeddedResourceLoader.bxn(7645) != 0;
		pathLine.ClearEffects();
		// Stops OnTick's glow. A repeating ScaleTween that starts from the current alpha takes
		// over the line instead.
		pathLine.AddEffectWithRepeat(new ScaleTween(pathLine.GetAlpha(), EmbeddedResourceLoader.bxn(7649), EmbeddedResourceLoader.ste(7653)), EmbeddedResourceLoader.bxn(7657), EmbeddedResourceLoader.bxn(7661) != 0);
	}

	public virtual Vector2 GetBoardSize() {
		return boardSize;
	}

	/// <summary>
	/// Reads a length and two colors from consecutive ids starting at id: the length at id, slots
	/// at id+4 and id+20, and each color's three channels in the ids that follow the slot. The
	/// theme blocks in SetupBoard are 36 ids apart, the span these reads cover.
	/// </summary>
	private static Color[] LoadPalette(int id) {
		Color[] colors = new Color[EmbeddedResourceLoader.bxn(id)];
		colors[EmbeddedResourceLoader.bxn(id + 4)] = new Color(EmbeddedResourceLoader.ste(id + 8), EmbeddedResourceLoader.ste(id + 12), EmbeddedResourceLoader.ste(id + 16));
		colors[EmbeddedResourceLoader.bxn(id + 20)] = new Color(EmbeddedResourceLoader.ste(id + 24), EmbeddedResourceLoader.ste(id + 28), EmbeddedResourceLoader.ste(id + 32));
		return colors;
	}

	public virtual void SetupBoard(Vector2 size, string theme, JObject[] targets) {
		boardSize = size;
		// Clears group and segment state first. On the very first call the pools do not exist yet,
		// so ResetGroups returns immediately.
		ResetGroups(EmbeddedResourceLoader.bxn(7665) != 0);
		// The theme name selects the palette; any name not listed falls through to the last
		// palette.
		if (theme == SecondaryResourceLoader.bxs(6708)) palette = LoadPalette(7669);
		else if (theme == SecondaryResourceLoader.bxs(6733)) palette = LoadPalette(7705);
		else if (theme == SecondaryResourceLoader.bxs(6756)) palette = LoadPalette(7741);
		else if (theme == SecondaryResourceLoader.bxs(6769)) palette = LoadPalette(7777);
		else if (theme == SecondaryResourceLoader.bxs(6786)) palette = LoadPalette(7813);
		else if (theme == SecondaryResourceLoader.bxs(6815)) palette = LoadPalette(7849);
		else if (theme == SecondaryResourceLoader.bxs(6828)) palette = LoadPalette(7885);
		else if (theme == SecondaryResourceLoader.bxs(6849)) palette = LoadPalette(7921);
		else if (theme == SecondaryResourceLoader.bxs(6870)) palette = LoadPalette(7957);
		else if (theme == SecondaryResourceLoader.bxs(6893)) palette = LoadPalette(7993);
		else if (theme == SecondaryResourceLoader.bxs(6918)) palette = LoadPalette(8029);
		else if (theme == SecondaryResourceLoader.bxs(6941)) palette = LoadPalette(8065);
		else if (theme == SecondaryResourceLoader.bxs(6954)) palette = LoadPalette(8101);
		else if (theme == SecondaryResourceLoader.bxs(6967)) palette = LoadPalette(8137);
		else if (theme == SecondaryResourceLoader.bxs(6986)) palette = LoadPalette(8173);
		else if (theme == SecondaryResourceLoader.bxs(7005)) palette = LoadPalette(8209);
		else if (theme == SecondaryResourceLoader.bxs(7020)) palette = LoadPalette(8245);
		else if (theme == SecondaryResourceLoader.bxs(7039)) palette = LoadPalette(8281);
		else if (theme == SecondaryResourceLoader.bxs(7056)) palette = LoadPalette(8317);
		else if (theme == SecondaryResourceLoader.bxs(7071)) palette = LoadPalette(8353);
		else if (theme == SecondaryResourceLoader.bxs(7090)) palette = LoadPalette(8389);
		else if (theme == SecondaryResourceLoader.bxs(6495)) palette = LoadPalette(8425);
		else palette = LoadPalette(8461);
		// boardOffset is the board's pitch-scaled extent divided by a loaded factor. The container
		// is then moved to minus that offset.
		boardOffset = new Vector2((cellSize.x + cellGap.x) * (size.x / EmbeddedResourceLoader.ste(8497)), (cellSize.y + cellGap.y) * (size.y / EmbeddedResourceLoader.ste(8501)));
		for (int x = EmbeddedResourceLoader.bxn(8505); x < gridMax; x += EmbeddedResourceLoader.bxn(8617)) {
			for (int y = EmbeddedResourceLoader.bxn(8509); y < gridMax; y += EmbeddedResourceLoader.bxn(8613)) {
				int index = x * gridMax + y;
				// Cells outside the requested size are hidden but still have their state reset
				// below, so animations left over from a larger board cannot resume.
				if (x >= size.x || y >= size.y) cells[index].SetVisible(EmbeddedResourceLoader.bxn(8513) != 0);
				else {
					cells[index].SetAlpha(EmbeddedResourceLoader.bxn(8517));
					cells[index].SetVisible(EmbeddedResourceLoader.bxn(8521) != 0);
					// A cell's position is cell size times (x plus a fraction) plus gap times (x
					// plus a fraction), the same formula CellToLocal uses. Its z is then
					// overwritten with the row depth.
					cells[index].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(8525), EmbeddedResourceLoader.bxn(8529), cellSize.x * (x + EmbeddedResourceLoader.ste(8533)) + cellGap.x * (x + EmbeddedResourceLoader.ste(8537)), cellSize.y * (y + EmbeddedResourceLoader.ste(8541)) + cellGap.y * (y + EmbeddedResourceLoader.ste(8545))));
					Vector3 position = cells[index].cachedTransform.localPosition;
					position.z = RowDepth(y);
					cells[index].cachedTransform.localPosition = position;
					cells[index].SetColor(new Color(EmbeddedResourceLoader.bxn(8549), EmbeddedResourceLoader.bxn(8553), EmbeddedResourceLoader.bxn(8557), emptyAlpha));
					cells[index].SetScale(new Vector3(baseScale, baseScale, baseScale));
				}
				cells[index].ClearEffects();
				cellColors[index] = new Color(EmbeddedResourceLoader.bxn(8561), EmbeddedResourceLoader.bxn(8565), EmbeddedResourceLoader.bxn(8569), emptyAlpha);
				cellScales[index] = baseScale;
				cellDepths[index] = RowDepth(y);
				colorDurations[index] = EmbeddedResourceLoader.bxn(8573);
				flashDurations[index] = EmbeddedResourceLoader.bxn(8577);
				flashBounces[index] = EmbeddedResourceLoader.bxn(8581) != 0;
				showDurations[index] = EmbeddedResourceLoader.bxn(8585);
				hideDurations[index] = EmbeddedResourceLoader.bxn(8589);
				hiddenCells[index] = EmbeddedResourceLoader.bxn(8593) != 0;
				pulsingCells[index] = EmbeddedResourceLoader.bxn(8597) != 0;
				restorePending[index] = EmbeddedResourceLoader.bxn(8601) != 0;
				dimStates[index] = EmbeddedResourceLoader.bxn(8605);
				brightness[index] = EmbeddedResourceLoader.bxn(8609);
			}
		}
		SetPosition(new Vector4(EmbeddedResourceLoader.bxn(8621), EmbeddedResourceLoader.bxn(8625), -boardOffset.x, -boardOffset.y));
		SetSize(new Vector4(EmbeddedResourceLoader.bxn(8629), EmbeddedResourceLoader.bxn(8633), (cellSize.x + cellGap.x) * size.x, (cellSize.y + cellGap.y) * size.y));
		SetForcedUpdate(EmbeddedResourceLoader.bxn(8637) != 0);
		pathLine.SetVisible(EmbeddedResourceLoader.bxn(8641) != 0);
		pathLineActive = EmbeddedResourceLoader.bxn(8645) != 0;
		for (int i = EmbeddedResourceLoader.bxn(8649); i < markers.Length; i += EmbeddedResourceLoader.bxn(8657)) markers[i].SetVisible(EmbeddedResourceLoader.bxn(8653) != 0);
		for (int i = EmbeddedResourceLoader.bxn(8661); i < markerIndices.Length; i += EmbeddedResourceLoader.bxn(8669)) markerIndices[i] = EmbeddedResourceLoader.bxn(8665);
		for (int i = EmbeddedResourceLoader.bxn(8673); i < targets.Length; i += EmbeddedResourceLoader.bxn(8681)) {
			// Target positions are made relative to this board and its master, so flights can be
			// computed in board-local space. targets must not be longer than GameConfig.reg.
			targetPositions[i] = targets[i].GetScreenPosition() - (GetScreenPosition() + master.GetScreenPosition());
		}
		// floorY is taken from a world position, unlike the local target positions above.
		floorY = targets[EmbeddedResourceLoader.bxn(8685)].cachedTransform.position.y;
		// BuildGroups only does work on the first call or after DestroyAll.
		BuildGroups();
		cursorFrozen = EmbeddedResourceLoader.bxn(8689) != 0;
	}

	/// <summary>
	/// Only moves and resizes the container. Cell sprites are not laid out again and keep their old
	/// positions until ActivateTiles or SetupBoard runs.
	/// </summary>
	public virtual void ResizeBoard(Vector2 size) {
		if (size == boardSize) return;
		boardSize = size;
		boardOffset = new Vector2((cellSize.x + cellGap.x) * (size.x / EmbeddedResourceLoader.ste(8693)), (cellSize.y + cellGap.y) * (size.y / EmbeddedResourceLoader.ste(8697)));
		SetPosition(new Vector4(EmbeddedResourceLoader.bxn(8701), EmbeddedResourceLoader.bxn(8705), -boardOffset.x, -boardOffset.y));
		SetSize(new Vector4(EmbeddedResourceLoader.bxn(8709), EmbeddedResourceLoader.bxn(8713), (cellSize.x + cellGap.x) * size.x, (cellSize.y + cellGap.y) * size.y));
	}

	/// <summary>
	/// Shows only the cells that appear in tiles and lie inside boardSize. Each is colored from the
	/// palette, or from markedColors if it is a marked cell, and then scheduled to pop in. Markers
	/// are placed over markedCells in order, so markedCells cannot be longer than the marker pool.
	/// </summary>
	public virtual void ActivateTiles(Vector2[] markedCells, Color[] markedColors, List<Vector2> tiles) {
		Vector2 size = boardSize;
		// One slot per board cell; only the first count entries are written.
		Vector2[] activated = new Vector2[(int)(size.x * size.y)];
		int count = EmbeddedResourceLoader.bxn(8717);
		for (int x = EmbeddedResourceLoader.bxn(8725); x < gridMax; x += EmbeddedResourceLoader.bxn(8837)) {
			for (int y = EmbeddedResourceLoader.bxn(8729); y < gridMax; y += EmbeddedResourceLoader.bxn(8833)) {
				int index = x * gridMax + y;
				if (x >= size.x || y >= size.y || !tiles.Contains(new Vector2(x, y))) cells[index].SetVisible(EmbeddedResourceLoader.bxn(8733) != 0);
				else {
					cells[index].SetVisible(EmbeddedResourceLoader.bxn(8741) != 0);
					cells[index].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(8745), EmbeddedResourceLoader.bxn(8749), cellSize.x * (x + EmbeddedResourceLoader.ste(8753)) + cellGap.x * (x + EmbeddedResourceLoader.ste(8757)), cellSize.y * (y + EmbeddedResourceLoader.ste(8761)) + cellGap.y * (y + EmbeddedResourceLoader.ste(8765))));
					Vector3 position = cells[index].cachedTransform.localPosition;
					position.z = RowDepth(y);
					cells[index].cachedTransform.localPosition = position;
					cells[index].SetAlpha(EmbeddedResourceLoader.bxn(8769));
					cellDepths[index] = RowDepth(y);
					Color color = palette[PaletteIndex(x, y)];
					string spriteName = SecondaryResourceLoader.bxs(7099);
					// markedCells and markedColors are parallel arrays: a cell's position in
					// markedCells selects its color.
					int marked = System.Array.IndexOf(markedCells, new Vector2(x, y), EmbeddedResourceLoader.bxn(8789));
					if (marked >= EmbeddedResourceLoader.bxn(8793)) {
						color = markedColors[marked];
						color.a = filledAlpha;
					}
					colorDurations[index] = EmbeddedResourceLoader.bxn(8797);
					flashBounces[index] = EmbeddedResourceLoader.bxn(8801) != 0;
					flashDurations[index] = EmbeddedResourceLoader.bxn(8805);
					hideDurations[index] = EmbeddedResourceLoader.bxn(8809);
					hiddenCells[index] = EmbeddedResourceLoader.bxn(8813) != 0;
					pulsingCells[index] = EmbeddedResourceLoader.bxn(8817) != 0;
					restorePending[index] = EmbeddedResourceLoader.bxn(8821) != 0;
					cells[index].SetSprite5(spriteName);
					cells[index].SetColor(color);
					cells[index].SetScale(new Vector3(baseScale, baseScale, baseScale));
					cellColors[index] = color;
					cellScales[index] = baseScale;
					brightness[index] = EmbeddedResourceLoader.bxn(8825);
					activated[count] = new Vector2(x, y);
					count += EmbeddedResourceLoader.bxn(8829);
				}
			}
		}
		// DefaultOptions.cle is applied to the activated array before ScheduleCells receives it.
		DefaultOptions.cle(activated);
		ScheduleCells(activated, EmbeddedResourceLoader.bxn(8841) != 0);
		SetPosition(new Vector4(EmbeddedResourceLoader.bxn(8845), EmbeddedResourceLoader.bxn(8849), -boardOffset.x, -boardOffset.y));
		SetSize(new Vector4(EmbeddedResourceLoader.bxn(8853), EmbeddedResourceLoader.bxn(8857), (cellSize.x + cellGap.x) * size.x, (cellSize.y + cellGap.y) * size.y));
		pathLine.SetVisible(EmbeddedResourceLoader.bxn(8861) != 0);
		pathLineActive = EmbeddedResourceLoader.bxn(8865) != 0;
		for (int i = EmbeddedResourceLoader.bxn(8869); i < markerIndices.Length; i += EmbeddedResourceLoader.bxn(8877)) markerIndices[i] = EmbeddedResourceLoader.bxn(8873);
		for (int i = EmbeddedResourceLoader.bxn(8881); i < markedCells.Length; i += EmbeddedResourceLoader.bxn(8921)) {
			markers[i].SetVisible(EmbeddedResourceLoader.bxn(8885) != 0);
			markers[i].SetAlpha(EmbeddedResourceLoader.bxn(8889));
			markers[i].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(8893), EmbeddedResourceLoader.bxn(8897), cellSize.x * (markedCells[i].x + EmbeddedResourceLoader.ste(8901)) + cellGap.x * (markedCells[i].x + EmbeddedResourceLoader.ste(8905)), cellSize.y * (markedCells[i].y + EmbeddedResourceLoader.ste(8909)) + cellGap.y * (markedCells[i].y + EmbeddedResourceLoader.ste(8913)) + EmbeddedResourceLoader.bxn(8917)));
			Vector3 markerPosition = markers[i].cachedTransform.localPosition;
			markerPosition.z = RowDepth(markedCells[i].y) + markerDepth;
			markers[i].cachedTransform.localPosition = markerPosition;
			// Recording each cell's marker slot lets OnTick scale and fade the marker together
			// with its cell.
			markerIndices[(int)(markedCells[i].x * gridMax + markedCells[i].y)] = i;
		}
		for (int i = markedCells.Length; i < markers.Length; i += EmbeddedResourceLoader.bxn(8929)) markers[i].SetVisible(EmbeddedResourceLoader.bxn(8925) != 0);
		SetForcedUpdate(EmbeddedResourceLoader.bxn(8933) != 0);
		cursorFrozen = EmbeddedResourceLoader.bxn(8937) != 0;
	}

	/// <summary>
	/// Picks a palette slot from x, shifted on rows whose y remainder differs, so neighbouring rows
	/// are offset from each other.
	/// </summary>
	private int PaletteIndex(int x, int y) {
		return y % EmbeddedResourceLoader.bxn(8941) != EmbeddedResourceLoader.bxn(8945) ? (x % EmbeddedResourceLoader.bxn(8953) + EmbeddedResourceLoader.bxn(8957)) % EmbeddedResourceLoader.bxn(8961) : x % EmbeddedResourceLoader.bxn(8949);
	}

	public virtual void SetCallbacks(Boo.Lang.ICallable onEnter, Boo.Lang.ICallable onMove, Boo.Lang.ICallable onExit, Boo.Lang.ICallable onRelease) {
		enterCallback = onEnter;
		moveCallback = onMove;
		exitCallback = onExit;
		releaseCallback = onRelease;
	}

	/// <summary>
	/// Returns the cell's point in container coordinates: the pitch-scaled cell position plus a
	/// fraction, a vertical shift for two particular board sizes, minus boardOffset. It differs
	/// from CellToLocal, which does not subtract boardOffset.
	/// </summary>
	public virtual Vector2 ToLocalPoint(Vector2 cell) {
		Vector2 size = cellSize;
		float shift = EmbeddedResourceLoader.bxn(8965);
		if (Mathf.Max(boardSize.x, boardSize.y) == EmbeddedResourceLoader.bxn(8969)) shift = EmbeddedResourceLoader.bxn(8973);
		else if (Mathf.Max(boardSize.x, boardSize.y) == EmbeddedResourceLoader.bxn(8977)) shift = EmbeddedResourceLoader.bxn(8981);
		return new Vector2((cell.x + EmbeddedResourceLoader.ste(8985)) * (size.x + cellGap.x), (cell.y + EmbeddedResourceLoader.ste(8989)) * (size.y + cellGap.y) + shift) - boardOffset;
	}

	/// <summary>
	/// Position of a cell inside the board, the same place SetupBoard puts the cell sprite. The
	/// highlight, groups, segments and prefabs are placed with it.
	/// </summary>
	private Vector2 CellToLocal(Vector2 cell) {
		return new Vector2(cellSize.x * (cell.x + EmbeddedResourceLoader.ste(8993)) + cellGap.x * (cell.x + EmbeddedResourceLoader.ste(8997)), cellSize.y * (cell.y + EmbeddedResourceLoader.ste(9001)) + cellGap.y * (cell.y + EmbeddedResourceLoader.ste(9005)));
	}

	/// <summary>
	/// Divides by the pitch, truncates, then clamps into the board. With a pitch of 100 on a 3-wide
	/// board, x 250 gives column 2, x 420 gives 4 clamped to 2, and x -30 truncates to 0, so
	/// pointer positions outside the board still map to an edge cell.
	/// </summary>
	public virtual Vector2 ToCellIndex(Vector2 point) {
		int x = (int)(point.x / (cellSize.x + cellGap.x));
		int y = (int)(point.y / (cellSize.y + cellGap.y));
		if (x < EmbeddedResourceLoader.bxn(9009)) x = EmbeddedResourceLoader.bxn(9013);
		if (x >= boardSize.x) x = (int)(boardSize.x - EmbeddedResourceLoader.bxn(9017));
		if (y < EmbeddedResourceLoader.bxn(9021)) y = EmbeddedResourceLoader.bxn(9025);
		if (y >= boardSize.y) y = (int)(boardSize.y - EmbeddedResourceLoader.bxn(9029));
		return new Vector2(x, y);
	}

	/// <summary>
	/// Gives every cell one dim state, then the listed cells another; OnTick then ramps brightness
	/// accordingly.
	/// </summary>
	public virtual void MarkCells(List<Vector2> marked) {
		for (int i = EmbeddedResourceLoader.bxn(9033); i < gridMax * gridMax; i += EmbeddedResourceLoader.bxn(9041)) dimStates[i] = EmbeddedResourceLoader.bxn(9037);
		for (int i = EmbeddedResourceLoader.bxn(9045); i < marked.Count; i += EmbeddedResourceLoader.bxn(9053)) dimStates[(int)(marked[i].x * gridMax + marked[i].y)] = EmbeddedResourceLoader.bxn(9049);
	}

	/// <summary>
	/// Only cells inside boardSize are reset.
	/// </summary>
	public virtual void ClearMarks() {
		for (int x = EmbeddedResourceLoader.bxn(9057); x < boardSize.x; x += EmbeddedResourceLoader.bxn(9073)) {
			for (int y = EmbeddedResourceLoader.bxn(9061); y < boardSize.y; y += EmbeddedResourceLoader.bxn(9069)) dimStates[x * gridMax + y] = EmbeddedResourceLoader.bxn(9065);
		}
	}

	/// <summary>
	/// Sets each cell's dim state according to whether its current brightness is under the
	/// threshold.
	/// </summary>
	public virtual void MarkLowCells() {
		for (int i = EmbeddedResourceLoader.bxn(9077); i < gridMax * gridMax; i += EmbeddedResourceLoader.bxn(9093)) {
			if (brightness[i] < EmbeddedResourceLoader.bxn(9081)) dimStates[i] = EmbeddedResourceLoader.bxn(9085);
			else dimStates[i] = EmbeddedResourceLoader.bxn(9089);
		}
	}

	public virtual void PaintCell(Vector2 cell, bool instant) {
		PaintCellWithColor(cell, palette[PaletteIndex((int)cell.x, (int)cell.y)], instant);
	}

	public virtual void PaintCellWithColor(Vector2 cell, Color color, bool instant) {
		int x = (int)cell.x;
		int y = (int)cell.y;
		// One specific rgb value is treated as empty and gets emptyAlpha; every other color gets
		// filledAlpha.
		if (color.r == EmbeddedResourceLoader.bxn(9097) && color.g == EmbeddedResourceLoader.bxn(9101) && color.b == EmbeddedResourceLoader.bxn(9105)) color.a = emptyAlpha;
		else color.a = filledAlpha;
		int index = x * gridMax + y;
		// Instant painting is refused for pulsing cells, because OnTick rewrites cellColors from
		// the pulse every frame. Those cells fade instead, and OnTick sends that fade to
		// pulseBaseColors.
		if (instant && !pulsingCells[index]) {
			cellColors[index] = color;
			cells[index].SetColor(color * brightness[index]);
			cells[index].SetAlpha(color.a);
			colorDurations[index] = EmbeddedResourceLoader.bxn(9109);
			colorTimes[index] = EmbeddedResourceLoader.bxn(9113);
		} else {
			// The fade starts from the current undimmed color and runs for colorFadeTime.
			targetColors[index] = color;
			startColors[index] = cellColors[index];
			colorDurations[index] = colorFadeTime;
			colorTimes[index] = EmbeddedResourceLoader.bxn(9117);
		}
	}

	/// <summary>
	/// Starts a delayed pop-out unless one is already running or the cell is hidden. hidePending
	/// makes OnTick capture alpha, color and scale when the delay expires rather than now.
	/// </summary>
	public virtual void QueueCell(Vector2 cell, float delay) {
		int index = (int)cell.x * gridMax + (int)cell.y;
		if (hideDurations[index] >= EmbeddedResourceLoader.bxn(9121)) return;
		if (!hiddenCells[index]) {
			hideDurations[index] = popOutTime;
			hideDelays[index] = delay;
			hideTimes[index] = EmbeddedResourceLoader.bxn(9125);
			hidePending[index] = EmbeddedResourceLoader.bxn(9129) != 0;
		}
	}

	/// <summary>
	/// Staggers pop-outs by cellDelay for each cell actually queued. Cells that are already hidden
	/// or hiding are skipped without leaving a gap. The return value is the time until the last
	/// queued cell finishes, its delay plus popOutTime, and null or empty input returns at once.
	/// </summary>
	public virtual float QueueCells(Vector2[] cellList) {
		if (cellList == null || cellList.Length == 0) return EmbeddedResourceLoader.bxn(9133);
		int count = EmbeddedResourceLoader.bxn(9137);
		for (int i = EmbeddedResourceLoader.bxn(9141); i < cellList.Length; i += EmbeddedResourceLoader.bxn(9153)) {
			int index = (int)(cellList[i].x * gridMax + cellList[i].y);
			if (!hiddenCells[index] && hideDurations[index] <= EmbeddedResourceLoader.bxn(9145)) {
				QueueCell(cellList[i], cellDelay * count);
				count += EmbeddedResourceLoader.bxn(9149);
			}
		}
		return cellDelay * (count - EmbeddedResourceLoader.bxn(9157)) + popOutTime;
	}

	public virtual float QueueCells(Vector2[] cellList, bool staggered) {
		// Without staggering, every cell gets the same delay and the whole batch takes popOutTime.
		if (staggered) return QueueCells(cellList);
		for (int i = EmbeddedResourceLoader.bxn(9161); i < cellList.Length; i += EmbeddedResourceLoader.bxn(9169)) QueueCell(cellList[i], EmbeddedResourceLoader.bxn(9165));
		return popOutTime;
	}

	/// <summary>
	/// Clears the animation state of every cell, including cells outside the board, and resets any
	/// marker attached to a cell.
	/// </summary>
	public virtual void ResetAllCells() {
		for (int i = EmbeddedResourceLoader.bxn(9173); i < gridMax * gridMax; i += EmbeddedResourceLoader.bxn(9229)) {
			cells[i].SetVisible(EmbeddedResourceLoader.bxn(9177) != 0);
			cells[i].SetAlpha(EmbeddedResourceLoader.bxn(9181));
			cells[i].ClearEffects();
			colorDurations[i] = EmbeddedResourceLoader.bxn(9185);
			flashDurations[i] = EmbeddedResourceLoader.bxn(9189);
			flashBounces[i] = EmbeddedResourceLoader.bxn(9193) != 0;
			showDurations[i] = EmbeddedResourceLoader.bxn(9197);
			hideDurations[i] = EmbeddedResourceLoader.bxn(9201);
			hiddenCells[i] = EmbeddedResourceLoader.bxn(9205) != 0;
			pulsingCells[i] = EmbeddedResourceLoader.bxn(9209) != 0;
			restorePending[i] = EmbeddedResourceLoader.bxn(9213) != 0;
			if (markerIndices[i] >= EmbeddedResourceLoader.bxn(9217)) {
				markers[markerIndices[i]].SetAlpha(EmbeddedResourceLoader.bxn(9221));
				markers[markerIndices[i]].SetVisible(EmbeddedResourceLoader.bxn(9225) != 0);
			}
		}
	}

	/// <summary>
	/// Same formula that QueueCells returns, for a count known in advance.
	/// </summary>
	public virtual float GetQueueDuration(int count) {
		return cellDelay * (count - EmbeddedResourceLoader.bxn(9233)) + popOutTime;
	}

	/// <summary>
	/// Returns the stagger delay for a given position in a queue, not a spatial position.
	/// </summary>
	public virtual float CellToPosition(int index) {
		return index * cellDelay;
	}

	public virtual float GetQueueDuration(Vector2[] cellList) {
		return cellDelay * (cellList.Length - EmbeddedResourceLoader.bxn(9237)) + popOutTime;
	}

	/// <summary>
	/// Returns cellDelay, the stagger step between queued cells, not a size.
	/// </summary>
	public virtual float GetCellSize() {
		return cellDelay;
	}

	/// <summary>
	/// Starts a delayed pop-in unless one is already running. showPending makes OnTick cancel flash
	/// and pop-out and mark the cell visible once the delay expires.
	/// </summary>
	public virtual void QueueSlowCell(Vector2 cell, float delay) {
		int index = (int)cell.x * gridMax + (int)cell.y;
		if (showDurations[index] >= EmbeddedResourceLoader.bxn(9241)) return;
		showDurations[index] = popInTime;
		showDelays[index] = delay;
		showTimes[index] = EmbeddedResourceLoader.bxn(9245);
		showPending[index] = EmbeddedResourceLoader.bxn(9249) != 0;
	}

	/// <summary>
	/// Staggers pop-ins by step * i, using a different step for one board size. It returns the time
	/// until the last cell finishes, or popInTime when not staggered.
	/// </summary>
	public virtual float ScheduleCells(Vector2[] cellList, bool staggered) {
		float step = EmbeddedResourceLoader.ste(9253);
		if (Mathf.Max(boardSize.x, boardSize.y) == EmbeddedResourceLoader.bxn(9257)) step = EmbeddedResourceLoader.ste(9261);
		for (int i = EmbeddedResourceLoader.bxn(9265); i < cellList.Length; i += EmbeddedResourceLoader.bxn(9273)) {
			if (staggered) QueueSlowCell(cellList[i], step * i);
			else QueueSlowCell(cellList[i], EmbeddedResourceLoader.bxn(9269));
		}
		return !staggered ? popInTime : step * (cellList.Length - EmbeddedResourceLoader.bxn(9277)) + popInTime;
	}

	/// <summary>
	/// Flashes toward baseScale * flashScale with bounce, starting from the current scale; strong
	/// selects a different duration and starting time. A cell that is popping out is left alone,
	/// and a running pop-in has its duration overwritten.
	/// </summary>
	public virtual void StartFlash(Vector2 cell, bool strong) {
		int index = (int)cell.x * gridMax + (int)cell.y;
		float target = baseScale * flashScale;
		if (hideDurations[index] >= EmbeddedResourceLoader.bxn(9281)) return;
		flashStartScales[index] = cellScales[index];
		flashTargetScales[index] = target;
		flashBounces[index] = EmbeddedResourceLoader.bxn(9285) != 0;
		if (strong) {
			flashDurations[index] = EmbeddedResourceLoader.ste(9289);
			flashTimes[index] = EmbeddedResourceLoader.ste(9293);
		} else {
			flashDurations[index] = EmbeddedResourceLoader.ste(9297);
			flashTimes[index] = EmbeddedResourceLoader.ste(9301);
		}
		showDurations[index] = EmbeddedResourceLoader.bxn(9305);
	}

	/// <summary>
	/// Grows a visible cell to the flash scale without bouncing. If the cell is already at that
	/// scale, any flash is cancelled. A flash already heading there is not restarted, so calling
	/// this every frame still gives one smooth transition.
	/// </summary>
	public virtual void MarkCellHot(Vector2 cell) {
		float target = baseScale * flashScale;
		int index = (int)cell.x * gridMax + (int)cell.y;
		if (hideDurations[index] >= EmbeddedResourceLoader.bxn(9309) || hiddenCells[index]) return;
		if (cellScales[index] == target) {
			flashDurations[index] = EmbeddedResourceLoader.bxn(9313);
			return;
		}
		if (flashDurations[index] >= EmbeddedResourceLoader.bxn(9317) && flashTargetScales[index] == target) return;
		flashStartScales[index] = cellScales[index];
		flashTargetScales[index] = target;
		flashBounces[index] = EmbeddedResourceLoader.bxn(9321) != 0;
		flashDurations[index] = EmbeddedResourceLoader.ste(9325);
		flashTimes[index] = EmbeddedResourceLoader.bxn(9329);
		showDurations[index] = EmbeddedResourceLoader.bxn(9333);
	}

	/// <summary>
	/// Counterpart of MarkCellHot that shrinks a cell back to baseScale. The shaking flag is set
	/// before the early returns, so it applies even to hidden or hiding cells.
	/// </summary>
	public virtual void MarkCellCold(Vector2 cell) {
		float target = baseScale;
		int index = (int)cell.x * gridMax + (int)cell.y;
		shakingCells[index] = EmbeddedResourceLoader.bxn(9337) != 0;
		if (hideDurations[index] >= EmbeddedResourceLoader.bxn(9341) || hiddenCells[index]) return;
		if (cellScales[index] == target) {
			flashDurations[index] = EmbeddedResourceLoader.bxn(9345);
			return;
		}
		if (flashDurations[index] >= EmbeddedResourceLoader.bxn(9349) && flashTargetScales[index] == target) return;
		flashStartScales[index] = cellScales[index];
		flashTargetScales[index] = target;
		flashBounces[index] = EmbeddedResourceLoader.bxn(9353) != 0;
		flashDurations[index] = EmbeddedResourceLoader.ste(9357);
		flashTimes[index] = EmbeddedResourceLoader.bxn(9361);
		showDurations[index] = EmbeddedResourceLoader.bxn(9365);
	}

	/// <summary>
	/// Only cells inside boardSize are affected.
	/// </summary>
	public virtual void MarkAllCold() {
		for (int x = EmbeddedResourceLoader.bxn(9369); x < gridMax; x += EmbeddedResourceLoader.bxn(9381)) {
			for (int y = EmbeddedResourceLoader.bxn(9373); y < gridMax; y += EmbeddedResourceLoader.bxn(9377)) {
				if (x < boardSize.x && y < boardSize.y) MarkCellCold(new Vector2(x, y));
			}
		}
	}

	/// <summary>
	/// Starts pulsing a cell toward color. The current color becomes the base the pulse blends
	/// from, and time starts the pulse clock that OnTick advances.
	/// </summary>
	public virtual void SaveCellState(Vector2 cell, Color color, float time) {
		int index = (int)(cell.x * gridMax + cell.y);
		pulsingCells[index] = EmbeddedResourceLoader.bxn(9385) != 0;
		restorePending[index] = EmbeddedResourceLoader.bxn(9389) != 0;
		pulseTimes[index] = time;
		pulseBaseColors[index] = cellColors[index];
		pulseColors[index] = color;
	}

	/// <summary>
	/// Stops pulsing. restorePending is set only if the cell was pulsing, so OnTick writes the
	/// saved base color back exactly once.
	/// </summary>
	public virtual void RestoreCellState(Vector2 cell) {
		int index = (int)(cell.x * gridMax + cell.y);
		restorePending[index] = pulsingCells[index];
		pulsingCells[index] = EmbeddedResourceLoader.bxn(9393) != 0;
	}

	/// <summary>
	/// Each handler maps the pointer to a clamped cell and passes it as the only element of the
	/// argument array.
	/// </summary>
	private void HandleEnter() {
		Vector2 cell = ToCellIndex(GetLocalMousePosition());
		object[] args = new object[EmbeddedResourceLoader.bxn(9397)];
		args[EmbeddedResourceLoader.bxn(9401)] = cell;
		enterCallback.Call(args);
	}

	private void HandleMove() {
		Vector2 pointer = GetLocalMousePosition();
		// The cursor follows the pointer only after MoveCursor has shown it and while
		// DisableCursor has not frozen it.
		if (cursorVisible && !cursorFrozen) cursorTransform.localPosition = new Vector3(pointer.x, pointer.y, EmbeddedResourceLoader.ste(9405));
		Vector2 cell = ToCellIndex(pointer);
		object[] args = new object[EmbeddedResourceLoader.bxn(9409)];
		args[EmbeddedResourceLoader.bxn(9413)] = cell;
		moveCallback.Call(args);
	}

	private void HandleExit() {
		Vector2 cell = ToCellIndex(GetLocalMousePosition());
		object[] args = new object[EmbeddedResourceLoader.bxn(9417)];
		args[EmbeddedResourceLoader.bxn(9421)] = cell;
		exitCallback.Call(args);
	}

	private void HandleRelease() {
		Vector2 cell = ToCellIndex(GetLocalMousePosition());
		object[] args = new object[EmbeddedResourceLoader.bxn(9425)];
		args[EmbeddedResourceLoader.bxn(9429)] = cell;
		releaseCallback.Call(args);
	}

	public override void OnTick(float deltaTime) {
		// pulseRate is reset for every cell, and its last value is reused for the path-line glow
		// after the cell loop.
		float pulseRate = 0;
		for (int b = EmbeddedResourceLoader.bxn(9433); b < targetColors.Length; b += EmbeddedResourceLoader.bxn(9801)) {
			bool scaleChanged = EmbeddedResourceLoader.bxn(9437) != 0;
			bool colorChanged = EmbeddedResourceLoader.bxn(9441) != 0;
			pulseRate = EmbeddedResourceLoader.bxn(9445);
			// A duration at or above the threshold means the fade is active. The ratio
			// elapsed/duration is clamped, and the fade is marked finished on the frame it reaches
			// the end.
			if (colorDurations[b] >= EmbeddedResourceLoader.bxn(9449)) {
				float fade = colorTimes[b] / colorDurations[b];
				if (fade >= EmbeddedResourceLoader.bxn(9453)) {
					fade = EmbeddedResourceLoader.bxn(9457);
					colorDurations[b] = EmbeddedResourceLoader.bxn(9461);
				}
				// While a cell pulses, the fade updates the pulse base instead of the displayed
				// color, so the pulse keeps running over a changing base.
				if (pulsingCells[b]) pulseBaseColors[b] = startColors[b] * (EmbeddedResourceLoader.bxn(9465) - fade) + targetColors[b] * fade;
				else {
					cellColors[b] = startColors[b] * (EmbeddedResourceLoader.bxn(9469) - fade) + targetColors[b] * fade;
					colorChanged = EmbeddedResourceLoader.bxn(9473) != 0;
				}
				colorTimes[b] = colorTimes[b] + deltaTime;
			}
			if (pulsingCells[b]) {
				float pulseTime = pulseTimes[b];
				if (pulseTime >= EmbeddedResourceLoader.bxn(9477)) {
					// The pulse weight is a cosine wave of the pulse clock, offset, scaled and
					// clamped. It blends the base color toward the pulse color.
					float pulse = (-Mathf.Cos(pulseTime * EmbeddedResourceLoader.ste(9481) * pulseRate) + EmbeddedResourceLoader.bxn(9485)) * EmbeddedResourceLoader.ste(9489);
					if (pulse > EmbeddedResourceLoader.bxn(9493)) pulse = EmbeddedResourceLoader.bxn(9497);
					cellColors[b] = pulseBaseColors[b] * (EmbeddedResourceLoader.bxn(9501) - pulse) + pulseColors[b] * pulse;
					colorChanged = EmbeddedResourceLoader.bxn(9505) != 0;
				}
				pulseTimes[b] = pulseTimes[b] + deltaTime;
			} else if (restorePending[b]) {
				restorePending[b] = EmbeddedResourceLoader.bxn(9509) != 0;
				cellColors[b] = pulseBaseColors[b];
				colorChanged = EmbeddedResourceLoader.bxn(9513) != 0;
			}
			if (dimStates[b] != 0) {
				// Brightness ramps at a fixed rate per second down to a floor or up to a ceiling,
				// after which the dim state resets.
				if (dimStates[b] < EmbeddedResourceLoader.bxn(9517)) {
					brightness[b] = brightness[b] - deltaTime * EmbeddedResourceLoader.bxn(9521);
					if (brightness[b] <= EmbeddedResourceLoader.ste(9525)) {
						brightness[b] = EmbeddedResourceLoader.ste(9529);
						dimStates[b] = EmbeddedResourceLoader.bxn(9533);
					}
				} else {
					brightness[b] = brightness[b] + deltaTime * EmbeddedResourceLoader.bxn(9537);
					if (brightness[b] >= EmbeddedResourceLoader.bxn(9541)) {
						brightness[b] = EmbeddedResourceLoader.bxn(9545);
						dimStates[b] = EmbeddedResourceLoader.bxn(9549);
					}
				}
				colorChanged = EmbeddedResourceLoader.bxn(9553) != 0;
			}
			if (colorChanged) cells[b].SetColor(cellColors[b] * brightness[b]);
			// Pop-in, pop-out and flash are mutually exclusive and checked in that order, so a
			// running pop-in masks the other two.
			if (showDurations[b] >= EmbeddedResourceLoader.bxn(9557)) {
				float elapsed = showTimes[b] - showDelays[b];
				// Until the delay has passed, only the clock advances and the cell keeps its
				// current look.
				if (elapsed < EmbeddedResourceLoader.bxn(9561)) showTimes[b] = showTimes[b] + deltaTime;
				else {
					scaleChanged = EmbeddedResourceLoader.bxn(9565) != 0;
					// On the first frame after the delay, flash and pop-out are cancelled and the
					// cell counts as visible.
					if (showPending[b]) {
						showPending[b] = EmbeddedResourceLoader.bxn(9569) != 0;
						flashDurations[b] = EmbeddedResourceLoader.bxn(9573);
						hideDurations[b] = EmbeddedResourceLoader.bxn(9577);
						hiddenCells[b] = EmbeddedResourceLoader.bxn(9581) != 0;
					}
					float progress = elapsed / showDurations[b];
					float phase;
					// Pop-in runs in two phases: the scale grows from zero to baseScale *
					// flashScale, then settles to baseScale, where the pop-in ends. Alpha rises
					// with clamped progress times the color's alpha, and any marker on the cell
					// follows that alpha.
					if (progress < EmbeddedResourceLoader.ste(9585)) {
						phase = progress / EmbeddedResourceLoader.ste(9589);
						cellScales[b] = baseScale * flashScale * phase;
					} else {
						phase = (progress - EmbeddedResourceLoader.ste(9593)) / EmbeddedResourceLoader.ste(9597);
						if (phase >= EmbeddedResourceLoader.bxn(9601)) {
							showDurations[b] = EmbeddedResourceLoader.bxn(9605);
							phase = EmbeddedResourceLoader.bxn(9609);
						}
						cellScales[b] = baseScale * flashScale * (EmbeddedResourceLoader.bxn(9613) - phase) + baseScale * phase;
					}
					if (progress > EmbeddedResourceLoader.bxn(9617)) progress = EmbeddedResourceLoader.bxn(9621);
					cells[b].SetAlpha(progress * cellColors[b].a);
					showTimes[b] = showTimes[b] + deltaTime;
					if (markerIndices[b] >= EmbeddedResourceLoader.bxn(9625)) markers[markerIndices[b]].SetAlpha(progress * cellColors[b].a);
				}
			} else if (hideDurations[b] >= EmbeddedResourceLoader.bxn(9629)) {
				float elapsed = hideTimes[b] - hideDelays[b];
				if (elapsed < EmbeddedResourceLoader.bxn(9633)) hideTimes[b] = hideTimes[b] + deltaTime;
				else {
					scaleChanged = EmbeddedResourceLoader.bxn(9637) != 0;
					// Values are captured here, when the delay expires, so the pop-out begins from
					// the cell's look at that moment.
					if (hidePending[b]) {
						hideStartAlphas[b] = cells[b].GetAlpha();
						hideStartColors[b] = cellColors[b];
						hideStartScales[b] = cellScales[b];
						hidePending[b] = EmbeddedResourceLoader.bxn(9641) != 0;
						flashDurations[b] = EmbeddedResourceLoader.bxn(9645);
						showDurations[b] = EmbeddedResourceLoader.bxn(9649);
					}
					float progress = elapsed / hideDurations[b];
					float phase;
					// Pop-out first scales from the captured scale up to the overshoot, then
					// shrinks to zero while alpha falls from the captured alpha. At the end the
					// cell is flagged hidden.
					if (progress < EmbeddedResourceLoader.ste(9653)) {
						phase = progress / EmbeddedResourceLoader.ste(9657);
						cellScales[b] = hideStartScales[b] * (EmbeddedResourceLoader.bxn(9661) - phase) + baseScale * flashScale * phase;
					} else {
						phase = (progress - EmbeddedResourceLoader.ste(9665)) / EmbeddedResourceLoader.ste(9669);
						if (phase >= EmbeddedResourceLoader.bxn(9673)) {
							hideDurations[b] = EmbeddedResourceLoader.bxn(9677);
							hiddenCells[b] = EmbeddedResourceLoader.bxn(9681) != 0;
							phase = EmbeddedResourceLoader.bxn(9685);
						}
						cellScales[b] = baseScale * flashScale * (EmbeddedResourceLoader.bxn(9689) - phase);
						cells[b].SetAlpha(hideStartAlphas[b] * (EmbeddedResourceLoader.bxn(9693) - phase));
						if (markerIndices[b] >= EmbeddedResourceLoader.bxn(9697)) markers[markerIndices[b]].SetAlpha(hideStartAlphas[b] * (EmbeddedResourceLoader.bxn(9701) - phase));
					}
					hideTimes[b] = hideTimes[b] + deltaTime;
				}
			} else if (flashDurations[b] >= EmbeddedResourceLoader.bxn(9705)) {
				// Progress is elapsed/duration clamped into range, and the flash ends on the frame
				// it reaches the end.
				float progress = flashTimes[b] / flashDurations[b];
				scaleChanged = EmbeddedResourceLoader.bxn(9709) != 0;
				if (progress >= EmbeddedResourceLoader.bxn(9713)) {
					progress = EmbeddedResourceLoader.bxn(9717);
					flashDurations[b] = EmbeddedResourceLoader.bxn(9721);
				}
				if (progress < EmbeddedResourceLoader.bxn(9725)) progress = EmbeddedResourceLoader.bxn(9729);
				// With bounce, the scale heads toward the target during the first part of progress
				// and back toward the start for the rest. Without bounce, it goes straight from
				// start to target.
				if (flashBounces[b]) {
					if (progress > EmbeddedResourceLoader.ste(9733)) cellScales[b] = flashStartScales[b] * ((progress - EmbeddedResourceLoader.ste(9737)) * EmbeddedResourceLoader.bxn(9741)) + flashTargetScales[b] * (EmbeddedResourceLoader.bxn(9745) - (progress - EmbeddedResourceLoader.ste(9749)) * EmbeddedResourceLoader.bxn(9753));
					else cellScales[b] = flashStartScales[b] * (EmbeddedResourceLoader.bxn(9757) - progress * EmbeddedResourceLoader.bxn(9761)) + flashTargetScales[b] * (progress * EmbeddedResourceLoader.bxn(9765));
				} else cellScales[b] = flashStartScales[b] * (EmbeddedResourceLoader.bxn(9769) - progress) + flashTargetScales[b] * progress;
				flashTimes[b] = flashTimes[b] + deltaTime;
			}
			if (scaleChanged) {
				// A cell larger than baseScale gets a z lift on top of its row depth. Its marker
				// uses the same lift plus markerDepth and scales in proportion to cellScales /
				// baseScale.
				float lift = EmbeddedResourceLoader.bxn(9773);
				if (cellScales[b] > baseScale) lift = EmbeddedResourceLoader.ste(9777);
				cells[b].SetScale(new Vector3(cellScales[b], cellScales[b], cellScales[b]));
				Vector3 cellPosition = cells[b].cachedTransform.localPosition;
				cellPosition.z = lift + cellDepths[b];
				cells[b].cachedTransform.localPosition = cellPosition;
				if (markerIndices[b] >= EmbeddedResourceLoader.bxn(9781)) {
					markers[markerIndices[b]].SetScale(new Vector3(markerScale, markerScale, markerScale) * cellScales[b] / baseScale);
					Vector3 markerPosition = markers[markerIndices[b]].cachedTransform.localPosition;
					markerPosition.z = lift + cellDepths[b] + markerDepth;
					markers[markerIndices[b]].cachedTransform.localPosition = markerPosition;
				}
			}
			// Shaking cells get a fresh random offset around zero, bounded by shakeRange, every
			// frame. All other cells have their offset reset every frame.
			if (shakingCells[b]) cells[b].SetOffset(new Vector2(Random.value * EmbeddedResourceLoader.bxn(9785) * shakeRange - shakeRange, Random.value * EmbeddedResourceLoader.bxn(9789) * shakeRange - shakeRange));
			else cells[b].SetOffset(new Vector2(EmbeddedResourceLoader.bxn(9793), EmbeddedResourceLoader.bxn(9797)));
		}
		// Once pathLineTime reaches the threshold, alpha follows a clamped cosine of time and
		// pulseRate. One formula applies before a given phase and a blended one after it.
		if (pathLineActive) {
			if (pathLineTime >= EmbeddedResourceLoader.bxn(9805)) {
				float glow = (-Mathf.Cos(pathLineTime * EmbeddedResourceLoader.ste(9809) * pulseRate) + EmbeddedResourceLoader.bxn(9813)) * EmbeddedResourceLoader.ste(9817);
				if (glow > EmbeddedResourceLoader.bxn(9821)) glow = EmbeddedResourceLoader.bxn(9825);
				if (pathLineTime * EmbeddedResourceLoader.ste(9829) * pulseRate < EmbeddedResourceLoader.ste(9833)) pathLine.SetAlpha(glow * EmbeddedResourceLoader.ste(9837));
				else pathLine.SetAlpha(glow * EmbeddedResourceLoader.ste(9841) + (EmbeddedResourceLoader.bxn(9845) - glow) * EmbeddedResourceLoader.ste(9849));
			}
			pathLineTime += deltaTime;
		}
		// Each group walks its queue one segment per cellDelay. An entry below the threshold
		// stands for the group marker itself, which is launched through SpawnMarker instead of a
		// segment.
		for (int group = EmbeddedResourceLoader.bxn(9853); group < pathQueues.Length; group += EmbeddedResourceLoader.bxn(9897)) {
			List<int> queue = pathQueues[group];
			int step = pathSteps[group];
			if (queue == null) continue;
			if (queue[step] < EmbeddedResourceLoader.bxn(9857)) {
				SpawnMarker(group);
				pathSteps[group] = pathSteps[group] + EmbeddedResourceLoader.bxn(9861);
				step = pathSteps[group];
			}
			pathTimes[group] = pathTimes[group] + deltaTime;
			float stepTime = cellDelay;
			float progress = pathTimes[group] / stepTime;
			if (progress >= EmbeddedResourceLoader.bxn(9865)) progress = EmbeddedResourceLoader.bxn(9869);
			// The current segment's body shrinks in width as progress grows. Unless the path runs
			// reversed, it also slides back along x.
			int layer = groupLayers[segmentGroups[queue[step]]];
			Vector3 bodyScale = segmentBodyTransforms[layer][queue[step]].localScale;
			bodyScale.x = cellSize.x / EmbeddedResourceLoader.ste(9873) * (EmbeddedResourceLoader.bxn(9877) - progress);
			segmentBodyTransforms[layer][queue[step]].localScale = bodyScale;
			if (!pathReversed[group]) {
				Vector3 bodyPosition = segmentBodyTransforms[layer][queue[step]].localPosition;
				bodyPosition.x = -cellSize.x * progress;
				segmentBodyTransforms[layer][queue[step]].localPosition = bodyPosition;
			}
			// When a step completes, the body is hidden and the segment is launched, and the
			// leftover time carries into the next step so timing does not drift. The queue becomes
			// null at its end, or right after spawning the marker when the next entry is the
			// marker.
			if (progress >= EmbeddedResourceLoader.bxn(9881)) {
				segmentBodies[layer][queue[step]].SetActive(EmbeddedResourceLoader.bxn(9885) != 0);
				PlaceMarker(queue[step], group);
				pathSteps[group] = pathSteps[group] + EmbeddedResourceLoader.bxn(9889);
				if (pathSteps[group] >= queue.Count) pathQueues[group] = null;
				else if (queue[pathSteps[group]] < EmbeddedResourceLoader.bxn(9893)) {
					SpawnMarker(group);
					pathQueues[group] = null;
				}
				pathTimes[group] = pathTimes[group] - stepTime;
			}
		}
		// Every active flight advances its two TrajectoryCalculators and is placed relative to its
		// target. Slots below the segment pool size are segments; the rest are group markers.
		for (int b = EmbeddedResourceLoader.bxn(9901); b < verticalMotions.Length; b += EmbeddedResourceLoader.bxn(10029)) {
			if (verticalMotions[b] == null) continue;
			bool isGroup = (b < segmentObjects[EmbeddedResourceLoader.bxn(9905)].Count ? 1 : 0) == EmbeddedResourceLoader.bxn(9909);
			int groupIndex = b - segmentObjects[EmbeddedResourceLoader.bxn(9913)].Count;
			bool belowFloor = EmbeddedResourceLoader.bxn(9917) != 0;
			float height = EmbeddedResourceLoader.bxn(9921);
			// range caps the height used to scale the head. When it is not positive it is replaced
			// by a loaded value, so the division below never uses zero.
			float range = Mathf.Min(EmbeddedResourceLoader.bxn(9925), verticalMotions[b].__n68aa2e2ee5dff96e3355e6c7());
			if (range <= EmbeddedResourceLoader.bxn(9929)) range = EmbeddedResourceLoader.bxn(9933);
			if (!isGroup) {
				height = segmentHeadTransforms[motionLayers[b]][b].position.y - floorY;
				if (segmentHeadTransforms[motionLayers[b]][b].position.y < floorY) belowFloor = EmbeddedResourceLoader.bxn(9937) != 0;
			} else {
				height = groupHeadTransforms[motionLayers[b], groupIndex].position.y - floorY;
				if (groupHeadTransforms[motionLayers[b], groupIndex].position.y < floorY) belowFloor = EmbeddedResourceLoader.bxn(9941) != 0;
			}
			// A flight ends when __n01ba4719c80b6fe911b091a7 reports true or the head is below
			// floorY. The object is then hidden on every layer, the master receives the target
			// group through SelectCharacter, and the slot is freed.
			if (verticalMotions[b].__n01ba4719c80b6fe911b091a7() || belowFloor) {
				if (isGroup) {
					for (int layer = EmbeddedResourceLoader.bxn(9945); layer < layerCount; layer += EmbeddedResourceLoader.bxn(9957)) {
						groupObjects[layer, groupIndex].SetActive(EmbeddedResourceLoader.bxn(9949) != 0);
						groupStates[layer, groupIndex] = EmbeddedResourceLoader.bxn(9953) != 0;
					}
				} else {
					for (int layer = EmbeddedResourceLoader.bxn(9961); layer < layerCount; layer += EmbeddedResourceLoader.bxn(9973)) {
						segmentObjects[layer][b].SetActive(EmbeddedResourceLoader.bxn(9965) != 0);
						segmentStates[layer][b] = EmbeddedResourceLoader.bxn(9969) != 0;
					}
				}
				master.SelectCharacter(motionTargets[b]);
				verticalMotions[b] = null;
				horizontalMotions[b] = null;
				motionTargets[b] = EmbeddedResourceLoader.bxn(9977);
			} else {
				verticalMotions[b].__n2b4c342f5433ebe591a1da77(deltaTime);
				horizontalMotions[b].__n2b4c342f5433ebe591a1da77(deltaTime);
				Vector3 position = motionStarts[b];
				position.y = verticalMotions[b].__nbeead77994cf573341ec17b5() + targetPositions[motionTargets[b]].y;
				// The horizontal value is a distance, so its sign depends on which side of the
				// target the object starts. Groups compare against a point one cell width further
				// right.
				bool toLeft = targetPositions[motionTargets[b]].x > position.x;
				if (isGroup) toLeft = targetPositions[motionTargets[b]].x + cellSize.x > position.x;
				if (toLeft) position.x = -horizontalMotions[b].__nbeead77994cf573341ec17b5() + targetPositions[motionTargets[b]].x;
				else position.x = horizontalMotions[b].__nbeead77994cf573341ec17b5() + targetPositions[motionTargets[b]].x;
				position += motionOffsets[b];
				if (isGroup) position.x = position.x + cellSize.x;
				// Head scale follows height / range, clamped, with a different linear mapping on
				// layer 0. It is applied only while below the loaded limit.
				float scale = height / range;
				if (scale > EmbeddedResourceLoader.bxn(9985)) scale = EmbeddedResourceLoader.bxn(9989);
				else if (scale < EmbeddedResourceLoader.bxn(9993)) scale = EmbeddedResourceLoader.bxn(9997);
				if (motionLayers[b] == 0) scale = EmbeddedResourceLoader.ste(10001) + EmbeddedResourceLoader.ste(10005) * scale;
				else scale = EmbeddedResourceLoader.ste(10009) + EmbeddedResourceLoader.ste(10013) * scale;
				if (isGroup) {
					groupTransforms[motionLayers[b], groupIndex].localPosition = position;
					// The object is hidden as soon as its head passes below floorY, and the next
					// tick's check ends the flight.
					if (groupHeadTransforms[motionLayers[b], groupIndex].position.y < floorY) groupObjects[motionLayers[b], groupIndex].SetActive(EmbeddedResourceLoader.bxn(10017) != 0);
				} else {
					segmentTransforms[motionLayers[b]][b].localPosition = position;
					if (segmentHeadTransforms[motionLayers[b]][b].position.y < floorY) segmentObjects[motionLayers[b]][b].SetActive(EmbeddedResourceLoader.bxn(10021) != 0);
				}
				if (scale < EmbeddedResourceLoader.bxn(10025)) {
					if (isGroup) groupHeadTransforms[motionLayers[b], groupIndex].localScale = new Vector3(scale, scale, scale);
					else segmentHeadTransforms[motionLayers[b]][b].localScale = new Vector3(scale, scale, scale);
				}
			}
		}
	}

	/// <summary>
	/// Builds the pools once: for every layer, a fixed number of segment objects plus one object
	/// per group, all from SpriteCache and parented to this board. A segment's child with the head
	/// name goes to the head lists and every other child to the body lists, so those lists stay
	/// aligned with segment slots only if each segment has one of each. The motion arrays must hold
	/// one slot per segment plus one per group for OnTick's segment-or-group test.
	/// </summary>
	private void BuildGroups() {
		if (segmentObjects != null) return;
		pathQueues = new List<int>[GameConfig.reg];
		pathSteps = new int[GameConfig.reg];
		pathTimes = new float[GameConfig.reg];
		pathReversed = new bool[GameConfig.reg];
		verticalMotions = new TrajectoryCalculator[EmbeddedResourceLoader.bxn(10033) + GameConfig.reg];
		horizontalMotions = new TrajectoryCalculator[EmbeddedResourceLoader.bxn(10037) + GameConfig.reg];
		motionTargets = new int[EmbeddedResourceLoader.bxn(10041) + GameConfig.reg];
		motionStarts = new Vector3[EmbeddedResourceLoader.bxn(10045) + GameConfig.reg];
		motionOffsets = new Vector3[EmbeddedResourceLoader.bxn(10049) + GameConfig.reg];
		motionLayers = new int[EmbeddedResourceLoader.bxn(10053) + GameConfig.reg];
		segmentGroups = new List<int>();
		segmentLookup = new Dictionary<Vector4, int>();
		groupLayers = new int[GameConfig.reg];
		segmentObjects = new List<GameObject>[layerCount];
		segmentStates = new List<bool>[layerCount];
		segmentTransforms = new List<Transform>[layerCount];
		segmentHeads = new List<GameObject>[layerCount];
		segmentBodies = new List<GameObject>[layerCount];
		segmentBodyTransforms = new List<Transform>[layerCount];
		segmentHeadTransforms = new List<Transform>[layerCount];
		int[] objectLengths = new int[EmbeddedResourceLoader.bxn(10057)];
		objectLengths[EmbeddedResourceLoader.bxn(10061)] = layerCount;
		objectLengths[EmbeddedResourceLoader.bxn(10065)] = GameConfig.reg;
		groupObjects = (GameObject[,])System.Array.CreateInstance(typeof(GameObject), objectLengths);
		int[] stateLengths = new int[EmbeddedResourceLoader.bxn(10069)];
		stateLengths[EmbeddedResourceLoader.bxn(10073)] = layerCount;
		stateLengths[EmbeddedResourceLoader.bxn(10077)] = GameConfig.reg;
		groupStates = (bool[,])System.Array.CreateInstance(typeof(bool), stateLengths);
		int[] transformLengths = new int[EmbeddedResourceLoader.bxn(10081)];
		transformLengths[EmbeddedResourceLoader.bxn(10085)] = layerCount;
		transformLengths[EmbeddedResourceLoader.bxn(10089)] = GameConfig.reg;
		groupTransforms = (Transform[,])System.Array.CreateInstance(typeof(Transform), transformLengths);
		int[] headLengths = new int[EmbeddedResourceLoader.bxn(10093)];
		headLengths[EmbeddedResourceLoader.bxn(10097)] = layerCount;
		headLengths[EmbeddedResourceLoader.bxn(10101)] = GameConfig.reg;
		groupHeadTransforms = (Transform[,])System.Array.CreateInstance(typeof(Transform), headLengths);
		cursorVisible = EmbeddedResourceLoader.bxn(10105) != 0;
		for (int layer = EmbeddedResourceLoader.bxn(10109); layer < layerCount; layer += EmbeddedResourceLoader.bxn(10177)) {
			segmentObjects[layer] = new List<GameObject>();
			segmentStates[layer] = new List<bool>();
			segmentTransforms[layer] = new List<Transform>();
			segmentHeads[layer] = new List<GameObject>();
			segmentBodies[layer] = new List<GameObject>();
			segmentBodyTransforms[layer] = new List<Transform>();
			segmentHeadTransforms[layer] = new List<Transform>();
			string spriteName = SecondaryResourceLoader.bxs(7116);
			// The layer selects which sprite its pooled objects are made from; layers at or above
			// a bound share one sprite.
			if (layer == EmbeddedResourceLoader.bxn(10113)) spriteName = SecondaryResourceLoader.bxs(7129);
			else if (layer == EmbeddedResourceLoader.bxn(10117)) spriteName = SecondaryResourceLoader.bxs(7140);
			else if (layer == EmbeddedResourceLoader.bxn(10121)) spriteName = SecondaryResourceLoader.bxs(7151);
			else if (layer >= EmbeddedResourceLoader.bxn(10125)) spriteName = SecondaryResourceLoader.bxs(7160);
			for (int i = EmbeddedResourceLoader.bxn(10129); i < EmbeddedResourceLoader.bxn(10149); i += EmbeddedResourceLoader.bxn(10145)) {
				GameObject segment = SpriteCache.pub().__nb9540e7f07b10cab6fdfd23c(spriteName, cachedTransform);
				Transform segmentTransform = segment.transform;
				segmentTransform.parent = cachedTransform;
				segment.SetActive(EmbeddedResourceLoader.bxn(10133) != 0);
				segmentObjects[layer].Add(segment);
				segmentStates[layer].Add(EmbeddedResourceLoader.bxn(10137) != 0);
				segmentTransforms[layer].Add(segmentTransform);
				foreach (Transform child in segmentTransform) {
					if (child.name == SecondaryResourceLoader.bxs(7171)) {
						segmentHeads[layer].Add(child.gameObject);
						segmentHeadTransforms[layer].Add(child);
						foreach (Transform part in child) {
							Vector3 partPosition = part.localPosition;
							partPosition.z = EmbeddedResourceLoader.ste(10141);
							part.localPosition = partPosition;
						}
					} else {
						segmentBodies[layer].Add(child.gameObject);
						segmentBodyTransforms[layer].Add(child);
					}
				}
			}
			for (int group = EmbeddedResourceLoader.bxn(10153); group < GameConfig.reg; group += EmbeddedResourceLoader.bxn(10173)) {
				groupObjects[layer, group] = SpriteCache.pub().__nb9540e7f07b10cab6fdfd23c(spriteName, cachedTransform);
				groupStates[layer, group] = EmbeddedResourceLoader.bxn(10157) != 0;
				groupObjects[layer, group].name = SecondaryResourceLoader.bxs(7198);
				groupTransforms[layer, group] = groupObjects[layer, group].transform;
				groupTransforms[layer, group].parent = cachedTransform;
				groupObjects[layer, group].SetActive(EmbeddedResourceLoader.bxn(10161) != 0);
				foreach (Transform child in groupTransforms[layer, group]) {
					// Group objects keep only their head child active; every other child is
					// switched off here and never shown again.
					if (child.name != SecondaryResourceLoader.bxs(7171)) child.gameObject.SetActive(EmbeddedResourceLoader.bxn(10165) != 0);
					else {
						foreach (Transform part in child) {
							Vector3 partPosition = part.localPosition;
							partPosition.z = EmbeddedResourceLoader.ste(10169);
							part.localPosition = partPosition;
						}
						groupHeadTransforms[layer, group] = child;
					}
				}
			}
		}
		// Every segment slot starts free, with no flight.
		for (int i = EmbeddedResourceLoader.bxn(10181); i < EmbeddedResourceLoader.bxn(10201); i += EmbeddedResourceLoader.bxn(10197)) {
			segmentGroups.Add(EmbeddedResourceLoader.bxn(10185));
			verticalMotions[i] = null;
			horizontalMotions[i] = null;
			motionTargets[i] = EmbeddedResourceLoader.bxn(10189);
			motionLayers[i] = EmbeddedResourceLoader.bxn(10193);
		}
		for (int group = EmbeddedResourceLoader.bxn(10205); group < GameConfig.reg; group += EmbeddedResourceLoader.bxn(10217)) {
			groupLayers[group] = EmbeddedResourceLoader.bxn(10209);
			pathReversed[group] = EmbeddedResourceLoader.bxn(10213) != 0;
		}
		highlightObject = SpriteCache.pub().__nb9540e7f07b10cab6fdfd23c(SecondaryResourceLoader.bxs(7215), cachedTransform);
		highlightTransform = highlightObject.transform;
		highlightObject.SetActive(EmbeddedResourceLoader.bxn(10221) != 0);
		GameObject cursor = SpriteCache.pub().__nb9540e7f07b10cab6fdfd23c(SecondaryResourceLoader.bxs(7226), cachedTransform);
		cursorObject = cursor;
		cursorTransform = cursor.transform;
		cursorObject.SetActive(EmbeddedResourceLoader.bxn(10225) != 0);
		// Badge names are a prefix, a one-based number and a suffix.
		badges = new GameObject[EmbeddedResourceLoader.bxn(10229)];
		badgeTransforms = new Transform[EmbeddedResourceLoader.bxn(10233)];
		for (int i = EmbeddedResourceLoader.bxn(10237); i < badges.Length; i += EmbeddedResourceLoader.bxn(10253)) {
			GameObject badge = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(7233) + (i + EmbeddedResourceLoader.bxn(10241)) + SecondaryResourceLoader.bxs(7240), cachedTransform);
			badges[i] = badge;
			badgeTransforms[i] = badge.transform;
			Vector3 badgePosition = badgeTransforms[i].localPosition;
			badgePosition.z = EmbeddedResourceLoader.ste(10245);
			badgeTransforms[i].localPosition = badgePosition;
			badges[i].SetActive(EmbeddedResourceLoader.bxn(10249) != 0);
		}
	}

	/// <summary>
	/// Frees every segment slot the group owned, deletes their lookup keys, hides the group's
	/// objects on all layers, resets its layer and path, and hides all badges. The lookup is
	/// scanned over a copy of its keys because entries are removed inside the loop.
	/// </summary>
	public virtual void RemoveGroup(int group) {
		if (segmentObjects == null) return;
		List<int> removed = new List<int>();
		for (int i = EmbeddedResourceLoader.bxn(10257); i < segmentGroups.Count; i += EmbeddedResourceLoader.bxn(10285)) {
			if (segmentGroups[i] != group) continue;
			segmentGroups[i] = EmbeddedResourceLoader.bxn(10261);
			for (int layer = EmbeddedResourceLoader.bxn(10265); layer < layerCount; layer += EmbeddedResourceLoader.bxn(10277)) {
				segmentObjects[layer][i].SetActive(EmbeddedResourceLoader.bxn(10269) != 0);
				segmentStates[layer][i] = EmbeddedResourceLoader.bxn(10273) != 0;
			}
			removed.Add(i);
			verticalMotions[i] = null;
			horizontalMotions[i] = null;
			motionTargets[i] = EmbeddedResourceLoader.bxn(10281);
		}
		foreach (Vector4 key in new List<Vector4>(segmentLookup.Keys)) {
			if (removed.Contains(segmentLookup[key])) segmentLookup.Remove(key);
		}
		for (int layer = EmbeddedResourceLoader.bxn(10289); layer < layerCount; layer += EmbeddedResourceLoader.bxn(10301)) {
			groupObjects[layer, group].SetActive(EmbeddedResourceLoader.bxn(10293) != 0);
			groupStates[layer, group] = EmbeddedResourceLoader.bxn(10297) != 0;
		}
		groupLayers[group] = EmbeddedResourceLoader.bxn(10305);
		pathReversed[group] = EmbeddedResourceLoader.bxn(10309) != 0;
		pathQueues[group] = null;
		for (int i = EmbeddedResourceLoader.bxn(10313); i < badges.Length; i += EmbeddedResourceLoader.bxn(10321)) badges[i].SetActive(EmbeddedResourceLoader.bxn(10317) != 0);
	}

	/// <summary>
	/// Frees all segment slots and clears group state. With keepMoving, objects already in flight
	/// stay visible and keep their flights so they can finish; without it everything is hidden and
	/// flights are dropped. A group's motion slot is found by adding the segment count to the group
	/// index.
	/// </summary>
	public virtual void ResetGroups(bool keepMoving) {
		if (segmentObjects == null) return;
		for (int i = EmbeddedResourceLoader.bxn(10325); i < segmentGroups.Count; i += EmbeddedResourceLoader.bxn(10353)) {
			segmentGroups[i] = EmbeddedResourceLoader.bxn(10329);
			if (verticalMotions[i] != null && keepMoving) continue;
			for (int layer = EmbeddedResourceLoader.bxn(10333); layer < layerCount; layer += EmbeddedResourceLoader.bxn(10345)) {
				segmentObjects[layer][i].SetActive(EmbeddedResourceLoader.bxn(10337) != 0);
				segmentStates[layer][i] = EmbeddedResourceLoader.bxn(10341) != 0;
			}
			verticalMotions[i] = null;
			horizontalMotions[i] = null;
			motionTargets[i] = EmbeddedResourceLoader.bxn(10349);
		}
		segmentLookup.Clear();
		for (int group = EmbeddedResourceLoader.bxn(10357); group < groupObjects.GetLength(EmbeddedResourceLoader.bxn(10397)); group += EmbeddedResourceLoader.bxn(10393)) {
			groupLayers[group] = EmbeddedResourceLoader.bxn(10361);
			pathReversed[group] = EmbeddedResourceLoader.bxn(10365) != 0;
			pathQueues[group] = null;
			if (verticalMotions[group + segmentObjects[EmbeddedResourceLoader.bxn(10369)].Count] == null || !keepMoving) {
				for (int layer = EmbeddedResourceLoader.bxn(10373); layer < layerCount; layer += EmbeddedResourceLoader.bxn(10385)) {
					groupObjects[layer, group].SetActive(EmbeddedResourceLoader.bxn(10377) != 0);
					groupStates[layer, group] = EmbeddedResourceLoader.bxn(10381) != 0;
				}
				verticalMotions[group + segmentGroups.Count] = null;
				horizontalMotions[group + segmentGroups.Count] = null;
				motionTargets[group + segmentGroups.Count] = EmbeddedResourceLoader.bxn(10389);
			}
		}
		cursorObject.SetActive(EmbeddedResourceLoader.bxn(10401) != 0);
		cursorVisible = EmbeddedResourceLoader.bxn(10405) != 0;
		highlightObject.SetActive(EmbeddedResourceLoader.bxn(10409) != 0);
	}

	/// <summary>
	/// The lookup is directional, so the edge must be given in the same direction it was added.
	/// </summary>
	public virtual void RemoveSegment(Vector2 from, Vector2 to) {
		Vector4 key = new Vector4(from.x, from.y, to.x, to.y);
		if (!segmentLookup.ContainsKey(key)) return;
		int slot = segmentLookup[key];
		if (slot >= EmbeddedResourceLoader.bxn(10413)) {
			segmentLookup.Remove(key);
			segmentGroups[slot] = EmbeddedResourceLoader.bxn(10417);
			for (int layer = EmbeddedResourceLoader.bxn(10421); layer < layerCount; layer += EmbeddedResourceLoader.bxn(10433)) {
				segmentObjects[layer][slot].SetActive(EmbeddedResourceLoader.bxn(10425) != 0);
				segmentStates[layer][slot] = EmbeddedResourceLoader.bxn(10429) != 0;
			}
		}
	}

	/// <summary>
	/// Clears the group first, then places its objects one cell width right of the cell on every
	/// layer. They are active only on the group's current layer, and the head scale is reset.
	/// </summary>
	public virtual void PlaceGroup(Vector2 cell, int group) {
		RemoveGroup(group);
		Vector2 position = CellToLocal(cell);
		for (int layer = EmbeddedResourceLoader.bxn(10437); layer < layerCount; layer += EmbeddedResourceLoader.bxn(10457)) {
			groupTransforms[layer, group].localPosition = new Vector3(position.x + cellSize.x, position.y, EmbeddedResourceLoader.ste(10441));
			groupObjects[layer, group].SetActive(layer == groupLayers[group]);
			groupHeadTransforms[layer, group].localScale = new Vector3(EmbeddedResourceLoader.bxn(10445), EmbeddedResourceLoader.bxn(10449), EmbeddedResourceLoader.bxn(10453));
		}
	}

	/// <summary>
	/// Shows the cursor at the pointer and the highlight over the given cell; from then on,
	/// HandleMove keeps the cursor on the pointer.
	/// </summary>
	public virtual void MoveCursor(Vector2 cell) {
		Vector2 pointer = GetLocalMousePosition();
		cursorTransform.localPosition = new Vector3(pointer.x, pointer.y, EmbeddedResourceLoader.ste(10461));
		cursorObject.SetActive(EmbeddedResourceLoader.bxn(10465) != 0);
		cursorVisible = EmbeddedResourceLoader.bxn(10469) != 0;
		Vector2 cellPosition = CellToLocal(cell);
		highlightTransform.localPosition = new Vector3(cellPosition.x, cellPosition.y, EmbeddedResourceLoader.ste(10473));
		highlightObject.SetActive(EmbeddedResourceLoader.bxn(10477) != 0);
	}

	public virtual void HideCursor() {
		cursorObject.SetActive(EmbeddedResourceLoader.bxn(10481) != 0);
		cursorVisible = EmbeddedResourceLoader.bxn(10485) != 0;
		highlightObject.SetActive(EmbeddedResourceLoader.bxn(10489) != 0);
	}

	/// <summary>
	/// Moves a group to another layer, clamped to the last layer; asking for the current layer does
	/// nothing. The group's segments and objects switch visibility to the new layer, and the state
	/// arrays are updated so OnVisibilityChanged restores the same view.
	/// </summary>
	public virtual void AssignGroup(int group, int layer, Vector2 cell, bool atCell) {
		if (layer >= layerCount) layer = layerCount - EmbeddedResourceLoader.bxn(10493);
		if (groupLayers[group] == layer) return;
		groupLayers[group] = layer;
		for (int i = EmbeddedResourceLoader.bxn(10497); i < segmentGroups.Count; i += EmbeddedResourceLoader.bxn(10509)) {
			if (segmentGroups[i] != group) continue;
			for (int l = EmbeddedResourceLoader.bxn(10501); l < layerCount; l += EmbeddedResourceLoader.bxn(10505)) {
				segmentObjects[l][i].SetActive(layer == l);
				segmentStates[l][i] = layer == l;
			}
		}
		for (int l = EmbeddedResourceLoader.bxn(10513); l < layerCount; l += EmbeddedResourceLoader.bxn(10517)) {
			groupObjects[l, group].SetActive(l == layer);
			groupStates[l, group] = l == layer;
		}
		// Above a layer threshold, one badge is shown. It is chosen by layer, clamped to the last
		// badge, placed at the pointer or the cell, and kept below the y of
		// __n7eddc22b5fb2e3edcb7fbd4f() minus a margin.
		if (layer > EmbeddedResourceLoader.bxn(10521)) {
			int badgeIndex = layer - EmbeddedResourceLoader.bxn(10525);
			if (badgeIndex >= badges.Length) badgeIndex = badges.Length - EmbeddedResourceLoader.bxn(10529);
			for (int i = EmbeddedResourceLoader.bxn(10533); i < badges.Length; i += EmbeddedResourceLoader.bxn(10541)) badges[i].SetActive(EmbeddedResourceLoader.bxn(10537) != 0);
			Vector2 position = GetLocalMousePosition() + new Vector2(EmbeddedResourceLoader.bxn(10545), EmbeddedResourceLoader.bxn(10549));
			if (atCell) position = CellToLocal(cell) + new Vector2(EmbeddedResourceLoader.bxn(10553), EmbeddedResourceLoader.bxn(10557));
			if (position.y > __n7eddc22b5fb2e3edcb7fbd4f().y - EmbeddedResourceLoader.bxn(10561)) position.y = __n7eddc22b5fb2e3edcb7fbd4f().y - EmbeddedResourceLoader.bxn(10565);
			Vector3 badgePosition = badgeTransforms[badgeIndex].localPosition;
			badgePosition.x = position.x;
			badgePosition.y = position.y;
			badgeTransforms[badgeIndex].localPosition = badgePosition;
			badges[badgeIndex].SetActive(EmbeddedResourceLoader.bxn(10569) != 0);
		}
	}

	/// <summary>
	/// Takes the first free segment slot for the group; when every slot is taken, the edge is
	/// dropped without notice. The rotation is one angle for increasing x, another for increasing
	/// y, another for decreasing y, and identity otherwise.
	/// </summary>
	public virtual void AddSegment(Vector2 from, Vector2 to, int group) {
		int slot = EmbeddedResourceLoader.bxn(10573);
		for (int i = EmbeddedResourceLoader.bxn(10577); i < segmentGroups.Count; i += EmbeddedResourceLoader.bxn(10585)) {
			if (segmentGroups[i] < EmbeddedResourceLoader.bxn(10581)) {
				segmentGroups[i] = group;
				slot = i;
				break;
			}
		}
		if (slot < EmbeddedResourceLoader.bxn(10589)) return;
		segmentLookup[new Vector4(from.x, from.y, to.x, to.y)] = slot;
		for (int layer = EmbeddedResourceLoader.bxn(10593); layer < layerCount; layer += EmbeddedResourceLoader.bxn(10661)) {
			segmentHeads[layer][slot].SetActive(EmbeddedResourceLoader.bxn(10597) != 0);
			segmentHeadTransforms[layer][slot].localScale = new Vector3(EmbeddedResourceLoader.bxn(10601), EmbeddedResourceLoader.bxn(10605), EmbeddedResourceLoader.bxn(10609));
			if (to.x > from.x) segmentTransforms[layer][slot].localRotation = Quaternion.AngleAxis(EmbeddedResourceLoader.bxn(10613), new Vector3(EmbeddedResourceLoader.bxn(10617), EmbeddedResourceLoader.bxn(10621), EmbeddedResourceLoader.bxn(10625)));
			else if (to.y > from.y) segmentTransforms[layer][slot].localRotation = Quaternion.AngleAxis(EmbeddedResourceLoader.bxn(10629), new Vector3(EmbeddedResourceLoader.bxn(10633), EmbeddedResourceLoader.bxn(10637), EmbeddedResourceLoader.bxn(10641)));
			else if (to.y < from.y) segmentTransforms[layer][slot].localRotation = Quaternion.AngleAxis(EmbeddedResourceLoader.bxn(10645), new Vector3(EmbeddedResourceLoader.bxn(10649), EmbeddedResourceLoader.bxn(10653), EmbeddedResourceLoader.bxn(10657)));
			else segmentTransforms[layer][slot].localRotation = Quaternion.identity;
		}
		from = CellToLocal(from);
		for (int layer = EmbeddedResourceLoader.bxn(10665); layer < layerCount; layer += EmbeddedResourceLoader.bxn(10685)) {
			// Every layer's copy gets the same position and a full-width body, and is active only
			// on the group's layer.
			segmentTransforms[layer][slot].localPosition = new Vector3(from.x, from.y, EmbeddedResourceLoader.ste(10669));
			segmentBodies[layer][slot].SetActive(EmbeddedResourceLoader.bxn(10673) != 0);
			Vector3 bodyScale = segmentBodyTransforms[layer][slot].localScale;
			bodyScale.x = cellSize.x / EmbeddedResourceLoader.ste(10677);
			segmentBodyTransforms[layer][slot].localScale = bodyScale;
			Vector3 bodyPosition = segmentBodyTransforms[layer][slot].localPosition;
			bodyPosition.x = EmbeddedResourceLoader.bxn(10681);
			segmentBodyTransforms[layer][slot].localPosition = bodyPosition;
			segmentObjects[layer][slot].SetActive(groupLayers[group] == layer);
			segmentStates[layer][slot] = groupLayers[group] == layer;
		}
		// Old flights on this slot and on the group's marker slot are cleared so OnTick does not
		// move the reused objects.
		verticalMotions[slot] = null;
		verticalMotions[segmentObjects[EmbeddedResourceLoader.bxn(10689)].Count + group] = null;
		horizontalMotions[slot] = null;
		horizontalMotions[segmentObjects[EmbeddedResourceLoader.bxn(10693)].Count + group] = null;
		motionTargets[slot] = EmbeddedResourceLoader.bxn(10697);
		motionTargets[segmentObjects[EmbeddedResourceLoader.bxn(10701)].Count + group] = EmbeddedResourceLoader.bxn(10705);
	}

	/// <summary>
	/// Builds a group's playback queue of segment slots from a cell path. If the first edge is not
	/// found in path direction, the path is treated as reversed and each key is built backward. An
	/// origin outside the board adds the edge from the origin; otherwise a marker placeholder is
	/// added, first for forward paths and last for reversed ones. A missing edge logs an error and
	/// returns, leaving the previous queue unchanged.
	/// </summary>
	public virtual void RegisterPath(Vector2[] path, int group, Vector2 origin) {
		if (path.Length < EmbeddedResourceLoader.bxn(10709)) return;
		bool fromOutside = (origin.x < EmbeddedResourceLoader.bxn(10713) ? 1 : 0) == EmbeddedResourceLoader.bxn(10717);
		if (fromOutside) fromOutside = (origin.x < EmbeddedResourceLoader.bxn(10721) ? 1 : 0) == EmbeddedResourceLoader.bxn(10725);
		Vector4 firstKey = new Vector4(path[EmbeddedResourceLoader.bxn(10729)].x, path[EmbeddedResourceLoader.bxn(10733)].y, path[EmbeddedResourceLoader.bxn(10737)].x, path[EmbeddedResourceLoader.bxn(10741)].y);
		bool reversed = EmbeddedResourceLoader.bxn(10745) != 0;
		if (!segmentLookup.ContainsKey(firstKey)) reversed = EmbeddedResourceLoader.bxn(10749) != 0;
		List<int> queue = new List<int>();
		Vector4 edgeKey;
		if (!reversed) {
			if (fromOutside) {
				edgeKey = new Vector4(origin.x, origin.y, path[EmbeddedResourceLoader.bxn(10753)].x, path[EmbeddedResourceLoader.bxn(10757)].y);
				if (!segmentLookup.ContainsKey(edgeKey)) {
					Debug.LogError(SecondaryResourceLoader.bxs(7251) + edgeKey);
					return;
				}
				// The origin edge's body is switched off on every layer as soon as it is queued.
				for (int layer = EmbeddedResourceLoader.bxn(10761); layer < layerCount; layer += EmbeddedResourceLoader.bxn(10769)) segmentBodies[layer][segmentLookup[edgeKey]].SetActive(EmbeddedResourceLoader.bxn(10765) != 0);
				queue.Add(segmentLookup[edgeKey]);
			} else queue.Add(EmbeddedResourceLoader.bxn(10773));
		}
		for (int i = EmbeddedResourceLoader.bxn(10777); i < path.Length - EmbeddedResourceLoader.bxn(10801); i += EmbeddedResourceLoader.bxn(10797)) {
			Vector4 key = new Vector4(path[i].x, path[i].y, path[i + EmbeddedResourceLoader.bxn(10781)].x, path[i + EmbeddedResourceLoader.bxn(10785)].y);
			if (reversed) key = new Vector4(path[i + EmbeddedResourceLoader.bxn(10789)].x, path[i + EmbeddedResourceLoader.bxn(10793)].y, path[i].x, path[i].y);
			if (!segmentLookup.ContainsKey(key)) {
				Debug.LogError(SecondaryResourceLoader.bxs(7350) + i);
				return;
			}
			queue.Add(segmentLookup[key]);
		}
		if (reversed) {
			if (fromOutside) {
				edgeKey = new Vector4(origin.x, origin.y, path[path.Length - EmbeddedResourceLoader.bxn(10805)].x, path[path.Length - EmbeddedResourceLoader.bxn(10809)].y);
				if (!segmentLookup.ContainsKey(edgeKey)) {
					Debug.LogError(SecondaryResourceLoader.bxs(7439) + edgeKey);
					return;
				}
				for (int layer = EmbeddedResourceLoader.bxn(10813); layer < layerCount; layer += EmbeddedResourceLoader.bxn(10821)) segmentBodies[layer][segmentLookup[edgeKey]].SetActive(EmbeddedResourceLoader.bxn(10817) != 0);
				queue.Add(segmentLookup[edgeKey]);
			} else queue.Add(EmbeddedResourceLoader.bxn(10825));
		}
		// Playback begins at step 0 with zero time on the next tick.
		pathQueues[group] = queue;
		pathSteps[group] = EmbeddedResourceLoader.bxn(10829);
		pathTimes[group] = EmbeddedResourceLoader.bxn(10833);
		pathReversed[group] = reversed;
	}

	/// <summary>
	/// Launches a segment toward its group's target. An offset is chosen from the segment's z
	/// rotation, and the flight starts at the layer-0 transform position. The vertical calculator
	/// covers the start-to-target height, and the horizontal one covers the absolute x distance at
	/// a randomized speed. The horizontal calculator then receives the ratio of the two
	/// __nffe679bb831c95b67dc17819 values.
	/// </summary>
	public virtual void PlaceMarker(int segment, int group) {
		Vector3 rotation = segmentTransforms[EmbeddedResourceLoader.bxn(10837)][segment].localRotation.eulerAngles;
		if (rotation.z == EmbeddedResourceLoader.bxn(10857)) motionOffsets[segment] = new Vector3(EmbeddedResourceLoader.bxn(10861), EmbeddedResourceLoader.bxn(10865), EmbeddedResourceLoader.bxn(10869));
		else if (rotation.z == EmbeddedResourceLoader.bxn(10873)) motionOffsets[segment] = new Vector3(EmbeddedResourceLoader.bxn(10877), EmbeddedResourceLoader.bxn(10881), EmbeddedResourceLoader.bxn(10885));
		else if (rotation.z == EmbeddedResourceLoader.bxn(10889)) motionOffsets[segment] = new Vector3(EmbeddedResourceLoader.bxn(10893), EmbeddedResourceLoader.bxn(10897), EmbeddedResourceLoader.bxn(10901));
		else motionOffsets[segment] = new Vector3(EmbeddedResourceLoader.bxn(10905), EmbeddedResourceLoader.bxn(10909), EmbeddedResourceLoader.bxn(10913));
		motionStarts[segment] = segmentTransforms[EmbeddedResourceLoader.bxn(10917)][segment].localPosition;
		verticalMotions[segment] = new TrajectoryCalculator(EmbeddedResourceLoader.bxn(10921), EmbeddedResourceLoader.bxn(10925), motionStarts[segment].y - targetPositions[group].y - motionOffsets[segment].y);
		verticalMotions[segment].__n9652595f37edd08c51dfa265(EmbeddedResourceLoader.bxn(10929));
		motionTargets[segment] = group;
		// The flight keeps the layer its owning group had at launch.
		motionLayers[segment] = groupLayers[segmentGroups[segment]];
		float speed = EmbeddedResourceLoader.bxn(10933) + Random.value * EmbeddedResourceLoader.bxn(10937);
		horizontalMotions[segment] = new TrajectoryCalculator(speed, EmbeddedResourceLoader.bxn(10941), Mathf.Abs(motionStarts[segment].x - targetPositions[group].x - motionOffsets[segment].x));
		horizontalMotions[segment].__n9652595f37edd08c51dfa265(EmbeddedResourceLoader.bxn(10945));
		float verticalTime = verticalMotions[segment].__nffe679bb831c95b67dc17819();
		float horizontalTime = horizontalMotions[segment].__nffe679bb831c95b67dc17819();
		horizontalMotions[segment].__n4bf5122f344554c53bde2ebb(horizontalTime / verticalTime);
	}

	/// <summary>
	/// Same as PlaceMarker but for the group's own marker: it uses slot segmentCount + group and
	/// aims one cell width right of the target.
	/// </summary>
	public virtual void SpawnMarker(int group) {
		int slot = segmentObjects[EmbeddedResourceLoader.bxn(10949)].Count + group;
		motionStarts[slot] = groupTransforms[EmbeddedResourceLoader.bxn(10953), group].localPosition;
		motionOffsets[slot] = new Vector3(EmbeddedResourceLoader.bxn(10957), EmbeddedResourceLoader.bxn(10961), EmbeddedResourceLoader.bxn(10965));
		motionLayers[slot] = groupLayers[group];
		verticalMotions[slot] = new TrajectoryCalculator(EmbeddedResourceLoader.bxn(10969), EmbeddedResourceLoader.bxn(10973), motionStarts[slot].y - targetPositions[group].y - motionOffsets[slot].y);
		verticalMotions[slot].__n9652595f37edd08c51dfa265(EmbeddedResourceLoader.bxn(10977));
		motionTargets[slot] = group;
		float speed = EmbeddedResourceLoader.bxn(10981) + Random.value * EmbeddedResourceLoader.bxn(10985);
		horizontalMotions[slot] = new TrajectoryCalculator(speed, EmbeddedResourceLoader.bxn(10989), Mathf.Abs(motionStarts[slot].x - (targetPositions[group].x + cellSize.x) - motionOffsets[slot].x));
		horizontalMotions[slot].__n9652595f37edd08c51dfa265(EmbeddedResourceLoader.bxn(10993));
		float verticalTime = verticalMotions[slot].__nffe679bb831c95b67dc17819();
		float horizontalTime = horizontalMotions[slot].__nffe679bb831c95b67dc17819();
		horizontalMotions[slot].__n4bf5122f344554c53bde2ebb(horizontalTime / verticalTime);
	}

	/// <summary>
	/// Hands any previous prefabs back through SpriteCache, then creates the new named prefabs
	/// hidden. PositionPrefab and ShowPrefab index this list in the same order as names.
	/// </summary>
	public virtual void SetPrefabs(string[] names) {
		if (prefabs != null) {
			for (int i = EmbeddedResourceLoader.bxn(10997); i < prefabs.Count; i += EmbeddedResourceLoader.bxn(11001)) SpriteCache.pub().__n843c31b0edd6b40adaecd13c(prefabs[i], cachedTransform);
		}
		prefabs = new List<GameObject>();
		for (int i = EmbeddedResourceLoader.bxn(11005); i < names.Length; i += EmbeddedResourceLoader.bxn(11013)) {
			GameObject prefab = SpriteCache.pub().__ne422890f83df8359158dde7b(names[i], cachedTransform);
			prefab.SetActive(EmbeddedResourceLoader.bxn(11009) != 0);
			prefabs.Add(prefab);
		}
	}

	public virtual void PositionPrefab(int index, Vector2 cell) {
		Vector2 position = CellToLocal(cell);
		prefabs[index].transform.localPosition = new Vector3(position.x, position.y, EmbeddedResourceLoader.bxn(11017));
		prefabs[index].SetActive(EmbeddedResourceLoader.bxn(11021) != 0);
	}

	/// <summary>
	/// Both speed setters expect an Animator on the prefab.
	/// </summary>
	public virtual void SetAnimSpeedFast(int index) {
		Animator animator = prefabs[index].GetComponent<Animator>();
		animator.speed = EmbeddedResourceLoader.bxn(11025);
	}

	public virtual void SetAnimSpeedNormal(int index) {
		Animator animator = prefabs[index].GetComponent<Animator>();
		animator.speed = EmbeddedResourceLoader.bxn(11029);
	}

	/// <summary>
	/// Safe to call before SetPrefabs, since a null list returns at once.
	/// </summary>
	public virtual void HideAllPrefabs() {
		if (prefabs == null) return;
		for (int i = EmbeddedResourceLoader.bxn(11033); i < prefabs.Count; i += EmbeddedResourceLoader.bxn(11041)) prefabs[i].SetActive(EmbeddedResourceLoader.bxn(11037) != 0);
	}

	public virtual void ShowPrefab(int index) {
		if (prefabs != null && prefabs.Count > index) prefabs[index].SetActive(EmbeddedResourceLoader.bxn(11045) != 0);
	}

	/// <summary>
	/// Returns every pooled object to SpriteCache and nulls the pools. The next SetupBoard then
	/// rebuilds them through BuildGroups, and the segmentObjects null checks make RemoveGroup,
	/// ResetGroups and OnVisibilityChanged return early meanwhile.
	/// </summary>
	public virtual void DestroyAll() {
		for (int layer = EmbeddedResourceLoader.bxn(11049); layer < layerCount; layer += EmbeddedResourceLoader.bxn(11061)) {
			for (int i = EmbeddedResourceLoader.bxn(11053); i < segmentObjects[layer].Count; i += EmbeddedResourceLoader.bxn(11057)) SpriteCache.pub().__n843c31b0edd6b40adaecd13c(segmentObjects[layer][i], cachedTransform);
		}
		segmentObjects = null;
		for (int layer = EmbeddedResourceLoader.bxn(11065); layer < layerCount; layer += EmbeddedResourceLoader.bxn(11077)) {
			for (int group = EmbeddedResourceLoader.bxn(11069); group < GameConfig.reg; group += EmbeddedResourceLoader.bxn(11073)) SpriteCache.pub().__n843c31b0edd6b40adaecd13c(groupObjects[layer, group], cachedTransform);
		}
		groupObjects = null;
		SpriteCache.pub().__n843c31b0edd6b40adaecd13c(highlightObject, cachedTransform);
		highlightObject = null;
		SpriteCache.pub().__n843c31b0edd6b40adaecd13c(cursorObject, cachedTransform);
		cursorObject = null;
		for (int i = EmbeddedResourceLoader.bxn(11081); i < badges.Length; i += EmbeddedResourceLoader.bxn(11085)) SpriteCache.pub().__n843c31b0edd6b40adaecd13c(badges[i], cachedTransform);
		badges = null;
		if (prefabs != null) {
			for (int i = EmbeddedResourceLoader.bxn(11089); i < prefabs.Count; i += EmbeddedResourceLoader.bxn(11093)) SpriteCache.pub().__n843c31b0edd6b40adaecd13c(prefabs[i], cachedTransform);
			prefabs = null;
		}
	}

	/// <summary>
	/// EnableCursor and DisableCursor only set cursorFrozen, which HandleMove checks before moving
	/// the cursor.
	/// </summary>
	public virtual void EnableCursor() {
		cursorFrozen = EmbeddedResourceLoader.bxn(11097) != 0;
	}

	public virtual void DisableCursor() {
		cursorFrozen = EmbeddedResourceLoader.bxn(11101) != 0;
	}

	/// <summary>
	/// Returns cellSize alone, without the gap.
	/// </summary>
	public static Vector2 GetCellSpacing() {
		return cellSize;
	}

	/// <summary>
	/// Mode 0 removes the focus. Any other mode highlights the cell and passes every other board
	/// cell to MarkCells, so the focused cell gets the unmarked dim state and all the rest get the
	/// marked one.
	/// </summary>
	public virtual void FocusCell(int mode, Vector2 cell) {
		if (mode == 0) {
			highlightObject.SetActive(false);
			ClearMarks();
			return;
		}
		Vector2 cellPosition = CellToLocal(cell);
		highlightTransform.localPosition = new Vector3(cellPosition.x, cellPosition.y, markerDepth);
		highlightObject.SetActive(true);
		List<Vector2> others = new List<Vector2>();
		for (int x = 0; x < boardSize.x; x++) {
			for (int y = 0; y < boardSize.y; y++) {
				if (x != (int)cell.x || y != (int)cell.y) others.Add(new Vector2(x, y));
			}
		}
		MarkCells(others);
	}

	/// <summary>
	/// Mode 0 hides the cursor and clears dimming; any other mode dims cells by their current
	/// brightness.
	/// </summary>
	public virtual void SetMode(int mode) {
		if (mode == 0) {
			HideCursor();
			ClearMarks();
		} else {
			MarkLowCells();
		}
	}

	public virtual void ShowHint(int mode) { SetMode(mode); }
	public virtual void __ne3e334b9572c1ffaa6f92aee(Vector2 size, string theme, JObject[] targets) { SetupBoard(size, theme, targets); }
	public virtual void __n51b05cecae8a29507731d305(List<Vector2> marked) { MarkCells(marked); }

	public virtual Vector2 GetTilePosition(Vector2 cell) {
		return ToLocalPoint(cell);
	}

	/// <summary>
	/// Hides the cursor, shrinks every board cell back to base scale, and clears dimming. Clear
	/// does the same and also frees all groups and stops their flights.
	/// </summary>
	public virtual void Reset() {
		HideCursor();
		MarkAllCold();
		ClearMarks();
	}

	public virtual void Clear() {
		Reset();
		ResetGroups(false);
	}
}
