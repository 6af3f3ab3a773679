
/*
 * Shared helpers for the Manage screens. They cover localized string lookup with the ID as
 * fallback, money checks against the current user's balance, and lazily cached default item IDs.
 * IsValidByMoney only shows a short message when money is short. OpenMoveShopMessageBox instead
 * offers the shop for point or cash and hands mileage to IsValidByMoney.
 */
namespace Manage.App
{
	static class Utility
	{
		public static UserBase userBase { get { return Singleton<UserBase>.Inst; } }

		//< MISC
		public static string GetString(int stringID)
		{
			string str = AppString.GetString(stringID, (int)GameSetting.Language);
			// A missing string falls back to its numeric ID as text, so callers never get an empty
			// label.
			if (string.IsNullOrEmpty(str))
				return stringID.ToString();

			return str;
		}

		public static string GetStringFormat(int stringID, params object[] args)
		{
			return string.Format(GetString(stringID), args);
		}

		public static bool IsValidByMoney(E_GAME_MONEY moneyType, long useMoney, string msg = null)
		{
			if (string.IsNullOrEmpty(msg))
			{
				string strMoney = string.Empty;
				switch (moneyType)
				{
					case E_GAME_MONEY.eGM_POINT:	strMoney = GetString(900083);	break;
					case E_GAME_MONEY.eGM_CASH:		strMoney = GetString(900084);	break;
					case E_GAME_MONEY.eGM_MILEAGE:	strMoney = GetString(900085);	break;
				}
				// The money name is wrapped in a bracketed colour code pair; a money type outside
				// the three cases leaves the name empty.
				msg = string.Format("[00deff]{0}[-] {1}", strMoney, Manage.Utility.GetString(925246));
			}

			// A balance equal to the cost passes; only a strictly smaller balance fails.
			if (userBase.GetMoney(moneyType) < useMoney)
			{
				 MessageUI.Active(msg, 1.5f, true);
				return false;
			}
			return true;
		}

		public static bool OpenMoveShopMessageBox(E_GAME_MONEY moneyType, long useMoney, string msg = null)
		{
			//< Check Mileage
			if (moneyType == E_GAME_MONEY.eGM_MILEAGE)
				return IsValidByMoney(moneyType, useMoney, msg);

			//< Set Message
			if (string.IsNullOrEmpty(msg))
			{
				string strMoney = string.Empty;
				switch (moneyType)
				{
					case E_GAME_MONEY.eGM_POINT:	strMoney = GetString(900083);	break;
					case E_GAME_MONEY.eGM_CASH: 	strMoney = GetString(900084);	break;
				}
				msg = string.Format("[00deff]{0}[-] {1}", strMoney, Manage.Utility.GetString(900601));
			}

			//< Check when Failed
			if (userBase.GetMoney(moneyType) < useMoney)
			{
				// The callback captures moneyType and opens the shop popup with 1 for point or 0
				// for cash unless the player cancels.
				MessageBoxUI.Open(MsgType.OkCancel, msg,
					(id) =>
					{
						if (id == MsgID.Cancel)
							return;

						switch (moneyType)
						{
							case E_GAME_MONEY.eGM_POINT:		ShopPopUp.Open(6, 1);		break;
							case E_GAME_MONEY.eGM_CASH:		ShopPopUp.Open(6, 0);		break;
						}
					}, NotiType.Question);
				return false;
			}
			return true;
		}

		// Item Default
		private static int goldItemID = 0;
		public static int GetDefaultGoldItemID()
		{
			// Zero marks a value not yet cached; once it is set the table is not read again, and a
			// missing row falls back to a fixed ID.
			if (goldItemID == 0)
			{
				ItemTBLData tblData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
				goldItemID = (null != tblData) ? tblData.uID : 49900001;
			}
			return goldItemID;
		}
		// Cash Default
		static int cashItemID = 0;
		public static int GetDefaultCashItemID()
		{
			if (0 == cashItemID)
			{
				ItemTBLData tblData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Cash);
				cashItemID = (null != tblData) ? tblData.uID : 49900002;
			}
			return cashItemID;
		}
		// Mileage Default
		static int mileageItemID = 0;
		public static int GetDefaultMileageItemID()
		{
			if (0 == mileageItemID)
			{
				ItemTBLData tblData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Mileage);
				mileageItemID = (null != tblData) ? tblData.uID : 49900003;
			}
			return mileageItemID;
		}

		static int CPIShopItemID = 0;
		public static int GetDefaultCPIShopItemID()
		{
			if (0 == CPIShopItemID)
			{
				ItemTBLData tblData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.CPIFreeCash);
				CPIShopItemID = (null != tblData) ? tblData.uID : 49900027;
			}
			return CPIShopItemID;
		}

		static int cpItemID = 0;
		public static int GetDefaultCPItemID()
		{
			if (0 == cpItemID)
			{
				// Unlike the other defaults, this one makes no table lookup.
				cpItemID = 41000002;
			}
			return cpItemID;
		}
	}
}
