/*
 * Shows the details of one watchable match: both teams' stats side by side and a header with game
 * type and inning. Open activates the box and calls Apply, which stores the info and fills the
 * away and home WatchTeamInfo and the header NormalGroupUI. Apply shows a lineup button only for a
 * team with a positive userIndex outside survival mode. Watch clicks go to onWatch; lineup clicks
 * send a lineup request for that team through DataGlobalProtocol.
 */
using UnityEngine;
using System;

//===================================================
//	[[ Naming ]]
//		1. UI = WatchingVersusDetailBox
//===================================================
public class WatchingVersusDetailBoxUI : UIBase
{
	[Serializable]
	public class NormalGroupUI
	{
		[SerializeField] private GameObject root;
		[SerializeField] private UILabel label_GameType;
		[SerializeField] private UILabel label_Inning;

		/// <summary>
		/// Static, so it holds the root of whichever NormalGroupUI ran Init last; SetStaticUI
		/// labels children under it.
		/// </summary>
		private static GameObject static_Root;

		public void Init()
		{
			// This must be set before SetStaticUI, which reads it.
			static_Root = root;
			SetStaticUI();
		}

		public void Apply( WatchDetilInfo vInfo )
		{
			SetGameType( vInfo );
			SetInning( vInfo );
		}

		private void SetGameType( WatchDetilInfo vInfo )
		{
			string text = string.Empty;
			// Outside survival mode, isExercise above 0 picks 912200 over 880003, and versusType
			// above 0 picks 900823 over 900822, joined by a space; survival mode uses 917214
			// alone.
			if( ! vInfo.IsSurvival() ) text = string.Format("{0} {1}",  Manage.Utility.GetString((vInfo.isExercise > 0) ? 912200 : 880003),
																Manage.Utility.GetString(vInfo.versusType > 0 ? 900823 : 900822));
			else					   text = Manage.Utility.GetString(917214);

			UIUtil.SetLabel( label_GameType, text );
		}

		private void SetInning( WatchDetilInfo vInfo )
		{
			UIUtil.SetLabel( label_Inning, Manage.Utility.GetStringFormat(972004, vInfo.nowInning) ); //-- {0}회
		}

		private void SetStaticUI()
		{
			UIUtil.SetLabel( static_Root, "LabelGx_VS",				972003 ); //-- VS
			UIUtil.SetLabel( static_Root, "LabelGx_VersusView",		972002 ); //-- 대회 보기
			UIUtil.SetLabel( static_Root, "Label_ExitName",			972006 ); //-- 나가기
			UIUtil.SetLabel( static_Root, "Label_WatchName",		972005 ); //-- 보기
		}
	}

	[Serializable]
	public class WatchTeamInfo
	{
		[SerializeField] private GameObject root;
		[SerializeField] private UILabel label_TeamName;
		[SerializeField] private UILabel label_ClubName;
		[SerializeField] private UILabel label_Overal;
		[SerializeField] private UILabel label_Survival;
		[SerializeField] private UILabel label_Rank;
		[SerializeField] private UILabel label_Point;
		[SerializeField] private UILabel label_Price;
		[SerializeField] private UILabel label_Win;
		[SerializeField] private UILabel label_Lose;
		[SerializeField] private UILabel label_Draw;
		[SerializeField] private UITexture texture_Emblem;
		[SerializeField] private UITexture texture_TeamTexture;
		[SerializeField] private UISprite sprite_Mask;

		[SerializeField] private UILabel label_Exit;
		[SerializeField] private UILabel label_View;
		/// <summary>
		/// Team from the last Apply; every Set method below reads it, so Apply stores it first.
		/// </summary>
		private WatchTeam team;

		public void Init()
		{
			SetStaticUI();
		}

		public void Apply( WatchTeam teamInfo, bool isAway, bool isSurvival )
		{
			team = teamInfo;
			SetRank( isSurvival );
			SetPoint();
			SetWinningRate();
			SetOVR( isSurvival );

			UIUtil.SetLabel( label_TeamName, team.strTeamName );
			UIUtil.SetLabel( label_ClubName, team.strClubName );
			// The mask is shown only when the team has a club name.
			UIUtil.SetActive( sprite_Mask, !string.IsNullOrEmpty(team.strClubName) );
			// Survival mode shows string 900402 in place of the team price.
			UIUtil.SetLabel( label_Price,	 isSurvival ? Manage.Utility.GetString(900402) : Manage.Utility.GetMoneyText(team.teamPrice) );
			TeamListData data	= TeamListTBL.GetData( team.teamID );
			// The emblem and background texture are set only when the team table has a row for
			// teamID.
			if( data != null )
			{
				UIUtil.SetTexture( texture_Emblem, Manage.Utility.GetTeamEmblemTexture(data.teamLogo_Temp02), false );
				SetTeamTexture( data.teamNo, isAway );
			}
		}

		private void SetRank( bool isSurvival )
		{
			string text = string.Empty;
			// Example: ranking 3 is formatted with 972007; a ranking of 0 or below, or survival
			// mode, shows 900402.
			if( ! isSurvival ) text = ( 0 < team.ranking )	? Manage.Utility.GetStringFormat(972007, team.ranking) : Manage.Utility.GetString(900402);
			else			   text = Manage.Utility.GetString(900402);
			UIUtil.SetLabel( label_Rank, text ); //-- {0}위
		}

		private void SetPoint()
		{
			// Points follow the same rule: only a positive rankingPoint is formatted, otherwise
			// 900402 is shown.
			string text = ( 0 < team.rankingPoint )	? Manage.Utility.GetStringFormat(972008, team.rankingPoint) : Manage.Utility.GetString(900402);
			UIUtil.SetLabel( label_Point, text ); //-- {0}pt
		}

