public class MatchSituationRecordUI : UIBase
{
}
