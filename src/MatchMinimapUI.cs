public class MatchMinimapUI : UIBase
{
}
