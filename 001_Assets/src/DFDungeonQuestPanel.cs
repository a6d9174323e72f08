/*
 * Builds and shows a chapter results panel: one pane per found item, party member and enemy that
 * has a reward, each with an HP gauge that animates up from zero, plus a boss gauge, a level item
 * and three stars. OnInitialize must run first, since it caches the twelve panes, their
 * description texts, gauges and reward slots by child name. Show and ShowQuestComplete call
 * PrepareGauges to fill the shared hps map from the chapter data. RefreshPartyStats then lays the
 * panes out top to bottom and hides the unused ones. HandleAction closes the panel, either at once
 * or after a timed effect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Core;

[Serializable]
public class DFDungeonQuestPanel : JObject
{
  DFGame game;
  JObject resultsContainer;
  DFButton2 close;
  JObject paneContainer;
  JUIScrollableArea scroller;

  /// <summary>
  /// Each of these arrays has twelve entries, filled in OnInitialize; index i of panes,
  /// descriptions, itemRewards and partyHPMeters all belong to the child named Pane plus i.
  /// </summary>
  JObject[] panes;
  JDynamicText[] descriptions;
  List<DFRewardItem>[] itemRewards;
  DFPartyHPMeter[] partyHPMeters;
  DFPartyHPMeter bossHPMeter;
  DFRewardItem levelItem;
  JSprite[] stars;

  /// <summary>
  /// HP values keyed by the fixed labels written in GetPartyHPMeters; RefreshPartyStats reads these
  /// keys with the indexer, so a missing key would throw KeyNotFoundException.
  /// </summary>
  Dictionary<string, float> hps;

  List<string> partyNames;
  /// <summary>
  /// Maps Character1 to Character4, or Enemy_ plus type plus _HP, to the pane index each entry was
  /// laid out in; it is rebuilt on every RefreshPartyStats.
  /// </summary>
  Dictionary<string, int> paneIndices;

  public override void OnInitialize()
  {
    resultsContainer = FindChild("ResultsBackground");
    close = (DFButton2)resultsContainer.FindChild("CloseButton");
	paneContainer = resultsContainer.FindChild("PaneContainer");
	// Twelve slots cover the worst case: one item pane, four party panes and three enemy panes use
	// at most eight.
	panes = new JObject[12];
    descriptions = new JDynamicText[12];
	itemRewards = new List<DFRewardItem>[12];
	partyHPMeters = new DFPartyHPMeter[12];
	for (int i = 0; i < partyHPMeters.Length; i++)
	{
      panes[i] = paneContainer.FindByPath("Pane" + i);
      descriptions[i] = (JDynamicText)panes[i].FindChild("Description");
	  partyHPMeters[i] = (DFPartyHPMeter)panes[i].FindChild("HPMeter");
	  List<DFRewardItem> rewards = new List<DFRewardItem>();
	  // When FindChild yields an Item0 child, the pane gets four reward slots, Item0 to Item3;
	  // otherwise it gets only the single Item slot, so itemRewards[i] holds either four entries
	  // or one.
	  if (panes[i].FindChild("Item0"))
	  {
		rewards.Add((DFRewardItem)panes[i].FindChild("Item0"));
		rewards.Add((DFRewardItem)panes[i].FindChild("Item1"));
		rewards.Add((DFRewardItem)panes[i].FindChild("Item2"));
		rewards.Add((DFRewardItem)panes[i].FindChild("Item3"));
	  }
	  else
        rewards.Add((DFRewardItem)panes[i].FindChild("Item"));
      itemRewards[i] = rewards;
	}
    // The boss meter, level item and stars are looked up on the pane container itself, not inside
    // a pane.
    bossHPMeter = (DFPartyHPMeter)paneContainer.FindChild("HPMeter");
	levelItem = (DFRewardItem)paneContainer.FindChild("LevelItem");      
    
    stars = new JSprite[3];
	for (int i = 0; i < stars.Length; i++)
       stars[i] = (JSprite)paneContainer.FindChild("Star" + i);
	scroller = (JUIScrollableArea)FindByPath("Scroller");
  }

  public virtual void SetGame(DFGame g)
  {
     game = g;
  }

  
  public virtual void Show(ChapterData l, string closeMode)
  {
	// Passes -1 as partyHPBottom, which becomes the vertical offset applied by the overload below.
	Show (l, closeMode, -1);
  }

  public virtual void Show(ChapterData l, string closeMode, float partyHPBottom)
  {
    DFDungeonQuestPanel self = this;
    
    // Gauges must be prepared first: RefreshPartyStats only recomputes hps when it is null, so
    // without this step a map from an earlier chapter would be reused.
    PrepareGauges(l);
    self.RefreshPartyStats(l);

    // Only QUEST_OVER adds the QuestComplete effect; any other mode just clears effects and passes
    // (1, 1, 1, 0) to SetPosition.
    if (closeMode == "QUEST_OVER")
	{
      resultsContainer.ClearEffects();
      resultsContainer.SetPosition(ColorPalette.DefaultTint);
      resultsContainer.AddEffect(new ColorPalette("QuestComplete"));
	  SetVisible(1 == 1);
    }
    else 
	{
      resultsContainer.ClearEffects();
      resultsContainer.SetPosition(new Vector4(1, 1, 1, 0));
    }
    resultsContainer.SetOffset(new Vector2(0, partyHPBottom));
    SetVisible(1 == 1);
  }
  
  /// <summary>
  /// Runs the same steps as Show with QUEST_OVER, without checking a close mode.
  /// </summary>
  public virtual void ShowQuestComplete(ChapterData l, float partyHPBottom)
  {
	DFDungeonQuestPanel self = this;
    
    PrepareGauges(l);
    self.RefreshPartyStats(l);
   
    resultsContainer.ClearEffects();
    resultsContainer.SetPosition(ColorPalette.DefaultTint);
    resultsContainer.AddEffect(new ColorPalette("QuestComplete"));
    SetVisible(1 == 1);
    resultsContainer.SetOffset(new Vector2(0, partyHPBottom));
    SetVisible(1 == 1);
  }

  public virtual void PrepareGauges(ChapterData l)
  {
    DFDungeonQuestPanel self = this;
    // Passing false fills the map with real end-of-battle values; true would store 0 for every
    // key.
    hps = self.GetPartyHPMeters(l, (1 == 0));
  }

  // Private method.
  Dictionary<string, float> GetPartyHPMeters(ChapterData l, bool _zeros)
  {
    Dictionary<string, float> meters = new Dictionary<string, float>();
    
    float meterValue;
    
    // We always do the first four bars.
    if (!_zeros)
       meterValue = l.hp_after_combat_for_first();
    else
       meterValue = 0.0f;
    
    meters["Character1"] = meterValue;

    if (!_zeros)
       meterValue = l.hp_after_combat_for_second();
    else
       meterValue = 0.0f;
    
    meters["Character2"] = meterValue;
    
    if (!_zeros)
       meterValue = l.hp_after_combat_for_third();
    else
       meterValue = 0.0f;
    
    meters["Character3"] = meterValue;

    
    if(!_zeros)
        meterValue = l.hp_after_combat_for_fourth();
    else
		meterValue = 0.0f;
    
    meters["Character4"] = meterValue;
    
    if(!_zeros)
        meterValue = l.enemy_party_hp_at_conclusion_of_battle("camouflage_scarecrow");
    else
        meterValue = 0.0f;
    meters["Camouflage Scarecrow"] = meterValue;

    if(!_zeros)
        meterValue = l.enemy_party_hp_at_conclusion_of_battle("dancing_axe");
    else
		meterValue = 0.0f;
    meters["Dancing Axe"] = meterValue;
    
    if(!_zeros)
        meterValue = l.enemy_party_hp_at_conclusion_of_battle("renford's_burglar");
    else
	    meterValue = 0.0f;
    meters["Renford's Burglar"] = meterValue;
    
    if(!_zeros)
        meterValue = l.boss_hp_after_combat();
    else
	    meterValue = 0.0f;
    meters["Boss"] = meterValue;

    return meters;
  }

  public virtual void SetPartyNames(List<string> passed_party_names)
  {
     this.partyNames = passed_party_names;
  }

  // Private method.
  void RefreshPartyStats(ChapterData l)
  {
    DFDungeonQuestPanel self = this;
    
	// y is the vertical position of the next visible pane and drops by step each time one is
	// shown: 85, then 0, -85, -170 and so on.
	int y = 85;
    int step = 85;
    int descriptionIndex = 0;
    paneIndices = new Dictionary<string, int>();
    
    if (hps == null)
       hps = self.GetPartyHPMeters(l, (1 == 0));
    
    // Pane 0 lists found items and always claims index 0, so party panes start at index 1 even
    // when it is hidden.
    if (l.item_type_per_battle() != null)
    {
      int[] itemTypes = l.item_type_per_battle();

      // Shows as many item types as there are slots; for example, three types with four slots fill
      // Item0 to Item2, and the next loop hides Item3.
      for (int i = 0; i < Mathf.Min(itemTypes.Length, itemRewards[0].Count); i++)
      {
        itemRewards[0][i].SetVisible(1 == 1);
        itemRewards[0][i].setEntryStandalone(new Dictionary<string, object>{{"type",itemTypes[i]}});
      }
      
      for (int i = itemTypes.Length; i < itemRewards[0].Count; i++)
        itemRewards[0][i].SetVisible(1 == 0);
      
      panes[0].SetVisible(1 == 1);
      panes[0].SetPosition(new Vector4(20, 252, 320, y));
      descriptions[0].SetStringCode("_ITEM_FOUND_");
      
      descriptionIndex += 1;
      y -= step;
    }

    else
    {
     panes[0].SetVisible(1 == 0);
     descriptionIndex += 1;
    }


    // Each party block fills the next free pane, starts its gauge at 0, animates it to that
    // member's HP over one second, then records the pane in paneIndices.
    if (l.reward_for_first() != null)
    {
      panes[descriptionIndex].SetVisible(1 == 1);
      panes[descriptionIndex].SetPosition(new Vector4(20, 252, 320, y));

      partyHPMeters[descriptionIndex].percent(0.0f);
      partyHPMeters[descriptionIndex].AnimateTo(hps["Character1"], 1.0f);
      
      itemRewards[descriptionIndex][0].setEntryStandalone(l.reward_for_first());
      descriptions[descriptionIndex].SetStringCode("_PARTY_MEMBER_1_");
      
      paneIndices["Character1"] = descriptionIndex;
      descriptionIndex += 1;
      y -= step;
    }

    if (l.reward_for_second() != null)
    {
      panes[descriptionIndex].SetVisible(1 == 1);
      panes[descriptionIndex].SetPosition(new Vector4(20, 252, 320, y));

      partyHPMeters[descriptionIndex].percent(0.0f);
      partyHPMeters[descriptionIndex].AnimateTo(hps["Character2"], 1.0f);
      
      itemRewards[descriptionIndex][0].setEntryStandalone(l.reward_for_second());
      descriptions[descriptionIndex].SetStringCode("_PARTY_MEMBER_2_");

      paneIndices["Character2"] = descriptionIndex;
      descriptionIndex += 1;
      y -= step;
    }

    if (l.reward_for_third() != null)
    {
      panes[descriptionIndex].SetVisible(1 == 1);
      panes[descriptionIndex].SetPosition(new Vector4(20, 252, 320, y));
      
      partyHPMeters[descriptionIndex].percent(0.0f);
      partyHPMeters[descriptionIndex].AnimateTo(hps["Character3"], 1.0f);
      
      itemRewards[descriptionIndex][0].setEntryStandalone(l.reward_for_third());
      descriptions[descriptionIndex].SetStringCode("_PARTY_MEMBER_3_");

      paneIndices["Character3"] = descriptionIndex;
      descriptionIndex += 1;
      y -= step;
    }

    LevelConfig level;
    if (l.reward_for_fourth() != null)
    {
      panes[descriptionIndex].SetVisible(1 == 1);
      panes[descriptionIndex].SetPosition(new Vector4(20, 252, 320, y));

      partyHPMeters[descriptionIndex].percent(0.0f);
      partyHPMeters[descriptionIndex].AnimateTo(hps["Character4"], 1.0f);
      
      itemRewards[descriptionIndex][0].setEntryStandalone(l.reward_for_fourth());
      // The fourth member's description uses the translated level name and the floor number
      // instead of a party member string code.
      level = DataManager.GetInstance().GetLevel(l.level_id_for_fourth());
      descriptions[descriptionIndex].SetStringCode("_REWARD_LEVEL_FORMAT_", new string[] { LocaleSettings.GetInstance().Translate(level.GetNameKey()), l.floor_number().ToString() });

      paneIndices["Character4"] = descriptionIndex;
      descriptionIndex += 1;
      y -= step;
    }

    string[] enemyTypes = new string[] { "camouflage_scarecrow", "dancing_axe", "renford's_burglar" };
    string[] enemyHPKeys = new string[] { "Camouflage Scarecrow", "Dancing Axe", "Renford's Burglar" };
    // The two arrays are parallel: enemyTypes[i] is the id passed to the chapter and
    // enemyHPKeys[i] is the matching hps key.
    for (int i = 0; i < enemyTypes.Length; i++)
    {
      if (l.enemy_reward(enemyTypes[i]) != null)
      {
        panes[descriptionIndex].SetVisible(1 == 1);
        panes[descriptionIndex].SetPosition(new Vector4(20, 252, 320, y));

        partyHPMeters[descriptionIndex].percent(0.0f);
        partyHPMeters[descriptionIndex].AnimateTo(hps[enemyHPKeys[i]], 1.0f);

        itemRewards[descriptionIndex][0].setEntryStandalone(l.enemy_reward(enemyTypes[i]));
        level = DataManager.GetInstance().GetLevel(l.enemy_level_id());
        string title = LocaleSettings.GetInstance().Translate("_ENEMY_" + enemyTypes[i]) + " " + LocaleSettings.GetInstance().Translate(level.GetNameKey());
        descriptions[descriptionIndex].SetStringCode("_REWARD_LEVEL_FORMAT_", new string[] { title, l.floor_number().ToString() });

        paneIndices["Enemy_" + enemyTypes[i] + "_HP"] = descriptionIndex;
        descriptionIndex += 1;
        y -= step;
      }
    }
    
    // The boss has no pane; only the shared level item and boss meter are set, and they keep their
    // previous values when there is no boss reward.
    if (l.boss_reward() != null)
    {
      levelItem.setEntryStandalone(l.boss_reward());
      bossHPMeter.percent(0.0f);
      bossHPMeter.AnimateTo(hps["Boss"], 1.0f);
    }
    
    // Hides every pane after the last one used, so panes left over from an earlier call do not
    // stay visible.
    for (int i = descriptionIndex; i < panes.Length; i++)
       panes[i].SetVisible(1 == 0);
    
    // Star i is gold when party member i+1 ended with HP of at least 50, otherwise grey; for
    // example, Character2 at 49.9 gives a grey second star.
    for (int i = 0; i < 3; i++)
    {
      if (i == 0 && hps["Character1"] >= 50)
        stars[i].SetSprite5("DRPG_star_UI");
      else if (i == 1 && hps["Character2"] >= 50)
        stars[i].SetSprite5("DRPG_star_UI");
      else if (i == 2 && hps["Character3"] >= 50)
        stars[i].SetSprite5("DRPG_star_UI");
      else
        stars[i].SetSprite5("DRPG_star_grey_UI");
    }
    
    // The scroller is told only after all panes are placed, so it can re-measure the final
    // content.
    scroller.OnLayoutChanged();
  }

  public virtual void HandleAction(string option)
  {
    // Effects are cleared first so the open effect does not stack on one that is still running.
    resultsContainer.ClearEffects();
    // SHOW_CHANGELOG plays the OpenQuest effect for 3 seconds with HideDialog as its callback; any
    // other option hides the panel at once.
    if (option == "SHOW_CHANGELOG")
      resultsContainer.AddEffectWithDurationAndCallback(new ColorPalette("OpenQuest"), 3.0f, (1 == 1), new CompilerGenerated.VoidCallback(HideDialog));
    else
      SetVisible(1 == 0);
  }
  
  private void HideDialog()
  {
    SetVisible(1 == 0);
  }
}
