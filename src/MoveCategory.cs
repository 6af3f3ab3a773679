/// <summary>
/// First codes of AppMove.Action (see AppMove.Initialize) by the screen group they open.
/// </summary>
public static class MoveCategory
{
	public const int TeamManage = 200;
}
