/// <summary>
/// One team group row of TeamGroupTBL: name strings, colours, league, division, stadium, year.
/// </summary>
public class TeamGroupData
{
	public int		teamGroupNo;
	public int		teamNameFullNo;
	public int		teamNameShortNo;
	public int		commonNameFullNo;
	public int		commonNameShortNo;
	public int		teamMainColorId;
	public int		teamSubColorId;
	public int		teamSymbolColorId;
	public bool		teamChageable;
	public bool		teamIsWithDH;
	public int		teamLeague;
	public int		teamDivision;
	public int		teamStadium;
	public int		teamYear;
}
