/*
 * Holds a controllers array that others can read but only this class can set.
 */
namespace Match
{
    public class GameController
    {
        public Controller[] controllers { get; private set; }

        public GameController()
        {
        }
    }
}
