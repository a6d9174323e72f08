/*
 * Loads game configuration tables from JSON strings and answers lookups over them through one
 * lazily created shared instance. Each loader parses its text with Parse, which stores the result
 * under a role string in Tables even when parsing fails. The loader then builds typed records row
 * by row through Make and registers them in a case-insensitive key and id index via Index. Getters
 * read those typed collections, or walk the raw stored tables on demand, and return empty results
 * or null when the matching loader has not run. EmptyRecord builds StepRecord objects, wave lists
 * and board positions on top of the chapter and level lookups.
 */
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang.Runtime;
namespace Core
{
    [System.Serializable()]
	public sealed class DataManager
	{
		[System.NonSerialized()]
		private static DataManager _instance;
		/// <summary>
		/// Level records by row key, filled together with _location. A later row with the same key
		/// replaces an earlier one.
		/// </summary>
		private Dictionary<string , LevelConfig> _profile_locations;
		/// <summary>
		/// Hero profiles by row key, filled together with _characters. Duplicate keys keep the last
		/// row.
		/// </summary>
		private Dictionary<string , PlayerProfile> _profile_characters;
		private List<LevelConfig> _location;
		private List<ItemStats> _shops;
		private List<PlayerProfile> _characters;
		private List<ProductEntry> _collides;
		private List<ExtraRecord> _triggers;
		private List<RewardRule> _scripts;
		private MissionData[] _o_objects;
		private ChapterData[] _c_data;
		private ChapterData[] _s_data;
		private List<Dictionary<string , object>> _t_data;
		private object[] scrap;
		private List<StageGroup> mapArrList;
		/// <summary>
		/// One ChapterData array per top-level key of the monsters table.
		/// </summary>
		private Dictionary<string , ChapterData[]> moveDataArr;
		private Dictionary<int , ChapterData> _dataMap;
		private List<Dictionary<string , object>> zzz_times_list;
		private List<int> character_cid_list;
		private List<string> character_cksu_list;
		private List<string> character_gcid_list;
		private List<string> character_gksu_list;
		private List<Dictionary<string , object> [ ] > character_anims_list;
		private List<System.DateTime> character_created_utime_list;
		private List<System.DateTime> character_modified_utime_list;
		private List<string> character_escape_modified_list;
		private List<string> character_escape_default_list;
		private List<System.DateTime> escape_createdList;
		private List<System.DateTime> escape_modifiedList;
		private List<Dictionary<int , float>> escape_degree_damege_attack_list;
		private List<string> escape_costume_gender;
		private List<float> escape_average;
		private List<int> escape_affix;
		private List<System.DateTime> escape_created;
		private List<System.DateTime> escape_modified;
		private List<string> effect_sort_list;
		private List<System.DateTime>CostumeCreatedList;
		private List<System.DateTime>effectCreatedList;
		private List<string>effectIdList;
		private List<int>relCostumeIdList;
		private List<string>effectRelIdList;
		private Dictionary<string , WaveData> timerTimeInfos;
		private Dictionary<string , ItemGroup> stageEffectInfo;
		private Dictionary<string , List<int>> stage_order_list;
		private Dictionary<int , string [ ] > unlock_time_dataMap;
		/// <summary>
		/// Backing store for Tables. Every parsed table is kept under its role string, and a failed
		/// or empty parse is kept as null.
		/// </summary>
		private Dictionary<string , object> nce_arr;
		private Dictionary<string , object> charm_list;
		/// <summary>
		/// Costume profiles by their id field rather than their key.
		/// </summary>
		private Dictionary<string , PlayerProfile> character_id_list;
		private List < PlayerProfile > character_list_arr;
		private Dictionary<string , object> costume_background_data;
		private List<DFCostumeBannerData> costume_background_list;
		public DataManager ( ) : base ( )
		{
		}
        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards. GetInstance,
        /// Instance and instance all come here.
        /// </summary>
        public static DataManager fej ( )
        {
            if ( object.Equals ( null , _instance ) )
            {
                _instance = new DataManager ( );
            }
            return _instance;
        }

        public static DataManager GetInstance ( ) { return fej ( ); }

        public static DataManager Instance ( ) { return fej ( ); }

        public static DataManager instance ( ) { return fej ( ); }

        private Dictionary<string , object> Tables
        {
            get
            {
                // Created on first use, so Parse and Table can run before any other setup.
                if ( nce_arr == null ) nce_arr = new Dictionary<string , object> ( );
                return nce_arr;
            }
        }

        /// <summary>
        /// Null or empty json stores null without calling the deserialiser. On a parse error the
        /// message is logged, null is still stored under role, and the caller receives null.
        /// </summary>
        private object Parse ( string role , string json )
        {
            object table = null;
            try
            {
                table = string.IsNullOrEmpty ( json ) ? null : JsonFx.Json.JsonReader.Deserialize ( json );
            }
            catch ( System.Exception e )
            {
                Debug.LogError ( SecondaryResourceLoader.bxs ( 20692 ) + role + SecondaryResourceLoader.bxs ( 20408 ) + e.Message );
            }
            // Always written, so Table(role) reflects the latest load attempt and a failed reload
            // replaces a good earlier table with null.
            Tables [ role ] = table;
            return table;
        }

        /// <summary>
        /// Builds one record with the given factory. A null row, or an exception logged under role,
        /// gives null, so one bad row is skipped instead of aborting the whole load.
        /// </summary>
        private static T Make<T> ( string role , Dictionary<string , object> row , int i , System.Func<Dictionary<string , object> , int , T> make ) where T : class
        {
            if ( row == null ) return null;
            try
            {
                return make ( row , i );
            }
            catch ( System.Exception e )
            {
                Debug.LogError ( role + SecondaryResourceLoader.bxs ( 20404 ) + e.Message );
                return null;
            }
        }

        /// <summary>
        /// Chapters get the row key and their row position. The other factories use only the row.
        /// </summary>
        private static ChapterData NewChapter ( Dictionary<string , object> r , int i ) { return new ChapterData ( KeyOf ( r ) , i , r , null ); }

        private static PlayerProfile NewProfile ( Dictionary<string , object> r , int i ) { return new PlayerProfile ( r ); }

        private static LevelConfig NewLevel ( Dictionary<string , object> r , int i ) { return new LevelConfig ( r ); }

        private static ItemStats NewItem ( Dictionary<string , object> r , int i ) { return new ItemStats ( r ); }

        private static ProductEntry NewQuest ( Dictionary<string , object> r , int i ) { return new ProductEntry ( r ); }

        private static ExtraRecord NewMessage ( Dictionary<string , object> r , int i ) { return new ExtraRecord ( r ); }

        private static RewardRule NewScript ( Dictionary<string , object> r , int i ) { return new RewardRule ( r ); }

        /// <summary>
        /// A role that was never parsed and a role parsed to null both return null.
        /// </summary>
        private object Table ( string role )
        {
            object table;
            return Tables.TryGetValue ( role , out table ) ? table : null;
        }

