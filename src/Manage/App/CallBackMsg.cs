namespace Manage.App
{
	static class CallBackMsg
	{
		/// <summary>
		/// Each confirm moves to screen 200 with a different tab: 3 for players, 8 for equipment,
		/// 50 for staff.
		/// </summary>
		public static void OnExtendPlayerInven(MsgID id)
		{
			//< Confirm
			if (id == MsgID.Ok)
				AppMove.Action(200, 3);
		}
	
		public static void OnExtendEquipInven(MsgID id)
		{
			//< Confirm
			if (id == MsgID.Ok)
				AppMove.Action(200, 8);
		}

		/// <summary>
		/// Extend Staff
		/// </summary>
		public static void OnExtendStaffInven(MsgID id)
		{
			//< Confirm
			if (id == MsgID.Ok)
				AppMove.Action(200, 50);
		}

		/// <summary>
		/// Change GoldShop Scene
		/// </summary>
		public static void OnChangeGoldShopScene(MsgID id)
		{
			//< Confirm
			if (id == MsgID.Ok)
				ShopPopUp.Open(6, 1);
		}
	}
}
