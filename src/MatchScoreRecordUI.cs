public class MatchScoreRecordUI : UIBase
{
}
