/*
 * When pressed, the object shows its sprite and meter, waits, then starts an asynchronous level
 * load whose progress drives the meter on every tick. OnInitialize must run first, because the
 * coroutine and OnTick use the children it looks up. The coroutine's enumerator sets
 * loadOperation, and that is the only shared state OnTick reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public partial class DFRedirectAll : JObject
{
	/// <summary>
	/// Stays null until the coroutine's second step runs, so OnTick does nothing while the sprite
	/// and meter are only being shown.
	/// </summary>
	private AsyncOperation loadOperation;
	
	private DFPartyHPMeter hpMeter;
	
	private JDynamicText dynamicText;
	
	private JSprite sprite;
	
	public DFRedirectAll()
	{
	}
	
	public override void OnInitialize()
	{
		sprite = (JSprite) ((JObject)this).FindChild(Core.SecondaryResourceLoader.bxs(203962));
		hpMeter = (DFPartyHPMeter) ((JObject)this).FindChild(Core.SecondaryResourceLoader.bxs(203967));
		dynamicText = (JDynamicText)((JObject)this).FindChild(Core.SecondaryResourceLoader.bxs(203990));
	}
	
	public override void OnPressed()
	{
		DFRedirectAll self = this;
		Coroutine coroutine = StartCoroutine_Auto(self.WaitRoutine());
	}
	
	private IEnumerator WaitRoutine()
	{
		return new WaitGenerator(this).GetEnumerator();
	}
	
	public override void OnTick(float deltaTime)
	{
		// Returns early before the load has started, or when the meter child was not found.
		if (RuntimeServices.EqualityOperator(loadOperation, null) || (UnityEngine.Object)hpMeter == (UnityEngine.Object)null)
		{
			return;
		}
		// Scales progress, which runs from 0 to 1, by a loaded factor, adds an offset and
		// truncates to int; the next check caps the result.
		int num = (int)(loadOperation.progress * Core.EmbeddedResourceLoader.bxn(183345) + Core.EmbeddedResourceLoader.bxn(183349));
		if (num > Core.EmbeddedResourceLoader.bxn(183353))
		{
			num = Core.EmbeddedResourceLoader.bxn(183357);
		}
		((JMeter) hpMeter).AnimateTo(num, Core.EmbeddedResourceLoader.bxn(183361));
	}
	
	[Serializable]
	internal sealed partial class WaitGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal DFRedirectAll owner;
		
		public WaitGenerator(DFRedirectAll owner)
		{
			this.owner = owner;
		}
		
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new WaitEnumerator(owner);
		}
		
		[Serializable]
		internal sealed partial class WaitEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal string generatorText;
			
			internal DFRedirectAll owner;
			
			public WaitEnumerator(DFRedirectAll owner)
			{
				this.owner = owner;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					// State 1 means the load was already started, so enumeration ends.
					case 1: return false;
				}
				owner.sprite.SetVisible(true);
				owner.hpMeter.SetVisible(true);
				// Saves state 2 so that the next MoveNext jumps to resume2 after the wait.
				return Yield(2, new WaitForSeconds(Core.EmbeddedResourceLoader.ste(183365)));
			resume2:
				generatorText = Core.SecondaryResourceLoader.bxs(178353);
				owner.loadOperation = Application.LoadLevelAsync(generatorText);
				// Sets state 1 so that the following MoveNext returns false.
				return YieldDefault(1);
			}
		}
	}
}
