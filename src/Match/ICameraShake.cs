/*
 * Camera shake contract with a start call and an update step.
 */
namespace Match
{
	public interface ICameraShake
	{
		void OnStartShake();

		void OnUpdateShake();
	}
}
