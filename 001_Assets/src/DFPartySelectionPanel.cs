/// <summary>
/// Drives the party selection panel, which has a pooled scroll list of hero portraits and five
/// fixed party slots. SetPartyData builds availableIds from the given hero ids. It skips heroes
/// that cannot be found and heroes whose stats show zero health, resets the slots and refills the
/// list through handleShuffleClick and the AddPortrait pool callback. Clicking a slot sets
/// selectedFigure, and clicking a list portrait sets chosenHero. SelectHero then writes that hero
/// into the slot unless another member already has its class. availableIds is shared mutable state:
/// swaps, removals and inserts edit it in place, and RefreshPortraits redraws the slots from it.
/// </summary>
[System.Serializable]
public class DFPartySelectionPanel : JObject {

	private DFLobbyMaster m_Lobby;

	private JObject heroList;
	private JDynamicText title;
	private DFButton2 shuffle;
	/// <summary>
	/// Five slot portraits in fixed order: home, hero, then three companions. Slot n shows
	/// availableIds[n], and slots 2, 3 and 4 are gated by the mage, rogue and warrior unlock
	/// checks.
	/// </summary>
	private DFHeroPortrait[] party;
	private DFObjectPool portraits;
	private DFButton2 reset;
	/// <summary>
	/// Index into Core.StringTable.Names, always reduced modulo its length. ChangeHero advances it,
	/// and handleShuffleClick stores the matching name as the current save game.
	/// </summary>
	private int portraitSelector = 0;
	private DFButton2 clear;
	private JObject idBox;
	private JDynamicText playerName;
	private JObject shopBox;
	private JDynamicText gold;
	private DFButton2 pawn;
	private bool swaped;

	[System.NonSerialized]
	static float s_Width = 600;
	private int selectedFigure = -1; //The quick selector to clear
	private int chosenHero = -1; //Which hero to put in the selected figure quick selector
	/// <summary>
	/// Party member ids in slot order. getPartyMembers hands out this same list, so swaps, inserts
	/// and removals elsewhere edit it in place.
	/// </summary>
	private System.Collections.Generic.List<int> availableIds;
	/// <summary>
	/// Only SetPartyData assigns this here, and it sets it to false. When true, portraits use the
	/// 100x75 size, health bars are drawn and the hero count is refreshed after each edit.
	/// </summary>
	private bool isShop = false;
	private int maxHeroes = 0;
	/// <summary>
	/// Keyed by hero id. Values are read as Dictionary&lt;string, object&gt; with optional "health"
	/// and "healthCap" entries, and the field is null when no stats were given.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, object> heroStats;

	public DFPartySelectionPanel() {
		portraitSelector = 0;
		selectedFigure = -1; //The quick selector to clear
		chosenHero = -1;
	}

	/// <summary>
	/// Resolves every widget by child name under PartySelectionPanel and wires the clear, slot and
	/// reset callbacks. It must run before SetPartyData, which uses clear, shopBox, pawn, title and
	/// portraits without null checks.
	/// </summary>
	public override void OnInitialize (){
		heroList = this.FindChild("PartySelectionPanel");

		title = (JDynamicText)heroList.FindChild("Title");
		clear = (DFButton2)heroList.FindChild("ClearButton");
		clear.AddCallback(new CompilerGenerated.VoidCallback(this.clearPartyButton));

		party = new DFHeroPortrait[5];
		party[0] = (DFHeroPortrait)heroList.FindChild("HomeSlot");
		party[1] = (DFHeroPortrait)heroList.FindChild("HeroSlot");
		party[2] = (DFHeroPortrait)heroList.FindChild("Companion1Slot");
		party[3] = (DFHeroPortrait)heroList.FindChild("Companion2Slot");
		party[4] = (DFHeroPortrait)heroList.FindChild("Companion3Slot");


		for(int i = 0; i < party.Length; ++i) {
			// CreateSlotClickHandler receives the index as its own parameter, so each slot's
			// callback keeps its own value instead of sharing the loop counter.
			party[i].AddCallback(CreateSlotClickHandler(i));
		}


		portraits = (DFObjectPool)heroList.FindChild("PortraitScrollView");
		reset = heroList.FindChild("ResetOverlay") as DFButton2;
		idBox = heroList.FindChild("IdBox");
		playerName = (JDynamicText)heroList.FindChild("IdBox").FindChild("Text");

		reset.AddCallback(new CompilerGenerated.VoidCallback(this.ChangeHero));
		shopBox = heroList.FindChild("ShopBox");
		gold = (JDynamicText)shopBox.FindChild("Text");
		pawn = (DFButton2)shopBox.FindChild("PawnButton");
	}


