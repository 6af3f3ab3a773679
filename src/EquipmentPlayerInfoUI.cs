/*
 * Shows the selected player's card, two equipment change slots and a row of stat comparison items,
 * and passes slot button events upward. The destination slot holds the player's current item and
 * the source slot holds the picked material. Init builds the card once from a prefab and
 * initializes both slots. It wires their events to relay methods that play the Ok UI sound before
 * re-raising them; reset clicks are relayed without a sound, and each slot's reset goes to its own
 * action. Apply sets the card from SetInfo.selPlayer and then calls SetSelected, which refreshes
 * both slots and every stat item from the same SetInfo.
 */
using UnityEngine;
using System;

/// <summary>
/// 선수 정보 UI (선수 정보, 비교 스탯들)
/// </summary>
public class EquipmentPlayerInfoUI : UIBase
{
    public System.Action<EquipBase> onEquipExpUp;              //< 장비경험치 강화 이벤트
    public System.Action<EquipBase> onEquipTranscend;          //< 장비초월 이벤트
    public System.Action<EquipBase> onEquipTuning;             //< 장비조율 이벤트 

    public System.Action onOnEquip;
    public System.Action<EquipBase> onUnEquip;
    public System.Action onResetDestEquip;
    public System.Action onResetSrcEquip;

    #region SerializeField
    [SerializeField] GameObject cardRoot;
    [SerializeField] PlayerCardUI prefabCard;
    [SerializeField] EquipChangeSlotUI uiEquipChangeSlot_Dest;          //< 선수가 갖고 잇는 장비.
    [SerializeField] EquipChangeSlotUI uiEquipChangeSlot_Src;           //< 선택한 장비 재료.
    [SerializeField] EquipmentPlayerStatItemUI[] uiStatCompares;
    #endregion

    /// <summary>
    /// Created in Init and kept afterwards, so repeated Init calls reuse the same card instead of
    /// building another.
    /// </summary>
    public PlayerCardUI targetCard { get; private set; }

    #region 공개함수
    public override void Init()
    {
        base.Init();

        if (null == targetCard)
        {
            // The card is instantiated under cardRoot from prefabCard; the null guard stops a
            // second Init from spawning a duplicate.
            targetCard = UIUtil.GetPrefab<DualCardItem>(cardRoot, prefabCard);
        }
        // Target 장비 슬롯
        if (null != uiEquipChangeSlot_Dest)
        {
            // The destination slot is initialized with true and the source slot with false. Both
            // slots share the same action handlers except onClickReset, which routes to separate
            // reset actions.
            uiEquipChangeSlot_Dest.Initialize(true);
            uiEquipChangeSlot_Dest.onEquipExpUp = OnEquipExpUp;
            uiEquipChangeSlot_Dest.onEquipTranscend = OnEquipTranscend;
            uiEquipChangeSlot_Dest.onEquipTuning = OnEquipTuning;
            uiEquipChangeSlot_Dest.onEquip = OnEquip;
            uiEquipChangeSlot_Dest.onUnEquip = UnEquip;
            uiEquipChangeSlot_Dest.onClickReset = OnResetChangeDestEquip;
        }

        // 재료 장비 슬롯
        if (null != uiEquipChangeSlot_Src)
        {
            uiEquipChangeSlot_Src.Initialize(false);
            uiEquipChangeSlot_Src.onEquipExpUp = OnEquipExpUp;
            uiEquipChangeSlot_Src.onEquipTranscend = OnEquipTranscend;
            uiEquipChangeSlot_Src.onEquipTuning = OnEquipTuning;
            uiEquipChangeSlot_Src.onEquip = OnEquip;
            uiEquipChangeSlot_Src.onUnEquip = UnEquip;
            uiEquipChangeSlot_Src.onClickReset = OnResetChangeSrcEquip;
        }

        // PlayerStat
        if(null != uiStatCompares && 
           0 < uiStatCompares.Length)
        {
            // Each comparison item receives its array position as its index, starting at 0, so the
            // order of the serialized array decides which index each item gets.
            int i = 0;
            foreach( var stat in uiStatCompares)
            {
                stat.Initialize(i++);
            }
        }
    }

    /// <summary>
    /// 선수 정보 Apply
    /// </summary>
    /// <param name="setInfo"></param>
    public void Apply(PlayerEquipManage.SetInfo setInfo)
    {
        // A null selPlayer leaves the previous card content in place, while SetSelected still runs
        // and refreshes the slots and stats.
        SetPlayerCard(setInfo.selPlayer);
        SetSelected(setInfo);
    }

    public void SetSelected(PlayerEquipManage.SetInfo setInfo)
    {
        SetTargetEquipSlot(setInfo);
        SetMaterialEquipSlot(setInfo);
        SetPlayerStat(setInfo);
    }
    #endregion

    #region 비공개 함수
    private void SetPlayerCard(PlayerBase player)
    {
        if (null == player) return;

        if (null != targetCard) { targetCard.Apply(player); }
    }

    private void SetTargetEquipSlot(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != uiEquipChangeSlot_Dest) { uiEquipChangeSlot_Dest.Apply(setInfo.changeDestEquip); }
    }

    private void SetMaterialEquipSlot(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != uiEquipChangeSlot_Src) { uiEquipChangeSlot_Src.Apply(setInfo.changeSrcEquip); }
    }

    /// <summary>
    /// 플레이어 스탯 정보를 Apply
    /// </summary>
    /// <param name="setInfo"></param>
    private void SetPlayerStat(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != uiStatCompares)
        {
            foreach (var stat in uiStatCompares)
            {
                // Every item compares using the selected player and the chosen material
                // (changeSrcEquip); the destination equipment is not passed to them.
                stat.Apply(setInfo.selPlayer, setInfo.changeSrcEquip);
            }
        }
    }
    #endregion


    #region Event Functions
    /// <summary>
    /// Each of the five action relays plays the Ok sound before forwarding, even when no outer
    /// listener is assigned.
    /// </summary>
    private void OnEquipExpUp(EquipBase equipBase)
    {
        // 효과음 - 획득 강조형(강)
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onEquipExpUp) { onEquipExpUp(equipBase); }
    }

    private void OnEquipTranscend(EquipBase equipBase)
    {
        // 효과음 - 획득 강조형(강)
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onEquipTranscend) { onEquipTranscend(equipBase); }
    }

    private void OnEquipTuning(EquipBase equipBase)
    {
        // 효과음 - 획득 강조형(강)
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onEquipTuning) { onEquipTuning(equipBase); }
    }

    private void OnEquip()
    {
        // 효과음 - 획득 강조형(강)
        AppSound.PlayUISound(UIEffectSound.Ok);
        
        if (null != onOnEquip) { onOnEquip(); }
    }

    private void UnEquip(EquipBase equipBase)
    {
        // 효과음 - 획득 강조형(강)
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onUnEquip) { onUnEquip(equipBase); }
    }

    /// <summary>
    /// Reset relays play no sound, unlike the action relays above.
    /// </summary>
    private void OnResetChangeDestEquip()
    {
        if (null != onResetDestEquip) { onResetDestEquip(); }
    }

    private void OnResetChangeSrcEquip()
    {
        if (null != onResetSrcEquip) { onResetSrcEquip(); }
    }
    #endregion
}
