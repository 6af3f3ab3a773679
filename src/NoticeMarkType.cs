/// <summary>
/// Kind of a notice badge: a menu badge (Main) or a club badge.
/// </summary>
public enum NoticeMarkType
{
    Main,
    Club,
}
