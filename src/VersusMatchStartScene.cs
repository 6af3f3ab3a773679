/*
 * Counts down before a match and sends the buff item request when the count reaches zero. Enter
 * resets the timer to seven seconds and clears the sent flag. Execute counts only while the match
 * status is None, Buff or Wait, so the countdown pauses in any other status.
 */
using UnityEngine;

public class VersusMatchStartScene : VersusSubScene
{
	bool  isPacketSend = false;

	public VersusMatchStartScene(VersusScene root)
		: base(root, VersusSubScene.Type.MatchStart)
	{
	}

	public VersusMatchStartSceneUI matchSceneUI	{ get; private set; }  
	public float currStartTime { get; private set; }


	// 콜백
	public override void Enter()
	{ 
		base.Enter();
		isPacketSend = false;

		currStartTime = 7.0f;

		matchSceneUI = sceneUI.ActiveMatchStartUI();
		if (matchSceneUI != null)
		{
			matchSceneUI.Apply();
			matchSceneUI.RefreshTime(currStartTime);
		}
	}

	public override void Execute()
	{	
		base.Execute();

		if(versusMgr.matchStatus == Match.MatchStatus.None || versusMgr.matchStatus == Match.MatchStatus.Buff || versusMgr.matchStatus == Match.MatchStatus.Wait)
		{
			if(isPacketSend)
			{
				return;
			}

			currStartTime -= Time.deltaTime;
			matchSceneUI.RefreshTime(currStartTime);

			// isPacketSend makes the request go out once, and the timer can end slightly below
			// zero by the last frame's delta. At 60 frames a second, the seven seconds take about
			// 420 frames.
			if(currStartTime <= 0.0f)
			{
				sceneProtocol.OnSend_N_MATCH_BUFFITEM();
	
				isPacketSend = true;
			}
		}
	}

	public override void Exit() 
	{
		matchSceneUI = null;
		sceneUI.InactiveMatchStartUI();
		base.Exit();
	}

    /// <summary>
    /// The back press is always consumed here and only shows a message.
    /// </summary>
    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MessageUI.Active(912031, 1.0f); // 정상적으로 완료한 경기는 뒤로 돌아갈 수 없습니다.
        return true;
    }
}
