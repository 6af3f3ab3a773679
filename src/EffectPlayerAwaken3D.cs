/*
 * Drives the 3D card presentation of a player awaken result: previous, material and resulting
 * cards, success or failure effects, enchant icon comparison, auction price and a result sound.
 * Init builds the three cards from one prefab on the first call and reuses them afterwards, and
 * registers SetEndAnimation with the animation checker. Apply shows the previous and material
 * cards and fills everything from the result. When the animation reports its end, SetEndAnimation
 * reveals the final card state and hides those two cards again.
 */
using System;
using UnityEngine;

public class EffectPlayerAwaken3D : UIBase
{
    /// <summary>
    /// Created in Init; null until Init runs or if the prefab could not be created.
    /// </summary>
    public PlayerCardUI uiCurrCard { get; private set; }
    public PlayerCardUI uiPrevCard { get; private set; }
    public PlayerCardUI uiMatrialCard { get; private set; }

    [SerializeField]
    private GameObject rootPrevCard;
    [SerializeField]
    private GameObject rootMaterialCard;
    [SerializeField]
    private GameObject rootCurrCard;
    [SerializeField]
    private PlayerCardUI prefab_Card;

    [SerializeField]
    private GameObject uiSuccessEffect;
    [SerializeField]
    private GameObject uiFailEffect;

    [SerializeField]
    private UILabel label_AwakenTitleDesc;
    [SerializeField]
    private UILabel label_AwakenResultDesc;
    [SerializeField]
    private UILabel label_TouchDesc;

    [SerializeField]
    EnchantIconGroupUI uiSuccessEnchantGroup;
    [SerializeField]
    EnchantIconGroupUI uiFailEnchantGroup;

    [SerializeField]
    AuctionInfo uiAuctionInfo;

    [SerializeField]
    private EffectAniCheck aniCheck;

    /// <summary>
    /// Can run on every opening: card creation is skipped when a card already exists, but every
    /// card is re-initialized each time.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null == uiCurrCard)
            uiCurrCard = UIUtil.GetPrefab<PlayerCardUI>(rootCurrCard, new UIResc(prefab_Card), true);
        
        if(null == uiPrevCard)
            uiPrevCard = UIUtil.GetPrefab<PlayerCardUI>(rootPrevCard, new UIResc(prefab_Card), true);
        
        if(null == uiMatrialCard)
            uiMatrialCard = UIUtil.GetPrefab<PlayerCardUI>(rootMaterialCard, new UIResc(prefab_Card), true);
        
        if(null != uiCurrCard)
            uiCurrCard.Init();
        
        if(null != uiPrevCard)
            uiPrevCard.Init();
        
        if(null != uiMatrialCard)
            uiMatrialCard.Init();

        if (uiAuctionInfo != null)
            uiAuctionInfo.Init();

        if (null != aniCheck)
        {
            // Existing events are cleared before adding, so repeated Init calls leave a single
            // SetEndAnimation registration.
            aniCheck.RemoveEventAll();
            aniCheck.AddEvent(new EventDelegate(SetEndAnimation));
        }

