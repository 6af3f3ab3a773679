/*
 * Runs the modal box that upgrades one piece of equipment and switches between an exp-up panel and
 * a transcend panel. Open activates the box through MainUI and calls Apply, which picks the panel
 * from the equipment's transcend flag and fills the header; Open then stores the exp-up and
 * transcend handlers. Panel clicks come back through OnEquipExpup and OnEquipTranscend and leave
 * through those handlers. After a result, the static Refresh finds the open instance, and
 * RefreshUI shows the upgrade effect and updates the title, button and event text.
 * OnEndUpgradeEffect shows the success message and closes the box when the shared isTranscend
 * field is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using static Net.GProtocol;

public class EquipItemUpgradeBoxUI : UIBase
{
    public EquipExpUpHelper helper;

    public System.Action<int, List<int>> onEnchant;
    public System.Action<int, List<int>, List<ItemData>, List<ItemData>> onExpup;
    public System.Action<int, List<TranscendItemInfo>> onTranscend;
    public System.Action<EquipUpgrade.SetInfo> onSelectEquip;

    private BoxBaseFrameUI uiBoxFrame;
    [SerializeField]    private Unit.StringUIs  stringUIs;
    [SerializeField]    private Unit.ItemUnitUX uiItemUnit;
    [SerializeField]    private UILabel         label_ItemName;
    [SerializeField]    private UILabel         label_ItemStat;
    [SerializeField]    private GameObject      goEffTuning;
    [SerializeField]    private GameObject      goEventInfo;
    [SerializeField]    private UILabel         label_EventDesc;
    [SerializeField]    private UIButton        button_Apply;
    [SerializeField]    private UILabel         label_Apply;
    [SerializeField]    private GameObject      goEffApply;
    [SerializeField]    private Animation       ani_EffUpgrade;    
    [SerializeField]    private EquipExpEnchantInfoUI enchantUI;
    [SerializeField]    private EquipTranscendInfoUI transcendUI;

    /// <summary>
    /// Selects the title and button string and decides whether OnEndUpgradeEffect closes the box;
    /// Apply sets it and RefreshUI recomputes it.
    /// </summary>
    private bool isTranscend = false;

    /// <summary>
    /// Only onExpup and onTranscend are assigned here, and onEnchant stays as it was. Apply runs
    /// before the handlers are stored, which works because Apply raises none of them. Returns null
    /// when MainUI yields no instance.
    /// </summary>
    public static EquipItemUpgradeBoxUI Open(EquipBase data, System.Action<int, List<int>, List<ItemData>, List<ItemData>> _onExpup, System.Action<int, List<TranscendItemInfo>> onTranscend)
    {        
        EquipItemUpgradeBoxUI equipItemUpgradeBox = MainUI.ActiveUI<EquipItemUpgradeBoxUI>(UI.EquipItemUpgradeBoxUI, new UIResc("BoxUI/EquipItemUpgradeBox/EquipItemUpgradeBoxUI"), true, false);
        if (equipItemUpgradeBox != null)
        {
            equipItemUpgradeBox.Apply(data, (data.isTranscend) ? true : false);
            equipItemUpgradeBox.onExpup = _onExpup;
            equipItemUpgradeBox.onTranscend = onTranscend;
            equipItemUpgradeBox.SetActive(true);
        }

        return equipItemUpgradeBox;
    }

    /// <summary>
    /// Returns early unless the box is active, so callers can invoke it after each result whether
    /// or not the box is open.
    /// </summary>
    public static void Refresh(EquipBase data)
    {
        if(!MainUI.IsActiveUI(UI.EquipItemUpgradeBoxUI))
        {
            return;
        }

        EquipItemUpgradeBoxUI equipItemUpgradeBox = MainUI.GetUI<EquipItemUpgradeBoxUI>(UI.EquipItemUpgradeBoxUI);
        if(equipItemUpgradeBox == null)
        {
            return;
        }
        
        equipItemUpgradeBox.RefreshUI(data);
    }

    public static void Close() 
    {        
        MainUI.InactiveUI<EquipItemUpgradeBoxUI>(UI.EquipItemUpgradeBoxUI);
    }

    public override void Init()
    {
        base.Init();

        SetDefaultUI();
        
        if (uiBoxFrame == null) 
        { 
            uiBoxFrame = gameObject.GetComponent<BoxBaseFrameUI>();
        }        

        uiItemUnit.Init(new UIResc(AppResc.uiItemUnit64EQ), true);

        if (enchantUI != null)
        {
            enchantUI.Init();
            enchantUI.onClickSortOpen = OnClickSortBoxOpen;
            enchantUI.onSortType = OnEquiprSort;
            enchantUI.onClickEnchant = OnEquipEnchant;
            // onSelectEquip is not wired here; Apply wires it only when it chooses the exp-up
            // panel.
            enchantUI.onClickExpup = OnEquipExpup;            
        }

        if (transcendUI != null)
        {
            transcendUI.Init();
            transcendUI.onTranscend = OnEquipTranscend;
        }
    }

    public override void Clear()
    {       
        base.Clear();
    }

    /// <summary>
    /// Sends the shut request through OnClose, so the cancel sound plays and the box is
    /// deactivated.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();

        return true;
    }

    public void Update()
    {
        if (ani_EffUpgrade.isPlaying)
        {
        }
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);
    }

    private void SetDefaultUI()
    {               
    }

    public void Apply(EquipBase data, bool isTranscend)
    {       
        // Both panels must be assigned, or nothing is applied, not even the header.
        if (enchantUI == null || transcendUI == null)
        {
            return;
        }

        this.isTranscend = isTranscend;

        // Only one panel is visible: the exp-up panel when isTranscend is false and the transcend
        // panel when it is true.
        UIUtil.SetActive(enchantUI.gameObject, !isTranscend);
        UIUtil.SetActive(transcendUI.gameObject, isTranscend);

        if (!isTranscend)
        {
            enchantUI.Apply(data);
            // Wired on each exp-up Apply, so the apply effect follows material selection only in
            // exp-up mode.
            enchantUI.onSelectEquip = OnSelectEquip;
        }
        else
        {
            transcendUI.Apply(data);
        }
      
        //장비 강화 or 초월 ==============================
        UIUtil.SetActive(ani_EffUpgrade.gameObject, false);
        UIUtil.SetActive(goEffApply, false);
        //===============================================

        SetTitle();
        // Item info and the tuning effect are set only here and not in RefreshUI, so they keep
        // showing the equipment as it was when the box opened.
        SetUpgradeItemInfo(data);
        SetEffectTuning(data);
        SetEventInfo(data);
        SetButtonInfo();
    }

    public void RefreshUI(EquipBase data)
    {
        // This is the object that OnEndUpgradeEffect later hides; while its animation plays,
        // OnClickApply ignores clicks.
        UIUtil.SetActive(ani_EffUpgrade.gameObject, true);
        // isTranscend first follows the visible panel and is then forced true once exp reaches 100
        // percent. With the exp-up panel visible and expPrecent 100, isTranscend becomes true, no
        // panel is refreshed, the title and button switch to 929159, and OnEndUpgradeEffect closes
        // the box. With expPrecent 60 the exp-up panel refreshes and isTranscend stays false.
        isTranscend = transcendUI.gameObject.activeSelf;
        if (100 <= data.expPrecent)
        {
            isTranscend = true;
        }
        else if (enchantUI.gameObject.activeSelf)
        {
            enchantUI.Refresh();
        }
        else if (transcendUI.gameObject.activeSelf)
        {
            transcendUI.Refresh();
        }

        SetTitle();
        SetButtonInfo();
        SetEventInfo(data);
    }

    private void SetTitle()
    {
        if (uiBoxFrame != null)
        {
            uiBoxFrame.SetTitleString(!isTranscend ? 929158 : 929159);  // 929158:강화,  929159:초월
        }
    }

    private void SetUpgradeItemInfo(EquipBase data)
    {        
        uiItemUnit.Apply(new ItemUnit(data.itemID, 1), false);
        UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(data.itemID), null);

        PlayerEquipData equipData = data.equipData;        
        // Builds one line of bonus stats: positive base stats first, then positive tuning stats,
        // joined by " / ". Base values 5 and 0 plus a tuning value 3 give "name +5 / name +3".
        // With no positive stat the label is empty.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Length = 0;
        for (int i = 0; i < equipData.addStat.Length; i++)
        {
            if (0 < equipData.addStat[i].statValue)
            {
                if (0 < stringBuilder.Length)
                {
                    stringBuilder.Append(" / ");
                }
                stringBuilder.AppendFormat("{0} +{1}", Manage.Utility.GetAddStatName(equipData.addStat[i].statType), equipData.addStat[i].statValue);
            }
        }

        // Tuning stats are read only for tuned equipment.
        if (data.isTuning)
        {
            List<AddStatData> listStat = data.tuningAddStat.listStat;
            for(int i = 0; i < listStat.Count; i++)
            {
                if (0 < listStat[i].statValue)
                {
                    if (0 < stringBuilder.Length)
                    {
                        stringBuilder.Append(" / ");
                    }
                    stringBuilder.AppendFormat("{0} +{1}", Manage.Utility.GetAddStatName(listStat[i].statType), listStat[i].statValue);
                }
            }
        }
        
        UIUtil.SetLabel(label_ItemStat, stringBuilder.ToString(), null);
    }

    private void SetEffectTuning(EquipBase equipBase) 
    {        
        UIUtil.SetActive(goEffTuning, (equipBase != null) ? equipBase.isTuning : false);
    }

    private void SetEventInfo(EquipBase _eqBase)
    {
        bool isTxt = false;
        string strEvnetInfo = string.Empty;

        // The event type comes from the equipment's own transcend flag, not from isTranscend, so
        // it can differ from the mode that RefreshUI forced.
        PeriodEvent _tableData = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(
            (_eqBase.isTranscend == true) ? DynamicEvent.Type.EquipTranscend : DynamicEvent.Type.EquipExpup);

        // When an event row exists, the text gets the raw value and one hundredth of it, so a
        // value of 150 is passed as 150 and 1.5. The panel shows only while IsActive is true, but
        // the text is set either way. Without a row, the panel is hidden and the text is empty.
        if (_tableData != null)
        {
            //현재 이벤트가 실행중인지 확인
            isTxt = _tableData.IsActive();

            //현재 강화 했을때 얻을 수 있는 결과 보여줌
            strEvnetInfo = Manage.Utility.GetStringFormat((_eqBase.isTranscend == true) ? 932144 : 932143, _tableData.value, _tableData.value * 0.01);
        }
        
        UIUtil.SetActive(goEventInfo, isTxt);   //기간 이밴트 설정값 보여줌..
        UIUtil.SetLabel(label_EventDesc, strEvnetInfo);
    }

    private void SetButtonInfo()
    {
        // The button stays enabled in every case; only its label changes with isTranscend.
        UIUtil.SetLabel(label_Apply, !isTranscend ? 929158 : 929159);  // 929158:강화,  929159:초월
        bool isActive = true;

        UIUtil.SetButton(button_Apply, isActive);
    }

//==========================================================================================
// Callback
//==========================================================================================
    public void OnEndUpgradeEffect()
    {
        // Runs when the upgrade effect ends; hiding the animation object lets OnClickApply accept
        // clicks again.
        UIUtil.SetActive(ani_EffUpgrade.gameObject, false);        
        MessageUI.Active(929172);   //강화에 성공했습니다.

        //  강화가 100% 일때 강화 버튼을 누르면 초월창이 뜨고 이때 강화창은 닫혀야 함..
        if (isTranscend) OnClose();
    }

    public void OnSelectEquip(EquipUpgrade.SetInfo info)
    {      
        UIUtil.SetActive(goEffApply, (info.isSelItems) ? true : false);
    }

    public void OnClickReset()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (enchantUI != null)
        {
            enchantUI.OnClickReset();
        }
    }

    public void OnClickSortBoxOpen()
    {
        if (enchantUI != null)
        {
            enchantUI.OnClickSortBoxOpen();
        }
    }

    public void OnEquiprSort(TeamManage.Equip.EquipSortType type)
    {        
        if (enchantUI != null)
        {            
            enchantUI.OnEquiprSort(type);
        }
    }

    public void OnClickApply()
    {
        // Blocks a new request while the effect from the previous one is still playing.
        if (ani_EffUpgrade.isPlaying)
        {
            return;
        }

        AppSound.PlayUISound(UIEffectSound.Ok);

        //========================================================
        //  강화창이거나 재료장착창일 경우
        if (enchantUI.gameObject.activeSelf)
        {
            // The visible panel handles the request; if neither panel is active, the click only
            // plays the sound.
            enchantUI.OnClickExpup();
        }
        //  초월의 경우
        else if (transcendUI.gameObject.activeSelf)
        {
            transcendUI.OnClickTranscend();
        }
    }

    /// <summary>
    /// Open never assigns onEnchant, so it must be set directly on the instance before enchant
    /// requests go out.
    /// </summary>
    public void OnEquipEnchant(int eqUID, List<int> matEquipUIDs)
    {        
        if (onEnchant != null)
        {
            onEnchant(eqUID, matEquipUIDs);
        }
    }
    
    public void OnEquipExpup(int eqUID, List<int> matEquipUIDs, List<ItemData> itemDatas)
    {
        if (onExpup != null)
        {
            // This box always passes the fourth list empty.
            onExpup(eqUID, matEquipUIDs, itemDatas, new List<ItemData>());
        }
    }

    /// <summary>
    /// Reached from the transcend panel's OnClickTranscend with the target's unique ID and its
    /// material list.
    /// </summary>
    public void OnEquipTranscend(int eqUID, List<TranscendItemInfo> srcItems)
    {
        if (onTranscend != null)
        {
            onTranscend(eqUID, srcItems);
        }
    }
}
