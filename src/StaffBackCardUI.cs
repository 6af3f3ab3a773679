/*
 * Draws the back face of a staff card: the shared staff base unit, a skill or stat group, lock and
 * training icons, and a selection background. Apply and Adjust both go through SetCardUI, which
 * fills every part from the same StaffBase. A long press sets isPress, so the click that arrives
 * on release is swallowed once instead of firing the click callbacks.
 */
using UnityEngine;

using StaffCard;

[RequireComponent(typeof(Unit.StaffBaseUI))]
public partial class StaffBackCardUI : StaffCardUI
{
    #region UI / Components
    [SerializeField] private UISprite sprite_Training;
    [SerializeField] private UISprite sprite_Lock;
    [SerializeField] private UISprite sprite_SelectBG;

    [SerializeField] private SkillGroupUI uiSkillGroup;
    [SerializeField] private StatGroupUI uiStatGroup;

    private Unit.StaffBaseUI unit_stBase = null;
    #endregion UI / Components

    #region Property
    /// <summary>
    /// Looked up through GameObjectUtil.FindChildInComponent from this transform and cached; a null
    /// result is looked up again on the next access.
    /// </summary>
    public Unit.StaffBaseUI unit_StaffBase 
    { 
        get
        {
 	        if(null == unit_stBase)
            unit_stBase = GameObjectUtil.FindChildInComponent<Unit.StaffBaseUI>(transform);

            return unit_stBase;
        }
    }

    public bool isPress { get; private set; }
    #endregion Property

    #region Method
    public override void Init()
    {
        base.Init();

        if (null != uiSkillGroup)
        {
            uiSkillGroup.Init();
        }

        if(null != uiStatGroup)
        {
            uiStatGroup.Init();
        }

        SetStaticUI();
    }

    private void SetStaticUI()
    {

    }

    public override void Apply(StaffBase stBase)
    {
        base.Apply(stBase);

        // base.Apply has already stored stBase, so a null card returns here and leaves the
        // previous visuals on screen.
        if(null == staffBase)
        {
            return;
        }

        SetCardUI(stBase);
    }

    public override bool Adjust(StaffBase stBase)
    {
        // Redraws only when the base class accepted the data, which needs the same uniqueID and
        // staffID as the current card.
        if(base.Adjust(stBase))
        {
            SetCardUI(stBase);

            return true;
        }

        return false;
    }

    #region Apply
    /// <summary>
    /// The skill group and stat group each decide their own visibility from isSkill, so a non-null
    /// card shows exactly one of them.
    /// </summary>
    private void SetCardUI(StaffBase stBase)
    {
        SetStaffBaseUI(stBase);
        SetSkillGroupUI(stBase);
        SetStatGroupUI(stBase);
        SetLockIcon(stBase);
        SetTrainingIcon(stBase);
    }

    private void SetStaffBaseUI(StaffBase stBase)
    {
        if(null != unit_StaffBase)
        {
            unit_StaffBase.Apply(stBase);
        }
    }

    private void SetStatGroupUI(StaffBase stBase)
    {
        if (null != uiStatGroup)
        {
            uiStatGroup.Apply(stBase);
        }
    }

    private void SetSkillGroupUI(StaffBase stBase)
    {
        if (null != uiSkillGroup)
        {
            uiSkillGroup.Apply(stBase);
        }
    }
    #endregion Apply

    /// <summary>
    /// Src selection colours the background with colour 13 and Dest with colour 21; any other type
    /// keeps the current colour, and isActive false hides the background whatever its colour.
    /// </summary>
    public override void SetSelected(bool isActive, SelectType type = SelectType.Dest)
    {
        base.SetSelected(isActive, type);

        switch(type)
        {
            case SelectType.Src:
                UIUtil.SetColor(sprite_SelectBG, ContentsColorTBL.GetColor(13));
                break;

            case SelectType.Dest:
                UIUtil.SetColor(sprite_SelectBG, ContentsColorTBL.GetColor(21));
                break;
        }

        UIUtil.SetActive(sprite_SelectBG, isActive);
    }

    public void SetLockIcon(StaffBase stBase)
    {
        // A null card counts as unlocked, and SetTrainingIcon likewise treats it as not training.
        bool isLock = stBase != null ? stBase.isLock : false;
        SetLockActive(isLock);
    }

    public void SetTrainingIcon(StaffBase stBase)
    {
        bool isTraining = stBase != null ? stBase.isTraining : false;
        SetTrainingActive(isTraining);
    }

    public override void SetLockActive(bool isActive)
    {
        if (null != sprite_Lock)
        {
            UIUtil.SetSprite(sprite_Lock, Utility.GetLockIconName(isActive, false), true);
        }
    }

    public override void SetTrainingActive(bool isActive)
    {
        if(null != sprite_Training)
        {
            UIUtil.SetSprite(sprite_Training, Utility.GetTrainingIconName(isActive, false), true);
        }
    }

    public void OnCardClick()
    {
        // After a long press, the next click only clears isPress, so a press and release does not
        // also count as a tap.
        if(isPress)
        {
            isPress = false;
            return;
        }

        if(null != onClickUniqueID)
        {
            onClickUniqueID(uniqueID);
        }

        if(null != onClickStaffID)
        {
            onClickStaffID(staffID);
        }
    }

    public void OnLongPress()
    {
        isPress = true;

        if (null != onPressEvent)
        {
            onPressEvent(uniqueID);
        }

        // Reapplies the current selection after the press callback, so the background matches any
        // selection change the callback made.
        SetSelected(isSelected, selectType);
    }

    public void OnLongPressRelease()
    {
        if (null != onReleaseEvent)
        {
            onReleaseEvent(uniqueID);
        }

        SetSelected(isSelected, selectType);
    }
    #endregion Method
}
