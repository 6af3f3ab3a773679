/*
 * Shows a pickable list of players for the awaken screen. It switches between target candidates
 * and material candidates depending on whether the SetInfo already has a target. Apply rebuilds
 * the scroll view from the matching list, sets the description and the empty message, then marks
 * the player currently chosen. Card clicks are forwarded to onClickBase, and the panel hides
 * itself on OK or Cancel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerAwakenListUI : UIBase
{
	#region publicVariables
	[SerializeField]
	private UILabel label_Desc;

	[SerializeField]
	private Unit.ScrollViewUI unit_ScrollView;

    [UnityEngine.SerializeField]
    private UIButton button_Cancel;

    [UnityEngine.SerializeField]
    private UIButton button_SelectOK;

    [SerializeField]
    private UILabel label_EmptyDesc;

    public Action onClickCancel;
    public Action<PlayerBase> onClickBase;
    #endregion

    #region override
    public override void Init()
    {
        base.Init();

        if (null != unit_ScrollView)
        {
            unit_ScrollView.Init();
            unit_ScrollView.MakeGameObjectPool(10, 5);
        }
        UIUtil.SetButton(button_Cancel, true, 925581);
        UIUtil.SetButton(button_SelectOK, true, 925582);

        // The panel starts hidden, and only Apply shows it.
        SetActive(false);
    }
    #endregion

    #region public method
    public void Apply(TeamManage.Awaken.SetInfo setInfo)
	{
		SetActive(true);

        SetDesc(setInfo);
        SetScrollList(setInfo);
        // SetSelected must follow SetScrollList, because it walks the list that SetScrollList has
        // just rebuilt.
        SetSelected(setInfo);
	}

	public void SetSelected(TeamManage.Awaken.SetInfo setInfo)
	{
		if(null != unit_ScrollView && null != unit_ScrollView.list)
		{
			foreach(GameObject obj in unit_ScrollView.list)
			{
				PlayerCardUI card = obj.GetComponent<PlayerCardUI>();
				if(null == card)
					continue;

                // In the target step, the card equal to targetBase is highlighted as Dest.
                // Otherwise the card equal to materialBase is highlighted as Src. Every other card
                // is set to unselected.
                if (setInfo.isStepTarget)
                {
                    card.SetSelected(setInfo.IsEqurls(card.playerBase, setInfo.targetBase), Card.SelectType.Dest);
                } else
                {
                    card.SetSelected(setInfo.IsEqurls(card.playerBase, setInfo.materialBase), Card.SelectType.Src);
                }
            }
        }
    }
	#endregion

	#region private method
    private void SetDesc(TeamManage.Awaken.SetInfo setInfo)
    {
        UIUtil.SetLabel(label_Desc, setInfo.isTarget ? 925578 : 925577);
    }

    private void SetScrollList(TeamManage.Awaken.SetInfo setInfo)
    {
        // Once a target exists, the list shows material candidates from lstMaterial; before that
        // it shows lstTartget.
        List<PlayerBase> lstPlayer = setInfo.isTarget ? setInfo.lstMaterial : setInfo.lstTartget;
        if (null != unit_ScrollView)
        {
            unit_ScrollView.RemoveAll();

            if (null != lstPlayer)
            {
                foreach (PlayerBase item in lstPlayer)
                {
                    SmallCardItem card = unit_ScrollView.AddItem<SmallCardItem>();
                    if (null != card)
                    {
                        card.Apply(item);
                        card.onClickBase = OnClickCard;
                        card.SetActiveRosterIcon(card.isRosterResisted);
                    }
                }
            }
            // The layout is refreshed after every rebuild, including one that added no cards.
            unit_ScrollView.Reposition();
            unit_ScrollView.ResetPosition();
        }

        SetEmptyDesc(setInfo, lstPlayer);
    }

    private void SetEmptyDesc(TeamManage.Awaken.SetInfo setInfo, List<PlayerBase> lstPlayer)
    {
        // The message is hidden first and shown only for a null or empty list. One text appears
        // while no target is chosen, and another when a target exists but no material does. With
        // both chosen, the message stays hidden.
        bool active = null == lstPlayer || lstPlayer.Count <= 0;
        UIUtil.SetActive(label_EmptyDesc, false);
        if(!setInfo.isTarget)
        {
            UIUtil.SetLabel(label_EmptyDesc, 925579);
            UIUtil.SetActive(label_EmptyDesc, active);
        }
        else if(setInfo.isTarget && !setInfo.isMaterial)
        {
            UIUtil.SetLabel(label_EmptyDesc, 925580);
            UIUtil.SetActive(label_EmptyDesc, active);
        }
    }
    #endregion

    #region eventHandler

    private void OnClickCard(PlayerBase player)
    {
        if (null != onClickBase)
            onClickBase(player);
    }

    /// <summary>
    /// OK only hides the panel, because the choice was already sent through onClickBase when the
    /// card was clicked.
    /// </summary>
    public void OnClickSelectOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SetActive(false);
    }

    public void OnClickCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        // Cancel notifies the owner before hiding the panel.
        if (null != onClickCancel)
            onClickCancel();
        SetActive(false);
    }
    #endregion
}
