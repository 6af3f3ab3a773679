using UnityEngine;

/// <summary>Turns a character's head toward a target; on the judges it follows the play.</summary>
public class HeadLookController : MonoBehaviour
{
	public Vector3 target;
	public float effect = 1f;
}
