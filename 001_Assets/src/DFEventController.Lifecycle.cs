/*
 * Prepares this controller for each scripted step. OnInitialize binds the child sprites and the
 * actions helper once, and ResetState hides and clears them. BeginEvent resets, stores the
 * incoming StepRecord, then compares the record's fields against fixed strings to pick one asset
 * branch, which fills three fresh lists with the SpriteCache objects it requests. Steps that match
 * no branch go to DFEventControllerActions along with those same lists. OnInitialize must run
 * before ResetState or BeginEvent, because both use every sprite array it fills, and
 * SetBoardMaster must run before BeginEvent, which calls into the board master in most branches.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Core;

[System.Serializable]
public partial class DFEventController : JObject
{
	private DFBoardMaster				boardMaster						= null;
	/// <summary>
	/// Helper found in OnInitialize and handed a back-reference to this controller; BeginEvent
	/// sends it every step that no branch matches.
	/// </summary>
	private DFEventControllerActions	eventActions					= null;
	
	/// <summary>
	/// Two sprites looked up as akJAnimatedSprite0 and akJAnimatedSprite1; ResetState resets their
	/// rotation to identity and their alpha to 0, besides hiding them.
	/// </summary>
	private JAnimatedSprite[] 			animatedSprites;
	private JAnimatedSprite 			leftSprite						= null;
	
	private JAnimatedSprite 			rightSprite 					= null;

	private string						currentAnimationName			= null;
	
	/// <summary>
	/// Nine sprites, akJSprite0 through akJSprite8, hidden when found and again on every reset.
	/// </summary>
	private JSprite[]					effectSprites;	
	/// <summary>
	/// Step record of the current event. BeginEvent assigns it before testing any branch, so
	/// IsEventBlocked compares against the new step. ResetState leaves it untouched.
	/// </summary>
	private StepRecord					eventData 						= null;
	/// <summary>
	/// These three lists are rebuilt on every BeginEvent call and filled only by the branch that
	/// runs, so assets from an earlier event are never carried over. TakeSpriteCollections gives
	/// away the first list and leaves the field null.
	/// </summary>
	private List<tk2dSpriteCollectionData>	spriteCollections			= null;
	private List<tk2dSpriteAnimation>		pendingAnimations			= null;		
	private List<AudioClip> 				audioClips					= null;
	
	private bool						isLocked 						= false;
	
	/// <summary>
	/// Six objects built from DFX_Obj_Key, created and switched off only in the bg_06 branch of
	/// BeginEvent.
	/// </summary>
	private GameObject[] 				effectObjects					= null;
	private int 						effectIndex						= 0;
	/// <summary>
	/// Single object built from KeySanctum_GoldSymbol, also created only in the bg_06 branch and
	/// started inactive.
	/// </summary>
	private GameObject 					effectObject 					= null;
	
	/// <summary>
	/// Slots addressed by index and filled by LoadActiveObject; any gap below the highest loaded
	/// index holds null.
	/// </summary>
	private List<GameObject>			activeObjects					= null;
	/// <summary>
	/// The sound wait and the monster-list wait both keep polling for as long as this is true, up
	/// to their own time limits.
	/// </summary>
	private bool 						eventRunning 					= false;

	private bool 						hasPendingTarget 				= false;
	
	private Dictionary<string, object>	eventParameters					= null;
	private int 						parameterCount 					= 0;
	private object 						lastValue 						= null;
	
	private bool 						hasChanged 						= false;
	
	private Dictionary<string, object> 	pendingLoadArgs					= null;
	private int 						pendingLoadCount;
	private object						pendingLoadResult				= null;

	/// <summary>
	/// Two sprites named akJAnimatedSprite_Location0 and akJAnimatedSprite_Location1. The layout
	/// methods index this array with values read from resources, so those values must be 0 or 1.
	/// </summary>
	private JAnimatedSprite[]			overlaySprites					= null;	
	private JRectangle 					background						= null;
	/// <summary>
	/// Cleared by ResetState and set by ScheduleEffect, which writes one stored flag when it lays
	/// out corners at once and another when it defers.
	/// </summary>
	private bool 						isDirty							= false;
	private float 						hideDelay						= 0.0f;
	
	/// <summary>
	/// Defaults for the deferred effect. ScheduleEffect overwrites startDelay, durationSeconds,
	/// offsetValue and hoverHeight together, so these initial values hold only until its first
	/// deferred call.
	/// </summary>
	private float 						startDelay						= 10;
	private float 						durationSeconds;
	private float 						offsetValue						= 0.7f;
	private float 						hoverHeight						= 30f;
	private bool 						isFinished;
	private float 						elapsedTime;
	private int 						repeatCount						= 30;
	private float 						scaleDuration					= 10.0f;
	
	/// <summary>
	/// Each FindChild result is cast directly, so a child of another type throws
	/// InvalidCastException here. The fixed array lengths decide how many numbered children are
	/// looked up: effectSprites has length 9, so names akJSprite0 to akJSprite8 are read.
	/// </summary>
	public override void OnInitialize()
	{
		animatedSprites = new JAnimatedSprite[2];
		for (int i = 0; i < animatedSprites.Length; ++i)
		{
			animatedSprites[i] = (JAnimatedSprite)FindChild("akJAnimatedSprite" + i);
		}
		
		leftSprite = (JAnimatedSprite)FindChild("JAnimatedSprite_Circle");
		rightSprite = (JAnimatedSprite)FindChild("JAnimatedSprite_CharPos");
		// Of the two single sprites, only rightSprite is hidden here; leftSprite keeps its scene
		// state until the first ResetState.
		rightSprite.SetVisible(false);
		
		effectSprites = new JSprite[9];
		for (int i = 0; i < effectSprites.Length; ++i)
		{
			effectSprites[i] = (JSprite)FindChild("akJSprite" + i);
			effectSprites[i].SetVisible(false);
		}
		
		overlaySprites = new JAnimatedSprite[2] ;
		for (int i = 0; i < overlaySprites.Length ; ++i)
		{
			overlaySprites[i] = (JAnimatedSprite)FindChild("akJAnimatedSprite_Location" + i);
			overlaySprites[i].SetVisible(false);
		}
		
		eventActions			= (DFEventControllerActions)FindChild("DFEventControllerActions");
		// The back-reference is set before any step can be delegated to the helper from
		// BeginEvent.
		eventActions.SetController(this);
		
		background					= (JRectangle)FindChild("JRectangleForEventController");
		
		SetForcedUpdate(false);
	}
	
	/// <summary>
	/// Disposal reuses the reset path, so everything ResetState hides is hidden again. The
	/// activeObjects slots and the bg_06 key objects are not touched here.
	/// </summary>
	public override void OnDispose()
	{
		ResetState();
	}
	
	/// <summary>
	/// Returns every sprite to hidden with its effects cleared. The two animated sprites and
	/// leftSprite also get alpha 0, so a later show starts transparent. eventData, the asset lists
	/// and activeObjects are left as they are, which is why BeginEvent sets those itself.
	/// </summary>
	public virtual void ResetState()
	{
		for (int i = 0; i < animatedSprites.Length; ++i)
		{
			animatedSprites[i].ClearEffects();
			animatedSprites[i].cachedTransform.localRotation = Quaternion.identity;
			animatedSprites[i].SetAlpha(0.0f);
			animatedSprites[i].SetVisible(false);
		}
		
		for (int i = 0; i < effectSprites.Length; ++i)
		{
			effectSprites[i].ClearEffects();
			effectSprites[i].SetVisible(false);
		}
		
		for (int i = 0; i<overlaySprites.Length; ++i)
		{
			overlaySprites[i].ClearEffects();
			overlaySprites[i].SetVisible(false);
		}
		
		leftSprite.ClearEffects();
		leftSprite.SetAlpha(0.0f);
		leftSprite.SetVisible(false);
		
		currentAnimationName 			= null;
		
		this.SetBoundingBoxClickable(false);
		this.__n1e41fa5a397c649fafed65ef(null);
		
		rightSprite.SetVisible(false);
		
		background.SetVisible(false);
		isDirty 			= false;
	}
	
	public virtual void SetBoardMaster(DFBoardMaster kScript)
	{
		boardMaster				= kScript;
	}
	
	public virtual DFBoardMaster GetBoardMaster() 
	{
		return boardMaster;
	}
	
	/// <summary>
	/// Returns null both when nothing was ever loaded and when the index is at or past the end. For
	/// example, with three slots, index 3 gives null without touching the list.
	/// </summary>
	public virtual GameObject GetActiveObject(int iIndex)
	{
		if (activeObjects == null || iIndex >= activeObjects.Count)
			return null;
		
		return activeObjects[iIndex] as GameObject;
	}
	
	/// <summary>
	/// Pads the slot list with nulls until the index exists: with Count 1 and iIndex 3, three nulls
	/// are added and Count becomes 4. Any previous object in the slot is passed to SpriteCache with
	/// this transform, and the slot is cleared before the new object is requested, so a slot never
	/// refers to two objects at once.
	/// </summary>
	public virtual void LoadActiveObject(string strMaterialPath, int iIndex)
	{
		if (activeObjects == null)
			activeObjects = new List<GameObject>() ;
		
		if (activeObjects.Count <= iIndex)
		{
			while (activeObjects.Count <= iIndex)
			{
				activeObjects.Add(null);
			}
		}
		
		// A UnityEngine.Object converts to false when it is null or destroyed, so a destroyed
		// entry is not handed back to SpriteCache.
		if (activeObjects[iIndex])
		{
			SpriteCache.pub().__n843c31b0edd6b40adaecd13c(activeObjects[iIndex], cachedTransform);
			activeObjects[iIndex] = null;
		}
		
		activeObjects[iIndex] = SpriteCache.pub().__ne422890f83df8359158dde7b(strMaterialPath, cachedTransform);
		// A null result is stored as it is and not activated, so GetActiveObject can return null
		// even for a loaded slot.
		if (activeObjects[iIndex])
			activeObjects[iIndex].SetActive(false);
	}
	
	/// <summary>
	/// Reads the ChapterData array for bg_01. Returns true only when iIndex lies inside that array,
	/// eventData is set, and eventData.__n7cb7c4547cf2653590d7a9ac() equals the entry's
	/// __n084fed08b978af4d7d196a74(0, "bg_01"). Negative or too-large indices return false without
	/// comparing; for example, index 5 against a four-entry array gives false.
	/// </summary>
	private bool IsEventBlocked(int iIndex)
	{
		ChapterData[] akChapterData = DataManager.fej().__n92de4f26e58b78f2326b1093("bg_01");
		
		if (iIndex >= 0 && iIndex < akChapterData.Length)
		{
			return (eventData != null && eventData.__n7cb7c4547cf2653590d7a9ac() == akChapterData[iIndex].__n084fed08b978af4d7d196a74(0, "bg_01"));
		}
		return false;
	}
	
	/// <summary>
	/// Branches are tested top to bottom and only the first match runs, so their order decides the
	/// outcome: the fyf() test comes before the JChangeLocation test and takes every step it
	/// accepts. Most branches repeat one pattern. A name goes to one SpriteCache method, then a
	/// paired method called with the same name returns the object that is appended to a list.
	/// DFFireWorks is initialised after every path, the delegated one included.
	/// </summary>
	public virtual void BeginEvent(StepRecord kScriptBase)
	{
		// Resetting first means every branch starts from hidden sprites, whatever step ran before.
		ResetState();

		eventData = kScriptBase;
		
		spriteCollections	= new List<tk2dSpriteCollectionData>();
		pendingAnimations	= new List<tk2dSpriteAnimation>();
		audioClips			= new List<AudioClip>();
		
		// Because && short-circuits, IsEventBlocked is only called once the type string and the
		// zero check have matched. This branch and the next differ only in whether
		// __n9d1e0e2d9459d06523ad13e2 returns 0 or 1, and in the assets they request.
		if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "JSceneChange" && kScriptBase.__n9d1e0e2d9459d06523ad13e2() == 0 && IsEventBlocked(kScriptBase.__n7cb7c4547cf2653590d7a9ac()) == false && kScriptBase.__nef6cbd2161eaea7943ce8693() == "bg_01")
		{
			SpriteCache.pub().__n01ba4719c80b6fe911b091a7("ui_event_common");
			SpriteCache.pub().__n01ba4719c80b6fe911b091a7("ui_event_forest");			
			SpriteCache.pub().__n452ba1ddef80246c48be7690("DFX_Event_ForestFog");
			
			pendingAnimations.Add(SpriteCache.pub().__n4d7b3ef7300acf70c892d832("ui_event_common"));
			pendingAnimations.Add(SpriteCache.pub().__n4d7b3ef7300acf70c892d832("ui_event_forest"));
			pendingAnimations.Add(SpriteCache.pub().__nf299791cddd3d6664f667084("DFX_Event_ForestFog"));
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_ChangeScence");
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_ChangeScence"));
		
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JSceneChange, bg_01!");
		}
		else if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "JSceneChange" && kScriptBase.__n9d1e0e2d9459d06523ad13e2() == 1 && IsEventBlocked(kScriptBase.__n7cb7c4547cf2653590d7a9ac()) == false && kScriptBase.__nef6cbd2161eaea7943ce8693() == "bg_01")
		{
			SpriteCache.pub().__n01ba4719c80b6fe911b091a7("ui_event_common");
			pendingAnimations.Add(SpriteCache.pub().__n4d7b3ef7300acf70c892d832("ui_event_common"));

			SpriteCache.pub().__n2b4c342f5433ebe591a1da77("ui_event_common");
			spriteCollections.Add(SpriteCache.pub().__ne52d9c508c502347344d8c07("ui_event_common"));
			
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_Block_Effect");
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_Block_Effect"));
			
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JSceneChange, bg_02 !");
		}
		else if (fyf())
		{
			// The base name comes from the step record itself. Its sound is requested under that
			// name with an SE_ prefix, so a base name abc becomes SE_abc.
			string strCommon = kScriptBase.__n084fed08b978af4d7d196a74();
			
			SpriteCache.pub().__n01ba4719c80b6fe911b091a7(strCommon);
			pendingAnimations.Add(SpriteCache.pub().__n4d7b3ef7300acf70c892d832(strCommon));
			
			SpriteCache.pub().__n2b4c342f5433ebe591a1da77(strCommon);
			spriteCollections.Add(SpriteCache.pub().__ne52d9c508c502347344d8c07(strCommon));
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_" + strCommon);
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_" + strCommon));
			
			SpriteCache.pub().__n471c3cec4a5849072570e14a();
			pendingAnimations.Add(SpriteCache.pub().__n5df7504bc193ee4c3deadede());
			
			// SE_Event_OpenBox and SE_EventRoar go through the __ncf9727309c457cc9ea76b82f and
			// __n12200e3db252eac7e87be072 pair, while the other sounds use the
			// __n080b7f877def42fe90731289 and __nd841846d6188b78e06fc16db pair. Each name is
			// requested and fetched through the same pair.
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_Event_OpenBox");
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusHatch");
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusEat");
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusPunch");
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusTrash");
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_EventRoar");
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_Event_OpenBox"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusHatch"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusEat"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusPunch"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusTrash"));
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_EventRoar"));
			
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JSceneChange, " + strCommon);
		}
		else if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "JChangeLocation" && kScriptBase.__n9d1e0e2d9459d06523ad13e2() == 1 && IsEventBlocked(kScriptBase.__n7cb7c4547cf2653590d7a9ac()) == false && kScriptBase.__nef6cbd2161eaea7943ce8693() == "bg_01")
		{
			// Uses a fixed base name instead of one taken from the step, and also requests
			// SE_MagnateWoodPeckerRoar; otherwise it matches the fyf() branch step for step.
			string strCommon = "event_magnatewoodpecker_function" ;
			
			SpriteCache.pub().__n01ba4719c80b6fe911b091a7(strCommon);
			pendingAnimations.Add(SpriteCache.pub().__n4d7b3ef7300acf70c892d832(strCommon));
			
			SpriteCache.pub().__n2b4c342f5433ebe591a1da77(strCommon);
			spriteCollections.Add(SpriteCache.pub().__ne52d9c508c502347344d8c07(strCommon));
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_" + strCommon);
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_" + strCommon));
			
			SpriteCache.pub().__n471c3cec4a5849072570e14a();
			pendingAnimations.Add(SpriteCache.pub().__n5df7504bc193ee4c3deadede());
			
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_Event_OpenBox");
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_MagnateWoodPeckerRoar");
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusHatch");
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusEat");
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusPunch");
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusTrash");
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_EventRoar");
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_Event_OpenBox"));
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_MagnateWoodPeckerRoar"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusHatch"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusEat"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusPunch"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusTrash"));
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_EventRoar"));
			
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JChangeLocation, bg_03!");
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JChangeLocation, bg_05 !");
		}
		else if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "JMonsterAppear" && kScriptBase.__n9d1e0e2d9459d06523ad13e2() == 0)
		{
			// Unlike the branches above, this test does not consult IsEventBlocked or compare
			// against bg_01.
			SpriteCache.pub().__n01ba4719c80b6fe911b091a7("ui_event_stegosaurus");
			pendingAnimations.Add(SpriteCache.pub().__n4d7b3ef7300acf70c892d832("ui_event_stegosaurus"));
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_Sanctum");
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_Sanctum"));
			
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JMonsterAppear !");
		}
		else if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "bg_06")
		{
			// The bg_06 branch also changes the scene directly. It takes the last element of the
			// board master's monster array, so that array must not be empty, then re-skins, pins,
			// positions and hides that monster before fading the field to gray.
			SpriteCache.pub().__n452ba1ddef80246c48be7690("DFX_Event_LookatSanctum");
			pendingAnimations.Add(SpriteCache.pub().__nf299791cddd3d6664f667084("DFX_Event_LookatSanctum"));
			
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("Reward_perched_Bird");
			
			DFMonster[] kDFMonsterAarray = boardMaster.__nec8931dc826cc87938782e84();
			DFMonster eDFMonster = kDFMonsterAarray[kDFMonsterAarray.Length - 1] ;
			
			eDFMonster.ChangeSprite("DFX_Event_LookatSanctum");
			eDFMonster.ShowEffect();
			eDFMonster.LockPosition();
			eDFMonster.SetPosition(new Vector4(0, 0, 0, 0));
			eDFMonster.SetVisible(false);
			
			boardMaster.GetField().FadeToGray();
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("bg_06");
			
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("DFX_Obj_Key");
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("KeySanctum_GoldSymbol");
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("Reward_Sanctum_Floor");
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("Reward_Sanctum_Flying");
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("KeySanctum_OpposedHandSymbol");
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("KeySanctum_ClenchedFistSymbol");
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("KeySanctum_OpenPalmSymbol");
			// Every name passed to SetPrefabs was first given to __nc9fa0f374b0817113c811bd1
			// above; the bg_07, bg_08, bg_09 and bg_12 branches keep the same pairing.
			DFBoard kDFBoard = boardMaster.GetBoard();
			string[] kstrName = {"Reward_Sanctum_Floor",
								"Reward_Sanctum_Flying",
								"KeySanctum_OpposedHandSymbol",
								"KeySanctum_ClenchedFistSymbol",
								"KeySanctum_OpenPalmSymbol"};
			kDFBoard.SetPrefabs(kstrName);
				
			// Six copies are made from the same name, each with this transform, and each is
			// switched off at once.
			effectObjects = new GameObject[6];
			for (int i=0;i<effectObjects.Length;++i)
			{
				effectObjects[i] = SpriteCache.pub().__ne422890f83df8359158dde7b("DFX_Obj_Key", cachedTransform);
				effectObjects[i].SetActive(false);
			}
			effectObject = SpriteCache.pub().__ne422890f83df8359158dde7b("KeySanctum_GoldSymbol", cachedTransform);
			effectObject.SetActive(false);
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusHatch");
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusEat");
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusTrash");
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_Slate_Move");
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_Slate_Into");
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_Bird_Report");
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_EventRoar");
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusHatch"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusEat"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusTrash"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_Slate_Move"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_Slate_Into"));
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_Bird_Report"));
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_EventRoar"));
			
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_Event_OpenBox");
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_Event_OpenBox"));
			
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_KeyShot");
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_KeyShot"));
			
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_MagnateWoodPeckerRoar");
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_MagnateWoodPeckerRoar"));
		}
		else if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "bg_07")
		{							
			// The background-name branches only request prefabs and hand them to the board; they
			// add nothing to the three lists.
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("Reward_Sanctum_Item");
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("Reward_Sanctum_Bird");	
			
			DFBoard kDFBoard = boardMaster.GetBoard();
			string[] kstrName = {"Reward_Sanctum_Item",
								"Reward_Sanctum_Bird"};
			kDFBoard.SetPrefabs(kstrName);	
		}
		else if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "bg_08")
		{
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("Reward_Sanctum_Bird_Bg");	
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("Reward_Sanctum_Bird_Flying_A");	
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("Reward_Sanctum_Bird_Flying_B");	
			
			DFBoard kDFBoard = boardMaster.GetBoard();
			// Flying_B is listed twice, so SetPrefabs receives four entries made from three
			// distinct names; bg_09 likewise passes one name twice.
			string[] kstrName = {"Reward_Sanctum_Bird_Bg",
								"Reward_Sanctum_Bird_Flying_A",
								"Reward_Sanctum_Bird_Flying_B",
								"Reward_Sanctum_Bird_Flying_B"} ;
			kDFBoard.SetPrefabs(kstrName);	
		}
		else if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "bg_09")
		{
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("Reward_Sanctum_Floor");	
			
			DFBoard kDFBoard = boardMaster.GetBoard();
			string[] kstrName = {"Reward_Sanctum_Floor",
								"Reward_Sanctum_Floor"} ;
			kDFBoard.SetPrefabs(kstrName);	
		}
		else if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "bg_12")
		{
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("Reward_Sanctum_Flying");
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("Reward_Sanctum_Bird_Flying_A");	
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1("Reward_Sanctum_Bird");	
			
			DFBoard kDFBoard = boardMaster.GetBoard();
			string[] kstrName = {"Reward_Sanctum_Flying",
								"Reward_Sanctum_Bird_Flying_A",
								"Reward_Sanctum_Bird"} ;
			kDFBoard.SetPrefabs(kstrName);	
		}
		else if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "JKeyShow_ClenchedFistSymbol" && kScriptBase.__n9d1e0e2d9459d06523ad13e2() == 0 && IsEventBlocked(kScriptBase.__n7cb7c4547cf2653590d7a9ac()) == false && kScriptBase.__nef6cbd2161eaea7943ce8693() == "bg_01")
		{
			// The four JKeyShow branches share the same gate and the same three sounds. They
			// differ only in the sprite collection they request and the two message strings.
			SpriteCache.pub().__n2b4c342f5433ebe591a1da77("event_tableau_change");
			spriteCollections.Add(SpriteCache.pub().__ne52d9c508c502347344d8c07("event_tableau_change"));
			
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_Event_Nest_Change");
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_Event_Nest_Change"));
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusTrash");
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusTrash"));
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_Bird_Report");
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_Bird_Report"));
			
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JKeyShow_ClenchedFistSymbol !");
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JKeyShow_ClenchedFistSymbol, sound !");
		}
		else if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "JKeyShow_GoldSymbol" && kScriptBase.__n9d1e0e2d9459d06523ad13e2() == 0 && IsEventBlocked(kScriptBase.__n7cb7c4547cf2653590d7a9ac()) == false && kScriptBase.__nef6cbd2161eaea7943ce8693() == "bg_01")
		{
			SpriteCache.pub().__n2b4c342f5433ebe591a1da77("event_tableau_change2");
			spriteCollections.Add(SpriteCache.pub().__ne52d9c508c502347344d8c07("event_tableau_change2"));
			
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_Event_Nest_Change");
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_Event_Nest_Change"));
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusTrash");
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusTrash"));
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_Bird_Report");
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_Bird_Report"));
			
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JKeyShow_GoldSymbol !");
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JKeyShow_GoldSymbol, sound !");
		}
		else if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "JKeyShow_OpenPalmSymbol" && kScriptBase.__n9d1e0e2d9459d06523ad13e2() == 0 && IsEventBlocked(kScriptBase.__n7cb7c4547cf2653590d7a9ac()) == false && kScriptBase.__nef6cbd2161eaea7943ce8693() == "bg_01")
		{
			SpriteCache.pub().__n2b4c342f5433ebe591a1da77("event_tableau_nest");
			spriteCollections.Add(SpriteCache.pub().__ne52d9c508c502347344d8c07("event_tableau_nest"));
			
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_Event_Nest_Change");
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_Event_Nest_Change"));
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusTrash");
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusTrash"));
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_Bird_Report");
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_Bird_Report"));
			
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JKeyShow_OpenPalmSymbol !");
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JKeyShow_OpenPalmSymbol, sound !");
		}
		else if (kScriptBase.__n68aa2e2ee5dff96e3355e6c7() == "JKeyShow_OpposedHandSymbol" && kScriptBase.__n9d1e0e2d9459d06523ad13e2() == 0 && IsEventBlocked(kScriptBase.__n7cb7c4547cf2653590d7a9ac()) == false && kScriptBase.__nef6cbd2161eaea7943ce8693() == "bg_01")
		{
			SpriteCache.pub().__n2b4c342f5433ebe591a1da77("event_changeBird");
			spriteCollections.Add(SpriteCache.pub().__ne52d9c508c502347344d8c07("event_changeBird"));
			
			SpriteCache.pub().__ncf9727309c457cc9ea76b82f("SE_Event_Nest_Change");
			audioClips.Add(SpriteCache.pub().__n12200e3db252eac7e87be072("SE_Event_Nest_Change"));
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_StegosaurusTrash");
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_StegosaurusTrash"));
			
			SpriteCache.pub().__n080b7f877def42fe90731289("SE_Event_Bird_Report");
			audioClips.Add(SpriteCache.pub().__nd841846d6188b78e06fc16db("SE_Event_Bird_Report"));
			
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JKeyShow_OpposedHandSymbol !");
			boardMaster.GetDungeonMaster().__n873003201bf934ec46e1bb3e().__nc04b5bb1a5b2eb3e9cd48054("message : JKeyShow_OpposedHandSymbol, sound !");
		}
		else
		{
			// When IsEventBlocked is true, nothing is collected and all three lists stay empty.
			// Otherwise the helper receives the same three lists this method just created.
			if (!IsEventBlocked(kScriptBase.__n7cb7c4547cf2653590d7a9ac()))
				eventActions.ExecuteActions(kScriptBase.__n7cb7c4547cf2653590d7a9ac(), spriteCollections, pendingAnimations, audioClips);
		}
		
		DFFireWorks.GetInstance().Initialize();
	}
	
	/// <summary>
	/// Hands the list over and clears the field, so a second call before the next BeginEvent
	/// returns null; the caller owns the returned list.
	/// </summary>
	public virtual List<tk2dSpriteCollectionData> TakeSpriteCollections()
	{
		List<tk2dSpriteCollectionData> kList = spriteCollections;
		spriteCollections = null;
		return kList;
	}
}
