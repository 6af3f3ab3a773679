/*
 * Base for staff card views: holds the current StaffBase, exposes its ids, tracks the selection
 * type, and declares the callbacks subclasses fire on clicks and presses. Apply replaces the card
 * unconditionally, while Adjust only accepts new data for the same card, so subclasses can redraw
 * in place. The lock, training and texture hooks are empty here for subclasses to override.
 */
using UnityEngine;
using System;


using StaffCard;

public partial class StaffCardUI : UIBase
{
    #region Callback_Event
    public Action<StaffBase> onClickStaffBase;
    public Action<int> onClickUniqueID;
    public Action<int> onClickStaffID;

    public Action<int> onPressEvent;
    public Action<int> onReleaseEvent;
    #endregion Callback_Event

    #region Property
    public StaffBase staffBase { get; protected set; }
    /// <summary>
    /// Both ids read 0 while no card is set.
    /// </summary>
    public int uniqueID { get { return staffBase != null ? staffBase.uniqueID : 0; } }
    public int staffID { get { return staffBase != null ? staffBase.data.staffID : 0; } }
    public bool isValidBase { get { return staffBase != null ? true : false; } }

    public bool isEventEnable { get; private set; }

    public SelectType selectType { get; private set; }
    public bool isSelected { get { return SelectType.None != selectType ? true : false; } }

    protected Color color_SelectDest { get; set; }
    protected Color color_SelectSrc { get; set; }
    #endregion Property

    #region Get / Property
    /// <summary>
    /// Fetched with GetComponent on every access, not cached.
    /// </summary>
    public BoxCollider boxCollider
    {
        get { return gameObject.GetComponent<BoxCollider>(); }
    }
    #endregion Get / Property

    #region Method
    #region Apply Virtual
    protected StaffBase GetStaffBase(int stID)
    {
        return StaffBase.BuildCard(stID);
    }

    public virtual void Apply(int stID, int _enchant = 1, int exp = 0)
    {
        staffBase = GetStaffBase(stID);
    }

    public virtual void Apply(StaffBase stBase = null)
    {
        staffBase = stBase;
    }

    public virtual bool Adjust(int stID, int _enchant = 1, int exp = 0)
    {
        StaffBase stBase = GetStaffBase(stID);
        return Adjust(stBase);
    }

    /// <summary>
    /// Rejects null, and rejects a card whose uniqueID or staffID differs from the current one,
    /// e.g. current (5, 100) and incoming (5, 101) logs a warning and returns false. With no
    /// current card both ids are 0, so only a card whose ids are both 0 is accepted.
    /// </summary>
    public virtual bool Adjust(StaffBase stBase)
    {
        if (stBase == null)
        {
            return false;
        }

        if (uniqueID != stBase.uniqueID || staffID != stBase.staffID)
        {
            Debug.LogWarningFormat("[StaffCardUI] Adjust Error : uniqueID - {0} != {1}, staffID - {2} != {3} )", uniqueID, stBase.uniqueID, staffID, stBase.staffID);
            return false;
        }

        staffBase = stBase;
        return true;
    }

    public virtual void SetSelected(bool isActive, SelectType type = SelectType.Dest)
    {
        // Deselecting always gives None, whatever type is passed.
        selectType = isActive ? type : SelectType.None;
    }

    public virtual void SetEnableCollider(bool bActive)
    {
        if (null != boxCollider)
        {
            boxCollider.enabled = bActive;
        }
    }

    public void SetLockActive(byte btLock)
    {
        // Any nonzero byte counts as locked, e.g. 2 gives true.
        SetLockActive(0 < btLock ? true : false);
    }

    public virtual void SetLockActive(bool isActive)
    {

    }

    public virtual void SetTrainingActive(bool isActive)
    {

    }

    public virtual void SetTextureColor(Color inputColor)
    {

    }
    #endregion Apply Virtual

    #endregion Method
}
