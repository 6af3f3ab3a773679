/*
 * Shows a uniform's name, icon and buff stat for one item. For a positive item id found in the
 * item table, with buff data found in the uniform spec table, the buff's name, stat kind and value
 * and the item icon are shown. Any other case shows "not selected" text, dashes and the team's
 * default uniform icon.
 */
using UnityEngine;

public class UniformInfoItemUI : UIBase
{
	[SerializeField] private UILabel		label_UniformName = null;
	[SerializeField] private UITexture		texture_UniformIcon = null;

	[SerializeField] private UILabel		label_StatName = null;
	[SerializeField] private UILabel		label_StatValue = null;
	
	public override void Init()
	{
		base.Init();
	}
	private void SetStaticUI()
	{
		UIUtil.SetLabel(label_StatName, StringMsgTBL.Type.GAME_TRADITIONSTAT_CONDITION);
	}
	public void Apply(int _teamID, int _uniformItemID)
	{
		// An item id of zero or less skips the lookup, and the buff data is keyed by the item's
		// itemEffectValue.
		ItemTBLData spcUniform = 0 < _uniformItemID ? ItemTBL.GetData(_uniformItemID) : null;
		UniformBuffData spcData = null != spcUniform ? ManageUniformSpecTBL.GetBuffInfo(spcUniform.itemEffectValue) : null;
		if(null != spcUniform && null != spcData)
		{
			UIUtil.SetLabel(label_UniformName, spcData.GetName());
			// The stat label reads either condition or additional, depending on the buff's
			// isCondition flag.
			UIUtil.SetLabel(label_StatName, spcData.isCondition ? StringMsgTBL.Type.GAME_TRADITIONSTAT_CONDITION : StringMsgTBL.Type.GAME_TRADITIONSTAT_ADDITIONAL);
			// Example: a buff Value of 3 is shown as "+3".
			UIUtil.SetLabel(label_StatValue, "+" + spcData.Value);
			UIUtil.SetTexture(texture_UniformIcon, Manage.Utility.GetItemIcon(spcUniform.itemIcon));
		}
		else
		{
			TeamListData teamData = TeamListTBL.GetData(_teamID);
			UIUtil.SetLabel(label_UniformName, StringMsgTBL.Type.SHOP_NOSELECTED);
			UIUtil.SetLabel(label_StatName, "-");
			UIUtil.SetLabel(label_StatValue, "-");
			// An unknown team id gives a null texture for the icon.
			UIUtil.SetTexture(texture_UniformIcon, null == teamData ? null : Manage.Utility.GetItemIcon(teamData.teamUniformIcon));
		}
	}
}
