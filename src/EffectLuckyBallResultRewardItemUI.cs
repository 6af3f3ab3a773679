/*
 * Shows one lucky ball reward either as a face-down type badge or as the item itself. Apply picks
 * the visible side, sets the badge label, sprite and colour for the reward type, and builds the
 * item unit. CyclingHit rewards use luckyPrice as the count, and the other types use itemCount.
 * Tapping the badge reveals the item, sets isOpen and fires onClickOpen, so the owner can check
 * whether every reward is open.
 */
using System;
using UnityEngine;

public class EffectLuckyBallResultRewardItemUI : UIBase
{
    [SerializeField] private Unit.ItemUnitUX uiItemUnitUx;
    [SerializeField] private GameObject goType;
    [SerializeField] private UISprite sprite_Type;
    [SerializeField] private UILabel label_Type;

    public Action onClickOpen;
    public bool isOpen { get; private set; }

    #region CycleEvent
    public override void Init()
    {
        base.Init();

        // The item view must be set up here before Apply can fill it.
        uiItemUnitUx.Init(new UIResc(AppResc.uiItemUnit128P));
    }
    #endregion

    #region Apply
    /// <summary>
    /// isItemOpen defaults to false, which shows the badge; the owner passes true for a lone reward
    /// so it appears already open.
    /// </summary>
    public void Apply(Roulette.Reward reward, bool isItemOpen = false)
    {
        SetActiveItem(isItemOpen);
        SetType(reward);
        SetItem(reward);
    }

    private void SetItem(Roulette.Reward reward)
    {
        // A type matched by no case leaves the previous item in this reused view.
        switch (reward.type)
        {
            case Roulette.RewardType.Hit_1:
            case Roulette.RewardType.Hit_2:
            case Roulette.RewardType.Hit_3:
            case Roulette.RewardType.Homerun:
                ItemUnit itemUnit = new ItemUnit(reward.itemID, reward.itemCount);
                uiItemUnitUx.Apply(itemUnit);
                break;

            case Roulette.RewardType.CyclingHit:
                ItemUnit itemUnitCycle = new ItemUnit(reward.itemID, reward.luckyPrice);
                uiItemUnitUx.Apply(itemUnitCycle);
                break;
        }
    }

    private void SetType(Roulette.Reward reward)
    {
        switch (reward.type)
        {
            case Roulette.RewardType.Hit_1:
                UIUtil.SetLabel(label_Type, 936160);
                UIUtil.SetSprite(sprite_Type, "R_IMG_001");
                UIUtil.SetColor(sprite_Type, CustomColor.Color_07);
                break;
            case Roulette.RewardType.Hit_2:
                UIUtil.SetLabel(label_Type, 936161);
                UIUtil.SetSprite(sprite_Type, "R_IMG_001");
                UIUtil.SetColor(sprite_Type, CustomColor.Color_21);
                break;
            case Roulette.RewardType.Hit_3:
                UIUtil.SetLabel(label_Type, 936162);
                UIUtil.SetSprite(sprite_Type, "R_IMG_001");
                UIUtil.SetColor(sprite_Type, CustomColor.Color_22);
                break;
            case Roulette.RewardType.Homerun:
                UIUtil.SetLabel(label_Type, 936163);
                UIUtil.SetSprite(sprite_Type, "R_IMG_007");
                UIUtil.SetColor(sprite_Type, CustomColor.Color_07);
                break;
            case Roulette.RewardType.CyclingHit:
                UIUtil.SetLabel(label_Type, 936164);
                UIUtil.SetSprite(sprite_Type, "R_IMG_008");
                UIUtil.SetColor(sprite_Type, CustomColor.Color_07);
                break;
        }
    }
    #endregion

    #region SetActive
    private void SetActiveItem(bool isItem)
    {
        // isOpen always mirrors which side is visible, item or badge.
        isOpen = isItem;
        UIUtil.SetActive(uiItemUnitUx.gcItemUnit, isItem);
        UIUtil.SetActive(goType, !isItem);
    }
    #endregion

    #region Event
    /// <summary>
    /// Fires onClickOpen even when the item was already open, so a repeated tap or the all-open
    /// button repeats the owner's check.
    /// </summary>
    public void OnClickType()
    {
        isOpen = true;
        SetActiveItem(isOpen);
        if (null != onClickOpen)
        {
            onClickOpen();
        }
    }
    #endregion
}
