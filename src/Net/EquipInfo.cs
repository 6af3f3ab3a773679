/*
 * Carries an inventory item id and the roster number of the player it is equipped on, both set by
 * the constructor.
 */
namespace Net
{
	public class EquipInfo
	{
		#region var
		public int									invenID;							// 인벤토리 ID
		public int									rosterNo;							// 장착할 선수 Asc
		#endregion

		public EquipInfo(int inven, int roster)
		{
			invenID			= inven;
			rosterNo		= roster;
		}

		#region property

		#endregion

		#region method
		#endregion
	}
}
