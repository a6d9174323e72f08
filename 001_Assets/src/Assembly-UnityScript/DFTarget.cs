using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DFTarget : JObject
{

	public DFTarget ()
	{
	}

	public override void Apply (int[] values, global::System.Boolean enabled, string key, Dictionary<string, int> lookup)
	{
		Apply(values, enabled, key, lookup, Core.EmbeddedResourceLoader.bxn(199609) != 0);
	}

	public override void Apply (int[] values, global::System.Boolean enabled, string key, Dictionary<string, int> lookup, global::System.Boolean force)
	{
		Apply(values, enabled, key, lookup, force, Core.SecondaryResourceLoader.bxs(239578));
	}

	public override void Apply (int[] values, global::System.Boolean enabled, string key, Dictionary<string, int> lookup, global::System.Boolean force, string label)
	{
	}

	public override global::System.Boolean IsReady ()
	{
		return Core.EmbeddedResourceLoader.bxn(199613) != 0;
	}

	public override void Reset ()
	{
	}

	public override Vector2 GetPosition2 ()
	{
		Vector2 position = default(Vector2);
		return position;
	}

	public override JAnimatedSprite GetSprite ()
	{
		return null;
	}

	public override void Play (string name, int[] values, Dictionary<string, int> lookup, global::System.Boolean loop, global::System.Boolean force)
	{
		Play(name, values, lookup, loop, force, Core.EmbeddedResourceLoader.bxn(199617) != 0);
	}

	public override void Play (string name, int[] values, Dictionary<string, int> lookup, global::System.Boolean loop, global::System.Boolean force, global::System.Boolean restart)
	{
	}

	public override void SetVolume (float volume)
	{
	}

	public override global::System.Boolean IsEnabled ()
	{
		return Core.EmbeddedResourceLoader.bxn(199621) != 0;
	}

	public override global::System.Boolean IsVisible2 ()
	{
		return Core.EmbeddedResourceLoader.bxn(199625) != 0;
	}

	public override void Show ()
	{
	}

	public override void Hide ()
	{
	}

	public override void Pause ()
	{
	}

	public override void Resume ()
	{
	}

	public override int GetCount ()
	{
		return Core.EmbeddedResourceLoader.bxn(199629);
	}

	public override Core.StepBase GetState ()
	{
		return null;
	}

	public override global::System.Boolean IsActive ()
	{
		return Core.EmbeddedResourceLoader.bxn(199633) != 0;
	}
}
