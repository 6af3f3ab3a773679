using UnityEngine;

namespace Match
{
    public class HitForceData : IForce
    {
        /// <summary>
        /// 강제타격 여부
        /// </summary>
        public bool isForceHit;

        /// <summary>
        /// 강제타격 지점( 현재 LHValue, LRValue 클릭한 지점에 볼을 보내는 중 )
        /// </summary>
        public Vector3 hitPosition = Vector3.forward;

        /// <summary>
        /// 주어진 힘
        /// 구 작업시 0~15 -> 0~3 변경
        /// </summary>
        public float hitForce;

        /// <summary>
        /// Left 스틱 상하
        /// </summary>
        public float LHValue;

        /// <summary>
        /// Left 스틱 좌우
        /// </summary>
        public float LRValue;

        /// <summary>
        /// 못 맞추도록 합니다.
        /// </summary>
        public bool isHitMiss;

        /// <summary>
        /// 강제 행동 완료
        /// </summary>
        public void Reset()
        {
            // Restores the same values the field initializers give: forward direction, zero stick
            // input and force, no forced hit and no miss.
            this.hitPosition = Vector3.forward;
            this.LHValue = 0.0f;
            this.LRValue = 0.0f;
            this.hitForce = 0;
            this.isForceHit = false;
            this.isHitMiss = false;
        }
    }
}
