public class MatchPausePopupUI : UIBase
{
}
