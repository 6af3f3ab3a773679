public class MatchRewardPickSlotUI : UIBase
{
}
