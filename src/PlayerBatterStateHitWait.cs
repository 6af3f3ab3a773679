/*
 * Registers the single HIT_WAIT state of the batter's hit-wait sub-state machine and, when that
 * state is entered with a player attached, passes its hash to ShadowUpdateChecker.
 */
using UnityEngine;

//-----B_HIT_WAIT
public class PlayerBatterStateHitWait : PlayerStateMachineBase
{
    private int m_nMotionWait = 0;
    public PlayerBatterStateHitWait()
    {
        m_szHashPath = "ATTACKER.BATTER.B_HIT_WAIT";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        m_nMotionWait = AddHash("HIT_WAIT", true);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        ShadowUpdateChecker(stateInfo.fullPathHash);
    }
}
