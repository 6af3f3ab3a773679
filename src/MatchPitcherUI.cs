public class MatchPitcherUI : UIBase
{
}
