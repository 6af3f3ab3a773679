/*
 * Builds and reads the client's network packets for growing team cards: enchant price, awakening,
 * training slots, roster purchase, uniform equip and unequip, limit break, and the real-time match
 * (turn versus) data. Each OnSend method calls Packet.Lock for its protocol type, shows the
 * waiting UI and serializes its fields in a fixed order; while that type is still locked, it
 * returns Result.Locked and writes nothing. The matching OnRecv_A method unlocks the same type and
 * hides the waiting UI. Most of them then read a leading result byte and read the rest of the
 * payload only when that byte is zero. They then update the shared managers (userBase, cardMgr,
 * rosterMgr, trainingMgr, itemMgr, turnVsMgr) and return a Result built from that byte. Every read
 * must follow the server's write order field by field, because one skipped or extra read shifts
 * all later values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using Garlania.Wrapper;
using Manage;
using Net;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// Copies the enchant-price answer into the caller's ref variables in wire order: player
		/// ID, then the current enchant, break and price, then the new enchant, break and price.
		/// There is no result byte, and the method always returns Result(0). It unlocks
		/// R_TEAMCARD_ENCHANT_CARD_PRICE so that another price request can be locked.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(PacketRead reader,
                                                                      ref int playerID,
                                                                      ref byte nowEnchantValue,
                                                                      ref byte nowBreakValue,
                                                                      ref long nowPlayerCardPrice,
                                                                      ref byte newEnchantValue,
                                                                      ref byte newBreakValue,
                                                                      ref long newPlayerCardPrice)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE);
			WaitingUI.Active(false, true);
			playerID = reader.ReadInt32();
			nowEnchantValue = reader.ReadByte();
			nowBreakValue = reader.ReadByte();
			nowPlayerCardPrice = reader.ReadInt64();
			newEnchantValue = reader.ReadByte();
			newBreakValue = reader.ReadByte();
			newPlayerCardPrice = reader.ReadInt64();
			return new Result(0);
		}

		/// <summary>
		/// Sends an awaken request with the base card, the material card, the protect byte and the
		/// base price, in the order the server expects.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_AWAKEN(int baseUniqueID,
                                                                int materialUniqueID,
                                                                byte btProtect,
                                                                long basePrice)
		{
			// Packet.Lock refuses while an earlier awaken request has not been answered; only the
			// unlock in OnRecv_A_TEAMCARD_AWAKEN clears it.
			if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_AWAKEN))
				return Result.Locked;
			WaitingUI.Active(true, true);
			PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_AWAKEN, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.Serialize(baseUniqueID);
			packet.Serialize(materialUniqueID);
			packet.Serialize(btProtect);
			packet.Serialize(basePrice);
			// If SendPacketEx returns false, this method does not release the lock or hide the
			// waiting UI that were set above.
			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// awakenResult is created before the result byte is read, so the caller always gets a
		/// non-null object. On a nonzero byte its fields keep their defaults and nothing after the
		/// byte is read.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_AWAKEN(PacketRead reader, out PlayerAwakenResultInfo awakenResult)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_AWAKEN);
			WaitingUI.Active(false, true);

			awakenResult = new PlayerAwakenResultInfo();

			byte retValue = reader.ReadByte();
			if(retValue == 0)
			{
				int baseUniqueID		= reader.ReadInt32();
				int materialUniqueID	= reader.ReadInt32();

				byte btProtect		= reader.ReadByte();
				// Only a byte of exactly 1 counts as true; 0 or 2 both give false.
				awakenResult.isProtect = btProtect == 1 ? true : false;

				byte btSuccess		= reader.ReadByte();
				awakenResult.isSuccess = btSuccess == 1 ? true : false;

				byte enchantValue	= reader.ReadByte();
				int enchantPoint	= reader.ReadInt32();
				long price			= reader.ReadInt64();
				byte breakValue		= reader.ReadByte();

				int breakPoint		= reader.ReadInt32();

				string teamName		= reader.ReadString();

				int obtainTrainPoint = reader.ReadInt32();

				// These two ints are read and dropped so the reader stays aligned for the point
				// and cash fields that follow.
				reader.ReadInt32();
				reader.ReadInt32();

				long currPoint		= reader.ReadInt64();
				long currCash		= reader.ReadInt64();

				// Scales the raw point by 0.000001 and truncates toward zero: 2,500,000 gives 2.5
				// and then 2, and any value under 1,000,000 gives 0.
				awakenResult.obtainEnchantPoint = (int)(enchantPoint * 0.000001f);

				// InitPrevExchange runs before Point_Change and Cash_Change, which is the same
				// order every currency update in this file uses.
				userBase.InitPrevExchange();
				userBase.Point_Change(currPoint);
				userBase.Cash_Change(currCash);

				PlayerBase sourceBase = Manage.Utility.FindPlayerCard(baseUniqueID);
				PlayerBase materialBase = Manage.Utility.FindPlayerCard(materialUniqueID);

				// If either card is missing locally, the card, roster and material updates are
				// skipped. Point and cash are already applied, and the server's result is still
				// returned.
				if(sourceBase != null && materialBase != null)
				{
					// These clones are taken before any field is written, so prevBase holds the
					// state before awakening and currBase, cloned later, holds the state after it.
					awakenResult.prevBase = sourceBase.Clone();
					awakenResult.materialBase = materialBase.Clone();

					// Every roster gets the material ID and the base card while the material card
					// still exists; the card is removed only further down.
					for(int idx = 0; idx < rosterMgr.rosterCount; ++idx)
					{
						// 선수 데이터 보유 리스트랑 진형 리스트한테 변경된 정보 알려주기
						rosterMgr[idx].AdjustLineup(materialUniqueID, sourceBase);
					}

					sourceBase.playerEnchant = enchantValue;
					sourceBase.price = price;
					sourceBase.playerEnchantPoint = enchantPoint;
					sourceBase.breakValue = breakValue;
					sourceBase.breakPoint = breakPoint;
					sourceBase.breakTeamName = teamName;
					// Training point and status are replaced only when the server reports a
					// positive point; zero or less leaves the card's training data as it was.
					if(obtainTrainPoint > 0)
					{
						sourceBase.trainingPoint = obtainTrainPoint;
						sourceBase.trainingStatus.Reset();
						sourceBase.trainingEXP = sourceBase.trainingEXP;
					}

					awakenResult.currBase = sourceBase.Clone();

					// The material card is removed only after both clones are taken, so
					// awakenResult.materialBase stays readable for the caller.
					Manage.Utility.RemovePlayerCard(materialBase);

					Manage.Utility.CheckNoticeMark_PlayerEnchantContents();
				}
			}
			

			return new Result(retValue);
			
		}

		#region 선수 훈련

		/// <summary>
		/// Asks for the whole training slot list; the packet carries no payload.
		/// </summary>
		public static Result OnSend_R_TRAINING_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TRAINING_INFO))
				return Result.Locked;
			WaitingUI.Active(true, true);
			PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TRAINING_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Here the first byte is the slot count, not a success code, and the method always returns
		/// Result.OK. trainingMgr is emptied first and then rebuilt from the records. Each record
		/// holds slot, card UID, enchant step, training step and time.
		/// </summary>
		public static Result OnRecv_A_TRAINING_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TRAINING_INFO);
			WaitingUI.Active(false, true);

			byte retValue = reader.ReadByte();

			trainingMgr.Cleanup();
			for(int i = 0;i<retValue;i++)
			{
				byte slotNo = reader.ReadByte();
				int cardUID = reader.ReadInt32();
				int enchantStep = reader.ReadByte();
				int trainStep = reader.ReadByte();
				int time = reader.ReadInt32();

				// A card UID of zero or less registers the slot with a null card. For example, UID
				// 0 becomes an empty slot, and UID 57 is looked up through cardMgr.FindCard.
				trainingMgr.Add(slotNo, cardUID<=0 ? null : cardMgr.FindCard(cardUID), trainStep, time);
			}

			return Result.OK;
		}

		/// <summary>
		/// Sends the index of the training slot to open, as an int.
		/// </summary>
		public static Result OnSend_R_TRAINING_SLOT_ADD(int addSlotIndex)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TRAINING_SLOT_ADD))
				return Result.Locked;
			WaitingUI.Active(true, true);
			PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TRAINING_SLOT_ADD, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.Serialize(addSlotIndex);
			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}
	
		/// <summary>
		/// slotNo starts at -1 and stays -1 on a nonzero result, so the caller can tell that no
		/// slot was added.
		/// </summary>
		public static Result OnRecv_A_TRAINING_SLOT_ADD(PacketRead reader, out int slotNo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TRAINING_SLOT_ADD);
			WaitingUI.Active(false, true);
			
			slotNo = -1;

			byte retValue = reader.ReadByte();
			if(retValue == 0)
			{
				byte addSlotIndex = reader.ReadByte();
				long currCash = reader.ReadInt64();
				
				slotNo = addSlotIndex;
				// The new slot is registered with no card, step 0 and time 0.
				trainingMgr.Add(addSlotIndex, null, 0, 0);

				userBase.Cash_Change(currCash);
			}

			return new Result(retValue);			
		}

		/// <summary>
		/// Writes slot index (byte), card UID, trainer item unique ID and trainer use count, in
		/// that order.
		/// </summary>
		public static Result OnSend_R_TRAINING_START(byte slotIndex, int cardUID, int trainerUniqueID, int trainerUseCnt)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TRAINING_START))
				return Result.Locked;
			WaitingUI.Active(true, true);

			PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TRAINING_START, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.Serialize(slotIndex);
			packet.Serialize(cardUID);
			packet.Serialize(trainerUniqueID);
            packet.Serialize(trainerUseCnt);
			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// traningData stays null on failure and also when the card UID is not found in cardMgr,
		/// even though the result is then zero.
		/// </summary>
		public static Result OnRecv_A_TRAINING_START(PacketRead reader, out TraningData traningData)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TRAINING_START);
			WaitingUI.Active(false, true);
			traningData = null;

			byte retValue = reader.ReadByte();
			if(retValue == 0)
			{
				int itemUID = reader.ReadInt32();
                int itemCount = reader.ReadInt32();

				long currPoint = reader.ReadInt64();

				byte slotNo = reader.ReadByte();
				int cardUID = reader.ReadInt32();
				byte nextEnchantStep = reader.ReadByte();

				byte trainingStep = reader.ReadByte();
				int needTime = reader.ReadInt32();

				PlayerBase player = cardMgr.FindCard(cardUID);
				if(player != null)
				{
					traningData = new TraningData();
					traningData.slotNo = slotNo;
					traningData.playerID = player.playerID;
					// The enchant step comes from the local card's playerEnchant, not from
					// nextEnchantStep in the packet.
					traningData.enchatStep = player.playerEnchant;
					traningData.trainingStep = trainingStep;
				}

                // The trainer item count is set to the server's value before the slot is touched,
                // whether or not the card or slot is found.
                Singleton<ItemManager>.Inst.ChangeItemCount(itemUID, itemCount);

				TrainingSlotData slotData = trainingMgr.GetDataBySlotIDx(slotNo);
				if(slotData != null)
				{
					// A mismatch between the server's card or enchant step and the local slot is
					// only logged. The slot is still activated with the server's step and time.
					if(slotData.cardUID != cardUID)
					{
						Debug.LogErrorFormat("[TRAINING] start error : card({0} != {1})", cardUID, slotData.cardUID);
					}
					if(slotData.enchantStep != nextEnchantStep)
					{
						Debug.LogErrorFormat("[TRAINING] start error : card({0}) enchant({1} != {2})", cardUID, nextEnchantStep, slotData.enchantStep);
					}

					slotData.Active(trainingStep, needTime);

					// The local push is scheduled with the same needTime the slot was activated
					// with. It can receive a null player when the card was not found.
					Singleton<LocalPush>.Inst.SendTraining(slotNo, needTime, player);
				}

				userBase.Point_Change(currPoint);
			}
		
			return new Result(retValue);			
		}
	

		/// <summary>
		/// Sends the slot index of the training to end.
		/// </summary>
		public static Result OnSend_R_TRAINING_END(byte slotIndex)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TRAINING_END))
				return Result.Locked;
			WaitingUI.Active(true, true);

			PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TRAINING_END, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.Serialize(slotIndex);
			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// pbs is always a two-element array, so the caller gets one even on failure. When training
		/// finishes, it holds the card before and after the finish. finish and completeTrainingStep
		/// are written only on a zero result.
		/// </summary>
		public static Result OnRecv_A_TRAINING_END(PacketRead reader, out PlayerBase[] pbs, ref bool finish, ref int completeTrainingStep, out TraningData data)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TRAINING_END);
			WaitingUI.Active(false, true);

			data = null;
			byte retValue = reader.ReadByte();

			pbs		= new PlayerBase[2];

			if(retValue == 0)
			{
				int cardUID	= reader.ReadInt32();
				long price				= reader.ReadInt64();
				byte bFinish			= reader.ReadByte();
				byte slotNo				= reader.ReadByte();

				byte enchantStep = reader.ReadByte();

				byte nextTrainingStep = reader.ReadByte();

                finish = (bFinish == 1 ? true : false);
				// The completed step is one below the next step the server reports: 3 gives 2, and
				// 0 gives -1.
				completeTrainingStep = nextTrainingStep - 1;

				// The slot is found by card UID; the slot number read above is not used for the
				// lookup.
				TrainingSlotData slotData = trainingMgr.GetDataByCardUID(cardUID);
				if(slotData == null)
				{
					// With no matching slot, returns Result(0, 1001) before any card or slot
					// changes. finish and completeTrainingStep are already written by then.
					return new Result(0,1001);
				}
				else
				{
					if(slotData.cardUID != cardUID)
					{
						Debug.LogErrorFormat("[TRAINING] start error : card({0} != {1})", cardUID, slotData.cardUID);
					}
					if(slotData.enchantStep != enchantStep)
					{
						Debug.LogErrorFormat("[TRAINING] start error : card({0}) enchant({1} != {2})", cardUID, enchantStep, slotData.enchantStep);
					}

					data = new TraningData();
					data.slotNo			= slotData.slotIndex;
					// Prefers the card held in the slot and falls back to cardMgr, so playerID
					// stays at its default only when both give null.
					PlayerBase slotPlayer = slotData.player ?? cardMgr.FindCard(cardUID);
					if (slotPlayer != null)
						data.playerID	= slotPlayer.playerID;
					data.enchatStep		= slotData.enchantStep;
					data.trainingStep	= slotData.trainingStep;

					if(finish)
					{
						// 완료
						PlayerBase prev = slotData.player;

						if (prev == null)
						{
							prev = cardMgr.FindCard(cardUID);
						}

						if ( prev == null )
						{
							// If the card cannot be found either way, returns Result(0, 1002) and
							// leaves the slot uncleared.
							return new Result(0,1002);
						}
						else
						{
							if(prev != null)
							{
								prev.SetTrainingState(false);
								prev.price = price;

								// pbs[0] is cloned after the training state and price change but
								// before Finish. pbs[1] is cloned after Finish(enchantStep + 1),
								// so an enchantStep of 4 gives Finish(5).
								pbs[0] = prev.Clone();

								slotData.Finish(enchantStep + 1);

								pbs[1] = prev.Clone();
							}
						}

						// The slot is cleared last, so data, filled earlier from this slot, still
						// holds the values from before the clear.
						slotData.Clear();
					}
					else
					{
						// 단계 업
						slotData.AdjustStep(nextTrainingStep); 
						slotData.AdjustTime(0);
					}
				}
			}
		
			return new Result(retValue);			
		}

		/// <summary>
		/// The item count is cast to a byte, so the list must hold fewer than 256 entries. With
		/// exactly 256, the count sent would be 0 while 256 entry pairs follow.
		/// </summary>
		public static Result OnSend_R_TRAINING_USE_ITEM(byte slotIndex, List<ItemData> lstItem)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TRAINING_USE_ITEM))
				return Result.Locked;
			WaitingUI.Active(true, true);

			PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TRAINING_USE_ITEM, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.Serialize(slotIndex);
			packet.Serialize((byte)lstItem.Count);
			foreach(ItemData data in lstItem)
			{
				packet.Serialize(data.nUniqueID);
                packet.Serialize(data.nStackCount);
			}
			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

        /// <summary>
        /// On a zero result, data lists each used item with the amount consumed and carries the
        /// slot, player, enchant step and training step of the slot. Otherwise data stays null.
        /// </summary>
        public static Result OnRecv_A_TRAINING_USE_ITEM(PacketRead reader, out TraningHourCurtailment data)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TRAINING_USE_ITEM);
			WaitingUI.Active(false, true);

            data = null;

			byte retValue = reader.ReadByte();
			if (retValue == 0)
			{
                data = new TraningHourCurtailment();
                data.hourCurtailment = new List<TraningItem>(); 
                byte slotIdx = reader.ReadByte();
                byte itemCnt = reader.ReadByte();
                for (byte i = 0; i < itemCnt; i++)
                {
                    int useItemUID = reader.ReadInt32();
                    int LeftItemCount = reader.ReadInt32();

                    ItemData iteminfo = null;
                    if (Singleton<ItemManager>.Inst.GetItemByUniqueID(useItemUID, out iteminfo))
                    { 
                        TraningItem item = new TraningItem();
                        item.itemID = iteminfo.nItemID;
                        // The amount used is the local stack before the update minus what the
                        // server says is left: 10 local with 7 left gives 3. So this must run
                        // before ChangeItemCount.
                        item.itemCount = (iteminfo.nStackCount - LeftItemCount);

                        data.hourCurtailment.Add(item);
                    }
                    // The count is set for every reported item, including items not found locally,
                    // which are left out of data.hourCurtailment.
                    Singleton<ItemManager>.Inst.ChangeItemCount(useItemUID, LeftItemCount);
                }
                int nowCurtailmentTime = reader.ReadInt32();

				TrainingSlotData slotData = trainingMgr.GetDataBySlotIDx(slotIdx);
				if(slotData != null)
				{
                    // The shortened time the server sends replaces the slot's time and is also
                    // used to reschedule the local push.
                    slotData.AdjustTime(nowCurtailmentTime);
					
					data.slotNo			= slotIdx;
					data.playerID		= slotData.player.playerID;
					data.enchatStep		= slotData.enchantStep;
					data.trainingStep	= slotData.trainingStep;

					Singleton<LocalPush>.Inst.SendTraining(slotIdx, nowCurtailmentTime, slotData.player);
				}
			}

			return new Result(retValue);			
		}

		/// <summary>
		/// Sends the slot index of the training to cancel.
		/// </summary>
		public static Result OnSend_R_TRAINING_CANCEL(byte slotIndex)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TRAINING_CANCEL))
				return Result.Locked;
			WaitingUI.Active(true, true);

			PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TRAINING_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.Serialize(slotIndex);
			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Cancels the slot and its local push only when the result is zero and the slot exists
		/// locally; the result byte is returned either way.
		/// </summary>
		public static Result OnRecv_A_TRAINING_CANCEL(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TRAINING_CANCEL);
			WaitingUI.Active(false, true);

			byte retValue = reader.ReadByte();
			if (retValue == 0)
			{
				byte slotIndex		= reader.ReadByte();
				TrainingSlotData slotData = trainingMgr.GetDataBySlotIDx(slotIndex);
				if(slotData != null)
				{
					slotData.Cancel();
					
					Singleton<LocalPush>.Inst.CancelTraining(slotIndex);
				}
			}
			return new Result(retValue);			
		}

		#endregion

		#region 로스터

		/// <summary>
		/// The roster number is sent as a byte, so only the low eight bits reach the server.
		/// </summary>
		public static Result OnSend_R_ROSTER_PURCHASE(int rosterNo)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_ROSTER_PURCHASE))
				return Result.Locked;
			WaitingUI.Active(true, true);
			PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_ROSTER_PURCHASE, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.Serialize((byte)rosterNo);
			
			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// purchaseRosterNo is written only on a zero result.
		/// </summary>
		public static Result OnRecv_A_ROSTER_PURCHASE(PacketRead reader, ref byte purchaseRosterNo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_ROSTER_PURCHASE);
			WaitingUI.Active(false, true);

			byte retValue = reader.ReadByte();
			if(retValue == 0)
			{
				purchaseRosterNo = reader.ReadByte();
				long currPoint = reader.ReadInt64();

				// The lineup count is read before the rosters are built because it precedes the
				// lineup records on the wire.
				byte lineUpCount = reader.ReadByte();

				// 해당 로스터번호 하나만 한다.
				Roster roster = rosterMgr.BuildRoster(purchaseRosterNo);
				// Both the player roster and the staff roster must be built for the same number
				// before any lineup is applied.
				StaffRoster staffRoster = Singleton<StaffManager>.Inst.BuildRoster(purchaseRosterNo);
				if(roster != null && staffRoster != null)
				{
					for(int i=0;i<lineUpCount;++i)
					{
						int seat		= reader.ReadByte();
						int pos			= reader.ReadByte();
						int slotidx		=reader.ReadByte();
						int uniqueID	= reader.ReadInt32();
						byte btFlag		= reader.ReadByte();
						// Any positive flag byte means default; 0 means not default.
						bool isDefault		= btFlag <= 0 ? false : true;

						roster.ApplyLineup(slotidx, (PlayerPosition)pos, cardMgr.FindCard(uniqueID), isDefault);
                    }
					userBase.InitPrevExchange();
					userBase.Cash_Change(currPoint);
				}
				else
				{
					// If either roster could not be built, returns Result(0, 1001). The lineup
					// records stay unread and the currency is not changed.
					return new Result(0, 1001);
				}
			}

			return new Result(retValue);

		}

		#endregion

		#region 스킨장착
		/// <summary>
		/// Flags are checked for roster numbers from defRosterNo to maxRosterNo inclusive. The
		/// first pass counts them so the count byte can precede the entries, and flags outside that
		/// range are ignored. For example, flags 1 and 3 send a count of 2, then (invenID, 1) and
		/// (invenID, 3).
		/// </summary>
		public static Result OnSend_R_EQUIP_UNIFORM(Bit32Flag flagRosterNo, int invenID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_UNIFORM))
				return Result.Locked;

			WaitingUI.Active(true, true);
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_UNIFORM);
			int count = 0;
			for (int i = Roster.defRosterNo; i <= Roster.maxRosterNo; ++i)
			{
				// 여기서 플래그에 체크된 로스터만 보내야 한다.
				if (flagRosterNo[i])
					count++;
			}
			packet.Serialize((byte)count);
			for (int i = Roster.defRosterNo; i <= Roster.maxRosterNo; ++i)
			{
                // 여기서 플래그에 체크된 로스터만 보내야 한다.
                if (flagRosterNo[i])
                { 
					packet.Serialize(invenID);
					packet.Serialize((byte)i);
				}
			}
			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Uses the same wire layout as the flag overload: a count byte, then an (invenID, roster
		/// byte) pair per list entry. The list must hold fewer than 256 entries.
		/// </summary>
		public static Result OnSend_R_EQUIP_UNIFORM(List<int> lstRosterNO, int invenID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_UNIFORM))
				return Result.Locked;

			WaitingUI.Active(true, true);
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_UNIFORM);
			packet.Serialize((byte)lstRosterNO.Count);
			for (int i = 0; i < lstRosterNO.Count; ++i)
			{
				packet.Serialize(invenID);
				packet.Serialize((byte)lstRosterNO[i]);
			}
			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// lstInfo is always non-null and gets an entry only for the uniforms OnEquipUniform
		/// accepts. The roster's team uniform is applied even when that call fails.
		/// </summary>
		public static Result OnRecv_A_EQUIP_UNIFORM(PacketRead reader, out List<EquipInfo> lstInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_UNIFORM);
			WaitingUI.Active(false, true);

			lstInfo = new List<EquipInfo>();

			byte retValue = reader.ReadByte();
			if (retValue == 0)
			{
				byte count = reader.ReadByte();
				for (int i = 0; i < count; ++i)
				{
					int invenID = reader.ReadInt32();
					int skinID = reader.ReadInt32();
					byte rosterNO = reader.ReadByte();

					// Each roster's uniform is unequipped with inventory ID 0 before the new one
					// is equipped.
					itemMgr.UnEquipUniform(rosterNO, 0);

					if (itemMgr.OnEquipUniform(rosterNO, invenID, skinID))
						lstInfo.Add(new EquipInfo(invenID, rosterNO));

					Roster rst = rosterMgr.FindRoster(rosterNO);
					if (rst != null)
					{
						rst.ApplyTeamUniform(invenID);
					}
				}
			}
			else Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_UNIFORM Error {0}", retValue);
			return new Result(retValue);
		}

		/// <summary>
		/// Sends a count of 1, so the single unequip uses the same wire layout as the list
		/// overload.
		/// </summary>
		public static Result OnSend_R_UNEQUIP_UNIFORM(int rosterNO, int invenID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM))
				return Result.Locked;

			WaitingUI.Active(true, true);
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM);
			packet.Serialize((byte)1);
			packet.Serialize(invenID);
			packet.Serialize((byte)rosterNO);
			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// lstInvenID is indexed by lstRosterNO's count, so it must be at least as long as
		/// lstRosterNO.
		/// </summary>
		public static Result OnSend_R_UNEQUIP_UNIFORM(List<int> lstRosterNO, List<int> lstInvenID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM))
				return Result.Locked;

			WaitingUI.Active(true, true);
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM);
			packet.Serialize((byte)lstRosterNO.Count);
			for (int i = 0; i < lstRosterNO.Count; ++i)
			{
				packet.Serialize(lstInvenID[i]);
				packet.Serialize((byte)lstRosterNO[i]);
			}
			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// lstInfo is always non-null and lists only the pairs for which UnEquipUniform returns
		/// true.
		/// </summary>
		public static Result OnRecv_A_UNEQUIP_UNIFORM(PacketRead reader, out List<EquipInfo> lstInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM);
			WaitingUI.Active(false, true);

			lstInfo = new List<EquipInfo>();

			byte retValue = reader.ReadByte();
			if (retValue == 0)
			{
				byte count = reader.ReadByte();
				for (int i = 0; i < count; ++i)
				{
					int invenID = reader.ReadInt32();
					byte rosterNO = reader.ReadByte();

					if (itemMgr.UnEquipUniform(rosterNO, invenID))
						lstInfo.Add(new EquipInfo(invenID, rosterNO));
				}
			}
			else Debug.LogErrorFormat("#Network : OnRecv_A_UNEQUIP_UNIFORM Error {0}", retValue);
			return new Result(retValue);
		}

		#endregion

		#region 한계 돌파

		/// <summary>
		/// Writes the base card, the item inventory ID and item count, then a count byte and each
		/// material card ID. lstUseCard must hold fewer than 256 entries.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_LIMITBREAK(int uniqueID, int invenID,  int itemCount, List<
			int> lstUseCard)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_LIMITBREAK))
				return Result.Locked;
			WaitingUI.Active(true, true);

			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_LIMITBREAK);
			packet.Serialize(uniqueID);
			packet.Serialize(invenID);
			packet.Serialize(itemCount);
			packet.Serialize((byte)lstUseCard.Count);
			for (int i = 0; i < lstUseCard.Count; ++i)
			{
				packet.Serialize(lstUseCard[i]);
			}

			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// limitInfo is always non-null. On a nonzero result only its defaults remain.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_LIMITBREAK(PacketRead reader, out PlayerLimitBreakInfo limitInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_LIMITBREAK);
			WaitingUI.Active(false, true);

			limitInfo = new PlayerLimitBreakInfo();

			byte retValue = reader.ReadByte();
			if (retValue == 0)
			{
				// Any nonzero byte means success.
				bool success = (reader.ReadByte() > 0 ? true : false);
				limitInfo.isSuccess = success ? true : false;
				int baseCardUniqueID = reader.ReadInt32();
				int obtainBreakPoint = reader.ReadInt32();
				long cardPrice = reader.ReadInt64();
				byte breakValue = reader.ReadByte();
				int breakPoint = reader.ReadInt32();
				string breakTeamName = reader.ReadString();
                Debug.LogErrorFormat("uID {0}, exp {1}", baseCardUniqueID, obtainBreakPoint);
                PlayerBase baseCard = Manage.Utility.FindPlayerCard(baseCardUniqueID);

				List<PlayerBase> lstFindUseCards = new List<PlayerBase>();
				byte useCardCount = reader.ReadByte();
				// A card that is not found locally is skipped, but its ID is still read to keep
				// the reader aligned.
				for (int i = 0; i < useCardCount; ++i)
				{
					int cardUniqueID = reader.ReadInt32();
					// A material card that is not found locally is left out of the list.
					PlayerBase useCard = Manage.Utility.FindPlayerCard(cardUniqueID);
					if (useCard != null)
						lstFindUseCards.Add(useCard);
				}

				// The item, currency and probability fields are read whether or not the base card
				// is found, so the stream is fully consumed.
				int usedItemUID = reader.ReadInt32();
				int useItemCount = reader.ReadInt32();
				int leftItemCount = reader.ReadInt32();

				byte useUserItemKind = reader.ReadByte();

				int useItemID = reader.ReadInt32();
				long currPoint = reader.ReadInt64();
                Debug.LogErrorFormat("ID{0}, 사용{1}, 남음{2}", usedItemUID, useItemCount, leftItemCount);
                limitInfo.totalProbability = reader.ReadInt32();
				limitInfo.boosterPoint = reader.ReadInt32();

				// lstFindUseCards is never null here, so this branch depends only on the base
				// card. Without it, currency, items and material cards are not updated, and the
				// server's result is still returned.
				if (baseCard != null && lstFindUseCards != null)
				{
					limitInfo.prevBase = baseCard.Clone();

					foreach (PlayerBase hero in lstFindUseCards)
						limitInfo.AddMaterial(hero.Clone());

					if (success)
					{
						// 성공시 Case
						/// PlayerBase수정 부분
						Debug.LogErrorFormat("강화 성공 {0}", success);
						baseCard.breakValue = breakValue;
						baseCard.price = cardPrice;
						// The obtained break point is written to trainingEXP only on success.
						baseCard.trainingEXP = obtainBreakPoint;
						baseCard.breakTeamName = breakTeamName;
                        // 성공이면 몇회차가 넘어가지 모르니 이럴 바에 최상으로 보입시다.
                        baseCard.condition = ConditionState.Best;
                    }
                    else
					{
						// 실패시 Case
						Debug.LogErrorFormat("강화 실패 {0}", success);
					}

					/// 둘다 공통
					baseCard.breakPoint = breakPoint;

					// currBase is cloned after breakPoint is set on both the success and failure
					// paths.
					limitInfo.currBase = baseCard.Clone();

					userBase.InitPrevExchange();
					// An item kind of 0 or 1 applies currPoint as points, and 2 or more applies it
					// as cash.
					if (useUserItemKind <= 1) // 일반 or 베스트
						userBase.Point_Change(currPoint);
					else // 프리미엄
						userBase.Cash_Change(currPoint);

					ItemData useItem= null;
					limitInfo.useItemID = 0;
					limitInfo.useItemCount = 0;
					if (itemMgr.GetItemByUniqueID(usedItemUID, out useItem))
					{
						limitInfo.useItemID = useItem.nItemID;
						// The used count is computed before ChangeItemCount: 5 held with 3 left
						// gives 2. If the item is not found locally, both values stay 0.
						limitInfo.useItemCount = useItem.nStackCount - leftItemCount;
					}
					itemMgr.ChangeItemCount(usedItemUID, leftItemCount);

					// Material cards are removed only after they were cloned into limitInfo.
					foreach (PlayerBase item in lstFindUseCards)
						cardMgr.RemoveCard(item.uniqueID);

					Manage.Utility.CheckNoticeMark_PlayerEnchantContents();
				}
			}

			return new Result(retValue);
		}

		#endregion

		#region 실시간 대결

		/// <summary>
		/// 실시간 대결 정보 요청
		/// </summary>
		/// <returns></returns>
		public static Result OnSend_R_TURNVERSUS_USER_INFO()
		{
			// Sends an empty request for the weekly turn-versus info.
			if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO))
				return Result.Locked;

			WaitingUI.Active(true, true);			
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO);

			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}

		/// <summary>
		///  실시간 대결 정보 응답
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		public static Result OnRecv_A_TURNVERSUS_USER_INFO(PacketRead reader)
		{
			// Writes straight into the existing turnVsMgr.weeklyInfo object, with eight weekly
			// record ints followed by the remaining time. The live match and history lists are
			// cleared and rebuilt only on a zero result.
			Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO);
			WaitingUI.Active(false, true);

			byte retValue = reader.ReadByte();
			if (retValue == 0)
			{
				TurnVersus.WeeklyInfo data	= turnVsMgr.weeklyInfo;
				data.weeklyNo		= reader.ReadInt32();		
				data.activePoint	= reader.ReadInt32();		
				data.weeklyRecord[0]= reader.ReadInt32();		
				data.weeklyRecord[1]= reader.ReadInt32();		
				data.weeklyRecord[2]= reader.ReadInt32();		
				data.weeklyRecord[3]= reader.ReadInt32();		
				data.weeklyRecord[4]= reader.ReadInt32();		
				data.weeklyRecord[5]= reader.ReadInt32();		
				data.weeklyRecord[6]= reader.ReadInt32();		
                data.weeklyRecord[7] = reader.ReadInt32();      
                data.SetRemainTime(reader.ReadInt32());

				// A live match record carries inning, inning type, latest inning score, remaining
				// turn time and push inning type, which history records lack.
				int matchCount = reader.ReadByte();
				turnVsMgr.ClearMatchInfo();
				for (int i = 0;i<matchCount;++i)
				{
					TurnVersus.MatchInfo matchInfo		= new TurnVersus.MatchInfo();
					matchInfo.matchIDx					= reader.ReadUInt32();
					matchInfo.otherTeamName			= reader.ReadString();
					matchInfo.otherTeamID				= reader.ReadByte();
					matchInfo.countryCode				= reader.ReadByte();
					matchInfo.inning					= reader.ReadByte();
					matchInfo.inningType				= (Match.InningType)reader.ReadByte();
					matchInfo.awayUserIDx				= reader.ReadInt32();
					matchInfo.homeUserIDx				= reader.ReadInt32();
					matchInfo.awayTeamScore			= reader.ReadInt16();
					matchInfo.homeTeamScore			= reader.ReadInt16();
					matchInfo.latestInningScore		= reader.ReadInt16();
					matchInfo.remainTurnTime			= reader.ReadDouble();
					matchInfo.pushInningType			= (Match.InningType)reader.ReadByte();
					matchInfo.Adjust();

					turnVsMgr.AddMatchInfo(matchInfo);
				}
			
				// A history record is shorter than a live one: ID, team name, team ID, country
				// code, both user IDs and both scores.
				int historyMatchCount = reader.ReadByte();
				turnVsMgr.ClearHistoryMatchInfo();
				for (int i = 0;i<historyMatchCount;++i)
				{					
					TurnVersus.MatchInfo matchInfo		= new TurnVersus.MatchInfo();
					matchInfo.matchIDx					= reader.ReadUInt32();
					matchInfo.otherTeamName			= reader.ReadString();
					matchInfo.otherTeamID				= reader.ReadByte();
					matchInfo.countryCode				= reader.ReadByte();
					matchInfo.awayUserIDx				= reader.ReadInt32();
					matchInfo.homeUserIDx				= reader.ReadInt32();
					matchInfo.awayTeamScore			= reader.ReadInt16();
					matchInfo.homeTeamScore			= reader.ReadInt16();
					matchInfo.Adjust();

					turnVsMgr.AddHistoryMatchInfo(matchInfo);					
				}
			}

			return new Result(retValue);
		}

	
		/// <summary>
		/// Handles a server-pushed event with no result byte; it does not unlock anything or hide
		/// the waiting UI, and it always returns Result.OK.
		/// </summary>
		public static Result OnRecv_E_TURNVERSUS_REWARD(PacketRead reader)
		{
			TurnVersus.WeeklyResult info	= new TurnVersus.WeeklyResult();
			info.weeklyNo		= reader.ReadInt32();		
			info.activePoint	= reader.ReadInt32();
			info.weeklyRecord[0]= reader.ReadInt32();		
			info.weeklyRecord[1]= reader.ReadInt32();		
			info.weeklyRecord[2]= reader.ReadInt32();		
			info.weeklyRecord[3]= reader.ReadInt32();		
			info.weeklyRecord[4]= reader.ReadInt32();		
			info.weeklyRecord[5]= reader.ReadInt32();		
			info.weeklyRecord[6]= reader.ReadInt32();
			info.weeklyRecord[7]= reader.ReadInt32();
			info.rewardGold		= reader.ReadInt32();
			long currPoint		= reader.ReadInt64();

			int itemCount = reader.ReadByte();
			// The list is sized from the item count byte, so it holds 0 to 255 entries.
			info.rewardItems	= new List<ItemUnit>(itemCount);
			for(int i=0;i<itemCount;++i)
			{
				ItemUnit item;
				item = new ItemUnit();
				item.itemID		= reader.ReadInt32();
				item.itemCount	= reader.ReadInt32();
				info.rewardItems.Add(item);
			}

			// Points are updated before the weekly result is handed to turnVsMgr.
			userBase.InitPrevExchange();
			userBase.Point_Change(currPoint);
			turnVsMgr.SetWeeklyResult(info);

			return Result.OK;
		}

		/// <summary>
		/// Sends one match index as a uint. The lock taken here stays set until Packet.Unlock is
		/// called for R_TURNVERSUS_MATCH_INFO.
		/// </summary>
		public static Result OnSend_R_TURNVERSUS_MATCH_INFO(uint matchIDx)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO))
				return Result.Locked;

			WaitingUI.Active(true, true);			
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO);
			packet.Serialize(matchIDx);

			return packet.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}
		#endregion
	}
}
