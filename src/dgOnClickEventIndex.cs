/// <summary>
/// Click callback receiving the int index of the clicked event.
/// </summary>
public delegate void dgOnClickEventIndex(int nIndex);
