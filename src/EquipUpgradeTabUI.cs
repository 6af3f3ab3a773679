/*
 * Tab bar with three toggles for enchant, combine and tuning. A click goes through OnChangeTab,
 * which plays a sound, ignores clicks while disabled or on the tab already selected, records the
 * new tab and notifies onChangeTab. Apply sets the tab from code and turns on the matching toggle
 * without notifying.
 */
using UnityEngine;


public class EquipUpgradeTabUI : UIBase
{
  public int currentTab { get; private set; }
  public dgOnIndexEvent onChangeTab;

  [SerializeField] private UIToggleEx[] uiToggleTab;

  [SerializeField] private UILabel[] uiToggleTitle;

  public override void Init()
  {
    base.Init();

    SetTitleTabText();
  }

  public override void Clear()
  {
    base.Clear();
  }

  public void Apply( EquipUpgradeSceneUI.UpgradeUI eKind )
  {
    currentTab = (int)eKind;

    if (uiToggleTab != null)
    {
      // The toggle index is the enum value minus one: EnchantUI 1→0, CombineUI 2→1, EquipTuning
      // 3→2. The toggle is set only when it is not already on.
      if (uiToggleTab[((int)eKind - 1)].value == true)
      {
        return;
      }
      uiToggleTab[((int)eKind - 1)].value = true;
    }
  }

  /// <summary>
  /// Captions are read from the string table by ID, in the same order as the toggles.
  /// </summary>
  void SetTitleTabText()
  {
    // 장비 강화
    SetTitleLabel(uiToggleTitle[0], 929147);
    // 세트 조합
    SetTitleLabel(uiToggleTitle[1], 929148);
    // 장비 튜닝
    SetTitleLabel(uiToggleTitle[2], 932521);
  }
  
  void SetTitleLabel(UILabel ui, int stringID)
  {
    UIUtil.SetLabel(ui, stringID);
  }

  #region EVENT PROC
  public void OnClickEnchantTab()
  {
    OnChangeTab((int)EquipUpgradeSceneUI.UpgradeUI.EnchantUI);
  }

  public void OnClickCombineTab()
  {
    OnChangeTab((int)EquipUpgradeSceneUI.UpgradeUI.CombineUI);
  }

  public void OnClickTuningTab()
  {
    OnChangeTab((int)EquipUpgradeSceneUI.UpgradeUI.EquipTuning);
  }

  void OnChangeTab(int tab)
  {
    // The sound plays before the checks, so it is heard even when the click is then ignored.
    AppSound.PlayUISound(UIEffectSound.MenuSelect);

    if (false == enabled)
      return;

    if (currentTab == tab)
      return;

    currentTab = tab;

    if (onChangeTab != null)
    {
      onChangeTab(tab);
    }
  }
  #endregion
}
