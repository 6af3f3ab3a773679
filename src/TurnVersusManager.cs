/// <summary>
/// State of the turn versus mode.
/// </summary>
public class TurnVersusManager : Singleton<TurnVersusManager>
{
}
