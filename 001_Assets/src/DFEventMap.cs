/*
 * Builds and refreshes a branching reward map for the current event. RebuildMap reads the event's
 * records from DataManager, and branchOffMap lays them out recursively as a tree of DFEventMapNode
 * entries in node_list. The resulting positions, links and offsets go to event_pool, which calls
 * eventNodeInit for each record to wire its button, pipes and labels. Tapping a node runs
 * ClaimHandler, then RetryHandler sends the request and MapResponseHandler applies the reply and
 * rebuilds the map. The scratch section follows the same confirm, request and rebuild path through
 * RefreshHandler, RequestMapReload and HandleMapLoaded, and both reply paths call lobby_master, so
 * SetLobbyMaster must run before any successful reply.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;
using UnityEngine;

[Serializable]
public class DFEventMap : JObject
{
	/// <summary>
	/// Horizontal position of the root column. A node's x is Starting_X plus horizontal_step times
	/// its depth, so a node at depth 2 sits two steps to the right of it.
	/// </summary>
	[NonSerialized]
	private static float Starting_X = EmbeddedResourceLoader.bxn(96901);

	/// <summary>
	/// Distance between depth columns. eventNodeInit also uses it to size and place the pipes that
	/// link a node to its parent.
	/// </summary>
	[NonSerialized]
	private static float horizontal_step = EmbeddedResourceLoader.bxn(96905);

	/// <summary>
	/// Base vertical gap between the arms of a split. branchOffMap scales it once for each split
	/// already on the path, so deeper splits spread by a different amount.
	/// </summary>
	[NonSerialized]
	private static float jump_step = EmbeddedResourceLoader.bxn(96909);

	/// <summary>
	/// Layout record for one event entry. It is stored in node_list at the same index as its record
	/// in the event data array.
	/// </summary>
	[Serializable]
	internal sealed class DFEventMapNode
	{
		/// <summary>
		/// Number of links from the root. Each child gets its parent's depth plus a fixed
		/// increment.
		/// </summary>
		public int depth;

		/// <summary>
		/// Number of splitting parents on the path from the root. It grows only when a parent has
		/// more children than a threshold, and it sets how often jump_step is scaled.
		/// </summary>
		public int split_count;

		/// <summary>
		/// Vertical position. A child inherits it from its parent and shifts it only at a split, so
		/// a straight run of nodes stays on one row.
		/// </summary>
		public float y_offset;

		/// <summary>
		/// Index of the parent in node_list. RebuildMap and eventNodeInit compare it against a
		/// threshold to tell the root from a child.
		/// </summary>
		public int parent_index;

		/// <summary>
		/// Filled from PlayerProgress for the record's id when the tree is built. It decides
		/// highlighting, pipe color and whether child buttons are enabled.
		/// </summary>
		public bool claimed;

		public DFEventMapNode(int depth, int split_count, float y_offset, int parent_index)
		{
			this.depth = depth;
			this.split_count = split_count;
			this.y_offset = y_offset;
			this.parent_index = parent_index;
		}
	}

	/// <summary>
	/// Per-node state captured when event_pool initializes a node. ClaimHandler, RetryHandler and
	/// MapResponseHandler share it, so the whole claim flow uses the cost, id and parent seen at
	/// build time.
	/// </summary>
	[Serializable]
	internal sealed class NodeContext
	{
		/// <summary>
		/// Full record array for the event. nodeIndex selects this node's record when the claim
		/// result is shown.
		/// </summary>
		internal Dictionary<string, object>[] records;

		internal int cost;

		/// <summary>
		/// Record id sent with the claim request and reported to ScreenTracker on success.
		/// </summary>
		internal int claimId;

		internal int nodeIndex;

		/// <summary>
		/// Null for the root. Otherwise it is the parent's layout node, whose claimed flag
		/// ConfirmClaim checks.
		/// </summary>
		internal DFEventMapNode parentNode;
	}

	/// <summary>
	/// Holds the count read by scratchSetup, so RefreshHandler compares against the value that was
	/// on screen.
	/// </summary>
	[Serializable]
	internal sealed class StatusData
	{
		internal int availableCount;
	}

	/// <summary>
	/// Completion handler for a node claim. It keeps both the map and the node context so the reply
	/// can rebuild the map and show this node's result.
	/// </summary>
	[Serializable]
	internal sealed class MapResponseHandler
	{
		internal DFEventMap owner;

		internal NodeContext context;

		public MapResponseHandler(DFEventMap owner, NodeContext context)
		{
			this.owner = owner;
			this.context = context;
		}

		/// <summary>
		/// Loading is hidden first in every case. An error object, or a status other than the
		/// expected one, shows the resolved message and leaves the map unchanged. On success it
		/// sends a tracking event with the claim id, passes the response to PlayerProgress,
		/// rebuilds, refreshes the lobby and shows the result built from this node's record and the
		/// response.
		/// </summary>
		public void HandleRetryResult(object error, int status, Dictionary<string, object> response)
		{
			DFOverlay.GetInstance().HideLoading();
			if (RuntimeServices.ToBool(error) || status != EmbeddedResourceLoader.bxn(96913))
			{
				DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[EmbeddedResourceLoader.bxn(96917)], null);
				return;
			}
			ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(122188), SecondaryResourceLoader.bxs(122470), context.claimId.ToString(), EmbeddedResourceLoader.bxn(96921));
			PlayerProgress.mbt().__nb9540e7f07b10cab6fdfd23c(SecondaryResourceLoader.bxs(122188));
			PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(response);
			// This must follow the PlayerProgress update, because the rebuild reads the claimed
			// flags and the per-event value from PlayerProgress.
			owner.RebuildMap();
			owner.lobby_master.RefreshLobby();
			DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(StringTable2.rki(context.records[context.nodeIndex], response), SecondaryResourceLoader.bxs(109138), null);
		}
	}

	/// <summary>
	/// Confirm action for a node claim. It wraps the same context in a MapResponseHandler so the
	/// reply still refers to this node.
	/// </summary>
	[Serializable]
	internal sealed class RetryHandler
	{
		internal NodeContext context;

		internal DFEventMap owner;

		public RetryHandler(NodeContext context, DFEventMap owner)
		{
			this.context = context;
			this.owner = owner;
		}

		/// <summary>
		/// Loading is shown before the request, so the HideLoading in HandleRetryResult always has
		/// a matching ShowLoading.
		/// </summary>
		public void RequestRetry()
		{
			DFOverlay.GetInstance().CloseConfirmPopup();
			DFOverlay.GetInstance().ShowLoading();
			DFNetwork.GetInstance().RequestPageCoroutine(owner.event_index, context.claimId, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(new MapResponseHandler(owner, context).HandleRetryResult));
		}
	}

	[Serializable]
	internal sealed class ClaimHandler
	{
		internal NodeContext context;

		internal DFEventMap owner;

		public ClaimHandler(NodeContext context, DFEventMap owner)
		{
			this.context = context;
			this.owner = owner;
		}

		/// <summary>
		/// Checks run in order. If the PlayerProgress value for the event is below the cost, one
		/// message is shown. Otherwise, if the parent is unclaimed, another message is shown. Only
		/// when both checks pass does a confirm popup with the cost appear. For example, with a
		/// value of 5 and a cost of 8 the first message appears and the parent is never checked.
		/// The root has no parentNode, so only the cost check applies to it.
		/// </summary>
		public void ConfirmClaim()
		{
			if (PlayerProgress.mbt().__n23262ad17bb267f2cdb7101d(owner.event_index) < context.cost)
			{
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(122500), new string[EmbeddedResourceLoader.bxn(96925)], null);
			}
			else if (context.parentNode != null && !context.parentNode.claimed)
			{
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(122553), new string[EmbeddedResourceLoader.bxn(96929)], null);
			}
			else
			{
				DFOverlay overlay = DFOverlay.GetInstance();
				string message = SecondaryResourceLoader.bxs(122622);
				// The argument array is sized by a constant, and the cost string is stored at a
				// constant slot for the message to format.
				string[] args = new string[EmbeddedResourceLoader.bxn(96933)];
				args[EmbeddedResourceLoader.bxn(96937)] = context.cost.ToString();
				overlay.ShowConfirmPopup(message, args, new VoidCallback(new RetryHandler(context, owner).RequestRetry), null);
			}
		}
	}

	/// <summary>
	/// Confirm step for the scratch button. It holds the StatusData built by the scratchSetup call
	/// that bound it.
	/// </summary>
	[Serializable]
	internal sealed class RefreshHandler
	{
		internal DFEventMap owner;

		internal StatusData status;

		public RefreshHandler(DFEventMap owner, StatusData status)
		{
			this.owner = owner;
			this.status = status;
		}

		/// <summary>
		/// Uses the same value check as ConfirmClaim but against availableCount and with no parent
		/// test. Confirming calls RequestMapReload on the owner.
		/// </summary>
		public void ConfirmRefresh()
		{
			if (PlayerProgress.mbt().__n23262ad17bb267f2cdb7101d(owner.event_index) < status.availableCount)
			{
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(122500), new string[EmbeddedResourceLoader.bxn(96941)], null);
			}
			else
			{
				DFOverlay overlay = DFOverlay.GetInstance();
				string message = SecondaryResourceLoader.bxs(122622);
				string[] args = new string[EmbeddedResourceLoader.bxn(96945)];
				args[EmbeddedResourceLoader.bxn(96949)] = status.availableCount.ToString();
				overlay.ShowConfirmPopup(message, args, new VoidCallback(owner.RequestMapReload), null);
			}
		}
	}

	/// <summary>
	/// Event id chosen by RebuildMap. Every DataManager, PlayerProgress and network call here uses
	/// it, so it must be set before node callbacks or handlers run.
	/// </summary>
	private int event_index;

	/// <summary>
	/// Indexed like the event record array. Records that branchOffMap never reaches stay null and
	/// are placed at Starting_X without a highlight.
	/// </summary>
	private DFEventMapNode[] node_list;

	private DFLobbyMaster lobby_master;

	private DFCanvasPool event_pool;

	private JSprite icon;

	private JDynamicText subtext;

	private JDynamicText bottom_subtext;

	/// <summary>
	/// Fixed set of highlight markers, so no more than this many nodes can be highlighted at once.
	/// </summary>
	private JObject[] node_pool;

	private JObject scratch_pool;

	private JSprite scratch_back;

	private JSimpleSprite scratch_fore;

	private JDynamicText scratch_amount;

	private JObject scratch_highlight;

	/// <summary>
	/// Caches child objects by path. Each node_pool entry is found by appending its index to a base
	/// path, so the prefab needs one child for every pool slot.
	/// </summary>
	public override void OnInitialize()
	{
		event_pool = (DFCanvasPool)FindChild(SecondaryResourceLoader.bxs(121753));
		subtext = (JDynamicText)FindByPath(SecondaryResourceLoader.bxs(121772));
		icon = (JSprite)FindByPath(SecondaryResourceLoader.bxs(121795));
		bottom_subtext = (JDynamicText)FindByPath(SecondaryResourceLoader.bxs(121818));
		DFButton2 button = (DFButton2)FindChild(SecondaryResourceLoader.bxs(121847));
		button.__n1e41fa5a397c649fafed65ef(new VoidCallback(ShowInfoPopup));
		node_pool = new JObject[EmbeddedResourceLoader.bxn(96145)];
		for (int i = EmbeddedResourceLoader.bxn(96149); i < node_pool.Length; i += EmbeddedResourceLoader.bxn(96153))
		{
			node_pool[i] = event_pool.FindByPath(SecondaryResourceLoader.bxs(121870) + i);
		}
		scratch_pool = event_pool.FindByPath(SecondaryResourceLoader.bxs(121921));
		scratch_back = (JSprite)scratch_pool.FindByPath(SecondaryResourceLoader.bxs(121988));
		scratch_fore = (JSimpleSprite)scratch_pool.FindByPath(SecondaryResourceLoader.bxs(122011));
		scratch_amount = (JDynamicText)scratch_pool.FindByPath(SecondaryResourceLoader.bxs(122044));
		scratch_highlight = event_pool.FindByPath(SecondaryResourceLoader.bxs(122065));
	}

	public virtual void SetLobbyMaster(DFLobbyMaster lobby_master)
	{
		this.lobby_master = lobby_master;
	}

	/// <summary>
	/// Rebuilds the whole view from the data layer. It picks the event, lays out the tree from a
	/// root record, builds per-record geometry and places highlight markers. It then fills the time
	/// text, hands the layout to event_pool, updates the header, icon and scratch section, and
	/// shows the map.
	/// </summary>
	public virtual void RebuildMap()
	{
		int first_index = DataManager.fej().__necb43e37e6d9a1fe4ea61cb8();
		event_index = first_index;
		Dictionary<string, object>[] event_data_list = DataManager.fej().__n465a2bc90d4b81f7bbea3071(first_index);
		node_list = new DFEventMapNode[event_data_list.Length];
		// The root is built with fixed values, and branchOffMap then fills in its descendants
		// depth-first.
		node_list[EmbeddedResourceLoader.bxn(96157)] = new DFEventMapNode(EmbeddedResourceLoader.bxn(96161), EmbeddedResourceLoader.bxn(96165), EmbeddedResourceLoader.bxn(96169), EmbeddedResourceLoader.bxn(96173));
		node_list[EmbeddedResourceLoader.bxn(96177)].claimed = PlayerProgress.mbt().__n2943c8f670f74549e133ab0a(event_index, DefaultOptions.cle(event_data_list[EmbeddedResourceLoader.bxn(96181)][SecondaryResourceLoader.bxs(122122)]));
		branchOffMap(EmbeddedResourceLoader.bxn(96185), EmbeddedResourceLoader.bxn(96189), event_data_list);
		// These three lists stay index-aligned with event_data_list, with one entry per record
		// including unreached ones, because eventNodeInit treats its index as a record index.
		List<Vector4> positions = new List<Vector4>();
		List<Vector4> links = new List<Vector4>();
		List<Vector2> offsets = new List<Vector2>();
		int shown_count = EmbeddedResourceLoader.bxn(96193);
		// Every marker is reset to the same visibility before any is placed, so markers from an
		// earlier rebuild do not linger.
		for (int i = EmbeddedResourceLoader.bxn(96197); i < node_pool.Length; i += EmbeddedResourceLoader.bxn(96205))
		{
			node_pool[i].SetVisible(EmbeddedResourceLoader.bxn(96201) != 0);
		}
		for (int j = EmbeddedResourceLoader.bxn(96209); j < event_data_list.Length; j += EmbeddedResourceLoader.bxn(96361))
		{
			if (RuntimeServices.EqualityOperator(node_list[j], null))
			{
				positions.Add(new Vector4(EmbeddedResourceLoader.bxn(96213), EmbeddedResourceLoader.ste(96217), Starting_X, EmbeddedResourceLoader.bxn(96221)));
				links.Add(new Vector4(EmbeddedResourceLoader.bxn(96225), EmbeddedResourceLoader.bxn(96229), EmbeddedResourceLoader.bxn(96233), EmbeddedResourceLoader.bxn(96237)));
				offsets.Add(new Vector2(EmbeddedResourceLoader.bxn(96241), EmbeddedResourceLoader.bxn(96245)));
				continue;
			}
			// A node's x comes from its depth and its y from y_offset. Root-style nodes get one
			// link shape; children get one that reaches back by horizontal_step toward the parent
			// column.
			positions.Add(new Vector4(EmbeddedResourceLoader.bxn(96249), EmbeddedResourceLoader.ste(96253), Starting_X + horizontal_step * node_list[j].depth, node_list[j].y_offset));
			if (node_list[j].parent_index < EmbeddedResourceLoader.bxn(96257))
			{
				links.Add(new Vector4(EmbeddedResourceLoader.bxn(96261), EmbeddedResourceLoader.bxn(96265), EmbeddedResourceLoader.bxn(96269), EmbeddedResourceLoader.bxn(96273)));
				offsets.Add(new Vector2(EmbeddedResourceLoader.bxn(96277), EmbeddedResourceLoader.ste(96281)));
			}
			else
			{
				links.Add(new Vector4(EmbeddedResourceLoader.bxn(96285), EmbeddedResourceLoader.bxn(96289), horizontal_step + EmbeddedResourceLoader.bxn(96293) + EmbeddedResourceLoader.bxn(96297), EmbeddedResourceLoader.bxn(96301)));
				offsets.Add(new Vector2(horizontal_step + EmbeddedResourceLoader.bxn(96305), EmbeddedResourceLoader.ste(96309)));
			}
			// Two rules set the flag: an unclaimed root, or an unclaimed child whose parent is
			// claimed. The cost check runs last, so when a record's cost is above the
			// PlayerProgress value it decides the final flag whatever the earlier rules chose.
			bool highlight = EmbeddedResourceLoader.bxn(96313) != 0;
			if (node_list[j].parent_index < EmbeddedResourceLoader.bxn(96317) && !node_list[j].claimed)
			{
				highlight = EmbeddedResourceLoader.bxn(96321) != 0;
			}
			else if (node_list[j].parent_index >= EmbeddedResourceLoader.bxn(96325))
			{
				DFEventMapNode parent_node = node_list[node_list[j].parent_index];
				if (!RuntimeServices.EqualityOperator(parent_node, null) && parent_node.claimed && !node_list[j].claimed)
				{
					highlight = EmbeddedResourceLoader.bxn(96329) != 0;
				}
			}
			if (DefaultOptions.cle(event_data_list[j][SecondaryResourceLoader.bxs(100407)]) > PlayerProgress.mbt().__n23262ad17bb267f2cdb7101d(event_index))
			{
				highlight = EmbeddedResourceLoader.bxn(96333) != 0;
			}
			// Markers are handed out in record order, and the rest are dropped once node_pool is
			// used up, so shown_count never passes the pool length.
			if (highlight && shown_count < node_pool.Length)
			{
				node_pool[shown_count].SetPosition(positions[j] + new Vector4(EmbeddedResourceLoader.bxn(96337), EmbeddedResourceLoader.bxn(96341), EmbeddedResourceLoader.bxn(96345), EmbeddedResourceLoader.bxn(96349)));
				node_pool[shown_count].SetVisible(EmbeddedResourceLoader.bxn(96353) != 0);
				shown_count += EmbeddedResourceLoader.bxn(96357);
			}
		}
		DateTime start_time = DataManager.fej().__na5b4ea356459799e7a686f0e(event_index);
		// Two times for the event, both formatted the same way and joined by a separator.
		bottom_subtext.SetText(start_time.ToString(SecondaryResourceLoader.bxs(122131)) + SecondaryResourceLoader.bxs(438) + DataManager.fej().__nf0d945d170deefb36bf8b325(event_index).ToString(SecondaryResourceLoader.bxs(122131)));
		// event_pool calls eventNodeInit for each node from here, so node_list and event_index
		// must already be current.
		event_pool.__neacf92248fb326c695e12781(positions, links, offsets, new ItemCallback(eventNodeInit));
		subtext.SetText(PlayerProgress.mbt().__n23262ad17bb267f2cdb7101d(event_index).ToString());
		string prefab = DataManager.fej().__n2e79bce0ab075da3ea0aaa8a(event_index);
		// A null prefab falls back to a default name. eventNodeInit repeats the same fallback, so
		// the icon and the cleared background match.
		if (prefab == null)
		{
			prefab = SecondaryResourceLoader.bxs(122154);
		}
		icon.SetSprite5(SecondaryResourceLoader.bxs(96446) + prefab);
		// The icon offset depends only on whether the prefab equals one specific name.
		if (prefab == SecondaryResourceLoader.bxs(122173))
		{
			icon.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(96365), EmbeddedResourceLoader.bxn(96369)));
		}
		else
		{
			icon.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(96373), EmbeddedResourceLoader.bxn(96377)));
		}
		scratchSetup();
		SetVisible(EmbeddedResourceLoader.bxn(96381) != 0);
		ScreenTracker.GetInstance().__nffe679bb831c95b67dc17819(SecondaryResourceLoader.bxs(122188));
	}

	/// <summary>
	/// Works depth-first: it reads a record's child id list, finds each child record by scanning
	/// for a matching id, creates its layout node under node_index and recurses. It stops at a
	/// depth limit, logging an error, or when a record has no child list. A child reached twice is
	/// overwritten by the later visit.
	/// </summary>
	private void branchOffMap(int node_index, int depth, Dictionary<string, object>[] event_data_list)
	{
		if (depth >= EmbeddedResourceLoader.bxn(96385))
		{
			Debug.LogError(SecondaryResourceLoader.bxs(122205));
			return;
		}
		Dictionary<string, object> dictionary = event_data_list[node_index];
		int[] child_ids = null;
		if (dictionary.ContainsKey(SecondaryResourceLoader.bxs(122308)))
		{
			child_ids = DefaultOptions.stm(dictionary[SecondaryResourceLoader.bxs(122308)]);
		}
		if (child_ids == null)
		{
			return;
		}
		DFEventMapNode parent_node = node_list[node_index];
		// A parent counts as a split only when it has more child ids than a threshold.
		bool is_split = child_ids.Length > EmbeddedResourceLoader.bxn(96389);
		for (int i = EmbeddedResourceLoader.bxn(96393); i < child_ids.Length; i += EmbeddedResourceLoader.bxn(96445))
		{
			// Only children below a fixed position in the id list are placed, and further ids are
			// ignored.
			if (i >= EmbeddedResourceLoader.bxn(96397))
			{
				continue;
			}
			int child_index = EmbeddedResourceLoader.bxn(96401);
			// Linear scan over all records for each child id. The check after it skips an id that
			// found no usable match.
			for (int j = EmbeddedResourceLoader.bxn(96405); j < event_data_list.Length; j += EmbeddedResourceLoader.bxn(96409))
			{
				if (DefaultOptions.cle(event_data_list[j][SecondaryResourceLoader.bxs(122122)]) == child_ids[i])
				{
					child_index = j;
					break;
				}
			}
			if (child_index < EmbeddedResourceLoader.bxn(96413))
			{
				continue;
			}
			int child_depth = depth + EmbeddedResourceLoader.bxn(96417);
			int split_count = parent_node.split_count;
			float y_offset = parent_node.y_offset;
			// At a split, the step is jump_step multiplied by a constant factor once for each
			// split already on the path. It is then applied with one multiplier for the first
			// child and another for the rest. For a parent with split_count 2 the factor is
			// applied twice, and the child's split_count becomes the parent's plus an increment. A
			// lone child inherits both values unchanged.
			if (is_split)
			{
				float step = jump_step;
				for (int k = EmbeddedResourceLoader.bxn(96421); k < parent_node.split_count; k += EmbeddedResourceLoader.bxn(96429))
				{
					step *= EmbeddedResourceLoader.ste(96425);
				}
				y_offset += step * ((i != 0) ? EmbeddedResourceLoader.bxn(96437) : EmbeddedResourceLoader.bxn(96433));
				split_count += EmbeddedResourceLoader.bxn(96441);
			}
			node_list[child_index] = new DFEventMapNode(child_depth, split_count, y_offset, node_index);
			// claimed is set before recursing, and it is read later by ConfirmClaim and
			// eventNodeInit through the parent reference.
			node_list[child_index].claimed = PlayerProgress.mbt().__n2943c8f670f74549e133ab0a(event_index, DefaultOptions.cle(event_data_list[child_index][SecondaryResourceLoader.bxs(122122)]));
			branchOffMap(child_index, child_depth, event_data_list);
		}
	}

	public virtual void ShowMap()
	{
		SetVisible(EmbeddedResourceLoader.bxn(96449) != 0);
	}

	/// <summary>
	/// Callback from event_pool for one record. It builds a NodeContext, binds the button to a
	/// ClaimHandler, fills the reward item, draws the pipe back to the parent and sets the cost or
	/// cleared label. It re-reads the record array from DataManager instead of reusing the array
	/// from RebuildMap.
	/// </summary>
	private void eventNodeInit(int index, JObject node_object)
	{
		NodeContext context = new NodeContext();
		context.nodeIndex = index;
		context.records = DataManager.fej().__n465a2bc90d4b81f7bbea3071(event_index);
		DFButton2 button = (DFButton2)node_object.FindChild(SecondaryResourceLoader.bxs(14414));
		context.cost = DefaultOptions.cle(context.records[context.nodeIndex][SecondaryResourceLoader.bxs(100407)]);
		context.claimId = DefaultOptions.cle(context.records[context.nodeIndex][SecondaryResourceLoader.bxs(122122)]);
		DFEventMapNode node = node_list[context.nodeIndex];
		context.parentNode = null;
		if (node.parent_index >= EmbeddedResourceLoader.bxn(96453))
		{
			context.parentNode = node_list[node.parent_index];
		}
		button.__n1e41fa5a397c649fafed65ef(new VoidCallback(new ClaimHandler(context, this).ConfirmClaim));
		DFRewardItem reward_item = (DFRewardItem)node_object.FindByPath(SecondaryResourceLoader.bxs(122317));
		reward_item.__nd41ab920863795a707bd1797(context.records[context.nodeIndex]);
		JSprite connect_pipe_bg = (JSprite)node_object.FindByPath(SecondaryResourceLoader.bxs(122332));
		JSprite connect_pipe_fore = (JSprite)node_object.FindByPath(SecondaryResourceLoader.bxs(122341));
		JSprite pipe_link = (JSprite)node_object.FindByPath(SecondaryResourceLoader.bxs(122362));
		// Tracks whether the button keeps its callback. If it ends false, the ClaimHandler bound
		// above is cleared again.
		bool clickable = EmbeddedResourceLoader.bxn(96457) != 0;
		if (context.parentNode != null)
		{
			connect_pipe_bg.SetScale(new Vector3(EmbeddedResourceLoader.bxn(96461), EmbeddedResourceLoader.bxn(96465), EmbeddedResourceLoader.bxn(96469)));
			float width = connect_pipe_bg.GetDimensions().x;
			Color color = new Color(EmbeddedResourceLoader.bxn(96473), EmbeddedResourceLoader.bxn(96477), EmbeddedResourceLoader.bxn(96481));
			// The pipe takes a different color when the parent is still unclaimed.
			if (!context.parentNode.claimed)
			{
				color = new Color(EmbeddedResourceLoader.ste(96485), EmbeddedResourceLoader.ste(96489), EmbeddedResourceLoader.ste(96493));
			}
			// When the parent and child rows differ, the pipe has three parts. A horizontal
			// segment comes first, then a vertical link scaled by the row gap over the sprite
			// width, then an end piece whose scale depends on whether the parent is above or
			// below. A child on the parent's row gets only the horizontal segment.
			if (context.parentNode.y_offset != node.y_offset)
			{
				connect_pipe_bg.SetScale(new Vector3(EmbeddedResourceLoader.bxn(96497) * horizontal_step / width, EmbeddedResourceLoader.bxn(96501), EmbeddedResourceLoader.bxn(96505)));
				connect_pipe_bg.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(96509), EmbeddedResourceLoader.bxn(96513), (horizontal_step - EmbeddedResourceLoader.bxn(96517)) * EmbeddedResourceLoader.ste(96521), EmbeddedResourceLoader.bxn(96525)));
				connect_pipe_bg.SetVisible(EmbeddedResourceLoader.bxn(96529) != 0);
				// For example, with rows 60 apart and a sprite width of 20, the x scale is 60
				// minus a constant, divided by 20, times a constant factor.
				pipe_link.SetScale(new Vector3((Mathf.Abs(node.y_offset - context.parentNode.y_offset) - EmbeddedResourceLoader.bxn(96533)) / width * EmbeddedResourceLoader.bxn(96537), EmbeddedResourceLoader.bxn(96541), EmbeddedResourceLoader.bxn(96545)));
				pipe_link.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(96549), EmbeddedResourceLoader.bxn(96553), -horizontal_step, EmbeddedResourceLoader.ste(96557) * (context.parentNode.y_offset - node.y_offset)));
				pipe_link.SetVisible(EmbeddedResourceLoader.bxn(96561) != 0);
				connect_pipe_fore.SetVisible(EmbeddedResourceLoader.bxn(96565) != 0);
				connect_pipe_fore.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(96569), EmbeddedResourceLoader.bxn(96573), -horizontal_step, EmbeddedResourceLoader.bxn(96577)));
				if (!(context.parentNode.y_offset <= node.y_offset))
				{
					connect_pipe_fore.SetScale(new Vector3(EmbeddedResourceLoader.bxn(96581), EmbeddedResourceLoader.bxn(96585), EmbeddedResourceLoader.bxn(96589)));
				}
				else
				{
					connect_pipe_fore.SetScale(new Vector3(EmbeddedResourceLoader.bxn(96593), EmbeddedResourceLoader.bxn(96597), EmbeddedResourceLoader.bxn(96601)));
				}
				connect_pipe_bg.SetColor(color);
				pipe_link.SetColor(color);
				connect_pipe_fore.SetColor(color);
			}
			else
			{
				connect_pipe_bg.SetScale(new Vector3(EmbeddedResourceLoader.bxn(96605) * horizontal_step / width, EmbeddedResourceLoader.bxn(96609), EmbeddedResourceLoader.bxn(96613)));
				connect_pipe_bg.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(96617), EmbeddedResourceLoader.bxn(96621), horizontal_step * EmbeddedResourceLoader.ste(96625), EmbeddedResourceLoader.bxn(96629)));
				connect_pipe_bg.SetVisible(EmbeddedResourceLoader.bxn(96633) != 0);
				pipe_link.SetVisible(EmbeddedResourceLoader.bxn(96637) != 0);
				connect_pipe_fore.SetVisible(EmbeddedResourceLoader.bxn(96641) != 0);
				connect_pipe_bg.SetColor(color);
			}
			// A node under an unclaimed parent is disabled and not clickable. Otherwise, as for
			// the root, enabled and clickable both come from comparing claimed with a constant, so
			// claimed and unclaimed nodes get opposite states.
			if (!context.parentNode.claimed)
			{
				button.on_disabled_darken_ = EmbeddedResourceLoader.ste(96645);
				button.SetEnabled(EmbeddedResourceLoader.bxn(96649) != 0);
				clickable = EmbeddedResourceLoader.bxn(96653) != 0;
				button.RefreshState();
			}
			else
			{
				button.on_disabled_darken_ = EmbeddedResourceLoader.bxn(96657);
				button.SetEnabled((node.claimed ? 1 : 0) == EmbeddedResourceLoader.bxn(96661));
				clickable = (node.claimed ? 1 : 0) == EmbeddedResourceLoader.bxn(96665);
				button.RefreshState();
			}
		}
		else
		{
			connect_pipe_bg.SetVisible(EmbeddedResourceLoader.bxn(96669) != 0);
			connect_pipe_fore.SetVisible(EmbeddedResourceLoader.bxn(96673) != 0);
			pipe_link.SetVisible(EmbeddedResourceLoader.bxn(96677) != 0);
			button.on_disabled_darken_ = EmbeddedResourceLoader.bxn(96681);
			button.SetEnabled((node.claimed ? 1 : 0) == EmbeddedResourceLoader.bxn(96685));
			clickable = (node.claimed ? 1 : 0) == EmbeddedResourceLoader.bxn(96689);
			button.RefreshState();
		}
		if (!clickable)
		{
			button.__n1e41fa5a397c649fafed65ef(null);
		}
		JDynamicText node_subtext = (JDynamicText)node_object.FindByPath(SecondaryResourceLoader.bxs(122044));
		JSprite cleared_bg = (JSprite)node_object.FindByPath(SecondaryResourceLoader.bxs(122373));
		// Same prefab fallback as RebuildMap, so the cleared background uses the same sprite as
		// the header icon.
		string prefab = DataManager.fej().__n2e79bce0ab075da3ea0aaa8a(event_index);
		if (prefab == null)
		{
			prefab = SecondaryResourceLoader.bxs(122154);
		}
		cleared_bg.SetSprite5(SecondaryResourceLoader.bxs(96446) + prefab);
		// A claimed node shows the cleared background and a fixed string code. An unclaimed node
		// shows its cost, colored by whether the PlayerProgress value covers it.
		if (node.claimed)
		{
			cleared_bg.SetVisible(EmbeddedResourceLoader.bxn(96693) != 0);
			node_subtext.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(96697), EmbeddedResourceLoader.bxn(96701), EmbeddedResourceLoader.bxn(96705), EmbeddedResourceLoader.bxn(96709)));
			node_subtext.SetSize(new Vector4(EmbeddedResourceLoader.bxn(96713), EmbeddedResourceLoader.bxn(96717), EmbeddedResourceLoader.bxn(96721), EmbeddedResourceLoader.bxn(96725)));
			node_subtext.SetStringCode(SecondaryResourceLoader.bxs(122394));
			node_subtext.SetBaseColor(new Color(EmbeddedResourceLoader.bxn(96729), EmbeddedResourceLoader.bxn(96733), EmbeddedResourceLoader.bxn(96737)));
		}
		else
		{
			node_subtext.SetSize(new Vector4(EmbeddedResourceLoader.bxn(96741), EmbeddedResourceLoader.bxn(96745), EmbeddedResourceLoader.bxn(96749), EmbeddedResourceLoader.bxn(96753)));
			node_subtext.SetText(context.cost.ToString());
			if (PlayerProgress.mbt().__n23262ad17bb267f2cdb7101d(event_index) < context.cost)
			{
				node_subtext.SetBaseColor(new Color(EmbeddedResourceLoader.bxn(96757), EmbeddedResourceLoader.bxn(96761), EmbeddedResourceLoader.bxn(96765)));
			}
			else
			{
				node_subtext.SetBaseColor(new Color(EmbeddedResourceLoader.bxn(96769), EmbeddedResourceLoader.bxn(96773), EmbeddedResourceLoader.bxn(96777)));
			}
			cleared_bg.SetVisible(EmbeddedResourceLoader.bxn(96781) != 0);
			node_subtext.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(96785), EmbeddedResourceLoader.bxn(96789), EmbeddedResourceLoader.bxn(96793), EmbeddedResourceLoader.bxn(96797)));
		}
	}

	/// <summary>
	/// Shows the scratch section only when availableCount passes a threshold. Otherwise the section
	/// and its highlight are hidden and no callback is bound. It colors the amount and toggles the
	/// highlight by comparing the PlayerProgress value with availableCount, and it binds the button
	/// to a RefreshHandler holding this call's count.
	/// </summary>
	private void scratchSetup()
	{
		StatusData status = new StatusData();
		status.availableCount = DataManager.fej().__n12200e3db252eac7e87be072();
		if (status.availableCount > EmbeddedResourceLoader.bxn(96801))
		{
			scratch_pool.SetVisible(EmbeddedResourceLoader.bxn(96805) != 0);
		}
		else
		{
			scratch_pool.SetVisible(EmbeddedResourceLoader.bxn(96809) != 0);
			scratch_highlight.SetVisible(EmbeddedResourceLoader.bxn(96813) != 0);
			return;
		}
		scratch_amount.SetText(status.availableCount.ToString());
		// The highlight is placed relative to scratch_pool's current position, so it follows that
		// object if it moves.
		scratch_highlight.SetPosition(scratch_pool.GetPosition() + new Vector4(EmbeddedResourceLoader.bxn(96817), EmbeddedResourceLoader.bxn(96821), EmbeddedResourceLoader.bxn(96825), EmbeddedResourceLoader.bxn(96829)));
		if (PlayerProgress.mbt().__n23262ad17bb267f2cdb7101d(event_index) < status.availableCount)
		{
			scratch_amount.SetBaseColor(new Color(EmbeddedResourceLoader.bxn(96833), EmbeddedResourceLoader.bxn(96837), EmbeddedResourceLoader.bxn(96841)));
			scratch_highlight.SetVisible(EmbeddedResourceLoader.bxn(96845) != 0);
		}
		else
		{
			scratch_amount.SetBaseColor(new Color(EmbeddedResourceLoader.bxn(96849), EmbeddedResourceLoader.bxn(96853), EmbeddedResourceLoader.bxn(96857)));
			scratch_highlight.SetVisible(EmbeddedResourceLoader.bxn(96861) != 0);
		}
		string eventBadgeTexture = DataManager.fej().__n080b7f877def42fe90731289();
		Sprite sprite = null;
		if (!string.IsNullOrEmpty(eventBadgeTexture))
		{
			List<string> list = new List<string>();
			list.Add(eventBadgeTexture);
			// When loading finishes, LoadImages calls RefreshIfOpen, which runs this method again.
			// If GetSprite returns null at this point, the fallback back sprite stays until that
			// rerun.
			OnlineImageManager.GetInstance().LoadImages(list, new VoidCallback(RefreshIfOpen));
			sprite = OnlineImageManager.GetInstance().GetSprite(eventBadgeTexture);
		}
		if (sprite == null)
		{
			scratch_back.SetVisible(EmbeddedResourceLoader.bxn(96865) != 0);
			scratch_fore.SetVisible(EmbeddedResourceLoader.bxn(96869) != 0);
		}
		else
		{
			scratch_back.SetVisible(EmbeddedResourceLoader.bxn(96873) != 0);
			scratch_fore.SetVisible(EmbeddedResourceLoader.bxn(96877) != 0);
			scratch_fore.GetSpriteRenderer().sprite = sprite;
		}
		scratch_pool.FindChild(SecondaryResourceLoader.bxs(14414)).__n1e41fa5a397c649fafed65ef(new VoidCallback(new RefreshHandler(this, status).ConfirmRefresh));
	}

	/// <summary>
	/// Drops the sprite reference. The next scratchSetup assigns it again once the image can be
	/// fetched.
	/// </summary>
	public virtual void ClearPortrait()
	{
		scratch_fore.GetSpriteRenderer().sprite = null;
	}

	internal void ShowInfoPopup()
	{
		DFOverlay.GetInstance().ShowScrollMessage(SecondaryResourceLoader.bxs(122441), new string[EmbeddedResourceLoader.bxn(96881)], null);
	}

	/// <summary>
	/// Ensures that a late image load redraws the scratch section only while this map is active and
	/// visible.
	/// </summary>
	internal void RefreshIfOpen()
	{
		if (IsActiveAndVisible())
		{
			scratchSetup();
		}
	}

	/// <summary>
	/// Sends the same page request as a node claim, but with a constant in place of a claim id, and
	/// routes the reply to HandleMapLoaded.
	/// </summary>
	internal void RequestMapReload()
	{
		DFOverlay.GetInstance().CloseConfirmPopup();
		DFOverlay.GetInstance().ShowLoading();
		DFNetwork.GetInstance().RequestPageCoroutine(event_index, EmbeddedResourceLoader.bxn(96885), DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(HandleMapLoaded));
	}

	/// <summary>
	/// Follows the same steps as HandleRetryResult for the scratch flow. The result shown is one
	/// entry of the response, and the as cast yields null if that entry is not a dictionary.
	/// </summary>
	internal void HandleMapLoaded(object error, int status, Dictionary<string, object> response)
	{
		DFOverlay.GetInstance().HideLoading();
		if (RuntimeServices.ToBool(error) || status != EmbeddedResourceLoader.bxn(96889))
		{
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, response), new string[EmbeddedResourceLoader.bxn(96893)], null);
			return;
		}
		Dictionary<string, object> result = response[SecondaryResourceLoader.bxs(17266)] as Dictionary<string, object>;
		ScreenTracker.GetInstance().SendEvent(SecondaryResourceLoader.bxs(122188), SecondaryResourceLoader.bxs(122470), SecondaryResourceLoader.bxs(122481), EmbeddedResourceLoader.bxn(96897));
		PlayerProgress.mbt().__nb9540e7f07b10cab6fdfd23c(SecondaryResourceLoader.bxs(122188));
		PlayerProgress.mbt().__na5b4ea356459799e7a686f0e(response);
		RebuildMap();
		lobby_master.RefreshLobby();
		DFOverlay.GetInstance().__nf8282433b55bcf876be0d770(result, SecondaryResourceLoader.bxs(109138), null);
	}
}
