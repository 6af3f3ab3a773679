public class MatchBallPickerUI : UIBase
{
}
