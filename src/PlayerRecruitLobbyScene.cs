/*
 * Lobby sub-scene of player recruiting: Enter activates the lobby UI, wires its callbacks, shows
 * the bottom bar and sends the lobby info request, and the button types the UI reports choose the
 * next sub-scene.
 */
using Net;

public class PlayerRecruitLobbyScene : PlayerRecruitSubScene
{
	private PlayerRecruitLobbySceneUI			mainSceneUI = null;

	public PlayerRecruitLobbyScene( PlayerRecruitScene root, bool bRootScene, bool bBackScene )
		: base( root, Type.Lobby, bRootScene, bBackScene )
	{
	}

	public override void Enter()
	{
		base.Enter();

		mainSceneUI = sceneUI.ActivePlayerRecruitLobbyUI();
		if( null != mainSceneUI )
		{
			mainSceneUI.onClickScene	= OnClickButton;
			mainSceneUI.onClickBack		= OnBack;
		}

		MainBottomUI.Active( MainBottomUI.Type.Default,
		                     Manage.Utility.GetString( 933093 ) );

		sceneProtocol.OnSend_R_RECRUIT_LOBBY_INFO();
	}

	public override void Execute()
	{
		base.Execute();
	}

	public override void Exit()
	{
		base.Exit();

		mainSceneUI		= null;

		sceneUI.InactivePlayerRecruitMainUI();
	}

	public override bool OnBack()
	{
		return false;
	}

	/// <summary>
	/// Does nothing once Exit has run, since Exit clears mainSceneUI.
	/// </summary>
	public void ApplyLobby()
	{
		if( this.mainSceneUI != null )
		{
			mainSceneUI.Apply();
		}
	}


	#region	UI_Event


	public void OnClickButton( PlayerRecruitLobbySceneUI.ButtonType type )
	{
		switch( type )
		{
		case PlayerRecruitLobbySceneUI.ButtonType.Auction:
			sceneMgr.Change( Type.Auction, true );
			break;

		case PlayerRecruitLobbySceneUI.ButtonType.Scout:
			sceneMgr.Change( Type.Scout, true );
			break;

		// Piece sends a piece info request and leaves the sub-scene unchanged, unlike the other
		// three, which switch sub-scene.
		case PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece:
			sceneProtocol.OnSend_R_PIECE_INFO();
			break;

		case PlayerRecruitLobbySceneUI.ButtonType.PlayerDraft:
			sceneMgr.Change( Type.PlayerDraft, true );
			break;
		}
	}


	#endregion
}
