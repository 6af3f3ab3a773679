/*
 * Animator behaviour for the batter's bunt sub-state machine. Entering its SWING or FOUL state
 * reports a Hit event to the game manager. Leaving SWING turns the batter into a runner: the feet
 * are repositioned, the batter faces first base, the runner flag goes on, the swing, hit and bunt
 * flags go off, both bats are hidden and the AI is set to run. Leaving FOUL, HUT_SWING or OUT only
 * clears the swing, hit, bunt and ready flags.
 */
using UnityEngine;

//-----B_BUNT
public class PlayerBatterStateBunt : PlayerStateMachineBase
{
    private int READY;
    private int SWING;
    private int OUT;
    private int FOUL;
    private int HUT_SWING;
    private int HIT;

    public PlayerBatterStateBunt()
    {
        m_szHashPath = "ATTACKER.BATTER.B_BUNT";
        m_nStateMachineHash = Animator.StringToHash(m_szHashPath);

        SWING       = AddHash("SWING", true);
        FOUL        = AddHash("FOUL", true);

        READY       = AddHash("READY", false);
        OUT         = AddHash("OUT", false);
        HUT_SWING   = AddHash("HUT_SWING", false);
        HIT         = AddHash("HIT", false);
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Returns early when no player is attached.
        if (m_Player == null)
            return;

        ShadowUpdateChecker(stateInfo.fullPathHash);

        if (SWING == stateInfo.fullPathHash || FOUL == stateInfo.fullPathHash)
        {
            // A bunt swing and a foul both raise the same Hit event on entry.
            Match.Instance.gameMgr.OnAnimatorEvent(Match.AnimatorEventType.Hit, m_Player);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_Player == null)
            return;

        if (SWING == stateInfo.fullPathHash)
        {
            m_Player.RepositionFootStep(false);
            m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_1));
            // Flags are set as 1 or 0 through the parameter helper, each one named by the string
            // of its enum member.
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bRunner.ToString(), 1);
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), 0);

            m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
            m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);

            m_Player.aiAttack.SetActionStatus(AttackStatus.run, false);
        }
        else if (FOUL == stateInfo.fullPathHash || HUT_SWING == stateInfo.fullPathHash || OUT == stateInfo.fullPathHash)
        {
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), 0);
            m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), 0);
        }
    }
}
