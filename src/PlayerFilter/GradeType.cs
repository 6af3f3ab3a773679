/*
 * Grade letters S through F follow None (0); Max ends the list.
 */
namespace PlayerFilter
{
	public enum GradeType
	{
		None = 0,
		S,
		A,
		B,
		C,
		D,
		E,
		F,
		Max
	}
}
