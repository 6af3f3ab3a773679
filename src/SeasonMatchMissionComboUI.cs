/*
 * Fills the combo reward track in the mission popup: a progress bar whose thumb marks positions,
 * plus as many item slots as uiItem holds. For each reward, the bar is first set to that reward's
 * combo share so the slot can copy the thumb's local position. Only after all slots are placed is
 * the bar set to the real combo count. The thumb box label and colour then describe either the
 * current combo or the attempt that failed.
 */
using UnityEngine;

public class SeasonMatchMissionComboUI : UIBase
{
	[SerializeField] UILabel label_ComboCount;				// 콤보 카운터
	[SerializeField] UISprite sprite_ThumbBox;				// 콤보 라벨 박스
	[SerializeField] UISprite sprite_ThumbArrow;			// 콤보 화살표
	[SerializeField] UISprite sprite_ProgressBox;			// 진행률 박스
	[SerializeField] UIProgressBar progressBar_Rate;		// 완료율
	[SerializeField] SeasonMatchMissionItemSlotUI[] uiItem;	// 4개의 아이템 슬롯

	UnityEngine.Transform thumb {
		get { return progressBar_Rate.thumb; }
	}

	public void Apply(SeasonMatchMissionBoxUI.Type type, Season.MatchMission matchMission, int level)
	{
		switch (type) {
		case SeasonMatchMissionBoxUI.Type.View:
			SetViewItemSlot(level, matchMission.comboCount);
			break;
		case SeasonMatchMissionBoxUI.Type.Result:
			SetResultItemSlot(level, matchMission);
			break;
		}
	}

	void SetViewItemSlot(int level, int comboCount)
	{
		SetColorThumbBox(CustomColor.Color_20);

		var lstRewards = SeasonGameMissionComboRewardTBL.GetMissionRewards(level);
		if (null != lstRewards) {
			// The last reward's missionCombo is taken as the full length of the bar. Example:
			// rewards at 2, 4, 6 and 8 give maxRound 8, and the second slot sits at 4/8 = 0.5.
			int maxRound = lstRewards[lstRewards.Count - 1].missionCombo;
			for (int i = 0; i < lstRewards.Count; ++i) {
				// Rewards beyond the number of slots are skipped.
				if (uiItem.Length <= i) {
					break;
				}
				SetProgressRate(lstRewards[i].missionCombo, maxRound);
				uiItem[i].ApplyView(comboCount, lstRewards[i], GetThumbPosition());
			}

			// In View the success flag is true, so the label uses comboCount and the -1 passed as
			// prevCombo is never read.
			SetLabelThumbBox(-1, comboCount, true);
			SetProgressRate(comboCount, maxRound);
		}
	}

	void SetResultItemSlot(int level, Season.MatchMission matchMission)
	{
		// The thumb box takes one colour on success and the other on failure; View always uses the
		// success colour.
		SetColorThumbBox(matchMission.isSucceeded ? CustomColor.Color_20 : CustomColor.Color_12);

		var lstRewards = SeasonGameMissionComboRewardTBL.GetMissionRewards(level);
		if (null != lstRewards) {
			int maxRound = lstRewards[lstRewards.Count - 1].missionCombo;
			for (int i = 0; i < lstRewards.Count; ++i) {
				if (uiItem.Length <= i) {
					break;
				}
				SetProgressRate(lstRewards[i].missionCombo, maxRound);
				uiItem[i].ApplyResult(i, matchMission, lstRewards, GetThumbPosition());
			}

			SetLabelThumbBox(matchMission.prevMission.comboCount, matchMission.playMission.comboCount, matchMission.isSucceeded);
			// On failure the bar stays at the combo count from before the match.
			SetProgressRate(matchMission.isSucceeded ? matchMission.comboCount : matchMission.prevMission.comboCount, maxRound);
		}
	}

	void SetProgressRate(int currCombo, int maxRound)
	{
		// A combo of zero or less gives an empty bar. Example: 3 of 8 gives 0.375.
		float rate = 0 < currCombo ? (float)currCombo / maxRound : 0f;
		UIUtil.SetProgressBar(progressBar_Rate, rate, true);
		// The bar is started after each value change, and callers read the thumb position right
		// after this call.
		progressBar_Rate.Start();
	}

	void SetLabelThumbBox(int prevCombo, int currCombo, bool isSuccess)
	{
		// On success the label shows currCombo. On failure it shows prevCombo + 1, so a previous
		// combo of 2 shows 3.
		UIUtil.SetLabel(label_ComboCount, isSuccess ? Manage.Utility.GetStringFormat(911033, currCombo) : Manage.Utility.GetStringFormat(911202, prevCombo + 1));
	}

	void SetColorThumbBox(UIColor color)
	{
		UIUtil.SetColor(sprite_ThumbBox, color);
		UIUtil.SetColor(sprite_ThumbArrow, color);
		UIUtil.SetColor(sprite_ProgressBox, color);
	}

	Vector3 GetThumbPosition()
	{
		return thumb.localPosition;
	}
}
