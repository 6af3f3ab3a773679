/*
 * Club occupation progress, with None at -1 followed by Receive 0, ReceiveOk 1 and Ing 2.
 */
namespace Club
{
	public enum OccupyState
	{
		None = -1,
		Receive,
		ReceiveOk,
		Ing
	}
}
