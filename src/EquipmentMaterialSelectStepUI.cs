/*
 * Hosts the equipment-material selection step. It owns a player-info panel and a list of
 * selectable equipment, re-raises their events through public callbacks, and shows or hides itself
 * as a state. Init must run first, because it wires each child's callbacks to private relay
 * methods, and each relay fires the matching action here only when a listener is assigned. Apply
 * pushes one PlayerEquipManage.SetInfo and the candidate list into both children. SetSelected can
 * be called later on its own to refresh just the selection. Enter and Exit toggle visibility, and
 * Enter also fires onEnterEvent.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 장비 재료 선택 UI Step
/// </summary>
public class EquipmentMaterialSelectStepUI : UIBase, IState
{
    /// <summary>
    /// Each of these six actions is re-raised from the matching uiPlayerInfo callback wired in
    /// Init; an action left null simply drops the event.
    /// </summary>
    public System.Action<EquipBase> onEquipExpUp;              //< 장비경험치 강화 이벤트
    public System.Action<EquipBase> onEquipTranscend;          //< 장비초월 이벤트
    public System.Action<EquipBase> onEquipTuning;             //< 장비조율 이벤트 
    public System.Action onOnEquip;
    public System.Action<EquipBase> onUnEquip;
    public System.Action onResetDestEquip;

    public System.Action<EquipBase> onSelectEquipMaterial;      //< 장비 재료 선택
    public System.Action onResetEquipMaterial;                  //< 장비 재료 리셋 ( ex: 장비 탈착, 선수 변경)
    public System.Action<EquipBase> onDeleteEquipMaterial;      //< 장비 재료 삭제

    [SerializeField] EquipmentPlayerInfoUI uiPlayerInfo;        //< 선수 정보 및 비교 스탯 UI
    [SerializeField] EquipmentEquipSelectEquipListUI uiEquipList;   //< 선택할 수 있는 장비재료 리스트 UI

    [SerializeField] UIButton button_ShopMove;                      // 재료 장비 구매 버튼

    /// <summary>
    /// Invoked by Enter only after the step has been made active.
    /// </summary>
    public dgOnUIEvent onEnterEvent;

    #region 인터페이스 함수
    public override void Init()
    {
        base.Init();

        if (null != uiPlayerInfo)
        {
            uiPlayerInfo.Init();
            uiPlayerInfo.onEquipExpUp = OnEquipExpUp;
            uiPlayerInfo.onEquipTranscend = OnEquipTranscend;
            uiPlayerInfo.onEquipTuning = OnEquipTuning;
            uiPlayerInfo.onOnEquip = OnEquip;
            uiPlayerInfo.onUnEquip = UnEquip;
            uiPlayerInfo.onResetDestEquip = OnResetChangeDestEquip;
            // The source-slot reset is surfaced as onResetEquipMaterial, because the source slot
            // holds the chosen material; uiEquipList has no reset callback of its own.
            uiPlayerInfo.onResetSrcEquip = OnResetChangeSrcEquip;
        }

        if (null != uiEquipList)
        {
            uiEquipList.Init();
            uiEquipList.onEquipSelect = OnSelectEquipMaterial;
            uiEquipList.onEquipDelete = OnDeleteEquipMaterial;
        }

        UIUtil.SetButton(button_ShopMove, true, 929118);
    }

    /// <summary>
    /// Player card and slots are filled first, then the list is rebuilt from lstData, then
    /// selection is applied to both children. uiPlayerInfo.Apply already runs its own SetSelected,
    /// so the panel's slots and stats are set twice per call.
    /// </summary>
    public void Apply(PlayerEquipManage.SetInfo setInfo, List<EquipBase> lstData)
    {
        SetPlayerInfo(setInfo);
        SetEquipList(setInfo, lstData);
        SetSelected(setInfo);
    }

    /// <summary>
    /// Refreshes only the selection-dependent parts without rebuilding the list. It does not
    /// null-check the two children the way the Set helpers do, so both serialized references must
    /// be assigned.
    /// </summary>
    public void SetSelected(PlayerEquipManage.SetInfo setInfo)
    {
        uiPlayerInfo.SetSelected(setInfo);
        uiEquipList.SetSelected(setInfo);
    }

    #region Button Event
    public void OnClickShopMove()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // 20.11.16 : 재화 장비 상점을 열어주도록 한다.
        ShopPopUp.Open(3, 1);
    }
    #endregion
    #endregion

    #region 비공개 함수
    #region 셋팅 함수
    /// <summary>
    /// 선수 정보 UI를 Apply 시킨다.
    /// </summary>
    /// <param name="setInfo"></param>
    private void SetPlayerInfo(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != uiPlayerInfo) { uiPlayerInfo.Apply(setInfo); }
    }

    /// <summary>
    /// 선택할 수 있는 장비 리스트 UI
    /// </summary>
    /// <param name="setInfo"></param>
    private void SetEquipList(PlayerEquipManage.SetInfo setInfo, List<EquipBase> lstData)
    {
        if (null != uiEquipList) { uiEquipList.Apply(setInfo, lstData); }
    }
    #endregion

    #region Event Functions
    /// <summary>
    /// These relays let the children be wired once in Init while outside listeners are assigned or
    /// replaced later; each checks for null, so an unset action is a no-op.
    /// </summary>
    private void OnEquipExpUp(EquipBase equipBase)
    {
        if (null != onEquipExpUp) { onEquipExpUp(equipBase); }
    }

    private void OnEquipTranscend(EquipBase equipBase)
    {
        if (null != onEquipTranscend) { onEquipTranscend(equipBase); }
    }

    private void OnEquipTuning(EquipBase equipBase)
    {
        if (null != onEquipTuning) { onEquipTuning(equipBase); }
    }

    private void OnEquip()
    {
        if (null != onOnEquip) { onOnEquip(); }
    }

    private void UnEquip(EquipBase equipBase)
    {
        if (null != onUnEquip) { onUnEquip(equipBase); }
    }

    private void OnResetChangeDestEquip()
    {
        if (null != onResetDestEquip) { onResetDestEquip(); }
    }

    private void OnResetChangeSrcEquip()
    {
        if (null != onResetEquipMaterial) { onResetEquipMaterial(); }
    }

    private void OnSelectEquipMaterial(EquipBase _eqBase)
    {
        if (null != onSelectEquipMaterial) { onSelectEquipMaterial(_eqBase); }
    }

    private void OnDeleteEquipMaterial(EquipBase _eqBase)
    {
        if (null != onDeleteEquipMaterial) { onDeleteEquipMaterial(_eqBase); }
    }
    #endregion

    #region Interface Structs
    /// <summary>
    /// The step is shown before onEnterEvent fires, so listeners already see it active.
    /// </summary>
    public void Enter()
    {
        SetActive(true);
        if (null != onEnterEvent) { onEnterEvent(); }
    }

    /// <summary>
    /// This state does no per-frame work.
    /// </summary>
    public void Execute() { }

    /// <summary>
    /// Exit only hides the step; no callback fires on the way out.
    /// </summary>
    public void Exit()
    {
        SetActive(false);
    }
    #endregion
    #endregion
}
