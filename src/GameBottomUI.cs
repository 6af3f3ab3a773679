public class GameBottomUI : UIBase
{
}
