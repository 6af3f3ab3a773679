/*
 * Holds the four survival selection panels and passes their events up to the scene. Init
 * initializes each panel and routes its OK or swap event to a private handler here. Each handler
 * plays the Ok sound and then invokes the matching public action, which the scene assigns.
 * SetActiveUI shows at most one panel for a given status, and statuses without a panel hide all
 * four.
 */
using UnityEngine;
using System;

public class SurvivalSelectSceneUI : UIBase
{
    [SerializeField]
    private SurvivalSelectTeamUI teamUI;
    [SerializeField]
    private SurvivalSelectPlayerUI playerUI;
    [SerializeField]
    private SurvivalSelectOrderUI orderUI;
    [SerializeField]
    private SurvivalSelectViewLineup viewLineupUI;

    public Action<int> onClickTeam;
    public Action<int> onClickPlayer;
    /// <summary>
    /// The arguments are destination player ID, destination slot, source player ID and source slot,
    /// in that order.
    /// </summary>
    public Action<int, int, int, int> onClickSwap;
    public Action onClickCompleteSwap;
    public Action onClickCompleteViewLineupView;

    public override void Init()
    {
        base.Init();

        teamUI.Init();
        teamUI.onClickOK = OnClickTeam;

        playerUI.Init();
        playerUI.onClickOK = OnClickPlayer;

        orderUI.Init();
        orderUI.onClickSwap = OnClickSwap;
        // The order panel's OK finishes the whole swap step rather than a single swap.
        orderUI.onClickOK = OnClickCompleteSwap;

        viewLineupUI.Init();
        viewLineupUI.onClickOK = OnClickCompleteLineupView;
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void ApplyTeamUI()
    {
        teamUI.Apply();
    }

    public void ApplyPlayerUI(Survival.SelectPlayerInfo info)
    {
        playerUI.Apply(info);
    }

    public void ApplyOderUI(Survival.OrderLineupInfo info)
    {
        orderUI.Apply(info);  
    }

    public void ApplyViewLineupUI(Survival.LineupInfo info)
    {
        viewLineupUI.Apply(info);
    }

    public void RefreshOrderUI()
    {
        orderUI.Refresh();
    }

    public void SetActiveUI(Survival.eStatus type)
    {
        UIUtil.SetActive(teamUI, (type == Survival.eStatus.Team));
        UIUtil.SetActive(playerUI, (type == Survival.eStatus.Player));
        UIUtil.SetActive(orderUI, (type == Survival.eStatus.Order));
        // Both Lineup and EnablePlay show the lineup view, matching how the scene fills it.
        UIUtil.SetActive(viewLineupUI, (type == Survival.eStatus.Lineup || type == Survival.eStatus.EnablePlay));
    }

    private void OnClickTeam(int teamID)
    {
        // The sound plays even when no listener is assigned, and the same holds in the handlers
        // below.
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickTeam != null)
        {
            onClickTeam(teamID);
        }
    }

    private void OnClickPlayer(int slotIdx)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickPlayer != null)
        {
            onClickPlayer(slotIdx);
        }
    }

    private void OnClickSwap(int destPlayerID, int destIdx, int srcPlayerID, int srcIdx)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickSwap != null)
        {
            onClickSwap(destPlayerID, destIdx, srcPlayerID, srcIdx);
        }
    }

    private void OnClickCompleteSwap()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickCompleteSwap != null)
        {
            onClickCompleteSwap();
        }
    }

    private void OnClickCompleteLineupView()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickCompleteViewLineupView != null)
        {
            onClickCompleteViewLineupView();
        }
    }
}
