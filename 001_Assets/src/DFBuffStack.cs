/*
 * Keeps a fixed pool of DFBuffIcon children and maps the buff times from the player's tutorial
 * track onto them. RefreshFromStats passes each time through overwrite_position_property_of_,
 * which updates the icon already holding that type or claims a free one. Each claim stamps the
 * icon in hide_numbers_ with the rising top_icon_ counter. A second pass ranks the held,
 * non-fading icons by that stamp and moves each to its slot. Clicking an icon shows
 * overlap_component_ as a popup for that buff.
 */
using UnityEngine;
using Core;

[System.Serializable]
public class DFBuffStack : JObject
{
	DFBuffIcon[] icons_;
	int[] stack_numbers_;
	int[] hide_numbers_;
	JObject overlap_component_;
	JDynamicText overlap_text_;
	int top_icon_;
	
	public DFBuffStack()
	{

	}
	
	public override void OnInitialize()
	{
		// Both arrays come from loaded sizes, and the loop assumes hide_numbers_ is at least as
		// long as icons_ and that a child named with the prefix plus each index exists.
		icons_ = new DFBuffIcon[EmbeddedResourceLoader.GetInt(27277)];
		hide_numbers_ = new int[EmbeddedResourceLoader.GetInt(27281)];

		for ( int i = EmbeddedResourceLoader.GetInt(27285) ; i < icons_.Length; i += EmbeddedResourceLoader.GetInt(27293))
		{
			icons_[i] = (DFBuffIcon)this.FindChild(SecondaryResourceLoader.GetString(15479) + i);
			hide_numbers_[i] = EmbeddedResourceLoader.GetInt(27289);
			this.initialize_icon_(i);
		}
		overlap_component_ = this.FindChild(SecondaryResourceLoader.GetString(7764));
		overlap_text_ = (JDynamicText)overlap_component_.FindChild(SecondaryResourceLoader.GetString(9791));
	}
	
	/// <summary>
	/// This is a separate method so that each lambda captures its own i; a lambda made inside the
	/// for loop would capture the one shared loop variable.
	/// </summary>
	void initialize_icon_(int i)
	{
		icons_[i].SetClickCallback(new CompilerGenerated.VoidCallback(() => 
		{
			overlap_component_.ClearEffects();
			overlap_component_.SetVisible(EmbeddedResourceLoader.GetInt(27425) != 0);
			overlap_component_.SetAlpha(EmbeddedResourceLoader.GetInt(27429));
			overlap_component_.AddEffectWithRepeat(new ScaleTween(EmbeddedResourceLoader.GetInt(27433), EmbeddedResourceLoader.GetInt(27437), EmbeddedResourceLoader.GetFloat(27441)), EmbeddedResourceLoader.GetFloat(27445), EmbeddedResourceLoader.GetInt(27449) != 0);
			
			// The popup text key is a prefix plus the buff type, and the duration, scaled and
			// formatted, is passed as an argument at a loaded index.
			string type = icons_[i].GetBuffId();
			string[] args = new string[EmbeddedResourceLoader.GetInt(27453)];
			float time = icons_[i].GetDuration() * EmbeddedResourceLoader.GetInt(27461);
			args[EmbeddedResourceLoader.GetInt(27457)] = time.ToString(SecondaryResourceLoader.GetString(15490));
			
			overlap_component_.SetPosition(icons_[i].GetPosition() + new Vector4(EmbeddedResourceLoader.GetInt(27465), EmbeddedResourceLoader.GetInt(27469), EmbeddedResourceLoader.GetInt(27473), EmbeddedResourceLoader.GetInt(27477)));
			overlap_text_.SetStringCode(SecondaryResourceLoader.GetString(15495) + type, args);
		}));
	}
	
	public virtual void ResetState()
	{
		for (int i = EmbeddedResourceLoader.GetInt(27297); i < icons_.Length; i += EmbeddedResourceLoader.GetInt(27309)) {
			icons_[i].ResetState();
			icons_[i].SetVisible(EmbeddedResourceLoader.GetInt(27301) != 0);
			icons_[i].ClearEffects();
			hide_numbers_[i] = EmbeddedResourceLoader.GetInt(27305);
		}
		overlap_component_.ClearEffects();
		overlap_component_.SetVisible(EmbeddedResourceLoader.GetInt(27313) != 0);
	}
	
