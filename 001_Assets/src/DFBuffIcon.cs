/*
 * Shows one buff as an icon made of a background, an icon sprite and an optional count text, and
 * animates it through three tick-driven states. SetBuff claims the icon for a buff type, picks its
 * sprites and starts the level-up scaling. Later SetBuff calls for the same type go to
 * change_number_and_duration_, which updates the count and either starts a short jitter or a level
 * revert. OnTick advances whichever of level_up_, reverting_level_ or start_scale_up_ is set,
 * checked in that order, and SetForcedUpdate is called whenever one of them starts. A null type_
 * marks the icon as free for the owning stack to reuse.
 */
using UnityEngine;
using Core;

[System.Serializable]
public class DFBuffIcon : JObject
{
	JSlicedSprite icon_bg_;
	JSprite icon_;
	JDynamicText text_;
	string type_;
	int number_;
	float duration_;
	int priority_;
	System.DateTime second_0_;
	bool start_scale_up_;
	float scale_up_timer_;
	bool level_up_;
	float level_up_time_;
	bool reverting_level_;
	float level_revert_time_;
	
	/// <summary>
	/// priority_ is read by the stack as the last sort order, so its starting value decides whether
	/// the first layout snaps or tweens.
	/// </summary>
	public DFBuffIcon()
	{
		priority_ = EmbeddedResourceLoader.GetInt(27261);
	}
	
	/// <summary>
	/// These intervals are shared by every icon and divide the elapsed time in OnTick, so they set
	/// how long each animation lasts.
	/// </summary>
	[System.NonSerialized]
	static float icon_change_interval_ = EmbeddedResourceLoader.GetFloat(27265);
	[System.NonSerialized]
	static float level_revert_interval_ = EmbeddedResourceLoader.GetFloat(27269);
	[System.NonSerialized]
	static float level_up_interval_ = EmbeddedResourceLoader.GetFloat(27273);
	
	/// <summary>
	/// Must run before ResetState or SetBuff, which use icon_bg_ and icon_ without checks; text_ is
	/// only used behind an if (text_) test, so the count child is optional.
	/// </summary>
	public override void OnInitialize()
	{
		icon_bg_ = (JSlicedSprite)this.FindChild(SecondaryResourceLoader.GetString(14414));
		icon_ = (JSprite)this.FindChild(SecondaryResourceLoader.GetString(14419));
		text_ = (JDynamicText)this.FindChild(SecondaryResourceLoader.GetString(9791));
	}
	
