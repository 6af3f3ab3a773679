/*
 * Plays the post-match versus grade result as a chain of steps run by a TStateManager keyed on
 * EffectStep. Apply reads the before and after balance types and the class change from VersusInfo.
 * It gives each nested step panel its data plus OnNextStep as its completion callback, registers
 * the panels as states, and starts at Ready. Each panel implements IState and, when finished,
 * calls the callback stored by _Step_, which moves the manager to the next enum value. Update
 * forwards to the manager, and Init must run before Apply because it creates the ranking tween
 * that Apply resets.
 */
using UnityEngine;

using System;


using Manage;

public class MatchResultVsEffGradeUI : UIBase {
    /// <summary>
    /// Base for the step panels: holds the one callback a step invokes when done. Each Apply stores
    /// it and replaces any earlier one, so repeated Apply calls never stack callbacks.
    /// </summary>
    public class _Step_ {
        Action onNextStep;

        protected void SetNextStep(Action onNext = null) 
        {
            onNextStep = onNext;
        }

        protected void OnNextStep() {
            // A step applied without a callback does nothing when it finishes.
            if (onNextStep != null)
            {
                onNextStep();
            }
        }
    }

    /// <summary>
    /// Declaration order is the playback order, because OnNextStep adds one to the current value;
    /// reordering or inserting members changes which panel follows which. End has no panel
    /// registered.
    /// </summary>
    public enum EffectStep {
        Ready,
        Point,
        GradeRanking,
        GapRanking,
        GradeEff,
        GradeIcon,

        End,
    }

    /// <summary>
    /// Created by the first Apply, so it is null until then and Update skips it.
    /// </summary>
    public TStateManager<EffectStep> stateMgr { get; private set; }

    [SerializeField] GameObject noneResultGroup;
    [SerializeField] ReadyUI uiReady;
    [SerializeField] PointUI uiPoint;
    [SerializeField] GradeRankingUI uiGradeRanking;
    [SerializeField] GradePointUI uiGradePoint;
    [SerializeField] GradeIconUI uiGradeIcon;
    [SerializeField] GradeEffUI uiGradeEff;
    /// <summary>
    /// Seconds the Ready step waits before the first visible step; passed to ReadyUI on every
    /// Apply.
    /// </summary>
    [SerializeField] float waitEffTime = 2.0f;

    public override void Init()
    {
        base.Init();

        // Must come before any Apply: it creates the tween object that GradeRankingUI.Apply resets
        // and rebinds.
        uiGradeRanking.Init();

        // These title labels come from string table IDs and don't depend on the match, so they are
        // set once here rather than per Apply.
        UIUtil.SetLabel(transform, "Label_PointTitle", 913038, null);
        UIUtil.SetLabel(transform, "Label_GradeTitle", 913039, null);
        UIUtil.SetLabel(transform, "Label_NoneResultDesc", 913072, null);
    }

    void Update()
    {
        if (stateMgr != null)
        {
            stateMgr.Update();
        }
    }

    public bool Apply(VersusInfo info)
    {
        // false reads the balance type before the match and true reads it after; the pair chooses
        // the promotion text and whether the grade effect plays.
        Versus.eBalanceType prevBalanceType = info.GetBalance(false);
        Versus.eBalanceType currBlanceType = info.GetBalance(true);
        bool isChanagClass = info.IsChangeClass();

        // Panels are filled and hidden before the states are registered and Ready is entered, so
        // nothing from a previous result shows during the wait.
        InitUIs(info, currBlanceType, prevBalanceType, isChanagClass);
        InitStateManager(info, isChanagClass);

        stateMgr.ChangeState(EffectStep.Ready, true);

        return true;
    }

    void SetNoneResult(VersusInfo vsInfo)
    {
        UIUtil.SetActive(noneResultGroup, vsInfo.isNoneResult);
    }

