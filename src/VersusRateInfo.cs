/// <summary>
/// Win, loss and rank point record of a versus mode.
/// </summary>
public class VersusRateInfo
{
}
