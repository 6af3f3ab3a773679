/*
 * Fills an awaken confirmation panel from one TeamManage.Awaken.SetInfo: success chance,
 * enchant-point progress, protect state, costs and the OK button. Init runs once to write each
 * group's fixed labels and disable the OK button. Apply then passes the same SetInfo to the four
 * nested groups and enables OK only when both a target and a material are set. Each group is a
 * serialized plain class that holds its own widgets, and the outer class skips any group that is
 * null. Button clicks play a sound and then call the onAwakenOK or onProtect callback.
 */
using UnityEngine;
using System;

public class PlayerAwakenInfoUI : UIBase
{
    #region define

    [Serializable]
    public class PercentGroupUI
    {
        [SerializeField]
        private UILabel label_Desc;

        [SerializeField]
        private UILabel label_SuccessPercent;

        [SerializeField]
        private GameObject goEventGroup;

        [SerializeField]
        private UILabel label_EventTitle;

        public void Init()
        {
            UIUtil.SetLabel(label_Desc, 925566);
        }

        /// <summary>
        /// Builds the success text in three steps: a base chance from perData for the material's
        /// enchant, an optional event boost, then a lookup of a display string for that chance.
        /// Without perData, or when the result is negative or has no table entry, the label falls
        /// back to a fixed string. Whether the event group is shown depends only on the event being
        /// active, not on perData.
        /// </summary>
        public void Apply(TeamManage.Awaken.SetInfo setInfo)
        {
            PeriodEvent eventData = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.PlayerAwaken);

            ManageEnchantPerStringData perStringData = null;

            if (setInfo.perData != null)
            {
                double per = setInfo.perData.GetPerValue(setInfo.materialBase.playerEnchant);
                DynamicEvent.LOG("[VALUE] PlayerAwaken : {0}%", per);
                if (eventData != null && eventData.IsActive() == true)
                {
                    // Only event values above 100 boost the chance, used as a percent multiplier:
                    // base 20 with value 150 gives 20 * 1.5 = 30. A positive valueLimit then caps
                    // the result, so a limit of 25 turns 30 into 25, while a limit of 0 or less
                    // means no cap. Values of 100 or less leave the chance unchanged even while
                    // the event is active.
                    if (100 < eventData.value)
                    {
                        per *= eventData.value * 0.01;
                        if (0 < eventData.valueLimit && eventData.valueLimit < per)
                            per = eventData.valueLimit;
                    }
                    DynamicEvent.LOG("[EVENT] PlayerAwaken : ..% > {0}%", per);
                }
                if (0 <= per)
                    perStringData = ManageEnchantPerStringTBL.GetData(per);
            }

            if (perStringData != null)
            {
                UIUtil.SetLabel(label_SuccessPercent, perStringData.stringID);
            } else
            {
                UIUtil.SetLabel(label_SuccessPercent, 925549);
            }

