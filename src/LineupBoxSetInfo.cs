using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Selection and view state for a lineup box. Roster number and lineup type persist in PlayerPrefs
/// keyed by the contents type name, so each screen keeps its own choice.
/// </summary>
public class LineupBoxSetInfo
{
	public enum SelectType : int
	{
		None = 0,
		Only , // 선택 가능 - Only
		OnlyToggle, // 선택 가능 - Only ( ID 비교후 동일 할때는 selPlayers 가 Null )
		Multy , // 선택 가능 - 해당 Box가 Open되면 바로 SelectMode
		MultyToggle, // 선텍 가능 - 해당 Box가 Open되면 바로 SelectMode ( ID 비교후 동일 할때는 selPlayers 제외 )
	};

	public enum LineupType : int
	{
		Pitcher	= 0x00,
		Batter	= 0x01,
		Staff	= 0x02,
	};
	public LineupView.ContentsType contentsType		{ get; private set; }
	public string regName						{ get { return contentsType.ToString(); } }

	public int rosterNo		{
		// Defaults to roster 1 when nothing is stored yet.
		get { return PlayerPrefs.GetInt(string.Format("{0}_LineupView_Roster", regName), 1); }
		private set { PlayerPrefs.SetInt(string.Format("{0}_LineupView_Roster", regName), value); }
	}

	public List<int> selPlayers	{ get; private set; }

	public bool isSelPlayer
	{
		get {
					if(0 < selPlayers.Count) {
						return true;
					}
					return false;
			}
	}

	public int starterNo			{ get; private set; }
	public LineupType lineupType	{
		get { return (LineupType)PlayerPrefs.GetInt(string.Format("{0}_LineupView_LineupType", regName), (int)LineupType.Pitcher); }
		private set { PlayerPrefs.SetInt(string.Format("{0}_LineupView_LineupType", regName), (int)value); }
	}
	public bool isPitcherType	{
		get {
				if(LineupType.Pitcher == lineupType) {
					return true;
				}
				return false;
			}
	} //Pitcher 가 true, Batter or Staff가 False.
	public bool isDH			{
		// Keyed by roster number, not by screen, so screens showing the same roster share the DH
		// choice. Defaults to DH on.
		get { return PlayerPrefs.GetInt(string.Format("{0}_LineupView_DH", rosterNo), 1) == 0 ? false : true; }
		private set { PlayerPrefs.SetInt(string.Format("{0}_LineupView_DH", rosterNo), value?1:0); }
	}//DH 사용여부

	public SelectType selType	{ get; private set; }

	public LineupBoxSetInfo(LineupView.ContentsType contents, bool bInit = false, SelectType _selType = SelectType.Only)
	{
		contentsType	= contents;

		selType			= _selType;

		// Only a forced init overwrites the stored lineup type and DH; otherwise saved values
		// survive.
		if(bInit)
		{
			lineupType	= LineupType.Pitcher;
			isDH		= true;
		}

		selPlayers = new List<int>();
	}

	/// <summary>
	/// Writing rosterNo here stores it under the current contentsType key, which is still its
	/// default at this point.
	/// </summary>
	public LineupBoxSetInfo(int _rosterNo, LineupType _lineupType, bool bDHo, SelectType _selType = SelectType.Only)
	{
		rosterNo		= _rosterNo;

		lineupType		= _lineupType;

		isDH			= bDHo;

		selType			= _selType;

		selPlayers = new List<int>();
	}

	/// <summary>
	/// 화면타입설정( Team1, Team2, Edit, MyRooster )
	/// </summary>
	public void SetContentsType(LineupView.ContentsType type)
	{
		contentsType = type;
	}

	/// <summary>
	/// 로스터 설정
	/// </summary>
	public void SetRosterNo(int _rosterNo)
	{
		rosterNo = _rosterNo;
	}

	/// <summary>
	/// 타선 설정 ( bPitcher:true = Pitcher , bPitcher:false = Bather )
	/// </summary>
	/// <param name="bPitcher"></param>
	public void SetLineupType(bool bPitcher)
	{
		SetLineupType(bPitcher?LineupType.Pitcher:LineupType.Batter);
	}

	/// <summary>
	/// 타선 설정 
	/// </summary>
	public void SetLineupType(LineupType type)
	{
		lineupType = type;
	}

	/// <summary>
	/// DH 설정 ( true = DHo ) ( false = DHx )
	/// </summary>
	public void SetDHType(bool bDHo)
	{
		isDH = bDHo;
	}

	/// <summary>
	/// 팀 넘버로 DH 설정 ( DH Init이 1일 경우 사용되지 않음. )
	/// </summary>
	/// <param name="force">무조건 설정 ( true 일경우 무조건 설정 )</param>
	public void SetDHTypeByTeamNo(int teamNo, bool force = false)
	{
		// Without force, the team's DH rule is applied once per screen; the Init flag is set
		// first, so a missing team still counts as done.
		if (force == false) {
					if(0 >= PlayerPrefs.GetInt(string.Format("{0}_LineupView_Init", regName), 0))
					{
						PlayerPrefs.SetInt(string.Format("{0}_LineupView_Init", regName), 1);

						var teamInfo = Manage.Utility.GetTeamGroupData(teamNo);
						if (teamInfo != null)
						{
							SetDHType(teamInfo.teamIsWithDH);
						}
					}
			}
		else {
					PlayerPrefs.SetInt(string.Format("{0}_LineupView_Init", regName), 1);

					var teamInfo = Manage.Utility.GetTeamGroupData(teamNo);
					if (teamInfo != null)
					{
						SetDHType(teamInfo.teamIsWithDH);
					}
			}
	}

	/// <summary>
	/// 셀렉트 타입 설정
	/// </summary>
	public void SetSelectType(SelectType type)
	{
		selType = type;
	}


	/// <summary>
	/// 선수 선택
	/// </summary>
	public void SetPlayer(int id)
	{
		switch (selType) {
				case SelectType.Only:
				OnSelectOnly(id);
				break;
				case SelectType.OnlyToggle:
				OnSelectOnlyToggle(id);
				break;
				case SelectType.Multy:
				OnSelectMulty(id);
				break;
				case SelectType.MultyToggle:
				OnSelectMultyToggle(id);
				break;
			}
	}

	private void OnSelectOnly(int id)
	{
		// Selecting the already chosen id keeps it; any other id replaces the selection.
		if (selPlayers.Contains(id)) {
			return;
		}
		SelPlayersClear();
		AddPlayer(id);
	}

	private void OnSelectOnlyToggle(int id)
	{
		// Selecting the already chosen id clears the selection; any other id replaces it.
		bool wasSelected = selPlayers.Contains(id);
		SelPlayersClear();
		if (!wasSelected) {
			AddPlayer(id);
		}
	}

	private void OnSelectMulty(int id)
	{
		if (selPlayers.Contains(id)) {
			return;
		}
		AddPlayer(id);
	}

	/// <summary>
	/// Toggle mode: a second tap on a selected id removes it.
	/// </summary>
	private void OnSelectMultyToggle(int id)
	{
		if (selPlayers.Contains(id)) {
			selPlayers.Remove(id);
		} else {
			AddPlayer(id);
		}
	}

	public void SelPlayersClear()
	{
		// Guarded for null, though both constructors create the list.
		if (null != selPlayers) {
			selPlayers.Clear();
		}
	}

	private void AddPlayer(int id)
	{
		selPlayers.Add(id);
	}
}
