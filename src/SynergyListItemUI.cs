/*
 * One row of the synergy list. Apply stores the data, colours the mark, fills the skill name and
 * description from SkillListTBL, writes the player-count text and starts unselected. SetSelected
 * swaps background and text colours and switches the count text between two format strings; a
 * click passes the stored data to onClickSynergy.
 */
using UnityEngine;

public class SynergyListItemUI : UIBase
{
	public delegate void dgOnClickSynergy(SynergyData data);
	public SynergyListItemUI.dgOnClickSynergy onClickSynergy;
	[SerializeField]
	private UISprite sprite_Mark;
	[SerializeField]
	private UISprite sprite_BG;
	[SerializeField]
	private UILabel label_Name;
	[SerializeField]
	private UILabel label_Desc;
	[SerializeField]
	private UILabel label_CurInfo;
	public SynergyData synergyData
	{
		get;
		private set;
	}

	public override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// A null argument leaves the previous data and display untouched.
	/// </summary>
	public void Apply(SynergyData data)
	{
		if (data != null)
		{
			this.synergyData = data;
			this.SetSynergyMark(this.synergyData);
			this.SetSynergyName(this.synergyData);
			this.SetSynergyInfo(this.synergyData, false);
			this.SetSelected(false);
		}
	}

	private void SetSynergyMark(SynergyData data)
	{
		// The mark colour depends only on usableSynergy.
		if (data.usableSynergy)
		{
			UIUtil.SetColor(this.sprite_Mark, CustomColor.Color_13);
		}
		else
		{
			UIUtil.SetColor(this.sprite_Mark, CustomColor.Color_10);
		}
	}

	private void SetSynergyName(SynergyData data)
	{
		SkillData data2 = SkillListTBL.GetData(data.skillUID);
		// If the skill is missing from the table, name and description keep their previous text.
		if (data2 != null)
		{
			UIUtil.SetLabel(this.label_Name, Manage.Utility.GetString(data2.nameID), null);
			UIUtil.SetLabel(this.label_Desc, Manage.Utility.GetString(data2.skillExplainID), null);
		}
	}

	private void SetSynergyInfo(SynergyData data, bool bActive = false)
	{
		// The format string is chosen by selection state, and playerCount and lstCount are passed
		// in that order.
		string countText = string.Format(Manage.Utility.GetString((!bActive) ? 925416 : 925417), data.playerCount, data.lstCount);
		UIUtil.SetLabel(this.label_CurInfo, countText, null);
	}

	public void SetSelected(bool bActive)
	{
		UIUtil.SetColor(this.sprite_BG, (!bActive) ? CustomColor.Color_07 : CustomColor.Color_20);
		UIUtil.SetColor(this.label_Name, (!bActive) ? CustomColor.Color_08 : CustomColor.Color_07);
		UIUtil.SetColor(this.label_Desc, (!bActive) ? CustomColor.Color_10 : CustomColor.Color_07);
		// Colours change even before Apply; the count text is updated only once data exists.
		if (this.synergyData != null)
		{
			this.SetSynergyInfo(this.synergyData, bActive);
		}
	}

	public void OnClickItem()
	{
		// Clicks before any data is applied are ignored.
		if (this.onClickSynergy != null && this.synergyData != null)
		{
			this.onClickSynergy(this.synergyData);
		}
	}
}
