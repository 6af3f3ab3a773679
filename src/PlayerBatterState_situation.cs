/*
 * Animator callbacks for the batter's situation clips: admission, walk, hit by pitch, strikeout,
 * the home run trot base by base, the walk-off celebrations and the runner's lead. Most classes
 * only hash their clip names and, on leaving their sub-state machine, pass control back through
 * SetAtkSituation for this player's role. The home run trot shares state through
 * PlayerBatterStateHR, which each base's sub-machine finds with FindStateMachine. The 1B entry
 * decides isTurnAround from the score, each base teleports the batter and picks a clip variant,
 * and home picks a solo or multi-run ending that may bring a teammate or runner in to react. The
 * chosen variant reaches the animator through the nSituationDetailType parameter.
 */
using System;
using UnityEngine;
using Match;
//Merged class
//Only stateMachine class by itself

//공격(Atk)
//공격 타자(BATTER)
//공격 타자(상황-SITUATION)의 승리등판(B_ADMISSION)
public class PlayerBatterStateAdmission : PlayerStateMachineBase
{
	/// <summary>
	/// Fifteen stretch clips; the loop adds 1 to the index, so i = 0 maps to STRETCH_1 and i = 14
	/// to STRETCH_15.
	/// </summary>
	int[] m_nMotionStretch;

	public PlayerBatterStateAdmission()
		: base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_ADMISSION";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);

		m_nMotionStretch = new int[15];
		for(int i=0 ; i<m_nMotionStretch.Length ; i++)
			m_nMotionStretch[i] = AddHash(string.Format("STRETCH_{0}", i+1));
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
			return;

		this.ShadowUpdateChecker(stateInfo.fullPathHash);

		//달리기 효과 봉인

		Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false);
		// Run effects for this role are switched off on entry, once with the two-argument overload
		// and once with an extra false argument.
		Match.Instance.gameMgr.playerMgr.runnerMgr.SetActiveRunEffect(m_Player.playerRole, false, false);
	}

	//공격(Atk) - 상황(SITUATION)
	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;

		// Leaving the situation sub-machine returns the role to attack situation handling; the
		// walk, hit-by-pitch, strikeout, home-plate and walk-off classes below do the same on
		// exit.
		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole);
	}
}

//공격(Atk)
//공격 타자(BATTER)
//공격 타자(상황-SITUATION)의 사구(B_BB)
public class PlayerBatterStateBB : PlayerStateMachineBase
{
	/// <summary>
	/// Hash of BB_1, the only walk clip whose exit and movement are handled.
	/// </summary>
	int BB_1;

	public PlayerBatterStateBB()
		: base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_BB";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);
		this.BB_1 = AddHash("BB_1");
	}

	//공격(Atk) - 상황(SITUATION)
	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;
		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole);
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
			return;

		// When the walk clip ends, the bats are hidden and the player is snapped to the clip's
		// last root position, so SetLinearMoveAny starts where the animation left off and heads to
		// first base with moveTime 8.
		if(BB_1 == stateInfo.fullPathHash)
		{
			m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
			m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);
			m_Player.SetPosition(animator.rootPosition, true, false);

			//BB 후 1루로
			m_Player.aiAttack.moveTime = 8f;
			m_Player.aiAttack.SetLinearMoveAny(m_Player.GetPosition(), Match.Utility.GetBasePos(1));
		}
	}

	public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
		{
			animator.gameObject.transform.position = animator.rootPosition;
		}
		else
		{
			// Only BB_1 follows root motion while a player is attached.
			if(BB_1 == stateInfo.fullPathHash)
			{
				m_Player.SetPosition(animator.rootPosition, true, false);
			}
		}
	}
}

//공격(Atk)
//공격 타자(BATTER)
//공격 타자(상황-SITUATION)의 사구(B_HBP)
public class PlayerBatterStateHBP : PlayerStateMachineBase
{
	public PlayerBatterStateHBP()
		: base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_HBP";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);

		this.AddHash("HBP_1");
	}

	//공격(Atk) - 상황(SITUATION)
	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;
		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole);
	}
}

//공격(Atk)
//공격 타자(BATTER)
//공격 타자(상황-SITUATION)의 적시타(B_HR)
public class PlayerBatterStateHR : PlayerStateMachineBase
{
	/// <summary>
	/// Shared by the per-base HR sub-machines: isTurnAround is set on entering 1B and read at 3B
	/// and home, and useCoach is read at 3B.
	/// </summary>
	public bool useCoach = false;
	public bool isTurnAround = false;

