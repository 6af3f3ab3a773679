using UnityEngine;

/// <summary>
/// Tooltip of a homerun buff: its name and text from the buff table.
/// </summary>
public class HomerunBuffTooltipUI : UIBase
{
	[SerializeField] UILabel label_Tooltip = null;

	public void Apply(BuffItemEffectType type)
	{
		HomerunBuffItemData data = HomerunBuffItemTBL.GetData((int)type);
		UIUtil.SetLabel(label_Tooltip, (data != null) ? Manage.Utility.GetString(data.buffToolTipStringID) : string.Empty);
	}
}
