using UnityEngine;
using Match;

/// <summary>
/// Base of the players' animation state machine behaviours: the state machine path it
/// watches (m_szHashPath and its hash), the hashes of its motions (AddHash), the player it
/// drives, and the animator callbacks the states override.
/// </summary>
public class PlayerStateMachineBase
{
	public Player	m_Player;
	public string	m_szHashPath = "";
	public int		m_nStateMachineHash;
	/// <summary>The last state entered; the shadow is re-placed when it changes.</summary>
	protected int	m_nLastStateHash;

	public PlayerStateMachineBase()
	{
	}

	public void SetPlayer(Player player) { m_Player = player; }

	/// <summary>Hash of a motion under this state machine ("path.name"); underPath false: the name is a full path.</summary>
	protected int AddHash(string name, bool underPath = true)
	{
		return Animator.StringToHash(underPath ? m_szHashPath + "." + name : name);
	}

	/// <summary>Full path of a state under this state machine.</summary>
	protected string GetHashPath(string name)
	{
		return m_szHashPath + "." + name;
	}

	/// <summary>Re-places the player's shadow when a new state starts.</summary>
	protected void ShadowUpdateChecker(int fullPathHash)
	{
		if (fullPathHash == m_nLastStateHash || m_Player == null)
			return;
		m_nLastStateHash = fullPathHash;
		m_Player.UpdateShadow();
	}

	public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
	public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
}
