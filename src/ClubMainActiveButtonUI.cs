/*
 * Drives the club's pop-up action menu of three buttons: daily check, mission and donate. Apply
 * sizes the menu list and binds each slot through Setting, which attaches a label, a click action
 * typed by BtnType and the matching notice marks. Slot 0 holds DailyCheck until ClubManager
 * reports the daily check as done, then holds DailyInfo. Refresh re-evaluates only that slot. Each
 * handled action is followed by closing the menu.
 */
using Manage;
using Teldetec.Framework.Stage;
using UnityEngine;
using Unit;
using Utility = Manage.Utility;

public class ClubMainActiveButtonUI : UIBase
{
    /// <summary>
    /// Max is 3, the same value as DailyInfo. It sets three slots, and DailyInfo never gets its own
    /// slot; it replaces DailyCheck in slot 0.
    /// </summary>
    enum BtnType
    {
        DailyCheck,
        Mission,
        Donate,
        DailyInfo,

        Max = 3,
    }

    [SerializeField] MenuListUI unit_MenuList;
    [SerializeField] UISprite sprite_BG;
    [SerializeField] UILabel label_Club;
    /// <summary>
    /// The background starts hidden until the menu opens.
    /// </summary>
    public override void Init()
    {
        if (sprite_BG != null) { UIUtil.SetActive(sprite_BG, false); }
    }

    public void Apply()
    {
        if (unit_MenuList == null) { return; }

        // count is set before Apply and before any Setting call, since both index lookups reject
        // indices at or past count.
        unit_MenuList.count = (int)BtnType.Max;

        unit_MenuList.Apply();

        label_Club.SetLabel(880457);

        Setting(0, BtnType.DailyCheck, 970102);
        Setting(1, BtnType.Mission, 970104);
        Setting(2, BtnType.Donate, 970105);

        // Slot 0 is first bound as DailyCheck, then rebound as DailyInfo when the check is already
        // done.
        if (Singleton<ClubManager>.Inst.dailyCheck.isCheck)
        {
           Setting(0, BtnType.DailyInfo, 970103);
        }     
    }

    public void Refresh()
    {
        if (Singleton<ClubManager>.Inst.dailyCheck.isCheck)
        {
            Setting(0, BtnType.DailyInfo, 970103);
        }
        else
        {
            Setting(0, BtnType.DailyCheck, 970102);
        }
    }

    private void Setting(int index, BtnType btnType, int stringID)
    {
        UIButtonEx btn = GetButtonComponent(index);
        if (btn == null) { return; }

        // The BtnType value travels as the action's int and is cast back in OnAction.
        UIActionButton.Active(btn, (int)btnType, OnAction, Utility.GetString(stringID));
        SettingRedBean(index, btnType);
    }

    private void SettingRedBean(int index, BtnType btnType)
    {
        // Guards the index the same way GetButtonComponent does.
        if (unit_MenuList == null || unit_MenuList.count <= 0 || unit_MenuList.count <= index) { return; }

        GameObject obj = unit_MenuList.Get(index);
        if (obj == null) { return; }

        NoticeMarkUI redBean = obj.GetComponentInChildren<NoticeMarkUI>();
        if (redBean != null)
        {
            NoticeType markType = NoticeType.None;

            // Only DailyCheck and Mission get a mark. Rebinding slot 0 as DailyInfo sets it to
            // None, clearing the attendance mark.
            switch(btnType)
            {
                case BtnType.DailyCheck: markType = NoticeType.ClubAttendance; break;
                case BtnType.Mission:    markType = NoticeType.ClubDailyMission; break;
                default:                 markType = NoticeType.None; break;
            }

            redBean.SetType(markType);
        }

        ClubNoticeMarkUI clubRedBean = obj.GetComponentInChildren<ClubNoticeMarkUI>();
        if (clubRedBean != null)
        {
            ClubNoticeType clubMarkType = ClubNoticeType.None;

            // Mission additionally shows the weekly club mission mark on the club-specific marker.
            switch(btnType)
            {
                case BtnType.Mission: clubMarkType = ClubNoticeType.ClubWeeklyMission; break;
                default:              clubMarkType = ClubNoticeType.None; break;
            }

            clubRedBean.SetType(clubMarkType);
        }
    }

    private UIButtonEx GetButtonComponent(int index)
    {
        if (unit_MenuList == null || unit_MenuList.count <= 0 || unit_MenuList.count <= index) { return null; }
        return unit_MenuList.Get<UIButtonEx>(index);
    }

    private void OnAction(int type)
    {
        BtnType btnType = (BtnType)type;

        switch (btnType)
        {
            case BtnType.DailyCheck:
                OnSelectSound();
                ClubInterface.OnDailyCheckRecv();
                break;
            case BtnType.DailyInfo:
                OnSelectSound();
                ClubInterface.OnDailyCheckInfo();
                break;
            case BtnType.Mission:
                OnSelectSound();
                AppMove.Action(300, 5);
                break;
            case BtnType.Donate:
                OnSelectSound();
                ClubDonateBoxUI ui = ClubDonateBoxUI.Open();
                break;
        }

        // Runs after every case, including values that match none.
        if (unit_MenuList != null) { unit_MenuList.OnCloseMenu(); }
    }

    /// <summary>
    /// The background shows while the menu is open and hides again in OnCloseMenu.
    /// </summary>
    public void OnOpenMenu()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (sprite_BG != null) { UIUtil.SetActive(sprite_BG, true); }
    }

    public void OnCloseMenu()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (sprite_BG != null) { UIUtil.SetActive(sprite_BG, false); }
    }

    public void OnSelectSound() { AppSound.PlayUISound(UIEffectSound.MenuSelect); }
}
