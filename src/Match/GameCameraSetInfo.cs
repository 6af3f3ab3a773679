/*
 * Wraps one camera GameObject. The constructor finds its Camera and SmoothLookAt components,
 * adding a SmoothLookAt when none is attached, and builds a CameraSetter initialised at
 * CameraLevel._00 with the watch flag. Later calls set the follow target, which is passed on to
 * the SmoothLookAt, and a look-at point that turns the camera at once unless it is locked. The
 * type, lock and trace flags are only stored here for other code to read.
 */
using UnityEngine;

namespace Match
{
	/// <summary>
	/// One match camera (the in-field camera or the watch camera): its Camera, its smooth
	/// look-at, the presets it plays (cameraSetter) and what it follows.
	/// </summary>
	public class GameCameraSetInfo
	{
		public GameObject				goCamera		{ get; private set; }
		public Camera					camera			{ get; private set; }
		public SmoothLookAt				smoothLookAt	{ get; private set; }
		public GameCamera.CameraSetter	cameraSetter	{ get; private set; }
		public CameraType				cameraType		{ get; private set; }
		public GameObject				goTarget		{ get; private set; }
		public Vector3					lookAtTarget	{ get; private set; }
		public bool						isLock			{ get; private set; }
		public bool						isTraceBall		{ get; private set; }
		public bool						isWatch			{ get; private set; }

		public GameCameraSetInfo(GameObject goCamera, bool isWatch)
		{
			this.goCamera = goCamera;
			this.isWatch = isWatch;
			camera = goCamera != null ? goCamera.GetComponent<Camera>() : null;
			smoothLookAt = goCamera != null ? goCamera.GetComponent<SmoothLookAt>() : null;
			// A null goCamera leaves camera and smoothLookAt null; the setters below check both
			// for null before using them.
			if (smoothLookAt == null && goCamera != null)
				smoothLookAt = goCamera.AddComponent<SmoothLookAt>();
			cameraType = CameraType.None;
			cameraSetter = new GameCamera.CameraSetter();
			cameraSetter.Initialize(goCamera, CameraLevel._00, isWatch);
		}

		public void SetCameraType(CameraType type)	{ cameraType = type; }
		public void SetLockCamera(bool bLock)		{ isLock = bLock; }
		public void SetTraceBall(bool bTrace)		{ isTraceBall = bTrace; }

		public void SetTargetObj(GameObject target)
		{
			goTarget = target;
			if (smoothLookAt != null) smoothLookAt.SetTarget(target);
		}

		public void SetSmoothLookAtTarget(GameObject target)
		{
			if (smoothLookAt != null) smoothLookAt.SetTarget(target);
		}

		/// <summary>
		/// The point is stored even when the camera is locked or missing; the immediate LookAt is
		/// applied only when unlocked.
		/// </summary>
		public void SetLootAtTargetPosition(Vector3 pos)
		{
			lookAtTarget = pos;
			if (camera != null && !isLock)
				camera.transform.LookAt(pos);
		}

		/// <summary>
		/// Only drops the references; the GameObject and its components are not destroyed here.
		/// </summary>
		public void Destroy()
		{
			goTarget = null;
			smoothLookAt = null;
			camera = null;
			goCamera = null;
		}
	}
}
