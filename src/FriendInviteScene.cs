/*
 * Friend sub-scene for the invite tab: Enter shows the invite UI after the base setup, and Exit
 * hides it before the base teardown.
 */
using System;

public class FriendInviteScene : FriendSubScene
{
	FriendInviteSceneUI ui;

	public FriendInviteScene(FriendScene root) : base(root, Type.Invite)
	{ }
    
	public override void Enter()
	{
		base.Enter();

        this.ui = this.sceneUI.ActiveUI(Type.Invite) as FriendInviteSceneUI;
    }

    public override void Exit()
    {
        this.sceneUI.InActiveUI(Type.Invite);

        base.Exit();
    }
}
