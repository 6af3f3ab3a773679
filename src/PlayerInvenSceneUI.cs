using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player inventory screen: how many cards are kept out of the roster.
/// </summary>
public class PlayerInvenSceneUI : UIBase
{
	[SerializeField] UILabel label_Count = null;

	public List<PlayerBase> players { get; private set; }

	public void Apply(List<PlayerBase> list)
	{
		players = (list != null) ? list : new List<PlayerBase>();
		UIUtil.SetLabel(label_Count, players.Count.ToString());
	}
}