	/// <summary>
	/// Status and extra times have loaded offsets subtracted before use. The call order below
	/// decides which new buffs claim free icons first, and so their stamps and their relative
	/// order.
	/// </summary>
	public virtual void RefreshFromStats()
	{
		TutorialTrack stats = PlayerProgress.GetInstance().GetTrack();
		
		float first = stats.GetFirstBuffTime();
		float second = stats.GetSecondBuffTime();
		float third = stats.GetThirdBuffTime();
		float fourth = stats.GetFourthBuffTime();
		float fifth = stats.GetFifthBuffTime();
		float status_a = stats.GetStatusTime(SecondaryResourceLoader.GetString(11058)) - EmbeddedResourceLoader.GetInt(27317);
		float status_b = stats.GetStatusTime(SecondaryResourceLoader.GetString(11080)) - EmbeddedResourceLoader.GetInt(27321);
		float status_c = stats.GetStatusTime(SecondaryResourceLoader.GetString(14782)) - EmbeddedResourceLoader.GetInt(27325);
		float extra = stats.GetExtraTime() - EmbeddedResourceLoader.GetInt(27329);
		
		DFBuffStack _self = this;
		
		_self.overwrite_position_property_of_(SecondaryResourceLoader.GetString(14428), first);
		_self.overwrite_position_property_of_(SecondaryResourceLoader.GetString(14445), second);
		_self.overwrite_position_property_of_(SecondaryResourceLoader.GetString(14899), third);
		_self.overwrite_position_property_of_(SecondaryResourceLoader.GetString(14916), fourth);
		_self.overwrite_position_property_of_(SecondaryResourceLoader.GetString(15049), fifth);
		_self.overwrite_position_property_of_(SecondaryResourceLoader.GetString(11058), status_a);
		_self.overwrite_position_property_of_(SecondaryResourceLoader.GetString(11080), status_b);
		_self.overwrite_position_property_of_(SecondaryResourceLoader.GetString(14782), status_c);
		_self.overwrite_position_property_of_(SecondaryResourceLoader.GetString(8795), extra);
		
		// The two bonus buffs are only pushed when the track has them.
		if (stats.HasBonusBuffs()) {
			float bonus_a = stats.GetFirstBonusTime();
			float bonus_b = stats.GetSecondBonusTime();
			_self.overwrite_position_property_of_(SecondaryResourceLoader.GetString(15190), bonus_a);
			_self.overwrite_position_property_of_(SecondaryResourceLoader.GetString(15254), bonus_b);
		}
		
		// Layout pass: each held icon's order counts the steps for other held, non-fading icons
		// with a smaller stamp. With stamps 4, 7 and 9, the icon stamped 9 ends two steps above
		// the start value.
		for (int i = EmbeddedResourceLoader.GetInt(27333); i < icons_.Length; i += EmbeddedResourceLoader.GetInt(27381))
		{
			if (icons_[i].GetBuffId() == null)
				continue;
			
			int order = EmbeddedResourceLoader.GetInt(27337);
			for (int j = EmbeddedResourceLoader.GetInt(27341); j < icons_.Length; j += EmbeddedResourceLoader.GetInt(27349))
			{
				if (i == j)
					continue;
				if (icons_[j].GetBuffId() == null || icons_[j].IsFadingOut())
					continue;
				if (hide_numbers_[j] < hide_numbers_[i])
					order += EmbeddedResourceLoader.GetInt(27345);
			}
			
			// Order only shifts the third component, so icons line up along that axis.
			Vector4 pos = new Vector4(EmbeddedResourceLoader.GetInt(27353), EmbeddedResourceLoader.GetInt(27357), EmbeddedResourceLoader.GetInt(27361) + EmbeddedResourceLoader.GetInt(27365) * order, EmbeddedResourceLoader.GetInt(27369));
			int last_order = icons_[i].GetSortOrder();
			// A last sort order below the loaded threshold means the icon has not been placed, so
			// it snaps. A changed order tweens with a ShakeTween, and an unchanged order leaves
			// any running effect alone.
			if (last_order < EmbeddedResourceLoader.GetInt(27373))
			{
				icons_[i].ClearEffects();
				icons_[i].SetPosition(pos);
			}
			else if (last_order != order)
			{
				icons_[i].ClearEffects();
				icons_[i].AddEffect(new ShakeTween(pos, EmbeddedResourceLoader.GetFloat(27377)));
			}
			icons_[i].SetSortOrder(order);
		}
	}
	
	/// <summary>
	/// An icon that holds the type is always updated, even with the end duration, which is how it
	/// starts its revert. A new buff needs a non-sentinel duration and a free icon; when the pool
	/// is full it is dropped without notice.
	/// </summary>
	private void overwrite_position_property_of_(string type, float duration)
	{
		DFBuffIcon b = this.find_icon_(type);
		if (b)
		{
			b.SetBuff(type, EmbeddedResourceLoader.GetInt(27385), duration);
			b.SetVisible(EmbeddedResourceLoader.GetInt(27389) != 0);
		}
		else if (duration != EmbeddedResourceLoader.GetInt(27393))
		{
			b = find_unused_icon();
			if (b)
			{
				b.SetBuff(type, EmbeddedResourceLoader.GetInt(27397), duration);
				b.SetVisible(EmbeddedResourceLoader.GetInt(27401) != 0);
			}
		}
	}
	
	/// <summary>
	/// The first icon with a null buff id is stamped with top_icon_, which only ever grows, so
	/// later claims sort after earlier ones.
	/// </summary>
	private DFBuffIcon find_unused_icon()
	{
		for (int i = EmbeddedResourceLoader.GetInt(27413); i < icons_.Length; i += EmbeddedResourceLoader.GetInt(27421))
		{
			if (icons_[i].GetBuffId() == null)
			{
				this.hide_numbers_[i] = top_icon_;
				this.top_icon_ += EmbeddedResourceLoader.GetInt(27417);
				return icons_[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// The string == compares content, so any equal type string finds the icon.
	/// </summary>
	private DFBuffIcon find_icon_(string type)
	{
		for (int i = EmbeddedResourceLoader.GetInt(27405); i < icons_.Length; i += EmbeddedResourceLoader.GetInt(27409))
		{
			if (icons_[i].GetBuffId() == type)
				return icons_[i];
		}
		return null;
	}
}
