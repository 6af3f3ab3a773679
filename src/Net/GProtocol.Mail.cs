/*
 * Client-side handlers that read and write the game server's binary packets for box openings, team
 * change, item exchange, mail, server notices and broadcasts, and player drafts. Every OnSend_R_
 * method here takes a per-protocol lock with Packet.Lock, shows the waiting UI, serializes its
 * fields and sends. The matching OnRecv_A_ handler unlocks the same protocol and hides the UI.
 * Most of these handlers read a result byte and parse the rest only when it is zero, then write
 * the values into shared managers such as userBase, itemMgr and draftMgr. PacketRead is consumed
 * strictly in sequence, so each reader must take every field in the server's order, even for
 * entries it skips. Mail receipt is parsed by private section readers that must run in a fixed
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// Reads three fields in order: gained money (int32), remaining point (int64) and opened
		/// item id (int32). A positive gain becomes one obtain item, whose id is the item table's
		/// GameMoney entry. Returns Result(0, 1001) when openInfo.isValid is false, otherwise OK.
		/// </summary>
		public static Net.Result OnRecv_E_MONEYPACK_OPEN(PacketRead reader, out ItemOpenInfo openInfo)
		{
			// Only the waiting UI is cleared here; no Packet.Lock is involved, so nothing is
			// unlocked.
			Net.WaitingUI.Active(false, true, null);
			openInfo = new ItemOpenInfo(ItemOpenInfo.OpenType.GameMoney);
			int gainedMoney = reader.ReadInt32();
			openInfo.remainPoint = reader.ReadInt64();
			openInfo.openItemID = reader.ReadInt32();
			// A zero or negative gain adds nothing. If the table has no GameMoney entry, the gain
			// is dropped without an error.
			if (0 < gainedMoney)
			{
				ItemTBLData dataByCategory = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
				if (dataByCategory != null)
				{
					openInfo.obtainItems.Add(new ItemUnitEx(dataByCategory.uID, gainedMoney));
				}
			}
			return (!openInfo.isValid) ? new Net.Result(0, 1001) : Net.Result.OK;
		}

		/// <summary>
		/// Wire layout: opened item id (int32), an entry count (byte), then for each entry a player
		/// id (int32) and a piece amount (uint16). A money gain (int32) and the remaining point
		/// (int64) follow the list. Each piece is added as its own list element, so an amount of 3
		/// adds three ItemUnitEx entries.
		/// </summary>
		public static Net.Result OnRecv_E_PIECEBOX_OPEN(PacketRead reader, out ItemOpenInfo openInfo)
		{
			Net.WaitingUI.Active(false, true, null);
			openInfo = new ItemOpenInfo(ItemOpenInfo.OpenType.Piece);
			openInfo.openItemID = reader.ReadInt32();
			int entryCount = reader.ReadByte();
			for (int i = 0; i < entryCount; i++)
			{
				int playerID = reader.ReadInt32();
				ushort pieceAmount = reader.ReadUInt16();
				// Entries with an unknown player id, or a kind with no piece item, are skipped
				// after their fields are read, so the stream stays aligned.
				PlayerData data = PlayerTBL.GetData(playerID);
				if (data != null)
				{
					int pieceItemID = PlayerDefineKindTBL.GetPieceItemID(data.kind);
					if (0 < pieceItemID)
					{
						for (int j = 0; j < pieceAmount; j++)
						{
							// The second argument here is the player id, not a count, so each
							// element stands for one piece tied to that player.
							ItemUnitEx itemUnitEx = new ItemUnitEx(pieceItemID, playerID);
							if (itemUnitEx.isValid)
							{
								openInfo.obtainItems.Add(itemUnitEx);
							}
						}
					}
				}
			}
			// These fields come after the entry list, so they must be read after the loop even
			// when every entry was skipped.
			int gainedMoney = reader.ReadInt32();
			openInfo.remainPoint = reader.ReadInt64();
			if (0 < gainedMoney)
			{
				ItemTBLData dataByCategory = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
				if (dataByCategory != null)
				{
					openInfo.obtainItems.Add(new ItemUnitEx(dataByCategory.uID, gainedMoney));
				}
			}
			return (!openInfo.isValid) ? new Net.Result(0, 1001) : Net.Result.OK;
		}

		/// <summary>
		/// Sends the team number (byte) and then the inventory unique id (int32). Returns Locked
		/// while an earlier team-change request is still pending; OnRecv_A_TEAM_CHANGE releases the
		/// lock.
		/// </summary>
		public static Net.Result OnSend_R_TEAM_CHANGE(byte SelectTeamNo, int itemInvenUID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TEAM_CHANGE)) {
				return Net.Result.Locked;
			}
			Net.WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(SelectTeamNo);
			packetWriter.Serialize(itemInvenUID);
			return (!packetWriter.SendPacketEx(false)) ? Net.Result.Failed : Net.Result.OK;
		}

		/// <summary>
		/// On result 0, reads the new team, an item unique id and that item's count. Returns the
		/// previous team through OldTeam, which stays 0 when the result is non-zero.
		/// </summary>
		public static Net.Result OnRecv_A_TEAM_CHANGE(PacketRead reader, out int OldTeam)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAM_CHANGE);
			Net.WaitingUI.Active(false, true, null);
			OldTeam = 0;
			byte result = reader.ReadByte();
			if (result == 0) {
				byte teamNo = reader.ReadByte();
				int itemUniqueID = reader.ReadInt32();
				int itemCount = reader.ReadInt32();
				// The old team is captured before userBase.TeamNo is overwritten on the next line.
				OldTeam = userBase.TeamNo;
				userBase.TeamNo = teamNo;
				userBase.InitPrevExchange();
				// itemCount is applied as the item's new absolute count, not as a delta.
				itemMgr.ChangeItemCount(itemUniqueID, itemCount);
			}
			return new Net.Result(result);
		}

		/// <summary>
		/// The request has no payload beyond the protocol header.
		/// </summary>
		public static Net.Result OnSend_R_ITEM_EXCHANGE_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO)) {
				return Net.Result.Locked;
			}
			Net.WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			return (!packetWriter.SendPacketEx(false)) ? Net.Result.Failed : Net.Result.OK;
		}

		/// <summary>
		/// This answer has no result byte. The manager is reset, then each entry is read and
		/// applied: seq, remaining seconds, reward item, exchange count, max count, cost type,
		/// cost, and three material pairs.
		/// </summary>
		public static Net.Result OnRecv_A_ITEM_EXCHANGE_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO);
			Net.WaitingUI.Active(false, true, null);
			// The reset happens before parsing, so a response with zero entries leaves the manager
			// empty.
			Singleton<ItemExchangeManager>.Inst.Initilize();
			int entryCount = reader.ReadByte();
			for (int i = 0; i < entryCount; i++) {
				ExchangeEventItemInfo exchangeEventItemInfo = new ExchangeEventItemInfo();
				exchangeEventItemInfo.nSeq = reader.ReadInt32();
				exchangeEventItemInfo.nRemainSecond = reader.ReadInt32();
				exchangeEventItemInfo.nRewardItem = reader.ReadInt32();
				exchangeEventItemInfo.nExchangeCount = reader.ReadInt16();
				exchangeEventItemInfo.nMaxCount = reader.ReadInt16();
				exchangeEventItemInfo.nCostType = reader.ReadByte();
				exchangeEventItemInfo.nCost = reader.ReadInt32();
				// Exactly three uid/count pairs are always on the wire, whether or not they are
				// used, so nMatItemUID and nMatItemCount need at least three slots.
				for (int j = 0; j < 3; j++) {
					exchangeEventItemInfo.nMatItemUID[j] = reader.ReadInt32();
					exchangeEventItemInfo.nMatItemCount[j] = reader.ReadInt32();
				}
				Singleton<ItemExchangeManager>.Inst.Apply(exchangeEventItemInfo);
			}
			return Net.Result.OK;
		}

		/// <summary>
		/// The count is truncated to a short, so 70000 would be sent as 4464 (70000 - 65536). The
		/// invenid values follow with no length written before them, so the array length is not
		/// carried in the packet.
		/// </summary>
		public static Net.Result OnSend_R_ITEM_EXCHANGE(int exchangeUID, int count, int[] invenid)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_ITEM_EXCHANGE)) {
				return Net.Result.Locked;
			}
			Net.WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_EXCHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(exchangeUID);
			packetWriter.Serialize((short)count);
			for (int i = 0; i < invenid.Length; i++) {
				packetWriter.Serialize(invenid[i]);
			}
			return (!packetWriter.SendPacketEx(false)) ? Net.Result.Failed : Net.Result.OK;
		}

		/// <summary>
		/// On result 0, reads the exchange id, the new exchange count, the reward item, the
		/// remaining gold and diamond (int64 each) and then a material count byte. Each material is
		/// read as a uid, count and inventory id triple. All triples are read before any state
		/// changes.
		/// </summary>
		public static Net.Result OnRecv_A_ITEM_EXCHANGE(PacketRead reader, out ExchangeResultInfo exchangeinfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_ITEM_EXCHANGE);
			Net.WaitingUI.Active(false, true, null);
			exchangeinfo = new ExchangeResultInfo();
			byte result = reader.ReadByte();
			if (result == 0) {
				exchangeinfo.nExchangeUID = reader.ReadInt32();
				exchangeinfo.nExchangeCount = reader.ReadInt16();
				exchangeinfo.nRewardItemUID = reader.ReadInt32();
				exchangeinfo.nRemainGold = reader.ReadInt64();
				exchangeinfo.nRemainDiamond = reader.ReadInt64();
				int materialCount = reader.ReadByte();
				for (int i = 0; i < materialCount; i++) {
					// The index goes up to materialCount, so the three ExchangeResultInfo arrays
					// must be at least that long.
					exchangeinfo.nMatItemUID[i] = reader.ReadInt32();
					exchangeinfo.nMatItemCount[i] = reader.ReadInt32();
					exchangeinfo.nMatItemInvenID[i] = reader.ReadInt32();
				}
				userBase.InitPrevExchange();
				// Gold and diamond are set to the server's remaining totals, not adjusted by a
				// difference.
				userBase.Point_Change(exchangeinfo.nRemainGold);
				userBase.Cash_Change(exchangeinfo.nRemainDiamond);
				for (int j = 0; j < materialCount; j++) {
					// Each material is consumed by its inventory id, using the count the server
					// reported.
					itemMgr.UseItem(exchangeinfo.nMatItemInvenID[j], exchangeinfo.nMatItemCount[j]);
				}
				ItemExchangeData itemExchangeData = Singleton<ItemExchangeManager>.Inst.Get(exchangeinfo.nExchangeUID);
				// When the exchange id is not in the manager, the count update and the Refresh are
				// skipped.
				if (itemExchangeData != null) {
					itemExchangeData.UpdateCurrentCount(exchangeinfo.nExchangeCount);
					Singleton<ItemExchangeManager>.Inst.Refresh();
				}
			}
			return new Net.Result(result);
		}

		/// <summary>
		/// The page is sent as a byte, so page 256 would go out as 0.
		/// </summary>
		public static Net.Result OnSend_R_MAIL_LIST(int page)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_MAIL_LIST)) {
				return Net.Result.Locked;
			}
			Net.WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_MAIL_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize((byte)page);
			return (!packetWriter.SendPacketEx(false)) ? Net.Result.Failed : Net.Result.OK;
		}

		/// <summary>
		/// The result byte is read but not checked, so the list is always parsed. The layout is:
		/// total count (int32), mail count (byte), then the mails, then a trailing piece-event
		/// value (int32). bNotice is set on mails whose item is in the Notice category.
		/// </summary>
		public static Net.Result OnRecv_A_MAIL_LIST(PacketRead reader, out MailRecvInfo recvInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MAIL_LIST);
			Net.WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			int totalCount = reader.ReadInt32();
			byte mailCount = reader.ReadByte();
			recvInfo = new MailRecvInfo(totalCount, mailCount);
			for (byte i = 0; i < mailCount; i += 1) {
				MailData mailData = new MailData();
				mailData.nMailUID = reader.ReadInt32();
				mailData.nMailType = reader.ReadInt32();
				mailData.nItemUID = reader.ReadInt32();
				mailData.nItemCount = reader.ReadInt32();
				mailData.btConditionValue = reader.ReadByte();
				mailData.wRemainHour = reader.ReadInt16();
				mailData.btBreakValue = reader.ReadByte();
				mailData.teamName = reader.ReadString();
				ItemTBLData data = ItemTBL.GetData(mailData.nItemUID);
				if (data != null && data.effectCategory == ITEM_EFFECT_CATEGORY.Notice) {
					mailData.bNotice = 1;
				}
				recvInfo.Add(mailData);
			}
			int pieceEventValue = reader.ReadInt32();
			// A positive value replaces any existing PlayerPiece event: it is removed first and
			// then re-added, so at most one stays. Zero or less leaves any current event in place.
			if (0 < pieceEventValue) {
				SpecialEvent specialEvent = new SpecialEvent(DynamicEvent.Type.PlayerPiece, pieceEventValue);
				if (dyncEventMgr.GetEventData(DynamicEvent.Type.PlayerPiece) != null) {
					dyncEventMgr.RemoveEventData(DynamicEvent.Type.PlayerPiece);
				}
				dyncEventMgr.AddEvent(specialEvent.type, specialEvent);
			}
			return Net.Result.OK;
		}

		public static Net.Result OnSend_R_MAIL_DELETE(int mailUID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_MAIL_DELETE)) {
				return Net.Result.Locked;
			}
			Net.WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_MAIL_DELETE, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(mailUID);
			return (!packetWriter.SendPacketEx(false)) ? Net.Result.Failed : Net.Result.OK;
		}

		/// <summary>
		/// mailUID is passed by ref and overwritten only on success, so the caller's value survives
		/// a failed result.
		/// </summary>
		public static Net.Result OnRecv_A_MAIL_DELETE(PacketRead reader, ref int mailUID)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MAIL_DELETE);
			Net.WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			if (result == 0) {
				mailUID = reader.ReadInt32();
			}
			return new Net.Result(result);
		}

		/// <summary>
		/// Sends a count byte, then per mail: type, item uid, item count, mail uid, condition,
		/// break value and team name. This order differs from the field order that
		/// OnRecv_A_MAIL_LIST reads, and wRemainHour and bNotice are not sent.
		/// </summary>
		public static Net.Result OnSend_R_MAIL_RECV(List<MailData> lstMail)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_MAIL_RECV)) {
				return Net.Result.Locked;
			}
			Net.WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_MAIL_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize((byte)lstMail.Count);
			for (int i = 0; i < lstMail.Count; i++) {
				MailData mailData = lstMail[i];
				packetWriter.Serialize(mailData.nMailType);
				packetWriter.Serialize(mailData.nItemUID);
				packetWriter.Serialize(mailData.nItemCount);
				packetWriter.Serialize(mailData.nMailUID);
				packetWriter.Serialize(mailData.btConditionValue);
				packetWriter.Serialize(mailData.btBreakValue);
				packetWriter.Serialize(mailData.teamName);
			}
			return (!packetWriter.SendPacketEx(false)) ? Net.Result.Failed : Net.Result.OK;
		}

		/// <summary>
		/// On success, openInfo is replaced with a fresh object and six sections are read in wire
		/// order: money, mail uids, items, players, equips and staff cards. On failure, openInfo is
		/// left as passed in.
		/// </summary>
		public static Net.Result OnRecv_A_MAIL_RECV(PacketRead reader, ref MailOpenInfo openInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_MAIL_RECV);
			Net.WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			if (result == 0) {
				openInfo = new MailOpenInfo();
				Net.GProtocol.OnRead_A_MAIL_RECV_MONEY(reader, openInfo);
				Net.GProtocol.OnRead_A_MAIL_RECV_UIDs(reader, openInfo);
				Net.GProtocol.OnRead_A_MAIL_RECV_ITEMs(reader, openInfo);
				Net.GProtocol.OnRead_A_MAIL_RECV_PLAYERs(reader, openInfo);
				Net.GProtocol.OnRead_A_MAIL_RECV_EQUIPs(reader, openInfo);
				Net.GProtocol.OnRead_A_MAIL_RECV_STAFFCARDs(reader, openInfo);
			}
			return new Net.Result(result);
		}

		/// <summary>
		/// Reads three int32 gains (gold, diamond, mileage) and then three int64 remaining totals.
		/// The totals are set directly on userBase. Each positive gain becomes one obtain item,
		/// using the id of its category's table entry.
		/// </summary>
		private static void OnRead_A_MAIL_RECV_MONEY(PacketRead reader, MailOpenInfo openInfo)
		{
			int gainedGold = reader.ReadInt32();
			int gainedDiamond = reader.ReadInt32();
			int gainedMileage = reader.ReadInt32();
			long nRemainGold = reader.ReadInt64();
			long nRemainDiamond = reader.ReadInt64();
			long nRemainMileage = reader.ReadInt64();
			userBase.InitPrevExchange();
			userBase.Point_Change(nRemainGold);
			userBase.Cash_Change(nRemainDiamond);
			userBase.Mileage_Change(nRemainMileage);
			openInfo.SetObtainMoney(gainedGold, gainedDiamond, gainedMileage);
			openInfo.SetRamainMoney(nRemainGold, nRemainDiamond, nRemainMileage);
			if (0 < gainedGold) {
				ItemTBLData dataByCategory = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
				if (dataByCategory != null) {
					openInfo.AddObtainItem(dataByCategory.uID, gainedGold);
				}
			}
			if (0 < gainedDiamond) {
				ItemTBLData dataByCategory2 = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Cash);
				if (dataByCategory2 != null) {
					openInfo.AddObtainItem(dataByCategory2.uID, gainedDiamond);
				}
			}
			if (0 < gainedMileage) {
				ItemTBLData dataByCategory3 = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Mileage);
				if (dataByCategory3 != null) {
					openInfo.AddObtainItem(dataByCategory3.uID, gainedMileage);
				}
			}
		}

		/// <summary>
		/// Every mail uid is recorded. The display list leaves out items missing from the table,
		/// the three pack categories and Notice items. num4 is read only to keep the stream
		/// aligned.
		/// </summary>
		private static void OnRead_A_MAIL_RECV_UIDs(PacketRead reader, MailOpenInfo openInfo)
		{
			int mailCount = reader.ReadByte();
			for (int i = 0; i < mailCount; i++) {
				openInfo.AddOpenMailUID(reader.ReadInt32());
				int itemID = reader.ReadInt32();
				int itemCount = reader.ReadInt32();
				int num4 = reader.ReadByte();
				ItemTBLData itemData = Manage.Utility.GetItemData(itemID);
				if (itemData != null) {
					if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.UserPack || itemData.effectCategory == ITEM_EFFECT_CATEGORY.UserPack2) {
						continue;
					}
					if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.UserStaffPack) {
						continue;
					}
					if (itemData.effectCategory != ITEM_EFFECT_CATEGORY.Notice) {
						openInfo.ShowobtainItems.Add(new ItemUnitEx(itemID, itemCount));
					}
				}
			}
		}

		/// <summary>
		/// For periodType 0, an item is added with its count only if it has table data and a
		/// positive unique id. Any other period treats count as days and stores an expiry of now
		/// plus that many days as an OLE Automation date cast to int. For example, a count of 7
		/// gives seven days ahead, with the fractional time of day dropped.
		/// </summary>
		private static void OnRead_A_MAIL_RECV_ITEMs_Old(PacketRead reader, MailOpenInfo openInfo)
		{
			int invenItemCount = 0;
			int noticeItemCount = 0;
			bool flag = false;
			int entryCount = reader.ReadByte();
			for (int i = 0; i < entryCount; i++) {
				int itemUniqueID = reader.ReadInt32();
				int itemID = reader.ReadInt32();
				int count = reader.ReadInt32();
				byte periodType = reader.ReadByte();
				if (periodType == 0) {
					ItemTBLData itemData = Manage.Utility.GetItemData(itemID);
					if (itemData != null && 0 < itemUniqueID) {
						if (itemData.effectCategory != ITEM_EFFECT_CATEGORY.Uniform) {
							invenItemCount++;
						}
						else {
							flag = true;
						}
						itemMgr.AddItem(itemUniqueID, itemID, count, false, 0, 0);
						if (!Net.GProtocol.IsCancelInvenNotice(itemData)) {
							noticeItemCount++;
						}
					}
				}
				else {
					TimeSpan timeSpan = new TimeSpan(count, 0, 0, 0);
					DateTime expireDate = DateTime.Now + timeSpan;
					itemMgr.AddItem(itemUniqueID, itemID, 1, false, (int)expireDate.ToOADate(), 0);
					ItemTBLData itemData2 = Manage.Utility.GetItemData(itemID);
					// A missing table entry takes the else branch here. IsCancelInvenNotice
					// returns false for null, so such an item also counts toward the notice mark.
					if (itemData2 != null && itemData2.effectCategory != ITEM_EFFECT_CATEGORY.Uniform) {
						invenItemCount++;
					}
					else {
						flag = true;
					}
					if (!Net.GProtocol.IsCancelInvenNotice(itemData2)) {
						noticeItemCount++;
					}
				}
				openInfo.AddObtainItem(itemID, count);
			}
			openInfo.SetInvenItemCount(invenItemCount);
			if (0 < noticeItemCount) {
				Manage.Utility.CheckNoticeMark_Inventory(true);
			}
		}

		/// <summary>
		/// Items with no table data or a non-positive unique id are not added to the inventory, but
		/// they still appear in the obtain list. For periodType 2, count is a number of days and is
		/// passed as seconds, so 7 becomes 604800, with a stack of 1. Every other period adds count
		/// as the stack size.
		/// </summary>
		private static void OnRead_A_MAIL_RECV_ITEMs(PacketRead reader, MailOpenInfo openInfo)
		{
			int invenItemCount = 0;
			int noticeItemCount = 0;
			int entryCount = reader.ReadByte();
			for (int i = 0; i < entryCount; i++) {
				int itemUniqueID = reader.ReadInt32();
				int itemID = reader.ReadInt32();
				int count = reader.ReadInt32();
				byte periodType = reader.ReadByte();
				ItemTBLData itemData = Manage.Utility.GetItemData(itemID);
				if (itemData != null && 0 < itemUniqueID) {
					bool isUniform = itemData.effectCategory == ITEM_EFFECT_CATEGORY.Uniform;
					if (periodType == 2) {
						TimeSpan timeSpan = new TimeSpan(count, 0, 0, 0);
						itemMgr.AddItem(itemUniqueID, itemID, 1, false, (int)timeSpan.TotalSeconds, 0);
					}
					else {
						itemMgr.AddItem(itemUniqueID, itemID, count, false, 0, 0);
					}
					// invenItemCount counts non-uniform items that were added. noticeItemCount
					// counts added items outside the cancel set, and the inventory mark is
					// refreshed once after the loop if it is above zero.
					if (!isUniform) {
						invenItemCount++;
					}
					if (!Net.GProtocol.IsCancelInvenNotice(itemData)) {
						noticeItemCount++;
					}
				}
				openInfo.AddObtainItem(itemID, count);
			}
			openInfo.SetInvenItemCount(invenItemCount);
			if (0 < noticeItemCount) {
				Manage.Utility.CheckNoticeMark_Inventory(true);
			}
		}

		/// <summary>
		/// Per player: id, skill id, grade, remainRecharter, enchant id, price, rental state, break
		/// value and break team name. A built card has its training reset and is unlocked; the
		/// enchant id is stored in skillUID. The enchant-contents mark is refreshed whenever the
		/// count is positive, even if every build returned null.
		/// </summary>
		private static void OnRead_A_MAIL_RECV_PLAYERs(PacketRead reader, MailOpenInfo openInfo)
		{
			int playerCount = reader.ReadByte();
			for (int i = 0; i < playerCount; i++) {
				int playerID = reader.ReadInt32();
				int skillID = reader.ReadInt32();
				int playerGrade = reader.ReadByte();
				int remainRecharter = reader.ReadByte();
				int enchantID = reader.ReadInt32();
				long price = reader.ReadInt64();
				byte rentalState = reader.ReadByte();
				byte bBreakValue = reader.ReadByte();
				string breakTeamName = reader.ReadString();
				PlayerBase playerBase = cardMgr.BuildCard(playerID, skillID, playerGrade, bBreakValue);
				if (playerBase != null) {
					playerBase.trainingEXP = 0;
					playerBase.trainingPoint = 0;
					playerBase.remainRecharter = remainRecharter;
					playerBase.SetRentalState(rentalState);
					playerBase.isLock = false;
					playerBase.skillUID = enchantID;
					playerBase.price = price;
					playerBase.breakValue = bBreakValue;
					playerBase.breakTeamName = breakTeamName;
					openInfo.AddObtainPlayer(playerBase);
					collectionMgr.CheckingCard(playerBase);
				}
			}
			if (0 < playerCount) {
				Manage.Utility.CheckNoticeMark_PlayerEnchantContents();
			}
		}

		private static void OnRead_A_MAIL_RECV_EQUIPs(PacketRead reader, MailOpenInfo openInfo)
		{
			int equipCount = reader.ReadByte();
			for (int i = 0; i < equipCount; i++) {
				int uniqueID = reader.ReadInt32();
				int itemID = reader.ReadInt32();
				int exp = reader.ReadInt32();
				byte transcendCount = reader.ReadByte();
				// Each equip is registered with EquipManager and also added to the open result.
				EquipBase equipBase = new EquipBase(uniqueID, itemID, exp, transcendCount);
				if (equipBase != null) {
					Singleton<EquipManager>.Inst.AddEquip(equipBase);
					openInfo.AddObtainEquip(equipBase);
				}
			}
		}

		/// <summary>
		/// Three sections follow in order: new staff cards, then stat entries, then skill entries.
		/// Stat and skill entries look staff up by uid in StaffManager's cards, so they can apply
		/// to cards built just above or to cards already held. Unknown uids are skipped after their
		/// fields are read.
		/// </summary>
		private static void OnRead_A_MAIL_RECV_STAFFCARDs(PacketRead reader, MailOpenInfo openInfo)
		{
			int entryCount = reader.ReadByte();
			for (int i = 0; i < entryCount; i++) {
				int uID = reader.ReadInt32();
				int cardIndex = reader.ReadInt32();
				byte grade = reader.ReadByte();
				int enchantID = reader.ReadInt32();
				StaffBase staffBase = Singleton<StaffManager>.Inst.BuildCard(uID, cardIndex, grade);
				if (staffBase != null) {
					staffBase.bLock = 0;
					staffBase.exp.current = 0;
					staffBase.enchantDeck.Apply(enchantID);
					openInfo.AddObtainStaff(staffBase);
				}
			}
			entryCount = reader.ReadByte();
			for (int j = 0; j < entryCount; j++) {
				int uID2 = reader.ReadInt32();
				byte key = reader.ReadByte();
				byte statValue = reader.ReadByte();
				StaffBase staffBase2 = Singleton<StaffManager>.Inst.cards.GetStaff(uID2);
				if (staffBase2 != null) {
					// The key byte is cast straight to PlayerAddStat and used as the stat index.
					staffBase2.stat[(PlayerAddStat)key] = statValue;
				}
			}
			entryCount = reader.ReadByte();
			for (int k = 0; k < entryCount; k++) {
				int uID3 = reader.ReadInt32();
				byte key2 = reader.ReadByte();
				int value = reader.ReadInt32();
				StaffBase staffBase3 = Singleton<StaffManager>.Inst.cards.GetStaff(uID3);
				if (staffBase3 != null) {
					staffBase3.skill.Add(key2, value);
				}
			}
		}

		/// <summary>
		/// Returns true for the listed categories, which then do not raise the inventory notice
		/// mark. A null item returns false, and UserPack2 and Notice are not in the list.
		/// </summary>
		public static bool IsCancelInvenNotice(ItemTBLData data)
		{
			if (data == null) {
				return false;
			}
			switch (data.effectCategory) {
			case ITEM_EFFECT_CATEGORY.GameMoney:
			case ITEM_EFFECT_CATEGORY.Cash:
			case ITEM_EFFECT_CATEGORY.Mileage:
			case ITEM_EFFECT_CATEGORY.UserPack:
			case ITEM_EFFECT_CATEGORY.UserStaffPack:
			case ITEM_EFFECT_CATEGORY.Uniform:
			case ITEM_EFFECT_CATEGORY.PlayerEquip:
			case ITEM_EFFECT_CATEGORY.VersusTicket:
			case ITEM_EFFECT_CATEGORY.HomerunTicket:
				return true;
			default:
				return false;
			}
		}

		public static Net.Result OnRecv_E_NOTICE(PacketRead reader)
		{
			// Notices are queued with true, while composed broadcasts below pass false.
			broadCastMgr.AddBroadCast(reader.ReadString(), true);
			return Net.Result.OK;
		}

		/// <summary>
		/// Layout: message type, text, player id, compose count, compose state and cost money. The
		/// format comes from the message type and compose state. A missing format returns 1001 and
		/// an unknown player returns 1002, and neither queues anything.
		/// </summary>
		public static Net.Result OnRecv_E_BROADCAST_MESSAGE(PacketRead reader)
		{
			byte msgType = reader.ReadByte();
			string text = reader.ReadString();
			int playerId = reader.ReadInt32();
			byte composeCount = reader.ReadByte();
			byte composeState = reader.ReadByte();
			long costMoney = reader.ReadInt64();
			string msgFormat = CommonBroadCastTBL.GetMsgFormat(msgType, composeState);
			if (string.IsNullOrEmpty(msgFormat)) {
				return new Net.Result(0, 1001);
			}
			PlayerData data = PlayerTBL.GetData(playerId);
			if (data == null) {
				return new Net.Result(0, 1002);
			}
			string message;
			// With compose state 0 the format gets six arguments, with money at {5}. Otherwise it
			// gets seven, with the compose state at {5} and money at {6}.
			if (composeState == 0) {
				message = string.Format(msgFormat, new object[]
				{
					text,
					Manage.Utility.GetKindNameKor(data.kind),
					Manage.Utility.GetPlayerSubYear(data.year),
					data.name,
					(int)composeCount,
					Manage.Utility.GetMoneyText(costMoney, false)
				});
			}
			else {
				message = string.Format(msgFormat, new object[]
				{
					text,
					Manage.Utility.GetKindNameKor(data.kind),
					Manage.Utility.GetPlayerSubYear(data.year),
					data.name,
					(int)composeCount,
					(int)composeState,
					Manage.Utility.GetMoneyText(costMoney, false)
				});
			}
			broadCastMgr.AddBroadCast(message, false);
			return Net.Result.OK;
		}

		public static Net.Result OnSend_R_DRAFT_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_DRAFT_INFO)) {
				return Net.Result.Locked;
			}
			Net.WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_DRAFT_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			return (!packetWriter.SendPacketEx(false)) ? Net.Result.Failed : Net.Result.OK;
		}

		/// <summary>
		/// On success, reads the draft header and applies it, then reads a slot count byte and slot
		/// entries of slot no, player id, nomination type and auction price. Slots that
		/// GetDraftBase does not find are skipped after their fields are read.
		/// </summary>
		public static Net.Result OnRecv_A_DRAFT_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DRAFT_INFO);
			Net.WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			if (result == 0) {
				int draftNo = reader.ReadInt32();
				byte draftType = reader.ReadByte();
				int remainToken = reader.ReadInt32();
				byte pickSlotNo = reader.ReadByte();
				byte pickSlotLock = reader.ReadByte();
				int beingTime = reader.ReadInt32();
				int endTime = reader.ReadInt32();
				int dailyToken = reader.ReadInt32();
				int tokenTime = reader.ReadInt32();
				draftMgr.SetDraftType(draftNo, draftType);
				draftMgr.SetBeingTime(beingTime);
				draftMgr.SetEndTime(endTime);
				draftMgr.SetRemainToken(remainToken);
				draftMgr.SetDailyToken(dailyToken);
				draftMgr.SetTokenTime(tokenTime);
				draftMgr.SetPickNo(pickSlotNo);
				draftMgr.SetPickSlotLock(pickSlotNo, pickSlotLock);
				byte slotCount = reader.ReadByte();
				for (int i = 0; i < slotCount; i++) {
					byte slotNo = reader.ReadByte();
					int playerID = reader.ReadInt32();
					byte nomType = reader.ReadByte();
					long auctionPrice = reader.ReadInt64();
					PlayerDraftBase draftBase = draftMgr.GetDraftBase(slotNo);
					if (draftBase != null) {
						draftBase.SetData(playerID, nomType, auctionPrice);
					}
				}
				// The pick number and its lock state are applied again after the slot entries have
				// been written.
				draftMgr.SetPickNo(pickSlotNo);
				draftMgr.SetPickSlotLock(pickSlotNo, pickSlotLock);
				Manage.Utility.CheckNoticeMark_PlayerDraft();
			}
			return new Net.Result(result);
		}

		/// <summary>
		/// slotNo is sent as a byte, followed by player id, item inventory uid and count as int32
		/// values.
		/// </summary>
		public static Net.Result OnSend_R_DRAFT_PICK(int slotNo, int playerID, int useInvenUID, int useInvenCount)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_DRAFT_PICK)) {
				return Net.Result.Locked;
			}
			Net.WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_DRAFT_PICK, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize((byte)slotNo);
			packetWriter.Serialize(playerID);
			packetWriter.Serialize(useInvenUID);
			packetWriter.Serialize(useInvenCount);
			return (!packetWriter.SendPacketEx(false)) ? Net.Result.Failed : Net.Result.OK;
		}

		/// <summary>
		/// On success, updates the slot if it exists and then looks up the used item by unique id.
		/// If the item is missing, the error is logged and Result(result, 1001) is returned with
		/// pickInfo unchanged.
		/// </summary>
		public static Net.Result OnRecv_A_DRAFT_PICK(PacketRead reader, ref PlayerDraftPickInfo pickInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DRAFT_PICK);
			Net.WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			if (result == 0) {
				int slotNo = reader.ReadByte();
				byte pickSlotNo = reader.ReadByte();
				byte pickSlotLock = reader.ReadByte();
				int playerID = reader.ReadInt32();
				long nomPrice = reader.ReadInt64();
				byte nomType = reader.ReadByte();
				int uniqueid = reader.ReadInt32();
				int remainCount = reader.ReadInt32();
				PlayerDraftBase draftBase = draftMgr.GetDraftBase(slotNo);
				if (draftBase != null) {
					draftBase.playerID = playerID;
					draftBase.nominationType = nomType;
					draftBase.auctionPrice = nomPrice;
					draftMgr.SetPrevPickNo(slotNo);
					draftMgr.SetPickNo(pickSlotNo);
					draftMgr.SetPickSlotLock(pickSlotNo, pickSlotLock);
				}
				ItemData itemData = null;
				if (!itemMgr.GetItemByUniqueID(uniqueid, out itemData)) {
					Debug.LogErrorFormat("Item unique id({0}) find failed!", new object[]
					{
						uniqueid
					});
					return new Net.Result(result, 1001);
				}
				pickInfo = new PlayerDraftPickInfo();
				pickInfo.Add(playerID);
				pickInfo.draftType = draftMgr.draftType;
				pickInfo.slotNo = slotNo;
				pickInfo.useItemID = itemData.nItemID;
				// The used amount is the stack before the change minus the remaining count, so a
				// stack of 5 with 3 remaining records 2. It must be read before ChangeItemCount
				// overwrites the stack on the next line.
				pickInfo.useItemCount = itemData.nStackCount - remainCount;
				itemMgr.ChangeItemCount(uniqueid, remainCount);
			}
			return new Net.Result(result);
		}

		public static Net.Result OnSend_R_DRAFT_RESULT()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_DRAFT_RESULT)) {
				return Net.Result.Locked;
			}
			Net.WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_DRAFT_RESULT, PACKET_ENCRYPT_TYPE.pET_NONE);
			return (!packetWriter.SendPacketEx(false)) ? Net.Result.Failed : Net.Result.OK;
		}

		/// <summary>
		/// On success, sets the times, then clears draftMgr.resultInfo and stamps it with the
		/// current draft no and type before adding each player and price. The push calls are inside
		/// the loop, so a result with zero players leaves the local pushes untouched.
		/// </summary>
		public static Net.Result OnRecv_A_DRAFT_RESULT(PacketRead reader, ref PlayerDraftPickInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DRAFT_RESULT);
			Net.WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			if (result == 0) {
				int beingTime = reader.ReadInt32();
				int endTime = reader.ReadInt32();
				draftMgr.SetBeingTime(beingTime);
				draftMgr.SetEndTime(endTime);
				Manage.Utility.CheckNoticeMark_PlayerDraft();
				draftMgr.resultInfo.Clear();
				draftMgr.resultInfo.draftNo = draftMgr.draftNo;
				draftMgr.resultInfo.draftType = draftMgr.draftType;
				byte playerCount = reader.ReadByte();
				for (int i = 0; i < playerCount; i++) {
					int playerID = reader.ReadInt32();
					long auctionPrice = reader.ReadInt64();
					draftMgr.resultInfo.Add(playerID, auctionPrice);
					Singleton<Garlania.Wrapper.LocalPush>.Inst.SendDraftPush(beingTime, Garlania.Wrapper.LocalPush.LocalPushID.Draft_Ready);
					Singleton<Garlania.Wrapper.LocalPush>.Inst.CancelDraftPush(Garlania.Wrapper.LocalPush.LocalPushID.Draft_ObtainMax);
				}
				// The player ids are copied into the new out object before draftMgr.Cleanup runs.
				resultInfo = new PlayerDraftPickInfo();
				resultInfo.draftType = draftMgr.draftType;
				if (draftMgr.resultInfo != null && 0 < draftMgr.resultInfo.Count) {
					foreach (SearchPlayerInfo current in draftMgr.resultInfo.lstPlayers) {
						resultInfo.Add(current.playerID);
					}
				}
				draftMgr.Cleanup();
			}
			return new Net.Result(result);
		}

		public static Net.Result OnSend_R_DRAFT_SLOT_OPEN(int slotNo)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_DRAFT_SLOT_OPEN)) {
				return Net.Result.Locked;
			}
			Net.WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_DRAFT_SLOT_OPEN, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize((byte)slotNo);
			return (!packetWriter.SendPacketEx(false)) ? Net.Result.Failed : Net.Result.OK;
		}

		/// <summary>
		/// On success, marks the slot open. A positive cost type is mapped to a money type and the
		/// remaining amount is set on it; with cost type 0 the money stays unchanged, though
		/// nRemain is still read.
		/// </summary>
		public static Net.Result OnRecv_A_DRAFT_SLOT_OPEN(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DRAFT_SLOT_OPEN);
			Net.WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			if (result == 0) {
				byte slotNo = reader.ReadByte();
				byte costType = reader.ReadByte();
				long nRemain = reader.ReadInt64();
				PlayerDraftBase draftBase = draftMgr.GetDraftBase(slotNo);
				if (draftBase != null) {
					draftBase.isOpen = true;
				}
				if (0 < costType) {
					E_GAME_MONEY type = Manage.Utility.GetMoneyCostType(costType);
					userBase.InitPrevExchange();
					userBase.SetMoney(type, nRemain);
				}
			}
			return new Net.Result(result);
		}

		/// <summary>
		/// Sends the draft type byte followed by two int32 fields, both 0.
		/// </summary>
		public static Net.Result OnSend_R_DRAFT_START(byte draftType)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_DRAFT_START)) {
				return Net.Result.Locked;
			}
			Net.WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = netMgr.PacketEx(PROTOCOL_TYPE.R_DRAFT_START, PACKET_ENCRYPT_TYPE.pET_NONE);
			int num = 0;
			packetWriter.Serialize(draftType);
			packetWriter.Serialize(num);
			packetWriter.Serialize(num);
			return (!packetWriter.SendPacketEx(false)) ? Net.Result.Failed : Net.Result.OK;
		}
	}
}
