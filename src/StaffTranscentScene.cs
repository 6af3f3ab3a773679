/*
 * Drives the staff transcend screen as a team-manage sub-scene. Enter wires the wait step, select
 * step, info box and inventory callbacks to this class, builds a Wait/Select state manager and
 * renders everything through Apply. Every handler first changes the shared
 * StaffTranscentSceneSetInfo and then re-renders the panels from it. A card click in Wait picks
 * the target and moves to Select, and clicks in Select toggle material cards. The transcend button
 * sends the target, next kind and selected materials through the scene protocol.
 */
using System;

/// <summary>
/// StaffTranscentSceneクラス
/// </summary>
public class StaffTranscentScene : TeamManageSubScene
{
	/// <summary>
	/// prevSceneState
	/// </summary>
	private TeamManage.StaffManage.SceneState prevSceneState;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public StaffTranscentScene (TeamManageScene root, bool bRootScene, bool bBackScene) : base (root, TeamManageSubScene.Type.StaffTranscent, bRootScene, bBackScene)
	{
		this.setInfo = new StaffTranscentSceneSetInfo ();
	}

	/// <summary>
	/// stateMgr
	/// </summary>
	public TStateManager<TeamManage.StaffManage.SceneState> stateMgr{ get; private set; }

	/// <summary>
	/// uiTranscentScene
	/// </summary>
	public StaffTranscentSceneUI uiTranscentScene{ get; private set; }

	/// <summary>
	/// setInfo
	/// </summary>
	public StaffTranscentSceneSetInfo setInfo { get; private set; }

	/// <summary>
	/// 入室前準備
	/// </summary>
	public override void Enter ()
	{
		base.Enter ();

		// Setting prevSceneState to None makes ApplyInven see a state change on the first Apply,
		// so the inventory is fully rebuilt on every entry, even if the last visit ended in Wait.
		setInfo.Reset ();
		this.prevSceneState = TeamManage.StaffManage.SceneState.None;

		// UI初期化
		this.uiTranscentScene = sceneUI.ActiveStaffTranscentSceneUI ();
		if (null != this.uiTranscentScene) {
			this.uiTranscentScene.onClickStaffList = OnClickStaffList;
			if (null != this.uiTranscentScene.waitStep) {
				this.uiTranscentScene.waitStep.onEnterEvent = ApplyWaitStepApply;
			}

			if (null != this.uiTranscentScene.selectStep) {
				this.uiTranscentScene.selectStep.onClickCard = OnClickCard;
				this.uiTranscentScene.selectStep.onClickReset = OnClickReset;
				this.uiTranscentScene.selectStep.onEnterEvent = ApplySelectStepApply;
				this.uiTranscentScene.selectStep.onClickTeamIgnore = OnClickTeamIgnore;
				this.uiTranscentScene.selectStep.onClickYearIgnore = OnClickYearIgnore;
				// The select step's transcend button and the info box OK button both land in
				// OnClickTranscentButton, so its option check covers both.
				this.uiTranscentScene.selectStep.onClickTranscent = OnClickTranscentButton;
			}

			if (null != this.uiTranscentScene.infoBox) {
				this.uiTranscentScene.infoBox.onClickTranscentOK = OnClickTranscentButton;
				this.uiTranscentScene.infoBox.onClickTeamIgnore = OnClickTeamIgnore;
				this.uiTranscentScene.infoBox.onClickYearIgnore = OnClickYearIgnore;
			}

			if (null != this.uiTranscentScene.inven) {
				this.uiTranscentScene.inven.onClickCard = OnClickCard;
			}
		}

		MainBottomUI.Active (
			MainBottomUI.Type.Default,
			TeamManage.Utility.GetCurrSceneName (TeamManageSubScene.Type.StaffManage)
		);

		// Initialize must run before Apply, because Apply switches state through stateMgr, which
		// Initialize creates and fills.
		Initialize ();
		Apply ();

		// 予約
		CheckReservation ();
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
		this.uiTranscentScene.SetActiveAll (false);

		// アクティブUI解除
		this.uiTranscentScene = sceneUI.InactiveStaffTranscentSceneUI ();
	}

