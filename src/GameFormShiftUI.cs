public class GameFormShiftUI : UIBase
{
}
