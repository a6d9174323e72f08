/*
 * Drives the top bar of a dungeon screen: OnInitialize caches child widgets by looked-up names and
 * wires the two buttons and the mini chat panel to handlers that forward to the DFDungeonMaster
 * given through SetDungeonMaster. One of three Apply*State methods then sets which panels and
 * controls show, with what alpha, and where and how large the panels are. ApplyPlayerState also
 * stores the StepRecord, so UpdateTexts can fill the header and info texts from it. AddProgress
 * later raises three running counters and refreshes their texts with tweens. OnInitialize must run
 * first, since every other method uses the cached widgets without checking them.
 */
using CompilerGenerated;
using Core;
using System;
using UnityEngine;

[Serializable]
public class DFTop : JObject
{
  /// <summary>
  /// Receives every button and chat callback; it stays null until SetDungeonMaster runs, so a click
  /// before then throws.
  /// </summary>
  private DFDungeonMaster dungeonMaster;
  private JText titleText;
  private DFButton2 mainButton;
  private JSprite mainButtonIcon;
  /// <summary>
  /// Last record passed to ApplyPlayerState; UpdateTexts reads it and does nothing while it is
  /// null.
  /// </summary>
  private StepRecord stepRecord;
  private JObject firstPanel;
  private JObject thirdPanel;
  private JObject secondPanel;
  private JDynamicText headerText;
  private JDynamicText infoText;
  private JDynamicText firstValueText;
  private JDynamicText secondValueText;
  private JDynamicText thirdValueText;
  /// <summary>
  /// Running totals behind the three value texts: ApplyPlayerState resets them from looked-up
  /// numbers and AddProgress adds to them.
  /// </summary>
  private int firstValue;
  private int secondValue;
  private int thirdValue;
  private bool isActive;
  private DFButton2 secondaryButton;
  private DFChattingMiniPanel chattingPanel;

  public DFTop()
  {
  }

