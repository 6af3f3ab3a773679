/// <summary>
/// State of the new-user daily event button of the lobby: none, new, or in use.
/// </summary>
public enum NEWDAILY_STATE
{
    NONE,
    NEW,
    USE,
}
