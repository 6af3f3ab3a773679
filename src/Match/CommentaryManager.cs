namespace Match
{
	public class CommentaryManager
	{
	}
}
