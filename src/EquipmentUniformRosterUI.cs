/*
 * Shows one roster's uniform card on the uniform screen and lets the player select it, or buy the
 * roster when it is locked. Apply records the roster number and the lock and selection flags, and
 * looks up the uniform item worn by that roster unless it is locked. It then updates the selection
 * visuals, the roster name and the uniform details. Refresh and RefreshRoster redo only the
 * lock-dependent or the selection-dependent parts. While an unlocked roster wears an item, Update
 * rewrites the remaining-time label every frame and reports expiry through onEndItem. Clicking an
 * unselected card raises onClickRoster; clicking a selected, locked card opens a purchase prompt
 * that checks point and cash before it sends the purchase request.
 */
using Manage;
using UnityEngine;

public class EquipmentUniformRosterUI : UIBase
{
    [SerializeField]
    private UIPanel panel;
    [SerializeField]
    private UILabel label_Roster;
    [SerializeField]
    private UILabel label_Time;
    [SerializeField]
    private UITexture texture_Uniform;
    [SerializeField]
    private UILabel label_Buff;
    [SerializeField]
    private UILabel label_Uniform;
    [SerializeField]
    private GameObject go_HideBG;
    [SerializeField]
    private GameObject goNone;
    [SerializeField]
    private UILabel label_Lock;

    public System.Action<int> onClickRoster;
    public System.Action<ItemData> onEndItem;

    /// <summary>
    /// These hold the costs from the last purchase prompt so that OnMsgRosterAdd checks the same
    /// values the box showed. A table cost of zero is stored as -1.
    /// </summary>
    private int rosterAddCashCost;
    private int rosterAddMoneyCost;

    /// <summary>
    /// The getter reads 0 when no panel is assigned. OnRoster uses this property to draw the
    /// selected card above the other.
    /// </summary>
    private int depth
    {
        get
        {
            return null != panel ? panel.depth : 0;
        }

        set
        {
            panel.depth = value;
        }
    }

    public int rosterNo
    {
        get;
        private set;
    }

    public bool isLock
    {
        get;
        private set;
    }

    public bool isSelect
    {
        get;
        private set;
    }

    /// <summary>
    /// The value is 0 both when no uniform is worn and when the roster is locked, because itemData
    /// is null in either case.
    /// </summary>
    public int invenID
    {
        get
        {
            return (itemData == null ? 0 : itemData.nUniqueID);
        }
    }

    public ItemData itemData
    {
        get;
        private set;
    }

    private ItemManager itemMgr
    {
        get
        {
            return Singleton<ItemManager>.Inst;
        }
    }

    private void Update()
    {
        // Locked or empty cards keep the static label that SetUniform set.
        if (itemData == null || isLock) return;

        bool isExipre = false;
        UIUtil.SetLabel(label_Time, itemMgr.GetRemainString(itemData.nUniqueID, out isExipre));

        // onEndItem is raised from this per-frame check on any frame where the item reports that
        // it has expired.
        if (true == isExipre && null != onEndItem)
        {
            onEndItem(itemData);
        }
    }

    public void Apply(int rosterNo, bool isLock, bool isSelect)
    {
        this.rosterNo = rosterNo;
        this.isLock = isLock;
        // A locked roster skips the item lookup, so its invenID reads 0.
        this.itemData = (isLock ? null : Singleton<ItemManager>.Inst.GetUniformItemByRosterNo(rosterNo));
        this.isSelect = isSelect;

        // OnRoster runs first so that depth and the dim background match isSelect before the
        // uniform labels are filled.
        OnRoster();
        SetRotserName();
        SetUniform();
    }

    public void Refresh(bool isLock)
    {
        this.isLock = isLock;
        // rosterNo and isSelect are kept as they are; only the lock state and the item are
        // re-read.
        this.itemData = (isLock ? null : Singleton<ItemManager>.Inst.GetUniformItemByRosterNo(rosterNo));

        SetUniform();
    }

    public void RefreshRoster(bool isSelect)
    {
        this.isSelect = isSelect;

        OnRoster();
    }

    private void SetRotserName()
    {
        // The default roster is labelled with A and any other roster with B.
        UIUtil.SetLabel(label_Roster, Roster.defRosterNo == rosterNo ? Utility.GetStringFormat(929002, "A") : Utility.GetStringFormat(929002, "B"));
    }

