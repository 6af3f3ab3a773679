public class GameGetScoreUI : UIBase
{
}
