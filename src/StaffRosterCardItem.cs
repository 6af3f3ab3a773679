/*
 * A roster card item that creates a StaffCardUI from a prefab on the first Apply and reuses it
 * after that. Apply shows the staff, plus an equip button when this card is the source staff in
 * the set info; the button label depends on whether a destination is already picked. SetSelected
 * passes selection to the card and can also show that button directly. A click goes to onClickCard
 * with the unique ID when that delegate is set, and otherwise to onClickLineupSlot with the
 * staff's position.
 */
using System;
using UnityEngine;

public class StaffRosterCardItem : UIBase
{
    [SerializeField] private GameObject prefab_Card = null;
    [SerializeField] private UISprite sprite_Outline = null;
    [SerializeField] private UISprite sprite_Check = null;
    
    [SerializeField] private GameObject button_Equip = null;
    [SerializeField] private UILabel label_EquipTitle = null;

    private StaffCardUI uiCard;

    public Action<StaffPosition> onClickLineupSlot;
    public Action<int> onClickCard;
    public Action<int> onPressCard;
    public dgOnUIEvent onPlayerChangeEvent;

    public Action onClickEquipCard;

    public StaffBase staffBase
    {
        get { return (null != uiCard) ? uiCard.staffBase : null; }
    }

    public int uniqueID
    {
        // Returns 0 before the card has been created.
        get { return (null != uiCard) ? uiCard.staffBase.uniqueID : 0; }
    }

    public bool isSelect
    {
        get;
        private set;
    }

    public void Apply(StaffBase staff, StaffRosterSetInfo setInfo)
    {
        // The card is created once and reused on later calls.
        if (null == uiCard)
        {
            uiCard = UIUtil.GetPrefab<StaffCardUI>(gameObject, prefab_Card);
        }

        if (null != uiCard && staff != null)
        {
            uiCard.Apply(staff);

            uiCard.boxCollider.enabled = false;
        }

        if (setInfo.srcStaff != null && staff.uniqueID == setInfo.srcStaff.uID)
        {
            UIUtil.SetActive(button_Equip, true);
            UIUtil.SetLabel(label_EquipTitle, (setInfo.destStaff.isValid) ? 925289 : 925288);
        }
        else
        {
            UIUtil.SetActive(button_Equip, false);
        }
    }

    /// <summary>
    /// uiCard must already exist, so Apply has to run first. activeBtn shows the equip button,
    /// labelled by isChange; otherwise the button is hidden, which overrides what Apply set.
    /// </summary>
    public void SetSelected(bool isSelect, StaffCard.SelectType selectType = StaffCard.SelectType.Dest
        , bool activeBtn = false, bool isChange = false)
    {
        this.isSelect = isSelect;

        uiCard.SetSelected(isSelect, selectType);

        if (activeBtn)
        {
            UIUtil.SetActive(button_Equip, true);
            UIUtil.SetLabel(label_EquipTitle, (isChange) ? 925289 : 925288);
        }
        else
        {
            UIUtil.SetActive(button_Equip, false);
        }
    }

    #region 버튼 이벤트

    /// <summary>
    /// onClickCard takes priority; when both are set, onClickLineupSlot is not called.
    /// </summary>
    public void OnClickCard()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (onClickCard != null)
        {
            onClickCard(uniqueID);
        }
        else if (onClickLineupSlot != null)
        {
            onClickLineupSlot(staffBase.enum_position);
        }
    }

    public void OnClickEquipCard()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickEquipCard != null)
        {
            onClickEquipCard();
        }
    }

    /// <summary>
    /// A long press reports the unique ID, which is 0 if no card has been created.
    /// </summary>
    public void OnLongPressCard()
    {
        if (onPressCard != null)
        {
            onPressCard(uniqueID);
        }
    }
    #endregion
}
