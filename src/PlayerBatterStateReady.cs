/*
 * Registers the READY state of the batter's ready sub-state machine and adds no callbacks of its
 * own.
 */
using UnityEngine;

//-----B_READY
public class PlayerBatterStateReady : PlayerStateMachineBase
{
    private int READY;
    public PlayerBatterStateReady()
    {
        m_szHashPath = "ATTACKER.BATTER.B_READY";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        READY = AddHash("READY", true);
    }
}
