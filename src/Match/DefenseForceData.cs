using UnityEngine;

namespace Match
{
    public class DefenseForceData : IForce
    {
        
        /// <summary>
        /// 강제 행동 완료
        /// </summary>
        public void Reset()
        {
        
        }
    }
}
