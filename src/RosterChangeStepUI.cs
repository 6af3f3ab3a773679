/*
 * Step panel that compares two players, dest and src, taken from a SetInfo. Apply stores their
 * unique ids, using 0 when a player is null, and fills the two info boxes and the stat comparison.
 * The cancel and detail buttons report the stored id only when it is positive. The IState methods
 * Enter and Exit show and hide the panel, and Enter also fires onEnterEvent.
 */
using UnityEngine;

public class RosterChangeStepUI : UIBase, IState
{
    public dgOnUIEventArg1 onSelectCancel;
    public dgOnUIEventArg1 onPlayerDetail;

    [SerializeField]
    private PlayerInfoBoxUI uiDestInfoBox;
    [SerializeField]
    private PlayerInfoBoxUI uiSrcInfoBox;
    [SerializeField]
    private TeamManagePlayerStatCompareUI uiPlayerStatCompare;

    #region interface IState
    public dgOnUIEvent onEnterEvent;
    #endregion

    /// <summary>
    /// 0 means no dest player. The button handlers skip their delegate in that case.
    /// </summary>
    public int currDestUID
    {
        get; private set;
    }
    public int currSrcUID
    {
        get; private set;
    }

    public void Apply(TeamManage.SetInfo setInfo)
    {
        PlayerBase destPlayer = setInfo.destPlayer;
        PlayerBase srcPlayer = setInfo.srcPlayer;

        currDestUID = (null != destPlayer) ? destPlayer.uniqueID : 0;
        currSrcUID = (null != srcPlayer) ? srcPlayer.uniqueID : 0;

        SetDestInfoBoxUI(destPlayer);
        SetSrcInfoBoxUI(srcPlayer);
        // The comparison receives both players and setInfo.isPitcherType as the pitcher flag.
        SetPlayerStatCompaerUI(destPlayer, srcPlayer, setInfo.isPitcherType);
    }
    void SetDestInfoBoxUI(PlayerBase player)
    {
        if (null != uiDestInfoBox)
        {
            uiDestInfoBox.Apply(player);
        }
    }
    void SetSrcInfoBoxUI(PlayerBase player)
    {
        if (null != uiSrcInfoBox)
        {
            uiSrcInfoBox.Apply(player);
        }
    }
    void SetPlayerStatCompaerUI(PlayerBase destPlayer, PlayerBase srcPlayer, bool bPitcher)
    {
        if (null != uiPlayerStatCompare)
        {
            uiPlayerStatCompare.Apply(destPlayer, srcPlayer, bPitcher);
        }
    }

    /// <summary>
    /// The sound plays even when no id is reported.
    /// </summary>
    public void OnClickDestCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onSelectCancel && 0 < currDestUID)
        {
            onSelectCancel(currDestUID);
        }
    }
    public void OnClickSrcCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onSelectCancel && 0 < currSrcUID)
        {
            onSelectCancel(currSrcUID);
        }
    }

    public void OnClickDestDetail()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onPlayerDetail && 0 < currDestUID)
        {
            onPlayerDetail(currDestUID);
        }
    }
    public void OnClickSrcDetail()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onPlayerDetail && 0 < currSrcUID)
        {
            onPlayerDetail(currSrcUID);
        }
    }

    #region interface IState
    /// <summary>
    /// The panel becomes visible before onEnterEvent is fired.
    /// </summary>
    public void Enter()
    {
        SetActive(true);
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
