/*
 * Mission sub-scene for the card collections. Enter activates the collection UI, hooks its reward
 * click, and draws the series list through Refresh. Refresh also rechecks the collection notice
 * mark. A reward click sends a request only for a series that is waiting for its reward.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Mission sub-scene of the card collections: lists every series with its state; a series whose
/// cards are all there can take its reward.
/// </summary>
public class Collection : MissionSubScene
{
    public CollectionUI ui;

    public Collection(MissionScene root, bool bRootScene, bool bBackScene)
        : base(root, MissionSubScene.Type.Collection, bRootScene, bBackScene)
    { }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(952000), null, -1, false);
        ui = sceneUI.ActiveUI(MissionSubScene.Type.Collection) as CollectionUI;
        if (null != ui)
        {
            ui.onClickReward = OnClickReward;
        }
        Refresh();
    }

    public override void Exit()
    {
        ui = null;
        sceneUI.InActiveUI(MissionSubScene.Type.Collection);
        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    public void Refresh()
    {
        if (ui != null) ui.Apply(Singleton<CollectionManager>.Inst.GetCollectionList());
        // The notice mark is rechecked even when no UI is active.
        Manage.Utility.CheckNoticeMark_Collection();
    }

    void OnClickReward(CollectionData data)
    {
        // Null data and any series not in NeedReward send nothing, so a completed or unfinished
        // series makes no request.
        if (data == null || data.State != CollectionSeriesData.State.NeedReward) return;
        sceneProtocol.OnSend_R_COLLECTION_REWARD(data.UniqueID);
    }
}
