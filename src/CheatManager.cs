using UnityEngine;

/// <summary>
/// Hosts the cheat panels of a match; each cheat_util on its object is handed this manager when it
/// starts.
/// </summary>
public class CheatManager : MonoBehaviour
{
	void Start()
	{
		foreach (cheat_util cheat in GetComponentsInChildren<cheat_util>(true))
			cheat.Initialize(this);
	}
}