        private Dictionary<string , object> Map ( string role ) { return Table ( role ) as Dictionary<string , object>; }

        /// <summary>
        /// Tries three fields in fixed order and returns the first non-null one as
        /// invariant-culture text, so a number 12 becomes "12". Returns null when all three are
        /// null.
        /// </summary>
        private static string KeyOf ( Dictionary<string , object> row )
        {
            object key = DefaultOptions.Get ( row , SecondaryResourceLoader.bxs ( 20548 ) );
            if ( key == null ) key = DefaultOptions.Get ( row , SecondaryResourceLoader.bxs ( 20460 ) );
            if ( key == null ) key = DefaultOptions.Get ( row , SecondaryResourceLoader.bxs ( 20528 ) );
            return key == null ? null : System.Convert.ToString ( key , System.Globalization.CultureInfo.InvariantCulture );
        }

        /// <summary>
        /// The first field tried here is KeyOf's third, so a row carrying only that field gets the
        /// same text as both key and id.
        /// </summary>
        private static string IdOf ( Dictionary<string , object> row )
        {
            object id = DefaultOptions.Get ( row , SecondaryResourceLoader.bxs ( 20528 ) );
            if ( id == null ) id = DefaultOptions.Get ( row , SecondaryResourceLoader.bxs ( 20456 ) );
            return id == null ? null : System.Convert.ToString ( id , System.Globalization.CultureInfo.InvariantCulture );
        }

        /// <summary>
        /// One flat lookup for every record kind. Entries are keyed by role, a separator, and the
        /// lower-cased key or id, so different roles cannot collide and lookups ignore case.
        /// </summary>
        private Dictionary<string , object> index = new Dictionary<string , object> ( );

        /// <summary>
        /// A row is registered under its key and also under its id when each is present. A later
        /// row with the same value overwrites the earlier entry.
        /// </summary>
        private void Index ( string role , Dictionary<string , object> row , object record )
        {
            string key = KeyOf ( row );
            string id = IdOf ( row );
            if ( key != null ) index [ role + SecondaryResourceLoader.bxs ( 20412 ) + key.ToLower ( ) ] = record;
            if ( id != null ) index [ role + SecondaryResourceLoader.bxs ( 20412 ) + id.ToLower ( ) ] = record;
        }

        /// <summary>
        /// Converts the key with the invariant culture and lower-cases it as Index did, so
        /// Find(role, 12) and Find(role, "12") hit the same entry. A stored record of another type
        /// gives null through the as cast.
        /// </summary>
        private T Find<T> ( string role , object key ) where T : class
        {
            if ( key == null ) return null;
            object record;
            return index.TryGetValue ( role + SecondaryResourceLoader.bxs ( 20412 ) + System.Convert.ToString ( key , System.Globalization.CultureInfo.InvariantCulture ).ToLower ( ) , out record ) ? record as T : null;
        }

        private static Dictionary<string , object> [ ] Rows ( object table ) { return DefaultOptions.ToRecords ( table ); }

