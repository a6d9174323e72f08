/*
 * Drives one character figure on a board. It loads the figure's sprite animation library and plays
 * named clips, mirroring the sprite for flipped names and adding per-clip offsets read from a text
 * table. It moves the figure along a straight line, a multi-point path or toward a pursued target,
 * and runs timed visuals such as hops, fades, colour flashes, trajectory offsets, clip cycling and
 * rotating aura sprites. Starter methods set a state flag and switch forced update on; OnTick
 * advances each active flag every frame and switches forced update off once none is left. Combat
 * overrides pass hit data to the hit manager and refresh meters from the skill source given to
 * SetSkillSource. Nested generator classes wrap speech, path and wave sequences as coroutine
 * enumerators that poll the owner between yields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Boo.Lang.Runtime;
using Core;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public partial class DFBoardCharacter : DFTarget
{
	/// <summary>
	/// Static table shared by every instance and built once by the first OnInitialize. Keys are
	/// "&lt;character key&gt;_&lt;animation&gt;" names and values are per-clip sprite offsets.
	/// LookupSpriteOffset and PlayAnimation read it.
	/// </summary>
	[NonSerialized]
	private static Dictionary<string, Vector2> sCHARACTER_PIECE_LOCATIONS_BY_NAME;

	/// <summary>
	/// Reference speed for movement. MoveToPoint divides distance by it to get a duration,
	/// PlayDirectionalAnimation scales clip fps by speed over it, and UpdateMoveAndDust uses twice
	/// this value as its dust threshold.
	/// </summary>
	[NonSerialized]
	private static float sSPEED_MOVEMENT_WALKING = EmbeddedResourceLoader.ste( 13365 );
	/// <summary>
	/// Peak height of a normal hop; OnTick multiplies the unit hop curve by it.
	/// </summary>
	[NonSerialized]
	private static float sHOP_HEIGHT = EmbeddedResourceLoader.ste( 13369 );
	/// <summary>
	/// Length of one normal hop; OnTick divides time_bounce_ by it to get hop progress.
	/// </summary>
	[NonSerialized]
	private static float sHOP_TIME = EmbeddedResourceLoader.ste( 13373 );
	/// <summary>
	/// Peak height used instead of sHOP_HEIGHT while is_run_bounce_ is set.
	/// </summary>
	[NonSerialized]
	private static float sRUN_HOP_HEIGHT = EmbeddedResourceLoader.ste( 13377 );
	/// <summary>
	/// Hop length used instead of sHOP_TIME while is_run_bounce_ is set.
	/// </summary>
	[NonSerialized]
	private static float sRUN_HOP_TIME = EmbeddedResourceLoader.ste( 13381 );
	/// <summary>
	/// Time OnTick takes to ramp the body colour from 0 to full after StartFadeOut.
	/// </summary>
	[NonSerialized]
	private static float sFADE_TIME = EmbeddedResourceLoader.ste( 13389 );
	/// <summary>
	/// Base sprite position that every PlayAnimation starts from before adding the clip's table
	/// offset.
	/// </summary>
	[NonSerialized]
	private static Vector4 FLIPPED_VERTEX_OFFSET = new Vector4( EmbeddedResourceLoader.bxn( 13393 ), EmbeddedResourceLoader.bxn( 13397 ), EmbeddedResourceLoader.bxn( 13401 ), EmbeddedResourceLoader.bxn( 13405 ) );
	/// <summary>
	/// Damage number position at the reference size; SetScale multiplies it by scale /
	/// palette_cell_size.
	/// </summary>
	[NonSerialized]
	private static Vector4 DAMAGE_ICON_LOC = new Vector4( EmbeddedResourceLoader.bxn( 13409 ), EmbeddedResourceLoader.bxn( 13413 ), EmbeddedResourceLoader.bxn( 13417 ), EmbeddedResourceLoader.bxn( 13421 ) );
	/// <summary>
	/// Divisor used throughout to turn the body sprite's scale into a multiplier, so offsets stored
	/// at the reference size grow and shrink with the character.
	/// </summary>
	[NonSerialized]
	private static float palette_cell_size = EmbeddedResourceLoader.ste( 13425 );
	/// <summary>
	/// Base scale of character_animation_sprite_, multiplied in PlayAnimation by the body's scale.y
	/// / palette_cell_size.
	/// </summary>
	[NonSerialized]
	private static float TARGETING_ARROW_WEAPON_SIZE = EmbeddedResourceLoader.ste( 13429 );
	/// <summary>
	/// Vertical position factor for character_animation_sprite_, scaled the same way as
	/// TARGETING_ARROW_WEAPON_SIZE.
	/// </summary>
	[NonSerialized]
	private static float TARGETING_ARROW_VERTEX_OFFSET = EmbeddedResourceLoader.bxn( 13433 );

	/// <summary>
	/// Clip played by Reset, StartAttack, Apply, Play and SetVolume, and at the end of a text flash
	/// while aura flashing is on.
	/// </summary>
	private static readonly string sANIM_RESET = SecondaryResourceLoader.bxs( 4470 );
	/// <summary>
	/// Clip CheckAnimationClip plays when the library has a "&lt;key&gt;_stand_right" clip.
	/// </summary>
	private static readonly string sANIM_STAND_RIGHT = SecondaryResourceLoader.bxs( 8647 );
	/// <summary>
	/// Fallback clip CheckAnimationClip plays when no "&lt;key&gt;_stand_right" clip exists.
	/// </summary>
	private static readonly string sANIM_STAND_IDLE = SecondaryResourceLoader.bxs( 6453 );
	/// <summary>
	/// Marker in an animation name that mirrors the sprite. PlayAnimation uses it as a regex
	/// pattern to detect it and then strips it as literal text.
	/// </summary>
	private static readonly string sFLIP_SUFFIX = SecondaryResourceLoader.bxs( 8406 );
	/// <summary>
	/// Clip name DustCallback waits for. Completions of other named clips are ignored.
	/// </summary>
	private static readonly string sDUST_CLIP = SecondaryResourceLoader.bxs( 8848 );
	/// <summary>
	/// Name of the third PlayActionEffect variant, which gets its own height multiplier and a
	/// smaller size.
	/// </summary>
	private static readonly string sEMBASSY_EFFECT3 = SecondaryResourceLoader.bxs( 7982 );
	/// <summary>
	/// Child name looked up for status_effect_.
	/// </summary>
	private static readonly string sSTATUS_EFFECT_CHILD = SecondaryResourceLoader.bxs( 7824 );

	/// <summary>
	/// Used without a null check by StartAttack, Apply, Play, StartHitReaction and
	/// StartHitReactionAt, so SetHitManager must be called before any of them.
	/// </summary>
	private DFHitManager hit_manager_;
	/// <summary>
	/// Body sprite found in OnInitialize. Most methods use it unguarded, so OnInitialize must run
	/// before them.
	/// </summary>
	private JAnimatedSprite character_anim_;
	/// <summary>
	/// Secondary sprite that PlayAnimation rescales and repositions on every clip change.
	/// </summary>
	private JSprite character_animation_sprite_;
	/// <summary>
	/// Prefix of every body clip name ("&lt;key&gt;_&lt;animation&gt;"). Null means no sprite is
	/// loaded, and PlayAnimation and SetScale then stop early.
	/// </summary>
	private string last_character_key_;
	/// <summary>
	/// Despite its name, this is true while a line, path or pursuit movement is in progress and
	/// false once it ends.
	/// </summary>
	private bool stop_walking_;
	/// <summary>
	/// Screen-space end of the current segment; OnTick interpolates toward it, or steers at it in
	/// pursuit mode.
	/// </summary>
	private Vector2 target_loc_;
	/// <summary>
	/// Screen-space start of the current segment, used as the other end of OnTick's interpolation.
	/// </summary>
	private Vector2 target_start_loc_;
	/// <summary>
	/// Segment length in tick time. OnTick divides move_elapsed_ by it to get progress from 0 to 1.
	/// </summary>
	private float move_duration_;
	/// <summary>
	/// Time spent on the current segment. It carries the overshoot into the next path segment
	/// through AdvancePath.
	/// </summary>
	private float move_elapsed_;
	/// <summary>
	/// Pursuit mode set by PursueTarget. OnTick then steers toward target_loc_ at a varying speed
	/// instead of interpolating.
	/// </summary>
	private bool is_monster_timing_;
	/// <summary>
	/// Pursuit speed as requested; controlled_time_ recovers toward it after each contact.
	/// </summary>
	private float old_controlled_time_;
	/// <summary>
	/// Current pursuit speed. It is set negative on contact so the figure backs off, then climbs
	/// back each tick.
	/// </summary>
	private float controlled_time_;
	/// <summary>
	/// Target whose Play("HitOne", ...) is called on each pursuit contact.
	/// </summary>
	private DFTarget monster_target_;
	/// <summary>
	/// Passed unchanged to monster_target_.Play on contact; ClearPath and each new move null it.
	/// </summary>
	private int[] monster_info_array_;
	private Dictionary<string, int> palette_chart_;
	/// <summary>
	/// Called with no arguments each time pursuit contact happens.
	/// </summary>
	private Boo.Lang.ICallable function_delegate_after_charge_;
	/// <summary>
	/// Clip to play when the current move or path ends, instead of the idle clip. It is nulled once
	/// played.
	/// </summary>
	private string last_magic_word_sound_;
	/// <summary>
	/// Last name passed to PlayAnimation, flip marker included. SetScale replays it, and
	/// PlayDirectionalAnimation compares against it to avoid restarting the same walk clip.
	/// </summary>
	private string last_attack_animation_;
	private JAnimatedSprite astral_effect_;
	private JAnimatedSprite effect_astral_anim_;
	/// <summary>
	/// Pool of dust sprites supplied by SetDusts. UpdateMoveAndDust launches only those not
	/// currently playing.
	/// </summary>
	private DFCharacterDust[] dust_effects_;
	/// <summary>
	/// Added to the depth computed from screen y in the method that writes transform z.
	/// </summary>
	private float jump_height_;
	/// <summary>
	/// Set by SetClampPathSpeed. It stops MoveToPointWithSpeed from raising short moves to the
	/// walking minimum.
	/// </summary>
	private bool is_faster_movement_;
	/// <summary>
	/// Screen points of the active path: index 0 is the start position and each later entry is a
	/// destination. It is null when no path is active.
	/// </summary>
	private Vector2[] path_array_;
	/// <summary>
	/// Path speed: AdvancePath makes each segment's duration its length divided by this.
	/// </summary>
	private float path_array_time_;
	/// <summary>
	/// Index of the path point currently being walked toward.
	/// </summary>
	private int path_array_index_;
	/// <summary>
	/// Read by DustCallback to choose between replaying a finished dust clip and stopping it.
	/// UpdateMoveAndDust and the flag-clearing method set it false.
	/// </summary>
	private bool doing_dust_;
	/// <summary>
	/// Offset from the figure's position where the first launched dust appears. PlayAnimation
	/// replaces it for point_crit clips.
	/// </summary>
	private Vector2 dust_vertex_offset_ = new Vector2( EmbeddedResourceLoader.bxn( 13341 ), EmbeddedResourceLoader.bxn( 13345 ) );
	/// <summary>
	/// When true, UpdateMoveAndDust returns at once. PauseCharacter and ResumeCharacter set it.
	/// </summary>
	private bool ignore_target_loc_;
	/// <summary>
	/// Hop in progress; OnTick drives the vertical body offset while it is set.
	/// </summary>
	private bool is_bounce_;
	/// <summary>
	/// Selects the run hop constants and, while the figure is not moving, makes OnTick swap clips
	/// through the hop.
	/// </summary>
	private bool is_run_bounce_;
	/// <summary>
	/// Time into the current hop. On repeat it is rewound rather than zeroed, so overshoot carries
	/// over.
	/// </summary>
	private float time_bounce_;
	/// <summary>
	/// When set, a finished hop starts again unless bounce_stopped_ is also set.
	/// </summary>
	private bool bounce_repeat_;
	/// <summary>
	/// Set by SetHopStopped so a repeating hop ends at the end of its current cycle.
	/// </summary>
	private bool bounce_stopped_;
	private bool is_fade_timing_;
	private float fade_timer_;
	/// <summary>
	/// Child "damage_effect", used by the PlayHitEffect, ContinueHitEffect and StopHitEffect group.
	/// </summary>
	private JAnimatedSprite effect_anim_;
	/// <summary>
	/// Child "status_effect", used by PlayActionEffect and StopActionEffect.
	/// </summary>
	private JAnimatedSprite effect_2_anim_;
	private JAnimatedSprite status_effect_;
	/// <summary>
	/// Speech balloon child. Every balloon method checks it, so a figure without one silently shows
	/// no speech.
	/// </summary>
	private DFTextBaloon text_baloon_;
	/// <summary>
	/// Shaking flash: OnTick jitters the body offset and pulses its tint until text_flash_time_
	/// passes text_flash_timer_.
	/// </summary>
	private bool is_text_flashing_;
	private float text_flash_timer_;
	private float text_flash_time_;
	/// <summary>
	/// When a shaking flash ends with this set, OnTick holds the point_crit_left clip at 1 fps
	/// instead of going back to a standing clip.
	/// </summary>
	private bool is_stored_magic_sounds_;
	/// <summary>
	/// Set by SetSkipFinish. It suppresses the repeat effect OnTick would add after the held
	/// point_crit_left pose.
	/// </summary>
	private bool is_no_stored_magic_caption_;
	/// <summary>
	/// Colour pulse without the offset jitter, started by StartHitReaction and skipped while a
	/// shaking flash runs.
	/// </summary>
	private bool is_text_flashing_no_motion_;
	private float no_motion_flash_timer_;
	private float no_motion_flash_time_;
	private DFDamageNumber damage_number_;
	/// <summary>
	/// Trajectory object whose value drives the body's vertical offset each tick until it reports
	/// completion. Null means no timed effect.
	/// </summary>
	private TrajectoryCalculator drain_struct_;
	/// <summary>
	/// Delay before the trajectory starts advancing; OnTick counts it down first.
	/// </summary>
	private float drain_timer_ = EmbeddedResourceLoader.bxn( 13349 );
	/// <summary>
	/// Clip cycling started by StartCycling. OnTick rotates through four clips, each shown for
	/// crit_time_ / 15.
	/// </summary>
	private bool is_crit_timing_;
	private float crit_timer_;
	private float crit_time_ = EmbeddedResourceLoader.ste( 13353 );
	private bool is_hp_showing_;
	private DFPartyHPMeter party_hp_meter_;
	private bool is_exp_showing_;
	private DFPartyHPMeter exp_meter_;
	/// <summary>
	/// Opacity multiplier applied to every colour set on the body. SetOpacity rescales the current
	/// colour by the change, and ResetAllState puts it back to 1.
	/// </summary>
	private float draw_color_ = EmbeddedResourceLoader.bxn( 13357 );
	/// <summary>
	/// Marker object obtained from SpriteCache and parented to this transform. CreateMarker makes
	/// it at most once, DestroyMarker hands it back, and RefreshHpMeter activates it.
	/// </summary>
	private GameObject pack_;
	private DFRunningSkill running_skill_;
	/// <summary>
	/// Skill source set by SetSkillSource and indexed by current_party_index_. Meter, stat and
	/// readiness methods return early or give defaults while it is null.
	/// </summary>
	private TutorialTrack p_win_data_;
	/// <summary>
	/// Party slot used with p_win_data_. ResetAllState sets it to -1, so SetSkillSource must run
	/// before any lookup.
	/// </summary>
	private int current_party_index_ = EmbeddedResourceLoader.bxn( 13361 );
	/// <summary>
	/// One-shot flag from SetSkipReset. The next Play skips its shaking flash and clears the flag.
	/// </summary>
	private bool is_draw_health_bar_;
	/// <summary>
	/// Callback Apply invokes when the skill source reports ready for this slot.
	/// </summary>
	private Boo.Lang.ICallable ko_proc_before_gui_show_;
	/// <summary>
	/// Aura mode switched on by SetVolume. While set, OnTick rotates the aura sprites by
	/// flash_timer_.
	/// </summary>
	private bool is_regular_text_flashing_;
	private float flash_timer_;
	/// <summary>
	/// Value returned by IsVisible2. Show sets it, Hide clears it, and ResetAllState loads it from
	/// a resource.
	/// </summary>
	private bool is_scaling_major_;
	private JSprite targeting_arrow_;
	/// <summary>
	/// Six sprites named by appending the index to "aura". They are only looked up when an "aura1"
	/// child exists, otherwise the array stays null and every aura step is skipped.
	/// </summary>
	private JSprite[] aura_sprites_;
	/// <summary>
	/// Extra depth that GetDepth adds to transform z; ResetAllState zeroes it.
	/// </summary>
	private float extra_z_;

	/// <summary>
	/// Returns the table offset for a key scaled by p_respawn_piece_size_pixels /
	/// palette_cell_size. Example: a stored (4, 2) with a piece size of twice palette_cell_size
	/// gives (8, 4). It returns a zero vector when the key is missing or the table has not been
	/// built.
	/// </summary>
	public static Vector2 LookupSpriteOffset( string p_character_key, float p_respawn_piece_size_pixels )
	{
		// The table only exists after some instance has run OnInitialize, so earlier lookups log
		// an error and fall back to zero.
		if ((object) sCHARACTER_PIECE_LOCATIONS_BY_NAME == null) {
			Debug.LogError( "sCHARACTER_PIECE_LOCATIONS_BY_NAME NOT INITIALIZED ON LOOKUP" );
			return new Vector2( 0f, 0f );
		}

		return sCHARACTER_PIECE_LOCATIONS_BY_NAME.ContainsKey( p_character_key ) 
				? sCHARACTER_PIECE_LOCATIONS_BY_NAME[ p_character_key ] * p_respawn_piece_size_pixels / (float) palette_cell_size
				: new Vector2( 0f, 0f );
	}

	/// <summary>
	/// Builds the shared offset table on first use, then caches child sprites and hides the
	/// optional ones so nothing shows before it is asked for. Missing children stay null and are
	/// checked where they are used.
	/// </summary>
	public override void OnInitialize()
	{
		// Only the first instance parses the file; later instances reuse the static table.
		if (RuntimeServices.EqualityOperator( (object) sCHARACTER_PIECE_LOCATIONS_BY_NAME, null ))
		{
			sCHARACTER_PIECE_LOCATIONS_BY_NAME = new Dictionary<string, Vector2>();
			
			TextAsset text_file = (TextAsset) Resources.Load( "dragon_frontier_name_by_palette_index", typeof( TextAsset ) );
			string b9 = text_file.text;
			// Entries are separated by '|', and a single entry may hold several name=x,y matches.
			string[] character_screens = b9.Split( '|' );
			for ( int i = 0; i < character_screens.Length; i++ )
			{
				string s = character_screens[ i ];
				// Matches a word, '=', then two unsigned decimals joined by a comma. Example:
				// "hero_walk_left=1.5,.25" gives key hero_walk_left and (1.5, 0.25). A minus sign
				// is not accepted, so an entry with a negative value does not match and is
				// skipped.
				string pattern = @"(\w+)=([0-9]*[\.]?[0-9]+),([0-9]*[\.]?[0-9]+)";
				MatchCollection matches = Regex.Matches( s, pattern );
				
				for ( int j = 0; j < matches.Count; j++ ) 
				{
					string c = matches[ j ].Groups[ 1 ].Value;
					// Invariant culture makes '.' the decimal separator whatever the device locale
					// is.
					float x = float.Parse( matches[ j ].Groups[ 2 ].Value, System.Globalization.CultureInfo.InvariantCulture );
					float y = float.Parse( matches[ j ].Groups[ 3 ].Value, System.Globalization.CultureInfo.InvariantCulture );
					// Assignment by index means a later duplicate key overwrites the earlier value
					// instead of throwing.
					sCHARACTER_PIECE_LOCATIONS_BY_NAME[ c ] = new Vector2( x, y );
				}
			}
		}
		
		// The "as" casts leave these fields null if the child exists but has another type.
		character_anim_ = ( base.FindChild( "character_anim" ) as JAnimatedSprite );
		character_animation_sprite_ = ( base.FindChild( "anim" ) as JSprite );
		text_baloon_ = ((DFTextBaloon) base.FindChild( "text_baloon" ));
		if ( (Object) text_baloon_ != (Object) null )
		{
			( (JObject) text_baloon_ ).SetVisible( false );
			text_baloon_.SetPadding( EmbeddedResourceLoader.bxn( 11229 ), EmbeddedResourceLoader.bxn( 11233 ), EmbeddedResourceLoader.bxn( 11237 ), EmbeddedResourceLoader.bxn( 11241 ), EmbeddedResourceLoader.bxn( 11245 ) );
		}
		
		effect_astral_anim_ = base.FindChild( "embassy_effect" ) as JAnimatedSprite;
		if ( (bool) (Object) effect_astral_anim_ ) ( (JObject) effect_astral_anim_ ).SetVisible( false );
		
		astral_effect_ = base.FindChild( "effect_anim" ) as JAnimatedSprite;
		if ( (bool) (Object) astral_effect_ ) ( (JObject) astral_effect_ ).SetVisible( false );

		effect_anim_ = (JAnimatedSprite) base.FindChild( "damage_effect" );
		if ( (bool) (Object) effect_anim_ ) ( (JObject) effect_anim_ ).SetVisible( false );

		effect_2_anim_ = (JAnimatedSprite) base.FindChild( "status_effect" );
		if ( (bool) (Object) effect_2_anim_ ) ( (JObject) effect_2_anim_ ).SetVisible( false );

		status_effect_ = (JAnimatedSprite) base.FindChild( sSTATUS_EFFECT_CHILD );
		if ( (bool) (Object) status_effect_ ) ( (JObject) status_effect_ ).SetVisible( false );
 
		damage_number_ = (DFDamageNumber) base.FindChild( "damage_number" );
		if ( (bool) (Object) damage_number_ ) ( (JObject) damage_number_ ).SetVisible( false );

		party_hp_meter_ = (DFPartyHPMeter) base.FindChild( "party_hp_meter" );
		if ( (bool) (Object) party_hp_meter_ ) ( (JObject) party_hp_meter_ ).SetVisible( false );

		// The experience meter is the child named "enemy_hp_meter"; the Second meter methods drive
		// it.
		exp_meter_ = (DFPartyHPMeter) base.FindChild( "enemy_hp_meter" );

		running_skill_ = (DFRunningSkill) base.FindChild( "running_skill" );

		targeting_arrow_ = (JSprite) base.FindChild( "targeting_arrow" );

		// "aura1" serves as the presence test for the whole set of six.
		if ( (bool) (Object) base.FindChild( "aura1" ) )
		{
			aura_sprites_ = new JSprite[ 6 ];
			for ( int i4 = 0; i4 < aura_sprites_.Length; i4++ ) aura_sprites_[ i4 ] = (JSprite) base.FindChild( RuntimeServices.op_Addition( "aura", i4 ) );
		}

		// Forced update starts on; OnTick turns it off on the first tick where nothing is
		// animating.
		base.SetForcedUpdate( true );
	}

	/// <summary>
	/// Passes the board to the running skill, if there is one.
	/// </summary>
	public virtual void AttachBoardMaster( DFBoardMaster p_master )
	{
		if ( (bool) (Object) running_skill_ ) running_skill_.SetBoard( p_master );
	}

	/// <summary>
	/// Depth used for ordering: transform z plus the offset from SetDepthOffset.
	/// </summary>
	public override float GetDepth()
	{
		return this.cachedTransform.position.z + extra_z_;
	}

	public virtual void SetDepthOffset( float p_new_extra_z )
	{
		extra_z_ = p_new_extra_z;
	}

	/// <summary>
	/// Stores the dust pool used by UpdateMoveAndDust, LaunchDust and DustCallback; SetDusts
	/// forwards here.
	/// </summary>
	public virtual void __na8b1b4fe0930de4baff9b552( DFCharacterDust[] p_dust_effects )
	{
		dust_effects_ = p_dust_effects;
	}

	public virtual void SetHitManager( DFHitManager p_hit_manager )
	{
		hit_manager_ = p_hit_manager;
	}

	public virtual void SetHeightOffset( float p_jump_height )
	{
		jump_height_ = p_jump_height;
	}

	/// <summary>
	/// Applies a uniform body scale. With a sprite loaded it also rescales the damage number
	/// position and replays the last clip, because the table offsets PlayAnimation adds are
	/// proportional to scale.y.
	/// </summary>
	public override void SetScale( float p_new_scale )
	{
		character_anim_.SetScale( new Vector3( p_new_scale, p_new_scale, p_new_scale ) );
		
		// Before a sprite is loaded only the body scale changes.
		if ( last_character_key_ == null ) return;
		if ( (bool) (Object) damage_number_ ) ( (JObject) damage_number_ ).SetPosition( DAMAGE_ICON_LOC * p_new_scale / (float) palette_cell_size );

		// With no recorded clip, stand_down is played so the new offsets are applied.
		if ( !string.IsNullOrEmpty( last_attack_animation_ ) ) PlayAnimation( last_attack_animation_, false );
		else PlayAnimation( "stand_down", true );
	}

	/// <summary>
	/// Body x scale; it is negative while a flipped clip is showing.
	/// </summary>
	public virtual float GetScaleX2()
	{
		return character_anim_.GetScale().x;
	}

	public virtual JAnimatedSprite GetBodySprite()
	{
		return character_anim_;
	}

	/// <summary>
	/// Starts the damage number counting toward p_damage, if the child exists.
	/// </summary>
	public virtual void ShowDamage( int p_damage, string p_weapon_school )
	{
		if ( (bool) (Object) damage_number_ ) damage_number_.CountTo( p_damage, EmbeddedResourceLoader.ste( 11301 ), p_weapon_school );
	}

	/// <summary>
	/// Only replays the damage number when it is already active and visible.
	/// </summary>
	public virtual void PlayDamageAnimation()
	{
		if ( (bool) (Object) damage_number_ && ( (JObject) damage_number_ ).IsActiveAndVisible() ) damage_number_.Play( false, new Vector3( 0f, 0f, 0f ), false, null );
	}

	public virtual void ResetDamageNumber()
	{
		if ( (bool) (Object) damage_number_ ) damage_number_.Clear();
	}

	/// <summary>
	/// Same as the three-argument overload with a balloon height of 0.
	/// </summary>
	public virtual void ShowSpeechBalloon( string p_new_text, float p_duration )
	{
		ShowSpeechBalloon( p_new_text, p_duration, 0f );
	}

	/// <summary>
	/// Shows p_new_text for p_duration. A hidden balloon is made visible at alpha 0 so the added
	/// tween starts from nothing; an already visible one continues from its current alpha. The
	/// position uses the absolute x scale so a flipped figure does not push the balloon to the
	/// other side.
	/// </summary>
	public virtual void ShowSpeechBalloon( string p_new_text, float p_duration, float baloon_height )
	{
		if ( (bool) (Object) text_baloon_ )
		{
			text_baloon_.SetPadding( EmbeddedResourceLoader.bxn( 11329 ), EmbeddedResourceLoader.bxn( 11333 ), EmbeddedResourceLoader.bxn( 11337 ), EmbeddedResourceLoader.bxn( 11341 ), baloon_height );
			if ( !( (JObject) text_baloon_ ).IsActiveAndVisible() )
			{
				( (JObject) text_baloon_ ).SetAlpha(0f);
				( (JObject) text_baloon_ ).SetVisible( true );
			}

			( (JObject) text_baloon_ ).SetPosition( new Vector4( 0f, 6f, EmbeddedResourceLoader.bxn( 11361 ), EmbeddedResourceLoader.bxn( 11365 ) * Mathf.Abs( character_anim_.GetScale().x ) / (float) palette_cell_size ) );
			( (JObject) text_baloon_ ).ClearEffects();

			// The text goes in with an empty string array as its second argument.
			text_baloon_.__na5b4ea356459799e7a686f0e( p_new_text, new string[0], p_duration );

			( (JObject) text_baloon_ ).AddEffect( new ScaleTween( ( (JObject) text_baloon_ ).GetAlpha(), EmbeddedResourceLoader.bxn( 11373 ), 90f ) );
		}
	}
	
	/// <summary>
	/// Returns a fresh enumerator; the caller has to run it, for example as a coroutine. Nothing
	/// happens until it is stepped.
	/// </summary>
	public virtual IEnumerator ShowSpeechSequence( string p_first_text, float p_max_duration_per_text_panel )
	{
		SpeechGenerator speech = new SpeechGenerator( p_first_text, p_max_duration_per_text_panel, this );
		return speech.GetEnumerator();
	}

	/// <summary>
	/// Enumerator that shows all lines in one balloon and dismisses it after p_max_duration_panel
	/// times the line count.
	/// </summary>
	public virtual IEnumerator SpeakLines( string[] p_new_text, float p_max_duration_panel )
	{
		LinesGenerator lines = new LinesGenerator( p_new_text, p_max_duration_panel, this );
		return lines.GetEnumerator();
	}

	/// <summary>
	/// Enumerator that shows the lines with per-line callbacks and polls every p_min_duration_panel
	/// until the last line reports or the maximum total time passes.
	/// </summary>
	public virtual IEnumerator SpeakLinesTimed( string[] p_new_text, float p_max_duration_panel, float p_min_duration_panel )
	{
		TimedLinesGenerator timed_lines = new TimedLinesGenerator( p_new_text, p_max_duration_panel, p_min_duration_panel, this );
		return timed_lines.GetEnumerator();
	}

	/// <summary>
	/// Same balloon setup as ShowSpeechBalloon, but starts a multi-line sequence.
	/// p_transition_functions_array may be null, which LinesEnumerator passes.
	/// </summary>
	public virtual void ShowSpeechWithCallbacks( string[] p_new_text, float p_next_caption_delay, Boo.Lang.ICallable[] p_transition_functions_array )
	{
		if ( (bool) (Object) text_baloon_ )
		{
			text_baloon_.SetPadding( EmbeddedResourceLoader.bxn( 11381 ), EmbeddedResourceLoader.bxn( 11385 ), EmbeddedResourceLoader.bxn( 11389 ), EmbeddedResourceLoader.bxn( 11393 ), EmbeddedResourceLoader.bxn( 11397 ) );
			if ( !( (JObject) text_baloon_ ).IsActiveAndVisible() )
			{
				( (JObject) text_baloon_ ).SetAlpha( 0f );
				( (JObject) text_baloon_ ).SetVisible( true );
			}

			( (JObject) text_baloon_ ).SetPosition( new Vector4( 0f, 6f, EmbeddedResourceLoader.bxn( 11417 ), EmbeddedResourceLoader.bxn( 11421 ) * Mathf.Abs( character_anim_.GetScale().x ) / (float) palette_cell_size ) );
			( (JObject) text_baloon_ ).ClearEffects();
			
			text_baloon_.StartLines( p_new_text, p_next_caption_delay, p_transition_functions_array );

			( (JObject) text_baloon_ ).AddEffect( new ScaleTween( ( (JObject) text_baloon_ ).GetAlpha(), EmbeddedResourceLoader.bxn( 11425 ), 90f ) );
		}
	}
	
	/// <summary>
	/// Adds a timed effect to the balloon whose callback, OnBalloonFinished, clears its text.
	/// </summary>
	public virtual void ShowBalloonWithCallback( float p_duration, float p_max_display_time )
	{
		if ( (bool) (Object) text_baloon_ )
		{
			( (JObject) text_baloon_ ).AddEffectWithDurationAndCallback( new ScaleTween( 0f, EmbeddedResourceLoader.bxn( 11437 ), p_duration ), p_max_display_time, false, new CompilerGenerated.VoidCallback( this.OnBalloonFinished ) );
		}
	}

	/// <summary>
	/// Hands control of the balloon's remaining time to its own ComputeDuration rather than hiding
	/// it at once.
	/// </summary>
	public virtual void DismissSpeechBalloon()
	{
		if ( (bool) (Object) text_baloon_ ) text_baloon_.ComputeDuration();
	}

	/// <summary>
	/// Hides the balloon at once and clears its text.
	/// </summary>
	public virtual void HideSpeechBalloon()
	{
		if ( (bool) (Object) text_baloon_ )
		{
			( (JObject) text_baloon_ ).SetVisible( false );
            text_baloon_.ClearText();
		}
	}

	/// <summary>
	/// Restarts the balloon's effect as a repeating tween, but only if the balloon is already on
	/// screen.
	/// </summary>
	public virtual void ShowBalloonIfVisible()
	{
		if ( (bool) (Object) text_baloon_ )
		{
			if ( ( (JObject) text_baloon_ ).IsActiveAndVisible() )
			{
				( (JObject) text_baloon_ ).ClearEffects();
				( (JObject) text_baloon_ ).AddEffectWithRepeat( new ScaleTween( ( (JObject) text_baloon_ ).GetAlpha(), EmbeddedResourceLoader.bxn( 11449 ), 90f ), 15f, true );
			}
		}
	}

	/// <summary>
	/// Chooses position multipliers by effect name. "EmbassyEffect1" gets zero height,
	/// "EmbassyEffect2" zero height and rot 90, the third named variant its own height and size
	/// 0.2, and any other name 1, 1 and 0.5. Both multipliers are then scaled by the body scale
	/// over palette_cell_size. Example: with default multipliers the position becomes scale.x /
	/// palette_cell_size by scale.y / palette_cell_size. The value rot is passed to SetAlpha.
	/// </summary>
	public virtual void PlayActionEffect( string p_effect )
	{
		if ( (Object) effect_2_anim_ == (Object) null ) return;

		float x_mult = 1f;
		float y_mult = 1f;
		float rot = 0f;
		float size = 0.5f;
		
		if ( p_effect == "EmbassyEffect1" ) y_mult = 0f;
		else if ( p_effect == "EmbassyEffect2" )
		{
			y_mult = 0f;
			rot = 90f;
		}
		else if ( p_effect == sEMBASSY_EFFECT3 )
		{
			y_mult = EmbeddedResourceLoader.bxn( 11493 );
			size = 0.2f;
		}

		x_mult *= character_anim_.GetScale().x / (float) palette_cell_size;
		y_mult *= character_anim_.GetScale().y / (float) palette_cell_size; 

		( (JObject) effect_2_anim_ ).SetPosition( new Vector4( 0f, 12f, x_mult, y_mult ) );
		effect_2_anim_.SetScale( new Vector3( EmbeddedResourceLoader.bxn( 11509 ), EmbeddedResourceLoader.bxn( 11513 ), EmbeddedResourceLoader.bxn( 11517 ) ) * size );
		effect_2_anim_.PlayClip( p_effect, SpriteCache.pub().__n2f0fd1e89b8de1d57292742e(), false );
		( (JObject) effect_2_anim_ ).SetAlpha( rot );
		( (JObject) effect_2_anim_ ).SetVisible( true );
	}

	/// <summary>
	/// Hides the action effect if the child exists.
	/// </summary>
	public virtual void StopActionEffect()
	{
		if ( (Object) effect_2_anim_ == (Object) null ) return;
		( (JObject) effect_2_anim_ ).SetVisible( false );
	}

	public virtual void ShowAuxEffect()
	{
		if ( (Object) status_effect_ == (Object) null ) return;
	}

	public virtual void HideAuxEffect()
	{
		if ( (Object) status_effect_ == (Object) null ) return;
	}

	/// <summary>
	/// Plays the "LDR_"-prefixed clip (for "fire", "LDR_fire") with a swing sound. Scale 8 and
	/// position (0, 32, 0, 32) are both multiplied by body scale.y / palette_cell_size so the
	/// effect tracks the figure's size.
	/// </summary>
	public virtual void PlayHitEffect( string p_effect )
	{
		if ( (bool) (Object) effect_anim_ )
		{
			DFAudioPlayer.GetInstance().PlaySfx( "eff_swing" );
			( (JObject) effect_anim_ ).ClearEffects();
			( (JObject) effect_anim_ ).SetAlpha( 0f );
			( (JObject) effect_anim_ ).SetVisible( true );
			effect_anim_.PlayClip( RuntimeServices.op_Addition( "LDR_", p_effect ) );
			effect_anim_.SetScale( new Vector3( 8f, 8f, 8f ) * character_anim_.GetScale().y / (float) palette_cell_size );
			( (JObject) effect_anim_ ).SetPosition( new Vector4( 0f, 32f, 0f, 32f ) * character_anim_.GetScale().y / (float) palette_cell_size );
			( (JObject) effect_anim_ ).AddEffect( new ScaleTween( 0f, 0f, 0.7f ) );
		}
	}

	/// <summary>
	/// Replaces the effect's tweens with one from its current alpha to 0 over 0.35, but only while
	/// it is still visible.
	/// </summary>
	public virtual void ContinueHitEffect()
	{
		if ( (bool) (Object) effect_anim_ )
		{
			if ( ( (JObject) effect_anim_ ).IsActiveAndVisible() )
			{
				( (JObject) effect_anim_ ).ClearEffects();
				( (JObject) effect_anim_ ).AddEffect( new ScaleTween( ( (JObject) effect_anim_ ).GetAlpha(), 0f, 0.35f ) );
			}
		}
	}

	/// <summary>
	/// Removes the hit effect's tweens and hides it.
	/// </summary>
	public virtual void StopHitEffect()
	{
		if ( (bool) (Object) effect_anim_ )
		{
			( (JObject) effect_anim_ ).ClearEffects();
			( (JObject) effect_anim_ ).SetVisible( false );
		}
	}

	/// <summary>
	/// Plays the AttackWand body clip and restarts the "effect_anim" clip from a cleared, hidden
	/// state. astral_effect_ is used without a null check. OnShadowClipFinished, registered by
	/// LoadCharacterSprite with astral handling, hides it when that clip ends.
	/// </summary>
	public virtual void PlayShadowAnimation()
	{ 
		PlayAnimation( "AttackWand", false );
		( (JObject) astral_effect_ ).SetVisible( false );
		( (JObject) astral_effect_ ).SetAlpha( 0.0f );
		( (JObject) astral_effect_ ).ClearEffects();
		astral_effect_.Stop();
		astral_effect_.PlayClip( "effect_anim", false );
	}

	/// <summary>
	/// Spawns dust behind a fast move. The speed t is the path speed, the pursuit speed or segment
	/// length over move_duration_. Nothing is spawned below twice the walking speed. The dust count
	/// is ceil(t × 0.67 / 0.75): t = 10 gives ceil(8.93) = 9. Only idle pool entries are used, so
	/// fewer launch when the pool is busy.
	/// </summary>
	public virtual void UpdateMoveAndDust()
	{
		DFBoardCharacter tbt = this;
		float t = 0.0f;
		
		if (ignore_target_loc_) return;
		// Dust is only considered while a movement is in progress.
		if (!stop_walking_) return;

		if ( path_array_ != null ) t = path_array_time_;
		else if ( is_monster_timing_ ) t = old_controlled_time_;
		else
		{
			float magnitude = ( target_loc_ - target_start_loc_ ).magnitude;
			t = magnitude / move_duration_;
		}
 
		// Dividing by 0.5 doubles the walking speed to make the threshold.
		if (t < (sSPEED_MOVEMENT_WALKING / 0.5f)) return;
		
		float alpha = (float) 0.67;
		float alpha_step = (float) 0.75;

		if ( dust_effects_ != null && !doing_dust_ ) 
		{ 
			// Launch delay grows with the square root of relative speed. Example: t at four times
			// walking speed gives sqrt(4) × 2 = 4.
			float delay = Mathf.Sqrt(t / sSPEED_MOVEMENT_WALKING) * 2.0f;
			int total_dust = (int) Mathf.Ceil(t * alpha / alpha_step);
			int j = 0;
			int k = 0;

			// First pass counts idle pool entries into k, stopping once k reaches total_dust. k is
			// the number actually launched.
			for ( int i = 0; i < dust_effects_.Length; i++ ) 
			{
				if ( dust_effects_[ i ].IsPlaying() ) continue; // if its not available.

				k++;
				if ( k == total_dust ) break;
			}
			
			for ( int i = 0; i < dust_effects_.Length; i++ ) 
			{
				if ( dust_effects_[ i ].IsPlaying() ) continue; // if its not available.
				// Second pass launches k idle entries in pool order.
				if (j == k ) break;

				tbt.LaunchDust( i, delay );

				if ( j == 0 )
				{
					// The first dust is reset and anchored at the figure's position plus
					// dust_vertex_offset_.
					dust_effects_[i].__nace2f803026668b66bf08686();
					( (JObject) dust_effects_[ i ] ).SetPosition( ( (JObject) this ).GetPosition() + new Vector4( 0f, 0f, dust_vertex_offset_.x, dust_vertex_offset_.y ) ); 
				}
				else dust_effects_[ i ].__nace2f803026668b66bf08686( (float) j * alpha / k );

				( (JObject) dust_effects_[ i ] ).SetVisible( true );
				j++;
			}
		}

		// Cleared after launching, so DustCallback sees false when these clips finish.
		doing_dust_ = false;
	}

	/// <summary>
	/// Clears doing_dust_. ResetAllState calls it, and PlayAnimation calls it for any clip that is
	/// not a moving point_crit.
	/// </summary>
	public virtual void __n6456cfef01e1298d66c83f01()
	{
		doing_dust_ = false;
	}

	/// <summary>
	/// Sets ignore_target_loc_ false, which lets UpdateMoveAndDust run.
	/// </summary>
	public virtual void PauseCharacter()
	{
		ignore_target_loc_ = false;
	}

	/// <summary>
	/// Sets ignore_target_loc_ true, which makes UpdateMoveAndDust return immediately.
	/// </summary>
	public virtual void ResumeCharacter()
	{
		ignore_target_loc_ = true;
	}

	public override void OnVisibilityChanged( bool p_refresh )
	{
		// A visibility change without refresh deactivates the marker.
		if ( !p_refresh ) if ( (Object) pack_ != (Object) null ) pack_.SetActive( false );
	}

	/// <summary>
	/// Creates the marker only if none exists, at local (0, 32, -10) and inactive until
	/// RefreshHpMeter turns it on.
	/// </summary>
	public virtual void CreateMarker()
	{
		if ( (Object) pack_ == null )
		{
			pack_ = SpriteCache.pub().__n7bbf3d30ce40a6175e078d7e( cachedTransform );
			pack_.transform.localPosition = new Vector3( 0f, 32f, -10f );
			pack_.SetActive( false );
		}
	}

	public virtual void DestroyMarker()
	{
		if ( (Object) pack_ != (Object) null )
		{
			// Hands the marker back to SpriteCache and drops the reference so CreateMarker can
			// make a new one.
			SpriteCache.pub().__n843c31b0edd6b40adaecd13c( pack_, cachedTransform );
			pack_ = null;
		}

		// Destroying the marker also resets the running skill.
		if ( (bool) (Object) running_skill_ ) running_skill_.Reset();		
	}

	/// <summary>
	/// Activates the running skill for the given source and party slot, if the figure has one.
	/// </summary>
	public virtual void SetRunningSkillSource( TutorialTrack p_master, int p_party_index ) 
	{
		if ( (bool) (Object) running_skill_ ) running_skill_.Activate( p_master, p_party_index );		
	}

	public virtual void NotifyRunningSkill()
	{
		if ( (bool) (Object) running_skill_ ) running_skill_.__nbabbe814463230d8abf59ea5( this );
	}

	public virtual void StopRunningSkill()
	{
		if ( (bool) (Object) running_skill_ ) running_skill_.RunUpdate();
	}

	public virtual void __n6f7ede00fead96f7cefe77e6()
	{
		if ( (bool) (Object) running_skill_ ) running_skill_.RunLate();
	}

	/// <summary>
	/// Cooldown of the running skill, or 0 when there is none.
	/// </summary>
	public virtual float GetRunningSkillValueA()
	{
		return !(bool) (Object) running_skill_ ? 0f : running_skill_.GetCooldown();
	}

	public virtual float GetRunningSkillValueB()
	{
		// Range of the running skill, or a resource fallback when there is none.
		return !(bool) (Object) running_skill_ ? EmbeddedResourceLoader.bxn( 11717 ) : running_skill_.GetRange();
	}

	/// <summary>
	/// Label of the running skill, or null when there is none.
	/// </summary>
	public virtual string GetRunningSkillName()
	{
		return !(bool) (Object) running_skill_ ? null : running_skill_.GetLabel();
	}

	/// <summary>
	/// The argument order shifts here: p_move_speed becomes the generator's Duration, which
	/// FollowPath uses as path speed, and p_wait becomes Speed, the pause after arrival. p_moves
	/// supplies the arrival clip.
	/// </summary>
	public virtual IEnumerator MoveAlongPath( Vector2[] p_move_points, string[] p_moves, float p_move_speed, float p_wait )
	{
		PathGenerator path = new PathGenerator( p_move_points, p_moves, p_move_speed, p_wait, this );
		return path.GetEnumerator();
	}

	/// <summary>
	/// Needs both a marker and a visible figure. It activates the marker and, with a meter and a
	/// skill source, sets the meter's max and animates it to the current value before playing the
	/// poof sound.
	/// </summary>
	public virtual void RefreshHpMeter( )
	{
		if ( (Object) pack_ == null ) return;
		if ( !( (JObject) this ).IsActiveAndVisible() ) return;
		
		pack_.SetActive( true );

		pack_.SetActive( true );
		if ( (bool) (Object) party_hp_meter_ && ( p_win_data_ != null ) )
		{
			( (JMeter) party_hp_meter_ ).__n843c31b0edd6b40adaecd13c( (float) p_win_data_.__ne422890f83df8359158dde7b( current_party_index_ ) );
			( (JMeter) party_hp_meter_ ).AnimateTo( (float) p_win_data_.__n77adfc95029e73b173f60e55( current_party_index_ ), EmbeddedResourceLoader.bxn( 11729 ) );
		}
		
		DFAudioPlayer.GetInstance().PlaySfx( "eff_poof", 0.6f );
	}

	public virtual void LoadCharacterSprite( string p_key )
	{
		LoadCharacterSprite( p_key, false, false );
	}

	/// <summary>
	/// Loads a body library and shows its standing pose. ResetAllState runs first, which nulls
	/// last_character_key_ before it is set again. With p_handle_astral, dust_effects_ must already
	/// be set, because every pool entry is given the cast clip without a null check.
	/// </summary>
	public virtual void LoadCharacterSprite( string p_key, bool p_handle_astral, bool p_use_custom_atlas )
	{
		ResetAllState();

		PlayerProfile ev1 = ( DataManager.fej().__nab897fbdedfa502b2d839b6a( p_key ) );
		// A matching profile supplies the clip prefix; otherwise the raw key is used.
		if (!RuntimeServices.EqualityOperator( ev1, null)) last_character_key_ = ev1.__n79c2a5503350b435a0038d95();
	    else last_character_key_ = p_key;

		tk2dSpriteAnimation animation_ = null;
		if (p_use_custom_atlas) animation_ = SpriteCache.pub().__n36a9e7f1c95b82ffb99743e0( p_key );
		else animation_ = SpriteCache.pub().__n4d7b3ef7300acf70c892d832( p_key );

		// With no library found, the error is logged and the body is left untouched, though
		// last_character_key_ keeps the new value.
		if ((Object) animation_ == (Object) null) Debug.LogError( "SpriteAnimation was not found." );
		else
		{
			// Libraries with these two names use "wand" as their clip prefix.
			if ( animation_.name == "shield_brave" || animation_.name == "wonder_tome" )
			{
				last_character_key_ = "wand";
			}

			// Plays "<prefix>_stand_down" from the chosen library, with a white tint and zero
			// offset.
			character_anim_.PlayClip( RuntimeServices.op_Addition( last_character_key_, "_stand_down" ), animation_, false );
			character_anim_.SetColor( new Color( 1f, 1f, 1f ) );
			( (JObject) character_anim_ ).SetOffset( new Vector2( 0f, 0f ) );

			if ( p_handle_astral )
			{
				tk2dSpriteAnimation effect_base_ = SpriteCache.pub().__n2f0fd1e89b8de1d57292742e();
				if ( (bool) (Object) effect_base_ )
				{
					if ( (bool) (Object) effect_astral_anim_ )
					{
						effect_astral_anim_.PlayClip( "effect_wand_cast_RIGHT", effect_base_, false );
						for ( int i = 0; i < dust_effects_.Length; i++ ) ( (JAnimatedSprite) dust_effects_[ i ] ).PlayClip( "effect_wand_cast_RIGHT", effect_base_, false );
						// Completion handlers hide each effect when its own named clip finishes.
						effect_astral_anim_.SetAnimationCompletedHandler( new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>( this.OnFrontClipFinished ) );
					}
					if ( (bool) (Object) astral_effect_ )
					{
						astral_effect_.PlayClip( "effect_wand_cast_RIGHT", effect_base_, false );
						astral_effect_.SetAnimationCompletedHandler( new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>( this.OnShadowClipFinished ) );
					}
				}
			}
			
			// "right" is not "down", so this plays "attack_right" through PlayAnimation.
			SetIdleAnimation( "right" );

			// "girl" gets scale 43 and every other key 72. SetScale then replays the last clip so
			// offsets match the new size.
			if ( p_key == "girl" ) SetScale( 43.0f );
			else SetScale( 72f);
		}
	}

	/// <summary>
	/// Boxes the pool index so the completion callback knows which dust slot finished.
	/// </summary>
	private void LaunchDust( int p_index, float p_delay )
	{
		DustIndexBox index_box = new DustIndexBox();
		index_box.Index = p_index;
		dust_effects_[ index_box.Index ].Launch( p_delay, new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>( new DustCallback( index_box, this ).OnDustClipFinished ) );
	}

	public override void OnDispose()
	{
		ResetAllState();
	}

	/// <summary>
	/// Puts the figure back to a neutral state: all timed flags off, opacity 1, no skill source,
	/// slot -1, zero depth, no offset or rotation, and effects, meters, auras and arrow hidden.
	/// ClearPath stops movement and pursuit, and the balloon and damage number are cleared. Forced
	/// update is left as is; OnTick turns it off.
	/// </summary>
	public virtual void ResetAllState()
	{
		last_character_key_ = null;
		is_text_flashing_ = false;
		is_text_flashing_no_motion_ = false;
		is_bounce_ = false;
		is_fade_timing_ = false;
		drain_struct_ = null;
		is_crit_timing_ = false;
		is_hp_showing_ = false;
		is_exp_showing_ = false;
		is_no_stored_magic_caption_ = false;
		draw_color_ = 1f;
		p_win_data_ = null;
		current_party_index_ = (-1);
		is_scaling_major_ = EmbeddedResourceLoader.bxn( 11837 ) != 0;
		ko_proc_before_gui_show_ = null;
		extra_z_ = 0f;
		is_draw_health_bar_ = false;
		is_regular_text_flashing_ = false;

		( (JObject) character_anim_ ).SetOffset( new Vector2( 0f, 0f ) );
		character_anim_.cachedTransform.localRotation = Quaternion.identity;
		
		if ( (bool) (Object) effect_anim_ )
		{
			( (JObject) effect_anim_ ).ClearEffects();
			( (JObject) effect_anim_ ).SetVisible( false );
		}

		if ( (bool) (Object) effect_2_anim_ )
		{
			( (JObject) effect_2_anim_ ).ClearEffects();
			( (JObject) effect_2_anim_ ).SetVisible( false );
		}

		if ( (bool) (Object) status_effect_ )
		{
			( (JObject) status_effect_ ).ClearEffects();
			( (JObject) status_effect_ ).SetVisible( false );
		}

		if ( (bool) (Object) party_hp_meter_ ) ( (JObject) party_hp_meter_ ).SetVisible( false );

		if ( aura_sprites_ != null )
		{
			for ( int i = 0; i < aura_sprites_.Length; i++ )
			{
				( (JObject) aura_sprites_[ i ] ).ClearEffects();
				( (JObject) aura_sprites_[ i ] ).SetVisible( false );
			}
		}

		if ( (bool) (Object) exp_meter_ ) ( (JObject) exp_meter_ ).SetVisible( false );
		if ( (bool) (Object) targeting_arrow_ ) ( (JObject) targeting_arrow_ ).SetVisible( false );

		ClearPath();
		__n6456cfef01e1298d66c83f01();

		HideSpeechBalloon();
		ResetDamageNumber();
	}

	/// <summary>
	/// Plays "&lt;key&gt;_&lt;name&gt;" on the body. It handles the flip marker, adds the table
	/// offset, may spawn dust for point_crit clips while moving, and repositions the secondary
	/// sprite. "StandDown" goes to CheckAnimationClip instead.
	/// </summary>
	public virtual void PlayAnimation( string p_animation_name, bool p_loop)
	{
		if ( p_animation_name == "StandDown" )
		{
			CheckAnimationClip();
			return;
		}

		// Any clip outside the four that crit cycling and run hops play stops crit cycling. This
		// lets the cycle call PlayAnimation without cancelling itself.
		if ( p_animation_name != "stand_down" && p_animation_name != "attack_stick" && p_animation_name != "attack_sword" && p_animation_name != "attack_spear" && p_animation_name != "attack_angledshot" ) is_crit_timing_ = false;

		// Nothing else happens before a sprite is loaded, although crit cycling may already have
		// been stopped.
		if ( last_character_key_ == null ) return;
		p_loop = false;
		// The name is recorded before the flip marker is stripped, so SetScale replays the flipped
		// version.
		last_attack_animation_ = p_animation_name;
		
		MatchCollection mc = Regex.Matches( p_animation_name, sFLIP_SUFFIX );
		
		Vector3 scale = character_anim_.GetScale();
		bool flipX = false;
		// A flipped name forces x scale negative and others force it positive. Example: (72, 72,
		// 72) with the marker becomes (-72, 72, 72).
		if ( mc.Count > 0 )
		{
			if ( scale.x > 0 ) scale.x = -scale.x;
			p_animation_name = p_animation_name.Replace( sFLIP_SUFFIX, "" );
			flipX = true;
		}
		else if ( scale.x < 0 ) scale.x = -scale.x;
		
		character_anim_.SetScale( scale );
		// point_crit clips played during a move set the dust offset from the text matched at the
		// end of the name, then spawn dust.
		if ( p_animation_name.IndexOf( "point_crit" ) >= 0 && stop_walking_ )
		{
			mc = Regex.Matches( p_animation_name, @"_([a-z]+)$" );

			string crit_dir = "down";
			// With no trailing lowercase word, an error is logged and crit_dir stays "down".
			if ( mc.Count == 0 ) Debug.LogError( RuntimeServices.op_Addition( "Invalid rotation at the end of the string ", p_animation_name ) );
			else crit_dir = mc[ 0 ].Value;

			Vector2 loc = new Vector2( 0f, 0f );
			// Only "left", "down" and "right" give non-zero offsets; any other value gives zero.
			if ( crit_dir == "left" ) loc += new Vector2( 2f, 5f );
			else if ( crit_dir == "down" ) loc += new Vector2( 0f, 6f );
			else if ( crit_dir == "right" ) loc += new Vector2( 4f, 3f );
			else loc += new Vector2( 0f, 0f );

			dust_vertex_offset_ = loc;
			UpdateMoveAndDust();
		}
		else __n6456cfef01e1298d66c83f01();

		// Every clip starts from the shared base offset, so offsets never accumulate across calls.
		Vector4 offset = FLIPPED_VERTEX_OFFSET;

		if ( !RuntimeServices.EqualityOperator( sCHARACTER_PIECE_LOCATIONS_BY_NAME, null ) )
		{
			string key = p_animation_name;
			// The key uses the name without the flip marker, so flipped and unflipped clips share
			// one table entry.
			if ( sCHARACTER_PIECE_LOCATIONS_BY_NAME.ContainsKey( RuntimeServices.op_Addition( RuntimeServices.op_Addition( last_character_key_, "_" ), key ) ) )
			{
				float scale_mult = scale.y / (float) palette_cell_size;
				// Flipped clips subtract the x offset to mirror it. Example: entry (3, 5) with
				// multiplier 2, flipped, gives z − 6 and w + 10.
				if ( flipX ) offset.z -= sCHARACTER_PIECE_LOCATIONS_BY_NAME[ RuntimeServices.op_Addition( RuntimeServices.op_Addition( last_character_key_, "_" ), key ) ].x * scale_mult;
				else offset.z += sCHARACTER_PIECE_LOCATIONS_BY_NAME[ RuntimeServices.op_Addition( RuntimeServices.op_Addition( last_character_key_, "_" ), key ) ].x * scale_mult;
				
				offset.w += sCHARACTER_PIECE_LOCATIONS_BY_NAME[ RuntimeServices.op_Addition( RuntimeServices.op_Addition( last_character_key_, "_" ), key ) ].y * scale_mult;
			}
		}
		
		( (JObject) character_anim_ ).ClearEffects();
		( (JObject) character_anim_ ).SetPosition( offset );
		character_anim_.PlayClip( RuntimeServices.op_Addition( RuntimeServices.op_Addition( last_character_key_, "_" ), p_animation_name ), p_loop );
		
		( (JObject) character_animation_sprite_ ).ClearEffects();
		// The secondary sprite scales with body scale.y, like the table offsets.
		character_animation_sprite_.SetScale( new Vector3( TARGETING_ARROW_WEAPON_SIZE, TARGETING_ARROW_WEAPON_SIZE, TARGETING_ARROW_WEAPON_SIZE ) * scale.y / (float) palette_cell_size );
		// point_crit_right adds a second offset on top of the base placement.
		if ( p_animation_name == "point_crit_right" ) ( (JObject) character_animation_sprite_ ).SetPosition( new Vector4( EmbeddedResourceLoader.bxn( 11981 ), EmbeddedResourceLoader.bxn( 11985 ), EmbeddedResourceLoader.bxn( 11989 ), TARGETING_ARROW_VERTEX_OFFSET * scale.y / (float) palette_cell_size ) + new Vector4( EmbeddedResourceLoader.bxn( 11993 ), EmbeddedResourceLoader.bxn( 11997 ), TARGETING_ARROW_VERTEX_OFFSET * EmbeddedResourceLoader.bxn( 12001 ) * scale.y / (float) palette_cell_size, EmbeddedResourceLoader.bxn( 12005 ) ) );
		else ( (JObject) character_animation_sprite_ ).SetPosition( new Vector4( EmbeddedResourceLoader.bxn( 12009 ), EmbeddedResourceLoader.bxn( 12013 ), EmbeddedResourceLoader.bxn( 12017 ), TARGETING_ARROW_VERTEX_OFFSET * scale.y / (float) palette_cell_size ) );
		// point_crit_left shakes the secondary sprite from its current position and sets a fixed
		// clip fps.
		if ( p_animation_name == "point_crit_left" )
		{
			( (JObject) character_animation_sprite_ ).ClearEffects();
			( (JObject) character_animation_sprite_ ).AddEffect( new ShakeTween( ( (JObject) character_animation_sprite_ ).GetPosition() + new Vector4( 0f, EmbeddedResourceLoader.bxn( 12025 ), TARGETING_ARROW_VERTEX_OFFSET * EmbeddedResourceLoader.bxn( 12029 ) * scale.y / (float) palette_cell_size, EmbeddedResourceLoader.bxn( 12033 ) ), EmbeddedResourceLoader.ste( 12037 ) ) );
			character_anim_.SetClipFps( EmbeddedResourceLoader.bxn( 12041 ) );
		}
		else if ( p_animation_name == "point_crit_right" )
		{
			( (JObject) character_animation_sprite_ ).ClearEffects();
			( (JObject) character_animation_sprite_ ).AddEffect( new ShakeTween( new Vector4( 0f, EmbeddedResourceLoader.bxn( 12049 ), EmbeddedResourceLoader.bxn( 12053 ), TARGETING_ARROW_VERTEX_OFFSET * scale.y / (float) palette_cell_size ), EmbeddedResourceLoader.ste( 12057 ) ) );
		}
	}

	private void PlayAnimation( string p_animation_name )
	{
		PlayAnimation( p_animation_name, false );
	}

	/// <summary>
	/// Walks in a straight line to p_dest at walking speed and returns the duration: distance /
	/// sSPEED_MOVEMENT_WALKING. Example: if that speed were 100, a 200-unit move lasts 2. Pursuit
	/// and path state are cleared so OnTick takes the interpolation branch. A zero-length move
	/// normalises to a zero vector, whose direction name is "up".
	/// </summary>
	public virtual float MoveToPoint( Vector4 p_dest )
	{
		Vector2 vector = ( (JObject) this ).GetScreenPosition();
		Vector2 vector2 = ( (JObject) this ).GetScreenPositionFor( p_dest );
		Vector2 vector3 = new Vector2( vector2.x - vector.x, vector2.y - vector.y );
		Vector2 rhs = vector3;
		rhs.Normalize();

		this.stop_walking_ = true;
		this.target_start_loc_ = vector;
		this.target_loc_ = vector2;
		this.path_array_ = null;
		
		this.is_monster_timing_ = false;
		this.function_delegate_after_charge_ = null;
		this.monster_info_array_ = null;
		this.palette_chart_ = null;
	 	// OnTick divides move_elapsed_ by this duration to get progress.
	 	this.move_duration_ = vector3.magnitude / sSPEED_MOVEMENT_WALKING;
		this.move_elapsed_ = 0f;
	
		this.PlayDirectionalAnimation( rhs, sSPEED_MOVEMENT_WALKING );
		( (JObject) this ).SetForcedUpdate( true );

		return this.move_duration_;
	}

	/// <summary>
	/// Sets transform z from screen y: y / 512 plus jump_height_. Example: y 256 with no jump gives
	/// 0.5.
	/// </summary>
	public virtual void __n1bcee686893caf3ffcff659a(Vector2 p_new_loc)
	{
		// deal with the z
		float z_ = (p_new_loc.y / 512) + this.jump_height_;
		Vector3 v3 = this.cachedTransform.localPosition;
		float z; v3.z = z = z_;
		this.cachedTransform.localPosition = v3;
	}
	
	/// <summary>
	/// Starts OnTick's colour ramp, which raises the body colour from 0 to draw_color_ over
	/// sFADE_TIME.
	/// </summary>
	public virtual void StartFadeOut()
	{
		is_fade_timing_ = true;
		fade_timer_ = 0f;
		( (JObject) this ).SetForcedUpdate( true );
	}

	/// <summary>
	/// Sets is_faster_movement_ so MoveToPointWithSpeed keeps short requested values.
	/// </summary>
	public virtual void SetClampPathSpeed()
	{
		is_faster_movement_ = true;
	}

	/// <summary>
	/// num is distance / p_movement_speed. When it falls below the walking constant and
	/// is_faster_movement_ is off, p_movement_speed becomes distance / walking constant. That value
	/// is stored as move_duration_ and returned; num3, the rate passed to the walk animation, is
	/// floored at the walking constant. Example: distance 300, speed 150, constant 5 gives num 2,
	/// so the value becomes 60.
	/// </summary>
	public virtual float MoveToPointWithSpeed( Vector4 p_dest, float p_movement_speed )
	{
		Vector2 vector = ( (JObject) this ).GetScreenPosition();
		Vector2 vector2 = ( (JObject) this ).GetScreenPositionFor( p_dest );
		Vector2 vector3 = new Vector2( vector2.x - vector.x, vector2.y - vector.y );
		Vector2 rhs = vector3;
		rhs.Normalize();

		float num2 = vector3.magnitude;
		
		float num = num2 / p_movement_speed;
		
		float num3 = num;

		if (num < sSPEED_MOVEMENT_WALKING)
		{
			if ( !is_faster_movement_)
			{
				num = sSPEED_MOVEMENT_WALKING;
				p_movement_speed = num2 / sSPEED_MOVEMENT_WALKING;
			}

			num3 = sSPEED_MOVEMENT_WALKING;
		}
		
		this.stop_walking_ = true;
		this.target_start_loc_ = vector;
		this.target_loc_ = vector2;
		this.path_array_ = null;
		
		this.move_duration_ = p_movement_speed;
		this.move_elapsed_ = 0f;
		
		this.is_monster_timing_ = false;
		this.function_delegate_after_charge_ = null;
		this.monster_info_array_ = null;
		this.palette_chart_ = null;
		
		this.PlayDirectionalAnimation( rhs, num3 );

		( (JObject) this ).SetForcedUpdate( true );
		return p_movement_speed;
	}

	/// <summary>
	/// Same as MoveToPoint, but the given clip plays on arrival instead of the idle clip.
	/// </summary>
	public virtual float MoveToPointAnimated( Vector4 p_dest, string p_magic_word )
	{
		last_magic_word_sound_ = p_magic_word;
		return MoveToPoint( p_dest );
	}

	/// <summary>
	/// Same as MoveToPointWithSpeed, with an arrival clip.
	/// </summary>
	public virtual float MoveToPointAnimatedSpeed( Vector4 p_dest, float p_movement_speed, string p_magic_word )
	{
		last_magic_word_sound_ = p_magic_word;
		return MoveToPointWithSpeed( p_dest, p_movement_speed );
	}

	public virtual void FollowPath( Vector4[] p_team_dest, float p_movement_speed )
	{
		FollowPath( p_team_dest, p_movement_speed, null );
	}

	/// <summary>
	/// Builds the path as the current screen position followed by each destination converted to
	/// screen space, then starts the first segment. An empty destination array leaves one point, so
	/// AdvancePath ends the path at once and plays the arrival or idle clip.
	/// </summary>
	public virtual void FollowPath( Vector4[] p_team_dest, float p_movement_speed, string p_magic_word )
	{
		DFBoardCharacter tbt = this;
		Vector2 vector = ( (JObject) this ).GetScreenPosition();
		
		path_array_ = new Vector2[ p_team_dest.Length + 1 ];
		// This is a speed, not a duration: each segment lasts its length divided by it.
		path_array_time_ = p_movement_speed;
		path_array_index_ = 0;
		
		move_elapsed_ = 0f;
		last_magic_word_sound_ = p_magic_word;
		
		path_array_[ 0 ] = vector;
		
		for ( int i = 0; i < p_team_dest.Length; i++ ) path_array_[ i + 1 ] = ( (JObject) this ).GetScreenPositionFor( p_team_dest[ i ] );
		
		tbt.AdvancePath((float) 0);
	}

	/// <summary>
	/// Charges at p_target's screen position as captured here; later movement of the target is not
	/// followed. On each contact OnTick calls the target's Play with the given arrays and invokes
	/// the callback.
	/// </summary>
	public virtual void PursueTarget( DFTarget p_target, int[] p_monster_info_array, Dictionary<string, int> p_palette_chart, float p_movement_speed, Boo.Lang.ICallable p_functions_after_movement_finishes )
	{
		is_monster_timing_ = true;
		monster_info_array_ = p_monster_info_array;
		palette_chart_ = p_palette_chart;

		monster_target_ = p_target;		
		stop_walking_ = true;
		target_loc_ = ( (JObject) p_target ).GetScreenPosition();
		path_array_ = null;
		move_elapsed_ = 0f;
		old_controlled_time_ = p_movement_speed;
		controlled_time_ = p_movement_speed;

		function_delegate_after_charge_ = p_functions_after_movement_finishes;
		
		Vector2 source;
		source = target_loc_ - ( (JObject) this ).GetScreenPosition();

		PlayDirectionalAnimation( source, p_movement_speed );

		( (JObject) this ).SetForcedUpdate( true );
	}

	/// <summary>
	/// Stops line, path and pursuit movement and drops pursuit data. The current clip is not
	/// changed.
	/// </summary>
	public virtual void ClearPath()
	{
		path_array_ = null;
		stop_walking_ = false;
		is_monster_timing_ = false;
		function_delegate_after_charge_ = null;
		monster_info_array_ = null;
		palette_chart_ = null;
	}
	
	/// <summary>
	/// Moves to the next path point. For a real segment it sets the endpoints, makes the duration
	/// length / path speed, clamps the carried-over time to that duration and returns the distance
	/// already covered. Example: (0,0) to (30,40) is length 50; at speed 25 the duration is 2, so
	/// an overshoot of 0.5 returns (7.5, 10). Past the last point it stops, plays the arrival or
	/// idle clip and returns zero.
	/// </summary>
	private Vector2 AdvancePath( float deltaTime )
	{
		DFBoardCharacter tbt = this;
		path_array_index_ = path_array_index_ + 1;

		Vector2 result;

		if ( path_array_ != null && path_array_index_ < path_array_.Length )
		{
			stop_walking_ = true;
			target_start_loc_ = path_array_[ path_array_index_ - 1 ];
			target_loc_ = path_array_[ path_array_index_ ];

			Vector2 vector = target_loc_ - target_start_loc_;
			Vector2 rhs = vector;
			rhs.Normalize();
			
			float num = vector.magnitude / path_array_time_;
			// Carry-over larger than the whole segment is capped so one tick never passes the
			// segment end.
			if ( deltaTime > num ) deltaTime = num;
			
			move_duration_ = num;
			move_elapsed_ = deltaTime;
			
			PlayDirectionalAnimation( rhs, path_array_time_ );
			( (JObject) this ).SetForcedUpdate( true );
			
			result = deltaTime / num * vector;
		}
		else
		{
			stop_walking_ = false;
			move_elapsed_ = 0f;
			path_array_ = null;

			if ( !string.IsNullOrEmpty( last_magic_word_sound_ ) )
			{
				// The arrival clip is consumed so a later path does not replay it.
				tbt.PlayAnimation( last_magic_word_sound_ );
				last_magic_word_sound_ = null;
			}
			else SetIdleAnimation();

			result = new Vector2( 0f, 0f );
		}

		return result;
	}

	/// <summary>
	/// Per-frame driver. In order it runs straight or path movement, pursuit, hop, colour ramp,
	/// shaking or no-motion flash, trajectory offset, clip cycling and aura rotation. It turns
	/// forced update off when none is active. t is the elapsed tick time.
	/// </summary>
	public override void OnTick( float t ) 
	{
		DFBoardCharacter tbt = this;
	
		float t2;
		t2 = default(float);
	
		if ( stop_walking_ && ( !is_monster_timing_ ) )
		{
			// Progress from 0 to 1, clamped at 1. At the end of a single move it plays the arrival
			// clip or the idle clip; paths instead continue through AdvancePath below.
			t2 = move_elapsed_ / move_duration_;
			if ( t2 >= 1f )
			{
				t2 = 1f;
				if ( path_array_ == null )
				{
					stop_walking_ = false;
					if ( last_magic_word_sound_ != null ) 
					{
						PlayAnimation( last_magic_word_sound_, false );
						last_magic_word_sound_ = null;
					}
					else SetIdleAnimation();
				}
			}
	
			// Linear interpolation between the segment ends, e.g. t2 0.25 is a quarter of the way.
			Vector2 vector = target_start_loc_ * ( 1f - t2 ) + target_loc_ * t2;

			Vector2 vector2 = new Vector2( 0f, 0f );

			// On a path, overshoot past the segment end is applied to the next segment in the same
			// tick.
			if ( t2 >= 1f ) if ( path_array_ != null ) vector2 = tbt.AdvancePath( move_elapsed_ - move_duration_ );
	
			( (JObject) this ).SetPosition( new Vector4( 0f, 0f, vector.x + vector2.x, vector.y + vector2.y ) );
			// Elapsed time grows after positioning, so each tick places the figure at the progress
			// reached by the previous tick.
			move_elapsed_ = move_elapsed_ + t;
		}
		else if ( stop_walking_ && is_monster_timing_ )
		{
			// c is the contact distance, z scales how fast speed recovers, and num6 is the recoil
			// speed: minus 0.9 times the requested speed.
			float c = EmbeddedResourceLoader.bxn( 12245 );
			float z = old_controlled_time_ * EmbeddedResourceLoader.bxn( 12249 );
			float num6 = -old_controlled_time_ * 0.9f;
			
			Vector4 vector3 = ( (JObject) this ).GetPosition();
			
			Vector2 vector4 = target_loc_ - ( (JObject) this ).GetScreenPosition();

			float magnitude = vector4.magnitude;

			vector4.Normalize();

			// After a contact the negative speed climbs by z × t per tick and is capped at the
			// requested speed.
			if (controlled_time_ < old_controlled_time_)
			{
				controlled_time_ += z * t;
				if (controlled_time_ > old_controlled_time_) controlled_time_ = old_controlled_time_;
			}
			// Contact happens when this tick's step would bring the figure within c of the target
			// and speed is not negative. The figure snaps to distance c and speed flips to recoil.
			// Once speed recovers it approaches again, so contact can repeat.
			if ( ( c > magnitude - controlled_time_ * t ) && ( controlled_time_ >= (float) 0 ) )
			{
				float num5 = magnitude - c;
				if ( num5 > (float) 0 ) vector3 += new Vector4( 0f, 0f, vector4.x * num5, vector4.y * num5 );
				
				controlled_time_ = num6;

				monster_target_.Play
				(
					"HitOne", monster_info_array_, palette_chart_,
					false, false
				);

				if ( (object) function_delegate_after_charge_ != null )
				{
					object obj = function_delegate_after_charge_.Call(new object[0]);
				}
			}
			else vector3 += new Vector4( 0f, 0f, vector4.x * controlled_time_ * t, vector4.y * controlled_time_ * t );
		
			( (JObject) this ).SetPosition( vector3 );
		}

		// Hop: progress is time_bounce_ / hop time. At 1 a repeating hop rewinds, while a single
		// or stopped hop finishes and clears its flags.
		if ( is_bounce_ )
		{
			float hop_time = sHOP_TIME;
			float hop_height = sHOP_HEIGHT;
			if ( is_run_bounce_ )
			{
				hop_time = sRUN_HOP_TIME;
				hop_height = sRUN_HOP_HEIGHT;
			}

			t2 = time_bounce_ / hop_time;
			if ( t2 >= 1f )
			{
				if ( bounce_repeat_ && !bounce_stopped_ ) time_bounce_ -= hop_time * EmbeddedResourceLoader.ste( 12297 );
				else
				{
					t2 = 1f;
					is_bounce_ = false;
					time_bounce_ = 0f;
					bounce_repeat_ = false;
					bounce_stopped_ = false;
				}
			}

			// Run hops on a figure that is not moving step through four clips by hop progress
			// thresholds.
			if ( is_run_bounce_ && !stop_walking_ )
			{
				if ( t2 < EmbeddedResourceLoader.ste( 12321 ) ) PlayAnimation( "stand_down", false );
				else if ( t2 < EmbeddedResourceLoader.ste( 12329 ) ) PlayAnimation( "attack_sword", false );
				else if ( t2 < EmbeddedResourceLoader.ste( 12337 ) ) PlayAnimation( "attack_angledshot", false );
				else if ( t2 < EmbeddedResourceLoader.ste( 12345 ) ) PlayAnimation( "attack_spear", false );
				else PlayAnimation( "stand_down", false );
			}

			float height = default(float);
			// Two-part height curve split at a resource threshold, then multiplied by hop height
			// into the body's vertical offset.
			if ( t2 < EmbeddedResourceLoader.ste( 12357 ) ) height = LegacyMarker.bxp( t2 * EmbeddedResourceLoader.bxn( 12361 ) );
			else height = EmbeddedResourceLoader.bxn( 12365 ) - LegacyMarker.bxp( ( t2 - EmbeddedResourceLoader.ste( 12369 ) ) * EmbeddedResourceLoader.bxn( 12373 ) );

			( (JObject) character_anim_ ).SetOffset( new Vector2( 0f, height * hop_height ) );

			time_bounce_ = time_bounce_ + t;
		}
		
		// Colour ramp: progress timer / sFADE_TIME, clamped at 1, multiplied by draw_color_.
		if (is_fade_timing_)
		{
			float where = fade_timer_ / sFADE_TIME;
			if (where >= 1f)
			{
				where = 1f;
				is_fade_timing_ = false;
			}

			character_anim_.SetColor( new Color( where, where, where ) * draw_color_ );
			
			fade_timer_ = fade_timer_ + t;
		}
		
		// Shaking flash: a random jitter offset each tick and a tint that mixes white with a fixed
		// colour by a clamped sine of progress.
		if (is_text_flashing_)
		{
			( (JObject) character_anim_ ).SetOffset( new Vector2( ( ( Random.value - EmbeddedResourceLoader.ste( 12393 ) ) * EmbeddedResourceLoader.bxn( 12397 ) ), ( ( Random.value - EmbeddedResourceLoader.ste( 12401 ) ) * EmbeddedResourceLoader.bxn( 12405 ) ) ) );
			
			float xx = Mathf.Sin( text_flash_time_ / text_flash_timer_ * EmbeddedResourceLoader.ste( 12409 ) );

			if ( xx < 0 ) xx = EmbeddedResourceLoader.bxn( 12417 );
			else if ( xx > EmbeddedResourceLoader.bxn( 12421 ) ) xx = EmbeddedResourceLoader.bxn( 12425 );

			Color color = new Color( 1f, 1f, 1f ) * xx + new Color( EmbeddedResourceLoader.bxn( 12441 ), EmbeddedResourceLoader.bxn( 12445 ), EmbeddedResourceLoader.bxn( 12449 ) ) * ( 1 - xx ) * ( this.draw_color_ );

			character_anim_.SetColor( color );

			text_flash_time_ = text_flash_time_ + t;

			// When the flash ends, offset and tint are restored. A stored-magic flash then holds
			// point_crit_left at 1 fps; otherwise an idle figure goes back to a rest clip, chosen
			// by whether aura flashing is on.
			if ( text_flash_time_ > text_flash_timer_ )
			{
				( (JObject) character_anim_ ).SetOffset( new Vector2( 0f, 0f ) );
				is_text_flashing_ = false;
				character_anim_.SetColor( new Color( 1f, 1f, 1f ) * ( this.draw_color_ ) );
				if ( is_stored_magic_sounds_ )
				{
					DFBoardCharacter taq = this;
					taq.PlayAnimation( "point_crit_left" );
					character_anim_.SetClipFps( 1f );

					if ( !is_no_stored_magic_caption_ ) ( (JObject) this ).AddEffectWithRepeat( new ScaleTween( 0f, 0f, 90f ), 1.3f, false );
				}
				else if ( !stop_walking_ && !is_bounce_ )
				{
					if ( is_regular_text_flashing_ )
					{
						DFBoardCharacter tax = this;
						tax.PlayAnimation( sANIM_RESET );
					}
					else tbt.PlayAnimation( "stand_down" );
				}
			}
		} 
		else if ( is_text_flashing_no_motion_ )
		{
			float x = Mathf.Sin( no_motion_flash_time_ / no_motion_flash_timer_ * EmbeddedResourceLoader.ste( 12505 ) );

			if ( x < 0f ) x = EmbeddedResourceLoader.bxn( 12513 );
			else if ( x > EmbeddedResourceLoader.bxn( 12517 ) ) x = EmbeddedResourceLoader.bxn( 12521 );

			Color color = new Color( 1f, 1f, 1f ) * x + new Color( EmbeddedResourceLoader.bxn( 12537 ), EmbeddedResourceLoader.bxn( 12541 ), EmbeddedResourceLoader.bxn( 12545 ) ) * ( 1 - x ) * ( this.draw_color_ );

			character_anim_.SetColor( color );

			no_motion_flash_time_ = no_motion_flash_time_ + t;

			if ( no_motion_flash_time_ > no_motion_flash_timer_ )
			{
				is_text_flashing_no_motion_ = false;

				character_anim_.SetColor( new Color( 1f, 1f, 1f ) * ( this.draw_color_ ) );
			}
		}

		// Trajectory offset: drain_timer_ counts down first, and the tick that crosses zero
		// advances the trajectory only by the overshoot. Example: timer 0.05 and t 0.2 give a
		// timer of −0.15 and a step of 0.15.
		if ( drain_struct_ != null )
		{
			float step = t;
			if ( drain_timer_ > 0f )
			{
				drain_timer_ = drain_timer_ - t; 
				if ( drain_timer_ < (float) 0 ) step = ( 0f - drain_timer_ );
				else step = 0f;
			}

			if ( step > (float) 0 )
			{
				drain_struct_.__n2b4c342f5433ebe591a1da77( step );
				float v = drain_struct_.__nbeead77994cf573341ec17b5();
				
				( (JObject) character_anim_ ).SetOffset( new Vector2( 0f, v ) );

				// When the trajectory reports completion it is dropped and the offset reset.
				if ( drain_struct_.__n01ba4719c80b6fe911b091a7() )
				{
					drain_struct_ = null;
					( (JObject) character_anim_ ).SetOffset( new Vector2( 0f, 0f ) );
				}
			}
		}

		// Clip cycling: floor(timer / (crit_time_ / 15)) mod 4 selects the clip. Example:
		// crit_time_ 1.5 gives 0.1 per clip, so timer 0.25 gives index 2, attack_angledshot.
		if ( is_crit_timing_ )
		{
			int v = (int) ( crit_timer_ / ( crit_time_ / 15.0f ) );

			v = v % 4;
			if ( v == 0 ) PlayAnimation( "stand_down", false );
			else if ( v == 1 ) PlayAnimation( "attack_sword", false );
			else if ( v == 2 ) PlayAnimation( "attack_angledshot", false );
			else PlayAnimation( "attack_spear", false );
		
			crit_timer_ = crit_timer_ + t;
		}

		if ( is_regular_text_flashing_ )
		{
			// Aura angle comes from the timer value before this tick's increment.
			float new_color = flash_timer_ * EmbeddedResourceLoader.bxn( 12629 );

			flash_timer_ = flash_timer_ + t;
			tbt.UpdateAuraPositions( new_color );
		}
		
		// Forced update is dropped only when every timed mode is idle. An active pursuit keeps
		// stop_walking_ true and so keeps updates on.
		if ( !is_bounce_ && !stop_walking_ && !is_fade_timing_ && !is_text_flashing_ && !is_text_flashing_no_motion_ && drain_struct_ == null && !is_crit_timing_ && !is_regular_text_flashing_ )
		{
			( (JObject) this ).SetForcedUpdate( false );
		}
	}

	public virtual void SetIdleAnimation()
	{
		SetIdleAnimation( "down" );
	}

	/// <summary>
	/// "down" plays stand_down and any other direction plays "attack_&lt;direction&gt;", e.g.
	/// "attack_right". The clip fps is reset to 1 and stop_walking_ cleared, though an active path
	/// array is left in place.
	/// </summary>
	public virtual void SetIdleAnimation( string p_direction )
	{
		if ( p_direction == "down" ) PlayAnimation( "stand_down", false );
		else PlayAnimation( RuntimeServices.op_Addition( "attack_", p_direction ), false );
			
		character_anim_.SetClipFps( 1f );

		stop_walking_ = false;
	}

	/// <summary>
	/// The tint is multiplied by the current opacity.
	/// </summary>
	public virtual void SetTint( Color p_new_color )
	{
		character_anim_.SetColor( p_new_color * this.draw_color_ );
	}

	/// <summary>
	/// Rescales the current colour by new / old opacity. Example: old 0.5, colour (0.5, 0.5, 0.5),
	/// new 1 gives (1, 1, 1). From an opacity of 0 there is no ratio, so the colour is set to white
	/// × new.
	/// </summary>
	public virtual void SetOpacity( float p_new_v )
	{
		float old_v = this.draw_color_;
		this.draw_color_ = p_new_v;

		if ( old_v == 0f ) character_anim_.SetColor( new Color( 1f, 1f, 1f ) * p_new_v );
		else character_anim_.SetColor( character_anim_.GetColor() * p_new_v / old_v );
	}

	public virtual void StartHopping()
	{
		// The mode flags are set before the running check, so a call during a hop changes repeat,
		// stop and run mode without restarting it.
		bounce_repeat_ = EmbeddedResourceLoader.bxn( 12653 ) != 0;
		bounce_stopped_ = EmbeddedResourceLoader.bxn( 12657 ) != 0;
		is_run_bounce_ = EmbeddedResourceLoader.bxn( 12661 ) != 0;
		// Use refresh for a shorter time
		if ( is_bounce_ ) return;

		// Starts the front effect clip and hides it; OnFrontClipFinished only hides clips with
		// that name.
		if ((bool) (Object) effect_astral_anim_)
		{
			effect_astral_anim_.PlayClip( "embassy_effect" );
			( (JObject) effect_astral_anim_ ).SetVisible( false );
		}

		( (JObject) this ).SetForcedUpdate( true );

		is_bounce_ = true;
		time_bounce_ = 0f;
	}

	/// <summary>
	/// Restarts and hides the front effect without starting a hop.
	/// </summary>
	public virtual void ResetFrontAnimation()
	{
		if ((bool) (Object) effect_astral_anim_ )
		{
			effect_astral_anim_.PlayClip( "embassy_effect" );
			( (JObject) effect_astral_anim_ ).SetVisible( false );
		}
	}

	public virtual void StartRunHop()
	{
		// Unlike StartHopping and StartHop, the run flag is only set when a new hop actually
		// starts.
		bounce_repeat_ = EmbeddedResourceLoader.bxn( 12685 ) != 0;
		bounce_stopped_ = EmbeddedResourceLoader.bxn( 12689 ) != 0;

		// Use refresh for a shorter time
		if ( is_bounce_ ) return;
		
		is_run_bounce_ = EmbeddedResourceLoader.bxn( 12693 ) != 0;
		if ((bool) (Object) effect_astral_anim_)
		{
			effect_astral_anim_.PlayClip( "embassy_effect" );
			( (JObject) effect_astral_anim_ ).SetVisible( false );
		}

		( (JObject) this ).SetForcedUpdate( true );

		is_bounce_ = true;
		time_bounce_ = 0f;
	}

	public virtual void StartHop()
	{
		// Same as StartHopping with its own resource-driven repeat, stop and run flags.
		bounce_repeat_ = EmbeddedResourceLoader.bxn( 12713 ) != 0;
		bounce_stopped_ = EmbeddedResourceLoader.bxn( 12717 ) != 0;
		is_run_bounce_ = EmbeddedResourceLoader.bxn( 12721 ) != 0;
		// Use refresh for a shorter time
		if ( is_bounce_ ) return;
		
		if ((bool) (Object) effect_astral_anim_)
		{
			effect_astral_anim_.PlayClip( "embassy_effect" );
			( (JObject) effect_astral_anim_ ).SetVisible( false );
		}

		( (JObject) this ).SetForcedUpdate( true );

		is_bounce_ = true;
		time_bounce_ = 0f;
	}

	public virtual void SetHopStopped()
	{
		// A repeating hop finishes at the end of its current cycle.
		bounce_stopped_ = true;
	}

	/// <summary>
	/// Ends any hop at once and zeroes the body offset; the start methods reset time_bounce_.
	/// </summary>
	public virtual void ResetHop()
	{
		bounce_repeat_ = false;
		bounce_stopped_ = false;
		is_bounce_ = false;
		( (JObject) character_anim_ ).SetOffset( new Vector2( 0f, 0f ) );
	}

	/// <summary>
	/// Replaces any running trajectory, which starts after p_drain_timer. p_refresh also stops clip
	/// cycling.
	/// </summary>
	public virtual void StartTimedEffect( TrajectoryCalculator p_drain_struct, float p_drain_timer, bool p_refresh )
	{
		drain_struct_ = p_drain_struct;
		drain_timer_ = p_drain_timer;

		if ( p_refresh )
		{
			is_crit_timing_ = false;
			crit_timer_ = 0f;
		}

		( (JObject) this ).SetForcedUpdate( true );
	}

	/// <summary>
	/// Drops the trajectory and zeroes the body offset immediately.
	/// </summary>
	public virtual void CancelTimedEffect()
	{
		drain_struct_ = null;

		( (JObject) character_anim_ ).SetOffset( new Vector2( 0f, 0f ) );
	}

	public virtual void SetBodyOffsetY( float p_y_offset )
	{
		( (JObject) character_anim_ ).SetOffset( new Vector2( 0f, p_y_offset ) );
	}

	/// <summary>
	/// Direction name from dot products, checked in order, with the first positive test winning.
	/// Examples: (1, 0) gives "left", (−1, 0) gives "down", and a zero vector fails every test and
	/// gives "up".
	/// </summary>
	public virtual string GetDirectionName( Vector2 p_vec )
	{
		string result = null;

		if ( Vector2.Dot( p_vec, new Vector2( 2f, 1f ) ) > 0.0f ) result = "left";
		else if ( Vector2.Dot( p_vec, new Vector2( -2f, -1f ) ) > 0.0f ) result = "down";
		else if ( Vector2.Dot( p_vec, new Vector2( -2f, 1f ) ) > 0.0f ) result = "right";
		else result = "up";

		return result;
	}

	/// <summary>
	/// Starts the four-clip cycle with p_timer as the full cycle time used by OnTick.
	/// </summary>
	public virtual void StartCycling( float p_timer )
	{
		is_crit_timing_ = true;
		crit_timer_ = 0f;
		crit_time_ = p_timer;
		
		( (JObject) this ).SetForcedUpdate( true );
	}

	/// <summary>
	/// Stops cycling and goes back to stand_down.
	/// </summary>
	public virtual void StopCycling()
	{
		is_crit_timing_ = false;
		SetIdleAnimation();
	}

	/// <summary>
	/// Rotates the body about the z axis by p_angle degrees.
	/// </summary>
	public virtual void __n201e4fc60ceeab19ca9bf589( float p_angle )
	{
		character_anim_.cachedTransform.localRotation = Quaternion.AngleAxis( p_angle, new Vector3( 0f, 0f, 1f ) );
	}
  
	public virtual void PlayDirectionalAnimation( Vector2 p_direction, float p_speed )
	{
		string p_animation = GetDirectionName( p_direction );
		PlayDirectionalAnimation( p_animation, p_speed );
	}

	public virtual void PlayDirectionalAnimation( string p_animation )
	{
		PlayDirectionalAnimation( p_animation, sSPEED_MOVEMENT_WALKING );
	}

	/// <summary>
	/// Plays "walk_&lt;direction&gt;" only if it differs from the last clip, so continuous moves do
	/// not restart the walk cycle. Clip fps scales with speed relative to walking, so double
	/// walking speed doubles the fps factor.
	/// </summary>
	public virtual void PlayDirectionalAnimation( string p_animation, float p_speed )
	{
		DFBoardCharacter tbt = this;
		string p_animation_name = RuntimeServices.op_Addition( "walk_", p_animation );

		if (last_attack_animation_ != p_animation_name ) tbt.PlayAnimation( p_animation_name );
		
		character_anim_.SetClipFps( p_speed / sSPEED_MOVEMENT_WALKING * EmbeddedResourceLoader.bxn( 12853 ) );
	}

	/// <summary>
	/// Prefers the right-facing standing clip when the loaded library has one.
	/// </summary>
	public virtual void CheckAnimationClip()
	{
		tk2dSpriteAnimation tk2dSpriteAnimation = character_anim_.GetLibrary();
		string p_clip = RuntimeServices.op_Addition( last_character_key_, "_stand_right" );
		
		if ( (bool) (Object) tk2dSpriteAnimation ) if ( tk2dSpriteAnimation.GetClipByName( p_clip ) != null )
			{
				PlayAnimation( sANIM_STAND_RIGHT, false );
				return;
			}
		
		PlayAnimation( sANIM_STAND_IDLE, false );
	}
	
	public virtual tk2dSpriteAnimation GetSpriteAnimation()
	{
		return character_anim_.GetLibrary();
	}

	/// <summary>
	/// Starts a shaking flash, whose length depends on p_is_masterclass, and sends the hit to the
	/// hit manager 16 units above the figure. It then clears effects, plays the reset clip and
	/// moves the HP meter if it is showing.
	/// </summary>
	public virtual void StartAttack( int[] p_win_data_array, bool p_is_boss, string p_message, Dictionary<string, int> p_extra_index_dictionary, bool p_is_masterclass )
	{
		text_flash_time_ = 0.0f;
		is_text_flashing_ = true;
		( (JObject) this ).SetForcedUpdate( true );
		is_stored_magic_sounds_ = p_is_masterclass;
		
		if (p_is_masterclass) text_flash_timer_ = EmbeddedResourceLoader.ste( 12877 );
		else text_flash_timer_ = EmbeddedResourceLoader.ste( 12881 );
		
		is_text_flashing_no_motion_ = false;
		
		float temp = hit_manager_.ProcessHit( ( (JObject) this ).GetScreenPosition() + new Vector2( 0f, 16f ), p_message, p_is_boss, p_win_data_array, EmbeddedResourceLoader.bxn( 12897 ) != 0, EmbeddedResourceLoader.bxn( 12901 ) != 0, p_extra_index_dictionary );
		
		( (JObject) this ).ClearEffects();
		
		DFBoardCharacter tds = this;
		tds.PlayAnimation( sANIM_RESET );
		 
		if ( (bool) (Object) party_hp_meter_ && ( is_hp_showing_) && ( p_win_data_ != null ) ) ( (JMeter) party_hp_meter_ ).AnimateTo( p_win_data_.__n77adfc95029e73b173f60e55( current_party_index_ ), 0.2f );
	}

	public virtual void ShowMeter()
	{
		ShowMeter( "left" );
	}

	/// <summary>
	/// Shows the HP meter once, so repeat calls are ignored until HideMeter. It needs a skill
	/// source. "right" picks the _3 bar sprite and anything else _2; the max is set before
	/// animating to the current value.
	/// </summary>
	public virtual void ShowMeter( string p_mood )
	{
		if ( is_hp_showing_ ) return;
		if ( RuntimeServices.EqualityOperator( p_win_data_, null ) ) return;

		is_hp_showing_ = true;

		int character_max_hp = p_win_data_.__ne422890f83df8359158dde7b( current_party_index_ );
		
		if ( (bool) (Object) party_hp_meter_ )
		{
			JSlicedSprite jsliced = (JSlicedSprite) ( (JObject) party_hp_meter_ ).FindChild( "foreground" );

			if (p_mood == "right")
			{
				jsliced.SetSprite3( "bg_multi_hp_bar_3" );
			}
			else
			{
				jsliced.SetSprite3( "bg_multi_hp_bar_2" );
			}
			( (JObject) party_hp_meter_ ).ClearEffects();
			( (JObject) party_hp_meter_ ).AddEffect( new ScaleTween( EmbeddedResourceLoader.bxn( 12913 ), EmbeddedResourceLoader.bxn( 12917 ), 0f ) );
			( (JObject) party_hp_meter_ ).SetAlpha( 90f );
			( (JObject) party_hp_meter_ ).SetVisible( true );
			( (JMeter) party_hp_meter_ ).__n843c31b0edd6b40adaecd13c( (float) character_max_hp );
			( (JMeter) party_hp_meter_ ).AnimateTo( (float) p_win_data_.__n77adfc95029e73b173f60e55( current_party_index_ ), EmbeddedResourceLoader.bxn( 12933 ) );
		}
	}

	/// <summary>
	/// Same pattern for the experience meter, which is the "enemy_hp_meter" child, using the step's
	/// max value.
	/// </summary>
	public virtual void ShowSecondMeter()
	{
		if ( is_exp_showing_ ) return;
		if ( RuntimeServices.EqualityOperator( p_win_data_, null ) ) return;

		is_exp_showing_ = true;

		int character_max_exp = p_win_data_.__n3dae53a9e8006ebb10e79532()[ current_party_index_ ].__n5df7504bc193ee4c3deadede();
		
		if ( (bool) (Object) exp_meter_ )
		{
			( (JObject) exp_meter_ ).ClearEffects();
			( (JObject) exp_meter_ ).AddEffect( new ScaleTween( 1f, EmbeddedResourceLoader.bxn( 12945 ), 0f ) );
			( (JObject) exp_meter_ ).SetAlpha( 90f );
			( (JObject) exp_meter_ ).SetVisible( true );
			( (JMeter) exp_meter_ ).__n843c31b0edd6b40adaecd13c( (float) character_max_exp );
			( (JMeter) exp_meter_ ).AnimateTo( (float) p_win_data_.__nb9540e7f07b10cab6fdfd23c( current_party_index_ ), 0f );
		}
	}

	/// <summary>
	/// Animates the experience meter to the current value, but only while it is showing.
	/// </summary>
	public virtual void UpdateSecondMeter()
	{
		if ( !is_exp_showing_ ) return;
		
		if ( RuntimeServices.EqualityOperator( p_win_data_, null ) ) return;
		if ( (bool) (Object) exp_meter_ ) ( (JMeter) exp_meter_ ).AnimateTo( p_win_data_.__nb9540e7f07b10cab6fdfd23c( current_party_index_ ), 0.2f );
	}
	
	/// <summary>
	/// Starts the HP meter's hide tween and clears the flag so ShowMeter can run again.
	/// </summary>
	public virtual void HideMeter()
	{
		if ( !is_hp_showing_ ) return;
		
		is_hp_showing_ = false;
		
		if ( (bool) (Object) party_hp_meter_ )
		{
			( (JObject) party_hp_meter_ ).ClearEffects();
			( (JObject) party_hp_meter_ ).AddEffectWithRepeat( new ScaleTween( 0f, EmbeddedResourceLoader.bxn( 12977 ), 0f ), 15f, false );
		}
	}
	
	/// <summary>
	/// Experience meter counterpart of HideMeter.
	/// </summary>
	public virtual void HideSecondMeter()
	{
		if ( !is_exp_showing_ ) return;
		
		is_exp_showing_ = false;
		
		if ( (bool) (Object) exp_meter_ )
		{
			( (JObject) exp_meter_ ).ClearEffects();
			( (JObject) exp_meter_ ).AddEffectWithRepeat( new ScaleTween( 0f, EmbeddedResourceLoader.bxn( 13001 ), 0f ), 15f, false );
		}
	}
	
	/// <summary>
	/// Cancels any shaking flash. It starts a no-motion pulse unless one is running, so repeated
	/// hits do not restart it. It then shows the damage number 16 units above the figure, plays
	/// EmbassyEffect1 and moves the HP meter if it is showing.
	/// </summary>
	public virtual void StartHitReaction( int p_index )
	{
		is_text_flashing_ = false;

		if ( !is_text_flashing_no_motion_ )
		{
			is_text_flashing_no_motion_ = true;
			no_motion_flash_time_ = 0f;
			no_motion_flash_timer_ = EmbeddedResourceLoader.ste( 13029 );
			( (JObject) this ).SetForcedUpdate( true );
		}

		float tribute = hit_manager_.ShowDamageNumber( ( (JObject) this ).GetScreenPosition() + new Vector2( 0f, 16f ), p_index );
		PlayActionEffect( "EmbassyEffect1" );

		if ( (bool) (Object) party_hp_meter_ && ( is_hp_showing_ ) && ( p_win_data_ != null ) ) ( (JMeter) party_hp_meter_ ).AnimateTo( p_win_data_.__n77adfc95029e73b173f60e55( current_party_index_ ), 0.2f );
	}

	/// <summary>
	/// Miss reaction: EmbassyEffect2 plus the hit manager's miss display.
	/// </summary>
	public virtual void StartHitReactionAt( float p_tribute )
	{
		PlayActionEffect( "EmbassyEffect2" );
		float tribute = hit_manager_.ShowMiss( ( (JObject) this ).GetScreenPosition() + new Vector2( 0f, 16f ) );
	}

	/// <summary>
	/// Sets is_no_stored_magic_caption_; it stays set until ResetAllState.
	/// </summary>
	public virtual void SetSkipFinish()
	{
		is_no_stored_magic_caption_ = true;
	}

	/// <summary>
	/// Required before meters, Apply, Play adjustments, GetState, IsReady, GetCount and SetVolume
	/// do anything for this slot.
	/// </summary>
	public virtual void SetSkillSource(TutorialTrack p_master, int p_party_index)
	{
		p_win_data_ = p_master;
		current_party_index_ = p_party_index;
	}

	public virtual void SetSkillCallback(Boo.Lang.ICallable p_del)
	{
		ko_proc_before_gui_show_ = p_del;
	}

	/// <summary>
	/// Step for this slot, or null without a skill source.
	/// </summary>
	public override StepBase GetState()
	{
		return (p_win_data_ == null) ? null : p_win_data_.__n3dae53a9e8006ebb10e79532()[ current_party_index_ ];
	}

	/// <summary>
	/// Computes a value from the source and records it in one of four dungeon slots by aura type;
	/// unknown types record nothing. It starts a shaking flash, adjusts the hit arrays through
	/// GameConfig and sends them to the hit manager, then plays the reset clip and moves the HP
	/// meter even when it is hidden.
	/// </summary>
	public override void Apply(int[] p_win_data_array, bool p_is_boss, string p_message, Dictionary<string, int> p_extra_index_dictionary, bool p_is_masterclass, string p_aura_type)
	{
		if ( RuntimeServices.EqualityOperator( p_win_data_, null ) ) return;
		
		int damage = p_win_data_.__nb78167cb0250ed250cfae441( current_party_index_ );
		int num = p_win_data_.__nbe09b0ecdafb69ffca8464eb( p_win_data_array, p_extra_index_dictionary, p_is_boss, current_party_index_, false, p_is_masterclass );

		if ( p_aura_type == "fire" ) DFDungeonMaster.fgf().RecordPrimaryValue( num );
		else if ( p_aura_type == "earth" ) DFDungeonMaster.fgf().RecordSecondaryValue( num );
		else if ( p_aura_type == "water" ) DFDungeonMaster.fgf().RecordTertiaryValue( num );
		else if ( p_aura_type == "air" || p_aura_type == "none" ) DFDungeonMaster.fgf().RecordQuaternaryValue( num );
	
		text_flash_time_ = 0f;
		is_text_flashing_ = true;
		
		( (JObject) this ).SetForcedUpdate( true );
		
		// The ready check decides both the flash length and whether the flash ends in the held
		// stored-magic pose.
		bool c = p_win_data_.__n02f4d0509942c6181f37f081( current_party_index_ );
		is_stored_magic_sounds_ = c;

		if ( c ) text_flash_timer_ = EmbeddedResourceLoader.ste( 13085 );
		else text_flash_timer_ = EmbeddedResourceLoader.ste( 13089 );
		
		if ( c && ( ( object) ko_proc_before_gui_show_  != null ) )
		{
			// The callback receives a single null argument.
			object obj = ko_proc_before_gui_show_.Call(new object[1]);
		}
		
		is_text_flashing_no_motion_ = false;

		// Masterclass hits replace the source's value with a resource value before the arrays are
		// adjusted.
		if ( p_is_masterclass ) damage = EmbeddedResourceLoader.bxn( 13101 );

		if ( p_win_data_array != null ) p_win_data_array = GameConfig.rkb().__n4453bce9f539534b4ec33ab5( p_win_data_array, p_is_boss, damage );
		if ( p_extra_index_dictionary != null ) p_extra_index_dictionary = GameConfig.rkb().__nad9ae260ecf269e84d4fa79c( p_extra_index_dictionary, p_is_boss, p_win_data_.__n3dae53a9e8006ebb10e79532()[ current_party_index_ ].__nbeead77994cf573341ec17b5(), damage );

		float temp = hit_manager_.ProcessHit( ( (JObject) this ).GetScreenPosition() + new Vector2( 0f, 16f ), p_message, p_is_boss, p_win_data_array, EmbeddedResourceLoader.bxn( 13113 ) != 0, EmbeddedResourceLoader.bxn( 13117 ) != 0, p_extra_index_dictionary );
		
		( (JObject) this ).ClearEffects();
		
		DFBoardCharacter tds = this;
		tds.PlayAnimation( sANIM_RESET );
		 
		if ( (bool) (Object) party_hp_meter_ ) ( (JMeter) party_hp_meter_ ).AnimateTo( p_win_data_.__n77adfc95029e73b173f60e55( current_party_index_ ), 0.2f );
	}

	public override Vector2 GetPosition2()
	{
		return character_anim_.GetExtents();
	}

	public override JAnimatedSprite GetSprite()
	{
		return character_anim_;
	}

	public override void Reset()
	{
		PlayAnimation( sANIM_RESET, false );
	}

	public virtual void SetSkipReset()
	{
		is_draw_health_bar_ = true;
	}

	/// <summary>
	/// Does nothing once IsReady is true. With a source and palette chart, it adds the total of the
	/// OutKeys counts to every entry of p_monster_info_array before sending the hit.
	/// </summary>
	public override void Play(string p_animation_name, int[] p_monster_info_array, Dictionary<string, int> p_palette_chart, bool p_no_stored_magic_caption, bool p_is_melee, bool p_one_loop)
	{
		if ( IsReady() ) return;

		if ( !RuntimeServices.EqualityOperator( p_win_data_, null ) && !RuntimeServices.EqualityOperator( p_palette_chart, null ) )
		{
			TutorialStep[] ag2 = p_win_data_.__n3dae53a9e8006ebb10e79532();
			int damage = p_win_data_.__nb78167cb0250ed250cfae441( current_party_index_ );
			
			Dictionary<string, int> system_passive_count_dict = GameConfig.rkb().__nad9ae260ecf269e84d4fa79c(p_palette_chart, false, ag2[ current_party_index_ ].__nbeead77994cf573341ec17b5(), 0);

			int num2 = 0;
			
			// Keys missing from the adjusted dictionary add nothing. Example: counts 2 and 3 add 5
			// to each entry.
			for (int i = 0; i < GameConfig.OutKeys.Length; i++) if ( system_passive_count_dict.ContainsKey( GameConfig.OutKeys[ i ] ) ) num2 += system_passive_count_dict[ GameConfig.OutKeys[ i ] ];

			// The caller's array is modified in place, so the caller sees the raised values.
			for (int i = 0; i < p_monster_info_array.Length; i++) p_monster_info_array[ i ] = p_monster_info_array[ i ] + num2;
		}

		float temp = hit_manager_.ProcessHit(((JObject)this).GetScreenPosition() + new Vector2(0f, 16f), p_animation_name, false, p_monster_info_array, p_no_stored_magic_caption, p_is_melee, null);
		
		// SetSkipReset suppresses exactly one flash; the flag is consumed here.
		if ( !is_draw_health_bar_ ) 
		{
			text_flash_time_ = 0f;
			is_text_flashing_ = true;
			( (JObject) this ).SetForcedUpdate( true );
			text_flash_timer_ = EmbeddedResourceLoader.ste( 13185 );
		}
		else is_draw_health_bar_ = false;
	
		is_text_flashing_no_motion_ = false;
	
		float temp2 = hit_manager_.ProcessHit(((JObject) this).GetScreenPosition() + new Vector2(0f, 16f), p_animation_name, false, p_monster_info_array, EmbeddedResourceLoader.bxn( 13209 ) != 0, EmbeddedResourceLoader.bxn( 13213 ) != 0, null);
		
		( (JObject) this ).ClearEffects();
	
		DFBoardCharacter tax = this;
		tax.PlayAnimation( sANIM_RESET );
	}

	/// <summary>
	/// Marks the figure shown for IsVisible2 and hides the targeting arrow.
	/// </summary>
	public override void Show()
	{
		is_scaling_major_ = true;
		if ( (bool) (Object) targeting_arrow_ ) ( (JObject) targeting_arrow_ ).SetVisible( false );
	}

	/// <summary>
	/// Marks the figure hidden for IsVisible2 and hides the targeting arrow.
	/// </summary>
	public override void Hide()
	{
		is_scaling_major_ = false;
		if ( (bool) (Object) targeting_arrow_ ) ( (JObject) targeting_arrow_ ).SetVisible( false );
	}

	public override bool IsVisible2()
	{
		return is_scaling_major_;
	}

	/// <summary>
	/// Pausing starts a hop.
	/// </summary>
	public override void Pause()
	{
		StartHopping();
	}

	/// <summary>
	/// Resuming shows both meters, the HP one with the "right" bar sprite.
	/// </summary>
	public override void Resume()
	{
		ShowMeter( "right" );
		ShowSecondMeter();
	}

	/// <summary>
	/// False without a source; otherwise the source's readiness for this slot.
	/// </summary>
	public override bool IsReady()
	{
		return (p_win_data_ != null) && p_win_data_.__n02f4d0509942c6181f37f081( current_party_index_ );
	}

	public override int GetCount()
	{
		// int.MaxValue without a source, so callers comparing against it see no limit.
		return (p_win_data_ == null) ? int.MaxValue : p_win_data_.__n843c31b0edd6b40adaecd13c( current_party_index_ );
	}

	/// <summary>
	/// When the source accepts p_draining for this slot, aura flashing starts with the reset clip.
	/// Visible auras tween from their current alpha, hidden ones get a preset alpha and a 2-second
	/// tween, and all are placed at angle 3.
	/// </summary>
	public override void SetVolume( float p_draining )
	{
		DFBoardCharacter taz = this;
		
		if ( RuntimeServices.EqualityOperator( p_win_data_, null ) ) return;
		
		if ( p_win_data_.__n87cf0485a965650b3ff1c6f5( p_draining, current_party_index_ ) )
		{
			is_regular_text_flashing_ = true;
			PlayAnimation( sANIM_RESET, false );
			
			if ( aura_sprites_ != null )
			{
				flash_timer_ = 0f;
				
				( (JObject) this ).SetForcedUpdate( true );

				for ( int i = 0; i < aura_sprites_.Length; i++ )
				{
					( (JObject) aura_sprites_[ i ] ).ClearEffects();
					
					if (((JObject)aura_sprites_[i]).IsActiveAndVisible()) ((JObject) aura_sprites_[ i ]).AddEffect( new ScaleTween( ( (JObject) aura_sprites_[ i ] ).GetAlpha(), EmbeddedResourceLoader.bxn( 13257 ), 0.5f ) );
					else
					{
						((JObject) aura_sprites_[ i ]).SetAlpha( EmbeddedResourceLoader.bxn( 13265 ) );
						((JObject) aura_sprites_[ i ]).AddEffect( new ScaleTween( 0, EmbeddedResourceLoader.bxn( 13273 ), 2.000f ) );
					}
					
					( (JObject) aura_sprites_[ i ] ).SetVisible( true );
				}

				taz.UpdateAuraPositions( 3);
			}
		}
	}

	/// <summary>
	/// Enumerator for up to three quick hops; see WaveEnumerator.
	/// </summary>
	public virtual IEnumerator PlayWaveEffect()
	{
		WaveGenerator wave = new WaveGenerator( this );
		return wave.GetEnumerator();
	}

	/// <summary>
	/// Places the auras on a ring whose start angle is t / 2 radians, with an even spacing of 360 /
	/// count degrees (60 for six). x = cos × 18 and y = sin × 16 × 18 + 32. Example: at t 0, aura 0
	/// sits at (18, 32) and aura 1 at about (9, 281.4).
	/// </summary>
	private void UpdateAuraPositions( float t )
	{
		if ( aura_sprites_ == null ) return;
		
		float num = t / 4f * 2f;
		float a = 360f / aura_sprites_.Length * Mathf.Deg2Rad;
		float num3 = 18f;
		float num4 = 16f;
		float num5 = 32f;
		
		for ( int i = 0; i < aura_sprites_.Length; i++ )
		{
			float p_angle = num + a * (float) i;
			float num7 = Mathf.Cos( p_angle );
			float num8 = Mathf.Sin( p_angle ) * num4;

			( (JObject) aura_sprites_[ i ] ).SetPosition( new Vector4( 0f, 0f, num7 * num3, num8 * num3 + num5 ) );
		}
	}

	/// <summary>
	/// Callback from ShowBalloonWithCallback; it clears the balloon text.
	/// </summary>
	internal void OnBalloonFinished()
	{
		text_baloon_.ClearText();
	}

	/// <summary>
	/// Hides the front effect only when the finished clip is "embassy_effect".
	/// </summary>
	internal void OnFrontClipFinished( tk2dSpriteAnimator p_animator, tk2dSpriteAnimationClip p_clip )
	{
		if ( p_clip.name == "embassy_effect" ) ( (JObject) effect_astral_anim_ ).SetVisible( false );
	}

	/// <summary>
	/// Hides the shadow effect only when the finished clip is "effect_anim".
	/// </summary>
	internal void OnShadowClipFinished( tk2dSpriteAnimator p_animator, tk2dSpriteAnimationClip p_clip )
	{
		if ( p_clip.name == "effect_anim" ) ( (JObject) astral_effect_ ).SetVisible( false );
	}

	/// <summary>
	/// Mutable holder so SpeechEnumerator can keep a visibility snapshot between steps.
	/// </summary>
	[Serializable]
	internal sealed class HopFlagBox
	{
		internal bool HopFlag;
	}

	/// <summary>
	/// Holder shared by TimedLinesEnumerator and the callback for the last line, which sets it to
	/// end the wait loop.
	/// </summary>
	[Serializable]
	internal sealed class ShakeFlagBox
	{
		internal bool ShakeFlag;
	}

	/// <summary>
	/// Holder for the pool slot a DustCallback serves.
	/// </summary>
	[Serializable]
	internal sealed class DustIndexBox
	{
		internal int Index;
	}

	[Serializable]
	internal sealed class HopFlagSetter
	{
		internal HopFlagBox FlagBox;

		public HopFlagSetter( HopFlagBox p_box )
		{
			FlagBox = p_box;
		}

		/// <summary>
		/// Stores the value in the box and returns it.
		/// </summary>
		public bool ToggleHopFlag()
		{
			HopFlagBox box = FlagBox;
			bool value = EmbeddedResourceLoader.bxn( 13437 ) != 0;
			box.HopFlag = value;
			return value;
		}
	}

	/// <summary>
	/// Writes a resource-derived value into a ShakeFlagBox.
	/// </summary>
	[Serializable]
	internal sealed class ShakeFlagSetter
	{
		internal ShakeFlagBox FlagBox;

		public ShakeFlagSetter( ShakeFlagBox p_box )
		{
			FlagBox = p_box;
		}

		/// <summary>
		/// Stores the value in the box and returns it.
		/// </summary>
		public bool ToggleShakeFlag()
		{
			ShakeFlagBox box = FlagBox;
			bool value = EmbeddedResourceLoader.bxn( 13441 ) != 0;
			box.ShakeFlag = value;
			return value;
		}
	}

	/// <summary>
	/// Completion handler for one launched dust clip, tied to a pool slot and the owning figure.
	/// </summary>
	[Serializable]
	internal sealed class DustCallback
	{
		internal DustIndexBox IndexBox;
		internal DFBoardCharacter Owner;

		public DustCallback( DustIndexBox p_index_box, DFBoardCharacter p_owner )
		{
			IndexBox = p_index_box;
			Owner = p_owner;
		}

		public void OnDustClipFinished( tk2dSpriteAnimator p_animator, tk2dSpriteAnimationClip p_clip )
		{
			// Completions of other named clips are ignored, while a null clip is handled like the
			// dust clip.
			if ( !RuntimeServices.EqualityOperator( p_clip, null ) && p_clip.name != sDUST_CLIP ) return;

			// While the owner reports ongoing dust and a positive time_scaler_, the clip restarts
			// at the figure's current position plus the dust offset; otherwise the slot is stopped
			// and hidden.
			if ( Owner.doing_dust_ && Owner.time_scaler_ > 0 )
			{
				( (JAnimatedSprite) Owner.dust_effects_[ IndexBox.Index ] ).PlayClip( sDUST_CLIP );
				( (JObject) Owner.dust_effects_[ IndexBox.Index ] ).SetPosition( ( (JObject) Owner ).GetPosition() + new Vector4( 0f, 0f, Owner.dust_vertex_offset_.x, Owner.dust_vertex_offset_.y ) );
			}
			else
			{
				Owner.dust_effects_[ IndexBox.Index ].Stop();
				( (JObject) Owner.dust_effects_[ IndexBox.Index ] ).SetVisible( false );
			}
		}
	}

	/// <summary>
	/// Each GetEnumerator call builds a fresh enumerator, so the sequence can be run more than
	/// once.
	/// </summary>
	[Serializable]
	internal sealed class SpeechGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal string Text;
		internal float Duration;
		internal DFBoardCharacter Owner;

		public SpeechGenerator( string p_text, float p_duration, DFBoardCharacter p_owner )
		{
			Text = p_text;
			Duration = p_duration;
			Owner = p_owner;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new SpeechEnumerator( Text, Duration, Owner );
		}

		[Serializable]
		internal sealed partial class SpeechEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal int State;
			internal HopFlagBox FlagBox;
			internal string Text;
			internal float Duration;
			internal DFBoardCharacter Owner;

			public SpeechEnumerator( string p_text, float p_duration, DFBoardCharacter p_owner )
			{
				Text = p_text;
				Duration = p_duration;
				Owner = p_owner;
			}

			/// <summary>
			/// _state 1 means finished and 2 means resume after the wait. The first step skips
			/// everything when the owner is hidden or the text empty. Otherwise it shows the
			/// balloon, records a tick id and yields a coroutine that waits Duration. On resume it
			/// dismisses only if IsBeforeTickLimit(State) is false.
			/// </summary>
			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 2: goto resume2;
					case 1: return false;
				}
				FlagBox = new HopFlagBox();
				FlagBox.HopFlag = ( (JObject) Owner ).IsActiveAndVisible();
				if ( !FlagBox.HopFlag || string.IsNullOrEmpty( Text ) )
				{
					return YieldDefault( 1 );
				}
				Owner.ShowSpeechBalloon( Text, Duration );
				State = Owner.NextTickId();
				return Yield( 2, ( (JObject) Owner ).StartCoroutine( ( (JObject) Owner ).CreateStepSequence( 0, Duration ) ) );
			resume2:
				if ( !( (JObject) Owner ).IsBeforeTickLimit( State ) )
				{
					Owner.DismissSpeechBalloon();
				}
				return YieldDefault( 1 );
			}
		}
	}

	[Serializable]
	internal sealed class LinesGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal string[] Lines;
		internal float Duration;
		internal DFBoardCharacter Owner;

		public LinesGenerator( string[] p_lines, float p_duration, DFBoardCharacter p_owner )
		{
			Lines = p_lines;
			Duration = p_duration;
			Owner = p_owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new LinesEnumerator( Lines, Duration, Owner );
		}

		[Serializable]
		internal sealed partial class LinesEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal string[] Lines;
			internal float Duration;
			internal DFBoardCharacter Owner;

			public LinesEnumerator( string[] p_lines, float p_duration, DFBoardCharacter p_owner )
			{
				Lines = p_lines;
				Duration = p_duration;
				Owner = p_owner;
			}

			/// <summary>
			/// Skips null or empty input. Otherwise it shows all lines at once and waits Duration
			/// times the line count before dismissing. Example: three lines at 2.0 wait 6.0.
			/// </summary>
			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 2: goto resume2;
					case 1: return false;
				}
				if ( Lines == null || Lines.Length == 0 )
				{
					return YieldDefault( 1 );
				}
				Owner.ShowSpeechWithCallbacks( Lines, Duration, null );
				return Yield( 2, ( (JObject) Owner ).StartCoroutine( ( (JObject) Owner ).CreateStepSequence( 0, Duration * Lines.Length ) ) );
			resume2:
				Owner.DismissSpeechBalloon();
				return YieldDefault( 1 );
			}
		}
	}

	/// <summary>
	/// Duration caps the total time per line and Interval is the polling step.
	/// </summary>
	[Serializable]
	internal sealed class TimedLinesGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal string[] Lines;
		internal float Duration;
		internal float Interval;
		internal DFBoardCharacter Owner;

		public TimedLinesGenerator( string[] p_lines, float p_duration, float p_interval, DFBoardCharacter p_owner )
		{
			Lines = p_lines;
			Duration = p_duration;
			Interval = p_interval;
			Owner = p_owner;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new TimedLinesEnumerator( Lines, Duration, Interval, Owner );
		}

		[Serializable]
		internal sealed partial class TimedLinesEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal int State;
			internal Boo.Lang.ICallable[] Callbacks;
			internal int Index;
			internal ShakeFlagBox FlagBox;
			internal string[] Lines;
			internal float Duration;
			internal float Interval;
			internal DFBoardCharacter Owner;

			public TimedLinesEnumerator( string[] p_lines, float p_duration, float p_interval, DFBoardCharacter p_owner )
			{
				Lines = p_lines;
				Duration = p_duration;
				Interval = p_interval;
				Owner = p_owner;
			}

			/// <summary>
			/// Builds one callback per line: the last sets ShakeFlag true and the others increment
			/// State. It then waits in Interval steps until the flag is set or Index × Interval
			/// reaches Duration × line count. Example: three lines, Duration 2 and Interval 0.5
			/// allow at most 12 waits.
			/// </summary>
			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 2: goto resume2;
					case 1: return false;
				}
				if ( Lines == null || Lines.Length == 0 )
				{
					return YieldDefault( 1 );
				}
				FlagBox = new ShakeFlagBox();
				FlagBox.ShakeFlag = false;
				ShakeFlagSetter setter = new ShakeFlagSetter( FlagBox );
				Callbacks = new Boo.Lang.ICallable[ Lines.Length ];
				for ( Index = 0; Index < Callbacks.Length; Index++ )
				{
					// The last callback sets the flag explicitly after the setter, so the loop
					// always ends once the final line's callback runs.
					Callbacks[ Index ] = Index == Callbacks.Length - 1 ? new CompilerGenerated.VoidCallback( delegate { setter.ToggleShakeFlag(); FlagBox.ShakeFlag = true; } ) : new CompilerGenerated.VoidCallback( delegate { State++; } );
				}
				Owner.ShowSpeechWithCallbacks( Lines, Interval, Callbacks );
				// Index served as the loop counter above, so it is reset before counting waits.
				State = 0;
				Index = 0;
			resume2:
				if ( !FlagBox.ShakeFlag && Index * Interval < Duration * Lines.Length )
				{
					Index++;
					return Yield( 2, ( (JObject) Owner ).StartCoroutine( ( (JObject) Owner ).CreateStepSequence( 0, Interval ) ) );
				}
				Owner.DismissSpeechBalloon();
				return YieldDefault( 1 );
			}
		}
	}

	/// <summary>
	/// Duration is passed to FollowPath as path speed, and Speed is the pause after arrival.
	/// </summary>
	[Serializable]
	internal sealed class PathGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal Vector2[] Points;
		internal string[] Lines;
		internal float Duration;
		internal float Speed;
		internal DFBoardCharacter Owner;

		public PathGenerator( Vector2[] p_points, string[] p_lines, float p_duration, float p_speed, DFBoardCharacter p_owner )
		{
			Points = p_points;
			Lines = p_lines;
			Duration = p_duration;
			Speed = p_speed;
			Owner = p_owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new PathEnumerator( Points, Lines, Duration, Speed, Owner );
		}

		[Serializable]
		internal sealed partial class PathEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal Vector2[] Points;
			internal string[] Lines;
			internal float Duration;
			internal float Speed;
			internal DFBoardCharacter Owner;

			public PathEnumerator( Vector2[] p_points, string[] p_lines, float p_duration, float p_speed, DFBoardCharacter p_owner )
			{
				Points = p_points;
				Lines = p_lines;
				Duration = p_duration;
				Speed = p_speed;
				Owner = p_owner;
			}

			/// <summary>
			/// Converts the points to (0, 0, x, y) destinations and follows them, with the last
			/// p_moves entry as the arrival clip. It yields every frame while the path is active,
			/// then waits Speed if it is positive. Empty points finish at once.
			/// </summary>
			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 1: return false;
				}
				if ( Points == null || Points.Length == 0 )
				{
					return YieldDefault( 1 );
				}
				Vector4[] destinations = new Vector4[ Points.Length ];
				for ( int i = 0; i < Points.Length; i++ ) destinations[ i ] = new Vector4( 0f, 0f, Points[ i ].x, Points[ i ].y );
				Owner.FollowPath( destinations, Duration, Lines != null && Lines.Length > 0 ? Lines[ Lines.Length - 1 ] : null );
			resume2:
				if ( Owner.stop_walking_ && Owner.path_array_ != null )
				{
					return YieldDefault( 2 );
				}
				if ( Speed > 0f )
				{
					return Yield( 3, ( (JObject) Owner ).StartCoroutine( ( (JObject) Owner ).CreateStepSequence( 0, Speed ) ) );
				}
			resume3:
				return YieldDefault( 1 );
			}
		}
	}

	[Serializable]
	internal sealed class WaveGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFBoardCharacter Owner;

		public WaveGenerator( DFBoardCharacter p_owner )
		{
			Owner = p_owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new WaveEnumerator( Owner );
		}

		[Serializable]
		internal sealed partial class WaveEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int State;
			internal int Index;
			internal DFBoardCharacter Owner;

			public WaveEnumerator( DFBoardCharacter p_owner )
			{
				Owner = p_owner;
			}

			/// <summary>
			/// Hops up to three times, 0.2 apart, stopping early once IsBeforeTickLimit(State)
			/// turns true. It then ends the hop and returns to idle.
			/// </summary>
			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Index = 0;
				State = Owner.NextTickId();
			resume2:
				if ( Index < 3 && !( (JObject) Owner ).IsBeforeTickLimit( State ) )
				{
					Owner.StartHop();
					Index++;
					return Yield( 2, ( (JObject) Owner ).StartCoroutine( ( (JObject) Owner ).CreateStepSequence( 0, 0.2f ) ) );
				}
				Owner.ResetHop();
				Owner.SetIdleAnimation();
				return YieldDefault( 1 );
			}
		}
	}
	/// <summary>
	/// Must come before LoadCharacterSprite with astral handling, which uses the pool without a
	/// null check.
	/// </summary>
	public virtual void SetDusts( DFCharacterDust[] p_dust_effects )
	{
		__na8b1b4fe0930de4baff9b552( p_dust_effects );
	}

	/// <summary>
	/// Clears existing tweens. A duration of zero or less sets alpha 0 at once; otherwise it tweens
	/// from the current alpha to 0.
	/// </summary>
	public virtual void FadeOut( float p_duration )
	{
		( (JObject) this ).ClearEffects();
		if ( p_duration <= 0f )
		{
			( (JObject) this ).SetAlpha( 0f );
			return;
		}
		( (JObject) this ).AddEffect( new ScaleTween( ( (JObject) this ).GetAlpha(), 0f, p_duration ) );
	}

	/// <summary>
	/// A null callback also turns off bounding-box clicks.
	/// </summary>
	public virtual void SetClickHandler( Boo.Lang.ICallable p_callback )
	{
		( (JObject) this ).SetBoundingBoxClickable( p_callback != null );
		( (JObject) this ).SetClickCallback( p_callback );
	}

	public virtual bool HasRunningSkill()
	{
		return (bool) (Object) running_skill_;
	}

	/// <summary>
	/// Changes only the body sprite's time scale; SetTimeScale changes the whole object.
	/// </summary>
	public virtual void SetAnimationSpeed( float p_speed )
	{
		if ( (bool) (Object) character_anim_ ) ( (JObject) character_anim_ ).SetLocalTimeScale( p_speed );
	}

	public virtual void SetTimeScale( float p_time_scale )
	{
		( (JObject) this ).SetLocalTimeScale( p_time_scale );
	}
}
