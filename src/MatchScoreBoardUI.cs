public class MatchScoreBoardUI : UIBase
{
}
