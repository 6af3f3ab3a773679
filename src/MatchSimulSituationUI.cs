public class MatchSimulSituationUI : UIBase
{
}
