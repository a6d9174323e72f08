/*
 * Coordinates a tile board scene and the objects placed on it. OnInitialize finds the board,
 * field, map and pooled child objects by name and stores them in arrays. It gives each one a
 * reference back to this object, or to the shared hit manager, item manager and dust set.
 * UpdateBoard releases per-board markers, pooled sprites and effects, while OnDispose resets
 * flags, counters, visibility and position to loaded defaults. The queries read that state:
 * GetTileIndex maps a cell to a tile kind through TileIds, TileBlocked and endPositions, and
 * GetTileMap and FindNearestTarget both change behaviour when OriginEvent is set and
 * HasPendingAction is true. OnInitialize must run before any other member, and AttachDungeon must
 * run before GetCutScenes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;

[Serializable]
public partial class DFBoardMaster : JObject
{
	/// <summary>
	/// Sets both dimensions of every grid allocated in OnInitialize and the upper bound
	/// GetTileIndex checks. Because it is a mutable public static, changing it after OnInitialize
	/// leaves the grids at their old size while the bound moves.
	/// </summary>
	[NonSerialized]	public static int MAX_NUM_TILES = GameConfig.MaxLives;
	/// <summary>
	/// Exclusive upper bound on the tile kinds stored in TileIds. GetTileIndex rejects kinds at or
	/// above it, and accepted kinds index TileBlocked, which must therefore have at least this many
	/// entries.
	/// </summary>
	[NonSerialized] private static int TileKindLimit = EmbeddedResourceLoader.GetInt(19553);
	[NonSerialized] private static int ClassCount = EmbeddedResourceLoader.GetInt(19557);
	[NonSerialized] private static float DefaultSpeed = EmbeddedResourceLoader.GetFloat(19561);
	/// <summary>
	/// Built from three components, so alpha takes Unity's default of 1. Like the other statics
	/// here, it is loaded once when the type is first used.
	/// </summary>
	[NonSerialized] private static Color HighlightColor = new Color(EmbeddedResourceLoader.GetFloat(19565), EmbeddedResourceLoader.GetFloat(19569), EmbeddedResourceLoader.GetFloat(19573));
	
	/// <summary>
	/// Tile kind per cell, indexed [x, y]. GetTileIndex reads it only after checking the position
	/// against the grid bounds.
	/// </summary>
	private int[,] TileIds;
	private int[,] TileScores;
	private int[,] BoostItemGrid;
	private int[,] BlockedGrid;
	/// <summary>
	/// Returned by reference from GetTileOwners, so callers read and write this same array.
	/// </summary>
	private int[,] OccupancyGrid;
	private string ScenePath;
	private SlotTable BoardState;
	private StepRecord OriginParty;
	private SessionRecord FloorLayout;
	private TutorialTrack OriginEvent;
	/// <summary>
	/// Position captured at the end of OnInitialize. OnDispose applies it last, so it is the
	/// position the object is left at.
	/// </summary>
	private Vector4 BoardBounds;
	private DFDungeonMaster dungeonMaster;
	private JObject BoardRoot;
	private JObject CharacterRoot;
	private JObject DustRoot;
	private DFBoardCharacter[] PlayerCharacters;
	private DFBoardCharacter[] AllyCharacters;
	/// <summary>
	/// Indexed in parallel with GetTileMap().GetEntries(); GetAliveCharacters relies on entry i and
	/// characters[i] describing the same unit. OnDispose nulls it, and GetCharacterPosition then
	/// returns its fallback.
	/// </summary>
	private DFBoardCharacter[] characters;
	private DFBoardCharacter[] ActiveCharacters;
	private DFBoardCharacter FocusCharacter;
	private DFBoardCharacter[] NpcCharacters;
	private DFMonster[] BossMonsters;
	/// <summary>
	/// OnInitialize fills this and PathSetsB with five null slots. List indexer assignment throws
	/// for an index at or past Count, so later writes to slots 0 to 4 need these placeholders.
	/// </summary>
	private List<Vector2[]> PathSetsA;
	private List<Vector2[]> PathSetsB;
	private Color[] tileColors;
	private DFTarget[] targets;
	private DFMonster[] Monsters;
	private Vector2[] startPositions;
	/// <summary>
	/// Cells that flip the flag GetTileIndex compares against TileBlocked.
	/// </summary>
	private Vector2[] endPositions;
	private bool[] ActedFlags;
	/// <summary>
	/// Indexed by tile kind, not by cell. GetTileIndex compares the value for a kind with the
	/// end-position flag.
	/// </summary>
	private bool[] TileBlocked;
	private int TurnLimit;
	private int RoundCount;
	private bool IsPaused;
	private bool IsFinished;
	private DFPartySkill PartySkill;
	private DFField BoardField;
	private DFBoard board;
	private JObject MapRoot;
	private DFChest Chest;
	private DFHitManager HitManager;
	private DFBoardItemManager ItemManager;
	private DFFieldMapEffects MapEffects;
	/// <summary>
	/// Sized SlotCount plus a loaded extra in OnInitialize. OnInitialize and OnDispose reset all
	/// three arrays in one loop bounded by this array's length.
	/// </summary>
	private bool[] PlayerVisible;
	private bool[] EnemyVisible;
	private bool[] NpcVisible;
	private bool IsBoardReady;
	private bool IsInitialized;
	private bool IsSkipping;
	private bool Finished;
	private float TimeScale;
	private int BaseSpeed;
	private int MoveSpeed;
	private int PendingCount;
	private int SkipCount;
	private int ComboCount;
	private int RetryLimit;
	private int CurrentLevel;
	private int MaxLevel;
	private bool IsCleared;
	private DFPerfectController PerfectController;
	private DFProjectileController ProjectileController;
	private PathSet Paths;
	private bool IsWaiting;
	private bool IsHolding;
	private JObject[] Decorations;
	private bool IsPlayerTurn;
	private bool IsEnemyTurn;
	private int Cooldown;
	private int Duration;
	private bool CanMove;
	private bool CanAttack;
	private bool CanUseSkill;
	private bool CanSwap;
	private bool IsFrozen;
	private int[] OrderedIndices;
	private Boo.Lang.ICallable TurnCallback;
	private bool ShowHud;
	private DFEventController eventController;
	private DFTextBaloon[] TextBaloons;
	/// <summary>
	/// Round-robin position into TextBaloons, kept below its length by NextTextBaloon.
	/// </summary>
	private int BaloonCursor;
	private JObject[] EffectObjects;
	private JDynamicText[] EffectTexts;
	private DFBoostItem[] boostItems;
	private DFBoostItem[] BoostItems;
	private string LastMessage;
	/// <summary>
	/// Pooled GameObjects obtained from SpriteCache. UpdateBoard despawns each one under its
	/// current parent and then drops the list.
	/// </summary>
	private List<GameObject> FirstMarkers;
	private List<GameObject> SecondMarkers;
	/// <summary>
	/// UpdateBoard despawns this under CharacterRoot's transform, so it is expected to live there.
	/// </summary>
	private GameObject SpawnedRoot;
	/// <summary>
	/// When true and OriginEvent is non-null, GetTileMap returns OriginEvent and FindNearestTarget
	/// stops returning the first visible target.
	/// </summary>
	private bool HasPendingAction;
	private string LastEventName;
	private List<Vector2> VisitedPoints;
	private List<List<int>> PathGroups;
	private List<DFBoardMaster.DFDamageInstance> DamageInstances;
	private List<DFBoardMaster.DFSupportInstance> SupportInstances;
	private List<DFBoardMaster.DFTrapInstance> TrapInstances;
	/// <summary>
	/// Loads defaults for the turn, speed and timing counters. OnDispose later reloads several of
	/// them from other keys, so values after a dispose can differ from the ones set here.
	/// </summary>
	public DFBoardMaster()
	{
		this.TurnLimit = EmbeddedResourceLoader.GetInt(19521);
		this.RoundCount = EmbeddedResourceLoader.GetInt(19525);
		this.TimeScale = EmbeddedResourceLoader.GetInt(19529);
		this.BaseSpeed = EmbeddedResourceLoader.GetInt(19533);
		this.MoveSpeed = EmbeddedResourceLoader.GetInt(19537);
		this.RetryLimit = EmbeddedResourceLoader.GetInt(19541);
		this.Cooldown = EmbeddedResourceLoader.GetInt(19545);
		this.Duration = EmbeddedResourceLoader.GetInt(19549);
	}
	/// <summary>
	/// Finds each child by a loaded name and casts it to its expected type. For lookups that use
	/// "as", a wrong type leaves null and the next setter call throws; for direct casts, a wrong
	/// type throws at the cast.
	/// </summary>
	public override void OnInitialize()
	{
		this.BoardRoot = this.FindChild(SecondaryResourceLoader.GetString(9287));
		this.BoardField = (this.BoardRoot.FindChild(SecondaryResourceLoader.GetString(9300)) as DFField);
		this.BoardField.SetBoard(this);
		this.board = (this.BoardRoot.FindChild(SecondaryResourceLoader.GetString(9311)) as DFBoard);
		this.board.SetMaster(this);
		this.MapRoot = this.BoardRoot.FindChild(SecondaryResourceLoader.GetString(9322));
		// Five null placeholders per list; see the PathSetsA field.
		this.PathSetsA = new List<Vector2[]>();
		this.PathSetsA.Add(null);
		this.PathSetsA.Add(null);
		this.PathSetsA.Add(null);
		this.PathSetsA.Add(null);
		this.PathSetsA.Add(null);
		this.PathSetsB = new List<Vector2[]>();
		this.PathSetsB.Add(null);
		this.PathSetsB.Add(null);
		this.PathSetsB.Add(null);
		this.PathSetsB.Add(null);
		this.PathSetsB.Add(null);
		this.BoardState = new SlotTable();
		this.tileColors = new Color[GameConfig.SlotCount];
		// All grids are square and MAX_NUM_TILES wide, matching the bounds GetTileIndex checks.
		this.TileIds = (new int[DFBoardMaster.MAX_NUM_TILES, DFBoardMaster.MAX_NUM_TILES]);
		this.TileScores = (new int[DFBoardMaster.MAX_NUM_TILES, DFBoardMaster.MAX_NUM_TILES]);
		this.OccupancyGrid = (new int[DFBoardMaster.MAX_NUM_TILES, DFBoardMaster.MAX_NUM_TILES]);
		this.BoostItemGrid = (new int[DFBoardMaster.MAX_NUM_TILES, DFBoardMaster.MAX_NUM_TILES]);
		this.BlockedGrid = (new int[DFBoardMaster.MAX_NUM_TILES, DFBoardMaster.MAX_NUM_TILES]);
		this.board = (DFBoard)this.BoardRoot.FindChild(SecondaryResourceLoader.GetString(9311));
		this.Chest = (DFChest)this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9337));
		// Chest starts visible or hidden according to a loaded flag.
		this.Chest.SetVisible(EmbeddedResourceLoader.GetInt(15073) != 0);
		this.HitManager = (this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9348)) as DFHitManager);
		this.ItemManager = (this.BoardRoot.FindChild(SecondaryResourceLoader.GetString(9371)) as DFBoardItemManager);
		this.MapEffects = (this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9396)) as DFFieldMapEffects);
		this.MapEffects.SetBoard(this);
		// Pool size, start index and step all come from loaded values; the same pattern repeats
		// for every pool below.
		this.Monsters = new DFMonster[EmbeddedResourceLoader.GetInt(15077)];
		for (int i = EmbeddedResourceLoader.GetInt(15081); i < this.Monsters.Length; i += EmbeddedResourceLoader.GetInt(15089))
		{
			// Monster names append i plus a loaded offset, whereas the other pools append the
			// index itself. Scene child names must follow the same rule, or the lookup fails.
			this.Monsters[i] = (this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9429) + (i + EmbeddedResourceLoader.GetInt(15085))) as DFMonster);
			this.Monsters[i].SetBoardMaster(this);
			this.Monsters[i].SetHitManager(this.HitManager);
			this.Monsters[i].SetBoardItemManager(this.ItemManager);
		}
		this.DustRoot = this.BoardRoot.FindChild(SecondaryResourceLoader.GetString(9444));
		// One dust array is shared by reference between every player and ally character. Hiding or
		// reusing a dust therefore affects all of them.
		DFCharacterDust[] dusts = new DFCharacterDust[EmbeddedResourceLoader.GetInt(15093)];
		for (int j = EmbeddedResourceLoader.GetInt(15097); j < dusts.Length; j += EmbeddedResourceLoader.GetInt(15105))
		{
			dusts[j] = (this.DustRoot.FindChild(SecondaryResourceLoader.GetString(9455) + j) as DFCharacterDust);
			dusts[j].SetVisible(EmbeddedResourceLoader.GetInt(15101) != 0);
		}
		this.CharacterRoot = this.BoardRoot.FindChild(SecondaryResourceLoader.GetString(9266));
		this.PlayerCharacters = new DFBoardCharacter[EmbeddedResourceLoader.GetInt(15109)];
		for (int k = EmbeddedResourceLoader.GetInt(15113); k < this.PlayerCharacters.Length; k += EmbeddedResourceLoader.GetInt(15121))
		{
			this.PlayerCharacters[k] = (this.CharacterRoot.FindChild(SecondaryResourceLoader.GetString(3186) + k) as DFBoardCharacter);
			this.PlayerCharacters[k].SetDusts(dusts);
			this.PlayerCharacters[k].SetHitManager(this.HitManager);
			this.PlayerCharacters[k].SetVisible(EmbeddedResourceLoader.GetInt(15117) != 0);
		}
		this.AllyCharacters = new DFBoardCharacter[EmbeddedResourceLoader.GetInt(15125)];
		for (int l = EmbeddedResourceLoader.GetInt(15129); l < this.AllyCharacters.Length; l += EmbeddedResourceLoader.GetInt(15137))
		{
			this.AllyCharacters[l] = (DFBoardCharacter)this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9464) + l);
			this.AllyCharacters[l].SetDusts(dusts);
			this.AllyCharacters[l].SetHitManager(this.HitManager);
			this.AllyCharacters[l].SetVisible(EmbeddedResourceLoader.GetInt(15133) != 0);
		}
		// NPCs receive only the hit manager: no dusts and no visibility change here.
		this.NpcCharacters = new DFBoardCharacter[EmbeddedResourceLoader.GetInt(15141)];
		for (int m = EmbeddedResourceLoader.GetInt(15145); m < this.NpcCharacters.Length; m += EmbeddedResourceLoader.GetInt(15149))
		{
			this.NpcCharacters[m] = (DFBoardCharacter)this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9495) + m);
			this.NpcCharacters[m].SetHitManager(this.HitManager);
		}
		this.BossMonsters = new DFMonster[EmbeddedResourceLoader.GetInt(15153)];
		for (int n = EmbeddedResourceLoader.GetInt(15157); n < this.BossMonsters.Length; n += EmbeddedResourceLoader.GetInt(15161))
		{
			this.BossMonsters[n] = (DFMonster)this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9526) + n);
			this.BossMonsters[n].SetHitManager(this.HitManager);
		}
		// Two separate boost-item pools, found under different name prefixes. OnDispose hides both
		// pools and UpdateBoard destroys the markers of both.
		this.boostItems = new DFBoostItem[EmbeddedResourceLoader.GetInt(15165)];
		for (int num = EmbeddedResourceLoader.GetInt(15169); num < this.boostItems.Length; num += EmbeddedResourceLoader.GetInt(15173))
		{
			this.boostItems[num] = (DFBoostItem)this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9553) + num);
		}
		this.BoostItems = new DFBoostItem[EmbeddedResourceLoader.GetInt(15177)];
		for (int num2 = EmbeddedResourceLoader.GetInt(15181); num2 < this.BoostItems.Length; num2 += EmbeddedResourceLoader.GetInt(15185))
		{
			this.BoostItems[num2] = (DFBoostItem)this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9574) + num2);
		}
		this.board.SetVisible(EmbeddedResourceLoader.GetInt(15189) != 0);
		// The board calls back into these four methods of this class for tile selection,
		// confirmation, turn advance and target triggering.
		this.board.SetCallbacks(new CompilerGenerated.BoardCallback(this.SelectTile), new CompilerGenerated.BoardCallback(this.ConfirmSelection), new CompilerGenerated.BoardCallback(this.AdvanceTurn), new CompilerGenerated.BoardCallback(this.TriggerTarget));
		this.PartySkill = (DFPartySkill)this.BoardRoot.FindChild(SecondaryResourceLoader.GetString(9593));
		this.PartySkill.SetVisible(EmbeddedResourceLoader.GetInt(15193) != 0);
		this.PartySkill.SetBoardMaster(this);
		// Runs after all children are wired; OnDispose restores this value.
		this.BoardBounds = this.GetPosition();
		this.PlayerVisible = new bool[GameConfig.SlotCount + EmbeddedResourceLoader.GetInt(15197)];
		this.EnemyVisible = new bool[GameConfig.SlotCount + EmbeddedResourceLoader.GetInt(15201)];
		this.NpcVisible = new bool[GameConfig.SlotCount + EmbeddedResourceLoader.GetInt(15205)];
		// Bounded by PlayerVisible.Length and writes the same index into EnemyVisible and
		// NpcVisible. Those two arrays must be at least as long, which holds while all three use
		// SlotCount plus the same loaded extra.
		for (int num3 = EmbeddedResourceLoader.GetInt(15209); num3 < this.PlayerVisible.Length; num3 += EmbeddedResourceLoader.GetInt(15225))
		{
			this.PlayerVisible[num3] = EmbeddedResourceLoader.GetInt(15213) != 0;
			this.EnemyVisible[num3] = EmbeddedResourceLoader.GetInt(15217) != 0;
			this.NpcVisible[num3] = EmbeddedResourceLoader.GetInt(15221) != 0;
		}
		this.PerfectController = (DFPerfectController)this.BoardRoot.FindChild(SecondaryResourceLoader.GetString(9616));
		this.PerfectController.SetBoard(this);
		this.ProjectileController = (DFProjectileController)this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9653));
		this.ProjectileController.SetBoardMaster(this);
		this.eventController = (DFEventController)this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9696));
		this.eventController.SetBoardMaster(this);
		this.TextBaloons = new DFTextBaloon[EmbeddedResourceLoader.GetInt(15229)];
		for (int num4 = EmbeddedResourceLoader.GetInt(15233); num4 < this.TextBaloons.Length; num4 += EmbeddedResourceLoader.GetInt(15241))
		{
			this.TextBaloons[num4] = (DFTextBaloon)this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9729) + num4);
			this.TextBaloons[num4].SetVisible(EmbeddedResourceLoader.GetInt(15237) != 0);
		}
		this.EffectObjects = new JObject[EmbeddedResourceLoader.GetInt(15245)];
		this.EffectTexts = new JDynamicText[EmbeddedResourceLoader.GetInt(15249)];
		// EffectTexts is filled in parallel with EffectObjects and must be at least as long as
		// EffectObjects.
		for (int num5 = EmbeddedResourceLoader.GetInt(15253); num5 < this.EffectObjects.Length; num5 += EmbeddedResourceLoader.GetInt(15257))
		{
			this.EffectObjects[num5] = this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9764) + num5);
			this.EffectTexts[num5] = (JDynamicText)this.EffectObjects[num5].FindChild(SecondaryResourceLoader.GetString(9791));
		}
		this.Decorations = new JObject[EmbeddedResourceLoader.GetInt(15261)];
		for (int num6 = EmbeddedResourceLoader.GetInt(15265); num6 < this.Decorations.Length; num6 += EmbeddedResourceLoader.GetInt(15273))
		{
			this.Decorations[num6] = this.MapRoot.FindChild(SecondaryResourceLoader.GetString(9796) + num6);
			this.Decorations[num6].SetVisible(EmbeddedResourceLoader.GetInt(15269) != 0);
		}
		this.IsBoardReady = EmbeddedResourceLoader.GetInt(15277) != 0;
		this.IsInitialized = EmbeddedResourceLoader.GetInt(15281) != 0;
		this.IsWaiting = EmbeddedResourceLoader.GetInt(15285) != 0;
		this.IsSkipping = EmbeddedResourceLoader.GetInt(15289) != 0;
		// Comes last, once every reference this object uses has been set.
		this.SetForcedUpdate(EmbeddedResourceLoader.GetInt(15293) != 0);
	}
	/// <summary>
	/// Resets state so the object can be reused. It does not despawn pooled markers; UpdateBoard
	/// handles that.
	/// </summary>
	public override void OnDispose()
	{
		this.IsInitialized = EmbeddedResourceLoader.GetInt(15297) != 0;
		this.IsBoardReady = EmbeddedResourceLoader.GetInt(15301) != 0;
		this.IsSkipping = EmbeddedResourceLoader.GetInt(15305) != 0;
		this.IsWaiting = EmbeddedResourceLoader.GetInt(15309) != 0;
		this.CanMove = EmbeddedResourceLoader.GetInt(15313) != 0;
		this.CanAttack = EmbeddedResourceLoader.GetInt(15317) != 0;
		this.CanUseSkill = EmbeddedResourceLoader.GetInt(15321) != 0;
		this.CanSwap = EmbeddedResourceLoader.GetInt(15325) != 0;
		this.IsFrozen = EmbeddedResourceLoader.GetInt(15329) != 0;
		this.LastMessage = null;
		this.Finished = EmbeddedResourceLoader.GetInt(15333) != 0;
		this.characters = null;
		this.FocusCharacter = null;
		this.IsPlayerTurn = EmbeddedResourceLoader.GetInt(15337) != 0;
		this.IsEnemyTurn = EmbeddedResourceLoader.GetInt(15341) != 0;
		this.RetryLimit = EmbeddedResourceLoader.GetInt(15345);
		this.Cooldown = EmbeddedResourceLoader.GetInt(15349);
		this.Duration = EmbeddedResourceLoader.GetInt(15353);
		this.TurnCallback = null;
		this.BaseSpeed = EmbeddedResourceLoader.GetInt(15357);
		this.MoveSpeed = EmbeddedResourceLoader.GetInt(15361);
		this.ShowHud = EmbeddedResourceLoader.GetInt(15365) != 0;
		this.HasPendingAction = EmbeddedResourceLoader.GetInt(15369) != 0;
		// Resets the event controller with the other flags, before the visibility arrays are
		// cleared.
		this.eventController.ResetState();
		for (int i = EmbeddedResourceLoader.GetInt(15373); i < this.PlayerVisible.Length; i += EmbeddedResourceLoader.GetInt(15389))
		{
			this.PlayerVisible[i] = EmbeddedResourceLoader.GetInt(15377) != 0;
			this.EnemyVisible[i] = EmbeddedResourceLoader.GetInt(15381) != 0;
			this.NpcVisible[i] = EmbeddedResourceLoader.GetInt(15385) != 0;
		}
		for (int j = EmbeddedResourceLoader.GetInt(15393); j < this.TextBaloons.Length; j += EmbeddedResourceLoader.GetInt(15401))
		{
			this.TextBaloons[j].SetVisible(EmbeddedResourceLoader.GetInt(15397) != 0);
		}
		this.BaloonCursor = EmbeddedResourceLoader.GetInt(15405);
		for (int k = EmbeddedResourceLoader.GetInt(15409); k < this.boostItems.Length; k += EmbeddedResourceLoader.GetInt(15417))
		{
			this.boostItems[k].SetVisible(EmbeddedResourceLoader.GetInt(15413) != 0);
		}
		for (int l = EmbeddedResourceLoader.GetInt(15421); l < this.BoostItems.Length; l += EmbeddedResourceLoader.GetInt(15429))
		{
			this.BoostItems[l].SetVisible(EmbeddedResourceLoader.GetInt(15425) != 0);
		}
		// These lists are not created in OnInitialize, so each one is cleared only if something
		// has allocated it.
		if (this.DamageInstances != null)
		{
			this.DamageInstances.Clear();
		}
		if (this.PathGroups != null)
		{
			this.PathGroups.Clear();
		}
		if (this.SupportInstances != null)
		{
			this.SupportInstances.Clear();
		}
		if (this.TrapInstances != null)
		{
			this.TrapInstances.Clear();
		}
		this.ClearEffects();
		this.SetOffset(new Vector2((float)EmbeddedResourceLoader.GetInt(15433), (float)EmbeddedResourceLoader.GetInt(15437)));
		// This position is overwritten a few lines below by BoardBounds. Only the offset from the
		// previous line and the later scale and time scale remain.
		this.SetPosition(new Vector4((float)EmbeddedResourceLoader.GetInt(15441), (float)EmbeddedResourceLoader.GetInt(15445), (float)EmbeddedResourceLoader.GetInt(15449), (float)EmbeddedResourceLoader.GetInt(15453)));
		this.BoardField.ClearEffects();
		this.BoardField.SetOffset(new Vector2((float)EmbeddedResourceLoader.GetInt(15457), (float)EmbeddedResourceLoader.GetInt(15461)));
		this.SetPosition(this.BoardBounds);
		this.SetScale((float)EmbeddedResourceLoader.GetInt(15465));
		this.SetLocalTimeScale((float)EmbeddedResourceLoader.GetInt(15469));
	}
	public virtual int GetCurrentLevel()
	{
		return this.CurrentLevel;
	}
	public virtual int GetMaxLevel()
	{
		return this.MaxLevel;
	}
	public virtual void SetCanMove(bool value)
	{
		this.CanMove = value;
	}
	public virtual void SetCanAttack(bool value)
	{
		this.CanAttack = value;
	}
	public virtual void SetCanUseSkill(bool value)
	{
		this.CanUseSkill = value;
	}
	public virtual void SetCanSwap(bool value)
	{
		this.CanSwap = value;
	}
	public virtual void SetOrderedIndices(int[] indices)
	{
		this.OrderedIndices = indices;
	}
	public virtual void SetIsFrozen(bool value)
	{
		this.IsFrozen = value;
	}
	public virtual void SetMoveSpeed(int value)
	{
		this.MoveSpeed = value;
	}
	public virtual void SetCooldown(int value)
	{
		this.Cooldown = value;
	}
	public virtual void SetDuration(int value)
	{
		this.Duration = value;
	}
	public virtual void SetTurnCallback(Boo.Lang.ICallable action)
	{
		this.TurnCallback = action;
	}
	public virtual void SetShowHud(bool value)
	{
		this.ShowHud = value;
	}
	/// <summary>
	/// Tears down the per-board visuals: board contents, hit pools, markers on characters and boost
	/// items, monster effects, pooled marker sprites, the spawned root, and the party skill,
	/// perfect, event and map-effect state.
	/// </summary>
	public virtual void UpdateBoard()
	{
		this.board.DestroyAll();
		this.HitManager.ReleasePools();
		for (int i = EmbeddedResourceLoader.GetInt(15473); i < this.PlayerCharacters.Length; i += EmbeddedResourceLoader.GetInt(15477))
		{
			this.PlayerCharacters[i].DestroyMarker();
		}
		for (int j = EmbeddedResourceLoader.GetInt(15481); j < this.AllyCharacters.Length; j += EmbeddedResourceLoader.GetInt(15485))
		{
			this.AllyCharacters[j].DestroyMarker();
		}
		for (int k = EmbeddedResourceLoader.GetInt(15489); k < this.boostItems.Length; k += EmbeddedResourceLoader.GetInt(15493))
		{
			this.boostItems[k].DestroyMarker();
		}
		for (int l = EmbeddedResourceLoader.GetInt(15497); l < this.BoostItems.Length; l += EmbeddedResourceLoader.GetInt(15501))
		{
			this.BoostItems[l].DestroyMarker();
		}
		for (int m = EmbeddedResourceLoader.GetInt(15505); m < this.Monsters.Length; m += EmbeddedResourceLoader.GetInt(15509))
		{
			this.Monsters[m].ReleaseEffect();
			// Clears each monster's effect object references once its effect has been released, so
			// the stale ones are no longer used.
			this.Monsters[m].SetEffectObjects(null, null);
		}
		// Each marker goes back to SpriteCache before the list references are dropped below.
		// Nulling the lists first would leak the pooled objects.
		if (this.FirstMarkers != null)
		{
			for (int n = EmbeddedResourceLoader.GetInt(15513); n < this.FirstMarkers.Count; n += EmbeddedResourceLoader.GetInt(15517))
			{
				SpriteCache.GetInstance().Despawn(this.FirstMarkers[n], this.FirstMarkers[n].transform.parent);
			}
		}
		if (this.SecondMarkers != null)
		{
			for (int num = EmbeddedResourceLoader.GetInt(15521); num < this.SecondMarkers.Count; num += EmbeddedResourceLoader.GetInt(15525))
			{
				SpriteCache.GetInstance().Despawn(this.SecondMarkers[num], this.SecondMarkers[num].transform.parent);
			}
		}
		this.FirstMarkers = null;
		this.SecondMarkers = null;
		// Unity's bool conversion for objects is false for null and for destroyed objects, so a
		// destroyed root is skipped and only the reference is cleared.
		if (this.SpawnedRoot)
		{
			SpriteCache.GetInstance().Despawn(this.SpawnedRoot, this.CharacterRoot.transform);
		}
		this.SpawnedRoot = null;
		this.PartySkill.Reset();
		this.PerfectController.ReleaseMarkers();
		this.eventController.ReleaseObjects();
		this.MapEffects.Release();
	}
	/// <summary>
	/// Requires a non-null master, because the item manager's source is taken from master.GetTop()
	/// immediately.
	/// </summary>
	public virtual void AttachDungeon(DFDungeonMaster master)
	{
		this.dungeonMaster = master;
		this.ItemManager.SetSource(master.GetTop());
	}
	public virtual DFDungeonMaster GetDungeonMaster()
	{
		return this.dungeonMaster;
	}
	public virtual DFHitManager GetHitManager()
	{
		return this.HitManager;
	}
	public virtual DFBoardItemManager GetItemManager()
	{
		return this.ItemManager;
	}
	public virtual DFProjectileController GetProjectileController()
	{
		return this.ProjectileController;
	}
	public virtual DFBoard GetBoard()
	{
		return this.board;
	}
	public virtual DFEventController GetEventController()
	{
		return this.eventController;
	}
	public virtual DFPerfectController GetPerfectController()
	{
		return this.PerfectController;
	}
	public virtual Vector2 GetCharacterPosition(int unit_index)
	{
		Vector2 result;
		// A null characters array or an index past its end returns a fixed loaded fallback vector
		// instead of throwing.
		if (this.characters == null || this.characters.Length <= unit_index)
		{
			result = new Vector2((float)EmbeddedResourceLoader.GetInt(15529), (float)EmbeddedResourceLoader.GetInt(15533));
		}
		else
		{
			Vector2 a = this.characters[unit_index].GetScreenPosition();
			// Subtracts the board's z and w components from the unit's screen position, which
			// makes it board-relative, before ToCellIndex converts it to a cell.
			a -= new Vector2(this.board.GetPosition().z, this.board.GetPosition().w);
			result = this.board.ToCellIndex(a);
		}
		return result;
	}
	public virtual DFBoardCharacter[] GetAliveCharacters()
	{
		List<DFBoardCharacter> list = new List<DFBoardCharacter>();
		// Walks the current tile map's entries and keeps characters[i] for every entry the tile
		// map does not mark as skipped. An empty map yields an empty array.
		for (int i = EmbeddedResourceLoader.GetInt(15537); i < this.GetTileMap().GetEntries().Length; i += EmbeddedResourceLoader.GetInt(15541))
		{
			if (!this.GetTileMap().IsSkipped(i))
			{
				list.Add(this.characters[i]);
			}
		}
		return list.ToArray();
	}
	public virtual DFBoardCharacter GetEnemyCharacter(int map_char_index)
	{
		return this.characters[map_char_index];
	}
	public virtual DFBoardCharacter[] GetEnemyCharacters()
	{
		// Returns the live array, so changes made by callers are seen here.
		return this.characters;
	}
	public virtual int[,] GetTileOwners()
	{
		return this.OccupancyGrid;
	}
	/// <summary>
	/// Returns a tile kind for a cell, or a loaded fallback value when the cell is out of bounds,
	/// the kind is invalid, or the end-position check fails.
	/// </summary>
	public virtual int GetTileIndex(Vector2 position)
	{
		int result;
		// The valid range is a loaded lower bound up to MAX_NUM_TILES, exclusive. Coordinates are
		// truncated by the int casts below.
		if (position.x < EmbeddedResourceLoader.GetInt(15545) || position.y < EmbeddedResourceLoader.GetInt(15549) || position.x >= DFBoardMaster.MAX_NUM_TILES || !(position.y < DFBoardMaster.MAX_NUM_TILES))
		{
			result = EmbeddedResourceLoader.GetInt(15553);
		}
		else
		{
			int num = this.TileIds[(int)position.x, (int)position.y];
			// Kinds below the loaded minimum or at or above TileKindLimit are rejected before they
			// can index TileBlocked.
			if (num < EmbeddedResourceLoader.GetInt(15557) || num >= DFBoardMaster.TileKindLimit)
			{
				result = EmbeddedResourceLoader.GetInt(15561);
			}
			else
			{
				// The flag starts from one loaded value and takes another loaded value only when
				// the position equals an entry in endPositions.
				bool flag = EmbeddedResourceLoader.GetInt(15565) != 0;
				for (int i = EmbeddedResourceLoader.GetInt(15569); i < this.endPositions.Length; i += EmbeddedResourceLoader.GetInt(15577))
				{
					if (position == this.endPositions[i])
					{
						flag = EmbeddedResourceLoader.GetInt(15573) != 0;
						break;
					}
				}
				// Returns the kind only when the flag and TileBlocked[num] agree. Flag true with
				// blocked gives num; flag false with not blocked gives num; either mismatch gives
				// the fallback.
				result = ((!flag || !this.TileBlocked[num]) ? ((flag || this.TileBlocked[num]) ? EmbeddedResourceLoader.GetInt(15581) : num) : num);
			}
		}
		return result;
	}
	public virtual JObject GetDustRoot()
	{
		return this.DustRoot;
	}
	public virtual DFTarget[] GetTargets()
	{
		return this.targets;
	}
	public virtual DFBoardCharacter GetNpcCharacter(int index)
	{
		return this.NpcCharacters[index];
	}
	public virtual DFMonster GetBossMonster(int index)
	{
		return this.BossMonsters[index];
	}
	public virtual JObject GetMapRoot()
	{
		return this.MapRoot;
	}
	public virtual JObject GetCharacterRoot()
	{
		return this.CharacterRoot;
	}
	public virtual DFPartySkill GetPartySkill()
	{
		return this.PartySkill;
	}
	public virtual DFField GetField()
	{
		return this.BoardField;
	}
	public virtual DFCutScenes GetCutScenes()
	{
		// Delegates to the dungeon master, so AttachDungeon must have been called first.
		return this.dungeonMaster.GetCutScenes();
	}
	public virtual TutorialTrack GetTileMap()
	{
		// OriginEvent is used only while it is set and an action is pending; otherwise the shared
		// player-progress track is used. Every caller of GetTileMap follows this switch.
		return (this.OriginEvent != null && this.HasPendingAction) ? this.OriginEvent : PlayerProgress.GetInstance().GetTutorialTrack();
	}
	public virtual DFTextBaloon NextTextBaloon()
	{
		// Returns the balloon at the current cursor, then advances the cursor. The modulo wraps
		// it, so a cursor that reaches TextBaloons.Length becomes 0.
		int result = this.BaloonCursor;
		this.BaloonCursor += EmbeddedResourceLoader.GetInt(15585);
		this.BaloonCursor %= this.TextBaloons.Length;
		return this.TextBaloons[result];
	}
	/// <summary>
	/// Returns null when no target array exists, or when every target reports IsReady.
	/// </summary>
	public virtual DFTarget FindNearestTarget()
	{
		DFTarget result;
		if (this.targets == null)
		{
			result = null;
		}
		else
		{
			DFTarget dftarget = null;
			int num = EmbeddedResourceLoader.GetInt(15589);
			for (int i = EmbeddedResourceLoader.GetInt(15593); i < this.targets.Length; i += EmbeddedResourceLoader.GetInt(15597))
			{
				// Targets reporting IsReady are never chosen.
				if (this.targets[i].IsReady())
				{
					continue;
				}
				if (this.targets[i].IsVisible2())
				{
					// A visible target wins at once, unless the OriginEvent override is active; in
					// that case it competes on count like the rest.
					if (this.OriginEvent == null || !this.HasPendingAction)
					{
						result = this.targets[i];
						return result;
					}
				}
				// The first candidate sets the baseline, so the loaded starting value of num is
				// never compared against. Ties keep the earlier target: counts 3, 2, 2 pick the
				// second.
				if (dftarget == null)
				{
					dftarget = this.targets[i];
					num = this.targets[i].GetCount();
				}
				else if (this.targets[i].GetCount() < num)
				{
					num = this.targets[i].GetCount();
					dftarget = this.targets[i];
				}
			}
			result = dftarget;
		}
		return result;
	}
}
