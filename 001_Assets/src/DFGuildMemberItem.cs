/*
 * Shows one member row of a guild list or a guild hunt list. From a loosely typed member
 * dictionary it fills a portrait, a name, a status text, an elapsed-days text, action buttons and
 * a set of reward widgets. OnInitialize caches the child widgets and wires the invite, kick and
 * manage buttons, whose handlers forward the stored _item to the guild panel. ApplyMemberData, via
 * __n56cb17420d5207f0ff6eedf3, or ShowHuntData then replaces _item and refreshes every widget. The
 * guild panel or the hunt panel must be set before the matching buttons are clicked, because the
 * callbacks read those fields only at click time.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;
using UnityEngine;

[Serializable]
public class DFGuildMemberItem : JObject
{
  /// <summary>
  /// Guild panel that receives the invite, kick, manage, guild-join and reward-click requests. It
  /// is set by SetGuildPanel.
  /// </summary>
  private DFGuildPanel _rootPanel;

  /// <summary>
  /// Hunt panel, used only by the info-button callback that ShowHuntData builds.
  /// </summary>
  private DFGuildHuntPanel _rootPanelHunt;

  private DFHeroPortrait _heroPortrait;

  private JDynamicText _name;

  private JDynamicText _donated;

  private JDynamicText _numMembers;

  private DFButton2 _manage;

  private DFButton2 _invite;

  private DFButton2 _kick;

  private DFButton2 _info;

  /// <summary>
  /// Reward widgets, filled in slot order by the member view. Any slot past the last filled one
  /// loses its callback on each refill.
  /// </summary>
  private DFRewardItem[] _rewardItems;

  /// <summary>
  /// Holds one type string per slot, with the same indices as _rewardItems. The click callback
  /// reads it to tell the guild panel which reward group the slot belongs to.
  /// </summary>
  private string[] _types;

  /// <summary>
  /// Holds the member dictionary from the latest Apply or Show call. Every handler passes this same
  /// reference, so a click after a refill acts on the new member.
  /// </summary>
  private Dictionary<string, object> _item;

  public DFGuildMemberItem()
  {
  }

  /// <summary>
  /// The three action buttons get their callbacks only once, here. The info button and the reward
  /// widgets are rewired on every data call instead, because their callbacks capture per-row
  /// values.
  /// </summary>
  public override void OnInitialize()
  {
    // Each direct cast throws if the object found at that path has another type. The reward
    // lookups below use as and yield null instead.
    _heroPortrait = (DFHeroPortrait) FindByPath(SecondaryResourceLoader.bxs(124039));
    _name = (JDynamicText) FindByPath(SecondaryResourceLoader.bxs(124068));
    _donated = (JDynamicText) FindByPath(SecondaryResourceLoader.bxs(123856));
    _numMembers = (JDynamicText) FindByPath(SecondaryResourceLoader.bxs(145255));
    _manage = (DFButton2) FindByPath(SecondaryResourceLoader.bxs(145412));
    _invite = (DFButton2) FindByPath(SecondaryResourceLoader.bxs(145475));
    _kick = (DFButton2) FindByPath(SecondaryResourceLoader.bxs(145514));
    _info = (DFButton2) FindByPath(SecondaryResourceLoader.bxs(123926));

    _invite.__n1e41fa5a397c649fafed65ef(new VoidCallback(OnFirstActionClicked));

    _kick.__n1e41fa5a397c649fafed65ef(new VoidCallback(OnSecondActionClicked));

    _manage.__n1e41fa5a397c649fafed65ef(new VoidCallback(OnThirdActionClicked));

    // Three slots are filled by path right after the array is allocated.
    _rewardItems = new DFRewardItem[EmbeddedResourceLoader.bxn(114290)];
    _rewardItems[EmbeddedResourceLoader.bxn(114294)] = FindByPath(SecondaryResourceLoader.bxs(145553)) as DFRewardItem;
    _rewardItems[EmbeddedResourceLoader.bxn(114298)] = FindByPath(SecondaryResourceLoader.bxs(145578)) as DFRewardItem;
    _rewardItems[EmbeddedResourceLoader.bxn(114302)] = FindByPath(SecondaryResourceLoader.bxs(145603)) as DFRewardItem;

    // Must follow the allocation of _rewardItems, because it copies that length so both arrays
    // share the same indices.
    _types = new string[_rewardItems.Length];
  }

  public virtual void SetGuildPanel(DFGuildPanel rootPanel)
  {
    _rootPanel = rootPanel;
  }

  public virtual void SetHuntPanel(DFGuildHuntPanel rootPanel)
  {
    _rootPanelHunt = rootPanel;
  }

  /// <summary>
  /// Forwards unchanged to __n56cb17420d5207f0ff6eedf3.
  /// </summary>
  public virtual void ApplyMemberData(Dictionary<string, object> item, bool isLeader, bool isGuildHuntPanel) { __n56cb17420d5207f0ff6eedf3(item, isLeader, isGuildHuntPanel); }

  /// <summary>
  /// Stores the dictionary first, then derives every widget's text, visibility and callback from
  /// it. item must not be null, because the first lookups dereference it directly, before any of
  /// the later null checks.
  /// </summary>
  public virtual void __n56cb17420d5207f0ff6eedf3(Dictionary<string, object> item, bool isLeader, bool isGuildHuntPanel)
  {
    _item = item;

    string memberId = null;

    if (item.ContainsKey(SecondaryResourceLoader.bxs(1837)))
    {
      object memberValue = item[SecondaryResourceLoader.bxs(1837)];
      // A non-string value is coerced with the Boo runtime, so a numeric id still becomes a string
      // instead of failing the cast.
      if (!(memberValue is string))
      {
        memberValue = RuntimeServices.Coerce(memberValue, typeof(string));
      }
      memberId = (string) memberValue;
    }

    string rank = null;

    if (item.ContainsKey(SecondaryResourceLoader.bxs(145628)))
    {
      object rankValue = item[SecondaryResourceLoader.bxs(145628)];
      if (!(rankValue is string))
      {
        rankValue = RuntimeServices.Coerce(rankValue, typeof(string));
      }
      rank = (string) rankValue;
    }

    // Each numeric field starts at a fixed default and is replaced only when its key is present.
    int ilvl = EmbeddedResourceLoader.bxn(114306);

    if (item.ContainsKey(SecondaryResourceLoader.bxs(100520)))
    {
      ilvl = DefaultOptions.cle(item[SecondaryResourceLoader.bxs(100520)]);
    }

    int portraitId = EmbeddedResourceLoader.bxn(114310);

    if (item.ContainsKey(SecondaryResourceLoader.bxs(135003)))
    {
      portraitId = DefaultOptions.cle(item[SecondaryResourceLoader.bxs(135003)]);
    }

    int imembers = EmbeddedResourceLoader.bxn(114314);

    if (item.ContainsKey(SecondaryResourceLoader.bxs(145645)))
    {
      imembers = DefaultOptions.cle(item[SecondaryResourceLoader.bxs(145645)]);
    }

    _heroPortrait.SetPortrait(portraitId);

    string stype = null;

    // The two compared rank values get their localized rank text wrapped between a fixed prefix
    // and suffix. Every other rank, null included, gets the localized text followed by one fixed
    // string.
    if (rank == SecondaryResourceLoader.bxs(140867) || rank == SecondaryResourceLoader.bxs(145676))
    {
      stype = SecondaryResourceLoader.bxs(145699) + LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(145728) + rank) + SecondaryResourceLoader.bxs(145771);
    }
    else 
    {
      stype = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(145728) + rank) + SecondaryResourceLoader.bxs(4);
    }

    // The member count is formatted into a localized pattern and appended, so the status text
    // reads as the rank part followed by the count part.
    string membersFormat = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(145790));
    object[] membersArgs = new object[EmbeddedResourceLoader.bxn(114318)];
    membersArgs[EmbeddedResourceLoader.bxn(114322)] = imembers.ToString();
    stype = stype + String.Format(membersFormat, membersArgs);
    _numMembers.SetText(stype);

    string guildId = null;

    // Unlike the reads above, this one uses as, so a non-string guild id becomes null and the info
    // button takes the else branch below.
    if (item != null && item.ContainsKey(SecondaryResourceLoader.bxs(100558)))
    {
      guildId = item[SecondaryResourceLoader.bxs(100558)] as string;
    }

    // This flag picks the manage button's visibility and the elapsed-days offset. It starts as
    // isLeader, then two rank values and the player's own row replace it with fixed values.
    bool bRemoveMember = isLeader;

    if (rank == SecondaryResourceLoader.bxs(140867) || rank == SecondaryResourceLoader.bxs(145845))
    {
      bRemoveMember = EmbeddedResourceLoader.bxn(114326) != 0;
    }

    // Compares against the current player's id from PlayerProgress. This check runs last, so the
    // player's own row always ends with this value whatever the rank or isLeader.
    if (memberId == PlayerProgress.mbt().__n4bf5122f344554c53bde2ebb().__n68aa2e2ee5dff96e3355e6c7())
    {
      bRemoveMember = EmbeddedResourceLoader.bxn(114330) != 0;
    }

    // Controls the invite and kick buttons only for the rank handled specially below.
    bool nonOwner = isGuildHuntPanel;

    // Starts as zero elapsed time and is overwritten only when a date is present.
    TimeSpan currtime = DateTime.Now - DateTime.Now;

    if (item != null && item.ContainsKey(SecondaryResourceLoader.bxs(145864)) && item[SecondaryResourceLoader.bxs(145864)] != null)
    {
      // Convert.ToDateTime throws on a value it cannot read as a date. TimeSpan.Days truncates, so
      // 2 days 23 hours counts as 2, and a date in the future gives a negative count.
      currtime = DateTime.Now - Convert.ToDateTime(item[SecondaryResourceLoader.bxs(145864)]);

      // Above the threshold the day count fills a localized pattern; at or below it, a fixed
      // localized text is shown instead.
      if (currtime.Days > EmbeddedResourceLoader.bxn(114334))
      {
        _donated.SetText(String.Format(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(145897)), currtime.Days));
      }
      else 
      {
        _donated.SetText(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(145948)));
      }

      _donated.SetVisible(EmbeddedResourceLoader.bxn(114338) != 0);
    }
    else 
    {
      _donated.SetVisible(EmbeddedResourceLoader.bxn(114342) != 0);
    }

    // This rank uses a different name string code, shows invite and kick only when nonOwner is
    // true, and skips the whole reward section below.
    if (rank == SecondaryResourceLoader.bxs(145845))
    {
      string[] nameArgs = new string[EmbeddedResourceLoader.bxn(114346)];
      // The displayed level is GameConfig's value for ilvl plus a fixed offset.
      nameArgs[EmbeddedResourceLoader.bxn(114350)] = (GameConfig.rkb().__n36a9e7f1c95b82ffb99743e0(ilvl) + EmbeddedResourceLoader.bxn(114354)).ToString();
      nameArgs[EmbeddedResourceLoader.bxn(114358)] = memberId;
      _name.SetStringCode(SecondaryResourceLoader.bxs(146001), nameArgs);
      _numMembers.SetVisible(EmbeddedResourceLoader.bxn(114362) != 0);
      _donated.SetVisible(EmbeddedResourceLoader.bxn(114366) != 0);
      _invite.SetVisible(nonOwner);
      _kick.SetVisible(nonOwner);
    }
    else 
    {
      string[] nameArgs = new string[EmbeddedResourceLoader.bxn(114370)];
      nameArgs[EmbeddedResourceLoader.bxn(114374)] = (GameConfig.rkb().__n36a9e7f1c95b82ffb99743e0(ilvl) + EmbeddedResourceLoader.bxn(114378)).ToString();
      nameArgs[EmbeddedResourceLoader.bxn(114382)] = memberId;
      _name.SetStringCode(SecondaryResourceLoader.bxs(135570), nameArgs);
      _numMembers.SetVisible(EmbeddedResourceLoader.bxn(114386) != 0);
      _invite.SetVisible(EmbeddedResourceLoader.bxn(114390) != 0);
      _kick.SetVisible(EmbeddedResourceLoader.bxn(114394) != 0);
    }

    // Both branches set the manage button and move the elapsed-days text by fixed offsets, so that
    // text's layout follows the same flag.
    if (bRemoveMember)
    {
      _manage.SetVisible(EmbeddedResourceLoader.bxn(114398) != 0);
      _donated.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(114402), EmbeddedResourceLoader.bxn(114406)));
    }
    else 
    {
      _manage.SetVisible(EmbeddedResourceLoader.bxn(114410) != 0);
      _donated.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(114414), EmbeddedResourceLoader.bxn(114418)));
    }

    // The callback captures guildId, so a later click asks the guild panel to join the guild from
    // this call.
    if (!String.IsNullOrEmpty(guildId))
    {
      _info.SetVisible(EmbeddedResourceLoader.bxn(114422) != 0);
      _info.__n1e41fa5a397c649fafed65ef(new VoidCallback(delegate
      {
        _rootPanel.RequestGuildJoin(guildId);
      }));
    }
    else 
    {
      _info.SetVisible(EmbeddedResourceLoader.bxn(114426) != 0);
    }

    // rewardCount is the next free slot. Every group below writes from that slot onward and stops
    // at the end of the array.
    int rewardCount = EmbeddedResourceLoader.bxn(114434);
    Dictionary<string, object> itemData = null;
    // The reward section runs for every rank except the one handled specially above.
    if (rank != SecondaryResourceLoader.bxs(145845))
    {
      string[] rewardIds = null;

      // The reward list must be a string[]; any other type becomes null through as, and then no
      // rewards are counted.
      if (item != null && item.ContainsKey(SecondaryResourceLoader.bxs(146068)))
      {
        rewardIds = item[SecondaryResourceLoader.bxs(146068)] as string[];
      }

      int numRewards1 = EmbeddedResourceLoader.bxn(114438);
      int numRewards2 = EmbeddedResourceLoader.bxn(114442);
      int numRewards3 = EmbeddedResourceLoader.bxn(114446);
      int numRewards4 = EmbeddedResourceLoader.bxn(114450);
      int numRewards5 = EmbeddedResourceLoader.bxn(114454);
      int numRewards6 = EmbeddedResourceLoader.bxn(114458);
      int numRewards7 = EmbeddedResourceLoader.bxn(114462);

      if (rewardIds != null)
      {
        // Each recognized reward id adds a fixed step to one of seven counters, matched in reverse
        // order (numRewards7 first). Ids that match none of them are ignored.
        for (int i = EmbeddedResourceLoader.bxn(114466); i < rewardIds.Length; i += EmbeddedResourceLoader.bxn(114498))
        {
          if (rewardIds[i] == SecondaryResourceLoader.bxs(13711))
          {
            numRewards7 += EmbeddedResourceLoader.bxn(114470);
          }
          else if (rewardIds[i] == SecondaryResourceLoader.bxs(146079))
          {
            numRewards6 += EmbeddedResourceLoader.bxn(114474);
          }
          else if (rewardIds[i] == SecondaryResourceLoader.bxs(146090))
          {
            numRewards5 += EmbeddedResourceLoader.bxn(114478);
          }
          else if (rewardIds[i] == SecondaryResourceLoader.bxs(146103))
          {
            numRewards4 += EmbeddedResourceLoader.bxn(114482);
          }
          else if (rewardIds[i] == SecondaryResourceLoader.bxs(146116))
          {
            numRewards3 += EmbeddedResourceLoader.bxn(114486);
          }
          else if (rewardIds[i] == SecondaryResourceLoader.bxs(146129))
          {
            numRewards2 += EmbeddedResourceLoader.bxn(114490);
          }
          else if (rewardIds[i] == SecondaryResourceLoader.bxs(146142))
          {
            numRewards1 += EmbeddedResourceLoader.bxn(114494);
          }
        }
      }

      // Groups fill slots in a fixed order, numRewards1 first and numRewards7 last, so when
      // rewards outnumber slots the later groups are dropped. The break inside each loop stops a
      // group part-way once the slots run out.
      if (numRewards1 > EmbeddedResourceLoader.bxn(114502) && rewardCount < _rewardItems.Length)
      {
        for (int i = EmbeddedResourceLoader.bxn(114506); i < numRewards1; i += EmbeddedResourceLoader.bxn(114554)) {
          if (rewardCount >= _rewardItems.Length) {
            break;
          }
          // Each slot gets its own new dictionary, so filled widgets never share data.
          itemData = new Dictionary<string, object>();
          itemData[SecondaryResourceLoader.bxs(146157)] = EmbeddedResourceLoader.bxn(114510);

          _rewardItems[rewardCount].SetSizeScale(EmbeddedResourceLoader.ste(114514));
          _rewardItems[rewardCount].__nd41ab920863795a707bd1797(itemData);
          _rewardItems[rewardCount].SetPressAlpha(EmbeddedResourceLoader.ste(114518));
          // The horizontal coordinate is a base value minus a fixed step times the slot index, so
          // the slots are laid out at equal spacing.
          _rewardItems[rewardCount].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(114522), EmbeddedResourceLoader.ste(114526),
            EmbeddedResourceLoader.bxn(114530) - EmbeddedResourceLoader.bxn(114534) * rewardCount,
            EmbeddedResourceLoader.bxn(114538)));

          _rewardItems[rewardCount].SetVisible(EmbeddedResourceLoader.bxn(114542) != 0);
          _rewardItems[rewardCount].SetClickable(EmbeddedResourceLoader.bxn(114546) != 0);

          // The slot's type is the same id string this group was counted from, so a click reports
          // the reward by that id.
          _types[rewardCount] = SecondaryResourceLoader.bxs(146142);

          // Must come after _types is set for this slot. The callback reads _types and _item only
          // when clicked.
          this.HandleRewardItemClick(rewardCount);
          rewardCount += EmbeddedResourceLoader.bxn(114550);
        }
      }

      // Same steps as the group above, for numRewards2, continuing from the next free slot.
      if (numRewards2 > EmbeddedResourceLoader.bxn(114558) && rewardCount < _rewardItems.Length)
      {
        for (int i = EmbeddedResourceLoader.bxn(114562); i < numRewards2; i += EmbeddedResourceLoader.bxn(114610)) {
          if (rewardCount >= _rewardItems.Length) {
            break;
          }
          itemData = new Dictionary<string, object>();
          itemData[SecondaryResourceLoader.bxs(146157)] = EmbeddedResourceLoader.bxn(114566);

          _rewardItems[rewardCount].SetSizeScale(EmbeddedResourceLoader.ste(114570));
          _rewardItems[rewardCount].__nd41ab920863795a707bd1797(itemData);
          _rewardItems[rewardCount].SetPressAlpha(EmbeddedResourceLoader.ste(114574));
          _rewardItems[rewardCount].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(114578), EmbeddedResourceLoader.ste(114582),
            EmbeddedResourceLoader.bxn(114586) - EmbeddedResourceLoader.bxn(114590) * rewardCount,
            EmbeddedResourceLoader.bxn(114594)));

          _rewardItems[rewardCount].SetVisible(EmbeddedResourceLoader.bxn(114598) != 0);
          _rewardItems[rewardCount].SetClickable(EmbeddedResourceLoader.bxn(114602) != 0);

          _types[rewardCount] = SecondaryResourceLoader.bxs(146129);

          this.HandleRewardItemClick(rewardCount);
          rewardCount += EmbeddedResourceLoader.bxn(114606);
        }
      }

      // Same steps for numRewards3, with its own itemData key and type string.
      if (numRewards3 > EmbeddedResourceLoader.bxn(114614) && rewardCount < _rewardItems.Length)
      {
        for (int i = EmbeddedResourceLoader.bxn(114618); i < numRewards3; i += EmbeddedResourceLoader.bxn(114666)) {
          if (rewardCount >= _rewardItems.Length) {
            break;
          }
          itemData = new Dictionary<string, object>();
          itemData[SecondaryResourceLoader.bxs(146196)] = EmbeddedResourceLoader.bxn(114622);

          _rewardItems[rewardCount].SetSizeScale(EmbeddedResourceLoader.ste(114626));
          _rewardItems[rewardCount].__nd41ab920863795a707bd1797(itemData);
          _rewardItems[rewardCount].SetPressAlpha(EmbeddedResourceLoader.ste(114630));
          _rewardItems[rewardCount].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(114634), EmbeddedResourceLoader.ste(114638),
            EmbeddedResourceLoader.bxn(114642) - EmbeddedResourceLoader.bxn(114646) * rewardCount,
            EmbeddedResourceLoader.bxn(114650)));

          _rewardItems[rewardCount].SetVisible(EmbeddedResourceLoader.bxn(114654) != 0);
          _rewardItems[rewardCount].SetClickable(EmbeddedResourceLoader.bxn(114658) != 0);

          _types[rewardCount] = SecondaryResourceLoader.bxs(146116);

          this.HandleRewardItemClick(rewardCount);
          rewardCount += EmbeddedResourceLoader.bxn(114662);
        }
      }

      // Same steps for numRewards4.
      if (numRewards4 > EmbeddedResourceLoader.bxn(114670) && rewardCount < _rewardItems.Length)
      {
        for (int i = EmbeddedResourceLoader.bxn(114674); i < numRewards4; i += EmbeddedResourceLoader.bxn(114722)) {
          if (rewardCount >= _rewardItems.Length) {
            break;
          }
          itemData = new Dictionary<string, object>();
          itemData[SecondaryResourceLoader.bxs(146227)] = EmbeddedResourceLoader.bxn(114678);

          _rewardItems[rewardCount].SetSizeScale(EmbeddedResourceLoader.ste(114682));
          _rewardItems[rewardCount].__nd41ab920863795a707bd1797(itemData);
          _rewardItems[rewardCount].SetPressAlpha(EmbeddedResourceLoader.ste(114686));
          _rewardItems[rewardCount].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(114690), EmbeddedResourceLoader.ste(114694),
            EmbeddedResourceLoader.bxn(114698) - EmbeddedResourceLoader.bxn(114702) * rewardCount,
            EmbeddedResourceLoader.bxn(114706)));

          _rewardItems[rewardCount].SetVisible(EmbeddedResourceLoader.bxn(114710) != 0);
          _rewardItems[rewardCount].SetClickable(EmbeddedResourceLoader.bxn(114714) != 0);

          _types[rewardCount] = SecondaryResourceLoader.bxs(146103);

          this.HandleRewardItemClick(rewardCount);
          rewardCount += EmbeddedResourceLoader.bxn(114718);
        }
      }

      // Same steps for numRewards5.
      if (numRewards5 > EmbeddedResourceLoader.bxn(114726) && rewardCount < _rewardItems.Length)
      {
        for (int i = EmbeddedResourceLoader.bxn(114730); i < numRewards5; i += EmbeddedResourceLoader.bxn(114778)) {
          if (rewardCount >= _rewardItems.Length) {
            break;
          }
          itemData = new Dictionary<string, object>();
          itemData[SecondaryResourceLoader.bxs(146227)] = EmbeddedResourceLoader.bxn(114734);

          _rewardItems[rewardCount].SetSizeScale(EmbeddedResourceLoader.ste(114738));
          _rewardItems[rewardCount].__nd41ab920863795a707bd1797(itemData);
          _rewardItems[rewardCount].SetPressAlpha(EmbeddedResourceLoader.ste(114742));
          _rewardItems[rewardCount].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(114746), EmbeddedResourceLoader.ste(114750),
            EmbeddedResourceLoader.bxn(114754) - EmbeddedResourceLoader.bxn(114758) * rewardCount,
            EmbeddedResourceLoader.bxn(114762)));

          _rewardItems[rewardCount].SetVisible(EmbeddedResourceLoader.bxn(114766) != 0);
          _rewardItems[rewardCount].SetClickable(EmbeddedResourceLoader.bxn(114770) != 0);

          _types[rewardCount] = SecondaryResourceLoader.bxs(146090);

          this.HandleRewardItemClick(rewardCount);
          rewardCount += EmbeddedResourceLoader.bxn(114774);
        }
      }

      // Same steps for numRewards6.
      if (numRewards6 > EmbeddedResourceLoader.bxn(114782) && rewardCount < _rewardItems.Length)
      {
        for (int i = EmbeddedResourceLoader.bxn(114786); i < numRewards6; i += EmbeddedResourceLoader.bxn(114834)) {
          if (rewardCount >= _rewardItems.Length) {
            break;
          }
          itemData = new Dictionary<string, object>();
          itemData[SecondaryResourceLoader.bxs(146262)] = EmbeddedResourceLoader.bxn(114790);

          _rewardItems[rewardCount].SetSizeScale(EmbeddedResourceLoader.ste(114794));
          _rewardItems[rewardCount].__nd41ab920863795a707bd1797(itemData);
          _rewardItems[rewardCount].SetPressAlpha(EmbeddedResourceLoader.ste(114798));
          _rewardItems[rewardCount].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(114802), EmbeddedResourceLoader.ste(114806),
            EmbeddedResourceLoader.bxn(114810) - EmbeddedResourceLoader.bxn(114814) * rewardCount,
            EmbeddedResourceLoader.bxn(114818)));

          _rewardItems[rewardCount].SetVisible(EmbeddedResourceLoader.bxn(114822) != 0);
          _rewardItems[rewardCount].SetClickable(EmbeddedResourceLoader.bxn(114826) != 0);

          _types[rewardCount] = SecondaryResourceLoader.bxs(146079);

          this.HandleRewardItemClick(rewardCount);
          rewardCount += EmbeddedResourceLoader.bxn(114830);
        }
      }

      // Same steps for numRewards7, the last group, which gets slots only if the earlier groups
      // left any.
      if (numRewards7 > EmbeddedResourceLoader.bxn(114838) && rewardCount < _rewardItems.Length)
      {
        for (int i = EmbeddedResourceLoader.bxn(114842); i < numRewards7; i += EmbeddedResourceLoader.bxn(114890)) {
          if (rewardCount >= _rewardItems.Length) {
            break;
          }
          itemData = new Dictionary<string, object>();
          itemData[SecondaryResourceLoader.bxs(146262)] = EmbeddedResourceLoader.bxn(114846);

          _rewardItems[rewardCount].SetSizeScale(EmbeddedResourceLoader.ste(114850));
          _rewardItems[rewardCount].__nd41ab920863795a707bd1797(itemData);
          _rewardItems[rewardCount].SetPressAlpha(EmbeddedResourceLoader.ste(114854));
          _rewardItems[rewardCount].SetPosition(new Vector4(EmbeddedResourceLoader.bxn(114858), EmbeddedResourceLoader.ste(114862),
            EmbeddedResourceLoader.bxn(114866) - EmbeddedResourceLoader.bxn(114870) * rewardCount,
            EmbeddedResourceLoader.bxn(114874)));

          _rewardItems[rewardCount].SetVisible(EmbeddedResourceLoader.bxn(114878) != 0);
          _rewardItems[rewardCount].SetClickable(EmbeddedResourceLoader.bxn(114882) != 0);

          _types[rewardCount] = SecondaryResourceLoader.bxs(13711);

          this.HandleRewardItemClick(rewardCount);
          rewardCount += EmbeddedResourceLoader.bxn(114886);
        }
      }
    }

    // Slots not filled by this call get a fixed visibility and a null callback, so clicking one
    // cannot report an earlier member's reward.
    for (int i2 = rewardCount; i2 < _rewardItems.Length; i2 += EmbeddedResourceLoader.bxn(114898))
    {
      _rewardItems[i2].SetVisible(EmbeddedResourceLoader.bxn(114894) != 0);
      _rewardItems[i2].__n1e41fa5a397c649fafed65ef((ICallable) null);
    }

    // When any slot was filled, the info button's visibility is set again, overriding the choice
    // made from guildId.
    if (rewardCount > EmbeddedResourceLoader.bxn(114902))
    {
      _info.SetVisible(EmbeddedResourceLoader.bxn(114906) != 0);
    }
  }

  /// <summary>
  /// Hunt-list variant that fills the same widgets from a member's hunt entry. It always uses the
  /// common name string code, builds a wave-count status text, reads a different date key, sets
  /// fixed button visibility and points the info callback at the hunt panel. item must not be null,
  /// because the first lookups dereference it directly.
  /// </summary>
  public virtual void ShowHuntData(Dictionary<string, object> item)
  {
    _item = item;

    string memberId = null;

    if (item.ContainsKey(SecondaryResourceLoader.bxs(1837)))
    {
      object memberValue = item[SecondaryResourceLoader.bxs(1837)];
      if (!(memberValue is string))
      {
        memberValue = RuntimeServices.Coerce(memberValue, typeof(string));
      }
      memberId = (string) memberValue;
    }

    string rank = null;

    if (item.ContainsKey(SecondaryResourceLoader.bxs(145628)))
    {
      object rankValue = item[SecondaryResourceLoader.bxs(145628)];
      if (!(rankValue is string))
      {
        rankValue = RuntimeServices.Coerce(rankValue, typeof(string));
      }
      rank = (string) rankValue;
    }

    int ilvl = EmbeddedResourceLoader.bxn(114910);

    if (item.ContainsKey(SecondaryResourceLoader.bxs(100520)))
    {
      ilvl = DefaultOptions.cle(item[SecondaryResourceLoader.bxs(100520)]);
    }

    string[] nameArgs = new string[EmbeddedResourceLoader.bxn(114914)];
    nameArgs[EmbeddedResourceLoader.bxn(114918)] = (GameConfig.rkb().__n36a9e7f1c95b82ffb99743e0(ilvl) + EmbeddedResourceLoader.bxn(114922)).ToString();
    nameArgs[EmbeddedResourceLoader.bxn(114926)] = memberId;
    _name.SetStringCode(SecondaryResourceLoader.bxs(135570), nameArgs);

    int portraitId = EmbeddedResourceLoader.bxn(114930);

    if (item.ContainsKey(SecondaryResourceLoader.bxs(135003)))
    {
      portraitId = DefaultOptions.cle(item[SecondaryResourceLoader.bxs(135003)]);
    }

    // Wave count, kept at its fixed default unless its key is present.
    int iwave = EmbeddedResourceLoader.bxn(114934);

    if (item.ContainsKey(SecondaryResourceLoader.bxs(109353)))
    {
      iwave = DefaultOptions.cle(item[SecondaryResourceLoader.bxs(109353)]);
    }

    _heroPortrait.SetPortrait(portraitId);

    string swave = null;
    string waveFormat = LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(145149));
    object[] waveArgs = new object[EmbeddedResourceLoader.bxn(114938)];
    waveArgs[EmbeddedResourceLoader.bxn(114942)] = iwave.ToString();
    // swave starts null, and C# concatenation treats null as empty, so the text begins with the
    // formatted wave count and one fixed string.
    swave = swave + (String.Format(waveFormat, waveArgs) + SecondaryResourceLoader.bxs(4));

    // Uses the same rank check as the member view, but the wrapped text ends with a different
    // fixed string and other ranks get no trailing string.
    if (rank == SecondaryResourceLoader.bxs(140867) || rank == SecondaryResourceLoader.bxs(145676))
    {
      swave = swave + (SecondaryResourceLoader.bxs(145699) + LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(145728) + rank) + SecondaryResourceLoader.bxs(882));
    }
    else 
    {
      swave = swave + LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(145728) + rank);
    }

    _numMembers.SetText(swave);

    string huntGuildId = null;

    if (item != null && item.ContainsKey(SecondaryResourceLoader.bxs(100558)))
    {
      huntGuildId = item[SecondaryResourceLoader.bxs(100558)] as string;
    }

    TimeSpan currtime = DateTime.Now - DateTime.Now;
    // Same elapsed-days logic as the member view, read from a different date key and localized
    // with different patterns.
    if (item != null && item.ContainsKey(SecondaryResourceLoader.bxs(146297)) && item[SecondaryResourceLoader.bxs(146297)] != null)
    {
      currtime = DateTime.Now - Convert.ToDateTime(item[SecondaryResourceLoader.bxs(146297)]);

      if (currtime.Days > EmbeddedResourceLoader.bxn(114946))
      {
        _donated.SetText(String.Format(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(146326)), currtime.Days));
      }
      else 
      {
        _donated.SetText(LocaleSettings.ens().__n2b4c342f5433ebe591a1da77(SecondaryResourceLoader.bxs(146383)));
      }

      _donated.SetVisible(EmbeddedResourceLoader.bxn(114950) != 0);
    }
    else 
    {
      _donated.SetVisible(EmbeddedResourceLoader.bxn(114954) != 0);
    }

    // Invite, kick and manage get fixed visibility here, whatever the rank or player.
    _invite.SetVisible(EmbeddedResourceLoader.bxn(114958) != 0);
    _kick.SetVisible(EmbeddedResourceLoader.bxn(114962) != 0);
    _manage.SetVisible(EmbeddedResourceLoader.bxn(114966) != 0);

    _donated.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(114970), EmbeddedResourceLoader.bxn(114974)));

    // The callback captures huntGuildId and calls _rootPanelHunt, so SetHuntPanel must have run
    // before the button is clicked.
    if (!String.IsNullOrEmpty(huntGuildId))
    {
      _info.SetVisible(EmbeddedResourceLoader.bxn(114978) != 0);
      _info.__n1e41fa5a397c649fafed65ef(new VoidCallback(delegate
      {
        _rootPanelHunt.RequestHunt(huntGuildId);
      }));
    }
    else 
    {
      _info.SetVisible(EmbeddedResourceLoader.bxn(114982) != 0);
    }

    // Every reward slot gets the same fixed visibility and a null callback, so none of them can
    // send a reward request from this view.
    for (int i = EmbeddedResourceLoader.bxn(114986); i < _rewardItems.Length; i += EmbeddedResourceLoader.bxn(114994))
    {
      _rewardItems[i].SetVisible(EmbeddedResourceLoader.bxn(114990) != 0);
      _rewardItems[i].__n1e41fa5a397c649fafed65ef((ICallable) null);
    }
  }

  /// <summary>
  /// Builds the callback for one slot. rewardIndex is captured per call, but _item and _types are
  /// read at click time, so a click sends the member and type from the latest refill.
  /// </summary>
  private void HandleRewardItemClick(int rewardIndex)
  {
    _rewardItems[rewardIndex].__n1e41fa5a397c649fafed65ef(new VoidCallback(delegate
    {
      _rootPanel.SendMemberMessage(_item, _types[rewardIndex]);
    }));
  }

  /// <summary>
  /// Bound to _invite in OnInitialize; passes the current _item to the guild panel.
  /// </summary>
  internal void OnFirstActionClicked()
  {
    _rootPanel.OnInviteRequest(_item);
  }

  /// <summary>
  /// Bound to _kick; passes the current _item to the guild panel.
  /// </summary>
  internal void OnSecondActionClicked()
  {
    _rootPanel.OnKickRequest(_item);
  }

  /// <summary>
  /// Bound to _manage; passes the current _item to the guild panel's __nd1bcdeacc49f8a09eef56ce1.
  /// </summary>
  internal void OnThirdActionClicked()
  {
    _rootPanel.__nd1bcdeacc49f8a09eef56ce1(_item);
  }
}
