/// <summary>
/// A versus mode screen part that shows a mode.
/// </summary>
public interface IVersusMode
{
	void SetRoster(int roster);
}
