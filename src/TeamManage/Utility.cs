/*
 * Static helpers for the team-management screens. They turn lineup slots, batter positions and
 * sub-scene types into localized text through Manage.Utility.GetString, filter player lists by
 * position or by pitcher/batter, and supply comparison functions for sorting rosters, equipment
 * and players. The roster-filter entry point maps a Roster filter type onto one of two
 * list-filtering overloads. The Recharter helpers look up each selected player card and stop with
 * a message box when a rental card or a player at isMaxRecharter is found. Skill change goes
 * through a static pending player id, then a point and cash check, before the server request is
 * sent.
 */
using System.Collections.Generic;

/// <summary>
/// 주로 TeamManage UI에서 사용하는 헬퍼
/// </summary>
namespace TeamManage
{
    public static class Utility
    {
        #region property
        /// <summary>
        /// Reads Singleton&lt;CardManager&gt;.Inst on every access instead of caching it, so each
        /// call returns whatever instance the singleton currently holds.
        /// </summary>
        public static CardManager cardMgr
        {
            get { return Singleton<CardManager>.Inst; }
        }

        /// <summary>
        /// Same pattern as cardMgr: each access returns Singleton&lt;UserBase&gt;.Inst.
        /// </summary>
        public static UserBase userBase
        {
            get { return Singleton<UserBase>.Inst; }
        }
        #endregion

        #region roster
        /// <summary>
        /// Maps a lineup slot index to its label. Slots 0 through 4 share one string, slots 5 to 9
        /// each get their own, and slot 10 gets another. Any other index, negative ones included,
        /// returns the literal "--" without a lookup. For example, slotIndex 3 returns the same
        /// text as slotIndex 0, while 11 returns "--".
        /// </summary>
        public static string GetLineupItemPitcherName(int slotIndex)
        {
            switch (slotIndex)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                    return Manage.Utility.GetString(900026);
                case 5:
                    return Manage.Utility.GetString(900034);
                case 6:
                    return Manage.Utility.GetString(900035);
                case 7:
                    return Manage.Utility.GetString(900036);
                case 8:
                    return Manage.Utility.GetString(900037);
                case 9:
                    return Manage.Utility.GetString(900038);
                case 10:
                    return Manage.Utility.GetString(900028);
                default:
                    return "--";
            }
        }

        /// <summary>
        /// 타자 포지션에 따른 이름
        /// </summary>
        public static string GetLineupItemBatterName(PlayerPosition batterPos)
        {
            // Each fielding position from DH to RF has its own string id. Every other value, such
            // as None, Max or the pitcher positions SP, RP and CP, falls to the default id 900061.
            switch(batterPos)
            {
                case PlayerPosition.DH:
                    return Manage.Utility.GetString(900042);
                case PlayerPosition.C:
                    return Manage.Utility.GetString(900043);
                case PlayerPosition.FB:
                    return Manage.Utility.GetString(900044);
                case PlayerPosition.SB:
                    return Manage.Utility.GetString(900045);
                case PlayerPosition.TB:
                    return Manage.Utility.GetString(900046);
                case PlayerPosition.SS:
                    return Manage.Utility.GetString(900047);
                case PlayerPosition.LF:
                    return Manage.Utility.GetString(900048);
                case PlayerPosition.CF:
                    return Manage.Utility.GetString(900049);
                case PlayerPosition.RF:
                    return Manage.Utility.GetString(900050);
                default:
                    return Manage.Utility.GetString(900061);
            }
        }

        /// <summary>
        /// 타순에서 쓰는 타자 포지션 약어 이름
        /// </summary>
        public static string GetLineupItemBatterPositionName(PlayerPosition batterpos)
        {
            // None gets a dash without a lookup. Every other value except Max gets the English
            // short name, and only Max falls through to GetPositionName.
            if (batterpos == PlayerPosition.None)
            {
                return "-";
            }

            if (batterpos != PlayerPosition.Max)
            {
                return Manage.Utility.GetPositionNameENG(batterpos);
            }

            return Manage.Utility.GetPositionName(batterpos);
        }

