using UnityEngine;

/// <summary>
/// Registers the recruit sub-scenes. The lobby is the root; the auction, the scout and the draft go back to it.
/// </summary>
public class PlayerRecruitSceneManager : TSceneManager<PlayerRecruitSubScene.Type>
{
	public PlayerRecruitSceneManager() : base(null, 4)
	{
	}

	public PlayerRecruitScene scene { get; private set; }

	public bool Initialize(PlayerRecruitScene obj)
	{
		scene = obj;
		if (null == scene)
		{
			Debug.LogError("[PlayerRecruit] scene object is not!");
			return false;
		}

		base.Initialize();

		Add(PlayerRecruitSubScene.Type.Lobby, new PlayerRecruitLobbyScene(scene, true, true));
		Add(PlayerRecruitSubScene.Type.Auction, new PlayerRecruitAuctionScene(scene, false, true));
		Add(PlayerRecruitSubScene.Type.Scout, new PlayerRecruitScoutScene(scene, false, true));
		Add(PlayerRecruitSubScene.Type.PlayerDraft, new PlayerDraftScene(scene, false, true));
		return true;
	}

	public new void Destroy()
	{
		if (scene != null)
		{
			base.Destroy();
			scene = null;
		}
	}

	public bool OnBack()
	{
		PlayerRecruitSubScene menu = currentObject as PlayerRecruitSubScene;
		if (menu != null && menu.OnBack()) return true;
		return Return();
	}
}
