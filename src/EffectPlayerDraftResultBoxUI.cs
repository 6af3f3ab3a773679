/*
 * Shows a player draft result. It has a row of face-down cards matching the number of drafted
 * players, face-up cards with auction prices and bonus or special marks, and the total auction
 * price. Open activates the UI, runs Init to set static captions, then Apply to fill everything
 * from a PlayerDraft.SetInfo and play the draft sound. The close button only takes effect seven
 * seconds after Apply.
 */
using System;
using UnityEngine;
using System.Linq;

public class EffectPlayerDraftResultBoxUI : UIBase
{
    [Serializable]
    public class OpenBackCardUI
    {
        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private GameObject[] backCards;
        public void Init()
        {

        }
        /// <summary>
        /// Shows the first resultInfo.Count back cards and hides the rest; e.g., 5 slots with 3
        /// drafted players leaves slots 0 to 2 visible. The grid is repositioned after each toggle
        /// and once more at the end, so layout updates even when nothing was toggled.
        /// </summary>
        public void Apply(PlayerDraft.SetInfo setInfo)
        {
            if (setInfo.resultInfo != null && backCards != null && 0 < backCards.Length)
            {
                for (int i = 0; i < backCards.Length; ++i)
                {
                    UIUtil.SetActive(backCards[i], i < setInfo.resultInfo.Count);

                    grid.Reposition();
                }
            }
            grid.Reposition();
        }
    }

    [Serializable]
    public class CardInfoUI
    {
        [SerializeField]
        private GameObject root;
        [SerializeField]
        private GameObject cardRoot;
        [SerializeField]
        private GameObject effect_SpecialGood;
        [SerializeField]
        private GameObject effect_Bonus;
        [SerializeField]
        private UILabel auctionPrice;
        public void Init()
        {
            UIUtil.SetLabel(root, "Label_Auction_Price_Title", StringMsg.PlayerDraftResult_AuctionPrice);
        }
        /// <summary>
        /// The card prefab is fetched under cardRoot, and the slot is shown only when both cardRoot
        /// and player exist. The special and bonus marks are updated in every case, and a null
        /// player clears the special mark.
        /// </summary>
        public void Apply(PlayerBase player, bool isBonus)
        {
            if (null != cardRoot && player != null)
            {
                PlayerCardUI uiCard = UIUtil.GetPrefab<PlayerCardUI>(cardRoot, new UIResc("PlayerCard/DualCardItem"), false);
                if(null != uiCard)
                {
                    SetActive(true);
                    

                    uiCard.Apply(player);

                    UIUtil.SetLabel(auctionPrice, Manage.Utility.GetMoneyText(player.price));
                }
            }
            SetSpecialGood(player);
            SetActiveBonus(isBonus);
        }
        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        private void SetSpecialGood(PlayerBase player)
        {
            UIUtil.SetActive(effect_SpecialGood, player != null ? player.isGoodCard : false);
        }

        private void SetActiveBonus(bool bActive)
        {
            UIUtil.SetActive(effect_Bonus, bActive);
        }
    }

    [Serializable]
    public class OpenResultCardUI
    {
        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private CardInfoUI[] uiCardInfos;

        public void Init()
        {
            if (uiCardInfos != null && 0 < uiCardInfos.Length)
            {
                foreach (var item in uiCardInfos)
                    item.Init();
            }
        }

