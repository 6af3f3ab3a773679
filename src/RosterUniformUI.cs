/*
 * Shows one roster's uniform slot, with the worn uniform, its buff, the remaining time and an
 * unequip button, or else a locked placeholder. Apply sets the flags and widgets in one pass. For
 * a locked roster it hides the uniform group, shows the none group, disables unequip and dims the
 * roster label. For an unlocked roster it shows the uniform details through SetUniformInfo. Update
 * refreshes the remaining time each frame and reports expiry through onEndItem. The click handlers
 * either raise onUnEquip with the roster and item ids, or toggle selection and raise onSelect.
 */
using Manage;
using UnityEngine;

public class RosterUniformUI : UIBase
{
    [SerializeField]
    private GameObject group_select;
    [SerializeField]
    private UILabel label_roster;
    [SerializeField]
    private UILabel label_time;

    [SerializeField]
    private GameObject group_uniform;
    [SerializeField]
    private UITexture texture_uniform;
    [SerializeField]
    private UILabel label_uniform;
    [SerializeField]
    private UILabel label_buffValue;
    [SerializeField]
    private UIButton button_unequip;

    [SerializeField]
    private GameObject group_none;
    [SerializeField]
    private UILabel label_noneDesc;

    public System.Action onSelect;
    public System.Action<int, int> onUnEquip;
    public System.Action<ItemData> onEndItem;

    private ItemManager itemMgr
    {
        get
        {
            return Singleton<ItemManager>.Inst;
        }
    }

    /// <summary>
    /// 유니폼 장착 유무
    /// </summary>
    public bool isUsed
    {
        get;
        private set;
    }

    /// <summary>
    /// 로스터 넘버
    /// </summary>
    public int rosterNo
    {
        get;
        private set;
    }

    public ItemData itemData
    {
        get;
        private set;
    }

    public int invenID
    {
        get
        {
            return itemData == null ? 0 : itemData.nUniqueID;
        }
    }

    /// <summary>
    /// 유니폼 선택 유무 UI 처리
    /// </summary>
    public bool isSelect
    {
        get;
        private set;
    }

    //-----------------------
    // 상속
    //-----------------------
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(int rosterNo, bool isLock = false)
    {
        // isUsed is the inverse of isLock, and every call to Apply resets isSelect to true.
        isUsed = !isLock;
        this.rosterNo = rosterNo;
        // A locked roster skips the item lookup, so its invenID is 0.
        this.itemData = (isLock ? null : itemMgr.GetUniformItemByRosterNo(rosterNo));
        this.isSelect = true;

        SetRosterName();

        if (!isUsed)
        {
            UIUtil.SetActive(group_select, false);

            UIUtil.SetActive(group_uniform, false);
            UIUtil.SetActive(group_none, true);
            UIUtil.SetLabel(label_noneDesc, 929015);

            UIUtil.SetButtonEnable(button_unequip, false);

            // The roster label is dimmed for a locked roster and set back to white when the roster
            // is unlocked.
            label_roster.color = new Color(0.258823529f, 0.258823529f, 0.258823529f);
        }
        else
        {
            UIUtil.SetActive(group_select, isSelect);

            UIUtil.SetActive(group_uniform, true);
            UIUtil.SetActive(group_none, false);

            UIUtil.SetButtonEnable(button_unequip, true);

            label_roster.color = Color.white;

            SetUniformInfo();
        }
    }

    private void SetRosterName()
    {
        // The default roster is labelled with A and every other roster with B.
        if (rosterNo == Roster.defRosterNo)
        {
            UIUtil.SetLabel(label_roster, Utility.GetStringFormat(929002, "A"));
        }
        else
        {
            UIUtil.SetLabel(label_roster, Utility.GetStringFormat(929002, "B"));
        }
    }

    private void SetUniformInfo()
    {
        // With no item worn, the unequip button is disabled again even though Apply had just
        // enabled it, and the team's default uniform icon is shown.
        if (itemData == null)
        {
            UIUtil.SetButtonEnable(button_unequip, false);
            UIUtil.SetLabel(label_buffValue, 929086);
            UIUtil.SetLabel(label_time, 929003);

            UIUtil.SetLabel(label_uniform, 929054);
            UIUtil.SetTexture(texture_uniform, Utility.GetItemIcon(TeamListTBL.GetData(Singleton<UserBase>.Inst.TeamID).teamUniformIcon));
        }
        else
        {
            UIUtil.SetButtonEnable(button_unequip, true);
            UniformBuffData buffInfo = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);
            // buffInfo.isCondition chooses which format wraps buffInfo.Value.
            UIUtil.SetLabel(label_buffValue, Utility.GetStringFormat(buffInfo.isCondition ? 929010 : 929146, buffInfo.Value));

            UIUtil.SetLabel(label_uniform, buffInfo.GetName());
            UIUtil.SetTexture(texture_uniform, Utility.GetItemIcon(itemData.nItemID));
        }
    }

    private void Update()
    {
        // An empty or locked slot has nothing to count down, so label_time keeps the value
        // SetUniformInfo gave it.
        if (itemData == null) return;
        if (isUsed == false) return;
        
        bool isExipre = false;
        UIUtil.SetLabel(label_time, itemMgr.GetRemainString(itemData.nUniqueID, out isExipre));

        if (true == isExipre && null != onEndItem)
        {
            onEndItem(itemData);
        }
    }

    // 버튼 이벤트
    //-----------------------
    public void OnClickUnEquip()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // The unequip button is enabled only while an item is worn, so invenID is expected to be
        // positive here.
        App.Utility.Assert(0 < invenID);

        if (null != onUnEquip)
        {
            onUnEquip(rosterNo, invenID);
        }
    }

    /// <summary>
    /// Apply shows group_none only for a locked roster, so its active state serves as the lock
    /// test.
    /// </summary>
    public void OnClickSelect()
    {
        // 잠김
        if ( group_none.activeSelf )
        {
            MessageBoxUI.Open(MsgType.Ok, 929069, null, NotiType.Notification );
        }
        else
        {
            // Each click flips the selection and its highlight, then calls onSelect without
            // passing the new state.
            isSelect = !isSelect;

            UIUtil.SetActive(group_select, isSelect);

            if (null != onSelect)
            {
                onSelect();
            }
        }
    }
}