	public PlayerBatterStateHR()
		: base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_HR";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);
	}

	/// <summary>
	/// Teleports the batter to base nBase (1 to 3 from the callers shown) facing Euler zero,
	/// passing false, false to SetPosition, unlike the true used while following root motion.
	/// </summary>
	public void SetPosition(int nBase)
	{
		if(null == m_Player)
			return;

		m_Player.playerObject.transform.rotation = Quaternion.Euler(Vector3.zero);;
		Vector3 position = Match.Utility.GetBasePos(nBase);
		m_Player.SetPosition(position, false, false);
	}
}

//공격(Atk)
//공격 타자(BATTER)
//공격 타자(상황-SITUATION)
//공격 타자(적시타 - HR)의 1루(1B)
public class PlayerBatterStateHR1B : PlayerStateMachineBase
{
	public PlayerBatterStateHR1B()
		: base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_HR.1B";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);

		this.AddHash("HR_1B_NORMAL_1");
		this.AddHash("HR_1B_NORMAL_2");
		this.AddHash("HR_1B_WITH_COACH");
	}

	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;
		
		// Every base sub-machine fetches the same PlayerBatterStateHR by path; if it is missing
		// they return before setting position, camera or clip.
		PlayerBatterStateHR SITUATION_HR_POSITION = m_Player.FindStateMachine<PlayerBatterStateHR>("ATTACKER.SITUATION.B_HR");
		if(null == SITUATION_HR_POSITION)
			return;

		int teamScore = (m_Player.isHomeTeam ? Match.Instance.gameMgr.gameInfo.homeScore : Match.Instance.gameMgr.gameInfo.awayScore); 
		int otherTeamScore = (m_Player.isHomeTeam ? Match.Instance.gameMgr.gameInfo.awayScore : Match.Instance.gameMgr.gameInfo.homeScore); 
		int scoreLimit = (Match.Instance.gameMgr.playerMgr.runnerMgr.runnerCount + 1);			//주자 + 현재 타자(batter)
		// Turn-around needs the team not ahead while teamScore plus runners plus the batter
		// exceeds the opponent: with 2 to 4 and two runners, scoreLimit is 3 and 2 + 3 = 5 > 4, so
		// it is set; at 5 to 4 it is not, since the team already leads.
		if(teamScore <= otherTeamScore && teamScore + scoreLimit > otherTeamScore)
			SITUATION_HR_POSITION.isTurnAround = true;

		SITUATION_HR_POSITION.SetPosition(1);
		Match.Instance.gameMgr.gameCamera.ActiveCamera(CameraType.HomeRun_base1);
		int selected = 0;
		// A 50 percent roll sets detail type 1 or 2.
		if(Match.Utility.CheckRandomPer100(50f))
			selected = 1;
		else
			selected = 2;
		m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), selected);
	}
}

//공격(Atk)
//공격 타자(BATTER)
//공격 타자(상황-SITUATION)
//공격 타자(적시타 - HR)의 2루(2B)
public class PlayerBatterStateHR2B : PlayerStateMachineBase
{
	public PlayerBatterStateHR2B()
		: base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_HR.2B";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);

		this.AddHash("HR_2B_NORMAL_1");
		this.AddHash("HR_2B_NORMAL_2");
	}

	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;
		
		PlayerBatterStateHR SITUATION_HR_POSITION = m_Player.FindStateMachine<PlayerBatterStateHR>("ATTACKER.SITUATION.B_HR");
		if(null == SITUATION_HR_POSITION)
			return;
		
		SITUATION_HR_POSITION.SetPosition(2);
		Match.Instance.gameMgr.gameCamera.ActiveCamera(CameraType.HomeRun_base2);
		int selected = 0;
		// The same coin flip as first base: detail type 1 or 2.
		if(Match.Utility.CheckRandomPer100(50f))
			selected = 1;
		else
			selected = 2;
		m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), selected);
	}
}

//공격(Atk)
//공격 타자(BATTER)
//공격 타자(상황-SITUATION)
//공격 타자(적시타 - HR)의 3루(3B)
public class PlayerBatterStateHR3B : PlayerStateMachineBase
{
	public PlayerBatterStateHR3B()
		: base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_HR.3B";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);

