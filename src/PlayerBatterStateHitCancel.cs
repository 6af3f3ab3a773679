/*
 * Animator behaviour for the hit-cancel sub-state machine. Entering it sets the cancel type
 * parameter to 1 and leaving it clears the ready flag.
 */
using UnityEngine;

//-----B_HIT_CANCEL
public class PlayerBatterStateHitCancel : PlayerStateMachineBase
{
    public PlayerBatterStateHitCancel()
    {
        m_szHashPath        = "ATTACKER.BATTER.B_HIT_CANCEL";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        AddHash("CANCEL_1", true);
        AddHash("CANCEL_2", true);
    }

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null)
            return;

        // Head look is disabled before the path check, so it happens for any state machine path
        // reported to this callback.
        m_Player.aiAttack.HeadLookComponent.enabled = false;
        if (m_nStateMachineHash == stateMachinePathHash)
        {
            m_Player.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nHitCancelType.ToString(), 1);
        }
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        if (m_Player == null)
            return;

        if (m_nStateMachineHash == stateMachinePathHash)
        {
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), 0);
        }
    }
}
