/*
 * Confirms switching one staff card to its paired counterpart, showing the cost and comparing the
 * current card with the one it becomes. Open plays a sound, activates the box and calls Apply.
 * Apply stores the staff, takes the counterpart from GetSwtichStaffBase and looks up the switch
 * table row by position and kind. It then fills the cards, description, cost, per-roster counts,
 * effect labels and emblems. OnClickOK gets the cost from the stored row and checks it against the
 * user's balances. It either closes after offering the shop or passes the staff's unique ID to
 * onClickSwitch. The box hides itself by deactivation, not through MainUI.
 */
using System;
using UnityEngine;

public class StaffSwitchBoxUI : UIBase
{
    private StaffBase stBase;
    private StaffBase nextBase;
    public Action<int> onClickSwitch;
    private StaffSwitchData stBaseData;

    [SerializeField]
    private UILabel label_Info;
    [SerializeField]
    private UILabel label_UnUsedInfo;

    [Header("PrveGroup")]
    [SerializeField]
    private StaffFrontCardUI PrvePrefabCard;
    [SerializeField]
    private GameObject prve_Root;

    [Header("NextGroup")]
    [SerializeField]
    private StaffFrontCardUI currPrefabCard;
    [SerializeField]
    private GameObject curr_Root;

    [Header("CostGroup")]
    [SerializeField]
    private UILabel label_costTitle;
    [SerializeField]
    private UILabel label_cost;
    [SerializeField]
    private UISprite sprite_costIcon;
    [SerializeField]
    private GameObject go_CostGroup;
    [SerializeField]
    private GameObject go_UnUsedCostGroup;

    [Header("ButtonGroup")]
    [SerializeField]
    private UILabel label_Cancel;
    [SerializeField]
    private UILabel label_OK;

    [Header("InfoGroup")]
    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_Pitcher;
    [SerializeField]
    private UILabel label_Batter;
    [SerializeField]
    private UILabel label_RosterA;
    [SerializeField]
    private UILabel label_RosterB;
    [SerializeField]
    private Unit.StringUIs unit_strings;

    [Header("EmblemGroup")]
    [SerializeField]
    private UISprite sprite_CurrEmblem;
    [SerializeField]
    private UISprite sprite_NextEmblem;
    [SerializeField]
    private UILabel label_IgnoreLeft;
    [SerializeField]
    private UILabel label_IgnoreRight;

    private static dgMsgInvoke um;

    public override void Init()
    {
        base.Init();
        SetStaticUI();
    }

    void SetStaticUI()
    {
        UIUtil.SetLabel(label_costTitle, 974006);
        UIUtil.SetLabel(label_Cancel, 974005);
        UIUtil.SetLabel(label_OK, 974004);
        UIUtil.SetLabel(label_Title, 974012);
        UIUtil.SetLabel(label_Pitcher, 974013);
        UIUtil.SetLabel(label_Batter, 974014);
        UIUtil.SetLabel(label_RosterA, 925801);
        UIUtil.SetLabel(label_RosterB, 925802);
    }

    public static StaffSwitchBoxUI Open(StaffBase sBase, int rosterNum)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        StaffSwitchBoxUI ui = MainUI.ActiveUI<StaffSwitchBoxUI>(UI.StaffSwitchBoxUI, new UIResc("TeamManage/StaffSwitchBoxUI"), true);

        if (null != ui)
            ui.Apply(sBase, rosterNum);