	/// <summary>
	/// Setting type_ to null frees the slot for find_unused_icon, and clearing all three animation
	/// flags stops OnTick from moving it further.
	/// </summary>
	public virtual void ResetState()
	{
		type_ = null;
		number_ = EmbeddedResourceLoader.GetInt(26813);
		duration_ = EmbeddedResourceLoader.GetInt(26817);
		start_scale_up_ = EmbeddedResourceLoader.GetInt(26821) != 0;
		level_up_ = EmbeddedResourceLoader.GetInt(26825) != 0;
		reverting_level_ = EmbeddedResourceLoader.GetInt(26829) != 0;
		priority_ = EmbeddedResourceLoader.GetInt(26833);
		icon_bg_.SetVisible(EmbeddedResourceLoader.GetInt(26837) != 0);
		icon_.SetVisible(EmbeddedResourceLoader.GetInt(26841) != 0);
		this.SetForcedUpdate(EmbeddedResourceLoader.GetInt(26845) != 0);
		icon_bg_.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(26849), EmbeddedResourceLoader.GetInt(26853)));
		icon_.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(26857), EmbeddedResourceLoader.GetInt(26861)));
		if (text_) text_.SetVisible(EmbeddedResourceLoader.GetInt(26865) != 0);
	}
	
	public virtual string GetBuffId() { return type_; }
	public virtual float GetDuration() { return duration_; }
	public virtual bool IsFadingOut() { return reverting_level_; }

	public virtual void SetSortOrder(int p) { priority_ = p; }
	public virtual int GetSortOrder() { return priority_; }
	
	/// <summary>
	/// A null type resets the icon, and the current type only updates count and duration. A new
	/// type whose duration equals the loaded sentinel is refused before any field changes, so a
	/// buff that has already run out never claims an icon.
	/// </summary>
	public virtual bool SetBuff(string t, int number, float duration)
	{
		if (t == null)
		{
			this.ResetState();
			return EmbeddedResourceLoader.GetInt(26869) != 0;
		}
		else if (type_ == t)
		{
			change_number_and_duration_(number, duration);
			return EmbeddedResourceLoader.GetInt(26873) != 0;
		}
		
		if (duration == EmbeddedResourceLoader.GetInt(26877))
			return EmbeddedResourceLoader.GetInt(26881) != 0;
		
		type_ = t;
		number_ = number;
		duration_ = duration;

		string icon = null;
		
		// Two pairs of types pick their icon by type alone, while the next three types switch
		// between two sprites by comparing the new duration against a loaded threshold.
		if (t == SecondaryResourceLoader.GetString(14428) || t == SecondaryResourceLoader.GetString(14445))
		{
			if (t == SecondaryResourceLoader.GetString(14428))
				icon = SecondaryResourceLoader.GetString(14464);
			else
				icon = SecondaryResourceLoader.GetString(14513);
		}
		else if (t == SecondaryResourceLoader.GetString(11058))
		{
			if (duration >= EmbeddedResourceLoader.GetInt(26885))
				icon = SecondaryResourceLoader.GetString(14574);
			else
				icon = SecondaryResourceLoader.GetString(14619);
		}
		else if (t == SecondaryResourceLoader.GetString(11080))
		{
			if (duration >= EmbeddedResourceLoader.GetInt(26889))
				icon = SecondaryResourceLoader.GetString(14676);
			else
				icon = SecondaryResourceLoader.GetString(14723);
		}
		else if (t == SecondaryResourceLoader.GetString(14782))
		{
			if (duration >= EmbeddedResourceLoader.GetInt(26893))
				icon = SecondaryResourceLoader.GetString(14793);
			else
				icon = SecondaryResourceLoader.GetString(14840);
		}
		else if (t == SecondaryResourceLoader.GetString(14899) || t == SecondaryResourceLoader.GetString(14916))
		{
			if (t == SecondaryResourceLoader.GetString(14899))
				icon = SecondaryResourceLoader.GetString(14935);
			else
				icon = SecondaryResourceLoader.GetString(14986);
		}
		else if (t == SecondaryResourceLoader.GetString(15049))
		{
			icon = SecondaryResourceLoader.GetString(15072);
		}
		else if (t == SecondaryResourceLoader.GetString(8795))
		{
			icon = SecondaryResourceLoader.GetString(15125);
		}
		else if (t == SecondaryResourceLoader.GetString(15190))
		{
			icon = SecondaryResourceLoader.GetString(15209);
		}
		else if (t == SecondaryResourceLoader.GetString(15254))
		{
			icon = SecondaryResourceLoader.GetString(15273);
		}
		else
		{
			// An unknown type is logged, and icon stays null when it is passed to SetSprite5.
			Debug.LogError(SecondaryResourceLoader.GetString(15318) + t);
		}

		Color c = new Color(EmbeddedResourceLoader.GetInt(26897), EmbeddedResourceLoader.GetInt(26901), EmbeddedResourceLoader.GetInt(26905));

		// The background sprite depends on whether the stored duration is below a loaded
		// threshold.
		if (duration_ < EmbeddedResourceLoader.GetInt(26909))
		{
			icon_bg_.SetSprite3(SecondaryResourceLoader.GetString(15411));
			c = new Color(EmbeddedResourceLoader.GetInt(26913), EmbeddedResourceLoader.GetInt(26917), EmbeddedResourceLoader.GetInt(26921));
		}
		else
			icon_bg_.SetSprite3(SecondaryResourceLoader.GetString(15444));
		
		icon_.SetSprite5(icon);
		
		// Jitter, offsets and count text are cleared so that a reused icon starts at rest.
		start_scale_up_ = EmbeddedResourceLoader.GetInt(26925) != 0;
		
		icon_bg_.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(26929), EmbeddedResourceLoader.GetInt(26933)));
		icon_.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(26937), EmbeddedResourceLoader.GetInt(26941)));
		if (text_) text_.SetVisible(EmbeddedResourceLoader.GetInt(26945) != 0);
		
		reverting_level_ = EmbeddedResourceLoader.GetInt(26949) != 0;
		
		// A level-up already in progress is left to finish. Otherwise, if the background is
		// visible, the timer is set so that OnTick's s = time / interval equals the current x
		// scale divided by the loaded divisor. With an interval of 0.4 and a scale at half the
		// divisor, the timer starts at 0.2 and the growth carries on from there with no jump.
		if (!level_up_)
		{
			float icon_scale = icon_bg_.GetScale().x;
			level_up_ = EmbeddedResourceLoader.GetInt(26953) != 0;
			if (icon_bg_.IsActiveAndVisible())
				level_up_time_ = icon_scale / EmbeddedResourceLoader.GetFloat(26957) * icon_change_interval_;
			else
			{
				// A hidden icon instead restarts from a loaded time and fixed scales and is made
				// visible.
				level_up_time_ = EmbeddedResourceLoader.GetInt(26961);
				icon_bg_.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(26965), EmbeddedResourceLoader.GetInt(26969), EmbeddedResourceLoader.GetInt(26973)));
				icon_.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(26977), EmbeddedResourceLoader.GetInt(26981), EmbeddedResourceLoader.GetInt(26985)));
				icon_bg_.SetVisible(EmbeddedResourceLoader.GetInt(26989) != 0);
				icon_.SetVisible(EmbeddedResourceLoader.GetInt(26993) != 0);
			}
			this.SetForcedUpdate(EmbeddedResourceLoader.GetInt(26997) != 0);
		}

		return EmbeddedResourceLoader.GetInt(27001) != 0;
	} 
	
	/// <summary>
	/// Count text is shown only when n reaches a loaded minimum, and its colour depends on whether
	/// d is under a loaded threshold.
	/// </summary>
	void change_number_and_duration_(int n, float d)
	{
		Color c = new Color(EmbeddedResourceLoader.GetInt(27005), EmbeddedResourceLoader.GetInt(27009), EmbeddedResourceLoader.GetInt(27013));
		if (d < EmbeddedResourceLoader.GetInt(27017))
			c = new Color(EmbeddedResourceLoader.GetInt(27021), EmbeddedResourceLoader.GetInt(27025), EmbeddedResourceLoader.GetInt(27029));
		
		if (text_)
		if (n >= EmbeddedResourceLoader.GetInt(27033))
		{
			text_.SetText(n.ToString());
			text_.SetBaseColor(c);
			text_.SetVisible(EmbeddedResourceLoader.GetInt(27037) != 0);
		}
		else
			text_.SetVisible(EmbeddedResourceLoader.GetInt(27041) != 0);
		
		number_ = n;
		
		// A changed duration that is not the end sentinel starts the jitter only when no other
		// animation runs, so a jitter never cuts into a level-up or a revert.
		if (duration_ != d  &&  d != EmbeddedResourceLoader.GetInt(27045))
		{
			if (!start_scale_up_  &&  !reverting_level_  &&  !level_up_)
			{
				start_scale_up_ = EmbeddedResourceLoader.GetInt(27049) != 0;
				scale_up_timer_ = EmbeddedResourceLoader.GetInt(27053);
				this.SetForcedUpdate(EmbeddedResourceLoader.GetInt(27057) != 0);
			}
		}
		else if (d == EmbeddedResourceLoader.GetInt(27065))
		{
			start_scale_up_ = EmbeddedResourceLoader.GetInt(27069) != 0;
			
			icon_bg_.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(27073), EmbeddedResourceLoader.GetInt(27077)));
			icon_.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(27081), EmbeddedResourceLoader.GetInt(27085)));
			if (text_) text_.SetVisible(EmbeddedResourceLoader.GetInt(27089) != 0);
			
			level_up_ = EmbeddedResourceLoader.GetInt(27093) != 0;
			
			if (!reverting_level_)
			{
				reverting_level_ = EmbeddedResourceLoader.GetInt(27097) != 0;
				if (icon_bg_.IsActiveAndVisible())
				{
					float icon_scale = icon_bg_.GetScale().x;
					level_revert_time_ = (EmbeddedResourceLoader.GetInt(27101) - icon_scale / EmbeddedResourceLoader.GetFloat(27105)) * level_revert_interval_;
					if (level_revert_time_ < EmbeddedResourceLoader.GetInt(27109))
						level_revert_time_ = EmbeddedResourceLoader.GetInt(27113);
				}
				else
				{
					icon_bg_.SetVisible(EmbeddedResourceLoader.GetInt(27117) != 0);
					icon_.SetVisible(EmbeddedResourceLoader.GetInt(27121) != 0);
					reverting_level_ = EmbeddedResourceLoader.GetInt(27125) != 0;
					type_ = null;
					priority_ = EmbeddedResourceLoader.GetInt(27129);
				}
				this.SetForcedUpdate(EmbeddedResourceLoader.GetInt(27133) != 0);
			}
		}
		
		// Stored last because the comparison above needs the previous duration.
		duration_ = d;
	
	}
	
	
	/// <summary>
	/// Only one animation advances per tick, in this priority, so a level-up delays a pending
	/// revert or jitter until it ends.
	/// </summary>
	public override void OnTick(float t)
	{
		
		if (level_up_)
		{
			level_up_time_ += t;
			// s is the elapsed fraction of the interval, capped at a loaded value, and the same s
			// scales both sprites so they grow together.
			float s = level_up_time_ / icon_change_interval_;
			if (s >= EmbeddedResourceLoader.GetInt(27137)) s = EmbeddedResourceLoader.GetInt(27141);
			icon_bg_.SetScale(new Vector3(s,s,s) * EmbeddedResourceLoader.GetInt(27145));
			icon_.SetScale(new Vector3(s,s,s) * EmbeddedResourceLoader.GetInt(27149));
			
			if (s >= EmbeddedResourceLoader.GetInt(27153))
				level_up_ = EmbeddedResourceLoader.GetInt(27157) != 0;
		}
		else if (reverting_level_)
		{
			// Revert drives the scale from a loaded value minus s. On completion it clears type_
			// and priority_ and hides both sprites, which returns the slot to the pool.
			level_revert_time_ += t;
			float s = level_revert_time_ / level_revert_interval_;
			if (s >= EmbeddedResourceLoader.GetInt(27161)) s = EmbeddedResourceLoader.GetInt(27165);
			
			icon_bg_.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(27169) - s, EmbeddedResourceLoader.GetInt(27173) - s, EmbeddedResourceLoader.GetInt(27177) - s) * EmbeddedResourceLoader.GetInt(27181));
			icon_.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(27185) - s, EmbeddedResourceLoader.GetInt(27189) - s, EmbeddedResourceLoader.GetInt(27193) - s) * EmbeddedResourceLoader.GetInt(27197));
			
			if (s >= EmbeddedResourceLoader.GetInt(27201))
			{
				type_ = null;
				priority_ = EmbeddedResourceLoader.GetInt(27205);
				reverting_level_ = EmbeddedResourceLoader.GetInt(27209) != 0;
				icon_bg_.SetVisible(EmbeddedResourceLoader.GetInt(27213) != 0);
				icon_.SetVisible(EmbeddedResourceLoader.GetInt(27217) != 0);
			}
		}
		else if (start_scale_up_)
		{
			// Jitter applies one random offset per tick, centred by subtracting a loaded value
			// from Random.value and scaled by a loaded amplitude. Both sprites share the offset,
			// and the offsets are restored once the elapsed fraction reaches its limit.
			scale_up_timer_ += t;
			float s = scale_up_timer_ /level_up_interval_;
			
			if (s >= EmbeddedResourceLoader.GetInt(27221))
			{
				start_scale_up_ = EmbeddedResourceLoader.GetInt(27225) != 0;
				icon_bg_.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(27229), EmbeddedResourceLoader.GetInt(27233)));
				icon_.SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(27237), EmbeddedResourceLoader.GetInt(27241)));
			}
			else
			{
				float b = (Random.value - EmbeddedResourceLoader.GetFloat(27245)) * EmbeddedResourceLoader.GetInt(27249);
				float c = Random.value;
				float sc = EmbeddedResourceLoader.GetFloat(27253);
				Vector2 v = new Vector2(b, (c - sc) * EmbeddedResourceLoader.GetInt(27257));
				icon_bg_.SetOffset(v);
				icon_.SetOffset(v);
			}
		}
	}
}
