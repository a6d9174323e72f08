using UnityEngine;
using System.Collections.Generic;
using Boo.Lang.Runtime;
namespace Core
{
    [System.Serializable()]
	public sealed class ChapterData
	{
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
		private int[] _normals;
		private Dictionary<string , object>[] _customs;
		private Dictionary<string , object> _extraSection;
		private int[] _ids;
		private Dictionary<string , object> _options;
		private string _tag;
		public ChapterData ( string mon , int dirc , Dictionary<string , object> sdata , Dictionary<string , SpriteSlot [ ] > animations ) : base ( )
		{
			this._animations = animations;
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 95564 ) ) )
			{
				this._key = sdata [ SecondaryResourceLoader.bxs ( 95564 ) ] as string;
				this._key = this._key.ToLower ();
			}
			this._monster = mon;
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 98328 ) ) )
			{
				object obj = sdata [ SecondaryResourceLoader.bxs ( 98328 ) ];
				if ( ! ( ( obj is string ) ) ) obj = Boo.Lang.Runtime.RuntimeServices.Coerce ( obj , typeof ( string ) );
				this._resourceName = ( string ) obj;
			}
			else this._resourceName = mon;
			this._isSpecial = _resourceName == SecondaryResourceLoader.bxs ( 7090 );
			this._direction = dirc;
			this._motionType = SecondaryResourceLoader.bxs ( 7116 );
			this._variant = SecondaryResourceLoader.bxs ( 7116 );
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 98339 ) ) ) this._variant = sdata [ SecondaryResourceLoader.bxs ( 98339 ) ] as string;
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 13241 ) ) ) this._motionType = SecondaryResourceLoader.bxs ( 13241 );
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 10274 ) ) ) this._motionType = SecondaryResourceLoader.bxs ( 10274 );
			if ( mon == SecondaryResourceLoader.bxs ( 11724 ) ) this._motionType = SecondaryResourceLoader.bxs ( 11724 );
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 98360 ) ) ) this._param = DefaultOptions.cle ( sdata [ SecondaryResourceLoader.bxs ( 98360 ) ] );
			if ( sdata.ContainsKey ( SecondaryResourceLoader.bxs ( 98383 ) ) )
			{
				Dictionary<string , object> adata = sdata [ SecondaryResourceLoader.bxs ( 98383 ) ] as Dictionary<string , object>;
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98410 ) ) )
				{
					Dictionary<string , object> object1 = adata [ SecondaryResourceLoader.bxs ( 98410 ) ] as Dictionary<string , object>;
					this._baseMax = DefaultOptions.cle ( object1 [ SecondaryResourceLoader.bxs ( 97745 ) ] );
					this._baseNormal = DefaultOptions.cle ( object1 [ SecondaryResourceLoader.bxs ( 98437 ) ] );
					this._baseCustom = object1 [ SecondaryResourceLoader.bxs ( 98448 ) ] as Dictionary<string , object>;
				}
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98461 ) ) ) this._firstSection = adata [ SecondaryResourceLoader.bxs ( 98461 ) ] as Dictionary<string , object>;
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98486 ) ) ) this._secondSection = adata [ SecondaryResourceLoader.bxs ( 98486 ) ] as Dictionary<string , object>;
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98517 ) ) ) this._thirdSection = adata [ SecondaryResourceLoader.bxs ( 98517 ) ] as Dictionary<string , object>;
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98538 ) ) ) this._extraSection = adata [ SecondaryResourceLoader.bxs ( 98538 ) ] as Dictionary<string , object>;
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98573 ) ) )
				{
					Dictionary<string , object>[] list = adata [ SecondaryResourceLoader.bxs ( 98573 ) ] as Dictionary<string , object>[];
					if ( ! Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( list , null ) ) if ( ( list as System.Array ).Length > EmbeddedResourceLoader.bxn ( 57917 ) )
					{
						this._ids = new int [ ( list as System.Array ).Length ];
						for ( int i = EmbeddedResourceLoader.bxn ( 57921 ) ; i < ( list as System.Array ).Length ; i += EmbeddedResourceLoader.bxn ( 57925 ) )
						{
							Dictionary<string , object> object2 = list [ i ];
							_ids [ i ] = DefaultOptions.cle ( object2 [ SecondaryResourceLoader.bxs ( 19281 ) ] );
						}
					}
				}
				if ( adata.ContainsKey ( SecondaryResourceLoader.bxs ( 98606 ) ) )
				{
					Dictionary<string , object> object3 = adata [ SecondaryResourceLoader.bxs ( 98606 ) ] as Dictionary<string , object>;
					if ( object3 is Dictionary<string , object> )
					{
						int lmax = EmbeddedResourceLoader.bxn ( 57929 );
						if ( object3.ContainsKey ( SecondaryResourceLoader.bxs ( 97745 ) ) ) lmax = DefaultOptions.cle ( object3 [ SecondaryResourceLoader.bxs ( 97745 ) ] );
						int [ ] norms = null;
						if ( object3.ContainsKey ( SecondaryResourceLoader.bxs ( 98437 ) ) ) norms = DefaultOptions.stm ( object3 [ SecondaryResourceLoader.bxs ( 98437 ) ] );
						Dictionary<string , object>[] customs = null;
						if ( object3.ContainsKey ( SecondaryResourceLoader.bxs ( 98448 ) ) ) customs = object3 [ SecondaryResourceLoader.bxs ( 98448 ) ] as Dictionary<string , object>[];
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
    }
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
		public ProductEntry ( Dictionary<string , object> dic ) : base ( )
		{
			_cid = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98625 ) ] );
			_name = dic [ SecondaryResourceLoader.bxs ( 17266 ) ] as string;
			_posX = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98636 ) ] );
			_posY = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98661 ) ] );
			if ( dic.ContainsKey ( SecondaryResourceLoader.bxs ( 98690 ) ) ) _length = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98690 ) ] );
			else _length = EmbeddedResourceLoader.bxn ( 58017 );
			_width = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98727 ) ] );
			_height = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98762 ) ] );
			_action = dic [ SecondaryResourceLoader.bxs ( 98801 ) ] as string;
			_tag = dic [ SecondaryResourceLoader.bxs ( 19272 ) ] as string;
		}
    }
    [System.Serializable()]
	public sealed class ExtraRecord
	{
		private int _order;
		private int _cid;
		private Dictionary<string , object> _data;
		private string _tag;
		public ExtraRecord ( Dictionary<string , object> dic ) : base ( )
		{
			_cid = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98836 ) ] );
			_data = dic [ SecondaryResourceLoader.bxs ( 17266 ) ] as Dictionary<string , object>;
			_tag = dic [ SecondaryResourceLoader.bxs ( 19272 ) ] as string;
			_order = DefaultOptions.cle ( dic [ SecondaryResourceLoader.bxs ( 98861 ) ] );
		}
    }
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
			_cutsceneId = EmbeddedResourceLoader.bxn ( 58173 );
			_animationId = EmbeddedResourceLoader.bxn ( 58177 );
			_distance = EmbeddedResourceLoader.bxn ( 58181 );
			_speed = EmbeddedResourceLoader.bxn ( 58185 );
			_command = dic [ SecondaryResourceLoader.bxs ( 99376 ) ] as string;
			_data = dic [ SecondaryResourceLoader.bxs ( 17266 ) ] as Dictionary<string , object>;
			if ( _command.IndexOf ( SecondaryResourceLoader.bxs ( 99387 ) ) >= EmbeddedResourceLoader.bxn ( 58189 ) )
			{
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
				UnityEngine.Debug.LogError ( Boo.Lang.Runtime.RuntimeServices.op_Addition ( SecondaryResourceLoader.bxs ( 99651 ) , _command ) );
			}
		}
    }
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
    }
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
    }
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
    }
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
			this.SubDelay = System.DateTime.Now.AddSeconds ( subDelay );
		}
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
    }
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
	}
}
