public class MatchMessageUI : UIBase
{
}
