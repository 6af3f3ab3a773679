/*
 * Routes roulette network traffic. Initialize binds to a RouletteScene and installs OnRecvMessage
 * as the NetworkManager receive handler, and Destroy hands receiving back to GlobalProtocol. Sends
 * are delegated to GProtocol. Replies for lucky info, lucky refresh and lucky ball are parsed by
 * GProtocol and branch on result.server. Code 0 updates the scene through Apply, Adjust or
 * Refresh. Other codes show a message, request the info again, or leave the scene through AppMove.
 * Every other protocol type falls through to GlobalProtocol.
 */
using UnityEngine;
using System;

using Net;
using Manage;

    /// <summary>
    /// Roulette scene protocol class
    /// </summary>
public class RouletteSceneProtocol : IProtocol
{
  private static NetworkCallBack.OnRecvMessage	pe;	                // protocol event handler
  
  /// <summary>
  /// Roulette scene
  /// </summary>
  private RouletteScene scene { get; set; }

  private NetworkManager		    netMgr 		{ get { return Singleton<NetworkManager>.Inst; } }             // Singleton : NetworkManager
  private UserBase 			        userBase 		{ get { return Singleton<UserBase>.Inst; } }  

  /// <summary>
  /// Initialize by interface
  /// </summary>
  /// <param name="obj">scene object</param>
  /// <returns>initialize success</returns>
  public bool Initialize(IScene obj)
  {
    //--[set main scene object]-------------
    scene = obj as RouletteScene;
    // If the object is not a RouletteScene, no handler is installed and the call returns false.
    if (null == scene)
    {
      Debug.LogError("[PROTOCOL] Roulette scene object failed!");
      return false;
    }

    //--[set recv message handling]-----------------
    netMgr.CallBackRecv(OnRecvMessage);
    return true;
  }

  /// <summary>
  /// Destroy protocol
  /// </summary>
  public void Destroy()
  {
    //--[delete scene object]---------
    scene = null;

    // Restores the global handler so that packets arriving after the scene closes no longer reach
    // this object.
    netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
  }


  /// <summary>
  /// OnRecv callback
  /// </summary>
  /// <param name="pType"> divide protocol from server</param>
  /// <param name="reader"> packet read</param>
  public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
  {
    switch (pType)
    {
    case PROTOCOL_TYPE.A_LUCKY_INFO :			                 OnRecv_A_LUCKY_INFO(reader);                  break;
    case PROTOCOL_TYPE.E_LUCKY_REFRESH:                           OnRecv_E_LUCKY_REFRESH(reader);               break;
    case PROTOCOL_TYPE.A_LUCKY_BALL:                              OnRecv_A_LUCKY_BALL(reader);                  break;

    // Protocol types not listed above are still processed by the global handler while this scene
    // is active.
    default:
      GlobalProtocol.OnRecvMessage(pType, reader);
      break;
    }
  }

  //---------------------------------------------------------------------------------------------
	
  //---------------------------------------------------------------------------------------------
  public void OnSend_R_LUCKY_INFO()
  {
    GProtocol.OnSend_R_LUCKY_INFO();
  }

  private void OnRecv_A_LUCKY_INFO(PacketRead reader)
  {
    //--[set to scene]-----------------------
    Net.Result result = GProtocol.OnRecv_A_LUCKY_INFO(reader);

    // Code 0 applies the new data to the scene. Code 1 shows a message and leaves through AppMove.
    // Any other code shows a formatted error that includes the code.
    switch (result.server)
    {
    case 0:
      scene.Apply();
      break;

    case 1:
      MessageUI.Active(936149, -1f, true, false, null);
      AppMove.Action(100, 0);
      break;

    default:
      // The server code is inserted into the format string, so an unknown code such as 7 still
      // produces a visible message.
      MessageUI.Active(Utility.GetStringFormat(936152, new object[] { result.server }), -1f, true, false, null);
      break;
    }
  }   
  //---------------------------------------------------------------------------------------------
  public void OnSend_N_LUCKY_REFRESH(int luckyIdx)
  {
    GProtocol.OnSend_N_LUCKY_REFRESH(luckyIdx);
    Debug.LogWarning("[LUCKYBALL_ADJUST_NOTICE] : OnSend_N_LUCKY_REFRESH");
  }

