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
		private Dictionary<string , LevelConfig> _profile_locations;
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
		private Dictionary<string , object> nce_arr;
		private Dictionary<string , object> charm_list;
		private Dictionary<string , PlayerProfile> character_id_list;
		private List < PlayerProfile > character_list_arr;
		private Dictionary<string , object> costume_background_data;
		private List<DFCostumeBannerData> costume_background_list;
		public DataManager ( ) : base ( )
		{
		}
        public static DataManager fej ( )
        {
            if ( object.Equals ( null , _instance ) )
            {
                _instance = new DataManager ( );
            }
            return _instance;
        }
    }
    [System.Serializable()]
	public sealed class EmptyRecord
	{
	}
}
