/*
 * Lays out the uniform equipment screen with two roster cards and a uniform list: card A shows the
 * default roster and card B shows the maximum roster number. Apply fills both cards with A
 * starting selected, and binds their click callbacks and the list's equip and delete callbacks.
 * Refresh re-reads the lock state and the list without changing the selection. OnClickRoster
 * selects the clicked card, clears the other and tells the list which roster is active.
 * OnEquipUniform turns a list choice into an equip or unequip request for the selected cards and
 * raises it to the owning scene, which asks for confirmation.
 */
using UnityEngine;

public class TeamUniformEquipmentSceneUI : UIManager
{
    [SerializeField]
    private EquipmentUniformRosterUI uiUniformRosterA;
    [SerializeField]
    private EquipmentUniformRosterUI uiUniformRosterB;
    [SerializeField]
    private TeamUniformListInfoUI uiList;

    public System.Action<int> onClickRoster;
    public System.Action<Bit32Flag, int, bool> onEquipUniform;
    public System.Action<int, int> onUnEquipUniform;
    public System.Action<int> onDeleteUniform;
    public System.Action<ItemData> onExpireUniform;

    public override void Init()
    {
        // NewBases(3) runs before base.Init and before the three Add calls, which register the two
        // cards and the list under their ObjectType slots.
        NewBases(3);

        base.Init();

        Add((int)ObjectType.UiUniformRosterA, uiUniformRosterA.gameObject, this.gameObject);
        Add((int)ObjectType.UiUniformRosterB, uiUniformRosterB.gameObject, this.gameObject);
        Add((int)ObjectType.UiPurchaseInfo, uiList.gameObject, this.gameObject);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        if (null != uiUniformRosterA)
        {
            // A card is locked when RosterManager does not report its roster as valid.
            uiUniformRosterA.Apply(Roster.defRosterNo, !Singleton<RosterManager>.Inst.IsValidRoster(Roster.defRosterNo), true);
            uiUniformRosterA.onClickRoster = OnClickRoster;
        }
        if (null != uiUniformRosterB)
        {
            uiUniformRosterB.Apply(Roster.maxRosterNo, !Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo), false);
            uiUniformRosterB.onClickRoster = OnClickRoster;
        }
        if (null != uiList)
        {
            uiList.Apply(1);
            uiList.onEquipUniform = OnEquipUniform;
            uiList.onDeleteUniform = OnDeleteUniform;
        }
    }

    public void Refresh()
    {
        if (uiUniformRosterA != null)
        {
            uiUniformRosterA.Refresh(!Singleton<RosterManager>.Inst.IsValidRoster(Roster.defRosterNo));
        }

        if (uiUniformRosterB != null)
        {
            uiUniformRosterB.Refresh(!Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo));
        }

        if (uiList != null)
        {
            uiList.Refresh();
        }
    }

    // UI 이벤트
    private void OnClickRoster(int rosterNo)
    {
        if (uiUniformRosterA != null)
        {
            // Only the clicked card is marked selected and the other is cleared, which also
            // redraws each card's depth and dimming.
            uiUniformRosterA.RefreshRoster(Roster.defRosterNo == rosterNo ? true : false);
        }

        if (uiUniformRosterB != null)
        {
            uiUniformRosterB.RefreshRoster(Roster.maxRosterNo == rosterNo ? true : false);
        }

        if (uiList != null)
        {
            uiList.RefreshRosterNo(rosterNo);
        }
    }

    private void OnEquipUniform(int itemUID)
    {
        // For each selected, unlocked card whose worn item differs from itemUID, the code sets
        // that card's roster bit, and sets change if the card already wears something. Example
        // with A selected and wearing item 5: itemUID 7 gives A's bit, change is true and an equip
        // request is raised; itemUID 5 shows a notice and stops; itemUID 0 takes the unequip path
        // with roster A and item 5. If A wears nothing, itemUID 0 also matches and shows the
        // notice.
        bool change = false;
        Bit32Flag xEquipSlot = new Bit32Flag();

        if (uiUniformRosterA.isSelect == true && uiUniformRosterA.isLock == false && uiUniformRosterA.invenID != itemUID)
        {
            if (0 < uiUniformRosterA.invenID)
            {
                change = true;
            }

            xEquipSlot.Active(uiUniformRosterA.rosterNo);
        }
        else if (uiUniformRosterA.isSelect == true && uiUniformRosterA.invenID == itemUID)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929001, 929143);
            return;
        }

        if (uiUniformRosterB.isSelect == true && uiUniformRosterB.isLock == false && uiUniformRosterB.invenID != itemUID)
        {
            if (0 < uiUniformRosterB.invenID)
            {
                change = true;
            }

            xEquipSlot.Active(uiUniformRosterB.rosterNo);
        }
        else if (uiUniformRosterB.isSelect == true && uiUniformRosterB.invenID == itemUID)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929001, 929143);
            return;
        }

        // itemUID 0 means unequip. When both cards are selected, A's roster and item are used.
        if (itemUID == 0)
        {
            int invenID = 0;
            int rosterNo = 0;

            if (uiUniformRosterA.isSelect == true)
            {
                invenID = uiUniformRosterA.invenID;
                rosterNo = uiUniformRosterA.rosterNo;
            }
            else if (uiUniformRosterB.isSelect == true)
            {
                invenID = uiUniformRosterB.invenID;
                rosterNo = uiUniformRosterB.rosterNo;
            }

            if (null != onUnEquipUniform)
            {
                onUnEquipUniform(rosterNo, invenID);
            }
        }
        else
        {
            if (null != onEquipUniform)
            {
                onEquipUniform(xEquipSlot, itemUID, change);
            }
        }
    }

    private void OnDeleteUniform(int itemUID)
    {
        // 0 means no item was chosen, so a notice is shown and onDeleteUniform is not raised.
        if (itemUID == 0)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929132, 929144);
            return;
        }

        if (null != onDeleteUniform)
        {
            onDeleteUniform(itemUID);
        }
    }

    private void OnExpireUniform(ItemData data)
    {
        if (null != onExpireUniform)
        {
            onExpireUniform(data);
        }
    }

    public void OnCloseBoxs()
    {
        uiList.OnCloseBoxs();
    }
}
