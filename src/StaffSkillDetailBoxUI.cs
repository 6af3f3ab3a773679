/*
 * Shows a modal detail box for one staff skill, looked up by unique ID in the skill table. The
 * static Open activates the box through MainUI and then calls Apply. Apply fetches the table row
 * and fills the icon, name, point cost, apply case, play type, player type, condition and effect
 * labels in turn. Init sets the fixed caption labels once. The static Close plays the cancel sound
 * and deactivates the box. OnClose and Shuts both route through Close, and Shuts reports the back
 * action as handled.
 */
using UnityEngine;

public class StaffSkillDetailBoxUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs stringUIs;
    [SerializeField]
    private UISprite sprite_Skill;
    [SerializeField]
    private UILabel label_Name;
    [SerializeField]
    private UILabel label_Point;
    [SerializeField]
    private UILabel label_ApplyCase;
    [SerializeField]
    private UILabel label_PlayKind;
    [SerializeField]
    private UILabel label_Type;
    [SerializeField]
    private UILabel label_Condition;
    [SerializeField]
    private UILabel label_Effect;

    public override void Init()
    {
        base.Init();
        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    private void StaticUIs()
    {
        // Caption slots 0 through 7 of the string group get fixed strings by ID, once per Init,
        // independent of which skill is shown.
        Unit.StringUIs.SetLabel(stringUIs, 0, 929625);
        Unit.StringUIs.SetLabel(stringUIs, 1, 929626);
        Unit.StringUIs.SetLabel(stringUIs, 2, 929627);
        Unit.StringUIs.SetLabel(stringUIs, 3, 929628);
        Unit.StringUIs.SetLabel(stringUIs, 4, 929629);
        Unit.StringUIs.SetLabel(stringUIs, 5, 929630);
        Unit.StringUIs.SetLabel(stringUIs, 6, 929631);
        Unit.StringUIs.SetLabel(stringUIs, 7, 929680);
    }

    public void Apply(int uID)
    {
        StaffSkillListData data = StaffSkillListTBL.GetData(uID);
        // An unknown uID leaves every label untouched, so the box would still show whatever skill
        // was applied before.
        if (data != null)
        {
            SetSkill(data);
            SetName(data);
            SetPoint(data);
            SetApplyCase(data);
            SetPlayType(data);
            SetPlayerType(data);
            SetCondition(data);
            SetEffect(data);
        }
    }

    private void SetSkill(StaffSkillListData data)
    {
        // Apply only calls this with a non-null row, so the icon is made active here and the "-"
        // fallback is not reached from Apply.
        UIUtil.SetActive(sprite_Skill, (data != null) ? true : false);
        StaffCard.Utility.SetSkillIcon(sprite_Skill, (data != null) ? data.skillImageName : "-", false);
    }

    private void SetName(StaffSkillListData data)
    {
        UIUtil.SetLabel(label_Name, Manage.Utility.GetString(data.nameID));
    }

    private void SetPoint(StaffSkillListData data)
    {
        // The point cost is inserted into a format string, so the wording around the number comes
        // from the string table.
        UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(929633, data.usePoint));
    }

    private void SetApplyCase(StaffSkillListData data)
    {
        // Forced skills show one fixed string in place of the timing text built from
        // activeTimeType and activeTimeValue.
        UIUtil.SetLabel(label_ApplyCase, (data.isForceSkill) ? Manage.Utility.GetString(929756) : Staff.App.Utility.GetSkillApplyCase(data.activeTimeType, data.activeTimeValue));
    }

    private void SetPlayType(StaffSkillListData data)
    {
        UIUtil.SetLabel(label_PlayKind, Staff.App.Utility.GetSkillPlayType(data.gameMode));
    }

    private void SetPlayerType(StaffSkillListData data)
    {
        UIUtil.SetLabel(label_Type, Staff.App.Utility.GetSkillPlayerType(data.playerPos));
    }

    private void SetCondition(StaffSkillListData data)
    {
        UIUtil.SetLabel(label_Condition, data.conditionID);
    }

    private void SetEffect(StaffSkillListData data)
    {
        UIUtil.SetLabel(label_Effect, data.effectID);
    }

    public void OnClose()
    {
        Close();
    }

    public static StaffSkillDetailBoxUI Open(int uID)
    {
        // Activation can yield null; Apply is then skipped and the caller receives null.
        StaffSkillDetailBoxUI ui = MainUI.ActiveUI<StaffSkillDetailBoxUI>(UI.StaffSkillDetailBoxUI, new UIResc("TeamManage/StaffSkillDetailBoxUI"), true);
        if (null != ui)
            ui.Apply(uID);

        return ui;
    }

    public static void Close()
    {
        // Close is static, so it needs no instance reference.
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MainUI.InactiveUI<StaffSkillDetailBoxUI>(UI.StaffSkillDetailBoxUI);
    }
}
