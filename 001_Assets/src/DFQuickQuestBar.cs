/*
 * Drives a lobby quest bar that shows a title, a guild-quest count line, up to eight reward icons,
 * a main button and a skip button. OnInitialize finds the child widgets by path, and it must run
 * before either bind path. BindQuestById fills the bar for a guild mode from the player's current
 * quest id and the configured quest-bar rewards. BindQuest and UpdateRewards fill it from a
 * RewardRule and choose button1's action from the rule's code. The quest field records which path
 * ran last so RefreshQuest can repeat it, and every click is forwarded to the DFLobbyMaster given
 * through SetLobbyMaster.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CompilerGenerated;
using Core;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DFQuickQuestBar : JObject
{
    /// <summary>
    /// Eight reward slots named RewardItem_0 to RewardItem_7. BindQuestById fills them from index 0
    /// upward, while UpdateRewards fills them from index 7 downward.
    /// </summary>
    private DFRewardItem[] rewardItems;
    private JDynamicText description;
    private JDynamicText title;
    /// <summary>
    /// Main action button. Every bind either replaces or clears its click handler, so a handler
    /// from an earlier bind does not carry over.
    /// </summary>
    private DFButton2 button1;
    /// <summary>
    /// Skip button. Its click is wired once in OnInitialize, and after that it is only shown or
    /// hidden.
    /// </summary>
    private DFButton2 skipButton;
    /// <summary>
    /// Target of every navigation request from the click handlers. The handlers dereference it
    /// without a null check, so SetLobbyMaster must be called before any button can be clicked.
    /// </summary>
    private DFLobbyMaster lobbyMaster;
    /// <summary>
    /// Rule shown by the last BindQuest. BindQuestById and ClearQuest set it to null, and
    /// RefreshQuest uses that to pick which bind path to repeat.
    /// </summary>
    private RewardRule quest;

    public DFQuickQuestBar()
    {
    }

    /// <summary>
    /// Resolves the child widgets by path. Every other method reads these fields, so this has to
    /// run before any bind, refresh or click.
    /// </summary>
    public override void OnInitialize()
    {
        this.rewardItems = new DFRewardItem[8];
        for (int i = 0; i < this.rewardItems.Length; i++)
        {
            this.rewardItems[i] = (DFRewardItem)this.FindByPath("RewardItem_" + i);
        }
        this.description = (JDynamicText)this.FindByPath("Description");
        this.title = (JDynamicText)this.FindByPath("Title");
        this.button1 = (DFButton2)this.FindByPath("Button_1");
        this.skipButton = (DFButton2)this.FindByPath("Button_SkipQuest");
        this.skipButton.setOnClick(new VoidCallback(this.OnSkipQuest));
    }

    public virtual void SetLobbyMaster(DFLobbyMaster newLobbyMaster)
    {
        this.lobbyMaster = newLobbyMaster;
    }

    /// <summary>
    /// Shows the bar for a guild mode rather than for a single rule. The title and count line come
    /// from the mode string, button1 opens the player's current quest for the mode, and the rewards
    /// come from GameConfig's quest-bar rewards, plus one fixed leading reward for two particular
    /// modes.
    /// </summary>
    public virtual void BindQuestById(string mode)
    {
        QuestIdHolder holder;
        string text;
        string[] array;
        float[] array2;
        int i;
        int k;
        Dictionary<string, object> rewardsQuestBar;
        int l;
        List<TutorialStep> list;
        TutorialStep selectedQuest;
        Dictionary<string, object> dictionary3;
        string gear;
        Dictionary<string, object> dictionary5;
        Dictionary<string, object> dictionary6;
        Dictionary<string, object>[] array3;

        // A fresh holder is made on each call, so the click callback created below keeps the quest
        // id read now even after later binds.
        holder = new QuestIdHolder();
        // Clearing quest makes RefreshQuest and OnSkipQuest see no bound rule after this path.
        this.quest = null;
        this.ClearEffects();
        // Fixed panel rect, the same one BindQuest uses. StartAnimation shakes around the same
        // first two components.
        this.SetPosition(new Vector4(540f, 432f, 268f, 156f));
        this.SetVisible(true);
        this.skipButton.SetVisible(true);
        holder.questId = PlayerProgress.Instance().getCurrentQuestId(mode);
        // With no current quest, button1 is hidden and its handler dropped, so a callback from an
        // earlier bind cannot fire.
        if (holder.questId == null)
        {
            this.button1.SetVisible(false);
            this.button1.setOnClick(null);
        }
        else
        {
            this.button1.SetVisible(true);
            this.button1.setOnClick(new VoidCallback(new QuestIdCallback(this, holder).RequestQuestId));
        }
        // Title fitting starts by laying the title out at font size 0, then counts the lines of
        // its wrapped text by splitting on newlines.
        this.title.SetFontSize(0);
        this.title.SetStringCode("Guild Quests: " + mode);
        text = this.title.getWrappedText();
        array = null;
        if (!string.IsNullOrEmpty(text))
        {
            array = text.Split(new char[]
            {
                '\n'
            });
        }
        // When the title wraps past one line, sizes 8×1.3, 8×1.25 and 8×1.2 are tried. Truncated
        // to int these are 10, 10 and 9, and the loop stops at the first size that fits on one
        // line. If none fits, size 9 is left in place.
        if (array != null && array.Length > 1)
        {
            array2 = new float[]
            {
                1.3f,
                1.25f,
                1.2f
            };
            for (i = 0; i < array2.Length; i++)
            {
                this.title.SetFontSize((int)((float)8 * array2[i]));
                this.title.SetStringCode("Guild Quests: " + mode);
                text = this.title.getWrappedText();
                if (!string.IsNullOrEmpty(text))
                {
                    array = text.Split(new char[]
                    {
                        '\n'
                    });
                    if (array.Length <= 1)
                    {
                        break;
                    }
                }
            }
        }
        else if (array != null && array.Length > 0)
        {
            // A title that fits on one line, in the language matching key 95206, is instead set to
            // a fixed size of 26.
            if (LocaleSettings.Instance().getCurrentLanguage() == SecondaryResourceLoader.GetString(95206))
            {
                this.title.SetFontSize(26);
                this.title.SetStringCode("Guild Quests: " + mode);
            }
        }
        // The count line fills the format string from key 202447 with the number of active guild
        // quests for this mode.
        this.description.SetStringCode(SecondaryResourceLoader.GetString(202447), new string[]
        {
            PlayerProgress.Instance().numberActiveGuildQuestsFromGuild(mode).ToString()
        });
        // All eight slots are hidden first so that slots left unfilled below do not keep rewards
        // from a previous bind.
        for (k = 0; k < this.rewardItems.Length; k++)
        {
            this.rewardItems[k].SetVisible(false);
        }
        rewardsQuestBar = GameConfig.Instance().getRewardsQuestBar(mode);
        // l is both the next free slot and the number of slots filled so far, and it only grows.
        l = 0;
        // For the mode matching key 162836, slot 0 gets one fixed reward under key 202780, with an
        // integer taken from EmbeddedResourceLoader. The config reward under key 9266 is skipped
        // for this mode further down.
        if (mode == SecondaryResourceLoader.GetString(162836))
        {
            Dictionary<string, object> dictionary7 = new Dictionary<string, object>();
            dictionary7.Add(SecondaryResourceLoader.GetString(202780), EmbeddedResourceLoader.GetInt(181708));
            this.rewardItems[l].setModel(dictionary7);
            this.rewardItems[l].SetVisible(true);
            l++;
        }
        else if (mode == SecondaryResourceLoader.GetString(6658))
        {
            // For the mode matching key 6658, slot 0 shows a gear reward taken from the first
            // quest whose current quester count is zero.
            list = PlayerProgress.Instance().getQuestTrack().getAllQuests();
            selectedQuest = null;
            for (k = 0; k < list.Count; k++)
            {
                if (list[k].getCurrentQuesterCount() == 0)
                {
                    selectedQuest = list[k];
                    break;
                }
            }
            dictionary3 = new Dictionary<string, object>();
            if (selectedQuest != null)
            {
                // A non-empty gear name is resolved through DataManager's monster lookup;
                // otherwise the quest's own gear id is used. Either way the id goes into a
                // one-element int array under key 9266.
                gear = selectedQuest.getGear();
                if (!string.IsNullOrEmpty(gear))
                {
                    dictionary3.Add(SecondaryResourceLoader.GetString(9266), new int[]
                    {
                        DataManager.Instance().getMonster(gear).getGearID()
                    });
                }
                else
                {
                    dictionary3.Add(SecondaryResourceLoader.GetString(9266), new int[]
                    {
                        selectedQuest.getGearID()
                    });
                }
            }
            else
            {
                // When no quest has zero questers, the gear id of the monster named by key 202815
                // is used instead.
                dictionary3.Add(SecondaryResourceLoader.GetString(9266), new int[]
                {
                    DataManager.Instance().getMonster(SecondaryResourceLoader.GetString(202815)).getGearID()
                });
            }
            this.rewardItems[l].setModel(dictionary3);
            this.rewardItems[l].SetVisible(true);
            l++;
        }
        // Config rewards fill the following slots in this order: key 9266, 94140, 9257, 9248, then
        // custom entries. Each step checks l against the eight slots, so any rewards beyond that
        // are dropped. For example, the mode matching key 6658 with all four keys present fills
        // slots 0 to 4, which leaves three slots for custom entries.
        if (rewardsQuestBar != null)
        {
            if (mode != SecondaryResourceLoader.GetString(162836))
            {
                if (rewardsQuestBar.ContainsKey(SecondaryResourceLoader.GetString(9266)) && l < this.rewardItems.Length)
                {
                    dictionary5 = new Dictionary<string, object>();
                    dictionary5.Add(SecondaryResourceLoader.GetString(9266), rewardsQuestBar[SecondaryResourceLoader.GetString(9266)]);
                    this.rewardItems[l].setModel(dictionary5);
                    this.rewardItems[l].SetVisible(true);
                    l++;
                }
            }
            if (rewardsQuestBar.ContainsKey(SecondaryResourceLoader.GetString(94140)) && l < this.rewardItems.Length)
            {
                dictionary6 = new Dictionary<string, object>();
                dictionary6.Add(SecondaryResourceLoader.GetString(94140), rewardsQuestBar[SecondaryResourceLoader.GetString(94140)]);
                this.rewardItems[l].setModel(dictionary6);
                this.rewardItems[l].SetVisible(true);
                l++;
            }
            if (rewardsQuestBar.ContainsKey(SecondaryResourceLoader.GetString(9257)) && l < this.rewardItems.Length)
            {
                Dictionary<string, object> dictionary8 = new Dictionary<string, object>();
                dictionary8.Add(SecondaryResourceLoader.GetString(9257), rewardsQuestBar[SecondaryResourceLoader.GetString(9257)]);
                this.rewardItems[l].setModel(dictionary8);
                this.rewardItems[l].SetVisible(true);
                l++;
            }
            if (rewardsQuestBar.ContainsKey(SecondaryResourceLoader.GetString(9248)) && l < this.rewardItems.Length)
            {
                Dictionary<string, object> dictionary9 = new Dictionary<string, object>();
                dictionary9.Add(SecondaryResourceLoader.GetString(9248), rewardsQuestBar[SecondaryResourceLoader.GetString(9248)]);
                this.rewardItems[l].setModel(dictionary9);
                this.rewardItems[l].SetVisible(true);
                l++;
            }
            array3 = StringTable2.GetCustomRewardsArray(rewardsQuestBar);
            if (array3 != null && l < this.rewardItems.Length)
            {
                for (i = 0; i < array3.Length; i++)
                {
                    // This is checked on every pass because l grows inside the loop.
                    if (l >= this.rewardItems.Length)
                    {
                        break;
                    }
                    // Custom entries holding any of the four standard keys are passed over and
                    // take no slot. The remaining entries fill slots until all eight are used.
                    if (!array3[i].ContainsKey(SecondaryResourceLoader.GetString(9248)) && !array3[i].ContainsKey(SecondaryResourceLoader.GetString(9257)) && !array3[i].ContainsKey(SecondaryResourceLoader.GetString(9266)) && !array3[i].ContainsKey(SecondaryResourceLoader.GetString(94140)))
                    {
                        this.rewardItems[l].SetVisible(true);
                        this.rewardItems[l].setModel(array3[i]);
                        l++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows a single rule. It resets effects, position and visibility, stores the rule in quest
    /// for RefreshQuest and OnSkipQuest, then builds the content through UpdateRewards.
    /// </summary>
    public virtual void BindQuest(RewardRule itemModel)
    {
        this.ClearEffects();
        this.SetPosition(new Vector4(540f, 432f, 268f, 156f));
        this.SetVisible(true);
        this.quest = itemModel;
        this.UpdateRewards(itemModel);
    }

    /// <summary>
    /// Rebuilds the buttons, title, count line, reward slots and title width from a rule, without
    /// touching position or visibility, which lets RefreshQuest redraw a bar that is already shown.
    /// itemModel must not be null, because its methods are called directly.
    /// </summary>
    public virtual void UpdateRewards(RewardRule itemModel)
    {
        QuestHolder holder;
        bool hasAction;
        string text;
        string[] array;
        float[] array2;
        int i;
        int j;
        Dictionary<string, object> itemModel2;
        int k;
        int l;
        Dictionary<string, object> dictionary;
        Dictionary<string, object> dictionary2;
        Dictionary<string, object> dictionary3;
        Dictionary<string, object> dictionary4;
        Dictionary<string, object>[] array3;
        int num;

        // The holder captures this call's rule for the submit callback, independently of any later
        // change to quest.
        holder = new QuestHolder();
        holder.quest = itemModel;
        hasAction = true;
        // Default state: skip hidden, and button1 shown with no handler. The branches below
        // override this.
        this.skipButton.SetVisible(false);
        this.button1.SetVisible(true);
        this.button1.setOnClick(null);
        // Rules that need gathering show the skip button in place of button1. hasAction stays true
        // here, so the layout below still treats the bar as having an action.
        if (holder.quest.getNeedGather())
        {
            this.skipButton.SetVisible(true);
            this.button1.SetVisible(false);
        }
        else if (holder.quest.getCode() == SecondaryResourceLoader.GetString(93928))
        {
            // For the code matching key 93928, a click asks the lobby master for the rule's target
            // quest id.
            this.button1.SetVisible(true);
            this.button1.setOnClick(new VoidCallback(new QuestSubmitCallback(holder, this).OnQuestSubmitted));
        }
        else if (holder.quest.getCode() == SecondaryResourceLoader.GetString(10274))
        {
            this.button1.SetVisible(true);
            this.button1.setOnClick(new VoidCallback(this.OnCancelClicked));
        }
        else if (holder.quest.getCode() == SecondaryResourceLoader.GetString(98872))
        {
            this.button1.SetVisible(true);
            this.button1.setOnClick(new VoidCallback(this.OnConfirmClicked));
        }
        else if (holder.quest.getCode() == SecondaryResourceLoader.GetString(6658) || (holder.quest.getCode() == SecondaryResourceLoader.GetString(8022) || holder.quest.getCode() == SecondaryResourceLoader.GetString(98921)))
        {
            // The codes matching keys 6658, 8022 and 98921 all share the explore handler.
            this.button1.SetVisible(true);
            this.button1.setOnClick(new VoidCallback(this.OnOpenExplore));
        }
        else if (holder.quest.getCode() == SecondaryResourceLoader.GetString(98953))
        {
            this.button1.SetVisible(true);
            this.button1.setOnClick(new VoidCallback(this.OnOpenMine));
        }
        else if (holder.quest.getCode() == SecondaryResourceLoader.GetString(98995))
        {
            this.button1.SetVisible(true);
            this.button1.setOnClick(new VoidCallback(this.OnOpenEnemies));
        }
        else
        {
            // For an unmatched code, button1 stays visible with no handler. hasAction being false
            // then widens the title and gives the even-indexed slots a different offset.
            hasAction = false;
        }
        this.title.SetText(holder.quest.getDesc());
        this.title.SetFontSize(0);
        // The title is set again after the font size reset, so the wrapped text is measured at
        // size 0.
        this.title.SetText(holder.quest.getDesc());
        text = this.title.getWrappedText();
        array = null;
        if (!string.IsNullOrEmpty(text))
        {
            array = text.Split(new char[]
            {
                '\n'
            });
        }
        // This is the same shrinking loop as in BindQuestById, but the limit is three lines. It
        // tries 10, 10, then 9 and stops at the first size that wraps to three lines or fewer.
        if (array != null && array.Length > 3)
        {
            array2 = new float[]
            {
                1.3f,
                1.25f,
                1.2f
            };
            for (i = 0; i < array2.Length; i++)
            {
                this.title.SetFontSize((int)((float)8 * array2[i]));
                this.title.SetText(holder.quest.getDesc());
                text = this.title.getWrappedText();
                if (!string.IsNullOrEmpty(text))
                {
                    array = text.Split(new char[]
                    {
                        '\n'
                    });
                    if (array.Length <= 3)
                    {
                        break;
                    }
                }
            }
        }
        else if (array != null && array.Length > 0 && LocaleSettings.Instance().getCurrentLanguage() == SecondaryResourceLoader.GetString(95206))
        {
            this.title.SetFontSize(26);
            this.title.SetText(holder.quest.getDesc());
        }
        // Here the count line uses the rule's guild rather than a mode string.
        this.description.SetStringCode(SecondaryResourceLoader.GetString(202447), new string[]
        {
            PlayerProgress.Instance().numberActiveGuildQuestsFromGuild(holder.quest.getGuild()).ToString()
        });
        for (j = 0; j < this.rewardItems.Length; j++)
        {
            this.rewardItems[j].SetVisible(false);
        }
        itemModel2 = holder.quest.getRewards();
        // k counts filled slots, and each reward goes into slot Length-1-k. The first reward
        // therefore lands in slot 7, the second in slot 6, and so on.
        k = 0;
        if (itemModel2 != null)
        {
            // The order here is key 9266, 94140, 9257, then custom entries, with 9248 last. In
            // BindQuestById, 9248 comes before the custom entries.
            if (itemModel2.ContainsKey(SecondaryResourceLoader.GetString(9266)) && k < this.rewardItems.Length)
            {
                dictionary = new Dictionary<string, object>();
                dictionary.Add(SecondaryResourceLoader.GetString(9266), itemModel2[SecondaryResourceLoader.GetString(9266)]);
                this.rewardItems[(this.rewardItems.Length - 1 - k)].setModel(dictionary);
                this.rewardItems[(this.rewardItems.Length - 1 - k)].SetVisible(true);
                k++;
            }
            if (itemModel2.ContainsKey(SecondaryResourceLoader.GetString(94140)) && k < this.rewardItems.Length)
            {
                dictionary2 = new Dictionary<string, object>();
                dictionary2.Add(SecondaryResourceLoader.GetString(94140), itemModel2[SecondaryResourceLoader.GetString(94140)]);
                this.rewardItems[(this.rewardItems.Length - 1 - k)].setModel(dictionary2);
                this.rewardItems[(this.rewardItems.Length - 1 - k)].SetVisible(true);
                k++;
            }
            if (itemModel2.ContainsKey(SecondaryResourceLoader.GetString(9257)) && k < this.rewardItems.Length)
            {
                dictionary3 = new Dictionary<string, object>();
                dictionary3.Add(SecondaryResourceLoader.GetString(9257), itemModel2[SecondaryResourceLoader.GetString(9257)]);
                this.rewardItems[(this.rewardItems.Length - 1 - k)].setModel(dictionary3);
                this.rewardItems[(this.rewardItems.Length - 1 - k)].SetVisible(true);
                k++;
            }
            array3 = StringTable2.GetCustomRewardsArray(itemModel2);
            if (array3 != null && k < this.rewardItems.Length)
            {
                l = 0;
                while (l < array3.Length)
                {
                    if (k >= this.rewardItems.Length)
                    {
                        break;
                    }
                    // Custom entries holding any standard key take no slot, exactly as in
                    // BindQuestById.
                    if (!array3[l].ContainsKey(SecondaryResourceLoader.GetString(9248)) && !array3[l].ContainsKey(SecondaryResourceLoader.GetString(9257)) && !array3[l].ContainsKey(SecondaryResourceLoader.GetString(9266)) && !array3[l].ContainsKey(SecondaryResourceLoader.GetString(94140)))
                    {
                        this.rewardItems[(this.rewardItems.Length - 1 - k)].SetVisible(true);
                        this.rewardItems[(this.rewardItems.Length - 1 - k)].setModel(array3[l]);
                        k++;
                    }
                    l++;
                }
            }
            // Because key 9248 is placed after the custom entries, it is the first reward dropped
            // once all eight slots are used.
            if (itemModel2.ContainsKey(SecondaryResourceLoader.GetString(9248)) && k < this.rewardItems.Length)
            {
                dictionary4 = new Dictionary<string, object>();
                dictionary4.Add(SecondaryResourceLoader.GetString(9248), itemModel2[SecondaryResourceLoader.GetString(9248)]);
                this.rewardItems[(this.rewardItems.Length - 1 - k)].setModel(dictionary4);
                this.rewardItems[(this.rewardItems.Length - 1 - k)].SetVisible(true);
                k++;
            }
        }
        // Title width is 50+num, where num is 15, plus 30 for each filled slot below five, plus 20
        // when there is no action. Two rewards with an action give 15+3×30=105, for a width of
        // 155. Without an action this becomes 125, width 175. Five or more rewards with an action
        // give 15, width 65.
        num = 15;
        if (k < 5)
        {
            num += (5 - k) * 30;
        }
        if (!hasAction)
        {
            num += 20;
        }
        // Only slots 0, 2, 4 and 6 get an offset, chosen by hasAction. The odd-indexed slots keep
        // whatever offset they already have.
        l = 0;
        while (l < this.rewardItems.Length)
        {
            if (hasAction)
            {
                this.rewardItems[l].SetOffset(new Vector2(104f, 28f));
            }
            else
            {
                this.rewardItems[l].SetOffset(new Vector2(110f, 80f));
            }
            l += 2;
        }
        if (num > 0)
        {
            // The third component of the title rect is the width computed above.
            this.title.SetSize(new Vector4(-31f, 42f, (float)(50 + num), 16f));
        }
        else
        {
            this.title.SetSize(new Vector4(-31f, 0f, 0f, 16f));
        }
    }

    /// <summary>
    /// Restarts the effects with a half-second shake tween at the bar's usual position. It returns
    /// an empty enumerator at once, so a caller running it as a coroutine does not wait for the
    /// shake to finish.
    /// </summary>
    public virtual IEnumerator StartAnimation()
    {
        int tickId = this.NextTickId();
        this.ClearEffects();
        this.AddEffect(new ShakeTween(new Vector4(540f, 432f, 0f, 0f), 0.5f, false));
        return UnityRuntimeServices.EmptyEnumerator;
    }

    /// <summary>
    /// Repeats the last bind. A stored rule is redrawn through UpdateRewards. Otherwise, if the
    /// player has a current quest in mode "guild", the bar is rebound for that mode. With neither,
    /// nothing changes.
    /// </summary>
    public virtual void RefreshQuest()
    {
        if (this.quest != null)
        {
            this.UpdateRewards(this.quest);
        }
        else if (PlayerProgress.Instance().getCurrentQuestId("guild") != null)
        {
            this.BindQuestById("guild");
        }
    }

    /// <summary>
    /// Passes the quest field to the lobby master. After BindQuestById or ClearQuest, that field is
    /// null.
    /// </summary>
    public virtual void OnSkipQuest()
    {
        this.lobbyMaster.startNextQuest(this.quest);
    }

    /// <summary>
    /// After this, the next RefreshQuest takes the mode path instead of redrawing a rule.
    /// </summary>
    public virtual void ClearQuest()
    {
        this.quest = null;
    }

    /// <summary>
    /// Starts the quest for the first id listed under the guild id from EmbeddedResourceLoader.
    /// When that list is null or empty, it starts the first of all quests instead. If the list
    /// holds an id that getQuest cannot resolve, nothing is started.
    /// </summary>
    private void OnOpenExplore()
    {
        TutorialTrack track = PlayerProgress.Instance().getQuestTrack();
        TutorialStep selectedQuest = null;
        List<int> allQuestIdByGuild = track.getAllQuestIds(EmbeddedResourceLoader.GetInt(182180));
        if (allQuestIdByGuild != null && allQuestIdByGuild.Count > 0)
        {
            selectedQuest = track.getQuest(allQuestIdByGuild[0]);
        }
        else
        {
            List<TutorialStep> allQuestsByGuild = track.getAllQuests();
            if (allQuestsByGuild != null)
            {
                if (allQuestsByGuild.Count > 0)
                {
                    selectedQuest = allQuestsByGuild[0];
                }
            }
        }
        if (selectedQuest != null)
        {
            this.lobbyMaster.startQuest(selectedQuest);
        }
    }

    /// <summary>
    /// Picks a quest with a free citizen place. It looks first among the quests listed for its
    /// guild id, then among all quests, and finally falls back to the first quest. A null citizen
    /// list counts as zero, so a maximum of 3 with 2 citizens qualifies, while 3 of 3 does not.
    /// </summary>
    private void OnOpenMine()
    {
        TutorialTrack track = PlayerProgress.Instance().getQuestTrack();
        TutorialStep selectedQuest = null;
        List<int> allQuestIdByGuild = track.getAllQuestIds(EmbeddedResourceLoader.GetInt(182200));
        if (allQuestIdByGuild != null)
        {
            int i;
            TutorialStep questByGuild;
            for (i = 0; i < allQuestIdByGuild.Count; i++)
            {
                questByGuild = track.getQuest(allQuestIdByGuild[i]);
                if (questByGuild != null)
                {
                    int num = 0;
                    if (questByGuild.getCitizens() != null)
                    {
                        num = questByGuild.getCitizens().Count;
                    }
                    if (num < questByGuild.getMaxCitizenCount())
                    {
                        selectedQuest = questByGuild;
                        break;
                    }
                }
            }
        }
        List<TutorialStep> allQuestsByGuild = track.getAllQuests();
        if (selectedQuest == null && allQuestsByGuild != null)
        {
            for (int j = 0; j < allQuestsByGuild.Count; j++)
            {
                int num2 = 0;
                if (allQuestsByGuild[j].getCitizens() != null)
                {
                    num2 = allQuestsByGuild[j].getCitizens().Count;
                }
                if (num2 < allQuestsByGuild[j].getMaxCitizenCount())
                {
                    selectedQuest = allQuestsByGuild[j];
                    break;
                }
            }
        }
        if (selectedQuest == null && allQuestsByGuild != null)
        {
            if (allQuestsByGuild.Count > 0)
            {
                selectedQuest = allQuestsByGuild[0];
            }
        }
        if (selectedQuest != null)
        {
            this.lobbyMaster.startQuest(selectedQuest);
        }
    }

    /// <summary>
    /// Runs the same three-step search as OnOpenMine, but the test is having at least one citizen.
    /// The chosen quest goes to openQuest rather than startQuest.
    /// </summary>
    private void OnOpenEnemies()
    {
        TutorialTrack track = PlayerProgress.Instance().getQuestTrack();
        TutorialStep selectedQuest = null;
        List<int> allQuestIdByGuild = track.getAllQuestIds(EmbeddedResourceLoader.GetInt(182236));
        if (allQuestIdByGuild != null)
        {
            int i;
            TutorialStep questByGuild;
            for (i = 0; i < allQuestIdByGuild.Count; i++)
            {
                questByGuild = track.getQuest(allQuestIdByGuild[i]);
                if (questByGuild != null)
                {
                    int num = 0;
                    if (questByGuild.getCitizens() != null)
                    {
                        num = questByGuild.getCitizens().Count;
                    }
                    if (num > 0)
                    {
                        selectedQuest = questByGuild;
                        break;
                    }
                }
            }
        }
        List<TutorialStep> allQuestsByGuild = track.getAllQuests();
        if (selectedQuest == null && allQuestsByGuild != null)
        {
            for (int j = 0; j < allQuestsByGuild.Count; j++)
            {
                int num2 = 0;
                if (allQuestsByGuild[j].getCitizens() != null)
                {
                    num2 = allQuestsByGuild[j].getCitizens().Count;
                }
                if (num2 > 0)
                {
                    selectedQuest = allQuestsByGuild[j];
                    break;
                }
            }
        }
        if (selectedQuest == null && allQuestsByGuild != null && allQuestsByGuild.Count > 0)
        {
            selectedQuest = allQuestsByGuild[0];
        }
        if (selectedQuest != null)
        {
            this.lobbyMaster.openQuest(selectedQuest);
        }
    }

    /// <summary>
    /// Opens the navigation pane named by key 7116.
    /// </summary>
    internal void OnCancelClicked()
    {
        this.lobbyMaster.openNavigationPane(SecondaryResourceLoader.GetString(7116));
    }

    /// <summary>
    /// Opens the navigation pane named by key 98895.
    /// </summary>
    internal void OnConfirmClicked()
    {
        this.lobbyMaster.openNavigationPane(SecondaryResourceLoader.GetString(98895));
    }

    /// <summary>
    /// Holds the quest id read by one BindQuestById call. A new holder per call keeps each click
    /// callback tied to its own id.
    /// </summary>
    [Serializable]
    internal sealed class QuestIdHolder
    {
        internal string questId;

        public QuestIdHolder()
        {
        }
    }

    /// <summary>
    /// Holds the rule read by one UpdateRewards call, so that call's submit callback keeps it.
    /// </summary>
    [Serializable]
    internal sealed class QuestHolder
    {
        internal RewardRule quest;

        public QuestHolder()
        {
        }
    }

    /// <summary>
    /// Click target for button1 after BindQuestById. At click time it asks the owner's lobby master
    /// for the stored quest id.
    /// </summary>
    [Serializable]
    internal sealed class QuestIdCallback
    {
        internal DFQuickQuestBar owner;
        internal QuestIdHolder state;

        public QuestIdCallback(DFQuickQuestBar owner, QuestIdHolder state)
        {
            this.owner = owner;
            this.state = state;
        }

        public void RequestQuestId()
        {
            this.owner.lobbyMaster.getQuestFrom(this.state.questId);
        }
    }

    /// <summary>
    /// Click target for the submit code. It reads the rule's target quest id when the button is
    /// clicked, not when it is bound.
    /// </summary>
    [Serializable]
    internal sealed class QuestSubmitCallback
    {
        internal QuestHolder holder;
        internal DFQuickQuestBar owner;

        public QuestSubmitCallback(QuestHolder holder, DFQuickQuestBar owner)
        {
            this.holder = holder;
            this.owner = owner;
        }

        public void OnQuestSubmitted()
        {
            this.owner.lobbyMaster.getQuestFrom(this.holder.quest.getTargetQuestId());
        }
    }
}
