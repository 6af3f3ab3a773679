/*
 * Shows the limit-break panel for one chosen player: success rate, fail-point gauges, booster
 * level and cost. The outer component's Init fills static labels through each nested group's Init,
 * and Apply passes one TeamManage.Limit.SetInfo to each group in turn. Each group reads that info
 * and the active limit-break events from DynamicEventManager. A PeriodEvent whose value is 0
 * scales the bonus rate, while value 1 lowers the cost. The break button is enabled only when both
 * a target and material are set, and a click is passed on through onClickBreakOK.
 */
using UnityEngine;

/// <summary>
/// Player limit break cost info.
/// </summary>
public class PlayerLimitBreakCostInfo : UIBase
{
    //-------------------------------------------------------------------------------------------
    // enum, class, struct block

    #region = UpGrageGroup class =
    [System.Serializable]
    public class UpGrageGroup
    {
        /// <summary>
        /// Static caption of the rate row, set once in Init.
        /// </summary>
        [SerializeField]
        UILabel label_BasePersent;

        /// <summary>
        /// Capped total rate; reset to a zero rate whenever no target is selected.
        /// </summary>
        [SerializeField]
        UILabel label_Value;

        /// <summary>
        /// Container for the event title; hidden unless a limit-break period event or multiple
        /// event is active.
        /// </summary>
        [SerializeField]
        GameObject goEventGroup;
        [SerializeField]
        UILabel eventTitle;
        /// <summary>
        /// Extra bonus rate text, shown only while bonusPer is above zero.
        /// </summary>
        [SerializeField]
        UILabel label_AddPer;

        /// <summary>
        /// Bonus rate from the last Apply, after any event scaling; forced back to zero when there
        /// is no target.
        /// </summary>
        private float bonusPer = 0.0f;
        /// <summary>
        /// Kept so ResetPerValueLabel can check isTarget after Apply has run.
        /// </summary>
        private TeamManage.Limit.SetInfo setInfo;

        public void Init()
        {
            // Puts the labels in their zero state before any SetInfo is applied.
            UIUtil.SetLabel(label_BasePersent, 973039);
            UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(973023, 0));
        }

        /// <summary>
        /// Draws the rate row from setInfo and the current limit-break events, then clears it again
        /// if no target is selected.
        /// </summary>
        public void Apply(TeamManage.Limit.SetInfo setInfo)
        {
            this.setInfo = setInfo;

            // Looked up once here and shared by the bonus scaling and the event title below.
            PeriodEvent eventInfo = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.LimitBreak);

            // Without rate data the value labels keep their previous text, though the event title
            // and the no-target reset still run.
            if (setInfo.persentData != null)
            {
                bonusPer = setInfo.GetBonusPersent();

                // Only an active event with value 0 changes the bonus; value 1 is the cost
                // discount handled in Cost.Apply.
                if (eventInfo != null && eventInfo.IsActive() && eventInfo.value == 0)
                {
                    // valueLimit acts as a percentage of the base bonus: a bonus of 10 with
                    // valueLimit 150 becomes 10 * 150 * 0.01 = 15.
                    bonusPer = bonusPer * eventInfo.valueLimit * 0.01f;
                }

                var totalPer = setInfo.totalPer;

                // Once the fail points reach the gauge maximum, the rate shown is the basic
                // maximum whatever totalPer holds.
                if (setInfo.targetFailPoint >= PlayerBase.LimitBreak.LimitMaxPoint)
                {
                    totalPer = setInfo.totalBasicMaxPer;
                }

                // The value shown never exceeds totalBasicMaxPer; for example totalPer 120 with a
                // maximum of 100 shows 100.
                UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(973023, totalPer <= setInfo.totalBasicMaxPer ? totalPer : setInfo.totalBasicMaxPer));

