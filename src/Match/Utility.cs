/*
 * Computes a triangle wave for camera shake, rising from 0 to half the cycle length and back once
 * per cycle.
 */
using UnityEngine;

namespace Match
{
    namespace CameraShake
    {
        public static class Utility
        {
            public static float GetFovValue(float shakeTime, float shakeCycleTime)
            {
                // With a cycle of 0.15: a time of 0.075 gives the peak 0.075, 0.1 gives 0.05, and
                // 0.15 gives 0.
                return shakeCycleTime * 0.5f - Mathf.Abs((shakeTime % shakeCycleTime) - (shakeCycleTime * 0.5f));
            }
        }


    }
}
