/*
 * Fills the match result page from the versus manager's team, result and reward data, and forwards
 * button presses to callbacks set by the result scene. Apply clears the remembered opponent name,
 * switches panels for watch mode, and fills the score, inning and pitcher groups. It then shows
 * either the grade panels or the Survival result, and finally stores the opponent's team name for
 * the friend request button. The group fields it fills come from the MatchResultGroupUI base
 * class.
 */
using UnityEngine;
using TeamManage;

using Match;
using Manage;


public class VersusMatchResultViewUI : MatchResultGroupUI
{
	[SerializeField] Unit.StringUIs		stringUIs;
	[SerializeField] UIButton           button_FriendAdd;
	[SerializeField] UnityEngine.GameObject button_Grouup;
	[SerializeField] UIButton           button_Eixt;
	[SerializeField] UIButton           button_Ok;
	[SerializeField] UnityEngine.GameObject guideGroup;


	/// <summary>
	/// When set, each Next press also runs TestingCode.
	/// </summary>
	public bool testing = false;

	public System.Action<string>			onClickFriend	 { get; set; }
	public dgOnUIEvent						onClickGameRecord{ get; set; }
	public dgOnUIEvent						onClickNext		 { get; set; }
	public dgOnUIEvent						onClickExit		 { get; set; }

	/// <summary>
	/// Opponent team name from the last Apply, passed to onClickFriend; it is empty after Reset.
	/// </summary>
	string			friendName		= string.Empty;

	public int			oldValue = 3650;
	public int			newValue = 4300;

	GameManager 		gameMgr 	{ get { return Match.Instance.gameMgr; } }



	//---------------------------------------------------------------------------------------------------
	// Initialize & Free
	//---------------------------------------------------------------------------------------------------

	public override void Init()
	{
		base.Init();
		StaticUIs();
	}

	public override void Clear()
	{
		base.Clear();
	}

	void StaticUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 912057);	// 상대 구단명
		Unit.StringUIs.SetLabel(stringUIs, 1, 910902);	// 보상 받기
		Unit.StringUIs.SetLabel(stringUIs, 2, 910901);	// 다음
        Unit.StringUIs.SetLabel(stringUIs, 3, 910041);	// 종료
	}

	private void SetWatchButton(bool isWatch)
	{
		UIUtil.SetActive(button_Grouup, false);
		UIUtil.SetActive(button_Eixt, isWatch);
	}

	public bool Apply(VersusManager versusMgr)
	{
		Reset();

		Match.TeamInfo awayTeam = versusMgr.matchDataMgr.teamMgr.awayTeam;
		Match.TeamInfo homeTeam	= versusMgr.matchDataMgr.teamMgr.homeTeam;
		Match.GameResult result	= versusMgr.matchDataMgr.gameResult;
		VersusInfo vsInfo		= versusMgr.vsCurrent;

        // Watching instead of playing hides the guide group and the button group and shows the
        // exit button.
        bool isWatch            = versusMgr.matchDataMgr.isWatch;

		if (null != guideGroup)
		{
			UIUtil.SetActive(guideGroup, !isWatch);
		}

		if (isWatch)
			SetWatchButton( isWatch );


		// STEP 01 - 경기 스코어 화면
		if (groupResultBoard.isValid)
		{
			groupResultBoard.uiObject.Apply(awayTeam, homeTeam, result.gameScore, versusMgr.matchDataMgr.gameReward, isWatch);
		}

		// STEP 02 - 이닝 스코어 화면
		if (groupScoreBoard.isValid)
		{
			groupScoreBoard.uiObject.Apply(awayTeam, homeTeam, result.gameScore, false);
		}

		// STEP 03 - 선발 투수 기록
		if (groupPitcherRec.isValid)
		{
			groupPitcherRec.uiObject.Apply(result, homeTeam.isUserTeam);
		}

		if (groupVersusGrade.isValid)
		{
			// 대전 등급 부문 관련 UI 숨김 처리 (일반/랭크 구분 없이)
			UIUtil.SetActive(groupVersusGrade.uiObject, false);
		}


		// Grade panels are used outside Survival and whenever watching. A live Survival match
		// instead shows only its own result group and the exit button, with no OK button.
		if (versusMgr.curModeType != Versus.eModeType.Survival || isWatch)
		{
			UIUtil.SetActive(groupSurvivalResult.uiObject, false);
			// A balance value of 0 selects the point grade panel and any other value selects the
			// efficiency grade panel; SetActiveGradeUI keeps exactly one of the two visible.
			if (0 == vsInfo.GetBalance())
			{
				SetActiveGradeUI(true);
				// STEP 04 - 등급 및 다음 일정
				if (groupVersusPointGrade.isVaild)
				{
					groupVersusPointGrade.uiObject.Apply(vsInfo, isWatch);
				}
			}
			else
			{
				SetActiveGradeUI(false);

				// STEP 04 - 등급 및 다음 일정
				if (groupVersusEffGrade.isVaild)
				{
					groupVersusEffGrade.uiObject.Apply(vsInfo);
				}
			}
		}
		else
		{
			// Versus 슈퍼매치 관련 ui 숨김
			UIUtil.SetActive(groupVersusPointGrade.uiObject, false);
			UIUtil.SetActive(groupVersusEffGrade.uiObject, false);
			UIUtil.SetActive(groupVersusGrade.uiObject, false);
			UIUtil.SetActive(button_Ok, false);
			UIUtil.SetActive(button_Eixt, true);

			// 슈퍼매치 결과
			if (groupSurvivalResult.isValid)
			{
				groupSurvivalResult.uiObject.Apply(vsInfo, versusMgr.matchDataMgr.gameReward);
			}
		}

		// The friend request targets the opponent: the away team's name when the home team is the
		// user's, otherwise the home team's.
		SetFriend(homeTeam.isUserTeam == true ? awayTeam.teamName : homeTeam.teamName);

		// Friend requests are offered only against non-AI opponents.
		UIUtil.SetButton(button_FriendAdd, !vsInfo.isAiMatch);

		return true;
	}


	public void Reset()
	{
		friendName = string.Empty;
	}

	void SetFriend(string name)
	{
		friendName = name;
	}

	void SetActiveGradeUI(bool isPointGrade)
	{
		UIUtil.SetActive(groupVersusPointGrade.uiObject, isPointGrade);
		UIUtil.SetActive(groupVersusEffGrade.uiObject, !isPointGrade);
	}

	//---------------------------------------------------------------------------------------------------
	// 버튼 콜백
	//---------------------------------------------------------------------------------------------------

	public void OnClickFriend()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onClickFriend)
			onClickFriend(friendName);
	}

	public void OnClickGameRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onClickGameRecord) 
			onClickGameRecord();
	}

	public void OnClickNext()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// The grade effect is closed before the scene is told to change page.
		EffectVersusGrade.Close();

		if (null != onClickNext)
		{
			onClickNext();
		}

		if (testing)
		{
			TestingCode();
		}
	}

	public void OnClickExit()
	{
		if (null != onClickExit) 
		{
			onClickExit();
		}
	}


	//---------------------------------------------------------------------------------------------------
	// Test
	//---------------------------------------------------------------------------------------------------
	private void TestingCode()
	{
		VersusInfo vsInfo = Singleton<VersusManager>.Inst.vsCurrent;

		// The second assignment replaces the first, so the point ends at newValue, which is 4300
		// unless set otherwise on the component.
		vsInfo.rateInfo.currSeasonCurrPoint	= oldValue;
		vsInfo.rateInfo.currSeasonCurrPoint = newValue;
	}

}
