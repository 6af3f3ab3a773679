/// <summary>
/// Callback taking a year and a team for staff item use.
/// </summary>
public delegate void dgStaffItemUseInfo(int year, int team);
