/*
 * Fills and animates a result panel. ApplyResult reads a step record's value dictionary into
 * summary texts, packs rewards into a fixed row of reward items, lays out the party characters
 * with gain and level texts, and works out which of the continue, retry, next and quit buttons to
 * show. ShowFinalResult fills the same widgets from a final summary dictionary and a tier table
 * instead. OnInitialize must run before either, because every method uses the child widgets it
 * looks up. RunCoroutine, RevealPendingRewards and ApplyButtonStates read the reward and button
 * state that ApplyResult leaves in fields, so calling them before ApplyResult sees only the
 * constructor defaults and null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core;
using UnityEngine;

[Serializable]
public partial class DFDungeonResultPanel : JObject
{
    private DFDungeonMaster dungeonMaster;
    private JDynamicText titleText;
    private JObject experienceGroup;
    private JObject scoreGroup;
    private JObject extraGroup;
    private JObject timeGroup;
    private JObject levelGroup;
    private JObject bonusGroup;
    private JDynamicText experienceText;
    private JDynamicText scoreText;
    private JDynamicText extraText;
    private JDynamicText timeText;
    private JDynamicText levelText;
    private JDynamicText bonusText;
    /// <summary>
    /// Parallel arrays indexed by party position: entry i of each text array belongs to
    /// characters[i], and every loop below walks them with one shared index.
    /// </summary>
    private DFBoardCharacter[] characters;
    private JDynamicText[] characterExperienceTexts;
    private JDynamicText[] characterLevelTexts;
    private JDynamicText rewardHeaderText;
    /// <summary>
    /// The fixed row of reward slots that ApplyResult and ShowFinalResult fill, hide and position;
    /// its length sets how many rewards can appear and the horizontal spacing.
    /// </summary>
    private DFRewardItem[] rewardItems;
    private DFButton2 nextButton;
    private DFButton2 retryButton;
    private DFButton2 quitButton;
    private DFButton2 continueButton;
    /// <summary>
    /// Button choices saved by ApplyResult so ApplyButtonStates can apply them later, when
    /// ApplyResult had to hide the buttons while pending rewards were shown.
    /// </summary>
    private bool showRetry;
    private bool showNext;
    private bool showQuit;
    /// <summary>
    /// Index of the first shown reward slot after ApplyResult; the opening coroutine animates slots
    /// from here to the end.
    /// </summary>
    private int firstVisibleReward;
    /// <summary>
    /// First slot index that holds a pending placeholder; pending placeholders are taken to be the
    /// last pendingRewards.Length slots.
    /// </summary>
    private int pendingRewardStart;
    /// <summary>
    /// Ids shown as placeholders by ApplyResult and later revealed by RevealPendingRewards; null
    /// when nothing is pending, which also lets the coroutine apply the buttons itself.
    /// </summary>
    private int[] pendingRewards;

    public DFDungeonResultPanel()
    {
        // Both indices start at loaded defaults, so RevealPendingRewards and the coroutine have
        // values even before ApplyResult runs.
        firstVisibleReward = EmbeddedResourceLoader.bxn(71078);
        pendingRewardStart = EmbeddedResourceLoader.bxn(71082);
    }

    public override void OnInitialize()
    {
        // Every widget is found by name under a content child, so a renamed child in the layout
        // makes FindChild return nothing and the cast or a later call fails.
        JObject content = FindChild(SecondaryResourceLoader.bxs(109677));
        JObject rewardArea = content.FindChild(SecondaryResourceLoader.bxs(113159));
        JObject characterArea = content.FindChild(SecondaryResourceLoader.bxs(113178));
        titleText = (JDynamicText)FindChild(SecondaryResourceLoader.bxs(2077)).FindChild(SecondaryResourceLoader.bxs(9791));
        // Reward slots are looked up as a name prefix plus the slot index, so the layout needs one
        // child for each index from the loop start up to the array length.
        rewardItems = new DFRewardItem[EmbeddedResourceLoader.bxn(69974)];
        int index = EmbeddedResourceLoader.bxn(69978);
        for (; index < rewardItems.Length; index += EmbeddedResourceLoader.bxn(69982))
            rewardItems[index] = (DFRewardItem)rewardArea.FindChild(SecondaryResourceLoader.bxs(9237) + index);
        rewardHeaderText = (JDynamicText)rewardArea.FindChild(SecondaryResourceLoader.bxs(1927));
        experienceGroup = content.FindChild(SecondaryResourceLoader.bxs(101950));
        scoreGroup = content.FindChild(SecondaryResourceLoader.bxs(9248));
        timeGroup = content.FindChild(SecondaryResourceLoader.bxs(99716));
        extraGroup = content.FindChild(SecondaryResourceLoader.bxs(113191));
        levelGroup = content.FindChild(SecondaryResourceLoader.bxs(113208));
        bonusGroup = content.FindChild(SecondaryResourceLoader.bxs(97543));
        experienceText = (JDynamicText)experienceGroup.FindChild(SecondaryResourceLoader.bxs(113221));
        scoreText = (JDynamicText)scoreGroup.FindChild(SecondaryResourceLoader.bxs(113238));
        timeText = (JDynamicText)timeGroup.FindChild(SecondaryResourceLoader.bxs(113257));
        extraText = (JDynamicText)extraGroup.FindChild(SecondaryResourceLoader.bxs(113274));
        levelText = (JDynamicText)levelGroup.FindChild(SecondaryResourceLoader.bxs(113301));
        bonusText = (JDynamicText)bonusGroup.FindChild(SecondaryResourceLoader.bxs(113324));
        continueButton = (DFButton2)content.FindChild(SecondaryResourceLoader.bxs(113343));
        retryButton = (DFButton2)content.FindChild(SecondaryResourceLoader.bxs(113362));
        quitButton = (DFButton2)content.FindChild(SecondaryResourceLoader.bxs(113393));
        nextButton = (DFButton2)content.FindChild(SecondaryResourceLoader.bxs(113424));
        // The three character arrays are sized from separate loaded counts but filled in one loop
        // over characters.Length, so both text arrays must be at least as long as characters.
        characters = new DFBoardCharacter[EmbeddedResourceLoader.bxn(69986)];
        characterExperienceTexts = new JDynamicText[EmbeddedResourceLoader.bxn(69990)];
        characterLevelTexts = new JDynamicText[EmbeddedResourceLoader.bxn(69994)];
        index = EmbeddedResourceLoader.bxn(69998);
        for (; index < characters.Length; index += EmbeddedResourceLoader.bxn(70002))
        {
            characters[index] = (DFBoardCharacter)characterArea.FindChild(SecondaryResourceLoader.bxs(3186) + index);
            // The character gain texts reuse the same name string as the experience group, with
            // the index appended to tell them apart.
            characterExperienceTexts[index] = (JDynamicText)characterArea.FindChild(SecondaryResourceLoader.bxs(101950) + index);
            characterLevelTexts[index] = (JDynamicText)characterArea.FindChild(SecondaryResourceLoader.bxs(2143) + index);
        }
        // Switches on forced updates for the panel using a loaded flag.
        SetForcedUpdate(EmbeddedResourceLoader.bxn(70006) != 0);
    }

    public virtual void SetDungeonMaster(DFDungeonMaster master)
    {
        dungeonMaster = master;
    }

    /// <summary>
    /// Resets the panel, then fills it from record: summary texts, reward slots, party rows and
    /// buttons. Returns the ids the caller still has to handle, null when none, and leaves the
    /// reward and button state in fields for the coroutine and RevealPendingRewards.
    /// </summary>
    public virtual int[] ApplyResult(StepRecord record)
    {
        int experience = default(int), slot = default(int);
        List<int> pending = default(List<int>);
        // Group visibility, header and title are reset on every call, so a panel reused after
        // ShowFinalResult gets its ApplyResult layout back.
        experienceGroup.SetVisible(EmbeddedResourceLoader.bxn(70010) != 0);
        scoreGroup.SetVisible(EmbeddedResourceLoader.bxn(70014) != 0);
        timeGroup.SetVisible(EmbeddedResourceLoader.bxn(70018) != 0);
        extraGroup.SetVisible(EmbeddedResourceLoader.bxn(70022) != 0);
        levelGroup.SetVisible(EmbeddedResourceLoader.bxn(70026) != 0);
        bonusGroup.SetVisible(EmbeddedResourceLoader.bxn(70030) != 0);
        rewardHeaderText.SetStringCode(SecondaryResourceLoader.bxs(113451));
        rewardHeaderText.SetBaseColor(new Color(EmbeddedResourceLoader.ste(70034), EmbeddedResourceLoader.ste(70038), EmbeddedResourceLoader.ste(70042)));
        titleText.SetStringCode(SecondaryResourceLoader.bxs(113486));
        titleText.SetBaseColor(new Color(EmbeddedResourceLoader.bxn(70046), EmbeddedResourceLoader.bxn(70050), EmbeddedResourceLoader.bxn(70054)));
        int index = EmbeddedResourceLoader.bxn(70058);
        // Every slot is hidden, stripped of effects and moved back to a base offset first, so
        // nothing from an earlier result stays visible or keeps animating.
        for (; index < rewardItems.Length; index += EmbeddedResourceLoader.bxn(70074))
        {
            rewardItems[index].SetVisible(EmbeddedResourceLoader.bxn(70062) != 0);
            rewardItems[index].ClearEffects();
            rewardItems[index].SetOffset(new Vector2(EmbeddedResourceLoader.bxn(70066), EmbeddedResourceLoader.bxn(70070)));
        }
        // hasLoot starts from a loaded value and is set again when a key with the first prefix is
        // placed; it decides both whether items go to the pending list and whether this method
        // returns null.
        bool hasLoot = EmbeddedResourceLoader.bxn(70078) != 0;
        if (record != null)
        {
            // All result values come from this one dictionary; each summary number falls back to a
            // loaded default when its key is absent.
            Dictionary<string, object> values = record.__n7c755af07bf07d49e6e2361b();
            experience = EmbeddedResourceLoader.bxn(70082);
            if (values.ContainsKey(SecondaryResourceLoader.bxs(101950)))
                experience = DefaultOptions.cle(values[SecondaryResourceLoader.bxs(101950)]);
            int score = EmbeddedResourceLoader.bxn(70086);
            if (values.ContainsKey(SecondaryResourceLoader.bxs(9248)))
                score = DefaultOptions.cle(values[SecondaryResourceLoader.bxs(9248)]);
            int time = EmbeddedResourceLoader.bxn(70090);
            if (values.ContainsKey(SecondaryResourceLoader.bxs(9257)))
                time = DefaultOptions.cle(values[SecondaryResourceLoader.bxs(9257)]);
            // The experience total goes in as a single format argument, while score and time are
            // set as plain text.
            string[] experienceArgs = new string[EmbeddedResourceLoader.bxn(70094)];
            experienceArgs[EmbeddedResourceLoader.bxn(70098)] = experience.ToString();
            experienceText.__nf0d945d170deefb36bf8b325(experienceArgs);
            scoreText.SetText(score.ToString());
            timeText.SetText(time.ToString());
            extraText.SetText(SecondaryResourceLoader.bxs(1526));
            // slot starts near the end of rewardItems and is reduced after each placed reward, so
            // rewards fill from the back toward the front; every placement checks slot against a
            // loaded floor first, and once slot drops below it further rewards are skipped.
            slot = rewardItems.Length - EmbeddedResourceLoader.bxn(70102);
            pending = new List<int>();
            // The reward tied to the DataManager entry takes the first slot when the record flag
            // is set. It is shown only as a placeholder, with its id queued in pending, unless the
            // ObjectUtil check passes.
            if (record.__ne422890f83df8359158dde7b() && slot >= EmbeddedResourceLoader.bxn(70106))
            {
                if (!ObjectUtil.__n68aa2e2ee5dff96e3355e6c7())
                {
                    pending.Add(DataManager.fej().__nab897fbdedfa502b2d839b6a(SecondaryResourceLoader.bxs(11008)).__nffe679bb831c95b67dc17819());
                    rewardItems[slot].ShowPlaceholder();
                }
                else
                    rewardItems[slot].ShowPlayer(DataManager.fej().__nab897fbdedfa502b2d839b6a(SecondaryResourceLoader.bxs(11008)).__nffe679bb831c95b67dc17819());
                slot -= EmbeddedResourceLoader.bxn(70110);
            }
            // The keys are copied into a list and walked once; keys that start with one of two
            // loaded prefixes each take one slot, through SetItem or SetSecondaryItem.
            List<string> keys = new List<string>(values.Keys);
            foreach (string key in keys)
            {
                if (key.Length > EmbeddedResourceLoader.bxn(70114) && key.Substring(EmbeddedResourceLoader.bxn(70118), EmbeddedResourceLoader.bxn(70122)) == SecondaryResourceLoader.bxs(113525))
                {
                    // With no slot left the key is skipped with continue rather than break, so the
                    // rest of the keys are still looked at but can never be placed.
                    if (slot < EmbeddedResourceLoader.bxn(70126))
                        continue;
                    // Placing a first-prefix item sets hasLoot, which turns the later item list
                    // into directly shown ids and makes the method return null.
                    hasLoot = EmbeddedResourceLoader.bxn(70130) != 0;
                    rewardItems[slot].SetItem(key, DefaultOptions.cle(values[key]), EmbeddedResourceLoader.bxn(70134) != 0);
                    slot -= EmbeddedResourceLoader.bxn(70138);
                    continue;
                }
                if (key.Length > EmbeddedResourceLoader.bxn(70142) && key.Substring(EmbeddedResourceLoader.bxn(70146), EmbeddedResourceLoader.bxn(70150)) == SecondaryResourceLoader.bxs(113544))
                {
                    if (slot < EmbeddedResourceLoader.bxn(70154))
                        continue;
                    rewardItems[slot].SetSecondaryItem(key, DefaultOptions.cle(values[key]));
                    slot -= EmbeddedResourceLoader.bxn(70158);
                }
            }
            // Item ids under this key are shown directly, or go to pending as placeholders when
            // the ObjectUtil check fails, no loot was placed and the PlayerProgress flag is not
            // set.
            if (values.ContainsKey(SecondaryResourceLoader.bxs(9266)))
            {
                int[] items = values[SecondaryResourceLoader.bxs(9266)] as int[];
                if (items != null)
                {
                    for (int itemIndex = EmbeddedResourceLoader.bxn(70162); itemIndex < items.Length; itemIndex += EmbeddedResourceLoader.bxn(70174))
                    {
                        if (slot >= EmbeddedResourceLoader.bxn(70166))
                        {
                            if (!ObjectUtil.__n68aa2e2ee5dff96e3355e6c7() && !hasLoot && !PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(SecondaryResourceLoader.bxs(12194)))
                            {
                                pending.Add(items[itemIndex]);
                                rewardItems[slot].ShowPlaceholder();
                            }
                            else
                                rewardItems[slot].ShowPlayer(items[itemIndex]);
                            slot -= EmbeddedResourceLoader.bxn(70170);
                        }
                    }
                }
            }
            // Each id in this array gets its own slot, wrapped in a new one-entry dictionary under
            // the same key holding a one-element array, so SetReward sees the same shape as the
            // source value but for one id.
            if (values.ContainsKey(SecondaryResourceLoader.bxs(94140)))
            {
                int[] ids = values[SecondaryResourceLoader.bxs(94140)] as int[];
                if (ids != null)
                {
                    for (index = EmbeddedResourceLoader.bxn(70178); index < ids.Length; index += EmbeddedResourceLoader.bxn(70198))
                    {
                        if (slot < EmbeddedResourceLoader.bxn(70182))
                            break;
                        Dictionary<string, object> entry = new Dictionary<string, object>();
                        int[] single = new int[EmbeddedResourceLoader.bxn(70186)];
                        single[EmbeddedResourceLoader.bxn(70190)] = ids[index];
                        entry[SecondaryResourceLoader.bxs(94140)] = single;
                        rewardItems[slot].SetReward(entry);
                        slot -= EmbeddedResourceLoader.bxn(70194);
                    }
                }
            }
            // Every other key takes a slot only if it appears in StringTable2.textKeys
            // (Array.IndexOf gives -1 for a missing key); each gets a one-entry dictionary, and
            // the loop stops at the first key that finds no slot.
            foreach (string key in values.Keys)
            {
                if (key != SecondaryResourceLoader.bxs(9266) && key != SecondaryResourceLoader.bxs(94140) && key != SecondaryResourceLoader.bxs(9248) && key != SecondaryResourceLoader.bxs(101950) && key != SecondaryResourceLoader.bxs(9257))
                {
                    if (slot < EmbeddedResourceLoader.bxn(70202))
                        break;
                    if (Array.IndexOf<string>(StringTable2.textKeys, key) < EmbeddedResourceLoader.bxn(70206))
                        continue;
                    Dictionary<string, object> entry = new Dictionary<string, object>();
                    entry[key] = values[key];
                    rewardItems[slot].SetReward(entry);
                    slot -= EmbeddedResourceLoader.bxn(70210);
                }
            }
        }
        // Only slots after slot are laid out, and the offset position - slot counts from the first
        // shown slot, so the shown rewards line up from the left whatever number stayed hidden.
        float spread = EmbeddedResourceLoader.bxn(70214);
        int position = slot + EmbeddedResourceLoader.bxn(70218);
        for (; position < rewardItems.Length; position += EmbeddedResourceLoader.bxn(70254))
            rewardItems[position].SetPosition(new Vector4(EmbeddedResourceLoader.ste(70222) / rewardItems.Length * (position - slot - EmbeddedResourceLoader.bxn(70226) + EmbeddedResourceLoader.ste(70230)), EmbeddedResourceLoader.ste(70234), -spread * EmbeddedResourceLoader.bxn(70238) / rewardItems.Length * (position - slot - EmbeddedResourceLoader.bxn(70242) + EmbeddedResourceLoader.ste(70246)) + spread, EmbeddedResourceLoader.bxn(70250)));
        // Recorded for the opening coroutine, which animates from this slot onward.
        firstVisibleReward = slot + EmbeddedResourceLoader.bxn(70258);
        // Cleared on each call so a null pendingRewards always means nothing is pending for this
        // result.
        pendingRewards = null;
        if (pending.Count > EmbeddedResourceLoader.bxn(70262))
            pendingRewards = pending.ToArray();
        // Pending placeholders are assumed to sit in the last pending.Count slots; for example,
        // with six slots and two pending ids the start is 4, and RevealPendingRewards later fills
        // slots 4 and 5 with pendingRewards[0] and [1].
        pendingRewardStart = rewardItems.Length;
        if (pending.Count > EmbeddedResourceLoader.bxn(70266))
            pendingRewardStart -= pending.Count;
        // Slots after slot are shown and the rest hidden; pending slots also get an OffsetTween
        // that the coroutine leaves alone until they are revealed.
        for (position = EmbeddedResourceLoader.bxn(70270); position < rewardItems.Length; position += EmbeddedResourceLoader.bxn(70282))
        {
            rewardItems[position].ClearEffects();
            rewardItems[position].SetVisible(position > slot);
            if (position >= pendingRewardStart)
                rewardItems[position].AddEffect(new OffsetTween(EmbeddedResourceLoader.bxn(70274), EmbeddedResourceLoader.bxn(70278)));
        }
        // Party members come from PlayerProgress; every character loop below uses members.Length,
        // and the party must not outnumber the characters array.
        TutorialStep[] members = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n3dae53a9e8006ebb10e79532();
        spread = EmbeddedResourceLoader.bxn(70286);
        // slotCount is raised to a loaded minimum when the party is smaller, so spacing is worked
        // out as if at least that many columns exist and a small party does not stretch across the
        // panel.
        int slotCount = members.Length;
        if (slotCount < EmbeddedResourceLoader.bxn(70290))
            slotCount = EmbeddedResourceLoader.bxn(70294);
        for (position = EmbeddedResourceLoader.bxn(70298); position < members.Length; position += EmbeddedResourceLoader.bxn(70418))
        {
            characters[position].LoadCharacterSprite(members[position].__n36a9e7f1c95b82ffb99743e0());
            // A different animation plays when the PlayerProgress check for this position passes
            // and the record value equals a loaded string; a null record always takes the other
            // animation.
            if (PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n02f4d0509942c6181f37f081(position) && record != null && record.__nffe679bb831c95b67dc17819() == SecondaryResourceLoader.bxs(11724))
                characters[position].PlayAnimation(SecondaryResourceLoader.bxs(8573), EmbeddedResourceLoader.bxn(70302) != 0);
            else
                characters[position].PlayAnimation(SecondaryResourceLoader.bxs(4488), EmbeddedResourceLoader.bxn(70306) != 0);
            characters[position].SetVisible(EmbeddedResourceLoader.bxn(70310) != 0);
            characters[position].SetHeightOffset(EmbeddedResourceLoader.bxn(70314));
            characters[position].SetScale(EmbeddedResourceLoader.bxn(70318));
            // left grows and right shrinks with position over slotCount, giving each member its
            // own column; the sprite, gain text and level text share that column and differ only
            // in their vertical values.
            float left = (position + EmbeddedResourceLoader.ste(70322)) * EmbeddedResourceLoader.ste(70326) / slotCount;
            float right = -(spread / slotCount) * (position + EmbeddedResourceLoader.ste(70330)) + spread / EmbeddedResourceLoader.ste(70334);
            characters[position].SetPosition(new Vector4(left, EmbeddedResourceLoader.ste(70338), right, EmbeddedResourceLoader.bxn(70342)));
            characterExperienceTexts[position].SetPosition(new Vector4(left, EmbeddedResourceLoader.bxn(70346), right, EmbeddedResourceLoader.bxn(70350)));
            characterLevelTexts[position].SetPosition(new Vector4(left, EmbeddedResourceLoader.bxn(70354), right, EmbeddedResourceLoader.bxn(70358)));
            // Old and new experience are turned into a level plus progress within the level; at
            // max level progress is pinned to a loaded value so a capped member shows no further
            // progress.
            int currentExperience = members[position].__ncf9727309c457cc9ea76b82f();
            int newExperience = currentExperience + experience;
            int maxLevel = members[position].__nb9540e7f07b10cab6fdfd23c();
            int newLevel = members[position].__n12200e3db252eac7e87be072(newExperience);
            float newProgress = newLevel < maxLevel ? members[position].__n843c31b0edd6b40adaecd13c(newExperience) : EmbeddedResourceLoader.bxn(70362);
            int oldLevel = members[position].__n12200e3db252eac7e87be072(currentExperience);
            float oldProgress = oldLevel < maxLevel ? members[position].__n843c31b0edd6b40adaecd13c(currentExperience) : EmbeddedResourceLoader.bxn(70366);
            // The shown gain mixes whole levels and the change in progress, each scaled by its own
            // loaded factor and cut to int; crossing one level while progress drops from 0.8 to
            // 0.1 gives one level factor minus 0.7 of the progress factor.
            int gain = (int)((newLevel - oldLevel) * EmbeddedResourceLoader.bxn(70370) + (newProgress - oldProgress) * EmbeddedResourceLoader.bxn(70374));
            string[] gainArgs = new string[EmbeddedResourceLoader.bxn(70378)];
            gainArgs[EmbeddedResourceLoader.bxn(70382)] = gain.ToString();
            characterExperienceTexts[position].__nf0d945d170deefb36bf8b325(gainArgs);
            // A level-up uses a different string code from an unchanged level; both show the new
            // level plus a loaded offset.
            if (newLevel > oldLevel)
            {
                string[] levelArgs = new string[EmbeddedResourceLoader.bxn(70386)];
                levelArgs[EmbeddedResourceLoader.bxn(70390)] = (newLevel + EmbeddedResourceLoader.bxn(70394)).ToString();
                characterLevelTexts[position].SetStringCode(SecondaryResourceLoader.bxs(113565), levelArgs);
            }
            else
            {
                string[] levelArgs = new string[EmbeddedResourceLoader.bxn(70398)];
                levelArgs[EmbeddedResourceLoader.bxn(70402)] = (newLevel + EmbeddedResourceLoader.bxn(70406)).ToString();
                characterLevelTexts[position].SetStringCode(SecondaryResourceLoader.bxs(1893), levelArgs);
            }
            characterExperienceTexts[position].SetVisible(EmbeddedResourceLoader.bxn(70410) != 0);
            characterLevelTexts[position].SetVisible(EmbeddedResourceLoader.bxn(70414) != 0);
        }
        // position carries on from the party loop, so every character slot past the party is
        // hidden along with its texts.
        for (; position < characters.Length; position += EmbeddedResourceLoader.bxn(70434))
        {
            characters[position].SetVisible(EmbeddedResourceLoader.bxn(70422) != 0);
            characterExperienceTexts[position].SetVisible(EmbeddedResourceLoader.bxn(70426) != 0);
            characterLevelTexts[position].SetVisible(EmbeddedResourceLoader.bxn(70430) != 0);
        }
        // The step id is read from record here without a null check on this path.
        int stepId = record.__n7cb7c4547cf2653590d7a9ac();
        bool wasUnlocked = PlayerProgress.mbt().__n9685b267886e548abf58b64a(stepId);
        // When the step was not yet unlocked, one PlayerProgress call runs before the tutorial and
        // rule lookups and another after them, so those lookups run between the two.
        if (!wasUnlocked)
            PlayerProgress.mbt().__nff86c77e8ead00caf9bc3d3d(stepId);
        // hasTutorial starts from whether a tutorial lookup returns anything; with none, a rule
        // whose value matches one of four loaded strings sets it, and any other rule changes
        // ruleAllowsNext instead.
        bool hasTutorial = PlayerProgress.mbt().__n5ec139605eb9fcef51721f0f(EmbeddedResourceLoader.bxn(70438) != 0) != null;
        bool ruleAllowsNext = EmbeddedResourceLoader.bxn(70442) != 0;
        if (!hasTutorial)
        {
            RewardRule rule = PlayerProgress.mbt().__n35ca2478f67de0b2fee087ba();
            if (rule != null)
            {
                if (rule.__nc555eab45d08845ae9f10d45() == SecondaryResourceLoader.bxs(113586) || rule.__nc555eab45d08845ae9f10d45() == SecondaryResourceLoader.bxs(113613) || rule.__nc555eab45d08845ae9f10d45() == SecondaryResourceLoader.bxs(113642) || rule.__nc555eab45d08845ae9f10d45() == SecondaryResourceLoader.bxs(113687))
                    hasTutorial = EmbeddedResourceLoader.bxn(70446) != 0;
                else
                    ruleAllowsNext = EmbeddedResourceLoader.bxn(70450) != 0;
            }
        }
        if (!wasUnlocked)
            PlayerProgress.mbt().__n8411fbeb6f7a0d0cba9595af(stepId);
        // Each button flag is a chain of conditions on record values and the tutorial and rule
        // results: a later check only runs while the flag is still set, so every condition must
        // hold for the button to appear.
        bool retry = record.__nbeead77994cf573341ec17b5();
        if (retry)
        {
            retry = record.__n4bf5122f344554c53bde2ebb();
            if (!retry)
                retry = (hasTutorial ? 1 : 0) == EmbeddedResourceLoader.bxn(70454);
        }
        if (retry)
            retry = (record.__ne52d9c508c502347344d8c07() ? 1 : 0) == EmbeddedResourceLoader.bxn(70458);
        // showContinue holds either when the record flag matches a loaded value or when one record
        // count equals another minus a loaded offset.
        bool showContinue = (record.__n4bf5122f344554c53bde2ebb() ? 1 : 0) == EmbeddedResourceLoader.bxn(70462);
        if (!showContinue)
            showContinue = record.__n9d1e0e2d9459d06523ad13e2() == record.__n67586e98fad27da0b9968bc0() - EmbeddedResourceLoader.bxn(70466);
        // next also needs the record value to equal a loaded string, the same test quit ends on.
        bool next = (record.__n4bf5122f344554c53bde2ebb() ? 1 : 0) == EmbeddedResourceLoader.bxn(70470);
        if (next)
            next = (hasTutorial ? 1 : 0) == EmbeddedResourceLoader.bxn(70474);
        if (next)
            next = record.__nffe679bb831c95b67dc17819() == SecondaryResourceLoader.bxs(7116);
        // quit needs the record flag, the rule result, the tutorial result, the count check and
        // the string check all to match.
        bool quit = (record.__n4bf5122f344554c53bde2ebb() ? 1 : 0) == EmbeddedResourceLoader.bxn(70478);
        if (quit)
            quit = (ruleAllowsNext ? 1 : 0) == EmbeddedResourceLoader.bxn(70482);
        if (quit)
            quit = (hasTutorial ? 1 : 0) == EmbeddedResourceLoader.bxn(70486);
        if (quit)
            quit = record.__n9d1e0e2d9459d06523ad13e2() == record.__n67586e98fad27da0b9968bc0() - EmbeddedResourceLoader.bxn(70490);
        if (quit)
            quit = record.__nffe679bb831c95b67dc17819() == SecondaryResourceLoader.bxs(7116);
        // Four fixed layouts are tried in order, and only the buttons of the chosen layout are
        // moved; buttons left out keep their earlier positions.
        if (retry && showContinue && next)
        {
            retryButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(70494), EmbeddedResourceLoader.bxn(70498), EmbeddedResourceLoader.bxn(70502), EmbeddedResourceLoader.bxn(70506)));
            nextButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(70510), EmbeddedResourceLoader.bxn(70514), EmbeddedResourceLoader.bxn(70518), EmbeddedResourceLoader.bxn(70522)));
            continueButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(70526), EmbeddedResourceLoader.bxn(70530), EmbeddedResourceLoader.bxn(70534), EmbeddedResourceLoader.bxn(70538)));
        }
        else if (showContinue && next && quit)
        {
            quitButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(70542), EmbeddedResourceLoader.bxn(70546), EmbeddedResourceLoader.bxn(70550), EmbeddedResourceLoader.bxn(70554)));
            nextButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(70558), EmbeddedResourceLoader.bxn(70562), EmbeddedResourceLoader.bxn(70566), EmbeddedResourceLoader.bxn(70570)));
            continueButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(70574), EmbeddedResourceLoader.bxn(70578), EmbeddedResourceLoader.bxn(70582), EmbeddedResourceLoader.bxn(70586)));
        }
        else if (retry)
            retryButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(70590), EmbeddedResourceLoader.bxn(70594), EmbeddedResourceLoader.bxn(70598), EmbeddedResourceLoader.bxn(70602)));
        else if (showContinue && next)
        {
            nextButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(70606), EmbeddedResourceLoader.bxn(70610), EmbeddedResourceLoader.bxn(70614), EmbeddedResourceLoader.bxn(70618)));
            continueButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(70622), EmbeddedResourceLoader.bxn(70626), EmbeddedResourceLoader.bxn(70630), EmbeddedResourceLoader.bxn(70634)));
        }
        else
            continueButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(70638), EmbeddedResourceLoader.bxn(70642), EmbeddedResourceLoader.bxn(70646), EmbeddedResourceLoader.bxn(70650)));
        // While ids are pending, all four buttons get loaded visibility values instead of the
        // computed ones; the computed flags are still saved below for ApplyButtonStates.
        if (pendingRewards != null && pendingRewards.Length > EmbeddedResourceLoader.bxn(70654))
        {
            continueButton.SetVisible(EmbeddedResourceLoader.bxn(70658) != 0);
            retryButton.SetVisible(EmbeddedResourceLoader.bxn(70662) != 0);
            nextButton.SetVisible(EmbeddedResourceLoader.bxn(70666) != 0);
            quitButton.SetVisible(EmbeddedResourceLoader.bxn(70670) != 0);
        }
        else
        {
            continueButton.SetVisible(showContinue);
            retryButton.SetVisible(retry);
            quitButton.SetVisible(quit);
            nextButton.SetVisible(next);
        }
        // Saved for ApplyButtonStates; continue is not saved because that method sets it from a
        // loaded value.
        showRetry = retry;
        showNext = next;
        showQuit = quit;
        int[] result;
        // Returns null when the ObjectUtil check passes, loot was placed or the PlayerProgress
        // flag is set; otherwise the single DataManager id when the record flag is set, else the
        // pending ids, which may be null.
        if (ObjectUtil.__n68aa2e2ee5dff96e3355e6c7() || hasLoot || PlayerProgress.mbt().__n168ecebe5a48f35a3e7490a6(SecondaryResourceLoader.bxs(12194)))
            result = null;
        else if (record.__ne422890f83df8359158dde7b())
        {
            result = new int[EmbeddedResourceLoader.bxn(70674)];
            result[EmbeddedResourceLoader.bxn(70678)] = DataManager.fej().__nab897fbdedfa502b2d839b6a(SecondaryResourceLoader.bxs(11008)).__nffe679bb831c95b67dc17819();
        }
        else
            result = pendingRewards;
        return result;
    }

    /// <summary>
    /// Fills the panel for the end of a run: fixed button layout, a success or failure title, bonus
    /// and earned texts from data, a reward tier picked from GameConfig, and party rows without any
    /// experience math. A null data leaves every number at its default and picks no tier.
    /// </summary>
    public virtual void ShowFinalResult(bool success, Dictionary<string, object> data)
    {
        experienceGroup.SetVisible(EmbeddedResourceLoader.bxn(70682) != 0);
        scoreGroup.SetVisible(EmbeddedResourceLoader.bxn(70686) != 0);
        timeGroup.SetVisible(EmbeddedResourceLoader.bxn(70690) != 0);
        extraGroup.SetVisible(EmbeddedResourceLoader.bxn(70694) != 0);
        levelGroup.SetVisible(EmbeddedResourceLoader.bxn(70698) != 0);
        bonusGroup.SetVisible(EmbeddedResourceLoader.bxn(70702) != 0);
        retryButton.SetVisible(EmbeddedResourceLoader.bxn(70706) != 0);
        quitButton.SetVisible(EmbeddedResourceLoader.bxn(70710) != 0);
        nextButton.SetVisible(EmbeddedResourceLoader.bxn(70714) != 0);
        continueButton.SetVisible(EmbeddedResourceLoader.bxn(70718) != 0);
        continueButton.SetPosition(new Vector4(EmbeddedResourceLoader.ste(70722), EmbeddedResourceLoader.bxn(70726), EmbeddedResourceLoader.bxn(70730), EmbeddedResourceLoader.bxn(70734)));
        string title;
        if (success)
            title = SecondaryResourceLoader.bxs(113730);
        else
            title = SecondaryResourceLoader.bxs(113755);
        titleText.SetStringCode(title);
        titleText.SetBaseColor(new Color(EmbeddedResourceLoader.bxn(70738), EmbeddedResourceLoader.bxn(70742), EmbeddedResourceLoader.bxn(70746)));
        // Every value read from data starts at a loaded default, so a missing key or a details
        // value that is not a dictionary leaves that default in place.
        float spread = EmbeddedResourceLoader.bxn(70750);
        int index = default(int);
        int bonusPool = EmbeddedResourceLoader.bxn(70754);
        int rankChange = EmbeddedResourceLoader.bxn(70758);
        float ratio = EmbeddedResourceLoader.bxn(70762);
        int earned = EmbeddedResourceLoader.bxn(70766);
        int levelChange = EmbeddedResourceLoader.bxn(70770);
        if (data != null)
        {
            if (data.ContainsKey(SecondaryResourceLoader.bxs(113782)))
                earned = DefaultOptions.cle(data[SecondaryResourceLoader.bxs(113782)]);
            if (data.ContainsKey(SecondaryResourceLoader.bxs(113801)))
            {
                Dictionary<string, object> details = data[SecondaryResourceLoader.bxs(113801)] as Dictionary<string, object>;
                if (details != null)
                {
                    if (details.ContainsKey(SecondaryResourceLoader.bxs(113824)))
                        levelChange = DefaultOptions.cle(details[SecondaryResourceLoader.bxs(113824)]);
                    if (details.ContainsKey(SecondaryResourceLoader.bxs(113845)))
                        bonusPool = DefaultOptions.cle(details[SecondaryResourceLoader.bxs(113845)]);
                    if (details.ContainsKey(SecondaryResourceLoader.bxs(113870)))
                        rankChange = DefaultOptions.cle(details[SecondaryResourceLoader.bxs(113870)]);
                    if (details.ContainsKey(SecondaryResourceLoader.bxs(113889)))
                    {
                        ratio = DefaultOptions.stj(details[SecondaryResourceLoader.bxs(113889)]);
                        // The details value is used as a divisor of bonusPool, so ratio holds
                        // bonusPool divided by it; a pool of 300 with a value of 1.5 gives 200.
                        // Without that key ratio keeps its loaded default.
                        ratio = bonusPool / ratio;
                    }
                }
            }
        }
        // With a bonus pool above a loaded bound, the bonus text is a localized format filled with
        // the pool, followed by a fixed string that depends on whether rankChange is below, above
        // or at its bounds; the negative case shows the value negated.
        if (bonusPool > EmbeddedResourceLoader.bxn(70774))
        {
            string format = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(113912));
            object[] formatArgs = new object[EmbeddedResourceLoader.bxn(70778)];
            formatArgs[EmbeddedResourceLoader.bxn(70782)] = bonusPool.ToString();
            string bonusMessage = string.Format(format, formatArgs);
            if (rankChange < EmbeddedResourceLoader.bxn(70786))
                bonusMessage = bonusMessage + (SecondaryResourceLoader.bxs(113955) + (-rankChange) + SecondaryResourceLoader.bxs(113986));
            else if (rankChange > EmbeddedResourceLoader.bxn(70790))
                bonusMessage = bonusMessage + (SecondaryResourceLoader.bxs(114005) + rankChange + SecondaryResourceLoader.bxs(113986));
            else
                bonusMessage = bonusMessage + SecondaryResourceLoader.bxs(114034);
            bonusText.SetText(bonusMessage);
        }
        else
            bonusText.SetText(SecondaryResourceLoader.bxs(95490));
        // The earned text gets a suffix only when levelChange leaves its bounds, one string for a
        // rise and another for a drop; otherwise the count is shown alone.
        if (earned > EmbeddedResourceLoader.bxn(70794))
        {
            string earnedText = earned.ToString();
            if (levelChange > EmbeddedResourceLoader.bxn(70798))
                earnedText = earnedText + (SecondaryResourceLoader.bxs(114083) + levelChange + SecondaryResourceLoader.bxs(113986));
            else if (levelChange < EmbeddedResourceLoader.bxn(70802))
                earnedText = earnedText + (SecondaryResourceLoader.bxs(114114) + levelChange + SecondaryResourceLoader.bxs(113986));
            levelText.SetText(earnedText);
        }
        else
            levelText.SetText(SecondaryResourceLoader.bxs(95490));
        // Tiers are checked in array order and the first one whose scaled threshold is not below
        // ratio is taken, so the table must be sorted by rising threshold for the lowest fitting
        // tier to win.
        Dictionary<string, object>[] tiers = GameConfig.rkb().__n57919815ac602d27936064c4();
        Dictionary<string, object> tier = null;
        float threshold = EmbeddedResourceLoader.bxn(70806);
        int tierIndex = EmbeddedResourceLoader.bxn(70810);
        // Tier lookup is skipped when there is no table or ratio falls below a loaded bound; tier
        // then stays null.
        if (tiers != null && !(ratio < EmbeddedResourceLoader.bxn(70814)))
        {
            for (index = EmbeddedResourceLoader.bxn(70818); index < tiers.Length; index += EmbeddedResourceLoader.bxn(70826))
            {
                // Each tier's stored value is read and divided by a loaded divisor before being
                // compared with ratio.
                threshold = DefaultOptions.stj(tiers[index][SecondaryResourceLoader.bxs(114141)]) / EmbeddedResourceLoader.ste(70822);
                if (!(ratio > threshold))
                {
                    tier = tiers[index];
                    tierIndex = index;
                    break;
                }
            }
        }
        rewardHeaderText.SetBaseColor(new Color(EmbeddedResourceLoader.bxn(70830), EmbeddedResourceLoader.bxn(70834), EmbeddedResourceLoader.bxn(70838)));
        if (tier != null)
        {
            string[] tierArgs = new string[EmbeddedResourceLoader.bxn(70842)];
            // The header shows the tier position plus a loaded offset and the threshold scaled
            // back up, formatted with a loaded format string.
            tierArgs[EmbeddedResourceLoader.bxn(70846)] = (tierIndex + EmbeddedResourceLoader.bxn(70850)).ToString();
            tierArgs[EmbeddedResourceLoader.bxn(70854)] = (threshold * EmbeddedResourceLoader.bxn(70858)).ToString(SecondaryResourceLoader.bxs(15490));
            rewardHeaderText.SetStringCode(SecondaryResourceLoader.bxs(114162), tierArgs);
            Dictionary<string, object>[] tierRewards = StringTable2.rkj(tier);
            // Tier rewards fill slots from index 0, capped at the shorter of the two arrays; the
            // loop that follows hides whatever slots are left.
            for (index = EmbeddedResourceLoader.bxn(70862); index < Mathf.Min(tierRewards.Length, rewardItems.Length); index += EmbeddedResourceLoader.bxn(70870))
            {
                rewardItems[index].SetReward(tierRewards[index]);
                rewardItems[index].SetVisible(EmbeddedResourceLoader.bxn(70866) != 0);
            }
            for (; index < rewardItems.Length; index += EmbeddedResourceLoader.bxn(70878))
                rewardItems[index].SetVisible(EmbeddedResourceLoader.bxn(70874) != 0);
        }
        else
        {
            // With no tier, the header text tells apart a null data from data that gave no
            // matching tier, and all slots are hidden.
            if (data != null)
                rewardHeaderText.SetStringCode(SecondaryResourceLoader.bxs(114213));
            else
                rewardHeaderText.SetStringCode(SecondaryResourceLoader.bxs(114254));
            for (index = EmbeddedResourceLoader.bxn(70882); index < rewardItems.Length; index += EmbeddedResourceLoader.bxn(70890))
                rewardItems[index].SetVisible(EmbeddedResourceLoader.bxn(70886) != 0);
        }
        // Unlike ApplyResult, all slots are laid out from index 0 with no shift, because tier
        // rewards always start at the first slot.
        for (index = EmbeddedResourceLoader.bxn(70894); index < rewardItems.Length; index += EmbeddedResourceLoader.bxn(70922))
            rewardItems[index].SetPosition(new Vector4(EmbeddedResourceLoader.ste(70898) / rewardItems.Length * (index + EmbeddedResourceLoader.ste(70902)), EmbeddedResourceLoader.ste(70906), -spread * EmbeddedResourceLoader.bxn(70910) / rewardItems.Length * (index + EmbeddedResourceLoader.ste(70914)) + spread, EmbeddedResourceLoader.bxn(70918)));
        // Same column layout as ApplyResult, but the gain is a loaded constant and the level comes
        // straight from each member instead of from experience.
        TutorialStep[] members = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n3dae53a9e8006ebb10e79532();
        spread = EmbeddedResourceLoader.bxn(70926);
        int slotCount = members.Length;
        if (slotCount < EmbeddedResourceLoader.bxn(70930))
            slotCount = EmbeddedResourceLoader.bxn(70934);
        for (index = EmbeddedResourceLoader.bxn(70938); index < members.Length; index += EmbeddedResourceLoader.bxn(71030))
        {
            characters[index].LoadCharacterSprite(members[index].__n36a9e7f1c95b82ffb99743e0());
            characters[index].SetVisible(EmbeddedResourceLoader.bxn(70942) != 0);
            characters[index].SetHeightOffset(EmbeddedResourceLoader.bxn(70946));
            characters[index].SetScale(EmbeddedResourceLoader.bxn(70950));
            // The animation depends only on success.
            characters[index].PlayAnimation(!success ? SecondaryResourceLoader.bxs(4470) : SecondaryResourceLoader.bxs(6453), EmbeddedResourceLoader.bxn(70954) != 0);
            float left = (index + EmbeddedResourceLoader.ste(70958)) * EmbeddedResourceLoader.ste(70962) / slotCount;
            float right = -(spread / slotCount) * (index + EmbeddedResourceLoader.ste(70966)) + spread / EmbeddedResourceLoader.ste(70970);
            characters[index].SetPosition(new Vector4(left, EmbeddedResourceLoader.ste(70974), right, EmbeddedResourceLoader.bxn(70978)));
            characterExperienceTexts[index].SetPosition(new Vector4(left, EmbeddedResourceLoader.bxn(70982), right, EmbeddedResourceLoader.bxn(70986)));
            characterLevelTexts[index].SetPosition(new Vector4(left, EmbeddedResourceLoader.bxn(70990), right, EmbeddedResourceLoader.bxn(70994)));
            int level = members[index].__ne422890f83df8359158dde7b();
            int gain = EmbeddedResourceLoader.bxn(70998);
            string[] gainArgs = new string[EmbeddedResourceLoader.bxn(71002)];
            gainArgs[EmbeddedResourceLoader.bxn(71006)] = gain.ToString();
            characterExperienceTexts[index].__nf0d945d170deefb36bf8b325(gainArgs);
            string[] levelArgs = new string[EmbeddedResourceLoader.bxn(71010)];
            levelArgs[EmbeddedResourceLoader.bxn(71014)] = (level + EmbeddedResourceLoader.bxn(71018)).ToString();
            characterLevelTexts[index].SetStringCode(SecondaryResourceLoader.bxs(1893), levelArgs);
            characterExperienceTexts[index].SetVisible(EmbeddedResourceLoader.bxn(71022) != 0);
            characterLevelTexts[index].SetVisible(EmbeddedResourceLoader.bxn(71026) != 0);
        }
        for (; index < characters.Length; index += EmbeddedResourceLoader.bxn(71046))
        {
            characters[index].SetVisible(EmbeddedResourceLoader.bxn(71034) != 0);
            characterExperienceTexts[index].SetVisible(EmbeddedResourceLoader.bxn(71038) != 0);
            characterLevelTexts[index].SetVisible(EmbeddedResourceLoader.bxn(71042) != 0);
        }
    }

    /// <summary>
    /// Only reloads sprites for current party members; visibility, positions and texts stay as the
    /// last fill left them.
    /// </summary>
    public virtual void RefreshCharacters()
    {
        TutorialStep[] members = PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n3dae53a9e8006ebb10e79532();
        for (int i = EmbeddedResourceLoader.bxn(71050); i < members.Length; i += EmbeddedResourceLoader.bxn(71054))
            characters[i].LoadCharacterSprite(members[i].__n36a9e7f1c95b82ffb99743e0());
    }

    /// <summary>
    /// Hands back the opening sequence as an enumerator, run by a caller that drives it as a Unity
    /// coroutine.
    /// </summary>
    public virtual IEnumerator RunCoroutine()
    {
        return new PanelCoroutine(this).GetEnumerator();
    }

    /// <summary>
    /// Replaces each pending placeholder with its real id, clearing the tween ApplyResult put on it
    /// and resetting its offset; it does not show the buttons, which is left to ApplyButtonStates.
    /// </summary>
    public virtual void RevealPendingRewards()
    {
        // Does nothing when nothing is pending or the start index is below a loaded bound.
        if (pendingRewards == null || pendingRewardStart < EmbeddedResourceLoader.bxn(71058))
            return;
        // The bound is clamped to rewardItems.Length, and pendingRewards is indexed relative to
        // pendingRewardStart, matching the layout worked out in ApplyResult.
        for (int i = pendingRewardStart; i < Mathf.Min(pendingRewardStart + pendingRewards.Length, rewardItems.Length); i += EmbeddedResourceLoader.bxn(71070))
        {
            rewardItems[i].ClearEffects();
            rewardItems[i].SetOffset(new Vector2(EmbeddedResourceLoader.bxn(71062), EmbeddedResourceLoader.bxn(71066)));
            rewardItems[i].ShowPlayer(pendingRewards[i - pendingRewardStart]);
        }
    }

    /// <summary>
    /// Applies the button flags saved by the last ApplyResult; continue always gets a loaded
    /// visibility instead of the computed one.
    /// </summary>
    public virtual void ApplyButtonStates()
    {
        continueButton.SetVisible(EmbeddedResourceLoader.bxn(71074) != 0);
        retryButton.SetVisible(showRetry);
        nextButton.SetVisible(showNext);
        quitButton.SetVisible(showQuit);
    }

    /// <summary>
    /// Each setter forwards the callback to the matching button, so the buttons must exist from
    /// OnInitialize first.
    /// </summary>
    public virtual void SetContinueCallback(Boo.Lang.ICallable callback)
    {
        continueButton.__n1e41fa5a397c649fafed65ef(callback);
    }

    public virtual void SetRetryCallback(Boo.Lang.ICallable callback)
    {
        retryButton.__n1e41fa5a397c649fafed65ef(callback);
    }

    public virtual void SetQuitCallback(Boo.Lang.ICallable callback)
    {
        quitButton.__n1e41fa5a397c649fafed65ef(callback);
    }

    public virtual void SetNextCallback(Boo.Lang.ICallable callback)
    {
        nextButton.__n1e41fa5a397c649fafed65ef(callback);
    }

    public virtual DFButton2 GetContinueButton()
    {
        return continueButton;
    }

    [Serializable]
    internal sealed partial class PanelCoroutine : Boo.Lang.GenericGenerator<Coroutine>
    {
        /// <summary>
        /// The panel whose fields the opening sequence reads; each GetEnumerator call gives a fresh
        /// enumerator starting at the first step.
        /// </summary>
        internal DFDungeonResultPanel panel;

        public PanelCoroutine(DFDungeonResultPanel panel)
        {
            this.panel = panel;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new PanelCoroutineEnumerator(panel);
        }

        [Serializable]
        internal sealed partial class PanelCoroutineEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, IEnumerator
        {
            /// <summary>
            /// Holds the tick id taken at the start of the sequence; it is separate from the
            /// inherited _state that the switch uses to resume.
            /// </summary>
            internal int state;
            internal DFDungeonResultPanel panel;

            public PanelCoroutineEnumerator(DFDungeonResultPanel panel)
            {
                this.panel = panel;
            }

            /// <summary>
            /// Resumes at the step saved in _state: a fresh run fades and scales the panel in, then
            /// slides the rewards, then applies the buttons. State 1 ends the sequence on the
            /// following call.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 3: goto resume3;
                    case 2: goto resume2;
                    case 1: return false;
                }
                // The tick id is taken before anything starts, so the checks after each wait
                // compare against the moment this run began.
                state = panel.NextTickId();
                panel.ClearEffects();
                panel.SetAlpha(0f);
                panel.SetVisible(true);
                // The panel starts fully transparent and scales in over 0.3 seconds, and the
                // sequence waits on a step sequence of the same length before going on.
                panel.AddEffect(new ScaleTween(0f, 1f, 0.3f));
                return Yield(2, panel.StartCoroutine(panel.CreateStepSequence(0, 0.3f)));
            // When IsBeforeTickLimit holds for the saved tick id the sequence ends here, so the
            // reward animation and buttons are skipped.
            resume2:
                if (panel.IsBeforeTickLimit(state))
                    return YieldDefault(1);
                // Shown non-pending slots get their offset reset and a fresh 0.2 second
                // OffsetTween; pending slots are skipped so the tween from ApplyResult stays until
                // RevealPendingRewards clears it.
                for (int i = panel.firstVisibleReward; i < panel.rewardItems.Length; i += 1)
                {
                    if (panel.pendingRewards != null && i >= panel.pendingRewardStart)
                        continue;
                    panel.rewardItems[i].ClearEffects();
                    panel.rewardItems[i].SetOffset(new Vector2(0f, 0f));
                    panel.rewardItems[i].AddEffect(new OffsetTween(10f, 0.2f));
                }
                // Waits as long as the reward tween, then checks the tick limit again before
                // touching the buttons.
                return Yield(3, panel.StartCoroutine(panel.CreateStepSequence(0, 0.2f)));
            resume3:
                if (panel.IsBeforeTickLimit(state))
                    return YieldDefault(1);
                // With pending rewards the buttons stay as ApplyResult set them, so
                // ApplyButtonStates has to be called from elsewhere once they are revealed.
                if (panel.pendingRewards == null)
                    panel.ApplyButtonStates();
                return YieldDefault(1);
            }
        }
    }
}
