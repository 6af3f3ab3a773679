namespace Match
{
    /// <summary>
    /// UI연출계 변수모음
    /// </summary>
    public class UIControlData
    {
        /// <summary>
        /// 튜토리얼에서 다음단계의 튜토리얼로 넘어갈때 사용할 변수
        /// </summary>
        public byte tutorialNextStep { get; set; }

        /// <summary>
        /// 튜토리얼 특정단계에서 시도한 회수
        /// </summary>
        public int tutorialTry { get; set; }

        /// <summary>
        /// 초기화
        /// </summary>
        public void Init()
        {
            // Both counters go back to zero; the reset methods below clear one counter at a time
            // when only one tutorial stage restarts.
            tutorialNextStep = 0;
            tutorialTry = 0;
        }

        /// <summary>
        /// tutorialNextStep을 초기화
        /// </summary>
        public void ResetTutorialStep()
        {
            tutorialNextStep = 0;
        }

        /// <summary>
        /// 저장된 tutorialNextStep을 ++한다
        /// </summary>
        public void IncTutorialStep()
        {
            // tutorialNextStep is a byte, so incrementing past 255 wraps back to 0 in unchecked
            // C#.
            tutorialNextStep += 1;
        }

        /// <summary>
        /// tutorialTry를 초기화
        /// </summary>
        public void ResetTutorialTry()
        {
            tutorialTry = 0;
        }

        /// <summary>
        /// 저장된 tutorialTry를 ++한다
        /// </summary>
        public void IncTutorialTry()
        {
            tutorialTry += 1;
        }
    }
}
