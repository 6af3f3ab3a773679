/*
 * One popup row per player kind. It counts the user's drafted slots of that kind by nomination
 * type and compares the basic and premium counts with the per-kind limits from DraftNominationTBL.
 */
using UnityEngine;

/// <summary>
/// 드래프트(Draft) - 종류별 지명정보 표시(Item)
/// </summary>
public class PlayerDraftNominationKindDetailItemUI : UIBase
{
	[System.Serializable]
	public class	InfoUI
	{
		[SerializeField]	private	UILabel								label_TitleName;
		[SerializeField]	private	UILabel								label_Value;

		/// <summary>
		/// The value is drawn in the limit colour once it reaches the maximum, so 3 of 3 is
		/// highlighted. A maximum of 0 shows "-" for both numbers.
		/// </summary>
		public void Apply(int titleStringID, int value, int maxValue)
		{
			UIUtil.SetLabel(label_TitleName, titleStringID);

			string normalcolor = ContentsColorTBL.GetHaxColor(ContentsColorTBL.ID.NormalTextColor);

			string valueColor = ContentsColorTBL.GetHaxColor((maxValue <= value) ? ContentsColorTBL.ID.NominationLimit
																					: ContentsColorTBL.ID.NormalTextColor);

			if (maxValue == 0) {
				UIUtil.SetLabel(label_Value, string.Format("[{0}]{1}[-] [{2}]/ {3}[-]", normalcolor, '-', normalcolor, '-'));
			}
			else {
				UIUtil.SetLabel(label_Value, string.Format("[{0}]{1}[-] [{2}]/ {3}[-]", valueColor, value.ToString(), normalcolor, maxValue.ToString()));
			}
		}
	}

//───────────────────────────
	[SerializeField]	private	UILabel								label_TitleName;
	[SerializeField]	private	InfoUI								basicInfoUI;
	[SerializeField]	private	InfoUI								premiumInfoUI;
	[SerializeField]	private	UISprite								sprite_Emblem;
	[SerializeField]	private	UILabel								label_TotalValue;

	/// <summary>
	/// basicItemID and premiumItemID hold the itemEffectValue of the SetInfo's basic and premium
	/// table rows, which is what a slot's nominationType is compared with.
	/// </summary>
	public	int						basicItemID						{ get; private set; }
	public	int						basicNominationCount			{ get; private set; }
	public	int						premiumItemID					{ get; private set; }
	public	int						premiumNominationCount			{ get; private set; }
	public	DraftNominationKindData	draftNominationKindData	{ get; private set; }
	/// <summary>
	/// Falls back to 0 when DraftNominationTBL has no entry for this draft type and kind; the
	/// max-count properties below fall back the same way.
	/// </summary>
	public	int						nominationLimitCount			{ get { return (draftNominationKindData != null) ? draftNominationKindData.limitMaxCount : 0; } }

	public	DraftNominationItemData	draftNominationBasicItemData	{ get { return (draftNominationKindData != null) ? draftNominationKindData.GetData(basicItemID) : null; } }
	public	int						basicNominationMaxCount			{ get { return (draftNominationBasicItemData != null) ? draftNominationBasicItemData.pickCount : 0; } }

	public	DraftNominationItemData	draftNominationPremiumItemData	{ get { return (draftNominationKindData != null) ? draftNominationKindData.GetData(premiumItemID) : null; } }
	public	int						premiumNominationMaxCount		{ get { return (draftNominationPremiumItemData != null) ? draftNominationPremiumItemData.pickCount : 0; } }

	public	void	Apply(int kind, PlayerDraft.SetInfo setInfo)
	{
		// setInfo.lstDrafts itself is dereferenced here, so only its slot list may be null.
		if (setInfo == null || setInfo.lstDrafts.lstDraftBases == null) {
			return;
		}

		basicItemID = setInfo.basicTBLData.itemEffectValue;
		basicNominationCount = 0;
		premiumItemID = setInfo.premiumTBLData.itemEffectValue;
		premiumNominationCount = 0;
		draftNominationKindData = DraftNominationTBL.GetData(setInfo.draftMgr.draftType, kind);

		//지명 횟수 체크
		for (int i = 0; i < setInfo.lstDrafts.lstDraftBases.Count; i++) {
			PlayerDraftBase pdBase = setInfo.lstDrafts.lstDraftBases[i];
			if (pdBase != null) {
				// Slots without a player or of another kind are skipped. Slots whose
				// nominationType matches neither ID are not counted. Example: kind 2 slots typed
				// basic, premium, basic give 2 basic and 1 premium.
				if (pdBase.player == null || kind != pdBase.player.cardKind) continue;

				if (basicItemID == pdBase.nominationType) {
					basicNominationCount++;
				}
				else if (premiumItemID == pdBase.nominationType) {
					premiumNominationCount++;
				}
			}
		}

		UIUtil.SetLabel(label_TitleName, Manage.Utility.GetKindNameKor(kind));
		UIUtil.SetLabel(label_TotalValue, nominationLimitCount.ToString());
		Card.Utility.SetCardIcon(sprite_Emblem, Manage.Utility.GetKindEmblem(kind), true);
		basicInfoUI.Apply(934039, basicNominationCount, basicNominationMaxCount);
		premiumInfoUI.Apply(934040, premiumNominationCount, premiumNominationMaxCount);
	}
}
