using System;
using Manage;
using UnityEngine;
using Card;

/// <summary>
/// 경기 타자, 투수 상세 정보
/// </summary>
public class MatchDetailViewUI : UIBase, Match.IGameStateUI
{
	//==============================================
	[SerializeField]
	private UnityEngine.Animation		animation					= null;

	[SerializeField]
	private GameObject					group_DetailExtend			= null;		// 스킬, 버프, 시너지 그룹
	[SerializeField]
	private MatchDetailViewPlayerUI	    pitcherDetailView			= null;		// 투수 상세 정보 UI
	[SerializeField]
    private MatchDetailViewPlayerUI		batterDetailView			= null;		// 타자 상세 정보 UI
	[SerializeField]
	private PitcherStamina				pitcherStamina				= null;		// 투수 체력

	//==============================================
	private Match.GameManager			gameMgr						{ get { return Match.Instance.gameMgr; } }
	private PlayerManager				playerMgr					{ get { return gameMgr.playerMgr; } }
	private Match.Team					attackTeam					{ get { return gameMgr.attackTeam; } }
	private Match.Team					defenseTeam					{ get { return gameMgr.defenseTeam; } }

	private bool						bActive;
	private bool						lateUpdate;
    private UIWidget                    widget;

	#region Pitcher Stamina Propertiy
	//------------------------------------------------
	[Serializable]
	public class PitcherStamina
	{
		public	GameObject		gameObject					= null;
		public	UIProgressBar	progress					= null;
		public	UILabel			label_Title					= null;
		public	UILabel			label_Rate					= null;

		/// <summary>
		/// 활성화 설정
		/// </summary>
		public void SetActive( bool bActive)
		{
			UIUtil.SetActive( gameObject, bActive);
		}

		#region Update Method

		/// <summary>
		/// 스테미나 설정
		/// </summary>
		public void SetStamina( float stamina)
		{
			// The bar is filled with 1 minus the rate, so a rate of 0.25 fills 75 percent while
			// the label reads 25.
			if( progress != null)			{ progress.Set( 1.0f - stamina, true); }
			if( label_Title != null)		{ UIUtil.SetLabel( label_Title, 900004); }
			
			// The rate is scaled to a percentage for the format string, e.g. 0.25 becomes 25.
			if( label_Rate != null)			{ UIUtil.SetLabel( label_Rate, Manage.Utility.GetStringFormat( 910141, stamina*100.0f)); }
		}


		#endregion
	}

	#endregion


	//==============================================
	#region IGameStateUI Methode

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();

		// 비활성화 상태로 시작
		UIUtil.SetActive( this.gameObject, false);

		// 애니메이션 등록
		animation = this.gameObject.GetComponent<UnityEngine.Animation>();

		// 애니메이션 끝날 때 이벤트 호출 등록
		EffectAniCheck ani = this.gameObject.GetComponent<EffectAniCheck>();
		// EffectAniCheck must be on this object, or this line throws; it calls EndEffect when a
		// clip finishes.
		ani.AddEvent(this, "EndEffect");

