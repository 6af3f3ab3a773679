/*
 * Static handlers for the client side of a set of request/reply protocols: survival win rewards,
 * management lobby event timers, lineup swaps, inventory extension, team deck registration, lineup
 * optimization, the card trade flow and card enchanting. Most request senders lock their protocol
 * type with Packet.Lock, show the waiting UI, serialize fields in a fixed order and map
 * SendPacketEx's outcome to OK or Failed. The matching receiver unlocks the same type and hides
 * the waiting UI. It then reads a result byte followed by the reply fields in exactly the order
 * the server writes them, and applies them to shared managers such as userBase, rosterMgr,
 * cardMgr, dyncEventMgr and itemMgr. A second request of a locked type returns Locked until its
 * reply has been handled, and any misread field shifts every later field in the same reply.
 */
using UnityEngine;
using Net;
using System.Collections.Generic;
using Manage;

namespace Net
{
    public static partial class GProtocol
    {
        #region survival victory count reward

        /// <summary>
        /// Parses the survival win reward reply into a new SurvivalVictoryCountRewardInfo. The
        /// reward type, step count and reward list are read whatever the result byte holds, so the
        /// reply layout is the same on success and failure.
        /// </summary>
        public static Result OnRecv_A_SURVIVAL_WIN_REWARD_RECV(PacketRead reader, out SurvivalVictoryCountRewardInfo rewardInfo)
        {
            // Unlocking comes before any parsing, so the request type is released even if a later
            // read throws.
            Packet.Unlock(PROTOCOL_TYPE.R_SURVIVAL_WIN_REWARD_RECV);
            WaitingUI.Active(false);

            var btResult = reader.ReadByte();
            Debug.LogWarning(string.Format("OnRecv_A_SURVIVAL_WIN_REWARD_RECV {0}", btResult));
            // InitPrevExchange runs for every reply here, before btResult is checked or any reward
            // field is applied.
            userBase.InitPrevExchange();

            rewardInfo = new SurvivalVictoryCountRewardInfo();

            var btRewardType = reader.ReadByte();
            var btRewardCount = reader.ReadByte();

            // Any non-zero type byte counts as a progress reward. For example, 0 gives false,
            // while 1 or 2 gives true.
            bool isProgressReward = btRewardType > 0 ? true : false;

            // The survival manager and the returned info receive the same flag and step count, so
            // the two stay in step.
            survivalMgr.SetVicRewardRecvCount(isProgressReward, btRewardCount);

            rewardInfo.SetRewardType(isProgressReward);
            rewardInfo.SetRewardStepNo(btRewardCount);

            // The list length is a single byte, so at most 255 (type, count) pairs of two Int32
            // values each (8 bytes per entry) follow.
            var btCount = reader.ReadByte();
            for (int i = 0; i < btCount; i++)
            {
                var rewardType = reader.ReadInt32();
                var rewardCount = reader.ReadInt32();

                rewardInfo.Add(rewardType, rewardCount);
            }

            // The server's result byte is wrapped and returned as is; callers decide from it
            // whether to use rewardInfo.
            return new Result(btResult);
        }

        #endregion survival victory count reward