	/// <summary>
	/// Returns the live list, not a copy, and returns null until SetPartyData has run.
	/// </summary>
	public virtual System.Collections.Generic.List<int> getPartyMembers (){
		return availableIds;
	}


	/// <summary>
	/// Pool fill callback, run once per hero index i of DataSource.getHeroes(). It sets the
	/// portrait's enabled and background state, the selection frame and the health panel, then
	/// attaches a click handler.
	/// </summary>
	private void AddPortrait(int i, DFHeroPortrait hp){ 
		Core.TutorialTrack ag = this.DataSource;
		System.Collections.Generic.List<int> ids = this.getPartyMembers();
		
		Core.TutorialStep itemJson = ag.getHeroes()[i];
		hp.SetPortrait(itemJson);

		string heroClass = itemJson.getHeroClass().getClass();


		// A hero whose class is not one of the three base classes starts as taken, so it is
		// disabled unless it is already in the party.
		bool isTaken = heroClass!="warrior" && heroClass!="mage" && heroClass!="rogue";


	
		// In shop mode a base-class hero also counts as taken when its stats report health of
		// exactly 0. A stats entry that is not a dictionary leaves the hero available.
		if(isShop && !isTaken && heroStats != null && heroStats.ContainsKey(itemJson.getId())) {
			System.Collections.Generic.Dictionary<string, object> stats = heroStats[itemJson.getId()] as System.Collections.Generic.Dictionary<string, object>;
			isTaken = stats != null && stats.ContainsKey("health") && Core.DefaultOptions.toFloat(stats["health"])==0;
		}

		// Membership wins over isTaken: a party member is always enabled with its background,
		// whatever its health.
		if(ids.Contains(itemJson.getId())) {
			hp.SetBackgroundEnabled(true);
			hp.SetEnabled(true, false);
			
		} else if(isTaken) {
			hp.SetBackgroundEnabled(false);
			hp.SetEnabled(false, false);
		} else {
			hp.SetBackgroundEnabled(false);
			hp.SetEnabled(true, false);
		}
		
		if(i == chosenHero) hp.SetFrameEnabled(true);
		else hp.SetFrameEnabled(false); 

		bool showHealth = false;
		if(isShop) {
			showHealth = heroStats != null && heroStats.ContainsKey(itemJson.getId());
			showHealth = showHealth || (ids != null && ids.Contains(itemJson.getId()));

			// The cap falls back to defaultHealthCap from the data section, or to 1 when that is
			// absent. With stats it becomes healthCap divided by the hero's maxHealth, so
			// healthCap 150 and maxHealth 300 give 0.5. A missing "health" entry leaves the
			// percent at 1.
			float health = (1f);
			System.Collections.Generic.Dictionary<string, object> data = Core.DataManager.instance().getSection();
			if(data.ContainsKey("defaultHealthCap")) health = Core.DefaultOptions.toFloat(data["defaultHealthCap"]);

			float healthPercent = 1;
			float capHealth = health;
			if(heroStats != null && heroStats.ContainsKey(itemJson.getId())){
				System.Collections.Generic.Dictionary<string, object> stat = heroStats[itemJson.getId()] as System.Collections.Generic.Dictionary<string, object>;
				if(stat.ContainsKey("health")) healthPercent = Core.DefaultOptions.toFloat(stat["health"]);
				if(stat.ContainsKey("healthCap")) capHealth = Core.DefaultOptions.toFloat(stat["healthCap"])/itemJson.maxHealth();
			}

			hp.setHeroHealthData(healthPercent,capHealth);
		}
		hp.SetPanelEnabled(showHealth);

		// Every pool fill adds another callback to the same portrait. The lambda captures i, so a
		// click records this hero and tries to place it into the selected slot.
		hp.AddCallback(new CompilerGenerated.VoidCallback(() => {
			chosenHero = i;
			SelectHero(selectedFigure, chosenHero);
		}));
	}
	
