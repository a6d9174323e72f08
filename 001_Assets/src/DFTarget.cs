/*
 * Base type whose members are all virtual and either do nothing or return a fixed answer, for
 * subclasses to override. The shorter Apply and Play overloads fill in the missing trailing
 * arguments and forward to the longest overload, so a subclass can override just that one. The
 * boolean queries compare a Core.EmbeddedResourceLoader.bxn result with zero, GetCount returns
 * such a result unchanged, and the other getters return a default vector or null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DFTarget : JObject
{

	public DFTarget ()
	{
	}

	public virtual void Apply (int[] values, global::System.Boolean enabled, string key, Dictionary<string, int> lookup)
	{
		// Fills force from a bxn result compared with zero, then continues down the chain to the
		// six-argument overload.
		Apply(values, enabled, key, lookup, Core.EmbeddedResourceLoader.bxn(199609) != 0);
	}

	public virtual void Apply (int[] values, global::System.Boolean enabled, string key, Dictionary<string, int> lookup, global::System.Boolean force)
	{
		Apply(values, enabled, key, lookup, force, Core.SecondaryResourceLoader.bxs(239578));
	}

	/// <summary>
	/// Both Apply chains end here, and the body is empty, so nothing happens unless a subclass
	/// overrides this overload.
	/// </summary>
	public virtual void Apply (int[] values, global::System.Boolean enabled, string key, Dictionary<string, int> lookup, global::System.Boolean force, string label)
	{
	}

	public virtual global::System.Boolean IsReady ()
	{
		return Core.EmbeddedResourceLoader.bxn(199613) != 0;
	}

	public virtual void Reset ()
	{
	}

	public virtual Vector2 GetPosition2 ()
	{
		Vector2 position = default(Vector2);
		return position;
	}

	public virtual JAnimatedSprite GetSprite ()
	{
		return null;
	}

	public virtual void Play (string name, int[] values, Dictionary<string, int> lookup, global::System.Boolean loop, global::System.Boolean force)
	{
		Play(name, values, lookup, loop, force, Core.EmbeddedResourceLoader.bxn(199617) != 0);
	}

	public virtual void Play (string name, int[] values, Dictionary<string, int> lookup, global::System.Boolean loop, global::System.Boolean force, global::System.Boolean restart)
	{
	}

	public virtual void SetVolume (float volume)
	{
	}

	public virtual global::System.Boolean IsEnabled ()
	{
		return Core.EmbeddedResourceLoader.bxn(199621) != 0;
	}

	public virtual global::System.Boolean IsVisible2 ()
	{
		return Core.EmbeddedResourceLoader.bxn(199625) != 0;
	}

	public virtual void Show ()
	{
	}

	public virtual void Hide ()
	{
	}

	public virtual void Pause ()
	{
	}

	public virtual void Resume ()
	{
	}

	public virtual int GetCount ()
	{
		return Core.EmbeddedResourceLoader.bxn(199629);
	}

	public virtual Core.StepBase GetState ()
	{
		return null;
	}

	public virtual global::System.Boolean IsActive ()
	{
		return Core.EmbeddedResourceLoader.bxn(199633) != 0;
	}
}
