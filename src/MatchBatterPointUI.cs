public class MatchBatterPointUI : UIBase
{
}
