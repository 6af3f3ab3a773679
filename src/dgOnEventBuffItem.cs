/// <summary>
/// Callback receiving the int ID of a buff item event.
/// </summary>
public delegate void dgOnEventBuffItem(int buffID);