            if (eventData != null && eventData.IsActive() == true)
            {
                UIUtil.SetActive(goEventGroup, true);
                // The title format receives both the raw event value and the same value as a
                // multiplier, for example 150 and 1.5.
                UIUtil.SetLabel(label_EventTitle, Manage.Utility.GetStringFormat(925584, eventData.value, eventData.value * 0.01));
            } else
            {
                UIUtil.SetActive(goEventGroup, false);
            }
        }
    }


    [Serializable]
    public class PointGroupUI
    {
        public Unit.SliderSelectUI unit_Slider;

        public UILabel label_Desc;

        public UILabel label_StartPoint;

        public UILabel label_EndPoint;

        public UILabel label_currPoint;

        public void Init()
        {
            UIUtil.SetLabel(label_Desc, 925567);
            UIUtil.SetLabel(label_StartPoint, 0.ToString(), CustomColor.Color_09);
            UIUtil.SetLabel(label_EndPoint, 100.ToString(), CustomColor.Color_09);
        }

        /// <summary>
        /// accValue is the target's accumulated enchant points. The slider spans 0 to
        /// enchantMaxPoint. At 100 percent or more, a fixed label in a different color replaces the
        /// numeric percent.
        /// </summary>
        public void Apply(int accValue)
        {
            if (null != unit_Slider)
            {
                unit_Slider.Setting(PlayerBase.Enchant.enchantMaxPoint, 0, accValue);
            }

            float per = PlayerBase.Enchant.GetPercent(accValue);

            if(100f <= per)
            {
                UIUtil.SetLabel(label_currPoint, 925552, CustomColor.Color_16);
            }
            else
            {
                UIUtil.SetLabel(label_currPoint, Manage.Utility.GetStringFormat(925553, per), CustomColor.Color_09);
            }
        }
    }


    [Serializable]
    public class ProtectGroupUI
    {
        [SerializeField]
        private UILabel label_Desc;

        [SerializeField]
        private UISprite sprite_CheckIcon;

        public void Init()
        {
            UIUtil.SetLabel(label_Desc, 925568);
        }

        public void Apply(TeamManage.Awaken.SetInfo setInfo)
        {
            // The check icon is shown exactly when isProtect is true, so it changes only when
            // Apply runs again with a new SetInfo.
            UIUtil.SetActive(sprite_CheckIcon, setInfo.isProtect);
        }
    }

    [Serializable]
    public class CostGroupUI
    {
        [SerializeField]
        private UILabel label_Desc;

        [SerializeField]
        private UILabel label_CashCost;

        [SerializeField]
        private UILabel label_GoldCost;

        public void Init()
        {
            UIUtil.SetLabel(label_Desc, 925569);
        }

        public void Apply(TeamManage.Awaken.SetInfo setInfo)
        {
            UIUtil.SetLabel(label_CashCost, Manage.Utility.GetMoneyText(setInfo.resultCashCost));
            UIUtil.SetLabel(label_GoldCost, Manage.Utility.GetMoneyText(setInfo.resultGlodCost));
        }
    }
    #endregion

    #region publicVariables
    [SerializeField]
    private PercentGroupUI uiPercentGroup;

    [SerializeField]
    private PointGroupUI uiPointGroup;

    [SerializeField]
    private ProtectGroupUI uiProtectGroup;

    [SerializeField]
    private CostGroupUI uiCostGroup;

    [SerializeField]
    private UIButton button_AwakenOK;

    /// <summary>
    /// The owner sets these callbacks. The click handlers check them for null, so with no handler
    /// assigned a click only plays its sound.
    /// </summary>
    public Action onAwakenOK;
    public Action onProtect;
    #endregion

    #region override
    public override void Init()
    {
        base.Init();

        if (null != uiPercentGroup)
            uiPercentGroup.Init();

        if (null != uiPointGroup)
            uiPointGroup.Init();

        if (null != uiProtectGroup)
            uiProtectGroup.Init();

        if (null != uiCostGroup)
            uiCostGroup.Init();
        
        // The OK button starts disabled, and only Apply can enable it.
        UIUtil.SetButton(button_AwakenOK, false, 925570);
    }
    #endregion

    #region public method
    public void Apply(TeamManage.Awaken.SetInfo setInfo)
    {
        SetPercentGroup(setInfo);
        SetPointGroup(setInfo);
        SetProtectGroup(setInfo);
        SetCostGroup(setInfo);
        // Both sides must be chosen, so the button stays disabled until isTarget and isMaterial
        // are both true.
        UIUtil.SetButtonEnable(button_AwakenOK, setInfo.isTarget && setInfo.isMaterial);
    }

    private void SetPercentGroup(TeamManage.Awaken.SetInfo setInfo)
    {
        if (null != uiPercentGroup)
            uiPercentGroup.Apply(setInfo);
    }

    private void SetPointGroup(TeamManage.Awaken.SetInfo setInfo)
    {
        if (null != uiPointGroup)
            uiPointGroup.Apply(setInfo.isTarget ? setInfo.targetBase.playerEnchantPoint : 0);
    }

    private void SetProtectGroup(TeamManage.Awaken.SetInfo setInfo)
    {
        if (null != uiProtectGroup)
            uiProtectGroup.Apply(setInfo);
    }

    private void SetCostGroup(TeamManage.Awaken.SetInfo setInfo)
    {
        if (null != uiCostGroup)
            uiCostGroup.Apply(setInfo);
    }

    #endregion

    #region event method
    public void OnClickAwakenOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onAwakenOK)
            onAwakenOK();
    }

    public void OnClickProtect()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (null != onProtect)
            onProtect();
    }
    #endregion
}
