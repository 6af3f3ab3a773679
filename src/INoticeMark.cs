/// <summary>
/// A notice badge registered with NoticeMarkManager; Refresh makes it show or hide itself again.
/// </summary>
public interface INoticeMark
{
    NoticeMarkType markType { get; }
    void Refresh();
}
