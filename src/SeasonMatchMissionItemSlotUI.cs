/*
 * Draws one reward slot on the combo track: the reward item from its row, a combo label, and an
 * arrow and label coloured to mark the slot as reached or not. A slot takes only the x and z of
 * the progress bar thumb and keeps its own y, so slots line up along the bar. ApplyView compares
 * the current combo with the slot's goal. ApplyResult compares the combo before and after the
 * match, and also uses the previous slot's goal to decide which slot gets the failure icon.
 */
using UnityEngine;
using Unit;
using Manage;

public class SeasonMatchMissionItemSlotUI : UIBase
{
	[SerializeField] UISprite sprite_Arrow;					// 화살표
	[SerializeField] UILabel label_Round;					// 콤보
	[SerializeField] UISprite sprite_Achieve;				// 달성 유무
	[SerializeField] ItemUnitUX uxRewardItem;				// 보상 아이템

	/// <summary>
	/// 시즌 미션 상세보기.
	/// </summary>
	public void ApplyView(int currCombo, SeasonGameMissionComboRewardData data, Vector3 pos)
	{
		SetItem(data);
		SetItemPosition(pos);
		SetRoundLabel(data.missionCombo);
		SetViewUIs(currCombo, data.missionCombo);
	}

	/// <summary>
	/// 미션 아이템 슬롯에 UI 정보를 표현한다.
	/// </summary>
	void SetViewUIs(int currCombo, int goalRound)
	{
		// 시즌 미션 상세보기일 경우.
		if (goalRound <= currCombo) {
			// A slot whose goal is at or below the current combo gets one colour, and any other
			// slot gets the other; View never shows an icon.
			SetAchieveUIs(string.Empty, CustomColor.Color_20);
		} else {
			SetAchieveUIs(string.Empty, CustomColor.Color_12);
		}
	}

	/// <summary>
	/// 시즌 경기 미션 결과.
	/// </summary>
	public void ApplyResult(int index, Season.MatchMission mission, System.Collections.Generic.List<SeasonGameMissionComboRewardData> lst, Vector3 pos)
	{
		// For the first slot, a newly built row is used as the previous data.
		var prevData = index <= 0 ? new SeasonGameMissionComboRewardData() : lst[index - 1];
		var currData = lst[index];
		SetItem(currData);
		SetItemPosition(pos);
		SetRoundLabel(currData.missionCombo);
		SetResultUIs(mission, prevData, currData);
	}

	/// <summary>
	/// 미션 아이템 슬롯에 UI 정보를 표현한다.
	/// </summary>
	void SetResultUIs(Season.MatchMission mission, SeasonGameMissionComboRewardData prevData, SeasonGameMissionComboRewardData currData)
	{
		// The checks are ordered, so a slot equal to the new combo gets the success icon before
		// any other test runs. Example: with a previous combo of 2, a new combo of 4 and slots at
		// 2, 4 and 6, slot 2 counts as already reached, slot 4 gets the success icon, and slot 6
		// is still to reach.
		if (mission.comboCount == currData.missionCombo) {
			// 마지막에 달성하였을때.
			SetAchieveUIs("S_ICON_002", CustomColor.Color_20);
		} else if (currData.missionCombo < mission.prevMission.comboCount || (currData.missionCombo == mission.prevMission.comboCount && currData.missionCombo < mission.comboCount)) {
			// 이미 달성한 슬롯.
			SetAchieveUIs(string.Empty, CustomColor.Color_20);
		} else if (mission.comboCount < currData.missionCombo && mission.prevMission.comboCount < mission.comboCount) {
			// 진행할 슬롯.
			SetAchieveUIs(string.Empty, CustomColor.Color_12);
		} else if (mission.comboCount <= mission.prevMission.comboCount && prevData.missionCombo < currData.missionCombo && prevData.missionCombo <= mission.prevMission.comboCount) {
			// 실패 슬롯.
			SetAchieveUIs("S_ICON_003", CustomColor.Color_12);
		} else {
			SetAchieveUIs(string.Empty, CustomColor.Color_12);
		}
	}

	void SetItem(SeasonGameMissionComboRewardData data)
	{
		int itemTid = 0;
		int itemValue = 0;
		// Only the first reward entry of the row is shown. An item id with no ItemTBL row leaves
		// the slot's item as it was.
		data.GetRewardItem(0, out itemTid, out itemValue);
		var tbl = ItemTBL.GetData(itemTid);
		if (null == tbl) {
			return;
		}

		// The item unit is initialised again on every call, before it is applied.
		uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
		uxRewardItem.Apply(new ItemUnit(tbl.uID, itemValue));
	}

	/// <summary>
	/// 콤보를 표시한다.
	/// </summary>
	void SetRoundLabel(int round)
	{
		UIUtil.SetLabel(label_Round, Manage.Utility.GetStringFormat(911034, round.ToString()));
	}

	void SetItemPosition(Vector3 pos)
	{
		var p = new Vector3();
		p.x = pos.x;
		// Y is kept from the slot itself, so only the horizontal placement follows the thumb.
		p.y = transform.localPosition.y;
		p.z = pos.z;
		transform.localPosition = p;
	}

	void SetAchieveUIs(string spriteName, UIColor color)
	{
		UIUtil.SetColor(sprite_Arrow, color);
		UIUtil.SetColor(label_Round, color);
		// An empty name hides the icon after the colours are set; any other name activates the
		// icon and sets its sprite.
		if (string.Empty == spriteName) {
			UIUtil.SetActive(sprite_Achieve, false);
			return;
		}

		UIUtil.SetActive(sprite_Achieve, true);
		UIUtil.SetSprite(sprite_Achieve, spriteName, false);
	}
}
