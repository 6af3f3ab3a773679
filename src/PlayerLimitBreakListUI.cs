/*
 * Pooled scroll list of player cards for the limit-break screen. Before a target is chosen it
 * shows target candidates; afterwards it shows material candidates. Apply redraws the
 * descriptions, rebuilds the list, then marks the selected cards. Card clicks, cancel and select
 * are forwarded through the public delegates so the owning scene can update the shared SetInfo.
 */
using UnityEngine;

public class PlayerLimitBreakListUI : UIBase
{
    //-------------------------------------------------------------------------------------------
    // variable block

    #region = inspector/private variable =
    [SerializeField]
    Unit.ScrollViewUI unit_ScrollView;

    [SerializeField]
    UILabel label_Cancel;

    [SerializeField]
    UILabel label_Select;

    [SerializeField]
    UIButton bt_Select;

    [SerializeField]
    UILabel label_EmptyDesc, label_TitleDesc;

    #endregion

    #region = public/protected variable =

    // info
    public TeamManage.Limit.SetInfo info;
    #endregion

    #region = event/delegate variable =
    public System.Action onClickCancel;
    public System.Action onClickSelect;
    public System.Action<PlayerBase> onClickBase;
    #endregion

    //-------------------------------------------------------------------------------------------
    // method block

    #region = Unity & initialize method part =
    public override void Init()
    {
        base.Init();

        if (null != unit_ScrollView)
        {
            unit_ScrollView.Init();
            // The scroll view is prepared once here; SetPlayerList later adds items to it and
            // clears them again.
            unit_ScrollView.MakeGameObjectPool(10, 5);
        }

        UIUtil.SetLabel(label_Cancel, 925581);
        UIUtil.SetLabel(label_Select, 925582);

        UIUtil.SetLabel(label_TitleDesc, 973003);
    }

    public void Apply(TeamManage.Limit.SetInfo info)
    {
        this.info = info;

        //@note Title Message        
        SetActive(true);        
        // Also makes the panel visible each time, through SetActive(true) just above.
        SetEmptyDesc(info);
        SetTitleDesc(info);

        SetPlayerList(info);        
        // Must run after SetPlayerList, because it marks the items that the list has just built.
        SetSelected(info);
    }
    #endregion    

    #region = util method part =

    void SetEmptyDesc(TeamManage.Limit.SetInfo info)
    {
        // The empty message is visible only while isNonTargetList is set.
        UIUtil.SetActive(label_EmptyDesc, info.isNonTargetList);
        UIUtil.SetLabel(label_EmptyDesc, 973004);
    }

    void SetTitleDesc(TeamManage.Limit.SetInfo info)
    {
        UIUtil.SetLabel(label_TitleDesc, 973003);
    }

    void SetPlayerList(TeamManage.Limit.SetInfo info)
    {
        // Once a target is set the list offers materials; before that it offers target candidates.
        var list = info.isTarget ? info.lstMaterial : info.lstTartget;

        if (null != unit_ScrollView)
        {
            // Cleared first so repeated Apply calls do not stack duplicate cards; a null list
            // leaves the view empty.
            unit_ScrollView.RemoveAll();

            if (list != null)
            {
                foreach (var item in list)
                {
                    var prefab = unit_ScrollView.AddItem<SmallCardItem>();
                    if (null != prefab)
                    {
                        prefab.Apply(item);
                        prefab.onClickBase = OnClickCard;
                        prefab.SetActiveRosterIcon(prefab.isRosterResisted);
                    }
                }
            }

            // Run after all items are added so the layout and scroll position cover the new set.
            unit_ScrollView.Reposition();
            unit_ScrollView.ResetPosition();
        }        
    }

    /// <summary>
    /// Plays the select sound even when no listener is attached.
    /// </summary>
    void OnClickCard(PlayerBase player)    // SmallCardItem
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickBase != null)
        {
            onClickBase(player);
        }
    }
    #endregion

    #region = UI events method part =
    /// <summary>
    /// Call cancel button. ( UIButton On Click )
    /// </summary>
    public void OnClickCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (null != onClickCancel)
        {
            onClickCancel();
        }
    }

    /// <summary>
    /// 재료 카드 선택. ( UIButton On Click )
    /// </summary>
    public void OnClickSelect()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickSelect)
        {
            onClickSelect();
        }

        // Hides the list after the owner has handled the selection.
        SetActive(false);
    }

    /// <summary>
    /// Sets the selected.
    /// </summary>
    public void SetSelected(TeamManage.Limit.SetInfo info)
    {
        // In the target step only the card equal to targetBase is marked, as Dest; in other steps
        // cards matching selMaterialBases are marked as Src. Items without a PlayerCardUI are
        // skipped.
        if (null != unit_ScrollView && unit_ScrollView.list != null)
        {
            foreach (GameObject obj in unit_ScrollView.list)
            {
                var item = obj.GetComponent<PlayerCardUI>();
                if (null == item)
                {
                    continue;
                }

                if (info.isStepTarget)
                {   // 타겟
                    item.SetSelected(info.IsEqurls(item.playerBase, info.targetBase), Card.SelectType.Dest);
                }
                else
                {
                    item.SetSelected(info.IsEqurls(item.playerBase, info.selMaterialBases), Card.SelectType.Src);
                }   
            }
        }
    }

    /// <summary>
    /// Enables or disables the select button without hiding it.
    /// </summary>
    public void SetButtonActive(bool isTarget)
    {
        UIUtil.SetButtonEnable(bt_Select, isTarget);
    }
    #endregion    
}