    void InitUIs(VersusInfo info, Versus.eBalanceType currBlanceType, Versus.eBalanceType prevBalanceType, bool isChangeClass)
    {
        uiReady.Apply(waitEffTime, OnNextStep);
        uiPoint.Apply(info, currBlanceType, prevBalanceType, isChangeClass, OnNextStep);
        uiGradeRanking.Apply(info, OnNextStep);
        uiGradePoint.Apply(info, OnNextStep);
        uiGradeEff.Apply(info, currBlanceType, prevBalanceType, isChangeClass, OnNextStep);
        uiGradeIcon.Apply(info, OnNextStep);
        SetNoneResult(info);
    }

    /// <summary>
    /// Can run again: a later Apply destroys the existing manager's states and re-initializes it
    /// instead of allocating a new one.
    /// </summary>
    void InitStateManager(VersusInfo info, bool isChanageClass)
    {
        if (stateMgr == null)
        {
            stateMgr = new TStateManager<EffectStep>(null);
        }
        else
        {
            stateMgr.Destroy();
        }

        stateMgr.Initialize();

        stateMgr.Add(EffectStep.Ready, uiReady);
        stateMgr.Add(EffectStep.Point, uiPoint);
        stateMgr.Add(EffectStep.GradeRanking, uiGradeRanking);
        // The GapRanking step is backed by GradePointUI, which shows the rank gap and arrows.
        stateMgr.Add(EffectStep.GapRanking, uiGradePoint);
        stateMgr.Add(EffectStep.GradeEff, uiGradeEff);
        stateMgr.Add(EffectStep.GradeIcon, uiGradeIcon);
    }

    /// <summary>
    /// Advances by enum value, e.g. from Point (1) to GradeRanking (2). Every panel reaches here
    /// through the callback passed in InitUIs.
    /// </summary>
    void OnNextStep()
    {
        stateMgr.ChangeState((EffectStep)((int)stateMgr.currentState + 1), true);
    }

    [Serializable]
    public class ReadyUI : _Step_, IState {
        float delayTime;
        float currTime;

        public void Apply(float delay, Action onNext = null)
        {
            SetNextStep(onNext);
            delayTime = delay;
        }

        public void Enter()
        {
            currTime = 0;
        }

        public void Execute()
        {
            // Dividing by timeScale turns scaled frame time back into real time, so the wait lasts
            // delayTime real seconds: at timeScale 0.5 a 0.008 s scaled frame adds 0.016.
            currTime += Time.deltaTime / Time.timeScale;

            if (delayTime <= currTime)
            {
                OnNextStep();
            }
        }

        public void Exit()
        {
            currTime = 0;
        }
    }

    [Serializable]
    public class PointUI : _Step_, IState {
        [SerializeField] UILabel label_Desc;
        [SerializeField] UILabel label_Point;
        [SerializeField] EffectAniCheck aniCheck;

        int nowRankPoint;
        Versus.eBalanceType currBalanceType;
        Versus.eBalanceType prevBalanceType;
        bool isChangeClass;

        /// <summary>
        /// True when the balance type is the same before and after the match.
        /// </summary>
        bool isRematchGame
        {
            get { return currBalanceType == prevBalanceType ? true : false; }
        }

        public void Apply(VersusInfo vsInfo, Versus.eBalanceType currBalanceType, Versus.eBalanceType prevBalanceType, bool isChangeClass, Action onNext = null)
        {
            SetNextStep(onNext);
            nowRankPoint = vsInfo.nowRankPoint;
            this.currBalanceType = currBalanceType;
            this.prevBalanceType = prevBalanceType;
            this.isChangeClass = isChangeClass;

            // Clearing first keeps a repeated Apply from registering OnNextStep more than once on
            // the same aniCheck.
            aniCheck.RemoveEventAll();
            aniCheck.AddEvent(new EventDelegate(OnNextStep));

            // Hidden until Enter, so the animation object only appears when this step starts.
            SetActiveUIs(false);
        }

        public void Enter()
        {
            SetActiveUIs(true);
            SetPromotionDesc();
            SetPoint();
        }

        public void Execute()
        {

        }

        public void Exit()
        {

        }

        void SetActiveUIs(bool isActive)
        {
            UIUtil.SetActive(aniCheck, isActive);
        }