        return ui;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        UIUtil.SetActive(this, false);
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void OnCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        UIUtil.SetActive(this, false);
    }

    public void OnClickOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Each cost starts at -1, so a currency that UseCost leaves alone counts as not charged,
        // because IsCostCheck only looks at values above 0.
        long money = -1;
        long cash = -1;
        long mileage = -1;
        stBaseData.UseCost(ref money, ref cash, ref mileage);
        if (!IsCostCheck(money, cash, mileage))
        {
            // On a shortfall the box closes right after the message box opens; that message box
            // then only decides whether the shop opens.
            OnClose();
            return;
        }

        if (null != stBaseData && null != stBase && null != onClickSwitch)
        {
            onClickSwitch(stBase.uniqueID);
        }

    }

    /// <summary>
    /// Each currency is checked on its own, and any one shortfall fails the check. For example, a
    /// cash cost of 300 with 120 owned gives work_cash 180, which is above 0, so the message box
    /// opens. A balance that covers the cost gives 0 or less and passes.
    /// </summary>
    private bool IsCostCheck(long money = -1, long cash = -1, long mileage = -1)
    {
        long work_point = -1;
        long work_cash = -1;
        long work_mile = -1;
        if (0 < money)
        {
            work_point = money - Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
        }
        if (0 < cash)
        {
            work_cash = cash - Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH);
        }
        if (0 < mileage)
        {
            work_mile = mileage - Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_MILEAGE);
        }
        if (0 < work_point || 0 < work_cash || 0 < work_mile)
        {
            MessageBoxUI.Open(MsgType.OkCancel, Manage.Utility.GetString(974010),
                              delegate(MsgID id)
                              {
                                  if (id == MsgID.Cancel)
                                  {
                                      return;
                                  }

                                  // Any answer other than Cancel opens shop page 6.
                                  ShopPopUp.Open(6, 0);
                                  return;
                              }, NotiType.Question, null, null, null, work_cash, work_point, work_mile);
            return false;
        }
        return true;
    }

    /// <summary>
    /// These card instances are created by SetCard; they stay null until the prefab fields,
    /// prve_Root and the counterpart are all present.
    /// </summary>
    public StaffFrontCardUI prevCard { get; private set; }
    public StaffFrontCardUI currCard { get; private set; }

    private void Apply(StaffBase sBase, int rosterNum)
    {
        if (sBase != null)
        {
            stBase = sBase;
            nextBase = stBase.GetSwtichStaffBase();
            stBaseData = StaffSwitchTBL.GetData(stBase.enum_position, stBase.kind);

            SetCard();
            SetDesc();
            SetActiveCostGroup();
            SetCost();
            SetCount();
            SetInfoLabel();
            SetSprite();
        }
    }

    private void SetCard()
    {
        if (null != PrvePrefabCard && null != prve_Root && null != nextBase && null != currPrefabCard)
        {
            // The serialized prefab fields only gate this step; the instantiated card comes from
            // the Resources path.
            prevCard = UIUtil.GetPrefab<StaffFrontCardUI>(prve_Root, Resources.Load<GameObject>("StaffCard/StaffFrontCardUI"), false);
            currCard = UIUtil.GetPrefab<StaffFrontCardUI>(curr_Root, Resources.Load<GameObject>("StaffCard/StaffFrontCardUI"), false);
            prevCard.Apply(stBase);
            currCard.Apply(nextBase);
        }
    }

    private void SetDesc()
    {
        UIUtil.SetLabel(label_Info,
            Manage.Utility.GetStringFormat(974003, StaffCard.Utility.GetYear(stBase), stBase.name,
                                           StaffCard.Utility.GetPosition(stBase.position)));
        // Both info labels receive the same text.
        UIUtil.SetLabel(label_UnUsedInfo,
            Manage.Utility.GetStringFormat(974003, StaffCard.Utility.GetYear(stBase), stBase.name,
                                           StaffCard.Utility.GetPosition(stBase.position)));
    }

    /// <summary>
    /// There are four string slots per roster. Slots +0 and +1 hold the current staff's next and
    /// current counts, and slots +2 and +3 hold the counterpart's. For example, roster 2 (i = 1)
    /// uses slots 4 to 7.
    /// </summary>
    int infoGroupStrCount { get { return 4; } }

    private void SetCost()
    {
        StaffSwitchData tbldata = StaffSwitchTBL.GetData(stBase.enum_position, stBase.kind);
        // Only the bare number is shown; the icon beside it tells the currency.
        UIUtil.SetLabel(label_cost, tbldata.cost.ToString());
        UIUtil.SetSprite(sprite_costIcon, SetCostIcon(tbldata.costType));
    }

    private void SetInfoLabel()
    {
        UIUtil.SetLabel(label_IgnoreLeft, StaffCard.Utility.GetEffectLabel(stBase.kind));
        UIUtil.SetLabel(label_IgnoreRight, StaffCard.Utility.GetEffectLabel(nextBase.kind));
    }

    private void SetCount()
    {
        int curNum = 0;
        int nextNum = 0;
        if (null != stBase && null != nextBase)
        {
            //  最大ロースター数による上限を想定
            for (int i = 0; i < TeamManage.App.Utility.maxRosterNo; ++i)
            {
                // The roster number passed is 1-based. nextNum and curNum are reused across calls
                // by ref, so each label pair reads whatever the preceding call left in them.
                Staff.Utility.GetEffectApplyCount(stBase, i + 1, ref nextNum, ref curNum);
                Unit.StringUIs.SetLabel(unit_strings, i * infoGroupStrCount, Manage.Utility.GetStringFormat(925302, nextNum.ToString()));
                Unit.StringUIs.SetLabel(unit_strings, 1 + i * infoGroupStrCount, Manage.Utility.GetStringFormat(925302, curNum.ToString()));
                Staff.Utility.GetEffectApplyCount(nextBase, i + 1, ref nextNum, ref curNum);
                Unit.StringUIs.SetLabel(unit_strings, 2 + i * infoGroupStrCount, Manage.Utility.GetStringFormat(974017, nextNum.ToString()));
                Unit.StringUIs.SetLabel(unit_strings, 3 + i * infoGroupStrCount, Manage.Utility.GetStringFormat(974017, curNum.ToString()));
            }
        }
    }

    private void SetSprite()
    {
        StaffCard.Utility.SetCardIcon(sprite_CurrEmblem, StaffCard.Utility.GetKindEmblemIMG(stBase.emblem), true);
        StaffCard.Utility.SetCardIcon(sprite_NextEmblem, StaffCard.Utility.GetKindEmblemIMG(nextBase.emblem), true);
    }

    private void SetActiveCostGroup()
    {
        StaffSwitchData tbldata = StaffSwitchTBL.GetData(stBase.enum_position, stBase.kind);
        // A cost above 0 shows the cost group; a cost of 0 or less shows the unused-cost group
        // instead.
        UIUtil.SetActive(go_CostGroup, (tbldata.cost > 0) ? true : false);
        UIUtil.SetActive(go_UnUsedCostGroup, (tbldata.cost > 0) ? false : true);
    }

    /// <summary>
    /// Maps the cost currency to its icon sprite name; any other currency gives "-".
    /// </summary>
    private string SetCostIcon(E_GAME_MONEY costType)
    {
        switch (costType)
        {
            case E_GAME_MONEY.eGM_POINT:
                return "CASH_GOLD_001";
                
            case E_GAME_MONEY.eGM_CASH:
                return "CASH_GOLD_002";
                
            case E_GAME_MONEY.eGM_MILEAGE:
                return "CASH_GOLD_003";
        }
        return "-";
    }
}