        /// <summary>
        /// Hides every slot first, then fills one slot per drafted player in order, up to the
        /// number of slots. Players beyond the last slot are not shown and slots without a player
        /// stay hidden. Nothing is shown when the draft type has no table entry.
        /// </summary>
        public void Apply(PlayerDraftResultInfo resultInfo)
        {
            Reset();

            if(null != resultInfo && uiCardInfos != null && 0 < uiCardInfos.Length)
            {
                DraftCreateData draftData = DraftListTBL.GetData(resultInfo.draftType);

                if (null != draftData)
                {
                    for (int i = 0; i < uiCardInfos.Length; i++)
                    {
                        // bonusNo is 1-based and marks the first bonus slot, so every slot from
                        // there on is a bonus; e.g., bonusNo 4 flags slots 3 and later, while 0 or
                        // less flags none.
                        bool bBonus = (draftData.bonusNo > 0) && draftData.bonusNo - 1 <= i;
                        if (i < resultInfo.Count)
                        {
                            uiCardInfos[i].Apply(resultInfo.lstPlayers[i].player, bBonus);
                            grid.Reposition();
                        }
                    }
                }
            }
            grid.Reposition();
        }

        private void Reset()
        {
            if (uiCardInfos != null && 0 < uiCardInfos.Length)
            {
                foreach (var item in uiCardInfos)
                    item.SetActive(false);
            }
        }
    }

    [SerializeField]
    private OpenBackCardUI uiOpenBack;
    [SerializeField]
    private OpenResultCardUI uiResultCard;
    [SerializeField]
    private UILabel label_TotalAuctionPrice;
       

    /// <summary>
    /// Set in Apply and read by IsClose to enforce the close delay.
    /// </summary>
    private DateTime startTime;

    public override void Init()
    {
        base.Init();
        if (uiOpenBack != null)
            uiOpenBack.Init();
        if (uiResultCard != null)
            uiResultCard.Init();
        SetStaticUI();
    }

    public override bool Shuts()
    {
        base.Shuts();
        return true;
    }

    /// <summary>
    /// Reads setInfo.resultInfo directly for the total price, so it expects a non-null setInfo that
    /// carries a result.
    /// </summary>
    public void Apply(PlayerDraft.SetInfo setInfo)
    {
        startTime = DateTime.Now;
        SetOpenBaseUI(setInfo);
        SetResultCardUI(setInfo);
        UIUtil.SetLabel(label_TotalAuctionPrice, Manage.Utility.GetMoneyText(setInfo.resultInfo.totalAuctionPrice));

        AppSound.PlayUISound(UIEffectSound.Draft);
    }

    private void SetOpenBaseUI(PlayerDraft.SetInfo setInfo)
    {
        if (uiOpenBack != null)
            uiOpenBack.Apply(setInfo);
    }

    /// <summary>
    /// 카드 앞면
    /// </summary>
    private void SetResultCardUI(PlayerDraft.SetInfo setInfo)
    {
        if (uiResultCard != null && setInfo != null)
            uiResultCard.Apply(setInfo.resultInfo);
    }

    public void OnClickClose()
    {
        if(IsClose())
        {
            SetActive(false);
        }
    }

    /// <summary>
    /// False for the first 7 seconds after Apply; if Apply never ran, startTime holds the default
    /// DateTime value and closing is allowed at once.
    /// </summary>
    private bool IsClose()
    {
        if ((DateTime.Now - startTime).TotalSeconds < 7)
            return false;

        return true;
    }

    private void SetStaticUI()
    {
        // Captions are found by child name under this transform.
        UIUtil.SetLabel(transform, "Label_DraftResultDesc", StringMsg.PlayerDraftResult_Msg);
        UIUtil.SetLabel(transform, "Label_Auction_Price_Desc", StringMsg.PlayerDraftResult_AuctionPriceTotal);
        UIUtil.SetLabel(transform, "Label_ButtonName", StringMsg.Common_Confirm);
    }

    /// <summary>
    /// Init must come before Apply. Init also reruns on every Open, resetting the captions.
    /// </summary>
    public static EffectPlayerDraftResultBoxUI Open(PlayerDraft.SetInfo setInfo)
    {
        var instance = MainUI.ActiveUI<EffectPlayerDraftResultBoxUI>(UI.EffectPlayerDraftResult, new UIResc("EffectUI/EffectPlayerDraftResultBoxUI"), true, false);
        if (null != instance)
        {
            instance.Init();
            instance.Apply(setInfo);
        }

        return instance;
    }
}
