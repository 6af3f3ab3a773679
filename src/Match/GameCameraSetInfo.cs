namespace Match
{
	public class GameCameraSetInfo
	{
	}
}
