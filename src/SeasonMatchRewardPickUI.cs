/*
 * Reward-pick page wrapping MatchRewardPickUI. Apply hides the next button and configures the
 * child with the pick item, the decoration items and the onPickItem callback. When the season auto
 * player is running, Apply also triggers an automatic pick. The next button does nothing until the
 * child reports isPicked, and the scene shows the button again from its pick handler.
 */
using UnityEngine;

public class SeasonMatchRewardPickUI : UIBase
{
    [SerializeField] UILabel label_Next;
    [SerializeField] UIButton button_Next;

    [SerializeField] GameObject root_rewardPick;
    [SerializeField] MatchRewardPickUI prefab_rewardPick;


    public MatchRewardPickUI uiRewardPick { get; set; } = null;
    public dgOnUIEvent onPickItem { get; set; }
    public dgOnUIEvent onClickNext { get; set; }

    public override void Init()
    {
        base.Init();
        UIUtil.SetLabel(label_Next, 910901);
        uiRewardPick = UIBase.MakeUI<MatchRewardPickUI>(root_rewardPick, new UIResc("Match/MatchRewardPickUI", prefab_rewardPick));
    }

    public override void Clear()
    {
        uiRewardPick = null;
        onPickItem = null;
        onClickNext = null;
        base.Clear();
    }

    /// <summary>
    /// onPickItem is read when Apply runs, so it must be set beforehand; the scene sets it in
    /// Enter.
    /// </summary>
    public bool Apply(Match.GameReward gReward)
    {
        if (null == uiRewardPick)
        {
            return false;
        }

        SetActiveButtonNext(false);

        // The same flag is passed to the child and used to pick immediately once the child is set
        // up.
        bool isAutoPick = Singleton<Season.AutoPlayer>.Inst.isPlaying;
        if (!uiRewardPick.Apply(gReward.pickItem,
                                gReward.decoItems,
                                onPickItem,
                                isAutoPick)
                           )
        {
            Debug.LogError("[SEASON] SeasonMatchRewardPickUI is failed");
            return false;
        }

        if(isAutoPick)
        {
            OnAutoPicking();
        }

        return true;
    }

    private void OnAutoPicking()
    {
        // An automatic pick happens only when nothing has been picked yet.
        if (null != uiRewardPick && !uiRewardPick.isPicked)
        {
            uiRewardPick.OnPickAuto();
        }
    }

    public void OnClickNext()
    {
        // Clicks before a pick are dropped with no sound.
        if (null != uiRewardPick && !uiRewardPick.isPicked)
        {
            return;
        }

        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickNext != null)
        {
            onClickNext();
        }
    }

    public void SetActiveButtonNext(bool isActive)
    {
        UIUtil.SetActive(button_Next, isActive);
    }
}
