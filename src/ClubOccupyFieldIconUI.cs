/*
 * Shows one occupation field as a selectable icon. Apply hides the labels and join sprite when
 * there is no field or the state is None. Otherwise it stores the field index and fills the name,
 * the join and change markers, and the count and description text for the given state. During
 * Receive and ReceiveOk every field shows its member count and whether that count is within the
 * field limits. During Ing, point and rank appear only for the field whose stadium matches the
 * club's submitted stadium. A click plays a sound, turns the toggle on and reports the stored
 * field index.
 */
using UnityEngine;

public class ClubOccupyFieldIconUI : UIBase
{
	public UILabel	label_FieldName;
	public UILabel	label_Count;
	public UILabel	label_Desc;
	public UISprite	sprite_Join;
	public UISprite	sprite_Change;
	public UISprite	sprite_Select;
	public UIToggle toggle;

	/// <summary>
	/// Set only on the non-empty path of Apply, so OnClickField reports the default 0 until a field
	/// has been applied.
	/// </summary>
	public int fieldIdx
	{ get; private set; }

	public System.Action<int>	onClickField;

	/// <summary>
	/// Read fresh from the ClubManager singleton on each access; SetFieldInfo uses it to tell the
	/// club's own field from the others.
	/// </summary>
	int selStadium
	{
		get {
			return Singleton<ClubManager>.Inst.occupyMgr.myClub.submitStadiumID;
		}
	}

	int minCount
	{
		get {
			return Club.Utility.fieldMinCount;
		}
	}

	int maxCount
	{
		get {
			return Club.Utility.fieldMaxCount;
		}
	}

	public void Apply(Club.OccupyField field, Club.OccupyState state)
	{
		// The hidden set comes from SetActiveUIs, which leaves sprite_Change, sprite_Select and
		// the toggle as they were.
		if (field == null || state == Club.OccupyState.None) {
			SetActiveUIs(false);
			return;
		}
		fieldIdx = field.fieldIdx;

		SetActiveUIs(true);
		SetJoin(field.isJoin);
		SetFieldName(field);
		SetChange(field.isChange);
		SetFieldInfo(field, state);
	}

	void SetFieldName(Club.OccupyField field)
	{
		// A positive stadium ID uses the field's own name. Zero or negative falls back to the
		// default-name row for the field index, and if that row is missing the label keeps its
		// previous text.
		if (0 < field.stadiumID)
		{
			UIUtil.SetLabel(label_FieldName, field.fieldName);
		}
		else
		{
			ClubOccupyDefaultNameData data = ClubOccupyDefaultNameTBL.GetData(field.fieldIdx);
			if (data != null)
				UIUtil.SetLabel(label_FieldName, data.nameID);
		}
	}

	void SetFieldName(string name)
	{
		UIUtil.SetLabel(label_FieldName, name);
	}

	void SetLabel(UILabel label, long count, int stringID)
	{
		UIUtil.SetLabel(label, Manage.Utility.GetStringFormat(stringID, count));
	}

	void SetJoin(bool isJoin)
	{
		UIUtil.SetActive(sprite_Join, isJoin);
	}

	void SetChange(bool isChange)
	{
		UIUtil.SetActive(sprite_Change, isChange);
	}

	void SetFieldInfo(Club.OccupyField field, Club.OccupyState state)
	{
		// Only stadium IDs are compared, so every field sharing the submitted stadium ID counts as
		// the club's own.
		bool isMyFieldInfo = field.stadiumID == selStadium;
		switch(state)
		{
			case Club.OccupyState.Receive:
			case Club.OccupyState.ReceiveOk:
				UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(970607, Manage.Utility.GetMoneyText(field.memberCount)));
				UIUtil.SetLabel(label_Desc, GetAbleSubmib(field));
				break;
			// States other than Receive, ReceiveOk and Ing fall through the switch and leave both
			// labels unchanged.
			case Club.OccupyState.Ing:
				if( isMyFieldInfo ) {
					UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(field.fieldPoint)));
					UIUtil.SetLabel(label_Desc, 0 < field.rank ? Manage.Utility.GetStringFormat(970610, field.rank) : Manage.Utility.GetString(970616));
				} else {
					UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(970607, Manage.Utility.GetMoneyText(field.memberCount)));
					UIUtil.SetLabel(label_Desc, "-");
				}
				break;
		}
	}

	string GetAbleSubmib(Club.OccupyField field)
	{
		// Both bounds are inclusive. With min 5 and max 10, counts of 5 and 10 give string 970799,
		// while 4 or 11 give 970798.
		if (minCount <= field.memberCount && field.memberCount <= maxCount)
		{
			return Manage.Utility.GetString(970799);
		}

		return Manage.Utility.GetString(970798);
	}

	public void SetActiveUIs(bool isActive)
	{
		UIUtil.SetActive(label_FieldName, isActive);
		UIUtil.SetActive(label_Count, isActive);
		UIUtil.SetActive(label_Desc, isActive);
		UIUtil.SetActive(sprite_Join, isActive);
	}

	public void OnClickField()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		// The toggle is set before the callback runs, so the icon already shows as selected when
		// the handler receives fieldIdx.
		if(null != toggle)
			toggle.Set(true);
		if (onClickField != null)
			onClickField(fieldIdx);
	}

	public void OnSelectUI(bool isSelect)
	{
		if (null != toggle)
			toggle.Set(isSelect);
	}
}
