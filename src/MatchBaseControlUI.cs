public class MatchBaseControlUI : UIBase
{
}