        void SetPoint()
        {
            // Appends P to the money-formatted point total, e.g. nowRankPoint 1200 shows
            // GetMoneyText(1200) followed by P.
            UIUtil.SetLabel(label_Point, string.Format("{0}P", Manage.Utility.GetMoneyText(nowRankPoint)), null);
        }

        /// <summary>
        /// Rank hides the text. Challenger and Demotion pick by priority: a class change first,
        /// then an unchanged balance type, otherwise the third text, and the two swap Color_15 and
        /// Color_17 between their first and last cases. Any other balance type leaves the label
        /// active with its previous text.
        /// </summary>
        void SetPromotionDesc()
        {
            UIUtil.SetActive(label_Desc, true);

            switch (prevBalanceType)
            {
                case Versus.eBalanceType.Rank:
                    UIUtil.SetActive(label_Desc, false);
                    break;
                case Versus.eBalanceType.Challenger:
                    if (isChangeClass)
                    {
                        UIUtil.SetLabel(label_Desc, 912066, CustomColor.Color_17);
                    }
                    else if (isRematchGame)
                    {
                        UIUtil.SetLabel(label_Desc, 912122, CustomColor.Color_20);
                    }
                    else
                    {
                        UIUtil.SetLabel(label_Desc, 912067, CustomColor.Color_15);
                    }
                    break;
                case Versus.eBalanceType.Demotion:
                    if (isChangeClass)
                    {
                        UIUtil.SetLabel(label_Desc, 912069, CustomColor.Color_15);
                    }
                    else if (isRematchGame)
                    {
                        UIUtil.SetLabel(label_Desc, 912123, CustomColor.Color_20);
                    }
                    else
                    {
                        UIUtil.SetLabel(label_Desc, 912068, CustomColor.Color_17);
                    }
                    break;
            }
        }
    }

    [Serializable]
    public class GradeRankingUI : _Step_, IState {
        [SerializeField] UILabel label_Ranking;
        [SerializeField] UILabel label_NoneRank;
        [SerializeField] GameObject uiTooltip;

        public Unit.TweenValue tweenValue { get; private set; }

        int prevRank;
        int currRank;

        bool isNoneRank
        {
            // Unranked whenever there is no rank after the match; a first ranking still
            // plays the count animation.
            get { return currRank <= 0 ? true : false; }
        }

        public void Init()
        {
            // Created here so one tween object serves every result; Apply resets it and rebinds
            // the callbacks for each new result.
            tweenValue = new Unit.TweenValue();
            tweenValue.Reset();
            tweenValue.onPlaying = OnChangeTween;
            tweenValue.onFinish = OnFinishTween;

            UIUtil.SetLabel(label_NoneRank, 913063, null);
        }

        public void Apply(VersusInfo vsInfo, Action onNext = null)
        {
            SetNextStep(onNext);
            // The start rank comes from the rate record, while GradePointUI reads vsInfo.prevRank.
            prevRank = vsInfo.rateInfo.currRankRecord.prevRank;
            currRank = vsInfo.nowRank;

            UIUtil.SetActive(label_Ranking, !isNoneRank);
            UIUtil.SetActive(label_NoneRank, isNoneRank);
            UIUtil.SetActive(uiTooltip, isNoneRank);
            // The label starts on the pre-match rank so the tween counts on from the value already
            // shown.
            UIUtil.SetLabel(label_Ranking, Manage.Utility.GetStringFormat(900414, Manage.Utility.GetMoneyText(prevRank)), null);
            SetRanking(prevRank);
            tweenValue.Reset();
            tweenValue.onPlaying = OnChangeTween;
            tweenValue.onFinish = OnFinishTween;
        }

        public void Enter()
        {
            // Tweens only when ranked and the rank changed; e.g. prev 15 and curr 10 count from 15
            // to 10 over 1.0, while an unchanged rank or no rank advances at once.
            if(isNoneRank == false && prevRank != currRank)
            { 
                tweenValue.Play(prevRank, currRank, 1.0f);
            }
            else
            {
                OnNextStep();
            }
        }

