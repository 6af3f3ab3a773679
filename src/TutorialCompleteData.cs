/// <summary>The reward for finishing the tutorial: an item and its amount.</summary>
public class TutorialCompleteData
{
	public int RewardItem;
	public int RewardItemValue;
}
