/*
 * Animator callbacks for the batter's swing sub-state machine under ATTACKER.BATTER.B_SWING. The
 * constructor hashes each swing clip it cares about once. Each callback then classifies the
 * current clip by comparing stateInfo.fullPathHash with those stored numbers. Entering a clip
 * checks shadow updates and switches head look on or off. Leaving a normal or power swing turns
 * the batter into a runner, while other swings only hide the bat or reset the attack flags. With
 * no m_Player, every callback returns early or only copies root position onto the GameObject.
 */
using System;
using UnityEngine;
//Merged class
//Only stateMachine class by itself

//공격 타자(BATTER)의 스윙(SWING)
public class PlayerBatterStateSwing : PlayerStateMachineBase
{
	/// <summary>
	/// Values returned by AddHash for the single swing clips; the callbacks never compare names,
	/// only these numbers against fullPathHash.
	/// </summary>
	int m_nMotionHitSwing;
	int m_nMotionHitPowerSwing;
	int m_nMotionHitFoulSwing;

	int m_nMotionHitHomerunSwing;
	int m_nMotionHitHomerunSwing2;

	/// <summary>
	/// These arrays are searched with Array.IndexOf, so a clip counts as a member when its hash
	/// sits at any index.
	/// </summary>
	int[] m_nMotionHRDerbySwing;

	int[] mHutSwing;
	int[] mHutSwingOut;

	/// <summary>
	/// m_nStateMachineHash is derived from the same path string as m_szHashPath, so the two stay in
	/// step when the path changes.
	/// </summary>
	public PlayerBatterStateSwing()
		: base()
	{
		this.m_szHashPath = "ATTACKER.BATTER.B_SWING";
		this.m_nStateMachineHash = Animator.StringToHash(this.m_szHashPath);

		this.m_nMotionHitSwing = AddHash("HIT_SWING.NORMAL_SWING");
		this.m_nMotionHitPowerSwing = AddHash("HIT_SWING.POWER_SWING");
		this.m_nMotionHitFoulSwing = AddHash("HIT_SWING.FOUL_SWING");
		this.m_nMotionHitHomerunSwing = AddHash("HIT_SWING.HOMERUN_SWING");
		this.m_nMotionHitHomerunSwing2 = AddHash("HIT_SWING.HOMERUN_SWING_2");

		this.mHutSwingOut = new int[2];
		this.mHutSwingOut[0] = AddHash("HUT_SWING.SWING_OUT_1");
		this.mHutSwingOut[1] = AddHash("HUT_SWING.SWING_OUT_2");

		this.mHutSwing = new int[11];
		this.mHutSwing[0] = AddHash("HUT_SWING.HUT_SWING_N");
		this.mHutSwing[1] = AddHash("HRDERBY_SWING.HUT_SWING_1", false);
		this.mHutSwing[2] = AddHash("HRDERBY_SWING.HUT_SWING_2", false);
		this.mHutSwing[3] = AddHash("HUT_SWING.HUTSWING_TOP");
		this.mHutSwing[4] = AddHash("HUT_SWING.HUT_SWING_LEFT");
		this.mHutSwing[5] = AddHash("HUT_SWING.HUT_SWING_RIGHT");
		this.mHutSwing[6] = AddHash("HUT_SWING.HUT_SWING_DOWN");
		this.mHutSwing[7] = AddHash("HUT_SWING.HUT_SWING_TL");
		this.mHutSwing[8] = AddHash("HUT_SWING.HUT_SWING_TR");
		this.mHutSwing[9] = AddHash("HUT_SWING.HUT_SWING_BL");
		this.mHutSwing[10] = AddHash("HUT_SWING.HUT_SWING_BR");

		this.m_nMotionHRDerbySwing = new int[2];
		this.m_nMotionHRDerbySwing[0] = AddHash("HRDERBY_SWING.NORMAL_SWING", false);
		this.m_nMotionHRDerbySwing[1] = AddHash("HRDERBY_SWING.HOMERUN_SWING", false);
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
			return;

		// Head look is switched off on every exit, before the clip is classified, whatever clip
		// ends.
		m_Player.aiAttack.HeadLookComponent.enabled = false;

		int fullPathHash = stateInfo.fullPathHash;
		// Only normal and power swings hand the batter over to running; a foul swing matches no
		// branch here, so its exit leaves the flags and bats untouched.
		if(fullPathHash == m_nMotionHitSwing ||
		   fullPathHash == m_nMotionHitPowerSwing)
		{
			m_Player.RepositionFootStep();
			m_Player.LookAt(Match.Utility.GetBasePos(Match.BaseType.Base_1));

			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bRunner.ToString(), true);

			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), false);
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), false);
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), false);
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), false);

			m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
			m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);

			// The flags are cleared first, so the batter leaves with bRunner true and bReady,
			// bSwing, bHit and bBunt false, whether it then runs or plays the first-base out
			// reach.
			if( !m_Player.aiAttack.isOut )
				m_Player.aiAttack.SetActionStatus(AttackStatus.run);
			else
				m_Player.PlayAnimationState("ATTACKER.RUNNER.R_REACH.1B_OUT");
		}
		else if(fullPathHash == m_nMotionHitHomerunSwing || m_nMotionHitHomerunSwing2 == fullPathHash)
		{
			m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
			m_Player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);
		}
		else if(Array.IndexOf(mHutSwing, fullPathHash) != -1
				||
				Array.IndexOf(m_nMotionHRDerbySwing, fullPathHash) != -1
				||
				Array.IndexOf(mHutSwingOut, fullPathHash) != -1)
		{
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), false);
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), false);
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), false);
			m_Player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), false);
		}
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
			return;

		this.ShadowUpdateChecker(stateInfo.fullPathHash);

		// Hut and swing-out clips turn head look off, while homerun and derby swings turn it on;
		// normal, power and foul swings leave it as it was.
		if(Array.IndexOf(mHutSwingOut, stateInfo.fullPathHash) != -1
		   ||
		   Array.IndexOf(mHutSwing, stateInfo.fullPathHash) != -1)
		{
			m_Player.aiAttack.HeadLookComponent.enabled = false;
		}
		else if(Array.IndexOf(m_nMotionHRDerbySwing, stateInfo.fullPathHash) != -1
				|| stateInfo.fullPathHash == m_nMotionHitHomerunSwing
				|| m_nMotionHitHomerunSwing2 == stateInfo.fullPathHash)
		{
			m_Player.aiAttack.HeadLookComponent.enabled = true;
		}
	}

	public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(null == m_Player)
		{
			// Without a player, root motion is copied straight onto the GameObject so the clip
			// still moves it.
			animator.gameObject.transform.position = animator.rootPosition;
		}
		else
		{
			int fullPathHash = stateInfo.fullPathHash;

			// With a player, only the two homerun swings follow root motion, through SetPosition;
			// every other swing clip is not moved here.
			if(fullPathHash == m_nMotionHitHomerunSwing || m_nMotionHitHomerunSwing2 == fullPathHash)
			{
				m_Player.SetPosition(animator.rootPosition, true, false);
				return;
			}
		}
	}
}
