/// <summary>
/// Invite panel whose overrides only pass through to UIBase.
/// </summary>
public class FriendInviteSceneUI : UIBase
{
	public override void Init()
	{
		base.Init();
	}

	public override bool Shuts()
	{
		return base.Shuts();
	}

	public override void Clear()
	{
		base.Clear();
	}
}
