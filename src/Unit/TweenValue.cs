/*
 * Animates a float from a start value to an end value over a set duration, driven by Unity's
 * per-frame Update. Play arms it; each frame reports the interpolated value through onPlaying, and
 * the final frame stops the tween and hands endValue to onFinish instead.
 */
using UnityEngine;
using System;

namespace Unit
{
    public class TweenValue : MonoBehaviour
    {
        public float timeValue { get; private set; }

        public float startValue { get; private set; }
        public float endValue { get; private set; }
        public float deltaValue { get; private set; }
        public bool isPlaying { get; private set; }

        public Action<float> onPlaying { get; set; }
        /// <summary>
        /// 재생이 완료 되었을 때
        /// 재생이 완료된 값을 전달 합니다.
        /// </summary>
        public Action<float> onFinish { get; set; }

        public void Update()
        {
            if (!isPlaying)
            {
                return;
            }

            // timeValue is progress per second, and dividing deltaTime by timeScale keeps the
            // duration independent of Time.timeScale. Play(0, 10, 2) sets timeValue to 0.5, so at
            // timeScale 1 the progress reaches 1 after 2 seconds and the value passes 5 halfway
            // through.
            deltaValue += Time.deltaTime / Time.timeScale * timeValue;
            // Progress is clamped to 1, and at 1 the value is set to exactly endValue so the
            // equality check below can end the tween.
            deltaValue = Mathf.Min(deltaValue, 1f);

            float curValue = (deltaValue >= 1f) ? endValue : Mathf.Lerp(startValue, endValue, deltaValue);
            bool isEnd = (curValue == endValue) ? true : false;
            if (isEnd)
            {
                // Stop runs before onFinish, so the callback may call Play again to chain a new
                // tween.
                Stop();

                // 종료
                if (null != onFinish)
                {
                    onFinish(curValue);
                }
            }
            else
            {
                if (null != onPlaying)
                {
                    onPlaying(curValue);
                }
            }
        }

        /// <summary>
        /// Also clears both callbacks, which Play keeps.
        /// </summary>
        public void Reset()
        {
            this.timeValue = 0f;

            this.startValue = 0f;
            this.endValue = 0f;
            this.deltaValue = 0f;

            this.isPlaying = false;

            this.onPlaying = null;
            this.onFinish = null;
        }

        public void Play(float startValue, float endValue, float time = 1f)
        {
            timeValue = 1.0f / time;

            this.startValue = startValue;
            this.endValue = endValue;
            this.deltaValue = 0f;

            this.isPlaying = true;
        }

        public void Stop()
        {
            this.isPlaying = false;
        }
    }
}
