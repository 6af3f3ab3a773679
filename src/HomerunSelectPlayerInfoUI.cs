using UnityEngine;

/// <summary>
/// The batter picked for the homerun run.
/// </summary>
public class HomerunSelectPlayerInfoUI : UIBase
{
	[SerializeField] UILabel label_Name = null;

	public int uniqueID { get; private set; }

	public void Apply(int destUID)
	{
		uniqueID = destUID;
		PlayerBase card = Manage.Utility.FindPlayerCard(destUID);
		UIUtil.SetLabel(label_Name, (card != null) ? card.name : string.Empty);
	}
}
