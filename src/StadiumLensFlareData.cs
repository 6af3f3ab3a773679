/// <summary>
/// Holds day and night lens flare paths plus a change inning; a path counts as set unless it is
/// "0", empty or "-".
/// </summary>
public class StadiumLensFlareData
{
    public string path_day;
    public string path_night;
    public int changeInning;

    public bool isDayPath { get { return path_day != "0" && path_day != string.Empty && path_day != "-"; } }
    public bool isNightPath { get { return path_night != "0" && path_night != string.Empty && path_night != "-"; } }
    public bool isValid { get { return isDayPath || isNightPath; } }
}
