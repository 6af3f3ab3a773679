/*
 * Renders the transcend summary panel from a StaffTranscentSceneSetInfo. It sets the OK button's
 * enabled state, the success-rate text, cash and gold costs, a period-event banner and the
 * team/year option toggles. In the Select state it also shows the current and next kind names.
 * Apply keeps no state of its own, so the scene calls it after every change. The three button
 * handlers play a select sound and forward to actions the scene assigns.
 */
using System;
using UnityEngine;

/// <summary>
/// StaffTranscentSceneInfoBoxUIクラス
/// </summary>
public class StaffTranscentSceneInfoBoxUI : UIBase
{
	[Serializable]
	public class EventGroupUI
	{
		[SerializeField]
		private GameObject root;

		[SerializeField]
		private UILabel label_eventTitle;

		public void SetActive (bool active)
		{
			UIUtil.SetActive (this.root, active);
		}

		public void Apply (StaffTranscentSceneSetInfo setInfo)
		{
			// The banner depends only on the StaffTranscent event being active, while Probability
			// applies the multiplier only above 100. The label receives value and value times
			// 0.01; for example, 150 gives 150 and 1.5.
			PeriodEvent eventData = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent> (DynamicEvent.Type.StaffTranscent);
			if (null != eventData && eventData.IsActive ()) {
				SetActive (true);
				UIUtil.SetLabel (this.label_eventTitle, string.Format (Manage.Utility.GetString (929753), eventData.value, eventData.value * 0.01));
			} else {
				SetActive (false);
			}
		}
	}

	/// <summary>
	/// SelectGroupUIクラス
	/// </summary>
	[Serializable]
	public class SelectGroupUI
	{
		/// <summary>
		/// root
		/// </summary>
		[SerializeField]
		private GameObject root;

		/// <summary>
		/// label_Disable
		/// </summary>
		[SerializeField]
		private UILabel label_Disable;

		/// <summary>
		/// toggle_TeamIgnore
		/// </summary>
		[SerializeField]
		private UIToggleGx toggle_TeamIgnore;

		/// <summary>
		/// label_TeamIgnore
		/// </summary>
		[SerializeField]
		private UILabel label_TeamIgnore;

		/// <summary>
		/// toggle_YearIgnore
		/// </summary>
		[SerializeField]
		private UIToggleGx toggle_YearIgnore;

		/// <summary>
		/// label_YearIgnore
		/// </summary>
		[SerializeField]
		private UILabel label_YearIgnore;

		/// <summary>
		/// リセット
		/// </summary>
		public void Reset ()
		{
			// Only the toggles' own values are cleared here; Apply sets them again from setInfo.
			this.toggle_TeamIgnore.value = false;
			this.toggle_YearIgnore.value = false;
		}

		/// <summary>
		/// アクティブ
		/// </summary>
		public void SetActive (bool active)
		{
			UIUtil.SetActive (this.root, active);
		}

		/// <summary>
		/// 適用
		/// </summary>
		public void Apply (StaffTranscentSceneSetInfo setInfo)
		{
			// The toggles are shown only when the target's kind allows the option; otherwise
			// label_Disable shows instead. Their checked state comes from the single condition
			// value, so at most one is checked. For example, Team checks the team toggle and
			// unchecks the year toggle.
			UIUtil.SetActive (toggle_TeamIgnore, setInfo.isActiveTranscentOptionType);
			UIUtil.SetToggle (toggle_TeamIgnore, setInfo.isActiveTranscentOptionType, setInfo.isEnableTeamIgnore);
			UIUtil.SetActive (toggle_YearIgnore, setInfo.isActiveTranscentOptionType);
			UIUtil.SetToggle (toggle_YearIgnore, setInfo.isActiveTranscentOptionType, setInfo.isEnableYearIgnore);
			UIUtil.SetActive (label_Disable, !setInfo.isActiveTranscentOptionType);
		}
	}

	[SerializeField]
	private UILabel label_DestTitle;

	[SerializeField]
	private UILabel label_SrcTitle;

	[SerializeField]
	private GameObject go_KindGroup;

	[SerializeField]
	private UILabel label_nextKind;

	[SerializeField]
	private UILabel label_currKind;

	[SerializeField]
	private UILabel label_SuccessRate;

	[SerializeField]
	private UILabel label_CashValue;

	[SerializeField]
	private UILabel label_GoldValue;

	/// <summary>
	/// SelectGroup
	/// </summary>
	[SerializeField]
	private SelectGroupUI uiSelectGroup;

	[SerializeField]
	private UIButton button_TranscentOK;


	/// <summary>
	/// EventGroup
	/// </summary>
	[SerializeField]
	private EventGroupUI uiEventGroup;

	public Action onClickTeamIgnore;

	public Action onClickYearIgnore;

	public Action onClickTranscentOK;

	public void Reset ()
	{
		this.uiSelectGroup.Reset ();
	}

	/// <summary>
	/// 適用
	/// </summary>
	public void Apply (StaffTranscentSceneSetInfo setInfo)
	{
		// The OK button is enabled only with a target and at least one material.
		UIUtil.SetButton (this.button_TranscentOK, setInfo.isEnableTranscent, 929809, null);
		UIUtil.SetLabel (this.label_DestTitle, 929814);
		UIUtil.SetLabel (this.label_SrcTitle, 929803);

		UIUtil.SetLabel (this.label_SuccessRate, setInfo.ProbabilityString);
		// A zero cost, which is also what no target yields, shows "-" instead of 0.
		UIUtil.SetLabel (this.label_CashValue, (0 < setInfo.cashCost ? setInfo.cashCost.ToString () : "-"));
		UIUtil.SetLabel (this.label_GoldValue, (0 < setInfo.goldCost ? setInfo.goldCost.ToString () : "-"));

		this.uiEventGroup.Apply (setInfo);
		this.uiSelectGroup.Apply (setInfo);

		// ステートで表示を切り替える
		if (TeamManage.StaffManage.SceneState.Select == setInfo.sceneState) {
			// The kind group is visible only in Select, where a target has been chosen. The
			// current kind uses colour 8 and the next kind colour 13.
			UIUtil.SetActive (this.go_KindGroup, true);
			UIUtil.SetLabel (this.label_currKind, setInfo.currKindName, ContentsColorTBL.GetColor(8));
			UIUtil.SetLabel (this.label_nextKind, setInfo.nextKindName, ContentsColorTBL.GetColor(13));
		} else {
			UIUtil.SetActive (this.go_KindGroup, false);
		}
	}

	/// <summary>
	/// チームを無視するをクリックしたときのコールバック
	/// </summary>
	public void OnClickTeamIgnore ()
	{
		// The sound plays even when no action is assigned.
		AppSound.PlayUISound (UIEffectSound.MenuSelect);

		if (null != this.onClickTeamIgnore) {
			this.onClickTeamIgnore ();
		}
	}

	/// <summary>
	/// 年を無視するをクリックしたときのコールバック
	/// </summary>
	public void OnClickYearIgnore ()
	{
		AppSound.PlayUISound (UIEffectSound.MenuSelect);

		if (null != this.onClickYearIgnore) {
			this.onClickYearIgnore ();
		}
	}

	/// <summary>
	/// 転生OKボタンをクリックしたときのコールバック
	/// </summary>
	public void OnClickTranscentOK ()
	{
		AppSound.PlayUISound (UIEffectSound.MenuSelect);

		if (null != this.onClickTranscentOK) {
			this.onClickTranscentOK ();
		}
	}
}
