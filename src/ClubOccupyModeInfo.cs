//! 클럽결전 모드정보
public class ClubOccupyModeInfo : Match.GameModeInfo
{
	public ClubOccupyModeInfo ()
	{
	}
	
	public override Match.GameMode GetGameMode()
	{
		return Match.GameMode.ClubOccupy;
	}
	
	public override string GetModeString()
	{
		// The mode title comes from the string table by a fixed key.
		return Manage.Utility.GetString(910139);//ES_11324 == 클럽결전
	}
	
	public override string GetValueString (bool isAway) {
		return null;
	}
	
	/// <summary>
	/// The manager argument is not read; every call returns a new instance.
	/// </summary>
	public static ClubOccupyModeInfo MakeModeInfo (Club.OccupyManager occupyMgr)
	{
		return new ClubOccupyModeInfo();
	}
}
