/*
 * Eases the field of view of the camera held by a GameCameraSetInfo toward a target chosen by
 * camera type. OnUpdateFov does nothing when there is no camera. In TraceWait it moves toward 45
 * degrees by the trace table's waitFovSpeed per call. Otherwise, while the ball isn't traced, it
 * narrows the view toward fovMin the farther the look-at point lies from the origin in the ground
 * plane. fovSpeed is zero until SetRangeFovSpeed is called, so that call is needed for the speed
 * term to count.
 */
using UnityEngine;
using Match.CameraShake;

namespace Match
{
    public class CameraFovSetter : ICameraFov
    {
        public CameraFovSetter(GameCameraSetInfo setInfo)
        {
            this.setInfo = setInfo;
            this.traceData = CameraTraceTBL.GetData();
        }

        public GameCameraSetInfo setInfo { get; private set; }

        #region Data Request
        public CameraType cameraType { get { return setInfo.cameraType; } }
        public Vector3 lookAtTarget { get { return this.setInfo.lookAtTarget; } }
        public bool isTraceBall { get { return setInfo.isTraceBall; } }
        /// <summary>
        /// These two values set the blend range: a ground distance of 8 maps to fovMax, and 8 + 92
        /// = 100 maps to fovMin.
        /// </summary>
        public float inFieldDistance { get { return 8.0f; } }
        public float outFieldDistance { get { return 92.0f; } }
        #endregion

        //====================================================================
        public float fovSpeed { get; private set; }
        private Camera camera { get { return setInfo != null ? setInfo.camera : null; } }
        public bool isValid { get { return null != camera; } }
        public CameraTraceData traceData { get; private set; }

        public void SetRangeFovSpeed()
        {
            // Random.Range with float arguments can return either end value.
            this.fovSpeed = UnityEngine.Random.Range(GameGlobal.Inst.fovSpeedMin, GameGlobal.Inst.fovSpeedMax);
        }

        #region Frame Update
        public void OnUpdateFov()
        {
            if (isValid == false) return;

            CameraType curType = cameraType;
            switch (curType)
            {
                case CameraType.TraceWait:
                    FrameTraceWaiFov();
                    break;
                default:
                    FrameNormalFov();
                    break;
            }
        }

        private void FrameNormalFov()
        {
            if (isTraceBall == false)
            {
                // Only TraceCamera_01 uses the attack FOV range and 3 extra speed; every other
                // type uses the defense range.
                bool bTraceCameraD = false;
                switch (cameraType)
                {
                    case CameraType.TraceCamera_01:
                        bTraceCameraD = true;
                        break;

                    default:
                        bTraceCameraD = false;
                        break;
                }

                // The distance is measured from the world origin in the XZ plane, with height
                // dropped.
                Vector3 offset = this.lookAtTarget;
                offset.y = 0.0f;
                float frameDistance = offset.magnitude;
                // For a look-at point at (0, y, 54), delta = (54 - 8) / 92 = 0.5, so the target
                // FOV is halfway between fovMax and fovMin.
                float delta = (frameDistance - inFieldDistance) / outFieldDistance;

                if (delta < 0.0f)
                    delta = 0.0f;
                if (delta > 1.0f)
                    delta = 1.0f;

                // This adds a small pull of 0.0002 per unit of camera-to-point distance; for
                // example, 100 units adds 0.02 degrees per call.
                float distanceBall = Vector3.Distance(camera.transform.position, offset);
                float addFovSpeeder = bTraceCameraD ? 3 : 0;
                float fovMin = bTraceCameraD ? GameGlobal.Inst.fovAttackMin : GameGlobal.Inst.fovDefenseMin;
                float fovMax = bTraceCameraD ? GameGlobal.Inst.fovAttackMax : GameGlobal.Inst.fovDefenseMax;
                // The step uses fixedDeltaTime, so its size per call does not depend on the frame
                // time.
                float maxDelta = (Time.fixedDeltaTime * (fovSpeed + addFovSpeeder)) + (distanceBall * 0.0002f);
                this.camera.fieldOfView = Mathf.MoveTowards(this.camera.fieldOfView, fovMax + (delta * -(fovMax - fovMin)), maxDelta);
            }
        }

        private void FrameTraceWaiFov()
        {
            // The third argument is a fixed step per call, so how fast this reaches 45 depends on
            // how often it is called.
            this.camera.fieldOfView = Mathf.MoveTowards(this.camera.fieldOfView, 45.0f, traceData.waitFovSpeed);
        }
        #endregion        
    }
}
