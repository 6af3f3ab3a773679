// Global screens name the same enum without the namespace.
global using NoticeType = Manage.NoticeType;

namespace Manage
{
	/// <summary>
	/// The notice marks (red dots) of the menus; the server sends one count per value, by index.
	/// </summary>
	public enum NoticeType
	{
		None = 0,
		Mail,
		Friend,
		Inventory,
		Attendance,
		DailyMission,
		Achievement,
		Collection,
		HallofFame,
		Auction,
		Roulette,
		Enchant,
		PlayerAwaken,
		PlayerDraft,
		LimitBreak,
		StaffUpgrade,
		StaffTranscent,
		NewDailyAttend,
		NewDailyMission,
		ClubAttendance,
		ClubDailyMission,
		Max,
	}
}
