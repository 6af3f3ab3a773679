public class GameGlobal
{
}
