/*
 * One row in the join request list. Apply binds a user and its expanded state. Each click handler
 * forwards this row's user or key to the callback set by the owning list, and does nothing when no
 * callback is attached.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;

public class ClubJoinRecvListItemUI : UIBase
{
    [SerializeField] StringUIs unit_Strings;
    [SerializeField] ClubMemberUI unit_ClubMember;
    [SerializeField] GameObject group_Buttons;

    public Action<int> onConfirm { get; set; }
    public Action<List<int>> onReject { get; set; }
    public Action<Club.User> onIntroduce { get; set; }
    public Action<Club.User> onLineup { get; set; }
    public Action<int, ClubJoinRecvListItemUI> onMenu { get; set; }

    public Club.User memberInfo { get; private set; }

    /// <summary>
    /// Yields 0 when no user has been applied.
    /// </summary>
    int userKey { get { return memberInfo != null ? memberInfo.userKey : 0; } }

    /// <summary>
    /// Returns false for a null user, which the owner uses to drop the row. Otherwise it shows the
    /// user and opens or closes the button group as bOpen says.
    /// </summary>
    public bool Apply(Club.User user, bool bOpen)
    {
        if (user == null) { return false; }
        memberInfo = user;
        ApplyStrings();
        ApplyMemberInfo();

        ActiveButtonGroup(bOpen);
        return true;
    }

    private void ApplyStrings()
    {
        unit_Strings.SetLabel(0, 970140);
        unit_Strings.SetLabel(1, 970141);
        unit_Strings.SetLabel(2, 970138);
        unit_Strings.SetLabel(3, 970139);
        unit_Strings.SetLabel(4, 970054);
        unit_Strings.SetLabel(5, 970138);
        unit_Strings.SetLabel(6, 970139);
    }

    private void ApplyMemberInfo()
    {
        if (unit_ClubMember == null) { return; }

        unit_ClubMember.Apply(memberInfo);
    }

    public void ActiveButtonGroup(bool bOpen)
    {
        if (group_Buttons != null)
        {
            UIUtil.SetActive(group_Buttons, bOpen);
        }
    }

    public void OnClickConfirm()
    {
        if (onConfirm != null) { onConfirm(userKey); }
    }

    /// <summary>
    /// Wraps the single key in a list so it can share the callback used for rejecting a whole page.
    /// </summary>
    public void OnClickReject()
    {
        if (onReject != null)
        {
            List<int> userKeys = new List<int>();
            userKeys.Add(userKey);
            onReject(userKeys);
        }
    }

    public void OnClickIntroduce()
    {
        if (onIntroduce != null) { onIntroduce(memberInfo); }
    }

    public void OnClickLineup()
    {
        if (onLineup != null) { onLineup(memberInfo); }
    }

    /// <summary>
    /// Passes this row along so the owner can toggle this row's button group.
    /// </summary>
    public void OnClickMenu()
    {
        if (onMenu != null) { onMenu(userKey, this); }
    }

    public void OnOKSound()
    {
        Teldetec.Framework.Stage.AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnSelectSound()
    {
        Teldetec.Framework.Stage.AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    public void OnCancelSound()
    {
        Teldetec.Framework.Stage.AppSound.PlayUISound(UIEffectSound.Cancel);
    }
}
