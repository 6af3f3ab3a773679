/*
 * Hosts seven auction filter popups and opens them one type at a time. Init registers each
 * serialized popup in its own slot indexed by AuctionPopType, subscribes to each popup's click
 * event and hides the group. Clicks come back through the private handlers to the matching public
 * delegate. Open shows the group, hides every slot, records openType and lets the chosen popup's
 * Apply display the given terms. Refresh repeats that Apply for the recorded type without hiding
 * anything.
 */
using Manage;
using Unit;
using System;
using UnityEngine;

public class AuctionFilterPopGroupUI : UIManager
{
    /// <summary>
    /// Each member's int value is its slot index, from 0 to 6; Max is 7, the same as the slot count
    /// passed to NewBases.
    /// </summary>
    public enum AuctionPopType  
    { 
        PlayerStatus = 0, Pitch, PitcherHand, BatterHand, Position, Foreigner, SpecialMotion, Max 
    }

    public Action<PlayerAddStat>                onStatusType;
    public Action<PlayerDefinePitch.PitchDetailType>onDetailPitchType;
    public Action<PlayerPitcherHand>            onPitcherHandType;
    public Action<PlayerHand>                   onBatterHandType;
    public Action<PlayerPosition>               onPositionType;
    public Action<PlayerFilter.CheckType>       onForeignerType;
    public Action<PlayerFilter.CheckType>       onSpecialmotionType;

    [SerializeField]    AuctionFilterStatusPopUI        uiStatusPop;            // 전력
    [SerializeField]    AuctionFilterPitchPopUI         uiPitchPop;             // 전매구종
    [SerializeField]    AuctionFilterPitcherHandPopUI   uiPitcherHandPop;       // 피처
    [SerializeField]    AuctionFilterBatterHandPopUI    uiBatterHandPop;        // 타자
    [SerializeField]    AuctionFilterPositionPopUI      uiPositionPop;         // 포지션
    [SerializeField]    AuctionFilterForeignerPopUI     uiForeignerPop;         // 외국인 혼혈
    [SerializeField]    AuctionFilterSpecialmotionPopUI uiSpecialmotionPop;     // 특정행동

    #region property

    public AuctionPopType    openType { get; private set; }

    #endregion

    #region Life Cycle

    public override void Init()
    {
        // Makes seven slots, one for each AuctionPopType below Max, and is called before
        // base.Init.
        NewBases(7);

        base.Init();

        // Each Active call registers a serialized popup at its type's index, so these calls must
        // stay in step with the enum values.
        Active<AuctionFilterStatusPopUI>(    (int)AuctionPopType.PlayerStatus,  new UIResc(uiStatusPop),            null, true, false);
        Active<AuctionFilterPitchPopUI>(     (int)AuctionPopType.Pitch,         new UIResc(uiPitchPop),             null, true, false);
        Active<AuctionFilterPitcherHandPopUI>((int)AuctionPopType.PitcherHand,  new UIResc(uiPitcherHandPop),      null, true, false);
        Active<AuctionFilterBatterHandPopUI>((int)AuctionPopType.BatterHand,    new UIResc(uiBatterHandPop),        null, true, false);
        Active<AuctionFilterPositionPopUI>(  (int)AuctionPopType.Position,      new UIResc(uiPositionPop),          null, true, false);
        Active<AuctionFilterForeignerPopUI>( (int)AuctionPopType.Foreigner,     new UIResc(uiForeignerPop),         null, true, false);
        Active<AuctionFilterSpecialmotionPopUI>((int)AuctionPopType.SpecialMotion, new UIResc(uiSpecialmotionPop),    null, true, false);

        // The null checks let a missing popup leave its delegate unwired without stopping the
        // others.
        if (null != uiStatusPop)
        {
            uiStatusPop.onClickType = OnStatusType;
        }

        if (null != uiPitchPop)
        {
            uiPitchPop.onClickType = OnDetailPitchType;
        }

        if (null != uiPitcherHandPop)
        {
            uiPitcherHandPop.onClickType = OnPitcherHandType;
        }

        if (null != uiBatterHandPop)
        {
            uiBatterHandPop.onClickType = OnBatterHandType;
        }

        if (null != uiPositionPop)
        {
            uiPositionPop.onClickType = OnPositionType;
        }

        if (null != uiForeignerPop)
        {
            uiForeignerPop.onClickType = OnForeignerType;
        }

        if (null != uiSpecialmotionPop)
        {
            uiSpecialmotionPop.onClickType = OnSpecialmotionType;
        }

        // The group starts hidden until Open is called.
        SetActive(false);
    }

