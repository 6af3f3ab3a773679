using UnityEngine;

namespace Match
{
    /// <summary>
    /// Reset leaves StealDelayTime untouched, so it survives GameForceSystem.Reset.
    /// </summary>
    public class RunForceData : IForce
    {
        /// <summary>
        /// 도루 딜레이
        /// </summary>
        public float StealDelayTime;
        
        /// <summary>
        /// 강제 행동 완료
        /// </summary>
        public void Reset()
        {
        }
    }
}