  public override void OnInitialize()
  {
    // Each child is found by a name obtained from SecondaryResourceLoader.bxs. A missing child or
    // wrong type leaves the field null for the "as" casts or throws for the direct casts, and
    // later methods do not check.
    this.titleText = this.FindChild(SecondaryResourceLoader.bxs(242220)) as JText;
    this.firstPanel = this.FindChild(SecondaryResourceLoader.bxs(9248));
    this.secondPanel = this.FindChild(SecondaryResourceLoader.bxs(99716));
    this.thirdPanel = this.FindChild(SecondaryResourceLoader.bxs(134042));
    // Value texts are searched under their own panels, so the panel name is looked up again here
    // instead of reusing the cached panel.
    this.firstValueText = (JDynamicText) this.FindChild(SecondaryResourceLoader.bxs(9248)).FindChild(SecondaryResourceLoader.bxs(113238));
    this.secondValueText = (JDynamicText) this.FindChild(SecondaryResourceLoader.bxs(99716)).FindChild(SecondaryResourceLoader.bxs(113257));
    this.thirdValueText = (JDynamicText) this.FindChild(SecondaryResourceLoader.bxs(134042)).FindChild(SecondaryResourceLoader.bxs(242243));
    this.headerText = (JDynamicText) this.FindChild(SecondaryResourceLoader.bxs(242262));
    this.infoText = (JDynamicText) this.FindChild(SecondaryResourceLoader.bxs(242283));
    this.mainButton = this.FindChild(SecondaryResourceLoader.bxs(242306)) as DFButton2;
    // Registers OnMainButtonClicked with the button; the icon is then found beneath the button
    // itself, not under this object.
    this.mainButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(this.OnMainButtonClicked));
    this.mainButtonIcon = (JSprite) this.mainButton.FindChild(SecondaryResourceLoader.bxs(242329));
    this.secondaryButton = (DFButton2) this.FindChild(SecondaryResourceLoader.bxs(121847));
    this.secondaryButton.__n1e41fa5a397c649fafed65ef(new VoidCallback(this.OnSecondaryButtonClicked));
    this.chattingPanel = (DFChattingMiniPanel) this.FindChild(SecondaryResourceLoader.bxs(18182));
    // The chat open and close callbacks move the dungeon panels through the dungeon master.
    this.chattingPanel.SetMessage(SecondaryResourceLoader.bxs(93928), new VoidCallback(this.OnChattingOpened), new VoidCallback(this.OnChattingClosed));
    this.SetForcedUpdate(EmbeddedResourceLoader.bxn(203205) != 0);
  }

  /// <summary>
  /// Must be called before the user can press a button or toggle the chat, because the four
  /// handlers at the end of the class call into this object.
  /// </summary>
  public virtual void SetDungeonMaster(DFDungeonMaster master)
  {
    this.dungeonMaster = master;
  }

  /// <summary>
  /// Callers must pass a non-null record: only the icon choice tests for null, and later lines call
  /// its members directly. The method resets counters, panel visibility and alpha and the value
  /// texts, then picks the layout and control visibility from the record.
  /// </summary>
  public virtual void ApplyPlayerState(StepRecord record)
  {
    this.isActive = EmbeddedResourceLoader.bxn(203209) != 0;
    // Stored before the layout branch so that UpdateTexts, called inside that branch, sees this
    // record.
    this.stepRecord = record;
    this.firstValue = EmbeddedResourceLoader.bxn(203213);
    this.secondValue = EmbeddedResourceLoader.bxn(203217);
    this.thirdValue = EmbeddedResourceLoader.bxn(203221);
    this.firstPanel.SetVisible(EmbeddedResourceLoader.bxn(203225) != 0);
    this.firstPanel.SetAlpha(EmbeddedResourceLoader.bxn(203229));
    this.secondPanel.SetVisible(EmbeddedResourceLoader.bxn(203233) != 0);
    this.secondPanel.SetAlpha(EmbeddedResourceLoader.bxn(203237));
    this.thirdPanel.SetVisible(EmbeddedResourceLoader.bxn(203241) != 0);
    this.thirdPanel.SetAlpha(EmbeddedResourceLoader.bxn(203245));
    // All three value texts are reset to the same looked-up string until AddProgress writes them.
    this.firstValueText.SetText(SecondaryResourceLoader.bxs(1526));
    this.secondValueText.SetText(SecondaryResourceLoader.bxs(1526));
    this.thirdValueText.SetText(SecondaryResourceLoader.bxs(1526));
    this.headerText.SetVisible(EmbeddedResourceLoader.bxn(203249) != 0);
    this.infoText.SetVisible(EmbeddedResourceLoader.bxn(203253) != 0);
    // The icon choice uses the same record type comparison as UpdateTexts; a null record takes the
    // else icon.
    if (record != null && record.__nffe679bb831c95b67dc17819() == SecondaryResourceLoader.bxs(11724))
      this.mainButtonIcon.SetSprite5(SecondaryResourceLoader.bxs(242354));
    else
      this.mainButtonIcon.SetSprite5(SecondaryResourceLoader.bxs(242377));
    // flag marks a second record type. Here it picks the chat send setting and the secondary
    // button offset, and below it forces the second layout.
    bool flag = record.__nffe679bb831c95b67dc17819() == SecondaryResourceLoader.bxs(10274);
    if (flag)
    {
      this.chattingPanel.SetSendEnabled(EmbeddedResourceLoader.bxn(203257) != 0);
      this.secondaryButton.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(203261), EmbeddedResourceLoader.bxn(203265)));
    }
    else
    {
      this.chattingPanel.SetSendEnabled(EmbeddedResourceLoader.bxn(203269) != 0);
      this.secondaryButton.SetOffset(new Vector2(EmbeddedResourceLoader.bxn(203273), EmbeddedResourceLoader.bxn(203277)));
    }
    // The first layout, with texts filled, is used only when the record is not of the flag type
    // and __n4bf5122f344554c53bde2ebb is false. Otherwise the second layout is applied and the
    // header and info texts are not updated.
    if (!flag && !record.__n4bf5122f344554c53bde2ebb())
    {
      this.firstPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(203281), EmbeddedResourceLoader.bxn(203285), EmbeddedResourceLoader.bxn(203289), EmbeddedResourceLoader.bxn(203293)));
      this.firstPanel.SetSize(new Vector4(EmbeddedResourceLoader.bxn(203297), EmbeddedResourceLoader.bxn(203301), EmbeddedResourceLoader.bxn(203305), EmbeddedResourceLoader.bxn(203309)));
      this.secondPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(203313), EmbeddedResourceLoader.bxn(203317), EmbeddedResourceLoader.bxn(203321), EmbeddedResourceLoader.bxn(203325)));
      this.secondPanel.SetSize(new Vector4(EmbeddedResourceLoader.bxn(203329), EmbeddedResourceLoader.bxn(203333), EmbeddedResourceLoader.bxn(203337), EmbeddedResourceLoader.bxn(203341)));
      this.headerText.SetVisible(EmbeddedResourceLoader.bxn(203345) != 0);
      this.infoText.SetVisible(EmbeddedResourceLoader.bxn(203349) != 0);
      this.thirdPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(203353), EmbeddedResourceLoader.bxn(203357), EmbeddedResourceLoader.bxn(203361), EmbeddedResourceLoader.bxn(203365)));
      this.thirdPanel.SetSize(new Vector4(EmbeddedResourceLoader.bxn(203369), EmbeddedResourceLoader.bxn(203373), EmbeddedResourceLoader.bxn(203377), EmbeddedResourceLoader.bxn(203381)));
      this.UpdateTexts();
    }
    else
    {
      this.firstPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(203385), EmbeddedResourceLoader.bxn(203389), EmbeddedResourceLoader.bxn(203393), EmbeddedResourceLoader.bxn(203397)));
      this.firstPanel.SetSize(new Vector4(EmbeddedResourceLoader.bxn(203401), EmbeddedResourceLoader.bxn(203405), EmbeddedResourceLoader.bxn(203409), EmbeddedResourceLoader.bxn(203413)));
      this.secondPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(203417), EmbeddedResourceLoader.bxn(203421), EmbeddedResourceLoader.bxn(203425), EmbeddedResourceLoader.bxn(203429)));
      this.secondPanel.SetSize(new Vector4(EmbeddedResourceLoader.bxn(203433), EmbeddedResourceLoader.bxn(203437), EmbeddedResourceLoader.bxn(203441), EmbeddedResourceLoader.bxn(203445)));
      this.thirdPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(203449), EmbeddedResourceLoader.bxn(203453), EmbeddedResourceLoader.bxn(203457), EmbeddedResourceLoader.bxn(203461)));
      this.thirdPanel.SetSize(new Vector4(EmbeddedResourceLoader.bxn(203465), EmbeddedResourceLoader.bxn(203469), EmbeddedResourceLoader.bxn(203473), EmbeddedResourceLoader.bxn(203477)));
      this.headerText.SetVisible(EmbeddedResourceLoader.bxn(203481) != 0);
      this.infoText.SetVisible(EmbeddedResourceLoader.bxn(203485) != 0);
    }
    // Chat visibility starts from a looked-up default and may be replaced by the player progress
    // checks. It is finally kept only when __n4bf5122f344554c53bde2ebb, as 1 or 0, equals a
    // looked-up number.
    bool showChatting = EmbeddedResourceLoader.bxn(203489) != 0;
    if (PlayerProgress.mbt().__n9c7ab60687139eb2964970da(SecondaryResourceLoader.bxs(11008)))
    {
      // A nonzero start value is replaced by whether __n4bf5122f344554c53bde2ebb, as 1 or 0,
      // equals the looked-up number. For example, a true result gives 1, which shows the button
      // only if that number is also 1.
      int showSecondary = EmbeddedResourceLoader.bxn(203493);
      if (showSecondary != 0)
        showSecondary = (record.__n4bf5122f344554c53bde2ebb() ? 1 : 0) == EmbeddedResourceLoader.bxn(203497) ? 1 : 0;
      this.secondaryButton.SetVisible(showSecondary != 0);
      showChatting = EmbeddedResourceLoader.bxn(203501) != 0;
    }
    else
    {
      // Without the first progress entry the secondary button visibility is fixed, and only the
      // second progress key can change the chat default.
      this.secondaryButton.SetVisible(EmbeddedResourceLoader.bxn(203505) != 0);
      if (PlayerProgress.mbt().__n9c7ab60687139eb2964970da(SecondaryResourceLoader.bxs(131553)))
        showChatting = EmbeddedResourceLoader.bxn(203509) != 0;
    }
    if (showChatting)
      showChatting = (record.__n4bf5122f344554c53bde2ebb() ? 1 : 0) == EmbeddedResourceLoader.bxn(203513);
    // The main button shows only when __n4bf5122f344554c53bde2ebb, as 1 or 0, equals the looked-up
    // number.
    this.mainButton.SetVisible((record.__n4bf5122f344554c53bde2ebb() ? 1 : 0) == EmbeddedResourceLoader.bxn(203517));
    this.chattingPanel.SetVisible(showChatting);
    // Hands the mini panel to the shared DFChattingPanel when one is returned; this is skipped
    // otherwise.
    if (DFChattingPanel.GetInstance())
      DFChattingPanel.GetInstance().SetChattingMiniPanel(this.chattingPanel);
  }

  /// <summary>
  /// Fills the header and info texts from stepRecord and returns at once when it is null. Both
  /// branches build the header string code from a looked-up prefix followed by the record's
  /// __nef6cbd2161eaea7943ce8693 value, e.g. prefix "P" and value 3 give "P3".
  /// </summary>
  public virtual void UpdateTexts()
  {
    if (this.stepRecord == null)
      return;
    if (this.stepRecord.__nffe679bb831c95b67dc17819() == SecondaryResourceLoader.bxs(11724))
    {
      this.headerText.SetStringCode(SecondaryResourceLoader.bxs(16984) + this.stepRecord.__nef6cbd2161eaea7943ce8693());
      // The argument array size and slot index are both looked-up numbers. The slot gets the
      // record value plus a looked-up offset, turned into text.
      string[] infoArgs = new string[EmbeddedResourceLoader.bxn(203521)];
      infoArgs[EmbeddedResourceLoader.bxn(203525)] = (this.stepRecord.__n2e79bce0ab075da3ea0aaa8a() + EmbeddedResourceLoader.bxn(203529)).ToString();
      this.infoText.SetStringCode(SecondaryResourceLoader.bxs(17602), infoArgs);
    }
    else
    {
      // This branch passes two info arguments and two header arguments; the second info argument
      // is used as is, while the other three get looked-up offsets.
      string[] infoArgs = new string[EmbeddedResourceLoader.bxn(203533)];
      infoArgs[EmbeddedResourceLoader.bxn(203537)] = (this.stepRecord.__nab897fbdedfa502b2d839b6a() + EmbeddedResourceLoader.bxn(203541)).ToString();
      infoArgs[EmbeddedResourceLoader.bxn(203545)] = this.stepRecord.__n4a64a107f0cb32536e5bce6c().ToString();
      this.infoText.SetStringCode(SecondaryResourceLoader.bxs(242400), infoArgs);
      string headerCode = SecondaryResourceLoader.bxs(242431) + this.stepRecord.__nef6cbd2161eaea7943ce8693();
      string[] headerArgs = new string[EmbeddedResourceLoader.bxn(203549)];
      headerArgs[EmbeddedResourceLoader.bxn(203553)] = (this.stepRecord.__ne77b9a9ae9e30b0dbdb6f510() + EmbeddedResourceLoader.bxn(203557)).ToString();
      headerArgs[EmbeddedResourceLoader.bxn(203561)] = (this.stepRecord.__n452ba1ddef80246c48be7690() + EmbeddedResourceLoader.bxn(203565)).ToString();
      this.headerText.SetStringCode(headerCode, headerArgs);
    }
  }

  /// <summary>
  /// Sets a fixed layout for the result state: the icon, panel and button visibility, positions,
  /// sizes and the text and chat visibility all come from looked-up values. stepRecord and the
  /// three counters are left as they were.
  /// </summary>
  public virtual void ApplyResultState(SessionRecord record)
  {
    this.isActive = EmbeddedResourceLoader.bxn(203569) != 0;
    this.mainButtonIcon.SetSprite5(SecondaryResourceLoader.bxs(242377));
    this.firstPanel.SetVisible(EmbeddedResourceLoader.bxn(203573) != 0);
    this.secondPanel.SetVisible(EmbeddedResourceLoader.bxn(203577) != 0);
    this.thirdPanel.SetVisible(EmbeddedResourceLoader.bxn(203581) != 0);
    this.secondaryButton.SetVisible(EmbeddedResourceLoader.bxn(203585) != 0);
    this.firstPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(203589), EmbeddedResourceLoader.bxn(203593), EmbeddedResourceLoader.bxn(203597), EmbeddedResourceLoader.bxn(203601)));
    this.firstPanel.SetSize(new Vector4(EmbeddedResourceLoader.bxn(203605), EmbeddedResourceLoader.bxn(203609), EmbeddedResourceLoader.bxn(203613), EmbeddedResourceLoader.bxn(203617)));
    this.secondPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(203621), EmbeddedResourceLoader.bxn(203625), EmbeddedResourceLoader.bxn(203629), EmbeddedResourceLoader.bxn(203633)));
    this.secondPanel.SetSize(new Vector4(EmbeddedResourceLoader.bxn(203637), EmbeddedResourceLoader.bxn(203641), EmbeddedResourceLoader.bxn(203645), EmbeddedResourceLoader.bxn(203649)));
    this.thirdPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(203653), EmbeddedResourceLoader.bxn(203657), EmbeddedResourceLoader.bxn(203661), EmbeddedResourceLoader.bxn(203665)));
    this.thirdPanel.SetSize(new Vector4(EmbeddedResourceLoader.bxn(203669), EmbeddedResourceLoader.bxn(203673), EmbeddedResourceLoader.bxn(203677), EmbeddedResourceLoader.bxn(203681)));
    this.headerText.SetVisible(EmbeddedResourceLoader.bxn(203685) != 0);
    this.infoText.SetVisible(EmbeddedResourceLoader.bxn(203689) != 0);
    this.chattingPanel.SetVisible(EmbeddedResourceLoader.bxn(203693) != 0);
  }

  /// <summary>
  /// Follows the same steps as ApplyResultState with its own set of looked-up values, again leaving
  /// stepRecord and the counters unchanged.
  /// </summary>
  public virtual void ApplyChangeState(TutorialTrack track)
  {
    this.isActive = EmbeddedResourceLoader.bxn(203697) != 0;
    this.mainButtonIcon.SetSprite5(SecondaryResourceLoader.bxs(242377));
    this.firstPanel.SetVisible(EmbeddedResourceLoader.bxn(203701) != 0);
    this.secondPanel.SetVisible(EmbeddedResourceLoader.bxn(203705) != 0);
    this.thirdPanel.SetVisible(EmbeddedResourceLoader.bxn(203709) != 0);
    this.secondaryButton.SetVisible(EmbeddedResourceLoader.bxn(203713) != 0);
    this.firstPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(203717), EmbeddedResourceLoader.bxn(203721), EmbeddedResourceLoader.bxn(203725), EmbeddedResourceLoader.bxn(203729)));
    this.firstPanel.SetSize(new Vector4(EmbeddedResourceLoader.bxn(203733), EmbeddedResourceLoader.bxn(203737), EmbeddedResourceLoader.bxn(203741), EmbeddedResourceLoader.bxn(203745)));
    this.secondPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(203749), EmbeddedResourceLoader.bxn(203753), EmbeddedResourceLoader.bxn(203757), EmbeddedResourceLoader.bxn(203761)));
    this.secondPanel.SetSize(new Vector4(EmbeddedResourceLoader.bxn(203765), EmbeddedResourceLoader.bxn(203769), EmbeddedResourceLoader.bxn(203773), EmbeddedResourceLoader.bxn(203777)));
    this.thirdPanel.SetPosition(new Vector4(EmbeddedResourceLoader.bxn(203781), EmbeddedResourceLoader.bxn(203785), EmbeddedResourceLoader.bxn(203789), EmbeddedResourceLoader.bxn(203793)));
    this.thirdPanel.SetSize(new Vector4(EmbeddedResourceLoader.bxn(203797), EmbeddedResourceLoader.bxn(203801), EmbeddedResourceLoader.bxn(203805), EmbeddedResourceLoader.bxn(203809)));
    this.headerText.SetVisible(EmbeddedResourceLoader.bxn(203813) != 0);
    this.infoText.SetVisible(EmbeddedResourceLoader.bxn(203817) != 0);
    this.chattingPanel.SetVisible(EmbeddedResourceLoader.bxn(203821) != 0);
  }

  public virtual void CheckTarget()
  {
  }

  /// <summary>
  /// Each amount is applied only when it is greater than its own looked-up threshold. The first
  /// counter animates its text, the other two set their text at once, and every applied panel gets
  /// an offset tween.
  /// </summary>
  public virtual void AddProgress(int firstAmount, int secondAmount, int thirdAmount)
  {
    if (firstAmount > EmbeddedResourceLoader.bxn(203825))
    {
      this.firstValueText.ClearEffects();
      // The tween is built with the old value before firstValue is raised, so it runs from old to
      // new: with firstValue 10 and firstAmount 5 it counts from 10 to 15, and firstValue ends at
      // 15.
      this.firstValueText.AddEffect(new DynamicTextTween(SecondaryResourceLoader.bxs(79), this.firstValue, this.firstValue + firstAmount, EmbeddedResourceLoader.ste(203829), EmbeddedResourceLoader.bxn(203833) != 0));
      this.firstPanel.AddEffect(new OffsetTween(EmbeddedResourceLoader.bxn(203837), EmbeddedResourceLoader.ste(203841)));
      this.firstValue += firstAmount;
    }
    if (secondAmount > EmbeddedResourceLoader.bxn(203845))
    {
      // Effects on the text are cleared before its value is written directly below, with no tween.
      this.secondValueText.ClearEffects();
      this.secondPanel.AddEffect(new OffsetTween(EmbeddedResourceLoader.bxn(203849), EmbeddedResourceLoader.ste(203853)));
      this.secondValue += secondAmount;
      this.secondValueText.SetText(this.secondValue.ToString());
    }
    // Returning here ends the method, so any step added after this point runs only when the third
    // amount passes its threshold.
    if (thirdAmount <= EmbeddedResourceLoader.bxn(203857))
      return;
    this.thirdValue += thirdAmount;
    this.thirdValueText.SetText(this.thirdValue.ToString());
    this.thirdPanel.AddEffect(new OffsetTween(EmbeddedResourceLoader.bxn(203861), EmbeddedResourceLoader.ste(203865)));
  }

  /// <summary>
  /// These accessors return the cached widgets; they are null before OnInitialize runs.
  /// </summary>
  public virtual JObject GetThirdPanel()
  {
    return this.thirdPanel;
  }

  public virtual JObject GetFirstPanel()
  {
    return this.firstPanel;
  }

  public virtual JObject GetSecondPanel()
  {
    return this.secondPanel;
  }

  public virtual DFButton2 GetMainButton()
  {
    return this.mainButton;
  }

  /// <summary>
  /// The button and chat handlers registered in OnInitialize each forward straight to
  /// dungeonMaster.
  /// </summary>
  internal void OnMainButtonClicked()
  {
    this.dungeonMaster.ShowRequestError();
  }

  internal void OnSecondaryButtonClicked()
  {
    this.dungeonMaster.ToggleLock();
  }

  internal void OnChattingOpened()
  {
    this.dungeonMaster.NudgePanels();
  }

  internal void OnChattingClosed()
  {
    this.dungeonMaster.ResetPanelPositions();
  }
}
