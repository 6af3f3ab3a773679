public class GameHRDerbyPlayUI : UIBase
{
}
