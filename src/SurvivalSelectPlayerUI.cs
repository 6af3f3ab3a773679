/*
 * Shows the candidate players for the current survival step as pooled DualCardItem cards, lets the
 * user mark one, and reports the chosen index through onClickOK. Apply stores the step info, and
 * Refresh resets the selection, rewrites the step labels, rebuilds the cards and updates the
 * select button in that order. A selectIndex of -1 together with a selectPlayerID of 0 means
 * nothing is chosen, which keeps the button disabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SurvivalSelectPlayerUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs stringUIs;
    [SerializeField]
    private UILabel label_Position;
    [SerializeField]
    private UILabel label_CurrCount;
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private UIButton button_Select;

    private GameObjectPool goPool;

    private Survival.SelectPlayerInfo selectPlayerInfo;

    private List<DualCardItem> lstDualCard;
    private int selectIndex;
    private int selectPlayerID;

    /// <summary>
    /// The current step number comes from the server-provided info, not from a local counter.
    /// </summary>
    private int currIndex { get { return selectPlayerInfo.step; } }
    private int maxCount;
    /// <summary>
    /// A pick counts only when the player ID is positive, so an ID of 0 or below keeps the button
    /// disabled.
    /// </summary>
    private bool isSelect { get { return 0 < selectPlayerID; } }

    public Action<int> onClickOK;

    public override void Init()
    {
        base.Init();

        goPool = GameObjectPool.MakeComponent(base.gameObject, AppResc.dualCardItem.gameObject, 5, 5);
        lstDualCard = new List<DualCardItem>();

        // The total step count is the number of rows in SurvivalStepTBL, and it is shown next to
        // the current step.
        maxCount = SurvivalStepTBL.GetDicData().Count;

        SetStaticUIs();
    }
    
    public override void Clear()
    {
        base.Clear();
    }

    private void SetStaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 917005);
        Unit.StringUIs.SetLabel(stringUIs, 1, 917006);
        Unit.StringUIs.SetLabel(stringUIs, 2, 917007);
    }

    public void Apply(Survival.SelectPlayerInfo playerInfo)
    {
        selectPlayerInfo = playerInfo;
        Refresh(selectPlayerInfo);
    }

    public void Refresh(Survival.SelectPlayerInfo playerInfo)
    {
        selectIndex = -1;
        selectPlayerID = 0;

        SetLabelUI();
        SetCardUI();
        SetSelectButton();
    }

    private void SetLabelUI()
    {
        SurvivalStepData stepData = SurvivalStepTBL.GetData(currIndex);
        if (stepData != null)
        {
            UIUtil.SetLabel(label_Position, Manage.Utility.GetString(stepData.descID));
            // Passes currIndex and maxCount into format string 917013.
            UIUtil.SetLabel(label_CurrCount, Manage.Utility.GetStringFormat(917013, currIndex, maxCount));
        }
    }

    private void SetCardUI()
    {
        // Returns the previous cards to the pool before this step's players are added.
        goPool.Remove(uiGrid.gameObject);
        lstDualCard.Clear();

        for (int i = 0; i < selectPlayerInfo.lstPlayer.Count; ++i)
        {
            GameObject go = goPool.AddChild(uiGrid.gameObject);
            if (null != go)
            {
                DualCardItem cardItem = go.GetComponent<DualCardItem>();
                // Each card reports its loop index i, which is also its position in lstPlayer.
                cardItem.ApplyClickEvent(OnClickCard, i);
                cardItem.Apply(selectPlayerInfo.lstPlayer[i]);

                lstDualCard.Add(cardItem);
            }
        }

        uiGrid.Reposition();
    }

    private void SetSelectButton()
    {
        UIUtil.SetButtonEnable(button_Select, isSelect);
    }

    private void SetSelctCard(int idx)
    {
        selectPlayerID = lstDualCard[idx].playerID;

        for (int i = 0; i < lstDualCard.Count; ++i)
        {
            bool bSelected = (i == idx);
            lstDualCard[i].SetSelected(bSelected, Card.SelectType.Dest);
        }
    }

    private void OnClickCard(int idx)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // Clicking the already selected card calls OnSwitch instead of deselecting it, so the
        // selection stays.
        if (idx == selectIndex)
        {
            lstDualCard[idx].OnSwitch();
        }
        else
        {
            selectIndex = idx;
            selectPlayerID = lstDualCard[selectIndex].playerID;

            SetSelctCard(selectIndex);
        }

        SetSelectButton();
    }

    public void OnClickOK()
    {
        if (onClickOK != null)
        {
            // Sends the card index rather than the player ID, which is -1 if nothing was chosen.
            onClickOK(selectIndex);
        }
    }
}
