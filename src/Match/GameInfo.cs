using LANTENO;
using System;
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 게임정보
    /// </summary>
    public class GameInfo
    {
        /// <summary>
        /// 진행 Rule
        /// </summary>
        public GameRule gameRule { get; private set; }

        /// <summary>
        /// 액션
        /// </summary>
        public PlayStyle playStyle { get; private set; }

        /// <summary>
        /// 랜덤스킵(경기진행)의 Inning
        /// </summary>
        public int passInning { get; private set; }

        /// <summary>
        /// DH 사용
        /// </summary>
        public bool isWithDH { get; private set; }

        /// <summary>
        /// All Star 사용
        /// </summary>
        public bool isAllStar { get; private set; }

        /// <summary>
        /// 시뮬레이션 Stop상태
        /// </summary>
        public bool isGameStop { get; set; }

        /// <summary>
        /// 경기 점수
        /// </summary>
        public GameScore gameScore { get; private set; }

        /// <summary>
        /// 현재 이닝
        /// </summary>
        public int inning
        {
            get { return gameScore.inning; }
            set { SetInning(value); }
        }

        /// <summary>
        /// 현재 할당된 InningType
        /// </summary>
        public InningType inningType
        {
            get { return gameScore.inningType; }
            set { SetInningType(value); }
        }

        /// <summary>
        /// 현재 할당된 Inning 제한 회수
        /// </summary>
        public int inningLimit
        {
            get { return gameScore.inningLimit; }
        }

        /// <summary>
        /// 현재 할당된 Inning 총점
        /// </summary>
        public int inningScore
        {
            get { return gameScore.inningScore; }
        }

        /// <summary>
        /// 종료 이닝
        /// </summary>
        public int finishInning { get; private set; }

        /// <summary>
        /// 종료 Inning Type
        /// </summary>
        public InningType finishInningType { get; private set; }

        /// <summary>
        /// 아웃 카운트
        /// </summary>
        private LanteNoInt _Out = new LanteNoInt(false);
        public int outCount
        {
            get
            {
                // The count is kept in a LanteNoInt wrapper, not a plain int; every read and write of
                // the value goes through get and set.
                return _Out.get();
            }
            private set
            {
                _Out.set(value);
            }
        }

        /// <summary>
        /// 볼 카운트
        /// </summary>
        private LanteNoInt _Ball = new LanteNoInt(false);
        public int ballCount
        {
            get
            {
                return _Ball.get();
            }
            private set
            {
                _Ball.set(value);
            }
        }

        /// <summary>
        /// 스트라이크 카운트
        /// </summary>
        private LanteNoInt _Strike = new LanteNoInt(false);
        public int strikeCount
        {
            get
            {
                return _Strike.get();
            }
            private set
            {
                _Strike.set(value);
            }
        }

        /// <summary>
        /// Away 스코어
        /// </summary>
        public int awayScore
        {
            get { return gameScore.awayScore; }
            set { gameScore.awayScore = value; }
        }

        /// <summary>
        /// Home 스코어
        /// </summary>
        public int homeScore
        {
            get { return gameScore.homeScore; }
            set { gameScore.homeScore = value; }
        }

        /// <summary>
        /// 메인클라이언트임
        /// </summary>
        public bool mainClient { get; set; }

        /// <summary>
        /// 투구 가능 플래그
        /// </summary>
        public bool isAttackThrowEnd { get; set; }

        /// <summary>
        /// 투수가 던지는 ID
        /// </summary>
        public int pitchID { get; set; }

        /// <summary>
        /// 투수위치
        /// </summary>
        public Vector2 pitchPos { get; set; }

        /// <summary>
        /// 투구 구종
        /// </summary>
        public PitchRelease pitchRelease { get; set; }

        /// <summary>
        /// 투구 릴리즈 확률
        /// </summary>
        private float pitchReleaseRate { get; set; }

        /// <summary>
        /// 투구 릴리즈 확률(0.0f <= x <= 1.0f)
        /// </summary>
        public float releaseRate
        {
            get
            {
                return pitchReleaseRate;
            }
            set
            {
                // NaN and values outside 0 to 1 are stored as 0, not clamped; for example 1.2
                // becomes 0 rather than 1.
                if (float.IsNaN(value) || value < 0.0f || 1.0f < value)
                {
                    pitchReleaseRate = 0.0f;
                }
                else
                {
                    pitchReleaseRate = value;
                }
            }
        }

        /// <summary>
        /// 공 초기 속도
        /// </summary>
        public float ballSpeed { get; set; }

        /// <summary>
        /// 공 초기 속도 비율
        /// </summary>
        public float ballSpeedRate { get; set; }

        /// <summary>
        /// 공 무브먼트
        /// </summary>
        public float ballMovement { get; set; }

        /// <summary>
        /// 공 Throwing Force
        /// </summary>
        public float throwForce { get; set; }

        /// <summary>
        /// 타격 인디케이터 위치
        /// </summary>
        public Vector2 hitIndicatorPos { get; set; }

        /// <summary>
        /// 공 투구 목표점
        /// </summary>
        public Vector2 pitchIndicatorPos { get; set; }

        /// <summary>
        /// 견제할 베이스 정보
        /// </summary>
        public BaseType holdBase { get; set; }

        /// <summary>
        /// 에임타겟 사이즈 비율
        /// </summary>
        public float aimSizeRate { get; set; }

        /// <summary>
        /// 투구 시작 여부
        /// </summary>
        public bool isPitchStart { get; set; }

        /// <summary>
        /// 도루 정보
        /// </summary>
        public StealBaseInfo stealInfo { get; set; }

        /// <summary>
        /// 상대의 스윙 여부
        /// </summary>
        public bool aiSwing { get; set; }

        /// <summary>
        /// 상대의 번트 여부
        /// </summary>
        public bool aiBunt { get; set; }

        /// <summary>
        /// 상대의 스윙 버튼 누른 시점
        /// </summary>
        public float aiHitTiming { get; set; }

        /// <summary>
        /// 배팅 선택 적중률
        /// </summary>
        public float hitRatio { get; set; }

        /// <summary>
        /// 파울인가
        /// </summary>
        public bool isFoul { get; set; }

        /// <summary>
        /// 몸에 맞는 볼
        /// </summary>
        public bool isHitByPitch { get; set; }

        /// <summary>
        /// 고의4구
        /// </summary>
        public bool isIBB { get; set; }

        /// <summary>
        /// 스윙을 했는지 안했는지
        /// </summary>
        public bool isSwing { get; set; }

        /// <summary>
        /// 히팅타이밍 만족했는지
        /// </summary>
        public bool isHit { get; set; }

        /// <summary>
        /// 번트인지 아닌지
        /// </summary>
        public bool isBuntReady { get; set; }

        /// <summary>
        /// 번트의 종류
        /// </summary>
        public BuntType buntType { get; set; }

        /// <summary>
        /// 공이 배트에 맞은 위치
        /// </summary>
        public Vector3 hitPos { get; set; }

        /// <summary>
        /// LH 측정값
        /// </summary>
        public float LHValue { get; set; }

        /// <summary>
        /// LR 측정값
        /// </summary>
        public float LRValue { get; set; }

        /// <summary>
        /// 배트로부터 공에 전달되는 Force
        /// </summary>
        public float hitForce { get; set; }

        /// <summary>
        /// 공이 얼마나 멀리갈것인가
        /// </summary>
        public float impactDistance { get; set; }

        /// <summary>
        /// 슬라이스 유무
        /// </summary>
        public bool hitSlice { get; set; }

        /// <summary>
        /// 슬라이스될 각도
        /// </summary>
        public float sliceAngle { get; set; }

        /// <summary>
        /// 슬라이스의 정도
        /// </summary>
        public float slicePoint { get; set; }

        /// <summary>
        /// Impact Type
        /// </summary>
        public SwingType swingType { get; set; }

        /// <summary>
        /// 타격 결과
        /// </summary>
        public HitResult hitResult { get; set; }

        /// <summary>
        /// 턴 결과
        /// </summary>
        public TurnResult turnResult { get; set; }

        /// <summary>
        /// 배팅 타이밍
        /// </summary>
        public SwingTiming swingTiming { get; set; }

        /// <summary>
        /// 컨택트 미스 여부
        /// </summary>
        public bool isContactMiss { get; set; }

        /// <summary>
        /// 선수 상태 표시 시점
        /// </summary>
        public float playerStatusTime { get; set; }

        /// <summary>
        /// 투구, 도루 선택창 표시 시점
        /// </summary>
        public float pitchAndStealTime { get; set; }

        /// <summary>
        /// 선수 교체 / 구장 보너스 선택창을 표시한 시점
        /// </summary>
        public float changePlayerTime { get; set; }

        /// <summary>
        /// 하이라이트 모드 돌입 시점
        /// </summary>
        public float hrModeStartTime { get; set; }

        /// <summary>
        /// 베이스 견제 가능 횟수
        /// </summary>
        public int holdCount { get; set; }

        /// <summary>
        /// 스스로 일시정지를 수행한 경우
        /// </summary>
        public bool isMyPause { get; set; }

        /// <summary>
        /// 상대 클라이언트가 pause mode인지 표시
        /// </summary>
        public bool isOtherPause { get; set; }

        /// <summary>
        /// 입력 감지
        /// </summary>
        public bool checkInput { get; set; }

        /// <summary>
        /// ERROR TYPE - 그라운드볼 뒤로 빠짐
        /// </summary>
        public float errorFumbleChance { get; set; }

        /// <summary>
        /// ERROR TYPE - 타구가 통과함
        /// </summary>
        public float errorTunnelChance { get; set; }

        /// <summary>
        /// ERROR TYPE - LR 각도
        /// </summary>
        public float errorLRDegeree { get; set; }

        /// <summary>
        /// ERROR TYPE - LH 각도
        /// </summary>
        public byte errorLHDegeree { get; set; }

        /// <summary>
        /// ERROR TYPE - 파워
        /// </summary>
        public byte errorPower { get; set; }

        /// <summary>
        /// UI의 연출을 위한 변수 모음
        /// </summary>
        public UIControlData uiDatas { get; set; }

        /// <summary>
        /// 시뮬레이션 진행 속도
        /// </summary>
        public int simulaionSpeed { get; set; }

        /// <summary>
        /// 경기 진행 상태
        /// </summary>
        public MatchStatus matchStatus { get; set; }

        /// <summary>
        /// 다음 연출 타입
        /// </summary>
        public IngameDirectionType nextDirectionType { get; set; }

        /// <summary>
        /// 교체 잠금 이닝
        /// </summary>
        public int changeLockInning { get; set; }

        /// <summary>
        /// 이전 투구의 ID
        /// </summary>
        public int prvPitchID { get; set; }

        /// <summary>
        /// 이전 투구의 스피드
        /// </summary>
        public float prvSpeed { get; set; }

        /// <summary>
        /// 도루 시도중인가
        /// </summary>
        public bool isSteal
        {
            // Throws if stealInfo has not been created yet, which Reset(SetInfo) does.
            get { return stealInfo.steal1Bto2B || stealInfo.steal2Bto3B || stealInfo.steal3BtoHome; }
        }

        /// <summary>
        /// PitchRelease.Max stands for no previous pitch, the same value prvBallDataReset writes
        /// back.
        /// </summary>
        public PitchRelease prvType = PitchRelease.Max;

        /// <summary>
        /// 초기화
        /// </summary>
        public void Reset(SetInfo setInfo)
        {
            gameRule = setInfo.gameRule;
            playStyle = setInfo.playStyle;
            passInning = setInfo.passInning;
            isWithDH = setInfo.isWithDH;
            isAllStar = setInfo.isAllStar;

            // A new GameScore is built on every Reset, so references to the old score stop
            // tracking the match.
            gameScore = new GameScore();
            gameScore.Reset(setInfo.startInning, setInfo.gameMaxInning);
            finishInning = setInfo.finishInning;
            finishInningType = setInfo.finishInningType;
            // gameRule must already be assigned before these calls, because under FullCount the
            // strike and ball setters ignore the value passed in.
            SetOutCount(0);
            SetStrikeCount(0);
            SetBallCount(0);

            mainClient = false;
            isAttackThrowEnd = false;
            pitchID = 0;
            pitchRelease = PitchRelease.Max;
            pitchReleaseRate = 0f;
            ballSpeed = 0f;
            ballSpeedRate = 0f;
            ballMovement = 0f;
            holdBase = BaseType.Max;
            isPitchStart = false;
            aiSwing = false;
            aiBunt = false;
            isFoul = false;
            isHitByPitch = false;
            isIBB = false;
            isSwing = false;
            isHit = false;
            isBuntReady = false;
            impactDistance = 0f;
            hitResult = HitResult.None;
            turnResult = TurnResult.Max;
            matchStatus = MatchStatus.Max;
            nextDirectionType = IngameDirectionType.Max;
            isOtherPause = false;
            hitRatio = 0f;

            // stealInfo and uiDatas are built only here; ResetResult reuses stealInfo, so
            // Reset(SetInfo) has to run first.
            stealInfo = new StealBaseInfo();
            stealInfo.Reset();

            uiDatas = new UIControlData();
            uiDatas.Init();
        }

        /// <summary>
        /// Match의 결과만 리셋해주는 함수
        /// </summary>
        public void ResetResult()
        {
            // Per-pitch state only: the score, counts, mainClient, matchStatus and UI data are
            // left as they are, so the match carries on into the next pitch.
            isAttackThrowEnd = false;
            pitchID = 0;
            pitchRelease = PitchRelease.Max;
            pitchReleaseRate = 0f;
            ballSpeed = 0f;
            ballSpeedRate = 0f;
            ballMovement = 0f;
            holdBase = BaseType.Max;
            isPitchStart = false;
            aiSwing = false;
            aiBunt = false;
            isFoul = false;
            isHitByPitch = false;
            isIBB = false;
            isSwing = false;
            isHit = false;
            isBuntReady = false;
            impactDistance = 0f;
            hitResult = HitResult.None;
            turnResult = TurnResult.Max;
            nextDirectionType = IngameDirectionType.Max;
            hitRatio = 0f;
            stealInfo.Reset();
        }

        /// <summary>
        /// Copies the current pitch id, speed and type so they are still available after
        /// ResetResult clears them for the next pitch.
        /// </summary>
        public void prvBallData()
        {
            prvPitchID = pitchID;
            prvSpeed = ballSpeed;
            prvType = pitchRelease;
        }

        public void prvBallDataReset()
        {
            prvPitchID = 0;
            prvSpeed = 0.0f;
            prvType = PitchRelease.Max;
        }

        /// <summary>
        /// PlayStyle를 All로 설정
        /// </summary>
        public void SetPlayStyle_All()
        {
            playStyle = PlayStyle.All;
            // Switching to All also sets passInning to 1.
            passInning = 1;
        }

        /// <summary>
        /// 스코어 추가
        /// </summary>
        public void AddScore(int value)
        {
            gameScore.AddScore(value);
        }

        /// <summary>
        /// 아웃카운트 ++
        /// </summary>
        public void IncOutCount()
        {
            // The count stops at 3; further calls have no effect. The ball counter stops at 4 and
            // the strike counter at 3 the same way.
            if (outCount < 3)
            {
                outCount += 1;
            }
        }

        /// <summary>
        /// 아웃카운트 --
        /// </summary>
        public void DecOutCount()
        {
            if (outCount > 0)
            {
                outCount -= 1;
            }
        }

        /// <summary>
        /// 아웃카운트 설정
        /// </summary>
        public void SetOutCount(int value)
        {
            // No range check here, unlike the increment and decrement methods.
            outCount = value;
        }

        /// <summary>
        /// 볼카운트 ++
        /// </summary>
        public void IncBallCount()
        {
            if (ballCount < 4)
            {
                ballCount += 1;
            }
        }

        /// <summary>
        /// 볼카운트 --
        /// </summary>
        public void DecBallCount()
        {
            if (ballCount > 0)
            {
                ballCount -= 1;
            }
        }

        /// <summary>
        /// 볼카운트 설정
        /// </summary>
        public void SetBallCount(int value)
        {
            // Under FullCount every reset puts the count at 3 balls, whatever value is passed in.
            if (gameRule == GameRule.FullCount)
            {
                ballCount = 3;
            }
            else
            {
                ballCount = value;
            }
        }

        /// <summary>
        /// 스트라이크카운트 ++
        /// </summary>
        public void IncStrikeCount()
        {
            if (strikeCount < 3)
            {
                strikeCount += 1;
            }
        }

        /// <summary>
        /// 스트라이크카운트 --
        /// </summary>
        public void DecStrikeCount()
        {
            if (strikeCount > 0)
            {
                strikeCount -= 1;
            }
        }

        /// <summary>
        /// 스트라이크카운트 설정
        /// </summary>
        public void SetStrikeCount(int value)
        {
            // Under FullCount every reset puts the count at 2 strikes, so each at-bat starts at a
            // full count of 3-2.
            if (gameRule == GameRule.FullCount)
            {
                strikeCount = 2;
            }
            else
            {
                strikeCount = value;
            }
        }

        /// <summary>
        /// 게임 종료 체크
        /// </summary>
        public bool IsGameEnd()
        {
            // The end check relies on the current out count, so call it before ChangeInning sets
            // outs back to 0.
            return gameScore.IsGameEnd(outCount);
        }

        /// <summary>
        /// 타자를 교체 해야하는가
        /// </summary>
        public bool IsNextBatter()
        {
            // A strike, ball or foul keeps the same batter; every other result, including new enum
            // values, moves on to the next batter.
            switch (hitResult)
            {
                case HitResult.None:
                case HitResult.Strike:
                case HitResult.Ball:
                case HitResult.Foul:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// 투타매칭이 끝난경우 볼카운트 - 스트라이크카운트의 변경 체크
        /// </summary>
        public void ProcessTurnEnd()
        {
            // Only results that finish the at-bat clear the ball and strike counts, and under
            // FullCount they go back to 3-2. Results not listed leave the counts unchanged.
            switch (hitResult)
            {
                case HitResult.Strike:
                    break;
                case HitResult.HitByPitch:
                case HitResult.Balls:
                case HitResult.StrikeOut:
                case HitResult.FlyOut:
                case HitResult.BuntOut:
                case HitResult.SacrificeFly:
                case HitResult.SacrificeBunt:
                case HitResult.GroundBall:
                case HitResult.GroundDouble:
                case HitResult.Homerun:
                    SetStrikeCount(0);
                    SetBallCount(0);
                    break;
                case HitResult.Ball:
                    break;
                case HitResult.Foul:
                    break;
            }
        }

        public bool niceHit()
        {
            // Both checks are inclusive; for example LHValue 13 with hitForce 250 returns true,
            // while LHValue 30.1 returns false.
            if (13.0f <= LHValue && LHValue <= 30.0f)
            {
                if (hitForce >= 250.0f)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 이닝 할당
        /// </summary>
        public void SetInning(int value)
        {
            gameScore.SetInning(value);
        }

        /// <summary>
        /// 이닝 타입 할당
        /// </summary>
        public void SetInningType(InningType value)
        {
            gameScore.SetInningType(value);
        }

        /// <summary>
        /// 이닝 변경
        /// </summary>
        public void ChangeInning()
        {
            // The counts are cleared before GameScore moves to the next half, so the new half
            // always starts at 0 outs.
            SetOutCount(0);
            SetStrikeCount(0);
            SetBallCount(0);
            gameScore.ChangeInning();
        }

        /// <summary>
        /// 스윙타입이 배팅을 한것인지 안한것인지
        /// </summary>
        public bool IsHit(SwingType type)
        {
            // The swing types listed here return false and all others return true, so a new
            // SwingType counts as a swing unless it is added to this list.
            switch (type)
            {
                case SwingType.Hut_HR_1:
                case SwingType.Hut_HR_2:
                case SwingType.Hut_Center_1:
                case SwingType.Hut_Center_2:
                case SwingType.Hut_Center_3:
                case SwingType.Hut_Top:
                case SwingType.Hut_Left:
                case SwingType.Hut_Right:
                case SwingType.Hut_Bottom:
                case SwingType.OutRight:
                case SwingType.OutLeft:
                case SwingType.BuntHut:
                case SwingType.Hut_TL:
                case SwingType.Hut_TR:
                case SwingType.Hut_BL:
                case SwingType.Hut_BR:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// 견제 카운트 초기화
        /// </summary>
        public void ResetHoldCount()
        {
            // The pickoff limit comes from the rule table as a float and is truncated to an int.
            holdCount = (int)GameRuleTBL.GetData(GameRuleData.PickOffLimitCount);
        }

        /// <summary>
        /// 견제 카운트 --
        /// </summary>
        public void DecHoldCount()
        {
            // The count never goes below 0, so CheckAvailableHold stays false once the limit is
            // used up.
            holdCount -= 1;
            if (holdCount < 0)
            {
                holdCount = 0;
            }
        }

        /// <summary>
        /// 견제 가능 체크
        /// </summary>
        public bool CheckAvailableHold()
        {
            return holdCount > 0;
        }
    }
}
