/// <summary>
/// Tutorial result kinds from Best 0 to Fail 3, with Max at 4 as their count.
/// </summary>
public enum TutorialType
{
	Best,
	Normal,
	OverPitch,
	Fail,
	Max
}