        /// <summary>
        /// Turns a roster filter tab into a list. The twelve single-position filters delegate to
        /// the PlayerPosition overload, and PosPitcher and PosBatter go to the bool overload. Any
        /// other filter value returns null rather than an empty list, so callers must handle null
        /// from this method even though neither overload ever returns it.
        /// </summary>
        public static List<PlayerBase> GetFilterPlayers(List<PlayerBase> players, Roster.PositionFilterType type)
        {
            switch (type)
            {
                case Roster.PositionFilterType.PosDH:
                    return GetFilterPlayers(players, PlayerPosition.DH);
                case Roster.PositionFilterType.PosC:
                    return GetFilterPlayers(players, PlayerPosition.C);
                case Roster.PositionFilterType.Pos1B:
                    return GetFilterPlayers(players, PlayerPosition.FB);
                case Roster.PositionFilterType.Pos2B:
                    return GetFilterPlayers(players, PlayerPosition.SB);
                case Roster.PositionFilterType.Pos3B:
                    return GetFilterPlayers(players, PlayerPosition.TB);
                case Roster.PositionFilterType.PosSS:
                    return GetFilterPlayers(players, PlayerPosition.SS);
                case Roster.PositionFilterType.PosLF:
                    return GetFilterPlayers(players, PlayerPosition.LF);
                case Roster.PositionFilterType.PosCF:
                    return GetFilterPlayers(players, PlayerPosition.CF);
                case Roster.PositionFilterType.PosRF:
                    return GetFilterPlayers(players, PlayerPosition.RF);
                case Roster.PositionFilterType.PosSP:
                    return GetFilterPlayers(players, PlayerPosition.SP);
                case Roster.PositionFilterType.PosRP:
                    return GetFilterPlayers(players, PlayerPosition.RP);
                case Roster.PositionFilterType.PosCP:
                    return GetFilterPlayers(players, PlayerPosition.CP);
                case Roster.PositionFilterType.PosPitcher:
                    // The bool literal selects the pitcher/batter overload; true keeps players
                    // whose isPitcher is set.
                    return GetFilterPlayers(players, true);
                case Roster.PositionFilterType.PosBatter:
                    return GetFilterPlayers(players, false);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a new list holding the players whose mainPosition equals pos, in input order, and
        /// leaves the input list untouched. A null input yields an empty list. Only mainPosition is
        /// compared.
        /// </summary>
        public static List<PlayerBase> GetFilterPlayers(List<PlayerBase> players, PlayerPosition pos)
        {
            List<PlayerBase> newList = new List<PlayerBase>();
            if (players != null)
            {
                foreach (PlayerBase iter in players)
                {
                    if (iter.mainPosition == pos)
                    {
                        newList.Add(iter);
                    }
                }
            }

            return newList;
        }

        /// <summary>
        /// Splits on isPitcher: true keeps pitchers and false keeps all the rest. As with the
        /// position overload, a null input gives an empty list and input order is kept.
        /// </summary>
        public static List<PlayerBase> GetFilterPlayers(List<PlayerBase> players, bool bPitcher)
        {
            List<PlayerBase> newList = new List<PlayerBase>();
            if (players != null)
            {
                foreach (PlayerBase iter in players)
                {
                    if (iter.isPitcher == bPitcher)
                    {
                        newList.Add(iter);
                    }
                }
            }

            return newList;
        }
        #endregion

        #region
        /// <summary>
        /// TeamManage에서 사용하는 비교기
        /// </summary>
        public static int GetRosterInvenCompare(PlayerBase left, PlayerBase right)
        {
            // CompareByOverRall is the primary key. The unique id decides only when it reports a
            // tie, and left and right are swapped there so the tie-break runs in the reverse of
            // CompareByUniqueID's own order. Two players with equal overall therefore sort
            // deterministically whenever their ids differ.
            int result = Manage.Utility.CompareByOverRall(left, right);
            if (result == 0)
            {
                result = Manage.Utility.CompareByUniqueID(right, left);
            }

            return result;
        }

        /// <summary>
        /// Gives the title text for a sub-scene. PlayerUpgrade, PlayerEnchant, PlayerTraining and
        /// PlayerLimitBreak all share string 925007, and any type without a case returns
        /// string.Empty.
        /// </summary>
        public static string GetCurrSceneName(TeamManageSubScene.Type type)
        {
            switch (type)
            {
                case TeamManageSubScene.Type.Lobby:
                    return Manage.Utility.GetString(925002);
                case TeamManageSubScene.Type.Roster_A:
                    return Manage.Utility.GetString(925003);
                case TeamManageSubScene.Type.Roster_B:
                    return Manage.Utility.GetString(925004);
                case TeamManageSubScene.Type.PlayerInven:
                    return Manage.Utility.GetString(925005);
                case TeamManageSubScene.Type.PlayerTrade:
                    return Manage.Utility.GetString(925006);
                case TeamManageSubScene.Type.PlayerUpgrade:
                case TeamManageSubScene.Type.PlayerEnchant:
                case TeamManageSubScene.Type.PlayerTraining:
                case TeamManageSubScene.Type.PlayerLimitBreak:
                    return Manage.Utility.GetString(925007);
                case TeamManageSubScene.Type.EquipManage:
                    return Manage.Utility.GetString(925008);
                case TeamManageSubScene.Type.PlayerAwaken:
                    return Manage.Utility.GetString(925018);
                case TeamManageSubScene.Type.StaffManage:
                    return Manage.Utility.GetString(925019);
                case TeamManageSubScene.Type.StaffInven:
                    return Manage.Utility.GetString(925020);
            }

            return string.Empty;
        }
        #endregion


        #region 계약금 지급
        public static void OnClickRecharter(int nUniqueId)
        {
            List<int> sendPlayers = new List<int>();
            // Only positive ids are added, so 0 or a negative id leaves the list empty.
            if(0 < nUniqueId)
            {
                sendPlayers.Add(nUniqueId);
            }
        }

        public static void OnClickPlayerRecharter(List<int> uIDs)
        {
            // Returns at the first rental card found; CheckRecharterAble has already opened the
            // message box by then.
            if(CheckRecharterAble(uIDs) == false)
            {
                return;
            }
        }

        /// <summary>
        /// Returns false at the first id whose card is a rental, after opening an Ok notification
        /// box. Its text id depends on batch size: 995005 when more than one id was passed and
        /// 995004 for a single id. Ids with no card are skipped, an empty list returns true, and a
        /// null list throws in the foreach.
        /// </summary>
        private static bool CheckRecharterAble(List<int> uIDs)
        {
            foreach (int nUnique in uIDs)
            {
                PlayerBase player = Manage.Utility.FindPlayerCard(nUnique);
                if (player != null)
                {
                    if (player.isRentalCard)
                    {
                        if (1 < uIDs.Count)
                        {
                            MessageBoxUI.Open(MsgType.Ok
                                , 995005
                                , null
                                , NotiType.Notification);
                        }
                        else
                        {
                            MessageBoxUI.Open(MsgType.Ok
                                , 995004
                                , null
                                , NotiType.Notification);
                        }

                        return false;
                    }
                }
            }

            return true;
        }
        #endregion


        #region 스킬 초기화
        /// <summary>
        /// Opens the skill list box for the player only when Manage.Utility.IsChangeSkill allows
        /// it. Otherwise a transient message is shown and nothing else happens.
        /// </summary>
        public static void PlayerSkillChange(int uID)
        {
            if (Manage.Utility.IsChangeSkill(uID))
            {
                PlayerSkillListBoxUI.Open(uID);
            }
            else
            {
                MessageUI.Active(933174, -1.0f, true);
            }
        }

        #region 스킬초기화_프로토콜
        /// <summary>
        /// Static, so a single pending player id is shared by every caller. At its initial 0,
        /// OnSend_PLAYER_SKILL skips the card lookup and shows message 933118.
        /// </summary>
        static int skillChangePlayer = 0;
        /// <summary>
        /// Sends only when the message box result is MsgID.Ok; any other result drops the request.
        /// </summary>
        static void OnMsgSkillChange(MsgID id)
        {
            if (MsgID.Ok == id)
            {
                OnSend_PLAYER_SKILL(skillChangePlayer);
            }
        }

        static void OnSend_PLAYER_SKILL(int uID)
        {
            // Ids of 0 or less skip the card lookup entirely and fall through to the 933118
            // message at the end.
            var c = 0 < uID ? cardMgr.FindCard(uID) : null;
            if (c != null) 
            {
                // The cost row is keyed by cardKind and playerEnchant together, so the same kind
                // of card can map to different rows at different enchant values.
                var skillChangeCostTBL = SkillChangeCostTBL.GetData(c.cardKind, c.playerEnchant);
                if (skillChangeCostTBL != null)
                {
                    // Both point and cash must pass IsValidByMoney before the request goes out.
                    // Point is checked first, so when both are short only the point check runs. A
                    // failed check returns without this method's own 933118 message.
                    if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, 
                        skillChangeCostTBL.skillChangeMoney, null)) return;

                    if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH,
                        skillChangeCostTBL.skillChangeCash, null)) return;

                    Net.GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT(uID);
                    // Returning here keeps the failure message below from showing after a
                    // successful send.
                    return;
                }
            }

            // Reached when there is no card for the id or no cost row for that card.
            MessageUI.Active(933118, -1.0f, true);
        }
        #endregion
        #endregion

        #region 선수 계약 지급
        public static void OnSendPlayerRecharter(List<int> uIDs)
        {
            // An empty list gets the 995006 alert and stops; a null list would throw on Count.
            // This MessageBoxUI.Open overload takes the text id last, unlike the one used in
            // CheckRecharterAble.
            if (uIDs.Count <= 0)
            {
                MessageBoxUI.Open(MsgType.Ok
                                , null
                                , NotiType.Alert
                                , 0, 995006);
                return;
            }

            foreach (int nUnique in uIDs)
            {
                PlayerBase player = Manage.Utility.FindPlayerCard(nUnique);
                if (player != null)
                {
                    // Any selected player already at isMaxRecharter aborts the whole batch with
                    // the 995005 alert. Ids with no card are skipped.
                    if (player.isMaxRecharter)
                    {
                        MessageBoxUI.Open(MsgType.Ok
                                , null
                                , NotiType.Alert
                                , 0, 995005);
                        return;
                    }
                }
            }
        }
        #endregion


        #region 비교기
        /// <summary>
        /// equipmentSort에서 쓰이는 최신순
        /// </summary>
        public static int GetEquipmentCompareLatest(ItemData left, ItemData right)
        {
            // These comparers have the Comparison<T> shape, so they can be passed straight to
            // List.Sort. The ordering itself comes entirely from the matching Manage.Utility
            // method.
            return Manage.Utility.CompareEquipmentLatest(left, right);
        }

        /// <summary>
        /// equipmentSort에서 쓰이는 고등급순
        /// </summary>
        public static int GetEquipmentCompareHigh(ItemData left, ItemData right)
        {
            return Manage.Utility.CompareEquipmentHigh(left, right);
        }

        public static int GetPlayerCompareLatest(PlayerBase left, PlayerBase right)
        {
            return Manage.Utility.ComparePlayerLatest(left, right);
        }

        public static int GetPlayerCompareHighOverall(PlayerBase left, PlayerBase right)
        {
            return Manage.Utility.ComparePlayerHighOverall(left, right);
        }
        #endregion
    }
}