        SetStaticUI();
    }

    private void SetStaticUI()
    {
        // The title label is emptied each time the static text is set.
        UIUtil.SetLabel(label_AwakenTitleDesc, string.Empty);
        UIUtil.SetLabel(label_TouchDesc, StringMsg.PlayerResult_Awaken_Touch);
        UIUtil.SetColor(label_TouchDesc, ContentsColorTBL.GetColor(ContentsColorTBL.Type.DeclineText));
    }

    public void Apply(Net.PlayerAwakenResultInfo awakenResult)
    {
        // A null or invalid result leaves the whole view as it was.
        if (awakenResult == null || awakenResult.isValid == false)
            return;

        // Previous and material cards are reactivated here because SetEndAnimation hid them at the
        // end of an earlier run.
        SetActive(true);
        SetActiveCard(true);
        SetCards(awakenResult);
        SetResultDesc(awakenResult);
        SetResultActive(awakenResult);
        SetSuccessGroup(awakenResult);
        SetFailGroup(awakenResult);
        SetAuctionInfo(awakenResult);
        SetPlaySound(awakenResult);
    }

    private void SetResultDesc(Net.PlayerAwakenResultInfo awakenResult)
    {
        UIUtil.SetLabel(label_AwakenResultDesc, awakenResult.isSuccess ? StringMsg.PlayerAwaken_Success : StringMsg.PlayerAwaken_Fail);
        UIUtil.SetColor(label_AwakenResultDesc, awakenResult.isSuccess ? ContentsColorTBL.GetColor(ContentsColorTBL.Type.AddSuccessText) : ContentsColorTBL.GetColor(ContentsColorTBL.Type.DeclineText));
    }

    /// <summary>
    /// The resulting card's enchant display is switched off here and back on in SetEndAnimation, so
    /// the new enchant appears only once the animation ends.
    /// </summary>
    private void SetCards(Net.PlayerAwakenResultInfo awakenResult)
    {
        if (null != uiCurrCard)
        {
            uiCurrCard.Apply(awakenResult.currBase);
            uiCurrCard.SetEnchantActiveForEffect(false);
        }
        
        if (null != uiPrevCard)
            uiPrevCard.Apply(awakenResult.prevBase);
        
        if (null != uiMatrialCard)
            uiMatrialCard.Apply(awakenResult.materialBase);
    }

    private void SetResultActive(Net.PlayerAwakenResultInfo awakenResult)
    {
        UIUtil.SetActive(uiSuccessEffect, awakenResult.isSuccess);
        UIUtil.SetActive(uiFailEffect, !awakenResult.isSuccess);
    }
    
    /// <summary>
    /// Exactly one enchant group is filled per result, the success group on success and the fail
    /// group otherwise; both compare the previous and current player.
    /// </summary>
    private void SetSuccessGroup(Net.PlayerAwakenResultInfo awakenResult)
    {
        UIUtil.SetActive(uiSuccessEffect, awakenResult.isSuccess);

        if(awakenResult.isSuccess)
            uiSuccessEnchantGroup.Apply(awakenResult);
    }
    
    private void SetFailGroup(Net.PlayerAwakenResultInfo awakenResult)
    {
        UIUtil.SetActive(uiFailEffect, !awakenResult.isSuccess);

        if (!awakenResult.isSuccess)
            uiFailEnchantGroup.Apply(awakenResult);
    }

    private void SetAuctionInfo(Net.PlayerAwakenResultInfo awakenResult)
    {
        if (uiAuctionInfo != null)
            uiAuctionInfo.Apply(awakenResult);
    }

    private void SetPlaySound(Net.PlayerAwakenResultInfo awakenResult)
    {
        if (awakenResult.isSuccess)
            AppSound.PlayUISound(UIEffectSound.PlayerAwaken_Success);
        else
            AppSound.PlayUISound(UIEffectSound.PlayerAwaken_Fail);
    }

    private void SetActiveCard(bool isActive)
    {
        if (null != uiPrevCard)
            uiPrevCard.SetActive(isActive);

        if (null != uiMatrialCard)
            uiMatrialCard.SetActive(isActive);
    }
    
    /// <summary>
    /// Called by the animation checker when the effect ends. It applies the limit-break look to the
    /// resulting card and shows its enchant, then hides the previous and material cards so only the
    /// result remains.
    /// </summary>
    public void SetEndAnimation()
    {
        if (null != uiCurrCard)
        {
            uiCurrCard.SetLimitBreak();
            uiCurrCard.SetEnchantActiveForEffect(true);
        }

        SetActiveCard(false);
    }

    [Serializable]
    public class AuctionInfo
    {
        [SerializeField]
        private UILabel label_Desc;
        [SerializeField]
        private UILabel label_Price;

        public void Init()
        {
            UIUtil.SetLabel(label_Desc, StringMsg.PlayerComposeResult_AuctionPrice);
            UIUtil.SetColor(label_Desc, ContentsColorTBL.GetColor(ContentsColorTBL.Type.DeclineText));
        }

        /// <summary>
        /// Shows the price of the player after awakening as money text.
        /// </summary>
        public void Apply(Net.PlayerAwakenResultInfo awakenResult)
        {
            if (awakenResult == null || awakenResult.isValid == false)
                return;

            UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(awakenResult.currBase.price));
        }
    }

    [Serializable]
    public class EnchantIconGroupUI
    {
        [SerializeField]
        private Unit.PlayerBaseUI unit_PrevGroup;
        [SerializeField]
        private Unit.PlayerBaseUI unit_CurrGroup;

        /// <summary>
        /// Splits the result into previous and current player; a null or invalid result changes
        /// nothing.
        /// </summary>
        public void Apply(Net.PlayerAwakenResultInfo awakenResult)
        {
            if (awakenResult == null || awakenResult.isValid == false)
                return;

            Apply(awakenResult.prevBase, awakenResult.currBase);
        }

        /// <summary>
        /// Each side is applied on its own; a missing widget is skipped.
        /// </summary>
        public void Apply(PlayerBase prevBase, PlayerBase CurrBase)
        {
            if (null != unit_PrevGroup)
                unit_PrevGroup.Apply(prevBase);

            if (null != unit_CurrGroup)
                unit_CurrGroup.Apply(CurrBase);
        }

    }
}