                UIUtil.SetActive(label_AddPer, bonusPer > 0f);
                // Text is cleared when there is no bonus, so a stale bonus does not linger on a
                // reused panel.
                UIUtil.SetLabel(label_AddPer, bonusPer > 0f ? Manage.Utility.GetStringFormat(929427, bonusPer) : string.Empty);
            }

            // 이벤트 내용은 이벤트 설명 쪽으로 출력
            SetEventTitleLabel(eventInfo);
            // Runs last so that its zero values override what was written above when no target is
            // set.
            ResetPerValueLabel();
        }

        /// <summary>
        /// Picks the event title: a limit-break period event takes priority, otherwise an active
        /// multiple event is shown if it has info.
        /// </summary>
        private void SetEventTitleLabel(PeriodEvent eventInfo)
        {
            if (eventInfo != null && eventInfo.IsActive())
            {
                UIUtil.SetActive(goEventGroup, true);
                // A value of 0 or less uses the rate-bonus wording with the raw valueLimit and one
                // hundredth of it; any positive value uses the second wording with valueLimit
                // alone.
                if (eventInfo.value <= 0)
                    UIUtil.SetLabel(eventTitle, Manage.Utility.GetStringFormat(973032, eventInfo.valueLimit, eventInfo.valueLimit * 0.01));
                else
                    UIUtil.SetLabel(eventTitle, Manage.Utility.GetStringFormat(973033, eventInfo.valueLimit));
            }
            else
            {
                // Hidden first, so it stays hidden if the multiple event exists but returns no
                // info.
                UIUtil.SetActive(goEventGroup, false);

                LimitBreakAccrueEvent limitEvent = Singleton<DynamicEventManager>.Inst.GetEventData<LimitBreakAccrueEvent>(DynamicEvent.Type.LimitBreakMultiple);
                if (limitEvent != null && limitEvent.IsActive())
                {
                    // Called without a kind or break level, unlike FailPointGroup.SetNextPoint,
                    // which asks for the target's next level.
                    LimitBreakAccrueEvent.Info eventInfoMulti = limitEvent.GetInfo();
                    if (eventInfoMulti != null)
                    {
                        UIUtil.SetActive(goEventGroup, true);
                        // Shows the multiple both raw and divided by 100; 200 would pass 200 and
                        // 2.
                        UIUtil.SetLabel(eventTitle, Manage.Utility.GetStringFormat(973037, eventInfoMulti.multiple, eventInfoMulti.multiple * 0.01));
                    }
                }
                else
                {
                    UIUtil.SetActive(goEventGroup, false);
                }
            }
        }

        /// <summary>
        /// Requires Apply to have stored setInfo first.
        /// </summary>
        private void ResetPerValueLabel()
        {
            if (!setInfo.isTarget)
            {
                bonusPer = 0.0f;
                UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(973023, 0));
                UIUtil.SetLabel(label_AddPer, Manage.Utility.GetStringFormat(929427, bonusPer));
                UIUtil.SetLabel(label_AddPer, string.Empty);
            }
        }
    }
    #endregion

    #region = FailPointGroup class =
    /// <summary>
    /// Two sliders on the fail-point gauge: the current points and the points after the next
    /// attempt.
    /// </summary>
    [System.Serializable]
    public class FailPointGroup
    {
        [SerializeField]
        UILabel label_FailPoint;

        [SerializeField]
        UILabel label_Value;

        /// <summary>
        /// Assigned in the inspector; Init and Reset use both sliders without a null check.
        /// </summary>
        public Unit.SliderSelectUI currUnit_Slider;
        public Unit.SliderSelectUI nextUnit_Slider;

        /// <summary>
        /// Points the next attempt adds, after any multiple event is applied; it is only read
        /// inside SetNextPoint.
        /// </summary>
        private int nextTotalPoint = 0;

        public void Init()
        {
            UIUtil.SetLabel(label_FailPoint, 973006);
            UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(925553, 0));

            // Both sliders span 0 to LimitMaxPoint and start empty.
            currUnit_Slider.Setting(PlayerBase.LimitBreak.LimitMaxPoint, 0, 0);
            nextUnit_Slider.Setting(PlayerBase.LimitBreak.LimitMaxPoint, 0, 0);
        }

        public void Apply(TeamManage.Limit.SetInfo setInfo)
        {
            // Sliders are emptied first so a null setInfo leaves an empty gauge rather than the
            // previous player's values.
            Reset();
            if (setInfo != null)
            {
                SetCurrPoint(setInfo);
                SetNextPoint(setInfo);
                SetPointValue(setInfo);
            }
        }

        void Reset()
        {
            currUnit_Slider.Setting(PlayerBase.LimitBreak.LimitMaxPoint, 0, 0);
            nextUnit_Slider.Setting(PlayerBase.LimitBreak.LimitMaxPoint, 0, 0);
        }

        void SetCurrPoint(TeamManage.Limit.SetInfo setInfo)
        {
            if (null != currUnit_Slider)
            {
                // The ratio of current fail points to LimitMaxPoint is used as the slider value.
                var rate = SetRate(PlayerBase.LimitBreak.LimitMaxPoint, 0, setInfo.targetFailPoint);
                currUnit_Slider.Setting(PlayerBase.LimitBreak.LimitMaxPoint, 0, rate);
            }
        }

        void SetNextPoint(TeamManage.Limit.SetInfo setInfo)
        {
            // Starts from the base points for the next attempt before any event multiplier.
            nextTotalPoint = setInfo.failNextPoint;
            LimitBreakAccrueEvent multipleInfo = Singleton<DynamicEventManager>.Inst.GetEventData<LimitBreakAccrueEvent>(DynamicEvent.Type.LimitBreakMultiple);
            if (multipleInfo != null)
            {
                // Looks up the event entry for this card kind at the next break level, which is
                // the current break plus one.
                LimitBreakAccrueEvent.Info multipleEventInfo = multipleInfo.GetInfo(setInfo.targetKind, (byte)(setInfo.targetBreak+1));
                if (multipleEventInfo != null && multipleEventInfo.multiple > 100)
                {
                    // The multiple is a percentage cut to a whole factor: 200 doubles the points,
                    // 300 triples them, and 250 also gives a factor of 2.
                    nextTotalPoint *= (int)(multipleEventInfo.multiple * 0.01);
                }
            }

            // The next slider shows current points plus the added points, so its fill is always at
            // least the current slider's.
            var rate = SetRate(PlayerBase.LimitBreak.LimitMaxPoint, 0, setInfo.targetFailPoint + nextTotalPoint);
            nextUnit_Slider.Setting(PlayerBase.LimitBreak.LimitMaxPoint, 0, rate);
        }

        /// <summary>
        /// Maps value into the 0..1 range of min..max, returning 1 when the range is empty; for
        /// example max 1000, min 0, value 250 gives 0.25. The result is not clamped, so values
        /// above max exceed 1.
        /// </summary>
        float SetRate(int max, int min, int value)
        {
            return (max == min) ? 1.0f : ((float)(value - min) / (float)(max - min));
        }

        void SetPointValue(TeamManage.Limit.SetInfo setInfo)
        {
            int failPoint = 0;
            if (setInfo.targetBase != null)
            {
                // Integer division by 1000000 capped at 100; for example 250000000 gives 250,
                // shown as 100. With no target the label shows 0.
                failPoint = setInfo.targetFailPoint / 1000000;
                if (failPoint >= 100)
                {
                    failPoint = 100;
                }
            }
            if (null != currUnit_Slider && null != nextUnit_Slider)
            {
                UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(925553, failPoint));
            }
        }
    }
    #endregion

    #region = BreakPersent class =
    [System.Serializable]
    public class BreakPersent
    {
        /// <summary>
        /// Booster gauge: a slider from 0 to LimitMaxBoosterPoint plus a row of point labels
        /// coloured by how much is kept.
        /// </summary>
        [SerializeField]
        UILabel label_BreakPersent;

        [SerializeField]
        UILabel label_Value;

        /// <summary>
        /// Point labels split the booster maximum evenly; their count sets the size of each step.
        /// </summary>
        [SerializeField]
        UILabel[] label_Point;

        public Unit.SliderSelectUI unit_Slider;

        public void Init()
        {
            UIUtil.SetLabel(label_BreakPersent, 973007);
        }

        public void Apply(TeamManage.Limit.SetInfo setInfo)
        {
            // The slider and point colours are cleared on every Apply before the booster data is
            // read.
            if (null != unit_Slider)
            {
                unit_Slider.Setting(PlayerBase.LimitBreak.LimitMaxBoosterPoint, 0, 0);
                SetPointLabelColor(0);
            }

            // With no booster info the value label keeps its previous text and only the reset
            // above applies.
            if (setInfo.boosterInfo != null)
            {
                // Until a material is chosen the level shows 0 and the gauge stays empty.
                if (!setInfo.isMaterial)
                {
                    UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(973022, 0));
                    unit_Slider.Setting(PlayerBase.LimitBreak.LimitMaxBoosterPoint, 0, 0);
                    return;
                }
                else
                {
                    int level = 0;
                    if (setInfo.boosterData != null)
                    {
                        // Level defaults to 0 when booster data is absent even though booster info
                        // exists.
                        level = setInfo.boosterData.boosterLv;
                    }
                    UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(973022, level));

                    unit_Slider.Setting(PlayerBase.LimitBreak.LimitMaxBoosterPoint, 0, setInfo.boosterInfo.keepBooster);
                    SetPointLabelColor(setInfo.boosterInfo.keepBooster);
                }
            }
        }

        /// <summary>
        /// Each label covers an equal share of the booster maximum and is highlighted once
        /// keepBooster reaches the top of its share. For example, a maximum of 100 and four labels
        /// give 25 each; keepBooster 60 lights labels 0 and 1 (25 and 50), while 75 would also
        /// light label 2.
        /// </summary>
        void SetPointLabelColor(int keepBooster)
        {
            var fullPoint = PlayerBase.LimitBreak.LimitMaxBoosterPoint / label_Point.Length;

            for (int i = 0; i < label_Point.Length; ++i)
            {
                if (fullPoint * (i+1) <= keepBooster)
                {
                    // Filled points get this fixed colour; the rest use entry 10 of
                    // ContentsColorTBL.
                    UIUtil.SetColor(label_Point[i], new Color(0.5f, 0.1f, 0.8f));
                }
                else
                {
                    UIUtil.SetColor(label_Point[i], ContentsColorTBL.GetColor(10));
                }
            }
        }
    }
    #endregion

    #region = Cost class =
    /// <summary>
    /// Cost row that shows the break cost in either the money or the cash group, depending on
    /// setInfo.breakCostType.
    /// </summary>
    [System.Serializable]
    public class Cost
    {
        [SerializeField]
        GameObject cash_Group;

        [SerializeField]
        GameObject monyGroup;   // money

        [SerializeField]
        UILabel label_Cost;

        [SerializeField]
        UILabel label_Money;

        [SerializeField]
        UILabel label_Cash;

        /// <summary>
        /// Cost after any event discount, recomputed on each Apply.
        /// </summary>
        long money;

        public void Init()
        {
            UIUtil.SetLabel(label_Cost, 973008);
            UIUtil.SetLabel(label_Money, 0);
            UIUtil.SetLabel(label_Cash, 0);
        }

        public void Apply(TeamManage.Limit.SetInfo setInfo)
        {
            // Nothing is redrawn until a material list exists; Init's zero labels stay until then.
            if (setInfo.selMaterialBases != null)
            {
                money = setInfo.breakCost;
                PeriodEvent eventInfo = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.LimitBreak);

                // Only an active limit-break event with value 1 discounts the cost; value 0 is the
                // rate bonus in UpGrageGroup.Apply.
                if (eventInfo != null && eventInfo.IsActive() && eventInfo.value == 1)
                {
                    // 감소
                    money = money - (int)(money * (eventInfo.valueLimit/100.0f));
                }                
                // A breakCostType above zero uses the money group and label; zero or below uses
                // the cash group. The other group's active state is not changed here.
                UIUtil.SetActive(setInfo.breakCostType > 0 ? monyGroup : cash_Group, true);                
                UIUtil.SetLabel(setInfo.breakCostType > 0 ? label_Money : label_Cash, Manage.Utility.GetMoneyText(money));
            }
        }
    }
    #endregion

    //-------------------------------------------------------------------------------------------
    // define block

    #region = Event block =
    public System.Action onClickBreakOK;
    #endregion

    //-------------------------------------------------------------------------------------------
    // variable block

    #region = inspector/private variable =
    [SerializeField]
    Unit.StringUIs unit_Strings;

    /// <summary>
    /// Each group below is optional; Init and Apply skip any that are not assigned.
    /// </summary>
    [SerializeField]
    UpGrageGroup upGradeGroup;

    [SerializeField]
    FailPointGroup failPointGroup;

    [SerializeField]
    BreakPersent breakPersent;

    [SerializeField]
    Cost cost;

    [SerializeField]
    UIButton button_Break;

    [SerializeField]
    UILabel label_BreakOK;

    #endregion

    #region = public/protected variable =
    /// <summary>
    /// Last info passed to Apply; the groups receive the same object rather than copies.
    /// </summary>
    public TeamManage.Limit.SetInfo setInfo;
    #endregion

    //-------------------------------------------------------------------------------------------
    // method block
    //-------------------------------------------------------------------------------------------

    #region = Unity & initialize method part =
    public override void Init()
    {
        // Base initialisation runs before the nested groups set their labels.
        base.Init();

        if (upGradeGroup != null)
        {
            upGradeGroup.Init();
        }

        if (failPointGroup != null)
        {
            failPointGroup.Init();
        }

        if (breakPersent != null)
        {
            breakPersent.Init();
        }

        if (cost != null)
        {
            cost.Init();
        }

        UIUtil.SetLabel(label_BreakOK, 973001);

        // Fills the seven slots 0 to 6 of unit_Strings with consecutive text entries.
        Unit.StringUIs.SetLabel(unit_Strings, 0, 973041);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 973042);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 973043);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 973044);
        Unit.StringUIs.SetLabel(unit_Strings, 4, 973045);
        Unit.StringUIs.SetLabel(unit_Strings, 5, 973046);
        Unit.StringUIs.SetLabel(unit_Strings, 6, 973047);
    }

    /// <summary>
    /// Must follow Init, since the groups' sliders and labels are set up there.
    /// </summary>
    public void Apply(TeamManage.Limit.SetInfo setInfo)
    {
        this.setInfo = setInfo;

        if (upGradeGroup != null)
        {
            upGradeGroup.Apply(setInfo);
        }

        if (failPointGroup != null)
        {
            failPointGroup.Apply(setInfo);
        }

        if (breakPersent != null)
        {
            breakPersent.Apply(setInfo);
        }

        if (cost != null)
        {
            cost.Apply(setInfo);
        }

        // The break can only be requested once both a target and material are selected; the label
        // colour also switches between table entries 8 and 3 to match.
        UIUtil.SetButtonEnable(button_Break, setInfo.isTarget && setInfo.isMaterial);
        UIUtil.SetColor(label_BreakOK, (setInfo.isTarget && setInfo.isMaterial) ? ContentsColorTBL.GetColor(8) : ContentsColorTBL.GetColor(3));
    }
    #endregion    

    #region = UI events method part =
    /// <summary>
    /// Raises the click break OK event.
    /// </summary>
    public void OnClickBreakOK()
    {
        // Does nothing when no owner has subscribed.
        if (onClickBreakOK != null)
        {
            onClickBreakOK();
        }
    }

    /// <summary>
    /// Changes the button's visibility, unlike Apply, which only changes whether it is enabled.
    /// </summary>
    public void SetButtonActive(bool active)
    {
        UIUtil.SetActive(button_Break, active);
    }
    #endregion
}
