public class MatchResultVsPointGradeUI : UIBase
{
}
