/*
 * Handles path drawing and the timed effects that follow. ExpandPath is called with each touched
 * cell. It extends, truncates or restarts the active path in PathSetsA[RoundCount], keeps
 * TileScores, the board paint and TurnLimit in line with it, and recomputes every character's
 * shown damage from the runs of tile ids along the path. ClearPath undoes a path,
 * PickRandomFreeTile and ApplyBoostAt place boost items, and the cost methods sum boost bonuses
 * along a path. Damage, support and trap instances wait in slot lists that OnTick advances every
 * frame, nulling each slot once it fires so its index can be reused.
 */
using Core;

public partial class DFBoardMaster : JObject {
    /// <summary>
    /// p is the touched cell. restart forces a fresh path, and ignoreend is passed to the board
    /// flash. RoundCount selects which entry of PathSetsA and PathSetsB is edited, and TurnLimit
    /// holds the tile id the path is currently tracing.
    /// </summary>
    private void ExpandPath(int colorIndex, UnityEngine.Vector2 p, bool restart, bool reject, bool ignoreend) {
        UnityEngine.Vector2[] rpath = PathSetsA[RoundCount];
        UnityEngine.Color color;
        color = new UnityEngine.Color();
        // tid keeps the starting colour index for claiming cells, even if colorIndex later
        // switches to a newly reached tile id.
        color = tileColors[colorIndex];
        int tid = colorIndex;
        bool playAnimation = EmbeddedResourceLoader.bxn(17773) != 0;
        // The bool is turned into 0 or 1 and compared with a loaded value to choose the paint
        // mode.
        bool watersurface = (IsCleared ? 1 : 0) == EmbeddedResourceLoader.bxn(17777);
        int rl;
        int length = EmbeddedResourceLoader.bxn(17781);
        if (rpath != null) length = rpath.Length;
        // Without restart, an existing path is either extended by p or cut back to p, depending on
        // whether p is already in it.
        if (rpath != null && !restart) {
            int ic = EmbeddedResourceLoader.bxn(17785);
            // ic records p's index in rpath if p is found, and otherwise keeps its initial value.
            for (rl = EmbeddedResourceLoader.bxn(17789); rl < rpath.Length; rl += EmbeddedResourceLoader.bxn(17793))
                if (p == rpath[rl]) {
                    ic = rl;
                    break;
                }

            // When PathSetsB holds a path for this round, p must lie on it, and p's position there
            // bounds how far rpath may reach. That position is counted from the far end when the
            // two paths start on different cells.
            if (PathSetsB[RoundCount] != null) {
                int go = System.Array.IndexOf<UnityEngine.Vector2>(PathSetsB[RoundCount], p);
                if (go < EmbeddedResourceLoader.bxn(17797)) return;
                if (ic >= EmbeddedResourceLoader.bxn(17801)) {
                    if (rpath[EmbeddedResourceLoader.bxn(17805)] == PathSetsB[RoundCount][EmbeddedResourceLoader.bxn(17809)]) {
                        if (go > ic + EmbeddedResourceLoader.bxn(17813)) return;
                    } else {
                        go = PathSetsB[RoundCount].Length - EmbeddedResourceLoader.bxn(17817) - go;
                        if (go > ic + EmbeddedResourceLoader.bxn(17821)) return;
                    }
                } else if (rpath[EmbeddedResourceLoader.bxn(17825)] == PathSetsB[RoundCount][EmbeddedResourceLoader.bxn(17829)]) {
                    if (go > length) return;
                } else {
                    go = PathSetsB[RoundCount].Length - EmbeddedResourceLoader.bxn(17833) - go;
                    if (go > length) return;
                }
            }

            // Extend branch: p is added only when it passes dkd and its Manhattan distance from
            // the cell lp, read at the end of rpath, equals a loaded step.
            if (ic < EmbeddedResourceLoader.bxn(17837)) {
                if (dkd(colorIndex, p, rpath)) {
                    UnityEngine.Vector2 lp = rpath[rpath.Length - EmbeddedResourceLoader.bxn(17841)];
                    if (UnityEngine.Mathf.Abs(lp.x - p.x) + UnityEngine.Mathf.Abs(lp.y - p.y) == EmbeddedResourceLoader.bxn(17845)) {
                        int tile = TileIds[(int)p.x, (int)p.y];
                        // Reaching a different tile id, one that is not ClassCount, switches
                        // TurnLimit and the colour to that id, plays its sounds and selects its
                        // region.
                        if (tile >= EmbeddedResourceLoader.bxn(17849) && tile != TurnLimit && tile != ClassCount) {
                            playAnimation = EmbeddedResourceLoader.bxn(17853) != 0;
                            TurnLimit = TileIds[(int)p.x, (int)p.y];
                            colorIndex = TurnLimit;
                            color = tileColors[TurnLimit];
                            DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(10688) + GetTileMap().__n3dae53a9e8006ebb10e79532()[TurnLimit].__n7c755af07bf07d49e6e2361b());
                            DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5937));
                            ApplyRegionSelection(p, colorIndex, null, EmbeddedResourceLoader.bxn(17857) != 0);
                            // Any other round's path that passes a tile of the new id is cleared,
                            // so no tile id is claimed by two paths.
                            for (int other = EmbeddedResourceLoader.bxn(17861); other < PathSetsA.Count; other += EmbeddedResourceLoader.bxn(17873)) {
                                if (PathSetsA[other] == null || other == RoundCount) continue;
                                for (int s = EmbeddedResourceLoader.bxn(17865); s < PathSetsA[other].Length; s += EmbeddedResourceLoader.bxn(17869)) {
                                    UnityEngine.Vector2 on = PathSetsA[other][s];
                                    if (TileIds[(int)on.x, (int)on.y] == colorIndex) {
                                        ClearPath(other);
                                        break;
                                    }
                                }
                            }

                            // The tween amount grows with the number of distinct regions already
                            // on the path.
                            AddEffect(new OffsetTween(EmbeddedResourceLoader.bxn(17877) + EmbeddedResourceLoader.ste(17881) * CountDistinctRegions(rpath), EmbeddedResourceLoader.ste(17885)));
                        }
                        else if (OccupancyGrid[(int)p.x, (int)p.y] >= EmbeddedResourceLoader.bxn(17889) && !targets[OccupancyGrid[(int)p.x, (int)p.y]].IsReady()) {
                            // An occupied cell whose target is not ready pauses that target
                            // instead of switching ids.
                            targets[OccupancyGrid[(int)p.x, (int)p.y]].Pause();
                        }
                        else if (BoostItemGrid[(int)p.x, (int)p.y] >= EmbeddedResourceLoader.bxn(17893)) {
                            AddEffect(new OffsetTween(EmbeddedResourceLoader.bxn(17897) + EmbeddedResourceLoader.ste(17901) * CountDistinctRegions(rpath), EmbeddedResourceLoader.ste(17905)));
                        }

                        // The segment is drawn from the previous end of the path before rpath
                        // grows by one and p is written at its end.
                        if (rpath.Length > EmbeddedResourceLoader.bxn(17913)) board.AddSegment(rpath[rpath.Length - EmbeddedResourceLoader.bxn(17917)], p, RoundCount);
                        System.Array.Resize<UnityEngine.Vector2>(ref rpath, rpath.Length + EmbeddedResourceLoader.bxn(17921));
                        rpath[rpath.Length - EmbeddedResourceLoader.bxn(17925)] = p;
                        // Only cells with no score and no tile id are claimed, and they are
                        // claimed with the starting id, tid.
                        if (TileScores[(int)p.x, (int)p.y] < EmbeddedResourceLoader.bxn(17929) && TileIds[(int)p.x, (int)p.y] < EmbeddedResourceLoader.bxn(17933)) TileScores[(int)p.x, (int)p.y] = tid;
                        board.PaintCellWithColor(p, color, watersurface);
                        // Earlier cells are marked cold when not cleared, and p alone is marked
                        // hot or flashed.
                        for (int step = EmbeddedResourceLoader.bxn(17937); step < rpath.Length - EmbeddedResourceLoader.bxn(17945); step += EmbeddedResourceLoader.bxn(17941)) if (!IsCleared) board.MarkCellCold(rpath[step]);
                        if (IsCleared) board.StartFlash(p, (ignoreend ? 1 : 0) == EmbeddedResourceLoader.bxn(17949));
                        else board.MarkCellHot(p);
                    }
                }
            }
            else if (ic <= rpath.Length - EmbeddedResourceLoader.bxn(17953)) {
                // Truncate branch: while paused, only cells at the tail may be revisited.
                if (IsPaused) if (ic < rpath.Length - EmbeddedResourceLoader.bxn(17957)) return;
                // end is the id owning rpath[ic], taken from the tile id or, if larger, the score.
                // Cutting back into a region other than the current TurnLimit is refused unless ic
                // is at the tail.
                int end = UnityEngine.Mathf.Max(TileIds[(int)rpath[ic].x, (int)rpath[ic].y], TileScores[(int)rpath[ic].x, (int)rpath[ic].y]);
                if (TurnLimit != end && ic < rpath.Length - EmbeddedResourceLoader.bxn(17961)) return;
                // mpath keeps the cells up to and including ic. Every later cell has its score
                // reset, its paint restored and its segment removed.
                UnityEngine.Vector2[] mpath = new UnityEngine.Vector2[ic + EmbeddedResourceLoader.bxn(17965)];
                for (rl = EmbeddedResourceLoader.bxn(17969); rl <= ic; rl += EmbeddedResourceLoader.bxn(17973)) {
                    mpath[rl] = rpath[rl];
                }

                for (rl = ic + EmbeddedResourceLoader.bxn(17977); rl < rpath.Length; rl += EmbeddedResourceLoader.bxn(18001)) {
                    TileScores[(int)rpath[rl].x, (int)rpath[rl].y] = EmbeddedResourceLoader.bxn(17981);
                    if (!IsCleared) board.MarkCellCold(rpath[rl]);
                    if (TileIds[(int)rpath[rl].x, (int)rpath[rl].y] < EmbeddedResourceLoader.bxn(17985)) board.PaintCell(rpath[rl], EmbeddedResourceLoader.bxn(17989) != 0);
                    else if (TileIds[(int)rpath[rl].x, (int)rpath[rl].y] == ClassCount) board.PaintCellWithColor(rpath[rl], HighlightColor, EmbeddedResourceLoader.bxn(17993) != 0);
                    board.RemoveSegment(rpath[rl - EmbeddedResourceLoader.bxn(17997)], rpath[rl]);
                }

                if (IsCleared) board.StartFlash(p, (ignoreend ? 1 : 0) == EmbeddedResourceLoader.bxn(18005));
                else board.MarkCellHot(p);
                rpath = mpath;
                // TurnLimit is recomputed from p: p's own tile id, or the nearest earlier real id
                // when p is a ClassCount tile, or otherwise p's score.
                int tend = EmbeddedResourceLoader.bxn(18009);
                if (TileIds[(int)p.x, (int)p.y] >= EmbeddedResourceLoader.bxn(18013) && TileIds[(int)p.x, (int)p.y] != ClassCount) {
                    tend = TileIds[(int)p.x, (int)p.y];
                }
                else if (TileIds[(int)p.x, (int)p.y] == ClassCount) {
                    for (rl = rpath.Length - EmbeddedResourceLoader.bxn(18017); rl >= EmbeddedResourceLoader.bxn(18029); rl -= EmbeddedResourceLoader.bxn(18025)) if (TileIds[(int)rpath[rl].x, (int)rpath[rl].y] >= EmbeddedResourceLoader.bxn(18021) && TileIds[(int)rpath[rl].x, (int)rpath[rl].y] != ClassCount) {
                            tend = TileIds[(int)rpath[rl].x, (int)rpath[rl].y];
                            break;
                        }
                }
                else if (TileScores[(int)p.x, (int)p.y] >= EmbeddedResourceLoader.bxn(18033)) tend = TileScores[(int)p.x, (int)p.y];

                if (tend >= EmbeddedResourceLoader.bxn(18037)) {
                    TurnLimit = tend;
                    colorIndex = tend;
                    color = tileColors[tend];
                }
            }
        }
        else {
            // Restart branch: scores of the old path are wiped and its cells repainted before a
            // fresh path containing only p is started.
            if (rpath != null) {
                if (IsPaused) return;
                for (rl = EmbeddedResourceLoader.bxn(18041); rl < rpath.Length; rl += EmbeddedResourceLoader.bxn(18057)) {
                    TileScores[(int)rpath[rl].x, (int)rpath[rl].y] = EmbeddedResourceLoader.bxn(18045);
                    if (rl > EmbeddedResourceLoader.bxn(18049)) board.PaintCell(rpath[rl], EmbeddedResourceLoader.bxn(18053) != 0);
                }
            }

            rpath = new UnityEngine.Vector2[EmbeddedResourceLoader.bxn(18061)];
            rpath[EmbeddedResourceLoader.bxn(18065)] = p;
            board.PaintCellWithColor(p, color, watersurface);
            if (IsCleared) board.StartFlash(p, (ignoreend ? 1 : 0) == EmbeddedResourceLoader.bxn(18069));
            else board.MarkCellHot(p);
            // The fresh path's group is placed at p with the current colour.
            board.PlaceGroup(p, colorIndex);
        }

        // From here on the stored path is final, and everything below is derived from it.
        PathSetsA[RoundCount] = rpath;
        // path_heightmap lists the distinct real tile ids along the path in first-seen order,
        // leaving out ClassCount. Its count becomes the chain count.
        System.Collections.Generic.List<int> path_heightmap = new System.Collections.Generic.List<int>();
        for (rl = EmbeddedResourceLoader.bxn(18077); rl < rpath.Length; rl += EmbeddedResourceLoader.bxn(18093)) {
            int hm = TileIds[(int)rpath[rl].x, (int)rpath[rl].y];
            if (hm >= EmbeddedResourceLoader.bxn(18081) && !path_heightmap.Contains(hm) && hm != ClassCount) path_heightmap.Add(hm);
        }

        // Too few ids is logged and clamped to a loaded floor before being passed to AssignGroup.
        int pabcount = path_heightmap.Count - EmbeddedResourceLoader.bxn(18097);
        if (pabcount < EmbeddedResourceLoader.bxn(18101)) {
            UnityEngine.Debug.LogError(SecondaryResourceLoader.bxs(10884));
            pabcount = EmbeddedResourceLoader.bxn(18105);
        }

        board.AssignGroup(RoundCount, pabcount, p, IsCleared);
        dungeonMaster.GetBottom().SetChainCount(path_heightmap.Count);
        // n counts the path cells on TurnLimit's tile id. Based on that count, FillRegion runs
        // from either the start or the end position of that id.
        int n = EmbeddedResourceLoader.bxn(18109);
        for (rl = rpath.Length - EmbeddedResourceLoader.bxn(18113); rl >= EmbeddedResourceLoader.bxn(18125); rl -= EmbeddedResourceLoader.bxn(18121)) if (TileIds[(int)rpath[rl].x, (int)rpath[rl].y] == TurnLimit) n += EmbeddedResourceLoader.bxn(18117);
        if (n == EmbeddedResourceLoader.bxn(18129)) {
            if (rpath[rpath.Length - EmbeddedResourceLoader.bxn(18133)] == startPositions[TurnLimit]) FillRegion(endPositions[TurnLimit], rpath);
            else FillRegion(startPositions[TurnLimit], rpath);
        }
        else if (n == EmbeddedResourceLoader.bxn(18137)) {
            if (System.Array.IndexOf<UnityEngine.Vector2>(rpath, startPositions[TurnLimit]) >= EmbeddedResourceLoader.bxn(18141)) FillRegion(startPositions[TurnLimit], rpath);
            else FillRegion(endPositions[TurnLimit], rpath);
        }

        // IsPaused is set when p's tile id already appears on the path, which limits later
        // truncation.
        IsPaused = EmbeddedResourceLoader.bxn(18145) != 0;
        int last = TileIds[(int)p.x, (int)p.y];
        if (last >= EmbeddedResourceLoader.bxn(18149)) {
            for (rl = rpath.Length - EmbeddedResourceLoader.bxn(18153); rl >= EmbeddedResourceLoader.bxn(18165); rl -= EmbeddedResourceLoader.bxn(18161)) if (TileIds[(int)rpath[rl].x, (int)rpath[rl].y] == last) {
                    IsPaused = EmbeddedResourceLoader.bxn(18157) != 0;
                    break;
                }
        }

        // Builds runs of equal ids along the path, using the score where a cell has no tile id.
        // For each finished run of a real id, msg gets that step's name, tid2 its length and nid
        // its id.
        System.Collections.Generic.List<string> msg = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<int> nid = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<int> tid2 = new System.Collections.Generic.List<int>();
        int cnt = EmbeddedResourceLoader.bxn(18169);
        int an = EmbeddedResourceLoader.bxn(18173);
        for (rl = EmbeddedResourceLoader.bxn(18181); rl < rpath.Length; rl += EmbeddedResourceLoader.bxn(18201)) {
            int hn = TileIds[(int)rpath[rl].x, (int)rpath[rl].y];
            if (hn < EmbeddedResourceLoader.bxn(18185)) hn = TileScores[(int)rpath[rl].x, (int)rpath[rl].y];
            // A run is recorded only when the id changes. The last run is flushed after the boost
            // item pass below.
            if (hn != cnt) {
                if (cnt >= EmbeddedResourceLoader.bxn(18189) && cnt != ClassCount) {
                    msg.Add(GetTileMap().__n3dae53a9e8006ebb10e79532()[cnt].__n36a9e7f1c95b82ffb99743e0());
                    tid2.Add(an);
                    nid.Add(cnt);
                }

                cnt = hn;
                an = EmbeddedResourceLoader.bxn(18193);
            }
            else an += EmbeddedResourceLoader.bxn(18197);
        }

        // Each active boost item is activated if its anchor lies on the path and deactivated
        // otherwise, so the cost methods see only items on the path.
        for (rl = EmbeddedResourceLoader.bxn(18205); rl < boostItems.Length; rl += EmbeddedResourceLoader.bxn(18213)) if (boostItems[rl].GetIsActive()) {
                UnityEngine.Vector2 tmp = boostItems[rl].GetAnchorPosition();
                if (System.Array.IndexOf<UnityEngine.Vector2>(rpath, tmp) >= EmbeddedResourceLoader.bxn(18209)) boostItems[rl].Activate();
                else boostItems[rl].Deactivate();
            }

        if (cnt >= EmbeddedResourceLoader.bxn(18217) && cnt != ClassCount) {
            msg.Add(GetTileMap().__n3dae53a9e8006ebb10e79532()[cnt].__n36a9e7f1c95b82ffb99743e0());
            tid2.Add(an);
            nid.Add(cnt);
        }

        string[] ary = msg.ToArray();
        // Each run updates its character's shown damage. say defaults to the tile map's value, but
        // is replaced by the previous run's id when that run's step string lacks a loaded marker.
        for (rl = EmbeddedResourceLoader.bxn(18221); rl < nid.Count; rl += EmbeddedResourceLoader.bxn(18241)) {
            if (playAnimation) characters[nid[rl]].PlayDamageAnimation();
            int say = GetTileMap().__n1e1c23afd51f18678fc3ecfe();
            if (rl > EmbeddedResourceLoader.bxn(18225)) {
                string fam = GetTileMap().__n3dae53a9e8006ebb10e79532()[nid[rl - EmbeddedResourceLoader.bxn(18229)]].__n68aa2e2ee5dff96e3355e6c7();
                if (fam != null) if (fam.IndexOf(SecondaryResourceLoader.bxs(10991)) < EmbeddedResourceLoader.bxn(18233)) say = nid[rl - EmbeddedResourceLoader.bxn(18237)];
            }

            GetTileMap().__n3dae53a9e8006ebb10e79532()[nid[rl]].__n9685b267886e548abf58b64a(say);
            // The label passed here is the same string key that ComputeRecoveryCost checks as a
            // boost name. The other branch uses ComputeAttackCost's key and scales the value by
            // that cost.
            if (msg[rl] == SecondaryResourceLoader.bxs(11008) || GetTileMap().__n3dae53a9e8006ebb10e79532()[nid[rl]].__n50d169ca173b4bf8b8660e31().__n67586e98fad27da0b9968bc0()) {
                int value = GetTileMap().__n356b8eaab7a7e25e347266a8(nid[rl], ary, tid2[rl]);
                characters[nid[rl]].ShowDamage(value, SecondaryResourceLoader.bxs(7964));
            }
            else {
                int value = GetTileMap().__n080b7f877def42fe90731289(nid[rl], ary, tid2[rl]);
                value = (int)(value * ComputeAttackCost(rpath));
                characters[nid[rl]].ShowDamage(value, SecondaryResourceLoader.bxs(11021));
            }
        }

        // Characters with no run on the path have their damage number cleared.
        for (rl = EmbeddedResourceLoader.bxn(18245); rl < characters.Length; rl += EmbeddedResourceLoader.bxn(18249)) {
            if (nid.Contains(rl)) continue;
            characters[rl].ResetDamageNumber();
        }
    }

    /// <summary>
    /// Undoes path i: cells without a tile id are repainted, every cell's score is reset, the board
    /// group is removed and the slot is nulled. A null or empty path does nothing.
    /// </summary>
    private void ClearPath(int i) {
        UnityEngine.Vector2[] b = PathSetsA[i];
        if (b == null || b.Length == 0) return;
        for (int j = EmbeddedResourceLoader.bxn(18253); j < b.Length; j += EmbeddedResourceLoader.bxn(18269)) {
            if (TileIds[(int)b[j].x, (int)b[j].y] < EmbeddedResourceLoader.bxn(18257)) board.PaintCell(b[j], EmbeddedResourceLoader.bxn(18261) != 0);
            TileScores[(int)b[j].x, (int)b[j].y] = EmbeddedResourceLoader.bxn(18265);
        }

        board.RemoveGroup(i);
        PathSetsA[i] = null;
    }

    /// <summary>
    /// Each call passes a new empty list, so no path state carries over between queries.
    /// </summary>
    private bool CanReachPath(UnityEngine.Vector2 pos, UnityEngine.Vector2 end, int limit) {
        System.Collections.Generic.List<UnityEngine.Vector2> path = new System.Collections.Generic.List<UnityEngine.Vector2>();
        return dkd(pos, path, end, limit, EmbeddedResourceLoader.bxn(18273) != 0);
    }

    private bool CanReachTile(UnityEngine.Vector2 pos, int limit) {
        System.Collections.Generic.List<UnityEngine.Vector2> path = new System.Collections.Generic.List<UnityEngine.Vector2>();
        return dkd(pos, path, limit, EmbeddedResourceLoader.bxn(18405) != 0);
    }

    /// <summary>
    /// Uses the first inactive boost item and records its slot index in BoostItemGrid at position.
    /// Nothing happens if every item is active or if position.x is below a loaded bound.
    /// </summary>
    public virtual void ApplyBoostAt(string item_name, int item_id, UnityEngine.Vector2 position) {
        DFBoostItem trap = null;
        int id = EmbeddedResourceLoader.bxn(18509);
        for (int i = EmbeddedResourceLoader.bxn(18513); i < boostItems.Length; i += EmbeddedResourceLoader.bxn(18517)) {
            if (boostItems[i].GetIsActive()) continue;
            trap = boostItems[i];
            id = i;
            break;
        }

        if (trap == null) return;
        if (!(position.x >= EmbeddedResourceLoader.bxn(18521))) return;
        trap.Initialize(item_name, item_id, position, board.ToLocalPoint(position));
        BoostItemGrid[(int)position.x, (int)position.y] = id;
    }

    /// <summary>
    /// The first pass looks for cells with no tile id, no block, no boost item, no score from an
    /// index that has acted, and no target that is not ready. If no cell qualifies, a second pass
    /// drops the score rule. If still nothing qualifies, a fixed loaded position is returned.
    /// </summary>
    public virtual UnityEngine.Vector2 PickRandomFreeTile() {
        System.Collections.Generic.List<UnityEngine.Vector2> places = new System.Collections.Generic.List<UnityEngine.Vector2>();
        for (int i = EmbeddedResourceLoader.bxn(18525); i < TileIds.GetLength(EmbeddedResourceLoader.bxn(18565)); i += EmbeddedResourceLoader.bxn(18561)) {
            for (int j = EmbeddedResourceLoader.bxn(18529); j < TileIds.GetLength(EmbeddedResourceLoader.bxn(18557)); j += EmbeddedResourceLoader.bxn(18553)) {
                if (TileIds[i, j] < EmbeddedResourceLoader.bxn(18533)) {
                    UnityEngine.Vector2 p = new UnityEngine.Vector2((float)i, (float)j);
                    if (BlockedGrid[i, j] < EmbeddedResourceLoader.bxn(18537) && BoostItemGrid[i, j] < EmbeddedResourceLoader.bxn(18541)) {
                        int o = TileScores[i, j];
                        if (o < EmbeddedResourceLoader.bxn(18545) || !ActedFlags[o]) {
                            int k = OccupancyGrid[i, j];
                            if (k < EmbeddedResourceLoader.bxn(18549) || targets[k].IsReady()) {
                                places.Add(p);
                            }
                        }
                    }
                }
            }
        }
        if (places.Count == 0) {
            for (int i = EmbeddedResourceLoader.bxn(18569); i < TileIds.GetLength(EmbeddedResourceLoader.bxn(18605)); i += EmbeddedResourceLoader.bxn(18601)) {
                for (int j = EmbeddedResourceLoader.bxn(18573); j < TileIds.GetLength(EmbeddedResourceLoader.bxn(18597)); j += EmbeddedResourceLoader.bxn(18593)) {
                    if (TileIds[i, j] < EmbeddedResourceLoader.bxn(18577)) {
                        UnityEngine.Vector2 p = new UnityEngine.Vector2((float)i, (float)j);
                        if (BlockedGrid[i, j] < EmbeddedResourceLoader.bxn(18581)) {
                            if (BoostItemGrid[i, j] < EmbeddedResourceLoader.bxn(18585)) {
                                int k = OccupancyGrid[i, j];
                                if (k < EmbeddedResourceLoader.bxn(18589) || targets[k].IsReady()) {
                                    places.Add(p);
                                }
                            }
                        }
                    }
                }
            }
        }
        UnityEngine.Vector2 position;
        if (places.Count == 0)
            position = new UnityEngine.Vector2((float)EmbeddedResourceLoader.bxn(18609), (float)EmbeddedResourceLoader.bxn(18613));
        else {
            // UnityEngine.Random.value can return exactly 1, and the modulo maps that case back
            // into range. For example, with 5 places, 1.0 gives 5, which becomes 0.
            int r = (int)(UnityEngine.Random.value * places.Count);
            r = r % places.Count;
            position = places[r];
        }
        return position;
    }

    /// <summary>
    /// Starts from a loaded base cost. Each active boost item on the path adds either a base amount
    /// plus a per-level amount, or the event bonus, chosen by the item's name. The bonus is added
    /// once for each matching cell.
    /// </summary>
    public virtual float ComputeAttackCost(UnityEngine.Vector2[] path) {
        float cost = EmbeddedResourceLoader.bxn(18617);
        float bonus = EmbeddedResourceLoader.bxn(18621);
        // The bonus comes from the event data table only when the origin event has a non-empty
        // value. Its entry index and level select a value from the entry's list, and only for one
        // entry kind.
        if (OriginEvent != null && !string.IsNullOrEmpty(OriginEvent.__nc1ac839fb7714c91881047d6())) {
            System.Collections.Generic.Dictionary<string, object> data = DataManager.fej().__n517d82deaf1818ee8e1dc437();
            System.Collections.Generic.Dictionary<string, object>[] entries = data[SecondaryResourceLoader.bxs(10534)] as System.Collections.Generic.Dictionary<string, object>[];
            int entry = OriginEvent.__n4453bce9f539534b4ec33ab5();
            int level = OriginEvent.__nad9ae260ecf269e84d4fa79c();
            // Out-of-range entry or level indexes leave the loaded default bonus unchanged.
            if (entry >= EmbeddedResourceLoader.bxn(18625) && entry < entries.Length) {
                string kind = entries[entry][SecondaryResourceLoader.bxs(1837)] as string;
                if (kind == SecondaryResourceLoader.bxs(10585)) {
                    float[] values = DefaultOptions.stn(entries[entry][SecondaryResourceLoader.bxs(11028)]);
                    if (level >= EmbeddedResourceLoader.bxn(18629) && level < values.Length) bonus = values[level];
                }
            }
        }

        for (int i = EmbeddedResourceLoader.bxn(18633); i < path.Length; i += EmbeddedResourceLoader.bxn(18649)) {
            int item = BoostItemGrid[(int)path[i].x, (int)path[i].y];
            if (item >= EmbeddedResourceLoader.bxn(18637) && boostItems[item].GetIsActive()) {
                if (boostItems[item].GetBoostName() == SecondaryResourceLoader.bxs(11021)) cost += EmbeddedResourceLoader.ste(18641) + boostItems[item].GetLevel() * EmbeddedResourceLoader.ste(18645);
                else if (boostItems[item].GetBoostName() == SecondaryResourceLoader.bxs(10598)) cost += bonus;
            }
        }

        return cost;
    }

    /// <summary>
    /// Same scheme as ComputeAttackCost, with a different entry kind and different boost names.
    /// </summary>
    public virtual float ComputeRecoveryCost(UnityEngine.Vector2[] path) {
        float cost = EmbeddedResourceLoader.bxn(18653);
        float bonus = EmbeddedResourceLoader.bxn(18657);
        if (OriginEvent != null && !string.IsNullOrEmpty(OriginEvent.__nc1ac839fb7714c91881047d6())) {
            System.Collections.Generic.Dictionary<string, object> data = DataManager.fej().__n517d82deaf1818ee8e1dc437();
            System.Collections.Generic.Dictionary<string, object>[] entries = data[SecondaryResourceLoader.bxs(10534)] as System.Collections.Generic.Dictionary<string, object>[];
            int entry = OriginEvent.__n4453bce9f539534b4ec33ab5();
            int level = OriginEvent.__nad9ae260ecf269e84d4fa79c();
            if (entry >= EmbeddedResourceLoader.bxn(18661) && entry < entries.Length) {
                string kind = entries[entry][SecondaryResourceLoader.bxs(1837)] as string;
                if (kind == SecondaryResourceLoader.bxs(10553)) {
                    float[] values = DefaultOptions.stn(entries[entry][SecondaryResourceLoader.bxs(11028)]);
                    if (level >= EmbeddedResourceLoader.bxn(18665) && level < values.Length) bonus = values[level];
                }
            }
        }

        for (int i = EmbeddedResourceLoader.bxn(18669); i < path.Length; i += EmbeddedResourceLoader.bxn(18685)) {
            int item = BoostItemGrid[(int)path[i].x, (int)path[i].y];
            if (item >= EmbeddedResourceLoader.bxn(18673) && boostItems[item].GetIsActive()) {
                if (boostItems[item].GetBoostName() == SecondaryResourceLoader.bxs(7964)) cost += EmbeddedResourceLoader.ste(18677) + boostItems[item].GetLevel() * EmbeddedResourceLoader.ste(18681);
                else if (boostItems[item].GetBoostName() == SecondaryResourceLoader.bxs(10568)) cost += bonus;
            }
        }

        return cost;
    }

    /// <summary>
    /// The first null slot is reused before the list grows, so slot indexes stay stable while
    /// OnTick nulls finished entries. The support and trap lists below use the same scheme.
    /// </summary>
    public virtual void AddDamageInstance(string item_name, int[] path_ary, System.Collections.Generic.Dictionary<string, int> dic_param, bool critical, float predelayT, int target_index, float postdelayT) {
        if (DamageInstances == null) DamageInstances = new System.Collections.Generic.List<DFBoardMaster.DFDamageInstance>();
        DFBoardMaster.DFDamageInstance obj = new DFBoardMaster.DFDamageInstance(item_name, path_ary, dic_param, critical, target_index, postdelayT, EmbeddedResourceLoader.bxn(18689) != 0, predelayT);
        for (int i = EmbeddedResourceLoader.bxn(18697); i < DamageInstances.Count; i += EmbeddedResourceLoader.bxn(18701)) if (DamageInstances[i] == null) {
                DamageInstances[i] = obj;
                return;
            }

        DamageInstances.Add(obj);
    }

    public virtual void AddSupportInstance(string item_name, float predelayT, int target_index, float postdelayT) {
        if (SupportInstances == null) SupportInstances = new System.Collections.Generic.List<DFBoardMaster.DFSupportInstance>();
        DFBoardMaster.DFSupportInstance obj = new DFBoardMaster.DFSupportInstance(item_name, predelayT, target_index, postdelayT);
        for (int i = EmbeddedResourceLoader.bxn(18709); i < SupportInstances.Count; i += EmbeddedResourceLoader.bxn(18713)) if (SupportInstances[i] == null) {
                SupportInstances[i] = obj;
                return;
            }

        SupportInstances.Add(obj);
    }

    public virtual void AddTrapInstance(int target_index, int trap_index, float postdelayT) {
        if (TrapInstances == null) TrapInstances = new System.Collections.Generic.List<DFBoardMaster.DFTrapInstance>();
        DFBoardMaster.DFTrapInstance obj = new DFBoardMaster.DFTrapInstance(trap_index, target_index, postdelayT);
        for (int i = EmbeddedResourceLoader.bxn(18721); i < TrapInstances.Count; i += EmbeddedResourceLoader.bxn(18725)) if (TrapInstances[i] == null) {
                TrapInstances[i] = obj;
                return;
            }

        TrapInstances.Add(obj);
    }

    /// <summary>
    /// Duplicates of tickup_party_index are removed and it is appended last. A null ref_indexes
    /// still creates PathGroups but adds nothing.
    /// </summary>
    public virtual void AddLinkGroup(System.Collections.Generic.List<int> ref_indexes, int tickup_party_index) {
        if (PathGroups == null) PathGroups = new System.Collections.Generic.List<System.Collections.Generic.List<int>>();
        if (ref_indexes == null) return;
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
        for (int i = EmbeddedResourceLoader.bxn(18729); i < ref_indexes.Count; i += EmbeddedResourceLoader.bxn(18733)) if (ref_indexes[i] != tickup_party_index) list.Add(ref_indexes[i]);
        list.Add(tickup_party_index);
        PathGroups.Add(list);
    }

    /// <summary>
    /// Returns and removes the first group in which target_index sits at the position checked
    /// against the list's end, where AddLinkGroup places tickup_party_index. Returns null if no
    /// group matches.
    /// </summary>
    public virtual System.Collections.Generic.List<int> TakeLinkGroup(int target_index) {
        System.Collections.Generic.List<int> result;
        if (PathGroups == null) result = null;
        else {
            System.Collections.Generic.List<int> list = null;
            int i = EmbeddedResourceLoader.bxn(18737);
            while (i < PathGroups.Count) {
                int j = PathGroups[i].IndexOf(target_index);
                if (j == PathGroups[i].Count - EmbeddedResourceLoader.bxn(18741)) {
                    list = PathGroups[i];
                    break;
                }

                i += EmbeddedResourceLoader.bxn(18745);
            }

            if (list != null) {
                PathGroups.Remove(list);
                result = list;
            } else result = null;
        }

        return result;
    }

    /// <summary>
    /// Each non-null instance is advanced by elapsedTime. When HasTimeLeft returns true, its effect
    /// is applied and the slot is nulled for reuse.
    /// </summary>
    public override void OnTick(float elapsedTime) {
        if (DamageInstances != null) {
            for (int i = EmbeddedResourceLoader.bxn(18753); i < DamageInstances.Count; i += EmbeddedResourceLoader.bxn(18765)) {
                if (DamageInstances[i] == null) continue;
                DamageInstances[i].Tick(elapsedTime);
                // The damage is applied to the instance's target, and the freeze value is passed
                // on only when it exceeds a loaded threshold.
                if (DamageInstances[i].HasTimeLeft()) {
                    targets[DamageInstances[i].target_index].Apply(DamageInstances[i].damages, DamageInstances[i].critical, DamageInstances[i].type, DamageInstances[i].elemental, EmbeddedResourceLoader.bxn(18757) != 0, SecondaryResourceLoader.bxs(8761));
                    if (!(DamageInstances[i].freeze_prob <= EmbeddedResourceLoader.bxn(18761))) targets[DamageInstances[i].target_index].SetVolume(DamageInstances[i].freeze_prob);
                    DamageInstances[i] = null;
                }

            }

        }

        if (SupportInstances != null) {
            for (int i = EmbeddedResourceLoader.bxn(18769); i < SupportInstances.Count; i += EmbeddedResourceLoader.bxn(18773)) {
                if (SupportInstances[i] == null) continue;
                SupportInstances[i].Tick(elapsedTime);
                // Support instances have no effect here beyond being released.
                if (SupportInstances[i].HasTimeLeft()) SupportInstances[i] = null;
            }

        }

        if (TrapInstances != null) {
            for (int i = EmbeddedResourceLoader.bxn(18777); i < TrapInstances.Count; i += EmbeddedResourceLoader.bxn(18797)) {
                if (TrapInstances[i] == null) continue;
                TrapInstances[i].Tick(elapsedTime);
                // The label depends on the trap item's name. The amount is the item's level
                // divided by a loaded constant, times the tile map value for the target party,
                // truncated to an int. The item is then reset.
                if (TrapInstances[i].HasTimeLeft()) {
                    DFBoostItem b = BoostItems[TrapInstances[i].trap_index];
                    string by = null;
                    if (b.GetBoostName() == SecondaryResourceLoader.bxs(11041)) by = SecondaryResourceLoader.bxs(11058);
                    else if (b.GetBoostName() == SecondaryResourceLoader.bxs(11067)) by = SecondaryResourceLoader.bxs(11080);
                    float @as = b.GetLevel() / EmbeddedResourceLoader.ste(18781) * GetTileMap().__ne422890f83df8359158dde7b(TrapInstances[i].target_party_index);
                    __n9efced3a20ffc46303cf4c82((int)@as, EmbeddedResourceLoader.bxn(18785), TrapInstances[i].target_party_index, by, EmbeddedResourceLoader.bxn(18789) != 0, EmbeddedResourceLoader.bxn(18793) != 0);
                    b.ResetState();
                    TrapInstances[i] = null;
                }
            }
        }
    }

    private System.Collections.IEnumerator EnumerateCharacters() {
        return new DFBoardMaster.CharacterEnumerator(this).GetEnumerator();
    }

    private System.Collections.IEnumerator EnumerateSteps(bool emitout) {
        return new DFBoardMaster.FadeRoutine2(emitout, this).GetEnumerator();
    }
}
