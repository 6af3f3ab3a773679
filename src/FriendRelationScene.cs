/// <summary>
/// Sub-scene for the relation tab. Enter activates its UI, binds the UI's callbacks to handlers
/// that send the matching friend request through sceneProtocol, and fills the list. Exit
/// deactivates the UI.
/// </summary>
public class FriendRelationScene : FriendSubScene
{
	FriendRelationSceneUI		ui;

	public FriendRelationScene( FriendScene root ) : base(root, Type.relation ) { }

	public override void	Enter()
	{
		base.Enter();

		ui = sceneUI.ActiveUI(FriendSubScene.Type.relation) as FriendRelationSceneUI;
		ui.onCancel			= OnCancel;
		ui.onAccept			= OnAccept;
		ui.onDelete			= OnDelete;
		ui.onRequest		= OnRequest;
		ui.onRefresh		= OnRefresh;

		Apply();
	}

	public FriendRelationSceneUI.Type		GetType()
	{
		// Reports which tab is currently toggled on in the UI.
		return ui.GetType();
	}

	public override void	Exit()
	{
		sceneUI.InActiveUI(FriendSubScene.Type.relation);

		base.Exit();
	}

	public void			Apply()
	{
		if(ui != null)
			ui.Apply();
	}

	void OnCancel(FriendData data)
	{
		sceneProtocol.OnSend_R_FRIEND_REQUEST_CANCEL(data.friendDivision, data.friendIndex);
	}

	void OnAccept(FriendData data)
	{
		sceneProtocol.OnSend_R_FRIEND_CONFIRM(data.friendDivision, data.friendIndex);
	}

	void OnDelete(FriendData data)
	{
		sceneProtocol.OnSend_R_FRIEND_REQUEST_DENY(data.friendDivision, data.friendIndex);
	}


	void OnRequest(FriendData data)
	{
		sceneProtocol.OnSend_R_FRIEND_REQUEST(data.friendName);
	}

	void OnRefresh()
	{
		sceneProtocol.OnSend_R_FRIEND_LIST();
	}
}
