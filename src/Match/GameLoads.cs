using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Match
{
    /// <summary>
    /// 게임 리소스 비동기 로드를 지원한다.
    /// </summary>
    public class RescAsyncLoader : RescLoader
    {
        public RescAsyncLoader(MonoBehaviour gc)    { gcLoad = gc; }
        public MonoBehaviour gcLoad                 { get; private set; }
        private Coroutine loadRoutine;

        /// <summary>
        /// 등록된 게임 리소스에 대한 일괄 로드 수행
        /// </summary>
        public override bool Loading()
        {
            // Returns at once. Callers must poll isDone for completion.
            loadRoutine = gcLoad.StartCoroutine(LoadAsync());
            return true;
        }

        /// <summary> 중단 호출 함수 </summary>
        public override void Break()
        {
            // Stops the coroutine that was started by Loading.
            if (loadRoutine != null) { gcLoad.StopCoroutine(loadRoutine); loadRoutine = null; }
            base.Break();
        }

        /// <summary>
        /// 게임 리소스에 대한 비동기 일괄 로드 수행
        /// </summary>
        private IEnumerator LoadAsync()
        {
            LOG("[LOAD.A] {0} : game resc({1:00}) load starting.~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~", Now(), rescCount);
            isDone = false;
            // This reset is deferred to the coroutine's first step, so isDone keeps its old value
            // until then.
            loadCount = 0;
            yield return null;

            for (int i = 0; i < rescCount; i++)
            {
                IGameResc resc = rescList[i];
                // A failed load is only logged. Loading goes on with the next resource and still
                // ends with isDone = true.
                bool result = resc.Load();
                loadCount++;
                LOG("[LOAD.A] {0} : game resc({1:00}.{2}) load step {3}", Now(), loadCount, resc.type.ToString(), ((result == true) ? "ok!" : "failed!"));
                // Yields one frame per resource so the UI can redraw progress in between.
                yield return null;
            }

            LOG("[LOAD.A] {0} : game resc({1:00}) load complete.~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~", Now(), rescCount);
            // One extra frame passes after the completion log before isDone turns true.
            yield return null;
            isDone = true;
        }

    }


    /// <summary>
    /// 게임 리소스를 지원하는 기본 구조
    /// </summary>
    public class GameResc : IGameResc
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public GameResc(RescType rcType, dgRescLoad rcLoad)         { type = rcType; load = rcLoad; }
        public RescType type                                        { get; private set; }
        public dgRescLoad load                                      { get; private set; }

        /// <summary>
        /// 게임 리소스 로드 수행
        /// </summary>
        public bool Load()
        {
            // A resource without a loader counts as a failure, not an exception.
            if (load == null) { return false; }
            return load.Invoke();
        }
    }


    /// <summary>
    /// 게임 리소스 일괄 로드를 지원하는 기본 구조
    /// </summary>
    public class RescLoader
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public RescLoader()
        {
            isDone = false;
            if (rescList == null) { rescList = new List<IGameResc>(4); }
        }
        public bool isDone                              { get; protected set; }
        public List<IGameResc> rescList                 { get; protected set; }
        public int rescCount                            { get { return rescList.Count; } }
        public int loadCount                            { get; protected set; }
        /// <summary>
        /// Using +1 on both sides keeps progress above zero and avoids dividing by zero. For
        /// example, 0 of 4 gives 0.2, and 4 of 4 gives 1.0.
        /// </summary>
        public float loadRatio                          { get { return Mathf.Clamp01((float)(loadCount + 1) / (float)(rescCount + 1)); } }


        /// <summary>
        /// 리소스 추가
        /// </summary>
        public virtual void AddResc(IGameResc resc)
        {
            // Null resources are ignored silently.
            if (resc == null) { return; }
            rescList.Add(resc);
        }
        /// <summary>
        /// 로드 수행
        /// </summary>
        public virtual bool Loading()
        {
            LOG("[LOAD.N] {0} : game resc({1:00}) load starting.~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~", Now(), rescCount);
            isDone = false;
            loadCount = 0;

            // Loads every resource in sequence on the calling frame.
            for (int i = 0; i < rescCount; i++)
            {
                IGameResc resc = rescList[i];
                bool result = resc.Load();
                loadCount++;
                LOG("[LOAD.N] {0} : game resc({1:00}.{2}) load step {3}", Now(), loadCount, resc.type.ToString(), ((result == true) ? "ok!" : "failed!"));
            }

            LOG("[LOAD.N] {0} : game resc({1:00}) load complete.~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~", Now(), rescCount);
            isDone = true;
            return true;
        }
        /// <summary>
        /// 중단 호출
        /// </summary>
        public virtual void Break()
        {
            if (rescList != null) { rescList.Clear(); }
        }

        #region 게임 리소스 등록 및 로그 출력

        /// <summary>
        /// 게임 리소스 추가 함수
        /// </summary>
        public static void ADD(IGameResc gResc)
        {
            // This is a no-op when no loader instance exists.
            if (Instance.rescLoader != null) { Instance.rescLoader.AddResc(gResc); }
        }

        /// <summary>
        /// 게임 리소스 추가 함수
        /// </summary>
        public static void ADD(RescType rcType, dgRescLoad rcLoad)
        {
            ADD(new GameResc(rcType, rcLoad));
        }

        /// <summary>
        /// 로그 출력 함수
        /// </summary>
        public static void LOG(string format, params object[] args)
        {
            Debug.LogFormat(format, args);
        }
        /// <summary>
        /// 시간 문자열 획득 함수
        /// </summary>
        public static string Now()
        {
            // The format holds only minutes, seconds and milliseconds, for log stamps.
            return System.DateTime.Now.ToString("mm:ss.fff");
        }
        #endregion
    }
}
