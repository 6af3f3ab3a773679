using UnityEngine;
//Merged class
//Only stateMachine class by itself

//공격 타자(BATTER)의 대기(WAIT)
public class PlayerBatterStateWait : PlayerStateMachineBase
{
	public PlayerBatterStateWait()
		: base()
	{
		this.m_szHashPath = "ATTACKER.BATTER.B_WAIT";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);
	}

	/// <summary>
	/// Nothing happens on entry beyond the null-player guard.
	/// </summary>
	public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
	{
		if(null == m_Player)
			return;
	}
}