	/// <summary>
	/// Stores the class name at portraitSelector as the current save game, then rebuilds the whole
	/// list with one AddPortrait call per hero. Almost every edit ends by calling this.
	/// </summary>
	private void handleShuffleClick(){ 
		string className = Core.StringTable.Names[portraitSelector%(Core.StringTable.Names.Length)];
		
		Core.PlayerProgress.instance().setCurrentSaveGame(className);
		
		Core.TutorialTrack ag = this.DataSource;
		if(isShop) portraits.item_size_ = new UnityEngine.Vector2(100,75);
		else portraits.item_size_ = new UnityEngine.Vector2(100,100);
		portraits.SetItems ( ag.getHeroes().Count , new CompilerGenerated.PoolItemCallback( this.AddPortrait ) );
	}
	
	/// <summary>
	/// The loop bound is Core.GameConfig.PartySize, which must not exceed party's five entries. The
	/// list rebuild at the end removes the chosen-hero frame.
	/// </summary>
	private void clearParty(){
		for(int i = 0; i < Core.GameConfig.PartySize; ++i)
			party[i].SetFrameEnabled(false);		
		selectedFigure = chosenHero = -1;
		clear.SetEnabled(false);
		this.handleShuffleClick();
	}
	
	/// <summary>
	/// With both a slot and a hero chosen, inserts the hero into the party. With only one of them
	/// chosen, it just updates the frames.
	/// </summary>
	private void SelectHero(int slot,int heroIndex){	
		
		Core.TutorialTrack ag = this.DataSource;

		if(slot != -1 && heroIndex != -1) { //Hero was in a slot before, swapped selection
			System.Collections.Generic.List<Core.TutorialStep> heroes = ag.getHeroes();
			Core.TutorialStep itemJson = heroes[heroIndex];
			System.Collections.Generic.List<int> ids = this.getPartyMembers();

			// A hero already in the party is not inserted again; the selection is cleared below
			// either way.
			if(!ids.Contains(itemJson.getId())) {
				
				string itemClass = itemJson.getClassName();
				
				int i = 0;
				// Scans the other members, skipping the target slot and any ids that findHero
				// cannot resolve. The first member sharing the new hero's class name aborts the
				// insert, clears the selection and shows unique_hero_insert with that member's
				// nickname.
				while(i < ids.Count) {
					if(i == selectedFigure) {
					   ++i;
					   continue;
					}
					Core.TutorialStep checkedHero = ag.findHero(ids[i]);
					if(checkedHero == null) {
						++i;
						continue;
					}
					if(checkedHero.getClassName() == itemClass) {
						//show warning
						this.clearParty();      
						DFOverlay.GetInstance().ShowMessage("unique_hero_insert",new string[] { checkedHero.getNickname() },null);
						return;
					}

					++i;
				}
								
				// Replaces the id when the slot index exists, otherwise appends. With two members
				// and selectedFigure 4, the hero lands at index 2 and is drawn in slot 2.
				if(ids.Count > selectedFigure) ids[selectedFigure] = itemJson.getId();
			    else ids.Add(itemJson.getId());
								
				this.handleShuffleClick();
				RefreshPortraits();
				swaped = false;
			} 
			
			// Runs after both an insertion and a no-op, so the selection always ends up cleared.
			this.clearParty();
			if(isShop) UpdatePartySelectionPanel();
			
			return;
		}
		
		// Slot -1 means only a list hero was picked, so the list rebuild draws its frame.
		// Otherwise only the clicked slot gets a frame.
		if(slot == -1) {
				this.handleShuffleClick();
						
		} else {
			for(int i = 0; i < Core.GameConfig.PartySize; i++) party[i].SetFrameEnabled(false); //deselect everyone
			party[slot].SetFrameEnabled(true);
						
		}
	}

