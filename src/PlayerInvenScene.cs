/// <summary>
/// Player inventory sub-scene of team management.
/// </summary>
public class PlayerInvenScene : TeamManageSubScene
{
}
