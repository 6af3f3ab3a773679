using Card;
using Manage;
using UnityEngine;

/// <summary>
/// 경기 공격자, 수비자 상세 정보 UI
/// </summary>
public class MatchDetailViewPlayerUI : UIBase
{
	#region Field

	[SerializeField]
	private Unit.PlayerBaseUI		unit_PlayerBaseUI;		// 상세 선수 카드
	[SerializeField]
	private Unit.PlayerStatUI		unit_PlayerStatUI;		// 상세 선수 스텟

	[SerializeField]
	private UILabel					label_PlayerPos;		// 라벨-포지션
	[SerializeField]
	private Unit.OverallUI			unit_Overall;			// 상세 선수 포텐셜(오버롤)
	[SerializeField]
	private Unit.TeamInfoUI			unit_TeamInfoUI;		// 상세 선수 팀 정보
	[SerializeField]
	private MatchSkillInfo			skillInfo;				// 스킬 정보
	[SerializeField]
	private MatchSkillInfo			synergyInfo;			// 시너지 정보

	[SerializeField]
	private UIGrid					uiGrid;					// UI 그리드
	private GameObjectPool			goPool;					// 인스턴스 오브젝트 풀

	private bool					isInit;					// 초기화가 진행되었는가?
	#endregion


	//==============================================
	private Match.GameManager		gameMgr					{ get { return Match.Instance.gameMgr; } }
	private Match.SkillCasting		skillCasting			{ get { return gameMgr.skillCasting; } }
	private bool					isTutorial				{ get { return Match.Instance.gameMgr.isTutorial; } }


	//==============================================
	#region UIBase Methode

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Init()
	{
		if(null != skillInfo)
		{
			skillInfo.Init();
		}

		if(null != synergyInfo)
		{
			synergyInfo.Init();
		}

		base.Init();

		isInit = true;
	}

	/// <summary>
	/// 해제
	/// </summary>
	public override void Clear()
	{
		base.Clear();
	}

	#endregion


	#region Public Methode

	/// <summary>
	/// 경기 선수 상세 정보 UI 설정
	/// </summary>
	public void Apply( Match.Player player, Match.Team team)
	{
		// 선수 데이터 없으면
		if( player == null || team == null)	{ return; }

		// Apply can run before the panel is initialised, so the skill and synergy widgets are set
		// up here on first use.
		if( !isInit)
		{
			Init();
		}

		if(null != unit_PlayerBaseUI)
		{
			unit_PlayerBaseUI.Apply( player.playerBase);
			
			// 카드 타입에 따라 아틀라스 선택하기
			Card.Utility.AllSetPlayerCardIconAtlas( unit_PlayerBaseUI.gameObject);
		}
		if(null != unit_TeamInfoUI)
		{
			unit_TeamInfoUI.Apply( team.teamInfo, false);
		}

		// The tutorial shows the card's base stats and overall; real matches use the player's
		// in-game stats and realOverall.
		if( this.isTutorial)
		{
			// These two calls have no null check, so both widgets must be assigned in the
			// inspector.
			unit_PlayerStatUI.Apply( player.playerBase);
			unit_Overall.Apply( player.playerBase.overall);
		}
		else
		{
			unit_PlayerStatUI.Apply( player);
			unit_Overall.Apply( player.realOverall);
		}

		if(null != label_PlayerPos)
		{
			// Batters show their batting position and pitchers their pitching position.
			UIUtil.SetLabel( label_PlayerPos, Manage.Utility.GetPositionNameENG( player.isBatter ? player.batterPos : player.pitcherPos));
		}

		if(null != skillInfo)
		{
			skillInfo.ApplySkill( player, skillCasting, player.playerBase.skillUID, true);
		}

		if(null != synergyInfo)
		{
			synergyInfo.ApplySynergy( player, gameMgr.skillCasting, team.teamInfo.synergyIDs);
		}
	}

	#endregion


	#region Event Method

	public void Refresh()
	{
	}

	#endregion

}
