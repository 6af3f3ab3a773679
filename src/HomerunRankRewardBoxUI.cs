/*
 * A dialog with two child panels: the reward list and the player's own rank. OpenDialog activates
 * it through MainUI and fills it from the given manager, while Refresh refills it from the manager
 * singleton. Closing, from the close button or from Shuts, plays a sound, hides the dialog and
 * resets the list.
 */
using UnityEngine;

public class HomerunRankRewardBoxUI : UIBase
{
    [SerializeField] private HomerunRankRewardListUI uiList = null;
    [SerializeField] private HomerunRankRewardInfoUI uiInfo = null;

    // Member Variables
    private HomerunManager homerunMgr
    {
        get
        {
            // Always the singleton instance; Refresh reads its data through it.
            return Singleton<HomerunManager>.Inst;
        }
    }

    // Methods
    public override void Init()
    {
        base.Init();

        if (uiList != null)
            uiList.Init();

        if (uiInfo != null)
            uiInfo.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closes the dialog through the same path as the close button, then returns true.
    /// </summary>
    public override bool Shuts()
    {
        OnClickClose();
        return true;
    }   

    public void Apply(HomerunManager hMgr)
    {
        if (null != uiList)
            uiList.Apply(hMgr);

        // GetRankInfo is null-checked here, as in HomerunRankInfoUI.
        if (null != uiInfo && null != hMgr.GetRankInfo())
            uiInfo.Apply(hMgr.GetRankInfo().myRankInfo);
    }

    public void Refresh()
    {
        // Updates the own-rank panel only when rank info exists.
        uiList.Apply(homerunMgr);
        if (null != homerunMgr.GetRankInfo())
            uiInfo.Apply(homerunMgr.GetRankInfo().myRankInfo);
    }

    private void SetChangeTap()
    {
        Refresh();
    }

    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);
        // The list is reset after hiding, so the next open starts from its reset state.
        uiList.Reset();
    }

    public static HomerunRankRewardBoxUI OpenDialog(HomerunManager hMgr)
    {
        // Returns null when MainUI gives no instance, and then Apply is skipped.
        HomerunRankRewardBoxUI clone = MainUI.ActiveUI<HomerunRankRewardBoxUI>(UI.HomerunRankRewardBox, new UIResc("Homerun/HomerunRewardRankBoxUI"), true, false);
        if (null != clone)
        {
            clone.Apply(hMgr);
        }

        return clone;
    }

    public static void CloseDialog()
    {
        MainUI.InactiveUI<HomerunRankRewardBoxUI>(UI.HomerunRankRewardBox);
    }
}
