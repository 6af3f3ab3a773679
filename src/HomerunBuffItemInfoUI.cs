using UnityEngine;

/// <summary>
/// The buff choice of the homerun start screen; each buff of the set info is on or off.
/// </summary>
public class HomerunBuffItemInfoUI : UIBase
{
	public dgOnClickBuffItem onClickSelectBuff { get; set; }

	public void Apply() { }

	public void OnClickBuff(int buffID)
	{
		Homerun.GameSetInfo info = Singleton<HomerunManager>.Inst.GetGameSetInfo();
		bool active = info == null || !info.selectBuffItemInfo.GetBuffItemState((BuffItemEffectType)buffID);
		if (onClickSelectBuff != null) onClickSelectBuff(buffID, active);
	}
}
