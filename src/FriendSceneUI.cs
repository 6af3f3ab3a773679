/*
 * Hosts the friend sub-pages in slots indexed by FriendSubScene.Type. It turns tab, search,
 * mileage and reward clicks into calls on Action properties that the owning scene assigns. Init
 * must run first, because it allocates the slots that ActiveUI and InActiveUI index. The two
 * labels change only when RefreshMileage or RefreshFriendCount is called, and each reads
 * FriendManager at that moment.
 */
using System;
using UnityEngine;

/// <summary>
/// Frame of the friend screen: the list and relationship pages (one shown at a time; the invite
/// page's UI is made only for FriendInviteScene, which FriendSceneMananger does not register),
/// the tabs between them, the name search, the friendship point and the friend count.
/// </summary>
public class FriendSceneUI : UILib.UIManager
{
    [SerializeField] UIInput input_Search;
    [SerializeField] UILabel label_Mileage;
    [SerializeField] UILabel label_FriendCount;

    public Action<FriendSubScene.Type> stateChange { get; set; }
    public Action<string> onSearchFriend { get; set; }
    public Action onMileage { get; set; }
    public Action onClickFriendshipReward { get; set; }

    public override void Init()
    {
        base.Init();
        // There is one slot for each type below Max, and a page's slot index is its enum value, so
        // adding a type before Max grows the slots with no other change here.
        NewBases((int)FriendSubScene.Type.Max);
    }

    public UIBase ActiveUI(FriendSubScene.Type type)
    {
        switch (type)
        {
            case FriendSubScene.Type.List: return Active<FriendListSceneUI>((int)type, new UIResc("Friend/FriendListSceneUI"), gameObject, false, true);
            case FriendSubScene.Type.relation: return Active<FriendRelationSceneUI>((int)type, new UIResc("Friend/FriendRelationSceneUI"), gameObject, false, true);
            case FriendSubScene.Type.Invite: return Active<FriendInviteSceneUI>((int)type, new UIResc("Friend/FriendInviteSceneUI"), gameObject, false, true);
        }
        // Max, or any type without a case, returns null and creates no page.
        return null;
    }

    public void InActiveUI(FriendSubScene.Type type)
    {
        // Values out of range, such as Max or a negative cast, are ignored instead of reaching
        // Inactive.
        if (0 <= (int)type && type < FriendSubScene.Type.Max) Inactive<UIBase>((int)type);
    }

    public void RefreshMileage()
    {
        UIUtil.SetLabel(label_Mileage, Singleton<FriendManager>.Inst.friendShipPoint.ToString());
    }

    public void RefreshFriendCount()
    {
        FriendList list = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
        // With no accepted-friend list the label shows 0.
        UIUtil.SetLabel(label_FriendCount, list != null ? list.friendCount.ToString() : "0");
    }

    /// <summary>
    /// Each click handler does nothing while its callback is unset.
    /// </summary>
    public void OnClickListTab() { if (stateChange != null) stateChange(FriendSubScene.Type.List); }
    public void OnClickRelationTab() { if (stateChange != null) stateChange(FriendSubScene.Type.relation); }

    public void OnClickSearch()
    {
        // A missing search field sends an empty string, so the handler must accept empty input.
        if (onSearchFriend != null) onSearchFriend(input_Search != null ? input_Search.value : string.Empty);
    }

    public void OnClickMileage() { if (onMileage != null) onMileage(); }
    public void OnClickFriendshipReward() { if (onClickFriendshipReward != null) onClickFriendshipReward(); }
}
