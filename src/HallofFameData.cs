/// <summary>
/// One hall of fame ranking kind.
/// </summary>
public class HallofFameData
{
}
