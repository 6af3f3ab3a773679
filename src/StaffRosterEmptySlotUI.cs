/*
 * Empty lineup slot that reports its StaffPosition on click and switches between a selected look
 * (check sprite shown, title hidden) and an unselected look.
 */
using UnityEngine;

public class StaffRosterEmptySlotUI : UIBase
{
    [SerializeField] UILabel label_Title;
    [SerializeField] UISprite sprite_Outline;
    [SerializeField] UISprite sprite_Check;

    public bool isSelect { get; private set; }
    public System.Action<StaffPosition> onClickCard;
    public StaffPosition staffPosition;

    public void SetSelected(bool isSelect)
    {
        this.isSelect = isSelect;

        // The outline color comes from the color table, using one of two fixed entries picked by
        // the selection state.
        sprite_Outline.color = ContentsColorTBL.GetColor(this.isSelect ? 20 : 10);

        UIUtil.SetActive(sprite_Check, this.isSelect);
        UIUtil.SetActive(label_Title, !this.isSelect);
        UIUtil.SetLabel(label_Title, 925296);
    }

    public void OnClickCard()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickCard)
            onClickCard(staffPosition);
    }
}
