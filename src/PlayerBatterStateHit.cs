/*
 * Raises the batter's Hit event once per entry into the B_HIT state. It fires during update once
 * normalized time passes 0.06, or on exit if the state ends before that point; bHit is reset on
 * entry and blocks a second call.
 */
using UnityEngine;

	//-----B_HIT
	public class PlayerBatterStateHit : PlayerStateMachineBase
	{
		private int m_nMotionHit		= 0;
		private bool  bHit				= false;

		public PlayerBatterStateHit()
		{
			m_szHashPath 		= "ATTACKER.BATTER.B_HIT";
			m_nStateMachineHash = Animator.StringToHash(m_szHashPath);
			
			m_nMotionHit	= Animator.StringToHash(GetHashPath("HIT"));
		}

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			bHit = false;
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// normalizedTime counts loops of the clip, so 0.06 is six percent into the first play.
			if( bHit == false && 0.06f < stateInfo.normalizedTime)
			{
				bHit = true;
				Match.Instance.gameMgr.OnAnimatorEvent(Match.AnimatorEventType.Hit, m_Player);
			}
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if(bHit == false)
			{
				Match.Instance.gameMgr.OnAnimatorEvent(Match.AnimatorEventType.Hit, m_Player);
			}
		}
	}
