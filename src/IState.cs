/// <summary>
/// A state of a TStateManager: entered, executed each frame while current, exited.
/// </summary>
public interface IState
{
	void Enter();
	void Execute();
	void Exit();
}
