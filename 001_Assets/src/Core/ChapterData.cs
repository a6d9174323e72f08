/*
 * Game data records built from loosely typed Dictionary<string, object> configuration. Each class
 * copies some values into fields in its constructor and, in several cases, keeps the dictionary so
 * later getters can read more keys through DefaultOptions on every call. Keys come from
 * SecondaryResourceLoader.bxs and numeric constants from EmbeddedResourceLoader.bxn.
 * DefaultOptions.cle, ToInt, ToFloat, ToStr and ToRecords do the conversions. Values copied in a
 * constructor are fixed afterwards, while dictionary-backed getters reflect the dictionary as it
 * is when called. Many getters exist twice, under a plain name and a __n name, returning the same
 * value.
 */
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang.Runtime;
namespace Core
{
    /// <summary>
    /// Chapter record built from a monster name, a direction and its source dictionary; the
    /// constructor decodes naming, motion and limit data once, and the getters below read the rest
    /// from _source on demand.
    /// </summary>
    [System.Serializable()]
	public sealed class ChapterData
	{
		/// <summary>
		/// Stored by reference as passed in; later changes by the caller show up here.
		/// </summary>
		private Dictionary<string , SpriteSlot[] > _animations;
		private string _name;
		private string _motionType;
		private string _variant;
		private string _key;
		private string _label;
		private string _monster;
		private int _direction;
		private string _resourceName;
		private int _param;
		private bool _isSpecial;
		private Dictionary<string , object> _firstSection;
		private Dictionary<string , object> _secondSection;
		private Dictionary<string , object> _thirdSection;
		private int _baseMax;
		private int _baseNormal;
		private Dictionary<string , object> _baseCustom;
		private int _limitMax;
		/// <summary>
		/// _limitMax, _normals and _customs are only ever set together at the end of the
		/// constructor, with _normals and _customs of equal length.
		/// </summary>
		private int[] _normals;
		private Dictionary<string , object>[] _customs;
		private Dictionary<string , object> _extraSection;
		private int[] _ids;
		private Dictionary<string , object> _options;
		private string _tag;
		public ChapterData ( string mon , int dirc , Dictionary<string , object> sdata , Dictionary<string , SpriteSlot [ ] > animations ) : base ( )
		{
			this._animations = animations;
			// _source has to be assigned before any getter runs, since Get, Text, Int and Float
			// all read it.
			this._source = sdata;
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 95564 ) ) )
			{
				// The key is stored lowercased; GetCode and GetId hand it back in that form.
				this._key = sdata [ SecondaryResourceLoader.bxs ( 95564 ) ] as string;
				this._key = this._key.ToLower ();
			}
			this._monster = mon;
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 98328 ) ) )
			{
				object obj = sdata [ SecondaryResourceLoader.bxs ( 98328 ) ];
				// A non-string value, such as a number, is converted with Boo's
				// RuntimeServices.Coerce before being stored.
				if ( ! ( ( obj is string ) ) ) obj = Boo.Lang.Runtime.RuntimeServices.Coerce ( obj , typeof ( string ) );
				this._resourceName = ( string ) obj;
			}
			else this._resourceName = mon;
			// Compared after the fallback above, so a monster with no resource key is matched by
			// its own name.
			this._isSpecial = _resourceName == SecondaryResourceLoader.bxs ( 7090 );
			this._direction = dirc;
			// _motionType and _variant start from the same default. The checks below overwrite it
			// in order, so a later match wins: the key at bxs(10274) beats the one at bxs(13241),
			// and a monster name equal to bxs(11724) beats both.
			this._motionType = SecondaryResourceLoader.bxs ( 7116 );
			this._variant = SecondaryResourceLoader.bxs ( 7116 );
			// _variant takes the source value through an as-cast, so a non-string value leaves it
			// null.
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 98339 ) ) ) this._variant = sdata [ SecondaryResourceLoader.bxs ( 98339 ) ] as string;
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 13241 ) ) ) this._motionType = SecondaryResourceLoader.bxs ( 13241 );
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 10274 ) ) ) this._motionType = SecondaryResourceLoader.bxs ( 10274 );
			if ( mon == SecondaryResourceLoader.bxs ( 11724 ) ) this._motionType = SecondaryResourceLoader.bxs ( 11724 );
			// _param stays at int's default of zero unless the key is present.
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 98360 ) ) ) this._param = DefaultOptions.cle ( sdata [ SecondaryResourceLoader.bxs ( 98360 ) ] );
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 98383 ) ) )
			{
				// Everything below hangs off this sub-dictionary; a value that is not a
				// Dictionary<string, object> becomes null here.
				Dictionary<string , object> adata = sdata [ SecondaryResourceLoader.bxs ( 98383 ) ] as Dictionary<string , object>;
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98410 ) ) )
				{
					Dictionary<string , object> object1 = adata [ SecondaryResourceLoader.bxs ( 98410 ) ] as Dictionary<string , object>;
					// These three keys are read with the indexer, so once the sub-dictionary at
					// bxs(98410) exists they are required and a missing one throws
					// KeyNotFoundException.
					this._baseMax = DefaultOptions.cle ( object1 [ SecondaryResourceLoader.bxs ( 97745 ) ] );
					this._baseNormal = DefaultOptions.cle ( object1 [ SecondaryResourceLoader.bxs ( 98437 ) ] );
					this._baseCustom = object1 [ SecondaryResourceLoader.bxs ( 98448 ) ] as Dictionary<string , object>;
				}
				// Each section is optional and stays null when absent or of another type.
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98461 ) ) ) this._firstSection = adata [ SecondaryResourceLoader.bxs ( 98461 ) ] as Dictionary<string , object>;
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98486 ) ) ) this._secondSection = adata [ SecondaryResourceLoader.bxs ( 98486 ) ] as Dictionary<string , object>;
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98517 ) ) ) this._thirdSection = adata [ SecondaryResourceLoader.bxs ( 98517 ) ] as Dictionary<string , object>;
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98538 ) ) ) this._extraSection = adata [ SecondaryResourceLoader.bxs ( 98538 ) ] as Dictionary<string , object>;
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98573 ) ) )
				{
					// The as-cast only accepts a real Dictionary<string, object>[]; any other
					// collection type leaves list null and _ids unset.
					Dictionary<string , object>[] list = adata [ SecondaryResourceLoader.bxs ( 98573 ) ] as Dictionary<string , object>[];
					// _ids is built only when the array is longer than bxn(57917); otherwise it
					// stays null.
					if ( ! Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( list , null ) ) if ( ( list as System.Array ).Length > EmbeddedResourceLoader.bxn ( 57917 ) )
					{
						this._ids = new int [ ( list as System.Array ).Length ];
						for ( int i = EmbeddedResourceLoader.bxn ( 57921 ) ; i < ( list as System.Array ).Length ; i += EmbeddedResourceLoader.bxn ( 57925 ) )
						{
							Dictionary<string , object> object2 = list [ i ];
							// Each record must carry the key at bxs(19281); a missing one throws
							// from the indexer.
							_ids [ i ] = DefaultOptions.cle ( object2 [ SecondaryResourceLoader.bxs ( 19281 ) ] );
						}
					}
				}
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98606 ) ) )
				{
					Dictionary<string , object> object3 = adata [ SecondaryResourceLoader.bxs ( 98606 ) ] as Dictionary<string , object>;
					// The is test also fails on null, so a missing or mistyped entry skips the
					// whole limit block.
					if ( object3 is Dictionary<string , object> )
					{
						// lmax keeps the bxn(57929) default when the limit dictionary has no entry
						// at bxs(97745).
						int lmax = EmbeddedResourceLoader.bxn ( 57929 );
						if ( object3.ContainsKey ( SecondaryResourceLoader.bxs ( 97745 ) ) ) lmax = DefaultOptions.cle ( object3 [ SecondaryResourceLoader.bxs ( 97745 ) ] );
						int [ ] norms = null;
						if ( object3.ContainsKey ( SecondaryResourceLoader.bxs ( 98437 ) ) ) norms = DefaultOptions.stm ( object3 [ SecondaryResourceLoader.bxs ( 98437 ) ] );
						Dictionary<string , object>[] customs = null;
						if ( object3.ContainsKey ( SecondaryResourceLoader.bxs ( 98448 ) ) ) customs = object3 [ SecondaryResourceLoader.bxs ( 98448 ) ] as Dictionary<string , object>[];
						// All four conditions must hold before anything is stored: lmax is at
						// least bxn(57933), and both arrays are present and of equal length, so
						// _normals[i] and _customs[i] always pair up. On any failure the three
						// fields keep their defaults.
						if ( lmax >= EmbeddedResourceLoader.bxn ( 57933 ) ) if ( ! Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( norms , null ) ) if ( ! Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( customs , null ) ) if ( norms.Length == customs.Length )
									{
										_limitMax = lmax;
										_customs = customs;
										_normals = norms;
									}
					}
				}
			}
		}

        private Dictionary<string , object> _source;

        /// <summary>
        /// All dictionary-backed getters route through here; missing keys are left to
        /// DefaultOptions.Get.
        /// </summary>
        private object Get ( string key ) { return DefaultOptions.Get ( _source , key ); }

        private string Text ( string key ) { return DefaultOptions.ToStr ( _source , key ); }

        private int Int ( string key ) { return DefaultOptions.ToInt ( Get ( key ) ); }

        private float Float ( string key ) { return DefaultOptions.ToFloat ( Get ( key ) ); }

        /// <summary>
        /// GetCode and GetId return the same value: the lowercased key when one was given, else the
        /// monster name.
        /// </summary>
        public string GetCode ( ) { return _key != null ? _key : _monster; }

        public string GetId ( ) { return _key != null ? _key : _monster; }

        /// <summary>
        /// Falls back to the constructor's direction when the source has no value at bxs(101336).
        /// </summary>
        public int GetIndex ( ) { return Get ( SecondaryResourceLoader.bxs ( 101336 ) ) == null ? _direction : Int ( SecondaryResourceLoader.bxs ( 101336 ) ); }

        public int GetQuality ( ) { return Int ( SecondaryResourceLoader.bxs ( 101540 ) ); }

        /// <summary>
        /// Text is looked up twice; when it yields null the resource name from the constructor is
        /// used.
        /// </summary>
        public string GetBossName ( ) { return Text ( SecondaryResourceLoader.bxs ( 101012 ) ) != null ? Text ( SecondaryResourceLoader.bxs ( 101012 ) ) : _resourceName; }

        public float GetBossHp ( ) { return Float ( SecondaryResourceLoader.bxs ( 101024 ) ); }

        public int GetFirstProgress ( ) { return Int ( SecondaryResourceLoader.bxs ( 101492 ) ); }

        public int GetSecondProgress ( ) { return Int ( SecondaryResourceLoader.bxs ( 101504 ) ); }

        public int GetThirdProgress ( ) { return Int ( SecondaryResourceLoader.bxs ( 101516 ) ); }

        public int __n83891d7fe85c33e52c8b4e58 ( ) { return GetFirstProgress ( ); }

        public int __ne7cf46a078fed4fafd0b5e3a ( ) { return GetSecondProgress ( ); }

        public int __n92de4f26e58b78f2326b1093 ( ) { return GetThirdProgress ( ); }

        /// <summary>
        /// Sums the three progress values, divides by 60 and clamps to 0..1: progress 10, 20 and 15
        /// give 45 / 60 = 0.75, while 30, 30 and 10 give 70 / 60, clamped to 1.
        /// </summary>
        public float __n465a2bc90d4b81f7bbea3071 ( ) { return Mathf.Clamp01 ( ( GetFirstProgress ( ) + GetSecondProgress ( ) + GetThirdProgress ( ) ) / 60f ); }

        public int __nc555eab45d08845ae9f10d45 ( ) { return GetIndex ( ); }

        /// <summary>
        /// Prefers the text at bxs(101600) and falls back to the constructor's key, which may be
        /// null.
        /// </summary>
        public string __n9652595f37edd08c51dfa265 ( ) { return Text ( SecondaryResourceLoader.bxs ( 101600 ) ) != null ? Text ( SecondaryResourceLoader.bxs ( 101600 ) ) : _key; }

        /// <summary>
        /// Stage records for a mode: when the value at bxs(101684) is itself a dictionary it is
        /// keyed by mode; otherwise the value is taken as one shared record list for every mode.
        /// </summary>
        private Dictionary<string , object> [ ] Stages ( string mode )
        {
            object stages = Get ( SecondaryResourceLoader.bxs ( 101684 ) );
            Dictionary<string , object> byMode = stages as Dictionary<string , object>;
            // A null or empty mode uses the bxs(101048) entry, and so does a mode with no entry of
            // its own, so asking for a mode the data lacks returns the bxs(101048) list rather
            // than nothing.
            if ( byMode != null ) return DefaultOptions.ToRecords ( DefaultOptions.Get ( byMode , string.IsNullOrEmpty ( mode ) ? SecondaryResourceLoader.bxs ( 101048 ) : mode ) != null ? DefaultOptions.Get ( byMode , string.IsNullOrEmpty ( mode ) ? SecondaryResourceLoader.bxs ( 101048 ) : mode ) : DefaultOptions.Get ( byMode , SecondaryResourceLoader.bxs ( 101048 ) ) );
            return DefaultOptions.ToRecords ( stages );
        }

        public Dictionary<string , object> Stage ( int index , string mode )
        {
            Dictionary<string , object> [ ] stages = Stages ( mode );
            // Out-of-range indexes, including negatives, give null instead of throwing.
            return index >= 0 && index < stages.Length ? stages [ index ] : null;
        }

        public int GetStageCount ( string mode ) { return Stages ( mode ).Length; }

        /// <summary>
        /// -1 marks an out-of-range index.
        /// </summary>
        public int GetStageId ( int index , string mode ) { Dictionary<string , object> stage = Stage ( index , mode ); return stage == null ? -1 : DefaultOptions.ToInt ( DefaultOptions.Get ( stage , SecondaryResourceLoader.bxs ( 101324 ) ) ); }

        public int __n67586e98fad27da0b9968bc0 ( int index , string mode ) { return GetStageId ( index , mode ); }

        /// <summary>
        /// Stage may return null here; that result is passed straight to DefaultOptions.Get.
        /// </summary>
        public int GetStageEnergy ( int index , string mode ) { return DefaultOptions.ToInt ( DefaultOptions.Get ( Stage ( index , mode ) , SecondaryResourceLoader.bxs ( 101180 ) ) ); }

        public int __n4bf5122f344554c53bde2ebb ( int index , string mode ) { return GetStageEnergy ( index , mode ); }

        public int __n084fed08b978af4d7d196a74 ( int index , string mode ) { return GetStageId ( index , mode ); }

        public string [ ] GetStageRestrictions ( int index , string mode )
        {
            object raw = DefaultOptions.Get ( Stage ( index , mode ) , SecondaryResourceLoader.bxs ( 101576 ) );
            string [ ] names = raw as string [ ];
            // Accepts either a string[] or an object[], converting each element with
            // Convert.ToString.
            if ( names == null && raw is object [ ] ) names = System.Array.ConvertAll ( ( object [ ] ) raw , new System.Converter<object , string> ( System.Convert.ToString ) );
            // Never returns null: anything else, including a missing stage, yields an empty array.
            return names != null ? names : new string [ 0 ];
        }

        public string [ ] __n68aa2e2ee5dff96e3355e6c7 ( int index , string mode ) { return GetStageRestrictions ( index , mode ); }

        public Dictionary<string , object> [ ] GetRewards ( int index , string mode ) { return DefaultOptions.ToRecords ( DefaultOptions.Get ( Stage ( index , mode ) , SecondaryResourceLoader.bxs ( 101660 ) ) ); }

        public Dictionary<string , object> [ ] __ndc0e9c3658a1a3ed1ec94274 ( int index , string mode ) { return GetRewards ( index , mode ); }

        /// <summary>
        /// Quest fields live in the sub-dictionary at bxs(101552) when it exists; otherwise the
        /// whole source dictionary is searched.
        /// </summary>
        private Dictionary<string , object> Quest { get { return ( Get ( SecondaryResourceLoader.bxs ( 101552 ) ) as Dictionary<string , object> ) != null ? Get ( SecondaryResourceLoader.bxs ( 101552 ) ) as Dictionary<string , object> : _source; } }

        private float QuestFloat ( string key ) { return DefaultOptions.ToFloat ( DefaultOptions.Get ( Quest , key ) ); }

        private Dictionary<string , object> QuestMap ( string key ) { return DefaultOptions.Get ( Quest , key ) as Dictionary<string , object>; }

        /// <summary>
        /// Each of these reads one float from Quest; absent keys are left to
        /// DefaultOptions.ToFloat.
        /// </summary>
        public float hp_after_combat_for_first ( ) { return QuestFloat ( SecondaryResourceLoader.bxs ( 101264 ) ); }

        public float hp_after_combat_for_second ( ) { return QuestFloat ( SecondaryResourceLoader.bxs ( 101276 ) ); }

        public float hp_after_combat_for_third ( ) { return QuestFloat ( SecondaryResourceLoader.bxs ( 101288 ) ); }

        public float hp_after_combat_for_fourth ( ) { return QuestFloat ( SecondaryResourceLoader.bxs ( 101300 ) ); }

        /// <summary>
        /// Reads the same key as GetBossHp, but from Quest, so the two differ only when the quest
        /// sub-dictionary exists.
        /// </summary>
        public float boss_hp_after_combat ( ) { return QuestFloat ( SecondaryResourceLoader.bxs ( 101024 ) ); }

        /// <summary>
        /// Two levels: the map at bxs(101144) is looked up in Quest, then the enemy name is looked
        /// up inside it.
        /// </summary>
        public float enemy_party_hp_at_conclusion_of_battle ( string enemy ) { return DefaultOptions.ToFloat ( DefaultOptions.Get ( QuestMap ( SecondaryResourceLoader.bxs ( 101144 ) ) , enemy ) ); }

        public Dictionary<string , object> reward_for_first ( ) { return QuestMap ( SecondaryResourceLoader.bxs ( 101612 ) ); }

        public Dictionary<string , object> reward_for_second ( ) { return QuestMap ( SecondaryResourceLoader.bxs ( 101624 ) ); }

        public Dictionary<string , object> reward_for_third ( ) { return QuestMap ( SecondaryResourceLoader.bxs ( 101636 ) ); }

        public Dictionary<string , object> reward_for_fourth ( ) { return QuestMap ( SecondaryResourceLoader.bxs ( 101648 ) ); }

        public Dictionary<string , object> boss_reward ( ) { return QuestMap ( SecondaryResourceLoader.bxs ( 101036 ) ); }

        public Dictionary<string , object> enemy_reward ( string enemy ) { return DefaultOptions.Get ( QuestMap ( SecondaryResourceLoader.bxs ( 101168 ) ) , enemy ) as Dictionary<string , object>; }

        public object level_id_for_fourth ( ) { return DefaultOptions.Get ( Quest , SecondaryResourceLoader.bxs ( 101384 ) ); }

        public object enemy_level_id ( ) { return DefaultOptions.Get ( Quest , SecondaryResourceLoader.bxs ( 101156 ) ); }

        public int floor_number ( ) { return DefaultOptions.ToInt ( DefaultOptions.Get ( Quest , SecondaryResourceLoader.bxs ( 101204 ) ) ); }

        /// <summary>
        /// Returns null when the key is absent; otherwise the raw value is converted by
        /// DefaultOptions.stm.
        /// </summary>
        public int [ ] item_type_per_battle ( ) { object raw = DefaultOptions.Get ( Quest , SecondaryResourceLoader.bxs ( 101348 ) ); return raw == null ? null : DefaultOptions.stm ( raw ); }
    }
    /// <summary>
    /// Timed product record: the constructor reads all fields at once, and progress, remaining
    /// duration and reward info are computed from them.
    /// </summary>
    [System.Serializable()]
	public sealed class ProductEntry
	{
		private int _cid;
		private string _name;
		private int _posX;
		private int _posY;
		private int _length;
		private int _width;
		private int _height;
		private string _action;
		private string _tag;
		/// <summary>
		/// Every key except the one at bxs(98690) is read with the indexer and is therefore
		/// required; a missing one throws KeyNotFoundException.
		/// </summary>
		public ProductEntry ( Dictionary<string , object> dic ) : base ( )
		{
			_cid = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98625 ) ] );
			_name = dic [ SecondaryResourceLoader.bxs ( 17266 ) ] as string;
			_posX = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98636 ) ] );
			_posY = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98661 ) ] );
			// _length is optional and falls back to bxn(58017).
			if ( dic.ContainsKey ( SecondaryResourceLoader.bxs ( 98690 ) ) ) _length = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98690 ) ] );
			else _length = EmbeddedResourceLoader.bxn ( 58017 );
			_width = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98727 ) ] );
			_height = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98762 ) ] );
			_action = dic [ SecondaryResourceLoader.bxs ( 98801 ) ] as string;
			_tag = dic [ SecondaryResourceLoader.bxs ( 19272 ) ] as string;
		}

        public int GetId ( ) { return _cid; }

        public string GetRewardType ( ) { return _action; }

        public string __n9652595f37edd08c51dfa265 ( ) { return _tag; }

        public int __nc555eab45d08845ae9f10d45 ( ) { return _posX; }

        public int __n01ba4719c80b6fe911b091a7 ( ) { return _posY; }

        /// <summary>
        /// Width over length, clamped: width 3 and length 4 give 0.75; a length of zero or less
        /// gives 0 instead of dividing.
        /// </summary>
        public float GetProgress ( ) { return _length <= 0 ? 0f : Mathf.Clamp01 ( ( float ) _width / _length ); }

        /// <summary>
        /// startedAt is in Unix seconds; zero or less means not started, and the full _height is
        /// returned.
        /// </summary>
        public int GetDuration ( int startedAt )
        {
            if ( startedAt <= 0 ) return _height;
            int now = ( int ) ( System.DateTime.UtcNow - new System.DateTime ( 1970 , 1 , 1 ) ).TotalSeconds;
            // Remaining seconds, never negative: started at 1000 with _height 300, it returns 100
            // at 1200 and 0 from 1300 on.
            return Mathf.Max ( 0 , startedAt + _height - now );
        }

        public Dictionary<string , object> GetRewardInfo ( int startedAt )
        {
            // A new dictionary is built on every call, so callers may change it freely.
            Dictionary<string , object> reward = new Dictionary<string , object> ( );
            reward [ SecondaryResourceLoader.bxs ( 101732 ) ] = _action;
            // The amount is _width once started and _length before that.
            reward [ SecondaryResourceLoader.bxs ( 101000 ) ] = startedAt > 0 ? _width : _length;
            reward [ SecondaryResourceLoader.bxs ( 101432 ) ] = _name;
            return reward;
        }
    }
    /// <summary>
    /// Record with a numeric id, a category tag, a sort order and a data dictionary from which
    /// reward, target and progress are read.
    /// </summary>
    [System.Serializable()]
	public sealed class ExtraRecord
	{
		private int _order;
		private int _cid;
		private Dictionary<string , object> _data;
		private string _tag;
		/// <summary>
		/// All four keys are read with the indexer and are required.
		/// </summary>
		public ExtraRecord ( Dictionary<string , object> dic ) : base ( )
		{
			_cid = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98836 ) ] );
			_data = dic [ SecondaryResourceLoader.bxs ( 17266 ) ] as Dictionary<string , object>;
			_tag = dic [ SecondaryResourceLoader.bxs ( 19272 ) ] as string;
			_order = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98861 ) ] );
		}

        public int __nffe679bb831c95b67dc17819 ( ) { return _cid; }

        public int GetQuestType ( ) { return _cid; }

        public string GetCategory ( ) { return _tag; }

        public string __n4bf5122f344554c53bde2ebb ( ) { return _tag; }

        public int __nc555eab45d08845ae9f10d45 ( ) { return _order; }

        public Dictionary<string , object> __n8f11b05da785e43e713d0377 ( ) { return _data; }

        /// <summary>
        /// Prefers the nested reward dictionary at bxs(101600), falling back to the whole data
        /// dictionary.
        /// </summary>
        public Dictionary<string , object> GetRewardInfo ( ) { return ( DefaultOptions.Get ( _data , SecondaryResourceLoader.bxs ( 101600 ) ) as Dictionary<string , object> ) != null ? DefaultOptions.Get ( _data , SecondaryResourceLoader.bxs ( 101600 ) ) as Dictionary<string , object> : _data; }

        public int GetTarget ( ) { return DefaultOptions.ToInt ( DefaultOptions.Get ( _data , SecondaryResourceLoader.bxs ( 101696 ) ) ); }

        public float GetProgress ( )
        {
            int target = GetTarget ( );
            // Current value over target, clamped: 5 of 20 gives 0.25, 30 of 20 gives 1, and a
            // target of zero or less gives 0.
            return target <= 0 ? 0f : Mathf.Clamp01 ( DefaultOptions.ToFloat ( DefaultOptions.Get ( _data , SecondaryResourceLoader.bxs ( 101072 ) ) ) / target );
        }
    }
    /// <summary>
    /// Rule parsed from a command string: the constructor matches the command against a list of
    /// markers and, by the first one found, sets a motion type plus one numeric or destination
    /// parameter taken from the text after the marker.
    /// </summary>
    [System.Serializable()]
	public sealed class RewardRule
	{
		private string _command;
		private string _motionType;
		private int _cutsceneId;
		private int _animationId;
		private string _destination;
		private string _moveMode;
		private int _distance;
		private int _speed;
		private Dictionary<string , object> _data;
		public RewardRule ( Dictionary<string , object> dic ) : base ( )
		{
			// Numeric parameters start at bxn defaults, so a branch that does not set them leaves
			// known values.
			_cutsceneId = EmbeddedResourceLoader.bxn ( 58173 );
			_animationId = EmbeddedResourceLoader.bxn ( 58177 );
			_distance = EmbeddedResourceLoader.bxn ( 58181 );
			_speed = EmbeddedResourceLoader.bxn ( 58185 );
			_command = dic [ SecondaryResourceLoader.bxs ( 99376 ) ] as string;
			_data = dic [ SecondaryResourceLoader.bxs ( 17266 ) ] as Dictionary<string , object>;
			// The branches are tried in order and the first marker found wins, so a command
			// containing two markers is classified by the earlier check.
			if ( _command.IndexOf ( SecondaryResourceLoader.bxs ( 99387 ) ) >= EmbeddedResourceLoader.bxn ( 58189 ) )
			{
				// Substring drops as many leading characters as the marker is long, so the
				// parameter is the text after the marker only when the marker sits at the start of
				// the command.
				string stype = _command.Substring ( SecondaryResourceLoader.bxs ( 99387 ).Length );
				_motionType = SecondaryResourceLoader.bxs ( 10274 );
				_cutsceneId = DefaultOptions.cle ( stype );
			}
			else if ( _command.IndexOf ( SecondaryResourceLoader.bxs ( 99412 ) ) >= EmbeddedResourceLoader.bxn ( 58193 ) )
			{
				string stype = _command.Substring ( SecondaryResourceLoader.bxs ( 99412 ).Length );
				_motionType = SecondaryResourceLoader.bxs ( 98872 );
				_animationId = DefaultOptions.cle ( stype );
			}
			else if ( _command.IndexOf ( SecondaryResourceLoader.bxs ( 99449 ) ) >= EmbeddedResourceLoader.bxn ( 58197 ) )
			{
				_motionType = SecondaryResourceLoader.bxs ( 93928 );
				_destination = _command.Substring ( SecondaryResourceLoader.bxs ( 99449 ).Length );
				// The three destination branches share a motion type and differ only in _moveMode.
				_moveMode = SecondaryResourceLoader.bxs ( 7116 );
			}
			else if ( _command.IndexOf ( SecondaryResourceLoader.bxs ( 99476 ) ) >= EmbeddedResourceLoader.bxn ( 58201 ) )
			{
				_motionType = SecondaryResourceLoader.bxs ( 93928 );
				_destination = _command.Substring ( SecondaryResourceLoader.bxs ( 99507 ).Length );
				_moveMode = SecondaryResourceLoader.bxs ( 16649 );
			}
			else if ( _command.IndexOf ( SecondaryResourceLoader.bxs ( 99540 ) ) >= EmbeddedResourceLoader.bxn ( 58205 ) )
			{
				_motionType = SecondaryResourceLoader.bxs ( 93928 );
				_destination = _command.Substring ( SecondaryResourceLoader.bxs ( 99561 ).Length );
				_moveMode = SecondaryResourceLoader.bxs ( 16668 );
			}
			else if ( _command.IndexOf ( SecondaryResourceLoader.bxs ( 99584 ) ) >= EmbeddedResourceLoader.bxn ( 58209 ) )
			{
				_motionType = SecondaryResourceLoader.bxs ( 8022 );
				// The distance and speed branches parse the rest of the command as an int through
				// DefaultOptions.cle.
				_distance = DefaultOptions.cle ( _command.Substring ( SecondaryResourceLoader.bxs ( 99584 ).Length ) );
			}
			else if ( _command.IndexOf ( SecondaryResourceLoader.bxs ( 98906 ) ) >= EmbeddedResourceLoader.bxn ( 58213 ) )
			{
				_motionType = SecondaryResourceLoader.bxs ( 6658 );
				_speed = DefaultOptions.cle ( _command.Substring ( SecondaryResourceLoader.bxs ( 98906 ).Length ) );
			}
			else if ( _command.IndexOf ( SecondaryResourceLoader.bxs ( 99601 ) ) >= EmbeddedResourceLoader.bxn ( 58217 ) )
			{
				_motionType = SecondaryResourceLoader.bxs ( 98995 );
				_distance = DefaultOptions.cle ( _command.Substring ( SecondaryResourceLoader.bxs ( 99601 ).Length ) );
			}
			else if ( _command.IndexOf ( SecondaryResourceLoader.bxs ( 98936 ) ) >= EmbeddedResourceLoader.bxn ( 58221 ) )
			{
				_motionType = SecondaryResourceLoader.bxs ( 98921 );
				_speed = DefaultOptions.cle ( _command.Substring ( SecondaryResourceLoader.bxs ( 98936 ).Length ) );
			}
			else if ( _command.IndexOf ( SecondaryResourceLoader.bxs ( 99628 ) ) >= EmbeddedResourceLoader.bxn ( 58225 ) )
			{
				_motionType = SecondaryResourceLoader.bxs ( 98953 );
				_distance = DefaultOptions.cle ( _command.Substring ( SecondaryResourceLoader.bxs ( 99628 ).Length ) );
			}
			else
			{
				// An unmatched command is logged as an error and the object is still built, with
				// _motionType null and the numeric defaults kept.
				UnityEngine.Debug.LogError ( Boo.Lang.Runtime.RuntimeServices.op_Addition ( SecondaryResourceLoader.bxs ( 99651 ) , _command ) );
			}
		}

        private object Get ( string key ) { return DefaultOptions.Get ( _data , key ); }

        public string GetId ( ) { return _command; }

        public int GetCutsceneId ( ) { return _cutsceneId; }

        public object GetOption ( string key ) { return Get ( key ); }

        public string getCode ( ) { return _motionType; }

        public string __nc555eab45d08845ae9f10d45 ( ) { return _motionType; }

        /// <summary>
        /// The title key from _data, or the raw command when that key is absent, is passed through
        /// LocaleSettings.ens().GetString for the localized text.
        /// </summary>
        public string GetTitle ( ) { return LocaleSettings.ens ( ).GetString ( DefaultOptions.ToStr ( _data , SecondaryResourceLoader.bxs ( 101720 ) ) != null ? DefaultOptions.ToStr ( _data , SecondaryResourceLoader.bxs ( 101720 ) ) : _command ); }

        public string getDesc ( ) { return LocaleSettings.ens ( ).GetString ( DefaultOptions.ToStr ( _data , SecondaryResourceLoader.bxs ( 101108 ) ) != null ? DefaultOptions.ToStr ( _data , SecondaryResourceLoader.bxs ( 101108 ) ) : _command ); }

        /// <summary>
        /// Reward data is the nested dictionary at bxs(101600) when present, else the whole _data;
        /// getRewards returns the same.
        /// </summary>
        public Dictionary<string , object> GetRewardData ( ) { return ( Get ( SecondaryResourceLoader.bxs ( 101600 ) ) as Dictionary<string , object> ) != null ? Get ( SecondaryResourceLoader.bxs ( 101600 ) ) as Dictionary<string , object> : _data; }

        public Dictionary<string , object> getRewards ( ) { return GetRewardData ( ); }

        public string getGuild ( ) { return DefaultOptions.ToStr ( _data , SecondaryResourceLoader.bxs ( 101228 ) ); }

        public bool getNeedGather ( ) { return DefaultOptions.ToBool ( Get ( SecondaryResourceLoader.bxs ( 101216 ) ) ); }

        public string getTargetQuestId ( ) { return DefaultOptions.ToStr ( _data , SecondaryResourceLoader.bxs ( 101696 ) ); }
    }
    /// <summary>
    /// Stage group record; the two position lists are copied into ObscuredInt lists, so their
    /// values are held in that type rather than as plain ints.
    /// </summary>
    [System.Serializable()]
	public sealed class StageGroup
	{
		private string _id;
		private List<string> _mapDataNames;
		private List < CodeStage.AntiCheat.ObscuredTypes.ObscuredInt > fileOrders;
		private List < CodeStage.AntiCheat.ObscuredTypes.ObscuredInt > initialX;
		private List<ItemCell[]> _metaDataList;
		private float _startXPos;
		private int _mapWidth;
		public StageGroup ( string id , List<string> mapDataNames , List<int> xpos , List<int> zpos , List<ItemCell[]> metaDataList , float startXPos ) : base ( )
		{
			_id = id;
			_mapDataNames = mapDataNames;
			_metaDataList = metaDataList;
			_startXPos = startXPos;
			int i =  default( int );
			if ( ! Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( xpos , null ) )
			{
				// Each int converts implicitly to ObscuredInt on Add; a null input list leaves the
				// matching field null.
				fileOrders = new List<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> ();
				for ( i = EmbeddedResourceLoader.bxn ( 58237 ) ; i < xpos.Count ; i += EmbeddedResourceLoader.bxn ( 58241 ) )
				{
					fileOrders.Add ( xpos [ i ] );
				}
			}
			if ( ! Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( zpos , null ) )
			{
				initialX = new List<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> ();
				for ( i = EmbeddedResourceLoader.bxn ( 58245 ) ; i < zpos.Count ; i += EmbeddedResourceLoader.bxn ( 58249 ) )
				{
					initialX.Add ( zpos [ i ] );
				}
			}
		}

        public string GetId ( ) { return _id; }

        public int GetNumber ( ) { return _mapDataNames == null ? 0 : _mapDataNames.Count; }

        /// <summary>
        /// Hands back a new empty list when none was given, so callers can iterate without a null
        /// check; the new list is not stored.
        /// </summary>
        public List<ItemCell [ ] > GetRewards ( ) { return _metaDataList != null ? _metaDataList : new List<ItemCell [ ] > ( ); }
    }
    /// <summary>
    /// One cell of map data with a layer depth.
    /// </summary>
    [System.Serializable()]
	public sealed class ItemCell
	{
		private Dictionary<string , object> map_data;
		private int _layer_depth;
		public ItemCell ( Dictionary<string , object> map_data , int layer_depth ) : base ( )
		{
			this.map_data = map_data;
			this._layer_depth = layer_depth;
		}

        /// <summary>
        /// Each getter looks up map_data afresh, so changes to that dictionary show through.
        /// </summary>
        public int getLvNum ( ) { return DefaultOptions.ToInt ( DefaultOptions.Get ( map_data , SecondaryResourceLoader.bxs ( 101408 ) ) ); }

        public Dictionary<string , object> getResult ( ) { return DefaultOptions.Get ( map_data , SecondaryResourceLoader.bxs ( 101588 ) ) as Dictionary<string , object>; }

        public int GetPrice ( ) { return DefaultOptions.ToInt ( DefaultOptions.Get ( map_data , SecondaryResourceLoader.bxs ( 101468 ) ) ); }

        public object GetRewards ( ) { return DefaultOptions.Get ( map_data , SecondaryResourceLoader.bxs ( 101660 ) ); }
    }
    /// <summary>
    /// Placement record: stores the constructor values as they are, with _download_id set to a bxn
    /// default first.
    /// </summary>
    [System.Serializable()]
	public sealed class SpriteSlot
	{
		private int _type;
		private int _walk_type;
		private UnityEngine.Vector2 _position;
		private int _method;
		private int _direction;
		private string _id;
		private float ReservationX;
		private string[] allowArea;
		private int _download_id;
		private Dictionary < string , object> [ ] scripts;
		public SpriteSlot ( int type , int walk_type , UnityEngine.Vector2 position , int method  , string id, int direction , float RX, string[] area ) : base ( )
		{
			_download_id = EmbeddedResourceLoader.bxn ( 58253 );
			this._type = type;
			this._walk_type = walk_type;
			this._position = position;
			this._direction = direction;
			this._method = method;
			this._id = id;
			this.ReservationX = RX;
			this.allowArea = area;
		}
    }
    /// <summary>
    /// Only the position list is created; the mirror and rotation fields keep false and null.
    /// </summary>
    [System.Serializable()]
	public sealed class PathSet
	{
		private List<UnityEngine.Vector2 [ ] > _pos_array;
		private bool hasMirror;
		private UnityEngine.Vector2 [ ] mirrorPos;
		private bool hasCenterRot;
		private UnityEngine.Vector2 [ ] centerRotPos;
		public PathSet ( ) : base ( )
		{
			_pos_array = new List<UnityEngine.Vector2 [ ] > ( );
		}
    }
    /// <summary>
    /// Wave timing record: the timer limit and both time lists are held as ObscuredInt and
    /// ObscuredFloat, converted implicitly from the plain values passed in.
    /// </summary>
    [System.Serializable()]
	public sealed class WaveData
	{
		private string _stage_cid;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _timer_limit;
		private List < CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat > _packet_times;
		private List < CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat > _survival_times;
		public WaveData ( string stage_cid , int timer_limit , List<float> packet_times , List<float> survival_times ) : base ( )
		{
			this._stage_cid = stage_cid;
			// Assigning an int to an ObscuredInt field uses the type's implicit conversion.
			this._timer_limit = timer_limit;
			int i;
			if ( ! Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( packet_times , null ) )
			{
				this._packet_times = new List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> ();
				for ( i = EmbeddedResourceLoader.bxn ( 58313 ) ; i < packet_times.Count ; i += EmbeddedResourceLoader.bxn ( 58317 ) )
				{
					this._packet_times.Add ( packet_times [ i ] );
				}
			}
			if ( ! Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( survival_times , null ) )
			{
				this._survival_times = new List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> ();
				for ( i = EmbeddedResourceLoader.bxn ( 58321 ) ; i < survival_times.Count ; i += EmbeddedResourceLoader.bxn ( 58325 ) )
				{
					this._survival_times.Add ( survival_times [ i ] );
				}
			}
		}

        public string __nc555eab45d08845ae9f10d45 ( ) { return _stage_cid; }

        public int __n8f11b05da785e43e713d0377 ( ) { return _timer_limit; }

        /// <summary>
        /// Column 0 selects the packet times and any other value the survival times. Level is
        /// clamped to the list, so with three entries level 5 reads index 2 and level -1 reads
        /// index 0; a null or empty list gives 0.
        /// </summary>
        public float __n9652595f37edd08c51dfa265 ( int level , int column )
        {
            List<CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat> row = column == 0 ? _packet_times : _survival_times;
            if ( row == null || row.Count == 0 ) return 0f;
            return row [ Mathf.Clamp ( level , 0 , row.Count - 1 ) ];
        }

        /// <summary>
        /// Returns the first index whose packet time is at least time: with times 10, 20 and 30,
        /// time 15 gives 1, and time 40 falls through to the last index, 2.
        /// </summary>
        public int GetLayerIndex ( int time , string mode )
        {
            // No packet times gives 0; an empty list reaches the last line and gives -1.
            if ( _packet_times == null ) return 0;
            for ( int i = 0 ; i < _packet_times.Count ; i++ ) if ( _packet_times [ i ] >= time ) return i;
            return _packet_times.Count - 1;
        }
    }
    /// <summary>
    /// Mission record with three construction paths: a full parameter list, a form taking two
    /// dictionaries, a destination and a delay, and a name-only form; FromData builds the first
    /// kind from a dictionary and keeps that dictionary for the text and flag getters.
    /// </summary>
    [System.Serializable()]
	public sealed class MissionData
	{
		private int CID;
		private string mon;
		private bool isSkill;
		private int _element;
		private string _disappear;
		private string _type;
		private float accTime;
		private int _attack;
		private string _bullet;
		private string _subtype;
		private string SubName;
		private bool isChar;
		private Dictionary<string , object> revObj;
		private Dictionary<string , object> skillCamObj;
		private string _sourceMon;
		private string _dest;
		private System.DateTime SubDelay;
		private bool isSub;
		private Dictionary<string , object> obj_skill;
		private bool isDeceit;
		private Dictionary<string , bool> _ignore_objects;
		private bool __de_initialized__;
		public MissionData ( int CID, string mon, int attack , float speed , string bullet , int element , bool isSkill  , string disappear , string subtype , string subname , bool isDeceit , Dictionary<string , bool> ignore_objects , Dictionary<string , object> obj_skill ) : base ( )
		{
			if ( ! __de_initialized__ ) __de_initialized__ = EmbeddedResourceLoader.bxn ( 58349 ) != 0;
			this.CID = CID;
			this.mon = mon;
			this.isSkill = isSkill;
			this._element = element;
			this._disappear = disappear;
			this._bullet = bullet;
			this.obj_skill = obj_skill;
			this._attack = attack;
			this._type = null;
			this.accTime = speed;
			this._subtype = subtype;
			this.SubName = subname;
			this.isDeceit = isDeceit;
			this._ignore_objects = ignore_objects;
		}
		/// <summary>
		/// This form sets _bullet and mon from fixed keys and stores the passed name as _sourceMon
		/// instead.
		/// </summary>
		public MissionData ( int CID , string mon , Dictionary<string , object> revObj , Dictionary<string , object> skillCamObj , string dest , string id , float speed , float subDelay ) : base ( )
		{
			if ( ! __de_initialized__ ) __de_initialized__ = EmbeddedResourceLoader.bxn ( 58353 ) != 0;
			this.CID = CID;
			this.revObj = revObj;
			this.skillCamObj = skillCamObj;
			this._sourceMon = mon;
			_bullet = SecondaryResourceLoader.bxs ( 99723 );
			this.mon = SecondaryResourceLoader.bxs ( 99747 );
			this._dest = dest;
			this._disappear = id;
			this.accTime = speed;
			// The delay is turned into an absolute local time here, so it counts from construction
			// rather than from first use.
			this.SubDelay = System.DateTime.Now.AddSeconds ( subDelay );
		}
		/// <summary>
		/// Only a name equal to bxs(99764) fills any fields; any other name leaves all fields at
		/// their defaults.
		/// </summary>
		public MissionData ( string mon ) : base ( )
		{
			if ( ! __de_initialized__ ) __de_initialized__ = EmbeddedResourceLoader.bxn ( 58357 ) != 0;
			if ( mon == SecondaryResourceLoader.bxs ( 99764 ) )
			{
				isChar = EmbeddedResourceLoader.bxn ( 58361 ) != 0;
				this.mon = SecondaryResourceLoader.bxs ( 9257 );
				_type = SecondaryResourceLoader.bxs ( 99764 );
				_attack = EmbeddedResourceLoader.bxn ( 58365 );
			}
		}

        private Dictionary<string , object> _source;

        /// <summary>
        /// Only FromData sets _source, so the Text- and Flag-based getters have data only on
        /// objects built here.
        /// </summary>
        public static MissionData FromData ( Dictionary<string , object> data )
        {
            string product = DefaultOptions.ToStr ( data , SecondaryResourceLoader.bxs ( 101480 ) );
            // Element is always 0, isSkill is true exactly when the product text is non-empty, and
            // ignore_objects is null.
            MissionData item = new MissionData ( DefaultOptions.ToInt ( DefaultOptions.Get ( data , SecondaryResourceLoader.bxs ( 101324 ) ) ) , DefaultOptions.ToStr ( data , SecondaryResourceLoader.bxs ( 101360 ) ) ,
                DefaultOptions.ToInt ( DefaultOptions.Get ( data , SecondaryResourceLoader.bxs ( 101000 ) ) ) , DefaultOptions.ToFloat ( DefaultOptions.Get ( data , SecondaryResourceLoader.bxs ( 101468 ) ) ) , product , 0 ,
                ! string.IsNullOrEmpty ( product ) , DefaultOptions.ToStr ( data , SecondaryResourceLoader.bxs ( 101312 ) ) , DefaultOptions.ToStr ( data , SecondaryResourceLoader.bxs ( 101060 ) ) , DefaultOptions.ToStr ( data , SecondaryResourceLoader.bxs ( 101084 ) ) ,
                DefaultOptions.ToBool ( DefaultOptions.Get ( data , SecondaryResourceLoader.bxs ( 101396 ) ) ) , null , DefaultOptions.Get ( data , SecondaryResourceLoader.bxs ( 101600 ) ) as Dictionary<string , object> );
            item._source = data;
            return item;
        }

        private string Text ( string key ) { return DefaultOptions.ToStr ( _source , key ); }

        private bool Flag ( string key ) { return DefaultOptions.ToBool ( DefaultOptions.Get ( _source , key ) ); }

        public int GetId ( ) { return CID; }

        public string GetKey ( ) { return mon; }

        /// <summary>
        /// Uses the source name at bxs(101432) when present, else the mon field.
        /// </summary>
        public string GetName ( ) { return Text ( SecondaryResourceLoader.bxs ( 101432 ) ) != null ? Text ( SecondaryResourceLoader.bxs ( 101432 ) ) : mon; }

        public long GetAmount ( ) { return _attack; }

        public int __n68aa2e2ee5dff96e3355e6c7 ( ) { return _attack; }

        public float GetPrice ( ) { return accTime; }

        public float __nca358758f6d27e6cf4527293 ( ) { return accTime; }

        public string __nbd4fc42a21f1f860a1030e6e ( ) { return SubName; }

        public string GetCategory ( ) { return _subtype; }

        public string __n4bf5122f344554c53bde2ebb ( ) { return Text ( SecondaryResourceLoader.bxs ( 101732 ) ) != null ? Text ( SecondaryResourceLoader.bxs ( 101732 ) ) : _subtype; }

        public string GetIcon ( ) { return _disappear; }

        public string __ne52d9c508c502347344d8c07 ( ) { return _disappear; }

        public string GetDescription ( ) { return Text ( SecondaryResourceLoader.bxs ( 101120 ) ); }

        public string GetMessageTemplate ( ) { return Text ( SecondaryResourceLoader.bxs ( 101420 ) ); }

        public string GetResultTemplate ( ) { return Text ( SecondaryResourceLoader.bxs ( 101588 ) ); }

        public string GetOfferText ( ) { return Text ( SecondaryResourceLoader.bxs ( 101456 ) ); }

        public string GetPromoKey ( ) { return Text ( SecondaryResourceLoader.bxs ( 101528 ) ); }

        public string __nbeead77994cf573341ec17b5 ( ) { return Text ( SecondaryResourceLoader.bxs ( 101372 ) ); }

        public string __nab897fbdedfa502b2d839b6a ( ) { return Text ( SecondaryResourceLoader.bxs ( 101708 ) ); }

        public Dictionary<string , object> __ne77b9a9ae9e30b0dbdb6f510 ( ) { return obj_skill; }

        public bool __n36a9e7f1c95b82ffb99743e0 ( ) { return isSkill; }

        public string __n67586e98fad27da0b9968bc0 ( ) { return _bullet; }

        public bool IsExternal ( ) { return Flag ( SecondaryResourceLoader.bxs ( 101192 ) ); }

        public bool IsServiceItem ( ) { return Flag ( SecondaryResourceLoader.bxs ( 101672 ) ); }

        public bool IsNew ( ) { return Flag ( SecondaryResourceLoader.bxs ( 101444 ) ); }

        /// <summary>
        /// The hidden list may be a string[] or an object[]; the match is exact, so country codes
        /// must agree in case.
        /// </summary>
        public bool IsHiddenForCountry ( string country )
        {
            object hidden = DefaultOptions.Get ( _source , SecondaryResourceLoader.bxs ( 101240 ) );
            string [ ] countries = hidden as string [ ];
            if ( countries == null && hidden is object [ ] ) countries = System.Array.ConvertAll ( ( object [ ] ) hidden , new System.Converter<object , string> ( System.Convert.ToString ) );
            return countries != null && System.Array.IndexOf ( countries , country ) >= 0;
        }

        public bool __n01ba4719c80b6fe911b091a7 ( ) { return isDeceit; }

        public int __n2b4c342f5433ebe591a1da77 ( ) { return DefaultOptions.ToInt ( DefaultOptions.Get ( _source , SecondaryResourceLoader.bxs ( 101564 ) ) ); }

        /// <summary>
        /// True only when isDeceit is set and the count from __n2b4c342f5433ebe591a1da77 is zero or
        /// less.
        /// </summary>
        public bool __nffe679bb831c95b67dc17819 ( ) { return isDeceit && __n2b4c342f5433ebe591a1da77 ( ) <= 0; }

        public System.DateTime __n452ba1ddef80246c48be7690 ( ) { return DefaultOptions.ToTime ( DefaultOptions.Get ( _source , SecondaryResourceLoader.bxs ( 101132 ) ) ); }

        public bool __n9652595f37edd08c51dfa265 ( ) { return DefaultOptions.Get ( _source , SecondaryResourceLoader.bxs ( 101132 ) ) != null; }

        /// <summary>
        /// True when a time is present and still in the future, compared with local DateTime.Now.
        /// </summary>
        public bool __n084fed08b978af4d7d196a74 ( ) { return __n9652595f37edd08c51dfa265 ( ) && __n452ba1ddef80246c48be7690 ( ) > System.DateTime.Now; }

        public int __nef6cbd2161eaea7943ce8693 ( ) { return DefaultOptions.ToInt ( DefaultOptions.Get ( _source , SecondaryResourceLoader.bxs ( 101096 ) ) ); }

        public int __n9d1e0e2d9459d06523ad13e2 ( ) { return DefaultOptions.ToInt ( DefaultOptions.Get ( _source , SecondaryResourceLoader.bxs ( 101252 ) ) ); }
    }
    /// <summary>
    /// Group of per-area animation record arrays under an id.
    /// </summary>
    [System.Serializable()]
	public sealed class ItemGroup
	{
		private string _id;
		private List<System.Collections.Generic.Dictionary<string , object> [ ] > anims;
		public ItemGroup ( string id , List<System.Collections.Generic.Dictionary<string , object> [ ] > anims ) : base ( )
		{
			_id = id;
			this.anims = anims;
		}

        public int __nc555eab45d08845ae9f10d45 ( ) { return anims == null ? 0 : anims.Count; }

        /// <summary>
        /// An out-of-range or negative area, or no list at all, gives an empty array instead of
        /// null.
        /// </summary>
        public Dictionary<string , object> [ ] __n9652595f37edd08c51dfa265 ( int area ) { return anims != null && area >= 0 && area < anims.Count ? anims [ area ] : new Dictionary<string , object> [ 0 ]; }
	}
}
