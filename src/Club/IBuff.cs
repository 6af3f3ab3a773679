/*
 * Club access and buff-kind enums, plus IBuff, which holds ClubBuffData and a BuffType and loads
 * its data from an int ID.
 */
namespace Club
{
	public enum AccessType
	{
		Public,
		Private,
		Max
	}

	public enum BuffType
	{
		Use,
		Wait,
		Shop
	}

	public interface IBuff
	{
		ClubBuffData data { get; set; }

		BuffType type { get; set; }

		bool SetData(int uID);

		void SetType(BuffType type);
	}
}
