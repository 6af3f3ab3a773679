/*
 * Camera field-of-view contract with a speed getter, a range setup call and an update step.
 */
namespace Match
{
	public interface ICameraFov
	{
		float fovSpeed { get; }

		void SetRangeFovSpeed();

		void OnUpdateFov();
	}
}
