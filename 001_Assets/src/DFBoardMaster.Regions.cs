/*
 * Finishes a drag across the board and draws the region highlight while a drag is in progress.
 * AdvanceTurn checks the path stored in PathSetsA for the current round. The round succeeds only
 * if both ends of that path sit on group tiles, every group met along the path turns up again, and
 * PathSetsB holds no longer path for the round. On success it starts WaitRoutine and the event
 * step; otherwise it calls RefreshGroupCharacters, and in every case it then resets the turn
 * state. FillRegion and SetNeighbourFlags give each matching cell the next Decorations slot and
 * show its edge children toward unacted neighbours off the path. ApplyRegionSelection,
 * RefreshGroupCharacters and CountDistinctRegions all work on the distinct group ids that a path
 * crosses.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;

public partial class DFBoardMaster : JObject {
    /// <summary>
    /// IsHolding is cleared before the gate check, so the hold ends even when the gate turns the
    /// rest of the method into a no-op.
    /// </summary>
    private void AdvanceTurn(Vector2 position) {
        IsHolding = false;
        if (!__nc3c2c3dcff3b4badbcd94162(EmbeddedResourceLoader.bxn(17349) != 0)) {
        } else {
            // The chain on the dungeon master's bottom area is cleared before the path is judged,
            // on every pass through the gate.
            dungeonMaster.GetBottom().ClearChain();
            Vector2[] path;
            List<int> seenIds;
            List<int> repeatedIds;
            int index;

            // The path is only judged while TurnLimit is at or above a loaded threshold. The reset
            // from TurnLimit downward runs either way.
            if (TurnLimit >= EmbeddedResourceLoader.bxn(17353)) {
                path = PathSetsA[RoundCount];
                // The path must exist, be longer than a loaded minimum, and have both its first
                // and last cells holding tile ids at or above the threshold. Any failure falls
                // through to RefreshGroupCharacters.
                if (path != null && path.Length > EmbeddedResourceLoader.bxn(17361)
                    && TileIds[(int)path[EmbeddedResourceLoader.bxn(17365)].x, (int)path[EmbeddedResourceLoader.bxn(17369)].y] >= EmbeddedResourceLoader.bxn(17373)
                    && TileIds[(int)path[path.Length - EmbeddedResourceLoader.bxn(17377)].x, (int)path[path.Length - EmbeddedResourceLoader.bxn(17381)].y] >= EmbeddedResourceLoader.bxn(17385)) {
                    seenIds = new List<int>();

                    repeatedIds = new List<int>();

                    index = path.Length - EmbeddedResourceLoader.bxn(17397);
                    // Counts down through the path. The first time a tile id is seen it goes into
                    // seenIds. Any later sighting, and every ClassCount cell, goes into
                    // repeatedIds. Example: the ids 3, 5, 3, 5 give seen {5, 3} and repeated {5,
                    // 3}, so the counts match.
                    for (; index >= EmbeddedResourceLoader.bxn(17409); index -= EmbeddedResourceLoader.bxn(17405)) if (TileIds[(int)path[index].x, (int)path[index].y] >= EmbeddedResourceLoader.bxn(17401)) if (seenIds.Contains(TileIds[(int)path[index].x, (int)path[index].y]) || TileIds[(int)path[index].x, (int)path[index].y] == ClassCount) repeatedIds.Add(TileIds[(int)path[index].x, (int)path[index].y]);
                    else seenIds.Add(TileIds[(int)path[index].x, (int)path[index].y]);
                    // Only the two counts are compared. A group seen three times adds two repeats,
                    // and a ClassCount cell adds a repeat with no matching first sighting, so
                    // either case makes allPaired false.
                    bool allPaired = seenIds.Count == repeatedIds.Count;
                    bool hasLongerPath = EmbeddedResourceLoader.bxn(17413) != 0;
                    // The nested checks keep the PathSetsB lookup in range and away from null. A
                    // longer path stored for the same round turns hasLongerPath on.
                    if (PathSetsB != null) if (PathSetsB.Count > RoundCount) if (PathSetsB[RoundCount] != null && PathSetsB[RoundCount].Length > path.Length) hasLongerPath = EmbeddedResourceLoader.bxn(17417) != 0;
                    if (allPaired && !hasLongerPath) {
                        // RoundCount is passed by value here, so resetting it a few lines below
                        // does not change what WaitRoutine receives.
                        StartCoroutine_Auto(WaitRoutine(RoundCount));
                        if (eventController.HasEventTarget()) eventController.PlayEventStep(RoundCount);
                    }
                    else RefreshGroupCharacters();
                }
                else RefreshGroupCharacters();
                // Marks are cleared and every cell is marked cold only after a judged path, never
                // on the early TurnLimit skip.
                RefreshBoard();
                board.MarkAllCold();
            }
            // TurnLimit and RoundCount are reset on every pass through the gate, so the next drag
            // starts without the previous round's index.
            TurnLimit = EmbeddedResourceLoader.bxn(17421);

            RoundCount = EmbeddedResourceLoader.bxn(17425);
            SetEntitiesEnabled();
            index = EmbeddedResourceLoader.bxn(17429);
            // Every boost item that is still active is deactivated when the turn advances.
            for (; index < boostItems.Length; index += EmbeddedResourceLoader.bxn(17433)) if (boostItems[index].GetIsActive()) boostItems[index].Deactivate();
            if (CanUseSpecial()) BoardField.ResetFade();
            board.MarkLowCells();
            index = EmbeddedResourceLoader.bxn(17437);
            // Each character's damage number is reset so the next turn starts without stale
            // figures.
            for (; index < characters.Length; index += EmbeddedResourceLoader.bxn(17441)) characters[index].ResetDamageNumber();
        }
    }
    /// <summary>
    /// Returns at once when the start cell's tile id is below the threshold or equals ClassCount,
    /// and also while IsWaiting or IsFrozen is set.
    /// </summary>
    private void FillRegion(Vector2 cell, Vector2[] path) {
        int tileId = TileIds[(int)cell.x, (int)cell.y];
        if (tileId < EmbeddedResourceLoader.bxn(17445) || tileId == ClassCount) {
        } else {
            if (IsWaiting) return;
            if (IsFrozen) return;
            // Decoration visibility is reset before the grid scan, so slots left over from a
            // previous highlight do not linger.
            SetEntitiesEnabled();
            // decorationIndex hands out Decorations slots in scan order, one for each cell
            // decorated. SetNeighbourFlags ignores any index past the end of the array.
            int decorationIndex = EmbeddedResourceLoader.bxn(17449);
            for (int x = EmbeddedResourceLoader.bxn(17453); x < TileIds.GetLength(EmbeddedResourceLoader.bxn(17493)); x += EmbeddedResourceLoader.bxn(17489)) {
                int y = EmbeddedResourceLoader.bxn(17457);
                while (y < TileIds.GetLength(EmbeddedResourceLoader.bxn(17485))) {
                    if (x == cell.x && y == cell.y) {
                    }
                    else {
                        int pathIndex = Array.IndexOf<Vector2>(path, new Vector2(x, y));
                        // A cell counts as inside the path only between a loaded start index and a
                        // loaded offset before the end. Cells in the tail positions are treated as
                        // outside and can still be decorated.
                        bool insidePath = pathIndex >= EmbeddedResourceLoader.bxn(17461) && pathIndex < path.Length - EmbeddedResourceLoader.bxn(17465);
                        if (!insidePath && TileIds[x, y] >= EmbeddedResourceLoader.bxn(17469)) {
                            // Same-group cells are decorated only below TileKindLimit and only
                            // while ActedFlags, which is indexed by the tile id itself, shows that
                            // group has not acted.
                            if (TileIds[x, y] == tileId && TileIds[x, y] != ClassCount && TileIds[x, y] < TileKindLimit) {
                                if (!ActedFlags[TileIds[x, y]]) {
                                    SetNeighbourFlags(new Vector2(x, y), decorationIndex, path);
                                    decorationIndex += EmbeddedResourceLoader.bxn(17473);
                                }
                            }
                            else if (TileIds[x, y] == ClassCount && (VisitedPoints == null || !VisitedPoints.Contains(new Vector2(x, y))) && CanReachPath(cell, new Vector2(x, y), tileId)) {
                                // Reached only for ClassCount cells that are not already in
                                // VisitedPoints and that CanReachPath links to the start cell. A
                                // null VisitedPoints counts as empty.
                                SetNeighbourFlags(new Vector2(x, y), decorationIndex, path);
                                decorationIndex += EmbeddedResourceLoader.bxn(17477);
                            }
                        }
                    }
                    y += EmbeddedResourceLoader.bxn(17481);
                }
            }
        }
    }
    /// <summary>
    /// Each of the four sides (x+1, x-1, y+1, y-1) has its own named child on the decoration. The
    /// child takes one loaded visibility when the neighbour is an unacted group off the path,
    /// another when the neighbour fails that test, and a third when the side lies off the board.
    /// </summary>
    private void SetNeighbourFlags(Vector2 cell, int decorationIndex, Vector2[] path) {
        if (TileIds[(int)cell.x, (int)cell.y] < EmbeddedResourceLoader.bxn(17497)) {
        } else {
            // Cells beyond the number of Decorations are skipped without any error, so a large
            // region shows only as many decorations as there are slots.
            if (decorationIndex >= Decorations.Length) return;
            JObject decoration = Decorations[decorationIndex];
            int neighbour;
            // The bounds check comes before TileIds is read, so a cell on the last column never
            // indexes past the grid.
            if (!(cell.x >= TileIds.GetLength(EmbeddedResourceLoader.bxn(17501)) - EmbeddedResourceLoader.bxn(17505))) {
                neighbour = TileIds[(int)(cell.x + EmbeddedResourceLoader.bxn(17509)), (int)cell.y];
                // The check neighbour < ActedFlags.Length runs before ActedFlags[neighbour], so an
                // out-of-range tile id takes the else branch instead of throwing.
                if (neighbour >= EmbeddedResourceLoader.bxn(17513) && neighbour < ActedFlags.Length && !ActedFlags[neighbour] && Array.IndexOf<Vector2>(path, new Vector2(cell.x + EmbeddedResourceLoader.bxn(17517), cell.y)) < EmbeddedResourceLoader.bxn(17521))
                    decoration.FindChild(SecondaryResourceLoader.bxs(10701)).SetVisible(EmbeddedResourceLoader.bxn(17525) != 0);
                else
                    decoration.FindChild(SecondaryResourceLoader.bxs(10701)).SetVisible(EmbeddedResourceLoader.bxn(17529) != 0);
            }
            else decoration.FindChild(SecondaryResourceLoader.bxs(10701)).SetVisible(EmbeddedResourceLoader.bxn(17533) != 0);
            if (!(cell.x <= EmbeddedResourceLoader.bxn(17537))) {
                neighbour = TileIds[(int)(cell.x - EmbeddedResourceLoader.bxn(17541)), (int)cell.y];
                if (neighbour >= EmbeddedResourceLoader.bxn(17545) && neighbour < ActedFlags.Length && !ActedFlags[neighbour] && Array.IndexOf<Vector2>(path, new Vector2(cell.x - EmbeddedResourceLoader.bxn(17549), cell.y)) < EmbeddedResourceLoader.bxn(17553))
                    decoration.FindChild(SecondaryResourceLoader.bxs(10724)).SetVisible(EmbeddedResourceLoader.bxn(17557) != 0);
                else
                    decoration.FindChild(SecondaryResourceLoader.bxs(10724)).SetVisible(EmbeddedResourceLoader.bxn(17561) != 0);
            }
            else decoration.FindChild(SecondaryResourceLoader.bxs(10724)).SetVisible(EmbeddedResourceLoader.bxn(17565) != 0);
            if (!(cell.y >= TileIds.GetLength(EmbeddedResourceLoader.bxn(17569)) - EmbeddedResourceLoader.bxn(17573))) {
                neighbour = TileIds[(int)cell.x, (int)(cell.y + EmbeddedResourceLoader.bxn(17577))];
                if (neighbour >= EmbeddedResourceLoader.bxn(17581) && neighbour < ActedFlags.Length && !ActedFlags[neighbour] && Array.IndexOf<Vector2>(path, new Vector2(cell.x, cell.y + EmbeddedResourceLoader.bxn(17585))) < EmbeddedResourceLoader.bxn(17589))
                    decoration.FindChild(SecondaryResourceLoader.bxs(10745)).SetVisible(EmbeddedResourceLoader.bxn(17593) != 0);
                else
                    decoration.FindChild(SecondaryResourceLoader.bxs(10745)).SetVisible(EmbeddedResourceLoader.bxn(17597) != 0);
            }
            else decoration.FindChild(SecondaryResourceLoader.bxs(10745)).SetVisible(EmbeddedResourceLoader.bxn(17601) != 0);
            if (!(cell.y <= EmbeddedResourceLoader.bxn(17605))) {
                neighbour = TileIds[(int)cell.x, (int)(cell.y - EmbeddedResourceLoader.bxn(17609))];
                if (neighbour >= EmbeddedResourceLoader.bxn(17613) && neighbour < ActedFlags.Length && !ActedFlags[neighbour] && Array.IndexOf<Vector2>(path, new Vector2(cell.x, cell.y - EmbeddedResourceLoader.bxn(17617))) < EmbeddedResourceLoader.bxn(17621))
                    decoration.FindChild(SecondaryResourceLoader.bxs(10762)).SetVisible(EmbeddedResourceLoader.bxn(17625) != 0);
                else
                    decoration.FindChild(SecondaryResourceLoader.bxs(10762)).SetVisible(EmbeddedResourceLoader.bxn(17629) != 0);
            }
            else decoration.FindChild(SecondaryResourceLoader.bxs(10762)).SetVisible(EmbeddedResourceLoader.bxn(17633) != 0);
            // The decoration is placed at the cell's board-local point: x and y go into the
            // Vector4's last two components, and the first two are loaded constants.
            Vector2 localPoint = board.ToLocalPoint(cell);
            decoration.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(17637), EmbeddedResourceLoader.bxn(17641), localPoint.x, localPoint.y));
            decoration.SetVisible(EmbeddedResourceLoader.bxn(17645) != 0);
        }
    }
    private void SetEntitiesEnabled() {
        // Gives every decoration the same loaded visibility. FillRegion and AdvanceTurn call this
        // to reset the highlight before rebuilding it.
        for (int index = EmbeddedResourceLoader.bxn(17649); index < Decorations.Length; index += EmbeddedResourceLoader.bxn(17657)) Decorations[index].SetVisible(EmbeddedResourceLoader.bxn(17653) != 0);
    }
    private void TriggerTarget(Vector2 cell) {
        // Nothing happens once CountVisited exceeds a loaded limit.
        if (CountVisited() > EmbeddedResourceLoader.bxn(17661)) {
        } else {
            int targetIndex = OccupancyGrid[(int)cell.x, (int)cell.y];
            // While Duration is at or above the threshold, only the target whose index equals
            // Duration can be toggled.
            if (Duration >= EmbeddedResourceLoader.bxn(17665) && targetIndex != Duration) return;
            if (targetIndex >= EmbeddedResourceLoader.bxn(17669) && !targets[targetIndex].IsReady()) {
                // showTarget is read from the chosen target's current visibility before the loop
                // below hides it, because reading it afterwards would always give the hidden
                // state.
                bool showTarget = (targets[targetIndex].IsVisible2() ? 1 : 0) == EmbeddedResourceLoader.bxn(17673);
                for (int index = EmbeddedResourceLoader.bxn(17677); index < targets.Length; index += EmbeddedResourceLoader.bxn(17681)) if (targets[index].IsReady()) {
                }
                else targets[index].Hide();
                if (showTarget) targets[targetIndex].Show();
            }
        }
    }
    /// <summary>
    /// Collects the groups to act on. With no path this is just groupId; with a path it is the
    /// distinct tile ids along it, leaving out ClassCount. Each of those groups' characters then
    /// stops its running skill.
    /// </summary>
    private void ApplyRegionSelection(Vector2 cell, int groupId, Vector2[] path, bool keepView) {
        List<int> groupIds = new List<int>();
        int index;
        if (path == null) groupIds.Add(groupId); else {
            index = EmbeddedResourceLoader.bxn(17685);
            for (; index < path.Length; index += EmbeddedResourceLoader.bxn(17693)) if (TileIds[(int)path[index].x, (int)path[index].y] >= EmbeddedResourceLoader.bxn(17689)) if (!groupIds.Contains(TileIds[(int)path[index].x, (int)path[index].y]) && TileIds[(int)path[index].x, (int)path[index].y] != ClassCount) groupIds.Add(TileIds[(int)path[index].x, (int)path[index].y]);
        }
        index = EmbeddedResourceLoader.bxn(17697);
        for (; index < groupIds.Count; index += EmbeddedResourceLoader.bxn(17701)) characters[groupIds[index]].StopRunningSkill();
        string tileName = GetTileMap().__n1f18d650d205d71d934c3646(TurnLimit);
        // When keepView is set, only the skill stop above takes effect.
        if (keepView) {
        }
        else {
            BoardField.__n51b05cecae8a29507731d305();
            // Builds the list of every board cell that is not on this round's PathSetsB path and
            // passes it to the board.
            if (PathSetsB[RoundCount] != null) {
                List<Vector2> outsidePoints = new List<Vector2>();

                Vector2 boardSize = board.GetBoardSize();
                index = EmbeddedResourceLoader.bxn(17705);
                for (; index < boardSize.x; index += EmbeddedResourceLoader.bxn(17721)) {
                    for (int row = EmbeddedResourceLoader.bxn(17709); row < boardSize.y; row += EmbeddedResourceLoader.bxn(17717)) {
                        Vector2 point = new Vector2(index, row);
                        if (Array.IndexOf<Vector2>(PathSetsB[RoundCount], point) < EmbeddedResourceLoader.bxn(17713)) outsidePoints.Add(point);
                    }
                }
                board.__n51b05cecae8a29507731d305(outsidePoints);
            }
            // A missing or too-short PathSetsA entry logs an error and leaves the cursor on the
            // touched cell. Otherwise the cursor moves to the first point of that group's path.
            if (PathSetsA[groupId] == null || PathSetsA[groupId].Length < EmbeddedResourceLoader.bxn(17725)) {
                Debug.LogError(SecondaryResourceLoader.bxs(10783));
                board.MoveCursor(cell);
                return;
            }
            board.MoveCursor(PathSetsA[groupId][EmbeddedResourceLoader.bxn(17729)]);
        }
    }
    private void RefreshGroupCharacters() {
        // Needs TurnLimit and RoundCount at or above their thresholds and a stored path for the
        // round.
        if (TurnLimit < EmbeddedResourceLoader.bxn(17733) || RoundCount < EmbeddedResourceLoader.bxn(17737)) {
        }
        else {
            List<int> groupIds = new List<int>();

            Vector2[] path = PathSetsA[RoundCount];
            if (path == null) return;
            int index = EmbeddedResourceLoader.bxn(17741);
            for (; index < path.Length; index += EmbeddedResourceLoader.bxn(17749)) if (TileIds[(int)path[index].x, (int)path[index].y] >= EmbeddedResourceLoader.bxn(17745)) if (!groupIds.Contains(TileIds[(int)path[index].x, (int)path[index].y])) if (TileIds[(int)path[index].x, (int)path[index].y] != ClassCount) groupIds.Add(TileIds[(int)path[index].x, (int)path[index].y]);
            index = EmbeddedResourceLoader.bxn(17753);
            // The per-group calls sit in the for's iterator section, so for each index they run
            // after the body and before the index steps.
            for (; index < groupIds.Count; characters[groupIds[index]].SetIdleAnimation(), characters[groupIds[index]].__n6f7ede00fead96f7cefe77e6(), index += EmbeddedResourceLoader.bxn(17757)) {
                TutorialStep step = GetTileMap().__n3dae53a9e8006ebb10e79532()[groupIds[index]];
            }
        }
    }
    private void RefreshBoard() => board.ClearMarks();
    /// <summary>
    /// Counts the distinct tile ids on the path at or above the threshold, excluding ClassCount.
    /// Example: ids 2, 2, ClassCount, 4 give 2.
    /// </summary>
    private int CountDistinctRegions(Vector2[] path) {
        List<int> groupIds = new List<int>();
        int index = EmbeddedResourceLoader.bxn(17761);
        while (index < path.Length) {
            int tileId = TileIds[(int)path[index].x, (int)path[index].y];
            if (tileId >= EmbeddedResourceLoader.bxn(17765)) if (!groupIds.Contains(tileId) && tileId != ClassCount) groupIds.Add(tileId);
            index += EmbeddedResourceLoader.bxn(17769);
        }
        return groupIds.Count;
    }
}
