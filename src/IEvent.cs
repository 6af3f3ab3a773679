/// <summary>
/// A queued event of an EventCache: Active runs it and reports the end, Break stops it.
/// </summary>
public interface IEvent
{
	void Active(dgEventFinish onFinish);
	void Break();
}
