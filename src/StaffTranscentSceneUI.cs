/*
 * Container for the transcend screen's panels. It holds serialized references to the wait step,
 * select step, info box and inventory, exposes them as properties, and forwards the staff list
 * button to onClickStaffList. Init registers the two step panels with the UIManager base, hides
 * all panels, initialises the select step and inventory, and sets fixed labels.
 */
using System;
using UnityEngine;

/// <summary>
/// StaffTranscentSceneUI
/// </summary>
public class StaffTranscentSceneUI : UIManager
{
	public Action onClickStaffList;

	[SerializeField]
	private StaffTranscentWaitStepUI uiWaitStep;

	[SerializeField]
	private StaffTranscentSelectStepUI uiSelectStep;

	[SerializeField]
	private StaffTranscentSceneInfoBoxUI uiInfoBox;

	[SerializeField]
	private StaffTranscentInvenListUI uiInven;

	/// <summary>
	/// 待機画面
	/// </summary>
	public StaffTranscentWaitStepUI waitStep {
		get { return (null != this.uiWaitStep) ? this.uiWaitStep : null; }
	}

	/// <summary>
	/// 選択画面
	/// </summary>
	public StaffTranscentSelectStepUI selectStep {
		get { return (null != this.uiSelectStep) ? this.uiSelectStep : null; }
	}

	/// <summary>
	/// インフォボックス
	/// </summary>
	public StaffTranscentSceneInfoBoxUI infoBox {
		get { return (null != this.uiInfoBox) ? this.uiInfoBox : null; }
	}

	/// <summary>
	/// インベントリ
	/// </summary>
	public StaffTranscentInvenListUI inven {
		get { return (null != this.uiInven) ? this.uiInven : null; }
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init ()
	{
		// リソース読み込み
		base.NewBases (3);
		base.Init ();
		// The step panels take slots 1 and 2 of the three reserved by NewBases. The following
		// SetActiveAll(false) hides them until a state transition calls their Enter.
		base.Active<StaffTranscentWaitStepUI> (1, new UIResc (this.uiWaitStep));
		base.Active<StaffTranscentSelectStepUI> (2, new UIResc (this.uiSelectStep));
		SetActiveAll (false);
		this.uiSelectStep.Init ();
		this.uiInven.Init ();

		//その他設定
		SetStaticUI ();
	}

	public override void SetActive (bool value)
	{
		base.SetActive (value);
	}

	public void Apply (StaffTranscentSceneSetInfo setInfo)
	{
		this.uiInfoBox.Apply (setInfo);
	}

	/// <summary>
	/// 静的UI設定
	/// </summary>
	private void SetStaticUI ()
	{
		// Each label is found by child object name under this transform.
		UIUtil.SetLabel (this.transform, "LabelGx_SuccessRate", 929805, null);
		UIUtil.SetLabel (this.transform, "LabelGx_AddOption", 929806, null);
		UIUtil.SetLabel (this.transform, "LabelGx_TeamIgnore", 929807, null);
		UIUtil.SetLabel (this.transform, "LabelGx_YearIgnore", 929808, null);
		UIUtil.SetLabel (this.transform, "Label_StaffListMove", 929416, null);
	}

	/// <summary>
	/// スタッフ一覧ページへ遷移
	/// </summary>
	public void OnClickStaffList()
	{
		if (this.onClickStaffList != null) {
			this.onClickStaffList ();
		}
	}
}
