/*
 * State-driven UI contract with an active flag and enter, update and exit calls, each taking a
 * StateType.
 */
namespace Match
{
	public interface IGameStateUI
	{
		bool isActive { get; }

		void OnEnter(StateType type);

		void OnUpdate(StateType type);

		void OnExit(StateType type);
	}
}
