/*
 * Select-step panel of the transcend screen, in use once a target card is chosen. It shows the
 * target card and a pooled grid of the selected material cards. As an IState it shows itself on
 * Enter and fires onEnterEvent, which the scene uses to re-render it from the set info, and it
 * hides itself on Exit. Card clicks in the grid are forwarded through onClickCard, which is stored
 * on the nested SelectGroupUI. Reset clicks go through onClickReset after a cancel sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// StaffTranscentSelectStepUIクラス
/// </summary>
public class StaffTranscentSelectStepUI : UIBase, IState
{
	/// <summary>
	/// DestCard
	/// </summary>
	[Serializable]
	public class DestCard
	{
		/// <summary>
		/// card
		/// </summary>
		[SerializeField]
		private StaffDualCardUI uiCard;

		/// <summary>
		/// 再設定
		/// </summary>
		public void Apply (StaffBase staff)
		{
			this.uiCard.Apply (staff);
		}
	}

	[Serializable]
	public class SelectGroupUI
	{
		public Action<StaffBase> onClickCard;
		public Action<int> onPressCard;

		/// <summary>
		/// root
		/// </summary>
		[SerializeField]
		private GameObject root;

		/// <summary>
		/// grid
		/// </summary>
		[SerializeField]
		private UIGrid grid;

		/// <summary>
		/// selectedPrefab
		/// </summary>
		[SerializeField]
		private StaffCardUI selectedPrefab;

		/// <summary>
		/// pool
		/// </summary>
		private GameObjectPool goPool;

		public StaffCardUI targetCard { get; private set; }

		/// <summary>
		/// staffs
		/// </summary>
		public List<StaffCardUI> staffCards { get; private set; }

		/// <summary>
		/// 選択モードで表示される部分の初期化
		/// </summary>
		public void Init ()
		{
			// static UI
			UIUtil.SetLabel (this.root, "LabelGx_SourceDesc", 929412, null);

			// UIPool
			this.goPool = GameObjectPool.MakeComponent (this.root, UIManager.LoadOBJ (new UIResc (this.selectedPrefab)), 8, 8);
		}

		/// <summary>
		/// 適用する
		/// </summary>
		public void Apply (StaffTranscentSceneSetInfo setInfo)
		{
			// Rebuilds from scratch: all pooled children are returned first, then one card is
			// created per selected material in list order.
			ClearPool ();
			SetSelectCards (setInfo);
		}

		/// <summary>
		/// 選択カードの再適用
		/// </summary>
		public void Adjust (StaffTranscentSceneSetInfo setInfo)
		{
			// Refreshes existing card UIs in place, matched by uniqueID, without rebuilding.
			// Materials with no matching card are skipped.
			foreach (StaffBase staff in setInfo.selmaterialCards) {
				this.SetAdjust (staff);
			}
		}

		/// <summary>
		/// 該当カードの再適用
		/// </summary>
		private bool SetAdjust (StaffBase stBase)
		{
			foreach (StaffCardUI cardObj in this.staffCards) {
				if (cardObj.uniqueID == stBase.uniqueID) {
					cardObj.Adjust (stBase);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// プールをクリアする
		/// </summary>
		public void ClearPool ()
		{
			// The grid is repositioned only when the pool actually removed something. staffCards
			// is created lazily here, so ClearPool must run before SetSelectCards, which adds to
			// it.
			if (goPool.Remove (this.grid.gameObject)) {
				this.grid.repositionNow = true;
			}

			if (null == this.staffCards) {
				this.staffCards = new List<StaffCardUI> ();
			}

			this.staffCards.Clear ();
		}

		private void SetSelectCards (StaffTranscentSceneSetInfo setInfo)
		{
			if (null != setInfo) {
				foreach (StaffBase staff in setInfo.selmaterialCards) {
					// Each pooled card is initialised, given the click route and then its data,
					// and the grid is repositioned after every card.
					GameObject gObj = goPool.AddChild (this.grid.gameObject);
					if (null != gObj) {
						StaffCardUI cardObj = gObj.GetComponent<StaffCardUI> ();
						if (null != cardObj) {
							cardObj.Init ();
							cardObj.onClickStaffBase = OnClickCard;
							cardObj.Apply (staff);
							this.staffCards.Add (cardObj);
						}
					}
					this.grid.Reposition ();
				}
			}
		}

		public void SetActive (Staff.Expup.SetInfo setInfo)
		{
			// A null set info shows the group; otherwise its select-mode flag decides.
			if (null != setInfo) {
				SetActive (setInfo.isSelectMode);
			} else {
				SetActive (true);
			}
		}

		public void SetActive (bool bActive)
		{
			UIUtil.SetActive (this.root, bActive);
		}

		public void OnClickCard (StaffBase stBase)
		{
			if (null != this.onClickCard) {
				this.onClickCard (stBase);
			}
		}

		public void OnPressCard (int uID)
		{
			if (null != this.onPressCard) {
				this.onPressCard (uID);
			}
		}
	}

	/// <summary>
	/// 対象カード
	/// </summary>
	[SerializeField]
	private DestCard uiCard;

	/// <summary>
	/// 素材カード選択グループ
	/// </summary>
	[SerializeField]
	private SelectGroupUI uiSelectGroup;
	
	/// <summary>
	/// 入場時イベント
	/// </summary>
	public Action onEnterEvent;

	/// <summary>
	/// Proxies the nested group's field, so the action the scene assigns here is the one the grid
	/// cards invoke.
	/// </summary>
	public Action<StaffBase> onClickCard {
		get { return this.uiSelectGroup.onClickCard; }
		set { this.uiSelectGroup.onClickCard = value; }
	}

	/// <summary>
	/// チームを無視を押したとき
	/// </summary>
	public Action onClickTeamIgnore;

	/// <summary>
	/// 年を無視を押したとき
	/// </summary>
	public Action onClickYearIgnore;

	/// <summary>
	/// 転生するを押したとき
	/// </summary>
	public Action onClickTranscent;

	/// <summary>
	/// リセットボタンを押したら
	/// </summary>
	public Action onClickReset;

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init ()
	{
		this.uiSelectGroup.Init ();
	}

	public void Enter ()
	{
		// The panel is made visible before onEnterEvent, so the re-render lands on a shown panel.
		SetActive (true);

		if (null != this.onEnterEvent) {
			this.onEnterEvent ();
		}
	}

	public void Execute ()
	{
	}

	public void Exit ()
	{
		SetActive (false);
	}

	public void Apply (StaffTranscentSceneSetInfo setInfo)
	{
		this.uiCard.Apply (setInfo.destCard);
		this.uiSelectGroup.Apply (setInfo);
	}

	/// <summary>
	/// リセットボタンをクリックしたときのコールバック
	/// </summary>
	public void OnClickReset ()
	{
		AppSound.PlayUISound (UIEffectSound.Cancel);

		if (null != this.onClickReset) {
			this.onClickReset ();
		}
	}
}