		// UIWidget.alpha 조절 위해서
		widget = this.gameObject.GetComponent<UIWidget>();
		// Starts almost transparent so the fade-in animation begins from a faint state; EndEffect
		// restores full opacity.
		widget.alpha = 0.1f;
	}

    /// <summary>
    /// 해제
    /// </summary>
    public override void Clear()
    {
		group_DetailExtend				= null;
		pitcherDetailView				= null;
		batterDetailView				= null;

        base.Clear();
    }

    /// <summary>
    /// 활성화 상태 반전
    /// </summary>
    public override void SetActive(bool value)
    {
        base.SetActive(value);
    }
   

    #endregion

	/// <summary>
	/// 경기 선수 상세 정보 UI 설정
	/// </summary>
	public void Apply()
	{
		// 투구자
		if( pitcherDetailView != null)		{ pitcherDetailView.Apply( defenseTeam.pitcher, defenseTeam); }

		// 타격자
		if( batterDetailView != null)		{ batterDetailView.Apply( attackTeam.curBatter, attackTeam); }

		//  투수 체력
		if( pitcherStamina != null)			{ pitcherStamina.SetStamina( defenseTeam.pitcher.StaminaRate); }
	}

	/// <summary>
	/// state 별 bActive 반환(BatterUI)
	/// </summary>
	/// <param name="state"> Match.StateType 타입 </param>
	/// <returns> 턴 종료 시 3 아웃 미만이고 스트라이크나 볼이면 true, 그 외 상태는 true </returns>
	private bool GetActiveByState( Match.StateType state)
	{
		switch( state)
		{
			case Match.StateType.TurnEnd:
				// After three outs the cards stay hidden through the turn end.
				if( gameMgr.gameInfo.outCount >= 3) // 3 아웃 이상이면 false
					return false;
				// With fewer than three outs, the cards stay only if the pitch ended as a Strike
				// or Ball.
				if ( gameMgr.gameInfo.hitResult == Match.HitResult.Strike || gameMgr.gameInfo.hitResult == Match.HitResult.Ball) // 스윙한 상태면
					return true;
				return false;
		}
		return true;
	}


	/// <summary>
	/// 진입(BatterUI)
	/// </summary>
	public void OnEnter( Match.StateType state)
	{
		switch( state)
		{
			case Match.StateType.None:
			case Match.StateType.StartWait:
			case Match.StateType.Wait:
			case Match.StateType.MatchInfo:
			case Match.StateType.AttackLineupInfo:
			case Match.StateType.DefenseLineupInfo:
			case Match.StateType.PitcherAdmission:
			case Match.StateType.BatterAdmission:
			case Match.StateType.PlayerStatusView:
				bActive = false;
				break;
				
			case Match.StateType.PitchAndSteal:
			case Match.StateType.ThrowWait:
			case Match.StateType.ThrowStart:
			case Match.StateType.Throw:
			case Match.StateType.Hit:
			case Match.StateType.ThrowEnd:
				// Refreshes the card contents on every entry to these states, so stats and stamina
				// follow the current pitcher and batter.
				bActive = GetActiveByState( state);
				Apply();
				break;

			case Match.StateType.Hold:
				bActive = false;
				break;

			case Match.StateType.Control:
			case Match.StateType.ControlEnd:
				bActive = false;
				break;

			case Match.StateType.TurnEnd:
				bActive = GetActiveByState( state);
				Apply();
				break;

			case Match.StateType.HomeRun:
			case Match.StateType.Score:
			case Match.StateType.ChangeInning:
			case Match.StateType.ChangeInningEnd:
			case Match.StateType.ChangePlayer:
			case Match.StateType.Pause:
			case Match.StateType.GameEnd:
			case Match.StateType.GameExit:
				bActive = false;
				break;
		}

		// Only plays a transition when the target differs from the current visibility, so
		// re-entering a state does not replay a clip.
		SetActive();
	}

	/// <summary>
	/// 업데이트(BatterUI)
	/// </summary>
	public void OnUpdate( Match.StateType state)
	{
	}

	/// <summary>
	/// 퇴장(BatterUI)
	/// </summary>
	public void OnExit( Match.StateType state)
	{
	}

	/// <summary>
	/// UI 상태에 따라 활성화 여부 반환(BatterUI)
	/// </summary>
	public void SetActive( Match.StateType state)
	{
	}

	public void SetActive()
	{
		// 활성화 상태 -> 비활성화 상태
		if (isActive && bActive == false)
		{
            // The object stays active while the fade-out plays; EndEffect deactivates it
            // afterwards.
            animation.Play("Eff_DetailViewUI_Off");
		}
		// 비활성화 상태 -> 활성화 상태
		else if(isActive == false && bActive)
		{
			// 비활성화 상태로 시작했을 때 
			UIUtil.SetActive(base.gameObject, true);
            // Resets alpha before the fade-in, because EndEffect left it at 1 after the previous
            // clip.
            widget.alpha = 0.1f;
            animation.Play ("Eff_DetailViewUI_On");
		}
	}

	/// <summary>
	/// 애니메이션이 끝난 후 호출됨
	/// </summary>
	void EndEffect()
	{
		widget.alpha = 1.0f;
		//만약 비활성화 상태라면
		if (animation.IsPlaying("Eff_DetailViewUI_Off"))
        {
            UIUtil.SetActive(base.gameObject, false);
        }
    }
}
