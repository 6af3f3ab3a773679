public class GameNameCardUI : UIBase
{
}
