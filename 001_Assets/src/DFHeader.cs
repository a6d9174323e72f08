/*
 * Manages a header made of a halo sprite, a rectangle and a text child, plus three banner prefabs
 * borrowed from SpriteCache under this object's transform. SpawnBanners creates the banners once
 * and places them by screen aspect ratio. The Show*Banner methods, which need the banners to
 * exist, switch which banners are active, and ReleaseBanners returns them. Two generator state
 * machines run the animated sequences. SetFlagsRoutine shows or hides the header with a scale
 * tween and waits for the tween callback. ReadSettingsRoutine plays a dictionary of text codes and
 * delays, then waits for a click on the halo.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using Core;
using JsonFx.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class DFHeader : JObject
{
	/// <summary>
	/// Banner instances owned through SpriteCache. A null hoverBar means they are not spawned, and
	/// other methods check it.
	/// </summary>
	private  GameObject hoverBar;
	
	private  GameObject normalBar;
	
	private  GameObject hoverNormalBar;
	
	private  JSprite haloSprite;
	
	private  JRectangle headerRect;
	
	private  JDynamicText headerText;
	
	public DFHeader() : base()
	{
	}
	
	public override void OnInitialize()
	{
		// Direct casts throw InvalidCastException if a child has an unexpected type.
		haloSprite = (JSprite)FindChild(SecondaryResourceLoader.ReadString(13283));
		headerRect = (JRectangle)FindChild(SecondaryResourceLoader.ReadString(6502));
		headerText = (JDynamicText)FindChild(SecondaryResourceLoader.ReadString(9791));
	}
	
	/// <summary>
	/// Resets the three children to loaded visibility flags and removes any halo click handler,
	/// giving each sequence a known starting point.
	/// </summary>
	public virtual void RefreshVisibility()
	{
		haloSprite.SetVisible(EmbeddedResourceLoader.ReadInt(117526) != 0);
		haloSprite.SetOnClick(null);
		headerRect.SetVisible(EmbeddedResourceLoader.ReadInt(117530) != 0);
		headerText.SetVisible(EmbeddedResourceLoader.ReadInt(117534) != 0);
	}
	
	public virtual void SpawnBanners()
	{
		// The guard makes repeated calls a no-op until ReleaseBanners clears hoverBar.
		if (hoverBar != null)
		{
			return;
		}
		Vector2 v = GetScreenSize();
		var n = EmbeddedResourceLoader.ReadFloat(117538);
		var n2 = EmbeddedResourceLoader.ReadFloat(117542);
		var n3 = (float)EmbeddedResourceLoader.ReadInt(117546);
		var n4 = (float)EmbeddedResourceLoader.ReadInt(117550);
		// num is height over width. Below n it takes n3, above n2 it takes n4, and in between it
		// blends the two.
		var num = v.y / v.x;
		var num2 = 0f;
		if (num < n)
		{
			num2 = n3;
		}
		else if (num > n2)
		{
			num2 = n4;
		}
		else
		{
			// num3 runs from 0 at n to 1 at n2. Example: a ratio halfway between them gives num3 =
			// 0.5.
			var n5 = n2 - n;
			var num3 = (num - n) / n5;
			num2 = n4 * num3 + n3 * (EmbeddedResourceLoader.ReadInt(117554) - num3);
		}
		// The spawned prefab is parented under this header's transform, and ReleasePrefab later
		// returns it with that same transform.
		hoverBar = SpriteCache.GetInstance().SpawnPrefab(SecondaryResourceLoader.ReadString(6453), cachedTransform);
		hoverBar.transform.localPosition = new Vector3((float)EmbeddedResourceLoader.ReadInt(117558), num2, (float)EmbeddedResourceLoader.ReadInt(117562));
		hoverBar.SetActive(EmbeddedResourceLoader.ReadInt(117566) != 0);
		// Walks the banner's direct children, coerces each item to Transform through the Boo
		// runtime, and sets the active state of the two named children. All other children are
		// skipped.
		var enumerator = UnityRuntimeServices.GetEnumerator(hoverBar.transform);
		while (enumerator.MoveNext())
		{
			var obj = enumerator.Current;
			if (!(obj is Transform))
			{
				obj = RuntimeServices.Coerce(obj, typeof(Transform));
			}
			var transform = (Transform)obj;
			if (transform.name == SecondaryResourceLoader.ReadString(152847))
			{
				transform.gameObject.SetActive(EmbeddedResourceLoader.ReadInt(117570) != 0);
				UnityRuntimeServices.Update(enumerator, transform);
				continue;
			}
			if (!(transform.name == SecondaryResourceLoader.ReadString(152874)))
			{
				continue;
			}
			transform.gameObject.SetActive(EmbeddedResourceLoader.ReadInt(117574) != 0);
			UnityRuntimeServices.Update(enumerator, transform);
		}
		// normalBar uses the same aspect-derived height num2 as hoverBar. hoverNormalBar below
		// gets a fixed position until ShowTitleBanner moves it.
		normalBar = SpriteCache.GetInstance().SpawnPrefab(SecondaryResourceLoader.ReadString(107033), cachedTransform);
		normalBar.transform.localPosition = new Vector3((float)EmbeddedResourceLoader.ReadInt(117578), num2, (float)EmbeddedResourceLoader.ReadInt(117582));
		normalBar.SetActive(EmbeddedResourceLoader.ReadInt(117586) != 0);
		hoverNormalBar = SpriteCache.GetInstance().SpawnPrefab(SecondaryResourceLoader.ReadString(7215), cachedTransform);
		hoverNormalBar.transform.localPosition = new Vector3((float)EmbeddedResourceLoader.ReadInt(117590), (float)EmbeddedResourceLoader.ReadInt(117594), (float)EmbeddedResourceLoader.ReadInt(117598));
		hoverNormalBar.SetActive(EmbeddedResourceLoader.ReadInt(117602) != 0);
		var enumerator2 = UnityRuntimeServices.GetEnumerator(hoverNormalBar.transform);
		while (enumerator2.MoveNext())
		{
			var item = enumerator2.Current;
			if (!(item is Transform))
			{
				item = RuntimeServices.Coerce(item, typeof(Transform));
			}
			var transform2 = (Transform)item;
			if (transform2.name == SecondaryResourceLoader.ReadString(152847))
			{
				transform2.gameObject.SetActive(EmbeddedResourceLoader.ReadInt(117606) != 0);
				UnityRuntimeServices.Update(enumerator2, transform2);
				continue;
			}
			if (!(transform2.name == SecondaryResourceLoader.ReadString(152874)))
			{
				continue;
			}
			transform2.gameObject.SetActive(EmbeddedResourceLoader.ReadInt(117610) != 0);
			UnityRuntimeServices.Update(enumerator2, transform2);
		}
	}
	
	/// <summary>
	/// Dereferences the banners, so SpawnBanners must have run (SetFlagSequence calls it first).
	/// The aspect blend repeats SpawnBanners' calculation with its own constants.
	/// </summary>
	public virtual void ShowTitleBanner()
	{
		RefreshVisibility();
		hoverNormalBar.SetActive(EmbeddedResourceLoader.ReadInt(117614) != 0);
		hoverBar.SetActive(EmbeddedResourceLoader.ReadInt(117618) != 0);
		normalBar.SetActive(EmbeddedResourceLoader.ReadInt(117622) != 0);
		Vector2 v = GetScreenSize();
		var n = EmbeddedResourceLoader.ReadFloat(117626);
		var n2 = EmbeddedResourceLoader.ReadFloat(117630);
		var n3 = (float)EmbeddedResourceLoader.ReadInt(117634);
		var n4 = (float)EmbeddedResourceLoader.ReadInt(117638);
		var num = v.y / v.x;
		var num2 = 0f;
		if (num < n)
		{
			num2 = n3;
		}
		else if (num > n2)
		{
			num2 = n4;
		}
		else
		{
			var n5 = n2 - n;
			var num3 = (num - n) / n5;
			num2 = n4 * num3 + n3 * (EmbeddedResourceLoader.ReadInt(117642) - num3);
		}
		// The blended value is added to a loaded base height, so hoverNormalBar tracks the screen
		// shape in the title layout.
		hoverNormalBar.transform.localPosition = new Vector3((float)EmbeddedResourceLoader.ReadInt(117646), EmbeddedResourceLoader.ReadInt(117650) + num2, (float)EmbeddedResourceLoader.ReadInt(117654));
		hoverNormalBar.SetActive(EmbeddedResourceLoader.ReadInt(117658) != 0);
		SetVisible(EmbeddedResourceLoader.ReadInt(117662) != 0);
	}
	
	/// <summary>
	/// Same toggling as the title layout, but it returns hoverNormalBar to a fixed position.
	/// </summary>
	public virtual void ShowDefaultBanner()
	{
		RefreshVisibility();
		hoverNormalBar.SetActive(EmbeddedResourceLoader.ReadInt(117666) != 0);
		hoverBar.SetActive(EmbeddedResourceLoader.ReadInt(117670) != 0);
		normalBar.SetActive(EmbeddedResourceLoader.ReadInt(117674) != 0);
		hoverNormalBar.transform.localPosition = new Vector3((float)EmbeddedResourceLoader.ReadInt(117678), (float)EmbeddedResourceLoader.ReadInt(117682), (float)EmbeddedResourceLoader.ReadInt(117686));
		hoverNormalBar.SetActive(EmbeddedResourceLoader.ReadInt(117690) != 0);
		SetVisible(EmbeddedResourceLoader.ReadInt(117694) != 0);
	}
	
	public virtual void ShowFrontBanner()
	{
		RefreshVisibility();
		hoverNormalBar.SetActive(EmbeddedResourceLoader.ReadInt(117698) != 0);
		hoverBar.SetActive(EmbeddedResourceLoader.ReadInt(117702) != 0);
		normalBar.SetActive(EmbeddedResourceLoader.ReadInt(117706) != 0);
		// This second SetActive on hoverBar decides its final state, whatever the line above set.
		hoverBar.SetActive(EmbeddedResourceLoader.ReadInt(117710) != 0);
		SetVisible(EmbeddedResourceLoader.ReadInt(117714) != 0);
	}
	
	public virtual void ShowBackBanner()
	{
		RefreshVisibility();
		hoverNormalBar.SetActive(EmbeddedResourceLoader.ReadInt(117718) != 0);
		hoverBar.SetActive(EmbeddedResourceLoader.ReadInt(117722) != 0);
		normalBar.SetActive(EmbeddedResourceLoader.ReadInt(117726) != 0);
		// Likewise, only this later SetActive on normalBar decides its final state.
		normalBar.SetActive(EmbeddedResourceLoader.ReadInt(117730) != 0);
		SetVisible(EmbeddedResourceLoader.ReadInt(117734) != 0);
	}
	
	/// <summary>
	/// Does nothing before the banners are spawned or when the header becomes visible. On hiding,
	/// it sets all three banners from loaded flags.
	/// </summary>
	public override void OnVisibilityChanged(bool a)
	{
		if (hoverBar == null)
		{
			return;
		}
		if (a)
		{
			return;
		}
		normalBar.SetActive(EmbeddedResourceLoader.ReadInt(117738) != 0);
		hoverBar.SetActive(EmbeddedResourceLoader.ReadInt(117742) != 0);
		hoverNormalBar.SetActive(EmbeddedResourceLoader.ReadInt(117746) != 0);
	}
	
	/// <summary>
	/// Hands all three banners back to SpriteCache and clears the fields, which lets SpawnBanners
	/// create fresh ones.
	/// </summary>
	public virtual void ReleaseBanners()
	{
		SpriteCache.GetInstance().ReleasePrefab(hoverBar, cachedTransform);
		SpriteCache.GetInstance().ReleasePrefab(normalBar, cachedTransform);
		SpriteCache.GetInstance().ReleasePrefab(hoverNormalBar, cachedTransform);
		hoverBar = null;
		normalBar = null;
		hoverNormalBar = null;
	}
	
	/// <summary>
	/// Each call builds a new generator, so separately started runs never share state.
	/// </summary>
	public virtual IEnumerator SetFlagsRoutine(bool a)
	{
		return new SetFlagSequence(a, this).GetEnumerator();
	}
	
	public virtual IEnumerator ReadSettingsRoutine(Dictionary<string, object> a)
	{
		return new ReadSettingsSequence(a, this).GetEnumerator();
	}
	
	/// <summary>
	/// Uses the same sound key as PlayHeaderSoundAlt. The two are called from different sequences.
	/// </summary>
	internal void PlayHeaderSound()
	{
		DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.ReadString(6334));
	}
	
	internal void SetHeaderVisible()
	{
		SetVisible(EmbeddedResourceLoader.ReadInt(117750) != 0);
	}
	
	internal void PlayHeaderSoundAlt()
	{
		DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.ReadString(6334));
	}
	
	internal void SetHeaderVisibleAlt()
	{
		SetVisible(EmbeddedResourceLoader.ReadInt(117754) != 0);
	}
	
	/// <summary>
	/// Mutable box shared between a running sequence and a tween callback. The callback writes
	/// isEnabled, and the sequence polls it each frame.
	/// </summary>
	[Serializable]
	internal sealed class HeaderFlag
	{
		internal  bool isEnabled;
	}
	
	[Serializable]
	internal sealed class HeaderOption
	{
		internal  bool isSelected;
	}
	
	[Serializable]
	internal sealed class HeaderFlagSetter
	{
		internal  DFHeader.HeaderFlag flag;

		public HeaderFlagSetter(HeaderFlag a) : base()
		{
			flag = a;
		}
		
		/// <summary>
		/// Stores a loaded flag into the shared box and returns that same value.
		/// </summary>
		public bool SetFlag()
		{
			var target = flag;
			var num = EmbeddedResourceLoader.ReadInt(117758);
			var result = num != 0;
			target.isEnabled = (num != 0);
			return result;
		}
	}
	
	[Serializable]
	internal sealed class HeaderFlagToggler
	{
		internal  DFHeader.HeaderFlag flag;

		public HeaderFlagToggler(HeaderFlag a) : base()
		{
			flag = a;
		}
		
		/// <summary>
		/// Despite the name, this assigns a loaded value rather than inverting the current one.
		/// </summary>
		public bool ToggleFlag()
		{
			var target = flag;
			var num = EmbeddedResourceLoader.ReadInt(117762);
			var result = num != 0;
			target.isEnabled = (num != 0);
			return result;
		}
	}
	
	/// <summary>
	/// Used as the halo click handler. It writes isSelected, which ReadSettingsSequence polls.
	/// </summary>
	[Serializable]
	internal sealed class HeaderOptionSetter
	{
		internal  DFHeader.HeaderOption option;

		public HeaderOptionSetter(HeaderOption a) : base()
		{
			option = a;
		}
		
		public bool SetOption()
		{
			var target = option;
			var num = EmbeddedResourceLoader.ReadInt(117766);
			var result = num != 0;
			target.isSelected = (num != 0);
			return result;
		}
	}
	
	[Serializable]
	internal sealed class SetFlagSequence : GenericGenerator<object>
	{
		[Serializable]
		internal sealed class SetFlagSequenceState : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal  int state;
			
			internal  int step;
			
			internal  HeaderFlag flag;
			
			internal  bool enable;
			
			internal  DFHeader owner;

			public SetFlagSequenceState(bool a, DFHeader b) : base()
			{
				enable = a;
				owner = b;
			}

			/// <summary>
			/// _state 0 runs the setup, 2 resumes the wait loop, and 1 means finished, so further
			/// calls return false.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				// A fresh box per run, so a callback from an earlier tween cannot end this wait.
				flag = new HeaderFlag();
				step = 0;
				owner.RefreshVisibility();
				if (enable)
				{
					owner.SpawnBanners();
					owner.ShowTitleBanner();
					// Scales from 0 to 1 over 0.3 seconds. When the tween finishes, the callback
					// writes the shared flag that the loop below waits on.
					owner.AddEffectWithDurationAndCallback(new ScaleTween(0f, 1f, 0.3f), 0f, false, new CompilerGenerated.CallableWrapper(new HeaderFlagSetter(flag).SetFlag));
					owner.PlayHeaderSound();
				}
				else
				{
					owner.ShowDefaultBanner();
					// Hide path: scales from 1 to 0 over 0.3 seconds with the same kind of
					// completion callback.
					owner.AddEffectWithDurationAndCallback(new ScaleTween(1f, 0f, 0.3f), 0f, false, new CompilerGenerated.CallableWrapper(new HeaderFlagToggler(flag).ToggleFlag));
				}
			resume2:
				if (!flag.isEnabled)
				{
					// Yields one frame per check while the flag is unset. step counts the frames
					// waited.
					step += 1;
					return Yield(2, null);
				}
				// Only the hide path applies the final visibility once the tween has finished. It
				// then yields a last default value before finishing.
				if (!enable) owner.SetHeaderVisible();
				return YieldDefault(1);
			}
		}

		internal  bool enable;
		
		internal  DFHeader owner;

		public SetFlagSequence(bool a, DFHeader b) : base()
		{
			enable = a;
			owner = b;
		}
		
		/// <summary>
		/// Copies the captured arguments into a new state object for each enumeration.
		/// </summary>
		public override IEnumerator<object> GetEnumerator()
		{
			return new SetFlagSequence.SetFlagSequenceState(enable, owner);
		}
	}
	
	[Serializable]
	internal sealed class ReadSettingsSequence : GenericGenerator<object>
	{
		[Serializable]
		internal sealed class ReadSettingsSequenceState : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal  string key;
			
			internal  string[] keys;
			
			internal  string stringValue;
			
			internal  float floatValue;
			
			internal  int index;
			
			internal  float elapsed;
			
			internal  int count;
			
			internal  HeaderOption option;
			
			internal  Dictionary<string, object> settings;
			
			internal  DFHeader owner;

			public ReadSettingsSequenceState(Dictionary<string, object> a, DFHeader b) : base()
			{
				settings = a;
				owner = b;
			}

			/// <summary>
			/// _state 2 continues the key loop, 3 continues a timed wait, 4 waits for the halo
			/// click, and 1 means finished.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 3: goto resume3;
					case 4: goto resume4;
					case 1: return false;
				}
				// Keys are copied to an array so iteration by index survives across yields. A null
				// dictionary gives zero keys and goes straight to the halo wait.
				count = settings == null ? 0 : settings.Count;
				keys = new string[count];
				if (settings != null) settings.Keys.CopyTo(keys, 0);
				index = 0;
				owner.RefreshVisibility();
			resume2:
				if (index < count)
				{
					key = keys[index];
					index += 1;
					// A string value is shown as a text code and holds for exactly one frame.
					if (settings[key] is string)
					{
						stringValue = (string)settings[key];
						owner.headerText.SetVisible(true);
						owner.headerText.SetStringCode(stringValue);
						return Yield(2, null);
					}
					// Any other value is treated as a delay in seconds: null becomes 0, and a
					// value Convert.ToSingle cannot handle throws. A delay of 0 or less moves on
					// to the next key without yielding.
					floatValue = settings[key] == null ? 0f : Convert.ToSingle(settings[key]);
					elapsed = 0f;
					goto resume3;
				}
				// After the last key, the halo is shown and armed with a click handler that writes
				// a fresh option box.
				option = new HeaderOption();
				owner.haloSprite.SetVisible(true);
				owner.haloSprite.SetOnClick(new CompilerGenerated.CallableWrapper(new HeaderOptionSetter(option).SetOption));
				goto resume4;
			resume3:
				if (elapsed < floatValue)
				{
					// Accumulates frame time until the delay is reached. Example: 0.5 at 60 frames
					// per second waits about 30 frames.
					elapsed += Time.deltaTime;
					return Yield(3, null);
				}
				goto resume2;
			resume4:
				if (!option.isSelected) return Yield(4, null);
				// Once clicked, the handler is removed so later clicks have no effect, and the
				// sound plays before the sequence ends.
				owner.haloSprite.SetOnClick(null);
				owner.PlayHeaderSoundAlt();
				return YieldDefault(1);
			}
		}

		internal  Dictionary<string, object> settings;
		
		internal  DFHeader owner;

		public ReadSettingsSequence(Dictionary<string, object> a, DFHeader b) : base()
		{
			settings = a;
			owner = b;
		}
		
		public override IEnumerator<object> GetEnumerator()
		{
			return new ReadSettingsSequence.ReadSettingsSequenceState(settings, owner);
		}
	}
}
