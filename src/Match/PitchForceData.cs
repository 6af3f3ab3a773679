using UnityEngine;

namespace Match
{
    public class PitchForceData : IForce
    {
        public PitchType pitchType;
        
        /// <summary>
        /// Max is both the initial value and the value Reset restores.
        /// </summary>
        public PitchRelease pitchRelease = PitchRelease.Max;

        /// <summary>
        /// 강제 공던지기 여부
        /// </summary>
        public bool isForceRelease;
        /// <summary>
        /// 강제 투구 여부
        /// </summary>
        public bool isForcePitch;

        /// <summary>
        /// 강제 타자몸 맞음
        /// </summary>
        public bool isHitByPitch;

        /// <summary>
        ///  강제 Ball확인
        /// </summary>
        public bool isBalls;

        /// <summary>
        /// 공던지는 좌표
        /// </summary>
        public Vector3 pitchPosition = Vector3.zero;

        /// <summary>
        /// 강제 행동 완료
        /// </summary>
        public void Reset()
        {
            // Reset returns every field to its initial value, except pitchType, which goes to
            // Pitch1 rather than the type's default.
            this.pitchRelease = PitchRelease.Max;
            this.pitchType = PitchType.Pitch1;
            this.pitchPosition = Vector3.zero;
            this.isForceRelease = false;
            this.isForcePitch = false;
            this.isHitByPitch = false;
            this.isBalls = false;
        }
    }
}
