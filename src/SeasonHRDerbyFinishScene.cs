/*
 * Season subscene that settles unresolved home run derby rounds and then asks the server to end
 * the derby. Enter runs OnFinish, which walks each round number up to noMaxRound. For each round
 * it steps the play index from 1 until GetRound returns null, and simulates results for rounds
 * without one. The end request is sent only when every settled round succeeds. Otherwise it logs
 * an error and pauses the editor. Back is always consumed.
 */
using UnityEngine;

using Manage;


/// \ingroup ui, season
/// \class <SeasonHRDerbyFinishScene>
/// \date 2016/06/16
/// \caption <Scene - season record gambling finish>
/// \details <subscene of season scene>
public class SeasonHRDerbyFinishScene : SeasonSubScene
{
  //---------------------------------------------------------------------------------------------
  private Season.HRDerbyManager hrDerbyMgr { get { return seasonMgr.hrDerbyMgr; } }

  #region constructor
  public SeasonHRDerbyFinishScene(SeasonScene root)
    : base(root, Type.HRDerbyFinish)
  { }
  #endregion

  #region SeasonSubScene callback

  //--[ Initialize ]--------------------------------------
  public override void Enter()
	{
		base.Enter();

		// The end request depends on every unresolved round settling without failure.
		if(OnFinish())
			sceneProtocol.OnSend_R_SEASON_HRDERBY_END();
		else
		{
			Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", "SeasonHRDerbyFinishScene" );
			Debug.Break();
		}
	}
	
	//  on back check
	public override bool OnBack()
	{
		// Back is always consumed, so the player cannot leave this step.
		return true;
	}


	//--[ Terminate ]---------------------------------------
	public override void Exit()
	{
		base.Exit();
	}
  //-----------------------------------------------------------------------------------------
  #endregion

  #region private function
  private bool OnFinish()
  {
    //  ready check
    bool isReady = true;

    //  call 
    for(int i = 0; i < hrDerbyMgr.info.noMaxRound; i++)
    {
      // The play index restarts at 1 for each round number.
      int playIndex = 1;
      Match.HRDerbyRound round = null;
      do
      {
        // The post-increment walks (1,1), (1,2) and so on for i = 0, stopping at the first index
        // that has no round.
        round = hrDerbyMgr.rounds.GetRound(i + 1, playIndex++);
        if(round != null && !round.isResult)
        {
          // isReady starts true and is combined with AND, so it becomes false when any OnResult
          // fails.
          isReady &= OnResult(round);
        }
      } while(round != null);
    }

    return isReady;
  }

  private bool OnResult(Match.HRDerbyRound hrRound)
  {
    // A round that is not valid fails the whole finish and pauses the editor.
    if(!hrRound.isValid)
    {
      Debug.LogErrorFormat("!!!--ERROR--!!! : {0}({1},{2})", "SeasonHRDerbyFinishScene", hrRound.noRound, hrRound.playIndex);
      Debug.Break();
      return false;
    }

    //  away dummy simulate
    int awayHomerun = 0;
    float awayHomerunDistance = 0.0f;
    // The away total is written only if the simulation succeeds. Otherwise awayHomerun stays 0 for
    // the tie check.
    if(Season.HRDerbyManager.GetSimulResult(seasonInfo.seasonLevel, hrRound.awayPlayer.player, out awayHomerun, out awayHomerunDistance, false))
      hrRound.awayPlayer.SetHomerun(awayHomerun, awayHomerunDistance, 0, 0);

    //  home dummy simulate
    int homeHomerun = 0;
    float homeHomerunDistance = 0.0f;
    if(Season.HRDerbyManager.GetSimulResult(seasonInfo.seasonLevel, hrRound.homePlayer.player, out homeHomerun, out homeHomerunDistance, false))
    {
      // draw free
      if(homeHomerun == awayHomerun)
        homeHomerun++;
      hrRound.homePlayer.SetHomerun(homeHomerun, homeHomerunDistance, 0, 0);
    }

    hrRound.OnResult();
    hrDerbyMgr.rounds.SetPlayer(hrRound);

    // A user-controlled round still gets results, but it returns false, which makes OnFinish fail.
    return (!hrRound.isUserCtrl)? true : false;
  }

  #endregion

}
