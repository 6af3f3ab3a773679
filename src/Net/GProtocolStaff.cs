/*
 * Builds and parses the client's staff-card messages to and from the server. Each OnSend method
 * takes the lock for its protocol type, shows the waiting UI, writes its fields and sends the
 * packet. The matching OnRecv method releases that lock, hides the waiting UI and reads the reply
 * in the exact field order the server writes it. Replies update shared state in the staff manager
 * and the user's currencies, or fill a result object for the caller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Net;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// Asks the server to swap two staff cards within roster rosterNO. If a request of this
		/// type is already pending, Packet.Lock fails and the call returns Locked without sending.
		/// </summary>
		public static Result OnSend_R_STAFF_LINEUP_SWAP(int srcID, int dstID, byte rosterNO)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_STAFF_LINEUP_SWAP))
				return Result.Locked;

			WaitingUI.Active(true, true);

			PacketWriter	writer	= netMgr.PacketEx( PROTOCOL_TYPE.R_STAFF_LINEUP_SWAP, PACKET_ENCRYPT_TYPE.pET_NONE );
			writer.Serialize(srcID);
			writer.Serialize(dstID);
			writer.Serialize(rosterNO);
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Reply to the lineup swap. The lock is released first, so a new swap can be sent even if
		/// the reply reports an error.
		/// </summary>
		public static Result OnRecv_A_STAFF_LINEUP_SWAP(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STAFF_LINEUP_SWAP);
			WaitingUI.Active(false, true);

			byte ret = reader.ReadByte();

			// A nonzero result byte means the payload ends here, so the fields below are read only
			// on success.
			if (ret == 0)
			{
				int roster = reader.ReadByte();
				int srcID = reader.ReadInt32();
				byte srcPosition = reader.ReadByte();
				int dstID = reader.ReadInt32();
				byte dstPosition = reader.ReadByte();
			}

			return new Result(ret);
		}
		
		/// <summary>
		/// Server event listing cards opened from an item. It releases no lock because no request
		/// of its own takes one. It has three count-prefixed sections, read in order: new cards,
		/// then skill changes, then stat changes.
		/// </summary>
		public static Result OnRecv_E_STAFF_CARD_OPEN(PacketRead reader, out StaffCardOpen openInfo)
		{
			WaitingUI.Active(false, true);

			openInfo = new StaffCardOpen(10);
		
			openInfo.openItemID = reader.ReadInt32();
			int openCount = reader.ReadByte();
			openInfo.openCount = openCount;

			for (int i = 0; i < openCount; ++i)
			{
				int uniqueID = reader.ReadInt32();
				int templateID = reader.ReadInt32();
				int currExp = reader.ReadInt32();
				byte currGrade = reader.ReadByte();
				int enchantValue = reader.ReadInt32();
				byte isLocked = reader.ReadByte();

				// Every field of the entry is read before the build call, so a null card skips
				// only this entry and the stream stays aligned for the next one.
				StaffBase newCard = staffMgr.BuildCard(uniqueID, templateID, currGrade);
				if (newCard != null)
				{
					newCard.exp.current = currExp;

					newCard.enchantDeck.Apply(enchantValue);
					newCard.bLock = isLocked;

					openInfo.obtainCards.Add(newCard);
				}
			}

			openCount = reader.ReadByte();
			for (int i = 0; i < openCount; ++i)
			{
				int uniqueID = reader.ReadInt32();
				int prevSkillIndex = reader.ReadByte();
				int currSkillIndex = reader.ReadInt32();

				// Skill and stat entries are matched against cards built in this packet
				// (openInfo), not against the manager's list. Entries for other IDs are read and
				// then dropped.
				StaffBase editStaff = openInfo.Find(uniqueID);
				if (editStaff != null)
				{
					editStaff.skill.Add(prevSkillIndex, currSkillIndex);
				}
			}

			openCount = reader.ReadByte();
			for (int i = 0; i < openCount; ++i)
			{
				int uniqueID = reader.ReadInt32();
				byte stType = reader.ReadByte();
				byte stPoint = reader.ReadByte();

				StaffBase editStaff = openInfo.Find(uniqueID);
				if (editStaff != null)
				{
					PlayerAddStat t = (PlayerAddStat)stType;
					editStaff.stat[t] = stPoint;
				}
			}

			return Result.OK;
		}

		/// <summary>
		/// The material count goes out as a single byte ahead of the material IDs, matching the
		/// count the reply reads back.
		/// </summary>
		public static Result OnSend_R_STAFF_CARD_TRANSCENT(int dstUID, byte dstKind, List<int> srcUIDs)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_STAFF_CARD_TRANSCENT))
				return Result.Locked;

			WaitingUI.Active(true, true);


			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_STAFF_CARD_TRANSCENT, PACKET_ENCRYPT_TYPE.pET_NONE );
			writer.Serialize(dstUID);
			writer.Serialize(dstKind);

			writer.Serialize((byte)srcUIDs.Count);
			for (int i = 0; i < srcUIDs.Count; ++i)
			{
				writer.Serialize(srcUIDs[i]);
			}

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Applies a transcend result to the target card in place. It fills transcentResult with a
		/// clone before the change, the materials, a clone after the change and the success byte.
		/// </summary>
		public static Result OnRecv_A_STAFF_CARD_TRANSCENT(PacketRead reader, ref ResultStaffTranscent transcentResult)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STAFF_CARD_TRANSCENT);
			WaitingUI.Active(false, true);

			byte ret = reader.ReadByte();

			if (ret == 0)
			{
				StaffBase baseCard = null;

				// transcentResult
				{
					int dstUID = reader.ReadInt32();
					baseCard = Singleton<StaffManager>.Inst.FindCard(dstUID);
					if (baseCard == null)
					{
						// On a missing target this returns code 100 without reading the rest of
						// the packet.
						Debug.LogErrorFormat("[STAFF][OnRecv_A_STAFF_CARD_TRANSCENT] Failed. Not exsit staff card in list !!");
						return new Result(100);
					}
					// The clone is taken before any change, so prevBase keeps the card's state
					// before the transcend.
					transcentResult.prevBase = baseCard.Clone();

					byte srcCount = reader.ReadByte();
					for (int i = 0; i < srcCount; ++i)
					{
						int srcUID = reader.ReadInt32();

						StaffBase material = staffMgr.FindCard(srcUID);
						if (material != null)
						{
							transcentResult.AddMaterialBase(material);
						}

						// 먼저 찾는 이유는 재료들은 리스트에 아직 있기 때문에, 받고 나서 비교 가능 할수있음.(지웠으면 비교 불가능!)
						Singleton<StaffManager>.Inst.Remove(srcUID);
					}

					// These three values are read only to move the reader to the currency fields
					// that follow.
					int dstNewTID = reader.ReadInt32();
					int dstNewSkillID = reader.ReadInt32();
					int dstNewPoint = reader.ReadInt32();
					long cash = reader.ReadInt64();
					long money = reader.ReadInt64();
					long mileage= reader.ReadInt64();

					// InitPrevExchange runs before the three change calls, which set point, cash
					// and mileage from the server's values.
					userBase.InitPrevExchange();
					userBase.Point_Change(money);
					userBase.Cash_Change(cash);
					userBase.Mileage_Change(mileage);

					byte isTranscentSuccess = reader.ReadByte();
					byte dstType = reader.ReadByte(); 
					int dstTID = reader.ReadInt32();
					int dstExp = reader.ReadInt32();
					int dstEnchant = reader.ReadInt32();

					baseCard.Change(dstTID, dstType);
					baseCard.enchantDeck.Apply(dstEnchant);
					baseCard.currExp = dstExp;

					transcentResult.btSuccess = isTranscentSuccess;
				}
			
				// Skill
				{
					byte srcSlotIndex = reader.ReadByte();
					for (int i = 0; i < srcSlotIndex; ++i)
					{
						byte slotIndex = reader.ReadByte();
						int newSkillID = reader.ReadInt32();

						baseCard.skill.Change(slotIndex, newSkillID);
					}
				}

				// stat
				{
					byte srcStatCount = reader.ReadByte();
					for (int i = 0; i < srcStatCount; ++i)
					{
						byte stType = reader.ReadByte();
						byte prePoint = reader.ReadByte();
						
						// Stat points are added to the current value, not replacing it. For
						// example, a stat at 3 with prePoint 2 becomes 5.
						baseCard.stat[(PlayerAddStat)stType] = baseCard.stat[(PlayerAddStat)stType] + prePoint;
					}
					// Cloned after the skill and stat sections, so currBase holds the fully
					// updated card.
					transcentResult.currBase = baseCard.Clone();
				}

				Manage.Utility.CheckNoticeMark_StaffContents();
			}

			return new Result(ret);
		}
		/// <summary>
		/// 트랜센 이전버전
		/// </summary>
		public static Result OnRecv_A_STAFF_CARD_TRANSCENTx(PacketRead reader, ref bool isTranscentSuccess, out StaffBase prevStaff, out StaffBase currStaff)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STAFF_CARD_TRANSCENT);
			WaitingUI.Active(false, true);

			prevStaff = null;
			currStaff = null;

			byte ret = reader.ReadByte();

			if (ret == 0)
			{
				StaffBase baseCard = null;

				// transcentResult
				{
					int dstUID = reader.ReadInt32();
					baseCard = Singleton<StaffManager>.Inst.FindCard(dstUID);
					if (baseCard == null)
					{
						Debug.LogErrorFormat("[STAFF][OnRecv_A_STAFF_CARD_TRANSCENT] Failed. Not exsit staff card in list !!");
						return new Result(100);
					}
					prevStaff = baseCard.Clone();
					// currStaff is the live card, not a copy, so the skill and stat changes below
					// also show through it.
					currStaff = baseCard;

					byte srcCount = reader.ReadByte();
					for (int i = 0; i < srcCount; ++i)
					{
						int srcUID = reader.ReadInt32();

						Singleton<StaffManager>.Inst.Remove(srcUID);
					}

					int dstNewTID = reader.ReadInt32();
					int dstNewSkillID = reader.ReadInt32();
					int dstNewPoint = reader.ReadInt32();
					long cash = reader.ReadInt64();
					long money = reader.ReadInt64();
					long mileage = reader.ReadInt64();

					userBase.InitPrevExchange();
					userBase.Point_Change(money);
					userBase.Cash_Change(cash);
					userBase.Mileage_Change(mileage);

					byte isSuccess = reader.ReadByte();
					byte dstType = reader.ReadByte();
					int dstTID = reader.ReadInt32();
					int dstExp = reader.ReadInt32();
					int dstEnchant = reader.ReadInt32();

					baseCard.Change(dstTID, dstType);
					baseCard.enchantDeck.Apply(dstEnchant);
					baseCard.currExp = dstExp;
					
					// Only the byte value 1 counts as success. Both 0 and 2 give false.
					isTranscentSuccess = isSuccess == 1 ? true : false;
				}

				// Skill
				{
					byte srcSlotIndex = reader.ReadByte();
					for (int i = 0; i < srcSlotIndex; ++i)
					{
						byte slotIndex = reader.ReadByte();
						int newSkillID = reader.ReadInt32();

						baseCard.skill.Change(slotIndex, newSkillID);
					}
				}

				// stat
				{
					byte srcStatCount = reader.ReadByte();
					for (int i = 0; i < srcStatCount; ++i)
					{
						byte stType = reader.ReadByte();
						byte prePoint = reader.ReadByte();

						baseCard.stat[(PlayerAddStat)stType] = baseCard.stat[(PlayerAddStat)stType] + prePoint;
					}
				}

				Manage.Utility.CheckNoticeMark_StaffContents();
			}

			return new Result(ret);
		}


		/// <summary>
		/// Clears the roster, then equips four card IDs in the order they appear in the packet.
		/// Each FindCard result is passed to Equip without a null check.
		/// </summary>
		public static void OnRead_STAFFROSTER(PacketRead reader, ref StaffRoster roster)
		{
			roster.AllUnEquip();
			// Staff Slots
			roster.Equip(Singleton<StaffManager>.Inst.FindCard(reader.ReadInt32()));	
			roster.Equip(Singleton<StaffManager>.Inst.FindCard(reader.ReadInt32()));
			roster.Equip(Singleton<StaffManager>.Inst.FindCard(reader.ReadInt32()));
			roster.Equip(Singleton<StaffManager>.Inst.FindCard(reader.ReadInt32()));
		}

		public static Result OnSend_R_STAFF_LINEUP_OPTIMIZE(int rosterNo, List<StaffBase> staffs)
		{
			// A null or empty list returns Failed before the lock is taken, so no waiting UI is
			// shown and no request is left pending.
			if( null == staffs )
			{
				return Result.Failed;
			}

			if( 0 >= staffs.Count )
			{
				return Result.Failed;
			}

			if( !Packet.Lock( PROTOCOL_TYPE.R_STAFF_LINEUP_OPTIMIZE ) )
				return Result.Locked;

			WaitingUI.Active( true, true );


			PacketWriter writer	= netMgr.PacketEx( PROTOCOL_TYPE.R_STAFF_LINEUP_OPTIMIZE, PACKET_ENCRYPT_TYPE.pET_NONE );

			writer.Serialize( (byte)rosterNo );
			writer.Serialize( (byte)staffs.Count );

			foreach( var staff in staffs )
			{
				writer.Serialize( staff.uniqueID );
				writer.Serialize( (byte)staff.position );
			}

			return writer.SendPacketEx( false ) ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_STAFF_LINEUP_OPTIMIZE( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_STAFF_LINEUP_OPTIMIZE );
			WaitingUI.Active( false, true );

			byte result = reader.ReadByte();
			if( result == 0 )
			{
				int rosterNO = reader.ReadByte();

				// Every card in the roster is unequipped before the server's list is applied, so
				// any card missing from the reply ends up unequipped.
				staffMgr.AllUnEquip( rosterNO );
				var length = reader.ReadByte();

				for( int i = 0, max = length; i < max; ++i )
				{
					int uid = reader.ReadInt32();
					// The position is read only for the log message. Equip is given just the
					// roster and the unique ID.
					int pos = reader.ReadByte();
					if( !staffMgr.Equip( rosterNO, uid ) )
					{
						Debug.LogErrorFormat( "[STAFF] optimize failed! : R({0}) uID({1}) {2}", rosterNO, uid, (StaffPosition)pos );
					}
				}
			}
			return new Result( result );
		}

		public static Result	OnSend_R_STAFF_CARD_SWITCH( int nUniqueID )
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_STAFF_CARD_SWITCH ) )
				return Result.Locked;

			WaitingUI.Active( true, true );


			PacketWriter writer	= netMgr.PacketEx( PROTOCOL_TYPE.R_STAFF_CARD_SWITCH, PACKET_ENCRYPT_TYPE.pET_NONE );
			writer.Serialize( nUniqueID );

			return writer.SendPacketEx( false ) ? Result.OK : Result.Failed;
		}

		public static Result	OnRecv_A_STAFF_CARD_SWITCH( PacketRead reader, ref ResultStaffSwitch resultInfo )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_STAFF_CARD_SWITCH );
			WaitingUI.Active( false, true );

			byte btReturn = reader.ReadByte();
			Debug.LogErrorFormat( "btReturn : {0}", btReturn );
			if( btReturn == 0 )
			{
				int uniqueID	= reader.ReadInt32();
				int newTID		= reader.ReadInt32();
				int newSkillID	= reader.ReadInt32();
				int newPoint	= reader.ReadInt32();

				long	money	= reader.ReadInt64();
				long	cash	= reader.ReadInt64();

				// If the card is not found, currBase stays null and prevBase is left untouched.
				// The currency update below still runs.
				resultInfo.currBase = staffMgr.FindCard( uniqueID );
				if( resultInfo.currBase != null )
				{
					resultInfo.prevBase = resultInfo.currBase.Clone();
					// The clone is taken before SetData, so prevBase holds the card as it was
					// before the switch.
					resultInfo.currBase.SetData( newTID );
				}

				userBase.InitPrevExchange();
				userBase.Point_Change(money);
				userBase.Cash_Change(cash);
				// Refreshes the displayed money after point and cash have been set.
				MainTopUI.RefreshMyMoney();
			}

			return new Result( btReturn );
		}
	}
}
