/*
 * Scrolling list of nomination rows, one PlayerDraftNominationItemUI per draft slot. Apply
 * rebuilds every row, wires each row's buttons to this list's callbacks and scrolls to the next
 * pick slot. Adjust refreshes existing rows in place without rebuilding. Centering clamps the
 * target slot between a fixed minimum and the row count minus two, and any target at or below the
 * minimum simply resets the view to the top.
 */
using UnityEngine;

// 파일 설명 : 드래프트(Draft) 지명 리스트
public class PlayerDraftNominationListUI : UIBase
{
	public	System.Action		onClickBasic;
	public	System.Action		onClickPremium;
	public	System.Action<PlayerDraftBase>		onClickOpenSlot;
	public	System.Action		onClickNotEnoughTicket;

	[SerializeField]	private	Unit.ScrollViewUI		unit_ScrollView;
	[SerializeField]	private	UICenterOnChild		centerOnChild;
	[SerializeField]	private	GameObject				go_NullGroup;

	private	PlayerDraft.SetInfo	setInfo;
	private	int					transNo;
	/// <summary>
	/// min is fixed at 4; max is two less than the row count, floored at 0.
	/// </summary>
	private int min = 4;
	private int max		{ get { return (0 <= (lstCount - 2)) ? lstCount - 2 : 0; } }
	private	int	lstCount		{ get { return unit_ScrollView.Count; } }

	public	override	void	Init()
	{
		base.Init();

		if (unit_ScrollView != null)
			unit_ScrollView.Init();
		centerOnChild.onCenter = OnPlayCenter;
		centerOnChild.onFinished = OnFinishedCenter;
		centerOnChild.enabled = false;
	}

	public void Apply(PlayerDraft.SetInfo _setInfo)
	{
		setInfo = _setInfo;

		// Shows either the scroll view or the empty-state group, never both.
		SetActiveScrollGroup(_setInfo.lstDrafts.isValid);
		SetDraftList(_setInfo);
		OnCenterNomination(_setInfo.nextPickSlotNo);
	}

	public void Adjust(PlayerDraft.SetInfo setInfo)
	{
		if (unit_ScrollView != null && unit_ScrollView.list != null) {
			foreach (var go in unit_ScrollView.list) {
				PlayerDraftNominationItemUI	item = go.GetComponent<PlayerDraftNominationItemUI>();

				if (item == null) continue;
				// Matches each row by its stored slot number, so item.draftBase must be set; rows
				// whose slot is no longer found keep their old display.
				PlayerDraftBase	pdBase = setInfo.lstDrafts.FindBySlotNo(item.draftBase.slotNo);
				if (pdBase != null) {
					item.Apply(setInfo, pdBase);
				}
			}
		}
	}

	public void OnCenterNomination(int slotNo)
	{
		// Example with 20 rows (max 18): slot 10 stays 10, slot 2 becomes 4 and resets to the top,
		// slot 19 becomes 18. With 5 rows (max 3), slot 10 becomes 3 and also resets to the top.
		transNo = slotNo < min ? min : slotNo > max ? max : slotNo; 
		if (transNo <= min) {
			unit_ScrollView.Reposition();
			unit_ScrollView.scrollView.ResetPosition();
			return;
		}
		
		if (centerOnChild != null) {
			// Enabled only for this move; the onCenter and onFinished handlers set in Init disable
			// it again.
			centerOnChild.enabled = true;
			foreach (var item in unit_ScrollView.list)
			{
				PlayerDraftNominationItemUI	nominationIUI = item.GetComponent<PlayerDraftNominationItemUI>();
				if (nominationIUI != null && nominationIUI.draftBase.slotNo == transNo) {
					centerOnChild.CenterOn(nominationIUI.transform);
					break;
				}
			}
		}
	}

	public void OnCenterTop()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		OnCenterNomination(min);
	}

	public void OnCenterBottom()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		// Uses the SetInfo stored by the last Apply.
		OnCenterNomination(setInfo.nextPickSlotNo);
	}

// ─────────────────────────
	private void OnClear()
	{
		if (unit_ScrollView != null) {
			unit_ScrollView.RemoveAll();
			unit_ScrollView.Reposition();
		}
	}

	private void SetDraftList(PlayerDraft.SetInfo _setInfo)
	{
		OnClear();
		if (_setInfo.lstDrafts.isValid) {
			// Row i shows slot i+1; a missing slot yields null and a hidden row.
			for (int i = 0; i < _setInfo.lstDrafts.count; ++i) {
				PlayerDraftNominationItemUI	item = unit_ScrollView.AddItem<PlayerDraftNominationItemUI>();

				if (item != null) {
					item.Init();
					item.Apply(_setInfo, _setInfo.lstDrafts.FindBySlotNo(i+1));
					// Callbacks are assigned after the row's Apply, which does not invoke them.
					item.onClickBasic = OnClickBasic;
					item.onClickPremium = OnClickPremium;
					item.onClickOpenSlot = OnClickOpenSlot;
					item.onClickNotEnoughTicket = OnClickNotEnoughTicket;
					item.transform.name = string.Format("PlayerDraftNominationItemUI{0:D3}", i);	// 구분을 위한 별칭 저장
				}
			}
		}
		unit_ScrollView.Reposition();
	}

	private void SetActiveScrollGroup(bool bActive)
	{
		if (go_NullGroup != null) {
			UIUtil.SetActive(go_NullGroup, (!bActive));
		}

		if (unit_ScrollView != null) {
			UIUtil.SetActive(unit_ScrollView, bActive);
		}
	}

// ─────────────────────────
	private	void	OnClickBasic()
	{
		if (onClickBasic != null) {
			onClickBasic();
		}
	}

	private	void	OnClickPremium()
	{
		if (onClickPremium != null) {
			onClickPremium();
		}
	}

	private	void	OnClickOpenSlot(PlayerDraftBase pdBase)
	{
		if (onClickOpenSlot != null) {
			onClickOpenSlot(pdBase);
		}
	}

	private void OnClickNotEnoughTicket()
	{
		if (onClickNotEnoughTicket != null) {
			onClickNotEnoughTicket();
		}
	}

// ─────────────────────────
	private	void	OnPlayCenter(GameObject go)
	{
		if (centerOnChild != null) {
			centerOnChild.enabled = false;
		}
	}

	private	void	OnFinishedCenter()
	{
		if (centerOnChild != null) {
			centerOnChild.enabled = false;
		}
	}
}
