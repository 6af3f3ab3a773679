/// <summary>
/// A card collection series (CollectionTBL row) and where the player stands on it.
/// </summary>
public class CollectionSeriesData
{
    public enum State
    {
        Normal = 0,
        NeedReward,
        Complete,
    }

    public State NowState = State.Normal;
}
