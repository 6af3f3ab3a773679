public class MatchPlayerChangeUI : UIBase
{
}
