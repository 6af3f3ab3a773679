/*
 * Holds the create and pick step panels of the draft scene. Init registers them in slots 0 and 1
 * of the base UI manager, hides everything, and then initialises each panel that is assigned.
 */
using UnityEngine;

public class PlayerDraftSceneUI : UIManager
{
    public System.Action<int> onCreate;
    public System.Action<Auction.SearchInfo> onSearchInfo;

    public PlayerDraftCreateStepUI uiCreateStep;
    public PlayerDraftPickStepUI uiPickStep;

    public override void Init()
    {
        NewBases(4);
        base.Init();

        Active<PlayerDraftCreateStepUI>(0, new UIResc(uiCreateStep));
        Active<PlayerDraftPickStepUI>(1, new UIResc(uiPickStep));

        // Hidden right after activation, so no panel shows until the scene selects a state.
        SetActiveAll(false);

        if (null != uiCreateStep)
        {
            uiCreateStep.Init();
        }
        if (null != uiPickStep)
        {
            uiPickStep.Init();
        }
    }

    public override void Clear()
    {
        base.Clear();
    }
    #region function
    public void Refresh()
    {
    }
    #endregion
}
