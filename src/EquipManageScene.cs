/*
 * Runs the equipment management screen as one sub-scene of the team management scene, with its own
 * state manager over three child sub-scenes: player equipment, equipment upgrade and team uniform.
 * Enter connects the tab UI to ChangePage, opens the first page based on the parent's current
 * scene, and requests lobby info. Exit undoes that setup. Back handling, Adjust, Refresh and the
 * combine effect are passed only to the current child, so each does nothing when that child is
 * missing or is not of the needed type.
 */
using UnityEngine;
using System.Collections.Generic;

using Manage;
using TeamManage;
using TeamManage.Equip; 

public class EquipManageScene : TeamManageSubScene
{
	/// <summary>再描画可能なサブシーン</summary>
	public interface IRefresh
	{
		void Refresh();
	}

	/// <summary>コンストラクタ</summary>
	public EquipManageScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, TeamManageSubScene.Type.EquipManage, bRootScene, bBackScene)
	{
		subSceneMgr = new TStateManager<TeamManageSubScene.Type>(null);
		subSceneMgr.Add(TeamManageSubScene.Type.PlayerEquip,  new PlayerEquipmentScene(root, false, false));
		subSceneMgr.Add(TeamManageSubScene.Type.EquipUpgrade, new EquipUpgradeScene(root, false, false));
		subSceneMgr.Add(TeamManageSubScene.Type.TeamUniform,  new TeamUniformEquipmentScene(root, false, false));
	}

	#region Properties

	public EquipManageSceneUI     uiEquipManage { get; private set; }

	/// <summary>サブシーン管理</summary>
	public TStateManager<TeamManageSubScene.Type> subSceneMgr { get; private set; }

	#endregion


	/// <summary>
	/// 装備マネージャーシーン起動
	/// </summary>
	public override void Enter()
	{
		base.Enter();

		MainBottomUI.Active(MainBottomUI.Type.Default,
		                    TeamManage.Utility.GetCurrSceneName(sceneType),
		                    null, -1, false);

		// Registered under the same key that Exit removes, so a shop-close refresh re-runs Adjust
		// on the current child only while this scene is entered.
		RefreshUI.Register("EquipManageScene", RefreshType.Shop_Close, Adjust, false);

		uiEquipManage = sceneUI.ActiveEquipManageUI();

		if( null != uiEquipManage ) {
			uiEquipManage.onChange = ChangePage;
		}

		// 現在のシーンに応じて初期ページを決定する
		switch (sceneMgr.currentScene)
		{
			case TeamManageSubScene.Type.EquipManage :
				ChangePage(11);
				break;

			case TeamManageSubScene.Type.PlayerEquip :
				ChangePage(11);
				break;

			case TeamManageSubScene.Type.EquipUpgrade :
				ChangePage(12);
				break;

			case TeamManageSubScene.Type.TeamUniform :
				ChangePage(13);
				break;
		}

		sceneProtocol.OnSend_R_MANAGE_LOBBY_INFO();
	}


	/// <summary>
	/// 装備マネージャーシーン終了
	/// </summary>
	public override void Exit()
	{
		// The child manager moves to Lobby before the tab UI is released and the refresh key
		// removed; the base exit runs last.
		subSceneMgr.ChangeState(TeamManageSubScene.Type.Lobby, true);

		uiEquipManage = null;
		sceneUI.InactiveEquipManageUI();

		RefreshUI.Remove("EquipManageScene");

		base.Exit();
	}


	/// <summary>※スーパークラスのOnBack()オーバーライド
	/// return:バックアクションを終えたか否か。
	///	true:バックしたい処理を行った。false:バックしたくない。
	/// </summary>
	public override bool OnBack()
	{
		TeamManageSubScene subScene = subSceneMgr.currentObject as TeamManageSubScene;

		// Returns true only when a current child exists and reports that it handled the back
		// action; otherwise the caller may go back itself.
		if (subScene != null && subScene.OnBack())
		{
			return true;
		}

		return false;
	}


	/// <summary>現在のサブシーンを調整する</summary>
	public override void Adjust()
	{
		TeamManageSubScene subScene = subSceneMgr.currentObject as TeamManageSubScene;

		if (subScene != null)
		{
			subScene.Adjust();
		}
	}


	/// <summary>再描画処理。
	/// 他のシーンからこのシーンにBackする際に呼び出すと良い。</summary>
	public void Refresh()
	{
		// Only children that implement IRefresh are redrawn; others are skipped silently.
		IRefresh refresh = subSceneMgr.currentObject as IRefresh;

		if (refresh != null)
		{
			refresh.Refresh();
		}
	}


	/// <summary>
	/// 合成演出の再生
	/// </summary>
	/// <param name="EquipData">対象装備</param>
	public void OnCombinePlay(EquipBase EquipData)
	{
		// The combine effect plays only while the upgrade child is current; on any other page the
		// call is ignored.
		EquipUpgradeScene upgradeScene = subSceneMgr.currentObject as EquipUpgradeScene;

		if (upgradeScene != null)
		{
			upgradeScene.OnCombinePlay(EquipData);
		}
	}


	/// <summary>
	/// タブ切り替わり処理
	/// </summary>
	/// <param name="type">ページ種類</param>
	private void ChangePage(int type)
	{
		// The page number is cast straight to TeamManageSubScene.Type, so one number picks both
		// the child state and, through Apply, the highlighted tab.
		subSceneMgr.ChangeState((TeamManageSubScene.Type)type, false);

		if (uiEquipManage != null)
		{
			uiEquipManage.Apply(type);
		}
	}
}
