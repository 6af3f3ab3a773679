/*
 * Camera tracking contract using Unity types: a look-at point, smoothing and setter objects,
 * target setup calls, a ball-trace toggle, and an update that returns a bool.
 */
using UnityEngine;

namespace Match
{
	public interface ICameraTrace
	{
		Vector3 lookAtTarget { get; }

		SmoothLookAt smoothLookAt { get; }

		GameCamera.CameraSetter cameraSetter { get; }

		void SetTargetObj(GameObject target);

		void SetTargetPosition();

		void SetSmoothLookAt(GameObject lookAtTarget);

		void SetTraceBall(bool bTrace);

		bool OnUpdateTraceCamera();
	}
}
