/// <summary>
/// Buffs used only in versus matches.
/// </summary>
public class VersusGameBuffInfo
{
}