		this.AddHash("HR_3B_NORMAL");
		this.AddHash("HR_3B_WITH_COACH_1");
		this.AddHash("HR_3B_WITH_COACH_2");
		this.AddHash("HR_3B_TURN_AROUND");
	}

	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;
		
		PlayerBatterStateHR SITUATION_HR_POSITION = m_Player.FindStateMachine<PlayerBatterStateHR>("ATTACKER.SITUATION.B_HR");
		if(null == SITUATION_HR_POSITION)
			return;
		
		SITUATION_HR_POSITION.SetPosition(3);
		Match.Instance.gameMgr.gameCamera.ActiveCamera(CameraType.HomeRun_base3);
		int selected = 0;
		// Priority is useCoach, then isTurnAround, then the plain case: coach gives 2 or 3 and
		// turn-around gives 1 or 4, each at 50 percent, otherwise always 1.
		if(SITUATION_HR_POSITION.useCoach)
		{
			if(Match.Utility.CheckRandomPer100(50f))
				selected = 2;
			else
				selected = 3;
		}
		else if(SITUATION_HR_POSITION.isTurnAround)
		{
			if(Match.Utility.CheckRandomPer100(50f))
				selected = 1;
			else
				selected = 4;
		}
		else
		{
			selected = 1;
		}
		m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), selected);
	}
}

//공격(Atk)
//공격 타자(BATTER)
//공격 타자(상황-SITUATION)
//공격 타자(적시타 - HR)의 홈(HB)
public class PlayerBatterStateHRHB : PlayerStateMachineBase
{
	/// <summary>
	/// The teammate or runner pulled into the home celebration, kept so OnStateMachineExit can
	/// deactivate it again.
	/// </summary>
	Player situationPlayer = null;

	public PlayerBatterStateHRHB()
		: base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_HR.HB";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);

		this.AddHash("HR_HB_SOLO_NORMAL_1");
		this.AddHash("HR_HB_SOLO_NORMAL_2");
		this.AddHash("HR_HB_SOLO_NORMAL_3");
		this.AddHash("HR_HB_SOLO_TURN_AROUND_1");
		this.AddHash("HR_HB_SOLO_TURN_AROUND_2");
		this.AddHash("HR_HB_MULTI_WITH_NEXT");
		this.AddHash("HR_HB_MULTI_WITH_PREV_1");
		this.AddHash("HR_HB_MULTI_WITH_PREV_2");
	}

	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;
		
		PlayerBatterStateHR SITUATION_HR_POSITION = m_Player.FindStateMachine<PlayerBatterStateHR>("ATTACKER.SITUATION.B_HR");
		if(null == SITUATION_HR_POSITION)
			return;

		// Reset on each entry so the exit only deactivates a player chosen during this entry.
		situationPlayer = null;

		m_Player.SetPosition(Match.Utility.GetBasePos(4), false, false);
		// The direction follows the runner count: 0 runners plays HomeRun_Score1 and 3 runners
		// HomeRun_Score4; any other count falls to default and plays Score1.
		switch(Match.Instance.gameMgr.playerMgr.runnerMgr.runnerCount)
		{
		case 0:
		default:
			Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score1);
			break;
		case 1:
			Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score2);
			break;
		case 2:
			Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score3);
			break;
		case 3:
			Match.Instance.gameMgr.PlayDirection(IngameDirectionType.HomeRun_Score4);
			break;
		}

		int selected = 0;
		// A solo home run picks 4 or 5 when turning around, otherwise 1 or 3; Random.Range(0, 100)
		// returns 0 to 99, so < 50 is an even split.
		if(Match.Instance.gameMgr.playerMgr.runnerMgr.runnerCount == 0)
		{
			if(SITUATION_HR_POSITION.isTurnAround)
			{
				if(Match.Utility.CheckRandomPer100(50f))
					selected = 4;
				else
					selected = 5;
			}
			else
			{
				int randomValue = UnityEngine.Random.Range(0, 100);
				if(randomValue < 50)
					selected = 1;
				else
					selected = 3;
			}
		}
		else
		{
			// With runners, 0 to 33 gives 6, 34 to 66 gives 7 and 67 to 99 gives 8, roughly a
			// third each.
			int randomValue = UnityEngine.Random.Range(0, 100);
			if(randomValue < 34)
				selected = 6;
			else if(randomValue < 67)
				selected = 7;
			else
				selected = 8;

			switch(selected)
			{
			case 6:
				Match.Player player = null;
				// The next batter in order, wrapping after index 8: curBattingOrder 8 gives look
				// 9, which exceeds schLimit and becomes 0.
				int look = (Match.Instance.gameMgr.attackTeam.curBattingOrder + 1);
				int schLimit = 8;
				if(schLimit < look)
					look = 0;

				player = Match.Instance.gameMgr.attackTeam.batters[look];

				if(null != player)
				{
					//라인에 아무도 없을 경우, aiAttack가 null임..
					if(null == player.aiAttack)
					{
						// A next batter without aiAttack falls back to detail 1 and breaks out of
						// the switch with no reacting player.
						situationPlayer = null;
						selected = 1;
						break;
					}
					// situationPlayer is set before SetReactPlayer, which reads it to place this
					// player on home plate facing Euler zero.
					situationPlayer = player;
					SetReactPlayer();
					player.SetActive(true);
					// The teammate's own animator is driven into situation 10, detail 1, by
					// trigger.
					player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationType.ToString(), 10);
					player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), 1);
					player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSituation.ToString(), true, 1);
				}
				break;
			case 7:
			case 8:
				//1루/2루/3루 주자 우선순위
				PlayerAIAttack raceRunner = null;
				//1루
				if(null == (raceRunner = Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B)))
				{
					//2루
					if(null == (raceRunner = Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B)))
					{
						//3루
						raceRunner = Match.Instance.gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
					}
				}

				// The first occupied base from first to third supplies the runner; with none
				// found, selected stays 7 or 8 but no one reacts. SetSituation gets detail 2 for 7
				// and 3 for 8.
				if(null != raceRunner)
				{
					situationPlayer = raceRunner.m_Player;
					SetReactPlayer();
					raceRunner.m_Player.SetActive(true);
					Singleton<GameGlobal>.Inst.playerMgr.runnerMgr.SetSituation(raceRunner.m_Player.playerRole, 10, (selected == 7 ? 2 : 3), true);
				}
				break;
			}
		}

		// The batter's detail type is written last, so the fallback to 1 made above takes effect.
		m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSituationDetailType.ToString(), selected);
	}

	//공격(Atk) - 상황(SITUATION)
	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;

		// Only a player activated on entry is hidden again before control returns to attack
		// situation handling.
		if(situationPlayer != null)
			situationPlayer.SetActive(false);

		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole);
	}

	void SetReactPlayer()
	{
		// Returns early when there is no reacting player or it has no playerObject, since the
		// rotation needs one.
		if(situationPlayer == null || (situationPlayer != null && null == situationPlayer.playerObject))
			return;

		situationPlayer.playerObject.transform.rotation = Quaternion.Euler(Vector3.zero);
		Vector3 position = Match.Utility.GetBasePos(4);
		situationPlayer.SetPosition(position, false, false);
	}
}

