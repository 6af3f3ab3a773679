/// <summary>
/// Callback receiving the IEvent that has finished.
/// </summary>
public delegate void dgEventFinish(IEvent _event);
