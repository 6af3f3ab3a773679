/*
 * Request/response handlers for the recruit area of a partial static protocol class, covering
 * drafts, player price lookup, player pieces, the recruit lobby summary, the lucky ball, the
 * roulette and scouting. Each OnSend method first takes a per-protocol lock through Packet.Lock,
 * returning Result.Locked if it is already held. It then shows the waiting UI, writes its fields
 * with a PacketWriter, and returns OK or Failed from SendPacketEx. The matching OnRecv method
 * releases that same lock and hides the waiting UI before reading anything, then reads fields in
 * the exact order the server writes them. Most answers start with a result byte, and the body is
 * parsed only when that byte is zero. Parsed data is stored in shared managers (draftMgr,
 * scoutMgr, rouletteMgr, playerPieceMgr, auctionMgr, userBase) or handed back through ref/out
 * parameters; the N_/E_ lucky refresh pair skips the lock and waiting UI entirely.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Auction;

namespace Net
{
	public static partial class GProtocol
	{
		#region Recv

		/// <summary>
		/// Handles the draft start answer; draftType is written only when the result byte is zero,
		/// so on failure the caller keeps whatever value it passed in.
		/// </summary>
		public static Result OnRecv_A_DRAFT_START(PacketRead reader, ref byte draftType)
		{
			// Unlocking and hiding the waiting UI before the result check means both happen even
			// when the server reports a failure.
			Packet.Unlock(PROTOCOL_TYPE.R_DRAFT_START);
			WaitingUI.Active(false);


			byte btResult = reader.ReadByte();

			if(btResult == 0)
			{
				// These reads must stay in the server's write order; reordering or dropping one
				// shifts every later value.
				int nPlayerID = reader.ReadInt32();
				draftType = reader.ReadByte();
				int nPrevExchangeNum = reader.ReadInt32();
				int nUseItemCount = reader.ReadInt32();
				byte btMoneyType = reader.ReadByte();
				long nMoneyValue = reader.ReadInt64();
				int nBeingTime = reader.ReadInt32();
				int nEndTime = reader.ReadInt32();

				// 데이터 초기화
				{
					// Cleanup runs before the setters so the new draft does not carry over state
					// from the previous one.
					draftMgr.Cleanup();
					draftMgr.SetDraftType(nPlayerID, draftType);
					draftMgr.SetBeingTime(nBeingTime);
					draftMgr.SetEndTime(nEndTime);
				}

				Manage.Utility.CheckNoticeMark_PlayerDraft();
				{  //Local Push 처리
					// Schedules the start notification against the draft end time and cancels any
					// pending ObtainMax notification.
					Singleton<Garlania.Wrapper.LocalPush>.Inst.SendDraftPush(nEndTime, Garlania.Wrapper.LocalPush.LocalPushID.Draft_Start);
					Singleton<Garlania.Wrapper.LocalPush>.Inst.CancelDraftPush( Garlania.Wrapper.LocalPush.LocalPushID.Draft_ObtainMax );
				}

				// 화폐값 변경
				if(0 < btMoneyType)
				{
					// A money type of 0 means no balance change; any other value is mapped to an
					// E_GAME_MONEY and the absolute amount is stored. As with every balance update
					// in this file, InitPrevExchange runs before the new value is set.
					E_GAME_MONEY eType = Manage.Utility.GetMoneyCostType(btMoneyType);
					userBase.InitPrevExchange();
					userBase.SetMoney(eType, nMoneyValue);
				}

			}

			return new Result(btResult);
		}

		/// <summary>
		/// Sends an empty body; the reply is parsed by OnRecv_A_DRAFT_EXCHANGE_TOKEN.
		/// </summary>
		public static Result OnSend_R_DRAFT_EXCHANGE_TOKEN()
		{
			// Lock fails while an earlier request of this type is still unanswered, and in that
			// case the waiting UI is never shown.
			if(!Packet.Lock(PROTOCOL_TYPE.R_DRAFT_EXCHANGE_TOKEN)){ return Result.Locked; }
			
			WaitingUI.Active(true);
			
			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_DRAFT_EXCHANGE_TOKEN, PACKET_ENCRYPT_TYPE.pET_NONE);
			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// useInfo is replaced only when the result is zero and ItemTBL knows the returned item;
		/// otherwise the caller's value and draftMgr's token count stay unchanged.
		/// </summary>
		public static Result OnRecv_A_DRAFT_EXCHANGE_TOKEN(PacketRead reader, ref TakeNominationInfo useInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DRAFT_EXCHANGE_TOKEN);
			WaitingUI.Active(false);
			
			byte btResult = reader.ReadByte();
			
			if(btResult == 0)
			{
				int nItemUID = reader.ReadInt32();
				int nItemCount = reader.ReadInt32();
				int nRemainToken = reader.ReadInt32();
				
				{
					ItemTBLData data = ItemTBL.GetData(nItemUID);
					if(data != null)
					{
						useInfo = new TakeNominationInfo();
						useInfo.itemID = data.uID;
						useInfo.takeItemCount = nItemCount;
						// prevToken must be read before SetRemainToken overwrites it. For example,
						// holding 10 tokens with 7 reported remaining gives useToken = 3.
						useInfo.prevToken = draftMgr.remainToken;
						useInfo.useToken = useInfo.prevToken - nRemainToken;
						useInfo.remainToken = nRemainToken;
						draftMgr.SetRemainToken(nRemainToken);

						Manage.Utility.CheckNoticeMark_PlayerDraft();
					}

				}
			}
			
			return new Result(btResult);
		}

		/// <summary>
		/// Writes a 16-bit count followed by one int32 per id, so uIDs must be non-null; an empty
		/// list sends just a zero count.
		/// </summary>
		public static Result OnSend_R_DRAFT_PLAYER_BASEPRICE(List<int> uIDs)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_DRAFT_PLAYER_BASEPRICE)){ return Result.Locked; }
			
			WaitingUI.Active(true);
			
			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_DRAFT_PLAYER_BASEPRICE, PACKET_ENCRYPT_TYPE.pET_NONE);
			sender.Serialize( (short)uIDs.Count );

			for(int i=0; i<uIDs.Count; ++i)
			{
				sender.Serialize( uIDs[i] );
			}

			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// This answer has no result byte and always returns OK.
		/// </summary>
		public static Result OnRecv_A_DRAFT_PLAYER_BASEPRICE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DRAFT_PLAYER_BASEPRICE);
			WaitingUI.Active(false);
			
			// searchInfo is cleared first so it holds only this answer's entries; a count of zero
			// leaves it empty.
			draftMgr.searchInfo.Clear();
			short nCount = reader.ReadInt16();
			for(int i=0; i<nCount; ++i)
			{
				int nUID = reader.ReadInt32();
				long nPrice = reader.ReadInt64();

				draftMgr.searchInfo.Add( nUID, nPrice );
			}
			// 가격순 정렬
			draftMgr.searchInfo.Sort();
			
			return Result.OK;
		}

		/// <summary>
		/// Asks for the price history of a single player id; the reply is parsed by
		/// OnRecv_A_DRAFT_PLAYER_DETAILPRICE.
		/// </summary>
		public static Result OnSend_R_DRAFT_PLAYER_DETAILPRICE(int playerID)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_DRAFT_PLAYER_DETAILPRICE)){ return Result.Locked; }
			
			WaitingUI.Active(true);

			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_DRAFT_PLAYER_DETAILPRICE, PACKET_ENCRYPT_TYPE.pET_NONE);
			sender.Serialize( playerID );

			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Unlike most answers here, the result is an int32. graph is always assigned, so on
		/// failure the caller receives an empty WeeklyPrice rather than null.
		/// </summary>
		public static Result OnRecv_A_DRAFT_PLAYER_DETAILPRICE(PacketRead reader, out Auction.WeeklyPrice graph)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DRAFT_PLAYER_DETAILPRICE);
			WaitingUI.Active(false);
			
			int nResult = reader.ReadInt32();

			graph = new Auction.WeeklyPrice();
			if(nResult == 0)
			{
			 	// 선수UID
				int nPlayerUID = reader.ReadInt32();
				// 강화
				int nEnchant = 1;
				// 조각
				byte btBreakValue = 0;
				// 금일 경매 가격
				int nTadayDate = reader.ReadInt32();
				long nTadayPrice = reader.ReadInt64();

				graph.playerID = nPlayerUID;
				graph.enchant = nEnchant;
				graph.breakValue = btBreakValue;
				graph.SetToday(nTadayDate, nTadayPrice);

				// The record count is a single byte, so at most 255 day entries follow, each an
				// int32 date and an int64 price.
				byte btRecord = reader.ReadByte();
				for(int i=0; i<btRecord; ++i)
				{
					// 일
					int nDate = reader.ReadInt32();
					// 금액
					long nPrice = reader.ReadInt64();
					Auction.WeeklyPrice.DayInfo dayInfo = new Auction.WeeklyPrice.DayInfo(nDate, nPrice);
					graph.AddAuctionInfo(dayInfo);
				}

				// 날짜순 정렬
				graph.Sort();

				// Pushes the new today price to other views, keyed by the same player, enchant and
				// break values stored in the graph.
				Manage.Utility.RefreshPlayerPrice(graph.playerID, graph.enchant, graph.breakValue, graph.todayPrice);
			}
			
			return new Result(nResult);
		}
		
		/// <summary>
		/// Sends an empty body; the reply replaces the whole piece data in OnRecv_A_PIECE_INFO.
		/// </summary>
		public static Result OnSend_R_PIECE_INFO()
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_PIECE_INFO)){ return Result.Locked; }
			
			WaitingUI.Active(true);
			
			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_PIECE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_PIECE_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_PIECE_INFO);
			WaitingUI.Active(false);
			
			byte btResult = reader.ReadByte();
			
			if(btResult == 0)
			{
				int nHaveGold = reader.ReadInt32();
				string strExpireDate = reader.ReadString();
				ushort nMaxPiece = reader.ReadUInt16();
				ushort nTodayPiece = reader.ReadUInt16();
				ushort nTotalCount = reader.ReadUInt16();
				// The header values are gathered first, then each slot entry is attached to this
				// object, and playerPieceMgr receives it only after every slot has been read.
				PlayerPiece.PlayerPieceData playerPieceData = new PlayerPiece.PlayerPieceData(nHaveGold, strExpireDate, nMaxPiece, nTodayPiece, nTotalCount);
				byte btCount = reader.ReadByte();
				for(int i = 0; i < btCount; i++)
				{
					byte btSlotNo = reader.ReadByte();
					int nPlayerUID = reader.ReadInt32();
					byte btEnchant = reader.ReadByte();
					// Break value is fixed at 0; the stream carries no break field for a slot.
					byte btBreakValue = 0;
					long nPrice = reader.ReadInt64();
					ushort nExchangableCount = reader.ReadUInt16();
					int nUseGold = reader.ReadInt32();
					ushort nUsePiece = reader.ReadUInt16();
					byte btAutoRefreshFlag = reader.ReadByte();
					PlayerPiece.PiecePlayerInfo info = new PlayerPiece.PiecePlayerInfo(btSlotNo, nPlayerUID, btEnchant, nPrice, btBreakValue);
					info.SetExchangeInfo(new PlayerPiece.PieceExchangeInfo(nExchangableCount, nUseGold, nUsePiece, btAutoRefreshFlag));
					playerPieceData.AddPiecePlayer(info);
				}


				playerPieceMgr.SetPlayerPieceData(playerPieceData);
			}
			
			return new Result(btResult);
		}

		/// <summary>
		/// Only the slot number is sent; the server replies with the exchanged player and costs.
		/// </summary>
		public static Result OnSend_R_PIECE_EXCHANGE(byte slotNo)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_PIECE_EXCHANGE)){ return Result.Locked; }
			
			WaitingUI.Active(true);
			
			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_PIECE_EXCHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
			sender.Serialize(slotNo);

			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;	
		}

		/// <summary>
		/// info is filled in place only on success, so on failure it keeps the caller's values.
		/// </summary>
		public static Result OnRecv_A_PIECE_EXCHANGE(PacketRead reader, ref PieceExchangeResultInfo info)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_PIECE_EXCHANGE);
			WaitingUI.Active(false);
			
			byte btResult = reader.ReadByte();
			
			if(btResult == 0)
			{
				info.slotNo = reader.ReadByte();
				info.useGold = reader.ReadInt32();
				// remainGold is the absolute gold balance after the exchange (an int64, while
				// useGold is an int32), and it is applied through Point_Change.
				info.remainGold = reader.ReadInt64();
				info.playerUID = reader.ReadInt32();
				info.btEnchant = reader.ReadByte();
				info.playerPrice = reader.ReadInt64();
				info.usePiece = reader.ReadUInt16();

				userBase.InitPrevExchange();
				userBase.Point_Change(info.remainGold);
			}
			
			return new Result(btResult);
		}

		/// <summary>
		/// 일일 선수 조각 구입 횟수 확장
		/// </summary>
		public static Result OnSend_R_PIECE_DAILYCOUNT_EXTEND()
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND)){ return Result.Locked; }
			
			WaitingUI.Active(true);
			
			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND, PACKET_ENCRYPT_TYPE.pET_NONE);
			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// On success, raises today's piece cap in playerPieceMgr and sets the absolute cash
		/// balance.
		/// </summary>
		public static Result OnRecv_A_PIECE_DAILYCOUNT_EXTEND(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND);
			WaitingUI.Active(false);
			
			byte btResult = reader.ReadByte();
			
			if(btResult == 0)
			{
				ushort nMaxPiece = reader.ReadUInt16();
				long nRemainCash = reader.ReadInt64();
				playerPieceMgr.playerPieceData.UpdateTodayMaxPiece(nMaxPiece);
				userBase.InitPrevExchange();
				userBase.Cash_Change(nRemainCash);
			}
			
			return new Result(btResult);
		}

		/// <summary>
		/// Sends an empty body; the reply refreshes auction, scout, piece and draft summaries
		/// together.
		/// </summary>
		public static Result OnSend_R_RECRUIT_LOBBY_INFO()
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO)){ return Result.Locked; }
			
			WaitingUI.Active(true);
			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// There is no result byte here; the whole body is read unconditionally in a fixed sequence
		/// and the method always returns OK.
		/// </summary>
		public static Result OnRecv_A_RECRUIT_LOBBY_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO);
			WaitingUI.Active(false);

			// ★영입 관련 정보 업데이트
			LobbyInfo lobbyInfo = new LobbyInfo();
			lobbyInfo.btSell 	    = reader.ReadByte();	// 현재 시장에 올라온 물건 개수
			lobbyInfo.btSellMax     = reader.ReadByte();	// 시장에 등록 가능한 최대 물건수
			lobbyInfo.usSold		= reader.ReadUInt16();	// 오늘 판매 완료된 개수
			lobbyInfo.btEventPer	= reader.ReadByte();	// 현재 나의 B타입 이벤트 진행율
			lobbyInfo.btEventSell   = reader.ReadByte();	// B타입 이벤트 완료시 아이템 지급여부

			// 경매
			auctionMgr.lobbyInfo.SetData(lobbyInfo);

			// 스카웃 추가 옵션 정보
			{
				// Exactly three flag bytes follow, one per SCOUTER_OPTION_TYPE value 0, 1 and 2,
				// with no count prefix.
				for(int i=0; i<3; ++i)
				{
					byte isNotify = reader.ReadByte();
					scoutMgr.AddScoutOptionEventInfo((SCOUTER_OPTION_TYPE)i, isNotify);
				}
			}

			// Scouter 경매 수 만큼 데이터
			byte btScouterCount = reader.ReadByte();

			// Scout
			for(int i = 0; i < btScouterCount; i++)
			{
				Scouter scouter = new Scouter();
				byte btKind = reader.ReadByte();
				int nRemainSecond = reader.ReadInt32();
				scouter.btScoutKind = btKind;
				scouter.nExpireSecond = nRemainSecond;

				// The lobby entry-time array is allocated lazily with four slots, and scout kinds
				// 1–4 map to indexes 0–3 (kind 2 goes to index 1). An out-of-range kind is only
				// logged; the scouter is still passed to RefreshLobbyScouterInfo.
				if(scoutMgr.m_EnterLobbySceneTime == null){
					scoutMgr.m_EnterLobbySceneTime = new DateTime[4];
				}
				if(btKind >= 1 && btKind <= scoutMgr.m_EnterLobbySceneTime.Length){
					scoutMgr.m_EnterLobbySceneTime[btKind-1] = DateTime.Now;
				}else{
					Debug.LogError("Out of Range Scout Kind = "+btKind);
				}
				Debug.LogWarning("Scout : ScoutKind = "+btKind);

				scoutMgr.RefreshLobbyScouterInfo(scouter);
			}

			// Scouter 이벤트 관련수치 데이터
			byte btEventInfoCount = reader.ReadByte();
			// Each event entry is five bytes: the scouter kind, then the common, rare and legend
			// values and the event value.
			for(int i = 0; i < btEventInfoCount; i++)
			{
				byte btScouterKind = reader.ReadByte();
				byte btCommonPlayerValue = reader.ReadByte();
				byte btRarePlayerValue = reader.ReadByte();
				byte btLegendPlayerValue = reader.ReadByte();
				byte btEventValue = reader.ReadByte();
				ScouterEvent scouterEvent = new ScouterEvent(btCommonPlayerValue, btRarePlayerValue, btLegendPlayerValue, btEventValue);
				scoutMgr.SetScouterEventInfo(btScouterKind, scouterEvent);
			}

			// ★추가 : 조각 정보
			byte btPieceSlotCount = reader.ReadByte();

			// The slot count read just above and these two values make up the piece lobby summary,
			// which is replaced as a whole.
			int nExpireDateTime = reader.ReadInt32();
			ushort nMarketCount = reader.ReadUInt16();
			PlayerPiece.PieceLobbyInfo pieceLobbyInfo = new PlayerPiece.PieceLobbyInfo(btPieceSlotCount, nExpireDateTime, nMarketCount);
			playerPieceMgr.SetPieceLobbyInfo(pieceLobbyInfo);


			// 선수들/드래프트 정보
			int nPlayerID = reader.ReadInt32();
			byte btDraftType = reader.ReadByte();
			byte btPickNo = reader.ReadByte();
			int nBeingTime	= reader.ReadInt32();
			int nEndTime	= reader.ReadInt32();


			// Unlike the draft start answer, no Cleanup runs here; existing draft data is updated
			// field by field and the pick number is also set.
			draftMgr.SetDraftType( nPlayerID, btDraftType );
			draftMgr.SetPickNo( btPickNo );
			draftMgr.SetBeingTime( nBeingTime );
			draftMgr.SetEndTime( nEndTime );


			Manage.Utility.CheckNoticeMark_PlayerDraft();

			return Result.OK;
		}


		// 동전
		public static Result OnSend_R_LUCKY_INFO()
		{
			// Sends an empty body; the reply resets roulette manager fields, the winner list and
			// the bonus reward.
			if(!Packet.Lock(PROTOCOL_TYPE.R_LUCKY_INFO)){ return Result.Locked; }
			
			WaitingUI.Active(true);
			
			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_LUCKY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_LUCKY_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_LUCKY_INFO);
			WaitingUI.Active(false);

			
			byte btResult = reader.ReadByte();
			
			if(btResult == 0)
			{
				// These fields are overwritten before ActiveTimer runs, so the timer starts from
				// the new free-mode flag and seconds.
				rouletteMgr.btFreeMode			= reader.ReadByte();
				rouletteMgr.goldCount			= reader.ReadByte();
				rouletteMgr.freeSec				= reader.ReadInt32();
				rouletteMgr.luckyIdx			= reader.ReadInt32();
				rouletteMgr.luckyPrice			= reader.ReadInt64();

				rouletteMgr.ActiveTimer();	// 무료모드일때 타이머 시작

				// 최근 당첨자 갱신
				rouletteMgr.lstWinner.Clear();
				// Winners were cleared just above, so the list holds only this answer's entries; a
				// count of 0 leaves it empty.
				byte btCount					=	reader.ReadByte();
				for(int i=0; i<btCount; ++i)
				{
					Roulette.Winner info = new Roulette.Winner();
					info.luckyIdx				=	reader.ReadInt32();
					info.rewardPrice			=	reader.ReadInt64();
					info.name					=	reader.ReadString();
					info.teamID					=	reader.ReadByte();
					rouletteMgr.AddWinner(info);
				}

				// 행운의 보상 
				Roulette.BonusReward bonusRwd	=	new Roulette.BonusReward();
				bonusRwd.itemID					=	reader.ReadInt32();
				bonusRwd.remainCount			=	reader.ReadInt32();
				bonusRwd.remainSec				=	reader.ReadInt32();
				rouletteMgr.SetBonusReward(bonusRwd);
			}
			
			return new Result(btResult);
		}

		/// <summary>
		/// Fire-and-forget: there is no lock and no waiting UI, and the send result is ignored, so
		/// this always returns OK.
		/// </summary>
		public static Result OnSend_N_LUCKY_REFRESH(int luckyIdx)
		{
			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.N_LUCKY_REFRESH, PACKET_ENCRYPT_TYPE.pET_NONE);

			sender.Serialize(luckyIdx);

			sender.SendPacketEx();

			return Result.OK;
		}
		
		/// <summary>
		/// Server-pushed update with no lock to release; on success only the jackpot price and the
		/// bonus reward are replaced.
		/// </summary>
		public static Result OnRecv_E_LUCKY_REFRESH(PacketRead reader)
		{
			byte btResult = reader.ReadByte();
			
			if(btResult == 0)
			{
				rouletteMgr.luckyPrice			= reader.ReadInt64();

				Roulette.BonusReward bonusRwd	=	new Roulette.BonusReward();
				bonusRwd.itemID					=	reader.ReadInt32();
				bonusRwd.remainCount			=	reader.ReadInt32();
				bonusRwd.remainSec				=	reader.ReadInt32();
				rouletteMgr.SetBonusReward(bonusRwd);
			}
			
			return new Result(btResult);
		}

		/// <summary>
		/// Each argument is cast to a byte, so only the low 8 bits are sent; for example 300
		/// becomes 44.
		/// </summary>
		public static Result OnSend_R_LUCKY_BALL(int nFree, int nGold, int nLuckyCount)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_LUCKY_BALL)){ return Result.Locked; }
			
			WaitingUI.Active(true);
			
			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_LUCKY_BALL, PACKET_ENCRYPT_TYPE.pET_NONE);
			sender.Serialize( (byte)nFree);
			sender.Serialize( (byte)nGold);
			sender.Serialize( (byte)nLuckyCount );
			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Reward entries are added to luckyResult, so it must be non-null. bonusItemID is set only
		/// on success.
		/// </summary>
		public static Result OnRecv_A_LUCKY_BALL(PacketRead reader,
		                                         ref LuckyBallResultInfo luckyResult,
		                                         ref int bonusItemID)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_LUCKY_BALL);
			WaitingUI.Active(false);
			
			byte btResult = reader.ReadByte ();
			
			if (btResult == 0) {


				// The prize count is read first but used only at the end, where any nonzero value
				// marks the spin as free.
				byte btPrizeCount			=	reader.ReadByte();

				rouletteMgr.btFreeMode		=	reader.ReadByte();
				rouletteMgr.goldCount		=	reader.ReadByte();
				rouletteMgr.freeSec			=	reader.ReadInt32();
				rouletteMgr.ActiveTimer();

				// 스케줄 로컬푸쉬 (설정 ON 인 경우에만 등록됨)
				if(rouletteMgr.btFreeMode == 0){
					Singleton<Garlania.Wrapper.LocalPush>.Inst.SendLuckyBallFree(rouletteMgr.freeSec);
				}

				// This first int64 only decides the jackpot flag (any value above zero) and is
				// passed to each reward's SetCount; the manager's stored price comes from a second
				// int64 read later.
				long luckyPrice					=	reader.ReadInt64();
				bool isJackpot					=	(0 < luckyPrice) ? true : false;

				byte btRewardCount				=	reader.ReadByte();
				for(int i=0; i<btRewardCount; ++i)
				{
					Roulette.Reward prizeInfo	= new Roulette.Reward();
					prizeInfo.type				= (Roulette.RewardType)reader.ReadByte();
					prizeInfo.itemID			= reader.ReadInt32();
					prizeInfo.itemCount			= reader.ReadInt32();
					prizeInfo.SetCount(luckyPrice);
					luckyResult.Add(prizeInfo);
				}

				// 이번에 지급된 결과값
				bonusItemID				=	reader.ReadInt32();

				// 행운의 보상 
				Roulette.BonusReward bonusRwd	=	new Roulette.BonusReward();
				bonusRwd.itemID					=	reader.ReadInt32();
				bonusRwd.remainCount			=	reader.ReadInt32();
				bonusRwd.remainSec				=	reader.ReadInt32();
				rouletteMgr.SetBonusReward(bonusRwd);

				// Point, cash and mileage arrive as absolute balances and are applied after
				// InitPrevExchange.
				long nPoint				= reader.ReadInt64();
				long nCash				= reader.ReadInt64();
				long nMileage			= reader.ReadInt64();

				userBase.InitPrevExchange();
				userBase.Point_Change( nPoint);
				userBase.Cash_Change( nCash);
				userBase.Mileage_Change( nMileage );

				rouletteMgr.luckyPrice	=	reader.ReadInt64();

				// luckyNo comes from the manager's luckyIdx, which this method does not change, so
				// it reflects the last OnRecv_A_LUCKY_INFO or earlier state. jackpotGold uses the
				// later price value, not the one that set isJackpot.
				luckyResult.luckyNo		=	rouletteMgr.luckyIdx;
				luckyResult.isFree		=	(0 < btPrizeCount) ? true : false;
				luckyResult.isJackpot	=	isJackpot;
				luckyResult.jackpotGold =	rouletteMgr.luckyPrice;
			}
			
			return new Result (btResult);
		}

		// 룰렛 정보 요청
		public static Result OnSend_R_ROULETTE_INFO()
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_ROULETTE_INFO)){ return Result.Locked; }
			
			WaitingUI.Active(true);
			
			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_ROULETTE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// On success, all roulette state is cleared and rebuilt from this answer.
		/// </summary>
		public static Result OnRecv_A_ROULETTE_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_ROULETTE_INFO);
			WaitingUI.Active(false);
			
			byte btResult = reader.ReadByte();
			
			if(btResult == 0)
			{
				int nIndex = reader.ReadInt32();
				byte btUniformRoulletType = reader.ReadByte();
				float fGoldRate = reader.ReadFloat();
				float fCashRate = reader.ReadFloat();
				byte btFreeCount = reader.ReadByte();
				int nRemainTime = reader.ReadInt32();
				byte btRouletteCount = reader.ReadByte();
				rouletteMgr.Cleanup();
				rouletteMgr.SetRouletteIndex(nIndex);
				rouletteMgr.SetRouletteEventInfo(Roulette.eType.GOLD, fGoldRate);
				rouletteMgr.SetRouletteEventInfo(Roulette.eType.CASH, fCashRate);
				rouletteMgr.SetFreeRouletteCount(btFreeCount);
				rouletteMgr.SetFreeRemainTime(nRemainTime);
				rouletteMgr.SetRouletteEventValue(btUniformRoulletType);

				Roulette.RouletteData rouletteData = null;
				// rouletteData is cached between entries and looked up again only when the type
				// changes, so entries grouped by type cost one lookup per group. Entries whose
				// type has no data are skipped.
				for(byte i = 0; i < btRouletteCount; i++)
				{
					byte btType = reader.ReadByte();
					byte btSlotIndex = reader.ReadByte();
					// Slots are 1-based on the wire. Slot 3 becomes index 2; slot 0 wraps to 255
					// in byte arithmetic and fails the length check for any array shorter than
					// 256, so it is dropped.
					byte btIndex = (byte)(btSlotIndex - 1);
					int nItemID = reader.ReadInt32();
					int nItemCount = reader.ReadInt32();
					if(rouletteData == null || (int)rouletteData.type != btType)
					{
						rouletteData = rouletteMgr.GetRouletteData((Roulette.eType)btType);
					}

					if(rouletteData != null && btIndex < rouletteData.items.Length)
					{
						rouletteData.items[btIndex] = new ItemUnitEx(nItemID, nItemCount);
					}
				}
			}
			
			return new Result(btResult);
		}

		/// <summary>
		/// Field order is index int32, type byte, free flag bool, item unique id int32.
		/// </summary>
		public static Result OnSend_R_ROULETTE_RECV(int rouletteIndex,
		                                            byte btRouletteType,
		                                            bool isFreeRoulette,
		                                            int nItemUID)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_ROULETTE_RECV)){ return Result.Locked; }
			
			WaitingUI.Active(true);

			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_ROULETTE_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
			sender.Serialize(rouletteIndex);
			sender.Serialize( btRouletteType );
			sender.Serialize( isFreeRoulette );
			sender.Serialize( nItemUID );
			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// resultInfo and balances are updated only on success, and on the early item-lookup return
		/// they are not updated at all.
		/// </summary>
		public static Result OnRecv_A_ROULETTE_RECV(PacketRead reader, ref RouletteResultInfo resultInfo)
		{
			Packet.Unlock (PROTOCOL_TYPE.R_ROULETTE_RECV);
			WaitingUI.Active(false);
			
			byte btResult = reader.ReadByte ();
			
			if (btResult == 0) {
				// A nonzero item unique id means a paid spin: the item is looked up, then one unit
				// is consumed. If the lookup fails, the method returns Result(0, 1001)
				// immediately, leaving the balance fields unread.
				int usedItemID = 0;
				int nItemUID = reader.ReadInt32();
				byte btRouletteType = reader.ReadByte();
				byte btSlotIndex = reader.ReadByte();
				byte btFreeCount = reader.ReadByte();
				// Converts the 1-based slot to the 0-based index reported back in resultInfo.
				byte btIndex = (byte)(btSlotIndex - 1);

				if(nItemUID != 0)
				{
					ItemData itemData = null;
					if(!itemMgr.GetItemByUniqueID(nItemUID, out itemData))
					{
						Debug.LogErrorFormat("Find Error UniqueID : {0}", nItemUID);
						return new Result(0, 1001);
					}
					
					usedItemID = itemData.nItemID;

					itemMgr.UseItem(nItemUID, 1);
				}else{
					usedItemID = 0;	// 무료
					// A zero item id is a free spin, so only the free count is refreshed and no
					// item is consumed.
					rouletteMgr.SetFreeRouletteCount(btFreeCount);
				}

				resultInfo = new RouletteResultInfo();
				resultInfo.usedItemID = usedItemID;
				resultInfo.rouletteIndex = rouletteMgr.rouletteIndex;
				resultInfo.rouletteType = btRouletteType;
				resultInfo.rouletteSlotIndex = btIndex;
				resultInfo.freeRouletteCount = btFreeCount;

				long nPoint				= reader.ReadInt64();
				long nCash				= reader.ReadInt64();
				long nMileage			= reader.ReadInt64();
				
				userBase.InitPrevExchange();
				userBase.Point_Change( nPoint);
				userBase.Cash_Change( nCash);
				userBase.Mileage_Change( nMileage );
			}
			
			return new Result (btResult);
		}
		
		
		// 스카우트 정보 요청
		public static Result OnSend_R_SCOUT_INFO()
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_SCOUT_INFO)){ return Result.Locked; }
			
			WaitingUI.Active(true);
			
			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}
		
		public static Result OnRecv_A_SCOUT_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_INFO);
			WaitingUI.Active(false);
			
			byte btResult = reader.ReadByte();
			
			if(btResult == 0)
			{
				byte btScouterCount = reader.ReadByte();
				for(int i = 0; i < btScouterCount; i++)
				{
					Scouter scouter = new Scouter();
					byte btKind = reader.ReadByte();
					int nScoutIndex = reader.ReadInt32();
					byte btCount = reader.ReadByte();
					int nRemainSecond = reader.ReadInt32();

					scouter.btScoutKind = btKind;
					scouter.nScoutIndex = nScoutIndex;
					scouter.btScoutCount = btCount;
					scouter.nExpireSecond = nRemainSecond;
					scouter.IsEmpty = 0;

					// Same lazy four-slot allocation and 1-based kind mapping as in the lobby
					// answer, here for the scene entry times; an out-of-range kind is logged but
					// the scouter is still added.
					if(scoutMgr.m_EnterSceneTime == null){
						scoutMgr.m_EnterSceneTime = new DateTime[4];
					}
					if(btKind >= 1 && btKind <= scoutMgr.m_EnterSceneTime.Length){
						scoutMgr.m_EnterSceneTime[btKind-1] = DateTime.Now;
					}else{
						Debug.LogError("Out of Range Scout Kind = "+btKind);
					}

					scoutMgr.AddScouterInfo(scouter);
				}

				byte btEventInfoCount = reader.ReadByte();
				for(int i = 0; i < btEventInfoCount; i++)
				{
					byte btKind = reader.ReadByte();
					int nTime = reader.ReadInt32();
					// Every event from this answer is stored with flag 1 and the given time.
					ScoutFreeEvent scoutEvent = new ScoutFreeEvent(1, nTime);
					scoutMgr.SetScoutFreeEvent(btKind, scoutEvent);
				}
			}
			
			return new Result(btResult);
		}
		
		/// <summary>
		/// Requests the player list for one scout kind; the reply is parsed by
		/// OnRecv_A_SCOUT_DETAIL_INFO.
		/// </summary>
		public static Result OnSend_R_SCOUT_DETAIL_INFO(byte btScoutKind)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO)){ return Result.Locked; }
			
			WaitingUI.Active(true);

			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			sender.Serialize(btScoutKind);
			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}
		
		public static Result OnRecv_A_SCOUT_DETAIL_INFO(PacketRead reader, ref Scouter scouter)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO);
			WaitingUI.Active(false);


			byte btResult = reader.ReadByte();
			// The kind byte is read before the result check, so it is consumed whether or not the
			// request succeeded.
			byte btScouterKind = reader.ReadByte();
			
			if(btResult == 0)
			{
				byte btCount = reader.ReadByte ();
				// scouter is replaced by the manager's entry for this kind and may become null, in
				// which case the players are read but not stored. Players are appended to the
				// existing list without clearing it first.
				scouter = scoutMgr.GetScouterByKind(btScouterKind);
				byte btScoutCount = 0;
				for(byte i = 0; i < btCount; i++)
				{
					ScouterPlayer scouterPlayer = new ScouterPlayer();
					int nScoutIndex = reader.ReadInt32();
					byte btPlayerIndex = reader.ReadByte();
					int nPlayerID = reader.ReadInt32();
					byte btEnchantValue = reader.ReadByte ();
					byte btBreakValue = 0;//언브레이크
					int nScoutCost = reader.ReadInt32 ();
					byte btScoutComplete = reader.ReadByte ();

					scouterPlayer.nScoutIndex = nScoutIndex;
					scouterPlayer.btPlayerIndex = btPlayerIndex;
					scouterPlayer.nPlayerID = nPlayerID;
					scouterPlayer.btEnchantValue = btEnchantValue;
					scouterPlayer.btBreakValue = btBreakValue;
					scouterPlayer.nScoutCost = nScoutCost;
					scouterPlayer.IsScoutComplete = btScoutComplete;

					if(scouterPlayer.IsScoutComplete == 1)
					{
						btScoutCount++;
					}

					if(scouter != null)
					{
						scouter.lstPlayerData.Add(scouterPlayer);
					}
				}
				
				// 스카우트 개수
				if(scouter != null)
				{
					// The completed count is collapsed into a flag: 3 completed players gives 1,
					// and none gives 0.
					scouter.btScoutCount = (byte)(btScoutCount > 0 ? 1 : 0);
				}
				// The kind is selected even when no scouter was found for it.
				scoutMgr.SetSelectScouter(btScouterKind);
			}
			
			return new Result(btResult);
		}
		
		/// <summary>
		/// Sends the kind byte followed by every option value as an int32, with no count prefix, so
		/// the server must expect optionData's length. optionData must be non-null.
		/// </summary>
		public static Result OnSend_R_SCOUT_DISPATCH(byte btScoutKind, int[] optionData)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_SCOUT_DISPATCH)){ return Result.Locked; }
			
			WaitingUI.Active(true);
			
			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_DISPATCH, PACKET_ENCRYPT_TYPE.pET_NONE);
			sender.Serialize(btScoutKind);
			for(int i = 0; i < optionData.Length; i++)
			{
				sender.Serialize(optionData[i]);
			}
			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}

		
		/// <summary>
		/// scouter is written in place, so the caller must pass an instance with a usable
		/// lstPlayerData. On success it is registered with scoutMgr and selected.
		/// </summary>
		public static Result OnRecv_A_SCOUT_DISPATCH(PacketRead reader, ref Scouter scouter)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_DISPATCH);
			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			
			
			if(btResult == 0)
			{
				byte btScoutKind = reader.ReadByte();
				long nPoint = reader.ReadInt64();
				long nCash = reader.ReadInt64();
				byte btFreeEvent = reader.ReadByte();
				int nFreeEventReaminTime = reader.ReadInt32(); // 이벤트 남은 화수(일수) 현재 br 화수
				byte btCount = reader.ReadByte();

				scouter.btScoutKind = btScoutKind;
				scouter.nScoutIndex = btScoutKind;
				scouter.btScoutCount = 0;
				// The expiry is fixed at 3600 seconds here rather than read from the stream.
				scouter.nExpireSecond = 3600;
				scouter.IsEmpty = 0;
				// This indexes m_EnterSceneTime directly, so the array must already exist
				// (OnRecv_A_SCOUT_INFO creates it) and btScoutKind must be between 1 and its
				// length.
				scoutMgr.m_EnterSceneTime[btScoutKind-1] = DateTime.Now;

				userBase.InitPrevExchange();
				userBase.Point_Change(nPoint);
				userBase.Cash_Change(nCash);

				ScoutFreeEvent scoutEvent = new ScoutFreeEvent(btFreeEvent, nFreeEventReaminTime);
				scoutMgr.SetScoutFreeEvent(btScoutKind, scoutEvent);

				for(byte i = 0; i < btCount; i++)
				{
					ScouterPlayer scouterPlayer = new ScouterPlayer();
					byte btPlayerIndex = reader.ReadByte();
					int nPlayerID = reader.ReadInt32();
					byte btEnchantValue = reader.ReadByte();
					byte btBreakValue = 0; //언브레이크
					int nScoutCost = reader.ReadInt32();
					byte btScoutComplete = reader.ReadByte();
					
					scouterPlayer.btPlayerIndex = btPlayerIndex;
					scouterPlayer.nPlayerID = nPlayerID;
					scouterPlayer.btEnchantValue = btEnchantValue;
					scouterPlayer.btBreakValue = btBreakValue;
					scouterPlayer.nScoutCost = nScoutCost;
					scouterPlayer.IsScoutComplete = btScoutComplete;

					scouter.lstPlayerData.Add(scouterPlayer);
				}
				scoutMgr.AddScouterInfo(scouter);

				scoutMgr.SetSelectScouter(btScoutKind);

				scoutMgr.ResetSelectedScouterOptionState();//★초기화

			}
			
			return new Result(btResult);
		}
		
		
		
		/// <summary>
		/// Sends the scout kind and the chosen player's index within that scouter's list.
		/// </summary>
		public static Result OnSend_R_SCOUT_RECRUIT(byte btScoutKind, byte btPlayerIndex)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_SCOUT_RECRUIT)){ return Result.Locked; }
			
			WaitingUI.Active(true);

			PacketWriter sender = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_RECRUIT, PACKET_ENCRYPT_TYPE.pET_NONE);
			sender.Serialize(btScoutKind);
			sender.Serialize(btPlayerIndex);
			bool result = sender.SendPacketEx();
			
			return result ? Result.OK : Result.Failed;
		}
		
		public static Result OnRecv_A_SCOUT_RECRUIT(PacketRead reader, ref ScoutPlayerInfo info)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_RECRUIT);
			WaitingUI.Active(false);
			
			// The kind, player index, remaining points and full-inventory flag come before the
			// result check, so info carries them even on failure.
			byte btResult = reader.ReadByte();
			info.btScoutKind = reader.ReadByte();
			info.btPlayerIndex = reader.ReadByte();
			info.nRemainPoint = reader.ReadInt64();
			info.IsFullInven = reader.ReadByte();

			if(btResult == 0)
			{
				// The player details follow only on success. Break value is fixed at 0 because the
				// stream carries no field for it.
				info.nUniqueID = reader.ReadInt32();
				info.nPlayerUID = reader.ReadInt32();
				info.btEnchant = reader.ReadByte();
				info.btBreakValue = 0;
				info.btRecharter = reader.ReadByte();
				info.nSkillUID = reader.ReadInt32();
				info.nPlayerPrice = reader.ReadInt64();
				info.btRecharterAble = reader.ReadByte();

				userBase.InitPrevExchange();
				userBase.Point_Change(info.nRemainPoint);

				// The player is marked complete before SetScoutListBreak runs on the same kind.
				scoutMgr.CompleteScoutPlayer(info.btScoutKind, info.btPlayerIndex);
				scoutMgr.SetScoutListBreak(info.btScoutKind);
			}
			
			return new Result(btResult);
		}
		
		#endregion
	}
}
