namespace Match
{
	/// <summary>
	/// A single match the user only watches: played live as the hand-played module plays it, with
	/// both sides on the AI. Nothing waits for a tap: the status view moves on by itself and the AI
	/// picks each pitch at once, as in NetViewPlayModule.
	/// </summary>
	public class SingleViewPlayModule : SinglePlayModule
	{
		public override bool Initialize()
		{
			base.Initialize();

			gameMgr.awayTeam.controlType = ControlType.AI;
			gameMgr.homeTeam.controlType = ControlType.AI;

			gameMgr.myTeam.ChangeCaster(gameMgr.isAutoStaffSkill ? StaffSkillCasterType.Auto : StaffSkillCasterType.Manual);
			gameMgr.opTeam.ChangeCaster(StaffSkillCasterType.Auto);

			return true;
		}

		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.SingleView;
		}

		protected override void OnUpdatePlayerStatusView()
		{
			if (timer.Active && autoSkipTime < timer.Time)
			{
				timer.Active = false;
				gameMgr.SetGameState(StateType.PitchAndSteal);
			}
		}

		protected override void OnUpdatePitchAndSteal()
		{
			if (timer.Active)
			{
				timer.Active = false;
				gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();

				gameMgr.OnSelectPitchType();
				gameMgr.SetGameState(StateType.ThrowWait, false);
			}
		}
	}
}
