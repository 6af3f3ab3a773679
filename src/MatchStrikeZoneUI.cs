public class MatchStrikeZoneUI : UIBase
{
}
