namespace Match
{
    /// <summary>
    /// 도루정보
    /// </summary>
    public class StealBaseInfo
    {
        /// <summary>
        /// 1루->2루 딜레이 시간
        /// </summary>
        public float stealDelayTime1Bto2B;
        /// <summary>
        /// 2루->3루 딜레이 시간
        /// </summary>
        public float stealDelayTime2Bto3B;
        /// <summary>
        /// 3루->홈 딜레이 시간
        /// </summary>
        public float stealDelayTime3BtoHome;
        /// <summary>
        /// 1루->2루 도루시도중인가
        /// </summary>
        public bool steal1Bto2B;
        /// <summary>
        /// 2루->3루 도루시도중인가
        /// </summary>
        public bool steal2Bto3B;
        /// <summary>
        /// 3루->홈 도루시도중인가
        /// </summary>
        public bool steal3BtoHome;

        /// <summary>
        /// 초기화
        /// </summary>
        public void Reset()
        {
            // Clears both the delays and the attempt flags, so isSteal on GameInfo reads false
            // right after this call.
            stealDelayTime1Bto2B = 0f;
            stealDelayTime2Bto3B = 0f;
            stealDelayTime3BtoHome = 0f;
            steal1Bto2B = false;
            steal2Bto3B = false;
            steal3BtoHome = false;
        }
    }
}
