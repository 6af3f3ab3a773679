public class MatchThrowControlUI : UIBase
{
}
