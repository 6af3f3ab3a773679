public class ControlTimerUI : UIBase
{
}
