/*
 * Moves and aims the camera held by a GameCameraSetInfo on each update, according to its camera
 * type, and reads ball and defense state from the game manager. OnUpdateTraceCamera gives priority
 * to a SmoothLookAt target and then only updates the look-at point. Otherwise, TraceWait glides to
 * a side position picked by LRValue, and the trace types follow the ball's impact point, the
 * catcher target or the target object. Speeds and offsets come from the CameraTraceData read at
 * construction. The return value tells whether the camera was moved.
 */
using UnityEngine;

namespace Match
{
    public class CameraTraceSetter : ICameraTrace
    {
        public float traceSpeed = 0.4f;     // 추적 속도
        public float traceAddSpeed = 0.3f;
        public float slowDistance = 40.0f;
        public float ballCameraGapPosZ = 16.0f;
        public float targetCameraGapPosZ = 16.0f;
        public float waitSpeed = 1.8f;
        public float waitFovSpeed = 1.8f;
        /// <summary>
        /// Restarted by SetTraceBall and advanced by fixedDeltaTime on each update that reaches the
        /// type switch.
        /// </summary>
        private float traceTime = 0.0f;

        public CameraTraceSetter(GameCameraSetInfo setInfo)
        {
            this.setInfo = setInfo;
            this.traceData = CameraTraceTBL.GetData();
        }

        public GameCameraSetInfo setInfo { get; private set; }
        //=============================================================
        public GameObject goTarget { get { return setInfo.goTarget; } }
        public Camera camera { get { return setInfo.camera; } }
        public CameraType cameraType { get { return setInfo.cameraType; } }
        public GameObject goCamera { get { return (null != camera ? camera.gameObject : null); } }
        public Transform transCamera { get { return (null != camera ? camera.transform : null); } }
        public Vector3 lookAtTarget { get { return this.setInfo.lookAtTarget; } }
        public SmoothLookAt smoothLookAt { get { return this.setInfo != null ? this.setInfo.smoothLookAt : null; } }
        public GameCamera.CameraSetter cameraSetter { get { return this.setInfo.cameraSetter; } }
        public bool isLockCamera { get { return setInfo.isLock; } }
        public bool isTraceBall { get { return setInfo.isTraceBall; } }

        //=============================================================
        private float defaultTargetY { get { return 0.9f; } }
        private GameManager gameMgr { get { return Instance.gameMgr; } }
        private GameInfo gameInfo { get { return gameMgr != null ? gameMgr.gameInfo : null; } }
        private BallManager ballMgr { get { return gameMgr != null ? gameMgr.ballMgr : null; } }
        public CameraTraceData traceData { get; private set; }

        public void SetTargetObj(GameObject target)
        {
            this.setInfo.SetTargetObj(target);
        }

        /// <summary> 타깃을 쳐다보도록 대상을 설정하는 처리... </summary>
        public void SetTargetPosition()
        {
            // A locked camera keeps both its look-at point and its orientation.
            if (isLockCamera) return;

            // While a hit ball is in play but not traced, the look-at point takes the target's X
            // and Z at half of moveCameraY. If the camera is lower than that, 0.9 is used instead,
            // so the camera does not tilt up.
            if (isTraceBall == false && ballMgr.ballType == BallType.HitBall)
            {
                Vector3 posTarget = setInfo.goTarget.transform.position;
                posTarget = new Vector3(posTarget.x, GameGlobal.Inst.moveCameraY * 0.5f, posTarget.z);
                if (this.camera.transform.position.y < posTarget.y)
                {
                    posTarget = new Vector3(posTarget.x, defaultTargetY, posTarget.z);
                }
                setInfo.SetLootAtTargetPosition(posTarget);
            }
            goCamera.transform.LookAt(this.lookAtTarget);
        }

        public void SetTraceBall(bool bTrace)
        {
            this.setInfo.SetTraceBall(bTrace);
            this.traceTime = 0.0f;
        }

