public class GameTurnVersusPlayUI : UIBase
{
}
