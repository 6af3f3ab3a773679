/*
 * Wraps a MatchResultGrowthUI child for the growth step after a match. Init builds the child under
 * root_growth, and Apply hands it the game reward. Clicks on a grown player or on the next button
 * are forwarded to delegates the owning scene sets. Apply returns false when there is nothing to
 * show, and the scene UI treats that as a page to skip.
 */
using UnityEngine;

public class SeasonMatchResultGrowUI : UIBase
{
    [SerializeField] UILabel label_Next;
    [SerializeField] GameObject root_growth;
    [SerializeField] MatchResultGrowthUI prefab_growth;


    public MatchResultGrowthUI uiGrowth { get; set; } = null;

    public dgOnUIEvent onClickNext { get; set; }
    public dgOnUIEventArg1 onClickGrow { get; set; }

    public override void Init()
    {
        base.Init();
        UIUtil.SetLabel(label_Next, 910901);
        uiGrowth = UIBase.MakeUI<MatchResultGrowthUI>(root_growth, new UIResc("Match/MatchResultGrowthUI", prefab_growth));
    }

    public override void Clear()
    {
        uiGrowth = null;
        onClickNext = null;
        onClickGrow = null;
        base.Clear();
    }

    public bool Apply(Match.GameReward gReward)
    {
        if (null == uiGrowth)
        {
            return false;
        }

        // An empty addExpList means no player gained experience. Returning false makes
        // SeasonMatchResultScene step past this page.
        if (0 == gReward.addExpList.Count)
        {
            return false;
        }

        // OnClickGrow is passed as the child's callback, so player IDs reach onClickGrow through
        // this class.
        uiGrowth.Apply(gReward, OnClickGrow);
        return true;
    }

    public void OnClickGrow(int uID)
    {
        if (onClickGrow != null)
        {
            onClickGrow(uID);
        }
    }

    public void OnClickNext()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickNext != null)
        {
            onClickNext();
        }
    }
}
