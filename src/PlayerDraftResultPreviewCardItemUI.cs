/*
 * Shows one preview slot of the result box: the player card, auction price and slot number for the
 * user's own pick, or a random-pick placeholder otherwise. Init creates the card once from the
 * prefab. Apply switches between the two roots and fills the labels only for own picks.
 */
using UnityEngine;

//뽑기 미리보기 선수 카드 아이템
public class PlayerDraftResultPreviewCardItemUI : UIBase
{
    #region SerializeField
    [SerializeField]
    UnityEngine.GameObject goMyPickRoot; //뽑은 선수 root
    [SerializeField]
    UILabel label_slotNo;
    //선수 데이터 카드 Card
    [SerializeField]
    UnityEngine.GameObject goCardRoot;
    [SerializeField]
    UnityEngine.GameObject prefab_Card;
    //경매금
    [SerializeField]
    UILabel label_AuctionPrice;

    //랜덤으로 뽑은 선수 root
    [SerializeField]
    UnityEngine.GameObject goRandomRoot;
    #endregion

    #region Object
    //선수 카드
    PlayerCardUI uiCard;
    #endregion

    #region Init, Clear
    public void Init()
    {
        if (null == this.uiCard)
        {
            // The card is instantiated only on the first Init; later Init calls reuse it.
            this.uiCard = UIUtil.GetPrefab<PlayerCardUI>(this.goCardRoot, prefab_Card);
        }

        UIUtil.SetLabel(this.transform, "LabelGx_RandomName", GameTextManager.messageIdPlayerDraft.mid_934046);
    }
    #endregion

    #region public method
    //적용
    public void Apply(PlayerDraftBase pdBase)
    {
        // A null entry leaves the slot's roots and labels as they were.
        if (null != pdBase)
        {
            UIUtil.SetActive(goMyPickRoot, pdBase.isMyPick);
            UIUtil.SetActive(goRandomRoot, !pdBase.isMyPick);

            // For random picks the card and labels are hidden under goMyPickRoot and keep their
            // earlier values.
            if (pdBase.isMyPick)
            {
                if (null != this.uiCard)
                {
                    uiCard.Apply(pdBase.player);
                }

                UIUtil.SetLabel(label_AuctionPrice, Manage.Utility.GetMoneyText(pdBase.auctionPrice));
                UIUtil.SetLabel(label_slotNo, Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934045, pdBase.slotNo));
            }
        }
    }
    #endregion
}
