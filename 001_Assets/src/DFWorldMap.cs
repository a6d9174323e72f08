/*
 * Builds and animates a scrollable world map screen with two layouts chosen by a tab index. One
 * layout places a row of character buttons with meters, labels and marker sprites; the other
 * places region entries plus a single region button. Static tables filled once in the static
 * constructor give each index its name, placement and label offset. OnInitialize must run first,
 * because every other method uses the child widgets it looks up. The main build method wires
 * available buttons through PageRequestHandler so a later tap runs PageLoadAction with a shared
 * WorldMapContext. Nested Boo generator classes supply coroutine steps for highlighting, flashing,
 * zoom-then-callback and resource release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core;

[Serializable]
public partial class DFWorldMap : JObject
{
	/// <summary>
	/// Names for the character layout. Index i names button npcButtons[i], and the same string
	/// builds its sprite key, looks up its ChapterData and tests its unlock state. Its order must
	/// therefore match npcPlacements and ncpLocalizationOffset.
	/// </summary>
	[NonSerialized] private static string[] npcLocalization;
	/// <summary>
	/// Per-index placement passed to SetPosition on the matching button. The w component also feeds
	/// the button's z depth in every layout loop.
	/// </summary>
	[NonSerialized] private static Vector4[] npcPlacements;
	/// <summary>
	/// Per-index offset applied to the meter, label, content and marker children of the matching
	/// button in the character layout.
	/// </summary>
	[NonSerialized] private static Vector2[] ncpLocalizationOffset;
	/// <summary>
	/// Placement and depth source for playerButton, used the same way as an npcPlacements entry.
	/// </summary>
	[NonSerialized] private static Vector4 playerPlacement;
	/// <summary>
	/// Offset for the player button's meter, label, content and markers. It is assigned from a
	/// Vector2, so its z and w end up zero.
	/// </summary>
	[NonSerialized] private static Vector4 playerLabelOffset;
	/// <summary>
	/// Region names for the second layout. The build methods index npcButtons with the same index,
	/// so each region reuses a character button and its children.
	/// </summary>
	[NonSerialized] private static string[] regionLocalization;
	/// <summary>
	/// Per-region placements, read through the same local variable as npcPlacements when the region
	/// tab is active.
	/// </summary>
	[NonSerialized] private static Vector4[] regionPlacements;
	/// <summary>
	/// Per-region label offsets, read through the shared localizationOffset variable in the region
	/// tab.
	/// </summary>
	[NonSerialized] private static Vector2[] regionLocalizationOffset;
	/// <summary>
	/// Two positions for regionButtons. The alternate one is chosen when the alternate map is
	/// unlocked, or when the region layout is built for the alternate name key.
	/// </summary>
	[NonSerialized] private static Vector4 regionButtonPlacement;
	[NonSerialized] private static Vector4 regionButtonAltPlacement;
	/// <summary>
	/// Heights that replace the sprite's own height in the region layout; altMapHeight pairs with
	/// the alternate map.
	/// </summary>
	[NonSerialized] private static float defaultMapHeight;
	[NonSerialized] private static float altMapHeight;

    /// <summary>
    /// Animated character image found under mapSprite. The build method moves it next to the last
    /// fully shown button, or onto the player button.
    /// </summary>
    private DFBoardCharacter characterBoardImage;
	private JUIScrollableArea uiScrollArea;
	private JObject uiContent;
    private JSprite mapSprite;
    /// <summary>
    /// Filled in OnInitialize with one child per index. Loops index this array with indices taken
    /// from npcLocalization, npcPlacements and regionLocalization, so it must be at least as long
    /// as those tables.
    /// </summary>
    private DFButton2[] npcButtons;
	private DFButton2 playerButton;
	/// <summary>
	/// A single DFButton2 whose children include a main sprite, a second sprite and per-region
	/// markers named by a prefix plus the region index.
	/// </summary>
	private DFButton2 regionButtons;
	private DFButton2 backButton;
	private JDynamicText backButtonLocalization;
	/// <summary>
	/// Captured once in OnInitialize. Both back-button shake methods tween relative to it, so the
	/// button returns to this spot after any offset.
	/// </summary>
	private Vector4 backButtonDefaultPosition;
	/// <summary>
	/// Gate for the back-button animations. The build methods set it, and both shake methods return
	/// at once while it is false.
	/// </summary>
	private bool toggleBackButton = false;
	private JObject uiOverlay;
	private DFGame dfGame;
	private GameObject lightGameObject;
	private GameObject markerGameObject;
	/// <summary>
	/// Name of the character animation loaded by the build method. __neda563dc67296b3286dea99a
	/// hands it back to SpriteCache and then clears it.
	/// </summary>
	private string currentWhoAmI;
	/// <summary>
	/// Scaled map size stored by each layout method. ZoomTo reads it to limit how far the map may
	/// pan at a given zoom.
	/// </summary>
	private Vector2 mapSize;
	/// <summary>
	/// Map position saved by the two fixed character layouts. __n5573f05f7a352caf5f00771e tweens
	/// the map back to it.
	/// </summary>
	private Vector4 textureCroppingCoordinates;
    /// <summary>
    /// When set, passed to SpriteCache during resource release and then cleared.
    /// </summary>
    private List<AudioClip> overrideSounds;
	/// <summary>
	/// Tab index of the last build. __n9c739f83d7c73f0f7e83536e reads it to choose which name list
	/// to search.
	/// </summary>
	private int whatTab;

	/// <summary>
	/// Starts with a tab index loaded from the resource table until a build call replaces it.
	/// </summary>
	public DFWorldMap()
	{
		whatTab = EmbeddedResourceLoader.bxn(210467);
	}

	/// <summary>
	/// Fills all static layout tables once per type. Every length, index and coordinate is read
	/// from EmbeddedResourceLoader.bxn, and every name from SecondaryResourceLoader.bxs. Changing a
	/// layout therefore means changing those tables. Entries at the same index across the three npc
	/// tables, or the three region tables, must describe the same button.
	/// </summary>
	static DFWorldMap()
	{
		npcLocalization = new string[EmbeddedResourceLoader.bxn(210471)];
		npcLocalization[EmbeddedResourceLoader.bxn(210475)] = SecondaryResourceLoader.bxs(6708);
		npcLocalization[EmbeddedResourceLoader.bxn(210479)] = SecondaryResourceLoader.bxs(102226);
		npcLocalization[EmbeddedResourceLoader.bxn(210483)] = SecondaryResourceLoader.bxs(6733);
		npcLocalization[EmbeddedResourceLoader.bxn(210487)] = SecondaryResourceLoader.bxs(102091);
		npcLocalization[EmbeddedResourceLoader.bxn(210491)] = SecondaryResourceLoader.bxs(6756);
		npcLocalization[EmbeddedResourceLoader.bxn(210495)] = SecondaryResourceLoader.bxs(6769);
		npcLocalization[EmbeddedResourceLoader.bxn(210499)] = SecondaryResourceLoader.bxs(6786);
		npcLocalization[EmbeddedResourceLoader.bxn(210503)] = SecondaryResourceLoader.bxs(6815);
		npcLocalization[EmbeddedResourceLoader.bxn(210507)] = SecondaryResourceLoader.bxs(6828);
		npcLocalization[EmbeddedResourceLoader.bxn(210511)] = SecondaryResourceLoader.bxs(6849);
		npcLocalization[EmbeddedResourceLoader.bxn(210515)] = SecondaryResourceLoader.bxs(6870);
		npcLocalization[EmbeddedResourceLoader.bxn(210519)] = SecondaryResourceLoader.bxs(6893);
		npcLocalization[EmbeddedResourceLoader.bxn(210523)] = SecondaryResourceLoader.bxs(6941);
		npcLocalization[EmbeddedResourceLoader.bxn(210527)] = SecondaryResourceLoader.bxs(6918);

		// Each Vector4 is a complete placement for SetPosition. The fourth component is later
		// turned into depth by a linear rule in the layout loops.
		npcPlacements = new Vector4[EmbeddedResourceLoader.bxn(210531)];
		npcPlacements[EmbeddedResourceLoader.bxn(210535)] = new Vector4(EmbeddedResourceLoader.bxn(210539), EmbeddedResourceLoader.bxn(210543), EmbeddedResourceLoader.bxn(210547), EmbeddedResourceLoader.bxn(210551));
		npcPlacements[EmbeddedResourceLoader.bxn(210555)] = new Vector4(EmbeddedResourceLoader.bxn(210559), EmbeddedResourceLoader.bxn(210563), EmbeddedResourceLoader.bxn(210567), EmbeddedResourceLoader.bxn(210571));
		npcPlacements[EmbeddedResourceLoader.bxn(210575)] = new Vector4(EmbeddedResourceLoader.bxn(210579), EmbeddedResourceLoader.bxn(210583), EmbeddedResourceLoader.bxn(210587), EmbeddedResourceLoader.bxn(210591));
		npcPlacements[EmbeddedResourceLoader.bxn(210595)] = new Vector4(EmbeddedResourceLoader.bxn(210599), EmbeddedResourceLoader.bxn(210603), EmbeddedResourceLoader.bxn(210607), EmbeddedResourceLoader.bxn(210611));
		npcPlacements[EmbeddedResourceLoader.bxn(210615)] = new Vector4(EmbeddedResourceLoader.bxn(210619), EmbeddedResourceLoader.bxn(210623), EmbeddedResourceLoader.bxn(210627), EmbeddedResourceLoader.bxn(210631));
		npcPlacements[EmbeddedResourceLoader.bxn(210635)] = new Vector4(EmbeddedResourceLoader.bxn(210639), EmbeddedResourceLoader.bxn(210643), EmbeddedResourceLoader.bxn(210647), EmbeddedResourceLoader.bxn(210651));
		npcPlacements[EmbeddedResourceLoader.bxn(210655)] = new Vector4(EmbeddedResourceLoader.bxn(210659), EmbeddedResourceLoader.bxn(210663), EmbeddedResourceLoader.bxn(210667), EmbeddedResourceLoader.bxn(210671));
		npcPlacements[EmbeddedResourceLoader.bxn(210675)] = new Vector4(EmbeddedResourceLoader.bxn(210679), EmbeddedResourceLoader.bxn(210683), EmbeddedResourceLoader.bxn(210687), EmbeddedResourceLoader.bxn(210691));
		npcPlacements[EmbeddedResourceLoader.bxn(210695)] = new Vector4(EmbeddedResourceLoader.bxn(210699), EmbeddedResourceLoader.bxn(210703), EmbeddedResourceLoader.bxn(210707), EmbeddedResourceLoader.bxn(210711));
		npcPlacements[EmbeddedResourceLoader.bxn(210715)] = new Vector4(EmbeddedResourceLoader.bxn(210719), EmbeddedResourceLoader.bxn(210723), EmbeddedResourceLoader.bxn(210727), EmbeddedResourceLoader.bxn(210731));
		npcPlacements[EmbeddedResourceLoader.bxn(210735)] = new Vector4(EmbeddedResourceLoader.bxn(210739), EmbeddedResourceLoader.bxn(210743), EmbeddedResourceLoader.bxn(210747), EmbeddedResourceLoader.bxn(210751));
		npcPlacements[EmbeddedResourceLoader.bxn(210755)] = new Vector4(EmbeddedResourceLoader.bxn(210759), EmbeddedResourceLoader.bxn(210763), EmbeddedResourceLoader.bxn(210767), EmbeddedResourceLoader.bxn(210771));
		npcPlacements[EmbeddedResourceLoader.bxn(210775)] = new Vector4(EmbeddedResourceLoader.bxn(210779), EmbeddedResourceLoader.bxn(210783), EmbeddedResourceLoader.bxn(210787), EmbeddedResourceLoader.bxn(210791));
		npcPlacements[EmbeddedResourceLoader.bxn(210795)] = new Vector4(EmbeddedResourceLoader.bxn(210799), EmbeddedResourceLoader.bxn(210803), EmbeddedResourceLoader.bxn(210807), EmbeddedResourceLoader.bxn(210811));

		// Two-component offsets, because SetOffset on the children takes a Vector2.
		ncpLocalizationOffset = new Vector2[EmbeddedResourceLoader.bxn(210815)];
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210819)] = new Vector2(EmbeddedResourceLoader.bxn(210823), EmbeddedResourceLoader.bxn(210827));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210831)] = new Vector2(EmbeddedResourceLoader.bxn(210835), EmbeddedResourceLoader.bxn(210839));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210843)] = new Vector2(EmbeddedResourceLoader.bxn(210847), EmbeddedResourceLoader.bxn(210851));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210855)] = new Vector2(EmbeddedResourceLoader.bxn(210859), EmbeddedResourceLoader.bxn(210863));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210867)] = new Vector2(EmbeddedResourceLoader.bxn(210871), EmbeddedResourceLoader.bxn(210875));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210879)] = new Vector2(EmbeddedResourceLoader.bxn(210883), EmbeddedResourceLoader.bxn(210887));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210891)] = new Vector2(EmbeddedResourceLoader.bxn(210895), EmbeddedResourceLoader.bxn(210899));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210903)] = new Vector2(EmbeddedResourceLoader.bxn(210907), EmbeddedResourceLoader.bxn(210911));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210915)] = new Vector2(EmbeddedResourceLoader.bxn(210919), EmbeddedResourceLoader.bxn(210923));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210927)] = new Vector2(EmbeddedResourceLoader.bxn(210931), EmbeddedResourceLoader.bxn(210935));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210939)] = new Vector2(EmbeddedResourceLoader.bxn(210943), EmbeddedResourceLoader.bxn(210947));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210951)] = new Vector2(EmbeddedResourceLoader.bxn(210955), EmbeddedResourceLoader.bxn(210959));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210963)] = new Vector2(EmbeddedResourceLoader.bxn(210967), EmbeddedResourceLoader.bxn(210971));
		ncpLocalizationOffset[EmbeddedResourceLoader.bxn(210975)] = new Vector2(EmbeddedResourceLoader.bxn(210979), EmbeddedResourceLoader.bxn(210983));

		// The player placement uses the same four-component form as an npc placement, so the same
		// depth rule applies to it.
		playerPlacement = new Vector4(EmbeddedResourceLoader.bxn(210987), EmbeddedResourceLoader.bxn(210991), EmbeddedResourceLoader.bxn(210995), EmbeddedResourceLoader.bxn(210999));
		playerLabelOffset = new Vector2(EmbeddedResourceLoader.bxn(211003), EmbeddedResourceLoader.bxn(211007));

		// Region names, placements and label offsets are filled the same way and share indices.
		regionLocalization = new string[EmbeddedResourceLoader.bxn(211011)];
		regionLocalization[EmbeddedResourceLoader.bxn(211015)] = SecondaryResourceLoader.bxs(6954);
		regionLocalization[EmbeddedResourceLoader.bxn(211019)] = SecondaryResourceLoader.bxs(6967);
		regionLocalization[EmbeddedResourceLoader.bxn(211023)] = SecondaryResourceLoader.bxs(6986);
		regionLocalization[EmbeddedResourceLoader.bxn(211027)] = SecondaryResourceLoader.bxs(7005);
		regionLocalization[EmbeddedResourceLoader.bxn(211031)] = SecondaryResourceLoader.bxs(7039);
		regionLocalization[EmbeddedResourceLoader.bxn(211035)] = SecondaryResourceLoader.bxs(7056);
		regionLocalization[EmbeddedResourceLoader.bxn(211039)] = SecondaryResourceLoader.bxs(7071);
		regionLocalization[EmbeddedResourceLoader.bxn(211043)] = SecondaryResourceLoader.bxs(251973);

		regionPlacements = new Vector4[EmbeddedResourceLoader.bxn(211047)];
		regionPlacements[EmbeddedResourceLoader.bxn(211051)] = new Vector4(EmbeddedResourceLoader.bxn(211055), EmbeddedResourceLoader.bxn(211059), EmbeddedResourceLoader.bxn(211063), EmbeddedResourceLoader.bxn(211067));
		regionPlacements[EmbeddedResourceLoader.bxn(211071)] = new Vector4(EmbeddedResourceLoader.bxn(211075), EmbeddedResourceLoader.bxn(211079), EmbeddedResourceLoader.bxn(211083), EmbeddedResourceLoader.bxn(211087));
		regionPlacements[EmbeddedResourceLoader.bxn(211091)] = new Vector4(EmbeddedResourceLoader.bxn(211095), EmbeddedResourceLoader.bxn(211099), EmbeddedResourceLoader.bxn(211103), EmbeddedResourceLoader.bxn(211107));
		regionPlacements[EmbeddedResourceLoader.bxn(211111)] = new Vector4(EmbeddedResourceLoader.bxn(211115), EmbeddedResourceLoader.bxn(211119), EmbeddedResourceLoader.bxn(211123), EmbeddedResourceLoader.bxn(211127));
		regionPlacements[EmbeddedResourceLoader.bxn(211131)] = new Vector4(EmbeddedResourceLoader.bxn(211135), EmbeddedResourceLoader.bxn(211139), EmbeddedResourceLoader.bxn(211143), EmbeddedResourceLoader.bxn(211147));
		regionPlacements[EmbeddedResourceLoader.bxn(211151)] = new Vector4(EmbeddedResourceLoader.bxn(211155), EmbeddedResourceLoader.bxn(211159), EmbeddedResourceLoader.bxn(211163), EmbeddedResourceLoader.bxn(211167));
		regionPlacements[EmbeddedResourceLoader.bxn(211171)] = new Vector4(EmbeddedResourceLoader.bxn(211175), EmbeddedResourceLoader.bxn(211179), EmbeddedResourceLoader.bxn(211183), EmbeddedResourceLoader.bxn(211187));
		regionPlacements[EmbeddedResourceLoader.bxn(211191)] = new Vector4(EmbeddedResourceLoader.bxn(211195), EmbeddedResourceLoader.bxn(211199), EmbeddedResourceLoader.bxn(211203), EmbeddedResourceLoader.bxn(211207));

		regionLocalizationOffset = new Vector2[EmbeddedResourceLoader.bxn(211211)];
		regionLocalizationOffset[EmbeddedResourceLoader.bxn(211215)] = new Vector2(EmbeddedResourceLoader.bxn(211219), EmbeddedResourceLoader.bxn(211223));
		regionLocalizationOffset[EmbeddedResourceLoader.bxn(211227)] = new Vector2(EmbeddedResourceLoader.bxn(211231), EmbeddedResourceLoader.bxn(211235));
		regionLocalizationOffset[EmbeddedResourceLoader.bxn(211239)] = new Vector2(EmbeddedResourceLoader.bxn(211243), EmbeddedResourceLoader.bxn(211247));
		regionLocalizationOffset[EmbeddedResourceLoader.bxn(211251)] = new Vector2(EmbeddedResourceLoader.bxn(211255), EmbeddedResourceLoader.bxn(211259));
		regionLocalizationOffset[EmbeddedResourceLoader.bxn(211263)] = new Vector2(EmbeddedResourceLoader.bxn(211267), EmbeddedResourceLoader.bxn(211271));
		regionLocalizationOffset[EmbeddedResourceLoader.bxn(211275)] = new Vector2(EmbeddedResourceLoader.bxn(211279), EmbeddedResourceLoader.bxn(211283));
		regionLocalizationOffset[EmbeddedResourceLoader.bxn(211287)] = new Vector2(EmbeddedResourceLoader.bxn(211291), EmbeddedResourceLoader.bxn(211295));
		regionLocalizationOffset[EmbeddedResourceLoader.bxn(211299)] = new Vector2(EmbeddedResourceLoader.bxn(211303), EmbeddedResourceLoader.bxn(211307));

		// Normal and alternate positions for regionButtons; the layout methods pick one from the
		// alternate-map state or name.
		regionButtonPlacement = new Vector4(EmbeddedResourceLoader.bxn(211311), EmbeddedResourceLoader.bxn(211315), EmbeddedResourceLoader.bxn(211319), EmbeddedResourceLoader.bxn(211323));
		regionButtonAltPlacement = new Vector4(EmbeddedResourceLoader.bxn(211327), EmbeddedResourceLoader.bxn(211331), EmbeddedResourceLoader.bxn(211335), EmbeddedResourceLoader.bxn(211339));
		// Two heights that replace the map sprite's own height in the region layout.
		defaultMapHeight = EmbeddedResourceLoader.bxn(211343);
		altMapHeight = EmbeddedResourceLoader.bxn(211347);
	}

	/// <summary>
	/// Looks up every child widget by name key. All other instance methods dereference these
	/// fields, so this must run before any build, shake or zoom call. The direct casts throw
	/// InvalidCastException if a child has a different type.
	/// </summary>
	public override void OnInitialize( )
	{
		uiScrollArea = (JUIScrollableArea)FindChild(SecondaryResourceLoader.bxs(15561));
		uiContent = uiScrollArea.FindByPath(SecondaryResourceLoader.bxs(251325));
		// uiContent gets a fixed loaded position here; the layout methods later only resize it.
		uiContent.SetPosition(new Vector4(EmbeddedResourceLoader.ste(208775), EmbeddedResourceLoader.ste(208779), EmbeddedResourceLoader.bxn(208783), EmbeddedResourceLoader.bxn(208787)));
		mapSprite = (JSprite)uiScrollArea.FindByPath(SecondaryResourceLoader.bxs(251360));
		characterBoardImage = (DFBoardCharacter)mapSprite.FindChild(SecondaryResourceLoader.bxs(3186));
		mapSprite.SetVisible(EmbeddedResourceLoader.bxn(208791) != 0);
		characterBoardImage.SetVisible(EmbeddedResourceLoader.bxn(208795) != 0);
		uiOverlay = FindChild(SecondaryResourceLoader.bxs(6502));
		// The button count comes from the resource table. Children are found by a shared prefix
		// plus the decimal index, so a child must exist under mapSprite for every index below that
		// count.
		npcButtons = new DFButton2[EmbeddedResourceLoader.bxn(208799)];
		for (int i = EmbeddedResourceLoader.bxn(208803); i < npcButtons.Length; i += EmbeddedResourceLoader.bxn(208807))
			npcButtons[i] = (DFButton2)mapSprite.FindChild(SecondaryResourceLoader.bxs(251403) + i);
		playerButton = (DFButton2)mapSprite.FindChild(SecondaryResourceLoader.bxs(123447));
		regionButtons = (DFButton2)mapSprite.FindChild(SecondaryResourceLoader.bxs(251416));
		backButton = (DFButton2)FindChild(SecondaryResourceLoader.bxs(251429));
		backButtonLocalization = (JDynamicText)backButton.FindChild(SecondaryResourceLoader.bxs(1927));
		backButtonDefaultPosition = backButton.GetPosition();
	}
	public virtual void __n4ff41ff56dd37f40c7b22378( DFGame game )
	{
		dfGame = game;
	}
	/// <summary>
	/// Only toggles visibility; each layout method sets uiOverlay again when it runs, overriding
	/// this.
	/// </summary>
	public virtual void __n4f184b9692fbf136a0f555dc( bool enableOverlay )
	{
		uiOverlay.SetVisible(enableOverlay);
	}
	/// <summary>
	/// Plays a one-shot entrance shake. It clears the back button's effects, jumps it by a loaded
	/// offset from backButtonDefaultPosition, and adds a ShakeTween toward the default position
	/// that moves it back. Does nothing unless toggleBackButton is set.
	/// </summary>
	public virtual void __n4a688f31609f2caf72659bf1( )
	{
		if (!toggleBackButton) return;
		backButton.ClearEffects();
		backButton.SetPosition(backButtonDefaultPosition + new Vector4(EmbeddedResourceLoader.bxn(208811), EmbeddedResourceLoader.bxn(208815), EmbeddedResourceLoader.bxn(208819), EmbeddedResourceLoader.bxn(208823)));
		backButton.AddEffect(new ShakeTween(backButtonDefaultPosition, EmbeddedResourceLoader.ste(208827)));
		backButton.SetVisible(EmbeddedResourceLoader.bxn(208831) != 0);
	}
	/// <summary>
	/// Starts a repeating ShakeTween toward a loaded offset from the default position; the repeat
	/// value and flag are loaded too. ClearEffects runs first so this does not stack on the
	/// entrance tween.
	/// </summary>
	public virtual void __n57ba9c314efaadb037afa522()
	{
		if (!toggleBackButton) return;
		backButton.ClearEffects();
		backButton.AddEffectWithRepeat(new ShakeTween(backButtonDefaultPosition + new Vector4(EmbeddedResourceLoader.bxn(208835), EmbeddedResourceLoader.bxn(208839), EmbeddedResourceLoader.bxn(208843), EmbeddedResourceLoader.bxn(208847)), EmbeddedResourceLoader.ste(208851)), (float)EmbeddedResourceLoader.bxn(208855), EmbeddedResourceLoader.bxn(208859) != 0);
	}
	/// <summary>
	/// Exposes the tab index stored by the last call to __nc04b5bb1a5b2eb3e9cd48054.
	/// </summary>
	public virtual int __n3deb0e33e8e4040a4da06320()
	{
		return whatTab;
	}
	/// <summary>
	/// Rebuilds the map for activeTab and wires taps to callback. It resets effects, picks the
	/// tab's tables, then scales and places the map sprite. Next it lays out and gates each button
	/// and sets up the player or region button. Finally it loads the character image, fills meters
	/// and labels along an unlock chain, positions the image, and sets scroll and swipe. A null
	/// callback still builds the layout but attaches no tap actions to the buttons.
	/// </summary>
	public virtual void __nc04b5bb1a5b2eb3e9cd48054(Boo.Lang.ICallable callback, int activeTab)
	{
		// A new context is made per call. Every click closure created below captures it, so
		// buttons wired by an earlier call keep their own names and callback.
		WorldMapContext context = new WorldMapContext();
		context.Callback = callback;
		SetOffset(new Vector2(EmbeddedResourceLoader.bxn(208863), EmbeddedResourceLoader.bxn(208867)));
		uiOverlay.SetVisible(EmbeddedResourceLoader.bxn(208871) != 0);
		ClearEffects();
		mapSprite.ClearEffects();
		// Cleared here and reassigned further down, once the character animation name is chosen.
		currentWhoAmI = null;
		lightGameObject = null;
		// Every layout method calls __n9ddee67f21f22b7d7795f6f6 with a loaded value at this point
		// of its reset sequence.
		__n9ddee67f21f22b7d7795f6f6((float)EmbeddedResourceLoader.bxn(208875));
		// The character layout is chosen when activeTab equals a loaded tab value. Any other tab
		// falls through to the region branch.
		bool isNpcTab = activeTab == EmbeddedResourceLoader.bxn(208879);
		tk2dSpriteCollectionData spriteCollectionData = null;
		context.Names = null;
		Vector4[] textPlacements = null;
		Vector2[] localizationOffset = null;
		backButton.ClearEffects();
		backButton.SetVisible(EmbeddedResourceLoader.bxn(208883) != 0);
		// Resets the back-button gate; each branch below decides again whether the button shows
		// and shakes.
		toggleBackButton = EmbeddedResourceLoader.bxn(208887) != 0;
		whatTab = activeTab;
		// Both branches load a sprite collection through SpriteCache before fetching it. They then
		// point the shared locals at the tab's tables so the loops below work on either layout.
		if (isNpcTab)
		{
			SpriteCache.pub().__n67586e98fad27da0b9968bc0(SecondaryResourceLoader.bxs(108556));
			spriteCollectionData = SpriteCache.pub().__nef6cbd2161eaea7943ce8693(SecondaryResourceLoader.bxs(108556));
			context.Names = npcLocalization;
			textPlacements = npcPlacements;
			localizationOffset = ncpLocalizationOffset;
			// In the character tab the back button is offered only when this progress check
			// passes. Its tap starts ShowBoardLauncher's coroutine, which zooms to a loaded index
			// and then calls the callback.
			if (PlayerProgress.mbt().__necf588d27e7d26b5a05e4eef(SecondaryResourceLoader.bxs(7020), SecondaryResourceLoader.bxs(7116)))
			{
				backButton.SetVisible(EmbeddedResourceLoader.bxn(208891) != 0);
				backButtonLocalization.SetStringCode(SecondaryResourceLoader.bxs(251458));
				backButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.CoroutineCallbackAdapter(new ShowBoardLauncher(context, this).StartPageCoroutine));
				// __n4a688f31609f2caf72659bf1 acts only if the flag set here is nonzero, so this
				// assignment must stay before that call.
				toggleBackButton = EmbeddedResourceLoader.bxn(208895) != 0;
				__n4a688f31609f2caf72659bf1();
			}
		}
		else
		{
			SpriteCache.pub().__n67586e98fad27da0b9968bc0(SecondaryResourceLoader.bxs(110872));
			spriteCollectionData = SpriteCache.pub().__nef6cbd2161eaea7943ce8693(SecondaryResourceLoader.bxs(110872));
			context.Names = regionLocalization;
			textPlacements = regionPlacements;
			localizationOffset = regionLocalizationOffset;
			backButton.SetVisible(EmbeddedResourceLoader.bxn(208899) != 0);
			backButtonLocalization.SetStringCode(SecondaryResourceLoader.bxs(251509));
			// In the region tab the back button always gets a label and a tap action.
			// ShowAltBoardLauncher passes its own loaded index to the zoom-then-callback
			// coroutine.
			backButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.CoroutineCallbackAdapter(new ShowAltBoardLauncher(context, this).StartAltPageCoroutine));
			toggleBackButton = EmbeddedResourceLoader.bxn(208903) != 0;
			__n4a688f31609f2caf72659bf1();
		}

		mapSprite.SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(108556));
		mapSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(208907), EmbeddedResourceLoader.bxn(208911), EmbeddedResourceLoader.bxn(208915)));
		mapSprite.SetVisible(EmbeddedResourceLoader.bxn(208919) != 0);

		// uiSize from __n7eddc22b5fb2e3edcb7fbd4f is the visible area. Map dimensions default to
		// the sprite's own size, and one tab replaces them with a loaded width and one of the two
		// static heights.
		Vector2 uiSize = __n7eddc22b5fb2e3edcb7fbd4f();
		Vector2 mapSize = mapSprite.GetDimensions();
		Vector2 mapOffset = new Vector2(EmbeddedResourceLoader.bxn(208923), EmbeddedResourceLoader.bxn(208927));
		if (activeTab == EmbeddedResourceLoader.bxn(208931))
		{
			// The alternate height and map offset apply only when the same progress check used for
			// altMapUnlocked passes.
			if (PlayerProgress.mbt().__necf588d27e7d26b5a05e4eef(SecondaryResourceLoader.bxs(7005), SecondaryResourceLoader.bxs(7116)))
			{
				mapSize = new Vector2(EmbeddedResourceLoader.bxn(208935), altMapHeight);
				mapOffset = new Vector2(EmbeddedResourceLoader.bxn(208939), EmbeddedResourceLoader.bxn(208943));
			}
			else
				mapSize = new Vector2(EmbeddedResourceLoader.bxn(208947), defaultMapHeight);
		}

		// The scale is a loaded factor times the ratio of view width to map width. For example, a
		// 640-wide view and a 1280-wide map give 0.5 times that factor.
		float scalePower = EmbeddedResourceLoader.ste(208951) * uiSize.x / mapSize.x;
		mapSprite.SetScale(new Vector3(scalePower, scalePower, scalePower));
		mapSprite.SetColor(new Color(EmbeddedResourceLoader.bxn(208955), EmbeddedResourceLoader.bxn(208959), EmbeddedResourceLoader.bxn(208963)));
		// Rescales the map size so its width equals uiSize.x and its height keeps the aspect
		// ratio. For example, uiSize.x 640 and a 1280 by 2560 map give a ratio of 0.5, so mapSize
		// becomes 640 by 1280.
		mapSize *= (uiSize.x / mapSize.x);
		this.mapSize = mapSize;
		// The w position is minus the larger of two values: the vertical overflow over a loaded
		// divisor, and a loaded floor. With mapSize.y 1280 and uiSize.y 960 the overflow is 320,
		// so the map shifts by 320 over that divisor unless the floor is larger. A map shorter
		// than the view gives a negative overflow, so the floor wins.
		mapSprite.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(208967), EmbeddedResourceLoader.bxn(208971), EmbeddedResourceLoader.bxn(208975), -Mathf.Max((mapSize.y - uiSize.y) / EmbeddedResourceLoader.ste(208979), (float)EmbeddedResourceLoader.bxn(208983))));
		mapSprite.SetOffset(mapOffset);
		// Content size and minimum scroll length follow the scaled map, so the scroll range covers
		// the whole map height. OnLayoutChanged makes the scroll area pick up both values.
		uiContent.SetSize(new Vector4(EmbeddedResourceLoader.bxn(208987), EmbeddedResourceLoader.bxn(208991), mapSize.x, mapSize.y));
		uiScrollArea.SetContentMinLength(mapSize.y);
		uiScrollArea.OnLayoutChanged();

		JSprite markerSprite = null;
		// requestHandler wraps PageRequestHandler.Request. Calling it fires nothing now; it only
		// attaches a tap action to the given button.
		Boo.Lang.ICallable requestHandler = new CompilerGenerated.BooCallAdapter(new PageRequestHandler(context).Request);
		// previousUnlocked carries the unlock state of the previous index through the loop; for
		// the first index it starts from a loaded flag.
		bool previousUnlocked = EmbeddedResourceLoader.bxn(208995) != 0;
		// Three progress checks are read once here so the loop does not repeat them for each
		// button.
		bool allNpcsUnlocked = PlayerProgress.mbt().__necf588d27e7d26b5a05e4eef(SecondaryResourceLoader.bxs(6849), SecondaryResourceLoader.bxs(7116));
		bool altMapUnlocked = PlayerProgress.mbt().__necf588d27e7d26b5a05e4eef(SecondaryResourceLoader.bxs(7005), SecondaryResourceLoader.bxs(7116));
		bool extraNpcsUnlocked = PlayerProgress.mbt().__necf588d27e7d26b5a05e4eef(SecondaryResourceLoader.bxs(7039), SecondaryResourceLoader.bxs(7116));
		// i is declared outside the loop so the next loop can hide the remaining buttons from
		// where the names end. If npcButtons held 10 buttons and Names 6 entries, buttons 6 to 9
		// would be hidden.
		int i = EmbeddedResourceLoader.bxn(208999);
		for (; i < context.Names.Length; i += EmbeddedResourceLoader.bxn(209127))
		{
			// The icon sprite key is a prefix plus the entry's name. Renaming an entry therefore
			// also needs a matching sprite in the collection.
			JSprite upButton = (JSprite)npcButtons[i].FindChild(SecondaryResourceLoader.bxs(251560));
			upButton.SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(251571) + context.Names[i]);
			// Entries below a loaded index get one scale factor and the rest another. Both are
			// multiplied by the map scale, so icons grow and shrink with the map.
			upButton.SetScale(new Vector3(scalePower, scalePower, scalePower) * (i < EmbeddedResourceLoader.bxn(209003) ? EmbeddedResourceLoader.ste(209011) : EmbeddedResourceLoader.ste(209007)));
			upButton.SetColor(new Color(EmbeddedResourceLoader.bxn(209015), EmbeddedResourceLoader.bxn(209019), EmbeddedResourceLoader.bxn(209023)));
			Vector2 spriteSize = upButton.GetDimensions();
			// The placement comes from the tab's table. Effects are cleared so an earlier tween
			// does not keep moving the button away from this spot.
			npcButtons[i].SetPosition(textPlacements[i]);
			npcButtons[i].ClearEffects();

			// Depth is a linear function of the placement's w: a loaded base plus w times a loaded
			// factor. It is written to the cached transform's local z after SetPosition has placed
			// the button.
			float scaledSpeed = EmbeddedResourceLoader.ste(209027) + textPlacements[i].w * EmbeddedResourceLoader.ste(209031);
			Vector3 position = npcButtons[i].cachedTransform.localPosition;
			position.z = scaledSpeed;
			npcButtons[i].cachedTransform.localPosition = position;
			// The button's hit size matches the icon's scaled dimensions.
			npcButtons[i].SetSize(new Vector4(EmbeddedResourceLoader.bxn(209035), EmbeddedResourceLoader.bxn(209039), spriteSize.x, spriteSize.y));
			// The tap action is set to null first; available entries get a new one below when a
			// callback exists.
			npcButtons[i].__n1e41fa5a397c649fafed65ef(null);

			// Availability starts from a loaded flag, and three gates can override it. In the
			// character tab, entries from a loaded index onward need allNpcsUnlocked. In the
			// matching tab, one loaded index needs altMapUnlocked, and indices above another
			// loaded bound need extraNpcsUnlocked.
			bool isAvailable = EmbeddedResourceLoader.bxn(209043) != 0;
			if (isNpcTab && i >= EmbeddedResourceLoader.bxn(209047) && !allNpcsUnlocked)
				isAvailable = EmbeddedResourceLoader.bxn(209051) != 0;
			if (activeTab == EmbeddedResourceLoader.bxn(209055) && i == EmbeddedResourceLoader.bxn(209059) && !altMapUnlocked)
				isAvailable = EmbeddedResourceLoader.bxn(209063) != 0;
			if (activeTab == EmbeddedResourceLoader.bxn(209067) && i > EmbeddedResourceLoader.bxn(209071) && !extraNpcsUnlocked)
				isAvailable = EmbeddedResourceLoader.bxn(209075) != 0;
			if (isAvailable)
			{
				npcButtons[i].SetVisible(EmbeddedResourceLoader.bxn(209079) != 0);
				if (context.Callback != null)
				{
					// When the previous entry is unlocked, the request carries the index, button
					// and callback. Otherwise it also carries the name at a loaded offset before
					// i, which PageLoadAction later passes to the callback as its argument.
					if (previousUnlocked)
					{
						object[] args = new object[EmbeddedResourceLoader.bxn(209083)];
						args[EmbeddedResourceLoader.bxn(209087)] = i;
						args[EmbeddedResourceLoader.bxn(209091)] = npcButtons[i];
						args[EmbeddedResourceLoader.bxn(209095)] = context.Callback;
						requestHandler.Call(args);
					}
					else
					{
						object[] args = new object[EmbeddedResourceLoader.bxn(209099)];
						args[EmbeddedResourceLoader.bxn(209103)] = i;
						args[EmbeddedResourceLoader.bxn(209107)] = npcButtons[i];
						args[EmbeddedResourceLoader.bxn(209111)] = context.Callback;
						args[EmbeddedResourceLoader.bxn(209115)] = context.Names[i - EmbeddedResourceLoader.bxn(209119)];
						requestHandler.Call(args);
					}
				}
			}
			else
				npcButtons[i].SetVisible(EmbeddedResourceLoader.bxn(209123) != 0);
			// Recorded after the request is set up, so the next index sees this entry's state
			// rather than its own.
			previousUnlocked = PlayerProgress.mbt().__necf588d27e7d26b5a05e4eef(context.Names[i], SecondaryResourceLoader.bxs(7116));
		}
		// Buttons beyond the tab's name list are hidden so nothing from a longer list stays on
		// screen.
		for (; i < npcButtons.Length; i += EmbeddedResourceLoader.bxn(209135))
			npcButtons[i].SetVisible(EmbeddedResourceLoader.bxn(209131) != 0);
		// Both the player button and the region button are reset first; only the one for the
		// current tab is set up below.
		regionButtons.ClearEffects();
		regionButtons.SetVisible(EmbeddedResourceLoader.bxn(209139) != 0);
		playerButton.ClearEffects();
		playerButton.SetVisible(EmbeddedResourceLoader.bxn(209143) != 0);
		if (isNpcTab)
		{
			playerButton.ClearEffects();
			// The player button appears only when the last entry's unlock check passed; the loop
			// leaves that result in previousUnlocked.
			if (previousUnlocked)
			{
				playerButton.SetVisible(EmbeddedResourceLoader.bxn(209147) != 0);
				(playerButton.FindChild(SecondaryResourceLoader.bxs(13283)) as JSprite).SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(251580));
				(playerButton.FindChild(SecondaryResourceLoader.bxs(13283)) as JSprite).SetScale(new Vector3(scalePower, scalePower, scalePower));
				playerButton.SetPosition(playerPlacement);
				// Same depth rule as the buttons, using the player placement's w with its own
				// loaded base and factor.
				float playerDepth = EmbeddedResourceLoader.ste(209151) + playerPlacement.w * EmbeddedResourceLoader.ste(209155);
				Vector3 playerPosition = playerButton.cachedTransform.localPosition;
				playerPosition.z = playerDepth;
				playerButton.cachedTransform.localPosition = playerPosition;
			}
			else
				playerButton.SetVisible(EmbeddedResourceLoader.bxn(209159) != 0);
		}
		else
		{
			(regionButtons.FindChild(SecondaryResourceLoader.bxs(13283)) as JSprite).SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(251617));
			(regionButtons.FindChild(SecondaryResourceLoader.bxs(251638)) as JSprite).SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(251659));
			// Sets up each region marker on the single region button: the loop bounds are loaded,
			// and each marker child is found by a prefix plus the region index.
			for (int region = EmbeddedResourceLoader.bxn(209163); region < EmbeddedResourceLoader.bxn(209183); region += EmbeddedResourceLoader.bxn(209179))
			{
				JSprite regionMarker = (JSprite)regionButtons.FindChild(SecondaryResourceLoader.bxs(251688) + region);
				// Each marker's state comes from the progress check on that region's name, whereas
				// __neb397ddb7865b88c2d8432c2 uses a count.
				bool active = PlayerProgress.mbt().__necf588d27e7d26b5a05e4eef(regionLocalization[region], SecondaryResourceLoader.bxs(7116));
				regionMarker.ClearEffects();
				regionMarker.SetAlpha((float)EmbeddedResourceLoader.bxn(209167));
				if (active)
					regionMarker.SetVisible(EmbeddedResourceLoader.bxn(209171) != 0);
				else
				{
					regionMarker.SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(251719) + region);
					regionMarker.SetVisible(EmbeddedResourceLoader.bxn(209175) != 0);
				}
			}
			// The alternate region-button position follows the same alternate-map check used for
			// the map height.
			if (altMapUnlocked)
				regionButtons.SetPosition(regionButtonAltPlacement);
			else
				regionButtons.SetPosition(regionButtonPlacement);
			// Depth here uses the w read back from the button after SetPosition, with its own
			// loaded base and factor.
			float regionDepth = EmbeddedResourceLoader.ste(209187) + regionButtons.GetPosition().w * EmbeddedResourceLoader.ste(209191);
			Vector3 position2 = regionButtons.cachedTransform.localPosition;
			position2.z = regionDepth;
			regionButtons.cachedTransform.localPosition = position2;
			regionButtons.SetVisible(EmbeddedResourceLoader.bxn(209195) != 0);
			// The region button is enabled, and shows the overlay message when tapped, only once
			// the alternate map is unlocked.
			if (PlayerProgress.mbt().__necf588d27e7d26b5a05e4eef(SecondaryResourceLoader.bxs(7005), SecondaryResourceLoader.bxs(7116)))
			{
				regionButtons.SetEnabled(EmbeddedResourceLoader.bxn(209199) != 0);
				regionButtons.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(ShowOverlayMessage));
			}
			else
				regionButtons.SetEnabled(EmbeddedResourceLoader.bxn(209203) != 0);
			// A JAnimatorOscillator with loaded parameters keeps the region button moving; it was
			// cleared earlier, so effects do not pile up across rebuilds.
			regionButtons.AddEffect(new JAnimatorOscillator(EmbeddedResourceLoader.bxn(209207), EmbeddedResourceLoader.bxn(209211)));
		}

		// The character id is the element at a loaded index of the array returned for a loaded
		// key. If no record exists for that id, the default animation name is kept.
		int characterId = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__nf299791cddd3d6664f667084(EmbeddedResourceLoader.bxn(209215))[EmbeddedResourceLoader.bxn(209219)];
		string animationName = SecondaryResourceLoader.bxs(4046);
		if (PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n9d1e0e2d9459d06523ad13e2(characterId) != null)
			animationName = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n9d1e0e2d9459d06523ad13e2(characterId).__nca358758f6d27e6cf4527293();
		// Stored so the release pass can hand this animation back to SpriteCache.
		currentWhoAmI = animationName;
		// The animation is requested from SpriteCache before the board image loads it. The second
		// call is the same one the release pass uses to fetch it for unloading.
		SpriteCache.pub().__n01ba4719c80b6fe911b091a7(animationName);
		SpriteCache.pub().__n4d7b3ef7300acf70c892d832(animationName);
		characterBoardImage.SetVisible(EmbeddedResourceLoader.bxn(209223) != 0);
		characterBoardImage.LoadCharacterSprite(animationName, EmbeddedResourceLoader.bxn(209227) != 0, EmbeddedResourceLoader.bxn(209231) != 0);
		characterBoardImage.SetIdleAnimation();

		DFPartyHPMeter childMeter = null;
		JDynamicText childText = null;
		JObject childContent = null;
		ChapterData faction = null;
		// The second pass over the names restarts the unlock chain from a loaded flag. It fills
		// meters, labels and markers, and works out selectedIndex and unlockedCount.
		previousUnlocked = EmbeddedResourceLoader.bxn(209235) != 0;
		int selectedIndex = EmbeddedResourceLoader.bxn(209239);
		int unlockedCount = EmbeddedResourceLoader.bxn(209243);
		i = EmbeddedResourceLoader.bxn(209247);
		while (i < context.Names.Length)
		{
			childMeter = (DFPartyHPMeter)npcButtons[i].FindChild(SecondaryResourceLoader.bxs(112525));
			childText = (JDynamicText)npcButtons[i].FindChild(SecondaryResourceLoader.bxs(9791));
			childContent = npcButtons[i].FindChild(SecondaryResourceLoader.bxs(14414));
			// faction is the ChapterData for the entry. Null means no data exists for that name,
			// and the chain treats the entry as locked.
			faction = DataManager.fej().__n83891d7fe85c33e52c8b4e58(context.Names[i]);
			// Full details show only when the previous entry is unlocked and data exists.
			// selectedIndex ends at the last such index, which later places the character image.
			if (previousUnlocked && faction != null)
			{
				npcButtons[i].__n51b05cecae8a29507731d305(EmbeddedResourceLoader.bxn(209251) != 0);
				childMeter.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(209255), EmbeddedResourceLoader.bxn(209259), EmbeddedResourceLoader.bxn(209263), EmbeddedResourceLoader.bxn(209267)));
				childMeter.SetOffset(localizationOffset[i]);
				childMeter.SetSize(new Vector4(EmbeddedResourceLoader.bxn(209271), EmbeddedResourceLoader.bxn(209275), EmbeddedResourceLoader.bxn(209279), EmbeddedResourceLoader.bxn(209283)));
				childMeter.SetVisible(EmbeddedResourceLoader.bxn(209287) != 0);
				childMeter.__n843c31b0edd6b40adaecd13c(EmbeddedResourceLoader.ste(209291));
				childMeter.AnimateTo(faction.__n465a2bc90d4b81f7bbea3071(), (float)EmbeddedResourceLoader.bxn(209295));
				selectedIndex = i;
				childText.SetOffset(localizationOffset[i]);
				childContent.SetOffset(localizationOffset[i]);
				childText.SetVisible(EmbeddedResourceLoader.bxn(209299) != 0);
				string[] labelArgs = new string[EmbeddedResourceLoader.bxn(209303)];
				// The label number is the faction value plus a loaded offset. CloseOverlayAction
				// passes the same sum for the player entry, so the label and the callback agree.
				labelArgs[EmbeddedResourceLoader.bxn(209307)] = (faction.__nc555eab45d08845ae9f10d45() + EmbeddedResourceLoader.bxn(209311)).ToString();
				childText.SetStringCode(SecondaryResourceLoader.bxs(251758), labelArgs);
				childContent.SetVisible(EmbeddedResourceLoader.bxn(209315) != 0);
				childContent.SetAlpha(EmbeddedResourceLoader.ste(209319));
			}
			else
			{
				npcButtons[i].__n51b05cecae8a29507731d305(EmbeddedResourceLoader.bxn(209323) != 0);
				childMeter.SetVisible(EmbeddedResourceLoader.bxn(209327) != 0);
				childContent.SetVisible(EmbeddedResourceLoader.bxn(209331) != 0);
				childText.SetVisible(EmbeddedResourceLoader.bxn(209335) != 0);
			}
			if (faction != null)
			{
				// Each marker index gets one of two sprite keys. Marker 0 checks
				// __n83891d7fe85c33e52c8b4e58, and two loaded indices check
				// __ne7cf46a078fed4fafd0b5e3a and __n92de4f26e58b78f2326b1093, each against its
				// own loaded threshold. Any other index, or a value below its threshold, gets the
				// second key.
				for (int up = EmbeddedResourceLoader.bxn(209339); up < EmbeddedResourceLoader.bxn(209399); up += EmbeddedResourceLoader.bxn(209395))
				{
					markerSprite = (JSprite)npcButtons[i].FindChild(SecondaryResourceLoader.bxs(7955) + up);
					if (up == 0 && !(faction.__n83891d7fe85c33e52c8b4e58() < EmbeddedResourceLoader.bxn(209343)))
						markerSprite.SetSprite5(SecondaryResourceLoader.bxs(251797));
					else if (up == EmbeddedResourceLoader.bxn(209347) && !(faction.__ne7cf46a078fed4fafd0b5e3a() < EmbeddedResourceLoader.bxn(209351)))
						markerSprite.SetSprite5(SecondaryResourceLoader.bxs(251797));
					else if (up == EmbeddedResourceLoader.bxn(209355) && !(faction.__n92de4f26e58b78f2326b1093() < EmbeddedResourceLoader.bxn(209359)))
						markerSprite.SetSprite5(SecondaryResourceLoader.bxs(251797));
					else
						markerSprite.SetSprite5(SecondaryResourceLoader.bxs(251832));
					// Marker scale is a fixed loaded vector, not the map scale, so markers keep
					// their size when the map is rescaled.
					markerSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(209363), EmbeddedResourceLoader.bxn(209367), EmbeddedResourceLoader.bxn(209371)));
					// Markers are spread along z by the marker index minus a loaded center, times
					// a loaded spacing. A center of 1 and a spacing of 20 would place indices 0, 1
					// and 2 at -20, 0 and 20.
					markerSprite.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(209375), EmbeddedResourceLoader.bxn(209379), (up - EmbeddedResourceLoader.bxn(209383)) * EmbeddedResourceLoader.bxn(209387), EmbeddedResourceLoader.bxn(209391)));
					markerSprite.SetOffset(localizationOffset[i]);
					// Markers show only when the previous entry is unlocked, matching the meter
					// and label.
					markerSprite.SetVisible(previousUnlocked);
				}
				// Advances the chain with this entry's own unlock check, for use by the next index
				// and by the count below.
				previousUnlocked = PlayerProgress.mbt().__necf588d27e7d26b5a05e4eef(context.Names[i], SecondaryResourceLoader.bxs(7116));
			}
			else
			{
				for (int up = EmbeddedResourceLoader.bxn(209403); up < EmbeddedResourceLoader.bxn(209415); up += EmbeddedResourceLoader.bxn(209411))
				{
					markerSprite = (JSprite)npcButtons[i].FindChild(SecondaryResourceLoader.bxs(7955) + up);
					markerSprite.SetVisible(EmbeddedResourceLoader.bxn(209407) != 0);
				}
				// Missing data breaks the chain: the next entry sees the loaded reset flag instead
				// of an unlock check.
				previousUnlocked = EmbeddedResourceLoader.bxn(209419) != 0;
			}
			// unlockedCount counts entries whose own check passed. It later picks the scroll start
			// for the character tab.
			if (previousUnlocked)
				unlockedCount += EmbeddedResourceLoader.bxn(209423);
			i += EmbeddedResourceLoader.bxn(209427);
		}
		// lab, sPos and raw shift the character image away from the selected button. The character
		// tab uses one set of values for indices from a loaded bound. The matching region tab
		// picks values per selectedIndex, and when no branch matches the loaded defaults stay.
		float lab = EmbeddedResourceLoader.bxn(209431);
		float sPos = EmbeddedResourceLoader.bxn(209435);
		float raw = EmbeddedResourceLoader.ste(209439);
		if (selectedIndex >= EmbeddedResourceLoader.bxn(209443) && isNpcTab)
		{
			if (selectedIndex == EmbeddedResourceLoader.bxn(209447))
				sPos = EmbeddedResourceLoader.bxn(209451);
			else
				sPos = EmbeddedResourceLoader.bxn(209455);
			raw = EmbeddedResourceLoader.ste(209459);
		}
		else if (activeTab == EmbeddedResourceLoader.bxn(209463))
		{
			if (selectedIndex == EmbeddedResourceLoader.bxn(209467))
			{
				sPos = EmbeddedResourceLoader.bxn(209471);
				lab = EmbeddedResourceLoader.bxn(209475);
			}
			else if (selectedIndex == EmbeddedResourceLoader.bxn(209479))
			{
				lab = EmbeddedResourceLoader.bxn(209483);
				sPos = EmbeddedResourceLoader.bxn(209487);
			}
			else if (selectedIndex == EmbeddedResourceLoader.bxn(209491))
				sPos = EmbeddedResourceLoader.bxn(209495);
			else if (selectedIndex == EmbeddedResourceLoader.bxn(209499))
			{
				sPos = EmbeddedResourceLoader.bxn(209503);
				raw = EmbeddedResourceLoader.ste(209507);
			}
			else if (selectedIndex >= EmbeddedResourceLoader.bxn(209511))
			{
				sPos = EmbeddedResourceLoader.bxn(209515);
				raw = EmbeddedResourceLoader.ste(209519);
			}
		}
		characterBoardImage.SetScale((float)EmbeddedResourceLoader.bxn(209523));
		// Subtracting the offset vector from the button's position places the image beside the
		// selected button; lab and sPos adjust its z and w components.
		characterBoardImage.SetPosition(npcButtons[selectedIndex].GetPosition() - new Vector4(EmbeddedResourceLoader.bxn(209527), EmbeddedResourceLoader.bxn(209531), lab, sPos));
		// The height offset is the button's depth minus raw, so the image follows that button's
		// depth layer.
		characterBoardImage.SetHeightOffset(npcButtons[selectedIndex].cachedTransform.localPosition.z - raw);
		// When the chain ends unlocked in the character tab, the player button gets the same
		// meter, label and markers. The character image then moves onto it, replacing the
		// placement made just above.
		if (isNpcTab && previousUnlocked)
		{
			childMeter = (DFPartyHPMeter)playerButton.FindChild(SecondaryResourceLoader.bxs(112525));
			childText = (JDynamicText)playerButton.FindChild(SecondaryResourceLoader.bxs(9791));
			childContent = playerButton.FindChild(SecondaryResourceLoader.bxs(14414));
			// The player's ChapterData comes from the same name key that
			// __n9c739f83d7c73f0f7e83536e matches for the player button.
			faction = DataManager.fej().__n83891d7fe85c33e52c8b4e58(SecondaryResourceLoader.bxs(7020));
			childMeter.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(209535), EmbeddedResourceLoader.bxn(209539), EmbeddedResourceLoader.bxn(209543), EmbeddedResourceLoader.bxn(209547)));
			childMeter.SetSize(new Vector4(EmbeddedResourceLoader.bxn(209551), EmbeddedResourceLoader.bxn(209555), EmbeddedResourceLoader.bxn(209559), EmbeddedResourceLoader.bxn(209563)));
			childMeter.SetVisible(EmbeddedResourceLoader.bxn(209567) != 0);
			childMeter.__n843c31b0edd6b40adaecd13c(EmbeddedResourceLoader.ste(209571));
			childMeter.AnimateTo(faction.__n465a2bc90d4b81f7bbea3071(), (float)EmbeddedResourceLoader.bxn(209575));
			childMeter.SetOffset(playerLabelOffset);
			childText.SetVisible(EmbeddedResourceLoader.bxn(209579) != 0);
			string[] playerLabelArgs = new string[EmbeddedResourceLoader.bxn(209583)];
			playerLabelArgs[EmbeddedResourceLoader.bxn(209587)] = (faction.__nc555eab45d08845ae9f10d45() + EmbeddedResourceLoader.bxn(209591)).ToString();
			childText.SetStringCode(SecondaryResourceLoader.bxs(251758), playerLabelArgs);
			childContent.SetVisible(EmbeddedResourceLoader.bxn(209595) != 0);
			childContent.SetAlpha(EmbeddedResourceLoader.ste(209599));
			childContent.SetOffset(playerLabelOffset);
			childText.SetOffset(playerLabelOffset);
			// A tap on the player button calls the callback directly through CloseOverlayAction
			// rather than through PageLoadAction.
			playerButton.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new CloseOverlayAction(context).Confirm));
			for (int c = EmbeddedResourceLoader.bxn(209603); c < EmbeddedResourceLoader.bxn(209667); c += EmbeddedResourceLoader.bxn(209663))
			{
				markerSprite = (JSprite)playerButton.FindChild(SecondaryResourceLoader.bxs(7955) + c);
				// The same three threshold checks as the entry markers choose each player marker's
				// sprite.
				if (c == 0 && !(faction.__n83891d7fe85c33e52c8b4e58() < EmbeddedResourceLoader.bxn(209607)))
					markerSprite.SetSprite5(SecondaryResourceLoader.bxs(251797));
				else if (c == EmbeddedResourceLoader.bxn(209611) && !(faction.__ne7cf46a078fed4fafd0b5e3a() < EmbeddedResourceLoader.bxn(209615)))
					markerSprite.SetSprite5(SecondaryResourceLoader.bxs(251797));
				else if (c == EmbeddedResourceLoader.bxn(209619) && !(faction.__n92de4f26e58b78f2326b1093() < EmbeddedResourceLoader.bxn(209623)))
					markerSprite.SetSprite5(SecondaryResourceLoader.bxs(251797));
				else
					markerSprite.SetSprite5(SecondaryResourceLoader.bxs(251832));
				markerSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(209627), EmbeddedResourceLoader.bxn(209631), EmbeddedResourceLoader.bxn(209635)));
				// Player markers use the same spacing rule as the entry markers, plus an extra
				// loaded shift.
				markerSprite.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(209639), EmbeddedResourceLoader.bxn(209643), (c - EmbeddedResourceLoader.bxn(209647)) * EmbeddedResourceLoader.bxn(209651) + EmbeddedResourceLoader.bxn(209655), EmbeddedResourceLoader.bxn(209659)));
				markerSprite.SetVisible(previousUnlocked);
				markerSprite.SetOffset(playerLabelOffset);
			}
			// The image is placed relative to the player button with the same lab, sPos and raw,
			// each shifted by an extra loaded amount.
			characterBoardImage.SetScale((float)EmbeddedResourceLoader.bxn(209671));
			characterBoardImage.SetPosition(playerButton.GetPosition() - new Vector4(EmbeddedResourceLoader.bxn(209675), EmbeddedResourceLoader.bxn(209679), EmbeddedResourceLoader.bxn(209683) + lab, sPos + EmbeddedResourceLoader.bxn(209687)));
			characterBoardImage.SetHeightOffset(playerButton.cachedTransform.localPosition.z - raw - EmbeddedResourceLoader.ste(209691));
			// unlockedCount gains one more if the player entry itself passed its check.
			previousUnlocked = PlayerProgress.mbt().__necf588d27e7d26b5a05e4eef(SecondaryResourceLoader.bxs(7020), SecondaryResourceLoader.bxs(7116));
			if (previousUnlocked)
				unlockedCount += EmbeddedResourceLoader.bxn(209695);
		}
		// While the tutorial title equals a loaded key, the scroll is fixed at a loaded value and
		// swiping is off. Otherwise the start position depends on the tab. In the character tab it
		// also depends on whether unlockedCount exceeds a loaded threshold.
		if (DFUITutorial.GetInstance().GetTitle() == SecondaryResourceLoader.bxs(131553))
		{
			uiScrollArea.SetScrollValue((float)EmbeddedResourceLoader.bxn(209699));
			uiScrollArea.DisableSwipe();
		}
		else
		{
			if (isNpcTab)
			{
				if (unlockedCount > EmbeddedResourceLoader.bxn(209703)) uiScrollArea.SetScrollValue((float)EmbeddedResourceLoader.bxn(209707)); else uiScrollArea.SetScrollValue((float)EmbeddedResourceLoader.bxn(209711));
			}
			else uiScrollArea.SetScrollValue((float)EmbeddedResourceLoader.bxn(209715));
			uiScrollArea.EnableSwipe();
		}
	}

	/// <summary>
	/// Simulates a tap by name. It searches the current tab's list, fires the frame callback of the
	/// button at the matching index, and stops at the first match. If nothing matches and the name
	/// equals the player key, the player button fires instead; any other name does nothing.
	/// </summary>
	public virtual void __n9c739f83d7c73f0f7e83536e(string imageName)
	{
		// whatTab picks the list, so results follow the tab set by the last build call.
		string[] names = npcLocalization;
		if (whatTab == EmbeddedResourceLoader.bxn(209719))
			names = regionLocalization;
		for (int i = EmbeddedResourceLoader.bxn(209723); i < names.Length; i += EmbeddedResourceLoader.bxn(209727))
			if (imageName == names[i])
			{
				npcButtons[i].InvokeFrameCallback();
				return;
			}
		if (imageName == SecondaryResourceLoader.bxs(7020))
			playerButton.InvokeFrameCallback();
	}
	/// <summary>
	/// Lays out the character buttons as a fixed, non-scrolling view with no unlock gates and no
	/// tap actions. Labels, meters and markers are hidden. Buttons below a loaded index take one
	/// visibility flag and the rest another. The map position is saved in
	/// textureCroppingCoordinates for __n5573f05f7a352caf5f00771e.
	/// </summary>
	public virtual void __nb361844266914cef4f7d9b79()
	{
		backButton.ClearEffects();
		backButton.SetVisible(EmbeddedResourceLoader.bxn(209731) != 0);
		SetOffset(new Vector2(EmbeddedResourceLoader.bxn(209735), EmbeddedResourceLoader.bxn(209739)));
		uiOverlay.SetVisible(EmbeddedResourceLoader.bxn(209743) != 0);
		ClearEffects();
		mapSprite.ClearEffects();
		currentWhoAmI = null;
		lightGameObject = null;
		__n9ddee67f21f22b7d7795f6f6((float)EmbeddedResourceLoader.bxn(209747));
		regionButtons.SetVisible(EmbeddedResourceLoader.bxn(209751) != 0);
		SpriteCache.pub().__n67586e98fad27da0b9968bc0(SecondaryResourceLoader.bxs(108556));
		tk2dSpriteCollectionData spriteCollectionData = SpriteCache.pub().__nef6cbd2161eaea7943ce8693(SecondaryResourceLoader.bxs(108556));
		mapSprite.SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(108556));
		mapSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(209755), EmbeddedResourceLoader.bxn(209759), EmbeddedResourceLoader.bxn(209763)));
		mapSprite.SetVisible(EmbeddedResourceLoader.bxn(209767) != 0);
		Vector2 uiSize = __n7eddc22b5fb2e3edcb7fbd4f();
		Vector2 mapSize = mapSprite.GetDimensions();
		// Same width-fitting scale as the build method. This view always uses the map sprite's own
		// dimensions.
		float scalePower = EmbeddedResourceLoader.ste(209771) * uiSize.x / mapSize.x;
		mapSprite.SetScale(new Vector3(scalePower, scalePower, scalePower));
		mapSize *= (uiSize.x / mapSize.x);
		this.mapSize = mapSize;
		// Unlike the build method, w here is the overflow over a loaded divisor, not negated and
		// with no floor. mapSize.y 1280 and uiSize.y 960 give 320 over that divisor.
		textureCroppingCoordinates = new Vector4(EmbeddedResourceLoader.bxn(209775), EmbeddedResourceLoader.bxn(209779), EmbeddedResourceLoader.bxn(209783), (mapSize.y - uiSize.y) / EmbeddedResourceLoader.ste(209787));
		mapSprite.SetPosition(textureCroppingCoordinates);
		mapSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(209791), EmbeddedResourceLoader.bxn(209795)));
		// Content is sized to the view rather than the map. Swiping is turned off just below, so
		// the scroll stays at the value set here.
		uiContent.SetSize(new Vector4(EmbeddedResourceLoader.bxn(209799), EmbeddedResourceLoader.bxn(209803), uiSize.x, uiSize.y));
		uiScrollArea.SetContentMinLength(mapSize.y);
		uiScrollArea.OnLayoutChanged();
		uiScrollArea.SetScrollValue((float)EmbeddedResourceLoader.bxn(209807));
		uiScrollArea.DisableSwipe();
		string[] loc = npcLocalization;
		Vector4[] textPlacements = npcPlacements;
		// Loops over every button and reads npcLocalization and npcPlacements at the same index,
		// so both tables must be at least as long as npcButtons.
		int ict = EmbeddedResourceLoader.bxn(209811);
		while (ict < npcButtons.Length)
		{
			JSprite up = (JSprite)npcButtons[ict].FindChild(SecondaryResourceLoader.bxs(251560));
			up.SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(251571) + loc[ict]);
			float zed;
			// Entries from a loaded index onward take one icon scale factor, earlier ones another,
			// both times the map scale.
			if (ict >= EmbeddedResourceLoader.bxn(209815))
				zed = EmbeddedResourceLoader.ste(209819);
			else zed = EmbeddedResourceLoader.ste(209823);
			up.SetScale(new Vector3(scalePower, scalePower, scalePower) * zed);
			Vector2 spriteSize = up.GetDimensions();
			npcButtons[ict].SetPosition(textPlacements[ict]);
			float scaledSpeed = EmbeddedResourceLoader.ste(209827) + textPlacements[ict].w * EmbeddedResourceLoader.ste(209831);
			Vector3 vectro = npcButtons[ict].cachedTransform.localPosition;
			vectro.z = scaledSpeed;
			npcButtons[ict].cachedTransform.localPosition = vectro;
			npcButtons[ict].SetSize(new Vector4(EmbeddedResourceLoader.bxn(209835), EmbeddedResourceLoader.bxn(209839), spriteSize.x, spriteSize.y));
			npcButtons[ict].__n1e41fa5a397c649fafed65ef(null);
			JObject childText = npcButtons[ict].FindChild(SecondaryResourceLoader.bxs(9791));
			JObject childContent = npcButtons[ict].FindChild(SecondaryResourceLoader.bxs(14414));
			childContent.SetVisible(EmbeddedResourceLoader.bxn(209843) != 0);
			childText.SetVisible(EmbeddedResourceLoader.bxn(209847) != 0);
			if (ict < EmbeddedResourceLoader.bxn(209851))
				npcButtons[ict].SetVisible(EmbeddedResourceLoader.bxn(209855) != 0);
			else
				npcButtons[ict].SetVisible(EmbeddedResourceLoader.bxn(209859) != 0);
			ict += EmbeddedResourceLoader.bxn(209863);
		}
		playerButton.SetVisible(EmbeddedResourceLoader.bxn(209867) != 0);
		characterBoardImage.SetVisible(EmbeddedResourceLoader.bxn(209871) != 0);
		// A second pass hides each button's meter and its markers, whose count is a loaded bound.
		ict = EmbeddedResourceLoader.bxn(209875);
		while (ict < npcButtons.Length)
		{
			DFPartyHPMeter childMeter = (DFPartyHPMeter)npcButtons[ict].FindChild(SecondaryResourceLoader.bxs(112525));
			childMeter.SetVisible(EmbeddedResourceLoader.bxn(209879) != 0);
			for (int s = EmbeddedResourceLoader.bxn(209883); s < EmbeddedResourceLoader.bxn(209895); s += EmbeddedResourceLoader.bxn(209891))
			{
				JObject markerSprite = npcButtons[ict].FindChild(SecondaryResourceLoader.bxs(7955) + s);
				markerSprite.SetVisible(EmbeddedResourceLoader.bxn(209887) != 0);
			}
			ict += EmbeddedResourceLoader.bxn(209899);
		}
	}
	/// <summary>
	/// Starts the generator that reveals marker 0 on each button in turn.
	/// </summary>
	public virtual IEnumerator __n9263a6b32f4ed008e6c036f3()
	{
		return new HighlightSpritesGenerator(this).GetEnumerator();
	}
	/// <summary>
	/// Another fixed character view: every button is shown, and the player button is placed and
	/// shown with its icon set. The player's label, content, meter and three other named children
	/// are hidden, as are all meters and markers on the buttons. The map position is saved for
	/// __n5573f05f7a352caf5f00771e, as in the other fixed view.
	/// </summary>
	public virtual void __nefffab377db6c84b59f2fcbb()
	{
		backButton.ClearEffects();
		backButton.SetVisible(EmbeddedResourceLoader.bxn(209903) != 0);
		SetOffset(new Vector2(EmbeddedResourceLoader.bxn(209907), EmbeddedResourceLoader.bxn(209911)));
		uiOverlay.SetVisible(EmbeddedResourceLoader.bxn(209915) != 0);
		ClearEffects();
		mapSprite.ClearEffects();
		currentWhoAmI = null;
		lightGameObject = null;
		regionButtons.SetVisible(EmbeddedResourceLoader.bxn(209919) != 0);
		__n9ddee67f21f22b7d7795f6f6((float)EmbeddedResourceLoader.bxn(209923));
		SpriteCache.pub().__n67586e98fad27da0b9968bc0(SecondaryResourceLoader.bxs(108556));
		tk2dSpriteCollectionData spriteCollectionData = SpriteCache.pub().__nef6cbd2161eaea7943ce8693(SecondaryResourceLoader.bxs(108556));
		mapSprite.SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(108556));
		mapSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(209927), EmbeddedResourceLoader.bxn(209931), EmbeddedResourceLoader.bxn(209935)));
		mapSprite.SetVisible(EmbeddedResourceLoader.bxn(209939) != 0);
		Vector2 uiSize = __n7eddc22b5fb2e3edcb7fbd4f();
		Vector2 mapSize = mapSprite.GetDimensions();
		float scalePower = EmbeddedResourceLoader.ste(209943) * uiSize.x / mapSize.x;
		mapSprite.SetScale(new Vector3(scalePower, scalePower, scalePower));
		mapSize *= (uiSize.x / mapSize.x);
		this.mapSize = mapSize;
		textureCroppingCoordinates = new Vector4(EmbeddedResourceLoader.bxn(209947), EmbeddedResourceLoader.bxn(209951), EmbeddedResourceLoader.bxn(209955), (mapSize.y - uiSize.y) / EmbeddedResourceLoader.ste(209959));
		mapSprite.SetPosition(textureCroppingCoordinates);
		mapSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(209963), EmbeddedResourceLoader.bxn(209967)));
		uiContent.SetSize(new Vector4(EmbeddedResourceLoader.bxn(209971), EmbeddedResourceLoader.bxn(209975), uiSize.x, uiSize.y));
		uiScrollArea.SetContentMinLength(mapSize.y);
		uiScrollArea.OnLayoutChanged();
		uiScrollArea.SetScrollValue((float)EmbeddedResourceLoader.bxn(209979));
		uiScrollArea.DisableSwipe();
		string[] loc = npcLocalization;
		Vector4[] textPlacements = npcPlacements;
		int ict = EmbeddedResourceLoader.bxn(209983);
		while (ict < npcButtons.Length)
		{
			JSprite up = (JSprite)npcButtons[ict].FindChild(SecondaryResourceLoader.bxs(251560));
			up.SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(251571) + loc[ict]);
			// Same two-tier icon scale rule as the build method, with its own loaded bound and
			// factors.
			up.SetScale(new Vector3(scalePower, scalePower, scalePower) * (ict < EmbeddedResourceLoader.bxn(209987) ? EmbeddedResourceLoader.ste(209995) : EmbeddedResourceLoader.ste(209991)));
			Vector2 spriteSize = up.GetDimensions();
			npcButtons[ict].SetPosition(textPlacements[ict]);
			float scaledSpeed = EmbeddedResourceLoader.ste(209999) + textPlacements[ict].w * EmbeddedResourceLoader.ste(210003);
			Vector3 vectro = npcButtons[ict].cachedTransform.localPosition;
			vectro.z = scaledSpeed;
			npcButtons[ict].cachedTransform.localPosition = vectro;
			npcButtons[ict].SetSize(new Vector4(EmbeddedResourceLoader.bxn(210007), EmbeddedResourceLoader.bxn(210011), spriteSize.x, spriteSize.y));
			npcButtons[ict].__n1e41fa5a397c649fafed65ef(null);
			npcButtons[ict].SetVisible(EmbeddedResourceLoader.bxn(210015) != 0);
			JObject childText = npcButtons[ict].FindChild(SecondaryResourceLoader.bxs(9791));
			JObject childContent = npcButtons[ict].FindChild(SecondaryResourceLoader.bxs(14414));
			childContent.SetVisible(EmbeddedResourceLoader.bxn(210019) != 0);
			childText.SetVisible(EmbeddedResourceLoader.bxn(210023) != 0);
			ict += EmbeddedResourceLoader.bxn(210027);
		}
		// The player icon is set from the same collection and scaled with the map, so it matches
		// the button icons.
		playerButton.SetVisible(EmbeddedResourceLoader.bxn(210031) != 0);
		(playerButton.FindChild(SecondaryResourceLoader.bxs(13283)) as JSprite).SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(251580));
		(playerButton.FindChild(SecondaryResourceLoader.bxs(13283)) as JSprite).SetScale(new Vector3(scalePower, scalePower, scalePower));
		// These named children are hidden one by one, leaving only the icon child as configured
		// above.
		playerButton.FindChild(SecondaryResourceLoader.bxs(9791)).SetVisible(EmbeddedResourceLoader.bxn(210035) != 0);
		playerButton.FindChild(SecondaryResourceLoader.bxs(14414)).SetVisible(EmbeddedResourceLoader.bxn(210039) != 0);
		playerButton.FindChild(SecondaryResourceLoader.bxs(7944)).SetVisible(EmbeddedResourceLoader.bxn(210043) != 0);
		playerButton.FindChild(SecondaryResourceLoader.bxs(251867)).SetVisible(EmbeddedResourceLoader.bxn(210047) != 0);
		playerButton.FindChild(SecondaryResourceLoader.bxs(251878)).SetVisible(EmbeddedResourceLoader.bxn(210051) != 0);
		playerButton.FindChild(SecondaryResourceLoader.bxs(112525)).SetVisible(EmbeddedResourceLoader.bxn(210055) != 0);
		playerButton.SetPosition(playerPlacement);
		float playerDepth = EmbeddedResourceLoader.ste(210059) + playerPlacement.w * EmbeddedResourceLoader.ste(210063);
		Vector3 playerPosition = playerButton.cachedTransform.localPosition;
		playerPosition.z = playerDepth;
		playerButton.cachedTransform.localPosition = playerPosition;
		// Sets the character image's visibility from a loaded flag; it is not repositioned in this
		// view.
		characterBoardImage.SetVisible(EmbeddedResourceLoader.bxn(210067) != 0);
		ict = EmbeddedResourceLoader.bxn(210071);
		while (ict < npcButtons.Length)
		{
			DFPartyHPMeter childMeter = (DFPartyHPMeter)npcButtons[ict].FindChild(SecondaryResourceLoader.bxs(112525));
			childMeter.SetVisible(EmbeddedResourceLoader.bxn(210075) != 0);
			for (int ic = EmbeddedResourceLoader.bxn(210079); ic < EmbeddedResourceLoader.bxn(210091); ic += EmbeddedResourceLoader.bxn(210087))
			{
				JObject markerSprite = npcButtons[ict].FindChild(SecondaryResourceLoader.bxs(7955) + ic);
				markerSprite.SetVisible(EmbeddedResourceLoader.bxn(210083) != 0);
			}
			ict += EmbeddedResourceLoader.bxn(210095);
		}
	}
	/// <summary>
	/// Starts the generator that makes the character image hop while the player marker blinks.
	/// </summary>
	public virtual IEnumerator __n9f535c720adc4e1cbf8915db()
	{
		return new PartyHighlightGenerator(this).GetEnumerator();
	}
	/// <summary>
	/// Builds the region layout from given state instead of reading progress. unlockedRegions
	/// decides which region markers count as unlocked. name selects the alternate height, the
	/// number of buttons used, the region-button placement and extra visibility changes. No tap
	/// actions are attached, and swiping is off.
	/// </summary>
	public virtual void __neb397ddb7865b88c2d8432c2( int unlockedRegions, string name )
	{
		SetOffset(new Vector2(EmbeddedResourceLoader.bxn(210099), EmbeddedResourceLoader.bxn(210103)));
		uiOverlay.SetVisible(EmbeddedResourceLoader.bxn(210107) != 0);
		ClearEffects();
		mapSprite.ClearEffects();
		currentWhoAmI = null;
		lightGameObject = null;
		__n9ddee67f21f22b7d7795f6f6((float)EmbeddedResourceLoader.bxn(210111));
		backButton.ClearEffects();
		backButton.SetVisible(EmbeddedResourceLoader.bxn(210115) != 0);
		toggleBackButton = EmbeddedResourceLoader.bxn(210119) != 0;
		SpriteCache.pub().__n67586e98fad27da0b9968bc0(SecondaryResourceLoader.bxs(110872));
		tk2dSpriteCollectionData spriteCollectionData = SpriteCache.pub().__nef6cbd2161eaea7943ce8693(SecondaryResourceLoader.bxs(110872));
		string[] loc = regionLocalization;
		Vector4[] textPlacements = regionPlacements;
		mapSprite.SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(108556));
		mapSprite.SetScale(new Vector3(EmbeddedResourceLoader.bxn(210127), EmbeddedResourceLoader.bxn(210131), EmbeddedResourceLoader.bxn(210135)));
		mapSprite.SetVisible(EmbeddedResourceLoader.bxn(210139) != 0);
		Vector2 uiSize = __n7eddc22b5fb2e3edcb7fbd4f();
		// Width is a loaded value and height the default static height, unless name matches the
		// alternate key. The map sprite's own size is not read here.
		Vector2 mapSize = new Vector2(EmbeddedResourceLoader.bxn(210143), defaultMapHeight);
		if (name == SecondaryResourceLoader.bxs(133052))
			mapSize = new Vector2(EmbeddedResourceLoader.bxn(210147), altMapHeight);
		float scalePower = EmbeddedResourceLoader.ste(210151) * uiSize.x / mapSize.x;
		mapSprite.SetScale(new Vector3(scalePower, scalePower, scalePower));
		mapSprite.SetColor(new Color(EmbeddedResourceLoader.bxn(210155), EmbeddedResourceLoader.bxn(210159), EmbeddedResourceLoader.bxn(210163)));
		mapSize *= (uiSize.x / mapSize.x);
		this.mapSize = mapSize;
		mapSprite.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(210167), EmbeddedResourceLoader.bxn(210171), EmbeddedResourceLoader.bxn(210175), -Mathf.Max((mapSize.y - uiSize.y) / EmbeddedResourceLoader.ste(210179), (float)EmbeddedResourceLoader.bxn(210183))));
		mapSprite.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(210187), EmbeddedResourceLoader.bxn(210191)));
		uiContent.SetSize(new Vector4(EmbeddedResourceLoader.bxn(210195), EmbeddedResourceLoader.bxn(210199), mapSize.x, mapSize.y));
		uiScrollArea.SetContentMinLength(mapSize.y);
		uiScrollArea.OnLayoutChanged();
		JSprite child = null;
		// num limits how many buttons get region icons, and the next loop hides the rest. Because
		// regionLocalization and regionPlacements are indexed by i, num must not exceed their
		// lengths.
		int num = EmbeddedResourceLoader.bxn(210203);
		if (name == SecondaryResourceLoader.bxs(133052))
			num = EmbeddedResourceLoader.bxn(210207);
		int i = EmbeddedResourceLoader.bxn(210211);
		for (; i < num; i += EmbeddedResourceLoader.bxn(210259))
		{
			JSprite up = (JSprite)npcButtons[i].FindChild(SecondaryResourceLoader.bxs(251560));
			up.SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(251571) + loc[i]);
			up.SetScale(new Vector3(scalePower, scalePower, scalePower) * (i < EmbeddedResourceLoader.bxn(210215) ? EmbeddedResourceLoader.ste(210223) : EmbeddedResourceLoader.ste(210219)));
			up.SetColor(new Color(EmbeddedResourceLoader.bxn(210227), EmbeddedResourceLoader.bxn(210231), EmbeddedResourceLoader.bxn(210235)));
			Vector2 spriteSize = up.GetDimensions();
			npcButtons[i].SetPosition(textPlacements[i]);
			npcButtons[i].ClearEffects();
			float scaledSpeed = EmbeddedResourceLoader.ste(210239) + textPlacements[i].w * EmbeddedResourceLoader.ste(210243);
			Vector3 pos = npcButtons[i].cachedTransform.localPosition;
			pos.z = scaledSpeed;
			npcButtons[i].cachedTransform.localPosition = pos;
			npcButtons[i].SetSize(new Vector4(EmbeddedResourceLoader.bxn(210247), EmbeddedResourceLoader.bxn(210251), spriteSize.x, spriteSize.y));
			npcButtons[i].__n1e41fa5a397c649fafed65ef(null);
			npcButtons[i].SetVisible(EmbeddedResourceLoader.bxn(210255) != 0);
		}
		for (; i < npcButtons.Length; i += EmbeddedResourceLoader.bxn(210267))
			npcButtons[i].SetVisible(EmbeddedResourceLoader.bxn(210263) != 0);
		// For the alternate name, three buttons at loaded indices get their visibility set again
		// after the generic loops.
		if (name == SecondaryResourceLoader.bxs(133052))
		{
			npcButtons[EmbeddedResourceLoader.bxn(210271)].SetVisible(EmbeddedResourceLoader.bxn(210275) != 0);
			npcButtons[EmbeddedResourceLoader.bxn(210279)].SetVisible(EmbeddedResourceLoader.bxn(210283) != 0);
			npcButtons[EmbeddedResourceLoader.bxn(210287)].SetVisible(EmbeddedResourceLoader.bxn(210291) != 0);
		}
		playerButton.ClearEffects();
		playerButton.SetVisible(EmbeddedResourceLoader.bxn(210295) != 0);
		regionButtons.ClearEffects();
		(regionButtons.FindChild(SecondaryResourceLoader.bxs(13283)) as JSprite).SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(251617));
		(regionButtons.FindChild(SecondaryResourceLoader.bxs(251638)) as JSprite).SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(251659));
		for (int region = EmbeddedResourceLoader.bxn(210299); region < EmbeddedResourceLoader.bxn(210319); region += EmbeddedResourceLoader.bxn(210315))
		{
			JSprite regionMarker = (JSprite)regionButtons.FindChild(SecondaryResourceLoader.bxs(251688) + region);
			// A region counts as unlocked when its index is below unlockedRegions. With
			// unlockedRegions 3, indices 0, 1 and 2 take the unlocked branch, and later indices
			// get their locked sprite.
			bool myBool = region < unlockedRegions;
			regionMarker.ClearEffects();
			regionMarker.SetAlpha((float)EmbeddedResourceLoader.bxn(210303));
			if (myBool)
				regionMarker.SetVisible(EmbeddedResourceLoader.bxn(210307) != 0);
			else
			{
				regionMarker.SetSprite4(spriteCollectionData, SecondaryResourceLoader.bxs(251719) + region);
				regionMarker.SetVisible(EmbeddedResourceLoader.bxn(210311) != 0);
			}
		}
		// The region-button position follows name here rather than the alternate-map progress
		// check.
		if (name == SecondaryResourceLoader.bxs(133052))
			regionButtons.SetPosition(regionButtonAltPlacement);
		else
			regionButtons.SetPosition(regionButtonPlacement);
		// Same depth rule as in the build method, using the w read back after SetPosition.
		float scaledSpeedRegion = EmbeddedResourceLoader.ste(210323) + regionButtons.GetPosition().w * EmbeddedResourceLoader.ste(210327);
		Vector3 vec = regionButtons.cachedTransform.localPosition;
		vec.z = scaledSpeedRegion;
		regionButtons.cachedTransform.localPosition = vec;
		regionButtons.SetVisible(EmbeddedResourceLoader.bxn(210331) != 0);
		// The region button's enabled state and offset are fixed loaded values here, with no tap
		// action attached.
		regionButtons.SetEnabled(EmbeddedResourceLoader.bxn(210335) != 0);
		regionButtons.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(210339), EmbeddedResourceLoader.bxn(210343)));
		characterBoardImage.SetVisible(EmbeddedResourceLoader.bxn(210347) != 0);
		// This loop covers every region name, even when num is smaller, hiding meters, labels,
		// content and markers and applying the loaded flag to each button.
		i = EmbeddedResourceLoader.bxn(210351);
		while (i < loc.Length)
		{
			DFPartyHPMeter childMeter = (DFPartyHPMeter)npcButtons[i].FindChild(SecondaryResourceLoader.bxs(112525));
			JDynamicText childText = (JDynamicText)npcButtons[i].FindChild(SecondaryResourceLoader.bxs(9791));
			JObject childContent = npcButtons[i].FindChild(SecondaryResourceLoader.bxs(14414));
			childMeter.SetVisible(EmbeddedResourceLoader.bxn(210355) != 0);
			childText.SetVisible(EmbeddedResourceLoader.bxn(210359) != 0);
			childContent.SetVisible(EmbeddedResourceLoader.bxn(210363) != 0);
			npcButtons[i].__n51b05cecae8a29507731d305(EmbeddedResourceLoader.bxn(210367) != 0);
			for (int ii = EmbeddedResourceLoader.bxn(210371); ii < EmbeddedResourceLoader.bxn(210383); ii += EmbeddedResourceLoader.bxn(210379))
			{
				child = (JSprite)npcButtons[i].FindChild(SecondaryResourceLoader.bxs(7955) + ii);
				child.SetVisible(EmbeddedResourceLoader.bxn(210375) != 0);
			}
			i += EmbeddedResourceLoader.bxn(210387);
		}
		// For one name key, a marker object is fetched from SpriteCache under the map sprite's
		// transform and activated. It stays in markerGameObject until HideMarker deactivates it or
		// the release pass returns it. For names matching neither key, the region button takes
		// another loaded visibility flag.
		if (name == SecondaryResourceLoader.bxs(133024))
		{
			SpriteCache.pub().__nc9fa0f374b0817113c811bd1(SecondaryResourceLoader.bxs(251889));
			markerGameObject = SpriteCache.pub().__ne422890f83df8359158dde7b(SecondaryResourceLoader.bxs(251889), mapSprite.cachedTransform);
			markerGameObject.SetActive(EmbeddedResourceLoader.bxn(210391) != 0);
		}
		else if (name != SecondaryResourceLoader.bxs(133052))
			regionButtons.SetVisible(EmbeddedResourceLoader.bxn(210395) != 0);
		uiScrollArea.SetScrollValue((float)EmbeddedResourceLoader.bxn(210399));
		uiScrollArea.DisableSwipe();
	}
	/// <summary>
	/// tension is the index of the button whose marker flashes; the generator ignores out-of-range
	/// values.
	/// </summary>
	public virtual IEnumerator __ne3079fe90b6c2a5d36e9c6ff(int tension)
	{
		return new FlashSpriteGenerator(tension, this).GetEnumerator();
	}
	/// <summary>
	/// Starts the generator that shows each button's meter, one per frame.
	/// </summary>
	public virtual IEnumerator __n71e5c85cfaf538dc6312d11b()
	{
		return new MeterRefreshGenerator(this).GetEnumerator();
	}
	/// <summary>
	/// Starts the generator that places each button at its npcPlacements entry, one per frame, and
	/// then places the player button.
	/// </summary>
	public virtual IEnumerator __nf959dfa53d31c6aef1e70ee1()
	{
		return new PositionUpdateGenerator(this).GetEnumerator();
	}
	/// <summary>
	/// Zooms toward the button at index, using its full placement vector as the target and a loaded
	/// zoom factor.
	/// </summary>
	public virtual void __n206e436c934adb8ddf89c228(int index, float duration)
	{
		ZoomTo(npcButtons[index].GetPosition(), EmbeddedResourceLoader.ste(210403), duration);
	}
	/// <summary>
	/// Builds a target in which only the w component varies; the rest, and the zoom, are loaded
	/// values.
	/// </summary>
	private void ZoomTo(float height, float duration)
	{
		ZoomTo(new Vector4(EmbeddedResourceLoader.bxn(210407), EmbeddedResourceLoader.bxn(210411), EmbeddedResourceLoader.bxn(210415), height), EmbeddedResourceLoader.ste(210419), duration);
	}
	/// <summary>
	/// Tweens this object's scale to zoom and moves mapSprite toward the negated, clamped target.
	/// Per axis, the clamp limit is the scaled map size minus the view, over a loaded divisor, then
	/// divided by zoom. This keeps the pan within the map's overflow at that zoom.
	/// </summary>
	private void ZoomTo(Vector4 target, float zoom, float duration)
	{
		ClearEffects();
		mapSprite.ClearEffects();
		// The view size is read fresh on each call, so clamping follows the current screen rather
		// than the size at build time.
		Vector2 uiSize = __n7eddc22b5fb2e3edcb7fbd4f();
		// The FadeTween runs from the current x scale to zoom over duration, with two loaded
		// flags.
		AddEffect(new FadeTween(cachedTransform.localScale.x, zoom, duration, EmbeddedResourceLoader.bxn(210423) != 0, EmbeddedResourceLoader.bxn(210427) != 0));
		Vector4 size = target;
		// Example: mapSize.x 640, zoom 2 and uiSize.x 640 leave an overflow of 640. That value
		// over the divisor, then over 2, is the limit for target z. A zoom of 1 with a map no
		// wider than the view gives a limit of zero or less.
		Vector2 validateSizeThumb = new Vector2((mapSize.x * zoom - uiSize.x) / EmbeddedResourceLoader.ste(210431), (mapSize.y * zoom - uiSize.y) / EmbeddedResourceLoader.ste(210435)) / zoom;
		// A z beyond the limit on either side is pulled to the limit with its sign kept. A target
		// z of -500 against a limit of 300 becomes -300; the comparison with a loaded bound
		// decides which sign is used.
		if (!(Mathf.Abs(size.z) <= validateSizeThumb.x))
			if (!(size.z >= EmbeddedResourceLoader.bxn(210439)))
				size.z = -validateSizeThumb.x;
			else size.z = validateSizeThumb.x;
		// The w component is clamped the same way against the vertical limit.
		if (!(Mathf.Abs(size.w) <= validateSizeThumb.y))
			if (!(size.w >= EmbeddedResourceLoader.bxn(210443)))
				size.w = -validateSizeThumb.y;
			else size.w = validateSizeThumb.y;
		// The map moves opposite to the target, so the target point comes toward the view. In the
		// example above, the map tween ends at z 300.
		Vector4 nsize = -size;
		mapSprite.AddEffect(new ShakeTween(nsize, duration));
	}
	/// <summary>
	/// Reverses a zoom: scales this object to a loaded value and tweens the map back to
	/// textureCroppingCoordinates. Only the two fixed character views set that field.
	/// </summary>
	public virtual void __n5573f05f7a352caf5f00771e(float duration)
	{
		ClearEffects();
		mapSprite.ClearEffects();
		AddEffect(new FadeTween(cachedTransform.localScale.x, (float)EmbeddedResourceLoader.bxn(210447), duration, EmbeddedResourceLoader.bxn(210451) != 0, EmbeddedResourceLoader.bxn(210455) != 0));
		mapSprite.AddEffect(new ShakeTween(textureCroppingCoordinates, duration));
	}
	/// <summary>
	/// Gathers what the current view holds for unloading and drops the references. The character
	/// animation goes into animations, and spawned objects go back to SpriteCache under the map
	/// transform. Override sounds also go to SpriteCache, and the map's sprite collection goes into
	/// spriteCollections. The caller owns both lists.
	/// </summary>
	public virtual void __neda563dc67296b3286dea99a(List<tk2dSpriteCollectionData> spriteCollections, List<tk2dSpriteAnimation> animations)
	{
		// An empty or null name means no animation was loaded since the last release, so nothing
		// is added.
		if (!string.IsNullOrEmpty(currentWhoAmI))
			animations.Add(SpriteCache.pub().__n4d7b3ef7300acf70c892d832(currentWhoAmI));
		currentWhoAmI = null;
		// A destroyed UnityEngine.Object tests false here, so an object that is already destroyed
		// skips the return call.
		if (lightGameObject)
		{
			SpriteCache.pub().__n843c31b0edd6b40adaecd13c(lightGameObject, mapSprite.cachedTransform);
			lightGameObject = null;
		}
		if (markerGameObject)
		{
			SpriteCache.pub().__n843c31b0edd6b40adaecd13c(markerGameObject, mapSprite.cachedTransform);
			markerGameObject = null;
		}
		if (overrideSounds != null)
		{
			SpriteCache.pub().__n4d0ee73ed74e8041e76e8998(overrideSounds);
			overrideSounds = null;
		}
		// The map's collection is added on every call, whether or not anything else was released.
		spriteCollections.Add(mapSprite.GetCollection());
	}
	/// <summary>
	/// Starts the two-step release coroutine built on __neda563dc67296b3286dea99a.
	/// </summary>
	public virtual IEnumerator __n9f8ed13e7e9d063354055504()
	{
		return new ResourceReleaseGenerator(this).GetEnumerator();
	}
	/// <summary>
	/// Returns a coroutine that zooms to index, waits, and then calls callback with the ChapterData
	/// and the index. ShowBoardLauncher and ShowAltBoardLauncher start it.
	/// </summary>
	public virtual IEnumerator __n0257e7b94836114c24258764(Boo.Lang.ICallable callback, int index)
	{
		return new CallbackGenerator(callback, index, this).GetEnumerator();
	}
	/// <summary>
	/// Attached to the region button when the alternate map is unlocked. It shows a message by key
	/// with an empty argument array of loaded length.
	/// </summary>
	internal void ShowOverlayMessage()
	{
		DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(251932), new string[EmbeddedResourceLoader.bxn(210459)], null);
	}
	internal void PlayClickSound()
	{
		DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5867));
	}
	/// <summary>
	/// Requires markerGameObject to exist. Only __neb397ddb7865b88c2d8432c2 creates it, for one
	/// name key, and the release pass sets it back to null.
	/// </summary>
	internal void HideMarker()
	{
		markerGameObject.SetActive(EmbeddedResourceLoader.bxn(210463) != 0);
	}
	internal void PlayConfirmSound()
	{
		DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.bxs(5867));
	}

	/// <summary>
	/// Shared by every click closure created in one build call. Names is the tab's name list and
	/// Callback the caller's callback.
	/// </summary>
	[Serializable]
	internal sealed class WorldMapContext
	{
		internal string[] Names;
		internal Boo.Lang.ICallable Callback;
	}

	/// <summary>
	/// One per wired button: the button's index, the callback, and a string argument forwarded
	/// unchanged to the callback.
	/// </summary>
	[Serializable]
	internal sealed class PageRequest
	{
		internal int Index;
		internal Boo.Lang.ICallable Callback;
		internal string Argument;
	}

	/// <summary>
	/// Back-button action for the character tab: starts the zoom-then-callback coroutine on the
	/// owner with a loaded index.
	/// </summary>
	[Serializable]
	internal sealed class ShowBoardLauncher
	{
		internal WorldMapContext Context;
		internal DFWorldMap Owner;

		public ShowBoardLauncher(WorldMapContext context, DFWorldMap owner)
		{
			Context = context;
			Owner = owner;
		}

		public Coroutine StartPageCoroutine()
		{
			return Owner.StartCoroutine(Owner.__n0257e7b94836114c24258764(Context.Callback, EmbeddedResourceLoader.bxn(211351)));
		}
	}

	/// <summary>
	/// Back-button action for the region tab, identical except for its loaded index.
	/// </summary>
	[Serializable]
	internal sealed class ShowAltBoardLauncher
	{
		internal WorldMapContext Context;
		internal DFWorldMap Owner;

		public ShowAltBoardLauncher(WorldMapContext context, DFWorldMap owner)
		{
			Context = context;
			Owner = owner;
		}

		public Coroutine StartAltPageCoroutine()
		{
			return Owner.StartCoroutine(Owner.__n0257e7b94836114c24258764(Context.Callback, EmbeddedResourceLoader.bxn(211355)));
		}
	}

	/// <summary>
	/// Tap action that PageRequestHandler attaches to an available button; it pairs the shared
	/// context with that button's request.
	/// </summary>
	[Serializable]
	internal sealed class PageLoadAction
	{
		internal WorldMapContext Context;
		internal PageRequest Request;

		public PageLoadAction(WorldMapContext context, PageRequest request)
		{
			Context = context;
			Request = request;
		}

		/// <summary>
		/// On tap it does nothing without a callback. If no ChapterData exists for the entry's
		/// name, it shows an overlay message with that name's localized text, looked up by a prefix
		/// plus the name. Otherwise it calls the callback with the ChapterData, index and argument,
		/// placed at slots given by loaded indices.
		/// </summary>
		public void Apply()
		{
			if (Request.Callback == null) return;
			ChapterData faction = DataManager.fej().__n83891d7fe85c33e52c8b4e58(Context.Names[Request.Index]);
			if (faction == null)
			{
				string[] messageArgs = new string[EmbeddedResourceLoader.bxn(211359)];
				messageArgs[EmbeddedResourceLoader.bxn(211363)] = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(99082) + Context.Names[Request.Index]);
				DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.bxs(251996), messageArgs, null);
			}
			else
			{
				object[] args = new object[EmbeddedResourceLoader.bxn(211367)];
				args[EmbeddedResourceLoader.bxn(211371)] = faction;
				args[EmbeddedResourceLoader.bxn(211375)] = Request.Index;
				args[EmbeddedResourceLoader.bxn(211379)] = Request.Argument;
				Request.Callback.Call(args);
			}
		}
	}

	/// <summary>
	/// Links the build loop to button taps: each Request call creates a PageRequest and attaches a
	/// PageLoadAction to the button.
	/// </summary>
	[Serializable]
	internal sealed class PageRequestHandler
	{
		internal WorldMapContext Context;

		public PageRequestHandler(WorldMapContext context)
		{
			Context = context;
		}

		/// <summary>
		/// Nothing runs until the button is tapped, and Context.Names is read only at that point.
		/// </summary>
		public void Request(int index, JObject button, Boo.Lang.ICallable callback, string argument)
		{
			PageRequest request = new PageRequest();
			request.Index = index;
			request.Callback = callback;
			request.Argument = argument;
			button.__n1e41fa5a397c649fafed65ef((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new PageLoadAction(Context, request).Apply));
		}
	}

	/// <summary>
	/// Tap action for the player button. It bypasses PageLoadAction and reports the player's own
	/// ChapterData.
	/// </summary>
	[Serializable]
	internal sealed class CloseOverlayAction
	{
		internal WorldMapContext Context;

		public CloseOverlayAction(WorldMapContext context)
		{
			Context = context;
		}

		/// <summary>
		/// Does nothing without a callback. It expects ChapterData for the player key to exist, and
		/// the build method attaches it only after reading that same record for the label.
		/// </summary>
		public void Confirm()
		{
			if (Context.Callback == null) return;
			ChapterData faction = DataManager.fej().__n83891d7fe85c33e52c8b4e58(SecondaryResourceLoader.bxs(7020));
			object[] args = new object[EmbeddedResourceLoader.bxn(211383)];
			args[EmbeddedResourceLoader.bxn(211387)] = faction;
			// Same sum as the player label, so the callback receives the number the user saw.
			args[EmbeddedResourceLoader.bxn(211391)] = faction.__nc555eab45d08845ae9f10d45() + EmbeddedResourceLoader.bxn(211395);
			Context.Callback.Call(args);
		}
	}

	[Serializable]
	internal sealed partial class HighlightSpritesGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		/// <summary>
		/// Coroutine source that reveals marker 0 on each button in turn.
		/// </summary>
		internal DFWorldMap Owner;

		public HighlightSpritesGenerator(DFWorldMap owner)
		{
			Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new HighlightSpritesEnumerator(Owner);
		}

		[Serializable]
		internal sealed partial class HighlightSpritesEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// Loop state kept in fields, because each MoveNext call resumes partway through the
			/// method.
			/// </summary>
			internal int Index;
			internal int Count;
			internal JSprite Sprite;
			internal float Offset;
			internal DFWorldMap Owner;

			public HighlightSpritesEnumerator(DFWorldMap owner)
			{
				Owner = owner;
			}

			/// <summary>
			/// Boo state machine: _state 2 resumes after a yield, 1 means finished, and any other
			/// value starts fresh.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Count = Owner.npcButtons.Length;
				Index = 0;
				Offset = 0f;
			resume2:
				if (Index < Count)
				{
					// A button without a marker-0 sprite is skipped but still waits one step.
					Sprite = Owner.npcButtons[Index].FindChild(SecondaryResourceLoader.bxs(7955) + 0) as JSprite;
					if (Sprite != null)
					{
						((JObject)Sprite).ClearEffects();
						((JObject)Sprite).SetVisible(true);
						((JObject)Sprite).AddEffect(new ScaleTween(0f, 1f, 0.2f));
					}
					Index++;
					Offset += 0.05f;
					// Yields the coroutine started from CreateStepSequence. Unity waits for a
					// yielded Coroutine to finish before resuming, so that sequence spaces out the
					// reveals.
					return Yield(2, Owner.StartCoroutine(Owner.CreateStepSequence(0, 0.05f)));
				}
				// Moves to state 1, so the next MoveNext returns false.
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class PartyHighlightGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFWorldMap Owner;

		public PartyHighlightGenerator(DFWorldMap owner)
		{
			Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new PartyHighlightEnumerator(Owner);
		}

		[Serializable]
		internal sealed partial class PartyHighlightEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// Loop state for the hop sequence, kept across MoveNext calls.
			/// </summary>
			internal int Index;
			internal int Count;
			internal JSprite Sprite;
			internal float Offset;
			internal DFWorldMap Owner;

			public PartyHighlightEnumerator(DFWorldMap owner)
			{
				Owner = owner;
			}

			/// <summary>
			/// Three hops of the character image while marker 0 on the player button blinks. The
			/// marker is visible on hops 0 and 2 and hidden on hop 1; afterwards it is forced
			/// visible and the hop is reset.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Count = 3;
				Index = 0;
				Sprite = Owner.playerButton.FindChild(SecondaryResourceLoader.bxs(7955) + 0) as JSprite;
				Owner.characterBoardImage.SetVisible(true);
				Offset = Owner.characterBoardImage.GetPosition().w;
			resume2:
				if (Index < Count)
				{
					Owner.characterBoardImage.StartHop();
					if (Sprite != null)
					{
						((JObject)Sprite).SetVisible(Index % 2 == 0);
					}
					Index++;
					// Each hop waits for the step sequence before the next one starts.
					return Yield(2, Owner.StartCoroutine(Owner.CreateStepSequence(0, 0.2f)));
				}
				if (Sprite != null)
				{
					((JObject)Sprite).SetVisible(true);
				}
				Owner.characterBoardImage.ResetHop();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class FlashSpriteGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		/// <summary>
		/// Page is the button index whose marker flashes.
		/// </summary>
		internal int Page;
		internal DFWorldMap Owner;

		public FlashSpriteGenerator(int page, DFWorldMap owner)
		{
			Page = page;
			Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new FlashSpriteEnumerator(Page, Owner);
		}

		[Serializable]
		internal sealed partial class FlashSpriteEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			internal int Index;
			internal int Count;
			internal JSprite Sprite;
			internal JObject Meter;
			internal Vector3 Position;
			internal int Page;
			internal DFWorldMap Owner;

			public FlashSpriteEnumerator(int page, DFWorldMap owner)
			{
				Page = page;
				Owner = owner;
			}

			/// <summary>
			/// An out-of-range page ends at once. Otherwise it shows the meter and sets marker 0's
			/// alpha over four steps: 1, 0.3, 1, 0.3. Each step is followed by the step sequence,
			/// and the marker ends at alpha 1.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				if (Page < 0 || Page >= Owner.npcButtons.Length)
				{
					return YieldDefault(1);
				}
				Meter = Owner.npcButtons[Page].FindChild(SecondaryResourceLoader.bxs(112525));
				Sprite = Owner.npcButtons[Page].FindChild(SecondaryResourceLoader.bxs(7955) + 0) as JSprite;
				Position = Owner.npcButtons[Page].cachedTransform.localPosition;
				Meter.SetVisible(true);
				Count = 4;
				Index = 0;
			resume2:
				if (Index < Count)
				{
					if (Sprite != null)
					{
						((JObject)Sprite).SetVisible(true);
						((JObject)Sprite).SetAlpha(Index % 2 == 0 ? 1f : 0.3f);
					}
					Index++;
					return Yield(2, Owner.StartCoroutine(Owner.CreateStepSequence(0, 0.15f)));
				}
				if (Sprite != null)
				{
					((JObject)Sprite).SetAlpha(1f);
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class MeterRefreshGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFWorldMap Owner;

		public MeterRefreshGenerator(DFWorldMap owner)
		{
			Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new MeterRefreshEnumerator(Owner);
		}

		[Serializable]
		internal sealed partial class MeterRefreshEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// Loop state for showing meters, kept across MoveNext calls.
			/// </summary>
			internal int Index;
			internal int Count;
			internal JSprite Sprite;
			internal DFWorldMap Owner;

			public MeterRefreshEnumerator(DFWorldMap owner)
			{
				Owner = owner;
			}

			/// <summary>
			/// Shows one meter per frame. Yielding null makes Unity resume on the next frame, so n
			/// buttons take n frames.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Count = Owner.npcButtons.Length;
				Index = 0;
			resume2:
				if (Index < Count)
				{
					DFPartyHPMeter meter = (DFPartyHPMeter)Owner.npcButtons[Index].FindChild(SecondaryResourceLoader.bxs(112525));
					meter.SetVisible(true);
					Sprite = Owner.npcButtons[Index].FindChild(SecondaryResourceLoader.bxs(7955) + 0) as JSprite;
					Index++;
					return YieldDefault(2);
				}
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class PositionUpdateGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFWorldMap Owner;

		public PositionUpdateGenerator(DFWorldMap owner)
		{
			Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new PositionUpdateEnumerator(Owner);
		}

		[Serializable]
		internal sealed partial class PositionUpdateEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// Loop state for placing buttons, kept across MoveNext calls.
			/// </summary>
			internal int Index;
			internal int Count;
			internal JSprite Sprite;
			internal DFWorldMap Owner;

			public PositionUpdateEnumerator(DFWorldMap owner)
			{
				Owner = owner;
			}

			/// <summary>
			/// Count is the smaller of the two lengths, so neither array is read past its end. It
			/// places one button per frame, then the player button.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Count = Mathf.Min(Owner.npcButtons.Length, npcPlacements.Length);
				Index = 0;
			resume2:
				if (Index < Count)
				{
					Owner.npcButtons[Index].SetPosition(npcPlacements[Index]);
					Sprite = Owner.npcButtons[Index].FindChild(SecondaryResourceLoader.bxs(7955) + 0) as JSprite;
					Index++;
					return YieldDefault(2);
				}
				Owner.playerButton.SetPosition(playerPlacement);
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class ResourceReleaseGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal DFWorldMap Owner;

		public ResourceReleaseGenerator(DFWorldMap owner)
		{
			Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new ResourceReleaseEnumerator(Owner);
		}

		[Serializable]
		internal sealed partial class ResourceReleaseEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// Holds the two lists across the yield, so the clearing step can reach them.
			/// </summary>
			internal int Index;
			internal List<tk2dSpriteCollectionData> SpriteCollections;
			internal List<tk2dSpriteAnimation> Animations;
			internal DFWorldMap Owner;

			public ResourceReleaseEnumerator(DFWorldMap owner)
			{
				Owner = owner;
			}

			/// <summary>
			/// The first step collects and drops references through __neda563dc67296b3286dea99a,
			/// then yields a frame. The second step clears both lists so they no longer hold the
			/// assets, then calls Resources.UnloadUnusedAssets, which frees assets nothing
			/// references.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				SpriteCollections = new List<tk2dSpriteCollectionData>();
				Animations = new List<tk2dSpriteAnimation>();
				Owner.__neda563dc67296b3286dea99a(SpriteCollections, Animations);
				Index = 0;
				return YieldDefault(2);
			resume2:
				SpriteCollections.Clear();
				Animations.Clear();
				Resources.UnloadUnusedAssets();
				return YieldDefault(1);
			}
		}
	}

	[Serializable]
	internal sealed partial class CallbackGenerator : Boo.Lang.GenericGenerator<Coroutine>
	{
		internal Boo.Lang.ICallable Callback;
		internal int Index;
		internal DFWorldMap Owner;

		public CallbackGenerator(Boo.Lang.ICallable callback, int index, DFWorldMap owner)
		{
			Callback = callback;
			Index = index;
			Owner = owner;
		}

		public override IEnumerator<Coroutine> GetEnumerator()
		{
			return new CallbackEnumerator(Callback, Index, Owner);
		}

		[Serializable]
		internal sealed partial class CallbackEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
		{
			/// <summary>
			/// Index2 holds the constructor argument and Index the working copy.
			/// </summary>
			internal int Index;
			internal Boo.Lang.ICallable Callback;
			internal int Index2;
			internal DFWorldMap Owner;

			public CallbackEnumerator(Boo.Lang.ICallable callback, int index, DFWorldMap owner)
			{
				Callback = callback;
				Index2 = index;
				Owner = owner;
			}

			/// <summary>
			/// An out-of-range index skips the zoom but still waits for the step sequence. The
			/// callback fires only with an index inside npcLocalization and receives the
			/// ChapterData and the index.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 2: goto resume2;
					case 1: return false;
				}
				Index = Index2;
				if (Index >= 0 && Index < Owner.npcButtons.Length)
				{
					Owner.__n206e436c934adb8ddf89c228(Index, 0.5f);
				}
				return Yield(2, Owner.StartCoroutine(Owner.CreateStepSequence(0, 0.5f)));
			resume2:
				if (Callback != null && Index >= 0 && Index < npcLocalization.Length)
				{
					// faction can be null when no data exists for the name; it is passed on as it
					// is.
					ChapterData faction = DataManager.fej().__n83891d7fe85c33e52c8b4e58(npcLocalization[Index]);
					object[] args = new object[2];
					args[0] = faction;
					args[1] = Index;
					Callback.Call(args);
				}
				return YieldDefault(1);
			}
		}
	}
	/// <summary>
	/// Stops running tweens on the map and the back button, then hides the back button, the overlay
	/// and this object.
	/// </summary>
	public virtual void HideMap()
	{
		ClearEffects();
		mapSprite.ClearEffects();
		backButton.ClearEffects();
		backButton.SetVisible(false);
		uiOverlay.SetVisible(false);
		SetVisible(false);
	}

	/// <summary>
	/// Toggles swiping and button hit-testing together. The region button is left as it is.
	/// </summary>
	public virtual void SetInteractive(bool interactive)
	{
		if (interactive)
		{
			uiScrollArea.EnableSwipe();
		}
		else
		{
			uiScrollArea.DisableSwipe();
		}
		for (int i = 0; i < npcButtons.Length; i++)
		{
			npcButtons[i].SetBoundingBoxClickable(interactive);
		}
		playerButton.SetBoundingBoxClickable(interactive);
		backButton.SetBoundingBoxClickable(interactive);
	}

	/// <summary>
	/// Each call returns a new handler bound to this map.
	/// </summary>
	public virtual TouchHandler GetTouchHandler()
	{
		return new TouchHandler(this);
	}

	public class TouchHandler
	{
		private DFWorldMap owner;

		public TouchHandler(DFWorldMap owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Forwards to SetInteractive on the owning map.
		/// </summary>
		public virtual void SetEnabled(bool enabled)
		{
			owner.SetInteractive(enabled);
		}

		/// <summary>
		/// Reapplies the current scroll value through SetScrollValue.
		/// </summary>
		public virtual void ResetTouches()
		{
			owner.uiScrollArea.SetScrollValue(owner.uiScrollArea.GetScrollValue());
		}
	}
}