	/// <summary>
	/// Removes the member at selectedFigure, and later members shift down one slot. Slot 0 can
	/// never be removed, and nothing happens while a list hero is chosen.
	/// </summary>
	private void clearPartyButton(){
		if(selectedFigure < 1) return;
		if(chosenHero >= 0) return;

		System.Collections.Generic.List<int> ids = this.getPartyMembers();
		if(ids == null) return;
		if(selectedFigure >= ids.Count) return;

		ids.RemoveAt(selectedFigure);
		selectedFigure = -1;
		for(int i = 0; i < Core.GameConfig.PartySize; ++i) party[i].SetFrameEnabled(false);
		clear.SetEnabled(false);
		RefreshPortraits();
		this.handleShuffleClick();
		if(isShop) UpdatePartySelectionPanel();
	}
	
	/// <summary>
	/// Rebuilds availableIds from myHeroes, resets the selection, labels and slots, refills the
	/// list and plays the entry shake.
	/// </summary>
	public virtual void SetPartyData ( System.Collections.Generic.List<int> myHeroes ,  System.Collections.Generic.Dictionary<int,object> stats , int maxHeroes ){ 
		if(myHeroes == null) availableIds = new System.Collections.Generic.List<int>(); 
		else { 		
			availableIds = new System.Collections.Generic.List<int>();
			Core.TutorialTrack ag = this.DataSource;
			
			for(int i = 0; i < myHeroes.Count; ++i)
				if(ag.findHero(myHeroes[i]) != null) {
					if(stats != null && stats.ContainsKey(myHeroes[i])) {
						object item = stats[myHeroes[i]];
						// Entries that are not already dictionaries go through the Boo runtime
						// coercion before the cast below.
						if(!(item is System.Collections.Generic.Dictionary<string,object>))item = Boo.Lang.Runtime.RuntimeServices.Coerce(item,typeof(System.Collections.Generic.Dictionary<string,object>));
						System.Collections.Generic.Dictionary<string,object> data;
						data = (System.Collections.Generic.Dictionary<string,object>)item;
						// A hero whose stats show health 0 is dropped, so stats {5: {health: 0}}
						// remove hero 5. A hero with no stats entry is kept.
						if(data.ContainsKey("health") && Core.DefaultOptions.toFloat(data["health"]) == 0) continue;
					} 
					availableIds.Add(myHeroes[i]);
				}
			
			
		}
		
		chosenHero = selectedFigure = -1;
		clear.SetEnabled(false);
		
		isShop = false;
		this.maxHeroes = maxHeroes;
		heroStats = stats;
		shopBox.SetVisible(false);
		// Each call adds another ShowInfo callback to pawn.
		pawn.AddCallback(new CompilerGenerated.VoidCallback(this.ShowInfo));

		
		UpdatePartySelectionPanel();
		
		portraits.SetOffset(new UnityEngine.Vector2(100,85)); 
		portraits.SetSize(new UnityEngine.Vector4(100, 5, 960, 380));

		title.SetStringCode("select_party");
		RefreshPortraits();
		SetVisible(false);
		
		string gamename = Core.PlayerProgress.instance().getCurrentSaveGame();
		// Recovers portraitSelector from the saved game name. A name that is not in
		// Core.StringTable.Names gives -1, which is clamped to 0.
		portraitSelector = System.Array.IndexOf(Core.StringTable.Names,gamename);
		if(portraitSelector < 0) portraitSelector = 0;
		playerName.SetStringCode(("player_name")+gamename);
		
		foreach(DFHeroPortrait hero in party) hero.Reset();
		// Slot and list portraits are reset before handleShuffleClick refills them.
		portraits.LoadListData(new CompilerGenerated.PoolFillCallback(this.ResetPortrait));
		handleShuffleClick();

		ClearEffects();
		// Effects are cleared first, so the new ShakeTween is the only effect running after the
		// panel is repositioned.
		SetPosition(new UnityEngine.Vector4(0,-470,960,470));
		AddEffect(new Core.ShakeTween(new UnityEngine.Vector4(-4,0,960,470),(0.55f)));
		SetVisible(true);
	}
	