    private void SetUniform()
    {
        if (true == isLock)
        {
            SetActiveUniformUIs(false);
        }
        else
        {
            SetActiveUniformUIs(true);

            string uniformName = string.Empty;
            if (itemData == null)
            {
                // Both branches set the same time label. For a worn item, Update replaces it on
                // the next frame.
                UIUtil.SetLabel(label_Time, 929003);

                // With no item worn, the team's default uniform icon from TeamListTBL is shown.
                UIUtil.SetTexture(texture_Uniform, Utility.GetItemIcon(TeamListTBL.GetData(Singleton<UserBase>.Inst.TeamID).teamUniformIcon));
                UIUtil.SetLabel(label_Buff, 929086);
                uniformName = Utility.GetString(929054);
            }
            else
            {
                UIUtil.SetLabel(label_Time, 929003);

                UIUtil.SetTexture(texture_Uniform, Utility.GetItemIcon(itemData.nItemID));
                UniformBuffData buffInfo = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);
                // buffInfo.isCondition chooses which format wraps buffInfo.Value.
                UIUtil.SetLabel(label_Buff, Utility.GetStringFormat(buffInfo.isCondition ? 929010 : 929146, buffInfo.Value));
                uniformName = buffInfo.GetName();
            }

            // The uniform name is written only for the selected card, so an unselected card keeps
            // the name it had before.
            if (true == isSelect)
            {
                UIUtil.SetLabel(label_Uniform, uniformName);
            }
        }
    }

    private void OnRoster()
    {
        // The depth is 3 when the card is selected and 2 otherwise, so the selected card's panel
        // draws over the other card.
        depth = (true == isSelect ? 3 : 2);

        UIUtil.SetActive(go_HideBG, false == isSelect);

        SetUniform();
    }

    private void OnLockRoster()
    {
        // The lock overlay is handled only for non-default rosters; the default roster's goNone is
        // left unchanged.
        if (Roster.defRosterNo != rosterNo)
        {
            UIUtil.SetLabel(label_Lock, 929069);

            UIUtil.SetActive(goNone, isLock);
        }
    }

    private void SetActiveUniformUIs(bool isActive)
    {
        OnLockRoster();

        UIUtil.SetActive(label_Time, isActive);
        UIUtil.SetActive(label_Buff, isActive);
        UIUtil.SetActive(label_Uniform, isActive);
        UIUtil.SetActive(texture_Uniform, isActive);
    }

    // 버튼 이벤트
    //------------------------------------------------
    public void OnClickRoster()
    {
        // A click on a selected, unlocked card does nothing.
        if (isSelect == true)
        {
            if (true == isLock)
            {
                AppSound.PlayUISound(UIEffectSound.Ok);

                // 로스터 구매
                var data = ManageRosterAddTBL.GetData(2);

                if (data == null)
                {
                    return;
                }

                // Zero table costs become -1 before they reach the message box and the money
                // checks.
                this.rosterAddCashCost = (data.rosterAddCash == 0 ? -1 : data.rosterAddCash);
                this.rosterAddMoneyCost = (data.rosterAddMoney == 0 ? -1 : data.rosterAddMoney);

                MessageBoxUI.Open(MsgType.OkCancel, OnMsgRosterAdd, NotiType.Notification, 925001, 925237, 0, 0, this.rosterAddCashCost, this.rosterAddMoneyCost);
            }
        }
        else
        {
            AppSound.PlayUISound(UIEffectSound.MenuSelect);

            if (null != onClickRoster)
            {
                onClickRoster(rosterNo);
            }
        }
    }
    //------------------------------------------------

    // MsgBox 결과 이벤트
    //------------------------------------------------
    private void OnMsgRosterAdd(MsgID id)
    {
        // Only Ok continues. Point is checked before cash, and a failed check stops without
        // sending anything.
        if (id != MsgID.Ok) { return; }

        // 비용 검사(포인트)
        if (false == Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, this.rosterAddMoneyCost))
        {
            return;
        }
        // 비용 검사(캐쉬)
        if (false == Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, this.rosterAddCashCost))
        {
            return;
        }

        OnClickRosterAdd();
    }

    // 로스터 추가
    private void OnClickRosterAdd()
    {
        // IsAddable is checked again after confirmation. The request asks for one more than the
        // current roster count, for example 2 when one roster is owned.
        if (false == Roster.IsAddable())
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 921170);
            return;
        }

        var instRosterMgr = Singleton<RosterManager>.Inst;
        Net.GProtocol.OnSend_R_ROSTER_PURCHASE(instRosterMgr.rosterCount + 1);
    }
    //------------------------------------------------
}
