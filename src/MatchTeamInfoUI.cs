public class MatchTeamInfoUI : UIBase
{
}
