/*
 * Holds one costume banner entry built from a loosely typed dictionary, such as parsed data. The
 * constructor fills every field and takes defaults for missing keys. MergeFromDictionary then
 * overlays only the keys present, and ApplyTimeFields adds the scale and the date range. The
 * getters pick strings or nested dictionaries out of _image_arr, preferring an entry keyed by the
 * current kry string and falling back to a fixed key. Two getters look up a PlayerProfile by _id
 * on every call.
 */
using UnityEngine;
using System.Collections;
using Core;
using Boo.Lang.Runtime;
using System;
using System.Collections.Generic;
[System.Serializable()]
public class DFCostumeBannerData
{
	/// <summary>
	/// Null until a dictionary value is found under its key, and every getter that reads it checks
	/// for null first.
	/// </summary>
	private Dictionary<string , object> _image_arr;
	private int _id;
	private int _no;
	private bool _no_image;
	private float _rate;
	/// <summary>
	/// Both dates stay at DateTime.MinValue until ApplyTimeFields sets them, and MinValue serves as
	/// the marker for no date.
	/// </summary>
	private DateTime _start_datetime;
	private DateTime _end_datetime;
	public DFCostumeBannerData ( int id , Dictionary<string , object> data_arr )
	{
		_id = id;
		// A value that is not already a dictionary goes through Boo's RuntimeServices.Coerce
		// before the cast.
		if ( data_arr.ContainsKey ( SecondaryResourceLoader.bxs ( 99771 ) ) )
		{
			object obj = data_arr [ SecondaryResourceLoader.bxs ( 99771 ) ];
			if ( ! ( ( obj is Dictionary<string , object> ) ) ) obj = Boo.Lang.Runtime.RuntimeServices.Coerce ( obj , typeof ( Dictionary<string , object> ) );
			_image_arr = ( Dictionary<string , object> ) obj;
		}
		else _image_arr = null;
		// Each missing key falls back to a value from EmbeddedResourceLoader.bxn rather than
		// leaving the field at its type default.
		if ( data_arr.ContainsKey ( SecondaryResourceLoader.bxs ( 99784 ) ) ) _no = DefaultOptions.cle ( data_arr [ SecondaryResourceLoader.bxs ( 99784 ) ] );
		else _no = EmbeddedResourceLoader.bxn ( 58377 );
		if ( data_arr.ContainsKey ( SecondaryResourceLoader.bxs ( 99801 ) ) ) _no_image = DefaultOptions.stl ( data_arr [ SecondaryResourceLoader.bxs ( 99801 ) ] );
		else _no_image = EmbeddedResourceLoader.bxn ( 58381 ) != 0;
		// _rate and the dates are never read from data_arr here; only ApplyTimeFields sets them
		// from data.
		this._rate = EmbeddedResourceLoader.bxn ( 58385 );
		this._start_datetime = System.DateTime.MinValue;
		this._end_datetime = System.DateTime.MinValue;
	}
    public virtual void MergeFromDictionary ( Dictionary<string , object> data_arr )
    {
        string kry = Core.LocaleSettings.ens ( ).__nbeead77994cf573341ec17b5 ( );
        if ( data_arr.ContainsKey ( Core.SecondaryResourceLoader.bxs ( 99771 ) ) )
        {
            object obj = data_arr [ Core.SecondaryResourceLoader.bxs ( 99771 ) ];
            if ( ! ( ( obj is Dictionary<string , object> ) ) ) obj = Boo.Lang.Runtime.RuntimeServices.Coerce ( obj , typeof ( Dictionary<string , object> ) );
            Dictionary<string , object> t;
            t = ( Dictionary<string , object> ) obj;
            List<string> K;
            // Keys are copied into a list so the loop can index them. Matching entries in
            // _image_arr are overwritten and the others are kept, so a merge adds to the
            // dictionary rather than replacing it.
            K = new List<string> ( ( IEnumerable<string> ) t.Keys );
            int i;
            i = default( int ) ;
            // Merging into an object that was built without this key starts an empty dictionary
            // instead of dereferencing null.
            if ( _image_arr == null ) _image_arr = new Dictionary<string , object> ( );
            for ( ; i < K.Count ; i += Core.EmbeddedResourceLoader.bxn ( 58373 ) ) _image_arr [ K [ i ] ] = t [ K [ i ] ];
        }
        // Unlike the constructor, an absent key leaves _no and _no_image unchanged.
        if ( data_arr.ContainsKey ( Core.SecondaryResourceLoader.bxs ( 99784 ) ) ) this._no = Core.DefaultOptions.cle ( data_arr [ Core.SecondaryResourceLoader.bxs ( 99784 ) ] );
        if ( data_arr.ContainsKey ( Core.SecondaryResourceLoader.bxs ( 99801 ) ) ) this._no_image = Core.DefaultOptions.stl ( data_arr [ Core.SecondaryResourceLoader.bxs ( 99801 ) ] );
    }
    public virtual void ApplyTimeFields ( Dictionary<string , object> data_arr )
    {
        if ( data_arr.ContainsKey ( Core.SecondaryResourceLoader.bxs ( 99810 ) ) ) _rate = Core.DefaultOptions.stj ( data_arr [ Core.SecondaryResourceLoader.bxs ( 99810 ) ] );
        // A value that is not a string becomes null through the as cast, and Convert.ToDateTime of
        // a null string returns DateTime.MinValue, so the field still reads as unset. A badly
        // formed string throws FormatException.
        if ( data_arr.ContainsKey ( Core.SecondaryResourceLoader.bxs ( 99845 ) ) ) this._start_datetime = System.Convert.ToDateTime ( data_arr [ Core.SecondaryResourceLoader.bxs ( 99845 ) ] as string );
        if ( data_arr.ContainsKey ( Core.SecondaryResourceLoader.bxs ( 99866 ) ) ) this._end_datetime = System.Convert.ToDateTime ( data_arr [ Core.SecondaryResourceLoader.bxs ( 99866 ) ] as string );
    }
    public virtual string GetLocalizedName ( )
    {
        string kry = Core.LocaleSettings.ens ( ).__nbeead77994cf573341ec17b5 ( );
        // The lookup takes the entry under kry, else the entry under the fixed fallback key, else
        // null. A value that is not a string also yields null.
        return Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( this._image_arr , null ) ? null : ! this._image_arr.ContainsKey ( kry ) ? ! this._image_arr.ContainsKey ( Core.SecondaryResourceLoader.bxs ( 1291 ) ) ? null : this._image_arr [ Core.SecondaryResourceLoader.bxs ( 1291 ) ] as string : this._image_arr [ kry ] as string;
    }
    public virtual string GetDefaultName ( )
    {
        return Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( this._image_arr , null ) ? null : ! this._image_arr.ContainsKey ( Core.SecondaryResourceLoader.bxs ( 1291 ) ) ? null : this._image_arr [ Core.SecondaryResourceLoader.bxs ( 1291 ) ] as string;
    }
    public virtual int GetNumber ( )
    {
        return this._no;
    }
    public virtual bool IsAvailable ( )
    {
        return this._no_image;
    }
    public virtual int GetCostumeId ( )
    {
        return this._id;
    }
    public virtual Dictionary<string , object> GetVariantData ( )
    {
        string kry = Core.LocaleSettings.ens ( ).__nbeead77994cf573341ec17b5 ( );
        // Uses the same fallback order as GetLocalizedName, but the first key is kry joined with a
        // fixed suffix, and a value that is not a dictionary yields null.
        return Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( this._image_arr , null ) ? null : ! this._image_arr.ContainsKey ( Boo.Lang.Runtime.RuntimeServices.op_Addition ( kry , Core.SecondaryResourceLoader.bxs ( 99883 ) ) ) ? ! this._image_arr.ContainsKey ( Core.SecondaryResourceLoader.bxs ( 99896 ) ) ? null : this._image_arr [ Core.SecondaryResourceLoader.bxs ( 99896 ) ] as Dictionary<string , object> : this._image_arr [ Boo.Lang.Runtime.RuntimeServices.op_Addition ( kry , Core.SecondaryResourceLoader.bxs ( 99883 ) ) ] as
        Dictionary<string , object>;
    }
    public virtual float GetDisplayScale ( )
    {
        return this._rate;
    }
    public virtual string GetIconName ( )
    {
        // The profile is fetched by _id on every call rather than cached, and a missing profile
        // gives null.
        Core.PlayerProfile data = Core.DataManager.fej ( ).__n58f7b0780592032e4d8602a3 ( this._id );
        return Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( data , null ) ? null : data.__n356b8eaab7a7e25e347266a8 ( );
    }
    public virtual string GetDateRangeText ( )
    {
        // Only the start date is tested, so a start without an end prints the end as
        // DateTime.MinValue in the same format.
        return this._start_datetime != System.DateTime.MinValue ? Boo.Lang.Runtime.RuntimeServices.op_Addition ( Boo.Lang.Runtime.RuntimeServices.op_Addition ( this._start_datetime.ToString ( SecondaryResourceLoader.bxs ( 99917 ) ) , SecondaryResourceLoader.bxs ( 99938 ) ) , this._end_datetime.ToString ( SecondaryResourceLoader.bxs ( 99917 ) ) ) : null;
    }
    public virtual string GetProfileKey ( )
    {
        Core.PlayerProfile data = Core.DataManager.fej ( ).__n58f7b0780592032e4d8602a3 ( this._id );
        return Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( data , null ) ? null : data.__n5df7504bc193ee4c3deadede ( );
    }
}
