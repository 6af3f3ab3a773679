namespace Homerun
{
	/// <summary>
	/// The running special ball event of the homerun mode.
	/// </summary>
	public class SpecialBallEventInfo
	{
	}

}