	/// <summary>
	/// Clears effects, commits ticks and disposes the tree first. Then "shop" starts a repeating
	/// shake, null shows the panel and any other value hides it.
	/// </summary>
	public virtual void OnPanelCommand ( string panelState ){ 
		ClearEffectsTree();
		CommitTicksRecursive();
		DisposeTree();
		if(panelState == ("shop"))  AddEffectWithRepeat(new Core.ShakeTween(new UnityEngine.Vector4(-4,0,960,470),(0.55f)), 0, true);
		else this.SetVisible(panelState == null);
	}

	public virtual void SetLobby(DFLobbyMaster dFLobbyMaster)
	{
		m_Lobby = dFLobbyMaster;
	}

	/// <summary>
	/// Redraws the five slots from the party list. Slot n shows ids[n] or an empty frame, with
	/// health bars in shop mode.
	/// </summary>
	public virtual void RefreshPortraits(){ 
		Core.TutorialTrack ag = this.DataSource;
		System.Collections.Generic.List<int> ids = this.getPartyMembers();
		
		int unique = 0;

		// Unlock flags are read once per refresh: k for mage, l for rogue and m for warrior,
		// matching slots 2, 3 and 4.
		bool k = Core.PlayerProgress.instance().hasHP("mage");
		bool l =  Core.PlayerProgress.instance().hasHP("rogue");
		bool m = Core.PlayerProgress.instance().hasHP("warrior");

		
		while(unique < party.Length) { //removing hero, add next portrait if available
	
			DFHeroPortrait hp = party[unique];
			if(isShop) hp.SetOffset(new UnityEngine.Vector2(100,75));
			else hp.SetOffset(new UnityEngine.Vector2(100,100));
			
			if(ids == null) /*clear*/ {
				hp.RefreshVisuals();
				if(isShop) hp.setHeroHealthData(0,0);
			} else {
			    if(ids.Count > unique) { //We've got a hero
			        Core.TutorialStep item = ag.findHero(ids[unique]);
					hp.SetPortrait(item); //We've got a hero

					if(isShop) {
						float health = (1f);
						System.Collections.Generic.Dictionary<string, object> data = Core.DataManager.instance().getSection();
						if(data.ContainsKey("defaultHealthCap")) health = Core.DefaultOptions.toFloat(data["defaultHealthCap"]);

						float healthPercent = 1;
						float capHealth = health;
						if(heroStats != null && heroStats.ContainsKey(item.getId())){
								System.Collections.Generic.Dictionary<string, object> stats = heroStats[item.getId()] as System.Collections.Generic.Dictionary<string, object>;
								if(stats.ContainsKey("health")) healthPercent = Core.DefaultOptions.toFloat(stats["health"]);
								if(stats.ContainsKey("healthCap")) capHealth = Core.DefaultOptions.toFloat(stats["healthCap"])/item.maxHealth();
						}


						hp.setHeroHealthData(healthPercent,capHealth);
					}
				} else { //Empty spot
					hp.RefreshVisuals();
				}
			
				
				// Only empty slots get the unlock highlight; slots 0 and 1 are never highlighted
				// here.
				if(ids.Count <= unique) { //locking pre-selected hero
					if(unique == 2) hp.SetHighlighted((k ? 1 : 0)==1);
					else if(unique == 3) hp.SetHighlighted((l?1 : 0)==1);
					else if(unique==4) hp.SetHighlighted((m?1:0)==1);
					if(isShop) hp.setHeroHealthData(0,0);
				}
			}

			++unique;
		}	
	}

