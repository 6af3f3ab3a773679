/*
 * Shows a read-only final lineup as two grids of draft cards, pitchers and batters, taken from one
 * shared pool. Apply sorts both lists in place, which changes the order inside the LineupInfo
 * passed in. It then clears and refills each grid separately. OK only raises onClickOK.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SurvivalSelectViewLineup : UIBase
{
    [SerializeField]
    private Unit.StringUIs stringUIs;
    [SerializeField]
    private UIGrid uiPitcherGrid;
    [SerializeField]
    private UIGrid uiBatterGrid;

    private GameObjectPool goPool;

    public Action onClickOK;

    public override void Init()
    {
        base.Init();

        GameObject goCard = UIManager.LoadOBJ(new UIResc("EffectUI/DreftResultCardItem"));
        // One pool serves both grids, so each grid must be cleared on its own before it is
        // refilled.
        goPool = GameObjectPool.MakeComponent(base.gameObject, goCard, 25, 5);

        SetStaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetStaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 917012);
        Unit.StringUIs.SetLabel(stringUIs, 1, 917009);
        Unit.StringUIs.SetLabel(stringUIs, 2, 917010);
        Unit.StringUIs.SetLabel(stringUIs, 3, 900081);
    }

    public void Apply(Survival.LineupInfo lineupInfo)
    {
        lineupInfo.lstPitcher.Sort(Manage.Utility.CompareToPitcherIndex);
        lineupInfo.lstBatter.Sort(Manage.Utility.CompareToBatterIndex);

        SetPitcherUI(lineupInfo.lstPitcher);
        SetBatterUI(lineupInfo.lstBatter);
    }

    private void SetPitcherUI(List<PlayerBase> lstPlayer)
    {
        // Returns only this grid's cards to the pool, so the batter grid keeps its cards until
        // SetBatterUI runs.
        goPool.Remove(uiPitcherGrid.gameObject);
        SetPlayerUI(lstPlayer, uiPitcherGrid);
        uiPitcherGrid.Reposition();
    }

    private void SetBatterUI(List<PlayerBase> lstPlayer)
    {
        goPool.Remove(uiBatterGrid.gameObject);
        SetPlayerUI(lstPlayer, uiBatterGrid);
        uiBatterGrid.Reposition();
    }

    private void SetPlayerUI(List<PlayerBase> lstPlayer, UIGrid uiGrid)
    {
        for (int i = 0; i < lstPlayer.Count; ++i)
        {
            GameObject go = goPool.AddChild(uiGrid.gameObject);
            if (null != go)
            {
                EffectDraftCardItem cardItem = go.GetComponent<EffectDraftCardItem>();
                // The card gets the player, its slotIndex, and its position as an int.
                cardItem.Apply(lstPlayer[i], lstPlayer[i].slotIndex, (int)lstPlayer[i].position);
            }   
        }
    }

    public void OnClickOK()
    {
        if (onClickOK != null)
        {
            onClickOK();
        }
    }
}
