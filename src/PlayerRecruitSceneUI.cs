/// <summary>
/// Holds the recruit screens, one slot a sub-scene type.
/// </summary>
public class PlayerRecruitSceneUI : UIManager
{
	/// <summary>
	/// Sizes the screen slots to Type.Max, one per sub-scene type, before base.Init runs; every
	/// Active and Inactive call below indexes these slots by the sub-scene type number.
	/// </summary>
	public override void Init()
	{
		NewBases((int)PlayerRecruitSubScene.Type.Max);
		base.Init();
	}

	/// <summary>
	/// Each Active call takes the type's slot, the screen's resource path under PlayerRecruit, and
	/// this gameObject, and returns the typed screen; the scout scene checks that result for null.
	/// </summary>
	public PlayerRecruitLobbySceneUI ActivePlayerRecruitLobbyUI() { return Active<PlayerRecruitLobbySceneUI>((int)PlayerRecruitSubScene.Type.Lobby, new UIResc("PlayerRecruit/PlayerRecruitLobbySceneUI"), gameObject); }
	/// <summary>
	/// Closes the Lobby slot that ActivePlayerRecruitLobbyUI fills.
	/// </summary>
	public void InactivePlayerRecruitMainUI() { Inactive<PlayerRecruitLobbySceneUI>((int)PlayerRecruitSubScene.Type.Lobby); }

	public PlayerRecruitAuctionSceneUI ActivePlayerRecruitAuctionUI() { return Active<PlayerRecruitAuctionSceneUI>((int)PlayerRecruitSubScene.Type.Auction, new UIResc("PlayerRecruit/PlayerRecruitAuctionSceneUI"), gameObject); }
	public void InactivePlayerRecruitAuctionUI() { Inactive<PlayerRecruitAuctionSceneUI>((int)PlayerRecruitSubScene.Type.Auction); }

	public PlayerDraftSceneUI ActivePlayerDraftUI() { return Active<PlayerDraftSceneUI>((int)PlayerRecruitSubScene.Type.PlayerDraft, new UIResc("PlayerRecruit/PlayerDraftSceneUI"), gameObject); }
	public void InactivePlayerDraftUI() { Inactive<PlayerDraftSceneUI>((int)PlayerRecruitSubScene.Type.PlayerDraft); }

	/// <summary>
	/// The scout scene opens this pair in Enter and closes it in Exit.
	/// </summary>
	public PlayerRecruitScoutSceneUI ActivePlayerRecruitScoutUI() { return Active<PlayerRecruitScoutSceneUI>((int)PlayerRecruitSubScene.Type.Scout, new UIResc("PlayerRecruit/PlayerRecruitScoutSceneUI"), gameObject); }
	public void InactivePlayerRecruitScoutUI() { Inactive<PlayerRecruitScoutSceneUI>((int)PlayerRecruitSubScene.Type.Scout); }
}
