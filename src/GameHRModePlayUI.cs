public class GameHRModePlayUI : UIBase
{
}
