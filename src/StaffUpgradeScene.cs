using System;

/// <summary>
/// StaffUpgradeSceneクラス
/// </summary>
public class StaffUpgradeScene : TeamManageSubScene
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public StaffUpgradeScene (TeamManageScene root, bool bRootScene, bool bBackScene) : base (root, TeamManageSubScene.Type.StaffUpgrade, bRootScene, bBackScene)
	{
	}

	/// <summary>
	/// subSceneUI
	/// </summary>
	public StaffUpgradeSceneUI subSceneUI { get; private set; }

	/// <summary>
	/// 入室前準備
	/// </summary>
	public override void Enter ()
	{
		base.Enter ();

		// アクティブUIを取得
		this.subSceneUI = sceneUI.ActiveStaffUpgradeSceneUI ();
		if (null != this.subSceneUI) {
			this.subSceneUI.onClickUpgrade = OnClickUpgrade;
			// A reserved staff is applied on entry; the reservation is not cleared here, so it
			// persists until changed.
			this.subSceneUI.Apply (StaffUpgradeScene.reservationStaff);
		}

		MainBottomUI.Active (MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName (TeamManageSubScene.Type.StaffManage));
	}

	/// <summary>
	/// 実行処理
	/// </summary>
	public override void Execute ()
	{
	}

	/// <summary>
	/// 退室前片付け
	/// </summary>
	public override void Exit ()
	{
		// アクティブUI解除
		this.sceneUI.InactiveStaffUpgradeSceneUI ();
	}

	/// <summary>
	/// 戻ってきた時にキャラクタをクリア
	/// </summary>
	public override void Adjust ()
	{
		base.Adjust ();

		// Coming back to this scene clears the shown staff by applying null.
		this.subSceneUI.Apply (null);
	}

	/// <summary>
	/// 強化ボタン押下
	/// </summary>
	private void OnClickUpgrade (int uID)
	{
		// Only the unique ID is sent to the server.
		this.sceneProtocol.OnSend_R_STAFF_ENCHANT (uID);
	}

	/// <summary>
	/// 予約設定
	/// </summary>
	public static StaffBase reservationStaff = null;

	/// <summary>
	/// 予約
	/// </summary>
	public static void Reservation (StaffBase staff)
	{
		StaffUpgradeScene.reservationStaff = staff;
	}
}
