/*
 * Bundles the forced hit, pitch, run, defense and stat data under one active flag. Start and End
 * switch the flag; Reset ends forcing and calls Reset on the hit, pitch, run and defense data,
 * while statForce is left as it is.
 */
namespace Match
{
    public class GameForceSystem : IForce
    {
        public bool isActive { get; private set; }

        public HitForceData hitForce = new HitForceData();
        public PitchForceData pitchForce = new PitchForceData();
        public RunForceData runForce = new RunForceData();
        public DefenseForceData defenseForce = new DefenseForceData();
        public StatForceData statForce = new StatForceData();

        /// <summary>
        /// 강제 진행 시작
        /// </summary>
        public void Start()
        {
            this.isActive = true;
        }

        /// <summary>
        /// 강제 진행 종료
        /// </summary>
        public void End()
        {
            this.isActive = false;
        }

        /// <summary>
        /// 게임셋업 벗어나면 리셋
        /// </summary>
        public void Reset()
        {
            this.End();

            this.hitForce.Reset();
            this.pitchForce.Reset();
            this.runForce.Reset();
            this.defenseForce.Reset();
        }

    }
}