        public void Execute()
        {
            // The tween only moves when Execute drives it, so its onPlaying and onFinish callbacks
            // fire from here.
            if (isNoneRank == false)
            {
                tweenValue.Update();
            }
        }

        public void Exit()
        {

        }

        void OnChangeTween(float currValue)
        {
            // The cast truncates the tween value, so 12.7 displays as 12.
            SetRanking((int)currValue);  
        }

        void OnFinishTween(float currValue)
        {
            SetRanking((int)currValue);
            // Finishing the tween is what advances this step; the label is written first so it
            // ends on the tween's last value.
            OnNextStep();
        }

        void SetRanking()
        {
            if (isNoneRank == false)
            {
            }
        }

        void SetRanking(int ranking)
        {
            if (isNoneRank == false)
            {
                UIUtil.SetLabel(label_Ranking, Manage.Utility.GetStringFormat(900414, Manage.Utility.GetMoneyText(ranking)), null);
            }
        }
    }

    [Serializable]
    public class GradePointUI : _Step_, IState {
        [SerializeField] UILabel label_GapRanking;
        [SerializeField] UILabel label_NoneRankDesc;
        [SerializeField] UISprite sprite_ArrowUp;
        [SerializeField] UISprite sprite_ArrowDown;
        [SerializeField] EffectAniCheck aniCheck;

        int prevRank;
        int currRank;
        int matchCount;

        bool isNoneRank
        {
            get { return currRank <= 0 ? true : false; }
        }

        bool isPlus
        {
            // True when the rank number grew, e.g. 10 to 15; the up arrow in SetActiveUIs is shown
            // for the opposite case.
            get { return 0 < currRank - prevRank ? true : false; }
        }

        int gapRank
        {
            // Never negative: 10 to 15 gives 5, and 15 to 10 gives -(-5) = 5.
            get { return isPlus ? currRank - prevRank : -(currRank - prevRank); }
        }

        bool isGapActive
        {
            // Both ranks must be positive and different, so a first ranking from 0 shows no gap.
            get { return 0 < currRank && 0 < prevRank && currRank != prevRank ? true : false; }
        }

        public void Apply(VersusInfo vsInfo, Action onNext = null)
        {
            SetNextStep(onNext);
            prevRank = vsInfo.prevRank;
            currRank = vsInfo.nowRank;
            // One more than matchTotalCount; used only by the unranked text.
            matchCount = vsInfo.matchTotalCount + 1;
            
            // When a gap is shown, this event is what advances the step; it is cleared before
            // adding so repeated Apply calls don't stack it.
            aniCheck.RemoveEventAll();
            aniCheck.AddEvent(new EventDelegate(OnNextStep));

            SetNoneDesc();
            SetGapRank();

            SetActiveUIs(false);
        }

        public void Enter()
        {
            SetActiveUIs(true);

            // With no gap to show the step advances immediately; otherwise it waits for aniCheck's
            // event.
            if (isNoneRank || !isGapActive)
            {
                OnNextStep();
            }
        }

        public void Execute()
        {
        }

        public void Exit()
        {

        }

        void SetGapRank()
        {
            bool isEqual = prevRank == currRank;

            if (isEqual == true)
            {
                UIUtil.SetLabel(label_GapRanking, string.Empty, null);
            }
            else
            {
                // Shows the absolute gap, so climbing from 15 to 10 shows 5 alongside the up
                // arrow.
                UIUtil.SetLabel(label_GapRanking, gapRank, null);
            }
        }

        void SetNoneDesc()
        {
            if (isNoneRank)
            {
                VersusDefineData data = VersusDefineTBL.GetData();

                if (data != null)
                {
                    UIUtil.SetLabel(label_NoneRankDesc, Manage.Utility.GetStringFormat(913064, matchCount, data.playCountForDefaultReward), null);
                }
            }
        }

