public class GameErrorUI : UIBase
{
}
