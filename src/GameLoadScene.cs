public class GameLoadScene
{
}