        /// <summary>
        /// Loads chapters, heroes, levels, items, quests, messages and scripts, in that order. Each
        /// typed collection is replaced, not appended to. Index entries from an earlier load stay
        /// until the clear method runs, unless a new row overwrites them.
        /// </summary>
        public void __n9652595f37edd08c51dfa265 ( string chapters , string heroes , string levels , string items , string quests , string messages , string scripts )
        {
            Dictionary<string , object> [ ] rows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20452 ) , chapters ) );
            List<ChapterData> chapterList = new List<ChapterData> ( );
            for ( int i = 0 ; i < rows.Length ; i++ )
            {
                // Chapters are parsed under one role string and indexed under another, and
                // GetChapter looks up the index role.
                ChapterData chapter = Make ( SecondaryResourceLoader.bxs ( 20452 ) , rows [ i ] , i , NewChapter );
                if ( chapter == null ) continue;
                chapterList.Add ( chapter );
                Index ( SecondaryResourceLoader.bxs ( 20448 ) , rows [ i ] , chapter );
            }
            _c_data = chapterList.ToArray ( );
            _characters = new List<PlayerProfile> ( );
            _profile_characters = new Dictionary<string , PlayerProfile> ( );
            rows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20520 ) , heroes ) );
            for ( int i = 0 ; i < rows.Length ; i++ )
            {
                PlayerProfile profile = Make ( SecondaryResourceLoader.bxs ( 20520 ) , rows [ i ] , i , NewProfile );
                if ( profile == null ) continue;
                _characters.Add ( profile );
                // Rows without a key stay in _characters and may still be indexed by id, but they
                // are absent from _profile_characters.
                if ( KeyOf ( rows [ i ] ) != null ) _profile_characters [ KeyOf ( rows [ i ] ) ] = profile;
                Index ( SecondaryResourceLoader.bxs ( 20516 ) , rows [ i ] , profile );
            }
            _location = new List<LevelConfig> ( );
            _profile_locations = new Dictionary<string , LevelConfig> ( );
            rows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20560 ) , levels ) );
            for ( int i = 0 ; i < rows.Length ; i++ )
            {
                LevelConfig level = Make ( SecondaryResourceLoader.bxs ( 20560 ) , rows [ i ] , i , NewLevel );
                if ( level == null ) continue;
                _location.Add ( level );
                if ( KeyOf ( rows [ i ] ) != null ) _profile_locations [ KeyOf ( rows [ i ] ) ] = level;
                Index ( SecondaryResourceLoader.bxs ( 20556 ) , rows [ i ] , level );
            }
            _shops = new List<ItemStats> ( );
            rows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20544 ) , items ) );
            for ( int i = 0 ; i < rows.Length ; i++ )
            {
                ItemStats item = Make ( SecondaryResourceLoader.bxs ( 20544 ) , rows [ i ] , i , NewItem );
                if ( item == null ) continue;
                _shops.Add ( item );
                Index ( SecondaryResourceLoader.bxs ( 20540 ) , rows [ i ] , item );
            }
            _collides = new List<ProductEntry> ( );
            rows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20612 ) , quests ) );
            // Quests, messages and scripts are listed but not indexed, so they are reachable only
            // through their list getters.
            for ( int i = 0 ; i < rows.Length ; i++ ) { ProductEntry quest = Make ( SecondaryResourceLoader.bxs ( 20612 ) , rows [ i ] , i , NewQuest ); if ( quest != null ) _collides.Add ( quest ); }
            _triggers = new List<ExtraRecord> ( );
            rows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20576 ) , messages ) );
            for ( int i = 0 ; i < rows.Length ; i++ ) { ExtraRecord message = Make ( SecondaryResourceLoader.bxs ( 20576 ) , rows [ i ] , i , NewMessage ); if ( message != null ) _triggers.Add ( message ); }
            _scripts = new List<RewardRule> ( );
            rows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20632 ) , scripts ) );
            for ( int i = 0 ; i < rows.Length ; i++ ) { RewardRule script = Make ( SecondaryResourceLoader.bxs ( 20632 ) , rows [ i ] , i , NewScript ); if ( script != null ) _scripts.Add ( script ); }
        }

        public void __n4bf5122f344554c53bde2ebb ( string monsters , string skills , string stageGroups )
        {
            moveDataArr = new Dictionary<string , ChapterData [ ] > ( );
            // The monsters table must be a JSON object whose values hold rows. Any other shape
            // leaves moveDataArr empty.
            Dictionary<string , object> sets = Parse ( SecondaryResourceLoader.bxs ( 20584 ) , monsters ) as Dictionary<string , object>;
            if ( sets != null )
            {
                foreach ( KeyValuePair<string , object> pair in sets )
                {
                    Dictionary<string , object> [ ] rows = Rows ( pair.Value );
                    ChapterData [ ] set = new ChapterData [ rows.Length ];
                    // A null row is replaced by an empty dictionary, so every source position
                    // keeps its entry and its index i.
                    for ( int i = 0 ; i < rows.Length ; i++ ) set [ i ] = new ChapterData ( pair.Key , i , rows [ i ] != null ? rows [ i ] : new Dictionary<string , object> ( ) , null );
                    moveDataArr [ pair.Key ] = set;
                }
            }
            Dictionary<string , object> [ ] skillRows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20648 ) , skills ) );
            _s_data = new ChapterData [ skillRows.Length ];
            for ( int i = 0 ; i < skillRows.Length ; i++ )
            {
                // Every position gets a ChapterData, with an empty row when the source is null,
                // but only non-null rows are indexed.
                _s_data [ i ] = new ChapterData ( KeyOf ( skillRows [ i ] ) , i , skillRows [ i ] != null ? skillRows [ i ] : new Dictionary<string , object> ( ) , null );
                if ( skillRows [ i ] != null ) Index ( SecondaryResourceLoader.bxs ( 20640 ) , skillRows [ i ] , _s_data [ i ] );
            }
            mapArrList = new List<StageGroup> ( );
            Dictionary<string , object> [ ] groupRows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20676 ) , stageGroups ) );
            for ( int i = 0 ; i < groupRows.Length ; i++ )
            {
                if ( groupRows [ i ] == null ) continue;
                // Each group row carries a nested list of maps. Each map gives a name, two integer
                // coordinates and a nested list of layers.
                Dictionary<string , object> [ ] maps = Rows ( DefaultOptions.Get ( groupRows [ i ] , SecondaryResourceLoader.bxs ( 20568 ) ) );
                List<string> names = new List<string> ( );
                List<int> xs = new List<int> ( );
                List<int> zs = new List<int> ( );
                List<ItemCell [ ] > cells = new List<ItemCell [ ] > ( );
                for ( int m = 0 ; m < maps.Length ; m++ )
                {
                    if ( maps [ m ] == null ) continue;
                    names.Add ( DefaultOptions.ToStr ( maps [ m ] , SecondaryResourceLoader.bxs ( 20588 ) ) );
                    xs.Add ( DefaultOptions.ToInt ( DefaultOptions.Get ( maps [ m ] , SecondaryResourceLoader.bxs ( 20736 ) ) ) );
                    zs.Add ( DefaultOptions.ToInt ( DefaultOptions.Get ( maps [ m ] , SecondaryResourceLoader.bxs ( 20740 ) ) ) );
                    Dictionary<string , object> [ ] layers = Rows ( DefaultOptions.Get ( maps [ m ] , SecondaryResourceLoader.bxs ( 20552 ) ) );
                    ItemCell [ ] layerCells = new ItemCell [ layers.Length ];
                    // Each layer keeps its position l, and null layer rows are passed to ItemCell
                    // as they are.
                    for ( int l = 0 ; l < layers.Length ; l++ ) layerCells [ l ] = new ItemCell ( layers [ l ] , l );
                    cells.Add ( layerCells );
                }
                // names, xs, zs and cells are filled together, so one position across all four
                // describes one map. Null maps are skipped in all four.
                StageGroup group = new StageGroup ( KeyOf ( groupRows [ i ] ) , names , xs , zs , cells , DefaultOptions.ToFloat ( DefaultOptions.Get ( groupRows [ i ] , SecondaryResourceLoader.bxs ( 20684 ) ) ) );
                mapArrList.Add ( group );
                Index ( SecondaryResourceLoader.bxs ( 20672 ) , groupRows [ i ] , group );
            }
        }

        public void __nffe679bb831c95b67dc17819 ( string shop )
        {
            Dictionary<string , object> [ ] rows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20636 ) , shop ) );
            List<MissionData> list = new List<MissionData> ( );
            // Unlike Make, an exception from FromData is not caught here. It propagates to the
            // caller and leaves _o_objects as it was.
            for ( int i = 0 ; i < rows.Length ; i++ ) if ( rows [ i ] != null ) list.Add ( MissionData.FromData ( rows [ i ] ) );
            _o_objects = list.ToArray ( );
        }

        public void __ndbc1b4c900ffe48d575b5da5 ( string events , string eventRewards )
        {
            // Event rows in source order, without nulls. Every event getter indexes into this
            // list, so positions stay consistent between them.
            zzz_times_list = new List<Dictionary<string , object>> ( );
            Dictionary<string , object> [ ] rows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20500 ) , events ) );
            for ( int i = 0 ; i < rows.Length ; i++ ) if ( rows [ i ] != null ) zzz_times_list.Add ( rows [ i ] );
            // Reward rows are kept raw, including any null rows.
            _t_data = new List<Dictionary<string , object>> ( Rows ( Parse ( SecondaryResourceLoader.bxs ( 20496 ) , eventRewards ) ) );
        }

        public void __n4d7b3ef7300acf70c892d832 ( string guild ) { charm_list = Parse ( SecondaryResourceLoader.bxs ( 20512 ) , guild ) as Dictionary<string , object>; }

        /// <summary>
        /// Uses the same profile factory as heroes under a separate role. Records are stored by id
        /// here, while heroes are stored by key.
        /// </summary>
        public void __n36a9e7f1c95b82ffb99743e0 ( string costumes )
        {
            character_list_arr = new List<PlayerProfile> ( );
            character_id_list = new Dictionary<string , PlayerProfile> ( );
            Dictionary<string , object> [ ] rows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20468 ) , costumes ) );
            for ( int i = 0 ; i < rows.Length ; i++ )
            {
                PlayerProfile costume = Make ( SecondaryResourceLoader.bxs ( 20468 ) , rows [ i ] , i , NewProfile );
                if ( costume == null ) continue;
                character_list_arr.Add ( costume );
                string id = IdOf ( rows [ i ] );
                if ( id != null ) character_id_list [ id ] = costume;
                Index ( SecondaryResourceLoader.bxs ( 20464 ) , rows [ i ] , costume );
            }
        }

        public void __n68aa2e2ee5dff96e3355e6c7 ( string skillTrees )
        {
            stageEffectInfo = new Dictionary<string , ItemGroup> ( );
            Dictionary<string , object> trees = Parse ( SecondaryResourceLoader.bxs ( 20644 ) , skillTrees ) as Dictionary<string , object>;
            if ( trees == null ) return;
            foreach ( KeyValuePair<string , object> pair in trees )
            {
                List<Dictionary<string , object> [ ] > areas = new List<Dictionary<string , object> [ ] > ( );
                object [ ] raw = pair.Value as object [ ];
                // An array value is read as a list of areas, each converted with Rows. Any other
                // value becomes a single area.
                if ( raw != null ) for ( int i = 0 ; i < raw.Length ; i++ ) areas.Add ( Rows ( raw [ i ] ) );
                else areas.Add ( Rows ( pair.Value ) );
                stageEffectInfo [ pair.Key ] = new ItemGroup ( pair.Key , areas );
            }
        }

        public void __ne77b9a9ae9e30b0dbdb6f510 ( string timers )
        {
            // Rebuilt on every call, so timers from an earlier load are dropped.
            timerTimeInfos = new Dictionary<string , WaveData> ( );
            Dictionary<string , object> [ ] rows = Rows ( Parse ( SecondaryResourceLoader.bxs ( 20696 ) , timers ) );
            for ( int i = 0 ; i < rows.Length ; i++ )
            {
                if ( rows [ i ] == null ) continue;
                string key = KeyOf ( rows [ i ] );
                // A row without a key is stored under its position as text, so the fourth row goes
                // under "3", while WaveData itself receives the null key.
                timerTimeInfos [ key != null ? key : i.ToString ( ) ] = new WaveData ( key , DefaultOptions.ToInt ( DefaultOptions.Get ( rows [ i ] , SecondaryResourceLoader.bxs ( 20564 ) ) ) ,
                    new List<float> ( DefaultOptions.stn ( DefaultOptions.Get ( rows [ i ] , SecondaryResourceLoader.bxs ( 20596 ) ) ) ) , new List<float> ( DefaultOptions.stn ( DefaultOptions.Get ( rows [ i ] , SecondaryResourceLoader.bxs ( 20688 ) ) ) ) );
            }
        }

        /// <summary>
        /// These loaders only store the parsed table. The getters below read it on each call
        /// through Map or Table.
        /// </summary>
        public void __nbeead77994cf573341ec17b5 ( string sounds ) { Parse ( SecondaryResourceLoader.bxs ( 20660 ) , sounds ); }

        public void __n7cb7c4547cf2653590d7a9ac ( string attendance ) { Parse ( SecondaryResourceLoader.bxs ( 20420 ) , attendance ); }

        public void __nca358758f6d27e6cf4527293 ( string championRoad ) { Parse ( SecondaryResourceLoader.bxs ( 20444 ) , championRoad ); }

        public void __nbd4fc42a21f1f860a1030e6e ( string unlocks ) { Parse ( SecondaryResourceLoader.bxs ( 20728 ) , unlocks ); }

        public void __n084fed08b978af4d7d196a74 ( string banners )
        {
            // The parsed object is kept only when it is a dictionary, and Rows then reads the
            // banner rows from it.
            costume_background_data = Parse ( SecondaryResourceLoader.bxs ( 20432 ) , banners ) as Dictionary<string , object>;
            costume_background_list = new List<DFCostumeBannerData> ( );
            Dictionary<string , object> [ ] rows = Rows ( costume_background_data );
            for ( int i = 0 ; i < rows.Length ; i++ )
            {
                if ( rows [ i ] == null ) continue;
                string id = IdOf ( rows [ i ] );
                // The id falls back to the key, and ToInt converts the chosen text to the banner
                // number.
                if ( id == null ) id = KeyOf ( rows [ i ] );
                costume_background_list.Add ( new DFCostumeBannerData ( DefaultOptions.ToInt ( id ) , rows [ i ] ) );
            }
        }

        public void __n1f18d650d205d71d934c3646 ( string specialBattle ) { Parse ( SecondaryResourceLoader.bxs ( 20668 ) , specialBattle ); }

        public void __n2b4c342f5433ebe591a1da77 ( string towers ) { Parse ( SecondaryResourceLoader.bxs ( 20708 ) , towers ); }

        public void __ne52d9c508c502347344d8c07 ( string eventMaps ) { Parse ( SecondaryResourceLoader.bxs ( 20492 ) , eventMaps ); }

        /// <summary>
        /// Drops all parsed tables, the index and the main typed lists. The timer, skill tree,
        /// profile, costume-by-id, guild, banner and reward collections are not reset here, and
        /// they keep their contents until their own loader runs again.
        /// </summary>
        public void __nc555eab45d08845ae9f10d45 ( )
        {
            Tables.Clear ( );
            index.Clear ( );
            _characters = null;
            _location = null;
            _shops = null;
            _collides = null;
            _triggers = null;
            _scripts = null;
            _o_objects = null;
            _c_data = null;
            _s_data = null;
            mapArrList = null;
            moveDataArr = null;
            zzz_times_list = null;
            character_list_arr = null;
            costume_background_list = null;
        }

        /// <summary>
        /// Before loading, this returns a new empty list, so callers can enumerate without a null
        /// check. After loading, it returns the live list itself.
        /// </summary>
        public List<PlayerProfile> GetProfiles ( ) { return _characters != null ? _characters : new List<PlayerProfile> ( ); }

        /// <summary>
        /// Checks the hero index first and then the costume index. Both use the same lower-cased
        /// text, so an id present in both resolves to the hero.
        /// </summary>
        public PlayerProfile GetProfile ( long id ) { PlayerProfile hero = Find<PlayerProfile> ( SecondaryResourceLoader.bxs ( 20516 ) , id ); return hero != null ? hero : Find<PlayerProfile> ( SecondaryResourceLoader.bxs ( 20464 ) , id ); }

        public PlayerProfile __nab897fbdedfa502b2d839b6a ( string key ) { PlayerProfile hero = Find<PlayerProfile> ( SecondaryResourceLoader.bxs ( 20516 ) , key ); return hero != null ? hero : Find<PlayerProfile> ( SecondaryResourceLoader.bxs ( 20464 ) , key ); }

        public PlayerProfile GetHero ( string key ) { return __nab897fbdedfa502b2d839b6a ( key ); }

        public PlayerProfile getIconData ( string key ) { return __nab897fbdedfa502b2d839b6a ( key ); }

        /// <summary>
        /// Same two lookups in reverse order, so a shared id resolves to the costume.
        /// </summary>
        public PlayerProfile __n58f7b0780592032e4d8602a3 ( int id ) { PlayerProfile costume = Find<PlayerProfile> ( SecondaryResourceLoader.bxs ( 20464 ) , id ); return costume != null ? costume : Find<PlayerProfile> ( SecondaryResourceLoader.bxs ( 20516 ) , id ); }

        /// <summary>
        /// Returns a copy, so changes to the array do not touch the stored list.
        /// </summary>
        public DFCostumeBannerData [ ] __nf299791cddd3d6664f667084 ( ) { return costume_background_list == null ? new DFCostumeBannerData [ 0 ] : costume_background_list.ToArray ( ); }

        /// <summary>
        /// Takes object, so raw JSON values, numbers or strings, can be passed straight in, as
        /// EmptyRecord does with monster rows.
        /// </summary>
        public LevelConfig GetLevel ( object id ) { return Find<LevelConfig> ( SecondaryResourceLoader.bxs ( 20556 ) , id ); }

        public LevelConfig GetEntry ( string key ) { return Find<LevelConfig> ( SecondaryResourceLoader.bxs ( 20556 ) , key ); }

        public LevelConfig __n67586e98fad27da0b9968bc0 ( int id ) { return Find<LevelConfig> ( SecondaryResourceLoader.bxs ( 20556 ) , id ); }

        public LevelConfig __ndc0e9c3658a1a3ed1ec94274 ( string key ) { return Find<LevelConfig> ( SecondaryResourceLoader.bxs ( 20556 ) , key ); }

        public ItemStats __n9d1e0e2d9459d06523ad13e2 ( int id ) { return Find<ItemStats> ( SecondaryResourceLoader.bxs ( 20540 ) , id ); }

        public ChapterData GetChapter ( string code ) { return Find<ChapterData> ( SecondaryResourceLoader.bxs ( 20448 ) , code ); }

        public ChapterData __n83891d7fe85c33e52c8b4e58 ( string code ) { return Find<ChapterData> ( SecondaryResourceLoader.bxs ( 20448 ) , code ); }

        public ChapterData [ ] __n92de4f26e58b78f2326b1093 ( string key )
        {
            ChapterData [ ] set;
            // This is an exact, case-sensitive dictionary match, unlike the lower-cased index
            // lookups.
            return moveDataArr != null && key != null && moveDataArr.TryGetValue ( key , out set ) ? set : new ChapterData [ 0 ];
        }

        public ChapterData __nb9540e7f07b10cab6fdfd23c ( int skillId ) { return Find<ChapterData> ( SecondaryResourceLoader.bxs ( 20640 ) , skillId ); }

        /// <summary>
        /// Scans the raw skill table on each call. It matches one field exactly against skillKey
        /// and collects each matching row's id converted to int.
        /// </summary>
        public List<int> __nb35830652a472b4390cfd2ad ( string skillKey )
        {
            List<int> ids = new List<int> ( );
            Dictionary<string , object> [ ] rows = Rows ( Table ( SecondaryResourceLoader.bxs ( 20648 ) ) );
            for ( int i = 0 ; i < rows.Length ; i++ )
            {
                if ( rows [ i ] != null && DefaultOptions.ToStr ( rows [ i ] , SecondaryResourceLoader.bxs ( 20600 ) ) == skillKey ) ids.Add ( DefaultOptions.ToInt ( IdOf ( rows [ i ] ) ) );
            }
            return ids;
        }

        public ItemGroup __n5809addc9f6926fc5c4e20cf ( object key )
        {
            ItemGroup tree;
            // key.ToString() lets a numeric key match the string keys taken from the JSON object.
            return stageEffectInfo != null && key != null && stageEffectInfo.TryGetValue ( key.ToString ( ) , out tree ) ? tree : null;
        }

        public StageGroup __n471c3cec4a5849072570e14a ( int id ) { return Find<StageGroup> ( SecondaryResourceLoader.bxs ( 20672 ) , id ); }

        public StageGroup getCurrentStageGroup ( )
        {
            if ( mapArrList == null || mapArrList.Count == 0 ) return null;
            // Reads a number from the current event row and wraps it with modulo. With 3 groups
            // and a value of 4, it picks index 1.
            return mapArrList [ DefaultOptions.ToInt ( DefaultOptions.Get ( CurrentEvent ( ) , SecondaryResourceLoader.bxs ( 20672 ) ) ) % mapArrList.Count ];
        }

        public MissionData [ ] GetShopItems ( ) { return _o_objects != null ? _o_objects : new MissionData [ 0 ]; }

        public List<ProductEntry> __ne1f45a611e007e297bc0ed3e ( ) { return _collides != null ? _collides : new List<ProductEntry> ( ); }

        public List<ExtraRecord> __n79c2a5503350b435a0038d95 ( ) { return _triggers != null ? _triggers : new List<ExtraRecord> ( ); }

        public RewardRule GetCutscene ( int stageId )
        {
            // Linear scan that returns the first script with the given code and a matching
            // cutscene id, or null when none matches.
            if ( _scripts != null ) foreach ( RewardRule script in _scripts ) if ( script.getCode ( ) == SecondaryResourceLoader.bxs ( 10274 ) && script.GetCutsceneId ( ) == stageId ) return script;
            return null;
        }

        public List<ExtraRecord> GetExtraRecords ( ) { return __n79c2a5503350b435a0038d95 ( ); }

        public WaveData GetEvent ( string key ) { return GetTimer ( key ); }

        public WaveData GetTimer ( string stageKey )
        {
            WaveData timer;
            return timerTimeInfos != null && stageKey != null && timerTimeInfos.TryGetValue ( stageKey , out timer ) ? timer : null;
        }

        /// <summary>
        /// ChapterRow does a case-insensitive scan of the raw chapter table on each call. A flag
        /// field of that row is read as bool.
        /// </summary>
        public bool IsSoloUnlocked ( string chapterCode ) { return DefaultOptions.ToBool ( DefaultOptions.Get ( ChapterRow ( chapterCode ) , SecondaryResourceLoader.bxs ( 20652 ) ) ); }

        public bool IsSpecialChapter ( string chapterCode ) { return DefaultOptions.ToBool ( DefaultOptions.Get ( ChapterRow ( chapterCode ) , SecondaryResourceLoader.bxs ( 20664 ) ) ); }

        public string [ ] GetSoloHeroes ( int stageId )
        {
            // The special-battle table holds a solo section keyed by stage id as text.
            Dictionary<string , object> solo = DefaultOptions.Get ( Map ( SecondaryResourceLoader.bxs ( 20668 ) ) , SecondaryResourceLoader.bxs ( 20656 ) ) as Dictionary<string , object>;
            object heroes = DefaultOptions.Get ( solo , stageId.ToString ( ) );
            string [ ] names = heroes as string [ ];
            // Accepts a string array or an object array from the JSON reader, converting the
            // latter element by element. Any other shape gives an empty array.
            if ( names == null && heroes is object [ ] ) names = System.Array.ConvertAll<object , string> ( ( object [ ] ) heroes , System.Convert.ToString );
            return names != null ? names : new string [ 0 ];
        }

        /// <summary>
        /// A new Restriction is built on each call from the same special-battle table section.
        /// </summary>
        public Restriction GetRestriction ( string key ) { return new Restriction ( key , DefaultOptions.Get ( Map ( SecondaryResourceLoader.bxs ( 20668 ) ) , SecondaryResourceLoader.bxs ( 20624 ) ) as Dictionary<string , object> ); }

        private Dictionary<string , object> ChapterRow ( string code )
        {
            Dictionary<string , object> [ ] rows = Rows ( Table ( SecondaryResourceLoader.bxs ( 20452 ) ) );
            // Null code or no match returns null. When several rows match, the first one wins.
            for ( int i = 0 ; i < rows.Length ; i++ ) if ( rows [ i ] != null && code != null && string.Equals ( KeyOf ( rows [ i ] ) , code , System.StringComparison.OrdinalIgnoreCase ) ) return rows [ i ];
            return null;
        }

        public Dictionary<string , object> GetGuildData ( ) { return charm_list; }

        public Dictionary<string , object> getSection ( ) { return Map ( SecondaryResourceLoader.bxs ( 20668 ) ); }

        public Dictionary<string , object> __ne6fd3b06d787225ef75293ac ( ) { return Map ( SecondaryResourceLoader.bxs ( 20668 ) ); }

        public Dictionary<string , object> __n517d82deaf1818ee8e1dc437 ( ) { return Map ( SecondaryResourceLoader.bxs ( 20708 ) ); }

        public Dictionary<string , object> __nd0e0ac21f98f0adaa987fd20 ( ) { return Map ( SecondaryResourceLoader.bxs ( 20444 ) ); }

        /// <summary>
        /// Returns a new list on each call, built from the raw attendance rows.
        /// </summary>
        public List<Dictionary<string , object>> __n1bcee686893caf3ffcff659a ( ) { return new List<Dictionary<string , object>> ( Rows ( Table ( SecondaryResourceLoader.bxs ( 20420 ) ) ) ); }

        /// <summary>
        /// Unlock entries are keyed by level as text, so level 5 looks up "5".
        /// </summary>
        public Dictionary<string , object> GetUnlockItem ( int level ) { return DefaultOptions.Get ( Map ( SecondaryResourceLoader.bxs ( 20728 ) ) , level.ToString ( ) ) as Dictionary<string , object>; }

        public SoundEntry GetSoundData ( string key ) { return new SoundEntry ( key , DefaultOptions.Get ( Map ( SecondaryResourceLoader.bxs ( 20660 ) ) , key ) ); }

        public Monster getMonster ( string key ) { return new Monster ( key , Find<LevelConfig> ( SecondaryResourceLoader.bxs ( 20556 ) , key ) ); }

        /// <summary>
        /// Any index outside the list returns null, including the −1 from GetCurrentEventIndex.
        /// </summary>
        private Dictionary<string , object> EventRow ( int i ) { return zzz_times_list != null && i >= 0 && i < zzz_times_list.Count ? zzz_times_list [ i ] : null; }

        private Dictionary<string , object> EventRow ( string key )
        {
            // Exact, case-sensitive match on KeyOf. The first matching event wins.
            if ( zzz_times_list != null ) for ( int i = 0 ; i < zzz_times_list.Count ; i++ ) if ( KeyOf ( zzz_times_list [ i ] ) == key ) return zzz_times_list [ i ];
            return null;
        }

        public int GetCurrentEventIndex ( )
        {
            // Compares against local DateTime.Now. The start time is inclusive and the end time
            // exclusive, and overlapping events resolve to the earliest in the list. Returns −1
            // when no event is active.
            System.DateTime now = System.DateTime.Now;
            if ( zzz_times_list != null ) for ( int i = 0 ; i < zzz_times_list.Count ; i++ )
            {
                if ( GetEventStartTime ( i ) <= now && now < GetEventEndTime ( i ) ) return i;
            }
            return -1;
        }

        private Dictionary<string , object> CurrentEvent ( ) { return EventRow ( GetCurrentEventIndex ( ) ); }

        public string GetCurrentEventKey ( ) { Dictionary<string , object> row = CurrentEvent ( ); return row == null ? null : KeyOf ( row ); }

        public string GetCurrentEventId ( ) { return GetCurrentEventKey ( ); }

        public string GetEventName ( ) { return DefaultOptions.ToStr ( CurrentEvent ( ) , SecondaryResourceLoader.bxs ( 20724 ) ); }

        public string GetEventData ( ) { return DefaultOptions.ToStr ( CurrentEvent ( ) , SecondaryResourceLoader.bxs ( 20532 ) ); }

        public string GetEventImageUrl ( ) { return DefaultOptions.ToStr ( CurrentEvent ( ) , SecondaryResourceLoader.bxs ( 20536 ) ); }

        public System.DateTime GetEventStartTime ( int i ) { return DefaultOptions.ToTime ( DefaultOptions.Get ( EventRow ( i ) , SecondaryResourceLoader.bxs ( 20680 ) ) ); }

        public System.DateTime GetEventEndTime ( int i ) { return DefaultOptions.ToTime ( DefaultOptions.Get ( EventRow ( i ) , SecondaryResourceLoader.bxs ( 20488 ) ) ); }

        public System.DateTime GetEventStart ( string key ) { return DefaultOptions.ToTime ( DefaultOptions.Get ( EventRow ( key ) , SecondaryResourceLoader.bxs ( 20680 ) ) ); }

        public System.DateTime GetEventEnd ( string key ) { return DefaultOptions.ToTime ( DefaultOptions.Get ( EventRow ( key ) , SecondaryResourceLoader.bxs ( 20488 ) ) ); }

        public string GetEventImageKey ( int i ) { return DefaultOptions.ToStr ( EventRow ( i ) , SecondaryResourceLoader.bxs ( 20532 ) ); }

        public string GetEventType ( int i ) { return DefaultOptions.ToStr ( EventRow ( i ) , SecondaryResourceLoader.bxs ( 20724 ) ); }

        public List<int> GetEventMemberIds ( string key ) { return new List<int> ( DefaultOptions.stm ( DefaultOptions.Get ( EventRow ( key ) , SecondaryResourceLoader.bxs ( 20572 ) ) ) ); }

        public List<int> GetEventProfileIds ( string key ) { return GetEventMemberIds ( key ); }

        /// <summary>
        /// Reads the boost field only when the current event's member ids contain eventId. For
        /// example, members [3,7] and eventId 7 return the row's float value. Otherwise the result
        /// is 0.
        /// </summary>
        public float GetBoostValue ( int eventId ) { string key = GetCurrentEventKey ( ); return key != null && GetEventMemberIds ( key ).Contains ( eventId ) ? DefaultOptions.ToFloat ( DefaultOptions.Get ( EventRow ( key ) , SecondaryResourceLoader.bxs ( 20436 ) ) ) : 0f; }

        /// <summary>
        /// Each list from here to the counts list has one entry per event row, in the same order,
        /// so equal positions describe the same event.
        /// </summary>
        public List<string> __nd841846d6188b78e06fc16db ( )
        {
            List<string> keys = new List<string> ( );
            if ( zzz_times_list != null ) for ( int i = 0 ; i < zzz_times_list.Count ; i++ ) keys.Add ( KeyOf ( zzz_times_list [ i ] ) );
            return keys;
        }

        public List<System.DateTime> __n4d0ee73ed74e8041e76e8998 ( )
        {
            List<System.DateTime> times = new List<System.DateTime> ( );
            if ( zzz_times_list != null ) for ( int i = 0 ; i < zzz_times_list.Count ; i++ ) times.Add ( GetEventStartTime ( i ) );
            return times;
        }

        public List<System.DateTime> __n0b427acd4088d248408e38b3 ( )
        {
            List<System.DateTime> times = new List<System.DateTime> ( );
            if ( zzz_times_list != null ) for ( int i = 0 ; i < zzz_times_list.Count ; i++ ) times.Add ( GetEventEndTime ( i ) );
            return times;
        }

        public List<float> __n835870d4c625c7e60f9122c4 ( )
        {
            List<float> rates = new List<float> ( );
            if ( zzz_times_list != null ) for ( int i = 0 ; i < zzz_times_list.Count ; i++ ) rates.Add ( DefaultOptions.ToFloat ( DefaultOptions.Get ( zzz_times_list [ i ] , SecondaryResourceLoader.bxs ( 20616 ) ) ) );
            return rates;
        }

        public List<int> __n356b8eaab7a7e25e347266a8 ( )
        {
            List<int> counts = new List<int> ( );
            if ( zzz_times_list != null ) for ( int i = 0 ; i < zzz_times_list.Count ; i++ ) counts.Add ( DefaultOptions.ToInt ( DefaultOptions.Get ( zzz_times_list [ i ] , SecondaryResourceLoader.bxs ( 20472 ) ) ) );
            return counts;
        }

        /// <summary>
        /// Event map entries are keyed by position as text, so index 2 reads "2".
        /// </summary>
        private Dictionary<string , object> EventMap ( int i ) { return DefaultOptions.Get ( Map ( SecondaryResourceLoader.bxs ( 20492 ) ) , i.ToString ( ) ) as Dictionary<string , object>; }

        public int __necb43e37e6d9a1fe4ea61cb8 ( ) { return DefaultOptions.ToInt ( DefaultOptions.Get ( Map ( SecondaryResourceLoader.bxs ( 20492 ) ) , SecondaryResourceLoader.bxs ( 20508 ) ) ); }

        public Dictionary<string , object> [ ] __n465a2bc90d4b81f7bbea3071 ( int i ) { return Rows ( DefaultOptions.Get ( EventMap ( i ) , SecondaryResourceLoader.bxs ( 20592 ) ) ); }

        public string __n2e79bce0ab075da3ea0aaa8a ( int i ) { return DefaultOptions.ToStr ( EventMap ( i ) , SecondaryResourceLoader.bxs ( 20608 ) ); }

        public System.DateTime __na5b4ea356459799e7a686f0e ( int i ) { return DefaultOptions.ToTime ( DefaultOptions.Get ( EventMap ( i ) , SecondaryResourceLoader.bxs ( 20680 ) ) ); }

        public System.DateTime __nf0d945d170deefb36bf8b325 ( int i ) { return DefaultOptions.ToTime ( DefaultOptions.Get ( EventMap ( i ) , SecondaryResourceLoader.bxs ( 20488 ) ) ); }

        public int __n12200e3db252eac7e87be072 ( ) { return DefaultOptions.ToInt ( DefaultOptions.Get ( Map ( SecondaryResourceLoader.bxs ( 20492 ) ) , SecondaryResourceLoader.bxs ( 20424 ) ) ); }

        public string __n080b7f877def42fe90731289 ( ) { return DefaultOptions.ToStr ( Map ( SecondaryResourceLoader.bxs ( 20492 ) ) , SecondaryResourceLoader.bxs ( 20428 ) ); }

        public TutorialTrack __n8f11b05da785e43e713d0377 ( Dictionary<string , object> data )
        {
            List<TutorialStep> steps = new List<TutorialStep> ( );
            object heroes = DefaultOptions.Get ( data , SecondaryResourceLoader.bxs ( 20520 ) );
            // Steps come from one field, or from a fallback field when the first is absent. One
            // TutorialStep is built per non-null row.
            Dictionary<string , object> [ ] rows = Rows ( heroes != null ? heroes : DefaultOptions.Get ( data , SecondaryResourceLoader.bxs ( 20604 ) ) );
            for ( int i = 0 ; i < rows.Length ; i++ ) if ( rows [ i ] != null ) steps.Add ( new TutorialStep ( rows [ i ] ) );
            return new TutorialTrack ( steps );
        }

        public TutorialTrack ParseGuild ( Dictionary<string , object> data ) { return __n8f11b05da785e43e713d0377 ( data ); }

        public TutorialTrack ParseResult ( Dictionary<string , object> data ) { return __n8f11b05da785e43e713d0377 ( data ); }

        public TutorialTrack parseRankData ( Dictionary<string , object> data ) { return __n8f11b05da785e43e713d0377 ( data ); }

        [System.Serializable()]
        public sealed class SoundEntry
        {
            private string key;
            private object data;
            public SoundEntry ( string key , object data ) { this.key = key; this.data = data; }
            public string GetFileName ( )
            {
                Dictionary<string , object> map = data as Dictionary<string , object>;
                // A dictionary entry gives its file field and falls back to the key. A plain
                // string entry is itself the file name. Anything else, including a missing entry,
                // returns the key.
                string file = DefaultOptions.ToStr ( map , SecondaryResourceLoader.bxs ( 20504 ) );
                if ( map != null ) return file != null ? file : key;
                return data as string != null ? ( string ) data : key;
            }
        }

        [System.Serializable()]
        public sealed class Restriction
        {
            private string key;
            private Dictionary<string , object> data;
            /// <summary>
            /// Keeps only the sub-dictionary stored under this key.
            /// </summary>
            public Restriction ( string key , Dictionary<string , object> all ) { this.key = key; data = DefaultOptions.Get ( all , key ) as Dictionary<string , object>; }
            /// <summary>
            /// When no icon field is present, the key itself is used as the icon name.
            /// </summary>
            public string GetIcon ( ) { string icon = DefaultOptions.ToStr ( data , SecondaryResourceLoader.bxs ( 20524 ) ); return icon != null ? icon : key; }
        }

        [System.Serializable()]
        public sealed class Monster
        {
            private string key;
            private LevelConfig level;
            public Monster ( string key , LevelConfig level ) { this.key = key; this.level = level; }
            /// <summary>
            /// When no level matched, the key itself is converted to int. Otherwise a value read
            /// from the level is converted.
            /// </summary>
            public int getGearID ( ) { return level == null ? DefaultOptions.ToInt ( key ) : DefaultOptions.ToInt ( level.__ndbc1b4c900ffe48d575b5da5 ( ) ) ; }
        }
    }
    [System.Serializable()]
	public sealed class EmptyRecord
	{
        /// <summary>
        /// The chapter comes from the shared DataManager and is null when it is not found. Null
        /// data becomes an empty dictionary, so StepRecord always receives one.
        /// </summary>
        private static StepRecord Make ( string chapterCode , string kind , int schemeId , string oid , Dictionary<string , object> data )
        {
            ChapterData chapter = DataManager.fej ( ).GetChapter ( chapterCode );
            return new StepRecord ( chapter , kind , schemeId , oid , data != null ? data : new Dictionary<string , object> ( ) );
        }

        /// <summary>
        /// Both tutorial records share one kind but use different chapters, scheme ids and oids.
        /// </summary>
        public static StepRecord CreateFirstTutorial ( ) { return Make ( SecondaryResourceLoader.bxs ( 20476 ) , SecondaryResourceLoader.bxs ( 20712 ) , 1 , SecondaryResourceLoader.bxs ( 20716 ) , null ); }

        public static StepRecord CreateSecondTutorial ( ) { return Make ( SecondaryResourceLoader.bxs ( 20480 ) , SecondaryResourceLoader.bxs ( 20712 ) , 2 , SecondaryResourceLoader.bxs ( 20720 ) , null ); }

        public static StepRecord feq ( ) { return Make ( SecondaryResourceLoader.bxs ( 20700 ) , SecondaryResourceLoader.bxs ( 20700 ) , 0 , SecondaryResourceLoader.bxs ( 20704 ) , null ); }

        /// <summary>
        /// A null step gives id 0 and a null oid. Otherwise the step id goes into data, becomes the
        /// scheme id, and as text becomes the oid.
        /// </summary>
        public static StepRecord Create ( TutorialStep hero )
        {
            Dictionary<string , object> data = new Dictionary<string , object> ( );
            data [ SecondaryResourceLoader.bxs ( 20516 ) ] = hero == null ? 0 : hero.getId ( );
            return new StepRecord ( null , SecondaryResourceLoader.bxs ( 20620 ) , hero == null ? 0 : hero.getId ( ) , hero == null ? null : hero.getId ( ).ToString ( ) , data );
        }

        /// <summary>
        /// Returns null when the chapter is unknown. The data starts as a shallow copy of the stage
        /// row, so keys added here do not change the chapter's own row.
        /// </summary>
        public static StepRecord fem ( string type , int index , int partyIndex , Dictionary<string , object> [ ] rewards )
        {
            ChapterData chapter = DataManager.fej ( ).GetChapter ( type );
            if ( chapter == null ) return null;
            Dictionary<string , object> stage = chapter.Stage ( index , SecondaryResourceLoader.bxs ( 20400 ) );
            Dictionary<string , object> data = stage == null ? new Dictionary<string , object> ( ) : new Dictionary<string , object> ( stage );
            data [ SecondaryResourceLoader.bxs ( 20604 ) ] = partyIndex;
            data [ SecondaryResourceLoader.bxs ( 20580 ) ] = type;
            if ( rewards != null ) data [ SecondaryResourceLoader.bxs ( 20628 ) ] = rewards;
            // Reward fields are merged in list order. Later rewards overwrite earlier ones, as
            // well as the party, type and reward-list fields set just above.
            if ( rewards != null ) foreach ( Dictionary<string , object> reward in rewards ) if ( reward != null ) foreach ( KeyValuePair<string , object> pair in reward ) data [ pair.Key ] = pair.Value;
            // The oid joins type, a separator and index.
            return new StepRecord ( chapter , SecondaryResourceLoader.bxs ( 20440 ) , index , type + SecondaryResourceLoader.bxs ( 20416 ) + index , data );
        }

        public static void fem ( ChapterData chapter , int schemeId , string kind , List<StepTrigger [ ] > steps , List<bool> cleared , List<int> clearedNow , Dictionary<string , object> context , object data )
        {
            Dictionary<string , object> map = data as Dictionary<string , object>;
            if ( map == null ) return;
            // Appends one StepTrigger array per non-null wave to steps and a matching false to
            // cleared, so the two lists grow in step.
            Dictionary<string , object> [ ] waves = DefaultOptions.ToRecords ( DefaultOptions.Get ( map , SecondaryResourceLoader.bxs ( 20732 ) ) );
            for ( int w = 0 ; w < waves.Length ; w++ )
            {
                if ( waves [ w ] == null ) continue;
                Dictionary<string , object> [ ] monsters = DefaultOptions.ToRecords ( DefaultOptions.Get ( waves [ w ] , SecondaryResourceLoader.bxs ( 20584 ) ) );
                List<StepTrigger> wave = new List<StepTrigger> ( );
                for ( int m = 0 ; m < monsters.Length ; m++ )
                {
                    if ( monsters [ m ] == null ) continue;
                    LevelConfig level = DataManager.fej ( ).GetLevel ( DefaultOptions.Get ( monsters [ m ] , SecondaryResourceLoader.bxs ( 20556 ) ) );
                    // Monsters whose level cannot be found are skipped, so a wave array can be
                    // shorter than its source while m keeps the source position.
                    if ( level == null ) continue;
                    StepTrigger monster = new StepTrigger ( level , m , DefaultOptions.ToInt ( DefaultOptions.Get ( monsters [ m ] , SecondaryResourceLoader.bxs ( 20472 ) ) ) , w );
                    Dictionary<string , object> drops = DefaultOptions.Get ( monsters [ m ] , SecondaryResourceLoader.bxs ( 20484 ) ) as Dictionary<string , object>;
                    // Drop fields are copied into the trigger's state dictionary and overwrite
                    // entries with the same name.
                    if ( drops != null ) foreach ( KeyValuePair<string , object> drop in drops ) monster.GetStateData ( ) [ drop.Key ] = drop.Value;
                    wave.Add ( monster );
                }
                steps.Add ( wave.ToArray ( ) );
                cleared.Add ( false );
            }
            foreach ( KeyValuePair<string , object> pair in map )
            {
                // Every top-level field except the waves list is copied into context, overwriting
                // existing entries.
                if ( pair.Key != SecondaryResourceLoader.bxs ( 20732 ) ) context [ pair.Key ] = pair.Value;
            }
        }

        public static void fem ( object units , Vector2 origin , bool flip , Vector2 [ ] slots , Vector2 [ ] placed )
        {
            StepBase [ ] list = units as StepBase [ ];
            // Units must be a StepBase array and there must be at least one slot. Otherwise
            // nothing is placed.
            if ( list == null || slots == null || slots.Length == 0 ) return;
            for ( int k = 0 ; k < list.Length ; k++ )
            {
                // Slots are reused in a cycle, so with 2 slots the third unit takes slot 0 again.
                Vector2 slot = slots [ k % slots.Length ];
                // flip mirrors only the slot's x, so units on the other side face the same
                // vertical layout.
                Vector2 position = origin + ( flip ? new Vector2 ( -slot.x , slot.y ) : slot );
                // A position is recorded wherever placed has room, even for a null unit.
                if ( placed != null && k < placed.Length ) placed [ k ] = position;
                if ( list [ k ] != null ) list [ k ].SetBoardPosition ( position );
            }
        }
	}
}
