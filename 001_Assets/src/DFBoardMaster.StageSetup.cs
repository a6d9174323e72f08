/*
 * Prepares the board for three kinds of stage source: a StepRecord (OriginParty), a SessionRecord
 * (FloorLayout) or a TutorialTrack (OriginEvent). Each setup clears the other two fields, so
 * whichever one is non-null tells later code, such as __neb55bbe158f7e0930600c8bc, which mode is
 * active. Every setup rebuilds targets from Monsters, initialises BoardState, then the board and
 * BoardField, and fills the FirstMarkers and SecondMarkers pools that monsters later draw from.
 * The placement methods clear OccupancyGrid, let EmptyRecord.fem lay out the units that are not
 * ready, then write each unit's index into the grid and snap or tween its sprite. Other members
 * deal damage, drop boost items, play audio, and hand out enumerators from the helper routine
 * classes.
 */
using Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class DFBoardMaster : JObject
{

    public virtual void __n4ba2dda5de045ea17115565f(StepRecord a)
    {
        string name = a.__n68aa2e2ee5dff96e3355e6c7();
        // targets gets a fresh array filled with the same Monsters elements, so the setup can
        // later swap in another set without changing Monsters.
        targets = new DFTarget[Monsters.Length];
        for (var i = EmbeddedResourceLoader.bxn(18801); i < targets.Length; i += EmbeddedResourceLoader.bxn(18805))
            targets[i] = Monsters[i];
        FloorLayout = null;
        OriginParty = a;
        OriginEvent = null;
        ActiveCharacters = null;
        // BoardState must be initialised first, because its result (num) sizes both the board and
        // BoardField below.
        BoardState.__nc555eab45d08845ae9f10d45(a.__ndc0e9c3658a1a3ed1ec94274(), PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n4a64a107f0cb32536e5bce6c());
        var num = BoardState.__n9652595f37edd08c51dfa265();
        board.__ne3e334b9572c1ffaa6f92aee(num, a.__nbd4fc42a21f1f860a1030e6e(), dungeonMaster.GetBottom().GetSlots());
        BoardField.Display(a.__nbd4fc42a21f1f860a1030e6e(), num);
        // The label is shown only when the record's mode string equals this loaded string. The
        // SessionRecord setup always passes that same string and always sets the label.
        if (a.__nbd4fc42a21f1f860a1030e6e() == SecondaryResourceLoader.bxs(7090))
            BoardField.SetLabel(a.__n57919815ac602d27936064c4(), a.__ncf9727309c457cc9ea76b82f(), EmbeddedResourceLoader.bxn(18809) != 0, (float)EmbeddedResourceLoader.bxn(18813));
        // Both marker pools are rebuilt. The record gives how many markers of each kind to create
        // under cachedTransform, each set to a loaded active state.
        FirstMarkers = new List<GameObject>();
        SecondMarkers = new List<GameObject>();
        var num2 = a.__nf0d945d170deefb36bf8b325();
        var num3 = a.__n7bbf3d30ce40a6175e078d7e();
        for (var j = EmbeddedResourceLoader.bxn(18817); j < num2; j += EmbeddedResourceLoader.bxn(18825))
        {
            FirstMarkers.Add(SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(11089), cachedTransform));
            FirstMarkers[j].SetActive(EmbeddedResourceLoader.bxn(18821) != 0);
        }
        for (var k = EmbeddedResourceLoader.bxn(18829); k < num3; k += EmbeddedResourceLoader.bxn(18837))
        {
            SecondMarkers.Add(SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(11116), cachedTransform));
            SecondMarkers[k].SetActive(EmbeddedResourceLoader.bxn(18833) != 0);
        }
        __n10d76ebde09e23d3c615f5d7();
        LastEventName = a.__n4d7b3ef7300acf70c892d832();
    }

    /// <summary>
    /// Each routine accessor like this one returns a fresh enumerator from a helper object that
    /// holds this board, so every call runs independently of earlier ones.
    /// </summary>
    public virtual IEnumerator __n552efab66e4520373fa17a64()
    {
        return new TimerWaitRoutine(this).GetEnumerator();
    }

    public virtual IEnumerator __nd176c9e6bcd8a4c5e26a776b()
    {
        return new HighlightRoutine(this).GetEnumerator();
    }

    public virtual IEnumerator __n929f712bdbcee4ef549745c0(float a, float b, string d)
    {
        return new SpawnRoutine2(a, b, d, this).GetEnumerator();
    }

    public virtual IEnumerator __n0a5cd39da4c3e8308e7cdd9b()
    {
        return new ResetRoutine(this).GetEnumerator();
    }

    /// <summary>
    /// Session mode: the board and BoardField use the fixed loaded mode string, marker counts come
    /// from loaded constants rather than the record, and the monsters are set up and placed at the
    /// end.
    /// </summary>
    public virtual void __nae3da26252ff31478ab64ae9(SessionRecord a)
    {
        FloorLayout = a;
        OriginParty = null;
        OriginEvent = null;
        ActiveCharacters = null;
        targets = new DFTarget[Monsters.Length];
        for (var i = EmbeddedResourceLoader.bxn(18841); i < targets.Length; i += EmbeddedResourceLoader.bxn(18845))
            targets[i] = Monsters[i];
        BoardState.__nc555eab45d08845ae9f10d45(a.__nffe679bb831c95b67dc17819(), PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n4a64a107f0cb32536e5bce6c());
        var vector = BoardState.__n9652595f37edd08c51dfa265();
        board.__ne3e334b9572c1ffaa6f92aee(vector, SecondaryResourceLoader.bxs(7090), dungeonMaster.GetBottom().GetSlots());
        BoardField.Display(SecondaryResourceLoader.bxs(7090), vector);
        BoardField.SetLabel(a.__ndbc1b4c900ffe48d575b5da5(), (float)EmbeddedResourceLoader.bxn(18849), EmbeddedResourceLoader.bxn(18853) != 0, (float)EmbeddedResourceLoader.bxn(18857));
        // Only the monster at a loaded index gets ShowEffect.
        Monsters[EmbeddedResourceLoader.bxn(18861)].ShowEffect();
        var num  = EmbeddedResourceLoader.bxn(18865);
        var num2 = EmbeddedResourceLoader.bxn(18869);
        FirstMarkers = new List<GameObject>();
        SecondMarkers = new List<GameObject>();
        for (var j = EmbeddedResourceLoader.bxn(18873); j < num; j += EmbeddedResourceLoader.bxn(18881))
        {
            FirstMarkers.Add(SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(11089), cachedTransform));
            FirstMarkers[j].SetActive(EmbeddedResourceLoader.bxn(18877) != 0);
        }
        for (var k = EmbeddedResourceLoader.bxn(18885); k < num2; k += EmbeddedResourceLoader.bxn(18893))
        {
            SecondMarkers.Add(SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(11116), cachedTransform));
            SecondMarkers[k].SetActive(EmbeddedResourceLoader.bxn(18889) != 0);
        }
        __n10d76ebde09e23d3c615f5d7();
        BoardField.UpdateBoardHighlight();
        // Sets up the monsters for this session. This relies on FloorLayout having been assigned
        // above, since __neb55bbe158f7e0930600c8bc picks its monster list from OriginParty or
        // FloorLayout.
        __neb55bbe158f7e0930600c8bc(EmbeddedResourceLoader.bxn(18897) != 0);
        for (var l = EmbeddedResourceLoader.bxn(18901); l < targets.Length; l += EmbeddedResourceLoader.bxn(18909))
            if (!targets[l].IsReady())
                targets[l].SetVisible(EmbeddedResourceLoader.bxn(18905) != 0);
        // After the visibility pass, the target at a loaded index is moved to a fixed loaded
        // position.
        targets[EmbeddedResourceLoader.bxn(18913)].SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(18917), (float)EmbeddedResourceLoader.bxn(18921), (float)EmbeddedResourceLoader.bxn(18925), (float)EmbeddedResourceLoader.bxn(18929)));
    }

    public virtual IEnumerator __n08169d5ef6f0c5d1b63cceca()
    {
        return new MoveAllRoutine(this).GetEnumerator();
    }

    private void StartRoutine()
    {
        StartCoroutine_Auto(RunTurnRoutine());
    }

    private IEnumerator RunTurnRoutine()
    {
        return new PauseRoutine(this).GetEnumerator();
    }

    /// <summary>
    /// Resets IsEnemyTurn and IsFinished to loaded flags. The character enumeration starts only
    /// when IsReadyToMove allows it.
    /// </summary>
    private void InitializeBoard()
    {
        IsEnemyTurn = (EmbeddedResourceLoader.bxn(18933) != 0);
        IsFinished = (EmbeddedResourceLoader.bxn(18937) != 0);
        if (IsReadyToMove())
            StartCoroutine_Auto(EnumerateCharacters());
    }

    /// <summary>
    /// Tutorial mode: OriginParty and FloorLayout are null here, so __neb55bbe158f7e0930600c8bc
    /// would log an error if it were called in this mode.
    /// </summary>
    public virtual void __nb3aeb77def2454027eb0d277(TutorialTrack a)
    {
        FloorLayout = null;
        OriginParty = null;
        OriginEvent = a;
        HasPendingAction = (EmbeddedResourceLoader.bxn(18941) != 0);
        targets = new DFTarget[Monsters.Length];
        for (var i = EmbeddedResourceLoader.bxn(18945); i < targets.Length; i += EmbeddedResourceLoader.bxn(18949))
            targets[i] = Monsters[i];
        // The level used is the larger of the player's value and the track's. Only five loaded
        // levels map to an id; any other level leaves id null when it is passed to BoardState.
        var num = UnityEngine.Mathf.Max(PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n4a64a107f0cb32536e5bce6c(), a.__n4a64a107f0cb32536e5bce6c());
        string id = null;
        if (num == EmbeddedResourceLoader.bxn(18953))
            id = SecondaryResourceLoader.bxs(11141);
        else if (num == EmbeddedResourceLoader.bxn(18957))
            id = SecondaryResourceLoader.bxs(11148);
        else if (num == EmbeddedResourceLoader.bxn(18961))
            id = SecondaryResourceLoader.bxs(11155);
        else if (num == EmbeddedResourceLoader.bxn(18965))
            id = SecondaryResourceLoader.bxs(11162);
        else if (num == EmbeddedResourceLoader.bxn(18969))
            id = SecondaryResourceLoader.bxs(11169);
        BoardState.__nc555eab45d08845ae9f10d45(id, num);
        var num2 = BoardState.__n9652595f37edd08c51dfa265();
        // A track with no mode string falls back to a loaded default before the board and
        // BoardField are set up.
        var str = a.__n17564af7f02d007fde572f14();
        if (str == null)
            str = SecondaryResourceLoader.bxs(6495);
        board.__ne3e334b9572c1ffaa6f92aee(num2, str, dungeonMaster.GetBottom().GetSlots());
        BoardField.Display(str, num2);
        __n10d76ebde09e23d3c615f5d7();
        // SpawnedRoot is created only once, on the first setup whose track flag asks for it, under
        // CharacterRoot's transform.
        if (SpawnedRoot == null)
            if (a.__ne1f45a611e007e297bc0ed3e())
            {
                SpawnedRoot = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(9829), CharacterRoot.cachedTransform);
                SpawnedRoot.SetActive(EmbeddedResourceLoader.bxn(18973) != 0);
            }
        if (a != null && !string.IsNullOrEmpty(a.__nc1ac839fb7714c91881047d6()))
        {
            var dictionary = DataManager.fej().__n517d82deaf1818ee8e1dc437();
            var array = dictionary[SecondaryResourceLoader.bxs(10534)] as Dictionary<string, object>[];
            int num3 = a.__n4453bce9f539534b4ec33ab5();
            // The track's index into the data array is range-checked before use. Only an entry
            // whose field equals a loaded string loads the extra sprite set and initialises
            // MapEffects.
            if (num3 >= EmbeddedResourceLoader.bxn(18977) && num3 < array.Length)
            {
                string text = array[num3][SecondaryResourceLoader.bxs(1837)] as string;
                if (text == SecondaryResourceLoader.bxs(11176))
                {
                    SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(11199));
                    MapEffects.Initialize();
                }
            }
        }
        BoardField.UpdateBoardHighlight();
        var array2 = a.__n3dae53a9e8006ebb10e79532();
        ActiveCharacters = new DFBoardCharacter[array2.Length];
        // One ally is prepared for each track entry, indexed directly, so AllyCharacters must be
        // at least as long as the track's array. Each ally's skill sources are bound to the track
        // and its own index.
        for (var i = EmbeddedResourceLoader.bxn(18981); i < array2.Length; i += EmbeddedResourceLoader.bxn(18997))
        {
            AllyCharacters[i].LoadCharacterSprite(array2[i].__n36a9e7f1c95b82ffb99743e0(), (EmbeddedResourceLoader.bxn(18985) != 0), (EmbeddedResourceLoader.bxn(18989) != 0));
            AllyCharacters[i].CreateMarker();
            AllyCharacters[i].SetAlpha((float)EmbeddedResourceLoader.bxn(18993));
            ActiveCharacters[i] = AllyCharacters[i];
            AllyCharacters[i].AttachBoardMaster(this);
            AllyCharacters[i].SetRunningSkillSource(a, i);
            AllyCharacters[i].SetSkillSource(a, i);
        }
        // From here on targets refers to the allies, so target-based code such as PlaceCharacters
        // acts on them rather than on Monsters.
        targets = ActiveCharacters;
        for (var j = EmbeddedResourceLoader.bxn(19001); j < characters.Length; j += EmbeddedResourceLoader.bxn(19005))
            characters[j].SetSkillCallback(new CompilerGenerated.VoidCallback(RefreshDungeon));
        for (var k = EmbeddedResourceLoader.bxn(19009); k < ActiveCharacters.Length; k += EmbeddedResourceLoader.bxn(19061))
        {
            // The horizontal slot comes from integer division of k by a loaded divisor plus a
            // loaded float offset. Entries whose index divides evenly by a loaded modulus are
            // scaled, and a further offset is added depending on the remainder of the party size.
            var b = k / EmbeddedResourceLoader.bxn(19013);
            float num4 = b + EmbeddedResourceLoader.ste(19017);
            if (k % EmbeddedResourceLoader.bxn(19021) == 0)
                num4 *= EmbeddedResourceLoader.bxn(19025);
            if (ActiveCharacters.Length % EmbeddedResourceLoader.bxn(19029) == EmbeddedResourceLoader.bxn(19033))
                num4 += EmbeddedResourceLoader.ste(19037);
            ActiveCharacters[k].ClearEffects();
            ActiveCharacters[k].SetVisible(EmbeddedResourceLoader.bxn(19041) != 0);
            // Only the third component depends on k. It is num4 times a loaded scale, and the rest
            // are loaded constants.
            var v = new Vector4((float)EmbeddedResourceLoader.bxn(19045), (float)EmbeddedResourceLoader.bxn(19049), num4 * EmbeddedResourceLoader.bxn(19053), (float)EmbeddedResourceLoader.bxn(19057));
            ActiveCharacters[k].SetPosition(v);
            ActiveCharacters[k].SetIdleAnimation();
        }
        // Both the player's progress and the track receive a loaded value once setup is done.
        PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__nb66a097e998ed718a95d7da0(EmbeddedResourceLoader.bxn(19065));
        OriginEvent.__nb66a097e998ed718a95d7da0(EmbeddedResourceLoader.bxn(19069));
    }

    public virtual IEnumerator __nfd0ed955d4d10d2c1e892376()
    {
        return new ShakeRoutine(this).GetEnumerator();
    }

    /// <summary>
    /// The character's board cell comes from its state. Its index is written into OccupancyGrid at
    /// that cell, with coordinates truncated to int.
    /// </summary>
    private void PlaceCharacter(int a, float b)
    {
        var dfboard_position = ActiveCharacters[a].GetState();
        var num = dfboard_position.__nc555eab45d08845ae9f10d45();
        OccupancyGrid[(int)num.x, (int)num.y] = a;
        var num2 = board.ToLocalPoint(num);
        // A positive-enough speed clears existing effects and then moves the sprite over time at
        // speed b; otherwise it snaps. The snap goes through targets, and the move through
        // ActiveCharacters, which are the same objects after the tutorial setup.
        if (b > EmbeddedResourceLoader.bxn(19073))
        {
            ActiveCharacters[a].ClearEffects();
            ActiveCharacters[a].MoveToPointWithSpeed(new UnityEngine.Vector4((float)EmbeddedResourceLoader.bxn(19077), (float)EmbeddedResourceLoader.bxn(19081), num2.x, num2.y), b);
        }
        else
            targets[a].SetPosition(new UnityEngine.Vector4((float)EmbeddedResourceLoader.bxn(19085), (float)EmbeddedResourceLoader.bxn(19089), num2.x, num2.y));
    }

    private void PlaceCharacters(UnityEngine.Vector2 a, float b, bool d, UnityEngine.Vector2[] g, UnityEngine.Vector2[] i)
    {
        // The whole occupancy grid is cleared first, so cells left by units that no longer take
        // part do not stay marked.
        ClearTiles(OccupancyGrid);
        var list = new List<StepBase>();
        for (int j = EmbeddedResourceLoader.bxn(19093); j < targets.Length; j += EmbeddedResourceLoader.bxn(19097))
        {
            // Ready targets are skipped in both loops, so only the units handed to EmptyRecord.fem
            // are placed. Each placement reads that unit's own state rather than its position in
            // the list.
            if (targets[j].IsReady()) continue;
            list.Add(targets[j].GetState());
        }
        EmptyRecord.fem(list.ToArray(), a, d, g, i);
        for (int k = EmbeddedResourceLoader.bxn(19101); k < targets.Length; k += EmbeddedResourceLoader.bxn(19105))
        {
            if (targets[k].IsReady()) continue;
            PlaceCharacter(k, b);
        }
    }

    private IEnumerator RunCharacterRoutine()
    {
        return new CheckRoutine(this).GetEnumerator();
    }

    private IEnumerator RunMonsterRoutine()
    {
        return new AnimateRoutine(this).GetEnumerator();
    }

    /// <summary>
    /// Returns the Monsters array reference itself, so changes a caller makes to its elements act
    /// on the board's own monsters.
    /// </summary>
    public virtual DFMonster[] __nec8931dc826cc87938782e84()
    {
        return Monsters;
    }

    /// <summary>
    /// Adds the maximum health of every monster whose IsReady is true to a loaded starting value.
    /// </summary>
    public virtual int __nab07045648700f5cd9c8e094()
    {
        int num = EmbeddedResourceLoader.bxn(19109);
        for (var i = EmbeddedResourceLoader.bxn(19113); i < Monsters.Length; i += EmbeddedResourceLoader.bxn(19117))
            if (Monsters[i].IsReady())
                num += Monsters[i].GetMaxHealth();
        return num;
    }

    private void PlaceMonster(int a, float b)
    {
        var num = Monsters[a].GetMonsterData();
        var num2 = num.__n8f11b05da785e43e713d0377();
        var num3 = num.__nc555eab45d08845ae9f10d45();
        var num4 = new Vector2((float)EmbeddedResourceLoader.bxn(19121), (float)EmbeddedResourceLoader.bxn(19125));
        // Every cell of the monster's footprint (size num2, origin num3) is marked with its index.
        // The cell coordinates are summed into num4 to find the sprite's position.
        for (var i = EmbeddedResourceLoader.bxn(19129); i < num2.x; i += EmbeddedResourceLoader.bxn(19141))
        {
            for (var j = EmbeddedResourceLoader.bxn(19133); j < num2.y; j += EmbeddedResourceLoader.bxn(19137))
            {
                num4.x += num3.x + i;
                num4.y += num3.y + j;
                OccupancyGrid[(int)(num3.x + i), (int)(num3.y + j)] = a;
            }
        }
        // Dividing by the footprint area averages the summed cells. Example: a 2×2 footprint at
        // (3,4) adds 14 and 18 to the starting vector, and both totals are then divided by 4.
        num4 /= num2.x * num2.y;
        var vector = board.ToLocalPoint(num4);
        // Above the speed threshold the monster shakes toward its new spot after clearing effects;
        // otherwise it is set there at once.
        if (b > EmbeddedResourceLoader.bxn(19145))
        {
            Monsters[a].ClearEffects();
            Monsters[a].AddEffect(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(19149), (float)EmbeddedResourceLoader.bxn(19153), vector.x, vector.y), b));
        }
        else
            Monsters[a].SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(19157), (float)EmbeddedResourceLoader.bxn(19161), vector.x, vector.y));
    }

    private void PlaceMonsters(Vector2 a, float b, bool d, Vector2[] g, Vector2[] i)
    {
        ClearTiles(OccupancyGrid);
        var list = new List<StepTrigger>();
        for (var j = EmbeddedResourceLoader.bxn(19165); j < Monsters.Length; j += EmbeddedResourceLoader.bxn(19169))
        {
            if (Monsters[j].IsReady()) continue;
            list.Add(Monsters[j].GetMonsterData());
        }
        EmptyRecord.fem(list.ToArray(), a, d, g, i);
        for (var k = EmbeddedResourceLoader.bxn(19173); k < Monsters.Length; k += EmbeddedResourceLoader.bxn(19177))
        {
            if (!Monsters[k].IsReady())
                PlaceMonster(k, b);
        }
    }

    public virtual void __neb55bbe158f7e0930600c8bc(bool a)
    {
        // The one-argument form forwards with a loaded value for the placement flag.
        __neb55bbe158f7e0930600c8bc(a, EmbeddedResourceLoader.bxn(19181) != 0);
    }

    public virtual void __neb55bbe158f7e0930600c8bc(bool a, bool b)
    {
        StepTrigger[] array;
        // OriginParty takes priority over FloorLayout. Tutorial mode has neither, so it logs and
        // returns before any monster is touched.
        if (OriginParty != null)
        {
            array = OriginParty.__n1fe99f1f78a1d73ef3e7a6f9();
        }
        else if (FloorLayout != null)
        {
            array = FloorLayout.__n4d7b3ef7300acf70c892d832();
        }
        else
        {
            Debug.LogError(SecondaryResourceLoader.bxs(11232));
            return;
        }
        int num  = EmbeddedResourceLoader.bxn(19185);
        int num2 = EmbeddedResourceLoader.bxn(19189);
        for (int i = EmbeddedResourceLoader.bxn(19193); i < Monsters.Length; i += EmbeddedResourceLoader.bxn(19221))
        {
            // Monster slots beyond the list's length are released, so a shorter stage leaves no
            // leftover monsters.
            if (i >= array.Length)
            {
                Monsters[i].Release();
            }
            else
            {
                Monsters[i].Setup(array[i], a);
                GameObject i_obj = null;
                GameObject j_obj = null;
                // Markers are handed out in monster order. Each monster whose data values exceed
                // the thresholds takes the next unused marker from the matching pool, and once a
                // pool runs out later monsters get null.
                if (array[i].__n50d169ca173b4bf8b8660e31().__nab897fbdedfa502b2d839b6a() > EmbeddedResourceLoader.bxn(19197) && FirstMarkers != null && num < FirstMarkers.Count)
                {
                    i_obj = FirstMarkers[num];
                    num += EmbeddedResourceLoader.bxn(19201);
                }
                if (array[i].__n50d169ca173b4bf8b8660e31().__n4a64a107f0cb32536e5bce6c() > EmbeddedResourceLoader.bxn(19205) && SecondMarkers != null && num2 < SecondMarkers.Count)
                {
                    j_obj = SecondMarkers[num2];
                    num2 += EmbeddedResourceLoader.bxn(19209);
                }
                Monsters[i].SetEffectObjects(i_obj, j_obj);
                // In session mode every monster is suspended and only the first gets a loaded
                // enabled state. A party whose flag is set gives all monsters a loaded enabled
                // state.
                if (!ReferenceEquals(FloorLayout, null))
                {
                    Monsters[i].Suspend();
                    if (i == 0)
                        Monsters[i].SetEnabled(EmbeddedResourceLoader.bxn(19213) != 0);
                }
                if (!ReferenceEquals(OriginParty, null) && OriginParty.__n4bf5122f344554c53bde2ebb())
                    Monsters[i].SetEnabled(EmbeddedResourceLoader.bxn(19217) != 0);
            }
        }
        int z = EmbeddedResourceLoader.bxn(19225);
        // Counts the tile map steps whose flag check is false. BoardState turns that count into
        // the board size and into the arrays passed to the monster layout.
        for (int k = EmbeddedResourceLoader.bxn(19229); k < GetTileMap().__n3dae53a9e8006ebb10e79532().Length; k += EmbeddedResourceLoader.bxn(19237))
        {
            if (GetTileMap().__n02f4d0509942c6181f37f081(k))
                continue;
            z += EmbeddedResourceLoader.bxn(19233);
        }
        var ipv  = BoardState.__n8f11b05da785e43e713d0377(z);
        board.ResizeBoard(ipv);
        // Monsters are laid out only when b is set. The board is resized in either case.
        if (b)
            PlaceMonsters(ipv, (float)EmbeddedResourceLoader.bxn(19241), EmbeddedResourceLoader.bxn(19245) != 0, BoardState.__n4bf5122f344554c53bde2ebb(z), BoardState.__nffe679bb831c95b67dc17819(z));
    }

    /// <summary>
    /// Drops a boost item near monster b. It uses the first inactive item slot and returns when
    /// every slot is active.
    /// </summary>
    public virtual void __n08846d377defe26a6188e03e(string a, int b, int d, int g)
    {
        EffectContext context = new EffectContext();
        context.EffectIndex = g;
        DFBoostItem dfboostItem = null;
        var num = EmbeddedResourceLoader.bxn(19249);
        for (var i = EmbeddedResourceLoader.bxn(19253); i < BoostItems.Length; i += EmbeddedResourceLoader.bxn(19257))
        {
            if (BoostItems[i].GetIsActive())
                continue;
            dfboostItem = BoostItems[i];
            num = i;
            break;
        }
        if (dfboostItem == null)
            return;
        var list  = new List<UnityEngine.Vector2>();
        var list2 = new List<UnityEngine.Vector2>();
        for (var j = EmbeddedResourceLoader.bxn(19261); j < TileIds.GetLength(EmbeddedResourceLoader.bxn(19341)); j += EmbeddedResourceLoader.bxn(19337))
        {
            for (var k = EmbeddedResourceLoader.bxn(19265); k < TileIds.GetLength(EmbeddedResourceLoader.bxn(19333)); k += EmbeddedResourceLoader.bxn(19329))
            {
                // A cell is a candidate only when its TileIds, TileScores, BoostItemGrid and
                // BlockedGrid values are all below their thresholds, and it is either free or
                // occupied by a monster that is ready.
                if (TileIds[j, k] >= EmbeddedResourceLoader.bxn(19269))
                    continue;
                var num2 = new Vector2((float)j, (float)k);
                if (!(TileScores[j, k] < EmbeddedResourceLoader.bxn(19273)) || !(BoostItemGrid[j, k] < EmbeddedResourceLoader.bxn(19277)) || !(BlockedGrid[j, k] < EmbeddedResourceLoader.bxn(19281)))
                    continue;
                var num3 = OccupancyGrid[j, k];
                if (num3 >= EmbeddedResourceLoader.bxn(19285) && !Monsters[num3].IsReady())
                    continue;
                list.Add(num2);
                for (var l = EmbeddedResourceLoader.bxn(19289); l <= EmbeddedResourceLoader.bxn(19325); l += EmbeddedResourceLoader.bxn(19321))
                {
                    for (var m = EmbeddedResourceLoader.bxn(19293); m <= EmbeddedResourceLoader.bxn(19317); m += EmbeddedResourceLoader.bxn(19313))
                    {
                        if (j + l < EmbeddedResourceLoader.bxn(19297) || j + l >= TileIds.GetLength(EmbeddedResourceLoader.bxn(19301)))
                            continue;
                        if (k + m < EmbeddedResourceLoader.bxn(19305) || k + m >= TileIds.GetLength(EmbeddedResourceLoader.bxn(19309)))
                            continue;
                        if (OccupancyGrid[j + l, k + m] == b)
                            list2.Add(num2);
                    }
                }
            }
        }
        // With no candidate cell the boost is not placed and no popup appears.
        if (list.Count == 0)
            return;
        // The popup is drawn only when the effect index fits EffectObjects. It sits at monster b's
        // position plus a loaded offset, shows a loaded prefix followed by a, and fades and scales
        // in.
        if (context.EffectIndex < EffectObjects.Length)
        {
            EffectObjects[context.EffectIndex].SetPosition(Monsters[b].GetPosition() + new Vector4((float)EmbeddedResourceLoader.bxn(19345), (float)EmbeddedResourceLoader.bxn(19349), (float)EmbeddedResourceLoader.bxn(19353), (float)EmbeddedResourceLoader.bxn(19357)));
            EffectObjects[context.EffectIndex].SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(19361), (float)EmbeddedResourceLoader.bxn(19365), (float)EmbeddedResourceLoader.bxn(19369), (float)EmbeddedResourceLoader.bxn(19373)));
            EffectTexts[context.EffectIndex].SetStringCode(SecondaryResourceLoader.bxs(11331) + a);
            EffectObjects[context.EffectIndex].ClearEffects();
            EffectObjects[context.EffectIndex].SetAlpha((float)EmbeddedResourceLoader.bxn(19377));
            EffectObjects[context.EffectIndex].SetVisible(EmbeddedResourceLoader.bxn(19381) != 0);
            EffectObjects[context.EffectIndex].AddEffect(new ScaleTween(EmbeddedResourceLoader.bxn(19385), EmbeddedResourceLoader.bxn(19389), EmbeddedResourceLoader.ste(19393)));
        }
        // The monster flashes unless the board is in session mode with b at or below the
        // threshold.
        if (ReferenceEquals(FloorLayout, null) || b > EmbeddedResourceLoader.bxn(19397))
            StartCoroutine_Auto(Monsters[b].FlashRoutine());
        // After a loaded delay, BoardTurnAction runs with the same EffectContext, so the callback
        // sees the effect index set above.
        if (context.EffectIndex < EffectObjects.Length)
            StartCoroutine_Auto(CreateTimedCallbackRoutine(EmbeddedResourceLoader.ste(19401), new CompilerGenerated.VoidCallback(new BoardTurnAction(context, this).Execute)));
        // Unity's Random.value can return exactly 1. The modulo then wraps that case back into
        // range; for example, with 5 cells, 1.0 × 5 gives 5, and 5 % 5 is 0.
        var num4 = (int)(UnityEngine.Random.value * list.Count);
        num4 %= list.Count;
        dfboostItem.Initialize(a, d, list[num4], board.ToLocalPoint(list[num4]));
        // The chosen cell's BlockedGrid entry is set to the boost item's slot index.
        BlockedGrid[(int)list[num4].x, (int)list[num4].y] = num;
    }

    public virtual IEnumerator __n445e0909b6677030f4ba1cdb(bool a)
    {
        return new FinishRoutine(this).GetEnumerator();
    }

    public virtual IEnumerator __n89878109b6afc3b0948dea24()
    {
        return new SetupBoardGenerator(this).GetEnumerator();
    }

    private IEnumerator RunDelayRoutine(int a)
    {
        return new BoardStepGenerator(a, this).GetEnumerator();
    }

    /// <summary>
    /// Deals damage a from character d in b hits. More hits than the threshold drop the key g.
    /// </summary>
    public virtual float __n9efced3a20ffc46303cf4c82(int a, int b, int d, string g, bool i, bool r)
    {
        int num = NextTickId();
        if (b > EmbeddedResourceLoader.bxn(19409))
            g = null;
        int[] array = null;
        Dictionary<string, int> dictionary = null;
        // A key listed in GameConfig.OutKeys puts the whole amount into a dictionary under that
        // key. Otherwise a is split into b integer shares of a / b each, and one loaded position
        // gets a minus the other shares so the remainder is absorbed.
        if (Array.IndexOf(GameConfig.OutKeys, g) >= EmbeddedResourceLoader.bxn(19413))
        {
            dictionary    = new Dictionary<string, int>();
            dictionary[g] = a;
        }
        else
        {
            array = new int[b];
            int num2  = a / b;
            for (var j = EmbeddedResourceLoader.bxn(19417); j < array.Length; j += EmbeddedResourceLoader.bxn(19429))
            {
                if (j == array.Length - EmbeddedResourceLoader.bxn(19421))
                    array[j] = a - num2 * (array.Length - EmbeddedResourceLoader.bxn(19425));
                else
                    array[j] = num2;
            }
        }
        // The tile map turns the split into a value that the dungeon master records. GameConfig
        // then transforms both the array and the dictionary for character d before the attack
        // starts.
        int num3 = GetTileMap().__nbe09b0ecdafb69ffca8464eb(array, dictionary, EmbeddedResourceLoader.bxn(19433) != 0, d, i, r);
        dungeonMaster.RecordUnclassifiedValue(num3);
        array = GameConfig.rkb().__n4453bce9f539534b4ec33ab5(array, EmbeddedResourceLoader.bxn(19437) != 0, GetTileMap().__nb78167cb0250ed250cfae441(d));
        dictionary = GameConfig.rkb().__nad9ae260ecf269e84d4fa79c(dictionary,
            EmbeddedResourceLoader.bxn(19441) != 0,
            GetTileMap().__n3dae53a9e8006ebb10e79532()[d].__nbeead77994cf573341ec17b5(),
            GetTileMap().__nb78167cb0250ed250cfae441(d));
        dungeonMaster.AnimateBottom();
        // The slide runs as a coroutine alongside the attack instead of blocking it.
        UnityEngine.Coroutine coroutine = StartCoroutine_Auto(dungeonMaster.RunSlideRoutine(GetTileMap().__n92de4f26e58b78f2326b1093()));
        characters[d].StartAttack(array, EmbeddedResourceLoader.bxn(19445) != 0, (string)null, dictionary, GetTileMap().__n02f4d0509942c6181f37f081(d));
        // The return value is a loaded delay. When the tile map flags step d, that character's
        // ActedFlags entry is set and a different loaded delay is returned.
        var num4 = EmbeddedResourceLoader.ste(19449);
        if (GetTileMap().__n02f4d0509942c6181f37f081(d))
        {
            ActedFlags[d] = (EmbeddedResourceLoader.bxn(19453) != 0);
            num4 = EmbeddedResourceLoader.ste(19457);
        }
        return num4;
    }

    public virtual IEnumerator __nd81524a9a9ca609f9a40b4e5()
    {
        return new ClearBoardGenerator(this).GetEnumerator();
    }

    public virtual IEnumerator __nbe6554d953b60391e44550af()
    {
        return new ShuffleBoardGenerator(this).GetEnumerator();
    }

    private IEnumerator RunEndRoutine()
    {
        return new RevealBoardGenerator(this).GetEnumerator();
    }

    public virtual bool __nfd43c46a32827174ded67c66()
    {
        // Compares whether OriginEvent is unset with a loaded flag, so this reports tutorial mode
        // or its opposite depending on that value.
        return (ReferenceEquals(OriginEvent, null) ? 1 : 0) == EmbeddedResourceLoader.bxn(19461);
    }

    public virtual bool __n39d286a801db89a2f9790778()
    {
        return (HasPendingAction ? 1 : 0) == EmbeddedResourceLoader.bxn(19465);
    }

    internal bool ClearFinishedFlag()
    {
        // Assigns Finished from a loaded value and returns what was assigned.
        int n = EmbeddedResourceLoader.bxn(19469);
        return Finished = n != 0;
    }

    /// <summary>
    /// Each of these audio helpers passes loaded clip names and timings to the DFAudioPlayer
    /// singleton.
    /// </summary>
    internal void PlayStartSound()
    {
        DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5867));
        DFAudioPlayer.GetInstance().PlayLayer(SecondaryResourceLoader.bxs(5962), EmbeddedResourceLoader.ste(19473));
    }

    internal void PlayAttackSound()
    {
        DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6396), (float)EmbeddedResourceLoader.bxn(19477), (float)EmbeddedResourceLoader.bxn(19481), (EmbeddedResourceLoader.bxn(19485) != 0));
    }

    internal void PlayHitSound()
    {
        // Fades out the audio layer over a loaded duration.
        DFAudioPlayer.GetInstance().FadeOutLayer(EmbeddedResourceLoader.ste(19489));
    }

    /// <summary>
    /// RefreshDungeon is the skill callback handed to every character during tutorial setup, so any
    /// skill use animates the dungeon's bottom area.
    /// </summary>
    internal void RefreshDungeon()
    {
        dungeonMaster.AnimateBottom();
    }

    internal void PlayVictorySound()
    {
        DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(6297));
    }

    internal void PlayCastSound()
    {
        DFAudioPlayer.GetInstance().QueueMusic(SecondaryResourceLoader.bxs(6453), EmbeddedResourceLoader.ste(19493), (float)EmbeddedResourceLoader.bxn(19497), EmbeddedResourceLoader.bxn(19501) != 0, EmbeddedResourceLoader.ste(19505));
    }

    internal void PlayHealSound()
    {
        DFAudioPlayer.GetInstance().__nbeead77994cf573341ec17b5(SecondaryResourceLoader.bxs(6468), EmbeddedResourceLoader.bxn(19509), EmbeddedResourceLoader.ste(19513), EmbeddedResourceLoader.bxn(19517) != 0);
    }

    /// <summary>
    /// A pending damage hit with its per-hit amounts, keyed extras, target and remaining time. Tick
    /// subtracts elapsed time from time_left.
    /// </summary>
    [Serializable]
    private sealed class DFDamageInstance
    {

        public DFDamageInstance(string type, int[] damages, Dictionary<string, int> elemental, bool critical, int target_index, float time_left, bool is_virtual, float freeze_prob)
        {
            this.type        = type;
            this.damages     = damages;
            this.elemental   = elemental;
            this.critical    = critical;
            this.target_index = target_index;
            this.is_virtual  = is_virtual;
            this.time_left   = time_left;
            this.freeze_prob = freeze_prob;
        }

        public void Tick(float value)
        {
            time_left -= value;
        }

        /// <summary>
        /// Compares whether time_left is above a loaded threshold with a loaded flag.
        /// </summary>
        public bool HasTimeLeft()
        {
            return (time_left > EmbeddedResourceLoader.bxn(19577) ? 1 : 0) == EmbeddedResourceLoader.bxn(19581);
        }

        public string type;

        public int[] damages;

        public bool critical;

        public Dictionary<string, int> elemental;

        public bool is_virtual;

        public int target_index;

        public float time_left;

        public float freeze_prob;
    }

    /// <summary>
    /// A timed support effect on one party slot. It counts down in the same way as the damage
    /// instance.
    /// </summary>
    [Serializable]
    private sealed class DFSupportInstance
    {

        public DFSupportInstance(string type, float amount, int target_party_index, float time_left)
        {
            this.type              = type;
            this.amount            = amount;
            this.target_party_index = target_party_index;
            this.time_left         = time_left;
        }

        public void Tick(float value)
        {
            time_left -= value;
        }

        public bool HasTimeLeft()
        {
            return (time_left > EmbeddedResourceLoader.bxn(19585) ? 1 : 0) == EmbeddedResourceLoader.bxn(19589);
        }

        public string type;

        public float amount;

        public int target_party_index;

        public float time_left;
    }

    /// <summary>
    /// A timed trap on one party slot, identified by trap_index, using the same countdown.
    /// </summary>
    [Serializable]
    private sealed class DFTrapInstance
    {

        public DFTrapInstance(int trap_index, int target_party_index, float time_left)
        {
            this.trap_index        = trap_index;
            this.target_party_index = target_party_index;
            this.time_left         = time_left;
        }

        public void Tick(float value)
        {
            time_left -= value;
        }

        public bool HasTimeLeft()
        {
            return (time_left > EmbeddedResourceLoader.bxn(19593) ? 1 : 0) == EmbeddedResourceLoader.bxn(19597);
        }

        public int trap_index;

        public int target_party_index;

        public float time_left;
    }

    /// <summary>
    /// EffectContext is a class, so the BoardTurnAction built in the boost drop holds a reference
    /// to the same object and reads its EffectIndex.
    /// </summary>
    [Serializable]
    internal sealed class EffectContext
    {

        public EffectContext()
        {
        }

        internal int EffectIndex;
    }

    [Serializable]
    internal sealed partial class BoardTurnAction
    {

        /// <summary>
        /// Binds an effect context to the board so a delayed callback can act on both.
        /// </summary>
        public BoardTurnAction(EffectContext context, DFBoardMaster board)
        {
            Context = context;
            Board   = board;
        }

        internal EffectContext Context;

        internal DFBoardMaster Board;
    }
}