        public void SetSmoothLookAt(GameObject lookAtTarget)
        {
            this.setInfo.SetSmoothLookAtTarget(lookAtTarget);
        }

        /// <summary> 프레임 업데이트, 카메라 변화 여부를 리턴합니다. </summary>
        public bool OnUpdateTraceCamera()
        {
            // A SmoothLookAt target takes over: only the look-at point follows it, plus its
            // offset, and false reports that the camera itself did not move.
            if (this.smoothLookAt.target != null)
            {
                setInfo.SetLootAtTargetPosition(this.smoothLookAt.target.position + this.smoothLookAt.offset);
                return false;
            }

            if (goTarget == null) return false;

            traceTime += Time.fixedDeltaTime;
            switch (cameraType)
            {
                case CameraType.TraceWait:
                    return FrameTraceWaitCamera();
                case CameraType.TraceCamera_01:
                case CameraType.TraceCamera_02:
                case CameraType.TraceOverrunCamera_Base1:
                case CameraType.TraceOverrunCamera_Home:
                    return FrameTraceCamera();
                // Other camera types leave the camera alone and report no change.
                default:
                    return false;
            }
        }

        private bool IsTraceCameraByCameraType()
        {
            switch (cameraType)
            {
                case CameraType.TraceCamera_01:
                case CameraType.TraceCamera_02:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary> 카메라 추적을 처리하는 메서드 </summary>
        private bool FrameTraceCamera()
        {
            Vector3 target = Vector3.zero;
            BallType ballType = gameMgr.ballMgr.ballType;

            switch (ballType)
            {
                case BallType.HitBall:
                    // A homerun or ground double follows where the ball will land; any other hit
                    // follows the catcher target from the defense AI.
                    if (gameInfo.hitResult == HitResult.Homerun || gameInfo.hitResult == HitResult.GroundDouble)
                        target = ballMgr.ballPhysics.GetImpactPosition(0);
                    else
                        target = gameMgr.defenseAIMgr.CatcherTarget_For_Camera;
                    // The look-at point keeps the unclamped X; only the camera's move target is
                    // clamped to ±47.
                    this.setInfo.SetLootAtTargetPosition(target);

                    if (target.x > 47.0f)
                        target.x = 47.0f;
                    if (target.x < -47.0f)
                        target.x = -47.0f;

                    float dist = Vector3.Distance(this.camera.transform.position, target);
                    if (dist > 0.0f)
                    {
                        // Within slowDistance, the step is scaled by traceAddSpeed. With
                        // traceSpeed 0.4, a fixed step of 0.02 and traceAddSpeed 0.3, the camera
                        // moves 0.008 per call when far and 0.0024 when close.
                        bool bfix = dist <= traceData.slowDistance;

                        float speedVal = CalcTraceSpeed();
                        // The height is the current camera preset's Y scaled by traceY, and the
                        // camera stays ballCameraGapPosZ behind the target in Z.
                        target.y = this.cameraSetter.curCameraData.position.y * traceData.traceY;
                        target.z -= traceData.ballCameraGapPosZ;
                        this.camera.transform.position = Vector3.MoveTowards(camera.transform.position, target, speedVal * (bfix ? traceData.traceAddSpeed : 1.0f));
                        this.goCamera.transform.LookAt(this.lookAtTarget);
                    }
                    break;

                default:
                    // When the target is the ball itself, the camera jumps instead of easing. It
                    // shifts in X and Z by the ball's offset from the previous look-at point,
                    // keeping its relative placement. Its height is only raised to at least 3, and
                    // no LookAt call is made.
                    if (gameMgr.ballMgr.ballObject == goTarget)
                    {
                        target = this.goTarget.transform.position;
                        target = this.lookAtTarget - target; // target에 방향,거리값을 구함
                        target.y = 0; // Y높이는 팀원이 있는 곳으로 셋팅
                        this.setInfo.SetLootAtTargetPosition(this.goTarget.transform.position);
                        Vector3 effectOffset = this.camera.transform.position - target; // Trace할 대상의 방향,길이 값으로 카메라의 높이+방향 길이 셋팅
                        effectOffset.y = effectOffset.y < 3 ? 3 : effectOffset.y;
                        this.camera.transform.position = effectOffset;

                        return true;
                    }

                    target = goTarget.transform.position; // 바라볼 대상을 셋팅
                    this.setInfo.SetLootAtTargetPosition(target);

                    if (target.x > 47.0f)
                        target.x = 47.0f;
                    if (target.x < -47.0f)
                        target.x = -47.0f;

                    float distance = Vector3.Distance(camera.transform.position, target);
                    if (distance > 0.0f)
                    {
                        bool bfix = distance <= traceData.slowDistance;
                        float speedVal = CalcTraceSpeed();
                        // Unlike the hit-ball branch, the height is the preset's Y unscaled, and
                        // the Z gap is targetCameraGapPosZ.
                        target.y = this.cameraSetter.curCameraData.position.y;
                        target.z -= traceData.targetCameraGapPosZ;
                        this.camera.transform.position = Vector3.MoveTowards(camera.transform.position, target, speedVal * (bfix ? traceData.traceAddSpeed : 1.0f));
                        goCamera.transform.LookAt(lookAtTarget);
                    }
                    break;
            }
            return true;
        }

        /// <summary> 대기시 카메라 추적을 처리하는 메서드 </summary>
        private bool FrameTraceWaitCamera()
        {
            // A positive LRValue places the camera on the negative-X side, otherwise on the
            // positive side, at the table's fixed height and depth.
            float x = gameInfo.LRValue > 0.0f ? traceData.waitMoveX * -1.0f : traceData.waitMoveX;
            Vector3 target = new Vector3(x, traceData.waitMoveY, traceData.waitMoveZ);
            float distance = Vector3.Distance(camera.transform.position, target);
            // The step grows with the remaining distance, so the camera slows as it arrives: 10
            // units away, with waitSpeed 1.8 and a fixed step of 0.02, it moves 0.36 this call.
            float speedVal = Time.fixedDeltaTime * distance * traceData.waitSpeed;
            camera.transform.position = Vector3.MoveTowards(camera.transform.position, target, speedVal);
            goCamera.transform.LookAt(this.CalcLimitLookAt());
            return true;
        }

        /// <summary> 카메라 추적 시 속도(이동량)를 리턴합니다. </summary>
        private float CalcTraceSpeed()
        {
            // This is a constant step per call, independent of distance, unlike the wait movement.
            return Time.fixedDeltaTime * traceData.traceSpeed;
        }

        /// <summary> 카메라 제한 설정에 맞는 LookAt target 위치를 리턴합니다. </summary>
        private Vector3 CalcLimitLookAt()
        {
            Vector3 result = this.lookAtTarget;
            Vector3 target = goTarget.transform.position;
            // The look height is 70% of the target's height but not below 0.9, and it moves at
            // most 0.5 from the current look-at height each call.
            target.y = Mathf.Max(target.y * 0.7f, defaultTargetY);
            target.y = Mathf.MoveTowards(result.y, target.y, 0.5f);
            result = target;
            // From here target is the camera-to-point vector, and its full length is used as the
            // distance for the angle limit.
            target -= this.goCamera.transform.position;

            float dist = target.magnitude;
            float limitAngleX = GameGlobal.Inst.limitAngleX;
            // This caps the look point's height so the upward angle stays within limitAngleX: 20
            // units away at 30 degrees allows about 11.5 above the camera.
            float limitPosY = dist * Mathf.Tan(limitAngleX * Mathf.Deg2Rad) + this.goCamera.transform.position.y;
            if (limitPosY < result.y)
                result.y = limitPosY;
            return result;
        }
    }
}
