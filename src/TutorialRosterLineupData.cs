/// <summary>A tutorial lineup slot: the player and his DH batting order and position.</summary>
public class TutorialRosterLineupData
{
	public int PlayerUID;
	public int DHBattingOrder;
	public PlayerPosition DHPosition;
}
