/*
 * Holds the versus screens, one slot per VersusSubScene.Type. Each Active/Inactive pair uses the
 * number of its type as the slot, together with its prefab path. No pair here uses the MatchFinish
 * or VersusSimul slot.
 */
using System;
/// <summary>
/// Holds the versus screens, one slot a sub-scene type.
/// </summary>
public class VersusSceneUI : UIManager
{
	public override void Init()
	{
		// Allocates the slots before the base setup runs, sized by Type.Max, which is 8.
		NewBases((int)VersusSubScene.Type.Max);
		base.Init();
	}

	public VersusMainSceneUI ActiveVersusMainUI() { return Active<VersusMainSceneUI>((int)VersusSubScene.Type.VersusMain, new UIResc("Versus/VersusMainSceneUI"), gameObject); }
	public void InactiveVersusMainUI() { Inactive<VersusMainSceneUI>((int)VersusSubScene.Type.VersusMain); }

	/// <summary>
	/// Action and simulation share one mode screen.
	/// </summary>
	public VersusModeSceneUI ActiveVersusModeUI() { return Active<VersusModeSceneUI>((int)VersusSubScene.Type.VersusAction, new UIResc("Versus/VersusModeSceneUI"), gameObject); }
	/// <summary>
	/// Must use the VersusAction slot, the same one ActiveVersusModeUI fills, whichever mode is
	/// shown.
	/// </summary>
	public void InactiveVersusModeUI() { Inactive<VersusModeSceneUI>((int)VersusSubScene.Type.VersusAction); }

	public VersusMatchStartSceneUI ActiveMatchStartUI() { return Active<VersusMatchStartSceneUI>((int)VersusSubScene.Type.MatchStart, new UIResc("Versus/VersusMatchStartSceneUI"), gameObject); }
	public void InactiveMatchStartUI() { Inactive<VersusMatchStartSceneUI>((int)VersusSubScene.Type.MatchStart); }

	public VersusMatchResultSceneUI ActiveMatchResultUI() { return Active<VersusMatchResultSceneUI>((int)VersusSubScene.Type.MatchResult, new UIResc("Versus/VersusMatchResultSceneUI"), gameObject); }
	public void InactiveMatchResultUI() { Inactive<VersusMatchResultSceneUI>((int)VersusSubScene.Type.MatchResult); }

	public FriendShipMatchMainUI ActiveFriendMainUI() { return Active<FriendShipMatchMainUI>((int)VersusSubScene.Type.FriendShipMain, new UIResc("Versus/FriendShipMatchMainUI"), gameObject); }
	public void InactiveFriendMainUI() { Inactive<FriendShipMatchMainUI>((int)VersusSubScene.Type.FriendShipMain); }

	public FriendShipMatchResultSceneUI ActiveFriendResultUI() { return Active<FriendShipMatchResultSceneUI>((int)VersusSubScene.Type.FriendShipResult, new UIResc("Versus/FriendShipMatchResultSceneUI"), gameObject); }
	public void InactiveFriendResultUI() { Inactive<FriendShipMatchResultSceneUI>((int)VersusSubScene.Type.FriendShipResult); }
}
