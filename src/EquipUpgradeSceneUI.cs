/*
 * Hosts the upgrade screen's tab bar and three panels (enchant, combine, tuning), each created
 * once in Init in the slot numbered by UpgradeUI. OnChangeTab shows only the panel matching the
 * tab and refreshes it; the tab bar's own clicks call back into it. Each panel's request callback
 * passes through a private relay to a public action set by the owning scene, and a null action
 * drops the request.
 */
using UnityEngine;


public class EquipUpgradeSceneUI : UIManager
{
  /// <summary>
  /// Values are both slot indices for NewBases and Active and tab IDs; TabUI is 0, so the tab bar's
  /// toggle index is the value minus one, and Max (4) sizes the slot array.
  /// </summary>
  public enum UpgradeUI
  {
    TabUI = 0,
    EnchantUI,    // 장비 강화 
    CombineUI,    // 장비 조합
    EquipTuning,  // 장비 튜닝
    Max,
  }

  EquipUpgradeTabUI uiTab = null;
  EquipEnchantUI uiEquipEnchant = null;
  EquipCombineUI uiEquipCombine = null;
  EquipTuningUI uiEquipTuning = null;

  public System.Action<System.Collections.Generic.List<int>> onClickCombine;  // uIDs
  public System.Action<int, System.Collections.Generic.List<int>, System.Collections.Generic.List<ItemData>, System.Collections.Generic.List<ItemData>> onClickExpup; // 강화 수행 요청
  public System.Action<int, System.Collections.Generic.List<Net.GProtocol.TranscendItemInfo>> onEquipTranscend;  // 트랜센드 요청
  public System.Action<int, int> onEquipTuning;

  public override void Init()
  {
    // Slots are allocated before base.Init and before the Active calls that fill them.
    NewBases((int)UpgradeUI.Max);

    base.Init();

    uiTab = Active<EquipUpgradeTabUI>((int)UpgradeUI.TabUI, new UIResc("EquipUpgradeTabUI"), null);
    if (uiTab != null)
    {
      uiTab.onChangeTab = OnChangeTab;
    }

    uiEquipEnchant = Active<EquipEnchantUI>((int)UpgradeUI.EnchantUI, new UIResc("EquipEnchantUI"), null);
    if (uiEquipEnchant != null)
    {
      // Enchant starts visible and the others hidden; the OnChangeTab call at the end of Init sets
      // the final state.
      uiEquipEnchant.SetActive(true);
      uiEquipEnchant.Apply();
      uiEquipEnchant.onEquipExpup = OnEquipExpup;
      uiEquipEnchant.onEquipTransend = OnEquipTranscend;
    }


    uiEquipCombine = Active<EquipCombineUI>((int)(UpgradeUI.CombineUI), new UIResc("EquipCombineUI"), null);
    if (uiEquipCombine != null)
    {
      uiEquipCombine.SetActive(false);
      uiEquipCombine.Apply();
      uiEquipCombine.onClickCombine = OnClickCombine;
    }

    uiEquipTuning = Active<EquipTuningUI>((int)(UpgradeUI.EquipTuning), new UIResc("EquipTuningUI"), null);
    if (uiEquipTuning != null)
    {
      uiEquipTuning.SetActive(false);
      uiEquipTuning.Apply();
      uiEquipTuning.onEquipTuning = OnEquipTuning;
    }

    OnChangeTab((int)UpgradeUI.EnchantUI);
  }

  public override void Clear()
  {    
    base.Clear();
  }

  public void Apply()
  {
    // Apply always returns to the enchant tab, whereas Refresh keeps the tab currently recorded on
    // uiTab.
    OnChangeTab((int)UpgradeUI.EnchantUI);
    if (uiEquipEnchant != null)
    {
      uiEquipEnchant.Apply();
    }
    if( uiEquipTuning != null)
    {
      uiEquipTuning.Apply();
    }
    if (uiEquipCombine != null)
    {
      uiEquipCombine.Apply();
    }
  }

  public void Refresh()
  {
    OnChangeTab(uiTab.currentTab);
    if (uiEquipEnchant != null)
    {
      uiEquipEnchant.Apply();
    }
    if (uiEquipTuning != null)
    {
      uiEquipTuning.Apply();
    }
    if (uiEquipCombine != null)
    {
      uiEquipCombine.Apply();
    }
  }

  public void OnCombinePlay( EquipBase equipData )
  {
    if (uiEquipCombine != null)
    {
      uiEquipCombine.OnCombinePlay(equipData);
    }
  }

  void OnChangeTab( int tab )
  {
    if (uiTab != null)
    {
      uiTab.Apply((UpgradeUI)tab);
    }

    // Exactly one panel is active for tabs 1–3; for example, tab 2 (CombineUI) shows only the
    // combine panel. Tab 0 hides all three.
    uiEquipEnchant.SetActive((int)UpgradeUI.EnchantUI == tab ? true : false);
    uiEquipTuning.SetActive((int)UpgradeUI.EquipTuning == tab ? true : false);
    uiEquipCombine.SetActive((int)UpgradeUI.CombineUI == tab ? true : false);

    // Reads uiTab.currentTab rather than tab; uiTab.Apply has just set the two to the same value.
    switch ((UpgradeUI)uiTab.currentTab)
    {
      case UpgradeUI.EnchantUI:
        uiEquipEnchant.Refresh();
        break;

      case UpgradeUI.CombineUI:
        uiEquipCombine.Refresh();
        break;

      case UpgradeUI.EquipTuning:
        uiEquipTuning.Refresh();
        break;
    }
  }

  void OnClickCombine( System.Collections.Generic.List<int> uIDs )
  {
    if( onClickCombine != null )
    {
      onClickCombine(uIDs);
    }
  }

  void OnEquipExpup( int eqUID, System.Collections.Generic.List<int> matEquipUIDs, System.Collections.Generic.List<ItemData> itemDatas, System.Collections.Generic.List<ItemData> packDatas)
  {
    if( onClickExpup != null )
    {
      onClickExpup(eqUID, matEquipUIDs, itemDatas, packDatas);
    }
  }

  void OnEquipTranscend(int eqUID, System.Collections.Generic.List<Net.GProtocol.TranscendItemInfo> matItemList)
  {
    if (null != onEquipTranscend)
    {
      onEquipTranscend(eqUID, matItemList);
    }
  }

  void OnEquipTuning( int eqUID, int tuningID )
  {
    if( null != onEquipTuning )
    {
      onEquipTuning(eqUID, tuningID);
    }  
  }
}
