using UnityEngine;

/// <summary>
/// Top part of the friendly match room: the mode name and whether the user hosts.
/// </summary>
public class VersusMatchTop : MonoBehaviour
{
	[SerializeField] UILabel label_Mode = null;

	public bool isHost { get; private set; }

	public void Initalize(VersusInfo info, bool host)
	{
		isHost = host;
		if (info != null) UIUtil.SetLabel(label_Mode, info.modeType.ToString());
	}
}
