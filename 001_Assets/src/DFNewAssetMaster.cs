/*
 * Drives a full-screen selection scene that lays out party characters or status sprites on a
 * rotating ring, shows the details of a single session record, and takes the player through
 * choosing a server and logging in to an account. One of LoadRecords, LoadLocalRecords or
 * LoadRecord fills the scene after ResetState has cleared it. The page buttons then call
 * RotateForward or RotateBackward, which set animation targets that OnTick uses each frame through
 * ArrangeCharacters or ArrangeStatusSprites. Confirm buttons start network requests whose
 * ErrorCallback replies go to OnRecordResult, OnHiveLoginResult or OnNetworkResult, and these hand
 * control back to df_game_ coroutines or to FinishLogin. Nested generator classes run the
 * multi-step network coroutines as state machines, and nearly every number and text key is read
 * through EmbeddedResourceLoader or SecondaryResourceLoader at the point of use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;
using UnityEngine;
using UnityScript.Lang;

#pragma warning disable 219

[Serializable]
public partial class DFNewAssetMaster : JObject {
	/// <summary>
	/// TransferEnumerator fills this with one account summary per vid, and OnTransfer reads one
	/// entry and then sets the map to null, so it only holds data between those two steps.
	/// </summary>
	public Dictionary<string, Dictionary<string, object>> VidToUuidMap;
	/// <summary>
	/// The constructor sets these keys. LoadLocalRecords and ShowStatus index them in step with
	/// bg_sprites, and GetStarterIds maps each key to a hero id.
	/// </summary>
	string[] party_status;
	/// <summary>
	/// Every hand-off coroutine (KeyRoutine, ShutdownRoutine, ValueRoutine, ReleaseRoutine,
	/// ClearRoutine) runs on this object, so SetGame must be called before any of those paths is
	/// reached.
	/// </summary>
	protected DFGame df_game_;
	/// <summary>
	/// These are the status ring sprites. Their count sets the step angle in StatusAngle and
	/// ArrangeStatusSprites, and it is the wrap range of current_friend_idx while page_btn_enabled
	/// is false.
	/// </summary>
	protected JSprite[] bg_sprites;
	protected GameObject chr_bg_prefab;
	protected GameObject fever_bg_prefab;
	protected GameObject fever_ribbon_prefab;
	/// <summary>
	/// LoadRecords fills this in im_mode with one ribbon per character beyond a loader-given count,
	/// each instantiated under chr_container.
	/// </summary>
	protected GameObject[] fever_ribbon;
	/// <summary>
	/// These three lists collect every collection, animation and clip this scene asks SpriteCache
	/// for. They are created on first use and are only appended to in this class.
	/// </summary>
	protected List<tk2dSpriteCollectionData> sprite_collection_data;
	protected List<tk2dSpriteAnimation> sprite_animation;
	protected List<AudioClip> audio_clip;
	protected JObject chr_container;
	protected JSprite chr_perimeter;
	protected JSprite chr_content;
	protected JDynamicText level_text;
	/// <summary>
	/// Holds the position of chr_content, captured right after the lookup in OnInitialize.
	/// </summary>
	protected Vector4 chr_content_res;
	protected JObject chr_status_panel;
	protected JObject chr_status_entropy;
	protected DFPartyStat chr_express;
	protected DFButton2 chr_info;
	protected JDynamicText text_equip;
	protected JDynamicText text_heart;
	protected JDynamicText text_name;
	protected JDynamicText text_cons;
	protected DFHeroPortrait heropt;
	/// <summary>
	/// Chooses which ring the page buttons turn. True rotates party_chrs through CharacterAngle and
	/// false rotates bg_sprites through StatusAngle; OnTick and the final run-hop follow the same
	/// switch.
	/// </summary>
	protected bool page_btn_enabled = false;
	/// <summary>
	/// Index of the focused entry in chrs or in bg_sprites, depending on page_btn_enabled.
	/// RotateForward and RotateBackward keep it wrapped to the range of that collection.
	/// </summary>
	protected int current_friend_idx = 0;
	protected int target_friend_idx = 0;
	/// <summary>
	/// The rotate methods set this and OnTick clears it once progress reaches its end. While it is
	/// set, further rotate calls return at once, and PositionSpinEnumerator keeps waiting.
	/// </summary>
	protected bool animating = false;
	/// <summary>
	/// Elapsed time of the current rotation. Each rotate call restarts it and OnTick advances it by
	/// dt.
	/// </summary>
	protected float target = 0f;
	/// <summary>
	/// The ring angle at the start of a rotation; target_distance holds the angle it ends on. Both
	/// come from the index before wrapping, so the ring moves one step instead of sweeping a full
	/// turn.
	/// </summary>
	protected float target_start = 0f;
	protected float target_distance = 0f;
	protected bool fever_highlight = false;
	protected DFButton2 page_prev_btn;
	protected DFButton2 page_next_btn;
	protected SessionRecord detailbox;
	protected JObject detail_upper_container;
	protected JObject detail_status_container;
	protected DFButton2 detail_close_btn;
	protected JSprite detail_op_img;
	/// <summary>
	/// Character slots. LoadRecords only fills the first Mathf.Min(chrs.Count, party_chrs.Length)
	/// of them, so players beyond the slot count are not placed.
	/// </summary>
	protected DFBoardCharacter[] party_chrs;
	/// <summary>
	/// Rank marks. With few characters, several marks per character are packed at c * stride + i;
	/// otherwise each character has one mark at its own index.
	/// </summary>
	protected JSprite[] party_chr_party_mark;
	protected JSprite[] shadow_rects;
	/// <summary>
	/// Mirrors the im_mode argument of LoadRecords. ResetState and a failed OnRecordResult reassign
	/// it from a loader flag.
	/// </summary>
	protected bool df_use_party_summon_ = false;
	/// <summary>
	/// Holds the bg_name passed to LoadRecords; ReturnToGame hands it to df_game_.KeyRoutine, and
	/// ResetState sets it to null.
	/// </summary>
	protected string party_summon_lv_;
	/// <summary>
	/// SetReshowFlag sets this. When it is true, ReturnToGame clears it and runs ShutdownRoutine
	/// instead of KeyRoutine.
	/// </summary>
	protected bool multiple_party;
	/// <summary>
	/// LoadRecords builds this from the player ids and ResetState sets it to null; OnSpinComplete
	/// checks for null before starting a spin.
	/// </summary>
	protected List<TutorialStep> chrs;
	protected Vector4[] party_col_pos;
	/// <summary>
	/// Number of automatic spins still to run. OnSpinComplete starts PositionSpinRoutine while it
	/// is above a loader threshold, and the routine lowers it by one each time.
	/// </summary>
	protected int party_row_cnt;
	/// <summary>
	/// Turns on the chr_perimeter alpha fade in OnTick; OnTick clears it when the fade ratio
	/// reaches its end.
	/// </summary>
	protected bool my_party_mode_;
	/// <summary>
	/// Accumulated fade time, divided by fever_time in OnTick to give the fade ratio.
	/// </summary>
	protected float anim_duration;
	/// <summary>
	/// fever_time is the length of the fade, and interval and change_view_mode are the alpha values
	/// at its start and end.
	/// </summary>
	protected float fever_time;
	protected float interval;
	protected float change_view_mode;

	/// <summary>
	/// Clicking this opens the server list through OpenServerSelect, and its label child shows the
	/// selected server.
	/// </summary>
	protected DFButton2 closebtn;
	/// <summary>
	/// Server buttons taken from btn_panel, one per index. SetupServerList hides the ones past the
	/// end of its list of names.
	/// </summary>
	protected JObject[] parties;
	protected DFButton2 ok_btn;
	protected JObject btn_panel;
	/// <summary>
	/// Index of the highlighted server button in the list built by SetupServerList; it is -1 when
	/// the current server is not in that list.
	/// </summary>
	protected int btn_selected_party;
	/// <summary>
	/// ScrollEnumerator writes this server name to PlayerPrefs when it differs from
	/// Language.ServerName, and FinishLogin writes it in my-party mode.
	/// </summary>
	protected string btn_selected_party_name;
	/// <summary>
	/// When this is true, FinishLogin saves the selected server and fades out instead of
	/// initialising HiveBinder and running ClearRoutine.
	/// </summary>
	protected bool btn_my_party_mode = false;

	/// <summary>
	/// Builds party_status from three text keys and reads the fade length and the two alpha end
	/// points that OnTick uses.
	/// </summary>
	public DFNewAssetMaster() {
		// The array length and each slot index come from the loader, so the number of keys is not
		// fixed in this code.
		string[] keys = new string[EmbeddedResourceLoader.GetInt(148440)];
		keys[EmbeddedResourceLoader.GetInt(148444)] = SecondaryResourceLoader.GetString(4046);
		keys[EmbeddedResourceLoader.GetInt(148448)] = SecondaryResourceLoader.GetString(104049);
		keys[EmbeddedResourceLoader.GetInt(148452)] = SecondaryResourceLoader.GetString(103954);
		party_status = keys;
		fever_time = EmbeddedResourceLoader.GetFloat(148456);
		interval = EmbeddedResourceLoader.GetFloat(148460);
		change_view_mode = EmbeddedResourceLoader.GetFloat(148464);
	}

	/// <summary>
	/// Finds every child object by name once, caches it in a field and wires the button callbacks.
	/// Later methods assume all of these lookups succeeded.
	/// </summary>
	public override void OnInitialize() {
		int i;
		JSprite[] sprites = new JSprite[EmbeddedResourceLoader.GetInt(146700)];
		sprites[EmbeddedResourceLoader.GetInt(146704)] = FindChild(SecondaryResourceLoader.GetString(187335)) as JSprite;
		sprites[EmbeddedResourceLoader.GetInt(146708)] = FindChild(SecondaryResourceLoader.GetString(187348)) as JSprite;
		sprites[EmbeddedResourceLoader.GetInt(146712)] = FindChild(SecondaryResourceLoader.GetString(187363)) as JSprite;
		bg_sprites = sprites;

		chr_container = FindChild(SecondaryResourceLoader.GetString(9300));
		// chr_perimeter is found inside chr_container, while chr_content is found on this object
		// itself and not inside the container.
		chr_perimeter = (JSprite)chr_container.FindChild(SecondaryResourceLoader.GetString(14414));
		chr_content = (JSprite)FindChild(SecondaryResourceLoader.GetString(2077));
		// level_text and text_equip use the same child name but sit under different parents,
		// chr_content and chr_info.
		level_text = (JDynamicText)chr_content.FindChild(SecondaryResourceLoader.GetString(9791));
		chr_content_res = chr_content.GetPosition();

		chr_status_panel = FindChild(SecondaryResourceLoader.GetString(187378));
		chr_status_entropy = chr_status_panel.FindByPath(SecondaryResourceLoader.GetString(187409));
		chr_express = (DFPartyStat)chr_status_panel.FindByPath(SecondaryResourceLoader.GetString(164861));
		chr_info = (DFButton2)chr_status_panel.FindChild(SecondaryResourceLoader.GetString(163077));
		text_equip = (JDynamicText)chr_info.FindChild(SecondaryResourceLoader.GetString(9791));
		text_heart = (JDynamicText)chr_status_panel.FindChild(SecondaryResourceLoader.GetString(16207));
		text_name = (JDynamicText)chr_status_panel.FindChild(SecondaryResourceLoader.GetString(146753));
		text_cons = (JDynamicText)chr_status_panel.FindByPath(SecondaryResourceLoader.GetString(164846));
		closebtn = (DFButton2)chr_status_panel.FindChild(SecondaryResourceLoader.GetString(187454));
		// Button wiring: closebtn opens the server list and ok_btn closes it. The page buttons
		// turn the ring, with the prev button wired to RotateForward and the next button to
		// RotateBackward.
		closebtn.SetOnClick(new VoidCallback(OpenServerSelect));

		btn_panel = FindChild(SecondaryResourceLoader.GetString(187475));
		ok_btn = (DFButton2)btn_panel.FindChild(SecondaryResourceLoader.GetString(187500));
		ok_btn.SetOnClick(new VoidCallback(CloseServerSelect));
		// Each server button is looked up by a fixed path prefix followed by its index, so the
		// button at index i in the hierarchy becomes parties[i].
		parties = new JObject[EmbeddedResourceLoader.GetInt(146716)];
		for (i = EmbeddedResourceLoader.GetInt(146720); i < parties.Length; i += EmbeddedResourceLoader.GetInt(146724))
			parties[i] = btn_panel.FindByPath(SecondaryResourceLoader.GetString(187527) + i);

		page_prev_btn = (DFButton2)FindChild(SecondaryResourceLoader.GetString(187588));
		page_next_btn = (DFButton2)FindChild(SecondaryResourceLoader.GetString(187623));
		page_prev_btn.SetOnClick(new VoidCallback(RotateForward));
		page_next_btn.SetOnClick(new VoidCallback(RotateBackward));
		current_friend_idx = EmbeddedResourceLoader.GetInt(146728);

		detail_upper_container = FindChild(SecondaryResourceLoader.GetString(187658));
		// detail_status_container is found inside detail_upper_container under the same child name
		// that was used to find the container itself.
		detail_status_container = detail_upper_container.FindChild(SecondaryResourceLoader.GetString(187658));
		detail_close_btn = (DFButton2)detail_status_container.FindChild(SecondaryResourceLoader.GetString(113343));
		// detail_close_btn confirms the shown record instead of only closing the detail view.
		detail_close_btn.SetOnClick(new VoidCallback(OnRecordConfirmed));
		detail_op_img = (JSprite)detail_status_container.FindChild(SecondaryResourceLoader.GetString(187679));

		// Characters, marks and shadows are all found inside chr_container by a name prefix plus
		// an index. The array lengths come from the loader and must match the objects in the
		// hierarchy.
		party_chrs = new DFBoardCharacter[EmbeddedResourceLoader.GetInt(146732)];
		party_chr_party_mark = new JSprite[EmbeddedResourceLoader.GetInt(146736)];
		for (i = EmbeddedResourceLoader.GetInt(146740); i < party_chrs.Length; i += EmbeddedResourceLoader.GetInt(146744))
			party_chrs[i] = (DFBoardCharacter)chr_container.FindChild(SecondaryResourceLoader.GetString(3186) + i);
		for (i = EmbeddedResourceLoader.GetInt(146748); i < party_chr_party_mark.Length; i += EmbeddedResourceLoader.GetInt(146752))
			party_chr_party_mark[i] = (JSprite)chr_container.FindChild(SecondaryResourceLoader.GetString(187696) + i);
		shadow_rects = new JSprite[EmbeddedResourceLoader.GetInt(146756)];
		for (i = EmbeddedResourceLoader.GetInt(146760); i < shadow_rects.Length; i += EmbeddedResourceLoader.GetInt(146764))
			shadow_rects[i] = (JSprite)chr_container.FindChild(SecondaryResourceLoader.GetString(187707) + i);

		// heropt sits inside the status panel, and LoadRecords shows or hides it according to the
		// mode.
		heropt = (DFHeroPortrait)chr_status_panel.FindByPath(SecondaryResourceLoader.GetString(187734));
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(146768) != 0);
	}

	public virtual void SetGame(DFGame dfg) { df_game_ = dfg; }

	/// <summary>
	/// Sets multiple_party, which ReturnToGame reads and then clears.
	/// </summary>
	public virtual void SetReshowFlag(bool rsh_flag) { multiple_party = rsh_flag; }

	/// <summary>
	/// Maps each party_status key to its hero id through DataManager, keeping the order of
	/// party_status.
	/// </summary>
	public virtual int[] GetStarterIds() {
		int[] ids = new int[party_status.Length];
		for (int i = EmbeddedResourceLoader.GetInt(146720); i < ids.Length; i += EmbeddedResourceLoader.GetInt(146724))
			ids[i] = DataManager.Instance().GetHero(party_status[i]).GetId();
		return ids;
	}

	/// <summary>
	/// Returns the scene to its neutral state before each Load call and on dispose. It drops chrs,
	/// resets the visibility, alpha and offset of the shared sprites, reinstalls OnSpinComplete on
	/// chr_info, and clears the summon and paging flags.
	/// </summary>
	void ResetState() {
		int i;
		chrs = null;
		// The spin counter is reset here, so any pending automatic spins end with the scene.
		party_row_cnt = EmbeddedResourceLoader.GetInt(146772);
		chr_status_panel.SetVisible(EmbeddedResourceLoader.GetInt(146776) != 0);
		for (i = EmbeddedResourceLoader.GetInt(146780); i < bg_sprites.Length; i += EmbeddedResourceLoader.GetInt(146788))
			bg_sprites[i].SetVisible(EmbeddedResourceLoader.GetInt(146784) != 0);
		closebtn.SetVisible(EmbeddedResourceLoader.GetInt(146792) != 0);
		btn_panel.SetVisible(EmbeddedResourceLoader.GetInt(146796) != 0);
		detail_upper_container.SetVisible(EmbeddedResourceLoader.GetInt(146800) != 0);
		chr_perimeter.SetAlpha((float)EmbeddedResourceLoader.GetInt(146804));
		chr_content.SetAlpha((float)EmbeddedResourceLoader.GetInt(146808));
		chr_content.SetVisible(EmbeddedResourceLoader.GetInt(146812) != 0);
		chr_content.SetOffset(new Vector2((float)EmbeddedResourceLoader.GetInt(146816), (float)EmbeddedResourceLoader.GetInt(146820)));
		current_friend_idx = EmbeddedResourceLoader.GetInt(146824);
		for (i = EmbeddedResourceLoader.GetInt(146828); i < party_chrs.Length; i += EmbeddedResourceLoader.GetInt(146836))
			party_chrs[i].SetVisible(EmbeddedResourceLoader.GetInt(146832) != 0);
		for (i = EmbeddedResourceLoader.GetInt(146840); i < party_chr_party_mark.Length; i += EmbeddedResourceLoader.GetInt(146848))
			party_chr_party_mark[i].SetVisible(EmbeddedResourceLoader.GetInt(146844) != 0);
		for (i = EmbeddedResourceLoader.GetInt(146852); i < shadow_rects.Length; i += EmbeddedResourceLoader.GetInt(146860))
			shadow_rects[i].SetVisible(EmbeddedResourceLoader.GetInt(146856) != 0);
		// The Load methods may replace this callback with OnPartyConfirm or OnLocalConfirm, so it
		// is reinstalled here every time.
		chr_info.SetOnClick(new VoidCallback(OnSpinComplete));
		my_party_mode_ = EmbeddedResourceLoader.GetInt(146864) != 0;
		page_prev_btn.ClearEffects();
		page_prev_btn.SetVisible(EmbeddedResourceLoader.GetInt(146868) != 0);
		page_next_btn.ClearEffects();
		page_next_btn.SetVisible(EmbeddedResourceLoader.GetInt(146872) != 0);
		df_use_party_summon_ = EmbeddedResourceLoader.GetInt(146876) != 0;
		page_btn_enabled = EmbeddedResourceLoader.GetInt(146880) != 0;
		party_summon_lv_ = null;
		chr_info.SetEnabled(EmbeddedResourceLoader.GetInt(146884) != 0);
	}

	/// <summary>
	/// ResetState assigns page_btn_enabled, df_use_party_summon_ and party_summon_lv_ again, so
	/// multiple_party is the one field set here that ResetState does not touch.
	/// </summary>
	public override void OnDispose() {
		multiple_party = EmbeddedResourceLoader.GetInt(146888) != 0;
		page_btn_enabled = EmbeddedResourceLoader.GetInt(146892) != 0;
		df_use_party_summon_ = EmbeddedResourceLoader.GetInt(146896) != 0;
		party_summon_lv_ = null;
		ResetState();
	}

	/// <summary>
	/// Fills the scene from the given player ids: it builds chrs, loads their animations, picks
	/// slot positions and scales by count and mode, places rank marks and fills the status panel.
	/// All the work happens during the call; the returned enumerator is empty, so iterating it adds
	/// no frames.
	/// </summary>
	public virtual IEnumerator LoadRecords(int[] players, bool im_mode, string bg_name) {
		int i;
		// ResetState runs first so that chrs, callbacks and visibility left by an earlier load do
		// not carry into this one.
		ResetState();
		DFChattingPanel.GetInstance().SetVisible(EmbeddedResourceLoader.GetInt(146900) != 0);
		// im_mode keeps the characters in input order, makes only one slot visible, uses its own
		// layout and wires chr_info to OnPartyConfirm.
		df_use_party_summon_ = im_mode;
		party_summon_lv_ = bg_name;
		heropt.SetVisible(EmbeddedResourceLoader.GetInt(146904) != 0);
		chr_content.SetVisible(EmbeddedResourceLoader.GetInt(146908) != 0);

		// The level heading text depends on whether the player count equals a loader value.
		if (players.Length == EmbeddedResourceLoader.GetInt(146912))
			level_text.SetStringCode(SecondaryResourceLoader.GetString(187749));
		else
			level_text.SetStringCode(SecondaryResourceLoader.GetString(187780));

		// The lists are created on first use and kept across loads, so each load appends to what
		// earlier loads added.
		if (sprite_collection_data == null)
			sprite_collection_data = new List<tk2dSpriteCollectionData>();
		if (sprite_animation == null)
			sprite_animation = new List<tk2dSpriteAnimation>();

		// The same named collection supplies the chr_perimeter sprite, so it is loaded and fetched
		// before SetSprite4 uses it.
		SpriteCache.Instance().LoadCollection(SecondaryResourceLoader.GetString(187815));
		tk2dSpriteCollectionData anim_col = SpriteCache.Instance().GetCollection(SecondaryResourceLoader.GetString(187815));
		sprite_collection_data.Add(anim_col);
		SpriteCache.Instance().LoadCommonCollection(EmbeddedResourceLoader.GetInt(146916) != 0);
		sprite_collection_data.Add(SpriteCache.Instance().GetCommonCollection());
		chr_perimeter.SetSprite4(anim_col, SecondaryResourceLoader.GetString(187840));
		chr_perimeter.SetScale(new Vector3((float)EmbeddedResourceLoader.GetInt(146920), (float)EmbeddedResourceLoader.GetInt(146924), (float)EmbeddedResourceLoader.GetInt(146928)));
		chr_perimeter.SetAlpha(EmbeddedResourceLoader.GetFloat(146932));

		// DFFireWorks is initialised here; OnSpinComplete and OnRecordConfirmed finish it.
		DFFireWorks.GetInstance().Initialize();

		// Each player id becomes a TutorialStep, built with two extra arguments from the loader.
		chrs = new List<TutorialStep>();
		for (i = EmbeddedResourceLoader.GetInt(146936); i < players.Length; i += EmbeddedResourceLoader.GetInt(146948))
			chrs.Add(new TutorialStep(EmbeddedResourceLoader.GetInt(146940), players[i], EmbeddedResourceLoader.GetInt(146944)));

		// Outside im_mode, CompareByRank orders the list by rank before slots are assigned, so
		// slot 0 holds the first rank in that order.
		if (!im_mode)
			chrs.Sort(CompareByRank);

		// Only as many characters as there are slots get an animation, a sprite and visibility.
		// LoadAnimation runs before GetAnimation and LoadCharacterSprite use the same resource
		// name.
		for (i = EmbeddedResourceLoader.GetInt(146952); i < Mathf.Min(chrs.Count, party_chrs.Length); i += EmbeddedResourceLoader.GetInt(146960)) {
			SpriteCache.Instance().LoadAnimation(chrs[i].GetResourceName());
			sprite_animation.Add(SpriteCache.Instance().GetAnimation(chrs[i].GetResourceName()));
			party_chrs[i].LoadCharacterSprite(chrs[i].GetResourceName());
			party_chrs[i].SetVisible(EmbeddedResourceLoader.GetInt(146956) != 0);
		}

		// dist is the base slot position. Every layout below offsets slots from it using
		// x_interval and y_interval, while n_offset and starter are scale factors that each branch
		// may replace.
		Vector4 dist = new Vector4((float)EmbeddedResourceLoader.GetInt(146964), (float)EmbeddedResourceLoader.GetInt(146968), (float)EmbeddedResourceLoader.GetInt(146972), (float)EmbeddedResourceLoader.GetInt(146976));
		// The length is the smaller of the character count and the slot count, and the loops below
		// index party_chrs up to this length.
		Vector4[] col_pos = new Vector4[Mathf.Min(chrs.Count, party_chrs.Length)];
		float x_interval = EmbeddedResourceLoader.GetInt(146980);
		float y_interval = EmbeddedResourceLoader.GetInt(146984);
		float n_offset = EmbeddedResourceLoader.GetInt(146988);
		float starter = EmbeddedResourceLoader.GetInt(146992);
		// Three character counts taken from the loader get hand-placed layouts; any other count
		// falls to the computed layouts in the last branch.
		if (chrs.Count == EmbeddedResourceLoader.GetInt(146996)) {
			col_pos[EmbeddedResourceLoader.GetInt(147000)] = dist;
		} else if (chrs.Count == EmbeddedResourceLoader.GetInt(147004)) {
			col_pos[EmbeddedResourceLoader.GetInt(147008)] = dist + new Vector4(EmbeddedResourceLoader.GetInt(147012), EmbeddedResourceLoader.GetInt(147016), -x_interval * EmbeddedResourceLoader.GetFloat(147020), (float)EmbeddedResourceLoader.GetInt(147024));
			col_pos[EmbeddedResourceLoader.GetInt(147028)] = dist + new Vector4((float)EmbeddedResourceLoader.GetInt(147032), (float)EmbeddedResourceLoader.GetInt(147036), x_interval * EmbeddedResourceLoader.GetFloat(147040), (float)EmbeddedResourceLoader.GetInt(147044));
		} else if (chrs.Count == EmbeddedResourceLoader.GetInt(147048)) {
			col_pos[EmbeddedResourceLoader.GetInt(147052)] = dist;
			col_pos[EmbeddedResourceLoader.GetInt(147056)] = dist + new Vector4(EmbeddedResourceLoader.GetInt(147060), EmbeddedResourceLoader.GetInt(147064), -x_interval * EmbeddedResourceLoader.GetFloat(147068), (float)EmbeddedResourceLoader.GetInt(147072));
			col_pos[EmbeddedResourceLoader.GetInt(147076)] = dist + new Vector4((float)EmbeddedResourceLoader.GetInt(147080), (float)EmbeddedResourceLoader.GetInt(147084), x_interval * EmbeddedResourceLoader.GetFloat(147088), (float)EmbeddedResourceLoader.GetInt(147092));
			n_offset = EmbeddedResourceLoader.GetInt(147096);
			starter = EmbeddedResourceLoader.GetInt(147100);
		} else {
			// General case: slot 0 keeps the base position, and the other slots are either fanned
			// out by sign and tie (im_mode) or spread along an arc.
			col_pos[EmbeddedResourceLoader.GetInt(147104)] = dist;
			if (im_mode) {
				for (i = EmbeddedResourceLoader.GetInt(147108); i < col_pos.Length; i += EmbeddedResourceLoader.GetInt(147156)) {
					// sign is picked from two loader values by i modulo a loader value, and tie
					// grows stepwise with i. Their product scales the horizontal offset, so later
					// slots sit farther from the base.
					int sign = (i % EmbeddedResourceLoader.GetInt(147112) != EmbeddedResourceLoader.GetInt(147116)) ? EmbeddedResourceLoader.GetInt(147124) : EmbeddedResourceLoader.GetInt(147120);
					int tie = (i - EmbeddedResourceLoader.GetInt(147128)) / EmbeddedResourceLoader.GetInt(147132) + EmbeddedResourceLoader.GetInt(147136);
					col_pos[i] = dist + new Vector4(EmbeddedResourceLoader.GetInt(147140), EmbeddedResourceLoader.GetInt(147144), x_interval * EmbeddedResourceLoader.GetFloat(147148) * tie * sign, (float)EmbeddedResourceLoader.GetInt(147152));
				}
				n_offset = EmbeddedResourceLoader.GetInt(147160);
				starter = EmbeddedResourceLoader.GetInt(147164);
			} else {
				for (i = EmbeddedResourceLoader.GetInt(147168); i < col_pos.Length; i += EmbeddedResourceLoader.GetInt(147192)) {
					float ang = i;
					// survey grows linearly with i divided by col_pos.Length minus a loader value,
					// shifted by a loader offset. -cos and sin of survey place slot i on an
					// ellipse whose radii are x_interval and y_interval.
					float survey = EmbeddedResourceLoader.GetFloat(147172) * (ang / (col_pos.Length - EmbeddedResourceLoader.GetInt(147176))) - EmbeddedResourceLoader.GetFloat(147180);
					col_pos[i] = dist + new Vector4(EmbeddedResourceLoader.GetInt(147184), EmbeddedResourceLoader.GetInt(147188), -Mathf.Cos(survey) * x_interval, Mathf.Sin(survey) * y_interval);
				}
				n_offset = EmbeddedResourceLoader.GetInt(147196);
				starter = EmbeddedResourceLoader.GetInt(147200);
			}
		}
		// The chosen positions are kept in party_col_pos.
		party_col_pos = col_pos;

		// In both modes every slot starts idle and tinted. im_mode uses one uniform scale, while
		// the other mode scales each slot by its depth relative to slot 0.
		if (im_mode) {
			for (i = EmbeddedResourceLoader.GetInt(147204); i < col_pos.Length; i += EmbeddedResourceLoader.GetInt(147224)) {
				party_chrs[i].SetIdleAnimation();
				party_chrs[i].SetTint(new Color(EmbeddedResourceLoader.GetFloat(147208), EmbeddedResourceLoader.GetFloat(147212), EmbeddedResourceLoader.GetFloat(147216)));
				party_chrs[i].SetVisible(i == EmbeddedResourceLoader.GetInt(147220));
				party_chrs[i].SetScale(n_offset);
			}
		} else {
			for (i = EmbeddedResourceLoader.GetInt(147228); i < col_pos.Length; i += EmbeddedResourceLoader.GetInt(147268)) {
				party_chrs[i].SetIdleAnimation();
				party_chrs[i].SetTint(new Color(EmbeddedResourceLoader.GetFloat(147232), EmbeddedResourceLoader.GetFloat(147236), EmbeddedResourceLoader.GetFloat(147240)));
				// var is the w distance of slot 0 from this slot. scale grows with |var| /
				// x_interval on one side of the threshold and shrinks on the other; for example,
				// x_interval 100 and |var| 50 change the scale by half the loader rate.
				float var = col_pos[EmbeddedResourceLoader.GetInt(147244)].w - col_pos[i].w;
				float scale = EmbeddedResourceLoader.GetInt(147248);
				if (var >= EmbeddedResourceLoader.GetInt(147252))
					scale += Mathf.Abs(var) / x_interval * EmbeddedResourceLoader.GetFloat(147260);
				else
					scale -= Mathf.Abs(var) / x_interval * EmbeddedResourceLoader.GetFloat(147256);
				// Slots up to a loader index use n_offset as their base factor and later slots use
				// starter, each multiplied by the depth scale.
				party_chrs[i].SetScale(((i <= EmbeddedResourceLoader.GetInt(147264)) ? n_offset : starter) * scale);
			}
		}

		// With fewer characters than a loader threshold, each character gets a row of rank marks;
		// otherwise each gets a single numbered mark.
		if (chrs.Count < EmbeddedResourceLoader.GetInt(147272)) {
			// step is the spacing between neighbouring rank marks in a row.
			float step = EmbeddedResourceLoader.GetInt(147276);
			for (i = EmbeddedResourceLoader.GetInt(147280); i < col_pos.Length; i += EmbeddedResourceLoader.GetInt(147300))
				party_chrs[i].SetPosition(col_pos[i] + new Vector4((float)EmbeddedResourceLoader.GetInt(147284), (float)EmbeddedResourceLoader.GetInt(147288), (float)EmbeddedResourceLoader.GetInt(147292), (float)EmbeddedResourceLoader.GetInt(147296)));
			// Character c uses marks c*stride + 0 through c*stride + rank, so the stride must
			// exceed the highest rank and the array must hold every such index.
			for (int c = EmbeddedResourceLoader.GetInt(147304); c < chrs.Count; c += EmbeddedResourceLoader.GetInt(147408)) {
				for (i = EmbeddedResourceLoader.GetInt(147308); i <= chrs[c].GetRank(); i += EmbeddedResourceLoader.GetInt(147400)) {
					party_chr_party_mark[c * EmbeddedResourceLoader.GetInt(147312) + i].ClearEffects();
					party_chr_party_mark[c * EmbeddedResourceLoader.GetInt(147316) + i].SetSprite5(SecondaryResourceLoader.GetString(187869));
					party_chr_party_mark[c * EmbeddedResourceLoader.GetInt(147320) + i].SetScale(new Vector3((float)EmbeddedResourceLoader.GetInt(147324), (float)EmbeddedResourceLoader.GetInt(147328), (float)EmbeddedResourceLoader.GetInt(147332)));
					// Each mark sits at its character's slot plus a fixed offset, plus i * step
					// along the row, minus rank * step divided by a loader value. For instance,
					// with step 10, rank 2 and a divisor of 2, the marks would land at -10, 0 and
					// +10 from the base.
					party_chr_party_mark[c * EmbeddedResourceLoader.GetInt(147336) + i].SetPosition(col_pos[c]
						+ new Vector4((float)EmbeddedResourceLoader.GetInt(147340), (float)EmbeddedResourceLoader.GetInt(147344), (float)EmbeddedResourceLoader.GetInt(147348), (float)EmbeddedResourceLoader.GetInt(147352))
						+ new Vector4((float)EmbeddedResourceLoader.GetInt(147356), (float)EmbeddedResourceLoader.GetInt(147360), i * step, (float)EmbeddedResourceLoader.GetInt(147364))
						- new Vector4(EmbeddedResourceLoader.GetInt(147368), EmbeddedResourceLoader.GetInt(147372), chrs[c].GetRank() * step / EmbeddedResourceLoader.GetFloat(147376), (float)EmbeddedResourceLoader.GetInt(147380)));
					party_chr_party_mark[c * EmbeddedResourceLoader.GetInt(147384) + i].SetAlpha((float)EmbeddedResourceLoader.GetInt(147388));
					party_chr_party_mark[c * EmbeddedResourceLoader.GetInt(147392) + i].SetVisible(EmbeddedResourceLoader.GetInt(147396) != 0);
				}
			}
		} else {
			for (i = EmbeddedResourceLoader.GetInt(147412); i < col_pos.Length; i += EmbeddedResourceLoader.GetInt(147476)) {
				// In im_mode characters sit exactly on their slots; otherwise a fixed offset is
				// added.
				if (im_mode)
					party_chrs[i].SetPosition(col_pos[i]);
				else
					party_chrs[i].SetPosition(col_pos[i] + new Vector4((float)EmbeddedResourceLoader.GetInt(147416), (float)EmbeddedResourceLoader.GetInt(147420), (float)EmbeddedResourceLoader.GetInt(147424), (float)EmbeddedResourceLoader.GetInt(147428)));
				party_chr_party_mark[i].ClearEffects();
				// The mark's sprite name is a prefix plus the rank shifted by a loader value.
				party_chr_party_mark[i].SetSprite5(SecondaryResourceLoader.GetString(154964) + (chrs[i].GetRank() + EmbeddedResourceLoader.GetInt(147432)));
				// The mark's scale and offset follow the character's own X scale, so marks stay in
				// proportion to large or small characters.
				party_chr_party_mark[i].SetScale(new Vector3((float)EmbeddedResourceLoader.GetInt(147436), (float)EmbeddedResourceLoader.GetInt(147440), (float)EmbeddedResourceLoader.GetInt(147444)) * party_chrs[i].GetScaleX2());
				party_chr_party_mark[i].SetPosition(col_pos[i] + new Vector4((float)EmbeddedResourceLoader.GetInt(147448), (float)EmbeddedResourceLoader.GetInt(147452), (float)EmbeddedResourceLoader.GetInt(147456), (float)EmbeddedResourceLoader.GetInt(147460)) * party_chrs[i].GetScaleX2() / EmbeddedResourceLoader.GetFloat(147464));
				// Copying the character's z onto the mark keeps both at the same depth.
				Vector3 mark_pos = party_chr_party_mark[i].cachedTransform.localPosition;
				mark_pos.z = party_chrs[i].cachedTransform.localPosition.z;
				party_chr_party_mark[i].cachedTransform.localPosition = mark_pos;
				party_chr_party_mark[i].SetAlpha((float)EmbeddedResourceLoader.GetInt(147468));
				party_chr_party_mark[i].SetVisible(EmbeddedResourceLoader.GetInt(147472) != 0);
			}
		}

		// The status panel's visibility and position are reset before one of the two panel modes
		// below fills it.
		chr_status_panel.SetVisible(EmbeddedResourceLoader.GetInt(147480) != 0);
		chr_status_entropy.SetVisible(EmbeddedResourceLoader.GetInt(147484) != 0);
		chr_express.SetVisible(EmbeddedResourceLoader.GetInt(147488) != 0);
		chr_status_panel.SetPosition(new Vector4((float)EmbeddedResourceLoader.GetInt(147492), (float)EmbeddedResourceLoader.GetInt(147496), (float)EmbeddedResourceLoader.GetInt(147500), (float)EmbeddedResourceLoader.GetInt(147504)));
		// When the player count equals a loader value, or in im_mode, the panel shows the first
		// character's portrait and stats; otherwise it shows a player count and a joined list of
		// names.
		if (players.Length == EmbeddedResourceLoader.GetInt(147508) || im_mode) {
			ShowCharacter(chrs[EmbeddedResourceLoader.GetInt(147512)]);
			heropt.SetVisible(EmbeddedResourceLoader.GetInt(147516) != 0);
			chr_status_entropy.SetVisible(EmbeddedResourceLoader.GetInt(147520) != 0);
			chr_express.SetVisible(EmbeddedResourceLoader.GetInt(147524) != 0);
			text_cons.SetVisible(EmbeddedResourceLoader.GetInt(147528) != 0);
		} else {
			text_heart.SetStringCode(SecondaryResourceLoader.GetString(187894));
			string[] count_params = new string[EmbeddedResourceLoader.GetInt(147532)];
			count_params[EmbeddedResourceLoader.GetInt(147536)] = players.Length.ToString();
			text_name.SetStringCode(SecondaryResourceLoader.GetString(187945), count_params);
			// Names are joined with a separator string added before every entry whose index is
			// past a loader threshold.
			string names = string.Empty;
			for (i = EmbeddedResourceLoader.GetInt(147540); i < chrs.Count; i += EmbeddedResourceLoader.GetInt(147548)) {
				if (i > EmbeddedResourceLoader.GetInt(147544))
					names += SecondaryResourceLoader.GetString(139288);
				names += chrs[i].GetName();
			}
			chr_status_entropy.SetVisible(EmbeddedResourceLoader.GetInt(147552) != 0);
			chr_express.SetVisible(EmbeddedResourceLoader.GetInt(147556) != 0);
			text_cons.SetVisible(EmbeddedResourceLoader.GetInt(147560) != 0);
			text_cons.SetText(names);
			heropt.SetVisible(EmbeddedResourceLoader.GetInt(147564) != 0);
		}

		DefaultOptions.Select(null);
		if (audio_clip == null)
			audio_clip = new List<AudioClip>();
		// This first clip is added in both modes; im_mode adds a second one below.
		SpriteCache.Instance().LoadAudioClip(SecondaryResourceLoader.GetString(114950));
		audio_clip.Add(SpriteCache.Instance().GetAudioClip(SecondaryResourceLoader.GetString(114950)));

		if (im_mode) {
			page_prev_btn.SetVisible(EmbeddedResourceLoader.GetInt(147568) != 0);
			page_next_btn.SetVisible(EmbeddedResourceLoader.GetInt(147572) != 0);
			page_btn_enabled = EmbeddedResourceLoader.GetInt(147576) != 0;
			text_equip.SetStringCode(SecondaryResourceLoader.GetString(187990));
			// In im_mode chr_info confirms the focused character through OnPartyConfirm instead of
			// the default OnSpinComplete.
			chr_info.SetOnClick(new VoidCallback(OnPartyConfirm));
			SpriteCache.Instance().LoadPrefab(SecondaryResourceLoader.GetString(106895));
			// Creates one ribbon per character minus a loader count, each under chr_container with
			// its active state set from a loader flag.
			fever_ribbon = new GameObject[chrs.Count - EmbeddedResourceLoader.GetInt(147580)];
			for (i = EmbeddedResourceLoader.GetInt(147584); i < fever_ribbon.Length; i += EmbeddedResourceLoader.GetInt(147592)) {
				fever_ribbon[i] = SpriteCache.Instance().InstantiatePrefab(SecondaryResourceLoader.GetString(106895), chr_container.cachedTransform);
				fever_ribbon[i].SetActive(EmbeddedResourceLoader.GetInt(147588) != 0);
			}
			SpriteCache.Instance().LoadAudioClip(SecondaryResourceLoader.GetString(106825));
			audio_clip.Add(SpriteCache.Instance().GetAudioClip(SecondaryResourceLoader.GetString(106825)));
		} else {
			// Outside im_mode chr_info keeps the OnSpinComplete callback from ResetState, and only
			// its label changes.
			text_equip.SetStringCode(SecondaryResourceLoader.GetString(5517));
		}
		// The work is synchronous: returning an empty enumerator means a caller's coroutine ends
		// as soon as it starts.
		return UnityRuntimeServices.EmptyEnumerator;
	}

	/// <summary>
	/// Returns one of three loader values for greater, smaller and equal rank; those values decide
	/// whether the sort runs ascending or descending.
	/// </summary>
	int CompareByRank(TutorialStep left, TutorialStep right) {
		if (left.GetRank() > right.GetRank())
			return EmbeddedResourceLoader.GetInt(147596);
		if (left.GetRank() < right.GetRank())
			return EmbeddedResourceLoader.GetInt(147600);
		return EmbeddedResourceLoader.GetInt(147604);
	}

	/// <summary>
	/// Sets up the local status view: the server list, one background sprite per party_status key
	/// with its atlas, a ribbon prefab placed from the screen size, and the ring of status sprites
	/// at its starting angle. chr_info then starts ScrollRoutine through OnLocalConfirm.
	/// </summary>
	public virtual IEnumerator LoadLocalRecords() {
		ResetState();
		// SetupServerList runs here so that the server buttons and the closebtn label match
		// Language.ServerName before the panel is shown.
		SetupServerList();
		DFChattingPanel.GetInstance().SetVisible(EmbeddedResourceLoader.GetInt(147608) != 0);
		chr_content.SetVisible(EmbeddedResourceLoader.GetInt(147612) != 0);
		chr_content.SetAlpha((float)EmbeddedResourceLoader.GetInt(147616));
		level_text.SetStringCode(SecondaryResourceLoader.GetString(188011));
		// keys refers to the same array as party_status; the loop below reads it without copying.
		string[] keys = party_status;

		if (sprite_collection_data == null)
			sprite_collection_data = new List<tk2dSpriteCollectionData>();
		if (sprite_animation == null)
			sprite_animation = new List<tk2dSpriteAnimation>();
		if (audio_clip == null)
			audio_clip = new List<AudioClip>();

		SpriteCache.Instance().LoadCollection(SecondaryResourceLoader.GetString(187815));
		tk2dSpriteCollectionData sprite_col = SpriteCache.Instance().GetCollection(SecondaryResourceLoader.GetString(187815));
		sprite_collection_data.Add(sprite_col);
		// Unlike LoadRecords, this view loads a sound effect instead of an audio clip and adds it
		// to the same list.
		SpriteCache.Instance().LoadSoundEffect(SecondaryResourceLoader.GetString(188058));
		audio_clip.Add(SpriteCache.Instance().GetSoundEffect(SecondaryResourceLoader.GetString(188058)));
		chr_perimeter.SetSprite4(sprite_col, SecondaryResourceLoader.GetString(187840));
		chr_perimeter.SetScale(new Vector3((float)EmbeddedResourceLoader.GetInt(147620), (float)EmbeddedResourceLoader.GetInt(147624), (float)EmbeddedResourceLoader.GetInt(147628)));
		chr_perimeter.SetAlpha(EmbeddedResourceLoader.GetFloat(147632));

		// bg_sprites[k] is paired with party_status[k], and the key names both the atlas and the
		// sprite inside it.
		for (int k = EmbeddedResourceLoader.GetInt(147636); k < keys.Length; k += EmbeddedResourceLoader.GetInt(147648)) {
			SpriteCache.Instance().LoadAtlas(keys[k]);
			sprite_col = SpriteCache.Instance().GetAtlas(keys[k]);
			sprite_collection_data.Add(sprite_col);
			bg_sprites[k].SetSprite4(sprite_col, keys[k]);
			bg_sprites[k].SetVisible(EmbeddedResourceLoader.GetInt(147640) != 0);
			bg_sprites[k].SetAlpha((float)EmbeddedResourceLoader.GetInt(147644));
		}

		Vector2 screen = GetScreenSize();
		SpriteCache.Instance().LoadPrefab(SecondaryResourceLoader.GetString(164825));
		// The ribbon prefab is instantiated under this object's transform each time this method
		// runs, and the new object is stored in fever_ribbon_prefab.
		fever_ribbon_prefab = SpriteCache.Instance().InstantiatePrefab(SecondaryResourceLoader.GetString(164825), cachedTransform);
		// The ribbon is placed at the screen size divided by loader values, with a loader height
		// offset added.
		fever_ribbon_prefab.transform.localPosition = new Vector3(screen.x / EmbeddedResourceLoader.GetInt(147652), screen.y / EmbeddedResourceLoader.GetInt(147656) + EmbeddedResourceLoader.GetInt(147660), (float)EmbeddedResourceLoader.GetInt(147664));
		fever_ribbon_prefab.SetActive(EmbeddedResourceLoader.GetInt(147668) != 0);
		// Children with one particular name get their own active flag; other children stay as the
		// prefab has them.
		foreach (Transform child in fever_ribbon_prefab.transform) {
			if (child.name == SecondaryResourceLoader.GetString(188079))
				child.gameObject.SetActive(EmbeddedResourceLoader.GetInt(147672) != 0);
		}

		// The panel and both page buttons get fixed positions in this view.
		chr_status_panel.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(147676), EmbeddedResourceLoader.GetFloat(147680), (float)EmbeddedResourceLoader.GetInt(147684), (float)EmbeddedResourceLoader.GetInt(147688)));
		chr_status_panel.SetVisible(EmbeddedResourceLoader.GetInt(147692) != 0);
		page_prev_btn.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(147696), EmbeddedResourceLoader.GetFloat(147700), (float)EmbeddedResourceLoader.GetInt(147704), (float)EmbeddedResourceLoader.GetInt(147708)));
		page_next_btn.SetPosition(new Vector4((float)EmbeddedResourceLoader.GetInt(147712), EmbeddedResourceLoader.GetFloat(147716), (float)EmbeddedResourceLoader.GetInt(147720), (float)EmbeddedResourceLoader.GetInt(147724)));
		page_prev_btn.SetVisible(EmbeddedResourceLoader.GetInt(147728) != 0);
		page_next_btn.SetVisible(EmbeddedResourceLoader.GetInt(147732) != 0);
		chr_status_entropy.SetVisible(EmbeddedResourceLoader.GetInt(147736) != 0);
		text_name.SetVisible(EmbeddedResourceLoader.GetInt(147740) != 0);
		chr_express.SetVisible(EmbeddedResourceLoader.GetInt(147744) != 0);
		closebtn.SetVisible(EmbeddedResourceLoader.GetInt(147748) != 0);
		chr_content.SetOffset(new Vector2((float)EmbeddedResourceLoader.GetInt(147752), (float)EmbeddedResourceLoader.GetInt(147756)));
		// Here chr_info starts device registration through OnLocalConfirm.
		chr_info.SetOnClick(new VoidCallback(OnLocalConfirm));
		// ArrangeStatusSprites runs once with a starting angle from the loader, so the ring is
		// laid out before any rotation; OnTick updates it after that.
		ArrangeStatusSprites((float)EmbeddedResourceLoader.GetInt(147760));
		text_equip.SetStringCode(SecondaryResourceLoader.GetString(187990));
		return UnityRuntimeServices.EmptyEnumerator;
	}

	/// <summary>
	/// Fills the portrait, name text, type text and stat panel for one character. It runs whenever
	/// the focus changes, and LoadRecords calls it for the first character.
	/// </summary>
	void ShowCharacter(TutorialStep step) {
		// The portrait's alternate mode is set from a loader flag before the step is applied.
		heropt.SetAlternate(EmbeddedResourceLoader.GetInt(147764) != 0);
		heropt.SetPortrait(step);
		text_heart.SetText(step.GetName());
		// The type label key is a prefix plus the step's type code.
		text_name.SetStringCode(SecondaryResourceLoader.GetString(188106) + step.GetTypeCode());
		chr_express.SetCharacter(step);
	}

	/// <summary>
	/// Sets the three meters, the labels, the icon and the description for the status entry at
	/// index in party_status. The meter presets are chosen by which key sits at that index.
	/// </summary>
	void ShowStatus(int index) {
		DFPartyHPMeter first_meter = (DFPartyHPMeter)chr_status_entropy.FindChild(SecondaryResourceLoader.GetString(188117));
		DFPartyHPMeter second_meter = (DFPartyHPMeter)chr_status_entropy.FindChild(SecondaryResourceLoader.GetString(7860));
		DFPartyHPMeter third_meter = (DFPartyHPMeter)chr_status_entropy.FindChild(SecondaryResourceLoader.GetString(188132));
		// The rotate methods wrap index by bg_sprites.Length, and LoadLocalRecords indexes
		// bg_sprites by party_status, so party_status and bg_sprites need the same length.
		string key = party_status[index];
		// All three meters animate over the same loader duration.
		float duration = EmbeddedResourceLoader.GetFloat(147768);
		// The first two comparisons use the same string ids that the constructor stored in
		// party_status, so those two keys get their own meter presets and every other key falls to
		// the last preset.
		if (key == SecondaryResourceLoader.GetString(4046)) {
			first_meter.SetMaxValue((float)EmbeddedResourceLoader.GetInt(147772));
			first_meter.AnimateTo((float)EmbeddedResourceLoader.GetInt(147776), duration);
			second_meter.SetMaxValue((float)EmbeddedResourceLoader.GetInt(147780));
			second_meter.AnimateTo((float)EmbeddedResourceLoader.GetInt(147784), duration);
			third_meter.SetMaxValue((float)EmbeddedResourceLoader.GetInt(147788));
			third_meter.AnimateTo((float)EmbeddedResourceLoader.GetInt(147792), duration);
		} else if (key == SecondaryResourceLoader.GetString(104049)) {
			first_meter.SetMaxValue((float)EmbeddedResourceLoader.GetInt(147796));
			first_meter.AnimateTo((float)EmbeddedResourceLoader.GetInt(147800), duration);
			second_meter.SetMaxValue((float)EmbeddedResourceLoader.GetInt(147804));
			second_meter.AnimateTo((float)EmbeddedResourceLoader.GetInt(147808), duration);
			third_meter.SetMaxValue((float)EmbeddedResourceLoader.GetInt(147812));
			third_meter.AnimateTo((float)EmbeddedResourceLoader.GetInt(147816), duration);
		} else {
			first_meter.SetMaxValue((float)EmbeddedResourceLoader.GetInt(147820));
			first_meter.AnimateTo((float)EmbeddedResourceLoader.GetInt(147824), duration);
			second_meter.SetMaxValue((float)EmbeddedResourceLoader.GetInt(147828));
			second_meter.AnimateTo((float)EmbeddedResourceLoader.GetInt(147832), duration);
			third_meter.SetMaxValue((float)EmbeddedResourceLoader.GetInt(147836));
			third_meter.AnimateTo((float)EmbeddedResourceLoader.GetInt(147840), duration);
		}
		// The key itself is the heading text code, and the second label uses a prefix plus the
		// key.
		text_heart.SetStringCode(key);
		text_name.SetStringCode(SecondaryResourceLoader.GetString(188163) + key);
		// The icon sprite name is prefix + key + suffix, and the description comes from
		// LocaleSettings under a prefix + key, so every key needs a matching sprite and text
		// entry.
		JSprite icon = (JSprite)chr_status_entropy.FindChild(SecondaryResourceLoader.GetString(188194));
		icon.SetSprite5(SecondaryResourceLoader.GetString(14120) + key + SecondaryResourceLoader.GetString(14150));
		JDynamicText description = (JDynamicText)chr_status_entropy.FindChild(SecondaryResourceLoader.GetString(188215));
		string text = LocaleSettings.Instance().GetText(SecondaryResourceLoader.GetString(188236) + key);
		description.SetText(text);
	}

	/// <summary>
	/// Shows one SessionRecord in the detail view. It stores the record in detailbox for the
	/// confirm and request methods, loads the detail collection and sets the record's image, doing
	/// all the work during the call like the other loaders.
	/// </summary>
	public virtual IEnumerator LoadRecord(SessionRecord record) {
		ResetState();
		DFChattingPanel.GetInstance().SetVisible(EmbeddedResourceLoader.GetInt(147844) != 0);
		// detailbox must be set before ShowRecordDetails, OnRecordConfirmed or any request reply
		// uses it.
		detailbox = record;
		chr_content.SetVisible(EmbeddedResourceLoader.GetInt(147848) != 0);
		level_text.SetStringCode(SecondaryResourceLoader.GetString(188275));

		if (sprite_collection_data == null)
			sprite_collection_data = new List<tk2dSpriteCollectionData>();
		if (sprite_animation == null)
			sprite_animation = new List<tk2dSpriteAnimation>();
		if (audio_clip == null)
			audio_clip = new List<AudioClip>();

		// Each sound effect is added only when SpriteCache already returns a live clip for its
		// name; this method does not load them.
		if (SpriteCache.Instance().GetSoundEffect(SecondaryResourceLoader.GetString(6453)))
			audio_clip.Add(SpriteCache.Instance().GetSoundEffect(SecondaryResourceLoader.GetString(6453)));
		if (SpriteCache.Instance().GetSoundEffect(SecondaryResourceLoader.GetString(13112)))
			audio_clip.Add(SpriteCache.Instance().GetSoundEffect(SecondaryResourceLoader.GetString(13112)));

		// The detail collection supplies both the record image and the chr_perimeter sprite.
		SpriteCache.Instance().LoadCollection(SecondaryResourceLoader.GetString(164396));
		tk2dSpriteCollectionData sprite_col = SpriteCache.Instance().GetCollection(SecondaryResourceLoader.GetString(164396));
		sprite_collection_data.Add(sprite_col);
		// The image name is a prefix plus the record's image id.
		detail_op_img.SetSprite4(sprite_col, SecondaryResourceLoader.GetString(188310) + record.GetImageId());
		chr_perimeter.SetScale(new Vector3((float)EmbeddedResourceLoader.GetInt(147852), (float)EmbeddedResourceLoader.GetInt(147856), (float)EmbeddedResourceLoader.GetInt(147860)));
		chr_perimeter.SetSprite4(sprite_col, SecondaryResourceLoader.GetString(164701));
		// The container is shown and its earlier effects are cleared, ready for ShowRecordDetails
		// to add a new one.
		detail_upper_container.SetVisible(EmbeddedResourceLoader.GetInt(147864) != 0);
		detail_upper_container.ClearEffects();
		detail_upper_container.SetPosition(ColorPalette.DefaultTint);
		return UnityRuntimeServices.EmptyEnumerator;
	}

	/// <summary>
	/// Fills the detail view from detailbox: the timer, the used count, a meter of remaining uses
	/// and the value text, and then adds a colour effect to the container. LoadRecord must run
	/// first.
	/// </summary>
	public virtual IEnumerator ShowRecordDetails() {
		NextTickId();
		DFChattingPanel.GetInstance().SetVisible(EmbeddedResourceLoader.GetInt(147868) != 0);
		int used = detailbox.GetUsedCount();
		// The timer sits two levels below detail_op_img.
		JTimer timer = (JTimer)detail_op_img.FindChild(SecondaryResourceLoader.GetString(188329)).FindChild(SecondaryResourceLoader.GetString(134994));
		// An expired record's timer ends now; otherwise it counts down to the record's end time.
		if (detailbox.IsExpired())
			timer.SetEndTime(DateTime.Now);
		else
			timer.SetEndTime(detailbox.GetEndTime());

		JObject info = detail_status_container.FindChild(SecondaryResourceLoader.GetString(113159));
		JDynamicText count_text = (JDynamicText)info.FindChild(SecondaryResourceLoader.GetString(152834));
		string[] count_params = new string[EmbeddedResourceLoader.GetInt(147872)];
		count_params[EmbeddedResourceLoader.GetInt(147876)] = used.ToString();
		count_text.SetParams(count_params);

		DFPartyHPMeter meter = (DFPartyHPMeter)info.FindChild(SecondaryResourceLoader.GetString(13826));
		meter.SetMaxValue((float)detailbox.GetMaxCount());
		// The meter's maximum is GetMaxCount, but its target is total minus used, so it shows what
		// is left; for example, total 10 and used 3 animate to 7.
		meter.AnimateTo((float)(detailbox.GetTotalCount() - used), (float)EmbeddedResourceLoader.GetInt(147880));

		JDynamicText value_text = (JDynamicText)info.FindChild(SecondaryResourceLoader.GetString(97543));
		// current_value is the value at the base level plus the used count, and base_value is the
		// value at the base level; for example, a base value of 100 and 80 after the used steps
		// give diff 20.
		int current_value = detailbox.GetValueAt(detailbox.GetBaseLevel() + used);
		int base_value = detailbox.GetValueAt(detailbox.GetBaseLevel());
		int diff = base_value - current_value;
		// When diff is above a loader threshold, the text shows both the new value and the drop;
		// otherwise it shows only GetCurrentValue.
		if (diff > EmbeddedResourceLoader.GetInt(147884)) {
			string[] value_params = new string[EmbeddedResourceLoader.GetInt(147888)];
			value_params[EmbeddedResourceLoader.GetInt(147892)] = current_value.ToString();
			value_params[EmbeddedResourceLoader.GetInt(147896)] = diff.ToString();
			value_text.SetStringCode(SecondaryResourceLoader.GetString(188350), value_params);
		} else {
			string[] value_params = new string[EmbeddedResourceLoader.GetInt(147900)];
			value_params[EmbeddedResourceLoader.GetInt(147904)] = detailbox.GetCurrentValue().ToString();
			value_text.SetStringCode(SecondaryResourceLoader.GetString(188397), value_params);
		}
		// The colour effect is added last, after all the texts are set.
		detail_upper_container.AddEffect(new ColorPalette(SecondaryResourceLoader.GetString(111004)));
		return UnityRuntimeServices.EmptyEnumerator;
	}

	/// <summary>
	/// Default chr_info click. It ends the fireworks, then either runs one more automatic spin
	/// while spins remain or hands control back to df_game_.
	/// </summary>
	public virtual void OnSpinComplete() {
		DFFireWorks.GetInstance().Finish();
		// chrs is null after ResetState until LoadRecords builds it, so in the local and record
		// views this always goes straight to ReturnToGame.
		if (chrs != null && party_row_cnt > EmbeddedResourceLoader.GetInt(147908)) {
			chr_info.SetEnabled(EmbeddedResourceLoader.GetInt(147912) != 0);
			// chr_info stays disabled while the spin runs; PositionSpinEnumerator enables it again
			// when the rotation stops.
			StartCoroutine_Auto(PositionSpinRoutine(party_row_cnt));
			return;
		}
		ReturnToGame();
	}

	/// <summary>
	/// Chooses the game coroutine: ShutdownRoutine when the reshow flag is set, clearing the flag
	/// so the next return takes the other path, or else KeyRoutine with the stored summon level.
	/// </summary>
	void ReturnToGame() {
		if (multiple_party) {
			multiple_party = EmbeddedResourceLoader.GetInt(147916) != 0;
			StartCoroutine_Auto(df_game_.ShutdownRoutine());
		} else {
			StartCoroutine_Auto(df_game_.KeyRoutine(party_summon_lv_));
		}
	}

	/// <summary>
	/// Confirm button of the record detail. When no uses are left (by a loader threshold), the
	/// player first sees a message and OnServerPanelBack sends the request after it; otherwise the
	/// request goes out at once.
	/// </summary>
	public virtual void OnRecordConfirmed() {
		DFFireWorks.GetInstance().Finish();
		// Remaining uses are total minus used; for example, total 5 and used 5 give 0.
		if (detailbox.GetTotalCount() - detailbox.GetUsedCount() <= EmbeddedResourceLoader.GetInt(147920)) {
			DFOverlay.GetInstance().ResetMessages();
			// The message gets an empty parameter array of loader length, and dismissing it leads
			// to OnServerPanelBack.
			DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(188448), new string[EmbeddedResourceLoader.GetInt(147924)], new VoidCallback(OnServerPanelBack));
		} else {
			SendRecordRequest();
		}
	}

	/// <summary>
	/// Shows the loading overlay and sends the record code, used count, player level, slot and
	/// option; the reply arrives in OnHiveLoginResult.
	/// </summary>
	void SendRecordRequest() {
		DFOverlay.GetInstance().ShowLoading();
		DFNetwork.GetInstance().RequestBulkCoroutine(detailbox.GetCode(), detailbox.GetUsedCount(), PlayerProgress.Instance().GetProfile().GetLevel(), detailbox.GetSlot(), detailbox.GetOption(), DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(OnHiveLoginResult));
	}

	/// <summary>
	/// Hands the updated detailbox to df_game_.ValueRoutine. Every success and retry path after a
	/// record request ends here.
	/// </summary>
	void ApplyRecord() {
		StartCoroutine_Auto(df_game_.ValueRoutine(detailbox));
	}

	/// <summary>
	/// Last step of every login path. In my-party mode it saves the chosen server, schedules a
	/// delayed network start and fades out; otherwise it initialises HiveBinder and runs
	/// df_game_.ClearRoutine.
	/// </summary>
	void FinishLogin() {
		if (btn_my_party_mode) {
			// The chosen server name is saved under a preference key before the delayed start.
			PlayerPrefs.SetString(SecondaryResourceLoader.GetString(188489), btn_selected_party_name);
			PlayerPrefs.Save();
			DFNetwork.GetInstance().StartDelayed(EmbeddedResourceLoader.GetFloat(147928));
			ObjectUtil.FadeOut(EmbeddedResourceLoader.GetFloat(147932));
		} else {
			HiveBinder.initialize();
			StartCoroutine_Auto(df_game_.ClearRoutine());
		}
	}

	/// <summary>
	/// Places each bg_sprite on a ring around the angle post. The position comes from the cosine
	/// and sine of each sprite's angle, and the scale, brightness and z come from how near the
	/// sprite is.
	/// </summary>
	void ArrangeStatusSprites(float post) {
		// survey is post shifted and scaled by loader values. spacing divides a loader angle
		// evenly over the sprites, so sprite line sits spacing * line behind survey.
		float survey = EmbeddedResourceLoader.GetFloat(147936) * (post - EmbeddedResourceLoader.GetInt(147940)) / EmbeddedResourceLoader.GetFloat(147944);
		float spacing = EmbeddedResourceLoader.GetFloat(147948) / bg_sprites.Length;
		// radius is the screen width minus a margin, divided by a loader value.
		float radius = (GetScreenSize().x - EmbeddedResourceLoader.GetInt(147952)) / EmbeddedResourceLoader.GetFloat(147956);
		float offset_w = EmbeddedResourceLoader.GetInt(147960);
		float depth_scale = EmbeddedResourceLoader.GetFloat(147964);
		for (int line = EmbeddedResourceLoader.GetInt(147968); line < bg_sprites.Length; line += EmbeddedResourceLoader.GetInt(148012)) {
			// date goes into the third position component, and m, scaled by depth_scale and
			// shifted by offset_w, goes into the fourth.
			float date = Mathf.Cos(survey - spacing * line) * radius;
			float m = Mathf.Sin(survey - spacing * line) * radius;
			bg_sprites[line].SetPosition(new Vector4(EmbeddedResourceLoader.GetFloat(147972), EmbeddedResourceLoader.GetFloat(147976), date, m * depth_scale + offset_w));
			// m lies between -radius and radius, so for a positive radius nearness runs from 0 (m
			// = radius) through 1 (m = 0) to 2 (m = -radius). Scale, brightness and depth are
			// linear in it.
			float nearness = (radius - m) / radius;
			float scale = nearness * EmbeddedResourceLoader.GetFloat(147980) + EmbeddedResourceLoader.GetFloat(147984);
			float brightness = nearness * EmbeddedResourceLoader.GetFloat(147988) + EmbeddedResourceLoader.GetFloat(147992);
			float depth = nearness * EmbeddedResourceLoader.GetInt(147996);
			bg_sprites[line].SetColor(new Color(brightness, brightness, brightness));
			float base_scale = EmbeddedResourceLoader.GetInt(148000);
			// Sprites after a loader index get a different base scale before the nearness scale is
			// applied.
			if (line > EmbeddedResourceLoader.GetInt(148004))
				base_scale = EmbeddedResourceLoader.GetFloat(148008);
			bg_sprites[line].SetScale(new Vector3(base_scale, base_scale, base_scale) * scale);
			// z is written after SetPosition, so the nearness depth replaces whatever z
			// SetPosition produced.
			Vector3 local = bg_sprites[line].cachedTransform.localPosition;
			local.z = depth;
			bg_sprites[line].cachedTransform.localPosition = local;
		}
	}

	/// <summary>
	/// Uses the same ring layout as ArrangeStatusSprites, but for the first chrs.Count character
	/// slots and their marks. Brightness is fixed, and each mark follows its character's position,
	/// scaled by the character's scale, with its z offset by a loader value.
	/// </summary>
	void ArrangeCharacters(float post, float runningScreen) {
		float survey = EmbeddedResourceLoader.GetFloat(148016) * (post - EmbeddedResourceLoader.GetInt(148020)) / EmbeddedResourceLoader.GetFloat(148024);
		// Indexes party_chrs and party_chr_party_mark up to chrs.Count, so both arrays must hold
		// at least that many entries.
		float spacing = EmbeddedResourceLoader.GetFloat(148028) / chrs.Count;
		float radius = (GetScreenSize().x - EmbeddedResourceLoader.GetInt(148032)) / EmbeddedResourceLoader.GetFloat(148036);
		float offset_w = EmbeddedResourceLoader.GetInt(148040);
		float depth_scale = EmbeddedResourceLoader.GetFloat(148044);
		for (int line = EmbeddedResourceLoader.GetInt(148076); line < chrs.Count; line += EmbeddedResourceLoader.GetInt(148132)) {
			float date = Mathf.Cos(survey - spacing * line) * radius;
			float m = Mathf.Sin(survey - spacing * line) * radius;
			Vector4 login = new Vector4((float)EmbeddedResourceLoader.GetInt(148080), (float)EmbeddedResourceLoader.GetInt(148084), date, m * depth_scale + offset_w);
			party_chrs[line].SetPosition(login);
			float nearness = (radius - m) / radius;
			float scale = nearness * EmbeddedResourceLoader.GetFloat(148088) + EmbeddedResourceLoader.GetFloat(148092);
			// Characters get one fixed brightness at every ring position, unlike the status
			// sprites.
			float brightness = EmbeddedResourceLoader.GetInt(148096);
			float depth = nearness * EmbeddedResourceLoader.GetInt(148100);
			party_chrs[line].SetTint(new Color(brightness, brightness, brightness));
			float base_scale = EmbeddedResourceLoader.GetInt(148104);
			// The mark position is the character position plus an offset scaled by the same size
			// factor, so marks stay attached as characters grow and shrink.
			party_chr_party_mark[line].SetPosition(login + new Vector4((float)EmbeddedResourceLoader.GetInt(148108), (float)EmbeddedResourceLoader.GetInt(148112), (float)EmbeddedResourceLoader.GetInt(148116), (float)EmbeddedResourceLoader.GetInt(148120)) * base_scale * scale / EmbeddedResourceLoader.GetFloat(148124));
			party_chrs[line].SetScale(base_scale * scale);
			Vector3 chr_local = party_chrs[line].cachedTransform.localPosition;
			chr_local.z = depth;
			party_chrs[line].cachedTransform.localPosition = chr_local;
			Vector3 mark_local = party_chr_party_mark[line].cachedTransform.localPosition;
			mark_local.z = depth - EmbeddedResourceLoader.GetFloat(148128);
			party_chr_party_mark[line].cachedTransform.localPosition = mark_local;
		}
	}

	/// <summary>
	/// Turns the ring one step in the opposite direction to RotateForward. It is ignored while a
	/// rotation runs; otherwise it records the start and end angles, moves current_friend_idx,
	/// updates the focused display and leaves the animation to OnTick.
	/// </summary>
	void RotateBackward() {
		if (animating) {
			return;
		}
		animating = EmbeddedResourceLoader.GetInt(148136) != 0;
		// target is the elapsed time, restarted here from a loader value.
		target = EmbeddedResourceLoader.GetInt(148140);
		if (page_btn_enabled) {
			// The angles come from the index before and after the step, and wrapping happens only
			// afterwards, so the animation moves one step even when the index crosses the start of
			// the list.
			target_start = CharacterAngle((float)current_friend_idx);
			current_friend_idx -= EmbeddedResourceLoader.GetInt(148144);
			target_distance = CharacterAngle((float)current_friend_idx);
			// An index that drops below the loader bound is raised by one full cycle; for example,
			// if it fell to -1 with 5 characters it would become 4.
			if (current_friend_idx < EmbeddedResourceLoader.GetInt(148148)) {
				current_friend_idx += chrs.Count;
			}
			ShowCharacter(chrs[current_friend_idx]);
			// Every character returns to idle, and OnTick later starts the run-hop for the newly
			// focused one.
			for (int i = EmbeddedResourceLoader.GetInt(148152); i < chrs.Count; i += EmbeddedResourceLoader.GetInt(148156)) {
				party_chrs[i].SetIdleAnimation();
			}
		} else {
			// Makes the same step on the status ring, wrapped by bg_sprites.Length, and then calls
			// ShowStatus.
			target_start = StatusAngle((float)current_friend_idx);
			current_friend_idx -= EmbeddedResourceLoader.GetInt(148160);
			target_distance = StatusAngle((float)current_friend_idx);
			if (current_friend_idx < EmbeddedResourceLoader.GetInt(148164)) {
				current_friend_idx += bg_sprites.Length;
			}
			ShowStatus(current_friend_idx);
		}
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(148168) != 0);
	}

	/// <summary>
	/// Mirror of RotateBackward with the index increasing. PositionSpinEnumerator also calls it for
	/// automatic spins.
	/// </summary>
	void RotateForward() {
		if (animating) {
			return;
		}
		animating = EmbeddedResourceLoader.GetInt(148172) != 0;
		target = EmbeddedResourceLoader.GetInt(148176);
		if (page_btn_enabled) {
			target_start = CharacterAngle((float)current_friend_idx);
			current_friend_idx += EmbeddedResourceLoader.GetInt(148180);
			target_distance = CharacterAngle((float)current_friend_idx);
			// The modulo wraps the increased index; for example, with 5 characters an index of 5
			// becomes 0, while target_distance keeps the unwrapped angle.
			current_friend_idx %= chrs.Count;
			// ShowCharacter runs with the wrapped index, so it always names a valid chrs entry.
			ShowCharacter(chrs[current_friend_idx]);
			for (int i = EmbeddedResourceLoader.GetInt(148184); i < chrs.Count; i += EmbeddedResourceLoader.GetInt(148188)) {
				party_chrs[i].SetIdleAnimation();
			}
		} else {
			target_start = StatusAngle((float)current_friend_idx);
			current_friend_idx += EmbeddedResourceLoader.GetInt(148192);
			target_distance = StatusAngle((float)current_friend_idx);
			// The same wrap by bg_sprites.Length applies to status entries.
			current_friend_idx %= bg_sprites.Length;
			ShowStatus(current_friend_idx);
		}
		SetForcedUpdate(EmbeddedResourceLoader.GetInt(148196) != 0);
	}

	/// <summary>
	/// Runs ScrollRoutine only when a DFNetwork instance exists; otherwise the click does nothing.
	/// </summary>
	void OnLocalConfirm() {
		if (DFNetwork.GetInstance() != null)
			StartRoutine(ScrollRoutine());
	}

	/// <summary>
	/// Asks the player to confirm the focused character. On confirm it shows loading and sends a
	/// request with that character's id, and OnRecordResult receives the reply.
	/// </summary>
	void OnPartyConfirm() {
		// The lambda captures selected, so the request uses the character that was focused when
		// the popup opened, even if the focus moves before confirmation.
		TutorialStep selected = chrs[current_friend_idx];
		PlayerProgress.Instance().GetStepCount(selected.GetId());
		string name = selected.GetName();
		string[] name_params = new string[EmbeddedResourceLoader.GetInt(148200)];
		name_params[EmbeddedResourceLoader.GetInt(148204)] = name;
		// The popup's cancel action is null, so cancelling sends nothing.
		DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(188522), name_params, new VoidCallback(() => {
			DFOverlay.GetInstance().ClosePopup();
			DFOverlay.GetInstance().ShowLoading();
			DFNetwork.GetInstance().RequestUrlCoroutine(SecondaryResourceLoader.GetString(162836), selected.GetId(), null, DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(OnRecordResult));
		}), null);
	}

	/// <summary>
	/// Wraps the step in an EmptyRecord and hands it to df_game_.ReleaseRoutine.
	/// </summary>
	void ReleaseCharacter(TutorialStep step) {
		StartCoroutine_Auto(df_game_.ReleaseRoutine(EmptyRecord.Create(step)));
	}

	/// <summary>
	/// Angle of a status entry: a loader angle divided evenly by the number of bg_sprites and
	/// multiplied by index; for example, with 4 sprites, index 2 is half of that angle.
	/// </summary>
	float StatusAngle(float index) {
		return EmbeddedResourceLoader.GetFloat(148208) / bg_sprites.Length * index;
	}

	/// <summary>
	/// Uses the same spacing for characters, divided by chrs.Count, so chrs must be loaded first.
	/// </summary>
	float CharacterAngle(float index) {
		return EmbeddedResourceLoader.GetFloat(148212) / chrs.Count * index;
	}

	/// <summary>
	/// Per-frame work: it advances a ring rotation, runs the perimeter fade, and maps a key press
	/// to the active confirm or back action.
	/// </summary>
	public override void OnTick(float dt) {
		if (animating) {
			// previous and progress are the elapsed fraction before and after adding dt, and each
			// is capped by a loader comparison.
			float previous = target / EmbeddedResourceLoader.GetFloat(148224);
			target += dt;
			float progress = target / EmbeddedResourceLoader.GetFloat(148228);
			if (previous > EmbeddedResourceLoader.GetInt(148232))
				previous = EmbeddedResourceLoader.GetInt(148236);
			if (progress > EmbeddedResourceLoader.GetInt(148240))
				progress = EmbeddedResourceLoader.GetInt(148244);
			// current and last weight target_start and target_distance by progress. For example,
			// if the weights are 1 - progress and progress, a start of 0, a target of 90 and
			// progress 0.25 give 22.5.
			float current = target_start * (EmbeddedResourceLoader.GetInt(148248) - progress) + target_distance * progress;
			float last = target_start * (EmbeddedResourceLoader.GetInt(148252) - previous) + target_distance * previous;
			// current drives the layout; ArrangeCharacters also receives last.
			if (page_btn_enabled)
				ArrangeCharacters(current, last);
			else
				ArrangeStatusSprites(current);
			// At the end the flag clears, which releases PositionSpinEnumerator, and the focused
			// character starts its run-hop.
			if (progress >= EmbeddedResourceLoader.GetInt(148256)) {
				animating = EmbeddedResourceLoader.GetInt(148260) != 0;
				if (page_btn_enabled)
					party_chrs[current_friend_idx].StartRunHop();
			}
		}
		// Fades chr_perimeter from interval to change_view_mode over fever_time, then clears
		// my_party_mode_ so the fade runs once.
		if (my_party_mode_) {
			anim_duration += dt;
			// For example, with fever_time 2 and 1.5 seconds elapsed, the ratio is 0.75.
			float ratio = anim_duration / fever_time;
			if (ratio > EmbeddedResourceLoader.GetInt(148264))
				ratio = EmbeddedResourceLoader.GetInt(148268);
			float alpha = interval * (EmbeddedResourceLoader.GetInt(148272) - ratio) + change_view_mode * ratio;
			chr_perimeter.SetAlpha(alpha);
			if (ratio >= EmbeddedResourceLoader.GetInt(148276))
				my_party_mode_ = EmbeddedResourceLoader.GetInt(148280) != 0;
		}
		// The key press, whose key code comes from the loader, goes to chr_info when it is
		// clickable. Otherwise it goes to the detail close button if the detail view is showing,
		// or else to the overlay's back handling when the overlay has steps.
		if (Input.GetKeyDown((KeyCode)EmbeddedResourceLoader.GetInt(148284))) {
			if (ObjectUtil.IsClickable(chr_info)) {
				chr_info.InvokeFrameCallback();
			} else {
				if (detail_upper_container.IsActiveAndVisible() && ObjectUtil.IsClickable(detail_close_btn)) {
					detail_close_btn.InvokeFrameCallback();
					return;
				}
				if (DFOverlay.GetInstance().HasSteps())
					DFOverlay.GetInstance().HandleBackKey();
			}
		}
	}

	/// <summary>
	/// HiveBinder login reply; the two values are passed to LoginRoutine as its vid and uid.
	/// </summary>
	public virtual void OnLoginReply(string shareHash, string shareID) {
		StartRoutine(LoginRoutine(shareHash, shareID));
	}

	/// <summary>
	/// Account choice from HiveBinder. TransferRoutine fetches both accounts before the player is
	/// asked to pick.
	/// </summary>
	public virtual void OnLoginSelect(string vid, string uid) {
		StartRoutine(TransferRoutine(vid, uid));
	}

	/// <summary>
	/// Last step of an account switch. It looks up the chosen vid in VidToUuidMap, sends the server
	/// request for it, and on success stores the token and server and finishes login. vid must be
	/// one of the two keys TransferEnumerator stored, because the Dictionary indexer throws
	/// otherwise.
	/// </summary>
	public virtual void OnTransfer(string vid, string uid) {
		Dictionary<string, object> entry = VidToUuidMap[vid];
		// The server name defaults to the current one and is replaced by the summary's server
		// entry when there is one.
		string server_name = Language.ServerName;
		if (entry != null)
			server_name = entry[SecondaryResourceLoader.GetString(188585)] as string;
		// The map is dropped before the request, so a second OnTransfer for the same choice finds
		// no map.
		VidToUuidMap = null;
		DFNetwork.GetInstance().RequestServerCoroutine(server_name, vid, uid, DFNetwork.EXCEPTION_FORCE_RESET, new ErrorCallback((error, code, data) => {
			// Any error or unexpected code logs out through sns_logout and shows a message whose
			// dismissal reaches FinishLogin through OnRetryFailed.
			if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.GetInt(148504)) {
				HiveBinder.sns_logout();
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(189232), new string[EmbeddedResourceLoader.GetInt(148508)], new VoidCallback(OnRetryFailed));
				return;
			}
			// On success, HiveBinder's sync_flag is set from a loader flag.
			HiveBinder.instance().sync_flag = EmbeddedResourceLoader.GetInt(148512) != 0;
			// Only a change of server touches DFTitleScreen.json_data_downloaded_.
			if (Language.ServerName != server_name)
				DFTitleScreen.json_data_downloaded_ = EmbeddedResourceLoader.GetInt(148516) != 0;
			// The token from the reply and the server name are saved before LocaleSettings and
			// DFNetwork reload.
			string token = data[SecondaryResourceLoader.GetString(177272)] as string;
			PlayerPrefs.SetString(SecondaryResourceLoader.GetString(177272), token);
			PlayerPrefs.SetString(SecondaryResourceLoader.GetString(177329), server_name);
			PlayerPrefs.Save();
			Debug.Log(SecondaryResourceLoader.GetString(189281) + SecondaryResourceLoader.GetString(189201) + server_name);
			LocaleSettings.Instance().Reload();
			DFNetwork.GetInstance().LoadSettings();
			FinishLogin();
		}));
	}

	/// <summary>
	/// Closing the HiveBinder window still completes login.
	/// </summary>
	public virtual void OnHiveCancel() {
		FinishLogin();
	}

	/// <summary>
	/// Builds the list of server names, sets the closebtn label and binds one button per name. Two
	/// fixed names always come first; a current server that matches one of four known names adds
	/// only that name, and any other adds all four.
	/// </summary>
	void SetupServerList() {
		btn_selected_party_name = Language.ServerName;
		JDynamicText label = (JDynamicText)closebtn.FindChild(SecondaryResourceLoader.GetString(9791));
		label.SetStringCode(SecondaryResourceLoader.GetString(188598) + btn_selected_party_name);
		List<string> part_nm = new List<string>();
		part_nm.Add(SecondaryResourceLoader.GetString(188623));
		part_nm.Add(SecondaryResourceLoader.GetString(188628));
		if (btn_selected_party_name == SecondaryResourceLoader.GetString(188633)) {
			part_nm.Add(SecondaryResourceLoader.GetString(188633));
		} else if (btn_selected_party_name == SecondaryResourceLoader.GetString(188638)) {
			part_nm.Add(SecondaryResourceLoader.GetString(188638));
		} else if (btn_selected_party_name == SecondaryResourceLoader.GetString(188643)) {
			part_nm.Add(SecondaryResourceLoader.GetString(188643));
		} else if (btn_selected_party_name == SecondaryResourceLoader.GetString(188648)) {
			part_nm.Add(SecondaryResourceLoader.GetString(188648));
		} else {
			part_nm.Add(SecondaryResourceLoader.GetString(188633));
			part_nm.Add(SecondaryResourceLoader.GetString(188643));
			part_nm.Add(SecondaryResourceLoader.GetString(188638));
			part_nm.Add(SecondaryResourceLoader.GetString(188648));
		}
		// IndexOf gives -1 when the current name is not in the list, and then RefreshServerButtons
		// highlights no button.
		btn_selected_party = part_nm.IndexOf(btn_selected_party_name);
		// Buttons past the end of the list are hidden; the rest are shown, bound and labelled with
		// a prefix plus the server name.
		for (int k = EmbeddedResourceLoader.GetInt(148288); k < parties.Length; k += EmbeddedResourceLoader.GetInt(148300)) {
			if (k >= part_nm.Count) {
				parties[k].SetVisible(EmbeddedResourceLoader.GetInt(148292) != 0);
			} else {
				parties[k].SetVisible(EmbeddedResourceLoader.GetInt(148296) != 0);
				BindServerButton(parties[k], k, part_nm);
				JDynamicText btn_txt = (JDynamicText)parties[k].FindByPath(SecondaryResourceLoader.GetString(188653));
				btn_txt.SetStringCode(SecondaryResourceLoader.GetString(188598) + part_nm[k]);
			}
		}
	}

	/// <summary>
	/// A separate method gives each click handler its own copy of index. A lambda written inside
	/// SetupServerList's for loop would capture the shared loop variable k and see its final value.
	/// </summary>
	void BindServerButton(JObject button, int index, List<string> part_nm) {
		// A click selects the server by index, updates the closebtn label and redraws all the
		// buttons.
		button.SetOnClick(new VoidCallback(() => {
			btn_selected_party = index;
			btn_selected_party_name = part_nm[index];
			JDynamicText label = (JDynamicText)closebtn.FindChild(SecondaryResourceLoader.GetString(9791));
			label.SetStringCode(SecondaryResourceLoader.GetString(188598) + part_nm[index]);
			RefreshServerButtons();
		}));
	}

	/// <summary>
	/// Redraws the visible server buttons: the selected one gets the selected icon, frame and text
	/// colour, and all the others get the plain set. Hidden buttons are skipped.
	/// </summary>
	void RefreshServerButtons() {
		for (int k = EmbeddedResourceLoader.GetInt(148304); k < parties.Length; k += EmbeddedResourceLoader.GetInt(148332)) {
			if (!parties[k].IsActiveAndVisible()) {
				continue;
			}
			JSlicedSprite frame = (JSlicedSprite)parties[k].FindChild(SecondaryResourceLoader.GetString(14414));
			JSprite icon = (JSprite)parties[k].FindChild(SecondaryResourceLoader.GetString(17489));
			JDynamicText btn_txt = (JDynamicText)parties[k].FindChild(SecondaryResourceLoader.GetString(188653));
			if (k == btn_selected_party) {
				icon.SetSprite5(SecondaryResourceLoader.GetString(188668));
				frame.SetSprite3(SecondaryResourceLoader.GetString(188707));
				btn_txt.SetBaseColor(new Color((float)EmbeddedResourceLoader.GetInt(148308), (float)EmbeddedResourceLoader.GetInt(148312), (float)EmbeddedResourceLoader.GetInt(148316)));
			} else {
				icon.SetSprite5(SecondaryResourceLoader.GetString(188744));
				frame.SetSprite3(SecondaryResourceLoader.GetString(188785));
				btn_txt.SetBaseColor(new Color((float)EmbeddedResourceLoader.GetInt(148320), (float)EmbeddedResourceLoader.GetInt(148324), (float)EmbeddedResourceLoader.GetInt(148328)));
			}
		}
	}

	/// <summary>
	/// closebtn opens the server panel over a modal layer and redraws the selection.
	/// </summary>
	void OpenServerSelect() {
		DFOverlay.GetInstance().PushModal();
		btn_panel.SetVisible(EmbeddedResourceLoader.GetInt(148336) != 0);
		RefreshServerButtons();
	}

	/// <summary>
	/// ok_btn refreshes the overlay layout and closes the panel. The selection is kept for
	/// ScrollEnumerator.
	/// </summary>
	void CloseServerSelect() {
		DFOverlay.GetInstance().RefreshLayout();
		btn_panel.SetVisible(EmbeddedResourceLoader.GetInt(148340) != 0);
	}

	/// <summary>
	/// Queues a delayed text, fades the screen, and adds a FadeTween to chr_container starting from
	/// its current X scale.
	/// </summary>
	internal void OpenServerPanel() {
		DelayedTextQueue.Instance().Enqueue(EmbeddedResourceLoader.GetFloat(148344), SecondaryResourceLoader.GetString(188812), EmbeddedResourceLoader.GetInt(148348) != 0);
		ObjectUtil.FadeOut(EmbeddedResourceLoader.GetFloat(148352), new Color((float)EmbeddedResourceLoader.GetInt(148356), (float)EmbeddedResourceLoader.GetInt(148360), (float)EmbeddedResourceLoader.GetInt(148364)));
		chr_container.AddEffect(new FadeTween(chr_container.GetScaleX(), EmbeddedResourceLoader.GetInt(148368), EmbeddedResourceLoader.GetFloat(148372), EmbeddedResourceLoader.GetInt(148376) != 0));
	}

	/// <summary>
	/// Dismiss handler of the no-uses message. It hides the message, updates a sibling object found
	/// by path on the parent when that object exists, and then sends the record request.
	/// </summary>
	internal void OnServerPanelBack() {
		DFOverlay.GetInstance().HideMessage();
		// Each part of the check guards the next, so a missing parent or path only skips the
		// visibility change and the request still goes ahead.
		if (this != null && GetParentObject() != null && GetParentObject().FindByPath(SecondaryResourceLoader.GetString(188845)) != null)
			GetParentObject().FindByPath(SecondaryResourceLoader.GetString(188845)).SetVisible(EmbeddedResourceLoader.GetInt(148380) != 0);
		SendRecordRequest();
	}

	/// <summary>
	/// Reply to SendRecordRequest. Results are read from an entry nested inside data; a reply with
	/// no error that lacks both that results array and a second marker key is turned into an error,
	/// so it takes the failure path.
	/// </summary>
	internal void OnHiveLoginResult(object error, int code, Dictionary<string, object> data) {
		Dictionary<string, object>[] results = null;
		// Each nested lookup checks for presence first, so a missing body or results entry leaves
		// results null.
		if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(188926))) {
			Dictionary<string, object> body = data[SecondaryResourceLoader.GetString(188926)] as Dictionary<string, object>;
			if (body != null && body.ContainsKey(SecondaryResourceLoader.GetString(188947)))
				results = body[SecondaryResourceLoader.GetString(188947)] as Dictionary<string, object>[];
		}
		if (error == null && (data == null || !data.ContainsKey(SecondaryResourceLoader.GetString(19781))) && results == null)
			error = SecondaryResourceLoader.GetString(188964);
		// On failure the resolved message is shown, and its callback RetryFlow still applies the
		// record.
		if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.GetInt(148384)) {
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.GetInt(148388)], new VoidCallback(RetryFlow));
		} else {
			// When data carries a true warning flag, the results are applied and a warning is
			// shown whose dismissal applies the record; otherwise the record is applied at once.
			if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(188997)) && DefaultOptions.IsTrue(data[SecondaryResourceLoader.GetString(188997)])) {
				// ApplyResults runs before the warning, so the record already holds the new values
				// when ValueRoutine starts.
				detailbox.ApplyResults(results);
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(189016), new string[EmbeddedResourceLoader.GetInt(148392)], new VoidCallback(RetryFlowAfterWarning));
				return;
			}
			detailbox.ApplyResults(results);
			ApplyRecord();
		}
	}

	/// <summary>
	/// RetryFlow and RetryFlowAfterWarning both just apply the record through ApplyRecord.
	/// </summary>
	internal void RetryFlow() {
		ApplyRecord();
	}

	internal void RetryFlowAfterWarning() {
		ApplyRecord();
	}

	/// <summary>
	/// Reply to device registration and to HiveLogin. On failure it shows a message, or hands a
	/// specific marker message to DFNetwork.OpenOverlay. On success with a token it stores the
	/// token and then either offers account linking or finishes login.
	/// </summary>
	internal void OnNetworkResult(object error, int code, Dictionary<string, object> data) {
		if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.GetInt(148396)) {
			DFOverlay.GetInstance().HideLoading();
			string message = DFNetwork.GetInstance().ResolveMessage(error, data);
			// When data names that marker message, DFNetwork.OpenOverlay takes over instead of the
			// usual message box.
			if (data != null && data.ContainsKey(SecondaryResourceLoader.GetString(19781)) && (data[SecondaryResourceLoader.GetString(19781)] as string) == SecondaryResourceLoader.GetString(189045)) {
				message = SecondaryResourceLoader.GetString(189045);
				DFNetwork.GetInstance().OpenOverlay(message);
				return;
			}
			DFOverlay.GetInstance().ShowMessage(message, new string[EmbeddedResourceLoader.GetInt(148400)], null);
		} else if (data.ContainsKey(SecondaryResourceLoader.GetString(177272))) {
			Debug.Log(SecondaryResourceLoader.GetString(189114));
			string token = data[SecondaryResourceLoader.GetString(177272)] as string;
			// The token is given to DFNetwork and saved before the next step.
			DFNetwork.GetInstance().SetPlayerId(token);
			PlayerPrefs.SetString(SecondaryResourceLoader.GetString(177272), token);
			// Two integer preferences are written from loader values alongside the token.
			PlayerPrefs.SetInt(SecondaryResourceLoader.GetString(118732), EmbeddedResourceLoader.GetInt(148404));
			PlayerPrefs.SetInt(SecondaryResourceLoader.GetString(11523), EmbeddedResourceLoader.GetInt(148408));
			PlayerPrefs.Save();
			// When HiveBinder login is enabled and no HiveBinder uid is known yet, the player is
			// asked to link an account: accepting goes to RegisterHiveCallbacks and cancelling
			// goes to ContinueAfterCancel.
			if (string.IsNullOrEmpty(HiveBinder.instance().hive_uid) && GameConfig.Instance().UseHiveLogin()) {
				DFOverlay.GetInstance().HideLoading();
				DFOverlay.GetInstance().ShowConfirmPopup(SecondaryResourceLoader.GetString(189129), new string[EmbeddedResourceLoader.GetInt(148412)], EmbeddedResourceLoader.GetInt(148416) != 0, new VoidCallback(RegisterHiveCallbacks), new VoidCallback(ContinueAfterCancel));
				return;
			}
			FinishLogin();
		}
	}

	/// <summary>
	/// Subscribes the four HiveBinder callbacks before starting sns_login; LoginEnumerator and
	/// TransferEnumerator remove them again.
	/// </summary>
	internal void RegisterHiveCallbacks() {
		HiveBinder.login_cb += new HiveBinder.HiveLoginCallBack(OnLoginReply);
		HiveBinder.login_select_cb += new HiveBinder.HiveLoginSelectCallBack(OnLoginSelect);
		HiveBinder.transfer_cb += new HiveBinder.HiveTransferCallBack(OnTransfer);
		HiveBinder.cancel_hive_window += new HiveBinder.HiveInitCallBack(OnHiveCancel);
		// sns_login starts after the callbacks are in place, so its reply can reach OnLoginReply,
		// OnLoginSelect, OnTransfer or OnHiveCancel.
		HiveBinder.sns_login(null);
		DFOverlay.GetInstance().ClosePopup();
		DFOverlay.GetInstance().ShowLoading();
	}

	/// <summary>
	/// Declining the link still completes login.
	/// </summary>
	internal void ContinueAfterCancel() {
		FinishLogin();
	}

	/// <summary>
	/// Reply to the summon request from OnPartyConfirm. On failure it shows a message whose
	/// dismissal runs OnSpinComplete, resets the summon flag and clears the pending key; on success
	/// it refreshes PlayerProgress and releases the character.
	/// </summary>
	internal void OnRecordResult(object error, int code, Dictionary<string, object> data) {
		if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.GetInt(148420)) {
			DFOverlay.GetInstance().HideLoading();
			DFOverlay.GetInstance().ShowMessage(DFNetwork.GetInstance().ResolveMessage(error, data), new string[EmbeddedResourceLoader.GetInt(148424)], new VoidCallback(OnSpinComplete));
			df_use_party_summon_ = EmbeddedResourceLoader.GetInt(148428) != 0;
			PlayerProgress.Instance().SetPendingKey(null);
		} else {
			PlayerProgress.Instance().Invalidate(SecondaryResourceLoader.GetString(107089));
			// The reply's steps are parsed into PlayerProgress after one cached entry is
			// invalidated.
			PlayerProgress.Instance().ParseSteps(data);
			// Uses current_friend_idx as it stands when the reply arrives.
			ReleaseCharacter(chrs[current_friend_idx]);
		}
	}

	/// <summary>
	/// Both retry handlers hide the message and then finish login.
	/// </summary>
	internal void OnRetryRecovered() {
		DFOverlay.GetInstance().HideMessage();
		FinishLogin();
	}

	internal void OnRetryFailed() {
		DFOverlay.GetInstance().HideMessage();
		FinishLogin();
	}

	/// <summary>
	/// These wrappers build a generator and return its enumerator for StartRoutine or
	/// StartCoroutine_Auto.
	/// </summary>
	IEnumerator ScrollRoutine() {
		return new ScrollGenerator(this).GetEnumerator();
	}

	IEnumerator PositionSpinRoutine(int rows) {
		return new PositionSpinGenerator(rows, this).GetEnumerator();
	}

	IEnumerator LoginRoutine(string vid, string uid) {
		return new LoginGenerator(vid, uid, this).GetEnumerator();
	}

	IEnumerator TransferRoutine(string usedVid, string currentVid) {
		return new TransferGenerator(usedVid, currentVid, this).GetEnumerator();
	}

	/// <summary>
	/// Removing with new delegate instances works because delegate equality compares target and
	/// method, so each call undoes one RegisterHiveCallbacks.
	/// </summary>
	void UnregisterHiveCallbacks() {
		HiveBinder.login_cb -= new HiveBinder.HiveLoginCallBack(OnLoginReply);
		HiveBinder.login_select_cb -= new HiveBinder.HiveLoginSelectCallBack(OnLoginSelect);
		HiveBinder.transfer_cb -= new HiveBinder.HiveTransferCallBack(OnTransfer);
		HiveBinder.cancel_hive_window -= new HiveBinder.HiveInitCallBack(OnHiveCancel);
	}

	/// <summary>
	/// Generator for ScrollRoutine; each GetEnumerator call returns a fresh state machine bound to
	/// owner.
	/// </summary>
	[Serializable]
	internal sealed class ScrollGenerator : Boo.Lang.GenericGenerator<Coroutine> {
		internal DFNewAssetMaster owner;

		public ScrollGenerator(DFNewAssetMaster owner) {
			this.owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator() {
			return new ScrollEnumerator(owner);
		}

		/// <summary>
		/// State machine for the local confirm: _state 2 resumes after the registration coroutine,
		/// and 1 means finished.
		/// </summary>
		[Serializable]
		internal sealed class ScrollEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator {
			internal string userkey;
			internal DFNewAssetMaster owner;

			public ScrollEnumerator(DFNewAssetMaster owner) {
				this.owner = owner;
			}

			/// <summary>
			/// The first pass disables chr_info, shows loading, applies any new server choice and
			/// yields the registration coroutine. The resume re-enables chr_info and ends.
			/// </summary>
			public override bool MoveNext() {
				switch (_state) {
					case 2: goto resume2;
					case 1: return false;
				}
				owner.chr_info.SetEnabled(false);
				DFOverlay.GetInstance().ShowLoading();
				// A changed server choice is saved and settings reloaded before the stored token
				// is read and registration starts.
				if (owner.btn_selected_party_name != null && owner.btn_selected_party_name != Language.ServerName) {
					PlayerPrefs.SetString(SecondaryResourceLoader.GetString(177329), owner.btn_selected_party_name);
					PlayerPrefs.Save();
					LocaleSettings.Instance().Reload();
					DFNetwork.GetInstance().LoadSettings();
				}
				// The stored token, or an empty string when none is stored, is passed to
				// RegisterDevice.
				userkey = PlayerPrefs.GetString(SecondaryResourceLoader.GetString(177272), string.Empty);
				// Yield stores state 2 and hands the RegisterDevice coroutine to Unity to wait on;
				// OnNetworkResult receives its reply.
				return Yield(2, DFNetwork.GetInstance().RegisterDevice(userkey, HiveBinder.is_test(), new ErrorCallback(owner.OnNetworkResult)));
			resume2:
				owner.chr_info.SetEnabled(true);
				// YieldDefault(1) moves to the finished state, so the next MoveNext returns false.
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Generator for PositionSpinRoutine, carrying the remaining spin count.
	/// </summary>
	[Serializable]
	internal sealed class PositionSpinGenerator : Boo.Lang.GenericGenerator<object> {
		internal int rows;
		internal DFNewAssetMaster owner;

		public PositionSpinGenerator(int rows, DFNewAssetMaster owner) {
			this.rows = rows;
			this.owner = owner;
		}

		public override IEnumerator<object> GetEnumerator() {
			return new PositionSpinEnumerator(rows, owner);
		}

		[Serializable]
		internal sealed class PositionSpinEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator {
			internal int rows;
			internal DFNewAssetMaster owner;

			public PositionSpinEnumerator(int rows, DFNewAssetMaster owner) {
				this.rows = rows;
				this.owner = owner;
			}

			/// <summary>
			/// Lowers the spin count, forces character mode and starts one forward turn, then
			/// yields every frame while owner.animating is set. chr_info is re-enabled once OnTick
			/// ends the turn; for example, rows 3 leaves party_row_cnt at 2.
			/// </summary>
			public override bool MoveNext() {
				switch (_state) {
					case 2: goto resume2;
					case 1: return false;
				}
				owner.party_row_cnt = rows - 1;
				// page_btn_enabled is forced to true so RotateForward turns the character ring and
				// not the status ring.
				owner.page_btn_enabled = true;
				owner.RotateForward();
			resume2:
				if (owner.animating) {
					// Yielding with state 2 makes the next call jump back to the animating check.
					return YieldDefault(2);
				}
				owner.chr_info.SetEnabled(true);
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Generator for LoginRoutine, storing the vid and uid given to OnLoginReply.
	/// </summary>
	[Serializable]
	internal sealed class LoginGenerator : Boo.Lang.GenericGenerator<Coroutine> {
		internal string vid;
		internal string uid;
		internal DFNewAssetMaster owner;

		public LoginGenerator(string vid, string uid, DFNewAssetMaster owner) {
			this.vid = vid;
			this.uid = uid;
			this.owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator() {
			return new LoginEnumerator(vid, uid, owner);
		}

		[Serializable]
		internal sealed class LoginEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator {
			internal string vid;
			internal string uid;
			internal DFNewAssetMaster owner;

			public LoginEnumerator(string vid, string uid, DFNewAssetMaster owner) {
				this.vid = vid;
				this.uid = uid;
				this.owner = owner;
			}

			/// <summary>
			/// Removes the HiveBinder callbacks, shows loading and yields the HiveLogin coroutine
			/// with the stored token and vid. OnNetworkResult handles the reply, and the resume
			/// simply ends.
			/// </summary>
			public override bool MoveNext() {
				switch (_state) {
					case 2: goto resume2;
					case 1: return false;
				}
				// The callbacks are removed first, so further HiveBinder events no longer reach
				// this object's handlers.
				owner.UnregisterHiveCallbacks();
				DFOverlay.GetInstance().ShowLoading();
				return Yield(2, DFNetwork.GetInstance().HiveLogin(PlayerPrefs.GetString(SecondaryResourceLoader.GetString(177272), string.Empty), vid, new ErrorCallback(owner.OnNetworkResult)));
			resume2:
				return YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Generator for TransferRoutine, carrying both account vids.
	/// </summary>
	[Serializable]
	internal sealed class TransferGenerator : Boo.Lang.GenericGenerator<Coroutine> {
		internal string usedVid;
		internal string currentVid;
		internal DFNewAssetMaster owner;

		public TransferGenerator(string usedVid, string currentVid, DFNewAssetMaster owner) {
			this.usedVid = usedVid;
			this.currentVid = currentVid;
			this.owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator() {
			return new TransferEnumerator(usedVid, currentVid, owner);
		}

		[Serializable]
		internal sealed class TransferEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator {
			internal Dictionary<string, object> usedData;
			internal Dictionary<string, object> currentData;
			internal string usedVid;
			internal string currentVid;
			internal DFNewAssetMaster owner;

			public TransferEnumerator(string usedVid, string currentVid, DFNewAssetMaster owner) {
				this.usedVid = usedVid;
				this.currentVid = currentVid;
				this.owner = owner;
			}

			/// <summary>
			/// Keeps the data only when there is no error and the code is 200; anything else stores
			/// null, so for example code 500 stores null.
			/// </summary>
			internal void StoreUsed(object error, int code, Dictionary<string, object> data) {
				usedData = (!RuntimeServices.ToBool(error) && code == 200) ? data : null;
			}

			/// <summary>
			/// The same rule applies to the current account.
			/// </summary>
			internal void StoreCurrent(object error, int code, Dictionary<string, object> data) {
				currentData = (!RuntimeServices.ToBool(error) && code == 200) ? data : null;
			}

			/// <summary>
			/// Keeps only transfer_cb subscribed, fetches the used and current accounts one after
			/// the other, then builds VidToUuidMap and shows the selection window.
			/// </summary>
			public override bool MoveNext() {
				switch (_state) {
					case 3: goto resume3;
					case 2: goto resume2;
					case 1: return false;
				}
				owner.UnregisterHiveCallbacks();
				// transfer_cb is added back alone, so the player's pick reaches OnTransfer.
				HiveBinder.transfer_cb += new HiveBinder.HiveTransferCallBack(owner.OnTransfer);
				// The requests run in sequence: the second starts only after the first coroutine
				// finishes, and each stores its result through its own callback.
				return Yield(2, DFNetwork.GetInstance().RequestTimedPairCoroutine(Language.ServerName, usedVid, DFNetwork.EXCEPTION_CB, new ErrorCallback(StoreUsed)));
			resume2:
				return Yield(3, DFNetwork.GetInstance().RequestTimedPairCoroutine(Language.ServerName, currentVid, DFNetwork.EXCEPTION_CB, new ErrorCallback(StoreCurrent)));
			// Both fetches are done at this point; a failed fetch leaves null data for
			// AccountSummary.
			resume3:
				DFOverlay.GetInstance().HideLoading();
				// The map is rebuilt on every transfer and keyed by vid, which OnTransfer uses
				// later.
				owner.VidToUuidMap = new Dictionary<string, Dictionary<string, object>>();
				// AccountSummary builds each entry from the vid, the current server and the
				// fetched data, which may be null.
				owner.VidToUuidMap[usedVid] = DFTitleScreen.AccountSummary(usedVid, Language.ServerName, usedData);
				owner.VidToUuidMap[currentVid] = DFTitleScreen.AccountSummary(currentVid, Language.ServerName, currentData);
				// HiveBinder receives both summaries, and its transfer callback then calls
				// OnTransfer with the chosen vid.
				HiveBinder.sns_login_select(owner.VidToUuidMap[usedVid], owner.VidToUuidMap[currentVid]);
				return YieldDefault(1);
			}
		}
	}
}
