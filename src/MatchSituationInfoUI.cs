public class MatchSituationInfoUI : UIBase
{
}
