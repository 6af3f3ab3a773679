using System.Text;
using UnityEngine;

/// <summary>
/// The buff choice of the homerun start screen: a line for each buff of the buff table, its name,
/// its price and whether the set info has it on; a click turns a buff on or off.
/// </summary>
public class HomerunBuffItemInfoUI : UIBase
{
	[SerializeField] UILabel label_Buffs = null;

	public dgOnClickBuffItem onClickSelectBuff { get; set; }

	public void Apply()
	{
		Homerun.GameSetInfo info = Singleton<HomerunManager>.Inst.GetGameSetInfo();
		StringBuilder lines = new StringBuilder();
		for (int i = 0; i < (int)BuffItemEffectType.e_MAX; ++i)
		{
			HomerunBuffItemData data = HomerunBuffItemTBL.GetData(i);
			if (data == null) continue;
			bool on = info != null && info.selectBuffItemInfo.GetBuffItemState((BuffItemEffectType)i);
			if (lines.Length > 0) lines.Append('\n');
			lines.AppendFormat("{0}: {1} ({2})", Manage.Utility.GetString(data.buffNameStringID),
				0 < data.buffCash ? Manage.Utility.GetStringFormat(901061, Manage.Utility.GetMoneyText(data.buffCash)) : Manage.Utility.GetStringFormat(901062, Manage.Utility.GetMoneyText(data.buffMoney)),
				Manage.Utility.GetString(on ? STRING.ACTIVE_ON : STRING.ACTIVE_OFF));
		}
		UIUtil.SetLabel(label_Buffs, lines.ToString());
	}

	public void OnClickBuff(int buffID)
	{
		Homerun.GameSetInfo info = Singleton<HomerunManager>.Inst.GetGameSetInfo();
		bool active = info == null || !info.selectBuffItemInfo.GetBuffItemState((BuffItemEffectType)buffID);
		if (onClickSelectBuff != null) onClickSelectBuff(buffID, active);
		Apply();
	}
}
