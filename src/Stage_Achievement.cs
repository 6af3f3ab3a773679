/*
 * Builds an achievement browser from three linked lists and a detail panel. AchievementUI.Apply
 * takes the first entry of AchievementManager's m_achieveList and fills the Large list and the two
 * type lists after it in order, each from the group of the selected entry, recycling rows through
 * GameObjectPool. Clicking a row highlights it and refills the lists after it; a click in the last
 * list opens AchievementDetailInfo instead. The detail panel shows five levels through
 * AchievementDetail_Item rows and enables its reward button only when the current level's
 * condition is met.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AchievementDetailInfo : MonoBehaviour
{
	/// <summary>
	/// label[0] gets a fixed string and is repositioned beside the max count in OnSelectAction.
	/// label[1] gets a fixed string in Awake.
	/// </summary>
	[SerializeField] UILabel[] label;

	[SerializeField] UILabel label_detailTitle;
	[SerializeField] UILabel label_detailDesc;
	[SerializeField] UILabel label_detailCountCurrent;
	[SerializeField] UILabel label_detailCountMax;
	[SerializeField] UILabel label_detailReward;

	[SerializeField] UIButton button_Reward;

	/// <summary>
	/// One entry per level. Refresh applies each entry with its array index as the level index.
	/// </summary>
	[SerializeField] AchievementDetail_Item[] detailItem;

	public System.Action<int, int> rewardAction = null;

	/// <summary>
	/// Set by Apply. Refresh returns early while it is null.
	/// </summary>
	AchievementData CurrentData;

	void Awake()
	{
		UIUtil.SetLabel(label[0], 952002, null);
		UIUtil.SetLabel(label[1], 951005, null);

		for (int i = 0; i < detailItem.Length; ++i)
		{
			detailItem[i].ClickAction = OnSelectAction;
		}

		// The panel starts hidden and is shown by Apply.
		gameObject.SetActive(false);
	}

	public void Apply ( AchievementData data, bool bForceShow = true )
	{
		gameObject.SetActive(true);
		CurrentData = data;

		Refresh();
	}

	public void Refresh ()
	{
		if (CurrentData == null)
			return;

		for ( int i = 0; i < detailItem.Length; ++i )
			detailItem[i].Apply(CurrentData, i );

		// Selects the current level, capped at index 4, so a clear level of 5 selects the fifth
		// entry.
		OnSelectAction(CurrentData.nClearLevel > 4 ? 4 : CurrentData.nClearLevel );
	}

	/// <summary>
	/// Completion is inferred from the reward button, which OnSelectAction leaves disabled unless
	/// the shown level can be claimed.
	/// </summary>
	public bool IsAllComplete ()
	{
		return !button_Reward.isEnabled;
	}

	public void Hide ()
	{
		gameObject.SetActive(false);
	}

    void OnSelectAction(int index)
    {
        ItemTBLData item = Manage.Utility.GetItemData(CurrentData.missionAchieveData.nReward_Item[index]);

        UIUtil.SetLabel(label_detailTitle, CurrentData.missionAchieveData.szMission_Small_Name, null);

        UIUtil.SetLabel(
            label_detailDesc, 
            Manage.Utility.GetStringFormat(CurrentData.missionAchieveData.szMission_Text, new object[] { CurrentData.missionAchieveData.nMission_Condition[index].ToString() }), 
            null);

        UIUtil.SetLabel(label_detailReward, Manage.Utility.GetItemName(item.uID, CurrentData.missionAchieveData.nReward_Count[index], true), null);

        UIUtil.SetLabel(label_detailCountCurrent, CurrentData.nProgress.ToString(), null);
        UIUtil.SetLabel(label_detailCountMax, string.Format("/{0}", CurrentData.missionAchieveData.nMission_Condition[index].ToString()), null);

        // Disabled by default and enabled below only when the chosen index equals nClearLevel and
        // progress has reached that level's condition. For example, with clear level 2, progress
        // 30 and condition 25, index 2 enables it but index 3 does not.
        button_Reward.isEnabled = false;

        // Moves label[0] to the max-count label's x plus its width plus 5, keeping its y, so the
        // label's position follows the length of the count text.
        label[0].transform.localPosition = new Vector3(5f + label_detailCountMax.transform.localPosition.x + label_detailCountMax.width,
                                                        label[0].transform.localPosition.y,
                                                        0f);

        if (CurrentData.nClearLevel == index && CurrentData.nProgress >= CurrentData.missionAchieveData.nMission_Condition[index])
        {
            button_Reward.isEnabled = true;
        }

        for ( int ii = 0; ii < detailItem.Length; ++ii )
        {
            detailItem[ii].Select(index == ii ? true : false);
        }
    }

	public void OnReward ()
	{
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Sends the achievement's UID and its current clear level, not the level the user
        // selected.
        rewardAction(CurrentData.UID, CurrentData.nClearLevel);
	}

	public void OnClose ()
	{
        AppSound.PlayUISound(UIEffectSound.Cancel);
        gameObject.SetActive(false);
	}
}

public class AchievementDetail_Item : MonoBehaviour
{
	[SerializeField] UILabel label_level;
	[SerializeField] UILabel label_count;
	[SerializeField] UISprite[] sprite_state;
	[SerializeField] UISprite sprite_select;
	[SerializeField] UISprite sprite_complete;

    [SerializeField] Unit.ItemUnitUI itemUI;

	public System.Action<int> ClickAction = null;

	/// <summary>
	/// The level index for this row, set by Apply and passed to ClickAction on click.
	/// </summary>
	int index;

	public void Apply ( AchievementData data, int _index )
	{
        index = _index;

		// Levels display one-based, so index 0 shows Lv.1.
		UIUtil.SetLabel(label_level, string.Format("Lv.{0}", (index + 1)), null);
		
		UIUtil.SetLabel(label_count, Manage.Utility.GetStringFormat(954009, new object[] { data.missionAchieveData.nMission_Condition[index].ToString() }), null);

		var item = Manage.Utility.GetItemData(data.missionAchieveData.nReward_Item[index]);

		if (null != itemUI )
		{
			itemUI.SetToolTip(null, false);
			itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
			// The tooltip is cleared and the icon shows only the reward item, with count 0.
			itemUI.Apply(new ItemUnit(item.uID, 0), false);
		}

		// Levels below nClearLevel count as cleared and show the complete mark. The level at
		// nClearLevel is colored by whether progress meets its condition. Later levels use dimmed
		// colors.
		if (data.nClearLevel > _index)
		{
			sprite_state[0].color = ContentsColorTBL.GetColor(19);
			sprite_state[1].color = ContentsColorTBL.GetColor(19);

			label_level.color = CustomColor.Color_07;
			label_count.color = CustomColor.Color_07;

			sprite_complete.gameObject.SetActive(true);
		}
		else if (data.nClearLevel == _index)
		{
			if ( data.nProgress >= data.missionAchieveData.nMission_Condition[index] )
			{
				sprite_state[0].color = ContentsColorTBL.GetColor(19);
				sprite_state[1].color = ContentsColorTBL.GetColor(19);
			}
			else
			{
				sprite_state[0].color = ContentsColorTBL.GetColor(20);
				sprite_state[1].color = ContentsColorTBL.GetColor(20);
			}

			label_level.color = CustomColor.Color_07;
			label_count.color = CustomColor.Color_07;

			sprite_complete.gameObject.SetActive(false);
		}
		else
		{
			sprite_state[0].color = ContentsColorTBL.GetColor(9);
			sprite_state[1].color = ContentsColorTBL.GetColor(9);

			label_level.color = CustomColor.Color_10;
			label_count.color = CustomColor.Color_10;

			sprite_complete.gameObject.SetActive(false);
		}
	}

	void OnClick ()
	{
		ClickAction ( index );
	}

	public void Select (bool bSelect )
	{
		sprite_select.gameObject.SetActive(bSelect);
	}
}

public class AchievementItem : UIDragScrollView
{
	[SerializeField] UILabel label_title;
	[SerializeField] UILabel label_completecount;

	[SerializeField] GameObject Complete;
	[SerializeField] GameObject sprite_select;
	[SerializeField] GameObject sprite_rewardable;

	/// <summary>
	/// Supplied on each Apply. OnClick passes this row's type and data back through it.
	/// </summary>
	System.Action<ELEMENT_ACHIEVEMENT_TYPE, AchievementData> action = null;
	AchievementData data;
	ELEMENT_ACHIEVEMENT_TYPE type;

	public void Awake()
	{
	}

	public void Apply ( ELEMENT_ACHIEVEMENT_TYPE _type, AchievementData _data, System.Action<ELEMENT_ACHIEVEMENT_TYPE, AchievementData> _action )
	{
		data = _data;
		action = _action;
		type = _type;
		Refresh();
	}

	public void Refresh ()
	{
		// Small rows derive their level from nClearLevel. Other rows ask AchievementManager for
		// their reward and completion state.
		if (type == ELEMENT_ACHIEVEMENT_TYPE.Small)
		{
			UIUtil.SetLabel(label_title, data.missionAchieveData.szMission_Small_Name, null);

			Complete.SetActive(true);

			// The rewardable marker shows when the state, cast to int, is 0.
			sprite_rewardable.SetActive((int)data.state == 0 ? true : false );

			// A clear level of 5 shows Lv.5 in the finished colors. Below that, the next level to
			// clear is shown, so clear level 2 shows Lv.3.
			if (data.nClearLevel == 5)
			{
				Complete.GetComponent<UISprite>().color = CustomColor.Color_17;
				UIUtil.SetLabel(label_completecount, string.Format("Lv.{0}", (data.nClearLevel)), null);
				label_completecount.color = CustomColor.Color_07;
			}
			else
			{
				Complete.GetComponent<UISprite>().color = CustomColor.Color_09;
				UIUtil.SetLabel(label_completecount, string.Format("Lv.{0}", (data.nClearLevel + 1)), null);
				label_completecount.color = CustomColor.Color_11;
			}
		}
		else
		{
			if (type == ELEMENT_ACHIEVEMENT_TYPE.Large )
				UIUtil.SetLabel(label_title, data.missionAchieveData.szLarge_String, null);
			else
				UIUtil.SetLabel(label_title, data.missionAchieveData.szNormal_String, null);
			// 보상칸.
			sprite_rewardable.SetActive((int)Singleton<AchievementManager>.Inst.CheckStateReward(type, data) == 0 ? true : false);

			if (Singleton<AchievementManager>.Inst.CheckStateAllComplete(type, data) == ( AchievementState.Complete))
			{
				Complete.SetActive(true);
				Complete.GetComponent<UISprite>().color = CustomColor.Color_17;

				UIUtil.SetLabel(label_completecount, string.Format("Lv.{0}", ("5") ), null);
				label_completecount.color = CustomColor.Color_07;
			}
			else
			{
				Complete.SetActive(false);
			}
		}
	}

	public void Select ( AchievementData _data )
	{
		// Compares by reference, so only a row holding the same AchievementData instance is
		// highlighted.
		if (data == _data)
		{
			sprite_select.SetActive(true);

			label_title.color = CustomColor.Color_07;
		}
		else
		{
			sprite_select.SetActive(false);

			if (type == ELEMENT_ACHIEVEMENT_TYPE.Large)
			{
				label_title.color = CustomColor.Color_09;
			}
			else
			{
				label_title.color = CustomColor.Color_04;
			}
		}
	}

	public void OnPlaySound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	public void OnClick()
	{
		if (action != null)
			action(type, data);
	}
}

public class AchievementUI : UIBase
{
	public enum ScrollType
	{
		ultimatetheme = 0,
		theme,
		article
	};

	[SerializeField] UILabel[] label;
	[SerializeField] UILabel label_rewardablecount;
	[SerializeField] UILabel label_totalcount;

	/// <summary>
	/// Scroll, Grid and pool are indexed by ELEMENT_ACHIEVEMENT_TYPE cast to int, so each needs
	/// entries for types 0 through 2.
	/// </summary>
	[SerializeField] UIScrollView[] Scroll;
	[SerializeField] UIGrid[] Grid;
	[SerializeField] GameObjectPool[] pool;

	[SerializeField] AchievementDetailInfo detailInfo;

	System.Action AllRewardAction = null;

	public override void Init()
	{
		UIUtil.SetLabel(label[0], 952001, null);
		UIUtil.SetLabel(label[1], 951004, null);

		base.Init();
	}

	/// <summary>
	/// An open detail panel is closed first and the back action is reported as handled. Only
	/// otherwise does the base behavior run.
	/// </summary>
	public override bool Shuts()
	{
		if (null != detailInfo && detailInfo.gameObject.activeSelf)
		{
			UIUtil.SetActive(detailInfo.gameObject, false);

			return true;
		}

		return base.Shuts();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(System.Action<int, int> rewardAction, System.Action allRewardAction )
	{
		detailInfo.rewardAction = rewardAction;
		AllRewardAction = allRewardAction;

		// Only the first entry of m_achieveList is used. It seeds the Large list and, through
		// recursion, the two lists after it.
		foreach (var item in Singleton<AchievementManager>.Inst.m_achieveList)
		{
			Apply(ELEMENT_ACHIEVEMENT_TYPE.Large, item.Value);
			break;
		}
	}

	public void Refresh ()
	{
		// Every child of each grid must carry an AchievementItem component.
		for (int i = 0; i < Grid.Length; ++i)
		{
			for ( int j = 0; j < Grid[i].transform.childCount; ++j )
				Grid[i].transform.GetChild(j).GetComponent<AchievementItem>().Refresh();
		}

		UIUtil.SetLabel(label_rewardablecount, Singleton<AchievementManager>.Inst.RewardableCount.ToString(), null);
        UIUtil.SetLabel(label_totalcount, Manage.Utility.GetStringFormat(952008, new object[] { string.Format("{0} / {1}", Singleton<AchievementManager>.Inst.CompelteCount.ToString(), Singleton<AchievementManager>.Inst.TotalCount.ToString()) }), null);

        detailInfo.Refresh();
        // Hides the panel when its reward button is disabled after the refresh.
        if (detailInfo.IsAllComplete())
            detailInfo.Hide();
	}

	public void AllReceive ()
	{
		AllRewardAction();
	}

	void Apply ( ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data )
	{
		List<AchievementData> datas = null;
		// Rows for this type are looked up by the selected entry's first two group values, so the
		// selection decides what the next list shows.
		Singleton<AchievementManager>.Inst.GetAchievementDataByGroup(type, data.missionAchieveData.nMission_Group[0], data.missionAchieveData.nMission_Group[1], out datas);

		// The grid's current rows go back to the pool before new rows are added, so old rows don't
		// accumulate.
		pool[(int)type].Remove(Grid[(int)type].gameObject);

		for (int j = 0; j < datas.Count; ++j)
		{
			var addedUnit = pool[(int)type].AddChild(Grid[(int)type].gameObject);
			addedUnit.GetComponent<AchievementItem>().Apply(type, datas[j], onSelect );
			addedUnit.GetComponent<AchievementItem>().Select(data);
		}

		Scroll[(int)type].ResetPosition();

		Grid[(int)type].Reposition();

		// Recurses until the third type, so filling one list refills every list after it. The
		// detail panel is hidden at each step.
		++type;
		if (type < (ELEMENT_ACHIEVEMENT_TYPE)3)
		{
			Apply(type, data);
		}

		UIUtil.SetActive(detailInfo.gameObject, false);
	}

	void onSelect(ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data)
	{
		for ( int i = 0; i < Grid[(int)type].transform.childCount; ++i )
			Grid[(int)type].transform.GetChild(i).GetComponent<AchievementItem>().Select( data );

		// A click in the first or second list refills the later lists from the clicked entry. A
		// click in the last list opens the detail panel for it.
		++type;
		if ( type < (ELEMENT_ACHIEVEMENT_TYPE)3 )
		{
			Apply(type, data);
		}
		else
		{
			detailInfo.Apply(data );
		}
	}
}
