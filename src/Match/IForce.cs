/*
 * Contract exposing a single parameterless Reset method.
 */
namespace Match
{
	public interface IForce
	{
		void Reset();
	}
}
