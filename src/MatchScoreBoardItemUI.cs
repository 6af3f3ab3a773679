public class MatchScoreBoardItemUI : UIBase
{
}
