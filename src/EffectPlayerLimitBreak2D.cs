/*
 * Displays the outcome of a player limit break. Init builds the card views from prefabs under
 * their root objects once, initializes the nested panels and sets the fixed labels. Apply takes a
 * server result, switches between the success and failure groups, and fills the cards, prices and
 * sound. It then hands the result to the added-ability panel on success or to the break-point
 * panel on failure. The nested serializable classes are inspector-wired panels: AddAbillity rows
 * hide themselves when nothing changed, and BreakPointInfoUI animates through two tweens that
 * advance only from this component's Update. Closing is delegated to the onClickClose callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 선수 한계돌파
/// </summary>
public class EffectPlayerLimitBreak2D : UIBase
{
    /// <summary>
    /// Chooses which value an AddAbillity row compares, and also which name string SetTypeName
    /// gives the row.
    /// </summary>
    public enum LimitBreakAddType
    {
        Level, // 레벨
        Condition, // 컨디션
    }

    /// <summary>
    /// Card prefabs that Init instantiates under the root objects below.
    /// </summary>
    [SerializeField]
    private PlayerCardUI prefab_FrontCard = null;
    [SerializeField]
    private PlayerCardUI prefab_BackCard = null;
    [SerializeField]
    private PlayerCardUI prefab_DualCard = null;

    // SuccessGroup
    [Header("* SuccessGroup")]
    [SerializeField]
    private GameObject rootSuccessGroup = null;
    [SerializeField]
    private GameObject rootSuccessFrontCard_Prev = null;
    [SerializeField]
    private GameObject rootSuccessFrontCard_Curr = null;
    [SerializeField]
    private GameObject rootSuccessBackCard = null;
    

    // FailedGroup
    [Header("* FailedGroup")]
    [SerializeField]
    private GameObject rootFailedGroup = null;
    [SerializeField]
    private GameObject rootFailedFrontCard = null;
    
    // Common
    [Header("* CommonGroup")]
    [SerializeField]
    private UILabel label_TouchDescSuccess = null;
    [SerializeField]
    private UILabel label_ResultSuccess = null;
    [SerializeField]
    private UILabel label_TouchDesc = null;
    [SerializeField]
    private UILabel label_ResultFail = null;

    // 낙찰가
    [SerializeField]
    private AuctionInfo ui_SuccessAuctionInfo = null;
    // 추가 특성
    [SerializeField]
    private AddAbillityInfoUI uiAbillityInfo = null;

    // 실패 낙찰가
    [SerializeField]
    private AuctionInfo uiFailed_AuctionInfo = null;
    // 브레이크 포인트
    [SerializeField]
    private BreakPointInfoUI uiBreakPointInfo = null;

    #region property
    /// <summary>
    /// Created lazily in Init. The null checks mean repeated Init calls reuse the existing card
    /// views.
    /// </summary>
    public PlayerCardUI uiCurrCard { get; private set; }
    public PlayerCardUI uiPrevCard { get; private set; }
    public DualCardItem uiBackCard { get; private set; }
  
    public PlayerCardUI uiFailCard { get; private set; }
    #endregion

    #region methods
    /// <summary>
    /// Must run before Apply, because it creates the cards and also the tweens inside
    /// uiBreakPointInfo, which that panel's Apply uses without null checks.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null == uiCurrCard)
        {
            // The back card below is built from prefab_DualCard and fetched as a DualCardItem.
            uiCurrCard = UIUtil.GetPrefab<PlayerCardUI>(rootSuccessFrontCard_Curr, new UIResc(prefab_FrontCard));
        }

        if (null == uiPrevCard)
        {
            uiPrevCard = UIUtil.GetPrefab<PlayerCardUI>(rootSuccessFrontCard_Prev, new UIResc(prefab_FrontCard));
        }

        if (null == uiBackCard)
        {
            uiBackCard = UIUtil.GetPrefab<DualCardItem>(rootSuccessBackCard, new UIResc(prefab_DualCard));
        }

        if (null == uiFailCard)
        {
            uiFailCard = UIUtil.GetPrefab<PlayerCardUI>(rootFailedFrontCard, new UIResc(prefab_FrontCard));
        }

        if (null != uiCurrCard)
            uiCurrCard.Init();
        
        if (null != uiPrevCard)
            uiPrevCard.Init();
        
        if (null != uiBackCard)
            uiBackCard.Init();
        
        if (null != uiFailCard)
            uiFailCard.Init();

        if (ui_SuccessAuctionInfo != null)
            ui_SuccessAuctionInfo.Init();

        if (uiAbillityInfo != null)
            uiAbillityInfo.Init();


        if (uiFailed_AuctionInfo != null)
            uiFailed_AuctionInfo.Init();

        if (uiBreakPointInfo != null)
            uiBreakPointInfo.Init();

        SetStaticUI();
    }

    /// <summary>
    /// A null or invalid result changes nothing, not even activation. Group visibility is set
    /// first, then the contents, and only one of the two trailing panels is filled for a given
    /// outcome.
    /// </summary>
    public void Apply(Net.PlayerLimitBreakInfo limitInfo)
    {
        if(limitInfo != null && limitInfo.isValid)
        {
            SetActive(true);

            SetResultActive(limitInfo);
            SetCards(limitInfo);
            SetResultDesc(limitInfo);
            SetAuctionInfo(limitInfo);
            SetPlaySound(limitInfo);

            if (limitInfo.isSuccess)
            {
                SetAbillityInfo(limitInfo);
            }
            else
            {
                SetBreakPointInfo(limitInfo);
            }
        }
    }

    /// <summary>
    /// Per-frame driver for the break-point tweens; they do not advance without it.
    /// </summary>
    public void Update()
    {
        if (uiBreakPointInfo != null)
            uiBreakPointInfo.OnUpdate();
    }

    /// <summary>
    /// Only invokes onClickClose when one is assigned, so the owner decides how the screen closes.
    /// </summary>
    public void OnClickClose()
    {
        if (onClickClose != null)
        {
            onClickClose();
        }
    }

    public Action onClickClose;
    #endregion

    #region private method
    /// <summary>
    /// 성공/실패 따른 루트 구분
    /// </summary>
    /// <param name="limitInfo"></param>
    private void SetResultActive(Net.PlayerLimitBreakInfo limitInfo)
    {
        UIUtil.SetActive(rootSuccessGroup, limitInfo.isSuccess);
        UIUtil.SetActive(rootFailedGroup, !limitInfo.isSuccess);
    }

    /// <summary>
    /// 선수카드 셋팅
    /// </summary>
    /// <param name="limitInfo"></param>
    private void SetCards(Net.PlayerLimitBreakInfo limitInfo)
    {
        // Success fills the previous, current and back cards. Failure fills only the single
        // failure card, with the current state.
        if(limitInfo.isSuccess)
        {
            if (null != uiCurrCard)
                uiCurrCard.Apply(limitInfo.currBase);

            if (null != uiPrevCard)
                uiPrevCard.Apply(limitInfo.prevBase);

            if (null != uiBackCard)
            {
                // The back card gets the current player first, and OnSwitch is called on it only
                // after that data is set.
                uiBackCard.Apply(limitInfo.currBase);
                uiBackCard.OnSwitch();
            }
        }
        else
        {
            if (null != uiFailCard)
                uiFailCard.Apply(limitInfo.currBase);
        }
    }

    /// <summary>
    /// 결과에 대한 디스크립션 셋팅
    /// </summary>
    /// <param name="limitInfo"></param>
    private void SetResultDesc(Net.PlayerLimitBreakInfo limitInfo)
    {
        // Both result labels are set every time regardless of outcome; SetResultActive decides
        // which one is visible.
        UIUtil.SetLabel(label_ResultSuccess, 973053);
        UIUtil.SetColor(label_ResultSuccess, ContentsColorTBL.GetColor(22));

        UIUtil.SetLabel(label_ResultFail, 973054);
        UIUtil.SetColor(label_ResultFail, ContentsColorTBL.GetColor(11));
    }

    /// <summary>
    /// 낙찰가 셋팅
    /// </summary>
    /// <param name="limitInfo"></param>
    private void SetAuctionInfo(Net.PlayerLimitBreakInfo limitInfo)
    {
        // Both price panels receive the same currBase price, but only the one under the active
        // root is seen.
        if (ui_SuccessAuctionInfo != null)
            ui_SuccessAuctionInfo.Apply(limitInfo);

        if (uiFailed_AuctionInfo != null)
            uiFailed_AuctionInfo.Apply(limitInfo);
    }

    /// <summary>
    /// 특성 정보 셋팅
    /// </summary>
    /// <param name="limitInfo"></param>
    private void SetAbillityInfo(Net.PlayerLimitBreakInfo limitInfo)
    {
        if (uiAbillityInfo != null)
            uiAbillityInfo.Apply(limitInfo);
    }

    /// <summary>
    /// 한계돌파 결과에 대한 사운드 처리
    /// </summary>
    /// <param name="limitInfo"></param>
    private void SetPlaySound(Net.PlayerLimitBreakInfo limitInfo)
    {
        if (limitInfo.isSuccess)
        {
            AppSound.PlayUISound(UIEffectSound.PlayerLimitBreak_Success);
        }
        else
            AppSound.PlayUISound(UIEffectSound.PlayerLimitBreak_Fail);
    }

    /// <summary>
    /// 한계돌파 실패인 경우 브레이크 포인트 정보 표시
    /// </summary>
    /// <param name="limitInfo"></param>
    private void SetBreakPointInfo(Net.PlayerLimitBreakInfo limitInfo)
    {
        if (uiBreakPointInfo != null)
            uiBreakPointInfo.Apply(limitInfo);
    }

    /// <summary>
    /// 스태틱 UI 처리
    /// </summary>
    private void SetStaticUI()
    {
        UIUtil.SetLabel(label_TouchDescSuccess, 925665);
        UIUtil.SetColor(label_TouchDescSuccess, ContentsColorTBL.GetColor(11));
        
        UIUtil.SetLabel(label_TouchDesc, 925665);
        UIUtil.SetColor(label_TouchDesc, ContentsColorTBL.GetColor(11));
    }
    #endregion

    #region inner class
    [Serializable]
    public class AuctionInfo
    {
        [SerializeField]
        private UILabel label_Desc = null;
        [SerializeField]
        private UILabel label_Price = null;

        public void Init()
        {
            UIUtil.SetLabel(label_Desc, 925663);
            UIUtil.SetColor(label_Desc, ContentsColorTBL.GetColor(11));
        }

        /// <summary>
        /// Repeats the validity check, so it can also be called directly with a null result.
        /// </summary>
        public void Apply(Net.PlayerLimitBreakInfo limitInfo)
        {
            if (limitInfo != null && limitInfo.isValid)
            {
                UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(limitInfo.currBase.price));
            }
        }
    }

    [Serializable]
    public class AddAbillityInfoUI
    {
        [SerializeField]
        private GameObject root = null;

        [SerializeField]
        private UILabel label_StepDesc = null;

        [SerializeField]
        private UIGrid grid = null;

        [SerializeField]
        private AddAbillity[] uiAbilitys = null;

        public void Init()
        {
            // Every array element must be non-null, because each one is called without a check.
            if (uiAbilitys != null && 0 < uiAbilitys.Length)
            {
                foreach (var uiAbility in uiAbilitys)
                {
                    uiAbility.Init();
                }
            }
        }

        /// <summary>
        /// Hides every row, sets the description from currBase.breakValue and lets each row show
        /// itself if its value changed. It then repositions the grid so hidden rows leave no gap.
        /// </summary>
        public void Apply(Net.PlayerLimitBreakInfo limitInfo)
        {
            Reset();

            SetStepDesc(limitInfo);

            if (uiAbilitys != null && 0 < uiAbilitys.Length)
            {
                foreach (var uiAbillity in uiAbilitys)
                {
                    uiAbillity.Apply(limitInfo);
                }
            }

            grid.Reposition();
        }

        private void Reset()
        {
            if (uiAbilitys != null)
            {
                foreach (var uiAbilitiy in uiAbilitys)
                {
                    uiAbilitiy.SetActive(false);
                    grid.Reposition();
                }
            }
        }

        /// <summary>
        /// 추가 특성 Desc 처리
        /// </summary>
        /// <param name="limitInfo"></param>
        private void SetStepDesc(Net.PlayerLimitBreakInfo limitInfo)
        {
            UIUtil.SetLabel(label_StepDesc, Manage.Utility.GetStringFormat(973052, limitInfo.currBase.breakValue));
        }

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }
    }

    [Serializable]
    public class AddAbillity
    {
        [SerializeField]
        private LimitBreakAddType type = LimitBreakAddType.Level;

        [SerializeField]
        private GameObject root = null;

        [SerializeField]
        private UILabel label_TypeName = null;
        [SerializeField]
        private UILabel label_PrevValue = null;
        [SerializeField]
        private UILabel label_CurrValue = null;
        

        public void Init()
        {
            SetTypeName();
        }

        public void Apply(Net.PlayerLimitBreakInfo limitInfo)
        {
            bool  isOn = false;

            // Any type the switch does not handle leaves isOn false, so the row stays hidden.
            switch (type)
            {
                case LimitBreakAddType.Level:
                    isOn = SetLevel(limitInfo);
                    break;
                case LimitBreakAddType.Condition:
                    isOn = SetCondition(limitInfo);
                    break;

            }

            SetActive(isOn);
        }

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        /// <summary>
        /// 최대 레벨 셋팅
        /// </summary>
        /// <param name="limitInfo"></param>
        /// <returns></returns>
        private bool SetLevel(Net.PlayerLimitBreakInfo limitInfo)
        {
            // The maximum level comes from the level table keyed by card kind and break value. For
            // example, 60 before and 70 after shows the row, while equal values hide it.
            int prevLevel = ManageLevelupExpTBL.GetMaxPlayerLevel(limitInfo.prevBase.cardKind, limitInfo.prevBase.breakValue);
            int currLevel = ManageLevelupExpTBL.GetMaxPlayerLevel(limitInfo.currBase.cardKind, limitInfo.currBase.breakValue);

            SetPrevValue(prevLevel);
            SetCurrValue(currLevel);

            return (prevLevel != currLevel);
        }

        /// <summary>
        /// 컨디션 셋팅
        /// </summary>
        /// <param name="limitInfo"></param>
        /// <returns></returns>
        private bool SetCondition(Net.PlayerLimitBreakInfo limitInfo)
        {
            var prevBase = limitInfo.prevBase;
            var currBase = limitInfo.currBase;

            int allAddConditionPrev = 0;
            int allAddConditionCurr = 0;

            #region calc prevValue
            // Sums the Condition property over every step from prevBase.breakValue down to 1. A
            // break value of 0 runs no step and gives 0, and a missing table row or property adds
            // nothing.
            for (int step = prevBase.breakValue; 0 < step; step--)
            {
                var lbpData = LimitBreakPropertyTBL.GetData(prevBase.cardKind, step);
                if (lbpData != null)
                {
                    var conditionTBL = lbpData.GetData(LimitBreakProperty.PropertyKind.Condition);
                    if (conditionTBL != null)
                    {
                        allAddConditionPrev += conditionTBL.propertymValue;
                    }
                }
            }
            #endregion

            #region calc currValue
            // The current total adds only the single step at currBase.breakValue to the previous
            // total. Example: steps 1 and 2 give 3 and 4, so prev is 7; step 3 gives 5, so curr is
            // 12 and the row shows. If step 3 has no Condition entry, curr stays 7 and the row
            // hides.
            allAddConditionCurr = allAddConditionPrev;
            var currLbpData = LimitBreakPropertyTBL.GetData(currBase.cardKind, currBase.breakValue);
            if (currLbpData != null)
            {
                var currConditionTBL = currLbpData.GetData(LimitBreakProperty.PropertyKind.Condition);
                if (currConditionTBL != null)
                {
                    allAddConditionCurr = currConditionTBL.propertymValue + allAddConditionPrev;
                }
            }
            #endregion

            SetPrevValue(allAddConditionPrev);
            SetCurrValue(allAddConditionCurr);

            return (allAddConditionPrev != allAddConditionCurr);
        }

        private void SetTypeName()
        {
            string typeName = string.Empty;

            // A type the switch does not handle leaves the name label empty.
            switch (type)
            {
                case LimitBreakAddType.Level:
                    typeName = Manage.Utility.GetString(973050);
                    break;
                case LimitBreakAddType.Condition:
                    typeName = Manage.Utility.GetString(973051);
                    break;
            }

            UIUtil.SetLabel(label_TypeName, typeName);
        }

        private void SetPrevValue(int val)
        {
            UIUtil.SetLabel(label_PrevValue, val.ToString());
        }

        private void SetCurrValue(int val)
        {
            UIUtil.SetLabel(label_CurrValue, val.ToString());
        }
    }

    [Serializable]
    public class BreakPointInfoUI
    {
        [SerializeField]
        private GameObject root = null;

        [SerializeField]
        private UILabel label_FailedPointDesc = null;
        [SerializeField]
        private UILabel label_FailedKeepPoint = null;
        [SerializeField]
        private UISlider uiSlider = null;

        #region property
        public Unit.TweenValue tweenSliderValue { get; private set; }
        public Unit.TweenValue tweenPointValue { get; private set; }
        #endregion

        public void Init()
        {
            // Each tween reports every intermediate value through onPlaying, one to the slider and
            // one to the point label.
            tweenSliderValue = new Unit.TweenValue();
            tweenSliderValue.Reset();
            tweenSliderValue.onPlaying = OnChangeSliderTween;

            tweenPointValue = new Unit.TweenValue();
            tweenPointValue.Reset();
            tweenPointValue.onPlaying = OnChangePointTween;

            UIUtil.SetLabel(root, "Label_Tittle", 973055);
            UIUtil.SetLabel(root, "Label_StartPont", 973056);
            UIUtil.SetLabel(root, "Label_EndPoint", 973057);
        }

        public void Apply(Net.PlayerLimitBreakInfo limitInfo)
        {
            Reset();

            // Both tweens run from the previous to the current breakPoint with a duration argument
            // of 2. onFinish reuses the same setters, so the final value is written when a tween
            // ends.
            tweenSliderValue.Play(limitInfo.prevBase.breakPoint, limitInfo.currBase.breakPoint, 2f);
            tweenSliderValue.onFinish = OnChangeSliderTween;

            tweenPointValue.Play(limitInfo.prevBase.breakPoint, limitInfo.currBase.breakPoint, 2f);
            tweenPointValue.onFinish = SetPoint;

        }

        public void OnUpdate()
        {
            // The tweens advance only while the panel root is itself active, so a hidden panel
            // freezes them partway through.
            if (root.activeSelf)
            {
                tweenSliderValue.Update();
                tweenPointValue.Update();
            }
        }

        private void Reset()
        {
            // Stopping first keeps an earlier animation from writing over the new one. The label
            // stays empty and the slider at zero until the tweens write values.
            tweenSliderValue.Stop();
            tweenPointValue.Stop();
            UIUtil.SetLabel(label_FailedKeepPoint, string.Empty);
            SetSlider(0.0f);
        }

        private void OnChangeSliderTween(float currValue)
        {
            SetSlider(currValue);
        }

        private void SetSlider(float ranking)
        {
            if (null != uiSlider)
            {
                // The slider value is the raw value divided by 100000000, so 25000000 gives 0.25.
                // Float division keeps the fraction.
                uiSlider.value = ranking / 100000000;
            }
        }

        private void OnChangePointTween(float currValue)
        {
            SetPoint(currValue);
        }

        private void SetPoint(float point)
        {
            // Shows the point divided by 1000000 and truncated toward zero, so 2500000 shows 2.
            UIUtil.SetLabel(label_FailedKeepPoint, Manage.Utility.GetStringFormat(973058, (int)(point / 1000000)));
        }
    }
    #endregion
}