//공격(Atk)
//공격 타자(BATTER)
//공격 타자(상황-SITUATION)의 삼진(B_SO)
public class PlayerBatterStateSO : PlayerStateMachineBase
{
	public PlayerBatterStateSO()
		: base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.B_SO";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);

		this.AddHash("SO_1");
	}

	//공격(Atk) - 상황(SITUATION)
	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;
		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole);
	}
}

//공격(Atk)
//공격 타자(BATTER)
//공격 타자(상황-SITUATION)의 극적 끝내기(WALKOFF_HIT)
public class PlayerBatterStateWalkOff_HIT : PlayerStateMachineBase
{
	/// <summary>
	/// _hash is the one ceremony clip whose exit calls OnWalkOff_ATK; the six numbered variants are
	/// registered, but their hashes are not kept.
	/// </summary>
	int _hash;

	public PlayerBatterStateWalkOff_HIT()
		: base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.WALKOFF_HIT";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);
		
		_hash = AddHash("R_good_bye_hit_ceremony");

		for(int i=1 ; i<=6 ; i++)
		{			
			AddHash(string.Format("R_good_bye_hit_ceremony_{0}p", i));
		}
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
			return;
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
			return;

		// OnWalkOff_ATK gets 1 here, while the walk-off homer passes -1 when its third-base clip
		// ends.
		if(_hash == stateInfo.fullPathHash)
		{
			Match.Instance.gameMgr.playerMgr.OnWalkOff_ATK(false, true, 1);
			return;
		}
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null != m_Player)
		{
			// On each frame with a player, root position is copied to the GameObject and the
			// shadow refreshed, so these clips move by root motion.
			animator.gameObject.transform.position = animator.rootPosition;
			m_Player.UpdateShadow();
		}
	}

	//공격(Atk) - 상황(SITUATION)
	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;
		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole);
	}
}

