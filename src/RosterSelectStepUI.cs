/*
 * Step panel showing a single selected player: the dest player when setInfo.isDestCard is true,
 * otherwise the src player. Apply stores that player's id (0 if null) and fills the info box, the
 * detail stats and a one-sided stat comparison. It forwards cancel, detail and recharter clicks as
 * delegates carrying the stored id. Enter passes onRecharterEvent to the detail stat view.
 */
using UnityEngine;

public class RosterSelectStepUI : UIBase, IState
{
    public dgOnUIEventArg1 onSelectCancel;
    public dgOnUIEventArg1 onPlayerDetail;

    [SerializeField]
    private PlayerInfoBoxUI uiPlayerInfoBox;
    [SerializeField]
    private TeamManagePlayerStatCompareUI uiPlayerStatCompareUI;
    [SerializeField]
    private PlayerDetailStateUI uiPlayerDetailStat;

    #region interface IState
    public dgOnUIEvent onEnterEvent;
    #endregion

    #region for Card Choice Item Popup
    public dgOnUIEventArg1 onRecharterEvent;
    #endregion


    public int currUID
    {
        get; private set;
    }

    /// <summary>
    /// Here the pitcher flag comes from lineupType == Pitcher, while RosterChangeStepUI uses
    /// setInfo.isPitcherType.
    /// </summary>
    public void Apply(TeamManage.SetInfo setInfo)
    {
        PlayerBase currPlayer = null;
        if (setInfo.isDestCard)
        {
            currPlayer = setInfo.destPlayer;
        }
        else
        {
            currPlayer = setInfo.srcPlayer;
        }
        currUID = (null != currPlayer) ? currPlayer.uniqueID : 0;

        SetPlayerInfoBoxUI(currPlayer);
        SetPlayerDetailStatUI(currPlayer);
        SetPlayerStatCompareUI(currPlayer, setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher);
    }
    void SetPlayerInfoBoxUI(PlayerBase player)
    {
        if (null != uiPlayerInfoBox)
        {
            uiPlayerInfoBox.Apply(player);
        }
    }
    void SetPlayerDetailStatUI(PlayerBase player)
    {
        if (null != uiPlayerDetailStat)
        {
            uiPlayerDetailStat.Apply(player, true, true);
        }
    }
    /// <summary>
    /// Null is passed as the second player, so the comparison shows only this player.
    /// </summary>
    void SetPlayerStatCompareUI(PlayerBase player, bool bPitcher)
    {
        if (null != uiPlayerStatCompareUI)
        {
            uiPlayerStatCompareUI.Apply(player, null, bPitcher);
        }
    }

    public void OnClickSelectCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onSelectCancel && 0 < currUID)
        {
            onSelectCancel(currUID);
        }
    }
    public void OnClickDetailInfo()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onPlayerDetail && 0 < currUID)
        {
            onPlayerDetail(currUID);
        }
    }

    /// <summary>
    /// Unlike cancel and detail, this plays no sound and has no currUID &gt; 0 check, so a stored 0
    /// is passed on as is.
    /// </summary>
    public void OnClickPlayerRecharter()
    {
        if (onRecharterEvent != null)
        {
            onRecharterEvent(currUID);
        }
    }

    #region interface IState
    /// <summary>
    /// onRecharterEvent is copied to the detail stat view on each Enter, so it must be assigned
    /// before Enter for the view to receive it.
    /// </summary>
    public void Enter()
    {
        SetActive(true);
        if (null != uiPlayerDetailStat)
        {
            uiPlayerDetailStat.onRecharterEvent = onRecharterEvent;
        }
        if (onEnterEvent != null)
        {
            onEnterEvent();
        }
    }
    public void Execute()
    {
    }
    public void Exit()
    {
        SetActive(false);
    }
    #endregion
}
