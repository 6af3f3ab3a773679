/*
 * Holds one transcend attempt: the target card, the selected material cards, the current step, the
 * team/year option value, and the inventory filter and sort. Most public values are computed on
 * each read from the target and the material count through StaffTranscentTBL,
 * StaffTranscentKindTBL and related tables. As a result, costs, success rate and next kind follow
 * every add or remove at once. The scene changes it only through its setters and Reset, and the UI
 * panels read it to render.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// StaffTranscentSceneSetInfoクラス
/// </summary>
public class StaffTranscentSceneSetInfo
{
	/// <summary>
	/// Stored as an int and read back as AbilityCondition. The value 1 is what an empty target
	/// restores in SetDestCard.
	/// </summary>
	public int abilityCondition = 1;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public StaffTranscentSceneSetInfo ()
	{
		// The list is created only here and is only ever cleared, never reassigned, so callers
		// holding it, such as the transcend request, see the live selection.
		selmaterialCards = new List<StaffBase> ();
		this.sortType = Staff.SortType.NewCoach;
		this.filterType = Staff.FilterType.None;
	}

	/// <summary>
	/// destCard
	/// </summary>
	public StaffBase destCard { get; private set; }

	/// <summary>
	/// targetCards
	/// </summary>
	public List<StaffBase> targetCards { get { return GetTargetCardList (); } }

	/// <summary>
	/// materialCards
	/// </summary>
	public List<StaffBase> materialCards{ get { return GetMaterialCardList (destCard); } }

	/// <summary>
	/// selmaterialCards
	/// </summary>
	public List<StaffBase> selmaterialCards { get; private set; }

	/// <summary>
	/// selectedMaterialCount
	/// </summary>
	public int selectedMaterialCount { get { return this.selmaterialCards.Count; } }

	/// <summary>
	/// selectedCountMax
	/// </summary>
	public int selectedMaterialCountMax { get { return StaffTranscentTBL.GetMaterialMaxCount (); } }

	/// <summary>
	/// cashCost
	/// </summary>
	public long cashCost { get { return (null != this.destCard) ? GetTranscentCashCost (this.destCard) : 0; } }

	/// <summary>
	/// goldCost
	/// </summary>
	public long goldCost { get { return (null != this.destCard) ? GetTranscentGoldCost (this.destCard) : 0; } }

	/// <summary>
	/// mileageCost
	/// </summary>
	public long mileageCost { get { return (null != this.destCard) ? GetTranscentMileageCost (this.destCard) : 0; } }

	/// <summary>
	/// 転生するボタンの実行可能状態
	/// </summary>
	public bool isEnableTranscent { get { return ((null != this.destCard) && (0 < this.selectedMaterialCount)) ? true : false; } }

	/// <summary>
	/// transcentOptionType
	/// </summary>
	public AbilityCondition transcentOptionType { get { return (AbilityCondition)this.abilityCondition; } }

	/// <summary>
	/// isActiveTranscentOptionType
	/// </summary>
	public bool isActiveTranscentOptionType { get { return (null != this.destCard) ? GetActiveOptionState (this.destCard) : false; } }

	/// <summary>
	/// isEnableTeamIgnore
	/// </summary>
	public bool isEnableTeamIgnore { get { return (AbilityCondition.Team == this.transcentOptionType); } }

	/// <summary>
	/// isEnableYearIgnore
	/// </summary>
	public bool isEnableYearIgnore { get { return (AbilityCondition.Year == this.transcentOptionType); } }

	/// <summary>
	/// currKind
	/// </summary>
	public int currKind { get { return (null != this.destCard) ? this.destCard.kind : 0; } }

	/// <summary>
	/// nextKind
	/// </summary>
	public int nextKind { get { return GetNextKind (); } }

	/// <summary>
	/// currKindName
	/// </summary>
	public string currKindName { get { return (null != this.destCard) ? Staff.App.Utility.GetKindText (this.destCard.kind) : string.Empty; } }

	/// <summary>
	/// nextKindName
	/// </summary>
	public string nextKindName { get { return Staff.App.Utility.GetKindText (this.nextKind); } }

	/// <summary>
	/// ステート
	/// </summary>
	public TeamManage.StaffManage.SceneState sceneState { get; private set; }

	/// <summary>
	/// 成功確率
	/// </summary>
	public double Probability { 
		get {
			// The result is 0 with no target or no materials. Otherwise the base rate comes from
			// the table row for position, kind and material count. While the event is active with
			// a value over 100, the rate is multiplied by value/100 and capped at valueLimit when
			// that is positive. For example, a base of 40 with value 150 gives 60, and a
			// valueLimit of 50 lowers it to 50.
			if (null == this.destCard || 0 >= this.selectedMaterialCount) {
				return 0.0;
			}

			double prob = GetTranscentProbability (this.destCard);
			DynamicEvent.LOG ("[VALUE] StaffTranscent : {0}%", prob);

			// イベントのイベントフラグを見る
			PeriodEvent eventData = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent> (DynamicEvent.Type.StaffTranscent);
			if (null != eventData && eventData.IsActive () && 100 < eventData.value) { // イベント発生中
				prob *= eventData.value * 0.01;
				if (0 < eventData.valueLimit && eventData.valueLimit < prob) {
					prob = eventData.valueLimit;
				}

				DynamicEvent.LOG ("[EVENT] StaffTranscent : ..% > {0}%", prob);
			}

			return prob;
		}
	}

	/// <summary>
	/// 成功確率文字列
	/// </summary>
	public string ProbabilityString { get { return GetTranscentProbabilityString (this.Probability); } }

	/// <summary>
	/// sortType
	/// </summary>
	public Staff.SortType sortType { get; private set; }

	/// <summary>
	/// filterType
	/// </summary>
	public Staff.FilterType filterType { get; private set; }

	/// <summary>
	/// staffMgr
	/// </summary>
	public StaffManager staffMgr { get { return Singleton<StaffManager>.Inst; } }

	public void Reset ()
	{
		// Going through SetDestCard also restores abilityCondition to 1. The scene state, filter
		// and sort are left as they are.
		SetDestCard (null);
		this.selmaterialCards.Clear ();
	}

	public void SetDestCard (StaffBase card)
	{
		this.destCard = card;
		if (null == this.destCard) {
			this.abilityCondition = 1;
		} else {
			// The default condition comes from StaffKindDefineTBL for the position and data.kind.
			// If there is no row, TeamNYear is used.
			var data = StaffKindDefineTBL.GetData (this.destCard.position, this.destCard.data.kind);
			this.abilityCondition = (int)((null != data) ? data.condition : AbilityCondition.TeamNYear);
		}
	}

	/// <summary>
	/// マテリアルカードを追加する
	/// </summary>
	public bool AddMaterialCard (StaffBase staff)
	{
		// No duplicate or limit check happens here; OnClickCard performs both before calling. The
		// method always returns true.
		this.selmaterialCards.Add (staff);
		return true;
	}

	/// <summary>
	/// マテリアルカードを削除する
	/// </summary>
	public bool RemoveMaterialCard (int uniqueID)
	{
		// Removes the first card with a matching uniqueID and returns at once, so the index shift
		// after removal never matters. Returns false if no card matches.
		for (int i = 0; i < this.selmaterialCards.Count; ++i) {
			if (this.selmaterialCards [i].uniqueID == uniqueID) {
				this.selmaterialCards.Remove (this.selmaterialCards [i]);
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// マテリアルカードを登録済みかどうか
	/// </summary>
	public bool CheckResistMaterialCard (int uniqueID)
	{
		for (int i = 0; i < this.selmaterialCards.Count; ++i) {
			if (this.selmaterialCards [i].uniqueID == uniqueID) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// シーンステートを更新する
	/// </summary>
	public void SetSceneState (TeamManage.StaffManage.SceneState sceneState)
	{
		this.sceneState = sceneState;
	}

	public void SetTranscentOptionType (AbilityCondition type)
	{
		// Overwrites the single stored value, so setting one option clears the other.
		this.abilityCondition = (int)type;
	}

	private List<StaffBase> GetTargetCardList ()
	{
		// A new list is built on every read of targetCards, keeping staff that pass
		// IsValidTranscentTarget.
		List<StaffBase> targets = new List<StaffBase> ();

		List<StaffBase> orgs = this.staffMgr.GetStaffs ();
		for (int i = 0; i < orgs.Count; ++i) {
			if (Staff.Utility.IsValidTranscentTarget (orgs [i])) {
				targets.Add (orgs [i]);
			}
		}

		return targets;
	}

	private List<StaffBase> GetMaterialCardList (StaffBase staff)
	{
		List<StaffBase> materials = new List<StaffBase> ();

		// A null target yields an empty list, not null.
		if (null != staff) {
			List<StaffBase> orgs = this.staffMgr.GetStaffs ();
			for (int i = 0; i < orgs.Count; ++i) {
				if (Staff.Utility.IsValidTranscentMaterial (staff, orgs [i])) {
					materials.Add (orgs [i]);
				}
			}
		}

		return materials;
	}

	/// <summary>
	/// オプションを選択可能かどうか
	/// </summary>
	private bool GetActiveOptionState (StaffBase staff)
	{
		return StaffTranscentKindTBL.GetActiveOptionState (staff.position, staff.kind);
	}

	private double GetTranscentProbability (StaffBase staff)
	{
		// The row is keyed by material count, so probability and all three costs change as
		// materials are added.
		var prop = StaffTranscentTBL.GetData (staff.position, staff.kind, this.selectedMaterialCount);
		if (null != prop) {
			return prop.percentagy;
		}

		return 0.0;
	}

	private string GetTranscentProbabilityString (double prob)
	{
		// Looks up a display string for the probability, or returns "-" when no row matches.
		var prop = ManageEnchantPerStringTBL.GetData (prob);
		return (null != prop) ? Manage.Utility.GetString (prop.stringID) : "-";
	}

	private int GetTranscentCashCost (StaffBase staff)
	{
		if (null == staff) {
			return 0;
		}

		var cost = StaffTranscentTBL.GetData (staff.position, staff.kind, this.selectedMaterialCount);
		return (null != cost) ? cost.cashCost : 0;
	}

	private int GetTranscentGoldCost (StaffBase staff)
	{
		if (null == staff) {
			return 0;
		}

		var cost = StaffTranscentTBL.GetData (staff.position, staff.kind, this.selectedMaterialCount);
		return (null != cost) ? cost.goldCost : 0;
	}

	private int GetTranscentMileageCost (StaffBase staff)
	{
		if (null == staff) {
			return 0;
		}

		var cost = StaffTranscentTBL.GetData (staff.position, staff.kind, this.selectedMaterialCount);
		return (null != cost) ? cost.mileageCost : 0;
	}

	/// <summary>
	/// Returns 0 when no target card is set. Option 3 is used for
	/// team ignore, 2 for year ignore, 1 otherwise.
	/// </summary>
	private int GetNextKind ()
	{
		if (null == this.destCard) {
			return 0;
		}

		StaffTranscentKindData nextKindData = null;
		// The existing summary applies only when the option is active. Otherwise option 1 is used
		// whatever the condition holds; for example, a Team default on a kind that disallows
		// options still reads row 1.
		if (this.isActiveTranscentOptionType) {
			if (this.isEnableTeamIgnore) { // チームは無視
				nextKindData = StaffTranscentKindTBL.GetData (this.destCard.position, this.destCard.kind, 3);
			} else if (this.isEnableYearIgnore) { // 年度を無視
				nextKindData = StaffTranscentKindTBL.GetData (this.destCard.position, this.destCard.kind, 2);
			} else {
				nextKindData = StaffTranscentKindTBL.GetData (this.destCard.position, this.destCard.kind, 1);
			}
		} else {
			nextKindData = StaffTranscentKindTBL.GetData (this.destCard.position, this.destCard.kind, 1);
		}

		return (null != nextKindData) ? nextKindData.nextKind : 0;
	}

	/// <summary>
	/// filter判定
	/// </summary>
	public bool Filtering (StaffBase staffBase)
	{
		switch (filterType) {
		case Staff.FilterType.None:
			return true;
		case Staff.FilterType.Manager:
			return staffBase.enum_position == StaffPosition.Manager;
		case Staff.FilterType.Pitcher:
			return staffBase.enum_position == StaffPosition.Pitcher;
		case Staff.FilterType.Batter:
			return staffBase.enum_position == StaffPosition.Batter;
		case Staff.FilterType.Head:
			return staffBase.enum_position == StaffPosition.Head;
		// Filter types not listed here reject every staff.
		default:
			break;
		}

		return false;
	}

	/// <summary>
	/// set filter.
	/// </summary>
	public bool SetFilterType (Staff.FilterType type)
	{
		// Returns whether the value changed, so setting the same filter again reports false.
		if (this.filterType == type) {
			return false;
		}

		this.filterType = type;
		return true;
	}

	/// <summary>
	/// set sort.
	/// </summary>
	public bool SetSortType (Staff.SortType type)
	{
		if (this.sortType == type) {
			return false;
		}

		this.sortType = type;
		return true;
	}
}
