using UnityEngine;

/// <summary>
/// Middle part of the friendly match room: the mode's season and the ticket timer.
/// </summary>
public class VersusMatchMiddle : MonoBehaviour
{
	[SerializeField] UILabel label_Timer = null;

	VersusInfo vsInfo;

	public void Init() { UIUtil.SetLabel(label_Timer, string.Empty); }
	public void Apply(VersusInfo info) { vsInfo = info; Refresh(); }

	public void Refresh()
	{
		VersusDescInfo desc = Singleton<VersusManager>.Inst.vsDescInfo;
		if (desc == null) return;
		ExpireTimer timer = desc.seasonExpireTime;
		UIUtil.SetLabel(label_Timer, Manage.Utility.ToExpireTimerStringStyle2(ref timer));
	}

	public void HideTimer() { UIUtil.SetActive(label_Timer, false); }
}
