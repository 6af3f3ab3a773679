public class MatchPlayerRecordListUI : UIBase
{
}
