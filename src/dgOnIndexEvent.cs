/// <summary>
/// Callback receiving a single int index.
/// </summary>
public delegate void dgOnIndexEvent(int index);
