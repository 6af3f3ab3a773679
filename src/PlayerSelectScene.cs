/*
 * Player-select step of team creation. Enter shows the shared PlayerSelectSceneUI, hooks its back
 * and next actions, resets the manager's chosen players and fills the card lists. OnNext allows
 * the move to TeamStaff only when both a pitcher and a batter ID are set, and otherwise shows the
 * matching message.
 */
using UnityEngine;

public class PlayerSelectScene : TeamCreateSubScene {
	PlayerSelectSceneUI		ui;

	public PlayerSelectScene(TeamCreateScene root) : base(root, Type.PlayerSelect) {}

	public override void Enter()
	{
		base.Enter();

		ui	= sceneUI.ActiveUI(Type.PlayerSelect) as PlayerSelectSceneUI;
		ui.onback		= OnBack;
		ui.onnext		= OnNext;

        // Runs before Apply, because Apply rebuilds the cards only while PitcherPlayer is -1.
        TeamCreateManager.Inst.ResetPlayer();
		
		Apply();
	}

	public override void Exit()
	{
		sceneUI.InActiveUI(Type.PlayerSelect);

		base.Exit();
	}

	public void Apply()
    {
        // When a pitcher is already chosen, the message, card creation and UI fill are all
        // skipped.
        if (TeamCreateManager.Inst.PitcherPlayer == -1)
        {
            MessageUI.Active(920022);

            TeamCreateManager.Inst.CreateCard();

			// UI 세팅
			ui.Apply(TeamCreateManager.Inst.BatterList, TeamCreateManager.Inst.PitcherList);
        }
	}

	public void OnBack()
    {
		scene.StateChange(Type.TeamName);
	}
	public void OnNext()
    {
        // The UI also runs these checks, but they are repeated here before the state changes,
        // pitcher first.
        if (TeamCreateManager.Inst.PitcherPlayer == -1)
        {
            MessageUI.Active(920022);
            return;
        }

        if (TeamCreateManager.Inst.BatterPlayer == -1)
        {
			MessageUI.Active(920024);
			return;
		}

        scene.StateChange(Type.TeamStaff);
	}
}