    /// <summary>
    /// Closing cannot fail here, so true is returned after the group is hidden.
    /// </summary>
    public override bool Shuts()
    {
        Close();
        return true;
    }

    #endregion

    #region Apply

    private void Apply(PlayerFilterTerms terms, AuctionPopType type)
    {
        // openType is recorded even for Max, which applies nothing, so a later Refresh targets the
        // same type.
        openType = type;

        switch(type)
        {
        case AuctionPopType.PlayerStatus:
            SetStatus(terms);
            break;

        case AuctionPopType.Pitch:
            SetPitch(terms);
            break;

        case AuctionPopType.PitcherHand:
            SetPitchHand(terms);
            break;

        case AuctionPopType.BatterHand:
            SetBatterHand(terms);
            break;

        case AuctionPopType.Position:
            SetPostion(terms);
            break;

        case AuctionPopType.Foreigner:
            SetForeigner(terms);
            break;

        case AuctionPopType.SpecialMotion:
            SetSpecialmotion(terms);
            break;

        case AuctionPopType.Max:
            break;
        }
    }
    #endregion

    #region calback
    public void Open(PlayerFilterTerms terms, AuctionPopType type)
    {
        // SetActiveAll(false) hides every slot first. The pitch, hand and foreigner popups call
        // SetActive(true) in their own Apply, so the requested one comes back.
        SetActive(true);
        SetActiveAll(false);

        Apply(terms, type);
    }

    public void Close()
    {
        SetActive(false);
    }

    /// <summary>
    /// Before any Open, openType is PlayerStatus, the enum default of 0.
    /// </summary>
    public void Refresh(PlayerFilterTerms terms)
    {
        Apply(terms, openType);
    }

    /// <summary>
    /// Each handler below forwards a popup's click to its public delegate only when a listener is
    /// set.
    /// </summary>
    private void OnStatusType(PlayerAddStat type)
    {
        if (onStatusType != null)
            onStatusType(type);
    }

    private void OnDetailPitchType(PlayerDefinePitch.PitchDetailType type)
    {
        if (onDetailPitchType != null)
            onDetailPitchType(type);
    }

    private void OnPitcherHandType(PlayerPitcherHand type)
    {
        if (onPitcherHandType != null)
            onPitcherHandType(type);
    }

    private void OnBatterHandType(PlayerHand type)
    {
        if (onBatterHandType != null)
            onBatterHandType(type);
    }

    private void OnPositionType(PlayerPosition type)
    {
        if (onPositionType != null)
            onPositionType(type);
    }

    private void OnForeignerType(PlayerFilter.CheckType type)
    {
        if (onForeignerType != null)
            onForeignerType(type);
    }

    private void OnSpecialmotionType(PlayerFilter.CheckType type)
    {
        if (onSpecialmotionType != null)
            onSpecialmotionType(type);
    }


    /// <summary>
    /// The status and pitch cases read a member of terms directly, so terms must not be null for
    /// them. The other cases pass the whole terms, and the hand and foreigner popups ignore null.
    /// </summary>
    private void SetStatus(PlayerFilterTerms terms)
    {
        if (null != uiStatusPop)
            uiStatusPop.Apply(terms.statusTerms);
    }

    private void SetPitch(PlayerFilterTerms terms)
    {
        if (null != uiPitchPop)
            uiPitchPop.Apply(terms.pitchTerms);
    }

    private void SetPitchHand(PlayerFilterTerms terms)
    {
        if (null != uiPitcherHandPop)
            uiPitcherHandPop.Apply(terms);
    }

    private void SetBatterHand(PlayerFilterTerms terms)
    {
        if (null != uiBatterHandPop)
            uiBatterHandPop.Apply(terms);
    }  

    private void SetPostion(PlayerFilterTerms terms)
    {
        if (null != uiPositionPop)
            uiPositionPop.Apply(terms);
    }

    private void SetForeigner(PlayerFilterTerms terms)
    {
        if (null != uiForeignerPop)
            uiForeignerPop.Apply(terms);
    }

    private void SetSpecialmotion(PlayerFilterTerms terms)
    {
        if (null != uiSpecialmotionPop)
            uiSpecialmotionPop.Apply(terms);
    }


    #endregion

}