        void SetActiveUIs(bool bActive)
        {
            // Every widget needs bActive except label_NoneRankDesc, which follows isNoneRank alone
            // and so stays visible while Apply hides the rest.
            UIUtil.SetActive(label_GapRanking, bActive && !isNoneRank && isGapActive);
            UIUtil.SetActive(label_NoneRankDesc, isNoneRank);
            // Up arrow for a smaller rank number (15 to 10), down arrow for a larger one (10 to
            // 15).
            UIUtil.SetActive(sprite_ArrowUp, bActive && (prevRank > currRank) && !isNoneRank && isGapActive);
            UIUtil.SetActive(sprite_ArrowDown, bActive && (prevRank < currRank) && !isNoneRank && isGapActive);
        }
    }

    [Serializable]
    public class GradeEffUI : _Step_, IState {
        VersusInfo vsInfo;

        Versus.eBalanceType prevBalanceType;
        Versus.eBalanceType currBalanceType;

        bool isChangeClass;
        bool isNoneResult;

        EffectVersusGrade uiEffect;

        public void Apply(VersusInfo vsInfo, Versus.eBalanceType currBalanceType, Versus.eBalanceType prevBalanceType, bool isChangeClass, Action onNext)
        {
            SetNextStep(onNext);
            this.vsInfo = vsInfo;
            this.currBalanceType = currBalanceType;
            this.prevBalanceType = prevBalanceType;
            this.isChangeClass = isChangeClass;
            this.isNoneResult = vsInfo.isNoneResult;
        }

        public void Enter()
        {
            EffectVersusGrade.Type effectType = EffectVersusGrade.Type.None;

            if (IsEffectPlay(ref effectType))
            {
                uiEffect = EffectVersusGrade.Open(vsInfo, effectType);
            }
            else
            {
                OnNextStep();
            }
        }

        public void Execute()
        {
            // Advances only while the VersusGrade UI is active and the opened effect reports its
            // animation ended.
            if (MainUI.IsActiveUI(UI.VersusGrade) && uiEffect != null && uiEffect.IsAnimEnd())
            {
                OnNextStep();
            }
        }

        public void Exit()
        {
            // Since the references are cleared here, Apply must run again before this step is
            // entered a second time.
            vsInfo = null;
            uiEffect = null;
        }

        /// <summary>
        /// Returns false for no result or no class change. Otherwise Challenger maps to Up and
        /// Demotion to Down, and any other earlier balance type plays nothing; effectType is
        /// written only when true is returned.
        /// </summary>
        bool IsEffectPlay(ref EffectVersusGrade.Type effectType)
        {
            if (isNoneResult == true)
            {
                return false;
            }

            if (isChangeClass == false)
            {
                return false;
            }

            switch (prevBalanceType)
            {
                case Versus.eBalanceType.Challenger:
                    effectType = EffectVersusGrade.Type.Up;
                    return true;
                case Versus.eBalanceType.Demotion:
                    effectType = EffectVersusGrade.Type.Down;
                    return true;
            }

            return false;
        }
    }

    [Serializable]
    public class GradeIconUI : _Step_, IState {
        [SerializeField] GameObject goRoot;
        public RankGradeIconUI uiRankGradeIcon;

        float currTime;
        float delayTime = 1.5f;

        public void Apply(VersusInfo vsInfo, Action onNext)
        {
            SetNextStep(onNext);
            SetGrade(vsInfo);
            SetActive(false);
        }

        public void Enter()
        {
            currTime = 0;
            SetActive(true);
        }

        public void Execute()
        {
            // Measures real time like ReadyUI; after delayTime (1.5 s) it only re-activates
            // goRoot, which Enter already did.
            currTime += Time.deltaTime / Time.timeScale;

            if (delayTime <= currTime)
            {
                SetActive(true);
            }
        }

        public void Exit()
        {

        }

        void SetActive(bool bActive)
        {
            UIUtil.SetActive(goRoot, bActive);
        }

        void SetGrade(VersusInfo vsInfo)
        {
            // Looks up the grade by mode and nowRankPoint; if no row matches, the icon keeps
            // whatever it showed before.
            VersusUserGroupPointData gradeData = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
            
            if(gradeData != null)
            {
                uiRankGradeIcon.Apply(gradeData, 0);
            }
        }
    }
}
