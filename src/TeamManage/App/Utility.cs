/*
 * Holds the player chosen for the team-manage scene as static state. ChangeToEquipment records the
 * card, optionally works out its roster number, and loads TeamManageScene; ClearSelPlayer resets
 * both. IsChangeOtherScene reports whether a selection exists.
 */
using UnityEngine;
using System.Text;


namespace TeamManage.App
{
	internal static class Utility
	{
		#region For app scene
		public static int rosterNo { get; private set; }

		public static PlayerBase selPlayer { get; private set; }
		public static int selectUID { get { return (null != selPlayer) ? selPlayer.uniqueID : 0;  } }
		public static bool isSelPlayer { get { return (null != selPlayer) ? true : false;  } }

		public static int noneRosterNo { get { return 0; } }
		public static int defRosterNo { get { return 1; } }
		public static int maxRosterNo { get { return 2; } }

		public static void ChangeToEquipment(int uID, bool bCheckRosterNo = false)
		{
			PlayerBase player = Singleton<CardManager>.Inst.FindCard(uID);
			if (null != player)
			{
				selPlayer = player;
				if(bCheckRosterNo == true)
					rosterNo = GetRosterNo();
				AppScene.Load(SceneType.TeamManageScene, 10, true);
			}
			else
			{
				MessageUI.Active(string.Format(Manage.Utility.GetString(929226, uID), 1.5f), -1.0f, true);
			}
		}

		private static int GetRosterNo()
		{
			if ( true == isSelPlayer && true == selPlayer.IsIncludeToRoster())
			{
				// Rosters 1 and 2 are checked in order and the first one holding the player wins;
				// otherwise 0 is returned.
				for (int index = defRosterNo; index <= maxRosterNo; ++index)
				{
					if (true == selPlayer.IsIncludeToRoster(index))
					{
						return index;
					}
				}
			}
			return noneRosterNo;
		}

		public static void ClearSelPlayer()
		{
			rosterNo = noneRosterNo;
			selPlayer = null;
        }

		public static bool IsChangeOtherScene()
		{
			return isSelPlayer;
		}
		#endregion
	}
}
