/*
 * Fills a panel describing a match team's stadium occupation bonus. Apply first resets every
 * widget to a dimmed placeholder state through ApplyDefault and sets the fixed captions. Only when
 * the team holds a stadium (positive occupyStadiumID) does it then show that stadium's name and
 * its stat bonus from the reward table. It also shows an on/off label chosen by whether that
 * stadium is owned relative to the current match stadium.
 */
using Club;
using UnityEngine;

public class OccupyBuffInfoUI : UIBase
{
	[SerializeField] Unit.StringUIs	unit_Strings;
	[SerializeField]	UITexture	texture_Icon;
	[SerializeField]	UILabel		label_Name;
	[SerializeField]	UILabel		label_OnOff;
	[SerializeField]	UILabel		label_StatName;
	[SerializeField]	UILabel		label_StatValue;
	[SerializeField]	UILabel		label_None;


	/// <summary>
	/// Both properties read through Match.Instance on every access, so they need a running match
	/// with a loaded stadium manager.
	/// </summary>
	public	Match.GameManager		gameMgr		{get{return Match.Instance.gameMgr;}}	
	public	int						stadiumID	{get{return gameMgr.stadiumMgr.stadiumData.uID;}}

	public	void	Apply(Match.Team team)
	{
		if(team == null){
			return;
		}

		ApplyDefault();
		ApplyStrings();
		// A zero or negative id leaves the placeholder state from ApplyDefault in place, with the
		// None label showing.
		if(0 < team.teamInfo.occupyStadiumID){
			UIUtil.SetActive(label_None, false);
			ApplyStatInfo(team.teamInfo.occupyStadiumID);
			bool	bMine	= Utility.IsOwner(team.teamInfo.occupyStadiumID, stadiumID);
			UIUtil.SetLabel(label_Name, Utility.GetStadiumName(team.teamInfo.occupyStadiumID));
			UIUtil.SetActive(label_OnOff, true);
			// Picks one of two label values by the ownership result above.
			UIUtil.SetLabel(label_OnOff, bMine ? 910135 : 910136);
			UIUtil.SetTexture(texture_Icon, Utility.GetStadiumTextureFromStadiumID(stadiumID), false);
			UIUtil.SetColor(texture_Icon, 1.0f);
		}
	}
	void	ApplyStrings()
	{
		Unit.StringUIs.SetLabel(unit_Strings, 0, 910133);
		Unit.StringUIs.SetLabel(unit_Strings, 1, 910376);
		Unit.StringUIs.SetLabel(unit_Strings, 2, 910377);
	}
	void	ApplyDefault()
	{
		UIUtil.SetActive(label_None, true);
		UIUtil.SetLabel(label_Name, "-");
		UIUtil.SetTexture(texture_Icon, Utility.GetStadiumTexture("C_FIELD_CHAMPIONS"), false);
		UIUtil.SetColor(texture_Icon, 0.2f);
		UIUtil.SetLabel(label_StatName, "-");
		UIUtil.SetLabel(label_StatValue, "-");
		UIUtil.SetActive(label_OnOff, false);
	}
	bool	ApplyStatInfo(int stadiumID)
	{
		ClubOccupyBuffRewardData	optData	= ClubOccupyBuffRewardTBL.GetData(stadiumID);

		// With no table row for the stadium, the stat labels keep their "-" placeholders.
		if(optData == null){
			return false;
		}
		UIUtil.SetLabel(label_StatName, Manage.Utility.GetAddStatName(optData.addStat.statType));
		UIUtil.SetLabel(label_StatValue, string.Format("+{0}", optData.addStat.statValue));
		return true;
	}
}
