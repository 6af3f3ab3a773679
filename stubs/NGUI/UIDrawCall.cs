// Small working replacement for the NGUI widget kit: UIDrawCall. Nothing is drawn; it only carries
// NGUI's clipping modes used by panels.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping : int
	{
		None = 0,
		TextureMask = 1,
		SoftClip = 3,
		ConstrainButDontClip = 4,
	}
}
