/*
 * Hosts an enchant and exp-up panel and relays its events. Init wires the child panel's sort,
 * enchant, exp-up and selection callbacks to this component's handlers. Those handlers either pass
 * sort calls back into the panel or raise onEnchant and onExpup for the owner. Apply shows the
 * panel only in equipment mode and hands it the equipment; card-pack mode applies nothing. Init
 * must run before Apply, because it sets the mode that SetActiveMode reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipExpupEquipitemUI : UIBase
{
    public enum ExpupModeType { 
        EquipItem,
        CardPack,
    }
    /// <summary>
    /// Assigned only in Init within this class, so after Init it reads EquipItem.
    /// </summary>
    public ExpupModeType expupTyp { get; private set; }
    public bool isEquipItemMode
    {
        get
        {
            return expupTyp == ExpupModeType.EquipItem;
        }
    }
    public bool isCardPackMode
    {
        get
        {
            return expupTyp == ExpupModeType.CardPack;
        }
    }

    /// <summary>
    /// Raised with the target equipment UID and the material equipment UIDs; while it is null,
    /// enchant clicks go nowhere.
    /// </summary>
    public System.Action<int, List<int>> onEnchant;
    public System.Action<int, List<int>, List<ItemData>> onExpup;

    [SerializeField]    private EquipExpEnchantInfoUI enchantUI;

    
    
//==========================================================================================
// UX
//==========================================================================================
    public override void Init()
    {
        base.Init();
        // Reset before the wiring so that a later Apply starts in equipment mode.
        expupTyp = ExpupModeType.EquipItem;              
        
        // Wiring is skipped when no panel is assigned, but Apply and SetActiveMode still need
        // enchantUI set.
        if (enchantUI != null)
        {
            enchantUI.Init();
            enchantUI.onClickSortOpen = OnClickSortBoxOpen;
            enchantUI.onSortType = OnEquiprSort;
            enchantUI.onClickEnchant = OnEquipEnchant;
            enchantUI.onClickExpup = OnEquipExpup;
            enchantUI.onSelectEquip = OnSelectEquip;
        }
    }
        
    public void Refresh(EquipBase eqBase)
    {        
    }
    
//==========================================================================================
// Function
//==========================================================================================
    public void Apply(EquipBase eqBase)
    {
        SetActiveMode();

        switch (expupTyp)
        {
        case ExpupModeType.EquipItem:
            enchantUI.Apply(eqBase);
            break;
        case ExpupModeType.CardPack:
            break;
        }
    }

    private void SetActiveMode()
    {
        // The panel is hidden whenever the mode is not EquipItem, so CardPack mode shows nothing.
        enchantUI.SetActive(isEquipItemMode);
    }

//==========================================================================================
// Event
//==========================================================================================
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

    public void OnEquipEnchant(int eqUID, List<int> matEquipUIDs)
    {        
        if (onEnchant != null)
        {
            onEnchant(eqUID, matEquipUIDs);
        }
    }

    /// <summary>
    /// Passes the panel's three arguments through unchanged, without adding the fourth list that
    /// the upgrade box adds.
    /// </summary>
    public void OnEquipExpup(int eqUID, List<int> matEquipUIDs, List<ItemData> itemDatas)
    {
        if (onExpup != null)
        {
            onExpup(eqUID, matEquipUIDs, itemDatas);
        }
    }
    public void OnSelectEquip(EquipUpgrade.SetInfo info)
    {        
    }
}
