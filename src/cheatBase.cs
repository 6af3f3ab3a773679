using UnityEngine;

/// <summary>
/// Base of the in-match cheat panels: the cheat manager that made it and the running match.
/// </summary>
public class cheatBase : MonoBehaviour
{
	protected CheatManager mod;

	protected Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
}