  private void OnRecv_E_LUCKY_REFRESH(PacketRead reader)
  {
    Debug.LogWarning("[LUCKYBALL_ADJUST_EVENT] : OnRecv_E_LUCKY_REFRESH");
    //--[set to scene]-----------------------
    Net.Result result = GProtocol.OnRecv_E_LUCKY_REFRESH(reader);

    // Code 0 updates the UI and the top money display. Code 1 falls back to a full info request
    // instead of a partial update.
    switch (result.server)
    {
    case 0:
      scene.Adjust();
      MainTopUI.RefreshMyMoney();
      break;

    case 1:
      OnSend_R_LUCKY_INFO();
      break;

    default:
      MessageUI.Active(Utility.GetStringFormat(936152, new object[] { result.server }), -1f, true, false, null);
      break;
    }
  }

  //---------------------------------------------------------------------------------------------
  public void OnSend_R_LUCKY_BALL(int nFree, int nGold, int nLuckyCount)
  {
    GProtocol.OnSend_R_LUCKY_BALL(nFree, nGold, nLuckyCount);
  }
   private void OnRecv_A_LUCKY_BALL(PacketRead reader)
  {
    //--[set to scene]-----------------------
		
    Net.LuckyBallResultInfo luckyResult = new Net.LuckyBallResultInfo();
    // Filled through ref by GProtocol together with luckyResult. It is logged only when positive.
    int nTotalItemDay = 0;
    Net.Result result = GProtocol.OnRecv_A_LUCKY_BALL(reader, ref luckyResult, ref nTotalItemDay);

    switch (result.server)
    {
      case 0:
        scene.Refresh();
        
        // The effect callback runs after the result display. A jackpot then triggers a full info
        // reload, because the jackpot changes roulette state.
        EffectLuckyBallResult.Open(luckyResult.rewardItems, nTotalItemDay, () =>
          {
            if (luckyResult.isJackpot)
            {
              OnSend_R_LUCKY_INFO();
            }
            
          });

				// One log entry for the item-day total when it is positive, plus one per reward
				// item. Example: 3 days and two rewards give a count of 3.
				int nLogInfoCount = 0;
				Log.LogStringUtility sbQueryString = new Log.LogStringUtility();
				if(0 < nTotalItemDay)
				{
					sbQueryString.Add("LuckyBallInfo", nTotalItemDay);
					nLogInfoCount++;
				}

				foreach(Roulette.Reward item in luckyResult.rewardItems)
				{
					sbQueryString.Add("LuckyBallInfo", item.itemID);
					nLogInfoCount++;
				}				
				// Entries are joined with commas under the LuckyBallInfo key and sent with their
				// count.
				Log.LogSystem.OnSend_Roulette_Log(luckyResult.luckyNo, 0, luckyResult.btFree, luckyResult.btJackpot, luckyResult.jackpotGold, sbQueryString.ToString("LuckyBallInfo", Log.LogStringUtility.StringFormat.Comma), nLogInfoCount);

				break;

      case 1:
        MessageUI.Active(936150, -1f, true, false, null);
        break;

      case 2:
        MessageUI.Active(936151, -1f, true, false, null);
        break;

      // Code 3 is handled like code 1 of the info reply: it shows the same message and leaves the
      // scene.
      case 3:
        MessageUI.Active(936149, -1f, true, false, null);
        AppMove.Action(100, 0);
        break;

      default:
        MessageUI.Active(Utility.GetStringFormat(936152, new object[] { result.server }), -1f, true, false, null);
        break;
    }
  }
}
