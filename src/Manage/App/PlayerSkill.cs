/*
 * Handles a player's skill-change request: when Manage.Utility.IsChangeSkill allows it, the skill
 * list box opens, otherwise a message is shown. The confirm callback sends the regrant request for
 * selectUID after checking the point and cash costs from SkillChangeCostTBL.
 */
namespace Manage.App
{
	static class PlayerSkill
	{
		public static void OnPlayerSkillChange(int uID)
		{
			if (Manage.Utility.IsChangeSkill(uID) == true)
			{
				PlayerSkillListBoxUI.Open(uID);
			}
			else
			{
				MessageUI.Active(933174, -1.0f, true);
			}
		}

		private static void OnMsgSkillChange(MsgID id)
		{
			if (id == MsgID.Ok)
				OnSend_PLAYER_SKILL(selectUID);
		}

		private static void OnSend_PLAYER_SKILL(int uID)
		{
			PlayerBase player = (0 < uID) ? Singleton<CardManager>.Inst.FindCard(uID) : null;
			if (null != player)
			{
				SkillChangeCostData skillCost = SkillChangeCostTBL.GetData(player.cardKind, player.playerEnchant);
				if (null != skillCost)
				{
					// Each IsValidByMoney failure shows its own message and returns, so the
					// generic 933118 message appears only when the player or the cost row is
					// missing.
					if (false == Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, skillCost.skillChangeMoney)) return;
					if (false == Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, skillCost.skillChangeCash)) return;

					Net.GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT(uID);
					return;
				}
			}
			MessageUI.Active(933118, -1.0f, true);
		}

		// * Temp Var
		private static int selectUID = 0;
	}
}