//공격(Atk)
//공격 타자(BATTER)
//공격 타자(상황-SITUATION)의 극적 끝내기(WALKOFF_HOMERUN)
public class PlayerBatterStateWalkOff_HOMERUN : PlayerStateMachineBase
{
	int base1b;
	int base2b;
	int base3b;

	public PlayerBatterStateWalkOff_HOMERUN()
	: base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.WALKOFF_HOMERUN";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);

		this.base1b = AddHash("BASE_1");
		this.base2b = AddHash("BASE_2");
		this.base3b = AddHash("BASE_3");
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
			return;

		// Each BASE_n clip snaps the player to base n facing Euler zero and cuts to that base's
		// home run camera; BASE_3 uses the walk-off runner camera given playerBody instead.
		if(this.base1b == stateInfo.fullPathHash)
		{
			m_Player.SetPosition(Match.Utility.GetBasePos(1), false, false);
			m_Player.playerObject.transform.rotation = Quaternion.Euler(Vector3.zero);
			Match.Instance.gameMgr.gameCamera.ActiveCamera(CameraType.HomeRun_base1);
			return;
		}
		else if(this.base2b == stateInfo.fullPathHash)
		{
			m_Player.SetPosition(Match.Utility.GetBasePos(2), false, false);
			m_Player.playerObject.transform.rotation = Quaternion.Euler(Vector3.zero);
			Match.Instance.gameMgr.gameCamera.ActiveCamera(CameraType.HomeRun_base2);
			return;
		}
		else if(this.base3b == stateInfo.fullPathHash)
		{
			m_Player.SetPosition(Match.Utility.GetBasePos(3), false, false);
			m_Player.playerObject.transform.rotation = Quaternion.Euler(Vector3.zero);

			Match.Instance.gameMgr.gameCamera.ActiveCamera(CameraType.GameEnd_Good_Bye_homerun_Runer, false, m_Player.playerBody);
			return;
		}
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
			return;

		// The walk-off is reported only when BASE_3 ends.
		if(this.base3b == stateInfo.fullPathHash)
		{
			Match.Instance.gameMgr.playerMgr.OnWalkOff_ATK(false, true, -1);
			return;
		}
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null != m_Player)
		{
			animator.gameObject.transform.position = animator.rootPosition;
			m_Player.UpdateShadow();
		}
	}

	//공격(Atk) - 상황(SITUATION)
	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;
		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole);
	}
}

//공격(Atk)
//공격 타자(BATTER)
//공격 타자(상황-SITUATION)의 홈런일 경우 (WALKOFF_RUN)
public class PlayerBatterStateWalkOff_RUN : PlayerStateMachineBase
{
	public PlayerBatterStateWalkOff_RUN()
		: base()
	{
		this.m_szHashPath = "ATTACKER.SITUATION.WALKOFF_RUN";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);
		
		this.AddHash("R_good_bye_homerun_ceremony");

		for(int i=1 ; i<=6 ; i++)
		{			
			AddHash(string.Format("R_good_bye_homerun_ceremony_{0}p", i));
		}
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
			return;
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
			return;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null != m_Player)
		{
			// The same per-frame root motion and shadow update as the other walk-off classes.
			animator.gameObject.transform.position = animator.rootPosition;
			m_Player.UpdateShadow();
		}
	}

	//공격(Atk) - 상황(SITUATION)
	public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;
		Singleton<GameGlobal>.Inst.playerMgr.SetAtkSituation(m_Player.playerRole);
	}
}

//공격(Atk)
//공격 주자(Runner)
//공격 주자(리드)
public class PlayerRunnerStateLead : PlayerStateMachineBase
{
	int[] mLead;

	public PlayerRunnerStateLead()
		: base()
	{
		this.m_szHashPath = "ATTACKER.RUNNER.R_LEAD";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);
		
		this.mLead = new int[2];
		// These hashes come straight from Animator.StringToHash of GetHashPath rather than
		// AddHash; both LEAD_ADD and LEAD_BACK end by repositioning the foot step.
		this.mLead[0] = Animator.StringToHash(GetHashPath("LEAD_ADD"));
		this.mLead[1] = Animator.StringToHash(GetHashPath("LEAD_BACK"));
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
			return;
		
		if(Array.IndexOf(mLead, stateInfo.fullPathHash) != -1)
		{
			m_Player.RepositionFootStep();
			return;
		}
	}

	public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
		{
			// Without a player only the GameObject follows root motion; with one, this callback
			// moves nothing.
			animator.gameObject.transform.position = animator.rootPosition;
		}
	}
}
