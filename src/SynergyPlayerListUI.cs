using UnityEngine;

/// <summary>The players a synergy lists, each marked when the roster lineup holds him.</summary>
public class SynergyPlayerListUI : UIBase
{
	public UILabel[] label_Names;
	public GameObject[] goInLineup;

	public void Apply(SynergyData data)
	{
		for (int i = 0; i < label_Names.Length; ++i)
		{
			Synergy.PlayerInfo info = (null != data && i < data.lstCount) ? data.lstPlayers[i] : null;
			PlayerData pd = null != info ? PlayerTBL.GetData(info.playerID) : null;
			UIUtil.SetActive(label_Names[i], null != info);
			UIUtil.SetLabel(label_Names[i], null != pd ? pd.name : string.Empty);
			if (i < goInLineup.Length) UIUtil.SetActive(goInLineup[i], null != info && info.isLineup);
		}
	}
}
