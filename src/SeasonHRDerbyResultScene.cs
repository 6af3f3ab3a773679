/*
 * Season subscene that shows the derby outcome. Enter shows the result panel, opens the animated
 * result box and clears isOpenRoster. The panel's action sets the season to Playing and switches
 * to SeasonMain. Exit hides the panel and clears derby data from SeasonManager. Back only plays a
 * sound and shows a message.
 */
using UnityEngine;


/// \ingroup ui, season
/// \class <SeasonHRDerbyResultScene>
/// \date 2016/09/26
/// \caption <Scene - season record gambling result>
/// \details <subscene of season scene>

public class SeasonHRDerbyResultScene : SeasonSubScene
{
  //---------------------------------------------------------------------------------------------
  //--[result ui]--
  private SeasonHRDerbyResultSceneUI hrDerbyResultUI { get; set; }
  
  #region constructor
  public SeasonHRDerbyResultScene(SeasonScene root)
    : base(root, Type.HRDerbyResult)
  { }
  #endregion

  #region SeasonSubScene callback

  //--[ Initialize ]--------------------------------------
  public override void Enter()
  {
    base.Enter();

    hrDerbyResultUI = sceneUI.ActiveHRDerbyResultUI();
    if(hrDerbyResultUI != null)
    {
      hrDerbyResultUI.onAction       = OnNextPage;
      hrDerbyResultUI.Apply(seasonMgr);
    }

    // Opened without a callback, so closing the box only hides it.
    SeasonHRDerbyResultBoxUI.Open(null, true);

    seasonMgr.isOpenRoster = false;
  }

  //  on back check
  public override bool OnBack()
  {
    AppSound.PlayUISound(UIEffectSound.Cancel);
    MessageUI.Active(910978, -1f, true, false, null);

    return true;
  }

  //--[ Terminate ]---------------------------------------
  public override void Exit()
  {
    base.Exit();

    sceneUI.InactiveHRDerbyResultUI();
    // Derby data is cleared on exit, after the panel is hidden.
    seasonMgr.ClearHomerunDerby();
  }
  //-----------------------------------------------------------------------------------------
  #endregion

  #region private callback
  private void OnNextPage()
  {
    seasonMgr.OnStatus(SeasonStatus.Playing);
    sceneMgr.ChangeState(Type.SeasonMain);
  }
  #endregion
}
