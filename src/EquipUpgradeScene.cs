/*
 * Scene state for the equipment upgrade screen. Enter shows the bottom bar and the upgrade UI,
 * calls its Apply, and wires the UI's four request callbacks to handlers that each send the
 * matching network request through sceneProtocol. Exit drops the UI reference and hides the UI.
 * Refresh and OnCombinePlay pass later updates on to the UI.
 */
using UnityEngine;

using static Net.GProtocol;

// 장비 강화 씬(장비 정보 화면)
public class EquipUpgradeScene : TeamManageSubScene, EquipManageScene.IRefresh
{
  public EquipUpgradeSceneUI uiUpgradeScene { get; private set; }

  public EquipUpgradeScene(TeamManageScene root, bool bRootScene, bool bBackScene)
  :base(root, TeamManageSubScene.Type.EquipUpgrade, bRootScene, bBackScene)
  {}

  public override void	Enter()
  {
    base.Enter();
    // The bottom bar is given the name of the EquipManage sub-scene type, not this scene's own
    // type.
    MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(TeamManageSubScene.Type.EquipManage));

    AppScene.Change((int)sceneType);

    uiUpgradeScene = sceneUI.ActiveEquipUpgradeSceneUI();

    if( null != uiUpgradeScene )
    {
      uiUpgradeScene.Apply();
      // Assigned with "=", so these replace any handlers from an earlier Enter rather than adding
      // to them.
      uiUpgradeScene.onClickCombine = OnClickCombine;
      uiUpgradeScene.onClickExpup = OnEquipExpup;
      uiUpgradeScene.onEquipTranscend = OnEquipTranscend;
      uiUpgradeScene.onEquipTuning = OnEquipTuning;
    }
  }
  public override void Exit()
  {
    if ( null != uiUpgradeScene )
    {
      // The reference is cleared before the UI is hidden, so a Refresh arriving after Exit does
      // nothing.
      uiUpgradeScene = null;
      sceneUI.InactiveEquipUpgradeSceneUI();
    }
    base.Exit();
  }
  public override void Adjust()
  {
    
  }

  public void Refresh()
  {
    if( uiUpgradeScene != null )
    {
      uiUpgradeScene.Refresh();
    }
  }

  void OnClickCombine( System.Collections.Generic.List<int> _uIDs)
  {
    // Copies the list into an array in the same order, since the mix request takes int[].
    int[] combineMatIds = new int[_uIDs.Count];
    for(int i = 0 ; i < _uIDs.Count; ++i)
      combineMatIds[i] = _uIDs[i];
    sceneProtocol.OnSend_R_EQUIP_ITEM_MIX(combineMatIds);
  }

  public void OnCombinePlay( EquipBase equipData )
  {
    uiUpgradeScene.OnCombinePlay(equipData);
  }
  public void OnCombinePlay( int equipUID )
  {
    // Looks the item up by unique ID; an unknown ID leaves the UI untouched.
    EquipBase equip = equipMgr.FindEquip(equipUID);
    if (equip != null)
    {
      uiUpgradeScene.OnCombinePlay(equip);
    }
  }

  void OnEquipExpup( int eqUID, System.Collections.Generic.List<int> matEquipUIDs, System.Collections.Generic.List<ItemData> itemDatas, System.Collections.Generic.List<ItemData> packDatas)
  {
    sceneProtocol.OnSend_R_EQUIP_EXPUP(eqUID, matEquipUIDs, itemDatas, packDatas);
  }

  void OnEquipTranscend(int eqUID, System.Collections.Generic.List<TranscendItemInfo> srcItems)
  {
    sceneProtocol.OnSend_R_EQUIP_ENCHANT(eqUID, srcItems);
  }

  void OnEquipTuning(int eqUID, int tuningID)
  {
    sceneProtocol.OnSend_R_EQUIP_TUNING(eqUID, tuningID);
  }
}
