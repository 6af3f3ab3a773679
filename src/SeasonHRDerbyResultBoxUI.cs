/*
 * Popup that summarizes derby rounds and the final result. Open activates it through MainUI and
 * calls Apply. Apply stores the callback, fills the round list from hrDerbyMgr.rounds, and sets
 * the result label from resultRound. Closing through OK or back (Shuts) plays a sound, hides the
 * box and passes MsgID.Ok to the callback.
 */
using UnityEngine;

using Manage;

/// \ingroup ui, season[box, common, season]
/// \class <SeasonHRDerbyResultBoxUI>
/// \date 2016/09/28
/// \caption <UI - season > record ddrby round result box
/// \details <Slot Set SUI>
public class SeasonHRDerbyResultBoxUI : UIBase
{
  //--[ui tamplate]-------------------------------
  [SerializeField] private Unit.StringUIs                   unit_strings;
  [SerializeField] private UILabel                          label_result;
  [SerializeField] private GameObject                       root_RoundUIs;

  [SerializeField] private GameObject                       prefab_RoundUIs;

  //--[ui object]---------------------------------
  private HRDerbyRoundUIs                       uiRoundUIs;

  #region [static public]
  /// <summary>
  /// Returns null when MainUI cannot activate the box. In that case Apply is skipped.
  /// </summary>
  public static SeasonHRDerbyResultBoxUI Open(dgMsgInvoke onMsg, bool isAnim)
  {
    SeasonHRDerbyResultBoxUI ui = MainUI.ActiveUI<SeasonHRDerbyResultBoxUI>(UI.SeasonHRDerbyResultBoxUI, new UIResc("Season/SeasonHRDerbyResultBoxUI"));
    if (ui != null)
    {
      ui.Apply(onMsg, isAnim);
    }

    return ui;
  }
  #endregion

  //  Singleton : SeasonManager
  private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
  //  dgMsgInvoke
  private dgMsgInvoke onMessage { get; set; }

  #region override implements
  public override void Init()
  {
    base.Init();

    //  child ui create
    uiRoundUIs = UIBase.MakeUI<HRDerbyRoundUIs>(root_RoundUIs, new UIResc("Match/HRDerbyRoundUIs", prefab_RoundUIs));

    //  title
    SmallBoxBaseFrameUI singleBoxUI = base.GetComponent<SmallBoxBaseFrameUI>();
    if(null != singleBoxUI)
      singleBoxUI.SetTitleString(911710);

    //  
    unit_strings.Apply(0, 911711);
  }

  public override void Clear()
  {
    base.Clear();
  }

  /// <summary>
  /// Back closes the box exactly like pressing OK.
  /// </summary>
  public override bool Shuts()
  {
    OnOk();
    return true;
  }

  #endregion

  //--[ ctrl func ]--
  public void OnOk()
  {
    AppSound.PlayUISound(UIEffectSound.Cancel);
    OnMessage(MsgID.Ok);
  }

  private void OnMessage(MsgID msgID)
  {
    SetActive(false);

    // A null callback is allowed; the box is then only hidden.
    if (onMessage != null)
    {
      onMessage(msgID);
    }
  }

  public void Apply(dgMsgInvoke onMessage, bool isAnim)
  {
    this.onMessage = onMessage;

    SetRounds(seasonMgr.hrDerbyMgr.rounds, isAnim);
    SetResult(seasonMgr.hrDerbyMgr.info.resultRound);
  }

  private void SetRounds(Match.HRDerbyRounds rounds, bool isAnim)
  {
    // Without the round list child, no rounds are shown but the result label is still set.
    if(null == uiRoundUIs)
      return;

    //  round
    if(isAnim)
      uiRoundUIs.ApplyRounds(seasonMgr.hrDerbyMgr.rounds);
    else 
      uiRoundUIs.ApplyRounds(seasonMgr.hrDerbyMgr.rounds, true);
  }

  private void SetResult(int result)
  {
    int msgID = 0;
    UIColor color = CustomColor.Color_20;
    // Rounds 4 and 3 share one text, 2 and 1 each have their own, and any other value, including
    // 0, uses the default. The colour is the same in every case.
    switch(result)
    {
      case 4:
        msgID = 911712;
        color = CustomColor.Color_20;
        break;
      case 3:
        msgID = 911712;
        color = CustomColor.Color_20;
        break;
      case 2:
        msgID = 911713;
        color = CustomColor.Color_20;
        break;
      case 1:
        msgID = 911714;
        color = CustomColor.Color_20;
        break;
      default:
        msgID = 911715;
        color = CustomColor.Color_20;
        break;
    }

    UIUtil.SetLabel(label_result, msgID, color);
  }

}
