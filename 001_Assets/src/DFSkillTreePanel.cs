/*
 * Shows a hero's skill trees as a scrolling canvas of nodes joined by lines, with a detail panel
 * for the selected skill and a second panel listing follow-up entries for one of its goods.
 * ShowTree reads the hero's tree data from DataManager and lays out each area with
 * GenerateSkillTree and PushNode. The result is a flat list of DFSkillTreeNode plus one line
 * record per node, handed to the canvas pool with UpdateNode as the per-index callback. A node
 * button calls SelectNode, which fills the detail panel through UpdateDetailSkill; its learn
 * button leads through nested closures to a confirm popup, a network request and a reply handler
 * that rebuilds the tree. The shared state is selected_skill_id, selected_skill_key, skill_nodes,
 * hero and mgr_working, and lobby_master has to be set before any path that pushes or pops
 * callbacks.
 */
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 168
#pragma warning disable 219

using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;

using Boo.Lang.Runtime;

using UnityScript.Lang;

using Core;

[Serializable]
public partial class DFSkillTreePanel : JObject {
    /// <summary>
    /// Horizontal spacing unit. PushNode starts a branch's sideways step from this value and scales
    /// it once per earlier split.
    /// </summary>
    [System.NonSerialized]
    private static float SKILL_NODE_HEIGHT = EmbeddedResourceLoader.bxn(191401);
    /// <summary>
    /// Vertical distance between depths. Node y positions, area heights, link lengths and the
    /// banner position are all multiples of this value.
    /// </summary>
    [System.NonSerialized]
    private static float SKILL_NODE_TERM = EmbeddedResourceLoader.bxn(191405);
    /// <summary>
    /// Top margin of the tree, recomputed in ShowTree from panel_y and added to every node's y
    /// position.
    /// </summary>
    private float skilltree_height;
    /// <summary>
    /// Saved so that ReloadTree and the learn reply can call ShowTree again with the same layout.
    /// </summary>
    private float panel_y;
    private DFLobbyMaster lobby_master;
    private DFCanvasPool canvas_pool;
    /// <summary>
    /// The hero whose trees are shown. ShowTree sets it, and the hero is queried for claimed
    /// skills, for the value compared with converted prices and for portrait data.
    /// </summary>
    private TutorialStep hero;
    private JObject body;
    private DFPartyHPMeter hp_meter;
    private DFHeroPortrait hero_portrait;
    private JDynamicText gold_text;
    /// <summary>
    /// One marker per area above a loaded threshold, indexed by area minus a loaded offset.
    /// GenerateSkillTree places each marker at the y of its area's depth-0 node.
    /// </summary>
    private JObject[] stat_nodes;
    private JObject bonus_banner;
    private DFButton2 bonus_button;
    private JObject skill_dimmed;
    private JUIScrollableArea skill_detail_area;
    private JDynamicText skill_name_text;
    private JObject skill_detail_content;
    private JObject[] skill_detail_nodes;
    private DFButton2 skill_sp_button;
    private JDynamicText skill_sp_text;
    /// <summary>
    /// Rest position captured in OnInitialize. Every placement and effect on the detail panel in
    /// this class uses this value or an offset from it, so repeated opening does not drift.
    /// </summary>
    private Vector4 original_skill_detail_pos;
    private JObject level_max_skill_area;
    private JUIScrollableArea level_max_skill_area_content;
    private DFRewardItem level_max_reward_item;
    private JDynamicText level_max_skill_name_text;
    private JObject[] level_max_detail_nodes;
    /// <summary>
    /// Rest position of the level-max panel. Its slide-in, snap-back and repeating effects are all
    /// computed from this value.
    /// </summary>
    private Vector4 original_level_max_area_pos;
    /// <summary>
    /// Skill id of the node selected last. RestoreSelectedNode and ReturnToSelectedNode search
    /// skill_nodes for it to redraw the detail panel.
    /// </summary>
    private int selected_skill_id;
    /// <summary>
    /// Goods key shown in the level-max panel. ShowLevelMaxSkill sets it, and RefreshDetail and
    /// ReloadTree reuse it.
    /// </summary>
    private string selected_skill_key;
    private JObject check_popup;
    /// <summary>
    /// Copy of ShowTree's bonus_honor_elapsed flag. While it is set, UpdateDetailSkill and
    /// TryRequestReward show the same special message, and node press state and link colours
    /// change.
    /// </summary>
    private bool mgr_working;
    /// <summary>
    /// Set by ShowTree and SetActive, and required by IsReadyForSkill.
    /// </summary>
    private bool open_working;
    /// <summary>
    /// Flat list of the nodes of every area, in layout order. Its indices match the line lists
    /// passed to the canvas pool, which UpdateNode relies on when it indexes this list.
    /// </summary>
    private System.Collections.Generic.List<DFSkillTreePanel.DFSkillTreeNode> skill_nodes;
    /// <summary>
    /// Gives skilltree_height a starting value; ShowTree replaces it before any layout.
    /// </summary>
    public DFSkillTreePanel() {
        skilltree_height = EmbeddedResourceLoader.bxn(191397);
    }
    /// <summary>
    /// Caches every child widget by path and wires the help and bonus buttons. Detail-panel lookups
    /// go through skill_dimmed and level-max lookups go through level_max_skill_area, so both roots
    /// have to be found first.
    /// </summary>
    public override void OnInitialize() {
        canvas_pool = (DFCanvasPool)this.FindChild(SecondaryResourceLoader.bxs(221416));
        hero_portrait = (DFHeroPortrait)this.FindByPath(SecondaryResourceLoader.bxs(221437));
        hp_meter = (DFPartyHPMeter)this.FindByPath(SecondaryResourceLoader.bxs(221538));
        gold_text = (JDynamicText)this.FindByPath(SecondaryResourceLoader.bxs(221637));
        body = this.FindByPath(SecondaryResourceLoader.bxs(221730));
        DFButton2 statup = (DFButton2)this.FindByPath(SecondaryResourceLoader.bxs(221813));
        statup.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(ShowTreeHelp));
        stat_nodes = new JObject[EmbeddedResourceLoader.bxn(189901)];
        {
            // Each stat node is found by a shared path prefix followed by its index.
            for (int i = EmbeddedResourceLoader.bxn(189905); (i < stat_nodes.Length); i += EmbeddedResourceLoader.bxn(189909)) {
                stat_nodes[i] = this.FindByPath((SecondaryResourceLoader.bxs(221920) + i));
            }
        }
        bonus_banner = this.FindByPath(SecondaryResourceLoader.bxs(222011));
        bonus_button = (DFButton2)(bonus_banner.FindChild(SecondaryResourceLoader.bxs(222078)));
        // The bonus banner's button only shows a message through ShowResetConfirm.
        bonus_button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(ShowResetConfirm));
        // check_popup is a direct child. Its z is moved by ShowTree, SelectNode and the two zoom
        // closures.
        check_popup = this.FindChild(SecondaryResourceLoader.bxs(6502));
        skill_dimmed = this.FindByPath(SecondaryResourceLoader.bxs(222101));
        skill_detail_area = (JUIScrollableArea)(skill_dimmed.FindByPath(SecondaryResourceLoader.bxs(222128)));
        skill_name_text = (JDynamicText)(skill_dimmed.FindByPath(SecondaryResourceLoader.bxs(222161)));
        skill_detail_content = skill_dimmed.FindByPath(SecondaryResourceLoader.bxs(222226));
        // The five detail rows are listed one by one. UpdateDetailSkill fills them in order, one
        // per goods key of the selected skill.
        JObject[] detail_nodes = new JObject[EmbeddedResourceLoader.bxn(189913)];
        detail_nodes[EmbeddedResourceLoader.bxn(189917)] = skill_dimmed.FindByPath(SecondaryResourceLoader.bxs(222295));
        detail_nodes[EmbeddedResourceLoader.bxn(189921)] = skill_dimmed.FindByPath(SecondaryResourceLoader.bxs(222358));
        detail_nodes[EmbeddedResourceLoader.bxn(189925)] = skill_dimmed.FindByPath(SecondaryResourceLoader.bxs(222421));
        detail_nodes[EmbeddedResourceLoader.bxn(189929)] = skill_dimmed.FindByPath(SecondaryResourceLoader.bxs(222484));
        detail_nodes[EmbeddedResourceLoader.bxn(189933)] = skill_dimmed.FindByPath(SecondaryResourceLoader.bxs(222547));
        skill_detail_nodes = detail_nodes;
        skill_sp_button = (DFButton2)(skill_dimmed.FindByPath(SecondaryResourceLoader.bxs(222610)));
        skill_sp_text = (JDynamicText)(skill_dimmed.FindByPath(SecondaryResourceLoader.bxs(222635)));
        // Rest positions of both panels are taken here, before any effect moves them.
        original_skill_detail_pos = skill_dimmed.GetPosition();
        level_max_skill_area = this.FindByPath(SecondaryResourceLoader.bxs(222702));
        // The level-max panel reuses the detail scroll area's child path, looked up under its own
        // root.
        level_max_skill_area_content = (JUIScrollableArea)(level_max_skill_area.FindByPath(SecondaryResourceLoader.bxs(222128)));
        level_max_reward_item = (DFRewardItem)(level_max_skill_area.FindByPath(SecondaryResourceLoader.bxs(222731)));
        level_max_skill_name_text = (JDynamicText)(level_max_skill_area.FindByPath(SecondaryResourceLoader.bxs(222161)));
        // Follow-up rows are found by path prefix plus index, like the stat nodes.
        level_max_detail_nodes = new JObject[EmbeddedResourceLoader.bxn(189937)];
        {
            for (int i = EmbeddedResourceLoader.bxn(189941); (i < level_max_detail_nodes.Length); i += EmbeddedResourceLoader.bxn(189945)) {
                level_max_detail_nodes[i] = level_max_skill_area.FindByPath((SecondaryResourceLoader.bxs(187527) + i));
            }
        }
        original_level_max_area_pos = level_max_skill_area.GetPosition();
    }
    /// <summary>
    /// Has to be called before any path that uses lobby_master. SelectNode, ShowLevelMaxSkill,
    /// ReloadTree and the learn reply all dereference it.
    /// </summary>
    public virtual void SetLobbyMaster(DFLobbyMaster lobby_master) {
        this.lobby_master = lobby_master;
    }
    /// <summary>
    /// Only toggles open_working, which IsReadyForSkill reads.
    /// </summary>
    public virtual void SetActive(bool value) {
        this.open_working = value;
    }
    /// <summary>
    /// Chains the checks so each runs only if the previous one passed: the panel is open, a goods
    /// key is selected, the hero null test matches a loaded value, and the selected id compares
    /// with a loaded bound. ShowTree clears selected_skill_key, so this returns false until
    /// ShowLevelMaxSkill sets a key.
    /// </summary>
    public virtual bool IsReadyForSkill() {
        bool ready = this.open_working;
        if (ready) {
            ready = (this.selected_skill_key != null);
        }
        if (ready) {
            ready = ((hero == null) ? 1 : 0) == EmbeddedResourceLoader.bxn(189949);
        }
        if (ready) {
            ready = ((this.selected_skill_id < EmbeddedResourceLoader.bxn(189953)) ? 1 : 0) == EmbeddedResourceLoader.bxn(189957);
        }
        return ready;
    }
    /// <summary>
    /// Rebuilds the whole tree for hero. It resets the selection, positions the body for panel_y,
    /// updates the portrait and meter, lays out every area, rebinds the canvas pool, and resets
    /// sub-panel visibility and popup depth. Callers that need to keep the selection, such as
    /// ReloadTree, have to save it first, because this method clears selected_skill_id and
    /// selected_skill_key.
    /// </summary>
    public virtual void ShowTree(TutorialStep hero, bool bonus_honor_elapsed, bool change_origin_pos, float panel_y) {
        open_working = EmbeddedResourceLoader.bxn(189961) != 0;
        mgr_working = bonus_honor_elapsed;
        this.panel_y = panel_y;
        // panel_y enters the layout with opposite signs: it is added to the tree's top margin and
        // subtracted from the body's position.
        skilltree_height = (EmbeddedResourceLoader.bxn(189965) + panel_y);
        body.SetPosition(new Vector4(EmbeddedResourceLoader.ste(189969), (float)EmbeddedResourceLoader.bxn(189973), (float)EmbeddedResourceLoader.bxn(189977), (EmbeddedResourceLoader.bxn(189981) - panel_y)));
        this.hero = hero;
        selected_skill_id = EmbeddedResourceLoader.bxn(189985);
        selected_skill_key = null;
        hero_portrait.SetPortrait(this.hero);
        ((JMeter)hp_meter).__n843c31b0edd6b40adaecd13c((float)EmbeddedResourceLoader.bxn(189989));
        // The meter is animated to the hero's value only when that value reaches a loaded minimum.
        // Otherwise it stays at the value set on the line above.
        if ((this.hero.__n36137e914a7dc19b93434096() >= EmbeddedResourceLoader.bxn(189993))) {
            ((JMeter)hp_meter).AnimateTo((float)this.hero.__n36137e914a7dc19b93434096(), (float)EmbeddedResourceLoader.bxn(189997));
        }
        // GenerateSkillTree fills these four lists in step: one node plus one position, one
        // texture rect and one scale per node.
        System.Collections.Generic.List<DFSkillTreePanel.DFSkillTreeNode> nodes = new System.Collections.Generic.List<DFSkillTreePanel.DFSkillTreeNode>();
        System.Collections.Generic.List<Vector4> line_posrots = new System.Collections.Generic.List<Vector4>();
        System.Collections.Generic.List<Vector4> line_texrects = new System.Collections.Generic.List<Vector4>();
        System.Collections.Generic.List<Vector2> line_scales = new System.Collections.Generic.List<Vector2>();
        // All of the hero's tree areas come from one DataManager lookup keyed by a value read from
        // the hero.
        ItemGroup skilltrees = DataManager.fej().__n5809addc9f6926fc5c4e20cf(this.hero.__n517d82deaf1818ee8e1dc437());
        {
            // Every stat node's visibility is reset first, so markers for areas the new hero lacks
            // do not remain from an earlier ShowTree.
            for (int i = EmbeddedResourceLoader.bxn(190001); (i < stat_nodes.Length); i += EmbeddedResourceLoader.bxn(190009)) {
                stat_nodes[i].SetVisible(EmbeddedResourceLoader.bxn(190005) != 0);
            }
        }
        // Running y offset for the next area. Each area starts where the previous area's deepest
        // row ended.
        int skill_y_offset = EmbeddedResourceLoader.bxn(190013);
        {
            for (int area = EmbeddedResourceLoader.bxn(190017); (area < skilltrees.__nc555eab45d08845ae9f10d45()); area += EmbeddedResourceLoader.bxn(190037)) {
                GenerateSkillTree(skilltrees, area, (float)skill_y_offset, nodes, line_posrots, line_texrects, line_scales);
                // Deepest node of the area just generated. It is found by scanning all nodes so
                // far and keeping only those with this area number.
                int max_depth = EmbeddedResourceLoader.bxn(190021);
                {
                    for (int i = EmbeddedResourceLoader.bxn(190025); (i < nodes.Count); i += EmbeddedResourceLoader.bxn(190029)) {
                        if ((nodes[i].area == area)) {
                            if ((nodes[i].depth > max_depth)) {
                                max_depth = nodes[i].depth;
                            }
                        }
                    }
                }
                // Each area advances the offset by its maximum depth plus a loaded spacing, times
                // SKILL_NODE_TERM. For an area whose deepest node has depth 3, the step is (3 +
                // spacing) × SKILL_NODE_TERM. The int cast drops any fraction.
                skill_y_offset = (int)(skill_y_offset + ((max_depth + EmbeddedResourceLoader.bxn(190033)) * SKILL_NODE_TERM));
            }
        }
        // The bonus banner sits one SKILL_NODE_TERM below the end of the last area, adjusted by a
        // loaded amount.
        bonus_banner.SetPosition(new Vector4(EmbeddedResourceLoader.ste(190041), (float)EmbeddedResourceLoader.bxn(190045), (float)EmbeddedResourceLoader.bxn(190049), ((-skill_y_offset) - SKILL_NODE_TERM + EmbeddedResourceLoader.bxn(190053))));
        // skill_nodes is assigned before UpdateNode is handed to the pool, so any index the
        // callback receives reads the new list.
        this.skill_nodes = nodes;
        canvas_pool.__neacf92248fb326c695e12781(line_posrots, line_texrects, line_scales, new CompilerGenerated.ItemCallback(UpdateNode));
        // The scroll position is reset only when change_origin_pos is set; otherwise the current
        // scroll is kept.
        if (change_origin_pos) {
            canvas_pool.SetScrollPosition((float)EmbeddedResourceLoader.bxn(190057));
        }
        // After layout the panel is shown, and both sub-panels get their visibility from loaded
        // flags, regardless of their earlier state.
        this.SetVisible(EmbeddedResourceLoader.bxn(190061) != 0);
        skill_dimmed.SetVisible(EmbeddedResourceLoader.bxn(190065) != 0);
        level_max_skill_area.SetVisible(EmbeddedResourceLoader.bxn(190069) != 0);
        // The check popup's z is reset on every rebuild. SelectNode and the zoom closures move it
        // to other loaded depths.
        float popup_z = EmbeddedResourceLoader.ste(190073);
        UnityEngine.Vector3 popup_pos = check_popup.cachedTransform.localPosition;
        popup_pos.z = popup_z;
        check_popup.cachedTransform.localPosition = popup_pos;
        // Pairs with OnBeginScroll in SelectNode. ShowTree and the two zoom closures are the calls
        // that end that state.
        canvas_pool.OnEndScroll();
        ScreenTracker.GetInstance().__nffe679bb831c95b67dc17819(SecondaryResourceLoader.bxs(222798));
    }
    /// <summary>
    /// Rebuilds the tree with the stored hero, flag and panel_y while keeping both selections. It
    /// then restores the level-max panel for the stored key and queues two callback pairs on
    /// lobby_master.
    /// </summary>
    public virtual void ReloadTree() {
        // ShowTree clears both selections, so they are saved here and written back right after it
        // returns.
        int last_selected_skill_id = selected_skill_id;
        string last_selected_skill_key = selected_skill_key;
        this.ShowTree(hero, mgr_working, EmbeddedResourceLoader.bxn(190077) != 0, panel_y);
        selected_skill_id = last_selected_skill_id;
        selected_skill_key = last_selected_skill_key;
        // These two locals only feed the closure's constructor. ApplyZoomPosition overwrites both
        // fields before reading them.
        float popup_z = default(float);
        UnityEngine.Vector3 popup_pos = default(UnityEngine.Vector3);
        // When invoked, this pair hides the detail panel, resets the popup depth and ends the
        // scroll state. Its assets-loaded half, ReleaseSpriteData, has an empty body.
        lobby_master.PushCallback(new CompilerGenerated.VoidCallback(new ZoomRestoreClosure(popup_pos, this, popup_z).ApplyZoomPosition), new CompilerGenerated.AssetsLoadedCallable(ReleaseSpriteData));
        // The level-max panel is snapped back to its rest position, without the slide that
        // ShowLevelMaxSkill uses.
        level_max_skill_area.ClearEffects();
        level_max_skill_area.SetPosition(original_level_max_area_pos);
        level_max_skill_area.SetVisible(EmbeddedResourceLoader.bxn(190081) != 0);
        this.UpdateLevelMaxSkill(selected_skill_key);
        // The second pair redraws the detail panel for selected_skill_id. Its assets-loaded half,
        // ApplySpriteData, has an empty body.
        lobby_master.PushCallback(new CompilerGenerated.VoidCallback(RestoreSelectedNode), new CompilerGenerated.AssetsLoadedCallable(ApplySpriteData));
    }
    /// <summary>
    /// Redraws only the level-max panel for selected_skill_key; the tree itself is not rebuilt.
    /// </summary>
    public virtual void RefreshDetail() {
        this.UpdateLevelMaxSkill(selected_skill_key);
    }
    /// <summary>
    /// Lays out one area. It creates the root node, lets PushNode add the rest depth-first, then
    /// appends one line position, texture rect and scale for each node added in this call. Entries
    /// before org_len belong to earlier areas and are left alone.
    /// </summary>
    private void GenerateSkillTree(ItemGroup skilltrees, int area, float skill_y_offset, System.Collections.Generic.List<DFSkillTreePanel.DFSkillTreeNode> out_skill_nodes, System.Collections.Generic.List<Vector4> out_line_posrots, System.Collections.Generic.List<Vector4> out_line_texrects, System.Collections.Generic.List<Vector2> out_line_scales) {
        // The area's array holds every tree entry. The root is built from the entry at a loaded
        // index, and PushNode starts from that same entry.
        System.Collections.Generic.Dictionary<string, object>[] trees = skilltrees.__n9652595f37edd08c51dfa265(area);
        int org_len = out_skill_nodes.Count;
        DFSkillTreePanel.DFSkillTreeNode root_node = new DFSkillTreePanel.DFSkillTreeNode(EmbeddedResourceLoader.bxn(190085), EmbeddedResourceLoader.bxn(190089), EmbeddedResourceLoader.bxn(190093), null);
        // claimed comes from asking the hero about the entry's id. The same id is kept as skill_id
        // for the selection lookups.
        root_node.claimed = hero.__ne6fd3b06d787225ef75293ac(DefaultOptions.cle(trees[EmbeddedResourceLoader.bxn(190097)][SecondaryResourceLoader.bxs(100276)]));
        root_node.area = area;
        root_node.skill_id = DefaultOptions.cle(trees[EmbeddedResourceLoader.bxn(190101)][SecondaryResourceLoader.bxs(100276)]);
        root_node.skill = trees[EmbeddedResourceLoader.bxn(190105)];
        out_skill_nodes.Add(root_node);
        this.PushNode(out_skill_nodes, root_node, trees[EmbeddedResourceLoader.bxn(190109)], EmbeddedResourceLoader.bxn(190113), trees, area);
        // Base width and height of a node's texture rect. Both are also divided by loaded factors
        // to give the node's scale.
        float empty_w = EmbeddedResourceLoader.bxn(190117);
        float empty_h = EmbeddedResourceLoader.bxn(190121);
        int end = out_skill_nodes.Count;
        {
            // Only the nodes added for this area are visited, from org_len up to the count taken
            // after PushNode.
            for (int i = org_len; (i < end); i += EmbeddedResourceLoader.bxn(190241)) {
                // A null entry still gets one record in each line list. This keeps all three lists
                // the same length and order as the node list, so an index into either refers to
                // the same node.
                if ((out_skill_nodes[i] == null)) {
                    out_line_posrots.Add(new Vector4(EmbeddedResourceLoader.bxn(190125), EmbeddedResourceLoader.ste(190129), skilltree_height, (float)EmbeddedResourceLoader.bxn(190133)));
                    out_line_texrects.Add(new Vector4((float)EmbeddedResourceLoader.bxn(190137), (float)EmbeddedResourceLoader.bxn(190141), (float)EmbeddedResourceLoader.bxn(190145), (float)EmbeddedResourceLoader.bxn(190149)));
                    out_line_scales.Add(new Vector2((float)EmbeddedResourceLoader.bxn(190153), (float)EmbeddedResourceLoader.bxn(190157)));
                    continue;
                }
                // For areas above a loaded threshold, each depth-0 node also places that area's
                // stat marker at the node's own y.
                if ((area > EmbeddedResourceLoader.bxn(190161))) {
                    if ((out_skill_nodes[i].depth == 0)) {
                        this.stat_nodes[(area - EmbeddedResourceLoader.bxn(190165))].SetVisible(EmbeddedResourceLoader.bxn(190169) != 0);
                        this.stat_nodes[(area - EmbeddedResourceLoader.bxn(190173))].SetPosition(new Vector4(EmbeddedResourceLoader.ste(190177), (float)EmbeddedResourceLoader.bxn(190181), (float)EmbeddedResourceLoader.bxn(190185), (-((skill_y_offset + skilltree_height) + (SKILL_NODE_TERM * out_skill_nodes[i].depth)))));
                        JObject node_tail = this.stat_nodes[(area - EmbeddedResourceLoader.bxn(190189))].FindChild(SecondaryResourceLoader.bxs(222817));
                        // The marker tail's animation loops start only when this ObjectUtil check
                        // returns false. ClearEffects runs first on every rebuild.
                        if (!ObjectUtil.__n68aa2e2ee5dff96e3355e6c7()) {
                            node_tail.ClearEffects();
                            this.AnimateLink(node_tail);
                            this.AnimateNode(node_tail);
                        }
                    }
                }
                // A node's x comes from its offset, and its y is -(area offset + skilltree_height
                // + SKILL_NODE_TERM × depth). For example, a depth-2 node in an area starting at Y
                // sits at -(Y + skilltree_height + 2·SKILL_NODE_TERM).
                out_line_posrots.Add(new Vector4(EmbeddedResourceLoader.ste(190193), EmbeddedResourceLoader.bxn(190197), out_skill_nodes[i].offset, (-((skill_y_offset + skilltree_height) + (SKILL_NODE_TERM * out_skill_nodes[i].depth)))));
                // Nodes without a parent get the plain rect.
                if ((out_skill_nodes[i].parent_node == null)) {
                    out_line_texrects.Add(new Vector4((float)EmbeddedResourceLoader.bxn(190201), (float)EmbeddedResourceLoader.bxn(190205), empty_w, empty_h));
                    out_line_scales.Add(new Vector2((empty_w / EmbeddedResourceLoader.ste(190209)), (empty_h / EmbeddedResourceLoader.ste(190213))));
                }
                else {
                    // Child nodes get a rect taller by SKILL_NODE_TERM plus a loaded amount and
                    // part of the base height, reaching up toward the row above.
                    out_line_texrects.Add(new Vector4(EmbeddedResourceLoader.bxn(190217), EmbeddedResourceLoader.bxn(190221), empty_w, (SKILL_NODE_TERM + EmbeddedResourceLoader.bxn(190225) + (empty_h / EmbeddedResourceLoader.ste(190229)))));
                    out_line_scales.Add(new Vector2((empty_w / EmbeddedResourceLoader.ste(190233)), (empty_h / EmbeddedResourceLoader.ste(190237))));
                }
            }
        }
    }
    /// <summary>
    /// Starts a repeating link animation. The node is placed at a loaded position and given a
    /// ShakeTween toward another loaded position. The effect's callback calls AnimateLink on the
    /// same node again, so every cycle restarts from the same starting position.
    /// </summary>
    private void AnimateLink(JObject line) {
        NodeLinkContext context = new NodeLinkContext();
        context.node = line;
        context.node.SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(190245), (float)EmbeddedResourceLoader.bxn(190249), (float)EmbeddedResourceLoader.bxn(190253), (float)EmbeddedResourceLoader.bxn(190257)));
        context.node.AddEffectWithDurationAndCallback(new ShakeTween(new Vector4((float)EmbeddedResourceLoader.bxn(190261), (float)EmbeddedResourceLoader.bxn(190265), (float)EmbeddedResourceLoader.bxn(190269), (float)EmbeddedResourceLoader.bxn(190273)), EmbeddedResourceLoader.ste(190277)), (float)EmbeddedResourceLoader.bxn(190281), EmbeddedResourceLoader.bxn(190285) != 0, new CompilerGenerated.VoidCallback(new LinkAnimationClosure(context, this).RefreshLinkedNode));
    }
    /// <summary>
    /// First half of a two-step loop. The node's alpha is set and a ScaleTween is added. Its
    /// callback, NodeInClosure.AnimateNodeInAndRefresh, adds a second ScaleTween whose callback,
    /// NodeAnimationClosure.ShowNodeDetails, calls AnimateNode again.
    /// </summary>
    private void AnimateNode(JObject deny) {
        NodeAnimContext context = new NodeAnimContext();
        context.node = deny;
        context.node.SetAlpha((float)EmbeddedResourceLoader.bxn(190289));
        context.node.AddEffectWithDurationAndCallback(new ScaleTween((float)EmbeddedResourceLoader.bxn(190293), EmbeddedResourceLoader.ste(190297), (float)EmbeddedResourceLoader.bxn(190301)), (float)EmbeddedResourceLoader.bxn(190305), EmbeddedResourceLoader.bxn(190309) != 0, new CompilerGenerated.VoidCallback(new NodeInClosure(this, context).AnimateNodeInAndRefresh));
    }
    /// <summary>
    /// Depth-first walk of the child links. For each child id in the leaf's list, it finds the
    /// matching entry in trees by id, creates a node one level deeper with its own offset, adds it
    /// to out_skill_nodes and recurses. As a result, every subtree directly follows its parent in
    /// the list.
    /// </summary>
    private void PushNode(System.Collections.Generic.List<DFSkillTreePanel.DFSkillTreeNode> out_skill_nodes, DFSkillTreePanel.DFSkillTreeNode current_node, System.Collections.Generic.Dictionary<string, object> leaf, int current_depth, System.Collections.Generic.Dictionary<string, object>[] trees, int area) {
        // Recursion stops with a logged error at a loaded depth, which also bounds the walk if the
        // child links loop back on themselves.
        if ((current_depth >= EmbeddedResourceLoader.bxn(190313))) {
            Debug.LogError(SecondaryResourceLoader.bxs(222830));
            return;
        }
        int[] child_ids = null;
        // A missing child list ends this branch.
        if (leaf.ContainsKey(SecondaryResourceLoader.bxs(122308))) {
            child_ids = DefaultOptions.stm(leaf[SecondaryResourceLoader.bxs(122308)]);
        }
        if ((child_ids == null)) {
            return;
        }
        // Only a node with several children spreads sideways. A single child keeps the parent's
        // offset and split_count, so it lies straight below the parent.
        bool is_multi_child = (child_ids.Length > EmbeddedResourceLoader.bxn(190317));
        {
            for (int i = EmbeddedResourceLoader.bxn(190321); (i < child_ids.Length); i += EmbeddedResourceLoader.bxn(190377)) {
                // Children past a loaded limit are logged and skipped.
                if ((i >= EmbeddedResourceLoader.bxn(190325))) {
                    Debug.LogError(SecondaryResourceLoader.bxs(222945));
                    continue;
                }
                int trees_id = EmbeddedResourceLoader.bxn(190329);
                {
                    // Linear search for the entry whose id equals the child id. trees_id keeps its
                    // loaded start value when nothing matches.
                    for (int j = EmbeddedResourceLoader.bxn(190333); (j < trees.Length); j += EmbeddedResourceLoader.bxn(190337)) {
                        if ((DefaultOptions.cle(trees[j][SecondaryResourceLoader.bxs(100276)]) == child_ids[i])) {
                            trees_id = j;
                            break;
                        }
                    }
                }
                // Unmatched children are skipped. An error is logged only for ids at or above a
                // loaded bound.
                if ((trees_id < EmbeddedResourceLoader.bxn(190341))) {
                    if ((child_ids[i] >= EmbeddedResourceLoader.bxn(190345))) {
                        Debug.LogError((SecondaryResourceLoader.bxs(223024) + child_ids[i]));
                    }
                    continue;
                }
                int depth = (current_depth + EmbeddedResourceLoader.bxn(190349));
                int split_count = current_node.split_count;
                float offset = current_node.offset;
                if (is_multi_child) {
                    // The sideways step starts at SKILL_NODE_HEIGHT and is multiplied by a loaded
                    // factor once per earlier split on this path. With split_count 2, off =
                    // SKILL_NODE_HEIGHT × factor × factor.
                    float off = SKILL_NODE_HEIGHT;
                    {
                        for (int e = EmbeddedResourceLoader.bxn(190353); (e < current_node.split_count); e += EmbeddedResourceLoader.bxn(190361)) {
                            off = (off * EmbeddedResourceLoader.ste(190357));
                        }
                    }
                    // The first child and the later children add the step times two different
                    // loaded multipliers, so siblings get different offsets. Each child then
                    // counts one more split than its parent.
                    offset = (offset + (off * ((i != 0) ? EmbeddedResourceLoader.bxn(190369) : EmbeddedResourceLoader.bxn(190365))));
                    split_count = (split_count + EmbeddedResourceLoader.bxn(190373));
                }
                DFSkillTreePanel.DFSkillTreeNode node = new DFSkillTreePanel.DFSkillTreeNode(depth, split_count, offset, current_node);
                node.area = area;
                // claimed and skill_id are read exactly as they are for the root.
                node.claimed = hero.__ne6fd3b06d787225ef75293ac(DefaultOptions.cle(trees[trees_id][SecondaryResourceLoader.bxs(100276)]));
                node.skill_id = DefaultOptions.cle(trees[trees_id][SecondaryResourceLoader.bxs(100276)]);
                node.skill = trees[trees_id];
                out_skill_nodes.Add(node);
                this.PushNode(out_skill_nodes, node, trees[trees_id], depth, trees, area);
            }
        }
    }
    /// <summary>
    /// Changes the visibility of the whole panel (this), not only the detail area, using a loaded
    /// value.
    /// </summary>
    public virtual void HideDetailContent() {
        this.SetVisible(EmbeddedResourceLoader.bxn(190381) != 0);
    }
    /// <summary>
    /// Canvas-pool callback that draws skill_nodes[index] into the given node widget. It binds the
    /// select handler, draws the link lines to the parent, sets the button's enabled state and
    /// press flag from the claimed flags and mgr_working, and fills the reward, level, price and
    /// goods widgets. Every part is set on each call instead of relying on the widget's earlier
    /// state.
    /// </summary>
    private void UpdateNode(int index, JObject node) {
        // A fresh capture per call, so each button's handler selects the node it was drawn for,
        // not the last node drawn.
        SelectedNodeCapture capture = new SelectedNodeCapture();
        DFButton2 node_button = (DFButton2)(node.FindChild(SecondaryResourceLoader.bxs(14414)));
        capture.qlj = skill_nodes[index];
        Dictionary<string, object> skill = capture.qlj.skill;
        // This skill field is shown here as the level text and used as the point cost in
        // UpdateDetailSkill.
        int skill_lv = DefaultOptions.cle(skill[SecondaryResourceLoader.bxs(100407)]);
        DFSkillTreePanel.DFSkillTreeNode parent = capture.qlj.parent_node;
        Dictionary<string, object> reward = skill[SecondaryResourceLoader.bxs(114324)] as Dictionary<string, object>;
        node_button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new NodeSelectClosure(this, capture).SelectNodeFromButton));
        JSprite foreground = (JSprite)(node.FindByPath(SecondaryResourceLoader.bxs(122332)));
        JSprite line_v = (JSprite)(node.FindByPath(SecondaryResourceLoader.bxs(122341)));
        JSprite line_h = (JSprite)(node.FindByPath(SecondaryResourceLoader.bxs(122362)));
        bool required = EmbeddedResourceLoader.bxn(190385) != 0;
        node_button.__n51b05cecae8a29507731d305(EmbeddedResourceLoader.bxn(190389) != 0);
        // Nodes with a parent draw a link; a root hides all three line sprites.
        if ((parent != null)) {
            foreground.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(190393), (float)EmbeddedResourceLoader.bxn(190397), (float)EmbeddedResourceLoader.bxn(190401)));
            // Sprite width at unit scale, used to turn the wanted line lengths into scale factors.
            float width = foreground.GetDimensions().x;
            UnityEngine.Color col = new UnityEngine.Color((float)EmbeddedResourceLoader.bxn(190405), (float)EmbeddedResourceLoader.bxn(190409), (float)EmbeddedResourceLoader.bxn(190413));
            // A link to a node whose parent is unclaimed uses a second colour, except while
            // mgr_working is set.
            if ((!parent.claimed && !this.mgr_working)) {
                col = new UnityEngine.Color(EmbeddedResourceLoader.ste(190417), EmbeddedResourceLoader.ste(190421), EmbeddedResourceLoader.ste(190425));
            }

            // A node offset sideways from its parent gets a bent link: foreground and line_v form
            // the vertical parts and line_h spans the horizontal gap. A node straight below its
            // parent gets only the foreground line.
            if ((parent.offset != capture.qlj.offset)) {
                foreground.SetScale(new Vector3((EmbeddedResourceLoader.bxn(190429) * SKILL_NODE_TERM / width), (float)EmbeddedResourceLoader.bxn(190433), (float)EmbeddedResourceLoader.bxn(190437)));
                ((JObject)foreground).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(190441), EmbeddedResourceLoader.bxn(190445), EmbeddedResourceLoader.bxn(190449), ((SKILL_NODE_TERM - EmbeddedResourceLoader.bxn(190453)) * EmbeddedResourceLoader.ste(190457))));
                ((JObject)foreground).SetVisible(EmbeddedResourceLoader.bxn(190461) != 0);
                foreground.cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis((float)EmbeddedResourceLoader.bxn(190465), new Vector3((float)EmbeddedResourceLoader.bxn(190469), (float)EmbeddedResourceLoader.bxn(190473), (float)EmbeddedResourceLoader.bxn(190477)));
                // line_h's scale is the horizontal gap minus a loaded inset, divided by the sprite
                // width and multiplied by a loaded factor. For a gap of 100 units, that is (100 −
                // inset) / width × factor.
                line_h.SetScale(new Vector3(((Mathf.Abs((capture.qlj.offset - parent.offset)) - EmbeddedResourceLoader.bxn(190481)) / width * EmbeddedResourceLoader.bxn(190485)), (float)EmbeddedResourceLoader.bxn(190489), (float)EmbeddedResourceLoader.bxn(190493)));
                ((JObject)line_h).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(190497), EmbeddedResourceLoader.bxn(190501), (EmbeddedResourceLoader.ste(190505) * (parent.offset - capture.qlj.offset)), SKILL_NODE_TERM));
                ((JObject)line_h).SetVisible(EmbeddedResourceLoader.bxn(190509) != 0);
                line_h.cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis((float)EmbeddedResourceLoader.bxn(190513), new Vector3((float)EmbeddedResourceLoader.bxn(190517), (float)EmbeddedResourceLoader.bxn(190521), (float)EmbeddedResourceLoader.bxn(190525)));
                ((JObject)line_v).SetVisible(EmbeddedResourceLoader.bxn(190529) != 0);
                ((JObject)line_v).SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(190533), (float)EmbeddedResourceLoader.bxn(190537), (float)EmbeddedResourceLoader.bxn(190541), SKILL_NODE_TERM));
                line_v.cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis((float)EmbeddedResourceLoader.bxn(190545), new Vector3((float)EmbeddedResourceLoader.bxn(190549), (float)EmbeddedResourceLoader.bxn(190553), (float)EmbeddedResourceLoader.bxn(190557)));
                // line_v is scaled to one of two loaded vectors, depending on which side of the
                // node the parent lies.
                if ((parent.offset > capture.qlj.offset)) {
                    line_v.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(190561), (float)EmbeddedResourceLoader.bxn(190565), (float)EmbeddedResourceLoader.bxn(190569)));
                }
                else {
                    line_v.SetScale(new Vector3((float)EmbeddedResourceLoader.bxn(190573), (float)EmbeddedResourceLoader.bxn(190577), (float)EmbeddedResourceLoader.bxn(190581)));
                }

                foreground.SetColor(col);
                line_h.SetColor(col);
                line_v.SetColor(col);
            }
            else {
                foreground.SetScale(new Vector3((EmbeddedResourceLoader.bxn(190585) * SKILL_NODE_TERM / width), (float)EmbeddedResourceLoader.bxn(190589), (float)EmbeddedResourceLoader.bxn(190593)));
                ((JObject)foreground).SetPosition(new Vector4(EmbeddedResourceLoader.bxn(190597), EmbeddedResourceLoader.bxn(190601), EmbeddedResourceLoader.bxn(190605), (SKILL_NODE_TERM * EmbeddedResourceLoader.ste(190609))));
                ((JObject)foreground).SetVisible(EmbeddedResourceLoader.bxn(190613) != 0);
                foreground.cachedTransform.localRotation = UnityEngine.Quaternion.AngleAxis((float)EmbeddedResourceLoader.bxn(190617), new Vector3((float)EmbeddedResourceLoader.bxn(190621), (float)EmbeddedResourceLoader.bxn(190625), (float)EmbeddedResourceLoader.bxn(190629)));
                ((JObject)line_h).SetVisible(EmbeddedResourceLoader.bxn(190633) != 0);
                ((JObject)line_v).SetVisible(EmbeddedResourceLoader.bxn(190637) != 0);
                foreground.SetColor(col);
            }

            // With an unclaimed parent, the button uses its own darken amount. Its press flag
            // comes from a loaded start value combined with mgr_working.
            if ((!parent.claimed)) {
                node_button.on_disabled_darken_ = EmbeddedResourceLoader.ste(190641);
                node_button.SetEnabled(EmbeddedResourceLoader.bxn(190645) != 0);
                int can_press = EmbeddedResourceLoader.bxn(190649);
                if ((can_press != 0)) {
                    can_press = (((this.mgr_working ? 1 : 0) == EmbeddedResourceLoader.bxn(190653)) ? 1 : 0);
                }
                node_button.__n51b05cecae8a29507731d305((can_press != 0));
                required = EmbeddedResourceLoader.bxn(190657) != 0;
                node_button.RefreshState();
            }
            else
            {
                // With a claimed parent, the press flag depends on whether this node is claimed
                // and on mgr_working, each compared with a loaded value. The root branch below
                // does the same.
                node_button.on_disabled_darken_ = EmbeddedResourceLoader.bxn(190661);
                required = ((capture.qlj.claimed ? 1 : 0) == EmbeddedResourceLoader.bxn(190665));
                node_button.SetEnabled(EmbeddedResourceLoader.bxn(190669) != 0);
                bool can_press = ((required ? 1 : 0) == EmbeddedResourceLoader.bxn(190673));
                if (can_press) {
                    can_press = ((this.mgr_working ? 1 : 0) == EmbeddedResourceLoader.bxn(190677));
                }
                node_button.__n51b05cecae8a29507731d305(can_press);
                node_button.RefreshState();
            }

        }
        else
        {
            ((JObject)foreground).SetVisible(EmbeddedResourceLoader.bxn(190681) != 0);
            ((JObject)line_v).SetVisible(EmbeddedResourceLoader.bxn(190685) != 0);
            ((JObject)line_h).SetVisible(EmbeddedResourceLoader.bxn(190689) != 0);
            node_button.on_disabled_darken_ = EmbeddedResourceLoader.bxn(190693);
            required = ((capture.qlj.claimed ? 1 : 0) == EmbeddedResourceLoader.bxn(190697));
            node_button.SetEnabled(EmbeddedResourceLoader.bxn(190701) != 0);
            bool can_press = ((required ? 1 : 0) == EmbeddedResourceLoader.bxn(190705));
            if (can_press) {
                can_press = ((this.mgr_working ? 1 : 0) == EmbeddedResourceLoader.bxn(190709));
            }
            node_button.__n51b05cecae8a29507731d305(can_press);
            node_button.RefreshState();
        }

        // The reward widget shows the same effect dictionary that GenerateTooltipText reads, for
        // this hero.
        DFRewardItem reward_item = (DFRewardItem)(node.FindByPath(SecondaryResourceLoader.bxs(122317)));
        reward_item.SetReward(reward, hero);
        JDynamicText level_text = (JDynamicText)(node.FindByPath(SecondaryResourceLoader.bxs(223132)));
        level_text.SetText(skill_lv.ToString());
        // The level text colour depends on comparing the skill's level field with a PlayerProgress
        // value.
        if ((skill_lv > PlayerProgress.mbt().__n58f7b0780592032e4d8602a3())) {
            level_text.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.bxn(190713), (float)EmbeddedResourceLoader.bxn(190717), (float)EmbeddedResourceLoader.bxn(190721)));
        }
        else {
            level_text.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.bxn(190725), (float)EmbeddedResourceLoader.bxn(190729), (float)EmbeddedResourceLoader.bxn(190733)));
        }

        JDynamicText price_text = (JDynamicText)(node.FindByPath(SecondaryResourceLoader.bxs(223192)));
        int price = DefaultOptions.cle(skill[SecondaryResourceLoader.bxs(223215)]);
        // The displayed price is not the raw field. It goes through a GameConfig conversion, and
        // the text shows the converted cost plus a loaded amount. Affordability compares the
        // hero's value with the converted cost itself.
        int cost = GameConfig.rkb().__n8f11b05da785e43e713d0377(price);
        string[] price_args = new string[EmbeddedResourceLoader.bxn(190737)];
        price_args[EmbeddedResourceLoader.bxn(190741)] = (cost + EmbeddedResourceLoader.bxn(190745)).ToString();
        price_text.SetStringCode(SecondaryResourceLoader.bxs(223236), price_args);
        if ((hero.__ne422890f83df8359158dde7b() >= cost)) {
            price_text.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.bxn(190749), (float)EmbeddedResourceLoader.bxn(190753), (float)EmbeddedResourceLoader.bxn(190757)));
        }
        else {
            price_text.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.bxn(190761), (float)EmbeddedResourceLoader.bxn(190765), (float)EmbeddedResourceLoader.bxn(190769)));
        }

        // A claimed node overrides both the colour and the text set just above.
        if (capture.qlj.claimed) {
            price_text.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.bxn(190773), (float)EmbeddedResourceLoader.bxn(190777), (float)EmbeddedResourceLoader.bxn(190781)));
            price_text.SetStringCode(SecondaryResourceLoader.bxs(223289));
        }

        // Three goods slots, filled in order.
        DFRewardItem[] goods_items = new DFRewardItem[EmbeddedResourceLoader.bxn(190785)];
        goods_items[EmbeddedResourceLoader.bxn(190789)] = node.FindByPath(SecondaryResourceLoader.bxs(223338)) as DFRewardItem;
        goods_items[EmbeddedResourceLoader.bxn(190793)] = node.FindByPath(SecondaryResourceLoader.bxs(223365)) as DFRewardItem;
        goods_items[EmbeddedResourceLoader.bxn(190797)] = node.FindByPath(SecondaryResourceLoader.bxs(223392)) as DFRewardItem;
        Dictionary<string, object> goods_info = skill[SecondaryResourceLoader.bxs(100978)] as Dictionary<string, object>;
        // The goods key order is cached inside the skill dictionary on first draw, as an empty
        // list when there are no goods. The cache lives in the shared data dictionary, so
        // UpdateDetailSkill, which reads the same key, finds detail rows only after the node has
        // been drawn here at least once.
        if (!skill.ContainsKey(SecondaryResourceLoader.bxs(223419))) {
            if ((goods_info == null)) {
                skill[SecondaryResourceLoader.bxs(223419)] = new System.Collections.Generic.List<string>();
            }
            else {
                skill[SecondaryResourceLoader.bxs(223419)] = new System.Collections.Generic.List<string>(goods_info.Keys);
            }

        }

        System.Collections.Generic.List<string> sorted_keys = skill[SecondaryResourceLoader.bxs(223419)] as System.Collections.Generic.List<string>;
        int item_index = EmbeddedResourceLoader.bxn(190801);
        {
            // Only goods with an amount above a loaded minimum take a slot, up to
            // goods_items.Length of them. A slot is flagged when PlayerProgress holds less than
            // the amount. Its x is a loaded step times (slot index minus a loaded shift).
            for (int i = EmbeddedResourceLoader.bxn(190805); (i < sorted_keys.Count); i += EmbeddedResourceLoader.bxn(190845)) {
                int amount = DefaultOptions.cle(goods_info[sorted_keys[i]]);
                if (((amount > EmbeddedResourceLoader.bxn(190809)) && (item_index < goods_items.Length))) {
                    goods_items[item_index].SetSizeScale(EmbeddedResourceLoader.ste(190813));
                    goods_items[item_index].SetItem(sorted_keys[i], amount, (PlayerProgress.mbt().__nfe5cf5195cdb009f63dc7c78(sorted_keys[i]) < amount));
                    ((JObject)goods_items[item_index]).SetVisible(EmbeddedResourceLoader.bxn(190817) != 0);
                    ((JObject)goods_items[item_index]).SetPosition(new Vector4((float)EmbeddedResourceLoader.bxn(190821), (float)EmbeddedResourceLoader.bxn(190825), (float)(EmbeddedResourceLoader.bxn(190829) * (item_index - EmbeddedResourceLoader.bxn(190833))), (float)EmbeddedResourceLoader.bxn(190837)));
                    item_index += EmbeddedResourceLoader.bxn(190841);
                }
            }
        }
        // Slots left unused this time are hidden, so goods from an earlier node do not remain.
        for (int i = item_index; (i < goods_items.Length); i += EmbeddedResourceLoader.bxn(190853)){
            ((JObject)goods_items[i]).SetVisible(EmbeddedResourceLoader.bxn(190849) != 0);
        }
    }
    /// <summary>
    /// Builds the effect description from the skill's effect dictionary, using the first key in
    /// enumeration order that matches one of three cases: a key from the fixed list, one special
    /// key with its own format code, or a prefixed key turned into a stat line. Returns null when
    /// no key matches or the dictionary is empty.
    /// </summary>
    private string GenerateTooltipText(System.Collections.Generic.Dictionary<string, object> skill) {
        Dictionary<string, object> effect = skill[SecondaryResourceLoader.bxs(114324)] as Dictionary<string, object>;
        string format_text = null;
        object[] format_args = null;
        System.Collections.Generic.List<string> effect_keys = new System.Collections.Generic.List<string>(effect.Keys);
        foreach (string effect_key in effect_keys) {
            if ((effect_key == SecondaryResourceLoader.bxs(17788))
                        || (effect_key == SecondaryResourceLoader.bxs(11021))
                        || (effect_key == SecondaryResourceLoader.bxs(156081))
                        || (effect_key == SecondaryResourceLoader.bxs(7964))
                        || (effect_key == SecondaryResourceLoader.bxs(96195))
                        || (effect_key == SecondaryResourceLoader.bxs(97691))
                        || (effect_key == SecondaryResourceLoader.bxs(11058))
                        || (effect_key == SecondaryResourceLoader.bxs(14782))
                        || (effect_key == SecondaryResourceLoader.bxs(11080))) {
                // The localized format code is a prefix, then the key, then a suffix; the effect
                // value is its only argument.
                format_text = ((SecondaryResourceLoader.bxs(223109) + effect_key) + SecondaryResourceLoader.bxs(97444));
                format_args = new object[EmbeddedResourceLoader.bxn(190857)];
                format_args[EmbeddedResourceLoader.bxn(190861)] = effect[effect_key];
                return String.Format(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(format_text), format_args);
            }
            if ((effect_key == SecondaryResourceLoader.bxs(7129))) {
                format_text = SecondaryResourceLoader.bxs(223446);
                format_args = new object[EmbeddedResourceLoader.bxn(190865)];
                format_args[EmbeddedResourceLoader.bxn(190869)] = effect[effect_key];
                return String.Format(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(format_text), format_args);
            }
            // For prefixed keys, the prefix is stripped and the value divided by a loaded factor.
            // The pair goes to DFPartyStat.BuildStatLines as a single-entry StepWeights, and only
            // the first resulting line is returned.
            if (((effect_key.Length > EmbeddedResourceLoader.bxn(190873)) && (effect_key.Substring(EmbeddedResourceLoader.bxn(190877), EmbeddedResourceLoader.bxn(190881)) == SecondaryResourceLoader.bxs(156088)))) {
                string effect_key2 = effect_key.Substring(EmbeddedResourceLoader.bxn(190885));
                System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<float> values = new System.Collections.Generic.List<float>();
                keys.Add(effect_key2);
                values.Add((DefaultOptions.stj(effect[effect_key]) / EmbeddedResourceLoader.ste(190889)));
                StepWeights whole = new StepWeights(keys, values);
                System.Collections.Generic.List<string> merged_message = DFPartyStat.BuildStatLines(whole);
                return merged_message[EmbeddedResourceLoader.bxn(190893)];
            }
        }
        return null;
    }
    /// <summary>
    /// Records the node's id and moves the check popup to a loaded depth. It then begins the pool's
    /// scroll state, fills the detail panel and shows it at its rest position. Finally it queues
    /// ZoomResetClosure with lobby_master, which undoes the depth and scroll changes when invoked.
    /// </summary>
    private void SelectNode(DFSkillTreePanel.DFSkillTreeNode current) {
        Dictionary<string, object> skill = current.skill;
        selected_skill_id = DefaultOptions.cle(skill[SecondaryResourceLoader.bxs(100276)]);
        float popup_z = EmbeddedResourceLoader.ste(190897);
        UnityEngine.Vector3 pos = check_popup.cachedTransform.localPosition;
        pos.z = popup_z;
        check_popup.cachedTransform.localPosition = pos;
        // Pairs with the OnEndScroll in ApplyZoomOnClose, ApplyZoomPosition and ShowTree.
        canvas_pool.OnBeginScroll();
        this.UpdateDetailSkill(current);
        skill_dimmed.ClearEffects();
        skill_dimmed.SetPosition(original_skill_detail_pos);
        skill_dimmed.SetVisible(EmbeddedResourceLoader.bxn(190901) != 0);
        // Zero defaults are passed because ApplyZoomOnClose overwrites both fields before reading
        // them. The assets-loaded half, ClearSpriteData, has an empty body.
        lobby_master.PushCallback(new CompilerGenerated.VoidCallback(new ZoomResetClosure(default(UnityEngine.Vector3), this, default(float)).ApplyZoomOnClose), new CompilerGenerated.AssetsLoadedCallable(ClearSpriteData));
    }
    /// <summary>
    /// Fills the detail panel for current and decides whether the learn button is enabled. Each
    /// failing requirement overwrites msg and msg_args and reassigns enabled, so the last failing
    /// check in this order supplies the message: points, converted cost, goods, unclaimed parent,
    /// goal value, mgr_working. A claimed node gets the claimed text instead of any message.
    /// </summary>
    private void UpdateDetailSkill(DFSkillTreePanel.DFSkillTreeNode current) {
        // The context is captured by LearnConfirmClosure and then by ResetResponseClosure, so it
        // carries this node's data into the learn request and its reply. index also serves as the
        // loop counter in this method and in HandleResetResponse.
        SkillDetailContext context = new SkillDetailContext();
        context.skillData = current.skill;
        bool enabled = EmbeddedResourceLoader.bxn(190905) != 0;
        string msg = null;
        string[] msg_args = null;
        // All detail rows are hidden and their offsets reset before the rows in use are filled.
        for (context.index = EmbeddedResourceLoader.bxn(190909); (context.index < skill_detail_nodes.Length); context.index = context.index + EmbeddedResourceLoader.bxn(190925)) {
            skill_detail_nodes[context.index].SetVisible(EmbeddedResourceLoader.bxn(190913) != 0);
            skill_detail_nodes[context.index].SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(190917), (float)EmbeddedResourceLoader.bxn(190921)));
        }
        System.Collections.Generic.List<string> keys = null;
        // This is the goods key list that UpdateNode cached in the skill dictionary. Without it,
        // no goods rows are shown.
        if (context.skillData.ContainsKey(SecondaryResourceLoader.bxs(223419))) {
            keys = context.skillData[SecondaryResourceLoader.bxs(223419)] as System.Collections.Generic.List<string>;
        }

        object goods_value = context.skillData[SecondaryResourceLoader.bxs(100978)];
        // When the goods value is not already a dictionary, it is coerced to one through the Boo
        // runtime.
        if (!(goods_value is Dictionary<string, object>)) { goods_value = RuntimeServices.Coerce(goods_value, typeof(Dictionary<string, object>)); }
        Dictionary<string, object> goods = (Dictionary<string, object>)goods_value;
        // The point cost is compared with a PlayerProgress value. It is also shown on the button
        // and passed to the confirm popup.
        context.cost = DefaultOptions.cle(context.skillData[SecondaryResourceLoader.bxs(100407)]);
        if ((PlayerProgress.mbt().__n58f7b0780592032e4d8602a3() < context.cost)) {
            skill_sp_text.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.bxn(190929), (float)EmbeddedResourceLoader.bxn(190933), (float)EmbeddedResourceLoader.bxn(190937)));
            enabled = EmbeddedResourceLoader.bxn(190941) != 0;
            msg = SecondaryResourceLoader.bxs(150924);
            msg_args = null;
        }
        else {
            skill_sp_text.SetBaseColor(new UnityEngine.Color((float)EmbeddedResourceLoader.bxn(190945), (float)EmbeddedResourceLoader.bxn(190949), (float)EmbeddedResourceLoader.bxn(190953)));
        }

        skill_sp_text.SetText(context.cost.ToString());
        int hero_honor = hero.__ne422890f83df8359158dde7b();
        int price = DefaultOptions.cle(context.skillData[SecondaryResourceLoader.bxs(223215)]);
        // The converted cost is computed the same way as in UpdateNode. The message argument is
        // that cost plus a loaded amount.
        int honor_cost = GameConfig.rkb().__n8f11b05da785e43e713d0377(price);
        if ((hero_honor < honor_cost)) {
            msg = SecondaryResourceLoader.bxs(223489);
            string[] cost_args = new string[EmbeddedResourceLoader.bxn(190957)];
            cost_args[EmbeddedResourceLoader.bxn(190961)] = (honor_cost + EmbeddedResourceLoader.bxn(190965)).ToString();
            msg_args = cost_args;
            enabled = EmbeddedResourceLoader.bxn(190969) != 0;
        }

        // Rows are stacked downward from a loaded start, a loaded step apart.
        float y_offset = EmbeddedResourceLoader.bxn(190973);
        if ((keys != null)) {
            context.index = EmbeddedResourceLoader.bxn(190977);
            while (context.index < keys.Count) {
                skill_detail_nodes[context.index].SetVisible(EmbeddedResourceLoader.bxn(190981) != 0);
                DFRewardItem reward_item = (DFRewardItem)(skill_detail_nodes[context.index].FindChild(SecondaryResourceLoader.bxs(112554)));
                reward_item.SetItem(keys[context.index], EmbeddedResourceLoader.bxn(190985), EmbeddedResourceLoader.bxn(190989) != 0);
                JDynamicText title_text = (JDynamicText)(skill_detail_nodes[context.index].FindChild(SecondaryResourceLoader.bxs(188653)));
                string key_text = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(keys[context.index]);
                key_text = (key_text + SecondaryResourceLoader.bxs(4));
                int amount = DefaultOptions.cle(goods[keys[context.index]]);
                int remainder = PlayerProgress.mbt().__nfe5cf5195cdb009f63dc7c78(keys[context.index]);
                // When PlayerProgress holds fewer than the required amount, the row wraps held and
                // required in a separate separator and the goods message is recorded. Otherwise
                // held and required are joined by the plain separator.
                if ((remainder < amount)) {
                    key_text = (key_text + (SecondaryResourceLoader.bxs(19825) + remainder + SecondaryResourceLoader.bxs(2446) + amount));
                    msg = SecondaryResourceLoader.bxs(223542);
                    msg_args = null;
                    enabled = EmbeddedResourceLoader.bxn(190993) != 0;
                }
                else {
                    key_text = (key_text + (remainder + SecondaryResourceLoader.bxs(930) + amount));
                }

                DFButton2 detail_button = (DFButton2)(skill_detail_nodes[context.index].FindChild(SecondaryResourceLoader.bxs(223603)));
                // Each row's button opens the level-max panel for that goods key, through
                // RegisterDetailTooltip.
                this.RegisterDetailTooltip(detail_button, keys[context.index]);
                title_text.SetText(key_text);
                skill_detail_nodes[context.index].SetPosition(new Vector4(EmbeddedResourceLoader.ste(190997), (float)EmbeddedResourceLoader.bxn(191001), (float)EmbeddedResourceLoader.bxn(191005), (-y_offset)));
                y_offset = (y_offset + EmbeddedResourceLoader.bxn(191009));
                context.index = context.index + EmbeddedResourceLoader.bxn(191013);
            }
        }

        // A node whose parent is unclaimed records the parent message, which replaces any earlier
        // one.
        if (((current != null) && (current.parent_node != null) && !current.parent_node.claimed)) {
            msg = SecondaryResourceLoader.bxs(223630);
            msg_args = null;
            enabled = EmbeddedResourceLoader.bxn(191017) != 0;
        }

        // The before/after portrait pair appears only for a root node whose field is above a
        // loaded minimum. That field's value, and the value minus a loaded step, are passed to the
        // two portraits.
        bool is_root_node = current.parent_node == null;
        int detail_remainder = DefaultOptions.cle(context.skillData[SecondaryResourceLoader.bxs(100962)]);
        JObject next_node = this.skill_dimmed.FindByPath(SecondaryResourceLoader.bxs(223685));
        bool is_next_visible = EmbeddedResourceLoader.bxn(191021) != 0;
        if (is_root_node && detail_remainder > EmbeddedResourceLoader.bxn(191025)) {
            DFHeroPortrait before = (DFHeroPortrait)(next_node.FindChild(SecondaryResourceLoader.bxs(203432)));
            DFHeroPortrait next = (DFHeroPortrait)(next_node.FindChild(SecondaryResourceLoader.bxs(203453)));
            JSprite next_dot = (JSprite)(next_node.FindChild(SecondaryResourceLoader.bxs(223774)));
            before.SetPortrait(hero, hero.__n83891d7fe85c33e52c8b4e58(), detail_remainder - EmbeddedResourceLoader.bxn(191029));
            next.SetPortrait(hero, hero.__n83891d7fe85c33e52c8b4e58(), detail_remainder);
            next_dot.SetSprite5(SecondaryResourceLoader.bxs(223803) + detail_remainder);
            next_node.SetVisible(EmbeddedResourceLoader.bxn(191033) != 0);
            // When the skill defines a goal value above a loaded minimum, it is compared with the
            // hero's value for the earlier step. Falling short records the goal message with both
            // numbers.
            int current_lv = hero.__nbe09b0ecdafb69ffca8464eb(detail_remainder - EmbeddedResourceLoader.bxn(191037));
            int try_goal_lv = EmbeddedResourceLoader.bxn(191041);
            if (context.skillData.ContainsKey(SecondaryResourceLoader.bxs(223834))) {
                try_goal_lv = DefaultOptions.cle(context.skillData[SecondaryResourceLoader.bxs(223834)]);
            }

            if (try_goal_lv > EmbeddedResourceLoader.bxn(191045) && current_lv < try_goal_lv) {
                msg = SecondaryResourceLoader.bxs(223861);
                string[] goal_args = new string[EmbeddedResourceLoader.bxn(191049)];
                goal_args[EmbeddedResourceLoader.bxn(191053)] = try_goal_lv.ToString();
                goal_args[EmbeddedResourceLoader.bxn(191057)] = current_lv.ToString();
                msg_args = goal_args;
                enabled = EmbeddedResourceLoader.bxn(191061) != 0;
            }

            is_next_visible = EmbeddedResourceLoader.bxn(191065) != 0;
        }
        else {
            next_node.SetVisible(EmbeddedResourceLoader.bxn(191069) != 0);
        }

        // mgr_working is checked last, so its message replaces any other.
        if (this.mgr_working)
        {
            msg = SecondaryResourceLoader.bxs(223912);
            msg_args = null;
            enabled = EmbeddedResourceLoader.bxn(191073) != 0;
        }

        // The effect description is kept in the context for the confirm popup and the post-learn
        // overlay, and it also begins the panel title.
        context.requirementText = this.GenerateTooltipText(context.skillData);
        string use_title = context.requirementText;
        if (current.claimed) {
            use_title = use_title + SecondaryResourceLoader.bxs(4);
            use_title = use_title + (SecondaryResourceLoader.bxs(2421) + LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(223289)) + SecondaryResourceLoader.bxs(882));
            enabled = EmbeddedResourceLoader.bxn(191077) != 0;
        }
        else if (!enabled) {
            if ((!string.IsNullOrEmpty(msg))) {
                use_title = use_title + SecondaryResourceLoader.bxs(4);
                if ((msg_args != null)) {
                    use_title = use_title + (SecondaryResourceLoader.bxs(19825) + String.Format(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(msg), (object[])msg_args) + SecondaryResourceLoader.bxs(882));
                }
                else {
                    use_title = use_title + (SecondaryResourceLoader.bxs(19825) + LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(msg) + SecondaryResourceLoader.bxs(882));
                }

            }
        }

        skill_name_text.SetText(use_title);
        ((JObject)skill_name_text).SetOffset(new Vector2(EmbeddedResourceLoader.bxn(191081), (!is_next_visible ? EmbeddedResourceLoader.bxn(191085) : (-next_node.__n7eddc22b5fb2e3edcb7fbd4f().y))));
        // The content height is the measured title height plus the portrait pair's height when the
        // pair is visible. When it exceeds the visible height, the content and every detail row
        // are shifted by the difference.
        float max_y = (skill_name_text.MeasureText().y + (!is_next_visible ? EmbeddedResourceLoader.bxn(191089) : next_node.__n7eddc22b5fb2e3edcb7fbd4f().y));
        float visible_y = EmbeddedResourceLoader.bxn(191093);
        if ((max_y > visible_y)) {
            skill_detail_content.SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(191097), ((visible_y - max_y) + EmbeddedResourceLoader.bxn(191101))));
            for (context.index = EmbeddedResourceLoader.bxn(191105); (context.index < skill_detail_nodes.Length); context.index = context.index + EmbeddedResourceLoader.bxn(191113)) {
                skill_detail_nodes[context.index].SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(191109), (visible_y - max_y)));
            }
        }
        else
        {
            skill_detail_content.SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(191117), (float)EmbeddedResourceLoader.bxn(191121)));
            for (context.index = EmbeddedResourceLoader.bxn(191125); (context.index < skill_detail_nodes.Length); context.index = context.index + EmbeddedResourceLoader.bxn(191137)) {
                skill_detail_nodes[context.index].SetOffset(new Vector2((float)EmbeddedResourceLoader.bxn(191129), (float)EmbeddedResourceLoader.bxn(191133)));
            }
        }

        // The learn handler is bound only when enabled, and it captures this call's context.
        skill_sp_button.SetEnabled(enabled);
        if (enabled) {
            skill_sp_button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new LearnConfirmClosure(this, context).ShowLearnConfirm));
        }
        // Layout is recalculated after the row and title changes, then the scroll is set to a
        // loaded value.
        skill_detail_area.OnLayoutChanged();
        skill_detail_area.SetScrollValue((float)EmbeddedResourceLoader.bxn(191141));
    }
    /// <summary>
    /// A new context per row, so each button opens the level-max panel for its own key.
    /// </summary>
    private void RegisterDetailTooltip(DFButton2 button, string key_text) {
        SkillKeyContext context = new SkillKeyContext();
        context.skillKey = key_text;
        button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new CategoryClosure(this, context).ReselectSkillCategory));
    }
    /// <summary>
    /// Stores the key and starts a repeating ShakeTween on the detail panel around an offset from
    /// its rest position. The level-max panel is placed at an offset and given a ShakeTween back to
    /// its rest position, then filled. Finally it queues ReturnToSelectedNode, which reverses the
    /// two panels when invoked.
    /// </summary>
    private void ShowLevelMaxSkill(string skill_key) {
        selected_skill_key = skill_key;
        skill_dimmed.ClearEffects();
        skill_dimmed.AddEffectWithRepeat(new ShakeTween((original_skill_detail_pos + new Vector4((float)EmbeddedResourceLoader.bxn(191145), (float)EmbeddedResourceLoader.bxn(191149), (float)EmbeddedResourceLoader.bxn(191153), (float)EmbeddedResourceLoader.bxn(191157))), EmbeddedResourceLoader.ste(191161)), (float)EmbeddedResourceLoader.bxn(191165), EmbeddedResourceLoader.bxn(191169) != 0);
        level_max_skill_area.ClearEffects();
        level_max_skill_area.SetPosition((original_level_max_area_pos + new Vector4((float)EmbeddedResourceLoader.bxn(191173), (float)EmbeddedResourceLoader.bxn(191177), (float)EmbeddedResourceLoader.bxn(191181), (float)EmbeddedResourceLoader.bxn(191185))));
        level_max_skill_area.SetVisible(EmbeddedResourceLoader.bxn(191189) != 0);
        level_max_skill_area.AddEffect(new ShakeTween(original_level_max_area_pos, EmbeddedResourceLoader.ste(191193)));
        this.UpdateLevelMaxSkill(skill_key);
        lobby_master.PushCallback(new CompilerGenerated.VoidCallback(ReturnToSelectedNode), new CompilerGenerated.AssetsLoadedCallable(UnloadSpriteData));
    }
    /// <summary>
    /// Fills the level-max panel for a goods key. It looks up the key's follow-up ids, writes one
    /// row per id that has chapter data, and builds the header from totals. All rows are hidden
    /// first; when the lookup returns null, the method returns with the rows hidden and the header
    /// and scroll area unchanged.
    /// </summary>
    private void UpdateLevelMaxSkill(string skill_key) {
        level_max_reward_item.SetItem(skill_key, EmbeddedResourceLoader.bxn(191197), EmbeddedResourceLoader.bxn(191201) != 0);
        int i = EmbeddedResourceLoader.bxn(191205);
        for (; (i < level_max_detail_nodes.Length); i += EmbeddedResourceLoader.bxn(191213)) {
            level_max_detail_nodes[i].SetVisible(EmbeddedResourceLoader.bxn(191209) != 0);
        }
        System.Collections.Generic.List<int> next_skill_ids = DataManager.fej().__nb35830652a472b4390cfd2ad(skill_key);
        if ((next_skill_ids == null)) {
            return;
        }
        // Both totals grow once per row that has chapter data. next_skill_total_need_honor adds
        // the GameConfig value each time, and next_skill_count adds each row's PlayerProgress
        // value. The header uses a different form when the count total is zero.
        float y_offset = EmbeddedResourceLoader.bxn(191217);
        int next_skill_total_need_honor = EmbeddedResourceLoader.bxn(191221);
        int next_skill_count = EmbeddedResourceLoader.bxn(191225);
        int hero_honor = GameConfig.rkb().__n7c755af07bf07d49e6e2361b();
        i = EmbeddedResourceLoader.bxn(191229);
        while (i < next_skill_ids.Count) {
            JDynamicText next_honor_text = (JDynamicText)(level_max_detail_nodes[i].FindChild(SecondaryResourceLoader.bxs(188653)));
            DFButton2 next_skill_button = (DFButton2)(level_max_detail_nodes[i].FindChild(SecondaryResourceLoader.bxs(223971)));
            // Rows and ids share the index i. An id without chapter data hides its row and does
            // not advance y_offset, so the later rows close the gap.
            ChapterData future_skill = DataManager.fej().__nb9540e7f07b10cab6fdfd23c(next_skill_ids[i]);
            if ((future_skill == null)) {
                level_max_detail_nodes[i].SetVisible(EmbeddedResourceLoader.bxn(191233) != 0);
            }
            else {
                // Row text: two chapter values, each plus a loaded amount, joined by separators,
                // followed by a localized name built from a prefix and the chapter's key.
                string next_desc = ((future_skill.__nc555eab45d08845ae9f10d45() + EmbeddedResourceLoader.bxn(191237))
                    + SecondaryResourceLoader.bxs(438)
                    + (future_skill.__n67586e98fad27da0b9968bc0(next_skill_ids[i], SecondaryResourceLoader.bxs(16668)) + EmbeddedResourceLoader.bxn(191241))
                    + SecondaryResourceLoader.bxs(435)
                    + LocaleSettings.ens().__n2b4c342f5433ebe591a1da77((SecondaryResourceLoader.bxs(99082) + future_skill.__n9652595f37edd08c51dfa265())));
                this.RegisterRewardButton(future_skill, skill_key, next_skill_button);
                int next_honor_value = PlayerProgress.mbt().__nc1d7ee327f42fac60c033cf6(next_skill_ids[i]);
                next_skill_total_need_honor = (next_skill_total_need_honor + hero_honor);
                next_skill_count = (next_skill_count + next_honor_value);
                string next_desc_tooltip = next_desc;
                // The same PlayerProgress check decides this row's suffix and, in
                // TryRequestReward, what the row's button does, so the text and the button agree.
                // A passing row shows progress numbers, and any other row shows a localized text.
                if (PlayerProgress.mbt().__necf588d27e7d26b5a05e4eef(future_skill.__n9652595f37edd08c51dfa265(), SecondaryResourceLoader.bxs(16668))) {
                    if ((next_honor_value == 0)) {
                        next_desc_tooltip = (next_desc_tooltip + (SecondaryResourceLoader.bxs(224002) + hero_honor + SecondaryResourceLoader.bxs(224049)));
                    }
                    else {
                        next_desc_tooltip = (next_desc_tooltip + (SecondaryResourceLoader.bxs(224052) + next_honor_value + SecondaryResourceLoader.bxs(930) + hero_honor + SecondaryResourceLoader.bxs(224049)));
                    }

                }
                else {
                    next_desc_tooltip = (next_desc_tooltip + (SecondaryResourceLoader.bxs(435) + LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(224057))));
                }

                next_honor_text.SetText(next_desc_tooltip);
                level_max_detail_nodes[i].SetPosition(new Vector4(EmbeddedResourceLoader.ste(191245), (float)EmbeddedResourceLoader.bxn(191249), (float)EmbeddedResourceLoader.bxn(191253), (-y_offset)));
                level_max_detail_nodes[i].SetSize(new Vector4((float)EmbeddedResourceLoader.bxn(191257), (float)EmbeddedResourceLoader.bxn(191261), (float)EmbeddedResourceLoader.bxn(191265), (float)EmbeddedResourceLoader.bxn(191269)));
                level_max_detail_nodes[i].SetVisible(EmbeddedResourceLoader.bxn(191273) != 0);
                // Rows are spaced by a loaded step. The final y_offset becomes the scroll area's
                // minimum content length.
                y_offset = (y_offset + EmbeddedResourceLoader.bxn(191277));
                level_max_detail_nodes[i].SetVisible(EmbeddedResourceLoader.bxn(191281) != 0);
            }
            i += EmbeddedResourceLoader.bxn(191285);
        }

        for (; (i < level_max_detail_nodes.Length); i += EmbeddedResourceLoader.bxn(191293)) {
            level_max_detail_nodes[i].SetVisible(EmbeddedResourceLoader.bxn(191289) != 0);
        }
        // The header starts with a localized title and a separator; the totals follow in one of
        // two forms.
        string sp_tooltip_text = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(224104)) + SecondaryResourceLoader.bxs(4);
        if ((next_skill_count == 0))
        {
            sp_tooltip_text = (sp_tooltip_text + (SecondaryResourceLoader.bxs(224173) + next_skill_total_need_honor + SecondaryResourceLoader.bxs(224049)));
        }
        else {
            sp_tooltip_text = (sp_tooltip_text + (SecondaryResourceLoader.bxs(185575) + next_skill_count + SecondaryResourceLoader.bxs(930) + next_skill_total_need_honor + SecondaryResourceLoader.bxs(224049)));
        }

        level_max_skill_name_text.SetText(sp_tooltip_text);
        // The scroll area is sized to the rows written, laid out again, and set to a loaded scroll
        // value.
        level_max_skill_area_content.SetContentMinLength(y_offset);
        level_max_skill_area_content.OnLayoutChanged();
        level_max_skill_area_content.SetScrollValue((float)EmbeddedResourceLoader.bxn(191297));
    }
    /// <summary>
    /// Binds the row button to RewardClosure, with the chapter and the goods key it was listed
    /// under.
    /// </summary>
    private void RegisterRewardButton(ChapterData future_skill, string key_text, JObject node_button) {
        RewardBindingContext context = new RewardBindingContext();
        context.rewardData = future_skill;
        context.rewardKey = key_text;
        node_button.__n1e41fa5a397c649fafed65ef(new CompilerGenerated.VoidCallback(new RewardClosure(this, context).TryRequestReward));
    }
    /// <summary>
    /// Shows a scrollable help message with an empty argument array of loaded length and no
    /// callback.
    /// </summary>
    internal void ShowTreeHelp() {
        DFOverlay.GetInstance().ShowScrollMessage(SecondaryResourceLoader.bxs(224218), new string[EmbeddedResourceLoader.bxn(191301)], null);
    }
    /// <summary>
    /// Shows a message with empty arguments and no callback; no request is sent from here.
    /// </summary>
    internal void ShowResetConfirm() {
        DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(224249), new string[EmbeddedResourceLoader.bxn(191305)], null);
    }
    /// <summary>
    /// Empty assets-loaded callable paired with ApplyZoomPosition in ReloadTree.
    /// </summary>
    internal void ReleaseSpriteData(System.Collections.Generic.List<tk2dSpriteCollectionData> collections, System.Collections.Generic.List<tk2dSpriteAnimation> animations) {
    }
    /// <summary>
    /// Looks up selected_skill_id in skill_nodes and refreshes the detail panel when a node
    /// matches. It then shows the panel with a ShakeTween to its rest position and starts a
    /// repeating ShakeTween on the level-max panel around an offset position. When no node matches,
    /// the panel is shown with its old content.
    /// </summary>
    internal void RestoreSelectedNode() {
        DFSkillTreePanel.DFSkillTreeNode selected = null;
        for (int i = EmbeddedResourceLoader.bxn(191309); (i < skill_nodes.Count); i += EmbeddedResourceLoader.bxn(191313)) {
            if ((skill_nodes[i].skill_id == selected_skill_id)) {
                selected = skill_nodes[i];
                break;
            }
        }
        if ((selected != null)) {
            this.UpdateDetailSkill(selected);
        }

        skill_dimmed.ClearEffects();
        skill_dimmed.SetVisible(EmbeddedResourceLoader.bxn(191317) != 0);
        skill_dimmed.AddEffect(new ShakeTween(original_skill_detail_pos, EmbeddedResourceLoader.ste(191321)));
        level_max_skill_area.ClearEffects();
        level_max_skill_area.AddEffectWithRepeat(new ShakeTween((original_level_max_area_pos + new Vector4((float)EmbeddedResourceLoader.bxn(191325), (float)EmbeddedResourceLoader.bxn(191329), (float)EmbeddedResourceLoader.bxn(191333), (float)EmbeddedResourceLoader.bxn(191337))), EmbeddedResourceLoader.ste(191341)), (float)EmbeddedResourceLoader.bxn(191345), EmbeddedResourceLoader.bxn(191349) != 0);
    }
    /// <summary>
    /// Empty assets-loaded callable paired with RestoreSelectedNode in ReloadTree.
    /// </summary>
    internal void ApplySpriteData(System.Collections.Generic.List<tk2dSpriteCollectionData> collections, System.Collections.Generic.List<tk2dSpriteAnimation> animations) {
    }
    /// <summary>
    /// Empty assets-loaded callable paired with ApplyZoomOnClose in SelectNode.
    /// </summary>
    internal void ClearSpriteData(System.Collections.Generic.List<tk2dSpriteCollectionData> collections, System.Collections.Generic.List<tk2dSpriteAnimation> animations) {
    }
    /// <summary>
    /// Passed to the post-learn overlay as its close callback.
    /// </summary>
    internal void CloseOverlay() {
        DFOverlay.GetInstance().CloseMessage();
    }
    /// <summary>
    /// Same steps as RestoreSelectedNode. ShowLevelMaxSkill queues it to bring the detail panel
    /// back in front of the level-max panel.
    /// </summary>
    internal void ReturnToSelectedNode() {
        DFSkillTreePanel.DFSkillTreeNode selected = null;
        for (int i = EmbeddedResourceLoader.bxn(191353); (i < skill_nodes.Count); i += EmbeddedResourceLoader.bxn(191357)) {
            if ((skill_nodes[i].skill_id == selected_skill_id)) {
                selected = skill_nodes[i];
                break;
            }
        }
        if ((selected != null)) {
            this.UpdateDetailSkill(selected);
        }

        skill_dimmed.ClearEffects();
        skill_dimmed.SetVisible(EmbeddedResourceLoader.bxn(191361) != 0);
        skill_dimmed.AddEffect(new ShakeTween(original_skill_detail_pos, EmbeddedResourceLoader.ste(191365)));
        level_max_skill_area.ClearEffects();
        level_max_skill_area.AddEffectWithRepeat(new ShakeTween((original_level_max_area_pos + new Vector4((float)EmbeddedResourceLoader.bxn(191369), (float)EmbeddedResourceLoader.bxn(191373), (float)EmbeddedResourceLoader.bxn(191377), (float)EmbeddedResourceLoader.bxn(191381))), EmbeddedResourceLoader.ste(191385)), (float)EmbeddedResourceLoader.bxn(191389), EmbeddedResourceLoader.bxn(191393) != 0);
    }
    /// <summary>
    /// Empty assets-loaded callable paired with ReturnToSelectedNode.
    /// </summary>
    internal void UnloadSpriteData(System.Collections.Generic.List<tk2dSpriteCollectionData> collections, System.Collections.Generic.List<tk2dSpriteAnimation> animations) {
    }
    /// <summary>
    /// Layout and data record for one node. UpdateNode and the detail panel read it, and the parent
    /// link is used both to draw the connecting lines and to test whether the parent is claimed.
    /// </summary>
    [Serializable]
    internal sealed class DFSkillTreeNode {
        /// <summary>
        /// Number of steps from the area's root, which sets the node's y position.
        /// </summary>
        public int depth;
        /// <summary>
        /// Count of multi-child branchings on the path from the root. PushNode scales the sideways
        /// step by it.
        /// </summary>
        public int split_count;
        /// <summary>
        /// Horizontal position. A single child shares its parent's value.
        /// </summary>
        public float offset;
        /// <summary>
        /// Null for an area root.
        /// </summary>
        public DFSkillTreePanel.DFSkillTreeNode parent_node;
        public int area;
        public bool claimed;
        public int skill_id;
        /// <summary>
        /// Shared data dictionary from the tree data. UpdateNode adds a cached goods-key list to
        /// it.
        /// </summary>
        public Dictionary<string, object> skill;
        
        public DFSkillTreeNode(int depth, int split_count, float offset, DFSkillTreePanel.DFSkillTreeNode parent_node) {
            this.depth = depth;
            this.split_count = split_count;
            this.offset = offset;
            this.parent_node = parent_node;
        }
    }
    /// <summary>
    /// Holders for state captured by the closures below. A fresh holder is made per call, so
    /// separate handlers never share one.
    /// </summary>
    [Serializable]
    internal sealed class NodeLinkContext {
        internal JObject node;
        
        public NodeLinkContext() {
        }
    }
    [Serializable]
    internal sealed class NodeAnimContext {
        internal JObject node;
        
        public NodeAnimContext() {
        }
    }
    [Serializable]
    internal sealed partial class SelectedNodeCapture {
        /// <summary>
        /// The node that the select handler passes to SelectNode.
        /// </summary>
        internal DFSkillTreePanel.DFSkillTreeNode qlj;
        public SelectedNodeCapture() {
        }
    }
    /// <summary>
    /// State of one UpdateDetailSkill call, shared with LearnConfirmClosure, LearnRequestClosure
    /// and ResetResponseClosure.
    /// </summary>
    [Serializable]
    internal sealed class SkillDetailContext {
        internal Dictionary<string, object> skillData;
        
        internal int index;
        
        /// <summary>
        /// Point cost, shown in the confirm popup.
        /// </summary>
        internal int cost;
        
        /// <summary>
        /// Effect description from GenerateTooltipText. It is null when no effect key matched.
        /// </summary>
        internal string requirementText;
        
        public SkillDetailContext() {
        }
    }
    [Serializable]
    internal sealed class SkillKeyContext {
        internal string skillKey;
        
        public SkillKeyContext() {
        }
    }
    [Serializable]
    internal sealed class RewardBindingContext {
        internal ChapterData rewardData;
        
        internal string rewardKey;
        
        public RewardBindingContext() {
        }
    }
    /// <summary>
    /// Queued by ReloadTree; its method has the same body as ZoomResetClosure's.
    /// </summary>
    [Serializable]
    internal sealed class ZoomRestoreClosure {
        internal UnityEngine.Vector3 savedPosition;
        
        internal DFSkillTreePanel owner;
        
        internal float savedZ;
        
        public ZoomRestoreClosure(UnityEngine.Vector3 savedPosition, DFSkillTreePanel owner, float savedZ) {
            this.savedPosition = savedPosition;
            this.owner = owner;
            this.savedZ = savedZ;
        }
        
        /// <summary>
        /// Hides the detail panel, moves the check popup back to a loaded depth while keeping its x
        /// and y, and ends the pool's scroll state. The constructor's values are overwritten before
        /// they are read.
        /// </summary>
        public void ApplyZoomPosition() {
            this.owner.skill_dimmed.SetVisible(EmbeddedResourceLoader.bxn(191409) != 0);
            this.savedZ = EmbeddedResourceLoader.ste(191413);
            this.savedPosition = this.owner.check_popup.cachedTransform.localPosition;
            this.savedPosition.z = this.savedZ;
            this.owner.check_popup.cachedTransform.localPosition = this.savedPosition;
            this.owner.canvas_pool.OnEndScroll();
        }
    }
    /// <summary>
    /// Callback target that restarts AnimateLink on the captured node, which keeps the link
    /// animation repeating.
    /// </summary>
    [Serializable]
    internal sealed class LinkAnimationClosure {
        internal DFSkillTreePanel.NodeLinkContext context;
        
        internal DFSkillTreePanel owner;
        
        public LinkAnimationClosure(DFSkillTreePanel.NodeLinkContext context, DFSkillTreePanel owner) {
            this.context = context;
            this.owner = owner;
        }
        
        public void RefreshLinkedNode() {
            this.owner.AnimateLink(this.context.node);
        }
    }
    /// <summary>
    /// Second callback of the node loop; calling AnimateNode restarts the loop.
    /// </summary>
    [Serializable]
    internal sealed class NodeAnimationClosure {
        internal DFSkillTreePanel.NodeAnimContext context;
        
        internal DFSkillTreePanel owner;
        
        public NodeAnimationClosure(DFSkillTreePanel.NodeAnimContext context, DFSkillTreePanel owner) {
            this.context = context;
            this.owner = owner;
        }
        
        public void ShowNodeDetails() {
            this.owner.AnimateNode(this.context.node);
        }
    }
    [Serializable]
    internal sealed class NodeInClosure {
        internal DFSkillTreePanel owner;
        
        internal DFSkillTreePanel.NodeAnimContext context;
        
        public NodeInClosure(DFSkillTreePanel owner, DFSkillTreePanel.NodeAnimContext context) {
            this.owner = owner;
            this.context = context;
        }
        
        /// <summary>
        /// Adds the second ScaleTween of the node loop and chains NodeAnimationClosure as its
        /// callback.
        /// </summary>
        public void AnimateNodeInAndRefresh() {
            this.context.node.AddEffectWithDurationAndCallback(new ScaleTween(EmbeddedResourceLoader.ste(191417), (float)EmbeddedResourceLoader.bxn(191421), (float)EmbeddedResourceLoader.bxn(191425)), (float)EmbeddedResourceLoader.bxn(191429), EmbeddedResourceLoader.bxn(191433) != 0, new CompilerGenerated.VoidCallback(new NodeAnimationClosure(this.context, this.owner).ShowNodeDetails));
        }
    }
    [Serializable]
    internal sealed class NodeSelectClosure {
        internal DFSkillTreePanel owner;
        
        internal DFSkillTreePanel.SelectedNodeCapture context;
        
        public NodeSelectClosure(DFSkillTreePanel owner, DFSkillTreePanel.SelectedNodeCapture context) {
            this.owner = owner;
            this.context = context;
        }
        
        /// <summary>
        /// Select handler bound to each node button in UpdateNode.
        /// </summary>
        public void SelectNodeFromButton() {
            this.owner.SelectNode(this.context.qlj);
        }
    }
    /// <summary>
    /// Queued by SelectNode. When lobby_master invokes it, it reverses the depth and scroll changes
    /// SelectNode made.
    /// </summary>
    [Serializable]
    internal sealed class ZoomResetClosure {
        internal UnityEngine.Vector3 savedPosition;
        
        internal DFSkillTreePanel owner;
        
        internal float savedZ;
        
        public ZoomResetClosure(UnityEngine.Vector3 savedPosition, DFSkillTreePanel owner, float savedZ) {
            this.savedPosition = savedPosition;
            this.owner = owner;
            this.savedZ = savedZ;
        }
        
        public void ApplyZoomOnClose() {
            this.owner.skill_dimmed.SetVisible(EmbeddedResourceLoader.bxn(191437) != 0);
            this.savedZ = EmbeddedResourceLoader.ste(191441);
            this.savedPosition = this.owner.check_popup.cachedTransform.localPosition;
            this.savedPosition.z = this.savedZ;
            this.owner.check_popup.cachedTransform.localPosition = this.savedPosition;
            this.owner.canvas_pool.OnEndScroll();
        }
    }
    /// <summary>
    /// Handles the learn request's reply using the context of the detail view that started it.
    /// </summary>
    [Serializable]
    internal sealed class ResetResponseClosure {
        internal DFSkillTreePanel.SkillDetailContext context;
        
        internal DFSkillTreePanel owner;
        
        public ResetResponseClosure(DFSkillTreePanel.SkillDetailContext context, DFSkillTreePanel owner) {
            this.context = context;
            this.owner = owner;
        }
        
        /// <summary>
        /// Loading is hidden in every case. On an error message or an unexpected code, the resolved
        /// message is shown and the method returns without changing any state.
        /// </summary>
        public void HandleResetResponse(object message, int code, Dictionary<string, object> reply) {
            DFOverlay.GetInstance().HideLoading();
            if ((RuntimeServices.ToBool(message) || (code != EmbeddedResourceLoader.bxn(191445)))) {
                DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(message, reply), new string[EmbeddedResourceLoader.bxn(191449)], null);
                return;
            }
            // A successful reply is applied to PlayerProgress and the lobby is refreshed even when
            // the reply lacks the data key. The tree rebuild and result overlay happen only when
            // the key is present.
            PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(reply);
            this.owner.lobby_master.RefreshLobby();
            if (reply.ContainsKey(SecondaryResourceLoader.bxs(156383))) {
                Dictionary<string, object> data = reply[SecondaryResourceLoader.bxs(156383)] as Dictionary<string, object>;
                System.Collections.Generic.Dictionary<int, int> sp_updates = null;
                if (data != null) {
                    // Reply keys and values are parsed to integers into an id-to-value map. When
                    // the data is not a dictionary, the map stays null and is passed on as null.
                    System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>(data.Keys);
                    sp_updates = new System.Collections.Generic.Dictionary<int, int>();
                    for (this.context.index = EmbeddedResourceLoader.bxn(191453); (this.context.index < keys.Count); this.context.index = this.context.index + EmbeddedResourceLoader.bxn(191457)) {
                        sp_updates[DefaultOptions.cle(keys[this.context.index])] = DefaultOptions.cle(data[keys[this.context.index]]);
                    }
                }
                this.owner.hero.__nd0e0ac21f98f0adaa987fd20(sp_updates);
                // The tree is rebuilt with loaded flags for mgr_working and the scroll reset,
                // using the current panel_y; this clears the selection. One callback is then
                // popped from lobby_master before the fireworks and the result overlay.
                this.owner.ShowTree(this.owner.hero, EmbeddedResourceLoader.bxn(191461) != 0, EmbeddedResourceLoader.bxn(191465) != 0, this.owner.panel_y);
                this.owner.lobby_master.PopCallback();
                DFOverlay.GetInstance().PlayFireworks();
                // The overlay receives the learned skill's effect dictionary, its description and
                // the hero, with CloseOverlay to dismiss it.
                DFOverlay.GetInstance().__nc0f5813fb8b24dee6b05b2e0(this.context.skillData[SecondaryResourceLoader.bxs(114324)] as Dictionary<string, object>, this.context.requirementText, this.owner.hero, new CompilerGenerated.VoidCallback(this.owner.CloseOverlay));
            }
        }
    }
    [Serializable]
    internal sealed class LearnRequestClosure {
        internal DFSkillTreePanel owner;
        
        internal DFSkillTreePanel.SkillDetailContext context;
        
        public LearnRequestClosure(DFSkillTreePanel owner, DFSkillTreePanel.SkillDetailContext context) {
            this.owner = owner;
            this.context = context;
        }
        
        /// <summary>
        /// Closes the confirm popup and shows loading, then sends the request with a hero value and
        /// the skill's id. The reply goes to ResetResponseClosure with the same context.
        /// </summary>
        public void SendSkillLearnRequest() {
            DFOverlay.GetInstance().CloseConfirmPopup();
            DFOverlay.GetInstance().ShowLoading();
            DFNetwork.GetInstance().RequestSlotPairCoroutine(this.owner.hero.__ndbc1b4c900ffe48d575b5da5(), DefaultOptions.cle(this.context.skillData[SecondaryResourceLoader.bxs(100276)]), DFNetwork.EXCEPTION_YESNO_RESET, new CompilerGenerated.ErrorCallback(new ResetResponseClosure(this.context, this.owner).HandleResetResponse));
        }
    }
    [Serializable]
    internal sealed class LearnConfirmClosure {
        internal DFSkillTreePanel owner;
        
        internal DFSkillTreePanel.SkillDetailContext context;
        
        public LearnConfirmClosure(DFSkillTreePanel owner, DFSkillTreePanel.SkillDetailContext context) {
            this.owner = owner;
            this.context = context;
        }
        
        /// <summary>
        /// The confirm popup shows the effect description and the cost. Only accepting sends the
        /// request, because the second callback is null.
        /// </summary>
        public void ShowLearnConfirm() {
            DFOverlay overlay = DFOverlay.GetInstance();
            string confirm_key = SecondaryResourceLoader.bxs(224320);
            string[] confirm_args = new string[EmbeddedResourceLoader.bxn(191469)];
            confirm_args[EmbeddedResourceLoader.bxn(191473)] = this.context.requirementText;
            confirm_args[EmbeddedResourceLoader.bxn(191477)] = this.context.cost.ToString();
            overlay.ShowConfirmPopup(confirm_key, confirm_args, new CompilerGenerated.VoidCallback(new LearnRequestClosure(this.owner, this.context).SendSkillLearnRequest), (Boo.Lang.ICallable)null);
        }
    }
    [Serializable]
    internal sealed class CategoryClosure {
        internal DFSkillTreePanel owner;
        
        internal DFSkillTreePanel.SkillKeyContext context;
        
        public CategoryClosure(DFSkillTreePanel owner, DFSkillTreePanel.SkillKeyContext context) {
            this.owner = owner;
            this.context = context;
        }
        
        /// <summary>
        /// Opens the level-max panel for the captured goods key.
        /// </summary>
        public void ReselectSkillCategory() {
            this.owner.ShowLevelMaxSkill(this.context.skillKey);
        }
    }
    [Serializable]
    internal sealed class RewardClosure {
        internal DFSkillTreePanel owner;
        
        internal DFSkillTreePanel.RewardBindingContext context;
        
        public RewardClosure(DFSkillTreePanel owner, DFSkillTreePanel.RewardBindingContext context) {
            this.owner = owner;
            this.context = context;
        }
        
        /// <summary>
        /// While mgr_working is set, this shows the same message UpdateDetailSkill uses for that
        /// flag. Otherwise, the PlayerProgress check also used for the row text chooses between
        /// asking lobby_master to open the chapter with the goods key and showing a message.
        /// </summary>
        public void TryRequestReward() {
            if (this.owner.mgr_working) {
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(223912), new string[EmbeddedResourceLoader.bxn(191481)], null);
            }
            else if (PlayerProgress.mbt().__necf588d27e7d26b5a05e4eef(this.context.rewardData.__n9652595f37edd08c51dfa265(), SecondaryResourceLoader.bxs(16668))) {
                this.owner.lobby_master.__n0a958ab6cf3ee6df451fd2db(this.context.rewardData.__n9652595f37edd08c51dfa265(), this.context.rewardKey);
            }
            else {
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(224387), new string[EmbeddedResourceLoader.bxn(191485)], null);
            }
        }
    }
}
