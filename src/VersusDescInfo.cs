/// <summary>
/// Season dates of the versus modes.
/// </summary>
public class VersusDescInfo
{
}