	/// <summary>
	/// 戻るボタンで戻ってきたとき
	/// </summary>
	public override void Adjust ()
	{
		base.Adjust ();

		// Coming back keeps the wired callbacks and the state manager but drops the target and
		// materials. Clearing prevSceneState forces Apply to rebuild the inventory in Wait.
		this.setInfo.Reset ();
		this.prevSceneState = TeamManage.StaffManage.SceneState.None;
		Apply ();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void Initialize ()
	{
		// 初期化
		this.stateMgr = new TStateManager<TeamManage.StaffManage.SceneState> ();
		this.stateMgr.Add (TeamManage.StaffManage.SceneState.Wait, this.uiTranscentScene.waitStep);
		this.stateMgr.Add (TeamManage.StaffManage.SceneState.Select, this.uiTranscentScene.selectStep);
	}

	/// <summary>
	/// 適用
	/// </summary>
	public void Apply ()
	{
		// Apply always returns to Wait, so calling it abandons the Select step even though setInfo
		// keeps whatever cards it holds.
		ChangeStepState (TeamManage.StaffManage.SceneState.Wait);

		ResetFilter ();

		ApplyInfoBox ();
		ApplyInven ();
	}

	/// <summary>
	/// インベントリを適用する
	/// </summary>
	public void ApplyInven ()
	{
		// The full inventory rebuild runs only when the step changed since the last render;
		// otherwise only the selection marks are refreshed. For example, toggling materials stays
		// in Select and only calls SetSelected, while the first card click in Wait moves to Select
		// and triggers a rebuild.
		if (prevSceneState != setInfo.sceneState) {
			this.uiTranscentScene.inven.Apply (setInfo);
		}

		this.uiTranscentScene.inven.SetSelected ();
		this.prevSceneState = setInfo.sceneState;
	}

	/// <summary>
	/// インフォボックスUI適用
	/// </summary>
	public void ApplyInfoBox ()
	{
		this.uiTranscentScene.infoBox.Apply (setInfo);
	}

	/// <summary>
	/// Waitステップ適用
	/// </summary>
	public void ApplyWaitStepApply ()
	{
		this.uiTranscentScene.waitStep.Apply ();
	}

	/// <summary>
	/// Selectステップ適用
	/// </summary>
	public void ApplySelectStepApply ()
	{
		this.uiTranscentScene.selectStep.Apply (setInfo);
	}

		
	/// <summary>
	/// 状態変移
	/// </summary>
	public void ChangeStepState (TeamManage.StaffManage.SceneState selStepType)
	{
		// setInfo gets the new state before the manager switches, so a step's onEnterEvent, such
		// as ApplySelectStepApply, already reads it.
		setInfo.SetSceneState (selStepType);
		stateMgr.ChangeState (selStepType);
	}

	/// <summary>
	/// フィルターをリセット
	/// </summary>
	private void ResetFilter ()
	{
		if (null != this.setInfo) {
			this.setInfo.SetFilterType (Staff.FilterType.None);
			this.setInfo.SetSortType (Staff.SortType.NewCoach);
		}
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
		StaffTranscentScene.reservationStaff = staff;
	}

	/// <summary>
	/// 予約確認
	/// </summary>
	private void CheckReservation ()
	{
		// A staff passed to Reservation is held only until the next Enter, where this sets the
		// field back to null.
		reservationStaff = null;
	}

	/// <summary>
	/// クリック:カード選択
	/// </summary>
	public void OnClickCard (StaffBase staff)
	{
		// In Wait a click picks the target and moves to Select, and in Select it toggles that card
		// as a material. In any other state nothing changes, but both panels still refresh.
		switch (stateMgr.currentState) {
		case TeamManage.StaffManage.SceneState.Wait:
			{
				this.setInfo.SetDestCard (staff);
				ChangeStepState (TeamManage.StaffManage.SceneState.Select);
			}
			break;
		case TeamManage.StaffManage.SceneState.Select:
			{
				// Membership is matched by uniqueID. Adding is refused once the count reaches the
				// table maximum: with a maximum of 5 and 5 selected, message 929835 shows and the
				// method returns before any refresh.
				if (this.setInfo.CheckResistMaterialCard (staff.uniqueID)) {
					this.setInfo.RemoveMaterialCard (staff.uniqueID);
				}
				else {
					// 選択人数オーバーのチェック
					if (this.setInfo.selectedMaterialCountMax <= this.setInfo.selectedMaterialCount) {
						MessageUI.Active (929835, -1.0f);
						return;
					}
					this.setInfo.AddMaterialCard (staff);
				}

				ApplySelectStepApply ();
			}
			break;
		}

		ApplyInfoBox ();
		ApplyInven ();
	}

	/// <summary>
	/// クリック:リセットボタン
	/// </summary>
	public void OnClickReset ()
	{
		this.setInfo.Reset ();
		ChangeStepState (TeamManage.StaffManage.SceneState.Wait);

		ApplyInfoBox ();
		ApplyInven ();
	}

	/// <summary>
	/// ボタン:チームを無視するボタン
	/// </summary>
	public void OnClickTeamIgnore ()
	{
		// This sets the condition outright rather than toggling it. Because setInfo holds a single
		// value, choosing Team replaces an earlier Year choice.
		this.setInfo.SetTranscentOptionType (AbilityCondition.Team);
		ApplyInfoBox ();
	}

	/// <summary>
	/// ボタン:年度を無視するボタン
	/// </summary>
	public void OnClickYearIgnore ()
	{
		this.setInfo.SetTranscentOptionType (AbilityCondition.Year);
		ApplyInfoBox ();
	}

	/// <summary>
	/// ボタン:転生するボタン
	/// </summary>
	public void OnClickTranscentButton ()
	{
		// When the target's kind allows the option, sending needs Team or Year chosen; any other
		// condition, such as a TeamNYear default from the kind table, shows message 929834
		// instead. When the option is not allowed, this check is skipped.
		if (this.setInfo.isActiveTranscentOptionType &&  this.setInfo.transcentOptionType != AbilityCondition.Team && this.setInfo.transcentOptionType != AbilityCondition.Year) {
			MessageUI.Active (929834, -1.0f);
			return;
		}

		this.sceneProtocol.OnSend_R_STAFF_CARD_TRANSCENT (this.setInfo.destCard, (byte)setInfo.nextKind, this.setInfo.selmaterialCards);
	}

	/// <summary>
	/// 画面遷移:スタッフ一覧画面
	/// </summary>
	public void OnClickStaffList ()
	{
		AppMove.Action (200, 50);
	}
}
