/// <summary>
/// Told by its Observer subject when the subject changes.
/// </summary>
public interface IObserver
{
	void Update();
}
