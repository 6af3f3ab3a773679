/// <summary>
/// Player trade sub-scene of team management.
/// </summary>
public class PlayerTradeScene : TeamManageSubScene
{
}
