/*
 * Holds the versus flow while a finished match's result is awaited. Enter reports an exit status
 * to the server, shows a waiting overlay and locks the game result packet. Exit unlocks the packet
 * and hides the overlay.
 */
using UnityEngine;

using Versus;
using Match;

public class VersusMatchFinishScene : VersusSubScene
{
    bool isBreakTime = false;

	public VersusMatchFinishScene( VersusScene root ) : base( root, VersusSubScene.Type.MatchFinish )
	{
	}

	public override void Enter()
	{
		base.Enter();
		sceneProtocol.OnSend_N_MATCH_STATUS(MatchStatus.Exit);

		WaitingUI.Active(true, true, null);

        Packet.Lock(PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);
	}

	public override void Exit()
	{
        // Unlocking mirrors the lock in Enter, so every exit path releases the result packet.
        Packet.Unlock(PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);

		WaitingUI.Active(false, true, null);
		base.Exit();
	}

	public override bool OnBack()
	{
		return true;
	}
}
