/*
 * Auto 0 or Manual 1 control, with Max 2 as their count.
 */
namespace Match
{
	public enum ControllerType
	{
		Auto,
		Manual,
		Max
	}
}
