/// <summary>
/// Holds only Max at 0, so counting by Max gives zero commentary sound kinds.
/// </summary>
public enum CommentarySoundType : int
{
	Max = 0
}