	/// <summary>
	/// Wraps around, so with three names index 2 advances to 0.
	/// </summary>
	void ChangeHero(){ 
		
		portraitSelector = (portraitSelector+1)%(Core.StringTable.Names.Length);
		string heroClass = Core.StringTable.Names[portraitSelector % (Core.StringTable.Names.Length)];
		
		
		playerName.SetStringCode(("player_name")+heroClass);
		handleShuffleClick();
	}
		
	private Core.TutorialTrack DataSource {
		get { return Core.PlayerProgress.instance().getDataSource(); }
	}

	/// <summary>
	/// Counts heroes that have stats plus party members that have none. Four stats entries and
	/// party [1, 7], where only 1 has stats, give 5. A count above maxHeroes selects the
	/// hero_amount_over text.
	/// </summary>
	private void UpdatePartySelectionPanel(){
		int heroCount = 0;
		if(heroStats != null) heroCount = heroStats.Count;
		var teamIds = getPartyMembers();
		if(teamIds != null)
			for(int i = 0 ; i < teamIds.Count ; ++i){
				if(heroStats != null && heroStats.ContainsKey(teamIds[i])) continue;
				++heroCount;
			}


		gold.SetStringCode("hero_amount" + (heroCount <= maxHeroes ? string.Empty : "_over"),new string[]{heroCount.ToString(), maxHeroes.ToString()});
	}

	/// <summary>
	/// Slots 4, 3 and 2 show a locked message until warrior, rogue or mage is unlocked. Otherwise a
	/// click deselects, swaps or selects.
	/// </summary>
	internal Boo.Lang.ICallable CreateSlotClickHandler(int slot){
		return new CompilerGenerated.VoidCallback(() => {
			if(!Core.PlayerProgress.instance().hasHP("warrior") && slot == 4) {
				DFOverlay.GetInstance().ShowLockedMessage("warrior");
				return;
			}
			if(!Core.PlayerProgress.instance().hasHP("rogue") && slot == 3) DFOverlay.GetInstance().ShowLockedMessage("rogue");
			else if(!Core.PlayerProgress.instance().hasHP("mage") && slot == 2) DFOverlay.GetInstance().ShowLockedMessage("mage");
			else {
				if(selectedFigure == slot) clearParty();
				else if(selectedFigure != -1 && selectedFigure != slot) {
					System.Collections.Generic.List<int> ids = getPartyMembers();
					// A swap needs both slots to hold members; otherwise the click is ignored and
					// the selection stays.
					if(slot >= ids.Count || selectedFigure >= ids.Count) return;
					int temp = ids[selectedFigure];
					ids[selectedFigure] = ids[slot];
					ids[slot] = temp;
					RefreshPortraits();
					clearParty();
					swaped = true;
				} else {
					// The first click selects the slot. Clear is enabled only under the same
					// conditions that clearPartyButton checks.
					selectedFigure = slot;
					SelectHero(selectedFigure, chosenHero);
					if(selectedFigure >= 1 && chosenHero < 0) clear.SetEnabled(true);
					else clear.SetEnabled(false);
				}
			}
		});
	}

	internal void ShowInfo(){
		DFOverlay.GetInstance().ShowInfoMessage("pawn_info", new string[0], null);
	}

	internal void ResetPortrait(DFHeroPortrait portrait){
		portrait.Reset();
	}
}
