public class MatchRunnerUI : UIBase
{
}
