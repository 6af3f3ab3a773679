/*
 * Status codes grouped by tens: menu 11 to 14, start 21 to 22, end 31.
 */
namespace Survival
{
	public enum eStatus
	{
		None = 0,
		// Menu
		Team      = 11,		
		Player    = 12,
		Order     = 13,
		Lineup    = 14,

		// Start
		EnablePlay = 21,
		Playing    = 22,

		// End
		End        = 31,
	}
}
