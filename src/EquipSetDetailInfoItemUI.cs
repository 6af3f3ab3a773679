/*
 * Fills one set-bonus row with the set name, the player's current piece count for that set and the
 * piece count of the set's last step, and passes each stat icon its own step index.
 */
using Manage;


public class EquipSetDetailInfoItemUI : UIBase
{
	public UILabel				label_SetName;
	public UILabel				label_CurrCount;					// 현재 활성화 카운터
	public UILabel				label_MaxCount;					// 최대 카운터

	public UIGrid				uiGrid;
	public EquipSetStatIconItemUI[]	uiSetStatIcons;

	public void Apply(PlayerBase player, EquipSetData _eqSet)
	{
		// Labels are cleared first, so a null set or player leaves the row hidden with empty text.
		Reset();

		if (null != _eqSet && null != _eqSet.setDatas && null != player)
		{
			SetActive(true);

			if (null != uiSetStatIcons && 0 < uiSetStatIcons.Length)
			{
				int type = 0;
				// Each icon's index becomes its step: icon 0 shows setDatas[0], icon 1 shows
				// setDatas[1], and icons beyond the step count hide themselves.
				foreach(var item in uiSetStatIcons)
					item.Apply(player, _eqSet, type++);
			}

			UIUtil.SetLabel(label_SetName, _eqSet.nameNO, null);
			UIUtil.SetLabel(label_CurrCount, player.equipment.GetSetCount(_eqSet.uID).ToString(), null);
			// The last entry of setDatas supplies the maximum count.
			UIUtil.SetLabel(label_MaxCount, Utility.GetStringFormat(932131, _eqSet.setDatas[_eqSet.setDatas.Count - 1].setCount), null);
		}
		else
		{
			SetActive(false);
		}
	}

	void Reset()
	{
		UIUtil.SetLabel(label_SetName, string.Empty);
		UIUtil.SetLabel(label_CurrCount, string.Empty);
		UIUtil.SetLabel(label_MaxCount, string.Empty);
	}
}
