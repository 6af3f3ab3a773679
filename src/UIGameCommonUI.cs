/*
 * Two state-driven screens for waiting phases. GameStartWaitUI shows a mode-specific description
 * during None and StartWait. In network games, GameWaitUI posts a message during Wait that names
 * the opposing team, inning and half, and the message stays until that state exits. Both decide
 * activity from the state in OnEnter and run Apply only if active.
 */
using UnityEngine;

//==============================================================================
// STATE :: GAME START WAIT
//==============================================================================
public class GameStartWaitUI : UIBase, Match.IGameStateUI
{
	[SerializeField] private UILabel label_Desc;

	private Match.GameMode gameMode
	{
		get { return Match.Instance.gameMode; }
	}

	public void Apply()
	{
		if ( label_Desc != null )
		{
			// Modes without a case leave the label text unchanged.
			switch( gameMode )	
			{
			case Match.GameMode.Season : 
				UIUtil.SetLabel(label_Desc, 910326);
				break;

			case Match.GameMode.Versus :
				UIUtil.SetLabel(label_Desc, 910327);
				break;

			case Match.GameMode.TurnVersus :
				UIUtil.SetLabel(label_Desc, 910328);
				break;

			case Match.GameMode.HomerunMode :
				UIUtil.SetLabel(label_Desc, 910329);
				break;

			case Match.GameMode.ClubOccupy : 
				UIUtil.SetLabel(label_Desc, 910378);
				break;
			}
		}
	}




	#region INTERFACE
	
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);

		if ( isActive == false )
		{
			return;
		}

		Apply();
	}

	public void OnUpdate(Match.StateType state)
	{
	}

	public void OnExit(Match.StateType state)
	{
	}

	public void SetActive(Match.StateType state)
	{
		bool bActive = false;

		if ( state == Match.StateType.None || 
				 state == Match.StateType.StartWait )
		{
			bActive = true;
		}

		SetActive(bActive);
	}

	#endregion
}





//==============================================================================
// STATE :: GAME WAIT
//==============================================================================
public class GameWaitUI : UIBase, Match.IGameStateUI
{
	private Match.GameManager gameMgr
	{
		get { return Match.Instance.gameMgr; }
	}

	private Match.GameScore gameScore
	{
		get { return gameMgr.gameInfo.gameScore; }
	}

	private Match.Team offenceTeam
	{
		get { return gameMgr.attackTeam; }
	}
	private Match.Team defenceTeam
	{
		get { return gameMgr.defenseTeam; }
	}

	public void Apply()
	{
		Match.Team enemyTeam = defenceTeam;
		bool bReverse = false;

		// The enemy is the side not flagged as the player's team, and bReverse is true when the
		// player is defending.
		if ( offenceTeam.isMyTeam == true )
		{
			enemyTeam = defenceTeam;
			bReverse = false;
		}
		else
		{
			enemyTeam = offenceTeam;
			bReverse = true;
		}

		// The format gets the team name, the inning number, a half string picked by inningType 0
		// or not, and a string picked by bReverse.
		string str = (Manage.Utility.GetStringFormat(910330, enemyTeam.teamInfo.teamName, 
																			gameScore.inning, Manage.Utility.GetString(( (int)gameScore.inningType == 0 ) ? 910020 : 910021 ),
																			Manage.Utility.GetString(bReverse ? 910072 : 910073)));
		
		// A float.MaxValue duration keeps the message up until MessageUI.Break in OnExit.
		MessageUI.Active(str, float.MaxValue, true);
	}




	#region INTERFACE
	
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);

		if ( isActive == false )
		{
			return;
		}

		Apply();
	}

	public void OnUpdate(Match.StateType state)
	{
	}

	public void OnExit(Match.StateType state)
	{
		// Only leaving Wait clears the message, since Wait is the only state in which this screen
		// can be active.
		if ( state == Match.StateType.Wait )
		{
			MessageUI.Break();
		}
	}

	public void SetActive(Match.StateType state)
	{
		bool bActive = false;

		switch( state )
		{
		case Match.StateType.Wait :
			{
				// Offline games never show this screen.
				bActive = gameMgr.isNetworkGame;
			}
			break;

		default :
			break;
		}

		SetActive(bActive);
	}
	
	#endregion
}
