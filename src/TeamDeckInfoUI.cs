using UnityEngine;
using TeamDeck;

/// <summary>Name of the team deck a roster uses (or the no-deck text).</summary>
public class TeamDeckInfoUI : UIBase
{
	public UILabel label_DeckName = null;

	public void Apply(IDs ids)
	{
		UIUtil.SetLabel(label_DeckName, ids.isValid ? Manage.Utility.GetTeamDeckName(ids, false) : Manage.Utility.GetString(921163));
	}
}
