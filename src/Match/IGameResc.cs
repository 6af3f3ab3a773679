/*
 * Game resource contract with a RescType tag and a Load method that returns a bool.
 */
namespace Match
{
	public interface IGameResc
	{
		RescType type { get; }

		bool Load();
	}
}