        #region 경영정보
        /// <summary>
        /// Notification-style send: no lock and no waiting UI, and the return value only reflects
        /// whether SendPacketEx succeeded.
        /// </summary>
        public static Result OnSend_N_MANAGEMENT_ENTER()
        {
            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_MANAGEMENT_ENTER);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// When the lock is already held, nothing is sent and the waiting UI is left as it is.
        /// </summary>
        public static Result OnSend_R_MANAGE_LOBBY_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO))
                return Result.Locked;
            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Rebuilds every timed management event from the lobby reply. Each block is read in full,
        /// its old event is removed, and a new one is added only when the block is active.
        /// btCountinueYN counts the active blocks, and at the end trainingMgr receives the GM level
        /// and whether any block was active.
        /// </summary>
        public static Result OnRecv_A_MANAGE_LOBBY_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO);
            WaitingUI.Active(false);

            var btReuslt = reader.ReadByte();
            var btGMLevel = reader.ReadByte();

            // Counter of active event blocks; its only use is the greater-than-zero test passed to
            // SetTrainingLobbyData.
            var btCountinueYN = 0;

            // Reply order starts with three Int32 values (enchant value, remaining seconds, effect
            // type), then the two limit bytes and the step count byte. The step entries come only
            // after all of these.
            var nEnchantValue = reader.ReadInt32();
            var nEnchantRemainSec = reader.ReadInt32();
            var nEnchantEffectType = reader.ReadInt32();

            var nLimitBreakEvent_TotalCount = reader.ReadByte();
            var nLimitBreakEvent_UseCount = reader.ReadByte();

            var btEnchantStepCnt = reader.ReadByte();

            // Removing first means an enchant event whose remaining seconds dropped to 0
            // disappears instead of keeping its old timer.
            dyncEventMgr.RemoveEventData(DynamicEvent.Type.Enchant);

            //check valid endurance value
            if (0 < nEnchantRemainSec)
            {
                btCountinueYN++;

                dyncEventMgr.AddEvent(DynamicEvent.Type.Enchant, new PeriodEvent(DynamicEvent.Type.Enchant, nEnchantRemainSec, nEnchantEffectType, nEnchantValue));
            }



            //이벤트 선물 단계
            var enchantStepEvent = dyncEventMgr.GetEventData<EnchantStepEvent>(DynamicEvent.Type.EnchantStep);
            // The step event object is reused across lobby replies. It is created and registered
            // only when the manager has none.
            if (enchantStepEvent == null)
                dyncEventMgr.AddEvent(DynamicEvent.Type.EnchantStep, enchantStepEvent = new EnchantStepEvent(8));

            // Clearing on every reply keeps entries from an earlier reply from piling up. When
            // btEnchantStepCnt is 0, the event stays empty and is not re-activated.
            enchantStepEvent.Clear();

            if (0 < btEnchantStepCnt)
            {
                // The two limit bytes are always read above but only applied when at least one
                // step entry follows.
                enchantStepEvent.SetLimitTotalCount(nLimitBreakEvent_TotalCount);
                enchantStepEvent.SetLimitUseCount(nLimitBreakEvent_UseCount);

                btCountinueYN++;
                for (int i = 0; i < btEnchantStepCnt; i++)
                {
                    EnchantStepEvent.Info infoData = new EnchantStepEvent.Info();

                    // Each step entry is 7 bytes: three single bytes, then an Int32 success rate.
                    infoData.playerKind = reader.ReadByte();
                    infoData.destEnchant = reader.ReadByte();
                    infoData.srcEnchant = reader.ReadByte();
                    infoData.successRate = reader.ReadInt32();

                    enchantStepEvent.Add(infoData);
                }

                // The step event is activated with nEnchantRemainSec, the same remaining seconds
                // the Enchant period event uses.
                enchantStepEvent.Active(nEnchantRemainSec);
            }

            // Staff expup block: two Int32 values. They are read unconditionally so the stream
            // stays aligned even when the event is inactive.
            var nStaffExpupValue = reader.ReadInt32();
            var nStaffExpupRemainSec = reader.ReadInt32();
            dyncEventMgr.RemoveEventData(DynamicEvent.Type.StaffExpup);

            if (0 < nStaffExpupRemainSec)
            {
                btCountinueYN++;

                dyncEventMgr.AddEvent(DynamicEvent.Type.StaffExpup, new PeriodEvent(DynamicEvent.Type.StaffExpup, nStaffExpupRemainSec, nStaffExpupValue));
            }

            // The three fields read as nEquipEvent_Expup* feed the StaffTranscent event below. The
            // trailing byte is read even when the remaining seconds are 0.
            var nEquipEvent_ExpupValue = reader.ReadInt32();
            var nEquipEvent_ExpupRemainSec = reader.ReadInt32();
            var nEquipEvent_ExpupNum = reader.ReadByte();

            dyncEventMgr.RemoveEventData(DynamicEvent.Type.StaffTranscent);

            if (0 < nEquipEvent_ExpupRemainSec)
            {
                btCountinueYN++;
                // Argument order here is (type, remaining seconds, count byte, value), the same
                // shape used for PlayerAwaken and EquipTranscend.
                dyncEventMgr.AddEvent(DynamicEvent.Type.StaffTranscent, new PeriodEvent(DynamicEvent.Type.StaffTranscent, nEquipEvent_ExpupRemainSec, nEquipEvent_ExpupNum, nEquipEvent_ExpupValue));
            }

            // Values read as nTranscend* are stored under DynamicEvent.Type.PlayerAwaken.
            var nTranscendValue = reader.ReadInt32();
            var nTranscendRemainSec = reader.ReadInt32();
            var nTranscendNumValue = reader.ReadByte();

            dyncEventMgr.RemoveEventData(DynamicEvent.Type.PlayerAwaken);

            if (0 < nTranscendRemainSec)
            {
                btCountinueYN++;
                dyncEventMgr.AddEvent(DynamicEvent.Type.PlayerAwaken, new PeriodEvent(DynamicEvent.Type.PlayerAwaken, nTranscendRemainSec, nTranscendNumValue, nTranscendValue));
            }


            // Values read as nEquipEvent_Transcend* are stored under DynamicEvent.Type.EquipExpup,
            // which takes only remaining seconds and value.
            var nEquipEvent_TranscendValue = reader.ReadInt32();
            var nEquipEvent_TranscendRemainSec = reader.ReadInt32();
            dyncEventMgr.RemoveEventData(DynamicEvent.Type.EquipExpup);

            if (0 < nEquipEvent_TranscendRemainSec)
            {
                btCountinueYN++;
                dyncEventMgr.AddEvent(DynamicEvent.Type.EquipExpup, new PeriodEvent(DynamicEvent.Type.EquipExpup, nEquipEvent_TranscendRemainSec, nEquipEvent_TranscendValue));
            }

            // The nEquipEvent_TranscendNum* block is stored under EquipTranscend. Its byte value
            // is passed before the Int32 count in the constructor call.
            var nEquipEvent_TranscendNum = reader.ReadInt32();
            var nEquipEvent_TranscendNumRemainSec = reader.ReadInt32();
            var nEquipEvent_TranscendNumValue = reader.ReadByte();

            dyncEventMgr.RemoveEventData(DynamicEvent.Type.EquipTranscend);

            if (0 < nEquipEvent_TranscendNumRemainSec)
            {
                btCountinueYN++;
                dyncEventMgr.AddEvent(DynamicEvent.Type.EquipTranscend, new PeriodEvent(DynamicEvent.Type.EquipTranscend, nEquipEvent_TranscendNumRemainSec, nEquipEvent_TranscendNumValue, nEquipEvent_TranscendNum));
            }

            //커리어한계 돌파 
            var btEventType = reader.ReadByte();
            // The limit-break block is an event-type byte followed by two Int32 values: value,
            // then remaining seconds.
            var nLimitBreakValue = reader.ReadInt32();
            var nLimitBreakRemainSec = reader.ReadInt32();

            // Both limit-break kinds are cleared together. If the manager then holds no
            // LimitBreakMultiple entry, one is created and registered just below.
            dyncEventMgr.RemoveEventData(DynamicEvent.Type.LimitBreak);
            dyncEventMgr.RemoveEventData(DynamicEvent.Type.LimitBreakMultiple);

            // Unlike the other blocks, this one is gated on the value rather than the remaining
            // seconds. The constructor receives (type, event type, value, remaining seconds).
            if (0 < nLimitBreakValue)
            {
                btCountinueYN++;
                dyncEventMgr.AddEvent(DynamicEvent.Type.LimitBreak, new PeriodEvent(DynamicEvent.Type.LimitBreak, btEventType, nLimitBreakValue, nLimitBreakRemainSec));
            }

            var multipleEvent = dyncEventMgr.GetEventData<LimitBreakAccrueEvent>(DynamicEvent.Type.LimitBreakMultiple);
            if (multipleEvent == null)
                dyncEventMgr.AddEvent(DynamicEvent.Type.LimitBreakMultiple, multipleEvent = new LimitBreakAccrueEvent());

            // Each multiple entry is 6 bytes: player kind byte, break value byte, Int32 multiple.
            var btLimitBreakMultipleEventCount = reader.ReadByte();
            // Incremented only when the multiple list has entries.
            if (0 < btLimitBreakMultipleEventCount)
                btCountinueYN++;
            for (int i = 0; i < btLimitBreakMultipleEventCount; i++)
            {
                var infoData = new LimitBreakAccrueEvent.Info();
                infoData.playerKind = reader.ReadByte();
                infoData.breakValue = reader.ReadByte();
                infoData.multiple = reader.ReadInt32();
                multipleEvent.Add(infoData);
            }
            // Active is called with nLimitBreakRemainSec even when the list count was 0.
            multipleEvent.Active(nLimitBreakRemainSec);

            // Example: if only the staff expup block had seconds left, btCountinueYN is 1 and true
            // is passed. If every block was inactive and both lists were empty, false is passed.
            trainingMgr.SetTrainingLobbyData(btGMLevel, (0 < btCountinueYN) ? true : false);

            // All event blocks are parsed and applied regardless of btReuslt; only the returned
            // Result carries it.
            return new Result(btReuslt);
        }
        #endregion
        #region 카드 라인업 교체
        /// <summary>
        /// The roster number is cast to a byte, so values above 255 wrap (256 becomes 0). The
        /// payload is 18 bytes: roster, dest UID and player ID, src UID and player ID, then the DH
        /// byte.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_SWAPLINEUP(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID, byte btDH)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP))
                return Result.Locked;
            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP);

            writer.Serialize((byte)rosterNo);

            writer.Serialize(destUID);
            writer.Serialize(destPlayerID);

            writer.Serialize(srcUID);
            writer.Serialize(srcPlayerID);

            writer.Serialize(btDH);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// A non-zero result consumes only the result byte. On 0, the reply carries the roster
        /// number and, for each card, UID, position and lineup index, followed by a DH byte.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_SWAPLINEUP(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP);
            WaitingUI.Active(false);

            var btReuslt = reader.ReadByte();

            if (btReuslt == 0)
            {
                var bt_rosterNo = reader.ReadByte();

                int dest_uid = reader.ReadInt32();
                var dest_destPosition = (PlayerPosition)reader.ReadByte();
                var dest_destPlayerIndex = reader.ReadByte();

                int src_uid = reader.ReadInt32();
                var src_destPosition = (PlayerPosition)reader.ReadByte();
                var src_destPlayerIndex = reader.ReadByte();

                byte dh = reader.ReadByte();
                // Any non-zero DH byte means true here, whereas the optimize reply treats only
                // exactly 1 as true.
                bool bDH = (dh == 0) ? false : true;

                // An unknown roster number leaves every lineup untouched, while the server's
                // result is still returned.
                var roster = rosterMgr.FindRoster(bt_rosterNo);
                if (roster != null)
                {
                    // The two calls cross over: the src slot receives the dest card and the dest
                    // slot receives the src card, which performs the swap. FindCard's result is
                    // passed through without a check.
                    roster.ApplyLineup(src_destPlayerIndex, src_destPosition, cardMgr.FindCard(dest_uid), bDH);
                    roster.ApplyLineup(dest_destPlayerIndex, dest_destPosition, cardMgr.FindCard(src_uid), bDH);
                }
            }

            return new Result(btReuslt);
        }
        #endregion
        #region 카드 라인업 포지션 교체
        /// <summary>
        /// Same payload layout as OnSend_R_TEAMCARD_SWAPLINEUP, sent under its own protocol type
        /// and lock.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID, byte btDH)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION))
                return Result.Locked;
            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION);

            writer.Serialize((byte)rosterNo);

            writer.Serialize(destUID);
            writer.Serialize(destPlayerID);

            writer.Serialize(srcUID);
            writer.Serialize(srcPlayerID);

            writer.Serialize(btDH);
			
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reply layout and roster update match OnRecv_A_TEAMCARD_SWAPLINEUP field for field.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION);
            WaitingUI.Active(false);

            var btReuslt = reader.ReadByte();

            if (btReuslt == 0)
            {
                var bt_rosterNo = reader.ReadByte();

                int dest_uid = reader.ReadInt32();
                var dest_destPosition = (PlayerPosition)reader.ReadByte();
                var dest_destPlayerIndex = reader.ReadByte();

                int src_uid = reader.ReadInt32();
                var src_destPosition = (PlayerPosition)reader.ReadByte();
                var src_destPlayerIndex = reader.ReadByte();

                byte dh = reader.ReadByte();
                bool bDH = (dh == 0) ? false : true;

                var roster = rosterMgr.FindRoster(bt_rosterNo);
                if (roster != null)
                {
                    roster.ApplyLineup(src_destPlayerIndex, src_destPosition, cardMgr.FindCard(dest_uid), bDH);
                    roster.ApplyLineup(dest_destPlayerIndex, dest_destPosition, cardMgr.FindCard(src_uid), bDH);
                }
            }
            return new Result(btReuslt);
        }
        #endregion
        #region 인벤토리 확장
        /// <summary>
        /// Sends one byte and uses netMgr to build the packet instead of
        /// Singleton&lt;NetworkManager&gt;.Inst.
        /// </summary>
        public static Result OnSend_R_PLAYER_INVENTORY_EXTEND(byte invenNum)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND))
                return Result.Locked;
            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND);
            writer.Serialize(invenNum);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// On a non-zero result, invenCount keeps whatever the caller passed in. On success, it
        /// receives the server's count byte and the cash Int64 goes to userBase.
        /// </summary>
        public static Result OnRecv_A_PLAYER_INVENTORY_EXTEND(PacketRead reader, ref byte invenCount)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND);
            WaitingUI.Active(false);

            var btReuslt = reader.ReadByte();

            if (btReuslt == 0)
            {
                var bt_invenCount = reader.ReadByte();
                var n_cash = reader.ReadInt64();

                invenCount = bt_invenCount;

                // The exchange state is reset before the server's cash value is applied, following
                // the same order used in the trade and enchant replies.
                userBase.InitPrevExchange();
                userBase.Cash_Change(n_cash);
            }

            return new Result(btReuslt);
        }
        #endregion
        #region 인벤 카드와 선수 카드 교체
        /// <summary>
        /// Unlike the lineup swaps, this payload has no DH byte: it is the roster byte and four
        /// Int32 values.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_SWAPINVEN(int rosterNo, int destUID, int destPlayerID, int srcUID, int srcPlayerID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN))
                return Result.Locked;
            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN);

            writer.Serialize((byte)rosterNo);
            writer.Serialize(destUID);
            writer.Serialize(destPlayerID);

            writer.Serialize(srcUID);
            writer.Serialize(srcPlayerID);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// rosterNo defaults to 1, so the out value is set even when the result is non-zero and no
        /// roster bytes are read.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_SWAPINVEN(PacketRead reader, out int rosterNo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN);
            WaitingUI.Active(false);

            rosterNo = 1;

            var btReuslt = reader.ReadByte();

            if (btReuslt == 0)
            {
                rosterNo = reader.ReadByte();

                // Field order differs from the lineup swap replies: both UIDs come first, then
                // position and index for dest, then for src.
                int dest_uid = reader.ReadInt32();
                int src_uid = reader.ReadInt32();

                var dest_destPosition = (PlayerPosition)reader.ReadByte();
                var dest_destPlayerIndex = reader.ReadByte();

                var src_destPosition = (PlayerPosition)reader.ReadByte();
                var src_destPlayerIndex = reader.ReadByte();

                var dest_card = cardMgr.FindCard(dest_uid);
                var src_card = cardMgr.FindCard(src_uid);

                // Both cards must exist locally. Otherwise no roster change happens, but the
                // server result is still returned.
                if (dest_card != null && src_card != null)
                {
                    var roster = rosterMgr.FindRoster(rosterNo);
                    if (roster != null)
                    {
                        // The src card is placed at the dest slot with DH true. When the dest card
                        // is not a pitcher and Config.isWithoutDH is set, the same src card is
                        // also applied at the src slot with DH false.
                        roster.ApplyLineup(dest_destPlayerIndex, dest_destPosition, src_card, true);

                        if (!dest_card.isPitcher && Config.isWithoutDH)
                        {
                            roster.ApplyLineup(src_destPlayerIndex, src_destPosition, src_card, false);
                        }
                    }
                }
            }

            return new Result(btReuslt);
        }
		#endregion
		#region 팀 편성 확정
        /// <summary>
        /// The roster number is written first, then the four deck IDs in year, team, kind, enchant
        /// order.
        /// </summary>
        public static Result OnSend_R_TEAMDECK_REGIST(TeamDeck.IDs teamDeckIDs, byte rosterNo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMDECK_REGIST))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMDECK_REGIST);

            writer.Serialize(rosterNo);
            writer.Serialize(teamDeckIDs.yearID);
            writer.Serialize(teamDeckIDs.teamID);
            writer.Serialize(teamDeckIDs.kindID);
            writer.Serialize(teamDeckIDs.enchantID);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// On success, the roster ref receives the roster found for the reply's number.
        /// oldTeamDeckIDs is assigned from it before OnRead_TEAMDECK overwrites roster.teamDeckIDs,
        /// so callers can compare before and after.
        /// </summary>
        public static Result OnRecv_A_TEAMDECK_REGIST(PacketRead reader, ref Roster roster, ref TeamDeck.IDs oldTeamDeckIDs)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMDECK_REGIST);
            WaitingUI.Active(false);

            var btReuslt = reader.ReadByte();

            if (btReuslt == 0)
            {
                var bt_rosterNo = reader.ReadByte();

                roster = rosterMgr.FindRoster(bt_rosterNo);
                // Returning here leaves the four deck ID Int32 values unread and reports
                // InvalidData101 with 0 as the first argument.
                if (roster == null)
                    return new Result(0, Result.Code.InvalidData101);

                oldTeamDeckIDs = roster.teamDeckIDs;

                OnRead_TEAMDECK(reader, ref roster.teamDeckIDs);
            }

            return new Result(btReuslt);
        }

        /// <summary>
        /// Unlike the R_ version, the roster number is written last, no lock is taken, and the send
        /// outcome is ignored. The deck is applied to the local roster right away and OK is always
        /// returned.
        /// </summary>
        public static Result OnSend_N_TEAMDECK_REGIST(TeamDeck.IDs teamDeckIDs, byte btRosterNum)
        {
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.N_TEAMDECK_REGIST);

            writer.Serialize(teamDeckIDs.yearID);
            writer.Serialize(teamDeckIDs.teamID);
            writer.Serialize(teamDeckIDs.kindID);
            writer.Serialize(teamDeckIDs.enchantID);
            writer.Serialize(btRosterNum);

            writer.SendPacketEx(false);


            var roster = rosterMgr.FindRoster(btRosterNum);
            roster.ApplyTeamDeck(teamDeckIDs);

            userBase.InitPrevExchange();

            return Result.OK;
        }

        /// <summary>
        /// Reads four Int32 values in the same order the senders write them: year, team, player
        /// kind, enchant.
        /// </summary>
        public static void OnRead_TEAMDECK(PacketRead reader, ref TeamDeck.IDs data)
        {
            data.SetDeckID(TeamDeck.GroupType.Year, reader.ReadInt32());
            data.SetDeckID(TeamDeck.GroupType.Team, reader.ReadInt32());
            data.SetDeckID(TeamDeck.GroupType.PlayerKind, reader.ReadInt32());
            data.SetDeckID(TeamDeck.GroupType.Enchant, reader.ReadInt32());
        }
        #endregion

        #region 라인업 최적화
        /// <summary>
        /// selLineup 0 forces every entry's DH byte to 1 instead of element.btDH. A null lineup
        /// sends a count of 0 and no entries. Each entry is 7 bytes: Int32 unique ID, position,
        /// lineup index, DH.
        /// </summary>
        public static Result OnSend_R_LINEUP_OPTIMIZE(byte rosterNo, byte selLineup, List<OptimizerData> lineup)
        {
            bool optimizeAsIfWithoutDH = selLineup == 0;

            if (!Packet.Lock(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE);

            writer.Serialize(rosterNo);
            writer.Serialize(selLineup);
            writer.Serialize((byte)(lineup != null ? lineup.Count : 0));
            if (lineup != null)
            {
                foreach (var element in lineup)
                {
                    writer.Serialize(element.uniqueId);
                    writer.Serialize((byte)element.position);
                    writer.Serialize((byte)element.lineupIndex);

                    writer.Serialize(optimizeAsIfWithoutDH ? (byte)1 : element.btDH);
                }
            }

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reads the roster number and, if that roster exists locally, the count byte and entries.
        /// When the roster is not found, the entries are left unread.
        /// </summary>
        public static Result OnRecv_A_LINEUP_OPTIMIZE(PacketRead reader, ref Roster roster)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE);
            WaitingUI.Active(false);

            var btReuslt = reader.ReadByte();
            Debug.LogFormat("[ TeamManage ] Return Value = {0}", btReuslt);

            if (btReuslt == 0)
            {
                var bt_rosterNo = reader.ReadByte();

                roster = rosterMgr.FindRoster(bt_rosterNo);
                if (roster != null)
                {
                    var btCount = reader.ReadByte();
                    for (int i = 0; i < btCount; i++)
                    {
                        int uid = reader.ReadInt32();
                        var byPosition = reader.ReadByte();
                        var byLineupIndex = reader.ReadByte();

                        var dh = reader.ReadByte();
                        // Only exactly 1 counts as DH here. For example, 0 and 2 both give false.
                        bool bDH = (dh == 1) ? true : false;

                        roster.ApplyLineup(byLineupIndex, (PlayerPosition)byPosition, cardMgr.FindCard(uid), bDH);
                    }
                }
            }

            return new Result(btReuslt);
        }
        #endregion

        #region 카드 트레이드
        /// <summary>
        /// Writes four option bytes, a count byte and then each UID as an Int32. uid must not be
        /// null because its Count is read directly.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_TRADE(byte offerUp, byte overallUp, byte selectLeague, byte selectRegion, List<int> uid)
        {
            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRADE);

            writer.Serialize(offerUp);
            writer.Serialize(overallUp);
            writer.Serialize(selectLeague);
            writer.Serialize(selectRegion);
            writer.Serialize((byte)uid.Count);

            for (int i = 0; i < uid.Count; i++)
            {
                writer.Serialize(uid[i]);
            }

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// The header fields (offer and overall flags, league, region, point, cash, list count) are
        /// read before the result check. Both out values stay null on a non-zero result. Each
        /// suggestion entry is 18 bytes: two bytes, two Int32 values and an Int64 price.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_TRADE(PacketRead reader, out List<TradeSuggestData> lstData, out TradeInfo tradeInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_TRADE);
            WaitingUI.Active(false);

            var btResult = reader.ReadByte();
            var btIsUpOffer = reader.ReadByte();
            var btIsUpOverall = reader.ReadByte();
            var btLeague = reader.ReadByte();
            var btRegion = reader.ReadByte();

            var nPoint = reader.ReadInt64();
            var nCash = reader.ReadInt64();

            var listAnalyseCnt = reader.ReadByte();

            lstData = null;
            tradeInfo = null;

            if (btResult == 0)
            {
                userBase.InitPrevExchange();
                userBase.Point_Change(nPoint);
                userBase.Cash_Change(nCash);
                lstData = new List<TradeSuggestData>();

                tradeInfo = new TradeInfo();
                tradeInfo.listMatData = new List<TradeMatData>();
                tradeInfo.IsUpOffer = btIsUpOffer > 0 ? true : false;
                tradeInfo.IsUpOverall = btIsUpOverall > 0 ? true : false;
                tradeInfo.league = btLeague;
                tradeInfo.division = btRegion;

                for (byte i = 0; i < listAnalyseCnt; i++)
                {
                    TradeSuggestData data = new TradeSuggestData();
                    data.btOfferIndex = reader.ReadByte();
                    data.btOfferType = reader.ReadByte();
                    data.nObtainMoney = reader.ReadInt32();
                    data.nPlayerUID = reader.ReadInt32();
                    data.playerPrice = reader.ReadInt64();
                    lstData.Add(data);
                }

                // The server lists the UIDs of cards used in the trade. Each one found locally is
                // recorded by player ID and enchant in listMatData, then removed from the local
                // card set. Unknown UIDs are skipped.
                var remainCardCount = reader.ReadByte();
                for (int i = 0; i < remainCardCount; i++)
                {
                    int cardUid = reader.ReadInt32();

                    var findCard = Utility.FindPlayerCard(cardUid);
                    if (findCard != null)
                    {
                        TradeMatData matData = new TradeMatData();
                        matData.playerID = findCard.playerID;
                        matData.enchantValue = findCard.playerEnchant;
                        tradeInfo.listMatData.Add(matData);

                        Utility.RemovePlayerCard(findCard);
                    }
                }
            }

            return new Result(btResult);
        }
		#region 트레이드 항목 선택

        /// <summary>
        /// Sends the single byte index chosen from the suggestion list.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_TRADE_SELECT(byte index)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT))
                return Result.Locked;
            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT);

            writer.Serialize(index);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Offer type, money and point are read before the result check. On success, the new card's
        /// fields follow. info is created only for offer types 0 and 2, so other types leave it
        /// null even on success.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_TRADE_SELECT(PacketRead reader, out TradeSelectInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT);
            WaitingUI.Active(false);

            info = null;

            var btResult = reader.ReadByte();

            var btOfferType = reader.ReadByte();
            var nMoney = reader.ReadInt32();

            var nPoint = reader.ReadInt64();

            if (btResult == 0)
            {
                var nUID = reader.ReadInt32();

                var nPlayerID = reader.ReadInt32();
                var nEnchantValue = reader.ReadByte();
                // The break-limit value is not part of this reply and is passed to BuildCard as 0.
                byte nBreakLimitValue = 0;

                var nRechargerCnt = reader.ReadByte();
                var nSkillID = reader.ReadInt32();

                var nPrice = reader.ReadInt64();

                var rentalStatus = reader.ReadByte();

                userBase.InitPrevExchange();
                userBase.Point_Change(nPoint);

                if (btOfferType == 0 || btOfferType == 2)
                {
                    info = new TradeSelectInfo();

                    // When BuildCard returns null, info still exists but playerID and overall are
                    // never assigned.
                    PlayerBase playerBase = cardMgr.BuildCard(nUID, nPlayerID, nEnchantValue, nBreakLimitValue);
                    if (playerBase != null)
                    {
                        // Training values are zeroed and the lock flag cleared, and the remaining
                        // fields come from the reply before the collection check sees the card.
                        playerBase.trainingEXP = 0;
                        playerBase.trainingPoint = 0;
                        playerBase.remainRecharter = nRechargerCnt;
                        playerBase.SetRentalState(rentalStatus);
                        playerBase.isLock = false;
                        playerBase.skillUID = nSkillID;
                        playerBase.price = nPrice;
                        info.playerID = nPlayerID;
                        info.overall = playerBase.overall;

                        collectionMgr.CheckingCard(playerBase);
                        Utility.CheckNoticeMark_PlayerEnchantContents();
                    }
                }
            }

            return new Result(btResult);
        }
		#endregion
		#region 트레이드 다시 제안
        public static Result OnSend_R_TEAMCARD_OFFER_CHECK()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK))
                return Result.Locked;
            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }



        /// <summary>
        /// The list count byte is read for every result. Result 0 leaves lstData null and reoffer
        /// false. Results 1 and 2 read the list, and reoffer is true only for 2. Any other value
        /// reads nothing further.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_OFFER_CHECK(PacketRead reader, out List<TradeSuggestData> lstData, out bool reoffer)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK);
            WaitingUI.Active(false);

            var btResult = reader.ReadByte();
            var btListCnt = reader.ReadByte();

            lstData = null;
            reoffer = false;

            switch (btResult)
            {
                case 0:
                    //ok
                    break;
                case 1:
                case 2:
                    {
                        lstData = new List<TradeSuggestData>();

                        for (byte i = 0; i < btListCnt; i++)
                        {
                            TradeSuggestData data = new TradeSuggestData();
                            data.btOfferIndex = reader.ReadByte();
                            data.btOfferType = reader.ReadByte();
                            data.nObtainMoney = reader.ReadInt32();
                            data.nPlayerUID = reader.ReadInt32();
                            data.playerPrice = reader.ReadInt64();
                            lstData.Add(data);
                        }

                        reoffer = (btResult == 1) ? false : true;
                    }
                    break;
                default:
                    break;
            }

            return new Result(btResult);
        }

        /// <summary>
        /// Sends the single btIsCash byte.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_TRADE_REOFFER(byte btIsCash)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER))
                return Result.Locked;
            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER);

            writer.Serialize(btIsCash);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Same header and suggestion entries as OnRecv_A_TEAMCARD_TRADE, but this reply has no
        /// remaining-card section and listMatData is not assigned here.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_TRADE_REOFFER(PacketRead reader, out List<TradeSuggestData> lstData, out TradeInfo tradeInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER);
            WaitingUI.Active(false);

            var btResult = reader.ReadByte();
            var btIsUpOffer = reader.ReadByte();
            var btIsUpOverall = reader.ReadByte();
            var btLeague = reader.ReadByte();
            var btRegion = reader.ReadByte();

            var nPoint = reader.ReadInt64();
            var nCash = reader.ReadInt64();

            var listAnalyseCnt = reader.ReadByte();

            lstData = null;
            tradeInfo = null;

            if (btResult == 0)
            {
                userBase.InitPrevExchange();
                userBase.Point_Change(nPoint);
                userBase.Cash_Change(nCash);
                lstData = new List<TradeSuggestData>();

                tradeInfo = new TradeInfo();
                tradeInfo.IsUpOffer = btIsUpOffer > 0 ? true : false;
                tradeInfo.IsUpOverall = btIsUpOverall > 0 ? true : false;

                tradeInfo.league = btLeague;
                tradeInfo.division = btRegion;

                for (byte i = 0; i < listAnalyseCnt; i++)
                {
                    TradeSuggestData data = new TradeSuggestData();
                    data.btOfferIndex = reader.ReadByte();
                    data.btOfferType = reader.ReadByte();
                    data.nObtainMoney = reader.ReadInt32();
                    data.nPlayerUID = reader.ReadInt32();
                    data.playerPrice = reader.ReadInt64();
                    lstData.Add(data);
                }
            }

            return new Result(btResult);
        }
        #endregion
        #endregion

		#region 카드 강화
        /// <summary>
        /// Payload is dest player, src player, inventory ID, the protect byte and the protect cost,
        /// in that order.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_ENCHANT(int destPlayer, int srcPlayer, int invenID, byte btProtect, int protectCost)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT))
                return Result.Locked;
            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT);

            writer.Serialize(destPlayer);
            writer.Serialize(srcPlayer);
            writer.Serialize(invenID);
            writer.Serialize(btProtect);
            writer.Serialize(protectCost);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// enchantPB is always a 3-slot array: [0] is the dest card before the change, [1] the src
        /// card before removal, and [2] the dest card after. A slot stays null when its card is not
        /// found or the result is non-zero. The other out values default to false or 0.
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_ENCHANT(PacketRead reader, out PlayerBase[] enchantPB, out bool isSuccess, out bool isProtected, out int obtainEnchantPoint, out int itemID, out int itemCount)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT);
            WaitingUI.Active(false);

            var btResult = reader.ReadByte();

            enchantPB = new PlayerBase[3];

            isSuccess = false;
            isProtected = false;
            obtainEnchantPoint = 0;
            itemID = 0;
            itemCount = 0;

            if (btResult == 0)
            {
                var btIsSuccess = reader.ReadByte();
                isSuccess = btIsSuccess == 1 ? true : false;

                var btIsCachedEnchantPoint = reader.ReadByte();
                isProtected = btIsCachedEnchantPoint == 1 ? true : false;

                var nDestUID = reader.ReadInt32();
                var btDestEnchantValue = reader.ReadByte();

                var nSrcUID = reader.ReadInt32();
                var btIsNeedSrcUseCount = reader.ReadByte();

                var nProtectItemUID = reader.ReadInt32();
                var nProtectCount = reader.ReadInt32();

                var nPoint = reader.ReadInt64();
                var nCash = reader.ReadInt64();
                var nNewPrice = reader.ReadInt64();
                var n32NewEnchantPoint = reader.ReadInt32();

                // The raw enchant point is scaled by 0.000001 and truncated. For example,
                // 2,500,000 gives 2.5, which becomes 2. destPB.playerEnchantPoint below keeps the
                // unscaled value.
                obtainEnchantPoint = (int)(n32NewEnchantPoint * 0.000001f);

                userBase.InitPrevExchange();
                userBase.Point_Change(nPoint);
                userBase.Cash_Change(nCash);

                // Clones are taken before any state changes so slots 0 and 1 show the cards as
                // they were.
                PlayerBase destPB = Utility.FindPlayerCard(nDestUID);
                if (destPB != null)
                    enchantPB[0] = destPB.Clone();

                PlayerBase srcPB = Utility.FindPlayerCard(nSrcUID);
                if (srcPB != null)
                    enchantPB[1] = srcPB.Clone();

                // Every roster's lineup is adjusted with the src UID and the dest card before the
                // dest card is modified. This runs even when destPB is null.
                for (int i = 0; i < rosterMgr.rosterCount; i++)
                {
                    rosterMgr[i].AdjustLineup(nSrcUID, destPB);
                }

                // On success, enchant and price take the server values and the point resets to 0.
                // On failure without a cached point (byte 0), enchant drops to 1 and price
                // updates. Both failure cases store the raw new point.
                if (destPB != null && srcPB != null)
                {
                    // 강화 또는 보호
                    if (isSuccess)
                    {
                        // 강화
                        destPB.playerEnchant = btDestEnchantValue;
                        destPB.price = nNewPrice;
                        destPB.playerEnchantPoint = 0;
                    }
                    else
                    {
                        // 보호
                        if (btIsCachedEnchantPoint == 0)
                        {
                            destPB.playerEnchant = 1;
                            destPB.price = nNewPrice;
                        }

                        destPB.playerEnchantPoint = n32NewEnchantPoint;
                    }
                    enchantPB[2] = destPB.Clone();

                    // Step Event 용 사용갯수 갱신
                    EnchantStepEvent enchantEvent = Singleton<DynamicEventManager>.Inst.GetEventData<EnchantStepEvent>(DynamicEvent.Type.EnchantStep);
                    // The step event's use count is overwritten with the server byte only when
                    // such an event exists.
                    if (enchantEvent != null)
                        enchantEvent.SetLimitUseCount(btIsNeedSrcUseCount);

                    // 선수 삭제
                    Utility.RemovePlayerCard(srcPB);

                    Utility.CheckNoticeMark_PlayerEnchantContents();

                    ItemData itemData = null;
                    // itemCount is the stack size minus nProtectCount, computed from the item as
                    // it is before ChangeItemCount runs. For example, a stack of 5 and a count of
                    // 1 give 4.
                    bool hasItem = itemMgr.GetItemByUniqueID(nProtectItemUID, out itemData);
                    if (hasItem)
                    {
                        itemID = itemData.nItemID;
                        itemCount = (itemData.nStackCount - nProtectCount);
                    }

                    //강화보호 아이템 삭제
                    itemMgr.ChangeItemCount(nProtectItemUID, nProtectCount);
                }
            }



            return new Result(btResult);
        }
        #endregion
		#region 강화추천		

        /// <summary>
        /// manageType defaults to 0 and is written first, followed by the player ID, the current
        /// enchant byte and the current break byte.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(int playerID, byte nowEnchantValue, byte nowBreakValue, byte manageType = 0)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE))
                return Result.Locked;
            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE);

            writer.Serialize(manageType);

            writer.Serialize(playerID);
            writer.Serialize(nowEnchantValue);
            writer.Serialize(nowBreakValue);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        #endregion
    }
}
