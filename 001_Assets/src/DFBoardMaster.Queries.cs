/*
 * Handles tile selection and path drawing on a grid board, rebuilds the board layout for a round,
 * and answers state queries about heroes, targets and pending effects. SelectTile and
 * ConfirmSelection both pass through __nc3c2c3dcff3b4badbcd94162 and IsInsideBoard before handing
 * an owner index to ExpandPath. __n10d76ebde09e23d3c615f5d7 resets the shared grids (TileIds,
 * TileScores, BlockedGrid, BoostItemGrid) and the per-index arrays that those checks read. Route
 * finding is a breadth-first search over four-way steps, and the goal is either one end cell or
 * any cell carrying a given id. Small accessors and two nested helper classes forward calls to the
 * board and the dungeon master.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;

public partial class DFBoardMaster : JObject {
    /// <summary>
    /// Resolves which index owns the touched cell. A direct id in TileIds starts a new path;
    /// otherwise the cell's TileScores value becomes the owner and its existing path continues. For
    /// example, a cell with TileIds -1 and TileScores 2 selects owner 2 with restart false.
    /// </summary>
    private void SelectTile(Vector2 position) {
        if (!__nc3c2c3dcff3b4badbcd94162(true) || !IsInsideBoard(position)) return;
        int tile = TileIds[(int)position.x, (int)position.y];
        int owner = tile;
        bool restart = true;
        // A cell holding ClassCount has no direct owner here, just like an empty cell.
        if (tile < 0 || tile == ClassCount || tile >= characters.Length) {
            owner = TileScores[(int)position.x, (int)position.y];
            restart = false;
        }
        if (owner < 0 || owner >= characters.Length || owner >= PathSetsA.Count) return;
        if (ActedFlags[owner] || GetTileMap().__n02f4d0509942c6181f37f081(owner)) return;
        // Touching an owner's endpoint that already lies on its path, other than the path's first
        // cell, continues that path instead of restarting it.
        if (restart && PathSetsA[owner] != null && System.Array.IndexOf<Vector2>(PathSetsA[owner], position) >= 0 && PathSetsA[owner][0] != position) restart = false;
        IsHolding = true;
        // Both fields record the held index, and ConfirmSelection reads them on later input.
        TurnLimit = owner;
        RoundCount = owner;
        ExpandPath(owner, position, restart, false, false);
    }

    /// <summary>
    /// Acts only while a selection from SelectTile is held. Input on the cell already at the end of
    /// the held path does nothing, so repeated events over one cell do not extend the path again.
    /// </summary>
    private void ConfirmSelection(Vector2 position) {
        if (!IsHolding || TurnLimit < 0 || RoundCount < 0 || RoundCount >= PathSetsA.Count) return;
        if (!__nc3c2c3dcff3b4badbcd94162(true) || !IsInsideBoard(position)) return;
        Vector2[] path = PathSetsA[RoundCount];
        if (path == null || path.Length == 0 || path[path.Length - 1] == position) return;
        ExpandPath(TurnLimit, position, false, false, false);
    }

    private bool IsInsideBoard(Vector2 position) {
        Vector2 size = board.GetBoardSize();
        // Bounds use the smaller of the board's reported size and the TileIds dimensions, so the
        // grids are never indexed past their allocation.
        return position.x >= 0 && position.y >= 0 && position.x < Mathf.Min(size.x, TileIds.GetLength(0)) && position.y < Mathf.Min(size.y, TileIds.GetLength(1));
    }

    /// <summary>
    /// Input is accepted only when the board is ready, it is the player's turn, nothing is waiting,
    /// finished or moving, and characters exist. Passing false also rejects the IsCleared state.
    /// </summary>
    public virtual bool __nc3c2c3dcff3b4badbcd94162(bool allowAuto) {
        bool flag = IsBoardReady && IsPlayerTurn && !IsWaiting && !IsFinished && !CanMove && characters != null;
        if (flag && !allowAuto) flag = !IsCleared;
        return flag;
    }

    /// <summary>
    /// -1 marks an empty cell in every grid, and other checks test for &gt;= 0.
    /// </summary>
    private void ClearTiles(int[,] tiles) {
        for (int i = 0; i < tiles.GetLength(0); i++) {
            for (int j = 0; j < tiles.GetLength(1); j++) tiles[i, j] = -1;
        }
    }

    /// <summary>
    /// Counts the entries that __n02f4d0509942c6181f37f081 does not flag, asks BoardState for a
    /// size and start and end lists for that count, and assigns them in order, skipping flagged
    /// entries. With four entries and index 1 flagged, indices 0, 2 and 3 take starts[0], starts[1]
    /// and starts[2].
    /// </summary>
    public virtual void __n10d76ebde09e23d3c615f5d7() {
        TutorialStep[] entries = GetTileMap().__n3dae53a9e8006ebb10e79532();
        int alive = 0;
        for (int i = 0; i < entries.Length; i++) if (!GetTileMap().__n02f4d0509942c6181f37f081(i)) alive++;
        Vector2 size = BoardState.__n8f11b05da785e43e713d0377(alive);
        Vector2[] starts = BoardState.__n4bf5122f344554c53bde2ebb(alive);
        Vector2[] ends = BoardState.__nffe679bb831c95b67dc17819(alive);
        ClearTiles(TileIds);
        ClearTiles(TileScores);
        ClearTiles(BoostItemGrid);
        ClearTiles(BlockedGrid);
        startPositions = new Vector2[entries.Length];
        endPositions = new Vector2[entries.Length];
        ActedFlags = new bool[entries.Length];
        TileBlocked = new bool[entries.Length];
        int k = 0;
        for (int i = 0; i < entries.Length; i++) {
            // Skipped entries are marked acted and blocked and parked at (-1,-1). IsInsideBoard
            // rejects that cell, so FindRoute returns null for them.
            if (GetTileMap().__n02f4d0509942c6181f37f081(i) || starts == null || k >= starts.Length) {
                ActedFlags[i] = true;
                TileBlocked[i] = true;
                startPositions[i] = new Vector2(-1f, -1f);
                endPositions[i] = startPositions[i];
                continue;
            }
            startPositions[i] = starts[k];
            // When no end is supplied, the end falls back to the start cell, and FindRoute then
            // returns null because start equals end.
            endPositions[i] = ends != null && k < ends.Length ? ends[k] : starts[k];
            TileIds[(int)startPositions[i].x, (int)startPositions[i].y] = i;
            TileIds[(int)endPositions[i].x, (int)endPositions[i].y] = i;
            k++;
        }
        // Paths are cleared by slot, and the lists keep their length.
        for (int i = 0; i < PathSetsA.Count; i++) {
            PathSetsA[i] = null;
            PathSetsB[i] = null;
        }
        board.ResizeBoard(size);
        for (int x = 0; x < size.x && x < TileIds.GetLength(0); x++) {
            for (int y = 0; y < size.y && y < TileIds.GetLength(1); y++) {
                int id = TileIds[x, y];
                // Cells whose id has a color are painted with it; all other cells get the default
                // paint.
                if (id >= 0 && id < tileColors.Length) board.PaintCellWithColor(new Vector2(x, y), tileColors[id], true);
                else board.PaintCell(new Vector2(x, y), true);
            }
        }
    }

    /// <summary>
    /// An empty or missing target list counts as not cleared.
    /// </summary>
    public virtual bool AllTargetsCleared() {
        if (targets == null || targets.Length == 0) return false;
        for (int i = 0; i < targets.Length; i++) if (!targets[i].IsReady()) return false;
        return true;
    }

    public virtual bool CanContinue() {
        return characters != null && GetAliveCharacters().Length > 0;
    }

    public virtual bool HasPlaceableTile() {
        return !AllHeroesActed();
    }

    /// <summary>
    /// Missing data counts as everyone having acted, which makes HasPlaceableTile return false.
    /// </summary>
    public virtual bool AllHeroesActed() {
        if (characters == null || ActedFlags == null) return true;
        for (int i = 0; i < characters.Length && i < ActedFlags.Length; i++) {
            if (!ActedFlags[i] && !GetTileMap().__n02f4d0509942c6181f37f081(i)) return false;
        }
        return true;
    }

    /// <summary>
    /// Returns true as soon as any of the three lists holds a non-null entry.
    /// </summary>
    public virtual bool HasPendingInstances() {
        if (DamageInstances != null) foreach (DFDamageInstance d in DamageInstances) if (d != null) return true;
        if (SupportInstances != null) foreach (DFSupportInstance s in SupportInstances) if (s != null) return true;
        if (TrapInstances != null) foreach (DFTrapInstance t in TrapInstances) if (t != null) return true;
        return false;
    }

    /// <summary>
    /// A cell accepts colorIndex only if it is on the board and unblocked, is not scored by another
    /// color (unless it lies on rpath), and is not an endpoint of an index that has already acted.
    /// </summary>
    private bool dkd(int colorIndex, Vector2 p, Vector2[] rpath) {
        if (!IsInsideBoard(p) || BlockedGrid[(int)p.x, (int)p.y] >= 0) return false;
        int score = TileScores[(int)p.x, (int)p.y];
        if (score >= 0 && score != colorIndex && (rpath == null || System.Array.IndexOf<Vector2>(rpath, p) < 0)) return false;
        int tile = TileIds[(int)p.x, (int)p.y];
        if (tile >= 0 && tile != ClassCount && tile < ActedFlags.Length && ActedFlags[tile]) return false;
        return true;
    }

    /// <summary>
    /// The index given as limit may enter its own endpoints, other ids block, and ClassCount cells
    /// pass. An occupied cell whose target is not ready blocks unless throughTargets is set.
    /// </summary>
    private bool IsPassable(Vector2 p, int limit, bool throughTargets) {
        if (!IsInsideBoard(p) || BlockedGrid[(int)p.x, (int)p.y] >= 0) return false;
        int tile = TileIds[(int)p.x, (int)p.y];
        if (tile >= 0 && tile != limit && tile != ClassCount) return false;
        int owner = OccupancyGrid[(int)p.x, (int)p.y];
        if (!throughTargets && owner >= 0 && targets != null && owner < targets.Length && !targets[owner].IsReady()) return false;
        return true;
    }

    private static readonly Vector2[] Steps = new Vector2[] { new Vector2(1f, 0f), new Vector2(-1f, 0f), new Vector2(0f, 1f), new Vector2(0f, -1f) };

    /// <summary>
    /// Breadth-first search in which from records both the visited cells and each cell's parent, so
    /// the first path found is shortest in steps. Goal cells skip IsPassable, so a blocked endpoint
    /// can still be reached. The start cell never counts as reached.
    /// </summary>
    private bool SearchPath(Vector2 pos, List<Vector2> path, ICollection<Vector2> goals, int limit, bool throughTargets, bool anyOfLimit) {
        Dictionary<Vector2, Vector2> from = new Dictionary<Vector2, Vector2>();
        Queue<Vector2> open = new Queue<Vector2>();
        from[pos] = pos;
        open.Enqueue(pos);
        while (open.Count > 0) {
            Vector2 c = open.Dequeue();
            // With no goal list, anyOfLimit makes the first cell whose TileIds equals limit the
            // target.
            bool reached = c != pos && (goals != null ? goals.Contains(c) : anyOfLimit && TileIds[(int)c.x, (int)c.y] == limit);
            if (reached) {
                path.Clear();
                // Walks parents back to the start. For a start at (0,0) and a goal at (2,0), the
                // path becomes (0,0), (1,0), (2,0).
                for (Vector2 v = c; v != pos; v = from[v]) path.Insert(0, v);
                path.Insert(0, pos);
                return true;
            }
            for (int i = 0; i < Steps.Length; i++) {
                Vector2 n = c + Steps[i];
                if (from.ContainsKey(n)) continue;
                bool goal = goals != null && goals.Contains(n);
                if (!goal && !IsPassable(n, limit, throughTargets)) continue;
                from[n] = c;
                open.Enqueue(n);
            }
        }
        return false;
    }

    private bool dkd(Vector2 pos, List<Vector2> path, Vector2 end, int limit, bool throughTargets) {
        return SearchPath(pos, path, new List<Vector2> { end }, limit, throughTargets, false);
    }

    private bool dkd(Vector2 pos, List<Vector2> path, int limit, bool throughTargets) {
        // Stops at the nearest other cell that carries the limit id.
        return SearchPath(pos, path, null, limit, throughTargets, true);
    }

    /// <summary>
    /// Returns null for an invalid index, for an off-board start or end, for a start equal to its
    /// end, or when no route exists.
    /// </summary>
    private List<Vector2> FindRoute(int index) {
        if (index < 0 || index >= startPositions.Length || !IsInsideBoard(startPositions[index]) || !IsInsideBoard(endPositions[index])) return null;
        if (startPositions[index] == endPositions[index]) return null;
        List<Vector2> path = new List<Vector2>();
        return dkd(startPositions[index], path, endPositions[index], index, false) ? path : null;
    }

    public virtual DFMonster[] GetMonsters() {
        return Monsters;
    }

    public virtual DFBoardMaster GetController() {
        return this;
    }

    public virtual DFBoardMaster GetGameController() {
        return this;
    }

    public virtual DFBoard GetInputHandler() {
        return board;
    }

    public virtual DFBoard GetTouchHandler() {
        return board;
    }

    /// <summary>
    /// Every call makes a new runner, and the runner holds no state besides master.
    /// </summary>
    public virtual TutorialRunner GetTutorialRunner() {
        return new TutorialRunner(this);
    }

    public virtual JObject GetOverlay() {
        return MapRoot;
    }


    public class TutorialRunner {
        private DFBoardMaster master;

        public TutorialRunner(DFBoardMaster master) {
            this.master = master;
        }

        public virtual System.Collections.IEnumerator RunStep(StepRecord step, string key) {
            return master.dungeonMaster.EnterDungeon(step, key);
        }

        public virtual System.Collections.IEnumerator RunSequence(string key) {
            return master.dungeonMaster.GetGame().ConnectRoutine(key);
        }

        public virtual System.Collections.IEnumerator RunScript(string key) {
            return RunSequence(key);
        }
    }
    public virtual DFBoardCharacter[] getPlayers() { return characters; }
    public virtual DFBoardCharacter[] getPartyCharacters() { return GetAliveCharacters(); }
    public virtual DFMonster[] getMonsters() { return Monsters; }
    public virtual DFMonster getMonster(int index) { return Monsters[index]; }
    /// <summary>
    /// The index wraps by Decorations.Length; for example, 5 with three decorations returns
    /// Decorations[2].
    /// </summary>
    public virtual JObject getWorlds(int index) { return Decorations[index % Decorations.Length]; }
    /// <summary>
    /// Every call returns a fresh wrapper around this controller.
    /// </summary>
    public virtual BoardHud getHUD() { return new BoardHud(this); }
    public virtual BoardHud getDFGameHUD() { return new BoardHud(this); }

    public class BoardHud {
        private DFBoardMaster master;

        public BoardHud(DFBoardMaster master) {
            this.master = master;
        }

        public virtual BoardHud GetHUDController() { return this; }

        public virtual void Refresh() {
            master.dungeonMaster.GetBottom().Refresh();
            master.dungeonMaster.AnimateBottom();
        }

        public virtual JObject getDialog() { return master.dungeonMaster.GetStoryConversation(); }

        /// <summary>
        /// Compares action against three loader strings, and any other value refreshes the whole
        /// bottom panel.
        /// </summary>
        public virtual void PlayUIAction(string action) {
            if (action == SecondaryResourceLoader.bxs(19030)) master.dungeonMaster.GetBottom().ShowFooterAnimated();
            else if (action == SecondaryResourceLoader.bxs(19031)) master.dungeonMaster.GetBottom().HideFooterAnimated();
            else if (action == SecondaryResourceLoader.bxs(19032)) master.dungeonMaster.GetBottom().ShowFooterMessage();
            else master.dungeonMaster.GetBottom().RefreshAll();
        }
    }
}