		private void SetWinningRate()
		{
			// A count of zero shows 900402 instead of 0.
			UIUtil.SetLabel( label_Win,	 0 < team.winCount  ? team.winCount.ToString()  : Manage.Utility.GetString(900402) );
			UIUtil.SetLabel( label_Lose, 0 < team.loseCount ? team.loseCount.ToString() : Manage.Utility.GetString(900402) );
			UIUtil.SetLabel( label_Draw, 0 < team.drawCount ? team.drawCount.ToString() : Manage.Utility.GetString(900402) );
		}

		private void SetOVR( bool isSurvival )
		{
			UIUtil.SetLabel( label_Overal, team.teamOVR );
			// teamOVR picks a colour row from TeamOVRShowTBL; without a row the label keeps its
			// current colour.
			TeamOVRShowData data = TeamOVRShowTBL.GetData( team.teamOVR );
			if( data != null ) UIUtil.SetColor( label_Overal, ContentsColorTBL.GetColor( data.colorID ) );

			// Survival mode shows its own label in place of the OVR label.
			UIUtil.SetActive( label_Survival, isSurvival );
			UIUtil.SetActive( label_Overal, !isSurvival );
		}

		private void SetStaticUI()
		{
			UIUtil.SetLabel( root, "LabelGx_OvrDesc",		900912 ); //-- OVR:
			UIUtil.SetLabel( root, "LabelGx_RankDesc",		972001 ); //-- 순위
			UIUtil.SetLabel( root, "LabelGx_PointDesc",		901017 ); //-- 승점
			UIUtil.SetLabel( root, "LabelGx_WinDesc",		970688 ); //-- 승
			UIUtil.SetLabel( root, "LabelGx_LoseDesc",		970690 ); //-- 패
			UIUtil.SetLabel( root, "LabelGx_DrawDesc",		970689 ); //-- 무
			UIUtil.SetLabel( label_Exit,					910041 );
			UIUtil.SetLabel( label_View,					972005 );
		}

		private void SetTeamTexture( int teamID, bool isAway )
		{
			// Away uses the L texture and home the R one; the 0 is literal, so team number 3 loads
			// Texture/Watch/POP_L_BG_03 and team number 12 loads POP_L_BG_012.
			if( isAway ) UIUtil.SetTexture( texture_TeamTexture,  AssetLoader.LoadAsset<Texture2D>( string.Format("Texture/Watch/POP_L_BG_0{0}", teamID ) ) );
			else		 UIUtil.SetTexture( texture_TeamTexture,  AssetLoader.LoadAsset<Texture2D>( string.Format("Texture/Watch/POP_R_BG_0{0}", teamID ) ) );
		}
	}

	public System.Action onWatch;
	public System.Action<int, byte, bool> onUserLineupView;

	[SerializeField] private WatchDetilInfo versusInfo;
	[SerializeField] private WatchTeamInfo team_Away;
	[SerializeField] private WatchTeamInfo team_Home;
	[SerializeField] private NormalGroupUI uiNormalGroup;
	[SerializeField] private UIButton btn_AwayInfo;
	[SerializeField] private UIButton btn_HomeInfo;

	public static WatchingVersusDetailBoxUI Open( WatchDetilInfo versusInfo )
	{
		WatchingVersusDetailBoxUI ui = MainUI.ActiveUI<WatchingVersusDetailBoxUI>( UI.WatchingVersusDetailBoxUI, new UIResc("VersusViewBoxUI/WatchingVersusDetailBoxUI") );
		if( null != ui ) ui.Apply( versusInfo );	
		return ui;
	}

	public override void Init()
	{
		// Init only sets the static labels; team data arrives later through Apply.
		team_Away.Init();
		team_Home.Init();
		uiNormalGroup.Init();
	}

	public override bool Shuts()
	{
		OnClickClose();
		return true;
	}

	public void Apply( WatchDetilInfo vInfo )
	{
		versusInfo = vInfo;
		// The survival flag passed here makes the team parts change how they show rank, price and
		// OVR.
		team_Away.Apply( versusInfo.awayTeam, true, versusInfo.IsSurvival() );
		team_Home.Apply( versusInfo.homeTeam, false, versusInfo.IsSurvival() );
		uiNormalGroup.Apply( versusInfo );
		// Example: an away userIndex of 0, or any survival match, hides the away lineup button.
		UIUtil.SetActive(btn_AwayInfo, versusInfo.awayTeam.userIndex > 0 && !versusInfo.IsSurvival() ? true : false);
		UIUtil.SetActive(btn_HomeInfo, versusInfo.homeTeam.userIndex > 0 && !versusInfo.IsSurvival() ? true : false);
	}

	public void OnClickWatch()
	{
		if( onWatch != null )
		{
			onWatch();
		}
	}

	public void OnClickClose()
	{
		SetActive(false);
	}

	//원정팀정보 보기
	public void OnClickAwayInfo()
	{
		OnLineupView( versusInfo.awayTeam );
	}

	//홈팀정보 보기
	public void OnClickHomeInfo()
	{
		OnLineupView( versusInfo.homeTeam );
	}

	private void OnLineupView( WatchTeam watchInfo)
	{
		// Sends the team's userIndex and division with the VersusAction content type.
		if (versusInfo != null && watchInfo != null)
		{
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(watchInfo.userIndex, watchInfo.division, true, LineupView.ContentsType.VersusAction);
		}
	}
}
