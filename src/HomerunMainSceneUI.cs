/*
 * Holds three sub-panels in slots indexed by the UI enum: top info, rank list and user info. Init
 * creates all three and hides them. RefreshMainPage hides them, activates each again and feeds it
 * from the scene's manager. The rank-reward and select-player clicks are forwarded to delegates
 * that HomerunMainScene assigns in Enter, while the charge-ticket click opens the shop directly.
 */
using Unit;
using UnityEngine;

public class HomerunMainSceneUI : UIManager
{
    /// <summary>
    /// Max is the slot count given to NewBases, so a new panel needs an entry placed before Max.
    /// </summary>
    public enum UI
    {
        TopInfo,        // HomerunTopInfoUI
        RankInfo,       // HomerunRankInfoUI
        UserInfo,       // HomerunUserInfoUI
        Max
    }

    [SerializeField] private UILabel label_SelectPlayerBtn = null;
    [SerializeField] private UILabel label_Desc = null;

    private HomerunTopInfoUI uiBaseInfo = null;
    private HomerunRankInfoUI uiRankInfo = null;
    private HomerunUserInfoUI uiUserInfo = null;

    public dgOnUIEvent onClickRankRewardInfo = null;
    public dgOnUIEvent onClickSelectPlayer = null;

    public override void Init()
    {
        // Slots are allocated before base.Init and before Active fills them.
        NewBases((int)UI.Max);
        base.Init();

        uiBaseInfo = this.Active<HomerunTopInfoUI>((int)UI.TopInfo, new UIResc("HomerunTopInfoUI"), null, true, false);
        uiRankInfo = this.Active<HomerunRankInfoUI>((int)UI.RankInfo, new UIResc("HomerunRankInfoUI"), null, true, false);
        uiUserInfo = this.Active<HomerunUserInfoUI>((int)UI.UserInfo, new UIResc("HomerunUserInfoUI"), null, true, false);
        // Panels stay hidden after Init until RefreshMainPage shows them.
        SetActiveAll(false);

        UIUtil.SetLabel(label_SelectPlayerBtn, 914009);
        UIUtil.SetLabel(label_Desc, 914010);
    }

    public override void Clear()
    {
        base.Clear();
    }    

    public void RefreshMainPage(HomerunMainScene scene)
    {
        // Hides everything first, so a panel whose Active call returns null stays hidden.
        SetActiveAll(false);
      
        uiBaseInfo = this.Active<HomerunTopInfoUI>((int)UI.TopInfo, new UIResc("HomerunTopInfoUI"), null, false, true);
        if (uiBaseInfo != null)
            uiBaseInfo.ApplyBaseInfo(scene.homerunMgr);

        uiRankInfo = this.Active<HomerunRankInfoUI>((int)UI.RankInfo, new UIResc("HomerunRankInfoUI"), null, false, true);
        if (uiRankInfo != null)
            uiRankInfo.ApplyRankInfo(scene.homerunMgr);

        uiUserInfo = this.Active<HomerunUserInfoUI>((int)UI.UserInfo, new UIResc("HomerunUserInfoUI"), null, false, true);
        if (uiUserInfo != null)
            uiUserInfo.ApplyUserInfo(scene.homerunMgr);
    }

    public void UpdateDateInfo()
    {
        // Looks the top panel up again on every call instead of using the stored field. The scene
        // calls this on every update.
        HomerunTopInfoUI baseInfoUI = this.Active<HomerunTopInfoUI>((int)UI.TopInfo, new UIResc("HomerunTopInfoUI"), null, false, true);
        if (baseInfoUI != null)
            baseInfoUI.ApplyDateInfo();
    }

    public void UpdateTicketInfo()
    {
        HomerunTopInfoUI baseInfoUI = this.Active<HomerunTopInfoUI>((int)UI.TopInfo, new UIResc("HomerunTopInfoUI"), null, false, true);
        if (baseInfoUI != null)
            baseInfoUI.ApplyTicketInfo();
    }

    public void OnClickChargeTicket()
    {
        AppSound.PlayUISound(UIEffectSound.Ok); // 버튼 사운드

        ShopPopUp.Open(ShopTabName.eST_Item, 0);
    }

    /// <summary>
    /// Does nothing while no handler is assigned.
    /// </summary>
    public void OnClickRankRewardInfo()
    {
        if (onClickRankRewardInfo != null)
            onClickRankRewardInfo();
    }

    public void OnClickSelectPlayer()
    {
        if (onClickSelectPlayer != null)
            onClickSelectPlayer();
    }

}
