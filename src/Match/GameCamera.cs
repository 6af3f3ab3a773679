/*
 * Drives the in-field camera and the watch (replay) camera at runtime. Initialize finds the scene
 * objects "WatchCamera" and "InFieldCamera", wraps each in a GameCameraSetInfo, restores the saved
 * view, batter and pitcher choices from PlayerPrefs, then builds the shake, FOV and trace helpers.
 * ActiveCamera and its variants look up a preset by CameraType through the nested CameraSetter,
 * write its position, rotation, FOV and clip planes to the camera, and keep the returned action
 * type. FixedUpdate then advances curCamTime and, while unlocked, runs tracing for trace action
 * types and advances the shake. Most members read through setInfo, so Initialize must succeed
 * before they are used and they fail again after Destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Match
{
    /// <summary>
    /// 카메라의 런타임 제어를 담당한다.<br/>
    /// 필드오브뷰를 변경하거나 퀄러티에 따라 TBL을 검색하여 카메라의 상태값을 셋업하는 등의 작업을 수행한다.
    /// </summary>
    public class GameCamera
    {
        /// <summary>
        /// Lowest height used for the look-at point when following the ball or a target; for
        /// example, a ball at height 1.0 scaled by 0.7 gives 0.7, which is raised to 0.9.
        /// </summary>
        private const float defaultTargetY = 0.9f;

        /// <summary> 게임에서 사용하는 카메라의 인스턴스 </summary>
        protected GameObject goCamera { get; set; }
        /// <summary>
        /// GetComponent runs on every access, so this depends on Initialize having set goCamera;
        /// while goCamera is null the access throws a NullReferenceException.
        /// </summary>
        public Camera camera
        {
            get
            {
                return goCamera.GetComponent<Camera>();
            }
        }
        /// <summary> 카메라의 제반 정보값을 담고있는 클래스 </summary>
        public GameCameraSetInfo setInfo { get; private set; }

        /// <summary> 관람카메라  </summary>
        protected GameObject goWatchCam { get; set; }
        /// <summary>
        /// Like camera, this fetches the component on each access and needs goWatchCam from
        /// Initialize.
        /// </summary>
        public Camera WatchCam
        {
            get
            {
                return goWatchCam.GetComponent<Camera>();
            }
        }
        /// <summary>
        /// Preset state for the watch camera, created in Initialize with its second argument true;
        /// ActiveWatchCamera reads it and Destroy clears it.
        /// </summary>
        public GameCameraSetInfo WatchCamSetInfo { get; private set; }

        /// <summary>
        /// 카메라가 타게팅하는 오브젝트의 인스턴스
        /// </summary>
        protected GameObject goTarget
        {
            // Both accessors go through setInfo, which holds the target object, so they work only
            // between a successful Initialize and Destroy.
            get
            {
                return this.setInfo.goTarget;
            }

            set
            {
                this.setInfo.SetTargetObj(value);
            }
        }

        /// <summary>
        /// 현재 적용된 카메라의 타입<br/> CameraType을 참고할 것
        /// </summary>
        public CameraType cameraType
        {
            // The current type is kept in setInfo, so the same-type check in ActiveCamera compares
            // against the value stored there.
            get
            {
                return this.setInfo.cameraType;
            }

            set
            {
                this.setInfo.SetCameraType(value);
            }
        }

        /// <summary>
        /// 카메라의 상태값들을 셋팅하는 기능을 담당한다.
        /// </summary>
        protected CameraSetter cameraSetter
        {
            get
            {
                // Null-guarded, unlike the other setInfo wrappers, so isActiveName and
                // isActiveCatcherArm return false before Initialize or after Destroy.
                return this.setInfo != null ? this.setInfo.cameraSetter : null;
            }
        }

        /// <summary> 카메라가 타게팅할 또는 바라볼 LookAt 포지션 </summary>
        private Vector3 targetPos
        {
            get
            {
                // GetCameraPosCalc starts each step from this point, and FrameNormalCamera aims
                // the camera at it.
                return this.setInfo.lookAtTarget;
            }
        }

        /// <summary> 카메라가 락되었는지를 참조.(일시정지시켜놓음) </summary>
        public bool isLockCamera
        {
            get
            {
                // Returns the same setInfo flag as isLock.
                return this.setInfo.isLock;
            }
        }

        /// <summary> 현재 카메라가 공을 따라가고 있는지 확인 </summary>
        public bool isTraceBall
        {
            get
            {
                return this.setInfo.isTraceBall;
            }
        }

        /// <summary>
        /// Checked by ActiveCamera and FixedUpdate: while true, camera switches are ignored and
        /// FixedUpdate runs no tracing or shaking.
        /// </summary>
        public bool isLock
        {
            get
            {
                return this.setInfo.isLock;
            }
        }

        /// <summary>
        /// 공을 추적기능을 담당한다.
        /// </summary>
        public ICameraTrace cameraTrace { get; private set; }

        /// <summary>
        /// Null until Init has created cameraTrace; FrameNormalCamera reads its target directly, so
        /// it relies on Init having run.
        /// </summary>
        public SmoothLookAt smoothLookAt
        {
            get
            {
                return this.cameraTrace != null ? this.cameraTrace.smoothLookAt : null;
            }
        }


        /// <summary>
        /// 카메라 필드오브뷰 제어기능을 담당한다.
        /// </summary>
        public ICameraFov cameraFov { get; private set; }
        public float fovSpeed
        {
            get
            {
                // Falls back to 5 when no FOV helper exists; FrameNormalCamera uses the value as a
                // speed factor when gliding toward movePos.
                return this.cameraFov != null ? this.cameraFov.fovSpeed : 5f;
            }
        }

        /// <summary>
        /// 카메라 흔들기 기능을 담당한다.
        /// </summary>
        public ICameraShake cameraShake { get; private set; }

        /// <summary>
        /// 게임매니저의 인스턴스<br/>
        /// GameManager를 참고할 것.
        /// </summary>
        GameManager gameMgr
        {
            get
            {
                // Resolved through Instance on every access rather than kept in a field.
                return Instance.gameMgr;
            }
        }

        /// <summary>
        /// 현재 카메라가 관람모드 상태인지를 참조.<br/>
        /// 리플레이 상태일때.
        /// </summary>
        public bool isWatchMode
        {
            get
            {
                // Watch mode decides whether the view-camera cycle uses the Observer_Mode presets
                // or the AutoPlayCamera presets.
                return gameMgr.isWatch;
            }
        }

        /// <summary>
        /// 볼매니저의 인스턴스
        /// </summary>
        BallManager ballMgr
        {
            get
            {
                // Yields null without a game manager; GetCameraPosCalc dereferences the result
                // directly.
                return gameMgr != null ? gameMgr.ballMgr : null;
            }
        }

        /// <summary>
        /// 카메라 필드오브뷰 제어를 위한 제어기능 인스턴스를 생성한다.<br/>
        /// 1. 카메라흔들기<br/>
        /// 2. 카메라필드오브뷰 제어<br/>
        /// 3. 카메라가 타게팅할 오브젝트 세팅<br/>
        /// </summary>
        private void Init()
        {
            // The shake helper gets the Camera, while the FOV and trace helpers are handed the
            // same setInfo instance, so this must run after setInfo is assigned in Initialize.
            this.cameraShake = new CameraShakeSetter(camera);
            this.cameraFov = new CameraFovSetter(setInfo);
            this.cameraTrace = new CameraTraceSetter(setInfo);
        }

        /// <summary>
        /// 초기화 수행<br/>
        /// 1. 게임 카메라 검색<br/>
        /// 2. 현재 퀄러티에 맞는 TBL데이터 추출<br/>
        /// 3. 제어를 위한 인터넘멤버 생성
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            // The watch camera is set up first; if it fails, false is returned before the in-field
            // camera is looked up, so setInfo and the helpers stay unset.
            goWatchCam = GameObject.Find("WatchCamera");
            if (null == goWatchCam)
            {
                Debug.LogError("[CAMERA] object find failed!");
                return false;
            }

            if (null == goWatchCam.GetComponent<Camera>())
            {
                Debug.LogError("[CAMERA] camera find failed!");
                return false;
            }
            // The second argument is true for the watch camera and false for the in-field camera
            // below.
            WatchCamSetInfo = new GameCameraSetInfo(goWatchCam, true);

            WatchCamSetInfo.SetLockCamera(false);

            // 카메라 초기화
            goCamera = GameObject.Find("InFieldCamera");
            if (null == goCamera)
            {
                Debug.LogError("[CAMERA] object find failed!");
                return false;
            }

            if (null == goCamera.GetComponent<Camera>())
            {
                Debug.LogError("[CAMERA] camera find failed!");
                return false;
            }
            
            setInfo = new GameCameraSetInfo(goCamera, false);
            // Unlocked so that the first ActiveCamera call and FixedUpdate are not skipped.
            this.setInfo.SetLockCamera(false);
            
            // 옵션 초기화
            this.cameraType = CameraType.None;
            this.curCamTime = 0.0f;
            // Defaults depend on the mode and are replaced by any choice saved by the
            // Active*Camera methods; the stored ints are cast back to CameraType as they are, and
            // ActiveViewCamera, ActiveBatterCamera and ActivePitcherCamera bring values outside
            // their ranges back in.
            this.curViewCamera = this.isWatchMode ? CameraType.Observer_Mode_01 : CameraType.AutoPlayCamera_01;
            this.curBatterCamera = CameraType.Batter_View_01;
            this.curPitcherCamera = CameraType.Pitcher_View_01;
            if (PlayerPrefs.HasKey("ViewCameraNumber"))
            {
                this.curViewCamera = (CameraType)PlayerPrefs.GetInt("ViewCameraNumber");
            }
            if (PlayerPrefs.HasKey("BatterCameraNumber"))
            {
                this.curBatterCamera = (CameraType)PlayerPrefs.GetInt("BatterCameraNumber");
            }
            if (PlayerPrefs.HasKey("PitcherCameraNumber"))
            {
                this.curPitcherCamera = (CameraType)PlayerPrefs.GetInt("PitcherCameraNumber");
            }

            // Runs last because the FOV and trace helpers take setInfo, which exists only once the
            // in-field camera has been found.
            Init();
            
            return true;
        }

        /// <summary>
        /// 카메라 파괴시 내부멤버 파기<br/>
        /// GarbageCollector대상이 되도록 레퍼런스들을 null처리
        /// </summary>
        public void Destroy()
        {
            // The scene objects are only dereferenced, not destroyed; members that read setInfo
            // throw until Initialize runs again.
            goCamera = null;
            goWatchCam = null;

            if (this.setInfo != null)
            {
                this.setInfo.Destroy();
                this.setInfo = null;
            }

            if (this.WatchCamSetInfo != null)
            {
                this.WatchCamSetInfo.Destroy();
                this.WatchCamSetInfo = null;
            }
        }

        /// <summary>
        /// 타게팅할 오브젝트와 타게팅모드를 셋팅<br/>
        /// goTarget이 볼인경우 궤도를 따라가도록 함.
        /// </summary>
        /// <param name="go">타게팅할 오브젝트의 인스턴스</param>
        /// <param name="trace">볼인 경우 궤도를 따라갈 것인지 여부</param>
        public void SetTarget( GameObject go, bool trace = false )
        {
            // Order: set the object, set the tracing mode (which also calls SetRangeFovSpeed),
            // then leave after-error mode so FrameNormalCamera aims straight at targetPos.
            SetTargetObj(go);
            SetTraceBall(trace);
            SetAfterError(false);
        }

        private void SetTargetObj(GameObject go)
        {
            this.cameraTrace.SetTargetObj(go);
        }
        /// <summary>
        /// CheckDefenderCamera calls this right after SetTarget has made the ball the target.
        /// </summary>
        public void SetTargetPos()
        {
            this.cameraTrace.SetTargetPosition();
        }
        public void SetTraceBall(bool trace)
        {
            // FOV speed is refreshed whenever the tracing mode is set, which includes every
            // SetTarget call.
            this.cameraTrace.SetTraceBall(trace);
            this.cameraFov.SetRangeFovSpeed();
        }

        /// <summary>
        /// 카메라 트레이스 해제<br/>
        /// 이펙트로 타겟팅한 카메라를 트레이스 해제건에 사용할 UpdateCamera FixTime 에 사용 중...
        /// </summary>
        public void SetLock(bool bLock)
        {
            // While the flag is set, ActiveCamera returns early and FixedUpdate skips tracing and
            // shaking.
            this.setInfo.SetLockCamera(bLock);
        }

        public void Shake()
        {
            // Only starts the shake; FixedUpdate advances it through UpdateSkake, and it does not
            // advance while the camera is locked.
            this.cameraShake.OnStartShake();
        }

        /// <summary>
        /// SmoothruleLookAt에 타겟할 오브젝트를 설정
        /// </summary>
        /// <param name="go">타게팅할 오브젝트</param>
        public void SetSmLookAt(GameObject go)
        {
            // While the smooth look-at has a target, FrameNormalCamera aims at that target's
            // position plus offset and skips its own tracking.
            this.cameraTrace.SetSmoothLookAt(go);
        }

        /// <summary>
        /// 지정한 타입의 카메라를 적용.
        /// </summary>
        /// <param name="type">카메라 타입. CameraType 참고</param>
        public void ActiveCamera(CameraType type, int routine)
        {
            // Forwards with no mirroring and no target; routine matters only for Routine_Pitcher
            // and Routine_Batter presets.
            ActiveCamera(type, false, null, routine);
        }

        public void ActiveCamera(CameraType type, bool mirror = false, GameObject target = null, int routine = 0)
        {
            // Locked cameras and requests for the type already active return here, so
            // re-requesting the current camera neither reapplies its preset nor resets curCamTime.
            if (isLock)
                return;

            if (this.cameraType == type)
                return;

            this.gameMgr.gameInfo.nextDirectionType = IngameDirectionType.Max;

            // The timer restarts and the preset is applied; the returned action type decides
            // whether FixedUpdate runs tracing, and a type with no preset returns None, which
            // turns tracing off.
            this.curCamTime = 0.0f;
            this.cameraType = type;
            this.actionType = this.cameraSetter.ApplyCamera(this.camera, this.cameraType, routine, mirror);

            // The old target is cleared first. For a TraceTarget preset other than TraceCamera_02,
            // the given object becomes the smooth look-at target; otherwise the smooth look-at is
            // cleared and the object becomes the followed target with ball tracing off.
            this.SetTarget(null);
            if (this.cameraType != CameraType.TraceCamera_02 && this.actionType == CameraActionType.TraceTarget)
            {
                this.cameraTrace.SetSmoothLookAt(target);
            }
            else
            {
                this.cameraTrace.SetSmoothLookAt(null);
                this.SetTarget(target);
            }
            this.SetAfterError(false);
            // A zero movePos disables the glide in FrameNormalCamera until SetMove sets a
            // destination.
            this.movePos = Vector3.zero;
            
            gameMgr.playerMgr.ExceptActiveParts(E_PLAYER_POSITION.ePP_C);

            // Contend cameras start their matching slow motion, and every other successful switch
            // stops it.
            this.ActiveSlotCamera(type);
        }

        public void ActiveWatchCamera(CameraType type, bool mirror = false, GameObject target = null, int routine = 0)
        {
            // Returns when Initialize has not created the watch camera info.
            if (this.WatchCamSetInfo == null)
                return;

            // ApplyCamera2 writes the same transform, FOV and clip values as ApplyCamera but
            // touches no animation; the lock and same-type checks of ActiveCamera are not applied,
            // and the returned action type is discarded.
            this.WatchCamSetInfo.cameraSetter.ApplyCamera2(this.WatchCam, type, routine, mirror);
            
            // The preset is written to the watch camera, then the object is switched on.
            goWatchCam.SetActive(true);
        }

        /// <summary>
        /// 카메라 흔들기 프로세스 수행처리
        /// </summary>
        private void UpdateSkake()
        {
            // Called only from FixedUpdate, and only while the camera is unlocked.
            this.cameraShake.OnUpdateShake();
        }

        private void UpdateFov()
        {
            this.cameraFov.OnUpdateFov();
        }

        /// <summary>
        /// 카메라 타입에 따른 추적 프로세스를 수행
        /// </summary>
        private void UpdateTraceCamera()
        {
            // Trace camera types let the trace helper move the camera, with the FOV updated only
            // when the helper returns true; all other types fall back to FrameNormalCamera even
            // when their action type is a trace type.
            if (this.IsTraceCameraByCameraType())
            {
                if (this.cameraTrace.OnUpdateTraceCamera())
                {
                    this.cameraFov.OnUpdateFov();
                }
                // Has an effect only when the type is TraceWait.
                this.SetActivePlayerParts(true, E_PLAYER_POSITION.ePP_C);
            }
            else
            {
                this.FrameNormalCamera();
            }
        }

        /// <summary>
        /// 카메라 타입에 따른 추적타게팅을 위한 타입을 검사
        /// </summary>
        /// <returns>추적카메라이면 true를 return</returns>
        private bool IsTraceCameraByCameraType()
        {
            // These five types are handed to the trace helper; every other type uses
            // FrameNormalCamera.
            switch (this.cameraType)
            {
            case CameraType.TraceWait:
            case CameraType.TraceCamera_01:
            case CameraType.TraceCamera_02:
            case CameraType.TraceOverrunCamera_Base1:
            case CameraType.TraceOverrunCamera_Home:
                return true;

            default:
                return false;
            }
        }

        /// <summary>
        /// 일반적인 카메라 타입에 대해 프로세스를 수행한다.<br/>
        /// LookAt대상이 설정되어 있으면 해당 대상의 포지션을 LookAt으로<br/>
        /// LookAt대상이 없으면 타게팅 오브젝트의 포지션이 LookAt포지션으로 설정<br/>
        /// </summary>
        private bool FrameNormalCamera()
        {
            // A smooth look-at target takes priority: the look-at point is set to its position
            // plus offset, and the method returns before moving, orienting or re-zooming the
            // camera.
            if (smoothLookAt.target != null)
            {
                setInfo.SetLootAtTargetPosition(smoothLookAt.target.position + smoothLookAt.offset);
                return false;
            }

            // Without a target nothing happens this step; traceTime grows only while a target
            // exists and sets the TraceHit approach speed in GetCameraPosCalc.
            if (this.goTarget == null) return false;
            this.traceTime += UnityEngine.Time.fixedDeltaTime;

            Vector3 pos = GetCameraPosCalc();

            // The glide runs only when the ball is not being traced and SetMove has set a
            // destination. Each step moves fixedDeltaTime × (fovSpeed + 3 on TraceCamera_01) +
            // 0.0002 × distance, where distance runs from the camera to the look-at point dropped
            // to the ground. Example: a step of 0.02, fovSpeed 5, another type, distance 50 → 0.1
            // + 0.01 = 0.11 units.
            if(!isTraceBall && movePos != Vector3.zero)
            {
                Vector3 tempTarget = targetPos;
                tempTarget.y = 0.0f;

                float _dist = Vector3.Distance(this.camera.transform.position, tempTarget);
                float _addSpeed = this.cameraType == CameraType.TraceCamera_01 ? 3.0f : 0.0f;
                float travelTime = UnityEngine.Time.fixedDeltaTime * (this.fovSpeed + _addSpeed) + _dist * 0.0002f;
                this.camera.transform.position = Vector3.MoveTowards(this.camera.transform.position, movePos, travelTime);
            }

            // Stores the computed point as the look-at target position in setInfo.
            setInfo.SetLootAtTargetPosition(pos);

            // In after-error mode the aim point closes fixedDeltaTime times the remaining gap each
            // step, so it eases in rather than snapping; with a gap of 10 and a step of 0.02 it
            // moves 0.2 and leaves 9.8.
            if (this.isAfterError == true)
            {
                this.targetAfterError = Vector3.MoveTowards(this.targetAfterError, targetPos, Time.fixedDeltaTime * Vector3.Distance(this.targetAfterError, targetPos));
                this.goCamera.transform.LookAt(this.targetAfterError);
            }
            else
            {
                this.goCamera.transform.LookAt(targetPos);
            }

            // The FOV is updated on each step that reaches this point.
            this.cameraFov.OnUpdateFov();
            
            return true;
        }

        /// <summary>
        /// Starts from the current look-at point and chooses a new one by what is followed. A ball
        /// target is handled by action type and tracing mode. Any other target is approached at
        /// most 0.3 units per step.
        /// </summary>
        private Vector3 GetCameraPosCalc()
        {
            Vector3 pos = this.targetPos;
            // Compares the target with the ball through ballMgr, so ballMgr and ballObject must be
            // set whenever a target exists.
            if (this.ballMgr.ballObject.Equals(this.goTarget))
            {
                // On a homerun action the look-at jumps straight to the ball, with no smoothing or
                // height limit.
                if (this.actionType == CameraActionType.TraceHomerun)
                {
                    pos = this.goTarget.transform.position;
                }
                else if (this.isTraceBall)
                {
                    Vector3 ball = this.goTarget.transform.position;
                    // Height is 70 percent of the ball's height with 0.9 as the floor, and changes
                    // by at most 0.5 per step. Example: ball at 4 gives 2.8; from a previous
                    // height of 1 the point reaches 1.5 this step.
                    ball.y = Mathf.Max(ball.y * 0.7f, defaultTargetY);
                    ball.y = Mathf.MoveTowards(pos.y, ball.y, 0.5f);

                    pos = ball;
                    // Horizontal distance from the camera to the ball limits how high the camera
                    // may look. maxHeight = distance × tan(limitAngleX) + camera height; with
                    // distance 20, 30 degrees (tan ≈ 0.577) and camera height 2 the cap is about
                    // 13.5.
                    ball -= this.goCamera.transform.position;
                    ball.y = 0;

                    float distance = ball.magnitude;
                    float limitAngleX = Singleton<GameGlobal>.Inst.limitAngleX;
                    float maxHeight = distance * Mathf.Tan(limitAngleX * Mathf.Deg2Rad) + this.goCamera.transform.position.y;
                    if (maxHeight < pos.y)
                    {
                        pos.y = maxHeight;
                    }
                }
                else
                {
                    // A hit ball that is not traced is led ahead: for Homerun or GroundDouble the
                    // camera aims at the first impact position, and otherwise at the catch target
                    // that the defense AI provides for the camera.
                    if (this.gameMgr.ballMgr.ballType == BallType.HitBall)
                    {
                        //타격되는 볼 추적 시

                        Vector3 tempPos = Vector3.zero;

                        if (this.gameMgr.gameInfo.hitResult == HitResult.Homerun
                            || this.gameMgr.gameInfo.hitResult == HitResult.GroundDouble)
                        {
                            tempPos = this.gameMgr.ballMgr.ballPhysics.GetImpactPosition(0);
                        }
                        else
                        {
                            tempPos = this.gameMgr.defenseAIMgr.CatcherTarget_For_Camera;
                        }

                        // On TraceHit the point moves toward the lead point by traceTime × 1.4 /
                        // first impact time per step, so the step grows as traceTime grows.
                        // Example: traceTime 0.5 and impact time 2 give 0.35 units. A zero impact
                        // time makes the step infinite, and the point jumps straight to the lead
                        // point.
                        if (this.actionType == CameraActionType.TraceHit)
                        {
                            tempPos.y = Mathf.Max(tempPos.y * 0.7f, defaultTargetY);
                            pos = Vector3.MoveTowards(pos, tempPos, this.traceTime * 1.4f / this.gameMgr.ballMgr.ballPhysics.GetImpactTime(0));
                        }
                        else
                        {
                            // Other actions jump straight to the lead point, with height raised to
                            // at least 0.9.
                            tempPos.y = Mathf.Max(tempPos.y, defaultTargetY);

                            pos = tempPos;
                        }
                    }
                    else
                    {
                        // A ball that is not a hit ball is followed at the fixed height 0.9,
                        // moving at most 0.7 units per step.
                        Vector3 tempPos = this.goTarget.transform.position;
                        tempPos.y = defaultTargetY;
                        pos = Vector3.MoveTowards(pos, tempPos, 0.7f);
                    }
                }
            }
            else
            {
                // A target 1 unit away is reached in four steps: 0.3, 0.6, 0.9, then 1.0.
                Vector3 tempPos = this.goTarget.transform.position;
                tempPos.y = Mathf.Max(tempPos.y, defaultTargetY);
                pos = Vector3.MoveTowards(pos, tempPos, 0.3f);
            }
            return pos;
        }

        /// <summary>
        /// Switches the type without the lock and same-type checks of ActiveCamera.
        /// ApplyCamera(type) only looks up the routine-0 preset, so the transform, FOV and
        /// animation stay as they are, while the action type comes from the new preset and the name
        /// flag is forced on.
        /// </summary>
        public void OnHitCamera(CameraType type)
        {
            this.cameraType = type;
            this.cameraSetter.ApplyCamera(this.cameraType);
            this.cameraSetter.isActiveName = true;

            this.actionType = this.cameraSetter.curCameraData.action;
            
            this.SetActivePlayerParts(true, E_PLAYER_POSITION.ePP_C);
        }

        /// <summary>
        /// Only TraceWait has an effect: it sets the catcher-arm flag and calls ExceptActiveParts
        /// with the given position; other types change nothing.
        /// </summary>
        private void SetActivePlayerParts(bool bActive, E_PLAYER_POSITION type)
        {
            switch (this.cameraType)
            {
            case CameraType.TraceWait:
                this.cameraSetter.isActiveCatcherArm = true;
                this.gameMgr.playerMgr.ExceptActiveParts(type);
                break;
            }
        }
        #region <멤버변수>

        /// <summary> 카메라 시캔스가 끝나고 날라가는지 </summary>
        protected bool isAfterError { get; set; }

        /// <summary>
        /// 카메라 날라가는 타입
        /// </summary>
        public CameraActionType actionType { get; protected set; }

        /// <summary> 이펙트 노출 및 비노출 여부(수정) </summary>
        public bool isActiveName
        {
            // True only when the preset's flag is on, the ball is not a hit ball and no bunt is
            // ready; a preset with the flag on therefore reads false during bunt setup.
            get
            {
                return cameraSetter != null ? cameraSetter.isActiveName && (this.ballMgr.ballType != BallType.HitBall && !this.gameMgr.gameInfo.isBuntReady) : false;
            }
        }

        /// <summary> 캐쳐 어깨 비인식(수정) </summary>
        public bool isActiveCatcherArm
        {
            get
            {
                return cameraSetter != null ? cameraSetter.isActiveCatcherArm : false;
            }
        }
        
        /// <summary> 카메라가 따라가는 시간 </summary>
        public float curCamTime { get; set; }
        #endregion
        /// <summary>
        /// Selected view, batter and pitcher cameras; each Active*Camera method writes its choice
        /// to PlayerPrefs, and Initialize reads it back.
        /// </summary>
        public CameraType curViewCamera { get; private set; }
        public CameraType curBatterCamera { get; private set; }
        public CameraType curPitcherCamera { get; private set; }
        /// <summary>
        /// Offset of the last selected camera from the first type of its group, so the first type
        /// gives 0.
        /// </summary>
        public int curCameraNO { get; private set; }

        /// <summary>
        /// Returns null after Destroy.
        /// </summary>
        public GameObject GetCameraObj()
        {
            return goCamera;
        }
        
        /// <summary>
        /// Entering after-error mode saves the current look-at point as the start of the eased
        /// LookAt in FrameNormalCamera; leaving it keeps the old snapshot, which the next entry
        /// overwrites.
        /// </summary>
        public void SetAfterError(bool afterError)
        {
            this.isAfterError = afterError;
            if (this.isAfterError == true)
            {
                this.targetAfterError = this.targetPos;
            }
        }

        /// <summary>
        /// Fixed-step time accumulated by FrameNormalCamera while a target exists.
        /// </summary>
        private float traceTime;
        /// <summary>
        /// Glide destination for FrameNormalCamera; zero means no glide.
        /// </summary>
        Vector3 movePos = Vector3.zero;
        Vector3 targetAfterError = Vector3.zero;

        /// <summary>
        /// Returns when no preset is active. The destination keeps the camera's current x and takes
        /// y and z from the preset, so the glide changes only height and depth.
        /// </summary>
        public void SetMove()
        {
            var _curData = cameraSetter.curCameraData;
            if (_curData == null)
                return;

            Vector3 _tempPos = _curData.position;
            this.movePos = new Vector3(this.camera.transform.position.x, _tempPos.y, _tempPos.z);
        }

        /// <summary>
        /// Runs on every successful ActiveCamera switch, so leaving a contend camera always stops
        /// slow motion.
        /// </summary>
        private void ActiveSlotCamera(CameraType type)
        {
            switch(type)
            {
                case CameraType.Contend_base1:
                    this.gameMgr.slowMotionMgr.StartSlowMotion(CameraSlowMotionKind.Contend_1B);
                    break;

                case CameraType.Contend_home:
                    this.gameMgr.slowMotionMgr.StartSlowMotion(CameraSlowMotionKind.Contend_Home);
                    break;

                default:
                    this.gameMgr.slowMotionMgr.StopSlowMotion();
                    break;
            }
        }

        /// <summary>
        /// Types below the first of the group become the first; types at or past first + count − 1
        /// become the group's last type (Observer_Mode or AutoPlayCamera_End), which GetCameraData
        /// maps to the last loaded entry. For example, with four auto-play entries, every type from
        /// AutoPlayCamera_01 + 3 on becomes AutoPlayCamera_End.
        /// </summary>
        public void ActiveViewCamera()
        {
            if (this.isWatchMode)
            {
                // 리플레이 모드 
                if (this.curViewCamera < CameraType.Observer_Mode_01)
                {
                    this.curViewCamera = CameraType.Observer_Mode_01;
                }
                else if (this.curViewCamera >= CameraType.Observer_Mode_01 + this.cameraSetter.observerCamCount - 1)
                {
                    this.curViewCamera = CameraType.Observer_Mode;
                }

                this.ActiveCamera(this.curViewCamera, false, null, 0);
                this.curCameraNO = this.curViewCamera - CameraType.Observer_Mode_01;
                // Saved so that Initialize restores this view next time.
                PlayerPrefs.SetInt("ViewCameraNumber", (int)this.curViewCamera);
            }
            else
            {
                // 자동플레이 모드
                if (this.curViewCamera < CameraType.AutoPlayCamera_01)
                {
                    this.curViewCamera = CameraType.AutoPlayCamera_01;
                }
                else if (this.curViewCamera >= CameraType.AutoPlayCamera_01 + this.cameraSetter.autoCamCount - 1)
                {
                    this.curViewCamera = CameraType.AutoPlayCamera_End;
                }

                this.ActiveCamera(this.curViewCamera, false, null, 0);
                this.curCameraNO = this.curViewCamera - CameraType.AutoPlayCamera_01;
                PlayerPrefs.SetInt("ViewCameraNumber", (int)this.curViewCamera);
            }
        }

        /// <summary>
        /// Steps to the next type and wraps from the group's last type back to its first;
        /// ActiveViewCamera then clamps, so stepping past the last loaded numbered entry lands on
        /// the last type. If the result equals the active type, ActiveCamera reapplies nothing.
        /// </summary>
        public CameraType NextViewCamera()
        {
            if (this.isWatchMode)
            {
                // 리플레이 모드 
                if (this.curViewCamera != CameraType.Observer_Mode)
                {
                    this.curViewCamera++;
                }
                else
                {
                    this.curViewCamera = CameraType.Observer_Mode_01;
                }
            }
            else
            {
                // 자동플레이 모드
                if (this.curViewCamera != CameraType.AutoPlayCamera_End)
                {
                    this.curViewCamera++;
                }
                else
                {
                    this.curViewCamera = CameraType.AutoPlayCamera_01;
                }
            }

            ActiveViewCamera();
            
            return this.curViewCamera;
        }
        
        /// <summary>
        /// Any value outside Batter_View_01 to _03 resets to _01, so NextBatterCamera cycles 01 →
        /// 02 → 03 → 01 and curCameraNO stays between 0 and 2. Mirroring negates the preset's x
        /// position and y rotation.
        /// </summary>
        public void ActiveBatterCamera(bool mirror)
        {
            if (this.curBatterCamera < CameraType.Batter_View_01)
            {
                this.curBatterCamera = CameraType.Batter_View_01;
            }
            else if (this.curBatterCamera > CameraType.Batter_View_03)
            {
                this.curBatterCamera = CameraType.Batter_View_01;
            }

            this.ActiveCamera(this.curBatterCamera, mirror, null, 0);
            this.curCameraNO = this.curBatterCamera - CameraType.Batter_View_01;
            PlayerPrefs.SetInt("BatterCameraNumber", (int)this.curBatterCamera);
        }

        /// <summary>
        /// The increment can go past Batter_View_03; ActiveBatterCamera wraps it to _01.
        /// </summary>
        public CameraType NextBatterCamera(bool mirror)
        {
            this.curBatterCamera++;
            ActiveBatterCamera(mirror);
            return this.curBatterCamera;
        }

        /// <summary>
        /// Same cycle as the batter camera over Pitcher_View_01 to _03, always without mirroring.
        /// </summary>
        public void ActivePitcherCamera()
        {
            if (this.curPitcherCamera < CameraType.Pitcher_View_01)
            {
                this.curPitcherCamera = CameraType.Pitcher_View_01;
            }
            else if (this.curPitcherCamera > CameraType.Pitcher_View_03)
            {
                this.curPitcherCamera = CameraType.Pitcher_View_01;
            }

            this.ActiveCamera(this.curPitcherCamera, false, null, 0);
            this.curCameraNO = this.curPitcherCamera - CameraType.Pitcher_View_01;
            PlayerPrefs.SetInt("PitcherCameraNumber", (int)this.curPitcherCamera);
        }

        public CameraType NextPitcherCamera()
        {
            this.curPitcherCamera++;
            ActivePitcherCamera();
            return this.curPitcherCamera;
        }

        /// <summary>
        /// Does nothing while TraceCamera_01 or _02 is active. Contend cameras switch to their
        /// overrun trace type through OnHitCamera, which applies no transform, and other types seed
        /// the look-at with the ball position before switching to TraceCamera_02, a switch that a
        /// lock skips. In every case that passes the first check, the ball then becomes the target
        /// with tracing off.
        /// </summary>
        public void CheckDefenderCamera(bool overrun)
        {
            if(this.cameraType == CameraType.TraceCamera_01 || this.cameraType == CameraType.TraceCamera_02)
            {
                return;
            }

            this.cameraTrace.SetSmoothLookAt(null);
            switch(this.cameraType)
            {
                case CameraType.Contend_base1:
                    this.OnHitCamera(CameraType.TraceOverrunCamera_Base1);
                    break;

                case CameraType.Contend_home:
                    this.OnHitCamera(CameraType.TraceOverrunCamera_Home);
                    break;

                default:
                    this.setInfo.SetLootAtTargetPosition(this.gameMgr.ballMgr.ballObject.transform.position);
                    this.ActiveCamera(CameraType.TraceCamera_02);
                    break;
            }
            this.SetTarget(this.gameMgr.ballMgr.ballObject);
            this.SetTargetPos();
        }

        public void Update()
        {
        }

        /// <summary>
        /// curCamTime advances even while locked. Only the three trace action types run tracing,
        /// and shaking advances regardless of the action type.
        /// </summary>
        public void FixedUpdate()
        {
            this.curCamTime += UnityEngine.Time.fixedDeltaTime;
            if (this.isLock == false)
            {
                switch (this.actionType)
                {
                    case CameraActionType.TraceHit:
                    case CameraActionType.TraceTarget:
                    case CameraActionType.TraceHomerun:
                        this.UpdateTraceCamera();
                        break;
                }

                this.UpdateSkake();
            }
        }
        
        /// <summary>
        /// Holds the presets loaded from CameraDataTBL for one camera level: auto-play and observer
        /// presets go in ordered lists, every other type in an array indexed by CameraType. A type
        /// with more than one row is wrapped in CameraDataEx, and one with a single row is stored
        /// as that row.
        /// </summary>
        public class CameraSetter
        {
            /// <summary>
            /// One slot per CameraType value (the game-end ceremonies come after Routine_Batter).
            /// </summary>
            private const int cameraTypeCount = (int)CameraType.Max;

            private ICameraData[] camData;
            private List<ICameraData> autoCamData;
            private List<ICameraData> observerData;

            /// <summary>
            /// Replaced by the level passed to Initialize.
            /// </summary>
            private CameraLevel camLevel = CameraLevel._02;
            
            public CameraData curCameraData { get; private set; }

            #region <ActiveOption>
            public bool isActiveName { get; set; }
            public bool isActiveCatcherArm { get; set; }
            #endregion

            public int autoCamCount { get { return this.autoCamData.Count; } }
            public int observerCamCount { get { return this.observerData.Count; } }
            
            public GameManager gameMgr
            {
                get
                {
                    return Instance.gameMgr;
                }
            }

            public bool isWatchMode { get { return this.gameMgr.isWatch; } }

            /// <summary>
            /// Every type from 0 to Max − 1 is queried, and types for which GatherFromTBL returns
            /// false leave no entry. The non-watch camera also gets an Animation component, and
            /// each clip a preset names is loaded once from Resources under "Camera/" plus that
            /// name; missing clips are skipped. The watch setup adds no Animation, and
            /// ApplyCamera2, which is used for the watch camera, does not touch one.
            /// </summary>
            public void Initialize(GameObject camera, CameraLevel level, bool isWatch)
            {
                this.camData = new ICameraData[cameraTypeCount];
                this.autoCamData = new List<ICameraData>();
                this.observerData = new List<ICameraData>();
                this.camLevel = level;

                if (isWatch == true)
                {
                    List<CameraData> datList = new List<CameraData>();
                    for (int i = 0; i < cameraTypeCount; ++i)
                    {
                        if (CameraDataTBL.GatherFromTBL((CameraType)i, this.camLevel, datList) == true)
                        {
                            SetCameraListData(i, datList);
                        }
                    }
                }
                else
                {
                    Animation animation = camera.GetComponent<Animation>();
                    if (null == animation)
                    {
                        animation = camera.AddComponent<Animation>();
                    }
                    List<CameraData> datList = new List<CameraData>();
                    for (int i = 0; i < cameraTypeCount; ++i)
                    {
                        if (CameraDataTBL.GatherFromTBL((CameraType)i, this.camLevel, datList) == false)
                            continue;
                        SetCameraListData(i, datList);

                        foreach (CameraData info in datList)
                        {
                            if (string.IsNullOrEmpty(info.animationClip) == false && null == animation.GetClip(info.animationClip))
                            {
                                AnimationClip clip = Resources.Load(string.Format("Camera/{0}", info.animationClip)) as AnimationClip;
                                if (null != clip)
                                {
                                    animation.AddClip(clip, info.animationClip);
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// List entries are appended in enum order, while GetCameraData reads index type minus
            /// the group's first type, so a lookup matches its type only when every earlier
            /// numbered type in the group also had rows.
            /// </summary>
            private void SetCameraListData(int i, List<CameraData> datList)
            {
                switch ((CameraType)i)
                {
                    case CameraType.AutoPlayCamera_01:
                    case CameraType.AutoPlayCamera_02:
                    case CameraType.AutoPlayCamera_03:
                    case CameraType.AutoPlayCamera_04:
                    case CameraType.AutoPlayCamera_05:
                    case CameraType.AutoPlayCamera_06:
                    case CameraType.AutoPlayCamera_07:
                    case CameraType.AutoPlayCamera_08:
                    case CameraType.AutoPlayCamera_09:
                    case CameraType.AutoPlayCamera_10:
                    case CameraType.AutoPlayCamera_End:
                        if (1 < datList.Count)
                        {
                            this.autoCamData.Add(new CameraDataEx(datList));
                        }
                        else
                        {
                            this.autoCamData.Add(datList[0]);
                        }
                        break;

                    case CameraType.Observer_Mode_01:
                    case CameraType.Observer_Mode_02:
                    case CameraType.Observer_Mode_03:
                    case CameraType.Observer_Mode_04:
                    case CameraType.Observer_Mode_05:
                    case CameraType.Observer_Mode_06:
                    case CameraType.Observer_Mode_07:
                    case CameraType.Observer_Mode_08:
                    case CameraType.Observer_Mode_09:
                    case CameraType.Observer_Mode_10:
                    case CameraType.Observer_Mode:
                        if (1 < datList.Count)
                        {
                            this.observerData.Add(new CameraDataEx(datList));
                        }
                        else
                        {
                            this.observerData.Add(datList[0]);
                        }
                        break;

                    default:
                        if (1 < datList.Count)
                        {
                            this.camData[i] = new CameraDataEx(datList);
                        }
                        else
                        {
                            this.camData[i] = datList[0];
                        }
                        break;
                }
            }

            /// <summary>
            /// Only the array is released; the auto-play and observer lists remain.
            /// </summary>
            public void Destroy()
            {
                camData = null;
            }

            /// <summary>
            /// Only looks up and stores the routine-0 preset, which may be null; the camera itself
            /// is not touched.
            /// </summary>
            public void ApplyCamera(CameraType camType)
            {
                this.curCameraData = this.GetCameraData(camType, 0);
            }

            /// <summary>
            /// Returns None and leaves the camera untouched when no preset exists. Mirroring
            /// negates x position and y rotation: (3, 2, −10) and (10, 20, 0) become (−3, 2, −10)
            /// and (10, −20, 0). The camera needs an Animation component: a named clip is played,
            /// and otherwise any playing animation is stopped.
            /// </summary>
            public CameraActionType ApplyCamera(Camera camera, CameraType camType, int routine, bool mirror)
            {
                this.curCameraData = this.GetCameraData(camType, routine);

                if (this.curCameraData == null)
                {
                    return CameraActionType.None;
                }
                if (mirror == true)
                {
                    camera.transform.localPosition = new Vector3(-this.curCameraData.position.x, this.curCameraData.position.y, this.curCameraData.position.z);
                    camera.transform.localEulerAngles = new Vector3(this.curCameraData.rotation.x, -this.curCameraData.rotation.y, this.curCameraData.rotation.z);
                }
                else
                {
                    camera.transform.localPosition = this.curCameraData.position;
                    camera.transform.localEulerAngles = this.curCameraData.rotation;
                }
                camera.fieldOfView = this.curCameraData.fov;
                camera.nearClipPlane = this.curCameraData.near;
                camera.farClipPlane = this.curCameraData.far;
                this.isActiveName = this.curCameraData.activeName;

                this.isActiveCatcherArm = this.curCameraData.activeCatcherArm;
                if (string.IsNullOrEmpty(this.curCameraData.animationClip) == false)
                {
                    camera.gameObject.GetComponent<Animation>().Play(this.curCameraData.animationClip);
                }
                else
                {
                    camera.gameObject.GetComponent<Animation>().Stop();
                }
                return this.curCameraData.action;
            }


            /// <summary>
            /// Same as ApplyCamera except that no animation is played or stopped.
            /// </summary>
            public CameraActionType ApplyCamera2(Camera camera, CameraType camType, int routine, bool mirror)
            {
                this.curCameraData = this.GetCameraData(camType, routine);

                if (this.curCameraData == null)
                {
                    return CameraActionType.None;
                }
                
                if (mirror == true)
                {
                    camera.transform.localPosition = new Vector3(-this.curCameraData.position.x, this.curCameraData.position.y, this.curCameraData.position.z);
                    camera.transform.localEulerAngles = new Vector3(this.curCameraData.rotation.x, -this.curCameraData.rotation.y, this.curCameraData.rotation.z);
                }
                else
                {
                    camera.transform.localPosition = this.curCameraData.position;
                    camera.transform.localEulerAngles = this.curCameraData.rotation;
                }
                camera.fieldOfView = this.curCameraData.fov;
                camera.nearClipPlane = this.curCameraData.near;
                camera.farClipPlane = this.curCameraData.far;

                this.isActiveName = this.curCameraData.activeName;
                this.isActiveCatcherArm = this.curCameraData.activeCatcherArm;
               
                return this.curCameraData.action;
            }

            /// <summary>
            /// Numbered list types read their offset (Observer_Mode_03 → observerData[2]),
            /// AutoPlayCamera_End and Observer_Mode read the last list element, and other types
            /// read their array slot. An empty slot gives null; routine types choose a row with
            /// GetData(routine), others use getData.
            /// </summary>
            private CameraData GetCameraData(CameraType camType, int routine = 0)
            {
                ICameraData dats = null;
                switch (camType)
                {
                    case CameraType.AutoPlayCamera_01:
                    case CameraType.AutoPlayCamera_02:
                    case CameraType.AutoPlayCamera_03:
                    case CameraType.AutoPlayCamera_04:
                    case CameraType.AutoPlayCamera_05:
                    case CameraType.AutoPlayCamera_06:
                    case CameraType.AutoPlayCamera_07:
                    case CameraType.AutoPlayCamera_08:
                    case CameraType.AutoPlayCamera_09:
                    case CameraType.AutoPlayCamera_10:
                        dats = this.autoCamData[(int)camType - (int)CameraType.AutoPlayCamera_01];
                        break;

                    case CameraType.AutoPlayCamera_End:
                        dats = this.autoCamData[this.autoCamData.Count - 1];
                        break;

                    case CameraType.Observer_Mode_01:
                    case CameraType.Observer_Mode_02:
                    case CameraType.Observer_Mode_03:
                    case CameraType.Observer_Mode_04:
                    case CameraType.Observer_Mode_05:
                    case CameraType.Observer_Mode_06:
                    case CameraType.Observer_Mode_07:
                    case CameraType.Observer_Mode_08:
                    case CameraType.Observer_Mode_09:
                    case CameraType.Observer_Mode_10:
                        dats = this.observerData[(int)camType - (int)CameraType.Observer_Mode_01];
                        break;
                    case CameraType.Observer_Mode:
                        dats = this.observerData[this.observerData.Count - 1];
                        break;
                    default:
                        dats = this.camData[(int)camType];
                        break;
                }


                if (dats == null)
                    return null;

                return IsRoutine(camType) ? dats.GetData(routine) : dats.getData;
            }

            /// <summary>
            /// True only for Routine_Pitcher and Routine_Batter, and each such call writes the type
            /// to the error log.
            /// </summary>
            private bool IsRoutine(CameraType camType)
            {
                switch (camType)
                {
                    case CameraType.Routine_Pitcher:
                    case CameraType.Routine_Batter:
                        Debug.LogError(string.Format("{0}", camType));
                        return true;
                }

                return false;
            }

            private void OnActiveName(bool active)
            {
            }
        }        
    }
}
