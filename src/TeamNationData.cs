using System.Collections.Generic;

/// <summary>
/// A nation a team or club can belong to (TeamCreateNationTBL row): its id, name and flag icons.
/// The table keeps the continent of each nation; eContinent reads it from there.
/// </summary>
public class TeamNationData
{
    public enum continent
    {
        NA = 0,
        SA,
        ASIA,
        EUROPE,
        AFRICA,
        OCEANIA,
        Max,
    }

    public int nationID;
    public string nationName;
    public string iconName;
    public string iconSmallName;

    public continent eContinent
    {
        get
        {
            for (continent c = continent.NA; c < continent.Max; ++c)
            {
                List<TeamNationData> list = TeamCreateNationTBL.GetTeamNationBycontinent(c);
                if (list.Exists(x => x.nationID == nationID)) return c;
            }
            return continent.NA;
        }
    }
}
