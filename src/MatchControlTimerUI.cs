using UnityEngine;

/// <summary>
/// 조작 타이머 UI
/// </summary>
public class MatchControlTimerUI : UIBase, Match.IGameStateUI
{
	//==============================================
	[SerializeField]
	private	UILabel					label_Timer;			// 라벨-타이머

	//==============================================
	private Match.GameManager		gameMgr					{ get { return Match.Instance.gameMgr; } }
	private Match.GameInfo			gameInfo				{ get { return gameMgr.gameInfo; } }


	#region Public Methode

	/// <summary>
	/// 시간 설정
	/// </summary>
	public void SetTime( float time)
	{
		// 0 미만 방지
		int			maxValue	= Mathf.Max( 0, Mathf.FloorToInt( time));

		// 라벨 시간
		if( label_Timer != null)	{ UIUtil.SetLabel( label_Timer, string.Format( "{0}", maxValue + 1)); }
	}

	#endregion


	#region IGameStateUI Methode

	/// <summary>
	/// 진입
	/// </summary>
	public void OnEnter( Match.StateType state)
	{
		// 개체 활성화
		SetActive( state);
		if( !isActive)	{ return; }

		// 시간 설정
		SetTime( gameInfo.pitchAndStealTime);
	}

	/// <summary>
	/// 업데이트
	/// </summary>
	public void OnUpdate( Match.StateType state)
	{
		// Only runs while visible; visibility changes only in OnEnter, and only PitchAndSteal
		// shows the timer.
		if( !isActive)	{ return; }

		// 시간 설정
		SetTime( gameInfo.pitchAndStealTime);
	}

	/// <summary>
	/// 퇴장
	/// </summary>
	public void OnExit( Match.StateType state)
	{
	}

	/// <summary>
	/// UI 상태에 따라 활성화 여부 반환
	/// </summary>
	public void SetActive( Match.StateType state)
	{
		// 활성화 여부
		bool	isActive		= false;
		switch( state)
		{
			case Match.StateType.PitchAndSteal:
				isActive = true;
				break;
		}

		SetActive( isActive);
	}

	#endregion
}
